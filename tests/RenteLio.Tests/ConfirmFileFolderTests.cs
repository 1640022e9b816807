/*
 * Tests ConfirmFileFolder's checks on file names, existence and write access, in log-only mode and
 * in the mode after it, where errors also open a message box. Log output is read with
 * AppFixture.LogOf and boxes are closed and counted with AppFixture.CloseDialogs.
 */
using System;
using System.IO;
using RenteLio.EllerenExcept;
using RenteLio.FileFolder.Confirm;
using Xunit;

namespace RenteLio.Tests
{
    [Collection("App")]
    public class ConfirmFileFolderTests
    {
        private static readonly int LogOnly = EllerenException.OUT_MODE_ERROUT;
        /// <summary>
        /// With this mode an error also opens a message box, which for an empty name has the title
        /// "Error".
        /// </summary>
        private static readonly int Dialog = EllerenException.OUT_MODE_ERROUT + 1;

        [Fact]
        public void FileSelectionNeedsANameInAnExistingFolder()
        {
            ConfirmFileFolder confirm = new ConfirmFileFolder();
            string folder = Path.GetTempPath();
            // A file that does not exist yet is accepted if its folder exists. The folder alone,
            // with no file name, is refused.
            Assert.True(confirm.ConfirmFileSelect(Path.Combine(folder, "new.txt"), LogOnly));
            Assert.False(confirm.ConfirmFileSelect(folder, LogOnly));

            // A random subfolder name ensures the folder is missing, and the reason goes to the
            // log.
            string log = AppFixture.LogOf(() => Assert.False(confirm.ConfirmFileSelect(Path.Combine(folder, Guid.NewGuid().ToString("N"), "a.txt"), LogOnly)));
            Assert.Contains("The folder does not exist.", log);

            bool selected = true;
            var titles = AppFixture.CloseDialogs(() => selected = confirm.ConfirmFileSelect("", Dialog));
            Assert.False(selected);
            Assert.Equal(new[] { "Error" }, titles);
        }

        [Fact]
        public void ExistingAndWritableFiles()
        {
            ConfirmFileFolder confirm = new ConfirmFileFolder();
            string file = Path.GetTempFileName();
            try
            {
                Assert.True(confirm.IsFileExist(file, LogOnly));
                Assert.True(confirm.IsWritable(file, LogOnly));
                File.SetAttributes(file, FileAttributes.ReadOnly);
                Assert.False(confirm.IsWritable(file, LogOnly));
                File.Delete(file);
                Assert.False(confirm.IsFileExist(file, LogOnly));

                bool writable = true;
                // Even in log-only mode, IsWritable on a missing file opens a "Warning" box.
                var titles = AppFixture.CloseDialogs(() => writable = confirm.IsWritable(file, LogOnly));
                Assert.False(writable);
                Assert.Equal(new[] { "Warning" }, titles);
            }
            finally
            {
                // File.Delete does nothing if the file is already gone, so this is harmless after
                // the delete above.
                File.Delete(file);
            }
        }
    }
}
