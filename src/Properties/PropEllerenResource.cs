/*
 * Gives fixed texts through get-only static properties, so callers can read them but not assign
 * them, and every read returns the same literal. Texts starting with a period are method suffixes
 * that follow a module name; the others are whole module names, message keys, log labels and XML
 * names used as they are.
 */
namespace RenteLio.Properties
{
	/// <summary>
	/// Module names, log texts, message keys and XML names of the management and XML parameter
	/// classes. The message keys are looked up in the localize file.
	/// </summary>
	public class PropEllerenResource
	{
		// モジュール名（ファイル確認）
		public static string propMMiMngCommon { get { return "ConfirmFileFolder"; } }
		/// <summary>
		/// Joined to propMMiMngCommon they form Class.Method names, e.g. ConfirmFileFolder +
		/// .IsFileExist gives ConfirmFileFolder.IsFileExist.
		/// </summary>
		public static string propMMiMngIOConfirm_logMsgIsFileExist { get { return ".ConfirmFileSelect"; } }
		public static string propMMiMngIOConfirm_checkFileIsExist { get { return ".IsFileExist"; } }
		public static string propMMiMngIOConfirm_checkWritable { get { return ".IsWritable"; } }

		// メッセージキー（ファイル確認）
		public static string propMMiMngIOConfirm_notLog_fileselect { get { return "MMiMngIOConfirm_notLog_fileselect"; } }
		/// <summary>
		/// Each key's text equals its property name without the leading prop, e.g.
		/// propMMiMngIOConfirm_errNoDir holds MMiMngIOConfirm_errNoDir.
		/// </summary>
		public static string propMMiMngIOConfirm_if_error_filepath { get { return "MMiMngIOConfirm_if_error_filepath"; } }
		public static string propMMiMngIOConfirm_errNoDir { get { return "MMiMngIOConfirm_errNoDir"; } }
		public static string propMMiMngIOConfirm_errExistFile { get { return "MMiMngIOConfirm_errExistFile"; } }
		public static string propMMiMngIOConfirm_errReadOnly { get { return "MMiMngIOConfirm_errReadOnly"; } }

		// モジュール名・ログ（ネットワーク）
		public static string propMMiMngString { get { return "WinNetworkCtrl"; } }
		public static string propMMiMngString_logMsgGetMacAddress { get { return ".GetMacAddress"; } }
		public static string propMMiMngString_logMsgGetIPAddress { get { return ".GetIpAdress"; } }
		public static string propMMiMngString_logMsgIsIPAddress { get { return ".IsIPAddress"; } }
		public static string propMMiMngString_logMsgGetServerIPAddress { get { return ".GetServerIPAddress"; } }
		public static string propMMiMngString_logMsgGetServerHostName { get { return ".GetServerHostName"; } }
		public static string propMMiMngString_stInStatement { get { return "In"; } }
		public static string propMMiMngString_stOutStatement { get { return "Out"; } }
		/// <summary>
		/// A finished English sentence rather than a localize key.
		/// </summary>
		public static string propMMiMngString_iRetMacAdressErr { get { return "No network interface was found."; } }
		/// <summary>
		/// Every debug label starts with a space and ends with =, so labels and values appended in
		/// turn read e.g. " Type=" + X + " Address=" + Y, giving " Type=X Address=Y".
		/// </summary>
		public static string propMMiMngString_debugMacDesc { get { return " Description="; } }
		public static string propMMiMngString_debugMacInterfaceType { get { return " Type="; } }
		public static string propMMiMngString_debugMacAddress { get { return " Address="; } }
		public static string propMMiMngString_debugMacOperational { get { return " Status="; } }
		public static string propMMiMngString_debugMacId { get { return " Id="; } }
		public static string propMMiMngString_debugMacName { get { return " Name="; } }

		// ライセンスキーXmlパラメータ
		public static string propMMiCmnConvertMcCkResLicenseKey { get { return "LicenseKey"; } }
		/// <summary>
		/// The tag names return the same texts as Resource.a.ot() and Resource.INI_AUTHDATE but are
		/// separate members, so changing one leaves the others as they are.
		/// </summary>
		public static string propMMiCmnXmlParam_tagSerial { get { return "Serial"; } }
		public static string propMMiCmnXmlParamAgencyLicenseKey_tagAuthDate { get { return "AuthDate"; } }
		public static string propMMiCmnXmlParamAgencyLicenseKey_tagCancellationKey { get { return "CancellationKey"; } }
		/// <summary>
		/// Same text as Resource.XMLPARAM_ENCODING, held in a separate member.
		/// </summary>
		public static string propMMiCmnXmlParamOut_strEncoding { get { return "utf-8"; } }
	}
}
