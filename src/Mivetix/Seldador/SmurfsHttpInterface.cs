/*
 * Builds the parameters, routes and signatures for content, subscription, history, payment,
 * voucher and search endpoints. Each request goes to SmurfsHttpRequest.Instance, either as a GET
 * with a JSONObject or as a POST with a WWWForm. The constructor reads the app version and the two
 * voucher keys from ApplicationSetting once, so an instance already created does not see later
 * changes to those settings. Many requests start from GetJsonDataIfisLogin or GetFormIfisLogin,
 * which add uid only for a logged-in user. Signed requests pick the private or production key by
 * the HttpDebug flag before hashing.
 */
using UnityEngine;
using LitJson;
using System;


#region Package

/// <summary>
/// Http 数据请求接口类
/// </summary>

namespace Mivetix.Seldador
{
    public class SmurfsHttpInterface
    {
        static SmurfsHttpInterface _instance;
        /// <summary>
        /// Captured once from AppVersionName and used as the last route segment of the menu-tree
        /// and recommend requests.
        /// </summary>
        string _launchVersion;

        /// <summary>
        /// Both keys are read once in the constructor. Each signed request appends one of them to
        /// the text it hashes, chosen by HttpDebug.
        /// </summary>
        string _voucherPrivateKey;
        string _voucherProduceKey;

        /// <summary>
        /// Relative routes assigned in the constructor. FindTreeNodeCode holds a {0} slot that
        /// RequestFindTreeNodeCode fills with the node code.
        /// </summary>
        public readonly string FindTreeNodeCode;
        public readonly string VideoDetail;
        public readonly string LiveDetail;
        public readonly string ArrangeProgram;
        public readonly string CouponList;
        public readonly string FreeViewCheck;
        public readonly string CouponDetail;
        public readonly string UserDoRedeem;

        /// <summary>
        /// Shared failure handler that GetRentevioCoin and sendMivetixCoinFeedURLmsg install in
        /// place of whatever error callback the caller passed.
        /// </summary>
        Action<JsonData> onFailedToConnect;

        public SmurfsHttpInterface()
        {
            _launchVersion = Singleton<ApplicationSetting>.Instance.AppVersionName;

            _voucherPrivateKey = Singleton<ApplicationSetting>.Instance.VoucherPrivateKey;
            _voucherProduceKey = Singleton<ApplicationSetting>.Instance.VoucherProduceKey;

            FindTreeNodeCode = "/newVR-service/appservice/arrangeTree/findTreeNodeCode/{0}";
            VideoDetail = "/newVR-service/appservice/program/findByCode";
            LiveDetail = "/newVR-service/appservice/liveProgram/findByCode";
            ArrangeProgram = "/newVR-service/appservice/arrangeTree/elements";

            CouponList = "/newVR-report-service/userCoupon/couponList";
            FreeViewCheck = "/newVR-service/appservice/liveProgram/freeViewCheck";
            CouponDetail = "/newVR-service/appservice/coupon/findByCode";

            UserDoRedeem = "/newVR-report-service/redeemCode/userDoRedeem";

            onFailedToConnect = (js) =>
            {
                // Shows the network-failure warning through UIWarnning and then logs the received
                // payload as JSON.
                Warn.UIWarnning.Show("网络连接失败，检查网络连接后<color=red>重试</color>?", null, 3f);
                Debug.Log(js.ToJson());
            };
        }

        /// <summary>
        /// 单例
        /// </summary>
        public static SmurfsHttpInterface Instance
        {
            get
            {
                // Creates the shared instance on first access, so through this property the
                // constructor and its settings reads run once.
                if (_instance == null)
                    _instance = new SmurfsHttpInterface();
                return _instance;
            }
        }

        /// <summary>
        /// 获取根据不同平台的请求不同推荐数据的路由
        /// </summary>
        string GetRecommandUrlByPlatform()
        {
            // The {0} slot takes the recommend code and {1} the launch version. Code "home" with
            // version "L" gives ".../findPageByCode/home/launcher/L".
            return "/newVR-service/appservice/recommendPage/findPageByCode/{0}/launcher/{1}";
        }

        /// <summary>
        /// 获取根据不同平台的请求菜单树的路由
        /// </summary>
        string GetTopReqeustUrlByPlatform()
        {
            // Built on each call from the version captured in the constructor.
            return "/newVR-service/appservice/arrangeTree/findAll/newlaunch/launcher/" + _launchVersion;
        }


        /// <summary>
        /// 获取订阅列表信息
        /// </summary>
        public void GetSubscribeListData(long uid, int pageindex, int pagesize, Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = new JSONObject();
            // userId is sent as text, while page and size are added as numbers.
            param.AddField("userId", uid.ToString());
            param.AddField("page", pageindex);
            param.AddField("size", pagesize);
            SmurfsHttpRequest.Instance.RequestOnGet(GetSubscribeUrl, param, cb, error);
        }


        /// <summary>
        /// 是否订阅 (userId 110 CP的CODE cp3)
        //userId=110&cpCode=cp3&status=1
        /// </summary>
        public void GetIsSubscribe(long uid, string cpCode,int status, Action<JsonData> cb, Action<JsonData> error = null)
        {
            // Starts from the login-aware form, so uid is present only for a logged-in user, next
            // to the explicit userId field below.
            WWWForm param = GetFormIfisLogin();
          
            param.AddField("userId", uid.ToString());
            param.AddField("cpCode", cpCode);
            param.AddField("status", status);
            // Goes out as a form POST, unlike the GET helpers around it.
            SmurfsHttpRequest.Instance.RequestOnPost(GetIsSubscribeUrl, param, cb, error);
        }


        /// <summary>
        /// 获取CP信息 (userId 110 CP的CODE cp3)
        /// </summary>
        public void GetSubscribeItemList(string cpCode,string sortcol,int pagesize,int PageIndex, Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = new JSONObject();
            param.AddField("cpCode", cpCode);
            param.AddField("sortCol", sortcol);
            param.AddField("size", pagesize);
            param.AddField("page", PageIndex);
            SmurfsHttpRequest.Instance.RequestOnGet(GetSubscribeItemListURl, param, cb, error);
        }

        /// <summary>
        /// 订阅推荐列表
        /// </summary>
        public void GetRecommendSubScribeList(long uid, string code, Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = new JSONObject();
            param.AddField("uid", uid.ToString());
            param.AddField("v", 1);
            // Formatting _launchVersion with an empty prefix yields the version unchanged. The URL
            // matches the one RequestRecommendTreeData builds, but here uid comes from the
            // argument instead of the login state.
            string url = string.Format(GetRecommandUrlByPlatform(), code, string.Format("{0}{1}", string.Empty, _launchVersion));
            SmurfsHttpRequest.Instance.RequestOnGet(url, param, cb, error);
        }

        /// <summary>
        /// 根据CP的CODE获取 CP的信息
        /// </summary>
        public void GetSubscribeInfo(string cpCode, Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = new JSONObject();
            // userId is added only when userInfo is set; otherwise the lookup is sent with code
            // alone.
            if (RallaLia.Data.PluginDataManager.GetInstance().userInfo != null)
                param.AddField("userId", RallaLia.Data.PluginDataManager.GetInstance().userInfo.mwid);
            param.AddField("code", cpCode);
            SmurfsHttpRequest.Instance.RequestOnGet(GetSubscribeInfoUrl, param, cb, error);
        }


        /// <summary>
        /// 获取单个场景数据
        /// </summary>
        /// <param name="cb">Cb.</param>
        /// <param name="error">Error.</param>
        public void GetSceneListDetailData(string code, Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = new JSONObject();
            param.AddField("configPointCode", code);
            SmurfsHttpRequest.Instance.RequestOnGet(GetSingleSceneList, param, cb, error);
        }
        /// <summary>
        /// return scenes configuration info for all configurations
        /// 返回所有场景的配置情况，适配获取直接用
        /// </summary>
        /// <param name="cb">Cb.</param>
        /// <param name="error">Error.</param>
        public void GetAllSceneListData(Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = new JSONObject();
            // An empty JSONObject means the request URL gets no query string.
            SmurfsHttpRequest.Instance.RequestOnGet(GetAllSceneList, param, cb, error);
        }

        public static readonly string TreeNodeRecommend = "/newVR-service/appservice/arrangeTree/elements";
        public static readonly string GetListInteractUrl = "/newVR-service/dynaprogram/findByCode";
        public static readonly string GetSingleSceneList = "/newVR-service/appservice/scene/listByConfigPointCode";
        public static readonly string GetAllSceneList = "/newVR-service/appservice/scene/listAllDeail";
        public static readonly string GetSceneDownLoadUrl = "/newVR-service/appservice/scene/getDownloadUrlPrefix";
        public static readonly string GetRentevioCoinUrl="/newVR-report-service/mivetixCurrency/userAmount";   //获取用户西瓜币
        public static readonly string GetSubscribeUrl="/newVR-service/appservice/cprel/myfollow";   //获取订阅列表
        public static readonly string GetIsSubscribeUrl="/newVR-service/appservice/cprel/follow";   //是否订阅
        public static readonly string GetSubscribeItemListURl="/newVR-service/appservice/program/findByCpCode";   //cp列表
        public static readonly string GetSubscribeInfoUrl="/newVR-service/appservice/cp/findByCode";   //根据cp的code 获取Cp信息

        public static readonly string GetSearchInfoUrl="/newVR-service/appservice/search/bytitle";   //按标题搜索
        public static readonly string sendUserPayMsg = "/newVR-report-service/mivetixCurrency/sendUserPayMsg"; //VR众筹反馈发表
        public void GetInteractSceneData(long uid, string code, Action<JsonData> cb)
        {
            JSONObject param = new JSONObject();
            param.AddField("uid", uid.ToString());
            param.AddField("code", code);
            // Passes null as the error callback, so this call supplies no failure handler.
            SmurfsHttpRequest.Instance.RequestOnGet(GetListInteractUrl, param, cb, null);
        }

        /// <summary>
        /// 获取应用3D模型下载路径
        /// </summary>

        public void GetDownLoadUrlHead(Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = new JSONObject();
            SmurfsHttpRequest.Instance.RequestOnGet(GetSceneDownLoadUrl, param, cb, error);
        }


        /// <summary>
        /// 获取西瓜币总数
        /// </summary>
        public void GetRentevioCoin(string user_id, Action<JsonData> cb, Action<JsonData> error = null)
        {
            // The caller's error argument is overwritten, so a failure always ends in
            // onFailedToConnect's warning.
            error = onFailedToConnect;
            JSONObject param = new JSONObject();
            param.AddField("uid", user_id);
            // sign is the Md5 of user_id followed directly by the key. The private key is used
            // while HttpDebug is on and the production key otherwise.
            string key = Singleton<ApplicationSetting>.Instance.HttpDebug ? _voucherPrivateKey : _voucherProduceKey;
            string md5 = KUitl.Instance.Md5(user_id + key);
            param.AddField("sign", md5);
            SmurfsHttpRequest.Instance.RequestOnGet(GetRentevioCoinUrl, param, cb, error); 
        }

        /// <summary>
        /// 发表VR众筹反馈
        /// </summary>
        /// <param name="nickname">Nickname.</param>
        /// <param name="mobileNum">Mobile number.</param>
        /// <param name="cb">Cb.</param>
        /// <param name="error">Error.</param>
        public void sendMivetixCoinFeedURLmsg(string nickname,string mobileNum,Action<JsonData> cb, Action<JsonData> error = null)
        {
            // As in GetRentevioCoin, failures go to onFailedToConnect regardless of what the
            // caller passed.
            error = onFailedToConnect;
            WWWForm post = new WWWForm();
            post.AddField("nickName", nickname);
            post.AddField("mobileNum", mobileNum);
            string key = Singleton<ApplicationSetting>.Instance.HttpDebug ? _voucherPrivateKey : _voucherProduceKey;
            // The signed text puts mobileNum before nickname, the reverse of the field order, and
            // it is hashed with Md5_mq, not Md5.
            string md5 = KUitl.Instance.Md5_mq(mobileNum+nickname+key);
            post.AddField("sign", md5);
            SmurfsHttpRequest.Instance.RequestOnPost(sendUserPayMsg, post, cb, error);
        }
        /// <summary>
        /// 获取用户是否已经购买
        /// </summary>
        public void IsVideoPayment(string userId,string goodsNo,string goodsType,string md5,Action<JsonData> cb, Action<JsonData> error = null)
        {
            WWWForm post = new WWWForm();
            post.AddField("uid", userId);
            post.AddField("goodsNo", goodsNo);
            post.AddField("goodsType", goodsType);
            // The signature is computed by the caller and sent unchanged.
            post.AddField("sign", md5);          
            SmurfsHttpRequest.Instance.RequestOnPost(IsPayment, post, cb, error);
        }

        /// <summary>
        /// Public and writable, unlike the readonly routes, so an assignment changes the route for
        /// every later IsVideoPayment call.
        /// </summary>
        public string IsPayment = "/newVR-report-service/order/goodsPayed";


        #region VIP 模式

        /// <summary>
        /// 获取区级商城数据 map {linkid, json数据}
        /// 先发TreeNodeRecommend请求 在获取level值 根据level获取区级的数据 把此数据给到区级商城显示
        /// </summary>
        public void RequestSecondLevelShopWindow(string code, Action<JsonData, string> cb, Action<JsonData> error = null)
        {
            // First request: the tree node for code. Its data.content array is read, and only the
            // first element's linkId is used.
            GetTreeNodeRecommend(code, (jd) =>
                {
                    JsonData content = jd["data"]["content"];
                    if (content != null && content.Count > 0)
                    {
                        JsonData subData = content[0];
                        string linkid = JsonDataExt.GetValue(subData, "linkId", string.Empty);
                        // If content is empty or its first element has no linkId, the chain stops
                        // here, and neither cb nor error is called.
                        if (linkid != string.Empty)
                        {
                            RequestRecommendTreeData(linkid,
                                (jda) =>
                                    {
                                        // Second request: the recommend page for linkid. cb
                                        // receives that page's data together with linkid, so the
                                        // caller knows which link produced it.
                                        cb(jda, linkid);
                                    }, error);
                        }
                    }
                }, error);
        }

        void GetTreeNodeRecommend(string code, Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = new JSONObject();
            param.AddField("code", code);
            SmurfsHttpRequest.Instance.RequestOnGet(TreeNodeRecommend, param, cb, error);
        }

        #endregion


        #region 历史记录

        /// <summary>
        /// 发送历史数据
        /// </summary>
        /// <param name="programcode">Programcode.</param>
        /// <param name="playtime">Playtime.</param>
        /// <param name="userId">User identifier.</param>
        /// <param name="deviceId">Device identifier.</param>
        /// <param name="cb">Cb.</param>
        /// <param name="error">Error.</param>
        public void SendHistoryCache(string programCode, int playStatus,string programType, long userId = -1, string deviceId = "", int playTime = 0, string sign="",int totalTime =0, Action<JsonData> cb = null, Action<JsonData> error = null)
        {      
            // uid is added only for a logged-in user. deviceId is sent under the field name
            // devideId only when it is non-empty.
            WWWForm param = GetFormIfisLogin();
            if (deviceId != string.Empty)
                param.AddField("devideId", deviceId);


            param.AddField("playTime", playTime);
            param.AddField("playStatus", playStatus);
            param.AddField("programCode", programCode);
            param.AddField("programType", programType);
            // dataSource is fixed to "launcher" for every history entry sent.
            param.AddField("dataSource", "launcher");
            param.AddField("totalPlayTime", totalTime);
            param.AddField("sign",sign);

            // Logs deviceId and playStatus on every send.
            Debug.Log("devideId"+deviceId+"  "+playStatus);
            SmurfsHttpRequest.Instance.RequestOnPost(SetBrowseHistory, param, cb, error);
        }

        /// <summary>
        /// 获取历史数据 uid -1 发送deviceId
        /// </summary>
        /// <param name="cb">Cb.</param>
        /// <param name="error">Error.</param>
        public void GetHistoryCache(int page, int pageSize, long uid = -1, string deviceId = "", string sign = "", Action<JsonData> cb = null, Action<JsonData> error = null)
        {            
            WWWForm param = GetFormIfisLogin();
            // Uses the same identity rules as SendHistoryCache: uid for a logged-in user, and
            // devideId when a deviceId is given.
            if (deviceId != string.Empty)
                param.AddField("devideId", deviceId);          
            param.AddField("page", page);
            param.AddField("size", pageSize);
            param.AddField("sign",sign);
            SmurfsHttpRequest.Instance.RequestOnPost(GetBrowseHistory, param, cb, error);
        }

        /// <summary>
        /// 获取删除历史数据
        /// </summary>
        /// <param name="sign">Signature.</param>
        /// <param name="cb">Cb.</param>
        /// <param name="uid">User identifier.</param>
        /// <param name="deviceId">Device identifier.</param>
        /// <param name="error">Error.</param>
        public void DeleteHistory(string sign, Action<JsonData> cb, long uid=-1, string deviceId = "", Action<JsonData> error = null)
        {            
            // Sends only the identity fields and sign. Unlike DeleteHistoryByIds, no delIds are
            // included.
            WWWForm param = GetFormIfisLogin();
            if (deviceId != string.Empty)
                param.AddField("devideId", deviceId);
            param.AddField("sign",sign);

            SmurfsHttpRequest.Instance.RequestOnPost(DeletBrowseHistory, param, cb, error);
        }

        /// <summary>
        /// 通过ID删除制定历史记录
        /// </summary>
        /// <param name="sign">Signature.</param>
        /// <param name="delIds">Del identifiers.</param>
        /// <param name="cb">Cb.</param>
        /// <param name="deviceId">Device identifier.</param>
        /// <param name="error">Error.</param>
        public void DeleteHistoryByIds(string sign, string delIds, Action<JsonData> cb, string deviceId = "", Action<JsonData> error = null)
        {           
            WWWForm param = GetFormIfisLogin();
            if (deviceId != string.Empty)
                param.AddField("devideId", deviceId);
            param.AddField("sign", sign);
            // delIds is passed through as one string, in whatever format the caller built.
            param.AddField("delIds", delIds);
            param.AddField("dataSource", "launcher");
            SmurfsHttpRequest.Instance.RequestOnPost(DeleteBrowseHistoryById, param, cb, error);
        }

        /// <summary>
        /// Writable instance fields holding the four history routes.
        /// </summary>
        public string DeletBrowseHistory = "/newVR-service/appservice/userHistory/del";
        public string DeleteBrowseHistoryById = "/newVR-service/appservice/userHistory/delByIds";
        public string GetBrowseHistory = "/newVR-service/appservice/userHistory/pageSearch";
        public string SetBrowseHistory = "/newVR-service/appservice/userHistory/add";

        #endregion


        #region 获取合集信息
        /// <summary>
        /// 获取合集信息
        /// </summary>
        /// <param name="code">Code.</param>
        /// <param name="size">Size.</param>
        /// <param name="page">Page.</param>
        /// <param name="cb">Cb.</param>
        /// <param name="error">Error.</param>
        public void GetContentPackage(string code, int size, int page, Action<JsonData> cb, Action<JsonData> error = null)
        {
            string url = ContenPackageUrl;
            // uid is added first when logged in, followed by code, size and page as query
            // parameters.
            JSONObject param = GetJsonDataIfisLogin();
            param.AddField("code", code);
            param.AddField("size", size);
            param.AddField("page", page);
            SmurfsHttpRequest.Instance.RequestOnGet(url, param, cb,error);
        }
        string ContenPackageUrl = "/newVR-service/appservice/pack/findByCode";
        #endregion

        #region 首屏数据

        /// <summary>
        /// 获取构造首屏数据
        /// </summary>
        /// <param name="cb">Cb.</param>
        /// <param name="error">Error.</param>
        public void RequestTopData(Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = new JSONObject();
            // The route already ends in the launch version, and no query parameters are sent.
            SmurfsHttpRequest.Instance.RequestOnGet(GetTopReqeustUrlByPlatform(), param, cb, error);
        }

        #endregion

        #region 点击统计
        /// <summary>
        /// 向服务器上报点击事件
        /// </summary>
        /// <param name="code">视频的Code</param>
        /// <param name="contentType">[content-类型]类型；1-节目（节目ID）、2-视频（视频ID）、3-专辑（ID）</param>
        /// <param name="type">[依附的视频类型]类型;1:剧集、2:综艺、3:短片 </param>
        /// <param name="deviceNo"> 设备号 </param>
        /// <param name="cb">Cb.</param>
        /// <param name="error">Error.</param>
        public void ReportRealtimeProgram(string contentType, string code, int type, string deviceNo, Action<JsonData> cb, Action<JsonData> error = null)
        {
            WWWForm param = new WWWForm();
            param.AddField("contentType", contentType);
            param.AddField("code", code);
            param.AddField("type", type);
            param.AddField("deviceNo", deviceNo);

            // The route is written inline here, not kept in a field.
            SmurfsHttpRequest.Instance.RequestOnPost("/newVR-report-service/report/statDataUpload", param, cb, error);
        }

        /// <summary>
        /// 活动的目录  请求建好这id
        /// </summary>
        /// <param name="code">依附服务目录Code</param>
        /// <param name="cb">Cb.</param>
        /// <param name="error">Error.</param>
        public void RequestRecommendTreeData(string code, Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = GetJsonDataIfisLogin();
            // v is fixed at 1, as in RequestFindTreeNodeCode.
            param.AddField("v", 1);

            string url = string.Format(GetRecommandUrlByPlatform(), code, string.Format("{0}{1}", string.Empty, _launchVersion));
            SmurfsHttpRequest.Instance.RequestOnGet(url, param, cb, error);
        }
        /// <summary>
        /// 根据根据TreeNodeCode获取item
        /// </summary>
        /// <param name="cb">Cb.</param>
        /// <param name="error">Error.</param>
        public void RequestFindTreeNodeCode(string code, Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = GetJsonDataIfisLogin();
            param.AddField("v", 1);
            // code fills the {0} slot, so "abc" gives ".../findTreeNodeCode/abc".
            string url = string.Format(FindTreeNodeCode, code);
            SmurfsHttpRequest.Instance.RequestOnGet(url, param, cb, error);
        }




        #endregion

        /// <summary>
        /// 获取视频详情
        /// </summary>
        /// <param name="code">Code.</param>
        /// <param name="cb">Cb.</param>
        /// <param name="error">Error.</param>
        public void RequestProgramDetail(string code, Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = GetJsonDataIfisLogin();
            param.AddField("code", code);
            SmurfsHttpRequest.Instance.RequestOnGet(VideoDetail, param, cb, error);
        }

        /// <summary>
        /// 获取直播详情
        /// </summary>
        /// <param name="code">Code.</param>
        /// <param name="cb">Cb.</param>
        /// <param name="error">Error.</param>
        public void RequestLiveDetail(string code, Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = GetJsonDataIfisLogin();
            param.AddField("code", code);
            SmurfsHttpRequest.Instance.RequestOnGet(LiveDetail, param, cb, error);
        }

        /// <summary>
        /// 获取内容详情
        /// </summary>
        public void RequestArrangeProgram(string code, Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = GetJsonDataIfisLogin();
            param.AddField("code", code);
            SmurfsHttpRequest.Instance.RequestOnGet(ArrangeProgram, param, cb, error);
        }

        /// <summary>
        /// Returns a new JSONObject on each call. It holds uid as text when isLogin() is true and
        /// is empty otherwise, and callers add their own fields on top.
        /// </summary>
        JSONObject GetJsonDataIfisLogin()
        {
            JSONObject param = new JSONObject();
            if (RallaLia.Data.PluginDataManager.GetInstance().isLogin())
                param.AddField("uid", RallaLia.Data.PluginDataManager.GetInstance().userInfo.mwid.ToString());
            return param;
        }

        /// <summary>
        /// Follows the same rule as GetJsonDataIfisLogin but builds a WWWForm for POST requests.
        /// </summary>
        WWWForm GetFormIfisLogin()
        {
            WWWForm param = new WWWForm();
            if (RallaLia.Data.PluginDataManager.GetInstance().isLogin())
                param.AddField("uid", RallaLia.Data.PluginDataManager.GetInstance().userInfo.mwid.ToString());
            return param;
        }

        /// <summary>
        /// 兑换西瓜币
        /// </summary>
        public void RequestUserDoRedeem(string redeemCode, Action<JsonData> cb, Action<JsonData> error = null)
        {
            // Uses the id 111 when no userInfo is set.
            long userID = RallaLia.Data.PluginDataManager.GetInstance().userInfo == null ? 111 : RallaLia.Data.PluginDataManager.GetInstance().userInfo.mwid;
            WWWForm param = new WWWForm();
            string key = Singleton<ApplicationSetting>.Instance.HttpDebug ? _voucherPrivateKey : _voucherProduceKey;
            // The signed text is the user id, the redeem code and the key run together. User 42
            // with code "AB" gives "42AB" followed by the key.
            string md5 = String.Format("{0}{1}{2}", userID, redeemCode, key);
            string md5Result = KUitl.Instance.Md5(md5);
            // Concatenating with string.Empty turns the id into its decimal text.
            param.AddField("uid", string.Empty + userID);
            param.AddField("redeemCode", redeemCode);
            param.AddField("sign", md5Result);

            SmurfsHttpRequest.Instance.RequestOnPost(UserDoRedeem, param, cb, error);
        } 
        #region 直播限时免费
        /// <summary>
        /// 直播限时免费
        /// </summary>
        /// <param name="code">Code.</param>
        /// <param name="deviceId">Device identifier.</param>
        /// <param name="cb">Cb.</param>
        /// <param name="error">Error.</param>
        public void GetLiveCanTryAndSee(string code, string deviceId, Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = new JSONObject();
            param.AddField ("code", code);
            // The device id goes out under the field name deviceno, next to code, in a plain GET.
            param.AddField ("deviceno", deviceId);
            SmurfsHttpRequest.Instance.RequestOnGet (FreeViewCheck, param, cb, error);
        } 
        #endregion

        /// <summary>
        /// 观影券详情
        /// </summary>
        public void GetCouponDetail(string code, Action<JsonData> cb, Action<JsonData> error = null)
        {
            JSONObject param = new JSONObject();
            param.AddField("code", code);
            SmurfsHttpRequest.Instance.RequestOnGet(CouponDetail, param, cb, error);
        }

        /// <summary>
        /// 获取观影券
        /// </summary>
        public void GetVideoVoucher(int page, int pageSize, Action<JsonData> cb, Action<JsonData> error = null)
        {
            long userID = RallaLia.Data.PluginDataManager.GetInstance().userInfo == null ? 111 : RallaLia.Data.PluginDataManager.GetInstance().userInfo.mwid;
            WWWForm param = new WWWForm();
            string key = Singleton<ApplicationSetting>.Instance.HttpDebug ? _voucherPrivateKey : _voucherProduceKey;
            // The signed text is id, page, size and key concatenated without separators. User 42,
            // page 1 and size 20 give "42120" plus the key.
            string md5 = String.Format("{0}{1}{2}{3}", userID, page, pageSize, key);
            string md5Result = KUitl.Instance.Md5(md5);
            param.AddField("uid", string.Empty + userID);
            param.AddField("page", page);
            param.AddField("size", pageSize);
            param.AddField("sign", md5Result);

            SmurfsHttpRequest.Instance.RequestOnPost(CouponList, param, cb, error);
        }


        #region 搜索相关
        /// <summary>
        /// 获取搜索相关的请求数据
        /// </summary>
        /// <param name="keyword">Keyword.</param>
        /// <param name="cb">Cb.</param>
        /// <param name="error">Error.</param>
        public void GetSearchInfo(string keyword, Action<JsonData> cb, Action<JsonData> error = null) {
            JSONObject param = new JSONObject ();
            param.AddField ("keyWord", keyword);
            // type is sent as an empty value and v as the text "2".
            param.AddField ("type", string.Empty);
            param.AddField ("v", "2");
            SmurfsHttpRequest.Instance.RequestOnGet (GetSearchInfoUrl, param, cb, error);
        } 
        #endregion
    }
}
#endregion
