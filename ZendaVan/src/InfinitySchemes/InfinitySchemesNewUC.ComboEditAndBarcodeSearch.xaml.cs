/*
 * Builds the XML payloads that save billwise and normal (LMRP and FR) schemes, loads a saved combo
 * scheme back into the view model for editing and saves it again, and resolves a typed barcode
 * into the last grid row of the active scheme tab. Each builder first writes SelectAll back onto
 * the shared view-model data from whether any branches are picked. It then emits a Schemes root
 * with dates formatted MM-dd-yyyy, an optional Branch list and one SchemesData element per grid
 * row except the last. Editing runs as a chain: the edit button opens a voucher dialog, the
 * voucher is fetched through dch, its rows refill the combo grid, and a log element is kept in
 * voucherEditXEle so UpdateForComboSchemes can log the edit before inserting the rebuilt combo
 * scheme. Barcode lookup queries stock, rates and attributes by barcode, lets the user pick when
 * several rows match, and hands the chosen row to AssignProductForAccounting.
 */
using GarlaRex;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using ZendaVan.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;

namespace ZendaVan.InfinitySchemes
{
    /// <summary>
    /// Interaction logic for InfinitySchemesNewUC.xaml
    /// </summary>
    public partial class InfinitySchemesNewUC : UserControl
    {
        #region Billwise Schemes

        /// <summary>
        /// Builds the billwise sales scheme payload from _billSchemesData and
        /// _billSchemesDataSource. SelectAll is recomputed and stored on every call. It is 0 when
        /// at least one branch is picked, which adds a Branch element with one BranchData per
        /// branch. It is 1 when the list is null or empty, and then no Branch element is written.
        /// </summary>
        private XElement GetBSXelement()
        {
            if (_viewModel._billSchemesData.selectedBSBranchList != null && _viewModel._billSchemesData.selectedBSBranchList.Count > 0)
            {
                _viewModel._billSchemesData.SelectAll = 0;
            }
            else
            {
                _viewModel._billSchemesData.SelectAll = 1;
            }
            // The root and every row carry MenuItemId and TransId from the control's fields, so
            // those must be set before this runs; SchemeType is the numeric value of the enum.
            XElement ele1 = new XElement("Schemes",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("FromDate", _viewModel._billSchemesData.FromDate.ToString("MM-dd-yyyy")),
                new XAttribute("ToDate", _viewModel._billSchemesData.ToDate.ToString("MM-dd-yyyy")),
                new XAttribute("SelectAll", _viewModel._billSchemesData.SelectAll),
                new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.BillwiseSales_Offer)));
            if (_viewModel._billSchemesData.SelectAll.Equals(0))
            {
                if (_viewModel._billSchemesData.selectedBSBranchList != null && _viewModel._billSchemesData.selectedBSBranchList.Count > 0)
                {
                    XElement ele2 = new XElement("Branch");
                    foreach (InfinitySchemesData branch in _viewModel._billSchemesData.selectedBSBranchList)
                    {
                        XElement ele3 = new XElement("BranchData",
                            new XAttribute("BranchId", branch.BranchId));

                        ele2.Add(ele3);
                    }
                    ele1.Add(ele2);
                }
            }
            // i is incremented before the test, so for a source of 4 rows only rows 1 to 3 are
            // emitted (RNo 1, 2, 3) and the last row is never written; an empty or one-row source
            // yields no SchemesData at all.
            int i = 0;
            foreach (InfinitySchemesData data in _viewModel._billSchemesDataSource)
            {
                i++;
                if (_viewModel._billSchemesDataSource.Count > i)
                {
                    XElement ele7 = new XElement("SchemesData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", i),
                        new XAttribute("FromValue", data.FromValue),
                        new XAttribute("ToValue", data.ToValue),
                        new XAttribute("DiscPercentage", data.DiscPercentage),
                        new XAttribute("IsBillWiseProduct", data.IsBillWiseProduct));

                    ele1.Add(ele7);
                }
            }

            return ele1;
        }
        #endregion

        #region Normal Scheme

        /// <summary>
        /// Builds the normal-scheme LMRP payload. It shares _normalSchemesData (dates, branches,
        /// property type) with GetNSFRXelement, and SelectAll is rewritten on it the same way as in
        /// GetBSXelement. Only the row source, the row attributes and the SchemeType differ.
        /// </summary>
        private XElement GetNSLMRPXelement()
        {
            if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
            {
                _viewModel._normalSchemesData.SelectAll = 0;
            }
            else
            {
                _viewModel._normalSchemesData.SelectAll = 1;
            }
            // SchemePropertyType is dereferenced directly, so it must be set before this runs or a
            // NullReferenceException is thrown.
            XElement ele1 = new XElement("Schemes",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("FromDate", _viewModel._normalSchemesData.FromDate.ToString("MM-dd-yyyy")),
                new XAttribute("ToDate", _viewModel._normalSchemesData.ToDate.ToString("MM-dd-yyyy")),
                new XAttribute("SelectAll", _viewModel._normalSchemesData.SelectAll),
                new XAttribute("SchemeProType", _viewModel._normalSchemesData.SchemePropertyType.Id),
                new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.NormalSchemes_LMRP)));
            if (_viewModel._normalSchemesData.SelectAll.Equals(0))
            {
                if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
                {
                    XElement ele2 = new XElement("Branch");
                    foreach (InfinitySchemesData branch in _viewModel._normalSchemesData.selectedBranchList)
                    {
                        XElement ele3 = new XElement("BranchData",
                            new XAttribute("BranchId", branch.BranchId));

                        ele2.Add(ele3);
                    }
                    ele1.Add(ele2);
                }
            }
            int i = 0;
            // Same count rule as the billwise rows: the final row of _normalSchemesLMRPDataSource
            // is left out and RNo runs from 1.
            foreach (InfinitySchemesData data in _viewModel._normalSchemesLMRPDataSource)
            {
                i++;
                if (_viewModel._normalSchemesLMRPDataSource.Count > i)
                {
                    // data.Product is dereferenced for its Id, so every emitted row needs a
                    // product assigned.
                    XElement ele7 = new XElement("SchemesData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", i),
                        new XAttribute("ProductId", data.Product.Id),
                        new XAttribute("Qty", data.Qty),
                        new XAttribute("SRate", data.SRate),
                        new XAttribute("FreeQty", data.FreeQty),
                        new XAttribute("DiscPercentage", data.DiscPercentage),
                        new XAttribute("Discount", data.Discount),
                        new XAttribute("IsBarcodeWise", data.IsBarcodeWise),
                        new XAttribute("SKUCode", data.SKUCode),
                        new XAttribute("EANCode", data.EANCode),
                        new XAttribute("PLUCode", data.PLUCode));

                    // Only combo products with Selected set are written, nested as
                    // Product/ProductData under this row; a row with none selected gets no Product
                    // element. Where is called on ComboCheckBoxProductList directly, so a null
                    // list throws.
                    var selectedComboProducts = data.ComboCheckBoxProductList.Where(x => x.Selected).ToList();
                    if (selectedComboProducts != null && selectedComboProducts.Count > 0)
                    {
                        XElement ele8 = new XElement("Product");
                        foreach (var pdt in selectedComboProducts)
                        {
                            XElement ele9 = new XElement("ProductData",
                            new XAttribute("ProductId", pdt.Id));

                            ele8.Add(ele9);
                        }
                        ele7.Add(ele8);
                    }

                    ele1.Add(ele7);
                }
            }
            return ele1;
        }
        /// <summary>
        /// Builds the normal-scheme FR payload with the same flow as GetNSLMRPXelement. It reads
        /// _normalSchemesFRDataSource and writes FromValue, ToValue and FixedRate in place of Qty
        /// and FreeQty, and it tags the root with NormalSchemes_FR.
        /// </summary>
        private XElement GetNSFRXelement()
        {
            if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
            {
                _viewModel._normalSchemesData.SelectAll = 0;
            }
            else
            {
                _viewModel._normalSchemesData.SelectAll = 1;
            }
            XElement ele1 = new XElement("Schemes",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("FromDate", _viewModel._normalSchemesData.FromDate.ToString("MM-dd-yyyy")),
                new XAttribute("ToDate", _viewModel._normalSchemesData.ToDate.ToString("MM-dd-yyyy")),
                new XAttribute("SelectAll", _viewModel._normalSchemesData.SelectAll),
                new XAttribute("SchemeProType", _viewModel._normalSchemesData.SchemePropertyType.Id),
                new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.NormalSchemes_FR)));
            if (_viewModel._normalSchemesData.SelectAll.Equals(0))
            {
                if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
                {
                    XElement ele2 = new XElement("Branch");
                    foreach (InfinitySchemesData branch in _viewModel._normalSchemesData.selectedBranchList)
                    {
                        XElement ele3 = new XElement("BranchData",
                            new XAttribute("BranchId", branch.BranchId));

                        ele2.Add(ele3);
                    }
                    ele1.Add(ele2);
                }
            }
            int i = 0;
            // The final row of _normalSchemesFRDataSource is skipped here too, and Product must be
            // set on every other row.
            foreach (InfinitySchemesData data in _viewModel._normalSchemesFRDataSource)
            {
                i++;
                if (_viewModel._normalSchemesFRDataSource.Count > i)
                {
                    XElement ele7 = new XElement("SchemesData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", i),
                        new XAttribute("ProductId", data.Product.Id),
                        new XAttribute("SRate", data.SRate),
                        new XAttribute("FromValue", data.FromValue),
                        new XAttribute("ToValue", data.ToValue),
                        new XAttribute("FixedRate", data.FixedRate),
                        new XAttribute("DiscPercentage", data.DiscPercentage),
                        new XAttribute("Discount", data.Discount),
                        new XAttribute("IsBarcodeWise", data.IsBarcodeWise),
                        new XAttribute("SKUCode", data.SKUCode),
                        new XAttribute("EANCode", data.EANCode),
                        new XAttribute("PLUCode", data.PLUCode));

                    var selectedComboProducts = data.ComboCheckBoxProductList.Where(x => x.Selected).ToList();
                    if (selectedComboProducts != null && selectedComboProducts.Count > 0)
                    {
                        XElement ele8 = new XElement("Product");
                        foreach (var pdt in selectedComboProducts)
                        {
                            XElement ele9 = new XElement("ProductData",
                            new XAttribute("ProductId", pdt.Id));

                            ele8.Add(ele9);
                        }
                        ele7.Add(ele8);
                    }

                    ele1.Add(ele7);
                }
            }
            return ele1;
        }
        #endregion

        #region Events

        private void btnNCView_Click(object sender, RoutedEventArgs e)
        {
           
        }

        private void btnCSView_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void btnBSView_Click(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// isEdit is raised around the dialog chain, so a second click while an edit is open does
        /// nothing; it is lowered only after CSEditTransaction and any retries it starts have
        /// returned.
        /// </summary>
        private void btnCSEdit_Click(object sender, RoutedEventArgs e)
        {
            if (!_viewModel.isEdit)
            {
                _viewModel.isEdit = true;
                CSEditTransaction();
                _viewModel.isEdit = false;
            }
        }

        /// <summary>
        /// Shows the voucher dialog modally; only when OK is clicked are the entered series and
        /// number passed on, so cancelling ends the chain with nothing loaded.
        /// </summary>
        public void CSEditTransaction()
        {
            NewEditTransactionWindow ob = new NewEditTransactionWindow();
            ob.txtVoucherSeries.Focus();
            ob.cwin.ShowDialog();
            if (ob.cwin.OKClicked)
            {
                CSEditMechanism(ob.VoucherSeries, ob.VoucherNo);
            }
        }
        /// <summary>
        /// A number of 0 or less, or an empty series, reopens the dialog instead of failing, so the
        /// user is asked again until a valid pair is entered or the dialog is cancelled.
        /// </summary>
        private void CSEditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;

                CSDoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
            }
            else
            {
                CSEditTransaction();
            }
        }

        /// <summary>
        /// Fetches the saved combo scheme for the voucher and replaces the combo grid and branch
        /// list with it. An empty reply shows a message and reopens the dialog. Any exception is
        /// shown and yields an empty string; otherwise the raw reply string is returned.
        /// </summary>
        private string CSDoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                // The request is a Voucher/VoucherData element keyed by the combo menu item, the
                // combo scheme type, the series (VS) and the number (VN).
                XElement categoryDataForEdit = new XElement("Voucher",
                new XElement("VoucherData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.COMBO_SCHEMES)),
                new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.ComboSchemes)), new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit)));

                string combineEditedString = dch.GetResultFromDataBase(SPName.INFINITY_SCHEMES.ToString(), categoryDataForEdit,
                    TransType.INFINITYSCHEMES_EDIT.ToString());

                if (!string.IsNullOrEmpty(combineEditedString))
                {
                    // Both lists are cleared before parsing so the loaded rows replace, rather
                    // than join, what was on screen.
                    _viewModel._comboSchemesDataSource.Clear();
                    _viewModel._comboSchemesData.selectedCSBranchList.Clear();
                    XElement combinedEditedXEle = XElement.Parse(combineEditedString);
                    FillingValuesToComboSchems(combinedEditedXEle);
                    // A blank row is appended after the loaded rows, leaving the grid ending in
                    // the kind of trailing row the builders above leave out.
                    _viewModel._comboSchemesDataSource.Add(new InfinitySchemesData(_viewModel));
                    editedVoucherNo = voucherNo_Edit;
                    // The text before the first space of the reply's VoucherNo attribute is taken
                    // as the series; for a value such as "CS 12" the series becomes "CS". The
                    // number itself comes from the dialog, not from the reply.
                    string res = combinedEditedXEle.Element("VoucherData").Attribute("VoucherNo").Value.ToString();

                    string[] result = res.Split(' ');
                    editedVoucherSeries = result[0];
                    if (combinedEditedXEle != null)
                    {
                        // voucherEditXEle holds the voucher data plus the whole fetched reply;
                        // UpdateForComboSchemes sends it to the transaction log before reinserting
                        // the scheme.
                        VoucherDataHelper vdh = new VoucherDataHelper();
                        voucherEditXEle = vdh.GetEditedVoucherDataXElement(Convert.ToInt32(MenuItemId.COMBO_SCHEMES), editedVoucherSeries, editedVoucherNo, _transId);
                        voucherEditXEle.Add(combinedEditedXEle);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No");
                    CSEditTransaction();
                }

                return combineEditedString;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Walks the reply three levels deep. Each top-level child may set _transId and the combo
        /// dates. Each of its children that has children supplies SelectAll and, when that is 0,
        /// the selected branches through ApplyingSelectedBranches. The grandchildren named
        /// SchemesData each become one grid row, and attributes that are absent leave that row's
        /// defaults in place.
        /// </summary>
        private void FillingValuesToComboSchems(XElement editXEle)
        {
            foreach (XElement ele0 in editXEle.Elements())
            {
                if (ele0.Attribute("TransId") != null)
                    _transId = Convert.ToInt64(ele0.Attribute("TransId").Value);
                if (ele0.Attribute("FromDate") != null)
                    _viewModel._comboSchemesData.FromDate = Convert.ToDateTime(ele0.Attribute("FromDate").Value);
                if (ele0.Attribute("ToDate") != null)
                    _viewModel._comboSchemesData.ToDate = Convert.ToDateTime(ele0.Attribute("ToDate").Value);

                foreach (XElement ele1 in ele0.Elements())
                {
                    if (ele1.HasElements)
                    {
                        if (ele1.Attribute("SelectAll") != null)
                        {
                            _viewModel._comboSchemesData.SelectAll = Convert.ToInt32(ele1.Attribute("SelectAll").Value);
                        }
                        // When the SelectAll attribute is missing, the value left from earlier
                        // decides whether branches are applied.
                        if (_viewModel._comboSchemesData.SelectAll.Equals(0))
                        {
                            ApplyingSelectedBranches(_viewModel._comboSchemesData.selectedCSBranchList, ele1);
                        }
                        foreach (XElement ele2 in ele1.Elements())
                        {
                            if (ele2.Name.ToString() == "SchemesData")
                            {
                                InfinitySchemesData schemesDetail = new InfinitySchemesData(_viewModel);
                                if (ele2.Attribute("ProductId") != null)
                                    schemesDetail.Product = lh.GetMasterDataFromDataBaseUsingMstId(ele2.Attribute("ProductId").Value);
                                if (ele2.Attribute("Qty") != null)
                                    schemesDetail.Qty = Convert.ToDecimal(ele2.Attribute("Qty").Value);
                                if (ele2.Attribute("SRate") != null)
                                    schemesDetail.SRate = Convert.ToDecimal(ele2.Attribute("SRate").Value);
                                if (ele2.Attribute("DiscRate") != null)
                                    schemesDetail.DiscRate = Convert.ToDecimal(ele2.Attribute("DiscRate").Value);
                                if (ele2.Attribute("Discount") != null)
                                    schemesDetail.Discount = Convert.ToDecimal(ele2.Attribute("Discount").Value);
                                if (ele2.Attribute("IsBarcodeWise") != null)
                                    schemesDetail.IsBarcodeWise = Convert.ToInt32(ele2.Attribute("IsBarcodeWise").Value);
                                if (ele2.Attribute("SKUCode") != null)
                                    schemesDetail.SKUCode = ele2.Attribute("SKUCode").Value;
                                if (ele2.Attribute("EANCode") != null)
                                    schemesDetail.EANCode = ele2.Attribute("EANCode").Value;
                                if (ele2.Attribute("PLUCode") != null)
                                    schemesDetail.PLUCode = ele2.Attribute("PLUCode").Value;
                                _viewModel._comboSchemesDataSource.Add(schemesDetail);
                            }
                        }
                    }
                }
            }
        }
        private void btnCSUpdate_Click(object sender, RoutedEventArgs e)
        {
            UpdateForComboSchemes();
            
        }

        /// <summary>
        /// _menuItemId is set to the combo menu item first because the payload builders read that
        /// field. When ValidateCS fails nothing is sent and no message appears. If an edit was
        /// loaded, the log entry is written before the insert. tran_Status only records that both
        /// calls were made, because their results are not read.
        /// </summary>
        private void UpdateForComboSchemes()
        {
            _menuItemId = Convert.ToInt32(MenuItemId.COMBO_SCHEMES);
            bool tran_Status = false;
            if (ValidateCS())
            {
                if (voucherEditXEle != null)
                    dch.GetResultFromDataBase(SPName.TRANS_LOG_MASTER.ToString(), voucherEditXEle, TransType.INFINITY_SCHEMES_EDIT_UPDATE.ToString());
                XElement comboScmesXEle = GetCSXelement();
                dch.GetResultFromDataBase(SPName.INFINITY_SCHEMES.ToString(), comboScmesXEle, TransType.COMBO_SCHEMES_INSERT.ToString());
                tran_Status = true;
            }
            if (tran_Status)
            {

                ClearProcess();
                msh.MessageBox(MessageType.Information, "Scheme updated successfully.");
            }
        }


        /// <summary>
        /// Only Enter is handled. Lookup runs when IsNormalSchemesTab returns true; otherwise a
        /// message asks for a proper property type. On every path the barcode field is emptied
        /// afterwards, and on the message paths focus goes back to the barcode box.
        /// </summary>
        private void txtBarcode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (IsNormalSchemesTab())
                {
                    if (!string.IsNullOrEmpty(_viewModel._headerData.Barcode))
                    {
                        GetProductByBarcode(_viewModel._headerData.Barcode);
                        _viewModel._headerData.Barcode = string.Empty;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Barcode should not be empty.");
                        _viewModel._headerData.Barcode = string.Empty;
                        txtBarcode.Focus();
                        return;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Proper Scheme Property Type.");
                    _viewModel._headerData.Barcode = string.Empty;
                    txtBarcode.Focus();
                    return;
                }
            }
        }

        /// <summary>
        /// Returns false only when the normal tab is selected and its property type is barcode
        /// level or label level. Any other tab, or a null property type, gives true; for example,
        /// with the combo tab selected it returns true whatever the property type.
        /// </summary>
        private bool IsNormalSchemesTab()
        {
            if (normalSchemesTabItem.IsSelected)
            {
                if (_viewModel._normalSchemesData.SchemePropertyType != null &&
                    (_viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.BarcodeLevelPropertyType)) ||
                    _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LabelLevelPropertyType))))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Looks the barcode up in the barcode master and returns the matching rows as RMAData
        /// elements under an RMA root. An empty reply, or a root with no child rows, shows "Barcode
        /// does not exists." and changes nothing.
        /// </summary>
        private void GetProductByBarcode(string barcode)
        {
            XElement barcodeInfo = new XElement
                            ("BarcodeData",
                            new XAttribute("Barcode", _viewModel._headerData.Barcode));

            string voucherDataXString = string.Empty;
            // Single quotes are doubled so the barcode stays inside the quoted literal of the
            // query text; a null barcode becomes an empty string.
            string safeBarcode = barcode == null ? string.Empty : barcode.Replace("'", "''");
            // The inner join to FCurrentStock means a barcode with no stock row is not found at
            // all, while the left joins let missing rate and attribute columns fall back to the
            // ISNULL defaults of 0 or empty text.
            string spQry = @" Select ISNULL(a.Barcode,'') as Barcode,ISNULL(a.ProductId,0) as ProductId,ISNULL(d.ColourId,0) as ColourId,  
            ISNULL(d.SizeId,0) as SizeId,ISNULL(d.BrandId,0) as BrandId,ISNULL(d.CategoryId,0) as CategoryId,ISNULL(d.SubCategoryId,0) as SubCategoryId,
            ISNULL(d.PartNo,'') as PartNo2,ISNULL(a.BarcodeId,0)as BarcodeId,ISNULL(b.Qty,0) as Qty, ISNULL(c.RSP,0) as SalesRate,ISNULL(c.MRP,0) as MRP
            from dbo.FBarcodeMst a join dbo.FCurrentStock b on a.BarcodeId=b.BarcodeId 
            left join dbo.FBRates c on a.BarcodeId = c.BarcodeId left join dbo.FBAttributes d on a.BarcodeId = d.BarcodeId 
            where a.Barcode = '" + safeBarcode + "' FOR XML RAW('RMAData'),ROOT('RMA')";

            GetDataBaseResultHelper dh = new GetDataBaseResultHelper();
            voucherDataXString = dh.GetResultFromDB(spQry);

            if (!string.IsNullOrEmpty(voucherDataXString))
            {
                XElement output = XElement.Parse(voucherDataXString);
                if (output != null && output.HasElements)
                {
                    // The reply is split into one element per matching row. A single row is used
                    // directly. Several rows go to DuplicateBarcodePopUpUC, and the picked element
                    // is used only when OKClicked is true; otherwise finalResultXele stays null.
                    List<XElement> vouDataXElementListAfterChecking = GetXelementListByGivenString(voucherDataXString);
                    XElement finalResultXele = null;
                    if (vouDataXElementListAfterChecking != null && vouDataXElementListAfterChecking.Count > 0)
                    {
                        if (vouDataXElementListAfterChecking.Count == 1)
                        {

                            finalResultXele = vouDataXElementListAfterChecking[0];
                        }
                        else
                        {
                            DuplicateBarcodePopUpUC dbp = new DuplicateBarcodePopUpUC(vouDataXElementListAfterChecking, Convert.ToInt32(MenuItemId.NEW_INFINITY_SCHEMES));
                            if (dbp.cwin.OKClicked)
                            {
                                finalResultXele = dbp.xEle;
                            }
                        }
                        // In the normal tab only the last row of the data source for the current
                        // scheme type receives the product. That source must hold at least one row
                        // or indexing Count - 1 throws, and each branch then sets that row's Qty
                        // to 1.
                        if (normalSchemesTabItem.IsSelected)
                        {
                            
                            // For the Qty scheme type, once the product is set,
                            // InfinityFreeProductWin is shown so that a free product can be
                            // attached to the same last row.
                            if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.NormalSchemes_Qty)))
                            {
                                InfinitySchemesData data = _viewModel._normalSchemesQtyDataSource[_viewModel._normalSchemesQtyDataSource.Count - 1];
                                    if (normalSchemesTabItem.IsSelected)
                                    {
                                        AssignProductForAccounting(data, finalResultXele, false);
                                    }
                                    data.Qty = 1;
                                    if (data.Product != null && data.Product.Id > 0)
                                    {
                                        InfinityFreeProductWin win = new InfinityFreeProductWin();
                                        win.win.Width = 650;
                                        win.win.Height = 100;
                                        win.win.ShowDialog();
                                        // The free product is taken from _productData first. Only
                                        // if that has no product with a positive Id is win.data
                                        // used, which also copies its barcode and marks the free
                                        // item as barcode-wise. In both cases FreeQty is 1.
                                        if (win._isAddClick || win.win.OKClicked)
                                        {
                                            // The last row is read again after the dialog closes,
                                            // and the free product is written to that row.
                                            InfinitySchemesData freeData = _viewModel._normalSchemesQtyDataSource[_viewModel._normalSchemesQtyDataSource.Count - 1];
                                            if (win._productData.Product != null && win._productData.Product.Id > 0)
                                            {
                                                freeData.FreeProduct = win._productData.Product;
                                                freeData.FreeQty = 1;
                                            }
                                            else if (win.data != null && win.data.Product != null && win.data.Product.Id > 0)
                                            {
                                                freeData.FreeProduct = win.data.Product;
                                                freeData.FreeProductBarocde = win.data.FreeProductBarocde;
                                                freeData.IsFreeProductBarcodeWise = 1;
                                                freeData.FreeQty = 1;
                                            }
                                        }
                                    }

                            }
                            else if ((_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.NormalSchemes_Discount))))
                            {
                               
                                InfinitySchemesData data = _viewModel._normalSchemesDiscountDataSource[_viewModel._normalSchemesDiscountDataSource.Count - 1];
                                    if (normalSchemesTabItem.IsSelected)
                                    {
                                        AssignProductForAccounting(data, finalResultXele, false);
                                    }
                                    data.Qty = 1;
                            }
                            else if ((_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.NormalSchemes_QtyBase))))
                            {
                                InfinitySchemesData data = _viewModel._normalSchemesQtyBaseDataSource[_viewModel._normalSchemesQtyBaseDataSource.Count - 1];
                                    if (normalSchemesTabItem.IsSelected)
                                    {
                                        AssignProductForAccounting(data, finalResultXele, false);
                                    }
                                    data.Qty = 1;
                            }
                            else if ((_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.NormalSchemes_LMRP))))
                            {
                                InfinitySchemesData data = _viewModel._normalSchemesLMRPDataSource[_viewModel._normalSchemesLMRPDataSource.Count - 1];
                                    if (normalSchemesTabItem.IsSelected)
                                    {
                                        AssignProductForAccounting(data, finalResultXele, false);
                                    }
                                    data.Qty = 1;
                            }
                            else if ((_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.NormalSchemes_FR))))
                            {
                                InfinitySchemesData data = _viewModel._normalSchemesFRDataSource[_viewModel._normalSchemesFRDataSource.Count - 1];
                                    if (normalSchemesTabItem.IsSelected)
                                    {
                                        AssignProductForAccounting(data, finalResultXele, false);
                                    }
                                    data.Qty = 1;
                            }
                        }
                        else if (comboSchemesTabItem.IsSelected)
                        {
                            {
                                // In the combo tab the product goes to the last combo row with the
                                // final argument true, and Qty is left unchanged.
                                InfinitySchemesData data = _viewModel._comboSchemesDataSource[_viewModel._comboSchemesDataSource.Count - 1];
                                    AssignProductForAccounting(data, finalResultXele, true);
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Barcode does not exists.");
                    }

                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Barcode does not exists.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Barcode does not exists.");
            }
        }

        #endregion
    }
}
