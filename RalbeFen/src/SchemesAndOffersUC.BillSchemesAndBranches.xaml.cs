/*
 * Loads saved scheme vouchers from database XML into the view model's scheme rows and branch
 * lists, runs the bill-scheme edit and update flow, and opens branch-selection dialogs. An edit
 * starts at the edit button, which asks for a voucher series and number. It then queries the
 * scheme procedure in select mode, fills the bill-scheme grid from the parsed reply, and keeps the
 * loaded XML in voucherEditXEle. Updating deletes that earlier voucher data, when present, before
 * inserting the rebuilt bill-scheme XML. Branch lists come either from nested XML elements or from
 * the rows ticked in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TalleTor.Helpers;
using TalleTor.Constants;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using GarlaRex;
using TalleTor.LandevelEnums;
using System.Xml.Linq;
using RalbeFen.Transactions;
using PrivoLia.SchemesAndOffers;
using RalbeFen.Masters;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SchemesAndOffersUC.xaml
    /// </summary>
    public partial class SchemesAndOffersUC : UserControl
    {
        /// <summary>
        /// Reads the nested voucher XML into the normal-scheme view model. Top-level children carry
        /// the transaction id and date range, and their children that have elements carry the
        /// branch choice, property type and SchemesData rows. Each row becomes a new
        /// SchemesAndOffersData and is added to the data source that matches the SchemeType already
        /// set on _normalSchemesData, so SchemeType must be assigned before this runs. Malformed
        /// numbers or dates make the Convert calls throw, and nothing here catches them.
        /// </summary>
        private void FillingValuesToNormalSchems(XElement editXEle)
        {
            foreach (XElement XEle1 in editXEle.Elements())
            {
                // Only attributes that are present overwrite state; with several top-level
                // children, the last one carrying a value wins.
                if (XEle1.Attribute("TransId") != null)
                    _transId = Convert.ToInt64(XEle1.Attribute("TransId").Value);
                if (XEle1.Attribute("FromDate") != null)
                    _viewModel._normalSchemesData.FromDate = Convert.ToDateTime(XEle1.Attribute("FromDate").Value);
                if (XEle1.Attribute("ToDate") != null)
                    _viewModel._normalSchemesData.ToDate = Convert.ToDateTime(XEle1.Attribute("ToDate").Value);
                foreach (XElement XEle in XEle1.Elements())
                {
                    // Children without nested elements are skipped entirely, so a scheme section
                    // needs at least one child element to be read.
                    if (XEle.HasElements)
                    {
                        if (XEle.Attribute("SelectAll") != null)
                        {
                            _viewModel._normalSchemesData.SelectAll = Convert.ToInt32(XEle.Attribute("SelectAll").Value);
                        }
                        // When SelectAll is absent, the value left from earlier loading decides; 0
                        // means an explicit branch list follows, and it is appended to
                        // selectedBranchList rather than replacing it.
                        if (_viewModel._normalSchemesData.SelectAll.Equals(0))
                        {
                            ApplyingSelectedBranches(_viewModel._normalSchemesData.selectedBranchList, XEle);
                        }
                        if (XEle.Attribute("SchemeProType") != null)
                        {
                            // The property type is taken only when exactly one entry in
                            // schemePropertyTypeList has the stored id; no match or duplicate ids
                            // leave the current value unchanged.
                            List<MstType> list = _viewModel.schemePropertyTypeList.Where(x => x.Id.Equals(Convert.ToInt32(XEle.Attribute("SchemeProType").Value))).ToList();
                            if (list != null && list.Count == 1)
                            {
                                _viewModel._normalSchemesData.SchemePropertyType = list[0];
                            }
                        }
                        else
                        {
                            // Without a stored property type, the entry with id 1 becomes the
                            // default, again only if exactly one such entry exists.
                            List<MstType> list = _viewModel.schemePropertyTypeList.Where(x => x.Id.Equals(1)).ToList();
                            if (list != null && list.Count == 1)
                            {
                                // The property passes through null before the default entry is
                                // assigned.
                                _viewModel._normalSchemesData.SchemePropertyType = null;
                                _viewModel._normalSchemesData.SchemePropertyType = list[0];
                            }
                        }
                        foreach (XElement xEle in XEle.Elements())
                        {
                            // Only elements named SchemesData become rows; other children of the
                            // section are ignored here.
                            if (xEle.Name.ToString() == "SchemesData")
                            {
                                SchemesAndOffersData SAOData = new SchemesAndOffersData(_viewModel);
                                if (xEle.Attribute("ProductId") != null)
                                    SAOData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ProductId").Value);
                                if (xEle.Attribute("Qty") != null)
                                    SAOData.Qty = Convert.ToDecimal(xEle.Attribute("Qty").Value);
                                if (xEle.Attribute("SRate") != null)
                                    SAOData.SRate = Convert.ToDecimal(xEle.Attribute("SRate").Value);
                                if (xEle.Attribute("IsBarcodeWise") != null)
                                    SAOData.IsBarcodeWise = Convert.ToInt32(xEle.Attribute("IsBarcodeWise").Value);
                                if (xEle.Attribute("SKUCode") != null)
                                    SAOData.SKUCode = xEle.Attribute("SKUCode").Value;
                                if (xEle.Attribute("EANCode") != null)
                                    SAOData.EANCode = xEle.Attribute("EANCode").Value;
                                if (xEle.Attribute("PLUCode") != null)
                                    SAOData.PLUCode = xEle.Attribute("PLUCode").Value;
                                if (xEle.HasElements)
                                {
                                    // Grandchildren are scanned, so ProductData elements sit one
                                    // level below a wrapper element inside SchemesData.
                                    foreach (XElement Xe in xEle.Elements().Elements())
                                    {
                                        if (Xe.Name.ToString() == "ProductData")
                                        {
                                            if (Xe.Attribute("ProductId") != null)
                                            {
                                                // Stored product ids are compared as long values
                                                // against the row's combo list, and only the first
                                                // match is flagged as selected.
                                                List<CommonMstData> list = SAOData.ComboCheckBoxProductList.Where(x => x.Id.Equals(Convert.ToInt64(Xe.Attribute("ProductId").Value))).ToList();
                                                if (list != null && list.Count > 0)
                                                {
                                                    SAOData.ComboCheckBoxProductList.Remove(list[0]);
                                                    list[0].Selected = true;
                                                    SAOData.ComboCheckBoxProductList.Add(list[0]);
                                                }
                                            }
                                        }
                                    }
                                }
                                // The scheme type decides both which attributes are read and which
                                // grid source receives the row. For example, under QtyWise a row
                                // with Qty 2 and FreeQty 1 lands in _normalSchemesQtyDataSource
                                // with its free-product fields. A type matching none of the five
                                // branches builds the row but adds it nowhere.
                                if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.QtyWise)))
                                {
                                    if (xEle.Attribute("IsSameProduct") != null)
                                        SAOData.IsSameProduct = Convert.ToInt32(xEle.Attribute("IsSameProduct").Value);
                                    if (xEle.Attribute("FreeProduct") != null)
                                        SAOData.FreeProduct = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("FreeProduct").Value);
                                    if (xEle.Attribute("FreeQty") != null)
                                        SAOData.FreeQty = Convert.ToDecimal(xEle.Attribute("FreeQty").Value);
                                    if (xEle.Attribute("IsFreeProductBarcodeWise") != null)
                                        SAOData.IsFreeProductBarcodeWise = Convert.ToInt32(xEle.Attribute("IsFreeProductBarcodeWise").Value);
                                    if (xEle.Attribute("FreeProductBarcode") != null)
                                        SAOData.FreeProductBarocde = xEle.Attribute("FreeProductBarcode").Value;
                                    _viewModel._normalSchemesQtyDataSource.Add(SAOData);
                                }
                                else if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.DiscountWise)))
                                {
                                    // Discount-wise rows read only the percentage and the flat
                                    // discount on top of the common product fields.
                                    if (xEle.Attribute("DiscPercentage") != null)
                                        SAOData.DiscPercentage = Convert.ToDecimal(xEle.Attribute("DiscPercentage").Value);
                                    if (xEle.Attribute("Discount") != null)
                                        SAOData.Discount = Convert.ToDecimal(xEle.Attribute("Discount").Value);
                                    _viewModel._normalSchemesDiscountDataSource.Add(SAOData);
                                }
                                else if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.QtyBaseWise)))
                                {
                                    // Quantity-base rows read the same two discount fields but go
                                    // to their own data source.
                                    if (xEle.Attribute("DiscPercentage") != null)
                                        SAOData.DiscPercentage = Convert.ToDecimal(xEle.Attribute("DiscPercentage").Value);
                                    if (xEle.Attribute("Discount") != null)
                                        SAOData.Discount = Convert.ToDecimal(xEle.Attribute("Discount").Value);
                                    _viewModel._normalSchemesQtyBaseDataSource.Add(SAOData);
                                }
                                else if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.LMRPWise)))
                                {
                                    // LMRP rows combine the free-product fields of the quantity
                                    // type with both discount fields.
                                    if (xEle.Attribute("IsSameProduct") != null)
                                        SAOData.IsSameProduct = Convert.ToInt32(xEle.Attribute("IsSameProduct").Value);
                                    if (xEle.Attribute("FreeProduct") != null)
                                        SAOData.FreeProduct = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("FreeProduct").Value);
                                    if (xEle.Attribute("FreeQty") != null)
                                        SAOData.FreeQty = Convert.ToDecimal(xEle.Attribute("FreeQty").Value);
                                    if (xEle.Attribute("DiscPercentage") != null)
                                        SAOData.DiscPercentage = Convert.ToDecimal(xEle.Attribute("DiscPercentage").Value);
                                    if (xEle.Attribute("Discount") != null)
                                        SAOData.Discount = Convert.ToDecimal(xEle.Attribute("Discount").Value);
                                    if (xEle.Attribute("IsFreeProductBarcodeWise") != null)
                                        SAOData.IsFreeProductBarcodeWise = Convert.ToInt32(xEle.Attribute("IsFreeProductBarcodeWise").Value);
                                    if (xEle.Attribute("FreeProductBarcode") != null)
                                        SAOData.FreeProductBarocde = xEle.Attribute("FreeProductBarcode").Value;
                                    _viewModel._normalSchemesLMRPDataSource.Add(SAOData);
                                }
                                else if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.FixedRateWise)))
                                {
                                    // Fixed-rate rows carry a from/to value range with a fixed
                                    // rate and may also hold both discounts.
                                    if (xEle.Attribute("FromValue") != null)
                                        SAOData.FromValue = Convert.ToDecimal(xEle.Attribute("FromValue").Value);
                                    if (xEle.Attribute("ToValue") != null)
                                        SAOData.ToValue = Convert.ToDecimal(xEle.Attribute("ToValue").Value);
                                    if (xEle.Attribute("FixedRate") != null)
                                        SAOData.FixedRate = Convert.ToDecimal(xEle.Attribute("FixedRate").Value);
                                    if (xEle.Attribute("DiscPercentage") != null)
                                        SAOData.DiscPercentage = Convert.ToDecimal(xEle.Attribute("DiscPercentage").Value);
                                    if (xEle.Attribute("Discount") != null)
                                        SAOData.Discount = Convert.ToDecimal(xEle.Attribute("Discount").Value);
                                    _viewModel._normalSchemesFRDataSource.Add(SAOData);
                                }
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// The isEdit flag keeps a second edit from starting while one is in progress, including
        /// re-entry through the dialog chain below; it is cleared once BSEditTransaction returns.
        /// </summary>
        private void btnBSEdit_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel.isEdit == false)
            {
                _viewModel.isEdit = true;
                BSEditTransaction();
                _viewModel.isEdit = false;
            }
        }
        private void btnBSUpdate_Click(object sender, RoutedEventArgs e)
        {
            UpdateForBillSchemes();
        }
        /// <summary>
        /// Saves the bill scheme. After validation, any voucher loaded for editing is first deleted
        /// with the delete transaction type, then the full bill-scheme XML is inserted, so an
        /// edited voucher is replaced rather than duplicated. The form is cleared and a message
        /// shown only when validation passed.
        /// </summary>
        private void UpdateForBillSchemes()
        {
            _menuItemId = Convert.ToInt32(MenuItemId.BillSchemes);
            bool value = false;
            if (ValidateBS())
            {
                // voucherEditXEle is set when an edit loads a voucher; while it is null, the
                // insert runs without a prior delete.
                if (voucherEditXEle != null)
                    dch.GetResultFromDataBase(SPName.USP_VOUCHERDATA_UPD_DEL.ToString(), voucherEditXEle, TransType.D.ToString());

                XElement finalkit = GetBSXelement();
                dch.GetResultFromDataBase(SPName.USP_SCHEME_DETAILS.ToString(), finalkit, TransType.I.ToString());
                value = true;
            }
            // value is true only when validation passed and both database calls returned without
            // throwing.
            if (value)
            {
                ClearProcess();
                msh.MessageBox(MessageType.Information, "Scheme updated successfully.");
            }
        }
        /// <summary>
        /// Asks for the voucher series and number in a modal dialog; Cancel ends the edit flow and
        /// OK passes the values on.
        /// </summary>
        public void BSEditTransaction()
        {
            NewEditTransactionWindow NDT = new NewEditTransactionWindow();
            NDT.txtVoucherSeries.Focus();
            NDT.cwin.ShowDialog();
            if (NDT.cwin.OKClicked)
            {
                BSSEditMechanism(NDT.VoucherSeries, NDT.VoucherNo);
            }
        }
        private void BSSEditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            // A non-positive number or an empty series reopens the dialog, so the user is prompted
            // again until the input is valid or Cancel is pressed.
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                // do edit mechanism
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;
                BSDoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
            }
            else
            {
                BSEditTransaction();
            }
        }
        /// <summary>
        /// Fetches a saved bill-wise voucher by series and number in select mode. On a non-empty
        /// reply it rebuilds the bill-scheme grid and branch list and keeps the reply for the later
        /// delete step in UpdateForBillSchemes. It returns the raw reply, or an empty string after
        /// an exception has been shown as an error message.
        /// </summary>
        private string BSDoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                // The request carries the bill-schemes menu id, the bill-wise scheme type, and the
                // entered series and number as VS and VN.
                XElement editedXML = new XElement("Voucher",
                                               new XElement("VoucherData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BillSchemes)),
                          new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.BillWise)),
                          new XAttribute("VS", voucherSeries_Edit),
                          new XAttribute("VN", voucherNo_Edit)
                           ));

                // The reply is XML text whose layout FillingValuesToBillSchems walks.
                string xEle = dch.GetResultFromDataBase(SPName.USP_SCHEME_DETAILS.ToString(), editedXML, TransType.S.ToString());
                // An empty reply is treated as an unknown voucher: the user is told, and the
                // number dialog opens again.
                if (!string.IsNullOrEmpty(xEle))
                {
                    // Both collections are cleared first because the fill below only appends to
                    // them.
                    _viewModel._billSchemesDataSource.Clear();
                    _viewModel._billSchemesData.selectedBSBranchList.Clear();
                    XElement editXEle = XElement.Parse(xEle);
                    FillingValuesToBillSchems(editXEle);
                    // An empty row is appended after the loaded rows, leaving a blank row at the
                    // end of the grid.
                    _viewModel._billSchemesDataSource.Add(new SchemesAndOffersData(_viewModel));

                    editedVoucherNo = voucherNo_Edit;
                    // The series is the text before the first space of the stored VoucherNo; for
                    // example "BS 15" yields "BS". A reply lacking VoucherData or VoucherNo throws
                    // here and lands in the catch.
                    string VoucherNoss = editXEle.Element("VoucherData").Attribute("VoucherNo").Value.ToString();
                    string[] voucherSeriess = VoucherNoss.Split(' ');
                    editedVoucherSeries = voucherSeriess[0];
                    //for edited xelement

                    if (editXEle != null)
                    {
                        // The edit envelope uses the _transId set during filling, so this must run
                        // after FillingValuesToBillSchems. The loaded XML is appended inside it
                        // for the delete call on update.
                        voucherEditXEle = new VoucherDataHelper().GetEditedVoucherDataXElement(Convert.ToInt32(MenuItemId.BillSchemes), editedVoucherSeries, editedVoucherNo, _transId);
                        voucherEditXEle.Add(editXEle);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No");
                    BSEditTransaction();
                }
                return xEle;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
                return string.Empty;
            }
        }
        /// <summary>
        /// Follows the same layout as the normal-scheme reader: transaction id and dates sit on
        /// top-level children, and the branch choice and SchemesData rows sit one level deeper.
        /// Every SchemesData row goes to _billSchemesDataSource whatever the scheme type, holding a
        /// bill value range and a discount percentage.
        /// </summary>
        private void FillingValuesToBillSchems(XElement editXEle)
        {
            foreach (XElement XEle1 in editXEle.Elements())
            {
                if (XEle1.Attribute("TransId") != null)
                    _transId = Convert.ToInt64(XEle1.Attribute("TransId").Value);
                if (XEle1.Attribute("FromDate") != null)
                    _viewModel._billSchemesData.FromDate = Convert.ToDateTime(XEle1.Attribute("FromDate").Value);
                if (XEle1.Attribute("ToDate") != null)
                    _viewModel._billSchemesData.ToDate = Convert.ToDateTime(XEle1.Attribute("ToDate").Value);
                foreach (XElement XEle in XEle1.Elements())
                {
                    if (XEle.HasElements)
                    {
                        if (XEle.Attribute("SelectAll") != null)
                        {
                            _viewModel._billSchemesData.SelectAll = Convert.ToInt32(XEle.Attribute("SelectAll").Value);
                        }
                        // With SelectAll 0, the chosen branches are appended to
                        // selectedBSBranchList, which the edit path clears beforehand.
                        if (_viewModel._billSchemesData.SelectAll.Equals(0))
                        {
                            ApplyingSelectedBranches(_viewModel._billSchemesData.selectedBSBranchList, XEle);
                        }
                        foreach (XElement xEle in XEle.Elements())
                        {
                            if (xEle.Name.ToString() == "SchemesData")
                            {

                                SchemesAndOffersData SAOData = new SchemesAndOffersData(_viewModel);
                                if (xEle.Attribute("FromValue") != null)
                                    SAOData.FromValue = Convert.ToDecimal(xEle.Attribute("FromValue").Value);
                                if (xEle.Attribute("ToValue") != null)
                                    SAOData.ToValue = Convert.ToDecimal(xEle.Attribute("ToValue").Value);
                                if (xEle.Attribute("DiscPercentage") != null)
                                    SAOData.DiscPercentage = Convert.ToDecimal(xEle.Attribute("DiscPercentage").Value);
                                if (xEle.Attribute("IsBillWiseProduct") != null)
                                    SAOData.IsBillWiseProduct = Convert.ToInt32(xEle.Attribute("IsBillWiseProduct").Value);
                                // Product lines are read only when IsBillWiseProduct is 1; for
                                // instance, a row with IsBillWiseProduct 1 and two child elements
                                // gains two BillSchemesData entries.
                                if (SAOData.IsBillWiseProduct.Equals(1))
                                {
                                    if (xEle.HasElements)
                                    {
                                        // Unlike ProductData in the normal reader, these product
                                        // lines are direct children of SchemesData, and every
                                        // child is read whatever its name.
                                        foreach (XElement Xe in xEle.Elements())
                                        {
                                            BillSchemesData billSchemsData = new BillSchemesData();
                                            if (Xe.Attribute("ProductId") != null)
                                                billSchemsData.Product = lh.GetMasterDataFromDataBaseUsingMstId(Xe.Attribute("ProductId").Value);
                                            if (Xe.Attribute("Qty") != null)
                                                billSchemsData.Qty = Convert.ToDecimal(Xe.Attribute("Qty").Value);
                                            SAOData.BillSchemesList.Add(billSchemsData);
                                        }
                                    }
                                }
                                _viewModel._billSchemesDataSource.Add(SAOData);
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one selected branch row to List for each grandchild element of xEle, whatever
        /// its name. The branch name is looked up by BranchId in the user's branch list; a missing
        /// BranchId attribute leaves the row's default id.
        /// </summary>
        private void ApplyingSelectedBranches(List<SchemesAndOffersData> List, XElement xEle)
        {
            foreach (XElement chooseddata in xEle.Elements().Elements())
            {
                SchemesAndOffersData sch = new SchemesAndOffersData(_viewModel);
                if (chooseddata.Attribute("BranchId") != null)
                    sch.BranchId = Convert.ToInt64(chooseddata.Attribute("BranchId").Value);
                sch.Branch = lh.GetCommonMstDataByGivenList(sch.BranchId, _viewModel._userBranchesList).Name;
                sch.Select = true;
                List.Add(sch);
            }
        }
        /// <summary>
        /// Shows the branch dialog for windowList and, on OK, replaces the list's contents in place
        /// with the ticked rows, so any holder of the same list instance sees the new selection.
        /// </summary>
        private void GetBranchesWindow(List<SchemesAndOffersData> windowList)
        {
            // The window receives a copy of the list, so the list the caller passed in is
            // changed only when OK is pressed.
            SchAndIncenBranchesWin branchWindow = new SchAndIncenBranchesWin(windowList.ToList());
            GarlaRex.ControlFactory.CustomWindow customBranchWindow = new GarlaRex.ControlFactory.CustomWindow(branchWindow, "Ok", "Cancel", "Applicable Branches");
            customBranchWindow.Height = 350;
            customBranchWindow.Width = 250;
            customBranchWindow.ShowDialog();
            if (customBranchWindow.OKClicked)
            {
                List<SchemesAndOffersData> selected = branchWindow._schemesandoffersbranchDataSource.Where(x => x.Select.Equals(true)).ToList();
                windowList.Clear();
                windowList.AddRange(selected);
            }
        }
        /// <summary>
        /// Unlike GetBranchesWindow, these handlers assign a new list to the view model property on
        /// OK instead of refilling the existing one, so other references to the old list keep the
        /// previous selection.
        /// </summary>
        private void btnBranches_Click(object sender, RoutedEventArgs e)
        {
            SchAndIncenBranchesWin branchWindow = new SchAndIncenBranchesWin(_viewModel._normalSchemesData.selectedBranchList.ToList());
            GarlaRex.ControlFactory.CustomWindow customBranchWindow = new GarlaRex.ControlFactory.CustomWindow(branchWindow, "Ok", "Cancel", "Applicable Branches");
            customBranchWindow.Height = 350;
            customBranchWindow.Width = 250;
            customBranchWindow.ShowDialog();
            if (customBranchWindow.OKClicked)
            {
                _viewModel._normalSchemesData.selectedBranchList = branchWindow._schemesandoffersbranchDataSource.Where(x => x.Select.Equals(true)).ToList();
            }
        }
        /// <summary>
        /// Runs the same dialog flow for combo-scheme branches, storing the ticked rows in
        /// selectedCSBranchList.
        /// </summary>
        private void btnCSBranches_Click(object sender, RoutedEventArgs e)
        {
            SchAndIncenBranchesWin branchWindow = new SchAndIncenBranchesWin(_viewModel._comboSchemesData.selectedCSBranchList.ToList());
            GarlaRex.ControlFactory.CustomWindow customBranchWindow = new GarlaRex.ControlFactory.CustomWindow(branchWindow, "Ok", "Cancel", "Applicable Branches");
            customBranchWindow.Height = 350;
            customBranchWindow.Width = 250;
            customBranchWindow.ShowDialog();
            if (customBranchWindow.OKClicked)
            {
                _viewModel._comboSchemesData.selectedCSBranchList = branchWindow._schemesandoffersbranchDataSource.Where(x => x.Select.Equals(true)).ToList();
            }
        }
        /// <summary>
        /// Runs the same dialog flow for bill-scheme branches; the list stored here is the one
        /// BSDoEditMechanism clears before loading a voucher.
        /// </summary>
        private void btnBSBranches_Click(object sender, RoutedEventArgs e)
        {
            SchAndIncenBranchesWin branchWindow = new SchAndIncenBranchesWin(_viewModel._billSchemesData.selectedBSBranchList.ToList());
            GarlaRex.ControlFactory.CustomWindow customBranchWindow = new GarlaRex.ControlFactory.CustomWindow(branchWindow, "Ok", "Cancel", "Applicable Branches");
            customBranchWindow.Height = 350;
            customBranchWindow.Width = 250;
            customBranchWindow.ShowDialog();
            if (customBranchWindow.OKClicked)
            {
                _viewModel._billSchemesData.selectedBSBranchList = branchWindow._schemesandoffersbranchDataSource.Where(x => x.Select.Equals(true)).ToList();
            }
        }
    }
}
