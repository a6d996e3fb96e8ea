/*
 * Holds the search fields for picking a customer (description, group, code, mobile, email and an
 * Add value) plus the selected Customer record, and every setter raises PropertyChanged.
 * FirePropertyChanged also replaces a null Customer with a new empty CommonMstData, but only while
 * a handler is subscribed.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.TransactionsModel
{
    public class AccountingPOSCustomerSearchData:INotifyPropertyChanged
    {
        
        /// <summary>
        /// Starts as a new CommonMstData, so the property is non-null on a new object.
        /// </summary>
        CommonMstData customer = new CommonMstData();
        public CommonMstData Customer
        {
            get { return customer; }
            set { customer = value; FirePropertyChanged("Customer"); }
        }

        string description = string.Empty;
        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }

        string custGroup = string.Empty;
        public string CustGroup
        {
            get { return custGroup; }
            set { custGroup = value; FirePropertyChanged("CustGroup"); }
        }

        string code= string.Empty;
        public string Code
        {
            get { return code; }
            set { code = value; FirePropertyChanged("Code"); }
        }

        string mobileNo = string.Empty;
        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FirePropertyChanged("MobileNo"); }
        }

        string email = string.Empty;
        public string Email
        {
            get { return email; }
            set { email = value; FirePropertyChanged("Email"); }
        }

        /// <summary>
        /// Add is a plain int with no checks on its value.
        /// </summary>
        int add = 0;
        public int Add
        {                
            get { return add; }
            set {add = value; FirePropertyChanged("Add"); }
        }

        /// <summary>
        /// This event has no default handler, so it is null until something subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Assigning null first sends "Customer" with the null value, then the
                    // replacement assignment sends "Customer" a second time with the new object;
                    // that second pass stops because Customer is no longer null. With no
                    // subscribers this block is skipped, and a null Customer stays null.
                    if (propertyName.Equals("Customer"))
                    {
                        if (this.Customer == null)
                        {
                            this.Customer = new CommonMstData();
                        }
                    }

                }
            }
        }
    }
}
