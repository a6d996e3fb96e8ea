/*
 * Holds one row of an ad hoc sales report and keeps its amounts consistent as fields are edited.
 * Most numeric setters raise PropertyChanged through FirePropertyChanged, which then recalculates
 * the dependent amounts. Setting Rate recomputes gross, discounts, assessable value, taxes, net
 * and the tax-inclusive figures. Because each recalculated value is assigned through its own
 * property, one edit cascades through several handlers before control returns. Quantities,
 * exchange rate and tax rates must already be in place when Rate is set, since those setters only
 * notify and do not recalculate. While IsReturn is true, setters only notify and nothing is
 * recalculated.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using BrivaVio;
using TalleTor.Helpers;


namespace PrivoLia
{
    public class AdhocSalesReportData:INotifyPropertyChanged
    {
        #region Declaration
        string date = string.Empty, vS = string.Empty, vN = string.Empty,
            formula1 = string.Empty, formula2 = string.Empty, formula3 = string.Empty, formula4 = string.Empty, formula5 = string.Empty, month = string.Empty;
        DateTime fromDate = DateTime.Now, toDate = DateTime.Now;
        string remarks = string.Empty, dueDate = string.Empty, taxClass = string.Empty,
            voucherType = string.Empty;
        string refBillDate = string.Empty, voucherNo = string.Empty;
        decimal qtyInBase = 0;
        /// <summary>
        /// Fields ending in InCC hold the matching amount multiplied by ExchangeRate, which
        /// defaults to 0. Every InCC value therefore stays 0 until ExchangeRate is set and a later
        /// recalculation runs, because setting ExchangeRate alone triggers no recalculation.
        /// </summary>
        decimal card = 0, refund = 0, creditVoucher = 0, redimValue = 0,gmdInCC=0, totalWeight = 0, mrpMinusRate = 0, mrpAmountMinusGross = 0, unitWeight = 0, assValPerQty = 0,
            exQty = 0, exQtyInBase = 0, exGross = 0, exDisc = 0, exGmd = 0, exAssVal = 0, exVat = 0, exCst = 0, exNet = 0, billDisc = 0,
            exFinalNet = 0, exBillDisc = 0, finalNet = 0, manualDiscRate = 0, stInCC = 0;
        int menuItemId = 0;
        long id = 0, parentId = 0;
        decimal mrp = 0, rate = 0, diff = 0, mRPAmt = 0, diffAmt = 0;
        decimal gross = 0, discRate = 0, disc = 0, vatRate = 0, exchangeRate = 0, total = 0, grossInCC = 0, discInCC = 0,
             cstInCC = 0, qty = 0, cstRate = 0, cst = 0, vat = 0, net = 0,
             assVal = 0, assValInCC = 0, vatInCC = 0, netInCC = 0, grossMinusDisc = 0, roundoff = 0, billValue = 0, cash = 0;
        string refBillNo = string.Empty;

        string product = string.Empty, groupName = string.Empty;
        string productBrand = string.Empty, productCategory = string.Empty, executive = string.Empty, lineInfo = string.Empty, branchZone = string.Empty,
            location = string.Empty, contraAccount = string.Empty, unit = string.Empty, division = string.Empty, isBold = string.Empty, time = string.Empty, branch = string.Empty,
            account = string.Empty, partyGST = string.Empty, userName = string.Empty;

        /// <summary>
        /// Starts as a fresh CommonMstData, so Party is non-null until a caller assigns something
        /// else.
        /// </summary>
        CommonMstData party = new CommonMstData();

        DateTime ddate = DateTime.Now;
        decimal cF = 0;
        string priceList = string.Empty;
        string narration1 = string.Empty;
        string lRNo = string.Empty, lRDate = string.Empty;
        bool isReturn = false;

        bool inclusive = false;
        decimal addlDiscRate = 0, addlDisc = 0, addlDiscBase = 0,
            stRate = 0, edCessRate = 0, shEdCessRate = 0,
            inclGross = 0, inclRate = 0, totalDisc = 0, inclTotalDisc = 0, inclDisc = 0, inclAddlDiscBase = 0, inclAddlDisc = 0,
            mrpAmount = 0, rateMinusDiscPerQty = 0, st = 0, edCess = 0, shEdCess = 0, totalST = 0;
        bool onMRP = false;

        #endregion
        /// <summary>
        /// Initialised with an empty delegate, so the null check in FirePropertyChanged passes even
        /// when nothing has subscribed. Every notifying setter therefore also runs the
        /// recalculation.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        
        #region Properties

        /// <summary>
        /// Setters that do not call FirePropertyChanged, such as this one and most of the text
        /// fields below, only store the value and neither notify nor recalculate.
        /// </summary>
        public string PartyGST { get { return partyGST; } set { partyGST = value; } }
        public decimal STInCC { get { return stInCC; } set { stInCC = value; } }
        public string UserName { get { return userName; } set { userName = value; } }
        /// <summary>
        /// Each assignment applies the percentage to the current Rate, so repeated sets compound
        /// rather than replace. For example, Rate 200 with 10 gives 180, and setting 10 again gives
        /// 162.
        /// </summary>
        public decimal ManualDiscRate { get { return manualDiscRate; } set { manualDiscRate = value; FirePropertyChanged("ManualDiscRate"); } }
        public string Narration1 { get { return narration1; } set { narration1 = value; } }
        public string IsBold { get { return isBold; } set { isBold = value; FirePropertyChanged("IsBold"); } }
        /// <summary>
        /// None of the notifying setters compares the old and new value, so assigning an unchanged
        /// value still fires its handler. Several handlers rely on this to force a recalculation.
        /// </summary>
        public long ID { get { return id; } set { id = value; FirePropertyChanged("ID"); } }
        public long ParentID { get { return parentId; } set { parentId = value; FirePropertyChanged("ParentID"); } }
        public decimal AssVal { get { return assVal; } set { assVal = value; FirePropertyChanged("AssVal"); } }
        public decimal AssValInCC { get { return assValInCC; } set { assValInCC = value; FirePropertyChanged("AssValInCC"); } }
        public string Time { get { return time; } set { time = value; } }
        public string Month { get { return month; } set { month = value; } }
       
        public int MenuItemId { get { return menuItemId; } set { menuItemId = value; FirePropertyChanged("MenuItemId"); } }
        
        public string VS { get { return vS; } set { vS = value; FirePropertyChanged("VS"); } }
        public string VN { get { return vN; } set { vN = value; FirePropertyChanged("VN"); } }
        
        public string Formula1 { get { return formula1; } set { formula1 = value; FirePropertyChanged("Formula1"); } }
        public string Formula2 { get { return formula2; } set { formula2 = value; FirePropertyChanged("Formula2"); } }
        public string Formula3 { get { return formula3; } set { formula3 = value; FirePropertyChanged("Formula3"); } }
        public string Formula4 { get { return formula4; } set { formula4 = value; FirePropertyChanged("Formula4"); } }
        public string Formula5 { get { return formula5; } set { formula5 = value; FirePropertyChanged("Formula5"); } } 
        
        public decimal CSTInCC { get { return cstInCC; } set { cstInCC = value; FirePropertyChanged("CSTInCC"); } }
        public decimal ExchangeRate { get { return exchangeRate; } set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); } }
        public decimal GrossInCC { get { return grossInCC; } set { grossInCC = value; FirePropertyChanged("GrossInCC"); } }
        public decimal DiscInCC { get { return discInCC; } set { discInCC = value; FirePropertyChanged("DiscInCC"); } }
        public decimal VATInCC { get { return vatInCC; } set { vatInCC = value; FirePropertyChanged("VATInCC"); } }
        public decimal NetInCC { get { return netInCC; } set { netInCC = value; FirePropertyChanged("NetInCC"); } }

        public decimal Total { get { return total; } set { total = value; FirePropertyChanged("Total"); } }
        public string PriceList { get { return priceList; } set { priceList = value; } }
        public decimal CF { get { return cF; } set { cF = value; } }
        public DateTime DDate { get { return ddate; } set { ddate = value; } }
        /// <summary>
        /// Read-only text form of DDate in year-month-day order, with no time part.
        /// </summary>
        public string DDateAsyyyyMMdd
        {
            get { return ddate.ToString("yyyy-MM-dd"); }
        }
        public CommonMstData Party { get { return party; } set { party = value; } }
        public string Division { get { return division; } set { division = value; } }
        public string Unit { get { return unit; } set { unit = value; } }
        public string ContraAccount { get { return contraAccount; } set { contraAccount = value; } }
        public string Location { get { return location; } set { location = value; } }
        public string BranchZone { get { return branchZone; } set { branchZone = value; } }
        public string LineInfo { get { return lineInfo; } set { lineInfo = value; } }
        public string Executive { get { return executive; } set { executive = value; } }
        public string ProductCategory { get { return productCategory; } set { productCategory = value; } }
        public string ProductBrand { get { return productBrand; } set { productBrand = value; } }
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// ToDate and FromDate notify, but no handler branch reacts to them.
        /// </summary>
        public DateTime ToDate { get { return toDate; } set { toDate = value; FirePropertyChanged("ToDate"); } }
        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FirePropertyChanged("FromDate"); } }
        public int RNo { get; set; }
        /// <summary>
        /// Used by GetGross only when the base-quantity option is on, and by TotalWeight. Changing
        /// it recalculates nothing until Rate is set again.
        /// </summary>
        public decimal QtyInBase { get { return qtyInBase; } set { qtyInBase = value; FirePropertyChanged("QtyInBase"); } }
        public string Product { get { return product; } set { product = value; } }
        public string GroupName { get { return groupName; } set { groupName = value; } }

        public decimal MRP { get { return mrp; } set { mrp = value; FirePropertyChanged("MRP"); } }
        public decimal Rate { get { return rate; } set { rate = value; FirePropertyChanged("Rate"); } }
        public decimal Diff { get { return diff; } set { diff = value; FirePropertyChanged("Diff"); } }
        public decimal MRPAmt { get { return mRPAmt; } set { mRPAmt = value; FirePropertyChanged("MRPAmt"); } }
        public decimal DiffAmt { get { return diffAmt; } set { diffAmt = value; FirePropertyChanged("DiffAmt"); } }
        public decimal CST { get { return cst; } set { cst = value; FirePropertyChanged("CST"); } }
        public decimal CSTRate { get { return cstRate; } set { cstRate = value; FirePropertyChanged("CSTRate"); } }
        public string RefBillDate { get { return refBillDate; } set { refBillDate = value; } }
        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; } }
        public string VoucherType { get { return voucherType; } set { voucherType = value; } }
        public string TaxClass { get { return taxClass; } set { taxClass = value; } }
        public string DueDate { get { return dueDate; } set { dueDate = value; } }
        public decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }
        public decimal VAT { get { return vat; } set { vat = value; FirePropertyChanged("VAT"); } }
        public decimal VATRate { get { return vatRate; } set { vatRate = value; FirePropertyChanged("VATRate"); } }
        public decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }
        public decimal DiscRate { get { return discRate; } set { discRate = value; FirePropertyChanged("DiscRate"); } }
        /// <summary>
        /// No handler reacts to Gross itself. It changes only as a result of the Rate handler.
        /// </summary>
        public decimal Gross { get { return gross; } set { gross = value; FirePropertyChanged("Gross"); } }
        /// <summary>
        /// No handler reacts to Qty, so Gross and MRPAmount reflect a new quantity only after Rate
        /// (or MRP, for MRPAmount) is set again.
        /// </summary>
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        public string Remarks { get { return remarks; } set { remarks = value; } }
        public string Account { get { return account; } set { account = value; } }
        public string Branch { get { return branch; } set { branch = value; } }
        public string VoucherNo { get { return voucherNo; } set { voucherNo = value; } }
        public string Date { get { return date; } set { date = value; } }

        public decimal GrossMinusDisc { get { return grossMinusDisc; } set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); } }
        public string LRNo { get { return lRNo; } set { lRNo = value; } }
        public string LRDate { get { return lRDate; } set { lRDate = value; } }
        public decimal Roundoff { get { return roundoff; } set { roundoff = value; FirePropertyChanged("Roundoff"); } }
        
        public decimal BillValue { get { return billValue; } set { billValue = value; FirePropertyChanged("BillValue"); } }
        public decimal Cash { get { return cash; } set { cash = value; FirePropertyChanged("Cash"); } }
        public decimal Card { get { return card; } set { card = value; FirePropertyChanged("Card"); } }
        public decimal Refund { get { return refund; } set { refund = value; FirePropertyChanged("Refund"); } }
        public decimal CreditVoucher { get { return creditVoucher; } set { creditVoucher = value; FirePropertyChanged("CreditVoucher"); } }
        public decimal RedimValue { get { return redimValue; } set { redimValue = value; FirePropertyChanged("RedimValue"); } }
        public decimal ExQty { get { return exQty; } set { exQty = value; FirePropertyChanged("ExQty"); } }
        public decimal ExQtyInBase { get { return exQtyInBase; } set { exQtyInBase = value; FirePropertyChanged("ExQtyInBase"); } }
        public decimal ExGross { get { return exGross; } set { exGross = value; FirePropertyChanged("ExGross"); } }
        public decimal ExDisc { get { return exDisc; } set { exDisc = value; FirePropertyChanged("ExDisc"); } }
        public decimal ExGMD { get { return exGmd; } set { exGmd = value; FirePropertyChanged("ExGMD"); } }
        public decimal ExAssVal { get { return exAssVal; } set { exAssVal = value; FirePropertyChanged("ExAssVal"); } }
        public decimal ExVAT { get { return exVat; } set { exVat = value; FirePropertyChanged("ExVAT"); } }
        public decimal ExCST { get { return exCst; } set { exCst = value; FirePropertyChanged("ExCST"); } }
        public decimal ExNet { get { return exNet; } set { exNet = value; FirePropertyChanged("ExNet"); } }
        public decimal BillDisc { get { return billDisc; } set { billDisc = value; FirePropertyChanged("BillDisc"); } }
        public decimal FinalNet { get { return finalNet; } set { finalNet = value; FirePropertyChanged("FinalNet"); } }
        public decimal ExBillDisc { get { return exBillDisc; } set { exBillDisc = value; FirePropertyChanged("ExBillDisc"); } }
        public decimal ExFinalNet { get { return exFinalNet; } set { exFinalNet = value; FirePropertyChanged("ExFinalNet"); } }
        /// <summary>
        /// While true, FirePropertyChanged only raises the event and skips the whole recalculation
        /// chain. Values can then be loaded as they stand.
        /// </summary>
        public bool IsReturn { get { return isReturn; } set { isReturn = value; FirePropertyChanged("IsReturn"); } }


        public decimal GMDInCC { get { return gmdInCC; } set { gmdInCC = value; FirePropertyChanged("GMDInCC"); } }
        
        public decimal AddlDiscRate { get { return addlDiscRate; } set { addlDiscRate = value; FirePropertyChanged("AddlDiscRate"); } }
        public decimal AddlDisc { get { return addlDisc; } set { addlDisc = value; FirePropertyChanged("AddlDisc"); } }
        public decimal AddlDiscBase { get { return addlDiscBase; } set { addlDiscBase = value; FirePropertyChanged("AddlDiscBase"); } }

        /// <summary>
        /// No handler reacts to Inclusive or OnMRP. They take effect at the next recalculation
        /// started by a rate, discount or price change.
        /// </summary>
        public bool Inclusive { get { return inclusive; } set { inclusive = value;FirePropertyChanged("Inclusive"); } }
        public decimal STRate { get { return stRate; } set { stRate = value; FirePropertyChanged("STRate"); } }
        public decimal EdCessRate { get { return edCessRate; } set { edCessRate = value; FirePropertyChanged("EdCessRate"); } }
        public decimal SHEdCessRate { get { return shEdCessRate; } set { shEdCessRate = value; FirePropertyChanged("SHEdCessRate"); } }
        
        public decimal InclGross { get { return inclGross; } set { inclGross = value; FirePropertyChanged("InclGross"); } }
        public decimal InclRate { get { return inclRate; } set { inclRate = value; FirePropertyChanged("InclRate"); } }
        public decimal TotalDisc { get { return totalDisc; } set { totalDisc = value; FirePropertyChanged("TotalDisc"); } }
        public decimal InclTotalDisc { get { return inclTotalDisc; } set { inclTotalDisc = value; FirePropertyChanged("InclTotalDisc"); } }
        public decimal InclDisc { get { return inclDisc; } set { inclDisc = value; FirePropertyChanged("InclDisc"); } }
        public decimal InclAddlDiscBase { get { return inclAddlDiscBase; } set { inclAddlDiscBase = value; FirePropertyChanged("InclAddlDiscBase"); } }
        public decimal InclAddlDisc { get { return inclAddlDisc; } set { inclAddlDisc = value; FirePropertyChanged("InclAddlDisc"); } }

        public decimal MRPAmount { get { return mrpAmount; } set { mrpAmount = value; FirePropertyChanged("MRPAmount"); } }
        public bool OnMRP { get { return onMRP; } set { onMRP = value; FirePropertyChanged("OnMRP"); } }
        public decimal RateMinusDiscPerQty { get { return rateMinusDiscPerQty; } set { rateMinusDiscPerQty = value; FirePropertyChanged("RateMinusDiscPerQty"); } }

        public decimal TotalWeight { get { return totalWeight; } set { totalWeight = value; FirePropertyChanged("TotalWeight"); } }
        public decimal MRPAmountMinusGross { get { return mrpAmountMinusGross; } set { mrpAmountMinusGross = value; FirePropertyChanged("MRPAmountMinusGross"); } }
        public decimal MRPMinusRate { get { return mrpMinusRate; } set { mrpMinusRate = value; FirePropertyChanged("MRPMinusRate"); } }

        public decimal UnitWeight { get { return unitWeight; } set { unitWeight = value; FirePropertyChanged("UnitWeight"); } }
        public decimal AssValPerQty { get { return assValPerQty; } set { assValPerQty = value; FirePropertyChanged("AssValPerQty"); } }

        public decimal ST { get { return st; } set { st = value; FirePropertyChanged("ST"); } }
        public decimal EdCess { get { return edCess; } set { edCess = value; FirePropertyChanged("EdCess"); } }
        public decimal SHEdCess { get { return shEdCess; } set { shEdCess = value; FirePropertyChanged("SHEdCess"); } }
        public decimal TotalST { get { return totalST; } set { totalST = value; FirePropertyChanged("TotalST"); } }

        #endregion

        /// <summary>
        /// Raises PropertyChanged for every non-empty name, then picks one branch by property name
        /// to recompute dependent values. Those assignments go through the public setters, so they
        /// re-enter this method. For example, setting Rate sets Disc, which runs the Disc branch
        /// and then sets AssVal, which runs the AssVal branch, before the Rate branch continues.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event fires before the dependent values are recalculated, so a listener
                    // sees the new value while the derived amounts are still the old ones.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (!IsReturn)
                    {
                        if (propertyName == "Party") { if (Party == null) { Party = new CommonMstData(); } }

                        #region ManualDiscRate
                        else if (propertyName == "ManualDiscRate")
                        {
                            if (ManualDiscRate > 0)
                            {
                                // Lowers Rate by the percentage. For example, Rate 250 with
                                // ManualDiscRate 4 gives 250 − 10 = 240. Assigning it through the
                                // property then runs the full Rate recalculation.
                                decimal rateTemp = Rate - (Rate * ManualDiscRate / 100);
                                this.Rate = rateTemp;
                            }
                        }
                        #endregion ManualDiscRate

                        #region Rate
                        else if (propertyName == "Rate")
                        {
                            // Uses qty, not QtyInBase, whatever the base-quantity option says.
                            MRPAmount = this.qty * this.mrp;
                            this.Gross = GetGross();
                            GrossInCC = gross * ExchangeRate;
                            // Sets Disc directly from DiscRate, bypassing SetDisc, so the admin
                            // and per-user limits are not applied on this path. The assignment
                            // runs the Disc branch, which sets AddlDiscBase to gross − disc before
                            // the next line reads it.
                            Disc = gross * discRate / 100;
                            DiscInCC = disc * ExchangeRate;
                            
                            RateMinusDiscPerQty = rate;

                            // Assigning AddlDisc runs the AddlDisc branch, which recomputes
                            // TotalDisc, AssVal and the inclusive fields before this branch does
                            // so again.
                            AddlDisc = addlDiscBase * addlDiscRate / 100;
                            TotalDisc = disc + addlDisc + billDisc;
                            GrossMinusDisc = gross - totalDisc;
                            GMDInCC = Convert.ToDecimal(grossMinusDisc) * ExchangeRate;

                            decimal ass_Val = GetAssessableValue();


                            // Stores AssVal rounded to two places. Its setter runs the AssVal
                            // branch, which works from the unrounded value returned by
                            // GetAssessableValue. For example, 84.7457 is stored as 84.75, while
                            // VAT at 18 is taken from 84.7457 and rounds to 15.25.
                            this.AssVal = Math.Round(ass_Val, 2);
                            AssValInCC = Convert.ToDecimal(assVal) * ExchangeRate;

                            // Weight follows the base quantity, not Qty.
                            TotalWeight = QtyInBase * unitWeight;


                            SetInclFields();
                            MRPMinusRate = mrp - rate;
                            // Reads the Gross just computed in this branch. For example, MRPAmount
                            // 500 and Gross 450 give 50.
                            MRPAmountMinusGross = MRPAmount - Gross;
                        }
                        #endregion Rate

                        #region MRP
                        else if (propertyName.Equals("MRP"))
                        {
                            // Gross is not recomputed here, so these differences use the Gross
                            // left by the last Rate change.
                            MRPMinusRate = mrp - rate;
                            MRPAmount = this.qty * this.mrp;
                            MRPAmountMinusGross = MRPAmount - Gross;

                            // AssVal does not depend on MRP, but re-assigning it forces the AssVal
                            // branch to run. That branch recomputes VAT and CST from the new
                            // MRPAmount when OnMRP is set.
                            decimal ass_Val = GetAssessableValue();
                            this.AssVal = Math.Round(ass_Val, 2);
                            AssValInCC = Convert.ToDecimal(assVal) * ExchangeRate;
                        }
                        #endregion MRP

                        #region MRPAmount
                        else if (propertyName.Equals("MRPAmount"))
                        {
                        }
                        #endregion MRPAmount

                        #region DiscRate

                        else if (propertyName.Equals("DiscRate")) { SetDisc(); }

                        #endregion DiscRate

                        #region Disc

                        else if (propertyName.Equals("Disc"))
                        {
                            // Keeps the base for the additional discount equal to gross after the
                            // line discount. No handler reacts to AddlDiscBase, so AddlDisc keeps
                            // its old amount until AddlDiscRate or Rate is set.
                            AddlDiscBase = gross - disc;
                            DiscInCC = disc * ExchangeRate;
                            
                            TotalDisc = disc + addlDisc + billDisc;
                            GrossMinusDisc = gross - totalDisc;
                            GMDInCC = Convert.ToDecimal(grossMinusDisc) * ExchangeRate;
                            
                            

                            decimal ass_Val = GetAssessableValue();
                            this.AssVal = Math.Round(ass_Val, 2);
                            AssValInCC = Convert.ToDecimal(assVal) * ExchangeRate;
                            SetInclFields();
                            // A discount larger than Gross is reset to zero, and that assignment
                            // re-enters this branch to recompute every total without it. For
                            // example, Gross 100 with Disc 150 ends with Disc 0 and GrossMinusDisc
                            // 100 − AddlDisc − BillDisc. A discount equal to Gross is kept.
                            if (Disc != 0 && Disc > Gross) Disc = 0;
                        }

                        #endregion Disc

                        #region AddlDiscRate

                        else if (propertyName.Equals("AddlDiscRate")) { SetAddlDisc(); }

                        #endregion AddlDiscRate

                        #region AddlDisc
                        else if (propertyName.Equals("AddlDisc"))
                        {
                            // Recomputes the same chain as the Disc branch, except that
                            // AddlDiscBase is left unchanged.
                            TotalDisc = disc + addlDisc + billDisc;
                            GrossMinusDisc = gross - totalDisc;
                            GMDInCC = Convert.ToDecimal(grossMinusDisc) * ExchangeRate;
                            

                            decimal ass_Val = GetAssessableValue();
                            this.AssVal = Math.Round(ass_Val, 2);
                            AssValInCC = Convert.ToDecimal(assVal) * ExchangeRate;
                            SetInclFields();
                        }
                        #endregion AddlDisc
                        else if (propertyName.Equals("BillDisc"))
                        {
                            // BillDisc has no rate of its own. The amount set by the caller is
                            // added straight into TotalDisc.
                            TotalDisc = disc + addlDisc + billDisc;
                            GrossMinusDisc = gross - totalDisc;
                            GMDInCC = Convert.ToDecimal(grossMinusDisc) * ExchangeRate;


                            decimal ass_Val = GetAssessableValue();
                            this.AssVal = Math.Round(ass_Val, 2);
                            AssValInCC = Convert.ToDecimal(assVal) * ExchangeRate;
                            SetInclFields();
                        }
                        #region VATRate

                        else if (propertyName.Equals("VATRate"))
                        {
                            
                            // The assessable value only changes with tax rates when Inclusive is
                            // set and OnMRP is not, but re-assigning AssVal always reruns the
                            // AssVal branch. That branch recomputes ST, cesses, VAT, CST and Net
                            // at the new rates.
                            decimal ass_Val = GetAssessableValue();
                            this.AssVal = Math.Round(ass_Val, 2);
                            AssValInCC = Convert.ToDecimal(assVal) * ExchangeRate;
                        }

                        #endregion VATRate

                        #region CSTRate

                        else if (propertyName.Equals("CSTRate"))
                        {
                            decimal ass_Val = GetAssessableValue();
                            this.AssVal = Math.Round(ass_Val, 2);
                            AssValInCC = Convert.ToDecimal(assVal) * ExchangeRate;
                        }

                        #endregion CSTRate

                        #region STRate

                        else if (propertyName.Equals("STRate"))
                        {
                            // The service-tax rate also enters the inclusive divisor, both here
                            // and in SetInclFields. The inclusive fields are not refreshed by rate
                            // changes until a discount or Rate is set.
                            decimal ass_Val = GetAssessableValue();
                            this.AssVal = Math.Round(ass_Val, 2);
                            AssValInCC = Convert.ToDecimal(assVal) * ExchangeRate;
                        }

                        #endregion STRate

                        #region EdCessRate
                        else if (propertyName.Equals("EdCessRate"))
                        {
                            decimal ass_Val = GetAssessableValue();
                            this.AssVal = Math.Round(ass_Val, 2);
                            AssValInCC = Convert.ToDecimal(assVal) * ExchangeRate;
                        }
                        #endregion EdCessRate

                        #region SHEdCessRate
                        else if (propertyName.Equals("SHEdCessRate"))
                        {
                            decimal ass_Val = GetAssessableValue();
                            this.AssVal = Math.Round(ass_Val, 2);
                            AssValInCC = Convert.ToDecimal(assVal) * ExchangeRate;
                        }
                        #endregion SHEdCessRate

                        #region AssVal

                        else if (propertyName.Equals("AssVal"))
                        {
                            // Recomputes from the unrounded value rather than the rounded AssVal
                            // that triggered this branch.
                            decimal ass_Val = GetAssessableValue();
                            // Guards the division. For a zero or negative Qty, AssValPerQty keeps
                            // its previous value.
                            if (Qty > 0) AssValPerQty = ass_Val / Qty;

                            ST = Math.Round(ass_Val * stRate / 100, 2);
                            // The cesses are percentages of the rounded service tax. For example,
                            // ST 100 with EdCessRate 2 and SHEdCessRate 1 gives 2 and 1. Each of
                            // these assignments also refreshes TotalST.
                            EdCess = Math.Round(st * edCessRate / 100, 2);
                            SHEdCess = Math.Round(st * shEdCessRate / 100, 2);
                            if (OnMRP)
                            {
                                if (Inclusive)
                                {
                                    // Backs the tax out of the MRP amount. For example, mrpAmount
                                    // 1180 with VAT 18 and CST 0 gives 1180 × 100 / 118 × 18 / 100
                                    // = 180. A zero rate simply yields 0.
                                    if (VATRate != 0) VAT = Math.Round(Convert.ToDecimal(mrpAmount) * 100 / (100 + vatRate + cstRate) * vatRate / 100, 2); else VAT = 0;
                                    if (CSTRate != 0) CST = Math.Round(Convert.ToDecimal(mrpAmount) * 100 / (100 + vatRate + cstRate) * cstRate / 100, 2); else CST = 0;
                                }
                                else
                                {
                                    // Without Inclusive, the taxes are added on top of the MRP
                                    // amount. For example, 1000 at 12 gives 120.
                                    VAT = Math.Round(Convert.ToDecimal(mrpAmount) * vatRate / 100, 2);
                                    CST = Math.Round(Convert.ToDecimal(mrpAmount) * cstRate / 100, 2);
                                }
                            }
                            else
                            {
                                // Off MRP, the taxes are charged on the unrounded assessable
                                // value.
                                VAT = Math.Round(ass_Val * vatRate / 100, 2);
                                CST = Math.Round(ass_Val * cstRate / 100, 2);
                            }
                            // With Inclusive, the price already contains the taxes, so Net is
                            // gross less all discounts and the taxes computed above are not added.
                            // Otherwise Net sums assessable value, service tax, cesses, VAT and
                            // CST. When OnMRP is set, VAT and CST here are the ones computed from
                            // the MRP amount.
                            if (inclusive) Net = GrossMinusDisc;
                            else Net = Math.Round(ass_Val + st + edCess + shEdCess + vat + cst, 2);

                            VATInCC = vat * ExchangeRate;
                            CSTInCC = cst * ExchangeRate;
                            STInCC = Convert.ToDecimal(st) * ExchangeRate;
                            NetInCC = net * ExchangeRate;
                        }
                        #endregion AssVal
                        else if (propertyName.Equals("ST") || propertyName.Equals("EdCess") || propertyName.Equals("SHEdCess"))
                        {
                            // Runs on each of the three assignments in the AssVal branch, so the
                            // total is final after the last one.
                            TotalST = st + edCess + shEdCess;
                        }
                    }
                }
            }
        }

        #region Private Methods

        /// <summary>
        /// Applies DiscRate to Gross after checking it. Admin users are checked by
        /// PercentageHelper.DiscPercValidation, and other users must stay at or below
        /// LoginUserSession._userMaxDiscRate. A rejected rate is set to 0, which re-enters this
        /// method through the DiscRate branch and clears Disc and DiscInCC.
        /// </summary>
        private void SetDisc()
        {
            if (DiscRate != 0)
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    if (PercentageHelper.DiscPercValidation(discRate))
                    {
                        // Assigning Disc runs the Disc branch, which refreshes the totals, AssVal,
                        // taxes and inclusive fields. For example, Gross 400 at 5 gives Disc 20.
                        Disc = gross * discRate / 100;
                        DiscInCC = disc * ExchangeRate;
                    }
                    else
                    {
                        DiscRate = 0;
                    }

                }
                else
                {
                    // For example, with a user limit of 10, a rate of 10 is applied and 12 is
                    // reset to 0.
                    if (DiscRate <= LoginUserSession._userMaxDiscRate)
                    {
                        Disc = gross * discRate / 100;
                        DiscInCC = disc * ExchangeRate;
                    }
                    else
                    {
                        DiscRate = 0;
                    }
                }

            }
            else
            {
                Disc = 0;
                DiscInCC = 0;
            }
        }

        /// <summary>
        /// Same checks as SetDisc, applied to the base gross − disc kept by the Disc branch. For
        /// example, base 380 at 5 gives AddlDisc 19. A rejected rate resets to 0, and the re-entry
        /// clears AddlDisc.
        /// </summary>
        private void SetAddlDisc()
        {
            if (AddlDiscRate != 0)
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    if (PercentageHelper.DiscPercValidation(addlDiscRate))
                    {
                        AddlDisc = addlDiscBase * addlDiscRate / 100;
                    }
                    else
                    {
                        AddlDiscRate = 0;
                    }

                }
                else
                {
                    if (AddlDiscRate <= LoginUserSession._userMaxDiscRate)
                    {
                        AddlDisc = addlDiscBase * addlDiscRate / 100;
                    }
                    else
                    {
                        AddlDiscRate = 0;
                    }
                }

            }
            else
            {
                AddlDisc = 0;
            }
        }

        /// <summary>
        /// Fills the Incl fields with amounts net of tax when Inclusive is set, and copies the
        /// plain amounts otherwise. When Inclusive is set and Qty is zero or negative, the fields
        /// keep their previous values.
        /// </summary>
        public void SetInclFields()
        {
            if (Inclusive)
            {
                if (Qty > 0)
                {
                    // Strips the taxes out of gross using the same divisor as GetAssessableValue.
                    // For example, gross 1180 with VAT 18 and every other rate 0 gives 1000. With
                    // Qty 4 that makes InclRate 250.
                    InclGross = gross * 100 / (100 + stRate + stRate * (edCessRate + shEdCessRate) / 100 + vatRate + cstRate);

                    if (qty > 0) { InclRate = inclGross / qty; } else { InclRate = rate; }

                    // This reads assVal as it stands when the method runs. The Disc, AddlDisc,
                    // BillDisc and Rate handlers call this method after they recompute AssVal.
                    InclTotalDisc = inclGross - assVal;

                    // Scales the line discount by the same ratio. For example, disc 118 on gross
                    // 1180 becomes 1000 × 118 / 1180 = 100. A zero gross falls back to the raw
                    // discount.
                    if (gross > 0) { InclDisc = inclGross * disc / gross; } else { InclDisc = disc; }

                    InclAddlDiscBase = inclGross - inclDisc;

                    // Scales the additional discount in proportion to its base. A zero or negative
                    // base falls back to the raw amount.
                    if (addlDiscBase > 0) { InclAddlDisc = inclAddlDiscBase * addlDisc / addlDiscBase; } else { InclAddlDisc = addlDisc; }
                }
            }
            else
            {
                // Without Inclusive, the tax-free figures are the ordinary ones.
                InclGross = gross;
                InclRate = rate;
                InclTotalDisc = totalDisc;
                InclDisc = disc;
                InclAddlDiscBase = addlDiscBase;
                InclAddlDisc = addlDisc;
            }
        }

        /// <summary>
        /// Chooses the quantity that prices the line from the user option. For example, rate 5 with
        /// Qty 2 and QtyInBase 24 gives 120 when the option is on and 10 when it is off.
        /// </summary>
        private decimal GetGross()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return QtyInBase * rate;
            }
            else
                return qty * rate;
        }

        /// <summary>
        /// OnMRP takes priority over Inclusive. On MRP, and whenever Inclusive is off, the
        /// assessable value is gross less every discount.
        /// </summary>
        private decimal GetAssessableValue()
        {
                if (OnMRP)
                {
                    return gross - totalDisc ;
                }
                else
                {
                    if (Inclusive)
                    {
                        // Removes the taxes from the discounted amount. The service-tax cesses
                        // count as percentages of the service-tax rate. For example, 1180 with VAT
                        // 18 and no other tax gives 1000. With STRate 10, EdCessRate 2,
                        // SHEdCessRate 1 and VAT 0, the divisor is 100 + 10 + 0.3 = 110.3.
                        return (gross - totalDisc) * 100 / (100 + stRate + stRate * (edCessRate + shEdCessRate) / 100 + vatRate + cstRate);
                    }
                    else
                    {
                        return gross - totalDisc ;
                    }
                }
        }
        #endregion
    }
}
