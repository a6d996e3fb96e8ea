/*
 * Holds one rate record for an item: Rate with MinRate and MaxRate, NLC, MRP, DiscRate and Disc,
 * the PriceList, OccupancyTypes and Unit it applies to, and the date it takes effect. Every setter
 * stores its value and raises PropertyChanged through FirePropertyChanged. While a handler is
 * attached, FirePropertyChanged also replaces a null Unit, PriceList or OccupancyTypes with an
 * empty CommonMstData. EffectiveFrom can also be read as text in three orders of day, month and
 * year.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
	public class ItemRatesData : INotifyPropertyChanged
	{
		/// <summary>
		/// ErrorLabel and ToolTip are text values announced like the data fields. Nothing in this
		/// class sets them.
		/// </summary>
		private string errorLabel = string.Empty;
        public string ErrorLabel
		{
			get { return errorLabel; }
			set
			{
				errorLabel = value;
				FirePropertyChanged("ErrorLabel");
			}
		}

        private string toolTip = string.Empty;
		public string ToolTip
		{
            get { return toolTip; }
			set
			{
                toolTip = value;
				FirePropertyChanged("ToolTip");
			}
		}

        private int transId;
        public int TransId
        {
            get { return transId; }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }

        private int mstId;
        public int MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        /// <summary>
        /// Numeric values start at zero and are stored as given. No relation among Rate, MinRate
        /// and MaxRate is checked here.
        /// </summary>
        private decimal rate = new decimal(0);
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }

        private decimal minRate = new decimal(0);
        public decimal MinRate
        {
            get { return minRate; }
            set
            {
                minRate = value;
                FirePropertyChanged("MinRate");
            }
        }

        private decimal maxRate = new decimal(0);
        public decimal MaxRate
        {
            get { return maxRate; }
            set
            {
                maxRate = value;
                FirePropertyChanged("MaxRate");
            }
        }

        private decimal nLC = new decimal(0);
        public decimal NLC
        {
            get { return nLC; }
            set
            {
                nLC = value;
                FirePropertyChanged("NLC");
            }
        }
        
        private decimal mrp = new decimal(0);
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }

        private decimal discRate = new decimal(0);
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        private decimal disc = new decimal(0);
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        /// <summary>
        /// Object-valued fields start as empty instances. A null assigned later is swapped for a
        /// new instance only while a handler is attached.
        /// </summary>
        private CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }

        private CommonMstData occupancyTypes = new CommonMstData();
        public CommonMstData OccupancyTypes
        {
            get { return occupancyTypes; }
            set
            {
                occupancyTypes = value;
                FirePropertyChanged("OccupancyTypes");
            }
        }

        private CommonMstData unit = new CommonMstData();
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Defaults to the local time at construction.
        /// </summary>
        private DateTime effectiveFrom = DateTime.Now;
		public DateTime EffectiveFrom	
		{
			get { return effectiveFrom; }
			set
			{
				effectiveFrom = value;
				FirePropertyChanged("EffectiveFrom");
			}
		}

		#region EffectiveFrom Strings
		/// <summary>
		/// These three strings are formatted from the field on each read. None of them raises
		/// PropertyChanged when EffectiveFrom changes. Only the position of the day, month and
		/// four-digit year differs between them.
		/// </summary>
		public string DateAsyyyyMMdd
		{
			get { return effectiveFrom.ToString("yyyy-MM-dd"); }
		}

		public string DateAsddMMyyyy
		{
			get { return effectiveFrom.ToString("dd-MM-yyyy"); }
		}

		public string DateAsMMddyyyy
		{
			get { return effectiveFrom.ToString("MM-dd-yyyy"); }
		}
		#endregion
        
        private event PropertyChangedEventHandler propertyChanged;
		/// <summary>
		/// Raises PropertyChanged first, then restores an empty instance for the three object
		/// properties. The restoring assignment re-enters this method once more and finds the value
		/// no longer null. Without an attached handler, neither the event nor the restore happens.
		/// </summary>
		private void FirePropertyChanged(string propertyName)
		{
		    if(propertyChanged != null)
		    {
		        if(!string.IsNullOrEmpty(propertyName))
		        {
			        propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        case "Unit" :
                            if(Unit == null)
		                    {
		                        Unit = new CommonMstData();
		                    }
                            break;
                        case "PriceList":
                            if (PriceList == null)
                            {
                                PriceList = new CommonMstData();
                            }
                            break;
                        case "OccupancyTypes":
                            if (OccupancyTypes == null)
                            {
                                OccupancyTypes = new CommonMstData();
                            }
                            break;
                    }
		        }
		    }
		}

		/// <summary>
		/// Explicit accessors store handlers in the private delegate that FirePropertyChanged
		/// checks and invokes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged 
		{
			add { propertyChanged += value; }
			remove { propertyChanged -= value; }
		}
	}
}
