/*
 * Builds a dialog for reassigning an enquiry to another executive, hosted in a CustomWindow whose
 * Allocate button runs BtnOk_Click. The constructor loads the EXECUTIVE_MST master list into two
 * combos and binds the header panel to an ExecutiveAllocationData instance. One combo is disabled
 * and shows the executive found for the Id passed in; the other takes the new pick. BtnOk_Click
 * accepts only a selected Executive with a positive Id, then sets OKClicked and closes; otherwise
 * it shows a message and keeps the window open.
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
    /// Interaction logic for ExecutiveAllocationWin.xaml
    /// </summary>
    public partial class ExecutiveAllocationWin : System.Windows.Controls.UserControl
    {

        public CustomWindow cwin;

        /// <summary>
        /// Holds the current and the newly chosen executive for binding; each setter raises
        /// PropertyChanged with the property name.
        /// </summary>
        public class ExecutiveAllocationData : INotifyPropertyChanged
        {
            CommonMstData allocatedExecutive = new CommonMstData();
            CommonMstData executive = new CommonMstData();

            public CommonMstData AllocatedExecutive
            {
                get { return allocatedExecutive; }
                set
                {
                    allocatedExecutive = value;
                    FirePropertyChanged("AllocatedExecutive");
                }
            }

            public CommonMstData Executive
            {
                get { return executive; }
                set
                {
                    executive = value;
                    FirePropertyChanged("Executive");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Fires only when a handler is attached and the name is non-empty. A null
            /// AllocatedExecutive or Executive is then replaced with a new CommonMstData through
            /// its setter. This causes one more notification and no further recursion, because the
            /// replacement is non-null.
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
                            case "AllocatedExecutive":
                                if (AllocatedExecutive == null)
                                {
                                    AllocatedExecutive = new CommonMstData();
                                }
                                break;
                            case "Executive":
                                if (Executive == null)
                                {
                                    Executive = new CommonMstData();
                                }
                                break;
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Public so code outside the control can read the chosen Executive.
        /// </summary>
        public ExecutiveAllocationData _data;

        List<CommonMstData> ExecutiveList;
        ListHelper lh;

        long _executiveId;

        MSGHelper msh = new MSGHelper();

        public ExecutiveAllocationWin(long executiveId)
        {
            InitializeComponent();
            _data = new ExecutiveAllocationData();
            lh = new ListHelper();
            wpHeader.DataContext = _data;

            // Stores the Id exactly as passed, whether or not it matches an entry in the list.
            _executiveId = executiveId;

            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.EXECUTIVE_MST);
            comboExecutive.ItemsSource = ExecutiveList;
            comboAllocatedExecutive.ItemsSource = ExecutiveList;
            comboAllocatedExecutive.IsEnabled = false;
            // The lookup is by Id: for example 12 selects the first list entry with Id 12. No
            // match, or an Id of 0 or less, leaves AllocatedExecutive as its initial empty
            // CommonMstData.
            if (executiveId > 0)
            {
                var currentExecutive = ExecutiveList.Where(x => x.Id == executiveId).ToList();

                if (currentExecutive.Count > 0)
                    _data.AllocatedExecutive = currentExecutive[0];
            }

            // Only the Allocate button gets a handler in this class; Cancel has none here.
            cwin = new CustomWindow(this, "Allocate", "Cancel", "Executive Allocation", true);
            cwin.Width = 150;
            cwin.Height = 150;

            cwin.btnOk.Click += BtnOk_Click;
            this.Loaded += ExecutiveAllocationWin_Loaded;
        }

        /// <summary>
        /// A positive Executive.Id is the only check. Choosing the same executive as
        /// AllocatedExecutive is still accepted, and no confirmation prompt is shown.
        /// </summary>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_data.Executive.Id > 0)
            {
                this.cwin.OKClicked = true;
                cwin.Close();
            }
            else
            {
                msh.MessageBox(MessageType.Confirmation, "Please Select New Executive.");
                // Resets OKClicked so a rejected attempt is not read as acceptance.
                cwin.OKClicked = false;
            }
        }

        /// <summary>
        /// Focus lands on the new-executive combo after load, since the allocated-executive combo
        /// is disabled.
        /// </summary>
        private void ExecutiveAllocationWin_Loaded(object sender, RoutedEventArgs e)
        {
            comboExecutive.Focus();
        }

    }
}
