using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;

namespace TalleTor.Rules
{
    /// <summary>
    /// To manage all controls in the control panel
    /// </summary>
    public interface ITransactionNew
    {        
        /// <summary>
        /// To save the Transaction information in Transaction Table
        /// </summary>
        int SaveTransaction();
        /// <summary>
        /// To edit the Transaction information in Transaction Table
        /// </summary>
        int EditTransaction();

        /// <summary>
        /// Here EditTransaction returns int, and update, print update and preview are separate
        /// calls.
        /// </summary>
        int UpdateTransaction();
        /// <summary>
        /// To Print Design in the Panel
        /// </summary>
        void PrintDesignTransaction();
        /// <summary>
        /// To print the Transaction
        /// </summary>
        bool PrintTransaction();

        /// <summary>
        /// A separate step from PrintTransaction, returning an int status.
        /// </summary>
        int UpdatePrintTransaction();

        int PrintPreviewTransaction();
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
        int ClearTransaction();
        /// <summary>
        /// To Delete Transaction menu wise
        /// </summary>
        int DeleteTransaction();
        /// <summary>
        /// Clear, view and these calls return int here, while ITransaction returns void for clear
        /// and view.
        /// </summary>
        int ImportTransaction();
        int GenerateStatementOfTransaction();
        int ViewTransaction();
        int ManualVoucherTransaction();
    }
}
