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
            string LogginEnum = ConfigurationManager.AppSettings["Logging"];

            ServerLogging.WriteToLog(LoggerEnum.INFO, "CommonMst", LogginEnum);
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
                DT1 = new DataTable("FusilDataTable");
            }
            return DT1;
        }

       
        #endregion
    }
}
