// Server stand-in (not the real backend): helpers for the routes: request fields and the answers' envelopes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;

namespace GamesMedia.Server
{
    // A request's fields: the query, then the body (form, multipart or a JSON object) over it.
    public sealed class RequestFields : Dictionary<string, string>
    {
        RequestFields() : base(StringComparer.Ordinal) { }

        public static async Task<RequestFields> ReadAsync(HttpRequest request)
        {
            var fields = new RequestFields();
            foreach (KeyValuePair<string, StringValues> q in request.Query) fields[q.Key] = q.Value.ToString();
            if (request.ContentType != null && request.ContentType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
            {
                IFormCollection form = await request.ReadFormAsync();
                foreach (KeyValuePair<string, StringValues> f in form) fields[f.Key] = f.Value.ToString();
                return fields;
            }
            string body;
            using (var reader = new StreamReader(request.Body, Encoding.UTF8))
                body = await reader.ReadToEndAsync();
            body = body.Trim();
            if (body.StartsWith("{"))
            {
                // The scripts' JSON posts come with the form content type too.
                using (JsonDocument doc = JsonDocument.Parse(body))
                {
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                        fields[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
                }
            }
            else if (body.Length > 0)
            {
                foreach (KeyValuePair<string, StringValues> f in QueryHelpers.ParseQuery(body)) fields[f.Key] = f.Value.ToString();
            }
            return fields;
        }

        // The field's value, or def when it is missing.
        public string Get(string name, string def = "")
        {
            string value;
            return TryGetValue(name, out value) && value != null ? value : def;
        }

        public int GetInt(string name, int def)
        {
            int value;
            return int.TryParse(Get(name), out value) ? value : def;
        }
    }

    public static class Reply
    {
        // Chinese text stays as is; LitJson reads it either way.
        public static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static IResult Body(object body)
        {
            return Results.Json(body, Json);
        }

        // The account service's envelope: code "0" on success, a numeric string otherwise.
        public static IResult Account(string code, string msg, object data = null)
        {
            return Body(new { code, msg, data });
        }

        // The media services' envelope: code "200" on success.
        public static IResult Media(object data, string code = "200", string msg = "success")
        {
            return Body(new { code, msg, data });
        }

        // scheme://host of the request (this server as the client reached it), no trailing slash.
        public static string BaseUrl(HttpRequest request)
        {
            return request.Scheme + "://" + request.Host.Value;
        }

        // A path on this server made absolute for the asking client; absolute URLs stay as they are.
        public static string Absolute(HttpRequest request, string path)
        {
            if (string.IsNullOrEmpty(path) || path.Contains("://")) return path ?? "";
            return BaseUrl(request) + "/" + path.TrimStart('/');
        }
    }

    public static class AccountCodes
    {
        public const string Ok = "0";
        // An unknown or malformed access token.
        public const string TokenInvalid = "151";
        // The access token has expired: HttpGetUserInfo refreshes it and asks again.
        public const string TokenExpired = "152";
    }
}
