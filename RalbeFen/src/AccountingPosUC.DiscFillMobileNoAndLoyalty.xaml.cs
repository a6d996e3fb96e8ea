/*
 * Handles discount spreading, customer and loyalty lookups by mobile or card number, and row
 * deletion and focus in the point-of-sale grid, all through the shared view model's header,
 * summary and body data. Discount handlers write Disc or DiscRate into body lines, and a rate is
 * applied only after IsValidDiscRate accepts it. Lookups build a small XML request, send it
 * through dch to a stored procedure, and copy attributes of the returned XML into header and
 * summary fields. Deleting a line also removes the free lines that point at it, then recomputes
 * the summary, duplicates, disc rate and, when enabled, every product scheme.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GarlaRex.ControlFactory;
using DevExpress.Xpf.Grid;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class AccountingPosUC : UserControl, ITransaction
    {
        /// <summary>
        /// Swaps in a new collection that holds only lines whose PendingTypeId differs from the
        /// argument, e.g. ids 0, 2, 2, 3 with pendingTypeId 2 leave the lines with 0 and 3.
        /// </summary>
        private void ClearTheFilledPendingData(int pendingTypeId)
        {
            _viewModel._bodyDataSource = new ObservableCollection<AccountingPOSBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }

        private void btnDiscFill_Click(object sender, RoutedEventArgs e)
        {
            // The button and Enter in the discount amount box both run the same distribution
            // routine.
            DiscAmountFillProcess();
        }

        /// <summary>
        /// Spreads the header DiscAmount over the body lines, writing each line's Disc value.
        /// </summary>
        private void DiscAmountFillProcess()
        {
            decimal totalGross;
            // With a null or empty body nothing is written.
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                totalGross = 0;
                // A single line gets the whole header amount, provided its product id is positive.
                // Each Select here and below only runs its assignment lambda because ToList forces
                // the deferred query to execute.
                if (_viewModel._bodyDataSource.Count == 1)
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.Disc = _viewModel._headerData.DiscAmount; return x; }).ToList();
                else
                {
                    // The sum covers every line, while only lines with a positive product id
                    // receive a share.
                    totalGross = _viewModel._bodyDataSource.Sum(x => x.Gross);
                    // Decimal division by zero throws, so a zero total skips the split and leaves
                    // existing Disc values as they were. Otherwise each share is Gross / total *
                    // DiscAmount, e.g. gross 300 and 100 with amount 40 give 30 and 10.
                    if (totalGross != 0)
                        _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.Disc = (x.Gross / totalGross) * _viewModel._headerData.DiscAmount; return x; }).ToList();
                }
            }
        }



        /// <summary>
        /// On Enter, copies the header discount percentage into DiscRate, using the same rules as
        /// btnCopyFill_Click.
        /// </summary>
        private void txtDiscPercentage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (IsValidDiscRate())
                {
                    // With DFCV set, the rate goes only to product lines whose Disc is still zero,
                    // so lines that already carry an amount discount keep it. Without it, every
                    // product line is overwritten.
                    if (_viewModel._headerData.DFCV)
                    {
                        _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Disc == 0).Select(x => { x.DiscRate = _viewModel._headerData.DiscPercentage; return x; }).ToList();
                    }
                    else
                    {
                        _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.DiscRate = _viewModel._headerData.DiscPercentage; return x; }).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Only the Return key triggers the spread. Other keys just edit the amount.
        /// </summary>
        private void txtDiscAmount_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                DiscAmountFillProcess();
            }
        }

        /// <summary>
        /// Repeats the Enter logic of the percentage box, so a change to either rule should be made
        /// in both places.
        /// </summary>
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidDiscRate())
            {
                if (_viewModel._headerData.DFCV)
                {
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Disc == 0).Select(x => { x.DiscRate = _viewModel._headerData.DiscPercentage; return x; }).ToList();
                }
                else
                {
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.DiscRate = _viewModel._headerData.DiscPercentage; return x; }).ToList();
                }
            }
        }

        //Discount percentage validation
        private bool IsValidDiscRate()
        {
            // Admin users are judged by PercentageHelper.DiscPercValidation. Others are held to
            // the session's maximum rate, inclusive: with a maximum of 10, 10 passes and 10.5
            // fails. A failed check resets the header percentage to 0 before returning false, so
            // callers change no line.
            if (UserValidationHelper.ValidationForAdminUser())
            {
                if (PercentageHelper.DiscPercValidation(_viewModel._headerData.DiscPercentage))
                {
                    return true;
                }
                _viewModel._headerData.DiscPercentage = 0;
            }
            else
            {
                if (_viewModel._headerData.DiscPercentage <= LoginUserSession._userMaxDiscRate)
                {
                    return true;
                }
                _viewModel._headerData.DiscPercentage = 0;
            }
            return false;
        }

        //mobile no field functionalities
        #region Customer details with MobileNO

        private void txtMobileNo_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Leaving the box and pressing Enter run the same lookup. The loyalty option takes
        /// precedence over the plain customer-name fetch, and with both options off nothing
        /// happens.
        /// </summary>
        private void txtMobileNo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableLoyalityPoints)
                GetCustomerLoyalityPointsAndCustomerInfobyMobileNo();
            else if (LoginUserOptions.FetchCustomerNameByMobileNo)
                GetCustomerDataBasedOnMobileNumber();
        }

        /// <summary>
        /// Mirrors txtMobileNo_LostFocus for the Return key, so both paths stay in step.
        /// </summary>
        private void txtMobileNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (LoginUserOptions.EnableLoyalityPoints)
                    GetCustomerLoyalityPointsAndCustomerInfobyMobileNo();
                else if (LoginUserOptions.FetchCustomerNameByMobileNo)
                   GetCustomerDataBasedOnMobileNumber();
            }
        }

        //Getting loyality points and customer details based on mobileNo
        private void GetCustomerLoyalityPointsAndCustomerInfobyMobileNo()
        {
            // Clearing with fromCard false keeps the typed mobile number but empties the card
            // number and the customer fields, so a lookup that finds nothing leaves no data from
            // an earlier customer.
            ClearValuesOfLoyalityPoints(false);
            if (!string.IsNullOrEmpty(_viewModel._headerData.MobileNo))
            {
                // Sends a LoyalityPoints root holding one LoyalityPointsData element whose
                // MobileNo attribute carries the number.
                XElement xeleData = new XElement("LoyalityPoints", new XElement("LoyalityPointsData", new XAttribute("MobileNo", _viewModel._headerData.MobileNo)));
                string result = dch.GetResultFromDataBase(SPName.SP_I_SELECT_FROM_LOYALITY_POINTS_XML.ToString(), xeleData, TransType.SELECT_WITH_STRING.ToString());

                // An empty result leaves the fields in the cleared state set above.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xeleResult = XElement.Parse(result);
                    // Children are dispatched by element name: LoyalityPointsData fills points,
                    // party and card number, while CollectionData fills only name, mobile and
                    // email. Other names are ignored. When both appear they run in document order,
                    // and the later one overwrites the shared fields.
                    foreach (XElement xele in xeleResult.Elements())
                    {
                        if (xele.Name.ToString() == "LoyalityPointsData")
                        {
                            LoyaltyPoints(xele, true) ;
                        }
                        if (xele.Name.ToString() == "CollectionData")
                        {
                            WithoutLoyalityCard(xele);
                        }
                    }
                }
            }
        }

        //Clearing the values of loyalitypoints
        private void ClearValuesOfLoyalityPoints(bool fromCard)
        {
            // The party combo is re-enabled because a successful card lookup disables it.
            comboParty.IsEnabled = true;
            // The points are reset when any of the three values is nonzero.
            if (_viewModel._summaryData.AvailableLoyalityPoints != 0 || _viewModel._summaryData.RedimLoyalityPoints != 0 || _viewModel._summaryData.RedimValue != 0)
            {
                _viewModel._summaryData.AvailableLoyalityPoints = 0;
                _viewModel._summaryData.RedimLoyalityPoints = 0;
                _viewModel._summaryData.RedimValue = 0;
            }
            // Clears the identifier the user did not type: a card lookup blanks the mobile number
            // and keeps the card number, and a mobile lookup does the reverse.
            if (!fromCard)
                _viewModel._headerData.CardNo = string.Empty;
            else
                _viewModel._headerData.MobileNo=string.Empty;
            // Party, Broker, Waybill and Vehicle are not reset here.
            _viewModel._headerData.Customer = string.Empty;
            _viewModel._headerData.Address1 = string.Empty;
            _viewModel._headerData.Address2 = string.Empty;
            _viewModel._headerData.Address3 = string.Empty;
            _viewModel._headerData.Email = string.Empty;
            _viewModel._headerData.RefBillNo = string.Empty;
        }

        /// <summary>
        /// Copies only the attributes that are present, so absent ones keep their cleared values.
        /// Points and party are not touched.
        /// </summary>
        private void WithoutLoyalityCard(XElement xele)
        {
            if (xele.Attribute("CustomerName") != null) _viewModel._headerData.Customer = xele.Attribute("CustomerName").Value;
            if (xele.Attribute("MobileNo") != null) _viewModel._headerData.MobileNo = xele.Attribute("MobileNo").Value;
            if (xele.Attribute("Email") != null) _viewModel._headerData.Email = xele.Attribute("Email").Value;
        }
        //Loyalty points by card and mobileno
        public void LoyaltyPoints(XElement xele, bool mode)
        {
            // MstId and AvailablePoints are read without a null check, so a response lacking
            // either throws NullReferenceException. The party fetched by id is then matched
            // against PartyList before it is assigned.
            CommonMstData party = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("MstId").Value);
            _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(party, _viewModel.PartyList);
            _viewModel._summaryData.AvailableLoyalityPoints = Convert.ToDecimal(xele.Attribute("AvailablePoints").Value);
            // Loading a fresh balance always resets the redeemed points and redeemed value to 0.
            _viewModel._summaryData.RedimLoyalityPoints = 0;
            _viewModel._summaryData.RedimValue = 0;
            if (xele.Attribute("CustomerName") != null) _viewModel._headerData.Customer = xele.Attribute("CustomerName").Value;
            // The mobile lookup passes true, so the card number returned for that customer is
            // copied too.
            if (mode)
            {
                if (xele.Attribute("CardNo") != null) _viewModel._headerData.CardNo = xele.Attribute("CardNo").Value;
            }
            if (xele.Attribute("MobileNo") != null) _viewModel._headerData.MobileNo = xele.Attribute("MobileNo").Value;
            if (xele.Attribute("Address1") != null) _viewModel._headerData.Address1 = xele.Attribute("Address1").Value;
            if (xele.Attribute("Address2") != null) _viewModel._headerData.Address2 = xele.Attribute("Address2").Value;
            if (xele.Attribute("Address3") != null) _viewModel._headerData.Address3 = xele.Attribute("Address3").Value;
            if (xele.Attribute("Email") != null) _viewModel._headerData.Email = xele.Attribute("Email").Value;
            if (xele.Attribute("RefBillNo") != null) _viewModel._headerData.RefBillNo = xele.Attribute("RefBillNo").Value;
            // Address1-3 are mirrored into Broker, Waybill and Vehicle after the copies above.
            // When an address attribute is absent, these fields receive the cleared empty value.
            // GetCustomerDataBasedOnMobileNumber maps the same three fields the other way.
            _viewModel._headerData.Broker = _viewModel._headerData.Address1;
            _viewModel._headerData.Waybill = _viewModel._headerData.Address2;
            _viewModel._headerData.Vehicle = _viewModel._headerData.Address3;
            ch.AvailablePointsBackGroundStatus(_viewModel._summaryData.AvailableLoyalityPoints, _viewModel._loyalityPointsDefData.MinimumPoints, txtAvailableLoyalityPoints, Brushes.Red);
        }

        //Getting userDetails against mobileNo
        public void GetCustomerDataBasedOnMobileNumber()
        {
            // Unlike the loyalty path, nothing is cleared first, so an empty result keeps the
            // previous customer's fields. The request also carries the form's MenuItemId.
            if (!string.IsNullOrEmpty(_viewModel._headerData.MobileNo))
            {
                XElement xeleData = new XElement("Customer", new XElement("CustomerData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                                     new XAttribute("MobileNo", _viewModel._headerData.MobileNo)));
                string result = dch.GetResultFromDataBase(SPName.SP_I_SELECT_FROM_CUSTOMER_SETTING_IF_NOT_EXIST_SELECT_FROM_BRANCH_XML.ToString(), xeleData, TransType.SELECT_CUSTOMERDATA_BASED_MOBILENO.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement xeleResult = XElement.Parse(result);
                    // Each child overwrites the same header fields, so the last element wins. All
                    // five attributes are read without null checks, and a missing one throws
                    // NullReferenceException. Broker, Waybill and Vehicle land in Address1,
                    // Address2 and Address3.
                    foreach (XElement xele in xeleResult.Elements())
                    {
                        _viewModel._headerData.Customer = xele.Attribute("Customer").Value;
                        _viewModel._headerData.Email = xele.Attribute("Email").Value;
                        _viewModel._headerData.Address1 = xele.Attribute("Broker").Value;
                        _viewModel._headerData.Address2 = xele.Attribute("Waybill").Value;
                        _viewModel._headerData.Address3 = xele.Attribute("Vehicle").Value;
                    }
                }
            }
        }

        #endregion Customer details with MobileNO

        //Setting the border(rowfocus) for the dataGridRow
        private void GetBorderRowFocus(int index)
        {
            // Selects the row at index and deselects every other row. A negative index skips the
            // selection but still deselects all rows, and rows for which GetRow returns null are
            // skipped.
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                int r = index;
                if (r >= 0 && dgBody.ItemsSource != null)
                {
                    DataGridRow row = DataGridHelper.GetRow(dgBody, r);
                    if (row != null)
                    {
                        row.IsSelected = true;

                    }

                }
                foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                {

                    // IndexOf gives each item's first position in the collection, and that
                    // position is compared with the target index.
                    if (_viewModel._bodyDataSource.IndexOf(data) != r)
                    {
                        DataGridRow row = DataGridHelper.GetRow(dgBody, _viewModel._bodyDataSource.IndexOf(data));
                        if (row != null)
                        {
                            row.IsSelected = false;
                        }
                    }


                }

            }
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        //Focus on recently added product
        private void ShowingFocusOnRecentlyAddedProduct(int index)
        {
            // Any exception in this method is shown to the user as an error message instead of
            // propagating.
            try
            {
                if (dgBody != null)
                {
                    //============================================================
                    //Finding the first visisble and enabled columns index
                    int indexOfVisisbleColumnInDataGrid = 0;
                    // Columns[0] throws on a grid with no columns, and the catch below reports
                    // that.
                    DataGridColumn firstDataGridColumn = dgBody.Columns[0];
                    // Looks for the first column that is visible and editable. If none qualifies,
                    // the loop ends with the index equal to Columns.Count, and that value is
                    // passed to GetCell.
                    for (indexOfVisisbleColumnInDataGrid = 0; indexOfVisisbleColumnInDataGrid < dgBody.Columns.Count; indexOfVisisbleColumnInDataGrid++)
                    {
                        firstDataGridColumn = dgBody.Columns[indexOfVisisbleColumnInDataGrid];
                        if (firstDataGridColumn != null && firstDataGridColumn.Visibility == Visibility.Visible  && !firstDataGridColumn.IsReadOnly)
                        {
                            break;
                        }
                    }

                    //============================================================
                    int r = index;
                    // A null cell skips the focus and scroll steps, but the barcode box still gets
                    // focus.
                    DataGridCell cell = DataGridHelper.GetCell(dgBody, r, indexOfVisisbleColumnInDataGrid);
                    if (cell != null)
                    {
                        cell.Focus();
                        // ScrollIntoView is given both the current item and the current column, so
                        // this step runs only when both are set.
                        if (dgBody.CurrentItem != null && dgBody.CurrentColumn != null)
                        {
                            svDataGrid.ScrollToVerticalOffset(1);
                            dgBody.ScrollIntoView(dgBody.CurrentItem, dgBody.CurrentColumn);
                        }
                    }
                    // Focus always ends in the barcode box, so the next scan can follow at once
                    // after the cell was brought into view.
                    txtBarcode.Focus();
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #region LoyalityPoints

        private void GetCustomerLoyalityPointsInfo()
        {
            // Looks up the balance by card number through the LCardNo attribute. An empty card
            // number does nothing.
            if (!string.IsNullOrEmpty(_viewModel._headerData.CardNo))
            {
                XElement xeleData = new XElement("LoyalityPoints", new XElement("LoyalityPointsData", new XAttribute("LCardNo", _viewModel._headerData.CardNo)));
                string result = dch.GetResultFromDataBase(SPName.SP_I_SELECT_FROM_CUSTOMER_SETTING_IF_NOT_EXIST_SELECT_FROM_BRANCH_XML.ToString(), xeleData, TransType.SELECT_WITHOUT_STRING_WITH_GRID.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement xeleResult = XElement.Parse(result);
                    // Every returned element sets the party and balance, so the last element wins.
                    // MstId and AvailablePoints are read without null checks.
                    foreach (XElement xele in xeleResult.Elements())
                    {
                        CommonMstData party = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("MstId").Value);
                        _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(party, _viewModel.PartyList);
                        _viewModel._summaryData.AvailableLoyalityPoints = Convert.ToDecimal(xele.Attribute("AvailablePoints").Value);
                        _viewModel._summaryData.RedimLoyalityPoints = 0;
                        _viewModel._summaryData.RedimValue = 0;
                    }
                    // A matched card fixes the party, so the combo is locked until
                    // ClearValuesOfLoyalityPoints enables it again.
                    comboParty.IsEnabled = false;
                    newCard = false;
                }
                else
                {
                    //No Card Then
                    newCard = true;
                    // With no match, the card is marked new and the party reverts to the
                    // configured default. Party is set to null first, so the assignment passes
                    // through an empty value even if the default is already selected.
                    comboParty.IsEnabled = _viewModel.isPartyEnabled;
                    _viewModel._headerData.Party = null;
                    _viewModel._headerData.Party = _viewModel._configurationParty;
                    _viewModel._summaryData.AvailableLoyalityPoints = 0;
                    _viewModel._summaryData.RedimLoyalityPoints = 0;
                    _viewModel._summaryData.RedimValue = 0;
                }
            }
        }

        #endregion LoyalityPoints

        //Clearing the pending data by changing Branch
        #region For Pending
        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            // Keeps only lines whose PendingTypeId is 0, and only when there is more than one
            // line, so a single pending line survives. The grid's ItemsSource is re-pointed
            // because a new collection instance replaces the old one.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                _viewModel._bodyDataSource = new ObservableCollection<AccountingPOSBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());
                dgBody.ItemsSource = _viewModel._bodyDataSource;
            }
            // The summary is recomputed even when no line was removed. Adjusted is reset only for
            // a new transaction with AdjustSalesOrderValue on.
            _viewModel.UpdateSummaryData();
            if (!editMode)
            {
                if (LoginUserOptions.AdjustSalesOrderValue) _viewModel._summaryData.Adjusted = 0;
            }
        }
        #endregion For Pending

        #region DataGryd Events

        /// <summary>
        /// Gives the same 1-based row numbering as dgBody_LoadingRow.
        /// </summary>
        public void dgArticles_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

      

        //deleting the selected row in grid view using key[Delete]
        private void dgArticles_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete acts only in FullRow mode, which dgRNo_MouseLeftButtonUp turns on. This guard
            // keeps Delete inside a cell from removing the row.
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    if (_viewModel._bodyDataSource.Count > 0)
                    {
                        // The line comes from the current cell, not from SelectedItem.
                        AccountingPOSBodyData pData = dgBody.CurrentCell.Item as AccountingPOSBodyData;
                        if (pData != null)
                        {
                            // A positive RefProductRNo marks a free scheme line that points at its
                            // parent line's 1-based row number, and such a line cannot be deleted
                            // here.
                            if (pData.RefProductRNo > 0)
                            {
                                msh.MessageBox(MessageType.Warning, "This is a free product on scheme.So please delete it from scheme window. ", true);                              
                            }
                            else
                            {
                                //Validation for RNo infree Product
                                if (msh.MessageBox(MessageType.Warning, "Are you sure, want to delete the Row?",true))
                                {
                                    // Finds the free lines that point at the parent, e.g. a parent
                                    // at index 2 is row 3, so lines with RefProductRNo 3 are
                                    // removed. The lookup runs before any removal because removing
                                    // lines shifts positions.
                                    List<AccountingPOSBodyData> lstBodyData = _viewModel._bodyDataSource.Where(x => x.RefProductRNo.Equals(_viewModel._bodyDataSource.IndexOf(pData) + 1)).ToList();
                                    if (lstBodyData != null && lstBodyData.Count > 0)
                                    {
                                        foreach (AccountingPOSBodyData data in lstBodyData)
                                        {
                                            _viewModel._bodyDataSource.Remove(data);
                                        }
                                    }
                                    // The parent is removed after its free lines, and the row
                                    // headers are then renumbered for the new count.
                                    _viewModel._bodyDataSource.Remove(pData);
                                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                    // The deleted line is added to beforeEditingList.
                                    _viewModel.beforeEditingList.Add(pData);
                                    msh.MessageBox(MessageType.Warning, "Row deleted successfully");
                                    // Summary, duplicate handling and the header disc rate are
                                    // recomputed in this order after the removal.
                                    _viewModel.UpdateSummaryData();
                                    _viewModel.DoNotAllowDuplicateProductsInSales();
                                    _viewModel._headerData.GetDiscRateUsingDiscStructureProperties();
                                    // Removing a line can change which schemes qualify, so all
                                    // five scheme kinds are re-applied to every remaining line.
                                    if (LoginUserOptions.EnableProductWiseSchemes)
                                    {
                                        foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                                        {
                                            _viewModel.ApplyDiscSchemes(data);
                                            _viewModel.ApplyQtyBaseDiscSchemes(data);
                                            _viewModel.ApplyComboSchemes(data);
                                            _viewModel.ApplyLeastMRPDiscSchemes(data);
                                            _viewModel.ApplyFixedRateDiscSchemes(data);
                                        }
                                    }
                                }

                            }
                        }
                    }
                    // Returns to cell selection, so full-row mode lasts for one Delete press.
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
        }

        //deleting the cell from grid using context menu "Delete"
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            // Follows the same removal sequence as the Delete key but needs no full-row mode, so
            // the two copies should be kept in step.
            if (_viewModel._bodyDataSource.Count > 0)
            {
                AccountingPOSBodyData pData = dgBody.CurrentCell.Item as AccountingPOSBodyData;
                if (pData != null)
                {
                    if (pData.RefProductRNo > 0)
                    {
                        msh.MessageBox(MessageType.Warning, "This is a free product on scheme.So please delete it from scheme window. ", true);
                    }
                    else
                    {
                        if (msh.MessageBox(MessageType.Warning, "Are you sure, want to delete the Row?", true))
                        {
                            List<AccountingPOSBodyData> lstBodyData = _viewModel._bodyDataSource.Where(x => x.RefProductRNo.Equals(_viewModel._bodyDataSource.IndexOf(pData) + 1)).ToList();
                            if (lstBodyData != null && lstBodyData.Count > 0)
                            {
                                foreach (AccountingPOSBodyData data in lstBodyData)
                                {
                                    _viewModel._bodyDataSource.Remove(data);
                                }
                            }
                            _viewModel._bodyDataSource.Remove(pData);
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.beforeEditingList.Add(pData);
                            msh.MessageBox(MessageType.Warning, "Row deleted successfully");
                            _viewModel.UpdateSummaryData();
                            _viewModel.DoNotAllowDuplicateProductsInSales();
                            _viewModel._headerData.GetDiscRateUsingDiscStructureProperties();
                            if (LoginUserOptions.EnableProductWiseSchemes)
                            {
                                //Recalculate the schemes after deleting the row
                                foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                                {
                                    _viewModel.ApplyDiscSchemes(data);
                                    _viewModel.ApplyQtyBaseDiscSchemes(data);
                                    _viewModel.ApplyComboSchemes(data);
                                    _viewModel.ApplyLeastMRPDiscSchemes(data);
                                    _viewModel.ApplyFixedRateDiscSchemes(data);
                                }
                            }
                        }
                    }
                }
            }
            // The selection unit is reset even when the grid was empty.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Does nothing unless GenerateOTPForSaleRateChange is on. Any exception inside is
        /// discarded without a message.
        /// </summary>
        private void miUpdateSaleRate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (LoginUserOptions.GenerateOTPForSaleRateChange)
                {
                    if (_viewModel._bodyDataSource.Count > 0)
                    {
                        AccountingPOSBodyData pData = dgBody.CurrentCell.Item as AccountingPOSBodyData;
                        if (pData != null)
                        {
                            if (msh.MessageBox(MessageType.Warning, "Are you sure, want to change the sales rate?", "Yes", "No"))
                            {
                                // The old rate and product name are put into the shared header
                                // object that is handed to the dialog, and the new rate is read
                                // back from that same object.
                                _viewModel._headerData.OldSaleRate = pData.Rate;
                                _viewModel._headerData.ProductName = pData.Product.Name;
                                SalesRateUpdationUC saleRateUC = new SalesRateUpdationUC(_fmData, _viewModel._headerData, _viewModel._summaryData, 1);
                                saleRateUC.txtNewRate.Focus();
                                saleRateUC.txtNewRate.SelectAll();
                                saleRateUC.cwin.ShowDialog();
                                // The line's rate changes only when the dialog was confirmed with
                                // OK and its OTP check passed.
                                if (saleRateUC.cwin.OKClicked)
                                {
                                    if (saleRateUC.isValidOTP)
                                    {
                                        pData.Rate = _viewModel._headerData.NewSaleRate;
                                        msh.MessageBox(MessageType.Warning, "Sales rate updated successfully.");
                                    }
                                }
                                // Runs after the dialog in every case, whether or not the rate
                                // changed.
                                _viewModel.UpdateSummaryData();

                            }
                        }
                    }
                }
            }
            catch
            { }
        }
        #endregion

        //Refreshing the serial number after deleting the particulare row
        public void RefreshingDataGridRowHeaderByRowDeletion(DataGrid dataGrid, int rowCount)
        {
            // Numbers the rows in descending order: with rowCount 3, row 0 gets 3, row 1 gets 2
            // and row 2 gets 1. Rows without a generated container are skipped, but the counter
            // still decreases for them.
            int serialNumber = rowCount;
            for (int i = 0; i < rowCount; i++)
            {
                DataGridRow dr = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(i);
                if (dr != null)
                {
                    dr.Header = serialNumber;
                }
                serialNumber = serialNumber - 1;
            }
        }
        private void dgRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the row-number column switches to full-row selection and selects the
            // current line, which the Delete-key handler needs before it will act.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as AccountingPOSBodyData;
        }
    

        private void chbxDFCV_Checked(object sender, RoutedEventArgs e)
        {
            // Mirrors the checkbox into DFCV, which decides whether discount rates skip lines that
            // already have an amount discount.
            _viewModel._headerData.DFCV = true;
        }

        private void chbxDFCV_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clearing the checkbox lets a later rate fill overwrite every product line.
            _viewModel._headerData.DFCV = false;
        }
    }
}
