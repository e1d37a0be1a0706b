/*
 * Servo part view that shows the servo id as two digit textures and rotates either its DP node or
 * its Box node to display the servo angle. It can also switch one named DP shape to an animated
 * texture. Init caches the starting local transforms of DP and Box and collects the shape
 * renderers. Build then picks which node rotates and stores the initial angle. The angle methods
 * write the chosen node's local y angle. Build must run before AttachChild or any angle call,
 * because these rely on the node it picks.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Model
{
    public class ServoView : PartView
    {
        /// <summary>
        /// SetAngle clamps requested angles into the range from 0 to 240.
        /// </summary>
        public const byte MinAngle = 0;
        public const byte MaxAngle = 240;
        private const int MaxNum = 2;
        private Transform dp;
        private Transform box;
        private Transform rotation;
        private DTransform dpDTransform;
        private DTransform boxDTransform;
        /// <summary>
        /// Name of the shape that last received an effect. RemoveShapeEffect reads it, and it is
        /// not cleared afterwards.
        /// </summary>
        private string curShape;
        private readonly List<Renderer> numRenderers = new List<Renderer>(MaxNum);
        private readonly Dictionary<string, Renderer> shapeRenderers = new Dictionary<string, Renderer>();
        /// <summary>
        /// Angle taken from the servo data; ResetView and the reset methods return to it.
        /// </summary>
        public float InitialAngle
        {
            get;
            private set;
        }
        public float CurAngle
        {
            get;
            private set;
        }

        protected override void Init()
        {
            dp = transform.Find("Group/DP");
            dpDTransform = new DTransform();
            dpDTransform.position = dp.localPosition;
            dpDTransform.angles = dp.localEulerAngles;
            dpDTransform.scale = dp.localScale;

            // Each child of DP is a shape whose renderer can later take an effect texture, keyed
            // by the child's name.
            for (int i = 0; i < dp.childCount; ++i)
            {
                Transform tf = dp.GetChild(i);
                shapeRenderers[tf.name] = tf.renderer;
            }

            box = transform.Find("Group/Box");
            boxDTransform.position = box.localPosition;
            boxDTransform.angles = box.localEulerAngles;
            boxDTransform.scale = box.localScale;
            
            Transform ID = box.Find("ID");

            for (int i = 1; i <= MaxNum; ++i)
            {
                Transform tf = ID.Find("Num" + i);
                Renderer renderer = tf.GetComponent<Renderer>();
                numRenderers.Add(renderer);
            }
        }

        public override void ResetView()
        {
            // Restores the initial angle and applies it to the rotating node.
            InitAngle(InitialAngle);
        }

        public override void Build(PartData data)
        {
            ServoData servoData = data as ServoData;

            if (servoData == null)
            {
                return;
            }

            int id = servoData.id;
            numRenderers[0].material.mainTexture = SingletonObject<ModelViewTexLoader>.Inst.GetNumTexture(id / 10);
            numRenderers[1].material.mainTexture = SingletonObject<ModelViewTexLoader>.Inst.GetNumTexture(id % 10);

            // Turn type 1 rotates DP; any other value rotates Box.
            if (servoData.turnType == 1)
            {
                rotation = dp;
            }
            else
            {           
                rotation = box;
            }

            // Build only stores the angle; ResetView or InitAngle applies it later.
            InitialAngle = servoData.angle;
        }
        /// <summary>
        /// 挂载子节点
        /// </summary>
        public override void AttachChild(Transform child)
        {

            // Parenting to the rotating node makes children turn with the servo while keeping
            // their current world placement.
            child.SetParent(rotation, true);
        }
        /// <summary>
        /// 附加图形特效
        /// </summary>
        public void AttachShapeEffect(string shape)
        {
            Renderer _renderer;

            if (shapeRenderers.TryGetValue(shape, out _renderer))
            {
                if (_renderer.material == null)
                {
                    return;
                }

                curShape = shape;
                _renderer.material.mainTexture = SingletonObject<ModelViewTexLoader>.Inst.GetShapeDynamicTexture(shape);
                // The animation component is added only once per renderer, so repeated calls just
                // swap the texture.
                TextureAnim animation = _renderer.gameObject.GetComponent<TextureAnim>();

                if (animation != null)
                {
                    return;
                }

                _renderer.gameObject.AddComponent<TextureAnim>();
            }
        }
        /// <summary>
        /// 移除图形特效
        /// </summary>
        public void RemoveShapeEffect()
        {
            Renderer _renderer;

            if (curShape != null && shapeRenderers.TryGetValue(curShape, out _renderer))
            {
                if (_renderer.material == null)
                {
                    return;
                }

                _renderer.material.mainTexture = SingletonObject<ModelViewTexLoader>.Inst.GetShapeStaticTexture(curShape);
                // Resets tiling and offset to their defaults before the animation component is
                // removed.
                _renderer.material.mainTextureScale = new Vector2(1, 1);
                _renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
                TextureAnim animation = _renderer.gameObject.GetComponent<TextureAnim>();

                if (animation == null)
                {
                    return;
                }

                Destroy(animation);
            }
        }
        /// <summary>
        /// 初始化舵机角度
        /// </summary>
        public void InitAngle(float angle)
        {
            // Sets both the stored initial angle and the current angle, without clamping.
            InitialAngle = angle;
            CurAngle = angle;
            SerRotation();
        }
        public void SetAngle(float angle)
        {
            if (angle < MinAngle)
            {
                angle = MinAngle;
            }

            if (angle > MaxAngle)
            {
                angle = MaxAngle;
            }

            CurAngle = angle;
            SerRotation();
        }

        /// <summary>
        /// Restores DP's cached local transform, then reapplies the initial angle, which overwrites
        /// the y angle if DP is the rotating node.
        /// </summary>
        public void ResetDP()
        {
            dp.localPosition = dpDTransform.position;
            dp.localEulerAngles = dpDTransform.angles;
            dp.localScale = dpDTransform.scale;
            InitAngle(InitialAngle);
        }
        public void ResetBox()
        {
            box.localPosition = boxDTransform.position;
            box.localEulerAngles = boxDTransform.angles;
            box.localScale = boxDTransform.scale;
            InitAngle(InitialAngle);
        }

        /// <summary>
        /// Maps the servo angle to the rotating node's local y angle. DP uses the angle minus 210
        /// and Box uses 30 minus the angle, so the two nodes turn in opposite directions: for 120
        /// both give -90, and for 0 DP gives -210 while Box gives 30. If Build never chose a node,
        /// nothing changes.
        /// </summary>
        private void SerRotation()
        {
            if (rotation == dp)
            {
                Vector3 angles = rotation.localEulerAngles;
                angles.y = CurAngle - 210f;
                rotation.localEulerAngles = angles;
            }
            else if (rotation == box)
            {
                Vector3 angles = rotation.localEulerAngles;
                angles.y = -CurAngle + 30f;
                rotation.localEulerAngles = angles;
            }
        }
    }
}
