/*
 * Reads log rows, per-period summaries, table statistics, logger names and thread names from a SQL
 * Server log table, and deletes rows on request. Each result is copied into the item and
 * collection classes of this namespace. Every public method follows the same order. DbConnect
 * opens a new connection from the session's connection string, and DbStatements supplies the SQL
 * text. ExecuteReader or ExecuteNonQuery runs it with debug logging and timing, and the rows are
 * copied into items before the connection is closed. No connection is kept between calls. Errors
 * go to L4NDashUtil.ShowErrorPage, and null (or -1 for the cleanup) stands for "could not connect"
 * or "no rows".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using log4net;
using L4NDash.State;

namespace L4NDash.Database
    {
    /// <summary>
    /// Summary description for L4Ndb.
    /// </summary>
    public class L4Ndb
        {
        /// <summary>
        /// One log4net logger for the whole class, named after the declaring type found by
        /// reflection, so its output can be filtered by this class's name.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        public L4Ndb()
            {
            }//End Construkctor


        /// <summary>
        /// Returns the log rows for one level within a date range, narrowed by an extra SQL filter;
        /// the statement text is built by DbStatements. Returns null when the connection fails or
        /// no row matches. If ShowErrorPage returns after an error, the result is normally null as
        /// well, because LogItems is only assigned once FetchLogItems has finished.
        /// </summary>
        public LogItemCollection GetLogItems(string Level, System.DateTime StartDate, DateTime EndDate, string SqlFilter)
            {
            LogItemCollection LogItems = null;
            SqlConnection sqlConn = null;

            //Connect to database
            if((sqlConn = DbConnect())==null)
                {
                return null;
                }
            
            //Create Sql command
            try
                {

                SqlCommand sqlCmd = sqlConn.CreateCommand();

                //Set Sql statment
                sqlCmd.CommandText = DbStatements.GetSqlLogRowsStatment(Level, StartDate, EndDate, SqlFilter);

                // FetchLogItems reads the whole reader here, before the connection is closed on
                // the next line, because the rows must be copied out while the connection is still
                // open.
                LogItems = FetchLogItems(sqlConn, sqlCmd);
                
                sqlConn.Close();
                
                }//End Try
            catch (Exception ee)
                {
                // The connection is closed on the error path as well, because once an exception is
                // thrown the Close inside the try is skipped.
                sqlConn.Close();
                L4NDashUtil.ShowErrorPage("Error reading logrows from database", ee);
                }//End Catch
                
                
            return LogItems;


            }//End GetLogItems

            
        /// <summary>
        /// Same flow as GetLogItems, but the statement asks for the newest NoOfRows rows that match
        /// SqlFilter; how the row limit is applied is left to DbStatements.
        /// </summary>
        public LogItemCollection GetLatestLogItems(int NoOfRows, string SqlFilter)
            {
            LogItemCollection LogItems = null;
            SqlConnection sqlConn = null;

            //Connect to database
            if((sqlConn = DbConnect())==null)
                {
                return null;
                }
            
            //Create Sql command
            try
                {

                SqlCommand sqlCmd = sqlConn.CreateCommand();

                //Set Sql statment
                sqlCmd.CommandText = DbStatements.GetSqlLatestLogRowsStatment(NoOfRows, SqlFilter);

                LogItems = FetchLogItems(sqlConn, sqlCmd);
                
                sqlConn.Close();
                
                
                }//End Try
            catch (Exception ee)
                {
                sqlConn.Close();
                L4NDashUtil.ShowErrorPage("Error reading logrows from database", ee);
                }//End Catch
                
                
            return LogItems;


            }//End GetLatestLogItems
        
        /// <summary>
        /// Copies every row of the reader into a LogItem, using the column order Id, Date, Thread,
        /// Level, Logger, Message, Exception (ordinals 0 to 6). When the reader has no rows it
        /// returns null rather than an empty collection, so every caller must test for null.
        /// </summary>
        private LogItemCollection FetchLogItems(SqlConnection sqlConn, SqlCommand sqlCmd)
            {
            LogItemCollection LogItems=null;
            
            SqlDataReader sqlRead = ExecuteReader(sqlCmd, "Reading log rows");
            
            if(!sqlRead.HasRows)
                {
                return null;
                }
    
            LogItems = new LogItemCollection();
            LogItem curLogItem;
            
            while(sqlRead.Read())
                {
                curLogItem = new LogItem();
                
                // Id and Date are read without a DBNull check, so a NULL in ordinal 0 or 1 throws
                // and ends the whole fetch. The other five properties simply stay null when the
                // database value is NULL.
                curLogItem.Id = sqlRead.GetInt32(0);
                curLogItem.Date = sqlRead.GetDateTime(1);
                if(!sqlRead.IsDBNull(2)) curLogItem.Thread = sqlRead.GetString(2);
                if(!sqlRead.IsDBNull(3)) curLogItem.Level = sqlRead.GetString(3);
                if(!sqlRead.IsDBNull(4)) curLogItem.Logger = sqlRead.GetString(4);
                if(!sqlRead.IsDBNull(5)) curLogItem.Message = sqlRead.GetString(5);
                if(!sqlRead.IsDBNull(6)) curLogItem.Exception = sqlRead.GetString(6);

                LogItems.Add(curLogItem);
                }//End While
                
            return LogItems;
            }//End FetchLogItems
        
        /// <summary>
        /// Builds one SummaryItem per period from a result set that holds five consecutive rows per
        /// period, in the level order FATAL, ERROR, WARN, INFO, DEBUG. Each row has the level name
        /// in ordinal 3 and its count in ordinal 4. The period data is taken from the first of the
        /// five rows. For example, three periods need fifteen rows. A missing or reordered level
        /// row makes ReadRowcountRow throw, and the catch below handles it.
        /// </summary>
        public SummaryItemCollection GetSummary(string SqlFilter)
            {
            SummaryItemCollection SummItemCol = null;
            SqlConnection sqlConn = null;

            //Connect to database
            if((sqlConn = DbConnect())==null)
                {
                return null;
                }
            
            //Create Sql command
            try
                {

                SqlCommand sqlCmd = sqlConn.CreateCommand();

                //Set Sql statment
                sqlCmd.CommandText = DbStatements.GetSqlSummaryStatment(SqlFilter);

                //Execute Sql statment
                SqlDataReader sqlRead = ExecuteReader(sqlCmd, "Reading summary table");

                // Closed here because this early return skips the Close at the end of the try.
                if(!sqlRead.HasRows)
                    {
                    sqlConn.Close();
                    return null;
                    }//End If HasRow
                    
                SummItemCol = new SummaryItemCollection();
                
                SummaryItem curSummItem;
                //for read all rows
                while(sqlRead.Read())
                    {
                    curSummItem = new SummaryItem();
                    
                    curSummItem.Period = sqlRead.GetInt32(0);
                    // PeriodName and PeriodComment are read without DBNull checks, so a NULL in
                    // ordinal 1 or 2 throws.
                    curSummItem.PeriodName = sqlRead.GetString(1);
                    curSummItem.PeriodComment = sqlRead.GetString(2);
                    // The start and end dates come from ordinals 5 and 6, after the level and
                    // count columns, and must not be NULL.
                    curSummItem.StartDate = sqlRead.GetDateTime(5);
                    curSummItem.EndDate = sqlRead.GetDateTime(6);

                    // The while loop has already moved onto the FATAL row, so this call passes
                    // false and reads the current row. Each following level passes true to advance
                    // one row. After DEBUG the reader sits on the last row of the period, so the
                    // next Read of the loop starts the next period.
                    curSummItem.NoOfFatal = ReadRowcountRow(false, sqlRead, "FATAL");
                    curSummItem.NoOfError = ReadRowcountRow(true, sqlRead, "ERROR");
                    curSummItem.NoOfWarn = ReadRowcountRow(true, sqlRead, "WARN");
                    curSummItem.NoOfInfo = ReadRowcountRow(true, sqlRead, "INFO");
                    curSummItem.NoOfDebug = ReadRowcountRow(true, sqlRead, "DEBUG");

                    SummItemCol.Add(curSummItem);
                    
                    }//End For rows
                        
                    sqlConn.Close();
                
                }//End Try
            catch (Exception ee)
                {
                sqlConn.Close();
                L4NDashUtil.ShowErrorPage("Error reading summary from database", ee);
                }//End Catch

            return SummItemCol;
            
            }//End GetSummary

        /// <summary>
        /// Reads the count of one level for the current period. With newrow false it uses the row
        /// the reader is already on; with true it first calls Read. The row is accepted only if
        /// ordinal 3 equals Level under String.CompareTo, which is case-sensitive. A mismatch or
        /// the end of the data throws, and the message text is the same whichever level failed.
        /// </summary>
        private int ReadRowcountRow(bool newrow, SqlDataReader sqlRead, string Level)
            {
            if(newrow == false || sqlRead.Read())
                {
                if(sqlRead.GetString(3).CompareTo(Level)==0)
                    {
                    return sqlRead.GetInt32(4);
                    }
                }

            //Else Error
            throw(new Exception("Error reading DEBUG rowcount") );
            }//End ReadRowcountRow
  
        /// <summary>
        /// Gathers table statistics from one command that returns three result sets, read in order:
        /// per-level row counts, the timestamp of the oldest row, and a row whose ordinals 3 and 4
        /// hold the data size and index size as strings. Levels that are absent keep the 0 set by
        /// the LogTableRowCount constructor. A missing second or third result set leaves OldesRow
        /// at its default and the sizes at 0.
        /// </summary>
        public LogTableRowCount GetLogTableRowCount()
            {
            LogTableRowCount logTableRowCount= null;
            SqlConnection sqlConn = null;
            
            //Connect to database
            if((sqlConn = DbConnect())==null)
                {
                return null;
                }
            
            //Create Sql command
            try
                {
                SqlCommand sqlCmd = sqlConn.CreateCommand();

                //Set Sql statment
                sqlCmd.CommandText = DbStatements.GetSqlRowCountStatment();

                //Execute Sql statment
                SqlDataReader sqlRead = ExecuteReader(sqlCmd,"Reading rowcount and table space info");
                
                   
                // Closed here because this early return skips the Close at the end of the method.
                if(!sqlRead.HasRows)
                    {
                    sqlConn.Close();
                    return null;
                    }//End If HasRow
                    
                logTableRowCount = new LogTableRowCount();
                
                //First Dataset Rowcount and Level
                while(sqlRead.Read())
                    {
                    // Ordinal 1 holds the level name and ordinal 0 its count. Level names outside
                    // the five cases are skipped, so they never enter TotalRowCount.
                    switch (sqlRead.GetString(1))
                        {
                        case("FATAL"):
                                logTableRowCount.FatalRowCount = sqlRead.GetInt32(0);
                                break;
                        case("ERROR"):
                                logTableRowCount.ErrorRowCount = sqlRead.GetInt32(0);
                                break;
                        case("WARN"):
                                logTableRowCount.WarnRowCount = sqlRead.GetInt32(0);
                                break;
                        case("INFO"):
                                logTableRowCount.InfoRowCount = sqlRead.GetInt32(0);
                                break;
                        case("DEBUG"):
                                logTableRowCount.DebugRowCount = sqlRead.GetInt32(0);
                                break;
                        default:
                                break;   
                        }//End Switch
                    }//End While
               
                //Second Dataset Oldest row timestamp  
                if(sqlRead.NextResult())
                    {
                    if(sqlRead.Read())
                        {

                        DateTime oldesRow = sqlRead.GetDateTime(0);
                        
                        logTableRowCount.OldesRow = oldesRow;
                        }//End If Read
                    }//End If NextResult
                    
                //Third Dataset DB size    
                if(sqlRead.NextResult())
                    {
                    if(sqlRead.Read())
                        {
                        
                        // Both strings are expected to start with a number followed by a space.
                        // For "2048 abc" the space is at index 4, Substring(0, 5) gives "2048 ",
                        // and Int64.Parse accepts the trailing space under its default number
                        // style, giving 2048. A string with no space, or with a space at index 0,
                        // leaves the size at 0. Text before the space that is not a number makes
                        // Parse throw into the catch.
                        string toparse =  sqlRead.GetString(3);
                        string toparse2 = sqlRead.GetString(4);
                        
                        int plocaton = toparse.IndexOf(' ');
                        
                        if(plocaton > 0)
                            {
                            logTableRowCount.DataSize =  System.Int64.Parse(toparse.Substring(0,plocaton+1));
                            }
                            
                        plocaton = toparse2.IndexOf(' ');
                        
                        if(plocaton > 0)
                            {
                            logTableRowCount.IndexSize =  System.Int64.Parse(toparse2.Substring(0,plocaton+1));
                            }
                        }//End If Read
                    }//End If NextResult
                
                }//End Try
                
            catch (Exception ee)
                {
                sqlConn.Close();
                L4NDashUtil.ShowErrorPage("Error reading from log table in database", ee);
                }//End Catch
            
            // Reached after a normal read and after the catch. SqlConnection.Close may be called
            // again on a connection the catch already closed, without error.
            sqlConn.Close();
            return logTableRowCount;
            }//End GetLogTableRowCount
        
        /// <summary>
        /// Deletes the rows selected by Date and Levels through the statement DbStatements builds,
        /// and returns the number of rows removed. It returns -1 when no connection could be made.
        /// If the delete fails and ShowErrorPage returns, the result is 0, so 0 alone does not show
        /// whether the delete ran.
        /// </summary>
        public int CleanUpLogTable(DateTime Date, string[] Levels)
            {
            SqlConnection sqlConn = null;
            int noRowsAffected = 0;
            
            //Connect to database
            if((sqlConn = DbConnect())==null)
                {
                //Not connected
                return -1;
                }
            
            //Try to execute Delete
            try
                {
                SqlCommand sqlCmd = sqlConn.CreateCommand();

                //Set Sql statment
                sqlCmd.CommandText = DbStatements.GetSqlCleanUpStatument(Date, Levels);

                //Execute Sql statment
                noRowsAffected = ExecuteNonQuery(sqlCmd, "Clean up log table");

                }//End Try
            catch (Exception ee)
                {
                sqlConn.Close();
                L4NDashUtil.ShowErrorPage("Error during clean up in log table", ee);
                }//End Catch
            
            sqlConn.Close();   
            return noRowsAffected;
            }//End CleanUpLogTable
            
        /// <summary>
        /// Returns one LoggerItem per row of the all-loggers statement, with the name in ordinal 0
        /// and the LastUsed time in ordinal 1. Returns null when there are no rows or the
        /// connection fails.
        /// </summary>
        public LoggerItemCollection GetLoggerItems()
            {
            LoggerItemCollection loggerItemCollection = null;
            SqlConnection sqlConn = null;
                        
           //Connect to database
            if((sqlConn = DbConnect())==null)
                {
                return null;
                }
            
            //Create Sql command
            try
                {
                SqlCommand sqlCmd = sqlConn.CreateCommand();
                
                //Set Sql statment
                sqlCmd.CommandText = DbStatements.GetSqlAllLoggerStatement();
                
                //Execute Sql statment
                SqlDataReader sqlRead = ExecuteReader( sqlCmd,"Reading log rows - all loggernames");
                   
                if(!sqlRead.HasRows)
                    {
                    sqlConn.Close();
                    return null;
                    }
                        
                loggerItemCollection = new LoggerItemCollection();
                LoggerItem loggerItem;
                
                //for read all rows
                while(sqlRead.Read())
                    {
                    loggerItem = new LoggerItem();
                    
                    loggerItem.Name = sqlRead.GetString(0);
                    loggerItem.LastUsed = sqlRead.GetDateTime(1);

                    loggerItemCollection.Add(loggerItem);    
                    }//End While rows
                        
                    sqlConn.Close();
                
                }//End Try
            catch (Exception ee)
                {
                sqlConn.Close();
                L4NDashUtil.ShowErrorPage("Error reading logrows from database collecting all logger names", ee);
                }//End Catch
            
            return loggerItemCollection;
            }//End GetLoggerItems
            
        /// <summary>
        /// Works like GetLoggerItems, but for thread names: the same two-column layout and the same
        /// null results, filled into a ThreadItemCollection.
        /// </summary>
        public ThreadItemCollection GetThreadItems()
            {
            ThreadItemCollection threadItemCollection = null;
            SqlConnection sqlConn = null;
                        
           //Connect to database
            if((sqlConn = DbConnect())==null)
                {
                return null;
                }
            
            //Create Sql command
            try
                {
                SqlCommand sqlCmd = sqlConn.CreateCommand();
                
                //Set Sql statment
                sqlCmd.CommandText = DbStatements.GetSqlAllThreadStatement();
                
                //Execute Sql statment
                SqlDataReader sqlRead = ExecuteReader( sqlCmd,"Reading log rows - all Threadnames");
                   
                if(!sqlRead.HasRows)
                    {
                    sqlConn.Close();
                    return null;
                    }
                        
                threadItemCollection = new ThreadItemCollection();
                ThreadItem threadItem;
                
                //for read all rows
                while(sqlRead.Read())
                    {
                    threadItem = new ThreadItem();
                    
                    threadItem.Name = sqlRead.GetString(0);
                    threadItem.LastUsed = sqlRead.GetDateTime(1);

                    threadItemCollection.Add(threadItem);    
                    }//End While rows
                        
                    sqlConn.Close();
                
                }//End Try
            catch (Exception ee)
                {
                sqlConn.Close();
                L4NDashUtil.ShowErrorPage("Error reading logrows from database collecting all Thread names", ee);
                }//End Catch
                
            return threadItemCollection;
            }//End GetThreadItems
        
        /// <summary>
        /// Opens a new connection with the connection string stored in the current session's
        /// SessionData, and logs only the DataSource part of that string. Callers treat null as
        /// failure. db is null on return only when the exception is raised before the assignment,
        /// for example when SqlConnectionStringBuilder cannot parse the string.
        /// </summary>
        private SqlConnection DbConnect()
            {
            SqlConnection db = null;
            SessionData sesData = SessionData.GetSession();
            string l4NDashDB = sesData.ConnectionString;
            
            try
                {
                    log.Debug("Connecting to datasource: " + new SqlConnectionStringBuilder(l4NDashDB).DataSource);
                    //create a connection
                    db = new SqlConnection(l4NDashDB);

                    //open the connection
                    db.Open();

                }//End Try
            catch (Exception ee)
                {
                L4NDashUtil.ShowErrorPage("Error Connection to Datasource. Error message: " + ee.Message, ee);
	           	}

            return db;
            }//End DbConnect

        /// Section for common methods //////

        private SqlDataReader ExecuteReader(SqlCommand sqlCmd, string logtext)
            {
            // Runs a query and returns the open reader; the caller reads it and ends it by closing
            // its connection. Failures are logged together with the SQL text and then rethrown to
            // the caller's catch.
            log.Debug(logtext + " Sql: " + sqlCmd.CommandText);
            // The timeout, in seconds, comes from the AppSettings key named by
            // AppConst.SqlCommandTimeout. int.Parse throws if that key is missing or not a number,
            // and it does so before the command runs.
            sqlCmd.CommandTimeout = int.Parse(ConfigurationSettings.AppSettings[AppConst.SqlCommandTimeout]); 

            DateTime startTime = DateTime.Now;
            
            //Exec Query casting the results
            SqlDataReader sqlRead;
            	try
                    {
                    	sqlRead =  sqlCmd.ExecuteReader();
                    }//End Try
                catch(Exception ee)
                    {
                    log.Error("Error executing SQL statment for (" + logtext + "): " + sqlCmd.CommandText);
                    throw ee;
                    }//End Catch

            // The measured time covers only ExecuteReader, not the later reading of rows, so a
            // slow fetch does not show up in this log line.
            TimeSpan ts = DateTime.Now.Subtract(startTime);
            log.Debug(logtext + " Timed used " + ts.ToString());

            return sqlRead;
            }//End ExecuteReader
        
        private int ExecuteNonQuery(SqlCommand sqlCmd, string logtext)
            {
            // Runs a statement that returns no rows and passes back the affected row count. Errors
            // are logged with the SQL text and rethrown to the caller's catch, and the elapsed
            // time and row count are logged at debug level.
            log.Debug(logtext + " Sql: " + sqlCmd.CommandText);
            sqlCmd.CommandTimeout = 950; 

            DateTime startTime = DateTime.Now;
            
            //Exec Query casting the results
            int rowsAffected;
            	try
                    {
                    	rowsAffected =  sqlCmd.ExecuteNonQuery();
                    }//End Try
                catch(Exception ee)
                    {
                    log.Error("Error executing SQL statment for (" + logtext + "): " + sqlCmd.CommandText);
                    throw ee;
                    }//End Catch

            TimeSpan ts = DateTime.Now.Subtract(startTime);
            log.Debug(logtext + " Timed used " + ts.ToString() + 
                      "No of rows affected: " + rowsAffected);

            return rowsAffected;            
            
            }//End ExecuteNonQuery


        }//End L4Ndb
    }//End namespace L4NDash.Database
