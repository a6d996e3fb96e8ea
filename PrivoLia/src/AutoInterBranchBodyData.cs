/*
 * Holds one editable line of an automobile inter-branch voucher and keeps its amounts in step as
 * values are typed in or a vehicle model is picked. Every property setter stores its value and
 * calls FirePropertyChanges, which raises PropertyChanged and then recalculates the fields that
 * depend on that property, so a single assignment can set off a chain of further assignments.
 * Choosing a model loads vehicle details from the database, the model's tax rates and its price
 * from the owning view model's header (date, tax class, price list). The chain ends with AssVal,
 * which computes the tax amounts and Net and asks the view model to refresh its footer totals.
 */
using TalleTor.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System.Xml.Linq;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// Backs one grid row; it has no parameterless constructor, so each line must be created with
    /// the view model that owns the header data and footer totals.
    /// </summary>
    public class AutoInterBranchBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// The calculations in FirePropertyChanges read these backing fields rather than the
        /// properties, so each field already holds the newly assigned value when the recalculation
        /// for it runs.
        /// </summary>
        decimal qty = decimal.Zero;
        decimal qtyInBase = decimal.Zero;
        decimal rate = decimal.Zero;
        decimal net = decimal.Zero;
        decimal gross = decimal.Zero;
        string chassisNo = string.Empty;
        string lineInfo = string.Empty;
        CommonMstData vehicleModel = new CommonMstData();
        string description = string.Empty;
        decimal balance = decimal.Zero;
        CommonMstData color = new CommonMstData();
        CommonMstData size = new CommonMstData();
        CommonMstData unit = new CommonMstData();
        CommonMstData executive = new CommonMstData();
        CommonMstData vehicleType = new CommonMstData();
        PartyMstData make = new PartyMstData();
        public int RNo { get; set; }
        decimal grossMinusDisc = decimal.Zero;
        decimal assVal = decimal.Zero;
        string narration1 = string.Empty;
        decimal unladenWeight = decimal.Zero;
        string bodyType = string.Empty;
        string frontA = string.Empty;
        string rearA = string.Empty;
        string otherAxle = string.Empty;
        string tandemAxle = string.Empty;

        decimal vatRate = decimal.Zero;
        decimal cstRate = decimal.Zero;
        decimal cst = decimal.Zero;
        decimal discRate = decimal.Zero;
        decimal disc = decimal.Zero;
        decimal vat = decimal.Zero;
        PartyMstData contraAccount = new PartyMstData();
        string pendingVNo = string.Empty;
        decimal stRate = decimal.Zero;
        decimal st = decimal.Zero;
        decimal cessRate = decimal.Zero;
        decimal cess = decimal.Zero;
        /// <summary>
        /// Tax type of the rate row last matched by SetModelTaxes; it is a plain field, so changing
        /// it raises no notification and triggers no recalculation.
        /// </summary>
        public int taxTypeId = 0;
        string hSN = string.Empty;
        public ObservableCollection<ChassisData> ChassisDataSource = new ObservableCollection<ChassisData>();
        long pendingId = 0;
        decimal pendingQty = decimal.Zero;
        decimal pendingBalanceQty = decimal.Zero;
        int vdisc = 0;
        int autoStart = 0;
        string keyNo = string.Empty;
        string wheelType = string.Empty;
        string batteryNo = string.Empty;
        string batteryMake = string.Empty;
        /// <summary>
        /// Starts as the moment the line object was constructed, until a date is assigned.
        /// </summary>
        DateTime manufacturingDate = DateTime.Now;
        string engineNo = string.Empty;
        /// <summary>
        /// Ledger account ids that SetModelTaxes fills from the matched tax rate or from the contra
        /// account; they are plain fields and are only overwritten, never cleared, when a later
        /// lookup yields a zero rate.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long CessAccountId = 0;
        /// <summary>
        /// Needed by SetModelTaxes and SetRateAndDiscRateByChangeOfModel for the header date, tax
        /// class and price list, and by the AssVal step to refresh the footer.
        /// </summary>
        AutoInterBranchViewModel _viewModel;
        ListHelper lh;

        /// <summary>
        /// The helper created here serves the model tax and model rate list lookups; the view model
        /// must already carry header data before a vehicle model is set.
        /// </summary>
        public AutoInterBranchBodyData(AutoInterBranchViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
        }

        /// <summary>
        /// Starts with an empty handler, so the null check in FirePropertyChanges passes even when
        /// the grid has not subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public string HSN
        {
            get { return hSN; }
            set
            {
                hSN = value;
                FirePropertyChanges("HSN");
            }
        }

        public decimal CessRate
        {
            get { return cessRate; }
            set
            {
                cessRate = value;
                FirePropertyChanges("CessRate");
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

        public decimal STRate
        {
            get { return stRate; }
            set
            {
                stRate = value;
                FirePropertyChanges("STRate");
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

        public string PendingVNo
        {
            get { return pendingVNo; }
            set
            {
                pendingVNo = value;
                FirePropertyChanges("PendingVNo");
            }
        }

        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanges("PendingId");
            }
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

        public PartyMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }

        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanges("VATRate");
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
        public decimal CSTRate
        {
            get { return cstRate; }
            set
            {
                cstRate = value;
                FirePropertyChanges("CSTRate");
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
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanges("DiscRate");
            }
        }
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanges("Disc");
            }
        }
        public int VDisc
        {
            get { return vdisc; }
            set
            {
                vdisc = value;
                FirePropertyChanges("VDisc");
            }
        }
        
        public int AutoStart
        {
            get { return autoStart; }
            set
            {
                autoStart = value;
                FirePropertyChanges("AutoStart");
            }
        }
        public string KeyNo
        {
            get { return keyNo; }
            set
            {
                keyNo = value;
                FirePropertyChanges("KeyNo");
            }
        }
        public string WheelType
        {
            get { return wheelType; }
            set
            {
                wheelType = value;
                FirePropertyChanges("WheelType");
            }
        }
        public string BatteryNo
        {
            get { return batteryNo; }
            set
            {
                batteryNo = value;
                FirePropertyChanges("BatteryNo");
            }
        }
        public string BatteryMake
        {
            get { return batteryMake; }
            set
            {
                batteryMake = value;
                FirePropertyChanges("BatteryMake");
            }
        }
        public DateTime ManufacturingDate
        {
            get { return manufacturingDate; }
            set
            {
                manufacturingDate = value;
                FirePropertyChanges("ManufacturingDate");
            }
        }

        /// <summary>
        /// Read-only text form of ManufacturingDate with a four-digit year and two-digit month and
        /// day joined by hyphens; it raises no change notice of its own.
        /// </summary>
        public string ManufacturingDateAsyyyyMMdd
        {
            get { return manufacturingDate.ToString("yyyy-MM-dd"); }
        }

        public string EngineNo
        {
            get { return engineNo; }
            set
            {
                engineNo = value;
                FirePropertyChanges("EngineNo");
            }
        }
        public decimal UnladenWeight
        {
            get { return unladenWeight; }
            set
            {
                unladenWeight = value;
                FirePropertyChanges("UnladenWeight");
            }
        }

        public string BodyType
        {
            get { return bodyType; }
            set
            {
                bodyType = value;
                FirePropertyChanges("BodyType");
            }
        }
        public string FrontA
        {
            get { return frontA; }
            set
            {
                frontA = value;
                FirePropertyChanges("FrontA");
            }
        }
        public string RearA
        {
            get { return rearA; }
            set
            {
                rearA = value;
                FirePropertyChanges("RearA");
            }
        }
        public string OtherAxle
        {
            get { return otherAxle; }
            set
            {
                otherAxle = value;
                FirePropertyChanges("OtherAxle");
            }
        }
        public string TandemAxle
        {
            get { return tandemAxle; }
            set
            {
                tandemAxle = value;
                FirePropertyChanges("TandemAxle");
            }
        }
        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanges("Narration1");
            }
        }

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanges("GrossMinusDisc");
            }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanges("AssVal");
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

        public CommonMstData VehicleType
        {
            get { return vehicleType; }
            set
            {
                vehicleType = value;
                FirePropertyChanges("VehicleType");
            }
        }
        public PartyMstData Make
        {
            get { return make; }
            set
            {
                make = value;
                FirePropertyChanges("Make");
            }
        }
        public CommonMstData VehicleModel
        {
            get { return vehicleModel; }
            set
            {
                vehicleModel = value;
                FirePropertyChanges("VehicleModel");
            }
        }
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanges("Description");
            }
        }
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
            }
        }
        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanges("Color");
            }
        }
        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanges("Size");
            }
        }
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanges("Unit");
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

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanges("QtyInBase");
            }
        }

        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanges("Rate");
            }
        }

        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanges("LineInfo");
            }
        }

        public string ChassisNo
        {
            get { return chassisNo; }
            set
            {
                chassisNo = value;
                FirePropertyChanges("ChassisNo");
            }
        }


        /// <summary>
        /// Central change handler: after notifying listeners it picks one branch by property name,
        /// and because the branches assign other properties through their setters, each assignment
        /// re-enters this method for its own branch. Names with no branch (such as Gross, Net or
        /// VAT) only notify. Null or empty names do nothing at all.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told first, so a bound grid sees the new value before any
                    // dependent field is recalculated.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    decimal ass = decimal.Zero;
                    // Picking a model fills the vehicle details, loads the taxes, then sets Rate;
                    // that Rate assignment runs the Qty/Rate chain, which reaches GrossMinusDisc
                    // and calls SetModelTaxes again with the new amount, so the line ends with
                    // taxes and Net for the new model.
                    if (propertyName.Equals("VehicleModel"))
                    {
                        if (VehicleModel == null)
                        {
                            // Replacing a null model goes through the setter, which re-enters this
                            // method; the lookups below then run once in that nested call and once
                            // more here, both with Id from an empty record.
                            VehicleModel = new CommonMstData();
                        }
                        // Vehicle details come from the database by model id; an id of zero or
                        // below leaves the previous details in place.
                        SetVehicleProperties(vehicleModel.Id);
                        SetModelTaxes();
                        SetRateAndDiscRateByChangeOfModel();
                        if (VehicleModel != null)
                        {
                            // HSN is copied from the model's base unit master record on every
                            // model change.
                            MstBaseUnitData model = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(VehicleModel.Id);
                            HSN = model.HSN;
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        // Color, Make, ContraAccount, Executive and VehicleType get an empty
                        // record instead of null, so code reading their Id or BaseData finds an
                        // object; SetModelTaxes, for one, reads contraAccount.BaseData.Id.
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Make"))
                    {
                        if (Make == null)
                        {
                            Make = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("ContraAccount"))
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("Executive"))
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("VehicleType"))
                    {
                        if (VehicleType == null)
                        {
                            VehicleType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Gross must be set first because the next steps read the gross field; for
                        // example Qty 2 and Rate 1000 give Gross 2000, and with DiscRate 5 Disc
                        // becomes 100, GrossMinusDisc 1900 and AssVal 1900.
                        Gross = qty * rate;
                        // Assigning Disc runs the Disc branch, which already sets GrossMinusDisc
                        // from the rounded Disc and recalculates AssVal before the next line runs.
                        Disc = Math.Round((gross * discRate) / 100, 2);
                        // Overwrites the value just set by the Disc branch with an unrounded
                        // figure, so GrossMinusDisc can carry more than two decimals; assigning it
                        // calls SetModelTaxes again.
                        GrossMinusDisc = gross - ((gross * discRate) / 100);
                        ass = GetAssessableValue();
                        AssVal = Math.Round(ass, 2);
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // Disc is derived from the current gross, so changing DiscRate alone
                        // recalculates the discount; a zero rate clears Disc, and either way the
                        // Disc branch then recalculates GrossMinusDisc and AssVal.
                        if (DiscRate != decimal.Zero)
                        {
                            Disc = Math.Round((gross * discRate) / 100, 2);
                        }
                        else
                        {
                            Disc = decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // A discount typed directly is taken as the amount, without changing
                        // DiscRate; for Gross 2000 and Disc 150, GrossMinusDisc is 1850.
                        GrossMinusDisc = gross - disc;
                        ass = GetAssessableValue();
                        AssVal = Math.Round(ass, 2);
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        // Reassigning AssVal, even to the same number, runs the AssVal branch,
                        // which is what turns a changed rate into new tax amounts and a new Net;
                        // SetModelTaxes sets four rates, so this runs up to four times per tax
                        // reload.
                        ass = GetAssessableValue();
                        AssVal = Math.Round(ass, 2);
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        ass = GetAssessableValue();
                        AssVal = Math.Round(ass, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        ass = GetAssessableValue();
                        AssVal = Math.Round(ass, 2);
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        ass = GetAssessableValue();
                        AssVal = Math.Round(ass, 2);
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // Any new discounted amount reloads the model's tax rates, since
                        // GrossMinusDisc and qty are passed to the GST helpers that pick the rate.
                        SetModelTaxes();
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // Taxes use the unrounded gross minus disc rather than the rounded AssVal;
                        // for 1900 at VATRate 9 and STRate 9, VAT and ST are 171 each and Net is
                        // 1900 + 171 + 171 = 2242 when CST and cess are zero.
                        ass = GetAssessableValue();
                        VAT = Math.Round((ass * vatRate) / 100,2);
                        ST = Math.Round((ass * stRate) / 100,2);
                        CST = Math.Round((ass * cstRate) / 100,2);
                        Cess = Math.Round((ass * cessRate) / 100,2);
                        Net = Math.Round(ass + vat + st + cst + cess,2);
                        // The footer is refreshed after each AssVal change, so it sees this line's
                        // new Net and taxes.
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// Gross less the discount amount, with no rounding; rate changes do not alter it.
        /// </summary>
        private decimal GetAssessableValue()
        {
            return (gross - disc);
        }

        /// <summary>
        /// Finds the model's tax entry for the header date and tax class, resolves it to a session
        /// tax rate, and sets VATRate, STRate, CSTRate and CessRate plus the posting account ids.
        /// Any missing step sets all four rates to zero, and every rate assignment cascades into
        /// AssVal, tax amounts and Net.
        /// </summary>
        public void SetModelTaxes()
        {
            TalleTor.Helpers.GSTHelper gh = new TalleTor.Helpers.GSTHelper();
            DateTime headerDate = _viewModel._headerData.Date;
            long taxClassId = _viewModel._headerData.TaxClass.Id;
            // The list is fetched again on each call and stored on the view model, replacing what
            // it held before.
            _viewModel.modelTaxesDataSource = lh.GetVehicleModelTaxesListByVehicleModelId(VehicleModel.Id);
            if (_viewModel.modelTaxesDataSource != null && _viewModel.modelTaxesDataSource.Count > 0)
            {
                // Newest entry effective on or before the header date for the header's tax class
                // comes first; only taxList[0] is used, so with two entries from different dates
                // the later one that is not after the header date wins.
                var taxList = _viewModel.modelTaxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClassId)).ToList();
                // Tax rate details come from the list loaded into LoginUserSession; if that list
                // is empty the rates are zeroed.
                if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
                {
                    var taxRateList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                    if (taxRateList != null && taxRateList.Count > 0)
                    {
                        var srt = taxRateList[0];
                        taxTypeId = srt.TaxTypeId;
                        // For GST the helper returns one component as VATRate and the other
                        // through the out parameter as STRate; CST is zeroed and cess comes from
                        // the rate row.
                        if (gh.IsGSTTaxTypeId(srt))
                        {
                            decimal stk = decimal.Zero;
                            VATRate = gh.SetProductGSTTaxes(srt, GrossMinusDisc, qty, out stk);
                            STRate = stk;
                            CSTRate = decimal.Zero;
                            CessRate = srt.EdCessRate;
                        }
                        else if (gh.IsIGSTTaxType(srt))
                        {
                            // For IGST the single rate goes to CSTRate and the other two are
                            // zeroed.
                            CSTRate = gh.SetProductIGSTTaxes(srt, GrossMinusDisc, qty);
                            VATRate = decimal.Zero;
                            STRate = decimal.Zero;
                            CessRate = srt.EdCessRate;
                        }
                        else
                        {
                            // Other tax types copy the three rates straight from the row and carry
                            // no cess.
                            VATRate = srt.VATRate;
                            STRate = srt.STRate;
                            CSTRate = srt.CSTRate;
                            CessRate = decimal.Zero;
                        }
                        // When the rate row forbids posting to the purchase account, its own
                        // purchase tax accounts are used; otherwise each tax with a positive rate
                        // posts to the contra account and the others keep their earlier ids.
                        if (srt.DoesNotPostToPurchaseAccount)
                        {
                            VATAccountId = srt.VATAccountIdForPurchase;
                            CSTAccountId = srt.CSTAccountIdForPurchase;
                            STAccountId = srt.ServiceTaxAccountIdForPurchase;
                            CessAccountId = srt.EdCessAccountIdForPurchase;
                        }
                        else
                        {
                            if (VATRate > decimal.Zero) VATAccountId = contraAccount.BaseData.Id;
                            if (CSTRate > decimal.Zero) CSTAccountId = contraAccount.BaseData.Id;
                            if (STRate > decimal.Zero) STAccountId = contraAccount.BaseData.Id;
                            if (CessRate > decimal.Zero) CessAccountId = contraAccount.BaseData.Id;
                        }
                    }
                    else
                    {
                        // A tax entry whose rate id is not in the session list also clears
                        // taxTypeId; the two outer fallbacks leave taxTypeId as it was.
                        VATRate = decimal.Zero;
                        CSTRate = decimal.Zero;
                        STRate = decimal.Zero;
                        CessRate = decimal.Zero;
                        taxTypeId = 0;
                    }
                }
                else
                {
                    VATRate = decimal.Zero;
                    CSTRate = decimal.Zero;
                    STRate = decimal.Zero;
                    CessRate = decimal.Zero;
                }

            }
            else
            {
                VATRate = decimal.Zero;
                CSTRate = decimal.Zero;
                STRate = decimal.Zero;
                CessRate = decimal.Zero;
            }
        }

        /// <summary>
        /// Sets only Rate, from the model's price list for the header date, price list and this
        /// line's Unit; DiscRate is not touched here. The Rate assignment runs the Qty/Rate chain,
        /// so Gross, discount, taxes and Net follow.
        /// </summary>
        public void SetRateAndDiscRateByChangeOfModel()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;
            _viewModel.modelRatesDataSource = lh.GetVehicleModelRatesListByVehicleModelId(VehicleModel.Id);
            if (_viewModel.modelRatesDataSource != null && _viewModel.modelRatesDataSource.Count > 0)
            {
                // The newest rate effective on or before the header date for the same price list
                // and unit wins; with no match for this unit, Rate becomes zero even when other
                // units have prices.
                var rates = _viewModel.modelRatesDataSource.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId)).Where(rd => rd.Unit.Id.Equals(Unit.Id));
                var vrd = rates.ToList();
                if (vrd.Count > 0)
                {
                    Rate = vrd[0].Rate;
                }
                else
                {
                    Rate = decimal.Zero;
                }
            }
            else
            {
                Rate = decimal.Zero;
            }
        }

        /// <summary>
        /// Reads the model's master record through a stored procedure call and copies six
        /// attributes into the vehicle detail properties. A non-positive id or an empty response
        /// changes nothing.
        /// </summary>
        public void SetVehicleProperties(long vehicleModelId)
        {
            DataConnHelper dch = new DataConnHelper();
            // Any failure, such as a missing attribute or a SubName that is not a decimal, is
            // swallowed; properties already assigned before the failure keep their new values and
            // the rest keep their old ones.
            try
            {
                if (vehicleModelId > 0)
                {
                    // The request carries the model id as the MstId attribute of one MstData
                    // element inside a Mst root.
                    XElement xele = new XElement("Mst", new XElement("MstData",
                      new XAttribute("MstId", vehicleModelId)));
                    string response = dch.GetResultFromDataBase(SPName.ufn_GetMstUnitDataById.ToString(), xele, TransType.Get_Data.ToString());
                    if (!string.IsNullOrEmpty(response))
                    {
                        XElement XResult = XElement.Parse(response);
                        // Each child element overwrites the same properties, so if the response
                        // holds several records the last one's values remain.
                        foreach (XElement result in XResult.Elements())
                        {
                            // The attribute names differ from the property names; this mapping is
                            // the one the stored procedure's output is read with.
                            UnladenWeight = Convert.ToDecimal(result.Attribute("SubName").Value);
                            BodyType = result.Attribute("LocationOfRTA").Value;
                            FrontA = result.Attribute("VehicleKey").Value;
                            RearA = result.Attribute("Hypothecation").Value;
                            OtherAxle = result.Attribute("CubicCapacity").Value;
                            TandemAxle = result.Attribute("FuelUsed").Value;
                        }
                    }
                }
            }
            catch
            {

            }
        }
    }
}
