using LitJson;

namespace Mivetix.Seldador
{
    /// <summary>
    /// 一条弹幕: the reply of room/danmaku and each "danmaku" push, both {"message": "..."}.
    /// </summary>
    public class BarrageData
    {
        public string Message;

        public BarrageData()
        {
        }

        /// <summary>
        /// A missing "message" leaves Message empty.
        /// </summary>
        public void ParseJson(JsonData jdata)
        {
            Message = jdata.GetValue("message", string.Empty);
        }
    }
}
