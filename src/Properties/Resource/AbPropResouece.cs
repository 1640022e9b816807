/*
 * Base of the resource property classes: the constructor sets the supported format version, while
 * aprFormatVersion holds the one read from the INI and is null until assigned.
 */
namespace RenteLio.Properties
{
	/// <summary>
	/// リソースプロパティの抽象クラス
	/// </summary>
	public abstract class AbPropResouece
	{
		// 本クラス群のフォーマットバージョン
		protected string strFormatVersion;
		// フォーマットバージョン(INI記載)
		private string strAprFormatVersion;

		public AbPropResouece()
		{
			this.strFormatVersion = Resource.PROP_FORMAT_VERSION;
		}

		/// <summary>
		/// フォーマットバージョン(INI記載)
		/// </summary>
		public string aprFormatVersion
		{
			get { return this.strAprFormatVersion; }
			set { this.strAprFormatVersion = value; }
		}
	}
}
