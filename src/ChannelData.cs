/*
 * Reads a channel's code, display name and layout from JSON; the name is cut to the text after its
 * first 'M', and the layout falls back to 1 when it is absent or not positive.
 */
using LitJson;
using System;

public class ChannelData : WData
{
    public string channelName;
    public string pic_url;
    public string recomandCode;
	public bool IsLeaf =false;
    public Typesetting typeS = Typesetting.SPFPC;
    /// <summary>
    /// 解析数据包
    /// </summary>
    public override void ParseJson(JsonData jdata)
    {
        recomandCode = JsonDataExt.GetValue(jdata, "code", string.Empty);
        channelName = JsonDataExt.GetValue(jdata, "name", string.Empty);
        // Example: "AMB" splits into ["A","B"] and becomes "B", and "AMBMC" also becomes "B"; a
        // name with no 'M' stays whole.
        channelName = channelName.Split('M').Length <= 1 ? channelName : channelName.Split('M')[1];
        typeS = (Typesetting)(JsonDataExt.GetValue(jdata, "layout", 1) > 0 ? JsonDataExt.GetValue(jdata, "layout", 1) : 1);
        // 目前测试平台接口返回用的primarykey为chileren，不是通用格式，这里兼容处理。
        JsonData jsonData = ((System.Collections.IDictionary)jdata).Contains("children") ? jdata["children"] : null;

    }

}
