/*
 * Looks up the name of one output setting in the MDB database by model, sub-model and output
 * setting code, and returns null if no row matches or a step fails. Failures are caught here and
 * reported through EllerenException, which writes nothing until an application has started.
 */
using System;
using System.Data.OleDb;
using RenteLio.EllerenExcept;
using RenteLio.Properties;
using static RenteLio.Properties.Resource;

namespace RenteLio.ProfileMDB
{
    /// <summary>
    ///  Profilemdb制御クラス（出力設定）
    /// </summary>
    public partial class ProfilemdbCtrl
    {
        /// <summary>
        /// OutputSettingコード出力設定からProfileNameを取得する
        /// </summary>
        /// <param name="machineCD">機種コード</param>
        /// <param name="machineSubCD">機器コード</param>
        /// <param name="outputsettingcd">出力設定コード</param>
        /// <returns>Profile名。見つからない場合・失敗時はnull</returns>
        private string _GetOutputSettingName(string machineCD, string machineSubCD,
            string outputsettingcd)
        {
            string strName = null;
            string strCaption = null;

            EllerenException err = new EllerenException(_strOleProvider + Resource.FUNC_GET_OUTPUTSETTING_NAME);

            try
            {
                err.NtLogOut(1, a.fo());

                if (!_SetMdbPath())
                {
                    strCaption = a.nb();
                    err.SetParameter(EllerenException.OUT_MODE_ERROUT, strCaption);
                    // Thrown only to reach its own catch below, which writes it with
                    // OUT_MODE_ERROUT, so no dialog appears and null is returned.
                    throw err;
                }

                // 値はSQL文に埋め込まず、パラメータとして渡す
                using (OleDbConnection pConn = new OleDbConnection(_strConnectionString))
                {
                    OleDbCommand pCom = pConn.CreateCommand();
                    pCom.CommandText = Resource.SQL_OUTPUTSETTING_NAME;
                    // OLE DB binds ? placeholders by position, not by these names, so the three
                    // parameters must stay in the order of the query's conditions.
                    pCom.Parameters.Add(new OleDbParameter("ModelCD", machineCD));
                    pCom.Parameters.Add(new OleDbParameter("ModelSubCD", machineSubCD));
                    pCom.Parameters.Add(new OleDbParameter("OutputSettingCD", outputsettingcd));
                    pConn.Open();

                    OleDbDataReader pReader = pCom.ExecuteReader();
                    // Only the first matching row is used; any further rows are ignored.
                    if (pReader.Read())
                    {
                        strName = pReader.GetString(0);
                    }
                    pReader.Close();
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
                // Pairs with the entry trace at the start of try; finally writes it on every path,
                // the early throw included.
                err.NtLogOut(1, a.fq());
            }
            return strName;
        }
    }
}
