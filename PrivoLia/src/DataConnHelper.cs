/*
 * Routes stored-procedure requests to HostManager and hands back its result as a string, a
 * DataTable or an object list. Each method builds a new HostManager for the call and passes the
 * procedure name, the XML input and the transaction type through unchanged. In the interactive
 * cases, the call is wrapped in a busy cursor set through WPF's Mouse.OverrideCursor and reset to
 * the arrow afterward. The sync methods choose between an interactive call and a service call
 * based on LoginUserSessionForDataLib._isSchedulerSync. The methods that take isThread skip the
 * cursor when it is true, because OverrideCursor belongs to the UI thread.
 */
using System;
using System.Collections.Generic;
using BrivaVio;
using System.Xml.Linq;
using System.Windows.Input;
using System.Data;
namespace PrivoLia
{
    public class DataConnHelper
    {
        public DataConnHelper()
        {
        }
        /// <summary>
        ///  GetResultFromDataBase() method
        ///  spName - StoredProcedure Name,
        ///  inputString - Value that passed as parameter for StoredProcedure
        ///  transType - "I"-Insert,"U"-Update,"D"-Delete,"V"-View,"G"-GetList
        /// </summary>
        /// <param name="spName"></param>
        /// <param name="inputXEle"></param>
        /// <param name="transType"></param>
        /// <returns></returns>
        public string GetResultFromDataBase(string spName, XElement inputXEle, string transType)
        {
            //To start the cursor
            StartCursor();
            // No HostManager is kept on this helper; each call gets its own instance.
            string result = new HostManager().GetResult(spName, inputXEle, transType);
            //To sop the cursor
            StopCursor();
            return result;
        }
        public string GetResultFromDataBaseForSync(string spName, XElement inputXEle, string transType)
        {
            string result = string.Empty;
            // If the scheduler flag is set, the service variant runs without touching the cursor;
            // otherwise the interactive variant runs under the busy cursor.
            if (!LoginUserSessionForDataLib._isSchedulerSync)
            {
                //To start the cursor
                StartCursor();
                result = new HostManager().GetResultForSyn(spName, inputXEle, transType);
                //To sop the cursor
                StopCursor();
            }
            else
            {
                result = new HostManager().GetServiceResultForSyn(spName, inputXEle, transType);
            }
            return result;
        }
        /// <summary>
        /// Same switch as the sync method above, but calls the client-side pair of HostManager
        /// methods.
        /// </summary>
        public string GetResultFromDataBaseForSyncForClient(string spName, XElement inputXEle, string transType)
        {
            string result = string.Empty;
            if (!LoginUserSessionForDataLib._isSchedulerSync)
            {
                //To start the cursor
                StartCursor();
                result = new HostManager().GetResultForClient(spName, inputXEle, transType);
                //To sop the cursor
                StopCursor();
            }
            else
            {
                result = new HostManager().GetServiceResultForClient(spName, inputXEle, transType);
            }
            return result;
        }
        /// <summary>
        /// Returns HostManager's DataTable as it is, with no string result to parse.
        /// </summary>
        public DataTable GetDataTableForWithoutXMLQueries(string spName, XElement inputXEle, string transType)
        {
            //To start the cursor
            StartCursor();
            DataTable dt = new HostManager().GetResultForDataTable(spName, inputXEle, transType);
            //To sop the cursor
            StopCursor();
            return dt;
        }
        /// <summary>
        /// obj is passed to GetResultForReports untouched; how it shapes the returned list is
        /// decided there.
        /// </summary>
        public List<Object> GetReportDataList(string spName, XElement inputXEle, string transType,Object obj)
        {
            //To start the cursor
            StartCursor();
            List<Object> objList = new HostManager().GetResultForReports(spName, inputXEle, transType,obj);
            //To sop the cursor
            StopCursor();
            return objList;
        }
        /// <summary>
        ///  GetResultFromDataBase() method
        ///  spName - StoredProcedure Name,
        ///  inputString - Value that passed as parameter for StoredProcedure
        ///  transType - "I"-Insert,"U"-Update,"D"-Delete,"V"-View,"G"-GetList
        /// </summary>
        /// <param name="spName"></param>
        /// <param name="inputXEle"></param>
        /// <param name="transType"></param>
        /// <returns></returns>
        public string GetResultFromLandevelDataBase(string spName, XElement inputXEle, string transType,bool isThread)
        {
            string result = string.Empty;
            // The lookup toggles the cursor itself when isThread is false, and then this method
            // sets it again, so the cursor goes busy, arrow, busy and arrow within one call.
            string landevelIpAddress = GetLandevelIPAddressFromFile(isThread);
            //To start the cursor
            if (!isThread)
                StartCursor();
            // Only a non-empty address starting with "http" is passed on. An empty result, which
            // is also what a failed lookup returns, uses the overload that takes no address.
            if (!string.IsNullOrEmpty(landevelIpAddress) &&  landevelIpAddress.StartsWith("http"))
                result = new HostManager().GetResultFromLandevelServer(spName, inputXEle, transType, landevelIpAddress);
            else
                result = new HostManager().GetResultFromLandevelServer(spName, inputXEle, transType);
            //To sop the cursor
            if (!isThread)
                StopCursor();
            return result;
        }
        /// <summary>
        /// This does the same HostManager.GetResult call as GetResultFromDataBase, except that the
        /// cursor is left alone when isThread is true.
        /// </summary>
        public string GetResultFromDataBaseWithOutCursor(string spName, XElement inputXEle, string transType,bool isThread)
        {
            if (!isThread)
                StartCursor();
            string result = new HostManager().GetResult(spName, inputXEle, transType);
            //To sop the cursor
            if (!isThread)
                StopCursor();
            return result;
        }
        public string GetLandevelIPAddressFromFile(bool isThread)
        {
            string landevelIpAdress = string.Empty;
            // Any exception from the address lookup is discarded and an empty string is returned.
            try
            {
                if (!isThread)
                    StartCursor();
                ServiceHelperForAddress objServiceHelper = new ServiceHelperForAddress();
                // The raw service address is passed through AddExtentionsToIPAddress before it is
                // returned; the shape of the final string is decided there.
                landevelIpAdress = objServiceHelper.AddExtentionsToIPAddress(objServiceHelper.GetServiceIPAddress());
                if (!isThread)
                    StopCursor();
            }
            catch
            {

            }
            return landevelIpAdress;
        }
        /// <summary>
        /// Both helpers set Mouse.OverrideCursor, which applies to the whole application, so they
        /// must run on the UI thread.
        /// </summary>
        private void StartCursor()
        {
            System.Windows.Input.Mouse.OverrideCursor = Cursors.AppStarting;
        }
        private void StopCursor()
        {
            System.Windows.Input.Mouse.OverrideCursor = Cursors.Arrow; //To stop
        }
    }

   
}
