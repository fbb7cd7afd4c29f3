/*
 * A typed list of LogItem built on CollectionBase. The typed indexer and methods forward to the
 * inner List, and OnValidate rejects anything that is not exactly a LogItem, so the list holds
 * only LogItems. FindByLogId adds lookup by database id.
 */
using System;

namespace L4NDash.Database
	{
	/// <summary>
	/// Summary description for LogItemCollection.
	/// </summary>
	[Serializable]
	public class LogItemCollection : System.Collections.CollectionBase
    {
        public LogItem FindByLogId(int SearchId)
            {
            // A linear search: with duplicate ids the first match in list order wins, and null
            // means no item has that id.
            foreach (LogItem curLogEntryData in this.List)
                {
                if(curLogEntryData.Id == SearchId)
                    {
                    return curLogEntryData;
                    }//End If found
                }//End For
                
            return null;    
            }//End FindByLogId
    

        public LogItem this[int index]
        {
            get
            {
                return (LogItem)List[index];
            }
            set
            {
                List[index] = value;
            }
        }


        public int Add(LogItem value)
        {
            return List.Add(value);
        }

        public int IndexOf(LogItem value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, LogItem value)
        {
            List.Insert(index, value);
        }

        public void Remove(LogItem value)
        {
            List.Remove(value);
        }

        public bool Contains(LogItem value)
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
            // The test compares exact types, so a subclass of LogItem is refused. The name is not
            // assembly-qualified, so Type.GetType finds it only in the calling assembly or
            // mscorlib. Renaming or moving LogItem without changing this string makes every add
            // throw. A null value throws NullReferenceException at GetType.
            if (value.GetType() != System.Type.GetType("L4NDash.Database.LogItem"))
                throw new ArgumentException("value must be of type LogItem.", "value");
        }

        }
    }
