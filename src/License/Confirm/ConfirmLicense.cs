using System.Windows.Forms;
using RenteLio.ComConst;
using RenteLio.Initialize;
using RenteLio.EllerenExcept;
using RenteLio.NtComDll;

namespace RenteLio.License.Confirm
{
	/// <summary>
	/// ConfirmLicense の概要の説明です。
	/// </summary>
	public partial class ConfirmLicense
	{
		private string clsName;

		/// <summary>
		/// コンストレクタ
		/// </summary>
		public ConfirmLicense()
		{
			clsName = Properties.Resource.CLASS_NAME_CONFIRMLICENSE;
		}

		/// <summary>
		/// ライセンスの取得可否を判断します
		/// </summary>
		/// <returns></returns>
		public bool IsLicense()
		{
			bool resultOK = false;

			// 有効か判断する
			if (IsUseJudgment() == true)
			{
				// ライセンスの確認を行う
				resultOK = CheckLicense();
			}
			else
			{
				// 無条件にOK
				resultOK = true;
			}

			return resultOK;
		}

		/// <summary>
		/// ライセンスの取得可否を判断します
		/// </summary>
		/// <returns></returns>
		public int CheckLicenseApp()
		{
			return CheckLicenseAppInit();
		}
	
		/// <summary>
		/// 無償版の判断を行う
		/// </summary>
		/// <returns></returns>
		private bool IsUseJudgment()
		{
			bool resultOK = false;

			// ノードのセット
			if (InitData.Instance.ModeElleren != null)
			{
				// 確認する指定の場合のみ有効
				if (string.Compare(InitData.Instance.ModeElleren, ComConst.AbComConst.MODE_CONFIRMLICENSE) == 0)
				{
					resultOK = true;
				}
			}

			return resultOK;
		}
	}
}
