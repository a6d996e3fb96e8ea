/*
 * Holds one bindable record with a menu item, a module, the VS, FromVN, ToVN and VN strings, a
 * Select flag, a date kept as text and a reference bill number. Every setter stores its value and
 * raises PropertyChanged under the property's own name. No follow-up rule runs after the event, so
 * values are never adjusted or replaced here.
 */
using TalleTor;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class MultiVoucherPrintingData:INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as a new LandevelMenuItemData, but a null assigned later is kept as is, unlike in
        /// MastersDeletionData, so readers must allow for null.
        /// </summary>
        private TalleTor.Constants.LandevelMenuItemData menuItemData =
            new TalleTor.Constants.LandevelMenuItemData();
        public TalleTor.Constants.LandevelMenuItemData MenuItemData
        {
            get { return menuItemData; }
            set
            {
                menuItemData = value;
                FirePropertyChanged("MenuItemData");
            }
        }
        private string module = string.Empty;
        public string Module
        {
            get { return module; }
            set
            {
                module = value;
                FirePropertyChanged("Module");
            }
        }
        private string vs = string.Empty;
        public string VS
        {
            get { return vs; }
            set
            {
                vs = value;
                FirePropertyChanged("VS");
            }
        }
        private string fromVN = string.Empty;
        public string FromVN
        {
            get { return fromVN; }
            set
            {
                fromVN = value;
                FirePropertyChanged("FromVN");
            }
        }
        private string toVN = string.Empty;
        public string ToVN
        {
            get { return toVN; }
            set
            {
                toVN = value;
                FirePropertyChanged("ToVN");
            }
        }
        private string vn = string.Empty;
        public string VN
        {
            get { return vn; }
            set
            {
                vn = value;
                FirePropertyChanged("VN");
            }
        }
        private int select = 0;
        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }
        /// <summary>
        /// Date is a string, so no parsing or format check happens here; whatever text is set is
        /// stored as given.
        /// </summary>
        private string date = string.Empty;
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so callers may raise a notification for any name, even one that is not a
        /// property; it does nothing when no handler is attached or the name is null or empty.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                   
                }
            }
        }

        public MultiVoucherPrintingData()
        { }

        
    }
}
