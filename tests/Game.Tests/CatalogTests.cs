/*
 * Drives the catalog screens through a HostSession and checks them on the live objects. Each test
 * starts from Home, which clears the detail and home page bundles, sets or clears the user and
 * opens the start scene. The tests then flip a toggle or call a tile's click handler directly,
 * give the engine time with a wait command, and assert on the panels, the active context or scene,
 * and the video MovieMgr now holds. The static helpers find the single live component of a type, a
 * tile by its shop window name or a panel of one exact type. PlayerTests reuses Home, One and the
 * login messages.
 */
using System.Linq;
using AndroidHost;
using GamesMedia.Host;
using RallaLia.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The catalog's jobs from the host start: channels, tabs, panels, tiles, details, history, the
    // right panel, subscriptions and search, on the catalog of stubs/Server/data/catalog.json.
    public class CatalogTests
    {
        /// <summary>
        /// The UserInfo payload is the JSON after the third caret-separated field. Home sends this
        /// only when a logged-in start is asked for.
        /// </summary>
        internal const string Login = "msg PLUGIN_SYN_DATA^UserInfo^{\"mwid\":10001,\"nickname\":\"测试用户\",\"access_token\":\"t\",\"avatar\":\"%2Favatar%2F10001.png\"}";

        /// <summary>
        /// Same tag with nothing after the last caret; Home sends it for every logged-out start.
        /// </summary>
        internal const string Logout = "msg PLUGIN_SYN_DATA^UserInfo^";

        // The home page as a fresh start shows it; the user and the pages' bundles (a detail's data, the
        // home page's recover data) are the process's, so each test sets its own.
        internal static HostSession Home(bool login = false)
        {
            HostSession s = HostSession.Start();
            // The bundles are cleared before any message, so data a detail page or the home page
            // kept from an earlier test in the same process can't shape this start.
            ContextDefine.page_FilmDetail.ClearBundles();
            ContextDefine.page_Home.ClearBundles();
            // The user message comes before StartScene, so the start scene opens with the user
            // already set or cleared.
            s.Execute(login ? Login : Logout);
            s.Execute("msg StartScene^startScene");
            // Six seconds of engine time for boot and the home page load; every test reads the
            // channel tree and home panels right after this returns.
            s.Execute("wait 6");
            return s;
        }

        /// <summary>
        /// FindObjectOfType returns the first live match or null; callers use it only for types
        /// they expect to be unique.
        /// </summary>
        internal static T One<T>() where T : Object { return Object.FindObjectOfType<T>(); }

        /// <summary>
        /// The tab toggles are the items of the list renderer under the top tag bar;
        /// TabOpensItsLevelOnePanel picks one by index.
        /// </summary>
        internal static ListDataRenderer Tabs { get { return One<TopTagBar>().GetComponentInChildren<ListDataRenderer>(); } }

        // Chooses channel i (0 home, 1 电影, 2 电视剧, 3 直播, 4 体育, 5 专区) as its toggle does.
        internal static void Channel(HostSession s, int i)
        {
            // Setting isOn raises the toggle's value-changed event as a click would, so the
            // navigation bar's own handler switches the channel. The one-second wait lets the new
            // panel load.
            One<NavigationBar>().GetComponentInChildren<ListDataRenderer>().GetItemByIndex(i).GetComponent<Toggle>().isOn = true;
            s.Execute("wait 1");
        }

        internal static ItemMark Tile(string name)
        {
            // Tiles without shop window data are skipped, and First throws when no live tile has
            // that name, which fails the test at the lookup.
            return Object.FindObjectsOfType<ItemMark>().First(m => m.swData != null && m.swData.shop_window_name == name);
        }

        /// <summary>
        /// The exact type test leaves out panels of subclasses of T. Single throws on zero or on
        /// more than one match, so it also fails if the previous channel's panel is still alive.
        /// </summary>
        internal static T Panel<T>() where T : BasePanel { return Object.FindObjectsOfType<T>().Single(p => p.GetType() == typeof(T)); }

        internal static readonly BaseContext HistoryRoot = new BaseContext(RallaLia.AutoResourceDefine.HistoryRoot);

        /// <summary>
        /// Read again on every use, so a test can keep one value and later check with Assert.Same
        /// whether a new video was set.
        /// </summary>
        internal static VideoDetail Played { get { return MovieMgr.Instance.CurrentUserData.CurrentVideoDetail; } }

        [Fact]
        public void ChannelBarLoadsTheTreeOpensTabsOrAPanelAndScrolls()
        {
            using (HostSession s = Home())
            {
                NavigationBar bar = One<NavigationBar>();
                // Seven channel entries from the catalog while only six fit, which is why the
                // scroll buttons show further down.
                Assert.Equal(7, bar.Data.Count);
                Assert.Equal(4, One<TopTagBar>().TData.Count);
                // The home channel shows an empty view title, and changing channel sets the title
                // to that channel's name.
                Assert.Equal("", One<ViewTitle>().titleText.text);

                Channel(s, 1);
                // A channel that opens a panel clears the top tag data, so TData becomes null
                // rather than an empty list.
                Assert.Null(One<TopTagBar>().TData);
                Assert.Equal("电影", One<ViewTitle>().titleText.text);
                // Exactly one toggle stays on after the switch, so the bar keeps a single
                // selection.
                Assert.Single(bar.GetComponentsInChildren<Toggle>().Where(t => t.isOn));
                Assert.Equal(8, Panel<MovieListPanel>().Data.Count);

                // Seven channels, six shown: the up/down buttons stay and scroll the list to its end and back.
                Assert.True(bar.upBtn.activeSelf && bar.downBtn.activeSelf);
                // Scroll position 1 is the top of the list. DownItem moves it to 0, the end, and
                // UpItem brings it back to 1; the tolerance is two decimal places.
                Assert.Equal(1f, bar.nowScrollPos, 2);
                s.Execute("call NavigationBarCanvas(Clone) NavigationBar.DownItem");
                s.Execute("wait 1");
                Assert.Equal(0f, bar.nowScrollPos, 2);
                s.Execute("call NavigationBarCanvas(Clone) NavigationBar.UpItem");
                s.Execute("wait 1");
                Assert.Equal(1f, bar.nowScrollPos, 2);
                Assert.Empty(EngineLoop.Exceptions);
            }
        }

        [Fact]
        public void TabOpensItsLevelOnePanel()
        {
            using (HostSession s = Home())
            {
                // The home channel opens the recommend panel with eight items; tab index 2 then
                // replaces it with the TV list.
                Assert.Equal(8, Panel<RecommendPanel>().Data.Count);
                Tabs.GetItemByIndex(2).GetComponent<Toggle>().isOn = true;
                s.Execute("wait 1");
                Assert.Equal(new[] { "古城谜案", "海边小屋" }, Panel<TVListPanel>().Data.ListData.Select(d => ((ShopWindowData)d).shop_window_name));
            }
        }

        [Fact]
        public void LevelOnePanelFollowsTheLayoutAndPagesWithTheSlider()
        {
            using (HostSession s = Home())
            {
                Channel(s, 1);
                PageSlider slider = One<PageSlider>();
                // Eight films fill two pages. The right button moves to page 2, and the active
                // movie items show only the last two films.
                Assert.Equal("1/2", slider.currentPageNumText.text);
                s.Execute("call VRPlayer/ViewRoot/MainView/pageSlider PageSlider.OnClickRightBtn");
                s.Execute("wait 1");
                Assert.Equal("2/2", slider.currentPageNumText.text);
                Assert.Equal(2, Panel<MovieListPanel>().CurrentPageNum);
                Assert.Equal(new[] { "深海探秘", "太空漫步VR" }, Object.FindObjectsOfType<MovieItem>().Where(m => m.isActiveAndEnabled && m.data != null).Select(m => ((ShopWindowData)m.data).shop_window_name));

                Channel(s, 3);
                // The channel at index 3 uses the one-picture panel, which has no pages, so the
                // page slider is hidden.
                Assert.Equal(4, Panel<OnePicPanel>().Data.Count);
                Assert.False(slider.gameObject.activeSelf);
            }
        }

        [Fact]
        public void TilesPlayOpenTheDetailEnterAndStartFootballByType()
        {
            using (HostSession s = Home())
            {
                Channel(s, 1);
                Tile("长城往事").OnClickPlayBtn();
                s.Execute("wait 1");
                // Playing a film tile sets the film's id as both the video id and the link in a
                // container with code "film".
                Assert.Equal(new[] { "film0002", "film", "film0002" }, new[] { Played.Id, Played.ContainerCode, Played.linkValueInContainer });
            }
            // A new session, so the detail and channel steps below start from a fresh home page.
            using (HostSession s = Home())
            {
                Channel(s, 1);
                ShopWindowData film = Tile("长城往事").swData;
                Tile("长城往事").OnClickDetailBtn();
                Assert.Same(ContextDefine.page_FilmDetail, ContextManager.Instance.ActiveContext);
                // The detail page gets the tile's own ShopWindowData object as its "Data" bundle;
                // Assert.Same checks the reference, not equal contents.
                Assert.Same(film, ContextDefine.page_FilmDetail.GetBundle("Data"));
                // Back to the home page first, so the next channel toggle is on screen.
                ContextManager.Instance.OnBack();

                Channel(s, 5);
                Tile("纪录片").OnClickEnterBtn();
                s.Execute("wait 1");
                // Entering the zone tile opens a list panel of three items, and Single shows that
                // only one list panel is alive.
                Assert.Equal(3, Object.FindObjectsOfType<MovieListPanel>().Single().Data.Count);
                // The main view's return button leaves the entered zone before the next channel
                // switch.
                s.Execute("call VRPlayer/ViewRoot/MainView MainView.OnClickReturnBtn");

                Channel(s, 4);
                Tile("VR足球：城市德比").OnClickPlayBtn();
                // A football tile's play button leads to the soccer splash scene instead of
                // MovieMgr.
                Assert.Same(ContextDefine.scene_soccerVR_Splash, ContextManager.Instance.ActiveScene);
                string[] init = (string[])ContextDefine.scene_soccerVR_Splash.GetBundle("initData");
                // The scene's initData bundle is a string array whose fourth entry is the replay
                // JSON for match 1, slot 1.
                Assert.Equal("{\"behave\":\"replay\",\"matchId\":1,\"defaultSlot\":1}", init[3]);
            }
        }

        [Fact]
        public void LiveTilePlaysOnlyWhileOnAir()
        {
            using (HostSession s = Home())
            {
                Channel(s, 3);
                VideoDetail before = Played;
                Tile("跨年演唱会直播").OnClickPlayBtn();
                s.Execute("wait 1");
                // The tile that isn't on air leaves the played video as it was, the same reference
                // as before the click.
                Assert.Same(before, Played);
                Tile("西湖实景直播").OnClickPlayBtn();
                s.Execute("wait 1");
                // The on-air tile starts a live video with id live0003.
                Assert.Equal(VideoFrom.Live, Played.VideoFrom);
                Assert.Equal("live0003", Played.Id);
            }
        }

        [Fact]
        public void UnboughtPackageOffersTheBuyPromptAFreeOnePlaysInOrder()
        {
            using (HostSession s = Home())
            {
                Channel(s, 5);
                Tile("VR纪录片合集").OnClickEnterBtn();
                s.Execute("wait 1");
                CompilationPanel paid = One<CompilationPanel>();
                // The unbought package shows its count and a buy button with its price, and hides
                // play-in-order.
                Assert.Equal("共3个视频", paid.countText.text);
                Assert.False(paid.playInOrderBtn.activeSelf);
                Assert.Equal("购买合集观看券￥29.9", paid.buyBtn.GetComponentInChildren<Text>(true).text);
                paid.OnClickBuyBtn();
                // The buy button opens the pay warning in page-buy mode for the package id
                // pack0001.
                Assert.Equal(showType.Pay_PageBuyType, PayMediaWarningManager.Instance.mCurrentType);
                Assert.Equal("pack0001", PayMediaWarningManager.Instance.PayMentVedioDetail.Id);
                // A package item downloads from its own URL.
                Tile("深海探秘").OnClickDownloadBtn();
                s.Execute("wait 1");
                DownloadData download = DownLoadManager.Instance.GetDownLoadDataByName("深海探秘");
                // Only the URL path is compared, so the server base the catalog points at doesn't
                // matter.
                Assert.Equal("/media/vod/clip_30s.mp4", new System.Uri(download.DownLoadUrl).AbsolutePath);
                Assert.NotEqual(DownloadStatu.Error, download.DType);
                // The download is removed so its record doesn't stay in the download list for
                // later tests.
                DownLoadManager.Instance.DeleteListItem(new System.Collections.Generic.List<DownloadData> { download });

                s.Execute("call VRPlayer/ViewRoot/MainView MainView.OnClickReturnBtn");
                Tile("免费电影包").OnClickEnterBtn();
                s.Execute("wait 1");
                // The free package shows the play-in-order button, which starts its first item.
                One<CompilationPanel>().OnClickInOrderPlayBtn();
                s.Execute("wait 1");
                // The first item plays as film0002 inside the container pack0002.
                Assert.Equal(new[] { "film0002", "pack0002" }, new[] { Played.Id, Played.ContainerCode });
            }
        }
    }
}
