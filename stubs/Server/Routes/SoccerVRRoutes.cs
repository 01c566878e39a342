// Server stand-in (not the real backend): the football viewer's match service: the welcome list, a match's
// data (?MatchID=N), its pushes played from data/football/<id>.json in time order, and its streams.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GamesMedia.Server.Routes
{
    // A match file: MatchID, Kind (Live, Trailer or Replay), Title, StartOffsetMinutes (its kick-off
    // against the server's start), DurationSeconds (of the replay stream), Initial (CameraSlot,
    // VideoStream), TeamInformation, TeamPlayerInformation, Statistic, Scoreboard, and Pushes
    // [{Time (seconds after kick-off), Path, Data}].
    public static class SoccerVRRoutes
    {
        public static void Map(WebApplication app, ServerState state)
        {
            long serverStart = new DateTimeOffset(state.Clock(), TimeSpan.Zero).ToUnixTimeMilliseconds();
            string folder = Path.Combine(state.DataDir, "football");
            Dictionary<string, JsonObject> matches = Directory.GetFiles(folder, "*.json")
                .Select(f => JsonNode.Parse(File.ReadAllText(f)).AsObject())
                .ToDictionary(m => (string)m["MatchID"].ToString());

            long StartTime(JsonObject m) { return serverStart + (long)m["StartOffsetMinutes"] * 60000; }
            long Now() { return new DateTimeOffset(state.Clock(), TimeSpan.Zero).ToUnixTimeMilliseconds(); }
            // A live match's pushes up to now; a replay has had them all.
            List<JsonObject> PushesSoFar(JsonObject m)
            {
                double elapsed = (Now() - StartTime(m)) / 1000.0;
                return (m["Pushes"]?.AsArray() ?? new JsonArray()).Select(p => p.AsObject())
                    .Where(p => (string)m["Kind"] == "Replay" || (double)p["Time"] <= elapsed)
                    .OrderBy(p => (double)p["Time"]).ToList();
            }
            JsonObject Match(HttpRequest request)
            {
                JsonObject m;
                return matches.TryGetValue(request.Query["MatchID"].ToString(), out m) && m["Initial"] != null ? m : null;
            }
            IResult Json(JsonNode node) { return Results.Text(node.ToJsonString(), "application/json", Encoding.UTF8); }
            IResult Part(HttpRequest request, Func<JsonObject, JsonNode> part)
            {
                JsonObject m = Match(request);
                return m == null ? Results.NotFound("no match " + request.Query["MatchID"]) : Json(part(m));
            }
            JsonObject Entry(JsonObject m)
            {
                // Behavior: the link the welcome row's BehaviorTrigger evaluates (a trailer's shows the not-started notice).
                string link = ((string)m["Kind"] == "Replay" ? "replay://replay" : "live://live") + "?MatchID=" + (int)m["MatchID"];
                return new JsonObject { ["MatchID"] = (int)m["MatchID"], ["Title"] = (string)m["Title"], ["LiveStartTime"] = StartTime(m), ["Behavior"] = link };
            }

            // SceneWelcome: the live match, the next one (trailer) and the replays.
            app.MapGet("/Data/WelcomeData", () =>
            {
                var welcome = new JsonObject();
                var replays = new JsonArray();
                foreach (JsonObject m in matches.Values.OrderBy(m => (int)m["MatchID"]))
                {
                    string kind = (string)m["Kind"];
                    if (kind == "Replay") replays.Add(Entry(m));
                    else if (!welcome.ContainsKey(kind)) welcome[kind] = Entry(m);
                }
                welcome["Replay"] = replays;
                return Json(welcome);
            });

            app.MapGet("/Data/GameInformation/Initial", (HttpRequest request) => Part(request, m =>
            {
                JsonObject initial = m["Initial"].DeepClone().AsObject();
                initial["LiveStartTime"] = StartTime(m);
                return initial;
            }));
            app.MapGet("/Data/GameInformation/RealTime/Pull_Push/TeamInformation", (HttpRequest request) => Part(request, m => m["TeamInformation"].DeepClone()));
            app.MapGet("/Data/GameInformation/RealTime/Pull/Statistic", (HttpRequest request) => Part(request, m => m["Statistic"].DeepClone()));

            // The players with the cards the referee has given so far.
            app.MapGet("/Data/GameInformation/RealTime/Pull_Push/TeamPlayerInformation", (HttpRequest request) => Part(request, m =>
            {
                JsonNode teams = m["TeamPlayerInformation"].DeepClone();
                foreach (JsonObject push in PushesSoFar(m).Where(p => ((string)p["Path"]).EndsWith("/Referee")))
                {
                    string card = (string)push["Data"]["Action"]?["CardGiven"];
                    if (card == null) continue;
                    foreach (JsonNode team in teams.AsArray())
                        foreach (JsonNode player in team["Player"].AsArray())
                            if ((string)player["Name"] == (string)push["Data"]["Player"] && (string)team["Team"] == (string)push["Data"]["Team"])
                                player["Card"][card] = (int)player["Card"][card] + 1;
                }
                return teams;
            }));

            // The score of the last GameScore push so far.
            app.MapGet("/Data/GameInformation/RealTime/Pull/Scoreboard", (HttpRequest request) => Part(request, m =>
            {
                JsonObject board = m["Scoreboard"].DeepClone().AsObject();
                JsonObject last = PushesSoFar(m).LastOrDefault(p => ((string)p["Path"]).EndsWith("/GameScore"));
                if (last != null) board["Score"] = last["Data"]["Score"].DeepClone();
                return board;
            }));

            // VRData.WaitForReviewData and the app's persistent connection: the pushes so far, [{Path, Data}].
            IResult Pushes(HttpRequest request)
            {
                return Part(request, m => new JsonArray(PushesSoFar(m).Select(p => (JsonNode)new JsonObject { ["Path"] = p["Path"].DeepClone(), ["Data"] = p["Data"].DeepClone() }).ToArray()));
            }
            app.MapGet("/Review", (HttpRequest request) => Pushes(request));
            app.MapGet("/Push", (HttpRequest request) => Pushes(request));

            // The streams of Initial/VideoStream, in the decoder stand-in's format (MediaRoutes): a live
            // stream has no end, a replay lasts the match's DurationSeconds.
            app.MapMethods("/football/{id}/{name}", new[] { "GET", "HEAD" }, (string id, string name) =>
            {
                JsonObject m;
                if (!matches.TryGetValue(id, out m) || m["Initial"] == null) return Results.NotFound();
                bool replay = name.EndsWith("_replay.mp4");
                int ms = replay ? (int)m["DurationSeconds"] * 1000 : 0;
                byte[] file = new byte[MediaRoutes.HeaderSize + (long)ms * MediaRoutes.Rate / 1000];
                Array.Fill(file, (byte)' ');
                Encoding.ASCII.GetBytes("VRMEDIA duration=" + ms + " rate=" + MediaRoutes.Rate + "\n").CopyTo(file, 0);
                return Results.Bytes(file, "video/mp4", enableRangeProcessing: true);
            });
        }
    }
}
