/*
 * Logs signing traffic and stores its results. Requests and replies go to text files under the
 * application's ExportFiles folder and to rows in ESDMetaData. A successful reply's fiscal fields
 * are read into the response object and inserted into ESDTransData. SQL statements are built as
 * text, and SqlText doubles single quotes inside values.
 */
using GarlaRex.Rules;
using TalleTor;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using System.IO;
using System.Windows;

namespace ZendaVan.VEFD
{
    public class VEFD_Req_Res_Helper
    {
        /// <summary>
        /// The file name is lastVNO plus .txt, and an existing file with that name is overwritten.
        /// Any exception returns false, and the metadata row is then not written either.
        /// </summary>
        public bool SavetheGivenStringData(string fileBaseDirectory, long transId, string lastVNO, string strValue)
        {
            try
            {
                string dirPath = fileBaseDirectory + "ExportFiles";
                DirectoryInfo diInfo = new DirectoryInfo(dirPath);
                if (!diInfo.Exists)
                {
                    diInfo.Create();
                }

                string lastFName = lastVNO + ".txt";
                string exportString = dirPath + "\\" + lastFName;

                StreamWriter sw = new StreamWriter(exportString);
                sw.Write(strValue);
                sw.Close();

                //Save MetaData Data
                SaveVEFDMetaData(ESDMetaDataCategory.VEFD, ESDMetaDataType.ReqData, transId, strValue);

                return true;
            }
            catch { }

            return false;
        }

        /// <summary>
        /// The insert names no columns, so the values must match the table's column order: server
        /// time, category number, type number, transaction id, text.
        /// </summary>
        public void SaveVEFDMetaData(ESDMetaDataCategory category, ESDMetaDataType type, long transId, string metaData)
        {
            //Request Data
            var query = "Insert into dbo.ESDMetaData Values(GETDATE()," + Convert.ToInt32(category).ToString() + "," + Convert.ToInt32(type).ToString() + "," + transId.ToString() + ",'" + SqlText(metaData) + "')";
            new GetDataBaseResultHelper().GetResultFromDB(query);
        }

        private static string SqlText(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Does not create ExportFiles, so it only succeeds after a call that did. The timestamp,
        /// to the second, gives each reply its own file. Failures go only to the debug output.
        /// </summary>
        public void WriteSignResponseToFile(string Message, string transId)
        {
            try
            {
                string fileBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                string dirPath = fileBaseDirectory + "ExportFiles";
                string exportString = dirPath + "\\" + transId + "_" + DateTime.Now.ToString("ddMMyyyyHHmmss") + ".txt";
                StreamWriter sw = new StreamWriter(exportString);
                using (sw)
                {
                    sw.Write(Message);
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Does nothing when the reply body is empty. The reply is always logged to ESDMetaData
        /// first, but nothing goes to ESDTransData unless a fiscalCode came back.
        /// </summary>
        public void SaveVEFDTransData(long transId, VEFDResponseData data)
        {
            //MRC Data
            if (!string.IsNullOrEmpty(data.InvResponse))
            {
                try
                {
                    var mrcDataString = data.InvResponse;

                    //Response Data
                    SaveVEFDMetaData(ESDMetaDataCategory.VEFD, ESDMetaDataType.ResData, transId, mrcDataString);

                    // Each parsed key/value pair is matched by exact, case-sensitive key name;
                    // verificationUrl is kept as the QR code text. If a key appears twice, the
                    // later value wins.
                    var transData = new JSONHelper().SaveESDTransData(mrcDataString);
                    if (transData != null)
                    {
                        if (transData.Count > 0)
                        {
                            string qrCode = string.Empty;
                            foreach (var item in transData)
                            {
                                if (data != null)
                                {
                                    if (item.Key == "vefdtime")
                                        data.InvoiceTime = item.Value.ToString();

                                    if (item.Key == "terminalID")
                                        data.TerminalId = item.Value.ToString();

                                    if (item.Key == "invoiceCode")
                                        data.InvoiceCode = item.Value.ToString();

                                    if (item.Key == "invoiceNumber")
                                        data.InvoiceNumber = item.Value.ToString();

                                    if (item.Key == "fiscalCode")
                                        data.FiscalCode = item.Value.ToString();

                                    if (item.Key == "verificationUrl")
                                        qrCode = item.Value.ToString();
                                }
                            }

                            if (!string.IsNullOrEmpty(data.FiscalCode))
                            {
                                string query = "Insert into dbo.ESDTransData Values(" + transId.ToString() + ",'" + SqlText(data.InvoiceTime) + "','" + SqlText(data.TerminalId) + "','" +
                                SqlText(data.InvoiceCode) + "','" + SqlText(data.InvoiceNumber) + "','" + SqlText(data.FiscalCode) + "','" + SqlText(qrCode) + "')";

                                new GetDataBaseResultHelper().GetResultFromDB(query);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors from parsing or storing are shown to the user and not rethrown, so
                    // the signing still counts as successful for the caller.
                    MessageBox.Show(e.Message);
                }
            }
        }
    }
}
