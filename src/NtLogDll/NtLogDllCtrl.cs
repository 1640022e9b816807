using System;
using System.Runtime.InteropServices;

namespace RenteLio.NtLogDll
{
    /// <summary>
    /// アンマネージド側のDLL使用
    /// </summary>
    public class NtLogDllCtrl
    {
        // 初期化
        [DllImport("NtWebClientLogFW.dll", CharSet = CharSet.Unicode,
            EntryPoint = "NtWebClientLog_Initialize")]
        public static extern bool NtWebClientLog_Initialize(string Rootkey);

        // 終了
        [DllImport("NtWebClientLogFW.dll", CharSet = CharSet.Unicode,
            EntryPoint = "NtWebClientLog_Finalize")]
        public static extern void NtWebClientLog_Finalize();

        // ログ
        [DllImport("NtWebClientLogFW.dll", CharSet = CharSet.Unicode,
            EntryPoint = "WebClientMsgLogW")]
        public static extern void WebClientMsgLogW(int LogLvl, string Msg, string FileName, int LineNumber, IntPtr RootObj);

        // エラー
        [DllImport("NtWebClientLogFW.dll", CharSet = CharSet.Unicode,
            EntryPoint = "WebClientMsgErrW")]
        public static extern void WebClientMsgErrW(int ErrMsgId, int ErrDetailCode, string Msg, string FileName, int LineNumber, IntPtr RootObj);
    }
}
