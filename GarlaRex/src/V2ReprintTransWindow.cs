/*
 * Builds the reprint dialog, which asks for a voucher series and number and returns them through
 * the read-only VoucherNo and VoucherSeries properties. The constructor first builds the input
 * grid, then fills in the series from the usp_GetLastVoucherSeries lookup for the given menu item
 * and the logged-in user. It then wraps the grid in a CustomWindow whose Print button runs
 * PrintButtonClickProcess. Once the grid loads with a series, focus jumps to the number box, and
 * the series box selects its whole text each time it gets focus. Enter in the number box runs the
 * check and, on success, marks cwin as OK and closes it; missing input shows a modal warning.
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
    public class V2ReprintTransWindow : Window
    {
        /// <summary>
        /// Created in MainGrid; every handler assumes it exists.
        /// </summary>
        private CustomTextBox txtVoucherNo;
        private int voucherNo;
        public CustomTextBox txtVoucherSeries;
        private string voucherSeries;
        public CustomWindow cwin;

        /// <summary>
        /// Holds a value only after PrintButtonClickProcess succeeds; until then it reads 0.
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

        public V2ReprintTransWindow(int menuItemId)
        {
            // Must come before GetLastVoucherSeriesNo, which writes into the txtVoucherSeries that
            // this call creates; swapping the order throws NullReferenceException.
            Grid mainGrid = MainGrid();

            GetLastVoucherSeriesNo(menuItemId);
            
            cwin = new CustomWindow(mainGrid, "Print", "Cancel", "Reprint Transaction");
            cwin.Height = 200;
            cwin.Width = 150;

            // The button path ignores the bool result and neither sets cwin.OKClicked nor closes
            // cwin, unlike the Enter path in txtVoucherNo_PreviewKeyDown.
            cwin.btnOk.Click += new RoutedEventHandler(btnPrint_Click);

            mainGrid.Loaded += new RoutedEventHandler(mainGrid_Loaded);
        }


        void mainGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // When the lookup found no series, focus is not moved, so the user starts outside the
            // number box.
            if (!string.IsNullOrEmpty(txtVoucherSeries.Text))
            {
                txtVoucherNo.Focus();
            }
        }

        private void GetLastVoucherSeriesNo(int MenuItemId)
        {
            // Request shape is <Voucher><VoucherData MenuItemId="..." UserId="..."/></Voucher>,
            // with the user id taken from the login session.
            XElement xVoucher = new XElement("Voucher",
                new XElement("VoucherData",
                    new XAttribute("MenuItemId", MenuItemId),
                    new XAttribute("UserId", Constants.LoginUserSession._userId)));

            DataConnHelper _DataConnHelper = new DataConnHelper();
            string Result = _DataConnHelper.GetResultFromDataBase(LandevelEnums.SPName.usp_GetLastVoucherSeries.ToString(), xVoucher, LandevelEnums.TransType.LastVoucherSeries.ToString());
            // An empty result, or a root without attributes, clears the series; a non-empty result
            // that is not well-formed XML makes XElement.Parse throw XmlException out of the
            // constructor.
            if (!string.IsNullOrEmpty(Result))
            {
                XElement xData = XElement.Parse(Result);
                if (xData != null && xData.HasAttributes)
                {
                    // If the root has attributes but no VS, the text stays as MainGrid created it,
                    // and SelectAll still runs.
                    if (xData.Attribute("VS") != null)
                        txtVoucherSeries.Text = xData.Attribute("VS").Value;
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
            // Together with the SelectAll after the lookup, this makes each return to the box
            // select the series; for example, pressing Shift+Tab back and typing "B" replaces "A"
            // instead of giving "AB".
            txtVoucherSeries.GotFocus += new RoutedEventHandler(txtVoucherSeries_GotFocus);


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
            txtVoucherNo.PreviewKeyDown+=new KeyEventHandler(txtVoucherNo_PreviewKeyDown);
            SP2.Children.Add(lbl2);
            SP2.Children.Add(txtVoucherNo);

            StackPanel StackMain = new StackPanel();
            StackMain.Children.Add(SP1);
            StackMain.Children.Add(SP2);

            Grid grd = new Grid();   
            grd.Children.Add(StackMain);
            return grd;
        }

        private void txtVoucherSeries_GotFocus(object sender, RoutedEventArgs e)
        {
            // If the sender is not a TextBox, the as-cast gives null and nothing is selected.
            TextBox txtBx = (sender as TextBox);
            if (txtBx != null)
            {
                txtBx.SelectAll();
            }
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

        private void txtVoucherNo_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Space is swallowed so the number box cannot hold blanks.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.Enter)
            {
                // Only a successful check sets OKClicked and closes cwin; otherwise the dialog
                // stays open after the warning.
                if (PrintButtonClickProcess())
                {
                    cwin.OKClicked = true;
                    cwin.Close();
                }
            }
        }

        private void txtVoucherNo_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // The input is cancelled unless every character is numeric; Char.IsNumber also accepts
            // Unicode numerals such as '²', which int.TryParse later turns into 0.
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
                // On failure TryParse stores 0; for example, "99999999999" overflows int, yet
                // isClicked stays true and the dialog closes.
                int.TryParse(txtVoucherNo.Text, out voucherNo);
                // This closes this Window instance, not cwin.
                Close();
            }
            else
            {
                CustomMessageBox cmsg = new CustomMessageBox(LandevelEnums.MessageType.Warning, "Please enter the Voucher Series and Voucher No.");
                // ShowDialog is modal, so false is returned only after the user dismisses the
                // warning.
                cmsg.ShowDialog();
            }
            return isClicked;
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
