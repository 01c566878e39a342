namespace RallaLia.Danmaku
{
    /// <summary>
    /// 收到的一条弹幕: sender's avatar URL and nickname, and the comment text.
    /// </summary>
    public class DanmakuReceiveData
    {
        public string avatar;
        public string nickname;
        public string comments;
    }
}
