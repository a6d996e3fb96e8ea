/*
 * Holds the header of a grade master: a base CommonMstData record, an MstType group and an
 * ItemMstData product. Each setter stores its value and calls FirePropertyChanged, which raises
 * PropertyChanged and then replaces a null Product, BaseData or GroupData with a new empty
 * instance. All three references start non-null from their field initializers.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.DataModel;

namespace PrivoLia.MastersModel
{
    public class GradeMstHeaderData : INotifyPropertyChanged
    {
        public PrivoLia.CommonMstData BaseData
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
        public ItemMstData Product
        {
            get
            {
                return product;
            }

            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        /// <summary>
        /// Like baseData and groupData, this starts as a fresh empty instance, so readers see no
        /// null until one is assigned.
        /// </summary>
        ItemMstData product = new ItemMstData();



        CommonMstData baseData = new CommonMstData();
       
        MstType groupData = new MstType();


        /// <summary>
        /// No default handler is attached, so the event is null while nothing subscribes;
        /// FirePropertyChanged then skips both the event and the null replacement.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;



        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event for the assigned value fires first, so a handler may read a null
                    // Product, BaseData or GroupData just before it is swapped for a new instance.
                    // That swap re-enters the setter and raises a second event of the same name.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Product"))
                    {
                        if (Product == null)
                        {
                            Product = new ItemMstData();
                        }
                    }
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
