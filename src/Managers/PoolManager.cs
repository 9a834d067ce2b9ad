/*
 * Keeps named pools of clones of a template: CreatePool builds a Pool that makes its clones up
 * front, GetObject hands out an idle clone or makes a new one, and BackObject returns it to the
 * idle stack.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池: each pool hands out clones of a template and takes them back, inactive, under the
/// template's parent (out of the grid that held them).
/// </summary>
public class PoolManager : UnitySingleton<PoolManager>, IManager
{
    private Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

    /// <summary>
    /// count clones are made at once; bActive: whether GetObject hands them out active.
    /// </summary>
    public void CreatePool(string poolName, GameObject template, int count, bool bActive = true)
    {
        // Reusing a name destroys the old pool's idle clones; clones handed out and not yet
        // returned are not in its stack and are not destroyed.
        if (pools.ContainsKey(poolName))
        {
            pools[poolName].Clear();
        }
        pools[poolName] = new Pool(template, count, bActive);
    }

    public Pool GetPool(string poolName)
    {
        // The dictionary indexer throws when no pool has this name.
        return pools[poolName];
    }

    public void BackPool(string poolName, GameObject obj)
    {
        pools[poolName].BackObject(obj);
    }

    public class Pool
    {
        private GameObject template;
        private bool bActive;
        private Stack<GameObject> idle = new Stack<GameObject>();

        public Pool(GameObject template, int count, bool bActive)
        {
            this.template = template;
            this.bActive = bActive;
            // A count of zero gives an empty pool; GetObject then makes clones on demand.
            for (int i = 0; i < count; i++)
            {
                BackObject(Create());
            }
        }

        public GameObject GetObject()
        {
            GameObject obj = null;
            // Idle clones destroyed elsewhere compare equal to null in Unity, so they are skipped
            // here.
            while (obj == null && idle.Count > 0)
            {
                obj = idle.Pop();
            }
            if (obj == null)
            {
                obj = Create();
            }
            obj.SetActive(bActive);
            return obj;
        }

        public void BackObject(GameObject obj)
        {
            obj.SetActive(false);
            obj.transform.parent = template.transform.parent;
            idle.Push(obj);
        }

        public void Clear()
        {
            foreach (GameObject obj in idle)
            {
                if (obj != null)
                {
                    Object.Destroy(obj);
                }
            }
            idle.Clear();
        }

        private GameObject Create()
        {
            GameObject obj = (GameObject)Object.Instantiate(template);
            obj.transform.parent = template.transform.parent;
            // Keeps the template's local scale, which the new parent might otherwise change.
            obj.transform.localScale = template.transform.localScale;
            return obj;
        }
    }
}
