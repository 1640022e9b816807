/*
 * Reads, writes, checks and deletes named string and DWORD settings, either in the registry
 * through NtComDllCtrl or in one text file per entry, choosing the store on each call. Each public
 * entry method takes a check mode: RLP_ADMIN_CHECK_ON is resolved by IsAdmin to the admin or users
 * mode, the admin mode goes to the registry, and every other mode goes to the file path built by
 * GetRegFileName from the key and entry. A file holds the value as its first line, written by
 * Write1Line and read by Read1Line with the encoding named by PropCom.propCodingSJIS; DWORDs are
 * stored as decimal text. Each method builds an EllerenException up front, logs trace and errors
 * through it, and reports the outcome only through its return value.
 */
using System;

using System.IO;
using System.Text;
using System.Threading;
using System.Security.Principal;

using RenteLio.ComConst;
using RenteLio.RegFile;
using RenteLio.NtComDll;
using RenteLio.Localize;
using RenteLio.EllerenExcept;

using RenteLio.Properties;
using RenteLio.Initialize;


namespace RenteLio.RegFile
{
	//-----------------------------------------------------
	public class RegFileAccess
	{
		//-----------------------------------------------------
		private string strClassName;
		private string strFunctionName;


		//-----------------------------------------------------
		public RegFileAccess()
		{
			// This class name is prefixed to each method's message when its EllerenException is
			// built, so reports name the class.
			strClassName = PropCom.propClassName;

		}

		/// <summary>
		/// 実行ユーザーが管理者であるか確認します。
		/// </summary>
		/// <returns>True このユーザーは、管理者に属しています。</returns>
		public bool IsAdmin()
		{
			// Starts true and is cleared only when the role check runs and fails, so if the cast
			// or IsInRole throws, the error is reported and the method still returns true.
			bool        bIsAdmin = true;
			WindowsPrincipal    pricipal;

			EllerenException ellerenExcept = new EllerenException( strClassName + PropLocalize.propMessage.MsgRegfileaccessIsadmin0 );
			try{
				// The cast needs Thread.CurrentPrincipal to be a WindowsPrincipal; any other
				// principal type raises InvalidCastException, which the general catch handles.
				pricipal = (WindowsPrincipal)Thread.CurrentPrincipal;
				if (!pricipal.IsInRole(WindowsBuiltInRole.Administrator)){
					bIsAdmin = false;
				}
			}
			catch( EllerenException me ){
				me.NtOutwithMode();
			}
			catch( Exception e ){
				ellerenExcept.SetParameter( e.Message );
				ellerenExcept.NtErrOutWithDialog();
			}
			finally{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTraceout );
			}	

			return bIsAdmin;
		}


		/// <summary>
		/// 引数で指定された文字列エントリを取得する
		/// </summary>
		public int GetSzEntry( int iCheck, int iKeyID, string wsKey, string wsEntry,
			out string wsInputEntry )
		{
			// Stays NT_FAILED unless a branch below reports success, which includes every path
			// where an exception is caught.
			int iRet = AbComConst.NT_FAILED;
			string strInputData;
			// Buffer for NtComDllCtrl.GetSzEntry, created with REG_MAX_KEY_SIZE as its initial
			// capacity.
			StringBuilder wsSubKey = new StringBuilder( AbComConst.REG_MAX_KEY_SIZE );
			EllerenException ellerenExcept = new EllerenException( strClassName + PropLocalize.propMessage.MsgRegfileaccessGetszentry1 );
			wsInputEntry = null;
			try{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTracein );
				// RLP_ADMIN_CHECK_ON is turned into ADMIN or USERS by IsAdmin; after that, any
				// mode other than RLP_ADMIN_CHECK_ADMIN falls to the file branch, not only USERS.
				int iCheckMode = iCheck;

				//AdminModeの確認
				if( iCheckMode == AbComConst.RLP_ADMIN_CHECK_ON ){
					//Admin権限確認
					if( this.IsAdmin() ){
						//Adminの場合は、レジストリへ
						iCheckMode = AbComConst.RLP_ADMIN_CHECK_ADMIN;
					}
					else{
						//Admin以外の場合は、ファイルへ
						iCheckMode = AbComConst.RLP_ADMIN_CHECK_USERS;
					}
				}

				//Adminチェックの結果を完了させる
				if( iCheckMode == AbComConst.RLP_ADMIN_CHECK_ADMIN ){
					//レジストリ
					iRet = NtComDllCtrl.GetSzEntry( iKeyID, wsKey ,wsEntry, wsSubKey );
					// The buffer is converted only on success; otherwise wsInputEntry stays null
					// and the NtComDllCtrl status is returned.
					if( iRet == AbComConst.NT_SUCCESS ){
						//ストリング変換
						wsInputEntry = wsSubKey.ToString();
					}
				}
				else{
					if( this.Read1Line( GetRegFileName( wsKey, wsEntry ),out strInputData ) ){
						// Read1Line returns true for an existing file with no line, so this can
						// report NT_SUCCESS while wsInputEntry is null.
						wsInputEntry = strInputData;
						iRet = AbComConst.NT_SUCCESS;
					}
				}
			}
 			catch( EllerenException me ){
				// Neither catch rethrows, so callers learn of a failure only through iRet staying
				// NT_FAILED.
				me.NtOutwithMode();
			}
			catch( Exception e ){
				ellerenExcept.SetParameter( e.Message );
				ellerenExcept.NtErrOutWithDialog();
			}
			finally{
				// Runs in finally, so the trace-out entry follows the trace-in above whether the
				// call succeeded or an exception was caught.
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTraceout );
			}	

			return iRet;
		}


		/// <summary>
		/// 引数で指定された文字列エントリを変更する
		/// </summary>
		public int SetSzEntry( int iCheck, int iKeyID, string wsKey, string wsEntry,
								   string wsOutputEntry )
		{
			int iRet = AbComConst.NT_FAILED;
			EllerenException ellerenExcept = new EllerenException( strClassName + PropLocalize.propMessage.MsgRegfileaccessSetszentry2 );
			try{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTracein );

				int iCheckMode = iCheck;

				//AdminModeの確認
				if( iCheckMode == AbComConst.RLP_ADMIN_CHECK_ON ){
					//Admin権限確認
					if( this.IsAdmin() ){
						//Adminの場合は、レジストリへ
						iCheckMode = AbComConst.RLP_ADMIN_CHECK_ADMIN;
					}
					else{
						//Admin以外の場合は、ファイルへ
						iCheckMode = AbComConst.RLP_ADMIN_CHECK_USERS;
					}
				}

				//Adminチェックの結果を完了させる
				if( iCheckMode == AbComConst.RLP_ADMIN_CHECK_ADMIN ){
					//レジストリ
					iRet = NtComDllCtrl.SetSzEntry( iKeyID, wsKey ,wsEntry, wsOutputEntry );
				}
				else{
					//ファイル書込み
					if( this.Write1Line( GetRegFileName( wsKey, wsEntry ), wsOutputEntry ) ){
						// Write1Line returns true for a null wsOutputEntry without writing, so a
						// null value reports success and leaves any existing file unchanged.
						iRet = AbComConst.NT_SUCCESS;
					}
				}

			}
 			catch( EllerenException me ){
				me.NtOutwithMode();
			}
			catch( Exception e ){
				ellerenExcept.SetParameter( e.Message );
				ellerenExcept.NtErrOutWithDialog();
			}
			finally{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTraceout );
			}	

			return	iRet;
		}

		/// <summary>
		/// 引数で指定されたDWORDエントリを取得する
		/// </summary>
		public int GetDWordEntry( int iCheck, int iKeyID, string wsKey,
								  string wsEntry, out uint dwInputEntry )
		{
			int iRet = AbComConst.NT_FAILED;
			string strInputData;
			EllerenException ellerenExcept = new EllerenException( strClassName + PropLocalize.propMessage.MsgRegfileaccessGetdwordentry3 );
			// Remains zero on every failure, including a failed parse, because Parse throws before
			// the assignment.
			dwInputEntry = 0;
			try{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTracein );
				int iCheckMode = iCheck;

				//AdminModeの確認
				if( iCheckMode == AbComConst.RLP_ADMIN_CHECK_ON ){
					//Admin権限確認
					if( this.IsAdmin() ){
						//Adminの場合は、レジストリへ
						iCheckMode = AbComConst.RLP_ADMIN_CHECK_ADMIN;
					}
					else{
						//Admin以外の場合は、ファイルへ
						iCheckMode = AbComConst.RLP_ADMIN_CHECK_USERS;
					}
				}

				//Adminチェックの結果を完了させる
				if( iCheckMode == AbComConst.RLP_ADMIN_CHECK_ADMIN ){
					// dwInputEntry goes by ref so NtComDllCtrl can set it, while iRet carries the
					// call's status.
					iRet = NtComDllCtrl.GetDWordEntry( iKeyID, wsKey ,wsEntry, ref dwInputEntry );
				}
				else if( this.Read1Line( GetRegFileName( wsKey, wsEntry ),out strInputData ) ){
					// The file holds decimal text as written by SetDWordEntry, e.g. "42" gives 42;
					// null, empty, non-numeric or above uint.MaxValue text makes Parse throw, so
					// the general catch reports it and NT_FAILED is returned.
					dwInputEntry = uint.Parse(strInputData);
					iRet = AbComConst.NT_SUCCESS;
				}
			}
			catch( EllerenException me ){
				me.NtOutwithMode();
			}
			catch( Exception e ){
				ellerenExcept.SetParameter( e.Message );
				ellerenExcept.NtErrOutWithDialog();
			}
			finally{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTraceout );
			}	

			return	iRet;
		}

		/// <summary>
		/// 引数で指定されたDWORDエントリを変更する
		/// </summary>
		public int SetDWordEntry( int iCheck, int iKeyID, string wsKey,
								  string wsEntry, uint dwOutputEntry )
		{
			int iRet = AbComConst.NT_FAILED;
			EllerenException ellerenExcept = new EllerenException( strClassName + PropLocalize.propMessage.MsgRegfileaccessSetdwordentry4 );
			try{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTracein );
				int iCheckMode = iCheck;

				//AdminModeの確認
				if( iCheckMode == AbComConst.RLP_ADMIN_CHECK_ON ){
					//Admin権限確認
					if( this.IsAdmin() ){
						//Adminの場合は、レジストリへ
						iCheckMode = AbComConst.RLP_ADMIN_CHECK_ADMIN;
					}
					else{
						//Admin以外の場合は、ファイルへ
						iCheckMode = AbComConst.RLP_ADMIN_CHECK_USERS;
					}
				}

				//Adminチェックの結果を完了させる
				if( iCheckMode == AbComConst.RLP_ADMIN_CHECK_ADMIN ){
					iRet = NtComDllCtrl.SetDWordEntry( iKeyID, wsKey ,wsEntry, dwOutputEntry );
				}else{
					//ファイル書込み
					if( this.Write1Line( GetRegFileName( wsKey, wsEntry ), dwOutputEntry.ToString() ) ){
						iRet = AbComConst.NT_SUCCESS;
					}
				}
			}
			catch( EllerenException me ){
				me.NtOutwithMode();
			}
			catch( Exception e ){
				ellerenExcept.SetParameter( e.Message );
				ellerenExcept.NtErrOutWithDialog();
			}
			finally{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTraceout );
			}	

			return	iRet;
		}
		/// <summary>
		/// 指定エントリが登録されているか確認する
		/// </summary>
		public bool IsExistEntry( int iCheck, int iKeyID, string wsKey,
			string wsEntry )
		{
			Boolean iRet = false;
			EllerenException ellerenExcept =
				new EllerenException( strClassName + PropLocalize.propMessage.MsgRegfileaccessIsexistentry5 );
			try{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTracein );

				int iCheckMode = iCheck;

				//AdminModeの確認
				if( iCheckMode == AbComConst.RLP_ADMIN_CHECK_ON ){
					//Admin権限確認
					if( this.IsAdmin() ){
						//Adminの場合は、レジストリへ
						iCheckMode = AbComConst.RLP_ADMIN_CHECK_ADMIN;
					}
					else{
						//Admin以外の場合は、ファイルへ
						iCheckMode = AbComConst.RLP_ADMIN_CHECK_USERS;
					}
				}

				//Adminチェックの結果を完了させる
				if( iCheckMode == AbComConst.RLP_ADMIN_CHECK_ADMIN ){
					iRet = NtComDllCtrl.IsExistEntry( iKeyID, wsKey ,wsEntry );
				}else{
					// Only the file's presence counts; its contents are not read or validated.
					iRet = File.Exists(GetRegFileName(wsKey,wsEntry));
				}
			}
			catch( EllerenException me ){
				me.NtOutwithMode();
			}
			catch( Exception e ){
				ellerenExcept.SetParameter( e.Message );
				ellerenExcept.NtErrOutWithDialog();
			}
			finally{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTraceout );
			}	

			return	iRet;
		}

		/// <summary>
		/// 指定のエントリを削除する
		/// </summary>
		public int DelEntry( int iCheck, int iKeyID, string wsKey,
							 string wsEntry )
		{
			int iRet = AbComConst.NT_FAILED;
			EllerenException ellerenExcept = new EllerenException( strClassName + PropLocalize.propMessage.MsgRegfileaccessDelentry6 );
			try{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTracein );

				int iCheckMode = iCheck;

				//AdminModeの確認
				if( iCheckMode == AbComConst.RLP_ADMIN_CHECK_ON ){
					//Admin権限確認
					if( this.IsAdmin() ){
						//Adminの場合は、レジストリへ
						iCheckMode = AbComConst.RLP_ADMIN_CHECK_ADMIN;
					}
					else{
						//Admin以外の場合は、ファイルへ
						iCheckMode = AbComConst.RLP_ADMIN_CHECK_USERS;
					}
				}

				//Adminチェックの結果を完了させる
				if( iCheckMode == AbComConst.RLP_ADMIN_CHECK_ADMIN ){
					iRet = NtComDllCtrl.DelEntry( iKeyID, wsKey ,wsEntry );
				}else{
					// File.Delete does not throw when the file is absent from an existing folder,
					// so deleting an entry that was never written still reports NT_SUCCESS.
					File.Delete(GetRegFileName(wsKey,wsEntry));
					iRet = AbComConst.NT_SUCCESS;
				}
			}
			catch( EllerenException me ){
				me.NtOutwithMode();
			}
			catch( Exception e ){
				ellerenExcept.SetParameter( e.Message );
				ellerenExcept.NtErrOutWithDialog();
			}
			finally{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTraceout );
			}	

			return	iRet;
		}

		/// <summary>
		/// ファイルから文字列を取得する
		/// </summary>
		public bool Read1Line( string filePath,out string dataLine )
		{
			// False only when the file is missing or an exception is caught; an existing file
			// gives true even when it holds no line.
			bool bRet = false;
			EllerenException ellerenExcept = new EllerenException( strClassName + PropLocalize.propMessage.MsgRegfileaccessRead1line7 );
			dataLine = null;
			try{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTracein );

				if( File.Exists( filePath ) ){
					// Only the first line is read, decoded with the encoding named by
					// PropCom.propCodingSJIS; anything after it is ignored.
					StreamReader wsr = new StreamReader(filePath,Encoding.GetEncoding(PropCom.propCodingSJIS));
					string strLine = wsr.ReadLine();
					wsr.Close();
					if(strLine!=null){
						// Round-trips the line through UTF-8; for well-formed text this yields the
						// same characters, while an unpaired surrogate comes back as a replacement
						// character.
						byte[] Data = Encoding.UTF8.GetBytes(strLine);
						dataLine = Encoding.UTF8.GetString(Data);
					}else{
						dataLine = null;
					}
					bRet = true;
				}
			}
			catch( EllerenException me ){
				me.NtOutwithMode();
			}
			catch( Exception e ){
				ellerenExcept.SetParameter( e.Message );
				ellerenExcept.NtErrOutWithDialog();
			}
			finally{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTraceout );
			}	
			return bRet;
		}

		/// <summary>
		/// ファイルに指定した文字列を書き込む
		/// </summary>
		public bool Write1Line( string filePath, string dataLine )
		{
			bool bRet = false;
			EllerenException ellerenExcept = new EllerenException( strClassName + PropLocalize.propMessage.MsgRegfileaccessWrite1line8 );
			try{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTracein );

				// A null dataLine writes nothing and leaves any existing file as it was, yet bRet
				// still becomes true below.
				if( dataLine != null ){
					// Encoding and decoding first means characters the encoding cannot represent
					// come back already altered by its fallback, so the written text matches what
					// the file can hold.
					byte[] Data = Encoding.GetEncoding(PropCom.propCodingSJIS).GetBytes(dataLine);
					string strLine = Encoding.GetEncoding(PropCom.propCodingSJIS).GetString(Data);
					// Append is false, so an existing file is overwritten; WriteLine adds a line
					// terminator, which ReadLine strips when the value is read back.
					StreamWriter wsr = new StreamWriter(filePath,false,Encoding.GetEncoding(PropCom.propCodingSJIS));
					wsr.WriteLine(strLine);
					wsr.Close();
				}
				bRet = true;
			}
			catch( EllerenException me ){
				me.NtOutwithMode();
			}
			catch( Exception e ){
				ellerenExcept.SetParameter( e.Message );
				ellerenExcept.NtErrOutWithDialog();
			}
			finally{
				ellerenExcept.NtLogOut( 1
					,  PropLocalize.propMessage.MsgComTraceout );
			}	

			return bRet;
		}

		/// <summary>
		/// ファイル名を取得
		/// </summary>
		public string GetRegFileName( string wsKey, string wsEntry )
		{
			string strInputData = null;
			// KEY_ROOT の文字列を切り出し、フルファイル名を作る
			if( wsKey == AbComConst.REG_KEY_ROOT ){
				// A key equal to the root puts the entry file directly under GaltenexProductsPath,
				// e.g. entry "Size" gives the products path + "\Size" + the extension.
				strInputData = string.Format(@"{0}\{1}{2}",InitData.Instance.GaltenexProductsPath,wsEntry,PropRegFile.propRegFileExtName);
			}else{
				// wsKey must start with REG_KEY_ROOT and be at least as long; a shorter key makes
				// Substring throw. The remainder after the root becomes the subfolder.
				// Example: the root followed by "\Opt", with entry "Size", gives the products path
				// + "\Opt\Size" + the extension.
				strInputData = string.Format(@"{0}{1}\{2}{3}",InitData.Instance.GaltenexProductsPath,wsKey.Substring(AbComConst.REG_KEY_ROOT.Length),wsEntry,PropRegFile.propRegFileExtName);
			}
			return strInputData;
		}
	}

}
