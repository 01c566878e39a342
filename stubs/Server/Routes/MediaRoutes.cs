// Server stand-in (not the real backend): media: the small generated media files that the player's
// decoder stand-in (stubs/MediaPlayer, MediaPlayerCtrl) plays.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GamesMedia.Server.Routes
{
    // A media file of data/media.json: its path below /media/ and its length in ms (0 = a live stream).
    public sealed class MediaRecord
    {
        public string Path { get; set; } = "";
        public int DurationMs { get; set; }
    }

    public static class MediaRoutes
    {
        // The decoder's format: one text line "VRMEDIA duration=<ms> rate=<bytes a second>" padded
        // with spaces to HeaderSize bytes, then Rate bytes for each second of the stream (none for a
        // live stream, which the decoder does not read ahead).
        public const int HeaderSize = 256;
        public const int Rate = 100;

        public static void Map(WebApplication app, ServerState state)
        {
            Dictionary<string, MediaRecord> media = state.ReadData<List<MediaRecord>>("media.json").ToDictionary(m => m.Path.Trim('/'));

            // GET or HEAD of a media file, with Content-Length and Range (206) answers; a path that
            // media.json does not list is 404.
            app.MapMethods("/media/{**path}", new[] { "GET", "HEAD" }, (string path) =>
            {
                MediaRecord record;
                if (!media.TryGetValue((path ?? "").Trim('/'), out record)) return Results.NotFound();
                return Results.Bytes(MediaFile(record.DurationMs), "video/mp4", enableRangeProcessing: true);
            });
        }

        static byte[] MediaFile(int durationMs)
        {
            byte[] file = new byte[HeaderSize + (long)durationMs * Rate / 1000];
            for (int i = 0; i < file.Length; i++) file[i] = (byte)' ';
            byte[] header = Encoding.ASCII.GetBytes("VRMEDIA duration=" + durationMs + " rate=" + Rate + "\n");
            header.CopyTo(file, 0);
            return file;
        }
    }
}
