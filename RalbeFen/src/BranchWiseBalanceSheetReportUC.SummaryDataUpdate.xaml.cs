/*
 * Computes liability and asset totals from balance-sheet report rows and stores them in numbered
 * summary slots of the view model that this partial user control holds in _viewModel.
 * UpdateSummaryData filters the rows twice, once for liabilities and once for assets. It sums each
 * filtered set and writes the same sum to both the Bal and Tot field of the slot chosen by its
 * integer argument. Slot numbers 1 to 10 fill one pair of fields, while 0 copies the same sums
 * into all ten slots. The liabilities block runs before the assets block, but neither reads what
 * the other writes, so their order does not change the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for BranchWiseBalanceSheetReportUC.xaml
    /// </summary>
    public partial class BranchWiseBalanceSheetReportUC : UserControl, IReport
    {
        /// <summary>
        /// Takes the report rows and a slot selector. Any i outside 0 to 10 matches no case in
        /// either switch, so the call filters and returns without touching _summaryData. Calling
        /// again with the same i overwrites that slot rather than adding to it, so each slot holds
        /// only the sums from the latest list passed for it.
        /// </summary>
        public void UpdateSummaryData(List<BalanceSheetReportData> list, int i)
        {
            // A row counts as a liability when its liabilities account Id equals the integer value
            // of MstTypeId.Liabilities, or when its liabilities account name is exactly "Opening
            // Balances Control Account"; that string comparison is ordinal and case sensitive.
            // Because || short-circuits, the name is read only for rows whose Id does not match.
            // Every row therefore needs a non-null LiabilitiesAccount, and rows whose Id does not
            // match also need a non-null name, or the lambda throws. ToList runs the filter once,
            // so each Sum below works over the same fixed set.
            var liab = list.Where(x => x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.Liabilities)) ||
                                         x.LiabilitiesAccountName.Equals("Opening Balances Control Account")).ToList();

            // Each numbered case writes the summed LiabilitiesTotal into both the Bal and Tot
            // field of that slot, so after this method the two fields of a written slot hold equal
            // values. For example, matching rows with totals 100 and 50 and i = 3 set B3LibBal and
            // B3LibTot to 150 and leave the other slots unchanged. When no rows match, the sum is
            // zero.
            switch (i)
            {
                case 1:
                    _viewModel._summaryData.B1LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B1LibTot = liab.Sum(x => x.LiabilitiesTotal);

                    break;
                case 2:
                    _viewModel._summaryData.B2LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B2LibTot = liab.Sum(x => x.LiabilitiesTotal);

                    break;
                case 3:
                    _viewModel._summaryData.B3LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B3LibTot = liab.Sum(x => x.LiabilitiesTotal);

                    break;
                case 4:
                    _viewModel._summaryData.B4LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B4LibTot = liab.Sum(x => x.LiabilitiesTotal);

                    break;
                case 5:
                    _viewModel._summaryData.B5LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B5LibTot = liab.Sum(x => x.LiabilitiesTotal);

                    break;
                case 6:
                    _viewModel._summaryData.B6LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B6LibTot = liab.Sum(x => x.LiabilitiesTotal);

                    break;
                case 7:
                    _viewModel._summaryData.B7LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B7LibTot = liab.Sum(x => x.LiabilitiesTotal);

                    break;
                case 8:
                    _viewModel._summaryData.B8LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B8LibTot = liab.Sum(x => x.LiabilitiesTotal);

                    break;
                case 9:
                    _viewModel._summaryData.B9LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B9LibTot = liab.Sum(x => x.LiabilitiesTotal);

                    break;
                case 10:
                    _viewModel._summaryData.B10LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B10LibTot = liab.Sum(x => x.LiabilitiesTotal);

                    break;
                // Selector 0 writes the one liabilities sum into all ten slots. With the 150
                // example, every B1 to B10 liabilities field becomes 150; the sum is not split
                // across slots.
                case 0:

                    _viewModel._summaryData.B1LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B1LibTot = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B2LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B2LibTot = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B3LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B3LibTot = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B4LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B4LibTot = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B5LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B5LibTot = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B6LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B6LibTot = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B7LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B7LibTot = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B8LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B8LibTot = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B9LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B9LibTot = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B10LibBal = liab.Sum(x => x.LiabilitiesTotal);
                    _viewModel._summaryData.B10LibTot = liab.Sum(x => x.LiabilitiesTotal);
                    break;
            }

            // Applies the same filter rule to the assets side of each row: the AssetsAccount Id is
            // compared with the integer value of MstTypeId.Assets, with the same exact-name
            // fallback. Each side is tested on its own, so a row that matches on both sides is
            // counted in both lists.
            var ass = list.Where(x => x.AssetsAccount.Id.Equals(Convert.ToInt32(MstTypeId.Assets)) ||
                                      x.AssetsAccountName.Equals("Opening Balances Control Account")).ToList();

            // Mirrors the liabilities switch with AssetsTotal, filling the Ass fields of the slot.
            // Both switches use the same i, so one call updates the liabilities and assets of one
            // slot together, or of all slots when i is 0.
            switch (i)
            {
                case 1:
                    _viewModel._summaryData.B1AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B1AssTot = ass.Sum(x => x.AssetsTotal);

                    break;
                case 2:
                    _viewModel._summaryData.B2AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B2AssTot = ass.Sum(x => x.AssetsTotal);
                    break;
                case 3:
                    _viewModel._summaryData.B3AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B3AssTot = ass.Sum(x => x.AssetsTotal);

                    break;
                case 4:
                    _viewModel._summaryData.B4AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B4AssTot = ass.Sum(x => x.AssetsTotal);

                    break;
                case 5:
                    _viewModel._summaryData.B5AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B5AssTot = ass.Sum(x => x.AssetsTotal);

                    break;
                case 6:
                    _viewModel._summaryData.B6AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B6AssTot = ass.Sum(x => x.AssetsTotal);

                    break;
                case 7:
                    _viewModel._summaryData.B7AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B7AssTot = ass.Sum(x => x.AssetsTotal);

                    break;
                case 8:
                    _viewModel._summaryData.B8AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B8AssTot = ass.Sum(x => x.AssetsTotal);

                    break;
                case 9:
                    _viewModel._summaryData.B9AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B9AssTot = ass.Sum(x => x.AssetsTotal);

                    break;
                case 10:
                    _viewModel._summaryData.B10AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B10AssTot = ass.Sum(x => x.AssetsTotal);

                    break;
                // As with liabilities, 0 copies the one assets sum into all ten slots.
                case 0:
                    _viewModel._summaryData.B1AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B1AssTot = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B2AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B2AssTot = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B3AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B3AssTot = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B4AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B4AssTot = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B5AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B5AssTot = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B6AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B6AssTot = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B7AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B7AssTot = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B8AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B8AssTot = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B9AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B9AssTot = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B10AssBal = ass.Sum(x => x.AssetsTotal);
                    _viewModel._summaryData.B10AssTot = ass.Sum(x => x.AssetsTotal);
                    break;
            }
        }  

    }

}
