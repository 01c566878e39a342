/*
 * Gives each T one shared instance, created in a static initializer and returned by Instance and
 * getSingleton.
 */
using RallaLia.UI;

public class SynSingleton<T> where T : new()
{

    public static T getSingleton()
    {
        return mSingleton;
    }

    public static T Instance
    {
        get { return mSingleton; }
    }

    protected static T mSingleton = new T();


    public SynSingleton()
    {
    }
}
