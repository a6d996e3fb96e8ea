/*
 * Holds the values needed to create a customer: name, numeric id, group, code, description, price
 * list and transporter. It implements INotifyPropertyChanged, but the property setters only store
 * values and do not raise the event. Every field starts non-null: strings start empty and the
 * object fields start as new instances.
 */
using System;
using System.Text.RegularExpressions;
using System.ComponentModel;

using TalleTor;
using BrivaVio;

namespace PrivoLia
{
    public class CustomerCreationData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Name
        /// </summary>
        public String Name
        {
            // Stores the value as given, including null, with no change notification. The other
            // setters below work the same way.
            set { name = value; }
            get { return name; }
        }

        /// <summary>
        /// MstId
        /// </summary>
        public Int64 MstId
        {
            set { mstid = value; }
            get { return mstid; }
        }

        /// <summary>
        /// Group
        /// </summary>
        public PrivoLia.MstType Group
        {
            set { group = value; }
            get { return group; }
        }

		/// <summary>
		/// Code
		/// </summary>
		public String Code
		{
			set { code = value; }
			get { return code; }
		}

		/// <summary>
		/// Description
		/// </summary>
		public String Description
		{
			set { description = value; }
			get { return description; }
		}

        public PrivoLia.CommonMstData PriceList
        {
            set { priceList = value; }
            get { return priceList; }
        }

        public PrivoLia.CommonMstData Transporter
        {
            set { transporter = value; }
            get { return transporter; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler Handler = this.PropertyChanged;
            // With no subscribers, or a null or empty property name, the method does nothing at
            // all, so the null replacement below is skipped too.
            if (Handler != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    Handler(this, new PropertyChangedEventArgs(propertyName));

                    // Subscribers are notified first and so may still see a null here. The
                    // replacement then goes through the plain setter, which does not call this
                    // method again, so there is no recursion.
                    if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new PrivoLia.CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// name
        /// </summary>
        private string name = String.Empty;

        /// <summary>
        /// mstid
        /// </summary>
        private Int64 mstid = 0;

        /// <summary>
        /// group
        /// </summary>
        private PrivoLia.MstType group = new PrivoLia.MstType();

        /// <summary>
        /// code
        /// </summary>
        private string code = String.Empty;

        /// <summary>
		/// description
        /// </summary>
		private string description = String.Empty;

        /// <summary>
        /// priceList
        /// </summary>
        private PrivoLia.CommonMstData priceList = new PrivoLia.CommonMstData();

        /// <summary>
        /// transporter
        /// </summary>
        private PrivoLia.CommonMstData transporter = new PrivoLia.CommonMstData();
    }
}
