/*
 * Wraps coupon, voucher and live-trial requests, turning JSON responses into data objects that
 * callers receive through callbacks. Redemption checks the code and subCode pair to choose between
 * parsing CouponData and reporting a message. GetVideoDetail hands off to ShopWindowModel
 * according to the content type. One shared instance comes from Instance.
 */
using System;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using Mivetix.Seldador;

public class CouponModel
{
    private static CouponModel _instance;

    public CouponModel()
    {

    }

    public static CouponModel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CouponModel();
            }
            return _instance;
        }
    }

	void Start ()
	{
	
	}
	/// <summary>
	/// Success requires code "200" with subCode "000", and only that branch calls success. Each
	/// listed 400, 401 or 500 pair maps to a fixed message. Any other pair passes msg through
	/// Regex.Unescape, which turns escapes such as \t into real characters. Every branch calls
	/// exactly one of the two callbacks.
	/// </summary>
	public void UserDoRedeem(string redeemCode,Action<string> error,Action<CouponData> success)
	{
	    SmurfsHttpInterface.Instance.RequestUserDoRedeem(redeemCode, jsondata =>
	    {
	        Debug.Log("userDoRedeem:" + jsondata.ToJson());
	        string code = jsondata.GetValue("code", string.Empty);
	        string subCode = jsondata.GetValue("subCode", string.Empty);
	        string msg = jsondata.GetValue("msg", string.Empty);
	        if (code == "200" && subCode == "000")
	        {
                var data = new CouponData();
                // The "data" node is parsed into the CouponData that success receives.
                data.ParseJson(jsondata["data"]);
                success (data);
	        }
            else if (code == "400" && subCode == "001")
            {
                error("用户id为空");
            }
            else if (code == "400" && subCode == "014")
            {
                error("签名参数为空");
            }
            else if (code == "400" && subCode == "032")
            {
                error("	兑换码为空");
            }
            else if (code == "400" && subCode == "033")
            {
                error("兑换码不存在");
            }
            else if (code == "400" && subCode == "034")
            {
                error("兑换码已被本人兑换");
            }
            else if (code == "400" && subCode == "035")
            {
                error("兑换码已被他人兑换");
            }
            else if (code == "400" && subCode == "036")
            {
                error("用户已拥有此券");
            }
            else if (code == "400" && subCode == "037")
            {
                error("活动失效或者已过期");
            }
            else if (code == "401" && subCode == "000")
            {
                error("鉴权失败");
            }
            else if (code == "500" && subCode == "000")
            {
                error("系统异常");
            }
	        else
	        {
                string ff = Regex.Unescape(msg);
                error(ff);
            }
	    });
	}

    /// <summary>
    /// 该直播是否可以试看
    /// </summary>
	public void IsThisLiveCanTryAndSee(string code, Action<string, bool> cb)
	{
		// The device token is sent alongside the live code.
		string deviceToken = PluginInterface.getDeviceToken();

		SmurfsHttpInterface.Instance.GetLiveCanTryAndSee(code, deviceToken, jsondata =>
	    {
	        JsonData data = jsondata["data"];
	        Debug.Log(jsondata.ToJson());
	        // A missing "result" reads as false, so cb gets true only when the response explicitly
	        // says true. In both cases msg comes from the same data node.
	        bool result = data.GetValue("result", false);
	        string msg = data.GetValue("msg", string.Empty);
            if (data != null && result != false)
	        {
                cb(msg, true);
	        }
	        else
	        {
                cb(msg, false);
	        }
	    });
	}

    /// <summary>
    /// 电影详情
    /// </summary>
    public void GetVideoDetail(string code, string type,Action<VideoDetail> cb)
    {
        // Only "recorded" and "live" start a request. Any other type returns without calling cb.
        switch (type)
        {
            case "recorded":
                ShopWindowModel.Instance.GetFilmDetail(code, (wd) =>
                 {
                     // The detail object is cast with as before GetDetail is read from it.
                     FilmDetailData data = wd as FilmDetailData;
                     cb(data.GetDetail());
                 });
                break;
            case "live":
                ShopWindowModel.Instance.GetLiveDetail(code, (wd) =>
                {
                    LivePlayData data = wd as LivePlayData;
                    cb(data.GetDetail());
                });
                break;
        }
    }

    /// <summary>
    /// 通过优惠券编码获取优惠券详情
    /// </summary>
    public void GetCouponDetailByCouponCode(string coupon,Action<CouponDetailData> cb)
    {
        // cb gets null unless code is "200" and a "data" node is present.
        SmurfsHttpInterface.Instance.GetCouponDetail(coupon,
            (jd) =>
            {
                string code = jd.GetValue("code", string.Empty);
                if (code == "200" && JsonDataExt.ContainsKey(jd, "data"))
                {
                    var _data = new CouponDetailData();
                    JsonData data = jd["data"];
                    _data.ParseJson(data);
                    cb(_data);
                }
                else
                {
                    cb(null);
                }
            });
    }
    /// <summary>
    /// 我的影票
    /// </summary>
    public void GetMyCouponList(int page, int pageSize, Action<PageListData> cb)
    {
        SmurfsHttpInterface.Instance.GetVideoVoucher(page, pageSize, (jd) =>
        {
            Debug.Log(jd.ToJson());
            // Paging fields are parsed from jd["data"]. Each element of its content array is then
            // appended as a CouponData. Non-array content leaves the list empty, but cb is still
            // called.
            JsonData content = jd["data"]["content"];
            PageListData listdata = new PageListData();
            listdata.ParseJson(jd["data"]);
            if (content != null && content.IsArray)
            {
                for (int i = 0; i < content.Count; i++)
                {
                    var data = new CouponData();
                    data.ParseJson(content[i]);
                    listdata.AddWData(data);
                }
            }
            cb(listdata);
        });
    }

	void Update ()
	{
	
	}
}
