/*
 * Deletes a take-away order line once the user confirms in a dialog. The first row of the
 * KOTTakeAwayDetail table whose item code and token number match the current selection is removed
 * and committed. The data set is then handed to LocalMasterCache.CommandItems, the total is
 * recomputed and the input controls are cleared.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using BrivaVio;
using TalleTor;
using TalleTor.Rules;
using System;
using System.Data;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    public partial class KOTTakeAway : UserControl, ITransaction
    {
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            GarlaRex.ControlFactory.EditMessageBox box = new GarlaRex.ControlFactory.EditMessageBox("Do you Want to Delete this Item", "Conformation", MessageStatusCode.Success);
            box.Owner = Window.GetWindow(this);
            if (box.ShowDialog() == true)
            {
                // With no selected item code, nothing is looked up and the confirmation has no
                // effect.
                if (!string.IsNullOrEmpty(SelectedItemCode))
                {
                    try
                    {
                        // Single quotes in the code are doubled so the filter expression stays
                        // valid: an item code O'K becomes 'O''K'. The token number is inserted
                        // without quotes.
                        var result = dsKOTTakeAway.Tables["KOTTakeAwayDetail"].Select("ItemCode = '" + SelectedItemCode.ToString().Replace("'", "''") + "' and TokenNumber = " + SelectedTokenNumber + "").ToList();
                        if (result != null && result.Count > 0)
                        {
                            result[0].Delete();
                            // Committing right after Delete takes the row out of the table, so
                            // SetTotalAmount no longer counts it.
                            dsKOTTakeAway.AcceptChanges();
                            LocalMasterCache.CommandItems = dsKOTTakeAway;
                            SetTotalAmount();
                            ClearControls();
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
