/*
 * Holds one vehicle chassis record as a bindable object. Every settable property stores its
 * backing field and then raises PropertyChanged with its own name to any attached handler. This
 * happens on each assignment, even one that repeats the current value. Alongside the identifiers,
 * the record keeps a quantity, a rate and a nested CRMData object, plus one read-only date string
 * derived from ManufacturingDate. GetChassisPrefixBasedonModel is the one member that reaches
 * outside the object: it queries the database through TalleTor helpers and returns a name string
 * without reading or changing any field.
 */
using TalleTor;
using TalleTor.DataModel;
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged by hand, with no base class supplying the event.
    /// </summary>
    public class ChassisData : INotifyPropertyChanged
    {
        #region Declarations

        string chassisNo = string.Empty;
        string chassisPrefix = string.Empty;
        string voucherNo = string.Empty;
        /// <summary>
        /// Date is kept as text, unlike ManufacturingDate, so no format or range is enforced on it
        /// here.
        /// </summary>
        string date = string.Empty;
        long againstTransId = 0;
        string engineNo = string.Empty;
        /// <summary>
        /// Read once when the object is constructed, so a new instance carries its creation moment
        /// until a value is assigned. The time of day is kept here, but ManufacturingDateAsyyyyMMdd
        /// drops it.
        /// </summary>
        DateTime manufacturingDate = DateTime.Now;
        string keyNo = string.Empty;
        string wheelType = string.Empty;
        string batteryNo = string.Empty;
        string batteryMake = string.Empty;
        int select = 0;
        int disc = 0;
        int autoStart = 0;
        string narration = string.Empty;
        int qty = 0;
        decimal rate = 0;
        string newChassisNo = string.Empty;
        /// <summary>
        /// Created eagerly so that CRMData is non-null on a fresh instance; only an explicit
        /// assignment of null through the setter can make it null.
        /// </summary>
        CRMData crmData = new CRMData();
        string temporaryRegNo = string.Empty;
        long mstId = 0;
        string chassisSuffix = string.Empty;
        #endregion
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Central raiser used by every setter in this class. It does nothing when no handler is
        /// attached, or when the name is null or empty. The convention where an empty name means
        /// all properties changed therefore cannot be used through this method.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The sender is this instance and the args carry the property name, which must
                    // match the property exactly for a binding to react to it.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

        }
        #endregion

        #region Properties

        public string ChassisSuffix
        {
            get
            {
                return chassisSuffix;
            }
            set
            {
                chassisSuffix = value;
                FirePropertyChanged("ChassisSuffix");
            }
        }
        public string ChassisPrefix
        {
            get
            {
                return chassisPrefix;
            }
            set
            {
                chassisPrefix = value;
                FirePropertyChanged("ChassisPrefix");
            }
        }
        public long MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }
        public int Select
        {
            get
            {
                return select;
            }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }
        public string TemporaryRegNo
        {
            get
            {
                return temporaryRegNo;
            }
            set
            {
                temporaryRegNo = value;
                FirePropertyChanged("TemporaryRegNo");
            }
        }
        /// <summary>
        /// Replacing the whole object raises "CRMData". Changes made inside the existing CRMData
        /// instance do not pass through this setter and raise nothing here.
        /// </summary>
        public CRMData CRMData
        {
            get
            {
                return crmData;
            }
            set
            {
                crmData = value;
                FirePropertyChanged("CRMData");
            }
        }
        public string NewChassisNo
        {
            get
            {
                return newChassisNo;
            }
            set
            {
                newChassisNo = value;
                FirePropertyChanged("NewChassisNo");
            }
        }
        public int Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }
        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }
        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
                FirePropertyChanged("Narration");
            }
        }
        public int Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }
        public int AutoStart
        {
            get
            {
                return autoStart;
            }
            set
            {
                autoStart = value;
                FirePropertyChanged("AutoStart");
            }
        }
        public string KeyNo
        {
            get
            {
                return keyNo;
            }
            set
            {
                keyNo = value;
                FirePropertyChanged("KeyNo");
            }
        }
        public string WheelType
        {
            get
            {
                return wheelType;
            }
            set
            {
                wheelType = value;
                FirePropertyChanged("WheelType");
            }
        }
        public string BatteryNo
        {
            get
            {
                return batteryNo;
            }
            set
            {
                batteryNo = value;
                FirePropertyChanged("BatteryNo");
            }
        }
        public string BatteryMake
        {
            get
            {
                return batteryMake;
            }
            set
            {
                batteryMake = value;
                FirePropertyChanged("BatteryMake");
            }
        }
        public DateTime ManufacturingDate
        {
            get
            {
                return manufacturingDate;
            }
            set
            {
                manufacturingDate = value;
                FirePropertyChanged("ManufacturingDate");
            }
        }
        /// <summary>
        /// Recomputed from the backing field on every read, giving a four-digit year, a two-digit
        /// month and a two-digit day joined by hyphens. No format provider is passed, so the
        /// current culture is used. Setting ManufacturingDate raises only "ManufacturingDate", not
        /// this name.
        /// </summary>
        public string ManufacturingDateAsyyyyMMdd
        {
            get
            {
                return manufacturingDate.ToString("yyyy-MM-dd");
            }
        }
        public string EngineNo
        {
            get
            {
                return engineNo;
            }
            set
            {
                engineNo = value;
                FirePropertyChanged("EngineNo");
            }
        }
        public string ChassisNo
        {
            get
            {
                return chassisNo;
            }
            set
            {
                chassisNo = value;
                FirePropertyChanged("ChassisNo");
            }
        }
        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }
        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        public long AgainstTransId
        {
            get
            {
                return againstTransId;
            }
            set
            {
                againstTransId = value;
                FirePropertyChanged("AgainstTransId");
            }
        }
        /// <summary>
        /// The chassis prefix of a vehicle model: the name of the prefix master the model saves
        /// (ChassisPrefixData, FeeComponentId); empty when the model has none.
        /// </summary>
        public string GetChassisPrefixBasedonModel(long vehicleModelId)
        {
            // The request body is an Mst root holding one MstData element whose MstId attribute is
            // the given id. Zero or a negative id is sent as it is, with no check.
            System.Xml.Linq.XElement xml = new System.Xml.Linq.XElement("Mst", new System.Xml.Linq.XElement("MstData", new System.Xml.Linq.XAttribute("MstId", vehicleModelId)));
            // The enum values are passed through ToString(), so the stored procedure and the
            // transaction type reach the helper as the member names USP_VehicleSales and
            // GetChassisPrefixData.
            string result = new TalleTor.Helpers.DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_VehicleSales.ToString(), xml, TalleTor.LandevelEnums.TransType.GetChassisPrefixData.ToString());
            // A null or empty reply returns early, before XElement.Parse, which cannot parse empty
            // text.
            if (string.IsNullOrEmpty(result))
                return string.Empty;
            // DescendantsAndSelf yields the root first and then every descendant in document
            // order. The first element carrying FeeComponentId therefore decides the result, and
            // any later ones are ignored.
            foreach (System.Xml.Linq.XElement xele in System.Xml.Linq.XElement.Parse(result).DescendantsAndSelf())
            {
                // The attribute text is passed unconverted to GetCommonMstData, and a null Name
                // becomes an empty string.
                if (xele.Attribute("FeeComponentId") != null)
                    return new TalleTor.Helpers.ListHelper().GetCommonMstData(xele.Attribute("FeeComponentId").Value).Name ?? string.Empty;
            }
            // Reached when the reply parses but no element in it has a FeeComponentId attribute.
            return string.Empty;
        }
        #endregion
    }
}
