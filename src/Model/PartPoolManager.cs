/*
 * Hands out fresh copies of part prefabs loaded from Resources and caches one template per key.
 * The first request for a key loads the prefab, instantiates it, and parks that instance as the
 * template under an inactive PartPool child. Every later request clones the cached template.
 * Returned copies have no parent, zero local position and rotation, and unit scale.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Model
{
    public class PartPoolManager : SingletonBehaviour<PartPoolManager>
    {
        private Transform root;
        private readonly Dictionary<string, GameObject> pool = new Dictionary<string, GameObject>();

        void Awake()
        {
            // The holder is inactive so that parked templates stay hidden and their components do
            // not update.
            GameObject go = new GameObject("PartPool");
            go.SetActive(false);
            root = go.transform;
            root.SetParent(transform);
        }

        public GameObject GetPart(string key)
        {
            GameObject go = GetObject(key);

            if (go != null)
            {
                return go;
            }

            GameObject template = Resources.Load<GameObject>("Prefab/Test4/GOPrefabs/" + key);

            // A missing prefab is not cached, so each later request for that key tries to load it
            // again and returns null.
            if (template == null)
            {
                return null;
            }
            GameObject instance = Instantiate(template) as GameObject;

            go = AddPool(key, instance);

            return go;
        }

        private GameObject GetObject(string key)
        {
            GameObject template;

            if (!pool.TryGetValue(key, out template))
            {
                return null;
            }

            GameObject instance = Instantiate(template) as GameObject;
            Transform t = instance.transform;
            t.SetParent(null);
            t.localPosition = Vector3.zero;
            t.localEulerAngles = Vector3.zero;
            t.localScale = Vector3.one;

            return instance;
        }

        private GameObject AddPool(string key, GameObject template)
        {
            pool[key] = template;
            template.transform.SetParent(root);
            template.name = key;

            GameObject go = Instantiate(template) as GameObject;
            Transform t = go.transform;
            t.SetParent(null);
            t.localPosition = Vector3.zero;
            t.localEulerAngles = Vector3.zero;
            t.localScale = Vector3.one;

            return go;
        }
    }
}
