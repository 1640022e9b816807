/*
 * Runs the same set, get and delete sequence through RegFileAccess in two modes, one backed by the
 * registry and one by files under the products folder. It also checks how the check-admin mode
 * picks between the two, and the one-line file rules under the file store. Entries go under the
 * Web key from InitData and are deleted at the end of each test, so other tests do not see them.
 */
using System.IO;
using Microsoft.Win32;
using RenteLio.ComConst;
using RenteLio.Initialize;
using RenteLio.Properties;
using RenteLio.RegFile;
using Xunit;

namespace RenteLio.Tests
{
    [Collection("App")]
    public class RegFileAccessTests
    {
        /// <summary>
        /// The test names treat the admin constant as the registry route and the users constant as
        /// the file route.
        /// </summary>
        private static readonly int ToRegistry = AbComConst.RLP_ADMIN_CHECK_ADMIN;
        private static readonly int ToFile = AbComConst.RLP_ADMIN_CHECK_USERS;
        private static readonly int LM = AbComConst.REG_LOCAL_MACHINE;

        private static void SetGetDelete(RegFileAccess access, int mode)
        {
            string web = InitData.Instance.RegWeb, text;
            uint number;
            // The string value contains non-ASCII text and a space, and the sequence checks it
            // comes back unchanged.
            Assert.Equal(AbComConst.NT_SUCCESS, access.SetSzEntry(mode, LM, web, "TestSz", "設定 1"));
            Assert.Equal(AbComConst.NT_SUCCESS, access.GetSzEntry(mode, LM, web, "TestSz", out text));
            Assert.Equal("設定 1", text);
            // 4000000000 is above int.MaxValue (2147483647) but fits in a uint, so reading it back
            // equal shows the DWORD stays unsigned.
            Assert.Equal(AbComConst.NT_SUCCESS, access.SetDWordEntry(mode, LM, web, "TestDw", 4000000000));
            Assert.Equal(AbComConst.NT_SUCCESS, access.GetDWordEntry(mode, LM, web, "TestDw", out number));
            Assert.Equal(4000000000, number);

            Assert.True(access.IsExistEntry(mode, LM, web, "TestSz"));
            Assert.Equal(AbComConst.NT_SUCCESS, access.DelEntry(mode, LM, web, "TestSz"));
            Assert.Equal(AbComConst.NT_SUCCESS, access.DelEntry(mode, LM, web, "TestDw"));
            Assert.False(access.IsExistEntry(mode, LM, web, "TestSz"));
            // After the delete, reading the entry gives NT_FAILED and sets the out value to null.
            Assert.Equal(AbComConst.NT_FAILED, access.GetSzEntry(mode, LM, web, "TestSz", out text));
            Assert.Null(text);
        }

        [Fact]
        public void FileStoreSetGetAndDelete()
        {
            RegFileAccess access = new RegFileAccess();
            SetGetDelete(access, ToFile);

            // The Web key maps to a "Web" folder under the products folder. The value name plus
            // the configured extension makes the file name, so "E" becomes Products\Web\E plus
            // that extension.
            Assert.Equal(AppFixture.Products + "\\Web\\E" + PropRegFile.propRegFileExtName, access.GetRegFileName(InitData.Instance.RegWeb, "E"));

            // A setting under the root key also lands inside the products folder.
            string text;
            Assert.Equal(AbComConst.NT_SUCCESS, access.SetSzEntry(ToFile, LM, AbComConst.REG_KEY_ROOT, "RootInk", "K"));
            Assert.Equal(AbComConst.NT_SUCCESS, access.GetSzEntry(ToFile, LM, AbComConst.REG_KEY_ROOT, "RootInk", out text));
            Assert.Equal("K", text);
            // For the root key, the file sits directly in the products folder, with no subfolder.
            Assert.True(File.Exists(Path.Combine(AppFixture.Products, "RootInk" + PropRegFile.propRegFileExtName)));
            Assert.Equal(AbComConst.NT_SUCCESS, access.DelEntry(ToFile, LM, AbComConst.REG_KEY_ROOT, "RootInk"));
        }

        [Fact]
        public void RegistrySetGetAndDeleteShareMonosStore()
        {
            RegFileAccess access = new RegFileAccess();
            SetGetDelete(access, ToRegistry);

            Assert.Equal(AbComConst.NT_SUCCESS, access.SetSzEntry(ToRegistry, LM, InitData.Instance.RegWeb, "Shared", "a<b & \"c\""));
            // Reading the value back through Microsoft.Win32 shows that the registry mode writes
            // where the Registry API reads. The angle bracket, ampersand and quotes come back as
            // plain text.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(InitData.Instance.RegWeb))
            {
                Assert.Equal("a<b & \"c\"", key.GetValue("Shared"));
            }
            access.DelEntry(ToRegistry, LM, InitData.Instance.RegWeb, "Shared");
        }

        [Fact]
        public void CheckModeGoesToTheRegistryForAnAdministrator()
        {
            RegFileAccess access = new RegFileAccess();
            string text;
            // In check mode, an administrator's entry lands in the registry. For anyone else it
            // lands in a file that Read1Line can read.
            access.SetSzEntry(AbComConst.RLP_ADMIN_CHECK_ON, LM, InitData.Instance.RegWeb, "Routed", "x");
            Assert.Equal(access.IsAdmin(), access.IsExistEntry(ToRegistry, LM, InitData.Instance.RegWeb, "Routed"));
            Assert.Equal(!access.IsAdmin(), access.Read1Line(access.GetRegFileName(InitData.Instance.RegWeb, "Routed"), out text));
            access.DelEntry(AbComConst.RLP_ADMIN_CHECK_ON, LM, InitData.Instance.RegWeb, "Routed");
        }

        [Fact]
        public void FileLineRules()
        {
            RegFileAccess access = new RegFileAccess();
            string path = access.GetRegFileName(InitData.Instance.RegWeb, "Lines"), text;
            uint number = 1;
            try
            {
                // Writing null still returns true, and the next read gives "abc", so a null write
                // leaves the earlier line in place.
                Assert.True(access.Write1Line(path, "abc"));
                Assert.True(access.Write1Line(path, null));
                Assert.True(access.Read1Line(path, out text));
                Assert.Equal("abc", text);

                int ret = 0;
                // The "Lines" file holds "abc", which is not a number. The DWORD read fails, shows
                // one "Error" dialog, and resets number from its starting 1 to 0.
                var titles = AppFixture.CloseDialogs(() => ret = access.GetDWordEntry(ToFile, LM, InitData.Instance.RegWeb, "Lines", out number));
                Assert.Equal(AbComConst.NT_FAILED, ret);
                Assert.Equal(0u, number);
                Assert.Equal(new[] { "Error" }, titles);
            }
            finally
            {
                File.Delete(path);
            }
            // Once the file is deleted, Read1Line returns false.
            Assert.False(access.Read1Line(path, out text));
        }
    }
}
