/*
 * Prepares the numbered renderers of an MC part: Init looks up Num1 to Num8 under the Num child,
 * gives each the shader found by name and keeps them in numRenderers; Build and AttachChild do
 * nothing.
 */
using System.Collections.Generic;

namespace Model
{
    public class MCView : PartView
    {
        const int MaxNum = 8;
        readonly List<UnityEngine.Renderer> numRenderers = new List<UnityEngine.Renderer>();

        public MCView()
            : base()
        {
        }

        protected override void Init()
        {
            UnityEngine.Shader shader = UnityEngine.Shader.Find("Jimu/bbbb");
            UnityEngine.Transform numRoot = transform.Find("Num");
            for (int i = 1; i <= MaxNum; i++)
            {
                // Each of Num1 to Num8 must exist, or Find returns null and the next line throws;
                // reading renderer.material gives each renderer its own material instance, so the
                // shared material keeps its shader.
                UnityEngine.Transform num = numRoot.Find("Num" + i);
                UnityEngine.Renderer renderer = num.GetComponent<UnityEngine.Renderer>();
                renderer.material.shader = shader;
                //设置编号。
                numRenderers.Add(renderer);
            }
        }

        public override void Build(PartData data)
        {
        }

        public override void AttachChild(UnityEngine.Transform child)
        {
        }
    }
}
