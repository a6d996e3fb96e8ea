/*
 * Holds one line of a retail purchase voucher as a bindable object and recomputes its money fields
 * whenever a related property changes. Every property setter stores its value and calls
 * FirePropertyChanges, which raises PropertyChanged and then, for certain property names, assigns
 * further properties; those assignments re-enter FirePropertyChanges, so one edit cascades: Qty
 * sets Gross, Gross sets CashDisc and CPValue, and CPValue looks up tax rates and sets VAT, CST,
 * ST, Cess and Net. The owning view model supplies the header's Inclusive flag, date and tax
 * class, and it receives UpdateSummaryData calls. Stock balances and tax rows are read through
 * MasterPropertiesHelper and the session's tax rate list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;


namespace PrivoLia.TransactionsModel
{
    public class RetailPurchaseVoucherBodyData :INotifyPropertyChanged
    {
        /// <summary>
        /// The view model is kept because the Qty and CPValue handlers and SetTaxRates read its
        /// _headerData, and the Qty handler calls its UpdateSummaryData; with a null view model
        /// those paths throw as soon as Qty or CPValue changes.
        /// </summary>
        public RetailPurchaseVoucherBodyData(RetailPurchaseVouchersViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }

        #region Primitive Properties

        private int uPLUG = 0;
        public int UPLUG { get { return uPLUG; } set { uPLUG = value; FirePropertyChanges("UPLUG"); } }

        private string styleNo = String.Empty;
        public string StyleNo { get { return styleNo; } set { styleNo = value; FirePropertyChanges("StyleNo"); } }

        /// <summary>
        /// Rack, like Brand, Category, SubCategory, Type, SubType, Style, Variant, Color and Size,
        /// starts as an empty instance but has no null guard in FirePropertyChanges, unlike
        /// Product, Party or the bins, so assigning null to it leaves it null.
        /// </summary>
        private CommonMstData rack = new CommonMstData();
        public CommonMstData Rack { get { return rack; } set { rack = value; FirePropertyChanges("Rack"); } }

        private string productBrand = String.Empty;
        public string ProductBrand { get { return productBrand; } set { productBrand = value; FirePropertyChanges("ProductBrand"); } }

        private string productCategory = string.Empty;
        public string ProductCategory { get { return productCategory; } set { productCategory = value; FirePropertyChanges("ProductCategory"); } }

        private string productSubCategory = string.Empty;
        public string ProductSubCategory { get { return productSubCategory; } set { productSubCategory = value; FirePropertyChanges("ProductSubCategory"); } }

        private string productType = string.Empty;
        public string ProductType { get { return productType; } set { productType = value; FirePropertyChanges("ProductType"); } }

        private string productSubType = string.Empty;
        public string ProductSubType { get { return productSubType; } set { productSubType = value; FirePropertyChanges("ProductSubType"); } }

        private string productStyle = string.Empty;
        public string ProductStyle { get { return productStyle; } set { productStyle = value; FirePropertyChanges("ProductStyle"); } }

        private string productVariant = string.Empty;
        public string ProductVariant { get { return productVariant; } set { productVariant = value; FirePropertyChanges("ProductVariant"); } }

        private CommonMstData type = new CommonMstData();
        public CommonMstData Type { get { return type; } set { type = value; FirePropertyChanges("Type"); } }

        private CommonMstData subType = new CommonMstData();
        public CommonMstData SubType { get { return subType; } set { subType = value; FirePropertyChanges("SubType"); } }

        private CommonMstData style = new CommonMstData();
        public CommonMstData Style { get { return style; } set { style = value; FirePropertyChanges("Style"); } }

        private CommonMstData variant = new CommonMstData();
        public CommonMstData Variant { get { return variant; } set { variant = value; FirePropertyChanges("Variant"); } }

        private CommonMstData brand = new CommonMstData();
        public CommonMstData Brand { get { return brand; } set { brand = value; FirePropertyChanges("Brand"); } }

        private CommonMstData category = new CommonMstData();
        public CommonMstData Category { get { return category; } set { category = value; FirePropertyChanges("Category"); } }

        private CommonMstData subCategory = new CommonMstData();
        public CommonMstData SubCategory { get { return subCategory; } set { subCategory = value; FirePropertyChanges("SubCategory"); } }

        private String narration5 = string.Empty;
        public String Narration5 { get { return narration5; } set { narration5 = value; FirePropertyChanges("Narration5"); } }

        private String narration4 = string.Empty;
        public String Narration4 { get { return narration4; } set { narration4 = value; FirePropertyChanges("Narration4"); } }

        private string pendingDate = string.Empty;
        public string PendingDate { get { return pendingDate; } set { pendingDate = value; FirePropertyChanges("PendingDate"); } }

        /// <summary>
        /// PendingVDateAsddMMyyyy below is a separately stored string and is not computed from
        /// PendingVDate, so the two can disagree unless callers set both.
        /// </summary>
        private DateTime pendingVDate = DateTime.Now;
        public DateTime PendingVDate { get { return pendingVDate; } set { pendingVDate = value; FirePropertyChanges("PendingVDate"); } }

        private String pendingVDateAsddMMyyyy = String.Empty;
        public String PendingVDateAsddMMyyyy { get { return pendingVDateAsddMMyyyy; } set { pendingVDateAsddMMyyyy = value; FirePropertyChanges("PendingVDateAsddMMyyyy"); } }

        private String pendingRefBillNo = String.Empty;
        public String PendingRefBillNo { get { return pendingRefBillNo; } set { pendingRefBillNo = value; FirePropertyChanges("PendingRefBillNo"); } }
        private String pendingRefBillDate = String.Empty;
        public String PendingRefBillDate { get { return pendingRefBillDate; } set { pendingRefBillDate = value; FirePropertyChanges("PendingRefBillDate"); } }

        private String pendingVNo = String.Empty;
        public String PendingVNo { get { return pendingVNo; } set { pendingVNo = value; FirePropertyChanges("PendingVNo"); } }

        private int pendingTypeId = 0;
        public int PendingTypeId { get { return pendingTypeId; } set { pendingTypeId = value; FirePropertyChanges("PendingTypeId"); } }

        private CommonMstData color = new CommonMstData();
        public CommonMstData Color { get { return color; } set { color = value; FirePropertyChanges("Color"); } }

        private CommonMstData size = new CommonMstData();
        public CommonMstData Size { get { return size; } set { size = value; FirePropertyChanges("Size"); } }

        private decimal pendingRaisedQty = 0;
        public decimal PendingRaisedQty { get { return pendingRaisedQty; } set { pendingRaisedQty = value; FirePropertyChanges("PendingRaisedQty"); } }

        private decimal returnBalance = 0;
        public decimal ReturnBalance { get { return returnBalance; } set { returnBalance = value; FirePropertyChanges("ReturnBalance"); } }

        private decimal returnQty = 0;
        public decimal ReturnQty { get { return returnQty; } set { returnQty = value; FirePropertyChanges("ReturnQty"); } }

        /// <summary>
        /// A positive InvQty makes the Qty handler cap Qty at InvQty minus ReturnQty; at zero no
        /// such cap applies.
        /// </summary>
        private decimal invQty = 0;
        public decimal InvQty { get { return invQty; } set { invQty = value; FirePropertyChanges("InvQty"); } }

        private decimal cf = 0;
        public decimal CF { get { return cf; } set { cf = value; FirePropertyChanges("CF"); } }

        private long againstRNo = 0;
        public long AgainstRNo { get { return againstRNo; } set { againstRNo = value; FirePropertyChanges("AgainstRNo"); } }

        /// <summary>
        /// When PendingQty and PendingBalanceQty are both positive, the Qty handler rejects any Qty
        /// above PendingBalanceQty; a zero in either one switches that check off.
        /// </summary>
        private decimal pendingQty = 0;
        public decimal PendingQty { get { return pendingQty; } set { pendingQty = value; FirePropertyChanges("PendingQty"); } }

        private decimal pendingBalanceQty = 0;
        public decimal PendingBalanceQty { get { return pendingBalanceQty; } set { pendingBalanceQty = value; FirePropertyChanges("PendingBalanceQty"); } }

        private decimal marginPercentage = 0.0m;
        public decimal MarginPercentage { get { return marginPercentage; } set { marginPercentage = value; FirePropertyChanges("MarginPercentage"); } }

        private string hSN = string.Empty;
        public string HSN { get { return hSN; } set { hSN = value; FirePropertyChanges("HSN"); } }

        /// <summary>
        /// CessRate, like VATRate, CSTRate and STRate, is normally written by SetTaxRates or
        /// SetProductTaxes, and each write recomputes its matching tax amount from the current
        /// CPValue.
        /// </summary>
        private decimal cessRate = 0.00m;
        public decimal CessRate { get { return cessRate; } set { cessRate = value; FirePropertyChanges("CessRate"); } }

        private decimal cess = 0.00m;
        public decimal Cess { get { return cess; } set { cess = value; FirePropertyChanges("Cess"); } }

        private decimal stRate = 0.00m;
        public decimal STRate { get { return stRate; } set { stRate = value; FirePropertyChanges("STRate"); } }

        private decimal st = 0.00m;
        public decimal ST { get { return st; } set { st = value; FirePropertyChanges("ST"); } }

        /// <summary>
        /// A public field, so changing it raises no notification; SetProductTaxes copies the chosen
        /// tax rate's TaxTypeId here, and its zero-rate fallbacks reset it only when the tax rate
        /// id is missing from the session list.
        /// </summary>
        public int taxTypeId = 0;

        private int isItemPrice = 0;
        public int IsItemPrice { get { return isItemPrice; } set { isItemPrice = value; FirePropertyChanges("IsItemPrice"); } }

        private CommonMstData voucherType = new CommonMstData();
        public CommonMstData VoucherType { get { return voucherType; } set { voucherType = value; FirePropertyChanges("VoucherType"); } }

        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanges("Executive"); } }


        private string remarks = string.Empty;
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanges("Remarks"); } }


        private CommonMstData party = new CommonMstData();
        public CommonMstData Party { get { return party; } set { party = value; FirePropertyChanges("Party"); } }

        private String refBillNo = string.Empty;
        public String RefBillNo { get { return refBillNo; } set { refBillNo = value; FirePropertyChanges("RefBillNo"); } }

        private DateTime refBillDate = DateTime.Now;
        public DateTime RefBillDate { get { return refBillDate; } set { refBillDate = value; FirePropertyChanges("RefBillDate"); } }
        /// <summary>
        /// RefBillDateAsString and RefBillDateAsyyyyMMdd give the same yyyy-MM-dd text; none of
        /// these formatted forms is announced under its own name, so a binding to one is not told
        /// when RefBillDate changes.
        /// </summary>
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public string RefBillDateAsddMMyyyy { get { return refBillDate.ToString("dd-MM-yyyy"); } }
        public string RefBillDateAsMMddyyyy { get { return refBillDate.ToString("MM-dd-yyyy"); } }
        public string RefBillDateAsyyyyMMdd { get { return refBillDate.ToString("yyyy-MM-dd"); } }

        private decimal calCPVal = 0;
        public decimal CalCPVal { get { return calCPVal; } set { calCPVal = value; FirePropertyChanges("CalCPVal"); } }

        private String toolTip = String.Empty;
        public String ToolTip { get { return toolTip; } set { toolTip = value; FirePropertyChanges("ToolTip"); } }

        private String errorLabel = String.Empty;
        public String ErrorLabel { get { return errorLabel; } set { errorLabel = value; FirePropertyChanges("ErrorLabel"); } }

        private bool isDuplicate = false;
        public bool IsDuplicate { get { return isDuplicate; } set { isDuplicate = value; FirePropertyChanges("IsDuplicate"); } }

        #region Transfer
        private CommonMstData toBranch = new CommonMstData();
        public CommonMstData ToBranch { get { return toBranch; } set { toBranch = value; FirePropertyChanges("ToBranch"); } }

        private CommonMstData toLocation = new CommonMstData();
        public CommonMstData ToLocation { get { return toLocation; } set { toLocation = value; FirePropertyChanges("ToLocation"); } }

        private CommonMstData toStorageBin = new CommonMstData();
        public CommonMstData ToStorageBin { get { return toStorageBin; } set { toStorageBin = value; FirePropertyChanges("ToStorageBin"); } }

        #endregion Transfer

        private DateTime date = DateTime.Now;
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanges("Date"); } }
        /// <summary>
        /// DateAsString and DateAsyyyyMMdd both give yyyy-MM-dd; like the RefBillDate forms, they
        /// are recomputed on each read but not announced when Date changes.
        /// </summary>
        public String DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public String DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public String DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
        public String DateAsMMddyyyy { get { return date.ToString("MM-dd-yyyy"); } }

        private CommonMstData transitBin = new CommonMstData();
        public CommonMstData TransitBin { get { return transitBin; } set { transitBin = value; FirePropertyChanges("TransitBin"); } }


        private bool btnNewClicked = false;
        public bool BtnNewClicked { get { return btnNewClicked; } set { btnNewClicked = value; FirePropertyChanges("BtnNewClicked"); } }


        private string lineInfo = string.Empty;
        public string LineInfo { get { return lineInfo; } set { lineInfo = value; FirePropertyChanges("LineInfo"); } }


        private int isSerialNoProduct = 0;
        public int IsSerialNoProduct { get { return isSerialNoProduct; } set { isSerialNoProduct = value; FirePropertyChanges("IsSerialNoProduct"); } }


        /// <summary>
        /// Disc1 and Disc2 are amounts subtracted in GetAssessableValue; setting them starts no
        /// recalculation, so CPValue picks them up only the next time Gross changes.
        /// </summary>
        private decimal disc1 = 0;
        public decimal Disc1 { get { return disc1; } set { disc1 = value; FirePropertyChanges("Disc1"); } }

        private decimal disc2 = 0;
        public decimal Disc2 { get { return disc2; } set { disc2 = value; FirePropertyChanges("Disc2"); } }

        private decimal cstRate = 0;
        public decimal CSTRate { get { return cstRate; } set { cstRate = value; FirePropertyChanges("CSTRate"); } }

        private decimal cst = 0;
        public decimal CST { get { return cst; } set { cst = value; FirePropertyChanges("CST"); } }

        private decimal net = 0;
        public decimal Net { get { return net; } set { net = value; FirePropertyChanges("Net"); } }

        private decimal vat = 0;
        public decimal VAT { get { return vat; } set { vat = value; FirePropertyChanges("VAT"); } }

        private decimal vatRate = 0;
        public decimal VATRate { get { return vatRate; } set { vatRate = value; FirePropertyChanges("VATRate"); } }

        /// <summary>
        /// These account ids are plain public fields with no change notification, and nothing in
        /// this class reads or writes them.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long CessAccountId = 0;

        private int rNo = 0;
        public int RNo { get { return rNo; } set { rNo = value; FirePropertyChanges("RNo"); } }

        /// <summary>
        /// Unlike the other dates, which start at DateTime.Now, ExpiryDate starts at a fixed
        /// far-past value parsed from a string.
        /// </summary>
        private DateTime expiryDate = Convert.ToDateTime("1800-01-01 00:00:00.000");
        public DateTime ExpiryDate { get { return expiryDate; } set { expiryDate = value; FirePropertyChanges("ExpiryDate"); } }
        public string ExpiryDateAsyyyyMMdd { get { return expiryDate.ToString("yyyy-MM-dd"); } }
        public string ExpiryDateAsddMMyyyy { get { return expiryDate.ToString("dd-MM-yyyy"); } }

        private CommonMstData product = new CommonMstData();
        public CommonMstData Product { get { return product; } set { product = value; FirePropertyChanges("Product"); } }

        private CommonMstData contraAccount = new CommonMstData();
        public CommonMstData ContraAccount { get { return contraAccount; } set { contraAccount = value; FirePropertyChanges("ContraAccount"); } }

        private CommonMstData unit = new CommonMstData();
        public CommonMstData Unit { get { return unit; } set { unit = value; FirePropertyChanges("Unit"); } }

        private CommonMstData storageBin = new CommonMstData();
        public CommonMstData StorageBin { get { return storageBin; } set { storageBin = value; FirePropertyChanges("StorageBin"); } }

        private string barcode = string.Empty;
        public string Barcode { get { return barcode; } set { barcode = value; FirePropertyChanges("Barcode"); } }

        private string pluCode = String.Empty;
        public string PLUCode { get { return pluCode; } set { pluCode = value; FirePropertyChanges("PLUCode"); } }
        private bool newPLUCode = false;
        public bool NewPLUCode { get { return newPLUCode; } set { newPLUCode = value; FirePropertyChanges("NewPLUCode"); } }


        private string enCode = string.Empty;
        public string ENCode { get { return enCode; } set { enCode = value; FirePropertyChanges("ENCode"); } }


        /// <summary>
        /// BasicCost is the per-unit rate that the Qty handler multiplies by; changing BasicCost
        /// alone starts no recalculation, so Gross follows it only on the next Qty assignment.
        /// </summary>
        private decimal basicCost = 0;
        public decimal BasicCost { get { return basicCost; } set { basicCost = value; FirePropertyChanges("BasicCost"); } }

        private long pendingId = 0;
        public long PendingId { get { return pendingId; } set { pendingId = value; FirePropertyChanges("PendingId"); } }

        private decimal costPrice = 0;
        public decimal CostPrice { get { return costPrice; } set { costPrice = value; FirePropertyChanges("CostPrice"); } }

        private decimal mrp = 0;
        public decimal MRP { get { return mrp; } set { mrp = value; FirePropertyChanges("MRP"); } }

        private decimal salesDiscount = 0;
        public decimal SalesDiscount { get { return salesDiscount; } set { salesDiscount = value; FirePropertyChanges("SalesDiscount"); } }

        private decimal salesPrice = 0;
        public decimal SalesPrice { get { return salesPrice; } set { salesPrice = value; FirePropertyChanges("SalesPrice"); } }


        private decimal wsPrice = 0;
        public decimal WSPrice { get { return wsPrice; } set { wsPrice = value; FirePropertyChanges("WSPrice"); } }


        private decimal qty = 0;
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanges("Qty"); } }

        private decimal freeQty = 0;
        public decimal FreeQty { get { return freeQty; } set { freeQty = value; FirePropertyChanges("FreeQty"); } }

        private decimal cpValue = 0;
        public decimal CPValue { get { return cpValue; } set { cpValue = value; FirePropertyChanges("CPValue"); } }


        /// <summary>
        /// Disc1Percentage and Disc2Percentage have no handler; only the Disc1 and Disc2 amounts
        /// enter the assessable value.
        /// </summary>
        private decimal disc1Percentage = 0;
        public decimal Disc1Percentage { get { return disc1Percentage; } set { disc1Percentage = value; FirePropertyChanges("Disc1Percentage"); } }

        private decimal disc2Percentage = 0;
        public decimal Disc2Percentage { get { return disc2Percentage; } set { disc2Percentage = value; FirePropertyChanges("Disc2Percentage"); } }

        /// <summary>
        /// CashDisc is derived as Gross times CDPercentage divided by 100 when Gross changes;
        /// changing CDPercentage alone does not recompute it.
        /// </summary>
        private decimal cdPercentage = 0;
        public decimal CDPercentage { get { return cdPercentage; } set { cdPercentage = value; FirePropertyChanges("CDPercentage"); } }

        private decimal cashDisc = 0;
        public decimal CashDisc { get { return cashDisc; } set { cashDisc = value; FirePropertyChanges("CashDisc"); } }

        private decimal taxPercentage = 0;
        public decimal TaxPercentage { get { return taxPercentage; } set { taxPercentage = value; FirePropertyChanges("TaxPercentage"); } }


        private decimal taxValue = 0;
        public decimal TaxValue { get { return taxValue; } set { taxValue = value; FirePropertyChanges("TaxValue"); } }


        private String narration = string.Empty;
        public String Narration { get { return narration; } set { narration = value; FirePropertyChanges("Narration"); } }


        private decimal skuQOH = 0;
        public decimal SKUQOH { get { return skuQOH; } set { skuQOH = value; FirePropertyChanges("SKUQOH"); } }

        private decimal pluQty = 0;
        public decimal PLUQty { get { return pluQty; } set { pluQty = value; FirePropertyChanges("PLUQty"); } }

        private decimal gross = 0;
        public decimal Gross { get { return gross; } set { gross = value; FirePropertyChanges("Gross"); } }

        /// <summary>
        /// Delegates straight to GetBalanceByBranchAndLocation with the same arguments.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
        }

        /// <summary>
        /// Returns the stock balance of a product for one branch, location and storage bin, read
        /// from the product's balance rows via MasterPropertiesHelper; givenProduct must not be
        /// null because its Id is read first.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            // All four ids must be positive; if any is zero or negative, no lookup is made and the
            // result is 0.
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                var itemBalance = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (itemBalance != null && itemBalance.Count > 0)
                {
                    // Rows are matched on all three of branch, location and bin; if several match,
                    // the first in the helper's list wins, and if none match the method falls
                    // through to return 0.
                    var itemBalanceToReturn = itemBalance.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (itemBalanceToReturn != null && itemBalanceToReturn.Count > 0)
                    {
                        return itemBalanceToReturn[0].Balance;
                    }
                }
                else return 0;
            }
            return 0;
        }

        #endregion

        #region NotifyChanges
        /// <summary>
        /// Starting with an empty handler lets PropertyChanged be raised with no subscribers
        /// attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        public RetailPurchaseVouchersViewModel _viewModel;
        private MasterPropertiesHelper _mph;
        private ListHelper lh;
        /// <summary>
        /// Raises PropertyChanged for the given name, then runs that property's dependent logic.
        /// Listeners are told first and the derived fields are updated afterwards, each through its
        /// own setter, so the listeners also see a notification for every derived field. Handlers
        /// that assign their own property again, such as the null guards or the Qty reset, re-enter
        /// this method once more for that name. An empty or null name raises nothing and runs no
        /// handler.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Cess is CPValue times CessRate divided by 100, and Net adds it to VAT, CST
                    // and ST; for example, CPValue 1000 and CessRate 1 give Cess 10.
                    if (propertyName.Equals("CessRate"))
                    {
                        this.Cess = ((this.cpValue * this.cessRate) / 100);
                        this.Net = cpValue + vat + cst + st + this.cess;
                    }
                    else if (propertyName == "Product")
                    {
                        // Assigning null here re-enters this method with a fresh CommonMstData, so
                        // listeners get two Product notifications and later code can read
                        // Product.Id.
                        if (this.Product == null)
                        {
                            this.Product = new CommonMstData();
                        }

                        if (this.Product != null)
                        {
                            // Only when this login option is on is IsItemPrice rewritten: it
                            // becomes 1 if the product's base unit data marks it as a static
                            // barcode item and 0 otherwise, including when no base unit data is
                            // found; with the option off, IsItemPrice keeps its value.
                            if (LoginUserOptions.UpdateItemPriceInPurchaseForStaticBarcode)
                            {
                                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(this.Product.Id);
                                if (mstBaseUnitData != null && mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Static)))
                                {
                                    this.IsItemPrice = 1;
                                }
                                else
                                {
                                    this.IsItemPrice = 0;
                                }
                            }
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (this.ContraAccount == null) { this.ContraAccount = new CommonMstData(); }
                    }
                    else if (propertyName == "Party")
                    {
                        if (this.Party == null) { this.Party = new CommonMstData(); }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (this.Executive == null) { this.Executive = new CommonMstData(); }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (this.VoucherType == null) { this.VoucherType = new CommonMstData(); }
                    }
                    else if (propertyName == "Unit")
                    {
                        if (this.Unit == null) { this.Unit = new CommonMstData(); }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (this.StorageBin == null) { this.StorageBin = new CommonMstData(); }
                    }
                    else if (propertyName == "TransitBin")
                    {
                        if (this.TransitBin == null)
                        {
                            this.TransitBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToBranch")
                    {
                        if (this.ToBranch == null)
                        {
                            this.ToBranch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToLocation")
                    {
                        if (this.ToLocation == null)
                        {
                            this.ToLocation = new CommonMstData();
                        }

                        // A target location is not kept while no target branch is chosen: a
                        // location with a positive Id is cleared by assigning null, which the
                        // guard above turns into a fresh CommonMstData on re-entry.
                        if (this.ToBranch.Id == 0)
                        {
                            if (this.ToLocation.Id > 0)
                            {
                                this.ToLocation = null;
                            }
                        }
                    }
                    else if (propertyName == "ToStorageBin")
                    {
                        if (this.ToStorageBin == null)
                        {
                            this.ToStorageBin = new CommonMstData();
                        }

                        // In the same way, a target storage bin with a positive Id is cleared
                        // while ToLocation has Id 0, so the transfer target is filled in the order
                        // branch, then location, then bin.
                        if (this.ToLocation.Id == 0)
                        {
                            if (this.ToStorageBin.Id > 0)
                            {
                                this.ToStorageBin = null;
                            }
                        }
                    }
                    else if (propertyName == "Gross")
                    {
                        // For example, Gross 1000 with CDPercentage 2 gives CashDisc 20, and
                        // CalculationOfAssVal then recomputes CPValue from the new Gross and
                        // CashDisc.
                        this.CashDisc = (this.gross * this.cdPercentage) / 100;
                        this.CalculationOfAssVal();
                    }
                    else if (propertyName == "Qty")
                    {
                        // Gross is computed before the limits are checked; if a limit then resets
                        // Qty to 0, the nested call sets Gross to 0 and cascades again. For
                        // example, Qty 5 at BasicCost 200 gives Gross 1000.
                        this.Gross = this.qty * this.basicCost;
                        if (this.invQty > 0)
                        {
                            // For example, InvQty 10 with ReturnQty 7 leaves a balance of 3, so
                            // entering Qty 4 resets Qty to 0 while Qty 3 is kept.
                            decimal balanceQty = this.invQty - this.ReturnQty;
                            if (balanceQty < this.qty)
                            {
                                this.Qty = 0;
                            }
                        }

                        // For example, with PendingBalanceQty 6, entering Qty 8 resets Qty to 0.
                        if ((this.PendingQty > 0 && this.PendingBalanceQty > 0))
                        {
                            if (this.pendingBalanceQty < this.qty)
                            {
                                this.Qty = 0;
                            }
                        }
                        // Runs after the cascade through Gross, CPValue and taxes has finished, so
                        // the summary sees the new Net; when Qty was reset, the nested call has
                        // already run it once for the zero quantity.
                        this._viewModel.UpdateSummaryData();
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Net here is CPValue plus the VAT, CST and ST fields as they stand at
                        // this moment, without Cess and without rounding; the CPValue handler
                        // recomputes it at the end.
                        this.VAT = ((this.cpValue * this.vatRate) / 100);
                        this.Net = cpValue + vat + cst + st;
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        this.CST = ((this.cpValue * this.cstRate) / 100);
                        this.Net = cpValue + vat + cst + st;
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        this.ST = ((this.cpValue * this.stRate) / 100);
                        this.Net = cpValue + vat + cst + st;
                    }
                    else if (propertyName.Equals("CPValue"))
                    {
                        // SetTaxRates runs first so that the amounts below use the rates for the
                        // current product, header date and tax class. Each rate it assigns also
                        // fires its own handler, which sets an interim amount and Net; the four
                        // assignments below and the final Net replace those interim values.
                        SetTaxRates();

                        this.VAT = ((this.cpValue * this.vatRate) / 100);
                        this.CST = ((this.cpValue * this.cstRate) / 100);
                        this.ST = ((this.cpValue * this.stRate) / 100);
                        this.Cess = ((this.cpValue * this.cessRate) / 100);

                        // In inclusive mode Net is rounded to two decimals; in exclusive mode the
                        // sum is kept unrounded.
                        if (this._viewModel._headerData.Inclusive)
                        {
                            this.Net = Math.Round(this.cpValue + this.st + this.vat + this.cst + this.cess, 2);
                        }
                        else
                        {
                            this.Net = cpValue + vat + cst + st + this.cess;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called from the Gross handler; rounding the assessable value to two decimals before
        /// assigning it to CPValue starts the tax cascade from that rounded amount.
        /// </summary>
        public void CalculationOfAssVal()
        {
            decimal _assVal = this.GetAssessableValue();
            this.CPValue = Math.Round(_assVal, 2);
        }

        /// <summary>
        /// Exclusive: Gross minus Disc1, Disc2 and CashDisc; for example, 1000 minus 50, 0 and 19
        /// gives 931. Inclusive: the same difference with the tax taken out, using whatever rates
        /// the row holds at the time of the call, which SetTaxRates refreshes only afterwards when
        /// CPValue changes.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (this._viewModel._headerData.Inclusive)
            {
                // For example, a net amount of 1180 with VATRate 9 and STRate 9 gives 1180 * 100 /
                // 118 = 1000; all four rates add to the divisor, which stays above zero while the
                // rates are not negative.
                return ((this.gross - this.disc1 - this.disc2 - this.cashDisc) * 100) / (100 + this.vatRate + this.cstRate + this.stRate + this.cessRate);
            }
            else
                return this.gross - this.disc1 - this.disc2 - this.cashDisc;
        }

        #endregion
        #region SetTaxes
        /// <summary>
        /// Picks the tax rates for this line from the header's tax class and date. Rows configured
        /// on the product are tried first; if there are none and group-wise taxes are enabled, the
        /// rows of the product's parent are tried. In every other case, including a header tax
        /// class with Id 0, all four rates are set to zero, and each zero fires its handler and
        /// clears the matching tax amount.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;

            if (taxClass.Id > 0)
            {
                var productTaxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.Id);
                if (productTaxesDataSource != null && productTaxesDataSource.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, productTaxesDataSource);
                }
                else
                {

                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        // Product.ParentId is used as the group key, so the fallback finds rows
                        // only if taxes are configured on that parent.
                        productTaxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.ParentId);
                        if (productTaxesDataSource != null && productTaxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, productTaxesDataSource);
                        }
                        else
                        {
                            this.VATRate = 0;
                            this.CSTRate = 0;
                            this.STRate = 0;
                            this.CessRate = 0;
                        }
                    }
                    else
                    {
                        this.VATRate = 0;
                        this.CSTRate = 0;
                        this.STRate = 0;
                        this.CessRate = 0;
                    }
                }
            }
            else
            {
                this.VATRate = 0;
                this.CSTRate = 0;
                this.STRate = 0;
                this.CessRate = 0;
            }
        }

        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Keeps rows already in effect on the header date and belonging to the header's tax
            // class, newest first; with one row effective before the header date and a newer one
            // effective after it, the older row is used.
            var vdList = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            List<ItemTaxesData> taxList = vdList.ToList();

            if (taxList != null && taxList.Count > 0)
            {
                if (LoginUserSession._taxRatesDataList.Count > 0)
                {
                    // The chosen row supplies only a tax rate id; the actual percentages come from
                    // the session's tax rate list, and if that list is empty or lacks the id, all
                    // rates fall back to zero.
                    List<TalleTor.DataModel.TaxRatesData> taxRateList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                    if (taxRateList.Count > 0)
                    {
                        TalleTor.DataModel.TaxRatesData taxRate = taxRateList[0];

                        this.taxTypeId = taxRate.TaxTypeId;

                        TalleTor.Helpers.GSTHelper _gstH = new TalleTor.Helpers.GSTHelper();
                        // For a GST type the helper returns the VATRate and hands back the STRate
                        // through its out parameter, receiving the current CPValue and Qty;
                        // CSTRate is cleared and the cess rate comes from the rate's EdCessRate.
                        if (_gstH.IsGSTTaxTypeId(taxRate))
                        {
                            decimal _tempSTRate = 0.0m;
                            this.VATRate = _gstH.SetProductGSTTaxes(taxRate, this.cpValue, this.qty, out _tempSTRate);
                            this.STRate = _tempSTRate;
                            this.CSTRate = 0;
                            this.CessRate = taxRate.EdCessRate;
                        }
                        else if (_gstH.IsIGSTTaxType(taxRate))
                        {
                            // For an IGST type the single rate goes into CSTRate, VATRate and
                            // STRate are cleared, and cess again comes from EdCessRate.
                            this.CSTRate = _gstH.SetProductIGSTTaxes(taxRate, this.cpValue, this.qty);
                            this.VATRate = 0;
                            this.STRate = 0;
                            this.CessRate = taxRate.EdCessRate;
                        }
                        else
                        {
                            // Other tax types copy VAT, CST and ST rates directly and apply no
                            // cess.
                            this.VATRate = taxRate.VATRate;
                            this.CSTRate = taxRate.CSTRate;
                            this.STRate = taxRate.STRate;
                            this.CessRate = 0;
                        }
                    }
                    else
                    {
                        this.VATRate = 0;
                        this.CSTRate = 0;
                        this.STRate = 0;
                        this.CessRate = 0;
                        this.taxTypeId = 0;
                    }
                }
                else
                {
                    this.VATRate = 0;
                    this.CSTRate = 0;
                    this.STRate = 0;
                    this.CessRate = 0;
                }
            }
            else
            {
                this.VATRate = 0;
                this.CSTRate = 0;
                this.STRate = 0;
                this.CessRate = 0;
            }
        }

        #endregion SetTaxes
    }
}
