namespace RenteLio.Properties
{
	/// <summary>
	/// 設定ファイル（レジストリの代替）
	/// </summary>
	public class PropRegFile
	{
		// 設定ファイルの拡張子
		public static string propRegFileExtName { get { return ".reg"; } }
	}
}
