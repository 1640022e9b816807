/*
 * Loads localized texts from a key-separator-value file into a hashtable, looks them up by key,
 * and reports the installed UI culture. The usual path is getLocalizeFolderPath, which reads a
 * base path from the registry key named by InitData.RegWeb and appends an extension. setLocalizeID
 * then reads that file line by line into the map, and getString returns a text or a fallback
 * string. Until getLang runs, both language properties are empty strings.
 */
using System;
using System.Text;
using System.Collections; // 追加

using System.Globalization;
using System.IO;
using Microsoft.Win32;

using RenteLio.Initialize; // 追加
using RenteLio.Properties;


namespace RenteLio.Localize
{
	public abstract class AbStrLocalizer
	{
#region 抽象メソッド
		/// <summary>
		/// Abstract hook for subclasses; the public getLocalizeFolderPath below reads the registry
		/// and does not call it.
		/// </summary>
		protected abstract string GetLocalizeFolderPath();
#endregion

#region フィールド
		private string lang;
		private string twoLang;
		private Hashtable iniKeyValueMap;
#endregion // フィールド

#region コンストラクタ
		public AbStrLocalizer()
		{
			this.lang = "";
			this.twoLang = "";
			this.iniKeyValueMap = new Hashtable();
			this.iniKeyValueMap.Clear();
		}
#endregion // コンストラクタ

#region メソッド
		//==============================================================================
		public void getLang()
		{
			// InstalledUICulture is the culture of the operating system installation, not the
			// current user's choice. For a Japanese install, Name is "ja-JP" and
			// TwoLetterISOLanguageName is "ja".
			CultureInfo ci = CultureInfo.InstalledUICulture;
			lang = ci.Name;
			twoLang = ci.TwoLetterISOLanguageName;

			return;
		}
		//==============================================================================

		//==============================================================================
		public string getLocalizeFolderPath()
		{
			string localizePath = null;
			string regkey;

			try
			{
				RegistryKey rk;

				regkey = InitData.Instance.RegWeb;
				// If the key is missing, OpenSubKey returns null and GetValue throws. That
				// failure, like a missing value, is caught, and the method returns null.
				rk = Registry.LocalMachine.OpenSubKey(regkey);
				localizePath = (string)rk.GetValue(Resource.LOC_ID_PATH);

				rk.Close();

				if (localizePath == null)
				{
					string errStr;
					errStr = String.Format( Resource.GET_VMETHOD_ERROR
					, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name
					, System.Reflection.MethodBase.GetCurrentMethod().Name
					, Resource.NULL_POINTER_MSG
					);
					throw new Exception( errStr );
				}
				localizePath = localizePath + Resource.LOC_ID_FILE_EXTENSION;
			}
			catch (Exception e)
			{
				// Failures are only written to the console; callers must handle a null result.
				Console.WriteLine( Resource.FUNC_ERROR_FORMAT + e.Message + Resource.REG_LOC_ID );
			}

			return localizePath;
		}
		//==============================================================================

		//==============================================================================
		public bool setLocalizeID(string filePath)
		{
			bool ret = false;
			string[] delim = {Resource.EQUAL_STRING};
			string str = "";
			string iniErrStr = null;
			StreamReader sr = null;
			string[] buffer;

			try
			{
				// UTF8ファイル open
				sr = new StreamReader(filePath, Encoding.UTF8);

				// ini ファイル存在チェック
				if( File.Exists( filePath ) == false )
				{
					string errStr;
					errStr = String.Format( Resource.GET_VMETHOD_ERROR
						, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name
						, System.Reflection.MethodBase.GetCurrentMethod().Name
						, Resource.FILE_EXIST_MSG
						);
					throw new Exception( errStr );
				}

				//1行読み込み
				while ((str = sr.ReadLine()) != null)
				{
					// ヌル文字またはコメント文 は無視
					if (str.StartsWith(Resource.STRING_LOCALIZE_COMENT) == false && str != "")
					{
						// Splits at the first separator only, so values may contain the separator
						// and a key with nothing after it gets an empty text. A line with no
						// separator gives one element, buffer[1] throws, and the whole load returns
						// false.
						buffer = str.Split(delim, 2, StringSplitOptions.None);
						// Hashtable.Add throws on a duplicate key, so the load stops and returns
						// false, with earlier lines kept. The map is never cleared, so loading the
						// same file twice fails at its first key.
						iniKeyValueMap.Add(buffer[0], buffer[1]);
					}
				}

				ret = true;
			}
			catch (Exception ex)
			{
				//Write the message
				iniErrStr = Resource.FUNC_ERROR_FORMAT + ex.Message + Resource.REG_LOC_ID;
				Console.WriteLine(iniErrStr);
			}
			finally
			{
				if (sr != null) sr.Close();
			}

			return ret;
		}
		//==============================================================================

		//==============================================================================
		public string getString(string keyName)
		{
			// A missing key yields NO_KEY_STRING rather than null; an empty text is returned as it
			// is.
			return (iniKeyValueMap[keyName] != null ? (string)iniKeyValueMap[keyName] : Resource.NO_KEY_STRING);
		}
		//==============================================================================
#endregion // メソッド


#region プロパティ
		public string propLang
		{
			get
			{
				return this.lang;
			}
		}

		public string propTwoLang
		{
			get
			{
				return this.twoLang;
			}
		}
#endregion // プロパティ
	}
}
