using UnityEngine;

namespace Model
{
    /// <summary>
    /// The script of one part of a model; Init runs when the view wakes.
    /// </summary>
    public abstract class PartView : MonoBehaviour
    {
        void Awake()
        {
            Init();
        }

        protected abstract void Init();

        public abstract void Build(PartData data);

        public abstract void AttachChild(Transform child);

        public virtual void ResetView()
        {
        }
    }
}
