/*
 * Shows a dialog for picking a new follow-up date and entering remarks. The constructor seeds a
 * bindable data object from the passed date string, or from the current time when none is given.
 * It binds that object to the header panel and hosts the control in a CustomWindow whose OK button
 * runs validation. The OK handler accepts only when the new date's day is not earlier than the
 * original follow-up day and the remarks are non-empty; it then sets OKClicked and closes, and
 * otherwise shows a message and leaves the window open. The chosen values stay in the public _data
 * field.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.ComponentModel;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using TalleTor.Constants;
using GarlaRex;
using TalleTor;
namespace RalbeFen
{
    public partial class NextFollowupDateChangeWin : UserControl
    {
        #region Declaration
        public CustomWindow cwin;
        /// <summary>
        /// Holds the values bound to wpHeader; the chosen date and remarks are kept only here.
        /// </summary>
        public NextFollwupData _data;
        
        List<CommonMstData> ExecutiveList;
        ListHelper lh;
        MSGHelper msh;
        #endregion
        #region Class
        /// <summary>
        /// Each setter raises PropertyChanged, so bound controls refresh when a value is assigned
        /// in code.
        /// </summary>
        public class NextFollwupData : System.ComponentModel.INotifyPropertyChanged
        {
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
            public DateTime FollowupDate
            {
                get { return followupDate; }
                set
                {
                    followupDate = value;
                    FirePropertyChanged("FollowupDate");
                }
            }
            public DateTime NextFollowupDate
            {
                get { return nextFollowupDate; }
                set
                {
                    nextFollowupDate = value;
                    FirePropertyChanged("NextFollowupDate");
                }
            }
            DateTime followupDate = new DateTime();
            DateTime nextFollowupDate = new DateTime();
            string oldRemarks = string.Empty;
            string remarks = string.Empty;
            public NextFollwupData()
            {


            }
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Nothing is raised when no handler is attached or when the property name is null or
            /// empty.
            /// </summary>
            private void FirePropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    if (!string.IsNullOrEmpty(propertyName))
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }
        }
        #endregion

        #region Constructor
        public NextFollowupDateChangeWin(string nextFollowupDate,string remarks)
        {
            InitializeComponent();
            _data = new NextFollwupData();
            lh = new ListHelper();
            msh = new MSGHelper();
            wpHeader.DataContext = _data;

            // With a date string, both dates start out equal, so the OK check passes until the
            // user picks an earlier day. Old remarks are kept only in this branch.
            // Convert.ToDateTime throws FormatException if the string cannot be parsed.
            if (!string.IsNullOrEmpty(nextFollowupDate))
            {
                _data.FollowupDate = Convert.ToDateTime(nextFollowupDate);
                _data.NextFollowupDate = Convert.ToDateTime(nextFollowupDate);
                if(!string.IsNullOrEmpty(remarks))
                    _data.OldRemarks = remarks;
            }
            else
            {
                // Without a date, both values start at the current time, so today becomes the
                // lower bound for the new date.
                _data.FollowupDate = DateTime.Now;
                _data.NextFollowupDate = DateTime.Now;
            }


            cwin = new CustomWindow(this, "Change", "Cancel", "Next Followup Date Chage", true);
            cwin.Width = 500;
            cwin.Height = 400;
            // Validation runs in BtnOk_Click, and the window is closed there only when the input
            // is accepted.
            cwin.btnOk.Click += BtnOk_Click;

            Loaded += ExecutiveAllocationWin_Loaded;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Only the date parts are compared, so the time of day is ignored. For example, a
            // follow-up on day 10 at 15:00 and a next date on day 10 at 09:00 pass, since day 10
            // >= day 10.
            if (_data.NextFollowupDate.Date >= _data.FollowupDate.Date)
            {
                // Whitespace-only remarks pass, because IsNullOrEmpty rejects only null and the
                // empty string.
                if (!string.IsNullOrEmpty(_data.Remarks))
                {
                    cwin.OKClicked = true;
                    cwin.Close();
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Exclamation, "Remarks should not be empty.");
                    cwin.OKClicked = false;
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Exclamation, "Next followup date should be greater then or equal followup date.");
                cwin.OKClicked = false;
            }
        }
        #endregion

        #region Event
        private void ExecutiveAllocationWin_Loaded(object sender, RoutedEventArgs e)
        {
            // Moves focus to the date picker once the control is loaded, so the user can enter a
            // date right away.
            dpNextFollowupDate.Focus();
        }
        #endregion
    }
}
