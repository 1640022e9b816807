using System;
using System.Windows.Forms;

using RenteLio.Initialize;

namespace RenteLio.EllerenExcept
{
	/// <summary>
	/// ログ出力レベル（数値が小さいほど重要）
	/// </summary>
	public enum LogOutLevel
	{
		DEBUG = 3
	}

	/// <summary>
	/// Library exception that also writes the log and the error dialogs. It writes through the
	/// started application (InitData.LogOutInstance); before an application has started it writes
	/// nothing.
	/// </summary>
	public class EllerenException : Exception
	{
		#region 定数
		// エラーログのみ出力する（他のモードはエラーダイアログも表示する）
		public static int OUT_MODE_ERROUT = 0;
		// トレースログのレベル
		public static int LOG_KIND_TRC = 2;
		#endregion

		#region フィールド
		private string strModuleName;
		private int iOutMode;
		private string strParameter;
		#endregion

		#region コンストラクタ
		public EllerenException( string moduleName )
		{
			this.strModuleName = moduleName;
			this.iOutMode = OUT_MODE_ERROUT;
		}
		#endregion

		#region メソッド
		/// <summary>
		/// 出力モードとエラー内容を設定する
		/// </summary>
		public void SetParameter( int outMode, string parameter )
		{
			this.iOutMode = outMode;
			this.strParameter = parameter;
		}

		/// <summary>
		/// エラー内容を設定する
		/// </summary>
		public void SetParameter( string parameter )
		{
			this.strParameter = parameter;
		}

		/// <summary>
		/// ログ出力
		/// </summary>
		public void NtLogOut( int logLevel, string message )
		{
			AbAppInitialize app = InitData.Instance.LogOutInstance;
			if( app != null )
			{
				app.NtLogOut( logLevel, message, this.strModuleName );
			}
		}

		/// <summary>
		/// 設定されたモードでエラーを出力する
		/// </summary>
		public void NtOutwithMode()
		{
			AbAppInitialize app = InitData.Instance.LogOutInstance;
			if( app == null )
			{
				return;
			}
			if( this.iOutMode == OUT_MODE_ERROUT )
			{
				app.NtErrOut( this.strParameter, this.strModuleName );
			}
			else
			{
				this.NtErrOutWithDialog();
			}
		}

		/// <summary>
		/// エラーログとエラーダイアログを出力する
		/// </summary>
		public void NtErrOutWithDialog()
		{
			AbAppInitialize app = InitData.Instance.LogOutInstance;
			if( app != null )
			{
				app.NtErrOutWithDialog( this.strParameter, this.strModuleName, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1 );
			}
		}

		/// <summary>
		/// エラーログと警告ダイアログを出力する
		/// </summary>
		public void NtWarnOutWithDialog()
		{
			AbAppInitialize app = InitData.Instance.LogOutInstance;
			if( app != null )
			{
				app.NtWarnOutWithDialog( this.strParameter, this.strModuleName, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1 );
			}
		}
		#endregion
	}
}
