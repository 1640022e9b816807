/*
 * Reads licence and printer values through native calls and a small text file into shared
 * singleton properties. Each native lookup gets a key pair for its own kind from CreateKey and
 * output buffers from NewBuffers, then passes them to NtComDllCtrl. On any status other than
 * NT_SUCCESS it throws the exception built by Error before any property changes. The serial key
 * and locale ID are stored encrypted in PropCopyCat. SavePropCopyCat writes them under the
 * PropResourceDef names to the file given by BaseFilePath, and SetupPropCopyCat reads that same
 * file back.
 */
using System;
using System.IO;
using System.Text;

using RenteLio.Code;
using RenteLio.ComConst;
using RenteLio.EllerenExcept;
using RenteLio.Initialize;
using RenteLio.NtComDll;

namespace RenteLio.Properties
{
	/// <summary>
	/// Fills the resource properties at start-up: the licence values of PropCopyCat from the
	/// install-time information (WinInfo) and from the resource file, and the RLP's printer and
	/// cutter information. A failure is thrown as a EllerenException for the caller to report.
	/// </summary>
	public class PropResourceIO
	{
		private string clsName;

		public PropResourceIO()
		{
			clsName = Resource.CLASS_NAME_PROP_RESOURCE_IO;
		}

		//==============================================================================
		// WinInfo（インストール時の情報）があるか
		//		OUT: bool	ある:true
		//==============================================================================
		public bool CheckWinInfo()
		{
			int key1, key2;
			CreateKey( AbComConst.NT_SEC_KEY_CREATE_WIN, out key1, out key2 );
			return ( NtComDllCtrl.IsWinInfo( key1, key2 ) == AbComConst.NT_SUCCESS );
		}

		//==============================================================================
		// WinInfoのシリアルキーとロケールIDを暗号化してPropCopyCatに設定する
		//==============================================================================
		public void SetupPropCopyCatinWinIni()
		{
			int key1, key2;
			// 動作状態, 待機時間, 製品番号, RIPバージョン, 日付, シリアル, PC, 解除, 言語, 最終実施, フォーマット
			StringBuilder[] v = NewBuffers( 11 );
			CreateKey( AbComConst.NT_SEC_KEY_CREATE_WIN, out key1, out key2 );

			// The buffers are filled in the order named in the comment above; only v[5], the
			// serial, and v[8], the language, are kept.
			if( NtComDllCtrl.GetWinInfo( key1, key2, v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9], v[10] )
				!= AbComConst.NT_SUCCESS )
			{
				throw Error( Resource.FUNC_SETUP_WININFO, Resource.MSG_NO_WININFO );
			}
			// Encrypt turns an empty field into null, so an install without a serial leaves
			// propSerialKey null rather than empty.
			PropCopyCat.Instance.propSerialKey = Encrypt( v[5].ToString() );
			PropCopyCat.Instance.propLocaleID = Encrypt( v[8].ToString() );
		}

		//==============================================================================
		// PropCopyCatをリソースファイルに書き込む（PropResourceDefの項目名=値）
		//==============================================================================
		public void SavePropCopyCat()
		{
			// Passing false overwrites any earlier file, so only the two current values remain.
			// Encoding.UTF8 writes a byte order mark, which File.ReadAllLines in SetupPropCopyCat
			// detects and drops, so the mark does not become part of the first name.
			StreamWriter sw = new StreamWriter( BaseFilePath(), false, Encoding.UTF8 );
			try
			{
				// A null value concatenates as nothing, so the line is just the name and the
				// separator, and SetupPropCopyCat reads it back as an empty string, not null.
				sw.WriteLine( PropResourceDef.Instance.propSerialKey + Resource.EQUAL_STRING + PropCopyCat.Instance.propSerialKey );
				sw.WriteLine( PropResourceDef.Instance.propLocaleID + Resource.EQUAL_STRING + PropCopyCat.Instance.propLocaleID );
			}
			finally
			{
				sw.Close();
			}
		}

		//==============================================================================
		// リソースファイルからPropCopyCatを設定する（ファイルが無ければ何もしない）
		//==============================================================================
		public void SetupPropCopyCat()
		{
			string[] delim = { Resource.EQUAL_STRING };
			string path = BaseFilePath();

			// With no file, the properties keep whatever they already hold, for example the values
			// set by SetupPropCopyCatinWinIni.
			if( File.Exists( path ) == false )
			{
				return;
			}
			foreach( string line in File.ReadAllLines( path, Encoding.UTF8 ) )
			{
				// 値（Base64）にも区切り文字が含まれるため、最初の区切りで分ける
				string[] item = line.Split( delim, 2, StringSplitOptions.None );
				// A line without the separator, such as a blank one, is skipped. A name that
				// matches neither key is ignored, and if a name appears twice the last line wins.
				if( item.Length < 2 )
				{
					continue;
				}
				if( item[0] == PropResourceDef.Instance.propSerialKey )
				{
					PropCopyCat.Instance.propSerialKey = item[1];
				}
				else if( item[0] == PropResourceDef.Instance.propLocaleID )
				{
					PropCopyCat.Instance.propLocaleID = item[1];
				}
			}
		}

		//==============================================================================
		// RLPのPrnInfoからフォーマットバージョンを設定する
		//		IN : regRLP	RLPのレジストリキー
		//==============================================================================
		public void SetupPropRipPrn( string regRLP )
		{
			int key1, key2;
			// 製品番号, RIPバージョン, 日付, シリアル, PC, 解除, 言語, フォーマット
			StringBuilder[] v = NewBuffers( 8 );
			CreateKey( AbComConst.NT_SEC_KEY_CREATE_PRN, out key1, out key2 );

			if( NtComDllCtrl.GetPrnInfo( key1, key2, regRLP, v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7] )
				!= AbComConst.NT_SUCCESS )
			{
				throw Error( Resource.FUNC_SETUP_RIPPRN, Resource.MSG_NO_PRNINFO );
			}
			PropRipPrn.Instance.aprFormatVersion = v[7].ToString();
		}

		//==============================================================================
		// RLPのCutInfoから取消キーとフォーマットバージョンを設定する
		//		IN : regRLP	RLPのレジストリキー
		//==============================================================================
		public void SetupPropRipCut( string regRLP )
		{
			int key1, key2;
			// 解除, フォーマット
			StringBuilder[] v = NewBuffers( 2 );
			CreateKey( AbComConst.NT_SEC_KEY_CREATE_CUT, out key1, out key2 );

			if( NtComDllCtrl.GetCutInfo( key1, key2, regRLP, v[0], v[1] ) != AbComConst.NT_SUCCESS )
			{
				throw Error( Resource.FUNC_SETUP_RIPCUT, Resource.MSG_NO_CUTINFO );
			}
			// Both fields are set only after the status check, so on failure PropRipCut keeps its
			// earlier values.
			PropRipCut.Instance.propCancelKey = v[0].ToString();
			PropRipCut.Instance.propFormatVersion = v[1].ToString();
		}

		// ネイティブ側の鍵番号（CodeCtrl.CodeStringと同じ作り方）
		private static void CreateKey( int procID, out int key1, out int key2 )
		{
			// CreateCodeNumber turns the fixed start values into the pair for procID; for a kind
			// it does not know, it gives 0 and 0.
			key1 = AbComConst.NT_SEC_KEY_CODE_A;
			key2 = AbComConst.NT_SEC_KEY_CODE_B;
			CodeCtrl.CreateCodeNumber( procID, ref key1, ref key2 );
		}

		// ネイティブ側の出力バッファ
		private static StringBuilder[] NewBuffers( int count )
		{
			// The count must match the buffer arguments of the native call: 11 for GetWinInfo, 8
			// for GetPrnInfo and 2 for GetCutInfo. Each buffer starts with capacity RES_MAX_SIZE.
			StringBuilder[] buffers = new StringBuilder[count];
			for( int i = 0; i < count; i++ )
			{
				buffers[i] = new StringBuilder( AbComConst.RES_MAX_SIZE );
			}
			return buffers;
		}

		// 空でない値をパラメータ暗号化する（空はnull）
		private static string Encrypt( string value )
		{
			string code = null;
			// Empty input is never passed to CodeString and gives null.
			if( value.Length != 0 )
			{
				CodeCtrl.CodeString( true, AbComConst.CODE_FLG3_PARAM, value, out code );
			}
			return code;
		}

		private static string BaseFilePath()
		{
			// The products folder from InitData fills the format item of PROP_BASE_FILE, so saving
			// and loading use the same file.
			return String.Format( Resource.PROP_BASE_FILE, InitData.Instance.GaltenexProductsPath );
		}

		private EllerenException Error( string funcName, string message )
		{
			// The exception's name joins the class name and the function name, and the message is
			// set for ERROUT output. The exception is returned rather than thrown, so each caller
			// writes throw Error(...).
			EllerenException pEx = new EllerenException( clsName + funcName );
			pEx.SetParameter( EllerenException.OUT_MODE_ERROUT, message );
			return pEx;
		}
	}
}
