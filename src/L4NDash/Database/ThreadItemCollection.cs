/*
 * A typed CollectionBase list of ThreadItem, filled by L4Ndb.GetThreadItems. It offers lookup by
 * thread name, and its OnValidate check admits only exact ThreadItem instances.
 */
using System;

namespace L4NDash.Database
    {
	/// <summary>
	/// Summary description for ThreadItemCollection.
	/// </summary>
	[Serializable]
    public class ThreadItemCollection : System.Collections.CollectionBase
    {
        public ThreadItem FindByName(string SearchName)
            {
            foreach (ThreadItem curThreadItem in this.List)
                {
                // The comparison is case-sensitive and culture-aware. The first item with an equal
                // name is returned, null is returned when none matches, and a null SearchName
                // matches a null Name.
                if(String.Compare(curThreadItem.Name, SearchName)==0)
                    {
                    return curThreadItem;
                    }//End If found
                }//End For
                
            return null;    
            }//End FindByName
    

        public ThreadItem this[int index]
        {
            get
            {
                return (ThreadItem)List[index];
            }
            set
            {
                List[index] = value;
            }
        }


        public int Add(ThreadItem value)
        {
            return List.Add(value);
        }

        public int IndexOf(ThreadItem value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, ThreadItem value)
        {
            List.Insert(index, value);
        }

        public void Remove(ThreadItem value)
        {
            List.Remove(value);
        }

        public bool Contains(ThreadItem value)
        {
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
            // This string must follow any rename of ThreadItem, because Type.GetType finds an
            // unqualified name only in the calling assembly or mscorlib. A subclass is refused,
            // and a null value fails at GetType.
            if (value.GetType() != System.Type.GetType("L4NDash.Database.ThreadItem"))
                throw new ArgumentException("value must be of type ThreadItem.", value.ToString());
        }

        }
    }
