/*
 * Shows the detail page for a film or dynamic program and lets it be restored across navigation.
 * On entry or resume it either rebuilds the panel from a ViewRecoverData snapshot kept in the
 * context bundle, or, when there is none, shows a waiting indicator and requests the detail from
 * ShopWindowModel for whichever source bundle the page context holds. Each response gets container
 * and payment fields copied onto it, opens the panel, and is recorded in fields. OnExit packs
 * those fields into a snapshot for the next entry and then destroys the view. The right user panel
 * is disabled while the view is up and re-enabled on exit.
 */
using UnityEngine;
using UnityEngine.UI;
using RallaLia.UI;
using RallaLia;
using RallaLia.SystemMsg.UI;
using Mivetix;

/// <summary>
/// Film detail view.
/// </summary>
public class FilmDetailUIView : UITransitionView
{
    /// <summary>
    /// Snapshot passed through the context bundle from OnExit to the next OnEnter or OnResume, so
    /// the page can be redrawn without another request.
    /// </summary>
    public class ViewRecoverData
    {
        public WData historyData;
        public bool chargeable;
        public bool isPaid;
    }

    public FilmDetailPanel panel;

    /// <summary>
    /// Read by OnExit to build the snapshot; together with chargeable and isPaid it mirrors what
    /// was last given to the panel.
    /// </summary>
    private WData detailData;
    private bool chargeable;
    private bool isPaid;

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // A snapshot wins over a fresh request. It is popped after use, so a later entry that
        // finds no new snapshot fetches again.
        if (context.ExistBundle(GlobalDefine.CONTEXT_BUNDLE_KEY_DETAILVIEW_RECOVERDATA))
        {
            ViewRecoverData recover = context.GetBundle(GlobalDefine.CONTEXT_BUNDLE_KEY_DETAILVIEW_RECOVERDATA) as ViewRecoverData;
            detailData = recover.historyData;
            // The payment flags go onto the panel before InitData and Open run, the same order the
            // request callbacks use.
            panel.IsPaid = recover.isPaid;
            panel.chargeable = recover.chargeable;
            panel.InitData(recover.historyData).Open();
            context.PopBundle(GlobalDefine.CONTEXT_BUNDLE_KEY_DETAILVIEW_RECOVERDATA);
        }
        else
        {
            // The request runs inside NetTools.DoWithDetecteNetStatus. The waiting indicator's
            // token is kept so the callback hides exactly that indicator.
            NetTools.DoWithDetecteNetStatus(() =>
            {
                var token = 0;
                token = GlobalUI.ShowWaiting();
                // The two bundle checks are separate rather than else-if, so each source bundle
                // that is present sends its own request, and each callback hides the same token.
                if (ContextDefine.page_FilmDetail.ExistBundle("Data"))//通过首页进入的详情页
                {
                    var data = ContextDefine.page_FilmDetail.GetBundle("Data") as ShopWindowData;
                    // Dynamic programs use their own detail request; every other ShopWindowData
                    // type goes through GetFilmDetail.
                    if (data.stype == ShopWindowType.DynamicProgram) //动态专辑类型
                    {
                        ShopWindowModel.Instance.GetDynamicProgramDetail(data.GetLinkCode(), (d) =>
                        {
                            // The indicator is hidden before the destroyed-object check, so it is
                            // cleared even if the view was torn down while waiting. Unity's
                            // overloaded == makes a destroyed component compare equal to null.
                            GlobalUI.HideWaiting(token);
                            if (this == null) return;
                            // The response is cast to FilmDetailData and then given the container
                            // code, container type and position of the entry that opened the page.
                            FilmDetailData vd = d as FilmDetailData;
                            vd.ContainerCode = data.ContainerCode;
                            vd.ContainerStype = data.ContainerStype;
                            //电影所在合集中的索引
                            vd.linkValueInContainer = data.linkArrangeValue;
                            panel.IsPaid = data.Goodspayed;
                            panel.chargeable = data.IsChargeable;
                            Debug.Log("<color=yellow>vd.isFollow</color>" + vd.isFollow);
                            panel.InitData(vd).Open();
                            // detailData is set only when a response arrives; exiting before that
                            // saves no snapshot, so the next entry fetches again.
                            detailData = vd;
                            // The flags are copied from the opening entry, not from the response,
                            // so the snapshot restores the same flags the panel was given.
                            chargeable = data.IsChargeable;
                            isPaid = data.Goodspayed;
                        });
                    }
                    else//电影类型
                    {
                        ShopWindowModel.Instance.GetFilmDetail(data.GetLinkCode(), (d) =>
                        {
                            GlobalUI.HideWaiting(token);
                            if (this == null) return;
                            FilmDetailData vd = d as FilmDetailData;
                            vd.ContainerCode = data.ContainerCode;
                            vd.ContainerStype = data.ContainerStype;
                            //电影所在合集中的索引
                            vd.linkValueInContainer = data.linkArrangeValue;
                            panel.IsPaid = data.Goodspayed;
                            panel.chargeable = data.IsChargeable;
                            Debug.Log("<color=yellow>vd.isFollow</color>" + vd.isFollow);
                            panel.InitData(vd).Open();
                            detailData = vd;
                            chargeable = data.IsChargeable;
                            isPaid = data.Goodspayed;
                        });
                    }
                }

                if (ContextDefine.page_FilmDetail.ExistBundle("subscribe_Data"))//通过订阅和历史进入的详情页
                {
                    // Subscription and history entries supply cpCode as the container code and no
                    // container type, so ContainerStype is not set on this path.
                    var data = ContextDefine.page_FilmDetail.GetBundle("subscribe_Data") as SubscribeItemData;
                    ShopWindowModel.Instance.GetFilmDetail(data.GetLinkCode(), (d) =>
                    {
                        GlobalUI.HideWaiting(token);
                        if (this == null) return;
                        FilmDetailData vd = d as FilmDetailData;
                        vd.ContainerCode = data.cpCode;
                        //电影所在合集中的索引
                        vd.linkValueInContainer = data.linkArrangeValue;
                        panel.IsPaid = data.Goodspayed;
                        panel.chargeable = data.IsChargeable;
                        Debug.Log("<color=yellow>vd.isFollow</color>" + vd.isFollow);
                        panel.InitData(vd).Open();
                        detailData = vd;
                        chargeable = data.IsChargeable;
                        isPaid = data.Goodspayed;
                    });
                }
            });
        }
        // Posted on both paths, before any asynchronous response arrives; OnExit posts the
        // matching true.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ENABLE_RIGHT_USERPANEL_EVENT, false);
    }

    public override void OnExit(BaseContext context)
    {
        // The snapshot is built every time but stored only when a response has been received. With
        // a null detailData no bundle is left, so the next entry fetches instead of opening the
        // panel with null data.
        var recoverData = new ViewRecoverData();
        recoverData.isPaid = isPaid;
        recoverData.chargeable = chargeable;
        recoverData.historyData = detailData;
        if (detailData != null)
        {
            context.AddBundle(GlobalDefine.CONTEXT_BUNDLE_KEY_DETAILVIEW_RECOVERDATA, recoverData);
        }
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ENABLE_RIGHT_USERPANEL_EVENT, true);
        // Unity defers Destroy to the end of the frame. Any request callback still pending
        // afterwards stops at its this == null check.
        base.OnExit(context);
        Destroy(gameObject);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    /// <summary>
    /// Repeats the OnEnter flow. A snapshot left in the context is consumed here too; otherwise the
    /// detail is requested again.
    /// </summary>
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);

        if (context.ExistBundle(GlobalDefine.CONTEXT_BUNDLE_KEY_DETAILVIEW_RECOVERDATA))
        {
            ViewRecoverData recover = context.GetBundle(GlobalDefine.CONTEXT_BUNDLE_KEY_DETAILVIEW_RECOVERDATA) as ViewRecoverData;
            detailData = recover.historyData;
            panel.IsPaid = recover.isPaid;
            panel.chargeable = recover.chargeable;
            panel.InitData(recover.historyData).Open();
            context.PopBundle(GlobalDefine.CONTEXT_BUNDLE_KEY_DETAILVIEW_RECOVERDATA);
        }
        else
        {
            NetTools.DoWithDetecteNetStatus(() =>
            {
                var token = 0;
                token = GlobalUI.ShowWaiting();
                if (ContextDefine.page_FilmDetail.ExistBundle("Data"))//通过首页进入的详情页
                {
                    var data = ContextDefine.page_FilmDetail.GetBundle("Data") as ShopWindowData;
                    if (data.stype == ShopWindowType.DynamicProgram) //动态专辑类型
                    {
                        ShopWindowModel.Instance.GetDynamicProgramDetail(data.GetLinkCode(), (d) =>
                        {
                            GlobalUI.HideWaiting(token);
                            if (this == null) return;
                            FilmDetailData vd = d as FilmDetailData;
                            vd.ContainerCode = data.ContainerCode;
                            vd.ContainerStype = data.ContainerStype;
                            //电影所在合集中的索引
                            vd.linkValueInContainer = data.linkArrangeValue;
                            panel.IsPaid = data.Goodspayed;
                            panel.chargeable = data.IsChargeable;
                            panel.InitData(vd).Open();
                            detailData = vd;
                            chargeable = data.IsChargeable;
                            isPaid = data.Goodspayed;
                        });
                    }
                    else//电影类型
                    {
                        ShopWindowModel.Instance.GetFilmDetail(data.GetLinkCode(), (d) =>
                        {
                            GlobalUI.HideWaiting(token);
                            if (this == null) return;
                            FilmDetailData vd = d as FilmDetailData;
                            vd.ContainerCode = data.ContainerCode;
                            vd.ContainerStype = data.ContainerStype;
                            //电影所在合集中的索引
                            vd.linkValueInContainer = data.linkArrangeValue;
                            panel.IsPaid = data.Goodspayed;
                            panel.chargeable = data.IsChargeable;
                            Debug.Log("<color=yellow>vd.isFollow</color>" + vd.isFollow);
                            panel.InitData(vd).Open();
                            detailData = vd;
                            chargeable = data.IsChargeable;
                            isPaid = data.Goodspayed;
                        });
                    }
                }

                if (ContextDefine.page_FilmDetail.ExistBundle("subscribe_Data"))//通过订阅和历史进入的详情页
                {
                    var data = ContextDefine.page_FilmDetail.GetBundle("subscribe_Data") as SubscribeItemData;
                    ShopWindowModel.Instance.GetFilmDetail(data.GetLinkCode(), (d) =>
                    {
                        GlobalUI.HideWaiting(token);
                        if (this == null) return;
                        FilmDetailData vd = d as FilmDetailData;
                        vd.ContainerCode = data.cpCode;
                        //电影所在合集中的索引
                        vd.linkValueInContainer = data.linkArrangeValue;
                        panel.IsPaid = data.Goodspayed;
                        panel.chargeable = data.IsChargeable;
                        Debug.Log("<color=yellow>vd.isFollow</color>" + vd.isFollow);
                        panel.InitData(vd).Open();
                        detailData = vd;
                        chargeable = data.IsChargeable;
                        isPaid = data.Goodspayed;
                    });
                }
            });
        }
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ENABLE_RIGHT_USERPANEL_EVENT, false);
    }
}
