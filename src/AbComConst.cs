/*
 * Holds the program's shared constants as public static fields of one abstract class. The integer
 * fields are codes for encryption modes, return values, log types, license states, registry hives
 * and install modes. The string fields are read from the Resource class: registry keys, folder and
 * file names, DLL names, INI keys, database table and column names, channel names and a mutex
 * name. Each field gets its value when the type is initialized. Several path fields are built by
 * joining earlier folder fields, so their declaration order matters.
 */
using System.Resources;
using RenteLio.Properties;

namespace RenteLio
{
    namespace ComConst
    {
        /// <summary>
        /// Abstract and made only of static fields, so it holds no instance state. The fields are
        /// plain static fields, not const or readonly, so an assignment anywhere changes the value
        /// every other caller sees. Their initializers run in the order written, the first time any
        /// member of the type is touched.
        /// </summary>
        public abstract class AbComConst
        {
            // 暗号化・復号化用シード値
            public static string CODE_SEED_KEY1 = Resource.CODE_SEED_KEY1;
            /// <summary>
            /// Pairs with CODE_SEED_KEY1 by its trailing number, as KEY2/IV2 and KEY3/IV3 do below.
            /// Each of the six values is a separate resource entry, so changing one leaves the
            /// others as they are.
            /// </summary>
            public static string CODE_SEED_IV1 = Resource.CODE_SEED_IV1;
            public static string CODE_SEED_KEY2 = Resource.CODE_SEED_KEY2;
            public static string CODE_SEED_IV2 = Resource.CODE_SEED_IV2;
            
            public static string CODE_SEED_KEY3 = Resource.CODE_SEED_KEY3;
            public static string CODE_SEED_IV3 = Resource.CODE_SEED_IV3;


            // 暗号化・復号化フラグ
            public static int CODE_FLG1_NW = 0;         // ネットワーク交信用
            /// <summary>
            /// The three flags hold the distinct values 0, 1 and 2, so a mode argument can be
            /// matched against each with a plain equality test.
            /// </summary>
            public static int CODE_FLG2_KEY = 1;        // KEY複合化用
            public static int CODE_FLG3_PARAM = 2;      // パラメータ暗号化
            
            // 暗号化・復号化キーの長さ（９文字以上）
            public static int CODE_MAX_KEY_SIZE = 33;
            public static int CODE_MAX_IV_SIZE = 17;

            // ベーシック認証用
            public static string BASE_AUTH_USER1 = Resource.BASE_AUTH_USER1;
            public static string BASE_AUTH_USER2 = Resource.BASE_AUTH_USER2;
            /// <summary>
            /// User and password fields pair by their trailing number: USER1 with PASSWD1, USER2
            /// with PASSWD2.
            /// </summary>
            public static string BASE_AUTH_PASSWD1 = Resource.BASE_AUTH_PASSWD1;
            public static string BASE_AUTH_PASSWD2 = Resource.BASE_AUTH_PASSWD2;


            // 正常終了値
            public static int NT_SUCCESS = 0;
            // 異常終了値
            public static int NT_FAILED = -1;

            //NTSecureライブラリ暗号化キーコード定義
            //全くランダムな文字列のキー番号
            public static int NT_SEC_KEY_CODE_A = 4266;
            //上記A以外で何かに流用されると、それの所有者だと解ってしまう文字列を含むキー番号
            public static int NT_SEC_KEY_CODE_B = 247;
            //パスワードとして使用するキー番号
            public static int NT_SEC_KEY_CODE_C = 4000;
            //全くランダムな文字列のキー番号
            public static int NT_SEC_KEY_CODE_D = 77;
            //全くランダムな文字列のキー番号
            public static int NT_SEC_KEY_CODE_E = 3558;
            //全くランダムな文字列のキー番号
            public static int NT_SEC_KEY_CODE_F = 8;
            //全くランダムな文字列のキー番号
            public static int NT_SEC_KEY_CODE_G = 3;
            //全くランダムな文字列のキー番号
            public static int NT_SEC_KEY_CODE_H = 5;

            // VDMakerLog用
            public static int NT_SEC_KEY_CREATE_CREATE = 0;
            /// <summary>
            /// The VDMakerLog values run 0 to 3 in declaration order, with CREATE as 0.
            /// </summary>
            public static int NT_SEC_KEY_CREATE_PRN = 1;
            public static int NT_SEC_KEY_CREATE_CUT = 2;
            public static int NT_SEC_KEY_CREATE_WIN = 3;

            //ログタイプ識別
            public static int NT_LOG_ST_NTCM = 0;
            /// <summary>
            /// Log type identifiers run consecutively from 0 (NTCM) through 7 (FIRM), giving eight
            /// distinct values.
            /// </summary>
            public static int NT_LOG_ST_LANC = 1;
            public static int NT_LOG_ST_LISE = 2;
            public static int NT_LOG_ST_PROG = 3;
            public static int NT_LOG_ST_UPDT = 4;
            public static int NT_LOG_ST_PRFL = 5;
            public static int NT_LOG_ST_RESC = 6;
            public static int NT_LOG_ST_FIRM = 7;


            // パーサ
            public static string ZENRAVIK_CUTDLL_NAME1 = Resource.ZENRAVIK_CUTDLL_NAME1;
            /// <summary>
            /// This field reads the cut DLL resource, not a separate print resource, so it returns
            /// the same string as ZENRAVIK_CUTDLL_NAME1.
            /// </summary>
            public static string ZENRAVIK_PRNDLL_NAME1 = Resource.ZENRAVIK_CUTDLL_NAME1;

            // レジストリ
            public static int REG_CURRENT_USER = 0;                     // HKEY_CURRENT_USERを読込む
            /// <summary>
            /// REG_CURRENT_USER is 0 and this is 1. No other hive selector value has a constant
            /// here.
            /// </summary>
            public static int REG_LOCAL_MACHINE = 1;                    // HKEY_LOCAL_MACHINEを読込む
            public static string REG_KEY_INSTALLDIR = Resource.REG_KEY_INSTALLDIR;
            public static string REG_KEY_BINDIR = Resource.REG_KEY_BINDIR;

            public static string REG_KEY_ROOT = Resource.REG_KEY_ROOT;                      // RIPアプリ root
            public static string REG_KEY_DEF_RLP = Resource.REG_KEY_DEF_RLP;                // ANX2インストールパス
            public static string REG_KEY_DEF_WEB = Resource.REG_KEY_DEF_WEB;                // WEBブラウザ
            public static string REG_KEY_DEF_FWUP = Resource.REG_KEY_DEF_FWUP;              // ファームウエア用インストーラ
            public static string REG_KEY_UPDATE_TMP = Resource.REG_KEY_UPDATE_TMP;          // ダウンロードフォルダ
            /// <summary>
            /// Reads the same resource entry as REG_KEY_BINDIR, so the two fields start with equal
            /// strings.
            /// </summary>
            public static string REG_KEY_UPDATE_BINDIR = Resource.REG_KEY_BINDIR;           // Bin配置場所
            public static string REG_KEY_ELLEREN_SETTING = Resource.REG_KEY_ELLEREN_SETTING;      // MiWSファイルの配置場所
            public static string REG_KEY_RIP_VERSION = Resource.REG_KEY_RIP_VERSION;        // RIPのバージョン
            public static string REG_KEY_PROFILE = Resource.REG_KEY_PROFILE;                // プロファイル格納パス
            public static string REG_KEY_PROFILE_SEARCH = Resource.REG_KEY_PROFILE_SEARCH;  // プロファイル格納パス
            public static string REG_KEY_FWUP_INSTALLMODE = Resource.REG_KEY_FWUP_INSTALLMODE;        // RLP付きかの判定
            public static string REG_KEY_FWUP_WITH_RLP = Resource.REG_KEY_FWUP_WITH_RLP;    // プロファイル格納パス
            /// <summary>
            /// Reads the REG_KEY_FWUP_INSTALLMODE resource, so it starts equal to that field.
            /// </summary>
            public static string REG_KEY_INSTALLMODE = Resource.REG_KEY_FWUP_INSTALLMODE;            // インストール状態
            /// <summary>
            /// The with-RLP state is 0 and standalone is 1, the reverse of reading the value as a
            /// true/false "has RLP" flag. Compare against these two fields rather than testing for
            /// zero.
            /// </summary>
            public static int FWUP_INSTALLMODE_STANDALON = 1;                   // スタンドアロンか
            public static int FWUP_INSTALLMODE_WITHRLP = 0;                     // RLP付きか
            /// <summary>
            /// REG_MAX_KEY_SIZE and RES_MAX_SIZE further down are both 256 but are separate fields,
            /// so changing one leaves the other unchanged.
            /// </summary>
            public static int REG_MAX_KEY_SIZE = 256;

            // 解凍DLL名
            public static string ZENRAVIK_CUTDLL_NAME2 = Resource.ZENRAVIK_CUTDLL_NAME2;
            /// <summary>
            /// This also reads the cut DLL resource, so it equals ZENRAVIK_CUTDLL_NAME2.
            /// </summary>
            public static string ZENRAVIK_PRNDLL_NAME2 = Resource.ZENRAVIK_CUTDLL_NAME2;

            /* ＰＭエラー */
            public static int RET_XMLPM_SUCCESS = 0;          // 正常終了
            /// <summary>
            /// Success is 0 like NT_SUCCESS and the general error is -1 like NT_FAILED. The
            /// missing-file case gets its own positive code, 1, so a test for a negative result
            /// catches only the general error.
            /// </summary>
            public static int RET_XMLPM_NOTFILE = 1;          // ファイルが存在しないエラー
            public static int RET_XMLPM_ERROR = -1;           // 異常確定実行エラー
            // プロクシファイル
            public static string PARAM_PROXY_FILE = Resource.PARAM_PROXY_FILE;


            // ライセンス解析結果
            public static int LICENSE_STATUS_INIT = 0;        // 初期化中
            /// <summary>
            /// License status numbers overlap unrelated constants: 0 is also NT_SUCCESS and
            /// RET_XMLPM_SUCCESS. Only the field name tells which set a value belongs to.
            /// </summary>
            public static int LICENSE_STATUS_NONE = 1;        // 認証を受けていない
            public static int LICENSE_STATUS_OK = 2;          // ライセンス受けている
            public static int LICENSE_STATUS_PROXY = 3;       // プロクシ環境下
            public static int LICENSE_STATUS_DEMO = 4;        // デモ期間
            public static int LICENSE_STATUS_ERR = 5;         // エラー

            // Application.Exitに付加する文字を使って、アプリケーションの終了を判断する
            public static int APP_LICENSE_ERROR = 0;          // ERROR
            /// <summary>
            /// These four values reuse 0 to 3 and overlap the LICENSE_STATUS numbers. For example,
            /// 2 means CANCELLING here but OK there.
            /// </summary>
            public static int APP_LICENSE_AUTHENTICATING = 1; // ENABLE
            public static int APP_LICENSE_CANCELLING = 2;     // DISABLE
            public static int APP_LICENSE_RE_AUTHENTICATING = 3; // RE-ENABLE

            // コンバータ
            public static string ZENRAVIK_CUTDLL_NAME3 = Resource.ZENRAVIK_CUTDLL_NAME3;
            /// <summary>
            /// Unlike the PRN name fields for sets 1, 2 and 4, this one reads its own PRNDLL
            /// resource, so it can differ from ZENRAVIK_CUTDLL_NAME3.
            /// </summary>
            public static string ZENRAVIK_PRNDLL_NAME3 = Resource.ZENRAVIK_PRNDLL_NAME3;

            // コンバータ設定ファイル
            public static string INI_PRODUCTNO = Resource.INI_PRODUCTNO;                    // 製品番号
            public static string INI_RIPVERSION = Resource.INI_RIPVERSION;                  // バージョン
            public static string INI_AUTHDATE = Resource.INI_AUTHDATE;                      // 認証日付
            public static string INI_SERIALKEY = Resource.INI_SERIALKEY;                    // シリアルキー
            public static string INI_PCID = Resource.INI_PCID;                              // PCID
            public static string INI_CANCELLEY = Resource.INI_PCID;                         // 解約情報
            public static string INI_LOCALID = Resource.INI_LOCALID;                        // 端末情報
            public static string INI_AUTHMODE = Resource.INI_AUTHMODE;                      // 認証モード
            public static string INI_EXPITYDATE = Resource.INI_EXPITYDATE;                  // 利用停止日時
            public static string INI_USAGEDATE = Resource.INI_EXPITYDATE;                  // 利用者登録日時
            public static int RES_MAX_SIZE = 256;


            /* 解凍DLL名 */
            public static string ZENRAVIK_CUTDLL_NAME4 = Resource.ZENRAVIK_CUTDLL_NAME4;
            /// <summary>
            /// This reads the cut DLL resource, so it equals ZENRAVIK_CUTDLL_NAME4.
            /// </summary>
            public static string ZENRAVIK_PRNDLL_NAME4 = Resource.ZENRAVIK_CUTDLL_NAME4;

            // アップデート
            public static string UPDATE_FILE_NAME_KEY = Resource.UPDATE_FILE_NAME_KEY;                  // ファイル名
            public static string UPDATE_PROFILE_NAME_KEY = Resource.UPDATE_PROFILE_NAME_KEY;            // プロファイル登録用ファイル名
            public static string UPDATE_FILE_NAME_EXTENSION = Resource.UPDATE_FILE_NAME_EXTENSION;     // 拡張子
            
            // フォルダ名
            public static string PROGRAM_FOLDER = Resource.PROGRAM_FOLDER;
            public static string PROFILE_FOLDER = Resource.PROFILE_FOLDER;
            public static string FIRMWARE_FOLDER = Resource.FIRMWARE_FOLDER;
            public static string BACKUP_FOLDER = Resource.BACKUP_FOLDER;
            public static string DOWNLOAD_FOLDER = Resource.DOWNLOAD_FOLDER;
            public static string SAVE_FOLDER = Resource.SAVE_FOLDER;

            public static string TMP_FOLDER = Resource.TMP_FOLDER;
            public static string LOG_FOLDER = Resource.LOG_FOLDER;
            public static string ROM_FOLDER = Resource.ROM_FOLDER;
            public static string PRM_FOLDER = Resource.PRM_FOLDER;
            public static string UPPARM_FOLDER = Resource.UPPARM_FOLDER;
            public static string UNDOPARM_FOLDER = Resource.UNDOPARM_FOLDER;
            public static string UNDO_FOLDER = Resource.UNDO_FOLDER;

            // フォルダ名(ﾌﾙﾊﾟｽ)
            public static string DOWNLOAD_FOLDER_PROFILE = DOWNLOAD_FOLDER + PROFILE_FOLDER;
            /// <summary>
            /// Built by plain string concatenation with no separator inserted, so any separator
            /// between the parts must already be in the resource strings. Static initializers run
            /// top to bottom, which is why DOWNLOAD_FOLDER and the folder fields are declared
            /// above. If they were moved below, they would still be null here, and C# concatenation
            /// treats null as empty, so the result would silently lose that part.
            /// </summary>
            public static string DOWNLOAD_FOLDER_PROGRAM = DOWNLOAD_FOLDER + PROGRAM_FOLDER;
            public static string DOWNLOAD_FOLDER_FIRMWARE = DOWNLOAD_FOLDER + FIRMWARE_FOLDER;

            /// <summary>
            /// Reads the same TMP_FOLDER resource as TMP_FOLDER above, so TEMP_FOLDER and
            /// TMP_FOLDER start with the same string.
            /// </summary>
            public static string TEMP_FOLDER = Resource.TMP_FOLDER;
            public static string UNZIP_TEMP_FOLDER = Resource.UNZIP_TEMP_FOLDER;
            public static string UNZIP_TEMP_FOLDER_FIRM_PROG = Resource.UNZIP_TEMP_FOLDER_FIRM_PROG;
            public static string UNZIP_TEMP_FOLDER_FIRM = Resource.UNZIP_TEMP_FOLDER_FIRM;

            /// <summary>
            /// Three parts are joined in the order download, backup, program; parts "D", "B" and
            /// "P" would give "DBP". The declaration-order rule of the DOWNLOAD_FOLDER_ fields
            /// applies here too.
            /// </summary>
            public static string BACKUP_PROGRAM_FOLDER = DOWNLOAD_FOLDER + BACKUP_FOLDER + PROGRAM_FOLDER;   // プログラムバックアップパス
            /// <summary>
            /// Differs from BACKUP_PROGRAM_FOLDER only in its last part.
            /// </summary>
            public static string BACKUP_PROFILE_FOLDER = DOWNLOAD_FOLDER + BACKUP_FOLDER + PROFILE_FOLDER;   // プロファイルバックアップパス
            public static string PROFILE_MDB_NAME = Resource.PROFILE_MDB_NAME;

            // プリンタ管理フォルダ
            public static string PRINTER_FOLDER = Resource.PRINTER_FOLDER;

            // プロファイルファイル
            public static string PROFILE_INSTALL_LIST = Resource.PROFILE_INSTALL_LIST;


            // 変換ログファイル名
            public static string CONVERTERLOG_FILE_NAME = Resource.CONVERTERLOG_FILE_NAME;

            // インクタイプ
            public static string INKTYPE_DISCHARGE = Resource.INKTYPE_DISCHARGE;
            public static string INKTYPE_WHITE = Resource.INKTYPE_WHITE;

            // ライセンス画面用プロファイルDB問い合わせテーブルパラメータ
            public static string DS_TBLKEY_MODEL = Resource.DS_TBLKEY_MODEL;
            public static string DS_TBLKEY_AREA = Resource.DS_TBLKEY_AREA;
            public static string DS_TBLKEY_COLORSET = Resource.DS_TBLKEY_COLORSET;

            /// <summary>
            /// DS_TBLKEY fields name the tables queried and DS_CLM_NAME fields name their columns.
            /// Both sets come from Resource, so renaming a table or column is done in the resource
            /// entries.
            /// </summary>
            public static string DS_CLM_NAME_MODEL = Resource.DS_CLM_NAME_MODEL;
            public static string DS_CLM_NAME_MODELSUB = Resource.DS_CLM_NAME_MODELSUB;
            public static string DS_CLM_NAME_MODELIN = Resource.DS_CLM_NAME_MODELIN;
            public static string DS_CLM_NAME_MODELIN_NAME = Resource.DS_CLM_NAME_MODELIN_NAME;
            public static string DS_CLM_NAME_NAME = Resource.DS_CLM_NAME_NAME;
            public static string DS_CLM_NAME_AREACD = Resource.DS_CLM_NAME_AREACD;
            public static string DS_CLM_NAME_INKVARIATIONCD = Resource.DS_CLM_NAME_INKVARIATIONCD;


            // チャネル名
            // ライセンスチャネル
            public static string MODE_LICENSE = Resource.MODE_LICENSE;
            // プログラムDLチャネル
            public static string MODE_PROGRAMDL = Resource.MODE_PROGRAMDL;
            // プロファイルDLチャネル
            public static string MODE_PROFILEDL = Resource.MODE_PROFILEDL;
            // EXE実行チャネル
            public static string MODE_RIPEXE = Resource.MODE_RIPEXE;
            // プリンター管理ダイアログチャネル
            public static string MODE_PRINTERMANAGER = Resource.MODE_PRINTERMANAGER;
            // プロファイル管理ダイアログチャネル
            public static string MODE_PROFILEMANAGER = Resource.MODE_PROFILEMANAGER;
            // プログラム更新ダイアログチャネル
            public static string MODE_PROGRAMUP = Resource.MODE_PROGRAMUP;
            // ライセンス画面チャネル
            public static string MODE_AGLICENSEPAGE = Resource.MODE_AGLICENSEPAGE;

            // ライセンス取得/失敗確認ダイアログチャネル
            public static string MODE_CONFIRMLICENSE = Resource.MODE_CONFIRMLICENSE;
            // ファームウェア更新モード
            public static string MODE_FWUP_PRG_UP = Resource.MODE_FWUP_PRG_UP;
            
            // 多重起動防止のミューテックス名称
            public static string MUTEX_NAME = Resource.MUTEX_NAME;


            // ファームウエア更新文字列
            public static string FIRMWARE_UPDATE_PRODUCT_NO = Resource.FIRMWARE_UPDATE_PRODUCT_NO;     // 製品番号
            /// <summary>
            /// Each file kind (ROM, PRM, converter, parameter, undo) has its own extension field,
            /// each read from a separate resource entry.
            /// </summary>
            public static string FIRMWARE_ROM_FILE_NAME_EXTENSION = Resource.FIRMWARE_ROM_FILE_NAME_EXTENSION; // 拡張子
            public static string FIRMWARE_PRM_FILE_NAME_EXTENSION = Resource.FIRMWARE_PRM_FILE_NAME_EXTENSION; // 拡張子
            public static string FIRMWARE_COMVERTER_FILE_NAME_EXTENSION = Resource.FIRMWARE_COMVERTER_FILE_NAME_EXTENSION; // 拡張子
            public static string FIRMWARE_PARAMETER_EXTENSION = Resource.FIRMWARE_PARAMETER_EXTENSION; //パラメータ
            public static string FIRMWARE_UNDO_FILE_NAME_EXTENSION = Resource.FIRMWARE_UNDO_FILE_NAME_EXTENSION; //アンドゥ

            // プリンタ出力ステータス文字列
            public static string STATUS_MODEL_JF1631 = Resource.STATUS_MODEL_JF1631;
            public static string STATUS_MODEL_JF1610 = Resource.STATUS_MODEL_JF1610;

            // プログレスバー
            public static int PROGRESS_STEP1 = 15;          //  1ジョブあたりの処理(1)
            /// <summary>
            /// Each conversion step weighs 18 against 15 for the plain step. The (1) and (2) pairs
            /// hold equal numbers but are separate fields, so one stage's weight can change alone.
            /// </summary>
            public static int PROGRESS_STEP1_CONV = 18;     // 1ジョブあたりのコンバート処理(1)
            public static int PROGRESS_STEP2 = 15;          //  1ジョブあたりの処理(2)
            public static int PROGRESS_STEP2_CONV = 18;     // 1ジョブあたりのコンバート処理(2)


            // アプリケーション起動時のチェック
            // ファームウエアコンバートタイプ
            public static int FIRMWARE_COMTYPE_MAINTENANCE = 1;    // OS-MAINTE
            /// <summary>
            /// Convert types start at 1, so 0 is not one of these types.
            /// </summary>
            public static int FIRMWARE_COMTYPE_XP = 2;             // OS XP
            public static int FIRMWARE_COMTYPE_WQ = 3;             // OS 7

            // ファームウエア文字列
            public static string FIRMWARE_1394_STAT = Resource.FIRMWARE_1394_STAT;
            public static string FIRMWARE_1394_PLOT = Resource.FIRMWARE_1394_PLOT;

            // シリアルナンバー篠則ファームウエアデータ
            public static string FIRMWARE_NO_SERIALNUMBER = Resource.FIRMWARE_NO_SERIALNUMBER;


            // ファームウエアパラメータ
            public static int FIRMWARE_PARAMETER_LINE = 4;                  // ラインスピード

            // 製品名
            public static string GALTENEX_PRODUCTS_NAME = Resource.GALTENEX_PRODUCTS_NAME;


            // RIPパラメータ
            public static int RLP_INSTALL_MODE_ADMIN = 544;                   // RLPインストールモード(Adimin)
            /// <summary>
            /// The admin and user install modes are adjacent integers, 544 and 545. They pair with
            /// the RLP_ARG_G_ADMIN and RLP_ARG_G_USERS strings just below.
            /// </summary>
            public static int RLP_INSTALL_MODE_USER = 545;                    // RLPインストールモード(User)
            public static string RLP_ARG_G_ADMIN = Resource.RLP_ARG_G_ADMIN;
            public static string RLP_ARG_G_USERS = Resource.RLP_ARG_G_USERS;

            // RIPパラメータ
            public static int RLP_ADMIN_CHECK_ON = 1;       // テスト実施フラグOn
            /// <summary>
            /// Check values start at 1 (ON); 0 has no constant in this set.
            /// </summary>
            public static int RLP_ADMIN_CHECK_ADMIN = 2;       // Admin グループ同士の起動
            public static int RLP_ADMIN_CHECK_USERS = 3;       // UsersグループからAdmin の起動
        }
    }
}
