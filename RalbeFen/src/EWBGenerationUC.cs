/*
 * Screen control for the e-way bill generation report. A Generate click on a row opens the e-way
 * bill window. When OK was clicked there, it sends the row's TransId and IRN, together with the
 * window's header data, to EWBGenerationHelper. On success the row's EWBStatus becomes "ACT", the
 * value the cancellation screen requires. Clear reloads the screen; View and all other clicks go
 * to DynamicUserReports.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using GarlaRex.UserReports;
using FensaLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using System.Windows;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class EWBGenerationUC : DynamicUserReports
    {
        FusilUserReportData _reportData;
        CustomContextMenu _contextMenu;
        /// <summary>
        /// Supplies the menu item id that ClearReportProcess reloads.
        /// </summary>
        FusilMenuItemData _fmData;
        public EWBGenerationUC(FusilMenuItemData fmData, FusilUserReportData reportData)
           : base(fmData, reportData)
        {
            _reportData = reportData;
            _fmData = fmData;
            _contextMenu = new CustomContextMenu();
        }

        /// <summary>
        /// Row buttons, whose TabName starts with "B", reach only the Generate case here; option
        /// buttons reach View and Clear. A null columnData is ignored.
        /// </summary>
        public override void ButtonProcess(object sender, RoutedEventArgs e, FusilReportColumnsData columnData, DynamicReportDataObject rowData)
        {
            if (columnData != null)
            {
                if (columnData.TabName.StartsWith("B"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Generate":
                            EWayBillGeneration(rowData);
                            break;
                        default:
                            base.ButtonProcess(sender, e, columnData, rowData);
                            break;
                    }
                }
                else
                {
                    switch (columnData.ColumnName)
                    {
                        case "View":
                            base.ButtonProcess(sender, e, columnData, rowData);
                            break;
                        case "Clear":
                            ClearReportProcess();
                            break;
                        default:
                            base.ButtonProcess(sender, e, columnData, rowData);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// refreshClicked stays true only while the screen for this menu item reloads.
        /// </summary>
        private void ClearReportProcess()
        {
            LoginUserSession.refreshClicked = true;
            new GarlaRex.Helpers.MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);
            LoginUserSession.refreshClicked = false;
        }
        /// <summary>
        /// The caller does not wait for this async void method. A false result leaves the row as it
        /// was and shows no message.
        /// </summary>
        private async void EWayBillGenerationProcess(DynamicReportDataObject rowData, FTransDynamicData headerData)
        {
            EWBGenerationHelper ewbh = new EWBGenerationHelper();
            bool resultAWB = await ewbh.GenerateEWayBill(rowData.GetStringResultOfMember("TransId"), rowData.GetStringResultOfMember("IRN"), headerData);
            if (resultAWB == true)
            {
                rowData.AssignKeyValue("EWBStatus", "ACT");
                Window win = new CustomMessageBox(MessageType.info, "E-Way Bill generated.");
                win.ShowDialog();
            }
        }

        /// <summary>
        /// The row's Generate: the e-way bill details (dispatch, shipping, transport) are taken in
        /// the e-way bill window; OK there sends them for the row's IRN.
        /// </summary>
        private void EWayBillGeneration(DynamicReportDataObject rowData)
        {
            // OKClicked is read straight after construction, which takes an empty dictionary. Only
            // when it is true is the header data from the window's configuration passed on.
            ZendaVan.LandevelDesigner.LandevelOtherTabs.FEWaybillUC ewbUC = new ZendaVan.LandevelDesigner.LandevelOtherTabs.FEWaybillUC(new System.Collections.Generic.Dictionary<string, object>());
            if (ewbUC.cwin.OKClicked)
                EWayBillGenerationProcess(rowData, ewbUC._configData._headerData);
        }

        private void btnEWaybill_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
