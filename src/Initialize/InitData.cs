/*
 * Holds one shared set of start-up values: registry key parts, proxy, undo and XML parameter
 * objects, batch and mode arguments, and a products folder path. Instance creates it on first
 * access, and the constructor fills the registry suffixes with defaults, creates the proxy, undo
 * and IO objects, and computes the products folder once. The two registry properties join a fixed
 * root to a replaceable suffix. The other properties only store what callers set, so the batch,
 * mode and AbAppInitialize values stay null until assigned.
 */
using System;
using System.IO;
using RenteLio.XmlParam.Firmware;
using RenteLio.XmlParam.EllerenProxy;
using RenteLio.XmlParam;
using RenteLio.ComConst;
using RenteLio.Properties;


namespace RenteLio.Initialize
{
	/// <summary>
	/// 参照クラス
	/// </summary>
	public class InitData
	{
		/// <summary>
		/// Single shared instance, created by Instance on first access and reused afterwards.
		/// </summary>
		private static InitData @this;

		private XmlParamProxy objParamProxy;
		private XmlParamUndoInfo objParamUndoInfo;
		private XmlParamIO objxmlParamIO;
		private AbAppInitialize objAbAppInitialize;

		private string strArgBat;
		private string strMode;

		/// <summary>
		/// Fixed root that RegRLP and RegWeb prepend; no setter changes it.
		/// </summary>
		private string RegRootPath;
		private string strArgRegRLP;
		private string strArgRegWeb;

		private string strGaltenexProductsFolder;


		#region コンストラクタ
		private InitData()
		{
			this.RegRootPath = AbComConst.REG_KEY_ROOT;
			this.strArgRegRLP = AbComConst.REG_KEY_DEF_RLP;
			this.strArgRegWeb = AbComConst.REG_KEY_DEF_WEB;

			this.objParamProxy = new XmlParamProxy();
			// XmlParamIO receives the web suffix as it is now; a later RegWeb assignment changes
			// only this class's field, not the string already passed here.
			this.objxmlParamIO = new XmlParamIO(this.strArgRegWeb);
			this.objParamUndoInfo = new XmlParamUndoInfo();

			// Computed once, so a change to the environment variable after the first Instance
			// access is not seen by GaltenexProductsPath.
			String PATH =  Path.GetPathRoot(Environment.GetEnvironmentVariable(Resource.INIT_PROGRAMFILES));
			// For example, a Program Files path of C:\Program Files gives C:\ followed by
			// GALTENEX_PRODUCTS_NAME.
			this.strGaltenexProductsFolder = Path.Combine(PATH, AbComConst.GALTENEX_PRODUCTS_NAME);

		}
		#endregion


		#region インスタンス取得[Instance]
		/// <summary>
		/// インスタンスを返します。
		/// </summary>
		public static InitData Instance
		{
			get
			{
				if (@this == null)
				{
					@this = new InitData();
				}
				return @this;
			}
		}
		#endregion

		#region SnWeb Proxyサーバ情報取得用
		/// <summary>
		/// Proxyサーバ情報
		/// </summary>
		public XmlParamProxy ParamProxyInstance
		{
			set
			{
				this.objParamProxy = value;
			}
			get
			{
				return this.objParamProxy;
			}
		}
		#endregion

		#region Undo情報取得用
		/// <summary>
		/// Undo情報
		/// </summary>
		public XmlParamUndoInfo ParamUndoInfoInstance
		{
			set
			{
				this.objParamUndoInfo = value;
			}
			get
			{
				return this.objParamUndoInfo;
			}
		}
		#endregion


		#region XmlParamIO
		public XmlParamIO XmlParmIOInstance
		{
			set
			{
				this.objxmlParamIO = value;
			}
			get
			{
				return this.objxmlParamIO;
			}
		}
		#endregion


		#region AbAppInitrize
		public AbAppInitialize LogOutInstance
		{
			set
			{
				this.objAbAppInitialize = value;
			}
			get
			{
				return this.objAbAppInitialize;
			}
		}
		#endregion

		#region バッチ引数
		/// <summary>
		/// バッチ引数
		/// </summary>
		public string ArgBat
		{
			get
			{
				return this.strArgBat;
			}
			set
			{
				this.strArgBat= value;
			}
		}
		#endregion

		#region SnWeb プロセス引数
		/// <summary>
		/// MiWSプロセス引数
		/// </summary>
		public string ModeElleren
		{
			get
			{
				return this.strMode;
			}

			set
			{
				this.strMode = value;
			}
		}
		#endregion

		#region Rlpレジストリキー
		/// <summary>
		/// RLPレジストリキー
		/// </summary>
		public string RegRLP
		{
			get
			{
				// The getter returns root plus suffix while the setter takes only a suffix, so a
				// value read from RegRLP and written back would carry the root twice.
				return this.RegRootPath + this.strArgRegRLP;
			}
			set
			{
				this.strArgRegRLP = value;
			}

		}
		#endregion

		#region Rlp引数
		/// <summary>
		/// Rlp引数
		/// </summary>
		public string ArgRegRLP
		{
			// Only the suffix, without the root.
			get { return this.strArgRegRLP; }
		}
		#endregion

		#region Webレジストリキー
		/// <summary>
		/// Webレジストリキー
		/// </summary>
		public string RegWeb
		{
			get
			{
				// Same pattern as RegRLP; XmlParamIO keeps the suffix it was built with.
				return this.RegRootPath + this.strArgRegWeb;
			}
			set
			{
				this.strArgRegWeb = value;
			}
		}
		#endregion

		#region Web引数
		/// <summary>
		/// Web引数
		/// </summary>
		public string ArgRegWeb
		{
			get { return this.strArgRegWeb; }
		}
		#endregion

		#region GALTENEX　Products
		/// <summary>
		/// GALTENEX　Products
		/// </summary>
		public string GaltenexProductsPath
		{
			// Drive root of the Program Files variable joined with GALTENEX_PRODUCTS_NAME, fixed
			// at construction.
			get { return this.strGaltenexProductsFolder; }
		}
		#endregion
	}
}
