/*
 * Byte codes for a file add, change or delete, numbered from 1.
 */
using System;
using Game.Platform;
using UnityEngine;
using UnityObject = UnityEngine.Object;

namespace Game.Resource
{
	public enum OperateFileType : byte
	{
		Operate_File_Add = 1,
		Operate_File_Change = 2,
		Operate_File_Del = 3,
	}
}
