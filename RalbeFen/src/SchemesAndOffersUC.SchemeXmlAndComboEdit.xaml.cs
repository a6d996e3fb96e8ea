/*
 * Turns the scheme-entry state held in _viewModel into XML payloads and runs the combo-scheme edit
 * flow for this user control. Each Get…Xelement builder first derives SelectAll from the relevant
 * branch selection and writes it back to the view model. It then emits a Schemes root with header
 * attributes, an optional Branch list, and one SchemesData element for every grid row but the
 * last. The three View handlers open a modal report window for the date range of their scheme
 * kind. Editing combo schemes runs from the button guard through a voucher prompt, a
 * stored-procedure lookup and a reload of the combo grid, and it re-prompts when the input is
 * rejected.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using PrivoLia;
using PrivoLia.SchemesAndOffers;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using RalbeFen.Reports;
using RalbeFen.Tools;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using TalleTor.FusilEnums;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using GarlaRex;
using System.Xml.Linq;
using DevExpress.Xpf.Core;
using PrivoLia.SchemesAndOffers;
using RalbeFen.Reports;
using TalleTor.Helpers;
using PrivoLia;
using MessageType = TalleTor.LandevelEnums.MessageType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SchemesAndOffersUC.xaml
    /// </summary>
    public partial class SchemesAndOffersUC : UserControl
    {
        //Normal Schemes
        private XElement GetNSQtyBaseDiscountXelement()
        {
            // Builds the payload for quantity-based discount normal schemes. SelectAll is derived
            // and stored on the view model before anything is written: a non-empty branch
            // selection gives 0 and a null or empty one gives 1. The check that decides whether to
            // write the Branch block and the SelectAll attribute both read this stored value, so
            // this step has to come first.
            if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
            {
                _viewModel._normalSchemesData.SelectAll = 0;
            }
            else { _viewModel._normalSchemesData.SelectAll = 1; }

            // Dates use the fixed pattern MM-dd-yyyy, so month, day and four-digit year are joined
            // by literal hyphens regardless of culture. SchemeType is the integer of the enum
            // member; it is what tells this root apart from the otherwise similar roots of the
            // other builders.
            XElement xelementSchemes = new XElement("Schemes",
                                                      new XAttribute("MenuItemId", _menuItemId),
                                                      new XAttribute("TransId", _transId),
                                                      new XAttribute("FromDate", _viewModel._normalSchemesData.FromDate.ToString("MM-dd-yyyy")),
                                                      new XAttribute("ToDate", _viewModel._normalSchemesData.ToDate.ToString("MM-dd-yyyy")),
                                                      new XAttribute("SelectAll", _viewModel._normalSchemesData.SelectAll),
                                                      new XAttribute("SchemeProType", _viewModel._normalSchemesData.SchemePropertyType.Id),
                                                      new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.NormalQtyBaseDiscount)));
            // The Branch block is written only when SelectAll is 0. With SelectAll 1 the root
            // carries no branch list at all.
            if (_viewModel._normalSchemesData.SelectAll.Equals(0))
            {
                if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
                {
                    // One BranchData child is written per selected branch, and it holds only that
                    // branch's BranchId.
                    XElement xelementBranch = new XElement("Branch");

                    foreach (var branchItem in _viewModel._normalSchemesData.selectedBranchList)
                    {
                        XElement xelementBranchData = new XElement("BranchData",
                                                                     new XAttribute("BranchId", branchItem.BranchId));

                        xelementBranch.Add(xelementBranchData);
                    }
                    // The Branch element is added to the root before any SchemesData rows, so it
                    // always comes first among the root's children.
                    xelementSchemes.Add(xelementBranch);
                }
            }

            // rno is the 1-based row number written as RNo. The Count > rno test drops the final
            // element of the collection. With 3 rows, rno 1 and 2 pass and row 3 is skipped. A
            // one-row or empty collection writes no SchemesData at all.
            int rno = 0;
            foreach (var item in _viewModel._normalSchemesQtyBaseDataSource)
            {
                rno = rno + 1;
                if (_viewModel._normalSchemesQtyBaseDataSource.Count > rno)
                {
                    // Each row repeats the root's MenuItemId and TransId. The SKU, EAN and PLU
                    // barcode values are written next to the IsBarcodeWise flag exactly as they
                    // are held on the row.
                    XElement xelementSchemesData = new XElement("SchemesData",
                                                          new XAttribute("MenuItemId", _menuItemId),
                                                          new XAttribute("TransId", _transId),
                                                          new XAttribute("RNo", rno),
                                                          new XAttribute("ProductId", item.Product.Id),
                                                          new XAttribute("Qty", item.Qty),
                                                          new XAttribute("SRate", item.SRate),
                                                          new XAttribute("DiscPercentage", item.DiscPercentage),
                                                          new XAttribute("Discount", item.Discount),
                                                          new XAttribute("IsBarcodeWise", item.IsBarcodeWise),
                                                          new XAttribute("SKUCode", item.SKUCode),
                                                          new XAttribute("EANCode", item.EANCode),
                                                          new XAttribute("PLUCode", item.PLUCode));
                    // Only products ticked in the row's checkbox combo list are kept.
                    var selectedProductslist = item.ComboCheckBoxProductList.Where(x => x.Selected == true).ToList();
                    // If nothing is ticked, the Product wrapper is left out entirely rather than
                    // written empty.
                    if (selectedProductslist != null && selectedProductslist.Count > 0)
                    {
                        XElement xelementProducts = new XElement("Product");
                        foreach (var productItem in selectedProductslist)
                        {
                            XElement xelementProductData = new XElement("ProductData",
                                                                     new XAttribute("ProductId", productItem.Id));

                            xelementProducts.Add(xelementProductData);
                        }
                        // The Product wrapper goes inside its own SchemesData element, so each row
                        // carries its own list of ticked products.
                        xelementSchemesData.Add(xelementProducts);
                    }
                    xelementSchemes.Add(xelementSchemesData);
                }

            }
            return xelementSchemes;
        }

        private XElement GetCSXelement()
        {
            // Combo-scheme counterpart of the normal builders, reading _comboSchemesData and
            // selectedCSBranchList. The same SelectAll rule applies, but it is stored on the combo
            // data object, so the normal and bill scheme settings are not touched.
            if (_viewModel._comboSchemesData.selectedCSBranchList != null && _viewModel._comboSchemesData.selectedCSBranchList.Count > 0)
            {
                _viewModel._comboSchemesData.SelectAll = 0;
            }
            else { _viewModel._comboSchemesData.SelectAll = 1; }

            // Unlike the normal builders, this root has no SchemeProType attribute.
            XElement xelementSchemes = new XElement("Schemes",
                                                      new XAttribute("MenuItemId", _menuItemId),
                                                      new XAttribute("TransId", _transId),
                                                      new XAttribute("FromDate", _viewModel._comboSchemesData.FromDate.ToString("MM-dd-yyyy")),
                                                      new XAttribute("ToDate", _viewModel._comboSchemesData.ToDate.ToString("MM-dd-yyyy")),
                                                      new XAttribute("SelectAll", _viewModel._comboSchemesData.SelectAll),
                                                      new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.ComboSchemes)));

            if (_viewModel._comboSchemesData.SelectAll.Equals(0))
            {
                if (_viewModel._comboSchemesData.selectedCSBranchList != null && _viewModel._comboSchemesData.selectedCSBranchList.Count > 0)
                {
                    XElement xelementBranch = new XElement("Branch");

                    foreach (var branchItem in _viewModel._comboSchemesData.selectedCSBranchList)
                    {
                        XElement xelementBranchData = new XElement("BranchData",
                                                                     new XAttribute("BranchId", branchItem.BranchId));

                        xelementBranch.Add(xelementBranchData);
                    }

                    xelementSchemes.Add(xelementBranch);
                }
            }

            // This loop has the same last-row skip as the other builders. CSDoEditMechanism ends a
            // reload by appending one empty SchemesAndOffersData, and that trailing row is the one
            // left out here. For example, if the reload puts two rows in the source, the blank
            // makes three, and RNo 1 and 2 are written.
            int rno = 0;
            foreach (var item in _viewModel._comboSchemesDataSource)
            {
                rno = rno + 1;
                if (_viewModel._comboSchemesDataSource.Count > rno)
                {
                    // Combo rows carry DiscRate where the normal schemes write DiscPercentage.
                    // They also have no ticked-product sublist.
                    XElement xelementSchemesData = new XElement("SchemesData",
                                                          new XAttribute("MenuItemId", _menuItemId),
                                                          new XAttribute("TransId", _transId),
                                                          new XAttribute("RNo", rno),
                                                          new XAttribute("ProductId", item.Product.Id),
                                                          new XAttribute("Qty", item.Qty),
                                                          new XAttribute("SRate", item.SRate),
                                                          new XAttribute("DiscRate", item.DiscRate),
                                                          new XAttribute("Discount", item.Discount),
                                                          new XAttribute("IsBarcodeWise", item.IsBarcodeWise),
                                                          new XAttribute("SKUCode", item.SKUCode),
                                                          new XAttribute("EANCode", item.EANCode),
                                                          new XAttribute("PLUCode", item.PLUCode));

                    // Each combo row is appended straight to the root, with no nested children.
                    xelementSchemes.Add(xelementSchemesData);
                }
            }
            return xelementSchemes;
        }

        private XElement GetBSXelement()
        {
            // Bill-scheme builder over _billSchemesData and selectedBSBranchList, with the same
            // SelectAll rule stored on the bill data object.
            if (_viewModel._billSchemesData.selectedBSBranchList != null && _viewModel._billSchemesData.selectedBSBranchList.Count > 0)
            {
                _viewModel._billSchemesData.SelectAll = 0;
            }
            else { _viewModel._billSchemesData.SelectAll = 1; }

            // The bill header matches the combo header: dates, SelectAll and SchemeType, but no
            // SchemeProType.
            XElement xelementSchemes = new XElement("Schemes",
                                                      new XAttribute("MenuItemId", _menuItemId),
                                                      new XAttribute("TransId", _transId),
                                                      new XAttribute("FromDate", _viewModel._billSchemesData.FromDate.ToString("MM-dd-yyyy")),
                                                      new XAttribute("ToDate", _viewModel._billSchemesData.ToDate.ToString("MM-dd-yyyy")),
                                                      new XAttribute("SelectAll", _viewModel._billSchemesData.SelectAll),
                                                      new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.BillSchemes)));

            if (_viewModel._billSchemesData.SelectAll.Equals(0))
            {
                if (_viewModel._billSchemesData.selectedBSBranchList != null && _viewModel._billSchemesData.selectedBSBranchList.Count > 0)
                {
                    XElement xelementBranch = new XElement("Branch");

                    foreach (var branchItem in _viewModel._billSchemesData.selectedBSBranchList)
                    {
                        XElement xelementBranchData = new XElement("BranchData",
                                                                     new XAttribute("BranchId", branchItem.BranchId));

                        xelementBranch.Add(xelementBranchData);
                    }

                    xelementSchemes.Add(xelementBranch);
                }
            }

            // Each row carries a FromValue/ToValue pair with a discount percentage instead of
            // product columns. The final row of the source is skipped as in the other builders.
            int rno = 0;
            foreach (var item in _viewModel._billSchemesDataSource)
            {
                rno = rno + 1;
                if (_viewModel._billSchemesDataSource.Count > rno)
                {
                    XElement xelementSchemesData = new XElement("SchemesData",
                                                          new XAttribute("MenuItemId", _menuItemId),
                                                          new XAttribute("TransId", _transId),
                                                          new XAttribute("RNo", rno),
                                                          new XAttribute("FromValue", item.FromValue),
                                                          new XAttribute("ToValue", item.ToValue),
                                                          new XAttribute("DiscPercentage", item.DiscPercentage),
                                                          new XAttribute("IsBillWiseProduct", item.IsBillWiseProduct));
                    // Nested product lines are written only when IsBillWiseProduct equals 1 and
                    // the row's BillSchemesList has entries. Otherwise the SchemesData element
                    // stands alone with just its attributes.
                    if (item.IsBillWiseProduct.Equals(1))
                    {
                        if (item.BillSchemesList != null && item.BillSchemesList.Count > 0)
                        {
                            int innerRNo = 0;
                            foreach (var billSchemesItem in item.BillSchemesList)
                            {
                                innerRNo = innerRNo + 1;
                                // BillSchemesData children sit directly under SchemesData, with no
                                // wrapper element like the Product wrapper of the normal schemes.
                                XElement xelementBillSchemesData = new XElement("BillSchemesData",
                                                      new XAttribute("MenuItemId", _menuItemId),
                                                      new XAttribute("TransId", _transId),
                                                      new XAttribute("RNo", innerRNo),
                                                      new XAttribute("ProductId", billSchemesItem.Product.Id),
                                                      new XAttribute("Qty", billSchemesItem.Qty));

                                xelementSchemesData.Add(xelementBillSchemesData);
                            }
                        }
                    }
                    // The row is appended to the root only after its nested lines are attached.
                    xelementSchemes.Add(xelementSchemesData);
                }
            }
            return xelementSchemes;
        }

        //Normal Schemes - LMRP

        private XElement GetNSLMRPXelement()
        {
            // Builder for the LMRP variant of normal schemes. It shares _normalSchemesData,
            // selectedBranchList and the SelectAll rule with the quantity-based and fixed-rate
            // builders, so calling any of the three overwrites the same stored SelectAll value.
            if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
            {
                _viewModel._normalSchemesData.SelectAll = 0;
            }
            else { _viewModel._normalSchemesData.SelectAll = 1; }

            // The header is the same as the quantity-based builder's except for the SchemeType
            // value.
            XElement xelementSchemes = new XElement("Schemes",
                                                      new XAttribute("MenuItemId", _menuItemId),
                                                      new XAttribute("TransId", _transId),
                                                      new XAttribute("FromDate", _viewModel._normalSchemesData.FromDate.ToString("MM-dd-yyyy")),
                                                      new XAttribute("ToDate", _viewModel._normalSchemesData.ToDate.ToString("MM-dd-yyyy")),
                                                      new XAttribute("SelectAll", _viewModel._normalSchemesData.SelectAll),
                                                      new XAttribute("SchemeProType", _viewModel._normalSchemesData.SchemePropertyType.Id),
                                                      new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.NormalShemesLMRP)));
            if (_viewModel._normalSchemesData.SelectAll.Equals(0))
            {
                if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
                {
                    XElement xelementBranch = new XElement("Branch");

                    foreach (var branchItem in _viewModel._normalSchemesData.selectedBranchList)
                    {
                        XElement xelementBranchData = new XElement("BranchData",
                                                                     new XAttribute("BranchId", branchItem.BranchId));

                        xelementBranch.Add(xelementBranchData);
                    }
                    xelementSchemes.Add(xelementBranch);
                }
            }

            // Rows come from _normalSchemesLMRPDataSource, and the last one is skipped. For
            // example, with 4 rows, RNo 1 to 3 are written.
            int rno = 0;
            foreach (var item in _viewModel._normalSchemesLMRPDataSource)
            {
                rno = rno + 1;
                if (_viewModel._normalSchemesLMRPDataSource.Count > rno)
                {
                    // Adds FreeQty to the columns of a quantity-based row.
                    XElement xelementSchemesData = new XElement("SchemesData",
                                                          new XAttribute("MenuItemId", _menuItemId),
                                                          new XAttribute("TransId", _transId),
                                                          new XAttribute("RNo", rno),
                                                          new XAttribute("ProductId", item.Product.Id),
                                                          new XAttribute("Qty", item.Qty),
                                                          new XAttribute("SRate", item.SRate),
                                                          new XAttribute("FreeQty", item.FreeQty),
                                                          new XAttribute("DiscPercentage", item.DiscPercentage),
                                                          new XAttribute("Discount", item.Discount),
                                                          new XAttribute("IsBarcodeWise", item.IsBarcodeWise),
                                                          new XAttribute("SKUCode", item.SKUCode),
                                                          new XAttribute("EANCode", item.EANCode),
                                                          new XAttribute("PLUCode", item.PLUCode));
                    // Ticked products are gathered into a Product wrapper as in the quantity-based
                    // builder, and the wrapper is omitted when none are ticked.
                    var selectedProductslist = item.ComboCheckBoxProductList.Where(x => x.Selected == true).ToList();
                    if (selectedProductslist != null && selectedProductslist.Count > 0)
                    {
                        XElement xelementProducts = new XElement("Product");
                        foreach (var productItem in selectedProductslist)
                        {
                            XElement xelementProductData = new XElement("ProductData",
                                                                     new XAttribute("ProductId", productItem.Id));

                            xelementProducts.Add(xelementProductData);
                        }
                        xelementSchemesData.Add(xelementProducts);
                    }
                    // Every row except the trailing one ends up on the root in source order,
                    // numbered by rno.
                    xelementSchemes.Add(xelementSchemesData);
                }

            }
            return xelementSchemes;
        }

        //Normal Schemes - Fixed Rate
        private XElement GetNSFRXelement()
        {
            // Fixed-rate variant of normal schemes over the same shared branch selection and
            // SelectAll value.
            if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
            {
                _viewModel._normalSchemesData.SelectAll = 0;
            }
            else { _viewModel._normalSchemesData.SelectAll = 1; }

            // The header differs from the other normal builders only in its SchemeType value.
            XElement xelementSchemes = new XElement("Schemes",
                                                      new XAttribute("MenuItemId", _menuItemId),
                                                      new XAttribute("TransId", _transId),
                                                      new XAttribute("FromDate", _viewModel._normalSchemesData.FromDate.ToString("MM-dd-yyyy")),
                                                      new XAttribute("ToDate", _viewModel._normalSchemesData.ToDate.ToString("MM-dd-yyyy")),
                                                      new XAttribute("SelectAll", _viewModel._normalSchemesData.SelectAll),
                                                      new XAttribute("SchemeProType", _viewModel._normalSchemesData.SchemePropertyType.Id),
                                                      new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.NormalSchemesFixedRate)));
            if (_viewModel._normalSchemesData.SelectAll.Equals(0))
            {
                if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
                {
                    XElement xelementBranch = new XElement("Branch");

                    foreach (var branchItem in _viewModel._normalSchemesData.selectedBranchList)
                    {
                        XElement xelementBranchData = new XElement("BranchData",
                                                                     new XAttribute("BranchId", branchItem.BranchId));

                        xelementBranch.Add(xelementBranchData);
                    }
                    xelementSchemes.Add(xelementBranch);
                }
            }

            // Reads _normalSchemesFRDataSource, and the last row is skipped as elsewhere.
            int rno = 0;
            foreach (var item in _viewModel._normalSchemesFRDataSource)
            {
                rno = rno + 1;
                if (_viewModel._normalSchemesFRDataSource.Count > rno)
                {
                    // Fixed-rate rows have no Qty attribute. Instead they carry a
                    // FromValue/ToValue pair and FixedRate alongside the discount and barcode
                    // columns.
                    XElement xelementSchemesData = new XElement("SchemesData",
                                                          new XAttribute("MenuItemId", _menuItemId),
                                                          new XAttribute("TransId", _transId),
                                                          new XAttribute("RNo", rno),
                                                          new XAttribute("ProductId", item.Product.Id),
                                                          new XAttribute("SRate", item.SRate),
                                                          new XAttribute("FromValue", item.FromValue),
                                                          new XAttribute("ToValue", item.ToValue),
                                                          new XAttribute("FixedRate", item.FixedRate),
                                                          new XAttribute("DiscPercentage", item.DiscPercentage),
                                                          new XAttribute("Discount", item.Discount),
                                                          new XAttribute("IsBarcodeWise", item.IsBarcodeWise),
                                                          new XAttribute("SKUCode", item.SKUCode),
                                                          new XAttribute("EANCode", item.EANCode),
                                                          new XAttribute("PLUCode", item.PLUCode));
                    // The ticked-product handling is identical to the other two normal builders.
                    var selectedProductslist = item.ComboCheckBoxProductList.Where(x => x.Selected == true).ToList();
                    if (selectedProductslist != null && selectedProductslist.Count > 0)
                    {
                        XElement xelementProducts = new XElement("Product");
                        foreach (var productItem in selectedProductslist)
                        {
                            XElement xelementProductData = new XElement("ProductData",
                                                                     new XAttribute("ProductId", productItem.Id));

                            xelementProducts.Add(xelementProductData);
                        }
                        xelementSchemesData.Add(xelementProducts);
                    }
                    xelementSchemes.Add(xelementSchemesData);
                }

            }
            return xelementSchemes;
        }

        private void btnNCView_Click(object sender, RoutedEventArgs e)
        {
            // The normal-scheme date range is passed as MM-dd-yyyy text, the same form the
            // builders put in FromDate and ToDate.
            string fromDate = _viewModel._normalSchemesData.FromDate.ToString("MM-dd-yyyy");
            string toDate = _viewModel._normalSchemesData.ToDate.ToString("MM-dd-yyyy");
            // The report control is given a fresh FusilMenuItemData together with the two date
            // strings.
            SchemesAndOffersReportUC schemesReportUC = new SchemesAndOffersReportUC(new FusilMenuItemData(), fromDate, toDate);

            // The fixed 1240 by 600 size is set before ShowDialog, which blocks until the report
            // window is closed.
            CustomWindow cwin = new CustomWindow(schemesReportUC, "OK", "Cancel", "Normal Schemes Report");
            cwin.Width = 1240;
            cwin.Height = 600;

            cwin.ShowDialog();
        }

        private void btnCSView_Click(object sender, RoutedEventArgs e)
        {
            // Combo-scheme report for the combo date range, opened the same way in a 910 by 600
            // window.
            string fromDate = _viewModel._comboSchemesData.FromDate.ToString("MM-dd-yyyy");
            string toDate = _viewModel._comboSchemesData.ToDate.ToString("MM-dd-yyyy");
            ComboSchemesAndOffersUC comboSchemesReportUC = new ComboSchemesAndOffersUC(new FusilMenuItemData(), fromDate, toDate);

            CustomWindow cwin = new CustomWindow(comboSchemesReportUC, "OK", "Cancel", "Combo Schemes Report");
            cwin.Width = 910;
            cwin.Height = 600;
            cwin.ShowDialog();
        }

        private void btnBSView_Click(object sender, RoutedEventArgs e)
        {
            // Bill-scheme report for the bill date range, opened modally in an 870 by 600 window.
            string fromDate = _viewModel._billSchemesData.FromDate.ToString("MM-dd-yyyy");
            string toDate = _viewModel._billSchemesData.ToDate.ToString("MM-dd-yyyy");
            BillSchemesAndOffersUC billSchemesReportUC = new BillSchemesAndOffersUC(new FusilMenuItemData(), fromDate, toDate);

            CustomWindow cwin = new CustomWindow(billSchemesReportUC, "OK", "Cancel", "Bill Schemes Report");
            cwin.Width = 870;
            cwin.Height = 600;
            cwin.ShowDialog();
        }

        private void btnCSEdit_Click(object sender, RoutedEventArgs e)
        {

            // isEdit is checked so that a second edit flow does not start while one is still
            // running.
            if (_viewModel.isEdit == false)
            {

                // The flag stays true through every re-prompt that CSEditMechanism and
                // CSDoEditMechanism may trigger, because they all run inside this single call. It
                // is cleared only when the whole chain returns.
                _viewModel.isEdit = true;
                CSEditTransaction();
                _viewModel.isEdit = false;
            }

        }


        public void CSEditTransaction()
        {
            // Asks for the voucher to edit. The series box gets focus before the modal dialog
            // opens.
            NewEditTransactionWindow editWin = new NewEditTransactionWindow();
            editWin.txtVoucherSeries.Focus();
            editWin.cwin.ShowDialog();

            // Nothing further happens unless the dialog reports OKClicked, so Cancel ends the
            // chain.
            if (editWin.cwin.OKClicked)
            {
                CSEditMechanism(editWin.VoucherSeries, editWin.VoucherNo);
            }
        }

        private void CSEditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            // A number of 0 or less, or a null or empty series, reopens the prompt instead of
            // querying. This recursion repeats until the input passes or the user cancels.
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string EdittingVoucherSeries = editVoucherSeries;
                int EditingVoucherNo = editVoucherNo;
                CSDoEditMechanism(EdittingVoucherSeries, EditingVoucherNo);
            }
            else
            {
                CSEditTransaction();
            }
        }

        private string CSDoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {

                // Request payload: a Voucher root with one VoucherData child naming the
                // combo-scheme menu item and scheme type, plus the series (VS) and number (VN) to
                // look up.
                XElement editVoucherXEle = new XElement("Voucher",
                    new XElement("VoucherData", new XAttribute("MenuItemId",
                    Convert.ToInt32(MenuItemId.ComboSchemes)), new XAttribute("SchemeType",
                    Convert.ToInt32(SchemeOffersTypes.ComboSchemes)), new XAttribute("VS", voucherSeries_Edit),
                    new XAttribute("VN", voucherNo_Edit)));



                // The stored-procedure name and the transaction kind are passed as the ToString
                // names of their enum members.
                string result = dch.GetResultFromDataBase(SPName.SchemesGetDetails.ToString(),
                            editVoucherXEle, TransType.Select.ToString());

                // A null or empty result is treated as no matching voucher, and the else branch
                // handles it.
                if (result != null && result != "")
                {

                    // The existing combo rows and selected combo branches are cleared before the
                    // parsed result is handed to FillingValuesToComboSchems, so nothing from the
                    // previous entry remains in these two collections.
                    _viewModel._comboSchemesDataSource.Clear();
                    _viewModel._comboSchemesData.selectedCSBranchList.Clear();


                    // XElement.Parse throws on malformed text, and the catch below reports it.
                    XElement dataValueXEle = XElement.Parse(result);

                    FillingValuesToComboSchems(dataValueXEle);

                    // A blank SchemesAndOffersData is appended after loading. It becomes the
                    // trailing row that GetCSXelement skips when the voucher is written out again.
                    _viewModel._comboSchemesDataSource.Add(new SchemesAndOffersData(_viewModel));

                    // editedVoucherNo comes from the requested number, but the series is taken
                    // from the response. The VoucherNo attribute of VoucherData is split on spaces
                    // and its first token kept, so a value of the form 'CS 12' yields 'CS'. A
                    // missing VoucherData element or VoucherNo attribute throws and lands in the
                    // catch.
                    editedVoucherNo = voucherNo_Edit;
                    string voucherNoStr = dataValueXEle.Element("VoucherData").Attribute("VoucherNo").Value.ToString();
                    string[] voucherArr = voucherNoStr.Split(' ');
                    editedVoucherSeries = voucherArr[0];


                    if (dataValueXEle != null)
                    {
                        // The edit-context element is built from the combo menu item id, the
                        // series and number just stored, and _transId. The full response is then
                        // appended under it, so voucherEditXEle holds both.
                        VoucherDataHelper vouchersData = new VoucherDataHelper();

                        voucherEditXEle = vouchersData.GetEditedVoucherDataXElement(Convert.ToInt32(MenuItemId.ComboSchemes), editedVoucherSeries, editedVoucherNo, _transId);
                        voucherEditXEle.Add(dataValueXEle);
                    }
                }
                else
                {
                    // After the error message the prompt reopens, and this call waits for that
                    // nested chain before returning.
                    msh.MessageBox(MessageType.Error, "Please enter valid Voucher No");
                    CSEditTransaction();
                }
                // The raw result text is returned on both branches, but CSEditMechanism does not
                // use it.
                return result;

            }
            catch (Exception ex)
            {
                // Any exception during lookup, parsing or loading shows its message and returns an
                // empty string. Collections cleared before the failure stay cleared.
                msh.MessageBox(MessageType.Exception, ex.Message);
                return string.Empty;
            }
        }

    }
}
