/*
 * Holds one body row of a laundry receipt or cancellation voucher and keeps its derived amounts in
 * step as values are entered. Apart from RNo and the tax account id fields, every property setter
 * stores its value and calls FirePropertyChanged. That method raises PropertyChanged and then runs
 * a branch chosen by the property name. Those branches assign further properties, so one edit
 * ripples onward: Product sets Unit, prices and tax rates; Qty or Rate sets Gross, Disc and
 * GrossMinusDisc; a rate change resets CalcAssVal; CalcAssVal sets the taxes, AssVal and Net, then
 * asks the view model to refresh its footer. The owning LaundryReceiptsViewModel supplies the
 * header date, price list, tax class, inclusive flag, branch, menu id and footer rates that these
 * branches read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// Setters never compare the new value with the old one. Assigning the same value again still
    /// raises the event and reruns the whole dependent chain, and the code below relies on this.
    /// For example, SetRateMRPAndDiscRateByChangeOfProductOrUnit assigns Rate so that Gross is
    /// recomputed even when the price is unchanged.
    /// </summary>
    public class LaundryReceiptsBodyData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model, stored by the constructor. Nearly every branch of FirePropertyChanged
        /// and each rate, tax and balance helper reads its _headerData, _footerData or _menuItemId,
        /// or calls UpdateFooterData. The CancelQty branch is the only path that checks it for null
        /// first.
        /// </summary>
        private LaundryReceiptsViewModel _viewModel;

        /// <summary>
        /// Plain auto-property: it raises no notification, and no recalculation reads it.
        /// </summary>
        public int RNo { get; set; }

        private string service = string.Empty;

        private decimal amount = 0;

        private string lineInfo = string.Empty;

        private string imagePath = string.Empty;

        private string description = string.Empty;

        private decimal balance = 0;

        private string productGroup = string.Empty;

        private string productBrand = string.Empty;

        private string productCategory = string.Empty;

        private string productSubCategory = string.Empty;

        private string productType = string.Empty;

        private string productSubType = string.Empty;

        private string productStyle = string.Empty;

        private string productVariant = string.Empty;

        /// <summary>
        /// The master-data references start as new objects rather than null, so the branches below
        /// can read their Id before anything is chosen. The matching branches also turn a null
        /// assignment back into a new empty object.
        /// </summary>
        private CommonMstData color = new CommonMstData();

        private CommonMstData size = new CommonMstData();

        private CommonMstData unit = new CommonMstData();

        private ItemMstData product = new ItemMstData();

        private PartyMstData contraAccount = new PartyMstData();

        private CommonMstData location = new CommonMstData();

        private CommonMstData executive = new CommonMstData();

        /// <summary>
        /// PendingTypeId, PendingVNo and PendingId are only stored and notified here. PendingQty is
        /// the one pending field the code reads: it caps CancelQty in the cancel menu.
        /// </summary>
        private int pendingTypeId;

        private string pendingVNo = string.Empty;

        private long pendingId;

        private decimal pendingQty = 0;

        private decimal pendingBalanceQty = 0;

        /// <summary>
        /// Conversion factor from the selected Unit to the product's base unit, set by the Unit
        /// branch. QtyInBase is always recomputed as qty times cf, so a zero factor gives a zero
        /// base quantity.
        /// </summary>
        private decimal cf = 0;

        private decimal qty = 0;

        private decimal qtyInBase = 0;

        private decimal mrp = 0;

        private decimal mrpAmount = 0;

        private decimal rate = 0;

        private decimal gross = 0;

        private decimal discRate = 0;

        private decimal disc = 0;

        /// <summary>
        /// Gross less the percentage discount. It is the inclusive amount that the inclusive
        /// reconciliation in the CalcAssVal branch balances against, and the value passed to the
        /// GST helper.
        /// </summary>
        private decimal grossMinusDisc = 0;

        /// <summary>
        /// AssVal is the assessable value after the inclusive adjustment in the CalcAssVal branch.
        /// calcAssVal is the rounded pre-tax value whose change triggers the tax computation.
        /// </summary>
        private decimal assVal = 0;

        private decimal stRate = 0;

        private decimal st = 0;

        private decimal edCessRate = 0;

        private decimal edCess = 0;

        private decimal shEdCessRate = 0;

        private decimal shEdCess = 0;

        private decimal totalST = 0;

        private decimal vatRate = 0;

        private decimal vat = 0;

        private decimal cstRate = 0;

        private decimal cst = 0;

        private decimal net = 0;

        private string lastVNo = string.Empty;

        private decimal mrpMinusRate = 0;

        private decimal mrpAmountMinusGross = 0;

        private decimal serviceChargeRate = 0;

        private decimal serviceCharges = 0;

        private decimal totalTaxes = 0;

        private string hSN = string.Empty;

        private string narration1 = string.Empty;

        /// <summary>
        /// These five public fields are filled only by SetProductTaxes and raise no notification.
        /// When the rates are zeroed because no tax entry matches, they keep whatever ids they held
        /// before.
        /// </summary>
        public long VATAccountId = 0;

        public long CSTAccountId = 0;

        public long STAccountId = 0;

        public long EdCessAccountId = 0;

        public long SHEdCessAccountId = 0;

        private string lrNo = string.Empty;

        private decimal lrQty = 0;

        private decimal cancelQty = 0;

        private decimal cancelQtyInBase = 0;

        private CommonMstData reason = new CommonMstData();

        private decimal calcAssVal = 0;

        public string HSN
        {
            get { return hSN; }
            set
            {
                hSN = value;
                FirePropertyChanged("HSN");
            }
        }

        public decimal TotalTaxes
        {
            get { return totalTaxes; }
            set
            {
                totalTaxes = value;
                FirePropertyChanged("TotalTaxes");
            }
        }

        public decimal ServiceChargeRate
        {
            get { return serviceChargeRate; }
            set
            {
                serviceChargeRate = value;
                FirePropertyChanged("ServiceChargeRate");
            }
        }

        public decimal ServiceCharges
        {
            get { return serviceCharges; }
            set
            {
                serviceCharges = value;
                FirePropertyChanged("ServiceCharges");
            }
        }

        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set
            {
                mrpAmountMinusGross = value;
                FirePropertyChanged("MRPAmountMinusGross");
            }
        }

        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set
            {
                mrpMinusRate = value;
                FirePropertyChanged("MRPMinusRate");
            }
        }

        public string Service
        {
            get { return service; }
            set
            {
                service = value;
                FirePropertyChanged("Service");
            }
        }

        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }

        public ItemMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }

        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }

        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }

        public string ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;
                FirePropertyChanged("ProductBrand");
            }
        }

        public string ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
                FirePropertyChanged("ProductCategory");
            }
        }

        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;
                FirePropertyChanged("ProductSubCategory");
            }
        }

        public string ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                FirePropertyChanged("ProductType");
            }
        }

        public string ProductSubType
        {
            get { return productSubType; }
            set
            {
                productSubType = value;
                FirePropertyChanged("ProductSubType");
            }
        }

        public string ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value;
                FirePropertyChanged("ProductStyle");
            }
        }

        public string ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value;
                FirePropertyChanged("ProductVariant");
            }
        }

        public PartyMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }

        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }

        public int PendingTypeId
        {
            get { return pendingTypeId; }
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
            }
        }

        public string PendingVNo
        {
            get { return pendingVNo; }
            set
            {
                pendingVNo = value;
                FirePropertyChanged("PendingVNo");
            }
        }

        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }

        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanged("PendingBalanceQty");
            }
        }

        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                FirePropertyChanged("CF");
            }
        }

        /// <summary>
        /// Assigning Qty runs the same branch as Rate: QtyInBase, Gross, discount, MRP figures and,
        /// through GrossMinusDisc, the tax rates and totals.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }

        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }

        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }

        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        /// <summary>
        /// Written only by the CalcAssVal branch; it has no branch of its own.
        /// </summary>
        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        public decimal STRate
        {
            get { return stRate; }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        public decimal EdCessRate
        {
            get { return edCessRate; }
            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate");
            }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }

        public decimal SHEdCess
        {
            get { return shEdCess; }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }

        public decimal TotalST
        {
            get { return totalST; }
            set
            {
                totalST = value;
                FirePropertyChanged("TotalST");
            }
        }

        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }

        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal CSTRate
        {
            get { return cstRate; }
            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate");
            }
        }

        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        /// <summary>
        /// Central trigger for the tax figures. Every rate, discount and quantity path ends by
        /// assigning this, and its branch produces VAT, CST, ST, cesses, AssVal, Net,
        /// ServiceCharges and TotalTaxes.
        /// </summary>
        public decimal CalcAssVal
        {
            get { return calcAssVal; }
            set
            {
                calcAssVal = value;
                FirePropertyChanged("CalcAssVal");
            }
        }

        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanged("LRNo");
            }
        }

        public CommonMstData Reason
        {
            get { return reason; }
            set
            {
                reason = value;
                FirePropertyChanged("Reason");
            }
        }

        public decimal LRQty
        {
            get { return lrQty; }
            set
            {
                lrQty = value;
                FirePropertyChanged("LRQty");
            }
        }

        /// <summary>
        /// In the cancel menu, assigning this caps it at PendingQty and recomputes the cancel
        /// gross. In other menus it is only stored and notified.
        /// </summary>
        public decimal CancelQty
        {
            get { return cancelQty; }
            set
            {
                cancelQty = value;
                FirePropertyChanged("CancelQty");
            }
        }

        public decimal CancelQtyInBase
        {
            get { return cancelQtyInBase; }
            set
            {
                cancelQtyInBase = value;
                FirePropertyChanged("CancelQtyInBase");
            }
        }

        /// <summary>
        /// Starting with an empty handler means the event always has a target, even before any view
        /// subscribes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// The view model is captured once and never replaced. The row cannot compute prices, taxes
        /// or balances without it.
        /// </summary>
        public LaundryReceiptsBodyData(LaundryReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        /// <summary>
        /// Raises the change event first, then runs the recalculation for that property. Names are
        /// compared ordinally. A name with no branch, such as "Gross", "Net" or "ImagePath", only
        /// raises the event. The method is public, so a caller can rerun a branch directly; for
        /// example, passing "CalcAssVal" recomputes the taxes and footer without changing any
        /// input.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name neither raises the event nor recalculates anything.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    // Unrounded assessable value. The taxes are computed from this unrounded
                    // figure, and only CalcAssVal and AssVal store a rounded copy.
                    decimal grossVal;

                    if (propertyName.Equals("Product"))
                    {
                        // Assigning a new item goes back through the setter, so this method
                        // re-enters with "Product" for the empty item before the outer call
                        // carries on.
                        if (Product == null)
                        {
                            Product = new ItemMstData();
                        }

                        if (Product != null)
                        {
                            // Copies display data from the item through the backing field, which
                            // now holds the assigned or replacement item.
                            ImagePath = product.ImagePath;

                            Description = product.BaseData.Description;

                            HSN = product.HSN;

                            SetProductAttributes(product);

                            // Company option: when it is on, the product name replaces any line
                            // text already typed.
                            if (LoginUserOptions.CopyProductNameToLineInfoInSales)
                            {
                                LineInfo = product.BaseData.Name;
                            }

                            // The product's preferred sales unit wins when it has a positive id;
                            // otherwise the base unit is used. Assigning Unit runs the Unit
                            // branch, which sets CF and loads prices for that unit.
                            if (Product.PreferencesData.SalesUnit.Id > 0)
                            {
                                Unit = product.PreferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = product.BaseUnit;
                            }

                            // Loads prices for the product and the unit just chosen. Tax rates are
                            // set afterwards because SetTaxRates passes grossMinusDisc and the
                            // quantity to the GST helper, and the Rate and DiscRate assignments
                            // here recompute them first.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();

                            SetTaxRates();
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            this.CF = 0m;
                            this.Qty = 0;
                            this.MRP = 0m;
                            this.Rate = 0m;
                            this.DiscRate = 0m;
                            this.Disc = 0m;
                            this.VATRate = 0m;
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ContraAccount"))
                    {
                        // A changed party reruns SetTaxRates. When a tax rate posts to the sales
                        // account, all five tax account ids are taken from ContraAccount.
                        if (ContraAccount == null)
                        {
                            ContraAccount = new PartyMstData();
                        }

                        if (ContraAccount != null)
                        {
                            SetTaxRates();
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }

                        // If no alternative unit matches, CF stays 0.
                        if (this.Product.BaseUnit.Id == this.Unit.Id)
                        {
                            // The base unit converts one to one.
                            this.CF = 1;
                        }
                        else
                        {
                            this.CF = 0;
                            // The first alternative unit whose id matches supplies the factor. For
                            // example, an alternative with factor 12 makes CF 12, and a Qty of 2
                            // then gives QtyInBase 24 through the CF branch.
                            foreach (var d in product.AlternativeUnitsDataSource)
                            {
                                if (d.AlternativeUnit.Id == this.Unit.Id)
                                {
                                    this.CF = d.ConversionFactor;

                                    break;
                                }
                            }
                        }
                        // Price rows are filtered by unit, so a unit change reloads MRP, Rate and
                        // DiscRate. The Rate assignment there then recomputes Gross with the new
                        // CF.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Only the base quantity follows CF. Gross waits for the next Qty or Rate
                        // assignment.
                        this.QtyInBase = this.qty * this.cf;
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Computed before Gross because GetGross may multiply the base quantity
                        // instead of Qty.
                        this.QtyInBase = this.qty * this.cf;

                        // For example, Qty 3 at Rate 100 with DiscRate 10 gives Gross 300, Disc
                        // 30.00 and GrossMinusDisc 270. With no taxes and a non-inclusive header,
                        // CalcAssVal is 270.
                        this.Gross = GetGross();

                        // Assigning Disc runs the Disc branch, which already sets GrossMinusDisc
                        // and CalcAssVal. The next lines repeat them with the same inputs.
                        this.Disc = decimal.Round(gross * discRate / 100, 2);

                        // Uses the unrounded percentage, not the rounded Disc. Assigning it runs
                        // SetTaxRates through the GrossMinusDisc branch.
                        this.GrossMinusDisc = this.gross - (((this.gross * this.discRate) / 100));

                        grossVal = this.GetAssessableValue();

                        this.CalcAssVal = Math.Round(grossVal, 2);

                        // MRP figures use Qty, not the base quantity. With MRP 120, Rate 100 and
                        // Qty 3: MRPMinusRate 20, MRPAmount 360, and with Gross 300,
                        // MRPAmountMinusGross 60.
                        this.MRPMinusRate = this.mrp - this.rate;

                        this.MRPAmount = this.qty * this.mrp;
                        this.MRPAmountMinusGross = this.MRPAmount - this.Gross;
                    }
                    else if (propertyName.Equals("MRP"))
                    {
                        // An MRP change touches only these display figures. Gross and the taxes
                        // depend on Rate, not MRP.
                        this.MRPMinusRate = this.mrp - this.rate;

                        this.MRPAmount = this.qty * this.mrp;
                        this.MRPAmountMinusGross = this.MRPAmount - this.Gross;
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // The discount is recomputed from the current Gross. Gross itself is not
                        // recomputed here, and the Disc assignment then refreshes GrossMinusDisc
                        // and CalcAssVal.
                        if (this.DiscRate != decimal.Zero)
                        {
                            this.Disc = decimal.Round(gross * discRate / 100, 2);
                        }
                        else
                        {
                            this.Disc = 0;
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // GrossMinusDisc is always derived from DiscRate. GetAssessableValue
                        // decides whether the Disc amount or the rate is used.
                        this.GrossMinusDisc = this.gross - (((this.gross * this.discRate) / 100));

                        grossVal = this.GetAssessableValue();

                        this.CalcAssVal = Math.Round(grossVal, 2);
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // In an inclusive header, every tax rate enters the divisor in
                        // GetAssessableValue, so each rate change recomputes CalcAssVal and,
                        // through it, the taxes.
                        grossVal = this.GetAssessableValue();

                        this.CalcAssVal = Math.Round(grossVal, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        grossVal = this.GetAssessableValue();

                        this.CalcAssVal = Math.Round(grossVal, 2);
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // SetTaxRates is rerun because the GST helper receives the discounted
                        // amount, so a change in it can change VATRate and STRate.
                        this.SetTaxRates();
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        grossVal = this.GetAssessableValue();

                        this.CalcAssVal = Math.Round(grossVal, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        grossVal = this.GetAssessableValue();

                        this.CalcAssVal = Math.Round(grossVal, 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        grossVal = this.GetAssessableValue();

                        this.CalcAssVal = Math.Round(grossVal, 2);
                    }
                    else if (propertyName.Equals("ServiceChargeRate"))
                    {
                        // ServiceChargeRate does not enter GetAssessableValue. This reassignment
                        // only reruns the CalcAssVal branch, whose ServiceCharges line uses the
                        // footer rate.
                        grossVal = this.GetAssessableValue();

                        this.CalcAssVal = Math.Round(grossVal, 2);
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // Recomputed here instead of reading calcAssVal, so the taxes start from
                        // the unrounded value. Non-inclusive example: value 270 at VAT 5 gives VAT
                        // 13.50, AssVal 270 and Net 283.50.
                        grossVal = this.GetAssessableValue();

                        this.VAT = Math.Round((grossVal * this.vatRate) / 100, 2);
                        this.CST = Math.Round((grossVal * this.cstRate) / 100, 2);
                        this.ST = Math.Round((grossVal * this.stRate) / 100, 2);
                        // Both cesses are percentages of the already rounded ST, not of the
                        // assessable value.
                        this.EdCess = Math.Round((this.st * this.edCessRate) / 100, 2);
                        this.SHEdCess = Math.Round((this.st * this.shEdCessRate) / 100, 2);

                        if (_viewModel._headerData.Inclusive == true)
                        {
                            // The inclusive path balances the row so that AssVal plus the taxes
                            // equals GrossMinusDisc. Example: Gross 100 at VAT 5 gives value
                            // 95.238095 and VAT 4.76; diff is 0.001905, AssVal 95.24 and Net
                            // 100.00.
                            var diff = this.grossMinusDisc - (grossVal + this.st + this.edCess + this.shEdCess + this.vat + this.cst);

                            this.AssVal = Math.Round(grossVal + diff, 2);

                            this.Net = Math.Round(this.assVal + this.st + this.edCess + this.shEdCess + this.vat + this.cst, 2);
                        }
                        else
                        {
                            // Without the inclusive flag, the taxes are added on top of the
                            // rounded assessable value.
                            this.AssVal = Math.Round(grossVal, 2);

                            this.Net = Math.Round(grossVal + this.st + this.edCess + this.shEdCess + this.vat + this.cst, 2);
                        }

                        // Uses the footer's service charge rate, not this row's ServiceChargeRate,
                        // and the result is not rounded.
                        ServiceCharges = net * _viewModel._footerData.ServiceChargeRate / 100;

                        TotalTaxes = this.st + this.edCess + this.shEdCess + this.vat + this.cst;

                        // Called last, after every row figure above has been assigned.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("ST") || propertyName.Equals("EdCess") || propertyName.Equals("SHEdCess"))
                    {
                        // Assigning any of the three service-tax parts updates their sum.
                        this.TotalST = this.st + this.edCess + this.shEdCess;
                    }
                    else if (propertyName.Equals("Location"))
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }

                        if (Location != null)
                        {
                            // Stock balance for the header's branch and this row's location, taken
                            // from the product's balance rows.
                            Balance = GetBalanceByBodyWiseLocation(_viewModel._headerData.Branch.BaseData.Id, Location.Id);
                        }
                    }
                    else if (propertyName.Equals("Executive"))
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CancelQty")
                    {
                        // Cancellation amounts are recalculated only in the standalone cancel-bill
                        // menu; elsewhere CancelQty has no effect on the amounts.
                        if (_viewModel != null && _viewModel._menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.LaundryCancelStandaloneBill))
                        {
                            if (this.CancelQty != decimal.Zero)
                            {
                                // A quantity above what is still pending is reset to zero. That
                                // assignment re-enters this branch and clears the cancel amounts.
                                // For example, PendingQty 4 and CancelQty 6 end with CancelQty 0
                                // and Gross 0.
                                if (PendingQty < CancelQty)
                                {
                                    CancelQty = 0;
                                }

                                // A negative entry passes the zero check but fails this test, so
                                // nothing is recalculated for it.
                                if (CancelQty > 0)
                                {
                                    CancelQtyInBase = cancelQty * cf;

                                    // The cancel gross is CancelQty times Rate, whatever the
                                    // base-quantity option says. For example, CancelQty 2 at Rate
                                    // 50 gives Gross 100.
                                    Gross = cancelQty * rate; 

                                    this.GrossMinusDisc = this.gross - (((this.gross * this.discRate) / 100));

                                    grossVal = this.GetAssessableValue();

                                    this.CalcAssVal = Math.Round(grossVal, 2);
                                }
                            }
                            else
                            {
                                // A zero cancel quantity clears Gross, so GrossMinusDisc becomes
                                // zero as well.
                                CancelQtyInBase = 0;
                                Gross = 0;
                                this.GrossMinusDisc = this.gross - (((this.gross * this.discRate) / 100));
                            }
                        }
                    }
                    else if (propertyName == "Reason")
                    {
                        if (Reason == null)
                        {
                            Reason = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the balance row for the branch and location, widening the int ids to long, and
        /// returns the first match's balance. It returns zero when the product has no balance rows
        /// or none match.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(int branchId, int locationId)
        {
            if (Product.BalanceData != null && Product.BalanceData.Count > 0)
            {
                var balArr = Product.BalanceData.Where(x => x.BranchId.Equals((long)branchId) && x.LocationId.Equals((long)locationId)).ToList();

                if (balArr != null && balArr.Count > 0)
                {
                    return balArr[0].Balance;
                }
            }

            return decimal.Zero;
        }

        /// <summary>
        /// Same lookup with long ids; this is the overload the Location branch calls with the
        /// header branch id.
        /// </summary>
        public decimal GetBalanceByBodyWiseLocation(long branchId, long locationId)
        {
            if (Product.BalanceData != null && Product.BalanceData.Count > 0)
            {
                var balArr = Product.BalanceData.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId)).ToList();

                if (balArr != null && balArr.Count > 0)
                {
                    return balArr[0].Balance;
                }
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Chooses where the tax rates come from. The product's own tax rows are used first. If it
        /// has none and the company option is on, the parent group product's rows are used.
        /// Otherwise all five rates become zero. Each rate assignment recomputes CalcAssVal, so the
        /// taxes follow automatically.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;

            var headerTaxClass = _viewModel._headerData.TaxClass;

            if (Product.TaxesDataSource.Count > 0)
            {
                SetProductTaxes(headerDate, headerTaxClass, Product.TaxesDataSource);
            }
            else
            {
                if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                {
                    ListHelper helper = new ListHelper();

                    ItemMstData groupProduct = new ItemMstData();

                    // The group is looked up by the product's ParentId. A null result or an id of
                    // zero means no group, and the rates are zeroed.
                    groupProduct = helper.GetProductMstItemMstDataById(Product.BaseData.ParentId);

                    if (groupProduct != null && groupProduct.BaseData.Id > 0)
                    {
                        if (groupProduct.TaxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, headerTaxClass, groupProduct.TaxesDataSource);
                        }
                        else
                        {
                            VATRate = 0;
                            CSTRate = 0;
                            STRate = 0;
                            EdCessRate = 0;
                            SHEdCessRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                        STRate = 0;
                        EdCessRate = 0;
                        SHEdCessRate = 0;
                    }
                }
                else
                {
                    VATRate = 0;
                    CSTRate = 0;
                    STRate = 0;
                    EdCessRate = 0;
                    SHEdCessRate = 0;
                }
            }
        }

        /// <summary>
        /// Picks the tax entry in force on the header date for the header's tax class. It resolves
        /// that entry to a tax rate in the session list, then sets the five rates and the five
        /// posting account ids. Without a matching entry, or a matching rate, the rates are zeroed.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Entries are sorted newest first, and later-dated ones are dropped, so the first
            // remaining entry is the latest one already in effect. Of two entries where the newer
            // one starts after the header date, the older one is chosen.
            var taxArr = (from vd in taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                          where vd.EffectiveFrom <= headerDate
                          where vd.TaxClass.Id.Equals(taxClass.Id)
                          select vd);

            var taxList = taxArr.ToList<ItemTaxesData>();

            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // The session list holds the rate definitions. If it is empty, or the entry's rate
                // id is not in it, the rates are zeroed.
                var taxRateArr = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList<TalleTor.DataModel.TaxRatesData>();

                if (taxRateArr.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData selectedTaxRate = taxRateArr[0];

                    TalleTor.Helpers.GSTHelper helper = new TalleTor.Helpers.GSTHelper();

                    // For GST, VATRate holds the rate returned by the helper and STRate holds the
                    // cess it outputs. CSTRate, EdCessRate and SHEdCessRate are set to zero.
                    if (helper.IsGSTTaxTypeId(selectedTaxRate))
                    {
                        // The sales bill passes Qty to the GST helper. Every other menu, including
                        // cancellation, passes CancelQty.
                        if (_viewModel._menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.LaundrySalesStandaloneBill))
                        {
                            decimal _cess = 0;

                            VATRate = helper.SetProductGSTTaxes(selectedTaxRate, grossMinusDisc, qty, out _cess);

                            STRate = _cess;
                        }
                        else
                        {
                            decimal _cess = 0;

                            VATRate = helper.SetProductGSTTaxes(selectedTaxRate, grossMinusDisc, cancelQty, out _cess);

                            STRate = _cess;
                        }
                        CSTRate = 0;
                        EdCessRate = 0;
                        SHEdCessRate = 0;
                    }
                    else
                    {
                        VATRate = selectedTaxRate.VATRate;
                        CSTRate = selectedTaxRate.CSTRate;
                        STRate = selectedTaxRate.STRate;
                        EdCessRate = selectedTaxRate.EdCessRate;
                        SHEdCessRate = selectedTaxRate.SHEdCessRate;
                    }

                    // When the rate does not post to the sales account, each tax goes to its own
                    // sales tax account from the rate. Otherwise all five ids are the contra
                    // account's id.
                    if (selectedTaxRate.DoesNotPostToSalesAccount == true)
                    {
                        STAccountId = selectedTaxRate.ServiceTaxAccountIdForSales;
                        EdCessAccountId = selectedTaxRate.EdCessAccountIdForSales;
                        SHEdCessAccountId = selectedTaxRate.SHEdCessAccountIdForSales;
                        VATAccountId = selectedTaxRate.VATAccountIdForSales;
                        CSTAccountId = selectedTaxRate.CSTAccountIdForSales;
                    }
                    else
                    {
                        STAccountId = contraAccount.BaseData.Id;
                        EdCessAccountId = contraAccount.BaseData.Id;
                        SHEdCessAccountId = contraAccount.BaseData.Id;
                        VATAccountId = contraAccount.BaseData.Id;
                        CSTAccountId = contraAccount.BaseData.Id;
                    }
                }
                else
                {
                    VATRate = 0;
                    CSTRate = 0;
                    STRate = 0;
                    EdCessRate = 0;
                    SHEdCessRate = 0;
                }
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                EdCessRate = 0;
                SHEdCessRate = 0;
            }
        }

        /// <summary>
        /// Loads MRP, Rate and DiscRate from the product's price rows for the header price list,
        /// header date and selected unit. MRP is set before Rate, so the Rate branch computes the
        /// MRP differences with the new MRP. DiscRate comes last and recomputes Disc on the new
        /// Gross.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;

            long headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (Product.RatesDataSource.Count > 0)
            {
                // Newest effective row first, keeping only rows already in effect for this price
                // list and unit. The first row therefore holds the current price.
                var rateArr = (from rd in product.RatesDataSource.OrderByDescending(rd => rd.EffectiveFrom)
                               where rd.EffectiveFrom <= headerDate
                               where rd.PriceList.Id.Equals(headerPriceListId)
                               where rd.Unit.Id.Equals(unit.Id)
                               select rd);

                var rateList = rateArr.ToList<ItemRatesData>();

                if (rateList.Count > 0)
                {
                    this.MRP = rateList[0].MRP;

                    this.Rate = rateList[0].Rate;

                    // With row-wise bill discount enabled, every row takes the footer's bill
                    // discount rate, whether or not a price row matched.
                    if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                    {
                        this.DiscRate = _viewModel._footerData.BillDiscRate;
                    }
                    else
                    {
                        this.DiscRate = rateList[0].DiscRate;
                    }
                }
                else
                {
                    // No price for this unit and date clears MRP and Rate, which drives Gross and
                    // the taxes to zero.
                    this.MRP = decimal.Zero;
                    this.Rate = decimal.Zero;

                    if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                    {
                        this.DiscRate = _viewModel._footerData.BillDiscRate;
                    }
                    else
                    {
                        this.DiscRate = decimal.Zero;
                    }
                }
            }
            else
            {
                this.MRP = decimal.Zero;
                this.Rate = decimal.Zero;

                if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                {
                    this.DiscRate = _viewModel._footerData.BillDiscRate;
                }
                else
                {
                    this.DiscRate = decimal.Zero;
                }
            }
        }

        /// <summary>
        /// The company option decides whether Rate applies per base unit or per entered unit. Qty 2
        /// boxes with CF 12 at Rate 5 gives 120 on base quantity, or 10 otherwise.
        /// </summary>
        private decimal GetGross()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return this.qtyInBase * this.rate;
            }
            else
            {
                return this.qty * this.rate;
            }
        }

        /// <summary>
        /// For inclusive headers, it backs the taxes out of the discounted gross by dividing by 100
        /// plus all the rates, with the cesses taken as a share of ST. For example, Gross 1103 with
        /// ST 10, EdCess 2 and SHEdCess 1 gives a divisor of 110.3 and a value of 1000.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                // A non-zero DiscRate takes the discount as a percentage of Gross. With a zero
                // rate, the Disc amount is subtracted instead.
                if (this.DiscRate != decimal.Zero)
                {
                    return (this.gross - (((this.gross * this.discRate) / 100))) * (100) / (100 + this.stRate + (this.stRate * (this.edCessRate + this.shEdCessRate) / 100) + this.vatRate + this.cstRate);
                }
                else
                {
                    return (this.gross - this.disc) * (100) / (100 + this.stRate + (this.stRate * (this.edCessRate + this.shEdCessRate) / 100) + this.vatRate + this.cstRate);
                }
            }

            // Non-inclusive headers use Gross less the rounded Disc amount, with no taxes removed.
            return this.gross - this.disc;
        }

        /// <summary>
        /// Copies the group and attribute names from the product master into the row's display
        /// fields. Each nested reference it reads must be non-null.
        /// </summary>
        private void SetProductAttributes(ItemMstData productMst)
        {
            ProductGroup = productMst.BaseData.Group.Name;
            ProductBrand = productMst.AttributesData.Brand.Name;
            ProductCategory = productMst.AttributesData.Category.Name;
            ProductSubCategory = productMst.AttributesData.SubCategory.Name;
            ProductType = productMst.AttributesData.Type.Name;
            ProductSubType = productMst.AttributesData.SubType.Name;
            ProductStyle = productMst.AttributesData.Style.Name;
            ProductVariant = productMst.AttributesData.Variant.Name;
        }
    }
}
