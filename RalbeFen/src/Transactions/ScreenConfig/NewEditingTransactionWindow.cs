/*
 * Asks for either a jobcard number or a voucher series plus voucher number, through a CustomWindow
 * with Ok and Cancel buttons. The constructor builds the input controls with MainGrid before
 * creating the dialog, because the Ok handler reads those text boxes. On Ok the entered values are
 * copied into private fields, which callers then read through the read-only properties. The
 * voucher number box accepts only numeric characters and no spaces.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using RalbeFen.Transactions.Purchase;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Transactions.ScreenConfig
{
    public class NewEditingTransactionWindow : Window
    {
        public CustomTextBox txtJobcardNo;
        private string jobcardNo;

        private CustomTextBox txtVoucherNo;
        /// <summary>
        /// Holds 0 unless Ok is pressed with a series and a number entered, and also stays 0 when
        /// parsing fails.
        /// </summary>
        private int voucherNo;

        public CustomTextBox txtVoucherSeries;
        private string voucherSeries;

        /// <summary>
        /// Null unless the jobcard path was taken on Ok; a caller can test this to tell which kind
        /// of input was given.
        /// </summary>
        public string JobcardNo
        {
            get { return this.jobcardNo; }
        }

        public int VoucherNo
        {
            get { return this.voucherNo; }
        }

        public string VoucherSeries
        {
            get { return this.voucherSeries; }
        }

        MSGHelper msh = new MSGHelper();
        public CustomWindow cwin;

        public NewEditingTransactionWindow()
        {
            Grid grd = MainGrid();
            this.cwin = new CustomWindow(grd, "Ok", "Cancel", "Edit Transaction");
            this.cwin.Height = 250;
            this.cwin.Width = 150;

            cwin.btnOk.Click += btnOk_Click;
        }

        /// <summary>
        /// The jobcard box takes priority. For example, with jobcard "J12", series "A" and number
        /// "5" all filled in, only JobcardNo is set and the voucher fields keep their defaults.
        /// </summary>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtJobcardNo.Text))
            {
                this.jobcardNo = this.txtJobcardNo.Text;
                // The value is stored before Close so the property already holds it when the close
                // completes.
                this.Close();
            }
            else if (!string.IsNullOrEmpty(this.txtVoucherNo.Text)
                && !string.IsNullOrEmpty(this.txtVoucherSeries.Text))
            {
                this.voucherSeries = this.txtVoucherSeries.Text;
                // The text filter lets through characters such as superscript digits that
                // Char.IsNumber accepts but int.TryParse rejects, and values above int.MaxValue
                // also fail to parse. Either case leaves voucherNo at 0 with no warning.
                int.TryParse(this.txtVoucherNo.Text, out this.voucherNo);
                this.Close();
            }
            else
            {
                // Nothing is stored and the dialog stays open, so the user can correct the input
                // and press Ok again.
                this.msh.MessageBox(MessageType.Warning, "Please enter the Jobcard No OR Voucher Series and Voucher No.");
            }
        }

        /// <summary>
        /// Stacks four rows vertically: jobcard, an "(OR)" separator, voucher series and voucher
        /// number. As a side effect it assigns the three text box fields.
        /// </summary>
        public Grid MainGrid()
        {
            StackPanel spJobcardNoGrid = new StackPanel();
            spJobcardNoGrid.Margin = new Thickness(20, 10, 10, 10);
            spJobcardNoGrid.Orientation = Orientation.Horizontal;

            CustomLabel lblJobcardNo = new CustomLabel();
            lblJobcardNo.Height = 25;
            lblJobcardNo.Width = 100;
            lblJobcardNo.Text = "Jobcard No";

            txtJobcardNo = new CustomTextBox();
            txtJobcardNo.Height = 25;
            txtJobcardNo.Width = 85;

            spJobcardNoGrid.Children.Add(lblJobcardNo);
            spJobcardNoGrid.Children.Add(txtJobcardNo);

            StackPanel spORGird = new StackPanel();
            spORGird.Margin = new Thickness(15, 3, 10, 10);
            spORGird.Orientation = Orientation.Horizontal;

            CustomLabel lblOR = new CustomLabel();
            lblOR.Margin = new Thickness(130, 0, 0, 0);
            lblOR.Text = "(OR)";
            lblOR.FontSize = 14;

            spORGird.Children.Add(lblOR);

            StackPanel spVoucherSeriesGird = new StackPanel();
            spVoucherSeriesGird.Margin = new Thickness(20, 3, 10, 10);
            spVoucherSeriesGird.Orientation = Orientation.Horizontal;

            CustomLabel lblVoucherSeries = new CustomLabel();
            lblVoucherSeries.Height = 25;
            lblVoucherSeries.Width = 100;
            lblVoucherSeries.Text = "Voucher Series";

            txtVoucherSeries = new CustomTextBox();
            txtVoucherSeries.Height = 25;
            txtVoucherSeries.Width = 80;

            spVoucherSeriesGird.Children.Add(lblVoucherSeries);
            spVoucherSeriesGird.Children.Add(txtVoucherSeries);

            StackPanel spVoucherNoGird = new StackPanel();
            spVoucherNoGird.Margin = new Thickness(20, 10, 10, 10);
            spVoucherNoGird.Orientation = Orientation.Horizontal;

            CustomLabel lblVoucherNo = new CustomLabel();
            lblVoucherNo.Height = 25;
            lblVoucherNo.Width = 100;
            lblVoucherNo.Text = "Voucher No";

            txtVoucherNo = new CustomTextBox();
            txtVoucherNo.Height = 25;
            txtVoucherNo.Width = 80;
            // Typed characters are checked in PreviewTextInput. Space is blocked separately in
            // PreviewKeyDown, since WPF does not reliably raise text input events for the space
            // key.
            txtVoucherNo.PreviewTextInput += new TextCompositionEventHandler(txtVoucherNo_PreviewTextInput);
            txtVoucherNo.PreviewKeyDown += new KeyEventHandler(txtVoucherNo_PreviewKeyDown);

            spVoucherNoGird.Children.Add(lblVoucherNo);
            spVoucherNoGird.Children.Add(txtVoucherNo);

            StackPanel sp = new StackPanel();

            sp.Children.Add(spJobcardNoGrid);
            sp.Children.Add(spORGird);
            sp.Children.Add(spVoucherSeriesGird);
            sp.Children.Add(spVoucherNoGird);

            Grid grd = new Grid();
            grd.Children.Add(sp);

            return grd;
        }

        private void txtVoucherNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        private void txtVoucherNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled cancels the whole composition if any character is not numeric, so
            // that text never reaches the box.
            e.Handled = !AreAllValidNumericChars(e.Text);
        }

        private bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                // Char.IsNumber accepts any Unicode number character, not only 0 to 9. An empty
                // string falls through the loop and returns true.
                if (!Char.IsNumber(c)) return false;
            }

            return true;
        }
    }
}
