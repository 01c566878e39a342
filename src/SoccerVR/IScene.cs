namespace SoccerVR
{
    /// <summary>
    /// The scene that is shown: its events, its window root, its layout config and its widgets.
    /// </summary>
    public interface IScene
    {
        MsgDispather<object> Events { get; }

        UIManager UIRoot { get; }

        SceneConfig Config { get; }

        T Get<T>();
    }
}
