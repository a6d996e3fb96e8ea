/*
 * Holds the header of a discount structure: a quantity base, a CommonMstData base record and an
 * MstType group. Each setter stores its value and calls FirePropertyChanged, which raises
 * PropertyChanged and then replaces a null BaseData or GroupData with a new empty instance. Both
 * references start non-null from their field initializers.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.MastersModel
{
    public class DiscStructureMstHeaderData : INotifyPropertyChanged
    {
        public int QtyBase
        {
            get
            {
                return qtyBase;
            }
            set
            {
                qtyBase = value;
                // QtyBase has no fix-up; any int, including zero or negative, is stored and
                // reported as given.
                FirePropertyChanged("QtyBase");
            }
        }


        public CommonMstData BaseData
        {
            get
            {
                return baseData;
            }
            set
            {
                baseData = value;
                // Setting BaseData to null re-enters this setter through FirePropertyChanged with
                // a new CommonMstData, so subscribers get two BaseData events.
                FirePropertyChanged("BaseData");
            }
        }

        public MstType GroupData
        {
            get
            {
                return groupData;
            }
            set
            {
                groupData = value;
                FirePropertyChanged("GroupData");
            }
        }

        CommonMstData baseData = new CommonMstData();
        int qtyBase = 0;
        MstType groupData = new MstType();


        /// <summary>
        /// Without a default handler this stays null until something subscribes, and
        /// FirePropertyChanged then returns at once. A null assigned before any subscription
        /// therefore stays null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;



        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("BaseData"))
                    {
                        if (BaseData == null)
                        {
                            BaseData = new CommonMstData();
                        }
                    }
                    if (propertyName.Equals("GroupData"))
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
