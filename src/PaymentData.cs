/*
 * Fills a payment result from JSON: code, result flag, error message and error code, passing empty
 * or false as GetValue's fallback.
 */
using LitJson;

public class PaymentData : WData {

    public string Code;
    public bool Result;
    public string ErrorMsg;
    public string ErrorCode;

    public PaymentData() : base() { }

    public override void ParseJson(JsonData jdata) {
        Code = jdata.GetValue("code", string.Empty);
        Result = jdata.GetValue("result", false);
        ErrorMsg = jdata.GetValue("errorMsg", string.Empty);
        ErrorCode = jdata.GetValue("errorCode", string.Empty);
    }
}
