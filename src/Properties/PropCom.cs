namespace RenteLio.Properties
{
	/// <summary>
	/// 設定ファイルアクセスの共通値
	/// </summary>
	public class PropCom
	{
		// モジュール名
		public static string propClassName { get { return "RegFileAccess"; } }
		// 設定ファイルの文字コード
		public static string propCodingSJIS { get { return "shift_jis"; } }
	}
}
