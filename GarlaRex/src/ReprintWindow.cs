/*
 * Builds a small dialog that asks for a voucher series and a voucher number to reprint, and
 * returns them through the read-only VoucherNo and VoucherSeries properties. The constructor first
 * builds the input grid, then fills in the series from a stored-procedure lookup keyed on the menu
 * item and the logged-in user. It then wraps the grid in a CustomWindow whose OK button runs
 * PrintButtonClickProcess. Pressing Enter in the number box runs the same check. Keyboard handlers
 * move focus from the series box to the number box and keep the number box to numeric characters.
 * The properties only hold input after a successful PrintButtonClickProcess; until then they read
 * 0 and null.
 */
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using Constants = TalleTor.Constants;

namespace GarlaRex
{
    public class ReprintWindow : Window
    {
        /// <summary>
        /// Created in MainGrid; every handler and PrintButtonClickProcess assumes it is non-null.
        /// </summary>
        private CustomTextBox txtVoucherNo;
        private int voucherNo;
        public CustomTextBox txtVoucherSeries;
        private string voucherSeries;
        public CustomWindow cwin;

        /// <summary>
        /// Set only when PrintButtonClickProcess accepts the input; it is 0 before that, and also 0
        /// when the text does not parse.
        /// </summary>
        public int VoucherNo
        {
            get
            {
                return voucherNo;
            }
        }

        public string VoucherSeries
        {
            get
            {
                return voucherSeries;
            }
        }

        MSGHelper msh = new MSGHelper();

        public ReprintWindow(int menuItemId)
        {
            // MainGrid must run first because it creates txtVoucherSeries, which
            // GetLastVoucherSeriesNo writes to; swapping the two calls would throw
            // NullReferenceException.
            Grid mainGrid = MainGrid();

            GetLastVoucherSeriesNo(menuItemId);
            
            cwin = new CustomWindow(mainGrid, "Print", "Cancel", "Reprint Transaction");
            cwin.Height = 200;
            cwin.Width = 150;

            // The button path discards the bool result and does not set cwin.OKClicked or close
            // cwin, unlike the Enter path in txtVoucherNo_PreviewKeyDown.
            cwin.btnOk.Click += new RoutedEventHandler(btnPrint_Click);

            mainGrid.Loaded += new RoutedEventHandler(mainGrid_Loaded);
        }


        void mainGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // With the series already filled in, the user can type the number straight away; with
            // an empty series, focus is left where it is.
            if (!string.IsNullOrEmpty(txtVoucherSeries.Text))
            {
                txtVoucherNo.Focus();
            }
        }

        private void GetLastVoucherSeriesNo(int MenuItemId)
        {
            // Request shape is <Voucher><VoucherData MenuItemId="..." UserId="..."/></Voucher>;
            // for example, menu item 12 gives MenuItemId="12".
            XElement xVoucher = new XElement("Voucher",
                new XElement("VoucherData",
                    new XAttribute("MenuItemId", MenuItemId),
                    new XAttribute("UserId", Constants.LoginUserSession._userId)));

            DataConnHelper _DataConnHelper = new DataConnHelper();
            // The stored-procedure name and the transaction type are sent as the enum member names
            // produced by ToString.
            string Result = _DataConnHelper.GetResultFromDataBase(LandevelEnums.SPName.usp_GetLastVoucherSeries.ToString(), xVoucher, LandevelEnums.TransType.LastVoucherSeries.ToString());
            if (!string.IsNullOrEmpty(Result))
            {
                // XElement.Parse throws XmlException for a non-empty result that is not
                // well-formed XML; nothing here catches it, so the exception leaves the
                // constructor.
                XElement xData = XElement.Parse(Result);
                if (xData != null && xData.HasAttributes)
                {
                    // If the root has attributes but no VS, the box keeps the text it was created
                    // with, and SelectAll still runs.
                    if (xData.Attribute("VS") != null)
                        txtVoucherSeries.Text = xData.Attribute("VS").Value;
                    // Selecting the filled-in series means that typing replaces it rather than
                    // appending to it.
                    txtVoucherSeries.SelectAll();
                }
                else
                    txtVoucherSeries.Text = string.Empty;
            }
            else
                txtVoucherSeries.Text = string.Empty;
        }

        Grid MainGrid()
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
            txtVoucherSeries.PreviewKeyDown += new KeyEventHandler(txtVoucherSeries_PreviewKeyDown);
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
            txtVoucherNo.PreviewTextInput += new TextCompositionEventHandler(txtVoucherNo_PreviewTextInput);
            txtVoucherNo.PreviewKeyDown += new KeyEventHandler(txtVoucherNo_PreviewKeyDown);
            SP2.Children.Add(lbl2);
            SP2.Children.Add(txtVoucherNo);

            StackPanel StackMain = new StackPanel();
            StackMain.Children.Add(SP1);
            StackMain.Children.Add(SP2);

            Grid grd = new Grid();   
            grd.Children.Add(StackMain);
            return grd;
        }

        private void txtVoucherSeries_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (!string.IsNullOrEmpty(txtVoucherSeries.Text))
                {
                    txtVoucherNo.Focus();
                }
            }
        }

        private void txtVoucherNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is swallowed so the number box cannot hold blanks.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.Enter)
            {
                // Only a successful check marks the CustomWindow as OK and closes it; on failure
                // the warning has already been shown and the dialog stays open.
                if (PrintButtonClickProcess())
                {
                    cwin.OKClicked = true;
                    cwin.Close();
                }
            }
        }

        private void txtVoucherNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true cancels the typed text, so only input made entirely of
            // numeric characters reaches the box.
            e.Handled = !AreAllValidNumericChars(e.Text);
        }

        private bool AreAllValidNumericChars(string str)
        {
            foreach (Char c in str)
            {
                // Char.IsNumber also accepts Unicode numerals other than 0-9, such as '²';
                // int.TryParse later turns such text into 0.
                if (!Char.IsNumber(c))
                {
                    return false;
                }
            }
            return true;
        }

        void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            PrintButtonClickProcess();
        }

        private bool PrintButtonClickProcess()
        {
            bool isClicked = false;
            // Both boxes must be non-empty; series text made only of whitespace passes this check.
            if (!string.IsNullOrEmpty(txtVoucherNo.Text) && !string.IsNullOrEmpty(txtVoucherSeries.Text))
            {
                isClicked = true;
                voucherSeries = txtVoucherSeries.Text;
                // On failure TryParse writes 0 into voucherNo; for example, "99999999999" exceeds
                // int.MaxValue, yet isClicked stays true.
                int.TryParse(txtVoucherNo.Text, out voucherNo);
                // This closes this Window instance, not cwin.
                Close();
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please enter the Voucher Series and Voucher No.");
            }
            return isClicked;
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
