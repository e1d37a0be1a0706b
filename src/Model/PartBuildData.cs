/*
 * One build step: the clip asset and frame range it plays, its index and stage, its picture and
 * parts, and optional tips. Subclasses override Type for steps parsed from a Servo, Sensor or
 * Shape child, and add that child's id and its name or shape.
 */
namespace Model
{
    /// <summary>
    /// 当前步骤的模型组装说明
    /// </summary>
    public class PartBuildData
    {
        public int index;           // 步骤索引
        public string asset;        // 步骤中的动画剪辑名称
        public int stage;           // 步骤所在的阶段

        public string map;          // 使用图片的名称，用于计算图片总数，提取显示文本
        public string parts;        // 使用的组件，unity动画未考虑场景不能复用的情况。实际使用的子物件类似： head_2/ServoBase
        /// <summary>
        /// start and end are the frame range that ModelBuildAnimation passes to AddClip, and
        /// together they also form that clip's name.
        /// </summary>
        public int start;           // 动画开始帧数
        public int end;             // 动画结束帧数
        public string tips;         // 步骤中的说明文本，只有最后一步有

        public virtual BuildType Type
        {
            get
            {
                return BuildType.Normal;
            }
        }
    }

    public class ServoBuildData : PartBuildData
    {
        public int id;
        public override BuildType Type
        {
            get
            {
                return BuildType.Servo;
            }
        }
    }

    public class SensorBuildData : PartBuildData
    {
        public string name;
        public int id;
        public override BuildType Type
        {
            get
            {
                return BuildType.Sensor;
            }
        }
    }

    public class ShapeBuildData : PartBuildData
    {
        public int id;      // 颜色Id
        public string shape;
        public override BuildType Type
        {
            get
            {
                return BuildType.Shape;
            }
        }
    }
}
