/*
 * Builds a model's object tree from its ModelData and answers lookups on it. Build makes a "Root"
 * child, asks PartPoolManager for a clone of each part's source, then places and tints that clone
 * under Root. It keeps each clone in a name map, adds the script for its part type, and finally
 * calls the subclass's OnLoadEnd. Later calls find parts and servo scripts through that map and
 * Data, so Build must run before them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Model
{
    /// <summary>
    /// A model built from its config: every part is a pooled clone under the child "Root".
    /// </summary>
    public abstract class ModelView : MonoBehaviour
    {
        public Action<ModelView> OnFinish;

        public ModelData Data
        {
            get;
            private set;
        }

        public Transform Root
        {
            get;
            private set;
        }

        /// <summary>
        /// Part name to transform, so a part is still found after it moves under another.
        /// </summary>
        private readonly Dictionary<string, Transform> parts = new Dictionary<string, Transform>();

        public void Build(ModelData data)
        {
            Data = data;
            Root = new GameObject("Root").transform;
            Root.SetParent(transform, false);
            foreach (PartData part in data.partsList)
            {
                // A part whose source gives no clone is logged and left out, so it has no map
                // entry and lookups by its name give null.
                GameObject go = PartPoolManager.Inst.GetPart(part.source);
                if (go == null)
                {
                    Debug.LogError(string.Format("missing part prefab: {0}", part.source));
                    continue;
                }
                go.name = part.name;
                Transform trans = go.transform;
                // The config values below are written as local values, relative to Root.
                trans.SetParent(Root, false);
                trans.localPosition = part.transform.position;
                trans.localEulerAngles = part.transform.angles;
                trans.localScale = part.transform.scale;
                // Every renderer in the clone, children included, gets the part's colour through
                // its own material.
                foreach (Renderer renderer in trans.GetComponentsInChildren<Renderer>())
                {
                    renderer.material.color = part.color;
                }
                // When two parts share a name, only the later one stays in the map.
                parts[part.name] = trans;
                // Only Servo, Sensor, MC and Line parts get a script, and that script's Build
                // receives the part's data.
                PartView view = AddView(go, part.PartType);
                if (view != null)
                {
                    view.Build(part);
                }
            }
            OnLoadEnd();
        }

        static PartView AddView(GameObject go, PartType type)
        {
            switch (type)
            {
                case PartType.Servo: return go.AddComponent<ServoView>();
                case PartType.Sensor: return go.AddComponent<SensorView>();
                case PartType.MC: return go.AddComponent<MCView>();
                case PartType.Line: return go.AddComponent<LineView>();
                default: return null;
            }
        }

        protected abstract void OnLoadEnd();

        public abstract void ResetTransform();

        public void SetTransform(DTransform trans)
        {
            transform.localPosition = trans.position;
            transform.localEulerAngles = trans.angles;
            transform.localScale = trans.scale;
        }

        /// <summary>
        /// Parts without a PartView are skipped; PartView's own ResetView does nothing, so only
        /// views that override it react.
        /// </summary>
        public void ResetParts()
        {
            foreach (Transform trans in parts.Values)
            {
                PartView view = GetPartView(trans);
                if (view != null)
                {
                    view.ResetView();
                }
            }
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Null when the id is not in the data, the part was never built, or its script is not a
        /// ServoView.
        /// </summary>
        public ServoView GetServoView(int id)
        {
            ServoData data = Data.FindServo(id);
            if (data == null)
            {
                return null;
            }
            return GetPartView(GetPartTrans(data.name)) as ServoView;
        }

        public Transform GetPartTrans(string partName)
        {
            Transform trans;
            parts.TryGetValue(partName, out trans);
            return trans;
        }

        public PartView GetPartView(Transform trans)
        {
            if (trans == null)
            {
                return null;
            }
            return trans.GetComponent<PartView>();
        }
    }
}
