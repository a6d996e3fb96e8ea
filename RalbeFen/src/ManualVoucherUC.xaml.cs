/*
 * A modal dialog that collects a voucher series and number, rejects them if the database already
 * holds that pair for the menu item, and reports how it was closed. The constructor wraps the
 * control in a CustomWindow and binds the header to a ManualVoucherNoData object. Every closing
 * button except Cancel first runs WindowValidation and then the database check, and closes only if
 * both pass. Callers read the result from _data's saveClicked and printClicked flags after the
 * window closes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ManualVoucherUC.xaml
    /// </summary>
    public partial class ManualVoucherUC : UserControl
    {
        /// <summary>
        /// Bound to wpHeader, so the series and number typed by the user land here. After the
        /// window closes, callers read the outcome from this object.
        /// </summary>
        public ManualVoucherNoData _data;
        public CustomWindow cwin;
        private FusilMenuItemData _fmData;
        ConfigurationHelper ch;
        DataConnHelper dch;
        MSGHelper msh;

        public ManualVoucherUC(string title, FusilMenuItemData fmData, string vs, int vno)
        {
            InitializeComponent();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            _data = new ManualVoucherNoData();
            msh = new MSGHelper();

            _fmData = fmData;
            _data.VoucherSeries = vs;
            _data.VoucherNo = vno;
            wpHeader.DataContext = _data;

            // The control hosts itself in its own window. The built-in OK and Cancel buttons get
            // zero width, so the control's own Save, Print and Cancel buttons act as the real
            // choices.
            cwin = new CustomWindow(this, "", "", title, true);
            cwin.Height = 250;
            cwin.Width = 150;
            cwin.btnOk.Width = 0;
            cwin.btnCancel.Width = 0;
            // The hidden OK button still validates and closes, but it leaves both flags untouched.
            cwin.btnOk.Click+=new RoutedEventHandler(btnOk_Click);
            txtVoucherNo.PreviewTextInput+=new TextCompositionEventHandler(txtVoucherNo_PreviewTextInput);
            txtVoucherNo.PreviewKeyDown += new KeyEventHandler(txtVoucherNo_PreviewKeyDown);
            txtVoucherNo.Focus();
            // Select-all takes effect on each keyboard focus gained after this handler is
            // attached.
            txtVoucherNo.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(txtVoucherNo_GotKeyboardFocus);
        }

        void txtVoucherNo_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            txtVoucherNo.SelectAll();
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The local checks run first, so the database is never queried with an empty series or
            // a number of zero or less.
            if (WindowValidation())
            {
                if (VNoAndSeriesValidation())
                    cwin.Close();
            }
        }

        bool VNoAndSeriesValidation()
        {
            // Sends an element such as <Voucher VN="12" VS="A" MenuItemId="..."/> to the stored
            // procedure. Any non-empty reply means the pair is taken; an empty or null reply means
            // it is free.
            XElement vnos = new XElement("Voucher",
                                        new XAttribute("VN", _data.VoucherNo),
                                        new XAttribute("VS", _data.VoucherSeries),
                                        new XAttribute("MenuItemId", _fmData.MenuItemId));
            string result = dch.GetResultFromDataBase(SPName.sp_VoucherNos_Select.ToString(), vnos,
                TransType.ManualVoucherNoChecking.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Warning, "This Voucher No already Exists.");
                return false;
            }
            return true;
        }

        bool WindowValidation()
        {
            // The series is checked before the number. For example, series "A" with number 0 shows
            // "Please enter Valid Voucher No." and returns false.
            if (!string.IsNullOrEmpty(_data.VoucherSeries))
            {
                if (_data.VoucherNo > 0)
                    return true;
                msh.MessageBox(MessageType.Warning, "Please enter Valid Voucher No.");
                return false;
            }
            msh.MessageBox(MessageType.Warning, "Please enter Voucher Series.");
            return false;
        }

        void txtVoucherNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marks the input as handled, which drops it, unless every character passes the
            // numeric test.
            e.Handled = !AreAllValidNumericChars(e.Text);
        }

        bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                // Char.IsNumber is wider than ASCII 0-9: it also accepts other Unicode numeric
                // characters.
                if (!Char.IsNumber(c))
                    return false;
            }
            return true;
        }

        void txtVoucherNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is blocked at key-down level, so it is rejected whatever the text-input filter
            // does.
            if (e.Key == Key.Space)
                e.Handled = true;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (WindowValidation())
            {
                if (VNoAndSeriesValidation())
                {
                    // Exactly one flag is set, so callers can tell Save from Print.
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
            // Both flags are cleared and the window closes without validation, so Cancel is the
            // only exit that skips the duplicate check.
            _data.printClicked = false;
            _data.saveClicked = false;
            cwin.Close();
        }
    }
}
