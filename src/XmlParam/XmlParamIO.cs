/*
 * Saves a parameter's element table to an XML file and loads it back. Each method logs a start and
 * end trace and reports any exception through a EllerenException, shown with a dialog if bDialog
 * is true, instead of throwing it. Both return a RET_XMLPM code that starts as RET_XMLPM_ERROR, so
 * a caught exception leaves that value. A missing file on load gives RET_XMLPM_NOTFILE and reports
 * nothing.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

using RenteLio.ComConst;
using RenteLio.EllerenExcept;
using RenteLio.Properties;

namespace RenteLio.XmlParam
{
	/// <summary>
	/// Saves a parameter's table as an XML file at its propFilePath, the root element named by the
	/// parameter and one child element per key, and loads it back into the table.
	/// </summary>
	public class XmlParamIO
	{
		private string clsName;
		// Webレジストリキー
		private string strRegKey;

		public XmlParamIO(string regKey)
		{
			clsName = Resource.CLASS_NAME_XMLPARAMIO;
			strRegKey = regKey;
		}

		/// <summary>
		/// Webレジストリキーを設定
		/// </summary>
		public void setRegKey(string regKey)
		{
			strRegKey = regKey;
		}

		/// <summary>
		/// パラメータファイルを読み込み、パラメータの表に設定する
		/// </summary>
		/// <param name="xmlParam">パラメータ（ファイルに無い項目は既定値のまま）</param>
		/// <param name="nStatus">[out] 読込結果（戻り値と同じ）</param>
		/// <param name="bDialog">true: 予期しないエラーをダイアログでも表示する</param>
		/// <returns>RET_XMLPM_SUCCESS, ファイルが無い場合 RET_XMLPM_NOTFILE, 異常時 RET_XMLPM_ERROR</returns>
		public int LoadXmlParam(ref AbXmlParam xmlParam, ref int nStatus, bool bDialog)
		{
			int nRet = AbComConst.RET_XMLPM_ERROR;
			FileStream fs = null;
			EllerenException EllerenEx = new EllerenException(clsName + Resource.FUNC_LOAD_XMLPARAM);
			try
			{
				EllerenEx.NtLogOut(EllerenException.LOG_KIND_TRC, Resource.TRC_START);

				if (File.Exists(xmlParam.propFilePath) == false)
				{
					nRet = AbComConst.RET_XMLPM_NOTFILE;
				}
				else
				{
					XmlDocument doc = new XmlDocument();
					fs = new FileStream(xmlParam.propFilePath, FileMode.Open, FileAccess.Read);
					// Malformed XML makes Load throw before the loop below, so the table is left
					// untouched and the result stays RET_XMLPM_ERROR.
					doc.Load(fs);

					// ルート要素の子要素ごとに、要素名をキーとして値を設定する
					foreach (XmlNode node in doc.DocumentElement.SelectNodes("*"))
					{
						// Only direct children of the root are read, and the root's name is not
						// checked. Nested markup is flattened to its text, so <A>1<B>2</B></A>
						// gives A the value "12". If a name repeats, the last value wins.
						xmlParam.propElementData[node.Name] = node.InnerText;
					}
					nRet = AbComConst.RET_XMLPM_SUCCESS;
				}
			}
			catch (Exception e)
			{
				EllerenEx.SetParameter(EllerenException.OUT_MODE_ERROUT, e.Message);
				if (bDialog) EllerenEx.NtErrOutWithDialog(); else EllerenEx.NtOutwithMode();
			}
			finally
			{
				if (fs != null) fs.Close();
				EllerenEx.NtLogOut(EllerenException.LOG_KIND_TRC, Resource.TRC_END);
			}

			nStatus = nRet;
			return nRet;
		}

		/// <summary>
		/// パラメータの表をパラメータファイルに書き込む
		/// </summary>
		/// <param name="xmlParam">パラメータ</param>
		/// <param name="bDialog">true: 予期しないエラーをダイアログでも表示する</param>
		/// <returns>RET_XMLPM_SUCCESS, 異常時 RET_XMLPM_ERROR</returns>
		public int SaveXmlParam(AbXmlParam xmlParam, bool bDialog)
		{
			int nRet = AbComConst.RET_XMLPM_ERROR;
			XmlTextWriter writer = null;
			EllerenException EllerenEx = new EllerenException(clsName + Resource.FUNC_SAVE_XMLPARAM);
			try
			{
				EllerenEx.NtLogOut(EllerenException.LOG_KIND_TRC, Resource.TRC_START);

				XmlDocument doc = new XmlDocument();
				XmlElement root = doc.CreateElement(xmlParam._strRootElm);
				doc.AppendChild(root);
				foreach (DictionaryEntry entry in xmlParam.propElementData)
				{
					// Each key must be a string that is a valid XML name. Otherwise the cast or
					// CreateElement throws before the writer exists, and no file is written.
					XmlElement node = doc.CreateElement((string)entry.Key);
					// Convert.ToString gives an empty string for null, so such an entry is saved
					// empty and loads back as "".
					node.InnerText = Convert.ToString(entry.Value);
					root.AppendChild(node);
				}

				// An unknown encoding name makes GetEncoding throw before the file is created.
				string encoding = (xmlParam.strEncoding != null) ? xmlParam.strEncoding : Resource.XMLPARAM_ENCODING;
				// The XmlTextWriter constructor creates the file or overwrites an existing one,
				// and WriteStartDocument writes the XML declaration.
				writer = new XmlTextWriter(xmlParam.propFilePath, Encoding.GetEncoding(encoding));
				writer.WriteStartDocument();
				doc.WriteTo(writer);

				nRet = AbComConst.RET_XMLPM_SUCCESS;
			}
			catch (Exception e)
			{
				EllerenEx.SetParameter(EllerenException.OUT_MODE_ERROUT, e.Message);
				if (bDialog) EllerenEx.NtErrOutWithDialog(); else EllerenEx.NtOutwithMode();
			}
			finally
			{
				// Closing flushes the output and releases the file, and it also runs after a
				// failure.
				if (writer != null) writer.Close();
				EllerenEx.NtLogOut(EllerenException.LOG_KIND_TRC, Resource.TRC_END);
			}

			return nRet;
		}
	}
}
