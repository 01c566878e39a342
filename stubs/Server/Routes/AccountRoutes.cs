// Server stand-in (not the real backend): accounts: password and SMS login, SMS codes, token refresh,
// the four forgot-password steps; the live rooms' list and switches of data/liverooms.json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GamesMedia.Server.Routes
{
    // A live room of data/liverooms.json: its program code, category, heat and activity switches (0/1).
    public sealed class LiveRoomRecord
    {
        public int Id { get; set; }
        public string Code { get; set; } = "";
        public string Title { get; set; } = "";
        public int Cateid { get; set; }
        public int Hot { get; set; }
        public int Lottery { get; set; }
        public int Danmu { get; set; }
    }

    public static class AccountRoutes
    {
        // Codes of the account service that the views show or act on.
        const string WrongPassword = "109", NoUser = "106", MissingField = "301", CodeWrong = "104",
            Expired = "107", ResetFailed = "108", TooFrequent = "141", BadSmsToken = "142", BadRefresh = "153";
        static readonly TimeSpan SmsTokenLife = TimeSpan.FromMinutes(10), CodeLife = TimeSpan.FromMinutes(5), ResendAfter = TimeSpan.FromSeconds(60);

        // What a run changes: SMS tokens by token (device), codes sent by phone, the forgot-password step.
        sealed class SentCode { public string Code; public DateTime Sent; }

        sealed class AccountBook
        {
            public readonly Dictionary<string, KeyValuePair<string, DateTime>> smsTokens = new Dictionary<string, KeyValuePair<string, DateTime>>();
            public readonly Dictionary<string, SentCode> codes = new Dictionary<string, SentCode>();
            // The forgot-password flow has no session field (the service kept a cookie): the account
            // last checked, and the code it validated.
            public UserRecord forgotUser;
            public string forgotValidated;
        }

        public static void Map(WebApplication app, ServerState state)
        {
            var book = new AccountBook();

            // HttpUserLogin: username, password, device_id, from, sign. A wrong password is 109, which
            // the login view counts toward its lock-out.
            app.MapPost("/unify/login/direct.do", async (HttpRequest request) =>
            {
                RequestFields f = await RequestFields.ReadAsync(request);
                if (f.Get("username").Length == 0 || f.Get("password").Length == 0) return Reply.Account(MissingField, "参数缺失");
                UserRecord user = state.FindUser(f.Get("username"));
                if (user == null) return Reply.Account(NoUser, "用户不存在");
                if (user.Password != f.Get("password")) return Reply.Account(WrongPassword, "用户名或密码错误");
                return LoggedIn(request, state, user);
            });

            // HttpGetTokenAndSendMsg: device_id, sign. A token that lets this device ask for a code.
            app.MapPost("/unify/sms/gettoken.do", async (HttpRequest request) =>
            {
                RequestFields f = await RequestFields.ReadAsync(request);
                if (f.Get("device_id").Length == 0) return Reply.Account(MissingField, "参数缺失");
                string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(8)).ToLowerInvariant();
                DateTime now = state.Clock();
                lock (book) book.smsTokens[token] = new KeyValuePair<string, DateTime>(f.Get("device_id"), now + SmsTokenLife);
                return Reply.Account(AccountCodes.Ok, "success", new { sms_token = token, expiration_time = Unix(now + SmsTokenLife), now_time = Unix(now) });
            });

            // HttpSendMsg: device_id, sms_token, mobile, ncode, sign. Texts a login code to a user's phone.
            app.MapPost("/unify/sms/login-code.do", async (HttpRequest request) =>
            {
                RequestFields f = await RequestFields.ReadAsync(request);
                string mobile = f.Get("mobile");
                if (mobile.Length == 0 || f.Get("sms_token").Length == 0) return Reply.Account(MissingField, "参数缺失");
                KeyValuePair<string, DateTime> token;
                lock (book)
                    if (!book.smsTokens.TryGetValue(f.Get("sms_token"), out token) || token.Key != f.Get("device_id") || state.Clock() >= token.Value)
                        return Reply.Account(BadSmsToken, "短信令牌无效");
                UserRecord user = state.Users.FirstOrDefault(u => u.Mobile == mobile);
                if (user == null) return Reply.Account(NoUser, "该手机号未注册");
                return SendCode(book, state, user) ? Reply.Account(AccountCodes.Ok, "success") : Reply.Account(TooFrequent, "发送过于频繁");
            });

            // HttpMsgLogin: mobile, code, ncode, from, device_id, sign. The code texted to mobile logs in once.
            app.MapPost("/unify/login/shortcut.do", async (HttpRequest request) =>
            {
                RequestFields f = await RequestFields.ReadAsync(request);
                string mobile = f.Get("mobile");
                if (mobile.Length == 0 || f.Get("code").Length == 0) return Reply.Account(MissingField, "参数缺失");
                UserRecord user = state.Users.FirstOrDefault(u => u.Mobile == mobile);
                if (user == null || !TakeCode(book, state, mobile, f.Get("code"))) return Reply.Account(CodeWrong, "sms code error");
                return LoggedIn(request, state, user);
            });

            // HttpRefreshToken: device_id, accesstoken, refreshtoken, sign. A new pair for a matching,
            // unexpired refresh token.
            app.MapPost("/unify/login/refresh-token.do", async (HttpRequest request) =>
            {
                RequestFields f = await RequestFields.ReadAsync(request);
                TokenPair pair = state.RefreshTokens(f.Get("accesstoken"), f.Get("refreshtoken"));
                if (pair == null) return Reply.Account(BadRefresh, "refreshtoken invalid");
                return Reply.Account(AccountCodes.Ok, "success", new { accesstoken = pair.AccessToken, refreshtoken = pair.RefreshToken, expiretime = pair.ExpireTime });
            });

            // Forgot password, 1: account, sign. The account the next steps act on.
            app.MapPost("/forgot/user.do", async (HttpRequest request) =>
            {
                RequestFields f = await RequestFields.ReadAsync(request);
                if (f.Get("account").Length == 0) return Forgot(MissingField, "参数缺失");
                UserRecord user = state.FindUser(f.Get("account"));
                if (user == null) return Forgot(NoUser, "用户信息查找失败");
                lock (book) { book.forgotUser = user; book.forgotValidated = null; }
                return Forgot(AccountCodes.Ok, "success");
            });

            // 2: sign only. Texts a code to the checked account's phone.
            app.MapPost("/forgot/sms-captcha.do", () =>
            {
                UserRecord user;
                lock (book) user = book.forgotUser;
                if (user == null) return Forgot(Expired, "帐号认证信息已过期");
                return SendCode(book, state, user) ? Forgot(AccountCodes.Ok, "success") : Forgot(TooFrequent, "发送过于频繁");
            });

            // 3: code, sign. The code texted in step 2.
            app.MapPost("/forgot/validate-captcha.do", async (HttpRequest request) =>
            {
                RequestFields f = await RequestFields.ReadAsync(request);
                string code = f.Get("code");
                if (code.Length == 0) return Forgot(MissingField, "参数缺失");
                lock (book)
                {
                    if (book.forgotUser == null) return Forgot(Expired, "帐号认证信息已过期");
                    if (!TakeCode(book, state, book.forgotUser.Mobile, code)) return Forgot(CodeWrong, "安全码验证失败");
                    book.forgotValidated = code;
                }
                return Forgot(AccountCodes.Ok, "success");
            });

            // 4: password, code, sign. Sets the new password (5-19 characters) with the validated code;
            // the account's tokens end.
            app.MapPost("/forgot/reset.do", async (HttpRequest request) =>
            {
                RequestFields f = await RequestFields.ReadAsync(request);
                string password = f.Get("password");
                if (password.Length == 0 || f.Get("code").Length == 0) return Forgot(MissingField, "参数缺失");
                lock (book)
                {
                    if (book.forgotUser == null) return Forgot(Expired, "帐号认证信息已过期");
                    if (book.forgotValidated != f.Get("code")) return Forgot(CodeWrong, "验证码验证失败");
                    if (password.Length < 5 || password.Length > 19) return Forgot(ResetFailed, "重置密码失败");
                    book.forgotUser.Password = password;
                    state.RevokeTokens(book.forgotUser.UserId);
                    book.forgotUser = null;
                    book.forgotValidated = null;
                }
                return Forgot(AccountCodes.Ok, "success");
            });

            List<LiveRoomRecord> rooms = state.ReadData<List<LiveRoomRecord>>("liverooms.json");

            // HttpActivityConsult: code, sign. The live program's gift-box (lottery) and comment switches.
            app.MapGet("/newVR-service/appservice/live/getLiveConfigByCode", (HttpRequest request) =>
            {
                LiveRoomRecord room = rooms.FirstOrDefault(r => r.Code == request.Query["code"]);
                if (room == null) return Reply.Media(null, "404", "直播不存在");
                return Reply.Media(new { lottery = room.Lottery, danmu = room.Danmu });
            });

            // HttpLiveVRRoomList: cateid (0: all), limit, offset, orderby (1: hottest first, else by id),
            // client fields, sign.
            app.MapGet("/room/list", (HttpRequest request) =>
            {
                int cateid, limit, offset;
                int.TryParse(request.Query["cateid"], out cateid);
                if (!int.TryParse(request.Query["limit"], out limit) || limit <= 0) limit = 10;
                int.TryParse(request.Query["offset"], out offset);
                IEnumerable<LiveRoomRecord> list = rooms.Where(r => cateid == 0 || r.Cateid == cateid);
                list = request.Query["orderby"] == "1" ? list.OrderByDescending(r => r.Hot) : list.OrderBy(r => r.Id);
                List<LiveRoomRecord> all = list.ToList();
                return Reply.Account(AccountCodes.Ok, "success", new
                {
                    total = all.Count,
                    list = all.Skip(Math.Max(0, offset)).Take(limit).Select(r => new { id = r.Id, code = r.Code, title = r.Title, cateid = r.Cateid, hot = r.Hot })
                });
            });
        }

        // The login answer (direct and shortcut): a new token pair and the user's profile.
        static IResult LoggedIn(HttpRequest request, ServerState state, UserRecord user)
        {
            TokenPair pair = state.IssueTokens(user);
            return Reply.Account(AccountCodes.Ok, "success", new
            {
                accesstoken = pair.AccessToken,
                refreshtoken = pair.RefreshToken,
                expiretime = pair.ExpireTime,
                heliosid = user.UserId.ToString(),
                username = user.Nickname,
                avatar = Reply.Absolute(request, user.Avatar),
                mobile = user.Mobile,
                reg_type = "mobile",
                nick_is_repetitive = "0"
            });
        }

        // The forgot-password envelope: status as a number beside the code string; data null.
        static IResult Forgot(string code, string msg)
        {
            return Reply.Body(new { status = code == AccountCodes.Ok ? 200 : int.Parse(code), code, msg, redirect = "", data = (object)null });
        }

        // A new six-digit code to the user's phone (the SMS gateway's part: printed), unless one went
        // out less than a minute ago.
        static bool SendCode(AccountBook book, ServerState state, UserRecord user)
        {
            DateTime now = state.Clock();
            string code;
            lock (book)
            {
                SentCode last;
                if (book.codes.TryGetValue(user.Mobile, out last) && now < last.Sent + ResendAfter) return false;
                code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
                book.codes[user.Mobile] = new SentCode { Code = code, Sent = now };
            }
            Console.WriteLine("[sms] to " + user.Mobile + ": 验证码 " + code);
            return true;
        }

        // True once for the unexpired code last texted to mobile.
        static bool TakeCode(AccountBook book, ServerState state, string mobile, string code)
        {
            lock (book)
            {
                SentCode sent;
                if (!book.codes.TryGetValue(mobile, out sent) || sent.Code != code || state.Clock() >= sent.Sent + CodeLife) return false;
                book.codes.Remove(mobile);
                return true;
            }
        }

        static long Unix(DateTime utc)
        {
            return new DateTimeOffset(utc, TimeSpan.Zero).ToUnixTimeSeconds();
        }
    }
}
