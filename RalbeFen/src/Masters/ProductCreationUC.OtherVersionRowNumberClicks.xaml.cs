/*
 * Mouse-up handlers for the row-number labels in the product form's grids. Each handler moves
 * focus to the grid row that the clicked label numbers. It reads the label's text as a 1-based row
 * number and sets the grid view's focused row handle to one less. It then gives the grid keyboard
 * focus. The handlers share no state.
 */
using DevExpress.Xpf.Grid;
using TalleTor;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PrivoLia;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for ProductCreationUC.xaml
    /// </summary>
    public partial class ProductCreationUC : UserControl
    {
        
        #region VARIABLE DECLARATION
        ItemMasterLogStructure logStructure = new ItemMasterLogStructure();

        #endregion

        #region TEMPLATE EVENTS FOR DATA GRID ROW NUMBERS

        #region COLORS GRID EVENTS

        private void dgclColorRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The sender is the row-number label itself, so its Content is the number displayed
            // for that row.
            Label rNo = (sender as GarlaRex.ControlFactory.CustomLabel);

            // The labels count rows from 1 and row handles count from 0. For example, a label
            // showing "3" focuses handle 2.
            ucColor.dgColor.View.FocusedRowHandle = Convert.ToInt32(rNo.Content) - 1;
            // Focus is given after the row handle is set, so the grid becomes active with the
            // clicked row already current.
            ucColor.dgColor.Focus();
        }

        #endregion

        #region SIZESET GRID EVENTS

        private void dgclSizeSetRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Label rNo = (sender as GarlaRex.ControlFactory.CustomLabel);

            // Same 1-based to 0-based conversion as the colour grid, applied to the size-set grid
            // hosted in its own user control.
            ucSizeset.dgSizeset.View.FocusedRowHandle = Convert.ToInt32(rNo.Content) - 1;
            ucSizeset.dgSizeset.Focus();
        }

        #endregion

        #region INGRADIENT GRID EVENTS

        private void dgclIngradients_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Label rNo = (sender as GarlaRex.ControlFactory.CustomLabel);

            gridIngredients.View.FocusedRowHandle = Convert.ToInt32(rNo.Content) - 1;
            gridIngredients.Focus();
        }

        #endregion

        #region COMPONENTS GRID EVENTS

        private void dgclAdhocCost_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Label rNo = (sender as GarlaRex.ControlFactory.CustomLabel);

            // This region is named for components, but the handler drives the ad hoc cost grid.
            gridAdhocCost.View.FocusedRowHandle = Convert.ToInt32(rNo.Content) - 1;
            gridAdhocCost.Focus();
        }

        #endregion

        #region STAGES GRID EVENTS

        private void dgclStages_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Label rNo = (sender as GarlaRex.ControlFactory.CustomLabel);

            ucStages.dgStage.View.FocusedRowHandle = Convert.ToInt32(rNo.Content) - 1;
            ucStages.dgStage.Focus();
        }

        #endregion

        #region TAXES GRID EVENTS

        private void dgclTaxesRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Label rNo = (sender as GarlaRex.ControlFactory.CustomLabel);

            gridTaxes.View.FocusedRowHandle = Convert.ToInt32(rNo.Content) - 1;
            gridTaxes.Focus();
        }

        #endregion
        #region ALTERNATE UNITS GRID EVENTS
        #endregion

        #region REORDER GRID EVENTS

        private void dgclReorderRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Label rNo = (sender as GarlaRex.ControlFactory.CustomLabel);

            // Same conversion for the reorder grid. A label showing "1" focuses handle 0, the
            // first row.
            gridReorder.View.FocusedRowHandle = Convert.ToInt32(rNo.Content) - 1;
            gridReorder.Focus();
        }

        #endregion

        #endregion
    }
}
