namespace SoccerVR
{
    /// <summary>
    /// A widget that a Controller config row of a type other than Text or RawImage names: it gets
    /// the value at the row's path and the row's extra tag.
    /// </summary>
    public interface IController
    {
        void UpdateView(object value, string extra);
    }
}
