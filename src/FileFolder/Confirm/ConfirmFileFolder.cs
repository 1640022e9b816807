/*
 * Checks file paths before the program uses them. It can test whether a path names a valid file in
 * an existing folder, whether a file exists, and whether a file has the read-only attribute. Each
 * public method passes its arguments straight to a private Nt method. Every private method follows
 * one pattern: log entry, run the test, throw a EllerenException carrying MsgMode on failure,
 * report it in the catch, and log exit in finally. A false result therefore means the problem has
 * already been reported, so callers need only branch on the bool.
 */
using System;
using System.IO;

using RenteLio.EllerenExcept;
using RenteLio.Localize;
using RenteLio.Properties;

namespace RenteLio.FileFolder.Confirm
{
    /// <summary>
    /// ファイル確認クラス
    /// </summary>
	public class ConfirmFileFolder
	{
        // プロパティリソース
        private string strClassName;
        /// <summary>
        /// コンストラクタ
        /// </summary>
		public ConfirmFileFolder()
		{
            // Prefix that every method joins to its own resource string when it builds its
            // EllerenException, so log lines identify this class.
            this.strClassName = PropEllerenResource.propMMiMngCommon;
		}
        /// <summary>
        /// 指定されたファイルを確認
        /// </summary>
        /// <param name="filepath">ファイルパス</param>
        /// <param name="MsgMode">エラーの出力モード</param>
        /// <returns>判定結果</returns>
        public bool ConfirmFileSelect(string filepath, int MsgMode)
        {
            return this.NtConfirmFileSelect(filepath, MsgMode);
        }
        /// <summary>
        /// 指定されたファイルの確認
        /// </summary>
        /// <param name="filepath">ファイルパス</param>
        /// <param name="MsgMode">エラーの出力モード</param>
        /// <returns>判定結果</returns>
		public bool IsFileExist(string filepath, int MsgMode)
		{
			return this.NtIsFileExist(filepath, MsgMode);
		}
        /// <summary>
        /// ファイルに書き込みができるかを判定します
        /// </summary>
        /// <param name="filepath">ファイル名</param>
        /// <param name="MsgMode">エラーの出力モード</param>
        /// <returns>判定結果</returns>
		public bool IsWritable(string filepath, int MsgMode)
		{
			return this.NtIsWritable(filepath, MsgMode);
		}
        /// <summary>
        /// ファイルの選択チェック
        /// </summary>
        /// <param name="strFileName">選択ファイルパス</param>
        /// <param name="MsgMode">エラーメッセージ出力モード</param>
        /// <returns>処理結果(OK:true NG:false)</returns>
        private bool NtConfirmFileSelect(string strFileName, int MsgMode)
        {
            // Stays false unless every check below passes; any thrown exception leaves it false.
            bool retVal = false;
            string strLogMsg = null;
            string strParentDir = null;

            // Only file-name characters are tested, and only against the last path segment, so
            // separators in the folder part do not trip this check.
            char[] invalidPath = Path.GetInvalidFileNameChars();

            // The same object is thrown on each failure and caught by the first catch, so wsEx
            // there is this instance, carrying the message set just before the throw.
            EllerenException wsExp = new EllerenException(this.strClassName + PropEllerenResource.propMMiMngIOConfirm_logMsgIsFileExist);
            try
            {
                wsExp.NtLogOut((int)LogOutLevel.DEBUG, PropEllerenResource.propMMiMngString_stInStatement);
                strLogMsg = strFileName;

                if (strFileName == null || strFileName == "")
                {
                    wsExp.SetParameter(MsgMode, PropLocalize.propMessage.getString(PropEllerenResource.propMMiMngIOConfirm_notLog_fileselect));
                    throw wsExp;
                }

                // Takes the segment after the last separator, e.g. "C:\work\out.txt" gives
                // "out.txt"; a path ending in a separator, or a name of only spaces after Trim,
                // leaves no characters and fails the length test below.
                strParentDir = Path.GetFileName(strFileName);
                strParentDir = strParentDir.Trim();

                if (strParentDir.IndexOfAny(invalidPath) >= 0 || strParentDir.Length == 0)
                {
                    wsExp.SetParameter(MsgMode, PropLocalize.propMessage.getString(PropEllerenResource.propMMiMngIOConfirm_if_error_filepath));
                    throw wsExp;
                }

                // A folder path such as "C:\work" still has a non-empty last segment and passes
                // the test above, so it is rejected here.
                if (Directory.Exists(strFileName))
                {
                    wsExp.SetParameter(MsgMode, PropLocalize.propMessage.getString(PropEllerenResource.propMMiMngIOConfirm_if_error_filepath));
                    throw wsExp;
                }

                // The target file itself need not exist, but its folder must; a bare name such as
                // "out.txt" has no folder part, which Directory.Exists reports as absent, so it
                // fails here.
                strParentDir = Path.GetDirectoryName(strFileName);
                if (!Directory.Exists(strParentDir))
                {
                    wsExp.SetParameter(MsgMode, PropLocalize.propMessage.getString(PropEllerenResource.propMMiMngIOConfirm_errNoDir));
                    throw wsExp;
                }
                retVal = true;
            }
            catch (EllerenException wsEx)
            {
                // MiWS例外（エラーログは出力済み）
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                // Unexpected errors ignore MsgMode and are shown as a warning dialog with the
                // system message.
                wsExp.SetParameter(ex.Message);
                wsExp.NtWarnOutWithDialog();
            }
            finally
            {
                wsExp.NtLogOut((int)LogOutLevel.DEBUG, PropEllerenResource.propMMiMngString_stOutStatement);
            }
            return retVal;
        }
        /// <summary>
        /// 指定されたファイルの確認。
        /// </summary>
        /// <param name="strFileName">選択ファイルパス</param>
        /// <param name="MsgMode">エラーメッセージ出力モード</param>
        /// <returns>処理結果(OK:true NG:false)</returns>
		private bool NtIsFileExist(string strFileName, int MsgMode)
		{
			bool retVal = false;

            EllerenException wsExp = new EllerenException(this.strClassName + PropEllerenResource.propMMiMngIOConfirm_checkFileIsExist);
			try
			{
				wsExp.NtLogOut((int)LogOutLevel.DEBUG,PropEllerenResource.propMMiMngString_stInStatement);
				// File.Exists returns false rather than throwing for null, empty, folder or
				// inaccessible paths, so all of these end in the same not-found message.
				if(!File.Exists(strFileName))
				{
					wsExp.SetParameter(MsgMode,PropLocalize.propMessage.getString(PropEllerenResource.propMMiMngIOConfirm_errExistFile));
					throw wsExp;
				}
				retVal = true;
			}
			catch(EllerenException wsEx)
			{
				// MiWS例外（エラーログは出力済み）
				wsEx.NtOutwithMode();
			}
			catch(Exception ex)
			{
				wsExp.SetParameter(ex.Message);
				wsExp.NtWarnOutWithDialog();
			}
			finally
			{
				wsExp.NtLogOut((int)LogOutLevel.DEBUG, PropEllerenResource.propMMiMngString_stOutStatement);
			}
			return retVal;
		}

        /// <summary>
        /// ファイルに書き込みができるかを判定。
        /// </summary>
        /// <param name="strFileName">ファイル名</param>
        /// <param name="MsgMode">エラーの出力モード</param>
        /// <returns></returns>
		private bool  NtIsWritable(string strFileName,int MsgMode)
		{
			bool retVal = false;

            EllerenException wsExp = new EllerenException(this.strClassName + PropEllerenResource.propMMiMngIOConfirm_checkWritable);
			try
			{
				wsExp.NtLogOut((int)LogOutLevel.DEBUG,PropEllerenResource.propMMiMngString_stInStatement);
                
				// Throws for a missing path, which lands in the general catch and shows a warning
				// dialog instead of the MsgMode output.
				FileAttributes attr = File.GetAttributes(strFileName);
				// Only the read-only attribute flag is tested here; file permissions and locks
				// held by other processes are not examined.
				if((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					wsExp.SetParameter(MsgMode,PropLocalize.propMessage.getString(PropEllerenResource.propMMiMngIOConfirm_errReadOnly));
					throw wsExp;
				}
				retVal= true;
			}
			catch(EllerenException wsEx)
			{
				// MiWS例外（エラーログは出力済み）
				wsEx.NtOutwithMode();
			}
			catch(Exception ex)
			{
				wsExp.SetParameter(ex.Message);
				wsExp.NtWarnOutWithDialog();
			}
			finally
			{
				wsExp.NtLogOut((int)LogOutLevel.DEBUG, PropEllerenResource.propMMiMngString_stOutStatement);
			}
			return retVal;
		}
	}
}
