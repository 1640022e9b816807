/*
 * Keeps one shared instance, created on first access to Instance, that holds three string
 * settings. The constructor sets both format-version fields from the same value, so they start
 * equal. Only propFormatVersion can be overwritten later, which keeps the class's own version
 * available for comparison.
 */
using System.Windows.Forms;

namespace RenteLio.Properties
{
    /// <summary>
    /// システム情報 プロパティクラス
    /// Singletonパターンであることに注意
    /// </summary>
    public class PropRipCut
    {
        /// <summary>
        /// フォーマットバージョン
        /// </summary>
        private string _strMyFormatVer;

        /// <summary>
        /// 本クラスのインスタンス
        /// </summary>
        private static PropRipCut _Instance;

        // INIファイルから取得する値

        /// <summary>
        /// 取消鍵
        /// </summary>
        private string _strPropCancelKey;

        /// <summary>
        /// フォーマットバージョン(INIファイル)
        /// </summary>
        private string _strPropFormatVersion;

        // コンストラクタを隠蔽
        private PropRipCut()
        {
            _strMyFormatVer = Properties.Resource.a.ma();
            _strPropCancelKey = RenteLio.ComConst.AbComConst.INI_CANCELLEY;
            _strPropFormatVersion = _strMyFormatVer;
        }

        /// <summary>
        /// PropDataソース Class は一つのみ
        /// </summary>
        public static PropRipCut Instance
        {
            get
            {
                // Created lazily. Every later caller gets the same object and sees any values
                // changed through the setters.
                if (_Instance == null)
                {
                    // PropDataソースを生成し、値をセット
                    _Instance = new PropRipCut();
                }

                return _Instance;
            }
        }

        /// <summary>
        /// 取消キー
        /// </summary>
        public string propCancelKey
        {
            get { return _strPropCancelKey; }
            set { _strPropCancelKey = value; }
        }

        /// <summary>
        /// フォーマットバージョン(INI記載)
        /// </summary>
        public string propFormatVersion
        {
            get { return _strPropFormatVersion; }
            set { _strPropFormatVersion = value; }
        }

        /// <summary>
        /// フォーマットバージョン(自クラス用)
        /// </summary>
        public string propMyFormatVersion
        {
            get { return _strMyFormatVer; }
        }
    }
}
