/*
 * Keeps process-wide, name-keyed pools that hand out GameObject instances of a prefab and take
 * them back.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectInstancePool
{
    #region Static

    private static Dictionary<string, GameObjectInstancePool> _pools = new Dictionary<string, GameObjectInstancePool>();

    public static GameObjectInstancePool GetPool(string name, GameObject prefab)
    {
        GameObjectInstancePool pool = null;
        // The prefab is stored only when the name is first seen; later calls with another prefab
        // get the first pool unchanged.
        if (!_pools.TryGetValue(name, out pool))
        {
            pool = new GameObjectInstancePool();
            pool._prefab = prefab;
            _pools[name] = pool;
        }

        return pool;
    }

    #endregion

    private GameObject _prefab;
    private List<GameObject> _instances = new List<GameObject>(20);

    private GameObjectInstancePool()
    {
    }

    public GameObject Get()
    {
        GameObject instance = null;
        if (_instances.Count > 0)
        {
            // Instances are sometimes destroyed out from under us, reinstantiate as required.
            instance = _instances[_instances.Count - 1];
            _instances.RemoveAt(_instances.Count - 1);
        }
        else
        {
            instance = Object.Instantiate(_prefab) as GameObject;
        }

        // if the instance is null, try to get another one
        if (instance != null)
        {
            return instance;
        }
        else
        {
            return Get();
        }
    }

    public void Return(GameObject go)
    {
        // Nothing is deactivated, reset or checked for duplicates.
        _instances.Add(go);
    }

    public void Remove(GameObject go)
    {
        _instances.Remove(go);
    }
}
