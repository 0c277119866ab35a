using UnityEngine;

public abstract class SingletonMono<T> : MonoBehaviour where T : SingletonMono<T>
{
    protected static T s_instance = null;
    private bool _isAwake;
    public static T I
    {
        get
        {
            if(s_instance == null)
            {
                System.Type type = typeof(T);
                T instance = UnityEngine.Object.FindObjectOfType(type) as T;
                if(instance == null)
                {
                    var prefab = Resources.Load(string.Format("Mgr/{0}", type.Name), typeof(GameObject)) as GameObject;
                    if(prefab != null)
                    {
                        var gameObject = Object.Instantiate(prefab) as GameObject;
                        gameObject.name = type.Name;
                        instance = gameObject.GetComponent<T>();
                    }
                }
                if(instance != null)
                {
                    // Awake is called here as well as by Unity. The _isAwake flag makes any second
                    // call return early, so Install runs only once.
                    instance.Awake();
                }
                s_instance = instance;
                // If neither a scene object nor the prefab yields T, the field stays null and the
                // getter tries again on the next read. The error is logged only in the editor.
                if(s_instance == null && Application.isEditor)
                {
                    Debug.LogError(string.Format("MonoSingleton Create Instance ERROR - {0}", type.Name));
                }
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
            Object.DestroyImmediate(s_instance.gameObject);
        }
        s_instance = null;
    }

    protected SingletonMono() { }
    static SingletonMono() { }

    protected void Awake()
    {
        if(_isAwake)
        {
            return;
        }
        _isAwake = true;
        Object.DontDestroyOnLoad(this);
        Install();
    }
    protected void Start() { }
    protected void OnDestroy()
    {
        if(_isAwake == false)
        {
            return;
        }
        _isAwake = false;
        s_instance = null;
        Release();
    }

    protected virtual void Install() { }
    protected virtual void Release() { }
}
