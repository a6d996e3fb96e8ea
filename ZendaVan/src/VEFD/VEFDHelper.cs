/*
 * Runs one fiscal signing of a sales invoice or a sales return. It loads the settings file, picks
 * the endpoint and builds the JSON body by transaction type, logs the request, posts it and logs
 * the reply. On success it stores the returned fiscal fields and copies them into the
 * transaction's header data. Transaction type 0 is a sales invoice and 1 is a sales return; any
 * other value gives an empty URL and an empty body.
 */
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;

namespace ZendaVan.VEFD
{
    public class VEFDHelper
    {
        public VEFDHelper()
        {
        }

        /// <summary>
        /// Returns true only when the server answered 200. A missing settings file shows an error
        /// box and returns false without sending anything.
        /// </summary>
        public bool VEFDinvoiceSignProcess(int transactionType, FTransFeaturesData configData, LandevelMenuItemData fmData, long transId)
        {
            VEFD_Req_Res_Helper reqresHelper = new VEFD_Req_Res_Helper();

            VEFDConstantData vefdSettings = GetVEFDSettings();
            if (vefdSettings != null)
            {
                var baseURL = GETVEFDURL(transactionType, vefdSettings);
                var body = GETVEFDBodyJSON(transactionType, vefdSettings, configData);

                //Save JSON Format
                string fileBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                // The request is written to ExportFiles\<transId>.txt. This call also creates the
                // ExportFiles folder, which the response log written below needs.
                reqresHelper.SavetheGivenStringData(fileBaseDirectory, transId, transId.ToString(), body);

                VEFDResponseData respData = new VEFDResponseData();
                bool isValid = new HttpWebRequestHelper().HttpWebRequestProcess(vefdSettings, baseURL, body, out respData);

                //Save Response Format
                reqresHelper.WriteSignResponseToFile(respData.InvResponse, transId.ToString());

                // SaveVEFDTransData must run before FillESDResponseData. It is the step that
                // parses the reply and sets TerminalId, InvoiceCode, InvoiceNumber, FiscalCode and
                // InvoiceTime on respData.
                if (isValid)
                {
                    //Save to ESD_TransData Table
                    reqresHelper.SaveVEFDTransData(transId, respData);

                    //ApprovedResponseMessage
                    FillESDResponseData(respData, configData._headerData);

                    return true;
                }
            }
            else
            {
                MSGHelper mgsHelper = new MSGHelper();
                mgsHelper.MessageBox(MessageType.Error, "'VEFDSettings.json' file not exists.");
            }

            return false;
        }

        /// <summary>
        /// Copies the signed fields into the header so they can be shown or printed with the
        /// document.
        /// </summary>
        public void FillESDResponseData(VEFDResponseData respData, FTransDynamicData headerData)
        {
            //Add MRC Format Response Data to Header DataSource
            if (respData != null)
            {
                headerData.AssignKeyValue("TerminalId", respData.TerminalId);
                headerData.AssignKeyValue("InvoiceCode", respData.InvoiceCode);
                headerData.AssignKeyValue("InvoiceNumber", respData.InvoiceNumber);
                headerData.AssignKeyValue("FiscalCode", respData.FiscalCode);
                headerData.AssignKeyValue("InvoiceTime", respData.InvoiceTime);

                //Assign InvoiceDate and InvoiceTime from InvoiceTime value
                if (!string.IsNullOrEmpty(respData.InvoiceTime))
                {
                    try
                    {
                        // The fiscal time is a 14-digit value in the fixed yyyyMMddHHmmss form.
                        // Once it parses, InvoiceTime is overwritten with hours and minutes only,
                        // and InvoiceDate gets the short date in the current culture. If parsing
                        // fails, the raw value assigned above stays.
                        var vefdDate = DateTime.ParseExact(respData.InvoiceTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        headerData.AssignKeyValue("InvoiceDate", vefdDate.ToShortDateString());
                        headerData.AssignKeyValue("InvoiceTime", vefdDate.ToString("HH:mm"));
                    }
                    catch { }
                }
            }
        }

        public string GETVEFDURL(int transactionType, VEFDConstantData vefdSettings)
        {
            switch (transactionType)
            {
                case 0: // sales invoice
                    // The parts are joined as they stand, so the two URL settings must carry their
                    // own slashes.
                    return vefdSettings.VEFDBaseURL + vefdSettings.VEFDAdditionalURL + "InvoiceSign";
                case 1: // sales return
                    return vefdSettings.VEFDBaseURL + vefdSettings.VEFDAdditionalURL + "InvoiceReturn";
                default:
                    return string.Empty;
            }
        }

        public string GETVEFDBodyJSON(int transactionType, VEFDConstantData vefdSettings, FTransFeaturesData configData)
        {
            switch (transactionType)
            {
                case 0: // sales invoice
                    return new VEFDJSONPreparation().GetVEFDJSONScriptForSalesInvoice(transactionType, vefdSettings, configData);
                case 1: // sales return
                    return new VEFDJSONPreparation().GetVEFDJSONScriptForSalesReturn(transactionType, vefdSettings, configData);
                default:
                    return string.Empty;
            }
        }

        public VEFDConstantData GetVEFDSettings()
        {
            var jsonFilePath = AppDomain.CurrentDomain.BaseDirectory + @"VEFDSettings.json";
            if (File.Exists(jsonFilePath))
            {
                using (StreamReader sr = new StreamReader(jsonFilePath))
                {
                    string json = sr.ReadToEnd();
                    // Newtonsoft matches JSON property names to the settings properties without
                    // regard to case.
                    var vsposData = JsonConvert.DeserializeObject<VEFDConstantData>(json);
                    return vsposData;
                }
            }
            else
                return null;
        }
    }
}
