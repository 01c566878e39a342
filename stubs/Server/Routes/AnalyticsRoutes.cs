// Server stand-in (not the real backend): analytics: the BI log posts (HttpUrlDef.BIURL) kept for tests.
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;

namespace GamesMedia.Server.Routes
{
    public static class AnalyticsRoutes
    {
        public static void Map(WebApplication app, ServerState state)
        {
            // ActivityLogMgr: one ActivityLog as a JSON object {itemid, metadata, logInfo}; an array
            // keeps each element, a form body keeps its fields as one object. The client reads only
            // whether the post failed.
            app.MapPost("/vrapplog", async (HttpRequest request) =>
            {
                string body;
                using (var reader = new StreamReader(request.Body, Encoding.UTF8))
                    body = (await reader.ReadToEndAsync()).Trim();
                JsonElement records;
                try
                {
                    records = body.StartsWith("{") || body.StartsWith("[")
                        ? JsonSerializer.Deserialize<JsonElement>(body)
                        : JsonSerializer.SerializeToElement(QueryHelpers.ParseQuery(body).ToDictionary(f => f.Key, f => f.Value.ToString()));
                }
                catch (JsonException e)
                {
                    return Results.BadRequest("bad analytics record: " + e.Message);
                }
                if (records.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement record in records.EnumerateArray()) state.AddAnalyticsLog(record);
                }
                else if (records.EnumerateObject().Any())
                {
                    state.AddAnalyticsLog(records);
                }
                else
                {
                    return Results.BadRequest("empty analytics record");
                }
                return Reply.Media(null);
            });

            // For tests: every record kept so far, oldest first.
            app.MapGet("/vrapplog/list", () => Reply.Body(state.AnalyticsLogs));
        }
    }
}
