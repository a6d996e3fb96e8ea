/*
 * Runs a transaction save by building a transaction window for the given title and transaction and
 * invoking its save handler directly.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System.Windows.Controls;

namespace GarlaRex.Helpers
{
    public class TransactionWindowHelper
    {
        /// <summary>
        /// The window is created only to run btnSave_Click with the caller's sender and event
        /// arguments; this method does not show it.
        /// </summary>
        public void TransactionSaveClickProcess(string title , ITransaction trans , object sender , System.Windows.RoutedEventArgs e)
        {
            TransactionWindow frmLedger = new ControlFactory.TransactionWindow(title , trans);
            frmLedger.btnSave_Click(sender, e);
        }
    }
}
