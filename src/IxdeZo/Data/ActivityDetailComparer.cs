using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// Orders the steps of an activity as the task lists do: rewards that are due first, then the
    /// steps not reached yet, then the taken ones; by DetailId within each.
    /// </summary>
    public class ActivityDetailComparer<T> : IComparer<T> where T : ActivityDetailInfo
    {
        public int Compare(T a, T b)
        {
            if (a.Status == b.Status)
            {
                return a.DetailId.CompareTo(b.DetailId);
            }
            return Order(a.Status).CompareTo(Order(b.Status));
        }

        private static int Order(ActivityDetailStatus status)
        {
            switch (status)
            {
                case ActivityDetailStatus.COMPLETE_BUT_NOT_RECEIVED:
                    return 0;
                case ActivityDetailStatus.NOT_COMPLETE:
                    return 1;
                default:
                    return 2;
            }
        }
    }
}
