/*
 * Orders tasks by ThisTaskCompleteType ascending and breaks ties by ascending ID, for in-place
 * sorts of task lists.
 */
using System;
using System.Collections.Generic;
namespace IxdeZo.Data
{
	public class TaskStateComparator<T> : IComparer<T> where T : BaseTaskInfo
	{
		public int Compare(T a, T b)
		{
			byte thisTaskCompleteType = a.ThisTaskCompleteType;
			byte thisTaskCompleteType2 = b.ThisTaskCompleteType;
			if (thisTaskCompleteType == thisTaskCompleteType2)
			{
				return a.ID.CompareTo(b.ID);
			}
			return a.ThisTaskCompleteType.CompareTo(b.ThisTaskCompleteType);
		}
	}
}
