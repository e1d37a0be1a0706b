/*
 * Creates and destroys model objects under this component's transform. CreateModel loads or reuses
 * the parsed config, makes an empty GameObject as the model root, adds the component that matches
 * the requested ModelType and hands it the data and the caller's finish callback.
 */
using System;
using UnityEngine;

namespace Model
{
    public class ModelViewManager : MonoBehaviour
    {
        public static ModelViewManager Instance { get; private set; }

        Transform modelRoot;

        void Awake()
        {
            //---Model---
            ModelViewTexLoader.GetInst();
            // Instance is set back to null in OnDestroy, so callers must check it whenever the
            // manager may be gone.
            Instance = this;
            modelRoot = this.transform;
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public void DestroyModel(ModelView modelView)
        {
            if (modelView == null) { return; }
            UnityEngine.Object.Destroy(modelView.gameObject);
        }

        /// <summary>
        /// 创建模型对象。
        /// </summary>
        public void CreateModel(string fullName, ModelType type, Action<ModelView> onFinish)
        {
            //读取数据.
            ModelData data = ModelDataManager.Inst.ParseConfig(fullName);
            // ParseConfig gives null when the XML cannot be loaded; nothing is created then and
            // onFinish is never called.
            if (data == null)
            {
                Debug.LogError(string.Format("解析模型数据失败:{0}", fullName));
                return;
            }
            //创建对象.
            GameObject go = new GameObject(fullName);
            Transform trans = go.transform;
            trans.SetParent(modelRoot);
            trans.localPosition = Vector3.zero;
            trans.localEulerAngles = Vector3.zero;
            trans.localScale = Vector3.one;
            //设置类型.
            ModelView model = null;
            switch (type)
            {
                case ModelType.Build: { model = go.AddComponent<BuildModel>(); break; }
                case ModelType.Action: { model = go.AddComponent<ActionModel>(); break; }
                default:
                    {
                        Debug.LogError(string.Format("未定义模型类型：{0}", type)); break;
                    }
            }
            if (model == null) { return; }
            // The callback is assigned before Build so it is already in place when the model's
            // load-end step invokes it.
            model.OnFinish = onFinish;
            model.Build(data);
        }
    }
}
