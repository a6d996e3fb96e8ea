/*
 * Holds the editable state of a schemes-and-incentives entry as bindable objects: a header with a
 * date range, a branch selection and a LastVNo string, body rows of product, quantity and
 * discount, and per-row lists of free products and IncentiveData entries. Every class raises
 * PropertyChanged from its setters through its own FirePropertyChanges. Three of them also react
 * inside that method: they replace a null CommonMstData with a new one, and the body row keeps
 * only one of discount rate and discount amount positive. Those reactions run only while a handler
 * is subscribed.
 */
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PrivoLia
{
    public class SchemesAndIncentivesData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both dates default to the clock time when the object is built, so a fresh header starts
        /// with a zero-length range on the current moment. The setters accept any pair without
        /// comparing them.
        /// </summary>
        private DateTime fromDate = DateTime.Now;

        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanges("FromDate");
            }
        }

        private DateTime toDate = DateTime.Now;

        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanges("ToDate");
            }
        }

        /// <summary>
        /// This is an int rather than a bool. The setter stores and announces whatever value it
        /// gets, and nothing here ties it to the Select flags in selectedBranchList.
        /// </summary>
        private int selectAll = 0;

        public int SelectAll
        {
            get { return selectAll; }
            set
            {
                selectAll = value;
                FirePropertyChanges("SelectAll");
            }
        }

        /// <summary>
        /// This is a public field holding a plain List, so adding, removing or replacing branches
        /// raises no notification. Only changes to each entry's own properties are announced.
        /// </summary>
        public List<SchemesAndIncentivesBranchData> selectedBranchList = new List<SchemesAndIncentivesBranchData>();

        private string lastVNo = string.Empty;
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nothing is raised when no handler is attached or the name is null or empty.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class SchemesAndIncentivesBodyData : INotifyPropertyChanged
    {
        private CommonMstData product = new CommonMstData();
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }
        private Decimal qty;

        public Decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }
        private Decimal discRate;

        public Decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanges("DiscRate");
            }
        }
        private Decimal discAmount;

        public Decimal DiscAmount
        {
            get { return discAmount; }
            set
            {
                discAmount = value;
                FirePropertyChanges("DiscAmount");
            }
        }

        /// <summary>
        /// These are public fields, not properties. The collections report their own adds and
        /// removes, but assigning a new collection to either field notifies no one.
        /// </summary>
        public ObservableCollection<SchemesAndIncenFreeProductData> FreeProductList = new ObservableCollection<SchemesAndIncenFreeProductData>();
        public ObservableCollection<IncentiveData> IncentivesList = new ObservableCollection<IncentiveData>();

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanges(string propertyName)
        {
            // The follow-up rules sit inside this check, so with no subscriber a null Product
            // stays null and both discount fields can stay positive.
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                // Product is announced first, then replaced if null. The replacement goes through
                // the setter again, which announces Product once more and stops because the value
                // is no longer null.
                if (propertyName == "Product")
                {
                    if (Product == null)
                        Product = new CommonMstData();
                }
                else if (propertyName == "DiscRate")
                {
                    // Example: with DiscAmount at 5, setting DiscRate to 10 announces DiscRate,
                    // then clears DiscAmount to 0. That nested announcement finds DiscAmount zero
                    // and leaves DiscRate alone, so the chain ends. Setting either field to zero
                    // or less never clears the other.
                    if (DiscAmount > Decimal.Zero && DiscRate > Decimal.Zero)
                        DiscAmount = Decimal.Zero;
                }
                else if (propertyName == "DiscAmount")
                {
                    // This mirrors the rate rule: a positive amount clears a positive rate, so at
                    // most one of the two stays above zero while a handler is attached.
                    if (DiscRate > Decimal.Zero && DiscAmount > Decimal.Zero)
                        DiscRate = Decimal.Zero;
                }
            }
        }
    }

    /// <summary>
    /// This is one selectable branch row. Select, Branch and BranchId each only store and announce
    /// their value.
    /// </summary>
    public class SchemesAndIncentivesBranchData : INotifyPropertyChanged
    {
        private Boolean select = false;
        public Boolean Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanges("Select");
            }
        }
        private String branch = String.Empty;
        public String Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }


        private Int64 branchId = 0;
        public Int64 BranchId
        {
            get { return branchId; }
            set
            {
                branchId = value;
                FirePropertyChanges("BranchId");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class SchemesAndIncenFreeProductData : INotifyPropertyChanged
    {
        private CommonMstData freeProduct = new CommonMstData();

        public CommonMstData FreeProduct
        {
            get { return freeProduct; }
            set
            {
                freeProduct = value;
                FirePropertyChanges("FreeProduct");
            }
        }
        private Decimal qty;

        public Decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                // This is the same null replacement as the body row's Product: a null FreeProduct
                // is swapped for a new CommonMstData after the first announcement, and the second
                // announcement ends the chain.
                if (propertyName == "FreeProduct")
                {
                    if (FreeProduct == null)
                        FreeProduct = new CommonMstData();
                }
            }
        }
    }

    public class IncentiveData : INotifyPropertyChanged
    {
        private CommonMstData executive = new CommonMstData();

        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }
        private Decimal incentive;

        public Decimal Incentive
        {
            get { return incentive; }
            set
            {
                incentive = value;
                FirePropertyChanges("Incentive");
            }
        }
        private Decimal incentiveAmount;

        public Decimal IncentiveAmount
        {
            get { return incentiveAmount; }
            set
            {
                incentiveAmount = value;
                FirePropertyChanges("IncentiveAmount");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                // Executive gets the same null replacement. Incentive and IncentiveAmount have no
                // rule linking them, unlike DiscRate and DiscAmount, so both can be positive at
                // once.
                if (propertyName == "Executive")
                {
                    if (Executive == null)
                        Executive = new CommonMstData();
                }
            }
        }
    }
}
