/*
 * A typed CollectionBase list of LoggerItem with lookup by name. The typed members forward to the
 * inner List, and OnValidate lets in only exact LoggerItem instances.
 */
using System;

namespace L4NDash.Database
    {
	/// <summary>
	/// Summary description for LoggerItemCollection.
	/// </summary>
	[Serializable]
    public class LoggerItemCollection : System.Collections.CollectionBase
    {
        public LoggerItem FindByName(string SearchName)
            {
            foreach (LoggerItem curLoggerItem in this.List)
                {
                // String.Compare here is case-sensitive and culture-aware, so "App.Db" and
                // "app.db" are different loggers. The first match wins, and null is returned when
                // nothing matches. A null SearchName matches an item whose Name is null.
                if(String.Compare(curLoggerItem.Name, SearchName)==0)
                    {
                    return curLoggerItem;
                    }//End If found
                }//End For
                
            return null;    
            }//End FindByName
    

        public LoggerItem this[int index]
        {
            get
            {
                return (LoggerItem)List[index];
            }
            set
            {
                List[index] = value;
            }
        }


        public int Add(LoggerItem value)
        {
            return List.Add(value);
        }

        public int IndexOf(LoggerItem value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, LoggerItem value)
        {
            List.Insert(index, value);
        }

        public void Remove(LoggerItem value)
        {
            List.Remove(value);
        }

        public bool Contains(LoggerItem value)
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
            // An exact type test by unqualified name, as in LogItemCollection: subclasses are
            // refused, and the string must change along with the class name. The ArgumentException
            // passes value.ToString() as its parameter name, so the message names the object
            // rather than "value".
            if (value.GetType() != System.Type.GetType("L4NDash.Database.LoggerItem"))
                throw new ArgumentException("value must be of type LoggerItem.", value.ToString());
        }

        }
    }
