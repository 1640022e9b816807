/*
 * Describes the license-key XML document with three tags: serial, authorization date and
 * cancellation key. Their values live in a Hashtable from AbXmlParam. The static constructor loads
 * the tag names from resources. The instance constructor sets the root name and encoding and
 * registers the three tags with null values, and the properties then read and write the table by
 * tag name.
 */
using System.Collections;
using RenteLio.Properties;

namespace RenteLio.XmlParam.License
{
    /// <summary>
    /// ライセンスキー
    /// </summary>
    public class XmlParamAgencyLicenseKey : AbXmlParam
    {

        public string XML_ROOTNAME;

        //タグ名
        public static string XML_TAG_SERIAL;
        public static string XML_TAG_AUTHDATE;
        public static string XML_TAG_CANCELLATIONKEY;

        //メンバ変数
        private string strSerial;
        private string strAuthDate;
        private string strCancelKey;

        /// <summary>
        /// タグ名の初期化
        /// </summary>
        static XmlParamAgencyLicenseKey()
        {
            // Runs once before the class is first used, so the tag names are ready when the
            // instance constructor calls setDefNode.
            XML_TAG_SERIAL = PropEllerenResource.propMMiCmnXmlParam_tagSerial;
            XML_TAG_AUTHDATE = PropEllerenResource.propMMiCmnXmlParamAgencyLicenseKey_tagAuthDate;
            XML_TAG_CANCELLATIONKEY = PropEllerenResource.propMMiCmnXmlParamAgencyLicenseKey_tagCancellationKey;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XmlParamAgencyLicenseKey()
        {
            XML_ROOTNAME = PropEllerenResource.propMMiCmnConvertMcCkResLicenseKey;

            this.strEncoding = PropEllerenResource.propMMiCmnXmlParamOut_strEncoding;
            this._sRootElementName = XML_ROOTNAME;

            this._htTag = new Hashtable();

            setDefNode();
        }

        /// <summary>
        /// タグ名のパラメータを設定
        /// </summary>
        public void setDefNode()
        {
            // The three fields are never assigned, so each tag starts null and its getter returns
            // null until set; Add throws on an existing key, so a second call on the same instance
            // fails.
            this._htTag.Add(XML_TAG_SERIAL, this.strSerial);
            this._htTag.Add(XML_TAG_AUTHDATE, this.strAuthDate);
            this._htTag.Add(XML_TAG_CANCELLATIONKEY, this.strCancelKey);

        }

        /// <summary> シリアル番号 </summary>
        public string SerialKey
        {
            get { return (string)this._htTag[XML_TAG_SERIAL]; }
            // The indexer replaces the value under the existing key rather than adding a new
            // entry.
            set { this._htTag[XML_TAG_SERIAL] = value; }
        }
        /// <summary> 認証期限 </summary>
        public string AuthDate
        {
            get { return (string)this._htTag[XML_TAG_AUTHDATE]; }
            set { this._htTag[XML_TAG_AUTHDATE] = value; }
        }
        /// <summary>解除キー </summary>
        public string CancelKey
        {
            get { return (string)this._htTag[XML_TAG_CANCELLATIONKEY]; }
            set { this._htTag[XML_TAG_CANCELLATIONKEY] = value; }
        }
    }
}
