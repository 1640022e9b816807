using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RenteLio.NtComDll
{
    /// <summary>
    /// Static P/Invoke declarations for the native configuration, device-port, status and firmware
    /// libraries. Strings use UTF-16 where CharSet.Unicode is given. Every StringBuilder argument
    /// is an output buffer: the caller sets its capacity before the call, and the native side
    /// writes into that space only. A bool return is marshalled as a 4-byte Win32 BOOL by default.
    /// </summary>
    public class NtComDllCtrl
    {
        #region NtWebClientCom.dllメソッド

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="rootkey">
        /// [in]ルートパス。"DLLのフルパス\RemoteServerFW.conf"のパス文字列。
        /// RemoteServerFW.dllのあるフォルダと同じ位置にRemoteServerFW.confを配置する前提。
        /// </param>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern void NtWebClientCom_Initialize(string rootkey);

        /// <summary>
        /// 終了処理
        /// </summary>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern void NtWebClientCom_Finalize();

        /// <summary>
        /// /指定されたモジュールの指定された動作レベルを取得する
        /// </summary>
        /// <param name="moduleName">
        /// [in]ログレベル設定の値にあたる
        /// 動作モード名。50MAX,250MAX,flexfoldの値を指定可能
        /// </param>
        /// <returns>MIWSの動作レベル</returns>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int GetLogLevel(string moduleName);

        /// <summary>
        /// /文字列情報を取得。
        /// </summary>
        /// <param name="id">MF/CF</param>
        /// <param name="subkey">サブキー名</param>
        /// <param name="key">キー名</param>
        /// <param name="value">[out] サブキー名からキー名を指定して取り出した文字列バッファ</param>
        /// <returns></returns>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int GetSzEntry(int id, string subkey, string key,
                                            StringBuilder value);

        /// <summary>
        /// /DWORD値情報を取得。
        /// </summary>
        /// <param name="id">MF/CF</param>
        /// <param name="subkey">サブキー名</param>
        /// <param name="key">キー名</param>
        /// <param name="value">[out] サブキー名からキー名を指定して取り出したDWORD値</param>
        /// <returns></returns>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int GetDWordEntry(int id, string subkey, string key,
                                                ref UInt32 value);

        /// <summary>
        /// 文字列情報を設定。
        /// </summary>
        /// <param name="id">MF/CF</param>
        /// <param name="subkey">サブキー名</param>
        /// <param name="key">キー名</param>
        /// <param name="value">設定する文字列をバッファに格納する</param>
        /// <returns></returns>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int SetSzEntry(int id, string subkey, string key,
                                            string value);

        /// <summary>
        /// DWORD値情報を設定。
        /// </summary>
        /// <param name="id">MF/CF</param>
        /// <param name="subkey">サブキー名</param>
        /// <param name="key">キー名</param>
        /// <param name="value">設定するDWORD値</param>
        /// <returns></returns>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int SetDWordEntry(int id, string subkey, string key,
                                                uint value);

        /// <summary>
        /// 指定したキーの存在確認
        /// </summary>
        /// <param name="id"></param>
        /// <param name="subkey">サブキー名</param>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern bool IsExistKey(int id, string subkey);

        /// <summary>
        /// 指定したエントリの存在確認
        /// </summary>
        /// <param name="id">MF/CF</param>
        /// <param name="subkey">サブキー名</param>
        /// <param name="key">キー名</param>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern bool IsExistEntry(int id, string subkey, string key);

        /// <summary>
        /// サブキー名を指定して消去
        /// </summary>
        /// <param name="id">MF/CF</param>
        /// <param name="subkey">サブキー名</param>
        /// <returns></returns>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int DelKey(int id, string subkey);

        /// <summary>
        /// サブキー名からキー名を指定して消去
        /// </summary>
        /// <param name="id">MF/CF</param>
        /// <param name="subkey">サブキー名</param>
        /// <param name="key">キー名</param>
        /// <returns></returns>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int DelEntry(int id, string subkey, string key);

        /// <summary>
        /// PrnInfoを登録
        /// </summary>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        /// <param name="key">機種名</param>
        /// <param name="valProNo">[in] 最終ファームバージョン</param>
        /// <param name="valRipVer">[in] 追加RIPバージョン</param>
        /// <param name="valDate">[in] プリンターファームウェア更新日</param>
        /// <param name="valSerial">[in] シリアル</param>
        /// <param name="valPcId">[in] PC</param>
        /// <param name="valCancel">[in] 最後に開いていたチケットの番号</param>
        /// <param name="valLocale">[in] 言語</param>
        /// <param name="valFormatVer">[in] ファイルフォーマットバージョン</param>
        /// <returns></returns>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int SetPrnInfo(int key1, int key2, string key,
                                            string valProNo,
                                            string valRipVer,
                                            string valDate,
                                            string valSerial,
                                            string valPcId,
                                            string valCancel,
                                            string valLocale,
                                            string valFormatVer);

        /// <summary>
        /// PrnInfoを取得
        /// </summary>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        /// <param name="key">機種名</param>
        /// <param name="valProNo">[out] 最終ファームバージョン</param>
        /// <param name="valRipVer">[out] 追加RIPバージョン</param>
        /// <param name="valDate">[out] プリンターファームウェア更新日</param>
        /// <param name="valSerial">[out] シリアル</param>
        /// <param name="valPcId">[out] PC</param>
        /// <param name="valCancel">[out] 最後に開いていたチケットの番号</param>
        /// <param name="valLocale">[out] 言語</param>
        /// <param name="valFormatVer">[out] ファイルフォーマットバージョン</param>
        /// <returns></returns>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int GetPrnInfo(int key1, int key2, string key,
                                            StringBuilder valProNo,
                                            StringBuilder valRipVer,
                                            StringBuilder valDate,
                                            StringBuilder valSerial,
                                            StringBuilder valPcId,
                                            StringBuilder valCancel,
                                            StringBuilder valLocale,
                                            StringBuilder valFormatVer);

        /// <summary>
        /// CutInfoを登録
        /// </summary>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        /// <param name="FolderRip">機種名</param>
        /// <param name="valCancel">[in] 最後に開いていたチケットの番号</param>
        /// <param name="valFormatVer">[in] ファイルフォーマットバージョン</param>
        /// <returns></returns>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int SetCutInfo(int key1, int key2, string FolderRip,
                                            string valCancel,
                                            string valFormatVer);

        /// <summary>
        /// CutInfoを取得
        /// </summary>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        /// <param name="FolderRip">機種名</param>
        /// <param name="valCancel">[out] 最後に開いていたチケットの番号</param>
        /// <param name="valFormatVer">[out] ファイルフォーマットバージョン</param>
        /// <returns></returns>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int GetCutInfo(int key1, int key2, string FolderRip,
                                            StringBuilder valCancel,
                                            StringBuilder valFormatVer);

        /// <summary>
        /// WinInfoを登録
        /// </summary>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        /// <param name="valStatus">[in] 動作状態</param>
        /// <param name="valTimeLimit">[in] 待機時間設定有効/無効</param>
        /// <param name="valProNo">[in] 最終ファームバージョン</param>
        /// <param name="valRipVer">[in] 追加RIPバージョン</param>
        /// <param name="valDate">[in] プリンターファームウェア更新日</param>
        /// <param name="valSerial">[in] シリアル</param>
        /// <param name="valPcId">[in] PC</param>
        /// <param name="valCancel">[in] 最後に開いていたチケットの番号</param>
        /// <param name="valLocale">[in] 言語</param>
        /// <param name="valLastRun">[in] Lst最終実施時間</param>
        /// <param name="valFormatVer">[in] ファイルフォーマットバージョン</param>
        /// <returns></returns>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int SetWinInfo(int key1, int key2,
                                            string valStatus,
                                            string valTimeLimit,
                                            string valProNo,
                                            string valRipVer,
                                            string valDate,
                                            string valSerial,
                                            string valPcId,
                                            string valCancel,
                                            string valLocale,
                                            string valLastRun,
                                            string valFormatVer);

        /// <summary>
        /// WinInfoを取得
        /// </summary>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        /// <param name="valStatus">[out] 動作状態</param>
        /// <param name="valTimeLimit">[out] 待機時間設定有効/無効</param>
        /// <param name="valProNo">[out] 最終ファームバージョン</param>
        /// <param name="valRipVer">[out] 追加RIPバージョン</param>
        /// <param name="valDate">[out] プリンターファームウェア更新日</param>
        /// <param name="valSerial">[out] シリアル</param>
        /// <param name="valPcId">[out] PC</param>
        /// <param name="valCancel">[out] 最後に開いていたチケットの番号</param>
        /// <param name="valLocale">[out] 言語</param>
        /// <param name="valLastRun">[out] Lst最終実施時間</param>
        /// <param name="valFormatVer">[out] ファイルフォーマットバージョン</param>
        /// <returns></returns>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int GetWinInfo(int key1, int key2,
                                            StringBuilder valStatus,
                                            StringBuilder valTimeLimit,
                                            StringBuilder valProNo,
                                            StringBuilder valRipVer,
                                            StringBuilder valDate,
                                            StringBuilder valSerial,
                                            StringBuilder valPcId,
                                            StringBuilder valCancel,
                                            StringBuilder valLocale,
                                            StringBuilder valLastRun,
                                            StringBuilder valFormatVer);

        /// <summary>
        /// Binds to NtWebClientComFW.dll, while the EllerenEnvInfo functions below bind to
        /// NtWebClientCom.dll. Loading either library does not load the other, so both must be
        /// resolvable at run time. The int result is returned as the native side gives it; callers
        /// interpret it themselves.
        /// </summary>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int IsWinInfo(int key1, int key2);

        /// <summary>
        /// EllerenEnvInfoを登録
        /// </summary>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        /// <param name="valStatus">[in] 動作状態</param>
        /// <param name="valTimeLimit">[in] 待機時間設定有効/無効</param>
        /// <param name="valProNo">[in] 最終ファームバージョン</param>
        /// <param name="valRipVer">[in] 追加RIPバージョン</param>
        /// <param name="valDate">[in] プリンターファームウェア更新日</param>
        /// <param name="valSerial">[in] シリアル</param>
        /// <param name="valPcId">[in] PC</param>
        /// <param name="valCancel">[in] 最後に開いていたチケットの番号</param>
        /// <param name="valLocale">[in] 言語</param>
        /// <param name="valLastRun">[in] Lst最終実施時間</param>
        /// <param name="valFormatVer">[in] ファイルフォーマットバージョン</param>
        /// <returns></returns>
        [DllImport("NtWebClientCom.dll", CharSet = CharSet.Unicode)]
        public static extern int SetEllerenEnvInfo(int key1, int key2,
                                            string valStatus,
                                            string valTimeLimit,
                                            string valProNo,
                                            string valRipVer,
                                            string valDate,
                                            string valSerial,
                                            string valPcId,
                                            string valCancel,
                                            string valLocale,
                                            string valLastRun,
                                            string valFormatVer);

        /// <summary>
        /// EllerenEnvInfoを取得
        /// </summary>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        /// <param name="valStatus">[out] 動作状態</param>
        /// <param name="valTimeLimit">[out] 待機時間設定有効/無効</param>
        /// <param name="valProNo">[out] 最終ファームバージョン</param>
        /// <param name="valRipVer">[out] 追加RIPバージョン</param>
        /// <param name="valDate">[out] プリンターファームウェア更新日</param>
        /// <param name="valSerial">[out] シリアル</param>
        /// <param name="valPcId">[out] PC</param>
        /// <param name="valCancel">[out] 最後に開いていたチケットの番号</param>
        /// <param name="valLocale">[out] 言語</param>
        /// <param name="valLastRun">[out] Lst最終実施時間</param>
        /// <param name="valFormatVer">[out] ファイルフォーマットバージョン</param>
        /// <returns></returns>
        [DllImport("NtWebClientCom.dll", CharSet = CharSet.Unicode)]
        public static extern int GetEllerenEnvInfo(int key1, int key2,
                                            StringBuilder valStatus,
                                            StringBuilder valTimeLimit,
                                            StringBuilder valProNo,
                                            StringBuilder valRipVer,
                                            StringBuilder valDate,
                                            StringBuilder valSerial,
                                            StringBuilder valPcId,
                                            StringBuilder valCancel,
                                            StringBuilder valLocale,
                                            StringBuilder valLastRun,
                                            StringBuilder valFormatVer);


        /// <summary>
        /// EllerenEnvInfoの存在確認
        /// </summary>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        /// <returns></returns>
        [DllImport("NtWebClientCom.dll", CharSet = CharSet.Unicode)]
        public static extern int IsEllerenEnvInfo(int key1, int key2);

        /// <summary>
        /// flg selects the operation inside the native code. The in strings go through as given,
        /// and the two out StringBuilders receive the results. Both out buffers need enough
        /// capacity before the call for whatever the native side writes.
        /// </summary>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int GetCodeInfo(int key1, int key2, int flg, string codeKeyIn, string codeIVIn,
                                            StringBuilder codeKeyOut, StringBuilder codeIVOut);

        //シリアル認証
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int CheckSerialkey(string serialKey, ref int result);

        /// <summary>
        /// The single output buffer must be allocated with sufficient capacity by the caller. This
        /// wrapper passes no length, so the native side cannot be told how large the buffer is.
        /// </summary>
        [DllImport("NtWebClientComFW.dll", CharSet = CharSet.Unicode)]
        public static extern int GetRlArgKey(
                        StringBuilder outputval
                        );

        #endregion // NtWebClientCom.dllメソッド


        #region ZenravikSendRomFW.dllメソッド


        /// <summary>
        /// 機器から機種名を取得する
        /// </summary>
        /// <param name="DeviceFlag">1: USB 2: LPT   3:全て</param>
        /// <param name="PrinName">[out]機種名(区切りはSPACE)</param>
        /// <param name="StatPath">[out]ステーター番号(区切りはSPACE)</param>
        /// <param name="PlotPath">[out]プロッター番号(区切りはSPACE)</param>
        /// <param name="PortNum">[out]ポート番号(区切りはSPACE)</param>
        /// <param name="PrinNum">[out]プリンターの数</param>
        /// <returns></returns>
        [DllImport("ZenravikPortMgrFW.dll")]
        public extern static int GetDevicePorts(int DeviceFlag , StringBuilder PrinName, StringBuilder StatPath, StringBuilder PlotPath, StringBuilder PortNum, ref int PrinNum);

        /// <summary>
        /// No CharSet is given, so strings here marshal with the C# default, ANSI, unlike the
        /// Unicode declarations in this file. DeviceName and the output buffers therefore carry
        /// ANSI text. MainteCommandInfo is written back through the ref int.
        /// </summary>
        [DllImport("ZenravikPrnStatFW.dll")]
        public extern static int GetRefreshedStatus(
                                                    int DeviceFlag,
                                                    string DeviceName,
                                                    StringBuilder ModelName,
                                                    StringBuilder PrinterEngineVer,
                                                    StringBuilder Mrlcomand,
                                                    ref int MainteCommandInfo,
                                                    StringBuilder SerialNumber,
                                                    StringBuilder IFWFVer);
        /// <summary>
        /// The delegate is marshalled to a native function pointer. The managed caller must hold a
        /// reference to it for as long as the native side may call it. Otherwise the garbage
        /// collector can reclaim it in the middle of the transfer.
        /// </summary>
        [DllImport("DeviceIo.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public extern static int SendROMToPrinter(int DeviceFlag, string DeviceName, string ROMPath, callback cb);
        
        /// <summary>
        /// ComandFlag selects the action taken on the PRM file at PrmFilepath. portflag plays the
        /// role that DeviceFlag has in the other DeviceIo functions.
        /// </summary>
        [DllImport("DeviceIo.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public extern static int GetPRMMainFunction(int portflag, string DeviceName, string PrmFilepath, int ComandFlag);

        /// <summary>
        /// Argument order differs from DownloadParametersFunction: the command flag comes first
        /// here, then the device flag. Keep positional calls in exactly this order. The callback is
        /// subject to the same lifetime rule as in SendROMToPrinter.
        /// </summary>
        [DllImport("DeviceIo.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public extern static int BackUpParametersFunction(int ComandFlag, int DeviceFlag, string DeviceName, string PrmFile, string PrmTemp,callback cb);

        /// <summary>
        /// Mirrors BackUpParametersFunction, with the port flag taking the device-flag position.
        /// PrmFile and PrmTemp are passed as Unicode paths. The callback must stay referenced until
        /// the call returns.
        /// </summary>
        [DllImport("DeviceIo.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public extern static int DownloadParametersFunction(int ComandFlag, int portflag, string DeviceName, string PrmFile, string PrmTemp, callback cb);

        /// <summary>
        /// Progress callback invoked from native code with an int progress value. It returns a bool
        /// to the native side. Any delegate instance passed in must stay reachable while the native
        /// call is running.
        /// </summary>
        public delegate bool callback(int prog);



        #endregion // ZenravikSendRomFW.dllメソッド
    }
}
