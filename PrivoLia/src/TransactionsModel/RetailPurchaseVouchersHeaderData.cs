/*
 * Holds the header of a retail purchase voucher as bindable properties: dates, the branch,
 * location and bin on the source and destination sides, the party, accounts, the tax class and
 * reference bill details. Most setters store the value and call FirePropertyChanges. That method
 * notifies listeners and then applies a per-property rule. One rule replaces a null reference
 * value with a new empty instance. Another clears a location or bin chosen while its parent has Id
 * 0. A third, for TaxClass and Inclusive, reruns the body-row calculations and summary on the view
 * model passed to the constructor.
 */
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Each instance is bound to the RetailPurchaseVouchersViewModel it was built with. Changes to
    /// TaxClass or Inclusive reach back into that view model's body rows, summary and barcode
    /// properties data, so this header is not recalculated on its own.
    /// </summary>
    public class RetailPurchaseVouchersHeaderData : INotifyPropertyChanged
    {
        #region " Private Declarations "
        /// <summary>
        /// Both dates take the clock time, including the time of day, at the moment the object is
        /// created. The string properties below format only the date part.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime dueDate = DateTime.Now;


        /// <summary>
        /// Branch, Location and StorageBin form a parent chain. FirePropertyChanges clears a
        /// Location with a positive Id while Branch.Id is 0, and a StorageBin with a positive Id
        /// while Location.Id is 0. Every reference field starts as a new instance, so the getters
        /// do not return null before anything is assigned.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private CommonMstData location = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        /// <summary>
        /// TransitBin is outside both chains. FirePropertyChanges only replaces it with a new
        /// instance when it is set to null.
        /// </summary>
        private CommonMstData transitBin = new CommonMstData();

        /// <summary>
        /// The destination chain mirrors the source one: ToLocation is checked against ToBranch.Id,
        /// and ToStorageBin against ToLocation.Id, in the same way.
        /// </summary>
        private CommonMstData toBranch = new CommonMstData();
        private CommonMstData toLocation = new CommonMstData();
        private CommonMstData toStorageBin = new CommonMstData();

        private CommonMstData party = new CommonMstData();
        private DateTime refBillDate = DateTime.Now;
        private string refBillNo = string.Empty;
        private string lastVNo = string.Empty;
        private string serialNo = string.Empty;
        /// <summary>
        /// Because this field has its own type, its null replacement is a new BarcodePolicyMstData
        /// rather than a CommonMstData.
        /// </summary>
        private BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData currency = new CommonMstData();
        private string transactedUser = string.Empty;
        private CommonMstData vatAccount = new CommonMstData();
        private CommonMstData roundoffAccount = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData cstAccount = new CommonMstData();
        private CommonMstData taxClass = new CommonMstData();

        /// <summary>
        /// Setting Inclusive, even to its current value, reruns the assessable value calculation
        /// for every body row and for the barcode properties data.
        /// </summary>
        private bool inclusive = false;
        private string remarks = string.Empty;
        /// <summary>
        /// Stored as an int and raised as "IsTBDisable". Nothing in this class reads or interprets
        /// the value.
        /// </summary>
        private int isTBDisable = 0;
        private string voucherSeriesNo = string.Empty;
        private string partyEmail = string.Empty;
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;
        /// <summary>
        /// Starts at 1 rather than 0. The setter accepts any value without checking it.
        /// </summary>
        private decimal exchangeRate = decimal.One;
        private bool againstInvNo = false;
        private string invNo = string.Empty;
        private string mrVNo = string.Empty;
        private string invRefBillDate = string.Empty;
        private string invDate = string.Empty;
        private string invRefBillNo = string.Empty;
        private long editBinId = 0;
        #endregion
        #region " Events "
        /// <summary>
        /// The empty default handler keeps the event non-null. As a result, the null check in
        /// FirePropertyChanges passes and the follow-up rules run even when no view has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = ((s, e) => { });

        #endregion

        #region " Properties "


        /// <summary>
        /// Assigned only by the constructor. The TaxClass and Inclusive branches of
        /// FirePropertyChanges dereference it, so it must be non-null before either of those
        /// properties is set.
        /// </summary>
        private RetailPurchaseVouchersViewModel _viewModel;
        /// <summary>
        /// Like the other notifying properties, this setter does not compare against the old value.
        /// Assigning an equal value still raises PropertyChanged and still triggers any follow-up
        /// rule.
        /// </summary>
        public long EditBinId
        {
            get { return editBinId; }
            set
            {
                editBinId = value;
                FirePropertyChanges("EditBinId");
            }
        }

        public string InvRefBillNo
        {
            get { return invRefBillNo; }
            set
            {
                invRefBillNo = value;
                FirePropertyChanges("InvRefBillNo");
            }
        }

        public string InvRefBillDate
        {
            get { return invRefBillDate; }
            set
            {
                invRefBillDate = value;
                FirePropertyChanges("InvRefBillDate");
            }
        }

        public string InvDate
        {
            get { return invDate; }
            set
            {
                invDate = value;
                FirePropertyChanges("InvDate");
            }
        }

        public string MrVNo
        {
            get { return mrVNo; }
            set
            {
                mrVNo = value;
                FirePropertyChanges("MrVNo");
            }
        }

        public bool AgainstInvNo
        {
            get { return againstInvNo; }
            set
            {
                againstInvNo = value;
                FirePropertyChanges("AgainstInvNo");
            }
        }

        public string InvNo
        {
            get { return invNo; }
            set
            {
                invNo = value;
                FirePropertyChanges("InvNo");
            }
        }

        /// <summary>
        /// A change here is announced to listeners but triggers no recalculation in this class.
        /// Only TaxClass and Inclusive do that.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }

        /// <summary>
        /// VoucherSeries, VoucherNo and VoucherSeriesNo store their values without raising
        /// PropertyChanged. A bound view is therefore not told when code changes them.
        /// </summary>
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
            }
        }
        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
            }
        }

        public string PartyEmail
        {
            get { return partyEmail; }
            set
            {
                partyEmail = value;
                FirePropertyChanges("PartyEmail");
            }
        }

        public string VoucherSeriesNo
        {
            get { return voucherSeriesNo; }
            set
            {
                voucherSeriesNo = value;
            }
        }

        public int IsTBDisable
        {
            get { return isTBDisable; }
            set
            {
                isTBDisable = value;
                FirePropertyChanges("IsTBDisable");
            }
        }

        /// <summary>
        /// Setting TaxClass recalculates every body row and then the summary, once the null rule in
        /// FirePropertyChanges has run.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
                FirePropertyChanges("TaxClass");
            }
        }

        public CommonMstData CSTAccount
        {
            get { return cstAccount; }
            set
            {
                cstAccount = value;
                FirePropertyChanges("CSTAccount");
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        public bool Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanges("Inclusive");
            }
        }

        public CommonMstData VATAccount
        {
            get { return vatAccount; }
            set
            {
                vatAccount = value;
                FirePropertyChanges("VATAccount");
            }
        }

        public CommonMstData RoundoffAccount
        {
            get { return roundoffAccount; }
            set
            {
                roundoffAccount = value;
                FirePropertyChanges("RoundoffAccount");
            }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanges("PriceList");
            }
        }

        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }

        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        public string TransactedUser
        {
            get { return transactedUser; }
            set
            {
                transactedUser = value;
                FirePropertyChanges("TransactedUser");
            }
        }

        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }

        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }


        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// DateAsString and DateAsyyyyMMdd return the same text. All four use four-digit years and
        /// two-digit months and days joined by hyphens, differing only in order. They are computed
        /// from the date field on each read and raise no notifications of their own.
        /// </summary>
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
        public string DateAsMMddyyyy { get { return date.ToString("MM-dd-yyyy"); } }

        /// <summary>
        /// Assigning null raises "Branch" twice. The first event carries the null value; the second
        /// follows after FirePropertyChanges puts a new CommonMstData in place.
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        /// <summary>
        /// The check against Branch.Id runs only when Location itself is set. Changing Branch later
        /// does not revisit a Location that is already chosen.
        /// </summary>
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanges("Location");
            }
        }
        /// <summary>
        /// StorageBin is checked against Location.Id only when StorageBin is assigned, not when
        /// Location changes afterwards.
        /// </summary>
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }

        public CommonMstData TransitBin
        {
            get { return transitBin; }
            set
            {
                transitBin = value;
                FirePropertyChanges("TransitBin");
            }
        }

        public CommonMstData ToBranch
        {
            get { return toBranch; }
            set
            {
                toBranch = value;
                FirePropertyChanges("ToBranch");
            }
        }

        public CommonMstData ToLocation
        {
            get { return toLocation; }
            set
            {
                toLocation = value;
                FirePropertyChanges("ToLocation");
            }
        }
        public CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set
            {
                toStorageBin = value;
                FirePropertyChanges("ToStorageBin");
            }
        }

        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }

        /// <summary>
        /// These use the same patterns as the Date strings, applied to refBillDate.
        /// RefBillDateAsString and RefBillDateAsyyyyMMdd produce the same text.
        /// </summary>
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public string RefBillDateAsddMMyyyy { get { return refBillDate.ToString("dd-MM-yyyy"); } }
        public string RefBillDateAsMMddyyyy { get { return refBillDate.ToString("MM-dd-yyyy"); } }
        public string RefBillDateAsyyyyMMdd { get { return refBillDate.ToString("yyyy-MM-dd"); } }

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        public string SerialNo
        {
            get { return serialNo; }
            set
            {
                serialNo = value;
                FirePropertyChanges("SerialNo");
            }
        }

        public BarcodePolicyMstData BarcodePolicyData
        {
            get { return barcodePolicyData; }
            set
            {
                barcodePolicyData = value;
                FirePropertyChanges("BarcodePolicyData");
            }
        }

        #endregion
        #region " Methods "

        /// <summary>
        /// The view model is only stored here. It is first used when TaxClass or Inclusive is set.
        /// </summary>
        public RetailPurchaseVouchersHeaderData(RetailPurchaseVouchersViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Notifies listeners, then applies the rule for the named property. The rules assign
        /// through the public setters, so each correction re-enters this method and raises another
        /// event for the same property before the outer call resumes.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners hear the change before the null replacement and chain checks below
                    // run. A handler can therefore see a null or soon-to-be-cleared value,
                    // followed by one or two further events.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    

                    // Each null replacement assigns a new instance through the setter. The nested
                    // call finds a non-null value and does nothing more, so this recursion goes
                    // one level deep.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null) { Branch = new CommonMstData(); }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null) { Location = new CommonMstData(); }
                        // Trace: with Branch.Id at 0, setting Location to an item with Id 5 first
                        // raises "Location". Assigning null then re-enters and raises it again,
                        // and the nested null rule assigns a new CommonMstData, raising it a third
                        // time. Branch is not null here because its own rule replaces null, and
                        // Branch is assigned only through its setter.
                        if (Branch.Id == 0) { if (Location.Id > 0) { Location = null; } }
                        if (Location != null)
                        {
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null) { StorageBin = new CommonMstData(); }
                        // This works like the Location check one level down. Location cannot be
                        // null at this point because its own rule replaces null with a new
                        // instance.
                        if (Location.Id == 0) { if (StorageBin.Id > 0) { StorageBin = null; } }
                        if (StorageBin != null)
                        {
                        }
                    }
                    else if (propertyName == "TransitBin")
                    {
                        if (TransitBin == null) { TransitBin = new CommonMstData(); }
                    }
                    else if (propertyName == "ToBranch")
                    {
                        if (ToBranch == null) { ToBranch = new CommonMstData(); }
                    }
                    else if (propertyName == "ToLocation")
                    {
                        if (ToLocation == null) { ToLocation = new CommonMstData(); }
                        // This is the destination-side version of the Location check. It clears
                        // ToLocation when ToBranch has Id 0.
                        if (ToBranch.Id == 0) { if (ToLocation.Id > 0) { ToLocation = null; } }
                        if (ToLocation != null)
                        {
                        }
                    }
                    else if (propertyName == "ToStorageBin")
                    {
                        if (ToStorageBin == null) { ToStorageBin = new CommonMstData(); }
                        // This is the destination-side version of the StorageBin check, tested
                        // against ToLocation.Id.
                        if (ToLocation.Id == 0) { if (ToStorageBin.Id > 0) { ToStorageBin = null; } }
                        if (ToStorageBin != null)
                        {
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null) { Party = new CommonMstData(); }
                    }
                    else if (propertyName == "BarcodePolicyData")
                    {
                        if (BarcodePolicyData == null) { BarcodePolicyData = new BarcodePolicyMstData(); }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null) { ContraAccount = new CommonMstData(); }
                    }
                    else if (propertyName == "VATAccount")
                    {
                        if (VATAccount == null) { VATAccount = new CommonMstData(); }
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null) { RoundoffAccount = new CommonMstData(); }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null) { PriceList = new CommonMstData(); }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null) { Agent = new CommonMstData(); }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null) { Transporter = new CommonMstData(); }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null) { VoucherType = new CommonMstData(); }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null) { Executive = new CommonMstData(); }
                    }
                    else if (propertyName == "CSTAccount")
                    {
                        if (CSTAccount == null) { CSTAccount = new CommonMstData(); }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null) { TaxClass = new CommonMstData(); }
                        // Recalculation happens only when the view model's body collection exists
                        // and has at least one row. With no rows, only the null replacement
                        // applies.
                        if (TaxClass != null
                            && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0
                            )
                        {
                            // Select is lazy, so ToList is what actually runs CalculationOfAssVal
                            // once per row, in collection order; the resulting list is discarded.
                            // UpdateSummaryData runs only after every row has been recalculated,
                            // so totals are built from the updated rows.
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.CalculationOfAssVal();
                                return x;
                            }).ToList();
                            _viewModel.UpdateSummaryData();
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Same row pass as for TaxClass. Inclusive is a bool, so there is no null
                        // step before it.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.CalculationOfAssVal();
                                return x;
                            }).ToList();
                            _viewModel.UpdateSummaryData();
                        }
                        // This runs outside the row-count check, so the barcode properties data is
                        // recalculated even when the body is empty or null. _barcodePrpertiesData
                        // must therefore be non-null whenever Inclusive is set.
                        _viewModel._barcodePrpertiesData.CalculationOfAssVal();
                    }
                }
            }
        }

        #endregion
    }
}
