/*
 * Holds one jewellery exchange row with its weights, gold rate, wastage, stone and making charges,
 * discount and taxes, and keeps the derived amounts in step as bound values are edited. Every
 * property setter stores its field and calls FirePropertyChanged, which raises PropertyChanged and
 * then, for the names it handles, assigns the dependent properties through their own setters. One
 * edit therefore walks a chain such as Qty to GrossWeight to TotalAmount, and from Disc to
 * GrossMinusDisc, CalcAssVal, the taxes, AssVal, Net and FinalNet. GetAssessableValue is the
 * shared step that turns GrossMinusDisc into the pre-tax value, backing the taxes out when
 * Inclusive is 1. CommonMstData properties are swapped for an empty instance when set to null, and
 * properties without a case only notify, so their values take effect only when a later change
 * reaches a case that reads them.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PrivoLia.JewelleryModel
{
    /// <summary>
    /// This is a bindable row for an exchange entry. Changing a weight, rate, discount or tax rate
    /// recalculates the dependent amounts inside FirePropertyChanged.
    /// </summary>
    public class JewelleryExchangeData : INotifyPropertyChanged
    {
        /// <summary>
        /// EditMode has no case in FirePropertyChanged, so setting it only notifies listeners, and
        /// none of the recalculations read it.
        /// </summary>
        public bool EditMode
        {
            get
            {
                return editMode;
            }
            set
            {
                editMode = value;
                FirePropertyChanged(nameof(EditMode));
            }
        }
        /// <summary>
        /// The getter returns the live collection, so items added or removed through it raise the
        /// collection's own change events even though this property raises none. The setter accepts
        /// null, and the getter then returns null.
        /// </summary>
        public ObservableCollection<RalbeFen.Jewellery.StoneDeatilsData> StonesDataSource
        {
            get
            {
                return _stonesDataSource;
            }
            // Replacing the collection raises no change notification, so bound views only see
            // changes made inside the existing collection.
            set
            {
                _stonesDataSource = value;
            }
        }

        /// <summary>
        /// StoneCF starts at 0.2 from its field initializer and has no case of its own. None of the
        /// recalculations below read it, so changing it affects only what binds to it.
        /// </summary>
        public decimal StoneCF
        {
            get
            {
                return stoneCF;
            }
            set
            {
                stoneCF = value;
                FirePropertyChanged(nameof(StoneCF));
            }
        }
        /// <summary>
        /// StoneCarat only notifies when set. The StonesWeight case resets it to zero together with
        /// a rejected stone weight, and that is the one place the class writes it.
        /// </summary>
        public decimal StoneCarat
        {
            get
            {
                return stoneCarat;
            }
            set
            {
                stoneCarat = value;
                FirePropertyChanged(nameof(StoneCarat));
            }
        }
        /// <summary>
        /// A RawWeight change shares the Qty case. It rechecks Qty against IssuedQty minus
        /// ReturnedQty and, while Qty is above zero, rebuilds GrossWeight as Qty times RawWeight
        /// minus StonesWeight. With Qty at zero it only clears TotalAmount and Disc.
        /// </summary>
        public decimal RawWeight
        {
            get
            {
                return rawWeight;
            }
            set
            {
                rawWeight = value;
                FirePropertyChanged(nameof(RawWeight));
            }
        }
        /// <summary>
        /// GrossWeight is normally set by the Qty and StonesWeight cases, but it can also be
        /// assigned directly. A direct value is not checked against Qty times RawWeight, and it
        /// still runs the full wastage, gold, total and tax chain in its case.
        /// </summary>
        public decimal GrossWeight
        {
            get
            {
                return grossWeight;
            }
            set
            {
                grossWeight = value;
                FirePropertyChanged(nameof(GrossWeight));
            }
        }
        /// <summary>
        /// Gold is applied per gram. GoldAmount is GrossWeight times Gold and WastageAmount is
        /// WastageGrams times Gold, so changing Gold reprices the row without touching any weight.
        /// </summary>
        public decimal Gold
        {
            get
            {
                return gold;
            }
            set
            {
                gold = value;
                FirePropertyChanged(nameof(Gold));
            }
        }
        /// <summary>
        /// GoldAmount has no case. A value assigned directly is read by the StonesCharges case as
        /// it stands, but the next GrossWeight or Gold change overwrites it with GrossWeight times
        /// Gold.
        /// </summary>
        public decimal GoldAmount
        {
            get
            {
                return goldAmount;
            }
            set
            {
                goldAmount = value;
                FirePropertyChanged(nameof(GoldAmount));
            }
        }
        /// <summary>
        /// WastagePercentage is a percentage of RawWeight, or of Qty when the batch barcode option
        /// applies. Example: 8 percent of a RawWeight of 5 gives 0.4 grams, and its case goes no
        /// further than WastageAmount.
        /// </summary>
        public decimal WastagePercentage
        {
            get
            {
                return wastagePercentage;
            }
            set
            {
                wastagePercentage = value;
                FirePropertyChanged(nameof(WastagePercentage));
            }
        }
        /// <summary>
        /// WastageGrams can be recomputed by the GrossWeight, Qty and WastagePercentage cases, so a
        /// value typed in directly lasts only until one of those runs. Its own case prices it at
        /// the current Gold.
        /// </summary>
        public decimal WastageGrams
        {
            get
            {
                return wastageGrams;
            }
            set
            {
                wastageGrams = value;
                FirePropertyChanged(nameof(WastageGrams));
            }
        }
        /// <summary>
        /// Both the GrossWeight and Gold cases read WastageAmount only after refreshing it. The
        /// first does this through its WastageGrams assignment, and the second assigns it before
        /// the total.
        /// </summary>
        public decimal WastageAmount
        {
            get
            {
                return wastageAmount;
            }
            set
            {
                wastageAmount = value;
                FirePropertyChanged(nameof(WastageAmount));
            }
        }
        /// <summary>
        /// AmountPlusWastageAmount is only a display sum, and TotalAmount adds GoldAmount and
        /// WastageAmount separately rather than reading it. Example: 46000 plus 4000 gives 50000.
        /// </summary>
        public decimal AmountPlusWastageAmount
        {
            get
            {
                return amountPlusWastageAmount;
            }
            set
            {
                amountPlusWastageAmount = value;
                FirePropertyChanged(nameof(AmountPlusWastageAmount));
            }
        }
        /// <summary>
        /// MakingCharges enters only TotalAmount, as a flat amount that is not scaled by weight,
        /// Qty or Gold.
        /// </summary>
        public decimal MakingCharges
        {
            get
            {
                return makingCharges;
            }
            set
            {
                makingCharges = value;
                FirePropertyChanged(nameof(MakingCharges));
            }
        }
        /// <summary>
        /// StonesWeight is deducted from the total raw weight to give GrossWeight and added back in
        /// TotalWeight. Whenever the stone case accepts the value, TotalWeight therefore equals Qty
        /// times RawWeight plus WastageGrams.
        /// </summary>
        public decimal StonesWeight
        {
            get
            {
                return stonesWeight;
            }
            set
            {
                stonesWeight = value;
                FirePropertyChanged(nameof(StonesWeight));
            }
        }
        /// <summary>
        /// StonesCharges is one of the two priced inputs, besides Gold, whose case rebuilds
        /// TotalAmount. It reads GoldAmount and WastageAmount as they stand rather than recomputing
        /// them.
        /// </summary>
        public decimal StonesCharges
        {
            get
            {
                return stonesCharges;
            }
            set
            {
                stonesCharges = value;
                FirePropertyChanged(nameof(StonesCharges));
            }
        }
        /// <summary>
        /// GrossPlusWstWeight is written only by the GrossWeight case and has no case of its own.
        /// TotalWeight is written by that case and by the StonesWeight case.
        /// </summary>
        public decimal GrossPlusWstWeight
        {
            get
            {
                return grossPlusWstWeight;
            }
            set
            {
                grossPlusWstWeight = value;
                FirePropertyChanged(nameof(GrossPlusWstWeight));
            }
        }
        public decimal TotalWeight
        {
            get
            {
                return totalWeight;
            }
            set
            {
                totalWeight = value;
                FirePropertyChanged(nameof(TotalWeight));
            }
        }
        /// <summary>
        /// TotalAmount has no case, so assigning it does not recompute Disc or the taxes. Every
        /// case that sets it assigns Disc right afterwards, and the Disc case then reads the
        /// totalAmount field.
        /// </summary>
        public decimal TotalAmount
        {
            get
            {
                return totalAmount;
            }
            set
            {
                totalAmount = value;
                FirePropertyChanged(nameof(TotalAmount));
            }
        }
        /// <summary>
        /// Assigning CalcAssVal from outside recomputes the taxes from GetAssessableValue and
        /// ignores the number assigned, so it cannot be used to override the assessable value.
        /// </summary>
        public decimal CalcAssVal
        {
            get
            {
                return calcAssVal;
            }
            set
            {
                calcAssVal = value;
                FirePropertyChanged(nameof(CalcAssVal));
            }
        }
        /// <summary>
        /// CessRate is charged on the assessable value like VAT and CST. In inclusive mode it is
        /// also one of the rates in the divisor that backs the assessable value out of
        /// GrossMinusDisc.
        /// </summary>
        public decimal CessRate
        {
            get
            {
                return cessRate;
            }
            set
            {
                cessRate = value;
                FirePropertyChanged(nameof(CessRate));
            }
        }
        /// <summary>
        /// Cess is written by the CalcAssVal case along with the other taxes. A direct assignment
        /// lasts only until the next rate, discount or total change, and Net is not recomputed from
        /// it.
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
                FirePropertyChanged(nameof(Cess));
            }
        }
        /// <summary>
        /// UPLUG only notifies, and no recalculation reads it.
        /// </summary>
        public int UPLUG
        {
            get
            {
                return uPLUG;
            }
            set
            {
                uPLUG = value;
                FirePropertyChanged(nameof(UPLUG));
            }
        }
        /// <summary>
        /// Rack gets the same null swap as the other CommonMstData properties, in the last case of
        /// FirePropertyChanged.
        /// </summary>
        public CommonMstData Rack
        {
            get
            {
                return rack;
            }
            set
            {
                rack = value;
                FirePropertyChanged(nameof(Rack));
            }
        }
        /// <summary>
        /// MarginPercentage and SaleDiscPercentage have no cases and do not feed Disc. Only
        /// DiscRate, OriginalDisc and direct assignment set the discount.
        /// </summary>
        public decimal MarginPercentage
        {
            get
            {
                return marginPercentage;
            }
            set
            {
                marginPercentage = value;
                FirePropertyChanged(nameof(MarginPercentage));
            }
        }
        public decimal SaleDiscPercentage
        {
            get
            {
                return saleDiscPercentage;
            }
            set
            {
                saleDiscPercentage = value;
                FirePropertyChanged(nameof(SaleDiscPercentage));
            }
        }
        /// <summary>
        /// From here on the setters pass names as string literals instead of nameof. Each literal
        /// must match both the property name, for bindings, and its case label, for the
        /// recalculation.
        /// </summary>
        public decimal FinalNet
        {
            get
            {
                return finalNet;
            }
            set
            {
                finalNet = value;
                FirePropertyChanged("FinalNet");
            }
        }
        /// <summary>
        /// BillDiscAfterNet is subtracted after the taxes, so it lowers FinalNet without changing
        /// AssVal, the taxes or Net. Example: a Net of 1180 less 150 gives a FinalNet of 1030.
        /// </summary>
        public decimal BillDiscAfterNet
        {
            get
            {
                return billDiscAfterNet;
            }
            set
            {
                billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet");
            }
        }
        public decimal BillDiscAfterNetPerQty
        {
            get
            {
                return billDiscAfterNetPerQty;
            }
            set
            {
                billDiscAfterNetPerQty = value;
                FirePropertyChanged("BillDiscAfterNetPerQty");
            }
        }
        /// <summary>
        /// PreviousQty has no case and is not read by the Qty cap, which uses only IssuedQty and
        /// ReturnedQty.
        /// </summary>
        public decimal PreviousQty
        {
            get
            {
                return previousQty;
            }
            set
            {
                previousQty = value;
                FirePropertyChanged("PreviousQty");
            }
        }
        /// <summary>
        /// MRP has no case, and neither MRPMinusRate nor MRPAmountMinusGross is derived from it
        /// here.
        /// </summary>
        public decimal MRP
        {
            get
            {
                return mrp;
            }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }
        public DateTime ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                expiryDate = value;
                // Only ExpiryDate is notified, so bindings to the formatted string properties
                // below do not refresh when the date changes.
                FirePropertyChanged("ExpiryDate");
            }
        }
      
        /// <summary>
        /// This and ExpiryDateAsyyyyMMdd produce the same text. The dashes are literal, so the
        /// separator does not depend on the culture.
        /// </summary>
        public string ExpiryDateAsString
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }          
        }

        /// <summary>
        /// Day comes first here and month first in ExpiryDateAsMMddyyyy. For a day of 12 or less
        /// the two strings can look alike while meaning different dates.
        /// </summary>
        public string ExpiryDateAsddMMyyyy
        {
            get
            {
                return expiryDate.ToString("dd-MM-yyyy");
            }
        }
        
            public string ExpiryDateAsMMddyyyy
        {
            get
            {
                return expiryDate.ToString("MM-dd-yyyy");
            }
        }
        
            public string ExpiryDateAsyyyyMMdd
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// ExchangeRate and CurrencyId have no cases, and none of the amounts below are converted
        /// by ExchangeRate.
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }
        public long CurrencyId
        {
            get
            {
                return currencyId;
            }
            set
            {
                currencyId = value;
                FirePropertyChanged("CurrencyId");
            }
        }
        /// <summary>
        /// SRate, RatioWithoutVAT, RatioWithVAT and PRate only notify, and no recalculation reads
        /// them.
        /// </summary>
        public decimal SRate
        {
            get
            {
                return sRate;
            }
            set
            {
                sRate = value;
                FirePropertyChanged("SRate");
            }
        }

        public decimal RatioWithoutVAT
        {
            get
            {
                return ratioWithoutVAT;
            }
            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanged("RatioWithoutVAT");
            }
        }
        public decimal RatioWithVAT
        {
            get
            {
                return ratioWithVAT;
            }
            set
            {
                ratioWithVAT = value;
                FirePropertyChanged("RatioWithVAT");
            }
        }
        public decimal PRate
        {
            get
            {
                return pRate;
            }
            set
            {
                pRate = value;
                FirePropertyChanged("PRate");
            }
        }
        public string ConsignmentNo
        {
            get
            {
                return consignmentNo;
            }
            set
            {
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
            }
        }
        public string PartNo2
        {
            get
            {
                return partNo2;
            }
            set
            {
                partNo2 = value;
                FirePropertyChanged("PartNo2");
            }
        }
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }
        public int Select
        {
            get
            {
                return select;
            }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }
        /// <summary>
        /// OriginalDisc is read only by the Qty case, which shares it out over IssuedQty. Changing
        /// OriginalDisc alone leaves Disc as it is until Qty or RawWeight next changes.
        /// </summary>
        public decimal OriginalDisc
        {
            get
            {
                return originalDisc;
            }
            set
            {
                originalDisc = value;
                FirePropertyChanged("OriginalDisc");
            }
        }
        /// <summary>
        /// Only the value 1 selects inclusive mode, in both GetAssessableValue and the CalcAssVal
        /// case. Zero, which the field starts at, and any other value give exclusive mode.
        /// </summary>
        public int Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }
        /// <summary>
        /// IssuedQty caps Qty together with ReturnedQty, and it is the divisor for sharing out
        /// OriginalDisc. Lowering it does not pull an existing Qty down until Qty or RawWeight is
        /// set again. Example: IssuedQty 5 and ReturnedQty 2 allow a Qty of up to 3.
        /// </summary>
        public decimal IssuedQty
        {
            get
            {
                return issuedQty;
            }
            set
            {
                issuedQty = value;
                FirePropertyChanged("IssuedQty");
            }
        }
        public decimal ReturnedQty
        {
            get
            {
                return returnedQty;
            }
            set
            {
                returnedQty = value;
                FirePropertyChanged("ReturnedQty");
            }
        }
        public long TransId
        {
            get
            {
                return transId;
            }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }
        public CommonMstData SubCategory
        {
            get
            {
                return subCategory;
            }
            set
            {
                subCategory = value;
                FirePropertyChanged("SubCategory");
            }
        }
        public CommonMstData Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }
        public CommonMstData SubType
        {
            get
            {
                return subType;
            }
            set
            {
                subType = value;
                FirePropertyChanged("SubType");
            }
        }
        public CommonMstData Style
        {
            get
            {
                return style;
            }
            set
            {
                style = value;
                FirePropertyChanged("Style");
            }
        }
        public CommonMstData Variant
        {
            get
            {
                return variant;
            }
            set
            {
                variant = value;
                FirePropertyChanged("Variant");
            }
        }
        public string StyleNo
        {
            get
            {
                return styleNo;
            }
            set
            {
                styleNo = value;
                FirePropertyChanged("StyleNo");
            }
        }
        /// <summary>
        /// PurchaseRate and Margin have no cases and feed none of the amounts below.
        /// </summary>
        public decimal PurchaseRate
        {
            get
            {
                return purchaseRate;
            }
            set
            {
                purchaseRate = value;
                FirePropertyChanged("PurchaseRate");
            }
        }
        public decimal Margin
        {
            get
            {
                return margin;
            }
            set
            {
                margin = value;
                FirePropertyChanged("Margin");
            }
        }
        public CommonMstData Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }
        public CommonMstData Brand
        {
            get
            {
                return brand;
            }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }
        public string BillNo
        {
            get
            {
                return billNo;
            }
            set
            {
                billNo = value;
                FirePropertyChanged("BillNo");
            }
        }
        /// <summary>
        /// BillDate is held as a string, so unlike ExpiryDate no date formatting is applied to it
        /// here.
        /// </summary>
        public string BillDate
        {
            get
            {
                return billDate;
            }
            set
            {
                billDate = value;
                FirePropertyChanged("BillDate");
            }
        }
        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }
        public decimal IncRate
        {
            get
            {
                return incRate;
            }
            set
            {
                incRate = value;
                FirePropertyChanged("IncRate");
            }
        }
        /// <summary>
        /// RNo is an auto-property and raises no change notification.
        /// </summary>
        public int RNo
        {
            get; set;
        }
        /// <summary>
        /// STRate sets ST on the assessable value, and EdCess and SHEdCess are then charged on ST.
        /// In inclusive mode STRate also enters the divisor twice: directly and scaled through the
        /// cess rates.
        /// </summary>
        public decimal STRate
        {
            get
            {
                return stRate;
            }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }
        /// <summary>
        /// ST has no case, so a direct assignment does not recompute EdCess or SHEdCess, even
        /// though the CalcAssVal case derives both from it.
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
                FirePropertyChanged("ST");
            }
        }
        /// <summary>
        /// EdCessRate and SHEdCessRate are percentages of ST, not of the assessable value. Example:
        /// an ST of 100 at a rate of 2 gives an EdCess of 2.00.
        /// </summary>
        public decimal EdCessRate
        {
            get
            {
                return edCessRate;
            }
            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate");
            }
        }
        public decimal EdCess
        {
            get
            {
                return edCess;
            }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }
        public decimal SHEdCessRate
        {
            get
            {
                return shEdCessRate;
            }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }
        public decimal SHEdCess
        {
            get
            {
                return shEdCess;
            }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }
        public string Barcode
        {
            get
            {
                return barcode;
            }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }
        /// <summary>
        /// Product.Id is looked up in the GrossWeight, Qty and WastagePercentage cases to choose
        /// the wastage basis. A weight entered before the product is set uses whatever instance
        /// Product holds then, which for a new row is an empty CommonMstData.
        /// </summary>
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }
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
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }
        /// <summary>
        /// Unit has no case beyond its null swap, and Qty is not converted by it.
        /// </summary>
        public CommonMstData Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }
        /// <summary>
        /// CF has no case, and no calculation below reads it.
        /// </summary>
        public decimal CF
        {
            get
            {
                return cf;
            }
            set
            {
                cf = value;
                FirePropertyChanged("CF");
            }
        }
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
        public CommonMstData Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }
        public CommonMstData Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }
        /// <summary>
        /// Qty drives the main chain. Its case caps it, sets QtyInBase, rebuilds GrossWeight and
        /// shares out OriginalDisc. It is also read when BillDiscAfterNetPerQty is set.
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
                FirePropertyChanged("Qty");
            }
        }
        /// <summary>
        /// Rate and Gross have no cases. The amounts below are built from GrossWeight, Gold and the
        /// charges instead.
        /// </summary>
        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }
        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }
        /// <summary>
        /// DiscRate is a percentage of TotalAmount, rounded to two places with Math.Round's default
        /// banker's rounding. Example: a TotalAmount of 12.5 at 1 percent gives 0.125, which
        /// becomes 0.12.
        /// </summary>
        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }
        /// <summary>
        /// Disc can come from DiscRate, from the OriginalDisc share in the Qty case, or from direct
        /// assignment. Whichever runs last wins, because its case subtracts it from TotalAmount and
        /// redoes the tax chain.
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
                FirePropertyChanged("Disc");
            }
        }
        /// <summary>
        /// GMD has no case. The chain keeps the discounted amount in GrossMinusDisc.
        /// </summary>
        public decimal GMD
        {
            get
            {
                return gmd;
            }
            set
            {
                gmd = value;
                FirePropertyChanged("GMD");
            }
        }
        /// <summary>
        /// AssVal is written only by the CalcAssVal case, rounded to two places. In inclusive mode
        /// Net is built from this rounded value rather than from the unrounded one.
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
                FirePropertyChanged("AssVal");
            }
        }
        /// <summary>
        /// VATRate and CSTRate both end in the CalcAssVal case. In exclusive mode they change only
        /// their own tax and Net. In inclusive mode they also change the assessable value, because
        /// they sit in GetAssessableValue's divisor. Example: in exclusive mode, GrossMinusDisc
        /// 1000 at VATRate 12 gives a VAT of 120 and a Net of 1120.
        /// </summary>
        public decimal VATRate
        {
            get
            {
                return vatRate;
            }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }
        /// <summary>
        /// VAT, CST and Net have no cases, so a direct assignment does not change FinalNet.
        /// FinalNet is recomputed only in the CalcAssVal and BillDiscAfterNet cases.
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
                FirePropertyChanged("VAT");
            }
        }
        public decimal CSTRate
        {
            get
            {
                return cstRate;
            }
            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate");
            }
        }
        public decimal CST
        {
            get
            {
                return cst;
            }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }
        /// <summary>
        /// The Qty case writes QtyInBase only when Qty is above zero, so a Qty reset to zero leaves
        /// the last positive value here.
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
                FirePropertyChanged("QtyInBase");
            }
        }

        /// <summary>
        /// Together with the rates, GrossMinusDisc is the only input of GetAssessableValue.
        /// Assigning it directly reruns the tax chain from that value until the next Disc change
        /// overwrites it.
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
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        /// <summary>
        /// MRPAmountMinusGross and MRPMinusRate only notify, and nothing here derives them.
        /// </summary>
        public decimal MRPAmountMinusGross
        {
            get
            {
                return mrpAmountMinusGross;
            }
            set
            {
                mrpAmountMinusGross = value;
                FirePropertyChanged("MRPAmountMinusGross");
            }
        }

        public decimal MRPMinusRate
        {
            get
            {
                return mrpMinusRate;
            }
            set
            {
                mrpMinusRate = value;
                FirePropertyChanged("MRPMinusRate");
            }
        }
        /// <summary>
        /// The string fields start as empty strings and the CommonMstData fields as new instances,
        /// so a fresh row has no null text or reference for bindings or for Product.Id.
        /// </summary>
        private string voucherNo = string.Empty;
        private string barcode = string.Empty;
        private CommonMstData product = new CommonMstData();
        private string description = string.Empty;
        private decimal balance = 0;
        private CommonMstData unit = new CommonMstData();
        private decimal cf = 0;
        private CommonMstData executive = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        /// <summary>
        /// The amounts start at zero, so a fresh row is in exclusive mode with zero rates and
        /// totals, and nothing is derived until the first setter runs.
        /// </summary>
        private decimal qty = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal gmd = 0;
        private decimal assVal = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal edCessRate = 0;
        private decimal edCess = 0;
        private decimal shEdCessRate = 0;
        private decimal shEdCess = 0;
        private decimal incRate = 0;
        /// <summary>
        /// These are public fields rather than properties, so WPF data binding and change
        /// notification do not reach them.
        /// </summary>
        public int VATAccountId = 0;
        public int CSTAccountId = 0;
        public int STAccountId = 0;
        public int EdCessAccountId = 0;
        public int SHEdCessAccountId = 0;
        private string billDate = string.Empty;
        private string billNo = string.Empty;
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();
        private string styleNo = string.Empty;
        private decimal purchaseRate = 0;
        private decimal margin = 0;
        private long transId = 0;
        private decimal issuedQty = 0;
        private decimal returnedQty = 0;
        private int inclusive = 0;
        private decimal originalDisc = 0;
        private int select = 0;
        private string refBillNo = string.Empty;
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private decimal pRate = 0;
        private decimal ratioWithVAT = 0;
        private decimal ratioWithoutVAT = 0;
        private decimal sRate = 0;
        private long currencyId = 0;
        private decimal exchangeRate = 0;
        /// <summary>
        /// expiryDate starts from LoginUserSession._defaultDate instead of the DateTime default, so
        /// the formatted expiry strings show that value until ExpiryDate is set.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;
        private decimal mrp = 0;
        private decimal previousQty = 0;
        private decimal billDiscAfterNet = 0;
        private decimal finalNet = 0;
        private decimal billDiscAfterNetPerQty = 0;
        private decimal marginPercentage = 0;
        private decimal saleDiscPercentage = 0;
        private CommonMstData rack = new CommonMstData();
        private int uPLUG = 0;
        private decimal cessRate = 0;
        private decimal cess = 0;
        /// <summary>
        /// taxTypeId is a public field, so assigning it raises no notification and triggers no
        /// recalculation.
        /// </summary>
        public int taxTypeId = 0;
        private decimal calcAssVal = 0;
        private decimal rawWeight = 0;
        private decimal grossWeight = 0;
        private decimal gold = 0;
        private decimal goldAmount = 0;
        private decimal wastagePercentage = 0;
        private decimal wastageGrams = 0;
        private decimal wastageAmount = 0;
        private decimal amountPlusWastageAmount = 0;
        private decimal makingCharges = 0;
        private decimal stonesWeight = 0;
        private decimal stonesCharges = 0;
        private decimal grossPlusWstWeight = 0;
        private decimal totalWeight = 0;
        private decimal totalAmount = 0;
        private decimal stoneCarat = 0;
        /// <summary>
        /// stoneCF is the one numeric field that does not start at zero.
        /// </summary>
        private decimal stoneCF = 0.2m;
        /// <summary>
        /// Creating the collection here means StonesDataSource returns an empty collection rather
        /// than null until a caller replaces it.
        /// </summary>
        private ObservableCollection<RalbeFen.Jewellery.StoneDeatilsData> _stonesDataSource = new ObservableCollection<RalbeFen.Jewellery.StoneDeatilsData>();
        private bool editMode = false;
        private decimal qtyInBase = 0;
        private decimal grossMinusDisc = 0;
        private decimal mrpMinusRate = 0;
        private decimal mrpAmountMinusGross = 0;

        /// <summary>
        /// Starting with an empty handler keeps PropertyChanged non-null when nothing subscribes.
        /// This matters because the recalculation below runs only inside the null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// The constructor runs no setters, so FirePropertyChanged is not called and the derived
        /// amounts stay at zero until the first input is assigned. An object initialiser that sets
        /// several inputs runs the cascade once for each, in the order the assignments are written.
        /// </summary>
        public JewelleryExchangeData()
        {

        }
        /// <summary>
        /// Raises the change event first and then recalculates the fields that depend on the named
        /// property. Each recalculated value is assigned through its setter, so it calls this
        /// method again and the change spreads down the chain. For example, setting Gold updates
        /// GoldAmount, WastageAmount and TotalAmount. Its Disc assignment then updates
        /// GrossMinusDisc, which leads to CalcAssVal and finally to the taxes, AssVal, Net and
        /// FinalNet. No setter compares the old value with the new one, so every assignment fires
        /// the event and recalculates even when the value is unchanged. Calling this method
        /// directly with a name reruns that name's recalculation.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises no event and triggers no recalculation.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the dependents are recomputed. A handler for Qty
                    // therefore sees the new Qty next to the old GrossWeight, and the dependent
                    // notifications arrive afterwards, nested inside this call.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // d carries the value from GetAssessableValue within whichever case runs, and
                    // each case sets it before reading it.
                    decimal d = 0;
                    // The case labels are string literals. A property renamed without changing its
                    // label still notifies but silently loses its recalculation.
                    switch (propertyName)
                    {
                        case "Product":
                            {
                                // Assigning null is replaced by a new empty CommonMstData. The
                                // replacement calls back into this case, finds a value and stops.
                                // Code such as Product.Id in the weight cases depends on this.
                                if (Product == null) { Product = new CommonMstData(); }
                            }
                            break;

                        // Executive, Color, Size, Unit, Brand, Category, SubCategory, Type,
                        // SubType, Style, Variant and Rack each use this null swap. After a null
                        // assignment their getters return an empty instance rather than null.
                        case "Executive":
                            {
                                if (Executive == null) { Executive = new CommonMstData(); }
                            }
                            break;

                        case "Color":
                            {
                                if (Color == null) { Color = new CommonMstData(); }
                            }
                            break;

                        case "Size":
                            {
                                if (Size == null) { Size = new CommonMstData(); }
                            }
                            break;

                        case "Unit":
                            {
                                if (Unit == null) { Unit = new CommonMstData(); }
                            }
                            break;

                        case "Brand":
                            {
                                if (Brand == null) { Brand = new CommonMstData(); }
                            }
                            break;

                        case "Category":
                            {
                                if (Category == null) { Category = new CommonMstData(); }
                            }
                            break;
                        case "SubCategory":
                            {
                                if (SubCategory == null) { SubCategory = new CommonMstData(); }
                            }
                            break;
                        case "Type":
                            {
                                if (Type == null) { Type = new CommonMstData(); }
                            }
                            break;
                        case "SubType":
                            {
                                if (SubType == null) { SubType = new CommonMstData(); }
                            }
                            break;
                        case "Style":
                            {
                                if (Style == null) { Style = new CommonMstData(); }
                            }
                            break;
                        case "Variant":
                            {
                                if (Variant == null) { Variant = new CommonMstData(); }
                            }
                            break;

                        // This case reads the current RawWeight or Qty, WastagePercentage,
                        // StonesWeight, Gold, MakingCharges, StonesCharges and DiscRate. It
                        // rebuilds everything that depends on weight from them, whatever set
                        // GrossWeight.
                        case "GrossWeight":
                            {
                                // A new MasterPropertiesHelper is created and the base unit is
                                // fetched by Product.Id every time this case runs, which is once
                                // per GrossWeight assignment.
                                var productBaseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Product.Id);
                                // Wastage is based on Qty only when the option is on and the
                                // product's base unit has the batch barcode type; otherwise it is
                                // based on RawWeight. This relies on Product never being null,
                                // which the Product case below keeps true.
                                if (LoginUserOptions.CalculateWastageOnQtyForBatchBarcode && productBaseUnit.IsSerialNoProduct.Equals((long)PrivoLia.BarcodeTypeId.Batch))
                                {
                                    // WastageGrams is assigned before the totals because its own
                                    // case updates WastageAmount, which the TotalAmount line
                                    // reads. Example: RawWeight 10 at 8 percent gives 0.8 grams.
                                    WastageGrams = Qty / 100 * WastagePercentage;
                                }
                                else
                                {
                                    // In this branch the percentage is taken of RawWeight alone,
                                    // not of Qty times RawWeight.
                                    WastageGrams = RawWeight / 100 * WastagePercentage;
                                }
                                // Example: a GrossWeight of 9.2 with 0.8 grams of wastage gives
                                // 10.0, and with 0.8 of stones TotalWeight is 10.8.
                                GrossPlusWstWeight = GrossWeight + WastageGrams;
                                TotalWeight = GrossWeight + WastageGrams + StonesWeight;
                                // GoldAmount is priced on GrossWeight, the weight after stones are
                                // deducted, and wastage is priced separately through
                                // WastageAmount.
                                GoldAmount = GrossWeight * Gold;
                                AmountPlusWastageAmount = GoldAmount + WastageAmount;
                                // Example: GrossWeight 9.2 at Gold 5000 gives a GoldAmount of
                                // 46000. Adding 0.8 grams of wastage at 5000 (4000), making
                                // charges of 1500 and stone charges of 500 gives a TotalAmount of
                                // 52000. At a DiscRate of 2, Disc is 1040 and GrossMinusDisc is
                                // 50960.
                                TotalAmount = GoldAmount + WastageAmount + MakingCharges + StonesCharges;
                                // The Disc assignment sets GrossMinusDisc and CalcAssVal through
                                // its own case; the two lines after it assign the same values
                                // again.
                                Disc = Math.Round((TotalAmount * discRate) / 100, 2);
                                GrossMinusDisc = TotalAmount - disc;
                                d = GetAssessableValue();
                                CalcAssVal = Math.Round(d, 2);
                            }
                            break;

                        case "Qty":
                        case "RawWeight":
                            {
                                // Qty may not exceed IssuedQty minus ReturnedQty, and a larger
                                // value is reset to zero. This check also runs when RawWeight
                                // changes. With IssuedQty and ReturnedQty both zero, any positive
                                // Qty is reset to zero. The reset calls back in with zero, which
                                // takes the else branch below.
                                if (qty > (issuedQty - returnedQty))
                                {
                                    Qty = 0;
                                }

                                // Qty is read through its getter here, so after a reset above it
                                // is zero and the else branch runs. The nested call has already
                                // run that branch once, so the same zeros are assigned twice.
                                if (Qty > 0)
                                {
                                    var productBaseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Product.Id);
                                    if (LoginUserOptions.CalculateWastageOnQtyForBatchBarcode && productBaseUnit.IsSerialNoProduct.Equals((long)PrivoLia.BarcodeTypeId.Batch))
                                    {
                                        // Only the Qty basis is set here. The GrossWeight
                                        // assignment below recomputes WastageGrams again with
                                        // whichever basis applies.
                                        WastageGrams = Qty / 100 * WastagePercentage;
                                    }
                                    // QtyInBase takes Qty as it is, with no unit conversion
                                    // applied.
                                    QtyInBase = qty;
                                    {
                                        // Example: Qty 2, RawWeight 5 and StonesWeight 0.8 give a
                                        // GrossWeight of 9.2. Setting GrossWeight runs the whole
                                        // wastage, gold, total and tax chain above.
                                        GrossWeight = ((Qty) * RawWeight) - StonesWeight;
                                    }
                                    // This runs after the GrossWeight assignment above, whose
                                    // cascade has already set Disc from DiscRate. The pro-rated
                                    // share of OriginalDisc therefore replaces the rate-based
                                    // discount. Example: OriginalDisc 300, IssuedQty 3 and Qty 2
                                    // give 200. The guard avoids a decimal division by zero.
                                    if (issuedQty > 0)
                                        Disc = originalDisc * qty / issuedQty;

                                    // By this point the Disc case, run by either Disc assignment,
                                    // has already updated GrossMinusDisc and CalcAssVal. These
                                    // lines run the tax chain once more with the same inputs.
                                    d = GetAssessableValue();
                                    CalcAssVal = Math.Round(d, 2);
                                }
                                else
                                {
                                    // When Qty is zero, only TotalAmount and Disc are cleared. The
                                    // Disc case then brings GrossMinusDisc and the taxes to zero.
                                    // GrossWeight, GoldAmount and the wastage values keep their
                                    // last values.
                                    TotalAmount = 0;
                                    Disc = 0;
                                    GrossMinusDisc = totalAmount - disc;
                                }
                            }
                            break;

                        case "Gold":
                            {
                                // This recomputes the same gold, wastage, total and discount chain
                                // as the GrossWeight case, but with the new gold rate.
                                // WastageGrams is kept as it is.
                                GoldAmount = GrossWeight * Gold;
                                WastageAmount = Gold * WastageGrams;
                                AmountPlusWastageAmount = GoldAmount + WastageAmount;
                                // MakingCharges and StonesCharges are read as they stand and are
                                // not rescaled by the new gold rate.
                                TotalAmount = GoldAmount + WastageAmount + MakingCharges + StonesCharges;
                                Disc = Math.Round((TotalAmount * discRate) / 100, 2);
                                GrossMinusDisc = TotalAmount - disc;
                                d = GetAssessableValue();
                                CalcAssVal = Math.Round(d, 2);
                            }
                            break;

                        case "DiscRate":
                            {
                                // A DiscRate of zero clears Disc, including any discount that was
                                // pro-rated from OriginalDisc.
                                if (DiscRate != 0)
                                {
                                    // This reads the totalAmount field as last set, so a DiscRate
                                    // change alone does not refresh TotalAmount first.
                                    Disc = Math.Round((totalAmount * discRate) / 100, 2);
                                }
                                else
                                {
                                    Disc = 0;
                                }
                            }
                            break;

                        case "WastagePercentage":
                            {

                                // Here the Qty basis is chosen from the option and the product's
                                // barcode type, as in the GrossWeight case.
                                var productBaseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Product.Id);
                                if (LoginUserOptions.CalculateWastageOnQtyForBatchBarcode && productBaseUnit.IsSerialNoProduct.Equals((long)PrivoLia.BarcodeTypeId.Batch))
                                {
                                    WastageGrams = Qty / 100 * WastagePercentage;
                                }
                                else
                                {
                                    WastageGrams = RawWeight / 100 * WastagePercentage;
                                }
                            }
                            break;

                        case "WastageGrams":
                            {
                                // WastageAmount has no case of its own. A change in wastage
                                // reaches TotalAmount only on the next change to GrossWeight, Gold
                                // or StonesCharges. MakingCharges likewise has no case of its own
                                // and is picked up the same way.
                                WastageAmount = Gold * WastageGrams;
                            }
                            break;

                        case "StonesWeight":
                            {
                                // StonesWeight is compared with Qty times RawWeight, the raw
                                // weight of all pieces.
                                if (StonesWeight <= Qty * RawWeight)
                                {
                                    // Assigning GrossWeight runs its full case, which already sets
                                    // TotalWeight from the same three values, so the next line
                                    // assigns the same result again.
                                    GrossWeight = (Qty * RawWeight) - StonesWeight;
                                    TotalWeight = GrossWeight + WastageGrams + StonesWeight;
                                }
                                else
                                {
                                    // A rejected stone weight clears StonesWeight and StoneCarat.
                                    // The zero calls back in, passes the check when RawWeight is
                                    // not negative, and recomputes GrossWeight.
                                    StonesWeight = 0;
                                    StoneCarat = 0;
                                }
                            }
                            break;

                        case "StonesCharges":
                            {
                                // Changing the stone charges redoes the total, the rate-based
                                // discount and the assessable value.
                                TotalAmount = GoldAmount + WastageAmount + MakingCharges + StonesCharges;
                                Disc = Math.Round((TotalAmount * discRate) / 100, 2);
                                GrossMinusDisc = TotalAmount - disc;
                                d = GetAssessableValue();
                                CalcAssVal = Math.Round(d, 2);
                            }
                            break;

                        // This case is reached from the Disc case and from direct assignments, and
                        // it leaves Disc and TotalAmount as they are.
                        case "GrossMinusDisc":
                            {
                                d = GetAssessableValue();
                                CalcAssVal = Math.Round(d, 2);
                            }
                            break;

                        case "Disc":
                            {
                                // A Disc above TotalAmount makes GrossMinusDisc negative, and the
                                // taxes and Net then follow with negative values.
                                GrossMinusDisc = totalAmount - disc;
                                // Assigning GrossMinusDisc above has already run the tax chain
                                // through its own case. These two lines run it a second time with
                                // the same inputs, so listeners see the tax notifications twice.
                                d = GetAssessableValue();
                                CalcAssVal = Math.Round(d, 2);
                            }
                            break;

                        // Each rate case only reruns the assessable value. The rate fields
                        // themselves are read inside GetAssessableValue and the CalcAssVal case.
                        case "VATRate":
                            {
                                d = GetAssessableValue();
                                CalcAssVal = Math.Round(d, 2);
                            }
                            break;

                        case "CSTRate":
                            {
                                d = GetAssessableValue();
                                CalcAssVal = Math.Round(d, 2);
                            }
                            break;

                        case "STRate":
                            {
                                d = GetAssessableValue();
                                CalcAssVal = Math.Round(d, 2);
                            }
                            break;

                        case "EdCessRate":
                            {
                                d = GetAssessableValue();
                                CalcAssVal = Math.Round(d, 2);
                            }
                            break;

                        case "SHEdCessRate":
                            {
                                d = GetAssessableValue();
                                CalcAssVal = Math.Round(d, 2);
                            }
                            break;

                        case "CessRate":
                            {
                                d = GetAssessableValue();
                                CalcAssVal = Math.Round(d, 2);
                            }
                            break;

                        case "CalcAssVal":
                            {
                                // The taxes are computed from the unrounded assessable value, not
                                // from the rounded CalcAssVal that triggered this case.
                                d = GetAssessableValue();
                                // Each tax is rounded to two places on its own, so Net is a sum of
                                // parts that are already rounded.
                                VAT = Math.Round(d * vatRate / 100, 2);
                                CST = Math.Round(d * cstRate / 100, 2);
                                ST = Math.Round(d * stRate / 100, 2);
                                // ST must be assigned before these two lines, because EdCess and
                                // SHEdCess are taken from the updated st field and not from d.
                                EdCess = Math.Round((st * edCessRate / 100), 2);
                                SHEdCess = Math.Round((st * shEdCessRate / 100), 2);
                                Cess = Math.Round(d * cessRate / 100, 2);


                                // Inclusive has no case of its own, so changing it alone
                                // recomputes nothing until a rate, the discount or the total
                                // changes.
                                if (Inclusive == 1)
                                {
                                    // In inclusive mode, amt is whatever the rounded taxes leave
                                    // over from GrossMinusDisc. Adding it into AssVal makes AssVal
                                    // plus the taxes come back to GrossMinusDisc. Example:
                                    // GrossMinusDisc 1000 at VAT 18 gives d 847.4576..., VAT
                                    // 152.54 and amt 0.0024, so AssVal is 847.46 and Net is
                                    // 1000.00.
                                    var amt = grossMinusDisc - (d + st + edCess + shEdCess + vat + cst + cess);
                                    AssVal = Math.Round(d + amt, 2);
                                    // Example: GrossMinusDisc 1103 at STRate 10, EdCessRate 2 and
                                    // SHEdCessRate 1 gives d of 1000, ST of 100.00, EdCess of
                                    // 2.00, SHEdCess of 1.00 and amt of 0. AssVal is then 1000.00
                                    // and Net is 1103.00.
                                    Net = Math.Round((assVal + st + EdCess + shEdCess + vat + cst + cess), 2);
                                    // FinalNet is not rounded again. It is Net minus
                                    // BillDiscAfterNet as they stand, and BillDiscAfterNet, as Qty
                                    // times a per-unit value, can carry more than two places.
                                    FinalNet = net - billDiscAfterNet;
                                }
                                else
                                {
                                    // Exclusive example: a GrossMinusDisc of 1000 at VAT 18 gives
                                    // an AssVal of 1000, VAT of 180 and a Net of 1180.
                                    AssVal = Math.Round(d, 2);
                                    Net = Math.Round((d + st + EdCess + shEdCess + vat + cst + cess), 2);
                                    FinalNet = net - billDiscAfterNet;

                                }
                            }
                            break;
                        case "BillDiscAfterNetPerQty":
                            // Example: a Qty of 3 at 50 per unit gives a BillDiscAfterNet of 150,
                            // and FinalNet becomes Net minus 150. A later change to Qty does not
                            // rescale this amount.
                            BillDiscAfterNet = qty * billDiscAfterNetPerQty;
                            break;

                        case "BillDiscAfterNet":
                            // This reads the net field, which is current because the Net setter
                            // assigns it before raising its notification.
                            FinalNet = net - billDiscAfterNet;
                            break;

                        case "Rack":
                            {
                                if (Rack == null) { Rack = new CommonMstData(); }
                            }
                            break;

                    }


                }
            }
        }

        /// <summary>
        /// GetAssessableValue is called by every case that ends in CalcAssVal and again by the
        /// CalcAssVal case itself. It reads only fields and assigns nothing, so repeated calls
        /// within one cascade return the same value as long as grossMinusDisc, Inclusive and the
        /// rates have not changed in between.
        /// </summary>
        private decimal GetAssessableValue()
        {
            // Inclusive mode backs the assessable value out of a tax-inclusive GrossMinusDisc.
            // EdCess and SHEdCess are charged as a share of ST, so they enter the divisor scaled
            // by stRate. Example: ST 10, EdCess 2 and SHEdCess 1 give a divisor of 110.3, so 1103
            // becomes 1000. In any other mode GrossMinusDisc is returned unchanged.
            if (Inclusive == 1)
                return (grossMinusDisc * 100) / (100 + stRate + ((stRate * (edCessRate + shEdCessRate)) / 100) + vatRate + cstRate + cessRate);
            else
                return grossMinusDisc;
        }
    }

}
