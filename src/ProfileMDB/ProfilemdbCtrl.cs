/*
 * Reads profile data from an Access database over OLE DB, locating the database through a registry
 * entry. Every query and connect method first calls _SetMdbPath. That call builds the connection
 * string and the gray string once and caches them in fields for the object's lifetime. The Model,
 * Ink, Area and Colorset queries fill a caller's DataSet through adapters that use their own
 * connections. ConnectDB and DisConnectDB manage a shared connection and command, which only
 * _IsInstalled uses. Each private method logs entry and exit, reports any failure through
 * EllerenException, and returns false instead of throwing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using RenteLio.Initialize;
using System.Data.OleDb;
using RenteLio.ComConst;
using System.IO;
using RenteLio.Code;
using RenteLio.EllerenExcept;
using RenteLio.Properties;
using static RenteLio.Properties.Resource;
using System.Text;
using RenteLio.NtComDll;

namespace RenteLio.ProfileMDB
{
    /// <summary>
    ///  Profilemdb制御クラス
    /// </summary>
    public partial class ProfilemdbCtrl
    {
        /// <summary>
        /// ProfileMDBにAccessするためのJetエンジンプロバイダ
        /// </summary>
        private string _strOleProvider;

        /// <summary>
        /// ProfileMDBのファイルパス
        /// </summary>
        private string _strProfilemdbPath;

        /// <summary>
        /// ProfileMDBコネクション文字列
        /// </summary>
        private string _strConnectionString;

        /// <summary>
        /// グレイ表記の文字列
        /// </summary>
        private string _strGray;

        /// <summary>
        /// ProfileMDBとドライバーをつなぐコネクション
        /// </summary>
        private OleDbConnection _pConn;

        /// <summary>
        /// SQLコマンドオブジェクト
        /// </summary>
        private OleDbCommand _pCom;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProfilemdbCtrl()
        {
            // _strOleProvider serves only as the leading part of each method's EllerenException
            // argument, joined with a per-method suffix. The other fields start null because
            // _SetMdbPath and _ConnectDB test for null to decide what still has to be built.
            _strOleProvider = a.ns();
            _strProfilemdbPath = null;
            _strConnectionString = null;
            _strGray = null;
            _pConn = null;
            _pCom = null;
        }

        /// <summary>
        /// レジストリと現在の言語から、mdbパスとグレイ文字の文字列を設定する。
        /// </summary>
        /// <returns>成否</returns>
        private bool _SetMdbPath()
        {
            // Succeeds only when both the connection string and the gray string end up set. Once
            // the connection string is cached, the registry is not read again, so a later change
            // to the registry entry has no effect on this object.
            bool bRtn = false;

            string strCaption = null;

            // The exception object is created before the try block, so the finally block can
            // always write the exit log, even when the method fails early.
            EllerenException err = new EllerenException(_strOleProvider + a.lp());

            try
            {
                // Level-1 log lines bracket every method in this class: entry here, exit in the
                // finally block.
                err.NtLogOut(1, a.fo());

                //---------------------------------------
                // _strConnectionString変数にmdbへの接続文字列を格納する。
                //---------------------------------------
                if (_strConnectionString == null)
                {
                    // レジストリからMDBのパスを取得する
                    _strProfilemdbPath = ProfileDbPath();
                    // A null path means the registry entry was missing or empty; throwing here
                    // lets the EllerenException handler report it and the method return false.
                    if (_strProfilemdbPath == null)
                    {
                        // The caption includes the registry key name, so the report says which
                        // entry was missing. Throwing with OUT_MODE_ERROUT sends the error to the
                        // first catch below.
                        strCaption = a.lq() + AbComConst.REG_KEY_PROFILE + a.ft();
                        err.SetParameter(EllerenException.OUT_MODE_ERROUT, strCaption);
                        throw err;
                    }
                    // The connection string is cached only when a path was found. If the path is
                    // null, nothing is cached and the next call reads the registry again.
                    _strConnectionString = a.no() + _strProfilemdbPath;
                }
                //---------------------------------------

                //---------------------------------------
                // _strGray変数にグレイ表記の文字列を格納する。
                //---------------------------------------
                if (_strGray == null)
                {
                    // CodeString fills codeStrOut from the locale ID. If it comes back null,
                    // CompareTo throws, and the general catch reports that error.
                    System.String codeStrOut;

                    // 言語判定処理を行う
                    CodeCtrl.CodeString(
                        false,
                        AbComConst.CODE_FLG3_PARAM,
                        PropResource.propCopyCat.propLocaleID,
                        out codeStrOut);

                    // 日本語・英語用
                    if (codeStrOut.CompareTo(a.np()) == 0)
                    {
                        // The choice between the two gray strings rests solely on this match. The
                        // chosen value is later inserted into the Area, Colorset and Ink SQL text.
                        _strGray = a.nq();
                    }
                    else
                    {
                        _strGray = a.nr();
                    }
                }
                //---------------------------------------

                bRtn = true;
            }

            catch (EllerenException err1)
            {
                // Both catches leave bRtn false. An EllerenException is output in the mode set on
                // it, while any other exception has its message reported with a dialog.
                err1.NtOutwithMode();
            }
            catch (Exception problem)
            {
                err.SetParameter(problem.Message);
                err.NtErrOutWithDialog();
            }
            finally
            {
                // Runs on success and on failure alike, so every entry log line has a matching
                // exit line.
                err.NtLogOut(1, a.fq());
            }
            return bRtn;
        }

        #region public関数 --- アプリケーションから呼び出す

        /// <summary>
        ///  Model情報を取得する。
        /// </summary>
        /// <param name="pdbDataSet">取得DataSet</param>
        /// <returns>成否</returns>
        public bool GetModelInfo(ref DataSet pdbDataSet)
        {
            // Each public method forwards unchanged to its private counterpart, so the error
            // handling and the return value come entirely from there.
            return _GetModelInfo(ref pdbDataSet);
        }

        /// <summary>
        ///  Inkセット情報を取得する。
        /// </summary>
        /// <param name="ModelCode">機種コード</param>
        /// <param name="ModelSubCode">機器コード</param>
        /// <param name="InternalCode">インクセットコード（自動パス）</param>
        /// <param name="pdbDataSet">取得DataSet</param>
        /// <returns>成否</returns>
        public bool GetInkInfo(string ModelCode,
            string ModelSubCode, string InternalCode, ref DataSet pdbDataSet)
        {
            return _GetInkInfo(ModelCode, ModelSubCode, InternalCode, ref pdbDataSet);
        }

        /// <summary>
        /// Areaプロファイル情報を取得する。
        /// </summary>
        /// <param name="pdbDataSet">取得DataSet</param>
        /// <returns>成否</returns>
        public bool GetAreaInfo(ref DataSet pdbDataSet)
        {
            return _GetAreaInfo(ref pdbDataSet);
        }

        /// <summary>
        /// Colorsetプロファイル情報を取得する。
        /// </summary>
        /// <param name="pdbDataSet">取得DataSet</param>
        /// <returns>成否</returns>
        public bool GetColorsetInfo(ref DataSet pdbDataSet)
        {
            return _GetColorsetInfo(ref pdbDataSet);
        }

        /// <summary>
        /// ProfileMDBとDBコネクションを確立する
        /// </summary>
        /// <returns>成否</returns>
        public bool ConnectDB()
        {
            return _ConnectDB();
        }

        /// <summary>
        /// ProfileMDBとのコネクションを破棄する
        /// </summary>
        /// <returns>成否</returns>
        public bool DisConnectDB()
        {
            return _DisConnectDB();
        }

        /// <summary>
        /// OutputSettingコード出力設定からProfileNameを取得する
        /// </summary>
        /// <param name="machineCD">機種コード</param>
        /// <param name="machineSubCD">機器コード</param>
        /// <param name="outputsettingcd">出力設定コード</param>
        /// <returns>Profile名</returns>
        public string GetOutputSettingName(string machineCD, string machineSubCD,
            string outputsettingcd)
        {
            return _GetOutputSettingName(machineCD, machineSubCD, outputsettingcd);
        }

        /// <summary>
        /// 指定したプロファイル名が導入済みかを判定する
        /// </summary>
        /// <param name="profilename">プロファイル名</param>
        /// <returns>導入済の場合true</returns>
        public bool IsInstalled(string profilename)
        {
            return _IsInstalled(profilename);
        }

        #endregion

        /// <summary>
        ///  Model情報を取得する。
        /// </summary>
        /// <param name="pdbDataSet">取得DataSet</param>
        /// <returns>成否</returns>
        private bool _GetModelInfo(ref DataSet pdbDataSet)
        {
            bool bRtn = false;
            string strCaption = null;
            string strSql = null;

            // The suffix added to _strOleProvider identifies this method in its error and log
            // output.
            EllerenException err = new EllerenException(_strOleProvider + a.nm());

            try
            {
                err.NtLogOut(1, a.fo());

                // _SetMdbPath has already reported its own failure. Throwing here adds a second
                // report with the a.nb() caption, so one failure produces two outputs.
                if (!_SetMdbPath())
                {
                    strCaption = a.nb();
                    err.SetParameter(EllerenException.OUT_MODE_ERROUT, strCaption);
                    throw err;
                }

                strSql = a.nn();
                // An adapter built from a connection string gets its own connection, which Fill
                // opens and closes itself. This query therefore does not depend on ConnectDB or
                // _pConn.
                OleDbDataAdapter pAdapter = new OleDbDataAdapter(strSql, _strConnectionString);
                // If the DataSet already holds a table with this name, Fill adds the rows to it
                // instead of replacing it. Calling this twice on the same DataSet therefore
                // accumulates rows.
                pAdapter.Fill(pdbDataSet, AbComConst.DS_TBLKEY_MODEL);

                bRtn = true;
            }
            catch (EllerenException err1)
            {
                err1.NtOutwithMode();
            }
            catch (Exception problem)
            {
                err.SetParameter(problem.Message);
                err.NtErrOutWithDialog();
            }
            finally
            {
                err.NtLogOut(1, a.fq());
            }
            return bRtn;
        }

        /// <summary>
        ///  Inkセット情報を取得する。
        /// </summary>
        /// <param name="ModelCode">機種コード</param>
        /// <param name="ModelSubCode">機器コード</param>
        /// <param name="InternalCode">インクセットコード（自動パス）</param>
        /// <param name="pdbDataSet">取得DataSet</param>
        /// <returns>成否</returns>
        private bool _GetInkInfo(string ModelCode,
            string ModelSubCode, string InternalCode, ref DataSet pdbDataSet)
        {
            bool bRtn = false;
            string strCaption = null;
            string strSql = null;
            string strTableName = null;

            EllerenException err = new EllerenException(_strOleProvider + a.ng());

            try
            {
                err.NtLogOut(1, a.fo());

                if (!_SetMdbPath())
                {
                    strCaption = a.nb();
                    err.SetParameter(EllerenException.OUT_MODE_ERROUT, strCaption);
                    throw err;
                }

                // The three codes go through _EscapeSql, so a single quote inside a code cannot
                // end its string literal early. _strGray is inserted without escaping.
                strSql = string.Concat(new string[] {
                    a.nh(),
                    _strGray,
                    a.ni(),
                    _EscapeSql(ModelCode),
                    a.nj(),
                    _EscapeSql(ModelSubCode),
                    a.nk(),
                    _EscapeSql(InternalCode),
                    a.nl() });
                // The DataSet table name is the three raw codes joined together. For example,
                // "M10", "01" and "K" give "M1001K", and a null code adds nothing. A later call
                // with the same codes fills the same table.
                strTableName = ModelCode + ModelSubCode + InternalCode;

                OleDbDataAdapter pAdapter = new OleDbDataAdapter(strSql, _strConnectionString);
                pAdapter.Fill(pdbDataSet, strTableName);

                bRtn = true;
            }
            catch (EllerenException err1)
            {
                err1.NtOutwithMode();
            }
            catch (Exception problem)
            {
                err.SetParameter(problem.Message);
                err.NtErrOutWithDialog();
            }
            finally
            {
                err.NtLogOut(1, a.fq());
            }
            return bRtn;
        }

        /// <summary>
        /// Areaプロファイル情報を取得する。
        /// </summary>
        /// <param name="pdbDataSet">取得DataSet</param>
        /// <returns>成否</returns>
        private bool _GetAreaInfo(ref DataSet pdbDataSet)
        {
            bool bRtn = false;
            string strCaption = null;
            string strSql = null;

            EllerenException err = new EllerenException(_strOleProvider + a.ne());

            try
            {
                err.NtLogOut(1, a.fo());

                if (!_SetMdbPath())
                {
                    strCaption = a.nb();
                    err.SetParameter(EllerenException.OUT_MODE_ERROUT, strCaption);
                    throw err;
                }

                // The gray string is appended to the end of the fixed query text, so its value
                // completes the statement.
                strSql = a.nf() + _strGray;
                OleDbDataAdapter pAdapter = new OleDbDataAdapter(strSql, _strConnectionString);
                pAdapter.Fill(pdbDataSet, AbComConst.DS_TBLKEY_AREA);

                bRtn = true;
            }
            catch (EllerenException err1)
            {
                err1.NtOutwithMode();
            }
            catch (Exception problem)
            {
                err.SetParameter(problem.Message);
                err.NtErrOutWithDialog();
            }
            finally
            {
                err.NtLogOut(1, a.fq());
            }
            return bRtn;
        }

        /// <summary>
        /// Colorsetプロファイル情報を取得する。
        /// 先頭列を主キーに設定する。
        /// </summary>
        /// <param name="pdbDataSet">取得DataSet</param>
        /// <returns>成否</returns>
        private bool _GetColorsetInfo(ref DataSet pdbDataSet)
        {
            bool bRtn = false;
            string strCaption = null;
            string strSql = null;

            EllerenException err = new EllerenException(_strOleProvider + a.nc());

            try
            {
                err.NtLogOut(1, a.fo());

                if (!_SetMdbPath())
                {
                    strCaption = a.nb();
                    err.SetParameter(EllerenException.OUT_MODE_ERROUT, strCaption);
                    throw err;
                }

                // Built the same way as the Area query: the gray string is appended to the fixed
                // text.
                strSql = a.nd() + _strGray;
                OleDbDataAdapter pAdapter = new OleDbDataAdapter(strSql, _strConnectionString);
                pAdapter.Fill(pdbDataSet, AbComConst.DS_TBLKEY_COLORSET);

                // The primary key is set on the first column after Fill, which lets the table be
                // searched by that column's value. Setting it throws if that column holds
                // duplicates or nulls. The general catch then reports the error, and the method
                // returns false.
                DataColumn[] pKeys = new DataColumn[1];
                pKeys[0] = pdbDataSet.Tables[AbComConst.DS_TBLKEY_COLORSET].Columns[0];
                pdbDataSet.Tables[AbComConst.DS_TBLKEY_COLORSET].PrimaryKey = pKeys;

                bRtn = true;
            }
            catch (EllerenException err1)
            {
                err1.NtOutwithMode();
            }
            catch (Exception problem)
            {
                err.SetParameter(problem.Message);
                err.NtErrOutWithDialog();
            }
            finally
            {
                err.NtLogOut(1, a.fq());
            }
            return bRtn;
        }

        /// <summary>
        /// ProfileMDBとDBコネクションを確立する
        /// </summary>
        /// <returns>成否</returns>
        private bool _ConnectDB()
        {
            bool bRtn = false;
            string strCaption = null;

            EllerenException err = new EllerenException(_strOleProvider + a.na());

            try
            {
                err.NtLogOut(1, a.fo());

                // A second ConnectDB while a connection is held does nothing and returns true.
                if (_pConn == null)
                {
                    if (!_SetMdbPath())
                    {
                        strCaption = a.nb();
                        err.SetParameter(EllerenException.OUT_MODE_ERROUT, strCaption);
                        throw err;
                    }

                    // The command is created from the connection before Open; _IsInstalled reuses
                    // this command, so it needs ConnectDB to have succeeded first. The connection
                    // is kept only once Open succeeds, so a failed open is tried again next call.
                    OleDbConnection pConn = new OleDbConnection(_strConnectionString);
                    _pCom = pConn.CreateCommand();
                    pConn.Open();
                    _pConn = pConn;
                }

                bRtn = true;
            }
            catch (EllerenException err1)
            {
                err1.NtOutwithMode();
            }
            catch (Exception problem)
            {
                err.SetParameter(problem.Message);
                err.NtErrOutWithDialog();
            }
            finally
            {
                err.NtLogOut(1, a.fq());
            }
            return bRtn;
        }

        /// <summary>
        /// ProfileMDBとのコネクションを破棄する
        /// </summary>
        /// <returns>成否</returns>
        private bool _DisConnectDB()
        {
            bool bRtn = false;

            EllerenException err = new EllerenException(_strOleProvider + a.mz());

            try
            {
                err.NtLogOut(1, a.fo());

                // After this, _IsInstalled has no command until ConnectDB runs again. Calling
                // DisConnectDB with nothing connected still returns true.
                if (_pCom != null)
                {
                    _pCom = null;
                }

                if (_pConn != null)
                {
                    // If Close throws, _pConn keeps its reference and the method returns false, so
                    // a later call tries to close it again.
                    _pConn.Close();
                    _pConn = null;
                }

                bRtn = true;
            }
            catch (EllerenException err1)
            {
                err1.NtOutwithMode();
            }
            catch (Exception problem)
            {
                err.SetParameter(problem.Message);
                err.NtErrOutWithDialog();
            }
            finally
            {
                err.NtLogOut(1, a.fq());
            }
            return bRtn;
        }

        /// <summary>
        /// 指定したプロファイル名が導入済みかを判定する
        /// </summary>
        /// <param name="profilename">プロファイル名</param>
        /// <returns>導入済の場合true</returns>
        private bool _IsInstalled(string profilename)
        {
            bool bRtn = false;
            string strSql = null;
            OleDbDataReader pReader = null;

            EllerenException err = new EllerenException(_strOleProvider + a.mq());

            try
            {
                err.NtLogOut(1, a.fo());

                // The escaped profile name sits between two fixed pieces of SQL text. The result
                // is true as soon as one row comes back, whatever that row contains.
                strSql = a.mr() + _EscapeSql(profilename) + a.ms();
                _pCom.CommandText = strSql;

                // This runs on the command that ConnectDB created, so the profile name is checked
                // over the shared connection, not over a new one.
                pReader = _pCom.ExecuteReader();
                if (pReader.Read())
                {
                    bRtn = true;
                }
            }
            catch (EllerenException err1)
            {
                err1.NtOutwithMode();
            }
            catch (Exception problem)
            {
                err.SetParameter(problem.Message);
                err.NtErrOutWithDialog();
            }
            finally
            {
                // The reader is closed on every path, so a failed Read leaves the shared command
                // free for the next query.
                if (pReader != null)
                {
                    pReader.Close();
                }
                err.NtLogOut(1, a.fq());
            }
            return bRtn;
        }

        /// <summary>
        /// SQL文字列リテラルに埋め込む値の単一引用符をエスケープする
        /// </summary>
        /// <param name="strValue">埋め込む値</param>
        /// <returns>エスケープ後の値</returns>
        private static string _EscapeSql(string strValue)
        {
            // A null value passes through unchanged. Otherwise each single quote is doubled, so
            // O'Brien becomes O''Brien.
            if (strValue == null)
            {
                return null;
            }
            return strValue.Replace("'", "''");
        }

        /// <summary>
        /// RLPのレジストリ情報からプロファイルフォルダを取得し、ProfileMDBのパスを作成する。
        /// </summary>
        /// <returns>プロファイルフォルダのMDBパス。取得できなければnull</returns>
        private string ProfileDbPath()
        {
            // The result stays null unless the registry read reports NT_SUCCESS and the value is
            // non-empty.
            string strMdbPath = null;

            // GetSzEntry writes the registry value into this buffer, whose capacity is
            // REG_MAX_KEY_SIZE.
            System.Text.StringBuilder Buf =
                new System.Text.StringBuilder(AbComConst.REG_MAX_KEY_SIZE);
            //　変数宣言の残り　＝　AbComConstで定義されているキーの最大値

            // パッケージが導入されているという情報は、RLPのレジストリ情報中にキーがある。
            if (NtComDllCtrl.GetSzEntry(AbComConst.REG_LOCAL_MACHINE, InitData.Instance.RegRLP, AbComConst.REG_KEY_PROFILE, Buf) ==
                        AbComConst.NT_SUCCESS)
            {
                // StringBuilder.ToString never returns null, so the real test is for an empty
                // value, which is treated as no path.
                if (Buf.ToString() != null && (!Buf.ToString().Equals("")))
                {
                    // The folder from the registry, then a.fy(), then PROFILE_MDB_NAME. For
                    // example, a folder C:\Prof yields C:\Prof + a.fy() + the database file name.
                    strMdbPath = Buf.ToString() + a.fy() + AbComConst.PROFILE_MDB_NAME;
                }
            }

            return strMdbPath;
        }

        /// <summary>
        /// MDBファイルがあるか確認する。
        /// RLPのレジストリ情報から得たプロファイルフォルダにMDBがあるか確認する。
        /// </summary>
        /// <returns>存在しないならfalse,存在するならtrue</returns>
        public bool IsMDBExist()
        {
            // This method reads the registry on every call rather than using the cached path, so
            // it works without any earlier call on this object.
            bool bRtn = false;
            string strMdbPath = null;

            // RLPのレジストリ情報からMDBのパスを取得する
            strMdbPath = ProfileDbPath();

            // A null path short-circuits here, so File.Exists is only called with a real path.
            if (strMdbPath != null && File.Exists(strMdbPath))
            {
                bRtn = true;
            }
            else
            {
                bRtn = false;
            }

            return bRtn;
        }




    }
}
