/*
 * Builds two small WPF panels in code that ask how many copies to print. In each, the constructor
 * calls a private MainGrid to build the controls and passes the resulting Grid to AddChild as the
 * panel's content. The count is exposed through the public txtNoOfPrints field. NoOfPrintsWindow
 * uses a DecimalTextBox that starts at 1.00. NoOfPrintsWindowForRMA uses a plain TextBox that
 * starts at 1, plus a checkbox whose state is copied into the public isChecked flag.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;



namespace GarlaRex.Helpers
{
    public class NoOfPrintsWindow :UserControl
    {
        /// <summary>
        /// Starts false in the constructor, and nothing in this class changes it afterwards.
        /// </summary>
        public Boolean NoOfPrintsClicked;

        /// <summary>
        /// The entered count is read from this public field; it is only assigned when MainGrid
        /// runs, so it is null until the constructor has called MainGrid.
        /// </summary>
        public DecimalTextBox txtNoOfPrints;
        public NoOfPrintsWindow()
        {
            NoOfPrintsClicked = false;
            Grid MainGd = MainGrid();
           
            AddChild(MainGd);

           
        }

        private Grid MainGrid()
        {
            StackPanel spNoOfPrint = new StackPanel();
            spNoOfPrint.Margin = new Thickness(80, 10, 10, 5);
            spNoOfPrint.Orientation = Orientation.Horizontal;

            CustomLabel lblprint = new CustomLabel();
            lblprint.Height = 25;
            lblprint.Width = 100;
            lblprint.Text = "No of Prints";

            txtNoOfPrints = new DecimalTextBox();
            // Default of one copy, written in decimal form for the DecimalTextBox.
            txtNoOfPrints.Text = "1.00";
            txtNoOfPrints.Height = 25;
            txtNoOfPrints.Width = 80;

            spNoOfPrint.Children.Add(lblprint);
            spNoOfPrint.Children.Add(txtNoOfPrints);

            Grid gdMain = new Grid();
            gdMain.Children.Add(spNoOfPrint);
            return gdMain;
        }

    }

    public class NoOfPrintsWindowForRMA : UserControl
    {
        public Boolean NoOfPrintsClicked;

        public TextBox txtNoOfPrints;
        /// <summary>
        /// Mirrors the checkbox: it starts false to match an unchecked box and is changed only by
        /// the Checked and Unchecked handlers below.
        /// </summary>
        public Boolean isChecked = false;
        public NoOfPrintsWindowForRMA()
        {
            NoOfPrintsClicked = false;
            Grid MainGd = MainGrid();
           
            AddChild(MainGd);

           
        }

        private Grid MainGrid()
        {
            StackPanel spNoOfPrint = new StackPanel();
            spNoOfPrint.Margin = new Thickness(80, 10, 10, 5);
            spNoOfPrint.Orientation = Orientation.Horizontal;

            CustomLabel lblprint = new CustomLabel();
            lblprint.Height = 25;
            lblprint.Width = 80;
            lblprint.Text = "No of Prints";

            txtNoOfPrints = new TextBox();
            txtNoOfPrints.Text = "1";
            txtNoOfPrints.Height = 25;
            txtNoOfPrints.Width = 40;
            txtNoOfPrints.TextAlignment = TextAlignment.Right;

            spNoOfPrint.Children.Add(lblprint);
            spNoOfPrint.Children.Add(txtNoOfPrints);

            StackPanel chkisManualPrintPanel = new StackPanel();
            // Both panels sit in the same single cell of gdMain, so this negative top margin lifts
            // the checkbox row above the count row.
            chkisManualPrintPanel.Margin = new Thickness(80, -50, 10, 5);
            chkisManualPrintPanel.Orientation = Orientation.Horizontal;
            CheckBox chbxIsManualBarcodePrint = new CheckBox();
            chbxIsManualBarcodePrint.Checked += chbxIsManualBarcodePrint_Checked;
            chbxIsManualBarcodePrint.Unchecked += chbxIsManualBarcodePrint_Unchecked;
            chbxIsManualBarcodePrint.Content = "Print Manual Barcodes Also";
            chkisManualPrintPanel.Children.Add(chbxIsManualBarcodePrint);
            chkisManualPrintPanel.Height = 22;

            Grid gdMain = new Grid();
            gdMain.Children.Add(chkisManualPrintPanel);
            gdMain.Children.Add(spNoOfPrint);
            // Selecting all text on focus means typing replaces the default 1 instead of adding to
            // it.
            txtNoOfPrints.GotFocus += txtNoOfPrints_GotFocus;

            return gdMain;
        }
      
        void txtNoOfPrints_GotFocus(object sender, RoutedEventArgs e)
        {
            txtNoOfPrints.SelectAll();
        }
        private void chbxIsManualBarcodePrint_Unchecked(object sender, RoutedEventArgs e)
        {
            isChecked = false;
        }

        private void chbxIsManualBarcodePrint_Checked(object sender, RoutedEventArgs e)
        {
            isChecked = true;
        }
    }
}
