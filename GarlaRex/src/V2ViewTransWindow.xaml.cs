/*
 * Collects a voucher series and number in a small dialog hosted in cwin, which the constructor
 * builds from the grid that MainGridForSuperMarket returns. The series box starts with the menu
 * item's last series, and the number box takes only numeric text input. Pressing the OK button or
 * Enter in the number box runs OKButtonClickProcess. That method checks that both boxes are filled
 * and copies their values into the fields behind the read-only properties. Enter also marks cwin
 * as OK and closes it, but only when that check passes.
 */
using DevExpress.Xpf.Printing;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Ionic.Zip;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Media.TextFormatting;
using LandevelTransactionWindow = GarlaRex.ControlFactory.FusilTransactionWindow;

namespace GarlaRex
{
    /// <summary>
    /// Builds the content of an open-transaction dialog hosted in cwin. VoucherSeries and VoucherNo
    /// are read-only and change only in OKButtonClickProcess.
    /// </summary>
    public class V2ViewTransWindow : Window
    {
        public CustomTextBox txtVoucherNo;
        int voucherNo;
        public CustomTextBox txtVoucherSeries;
        string voucherSeries;
        public CustomWindow cwin;
        LandevelMenuItemData _fmData;

        public int VoucherNo
        {
            get { return voucherNo; }
        }
        public string VoucherSeries
        {
            get { return voucherSeries; }
        }


        /// <summary>
        /// Everything the user sees is in cwin, which is 200 high and 150 wide. This instance only
        /// keeps the controls, _fmData and the results.
        /// </summary>
        public V2ViewTransWindow(LandevelMenuItemData fmData, string title)
        {
            _fmData = fmData;

            string vS = GetVoucherSeriesForEdit(fmData);

            // This must run before any handler fires, because it creates txtVoucherSeries and
            // txtVoucherNo, which OKButtonClickProcess and the key handlers read.
            Grid vsMainGrid = MainGridForSuperMarket(vS);
            cwin = new CustomWindow(vsMainGrid, "Ok", "Cancel", title);
            cwin.Height = 200;
            cwin.Width = 150;
            // The OK button runs the same check as Enter, but this handler neither sets OKClicked
            // nor closes cwin itself.
            cwin.btnOk.Click += btnOk_Click;
        }


        /// <summary>
        /// There is no fallback to a default series here, so the box starts empty when the menu
        /// item has no last series.
        /// </summary>
        private string GetVoucherSeriesForEdit(LandevelMenuItemData fmData)
        {
            string vS = string.Empty;
            if (!string.IsNullOrEmpty(fmData.LastVoucherSeries))
            {
                vS = fmData.LastVoucherSeries;
            }
            return vS;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            OKButtonClickProcess();
        }

        /// <summary>
        /// Public, and shows its own error dialog when a box is empty. A number that does not
        /// parse, such as one above 2147483647, leaves VoucherNo at 0.
        /// </summary>
        public bool OKButtonClickProcess()
        {
            bool isValid = false;
            // For example, series "A" with an empty number fails and shows the error, while "A"
            // with "12" gives VoucherSeries "A" and VoucherNo 12.
            if (!string.IsNullOrEmpty(txtVoucherNo.Text) && !string.IsNullOrEmpty(txtVoucherSeries.Text))
            {
                isValid = true;
                voucherSeries = txtVoucherSeries.Text;
                // The TryParse result is ignored, so isValid stays true even when the number does
                // not parse and voucherNo is written as 0.
                Int32.TryParse(txtVoucherNo.Text, out voucherNo);
            }
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Please enter the Voucher Series and Voucher No.");
                cmb.ShowDialog();
            }
            return isValid;
        }

        private void TransactionWindowVisibilityProcess(LandevelMenuItemData FMData)
        {
            if (FMData != null)
            {
                MainWindowPanel _objMainWindow = new MainWindowPanelHelper().GetMainWindow();
                if (_objMainWindow != null)
                {
                    if (_objMainWindow.LayoutRoot.Children.Count > 0)
                    {
                        LandevelTransactionWindow ctrl = _objMainWindow.LayoutRoot.Children[0] as LandevelTransactionWindow;
                        if (ctrl != null)
                        {
                            ctrl.btnSave.Visibility = Visibility.Collapsed;
                            ctrl.btnEdit.Visibility = Visibility.Collapsed;
                            ctrl.btnPrint.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each call creates new text boxes and overwrites txtVoucherSeries and txtVoucherNo, so
        /// the handlers always read the boxes from the latest call. The boxes sit in two horizontal
        /// rows, each with a label 100 wide and a box 80 wide.
        /// </summary>
        public Grid MainGridForSuperMarket(string voucherSeries)
        {
            StackPanel vsSp = new StackPanel();
            vsSp.Margin = new Thickness(20, 25, 10, 10);
            vsSp.Orientation = Orientation.Horizontal;
            CustomLabel lblVSno = new CustomLabel();
            lblVSno.Height = 25;
            lblVSno.Width = 100;
            lblVSno.Text = "Voucher Series";
            txtVoucherSeries = new CustomTextBox();
            txtVoucherSeries.Height = 25;
            txtVoucherSeries.Width = 80;
            txtVoucherSeries.Text = voucherSeries;

            txtVoucherSeries.PreviewKeyDown += txtVoucherSeries_PreviewKeyDown;
            // Selecting the whole text on focus lets typing replace the prefilled series instead
            // of appending to it.
            txtVoucherSeries.GotFocus += txtVoucherSeries_GotFocus;
            vsSp.Children.Add(lblVSno);
            vsSp.Children.Add(txtVoucherSeries);

            StackPanel vnSp = new StackPanel();
            vnSp.Margin = new Thickness(20, 10, 10, 10);
            vnSp.Orientation = Orientation.Horizontal;
            CustomLabel lblVno = new CustomLabel();
            lblVno.Height = 25;
            lblVno.Width = 100;
            lblVno.Text = "Voucher No";
            txtVoucherNo = new CustomTextBox();
            txtVoucherNo.Height = 25;
            txtVoucherNo.Width = 80;
            txtVoucherNo.PreviewTextInput += txtVoucherNo_PreviewTextInput;
            txtVoucherNo.PreviewKeyDown += txtVoucherNo_PreviewKeyDown;
            vnSp.Children.Add(lblVno);
            vnSp.Children.Add(txtVoucherNo);

            StackPanel mainSP = new StackPanel();
            mainSP.Children.Add(vsSp);
            mainSP.Children.Add(vnSp);

            Grid mainGrid = new Grid();
            mainGrid.Children.Add(mainSP);

            return mainGrid;
        }

        private void txtVoucherSeries_GotFocus(object sender, RoutedEventArgs e)
        {
            // Does nothing when the sender is not a TextBox.
            TextBox txt = sender as TextBox;
            if (txt != null)
            {
                txt.SelectAll();
            }
        }

        private void txtVoucherSeries_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter in an empty series box does nothing, so focus stays there until a series
                // is typed.
                if (!string.IsNullOrEmpty(txtVoucherSeries.Text))
                {
                    txtVoucherNo.Focus();
                }
            }
        }

        /// <summary>
        /// Space is blocked because a TextBox raises no PreviewTextInput for it. Enter closes cwin
        /// as OK only when both boxes are valid.
        /// </summary>
        private void txtVoucherNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.Return)
            {
                // When the check fails, OKButtonClickProcess has already shown its error dialog,
                // and cwin stays open for a correction.
                if (OKButtonClickProcess())
                {
                    cwin.OKClicked = true;
                    cwin.Close();
                }
            }
        }

        private void txtVoucherNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A chunk such as "1a" is rejected whole, so neither character is inserted.
            e.Handled = !AreAllValidNumericChars(e.Text);
        }

        /// <summary>
        /// Returns true for an empty string.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (Char ch in str)
            {
                // Char.IsNumber accepts Unicode number characters beyond 0-9, such as '½'. Those
                // pass this filter, but Int32.TryParse then fails and VoucherNo becomes 0.
                if (!Char.IsNumber(ch)) return false;
            }

            return true;
        }
    }
}
