// Stand-in for Uni Bullet Hell's UbhObjectPool: keeps released bullet clones per prefab, inactive, and
// hands them out again before instantiating new ones.
using System.Collections.Generic;
using UnityEngine;

public class UbhObjectPool : UbhSingletonMonoBehavior<UbhObjectPool>
{
    private readonly Dictionary<GameObject, List<GameObject>> _pools = new Dictionary<GameObject, List<GameObject>>();

    /// <summary>An inactive pooled clone of the prefab (or a new one), placed at pos and activated.</summary>
    public GameObject GetBullet(GameObject prefab, Vector3 pos)
    {
        if (prefab == null) return null;
        List<GameObject> pool;
        if (!_pools.TryGetValue(prefab, out pool))
        {
            pool = new List<GameObject>();
            _pools[prefab] = pool;
        }
        pool.RemoveAll(go => go == null);
        GameObject bullet = pool.Find(go => !go.activeSelf);
        if (bullet == null)
        {
            bullet = Instantiate(prefab) as GameObject;
            bullet.SetActive(false);
            bullet.transform.parent = transform;
            pool.Add(bullet);
        }
        bullet.transform.position = pos;
        bullet.SetActive(true);
        return bullet;
    }

    /// <summary>Stops the bullet and returns it to the pool inactive (src never asks to destroy it).</summary>
    public void ReleaseBullet(UbhBullet bullet, bool destroy = false)
    {
        if (bullet == null) return;
        bullet.Stop();
        bullet.gameObject.SetActive(false);
    }
}
