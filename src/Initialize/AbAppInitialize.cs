/*
 * Runs client start-up and shutdown and offers level-filtered logging plus error and warning
 * dialogs through the native log library. A caller first runs ArgNativeInitilize, which parses
 * start-up arguments into the shared InitData singleton. It then points the XML parameter store
 * and locale lookup at the registry key taken from the arguments, starts the native log and common
 * libraries, and registers this object as InitData's log output. InitilizeClientApp then runs
 * environment loading, property-file preparation, DLL resource setup and the subclass hook, in
 * that order, and stops at the first step that reports failure. FinalizeClientApp shuts both
 * native libraries down.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Principal;

using RenteLio.ComConst;
using RenteLio.Env;
using RenteLio.Env.Locale;
using RenteLio.Initialize;
using RenteLio.Localize;
using RenteLio.NtComDll;
using RenteLio.EllerenExcept;
using RenteLio.XmlParam;
using RenteLio.XmlParam.EllerenProxy;
using RenteLio.Properties;
using RenteLio.NtLogDll;
using RenteLio.RegFile;

namespace RenteLio.Initialize
{
	public abstract class AbAppInitialize
	{
		#region フィールド
		/// <summary>
		/// Prefix joined with a per-step resource string to name each EllerenException created in
		/// this class.
		/// </summary>
		private string ipMyModuleName = Resource.DEFAULT_EXTERN_ID;

		/// <summary>
		/// Threshold used by NtLogOut: a message is written only when its level number is at most
		/// this value. It stays 1 until ArgNativeInitilize reads the configured level.
		/// </summary>
		private int logLevel = 1;

		/// <summary>
		/// Passed as an IntPtr to every native log call. It is set at the start of
		/// ArgNativeInitilize, so it is 0 before that call.
		/// </summary>
		private int logStringID;
		/// <summary>
		/// Nothing in this class assigns it, yet ArgNativeInitilize passes it to GetLogLevel, so it
		/// must hold a value before that call.
		/// </summary>
		protected string moduleName;
		#endregion // フィールド

		#region 抽象メソッド
		/// <summary>
		/// Abstract hook each subclass must supply; no method in this class calls it.
		/// </summary>
		public abstract void setModuleName();
		#endregion

		#region コンストラクタ
		public AbAppInitialize()
		{
			// Makes Thread.CurrentPrincipal resolve to the Windows identity for threads in this
			// application domain, so role checks on the current principal see the Windows user.
			AppDomain.CurrentDomain.SetPrincipalPolicy( PrincipalPolicy.WindowsPrincipal );
		}
		#endregion // コンストラクタ

		#region メソッド
		//==============================================================================
		// Finalize
		// 		IN :
		// 		OUT:
		//==============================================================================
		public virtual void FinalizeClientApp()
		{
			// The end-of-run message is logged first because NtWebClientLog_Finalize, called last,
			// shuts the log library down; the common library is finalized before it.
			EllerenException pEx = new EllerenException( this.ipMyModuleName + Resource.END );
			pEx.NtLogOut( 1, Resource.LOG_CALLED_FINALIZE );

			NtComDllCtrl.NtWebClientCom_Finalize();
			NtLogDllCtrl.NtWebClientLog_Finalize();
		}
		//==============================================================================

		//==============================================================================
		// ArgCheck
		//		IN :argv
		//		OUT:nRet  エラーメッセージ(null == 正常)
		//==============================================================================
		protected virtual string ArgCheck( string[] args )
		{
			// Splits each argument at the first separator only, with empty pieces removed, then
			// matches the key against four known names; unknown keys are ignored. A later argument
			// with the same key overwrites an earlier one. For example, "KEY<sep>a<sep>b" stores
			// "a<sep>b" under KEY. "KEY<sep>" becomes a single element, so arg[1] throws, and an
			// empty argument throws at arg[0].
			string[] arg, delim;
			string retStr = null;

			delim = new string[] { Resource.ARG_SEPARATE_STRING };

			try
			{
				arg = new string[2];
				for( int i=0; i<args.Length; i++ )
				{
					arg = args[i].Split( delim, 2, StringSplitOptions.RemoveEmptyEntries );
					if ( arg[0] == Resource.ARG_RELOAD_ROP )
					{
						// Every occurrence of Resource.BACKSLASH_STRING is stripped from the value
						// before it is stored.
						InitData.Instance.ArgBat = arg[1].Replace( Resource.BACKSLASH_STRING, "" );
					}
					else if ( arg[0] == Resource.ARG_REG_RLP )
					{
						InitData.Instance.RegRLP = arg[1];
					}
					else if ( arg[0] == Resource.ARG_MODE_ELLEREN )
					{
						InitData.Instance.ModeElleren = arg[1];
					}
					else if ( arg[0] == Resource.ARG_REG_WEB )
					{
						InitData.Instance.RegWeb = arg[1];
					}
				}
			}
			catch(Exception e)
			{
				// The first failure stops parsing and its message is returned; values already
				// stored in InitData stay set. Null means every argument was handled.
				retStr = e.Message;
			}

			return retStr;
		}
		//==============================================================================

		//==============================================================================
		// ArgNativeInitilize
		//		IN : 起動引数 
		//		OUT: 
		//==============================================================================
		public virtual bool ArgNativeInitilize( int logStringID, string[] arg )
		{
			bool bRet = false;

			string n_exeErrStr = null;
			string errStr = null;

			try
			{
				// Stored before anything else, so every later native log call carries this ID.
				this.logStringID = logStringID;

				n_exeErrStr = ArgCheck( arg );

				if( n_exeErrStr != null )
				{
					errStr = String.Format( Resource.ARG_ERROR_FORMAT, n_exeErrStr );
					throw new System.Exception( errStr );
				}

				// RegWeb, filled by ArgCheck, becomes the registry key for the XML parameters and
				// the locale, so these steps must follow ArgCheck.
				InitData.Instance.XmlParmIOInstance.setRegKey( InitData.Instance.RegWeb );
				LocaleID.getInstance.propRegKey = InitData.Instance.RegWeb;

				//=========================================================
				// ログの初期化
				//=========================================================
				if( NtLogDllCtrl.NtWebClientLog_Initialize( InitData.Instance.RegWeb ) == false )
				{
					errStr = Resource.FAILURE_LOG_INIT;
					throw new System.Exception( errStr );
				}
				// Read only after the log library has started; it replaces the default threshold
				// of 1.
				this.logLevel = NtComDllCtrl.GetLogLevel( this.moduleName );

				//=========================================================
				// ライブラリの初期化
				//=========================================================
				NtComDllCtrl.NtWebClientCom_Initialize(InitData.Instance.RegWeb);
				// Registers this object as InitData's log output, only once both libraries have
				// been initialized.
				InitData.Instance.LogOutInstance = this;

				bRet = true;
			}
			catch (System.Exception pEx)
			{
				// Any failure is shown in a message box and the method returns false. Steps
				// completed before the failure, such as log initialization, are not undone.
				MessageBox.Show( pEx.Message, Resource.GET_ARG_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
			}

			return bRet;
		}
		//==============================================================================

		//==============================================================================
		// Initilize
		//		IN : なし
		//		OUT: bool	初期化成功or失敗
		//==============================================================================
		public virtual bool InitilizeClientApp()
		{
			bool bExeRet = false;
			// One exception object serves both for start and end logging and as the exception
			// thrown when a step returns false. SetParameter fills in the mode and message just
			// before each throw.
			EllerenException pEx = new EllerenException(this.ipMyModuleName + Resource.INIT_START);

			try
			{
				pEx.NtLogOut(1, Resource.LOG_CALLED_START);

				//========================================
				// 環境設定初期化処理
				//========================================
				if (this.Initilize_Environment() == false)
				{
					// A EllerenException thrown here is caught below and reported using its own mode.
					// Other exceptions get an error dialog.
					pEx.SetParameter(EllerenException.OUT_MODE_ERROUT, Resource.ENV_INITIALIZE_ERR_MSG); throw pEx;
				}

				//========================================
				// Propertiesの初期化処理
				//========================================
				if (this.SettingPrepare() == false)
				{
					pEx.SetParameter(EllerenException.OUT_MODE_ERROUT, Resource.PROD_INITIALIZE_ERR_MSG); throw pEx;
				}

				//========================================
				// 各DLLインストールファイル更新
				//========================================
				this.Initilize_DllData();

				//========================================
				// 固有の初期化処理
				//========================================
				if (this.Initilize_Unique() == false)
				{
					pEx.SetParameter(EllerenException.OUT_MODE_ERROUT, Resource.UNIQUE_INITIALIZE_ERR_MSG); throw pEx;
				}

				bExeRet = true;
			}
			catch (EllerenException pNtEx)
			{
				// Reached both by the locally thrown pEx and by any EllerenException raised inside
				// the steps; each is reported according to its own mode.
				pNtEx.NtOutwithMode();
			}
			catch (Exception pEx_)
			{
				pEx.SetParameter(pEx_.Message);
				pEx.NtErrOutWithDialog();
			}
			finally
			{
				// The end marker is logged whether start-up succeeded or failed.
				pEx.NtLogOut(1, Resource.LOG_CALLED_END);
			}

			return bExeRet;
		}
		//==============================================================================

		//==============================================================================
		// 環境設定の初期化(XMLパラメータ読込)
		//		IN : なし
		//		OUT: bool	初期化成功or失敗
		//==============================================================================
		protected virtual bool Initilize_Environment()
		{
			bool bExeRet = false;
			// Starts as the error code, so a failure before loading leaves the method reporting
			// failure.
			int nRet = AbComConst.RET_XMLPM_ERROR;
			int nLoadStatus = 0;
			XmlParamProxy paramProxy = null;
			AbXmlParam xmlParam = null;
			EllerenException pEx = new EllerenException( this.ipMyModuleName + Resource.INIT_ENV_START );

			try
			{
				pEx.NtLogOut(1, Resource.LOG_CALLED_START);

				paramProxy = InitData.Instance.ParamProxyInstance;
				if (paramProxy.Init(InitData.Instance.RegWeb) == false)
				{
					pEx.SetParameter(EllerenException.OUT_MODE_ERROUT, Resource.XMLPARAM_INIT_ERR_MSG);
					throw pEx;
				}

				xmlParam = paramProxy;
				// xmlParam is passed by reference and may be replaced by the loader; the proxy
				// must already be initialized with RegWeb. Any code other than RET_XMLPM_ERROR
				// counts as loaded.
				nRet = InitData.Instance.XmlParmIOInstance.LoadXmlParam(ref xmlParam, ref nLoadStatus, true);
				if (nRet == AbComConst.RET_XMLPM_ERROR)
				{
					pEx.SetParameter(EllerenException.OUT_MODE_ERROUT, Resource.XMLPARAM_INIT_ERR_MSG);
					throw pEx;
				}

				// Short-circuit: a save is tried only when the parameter file was missing, writing
				// the loaded values out as a new file. Only a failed save is treated as an error.
				if (nRet == AbComConst.RET_XMLPM_NOTFILE
					&& InitData.Instance.XmlParmIOInstance.SaveXmlParam(xmlParam, true) == AbComConst.RET_XMLPM_ERROR)
				{
					pEx.SetParameter(EllerenException.OUT_MODE_ERROUT, Resource.XMLPARAM_INIT_ERR_MSG);
					throw pEx;
				}

				bExeRet = true;
			}
			catch (EllerenException pNtEx)
			{
				pNtEx.NtOutwithMode();
			}
			catch (Exception pEx_)
			{   //実行は、エラー出力をしてからFalseを返すこと
				pEx.SetParameter(pEx_.Message);
				pEx.NtErrOutWithDialog();
			}
			finally
			{
				pEx.NtLogOut(1, Resource.LOG_CALLED_END);
			}

			return bExeRet;
		}
		//==============================================================================

		//==============================================================================
		// セットアップファイル書き換え
		//		IN : なし
		//		OUT: bool	初期化成功or失敗
		//==============================================================================
		protected bool SettingPrepare()
		{
			string Res = null;
			string Info = null;
			bool blProWriteFlg = false;	//最終的にこのFlgが真の場合、設定ファイル書き込みを行う。

			EllerenException pNtEx = new EllerenException(this.ipMyModuleName + Resource.INIT_PROD_START);
			bool bExeRet = false;
			try
			{
				Res = String.Format(Resource.PROP_BASE_FILE, InitData.Instance.GaltenexProductsPath);
				Info = String.Format(Resource.WIN_INFO_FILE, InitData.Instance.GaltenexProductsPath);

				PropResourceIO propResIo = new PropResourceIO();
				// The property files are rewritten only when CheckWinInfo succeeds. The rewrite
				// happens when the base file Res is missing, or when both Res and Info exist. When
				// Res exists but Info does not, nothing is written.
				if (propResIo.CheckWinInfo() == true)
				{ // 判断できた
					if (File.Exists(Res) == true)
					{ // estResources.propertiesがある場合
						if (File.Exists(Info) == true)
						{
							blProWriteFlg = true;
						}
					}
					else
					{ //test_resources.propertiesがない場合
						blProWriteFlg = true;
					}

					//プロパティファイル関連処理
					if (blProWriteFlg == true)
					{
						// The setup runs before the save, so SavePropCopyCat writes what
						// SetupPropCopyCatinWinIni prepared.
						propResIo.SetupPropCopyCatinWinIni();
						propResIo.SavePropCopyCat();
					}
				}

				// Info is deleted whatever happened above. While Res exists, a rewrite therefore
				// happens only on a run where a new Info file has appeared.
				if (File.Exists(Info) == true)
				{
					File.Delete(Info);
				}

				{
					// Buffer sized to REG_MAX_KEY_SIZE to receive the value read by the native
					// library.
					StringBuilder Value = new StringBuilder(ComConst.AbComConst.REG_MAX_KEY_SIZE);
					RegFileAccess RegIO = new RegFileAccess();

					// Reads the profile-search value under RegWeb in the local machine hive and,
					// on success, writes it back through RegFileAccess with RLP_ADMIN_CHECK_USERS
					// as the first argument. If the read fails, this step is skipped without
					// error.
					if (NtComDllCtrl.GetSzEntry(AbComConst.REG_LOCAL_MACHINE, InitData.Instance.RegWeb, AbComConst.REG_KEY_PROFILE_SEARCH, Value) == AbComConst.NT_SUCCESS)
					{
						RegIO.SetSzEntry(
						  AbComConst.RLP_ADMIN_CHECK_USERS
						  , AbComConst.REG_LOCAL_MACHINE
						  , InitData.Instance.RegWeb
						  , AbComConst.REG_KEY_PROFILE_SEARCH
						  , Value.ToString() // UNICODE
			 );
					}
				}
				bExeRet = true;
			}
			catch (EllerenException pEllerenEx)
			{
				pEllerenEx.NtOutwithMode();
			}
			catch (Exception pEx)
			{
				pNtEx.SetParameter(pEx.Message);
				pNtEx.NtErrOutWithDialog();
			}
			finally
			{
				pNtEx.NtLogOut(1, Resource.LOG_CALLED_END);
			}

			return bExeRet;
		}
		//==============================================================================

		//==============================================================================
		// 各DLLインストールファイル更新
		//		IN : なし
		//		OUT: なし
		protected virtual void Initilize_DllData()
		{
			EllerenException pEx = new EllerenException( this.ipMyModuleName + Resource.INIT_DLL_START );
			try
			{
				// 初期化リソースと更新リソースを反映させておく
				PropResourceIO propResIo = new PropResourceIO();
				// 初期化リソース体系を作り直す
				propResIo.SetupPropCopyCat();

				//configの更新
				propResIo.SetupPropRipPrn(InitData.Instance.RegRLP);
				//RipCutの更新
				propResIo.SetupPropRipCut(InitData.Instance.RegRLP);
			}
			catch (EllerenException pNtEx)
			{
				pNtEx.NtOutwithMode();
			}
			catch (Exception pEx_)
			{
				pEx.SetParameter(pEx_.Message);
				pEx.NtErrOutWithDialog();
			}
			finally
			{
				pEx.NtLogOut(1, Resource.LOG_CALLED_END);
			}

			return ;
		}

		//==============================================================================
		// 固有部の初期化
		//		IN : なし
		//		OUT: bool	初期化成功or失敗
		//==============================================================================
		protected virtual bool Initilize_Unique()
		{
			// Default hook that always succeeds; an override returning false makes
			// InitilizeClientApp report the unique-initialization error.
			return true;
		}
		//==============================================================================

		//==============================================================================
		// #Log# メソッド群
		//==============================================================================
		// 
		// ログ出力 Info Warn Err
		// 
		public void NtLogOut( int logLevelNumber, string message, string MethodName )
		{
			// Level filter: with logLevel 2, messages at levels 1 and 2 are written and level 3 is
			// dropped.
			if( logLevelNumber <= this.logLevel )
			{
				NtLogDllCtrl.WebClientMsgLogW( logLevelNumber, message, MethodName, 0, (IntPtr)this.logStringID );
			}
		}

		public void NtErrOut( string message, string MethodName )
		{
			// Unconditional: error messages ignore the level threshold.
			NtLogDllCtrl.WebClientMsgErrW( 0, 0, message, MethodName, 0, (IntPtr)this.logStringID );
		}

		public DialogResult NtErrOutWithDialog( string message, string MethodName,
											MessageBoxButtons buttons,
											MessageBoxDefaultButton defaultButton)
		{
			// The message is written to the log before the dialog opens, so it is recorded even if
			// the user never answers. The title text comes from the localized RES_KIND_ERR entry.
			NtLogDllCtrl.WebClientMsgErrW( 0, 0, message, MethodName, 0, (IntPtr)this.logStringID );

			DialogResult dr;
			string titleMsg = PropLocalize.propLiteral.getString( Resource.RES_KIND_ERR );

			dr = MessageBox.Show(message
								, titleMsg
								, buttons, MessageBoxIcon.Error
								, defaultButton );

			return dr;
		}

		public DialogResult NtWarnOutWithDialog( string message, string MethodName,
											MessageBoxButtons buttons,
											MessageBoxDefaultButton defaultButton)
		{
			// Logged through the same error call as NtErrOutWithDialog; only the dialog title and
			// icon differ.
			NtLogDllCtrl.WebClientMsgErrW( 0, 0, message, MethodName, 0, (IntPtr)this.logStringID );

			DialogResult dr;
			string titleMsg = PropLocalize.propLiteral.getString( Resource.RES_KIND_WARN );

			dr = MessageBox.Show(message
												, titleMsg
												, buttons, MessageBoxIcon.Warning
												, defaultButton );
			return dr;
		}
		//==============================================================================
		#endregion // メソッド
	}
}
