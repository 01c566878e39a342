// Stand-in for the store's billing service (not the real store): purchases and licensed links. Nobody pays here, so every item answers unpaid; only a test's own MarkPaid makes one paid.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace StoreBilling
{
    public static class Billing
    {
        static readonly object gate = new object();
        static readonly HashSet<string> paid = new HashSet<string>(StringComparer.Ordinal);

        // Test only: the user has bought goodsNo (a program, live or package code).
        public static void MarkPaid(string goodsNo)
        {
            lock (gate) paid.Add(goodsNo);
        }

        // Test only: undoes MarkPaid when the test ends.
        public static void Unmark(string goodsNo)
        {
            lock (gate) paid.Remove(goodsNo);
        }

        public static bool IsPaid(string goodsNo)
        {
            lock (gate) return paid.Contains(goodsNo);
        }

        // A purchase of goodsNo (goodsType live, recorded or content_packge; buyType "" for a package),
        // answered as the store's SDK hands it back: JSON {code, result, errorMsg, errorCode}. A bought
        // item answers result true with errorMsg "isPayed"; any other stays unpaid.
        public static string Pay(string goodsNo, string goodsType, string buyType)
        {
            bool bought = IsPaid(goodsNo);
            Console.WriteLine("[billing] pay " + goodsType + " " + goodsNo + (buyType.Length > 0 ? " buy type " + buyType : "") + ": " + (bought ? "isPayed" : "unpaid"));
            return JsonSerializer.Serialize(new
            {
                code = bought ? "200" : "402",
                result = bought,
                errorMsg = bought ? "isPayed" : "unpaid",
                errorCode = bought ? "" : "UNPAID"
            });
        }

        // The licensed links by quality (TDA, TDB, SDB, SDA, ST, SD) of a chargeable media URL. The
        // stand-in holds no licensed copies, so it answers none and the caller keeps the URL it has.
        public static Dictionary<string, string> LicensedUrls(string url)
        {
            Console.WriteLine("[billing] licensed links of " + url + ": none");
            return new Dictionary<string, string>();
        }
    }
}
