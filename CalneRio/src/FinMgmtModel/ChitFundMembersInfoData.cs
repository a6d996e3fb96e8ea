/*
 * Groups one master record's scalar details with four observable lists: more records of this same
 * type, member details, nominee details and image entries. The scalar properties store their value
 * and then raise PropertyChanged through FirePropertyChanged. The list properties raise nothing
 * when they are replaced, so a binding follows the lists only through their own add and remove
 * notifications. Group starts as a fresh CommonMstData but BaseData starts null, so code that
 * reads BaseData must handle null.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using TalleTor.Constants;
namespace CalneRio.FinMgmtModel
{
    public class ChitFundMembersInfoData:INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// This list holds the same type as this class, but a new instance creates it empty, so
        /// construction does not recurse and nesting exists only once items are added.
        /// </summary>
        private ObservableCollection<ChitFundMembersInfoData> mastersDataSource = new ObservableCollection<ChitFundMembersInfoData>();
        public ObservableCollection<ChitFundMembersInfoData> MastersDataSource
        {
            // The getter hands out the live list, so adding to it changes this instance's contents
            // directly and raises the collection's own change event, not PropertyChanged.
            get { return mastersDataSource; }
            set { mastersDataSource = value; }
        }
        private ObservableCollection<MemberInfodata> memberInfoDataSource = new ObservableCollection<MemberInfodata>();
        public ObservableCollection<MemberInfodata> MemberInfoDataSource
        {
            get { return memberInfoDataSource; }
            set { memberInfoDataSource = value; }
        }

        private ObservableCollection<ChitFundNomineeInfodata> nomineeInfoDataSource = new ObservableCollection<ChitFundNomineeInfodata>();
        public ObservableCollection<ChitFundNomineeInfodata> NomineeInfoDataSource
        {
            get { return nomineeInfoDataSource; }
            set { nomineeInfoDataSource = value; }
        }

        private ObservableCollection<ChitFundImageInfodata> imageInfoDataSource = new ObservableCollection<ChitFundImageInfodata>();
        public ObservableCollection<ChitFundImageInfodata> ImageInfoDataSource
        {
            get { return imageInfoDataSource; }
            set { imageInfoDataSource = value; }
        }


        private string name = string.Empty;
        /// <summary>
        /// Group is created up front and stays non-null until a caller assigns null, unlike
        /// BaseData, which has no initializer.
        /// </summary>
        private CommonMstData group = new CommonMstData();
        private string code = string.Empty;
        private string description = string.Empty;

        private string errorLabel = string.Empty;
        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }
        private string toolTip = string.Empty;
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }


        /// <summary>
        /// Both default to 0, so a freshly built instance reports MStId 0 and Import 0 until values
        /// are loaded.
        /// </summary>
        private long mstId = 0;
        private int import = 0;
        #endregion
        #region Constructors
        public ChitFundMembersInfoData()
        {
        }
        #endregion
        #region Fields Property
        public int Import
        {
            get
            {
                return import;
            }
            set
            {
                import = value;
                // The event is raised on every assignment, even when the value is unchanged:
                // setting Import to 1 twice raises two events.
                FirePropertyChanged("Import");
            }
        }
        public long MStId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
                // The event name must match the property name exactly, including the capital S in
                // MStId, or a binding on MStId will not refresh.
                FirePropertyChanged("MStId");
            }
        }
        public CommonMstData Group
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
                FirePropertyChanged("Group");
            }
        }
        private CommonMstData baseData;
        public CommonMstData BaseData
        {
            get
            {
                return baseData;
            }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }

        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }
        #endregion
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Checks the name first and then whether there are subscribers; with no handler attached,
        /// a property set only stores the value and nothing else happens.
        /// </summary>
        private void FirePropertyChanged(string PropertyName)
        {
            if (!string.IsNullOrEmpty(PropertyName))
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                }
            }
        }
        #endregion
    }
}
