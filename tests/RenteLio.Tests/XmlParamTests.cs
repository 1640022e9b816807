/*
 * Checks the XML parameter classes. The proxy file is created at start-up and turned into a
 * WebProxy, and proxy Init fails without an install folder. Agency values survive a save and load
 * through XmlParamIO, a missing or broken file gives specific codes, and CheckVersion fills only
 * an absent version. Tests that touch the shared proxy instance reset its fields and restart the
 * app afterwards.
 */
using System;
using System.IO;
using System.Net;
using RenteLio.ComConst;
using RenteLio.Initialize;
using RenteLio.Properties;
using RenteLio.XmlParam;
using RenteLio.XmlParam.EllerenProxy;
using RenteLio.XmlParam.License;
using Xunit;

namespace RenteLio.Tests
{
    [Collection("App")]
    public class XmlParamTests
    {
        [Fact]
        public void StartupCreatesTheProxyFileAndReadsItBack()
        {
            // The proxy object comes from InitData and is shared with the rest of the app. Its
            // file path is the install folder plus the data path plus the proxy file name.
            XmlParamProxy proxy = InitData.Instance.ParamProxyInstance;
            string file = AppFixture.InstallDir + Resource.PATH_DATA + AbComConst.PARAM_PROXY_FILE;
            Assert.Equal(file, proxy.propFilePath);
            try
            {
                // Start-up creates the proxy file again when it is missing.
                File.Delete(file);
                Assert.True(new TestApp().InitilizeClientApp());
                Assert.True(File.Exists(file));

                // Use=1 and Account=1 produce a WebProxy with the address localhost:3128 and a
                // NetworkCredential for "user".
                File.WriteAllText(file, "<Proxy><Use>1</Use><Address>localhost</Address><PortNo>3128</PortNo>"
                    + "<Account>1</Account><User>user</User><Password>pass</Password></Proxy>");
                Assert.True(new TestApp().InitilizeClientApp());
                WebProxy web = proxy.GetProxyInfo();
                Assert.True(web.Address.IsLoopback);
                Assert.Equal(3128, web.Address.Port);
                Assert.Equal("user", ((NetworkCredential)web.Credentials).UserName);

                // Properties changed in memory take effect without saving. Account off drops the
                // credentials, and Use off makes GetProxyInfo return null.
                proxy.propAccount = false;
                web = proxy.GetProxyInfo();
                Assert.Null(web.Credentials);

                proxy.propUse = false;
                Assert.Null(proxy.GetProxyInfo());
            }
            finally
            {
                File.Delete(file);
                // The fields loaded from the test file are reset by hand, with the port back to
                // 8080, before restarting.
                proxy.propAddress = "";
                proxy.propUser = "";
                proxy.propPassword = "";
                proxy.propPortNumber = 8080;
                AppFixture.Start();
            }
        }

        [Fact]
        public void ProxyInitNeedsTheInstallFolder()
        {
            XmlParamProxy proxy = new XmlParamProxy();
            // A registry key that does not exist makes Init return false and leaves propFilePath
            // null.
            Assert.False(proxy.Init(AbComConst.REG_KEY_ROOT + "\\Missing"));
            Assert.Null(proxy.propFilePath);
        }

        [Fact]
        public void AgencyParametersAreSavedAndLoaded()
        {
            XmlParamIO io = InitData.Instance.XmlParmIOInstance;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            int status = 0;
            try
            {
                XmlParamAgencyAuth auth = new XmlParamAgencyAuth();
                auth.SerialKey = "S-0001";
                // The angle brackets in this value check that XML markup characters survive the
                // save and load round trip.
                auth.PcID = "PC<1>";
                auth.LocaleID = "ja";
                auth.propFilePath = file;
                Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, io.SaveXmlParam(auth, false));
                // LoadXmlParam takes a ref AbXmlParam, so the variable has the base type and is
                // cast to read the fields.
                AbXmlParam loaded = new XmlParamAgencyAuth();
                loaded.propFilePath = file;
                Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, io.LoadXmlParam(ref loaded, ref status, false));
                Assert.Equal("S-0001", ((XmlParamAgencyAuth)loaded).SerialKey);
                Assert.Equal("PC<1>", ((XmlParamAgencyAuth)loaded).PcID);
                Assert.Equal("ja", ((XmlParamAgencyAuth)loaded).LocaleID);

                XmlParamAgencyLicenseKey key = new XmlParamAgencyLicenseKey();
                key.AuthDate = "2026/12/13";
                key.CancelKey = "キャンセル";
                key.propFilePath = file;
                // The same file is overwritten by a different parameter type, and the new type
                // loads back from it with the Japanese text intact.
                Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, io.SaveXmlParam(key, false));
                loaded = new XmlParamAgencyLicenseKey();
                loaded.propFilePath = file;
                Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, io.LoadXmlParam(ref loaded, ref status, false));
                Assert.Equal("キャンセル", ((XmlParamAgencyLicenseKey)loaded).CancelKey);
                Assert.Equal("2026/12/13", ((XmlParamAgencyLicenseKey)loaded).AuthDate);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void MissingFileKeepsTheDefaultsAndMalformedFileIsAnError()
        {
            XmlParamIO io = InitData.Instance.XmlParmIOInstance;
            AbXmlParam auth = new XmlParamAgencyAuth();
            int status = 0;
            auth.propFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            // For a missing file, LoadXmlParam returns RET_XMLPM_NOTFILE, writes the same code
            // into status, and leaves SerialKey at its null default.
            Assert.Equal(AbComConst.RET_XMLPM_NOTFILE, io.LoadXmlParam(ref auth, ref status, false));
            Assert.Equal(AbComConst.RET_XMLPM_NOTFILE, status);
            Assert.Null(((XmlParamAgencyAuth)auth).SerialKey);

            // The XML is cut off mid-element, so loading it returns RET_XMLPM_ERROR.
            File.WriteAllText(auth.propFilePath, "<AgencyAuth><Serial>");
            try
            {
                Assert.Equal(AbComConst.RET_XMLPM_ERROR, io.LoadXmlParam(ref auth, ref status, false));
            }
            finally
            {
                File.Delete(auth.propFilePath);
            }
        }

        [Fact]
        public void CheckVersionSetsAMissingVersionAndKeepsAnother()
        {
            XmlParamAgencyAuth auth = new XmlParamAgencyAuth();
            // On a new object, CheckVersion writes propCurrentVersion into the version element.
            // Once the element holds another value ("0.9"), it keeps that value.
            auth.CheckVersion();
            Assert.Equal(auth.propCurrentVersion, auth.propElementData[Resource.a.mo()]);

            auth.propElementData[Resource.a.mo()] = "0.9";
            auth.CheckVersion();
            Assert.Equal("0.9", auth.propElementData[Resource.a.mo()]);
        }
    }
}
