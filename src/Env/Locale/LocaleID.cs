/*
 * Works out which locale ID to use for each of four categories (license, program, profile,
 * firmware). It compares the OS installed UI culture with lists of supported IDs read from a text
 * file under an install directory found in the registry. The one shared instance from getInstance
 * loads lazily: the first call to GetRocaleIDList, propGetRocaleid or propGetRocaleLangid runs
 * ReadLocaleIds, which reads the culture and then the file. ConvertRocaleID then picks an ID from
 * the chosen list. Failures are logged or shown through EllerenException and not thrown to
 * callers, so results can be null or fall back to a default entry.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using RenteLio.ComConst;
using RenteLio.EllerenExcept;
using RenteLio.NtComDll;
using RenteLio.Properties;


namespace RenteLio.Env.Locale
{
	/// <summary>
	/// 言語ID取得クラス
	/// </summary>
	public class LocaleID
	{
		/// <summary>言語ID一覧</summary>
		public enum programList { License = 0, Program,Profile,firmware };

		/// <summary>
		/// Single shared instance, created by getInstance on first access and reused afterwards.
		/// </summary>
		private static LocaleID @this;
		#region メンバ変数

		/// <summary>
		/// Prefix for log and error context names; each method appends its own method-name resource
		/// to it.
		/// </summary>
		private string strClassName;

		/// <summary>
		/// Full OS UI culture name, such as ja-JP; null until GetLocaleId succeeds, which is what
		/// propGetRocaleid tests to trigger loading.
		/// </summary>
		private string strLocaleId;
		/// <summary>
		/// Two-letter ISO language of the same culture, such as ja for ja-JP; also null until
		/// loaded.
		/// </summary>
		private string strLangId;

		/// <summary>
		/// Supported IDs per category, in file order; null until ReadLocaleIds creates them, which
		/// is what GetRocaleIDList checks.
		/// </summary>
		private ArrayList arlLicenceLocaleIDs;
		private ArrayList arlProgramLocaleIDs;
		private ArrayList arlProfileLocaleIDs;
        private ArrayList arlFirmwareLocaleIDs;

		/// <summary>
		/// Default entry put into every list when the file can't be read fully.
		/// </summary>
		private string strLocaleIdFileName;

		/// <summary>
		/// Registry key whose install directory locates the file; while null, readLocaleId fills in
		/// REG_KEY_ROOT plus REG_KEY_DEF_WEB.
		/// </summary>
		private string strWebRagistryKey;

		#endregion メンバ変数

		private LocaleID()
		{
			strClassName = Resource.LOCALEID_CLASSNAME;

			strLocaleId = null;
			strLangId = null;
			strLocaleIdFileName = Resource.LOCALEID_LOCALEIDS;
		}

		/// <summary>
		/// 言語IDSの読み込み・取得
		/// </summary>
		private void ReadLocaleIds()
		{
			EllerenException objUev = new EllerenException(strClassName + Resource.LOCALEID_GETINFO_METHODNAME);
			try
			{
				objUev.NtLogOut(1, Resource.LOCALEID_METHOD_START);
				// The lists are created before the culture and the file are read, so a failed read
				// leaves empty lists rather than null ones; each call discards any earlier
				// entries.
				arlLicenceLocaleIDs = new ArrayList();
				arlLicenceLocaleIDs.Clear();
				arlProgramLocaleIDs = new ArrayList();
				arlProgramLocaleIDs.Clear();
				arlProfileLocaleIDs = new ArrayList();
				arlProfileLocaleIDs.Clear();
                arlFirmwareLocaleIDs = new ArrayList();
                arlFirmwareLocaleIDs.Clear();

				GetLocaleId();//言語ID未設定で言語IDリストを設定しようとすると、インストール時にエラーが起こるため

				// On failure each list gets the default entry after whatever was read before the
				// failure, so ConvertRocaleID still has at least one entry to choose.
				if (readLocaleId() == false)
				{
					arlLicenceLocaleIDs.Add(strLocaleIdFileName);
					arlProgramLocaleIDs.Add(strLocaleIdFileName);
					arlProfileLocaleIDs.Add(strLocaleIdFileName);
                    arlFirmwareLocaleIDs.Add(strLocaleIdFileName);
				}
			}
			catch (EllerenException objEllerenEx)
			{
				// Errors are reported here and not rethrown; the caller sees the lists as they
				// were left.
				objEllerenEx.NtOutwithMode();
			}
			catch (Exception ex)
			{
				objUev.SetParameter(ex.Message);
				objUev.NtErrOutWithDialog();
			}
			finally
			{
				objUev.NtLogOut(1, Resource.LOCALEID_METHOD_END);
			}
		}

		/// <summary>
		/// OSの極在地域設定を取得
		/// </summary>
		private void GetLocaleId()
		{
			EllerenException objUev = new EllerenException(strClassName + Resource.LOCALEID_GETLOCALE_METHODNAME);
			try
			{
				objUev.NtLogOut(1, Resource.LOCALEID_METHOD_START);

				// InstalledUICulture is the UI culture of the installed OS, not the current user's
				// or thread's culture.
				CultureInfo objCI = CultureInfo.InstalledUICulture;
				strLocaleId = objCI.Name;
				strLangId = objCI.TwoLetterISOLanguageName;
			}
			catch (EllerenException objEllerenEx)
			{
				objEllerenEx.NtOutwithMode();
			}
			catch (Exception ex)
			{
				objUev.SetParameter(ex.Message);
				objUev.NtErrOutWithDialog();
			}
			finally
			{
				objUev.NtLogOut(1, Resource.LOCALEID_METHOD_END);
			}
		}

		/// <summary>
		/// 言語IDファイルを読み込み、リストに設定
		/// </summary>
		/// <returns>true=成功、false=失敗</returns>
		private bool readLocaleId()
		{
			// Set to true only once the whole file has been read without an exception; every
			// failure path leaves it false.
			bool ret = false;//戻り値
			string strLine = null;
			string strLocaleIdDir = null;
			string strLocaleFilePath = null;
			string[] strCategorySeparator = { Resource.LOCALEID_READLOCALEID_FIELD1 };
			string[] strIdSeparator = { Resource.LOCALEID_READLOCALEID_FIELD2 };
			string tmp = null;

			EllerenException objUev = new EllerenException(strClassName + Resource.LOCALEID_READLOCALEID_METHODNAME);
			try
			{
				objUev.NtLogOut(1, Resource.LOCALEID_METHOD_START);
                // The default web key is used only while no key was set through propRegKey, and it
                // is then kept for later loads.
                if (strWebRagistryKey == null)
                {
                    strWebRagistryKey = AbComConst.REG_KEY_ROOT + AbComConst.REG_KEY_DEF_WEB;
                }
                StringBuilder szInstallDir = new StringBuilder(AbComConst.REG_MAX_KEY_SIZE);
                // Reads the install directory value under the REG_LOCAL_MACHINE root into
                // szInstallDir; any result other than NT_SUCCESS is reported and the read ends
                // with false.
                if (NtComDllCtrl.GetSzEntry(AbComConst.REG_LOCAL_MACHINE, strWebRagistryKey, AbComConst.REG_KEY_INSTALLDIR, szInstallDir) != AbComConst.NT_SUCCESS)
                {
                    objUev.SetParameter(EllerenException.OUT_MODE_ERROUT, Resource.LOCALEID_READLOCALEID_NOTREGREAD + strWebRagistryKey + Resource.RETURN_READ_ERROR);
					// Thrown from the outer try, so the outer EllerenException catch reports it
					// and the file is never opened.
					throw objUev;
				}
                // The path is built by plain concatenation of install directory, MAPI_DATA_PATH
                // and LOCALEIDSFILE, so any separators must already be in those strings.
                strLocaleIdDir = szInstallDir.ToString() + Resource.MAPI_DATA_PATH;
				strLocaleFilePath = strLocaleIdDir + Resource.LOCALEID_LOCALEIDSFILE;

				// The reader is opened only after the File.Exists check, so a missing file takes
				// the not-found branch below and still returns false.
				StreamReader objStr = null;
				try
				{
					if (File.Exists(strLocaleFilePath))
					{
						objStr = new StreamReader(strLocaleFilePath, Encoding.UTF8);
                        // Each line holds a category code and a list of IDs separated by FIELD1;
                        // only lines starting with the comment code or exactly empty are skipped,
                        // so whitespace-only lines still go on to the split.
                        while ((strLine = objStr.ReadLine()) != null)
						{
							//"//"のときは行スキップ
							if (!strLine.StartsWith(Resource.LOCALEID_COMMENT_CODE))
							{
								//"//"以外で空行があった場合行スキップ
								if (strLine != "")
								{
									// Splits at the first FIELD1 separator only, so the value part
									// may itself contain that separator and may be empty; a line
									// with no separator yields one field and is ignored unless it
									// equals a category code.
									string[] strLocalIdField = strLine.Split(strCategorySeparator, 2, StringSplitOptions.None);
									//分けたものから"License:"を搭載したもので判定
									if (strLocalIdField[0] == Resource.LOCALEID_READLOCALEID_LICENSE_CODE)
									{
										// RemoveEmptyEntries drops gaps from doubled, leading or
										// trailing FIELD2 separators; for example, a, b and c with
										// an extra separator between b and c adds a, b, c. IDs are
										// appended, so repeated category lines add up and
										// duplicates are kept.
										string[] strLocalID = strLocalIdField[1].Split(strIdSeparator, StringSplitOptions.RemoveEmptyEntries);
										for (int i = 0; i < strLocalID.Length; i ++)
										{
											arlLicenceLocaleIDs.Add(strLocalID[i]);
										}
									}
										//分けたものから"Program:"を搭載したもので判定
									else if (strLocalIdField[0] == Resource.LOCALEID_READLOCALEID_PROGRAM_CODE)
									{
										string[] strLocalID = strLocalIdField[1].Split(strIdSeparator, StringSplitOptions.RemoveEmptyEntries);
										for (int i = 0; i < strLocalID.Length; i++)
										{
											arlProgramLocaleIDs.Add(strLocalID[i]);
										}
									}
										//分けたものから"Profile:"を搭載したもので判定
									else if (strLocalIdField[0] == Resource.LOCALEID_READLOCALEID_PROFILE_CODE)
									{
										string[] strLocalID = strLocalIdField[1].Split(strIdSeparator, StringSplitOptions.RemoveEmptyEntries);
										for (int i = 0; i < strLocalID.Length; i++)
										{
											arlProfileLocaleIDs.Add(strLocalID[i]);
										}
									}
										//分けたものから"firmware:"を搭載したもので判定
									else if (strLocalIdField[0] == Resource.LOCALEID_READLOCALEID_FIRMWARE_CODE)
									{
										// Codes are compared with exact ordinal equality, so case
										// and surrounding spaces must match; lines with any other
										// code add nothing.
										string[] strLocalID = strLocalIdField[1].Split(strIdSeparator, StringSplitOptions.RemoveEmptyEntries);
										for (int i = 0; i < strLocalID.Length; i++)
										{
											arlFirmwareLocaleIDs.Add(strLocalID[i]);
										}
									}
								}
							}
						}
					}
					else
					{
						tmp = Resource.LOCALEID_READLOCALEID_NOTFILEREAD +
									strLocaleFilePath + Resource.RETURN_READ_ERROR;
						objUev.SetParameter(EllerenException.OUT_MODE_ERROUT, tmp);
						// Caught by the inner EllerenException catch below, which reports it; ret
						// stays false, so ReadLocaleIds adds the default entry.
						throw objUev;
					}
					ret = true;
				}
				catch (EllerenException objEllerenEx)
				{
					objEllerenEx.NtOutwithMode();
				}
				catch (Exception ex)
				{
					objUev.SetParameter(ex.Message);
					objUev.NtErrOutWithDialog();
				}
				finally
				{
					// Closes the reader on every path, including an error part way through the
					// file.
					if (objStr != null) objStr.Close();
				}
			}
			catch (EllerenException objEllerenEx)
			{
				objEllerenEx.NtOutwithMode();
			}
			catch (Exception ex)
			{
				objUev.SetParameter(ex.Message);
				objUev.NtErrOutWithDialog();
			}
			finally
			{
				objUev.NtLogOut(1, Resource.LOCALEID_METHOD_END);
			}
			return ret;
		}

		/// <summary>
		/// 言語IDリスト取得
		/// </summary>
		/// <param name="info">programList</param>
		/// <returns>配列</returns>
		public ArrayList GetRocaleIDList(programList info)
		{
			// Loads on first use; once ReadLocaleIds has created all four lists, later calls
			// return them without reading again.
			if (this.arlLicenceLocaleIDs == null || this.arlProgramLocaleIDs == null
				|| this.arlProfileLocaleIDs == null || this.arlFirmwareLocaleIDs == null)
			{
				ReadLocaleIds();
			}
			// Returns the stored list itself, not a copy, so changes made by a caller are seen by
			// every later caller and by ConvertRocaleID.
			if (info == programList.License) return this.arlLicenceLocaleIDs;
			if (info == programList.Program) return this.arlProgramLocaleIDs;
			if (info == programList.Profile) return this.arlProfileLocaleIDs;
            if (info == programList.firmware) return this.arlFirmwareLocaleIDs;
			// Reached only for a value outside the four enum members, such as a cast integer.
			return null;
		}

		/// <summary>
		/// 言語ID決定
		/// </summary>
		/// <param name="info">programList</param>
		/// <returns>文字列</returns>
		public string ConvertRocaleID(programList info)
		{
			ArrayList arl;
			string str = null;
			EllerenException objUev = new EllerenException(strClassName + Resource.LOCALEID_CONVERTROCALEID_METHODNAME);
			try
			{
				objUev.NtLogOut(1, Resource.LOCALEID_METHOD_START);

				arl = GetRocaleIDList(info);

				// An empty list means the file was read but had no IDs for this category; this is
				// reported and str stays null.
				if (arl.Count == 0)
				{
					objUev.SetParameter(EllerenException.OUT_MODE_ERROUT, Resource.LOCALEID_GETLOCALEID_LIST_ERROR);
					throw objUev;
				}

				// Prefers the full culture name, then the two-letter language, then the first
				// entry. With a list of en and ja and an OS culture of ja-JP, ja-JP isn't listed
				// but ja is, so ja is returned; with fr-FR neither matches and en is returned.
				if (arl.Contains(this.propGetRocaleid))
				{
					str = this.propGetRocaleid;
				}
				else if (arl.Contains(this.propGetRocaleLangid))
				{
					str = this.propGetRocaleLangid;
				}
				else
				{
					str = (string)arl[0];
				}
			}
			catch (EllerenException objEllerenEx)
			{
				objEllerenEx.NtOutwithMode();
			}
			catch (Exception ex)
			{
				objUev.SetParameter(ex.Message);
				objUev.NtErrOutWithDialog();
			}
			finally
			{
				objUev.NtLogOut(1, Resource.LOCALEID_METHOD_END);
			}

			// Null whenever an error occurred, including an empty list.
			return str;
		}

		#region Webレジストリキーを外部から設定する
		/// <summary>
		/// Webレジストリキーを設定
		/// </summary>
		public string propRegKey
		{
			set
			{
				// Read only by readLocaleId, so setting it after the lists are loaded does not
				// reload them.
				this.strWebRagistryKey = value;
			}
		}
		#endregion

		#region 言語IDの取得
		/// <summary>
		/// 現在の言語IDを取得
		/// </summary>
		public string propGetRocaleid
		{
			get
			{
				// strLocaleId starts as null, so the first read loads the OS culture and the lists.
				if (this.strLocaleId == null)
				{
					// If GetLocaleId fails the field stays null, so each later read retries the
					// whole load and rebuilds the lists.
					ReadLocaleIds();
				}
				return strLocaleId;
			}
		}
		/// <summary>
		/// 現在の言語コードを取得
		/// </summary>
		public string propGetRocaleLangid
		{
			get
			{
				// Same as above: strLangId starts as null until ReadLocaleIds runs.
				if (this.strLangId == null)
				{
					ReadLocaleIds();
				}
				return strLangId;
			}
		}
		#endregion
		#region インスタンス取得[getInstance]
		/// <summary>
		/// インスタンスの取得
		/// </summary>
		public static LocaleID getInstance
		{
			get
			{
				if (LocaleID.@this == null)
				{
					LocaleID.@this = new LocaleID();
				}
				return LocaleID.@this;
			}
		}
		#endregion
	}
}
