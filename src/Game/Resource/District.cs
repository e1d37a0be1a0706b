/*
 * Region values for a release, with None = 0 as the unset value.
 */
using UnityEngine;

namespace Game.Resource
{
	/// <summary>
	/// 版本的地区
	/// </summary>
	public enum District
	{
		None    = 0,
		CN      = 1,

		NorthAmerica    = 2,
	}
}
