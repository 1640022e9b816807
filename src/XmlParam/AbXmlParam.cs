using System.Collections;
using RenteLio.ComConst;
using RenteLio.Properties;
using static RenteLio.Properties.Resource;

namespace RenteLio.XmlParam
{
  /// <summary>
  /// XmlParamパラメータの抽象クラス
  /// </summary>
  public abstract class AbXmlParam
  {
    // 設定ファイルのバージョン
    protected static string _strCurVer;
    // パラメータ間の区切り文字
    protected static string _strSep;
    // バージョン形式
    protected static string _strCurVerForm;
    // Xmlパス取得に使用　＝　XmlParamパラメータの起動元
    protected string _strStartElm;
    // 読み込んだファイルのパス
    protected string _strFilePath;
    // XmlParam情報を格納するハッシュテーブル
    protected Hashtable _htColumnKey;
    // チェックしたXmlパラメータのバージョン
    protected string _strCheckedVer;
    // ルート要素名（XmlParamIOが読み書きする）
    protected internal string _strRootElm;
    // 保存時の文字コード名（未設定はUTF-8）
    protected internal string strEncoding;
    // パラメータID
    private string _strID;

    // 共通の項目名とフラグ値
    protected static string PROP_ID_PROP = Resource.PROP_ID_PROP;
    protected static string PROP_FLAG_YES = Resource.PROP_FLAG_YES;
    protected static string PROP_FLAG_NO = Resource.PROP_FLAG_NO;

    /// <summary>
    /// 静的コンストラクタ
    /// </summary>
    static AbXmlParam()
    {
      // These values are static and shared by every subclass, set once before the first instance
      // is made.
      _strCurVer = a.mo();
      _strSep = a.mp();
      _strCurVerForm = a.lt();
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public AbXmlParam()
    {
      // Each instance starts with this checked version, which stack_CheckVerNo writes into the
      // table when the file's version value is missing or equals it.
      _strCheckedVer = a.fm();
    }

    /// <summary>
    /// バージョンの整合性を確認する
    /// </summary>
    public void CheckVersion()
    {
      stack_CheckVerNo();
    }

    #region 各プロパティ
    /// <summary>
    /// 読み込むxpathが含まれる親タグの指定。
    /// 例："root/selectsetting/folder"
    /// </summary>
    public string propStartElement
    {
      get { return this._strStartElm; }
      set { this._strStartElm = value; }
    }

    /// <summary>
    /// XmlParamオブジェクトのShare内での格納位置を指すパス指示フォルダ名。
    /// </summary>
    public string propFilePath
    {
      get { return this._strFilePath; }
      set { this._strFilePath = value; }
    }

    /// <summary>
    /// ColumnKeyプロパティ
    /// </summary>
    public Hashtable propElementData
    {
      get { return _htColumnKey; }
    }

    /// <summary>
    /// ColumnKeyの個数。
    /// </summary>
    public int propElementDataCount
    {
      // Throws if the table was never assigned, since this class does not create it.
      get { return _htColumnKey.Count; }
    }

    /// <summary>
    /// 現在使用中のXmlParamパラメーターのバージョン番号を取得プロパティ
    /// </summary>
    public string propCurrentVersion
    {
      get { return this._strCheckedVer; }
    }
    #endregion

    #region 派生クラスが使う別名
    /// <summary>
    /// パラメータID
    /// </summary>
    protected string propID
    {
      get { return this._strID; }
      set { this._strID = value; }
    }

    // XmlParam情報を格納するハッシュテーブル
    protected Hashtable tablePropList { get { return _htColumnKey; } set { _htColumnKey = value; } }
    protected Hashtable htNodeTag { get { return _htColumnKey; } set { _htColumnKey = value; } }
    protected Hashtable _htTag { get { return _htColumnKey; } set { _htColumnKey = value; } }

    // XmlParamパラメータの起動元
    protected string rootElement { get { return _strStartElm; } set { _strStartElm = value; } }

    // ルート要素名
    protected string x_rootName { get { return _strRootElm; } set { _strRootElm = value; } }
    protected string _sRootElementName { get { return _strRootElm; } set { _strRootElm = value; } }
    #endregion

    /// <summary>
    /// バージョン番号がXmlに無い場合、設定する
    /// </summary>
    protected void stack_CheckVerNo()
    {
      // A missing version entry gives null, and the checked version is set in its place.
      string _strXmlVer = (string)_htColumnKey[_strCurVer];
      if (_strXmlVer == null || _strXmlVer.Equals(a.fm()))
      {
        // Only a missing or matching value is replaced; any other version text in the file stays
        // untouched.
        _htColumnKey[_strCurVer] = _strCheckedVer;
      }
    }
  }
}
