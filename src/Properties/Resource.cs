/*
 * Holds the library's fixed strings as public static fields and, in the nested class a, as static
 * methods that return literals. The fields are plain static fields, not const or readonly, so a
 * value assigned at run time is seen by every later reader. Many are pieces to be joined: method
 * suffixes that start with a period follow a class or module name, and the format strings take
 * string.Format placeholders.
 */
namespace RenteLio.Properties
{
    /// <summary>
    /// Named resources of the library, held as public static fields. Paths and registry keys are
    /// Windows-style. Folder and file pieces that callers join with nothing between carry their own
    /// separators.
    /// </summary>
    public class Resource
    {
        // 暗号化・復号化用シード値
        public static string CODE_SEED_KEY1 = "RenteLioNetworkKey";
        /// <summary>
        /// Each IV seed belongs with the KEY seed of the same number, which gives three pairs.
        /// </summary>
        public static string CODE_SEED_IV1 = "RenteLioNetworkIV";
        public static string CODE_SEED_KEY2 = "RenteLioKeyDecodeKey";
        public static string CODE_SEED_IV2 = "RenteLioKeyDecodeIV";
        public static string CODE_SEED_KEY3 = "RenteLioParamKey";
        public static string CODE_SEED_IV3 = "RenteLioParamIV";

        // ベーシック認証用
        public static string BASE_AUTH_USER1 = "user1";
        /// <summary>
        /// USER1 goes with PASSWD1 and USER2 with PASSWD2.
        /// </summary>
        public static string BASE_AUTH_USER2 = "user2";
        public static string BASE_AUTH_PASSWD1 = "passwd1";
        public static string BASE_AUTH_PASSWD2 = "passwd2";

        // DLL名
        public static string ZENRAVIK_CUTDLL_NAME1 = "ZenravikCutParser.dll";
        /// <summary>
        /// Bare DLL file names with no folder part; ZENRAVIK_PRNDLL_NAME3 is the only one outside
        /// the cut series.
        /// </summary>
        public static string ZENRAVIK_CUTDLL_NAME2 = "ZenravikCutExtract.dll";
        public static string ZENRAVIK_CUTDLL_NAME3 = "ZenravikCutConverter.dll";
        public static string ZENRAVIK_PRNDLL_NAME3 = "ZenravikPrnConverter.dll";
        public static string ZENRAVIK_CUTDLL_NAME4 = "ZenravikCutExtract2.dll";

        // レジストリ
        public static string REG_KEY_ROOT = "SOFTWARE\\Galtenex";
        /// <summary>
        /// Subkeys start with a backslash so they append straight onto REG_KEY_ROOT: REG_KEY_ROOT +
        /// REG_KEY_DEF_WEB gives a path ending in \Web.
        /// </summary>
        public static string REG_KEY_DEF_RLP = "\\RLP";
        public static string REG_KEY_DEF_WEB = "\\Web";
        public static string REG_KEY_DEF_FWUP = "\\FWUP";
        /// <summary>
        /// Value names carry no backslash, so appending one to a key path needs a separator between
        /// them.
        /// </summary>
        public static string REG_KEY_INSTALLDIR = "InstallDir";
        public static string REG_KEY_BINDIR = "BinDir";
        public static string REG_KEY_UPDATE_TMP = "UpdateTmp";
        public static string REG_KEY_ELLEREN_SETTING = "EllerenSetting";
        public static string REG_KEY_RIP_VERSION = "RipVersion";
        public static string REG_KEY_PROFILE = "ProfileDir";
        public static string REG_KEY_PROFILE_SEARCH = "ProfileSearch";
        public static string REG_KEY_FWUP_INSTALLMODE = "InstallMode";
        public static string REG_KEY_FWUP_WITH_RLP = "WithRLP";

        // パラメータファイル
        public static string PARAM_PROXY_FILE = "Proxy.xml";
        /// <summary>
        /// PATH_DATA has a backslash at both ends, so folder + PATH_DATA + PARAM_PROXY_FILE gives
        /// folder\Data\Proxy.xml with no further separators.
        /// </summary>
        public static string PATH_DATA = "\\Data\\";

        // ライセンスファイルの項目名
        public static string INI_PRODUCTNO = "ProductNo";
        /// <summary>
        /// INI_RIPVERSION has the same text as REG_KEY_RIP_VERSION, and INI_AUTHDATE the same text
        /// as the AuthDate XML tag, yet each is its own field, so a change to one leaves the other
        /// unchanged.
        /// </summary>
        public static string INI_RIPVERSION = "RipVersion";
        public static string INI_AUTHDATE = "AuthDate";
        public static string INI_SERIALKEY = "SerialKey";
        public static string INI_PCID = "PCID";
        public static string INI_LOCALID = "LocaleID";
        public static string INI_AUTHMODE = "AuthMode";
        public static string INI_EXPITYDATE = "ExpiryDate";

        // アップデート
        public static string UPDATE_FILE_NAME_KEY = "UpdateFile";
        public static string UPDATE_PROFILE_NAME_KEY = "UpdateProfile";
        /// <summary>
        /// The extension keeps its leading period, so name + UPDATE_FILE_NAME_EXTENSION gives
        /// name.upd.
        /// </summary>
        public static string UPDATE_FILE_NAME_EXTENSION = ".upd";

        // フォルダ名
        public static string PROGRAM_FOLDER = "Program\\";
        /// <summary>
        /// Because each folder ends in a backslash, pieces chain without separators, e.g.
        /// PROGRAM_FOLDER + BACKUP_FOLDER gives Program\Backup\.
        /// </summary>
        public static string PROFILE_FOLDER = "Profile\\";
        public static string FIRMWARE_FOLDER = "Firmware\\";
        public static string BACKUP_FOLDER = "Backup\\";
        public static string DOWNLOAD_FOLDER = "Download\\";
        public static string SAVE_FOLDER = "Save\\";
        public static string TMP_FOLDER = "Temp\\";
        public static string LOG_FOLDER = "Log\\";
        public static string ROM_FOLDER = "Rom\\";
        public static string PRM_FOLDER = "Prm\\";
        public static string UPPARM_FOLDER = "UpParam\\";
        public static string UNDOPARM_FOLDER = "UndoParam\\";
        public static string UNDO_FOLDER = "Undo\\";
        public static string UNZIP_TEMP_FOLDER = "Unzip\\";
        public static string UNZIP_TEMP_FOLDER_FIRM_PROG = "UnzipFirmProg\\";
        public static string UNZIP_TEMP_FOLDER_FIRM = "UnzipFirm\\";
        public static string PRINTER_FOLDER = "Printer\\";

        // ファイル名
        public static string PROFILE_MDB_NAME = "Profile.mdb";
        public static string PROFILE_INSTALL_LIST = "ProfileInstall.lst";
        public static string CONVERTERLOG_FILE_NAME = "Converter.log";

        // インクタイプ
        public static string INKTYPE_DISCHARGE = "Discharge";
        public static string INKTYPE_WHITE = "White";

        // プロファイルDB問い合わせテーブルとカラム
        public static string DS_TBLKEY_MODEL = "Model";
        /// <summary>
        /// These table and column names are the same texts that the SQL in class a and
        /// SQL_OUTPUTSETTING_NAME use, e.g. ModelCD and ModelSubCD, but they are separate fields.
        /// </summary>
        public static string DS_TBLKEY_AREA = "Area";
        public static string DS_TBLKEY_COLORSET = "Colorset";
        public static string DS_CLM_NAME_MODEL = "ModelCD";
        public static string DS_CLM_NAME_MODELSUB = "ModelSubCD";
        public static string DS_CLM_NAME_MODELIN = "InternalCD";
        public static string DS_CLM_NAME_MODELIN_NAME = "InternalName";
        public static string DS_CLM_NAME_NAME = "Name";
        public static string DS_CLM_NAME_AREACD = "AreaCD";
        public static string DS_CLM_NAME_INKVARIATIONCD = "InkVariationCD";

        // 出力設定名の問い合わせ（値はパラメータ）
        public static string SQL_OUTPUTSETTING_NAME = "SELECT Name FROM OutputSetting WHERE ModelCD = ? AND ModelSubCD = ? AND OutputSettingCD = ?";
        /// <summary>
        /// The query above has three ? placeholders filled by position, so callers add values in
        /// the order ModelCD, ModelSubCD, OutputSettingCD; this suffix names the lookup in the log.
        /// </summary>
        public static string FUNC_GET_OUTPUTSETTING_NAME = ".GetOutputSettingName";

        // チャネル名
        public static string MODE_LICENSE = "license";
        /// <summary>
        /// Every mode name is all lower case; the example program passes one of them as
        /// mode=confirmlicense.
        /// </summary>
        public static string MODE_PROGRAMDL = "programdl";
        public static string MODE_PROFILEDL = "profiledl";
        public static string MODE_RIPEXE = "ripexe";
        public static string MODE_PRINTERMANAGER = "printermanager";
        public static string MODE_PROFILEMANAGER = "profilemanager";
        public static string MODE_PROGRAMUP = "programup";
        public static string MODE_AGLICENSEPAGE = "aglicensepage";
        public static string MODE_CONFIRMLICENSE = "confirmlicense";
        public static string MODE_FWUP_PRG_UP = "fwupprgup";

        // 多重起動防止のミューテックス名称
        public static string MUTEX_NAME = "RenteLioClientApp";

        // ファームウエア
        public static string FIRMWARE_UPDATE_PRODUCT_NO = "FW";
        /// <summary>
        /// Each extension keeps its leading period, e.g. name + .rom; STAT and PLOT below are plain
        /// words, not extensions.
        /// </summary>
        public static string FIRMWARE_ROM_FILE_NAME_EXTENSION = ".rom";
        public static string FIRMWARE_PRM_FILE_NAME_EXTENSION = ".prm";
        public static string FIRMWARE_COMVERTER_FILE_NAME_EXTENSION = ".cnv";
        public static string FIRMWARE_PARAMETER_EXTENSION = ".par";
        public static string FIRMWARE_UNDO_FILE_NAME_EXTENSION = ".und";
        public static string FIRMWARE_1394_STAT = "STAT";
        public static string FIRMWARE_1394_PLOT = "PLOT";
        public static string FIRMWARE_NO_SERIALNUMBER = "NOSERIAL";

        // プリンタ出力ステータス
        public static string STATUS_MODEL_JF1631 = "JF1631";
        public static string STATUS_MODEL_JF1610 = "JF1610";

        // 製品名
        public static string GALTENEX_PRODUCTS_NAME = "Galtenex";

        // RIPパラメータ
        public static string RLP_ARG_G_ADMIN = "/GADMIN";
        /// <summary>
        /// Both switches include their leading slash.
        /// </summary>
        public static string RLP_ARG_G_USERS = "/GUSERS";

        // 起動引数（名前<区切り>値）
        public static string ARG_SEPARATE_STRING = "=";
        /// <summary>
        /// A start argument is a name, ARG_SEPARATE_STRING and a value: rlp=X splits at the = into
        /// the name rlp, which is ARG_REG_RLP, and the value X.
        /// </summary>
        public static string ARG_RELOAD_ROP = "reload";
        public static string ARG_REG_RLP = "rlp";
        public static string ARG_MODE_ELLEREN = "mode";
        public static string ARG_REG_WEB = "web";
        public static string BACKSLASH_STRING = "\\";
        /// <summary>
        /// string.Format(ARG_ERROR_FORMAT, "x") gives Invalid start argument: x.
        /// </summary>
        public static string ARG_ERROR_FORMAT = "Invalid start argument: {0}";
        public static string GET_ARG_ERROR = "Start argument error";
        public static string FAILURE_LOG_INIT = "The log could not be initialized.";

        // 起動処理のモジュール名とログ
        public static string DEFAULT_EXTERN_ID = "RenteLioApp";
        /// <summary>
        /// Each suffix begins with a period to follow a module name, so a module M gives
        /// M.InitilizeClientApp, M.FinalizeClientApp and so on.
        /// </summary>
        public static string END = ".FinalizeClientApp";
        public static string INIT_START = ".InitilizeClientApp";
        public static string INIT_ENV_START = ".Initilize_Environment";
        public static string INIT_PROD_START = ".SettingPrepare";
        public static string INIT_DLL_START = ".Initilize_DllData";
        public static string LOG_CALLED_START = "Start";
        public static string LOG_CALLED_END = "End";
        public static string LOG_CALLED_FINALIZE = "Finalize";
        /// <summary>
        /// Finished English messages rather than localize keys.
        /// </summary>
        public static string ENV_INITIALIZE_ERR_MSG = "The environment could not be initialized.";
        public static string PROD_INITIALIZE_ERR_MSG = "The settings could not be prepared.";
        public static string UNIQUE_INITIALIZE_ERR_MSG = "The application could not be initialized.";
        public static string XMLPARAM_INIT_ERR_MSG = "The parameter file could not be read.";
        public static string INIT_PROGRAMFILES = "ProgramFiles";

        // リソースファイル（{0}=製品フォルダ）
        public static string PROP_BASE_FILE = "{0}\\Resources.properties";
        /// <summary>
        /// string.Format puts the folder in place of {0}; a folder given with its own trailing
        /// backslash yields two backslashes in a row before the file name.
        /// </summary>
        public static string WIN_INFO_FILE = "{0}\\WinInfo.ini";
        /// <summary>
        /// AbPropResouece copies PROP_FORMAT_VERSION into strFormatVersion in its constructor, so
        /// every resource property object starts with this version.
        /// </summary>
        public static string PROP_FORMAT_VERSION = "1";
        public static string CLASS_NAME_PROP_RESOURCE_IO = "PropResourceIO";
        /// <summary>
        /// CLASS_NAME_PROP_RESOURCE_IO + FUNC_SETUP_RIPCUT gives PropResourceIO.SetupPropRipCut;
        /// the other two suffixes work the same way.
        /// </summary>
        public static string FUNC_SETUP_WININFO = ".SetupPropCopyCatinWinIni";
        public static string FUNC_SETUP_RIPPRN = ".SetupPropRipPrn";
        public static string FUNC_SETUP_RIPCUT = ".SetupPropRipCut";
        public static string MSG_NO_WININFO = "The installation information could not be read.";
        public static string MSG_NO_PRNINFO = "The printer information could not be read.";
        public static string MSG_NO_CUTINFO = "The cutter information could not be read.";

        // ローカライズ
        public static string LOC_ID_PATH = "LocalizePath";
        public static string LOC_ID_FILE_EXTENSION = "\\";
        /// <summary>
        /// REG_LOC_ID begins with a space, so appending it to another text leaves a gap, e.g. X +
        /// REG_LOC_ID gives X (LocalizePath).
        /// </summary>
        public static string REG_LOC_ID = " (LocalizePath)";
        public static string FUNC_ERROR_FORMAT = "Error: ";
        /// <summary>
        /// string.Format(GET_VMETHOD_ERROR, "LocaleID", "GetLocaleId", NULL_POINTER_MSG) gives
        /// LocaleID.GetLocaleId: The value is null.
        /// </summary>
        public static string GET_VMETHOD_ERROR = "{0}.{1}: {2}";
        public static string NULL_POINTER_MSG = "The value is null.";
        public static string FILE_EXIST_MSG = "The file does not exist.";
        /// <summary>
        /// EQUAL_STRING has the same text as ARG_SEPARATE_STRING but is a separate field.
        /// </summary>
        public static string EQUAL_STRING = "=";
        public static string STRING_LOCALIZE_COMENT = "#";
        public static string NO_KEY_STRING = "(no text)";
        public static string LocFileType = "Msg";
        public static string MsgLocalizerFileName = "RenteLio";
        public static string LocLangSeparator = "_";
        public static string LocFileExtension = ".txt";
        /// <summary>
        /// LocFileNotFoundFormat takes four arguments, {0} to {3}; string.Format with fewer throws
        /// FormatException.
        /// </summary>
        public static string LocFileNotFoundFormat = "{0}.{1}: {2} ({3})";
        public static string LocFileNotFoundMessage = "No localize file was found.";
        /// <summary>
        /// LocIdErrorPrefix has the same text as FUNC_ERROR_FORMAT, trailing space included, so a
        /// message appended to it stays separated.
        /// </summary>
        public static string LocIdErrorPrefix = "Error: ";
        public static string LocIdErrorSuffix = "";
        public static string RES_KIND_ERR = "TitleError";
        public static string RES_KIND_WARN = "TitleWarning";

        // 言語ID
        public static string LOCALEID_CLASSNAME = "LocaleID";
        /// <summary>
        /// LOCALEID_CLASSNAME + LOCALEID_CONVERTROCALEID_METHODNAME gives LocaleID.ConvertRocaleID,
        /// the name of the method that the example program calls.
        /// </summary>
        public static string LOCALEID_GETINFO_METHODNAME = ".ReadLocaleIds";
        public static string LOCALEID_GETLOCALE_METHODNAME = ".GetLocaleId";
        public static string LOCALEID_READLOCALEID_METHODNAME = ".readLocaleId";
        public static string LOCALEID_CONVERTROCALEID_METHODNAME = ".ConvertRocaleID";
        public static string LOCALEID_METHOD_START = "Start";
        public static string LOCALEID_METHOD_END = "End";
        public static string LOCALEID_LOCALEIDS = "en";
        public static string LOCALEID_LOCALEIDSFILE = "LocaleIDs.txt";
        public static string LOCALEID_COMMENT_CODE = "//";
        public static string LOCALEID_READLOCALEID_FIELD1 = ":";
        public static string LOCALEID_READLOCALEID_FIELD2 = ",";
        /// <summary>
        /// The four codes differ in case: firmware is lower case, while License, Program and
        /// Profile start with a capital.
        /// </summary>
        public static string LOCALEID_READLOCALEID_LICENSE_CODE = "License";
        public static string LOCALEID_READLOCALEID_PROGRAM_CODE = "Program";
        public static string LOCALEID_READLOCALEID_PROFILE_CODE = "Profile";
        public static string LOCALEID_READLOCALEID_FIRMWARE_CODE = "firmware";
        /// <summary>
        /// Both messages end with a colon and a space, so a key or file name can follow directly,
        /// e.g. The file could not be read: LocaleIDs.txt.
        /// </summary>
        public static string LOCALEID_READLOCALEID_NOTREGREAD = "The registry could not be read: ";
        public static string LOCALEID_READLOCALEID_NOTFILEREAD = "The file could not be read: ";
        public static string LOCALEID_GETLOCALEID_LIST_ERROR = "The locale ID list is empty.";
        public static string RETURN_READ_ERROR = "";
        /// <summary>
        /// Same text as PATH_DATA, held in its own field.
        /// </summary>
        public static string MAPI_DATA_PATH = "\\Data\\";

        // プロキシパラメータ
        public static string PROXY_PROP_USE = "Use";
        public static string PROXY_PROP_ADDRESS = "Address";
        public static string PROXY_PROP_PORT_NO = "PortNo";
        public static string PROXY_PROP_ACCOUNT = "Account";
        public static string PROXY_PROP_USER = "User";
        public static string PROXY_PROP_PASSWORD = "Password";
        public static string PROXY_INIT_XX = "Proxy";
        /// <summary>
        /// The defaults are texts: PROXY_FLAG_DEFAULT holds the same 0 as PROP_FLAG_NO, and the
        /// port 8080 is a string too.
        /// </summary>
        public static string PROXY_FLAG_DEFAULT = "0";
        public static string PROXY_PORT_NO_DEFAULT = "8080";
        /// <summary>
        /// CLASS_NAME_PARAM_PROXY + FUNC_GET_PROXY gives XmlParamProxy.GetProxyInfo, and with
        /// FUNC_INIT it gives XmlParamProxy.Init.
        /// </summary>
        public static string CLASS_NAME_PARAM_PROXY = "XmlParamProxy";
        public static string PARAM_ID_PROXY = "PROXY";
        public static string FUNC_INIT = ".Init";
        public static string FUNC_GET_PROXY = ".GetProxyInfo";
        public static string TRC_START = "Start";
        public static string TRC_END = "End";
        /// <summary>
        /// The parts go around two names: MSG_REG_ERROR1 + A + MSG_REG_ERROR2 + B + MSG_REG_ERROR3
        /// gives The registry value A of B could not be read.
        /// </summary>
        public static string MSG_REG_ERROR1 = "The registry value ";
        public static string MSG_REG_ERROR2 = " of ";
        public static string MSG_REG_ERROR3 = " could not be read.";
        public static string MSG_NO_PROXY = "No proxy is used.";
        public static string MSG_NO_GET_IP = "The proxy address could not be resolved.";

        // XmlParamパラメータ
        public static string PROP_ID_PROP = "ID";
        /// <summary>
        /// Flags are held as the texts 1 and 0 rather than as bool values.
        /// </summary>
        public static string PROP_FLAG_YES = "1";
        public static string PROP_FLAG_NO = "0";
        public static string XMLPARAM_ENCODING = "utf-8";
        public static string CLASS_NAME_XMLPARAMIO = "XmlParamIO";
        public static string FUNC_LOAD_XMLPARAM = ".LoadXmlParam";
        public static string FUNC_SAVE_XMLPARAM = ".SaveXmlParam";

        // ライセンス確認
        public static string CLASS_NAME_CONFIRMLICENSE = "ConfirmLicense";
        /// <summary>
        /// ConfirmLicense builds the module name of CheckLicenseAppInit as clsName +
        /// FUNC_CHECK_LICENSE, which gives ConfirmLicense.CheckLicenseAppInit when clsName is
        /// CLASS_NAME_CONFIRMLICENSE.
        /// </summary>
        public static string FUNC_CHECK_LICENSE = ".CheckLicenseAppInit";

        // プロファイル圧縮・解凍
        public static string CLS_METHOD_UNCOMPRESS_RLARP = "RLArchive.UnCompress_rlarp";
        /// <summary>
        /// Unlike the suffixes elsewhere, these already hold a class and a method joined by a
        /// period.
        /// </summary>
        public static string CLS_METHOD_COMPRESS_RLARP = "RLArchive.Compress_rlarp";
        public static string C_LOG_START = "Start";
        public static string C_LOG_END = "End";
        /// <summary>
        /// RLARP_SPLIT is the backslash and RLARP_SPLIT_DEL the forward slash.
        /// </summary>
        public static string RLARP_SPLIT = "\\";
        public static string RLARP_SPLIT_DEL = "/";

        /// <summary>
        /// Hidden strings. A method whose text is only shown or logged returns its own name; one
        /// whose caller needs a value of a given form returns the plainest value that works there.
        /// </summary>
        public class a
        {
            // 暗号鍵生成の数値（10進）
            public static string fm() { return "1"; }
            /// <summary>
            /// Like fm, pe to pl each return the text 1; as methods they cannot be reassigned,
            /// unlike the fields above.
            /// </summary>
            public static string pe() { return "1"; }
            public static string pf() { return "1"; }
            public static string pg() { return "1"; }
            public static string ph() { return "1"; }
            public static string pi() { return "1"; }
            public static string pj() { return "1"; }
            public static string pk() { return "1"; }
            public static string pl() { return "1"; }

            // CodeCtrl のモジュール名・トレース・エラー文
            public static string fo() { return "fo"; }
            /// <summary>
            /// fo to pr each return their own name; ProfilemdbCtrl logs a.fo() at the start of its
            /// output setting lookup and a.fq() in its finally block.
            /// </summary>
            public static string fq() { return "fq"; }
            public static string ox() { return "ox"; }
            public static string oy() { return "oy"; }
            public static string oz() { return "oz"; }
            public static string pa() { return "pa"; }
            public static string pb() { return "pb"; }
            public static string pc() { return "pc"; }
            public static string pd() { return "pd"; }
            public static string pm() { return "pm"; }
            public static string pn() { return "pn"; }
            public static string po() { return "po"; }
            public static string pp() { return "pp"; }
            public static string pq() { return "pq"; }
            public static string pr() { return "pr"; }

            // AbXmlParam
            public static string mo() { return "Version"; }
            /// <summary>
            /// mo returns Version, while mp and lt return their own names.
            /// </summary>
            public static string mp() { return "mp"; }
            public static string lt() { return "lt"; }

            // XmlParamAgencyAuth のXml名
            public static string ot() { return "Serial"; }
            /// <summary>
            /// ot returns the same text as PropEllerenResource.propMMiCmnXmlParam_tagSerial, and ov
            /// the same text as INI_LOCALID.
            /// </summary>
            public static string ou() { return "PcID"; }
            public static string ov() { return "LocaleID"; }
            public static string ow() { return "AgencyAuth"; }

            // PropRipCut のフォーマットバージョン
            public static string ma() { return "1"; }

            // ProfilemdbCtrl のモジュール名・トレース・エラー文
            public static string ns() { return "ns"; }
            /// <summary>
            /// These return their own names; _GetOutputSettingName reports a.nb() as its error text
            /// when the database path cannot be set.
            /// </summary>
            public static string lp() { return "lp"; }
            public static string lq() { return "lq"; }
            public static string ft() { return "ft"; }
            public static string nb() { return "nb"; }
            public static string nm() { return "nm"; }
            public static string ng() { return "ng"; }
            public static string ne() { return "ne"; }
            public static string nc() { return "nc"; }
            public static string na() { return "na"; }
            public static string mz() { return "mz"; }
            public static string mq() { return "mq"; }

            // ProfilemdbCtrl の接続文字列・MDB名の区切り・言語とグレイ表記
            public static string no() { return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="; }
            /// <summary>
            /// no() ends right after Data Source=, so the database path is appended with nothing
            /// between; fy() returns one backslash.
            /// </summary>
            public static string fy() { return "\\"; }
            public static string np() { return "ja"; }
            public static string nq() { return "'グレー'"; }
            /// <summary>
            /// nq and nr include their single quotes, so they append as SQL literals to nf, nd or
            /// nh, which end in &lt;&gt; and a space, e.g. nf() + nr() gives SELECT AreaCD, Name
            /// FROM Area WHERE Name &lt;&gt; 'Gray'.
            /// </summary>
            public static string nr() { return "'Gray'"; }

            // ProfilemdbCtrl のSQL
            public static string nn() { return "SELECT ModelCD, ModelSubCD, Name FROM Model"; }
            public static string nh() { return "SELECT InternalCD, InternalName, InkVariationCD FROM Ink WHERE InternalName <> "; }
            public static string ni() { return " AND ModelCD = '"; }
            public static string nj() { return "' AND ModelSubCD = '"; }
            public static string nk() { return "' AND InternalCD = '"; }
            public static string nl() { return "'"; }
            public static string nf() { return "SELECT AreaCD, Name FROM Area WHERE Name <> "; }
            public static string nd() { return "SELECT InkVariationCD, Name FROM Colorset WHERE Name <> "; }
            public static string mr() { return "SELECT Name FROM InstalledProfile WHERE Name = '"; }
            public static string ms() { return "'"; }
        }
    }
}
