/*
 * Collects a voucher series and number in a small dialog and reports which action closed it. The
 * constructor builds the hosting window, prefills the series and binds the header panel to a
 * ManualVoucherData, which the caller reads after the window closes. Save and Print run the same
 * two checks before setting their flag and closing: first a non-empty series with a positive
 * number, then a lookup that the number is not already used for this menu item and series. The
 * number box accepts only digits.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Interaction logic for ManualVoucherJSON.xaml
    /// </summary>
    public partial class ManualVoucherJSON : UserControl
    {
        /// <summary>
        /// Result object; the caller reads the series, number and both flags after the window
        /// closes.
        /// </summary>
        public ManualVoucherData _data;
        public CustomWindow cwin;
        private LandevelMenuItemData _fmData;
        public ManualVoucherJSON(string title, LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _data = new ManualVoucherData();
            _fmData = fmData;
            // Prefill with the last series used for this menu item, or its default series when
            // there is none. This is done before binding, as the data raises no change notice.
            _data.VoucherSeries = GetVoucherSeriesForEdit(fmData);
            wpHeader.DataContext = _data;
            cwin = new CustomWindow(this, "", "", title, true);
            cwin.Height = 250;
            cwin.Width = 150;
            // Zero widths hide the window's own OK and Cancel buttons, so the actions come from
            // this control's Save, Print and Cancel buttons.
            cwin.btnOk.Width = 0;
            cwin.btnCancel.Width = 0;
            cwin.btnOk.Click += BtnOk_Click;
            txtVoucherNo.PreviewTextInput += TxtVoucherNo_PreviewTextInput;
            txtVoucherNo.PreviewKeyDown += TxtVoucherNo_PreviewKeyDown;
            txtVoucherNo.Focus();
            // Selecting all text on focus lets typing replace the current number instead of
            // appending to it.
            txtVoucherNo.GotKeyboardFocus += TxtVoucherNo_GotKeyboardFocus;
        }

        private void TxtVoucherNo_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            txtVoucherNo.SelectAll();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // The window's OK runs the same checks as Save but sets neither flag.
            if (WindowValidation())
            {
                if (VNoAndSeriesValidation())
                {
                    cwin.Close();
                }
            }
        }
        private string GetVoucherSeriesForEdit(LandevelMenuItemData fmData)
        {
            string voucherSeries = string.Empty;
            // A null or empty last series falls back to the menu item's default series.
            if (!string.IsNullOrEmpty(fmData.LastVoucherSeries))
            {
                voucherSeries = fmData.LastVoucherSeries;
            }
            else
            {
                voucherSeries = new DefaultVoucherSeries().GetDefaultVoucherSeries(fmData.MenuItemId);
            }
            return voucherSeries;
        }
        private bool VNoAndSeriesValidation()
        {
            // Doubling single quotes keeps a series such as O'B inside the SQL string literal; the
            // number is an int, so it is not quoted.
            string query = " select TransId from dbo.Voucher where MenuItemId = " + _fmData.MenuItemId +
                " and VS='" + (_data.VoucherSeries ?? string.Empty).Replace("'", "''") + "' and VN = " + _data.VoucherNo;
            var resultId = new GetDataBaseResultHelper().GetResultFromDB(query);
            // Any returned TransId means this series and number pair is already taken for this
            // menu item.
            if (!string.IsNullOrEmpty(resultId))
            {
                new CustomMessageBox(MessageType.MessageBox, "This Voucher No already Exists.").ShowDialog();
                return false;
            }
            else
            {
                return true;
            }
        }
        private bool WindowValidation()
        {
            // The series is checked first, so an empty series with a zero number shows only the
            // series message.
            if (!string.IsNullOrEmpty(_data.VoucherSeries))
            {
                if (_data.VoucherNo > 0)
                {
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.MessageBox, "Please enter Valid Voucher No.").ShowDialog();
                    return false;
                }
            }
            else
            {
                new CustomMessageBox(MessageType.MessageBox, "Please enter Voucher Series.").ShowDialog();
                return false;
            }
        }
        private void TxtVoucherNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled drops the input, so typing "a" is rejected while "7" passes.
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

        private void TxtVoucherNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is blocked here because WPF text boxes do not report it through
            // PreviewTextInput.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (WindowValidation())
            {
                if (VNoAndSeriesValidation())
                {
                    // The flags are set as a pair, so after Save only saveClicked is true.
                    _data.saveClicked = true;
                    _data.printClicked = false;
                    cwin.Close();
                }
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            if (WindowValidation())
            {
                if (VNoAndSeriesValidation())
                {
                    _data.printClicked = true;
                    _data.saveClicked = false;
                    cwin.Close();
                }
            }
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Both flags false tells the caller the dialog was cancelled.
            _data.printClicked = false;
            _data.saveClicked = false;
            cwin.Close();
        }

        /// <summary>
        /// Both flags stay false when the window closes any way other than Save or Print.
        /// </summary>
        public class ManualVoucherData
        {
            private string voucherSeries = string.Empty;
            private int voucherNo = 0;
            public string VoucherSeries { get => voucherSeries; set => voucherSeries = value; }
            public int VoucherNo { get => voucherNo; set => voucherNo = value; }
            public bool saveClicked = false;
            public bool printClicked = false;
        }
    }
}
