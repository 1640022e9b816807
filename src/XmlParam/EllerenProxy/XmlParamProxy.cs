/*
 * Keeps proxy settings in the Hashtable inherited from AbXmlParam, keyed by resource-defined
 * names, and builds a WebProxy from them. The constructor seeds the table with defaults. Init
 * finds the install folder in the registry and points propFilePath at the proxy parameter file
 * under it. GetProxyInfo reads the use flag, address, port and account values to create the proxy.
 * Both Init and GetProxyInfo report failures through EllerenException and return false or null
 * instead of throwing.
 */
using System;
using System.Collections;
using System.Text;
using System.Net;
using RenteLio.ComConst;
using RenteLio.Initialize;
using RenteLio.EllerenExcept;
using RenteLio.Network.WinNetworkCtrl;
using RenteLio.NtComDll;

namespace RenteLio.XmlParam.EllerenProxy
{
	/// <summary>
	/// XmlProxyParam の概要の説明です。
	/// </summary>
	public class XmlParamProxy : AbXmlParam
	{
		/// <summary>
		/// These resource strings are the keys into tablePropList, so each property accessor below
		/// and InitTable must use the same key.
		/// </summary>
		private static string PROP_USE = Properties.Resource.PROXY_PROP_USE;
		private static string PROP_ADDRESS = Properties.Resource.PROXY_PROP_ADDRESS;
		private static string PROP_PORT_NO = Properties.Resource.PROXY_PROP_PORT_NO;
		private static string PROP_ACCOUNT = Properties.Resource.PROXY_PROP_ACCOUNT;
		private static string PROP_USER = Properties.Resource.PROXY_PROP_USER;
		private static string PROP_PASSWORD = Properties.Resource.PROXY_PROP_PASSWORD;
		private static string PROP_INIT_XX = Properties.Resource.PROXY_INIT_XX;

		private string clsName;

		public XmlParamProxy()
		{
			clsName = Properties.Resource.CLASS_NAME_PARAM_PROXY;
			base.propID = Properties.Resource.PARAM_ID_PROXY;
			base._strRootElm = PROP_INIT_XX;
			base.tablePropList = new Hashtable();
			base.tablePropList.Clear();
			// InitTable uses Hashtable.Add, which throws on a duplicate key, so it must run only
			// once, on the fresh table.
			InitTable();
		}

		/// <summary>
		/// パラメータチェック、物理ファイル変換も含めて処理します
		/// </summary>
		/// <param name="regkey"></param>
		/// <returns></returns>
		public bool Init(string regkey)
		{
			// Returns false when the registry lookup fails or any exception occurs; the error has
			// already been logged or shown.
			return InitTableFromFile(regkey);
		}

		public WebProxy GetProxyInfo()
		{
			return GetClientProxy();
		}

		public bool propUse
		{
			get
			{
				string useFlag = null;
				useFlag = (string)tablePropList[PROP_USE];
				// Only an exact, case-sensitive match with PROP_FLAG_YES counts as true. A missing
				// or null entry throws here; InitTable keeps the key present.
				return useFlag.Equals(PROP_FLAG_YES);
			}
			set
			{
				string useFlag = null;
				if (value == true)
				{
					useFlag = PROP_FLAG_YES;
				}
				else
				{
					useFlag = PROP_FLAG_NO;
				}

				tablePropList[PROP_USE] = useFlag;
			}
		}
		public string propAddress
		{
			get
			{
				return (string)tablePropList[PROP_ADDRESS];
			}
			set
			{
				tablePropList[PROP_ADDRESS] = value;
			}
		}
		public int propPortNumber
		{
			get
			{
				// Handles either form of the value: the string default from InitTable, or an int
				// stored by the setter. A null gives 0, and a non-numeric string throws
				// FormatException.
				return Convert.ToInt32(tablePropList[PROP_PORT_NO]);
			}
			set
			{
				// Stores a boxed int rather than a string, so this entry's type depends on whether
				// the setter has been used.
				tablePropList[PROP_PORT_NO] = value;
			}
		}
		public bool propAccount
		{
			get
			{
				string useFlag = null;
				useFlag = (string)tablePropList[PROP_ACCOUNT];
				// Same exact-match rule as propUse: anything other than PROP_FLAG_YES means no
				// authentication.
				return useFlag.Equals(PROP_FLAG_YES);
			}
			set
			{
				string useFlag = null;
				if (value == true)
				{
					useFlag = PROP_FLAG_YES;
				}
				else
				{
					useFlag = PROP_FLAG_NO;
				}

				tablePropList[PROP_ACCOUNT] = useFlag;
			}
		}
		public string propUser
		{
			get
			{
				return (string)tablePropList[PROP_USER];
			}
			set
			{
				tablePropList[PROP_USER] = value;
			}
		}
		public string propPassword
		{
			get
			{
				return (string)tablePropList[PROP_PASSWORD];
			}
			set
			{
				tablePropList[PROP_PASSWORD] = value;
			}
		}

		/// <summary>
		/// コンストラクタ時のみ実行
		/// </summary>
		private void InitTable()
		{
			string propId = base.propID;
			// The use and account flags share one default resource value, and the address, user
			// and password start empty.
			string useFlag = Properties.Resource.PROXY_FLAG_DEFAULT;
			string address = "";
			string portNo = Properties.Resource.PROXY_PORT_NO_DEFAULT;
			string account = Properties.Resource.PROXY_FLAG_DEFAULT;
			string user = "";
			string password = "";

			// 今回使うプロパティを追加
			tablePropList.Add(AbXmlParam.PROP_ID_PROP, propId);
			tablePropList.Add(PROP_USE, useFlag);
			tablePropList.Add(PROP_ADDRESS, address);
			tablePropList.Add(PROP_PORT_NO, portNo);
			tablePropList.Add(PROP_ACCOUNT, account);
			tablePropList.Add(PROP_USER, user);
			tablePropList.Add(PROP_PASSWORD, password);
		}

		private bool InitTableFromFile(string regKey)
		{
			bool result = false;
			EllerenException EllerenEx = new EllerenException(clsName + Properties.Resource.FUNC_INIT);
			try
			{
				EllerenEx.NtLogOut(EllerenException.LOG_KIND_TRC, Properties.Resource.TRC_START);

				// ここから処理
				StringBuilder appDir = new StringBuilder(AbComConst.REG_MAX_KEY_SIZE);

				// インストールフォルダを調べます
				if (NtComDllCtrl.GetSzEntry(AbComConst.REG_LOCAL_MACHINE, regKey,
					AbComConst.REG_KEY_INSTALLDIR, appDir) != AbComConst.NT_SUCCESS)
				{
					string detail = Properties.Resource.MSG_REG_ERROR1 + 
						AbComConst.REG_KEY_INSTALLDIR + Properties.Resource.MSG_REG_ERROR2 + regKey + Properties.Resource.MSG_REG_ERROR3;
					EllerenEx.SetParameter(EllerenException.OUT_MODE_ERROUT, detail);
					// Thrown only to reach the catch below, which outputs the error according to
					// the mode set above; result stays false.
					throw EllerenEx;
				}

				// appDir is a StringBuilder, so concatenation uses its ToString(), giving install
				// folder + data path + proxy file name.
				base.propFilePath = appDir + Properties.Resource.PATH_DATA + AbComConst.PARAM_PROXY_FILE;

				result = true;
			}
			catch (EllerenException e)
			{
				// 何も加工しない
				e.NtOutwithMode();
			}
			catch (Exception e)
			{
				// Unexpected exceptions are shown in a dialog instead of propagating, and result
				// stays false.
				EllerenEx.SetParameter(e.Message);
				EllerenEx.NtErrOutWithDialog();
			}
			finally
			{
				EllerenEx.NtLogOut(EllerenException.LOG_KIND_TRC, Properties.Resource.TRC_END);
			}

			// True only when the install folder was found and propFilePath was set.
			return result;
		}

		private WebProxy GetClientProxy()
		{
			WebProxy proxy = null;
			WinNetworkCtrl winNetwork = null;
			string IpAdress = null;
			int portNo = 0;

			EllerenException EllerenEx = new EllerenException(clsName + Properties.Resource.FUNC_GET_PROXY);
			try
			{
				EllerenEx.NtLogOut(EllerenException.LOG_KIND_TRC, Properties.Resource.TRC_START);
				#region "ここから処理"
				// A disabled proxy is treated as an error, so callers get null both when no proxy
				// is configured and when building it fails.
				if (this.propUse == false)
				{
					EllerenEx.SetParameter(EllerenException.OUT_MODE_ERROUT, Properties.Resource.MSG_NO_PROXY);
					throw EllerenEx;
				}

				winNetwork = new WinNetworkCtrl();

				// ipアドレスを取得
				IpAdress = winNetwork.GetIpAdress(propAddress);
				// Name resolution failure is signalled by a null return from GetIpAdress, not by
				// an exception.
				if (IpAdress == null)
				{
					EllerenEx.SetParameter(EllerenException.OUT_MODE_ERROUT, Properties.Resource.MSG_NO_GET_IP);
					throw EllerenEx;
				}
				// ポート番号
				portNo = this.propPortNumber;

				// クライアントプロキシ作成
				proxy = new WebProxy(IpAdress, portNo);

				// ユーザ認証を行う
				if (this.propAccount == true)
				{
					// Credentials are attached only when the account flag is yes; otherwise the
					// proxy has none.
					proxy.Credentials = new NetworkCredential(propUser, propPassword);
				}
				#endregion
			}
			catch (EllerenException e)
			{
				// 何も加工しない
				e.NtOutwithMode();
			}
			catch (Exception e)
			{
				EllerenEx.SetParameter(e.Message);
				EllerenEx.NtErrOutWithDialog();
			}
			finally
			{
				EllerenEx.NtLogOut(EllerenException.LOG_KIND_TRC, Properties.Resource.TRC_END);
			}

			// Non-null only when every step in the try block completed.
			return proxy;
		}
	}
}
