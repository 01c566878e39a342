namespace RallaLia
{
    /// <summary>
    /// Bundle keys that views put in and read from a BaseContext.
    /// </summary>
    public static class GlobalDefine
    {
        public const string CONTEXT_BUNDLE_KEY_MAINVIEW_RECOVERDATA = "MainViewRecoverData";
        public const string CONTEXT_BUNDLE_KEY_DETAILVIEW_RECOVERDATA = "DetailViewRecoverData";
        public const string CONTEXT_BUNDLE_KEY_HISTORY_RECOVERDATA = "HistoryRecoverData";
        public const string CONTEXT_BUNDLE_KEY_EXCHANGECODE = "ExchangeCode";
        public const string CONTEXT_BUNDLE_PHONENUM = "PhoneNum";
        public const string CONTEXT_BUNDLE_SAFECODE = "SafeCode";
    }
}
