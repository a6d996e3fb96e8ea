/*
 * Holds one purchase-voucher line's item attributes and money amounts as bindable properties, and
 * recalculates the dependent amounts whenever one of them changes. Every setter stores its value
 * and calls FirePropertyChanges, which raises PropertyChanged first and then, by property name,
 * assigns further properties. A single edit therefore ripples through a chain: Qty or BasicCost
 * set Gross, Gross sets CashDisc, the assessable value lands in CPValue, CPValue reloads tax
 * rates, and the rates rebuild tax amounts, Net and CPPerQty. Tax rates come from master data
 * keyed by product and by the voucher header's tax class and date, and the header's Inclusive flag
 * decides whether Gross already contains tax. A shared hitCashDisc flag stops CashDisc and
 * CDPercentage from recomputing each other endlessly, and the SKU code and the two description
 * fields are kept so that only the most recently filled one holds text.
 */
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using Constants = TalleTor.Constants;
using Helpers = TalleTor.Helpers;

namespace PrivoLia.TransactionsModel
{
    public class RetailPurchaseVouchersBarcodePropertiesData : INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies the voucher header (_headerData), whose Inclusive flag, Date and TaxClass drive
        /// the assessable value and the tax lookup; it is read on every CPValue recalculation.
        /// </summary>
        private RetailPurchaseVouchersViewModel _viewModel;
        /// <summary>
        /// Master-data lookup that SetTaxRates uses to fetch an item's tax entries by product id or
        /// parent id; one instance is created per row in the constructor.
        /// </summary>
        private PrivoLia.MasterPropertiesHelper _mph;
        /// <summary>
        /// Type and the other CommonMstData selections such as SubType, Style, Variant, Rack,
        /// Brand, Category, Color and Size only store the value and raise PropertyChanged; none of
        /// them feeds the amount chain.
        /// </summary>
        public PrivoLia.CommonMstData Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanges("Type");
            }
        }

        public PrivoLia.CommonMstData SubType
        {
            get { return subType; }
            set
            {
                subType = value;
                FirePropertyChanges("SubType");
            }
        }

        public PrivoLia.CommonMstData Style
        {
            get { return style; }
            set
            {
                style = value;
                FirePropertyChanges("Style");
            }
        }
        public PrivoLia.CommonMstData Variant
        {
            get { return variant; }
            set
            {
                variant = value;
                FirePropertyChanges("Variant");
            }
        }

        public int UPLUG
        {
            get { return uPLUG; }
            set
            {
                uPLUG = value;
                FirePropertyChanges("UPLUG");
            }
        }

        public string StyleNo
        {
            get { return styleNo; }
            set
            {
                styleNo = value;
                FirePropertyChanges("StyleNo");
            }
        }

        public PrivoLia.CommonMstData Rack
        {
            get { return rack; }
            set
            {
                rack = value;
                FirePropertyChanges("Rack");
            }
        }
        public PrivoLia.CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                FirePropertyChanges("Brand");
            }
        }

        public PrivoLia.CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanges("Category");
            }
        }

        public PrivoLia.CommonMstData SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
                FirePropertyChanges("SubCategory");
            }
        }

        public PrivoLia.CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanges("Color");
            }
        }

        public PrivoLia.CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanges("Size");
            }
        }

        /// <summary>
        /// Only stored and announced; nothing in this class computes it.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanges("GrossMinusDisc");
            }
        }
        /// <summary>
        /// Setting this recomputes SalesPrice from BasicCost through SetSalesRateBasedOnBasicCost,
        /// but only when the margin is above 0.01; a zero or tiny margin leaves the current
        /// SalesPrice unchanged.
        /// </summary>
        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set
            {
                marginPercentage = value;
                FirePropertyChanges("MarginPercentage");
            }
        }
        /// <summary>
        /// Written by the CPValue branch only when the header is tax-inclusive: it works out to
        /// gross minus the three discounts minus all four tax amounts, rounded to 2 places. Outside
        /// inclusive mode it keeps whatever value it last had.
        /// </summary>
        public decimal Diff
        {
            get { return diff; }
            set { diff = value; FirePropertyChanges("Diff"); }
        }
        public string HSN
        {
            get { return hSN; }
            set
            {
                hSN = value;
                FirePropertyChanges("HSN");
            }
        }

        /// <summary>
        /// Setting it computes Cess as a percentage of CPValue, rebuilds Net with Cess included,
        /// then refreshes CPPerQty.
        /// </summary>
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

        /// <summary>
        /// Net divided by Qty, recomputed after every rate or CPValue change; it is forced to 0
        /// when Qty is 0 or negative, so no division by zero occurs. Example: Net 1180 and Qty 10
        /// give 118.
        /// </summary>
        public decimal CPPerQty
        {
            get { return cpPerQty; }
            set
            {
                cpPerQty = value;
                FirePropertyChanges("CPPerQty");
            }
        }


        public decimal CalCPVal
        {
            get { return calCPVal; }
            set
            {
                calCPVal = value;
                FirePropertyChanges("CalCPVal");
            }
        }

        /// <summary>
        /// SKUCode, ShortDesc and LongDesc exclude one another: giving any one of them text clears
        /// the other two. Clearing a field fires its own handler, but that handler acts only on
        /// non-empty text, so the chain stops after one round.
        /// </summary>
        public string SKUCode
        {
            get { return skuCode; }
            set
            {
                skuCode = value;
                FirePropertyChanges("SKUCode");
            }
        }
        public string ShortDesc
        {
            get { return shortDesc; }
            set
            {
                shortDesc = value;
                FirePropertyChanges("ShortDesc");
            }
        }

        /// <summary>
        /// A null assignment is replaced inside the change handler with a new empty CommonMstData,
        /// so readers get an object.
        /// </summary>
        public PrivoLia.CommonMstData CShortDesc
        {
            get { return cShortDesc; }
            set
            {
                cShortDesc = value;
                FirePropertyChanges("CShortDesc");
            }
        }
        public string LongDesc
        {
            get { return longDesc; }
            set
            {
                longDesc = value;
                FirePropertyChanges("LongDesc");
            }
        }

        public bool BtnNewClicked
        {
            get { return btnNewClicked; }
            set
            {
                btnNewClicked = value;
                FirePropertyChanges("BtnNewClicked");
            }
        }

        public int IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanges("IsSerialNoProduct");
            }
        }

        /// <summary>
        /// A null assignment is swapped for an empty CommonMstData in the handler; SetTaxRates
        /// reads Product.Id, and then Product.ParentId, to find the item's tax entries.
        /// </summary>
        public PrivoLia.CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }


        public PrivoLia.CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanges("Unit");
            }
        }

        /// <summary>
        /// Setting it recomputes CST from CPValue, then Net as CPValue plus VAT, CST and ST, then
        /// CPPerQty.
        /// </summary>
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
        /// <summary>
        /// Overwritten by each rate change and by the CPValue branch; in inclusive mode the CPValue
        /// branch rounds it to a whole number using Math.Round's default round-half-to-even rule.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanges("Net");
            }
        }
        /// <summary>
        /// Derived as Qty × BasicCost whenever either of those changes. Setting it recomputes
        /// CashDisc from CDPercentage and then the assessable value, which carries the change on to
        /// CPValue, the taxes and Net.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }

        /// <summary>
        /// Disc1 and Disc2 are amounts subtracted from Gross in GetAssessableValue; they are not
        /// derived here, and setting them does not by itself start a recalculation.
        /// </summary>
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

        /// <summary>
        /// Set from Month and Year by SetExpiryDateByMonthAndYear, which falls back to the same
        /// placeholder the field starts with when either one is unset.
        /// </summary>
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;
                FirePropertyChanges("ExpiryDate");
            }
        }

        /// <summary>
        /// Read-only text form of ExpiryDate. No PropertyChanged is raised under this name, so a
        /// binding to it does not update when ExpiryDate changes.
        /// </summary>
        public string ExpiryDateAsyyyyMMdd
        {
            get { return this.expiryDate.ToString("yyyy-MM-dd"); }
            
        }

        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanges("Barcode");
            }
        }

        public string PLUCode
        {
            get { return pluCode; }
            set
            {
                pluCode = value;
                FirePropertyChanges("PLUCode");
            }
        }

        public string ENCode
        {
            get { return enCode; }
            set
            {
                enCode = value;
                FirePropertyChanges("ENCode");
            }
        }

        /// <summary>
        /// Setting it updates CostPrice, then Gross (which starts the discount and tax chain), then
        /// SalesPrice from the margin. Example: BasicCost 100 with CDPercentage 2 gives CostPrice
        /// 98.
        /// </summary>
        public decimal BasicCost
        {
            get { return basicCost; }
            set
            {
                basicCost = value;
                FirePropertyChanges("BasicCost");
            }
        }

        /// <summary>
        /// Kept as BasicCost reduced by CDPercentage percent. It is recalculated on BasicCost,
        /// CDPercentage and CashDisc changes, but setting it directly triggers nothing.
        /// </summary>
        public decimal CostPrice
        {
            get { return costPrice; }
            set
            {
                costPrice = value;
                FirePropertyChanges("CostPrice");
            }
        }

        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanges("MRP");
            }
        }

        public decimal SalesDiscount
        {
            get { return salesDiscount; }
            set
            {
                salesDiscount = value;
                FirePropertyChanges("SalesDiscount");
            }
        }

        /// <summary>
        /// Written by SetSalesRateBasedOnBasicCost when MarginPercentage exceeds 0.01; otherwise it
        /// holds only what the caller sets.
        /// </summary>
        public decimal SalesPrice
        {
            get { return salesPrice; }
            set
            {
                salesPrice = value;
                FirePropertyChanges("SalesPrice");
            }
        }

        public decimal WSPrice
        {
            get { return wsPrice; }
            set
            {
                wsPrice = value;
                FirePropertyChanges("WSPrice");
            }
        }

        /// <summary>
        /// Setting it rebuilds Gross as Qty × BasicCost, which starts the full discount,
        /// assessable-value and tax chain.
        /// </summary>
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

        /// <summary>
        /// The assessable value, assigned by CalculationOfAssVal. Setting it reloads the tax rates
        /// and recomputes VAT, CST, ST, Cess, Net and CPPerQty.
        /// </summary>
        public decimal CPValue
        {
            get { return cpValue; }
            set
            {
                cpValue = value;
                FirePropertyChanges("CPValue");
            }
        }

        /// <summary>
        /// Changes to either discount percentage only raise PropertyChanged; no amount is derived
        /// from them in this class.
        /// </summary>
        public decimal Disc1Percentage
        {
            get { return disc1Percentage; }
            set
            {
                disc1Percentage = value;
                FirePropertyChanges("Disc1Percentage");
            }
        }

        public decimal Disc2Percentage
        {
            get { return disc2Percentage; }
            set
            {
                disc2Percentage = value;
                FirePropertyChanges("Disc2Percentage");
            }
        }

        /// <summary>
        /// Cash-discount percent. Setting it recomputes CostPrice, CashDisc from Gross, and the
        /// assessable value, all under the hitCashDisc guard.
        /// </summary>
        public decimal CDPercentage
        {
            get { return cdPercentage; }
            set
            {
                cdPercentage = value;
                FirePropertyChanges("CDPercentage");
            }
        }

        /// <summary>
        /// Setting it directly derives CDPercentage = 100 × CashDisc / Gross when Gross is
        /// positive, then CostPrice and the assessable value. Example: CashDisc 20 on Gross 1000
        /// gives CDPercentage 2.
        /// </summary>
        public decimal CashDisc
        {
            get { return cashDisc; }
            set
            {
                cashDisc = value;
                FirePropertyChanges("CashDisc");
            }
        }

        /// <summary>
        /// Setting it recomputes VAT from CPValue, then Net as CPValue plus VAT, CST and ST, then
        /// CPPerQty. Example: CPValue 1000 at rate 9 gives VAT 90.
        /// </summary>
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

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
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
        /// Month.Id and Year.Id are read as the calendar month and year numbers; a null assignment
        /// is replaced by an empty object before the expiry date is recomputed.
        /// </summary>
        public PrivoLia.CommonMstData Month
        {
            get { return month; }
            set
            {
                month = value;
                FirePropertyChanges("Month");
            }
        }
        public PrivoLia.CommonMstData Year
        {
            get { return year; }
            set
            {
                year = value;
                FirePropertyChanges("Year");
            }
        }
        public decimal AvailQty
        {
            get { return availQty; }
            set
            {
                availQty = value;
                FirePropertyChanges("AvailQty");
            }
        }
        /// <summary>
        /// Same pattern as VATRate, producing ST as a percentage of CPValue.
        /// </summary>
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
        /// <summary>
        /// Backing fields start at zero, empty strings or fresh CommonMstData objects, so a new
        /// row's getters return no null references. Field initializers bypass the setters, so
        /// construction starts no recalculation.
        /// </summary>
        private string barcode = string.Empty;
        private string pluCode = string.Empty;
        private string enCode = string.Empty;
        private decimal basicCost = 0;
        private decimal costPrice = 0;
        private decimal mrp = 0;
        private decimal salesDiscount = 0;
        private decimal salesPrice = 0;
        private decimal wsPrice = 0;
        private decimal qty = 0;
        private decimal freeQty = 0;
        private decimal cpValue = 0;
        private decimal disc1Percentage = 0;
        private decimal disc2Percentage = 0;
        private decimal cdPercentage = 0;
        private decimal cashDisc = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private string remarks = string.Empty;
        private decimal skuQOH = 0;
        private decimal pluQty = 0;
        /// <summary>
        /// Placeholder meaning no expiry chosen; SetExpiryDateByMonthAndYear resets the date to
        /// this same value when month or year is missing.
        /// </summary>
        private DateTime expiryDate = Convert.ToDateTime("1800-01-01 00:00:00.000");
        private decimal disc1 = 0;
        private decimal disc2 = 0;
        private decimal gross = 0;
        private decimal net = 0;
        private PrivoLia.CommonMstData product = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData unit = new PrivoLia.CommonMstData();
        private int isSerialNoProduct = 0;
        private bool btnNewClicked = false;
        private string skuCode = string.Empty;
        private string shortDesc = string.Empty;
        private PrivoLia.CommonMstData cShortDesc = new PrivoLia.CommonMstData();
        private string longDesc = string.Empty;
        private PrivoLia.CommonMstData month = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData year = new PrivoLia.CommonMstData();
        private decimal availQty = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal calCPVal = 0;
        private decimal cpPerQty = 0;
        private decimal cessRate = 0;
        private decimal cess = 0;
        /// <summary>
        /// Tax type of the rate record that SetProductTaxes last applied; it is public so callers
        /// can read it after CPValue changes.
        /// </summary>
        public int taxTypeId = 0;
        private string hSN = string.Empty;
        private decimal diff = 0;
        private decimal marginPercentage = 0;
        private decimal grossMinusDisc = 0;
        /// <summary>
        /// Posting account ids, copied from the matched tax rate only when that rate's
        /// DoesNotPostToPurchaseAccount flag is set; otherwise they keep their earlier values,
        /// starting at 0.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        public long BEDAccountId = 0;
        public long CessAccountId = 0;
        private PrivoLia.CommonMstData color = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData size = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData brand = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData category = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData subCategory = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData type = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData subType = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData style = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData variant = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData rack = new PrivoLia.CommonMstData();
        private string styleNo = string.Empty;
        private int uPLUG = 0;
        /// <summary>
        /// Starts with an empty handler, so raising the event works even when no listener is
        /// attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// The view model is kept for its header data; a null one makes the CPValue,
        /// assessable-value and tax-rate paths throw NullReferenceException.
        /// </summary>
        public RetailPurchaseVouchersBarcodePropertiesData(RetailPurchaseVouchersViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new PrivoLia.MasterPropertiesHelper();
        }
        /// <summary>
        /// Re-entry guard shared by the CDPercentage and CashDisc branches. Each branch sets it
        /// before changing the other property and clears it afterwards, so the nested notification
        /// skips its own recalculation instead of recursing back.
        /// </summary>
        bool hitCashDisc = false;
        /// <summary>
        /// Raises PropertyChanged first, then runs the dependent recalculation for that property
        /// name. Dependents are set through their properties, so each one fires its own
        /// notification and branch, and one edit can chain several levels deep. Listeners see the
        /// original change before its dependents update.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Assigning the replacement re-enters this method with a non-null Product, so
                    // the guard runs only once.
                    if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            this.Product = new PrivoLia.CommonMstData();
                        }
                    }
                    // Gross is set through its property so that the cash discount and assessable
                    // value follow it; SalesPrice is refreshed last from the new BasicCost.
                    if (propertyName == "BasicCost")
                    {
                        this.CostPrice = this.basicCost - ((this.basicCost * cdPercentage) / 100);
                        Gross = this.qty * this.basicCost;
                        SetSalesRateBasedOnBasicCost();
                    }
                    else if (propertyName == "Gross")
                    {
                        // Setting CashDisc enters its own branch, which derives CDPercentage back
                        // from it. With a positive Gross this gives the same percent: Gross 1000
                        // at 2% gives CashDisc 20, and 100 × 20 / 1000 = 2. The assessable value
                        // is then recomputed here as well.
                        this.CashDisc = (this.gross * this.cdPercentage) / 100;
                        CalculationOfAssVal();
                    }
                    else if (propertyName == "Qty")
                    {
                        this.Gross = this.qty * this.basicCost;
                    }
                    else if (propertyName == "Disc1Percentage" || propertyName == "Disc2Percentage")
                    {
                    }
                    else if (propertyName == "CDPercentage")
                    {
                        // While the flag is up, the CashDisc assignment below skips its own
                        // branch, so it does not derive CDPercentage again from the amount this
                        // branch just produced.
                        if (!hitCashDisc)
                        {
                            hitCashDisc = true;
                            this.CostPrice = this.basicCost - ((this.basicCost * cdPercentage) / 100);
                            this.CashDisc = (this.gross * this.cdPercentage) / 100;
                            CalculationOfAssVal();
                            hitCashDisc = false;
                        }
                    }
                    else if (propertyName == "CashDisc")
                    {
                        if (!hitCashDisc)
                        {
                            hitCashDisc = true;
                            // Skipping the division when Gross is 0 avoids a
                            // DivideByZeroException; CDPercentage then keeps its old value, and
                            // CostPrice is still recomputed from it.
                            if(gross > 0)
                            this.CDPercentage = 100 * this.cashDisc / this.gross;
                            this.CostPrice = this.basicCost - ((this.basicCost * cdPercentage) / 100);
                            CalculationOfAssVal();
                            hitCashDisc = false;
                        }
                    }
                    else if (propertyName == "VATRate")
                    {
                        this.VAT = (this.cpValue * this.vatRate) / 100;
                        this.Net = this.cpValue + this.vat + this.cst + this.st;
                        if (qty > 0)
                            this.CPPerQty = this.net / qty;
                        else
                            this.CPPerQty = 0;
                    }
                    else if (propertyName == "CSTRate")
                    {
                        this.CST = (this.cpValue * this.cstRate) / 100;
                        this.Net = this.cpValue + this.vat + this.cst + this.st;
                        if (qty > 0)
                            this.CPPerQty = this.net / qty;
                        else
                            this.CPPerQty = 0;
                    }
                    else if (propertyName == "STRate")
                    {
                        this.ST = (this.cpValue * this.stRate) / 100;
                        this.Net = this.cpValue + this.vat + this.cst + this.st;
                        if (qty > 0)
                            this.CPPerQty = this.net / qty;
                        else
                            this.CPPerQty = 0;
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        this.Cess = (this.cpValue * this.cessRate) / 100;
                        // Unlike the other rate branches, this sum includes Cess.
                        this.Net = this.cpValue + this.vat + this.cst + this.st + this.cess;
                        if (qty > 0)
                            this.CPPerQty = this.net / qty;
                        else
                            this.CPPerQty = 0;
                    }
                    else if (propertyName == "CPValue")
                    {
                        // SetTaxRates runs first, and each rate it assigns fires its own branch;
                        // the lines below then recompute every tax amount and Net together from
                        // the final rates.
                        SetTaxRates();

                        this.VAT = (this.cpValue * this.vatRate) / 100;
                        this.CST = (this.cpValue * this.cstRate) / 100;
                        this.ST = (this.cpValue * this.stRate) / 100;
                        this.Cess = (this.cpValue * this.cessRate) / 100;
                        this.Net = this.cpValue + this.vat + this.cst + this.st + this.cess;
                        // Inclusive means Gross already contains tax. Example: Gross 1180, no
                        // discounts, VAT 9 and ST 9 give CPValue 1000, VAT 90 and ST 90, so dt =
                        // 1180 − 1180 = 0, Diff = 1000 and Net = 1180.
                        if (_viewModel._headerData.Inclusive)
                        {
                            decimal dt = this.gross - this.disc1 - this.disc2 - this.cashDisc - (cpValue + st + vat + cst + cess);
                            this.Diff = Math.Round(this.cpValue + dt, 2);
                            this.Net = Math.Round(this.cpValue + this.vat + this.cst + this.st + this.cess);
                        }
                        if (qty > 0)
                            this.CPPerQty = this.net / qty;
                        else
                            this.CPPerQty = 0;
                    }
                    else if (propertyName.Equals("SKUCode"))
                    {
                        if (!string.IsNullOrEmpty(this.SKUCode))
                        {
                            if (!string.IsNullOrEmpty(this.ShortDesc))
                            {
                                this.ShortDesc = string.Empty;
                            }
                            if (!string.IsNullOrEmpty(this.LongDesc))
                            {
                                this.LongDesc = string.Empty;
                            }
                        }
                    }
                    else if (propertyName.Equals("ShortDesc"))
                    {
                        if (!string.IsNullOrEmpty(this.ShortDesc))
                        {
                            if (!string.IsNullOrEmpty(this.LongDesc))
                            {
                                this.LongDesc = string.Empty;
                            }
                            if (!string.IsNullOrEmpty(this.SKUCode))
                            {
                                this.SKUCode = string.Empty;
                            }
                        }
                    }
                    else if (propertyName.Equals("LongDesc"))
                    {
                        if (!string.IsNullOrEmpty(this.LongDesc))
                        {
                            if (!string.IsNullOrEmpty(this.SKUCode))
                            {
                                this.SKUCode = string.Empty;
                            }
                            if (!string.IsNullOrEmpty(this.ShortDesc))
                            {
                                this.ShortDesc = string.Empty;
                            }
                        }
                    }
                    else if (propertyName.Equals("Month"))
                    {
                        // Replacing null first keeps SetExpiryDateByMonthAndYear from reading Id
                        // on a null Month; the same applies to Year below.
                        if (this.Month == null)
                        {
                            this.Month = new PrivoLia.CommonMstData();
                        }
                        SetExpiryDateByMonthAndYear();
                    }
                    else if (propertyName.Equals("Year"))
                    {
                        if (this.Year == null)
                        {
                            this.Year = new PrivoLia.CommonMstData();
                        }
                        SetExpiryDateByMonthAndYear();
                    }
                    else if (propertyName == "CShortDesc")
                    {
                        if (CShortDesc == null)
                            CShortDesc = new PrivoLia.CommonMstData();
                    }
                    else if (propertyName == "MarginPercentage")
                    {
                        SetSalesRateBasedOnBasicCost();
                    }
                }
            }
        }

        /// <summary>
        /// Applies the margin as a markup on BasicCost, rounded to a whole unit away from zero.
        /// Example: BasicCost 85 at margin 10 gives 93.5, which becomes 94. Margins at or below
        /// 0.01 leave SalesPrice untouched.
        /// </summary>
        private void SetSalesRateBasedOnBasicCost()
        {
            string str = "0.01";
            decimal val = Convert.ToDecimal(str);
            if (marginPercentage > val)
            {
                this.SalesPrice = Decimal.Round(
                 basicCost + ((basicCost) * MarginPercentage) / 100, 0, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Sets ExpiryDate to the last day of the chosen month: the day count comes from
        /// DaysInMonth, and the text is parsed back with the invariant "d-M-yyyy" pattern, so month
        /// 4 yields day 30. DaysInMonth throws ArgumentOutOfRangeException when the month is
        /// outside 1–12 or the year is outside 1–9999.
        /// </summary>
        public void SetExpiryDateByMonthAndYear()
        {
            if (Month.Id > 0 && Year.Id > 0)
            {
                int days = 0;
                string strDate = string.Empty;
                int chosenYear = Convert.ToInt32(Year.Id);
                int chosenMonth = Convert.ToInt32(Month.Id);
                days = DateTime.DaysInMonth(chosenYear, chosenMonth);
                strDate = days.ToString() + "-" + chosenMonth.ToString() + "-" + chosenYear.ToString();
                this.ExpiryDate = DateTime.ParseExact(strDate, "d-M-yyyy", CultureInfo.InvariantCulture);
            }
            else
                this.ExpiryDate = Convert.ToDateTime("1800-01-01 00:00:00.000");
        }



        /// <summary>
        /// Net of all three discounts; in inclusive mode it divides out the combined rate. Example:
        /// 1180 × 100 / (100 + 9 + 9) = 1000. With all rates at zero the divisor is 100, and both
        /// paths give the same value.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return ((gross - disc1 - disc2 - cashDisc) * 100) / (100 + vatRate + cstRate + stRate + cessRate);
            }
            else
                return gross - disc1 - disc2 - cashDisc;
        }

        /// <summary>
        /// Looks up tax entries for the product, and if it has none and group-wise taxes are
        /// enabled, for its parent. It zeroes all four rates when the header has no tax class or no
        /// entries are found. Each zero assignment still fires its rate branch, so the tax amounts
        /// and Net are recomputed to match.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = this._viewModel._headerData.Date;
            PrivoLia.CommonMstData taxClass = this._viewModel._headerData.TaxClass;
            if (taxClass.Id > 0)
            {
                List<ItemTaxesData> taxesDataSource = _mph.GetMstTaxesDataByGivenId(this.Product.Id);
                if (taxesDataSource != null && taxesDataSource.Count > 0)
                    SetProductTaxes(headerDate, taxClass, taxesDataSource);
                else
                {
                    if (TalleTor.Constants.LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        taxesDataSource = _mph.GetMstTaxesDataByGivenId(this.Product.ParentId);
                        if (taxesDataSource != null && taxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, taxesDataSource);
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
        /// <summary>
        /// Chooses the tax entry that applies on the header date for the header's tax class and
        /// copies its rates into the four rate properties. A matching record must also exist in the
        /// session's tax-rate list; if none does, every rate becomes 0.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, PrivoLia.CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Keeps entries already effective on the header date for this tax class, newest first,
            // so taxList[0] is the most recent one in force.
            IEnumerable<ItemTaxesData> sortedTaxesData =
                                        from vd in taxesDataSource
                                        orderby vd.EffectiveFrom descending
                                        where vd.EffectiveFrom <= headerDate && vd.TaxClass.Id.Equals(taxClass.Id)
                                        select vd;
            List<ItemTaxesData> taxList = sortedTaxesData.ToList();
            if (taxList != null && taxList.Count > 0 && TalleTor.Constants.LoginUserSession._taxRatesDataList.Count > 0)
            {
                // Resolves the chosen entry to its full rate record in the session list by id; the
                // first match wins.
                List<TalleTor.DataModel.TaxRatesData> tr = TalleTor.Constants.LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (tr != null && tr.Count > 0)
                {
                    var taxRate = tr[0];
                    taxTypeId = taxRate.TaxTypeId;
                    TalleTor.Helpers.GSTHelper gsth = new TalleTor.Helpers.GSTHelper();
                    // Three shapes: GST splits the rate between VATRate and STRate through the
                    // helper's return value and out parameter, IGST puts it all in CSTRate, and
                    // any other type copies VAT, CST and ST directly. Cess comes from EdCessRate
                    // only for the two GST types.
                    if (gsth.IsGSTTaxTypeId(taxRate))
                    {
                        decimal _STRate;
                        _STRate = 0;
                        this.VATRate = gsth.SetProductGSTTaxes(taxRate, cpValue, qty, out _STRate);
                        this.STRate = _STRate;
                        this.CSTRate = 0;
                        this.CessRate = taxRate.EdCessRate;
                    }
                    else if (gsth.IsIGSTTaxType(taxRate))
                    {
                        this.CSTRate = gsth.SetProductIGSTTaxes(taxRate, cpValue, qty);
                        this.VATRate = 0;
                        this.STRate = 0;
                        this.CessRate = taxRate.EdCessRate;
                    }
                    else
                    {
                        this.VATRate = taxRate.VATRate;
                        this.CSTRate = taxRate.CSTRate;
                        this.STRate = taxRate.STRate;
                        this.CessRate = 0;
                    }
                    // Account ids are replaced only when this flag is set; otherwise the earlier
                    // ids stay.
                    if (taxRate.DoesNotPostToPurchaseAccount)
                    {
                        this.BEDAccountId = taxRate.BEDAccountIdForPurchase;
                        this.STAccountId = taxRate.ServiceTaxAccountIdForPurchase;
                        this.EdCessAccountId = taxRate.EdCessAccountIdForPurchase;
                        this.SHEdCessAccountId = taxRate.SHEdCessAccountIdForPurchase;
                        this.VATAccountId = taxRate.VATAccountIdForPurchase;
                        this.CSTAccountId = taxRate.CSTAccountIdForPurchase;
                        this.CessAccountId = taxRate.EdCessAccountIdForPurchase;
                    }
                }
                else
                {
                    this.VATRate = 0;
                    this.CSTRate = 0;
                    this.STRate = 0;
                    this.CessRate = 0;
                    taxTypeId = 0;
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

        /// <summary>
        /// Rounds the assessable value to 2 places with Math.Round's half-to-even rule (1000.005
        /// becomes 1000.00) and assigns it to CPValue, which reloads the taxes and rebuilds Net and
        /// CPPerQty.
        /// </summary>
        public void CalculationOfAssVal()
        {
                decimal grossAmt = GetAssessableValue();
                this.CPValue = Math.Round(grossAmt, 2);
        }
    }
}
