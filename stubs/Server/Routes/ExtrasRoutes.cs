// Server stand-in (not the real backend): the player's extras: the theatre list and its bundles, the panorama centre logos.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GamesMedia.Server.Routes
{
    public sealed class ExtrasData
    {
        public string ConfigPointCode { get; set; } = "";
        public List<SceneRecord> Scenes { get; set; } = new List<SceneRecord>();
        public List<LogoRecord> Logos { get; set; } = new List<LogoRecord>();
    }

    public sealed class SceneRecord
    {
        public string Code { get; set; } = "";
        public string Name { get; set; } = "";
        public string ResourceCode { get; set; } = "";
        public string Bundle { get; set; } = "";
        public string Size { get; set; } = "0";
        public int OrderIndex { get; set; }
    }

    public sealed class LogoRecord
    {
        public string Code { get; set; } = "";
        public string CenterPic { get; set; } = "";
        public string Radius { get; set; } = "";
    }

    public static class ExtrasRoutes
    {
        const string App = "/newVR-service/appservice/";

        public static void Map(WebApplication app, ServerState state)
        {
            ExtrasData data = state.ReadData<ExtrasData>("extras.json");

            // CinemaSceneManager: configPointCode. The numbers come as text, as the client parses them.
            app.MapGet(App + "scene/listByConfigPointCode", (HttpRequest request) =>
            {
                if (request.Query["configPointCode"] != data.ConfigPointCode) return Reply.Media(null, "404", "配置点不存在");
                return Reply.Media(new
                {
                    sceneList = data.Scenes.Select(s => new
                    {
                        code = s.Code,
                        name = s.Name,
                        configPointCode = data.ConfigPointCode,
                        sceneIconUrl = Reply.Absolute(request, "/img/" + s.Code + ".png"),
                        resourceCode = s.ResourceCode,
                        resourceSize = s.Size,
                        isNeedPay = "0",
                        price = "0",
                        orderIndex = s.OrderIndex.ToString()
                    })
                });
            });

            // VRResourceManager.LoadAsync: a theatre's bundle under the prefix of scene/getDownloadUrlPrefix.
            // The engine stand-in does not read a bundle's content, so the file only names it.
            app.MapGet("/scenes/{bundle}", (string bundle) =>
            {
                if (!data.Scenes.Any(s => s.Bundle == bundle)) return Results.NotFound();
                return Results.Bytes(Encoding.ASCII.GetBytes("UnityFS\n" + bundle + "\n"), "application/octet-stream");
            });

            // HttpLoopVideoInfo / HttpLoopLiveInfo (FakedLogo): code. The picture under the viewer and its distance.
            IResult Logo(HttpRequest request)
            {
                LogoRecord logo = data.Logos.FirstOrDefault(l => l.Code == request.Query["code"]);
                if (logo == null) return Reply.Media(null, "404", "没有中心图");
                return Reply.Media(new { centerPic = Reply.Absolute(request, logo.CenterPic), radius = logo.Radius });
            }
            app.MapGet(App + "program/getProgramOps", (HttpRequest request) => Logo(request));
            app.MapGet(App + "liveProgram/getLiveOps", (HttpRequest request) => Logo(request));
        }
    }
}
