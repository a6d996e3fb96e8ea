/*
 * Holds one incentives header record for data binding: a group, a base entry, a designation, a
 * numeric id and a list of further records of the same type. Each setter stores the value and then
 * calls FirePropertyChanged, which notifies listeners and, for Designation only, swaps a null
 * value for a fresh CommonMstData.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using TalleTor.Constants;

namespace PrivoLia
{
    public class IncentivesHeaderMstData : INotifyPropertyChanged
    {
        private MstType groupData = new MstType();
        public MstType GroupData
        {
            get { return groupData; }
            set { groupData = value; FirePropertyChanged("GroupData"); }
        }

        /// <summary>
        /// The public field and the property expose the same list. Assigning it raises no change
        /// notification, and adding or removing items notifies nobody either, since List&lt;T&gt;
        /// has no change events.
        /// </summary>
        public List<IncentivesHeaderMstData> incentivesHeaderMstDataList = new List<IncentivesHeaderMstData>();
        public List<IncentivesHeaderMstData> IncentivesHeaderMstDataList
        {
            get { return incentivesHeaderMstDataList; }
            set { incentivesHeaderMstDataList = value; }
        }

        private long mstId = 0;
        public long MstId
        {
            get { return mstId; }
            set { mstId = value; FirePropertyChanged("MstId"); }
        }

        private CommonMstData baseData = new CommonMstData();
        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        private CommonMstData designation = new CommonMstData();
        public CommonMstData Designation
        {
            get { return designation; }
            set { designation = value; FirePropertyChanged("Designation"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if ((propertyName != null) && (propertyName.Length != 0))
                {
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
                    // Setting Designation to null with a handler attached gives two notifications:
                    // handlers first read null, then this assignment re-enters the setter, raises
                    // again, and stops because the value is no longer null. With no handler
                    // attached, the null is kept.
                    if (propertyName == "Designation")
                    {
                        if (Designation == null)
                        {
                            Designation = new CommonMstData();
                        }
                    }
                }
            }
        }

    }
}
