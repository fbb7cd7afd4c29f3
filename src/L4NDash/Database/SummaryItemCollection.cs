/*
 * A typed CollectionBase list of SummaryItem, kept in the order in which GetSummary reads the
 * periods. It offers no lookup by period, and unlike the other item collections in this namespace
 * it has no Serializable attribute.
 */
using System;

namespace L4NDash.Database
    {
	/// <summary>
	/// Summary description for SummaryItemCollection.
	/// </summary>
	public class SummaryItemCollection : System.Collections.CollectionBase
    {
        public SummaryItem this[int index]
        {
            get
            {
                return (SummaryItem)List[index];
            }
            set
            {
                List[index] = value;
            }
        }


        public int Add(SummaryItem value)
        {
            return List.Add(value);
        }

        public int IndexOf(SummaryItem value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, SummaryItem value)
        {
            List.Insert(index, value);
        }

        public void Remove(SummaryItem value)
        {
            List.Remove(value);
        }

        public bool Contains(SummaryItem value)
        {
            // If value is not of type SummaryItem, this will return false.
            return List.Contains(value);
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
            // An exact type test by unqualified name: subclasses are refused, a null value throws
            // at GetType, and the string must be kept in step with the class name.
            if (value.GetType() != System.Type.GetType("L4NDash.Database.SummaryItem"))
                throw new ArgumentException("value must be of type SummaryItem.", value.ToString());
        }
    }
}
