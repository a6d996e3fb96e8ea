/*
 * Service operations that pass a stored-procedure name or SQL text to SqlUtility and return either
 * joined first-column text or a DataTable. Every operation reads the Logging app setting on each
 * call and logs its name at INFO and its inputs at DEBUG. Each builds a fresh SqlUtility, so no
 * connection is shared between calls. Exceptions raised inside the try never leave these methods:
 * string operations return error text and table operations return an empty table.
 */
using System;
using System.Configuration;
using System.Xml.Linq;
using System.Data;
using FusilWcfService.DataBaseHelpers;

namespace FusilWcfService
{
    public class ServerServices : IServerServices
    {
        #region Server Services

        public string CommonMst(string spName, XElement parameter,string transType)
        {
            // A missing or unparseable setting makes every log call below write nothing, since
            // WriteToLog swallows the parse failure.
            string LogginEnum = ConfigurationManager.AppSettings["Logging"];

            ServerLogging.WriteToLog(LoggerEnum.INFO, "CommonMst", LogginEnum);
            // parameter.ToString() runs before the try, so a null parameter throws out of this
            // method rather than coming back as error text.
            ServerLogging.WriteToLog(LoggerEnum.DEBUG, " SP Name:" + spName + " \n Parameter :" + parameter.ToString() + " \n Trans Type" + transType + "", LogginEnum);

            string result = string.Empty;
            try
            {
                SqlUtility sqlUtility = new SqlUtility();
              
                result = sqlUtility.DoDBOperation(spName, parameter, transType);

            }
            catch (Exception ex)
            {
                ServerLogging.WriteToLog(LoggerEnum.ERROR, ex.Message, LogginEnum);
                // Error text comes back in the same string as a normal result, so a caller cannot
                // tell a failure from data by type.
                result = ex.Message;
            }
            return result;
        }

        public string CommonMstForSync(string spName, XElement parameter, string transType)
        {
            string LogginEnum = ConfigurationManager.AppSettings["Logging"];

            ServerLogging.WriteToLog(LoggerEnum.INFO, "CommonMstForSync", LogginEnum);
            ServerLogging.WriteToLog(LoggerEnum.DEBUG, " SP Name:" + spName + " \n Parameter :" + parameter.ToString() + " \n Trans Type" + transType + "", LogginEnum);

            string result = string.Empty;
            try
            {
                SqlUtility sqlUtility = new SqlUtility();

                result = sqlUtility.DoDBOperation(spName, parameter, transType);

            }
            catch (Exception ex)
            {
                ServerLogging.WriteToLog(LoggerEnum.ERROR, ex.Message, LogginEnum);
                // Unlike CommonMst, the failure text starts with a fixed "Exception Occured@@"
                // marker. The message, procedure name, trans type and input XML follow on separate
                // lines, so a caller can detect and report the failed call.
                result = "Exception Occured@@\n" + ex.Message + "\n" + spName + "\n" + transType + "\n" + parameter;
            }
            return result;
        }

        public DataTable CommonList(string spName, XElement parameter, string transType)
        {
            string LogginEnum = ConfigurationManager.AppSettings["Logging"];

            ServerLogging.WriteToLog(LoggerEnum.INFO, "CommonList", LogginEnum);
            ServerLogging.WriteToLog(LoggerEnum.DEBUG, " SP Name:" + spName + " \n Parameter :" + parameter.ToString() + " \n Trans Type" + transType + "", LogginEnum);

            DataTable DT1;
            try
            {
                SqlUtility sqlUtility = new SqlUtility();

                DT1 = sqlUtility.DoDBOperationForReports(spName, parameter, transType);

            }
            catch (Exception ex)
            {
                ServerLogging.WriteToLog(LoggerEnum.ERROR, ex.Message, LogginEnum);
                // The empty table has the same name as a successful result, so a failure looks
                // like a result with no columns and no rows.
                DT1 = new DataTable("FusilDataTable");
            }
            return DT1;
        }

        public string ExecuteSQLQuery(string query)
        {
            string LogginEnum = ConfigurationManager.AppSettings["Logging"];

            ServerLogging.WriteToLog(LoggerEnum.INFO, "ExecuteSQLQuery", LogginEnum);
            ServerLogging.WriteToLog(LoggerEnum.DEBUG, " Query:" + query, LogginEnum);

            string result = string.Empty;
            try
            {
                // A null input means no @input parameter is added, so the text runs as plain SQL.
                result = new SqlUtility().DoDBQuery(query, null);
            }
            catch (Exception ex)
            {
                ServerLogging.WriteToLog(LoggerEnum.ERROR, ex.Message, LogginEnum);
                result = ex.Message;
            }
            return result;
        }

        public string GetResultByXML(XElement inputXEle, string query)
        {
            string LogginEnum = ConfigurationManager.AppSettings["Logging"];

            ServerLogging.WriteToLog(LoggerEnum.INFO, "GetResultByXML", LogginEnum);
            // A null inputXEle throws here, before the try.
            ServerLogging.WriteToLog(LoggerEnum.DEBUG, " Query:" + query + " \n Parameter :" + inputXEle.ToString(), LogginEnum);

            string result = string.Empty;
            try
            {
                // The XML is bound as the xml parameter @input, which the query text can refer to.
                result = new SqlUtility().DoDBQuery(query, inputXEle);
            }
            catch (Exception ex)
            {
                ServerLogging.WriteToLog(LoggerEnum.ERROR, ex.Message, LogginEnum);
                result = ex.Message;
            }
            return result;
        }

        public DataTable GetReportsResult(string query)
        {
            string LogginEnum = ConfigurationManager.AppSettings["Logging"];

            ServerLogging.WriteToLog(LoggerEnum.INFO, "GetReportsResult", LogginEnum);
            ServerLogging.WriteToLog(LoggerEnum.DEBUG, " Query:" + query, LogginEnum);

            DataTable DT1;
            try
            {
                // Unlike CommonList, the text runs as a SQL batch with no parameters, not as a
                // stored procedure.
                DT1 = new SqlUtility().DoDBQueryForReports(query);
            }
            catch (Exception ex)
            {
                ServerLogging.WriteToLog(LoggerEnum.ERROR, ex.Message, LogginEnum);
                DT1 = new DataTable("FusilDataTable");
            }
            return DT1;
        }

       
        #endregion
    }
}
