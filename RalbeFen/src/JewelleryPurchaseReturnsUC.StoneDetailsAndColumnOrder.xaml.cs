/*
 * Supports the purchase-returns screen in three ways: product-combo autocomplete, keeping footer
 * columns in step with body columns, and editing stones for a body row. For autocomplete, a login
 * option picks which product master the combo searches. For column order, two shared fields link
 * the two grid events: the reorder event stores the column's starting position, and the
 * index-changed event moves the footer column at that position, then resets. For stones, rows from
 * a dialog are copied into the current body row, and its stone totals are recalculated.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using RalbeFen.Transactions;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using RalbeFen.Jewellery;
using System.Windows.Controls;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryPurchaseReturnsUC.xaml
    /// </summary>
    public partial class JewelleryPurchaseReturnsUC : UserControl, TalleTor.Rules.ITransaction
    {
        #region Controls EventHandling

        private void comboWSProduct_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // With EnableSM set, autocomplete searches sales products; otherwise it searches
            // purchase products, using the same WSProductList in both cases.
            if (LoginUserOptions.EnableSM)
            {
                ch.ComboMastersPreviewKeyDownForAuto(TalleTor.LandevelEnums.MstTypeId.WSProduct, sender as ComboBox, e, _viewModel.WSProductList, TalleTor.LandevelEnums.MasterType.SalesProducts);
            }
            else
            {
                ch.ComboMastersPreviewKeyDownForAuto(TalleTor.LandevelEnums.MstTypeId.WSProduct, sender as ComboBox, e, _viewModel.WSProductList, TalleTor.LandevelEnums.MasterType.PurchasesProducts);
            }
        }
        
        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Stores the column's position before the drag; -1 in currentDisplayIndex means no
            // reorder is pending.
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            // Only the first index change after a reorder is copied to the footer; further events
            // for the same reorder find currentDisplayIndex at -1 and are skipped.
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }

            // Clears the flag once nothing is pending, so the next reorder can be mirrored.
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }

        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            // Example: dragging a body column from 2 to 5 takes the footer column at 2 and sets it
            // to 5, so the footer matches the body again.
            DataGridColumn col = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            col.DisplayIndex = newDisplayIndex;
        }

        private void btnStoneDetails_Click(object sender, RoutedEventArgs e)
        {
            //To show stone details
            JewelleryOpeningStockBodyData obj = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
            // The dialog starts from the row's current stone list.
            StoneDeatilsWindowUC temp = new StoneDeatilsWindowUC(obj.StonesDataSource);
            temp.cwin.ShowDialog();

            if (temp.cwin.OKClicked)
            {
                // The list is cleared before validation runs, so if validation fails the row keeps
                // no stones and its totals drop to zero.
                obj.StonesDataSource.Clear();
                if (temp.Validation())
                {
                    if (temp._viewModel._stonesDataSource != null)
                    {
                        if (temp._viewModel._stonesDataSource.Count > 0)
                        {
                            foreach (StoneDeatilsData item in temp._viewModel._stonesDataSource)
                            {
                                StoneDeatilsData stoneData = StoneDetailsDataFilling(item, temp);
                                obj.StonesDataSource.Add(stoneData);
                            }
                        }
                    }
                }
                temp._viewModel.UpdateFooterData();
                // Totals are always recalculated from the rebuilt list; StonesCharges sums each
                // stone's TotalValue.
                obj.StoneCarat = obj.StonesDataSource.Sum(x => x.StoneCarat);
                obj.StonesWeight = obj.StonesDataSource.Sum(x => x.StoneWeight);
                obj.StonesCharges = obj.StonesDataSource.Sum(x => x.TotalValue);
            }
        }

        private StoneDeatilsData StoneDetailsDataFilling(StoneDeatilsData data, StoneDeatilsWindowUC uc)
        {
            // Each copy is bound to the dialog's view model and copies these six fields.
            StoneDeatilsData tempData = new StoneDeatilsData(uc._viewModel);
            tempData.Stone = data.Stone;
            tempData.StoneCarat = data.StoneCarat;
            tempData.StoneCF = data.StoneCF;
            tempData.StoneWeight = data.StoneWeight;
            tempData.StoneCharge = data.StoneCharge;
            tempData.TotalValue = data.TotalValue;

            return tempData;
        }
        #endregion

    }
}
