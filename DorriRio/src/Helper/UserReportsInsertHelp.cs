/*
 * Loads XML embedded as application resources and pushes its elements into a SQL Server database
 * through stored procedures. Every database call goes through GetNonServiceResult, which sends one
 * XML element and a transaction-type string to a named procedure and returns the concatenated
 * first column of its rows. Callers treat any non-empty result as a failure message. Bulk paths
 * process every procedure or report in a file and collect failures for one dialog, the per-report
 * path updates a single report by its menu name, and the script path builds drop-and-recreate SQL
 * text instead of touching the database.
 */
using ControlFactory;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Linq;

namespace DorriRio.Helper
{
    public class UserReportsInsertHelp
    {
        #region StoredProcedures Inserion

        /// <summary>
        /// Uses the fixed procedures resource; the list form lets
        /// StoredProceduresInsertionFromFiles handle several files in order.
        /// </summary>
        public void UserReportsProceduresInsertion(string con)
        {
            List<string> fileNamesList = new List<string>();
            fileNamesList.Add(@"/DorriRio;component/Helper/SystemReportFiles/SystemReportsProcedures.xml");

            StoredProceduresInsertionFromFiles(fileNamesList, con);
        }
        public void StoredProceduresInsertionFromFiles(List<string> fileNamesList, string con)
        {
            foreach (string fileName in fileNamesList)
            {
                Uri service = new Uri(fileName, UriKind.Relative);
                if (service != null)
                {
                    // GetResourceStream resolves the relative pack path against the application's
                    // resources, and each file is fully loaded and processed before the next.
                    var streams = System.Windows.Application.GetResourceStream(service);
                    if (streams != null)
                    {
                        XElement reportXEle = XElement.Load(streams.Stream);
                        StoredProceduresInsertion(reportXEle, con);
                    }
                }
            }
        }

        private void StoredProceduresInsertion(XElement reportXEle, string con)
        {
            System.Text.StringBuilder strSPName_Failed_list = new System.Text.StringBuilder();
            if (reportXEle != null && reportXEle.HasElements)
            {
                // Every child element, whatever its name, is sent to the procedure-creation call,
                // and one that returns text needs an SPName attribute for its failure line.
                foreach (XElement tagReportEle in reportXEle.Elements())
                {
                    string json = tagReportEle.Attribute("SP").Value;
                    string sqlSPExec = GetNonServiceResult(SPName.USP_FI_CreateFIProcedures.ToString(), tagReportEle, TransType.CreateProcedures.ToString(), con);
                    if (!string.IsNullOrEmpty(sqlSPExec))
                    {
                        strSPName_Failed_list.AppendLine(tagReportEle.Attribute("SPName").Value + " not created.");
                    }
                }
                // Trim drops the final line break, and the dialog appears only when at least one
                // procedure returned text, listing one "name not created." line per failure.
                if (!string.IsNullOrEmpty(strSPName_Failed_list.ToString().Trim()))
                {
                    CustomMessageBox p1 = new CustomMessageBox(MessageType.Message, strSPName_Failed_list.ToString().Trim());
                    p1.ShowDialog();
                }
            }
        }
        #endregion StoredProcedures Inserion

        #region User Reports Insertion

        /// <summary>
        /// Same flow as the procedure path, but with the report definitions file and the
        /// SaveUserReport transaction type.
        /// </summary>
        public void UserReportsInsertion( string con)
        {
            List<string> fileNamesList = new List<string>();
            fileNamesList.Add(@"/DorriRio;component/Helper/SystemReportFiles/SystemReports.xml");

            UserReportsInsertionFromFiles(fileNamesList, con);
        }

        public void UserReportsInsertionFromFiles(List<string> fileNamesList, string con)
        {
            foreach (string fileName in fileNamesList)
            {
                Uri service = new Uri(fileName, UriKind.Relative);
                if (service != null)
                {
                    var streams = System.Windows.Application.GetResourceStream(service);
                    if (streams != null)
                    {
                        XElement reportXEle = XElement.Load(streams.Stream);
                        UserReportsInsertion(reportXEle, con);
                    }
                }
            }
        }

        private void UserReportsInsertion(XElement reportXEle, string con)
        {
            System.Text.StringBuilder strReportName_Failed_list = new System.Text.StringBuilder();
            if (reportXEle != null && reportXEle.HasElements)
            {
                foreach (XElement tagReportEle in reportXEle.Elements())
                {
                    // Only children named ReportData are sent; other elements are skipped without
                    // a message.
                    if (tagReportEle.Name.ToString().Equals("ReportData"))
                    {
                        string sqlExec = GetNonServiceResult(SPName.USP_UserReports.ToString(), tagReportEle, TransType.SaveUserReport.ToString(), con);
                        if (!string.IsNullOrEmpty(sqlExec))
                        {
                            strReportName_Failed_list.AppendLine(tagReportEle.Attribute("MenuItemName").Value + " not created.");
                        }
                    }
                }
            }
            // The failure dialog lists the MenuItemName of each report whose procedure call
            // returned text.
            if (!string.IsNullOrEmpty(strReportName_Failed_list.ToString().Trim()))
            {
                CustomMessageBox p1 = new CustomMessageBox(MessageType.Message, strReportName_Failed_list.ToString().Trim());
                p1.ShowDialog();
            }
        }

        public string GetNonServiceResult(string spName, XElement input, string transType, string con)
        {
            string result = string.Empty;
            // An empty or null connection string shows a prompt and returns an empty string, the
            // same value callers take as success.
            if (!string.IsNullOrEmpty(con))
            {
                try
                {
                    var sqlconn = new SqlConnection(con);
                    {
                        sqlconn.Open();
                        using (sqlconn)
                        {
                            SqlCommand sqlcmd = new SqlCommand();
                            sqlcmd.Connection = sqlconn;
                            sqlcmd.CommandType = System.Data.CommandType.StoredProcedure;
                            sqlcmd.CommandText = spName;
                            sqlcmd.Parameters.Add("@input", System.Data.SqlDbType.Xml);
                            sqlcmd.Parameters.Add("@transType", System.Data.SqlDbType.NVarChar);
                            sqlcmd.Parameters["@input"].Value = input.ToString();
                            sqlcmd.Parameters["@transType"].Value = transType;
                            // A timeout of 0 lets the procedure run without a time limit.
                            sqlcmd.CommandTimeout = 0;
                            // CloseConnection closes the connection when the reader is disposed.
                            // Every row's first column is appended, so rows "a" and "b" give "ab",
                            // and a NULL value adds an empty string.
                            using (var reader = sqlcmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection))
                            {
                                while (reader.Read())
                                    result += reader[0] != null ? reader[0].ToString() : null;
                            }
                        }
                        sqlconn.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Errors are shown with the procedure name and full exception text, and the
                    // method still returns what was read so far, which is empty if the call failed
                    // before any row.
                    System.Windows.MessageBox.Show("Error occured near SPName: " + spName + System.Environment.NewLine + ex.ToString());
                }
            }
            else
                System.Windows.MessageBox.Show("Please Set Connection String.");

            return result;
        }
        #endregion

        #region FSP Update/Alter Script in User Reports insert process

        /// <summary>
        /// Returns the procedure's script framed by GO lines, or an empty string when the resource
        /// stream is null. Errors loading or parsing the XML propagate to the caller.
        /// </summary>
        public string FSPUpdationProcessInRelUpdation(string fileName, string spName)
        {
            Uri service = new Uri(fileName, UriKind.Relative);
            if (service != null)
            {
                var streams = System.Windows.Application.GetResourceStream(service);
                if (streams != null)
                {
                    XElement reportXEle = XElement.Load(streams.Stream);

                    return "GO" + System.Environment.NewLine + GetFSPScript(reportXEle, spName) + System.Environment.NewLine + "GO";
                }
            }
            return string.Empty;
        }

        private string GetFSPScript(XElement reportXEle, string spName)
        {
            if (reportXEle != null && reportXEle.HasElements)
            {
                // Matching on SPName ignores case, so FSP_Test matches fsp_test. Every element
                // must carry SPName, and only the first match is used.
                var spEle = reportXEle.Elements().Where(x => x.Attribute("SPName").Value.ToLower().Equals(spName.ToLower())).ToList();
                if (spEle != null && spEle.Count > 0)
                {
                    StringBuilder strScript = new StringBuilder();

                    // The existence check looks in sys.objects for a procedure (type 'p') of that
                    // name. Single quotes are doubled for the string literal and closing brackets
                    // for the bracketed identifier, so O'Name becomes 'O''Name'.
                    strScript.AppendLine(@"if exists(SELECT o.Name as SPName, m.definition as SP FROM sys.sql_modules AS m
JOIN sys.objects AS o ON m.object_id = o.object_id
WHERE o.type = 'p' AND o.name ='" + spName.Replace("'", "''") + @"')
begin
      DROP PROCEDURE [" + spName.Replace("]", "]]") + @"]
  END
");
                    strScript.AppendLine(@"Go");
                    // The SP attribute holds the full procedure text, which follows the Go line as
                    // its own batch.
                    strScript.AppendLine(spEle[0].Attribute("SP").Value);

                    return strScript.ToString();
                }
            }
            return string.Empty;
        }
        #endregion FSP Update/Alter Script in User Reports insert process

        #region User Reports Insert/Update in Per report process
        /// <summary>
        /// Exceptions while loading the file, including parse failures and missing resources, are silently ignored.
        /// </summary>
        public void UserReportsInsertOrUpdateFromFileNameAndReportName(string fileName, string reportName, string con)
        {
            try
            {
                string finalFileName = fileName;

                if (!string.IsNullOrEmpty(finalFileName))
                {
                    Uri service = new Uri(finalFileName, UriKind.Relative);
                    if (service != null)
                    {
                        var streams = System.Windows.Application.GetResourceStream(service);
                        if (streams != null)
                        {
                            XElement reportXEle = XElement.Load(streams.Stream);
                            UserReportsInsertionByReportName(reportXEle, reportName, con);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void UserReportsInsertionByReportName(XElement reportXEle, string reportName, string con)
        {
            try
            {
                if (reportXEle != null && reportXEle.HasElements)
                {
                    // Only the first child whose MenuItemName equals reportName exactly is taken.
                    // If it is not named ReportData, nothing is sent, even when a later element
                    // would qualify.
                    var reportData = reportXEle.Elements().Where(x => (x.Attribute("MenuItemName") != null && x.Attribute("MenuItemName").Value.Equals(reportName))).FirstOrDefault();

                    if (reportData != null && reportData.Name.ToString().Equals("ReportData"))
                    {
                        // Uses UserReportInsertAndUpdate rather than the bulk path's
                        // SaveUserReport type; a non-empty result is shown with the report name.
                        string sqlResult = GetNonServiceResult(SPName.USP_UserReports.ToString(), reportData, TransType.UserReportInsertAndUpdate.ToString(), con);
                        if (!string.IsNullOrEmpty(sqlResult))
                        {
                            System.Windows.MessageBox.Show(reportName + " not updated." + System.Environment.NewLine + sqlResult);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(reportName + " not updated." + System.Environment.NewLine + ex.ToString());
            }
        }
        #endregion User Reports Insert/Update in Per report process
    }
}
