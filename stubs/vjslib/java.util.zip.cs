// Stand-in for the J# runtime (vjslib): the java.util.zip members RLArchive calls. The zip work
// is handed to SharpZipLib.
using java.io;
using SharpZip = ICSharpCode.SharpZipLib.Zip;

namespace java.util.zip
{
    public class ZipEntry
    {
        public const int DEFLATED = 8;

        private readonly string name;
        internal int method = DEFLATED;

        public ZipEntry(string name)
        {
            this.name = name;
        }

        public string getName()
        {
            return name;
        }

        // As in Java, a directory entry is one whose name ends with "/".
        public bool isDirectory()
        {
            return name.EndsWith("/");
        }

        public void setMethod(int method)
        {
            this.method = method;
        }
    }

    public class ZipInputStream : InputStream
    {
        private readonly SharpZip.ZipInputStream zip;

        public ZipInputStream(InputStream input)
        {
            stream = zip = new SharpZip.ZipInputStream(input.stream);
        }

        // Moves to the next entry; its data is then read with read() up to -1.
        public ZipEntry getNextEntry()
        {
            SharpZip.ZipEntry entry = zip.GetNextEntry();
            return (entry == null) ? null : new ZipEntry(entry.Name);
        }
    }

    public class ZipOutputStream : OutputStream
    {
        private readonly SharpZip.ZipOutputStream zip;

        public ZipOutputStream(OutputStream output)
        {
            stream = zip = new SharpZip.ZipOutputStream(output.stream);
        }

        public void putNextEntry(ZipEntry entry)
        {
            SharpZip.ZipEntry next = new SharpZip.ZipEntry(entry.getName());
            next.CompressionMethod = (SharpZip.CompressionMethod)entry.method;
            zip.PutNextEntry(next);
        }

        public void closeEntry()
        {
            zip.CloseEntry();
        }
    }
}
