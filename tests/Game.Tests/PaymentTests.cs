/*
 * Checks the payment windows and their flows (buy, trial, redeem codes, coupons, auto-close) by
 * driving a host session and reading the resulting windows, contexts and launcher messages. Start
 * optionally logs in by sending a user-info sync message before the start scene, which the buy,
 * redeem and launcher-code tests rely on. Text, Open and Film are shared readers and builders:
 * Film makes a chargeable detail whose price is in hundredths, so 500 shows as ￥5 and 1990 as
 * 19.9. Windows live under PayMediaWarningView, which takes about a second to disappear after a
 * prompt closes, hence the 1.2-second waits between prompts.
 */
using System;
using System.Linq;
using GamesMedia.Host;
using RallaLia.UI;
using StoreBilling;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Payment prompts, buy and trial, redeem codes and coupons, from the host start.
    public class PaymentTests
    {
        static HostSession Start(bool login)
        {
            HostSession session = HostSession.Start();
            session.Execute("wait 2");
            // The login message must come before the start scene so the home page starts with a
            // signed-in user.
            if (login) session.Execute("msg PLUGIN_SYN_DATA^UserInfo^{\"mwid\":10001,\"nickname\":\"t\",\"access_token\":\"tok\"}");
            session.Execute("msg StartScene^startScene");
            session.Execute("wait 8");
            return session;
        }

        static string Text(string path) { return EngineLoop.FindPath(path).GetComponent<Text>().text; }

        static bool Open(string window)
        {
            GameObject go = EngineLoop.FindPath("PayMediaWarningView/" + window);
            // Null-safe: a destroyed view counts as closed, and activeInHierarchy also requires
            // every parent to be active.
            return go != null && go.activeInHierarchy;
        }

        static VideoDetail Film(float price)
        {
            // Chargeable with a 60 trial setting; only the price varies between tests.
            return new VideoDetail { Id = "film0001", Title = "太空漫步VR", VideoFrom = VideoFrom.Wasu, Chargeable = true, VedioPrice = price, VedioTryTime = 60 };
        }

        [Fact]
        public void EachPromptOpensItsWindowWithItsTextAndRunsItsCallbacks()
        {
            using (HostSession session = Start(false))
            {
                PayMediaWarningManager pay = Singleton<PayMediaWarningManager>.Instance;
                string said = "";
                // Both callbacks append to `said`, so the order of the letters shows which ran and
                // when.
                pay.ConfirmAndCancleShow(showType.Nor_ConfirmAndCancleWindow, "删除吗", () => said += "ok", () => said += "cancel");
                session.Execute("frames 1");
                Assert.Equal("删除吗", Text("PayMediaWarningView/ConfirmAndCancleWindow/Main/WidnowText"));
                session.Execute("call PayMediaWarningView PayMeidaWarningView.ClickCancelBtn");
                session.Execute("wait 1.2");
                // Cancel removes the whole prompt view once its closing delay has passed.
                Assert.Null(EngineLoop.FindPath("PayMediaWarningView"));

                pay.ConfirmWindow(showType.Nor_ConfirmWindow, "已确认", () => said += "ok");
                session.Execute("frames 1");
                Assert.Equal("已确认", Text("PayMediaWarningView/CommonTipWindow/Main/ContentTip"));
                session.Execute("call PayMediaWarningView PayMeidaWarningView.ClickConfirmBtn");
                // "cancelok" shows the first window ran only its cancel callback and the second
                // its confirm, once each.
                Assert.Equal("cancelok", said);
                session.Execute("wait 1.2");

                pay.PayMentVedioDetail = Film(1990);
                pay.ShowSomeTipWindow(showType.Pay_BuySuccessType);
                session.Execute("frames 1");
                // A price of 1990 appears as 19.9 in the success text.
                Assert.Equal("<太空漫步VR>观看券         <color=#d7bf48>￥：19.9元</color>", Text("PayMediaWarningView/PayMentSuccessWindow/Main/ContextTip"));
                Assert.Equal("开始观看", Text("PayMediaWarningView/PayMentSuccessWindow/Main/BtnTip"));
                session.Execute("wait 1.2");

                pay.CheckPaycallBack(showType.Nor_ThreeTipDisappearWindow, "已取消", 2);
                session.Execute("frames 1");
                Assert.Equal("已取消", Text("PayMediaWarningView/ThreeTipDisappearWindow/Main/ContentTip"));
                pay.CheckPaycallBack(showType.Pay_BuyTipType, "", 3);
                session.Execute("wait 1");
                // Started from a count of 3, the countdown text shows 2 after one second.
                Assert.Equal("2秒后自动退出", Text("PayMediaWarningView/TakeOffPhoneTip/Main/ContentTip"));
                session.Execute("wait 3");
                // Three more seconds after the countdown, the view is gone.
                Assert.Null(EngineLoop.FindPath("PayMediaWarningView"));
            }
        }

        [Fact]
        public void BuyGoesThroughTheTakeOffPromptAndPlaysOnlyWhatTheStoreSaysIsPaid()
        {
            using (HostSession session = Start(true))
            {
                VideoDetail film = Film(500);
                MovieMgr.Instance.PlayVideo(film);
                session.Execute("wait 1");
                Assert.True(Open("PayMentTipWindow"));
                // A price of 500 is shown as ￥5 on the buy button.
                Assert.Equal("购买(￥5)", Text("PayMediaWarningView/PayMentTipWindow/Main/PriceBuyTip"));

                session.Execute("call PayMediaWarningView PayMeidaWarningView.OnBuyMediaFun");
                Assert.True(Open("TakeOffPhoneTip"));
                session.Execute("wait 4");
                // Without a paid mark from the store, the take-off prompt returns to the buy
                // window after 4 seconds instead of playing.
                Assert.Equal(showType.Pay_PageBuyType, Singleton<PayMediaWarningManager>.Instance.mCurrentType);
                Assert.True(Open("PayMentTipWindow"));
                Assert.NotEqual(ContextDefine.scene_movie, Singleton<ContextManager>.Instance.ActiveScene);

                Billing.MarkPaid("film0001");
                try { session.Execute("call PayMediaWarningView PayMeidaWarningView.OnBuyMediaFun"); session.Execute("wait 5"); }
                finally { Billing.UnmarkPaid("film0001"); }
                Assert.Null(EngineLoop.FindPath("PayMediaWarningView"));
                Assert.Equal(ContextDefine.scene_movie, Singleton<ContextManager>.Instance.ActiveScene);
                // A bought video plays in full, not as a trial.
                Assert.False(MovieMgr.Instance.GetIsTrySee());
            }
        }

        [Fact]
        public void TryPlaysTheTrialOnlyWhenTheVideoHasAPrice()
        {
            using (HostSession session = Start(false))
            {
                MovieMgr.Instance.PlayVideo(Film(0));
                session.Execute("wait 1");
                session.Execute("call PayMediaWarningView PayMeidaWarningView.OnTryToSeeFun");
                // With no price, trying sends a toast to the launcher instead of starting a trial.
                Assert.Contains("[host] SplitPlayerTool.onToast 该视频暂未设置价格 #ffffff false", AndroidHost.LauncherApp.Sent);
                Assert.False(MovieMgr.Instance.GetIsTrySee());
                session.Execute("wait 1.2");

                // A catalog film's detail brings its price and free time (data/catalog.json: 500 fen, 10 s).
                ShopWindowModel.Instance.GetFilmDetail("film0001", d => MovieMgr.Instance.PlayVideo(((FilmDetailData)d).GetDetail()));
                session.Execute("wait 1");
                Assert.Equal("购买(￥5)", Text("PayMediaWarningView/PayMentTipWindow/Main/PriceBuyTip"));
                session.Execute("call PayMediaWarningView PayMeidaWarningView.OnTryToSeeFun");
                session.Execute("wait 2");
                Assert.True(MovieMgr.Instance.GetIsTrySee());
                // Trial length comes from the catalog detail rather than from Film's trial
                // setting.
                Assert.Equal(1000, MovieMgr.Instance.SeeTime);
                Assert.Equal(ContextDefine.scene_movie, Singleton<ContextManager>.Instance.ActiveScene);
            }
        }
            [Fact]
        public void RedeemCodeTypedOnTheKeyboardRedeemsOnTheServerOrShowsWhyNot()
        {
            using (HostSession session = Start(true))
            {
                // The code-input view is opened directly through the context manager.
                Singleton<ContextManager>.Instance.Show(new BaseContext(RallaLia.AutoResourceDefine.ExchangeCodeInput));
                session.Execute("frames 2");
                // The keyboard goes to the code field when it is tapped, with its cap of six.
                session.Execute("click VRPlayer/ViewRoot/ExchangeCodeInput/Input");
                KeyboardManager_new keyboard = EngineLoop.FindPath("VRPlayer/ViewRoot/ExchangeCodeInput").GetComponent<ExchangeCodeInputView>().keyboard;
                Assert.Same(InputTextControl_exchangeCode._instance.inputField, keyboard.keyboardInputField);
                Assert.Equal(6, keyboard.MaxInputLength);
                session.Execute("type VRPlayer/ViewRoot/ExchangeCodeInput/Input FILM0");
                session.Execute("click VRPlayer/ViewRoot/ExchangeCodeInput/keyboard/enterKeyobj");
                // A five-character code stays below the cap of six, so enter leaves the submit
                // button disabled and shows no state.
                Assert.False(EngineLoop.FindPath("VRPlayer/ViewRoot/ExchangeCodeInput/loginBtn").GetComponent<Button>().enabled);
                Assert.Equal("", Text("VRPlayer/ViewRoot/ExchangeCodeInput/stateshow"));

                session.Execute("type VRPlayer/ViewRoot/ExchangeCodeInput/Input PACK02");
                session.Execute("click VRPlayer/ViewRoot/ExchangeCodeInput/keyboard/enterKeyobj");
                session.Execute("wait 1");
                Assert.Equal("兑换码已被他人兑换", Text("VRPlayer/ViewRoot/ExchangeCodeInput/stateshow"));
                // A rejected code shows the server's reason in red.
                Assert.Equal(Color.red, EngineLoop.FindPath("VRPlayer/ViewRoot/ExchangeCodeInput/stateshow").GetComponent<Text>().color);

                session.Execute("type VRPlayer/ViewRoot/ExchangeCodeInput/Input FILM01");
                session.Execute("click VRPlayer/ViewRoot/ExchangeCodeInput/keyboard/enterKeyobj");
                session.Execute("wait 1");
                Assert.Equal("兑换成功", Text("VRPlayer/ViewRoot/ExchangeCodeInput/stateshow"));
                Assert.Same(ContextDefine.panel_SuccessExchange, Singleton<ContextManager>.Instance.ActiveContext);
                // The success panel gets the redeemed coupon through its context bundle.
                var result = (ExchangeResultMsg)ContextDefine.panel_SuccessExchange.GetBundle(RallaLia.GlobalDefine.CONTEXT_BUNDLE_KEY_EXCHANGECODE);
                Assert.Equal("CPFILM01 太空漫步VR 观看券 ￥5 查看", string.Join(" ", result.couponCode, result.videoName, result.price, result.validstate));
            }
        }
            [Fact]
        public void MyCouponsComeInPagesOfFourAndAPackageCouponOpensItsPackage()
        {
            using (HostSession session = Start(false))
            {
                session.Execute("msg PLUGIN_SYN_DATA^UserInfo^{\"mwid\":10003,\"nickname\":\"m\",\"access_token\":\"tok\"}");
                session.Execute("call HomePageRightView(Clone)/HomePageRightView HomePageRightView.OnRedeemCode");
                session.Execute("wait 1");
                Assert.True(EngineLoop.FindPath("VRPlayer/ViewRoot/RedeemCodePanel/NullItemTips").activeSelf);
                // User 10003 has no coupons; popping the view closes the empty panel before the
                // next user opens it.
                Singleton<ContextManager>.Instance.PopView();

                session.Execute("msg PLUGIN_SYN_DATA^UserInfo^{\"mwid\":10002,\"nickname\":\"Alice\",\"access_token\":\"tok\"}");
                session.Execute("call HomePageRightView(Clone)/HomePageRightView HomePageRightView.OnRedeemCode");
                session.Execute("wait 1");
                Assert.False(EngineLoop.FindPath("VRPlayer/ViewRoot/RedeemCodePanel/NullItemTips").activeSelf);
                RedeemItemManager[] items = EngineLoop.FindPath("VRPlayer/ViewRoot/RedeemCodePanel/RedeemItem_content").GetComponentsInChildren<RedeemItemManager>();
                Assert.Equal(2, items.Length);
                // The first coupon row shows name, price and state.
                Assert.Equal("球赛直播 观看券 ￥8 查看", items[0].itemName_text.text + " " + items[0].itemPrice_text.text + " " + items[0].ItemState_Text.text);

                object opened = null;
                NotificationCenter.GetInstance().AddObsever(NotificationDefine.OPEN_COMPILCATION_PANEL, o => opened = o);
                RedeemItemManager package = items[1];
                Assert.Equal("PACK02", package.Redeemcode_text.text);
                package.OnitemClick();
                session.Execute("wait 1");
                // A package coupon posts an open-panel notice for its package, compared with
                // Assert.Equal, so by the type's own equality.
                Assert.Equal(new MainView.OpenPanelArgs(ShopWindowType.ContentPackage, "pack0001"), opened);
            }
        }
            [Fact]
        public void RedeemCodesComeFromTheLauncherGoBackToItAndAreCheckedOnTheServer()
        {
            using (HostSession session = Start(true))
            {
                // The synced code joins the user id and the video id with "&&", matching the 10001
                // user logged in by Start.
                session.Execute("msg PLUGIN_SYN_DATA^RedeemInfo^" + Uri.EscapeDataString("{\"redeemInfoList\":[{\"code\":\"10001&&film0001\",\"redeemCode\":\"FILM01\"}]}"));
                Assert.Equal("FILM01", PersistentDataManager.Instance.GetExchageCodeBySid("film0001"));
                PersistentDataManager.Instance.AddValidExchangeCode("live0001", "LIVE01");
                Assert.Equal("LIVE01", PersistentDataManager.Instance.GetExchageCodeBySid("live0001"));
                // Adding a code locally also sends it to the launcher as addRedeemCode in the same
                // joined form.
                Assert.Contains(AndroidHost.LauncherApp.Sent, l => l.Contains("addRedeemCode") && l.Contains("{\"code\":\"10001&&live0001\",\"redeemCode\":\"LIVE01\"}"));

                var results = new System.Collections.Generic.List<object>();
                NotificationCenter.GetInstance().AddObsever(NotificationDefine.ACTIVE_EXCHANGECODE_Result, results.Add);
                HttpExchangeCodeValidate check = HttpExchangeCodeValidate.GetInstance();
                // Marks this as the first check before the request is sent.
                check.bFirstValidate = true;
                check.m_stSendData = new HttpExchangeCodeValidate.SendData { merchandiseCode = "film0001", deviceNo = "dev1", redeemCode = "film02" };
                check.SendRequest();
                session.Execute("wait 1");
                check.m_stSendData.merchandiseCode = "live0001";
                check.SendRequest();
                session.Execute("wait 1");
                // One result notification per request, in send order: 1 for film0001, 0 for
                // live0001.
                Assert.Equal(new object[] { 1, 0 }, results);
            }
        }
            [Fact]
        public void AutoCloseWindowClosesFiveSecondsAfterTheLastInteraction()
        {
            using (HostSession session = Start(false))
            {
                // The component is attached at runtime, so its close callback must be wired by
                // hand below.
                session.Execute("add VRPlayer/SceneSelection AutoCloseWindow");
                AutoCloseWindow window = EngineLoop.FindPath("VRPlayer/SceneSelection").GetComponent<AutoCloseWindow>();
                // The Inspector's part: closeCB wired to HideWindow, as on the scene-selection page.
                window.closeCB = new UnityEngine.Events.UnityEvent();
                window.closeCB.AddListener(window.HideWindow);
                session.Execute("wait 4");
                // An interact event four seconds in restarts the five-second countdown.
                UnityEngine.EventSystems.ExecuteEvents.Execute<CustomEvent.IInteractHandler>(window.gameObject, null, (h, d) => h.OnInteract(d));
                session.Execute("wait 4");
                // Four seconds after the interaction the window is still open, though eight have
                // passed since it was added.
                Assert.True(window.gameObject.activeSelf);
                session.Execute("wait 1.5");
                // 5.5 seconds after the last interaction the window has closed itself.
                Assert.False(window.gameObject.activeSelf);
            }
        }
    }
}
