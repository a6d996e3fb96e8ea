/*
 * When a row's complimentary checkbox is unchecked, passes that row's KOTBodyData to a routine
 * that sets its discount to its gross amount if the row is still flagged complimentary.
 */
using PrivoLia;
using TalleTor.Rules;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    public partial class KOTTakeAway : UserControl,ITransaction
    {
        private void chbxRowComplimentary_Unchecked(object sender, RoutedEventArgs e)
        {
            var ele = sender as CheckBox;

            if (ele != null)
            {
                // Senders that are not a CheckBox, or rows not bound to KOTBodyData, are ignored.
                var productrow = ele.DataContext as KOTBodyData;
                if (productrow != null)
                {
                    FillComplimentoryDataForSelectedProduts(productrow);
                }

            }
        }
        private void FillComplimentoryDataForSelectedProduts(KOTBodyData data)
        {
            // Only an IsComplimentary value of 1 copies gross into the discount. For example,
            // Gross 250 gives Disc 250.
            if (data.IsComplimentary.Equals(1))
                data.Disc = data.Gross;
            else
                data.DiscRate = data.DiscRate;
        }
    }
}
