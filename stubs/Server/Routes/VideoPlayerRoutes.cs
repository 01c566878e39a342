// Server stand-in (not the real backend): the live stream that the VideoPlayer library's PIP test scenes load
// (http://media.example/live/stream.m3u8), in the decoder stand-in's format (MediaRoutes): a live stream has no end.
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GamesMedia.Server.Routes
{
    public static class VideoPlayerRoutes
    {
        public static void Map(WebApplication app, ServerState state)
        {
            app.MapMethods("/live/stream.m3u8", new[] { "GET", "HEAD" }, () =>
                Results.Bytes(Encoding.ASCII.GetBytes(("VRMEDIA duration=0 rate=" + MediaRoutes.Rate + "\n").PadRight(MediaRoutes.HeaderSize)), "video/mp4"));
        }
    }
}
