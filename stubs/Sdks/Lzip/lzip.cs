// Stands in for the lzip native zip plugin: extraction is done with System.IO.Compression.
using System.IO;
using System.IO.Compression;

public static class lzip
{
    /// <summary>
    /// Extracts a zip archive, read from zipPath or, when that is null, from buffer, into outPath.
    /// progress[0] counts the files written and bytesProgress[0] their bytes. Returns 1 on success.
    /// </summary>
    public static int decompress_File(string zipPath, string outPath, int[] progress, byte[] buffer, int[] bytesProgress)
    {
        using (var stream = zipPath != null ? (Stream)File.OpenRead(zipPath) : new MemoryStream(buffer))
        using (var archive = new ZipArchive(stream, ZipArchiveMode.Read))
        {
            foreach (var entry in archive.Entries)
            {
                var target = Path.Combine(outPath, entry.FullName);
                if (entry.FullName.EndsWith("/"))
                {
                    Directory.CreateDirectory(target);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                entry.ExtractToFile(target, true);
                progress[0]++;
                bytesProgress[0] += (int)entry.Length;
            }
        }
        return 1;
    }
}
