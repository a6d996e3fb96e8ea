/*
 * Holds the header of an imported discount structure, made of a base record, a quantity base and a
 * group, and raises a change notification on every set.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.ImportModel
{
    public class ImportDiscStructureHeaderMstData : INotifyPropertyChanged
    {
        private CommonMstData baseData = new CommonMstData();
        /// <summary>
        /// Stored without any range check; any int, including zero or a negative, is kept and
        /// announced.
        /// </summary>
        private int qtyBase = 0;
        private MstType groupData = new MstType();
        public int QtyBase { get => qtyBase; set { qtyBase = value; FirePropertyChanged("QtyBase"); } }
        public CommonMstData BaseData { get => baseData; set { baseData = value; FirePropertyChanged("BaseData"); } }
        public MstType GroupData { get => groupData; set { groupData = value; FirePropertyChanged("GroupData"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// After raising the event it replaces a null BaseData with a new CommonMstData or a null
        /// GroupData with a new MstType; the assignment re-enters the setter and notifies once
        /// more. With no handler attached nothing runs and null is kept.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "BaseData")
                    {
                        if (this.BaseData == null)
                        {
                            this.BaseData = new CommonMstData();
                        }
                    }
                    else if (propertyName == "GroupData")
                    {
                        if (this.GroupData == null)
                        {
                            this.GroupData = new MstType();
                        }
                    }
                }
            }
        }


    }
}
