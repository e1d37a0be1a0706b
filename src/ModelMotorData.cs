/*
 * Keeps a model's motor IDs sorted and compares them with ID lists passed in, such as the main
 * board's. SetMotorData fills the stored list, and the check, missing and extra methods all read
 * it.
 */
using System.Collections.Generic;
using Game.Platform;

public class ModelMotorData
{
	private readonly List<byte> motors = new List<byte>();

	public void SetMotorData(List<byte> list)
	{
		if (list == null)
		{
			return;
		}
		// Sorting also reorders the caller's list in place, and the stored copy stays sorted.
		list.Sort();
		motors.Clear();
		motors.AddRange(list);
		PlatformMgr.Instance.Log(MyLogType.LogTypeDebug, string.Format("设置模型电机数据:{0}", PublicFunction.ListToString(motors)));
	}

	public int Count
	{
		get
		{
			return motors.Count;
		}
	}

	public void Reset()
	{
		motors.Clear();
	}

	public byte Get(int index)
	{
		if (index < 0 || index >= motors.Count)
		{
			// An out-of-range index returns 0 instead of throwing.
			return 0;
		}
		return motors[index];
	}

	public List<byte> GetIds()
	{
		// Returns the internal list itself, so changes made by the caller alter stored state.
		return motors;
	}

	public bool Contains(byte id)
	{
		return motors.Contains(id);
	}

	public ErrorCode EqualsIds(List<byte> ids)
	{
		int count = motors.Count;
		// A null argument counts as zero IDs, so it matches an empty local list.
		int idsCount = ids == null ? 0 : ids.Count;
		if (count != idsCount)
		{
			PlatformMgr.Instance.Log(MyLogType.LogTypeDebug, string.Format("电机数量不一致：本地数据:{0} 主板数据:{1}", PublicFunction.ListToString(motors), PublicFunction.ListToString(ids)));
			return ErrorCode.Result_Motor_Num_Inconsistent;
		}
		if (idsCount == 0)
		{
			return ErrorCode.Result_OK;
		}
		// Only membership is checked, so local {1,3} against {3,1} gives OK.
		for (int i = 0; i < count; i++)
		{
			if (!ids.Contains(motors[i]))
			{
				PlatformMgr.Instance.Log(MyLogType.LogTypeDebug, string.Format("电机Id不一致：本地数据:{0} 主板数据:{1}", PublicFunction.ListToString(motors), PublicFunction.ListToString(ids)));
				return ErrorCode.Result_Motor_ID_Inconsistent;
			}
		}
		return ErrorCode.Result_OK;
	}

	public List<byte> GetLackIds(List<byte> ids)
	{
		if (ids == null || ids.Count == 0)
		{
			// With no IDs passed, every local motor is missing, and the internal list itself is
			// returned.
			return motors;
		}
		List<byte> list = new List<byte>();
		int count = motors.Count;
		for (int i = 0; i < count; i++)
		{
			byte id = motors[i];
			if (!ids.Contains(id))
			{
				list.Add(id);
			}
		}
		return list;
	}

	/// <summary>
	/// Gathers passed IDs not held locally, without repeats, then adds the error IDs and sorts. For
	/// example, ids {4,2}, local {2} and errors {4,7} give {4,7}.
	/// </summary>
	public List<byte> GetMoreIds(List<byte> ids, List<byte> errorIds)
	{
		List<byte> list = new List<byte>();
		if (ids != null)
		{
			for (int i = 0; i < ids.Count; i++)
			{
				byte id = ids[i];
				if (!motors.Contains(id) && !list.Contains(id))
				{
					list.Add(id);
				}
			}
		}
		if (errorIds != null)
		{
			for (int j = 0; j < errorIds.Count; j++)
			{
				byte errorId = errorIds[j];
				if (!list.Contains(errorId))
				{
					list.Add(errorId);
				}
			}
		}
		list.Sort();
		return list;
	}
}
