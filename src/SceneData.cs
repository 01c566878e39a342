/*
 * Parses one scene entry from JSON. String fields are copied as they are, while the pay flag,
 * price and order index are read as strings and converted to numbers.
 */
using LitJson;
using System;
using System.Globalization;

public class SceneData : WData {

    public string code;
    public string name;
    public string configPointCode;
    public string sceneIconUrl;
    public string resourceCode;
    public string resourceSize;
    public int isNeedPay;
    public float price;
    public int orderIndex;

    public SceneData() : base() { }

    public override void ParseJson(JsonData jdata) {
        code = jdata.GetValue("code", string.Empty);
        name = jdata.GetValue("name", string.Empty);
        configPointCode = jdata.GetValue("configPointCode", string.Empty);
        sceneIconUrl = jdata.GetValue("sceneIconUrl", string.Empty);
        resourceCode = jdata.GetValue("resourceCode", string.Empty);
        // The size stays text, with "0" as its fallback.
        resourceSize = jdata.GetValue("resourceSize", "0");
        // Int32.Parse throws a FormatException when the value is not integer text, for example
        // "1.0", so one bad entry stops the whole parse.
        isNeedPay = Int32.Parse(jdata.GetValue("isNeedPay", "0"));
        // Parsed with the invariant culture, so the decimal separator does not depend on the
        // device locale.
        price = Single.Parse(jdata.GetValue("price", "0"), CultureInfo.InvariantCulture);
        // orderIndex is parsed the same way as isNeedPay and fails the same way on non-integer
        // text.
        orderIndex = Int32.Parse(jdata.GetValue("orderIndex", "0"));
    }
}
