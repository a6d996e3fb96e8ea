/*
 * Holds the header and the summary totals of an auto purchase voucher as two bindable objects,
 * each raising PropertyChanged from every notifying setter. AutoPurchaseHeaderData keeps party,
 * master and transport fields. After notifying, its FirePropertyChanged replaces a null master
 * reference with an empty object and pushes account, tax, price, date and inclusive-tax changes
 * down to each row in the view model's _bodyDataSource. AutoPurchaseSummaryData keeps totals.
 * Setting Net, Charges, Deductions or BillDiscRate recomputes BillDisc, which drives BillValue and
 * Roundoff through the rounding method, and BillValue in turn recomputes Balance. Both cascades
 * run only while at least one handler is subscribed to PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using TalleTor.Constants;
using System.Windows;

namespace PrivoLia
{
    /// <summary>
    /// Auto Purchase Voucher Header Data.
    /// </summary>
    public class AutoPurchaseHeaderData:INotifyPropertyChanged
    {
        /// <summary>
        /// Pass AutoPurchaseViewModel while initializing
        /// </summary>
        private AutoPurchaseViewModel _viewModel;

        /// <summary>
        /// Date.
        /// </summary>
        private DateTime date = DateTime.Now;

        /// <summary>
        /// Bill Date
        /// </summary>
        private DateTime refBillDate = DateTime.Now;

        /// <summary>
        /// Branch
        /// </summary>
        private PartyMstData branch = new PartyMstData();

        /// <summary>
        /// Division
        /// </summary>
        private CommonMstData division = new CommonMstData();

        /// <summary>
        /// Location.
        /// </summary>
        private CommonMstData location = new CommonMstData();

        /// <summary>
        /// Party.
        /// </summary>
        private PartyMstData party = new PartyMstData();

        /// <summary>
        /// Description.
        /// </summary>
        private string description = string.Empty;

        /// <summary>
        /// Contra Account.
        /// </summary>
        private PartyMstData contraAccount = new PartyMstData();

        /// <summary>
        /// Tax Class.
        /// </summary>
        private CommonMstData taxClass = new CommonMstData();

        /// <summary>
        /// Price List.
        /// </summary>
        private CommonMstData priceList = new CommonMstData();

        /// <summary>
        /// Agent.
        /// </summary>
        private CommonMstData agent = new CommonMstData();

        /// <summary>
        /// Transporter.
        /// </summary>
        private CommonMstData transporter = new CommonMstData();

        /// <summary>
        /// Voucher Type.
        /// </summary>
        private CommonMstData voucherType = new CommonMstData();

        /// <summary>
        /// Reason
        /// </summary>
        private CommonMstData reason = new CommonMstData();

        /// <summary>
        /// Cost Centre
        /// </summary>
        private CommonMstData costCentre = new CommonMstData();

        /// <summary>
        /// Executive.
        /// </summary>
        private CommonMstData executive = new CommonMstData();

        /// <summary>
        /// Copy VNo.
        /// </summary>
        private string copyVNo = string.Empty;

        /// <summary>
        /// Ref Bill No.
        /// </summary>
        private string refBillNo = string.Empty;

        /// <summary>
        /// Broker.
        /// </summary>
        private string broker = string.Empty;

        /// <summary>
        /// WayBill.
        /// </summary>
        private string wayBill = string.Empty;

        /// <summary>
        /// Vehicle.
        /// </summary>
        private string vehicle = string.Empty;

        /// <summary>
        /// Driver.
        /// </summary>
        private string driver = string.Empty;

        /// <summary>
        /// Remarks.
        /// </summary>
        private string remarks = string.Empty;

        /// <summary>
        /// Last VNo.
        /// </summary>
        private string lastVNo = string.Empty;

        /// <summary>
        /// Due Date.
        /// </summary>
        private DateTime dueDate = DateTime.Now;

        /// <summary>
        /// Currency.
        /// </summary>
        private CommonMstData currency = new CommonMstData();

        /// <summary>
        /// Storage Bin.
        /// </summary>
        private CommonMstData storageBin = new CommonMstData();

        /// <summary>
        /// LRNo.
        /// </summary>
        private string lrNo = string.Empty;

        /// <summary>
        /// LRDate
        /// </summary>
        private DateTime lrDate = DateTime.Now;

        /// <summary>
        /// Inclusive
        /// </summary>
        private bool inclusive = false;

        /// <summary>
        /// Roundoff Account.
        /// </summary>
        private PartyMstData roundoffAccount = new PartyMstData();

        /// <summary>
        /// Inv. No.
        /// </summary>
        private string invNo = string.Empty;

        /// <summary>
        /// Inv. Date.
        /// </summary>
        private string invDate = string.Empty;

        /// <summary>
        /// Inv. Ref Bill No.
        /// </summary>
        private string invRefBillNo = string.Empty;

        /// <summary>
        /// Inv Ref.Dt.
        /// </summary>
        private string invRefBillDate = string.Empty;

        /// <summary>
        /// Import.
        /// </summary>
        private int import = 0;

        /// <summary>
        /// Transacted User.
        /// </summary>
        private string transactedUser = string.Empty;

        /// <summary>
        /// Unladen Weight
        /// </summary>
        private decimal unladenWeight = 0;

        /// <summary>
        /// Body Type
        /// </summary>
        private string bodyType = string.Empty;

        /// <summary>
        /// Front-A
        /// </summary>
        private string frontA = string.Empty;

        /// <summary>
        /// Rear-A.
        /// </summary>
        private string rearA = string.Empty;

        /// <summary>
        /// Other Axle.
        /// </summary>
        private string otherAxle = string.Empty;

        /// <summary>
        /// Tandem.
        /// </summary>
        private string tandemAxle = string.Empty;

        /// <summary>
        /// Initialize pass viewmodel.
        /// </summary>
        /// <param name="viewModel">AutoPurchaseViewModel.</param>
        public AutoPurchaseHeaderData(AutoPurchaseViewModel viewModel)
        {
            // The stored view model is what the ContraAccount, TaxClass, PriceList, Date and
            // Inclusive branches of FirePropertyChanged reach through to get the body rows, so it
            // must be supplied before any of those properties changes while a handler is attached.
            _viewModel = viewModel;
        }

        /// <summary>
        /// Unladen Weight
        /// </summary>
        public decimal UnladenWeight
        {
            get
            {
                return unladenWeight;
            }
            set
            {
                // Like every notifying setter in both classes, this stores the value without
                // comparing it to the old one and then notifies, so assigning an equal value still
                // raises PropertyChanged and still runs any follow-up branch for that name.
                unladenWeight = value;
                FirePropertyChanged("UnladenWeight");
            }
        }

        /// <summary>
        /// Body Type
        /// </summary>
        public string BodyType
        {
            get
            {
                return bodyType;
            }
            set
            {
                bodyType = value;
                // Body type and the axle fields below are free text that starts as an empty
                // string; nothing here parses or checks them, and none of them has a follow-up
                // branch.
                FirePropertyChanged("BodyType");
            }
        }

        /// <summary>
        /// FrontA.
        /// </summary>
        public string FrontA
        {
            get
            {
                return frontA;
            }
            set
            {
                frontA = value;
                FirePropertyChanged("FrontA");
            }
        }

        /// <summary>
        /// Rear A
        /// </summary>
        public string RearA
        {
            get
            {
                return rearA;
            }
            set
            {
                rearA = value;
                FirePropertyChanged("RearA");
            }
        }

        /// <summary>
        /// Other Axle
        /// </summary>
        public string OtherAxle
        {
            get
            {
                return otherAxle;
            }
            set
            {
                otherAxle = value;
                FirePropertyChanged("OtherAxle");
            }
        }

        /// <summary>
        /// Tandem.
        /// </summary>
        public string TandemAxle
        {
            get
            {
                return tandemAxle;
            }
            set
            {
                tandemAxle = value;
                FirePropertyChanged("TandemAxle");
            }
        }

        /// <summary>
        /// Transacted User.
        /// </summary>
        public string TransactedUser
        {
            get
            {
                return transactedUser;
            }
            set
            {
                transactedUser = value;
                // Raising this name runs no follow-up branch in FirePropertyChanged, so only bound
                // listeners react to it.
                FirePropertyChanged("TransactedUser");
            }
        }

        /// <summary>
        /// Impoprt.
        /// </summary>
        public int Import
        {
            get
            {
                return import;
            }
            set
            {
                import = value;
                // No range check is made: any int, negative included, is stored and announced, and
                // the field starts at 0.
                FirePropertyChanged("Import");
            }
        }

        /// <summary>
        /// Inv. No.
        /// </summary>
        public string InvNo
        {
            get
            {
                return invNo;
            }
            set
            {
                invNo = value;
                // The invoice number is plain text with no uniqueness or format check; an empty
                // string is its starting value.
                FirePropertyChanged("InvNo");
            }
        }

        /// <summary>
        /// Inv. Date.
        /// </summary>
        public string InvDate
        {
            get
            {
                return invDate;
            }
            set
            {
                invDate = value;
                // The invoice date is held as text rather than a DateTime, so no format is
                // enforced, and it has no yyyy-MM-dd companion the way LRDate, DueDate,
                // RefBillDate and Date do.
                FirePropertyChanged("InvDate");
            }
        }

        /// <summary>
        /// Inv. Ref Bill No.
        /// </summary>
        public string InvRefBillNo
        {
            get
            {
                return invRefBillNo;
            }
            set
            {
                invRefBillNo = value;
                FirePropertyChanged("InvRefBillNo");
            }
        }

        /// <summary>
        /// Inv Ref.Dt.
        /// </summary>
        public string InvRefBillDate
        {
            get
            {
                return invRefBillDate;
            }
            set
            {
                invRefBillDate = value;
                // Like InvDate, this reference date is free text and gets only the notification.
                FirePropertyChanged("InvRefBillDate");
            }
        }

        /// <summary>
        /// Roundfoff Account.
        /// </summary>
        public PartyMstData RoundoffAccount
        {
            get
            {
                return roundoffAccount;
            }
            set
            {
                roundoffAccount = value;
                // Assigning null here is undone by FirePropertyChanged, which swaps in an empty
                // PartyMstData and so raises a second RoundoffAccount notification. The
                // ContraAccount branch also resets this account through the view model.
                FirePropertyChanged("RoundoffAccount");
            }
        }

        /// <summary>
        /// Inclusive.
        /// </summary>
        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                // Changing Inclusive makes FirePropertyChanged ask every body row to raise its own
                // CalcAssVal notification, provided the view model has at least one row.
                FirePropertyChanged("Inclusive");
            }
        }

        /// <summary>
        /// LRDate
        /// </summary>
        public DateTime LRDate
        {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value;
                // Only "LRDate" is announced; LRDateAsyyyyMMdd is computed on read and gets no
                // notification of its own, so a binding to the text form refreshes only when
                // something else makes it read again.
                FirePropertyChanged("LRDate");
            }
        }

        /// <summary>
        /// LRDate As yyyy-MM-dd. Used to pass as call parameter.
        /// </summary>
        public string LRDateAsyyyyMMdd
        {
            get
            {
                // The custom pattern yields a four-digit year, a two-digit month and a two-digit
                // day joined by hyphens, and drops the time of day that DateTime.Now put into the
                // field at construction.
                return lrDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// LRNo.
        /// </summary>
        public string LRNo
        {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;
                // The lorry receipt number is free text with no link to LRDate; either can be set
                // without the other.
                FirePropertyChanged("LRNo");
            }
        }

        /// <summary>
        /// Storage Bin.
        /// </summary>
        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
                // A null assigned here is replaced by an empty CommonMstData in
                // FirePropertyChanged, so while a handler is attached readers of StorageBin see an
                // object rather than null.
                FirePropertyChanged("StorageBin");
            }
        }

        /// <summary>        
        /// Curremcy
        /// </summary>
        public CommonMstData Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                // Currency follows the same null replacement as StorageBin and triggers no
                // recalculation of rows or totals.
                FirePropertyChanged("Currency");
            }
        }

        /// <summary>
        /// Due Date
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
                // The due date starts at the construction time and has no follow-up branch; only
                // its text form DueDateAsyyyyMMdd is derived from it.
                FirePropertyChanged("DueDate");
            }
        }

        /// <summary>
        /// Due Date As yyyy-MM-dd. Uset to pass as parameter.
        /// </summary>
        public string DueDateAsyyyyMMdd
        {
            get
            {
                return dueDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Last VNo.
        /// </summary>
        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                // The last voucher number is stored as text and announced; nothing here computes
                // or increments it.
                FirePropertyChanged("LastVNo");
            }
        }

        /// <summary>
        /// Date of the document.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                // Of the date fields only Date has a follow-up: it re-runs row pricing and row
                // taxes when a price list or tax class with a positive Id is set.
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Date of the document As Date format.
        /// </summary>
        public string DateAsString
        {
            get
            {
                // Returns the same text as DateAsyyyyMMdd; both read the date field directly, and
                // neither is announced when Date changes.
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Ref Bill Date
        /// </summary>
        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        /// <summary>
        /// Ref Bill Date as yyyy-MM-dd, used to pass parameters.
        /// </summary>
        public string RefBillDateAsyyyyMMdd
        {
            get
            {
                // Same yyyy-MM-dd conversion as the other date helpers, applied to refBillDate.
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Branch.
        /// </summary>
        public PartyMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                // Setting Branch to null leads to a second Branch notification, because of the
                // null replacement in FirePropertyChanged.
                FirePropertyChanged("Branch");
            }
        }

        /// <summary>
        /// Division.
        /// </summary>
        public CommonMstData Division
        {
            get
            {
                return division;
            }
            set
            {
                division = value;
                // Division gets only the null replacement; no row or total depends on it here.
                FirePropertyChanged("Division");
            }
        }

        /// <summary>
        /// Current Voucher Location.
        /// </summary>
        public CommonMstData Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                // Location, like Division, is only guarded against null.
                FirePropertyChanged("Location");
            }
        }

        /// <summary>
        /// Party.
        /// </summary>
        public PartyMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                // Party gets only the null replacement; unlike ContraAccount, changing it does not
                // touch the body rows or the round-off account.
                FirePropertyChanged("Party");
            }
        }

        /// <summary>
        /// Description.
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        /// <summary>
        /// Contra Account.
        /// </summary>
        public PartyMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
                // Besides the null replacement, a change here resets the round-off account from
                // the login user's session through the view model and makes every body row re-pick
                // its purchase account.
                FirePropertyChanged("ContraAccount");
            }
        }

        /// <summary>
        /// Tax Class.
        /// </summary>
        public CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;
                // A change here makes every body row recompute its taxes through SetModelTaxes,
                // after any null has been replaced.
                FirePropertyChanged("TaxClass");
            }
        }

        /// <summary>
        /// Price List.
        /// </summary>
        public CommonMstData PriceList
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
                // A change here makes every body row re-read its rate and discount rate through
                // SetRateAndDiscRateByChangeOfModel.
                FirePropertyChanged("PriceList");
            }
        }

        /// <summary>
        /// Agent.
        /// </summary>
        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }

        /// <summary>
        /// Transporter.
        /// </summary>
        public CommonMstData Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
                FirePropertyChanged("Transporter");
            }
        }

        /// <summary>
        /// Voucher Type.
        /// </summary>
        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
                // VoucherType is only guarded against null; it does not feed VoucherSeries or
                // VoucherNo here.
                FirePropertyChanged("VoucherType");
            }
        }

        /// <summary>
        /// Executive.
        /// </summary>
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        /// <summary>
        /// CopyVNO.
        /// </summary>
        public string CopyVNO
        {
            get
            {
                return copyVNo;
            }
            set
            {
                copyVNo = value;
                // The property is spelt CopyVNO while the field is copyVNo; the notification uses
                // the property spelling, which is the one bindings must match.
                FirePropertyChanged("CopyVNO");
            }
        }

        /// <summary>
        /// Ref Bill No.
        /// </summary>
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                // The reference bill number has no follow-up and is independent of RefBillDate.
                FirePropertyChanged("RefBillNo");
            }
        }

        /// <summary>
        /// Broker.
        /// </summary>
        public string Broker
        {
            get
            {
                return broker;
            }
            set
            {
                broker = value;
                FirePropertyChanged("Broker");
            }
        }

        /// <summary>
        /// Way Bill.
        /// </summary>
        public string Waybill
        {
            get
            {
                return wayBill;
            }
            set
            {
                wayBill = value;
                // The announced name is "Waybill", the property spelling, not the field spelling
                // wayBill.
                FirePropertyChanged("Waybill");
            }
        }

        /// <summary>
        /// Date As yyyy-mm-dd format.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                // Identical in output to DateAsString; both format date as yyyy-MM-dd.
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Vehicle.
        /// </summary>
        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
                // Vehicle and Driver are free text with no follow-up branch.
                FirePropertyChanged("Vehicle");
            }
        }

        /// <summary>
        /// Driver.
        /// </summary>
        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
                FirePropertyChanged("Driver");
            }
        }

        /// <summary>
        /// Remarks.
        /// </summary>
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                // Remarks has no follow-up branch and stores null as readily as text.
                FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// Voucher Series.
        /// </summary>
        public string VoucherSeries { get; set; }

        /// <summary>
        /// Voucher No.
        /// </summary>
        public int VoucherNo { get; set; }

        /// <summary>
        /// Voucher Series Number.
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// Reason
        /// </summary>
        public CommonMstData Reason
        {
            get
            {
                return reason;
            }
            set
            {
                reason = value;
                // Reason and CostCentre only get the null replacement in FirePropertyChanged.
                FirePropertyChanged("Reason");
            }
        }

        /// <summary>
        /// Cost Centre
        /// </summary>
        public CommonMstData CostCentre
        {
            get
            {
                return costCentre;
            }
            set
            {
                costCentre = value;
                FirePropertyChanged("CostCentre");
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Property changed event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fire property changed event
        /// </summary>
        public void FirePropertyChanged(string PropertyName)
        {
            // All follow-up work sits inside this check, so with no subscriber attached nothing is
            // announced, nulls are not replaced and no body row is recalculated. VoucherSeries,
            // VoucherNo and VoucherSeriesNo are auto-properties and never reach this method at
            // all.
            if (null != PropertyChanged)
            {
                // A null or empty name raises nothing and runs no branch.
                if (!string.IsNullOrEmpty(PropertyName))
                {
                    //Property Invoking.
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));

                    // Listeners are notified before the branch below runs, so a handler sees the
                    // new value, possibly null, before any replacement. The name selects at most
                    // one branch; names with no branch, such as Description, Remarks or the axle
                    // fields, get only the notification.
                    if (PropertyName == "Branch")
                    {
                        if (null == Branch)
                        {
                            // Assigning through the property re-enters this method: setting Branch
                            // to null raises Branch with null, then this line stores a new
                            // PartyMstData and raises Branch again; on that second pass the object
                            // is non-null, so the recursion stops after one extra round.
                            Branch = new PartyMstData();
                        }
                    }
                    else if (PropertyName == "Location")
                    {
                        if (null == Location)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (PropertyName == "RoundoffAccount")
                    {
                        if (null == RoundoffAccount)
                        {
                            RoundoffAccount = new PartyMstData();
                        }
                    }
                    else if (PropertyName == "StorageBin")
                    {
                        if (null == StorageBin)
                        {
                            StorageBin = new CommonMstData();
                        }
                    }
                    else if (PropertyName == "Currency")
                    {
                        if (null == Currency)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (PropertyName == "Party")
                    {
                        if (null == Party)
                        {
                            Party = new PartyMstData();
                        }
                    }
                    else if (PropertyName == "ContraAccount")
                    {
                        if (null == ContraAccount)
                        {
                            // When ContraAccount was null, this assignment re-enters the method,
                            // which already runs the account reset and the row loop below once for
                            // the new object; the outer call then runs them a second time.
                            ContraAccount = new PartyMstData();
                        }

                        // The round-off account is reset from the login user's session every time
                        // the contra account is announced, even when the same account is assigned
                        // again.
                        _viewModel.SetRoundoffAccountByLoginUserSession();

                        // Each row is told the account changed; the loop reads the view model's
                        // _bodyDataSource directly, so that collection must be set before
                        // ContraAccount changes while a handler is attached.
                        foreach (AutoPurchaseBodyData item in _viewModel._bodyDataSource)
                        {
                            item.SetPurchaseAccountWhenAccountChanged();
                        }
                    }
                    else if (PropertyName == "TaxClass")
                    {
                        if (null == TaxClass)
                        {
                            // As with ContraAccount, a null replaced here re-enters the method and
                            // so runs the row tax loop twice.
                            TaxClass = new CommonMstData();
                        }

                        foreach (AutoPurchaseBodyData item in _viewModel._bodyDataSource)
                        {
                            // SetModelTaxes is called once per row; the Date branch below repeats
                            // the same call, but only there does it depend on a positive TaxClass
                            // Id.
                            item.SetModelTaxes();
                        }
                    }
                    else if (PropertyName == "PriceList")
                    {
                        if (null == PriceList)
                        {
                            // A null price list replaced here re-enters the method, so every row
                            // is re-priced twice.
                            PriceList = new CommonMstData();
                        }

                        foreach (AutoPurchaseBodyData item in _viewModel._bodyDataSource)
                        {
                            // Each row re-reads its rate and discount rate; with an empty row
                            // collection the loop simply does nothing.
                            item.SetRateAndDiscRateByChangeOfModel();
                        }
                    }
                    else if (PropertyName == "Date")
                    {
                        // On a date change the rows are re-priced only when a price list with an
                        // Id above 0 is set and the row collection is not null; with an Id of 0 or
                        // less the rows keep their rates.
                        if (null != PriceList && PriceList.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                            // Select is lazy, so the trailing ToList is what actually runs the
                            // lambda on each row; the resulting list is discarded.
                            _viewModel._bodyDataSource.Select(x => { x.SetRateAndDiscRateByChangeOfModel(); return x; }).ToList();
                        }

                        // Taxes are re-run independently of the price check above, under the same
                        // rule but keyed on TaxClass.Id; when both apply, rows are re-priced first
                        // and taxed second.
                        if (null != TaxClass && TaxClass.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                            _viewModel._bodyDataSource.Select(x => { x.SetModelTaxes(); return x; }).ToList();
                        }
                    }
                    else if (PropertyName == "Agent")
                    {
                        if (null == Agent)
                        {
                            // Agent, Transporter, VoucherType, Executive, Division, Reason and
                            // CostCentre each get only the null replacement, with the same double
                            // notification when null is assigned.
                            Agent = new CommonMstData();
                        }
                    }
                    else if (PropertyName == "Transporter")
                    {
                        if (null == Transporter)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    else if (PropertyName == "VoucherType")
                    {
                        if (null == VoucherType)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (PropertyName == "Executive")
                    {
                        if (null == Executive)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (PropertyName == "Division")
                    {
                        if (null == Division)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (PropertyName == "Reason")
                    {
                        if (null == Reason)
                        {
                            Reason = new CommonMstData();
                        }
                    }
                    else if (PropertyName == "CostCentre")
                    {
                        if (null == CostCentre)
                        {
                            // CostCentre is the last master field guarded against null; any name
                            // not listed in this chain gets no replacement.
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (PropertyName == "Inclusive")
                    {
                        // Nothing is done when the view model has no row collection or when it is
                        // empty.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (AutoPurchaseBodyData item in _viewModel._bodyDataSource)
                            {
                                // Each row only raises its own CalcAssVal notification through its
                                // FirePropertyChanged; no value from the header is passed along.
                                item.FirePropertyChanged("CalcAssVal");
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Auto Purchase Voucher Summary Data.
    /// </summary>
    public class AutoPurchaseSummaryData:INotifyPropertyChanged
    {
        /// <summary>
        /// Pass AutoPurchaseViewModel while initializing
        /// </summary>
        private AutoPurchaseViewModel _viewModel;

        /// <summary>
        /// Qty.
        /// </summary>
        private decimal qty = 0;

        /// <summary>
        /// Quantity in the base unit, exposed as QtyInBase; like Qty it is stored and announced
        /// with no calculation attached.
        /// </summary>
        private decimal qtyInBase = 0;

        /// <summary>
        /// Gross.
        /// </summary>
        private decimal gross = 0;

        /// <summary>
        /// Disk.
        /// </summary>
        private decimal disc = 0;

        /// <summary>
        /// Gross - Disc.
        /// </summary>
        private decimal grossMinusDisc = 0;

        /// <summary>
        /// AssVal.
        /// </summary>
        private decimal assVal = 0;

        /// <summary>
        /// ST.
        /// </summary>
        private decimal st = 0;

        /// <summary>
        /// Ed Cess.
        /// </summary>
        private decimal edCess = 0;

        /// <summary>
        /// S/H Ed Cess.
        /// </summary>
        private decimal shEdCess = 0;

        /// <summary>
        /// VAT.
        /// </summary>
        private decimal vat = 0;

        /// <summary>
        /// CST.
        /// </summary>
        private decimal cst = 0;

        /// <summary>
        /// Net.
        /// </summary>
        private decimal net = 0;

        /// <summary>
        /// Charges.
        /// </summary>
        private decimal charges = 0;

        /// <summary>
        /// Deductions.
        /// </summary>
        private decimal deductions = 0;

        /// <summary>
        /// Roundoff Type.
        /// </summary>
        private MstType roundoffType = new MstType();

        /// <summary>
        /// Roundoff.
        /// </summary>
        private decimal roundoff = 0;

        /// <summary>
        /// Bill Disk Rate.
        /// </summary>
        private decimal billDiscRate = 0;

        /// <summary>
        /// Bill Disk.
        /// </summary>
        private decimal billDisc = 0;

        /// <summary>
        /// Bill Value.
        /// </summary>
        private decimal billValue = 0;

        /// <summary>
        /// Adjusted.
        /// </summary>
        private decimal adjusted = 0;

        /// <summary>
        /// Payments.
        /// </summary>
        private decimal payments = 0;

        /// <summary>
        /// Balance.
        /// </summary>
        private decimal balance = 0;

        /// <summary>
        /// TDSAmounttoDeduct.
        /// </summary>
        private decimal tdsAmounttoDeduct = 0;

        /// <summary>
        /// AfterTDS.
        /// </summary>
        private decimal afterTDS = 0;

        /// <summary>
        /// Charges VAT.
        /// </summary>
        private decimal chargesVAT = 0;

        /// <summary>
        /// TotalCharges
        /// </summary>
        private decimal totalCharges = 0;

        /// <summary>
        /// Charges CST.
        /// </summary>
        private decimal chargesCST = 0;

        /// <summary>
        /// Cess.
        /// </summary>
        private decimal cess = 0;

        #region Init

        /// <summary>
        /// Initialize pass viewmodel.
        /// </summary>
        /// <param name="viewModel">AutoPurchaseViewModel.</param>
        public AutoPurchaseSummaryData(AutoPurchaseViewModel viewModel)
        {
            // Totals start at zero and RoundoffType at a new MstType, so BillValue, Roundoff and
            // Balance stay 0 until Net or another driving input changes.
            _viewModel = viewModel;
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Property changed event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires Property Changed event and invoke the changed property
        /// when the correposnding propert in the model have been changed.
        /// </summary>
        /// <param name="propertyName">Property that have been changed.</param>
        public void FirePropertyChanges(string propertyName)
        {
            // As in the header class, the follow-up calculations run only while a handler is
            // attached; with no subscriber, setting Net leaves BillDisc, BillValue, Roundoff and
            // Balance unchanged.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners hear of the change before the dependent totals are recomputed, so
                    // each recomputed total raises its own notification afterwards.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Net, Charges, Deductions and BillDiscRate all recompute BillDisc with the
                    // same formula, (net + totalCharges - deductions) * billDiscRate / 100. With
                    // net 1000, totalCharges 50, deductions 20 and a rate of 2, BillDisc becomes
                    // 1030 * 2 / 100 = 20.6.
                    if (propertyName == "Net")
                    {
                        //Bill Disc Cal & round off to bill value.
                        BillDisc = ((net + totalCharges) - deductions) * billDiscRate / 100;
                        // Setting BillDisc above already re-enters this method and rounds through
                        // the BillDisc branch; this call rounds again with the same inputs, so the
                        // result is the same and BillValue, Roundoff and Balance are simply
                        // announced twice.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("Charges") 
                        || propertyName.Equals("Deductions"))
                    {
                        // The formula reads totalCharges, not the charges field that the Charges
                        // setter just changed, so a Charges change recomputes BillDisc with
                        // whatever TotalCharges currently holds.
                        BillDisc = ((net + totalCharges) - deductions) * billDiscRate / 100;

                        //Roundoff to Bill Value
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        if (null == RoundoffType)
                        {
                            // Assigning a new MstType re-enters this method for RoundoffType,
                            // which rounds once; after it returns, the check below is true and
                            // rounds again.
                            RoundoffType = new MstType();
                        }

                        if (null != RoundoffType)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillDiscRate"))
                    {
                        // A rate of 0 gives a BillDisc of 0 whatever the totals, and a negative
                        // rate gives a negative discount that raises the rounding base; no range
                        // check is made.
                        BillDisc = ((net + totalCharges) - deductions) * billDiscRate / 100;

                        //Roundoff to Bill Value
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("BillDisc"))
                    {
                        //Roundoff to Bill Value
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("BillValue") ||
                        propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        //When ever value is change in the Bill Value, Payments or Adjusted
                        //Balance should recalculate.
                        Balance = billValue - adjusted - payments;
                    }
                }
            }
        }

        #endregion

        #region Properti

        /// <summary>
        /// Quantity.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                // Qty, QtyInBase, Gross, Disc, GrossMinusDisc, AssVal and the tax totals that
                // follow have no follow-up branch; they are stored and announced only, and feed no
                // calculation in this class.
                FirePropertyChanges("Qty");
            }
        }

        /// <summary>
        /// Quantity in Base Unit.
        /// </summary>
        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            set
            {
                qtyInBase = value;
                FirePropertyChanges("QtyInBase");
            }
        }

        /// <summary>
        /// Gross.
        /// </summary>
        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }

        /// <summary>
        /// Disc.
        /// </summary>
        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FirePropertyChanges("Disc");
            }
        }

        /// <summary>
        /// Gross-Disc
        /// </summary>
        public decimal GrossMinusDisc
        {
            get
            {
                return grossMinusDisc;
            }
            set
            {
                grossMinusDisc = value;
                // Stored as given; nothing here checks that it equals Gross minus Disc.
                FirePropertyChanges("GrossMinusDisc");
            }
        }

        /// <summary>
        /// AssVal.
        /// </summary>
        public decimal AssVal
        {
            get
            {
                return assVal;
            }
            set
            {
                assVal = value;
                FirePropertyChanges("AssVal");
            }
        }

        /// <summary>
        /// ST.
        /// </summary>
        public decimal ST
        {
            get
            {
                return st;
            }
            set
            {
                st = value;
                FirePropertyChanges("ST");
            }
        }

        /// <summary>
        /// Ed Cess.
        /// </summary>
        public decimal EdCess
        {
            get
            {
                return edCess;
            }
            set
            {
                edCess = value;
                FirePropertyChanges("EdCess");
            }
        }

        /// <summary>
        /// S/H Ed Cess.
        /// </summary>
        public decimal SHEdCess
        {
            get
            {
                return shEdCess;
            }
            set
            {
                shEdCess = value;
                FirePropertyChanges("SHEdCess");
            }
        }

        /// <summary>
        /// VAT.
        /// </summary>
        public decimal VAT
        {
            get
            {
                return vat;
            }
            set
            {
                vat = value;
                FirePropertyChanges("VAT");
            }
        }

        /// <summary>
        /// CST.
        /// </summary>
        public decimal CST
        {
            get
            {
                return cst;
            }
            set
            {
                cst = value;
                FirePropertyChanges("CST");
            }
        }

        /// <summary>
        /// Net.
        /// </summary>
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                // Net is the main driver: setting it recomputes BillDisc, which rounds to
                // BillValue and Roundoff and then updates Balance.
                FirePropertyChanges("Net");
            }
        }

        /// <summary>
        /// Charges.
        /// </summary>
        public decimal Charges
        {
            get
            {
                return charges;
            }
            set
            {
                charges = value;
                FirePropertyChanges("Charges");
            }
        }

        /// <summary>
        /// Deductions.
        /// </summary>
        public decimal Deductions
        {
            get
            {
                return deductions;
            }
            set
            {
                deductions = value;
                // Deductions enter both the discount base and the rounding base, each time
                // subtracted once.
                FirePropertyChanges("Deductions");
            }
        }

        /// <summary>
        /// Roundoff Type.
        /// </summary>
        public MstType RoundoffType
        {
            get
            {
                return roundoffType;
            }
            set
            {
                roundoffType = value;
                // A null assigned here is replaced with a new MstType before rounding, since the
                // rounding method reads RoundoffType.Name.
                FirePropertyChanges("RoundoffType");
            }
        }

        /// <summary>
        /// Roundoff.
        /// </summary>
        public decimal Roundoff
        {
            get
            {
                return roundoff;
            }
            set
            {
                roundoff = value;
                // Roundoff is normally written by the rounding method as BillValue minus the
                // unrounded amount; setting it directly triggers nothing else and is overwritten
                // at the next rounding.
                FirePropertyChanges("Roundoff");
            }
        }

        /// <summary>
        /// Bill Discount Rate.
        /// </summary>
        public decimal BillDiscRate
        {
            get
            {
                return billDiscRate;
            }
            set
            {
                billDiscRate = value;
                FirePropertyChanges("BillDiscRate");
            }
        }

        /// <summary>
        /// Bill Disc.
        /// </summary>
        public decimal BillDisc
        {
            get
            {
                return billDisc;
            }
            set
            {
                billDisc = value;
                // Any BillDisc change, computed or typed in, rounds the bill again, so a manually
                // entered discount stays in force until Net, Charges, Deductions or BillDiscRate
                // change and recompute it from the rate.
                FirePropertyChanges("BillDisc");
            }
        }

        /// <summary>
        /// Bill Value.
        /// </summary>
        public decimal BillValue
        {
            get
            {
                return billValue;
            }
            set
            {
                billValue = value;
                // A BillValue change, including one made by rounding, sets Balance to billValue -
                // adjusted - payments; with BillValue 1009, Adjusted 0 and Payments 500, Balance
                // becomes 509.
                FirePropertyChanges("BillValue");
            }
        }

        /// <summary>
        /// Adjusted.
        /// </summary>
        public decimal Adjusted
        {
            get
            {
                return adjusted;
            }
            set
            {
                adjusted = value;
                FirePropertyChanges("Adjusted");
            }
        }

        /// <summary>
        /// Payments.
        /// </summary>
        public decimal Payments
        {
            get
            {
                return payments;
            }
            set
            {
                payments = value;
                // Payments and Adjusted recompute Balance with the same formula as BillValue, so
                // Balance follows whichever of the three changed last.
                FirePropertyChanges("Payments");
            }
        }

        /// <summary>
        /// Balance.
        /// </summary>
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                // Balance has no follow-up branch; a value set directly is overwritten at the next
                // BillValue, Adjusted or Payments change.
                FirePropertyChanges("Balance");
            }
        }

        /// <summary>
        /// TDS Amount to Deduct.
        /// </summary>
        public decimal TDSAmounttoDeduct
        {
            get
            {
                return tdsAmounttoDeduct;
            }
            set
            {
                tdsAmounttoDeduct = value;
                // Neither TDSAmounttoDeduct nor AfterTDS is derived here; changing one does not
                // recompute the other.
                FirePropertyChanges("TDSAmounttoDeduct");
            }
        }

        /// <summary>
        /// AfterTDS.
        /// </summary>
        public decimal AfterTDS
        {
            get
            {
                return afterTDS;
            }
            set
            {
                afterTDS = value;
                FirePropertyChanges("AfterTDS");
            }
        }

        /// <summary>
        /// VAT on Charges.
        /// </summary>
        public decimal ChargesVAT
        {
            get
            {
                return chargesVAT;
            }
            set
            {
                chargesVAT = value;
                // ChargesVAT, ChargesCST and Cess are stored and announced only; none of them
                // enters the BillDisc or rounding formulas.
                FirePropertyChanges("ChargesVAT");
            }
        }

        /// <summary>
        /// Total Charges.
        /// </summary>
        public decimal TotalCharges
        {
            get
            {
                return totalCharges;
            }
            set
            {
                totalCharges = value;
                // TotalCharges has no branch of its own: a new total reaches BillDisc only at the
                // next Net, Charges, Deductions or BillDiscRate change, and reaches BillValue
                // alone at the next RoundoffType or BillDisc change.
                FirePropertyChanges("TotalCharges");
            }
        }

        /// <summary>
        /// CST on Charges
        /// </summary>
        public decimal ChargesCST
        {
            get
            {
                return chargesCST;
            }
            set
            {
                chargesCST = value;
                FirePropertyChanges("ChargesCST");
            }
        }

        /// <summary>
        /// Cess.
        /// </summary>
        public decimal Cess
        {
            get
            {
                return cess;
            }
            set
            {
                cess = value;
                FirePropertyChanges("Cess");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Calculate Round Off using Roundoff type
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            //Calculate Round-off
            decimal accVal = net + totalCharges - deductions - billDisc;

            // The base is net + totalCharges - deductions - billDisc; with the figures above, 1000
            // + 50 - 20 - 20.6 = 1009.4. Nearest Rupee rounds half away from zero to 1009
            // (Roundoff -0.4), Nearest Next Rupee takes the ceiling 1010 (Roundoff 0.6), and
            // Lowest Rupee takes the floor 1009 (Roundoff -0.4). Any other name, null included,
            // uses the nearest rule, where 1008.5 becomes 1009 rather than the banker's 1008.
            // BillValue is set before Roundoff, so Balance updates first.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                //Bill Value.
                BillValue = decimal.Round(accVal, 0, MidpointRounding.AwayFromZero);

                //Round-Off.
                Roundoff = BillValue - accVal;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                //Bill Value
                BillValue = Math.Ceiling(accVal);

                //Round-Off.
                Roundoff = BillValue - accVal;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                //Bill Value.
                BillValue = Math.Floor(accVal);

                //Round-Off.
                Roundoff = BillValue - accVal;
            }
            else
            {
                //Bill Value.
                BillValue = decimal.Round(accVal, 0, MidpointRounding.AwayFromZero);

                //Round-Off.
                Roundoff = BillValue - accVal;
            }
        }

        #endregion
    }
}
