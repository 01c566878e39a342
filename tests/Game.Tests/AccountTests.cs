/*
 * Drives the account area end to end through a host session: each test opens views with the same
 * scripted calls the home page makes, types into fields, clicks buttons and then reads the view
 * texts, the notifications posted, the stored login tokens and the server's own state. Run owns
 * one session per test: it redirects the console so that tests can count request lines and read
 * texted codes, clears observers left by destroyed views, and can bring the app to its home page
 * first. Most tests post login results through NotificationCenter and collect them with Heard,
 * which must be registered before the action they observe. Later tests call the HTTP helpers, the
 * keyboards, the wait and warning widgets, the media cache and WebImage directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using GamesMedia.Host;
using LitJson;
using RallaLia.Data;
using RallaLia.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Accounts: the login views opened as the home page opens them, the account service stand-in,
    // the VR keyboard, the wait/warning widgets and the account area's public calls.
    public class AccountTests
    {
        /// <summary>
        /// Root is the hierarchy path of the player's view root; Login is the login view under it,
        /// and every field and button path below is built from these two.
        /// </summary>
        const string Root = "VRPlayer/ViewRoot/", Login = Root + "UserLogin";
        /// <summary>
        /// The home page's coin button handler; with no user logged in, the login view opens under
        /// Login, and after a login the coin view opens instead, as the coin test relies on.
        /// </summary>
        const string OpenLogin = "call HomePageRightView(Clone)/HomePageRightView HomePageRightView.OnMivetixCoinButton";

        // A host run with its console (the app's and the server's log) captured.
        sealed class Run : IDisposable
        {
            /// <summary>
            /// Kept so that Dispose can put the original console back after the run.
            /// </summary>
            readonly TextWriter console = Console.Out;
            readonly StringWriter log = new StringWriter();
            public readonly HostSession S;

            public Run(bool home = true)
            {
                // Synchronized makes concurrent writers take turns, so lines written by the app
                // and by the server while a request is in flight are not torn in the captured log.
                Console.SetOut(TextWriter.Synchronized(log));
                // Observers are cleaned after the start, so anything registered during start-up is
                // cleaned as well.
                S = HostSession.Start();
                // As in a new app, no observers of the views that an earlier run left open.
                Dictionary<int, Action<object>> observers = NotificationCenter.GetInstance().notificationDelegateDict;
                // Keys are copied with ToList because each value is replaced inside the loop, and
                // writing to a dictionary while enumerating its live key collection throws.
                foreach (int key in observers.Keys.ToList())
                    observers[key] = (Action<object>)Delegate.Combine(observers[key]?.GetInvocationList()
                        .Where(d => !(d.Target is UnityEngine.Object o) || o != null).ToArray() ?? new Delegate[0]);
                // Run(false) stops here, with no scene started, for tests that set up their own
                // start or call the HTTP helpers directly.
                if (!home) return;
                // The launcher's start sequence: the test flag off with version 100, an empty user
                // sync that leaves no user logged in, the start scene, and 6 s to pass the splash
                // and reach the home page.
                Do("msg EVENT_SEND_ISTEST^client^{\"isTest\":false,\"versionCode\":100,\"versionName\":\"1.0.0\",\"deviceId\":\"D0001\"}",
                    "msg PLUGIN_SYN_DATA^UserInfo^", "msg StartScene^startScene", "wait 6");
            }

            /// <summary>
            /// Commands run in order on the host, so each wait advances the engine before the next
            /// command starts.
            /// </summary>
            public void Do(params string[] commands)
            {
                foreach (string c in commands) S.Execute(c);
            }

            /// <summary>
            /// Escape makes the text a literal pattern; the count covers the whole log captured
            /// since the run began, so tests compare against an earlier count when a start-up
            /// request may also match.
            /// </summary>
            public int Count(string text) { return Regex.Matches(log.ToString(), Regex.Escape(text)).Count; }

            // The code the SMS gateway (the server's log) last texted to mobile.
            public string Code(string mobile)
            {
                // Last() picks the newest code when several were texted and throws if none was;
                // the six-digit group is the code itself, which the test then types into the code
                // field.
                return Regex.Matches(log.ToString(), @"\[sms\] to " + mobile + @": 验证码 (\d{6})").Last().Groups[1].Value;
            }

            // The views closed as the app closes them, so that no observer of theirs outlives the run.
            public void Dispose() { ContextManager.Instance.BackToSplash(); S.Dispose(); Console.SetOut(console); }
        }

        /// <summary>
        /// Resolves a hierarchy path and returns the component of type T on it, so tests can read a
        /// view's live state.
        /// </summary>
        static T Find<T>(string path) { return EngineLoop.FindPath(path).GetComponent<T>(); }

        /// <summary>
        /// The list's Add method becomes the observer, so each object posted under key is appended
        /// in order; call this before the action so the first post is not missed.
        /// </summary>
        static List<object> Heard(int key)
        {
            var heard = new List<object>();
            NotificationCenter.GetInstance().AddObsever(key, heard.Add);
            return heard;
        }

        /// <summary>
        /// Reads one entry of the LoginToken preference group, where the app keeps its access and
        /// refresh tokens.
        /// </summary>
        static string Token(string key) { return new PlayerPref("LoginToken").GetString(key); }

        /// <summary>
        /// Covers three stages of password login: a local format refusal, the server's refusal, and
        /// then a successful login.
        /// </summary>
        [Fact]
        public void PasswordLoginRefusesABadNumberShowsTheServersRefusalAndLogsIn()
        {
            // Opening the login and then waiting 1 s lets the view open before anything is typed
            // into it.
            using (var r = new Run())
            {
                List<object> results = Heard(NotificationDefine.LOGIN_RESULT);
                r.Do(OpenLogin, "wait 1", "type " + Login + "/username 12800000000", "type " + Login + "/password test1234",
                    "click " + Login + "/loginBtn", "wait 1");
                // The 128… number fails the client's phone format check, so the refusal is local
                // and, as the next assertion shows, no login request reaches the server.
                Assert.Equal("手机号格式有误", Find<Text>(Login + "/stateshow").text);
                Assert.Equal(0, r.Count("POST /unify/login/direct.do"));

                r.Do("type " + Login + "/username 13800000001", "type " + Login + "/password test12",
                    "click " + Login + "/loginBtn", "wait 1");
                // A well-formed number with the wrong password reaches the server, and its refusal
                // is shown in red with result state 109.
                Assert.Equal("用户名或密码错误", Find<Text>(Login + "/stateshow").text);
                Assert.Equal(Color.red, Find<Text>(Login + "/stateshow").color);
                Assert.Equal(109, ((LoginResultMsg)results.Last()).state);

                r.Do("type " + Login + "/password test1234", "click " + Login + "/loginBtn", "wait 1");
                Assert.Equal("登录成功", Find<Text>(Login + "/stateshow").text);
                // A success posts a result whose msg names the login path, here UserLogin, and
                // stores tokens that the server maps back to user 10001.
                Assert.Equal("UserLogin", ((LoginResultMsg)results.Last()).msg);
                Assert.Equal(10001, PluginDataManager.GetInstance().userInfo.mwid);
                Assert.Equal(10001, r.S.Server.State.UserByAccessToken(Token("accesstoken")).UserId);
            }
        }

        /// <summary>
        /// Tests the lock after ten failed logins: a count kept per user name and per day, which
        /// survives closing and reopening the view and lifts after 600 s.
        /// </summary>
        [Fact]
        public void TenFailuresOfOneNameInADayLockTheButtonFor600SecondsAcrossReopenings()
        {
            // On a device whose dates are day-first.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // A de-DE culture formats and parses dates day-first, so the stored day of the failure
            // count must still match under it; the finally block restores the culture for other
            // tests.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                using (var r = new Run())
                {
                    r.Do(OpenLogin, "wait 1");
                    // Ten wrong passwords for one number, each sent to the server, 0.5 s apart.
                    for (int i = 0; i < 10; i++)
                    {
                        // The count is the name's stored one: reopening the view half way keeps it.
                        if (i == 5) r.Do("call " + Login + " UserLoginView.OnBackBtnClick", "wait 1", OpenLogin, "wait 1");
                        r.Do("type " + Login + "/username 13900000002", "type " + Login + "/password wrong1",
                            "click " + Login + "/loginBtn", "wait 0.5");
                    }
                    // The right password on the eleventh try still gets the wait message, and the
                    // request count of 10 shows that this try was refused locally.
                    r.Do("type " + Login + "/password vr_2024", "click " + Login + "/loginBtn", "wait 1");
                    Assert.Equal("登录次数过于频繁，请10分钟后再试", Find<Text>(Login + "/stateshow").text);
                    Assert.Equal(10, r.Count("POST /unify/login/direct.do"));

                    // After 600 s of engine time the lock has passed and the same credentials log
                    // in.
                    r.Do("wait 600", "click " + Login + "/loginBtn", "wait 1");
                    Assert.Equal("登录成功", Find<Text>(Login + "/stateshow").text);
                }
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Tests SMS login: the code is sent, the button counts down, and the texted code logs the
        /// user in.
        /// </summary>
        [Fact]
        public void SmsLoginSendsACodeCountsDownAndLogsInWithIt()
        {
            const string view = Root + "MsgLogin";
            using (var r = new Run())
            {
                List<object> results = Heard(NotificationDefine.LOGIN_RESULT);
                // The login view's SMS button swaps it for the MsgLogin view, whose username,
                // sendMsgBtn, password and loginBtn paths are used below.
                r.Do(OpenLogin, "wait 1", "call " + Login + " UserLoginView.MsgLoginBtnClicked", "wait 1",
                    "type " + view + "/username 15700000003", "click " + view + "/sendMsgBtn", "wait 3");
                Assert.Equal("验证码已发送，请查看手机短信", Find<Text>(view + "/stateshow").text);
                // After about 3 s the send button's label is a countdown in seconds; the pattern
                // accepts 57s to 59s so that frame timing cannot break the test.
                Assert.Matches("^5[789]s$", Find<Button>(view + "/sendMsgBtn").GetComponentInChildren<Text>().text);

                // Code() reads the six digits the server's SMS log sent to this number, and the
                // view's password field is where the code goes.
                r.Do("type " + view + "/password " + r.Code("15700000003"), "click " + view + "/loginBtn", "wait 1");
                Assert.Equal("msgLogin", ((LoginResultMsg)results.Last()).msg);
                Assert.Equal(10003, r.S.Server.State.UserByAccessToken(Token("accesstoken")).UserId);
            }
        }

        /// <summary>
        /// Tests the forgotten-password path: the code must match, the new password must pass the
        /// local rules, and a successful reset logs the user in and closes the login view.
        /// </summary>
        [Fact]
        public void ForgottenPasswordChecksTheCodeAndTheLocalRulesThenResetsAndLogsIn()
        {
            const string sms = Root + "ForgetPassword_sendSMS", reset = Root + "ChangePassword";
            using (var r = new Run())
            {
                List<object> results = Heard(NotificationDefine.LOGIN_RESULT);
                r.Do(OpenLogin, "wait 1", "call " + Login + " UserLoginView.ForgetPasswordClicked", "wait 1",
                    "type " + sms + "/username 13900000002", "click " + sms + "/sendMsgBtn", "wait 1",
                    "type " + sms + "/password 000000", "click " + sms + "/loginBtn", "wait 1");
                Assert.Equal("安全码验证失败", Find<Text>(sms + "/stateshow").text);

                // The real code passes and opens the ChangePassword view.
                r.Do("type " + sms + "/password " + r.Code("13900000002"), "click " + sms + "/loginBtn", "wait 1");
                // The shared keyboard as the safe-code field left it: the password field lifts the cap.
                Find<ChangePasswordView>(reset).keyboard.MaxInputLength = InputTextControl_safeWord.LegalSafeWordLength;
                r.Do("click " + reset + "/passwordUP");
                Assert.Equal(20, Find<ChangePasswordView>(reset).keyboard.MaxInputLength);
                // Each case gives both fields and the expected message: different entries, empty
                // entries, too short, and six letters with no digit; the last two get the same
                // invalid-password message.
                foreach (string[] bad in new[] { new[] { "abc12", "abc13", "两次输入密码不一致" }, new[] { "", "", "输入为空" },
                    new[] { "ab1", "ab1", "输入密码不合法！" }, new[] { "abcdef", "abcdef", "输入密码不合法！" } })
                {
                    r.Do("type " + reset + "/passwordUP " + bad[0], "type " + reset + "/passwordDown " + bad[1],
                        "call " + reset + " ChangePasswordView.OnLoginBtnClick");
                    Assert.Equal(bad[2], Find<Text>(reset + "/stateshow").text);
                }
                // None of the bad cases sent a reset request, so all four are refused on the
                // client.
                Assert.Equal(0, r.Count("POST /forgot/reset.do"));

                // A valid pair sends the reset; after 2 s the server holds the new password, the
                // result msg is changepassword and the login view is gone.
                r.Do("type " + reset + "/passwordUP new_pass1", "type " + reset + "/passwordDown new_pass1",
                    "call " + reset + " ChangePasswordView.OnLoginBtnClick", "wait 2");
                Assert.Equal("new_pass1", r.S.Server.State.FindUser("13900000002").Password);
                Assert.Equal("changepassword", ((LoginResultMsg)results.Last()).msg);
                Assert.Null(EngineLoop.FindPath(Login));
            }
        }

        /// <summary>
        /// Tests start-up with a stored access token that the server has expired: the app gets a
        /// user-info refusal, refreshes the token once, stores the new pair and asks for the user
        /// info again.
        /// </summary>
        [Fact]
        public void AnExpiredTokenAtStartIsRefreshedAndTheUserInfoAskedOnceMore()
        {
            // No home start, so the only start-up of interest is the one this test triggers.
            using (var r = new Run(false))
            {
                var state = r.S.Server.State;
                var pair = state.IssueTokens(state.FindUser("13800000001"));
                string access = pair.AccessToken;
                // The pair is valid on the server except for the access token, which now fails
                // until it is refreshed.
                state.ExpireAccessToken(access);
                var pref = new PlayerPref("LoginToken");
                pref.SetString("accesstoken", access);
                pref.SetString("refreshtoken", pair.RefreshToken);
                List<object> results = Heard(NotificationDefine.LOGIN_RESULT);

                // The Splash scene again: AppInit's start with the stored tokens.
                int asked = r.Count("POST /unify/user/getinfo.do");
                // The empty user sync logs the user out first, so AppInit's start has only the
                // stored tokens to go on.
                r.Do("msg PLUGIN_SYN_DATA^UserInfo^", "call ContextManager ContextManager.BackToSplash", "wait 1");
                // Two user-info requests: the first is refused with the expired token, and the
                // second goes out after the refresh.
                Assert.Equal(asked + 2, r.Count("POST /unify/user/getinfo.do"));
                Assert.Equal(1, r.Count("POST /unify/login/refresh-token.do"));
                Assert.NotEqual(access, Token("accesstoken"));
                Assert.Equal(10001, state.UserByAccessToken(Token("accesstoken")).UserId);
                // Single() shows that the refusal posted no login result; only the final user-info
                // success did.
                Assert.Equal("getUserInfo", ((LoginResultMsg)results.Single()).msg);
                Assert.Equal("测试用户", PluginDataManager.GetInstance().userInfo.nickname);
            }
        }

        // A key of the keyboard below parent, with the Inspector's kind and words.
        static void Key<T>(Component keyboard, string name, ButtonKeyKind kind, params string[] words) where T : Component
        {
            T key = keyboard.transform.Find(name).gameObject.AddComponent<T>();
            // GetField needs NonPublic because these are serialized private fields; a field
            // missing from T would leave GetField returning null, and SetValue would then throw.
            typeof(T).GetField("buttonKeyKind", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(key, kind);
            typeof(T).GetField("keyWord", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(key, words.ToList());
            typeof(T).GetField("keyImageSprite", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(key, new List<Sprite> { null, null, null });
        }

        /// <summary>
        /// Tests the VR keyboard: the layout and length cap follow the focused field, and the caps
        /// and punctuation modes change what a key types.
        /// </summary>
        [Fact]
        public void VrKeyboardTypesIntoTheFocusedFieldWithItsLayoutAndLengthCap()
        {
            using (var r = new Run())
            {
                r.Do(OpenLogin, "wait 1");
                var view = Find<UserLoginView>(Login);
                KeyboardManager_new keyboard = view.keyboard;
                string keys = Login + "/keyboard/";
                // A number key that types 1, and a letter key that types a, A or ! depending on
                // the mode.
                Key<VirtualKeyboardButton_new>(keyboard, "one", ButtonKeyKind.number, "1");
                Key<VirtualKeyboardButton_new>(keyboard, "a", ButtonKeyKind.letter, "a", "A", "!");
                // One frame runs before any click, so the newly added keys finish starting up.
                EngineLoop.RunFrame();

                // The phone field: the number layout, at most 11 digits.
                r.Do("click " + Login + "/username");
                // The phone field uses the number layout, in which the middle letter section is
                // hidden.
                Assert.False(keyboard.middlePart.activeSelf);
                // Twelve presses leave eleven digits, because the phone field's cap is 11.
                for (int i = 0; i < 12; i++) r.Do("click " + keys + "one");
                Assert.Equal("11111111111", view.username.text);
                // Backspace removes the last character and ClearInputFieldText empties the field;
                // both act on the focused field.
                r.Do("call " + keys.TrimEnd('/') + " KeyboardManager_new.OnBackSpaceClicked");
                Assert.Equal("1111111111", view.username.text);
                r.Do("call " + keys.TrimEnd('/') + " KeyboardManager_new.ClearInputFieldText");
                Assert.Equal("", view.username.text);

                // The password field: the full layout; caps, then punctuation.
                r.Do("click " + Login + "/password", "click " + keys + "a", "call " + keys.TrimEnd('/') + " KeyboardManager_new.OnCapsLockEnable",
                    "click " + keys + "a", "call " + keys.TrimEnd('/') + " KeyboardManager_new.OnPunctuationButtonClick", "click " + keys + "a");
                Assert.True(keyboard.middlePart.activeSelf);
                Assert.Equal("aA!", view.password.text);
                Assert.Equal(20, keyboard.MaxInputLength);

                // The older pair where a prefab names it: the same typing.
                var old = view.transform.Find("oldKeyboard").gameObject.AddComponent<KeyboardManager>();
                old.layoutGroupList = Enumerable.Range(0, 5).Select(i => old.transform.Find("row" + i).gameObject.GetComponent<GridLayoutGroup>()).ToList();
                old.keyboardInputField = view.password;
                Key<VirtualKeyboardButton>(old, "q", ButtonKeyKind.letter, "q", "Q", "?");
                EngineLoop.RunFrame();
                r.Do("click " + Login + "/oldKeyboard/q", "call " + Login + "/oldKeyboard KeyboardManager.OnCapsLockEnable", "click " + Login + "/oldKeyboard/q");
                // The older keyboard appends to the same field, and its caps lock gives Q; 418 is
                // the cell width its main layout group ends up with.
                Assert.Equal("aA!qQ", view.password.text);
                Assert.Equal(418, old.mainlayoutGridLayoutGroup.cellSize.x);
            }
        }
        /// <summary>
        /// True while any HttpWaitting object is active, meaning a request's wait spinner is
        /// showing.
        /// </summary>
        static bool Spinner() { return UnityEngine.Object.FindObjectsOfType<Http.HttpWaitting>().Any(w => w.gameObject.activeInHierarchy); }

        /// <summary>
        /// Tests the shared widgets: the network-failure toast, the submit prompt and its timeout,
        /// the global warning, the net-error retry and the log-out animation.
        /// </summary>
        [Fact]
        public void SpinnerNetErrorToastPromptAndDialogsDoWhatTheySay()
        {
            using (var r = new Run())
            {
                // No server: the login's network failure is a toast.
                var closed = new TcpListener(IPAddress.Loopback, 0);
                closed.Start();
                string server = Environment.GetEnvironmentVariable("GAME_SERVER");
                // GAME_SERVER is pointed at the closed port only for this login and is restored
                // right after.
                Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
                closed.Stop();
                r.Do(OpenLogin, "wait 1", "type " + Login + "/username 13800000001", "type " + Login + "/password test1234",
                    "click " + Login + "/loginBtn", "wait 1");
                Environment.SetEnvironmentVariable("GAME_SERVER", server);
                Assert.StartsWith("网络连接失败", UnityEngine.Object.FindObjectOfType<Warn.UIWarnning>().text.text);
                // The toast has gone within 3 s.
                r.Do("wait 3");
                Assert.Null(UnityEngine.Object.FindObjectOfType<Warn.UIWarnning>());

                // The prompt posts its answer to the given id: submit, then a cancel after 5 s.
                var answers = new List<string>();
                // Answers posted for id 4242 arrive as string arrays and are joined, so {"0","1"}
                // is recorded as "0,1".
                NotificationCenter.GetInstance().AddObsever(4242, o => answers.Add(string.Join(",", (string[])o)));
                Warn.UISubmitWarnning.GetInstence().Show("参与活动?", 4242);
                // One frame lets the prompt appear before its submit handler is called; submitting
                // closes it.
                r.Do("frames 1", "call WarningSubmitInfo Warn.UISubmitWarnning.OnSubmitButtonClicked");
                Assert.Null(EngineLoop.FindPath("WarningSubmitInfo"));
                // This prompt is given no id; no button is pressed, and after 5.5 s its timeout
                // has posted the cancel that the 4242 observer records as the second answer.
                Warn.UISubmitWarnning.GetInstence().Show("参与活动?");
                r.Do("wait 5.5");
                Assert.Equal(new[] { "0,1", "0,0" }, answers);

                // The dialogs: OK closes the warning, the net error's button retries, log-out plays back.
                r.Do("call " + Login + " UserLoginView.OnBackBtnClick", "wait 1");
                // Reuses the GlobalWarning context if one is defined, or else creates one from its
                // resource, so that the dialog can be shown directly.
                BaseContext warning = ContextDefine.contextDict.TryGetValue("GlobalWarning", out BaseContext known) ? known : new BaseContext(RallaLia.AutoResourceDefine.GlobalWarning);
                ContextManager.Instance.Show(warning);
                Find<WarningDialog>(Root + "GlobalWarning").SetWarringText("请先登录");
                r.Do("call " + Root + "GlobalWarning WarningDialog.OnClickOverBtn", "wait 1");
                Assert.Null(EngineLoop.FindPath(Root + "GlobalWarning"));
                // Pressing OK on the warning returns to the home page context.
                Assert.Same(ContextDefine.page_Home, ContextManager.Instance.ActiveContext);
                int retried = 0;
                NetTools.NetErrorWithTryAgain(() => retried++);
                // Clicking the net-error dialog runs the retry action once.
                r.Do("click " + Root + "NetError", "wait 1");
                Assert.Equal(1, retried);
                var logOut = ContextManager.Instance.ViewRoot().Find("LogOut").gameObject.AddComponent<LogOutDialog>();
                var frames = logOut.GetComponentInChildren<SpriteFrameAnimation>();
                // Two blank 2×2 sprites give the log-out animation frames that can be told apart
                // by reference.
                frames.frames = new List<Sprite> { Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero), Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero) };
                logOut.OnEnter(warning);
                // Entering shows frame 1 first; 0.2 s later the image is back on frame 0, so the
                // frames are played back.
                Assert.Same(frames.frames[1], frames.GetComponent<Image>().sprite);
                r.Do("wait 0.2");
                Assert.Same(frames.frames[0], frames.GetComponent<Image>().sprite);
            }
        }

        /// <summary>
        /// Tests the coin panel: a logged-in user asks for the pay link by SMS, and the button
        /// stays locked through a 30-second countdown.
        /// </summary>
        [Fact]
        public void CoinPanelTextsThePayLinkAndCountsDownThirtySeconds()
        {
            const string view = Root + "mivetixCoin";
            using (var r = new Run())
            {
                List<object> toggles = Heard(NotificationDefine.ACTIVE_WHALEYCOIN_TOGGLE);
                // Logs in first and then leaves and reopens, because the coin button opens the
                // coin view only for a logged-in user.
                r.Do(OpenLogin, "wait 1", "type " + Login + "/username 15700000003", "type " + Login + "/password hello123",
                    "click " + Login + "/loginBtn", "wait 1", "call " + Login + " UserLoginView.OnBackBtnClick", "wait 1",
                    OpenLogin, "wait 1", "call " + view + " MivetixCoinView.SendMsgButton", "wait 1.5");
                // The server's SMS log shows a single message to the user's number, starting with
                // the user's nickname and the coin purchase link.
                Assert.Equal(1, r.Count("[sms] to 15700000003: 小明，鲸币购买地址"));
                // After 1.5 s the counter reads 29, the button is disabled and the notice is
                // showing.
                Assert.Equal("29", Find<Text>(view + "/sectext").text);
                Assert.False(Find<Button>(view + "/sendmsgbtn").enabled);
                Assert.True(EngineLoop.FindPath(view + "/notion").activeSelf);
                // After 29 more seconds the count reaches 00, the button is enabled again and the
                // notice is hidden.
                r.Do("wait 29");
                Assert.Equal("00", Find<Text>(view + "/sectext").text);
                Assert.True(Find<Button>(view + "/sendmsgbtn").enabled);
                Assert.False(EngineLoop.FindPath(view + "/notion").activeSelf);
                // Leaving the coin view posts false on the coin toggle key.
                ContextManager.Instance.OnBack();
                Assert.Equal(false, toggles.Last());
            }
        }

        /// <summary>
        /// Tests the activity poll: the first answer posts the danmu and treasure-box switches, and
        /// later answers post only when a switch changes.
        /// </summary>
        [Fact]
        public void ActivityConsultPostsTheSwitchesOnTheFirstPollAndThenOnlyTheirChanges()
        {
            using (var r = new Run(false))
            {
                List<object> danmu = Heard(NotificationDefine.NOTICE_DANMU_OPEN), box = Heard(NotificationDefine.NOTICE_TREASUREBOX_OPEN);
                HttpActivityConsult consult = HttpActivityConsult.GetInstance();
                foreach (string code in new[] { "live_concert_01", "live_concert_01", "live_soccer_02" })
                {
                    // The poll code is set before each request; the repeated code, and the third
                    // code, whose switches come back the same, post nothing.
                    consult.m_stSendData.code = code;
                    consult.SendRequest();
                    r.Do("wait 0.5");
                }
                // Each list holds exactly one value, the one from the first poll: danmu on and
                // treasure box off.
                Assert.Equal(new object[] { true }, danmu);
                Assert.Equal(new object[] { false }, box);
            }
        }

        /// <summary>
        /// Tests the live-room list: a signed query with its parameters sorted, a spinner during
        /// the request, and the raw answer handed to OnDataReceived.
        /// </summary>
        [Fact]
        public void LiveRoomListSendsASortedSignedQueryAndHandsOverTheAnswer()
        {
            using (var r = new Run(false))
            {
                string text = null;
                HttpLiveVRRoomList list = HttpLiveVRRoomList.GetInstance();
                list.OnDataReceived = t => text = t;
                list.Send(1, 1, 1, 0, true);
                // The spinner is already up right after Send, before any frame has run.
                Assert.True(Spinner());
                // The engine runs for up to 5 s until the answer text arrives, after which the
                // spinner is down.
                Assert.True(EngineLoop.RunUntil(() => text != null, 5));
                Assert.False(Spinner());
                JsonData rooms = JsonMapper.ToObject(text)["data"];
                Assert.Equal(2, (int)rooms["total"]);
                Assert.Equal("海岛旅行", (string)rooms["list"][0]["title"]);
                string query = list.SendUrl.Substring(list.SendUrl.IndexOf('?') + 1);
                // The signed part is everything between '?' and "&sign=", URL-unescaped; the
                // parameters are in alphabetical order from appname to systemver.
                string unsigned = WWW.UnEscapeURL(query.Substring(0, query.IndexOf("&sign=")));
                Assert.StartsWith("appname=Launcher&appver=Alpha&appvercode=2.0.0&cateid=1&limit=1&offset=1&orderby=0&systemname=android&systemver=", unsigned);
                // The sign is the lowercase hex MD5 of that unescaped query followed by the key,
                // and it is the last parameter of the URL.
                string md5 = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(unsigned + "YOUR_AUTH_KEY"))).ToLowerInvariant();
                Assert.EndsWith("&sign=" + md5, list.SendUrl);
            }
        }

        /// <summary>
        /// Tests HttpJsonCallBack: a JSON body is parsed into the given type and passed to the
        /// success callback, while a body that is not JSON calls the failure callback instead.
        /// </summary>
        [Fact]
        public void JsonCallbackGivesTheTypedAnswerOrFailsOnAnotherBody()
        {
            using (var r = new Run(false))
            {
                HttpActivityConsult.ReceiveData got = null;
                int failed = 0;
                new HttpJsonCallBack<HttpActivityConsult.ReceiveData>(d => got = d, () => failed++)
                    .SetUrl(HttpUrlDef.Instance.ActivityConsult + "?code=live_soccer_02").SendRequest();
                // The texture URL returns an image, not JSON, so only the failure callback runs
                // and got keeps the first answer.
                new HttpJsonCallBack<HttpActivityConsult.ReceiveData>(d => got = null, () => failed++)
                    .SetUrl(string.Format(HttpUrlDef.Instance.Texture, 2, 2, "p.png")).SendRequest();
                r.Do("wait 1");
                Assert.Equal(1, got.data.danmu);
                Assert.Equal(1, failed);
            }
        }

        /// <summary>
        /// Tests HttpXmlCallback: the success callback gets the raw response text, and a bad path
        /// runs the failure callback.
        /// </summary>
        [Fact]
        public void XmlCallbackGivesTheAnswersTextOrFails()
        {
            using (var r = new Run(false))
            {
                string text = null;
                new HttpXmlCallback(t => text = t) { Url = HttpUrlDef.Instance.ActivityConsult + "?code=live_travel_03" }.SendRequest();
                int failed = 0;
                // Replacing the endpoint name gives a path the server does not serve, so the
                // failure callback is the one that runs.
                new HttpXmlCallback(null, _ => failed++) { Url = HttpUrlDef.Instance.ActivityConsult.Replace("getLiveConfigByCode", "none") }.SendRequest();
                r.Do("wait 1");
                Assert.Contains("\"danmu\":0", text);
                Assert.Equal(1, failed);
            }
        }

        /// <summary>
        /// Tests the media cache: entries added before anything has been read are stored, and a
        /// deleted entry stays stored as a marker but drops out of the listing.
        /// </summary>
        [Fact]
        public void MediaCacheAddsBeforeAnyReadKeepsEntriesAndDropsDeletedOnes()
        {
            using (new Run(false))
            {
                var a = new LocalMediaWData { Id = "m1", Title = "海边", LocalPath = "/media/m1.mp4", Size = 1024 };
                var b = new LocalMediaWData { Id = "m2", Title = "山顶", LocalPath = "/media/m2.mp4", Size = 2048 };
                LocalDataCache.GetInstance.AddCache(new List<WData> { a, b });
                LocalDataCache.GetInstance.DeleteCache(new List<WData> { a });
                // The cache is kept as JSON under listMediaCache: a deleted id maps to the string
                // delete, and a kept one maps to its fields, with the title stored as name.
                JsonData stored = JsonMapper.ToObject(PlayerPrefs.GetString("listMediaCache"));
                Assert.Equal("delete", (string)stored["m1"]);
                Assert.Equal("山顶", (string)stored["m2"]["name"]);
                WData all = LocalDataCache.GetInstance.GetTotalCache();
                Assert.Equal("m2", ((LocalMediaWData)all.ListData.Single()).Id);
            }
        }

        /// <summary>
        /// Tests WebImage: it loads its URL at the pixel size of its rect, and the finished
        /// callback gets the texture.
        /// </summary>
        [Fact]
        public void WebImageLoadsItsUrlAtItsPixelSizeThroughTheTextureManager()
        {
            using (var r = new Run(false))
            {
                var canvas = new GameObject("PosterCanvas", typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>();
                // With scale 2, the 30×20 rect covers 60×40 pixels, and that is the size of the
                // loaded texture.
                canvas.scaleFactor = 2;
                var poster = new GameObject("Poster", typeof(RectTransform), typeof(RawImage));
                poster.transform.SetParent(canvas.transform, false);
                ((RectTransform)poster.transform).sizeDelta = new Vector2(30, 20);
                Texture2D loaded = null;
                poster.AddComponent<WebImage>().LoadFinished("http://img.example/poster.png", t => loaded = t);
                Assert.True(EngineLoop.RunUntil(() => loaded != null, 5));
                Assert.Equal(60, loaded.width);
                Assert.Equal(40, loaded.height);
            }
        }
    }
}
