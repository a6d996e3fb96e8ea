/*
 * Decides whether an ESD device may be used and sends invoice data to it. IsESDDeviceActive loads
 * the device settings from a file under the base directory and keeps both the directory and the
 * loaded data in fields. ESDInvoiceUploadProcess reuses those fields, so it returns false unless
 * an earlier IsESDDeviceActive call with 1 loaded data. The upload builds JSON from the view
 * model, saves it to a file, then posts it to the configured IP address and port.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using GarlaRex;
using TalleTor.LandevelEnums;

namespace RalbeFen
{
    public class JSNFileHelper
    {
        #region "Local Objects"

        private JSONFileGeneration jsonFG;
        private string fileBaseDirectory;
        /// <summary>
        /// Set only by IsESDDeviceActive; stays null until that call loads the settings file.
        /// </summary>
        public ESDJSNData data;

        #endregion

        #region "Constructor"

        public JSNFileHelper()
        {
            jsonFG = new JSONFileGeneration();
        }

        #endregion

        #region "Register Device Active"

        /// <summary>
        /// To Check if ESD device is active
        /// </summary>
        /// <param name="isESD">1 when the ESD device is in use</param>
        /// <returns>Returns True or False</returns>
        public bool IsESDDeviceActive(int isESD)
        {
            // Any value other than 1 means no ESD device is in use, so the check passes.
            if (isESD.Equals( 1))
            {
                fileBaseDirectory = new TrailVersionHelper().GetBaseDirectoryPath();
                this.data = jsonFG.GetDataFromFile(fileBaseDirectory);
                if (data != null)
                {                   
                    if (jsonFG.CheckFileStatus("", data))//Device Active
                    {                        
                        return true;
                    }
                    else//Not Active
                    {                       
                        return false;
                    }
                }
            }
            else
                return true;
            return false;
        }

        #endregion

        public bool ESDInvoiceUploadProcess(int isESD, long transId, string lastVNO, object viewModel, LandevelMenuItemData menuData)
        {
            if (isESD.Equals(1))
            {          
                if (viewModel != null && data != null)
                {
                    try
                    {
                        var menuItemData = menuData.MenuItemId;
                        // A positive base menu item id takes precedence, e.g. MenuItemId 12 with
                        // BaseMenuItemId 5 sends 5.
                        if (menuData.BaseMenuItemId > 0)
                            menuItemData = menuData.BaseMenuItemId;
                        var jsonData = jsonFG.FillingHeaderAndBodyData(viewModel, data, menuItemData);
                        if (!string.IsNullOrEmpty(jsonData))
                        {
                            // If saving fails, no upload is attempted and the method returns
                            // false.
                            if (jsonFG.SavetheGivenStringData(fileBaseDirectory, transId, transId.ToString(), jsonData))
                            {
                                // Upload needs a non-empty address and a port above zero;
                                // otherwise the reason is logged and shown.
                                if (!string.IsNullOrEmpty(data.IPAddress) && data.PortNumber > 0)
                                    return jsonFG.ContentUploadingProcess(jsonData, transId, transId.ToString(), data.IPAddress, data.PortNumber);
                                else
                                {
                                    jsonFG.WriteResponseToFile("IP Address Or Port No. Are Empty.", transId.ToString());
                                    new MSGHelper().MessageBox(MessageType.Warnings, "IP Address Or Port No. Are Empty.");
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged under lastVNO rather than the transaction id, and the
                        // method returns false.
                        jsonFG.WriteResponseToFile(ex.Message, lastVNO);
                        new MSGHelper().MessageBox(MessageType.Errors, ex.Message);
                    }
                }
            }
            else
                return true;
            return false;
        }
    }
}
