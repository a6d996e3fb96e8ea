/*
 * Holds one periodicity record for binding: a group, a base entry, a base unit and a decimal
 * quantity. Setters store the value and notify through FirePropertyChanged, which also replaces a
 * null GroupData, BaseData or BaseUnit with a new empty instance when a handler is attached.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using TalleTor.Constants;

namespace PrivoLia
{
    public class PeriodicityMstData : INotifyPropertyChanged
    {
        private MstType groupData = new MstType();
        public MstType GroupData
        {
            get { return groupData; }
            set { groupData = value; FirePropertyChanged("GroupData"); }
        }

        private CommonMstData baseData;
        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        private CommonMstData baseUnit = new CommonMstData();
        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; FirePropertyChanged("BaseUnit"); }
        }

        /// <summary>
        /// Qty starts at zero and accepts any decimal, including negatives; nothing here checks its
        /// range.
        /// </summary>
        private decimal qty = 0m;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        /// <summary>
        /// BaseData starts as an empty instance here rather than in its declaration, so all three
        /// object properties begin non-null.
        /// </summary>
        public PeriodicityMstData()
        {
            baseData = new CommonMstData();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if ((propertyName != null) && (propertyName.Length != 0))
                {
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
                    // The replacement re-enters the setter, so a null assignment produces two
                    // notifications for the same name, the first seen with null; without any
                    // handler the null is kept.
                    if (propertyName == "BaseData")
                    {
                        if (BaseData == null)
                        {
                            BaseData = new CommonMstData();
                        }
                    }
                    else if (propertyName == "GroupData")
                    {
                        if (GroupData == null)
                        {
                            GroupData = new MstType();
                        }
                    }
                    else if (propertyName == "BaseUnit")
                    {
                        if (BaseUnit == null)
                        {
                            BaseUnit = new CommonMstData();
                        }
                    }
                }
            }
        }
    }    
}
