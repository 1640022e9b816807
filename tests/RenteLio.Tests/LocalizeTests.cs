/*
 * Tests the message and literal localizers and LocaleID against files the tests write and against
 * the installed ones. Each test changes shared state: the Web registry's localize folder, the
 * LocaleID singleton or the installed locale file. Each restores that state in finally, pointing
 * the folder back at the install's Localize folder and rebuilding LocaleID with the Web key.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using RenteLio.Env.Locale;
using RenteLio.Localize;
using RenteLio.Properties;
using Xunit;

namespace RenteLio.Tests
{
    [Collection("App")]
    public class LocalizeTests
    {
        private static string MessageFile(string folder, string lang)
        {
            // Builds MsgLocalizerFileName + LocFileType, then the separator and language if lang
            // is given, then the extension. A null lang gives the file with no language part.
            return Path.Combine(folder, Resource.MsgLocalizerFileName + Resource.LocFileType
                + (lang == null ? "" : Resource.LocLangSeparator + lang) + Resource.LocFileExtension);
        }

        [Fact]
        public void TextComesFromTheLanguageFileThenItsFallbacks()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            CultureInfo culture = CultureInfo.InstalledUICulture;
            // The file for the full culture name, for example ja-JP, holds a comment line, a key
            // with an empty value and Key.
            File.WriteAllText(MessageFile(folder, culture.Name), "# language\nEmpty=\nKey=lang\n");
            // The value contains the separator again, and only the first one splits, so the value
            // is "two=letter".
            File.WriteAllText(MessageFile(folder, culture.TwoLetterISOLanguageName), "Key=two=letter\n");
            File.WriteAllText(MessageFile(folder, null), "Key=default\n");
            try
            {
                // Localizers created after this read their files from the temporary folder set in
                // the Web registry value.
                AppFixture.SetWebValue(Resource.LOC_ID_PATH, folder);
                MsgLocalizer localizer = new MsgLocalizer();
                Assert.Equal("lang", localizer.getString("Key"));
                Assert.Equal("", localizer.getString("Empty"));
                // An empty value gives "", while a key found in no file gives NO_KEY_STRING.
                Assert.Equal(Resource.NO_KEY_STRING, localizer.getString("Other"));

                File.Delete(MessageFile(folder, culture.Name));
                // With the full-name file gone, the two-letter language file is used next.
                Assert.Equal("two=letter", new MsgLocalizer().getString("Key"));

                File.Delete(MessageFile(folder, culture.TwoLetterISOLanguageName));
                // LiteralLocalizer reaches the same files and falls back to the one with no
                // language part.
                Assert.Equal("default", new LiteralLocalizer().getString("Key"));
            }
            finally
            {
                AppFixture.SetWebValue(Resource.LOC_ID_PATH, Path.Combine(AppFixture.InstallDir, "Localize"));
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ShippedFileHoldsEveryKeyTheCodeLooksUp()
        {
            MsgLocalizer message = PropLocalize.propMessage;
            // Every public MsgLocalizer property whose name starts with Msg must resolve in the
            // installed file.
            foreach (PropertyInfo text in typeof(MsgLocalizer).GetProperties())
            {
                if (text.Name.StartsWith("Msg"))
                {
                    Assert.NotEqual(Resource.NO_KEY_STRING, (string)text.GetValue(message));
                }
            }
            foreach (PropertyInfo key in typeof(PropEllerenResource).GetProperties())
            {
                // Properties whose names contain _err, _if_error or _notLog are static keys (hence
                // GetValue(null)), and each one must be found.
                if (key.Name.Contains("_err") || key.Name.Contains("_if_error") || key.Name.Contains("_notLog"))
                {
                    Assert.NotEqual(Resource.NO_KEY_STRING, message.getString((string)key.GetValue(null)));
                }
            }
            Assert.Equal("Error", PropLocalize.propLiteral.getString(Resource.RES_KIND_ERR));
            Assert.Equal("Warning", PropLocalize.propLiteral.getString(Resource.RES_KIND_WARN));
        }

        private static LocaleID FreshLocaleID()
        {
            // Clears LocaleID's private static field named "this", so getInstance builds a new
            // instance that reads the current locale file.
            typeof(LocaleID).GetField("this", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return LocaleID.getInstance;
        }

        [Fact]
        public void LocaleIsTheFullNameThenTheLanguageThenTheFirstEntry()
        {
            string file = Path.Combine(AppFixture.InstallDir, "Data", Resource.LOCALEID_LOCALEIDSFILE);
            string shipped = File.ReadAllText(file);
            CultureInfo culture = CultureInfo.InstalledUICulture;
            try
            {
                // Each line is a program name, a colon and comma-separated IDs; the // line and
                // the blank line are skipped. License lists the full culture name second, Program
                // lists the two-letter name after an empty entry, and Profile lists neither.
                File.WriteAllText(file, "// test\n\nLicense:xx," + culture.Name + "\nProgram:xx,," + culture.TwoLetterISOLanguageName
                    + "\nProfile:xx,yy\nfirmware:zz\n");
                LocaleID locale = FreshLocaleID();
                // A full-name match wins over the first entry.
                Assert.Equal(culture.Name, locale.ConvertRocaleID(LocaleID.programList.License));
                Assert.Equal(culture.TwoLetterISOLanguageName, locale.ConvertRocaleID(LocaleID.programList.Program));
                Assert.Equal("xx", locale.ConvertRocaleID(LocaleID.programList.Profile));
                // The empty entry between the two commas is dropped from the list.
                Assert.Equal(new[] { "xx", culture.TwoLetterISOLanguageName }, locale.GetRocaleIDList(LocaleID.programList.Program).ToArray());

                File.Delete(file);
                locale = FreshLocaleID();
                string chosen = null;
                // With the file gone, no dialog opens: the failure only reaches the log, and
                // LOCALEID_LOCALEIDS is used.
                string log = AppFixture.LogOf(() => Assert.Empty(AppFixture.CloseDialogs(() => chosen = locale.ConvertRocaleID(LocaleID.programList.firmware))));
                Assert.Equal(Resource.LOCALEID_LOCALEIDS, chosen);
                Assert.Contains(Resource.LOCALEID_READLOCALEID_NOTFILEREAD, log);
            }
            finally
            {
                File.WriteAllText(file, shipped);
                // Rebuilds LocaleID from the restored file and gives it the Web registry key.
                FreshLocaleID().propRegKey = Initialize.InitData.Instance.RegWeb;
            }
        }
    }
}
