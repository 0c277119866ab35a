/// <summary>
/// Lazily builds one shared instance of the derived type T on the first read of Instance and calls
/// Install on it. ReleaseInstance calls Release and clears the field, so the next read builds a
/// fresh instance.
/// </summary>
public abstract class SingletonCode<T> where T:SingletonCode<T>
{
    protected static T s_instance = null;
    public static T Instance
    {
        get
        {
            if(s_instance == null)
            {
                var type = typeof(T);
                // Passing true lets T keep its constructor non-public, as the protected base
                // constructor suggests.
                s_instance = (T)System.Activator.CreateInstance(type, true);
                s_instance.Install();
            }
            return s_instance;
        }
    }
    public static bool IsInstance
    {
        get
        {
            return (s_instance != null) ? true : false;
        }
    }
    public static void ReleaseInstance()
    {
        if(s_instance != null)
        {
            s_instance.Release();
        }
        s_instance = null;
    }

    protected SingletonCode() { }
    static SingletonCode() { }

    protected virtual void Install() { }
    protected virtual void Release() { }
}
