/*
 * Base part record; subclasses override PartType so that ModelData.AddPart can file each part in
 * its typed list.
 */
using UnityEngine;

namespace Model
{
	/// <summary>
	/// 模型组件基础数据
	/// </summary>
	public class PartData
	{
		public string parent;
		public string name;
		public string source;
		public DTransform transform;
		public Color color;

		public virtual PartType PartType
		{
			get { return PartType.Normal; }
		}
	}
}
