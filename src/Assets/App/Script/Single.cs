/// <summary>
/// Lazily creates a single T, shared per closed generic type, the first time Instance is read.
/// </summary>
public class Single<T> where T : class, new ()
{
    static T m_instance;

    public Single()
    {
    }

    static readonly object m_lock = new object();

    public static T Instance
    {
        get
        {
            if (null == m_instance)
            {
                lock (m_lock)
                {
                    // Rechecked under the lock so that two threads which both saw null still
                    // construct T once.
                    if (null == m_instance)
                    {
                        m_instance = new T();
                    }
                }
            }

            return m_instance;
        }
    }
}
