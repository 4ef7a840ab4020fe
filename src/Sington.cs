/*
 * Lazy singleton: the first read of Instance creates a T with its parameterless constructor, and
 * later reads return that same object.
 */
using UnityEngine;

/// <summary>
/// 简单单例框架
/// </summary>
/// <typeparam name="T"></typeparam>
public class Sington<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                if (instance == null)
                {
                    instance = new T();
                }
            }
            return instance;
        }
    }
}
