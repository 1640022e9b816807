/*
 * Holds a serial key, a PC ID and a locale ID as entries in the inherited htNodeTag hashtable,
 * keyed by tag names the static constructor loads once. The instance constructor sets the root
 * names, creates the hashtable and calls setDefNode to add all three keys with null values. The
 * properties then read and write through it.
 */
using RenteLio.XmlParam;

namespace RenteLio.XmlParam.License
{
    public class XmlParamAgencyAuth : AbXmlParam
    {
        /// <summary>
        /// ルートノード
        /// </summary>
        public string XML_ROOTNAME;

        public static string XML_TAG_SERIAL;
        public static string XML_TAG_PCID;
        public static string XML_TAG_LOCALSEID;

        //ディフォルト値
        private string _serialKey = null;
        private string _pcId = null;
        private string _localeId = null;

        /// <summary>
        /// 代理店認証情報Xmlクラス
        /// </summary>
        public XmlParamAgencyAuth()
        {
            // XML_ROOTNAME is an instance field, so it is filled again for each object before
            // being copied to x_rootName.
            XML_ROOTNAME = RenteLio.Properties.Resource.a.ow();

            //親Class Propaty初期化
            //ROOT要素設定
            rootElement = RenteLio.Properties.Resource.a.fm();
            x_rootName = XML_ROOTNAME;

            //子要素
            htNodeTag = new System.Collections.Hashtable();
            // The hashtable must exist before setDefNode adds the keys.
            setDefNode();
        }

        //要素定義
        static XmlParamAgencyAuth()
        {
            // The static constructor runs before the first instance constructor, so the tag keys
            // are set before setDefNode uses them.
            XML_TAG_SERIAL = RenteLio.Properties.Resource.a.ot();
            XML_TAG_PCID = RenteLio.Properties.Resource.a.ou();
            XML_TAG_LOCALSEID = RenteLio.Properties.Resource.a.ov();
        }

        public void setDefNode()
        {
            // Hashtable.Add throws ArgumentException on a duplicate key, so a second call on the
            // same instance, or two equal tag strings, makes it fail.
            htNodeTag.Add(XML_TAG_SERIAL, _serialKey);
            htNodeTag.Add(XML_TAG_PCID, _pcId);
            htNodeTag.Add(XML_TAG_LOCALSEID, _localeId);
        }

        /// <summary>
        /// シリアルキー
        /// </summary>
        public string SerialKey
        {
            // A missing key returns null, so the cast yields null rather than throwing.
            get { return (string)htNodeTag[XML_TAG_SERIAL]; }
            // The indexer replaces the existing entry, or adds one if the key is absent.
            set { htNodeTag[XML_TAG_SERIAL] = value; }
        }

        /// <summary>
        /// PC識別ID情報
        /// </summary>
        public string PcID
        {
            get { return (string)htNodeTag[XML_TAG_PCID]; }
            set { htNodeTag[XML_TAG_PCID] = value; }
        }

        /// <summary>
        /// ロケールID情報
        /// </summary>
        public string LocaleID
        {
            get { return (string)htNodeTag[XML_TAG_LOCALSEID]; }
            set { htNodeTag[XML_TAG_LOCALSEID] = value; }
        }
    }
}
