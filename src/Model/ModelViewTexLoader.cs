/*
 * Singleton cache of UI textures loaded from Resources when OnInit runs. It holds a plain and a
 * "Sec-" prefixed variant for each of four shape names, and one texture per digit 0 to 9. The
 * getters only read these dictionaries and return null for an unknown key.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 模型显示中的搭建图贴图加载器
    /// </summary>
    public class ModelViewTexLoader : SingletonObject<ModelViewTexLoader>
    {
        /// <summary>
        /// These shape names serve both as dictionary keys and as resource file names.
        /// </summary>
        private static readonly List<string> shapes = new List<string>
        {
            "Star",
            "Triangle",
            "Square",
            "Circle"
        };

        private readonly Dictionary<string, Texture> shapeDynamicTextures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Texture> shapeStaticTextures = new Dictionary<string, Texture>();
        private readonly Dictionary<int, Texture> numTextures = new Dictionary<int, Texture>();

        protected override void OnInit()
        {
            InitShapeStaticTextures();
            InitShapeDynamicTextures();
            InitNumTextures();
        }

        private void InitShapeStaticTextures()
        {
            // 模型里用到的形状
            var count = shapes.Count;
            for (var i = 0; i < count; i++)
            {
                var shape = shapes[i];
                var path = "Prefab/Test4/UI/" + shape;
                // Resources.Load gives null for a missing resource and the as cast gives null for
                // a non-texture, so a null can be stored under the shape.
                var texture = Resources.Load(path) as Texture2D;
                shapeStaticTextures[shape] = texture;
            }
        }

        public Texture GetShapeStaticTexture(string shape)
        {
            Texture texture;
            // TryGetValue leaves texture null for an unknown shape instead of throwing.
            shapeStaticTextures.TryGetValue(shape, out texture);
            return texture;
        }

        private void InitShapeDynamicTextures()
        {
            // 模型里用到的形状
            var count = shapes.Count;
            for (var i = 0; i < count; i++)
            {
                var shape = shapes[i];
                // Uses the same shapes as the plain set, with a Sec- prefix on the resource name.
                var path = "Prefab/Test4/UI/Sec-" + shape;
                var texture = Resources.Load(path) as Texture2D;
                shapeDynamicTextures[shape] = texture;
            }
        }

        public Texture GetShapeDynamicTexture(string shape)
        {
            Texture texture;
            shapeDynamicTextures.TryGetValue(shape, out texture);
            return texture;
        }

        private void InitNumTextures()
        {
            // 模型里用到的数字
            for (var i = 0; i <= 9; i++)
            {
                var path = "Prefab/Test4/UI/" + i;
                var texture = Resources.Load(path) as Texture2D;
                numTextures[i] = texture;
            }
        }

        public Texture GetNumTexture(int num)
        {
            Texture texture;
            numTextures.TryGetValue(num, out texture);
            return texture;
        }
    }
}
