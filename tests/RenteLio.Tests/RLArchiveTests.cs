/*
 * Checks RLArchive both ways: a folder is packed and unpacked with every byte kept, and an archive
 * entry that points outside the target folder is refused. Each test works in its own folder under
 * the temp path, named by a new GUID, and deletes it in finally.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using RenteLio.Archive;
using Xunit;

namespace RenteLio.Tests
{
    [Collection("App")]
    public class RLArchiveTests
    {
        [Fact]
        public void FolderIsCompressedAndUncompressedByteForByte()
        {
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            // One CreateDirectory call makes both "source" and its "Sub Dir" child. Parent then
            // gives the source folder, so the archive holds a nested folder whose name contains a
            // space.
            string source = Directory.CreateDirectory(Path.Combine(root, "source", "Sub Dir")).Parent.FullName;
            byte[] data = new byte[100000];
            // The fixed seed 7 fills the 100000 bytes the same way on every run.
            new Random(7).NextBytes(data);
            File.WriteAllText(Path.Combine(source, "曲線.txt"), "profile");
            File.WriteAllBytes(Path.Combine(source, "Sub Dir", "b.bin"), data);
            string archive = Path.Combine(root, "p.rlarp"), name = null;
            try
            {
                Assert.True(RLArchive.Compress_rlarp(archive, source));
                // The ref argument receives the name of one unpacked file. Which of the two files
                // it names is not fixed, hence the Contains check below it.
                Assert.True(RLArchive.UnCompress_rlarp(archive, Path.Combine(root, "out"), ref name));
                Assert.Equal("profile", File.ReadAllText(Path.Combine(root, "out", "曲線.txt")));
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(root, "out", "Sub Dir", "b.bin")));
                Assert.Contains(name, new[] { "曲線.txt", "b.bin" });

                // The overload without the name argument unpacks the same archive into a second
                // folder.
                Assert.True(RLArchive.UnCompress_rlarp(archive, Path.Combine(root, "again")));
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(root, "again", "Sub Dir", "b.bin")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void EntryOutsideTheFolderIsRefused()
        {
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            string archive = Path.Combine(root, "evil.rlarp");
            // The archive is written directly with SharpZipLib so that it can hold an entry whose
            // path climbs above the target folder.
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(archive)))
            {
                zip.PutNextEntry(new ZipEntry("../evil.txt"));
                zip.WriteByte(1);
            }
            try
            {
                bool result = true;
                // Unpacking returns false and shows one "Error" dialog. No evil.txt appears in
                // root, the parent of the target folder.
                var titles = AppFixture.CloseDialogs(() => result = RLArchive.UnCompress_rlarp(archive, Path.Combine(root, "out")));
                Assert.False(result);
                Assert.Equal(new[] { "Error" }, titles);
                Assert.False(File.Exists(Path.Combine(root, "evil.txt")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
