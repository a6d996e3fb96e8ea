using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.UserReports;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.TransHelper;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ZendaVan.BriroRen.Helpers
{
    /// <summary>
    /// The transaction screens' common steps: voucher lookups, the table lists of a screen, the
    /// delete, body row counts and totals, and the refresh of the screen.
    /// </summary>
    public class TransHelpers
    {
        public TransHelpers()
        {
        }

        public TransHelpers(int mode)
        {
        }

        /// <summary>
        /// The transaction id of the voucher, 0 when there is none the user may open.
        /// </summary>
        public long VoucherTransIdGetting(string voucherSeries, int voucherNo, int menuItemId)
        {
            return new TransValidationHelper().GivenIdIsValid(voucherSeries, voucherNo, menuItemId);
        }

        public long GetVoucherTransIdByVSNo(string vsno)
        {
            return new LandevelDesignerHelper().GetVoucherTransIdByVSNo(vsno);
        }

        public string VoucherTimeGetting(long transId)
        {
            XElement condDoc = new XElement("Voucher", new XElement("VoucherData", new XAttribute("TransId", transId)));
            return new DataConnHelper().GetResultFromDataBase(SPName.spTransHelpers.ToString(), condDoc, TransType.VoucherTimeGetting.ToString());
        }

        public string GetVoucherSeriesNoWithCharacter(string voucherSeries, int voucherNo)
        {
            return new VoucherSeriesNoDisplayHelper().GetVoucherSeriesNoWithCharacter(voucherSeries, voucherNo);
        }

        public void GetLastVoucherSeriesNo(FusilMenuItemData fmData)
        {
            new VoucherHelper().GetLastVoucherSeriesNo(fmData);
        }

        public string GetMstNameById(string id)
        {
            return new GetMstListHelper().GetMstNameById(id);
        }

        public bool MessageBox(MessageType msgType, string content, string yes, string no)
        {
            return new MSGHelper().MessageBox(msgType, content, yes, no);
        }

        public void NewMenuCallingWhenRefreshTransaction(FusilMenuItemData fmData)
        {
            new ConfigurationHelper().NewMenuCallingWhenRefreshTransaction(fmData);
        }

        /// <summary>
        /// Deletes the rows of the transaction from the given tables (Voucher last) and runs the
        /// caller's other queries; an empty result means the delete went through.
        /// </summary>
        public string DeleteProcess(string[] tables, long transId, string otherQueries, FusilMenuItemData fmData, string voucherSeries, int voucherNo)
        {
            XElement deleteDoc = new XElement("Delete",
                new XElement("DeleteData", new XAttribute("MenuItemId", fmData.MenuItemId), new XAttribute("TransId", transId),
                    new XAttribute("VS", voucherSeries ?? string.Empty), new XAttribute("VN", voucherNo), new XAttribute("OtherQueries", otherQueries ?? string.Empty)),
                tables.Where(t => !string.IsNullOrEmpty(t)).Select(t => new XElement("Table", new XAttribute("Name", t))));
            return new DataConnHelper().GetResultFromDataBase(SPName.spTransHelpers.ToString(), deleteDoc, TransType.DeleteTransaction.ToString());
        }

        public int NewMenuCallingWhenClearTransaction(FusilMenuItemData fmData)
        {
            return new ConfigurationHelper().NewMenuCallingWhenClearTransaction(fmData);
        }

        /// <summary>
        /// Opens the print designer on the screen's header values and, per body grid, the values
        /// of its first row (named "Body1" for B1 and by tab name), as LandevelTransPrintProcess
        /// does for the designer screens.
        /// </summary>
        public void PrintDesignProcess(FusilMenuItemData fmData, LandevelPrintMode printMode, TransFeaturesData configData)
        {
            LandevelAdvPrintHelper printhelp = new LandevelAdvPrintHelper(fmData);
            printhelp.selectedPrintMode = printMode.ToString();
            List<PrivoLia.PrintingDataObjects> dictList = new List<PrivoLia.PrintingDataObjects>();
            foreach (TransBodyFeaturesData bfd in configData.TransBodyColsList)
            {
                object bodyDict = bfd.dgBody != null && bfd.dgBody._bodyDataSource != null && bfd.dgBody._bodyDataSource.Count > 0
                    ? bfd.dgBody._bodyDataSource[0]._MyDict : new Dictionary<string, object>();
                if (bfd.address.Equals(FTabs.B1.ToString()))
                    dictList.Add(new PrivoLia.PrintingDataObjects() { Name = "Body1", Obj = bodyDict });
                dictList.Add(new PrivoLia.PrintingDataObjects() { Name = bfd.TabName, Obj = bodyDict });
            }
            printhelp.PrintDesignProcess(configData._headerData._MyDict, dictList, new Dictionary<string, object>());
        }

        /// <summary>
        /// Prints the transaction on screen with the menu item's print formats: the header values
        /// and the rows of each body grid (without the grid's trailing blank row).
        /// </summary>
        public bool PrintTransactionProcess(FusilMenuItemData fmData, TransFeaturesData configData)
        {
            List<PrivoLia.PrintingDataObjects> dictList = new List<PrivoLia.PrintingDataObjects>();
            foreach (TransBodyFeaturesData bfd in configData.TransBodyColsList)
            {
                List<object> rows = bfd.dgBody._bodyDataSource.Take(GetRowsCountOfBody(bfd)).Cast<object>().ToList();
                if (bfd.address.Equals(FTabs.B1.ToString()))
                    dictList.Add(new PrivoLia.PrintingDataObjects() { Name = "Body1", ObjList = rows });
                dictList.Add(new PrivoLia.PrintingDataObjects() { Name = bfd.TabName, ObjList = rows });
            }
            return new AdvPrintHelper(fmData).PrintProcessForAll(configData._headerData._MyDict, dictList, new Dictionary<string, object>(), 1);
        }

        /// <summary>
        /// Opens the transaction configuration of the screen that shows configData (the user
        /// control that holds its tab control); mode 1 (Configuration) hides Save As.
        /// </summary>
        public void ConfigurationInTransactionsForGroupFiltering(FusilMenuItemData fmData, int mode, TransFeaturesData configData)
        {
            System.Windows.DependencyObject element = configData.tabControl;
            while (element != null && !(element is System.Windows.Controls.UserControl))
                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
            if (element == null)
                return;
            if (mode == (int)TransUIDesignModeEnum.Configuration)
                new ConfigurationHelper().ConfigurationInTransactions(fmData, (System.Windows.Controls.UserControl)element);
            else
                new ConfigurationHelper().ConfigurationInTransactions(fmData, (System.Windows.Controls.UserControl)element, mode);
        }

        /// <summary>
        /// Asks for the voucher to delete; transId is its transaction id, 0 when none was chosen or
        /// the user may not open it. The caller deletes.
        /// </summary>
        public NewDeleteTransactionWindow DeleteTransactionProcess(string date, FusilMenuItemData fmData, out long transId)
        {
            transId = 0;
            NewDeleteTransactionWindow win = new NewDeleteTransactionWindow(date, fmData);
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked)
                transId = VoucherTransIdGetting(win.VoucherSeries, win.VoucherNo, fmData.MenuItemId);
            return win;
        }

        /// <summary>
        /// A header Branch change reloads the Location combo with the branch's locations; a Branch
        /// or Location change reloads the StorageBin combo with the location's bins (emptied when
        /// none is chosen).
        /// </summary>
        public void HeaderBranchLocationStorageBinLoadingProcess(TalleTor.DataModel.TransColumnPropertiesData columnData, TransFeaturesData configData)
        {
            BranchLocationStorageBinLoading(columnData.ColumnName, FColumnNames.Branch.ToString(), FColumnNames.Location.ToString(), FColumnNames.StorageBin.ToString(), configData);
        }

        public void HeaderToBranchToLocationToStorageBinLoadingProcess(TalleTor.DataModel.TransColumnPropertiesData columnData, TransFeaturesData configData)
        {
            BranchLocationStorageBinLoading(columnData.ColumnName, FColumnNames.ToBranch.ToString(), FColumnNames.ToLocation.ToString(), FColumnNames.ToStorageBin.ToString(), configData);
        }

        private void BranchLocationStorageBinLoading(string changedCol, string branchCol, string locationCol, string binCol, TransFeaturesData configData)
        {
            OtherFunHelper ofh = new OtherFunHelper();
            TalleTor.DataModel.TransColumnPropertiesData[] cols = ofh.GetHeaderColumnsList(configData);
            if (changedCol.Equals(branchCol))
            {
                var branch = configData._headerData.GetCommonMstDataResultOfMember(branchCol);
                AssignComboItems(ofh.GetControlByColumnName(cols, locationCol), branch != null && branch.Id > 0
                    ? new GetMstListHelper().GetLocationsListToARequiredBranch(branch.Id) : null);
            }
            var location = configData._headerData.GetCommonMstDataResultOfMember(locationCol);
            AssignComboItems(ofh.GetControlByColumnName(cols, binCol), location != null && location.Id > 0
                ? new GetMstListHelper().GetStorageBinsListToARequiredLocation(location.Id) : null);
        }

        private static void AssignComboItems(object control, System.Collections.IEnumerable items)
        {
            System.Windows.Controls.ComboBox combo = control as System.Windows.Controls.ComboBox;
            if (combo != null)
                combo.ItemsSource = items;
        }

        /// <summary>
        /// The body rows, without the blank row the grid keeps at its end.
        /// </summary>
        public int GetRowsCountOfBody(TransBodyFeaturesData bfd)
        {
            int count = bfd.dgBody._bodyDataSource.Count();
            return bfd.DontRequiredDefaultRow == 1 ? count : count - 1;
        }

        public void UpdateSummaryData(TransBodyFeaturesData bfd)
        {
            bfd.dgBody.UpdateSummaryData(bfd);
        }

        /// <summary>
        /// tables with the header tables of the screen added, each once.
        /// </summary>
        public string[] GetHeaderTablesList(string[] tables, TransFeaturesData configData)
        {
            return AddTables(tables, configData.TransHeaderColsList.SelectMany(h => h.headerColsList));
        }

        public string[] GetBodyTables(string[] tables, TransBodyFeaturesData bfd)
        {
            return AddTables(tables, bfd.bodyColsList);
        }

        private string[] AddTables(string[] tables, IEnumerable<TalleTor.DataModel.TransColumnPropertiesData> cols)
        {
            return (tables ?? new string[0]).Concat(cols.Where(c => !string.IsNullOrEmpty(c.TableName)).Select(c => c.TableName)).Distinct().ToArray();
        }
    }
}
