// Server stand-in (not the real backend): payment: purchases (asking the billing stand-in), coupons and redeem codes of data/coupons.json, live free views, the coin balance and its pay SMS.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using StoreBilling;

namespace GamesMedia.Server.Routes
{
    public static class PaymentRoutes
    {
        // sendUserPayMsg: a phone gets the pay link at most once in this many seconds.
        const int PaySmsInterval = 30;

        public static void Map(WebApplication app, ServerState state)
        {
            // What a run changes (redeemed codes, new coupons, check failures) stays in this server's copy.
            CouponBook book = state.ReadData<CouponBook>("coupons.json");

            // ShopWindowModel (IsPaymentData): uid, goodsNo, goodsType, sign. Paid only when a test
            // marked goodsNo in the store's billing; nothing else makes an item paid.
            app.MapPost("/newVR-report-service/order/goodsPayed", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                string goodsNo = fields.Get("goodsNo");
                return Reply.Media(new { result = Billing.IsPaid(goodsNo), goodsType = fields.Get("goodsType"), goodsNo });
            });

            // CouponModel.UserDoRedeem: uid, redeemCode, sign. A valid unused code redeems once into a
            // coupon for that user; otherwise code/subCode say why (the view shows the text for them).
            app.MapPost("/newVR-report-service/redeemCode/userDoRedeem", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                string uidText = fields.Get("uid"), code = fields.Get("redeemCode");
                if (uidText.Length == 0) return Redeemed("400", "001", "用户id为空");
                if (fields.Get("sign").Length == 0) return Redeemed("400", "014", "签名参数为空");
                if (code.Length == 0) return Redeemed("400", "032", "兑换码为空");
                long uid;
                if (!long.TryParse(uidText, out uid) || state.FindUserById(uid) == null) return Redeemed("401", "000", "鉴权失败");
                lock (book)
                {
                    RedeemCodeRecord redeem = book.FindRedeemCode(code);
                    if (redeem == null) return Redeemed("400", "033", "兑换码不存在");
                    if (redeem.UsedBy == uid) return Redeemed("400", "034", "兑换码已被本人兑换");
                    if (redeem.UsedBy != 0) return Redeemed("400", "035", "兑换码已被他人兑换");
                    CouponRecord coupon = book.FindCoupon(redeem.CouponCode);
                    DateTime now = state.Clock();
                    if (coupon == null || coupon.Status != 1 || now >= redeem.Expires) return Redeemed("400", "037", "活动失效或者已过期");
                    if (book.UserCoupons.Any(c => c.Uid == uid && c.CouponCode == coupon.Code)) return Redeemed("400", "036", "用户已拥有此券");
                    redeem.UsedBy = uid;
                    var held = new UserCouponRecord
                    {
                        Uid = uid,
                        CouponCode = coupon.Code,
                        CouponSource = "redeemCode",
                        RedeemCode = redeem.RedeemCode,
                        CreateTime = new DateTimeOffset(now, TimeSpan.Zero).ToUnixTimeMilliseconds()
                    };
                    book.UserCoupons.Add(held);
                    return Redeemed("200", "000", "success", book.Dto(held));
                }
            });

            // CouponModel.GetMyCouponList: uid, page (from 0), size, sign. Newest first.
            app.MapPost("/newVR-report-service/userCoupon/couponList", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                long uid;
                long.TryParse(fields.Get("uid"), out uid);
                int page = fields.GetInt("page", 0), size = fields.GetInt("size", 4);
                lock (book)
                {
                    List<UserCouponRecord> mine = book.UserCoupons.Where(c => c.Uid == uid).OrderByDescending(c => c.CreateTime).ToList();
                    return Reply.Media(new
                    {
                        content = mine.Skip(page * size).Take(size).Select(book.Dto).ToList(),
                        totalPages = (mine.Count + size - 1) / size
                    });
                }
            });

            // CouponModel.GetCouponDetailByCouponCode: code, the coupon kind.
            app.MapGet("/newVR-service/appservice/coupon/findByCode", (HttpRequest request) =>
            {
                CouponRecord coupon;
                lock (book) coupon = book.FindCoupon(request.Query["code"].ToString());
                if (coupon == null) return Reply.Media(null, "404", "coupon not found");
                return Reply.Media(new
                {
                    code = coupon.Code,
                    displayName = coupon.DisplayName,
                    price = coupon.Price,
                    currency = coupon.Currency,
                    relatedType = coupon.RelatedType,
                    relatedCode = coupon.RelatedCode,
                    status = coupon.Status
                });
            });

            // CouponModel.IsThisLiveCanTryAndSee: code (a live program), deviceno. Free while now lies
            // in one of the program's free-view windows.
            app.MapGet("/newVR-service/appservice/liveProgram/freeViewCheck", (HttpRequest request) =>
            {
                string code = request.Query["code"].ToString();
                DateTime now = state.Clock();
                List<FreeViewRecord> windows = book.FreeViews.Where(f => f.Code == code).ToList();
                if (windows.Any(f => now >= f.From && now < f.Until)) return Reply.Media(new { result = true, msg = "限时免费" });
                if (windows.Any(f => now < f.From)) return Reply.Media(new { result = false, msg = "限时免费未开始" });
                if (windows.Count > 0) return Reply.Media(new { result = false, msg = "限时免费已结束" });
                return Reply.Media(new { result = false, msg = "该直播不是限时免费" });
            });

            // HttpExchangeCodeValidate: merchandiseCode, deviceNo, redeemCode (upper case), sign. result
            // "1": the code is in date and opens that item, and no other device checked it before; "0":
            // not; "2": the device failed too often and is locked for a while.
            app.MapPost("/newVR-report-service/check/redeemCheck", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                string deviceNo = fields.Get("deviceNo");
                DateTime now = state.Clock();
                lock (book)
                {
                    DeviceChecks device;
                    if (!book.Devices.TryGetValue(deviceNo, out device)) book.Devices[deviceNo] = device = new DeviceChecks();
                    if (now < device.LockedUntil) return Reply.Media(new { result = "2" }, "200", "验证次数过多");
                    RedeemCodeRecord redeem = book.FindRedeemCode(fields.Get("redeemCode"));
                    CouponRecord coupon = redeem == null ? null : book.FindCoupon(redeem.CouponCode);
                    string checkedOn;
                    if (coupon != null && coupon.Status == 1 && now < redeem.Expires && coupon.RelatedCode == fields.Get("merchandiseCode")
                        && (!book.CheckedOn.TryGetValue(redeem.RedeemCode, out checkedOn) || checkedOn == deviceNo))
                    {
                        device.Failures = 0;
                        book.CheckedOn[redeem.RedeemCode] = deviceNo;
                        return Reply.Media(new { result = "1" });
                    }
                    if (++device.Failures < book.RedeemCheck.MaxFailures) return Reply.Media(new { result = "0" }, "200", "兑换码无效");
                    device.Failures = 0;
                    device.LockedUntil = now.AddMinutes(book.RedeemCheck.LockMinutes);
                    return Reply.Media(new { result = "2" }, "200", "验证次数过多");
                }
            });

            // HomePageRightView: uid, sign. The user's coin balance (users.json "coins").
            app.MapGet("/newVR-report-service/mivetixCurrency/userAmount", (HttpRequest request) =>
            {
                long uid;
                UserRecord user = long.TryParse(request.Query["uid"], out uid) ? state.FindUserById(uid) : null;
                if (user == null) return Reply.Media(null, "400", "用户不存在");
                return Reply.Media(user.Coins);
            });

            // MivetixCoinView: nickName, mobileNum, sign. Texts the coin pay link to the user's phone (the
            // SMS gateway's part: printed); data is the seconds until it may be sent again.
            var lastPaySms = new Dictionary<string, DateTime>();
            app.MapPost("/newVR-report-service/mivetixCurrency/sendUserPayMsg", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                string mobile = fields.Get("mobileNum");
                if (!state.Users.Any(u => u.Mobile == mobile)) return Reply.Media(null, "400", "用户不存在");
                DateTime now = state.Clock();
                lock (lastPaySms)
                {
                    DateTime last;
                    if (lastPaySms.TryGetValue(mobile, out last) && now < last.AddSeconds(PaySmsInterval))
                        return Reply.Media((int)Math.Ceiling((last.AddSeconds(PaySmsInterval) - now).TotalSeconds), "429", "发送太频繁，请稍后再试");
                    lastPaySms[mobile] = now;
                }
                Console.WriteLine("[sms] to " + mobile + ": " + fields.Get("nickName") + "，鲸币购买地址 "
                    + Reply.BaseUrl(request) + "/newVR-report-service/mivetixCurrency/pay?mobileNum=" + mobile);
                return Reply.Media(PaySmsInterval);
            });
        }

        static IResult Redeemed(string code, string subCode, string msg, object data = null)
        {
            return Reply.Body(new { code, subCode, msg, data });
        }
    }

    // data/coupons.json, and what a run adds to it.
    public sealed class CouponBook
    {
        public List<CouponRecord> Coupons { get; set; } = new List<CouponRecord>();
        public List<RedeemCodeRecord> RedeemCodes { get; set; } = new List<RedeemCodeRecord>();
        public List<UserCouponRecord> UserCoupons { get; set; } = new List<UserCouponRecord>();
        public List<FreeViewRecord> FreeViews { get; set; } = new List<FreeViewRecord>();
        public RedeemCheckRule RedeemCheck { get; set; } = new RedeemCheckRule();

        // redeemCheck: the device each code was checked on, and each device's failures.
        [JsonIgnore] public Dictionary<string, string> CheckedOn { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        [JsonIgnore] public Dictionary<string, DeviceChecks> Devices { get; } = new Dictionary<string, DeviceChecks>();

        public CouponRecord FindCoupon(string code)
        {
            return Coupons.FirstOrDefault(c => c.Code == code);
        }

        // Codes are matched whatever their case.
        public RedeemCodeRecord FindRedeemCode(string code)
        {
            return RedeemCodes.FirstOrDefault(r => string.Equals(r.RedeemCode, code, StringComparison.OrdinalIgnoreCase));
        }

        // A held coupon as the coupon list and the redeem answer give it (CouponData).
        public object Dto(UserCouponRecord held)
        {
            CouponRecord coupon = FindCoupon(held.CouponCode);
            return new
            {
                couponName = coupon.DisplayName,
                couponCode = coupon.Code,
                couponSource = held.CouponSource,
                redeemCode = held.RedeemCode,
                relatedType = coupon.RelatedType,
                relatedCode = coupon.RelatedCode,
                isLive = coupon.IsLive,
                liveStatus = coupon.LiveStatus,
                createTime = held.CreateTime,
                price = coupon.Price,
                couponStatus = held.CouponStatus
            };
        }
    }

    // A coupon kind: the item it opens; price in cents; status 1 = its campaign runs.
    public sealed class CouponRecord
    {
        public string Code { get; set; } = "";
        public string DisplayName { get; set; } = "";
        public int Price { get; set; }
        public string Currency { get; set; } = "RMB";
        public string RelatedType { get; set; } = "";
        public string RelatedCode { get; set; } = "";
        public bool IsLive { get; set; }
        public int LiveStatus { get; set; }
        public int Status { get; set; }
    }

    public sealed class RedeemCodeRecord
    {
        public string RedeemCode { get; set; } = "";
        public string CouponCode { get; set; } = "";
        public DateTime Expires { get; set; }
        // The user who redeemed it, 0 = unused.
        public long UsedBy { get; set; }
    }

    // A coupon a user holds; couponStatus 1 = in use, 0 = new.
    public sealed class UserCouponRecord
    {
        public long Uid { get; set; }
        public string CouponCode { get; set; } = "";
        public string CouponSource { get; set; } = "";
        public string RedeemCode { get; set; } = "";
        public long CreateTime { get; set; }
        public int CouponStatus { get; set; }
    }

    public sealed class FreeViewRecord
    {
        public string Code { get; set; } = "";
        public DateTime From { get; set; }
        public DateTime Until { get; set; }
    }

    public sealed class RedeemCheckRule
    {
        public int MaxFailures { get; set; } = 5;
        public int LockMinutes { get; set; } = 10;
    }

    public sealed class DeviceChecks
    {
        public int Failures;
        public DateTime LockedUntil;
    }
}
