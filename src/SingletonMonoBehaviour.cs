/*
 * Gives each subclass a static Instance, found by scene search and cached once found.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance = null;

    /// <summary>
    /// 单例
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance =(T) FindObjectOfType(typeof(T));

                // Returns null when none exists, and the next access searches again.
                if (instance == null)
                {
                    Debug.Log(typeof(T) + " is nothing");
                }
            }

            return instance;
        }
    }
}
