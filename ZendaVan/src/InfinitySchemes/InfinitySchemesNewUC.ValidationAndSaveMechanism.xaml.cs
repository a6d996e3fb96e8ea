/*
 * Validates the scheme grids on the scheme entry control and saves the ones that pass, sending XML
 * to the database under the Manage_Schemes procedure name. SaveMechanism picks at most one
 * normal-scheme variant by the selected scheme type, then tries combo and bill schemes on their
 * own. For each scheme it runs the matching Validate method, takes a new transaction id, writes a
 * voucher through InsertVouchertable and then sends the details element built by a Get...Xelement
 * method. The _transId and _menuItemId fields are shared: SaveMechanism sets them and the voucher
 * and XML builders read them, so they must be set before those calls. Every builder leaves out the
 * last row of its grid.
 */
using TalleTor.Constants;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TalleTor.LandevelEnums;
using System.Xml.Linq;

namespace ZendaVan.InfinitySchemes
{
    /// <summary>
    /// Interaction logic for InfinitySchemesNewUC.xaml
    /// </summary>
    public partial class InfinitySchemesNewUC : UserControl
    {
        /// <summary>
        /// Checks the quantity normal-scheme grid. It returns true only when the grid has more than
        /// one row, the normal scheme's FromDate is not after its ToDate, and ValidationForNSQty
        /// accepts the rows. Equal dates pass. A grid with zero or one row returns false without a
        /// message, and SaveMechanism treats that as nothing to save. The other two failures show a
        /// warning first.
        /// </summary>
        private bool ValidateNS()
        {
            // At least two rows are needed because the XML builders skip the last row of a grid.
            // With a single row no SchemesData element would be produced.
            if (_viewModel._normalSchemesQtyDataSource.Count > 1)
            {
                if (_viewModel._normalSchemesData.FromDate <= _viewModel._normalSchemesData.ToDate)
                {
                    if (ValidationForNSQty())
                        return true;
                    else
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Normal Schemes, Please enter valid schemes.");
                }
                else
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Normal Schemes, Please select the valid dates.");
            }
            // This false is reached in the silent case and also after either warning, so callers
            // cannot tell the two apart.
            return false;
        }
        /// <summary>
        /// Runs the same three checks as ValidateNS on the discount grid, using
        /// ValidationForNSDiscount. It uses the same normal-scheme dates and the same warning
        /// texts, so the message does not say which normal-scheme grid failed.
        /// </summary>
        private bool ValidateNSDiscount()
        {
            if (_viewModel._normalSchemesDiscountDataSource.Count > 1)
            {
                if (_viewModel._normalSchemesData.FromDate <= _viewModel._normalSchemesData.ToDate)
                {
                    if (ValidationForNSDiscount())
                        return true;
                    else
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Normal Schemes, Please enter valid schemes.");
                }
                else
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Normal Schemes, Please select the valid dates.");
            }
            return false;
        }

        /// <summary>
        /// Runs the same pattern for the quantity-based discount grid, with
        /// ValidationForQtyBaseDiscount as the content check. The dates are still taken from the
        /// shared normal-scheme data.
        /// </summary>
        private bool ValidateNSQtyBaseDiscount()
        {
            if (_viewModel._normalSchemesQtyBaseDataSource.Count > 1)
            {
                if (_viewModel._normalSchemesData.FromDate <= _viewModel._normalSchemesData.ToDate)
                {
                    if (ValidationForQtyBaseDiscount())
                        return true;
                    else
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Normal Schemes, Please enter valid schemes.");
                }
                else
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Normal Schemes, Please select the valid dates.");
            }
            return false;
        }

        /// <summary>
        /// Validates the combo grid against the combo scheme's own dates. It runs two content
        /// checks in order, ValidationForCSDiscount and then ValidationForRepeatedProducts. Only
        /// the first check's failure gets a warning from this method. When the repeated-product
        /// check fails, the method returns false without showing a message of its own.
        /// </summary>
        private bool ValidateCS()
        {
            if (_viewModel._comboSchemesDataSource.Count > 1)
            {
                if (_viewModel._comboSchemesData.FromDate <= _viewModel._comboSchemesData.ToDate)
                {
                    if (ValidationForCSDiscount())
                    {
                        if (ValidationForRepeatedProducts())
                            return true;
                    }
                    else
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Combo Schemes, Please enter valid schemes.");
                }
                else
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Combo Schemes, Please select the valid dates.");
            }
            return false;
        }

        /// <summary>
        /// Validates the bill grid against the bill scheme's own dates, with
        /// ValidationForBSDiscount as the content check. As with the others, a grid of one row or
        /// fewer returns false without a message.
        /// </summary>
        private bool ValidateBS()
        {
            if (_viewModel._billSchemesDataSource.Count > 1)
            {
                if (_viewModel._billSchemesData.FromDate <= _viewModel._billSchemesData.ToDate)
                {
                    if (ValidationForBSDiscount())
                        return true;
                    else
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Bill Schemes, Please enter valid schemes.");
                }
                else
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Bill Schemes, Please select the valid dates.");
            }
            return false;
        }

        /// <summary>
        /// Validates the least MRP discount grid of the normal scheme. Its warnings name that
        /// scheme, so its failures can be told apart from the other normal-scheme grids.
        /// </summary>
        private bool ValidateNSLMRPD()
        {
            if (_viewModel._normalSchemesLMRPDataSource.Count > 1)
            {
                if (_viewModel._normalSchemesData.FromDate <= _viewModel._normalSchemesData.ToDate)
                {
                    if (ValidationForNSLMRPD())
                        return true;
                    else
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Normal Schemes, Please enter valid Least MRP Discount Scheme.");
                }
                else
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Normal Schemes, Please select the valid dates in Least MRP Discount Scheme.");
            }
            return false;
        }

        /// <summary>
        /// Validates the fixed rate grid of the normal scheme with ValidationForNSFRD, checking the
        /// dates first. Both warnings name the fixed rate scheme.
        /// </summary>
        private bool ValidateNSFRD()
        {
            if (_viewModel._normalSchemesFRDataSource.Count > 1)
            {
                if (_viewModel._normalSchemesData.FromDate <= _viewModel._normalSchemesData.ToDate)
                {
                    if (ValidationForNSFRD())
                        return true;
                    else
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Normal Schemes, Please enter valid Fixed Rate scheme.");
                }
                else
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Normal Schemes, Please select the valid dates in Fixed Rate Scheme");
            }
            return false;
        }

        /// <summary>
        /// Saves every scheme that passes validation in one pass: one normal scheme, then combo and
        /// bill independently. A single call can therefore write up to three schemes, each under
        /// its own transaction id. A failure in one scheme does not stop the ones after it.
        /// </summary>
        private void SaveMechanism()
        {
            // _transId and _menuItemId are fields read by InsertVouchertable and by the XML
            // builders, so they are set here before any of those run.
            _transId = 0;
            // The menu item id goes into both the voucher element and every Schemes and
            // SchemesData element built below.
            _menuItemId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Add_Scheme);
            // This becomes true if any scheme's voucher insert and details call both return an
            // empty result. The success message depends only on this flag.
            bool isSaved = false;
            // Only one branch of this if/else chain runs. Only the grid for the selected normal
            // scheme type is validated and saved, and rows in the other normal-scheme grids are
            // ignored.
            if (_viewModel._normalSchemesData.SchemeType.Id == (Convert.ToInt32(SchemeOffersTypes.QTy)))
            {
                if (ValidateNS())
                {
                    // The new transaction id is one more than the value returned for argument 10;
                    // for example, 41 gives 42. It must be set before InsertVouchertable and the
                    // builder because both read _transId, so the voucher and the details carry the
                    // same id.
                    _transId = Convert.ToInt64(ch.GetTransIdByRequiredUserAndBranch(10)) + 1;
                    // The voucher is written before the details. A null or empty result means
                    // success. Any other text is shown as a warning, and the details call is
                    // skipped.
                    string inVouRes = InsertVouchertable();
                    if (string.IsNullOrEmpty(inVouRes))
                    {
                        // The builder also writes SelectAll back onto the normal-scheme view model
                        // data as a side effect.
                        XElement spDetailsXelement = GetNSQtyXelement();
                        // isSaved is set only when the details call returns a null or empty result.
                        string detRes = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Manage_Schemes.ToString(), spDetailsXelement, TalleTor.LandevelEnums.TransType.Add.ToString());
                        if (string.IsNullOrEmpty(detRes))
                            isSaved = true;
                        else
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, detRes);
                    }
                    else
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, inVouRes);
                }
            }
            else if (_viewModel._normalSchemesData.SchemeType.Id == (Convert.ToInt32(SchemeOffersTypes.Discount)))
            {
                // Follows the same voucher-then-details order as the quantity branch, with the
                // discount validator and builder.
                if (ValidateNSDiscount())
                {
                    _transId = Convert.ToInt64(ch.GetTransIdByRequiredUserAndBranch(10)) + 1;
                    string inVouRes = InsertVouchertable();
                    if (string.IsNullOrEmpty(inVouRes))
                    {
                        XElement spDetailsXelement = GetNSDiscountXelement();
                        string detRes = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Manage_Schemes.ToString(), spDetailsXelement, TalleTor.LandevelEnums.TransType.Add.ToString());
                        if (string.IsNullOrEmpty(detRes))
                            isSaved = true;
                        else
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, detRes);
                    }
                    else
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, inVouRes);
                }
            }
            else if (_viewModel._normalSchemesData.SchemeType.Id == (Convert.ToInt32(SchemeOffersTypes.QtyBaseDiscount)))
            {
                // Follows the same order for the quantity-based discount grid, with its own
                // builder.
                if (ValidateNSQtyBaseDiscount())
                {
                    _transId = Convert.ToInt64(ch.GetTransIdByRequiredUserAndBranch(10)) + 1;
                    string inVouRes = InsertVouchertable();
                    if (string.IsNullOrEmpty(inVouRes))
                    {
                        XElement spDetailsXelement = GetNSQtyBaseDiscountXelement();
                        string detRes = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Manage_Schemes.ToString(), spDetailsXelement, TalleTor.LandevelEnums.TransType.Add.ToString());
                        if (string.IsNullOrEmpty(detRes))
                            isSaved = true;
                        else
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, detRes);
                    }
                    else
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, inVouRes);
                }
            }
            else if (_viewModel._normalSchemesData.SchemeType.Id == (Convert.ToInt32(SchemeOffersTypes.LeastMRPDiscount)))
            {
                // Follows the same order for the least MRP discount grid.
                if (ValidateNSLMRPD())
                {
                    _transId = Convert.ToInt64(ch.GetTransIdByRequiredUserAndBranch(10)) + 1;
                    string inVouRes = InsertVouchertable();
                    if (string.IsNullOrEmpty(inVouRes))
                    {
                        XElement spDetailsXelement = GetNSLMRPXelement();
                        string detRes = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Manage_Schemes.ToString(), spDetailsXelement, TalleTor.LandevelEnums.TransType.Add.ToString());
                        if (string.IsNullOrEmpty(detRes))
                            isSaved = true;
                        else
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, detRes);
                    }
                    else
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, inVouRes);
                }
            }
            else if (_viewModel._normalSchemesData.SchemeType.Id == (Convert.ToInt32(SchemeOffersTypes.FixedRate)))
            {
                // Follows the same order for the fixed rate grid.
                if (ValidateNSFRD())
                {
                    _transId = Convert.ToInt64(ch.GetTransIdByRequiredUserAndBranch(10)) + 1;
                    string inVouRes = InsertVouchertable();
                    if (string.IsNullOrEmpty(inVouRes))
                    {
                        XElement spDetailsXelement = GetNSFRXelement();
                        string detRes = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Manage_Schemes.ToString(), spDetailsXelement, TalleTor.LandevelEnums.TransType.Add.ToString());
                        if (string.IsNullOrEmpty(detRes))
                            isSaved = true;
                        else
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, detRes);
                    }
                    else
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, inVouRes);
                }
            }
            // Combo schemes are tried whether or not a normal scheme was saved or failed.
            // ValidateCS returns false without a message when the combo grid has one row or fewer,
            // so this block is quietly skipped when no combo rows exist.
            if (ValidateCS())
            {
                // A transaction id is fetched again for each scheme saved in this call rather than
                // reusing the value _transId already holds.
                _transId = Convert.ToInt64(ch.GetTransIdByRequiredUserAndBranch(10)) + 1;
                string inVouRes = InsertVouchertable();
                if (string.IsNullOrEmpty(inVouRes))
                {
                    XElement spDetailsXelement = GetCSXelement();
                    string detRes = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Manage_Schemes.ToString(), spDetailsXelement, TalleTor.LandevelEnums.TransType.Add.ToString());
                    if (string.IsNullOrEmpty(detRes))
                        isSaved = true;
                    else
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, detRes);
                }
                else
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, inVouRes);
            }
            // Bill schemes are tried last, after both the normal and combo attempts, and are again
            // independent of their outcome.
            if (ValidateBS())
            {
                // The bill voucher and bill details get this freshly fetched id, not the one used
                // by an earlier scheme in the same call.
                _transId = Convert.ToInt64(ch.GetTransIdByRequiredUserAndBranch(10)) + 1;
                string inVouRes = InsertVouchertable();
                if (string.IsNullOrEmpty(inVouRes))
                {
                    XElement spDetailsXelement = GetBSXelement();
                    string detRes = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Manage_Schemes.ToString(), spDetailsXelement, TalleTor.LandevelEnums.TransType.Add.ToString());
                    if (string.IsNullOrEmpty(detRes))
                        isSaved = true;
                    else
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, detRes);
                }
                else
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, inVouRes);
            }
            // The screen is cleared only when something was saved.
            if (isSaved)
            {
                ClearProcess();
                // The success text is shown once even when several schemes were saved. It also
                // appears when one scheme saved and another showed a failure warning, because
                // isSaved is never reset to false.
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Saved successfully.");
            }
        }
 
        /// <summary>
        /// Builds the voucher element from _menuItemId, the "Scheme" label and _transId, with its
        /// other arguments fixed at 0 or false. It sends the element under the GenVouchers
        /// transaction type through the same procedure name the details use. It returns the raw
        /// result, and callers treat null or empty as success.
        /// </summary>
        private string InsertVouchertable()
        {
            XElement spDetailsXelement = ch.GetAdvancedVoucherDataXElement(_menuItemId, "Scheme", 0, 0, false, _transId, 0);
            return dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Manage_Schemes.ToString(), spDetailsXelement, TalleTor.LandevelEnums.TransType.GenVouchers.ToString());
        }

        /// <summary>
        /// Builds the details XML for the quantity scheme. The result is a Schemes root with header
        /// attributes, an optional Branch list, and one SchemesData child for each grid row except
        /// the last.
        /// </summary>
        private XElement GetNSQtyXelement()
        {
            // SelectAll is written back to the view model: 0 when branches are picked and 1 when
            // the list is null or empty. Only with 0 is a Branch list added below.
            if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
            {
                _viewModel._normalSchemesData.SelectAll = 0;
            }
            else
            {
                _viewModel._normalSchemesData.SelectAll = 1;
            }
            // Both dates use the fixed month-day-year pattern with two-digit month and day and a
            // four-digit year. SchemeType comes from the enum constant, not from the view model.
            XElement schemeData = new XElement("Schemes",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("FromDate", _viewModel._normalSchemesData.FromDate.ToString("MM-dd-yyyy")),
                new XAttribute("ToDate", _viewModel._normalSchemesData.ToDate.ToString("MM-dd-yyyy")),
            new XAttribute("SelectAll", _viewModel._normalSchemesData.SelectAll),
            new XAttribute("SchemeProType", _viewModel._normalSchemesData.SchemePropertyType.Id),
            new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.QTy)));
            // SelectAll was set to 0 just above only for a non-empty list, so the inner test
            // passes whenever it is reached. Each selected branch becomes one BranchData element
            // holding its BranchId.
            if (_viewModel._normalSchemesData.SelectAll.Equals(0))
            {
                if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
                {
                    XElement BranchElement = new XElement("Branch");
                    foreach (InfinitySchemesData i in _viewModel._normalSchemesData.selectedBranchList)
                    {
                        XElement branchData = new XElement("BranchData",
                        new XAttribute("BranchId", i.BranchId));
                        BranchElement.Add(branchData);
                    }
                    schemeData.Add(BranchElement);
                }
            }
            // rNo is 1-based, and a row is written only while Count is greater than rNo, so the
            // final entry is never written. For example, with three entries rows get RNo 1 and 2
            // and the third is skipped.
            int rNo = 0;
            foreach (InfinitySchemesData i in _viewModel._normalSchemesQtyDataSource)
            {
                rNo = rNo + 1;
                if ((_viewModel._normalSchemesQtyDataSource.Count) > rNo)
                {
                    // Each row repeats MenuItemId and TransId from the header. It also carries the
                    // product, quantity, rate, free-product fields and barcode codes.
                    XElement schemeDataTaxes = new XElement("SchemesData",
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("TransId", _transId),
            new XAttribute("RNo", rNo),
            new XAttribute("ProductId", i.Product.Id),
            new XAttribute("Qty", i.Qty),
            new XAttribute("SRate", i.SRate),
            new XAttribute("IsSameProduct", i.IsSameProduct),
            new XAttribute("FreeProduct", i.FreeProduct.Id),
            new XAttribute("FreeQty", i.FreeQty),
            new XAttribute("IsBarcodeWise", i.IsBarcodeWise),
            new XAttribute("SKUCode", i.SKUCode),
            new XAttribute("EANCode", i.EANCode),
            new XAttribute("PLUCode", i.PLUCode),
            new XAttribute("IsFreeProductBarcodeWise", i.IsFreeProductBarcodeWise),
            new XAttribute("FreeProductBarcode", i.FreeProductBarocde));
                    // The row's product checklist entries marked Selected become a nested Product
                    // list of ProductData ids. When none are selected, no Product element is added
                    // to the row.
                    List<CommonMstData> LProducts = i.ComboCheckBoxProductList.Where(x => x.Selected == true).ToList();
                    if (LProducts != null && LProducts.Count > 0)
                    {
                        XElement prodElement = new XElement("Product");
                        foreach (CommonMstData prod in LProducts)
                        {
                            XElement productData = new XElement("ProductData",
        new XAttribute("ProductId", prod.Id));
                            prodElement.Add(productData);
                        }
                        schemeDataTaxes.Add(prodElement);
                    }
                    schemeData.Add(schemeDataTaxes);
                }
            }
            return schemeData;
        }

        /// <summary>
        /// Builds the discount scheme XML with the same layout as the quantity builder. It differs
        /// by reading the discount grid, stamping the Discount scheme type, and giving rows
        /// DiscPercentage and Discount instead of the free-product fields.
        /// </summary>
        private XElement GetNSDiscountXelement()
        {
            // Like the quantity builder, this overwrites SelectAll on the shared normal-scheme
            // data before the header reads it.
            if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
            {
                _viewModel._normalSchemesData.SelectAll = 0;
            }
            else
            {
                _viewModel._normalSchemesData.SelectAll = 1;
            }
            XElement schemeData = new XElement("Schemes",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("FromDate", _viewModel._normalSchemesData.FromDate.ToString("MM-dd-yyyy")),
                new XAttribute("ToDate", _viewModel._normalSchemesData.ToDate.ToString("MM-dd-yyyy")),
            new XAttribute("SelectAll", _viewModel._normalSchemesData.SelectAll),
            new XAttribute("SchemeProType", _viewModel._normalSchemesData.SchemePropertyType.Id),
            new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.Discount)));
            // A Branch list is added only for specific branches. An empty branch selection saves
            // no branch elements and relies on SelectAll being 1.
            if (_viewModel._normalSchemesData.SelectAll.Equals(0))
            {
                if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
                {
                    XElement BranchElement = new XElement("Branch");
                    foreach (InfinitySchemesData i in _viewModel._normalSchemesData.selectedBranchList)
                    {
                        XElement branchData = new XElement("BranchData",
                        new XAttribute("BranchId", i.BranchId));
                        BranchElement.Add(branchData);
                    }
                    schemeData.Add(BranchElement);
                }
            }
            // Uses the same 1-based numbering and final-row skip as the quantity builder, here
            // over the discount grid.
            int rNo = 0;
            foreach (InfinitySchemesData i in _viewModel._normalSchemesDiscountDataSource)
            {
                rNo = rNo + 1;
                if ((_viewModel._normalSchemesDiscountDataSource.Count) > rNo)
                {
                    XElement schemeDataTaxes = new XElement("SchemesData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("ProductId", i.Product.Id),
                        new XAttribute("Qty", i.Qty),
                        new XAttribute("SRate", i.SRate),
            new XAttribute("DiscPercentage", i.DiscPercentage),
            new XAttribute("Discount", i.Discount),
            new XAttribute("IsBarcodeWise", i.IsBarcodeWise),
            new XAttribute("SKUCode", i.SKUCode),
            new XAttribute("EANCode", i.EANCode),
            new XAttribute("PLUCode", i.PLUCode));
                    // Selected checklist products are nested under the row the same way as in the
                    // quantity builder.
                    List<CommonMstData> LProducts = i.ComboCheckBoxProductList.Where(x => x.Selected == true).ToList();
                    if (LProducts != null && LProducts.Count > 0)
                    {
                        XElement prodElement = new XElement("Product");
                        foreach (CommonMstData prod in LProducts)
                        {
                            XElement productData = new XElement("ProductData",
        new XAttribute("ProductId", prod.Id));
                            prodElement.Add(productData);
                        }
                        schemeDataTaxes.Add(prodElement);
                    }
                    schemeData.Add(schemeDataTaxes);
                }
            }
            return schemeData;
        }
        /// <summary>
        /// Builds the quantity-based discount XML. Its attributes match the discount builder
        /// exactly; only the source grid and the SchemeType constant differ.
        /// </summary>
        private XElement GetNSQtyBaseDiscountXelement()
        {
            if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
            {
                _viewModel._normalSchemesData.SelectAll = 0;
            }
            else
            {
                _viewModel._normalSchemesData.SelectAll = 1;
            }
            XElement schemeData = new XElement("Schemes",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("FromDate", _viewModel._normalSchemesData.FromDate.ToString("MM-dd-yyyy")),
                new XAttribute("ToDate", _viewModel._normalSchemesData.ToDate.ToString("MM-dd-yyyy")),
            new XAttribute("SelectAll", _viewModel._normalSchemesData.SelectAll),
            new XAttribute("SchemeProType", _viewModel._normalSchemesData.SchemePropertyType.Id),
            new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.QtyBaseDiscount)));
            // Adds branch elements only when SelectAll was set to 0 by the step above.
            if (_viewModel._normalSchemesData.SelectAll.Equals(0))
            {
                if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
                {
                    XElement BranchElement = new XElement("Branch");
                    foreach (InfinitySchemesData i in _viewModel._normalSchemesData.selectedBranchList)
                    {
                        XElement branchData = new XElement("BranchData",
                        new XAttribute("BranchId", i.BranchId));
                        BranchElement.Add(branchData);
                    }
                    schemeData.Add(BranchElement);
                }
            }
            // Skips the final grid entry in the same way, so a grid of n entries yields n minus 1
            // rows.
            int rNo = 0;
            foreach (InfinitySchemesData i in _viewModel._normalSchemesQtyBaseDataSource)
            {
                rNo = rNo + 1;
                if ((_viewModel._normalSchemesQtyBaseDataSource.Count) > rNo)
                {
                    XElement schemeDataTaxes = new XElement("SchemesData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("ProductId", i.Product.Id),
                        new XAttribute("Qty", i.Qty),
                        new XAttribute("SRate", i.SRate),
            new XAttribute("DiscPercentage", i.DiscPercentage),
            new XAttribute("Discount", i.Discount),
            new XAttribute("IsBarcodeWise", i.IsBarcodeWise),
            new XAttribute("SKUCode", i.SKUCode),
            new XAttribute("EANCode", i.EANCode),
            new XAttribute("PLUCode", i.PLUCode));
                    // Nests any selected checklist products under the row, and adds nothing when
                    // none are selected.
                    List<CommonMstData> LProducts = i.ComboCheckBoxProductList.Where(x => x.Selected == true).ToList();
                    if (LProducts != null && LProducts.Count > 0)
                    {
                        XElement prodElement = new XElement("Product");
                        foreach (CommonMstData prod in LProducts)
                        {
                            XElement productData = new XElement("ProductData",
        new XAttribute("ProductId", prod.Id));
                            prodElement.Add(productData);
                        }
                        schemeDataTaxes.Add(prodElement);
                    }
                    schemeData.Add(schemeDataTaxes);
                }
            }
            return schemeData;
        }

        /// <summary>
        /// Builds the combo scheme XML from the combo data, using its own selectedCSBranchList and
        /// dates. The header has no SchemeProType attribute. Rows carry DiscRate rather than
        /// DiscPercentage and never get a nested Product list.
        /// </summary>
        private XElement GetCSXelement()
        {
            // Writes SelectAll onto the combo data, not the normal-scheme data, so the two schemes
            // keep separate branch settings.
            if (_viewModel._comboSchemesData.selectedCSBranchList != null && _viewModel._comboSchemesData.selectedCSBranchList.Count > 0)
            {
                _viewModel._comboSchemesData.SelectAll = 0;
            }
            else
            {
                _viewModel._comboSchemesData.SelectAll = 1;
            }
            XElement schemeData = new XElement("Schemes",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("FromDate", _viewModel._comboSchemesData.FromDate.ToString("MM-dd-yyyy")),
                new XAttribute("ToDate", _viewModel._comboSchemesData.ToDate.ToString("MM-dd-yyyy")),
            new XAttribute("SelectAll", _viewModel._comboSchemesData.SelectAll),
            new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.Combo)));
            if (_viewModel._comboSchemesData.SelectAll.Equals(0))
            {
                if (_viewModel._comboSchemesData.selectedCSBranchList != null && _viewModel._comboSchemesData.selectedCSBranchList.Count > 0)
                {
                    XElement BranchElement = new XElement("Branch");
                    foreach (InfinitySchemesData i in _viewModel._comboSchemesData.selectedCSBranchList)
                    {
                        XElement branchData = new XElement("BranchData",
                        new XAttribute("BranchId", i.BranchId));
                        BranchElement.Add(branchData);
                    }
                    schemeData.Add(BranchElement);
                }
            }
            // Uses the same numbering as the other builders: entries are numbered from 1 and the
            // final combo entry is left out.
            int rNo = 0;
            foreach (InfinitySchemesData i in _viewModel._comboSchemesDataSource)
            {
                rNo = rNo + 1;
                if ((_viewModel._comboSchemesDataSource.Count) > rNo)
                {
                    // Each combo row repeats the header's MenuItemId and TransId, so every row is
                    // tied to the voucher written just before this call.
                    XElement schemeDataTaxes = new XElement("SchemesData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("ProductId", i.Product.Id),
                        new XAttribute("Qty", i.Qty),
                        new XAttribute("SRate", i.SRate),
            new XAttribute("DiscRate", i.DiscRate),
            new XAttribute("Discount", i.Discount),
            new XAttribute("IsBarcodeWise", i.IsBarcodeWise),
            new XAttribute("SKUCode", i.SKUCode),
            new XAttribute("EANCode", i.EANCode),
            new XAttribute("PLUCode", i.PLUCode));
                    schemeData.Add(schemeDataTaxes);
                }
            }
            return schemeData;
        }
    }
}
