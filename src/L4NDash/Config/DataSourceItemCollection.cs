/*
 * Typed CollectionBase list of DataSourceItem that the config handler fills with each datasource
 * element in document order. The On* hooks accept every change, and only OnValidate filters
 * entries.
 */
using System;
using System.Collections;

namespace L4NDash.Config
{
	[Serializable]
	public class DataSourceItemCollection : CollectionBase
	{
		/// <summary>
		/// Linear scan that returns the first item whose Name matches case-sensitively, or null
		/// when none does. Duplicate names are not prevented, so later items with the same name are
		/// never returned.
		/// </summary>
		public DataSourceItem FindByName(string SearchName)
		{
			foreach (DataSourceItem item in List)
				if (String.Compare(item.Name, SearchName) == 0)
					return item;

			return null;
		}

		public DataSourceItem this[int index]
		{
			get
			{
				return ((DataSourceItem)(List[index]));
			}
			set
			{
				List[index] = value;
			}
		}

		public int Add(DataSourceItem value)
		{
			return(List.Add(value));
		}

		public int IndexOf(DataSourceItem value)
		{
			return(List.IndexOf(value));
		}

		public void Insert(int index, DataSourceItem value)
		{
			List.Insert(index, value);
		}

		public void Remove(DataSourceItem value)
		{
			List.Remove(value);
		}

		public bool Contains(DataSourceItem value)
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

		/// <summary>
		/// Requires the exact runtime type DataSourceItem, so even a derived class is rejected with
		/// ArgumentException.
		/// </summary>
		protected override void OnValidate(Object value)
		{
			if (value.GetType() != Type.GetType("L4NDash.Config.DataSourceItem"))
				throw new ArgumentException("value must be of type L4NDash.Config.DataSourceItem.", value.ToString());
		}
	}
}
