/*
 * Event handlers for this control's row grid, context menu and sale-rate check box, each handing
 * the event to shared routines of the same partial class.
 */
namespace RalbeFen
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;

    using PrivoLia;

    using GarlaRex;


    using TalleTor;
    using TalleTor.Rules;

    using ValdaVio;


    using Newtonsoft.Json.Linq;


    public partial class AccPOSWithoutFinancialPostingUC : UserControl, IComponentConnector, ITransaction
    {        
        private void dgRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A click on the row-number column reuses the menu item's handler, passing null
                // for both sender and arguments.
                miRowNoColSelect_Click(null, null);
            }
            catch (Exception exc)
            {
                this.ProcessError(exc);
            }
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            DeleteRowFromDetail();
        }


        private void chbxChangeSaleRate_Loaded(object sender, RoutedEventArgs e)
        {
            // The supervisor tag list is assigned before the shared loader runs.
            this.SupervisorTagList = "35";
            this.chbxSupervisor_Loaded(320, 30, sender, null);
        }
    }
}
