namespace SoccerVR
{
    /// <summary>
    /// A store of values by path ("Data/a/0/b"). Listeners of its dispatcher get the written path.
    /// </summary>
    public interface IDataContainer
    {
        void SetWithPath(string path, string value);

        object GetWithPath(string path);

        int GetCountWithPath(string path);

        bool ExistWithPath(string path);

        MsgDispather<string> GetMsgDispather();
    }
}
