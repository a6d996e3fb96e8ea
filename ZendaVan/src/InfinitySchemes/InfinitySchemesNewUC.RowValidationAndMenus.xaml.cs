using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace ZendaVan.InfinitySchemes
{
    /// <summary>
    /// The scheme screen's members that no other piece holds: row numbers, the checks of the bill,
    /// least-MRP, fixed-rate and combo rows, the normal scheme body shown for the scheme type, the
    /// branches and product of an edited or scanned scheme, and the row menus.
    /// </summary>
    public partial class InfinitySchemesNewUC : UserControl
    {
        private void dgNSQty_LoadingRow(object sender, DataGridRowEventArgs e) { e.Row.Header = (e.Row.GetIndex() + 1).ToString(); }
        private void dgNSDiscount_LoadingRow(object sender, DataGridRowEventArgs e) { e.Row.Header = (e.Row.GetIndex() + 1).ToString(); }
        private void dgNSQtyBase_LoadingRow(object sender, DataGridRowEventArgs e) { e.Row.Header = (e.Row.GetIndex() + 1).ToString(); }
        private void dgNSLMRPD_LoadingRow(object sender, DataGridRowEventArgs e) { e.Row.Header = (e.Row.GetIndex() + 1).ToString(); }
        private void dgNSFRD_LoadingRow(object sender, DataGridRowEventArgs e) { e.Row.Header = (e.Row.GetIndex() + 1).ToString(); }
        private void dgCSDiscount_LoadingRow(object sender, DataGridRowEventArgs e) { e.Row.Header = (e.Row.GetIndex() + 1).ToString(); }
        private void dgBSDiscount_LoadingRow(object sender, DataGridRowEventArgs e) { e.Row.Header = (e.Row.GetIndex() + 1).ToString(); }

        /// <summary>
        /// The rows before the trailing entry row all pass the check, and there is at least one,
        /// as ValidationForNSQty and the others of the first piece count them.
        /// </summary>
        private bool ValidateRowsBeforeEntryRow(IList<InfinitySchemesData> rows, Func<InfinitySchemesData, bool> isValid)
        {
            if (rows.Count < 2)
                return false;
            return rows.Take(rows.Count - 1).All(isValid);
        }

        private bool ValidationForBSDiscount()
        {
            return ValidateRowsBeforeEntryRow(_viewModel._billSchemesDataSource, item => item.FromValue > 0 && item.ToValue > 0 && item.DiscPercentage > 0);
        }

        private bool ValidationForNSLMRPD()
        {
            return ValidateRowsBeforeEntryRow(_viewModel._normalSchemesLMRPDataSource, item => item.Product != null && item.Product.Id > 0 &&
                item.Qty > 0 && (item.FreeQty > 0 || item.Discount > 0 || item.DiscPercentage > 0));
        }

        private bool ValidationForNSFRD()
        {
            return ValidateRowsBeforeEntryRow(_viewModel._normalSchemesFRDataSource, item => item.Product != null && item.Product.Id > 0 &&
                item.FromValue > 0 && item.ToValue > 0 && (item.FixedRate > 0 || item.Discount > 0 || item.DiscPercentage > 0));
        }

        /// <summary>
        /// A combo scheme names each product once.
        /// </summary>
        private bool ValidationForRepeatedProducts()
        {
            var rows = _viewModel._comboSchemesDataSource.Take(_viewModel._comboSchemesDataSource.Count - 1).ToList();
            if (rows.Select(x => x.Product.Id).Distinct().Count() < rows.Count)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Combo Schemes, The same product is repeated.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows the grid of the selected normal scheme type, with its entry row.
        /// </summary>
        private void ShowNormalSchemeBody(DataGrid grid, System.Collections.ObjectModel.ObservableCollection<InfinitySchemesData> rows)
        {
            foreach (DataGrid dg in new[] { dgNSQty, dgNSDiscount, dgNSQtyBase, dgNSLMRPD, dgNSFRD })
                dg.Visibility = dg == grid ? Visibility.Visible : Visibility.Collapsed;
            if (rows.Count == 0)
                rows.Add(new InfinitySchemesData(_viewModel));
        }

        private void GetNormalQtySchemeBody() { ShowNormalSchemeBody(dgNSQty, _viewModel._normalSchemesQtyDataSource); }
        private void GetNormalDiscountSchemeBody() { ShowNormalSchemeBody(dgNSDiscount, _viewModel._normalSchemesDiscountDataSource); }
        private void GetNormalQtyBaseSchemeBody() { ShowNormalSchemeBody(dgNSQtyBase, _viewModel._normalSchemesQtyBaseDataSource); }
        private void GetNormalLMRPDSchemeBody() { ShowNormalSchemeBody(dgNSLMRPD, _viewModel._normalSchemesLMRPDataSource); }
        private void GetNormalFRDSchemeBody() { ShowNormalSchemeBody(dgNSFRD, _viewModel._normalSchemesFRDataSource); }

        /// <summary>
        /// The BranchData rows of an edited scheme, as the scheme XML builders write them.
        /// </summary>
        private void ApplyingSelectedBranches(List<InfinitySchemesData> selectedBranchList, XElement schemeXEle)
        {
            foreach (XElement branch in schemeXEle.Descendants("BranchData"))
            {
                if (branch.Attribute("BranchId") != null)
                    selectedBranchList.Add(new InfinitySchemesData(_viewModel) { BranchId = Convert.ToInt64(branch.Attribute("BranchId").Value) });
            }
        }

        private List<XElement> GetXelementListByGivenString(string xmlString)
        {
            return new RalbeFen.Helpers.AccountBarcodeHelper().GetXelementListByGivenString(xmlString);
        }

        /// <summary>
        /// Puts the scanned barcode's product on the row (a combo row also takes its sales rate).
        /// </summary>
        private void AssignProductForAccounting(InfinitySchemesData data, XElement barcodeXEle, bool isComboScheme)
        {
            if (data == null || barcodeXEle == null || barcodeXEle.Attribute("ProductId") == null)
                return;
            data.Product = lh.GetMasterDataFromDataBaseUsingMstId(barcodeXEle.Attribute("ProductId").Value);
            data.IsBarcodeWise = 1;
            if (isComboScheme && barcodeXEle.Attribute("SalesRate") != null)
                data.SRate = Convert.ToDecimal(barcodeXEle.Attribute("SalesRate").Value);
        }

        private void NSQtyDeleteMenuItem_Click(object sender, RoutedEventArgs e) { DeleteNSQtyDataGridRowData(); }
        private void NSDiscountDeleteMenuItem_Click(object sender, RoutedEventArgs e) { DeleteNSDiscountDataGridRowData(); }
        private void NSQtyBaseDeleteMenuItem_Click(object sender, RoutedEventArgs e) { DeleteNSQtyBaseDiscountDataGridRowData(); }
        private void NSLMRPDDeleteMenuItem_Click(object sender, RoutedEventArgs e) { DeleteNSLMRPDDataGridRowData(); }
        private void NSFRDDeleteMenuItem_Click(object sender, RoutedEventArgs e) { DeleteNSFRDDataGridRowData(); }
        private void CSQtyDeleteMenuItem_Click(object sender, RoutedEventArgs e) { DeleteCSDiscountDataGridRowData(); }
        private void BSDiscountDeleteMenuItem_Click(object sender, RoutedEventArgs e) { DeleteBSDiscountDataGridRowData(); }
        private void NSLMRPDInsertMenuItem_Click(object sender, RoutedEventArgs e) { InsertNSLMRPDDataGridRowData(); }
        private void NSFRDInsertMenuItem_Click(object sender, RoutedEventArgs e) { InsertNSFRDDataGridRowData(); }
    }
}
