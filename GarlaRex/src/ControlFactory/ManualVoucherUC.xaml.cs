/*
 * Dialog for entering a manual voucher series and number. The fields are bound to _data through
 * wpHeader's DataContext. Each confirming button first checks that the series is set and the
 * number is positive, then asks the database whether that voucher already exists for the menu
 * item, and closes only when both checks pass. Save and Print record the choice in _data, Cancel
 * clears both flags, and the number box accepts only numeric characters.
 */
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using BrivaVio;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.Helpers;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for ManualVoucherUC.xaml
    /// </summary>
    public partial class ManualVoucherUC : UserControl
    {        
        /// <summary>
        /// Public so the entered series and number and the save and print flags can be read after
        /// cwin closes.
        /// </summary>
        public ManualVoucherNoData _data;
        ConfigurationHelper ch;
        DataConnHelper dch;
        MSGHelper msh;
        public CustomWindow cwin;
        LandevelMenuItemData _fmData;

        public ManualVoucherUC(String title,LandevelMenuItemData fmData,String vs,int vno)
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

            // The built-in Ok and Cancel buttons are shrunk to width 0. btnOk_Click is still
            // attached to Ok and runs the same checks as Save without setting either flag.
            cwin = new CustomWindow(this, "", "", title,true);
            cwin.Height = 250;
            cwin.Width = 150;
            cwin.btnOk.Width = 0;
            cwin.btnCancel.Width = 0;

            cwin.btnOk.Click +=new RoutedEventHandler(btnOk_Click);

            // Characters are filtered in PreviewTextInput, and Space is also blocked in
            // PreviewKeyDown. Selecting all text on focus makes typing replace the old number.
            txtVoucherNo.PreviewTextInput += new TextCompositionEventHandler(txtVoucherNo_PreviewTextInput);
            txtVoucherNo.PreviewKeyDown +=new KeyEventHandler(txtVoucherNo_PreviewKeyDown);
            txtVoucherNo.Focus();
            txtVoucherNo.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(txtVoucherNo_GotKeyboardFocus);
        }

        void txtVoucherNo_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            txtVoucherNo.SelectAll();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (WindowValidation())
            {
                if (VNoAndSeriesValidation())
                {
                    cwin.Close();
                }
            }
        }

        /// <summary>
        /// Any non-empty result counts as 'already exists', whatever its content. An empty result
        /// lets the caller close the dialog.
        /// </summary>
        private Boolean VNoAndSeriesValidation()
        {
            XElement CheckingXele = new XElement("Voucher", new XAttribute("VN", _data.VoucherNo),
                                        new XAttribute("VS", _data.VoucherSeries), new XAttribute("MenuItemId", _fmData.MenuItemId));
            string dchRes = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.GetCommonData.ToString(), CheckingXele, TalleTor.LandevelEnums.TransType.CheckVoucherNoExistsOrNot.ToString());
            if (!String.IsNullOrEmpty(dchRes))
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "This Voucher No already Exists.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The series is checked before the number, so only one message is shown. A number of 0,
        /// for example, shows 'Please enter Valid Voucher No.'.
        /// </summary>
        private Boolean WindowValidation()
        {
            if (!String.IsNullOrEmpty(_data.VoucherSeries))
            {
                if (_data.VoucherNo > 0)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter Valid Voucher No.");
                    return false;
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter Voucher Series.");
                return false;
            }
        }
        private void txtVoucherNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !AreAllValidNumericChars(e.Text);
        }
        /// <summary>
        /// Char.IsNumber also accepts non-ASCII numeric characters such as '²', and an empty string
        /// passes.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                if (!Char.IsNumber(c)) return false;
            }

            return true;
        }

        private void txtVoucherNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Save sets saveClicked and clears printClicked; Print below does the reverse. Both run
        /// the same two checks before closing.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (WindowValidation())
            {
                if (VNoAndSeriesValidation())
                {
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

        /// <summary>
        /// Clears both flags, so a cancelled dialog reports neither save nor print.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _data.printClicked = false;
            _data.saveClicked = false;
            cwin.Close();
        }
    }
}
