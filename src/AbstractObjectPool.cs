using System;
using System.Collections.Generic;

/// <summary>
/// Base of the object pools: borrowObject hands out a pooled object passed through resetObject,
/// or a new one from createObject when the pool is empty.
/// </summary>
public abstract class AbstractObjectPool<T>
{
    private Stack<T> pool = new Stack<T>();

    public abstract T createObject();

    public abstract T resetObject(T t);

    public T borrowObject()
    {
        T t = default(T);
        bool found;
        lock (pool)
        {
            found = pool.Count > 0;
            if (found) t = pool.Pop();
        }
        return found ? resetObject(t) : createObject();
    }

    public void returnObject(T t)
    {
        lock (pool)
        {
            // An object given back twice (the troops a full camp hides are given back once when
            // hidden and again when the village is cleared) is still lent out only once.
            if (!pool.Contains(t)) pool.Push(t);
        }
    }

    public void Clear()
    {
        lock (pool)
        {
            pool.Clear();
        }
    }
}
