/*
 * Models one rate line for a product: the rate with its minimum, maximum, NLC, MRP and discount
 * figures, the price list, occupancy type and unit it applies to, and its effective and expiry
 * dates. Each editable property raises PropertyChanged with its own name; the three date-string
 * properties are computed from EffectiveFrom on every read. PriceListList, OccupancyTypeList and
 * UnitList are plain holders, null until assigned, with no notification. FirePropertyChanged
 * refills a null PriceList, Unit or OccupancyTypes with a new CommonMstData when a listener is
 * attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrivoLia
{
    public class ProductRatesData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        
        private int transId;
        private long mstId;
        private decimal rate = 0;
        private decimal minRate = 0;
        private decimal maxRate = 0;
        private decimal nLC = 0;
        private decimal mrp = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        /// <summary>
        /// These three selections start as empty CommonMstData objects rather than null.
        /// </summary>
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData occupancyTypes = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        /// <summary>
        /// Both dates take the clock time at construction, so a new line's effective and expiry
        /// dates are equal until one is set.
        /// </summary>
        private DateTime effectiveFrom = DateTime.Now;
        private string masterName = string.Empty;
        private DateTime expireDate = DateTime.Now;
        /// <summary>
        /// ErrorLabel and ToolTip are only stored and raised here; nothing in this class writes
        /// them.
        /// </summary>
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        public DateTime ExpireDate
        {
            get { return expireDate; }
            set
            {
                expireDate = value;
                FirePropertyChanged("ExpireDate");
            }
        }

        public string MasterName
        {
            get { return masterName; }
            set
            {
                masterName = value;
                FirePropertyChanged("MasterName");
            }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        public int TransId
        {

            get { return transId; }
            set
            {

                transId = value;
                FirePropertyChanged("TransId");
            }
        }

        public long MstId
        {

            get { return mstId; }
            set
            {

                mstId = value;
                FirePropertyChanged("MstId");
            }
        }
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }
        public decimal MinRate
        {
            get { return minRate; }
            set
            {
                minRate = value;
                FirePropertyChanged("MinRate");
            }
        }

        public decimal MaxRate
        {
            get { return maxRate; }
            set
            {
                maxRate = value;
                FirePropertyChanged("MaxRate");
            }
        }

        public decimal NLC
        {
            get { return nLC; }
            set
            {
                nLC = value;
                FirePropertyChanged("NLC");
            }
        }
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");

            }

        }

        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }

        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }

        public CommonMstData OccupancyTypes
        {
            get { return occupancyTypes; }
            set
            {
                occupancyTypes = value;
                FirePropertyChanged("OccupancyTypes");
            }
        }

        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set
            {
                effectiveFrom = value;
                FirePropertyChanged("EffectiveFrom");
            }
        }
        /// <summary>
        /// Read-only and computed from effectiveFrom on each read; setting EffectiveFrom raises
        /// only "EffectiveFrom", not the names of these three string properties, so listeners bound
        /// to them get no change event.
        /// </summary>
        public String DateAsyyyyMMdd
        {
            // Year first with a four-digit year, so these strings sort in date order; the time of
            // day is dropped.
            get { return effectiveFrom.ToString("yyyy-MM-dd"); }
        }
        public String DateAsddMMyyyy
        {
            // Same date with day first, then month, then four-digit year, hyphen separated.
            get { return effectiveFrom.ToString("dd-MM-yyyy"); }
        }

        public String DateAsMMddyyyy
        {
            get { return effectiveFrom.ToString("MM-dd-yyyy"); }
        }

        /// <summary>
        /// This list and the two below are null until a caller assigns them; their setters raise no
        /// PropertyChanged.
        /// </summary>
        private List<CommonMstData> priceListList;

        public List<CommonMstData> PriceListList
        {
            get { return priceListList; }
            set { priceListList = value; }
        }
        private List<CommonMstData> occupancyTypeList;

        public List<CommonMstData> OccupancyTypeList
        {

            get { return occupancyTypeList; }
            set { occupancyTypeList = value; }
        }
        private List<CommonMstData> unitList;

        public List<CommonMstData> UnitList
        {
            get { return unitList; }
            set { unitList = value; }
        }


        private void FirePropertyChanged(string propertyName)
        {
            // No subscribers means an early return, so a null assigned to Unit, PriceList or
            // OccupancyTypes stays null.
            if (PropertyChanged == null)
                return;

            if (!String.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                #region DrillDown
                // Only one branch runs per call. Assigning null to one of these three runs its
                // setter again with a new CommonMstData, which raises the same name once more;
                // that pass sees a non-null value and stops, so a listener gets two events for one
                // null assignment.
                if (propertyName == "Unit")
                {
                    if (Unit == null)
                    {
                        Unit = new CommonMstData();
                    }
                }
                else if (propertyName == "PriceList")
                {
                    if (PriceList == null)
                    {
                        PriceList = new CommonMstData();
                    }
                }
                else if (propertyName == "OccupancyTypes")
                {
                    if (OccupancyTypes == null)
                    {
                        OccupancyTypes = new CommonMstData();
                    }
                }
                #endregion
            }
        }
    }
}
