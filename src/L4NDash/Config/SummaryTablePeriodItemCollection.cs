/*
 * Typed CollectionBase list of SummaryTablePeriodItem. Its index order is the period order,
 * numbered from 1 when the summary SQL is built, and the On* hooks accept every change except what
 * OnValidate rejects.
 */
using System;
using System.Collections;

namespace L4NDash.Config
{
	[Serializable]
	public class SummaryTablePeriodItemCollection : CollectionBase
	{
		/// <summary>
		/// Returns the first item whose Name is equal under case-sensitive String.Compare, or null
		/// when there is none. Any later duplicates can never be reached by name.
		/// </summary>
		public SummaryTablePeriodItem FindByName(string SearchName)
		{
			foreach (SummaryTablePeriodItem item in List)
			if (String.Compare(item.Name, SearchName) == 0)
				return item;

			return null;
		}

		public SummaryTablePeriodItem this[int index]
		{
			get
			{
				return ((SummaryTablePeriodItem)(List[index]));
			}
			set
			{
				List[index] = value;
			}
		}

		public int Add(SummaryTablePeriodItem value)
		{
			return(List.Add(value));
		}

		public int IndexOf(SummaryTablePeriodItem value)
		{
			return(List.IndexOf(value));
		}

		public void Insert(int index, SummaryTablePeriodItem value)
		{
			List.Insert(index, value);
		}

		public void Remove(SummaryTablePeriodItem value)
		{
			List.Remove(value);
		}

		public bool Contains(SummaryTablePeriodItem value)
		{
			return(List.Contains(value));
		}

		protected override void OnInsert(int index, Object value)
		{
		}

		protected override void OnRemove(int index, Object value)
		{
		}

		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
		}

		protected override void OnValidate(Object value)
		{
			// Only the exact type SummaryTablePeriodItem passes. Anything else, including a
			// subclass, throws ArgumentException when it is added, inserted, set or removed.
			if (value.GetType() != Type.GetType("L4NDash.Config.SummaryTablePeriodItem"))
				throw new ArgumentException("value must be of type L4NDash.Config.SummaryTablePeriodItem.", value.ToString());
		}
	}
}
