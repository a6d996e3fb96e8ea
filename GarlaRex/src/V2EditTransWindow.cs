/*
 * Builds a dialog that collects a voucher series and number for editing a transaction and exposes
 * them through the settable VoucherNo and VoucherSeries properties. The constructor takes the
 * series from the menu item data instead of a database lookup and builds the two-row input grid
 * with that series already filled in. It then wraps the grid in a CustomWindow whose OK button
 * runs OKButtonClickProcess. Enter in the series box moves focus to the number box. Enter in the
 * number box runs the check and, on success, marks cwin as OK and closes it. The number box
 * rejects spaces and non-numeric text input.
 */
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex
{
    public class V2EditTransWindow : Window
    {
        public CustomTextBox txtVoucherNo;
        private int voucherNo;
        public CustomTextBox txtVoucherSeries;
        private string voucherSeries;
        public CustomWindow cwin;

        public int VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
            }
        }

        public string VoucherSeries
        {
            get
            {
                return voucherSeries;
            }
            set
            {
                voucherSeries = value;
            }
        }

        public V2EditTransWindow(LandevelMenuItemData fmData)
        {
           // This local shadows the voucherSeries field, which stays null until
           // OKButtonClickProcess succeeds or the VoucherSeries setter is used.
           string voucherSeries = GetVoucherSeriesForEdit(fmData);
            Grid mainGrid = MainGridForSuperMarket(voucherSeries);           
            cwin = new CustomWindow(mainGrid, "Ok", "Cancel", "Edit Transaction");
            cwin.Height = 200;
            cwin.Width = 150;

            // The button path discards the bool result and leaves cwin.OKClicked untouched, unlike
            // the Enter path in txtVoucherNo_PreviewKeyDown.
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);

        }


        private string GetVoucherSeriesForEdit(LandevelMenuItemData fmData)
        {
            string voucherSeries = string.Empty;

            // Null and empty both become string.Empty, so the text box never receives null; a null
            // fmData throws NullReferenceException here.
            if (!string.IsNullOrEmpty(fmData.LastVoucherSeries))
            {
                voucherSeries = fmData.LastVoucherSeries;
            }
            return voucherSeries;
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            OKButtonClickProcess();
        }

        /// <summary>
        /// Public, so callers can run the same check; it returns true only when both boxes are
        /// non-empty, after copying their values into the fields and closing this Window, not cwin.
        /// </summary>
        public bool OKButtonClickProcess()
        {
            bool isClicked = false;
            if (!string.IsNullOrEmpty(txtVoucherNo.Text) && !string.IsNullOrEmpty(txtVoucherSeries.Text))
            {
                isClicked = true;
                voucherSeries = txtVoucherSeries.Text;
                // If the text fails to parse, for example "3000000000", which is above
                // int.MaxValue, TryParse sets voucherNo to 0 while the method still returns true.
                int.TryParse(txtVoucherNo.Text, out voucherNo);
                Close();
            }
            else
            {

                // ShowDialog blocks until the warning is dismissed, so false is returned only
                // after that.
                CustomMessageBox cm = new CustomMessageBox(LandevelEnums.MessageType.Warning, "Please enter the Voucher Series and Voucher No.");
                cm.ShowDialog();
            }
            return isClicked;
        }

        public Grid MainGridForSuperMarket(string voucherSeries)
        {
            StackPanel SP1 = new StackPanel();
            SP1.Margin = new Thickness(20, 25, 10, 10);
            SP1.Orientation = Orientation.Horizontal;
            CustomLabel lbl1 = new CustomLabel();
            lbl1.Height = 25;
            lbl1.Width = 100;
            lbl1.Text = "Voucher Series";

            txtVoucherSeries = new CustomTextBox();
            txtVoucherSeries.Height = 25;
            txtVoucherSeries.Width = 80;

            // This is the only place the series is set before the user types; no lookup runs for
            // this dialog.
            txtVoucherSeries.Text = voucherSeries;

            txtVoucherSeries.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(txtVoucherSeries_PreviewKeyDown);
            SP1.Children.Add(lbl1);
            SP1.Children.Add(txtVoucherSeries);

            StackPanel SP2 = new StackPanel();
            SP2.Margin = new Thickness(20, 10, 10, 10);
            SP2.Orientation = Orientation.Horizontal;
            CustomLabel lbl2 = new CustomLabel();
            lbl2.Height = 25;
            lbl2.Width = 100;
            lbl2.Text = "Voucher No";
            txtVoucherNo = new CustomTextBox();
            txtVoucherNo.Height = 25;
            txtVoucherNo.Width = 80;
            txtVoucherNo.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(txtVoucherNo_PreviewTextInput);
            txtVoucherNo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(txtVoucherNo_PreviewKeyDown);


            SP2.Children.Add(lbl2);
            SP2.Children.Add(txtVoucherNo);
            StackPanel StackMain = new StackPanel();
            StackMain.Children.Add(SP1);
            StackMain.Children.Add(SP2);
            Grid grd = new Grid();
            grd.Children.Add(StackMain);
            return grd;
        }


        private void txtVoucherSeries_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                // An empty series keeps focus in the series box, so Enter cannot skip past it.
                if (!string.IsNullOrEmpty(txtVoucherSeries.Text))
                {
                    txtVoucherNo.Focus();
                }
            }
        }

        private void txtVoucherNo_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Space is swallowed so the voucher number cannot contain blanks.
            if (e.Key == System.Windows.Input.Key.Space)
            {
                e.Handled = true;
            }

            else if (e.Key == System.Windows.Input.Key.Enter)
            {
                // On failure the warning has already been shown, and the dialog stays open so the
                // user can correct the input.
                if (OKButtonClickProcess())
                {
                    cwin.OKClicked = true;
                    cwin.Close();
                }
            }
        }

        private void txtVoucherNo_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // The input is cancelled if any character is non-numeric; Char.IsNumber also lets
            // through Unicode numerals such as '½', which TryParse later turns into 0.
            e.Handled = !AreAllValidNumericChars(e.Text);
        }

        private bool AreAllValidNumericChars(string str)
        {
            foreach (Char c in str)
            {
                if (!Char.IsNumber(c))
                {
                    return false;
                }
            }
            return true;
        }


    }
}
