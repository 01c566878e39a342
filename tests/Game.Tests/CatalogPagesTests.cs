/*
 * Starts each scenario from a host session made by Home, where Home(true) begins with a user
 * signed in (the right panel shows a name and coins) and Home() begins signed out. Pages are
 * opened by ContextManager, notifications, "call" commands that name a GameObject path and a
 * component method, or by invoking buttons directly; "wait" steps give the server calls time to
 * answer before the UI is read. Checks read UI text and the Played record of the last play
 * request. One, Tile, Played, Login, Logout and HistoryRoot come from CatalogTests through the
 * static using.
 */
using System.Collections.Generic;
using System.Linq;
using AndroidHost;
using GamesMedia.Host;
using GamesMedia.Server;
using RallaLia.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.CatalogTests;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The catalog's pages from the host start: film, VR-video and TV detail, history, the right panel,
    // guide, subscriptions and search (helpers in CatalogTests).
    public class CatalogPagesTests
    {
        [Fact]
        public void VrVideoDetailShowsItsPublisherPlaysAndFollows()
        {
            using (HostSession s = Home(true))
            {
                // The Data bundle must be on the context before Show, since the detail page reads
                // the code it fetches from it.
                ContextDefine.page_FilmDetail.AddBundle("Data", new ShopWindowData { stype = ShopWindowType.Film, linkArrangeValue = "film0003" });
                ContextManager.Instance.Show(ContextDefine.page_FilmDetail);
                s.Execute("wait 1");
                FilmDetailPanel detail = One<FilmDetailUIView>().panel;
                Assert.Equal(DetailType.VideoDetailPanel, detail.paneltype);
                Assert.True(detail.videoDateSpecial.activeSelf);
                Assert.Equal("星空影业", detail.publisherName.text);

                // Each click toggles the follow: the first turns the button into the unsubscribe
                // text and the fan count from 1200 to 1201, the second restores "+订阅" and 1200.
                detail.OnClickSubscribe();
                s.Execute("wait 1");
                Assert.Equal("取消订阅", detail.subscribeButton.GetComponentInChildren<Text>().text);
                Assert.Equal(1201, detail.fansNum.count);
                detail.OnClickSubscribe();
                s.Execute("wait 1");
                Assert.Equal("+订阅", detail.subscribeButton.GetComponentInChildren<Text>().text);
                Assert.Equal(1200, detail.fansNum.count);

                detail.OnClickPlayBtn();
                s.Execute("wait 1");
                // Only the scheme of the URL is compared, so the test does not depend on the media
                // host.
                Assert.Equal(new[] { "film0003", "http://" }, new[] { Played.Id, Played.Url.Substring(0, 7) });

                // Back from the player restores the detail; closed by Back, the next detail opened is fetched afresh.
                s.Execute("key Escape");
                s.Execute("wait 3");
                Assert.Equal("深海探秘", One<FilmDetailUIView>().panel.filmTitle.text);
                s.Execute("key Escape");
                ContextDefine.page_FilmDetail.AddBundle("Data", new ShopWindowData { stype = ShopWindowType.Film, linkArrangeValue = "film0002" });
                ContextManager.Instance.Show(ContextDefine.page_FilmDetail);
                s.Execute("wait 1");
                Assert.Equal("长城往事", One<FilmDetailUIView>().panel.filmTitle.text);

                // No new bundle is set from here on, so the detail shown again, replaced by the
                // guide and returned to by OnBack, must still show film0002's title.
                s.Execute("key Escape");
                ContextManager.Instance.Show(ContextDefine.page_FilmDetail);
                ContextManager.Instance.ReplaceView(ContextDefine.page_OperationGuide);
                s.Execute("wait 1");
                ContextManager.Instance.OnBack();
                ContextManager.Instance.Show(ContextDefine.page_FilmDetail);
                s.Execute("wait 1");
                Assert.Equal("长城往事", One<FilmDetailUIView>().panel.filmTitle.text);
            }
        }

        [Fact]
        public void TvDetailHasRangesOf18AndPlaysEpisodes()
        {
            using (HostSession s = Home())
            {
                // Opens the series panel with type Teleplay and code tv0001.
                NotificationCenter.GetInstance().PostNotification(NotificationDefine.OPEN_COMPILCATION_PANEL, new MainView.OpenPanelArgs(ShopWindowType.Teleplay, "tv0001"));
                s.Execute("wait 1");
                TVDetailPanel tv = One<TVDetailPanel>();
                // Twenty episodes split into ranges of at most 18: "1-18" and "19-20"; the first
                // range fills the list with 18 buttons.
                Assert.Equal(new[] { "1-18", "19-20" }, tv.episodeIndex.Cast<Transform>().Select(t => t.GetComponentInChildren<Text>().text));
                Assert.Equal(18, tv.episodes.childCount);

                // A click on the second range is sent through its EventTrigger with null event
                // data; the frame lets the list rebuild before its last button, episode 20, is
                // clicked.
                tv.episodeIndex.GetChild(1).GetComponent<UnityEngine.EventSystems.EventTrigger>().OnPointerClick(null);
                s.Execute("frames 1");
                Transform ep20 = tv.episodes.Cast<Transform>().Last();
                ep20.GetComponent<Button>().onClick.Invoke();
                s.Execute("wait 1");
                // An episode play records the episode code as Id and the series code as
                // ContainerCode.
                Assert.Equal(new[] { "tv0001_e20", "tv0001" }, new[] { Played.Id, Played.ContainerCode });

                // Playing in order starts at the first episode, e01, whatever episode was played
                // before.
                tv.PlayInOrder();
                s.Execute("wait 1");
                Assert.Equal("tv0001_e01", Played.Id);
            }
            // A series tile's detail opens the film detail page, which shows the series and plays its first episode's media.
            using (HostSession s = Home())
            {
                ContextDefine.page_FilmDetail.AddBundle("Data", new ShopWindowData { stype = ShopWindowType.Teleplay, linkArrangeValue = "tv0001" });
                ContextManager.Instance.Show(ContextDefine.page_FilmDetail);
                s.Execute("wait 1");
                FilmDetailPanel detail = One<FilmDetailUIView>().panel;
                // The score, district and director labels each add their own suffix or prefix to
                // the series data.
                Assert.Equal(new[] { "8.2分", "地区：中国", "导演：赵导" }, new[] { detail.filmScore.text, detail.district.text, detail.directorname.text });
                detail.OnClickPlayBtn();
                s.Execute("wait 1");
                // For a series opened in the film detail, Id is the series code while the URL is
                // its first episode's media; only the path is compared.
                Assert.Equal(new[] { "tv0001", "/media/vod/episode_45min.mp4" }, new[] { Played.Id, new System.Uri(Played.Url).AbsolutePath });
            }
        }

        [Fact]
        public void HistoryPageListsEditsAndDeletesOnTheServer()
        {
            using (HostSession s = Home(true))
            {
                // Two entries are cached before the page opens; film0010, cached second, is
                // expected first in the list, with film0002's title second.
                BrowsHistoryModel.Instance.Cache("film0002", 1, "program", 1800, 5400);
                BrowsHistoryModel.Instance.Cache("film0010", 2, "program", 5400, 5400);
                s.Execute("wait 1");
                s.Execute("call HomePageRightView(Clone)/HomePageRightView HomePageRightView.OnBrowseHistory");
                s.Execute("wait 1");
                JBrowseHistoryPanel page = One<JBrowseHistoryPanel>();
                Assert.Equal(new[] { "旧片重温", "长城往事" }, page.HistoryList.ListData.ListData.Select(d => ((ShopWindowData)d).shop_window_name));

                // The editor button sets the static SelectStatu; select all swaps its label to
                // "取消全选", and confirming raises a warning whose confirm callback must return true
                // to go on with the deletion.
                page.EditorBtn.onClick.Invoke();
                Assert.True(JBrowseHistoryPanel.SelectStatu);
                page.SWD.SelectAllButton.onClick.Invoke();
                Assert.Equal("取消全选", page.SWD.SelectText.text);
                page.SWD.ConfirmButton.onClick.Invoke();
                Assert.True(PayMediaWarningManager.Instance.ConfirmBtnCallback());
                s.Execute("wait 1");

                int left = -1;
                // Reads the history back from the server, so the zero proves the deletion reached
                // it, not only the page.
                BrowsHistoryModel.Instance.GetBrowsHistory(0, 100, (d, pages) => left = d.Count);
                s.Execute("wait 1");
                Assert.Equal(0, left);
                Assert.False(JBrowseHistoryPanel.SelectStatu);
            }
            using (HostSession s = Home(true))
            {
                // Eleven entries: nine films and two series.
                foreach (string code in new[] { "film0001", "film0002", "film0003", "film0004", "film0005", "film0006", "film0007", "film0008", "film0009" })
                    BrowsHistoryModel.Instance.Cache(code, 1, "program", 10, 5400);
                BrowsHistoryModel.Instance.Cache("tv0001", 1, "moretv", 10, 2700);
                BrowsHistoryModel.Instance.Cache("tv0002", 1, "moretv", 10, 2700);
                s.Execute("wait 1");
                s.Execute("call HomePageRightView(Clone)/HomePageRightView HomePageRightView.OnBrowseHistory");
                s.Execute("wait 1");
                JBrowseHistoryPanel page = One<JBrowseHistoryPanel>();
                // Moves to the second page before deleting its first item; ten entries remain and
                // the slider still shows "2/2".
                s.Execute("call VRPlayer/ViewRoot/MainView/pageSlider PageSlider.OnClickRightBtn");
                page.EditorBtn.onClick.Invoke();
                page.HistoryList.Renderer.SetSelectedItem(page.HistoryList.Renderer.ItemList[0]);
                page.SWD.ConfirmButton.onClick.Invoke();
                Assert.True(PayMediaWarningManager.Instance.ConfirmBtnCallback());
                s.Execute("wait 1");
                Assert.Equal(10, page.HistoryList.ListData.Count);
                Assert.Equal("2/2", One<PageSlider>().currentPageNumText.text);
                // Select all and confirm, started from the second page, must empty the whole list
                // without any exception in the engine loop.
                page.EditorBtn.onClick.Invoke();
                page.SWD.SelectAllButton.onClick.Invoke();
                page.SWD.ConfirmButton.onClick.Invoke();
                Assert.True(PayMediaWarningManager.Instance.ConfirmBtnCallback());
                s.Execute("wait 1");
                Assert.Empty(EngineLoop.Exceptions);
                Assert.Equal(0, page.HistoryList.ListData.Count);
            }
        }

        [Fact]
        public void RightPanelShowsTheUserAndCoinsOrLoginAndOpensPages()
        {
            using (HostSession s = Home(true))
            {
                HomePageRightView right = One<HomePageRightView>();
                // With the account's 120 coins the label reads "0120", while 40000 below shows as
                // it is.
                Assert.Equal("测试用户", right.Username.GetComponentInChildren<Text>(true).text);
                Assert.Equal("鲸币(余额0120)", right.WhalyeCoinText.text);
                Assert.False(right.Login_Btn.gameObject.activeSelf);
                // Each pair is a panel method and the context expected active after it;
                // Assert.Same compares the context objects by reference.
                foreach (var page in new[] { ("OnOperationGuide", ContextDefine.page_OperationGuide), ("OnBrowseHistory", ContextDefine.page_BrowseHistory), ("OnSubscribe", ContextDefine.page_Subscribe) })
                {
                    s.Execute("call HomePageRightView(Clone)/HomePageRightView HomePageRightView." + page.Item1);
                    Assert.Same(page.Item2, ContextManager.Instance.ActiveContext);
                }
            }
            using (HostSession s = Home())
            {
                HomePageRightView right = One<HomePageRightView>();
                Assert.True(right.Login_Btn.gameObject.activeSelf);
                Assert.False(right.Username.activeSelf);
                // Cleared so only messages sent after the login click are checked for the token
                // request to the launcher app.
                LauncherApp.Sent.Clear();
                right.Login_Btn.onClick.Invoke();
                s.Execute("wait 4");
                Assert.Contains(LauncherApp.Sent, l => l.Contains("requireToken"));
            }
            // Deletes the stored LoginToken entries before the third session, which then signs in
            // through the Login command.
            new PlayerPref("LoginToken").DeleteAll();
            using (HostSession s = HostSession.Start())
            {
                // The coin change is made on the server state, so the finally block puts back the
                // 120 that other checks expect as "0120".
                UserRecord user = s.Server.State.FindUserById(10001);
                try
                {
                    user.Coins = 40000;
                    s.Execute(Login);
                    s.Execute("msg StartScene^startScene");
                    s.Execute("wait 6");
                    HomePageRightView right = One<HomePageRightView>();
                    Assert.Equal("鲸币(余额40000)", right.WhalyeCoinText.text);
                    s.Execute(Logout);
                    Assert.True(right.Login_Btn.gameObject.activeSelf);
                    Assert.False(right.Username.activeSelf);
                }
                finally { user.Coins = 120; }
            }
        }

        [Fact]
        public void GuidePagesSubscriptionsSortAndRecommendedPublishersFollow()
        {
            using (HostSession s = Home(true))
            {
                s.Execute("call HomePageRightView(Clone)/HomePageRightView HomePageRightView.OnOperationGuide");
                OperationPageManager guide = One<OperationPageManager>();
                // Two next-page moves must shift the grid left by twice move_width from this
                // start; the check rounds to one decimal place.
                float startX = guide.GridContent.transform.localPosition.x;
                s.Execute("call VRPlayer/ViewRoot/OperationGuidePage OperationPageManager.OnNextPage");
                s.Execute("wait 1");
                Assert.Equal("2", One<OperationPageManager>().Page_text.text);
                // Pages go 2, back to 1, then two moves forward to 3.
                s.Execute("call VRPlayer/ViewRoot/OperationGuidePage OperationPageManager.OnLastPage");
                s.Execute("wait 1");
                s.Execute("call VRPlayer/ViewRoot/OperationGuidePage OperationPageManager.OnNextPage");
                s.Execute("call VRPlayer/ViewRoot/OperationGuidePage OperationPageManager.OnNextPage");
                s.Execute("wait 1");
                Assert.Equal("3", guide.Page_text.text);
                Assert.Equal(startX - 2 * guide.move_width, guide.GridContent.transform.localPosition.x, 1);

                s.Execute("call HomePageRightView(Clone)/HomePageRightView HomePageRightView.OnSubscribe");
                s.Execute("wait 1");
                // The subscription page starts empty; following the publisher on the recommend
                // page raises its card to "1201粉丝" and marks cp0001 as favorite.
                Assert.True(One<SubscribePageView>().emptyTip.activeSelf);
                s.Execute("call VRPlayer/ViewRoot/SubscribePanel SubscribePageView.OnClickRecommend");
                s.Execute("wait 1");
                RecommendItemManager card = Object.FindObjectsOfType<RecommendItemManager>().First(c => c.PublisherName.RealText == "星空影业");
                card.OnBookBtn();
                s.Execute("wait 1");
                Assert.Equal("1201粉丝", card.fansCount.text);
                Assert.Equal(1, RecommendPage.Instance.ReciveRecommendList.First(p => p.code == "cp0001").isFavorite);

                // Back on the subscription page the list is no longer empty and shows the two
                // followed programs.
                ContextManager.Instance.OnBack();
                s.Execute("wait 1");
                Assert.False(One<SubscribePageView>().emptyTip.activeSelf);
                Assert.Equal(new[] { "深海探秘", "太空漫步VR" }, Object.FindObjectsOfType<SubscribeItemManager>().Select(c => c.Name.RealText));
                // Sorting by plays puts "2.5万" (25,000) before "860"; the time order below
                // reverses them.
                One<OrderToggleBtnManage>().OnClickplayBtn(true);
                s.Execute("wait 1");
                Assert.Equal(new[] { "2.5万", "860" }, Object.FindObjectsOfType<SubscribeItemManager>().Select(c => c.Playcount.text));
                OrderToggleBtnManage order = One<OrderToggleBtnManage>();
                var shown = new List<object>();
                // shown.Add is the observer, so each slider notification adds its argument;
                // switching to time order must post exactly one.
                NotificationCenter.GetInstance().AddObsever(NotificationDefine.INIT_PAGESLIDER_EVENT, shown.Add);
                order.TimeOrderBtn.isOn = true;
                s.Execute("wait 1");
                Assert.Single(shown);
                Assert.Equal(new[] { "860", "2.5万" }, Object.FindObjectsOfType<SubscribeItemManager>().Select(c => c.Playcount.text));
                // The two order toggles exclude each other: time order on turns play order off.
                Assert.Equal(new[] { true, false }, new[] { order.TimeOrderBtn.isOn, order.PlayOrderBtn.isOn });
            }
        }

        [Fact]
        public void SearchShowsResultsAndSearchesAgainFromItsHistoryWords()
        {
            using (HostSession s = Home())
            {
                // Searches "迷" then "古城"; the history lists the newest word first.
                s.Execute("click VRPlayer/ViewRoot/MainView/m_SearchBtn");
                foreach (string word in new[] { "迷", "古城" })
                {
                    s.Execute("type VRPlayer/ViewRoot/SearchPageView/searchInput " + word);
                    s.Execute("call VRPlayer/ViewRoot/SearchPageView SearchPageView.OnClickSearch");
                    s.Execute("wait 1");
                }
                Assert.Equal(ShopWindowType.Teleplay, Tile("古城谜案").swData.stype);
                Assert.Equal(new[] { "古城", "迷" }, Object.FindObjectsOfType<SearchHistoryItem>().Select(h => h.mData));

                // Picking the older word from the history searches it again and moves it to the
                // front of the list.
                Object.FindObjectsOfType<SearchHistoryItem>().Single(h => h.mData == "迷").OnValueChange(true);
                s.Execute("wait 1");
                Assert.Equal(new[] { "迷", "古城" }, Object.FindObjectsOfType<SearchHistoryItem>().Select(h => h.mData));
                Tile("迷宫抉择").OnClickPlayBtn();
                s.Execute("wait 1");
                Assert.True(Played.IsInteractShow);
            }
        }

        [Fact]
        public void HistoryIsKeptPerUserAndDeviceAndTakenDownProgramsAreInvalid()
        {
            using (HostSession s = Home())
            {
                // Cached while signed out, this entry goes to the device history; the two cached
                // after Login go to the user.
                BrowsHistoryModel.Instance.Cache("film0004", 1, "program", 10, 5400);
                s.Execute("wait 1");
                s.Execute(Login);
                BrowsHistoryModel.Instance.Cache("film0010", 2, "program", 5400, 5400);
                BrowsHistoryModel.Instance.Cache("nope", 1, "program", 5, 50);
                s.Execute("wait 1");
                WData mine = null;
                BrowsHistoryModel.Instance.GetBrowsHistory(0, 100, (d, pages) => mine = d);
                s.Execute("wait 1");
                // Single fails if film0004 or the unknown "nope" code is listed; the one user
                // entry film0010 must come back with Invalid status.
                BrowsHistoryData only = (BrowsHistoryData)mine.ListData.Single();
                Assert.Equal(new object[] { "film0010", BrowsHistoryData.ProgramStatus.Invalid }, new object[] { only.code, only.programStatus });

                // HistoryRoot (no opener in the app) shows the same page, here the device's history.
                s.Execute(Logout);
                // After Logout the page shows the device history again, so only film0004 is
                // listed.
                ContextManager.Instance.Show(CatalogTests.HistoryRoot);
                s.Execute("wait 1");
                Assert.Equal("film0004", ((BrowsHistoryData)One<JBrowseHistoryPanel>().HistoryList.ListData.ListData.Single()).code);

                // The simpler page (BrowseHistoryUIView) lists it too: nothing opens it in the app and its context's name
                // is the page above's, so it is entered as the context manager would enter it.
                Object.Instantiate(Resources.Load<GameObject>(RallaLia.ResourceDefine.UI_VIEW_BrowseHistory.Path)).GetComponent<BrowseHistoryUIView>().OnEnter(ContextDefine.page_BrowseHistory);
                s.Execute("wait 1");
                // The first history item's data must be the device entry film0004, and the empty
                // tip stays hidden.
                Assert.Equal("film0004", ((BrowsHistoryData)One<BrowseHistoryPanel>().GetComponentInChildren<HistoryItem>().data).code);
                Assert.False(One<BrowseHistoryUIView>().emptyTip.activeSelf);
            }
        }
    }
}
