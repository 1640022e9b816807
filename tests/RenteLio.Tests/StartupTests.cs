/*
 * Checks the app's start-up: what is logged, how a bad argument is reported, which resource
 * properties come from the installer info, and when the resource file is rewritten. Tests that
 * change shared start-up state call AppFixture.Start again at the end.
 */
using System;
using System.IO;
using RenteLio.Code;
using RenteLio.ComConst;
using RenteLio.Initialize;
using RenteLio.Properties;
using Xunit;

namespace RenteLio.Tests
{
    [Collection("App")]
    public class StartupTests
    {
        [Fact]
        public void StartAndFinishAreLogged()
        {
            // LogOf returns the log text written while the action runs. The app is started,
            // finalized and started again, which leaves it started as it was before the test.
            string log = AppFixture.LogOf(() =>
            {
                TestApp app = AppFixture.Start();
                app.FinalizeClientApp();
                AppFixture.Start();
            });

            // Each log line begins with "[" + extern ID + stage + "] ", followed by the message.
            Assert.Contains("[" + Resource.DEFAULT_EXTERN_ID + Resource.INIT_START + "] " + Resource.LOG_CALLED_START, log);
            Assert.Contains("[" + Resource.DEFAULT_EXTERN_ID + Resource.END + "] " + Resource.LOG_CALLED_FINALIZE, log);
        }

        [Fact]
        public void ArgumentWithoutSeparatorGivesTheErrorDialog()
        {
            bool started = true;
            // ARG_REG_WEB is passed alone, without its separator. ArgNativeInitilize returns false
            // and shows exactly one dialog titled GET_ARG_ERROR.
            var titles = AppFixture.CloseDialogs(() => started = new TestApp().ArgNativeInitilize(0, new[] { Resource.ARG_REG_WEB }));

            Assert.False(started);
            Assert.Equal(new[] { Resource.GET_ARG_ERROR }, titles);
        }

        [Fact]
        public void StartupFillsTheResourcePropertiesFromTheInstallerInfo()
        {
            string locale;
            // The locale ID is stored encoded, so it is decoded here before being compared with
            // "en".
            Assert.True(CodeCtrl.CodeString(false, AbComConst.CODE_FLG3_PARAM, PropResource.propCopyCat.propLocaleID, out locale));
            Assert.Equal("en", locale);
            Assert.True(string.IsNullOrEmpty(PropResource.propCopyCat.propSerialKey));
            Assert.Equal("2", PropResource.propRipPrn.aprFormatVersion);
            Assert.Equal("0", PropResource.propRipCut.propCancelKey);
            Assert.Equal("2", PropResource.propRipCut.propFormatVersion);
            Assert.Equal(Resource.INI_LOCALID, PropResource.propResourceDef.propLocaleID);
        }

        [Fact]
        public void ResourceFileIsRewrittenOnlyWhenAWinInfoFileComesWithIt()
        {
            string resFile = string.Format(Resource.PROP_BASE_FILE, AppFixture.Products);
            string infoFile = string.Format(Resource.WIN_INFO_FILE, AppFixture.Products);
            string kept = PropCopyCat.Instance.propLocaleID;
            string other;
            Assert.True(CodeCtrl.CodeString(true, AbComConst.CODE_FLG3_PARAM, "ja", out other));
            try
            {
                // The resource file holds the encoded "ja" locale, and a plain InitilizeClientApp
                // takes that value over.
                File.WriteAllText(resFile, Resource.INI_LOCALID + "=" + other);
                Assert.True(new TestApp().InitilizeClientApp());
                Assert.Equal(other, PropCopyCat.Instance.propLocaleID);

                // Once a WinInfo file is present, start-up resets the locale to the value kept
                // before the test and deletes the WinInfo file.
                File.WriteAllText(infoFile, "");
                Assert.True(new TestApp().InitilizeClientApp());
                Assert.Equal(kept, PropCopyCat.Instance.propLocaleID);
                Assert.False(File.Exists(infoFile));
            }
            finally
            {
                // The resource file is removed and the app restarted, so the locale of later tests
                // does not come from this file.
                File.Delete(resFile);
                AppFixture.Start();
            }
        }
    }
}
