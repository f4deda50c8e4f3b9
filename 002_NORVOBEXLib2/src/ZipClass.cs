using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace NORVOBEXLib2
{
    public class ZipClass
    {
        /// <summary>
        /// Writes zipFile holding file under its own name, compressed at level (0-9).
        /// </summary>
        public void ZipFile(string file, string zipFile, int level)
        {
            // Disposing the stream writes the central directory and closes the file, so the
            // archive is complete only after the using ends.
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(zipFile)))
            {
                zip.SetLevel(level);
                ZipEntry entry = new ZipEntry(Path.GetFileName(file));
                // The entry keeps the source file's modification time.
                entry.DateTime = File.GetLastWriteTime(file);
                zip.PutNextEntry(entry);
                using (FileStream input = File.OpenRead(file))
                {
                    input.CopyTo(zip);
                }
                zip.CloseEntry();
            }
        }
    }
}
