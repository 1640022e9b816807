/*
 * Reads local network details: the physical address of the first non-loopback adapter, a checked
 * IP address for a given server host name or literal, and whether any network is up. Instance
 * methods forward to private Nt methods that share one pattern: log entry, work inside try, report
 * errors through EllerenException, log exit, and return null on failure. The address lookup chains
 * them, with NtGetLocalIPAddress using NtIsIPAddress to choose between a forward DNS lookup
 * (NtGetServerIPAddress) and a reverse one (NtGetServerHostName). Because each helper catches and
 * reports its own errors, a failed lookup is reported once, inside the helper, and the caller
 * simply sees null.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;

using RenteLio.EllerenExcept;
using RenteLio.Properties;

namespace RenteLio.Network.WinNetworkCtrl
{
    /// <summary>
    /// Windowsのネットワーク情報を扱うクラス。
    /// </summary>
	public class WinNetworkCtrl
	{
        // プロパティリソース
        private string strClassName;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WinNetworkCtrl()
		{
            // Prefix joined to each method's resource text when its EllerenException is created,
            // identifying this class in logs.
            this.strClassName = PropEllerenResource.propMMiMngString;
		}
        /// <summary>
        /// IPアドレスの取得
        /// </summary>
        /// <param name="checkAddress">サーバの存在チェックをするのアドレス</param>
        /// <returns></returns>
        public string GetIpAdress(string checkAddress)
        {
            // Returns null when the address cannot be resolved; the helper that failed has already
            // reported the error.
            return this.NtGetLocalIPAddress(checkAddress);
        }
        /// <summary>
        /// Macアドレスの取得
        /// </summary>
        /// <returns></returns>
        public string GetMacAddress()
        {
            return this.NtGetMacAddress();
        }
        /// <summary>
        /// ネットワークが利用可能かを判定する
        /// </summary>
        /// <returns>判定結果</returns>
		public static bool IsNetworkAvailable()
		{
			// Static and without the logging and exception wrapper, so any exception from the
			// system call is not caught here and reaches the caller.
			return WinNetworkCtrl.NtIsNetworkAvailable();
		}
        /// <summary>
        /// ローカルマシンのMacアドレスを取得する
        /// </summary>
        /// <returns>OK:ローカルマシンのMacアドレスの文字列 NG:null</returns>
        private string NtGetMacAddress()
        {
            // Remains null if no adapter qualifies, e.g. when every interface is loopback, so a
            // null return does not always mean an error was reported.
            string retVal = null;
            string strLogMsg = null;
            EllerenException wsExp = new EllerenException(this.strClassName + PropEllerenResource.propMMiMngString_logMsgGetMacAddress);
            try
            {
                wsExp.NtLogOut((int)LogOutLevel.DEBUG, PropEllerenResource.propMMiMngString_stInStatement);
                NetworkInterface[] networkInterface = NetworkInterface.GetAllNetworkInterfaces();
                // An empty interface list is raised as a EllerenException so it is reported through
                // the same path as other errors, leaving the result null.
                if (networkInterface == null || networkInterface.Length < 1)
                {
                    wsExp.SetParameter(EllerenException.OUT_MODE_ERROUT, PropEllerenResource.propMMiMngString_iRetMacAdressErr);
                    throw wsExp;
                }
                // Interfaces are taken in the order the system lists them; the first one that is
                // not loopback wins, whether or not it is up.
                foreach (NetworkInterface netInterface in networkInterface)
                {
                    if (netInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    {
                        // Builds one debug line describing the chosen adapter; because the loop
                        // breaks right after, only that adapter is logged.
                        strLogMsg = strLogMsg + PropEllerenResource.propMMiMngString_debugMacDesc + netInterface.Description;
                        strLogMsg = strLogMsg + PropEllerenResource.propMMiMngString_debugMacInterfaceType + netInterface.NetworkInterfaceType;
                        strLogMsg = strLogMsg + PropEllerenResource.propMMiMngString_debugMacAddress + netInterface.GetPhysicalAddress().ToString();
                        strLogMsg = strLogMsg + PropEllerenResource.propMMiMngString_debugMacOperational + netInterface.OperationalStatus;
                        strLogMsg = strLogMsg + PropEllerenResource.propMMiMngString_debugMacId + netInterface.Id;
                        strLogMsg = strLogMsg + PropEllerenResource.propMMiMngString_debugMacName + netInterface.Name;
                        wsExp.NtLogOut((int)LogOutLevel.DEBUG, strLogMsg);

                        // PhysicalAddress.ToString gives the hex bytes with no separators, e.g.
                        // six bytes become twelve hex digits.
                        retVal = netInterface.GetPhysicalAddress().ToString();
                        break;
                    }
                }
            }
            catch (EllerenException wsEx)
            {
                // MiWS例外（エラーログは出力済み）
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                wsExp.SetParameter(ex.Message);
                // Any other exception is reported as an error dialog with its message, and retVal
                // stays null.
                wsExp.NtErrOutWithDialog();
            }
            finally
            {
                wsExp.NtLogOut((int)LogOutLevel.DEBUG, PropEllerenResource.propMMiMngString_stOutStatement);
            }
            return retVal;
        }
        /// <summary>
        /// サーバの存在チェックをするのアドレスのIPアドレスを取得する
        /// </summary>
        /// <param name="checkAddress">サーバの存在チェックをするのアドレス</param>
        /// <returns>OK:サーバの存在チェックをするのアドレスのIPアドレス文字列 NG:null</returns>
        private string NtGetLocalIPAddress(string checkAddress)
        {
            string retVal = null;
            string strHostName = null;
            EllerenException wsExp = new EllerenException(this.strClassName + PropEllerenResource.propMMiMngString_logMsgGetIPAddress);
            try
            {
                wsExp.NtLogOut((int)LogOutLevel.DEBUG, PropEllerenResource.propMMiMngString_stInStatement);
                // Any non-literal input is treated as a host name and resolved through DNS.
                if (!this.NtIsIPAddress(checkAddress))
                {
                    // Forward lookup: a name such as "server01" becomes the text of its first
                    // resolved address, or null if resolution failed inside the helper.
                    retVal = this.NtGetServerIPAddress(checkAddress);
                }
                else
                {
                    // The reverse lookup serves only as a check that the address resolves; the
                    // returned host name itself is discarded.
                    strHostName = this.NtGetServerHostName(checkAddress);
                    if (strHostName != null)
                    {
                        retVal = checkAddress;
                    }
                }
            }
            catch (EllerenException wsEx)
            {
                // MiWS例外（エラーログは出力済み）
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                wsExp.SetParameter(ex.Message);
                wsExp.NtErrOutWithDialog();
            }
            finally
            {
                wsExp.NtLogOut((int)LogOutLevel.DEBUG, PropEllerenResource.propMMiMngString_stOutStatement);
            }
            return retVal;
        }
        /// <summary>
        /// アドレスがIPアドレス形式かを判定する
        /// </summary>
        /// <param name="checkAddress">サーバの存在チェックをするのアドレス</param>
        /// <returns>判定結果</returns>
        private bool NtIsIPAddress(string checkAddress)
        {
            bool retVal = false;
            EllerenException wsExp = new EllerenException(this.strClassName + PropEllerenResource.propMMiMngString_logMsgIsIPAddress);
            try
            {
                wsExp.NtLogOut((int)LogOutLevel.DEBUG, PropEllerenResource.propMMiMngString_stInStatement);
                // TryParse does not throw, returns false for null or empty input, and accepts both
                // IPv4 and IPv6 text; anything it rejects goes to the DNS branch.
                retVal = IPAddress.TryParse(checkAddress, out _);
            }
            catch (EllerenException wsEx)
            {
                // MiWS例外（エラーログは出力済み）
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                wsExp.SetParameter(ex.Message);
                wsExp.NtErrOutWithDialog();
            }
            finally
            {
                wsExp.NtLogOut((int)LogOutLevel.DEBUG, PropEllerenResource.propMMiMngString_stOutStatement);
            }
            return retVal;
        }
        /// <summary>
        /// サーバの存在チェックをするのアドレス取得する
        /// </summary>
        /// <param name="checkAddress">サーバの存在チェックをするのアドレス</param>
        /// <returns>OK:サーバの存在チェックをするのアドレス NG:null</returns>
        private string NtGetServerIPAddress(string checkAddress)
        {
            string retVal = null;
            EllerenException wsExp = new EllerenException(this.strClassName + PropEllerenResource.propMMiMngString_logMsgGetServerIPAddress);
            try
            {
                wsExp.NtLogOut((int)LogOutLevel.DEBUG, PropEllerenResource.propMMiMngString_stInStatement);
                // Given a host name, GetHostEntry resolves its addresses; a null argument or an
                // unknown host throws, and the general catch reports it.
                IPHostEntry ip = Dns.GetHostEntry(checkAddress);
                // Takes the first address in resolver order, which may be IPv6 or IPv4; an empty
                // list throws IndexOutOfRangeException, also caught below.
                IPAddress ipAddress = ip.AddressList[0];
                retVal = ipAddress.ToString();
            }
            catch (EllerenException wsEx)
            {
                // MiWS例外（エラーログは出力済み）
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                wsExp.SetParameter(ex.Message);
                wsExp.NtErrOutWithDialog();
            }
            finally
            {
                wsExp.NtLogOut((int)LogOutLevel.DEBUG, PropEllerenResource.propMMiMngString_stOutStatement);
            }
            return retVal;
        }
        /// <summary>
        /// サーバの存在チェックをするアドレス取得する
        /// </summary>
        /// <param name="checkAddress">サーバの存在チェックをするアドレス</param>
        /// <returns>OK:サーバの存在チェックをするアドレスHostName NG:null</returns>
        private string NtGetServerHostName(string checkAddress)
        {
            string retVal = null;
            EllerenException wsExp = new EllerenException(this.strClassName + PropEllerenResource.propMMiMngString_logMsgGetServerHostName);
            try
            {
                wsExp.NtLogOut((int)LogOutLevel.DEBUG, PropEllerenResource.propMMiMngString_stInStatement);
                // Given an IP literal, GetHostEntry performs a reverse lookup; if no name is found
                // it throws, an error dialog is shown and null is returned, which makes
                // NtGetLocalIPAddress return null as well.
                IPHostEntry ip = Dns.GetHostEntry(checkAddress);
                retVal = ip.HostName;
            }
            catch (EllerenException wsEx)
            {
                // MiWS例外（エラーログは出力済み）
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                wsExp.SetParameter(ex.Message);
                wsExp.NtErrOutWithDialog();
            }
            finally
            {
                wsExp.NtLogOut((int)LogOutLevel.DEBUG, PropEllerenResource.propMMiMngString_stOutStatement);
            }
            return retVal;
        }
        /// <summary>
        /// ネットワークが利用可能かを判定する
        /// </summary>
        /// <returns>判定結果</returns>
        private static bool NtIsNetworkAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
