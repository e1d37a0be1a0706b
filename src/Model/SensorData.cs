/*
 * A sensor part that reports PartType.Sensor and adds an integer id.
 */
using UnityEngine;

namespace Model
{
    /// <summary>
    /// 传感器数据
    /// </summary>
    public class SensorData : PartData
    {
        public int id;

        public override PartType PartType
        {
            get { return PartType.Sensor; }
        }
    }
}
