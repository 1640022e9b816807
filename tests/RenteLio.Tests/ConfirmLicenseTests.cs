/*
 * Tests ConfirmLicense using the shared licence mode and serial key. The finally block restores
 * both so later tests see what the fixture left.
 */
using RenteLio.Code;
using RenteLio.ComConst;
using RenteLio.Initialize;
using RenteLio.License.Confirm;
using RenteLio.Properties;
using Xunit;

namespace RenteLio.Tests
{
    [Collection("App")]
    public class ConfirmLicenseTests
    {
        [Fact]
        public void LicenceIsCheckedOnlyInTheConfirmMode()
        {
            ConfirmLicense confirm = new ConfirmLicense();
            string serial = PropCopyCat.Instance.propSerialKey, code;
            try
            {
                // With no mode set, IsLicense passes without any check.
                InitData.Instance.ModeElleren = null;
                Assert.True(confirm.IsLicense());

                InitData.Instance.ModeElleren = AbComConst.MODE_CONFIRMLICENSE;
                Assert.False(confirm.IsLicense());
                Assert.Equal(AbComConst.LICENSE_STATUS_NONE, confirm.CheckLicenseApp());

                // A properly encrypted but unknown serial changes the status from NONE to ERR, and
                // the licence still fails.
                Assert.True(CodeCtrl.CodeString(true, AbComConst.CODE_FLG3_PARAM, "SERIAL-0001", out code));
                PropCopyCat.Instance.propSerialKey = code;
                Assert.Equal(AbComConst.LICENSE_STATUS_ERR, confirm.CheckLicenseApp());
                Assert.False(confirm.IsLicense());
            }
            finally
            {
                InitData.Instance.ModeElleren = null;
                PropCopyCat.Instance.propSerialKey = serial;
            }
        }
    }
}
