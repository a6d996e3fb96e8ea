using System;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;

namespace TalleTor.Rules
{
    /// <summary>
    /// To manage all controls in the control panel
    /// </summary>
    public interface ITransaction
    {        
        /// <summary>
        /// To save the Transaction information in Transaction Table
        /// </summary>
        int SaveTransaction();
        /// <summary>
        /// To edit the Transaction information in Transaction Table
        /// </summary>
        void EditTransaction();
        /// <summary>
        /// To Print Design in the Panel
        /// </summary>
        void PrintDesignTransaction();
        /// <summary>
        /// To print the Transaction
        /// </summary>
        bool PrintTransaction();
        /// <summary>
        /// To Reprint the Transaction
        /// </summary>
        bool ReprintTransaction();
        /// <summary>
        /// To configure Transaction menu wise
        /// </summary>
        bool ConfigureTransaction();
        /// <summary>
        /// Validate inputs from the users
        /// </summary>
        bool ValidTransaction();
        /// <summary>
        /// Refresh control panel
        /// </summary>
        void RefreshTransaction();
        /// <summary>
        /// TransID and TransName identify the transaction kind this screen handles.
        /// </summary>
        int TransID { get; set; }
        string TransName { get; set; }
        /// <summary>
        /// Clear all the input fields in the control panel
        /// </summary>
        void ClearTransaction();
        /// <summary>
        /// To Cancel Transaction menu wise
        /// </summary>
        int CancelTransaction();
        /// <summary>
        /// To Delete Transaction menu wise
        /// </summary>
        int DeleteTransaction();
        /// <summary>
        /// The remaining members return int, and their meaning is left to each implementation.
        /// </summary>
        int GenerateStatementOfTransaction();
        void ViewTransaction();
        int ManualVoucherTransaction();
        /// <summary>
        /// Returns the transaction date and passes back the lock days through lockDays.
        /// </summary>
        DateTime GettingTransactionDate(out int lockDays);
        /// <summary>
        /// Has only a single import call, unlike the three-step import of ILandevelTransaction.
        /// </summary>
        int ImportTransaction();
    }
}
