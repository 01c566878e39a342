/*
 * Reads a payment-status response from JSON: the message, then the result flag, goods type and
 * goods number from the nested "data" object.
 */
using LitJson;

public class IsPaymentData : WData {

    public string Msg;
    public bool IsPayment;
    public string VideoCode ;
    public string GoodsType ;

    public IsPaymentData() : base() { }

    public override void ParseJson(JsonData jdata) {
        Msg = jdata.GetValue("msg ", string.Empty);
        // When "data" is absent or null, IsPayment, GoodsType and VideoCode keep their previous
        // values, which are false and null on a new instance.
        if(!JsonDataExt.ContainsKey(jdata, "data")) {
            return;
        }
        JsonData data = jdata["data"];
        if(data == null) {
            return;
        }

        IsPayment = data.GetValue("result", false);
        GoodsType = data.GetValue("goodsType", string.Empty);
        // VideoCode is read from the "goodsNo" key.
        VideoCode = data.GetValue("goodsNo", string.Empty);
    }
}
