/*
 * Turns the stored, encrypted serial key into a licence status: an empty key gives
 * LICENSE_STATUS_NONE, a key that decrypts and then passes NtComDllCtrl.CheckSerialkey gives
 * LICENSE_STATUS_OK, and every other outcome gives LICENSE_STATUS_ERR. CheckLicense reduces this
 * status to true for OK alone.
 */
using System;
using RenteLio.Code;
using RenteLio.ComConst;
using RenteLio.EllerenExcept;
using RenteLio.NtComDll;
using RenteLio.Properties;

namespace RenteLio.License.Confirm
{
	/// <summary>
	/// ライセンス状態の判断
	/// </summary>
	public partial class ConfirmLicense
	{
		/// <summary>
		/// ライセンスを受けているか判断します
		/// </summary>
		/// <returns>ライセンスを受けている場合true</returns>
		private bool CheckLicense()
		{
			return (CheckLicenseAppInit() == AbComConst.LICENSE_STATUS_OK);
		}

		/// <summary>
		/// PropCopyCatのライセンス情報からライセンスの状態を判断します
		/// </summary>
		/// <returns>シリアルキーが無い場合 LICENSE_STATUS_NONE, 認証済み LICENSE_STATUS_OK, それ以外 LICENSE_STATUS_ERR</returns>
		private int CheckLicenseAppInit()
		{
			int status = AbComConst.LICENSE_STATUS_ERR;
			int result = 0;
			string serialKey = null;
			EllerenException EllerenEx = new EllerenException(clsName + Resource.FUNC_CHECK_LICENSE);
			try
			{
				EllerenEx.NtLogOut(EllerenException.LOG_KIND_TRC, Resource.TRC_START);

				if (String.IsNullOrEmpty(PropResource.propCopyCat.propSerialKey))
				{
					status = AbComConst.LICENSE_STATUS_NONE;
				}
				// 復号したシリアルキーをシリアル認証にかける
				else if (CodeCtrl.CodeString(false, AbComConst.CODE_FLG3_PARAM, PropResource.propCopyCat.propSerialKey, out serialKey)
					&& NtComDllCtrl.CheckSerialkey(serialKey, ref result) == AbComConst.NT_SUCCESS)
				{
					// Reached only when CodeString returns true and CheckSerialkey then reports
					// NT_SUCCESS; because of the &&, CheckSerialkey is skipped when decryption
					// fails.
					status = AbComConst.LICENSE_STATUS_OK;
				}
			}
			catch (Exception e)
			{
				// The error reaches the log and a dialog only once an application has started; the
				// status stays LICENSE_STATUS_ERR.
				EllerenEx.SetParameter(e.Message);
				EllerenEx.NtErrOutWithDialog();
			}
			finally
			{
				EllerenEx.NtLogOut(EllerenException.LOG_KIND_TRC, Resource.TRC_END);
			}

			return status;
		}
	}
}
