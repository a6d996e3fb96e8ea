/*
 * Builds a dialog for moving an enquiry to a new level, hosted in a CustomWindow whose Change
 * button runs BtnOk_Click. The constructor loads the ENQUIRY_LEVEL master list into two combos and
 * binds the header panel to an EnquiryLevelData instance. One combo is disabled and shows the
 * current level, looked up by the Id passed in; the other takes the new choice. BtnOk_Click
 * accepts only a new level with a positive Id, then sets OKClicked and closes; otherwise it shows
 * a message and the window stays open.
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
using System.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for EnquiryLevelChange.xaml
    /// </summary>
    public partial class EnquiryLevelChangeWin : System.Windows.Controls.UserControl
    {

        public CustomWindow cwin;

        /// <summary>
        /// Bindable pair of levels, the current one for display and the newly chosen one; each
        /// setter raises PropertyChanged with the property name.
        /// </summary>
        public class EnquiryLevelData : INotifyPropertyChanged
        {
            CommonMstData previousEnquiryLevel = new CommonMstData();
            CommonMstData enquiryLevel = new CommonMstData();

            public CommonMstData PreviousEnquiryLevel
            {
                get { return previousEnquiryLevel; }
                set
                {
                    previousEnquiryLevel = value;
                    FirePropertyChanged("PreviousEnquiryLevel");
                }
            }

            public CommonMstData EnquiryLevel
            {
                get { return enquiryLevel; }
                set
                {
                    enquiryLevel = value;
                    FirePropertyChanged("EnquiryLevel");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Notifies only when a handler exists and the name is non-empty. A null assigned to
            /// either level is then replaced by a new CommonMstData through its setter. That setter
            /// notifies once more, and the recursion ends there because the new value is non-null,
            /// so while bound BtnOk_Click can read EnquiryLevel.Id without a null check.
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
                            case "PreviousEnquiryLevel":
                                if (PreviousEnquiryLevel == null)
                                {
                                    PreviousEnquiryLevel = new CommonMstData();
                                }
                                break;
                            case "EnquiryLevel":
                                if (EnquiryLevel == null)
                                {
                                    EnquiryLevel = new CommonMstData();
                                }
                                break;
                        }
                    }
                }
            }


        }

        public EnquiryLevelData _data;

        List<CommonMstData> EnquiryLevelList;
        ListHelper lh;

        MSGHelper msh = new MSGHelper();

        public EnquiryLevelChangeWin(long enquiryLevelId)
        {
            InitializeComponent();
            _data = new EnquiryLevelData();
            lh = new ListHelper();
            wpHeader.DataContext = _data;

            EnquiryLevelList = lh.GetCommonMstDataList(MstTypeId.ENQUIRY_LEVEL);
            comboEnquiryLevel.ItemsSource = EnquiryLevelList;
            // Both combos share the same list instance, so the previous level is one of the same
            // items the user can pick.
            comboPreviousEnquiryLevel.ItemsSource = EnquiryLevelList;
            // Disabled because it only displays the enquiry's current level.
            comboPreviousEnquiryLevel.IsEnabled = false;
            // An Id of 0 or less, or one not in the list, leaves PreviousEnquiryLevel as its
            // initial empty CommonMstData. If several entries share the Id, the first in list
            // order wins; for example an Id of 3 selects the first item whose Id is 3.
            if (enquiryLevelId > 0)
            {
                var enquiryLevelData = EnquiryLevelList.Where(x => x.Id == enquiryLevelId).ToList();
                if (enquiryLevelData != null && enquiryLevelData.Count > 0)
                {
                    _data.PreviousEnquiryLevel = enquiryLevelData[0];
                }
            }

            // Change confirms and Cancel dismisses; only the Change button gets a handler in this
            // class.
            cwin = new CustomWindow(this, "Change", "Cancel", "Enquiry Level Change", true);
            cwin.Width = 150;
            cwin.Height = 150;

            cwin.btnOk.Click += BtnOk_Click;
            this.Loaded += ExecutiveAllocationWin_Loaded;
        }

        /// <summary>
        /// Unlike cancellation there is no confirmation prompt, and a positive EnquiryLevel.Id is
        /// enough to set OKClicked and close. The new level is not compared with the previous one,
        /// so reselecting the current level is accepted.
        /// </summary>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_data.EnquiryLevel.Id > 0)
            {
                this.cwin.OKClicked = true;
                cwin.Close();
            }
            else
            {
                msh.MessageBox(MessageType.Confirmation, "Please Select New Enquiry Level.");
                // Resetting OKClicked keeps a rejected attempt from counting as accepted.
                cwin.OKClicked = false;
            }
        }

        /// <summary>
        /// Focus goes to the new-level combo, since the previous-level combo is disabled.
        /// </summary>
        private void ExecutiveAllocationWin_Loaded(object sender, RoutedEventArgs e)
        {
            comboEnquiryLevel.Focus();
        }

    }
}
