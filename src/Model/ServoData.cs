using UnityEngine;

namespace Model
{
    /// <summary>
    /// 舵机数据
    /// </summary>
    public class ServoData : PartData
    {
        /// <summary>
        /// 转动类型   1:顺时针, -1:逆时针, 和旋转方向有关
        /// </summary>
        public int turnType;

        /// <summary>
        /// 对应舵机端口的ID
        /// </summary>
        public int id;

        /// <summary>
        /// 舵机旋转角度 0-180度
        /// </summary>
        public float angle;

        /// <summary>
        /// AddPart uses this to place the part in servosList.
        /// </summary>
        public override PartType PartType
        {
            get { return PartType.Servo; }
        }
    }
}
