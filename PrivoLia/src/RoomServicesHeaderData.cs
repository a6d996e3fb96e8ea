/*
 * Holds the header fields of a room services bill as bindable properties, with each notifying
 * setter storing its value and raising PropertyChanged through one shared helper. That helper also
 * reacts to particular properties. It swaps a null master-data reference for an empty instance and
 * fetches the GST number when the customer account changes. When the price list, tax class or date
 * changes, it recomputes rates and taxes on the view model's existing body rows. The date starts
 * from the server date read in the constructor, and all of these reactions run only while at least
 * one handler is attached to PropertyChanged.
 */
using System;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
namespace PrivoLia
{
    public class RoomServicesHeaderData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies _bodyDataSource, whose rows are revisited when TaxClass, Date or PriceList
        /// change; those branches dereference it directly, so the constructor must receive a
        /// non-null view model.
        /// </summary>
        private RoomServicesViewModel _viewModel;
        /// <summary>
        /// Used in the constructor to read the server date.
        /// </summary>
        ListHelper lh;

        /// <summary>
        /// This initial value lasts only until the constructor replaces it with the server date.
        /// </summary>
        DateTime date = DateTime.Now;
        /// <summary>
        /// Filled from the customer's registration record whenever CustomerAccount changes while a
        /// handler is attached; it can also be assigned directly, which only raises its own event.
        /// </summary>
        public string GSTNumber { get { return gSTNumber; } set { gSTNumber = value; FirePropertyChanged("GSTNumber"); } }
        public int IsComplimentaryforConfiguration { get { return isComplimentaryforConfiguration; } set { isComplimentaryforConfiguration = value; FirePropertyChanged("IsComplimentaryforConfiguration"); } }
        public int IsComplimentary { get { return isComplimentary; } set { isComplimentary = value; FirePropertyChanged("IsComplimentary"); } }
        public CommonMstData Currency { get { return currency; } set { currency = value; FirePropertyChanged("Currency"); } }
        public string RefKOTBillNo { get { return refKOTBillNo; } set { refKOTBillNo = value; FirePropertyChanged("RefKOTBillNo"); } }
        public PartyMstData RoundoffAccount { get { return roundoffAccount; } set { roundoffAccount = value; FirePropertyChanged("RoundoffAccount"); } }
        public PartyMstData IncomeAccount { get { return incomeAccount; } set { incomeAccount = value; FirePropertyChanged("IncomeAccount"); } }
        public PartyMstData CustomerAccount { get { return customerAccount; } set { customerAccount = value; FirePropertyChanged("CustomerAccount"); } }
        public CommonMstData VoucherType { get { return voucherType; } set { voucherType = value; FirePropertyChanged("VoucherType"); } }
        public CommonMstData Transporter { get { return transporter; } set { transporter = value; FirePropertyChanged("Transporter"); } }
        public CommonMstData Agent { get { return agent; } set { agent = value; FirePropertyChanged("Agent"); } }
        public String CheckInDate { get { return checkInDate; } set { checkInDate = value; FirePropertyChanged("CheckInDate"); } }
        public String CheckInTime { get { return checkInTime; } set { checkInTime = value; FirePropertyChanged("CheckInTime"); } }
        public CommonMstData Location { get { return location; } set { location = value; FirePropertyChanged("Location"); } }
        /// <summary>
        /// These three are plain auto-properties, so assigning them raises no PropertyChanged and
        /// bound views do not refresh on their own.
        /// </summary>
        public String VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public String VoucherSeriesNo { get; set; }
        public CommonMstData StorageBin { get { return storageBin; } set { storageBin = value; FirePropertyChanged("StorageBin"); } }
        public CommonMstData PriceList { get { return priceList; } set { priceList = value; FirePropertyChanged("PriceList"); } }
        public bool Inclusive { get { return inclusive; } set { inclusive = value; FirePropertyChanged("Inclusive"); } }
        public CommonMstData RoomType { get { return roomType; } set { roomType = value; FirePropertyChanged("RoomType"); } }
        public CommonMstData TaxClass { get { return taxClass; } set { taxClass = value; FirePropertyChanged("TaxClass"); } }
        /// <summary>
        /// Once a handler is attached, assigning Date reprices and re-taxes existing body rows
        /// through the Date branch of FirePropertyChanged.
        /// </summary>
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        /// <summary>
        /// These three are formatted from the date field on every read but are never announced when
        /// Date changes, so a binding to them shows a new date only when re-read for another
        /// reason. This one and DateAsyyyyMMdd give identical yyyy-MM-dd text, while DateAsddMMyyyy
        /// puts the day first.
        /// </summary>
        public String DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public String DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
        public String DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public PartyMstData Branch { get { return branch; } set { branch = value; FirePropertyChanged("Branch"); } }
        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanged("Executive"); } }
        public CommonMstData Room { get { return room; } set { room = value; FirePropertyChanged("Room"); } }

        /// <summary>
        /// Every CommonMstData and PartyMstData backing field starts as an empty instance rather
        /// than null, and FirePropertyChanged puts an empty instance back when one is later set to
        /// null.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData room = new CommonMstData();

        CommonMstData taxClass = new CommonMstData();
        String name = String.Empty;

        public String Name { get { return name; } set { name = value; FirePropertyChanged("Name"); } }
        String remarks = String.Empty;

        public String Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }
        String lastVNo = String.Empty;

        public String LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanged("LastVNo"); } }

        CommonMstData roomType = new CommonMstData();
        Boolean inclusive = false;
        CommonMstData priceList = new CommonMstData();

        CommonMstData location = new CommonMstData();
        String checkInDate = string.Empty;
        String checkInTime = string.Empty;
        CommonMstData agent = new CommonMstData();
        CommonMstData transporter = new CommonMstData();
        CommonMstData voucherType = new CommonMstData();
        PartyMstData customerAccount = new PartyMstData();
        PartyMstData incomeAccount = new PartyMstData();
        PartyMstData roundoffAccount = new PartyMstData();
        CommonMstData storageBin = new CommonMstData();
        String refKOTBillNo = String.Empty;
        CommonMstData currency = new CommonMstData();
        int isComplimentary = 0;
        int isComplimentaryforConfiguration = 0;
        string gSTNumber = String.Empty;

        /// <summary>
        /// Keeps the view model for the body-row cascades and takes the starting date from the
        /// server through ListHelper.
        /// </summary>
        public RoomServicesHeaderData(RoomServicesViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            // This assigns the field rather than the Date property, so no PropertyChanged is
            // raised and no body rows are repriced during construction.
            date = lh.GetServerDate();
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the named property, then applies that property's follow-up
        /// rule; names that match no branch, such as Name, Remarks or GSTNumber, only raise the
        /// event.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            // With no subscriber the whole method is skipped, including the null replacement and
            // the rate and tax cascades, so a null assigned before binding stays null.
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The event goes out before the follow-up rule, so after a null assignment
                    // listeners first see null and then, from the re-entrant call, the empty
                    // replacement.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Executive")
                    {
                        // Setting the property again re-enters this method with the same name; the
                        // value is no longer null then, so the recursion stops after one level,
                        // and each null check below works this way.
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }

                    }

                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }

                    else if (propertyName == "Room")
                    {
                        if (Room == null)
                        {
                            Room = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }

                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CustomerAccount")
                    {
                        if (CustomerAccount == null)
                        {
                            CustomerAccount = new PartyMstData();
                        }

                        // This is always true here because null was just replaced. When a
                        // replacement did happen, the re-entrant call has already run this lookup
                        // for the empty account, so the lookup runs twice.
                        if(CustomerAccount != null)
                        {
                            // Reads the registration record by the account's base id; assigning
                            // its GST value to GSTNumber raises that property's own notification.
                            AccountRegistrationInfoData accountRegistrationInfoData = new MasterPropertiesHelper().GetMstRegistrationInfoDataByGivenId(CustomerAccount.BaseData.Id);
                            GSTNumber = accountRegistrationInfoData.GST;
                        }
                            
                    }

                    else if (propertyName == "IncomeAccount")
                    {
                        if (IncomeAccount == null)
                        {
                            IncomeAccount = new PartyMstData();
                        }
                    }

                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }

                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new PartyMstData();
                        }
                    }

                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                    }

                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }

                        // Existing rows are re-taxed only for a tax class whose Id is positive;
                        // any other Id leaves the rows as they are.
                        if(TaxClass != null && _viewModel._bodyDataSource != null)
                        {
                            if (TaxClass.Id > 0)
                            {
                                foreach (RoomServicesBodyData bodyItem in _viewModel._bodyDataSource)
                                {
                                    // Rows without a product, or whose product base Id is not
                                    // positive, are skipped; with three rows of which two carry
                                    // products with positive ids, SetTaxRates runs twice.
                                    if (bodyItem.Product != null && bodyItem.Product.BaseData.Id > 0)
                                    {
                                        bodyItem.SetTaxRates();
                                    }
                                }
                            }
                        }
                    }

                    else if (propertyName == "RoomType")
                    {
                        if (RoomType == null)
                        {
                            RoomType = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Date")
                    {
                        // The two loops run in this order: repricing against a price list with
                        // positive Id first, then re-taxing for a tax class with positive Id;
                        // either loop is skipped when its Id is not positive.
                        if (PriceList != null && PriceList.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                            foreach (RoomServicesBodyData bodyItem in _viewModel._bodyDataSource)
                            {
                                // Unlike the tax loop below, this reads bodyItem.Product without a
                                // null test, so every row must have a Product when the date
                                // changes.
                                if (bodyItem.Product.BaseData.Id > 0)
                                {
                                    bodyItem.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                }
                            }
                        }
                        if (TaxClass != null && TaxClass.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                            foreach (RoomServicesBodyData bodyItem in _viewModel._bodyDataSource)
                            {
                                if (bodyItem.Product != null && bodyItem.Product.BaseData.Id > 0)
                                {
                                    bodyItem.SetTaxRates();
                                }
                            }
                        }

                    }

                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }

                        // Every row whose product has a positive Id is repriced whatever the new
                        // list's Id is, including the empty replacement; after a null assignment
                        // this loop runs both in the re-entrant call and here.
                        if(PriceList != null && _viewModel._bodyDataSource != null)
                        {
                            foreach(RoomServicesBodyData bodyItem in _viewModel._bodyDataSource)
                            {
                                // As in the Date branch, Product itself must be non-null for every
                                // row.
                                if(bodyItem.Product.BaseData.Id > 0)
                                {
                                    bodyItem.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
