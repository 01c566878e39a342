// Server stand-in (not the real backend): the data of data/*.json and what a run changes (tokens, ...); the tokens are
// kept in a file of the app's data folder when one is given, so a later run knows them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GamesMedia.Server
{
    // How an access token stands: the account service answers 152 for an expired one.
    public enum TokenCheck
    {
        Valid,
        Expired,
        Unknown
    }

    // A user of data/users.json.
    public sealed class UserRecord
    {
        [JsonPropertyName("userId")] public long UserId { get; set; }
        // The login name: the phone number.
        [JsonPropertyName("userName")] public string UserName { get; set; } = "";
        [JsonPropertyName("password")] public string Password { get; set; } = "";
        [JsonPropertyName("nickname")] public string Nickname { get; set; } = "";
        // A path on this server ("/avatar/10001.png"); answers make it absolute.
        [JsonPropertyName("avatar")] public string Avatar { get; set; } = "";
        [JsonPropertyName("mobile")] public string Mobile { get; set; } = "";
        [JsonPropertyName("ncode")] public string Ncode { get; set; } = "86";
        [JsonPropertyName("gender")] public string Gender { get; set; } = "";
        [JsonPropertyName("birthday")] public string Birthday { get; set; } = "";
        [JsonPropertyName("area")] public string Area { get; set; } = "";
        [JsonPropertyName("email")] public string Email { get; set; } = "";
        // The coin balance (mivetixCurrency/userAmount).
        [JsonPropertyName("coins")] public int Coins { get; set; }
    }

    // An access/refresh token pair issued to a user.
    public sealed class TokenPair
    {
        public string AccessToken { get; internal set; }
        public string RefreshToken { get; internal set; }
        public long UserId { get; internal set; }
        public DateTime ExpiresAt { get; internal set; }
        public DateTime RefreshExpiresAt { get; internal set; }

        // The access token's expiry in Unix seconds (the answers' "expiretime").
        public long ExpireTime { get { return new DateTimeOffset(ExpiresAt, TimeSpan.Zero).ToUnixTimeSeconds(); } }
    }

    public sealed class ServerState
    {
        public static readonly JsonSerializerOptions DataJson = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };

        readonly object gate = new object();
        readonly Dictionary<string, TokenPair> byAccess = new Dictionary<string, TokenPair>();
        readonly Dictionary<string, TokenPair> byRefresh = new Dictionary<string, TokenPair>();

        ServerState(string dataDir, List<UserRecord> users)
        {
            DataDir = dataDir;
            Users = users;
        }

        public static ServerState Load(string dataDir, string keepDir = null)
        {
            string full = Path.GetFullPath(dataDir);
            var users = JsonSerializer.Deserialize<List<UserRecord>>(File.ReadAllText(Path.Combine(full, "users.json")), DataJson);
            var state = new ServerState(full, users ?? new List<UserRecord>());
            if (keepDir == null) return state;
            state.keepFile = Path.Combine(keepDir, "server-tokens.txt");
            // One pair a line: access, refresh, user id, expiry and refresh expiry (UTC ticks).
            foreach (string line in File.Exists(state.keepFile) ? File.ReadAllLines(state.keepFile) : new string[0])
            {
                string[] w = line.Split(' ');
                var pair = new TokenPair { AccessToken = w[0], RefreshToken = w[1], UserId = long.Parse(w[2]),
                    ExpiresAt = new DateTime(long.Parse(w[3]), DateTimeKind.Utc), RefreshExpiresAt = new DateTime(long.Parse(w[4]), DateTimeKind.Utc) };
                state.byAccess[pair.AccessToken] = pair;
                state.byRefresh[pair.RefreshToken] = pair;
            }
            return state;
        }

        string keepFile;

        // Writes the pairs to the keep file; called under the gate.
        void Keep()
        {
            if (keepFile != null)
                File.WriteAllLines(keepFile, byAccess.Values.Select(p => p.AccessToken + " " + p.RefreshToken + " " + p.UserId + " " + p.ExpiresAt.Ticks + " " + p.RefreshExpiresAt.Ticks));
        }

        public string DataDir { get; }

        public IReadOnlyList<UserRecord> Users { get; }

        // Token lifetimes and the clock (UTC); tests may shorten or move them.
        public TimeSpan AccessTokenLifetime { get; set; } = TimeSpan.FromHours(2);

        public TimeSpan RefreshTokenLifetime { get; set; } = TimeSpan.FromDays(30);

        public Func<DateTime> Clock { get; set; } = () => DateTime.UtcNow;

        // Reads data/<fileName> as T (for the areas' own data files).
        public T ReadData<T>(string fileName)
        {
            return JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(DataDir, fileName)), DataJson);
        }

        // By login name or phone number.
        public UserRecord FindUser(string userName)
        {
            if (string.IsNullOrEmpty(userName)) return null;
            return Users.FirstOrDefault(u => u.UserName == userName) ?? Users.FirstOrDefault(u => u.Mobile == userName);
        }

        public UserRecord FindUserById(long userId)
        {
            return Users.FirstOrDefault(u => u.UserId == userId);
        }

        // A new pair for user; earlier pairs stay valid until they expire.
        public TokenPair IssueTokens(UserRecord user)
        {
            DateTime now = Clock();
            var pair = new TokenPair
            {
                AccessToken = NewToken(),
                RefreshToken = NewToken(),
                UserId = user.UserId,
                ExpiresAt = now + AccessTokenLifetime,
                RefreshExpiresAt = now + RefreshTokenLifetime
            };
            lock (gate)
            {
                byAccess[pair.AccessToken] = pair;
                byRefresh[pair.RefreshToken] = pair;
                Keep();
            }
            return pair;
        }

        // The user behind an access token, or why there is none.
        public TokenCheck CheckAccessToken(string accessToken, out UserRecord user)
        {
            user = null;
            TokenPair pair;
            lock (gate)
            {
                if (string.IsNullOrEmpty(accessToken) || !byAccess.TryGetValue(accessToken, out pair)) return TokenCheck.Unknown;
            }
            if (Clock() >= pair.ExpiresAt) return TokenCheck.Expired;
            user = FindUserById(pair.UserId);
            return user == null ? TokenCheck.Unknown : TokenCheck.Valid;
        }

        public UserRecord UserByAccessToken(string accessToken)
        {
            UserRecord user;
            return CheckAccessToken(accessToken, out user) == TokenCheck.Valid ? user : null;
        }

        // A new pair for a matching, unexpired refresh token (the access token may have expired);
        // the old pair is dropped. Null when they do not match.
        public TokenPair RefreshTokens(string accessToken, string refreshToken)
        {
            TokenPair old;
            lock (gate)
            {
                if (string.IsNullOrEmpty(refreshToken) || !byRefresh.TryGetValue(refreshToken, out old)) return null;
                if (!string.IsNullOrEmpty(accessToken) && old.AccessToken != accessToken) return null;
                if (Clock() >= old.RefreshExpiresAt) return null;
                byAccess.Remove(old.AccessToken);
                byRefresh.Remove(old.RefreshToken);
                Keep();
            }
            UserRecord user = FindUserById(old.UserId);
            return user == null ? null : IssueTokens(user);
        }

        // Makes an access token expired now (its refresh token stays usable).
        public bool ExpireAccessToken(string accessToken)
        {
            lock (gate)
            {
                TokenPair pair;
                if (accessToken == null || !byAccess.TryGetValue(accessToken, out pair)) return false;
                pair.ExpiresAt = Clock();
                Keep();
                return true;
            }
        }

        // Drops every pair of a user (logout, password change).
        public void RevokeTokens(long userId)
        {
            lock (gate)
            {
                foreach (TokenPair pair in byAccess.Values.Where(p => p.UserId == userId).ToList())
                {
                    byAccess.Remove(pair.AccessToken);
                    byRefresh.Remove(pair.RefreshToken);
                }
                Keep();
            }
        }

        // The analytics records posted to /vrapplog (ActivityLogMgr), oldest first.
        readonly List<JsonElement> analyticsLogs = new List<JsonElement>();

        public void AddAnalyticsLog(JsonElement record)
        {
            lock (gate) analyticsLogs.Add(record.Clone());
        }

        // A copy of the records kept so far.
        public List<JsonElement> AnalyticsLogs
        {
            get { lock (gate) return new List<JsonElement>(analyticsLogs); }
        }

        // The comment rooms (Zennerix room/comein): one per video, numbered from 1001, each with the
        // message sockets listening in it.
        readonly Dictionary<string, string> roomByVideo = new Dictionary<string, string>();
        readonly Dictionary<string, List<WebSocket>> roomListeners = new Dictionary<string, List<WebSocket>>();

        // The room id of a video, made on its first call.
        public string EnterRoom(string type, string sid)
        {
            lock (gate)
            {
                string key = type + "/" + sid, roomId;
                if (!roomByVideo.TryGetValue(key, out roomId))
                {
                    roomId = (1001 + roomByVideo.Count).ToString();
                    roomByVideo[key] = roomId;
                    roomListeners[roomId] = new List<WebSocket>();
                }
                return roomId;
            }
        }

        public bool RoomExists(string roomId)
        {
            lock (gate) return roomId != null && roomListeners.ContainsKey(roomId);
        }

        public void AddRoomListener(string roomId, WebSocket socket)
        {
            lock (gate) roomListeners[roomId].Add(socket);
        }

        public void RemoveRoomListener(string roomId, WebSocket socket)
        {
            lock (gate) roomListeners[roomId].Remove(socket);
        }

        // A copy of the sockets listening in a room.
        public List<WebSocket> RoomListeners(string roomId)
        {
            lock (gate) return new List<WebSocket>(roomListeners[roomId]);
        }

        static string NewToken()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        }
    }
}
