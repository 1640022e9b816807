// Stand-in for the J# runtime (vjslib): the java.io streams RLArchive calls, over System.IO.
// As in Java, read gives -1 at the end of the data.
using System;
using System.IO;

namespace java.io
{
    public class InputStream
    {
        internal Stream stream;

        public int read(sbyte[] b, int off, int len)
        {
            byte[] buffer = new byte[len];
            int count = stream.Read(buffer, 0, len);
            Buffer.BlockCopy(buffer, 0, b, off, count);
            return (count == 0 && len > 0) ? -1 : count;
        }

        public void close()
        {
            stream.Close();
        }
    }

    public class OutputStream
    {
        internal Stream stream;

        public void write(sbyte[] b, int off, int len)
        {
            byte[] buffer = new byte[len];
            Buffer.BlockCopy(b, off, buffer, 0, len);
            stream.Write(buffer, 0, len);
        }

        public void close()
        {
            stream.Close();
        }
    }

    public class FileInputStream : InputStream
    {
        public FileInputStream(string name)
        {
            // A missing file makes FileStream throw System.IO.FileNotFoundException here, whereas
            // J#'s FileInputStream, like Java's, throws java.io.FileNotFoundException.
            stream = new FileStream(name, FileMode.Open, FileAccess.Read);
        }
    }

    public class FileOutputStream : OutputStream
    {
        public FileOutputStream(string name)
        {
            // When the file cannot be created, this stub throws FileStream's System.IO exceptions
            // instead of java.io.FileNotFoundException.
            stream = new FileStream(name, FileMode.Create, FileAccess.Write);
        }
    }
}
