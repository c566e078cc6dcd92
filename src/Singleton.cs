/// <summary>
/// 单例基类: 第一次访问 Instance 时创建, X.Instance 与 Singleton&lt;X&gt;.Instance 是同一个对象
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
