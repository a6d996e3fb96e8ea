/*
 * Holds one barcode policy: a base record, a group, numeric length and digit settings, two flags
 * and a collection of detail rows. Each scalar and record setter raises a change notification. The
 * private notifier also replaces a null GroupData with a fresh group, but only when some handler
 * is attached, because that replacement sits inside the handler check.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    public class BarcodePolicyMstData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private CommonMstData baseData;
        /// <summary>
        /// The group and the collection are created at declaration, so both constructors get them;
        /// only BaseData differs between the constructors.
        /// </summary>
        private MstType groupData = new MstType();
        private int barcodeLength = 0;
        private int incrementalDigit = 0;
        private int startsWith = 0;
        private bool isUnique = false;
        private bool doubleDesignPanel = false;

        public BarcodePolicyMstData()
        {
            baseData = new CommonMstData();
        }

        /// <summary>
        /// Builds the base record from the given id and name through CommonMstData's two-argument
        /// constructor; all other settings keep their defaults of 0 and false.
        /// </summary>
        public BarcodePolicyMstData(long id, string name)
        {
            baseData = new CommonMstData(id, name);
        }

        /// <summary>
        /// A null BaseData is stored as is; only GroupData gets the null replacement.
        /// </summary>
        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        public MstType GroupData
        {
            get { return groupData; }
            set { groupData = value; FirePropertyChanged("GroupData"); }
        }

        private ObservableCollection<PolicyDetailData> policyDetailDataSource = new ObservableCollection<PolicyDetailData>();
        /// <summary>
        /// Replacing the collection raises no notification, so a binding keeps the earlier
        /// instance. Row changes reach listeners only through the collection's own change events.
        /// </summary>
        public ObservableCollection<PolicyDetailData> PolicyDetailDataSource
        {
            get { return policyDetailDataSource; }
            set { policyDetailDataSource = value; }
        }

        public int BarcodeLength
        {
            get { return barcodeLength; }
            set { barcodeLength = value; FirePropertyChanged("BarcodeLength"); }
        }

        public int IncrementalDigit
        {
            get { return incrementalDigit; }
            set { incrementalDigit = value; FirePropertyChanged("IncrementalDigit"); }
        }

        public int StartsWith
        {
            get { return startsWith; }
            set { startsWith = value; FirePropertyChanged("StartsWith"); }
        }

        public bool IsUnique
        {
            get { return isUnique; }
            set { isUnique = value; FirePropertyChanged("IsUnique"); }
        }

        public bool DoubleDesignPanel
        {
            get { return doubleDesignPanel; }
            set { doubleDesignPanel = value; FirePropertyChanged("DoubleDesignPanel"); }
        }

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "GroupData")
                    {
                        if (GroupData == null)
                        {
                            GroupData = new MstType();
                        }
                    }
                }
            }
        }
    }
}
