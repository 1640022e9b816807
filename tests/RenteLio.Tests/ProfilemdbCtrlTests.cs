/*
 * Builds a small SQLite database at the profile path and checks what ProfilemdbCtrl reads from it.
 * Each test deletes the file first and then calls MakeDatabase, so no test depends on rows left by
 * another. The locale ID in PropCopyCat.Instance decides which rows named like gray are left out,
 * so a test that changes it restores it in finally. The last test removes the registry entry that
 * names the profile folder and puts it back afterwards. The "App" collection keeps these tests
 * from running alongside others that share the same file, registry and singleton.
 */
using System.Data;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using RenteLio.Code;
using RenteLio.ComConst;
using RenteLio.Initialize;
using RenteLio.NtComDll;
using RenteLio.Properties;
using RenteLio.ProfileMDB;
using Xunit;

namespace RenteLio.Tests
{
    [Collection("App")]
    public class ProfilemdbCtrlTests
    {
        /// <summary>
        /// The control locates this file through the registry profile entry, which MakeDatabase
        /// does not set. The registry test restores that entry with this file's folder, so the path
        /// and the entry must name the same place.
        /// </summary>
        private static readonly string Mdb = Path.Combine(AppFixture.Products, "RLP", "Profile", AbComConst.PROFILE_MDB_NAME);

        private static void MakeDatabase()
        {
            // The old file is deleted first, or each CREATE TABLE would fail on tables that
            // already exist. File.Delete does not throw when the file is absent.
            File.Delete(Mdb);
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + Mdb))
            {
                conn.Open();
                SqliteCommand cmd = conn.CreateCommand();
                // The columns have no types, which SQLite accepts. 'M''1' is SQL escaping and
                // stores M'1, so the ink lookup runs with a quote inside a code. The two M'1 ink
                // rows differ only in InternalName and InkVariationCD, and the names 'Gray' and
                // 'グレー' in Area and Colorset feed the locale filtering.
                cmd.CommandText =
                    "CREATE TABLE Model (ModelCD, ModelSubCD, Name);" +
                    "INSERT INTO Model VALUES ('M1', 'S1', 'Printer 1'), ('M2', 'S1', 'Printer 2');" +
                    "CREATE TABLE Ink (ModelCD, ModelSubCD, InternalCD, InternalName, InkVariationCD);" +
                    "INSERT INTO Ink VALUES ('M''1', 'S1', 'I1', 'CMYK', 'V1'), ('M''1', 'S1', 'I1', 'Gray', 'V2'), ('M2', 'S1', 'I1', 'CMYK', 'V3');" +
                    "CREATE TABLE Area (AreaCD, Name);" +
                    "INSERT INTO Area VALUES ('A1', 'Japan'), ('A2', 'Gray'), ('A3', 'グレー');" +
                    "CREATE TABLE Colorset (InkVariationCD, Name);" +
                    "INSERT INTO Colorset VALUES ('V1', 'Color'), ('V2', 'Gray'), ('V3', 'グレー');" +
                    "CREATE TABLE InstalledProfile (Name);" +
                    "INSERT INTO InstalledProfile VALUES ('P1');" +
                    "CREATE TABLE OutputSetting (ModelCD, ModelSubCD, OutputSettingCD, Name);" +
                    "INSERT INTO OutputSetting VALUES ('M1', 'S1', 'O1', 'Fine'), ('M1', 'S1', 'O2', 'Draft');";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The locale is stored in its encoded form, the same form StartupTests decodes with
        /// CodeString(false, ...). It is set before the control is constructed.
        /// </summary>
        private static ProfilemdbCtrl WithLocale(string locale)
        {
            string code;
            Assert.True(CodeCtrl.CodeString(true, AbComConst.CODE_FLG3_PARAM, locale, out code));
            PropCopyCat.Instance.propLocaleID = code;
            return new ProfilemdbCtrl();
        }

        // The area codes and the colorset keys that the control reads, the colorset keyed by its first column.
        private static string[] GrayLeftOut(ProfilemdbCtrl profiles, params string[] areas)
        {
            DataSet data = new DataSet();
            Assert.True(profiles.GetAreaInfo(ref data));
            Assert.True(profiles.GetColorsetInfo(ref data));
            DataTable area = data.Tables[AbComConst.DS_TBLKEY_AREA], colorset = data.Tables[AbComConst.DS_TBLKEY_COLORSET];
            // DataTable.Select with an empty filter and a sort column returns every row ordered by
            // AreaCD. This makes the comparison independent of the order the query returned.
            Assert.Equal(areas, area.Select("", AbComConst.DS_CLM_NAME_AREACD).Select(r => (string)r[AbComConst.DS_CLM_NAME_AREACD]).ToArray());
            Assert.Equal(AbComConst.DS_CLM_NAME_INKVARIATIONCD, colorset.PrimaryKey[0].ColumnName);
            return colorset.Select("", AbComConst.DS_CLM_NAME_INKVARIATIONCD).Select(r => (string)r[0]).ToArray();
        }

        [Fact]
        public void QueriesReadTheDatabaseAndLeaveOutTheLanguagesGray()
        {
            // PropCopyCat.Instance is shared by all tests, so the original locale is kept here and
            // put back in finally.
            string locale = PropCopyCat.Instance.propLocaleID;
            File.Delete(Mdb);
            try
            {
                // This runs while no file exists, so it checks the false branch before
                // MakeDatabase creates the file.
                Assert.False(new ProfilemdbCtrl().IsMDBExist());
                MakeDatabase();
                ProfilemdbCtrl english = WithLocale("en");
                Assert.True(english.IsMDBExist());

                DataSet data = new DataSet();
                Assert.True(english.GetModelInfo(ref data));
                Assert.Equal(2, data.Tables[AbComConst.DS_TBLKEY_MODEL].Rows.Count);
                Assert.Equal("Printer 1", data.Tables[AbComConst.DS_TBLKEY_MODEL].Rows[0][AbComConst.DS_CLM_NAME_NAME]);

                // The ink table is named by joining the three codes: "M'1" + "S1" + "I1" gives
                // "M'1S1I1". Only the V1 row comes back, so the row whose InternalName is 'Gray'
                // is left out for English.
                Assert.True(english.GetInkInfo("M'1", "S1", "I1", ref data));
                DataTable ink = data.Tables["M'1S1I1"];
                Assert.Equal(1, ink.Rows.Count);
                Assert.Equal("V1", ink.Rows[0][AbComConst.DS_CLM_NAME_INKVARIATIONCD]);

                // With "en", area A2 and colorset V2 (both named 'Gray') are dropped, leaving A1,
                // A3 and V1, V3. With "ja", A3 and V3 (named 'グレー') are dropped instead, leaving
                // A1, A2 and V1, V2.
                Assert.Equal(new[] { "V1", "V3" }, GrayLeftOut(english, "A1", "A3"));
                Assert.Equal(new[] { "V1", "V2" }, GrayLeftOut(WithLocale("ja"), "A1", "A2"));
            }
            finally
            {
                PropCopyCat.Instance.propLocaleID = locale;
            }
        }

        [Fact]
        public void InstalledProfilesAndOutputSettingNames()
        {
            File.Delete(Mdb);
            ProfilemdbCtrl profiles = new ProfilemdbCtrl();
            bool connected = true;
            // With the file missing, ConnectDB returns false and shows exactly one dialog titled
            // "Error". CloseDialogs closes that dialog and returns its title.
            Assert.Equal(new[] { "Error" }, AppFixture.CloseDialogs(() => connected = profiles.ConnectDB()));
            Assert.False(connected);
            MakeDatabase();
            Assert.Empty(AppFixture.CloseDialogs(() => connected = profiles.ConnectDB() && profiles.IsInstalled("P1")));
            Assert.True(connected);
            // A name carrying quote and OR text matches no row, so it is compared as one value and
            // not read as part of the query.
            Assert.False(profiles.IsInstalled("P1' OR '1'='1"));
            Assert.True(profiles.DisConnectDB());

            // This still works after DisConnectDB returned true, so GetOutputSettingName does not
            // need a connection opened by ConnectDB.
            Assert.Equal("Draft", profiles.GetOutputSettingName("M1", "S1", "O2"));
            Assert.Null(profiles.GetOutputSettingName("M1", "S1", "O1' OR '1'='1"));
        }

        [Fact]
        public void MissingRegistryEntryIsReportedWithFalse()
        {
            // The database file exists, so every false or null result below comes from the missing
            // registry entry alone.
            string rlp = InitData.Instance.RegRLP;
            string folder = Path.GetDirectoryName(Mdb);
            MakeDatabase();
            Assert.Equal(AbComConst.NT_SUCCESS, NtComDllCtrl.DelEntry(AbComConst.REG_LOCAL_MACHINE, rlp, AbComConst.REG_KEY_PROFILE));
            try
            {
                ProfilemdbCtrl profiles = new ProfilemdbCtrl();
                DataSet data = new DataSet();
                Assert.False(profiles.IsMDBExist());
                Assert.False(profiles.GetModelInfo(ref data));
                Assert.False(profiles.ConnectDB());
                Assert.Null(profiles.GetOutputSettingName("M1", "S1", "O2"));
            }
            finally
            {
                // Puts the entry back with the folder of Mdb, the place the other tests expect the
                // control to read from.
                NtComDllCtrl.SetSzEntry(AbComConst.REG_LOCAL_MACHINE, rlp, AbComConst.REG_KEY_PROFILE, folder);
            }
        }
    }
}
