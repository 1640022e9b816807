using System;
using RenteLio.Env.Locale;
using RenteLio.Initialize;
using RenteLio.License.Confirm;
using RenteLio.XmlParam.EllerenProxy;

namespace RenteLio.Example
{
    /// <summary>
    /// A client app as the library expects one: it names its module and starts through
    /// AbAppInitialize.
    /// </summary>
    public class ExampleApp : AbAppInitialize
    {
        public override void setModuleName()
        {
            moduleName = "RenteLioExample";
        }
    }

    public static class Program
    {
        // Start arguments: web=<Web key> rlp=<RLP key> [mode=<mode>], the keys below REG_KEY_ROOT;
        // mode=confirmlicense has the licence confirmed.
        public static int Main(string[] args)
        {
            ExampleApp app = new ExampleApp();
            app.setModuleName();
            if (app.ArgNativeInitilize(0, args) == false)
            {
                return 1;
            }

            bool started = app.InitilizeClientApp();
            if (started)
            {
                XmlParamProxy proxy = InitData.Instance.ParamProxyInstance;
                Console.WriteLine("Licence locale: " + LocaleID.getInstance.ConvertRocaleID(LocaleID.programList.License));
                Console.WriteLine("Proxy: " + (proxy.propUse ? proxy.propAddress + ":" + proxy.propPortNumber : "not used"));
                Console.WriteLine("Licence confirmed: " + new ConfirmLicense().IsLicense());
            }
            app.FinalizeClientApp();
            return started ? 0 : 1;
        }
    }
}
