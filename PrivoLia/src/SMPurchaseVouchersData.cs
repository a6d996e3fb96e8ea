/*
 * Holds the header fields and the running totals of a purchase voucher for a data-bound view. Each
 * class raises PropertyChanged from its setters through a private FirePropertyChanges method,
 * which then applies follow-up rules for some property names. The header class puts a fresh
 * instance back in place of a null master selection. It also clears a location or bin chosen
 * without a parent. When the tax class or the inclusive flag changes, it asks the
 * SMPurchaseVouchersViewModel passed to its constructor to recompute the body rows, the summary
 * and the barcode data. The summary class recomputes the bill discount from its rate, and the
 * rounded bill value, whenever the net, charges, deductions, discount or rate change.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor;
using System.Linq;
using TalleTor.DataModel;
using System.Data;


namespace PrivoLia
{
    /// <summary>
    /// Header of one purchase voucher: master selections, reference bill details, currency and
    /// dates. Every notifying setter goes through FirePropertyChanges, so setting one property can
    /// set others in turn. No rule runs for the values given by the field initializers at
    /// construction.
    /// </summary>
    public class SMPurchaseVouchersHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both dates start at the moment of construction, time of day included; the string views
        /// further down drop the time.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime dueDate = DateTime.Now;
        /// <summary>
        /// Each master selection starts as an empty instance rather than null. The rules in
        /// FirePropertyChanges put an empty instance back whenever one is set to null, so reads
        /// such as Branch.Id need no null check.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private CommonMstData location = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData transitBin = new CommonMstData();
        private CommonMstData toBranch = new CommonMstData();
        private CommonMstData toLocation = new CommonMstData();
        private CommonMstData toStorageBin = new CommonMstData();
        private CommonMstData party = new CommonMstData();
        private DateTime refBillDate = DateTime.Now;
        private string refBillNo = string.Empty;
        private string lastVNo = string.Empty;
        private string serialNo = string.Empty;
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
        private bool inclusive = false;
        private string remarks = string.Empty;
        private int isTBDisable = 0;
        private string voucherSeriesNo = string.Empty;
        private string partyEmail = string.Empty;
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;
        private decimal exchangeRate = 1;
        private bool againstInvNo = false;
        private string invNo = string.Empty;
        private string mrVNo = string.Empty;
        /// <summary>
        /// These invoice dates are kept as plain strings, unlike Date and RefBillDate, and are
        /// neither parsed nor formatted here.
        /// </summary>
        private string invRefBillDate = string.Empty;
        private string invDate = string.Empty;
        private string invRefBillNo = string.Empty;
        /// <summary>
        /// View model whose body rows, summary and barcode data the TaxClass and Inclusive rules
        /// recalculate. It must be non-null before either of those properties is assigned.
        /// </summary>
        SMPurchaseVouchersViewModel _viewModel;

        /// <summary>
        /// Starts with an empty handler that outside code has no way to remove. The null test in
        /// FirePropertyChanges therefore passes, and the follow-up rules run even when nothing is
        /// bound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Only stores the view model; nothing is computed or notified here.
        /// </summary>
        public SMPurchaseVouchersHeaderData(SMPurchaseVouchersViewModel viewModel)
        {
            _viewModel = viewModel;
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
        /// VoucherSeries, VoucherNo and VoucherSeriesNo have plain setters that raise no
        /// PropertyChanged and run no rule. A bound view sees a new value only when it reads the
        /// property again.
        /// </summary>
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; }
        }

        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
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
            set { voucherSeriesNo = value; }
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
        /// overall tax class per voucher
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            // There is no equality check, so assigning even the same tax class reruns every body
            // row's calculation and the summary.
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

        /// <summary>
        /// whether additional tax class is exclusive or inclusive
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            // Like TaxClass, any assignment, same value or not, triggers the row, summary and
            // barcode recalculation.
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
        /// Setting Date raises only "Date", not the names of these derived strings, so that
        /// notification does not refresh bindings to them. DateAsString and DateAsyyyyMMdd give the
        /// same text. The hyphens are literal characters in the custom format, not the culture's
        /// date separator.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Day first, then month, then year, zero-padded to two, two and four digits.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }

        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanges("Location");
            }
        }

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
        /// The same formats as for Date, taken from RefBillDate; RefBillDateAsString and
        /// RefBillDateAsyyyyMMdd match each other.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public string RefBillDateAsddMMyyyy
        {
            get { return refBillDate.ToString("dd-MM-yyyy"); }
        }

        public string RefBillDateAsMMddyyyy
        {
            get { return refBillDate.ToString("MM-dd-yyyy"); }
        }

        public string RefBillDateAsyyyyMMdd
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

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

        /// <summary>
        /// Raises PropertyChanged for the name first and then applies that name's rule, so
        /// subscribers see the raw value before any correction. A rule that corrects a property
        /// assigns through its setter, which re-enters this method. For example, setting Branch to
        /// null raises "Branch" with null, then assigns a new CommonMstData. That raises "Branch"
        /// again and stops, because the value is no longer null. A name without a rule only raises
        /// the event; a null or empty name does nothing.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Branch, TransitBin, ToBranch, Party, BarcodePolicyData and the account,
                    // price list, agent, transporter, type and executive fields only get the null
                    // replacement.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                            Branch = new CommonMstData();
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                            Location = new CommonMstData();
                        // A Location with an Id is dropped while Branch has Id 0. Location is set
                        // to null, which re-enters this method and gets the null replacement
                        // above. The test runs only when Location is set, so setting Branch later
                        // does not revisit a Location already chosen. Branch is never null here,
                        // because its own rule replaces null.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                            StorageBin = new CommonMstData();
                        // The same parent rule one level down: a StorageBin with an Id is cleared
                        // while Location.Id is 0. Location cannot be null here, since its own rule
                        // replaces null.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }
                    }
                    else if (propertyName == "TransitBin")
                    {
                        if (TransitBin == null)
                            TransitBin = new CommonMstData();
                    }
                    else if (propertyName == "ToBranch")
                    {
                        if (ToBranch == null)
                            ToBranch = new CommonMstData();
                    }
                    else if (propertyName == "ToLocation")
                    {
                        if (ToLocation == null)
                            ToLocation = new CommonMstData();
                        // Mirrors the Location rule for the destination side, checked against
                        // ToBranch.
                        if (ToBranch.Id == 0)
                        {
                            if (ToLocation.Id > 0)
                            {
                                ToLocation = null;
                            }
                        }
                    }
                    else if (propertyName == "ToStorageBin")
                    {
                        if (ToStorageBin == null)
                            ToStorageBin = new CommonMstData();
                        // Mirrors the StorageBin rule for the destination side, checked against
                        // ToLocation.
                        if (ToLocation.Id == 0)
                        {
                            if (ToStorageBin.Id > 0)
                            {
                                ToStorageBin = null;
                            }
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                            Party = new CommonMstData();
                    }
                    else if (propertyName == "BarcodePolicyData")
                    {
                        if (BarcodePolicyData == null)
                            BarcodePolicyData = new BarcodePolicyMstData();
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                            ContraAccount = new CommonMstData();
                    }
                    else if (propertyName == "VATAccount")
                    {
                        if (VATAccount == null)
                            VATAccount = new CommonMstData();
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                            RoundoffAccount = new CommonMstData();
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                            PriceList = new CommonMstData();
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                            Agent = new CommonMstData();
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                            Transporter = new CommonMstData();
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                            VoucherType = new CommonMstData();
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                            Executive = new CommonMstData();
                    }
                    else if (propertyName == "CSTAccount")
                    {
                        if (CSTAccount == null)
                            CSTAccount = new CommonMstData();
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                            TaxClass = new CommonMstData();
                        if (TaxClass != null)
                        {
                            // With no row list yet, or an empty one, nothing is recalculated for
                            // the tax class change.
                            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                            {
                                // Select is lazy; the ToList call is what enumerates the rows and
                                // makes CalculationOfAssVal run on each. The list it builds is
                                // then discarded.
                                _viewModel._bodyDataSource.Select(x => { x.CalculationOfAssVal(); return x; }).ToList();
                                // Called after every row has been recalculated, so the summary
                                // totals are built from the updated rows.
                                _viewModel.UpdateSummaryData();
                            }
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // The same row and summary recalculation as for TaxClass.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            _viewModel._bodyDataSource.Select(x => { x.CalculationOfAssVal(); return x; }).ToList();
                            _viewModel.UpdateSummaryData();
                        }
                        // Sits outside the row-count check, so the barcode data is recalculated
                        // even when the body has no rows.
                        _viewModel._barcodePrpertiesData.CalculationOfAssVal();
                    }
                }
            }
        }

    }

    /// <summary>
    /// Totals of a purchase voucher, with BillDisc, BillValue and Roundoff kept current by
    /// FirePropertyChanges. Unlike the header, its event has no initial handler. Until something
    /// subscribes, the setters store values but recompute none of the derived amounts.
    /// </summary>
    public class SMPurchaseVouchersSummaryData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        #region Properties

        /// <summary>
        /// Backing fields, all starting at zero. RoundoffCalculationUsingRoundoffType reads net,
        /// charges, deductions and billDisc from these fields directly; they hold the same values
        /// the properties return.
        /// </summary>
        decimal qty = 0, freeQty = 0, cpValue = 0, cashDisc = 0, taxValue = 0, skuQOH = 0, pluQty = 0;
        decimal vat = 0, cst = 0, net = 0, roundoff = 0, billValue = 0;
        decimal charges = 0;
        decimal deductions = 0;
        /// <summary>
        /// Starts as a new MstType. Its Name picks the rounding branch, and any name matching none
        /// of the four tested falls back to nearest-rupee rounding.
        /// </summary>
        MstType roundoffType = new MstType();
        decimal disc1 = 0, disc2 = 0, fixedDisc = 0, totalDisc = 0;
        /// <summary>
        /// No rule here ties TotalRows to RowCount; each holds whatever its caller sets.
        /// </summary>
        int totalRows = 0;
        int rowCount = 0;
        decimal billDiscRate = 0, billDisc = 0, st = 0, totalCharges = 0, cess = 0;
        decimal pendingQty = 0, pendingBalanceQty = 0;
        SMPurchaseVouchersViewModel _viewModel;

        public SMPurchaseVouchersSummaryData(SMPurchaseVouchersViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanges("PendingQty");
            }
        }

        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanges("PendingBalanceQty");
            }
        }

        public decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanges("Cess");
            }
        }

        public decimal TotalCharges
        {
            get { return totalCharges; }
            set
            {
                totalCharges = value;
                FirePropertyChanges("TotalCharges");
            }
        }

        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                FirePropertyChanges("RowCount");
            }
        }

        public int TotalRows
        {
            get { return totalRows; }
            set
            {
                totalRows = value;
                FirePropertyChanges("TotalRows");
            }
        }

        public decimal Disc1
        {
            get { return disc1; }
            set
            {
                disc1 = value;
                FirePropertyChanges("Disc1");
            }
        }

        public decimal Disc2
        {
            get { return disc2; }
            set
            {
                disc2 = value;
                FirePropertyChanges("Disc2");
            }
        }

        public decimal FixedDisc
        {
            get { return fixedDisc; }
            set
            {
                fixedDisc = value;
                FirePropertyChanges("FixedDisc");
            }
        }

        public decimal TotalDisc
        {
            get { return totalDisc; }
            set
            {
                totalDisc = value;
                FirePropertyChanges("TotalDisc");
            }
        }

        /// <summary>
        /// Changing the rounding type raises only its own name, which has no rule. BillValue and
        /// Roundoff keep the old rounding until Net, Charges, Deductions, BillDisc or BillDiscRate
        /// is set again.
        /// </summary>
        public MstType RoundoffType
        {
            get { return roundoffType; }
            set
            {
                roundoffType = value;
                FirePropertyChanges("RoundoffType");
            }
        }

        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanges("Deductions");
            }
        }

        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanges("Charges");
            }
        }

        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanges("VAT");
            }
        }

        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanges("CST");
            }
        }

        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanges("Net");
            }
        }

        public decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FirePropertyChanges("Roundoff");
            }
        }

        /// <summary>
        /// BillValue and Roundoff are written by the rounding method. Their names have no rule, so
        /// setting them does not loop back into a recalculation.
        /// </summary>
        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanges("BillValue");
            }
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        public decimal FreeQty
        {
            get { return freeQty; }
            set
            {
                freeQty = value;
                FirePropertyChanges("FreeQty");
            }
        }

        public decimal CPValue
        {
            get { return cpValue; }
            set
            {
                cpValue = value;
                FirePropertyChanges("CPValue");
            }
        }

        public decimal CashDisc
        {
            get { return cashDisc; }
            set
            {
                cashDisc = value;
                FirePropertyChanges("CashDisc");
            }
        }

        public decimal TaxValue
        {
            get { return taxValue; }
            set
            {
                taxValue = value;
                FirePropertyChanges("TaxValue");
            }
        }

        public decimal SKUQOH
        {
            get { return skuQOH; }
            set
            {
                skuQOH = value;
                FirePropertyChanges("SKUQOH");
            }
        }

        public decimal PLUQty
        {
            get { return pluQty; }
            set
            {
                pluQty = value;
                FirePropertyChanges("PLUQty");
            }
        }

        /// <summary>
        /// A percentage of Net; setting it overwrites BillDisc with the derived amount.
        /// </summary>
        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set
            {
                billDiscRate = value;
                FirePropertyChanges("BillDiscRate");
            }
        }

        /// <summary>
        /// Can be set directly or derived from BillDiscRate. Setting Net later does not recompute
        /// it from the rate, so the two can drift apart.
        /// </summary>
        public decimal BillDisc
        {
            get { return billDisc; }
            set
            {
                billDisc = value;
                FirePropertyChanges("BillDisc");
            }
        }

        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanges("ST");
            }
        }
        #endregion

        #region Events and Methods
        /// <summary>
        /// Raises the event, then recomputes the bill value for Net, Charges, Deductions,
        /// BillDiscRate and BillDisc; any other name only raises the event. The whole body is
        /// skipped while PropertyChanged is null.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Net")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "Charges" || propertyName == "Deductions")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("BillDiscRate"))
                    {
                        // Example: net 1000 and rate 5 give BillDisc 50. Assigning through the
                        // property raises "BillDisc", whose own branch already recomputes the bill
                        // value, so the next line repeats that calculation with the same inputs.
                        BillDisc = (net * billDiscRate) / 100;
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("BillDisc"))
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds the unrounded bill from net, charges and deductions, rounds it to a whole unit
        /// according to RoundoffType.Name, and stores the difference in Roundoff. In every branch
        /// BillValue equals the unrounded bill plus Roundoff.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            decimal _billValue = 0;
            // When this global purchase option is on, billDisc is left out of the bill; otherwise
            // it is subtracted. Example: net 1234.56, charges 10, deductions 4.20 and bill
            // discount 0 give 1240.36 either way.
            if (TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
            {
                _billValue = (net + charges - deductions);
            }
            else
            {
                _billValue = (net + charges - deductions - billDisc);
            }
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Halves round away from zero: 1240.36 gives 1240 with Roundoff -0.36, and 1240.50
                // gives 1241 with Roundoff 0.50.
                BillValue = decimal.Round(_billValue, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - _billValue;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Rounds up unless the value is already whole: 1240.36 gives 1241 with Roundoff
                // 0.64, and a negative bill of -3.40 gives -3.
                BillValue = Math.Ceiling(_billValue);
                Roundoff = BillValue - _billValue;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Rounds down: 1240.36 gives 1240 with Roundoff -0.36, and -3.40 gives -4.
                BillValue = Math.Floor(_billValue);
                Roundoff = BillValue - _billValue;
            }
            else if (RoundoffType.Name == "None")
            {
                // The bill keeps its decimals, and Roundoff is zero.
                BillValue = _billValue;
                Roundoff = 0;
            }
            else
            {
                // Any other name, including a null Name, gets the same rounding as "Nearest
                // Rupee".
                BillValue = decimal.Round(_billValue, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - _billValue;
            }
        }
    }
}
