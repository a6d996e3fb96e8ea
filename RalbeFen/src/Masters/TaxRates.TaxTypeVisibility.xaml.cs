/*
 * Keeps the tax-class master tree and the tax rate form in step with the user's actions. A move
 * sends the master and its new parent id to the database as XML and only then moves the tree node.
 * Tree clicks set the view model's group from the clicked node's parent and set up the context
 * menu. A tax type change clears the entered values and runs the tax type through one fixed table
 * of twelve flags, which shows or hides the rate panels and the purchase and sales account panels
 * and relabels them. Last of all, the visible panels are counted to set the form's height.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using GarlaRex.ControlFactory.MstTreeViewItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen.Masters
{
    public partial class TaxRates : UserControl, IMaster
    {
        #region Master TreeView

        /// <summary>
        /// Moves a master under newParentTreeItem, first in the database and then in the tree. A
        /// new parent whose Id is 0 means the top level of the tree. An empty oldParentName means
        /// the node is at the top level now.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, TaxClassMstTreeViewItem newParentTreeItem)
        {
            try
            {
                // Builds the move request as <Mst><MstData MstId=".." ParentId=".."/></Mst>, with
                // the parent id read from the new parent's data.
                XElement xe = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId),
                                            new XAttribute("ParentId", newParentTreeItem.TaxClassMstData.BaseData.Id)));

                // The tree is changed only when the database call returns an empty or null result.
                // Any other result leaves the tree as it is.
                string result = dch.GetResultFromDataBase(SPName.SPMOVENODE.ToString(), xe, TransType.MoveMst.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // The node moved on screen is the tree's current selection, not a node looked
                    // up by mstId. The caller must keep the selection on the master that is being
                    // moved.
                    TaxClassMstTreeViewItem taxClassMstTreeViewItem = (TaxClassMstTreeViewItem)masterTreeView.SelectedItem;
                    // The node is taken out of its old container before it is added to the new
                    // one. A WPF element can have only one logical parent, so adding it while it
                    // still sits in the old Items collection would throw.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        // With an old parent name present, the selected node's Parent must be a
                        // TaxClassMstTreeViewItem, or this cast throws into the catch below.
                        TaxClassMstTreeViewItem oldTaxGroupItem = (TaxClassMstTreeViewItem)taxClassMstTreeViewItem.Parent;
                        oldTaxGroupItem.Items.Remove(taxClassMstTreeViewItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(taxClassMstTreeViewItem);
                    }
                    // A new parent Id of 0 stands for the tree's top level. The node then goes
                    // into masterTreeView.Items instead of under a tree item.
                    if (newParentTreeItem.TaxClassMstData.BaseData.Id != 0)
                    {
                        // The cached entry for mstId gets the new ParentId, so later left-clicks
                        // resolve the new group. [0] needs an entry with this mstId in
                        // mstTreeViewItemList; with none, the exception goes to the catch.
                        mstTreeViewItemList.Where<TaxClassMstTreeViewItem>(x => x.TaxClassMstData.BaseData.Id.Equals(mstId)).ToList()[0].TaxClassMstData.BaseData.ParentId = newParentTreeItem.TaxClassMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(taxClassMstTreeViewItem);
                    }
                    else
                    {
                        // Same ParentId update as the branch above. Here the stored ParentId
                        // becomes 0.
                        mstTreeViewItemList.Where<TaxClassMstTreeViewItem>(x => x.TaxClassMstData.BaseData.Id.Equals(mstId)).ToList()[0].TaxClassMstData.BaseData.ParentId = newParentTreeItem.TaxClassMstData.BaseData.Id;
                        masterTreeView.Items.Add(taxClassMstTreeViewItem);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the database call or from the tree changes, is shown as an
                // error message and is not rethrown.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #endregion

        #region Master ContextMenu Implementation

        /// <summary>
        /// Sets the view model's GroupData to the GroupList entry whose Id equals the clicked
        /// node's ParentId. With no selection nothing changes.
        /// </summary>
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                TaxClassMstTreeViewItem taxClassMstTreeViewItem = (TaxClassMstTreeViewItem)masterTreeView.SelectedItem;
                // The group combo's selection is cleared first, before GroupData is looked up.
                comboGroup.SelectedIndex = -1;
                long parentId = taxClassMstTreeViewItem.TaxClassMstData.BaseData.ParentId;
                // Group nodes (GroupId 1) and master nodes use the same lookup. If no GroupList
                // entry matches, GroupData keeps its previous value.
                if (taxClassMstTreeViewItem.TaxClassMstData.BaseData.GroupId == 1)
                {
                    List<MstType> lst = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (lst.Count > 0)
                    {
                        _viewModel._taxClassMstData.GroupData = lst[0];
                    }
                }
                else
                {
                    List<MstType> lst = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (lst.Count > 0)
                    {
                        _viewModel._taxClassMstData.GroupData = lst[0];
                    }
                }
            }
        }

        /// <summary>
        /// Sets up the tree's context menu on right-click. Nodes with GroupId 1 get the group-click
        /// layout, and all other nodes get the master-click layout.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                TaxClassMstTreeViewItem taxClassMstTreeViewItem = (TaxClassMstTreeViewItem)masterTreeView.SelectedItem;
                if (taxClassMstTreeViewItem.TaxClassMstData.BaseData.GroupId == 1)
                {
                    new ContextMenuHelper().MasterContextMenuConfigurationForGroupClick(contextMenuTreeView);
                }
                else
                {
                    new ContextMenuHelper().MasterContextMenuConfigurationForMasterClick(contextMenuTreeView);
                }
            }
            else
            {
                // With nothing selected, the menu is not made visible here, and the helper
                // collapses its items.
                new ContextMenuHelper().SetGivenContextMenuItemVisibilityCollapse(contextMenuTreeView);
            }
        }

        #endregion

        #region Tax Rate Events

        /// <summary>
        /// Clears the decimal rate fields and both purchase and sales account choices before the
        /// panels are re-shown for the new tax type. Afterwards the GST grid holds exactly one new
        /// empty row.
        /// </summary>
        private void comboTaxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.ClearingDecimalFields();
            _viewModel.PurchaseClearingAccounts();
            _viewModel.SalesClearingAccounts();
            _viewModel._gstDataSource.Clear();
            _viewModel._gstDataSource.Add(new TaxClassGstData());
            TaxTypeChanged();
        }

        /// <summary>
        /// Maps the selected tax type Id to one fixed set of flags, in the order cusDuty, bedRate,
        /// st, edCess, shEdCess, vat, cst, addDuty, gst, igst, wht, levy. A null tax type or an Id
        /// below 0 changes nothing. Ids above 15 fall to default and leave the panels as they were.
        /// </summary>
        public void TaxTypeChanged()
        {
            if (_viewModel._taxClassMstData.TaxType != null && _viewModel._taxClassMstData.TaxType.Id > -1)
            {
                switch (_viewModel._taxClassMstData.TaxType.Id)
                {
                    case 0:
                        // Id 0 hides every rate and account panel.
                        ApplyTaxTypeAllSettings(false, false, false, false, false, false, false, false, false, false, false, false);
                        break;
                    case 1:
                        ApplyTaxTypeAllSettings(false, false, false, false, false, true, false, false, false, false, false, false);
                        break;
                    case 2:
                        ApplyTaxTypeAllSettings(false, false, false, false, false, false, true, false, false, false, false, false);
                        break;
                    case 3:
                        ApplyTaxTypeAllSettings(false, false, true, true, true, false, false, false, false, false, false, false);
                        break;
                    case 4:
                        ApplyTaxTypeAllSettings(false, true, false, true, true, false, false, false, false, false, false, false);
                        break;
                    case 5:
                        ApplyTaxTypeAllSettings(false, false, true, true, true, true, false, false, false, false, false, false);
                        break;
                    case 6:
                        ApplyTaxTypeAllSettings(false, false, true, true, true, false, true, false, false, false, false, false);
                        break;
                    case 7:
                        ApplyTaxTypeAllSettings(false, true, false, true, true, true, false, false, false, false, false, false);
                        break;
                    case 8:
                        ApplyTaxTypeAllSettings(false, true, false, true, true, false, true, false, false, false, false, false);
                        break;
                    case 9:
                        // Id 9 turns on cusDuty, bedRate, edCess, shEdCess and addDuty. That gives
                        // five rate panels, with the cess labels in their plain "Education Cess"
                        // and "SH Education Cess" form.
                        ApplyTaxTypeAllSettings(true, true, false, true, true, false, false, true, false, false, false, false);
                        break;
                    case 10:
                        ApplyTaxTypeAllSettings(true, true, false, true, true, true, false, true, false, false, false, false);
                        break;
                    case 11:
                        ApplyTaxTypeAllSettings(true, true, false, true, true, false, true, true, false, false, false, false);
                        break;
                    case 12:
                        // Id 12 turns on edCess and gst. The EdCess label becomes "Cess", and the
                        // GST grid shows its GST and CGST columns.
                        ApplyTaxTypeAllSettings(false, false, false, true, false, false, false, false, true, false, false, false);
                        break;
                    case 13:
                        // Id 13 differs from 12 only in igst instead of gst, so the grid shows the
                        // IGST column alone.
                        ApplyTaxTypeAllSettings(false, false, false, true, false, false, false, false, false, true, false, false);
                        break;
                    case 14:
                        // Id 14 shows the SHEdCess and VAT panels, with wht relabelling the
                        // SHEdCess panel as "WHT".
                        ApplyTaxTypeAllSettings(false, false, false, false, true, true, false, false, false, false, true, false);
                        break;
                    case 15:
                        // Id 15 shows BED, EdCess, SHEdCess and VAT with levy set. Those three
                        // labels become "COVID LEVY", "NHIL" and "GETFUND LEVY", and each gets its
                        // mandatory marker.
                        ApplyTaxTypeAllSettings(false, true, false, true, true, true, false, false, false, false, false, true);
                        break;
                    default:
                        break;
                }
            }
        }

        #region Attribute Visibility Manipulations

        /// <summary>
        /// Holds lblBEDRate's original inlines, copied the first time the levy label is applied. It
        /// stays null until then, so a BED panel shown without levy before any levy pass keeps
        /// whatever label it has.
        /// </summary>
        private List<System.Windows.Documents.Inline> bedRateDefaultInlines;

        /// <summary>
        /// Shows or collapses each rate panel from its flag and relabels the shared panels. A false
        /// flag only collapses its panel and leaves the label untouched.
        /// </summary>
        public void AllTaxRatesVisibilitySettings(bool cusDuty, bool bedRate, bool st, bool edCess, bool shEdCess, bool vat, bool cst, bool addDuty, bool gst, bool igst, bool wht, bool levy)
        {
            if (cusDuty)
                spCustomsDutyRate.Visibility = Visibility.Visible;
            else
                spCustomsDutyRate.Visibility = Visibility.Collapsed;
            if (bedRate)
            {
                spBEDRate.Visibility = Visibility.Visible;
                if(levy)
                {
                    // The copy must be taken before Text is set. Setting TextBlock.Text replaces
                    // all inlines with a single run. The null check keeps a second levy pass from
                    // overwriting the original with the levy label.
                    if (bedRateDefaultInlines == null)
                        bedRateDefaultInlines = lblBEDRate.Inlines.ToList();
                    lblBEDRate.Text = "COVID LEVY";
                    // The mandatory marker is added after the Text assignment, because that
                    // assignment would discard it. The same Text-then-add order is used for every
                    // marked label below.
                    lblBEDRate.Inlines.Add(lblBEDRateMandatory);
                }
                else if (bedRateDefaultInlines != null)
                {
                    lblBEDRate.Inlines.Clear();
                    lblBEDRate.Inlines.AddRange(bedRateDefaultInlines);
                }
            }
            else
                spBEDRate.Visibility = Visibility.Collapsed;
            if (st)
                spServiceTaxRate.Visibility = Visibility.Visible;
            else
                spServiceTaxRate.Visibility = Visibility.Collapsed;
            if (edCess)
            {
                spEdCessRate.Visibility = Visibility.Visible;
                // gst or igst takes precedence over levy for the EdCess label. Only the levy
                // wording adds the mandatory marker. Each Text assignment drops a marker left from
                // an earlier call, so markers never stack up.
                if (gst || igst)
                    lblEdCessRate.Text = "Cess";
                else if(levy)
                {
                    lblEdCessRate.Text = "NHIL";
                    lblEdCessRate.Inlines.Add(lblEdCessRateMandatory);
                }
                else
                    lblEdCessRate.Text = "Education Cess";
            }
            else
                spEdCessRate.Visibility = Visibility.Collapsed;
            if (shEdCess)
            {
                spSHEdCessRate.Visibility = Visibility.Visible;
                // wht takes precedence over levy. Neither the WHT nor the levy wording, when
                // reapplied, keeps a marker from the previous call, because Text is set again
                // first.
                if (wht)
                {
                    lblSHEdCessRate.Text = "WHT";
                    lblSHEdCessRate.Inlines.Add(lblSHEdCessRateMandatory);
                }
                else if(levy)
                {
                    lblSHEdCessRate.Text = "GETFUND LEVY";
                    lblSHEdCessRate.Inlines.Add(lblSHEdCessRateMandatory);
                }
                else
                {
                    lblSHEdCessRate.Text = "SH Education Cess";
                }
            }
            else
                spSHEdCessRate.Visibility = Visibility.Collapsed;
            if (vat)
                spVATRate.Visibility = Visibility.Visible;
            else
                spVATRate.Visibility = Visibility.Collapsed;
            if (cst)
                spCSTRate.Visibility = Visibility.Visible;
            else
                spCSTRate.Visibility = Visibility.Collapsed;
            if (addDuty)
                spAddlDutyRate.Visibility = Visibility.Visible;
            else
                spAddlDutyRate.Visibility = Visibility.Collapsed;
            // sptab shows whenever gst or igst is set. gst wins if both are set: it shows the GST
            // and CGST columns and hides IGST, while igst alone shows only IGST.
            if (gst || igst)
            {
                sptab.Visibility = Visibility.Visible;
                if (gst)
                {
                    dgtcGSTRate.Visibility = Visibility.Visible;
                    dgtcCGSTRate.Visibility = Visibility.Visible;
                    dgtcIGSTRate.Visibility = Visibility.Collapsed;
                }
                else
                {
                    dgtcGSTRate.Visibility = Visibility.Collapsed;
                    dgtcCGSTRate.Visibility = Visibility.Collapsed;
                    dgtcIGSTRate.Visibility = Visibility.Visible;
                }
            }
            else
                sptab.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shows the purchase account panels for the flags. Three panels are shared: the service
        /// tax panel becomes "CGST Account" under gst, the VAT panel becomes "SGST Account" under
        /// gst, and the CST panel becomes "IGST Account" under igst. All three, and the SHEdCess
        /// panel, get the mandatory marker after their text is set. The EdCess account label never
        /// gets one.
        /// </summary>
        public void PurchaseAccountsVisibilitySettings(bool cusDuty, bool bedRate, bool st, bool edCess, bool shEdCess, bool vat, bool cst, bool addDuty, bool gst, bool igst, bool wht, bool levy)
        {
            if (cusDuty)
                spCustomsDutyAccountForPurchase.Visibility = Visibility.Visible;
            else
                spCustomsDutyAccountForPurchase.Visibility = Visibility.Collapsed;
            if (bedRate)
                spBEDAccountForPurchase.Visibility = Visibility.Visible;
            else
                spBEDAccountForPurchase.Visibility = Visibility.Collapsed;
            // st takes precedence over gst for this label. The same holds for vat over gst at the
            // VAT panel, while igst takes precedence over cst at the CST panel.
            if (st || gst)
            {
                spServiceTaxAccountForPurchase.Visibility = Visibility.Visible;
                if (st)
                    lblServiceTaxAccountForPurchase.Text = "Service Tax Account";
                else
                    lblServiceTaxAccountForPurchase.Text = "CGST Account";
                lblServiceTaxAccountForPurchase.Inlines.Add(lblServiceTaxAccountForPurchaseMandatory);
            }
            else
                spServiceTaxAccountForPurchase.Visibility = Visibility.Collapsed;
            if (edCess)
            {
                spEdCessAccountForPurchase.Visibility = Visibility.Visible;
                if (gst || igst)
                    lblEdCessAccountForPurchase.Text = "Cess Account";
                else
                    lblEdCessAccountForPurchase.Text = "EdCess Account";
            }
            else
                spEdCessAccountForPurchase.Visibility = Visibility.Collapsed;
            if (shEdCess)
            {
                spSHEdCessAccountForPurchase.Visibility = Visibility.Visible;
                if (wht)
                {
                    lblSHEdCessAccountForPurchase.Text = "WHT Account";
                    lblSHEdCessAccountForPurchase.Inlines.Add(lblSHEdCessAccountForPurchaseMandatory);
                }
                else if (levy)
                {
                    lblSHEdCessAccountForPurchase.Text = "Levy Account";
                    lblSHEdCessAccountForPurchase.Inlines.Add(lblSHEdCessAccountForPurchaseMandatory);

                }
                else
                {
                    lblSHEdCessAccountForPurchase.Text = "SHEdCess Account";
                    lblSHEdCessAccountForPurchase.Inlines.Add(lblSHEdCessAccountForPurchaseMandatory);
                }
            }
            else
                spSHEdCessAccountForPurchase.Visibility = Visibility.Collapsed;
            if (vat || gst)
            {
                spVATAccountForPurchase.Visibility = Visibility.Visible;
                if (vat)
                    lblVATAccountForPurchase.Text = "VAT Account";
                else
                    lblVATAccountForPurchase.Text = "SGST Account";
                lblVATAccountForPurchase.Inlines.Add(lblVATAccountForPurchaseMandatory);
            }
            else
                spVATAccountForPurchase.Visibility = Visibility.Collapsed;
            if (cst || igst)
            {
                spCSTAccountForPurchase.Visibility = Visibility.Visible;
                if (igst)
                    lblCSTAccountForPurchase.Text = "IGST Account";
                else
                    lblCSTAccountForPurchase.Text = "CST Account";
                lblCSTAccountForPurchase.Inlines.Add(lblCSTAccountForPurchaseMandatory);
            }
            else
                spCSTAccountForPurchase.Visibility = Visibility.Collapsed;
            if (addDuty)
                spAddlDutyAccountForPurchase.Visibility = Visibility.Visible;
            else
                spAddlDutyAccountForPurchase.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Mirrors PurchaseAccountsVisibilitySettings flag for flag, applied to the sales account
        /// controls.
        /// </summary>
        public void SalesAccountsVisibilitySettings(bool cusDuty, bool bedRate, bool st, bool edCess, bool shEdCess, bool vat, bool cst, bool addDuty, bool gst, bool igst, bool wht, bool levy)
        {
            if (cusDuty)
                spCustomsDutyAccountForSales.Visibility = Visibility.Visible;
            else
                spCustomsDutyAccountForSales.Visibility = Visibility.Collapsed;
            if (bedRate)
                spBEDAccountForSales.Visibility = Visibility.Visible;
            else
                spBEDAccountForSales.Visibility = Visibility.Collapsed;
            if (st || gst)
            {
                spServiceTaxAccountForSales.Visibility = Visibility.Visible;
                if (st)
                    lblServiceTaxAccountForSales.Text = "Service Tax Account";
                else
                    lblServiceTaxAccountForSales.Text = "CGST Account";
                lblServiceTaxAccountForSales.Inlines.Add(lblServiceTaxAccountForSalesMandatory);
            }
            else
                spServiceTaxAccountForSales.Visibility = Visibility.Collapsed;
            if (edCess)
            {
                spEdCessAccountForSales.Visibility = Visibility.Visible;
                if (gst || igst)
                    lblEdCessAccountForSales.Text = "Cess Account";
                else
                    lblEdCessAccountForSales.Text = "EdCess Account";
            }
            else
                spEdCessAccountForSales.Visibility = Visibility.Collapsed;
            if (shEdCess)
            {
                spSHEdCessAccountForSales.Visibility = Visibility.Visible;
                if (wht)
                {
                    lblSHEdCessAccountForSales.Text = "WHT Account";
                    lblSHEdCessAccountForSales.Inlines.Add(lblSHEdCessAccountForSalesMandatory);
                }
                else if (levy)
                {
                    lblSHEdCessAccountForSales.Text = "Levy Account";
                    lblSHEdCessAccountForSales.Inlines.Add(lblSHEdCessAccountForSalesMandatory);
                }
                else
                {
                    lblSHEdCessAccountForSales.Text = "SHEdCess Account";
                    lblSHEdCessAccountForSales.Inlines.Add(lblSHEdCessAccountForSalesMandatory);
                }
            }
            else
                spSHEdCessAccountForSales.Visibility = Visibility.Collapsed;
            if (vat || gst)
            {
                spVATAccountForSales.Visibility = Visibility.Visible;
                if (vat)
                    lblVATAccountForSales.Text = "VAT Account";
                else
                    lblVATAccountForSales.Text = "SGST Account";
                lblVATAccountForSales.Inlines.Add(lblVATAccountForSalesMandatory);
            }
            else
                spVATAccountForSales.Visibility = Visibility.Collapsed;
            if (cst || igst)
            {
                spCSTAccountForSales.Visibility = Visibility.Visible;
                if (igst)
                    lblCSTAccountForSales.Text = "IGST Account";
                else
                    lblCSTAccountForSales.Text = "CST Account";
                lblCSTAccountForSales.Inlines.Add(lblCSTAccountForSalesMandatory);
            }
            else
                spCSTAccountForSales.Visibility = Visibility.Collapsed;
            if (addDuty)
                spAddlDutyAccountForSales.Visibility = Visibility.Visible;
            else
                spAddlDutyAccountForSales.Visibility = Visibility.Collapsed;

        }

        /// <summary>
        /// Applies one flag set to the whole form. Rate panels always follow the flags. The
        /// purchase panels follow them only while DoesNotPostToPurchaseAccount is true, and are
        /// otherwise all collapsed with all flags false. The sales panels work the same way with
        /// DoesNotPostToSalesAccount.
        /// </summary>
        public void ApplyTaxTypeAllSettings(bool cusDuty, bool bedRate, bool st, bool edCess, bool shEdCess, bool vat, bool cst, bool addDuty, bool gst, bool igst, bool wht, bool levy)
        {
            #region TaxRates

            AllTaxRatesVisibilitySettings(cusDuty, bedRate, st, edCess, shEdCess, vat, cst, addDuty, gst, igst, wht, levy);

            #endregion

            #region Purchase Account

            if (_viewModel._taxClassMstData.DoesNotPostToPurchaseAccount)
                PurchaseAccountsVisibilitySettings(cusDuty, bedRate, st, edCess, shEdCess, vat, cst, addDuty, gst, igst, wht, levy);
            else
                PurchaseAccountsVisibilitySettings(false, false, false, false, false, false, false, false, false, false, false, false);
            #endregion

            #region Sales Account

            if (_viewModel._taxClassMstData.DoesNotPostToSalesAccount)
                SalesAccountsVisibilitySettings(cusDuty, bedRate, st, edCess, shEdCess, vat, cst, addDuty, gst, igst, wht, levy);
            else
                SalesAccountsVisibilitySettings(false, false, false, false, false, false, false, false, false, false, false, false);
            #endregion
           
            // The height is set last, so the count sees the visibility that was just applied.
            MasterScreenPanelCount();
        }

        /// <summary>
        /// Counts the children of wpMaster whose Visibility is Visible. Hidden and Collapsed panels
        /// are not counted.
        /// </summary>
        private void MasterScreenPanelCount()
        {
            int visibleColumnCount = 0;
            // Every child of wpMaster must be a StackPanel. The foreach cast throws for any other
            // element.
            foreach (StackPanel item in wpMaster.Children)
            {
                if (item.Visibility == System.Windows.Visibility.Visible)
                {
                    visibleColumnCount++;
                }
            }
            MasterScreenAdjustmentProcess(visibleColumnCount);
        }

        /// <summary>
        /// Picks the form's MaxHeight from the visible panel count. Fewer than 6 gives 250, and 6
        /// to 23 gives 490; for example, 8 visible panels give 490. At 24 or more, MaxHeight keeps
        /// its previous value.
        /// </summary>
        private void MasterScreenAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 5 && visibleColumnCount < 24)
            {
                wpMaster.MaxHeight = 490;
            }
            
            if (visibleColumnCount < 6)
            {
                wpMaster.MaxHeight = 250;
            }
        }

        #endregion

        #region Parent Account Creation CheckBoxes

        /// <summary>
        /// Clears the purchase accounts and then re-runs TaxTypeChanged. That call reads
        /// DoesNotPostToPurchaseAccount to decide whether the purchase account panels show for the
        /// current tax type.
        /// </summary>
        private void cbPostToPurchaseAccount_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.PurchaseClearingAccounts();
            TaxTypeChanged();
        }

        /// <summary>
        /// Same as the purchase checkbox, for the sales accounts and DoesNotPostToSalesAccount.
        /// </summary>
        private void cbPostToSalesAccount_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.SalesClearingAccounts();
            TaxTypeChanged();
        }

        #endregion

        #endregion

        #region Control Events

        private void TaxRates_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }

        /// <summary>
        /// Subscribes the eight rate text boxes so that each selects its whole text on focus, and a
        /// typed value then replaces the old rate. Each call adds another subscription.
        /// </summary>
        private void GotFocusForTextFields()
        {
            txtServiceTaxRate.GotFocus += new RoutedEventHandler(txtServiceTaxRate_GotFocus);
            txtVATRate.GotFocus += new RoutedEventHandler(txtVATRate_GotFocus);
            txtCSTRate.GotFocus += new RoutedEventHandler(txtCSTRate_GotFocus);
            txtSHEdCessRate.GotFocus += new RoutedEventHandler(txtSHEdCessRate_GotFocus);
            txtEdCessRate.GotFocus += new RoutedEventHandler(txtEdCessRate_GotFocus);
            txtBEDRate.GotFocus += new RoutedEventHandler(txtBEDRate_GotFocus);
            txtCustomsDutyRate.GotFocus += new RoutedEventHandler(txtCustomsDutyRate_GotFocus);
            txtAddlDutyRate.GotFocus += new RoutedEventHandler(txtAddlDutyRate_GotFocus);
        }

        /// <summary>
        /// Each of these handlers selects the full content of its own box, not of the sender.
        /// </summary>
        private void txtBEDRate_GotFocus(object sender, RoutedEventArgs e)
        {
            txtBEDRate.SelectAll();
        }

        private void txtEdCessRate_GotFocus(object sender, RoutedEventArgs e)
        {
            txtEdCessRate.SelectAll();
        }

        private void txtSHEdCessRate_GotFocus(object sender, RoutedEventArgs e)
        {
            txtSHEdCessRate.SelectAll();
        }

        private void txtCSTRate_GotFocus(object sender, RoutedEventArgs e)
        {
            txtCSTRate.SelectAll();
        }

        private void txtVATRate_GotFocus(object sender, RoutedEventArgs e)
        {
            txtVATRate.SelectAll();
        }

        private void txtServiceTaxRate_GotFocus(object sender, RoutedEventArgs e)
        {
            txtServiceTaxRate.SelectAll();
        }

        private void txtAddlDutyRate_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAddlDutyRate.SelectAll();
        }

        private void txtCustomsDutyRate_GotFocus(object sender, RoutedEventArgs e)
        {
            txtCustomsDutyRate.SelectAll();
        }

        #endregion

        #region Masters Search

        /// <summary>
        /// The button and the Return key in the search box both run the same SearchTheMaster.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }

        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Return starts a search. e.Handled is not set, so the key still goes on to the
            // box.
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }

        #endregion
    }
}
