// Server stand-in (not the real backend): the catalog of data/catalog.json (channel tree, pages, details,
// packages, search), publishers and who follows them, and each user's viewing history.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Http;
using StoreBilling;

namespace GamesMedia.Server.Routes
{
    public static class CatalogRoutes
    {
        const string App = "/newVR-service/appservice/";

        // The media envelope, its fields named as the app reads them (camelCase).
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions(Reply.Json) { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };

        static IResult Media(object data, string code = "200", string msg = "success")
        {
            return Results.Json(new { code, msg, data }, Json);
        }

        public static void Map(WebApplication app, ServerState state)
        {
            Catalog cat = state.ReadData<Catalog>("catalog.json");
            // What a run changes: follows (user -> publisher -> order followed) and histories (user
            // or device -> records, newest first).
            var follows = new Dictionary<long, Dictionary<string, long>>();
            var histories = new Dictionary<string, List<HistoryRecord>>();
            long seq = 0;

            // OneLevelChannelModel: the channel bar, each channel with its tabs.
            app.MapGet(App + "arrangeTree/findAll/newlaunch/launcher/{version}", () => Media(new
            {
                code = "root",
                children = cat.Channels.Select(c => new
                {
                    c.Code,
                    c.Name,
                    c.Type,
                    children = c.Tabs.Select(t => new { t.Code, t.Name, t.Type })
                })
            }));

            // ShopWindowModel.GetShopWindowList (a level-one page and its layout) and RecommendPage
            // (kind "publishers": the publishers, followed or not by uid).
            app.MapGet(App + "recommendPage/findPageByCode/{code}/launcher/{version}", (HttpRequest request, string code) =>
            {
                PageRecord page = cat.Page(code);
                if (page == null) return Media(null, "404", "页面不存在");
                if (page.Kind == "publishers")
                    return Media(new { page.Code, page.Name, content = page.Items.Select(cp => Publisher(request, cat.Publisher(cp), Uid(request), follows)) });
                return Media(new { page.Code, page.Name, page.Layout, content = Tiles(request, page) });
            });

            // GetArrangeDetail: a brand zone is shown as a compilation, any other page as a list.
            app.MapGet(App + "arrangeTree/elements", (HttpRequest request) =>
            {
                PageRecord page = cat.Page(request.Query["code"]);
                if (page == null) return Media(null, "404", "编排不存在");
                return Media(new
                {
                    page.Code,
                    page.Name,
                    isBrandZone = page.Kind == "brandzone",
                    displayName = page.Name,
                    page.Introduction,
                    parentCode = page.Parent,
                    isChargeable = 0,
                    content = Tiles(request, page)
                });
            });

            // GetShowList: the tiles of a tree node.
            app.MapGet(App + "arrangeTree/findTreeNodeCode/{code}", (HttpRequest request, string code) =>
            {
                PageRecord page = cat.Page(code);
                return page == null ? Media(null, "404", "节点不存在") : Media(new { page.Code, page.Name, content = Tiles(request, page) });
            });

            // GetFilmDetail / GetTVPlayDetail: a program, an episode or a series with its episodes.
            app.MapGet(App + "program/findByCode", (HttpRequest request) =>
            {
                string code = request.Query["code"];
                ContentRecord c = cat.Content(code);
                if (c != null && c.Kind == "series") return Media(Series(request, c));
                ContentRecord p = cat.Playable(code);
                if (p == null || p.Kind == "live" || p.Offline) return Media(null, "404", "节目不存在");
                return Media(Program(request, p, Uid(request), follows));
            });

            app.MapGet(App + "liveProgram/findByCode", (HttpRequest request) =>
            {
                ContentRecord c = cat.Content(request.Query["code"]);
                if (c == null || c.Kind != "live") return Media(null, "404", "直播不存在");
                return Media(new
                {
                    c.Code,
                    displayName = c.Name,
                    smallPic = Pic(request, c),
                    c.Description,
                    c.LiveStatus,
                    isChargeable = c.Chargeable ? 1 : 0,
                    c.Price,
                    c.FreeTime,
                    mediaDtos = Medias(request, c)
                });
            });

            // GetContentPackage: code, size, page (from 0).
            app.MapGet(App + "pack/findByCode", (HttpRequest request) =>
            {
                ContentRecord c = cat.Content(request.Query["code"]);
                if (c == null || c.Kind != "pack") return Media(null, "404", "节目包不存在");
                int size = Int(request.Query["size"], 100), page = Int(request.Query["page"], 0);
                return Media(new
                {
                    c.Code,
                    displayName = c.Name,
                    c.Introduction,
                    c.PackType,
                    isChargeable = c.Chargeable ? 1 : 0,
                    goodsPayed = Billing.IsPaid(c.Code),
                    c.Price,
                    totalPages = (c.Items.Count + size - 1) / Math.Max(size, 1),
                    content = c.Items.Skip(page * size).Take(size).Select(cat.Content).Select(m => new
                    {
                        m.Price,
                        pic = Pic(request, m),
                        displayName = m.Name,
                        contentCode = m.Code,
                        packCode = c.Code,
                        contentType = m.Kind == "live" ? "live" : m.Kind == "series" ? "moretv_tv" : "recorded",
                        m.VideoType,
                        downloadUrl = string.IsNullOrEmpty(m.Download) ? null : Reply.Absolute(request, "/media/" + m.Download)
                    })
                });
            });

            // GetDynamicProgramDetail: the program and its story nodes, the first one starting it.
            app.MapGet("/newVR-service/dynaprogram/findByCode", (HttpRequest request) =>
            {
                ContentRecord c = cat.Content(request.Query["code"]);
                if (c == null || c.Kind != "dynamic") return Media(null, "404", "互动剧不存在");
                var nodes = c.Nodes.Select((n, i) => new
                {
                    n.Code,
                    n.Title,
                    n.Tip,
                    n.TipTime,
                    childrenCode = n.Children.Count > 0 ? string.Join("-", n.Children) : null,
                    defaultItem = n.Children.FirstOrDefault(),
                    defaultVisible = "1",
                    smallPic = Reply.Absolute(request, "/img/" + n.Code + ".jpg"),
                    // Hotspots side by side across the front of the panorama.
                    xyz = new { x = (0.3 + 0.2 * (i % 3)).ToString(CultureInfo.InvariantCulture), y = "0.5", z = "1" },
                    mediaDtos = Medias(request, n.Media == null ? c : new ContentRecord { Media = n.Media, RenderType = c.RenderType })
                }).ToList();
                var detail = new Dictionary<string, object>((IDictionary<string, object>)Program(request, c, Uid(request), follows));
                detail["interactMode"] = c.InteractMode;
                detail["startNode"] = nodes[0];
                detail["nodes"] = nodes;
                detail["centerPic"] = Reply.Absolute(request, "/img/" + c.Code + "_center.png");
                detail["radius"] = "10";
                return Media(detail);
            });

            // SubscribeHttpManager.IsSubscribe: userId, cpCode, status 1 follows, 0 unfollows.
            app.MapPost(App + "cprel/follow", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                long uid;
                if (!long.TryParse(fields.Get("userId"), out uid) || state.FindUserById(uid) == null) return Media(null, "401", "请先登录");
                PublisherRecord cp = cat.Publisher(fields.Get("cpCode"));
                if (cp == null) return Media(null, "404", "发布者不存在");
                lock (follows)
                {
                    Dictionary<string, long> mine;
                    if (!follows.TryGetValue(uid, out mine)) follows[uid] = mine = new Dictionary<string, long>();
                    if (fields.GetInt("status", 1) == 1) { if (!mine.ContainsKey(cp.Code)) mine[cp.Code] = ++seq; }
                    else mine.Remove(cp.Code);
                    return Media(new { cpCode = cp.Code, status = mine.ContainsKey(cp.Code) ? 1 : 0, fansCount = Fans(cp, follows) });
                }
            });

            // SubscribePageView: the publishers userId follows, last followed first.
            app.MapGet(App + "cprel/myfollow", (HttpRequest request) =>
            {
                long uid = Int(request.Query["userId"], 0);
                int size = Math.Max(Int(request.Query["size"], 10), 1), page = Int(request.Query["page"], 0);
                List<string> mine;
                lock (follows) mine = follows.TryGetValue(uid, out var f) ? f.OrderByDescending(x => x.Value).Select(x => x.Key).ToList() : new List<string>();
                return Media(new
                {
                    content = mine.Skip(page * size).Take(size).Select(cp => Publisher(request, cat.Publisher(cp), uid, follows)),
                    totalPages = (mine.Count + size - 1) / size
                });
            });

            // SubscribePageView: a publisher's programs by sortCol (publishTime or playCount), newest
            // or most played first.
            app.MapGet(App + "program/findByCpCode", (HttpRequest request) =>
            {
                string cpCode = request.Query["cpCode"];
                int size = Math.Max(Int(request.Query["size"], 10), 1), page = Int(request.Query["page"], 0);
                IEnumerable<ContentRecord> list = cat.Contents.Where(c => c.Kind == "program" && c.Cp == cpCode && !c.Offline);
                list = request.Query["sortCol"] == "playCount" ? list.OrderByDescending(c => c.PlayCount) : list.OrderByDescending(c => c.PublishTime);
                List<ContentRecord> all = list.ToList();
                return Media(new
                {
                    content = all.Skip(page * size).Take(size).Select(c => new
                    {
                        c.Code,
                        cpCode = c.Cp,
                        displayName = c.Name,
                        smallPic = Pic(request, c),
                        bigPic = Pic(request, c),
                        isChargeable = c.Chargeable ? 1 : 0,
                        c.PublishTime,
                        stat = new { c.PlayCount }
                    }),
                    totalPages = (all.Count + size - 1) / size
                });
            });

            // SearchPageView: programs, series, lives and interactive shows whose name holds keyWord.
            app.MapGet(App + "search/bytitle", (HttpRequest request) =>
            {
                string word = request.Query["keyWord"].ToString().Trim();
                var found = word.Length == 0 ? new List<ContentRecord>() : cat.Contents.Where(c => !c.Offline && HistoryTypes.ContainsKey(c.Kind)
                    && c.Name.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                return Media(new
                {
                    content = found.Select(c => new
                    {
                        c.Code,
                        displayName = c.Name,
                        smallPic = Pic(request, c),
                        programType = HistoryTypes[c.Kind],
                        isChargeable = c.Chargeable ? 1 : 0,
                        c.VideoType
                    })
                });
            });

            // BrowsHistoryModel: each user's history (by uid, or by devideId when logged out).
            app.MapPost(App + "userHistory/add", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                string code = fields.Get("programCode");
                if (cat.Playable(code) == null) return Media(null, "404", "节目不存在");
                lock (histories)
                {
                    List<HistoryRecord> list = History(histories, fields);
                    HistoryRecord record = list.FirstOrDefault(h => h.ProgramCode == code);
                    if (record == null) record = new HistoryRecord { Id = (int)++seq, ProgramCode = code };
                    list.Remove(record);
                    list.Insert(0, record);
                    record.ProgramType = fields.Get("programType");
                    record.PlayTime = fields.GetInt("playTime", 0);
                    record.PlayStatus = fields.GetInt("playStatus", 0);
                    record.TotalPlayTime = fields.GetInt("totalPlayTime", 0);
                    return Media(new { record.Id });
                }
            });

            app.MapPost(App + "userHistory/pageSearch", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                int size = Math.Max(fields.GetInt("size", 10), 1), page = fields.GetInt("page", 0);
                lock (histories)
                {
                    List<HistoryRecord> list = History(histories, fields);
                    return Media(new
                    {
                        content = list.Skip(page * size).Take(size).Select(h =>
                        {
                            ContentRecord c = cat.Playable(h.ProgramCode);
                            return new
                            {
                                h.Id,
                                programCode = h.ProgramCode,
                                programName = c.Name,
                                programImgUrl = Pic(request, c),
                                programType = h.ProgramType,
                                playTime = h.PlayTime,
                                playStatus = h.PlayStatus,
                                totalPlayTime = h.TotalPlayTime,
                                programStatus = c.Offline ? 0 : 1
                            };
                        }),
                        totalPages = (list.Count + size - 1) / size
                    });
                }
            });

            // delIds: comma-joined record ids.
            app.MapPost(App + "userHistory/delByIds", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                var ids = new HashSet<string>(fields.Get("delIds").Split(',', StringSplitOptions.RemoveEmptyEntries));
                if (ids.Count == 0) return Media(null, "400", "delIds为空");
                lock (histories) return Media(History(histories, fields).RemoveAll(h => ids.Contains(h.Id.ToString())));
            });

            app.MapPost(App + "userHistory/del", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                lock (histories)
                {
                    List<HistoryRecord> list = History(histories, fields);
                    int count = list.Count;
                    list.Clear();
                    return Media(count);
                }
            });
        }

        // History's programType of each kind that is played (and searched).
        static readonly Dictionary<string, string> HistoryTypes = new Dictionary<string, string>
        {
            { "program", "program" }, { "live", "live" }, { "series", "moretv" }, { "dynamic", "dynamic" }
        };

        static List<HistoryRecord> History(Dictionary<string, List<HistoryRecord>> histories, RequestFields fields)
        {
            string uid = fields.Get("uid");
            string key = uid.Length > 0 ? "uid:" + uid : "device:" + fields.Get("devideId");
            List<HistoryRecord> list;
            if (!histories.TryGetValue(key, out list)) histories[key] = list = new List<HistoryRecord>();
            return list;
        }

        static long Uid(HttpRequest request)
        {
            return Int(request.Query["uid"], 0);
        }

        static int Int(string s, int def)
        {
            int v;
            return int.TryParse(s, out v) ? v : def;
        }

        static string Pic(HttpRequest request, ContentRecord c)
        {
            return Reply.Absolute(request, "/img/" + c.Code + ".jpg");
        }

        static object[] Medias(HttpRequest request, ContentRecord c)
        {
            if (string.IsNullOrEmpty(c.Media)) return new object[0];
            return new object[] { new { renderType = c.RenderType, resolution = "HD", playUrl = Reply.Absolute(request, "/media/" + c.Media), source = "vr" } };
        }

        // The tiles of a page (ShopWindowData), what each links to worked out from the content.
        static IEnumerable<object> Tiles(HttpRequest request, PageRecord page)
        {
            Catalog cat = page.Catalog;
            return page.Items.Select((code, i) =>
            {
                PageRecord linked = cat.Page(code);
                var tile = new Dictionary<string, object>
                {
                    ["code"] = page.Code + "_" + (i + 1),
                    ["linkId"] = code,
                    ["picUrl"] = Reply.Absolute(request, "/img/" + code + ".jpg")
                };
                if (linked != null)
                {
                    tile["displayName"] = linked.Name;
                    tile["linkType"] = "linkarrangetype_" + (linked.Kind == "showlist" ? "showlist" : linked.Kind == "recommend" ? "recommendpage" : "arrange");
                    tile["detailCount"] = linked.Items.Count;
                    return (object)tile;
                }
                ContentRecord c = cat.Content(code);
                tile["displayName"] = c.Name;
                tile["linkType"] = "linkarrangetype_" + LinkTypes[c.Kind == "pack" && c.PackType == "single" ? "single" : c.Kind];
                tile["isChargeable"] = c.Chargeable ? 1 : 0;
                tile["goodsPayed"] = Billing.IsPaid(code);
                tile["price"] = c.Price;
                tile["videoType"] = c.VideoType;
                tile["detailCount"] = c.Kind == "series" ? c.Episodes : c.Items.Count;
                if (!string.IsNullOrEmpty(c.Download)) tile["downloadUrl"] = Reply.Absolute(request, "/media/" + c.Download);
                if (c.Kind == "show") tile["isOnLiving"] = c.Live ? 1 : 0;
                if (c.Kind == "match") tile["football"] = new { behave = c.Behave, matchId = c.MatchId, defaultSlot = c.Slot };
                return tile;
            });
        }

        static readonly Dictionary<string, string> LinkTypes = new Dictionary<string, string>
        {
            { "program", "program" }, { "series", "teleplay" }, { "live", "live" }, { "show", "showplace" }, { "match", "football" },
            { "pack", "contentpackage" }, { "single", "singlebuycontentpackage" }, { "dynamic", "dynamic" }
        };

        // A program's or an episode's detail (FilmDetailData), with its publisher as uid sees it.
        static IDictionary<string, object> Program(HttpRequest request, ContentRecord c, long uid, Dictionary<long, Dictionary<string, long>> follows)
        {
            var d = new Dictionary<string, object>
            {
                ["code"] = c.Code,
                ["displayName"] = c.Name,
                ["programType"] = c.VideoType == "vr" ? "vr" : c.Kind == "episode" ? "moretv" : "movie",
                ["videoType"] = c.VideoType,
                ["smallPic"] = Pic(request, c),
                ["description"] = c.Description,
                ["area"] = c.Area,
                ["age"] = c.Age,
                ["director"] = c.Director,
                ["actors"] = c.Actors,
                ["score"] = c.Score,
                ["playCount"] = c.PlayCount,
                ["duration"] = c.Duration,
                ["isChargeable"] = c.Chargeable ? 1 : 0,
                ["price"] = c.Price,
                ["freeTime"] = c.FreeTime,
                ["mediaDtos"] = Medias(request, c)
            };
            PublisherRecord cp = c.Catalog.Publisher(c.Cp);
            if (cp != null)
            {
                d["cpCode"] = cp.Code;
                d["cpName"] = cp.Name;
                d["cpHeadPic"] = Reply.Absolute(request, cp.HeadPic);
                lock (follows)
                {
                    d["fansCount"] = Fans(cp, follows);
                    d["isFollow"] = follows.TryGetValue(uid, out var mine) && mine.ContainsKey(cp.Code);
                }
            }
            if (!string.IsNullOrEmpty(c.Download))
                d["dlDots"] = new { downloadUrl = Reply.Absolute(request, "/media/" + c.Download), renderType = c.RenderType, c.VideoType, c.Code };
            return d;
        }

        // A series: what a program's detail page reads (its first episode's media), and its episodes.
        static object Series(HttpRequest request, ContentRecord c)
        {
            IDictionary<string, object> d = Program(request, c, 0, new Dictionary<long, Dictionary<string, long>>());
            d["mediaDtos"] = Medias(request, c.Catalog.Playable(c.Code + "_e01"));
            d["bigPic"] = Reply.Absolute(request, "/img/" + c.Code + "_big.jpg");
            d["episodes"] = Enumerable.Range(1, c.Episodes).Select(n => Program(request, c.Catalog.Playable(c.Code + "_e" + n.ToString("00")), 0, new Dictionary<long, Dictionary<string, long>>()));
            return d;
        }

        static int Fans(PublisherRecord cp, Dictionary<long, Dictionary<string, long>> follows)
        {
            return cp.Fans + follows.Values.Count(f => f.ContainsKey(cp.Code));
        }

        // A publisher (SubscribeData) as uid sees it.
        static object Publisher(HttpRequest request, PublisherRecord cp, long uid, Dictionary<long, Dictionary<string, long>> follows)
        {
            lock (follows)
            {
                long followed = follows.TryGetValue(uid, out var mine) && mine.TryGetValue(cp.Code, out var at) ? at : 0;
                return new
                {
                    id = cp.Catalog.Publishers.IndexOf(cp) + 1,
                    cp.Code,
                    cp.Name,
                    available = 1,
                    headPic = Reply.Absolute(request, cp.HeadPic),
                    backgroundPic = Reply.Absolute(request, "/img/" + cp.Code + "_bg.jpg"),
                    cp.Info,
                    fansCount = Fans(cp, follows),
                    fansCountFake = Fans(cp, follows),
                    updateTime = followed,
                    isFavorite = followed > 0 ? 1 : 0
                };
            }
        }
    }

    // data/catalog.json.
    public sealed class Catalog
    {
        public List<ChannelRecord> Channels { get; set; } = new List<ChannelRecord>();
        public List<PageRecord> Pages { get; set; } = new List<PageRecord>();
        [JsonPropertyName("content")] public List<ContentRecord> ContentList { get; set; } = new List<ContentRecord>();
        public List<PublisherRecord> Publishers { get; set; } = new List<PublisherRecord>();

        internal IEnumerable<ContentRecord> Contents { get { return ContentList.Select(c => Bind(c)); } }

        public PageRecord Page(string code)
        {
            PageRecord p = Pages.FirstOrDefault(x => x.Code == code);
            if (p != null) p.Catalog = this;
            return p;
        }

        public ContentRecord Content(string code)
        {
            return Bind(ContentList.FirstOrDefault(x => x.Code == code));
        }

        public PublisherRecord Publisher(string code)
        {
            PublisherRecord p = Publishers.FirstOrDefault(x => x.Code == code);
            if (p != null) p.Catalog = this;
            return p;
        }

        // What a history or a detail may name: a content record, or an episode "<series>_eNN".
        public ContentRecord Playable(string code)
        {
            ContentRecord c = Content(code);
            if (c != null || code == null) return c;
            int e = code.LastIndexOf("_e", StringComparison.Ordinal);
            ContentRecord series = e > 0 ? Content(code.Substring(0, e)) : null;
            int n;
            if (series == null || series.Kind != "series" || !int.TryParse(code.Substring(e + 2), out n) || n < 1 || n > series.Episodes) return null;
            return Bind(new ContentRecord
            {
                Code = code,
                Kind = "episode",
                Name = series.Name + " 第" + n + "集",
                VideoType = "2d",
                RenderType = "2D",
                Media = series.Media,
                Duration = series.Duration,
                Description = series.Description
            });
        }

        ContentRecord Bind(ContentRecord c)
        {
            if (c != null) c.Catalog = this;
            return c;
        }
    }

    public sealed class ChannelRecord
    {
        public string Code { get; set; } = "";
        public string Name { get; set; } = "";
        public int Type { get; set; }
        public List<ChannelRecord> Tabs { get; set; } = new List<ChannelRecord>();
    }

    public sealed class PageRecord
    {
        public string Code { get; set; } = "";
        public string Kind { get; set; } = "";
        public string Name { get; set; } = "";
        public int Layout { get; set; } = 1;
        public string Introduction { get; set; } = "";
        public string Parent { get; set; } = "";
        public List<string> Items { get; set; } = new List<string>();
        internal Catalog Catalog;
    }

    public sealed class ContentRecord
    {
        public string Code { get; set; } = "";
        public string Kind { get; set; } = "";
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public string Introduction { get; set; } = "";
        public string VideoType { get; set; } = "";
        public string RenderType { get; set; } = "";
        public string Media { get; set; } = "";
        public string Download { get; set; } = "";
        public int Duration { get; set; }
        public string Cp { get; set; } = "";
        public bool Chargeable { get; set; }
        public int Price { get; set; }
        public int FreeTime { get; set; }
        public int PlayCount { get; set; }
        public string PublishTime { get; set; } = "";
        public string Area { get; set; } = "";
        public string Age { get; set; } = "";
        public string Director { get; set; } = "";
        public string Actors { get; set; } = "";
        public float Score { get; set; }
        public bool Offline { get; set; }
        public int Episodes { get; set; }
        public int LiveStatus { get; set; }
        public bool Live { get; set; }
        public string PackType { get; set; } = "";
        public List<string> Items { get; set; } = new List<string>();
        public string Behave { get; set; } = "";
        public int MatchId { get; set; }
        public int Slot { get; set; }
        public int InteractMode { get; set; }
        public List<NodeRecord> Nodes { get; set; } = new List<NodeRecord>();
        internal Catalog Catalog;
    }

    public sealed class NodeRecord
    {
        public string Code { get; set; } = "";
        public string Title { get; set; } = "";
        public string Tip { get; set; }
        public string TipTime { get; set; }
        public string Media { get; set; }
        public List<string> Children { get; set; } = new List<string>();
    }

    public sealed class PublisherRecord
    {
        public string Code { get; set; } = "";
        public string Name { get; set; } = "";
        public string HeadPic { get; set; } = "";
        public string Info { get; set; } = "";
        public int Fans { get; set; }
        internal Catalog Catalog;
    }

    public sealed class HistoryRecord
    {
        public int Id;
        public string ProgramCode;
        public string ProgramType;
        public int PlayTime;
        public int PlayStatus;
        public int TotalPlayTime;
    }
}
