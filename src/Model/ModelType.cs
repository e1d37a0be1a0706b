/*
 * Model kinds, with Build as 0, which is the enum's default.
 */
using UnityEngine;

namespace Model
{
	public enum ModelType : int
	{
		Build = 0,
		Action = 1,
	}
}
