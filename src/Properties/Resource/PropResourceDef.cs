/*
 * Exposes the license-file item strings defined as INI_ constants in AbComConst through one
 * shared, read-only object. The private constructor copies each constant once. The Instance
 * property creates that object on first use and returns the same one afterwards. Every other
 * property simply returns the stored string.
 */
using RenteLio.ComConst;

namespace RenteLio.Properties
{
    /// <summary>
    /// ライセンスファイルの項目。
    /// </summary>
    public class PropResourceDef
    {
        /// <summary>
        /// Created lazily by Instance and never replaced, so all callers share these values.
        /// </summary>
        private static PropResourceDef mInstance = null;

        private string strProductNo;
        private string strRipVersion;
        private string strAuthDate;
        private string strSerialKey;
        private string strPcID;
        private string strCancelKey;
        private string strLocaleID;
        private string strAuthMode;
        private string strExpityDate;
        private string strUsageDate;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private PropResourceDef()
        {
            // Values are fixed here and no setters exist; because the constructor is private,
            // Instance is the only way to obtain an object.
            this.strProductNo = AbComConst.INI_PRODUCTNO;
            this.strRipVersion = AbComConst.INI_RIPVERSION;
            this.strAuthDate = AbComConst.INI_AUTHDATE;
            this.strSerialKey = AbComConst.INI_SERIALKEY;
            this.strPcID = AbComConst.INI_PCID;
            this.strCancelKey = AbComConst.INI_CANCELLEY;
            this.strLocaleID = AbComConst.INI_LOCALID;
            this.strAuthMode = AbComConst.INI_AUTHMODE;
            this.strExpityDate = AbComConst.INI_EXPITYDATE;
            this.strUsageDate = AbComConst.INI_USAGEDATE;
        }

        /// <summary>
        /// インスタンスの取得
        /// </summary>
        public static PropResourceDef Instance
        {
            get
            {
                // Created on the first read of Instance; later reads skip this and return the same
                // object.
                if (mInstance == null)
                {
                    mInstance = new PropResourceDef();
                }
                return PropResourceDef.mInstance;
            }
        }

        /// <summary>
        /// 製品番号
        /// </summary>
        public string propProductNo
        {
            // Each getter returns the value copied in the constructor and does not re-read
            // AbComConst.
            get { return this.strProductNo; }
        }

        /// <summary>
        /// RIPバージョン
        /// </summary>
        public string propRipVersion
        {
            get { return this.strRipVersion; }
        }

        /// <summary>
        /// 認証日時
        /// </summary>
        public string propAuthDate
        {
            get { return this.strAuthDate; }
        }

        /// <summary>
        /// シリアルキー
        /// </summary>
        public string propSerialKey
        {
            get { return this.strSerialKey; }
        }

        /// <summary>
        /// PCID
        /// </summary>
        public string propPcID
        {
            get { return this.strPcID; }
        }

        /// <summary>
        /// 解除キー
        /// </summary>
        public string propCancelKey
        {
            get { return this.strCancelKey; }
        }

        /// <summary>
        /// ロケールID
        /// </summary>
        public string propLocaleID
        {
            get { return this.strLocaleID; }
        }

        /// <summary>
        /// 認証モード
        /// </summary>
        public string propAuthMode
        {
            get { return this.strAuthMode; }
        }

        /// <summary>
        /// 使用期限
        /// </summary>
        public string propExpityDate
        {
            get { return this.strExpityDate; }
        }

        /// <summary>
        /// 利用日
        /// </summary>
        public string propUsageDate
        {
            get { return this.strUsageDate; }
        }
    }
}
