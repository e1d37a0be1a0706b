using Game.Platform;
using UnityEngine;

namespace Model
{
	public enum PartType : int
	{
		Normal = 0, //普通零件
		MC = 1,     //控制板
		Line = 2,   //线
		Sensor = 3, //传感器
		Servo = 4,  //舵机
		Motor = 5,  //马达
	}

	/// <summary>
	/// Servo and Sensor have different numbers here than in PartType (1 and 2 here, 4 and 3 there),
	/// so never cast between the two.
	/// </summary>
	public enum BuildType : int
	{
		Normal = 0, //普通积木
		Servo = 1,  //舵机
		Sensor = 2,     //传感器     
		Shape = 3, //形状
	}

	public struct DTransform
	{
		public UnityEngine.Vector3 position;
		public UnityEngine.Vector3 angles;
		public UnityEngine.Vector3 scale;
	}
}
