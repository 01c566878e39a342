// Server stand-in (not the real backend): boot: the stored-token user info, the scene-bundle URL prefix, images.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GamesMedia.Server.Routes
{
    public static class BootRoutes
    {
        public static void Map(WebApplication app, ServerState state)
        {
            // HttpGetUserInfo: accesstoken, device_id, sign (not checked).
            app.MapPost("/unify/user/getinfo.do", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                UserRecord user;
                switch (state.CheckAccessToken(fields.Get("accesstoken"), out user))
                {
                    case TokenCheck.Expired:
                        return Reply.Account(AccountCodes.TokenExpired, "accesstoken expired");
                    case TokenCheck.Unknown:
                        return Reply.Account(AccountCodes.TokenInvalid, "accesstoken invalid");
                }
                bool hasEmail = user.Email.Length > 0;
                return Reply.Account(AccountCodes.Ok, "success", new
                {
                    account_id = user.UserId.ToString(),
                    nickname = user.Nickname,
                    avatar = Reply.Absolute(request, user.Avatar),
                    mobile = user.Mobile,
                    ncode = user.Ncode,
                    email_security = hasEmail ? "1" : "0",
                    email_status = hasEmail ? "1" : "0",
                    email_pwd = user.Password.Length > 0 ? "1" : "0",
                    gender = user.Gender,
                    gender_detail = user.Gender == "1" ? "male" : user.Gender == "2" ? "female" : "",
                    birthday = user.Birthday,
                    area = user.Area,
                    bandwidth = "",
                    is_moretv = 0,
                    wb = "0",
                    qq = "0",
                    wx = "0",
                    db = "0"
                });
            });

            // ApplicationSetting.Init: the prefix of scene bundle URLs, on this server.
            app.MapGet("/newVR-service/appservice/scene/getDownloadUrlPrefix", (HttpRequest request) =>
                Reply.Media(Reply.BaseUrl(request) + "/scenes/"));

            // HttpUrlDef.Texture / TextureEtc: the image at url resized to width x height; a side
            // of 0 or less (-1 = original size) gives 4.
            app.MapGet("/image/change", (HttpRequest request) =>
            {
                int width, height;
                if (!int.TryParse(request.Query["width"], out width) || width <= 0) width = 4;
                if (!int.TryParse(request.Query["height"], out height) || height <= 0) height = 4;
                return Results.Bytes(Png.Blank(width, height), "image/png");
            });

            // Any other GET of a .png/.jpg (avatars, posters, icons): a blank 4x4 PNG. The fallback
            // comes after every mapped route; anything else is 404.
            app.MapFallback("/{**path}", (HttpRequest request, string path) =>
            {
                string p = (path ?? "").ToLowerInvariant();
                if (HttpMethods.IsGet(request.Method) && (p.EndsWith(".png") || p.EndsWith(".jpg") || p.EndsWith(".jpeg")))
                    return Results.Bytes(Png.Blank(4, 4), "image/png");
                return Results.NotFound();
            });
        }
    }
}
