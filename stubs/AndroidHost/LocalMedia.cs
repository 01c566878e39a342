// Stand-in for the launcher app's LocalMediaTool (not the real app): the video files in the data folder's media/, thumbnails made on the next frame.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine;

namespace AndroidHost
{
    public static partial class LauncherApp
    {
        public static readonly string[] VideoExtensions = { ".mp4", ".mkv", ".avi", ".mov", ".flv", ".ts", ".rmvb", ".wmv", ".3gp", ".m4v" };

        public static string MediaFolder { get { return Path.Combine(Application.DataFolder, "media"); } }

        // Where the scripts look for thumbnails: <PersistDataPath>/CoverFolder/LocalMedia<id>.png.
        public static string ThumbnailFolder { get { return Path.Combine(Application.persistentDataPath, "CoverFolder"); } }

        public static string ThumbnailPath(int id) { return Path.Combine(ThumbnailFolder, "LocalMedia" + id + ".png"); }

        // One video as the media store knows it; the scripts read "id^path^title^size" (size in bytes).
        public sealed class LocalMediaFile
        {
            public int Id;
            public string Path;
            public string Title;
            public long Size;

            public override string ToString() { return Id + "^" + Path + "^" + Title + "^" + Size; }
        }

        static List<LocalMediaFile> scanned;
        static bool thumbnailsPending;

        static void ResetMedia()
        {
            scanned = null;
            thumbnailsPending = false;
        }

        static void RegisterMedia()
        {
            Add(Tools + "LocalMediaTool")
                .Sends("InitConfigure")
                .Answer("GetLocalMediaItemNum", a => (scanned = ScanMedia()).Count)
                .Answer("GetLocalMediaItemInfo", a => MediaItem(Int(a, 0)).ToString())
                .Answer("GetLocalMediaThumbnailAsyc", a => RequestThumbnails());
        }

        static LocalMediaFile MediaItem(int index)
        {
            List<LocalMediaFile> list = scanned ?? (scanned = ScanMedia());
            if (index < 0 || index >= list.Count)
                throw new AndroidJavaException("java.lang.IndexOutOfBoundsException: Index: " + index + ", Size: " + list.Count);
            return list[index];
        }

        // The videos under media/ (any depth), by path; the id is a stable hash of the path below media/.
        public static List<LocalMediaFile> ScanMedia()
        {
            var list = new List<LocalMediaFile>();
            string root = MediaFolder;
            if (!Directory.Exists(root)) return list;
            var ids = new HashSet<int>();
            IEnumerable<string> files = Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories)
                .Where(f => VideoExtensions.Contains(System.IO.Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => f, StringComparer.Ordinal);
            foreach (string f in files)
            {
                int id = StableId(System.IO.Path.GetRelativePath(root, f).Replace('\\', '/'));
                while (!ids.Add(id)) id = id == int.MaxValue ? 1 : id + 1;
                list.Add(new LocalMediaFile
                {
                    Id = id,
                    Path = f,
                    Title = System.IO.Path.GetFileNameWithoutExtension(f).Replace('^', '_'),
                    Size = new FileInfo(f).Length,
                });
            }
            return list;
        }

        static int StableId(string text)
        {
            uint h = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(text)) h = (h ^ b) * 16777619;
            int id = (int)(h & 0x7FFFFFFF);
            return id == 0 ? 1 : id;
        }

        // Answers at once with the number of thumbnails to make; on the next frame writes each missing
        // one and sends "LoadThumbNail^<id>" for it. Nothing missing: no message.
        static int RequestThumbnails()
        {
            int missing = ScanMedia().Count(f => !File.Exists(ThumbnailPath(f.Id)));
            if (missing > 0 && !thumbnailsPending)
            {
                thumbnailsPending = true;
                Later(MakeThumbnails);
            }
            return missing;
        }

        static void MakeThumbnails()
        {
            thumbnailsPending = false;
            Directory.CreateDirectory(ThumbnailFolder);
            foreach (LocalMediaFile f in ScanMedia())
            {
                string path = ThumbnailPath(f.Id);
                if (File.Exists(path)) continue;
                File.WriteAllBytes(path, Png(160, 90, (byte)(64 + (f.Id & 0x7F)), (byte)(64 + ((f.Id >> 7) & 0x7F)), (byte)(64 + ((f.Id >> 14) & 0x7F))));
                SendNow("LoadThumbNail^" + f.Id);
            }
        }

        // A plain RGB PNG of one colour.
        static byte[] Png(int width, int height, byte r, byte g, byte b)
        {
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + width * 3];
                for (int x = 0; x < width; x++)
                {
                    row[1 + 3 * x] = r;
                    row[2 + 3 * x] = g;
                    row[3 + 3 * x] = b;
                }
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BinaryPrimitives.WriteInt32BigEndian(head, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head);
            s.Write(data);
            var crc = new byte[4];
            BinaryPrimitives.WriteUInt32BigEndian(crc, Crc(data, Crc(head.AsSpan(4).ToArray(), 0xFFFFFFFF)) ^ 0xFFFFFFFF);
            s.Write(crc);
        }

        static uint Crc(byte[] data, uint c)
        {
            foreach (byte d in data)
            {
                c ^= d;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c;
        }
    }
}
