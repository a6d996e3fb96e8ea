/*
 * Creates a new Excel interop application on request, and after a short pause asks the user before
 * opening the export folder path through the shell.
 */
using GarlaRex;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;

namespace RalbeFen.Reports.TaxReports
{
    public struct TaxReportsHelper
    {
        public Microsoft.Office.Interop.Excel.Application GetExcelApplication()
        {
            return new Microsoft.Office.Interop.Excel.Application();
        }
        public void OpenFileSavedFolder(String defaultPath)
        {
            System.Threading.Thread.Sleep(100);
            MSGHelper msgHelper = new GarlaRex.MSGHelper();
            // Process.Start runs only when the user picks Yes; No opens nothing.
            if (msgHelper.MessageBox(MessageType.Confirmation, "Export file generated successfully.\nDo you want open the file location ?",
                "Yes", "No"))
            {
                System.Diagnostics.Process.Start(defaultPath);
            }
        }
    }
}
