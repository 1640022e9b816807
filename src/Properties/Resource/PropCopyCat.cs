namespace RenteLio.Properties
{
	/// <summary>
	/// ライセンス情報 プロパティクラス
	/// The values are held encrypted, as CodeCtrl.CodeString makes them with CODE_FLG3_PARAM.
	/// Singletonパターンであることに注意
	/// </summary>
	public class PropCopyCat
	{
		private static PropCopyCat mInstance = null;

		private string strSerialKey;
		private string strLocaleID;

		private PropCopyCat()
		{
		}

		/// <summary>
		/// インスタンスの取得
		/// </summary>
		public static PropCopyCat Instance
		{
			get
			{
				if (mInstance == null)
				{
					mInstance = new PropCopyCat();
				}
				return mInstance;
			}
		}

		/// <summary>
		/// シリアルキー（暗号化）
		/// </summary>
		public string propSerialKey
		{
			get { return this.strSerialKey; }
			set { this.strSerialKey = value; }
		}

		/// <summary>
		/// ロケールID（暗号化）
		/// </summary>
		public string propLocaleID
		{
			get { return this.strLocaleID; }
			set { this.strLocaleID = value; }
		}
	}
}
