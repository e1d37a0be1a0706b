/*
 * Model layout configuration: identity, level, two initial transforms and all parts. AddPart files
 * each part in partsList, in the typed list matching its PartType, and under its parent name in
 * parentToChildren. The finders search those lists in insertion order and return the first part
 * with a matching name or servo id, or null.
 */
using System.Collections.Generic;
using Model;

namespace Model
{
    /// <summary>
    /// 模型的搭建图配置
    /// </summary>
	public class ModelData
	{
		public string name;                     // 模型名称 Controller
		public string id;                       // 搭建图的ID

		public int level;                       // 模型“等级” w,v,17,18
		public string dataType;                 // 模型数据的类型
		public DTransform buildTransform;       // 搭建模型初始化信息
		public DTransform actionTransform;      // 运行模型的初始化信息

		// <父物件名，子物件列表>
		public readonly Dictionary<string, List<PartData>> parentToChildren = new Dictionary<string, List<PartData>>();
        public readonly List<PartData> partsList = new List<PartData>();
		public readonly List<MCData> mcsList = new List<MCData>();             // MC
		public readonly List<LineData> linesList = new List<LineData>();        // 线段
		public readonly List<ServoData> servosList = new List<ServoData>();        // 舵机
		public readonly List<SensorData> sensorsList = new List<SensorData>();      // 传感器
		public readonly List<MotorData> motorsList = new List<MotorData>();       // 马达

		public PartData FindPart(string partName)
		{
		    // Returns the first part added with that name, or null if there is none.
		    return partsList.Find(data => data.name == partName);
		}

        public void AddPart<T>(T t) where T : PartData
        {
            // A null part is ignored and added nowhere.
            if (t == null)
            {
                return;
            }

            // PartType.Normal and any other unlisted type is stored only in partsList.
            switch (t.PartType)
            {
                case PartType.MC:
                    mcsList.Add(t as MCData);
                    break;
                case PartType.Line:
                    linesList.Add(t as LineData);
                    break;
                case PartType.Sensor:
                    sensorsList.Add(t as SensorData);
                    break;
                case PartType.Servo:
                    servosList.Add(t as ServoData);
                    break;
                case PartType.Motor:
                    motorsList.Add(t as MotorData);
                    break;
            }
            partsList.Add(t);

			var parent = t.parent;
			// A part without a parent name is not listed as anyone's child.
			if (string.IsNullOrEmpty(parent))
			{
				return;
			}
			List<PartData> children;
			// A children list is created on first use and keeps insertion order.
			if (!parentToChildren.TryGetValue(parent, out children))
			{
				children = new List<PartData>();
				parentToChildren[parent] = children;
			}
		    children.Add(t);
		}

        #region  查找组件
        public T FindPart<T>(PartType type, string partName) where T : PartData
        {
            // Each case searches only the list for that type; the as T cast yields null when the
            // part found is not a T.
            switch (type)
            {
                case PartType.MC:
                    return mcsList.Find(data => data.name == partName) as T;
                case PartType.Line:
                    return linesList.Find(data => data.name == partName) as T;
                case PartType.Sensor:
                    return sensorsList.Find(data => data.name == partName) as T;
                case PartType.Servo:
                    return servosList.Find(data => data.name == partName) as T;
                case PartType.Motor:
                    return motorsList.Find(data => data.name == partName) as T;
            }
            // Types without their own list fall back to searching every part.
            return partsList.Find(data => data.name == partName) as T;
        }

        public ServoData FindServo(int id)
        {
            // First servo with the given port id, or null.
            return servosList.Find(data => data.id == id);
        }
        #endregion
	}
}
