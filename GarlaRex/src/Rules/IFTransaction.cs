/*
 * The full action set of a transaction screen: validate, save, update, edit, print, reprint,
 * configure, refresh, clear, cancel, delete, generate statements, view and manual vouchers.
 */
using GarlaRex.FIMasters;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Windows;

namespace GarlaRex.Rules
{
    public interface IFTransaction
    {
        LandevelMenuItemData FMData { get; set; }
        Boolean ValidTransaction();
        Int32 SaveTransaction();
        Int32 UpdateTransaction();
        Int32 UpdatePrintTransaction();
        /// <summary>
        /// Edit, reprint, delete and view take showWindow here, which the IFTransactionBase
        /// versions lack.
        /// </summary>
        void EditTransaction(Boolean showWindow);
        Boolean ValidateEditTranaction(Int64 editTransId);
        void PrintDesignTransaction();
        Boolean PrintTransaction();
        Boolean ReprintTransaction(Boolean showWindow);
        Boolean ConfigureTransaction();
        void RefreshTransaction();
        void ClearTransaction();
        Int32 CancelTransaction();
        Int32 DeleteTransaction(Boolean showWindow);
        Int32 GenerateStatementOfTransaction();
        void ViewTransaction(Boolean showWindow);
        Int32 ManualVoucherTransaction();
        /// <summary>
        /// Returns the transaction date and passes lockDays back through the out parameter.
        /// </summary>
        DateTime GettingTransactionDate(out Int32 lockDays);
    }
}
