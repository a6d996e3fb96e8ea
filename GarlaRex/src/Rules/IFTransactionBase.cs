/*
 * Offers the same transaction actions as IFTransaction, except that edit, reprint, delete and view
 * take no showWindow flag, and it has no validate-edit or update-print step.
 */
using GarlaRex.FIMasters;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Windows;

namespace GarlaRex.Rules
{
    public interface IFTransactionBase
    {
        LandevelMenuItemData FMData { get; set; }
        Int32 SaveTransaction();
        Int32 UpdateTransaction();
        void EditTransaction();
        void PrintDesignTransaction();
        Boolean PrintTransaction();
        Boolean ReprintTransaction();
        Boolean ConfigureTransaction();
        Boolean ValidTransaction();
        void RefreshTransaction();
        void ClearTransaction();
        Int32 CancelTransaction();
        Int32 DeleteTransaction();
        Int32 GenerateStatementOfTransaction();
        void ViewTransaction();
        Int32 ManualVoucherTransaction();
        /// <summary>
        /// Returns the date and passes lockDays back as an out value.
        /// </summary>
        DateTime GettingTransactionDate(out Int32 lockDays);
    }
}
