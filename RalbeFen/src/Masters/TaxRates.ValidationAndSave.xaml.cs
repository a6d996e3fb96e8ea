/*
 * Checks and saves the tax-class master form, and keeps the master tree view, the group list and
 * the group combo box in step with each save. The account validators choose the posting accounts
 * that must be filled from `TaxType.Id`, and `validateAccountsFields` combines the purchase and
 * sales results. `ValidationForGSTRates` checks the rate grid, where the final row is the blank
 * entry row. `SaveProcessForTheNewlyCreatedMst` assigns an Id and sends the record to the database
 * as XML; only when a positive result comes back does it build a tree item and reset the form.
 * `ClearAndFocus`, `ApplyCreateNewMasterData` and `ApplyingScreenConfiguration` run in that order
 * to return the form to "create new" state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;

using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia.MastersModel;

using GarlaRex.ControlFactory.MstTreeViewItems;
using GarlaRex.Masters;
using RalbeFen.Helpers;

namespace RalbeFen.Masters
{   
    public partial class TaxRates : UserControl, IMaster
    {
        #region Validations

        /// <summary>
        /// Validation For Purchase & Sales Side the Entered Tax Type wise Flags
        /// </summary>
        /// <returns></returns>
        private bool validateEnterdTaxTypePurchaseAccountFields()
        {
            // Each tax type Id requires a fixed set of purchase accounts to be chosen, where
            // "chosen" means the account's `BaseData.Id` is above zero. A matching case returns
            // true, and a failing case breaks out to the final `return false`. Example: for type 3
            // with ServiceTax, EdCess and SHEdCess Ids all positive the result is true; if the
            // SHEdCess Id is 0 the case breaks and the result is false. `TaxType` must be non-null
            // here, because `ClearAndFocus` sets it to null.
            switch (_viewModel._taxClassMstData.TaxType.Id)
            {
                // Type 0 needs no purchase accounts, so it passes whatever the account fields
                // hold.
                case 0: return true;
                case 1:
                    if (_viewModel._taxClassMstData.VATAccountForPurchase.BaseData.Id > 0) return true; else break;
                case 2:
                    if (_viewModel._taxClassMstData.CSTAccountForPurchase.BaseData.Id > 0) return true; else break;
                case 3:
                    // For the multi-account types every listed Id must be positive. Because `&&`
                    // short-circuits, the first unset account ends the check.
                    if (_viewModel._taxClassMstData.ServiceTaxAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.SHEdCessAccountForPurchase.BaseData.Id > 0) return true; else break;
                case 4:
                    if (_viewModel._taxClassMstData.BEDAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.SHEdCessAccountForPurchase.BaseData.Id > 0) return true; else break;
                case 5:
                    if (_viewModel._taxClassMstData.ServiceTaxAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.VATAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.SHEdCessAccountForPurchase.BaseData.Id > 0) return true; else break;
                case 6:
                    if (_viewModel._taxClassMstData.ServiceTaxAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.CSTAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.SHEdCessAccountForPurchase.BaseData.Id > 0) return true; else break;
                case 7:
                    if (_viewModel._taxClassMstData.BEDAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.VATAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.SHEdCessAccountForPurchase.BaseData.Id > 0) return true; else break;
                case 8:
                    if (_viewModel._taxClassMstData.BEDAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.CSTAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.SHEdCessAccountForPurchase.BaseData.Id > 0) return true; else break;
                case 9:
                    // Types 9 to 11 all need customs, BED, EdCess, SHEdCess and additional duty
                    // accounts. Type 10 also needs VAT and type 11 also needs CST.
                    if (_viewModel._taxClassMstData.CustomsDutyAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.BEDAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.SHEdCessAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.AddlDutyAccountForPurchase.BaseData.Id > 0) return true; else break;
                case 10:
                    if (_viewModel._taxClassMstData.CustomsDutyAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.BEDAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.SHEdCessAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.AddlDutyAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.VATAccountForPurchase.BaseData.Id > 0) return true; else break;
                case 11:
                    if (_viewModel._taxClassMstData.CustomsDutyAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.BEDAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.SHEdCessAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.AddlDutyAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.CSTAccountForPurchase.BaseData.Id > 0) return true; else break;
                //VAT + Service Tax
                case 12:
                    if (_viewModel._taxClassMstData.VATAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.ServiceTaxAccountForPurchase.BaseData.Id > 0) return true; else break;
                //CST + GST
                case 13:
                    if (_viewModel._taxClassMstData.CSTAccountForPurchase.BaseData.Id > 0) return true; else break;

                //SHEDU Cess + VAT
				case 15:
                case 14:
                    // Type 15 falls through to this case, so types 14 and 15 are checked
                    // identically: SHEdCess and VAT purchase accounts must both be set.
                    if (_viewModel._taxClassMstData.SHEdCessAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.VATAccountForPurchase.BaseData.Id > 0) return true; else break;


            }
            // This is reached by every failing case and by any tax type Id with no case, so an
            // unknown type never validates.
            return false;
        }
        
        private bool validateEnterdTaxTypeSalesAccountFields()
        {
            // Same Id-to-accounts table as the purchase check, but it reads the `...ForSales`
            // account fields. It returns true only when the case's condition holds, and type 0
            // passes unconditionally.
            switch (_viewModel._taxClassMstData.TaxType.Id)
            {
                case 0: return true;
                case 1:
                    if (_viewModel._taxClassMstData.VATAccountForSales.BaseData.Id > 0) return true; else break;
                case 2:
                    if (_viewModel._taxClassMstData.CSTAccountForSales.BaseData.Id > 0) return true; else break;
                case 3:
                    // Types 3 to 11 test `EdCessAccountForSales` where the purchase table tests
                    // both EdCess and SHEdCess. A form with only SHEdCess set for sales therefore
                    // fails these cases.
                    if (_viewModel._taxClassMstData.ServiceTaxAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0) return true; else break;
                case 4:
                    if (_viewModel._taxClassMstData.BEDAccountForPurchase.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0) return true; else break;
                case 5:
                    if (_viewModel._taxClassMstData.ServiceTaxAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.VATAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0) return true; else break;
                case 6:
                    if (_viewModel._taxClassMstData.ServiceTaxAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.CSTAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0) return true; else break;
                case 7:
                    if (_viewModel._taxClassMstData.BEDAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.VATAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0) return true; else break;
                case 8:
                    if (_viewModel._taxClassMstData.BEDAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.CSTAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0) return true; else break;
                case 9:
                    if (_viewModel._taxClassMstData.CustomsDutyAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.BEDAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.AddlDutyAccountForSales.BaseData.Id > 0) return true; else break;
                case 10:
                    if (_viewModel._taxClassMstData.CustomsDutyAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.BEDAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.AddlDutyAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.VATAccountForSales.BaseData.Id > 0) return true; else break;
                case 11:
                    if (_viewModel._taxClassMstData.CustomsDutyAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.BEDAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.EdCessAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.AddlDutyAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.CSTAccountForSales.BaseData.Id > 0) return true; else break;

                //VAT + Service Tax
                case 12:
                    if (_viewModel._taxClassMstData.VATAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.ServiceTaxAccountForSales.BaseData.Id > 0) return true; else break;
                //CST + GST
				case 13:
                    if (_viewModel._taxClassMstData.CSTAccountForSales.BaseData.Id > 0) return true; else break;

				//SHED Cess + VAT
				case 15:
                case 14:
                    // Reached by type 15 through fall-through as well as by type 14.
                    if (_viewModel._taxClassMstData.SHEdCessAccountForSales.BaseData.Id > 0
                        && _viewModel._taxClassMstData.VATAccountForSales.BaseData.Id > 0) return true; else break;


            }
            return false;
        }

        /// <summary>
        /// Combines the purchase-side and sales-side results, and both must be true for the form's
        /// accounts to be accepted.
        /// </summary>
        private bool validateAccountsFields()
        {
            bool taxTypePurchase = false;
            bool taxTypeSales = false;

            // When `DoesNotPostToPurchaseAccount` is false the purchase side is accepted without
            // checking accounts. Only when that flag is true is the tax-type table consulted. The
            // sales side below follows the same rule with `DoesNotPostToSalesAccount`.
            if (!_viewModel._taxClassMstData.DoesNotPostToPurchaseAccount) { taxTypePurchase = true; }
            else { taxTypePurchase = validateEnterdTaxTypePurchaseAccountFields(); }

            if (!_viewModel._taxClassMstData.DoesNotPostToSalesAccount) { taxTypeSales = true; }
            else { taxTypeSales = validateEnterdTaxTypeSalesAccountFields(); }

            if (taxTypePurchase && taxTypeSales) return true;
            else return false;
        }

        /// <summary>
        /// Delegates the duplicate check to `MstHelper.DuplicateMasterExists`, passing the name,
        /// type, current `editMode` and the record's own Id. The helper can use those values to
        /// tell an edited record apart from a true duplicate.
        /// </summary>
        private bool MasterExists()
        {
            var helper = new MstHelper();
            return helper.DuplicateMasterExists(_viewModel._taxClassMstData.BaseData.Name, _viewModel._taxClassMstData.BaseData.TypeId, editMode, _viewModel._taxClassMstData.BaseData.Id);
        }
        
        /// <summary>
        /// Applies only to tax types 12 and 13; any other type returns true without looking at the
        /// grid. For those two types the grid must hold at least two rows, the matching error
        /// counter must be zero or less, every row but the last must be filled, and the last row
        /// must be entirely zero. Example: three rows of (from 100, rate 5), (from 500, rate 12),
        /// (0, 0) gives true; if the middle row's from-value is 0 the method returns false at that
        /// row.
        /// </summary>
        private bool ValidationForGSTRates()
        {
            bool isTrue = false;
            #region For GST
            if (_viewModel._taxClassMstData.TaxType.Id == 12)
            {
                // A single row can only be the blank entry row added by `ClearAndFocus`, so a
                // count of one means no rates were entered and the check fails.
                if (_viewModel._gstDataSource != null && _viewModel._gstDataSource.Count > 1)
                {
                    // `gstRatesErrorCount` is kept elsewhere in the class. Any positive value
                    // rejects the grid before the rows are read.
                    if (gstRatesErrorCount <= 0)
                    {
                        // `_vice` is the 1-based position of the current row, and it is compared
                        // with `Count` to tell data rows from the trailing blank row.
                        int _vice = 0;
                        foreach (PrivoLia.TaxClassGstData _maplabchar in _viewModel._gstDataSource)
                        {
                            _vice = _vice + 1;
                            #region More than 1 Rows then _vice <= _viewModel._gstDataSource.Count - 1
                            // For a data row the from-value must be non-zero and at least one of
                            // `GSTRate` or `CGSTRate` must be non-zero. The first row that fails
                            // ends the method with false.
                            if (_vice < _viewModel._gstDataSource.Count)
                            {
                                if (_maplabchar.FromValue1 != decimal.Zero && (_maplabchar.GSTRate != decimal.Zero ||  _maplabchar.CGSTRate != decimal.Zero))
                                {
                                    isTrue = true;
                                }
                                else
                                    return false;
                            }
                                
                            #endregion

                            #region if row is More Than 1 and row count and _vice is matching then
                            else if (_viewModel._gstDataSource.Count > 1 && _vice == _viewModel._gstDataSource.Count)
                            {
                                // The last row must be completely empty. Any non-zero field in it
                                // rejects the grid, which keeps the blank entry row out of saved
                                // rates.
                                if (_maplabchar.FromValue1 != decimal.Zero || _maplabchar.GSTRate != decimal.Zero ||  _maplabchar.CGSTRate != decimal.Zero)
                                {
                                    return false;
                                }
                                else
                                    isTrue = true;
                            }
                            #endregion
                        }
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            #endregion

            #region For IGST
            else if (_viewModel._taxClassMstData.TaxType.Id == 13)
            {
                // Same structure as the type-12 branch, but it uses `igstRatesErrorCount` and
                // checks only `IGSTRate` alongside the from-value.
                if (_viewModel._gstDataSource != null && _viewModel._gstDataSource.Count > 1)
                {
                    if (igstRatesErrorCount <=0)
                    {
                        int _vice = 0;
                        foreach (PrivoLia.TaxClassGstData _maplabchar in _viewModel._gstDataSource)
                        {
                            _vice = _vice + 1;
                            #region More than 1 Rows then _vice <= _viewModel._gstDataSource.Count - 1
                            if (_vice < _viewModel._gstDataSource.Count)
                            {
                                if (_maplabchar.FromValue1 != decimal.Zero && _maplabchar.IGSTRate != decimal.Zero)
                                {
                                    isTrue = true;
                                }
                                else
                                    return false;
                            }
                            #endregion

                            #region if row is More Than 1 and row count and _vice is matching then
                            else if (_viewModel._gstDataSource.Count > 1 && _vice == _viewModel._gstDataSource.Count)
                            {
                                if (_maplabchar.FromValue1 != decimal.Zero || _maplabchar.IGSTRate != decimal.Zero)
                                {
                                    return false;
                                }
                                else
                                    isTrue = true;
                            }
                            #endregion
                        }
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            #endregion
            else
                isTrue = true;

            // For types 12 and 13 this is true only when the loop finished without an early
            // return; for all other types it was set to true above.
            return isTrue;
        }
        #endregion

        /// <summary>
        /// Creates or edits a group node through the `CommonGroupMasterUC` dialog. In edit mode it
        /// updates the selected tree item in place. Otherwise it adds a new bold tree item and a
        /// matching `MstType` to `GroupList`. The group combo is rebound after either kind of
        /// change.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (editMode)
            {
                // If the selection is not a `TaxClassMstTreeViewItem` the cast yields null,
                // nothing is edited, and `editMode` is still cleared below.
                TaxClassMstTreeViewItem tviSelected = masterTreeView.SelectedItem as TaxClassMstTreeViewItem;
                if (tviSelected != null)
                {
                    // The dialog receives the selected item's current base data. Its
                    // `win.OKClicked` and `isSaveOrUpdate` values are read right after
                    // construction, so the constructor must finish the dialog interaction.
                    var _group = new GarlaRex.Masters.CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new PrivoLia.MstType(), tviSelected.TaxClassMstData.BaseData);
                    if (_group.win.OKClicked)
                    {

                        if (_group.isSaveOrUpdate == true) 
                        {
                            // Name, code and description are trimmed before being stored, so the
                            // tree header and the stored name always match.
                            tviSelected.Header = _group._commonMstData.Name.Trim();
                            tviSelected.TaxClassMstData.BaseData.Name = _group._commonMstData.Name.Trim();
                            tviSelected.TaxClassMstData.BaseData.Code = _group._commonMstData.Code.Trim();
                            tviSelected.TaxClassMstData.BaseData.Description = _group._commonMstData.Description.Trim();
                            tviSelected.TaxClassMstData.BaseData.TypeId = _group._commonMstData.TypeId;
                            tviSelected.TaxClassMstData.BaseData.RoleId = _group._commonMstData.RoleId;
                            // The `Group` reference is replaced only when the item's current
                            // `GroupId` is not 1. `GroupId` itself is always overwritten on the
                            // next line.
                            if (tviSelected.TaxClassMstData.BaseData.GroupId != 1)
                            {
                                tviSelected.TaxClassMstData.BaseData.Group = _group._commonMstData.Group;
                            }
                            tviSelected.TaxClassMstData.BaseData.GroupId = _group._commonMstData.GroupId;

                            // Finds the group entry with the item's Id and renames it so the combo
                            // shows the new name. `ToList()[0]` throws if `GroupList` has no entry
                            // with that Id.
                            var _groupupdate = _viewModel.GroupList.Where(x => x.Id.Equals(tviSelected.TaxClassMstData.BaseData.Id)).ToList()[0];
                            _groupupdate.Name = tviSelected.TaxClassMstData.BaseData.Name;

                            // Clearing `ItemsSource` before assigning the same list again makes
                            // the ComboBox rebuild its items from the changed list.
                            comboGroup.ItemsSource = null; comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                // Edit mode ends whether or not the dialog saved, so the next call goes down the
                // create path.
                editMode = false;
            }
            else
            {
                #region Assigning Values
                var _p = new CommonMstData();
                // When a tree item is selected, its Id is looked up in `GroupList` and the result
                // becomes the default parent group offered by the dialog.
                if (masterTreeView.SelectedItem != null)
                {
                    TaxClassMstTreeViewItem tvi = (TaxClassMstTreeViewItem)this.masterTreeView.SelectedItem;
                    _p.Group = new ListHelper().GetMstTypeDataByGivenList(tvi.TaxClassMstData.BaseData.Id, _viewModel.GroupList);
                }
                #endregion

                #region Group Main Usercontrol Process
                var _group = new GarlaRex.Masters.CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, _p.Group, new CommonMstData());

                #region Yes Validation 
                // The new item is built only when the dialog was confirmed and it reports a save.
                if (_group.win.OKClicked)
                    if (_group.isSaveOrUpdate == true)
                    {
                        // The new node takes the Id the dialog assigned, together with the
                        // dialog's trimmed name, code and description.
                        TaxClassMstTreeViewItem item = new TaxClassMstTreeViewItem(_group._commonMstData.Id, _group._commonMstData.Name.Trim());
                        item.TaxClassMstData.BaseData.TypeId = MasterTypeId;
                        item.TaxClassMstData.BaseData.ParentId = _group._commonMstData.ParentId;
                        item.TaxClassMstData.BaseData.Code = _group._commonMstData.Code.Trim();
                        item.TaxClassMstData.BaseData.Description = _group._commonMstData.Description.Trim();
                        item.TaxClassMstData.BaseData.GroupId = _group._commonMstData.GroupId;
                        item.TaxClassMstData.BaseData.TypeId = _group._commonMstData.TypeId;
                        item.TaxClassMstData.BaseData.RoleId = _group._commonMstData.RoleId;

                        mstTreeViewItemList.Add(item);
                        // The base data is also added to the session's master list, alongside the
                        // form's own `mstTreeViewItemList`.
                        LoginUserSession._LoginMstDataList.Add(item.TaxClassMstData.BaseData);

                        item.FontWeight = FontWeights.Bold;

                        // A positive parent group Id attaches the node under the first matching
                        // item in `mstTreeViewItemList`. If no item matches, the node stays in the
                        // list but is not shown in the tree. With no parent, the node goes at the
                        // root.
                        if (_group._commonMstData.Group.Id > 0)
                        {
                            var g = mstTreeViewItemList.Where(x => x.TaxClassMstData.BaseData.Id.Equals(_group._commonMstData.Group.Id)).ToList();
                            if (g != null && g.Count > 0)
                            {
                                var g1 = mstTreeViewItemList.Where(x => x.TaxClassMstData.BaseData.Id.Equals(_group._commonMstData.Group.Id)).ToList()[0];
                                g1.Items.Add(item);
                            }
                        }
                        else
                        {
                            this.masterTreeView.Items.Add(item);
                        }

                        // Registering the new group in `GroupList` makes it selectable as a parent
                        // for later masters and groups.
                        var _groupinsert = new MstType();                        
                        _groupinsert.Id = _group._commonMstData.Id;
                        _groupinsert.Name = _group._commonMstData.Name;
                        _viewModel.GroupList.Add(_groupinsert);

                        comboGroup.ItemsSource = null; comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                #endregion

                #endregion
            }

        }

        #region SaveUpdate Process
        /// <summary>
        /// saving an Adding of newly Created Master
        /// </summary>
        private int SaveProcessForTheNewlyCreatedMst()
        {
            // Returns 1 when the database call reports a positive result and the tree has been
            // updated, and 0 otherwise. On 0 the form is left untouched and no message is shown.
            int status = 0;
            long _parentId = 0;
            // The parent Id is the selected group's Id, or 0 for a root master. `GroupData` must
            // be non-null here, because `ClearAndFocus` sets it to null.
            if (_viewModel._taxClassMstData.GroupData.Id > 0) _parentId = _viewModel._taxClassMstData.GroupData.Id;

            // A new Id from `ch.GetMasterId()` is assigned before serialisation so the XML sent to
            // the database already carries it.
            _viewModel._taxClassMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._taxClassMstData.BaseData.ParentId = _parentId;
            _viewModel._taxClassMstData.BaseData.TypeId = MasterTypeId;

            #region ExecuteNonQuery

            // The whole view model record is converted to XML and passed to the stored procedure
            // named by `SPName.UserMstOutput`, with the create-master transaction type.
            var Value = _viewModel.GetTaxClassesXElementData();
            var Result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.UserMstOutput.ToString(), Value, TalleTor.LandevelEnums.TransType.CreateMaster.ToString());

            long flags = 0;
            // The result is a string. It counts as success only if it parses as a long greater
            // than zero, so empty, non-numeric, zero or negative results all leave `status` at 0.
            if (long.TryParse(Result, out flags) && flags > 0)
            {
                #region Binding the data with Modelclass TaxClassMstTreeViewItem
                // The tree item receives the view model's values field by field: rates, posting
                // flags, the OnMRP setting, and each purchase and sales account.
                TaxClassMstTreeViewItem item = new TaxClassMstTreeViewItem(_viewModel._taxClassMstData.BaseData.Id, _viewModel._taxClassMstData.BaseData.Name.Trim());
                item.TaxClassMstData.BaseData.TypeId = MasterTypeId;
                item.TaxClassMstData.BaseData.ParentId = _parentId;
                item.TaxClassMstData.BaseData.Code = _viewModel._taxClassMstData.BaseData.Code.Trim();
                item.TaxClassMstData.BaseData.Description = _viewModel._taxClassMstData.BaseData.Description.Trim();
                item.TaxClassMstData.BaseData.GroupId = _viewModel._taxClassMstData.BaseData.GroupId;
                item.TaxClassMstData.BaseData.RoleId = _viewModel._taxClassMstData.BaseData.RoleId;
                item.TaxClassMstData.TaxType = _viewModel._taxClassMstData.TaxType;
                item.TaxClassMstData.GroupData = _viewModel._taxClassMstData.GroupData;
                item.TaxClassMstData.CustomsDutyRate = _viewModel._taxClassMstData.CustomsDutyRate;
                item.TaxClassMstData.AddlDutyRate = _viewModel._taxClassMstData.AddlDutyRate;
                item.TaxClassMstData.BEDRate = _viewModel._taxClassMstData.BEDRate;
                item.TaxClassMstData.ServiceTaxRate = _viewModel._taxClassMstData.ServiceTaxRate;
                item.TaxClassMstData.EdCessRate = _viewModel._taxClassMstData.EdCessRate;
                item.TaxClassMstData.SHEdCessRate = _viewModel._taxClassMstData.SHEdCessRate;
                item.TaxClassMstData.VATRate = _viewModel._taxClassMstData.VATRate;
                item.TaxClassMstData.CSTRate = _viewModel._taxClassMstData.CSTRate;
                item.TaxClassMstData.DoesNotPostToPurchaseAccount = _viewModel._taxClassMstData.DoesNotPostToPurchaseAccount;
                item.TaxClassMstData.DoesNotPostToSalesAccount = _viewModel._taxClassMstData.DoesNotPostToSalesAccount;
                item.TaxClassMstData.OnMRP = _viewModel._taxClassMstData.OnMRP;
                item.TaxClassMstData.CustomsDutyAccountForPurchase = _viewModel._taxClassMstData.CustomsDutyAccountForPurchase;
                item.TaxClassMstData.AddlDutyAccountForPurchase = _viewModel._taxClassMstData.AddlDutyAccountForPurchase;
                item.TaxClassMstData.BEDAccountForPurchase = _viewModel._taxClassMstData.BEDAccountForPurchase;
                item.TaxClassMstData.ServiceTaxAccountForPurchase = _viewModel._taxClassMstData.ServiceTaxAccountForPurchase;
                item.TaxClassMstData.EdCessAccountForPurchase = _viewModel._taxClassMstData.EdCessAccountForPurchase;
                item.TaxClassMstData.SHEdCessAccountForPurchase = _viewModel._taxClassMstData.SHEdCessAccountForPurchase;
                item.TaxClassMstData.VATAccountForPurchase = _viewModel._taxClassMstData.VATAccountForPurchase;
                item.TaxClassMstData.CSTAccountForPurchase = _viewModel._taxClassMstData.CSTAccountForPurchase;
                item.TaxClassMstData.CustomsDutyAccountForSales = _viewModel._taxClassMstData.CustomsDutyAccountForSales;
                item.TaxClassMstData.AddlDutyAccountForSales = _viewModel._taxClassMstData.AddlDutyAccountForSales;
                item.TaxClassMstData.BEDAccountForSales = _viewModel._taxClassMstData.BEDAccountForSales;
                item.TaxClassMstData.ServiceTaxAccountForSales = _viewModel._taxClassMstData.ServiceTaxAccountForSales;
                item.TaxClassMstData.EdCessAccountForSales = _viewModel._taxClassMstData.EdCessAccountForSales;
                item.TaxClassMstData.SHEdCessAccountForSales = _viewModel._taxClassMstData.SHEdCessAccountForSales;
                item.TaxClassMstData.VATAccountForSales = _viewModel._taxClassMstData.VATAccountForSales;
                item.TaxClassMstData.CSTAccountForSales = _viewModel._taxClassMstData.CSTAccountForSales;


                #region Transferring Items From One List to Another
                // Every GST row except the last is copied to the item. The last row is the blank
                // entry row that `ValidationForGSTRates` requires to be empty.
                if (_viewModel._gstDataSource != null && _viewModel._gstDataSource.Count > 0)
                {
                    int _vice = 0;
                    foreach (PrivoLia.TaxClassGstData _e_maplab in _viewModel._gstDataSource)
                    {
                        _vice = _vice + 1;
                        if (_vice < _viewModel._gstDataSource.Count)
                        {
                            item.TaxClassMstData.GSTDataSource.Add(_e_maplab);
                        }
                    }
                }
                #endregion

                mstTreeViewItemList.Add(item);

                // With a parent group selected, the item is attached under that group's existing
                // tree node. Otherwise it is added at the root in normal weight.
                if (_viewModel._taxClassMstData.GroupData.Id > 0)
                {
                    // `ToList()[0]` expects the parent group's node to already be in
                    // `mstTreeViewItemList`, and throws if it is absent.
                    var _parentobj = mstTreeViewItemList.Where(x => x.TaxClassMstData.BaseData.Id.Equals(_viewModel._taxClassMstData.GroupData.Id)).ToList()[0];
                    _parentobj.Items.Add(item);

                    // `GroupId == 1` marks the new record as a group itself: it is shown bold and
                    // added to `GroupList` so the combo can offer it as a parent.
                    if (item.TaxClassMstData.BaseData.GroupId == 1)
                    {
                        item.FontWeight = FontWeights.Bold;

                        var _groupinsert = new MstType();
                        _groupinsert.Id = _viewModel._taxClassMstData.BaseData.Id;
                        _groupinsert.Name = item.TaxClassMstData.BaseData.Name;
                        _viewModel.GroupList.Add(_groupinsert);

                        comboGroup.ItemsSource = null; comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                    {
                        item.FontWeight = FontWeights.Normal;
                    }

                }
                else
                {
                    item.FontWeight = FontWeights.Normal;
                    this.masterTreeView.Items.Add(item);
                }

                #endregion


                //Displaying The Message
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Positive, "Master Created Successfully."); 
                //Markedasvalidated
                status = 1;
                // The new item is deselected before the form is reset, so the form opens blank for
                // the next master instead of showing this one.
                item.IsSelected = false;

                //Calling ClearAllControlsMethod
                ClearAllControls();
            }
            #endregion
            // This is 0 when the database result was rejected, and 1 after a successful create.
            return status;
        }
        #endregion

        #region Configuration UI Settings

        /// <summary>
        /// Passes the current master type to `mch.ConfigurationInMaster` and always returns false,
        /// whatever that call does.
        /// </summary>
        public bool SaveConfiguration()
        {

            mch.ConfigurationInMaster(masterTypeId);

            return false;
        }
        #endregion

        #region OpenPanel for Refresh
        /// <summary>
        /// Resets the form to create mode, then rebuilds the tree view from `mstTreeViewItemList`.
        /// The menu handler below runs the same two steps.
        /// </summary>
        public void Refresh()
        {
            //Refreshing & Loading
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            //Refreshing & Loading
            RefreshProcess(); 
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList); 
        }
        #endregion

        #region Clear & Focus
        /// <summary>
        /// Resetting the form for a new master
        /// </summary>
        private void RefreshProcess() 
        {
            // The form is cleared before `GroupId` is reset and before the screen configuration is
            // applied, so the cleared values do not overwrite either one. Unlike
            // `ClearAllControls`, this also leaves edit mode.
            ClearAndFocus(); 
            editMode = false; 
            ApplyCreateNewMasterData(); 
            ApplyingScreenConfiguration(this.masterTypeId); 
        }

        /// <summary>
        /// Same reset sequence as `RefreshProcess`, except that `editMode` keeps its current value.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            ApplyCreateNewMasterData();
            ApplyingScreenConfiguration(this.masterTypeId);
        }
        #endregion

        #region Applying Settings to both Creating & Main Page
        /// <summary>
        /// Warp Panel Setting for Creating a New Master
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            // Shows the group field as mandatory and sets the form's heading text for a new
            // master.
            lblGroupMandatory.Text = "*"; //Mandatory /Optional Logo
            lblMessage.Text = "Create New Master"; //Create New Master
            // Group Id 0 marks the record as an ordinary master. `GroupId == 1` is what the save
            // path treats as a group.
            _viewModel._taxClassMstData.BaseData.GroupId = 0;  //DefaultSetting of the Group
        }

        /// <summary>
        /// Clearing & Focus Mechanism for Only Form
        /// </summary>
        public void ClearAndFocus()
        {
            //Enabling The GroupCombo

            comboGroup.IsEnabled = true;

            // After the view model clears its values, `GroupData` and `TaxType` are also set to
            // null, so both must be chosen again before validation or save reads their Ids.
            _viewModel.ClearingValues();
            _viewModel._taxClassMstData.GroupData = null;
            _viewModel._taxClassMstData.TaxType = null;

            // The grid is left with exactly one empty row, which is the trailing blank row that
            // GST validation expects and that the save skips.
            _viewModel._gstDataSource.Clear();
            _viewModel._gstDataSource.Add(new TaxClassGstData());

            // Passing false for all twelve settings returns every tax-type-dependent control to
            // its off state until a tax type is picked.
            ApplyTaxTypeAllSettings(false, false, false, false, false, false, false, false, false, false, false, false);

            // Focus goes back to the name field, and the master panel and GST grid are enabled for
            // fresh entry.
            txtName.Focus();// focus in Magme Name textbox
            wpMaster.IsEnabled = true;
            dgGstRates.IsEnabled = true;
        }
        #endregion
    }
}
