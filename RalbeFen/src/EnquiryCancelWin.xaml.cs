/*
 * Builds a dialog that collects a deletion reason and remarks for cancelling an enquiry, hosted in
 * a CustomWindow whose Ok button is wired to BtnOk_Click. The constructor binds the header panel
 * to an EnquiryCancelData instance and fills the reason combo from the DELETION_REASON master
 * list. BtnOk_Click checks the reason, then the remarks, then asks for confirmation. Only when all
 * three pass does it set OKClicked to true and close the window; any failure leaves the window
 * open.
 */
using GarlaRex;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using TalleTor.FusilEnums;
using System.ComponentModel;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for EnquiryCancelWin.xaml
    /// </summary>
    public partial class EnquiryCancelWin : System.Windows.Controls.UserControl
    {

        public CustomWindow cwin;

        /// <summary>
        /// Bindable holder for the dialog's inputs; each setter stores the value and raises
        /// PropertyChanged with the property's name.
        /// </summary>
        public class EnquiryCancelData : INotifyPropertyChanged
        {
            CommonMstData reason = new CommonMstData();
            string oldRemarks = string.Empty;
            string remarks = string.Empty;

            public string Remarks
            {
                get { return remarks; }
                set
                {
                    remarks = value;
                    FirePropertyChanged("Remarks");
                }
            }

            public string OldRemarks
            {
                get { return oldRemarks; }
                set
                {
                    oldRemarks = value;
                    FirePropertyChanged("OldRemarks");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises PropertyChanged only when a handler is attached and the name is non-empty.
            /// For Reason it then swaps a null value for a new CommonMstData, which re-enters the
            /// setter and fires a second notification; that fresh instance is non-null, so the
            /// recursion stops after one step. With no handler attached, a null Reason is kept as
            /// is.
            /// </summary>
            void FirePropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    if (!string.IsNullOrEmpty(propertyName))
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                        switch (propertyName)
                        {
                            case "Reason":
                                if (Reason == null)
                                {
                                    Reason = new CommonMstData();
                                }
                                break;
                        }
                    }
                }
            }

            public CommonMstData Reason
            {
                get { return reason; }
                set
                {
                    reason = value;
                    FirePropertyChanged("Reason");
                }
            }

        }

        /// <summary>
        /// Public so code holding the control can read the selected reason and typed remarks.
        /// </summary>
        public EnquiryCancelData _data;

        List<CommonMstData> ReasonList;
        ListHelper lh;

        long _executiveId;

        MSGHelper msh = new MSGHelper();

        public EnquiryCancelWin(string remarks)
        {
            InitializeComponent();
            _data = new EnquiryCancelData();
            lh = new ListHelper();
            wpHeader.DataContext = _data;

            ReasonList = lh.GetCommonMstDataList(MstTypeId.DELETION_REASON);
            comboReason.ItemsSource = ReasonList;
            // OldRemarks is set only for a non-empty argument; a null or empty value leaves its
            // initial empty string.
            if (!string.IsNullOrEmpty(remarks))
               _data.OldRemarks = remarks;
         

            // The control is wrapped in a CustomWindow with Ok and Cancel captions and a fixed 450
            // by 350 size; this class attaches a handler only to the Ok button.
            cwin = new CustomWindow(this, "Ok", "Cancel", "Enquiry Cancellation",true);
            cwin.Width = 450;
            cwin.Height = 350;

            cwin.btnOk.Click += BtnOk_Click;
            this.Loaded += ExecutiveAllocationWin_Loaded;
        }

        /// <summary>
        /// Validation order matters: the reason is checked before the remarks, so a user missing
        /// both sees only the reason message first. An Id of 0 or less counts as no reason chosen.
        /// </summary>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_data.Reason.Id > 0)
            {
                if (!string.IsNullOrEmpty(_data.Remarks))
                {
                    // If the user answers No, OKClicked is left unchanged and the window stays
                    // open for edits.
                    if (msh.MessageBox(MessageType.Confirmation, "Are you sure, Want to cancel the enquiry ?", "Yes", "No"))
                    {
                        this.cwin.OKClicked = true;
                        cwin.Close();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Confirmation, "Remarks should not be empty.");
                    // Resetting OKClicked keeps a rejected attempt from reading as accepted.
                    cwin.OKClicked = false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Confirmation, "Please Select Reason.");
                cwin.OKClicked = false;
            }
        }

        /// <summary>
        /// Focus is set once the control is loaded, so the reason combo is ready for keyboard input
        /// when the dialog appears.
        /// </summary>
        private void ExecutiveAllocationWin_Loaded(object sender, RoutedEventArgs e)
        {
            comboReason.Focus();
        }

    }
}
