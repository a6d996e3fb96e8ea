/*
 * Handles saving and clearing on the schemes-and-offers screen, and adding or deleting rows in the
 * fixed-rate grid. The Save button first checks that some scheme grid holds more than one row.
 * SaveMechanism then saves one normal-scheme variant, chosen by the selected scheme type, and
 * separately tries the combo and bill schemes. Each part that passes validation gets a new trans
 * id, inserts a voucher through USP_SCHEMESOFFERSENTRY, and sends its own XML to the same
 * procedure. All grids share the view model's data sources, and the code treats each grid's last
 * row as an empty entry row. That is why counts are compared with 1 and why the XML builders skip
 * the final row.
 */
#pragma warning disable
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.SchemesAndOffers;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using DevExpress.Xpf;
using System.Xml.Linq;
using System.Security.Cryptography.X509Certificates;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System.Net.Http;
using DevExpress.Xpf.Editors;
using TalleTor.Helpers;
using System.Data;
using System.Data.SqlClient;
using SchemeOffersTypes = TalleTor.LandevelEnums.SchemeOffersTypes;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SchemesAndOffersUC.xaml
    /// </summary>
    public partial class SchemesAndOffersUC : UserControl
    {
        #region Common methods
        /// <summary>
        /// Inserts a new empty row just above the fixed-rate grid's current row. It switches to
        /// full-row selection so that setting SelectedItem from the current cell gives a usable
        /// SelectedIndex. If no row resolves to a selection, SelectedIndex is -1 and nothing is
        /// inserted.
        /// </summary>
        private void InsertNSFRDDataGridRowData()
        {
            var cell1 = dgNSFRD.CurrentCell;
            dgNSFRD.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.FullRow;
            dgNSFRD.SelectedItem = dgNSFRD.CurrentCell.Item as SchemesAndOffersData;
            if (_viewModel._normalSchemesFRDataSource.Count > 0)
            {
                // The new row takes the selected row's index, pushing the selected row down. For
                // example, with row 2 selected, the new row lands at index 2 and the old row moves
                // to 3.
                var rowIndex = dgNSFRD.SelectedIndex + 0;
                if (rowIndex < 0)
                {
                    return;
                }
                _viewModel._normalSchemesFRDataSource.Insert(rowIndex, new SchemesAndOffersData(_viewModel));
                // Row headers are renumbered against the new count so the visible numbering
                // follows the inserted row.
                dgNSFRD.RefreshingDataGridRowHeaderByRowDeletion(_viewModel._normalSchemesFRDataSource.Count);
            }
        }
        /// <summary>
        /// Deletes the fixed-rate grid's current row after a Yes/No confirmation. Afterwards the
        /// list is never left empty, and a blank entry row is added again at the end when the new
        /// last row is filled.
        /// </summary>
        private void DeleteNSFRDDataGridRowData()
        {
            var cell = dgNSFRD.CurrentCell;
            dgNSFRD.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.FullRow;
            if (_viewModel._normalSchemesFRDataSource.Count > 0)
            {
                // The row is taken from the current cell before the confirmation dialog appears,
                // so the row that was current when Delete was triggered is the one removed.
                SchemesAndOffersData row = dgNSFRD.CurrentCell.Item as SchemesAndOffersData;
                if (msh.MessageBox(MessageType.Warning, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // This is a reference comparison with the list's final element. Header
                    // renumbering is done only when a row other than the last was removed, because
                    // removing the tail shifts no other row.
                    SchemesAndOffersData lastNode = _viewModel._normalSchemesFRDataSource[_viewModel._normalSchemesFRDataSource.Count - 1];
                    if (lastNode == row)
                    {
                        _viewModel._normalSchemesFRDataSource.Remove(row);
                    }
                    else
                    {
                        _viewModel._normalSchemesFRDataSource.Remove(row);
                        dgNSFRD.RefreshingDataGridRowHeaderByRowDeletion(_viewModel._normalSchemesFRDataSource.Count);
                    }

                    // Removing the only row would leave the grid with nothing to type into, so a
                    // fresh empty row is added.
                    if (_viewModel._normalSchemesFRDataSource.Count == 0)
                    {
                        _viewModel._normalSchemesFRDataSource.Add(new SchemesAndOffersData(_viewModel));
                    }
                    else
                    {
                        SchemesAndOffersData lastNodeValidation = _viewModel._normalSchemesFRDataSource[_viewModel._normalSchemesFRDataSource.Count - 1];
                        // A last row counts as filled only when it has a product name, a Qty above
                        // zero and a FreeQty above zero. For example, rows [A filled, B filled,
                        // blank]: deleting the blank leaves B last and filled, so a new blank row
                        // is appended. If B had FreeQty 0, no row would be added.
                        if (!string.IsNullOrEmpty(lastNodeValidation.Product.Name) && lastNodeValidation.Qty > 0 && (lastNodeValidation.FreeQty > 0))
                        {
                            _viewModel._normalSchemesFRDataSource.Add(new SchemesAndOffersData(_viewModel));
                        }
                    }
                    msh.MessageBox(MessageType.Warning, "Row deleted successfully.");
                }
            }
            // Cell-or-row-header selection is restored and focus returned to the grid whether or
            // not the user confirmed.
            dgNSFRD.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.CellOrRowHeader;
            dgNSFRD.Focus();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            SaveProcess();
        }
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            ClearProcess();
        }
        /// <summary>
        /// Checks only that at least one grid has a row besides its trailing entry row. For
        /// example, if only the bill grid holds 2 rows, saving proceeds. The detailed checks for
        /// each grid happen inside SaveMechanism.
        /// </summary>
        private void SaveProcess()
        {
            // Each source is compared with 1 because one row alone is the empty entry row. A grid
            // with a single row counts as having no scheme.
            if ((_viewModel._normalSchemesQtyDataSource.Count > 1
                || _viewModel._normalSchemesDiscountDataSource.Count > 1
                || _viewModel._normalSchemesQtyBaseDataSource.Count > 1
                || _viewModel._comboSchemesDataSource.Count > 1
                || _viewModel._billSchemesDataSource.Count > 1
                || _viewModel._normalSchemesLMRPDataSource.Count > 1) || _viewModel._normalSchemesFRDataSource.Count > 1 )
            {
                SaveMechanism();
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please enter atleast one scheme.");
            }
        }
        /// <summary>
        /// Resets the whole screen. It sets the three scheme date ranges to now, clears every grid
        /// down to one new empty row, empties the header barcode, drops voucherEditXEle, sets
        /// SelectAll back to 1 and clears all three branch selections.
        /// </summary>
        private void ClearProcess()
        {
            _viewModel._normalSchemesData.FromDate = DateTime.Now;
            _viewModel._normalSchemesData.ToDate = DateTime.Now;
            AssignNormalQtyScheme();
            _viewModel._comboSchemesData.FromDate = DateTime.Now;
            _viewModel._comboSchemesData.ToDate = DateTime.Now;
            _viewModel._billSchemesData.FromDate = DateTime.Now;
            _viewModel._billSchemesData.ToDate = DateTime.Now;
            // Each source is refilled with exactly one row, which keeps the count-greater-than-1
            // checks in SaveProcess and the validators meaning "nothing entered".
            _viewModel._normalSchemesQtyDataSource.Clear();
            _viewModel._normalSchemesQtyDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesDiscountDataSource.Clear();
            _viewModel._normalSchemesDiscountDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesQtyBaseDataSource.Clear();
            _viewModel._normalSchemesQtyBaseDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesLMRPDataSource.Clear();
            _viewModel._normalSchemesLMRPDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesFRDataSource.Clear();
            _viewModel._normalSchemesFRDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._comboSchemesDataSource.Clear();
            _viewModel._comboSchemesDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._billSchemesDataSource.Clear();
            _viewModel._billSchemesDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._headerData.Barcode = string.Empty;
            voucherEditXEle = null;
            // 1 is the value the XML builders also write when no branch is selected, so after a
            // clear the schemes start out set for all branches.
            _viewModel._normalSchemesData.SelectAll = 1;
            _viewModel._comboSchemesData.SelectAll = 1;
            _viewModel._billSchemesData.SelectAll = 1;
            _viewModel._normalSchemesData.selectedBranchList.Clear();
            _viewModel._comboSchemesData.selectedCSBranchList.Clear();
            _viewModel._billSchemesData.selectedBSBranchList.Clear();
        }

        /// <summary>
        /// Returns true only when the quantity grid has a row beyond the entry row, the from-date
        /// is not after the to-date (equal dates pass), and ValidationForNSQty accepts the rows. A
        /// wrong date order or a rejected row shows a warning. A grid with only its entry row
        /// returns false silently, so SaveMechanism skips this part without a message. The
        /// validators below follow the same pattern for their own grids.
        /// </summary>
        private bool ValidateNS()
        {
            if (_viewModel._normalSchemesQtyDataSource.Count > 1)
            {
                if (_viewModel._normalSchemesData.FromDate <= _viewModel._normalSchemesData.ToDate)
                {
                    if (ValidationForNSQty())
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Normal Schemes, Please enter valid schemes.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Normal Schemes, Please select the valid dates.");
                }
            }
            return false;
        }
        /// <summary>
        /// Same pattern as ValidateNS for the discount grid, using the shared normal-scheme dates
        /// and ValidationForNSDiscount.
        /// </summary>
        private bool ValidateNSDiscount()
        {
            if (_viewModel._normalSchemesDiscountDataSource.Count > 1)
            {
                if (_viewModel._normalSchemesData.FromDate <= _viewModel._normalSchemesData.ToDate)
                {
                    if (ValidationForNSDiscount())
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Normal Schemes, Please enter valid schemes.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Normal Schemes, Please select the valid dates.");
                }
            }
            return false;
        }
        /// <summary>
        /// Same pattern for the quantity-based discount grid, with ValidationForQtyBaseDiscount
        /// deciding on the rows.
        /// </summary>
        private bool ValidateNSQtyBaseDiscount()
        {
            if (_viewModel._normalSchemesQtyBaseDataSource.Count > 1)
            {
                if (_viewModel._normalSchemesData.FromDate <= _viewModel._normalSchemesData.ToDate)
                {
                    if (ValidationForQtyBaseDiscount())
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Normal Schemes, Please enter valid schemes.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Normal Schemes, Please select the valid dates.");
                }
            }
            return false;
        }
        /// <summary>
        /// Uses the combo-scheme dates rather than the normal-scheme ones. After
        /// ValidationForCSDiscount passes, ValidationForRepeatedProducts must also pass. When that
        /// second check fails, this method returns false without a warning of its own.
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
                        {
                            return true;
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Combo Schemes, Please enter valid schemes.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Combo Schemes, Please select the valid dates.");
                }
            }
            return false;
        }
        /// <summary>
        /// Same pattern for bill schemes, checked against the bill-scheme date range.
        /// </summary>
        private bool ValidateBS()
        {
            if (_viewModel._billSchemesDataSource.Count > 1)
            {
                if (_viewModel._billSchemesData.FromDate <= _viewModel._billSchemesData.ToDate)
                {
                    if (ValidationForBSDiscount())
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Bill Schemes, Please enter valid schemes.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Bill Schemes, Please select the valid dates.");
                }
            }
            return false;
        }
        /// <summary>
        /// Least MRP discount variant of the same pattern. Its warnings name that scheme so the
        /// user can tell which normal-scheme grid failed.
        /// </summary>
        private bool ValidateNSLMRPD()
        {
            if (_viewModel._normalSchemesLMRPDataSource.Count > 1)
            {
                if (_viewModel._normalSchemesData.FromDate <= _viewModel._normalSchemesData.ToDate)
                {
                    if (ValidationForNSLMRPD())
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Normal Schemes, Please enter valid Least MRP Discount Scheme.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Normal Schemes, Please select the valid dates in Least MRP Discount Scheme.");
                }
            }
            return false;
        }
        /// <summary>
        /// Fixed-rate variant of the same pattern, over the grid that InsertNSFRDDataGridRowData
        /// and DeleteNSFRDDataGridRowData edit.
        /// </summary>
        private bool ValidateNSFRD()
        {
            if (_viewModel._normalSchemesFRDataSource.Count > 1)
            {
                if (_viewModel._normalSchemesData.FromDate <= _viewModel._normalSchemesData.ToDate)
                {
                    if (ValidationForNSFRD())
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Normal Schemes, Please enter valid Fixed Rate scheme.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Normal Schemes, Please select the valid dates in Fixed Rate Scheme");
                }
            }
            return false;
        }
        /// <summary>
        /// Saves at most one normal-scheme variant, then combo schemes, then bill schemes, each one
        /// on its own. A failed or empty part does not stop the later ones, so one click can
        /// produce up to three separate saves, each with its own voucher and trans id.
        /// </summary>
        private void SaveMechanism()
        {
            // _transId and _menuItemId are fields read later by InsertVouchertable and the XML
            // builders. They must be set before either is called.
            _transId = 0;
            _menuItemId = Convert.ToInt32(MenuItemId.SchemesNOffers);
            bool isSaved = false;
            // Only the branch matching the selected normal scheme type runs. If the type matches
            // none of the five, no normal scheme is saved, but combo and bill are still tried.
            if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.NormalScheme)))
            {
                if (ValidateNS())
                {
                    // The trans id is fetched and incremented again for every part that saves, not
                    // reused. It is set before the voucher insert because both the voucher XML and
                    // the scheme XML carry it.
                    _transId = Convert.ToInt64(ch.GetTransIdByRequiredUserAndBranch(10)) + 1;
                    // The scheme XML is sent only when the voucher insert returns null or an empty
                    // string. Any other returned text skips this part, and isSaved stays
                    // unchanged.
                    if (string.IsNullOrEmpty(InsertVouchertable()))
                    {
                        var nsqtyxml = GetNSQtyXelement();
                        // The result of this call is not examined. isSaved becomes true once the
                        // voucher insert has succeeded.
                        dch.GetResultFromDataBase(SPName.USP_SCHEMESOFFERSENTRY.ToString(), nsqtyxml, TransType.Save.ToString());
                        isSaved = true;
                    }
                }
            }
            else if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.NormalSchemeDiscount)))
            {
                if (ValidateNSDiscount())
                {
                    _transId = Convert.ToInt64(ch.GetTransIdByRequiredUserAndBranch(10)) + 1;
                    if (string.IsNullOrEmpty(InsertVouchertable()))
                    {
                        var nsdiscountxml = GetNSDiscountXelement();
                        dch.GetResultFromDataBase(SPName.USP_SCHEMESOFFERSENTRY.ToString(), nsdiscountxml, TransType.Save.ToString());
                        isSaved = true;
                    }
                }
            }
            else if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.NormalSchemeQtyBaseDiscount)))
            {
                if (ValidateNSQtyBaseDiscount())
                {
                    _transId = Convert.ToInt64(ch.GetTransIdByRequiredUserAndBranch(10)) + 1;
                    if (string.IsNullOrEmpty(InsertVouchertable()))
                    {
                        var nsqtybasediscountxml = GetNSQtyBaseDiscountXelement();
                        dch.GetResultFromDataBase(SPName.USP_SCHEMESOFFERSENTRY.ToString(), nsqtybasediscountxml, TransType.Save.ToString());
                        isSaved = true;
                    }
                }
            }
            else if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.NormalSchemeLMRPDiscount)))
            {
                if (ValidateNSLMRPD())
                {
                    _transId = Convert.ToInt64(ch.GetTransIdByRequiredUserAndBranch(10)) + 1;
                    if (string.IsNullOrEmpty(InsertVouchertable()))
                    {
                        var nslmrpxml = GetNSLMRPXelement();
                        dch.GetResultFromDataBase(SPName.USP_SCHEMESOFFERSENTRY.ToString(), nslmrpxml, TransType.Save.ToString());
                        isSaved = true;
                    }
                }
            }
            else if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.NormalSchemeFixedRate)))
            {
                if (ValidateNSFRD())
                {
                    _transId = Convert.ToInt64(ch.GetTransIdByRequiredUserAndBranch(10)) + 1;
                    if (string.IsNullOrEmpty(InsertVouchertable()))
                    {
                        var nsfrxml = GetNSFRXelement();
                        dch.GetResultFromDataBase(SPName.USP_SCHEMESOFFERSENTRY.ToString(), nsfrxml, TransType.Save.ToString());
                        isSaved = true;
                    }
                }
            }
            // Combo schemes are tried whatever happened with the normal scheme, so warnings from
            // several parts can appear one after another.
            if (ValidateCS())
            {
                _transId = Convert.ToInt64(ch.GetTransIdByRequiredUserAndBranch(10)) + 1;
                if (string.IsNullOrEmpty(InsertVouchertable()))
                {
                    var csxml = GetCSXelement();
                    dch.GetResultFromDataBase(SPName.USP_SCHEMESOFFERSENTRY.ToString(), csxml, TransType.Save.ToString());
                    isSaved = true;
                }
            }
            // Bill schemes follow the same steps, with their own trans id and voucher.
            if (ValidateBS())
            {
                _transId = Convert.ToInt64(ch.GetTransIdByRequiredUserAndBranch(10)) + 1;
                if (string.IsNullOrEmpty(InsertVouchertable()))
                {
                    var bsxml = GetBSXelement();
                    dch.GetResultFromDataBase(SPName.USP_SCHEMESOFFERSENTRY.ToString(), bsxml, TransType.Save.ToString());
                    isSaved = true;
                }
            }
            // The screen is cleared only when something saved, so a failed validation keeps
            // the entered rows after its warning.
            if (isSaved)
            {
                // isSaved is true if any one part saved. If another part failed validation in the
                // same run, its grid is cleared here as well.
                ClearProcess();
                msh.MessageBox(MessageType.Warning, "Saved successfully.");
            }
        }
        /// <summary>
        /// Builds the voucher XML for the current _menuItemId and _transId and sends it with the
        /// Insert transaction type. It returns the procedure's text result, and callers treat an
        /// empty or null result as success.
        /// </summary>
        private string InsertVouchertable()
        {
            var voucherXml = ch.GetAdvancedVoucherDataXElement(_menuItemId, "Scheme", 0, 0, false, _transId, 0);
            var result = dch.GetResultFromDataBase(SPName.USP_SCHEMESOFFERSENTRY.ToString(), voucherXml, TransType.Insert.ToString());
            return result;
        }

        #endregion

        #region Selectors

        /// <summary>
        /// Builds the save XML for the normal quantity (free-product) scheme. The root Schemes
        /// element holds the dates, branch mode and scheme types. An optional Branch list follows,
        /// then one SchemesData element per entered row.
        /// </summary>
        private XElement GetNSQtyXelement()
        {
            // This writes SelectAll back to the view model: 0 when specific branches are picked, 1
            // otherwise. The value therefore always follows the current branch list, whatever was
            // stored before.
            if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
            {
                _viewModel._normalSchemesData.SelectAll = 0;
            }
            else
            {
                _viewModel._normalSchemesData.SelectAll = 1;
            }
            XElement nsQtyMstHdXml = new XElement("Schemes",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("FromDate", _viewModel._normalSchemesData.FromDate.ToString("MM-dd-yyyy")),
                            new XAttribute("ToDate", _viewModel._normalSchemesData.ToDate.ToString("MM-dd-yyyy")),
                            new XAttribute("SelectAll", _viewModel._normalSchemesData.SelectAll),
                            new XAttribute("SchemeProType", _viewModel._normalSchemesData.SchemePropertyType.Id),
                            new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.NormalScheme)));
            // The Branch list is added only in specific-branch mode. With SelectAll 1, the XML
            // carries no branch ids.
            if (_viewModel._normalSchemesData.SelectAll.Equals(0))
            {
                if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
                {
                    XElement nsQtyBranchMstHdXml = new XElement("Branch");
                    foreach (var item in _viewModel._normalSchemesData.selectedBranchList)
                    {
                        XElement nsQtyBranchMstDtXml = new XElement("BranchData",
                            new XAttribute("BranchId", item.BranchId));
                        nsQtyBranchMstHdXml.Add(nsQtyBranchMstDtXml);
                    }
                    nsQtyMstHdXml.Add(nsQtyBranchMstHdXml);
                }

            }
            // rowNo counts from 1 and becomes the RNo attribute. A row is written only while Count
            // is greater than rowNo, so the last row is never sent. For example, with 3 rows, RNo
            // 1 and 2 are written and the third is skipped.
            int rowNo = 0;
            foreach (var item in _viewModel._normalSchemesQtyDataSource)
            {
                rowNo++;
                if (_viewModel._normalSchemesQtyDataSource.Count > rowNo)
                {
                    XElement nsQtyMstDtXml = new XElement("SchemesData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowNo),
                            new XAttribute("ProductId", item.Product.Id),
                            new XAttribute("Qty", item.Qty),
                            new XAttribute("SRate", item.SRate),
                            new XAttribute("IsSameProduct", item.IsSameProduct),
                            new XAttribute("FreeProduct", item.FreeProduct.Id),
                            new XAttribute("FreeQty", item.FreeQty),
                            new XAttribute("IsBarcodeWise", item.IsBarcodeWise),
                            new XAttribute("SKUCode", item.SKUCode),
                            new XAttribute("EANCode", item.EANCode),
                            new XAttribute("PLUCode", item.PLUCode),
                            new XAttribute("IsFreeProductBarcodeWise", item.IsFreeProductBarcodeWise),
                            new XAttribute("FreeProductBarcode", item.FreeProductBarocde));
                    // Only products ticked in the row's combo checkbox list are nested, as a
                    // Product element of ProductData ids. Rows with none ticked get no Product
                    // element.
                    var selectedComboCheckboxProducts = item.ComboCheckBoxProductList.Where(x => x.Selected).ToList();
                    if (selectedComboCheckboxProducts != null && selectedComboCheckboxProducts.Count > 0)
                    {
                        XElement comboCheckMstDtXml = new XElement("Product");
                        foreach (var combodata in selectedComboCheckboxProducts)
                        {
                            XElement nsQtyBranchMstDtXml = new XElement("ProductData",
                                new XAttribute("ProductId", combodata.Id));
                            comboCheckMstDtXml.Add(nsQtyBranchMstDtXml);
                        }
                        nsQtyMstDtXml.Add(comboCheckMstDtXml);
                    }
                    nsQtyMstHdXml.Add(nsQtyMstDtXml);
                }
            }
            return nsQtyMstHdXml;
        }

        /// <summary>
        /// Builds the same shape of XML as GetNSQtyXelement, including its side effect on SelectAll
        /// and the skipping of the last row. Here SchemeType is the discount type, and each row
        /// carries DiscPercentage and Discount instead of the free-product fields.
        /// </summary>
        private XElement GetNSDiscountXelement()
        {
            if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
            {
                _viewModel._normalSchemesData.SelectAll = 0;
            }
            else
            {
                _viewModel._normalSchemesData.SelectAll = 1;
            }
            XElement nsDiscountMstHdXml = new XElement("Schemes",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("FromDate", _viewModel._normalSchemesData.FromDate.ToString("MM-dd-yyyy")),
                            new XAttribute("ToDate", _viewModel._normalSchemesData.ToDate.ToString("MM-dd-yyyy")),
                            new XAttribute("SelectAll", _viewModel._normalSchemesData.SelectAll),
                            new XAttribute("SchemeProType", _viewModel._normalSchemesData.SchemePropertyType.Id),
                            new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.NormalSchemeDiscount)));
            if (_viewModel._normalSchemesData.SelectAll.Equals(0))
            {
                if (_viewModel._normalSchemesData.selectedBranchList != null && _viewModel._normalSchemesData.selectedBranchList.Count > 0)
                {
                    XElement nsDiscountBranchMstHdXml = new XElement("Branch");
                    foreach (var item in _viewModel._normalSchemesData.selectedBranchList)
                    {
                        XElement nsDiscountBranchMstDtXml = new XElement("BranchData",
                            new XAttribute("BranchId", item.BranchId));
                        nsDiscountBranchMstHdXml.Add(nsDiscountBranchMstDtXml);
                    }
                    nsDiscountMstHdXml.Add(nsDiscountBranchMstHdXml);
                }

            }
            // The same 1-based RNo counting applies: for N rows, RNo 1 to N-1 are written.
            int rowNo = 0;
            foreach (var item in _viewModel._normalSchemesDiscountDataSource)
            {
                rowNo++;
                if (_viewModel._normalSchemesDiscountDataSource.Count > rowNo)
                {
                    XElement nsQtyMstDtXml = new XElement("SchemesData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowNo),
                            new XAttribute("ProductId", item.Product.Id),
                            new XAttribute("Qty", item.Qty),
                            new XAttribute("SRate", item.SRate),
                            new XAttribute("DiscPercentage", item.DiscPercentage),
                            new XAttribute("Discount", item.Discount),
                            new XAttribute("IsBarcodeWise", item.IsBarcodeWise),
                            new XAttribute("SKUCode", item.SKUCode),
                            new XAttribute("EANCode", item.EANCode),
                            new XAttribute("PLUCode", item.PLUCode));
                    var selectedComboCheckboxProducts = item.ComboCheckBoxProductList.Where(x => x.Selected).ToList();
                    if (selectedComboCheckboxProducts != null && selectedComboCheckboxProducts.Count > 0)
                    {
                        XElement comboCheckMstDtXml = new XElement("Product");
                        foreach (var combodata in selectedComboCheckboxProducts)
                        {
                            XElement nsDiscountBranchMstDtXml = new XElement("ProductData",
                                new XAttribute("ProductId", combodata.Id));
                            comboCheckMstDtXml.Add(nsDiscountBranchMstDtXml);
                        }
                        nsQtyMstDtXml.Add(comboCheckMstDtXml);
                    }
                    nsDiscountMstHdXml.Add(nsQtyMstDtXml);
                }
            }
            return nsDiscountMstHdXml;
        }

        #endregion
    }
}
