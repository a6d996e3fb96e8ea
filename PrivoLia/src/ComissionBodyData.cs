/*
 * Holds one row of commission data: purchaser contact and registration details, product, weights,
 * price, commission, and the from and to parties, and raises PropertyChanged from every notifying
 * setter. FirePropertyChanged also runs the calculations: a weight change recomputes NetWeight,
 * which recomputes TotalAmount and Comission, which in turn recompute AmountPayable. Each step
 * assigns through a setter that re-enters the same method. Selecting Purchaser, FromParty or
 * ToParty pulls address and registration data through MasterPropertiesHelper. The
 * ComissionViewModel given to the constructor is told to refresh its footer after each weight or
 * amount recalculation.
 */
#region Library Headers

using System;
using System.ComponentModel;

using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;

using PrivoLia;

#endregion

namespace PrivoLia
{    
    /// <summary>
    /// Each instance is one body row and reports changes through INotifyPropertyChanged, so a bound
    /// view sees every notifying setter, including the values this class computes for itself.
    /// </summary>
    public class ComissionBodyData : INotifyPropertyChanged
    {
        #region Private Attributes And Constructor

        /// <summary>
        /// The owning view model, whose UpdateFooterData is the only member called here. It runs
        /// after each net weight, total or payable recalculation. The calls are unguarded, so this
        /// must not be null once any weight or amount is set.
        /// </summary>
        public ComissionViewModel _viewModel;
        /// <summary>
        /// Lookup helper for master address, delivery address and registration data by party id.
        /// Each row creates its own helper in the constructor.
        /// </summary>
        private MasterPropertiesHelper _mph;        

        public ComissionBodyData(ComissionViewModel viewModel)
        {                        
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();            
        }

        #endregion

        #region INotifyProperty Events

        /// <summary>
        /// Because the event starts with an empty delegate, it has a handler even when nothing has
        /// subscribed, so raising it never depends on subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Raises PropertyChanged first, then reacts to the changed name: party selections load
        /// master data and numeric fields drive a chain of recalculations. The calculations assign
        /// through public setters, so each assignment re-enters this method and one change can
        /// ripple through several fields. Example: with PricePerQuintel 50 and ComissionPerc 2,
        /// setting GrossWeight 120 and LessVehicle 20 gives NetWeight 100, TotalAmount 5000,
        /// Comission 100 and AmountPayable 4900.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {            
            if (PropertyChanged != null)
            {
                // An empty name raises nothing and triggers no recalculation.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Purchaser"))
                    {
                        // A null Purchaser is replaced with an empty CommonMstData. That
                        // assignment re-enters this method for the new instance before the Id
                        // check below runs.
                        if (Purchaser == null)
                        {
                            Purchaser = new CommonMstData();
                        }

                        // Master data load only for a positive Id. With an Id of zero or less, the
                        // name, group, address and registration fields keep whatever they held
                        // before.
                        if (Purchaser != null && Purchaser.Id > 0)
                        {
                            //Set Data In Purchaser Name
                            PurchaserName = Purchaser.Name;                                                        
                            // The group name is read through Purchaser.Group, so the selected
                            // purchaser needs a Group object at this point.
                            PurchaserGroup = Purchaser.Group.Name;

                            //Set Data In Address
                            SetPartyAddressData(Purchaser.Id);
                            
                            //Set Data In Delivery Address
                            SetPartyDeliveryAddressData(Purchaser.Id);

                            //Set Data In Registration Info
                            SetPartyRegistrationInfoData(Purchaser.Id);
                        }
                    }
                    else if (propertyName.Equals("Product"))
                    {
                        // As with Purchaser, a null Product is swapped for an empty instance so
                        // bindings never read through null. No lookup follows for products.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }                        
                    }
                    else if (propertyName.Equals("FromParty"))
                    {
                        if (FromParty == null)
                        {
                            FromParty = new CommonMstData();
                        }

                        // Only the third line of the party's master address is used as its place.
                        if (FromParty != null && FromParty.Id > 0)
                        {
                            AccountAddressData aad = _mph.GetMstAddressDataByGivenId(FromParty.Id);
                            FromPartyPlace = aad.Address3;
                        }
                    }
                    else if (propertyName.Equals("ToParty"))
                    {
                        if (ToParty == null)
                        {
                            ToParty = new CommonMstData();
                        }

                        // Mirrors FromParty: a positive Id sets ToPartyPlace from the third line
                        // of the looked-up master address.
                        if (ToParty != null && ToParty.Id > 0)
                        {
                            AccountAddressData aad = _mph.GetMstAddressDataByGivenId(ToParty.Id);
                            ToPartyPlace = aad.Address3;
                        }
                    }
                    else if (propertyName.Equals("GrossWeight"))
                    {
                        // A change to either weight recomputes NetWeight, and NetWeight's own
                        // setter then drives the total and the commission.
                        NetWeightCalculation();
                    }
                    else if (propertyName.Equals("LessVehicle"))
                    {
                        NetWeightCalculation();
                    }
                    else if (propertyName.Equals("NetWeight"))
                    {
                        // TotalAmount must be recomputed before Comission, because the commission
                        // is a percentage of the new total. In the reverse order the commission
                        // would be based on the stale total until the next change.
                        TotalAmountCalculation();
                        ComissionCalculation();
                    }
                    else if (propertyName.Equals("PricePerQuintel"))
                    {
                        TotalAmountCalculation();
                        ComissionCalculation();
                    }                    
                    else if (propertyName.Equals("TotalAmount") || propertyName.Equals("Comission"))
                    {
                        AmountPayableCalculation();
                    }
                    else if (propertyName.Equals("ComissionPerc"))
                    {
                        // Changing only the percentage leaves the total as it is and recomputes
                        // the commission from it.
                        ComissionCalculation();
                    }
                }
            }
        }

        #endregion

        #region Calculations

        /// <summary>
        /// Commission is a percentage of TotalAmount: for TotalAmount 5000 and ComissionPerc 2.5 it
        /// is 5000 * 2.5 / 100 = 125. Assigning Comission then recomputes AmountPayable. A negative
        /// percentage gives a negative commission; only exactly zero takes the else branch.
        /// </summary>
        private void ComissionCalculation()
        {
            if (ComissionPerc != 0)
            {
                Comission = TotalAmount * ComissionPerc / 100;
            }
            else
                Comission = 0;
        }

        /// <summary>
        /// The total is NetWeight times PricePerQuintel, for instance 100 * 50 = 5000. If either
        /// value is zero or negative, the total is forced to 0.
        /// </summary>
        private void TotalAmountCalculation()
        {
            if (NetWeight > 0 && PricePerQuintel > 0)
            {                
                TotalAmount = NetWeight * PricePerQuintel;
            }
            else
                TotalAmount = 0;

            // The footer refresh comes after the TotalAmount setter, so AmountPayable is already
            // updated when the view model reads the row.
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// NetWeight is GrossWeight minus LessVehicle whenever either is positive. So 120 and 20
        /// give 100, while 0 and 20 give -20, and that negative value then makes
        /// TotalAmountCalculation set the total to 0. Only when neither weight is positive is
        /// NetWeight set to 0.
        /// </summary>
        private void NetWeightCalculation()
        {
            if (GrossWeight > 0 || LessVehicle > 0)
            {
                NetWeight = GrossWeight - LessVehicle;                                      
            }
            else
                NetWeight = 0;

            // By the time the footer refreshes, the NetWeight setter has already run the total,
            // commission and payable cascade.
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Payable is the total less the commission, for example 5000 - 100 = 4900. It is computed
        /// whenever either value is positive, so a commission larger than the total yields a
        /// negative amount.
        /// </summary>
        private void AmountPayableCalculation()
        {
            if (TotalAmount > 0 || Comission > 0)
                AmountPayable = TotalAmount - Comission;
            else
                AmountPayable = 0;

            _viewModel.UpdateFooterData();
        }

        #endregion

        #region SetData

        /// <summary>
        /// Copies the party's master address into the primary Purchaser contact fields. Each field
        /// goes through its setter, so each raises its own change notification.
        /// </summary>
        private void SetPartyAddressData(long partyId)
        {
            AccountAddressData aad = _mph.GetMstAddressDataByGivenId(partyId);
            
            PurchaserAddress1 = aad.Address1;
            PurchaserAddress2 = aad.Address2;
            PurchaserAddress3 = aad.Address3;
            PurchaserCity = aad.City;
            PurchaserState = aad.State;
            PurchaserCountry = aad.Country;
            PurchaserMobileNo = aad.MobileNo;
            PurchaserAltMobileNo = aad.AltMobileNo;
            PurchaserPIN = aad.PIN;
            PurchaserOfficeNo = aad.OfficeNo;
            PurchaserResidenceNo = aad.ResidenceNo;
            PurchaserContactPerson = aad.ContactPerson;
            PurchaserEmail = aad.Email;
            PurchaserAltEmail = aad.AltEmail;
        }

        /// <summary>
        /// Works like the address copy, but takes the delivery address lookup and fills the
        /// PurchaserSec fields.
        /// </summary>
        private void SetPartyDeliveryAddressData(long partyId)
        {
            AccountAddressData aad = _mph.GetMstDeliveryAddressDataByGivenId(partyId);
            
            PurchaserSecAddress1 = aad.Address1;
            PurchaserSecAddress2 = aad.Address2;
            PurchaserSecAddress3 = aad.Address3;
            PurchaserSecCity = aad.City;
            PurchaserSecState = aad.State;
            PurchaserSecCountry = aad.Country;
            PurchaserSecMobileNo = aad.MobileNo;
            PurchaserSecAltMobileNo = aad.AltMobileNo;            
            PurchaserSecPIN = aad.PIN;
            PurchaserSecOfficeNo = aad.OfficeNo;
            PurchaserSecResidenceNo = aad.ResidenceNo;
            PurchaserSecContactPerson = aad.ContactPerson;
            PurchaserSecEmail = aad.Email;
            PurchaserSecAltEmail = aad.AltEmail;
        }

        /// <summary>
        /// Copies the party's registration numbers into the matching Purchaser fields. The lookup
        /// result is dereferenced directly, so it must be non-null for any positive party id.
        /// </summary>
        private void SetPartyRegistrationInfoData(long partyId)
        {
            AccountRegistrationInfoData ard = _mph.GetMstRegistrationInfoDataByGivenId(partyId);

            PurchaserPAN = ard.PAN;
            PurchaserTIN = ard.TIN;
            PurchaserGST = ard.GST;
            PurchaserCST = ard.CST;
            PurchaserLicenceNo = ard.LicenceNo;
            PurchaserCENo = ard.CENo;
            PurchaserCEDivision = ard.CEDivision;
        }

        #endregion

        #region Comissions Body

        #region Local Attributes

        /// <summary>
        /// Every backing field starts as an empty string, zero or a fresh CommonMstData, so a new
        /// row binds without nulls and its calculations start from zero.
        /// </summary>
        private CommonMstData purchaser = new CommonMstData();
        private String purchaserName = String.Empty;
        private String purchaserAddress1 = String.Empty;
        private String purchaserAddress2 = String.Empty;
        private String purchaserAddress3 = String.Empty;
        private String purchaserCity = String.Empty;
        private String purchaserState = String.Empty;
        private String purchaserCountry = String.Empty;
        private String purchaserPIN = String.Empty;
        private String purchaserMobileNo = String.Empty;
        private String purchaserAltMobileNo = String.Empty;
        private String purchaserOfficeNo = String.Empty;
        private String purchaserResidenceNo = String.Empty;
        private String purchaserContactPerson = String.Empty;
        private String purchaserEmail = String.Empty;
        private String purchaserAltEmail = String.Empty;
        private String purchaserSecAddress1 = String.Empty;
        private String purchaserSecAddress2 = String.Empty;
        private String purchaserSecAddress3 = String.Empty;
        private String purchaserSecCity = String.Empty;
        private String purchaserSecState = String.Empty;
        private String purchaserSecCountry = String.Empty;
        private String purchaserSecPIN = String.Empty;
        private String purchaserSecMobileNo = String.Empty;
        private String purchaserSecAltMobileNo = String.Empty;
        private String purchaserSecOfficeNo = String.Empty;
        private String purchaserSecResidenceNo = String.Empty;
        private String purchaserSecContactPerson = String.Empty;
        private String purchaserSecEmail = String.Empty;
        private String purchaserSecAltEmail = String.Empty;
        private String purchaserPAN = String.Empty;
        private String purchaserTIN = String.Empty;
        private String purchaserGST = String.Empty;
        private String purchaserCST = String.Empty;
        private String purchaserLicenceNo = String.Empty;
        private String purchaserCENo = String.Empty;
        private String purchaserCEDivision = String.Empty;
        private String purchaserGroup = String.Empty;
        private CommonMstData product = new CommonMstData();
        private String lineInfo = String.Empty;
        private String narration1 = String.Empty;
        private String truckNo = String.Empty;
        private String quality = String.Empty;
        private Decimal grossWeight = 0;
        private Decimal lessVehicle = 0;
        private Decimal netWeight = 0;        
        private Decimal pricePerQuintel = 0;
        private Decimal comission = 0;        
        private Decimal totalAmount = 0;        
        private String errorLabel = String.Empty;
        private String toolTip = String.Empty;

        private long againestTransId = 0;
        private String pendingVNo = String.Empty;
        /// <summary>
        /// The pending date defaults to the moment the row is constructed.
        /// </summary>
        private DateTime pendingVNoDate = DateTime.Now;
        private CommonMstData fromParty = new CommonMstData();
        private CommonMstData toParty = new CommonMstData();
        private String fromPartyPlace = String.Empty;
        private String toPartyPlace = String.Empty;
        private Decimal amountPayable = 0;
        private Decimal comissionPerc = 0;

        #endregion

        #region Public Global Attributes


        /// <summary>
        /// Assigning Purchaser, even the same object again, re-runs the master-data load, because
        /// the setter raises the notification without comparing old and new values.
        /// </summary>
        public CommonMstData Purchaser
        {
            get { return purchaser; }
            set { purchaser = value; FirePropertyChanged("Purchaser"); }
        }
        public String PurchaserName
        {
            get { return purchaserName; }
            set { purchaserName = value; FirePropertyChanged("PurchaserName"); }
        }
        public String PurchaserAddress1
        {
            get { return purchaserAddress1; }
            set { purchaserAddress1 = value; FirePropertyChanged("PurchaserAddress1"); }
        }
        public String PurchaserAddress2
        {
            get { return purchaserAddress2; }
            set { purchaserAddress2 = value; FirePropertyChanged("PurchaserAddress2"); }
        }
        public String PurchaserAddress3
        {
            get { return purchaserAddress3; }
            set { purchaserAddress3 = value; FirePropertyChanged("PurchaserAddress3"); }
        }
        public String PurchaserCity
        {
            get { return purchaserCity; }
            set { purchaserCity = value; FirePropertyChanged("PurchaserCity"); }
        }
        public String PurchaserState
        {
            get { return purchaserState; }
            set { purchaserState = value; FirePropertyChanged("PurchaserState"); }
        }
        public String PurchaserCountry
        {
            get { return purchaserCountry; }
            set { purchaserCountry = value; FirePropertyChanged("PurchaserCountry"); }
        }
        public String PurchaserMobileNo
        {
            get { return purchaserMobileNo; }
            set { purchaserMobileNo = value; FirePropertyChanged("PurchaserMobileNo"); }
        }
        public String PurchaserAltMobileNo
        {
            get { return purchaserAltMobileNo; }
            set { purchaserAltMobileNo = value; FirePropertyChanged("PurchaserAltMobileNo"); }
        }
        public String PurchaserPIN
        {
            get { return purchaserPIN; }
            set { purchaserPIN = value; FirePropertyChanged("PurchaserPIN"); }
        }
        public String PurchaserOfficeNo
        {
            get { return purchaserOfficeNo; }
            set { purchaserOfficeNo = value; FirePropertyChanged("PurchaserOfficeNo"); }
        }
        public String PurchaserResidenceNo
        {
            get { return purchaserResidenceNo; }
            set { purchaserResidenceNo = value; FirePropertyChanged("PurchaserResidenceNo"); }
        }
        public String PurchaserContactPerson
        {
            get { return purchaserContactPerson; }
            set { purchaserContactPerson = value; FirePropertyChanged("PurchaserContactPerson"); }
        }
        public String PurchaserEmail
        {
            get { return purchaserEmail; }
            set { purchaserEmail = value; FirePropertyChanged("PurchaserEmail"); }
        }
        public String PurchaserAltEmail
        {
            get { return purchaserAltEmail; }
            set { purchaserAltEmail = value; FirePropertyChanged("PurchaserAltEmail"); }
        }
        public String PurchaserSecAddress1
        {
            get { return purchaserSecAddress1; }
            set { purchaserSecAddress1 = value; FirePropertyChanged("PurchaserSecAddress1"); }
        }
        public String PurchaserSecAddress2
        {
            get { return purchaserSecAddress2; }
            set { purchaserSecAddress2 = value; FirePropertyChanged("PurchaserSecAddress2"); }
        }
        public String PurchaserSecAddress3
        {
            get { return purchaserSecAddress3; }
            set { purchaserSecAddress3 = value; FirePropertyChanged("PurchaserSecAddress3"); }
        }
        public String PurchaserSecCity
        {
            get { return purchaserSecCity; }
            set { purchaserSecCity = value; FirePropertyChanged("PurchaserSecCity"); }
        }
        public String PurchaserSecState
        {
            get { return purchaserSecState; }
            set { purchaserSecState = value; FirePropertyChanged("PurchaserSecState"); }
        }
        public String PurchaserSecCountry
        {
            get { return purchaserSecCountry; }
            set { purchaserSecCountry = value; FirePropertyChanged("PurchaserSecCountry"); }
        }
        public String PurchaserSecMobileNo
        {
            get { return purchaserSecMobileNo; }
            set { purchaserSecMobileNo = value; FirePropertyChanged("PurchaserSecMobileNo"); }
        }
        public String PurchaserSecAltMobileNo
        {
            get { return purchaserSecAltMobileNo; }
            set { purchaserSecAltMobileNo = value; FirePropertyChanged("PurchaserSecAltMobileNo"); }
        }
        public String PurchaserSecPIN
        {
            get { return purchaserSecPIN; }
            set { purchaserSecPIN = value; FirePropertyChanged("PurchaserSecPIN"); }
        }
        public String PurchaserSecOfficeNo
        {
            get { return purchaserSecOfficeNo; }
            set { purchaserSecOfficeNo = value; FirePropertyChanged("PurchaserSecOfficeNo"); }
        }
        public String PurchaserSecResidenceNo
        {
            get { return purchaserSecResidenceNo; }
            set { purchaserSecResidenceNo = value; FirePropertyChanged("PurchaserSecResidenceNo"); }
        }
        public String PurchaserSecContactPerson
        {
            get { return purchaserSecContactPerson; }
            set { purchaserSecContactPerson = value; FirePropertyChanged("PurchaserSecContactPerson"); }
        }
        public String PurchaserSecEmail
        {
            get { return purchaserSecEmail; }
            set { purchaserSecEmail = value; FirePropertyChanged("PurchaserSecEmail"); }
        }
        public String PurchaserSecAltEmail
        {
            get { return purchaserSecAltEmail; }
            set { purchaserSecAltEmail = value; FirePropertyChanged("PurchaserSecAltEmail"); }
        }        
        public String PurchaserPAN
        {
            get { return purchaserPAN; }
            set { purchaserPAN = value; FirePropertyChanged("PurchaserPAN"); }
        }
        public String PurchaserTIN
        {
            get { return purchaserTIN; }
            set { purchaserTIN = value; FirePropertyChanged("PurchaserTIN"); }
        }
        public String PurchaserGST
        {
            get { return purchaserGST; }
            set { purchaserGST = value; FirePropertyChanged("PurchaserGST"); }
        }
        public String PurchaserCST
        {
            get { return purchaserCST; }
            set { purchaserCST = value; FirePropertyChanged("PurchaserCST"); }
        }
        public String PurchaserLicenceNo
        {
            get { return purchaserLicenceNo; }
            set { purchaserLicenceNo = value; FirePropertyChanged("PurchaserLicenceNo"); }
        }
        public String PurchaserCENo
        {
            get { return purchaserCENo; }
            set { purchaserCENo = value; FirePropertyChanged("PurchaserCENo"); }
        }
        public String PurchaserCEDivision
        {
            get { return purchaserCEDivision; }
            set { purchaserCEDivision = value; FirePropertyChanged("PurchaserCEDivision"); }
        }
        public String PurchaserGroup
        {
            get { return purchaserGroup; }
            set { purchaserGroup = value; FirePropertyChanged("PurchaserGroup"); }
        }

        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }
        public String LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }
        public String Narration1
        {
            get { return narration1; }
            set { narration1 = value; FirePropertyChanged("Narration1"); }
        }        
        public String TruckNo
        {
            get { return truckNo; }
            set { truckNo = value; FirePropertyChanged("TruckNo"); }
        }
        public String Quality
        {
            get { return quality; }
            set { quality = value; FirePropertyChanged("Quality"); }
        }
        /// <summary>
        /// Setting any numeric field from here on triggers recalculation in FirePropertyChanged,
        /// even when the new value equals the old one.
        /// </summary>
        public Decimal GrossWeight
        {
            get { return grossWeight; }
            set { grossWeight = value; FirePropertyChanged("GrossWeight"); }
        }
        public Decimal LessVehicle
        {
            get { return lessVehicle; }
            set { lessVehicle = value; FirePropertyChanged("LessVehicle"); }
        }
        public Decimal NetWeight
        {
            get { return netWeight; }
            set { netWeight = value; FirePropertyChanged("NetWeight"); }
        }
        public Decimal PricePerQuintel
        {
            get { return pricePerQuintel; }
            set { pricePerQuintel = value; FirePropertyChanged("PricePerQuintel"); }
        }
        public Decimal Comission
        {
            get { return comission; }
            set { comission = value; FirePropertyChanged("Comission"); }
        }        
        public Decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; FirePropertyChanged("TotalAmount"); }
        }        
        public String ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }
        public String ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }
        /// <summary>
        /// A plain auto-property: unlike the others it raises no change notification, so bound
        /// views are not told of later updates.
        /// </summary>
        public int RNo { get; set; }

        private long pendingId;
        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; FirePropertyChanged("PendingId"); }
        }
        public long AgainestTransId
        {
            get { return againestTransId; }
            set { againestTransId = value; FirePropertyChanged("AgainestTransId"); }
        }
        public String PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; FirePropertyChanged("PendingVNo"); }
        }
        public DateTime PendingVNoDate
        {
            get { return pendingVNoDate; }
            set { pendingVNoDate = value; FirePropertyChanged("PendingVNoDate"); }
        }
        /// <summary>
        /// This property and the next format PendingVNoDate as day-month-year and year-month-day.
        /// Neither raises its own notification, so a view bound to them is not told when
        /// PendingVNoDate changes.
        /// </summary>
        public String PendingVNoDateAsddMMyyyy
        {
            get { return pendingVNoDate.ToString("dd-MM-yyyy"); }
        }
        public String PendingVNoDateAsyyyyMMdd
        {
            get { return pendingVNoDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Assigning a party re-reads its place from the master address when its Id is positive.
        /// </summary>
        public CommonMstData FromParty
        {
            get { return fromParty; }
            set { fromParty = value; FirePropertyChanged("FromParty"); }
        }
        public CommonMstData ToParty
        {
            get { return toParty; }
            set { toParty = value; FirePropertyChanged("ToParty"); }
        }
        public String FromPartyPlace
        {
            get { return fromPartyPlace; }
            set { fromPartyPlace = value; FirePropertyChanged("FromPartyPlace"); }
        }
        public String ToPartyPlace
        {
            get { return toPartyPlace; }
            set { toPartyPlace = value; FirePropertyChanged("ToPartyPlace"); }
        }
        /// <summary>
        /// Within this class AmountPayable is computed only by AmountPayableCalculation. A value
        /// set directly is overwritten on the next total or commission change.
        /// </summary>
        public Decimal AmountPayable
        {
            get { return amountPayable; }
            set { amountPayable = value; FirePropertyChanged("AmountPayable"); }
        }
        /// <summary>
        /// Setting the percentage recomputes Comission and, through its setter, AmountPayable.
        /// </summary>
        public Decimal ComissionPerc
        {
            get { return comissionPerc; }
            set { comissionPerc = value; FirePropertyChanged("ComissionPerc"); }
        }
        #endregion

        #endregion
    }
}
