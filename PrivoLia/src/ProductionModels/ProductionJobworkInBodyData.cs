/*
 * Keeps one body line of a production document as a bindable row and, inside FirePropertyChanged,
 * recalculates the fields that depend on whichever property was just set. Choosing a Product pulls
 * its stock balance, default unit, price-list rate, pending sales-order quantity and weight;
 * choosing a Unit sets CF; changing Qty or Rate rebuilds QtyInBase, Gross, Disc, AssVal and the
 * inclusive fields, then asks the owning view model to redo consumption, cost and footer totals.
 * Each recalculated value is written through its property setter, so one edit cascades: Rate sets
 * Gross and Disc, Disc sets AssVal, and AssVal sets every tax amount, Net and TotalST. The row
 * reads the view model's header, summary, charges-deduction data and body collection directly, so
 * those must already hold data before any property of the row is assigned.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Setters call FirePropertyChanged on every assignment without comparing against the old
    /// value, so assigning the same Qty or Rate again still reruns the whole recalculation chain
    /// and every view-model refresh it triggers.
    /// </summary>
    public class ProductionJobworkInBodyData : INotifyPropertyChanged
    {
        #region FieldsNProperties

        /// <summary>
        /// Plain public fields with no change notification. SetProductTaxes fills the BED, ST,
        /// EdCess, SHEdCess, VAT and CST ids; whenever SetProductTaxes skips one of them, that id
        /// keeps whatever value it held before.
        /// </summary>
        public long CustomsDutyAccountId = 0;
        public long BEDAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        public long AddlDutyAccountId = 0;
        public long VATAccountId = 0;
        public long STAccountId = 0;
        public long CSTAccountId = 0;

        /// <summary>
        /// Assigning NewQty, like Lost and ConsumedQty, only makes the view model refresh its
        /// footer; no other field of this row is recalculated.
        /// </summary>
        public decimal NewQty
        {
            get { return newQty; }
            set
            {
                newQty = value;
                FirePropertyChanged("NewQty");
            }
        }

        public decimal Lost
        {
            get { return lost; }
            set
            {
                lost = value;
                FirePropertyChanged("Lost");
            }
        }

        /// <summary>
        /// The four Incl fields are written by SetInclFields: in inclusive mode they hold
        /// tax-stripped equivalents of Gross, Rate and Disc, otherwise plain copies of them.
        /// </summary>
        public decimal InclDisc
        {
            get { return inclDisc; }
            set
            {
                inclDisc = value;
                FirePropertyChanged("InclDisc");
            }
        }

        public decimal InclGross
        {
            get { return inclGross; }
            set
            {
                inclGross = value;
                FirePropertyChanged("InclGross");
            }
        }

        public decimal InclRate
        {
            get { return inclRate; }
            set
            {
                inclRate = value;
                FirePropertyChanged("InclRate");
            }
        }

        public decimal InclTotalDisc
        {
            get { return inclTotalDisc; }
            set
            {
                inclTotalDisc = value;
                FirePropertyChanged("InclTotalDisc");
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

        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }

        /// <summary>
        /// DiscInCC, GMDInCC, AssValInCC, VATInCC and NetInCC are each the matching line value
        /// multiplied by the header ExchangeRate, refreshed by the DiscRate, Disc, tax-rate and
        /// AssVal branches of FirePropertyChanged.
        /// </summary>
        public decimal DiscInCC
        {
            get { return discInCC; }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }

        public decimal VATInCC
        {
            get { return vatInCC; }
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }

        public decimal NetInCC
        {
            get { return netInCC; }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }

        public decimal GMDInCC
        {
            get { return gmdInCC; }
            set
            {
                gmdInCC = value;
                FirePropertyChanged("GMDInCC");
            }
        }

        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set
            {
                addlDiscRate = value;
                FirePropertyChanged("AddlDiscRate");
            }
        }

        public decimal AddlDisc
        {
            get { return addlDisc; }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }

        public decimal AssValInCC
        {
            get { return assValInCC; }
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC");
            }
        }

        public CommonMstData FreeUnit
        {
            get { return freeUnit; }
            set
            {
                freeUnit = value;
                FirePropertyChanged("FreeUnit");
            }
        }

        public decimal FreeCF
        {
            get { return freeCF; }
            set { freeCF = value; FirePropertyChanged("FreeCF"); }
        }

        public decimal FreeQty
        {
            get { return freeQty; }
            set { freeQty = value; FirePropertyChanged("FreeQty"); }
        }

        /// <summary>
        /// AgainstRNo (long, field againstRNo) and AgainestRNo (int, field againestRNo) are two
        /// separate properties with separate backing fields.
        /// </summary>
        public long AgainstRNo
        {
            get { return againstRNo; }
            set
            {
                againstRNo = value;
                FirePropertyChanged("AgainstRNo");
            }
        }

        public DateTime PendingVDate
        {
            get { return pendingVDate; }
            set
            {
                pendingVDate = value;
                FirePropertyChanged("PendingVDate");
            }
        }

        public DateTime DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
                FirePropertyChanged("DueDate");
            }
        }

        public int ManualBarcode
        {
            get { return manualBarcode; }
            set
            {
                manualBarcode = value;
                FirePropertyChanged("ManualBarcode");
            }
        }

        /// <summary>
        /// Unlike the other properties, Reason's setter does not call FirePropertyChanged, so bound
        /// views are not told when it changes and no recalculation follows.
        /// </summary>
        public CommonMstData Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        public int IsUnique
        {
            get { return isUnique; }
            set
            {
                isUnique = value;
                FirePropertyChanged("IsUnique");
            }
        }

        public string PartNo2
        {
            get { return partNo2; }
            set
            {
                partNo2 = value;
                FirePropertyChanged("PartNo2");
            }
        }

        public CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }

        public CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }

        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
                FirePropertyChanged("SubCategory");
            }
        }

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
            }
        }

        public CommonMstData ProCategory
        {
            get { return proCategory; }
            set
            {
                proCategory = value;
                FirePropertyChanged("ProCategory");
            }
        }

        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set
            {
                acceptedQty = value;
                FirePropertyChanged("AcceptedQty");
            }
        }

        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set
            {
                rejectedQty = value;
                FirePropertyChanged("RejectedQty");
            }
        }

        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }

        public CommonMstData TransitBin
        {
            get { return transitBin; }
            set
            {
                transitBin = value;
                FirePropertyChanged("TransitBin");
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

        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }

        public CommonMstData TransferedLocation
        {
            get { return transferedLocation; }
            set
            {
                transferedLocation = value;
                FirePropertyChanged("TransferedLocation");
            }
        }

        /// <summary>
        /// Net is written only by the AssVal recalculation, as the rounded sum of the assessable
        /// base with ST, BED, EdCess, SHEdCess, VAT and CST.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        /// <summary>
        /// This is a separate property from ShEdCessRate below, with its own field. The tax-rate
        /// lookup fills this one, and SetInclFields, GetAssessableValue and the AssVal tax step
        /// read it.
        /// </summary>
        public decimal SHEdCessRate
        {
            get { return sHEdCessRate; }
            set
            {
                sHEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }

        /// <summary>
        /// Setting STRate, like VATRate, CSTRate, BEDRate, EdCessRate and SHEdCessRate, recomputes
        /// AssVal, because in inclusive mode the assessable base is divided out of a gross that
        /// already contains these rates.
        /// </summary>
        public decimal STRate
        {
            get { return sTRate; }
            set
            {
                sTRate = value;
                FirePropertyChanged("STRate");
            }
        }

        /// <summary>
        /// Setting ST, EdCess or SHEdCess refreshes TotalST as their sum; during the AssVal
        /// recalculation ST is set before both of the others, so TotalST passes through
        /// intermediate values and is final only after SHEdCess is written.
        /// </summary>
        public decimal ST
        {
            get { return sT; }
            set
            {
                sT = value;
                FirePropertyChanged("ST");
            }
        }

        /// <summary>
        /// Written by the Qty/Rate and Disc branches as gross less disc; GetAssessableValue
        /// recomputes the same difference from the fields instead of reading this property.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        public decimal MRP
        {
            get { return mRP; }
            set
            {
                mRP = value;
                FirePropertyChanged("MRP");
            }
        }

        public decimal MRPAmount
        {
            get { return mRPAmount; }
            set
            {
                mRPAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }

        public string PendingRefBillNo
        {
            get { return pendingRefBillNo; }
            set
            {
                pendingRefBillNo = value;
                FirePropertyChanged("PendingRefBillNo");
            }
        }

        public string PendingRefBillDate
        {
            get { return pendingRefBillDate; }
            set
            {
                pendingRefBillDate = value;
                FirePropertyChanged("PendingRefBillDate");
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

        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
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

        public decimal ShEdCessRate
        {
            get { return shEdCessRate; }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("ShEdCessRate");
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

        public decimal AddlDutyRate
        {
            get { return addlDutyRate; }
            set
            {
                addlDutyRate = value;
                FirePropertyChanged("AddlDutyRate");
            }
        }

        public decimal AddlDuty
        {
            get { return addlDuty; }
            set
            {
                addlDuty = value;
                FirePropertyChanged("AddlDuty");
            }
        }

        public decimal TotalExcise
        {
            get { return totalExcise; }
            set
            {
                totalExcise = value;
                FirePropertyChanged("TotalExcise");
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

        public decimal BEDRate
        {
            get { return bEDRate; }
            set
            {
                bEDRate = value;
                FirePropertyChanged("BEDRate");
            }
        }

        public decimal BED
        {
            get { return bED; }
            set
            {
                bED = value;
                FirePropertyChanged("BED");
            }
        }

        public decimal CustomsDuty
        {
            get { return customsDuty; }
            set
            {
                customsDuty = value;
                FirePropertyChanged("CustomsDuty");
            }
        }

        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }

        public int IsMasterBatch
        {
            get { return isMasterBatch; }
            set
            {
                isMasterBatch = value;
                FirePropertyChanged("IsMasterBatch");
            }
        }

        public decimal DRMQty
        {
            get { return drmQty; }
            set
            {
                drmQty = value;
                FirePropertyChanged("DRMQty");
            }
        }

        public decimal FGRMQty
        {
            get { return fgrmQty; }
            set
            {
                fgrmQty = value;
                FirePropertyChanged("FGRMQty");
            }
        }

        public decimal SRMQty
        {
            get { return srmQty; }
            set
            {
                srmQty = value;
                FirePropertyChanged("SRMQty");
            }
        }

        public decimal SDamagedQty
        {
            get { return sdamagedQty; }
            set
            {
                sdamagedQty = value;
                FirePropertyChanged("SDamagedQty");
            }
        }

        public decimal SScrapQty
        {
            get { return sscrapQty; }
            set { sscrapQty = value; FirePropertyChanged("SScrapQty"); }
        }

        public CommonMstData Component
        {
            get { return component; }
            set
            {
                component = value;
                FirePropertyChanged("Component");
            }
        }

        public decimal WeightLoss
        {
            get { return weightLoss; }
            set
            {
                weightLoss = value;
                FirePropertyChanged("WeightLoss");
            }
        }

        public decimal ConsumedWeight
        {
            get { return consumedWeight; }
            set
            {
                consumedWeight = value;
                FirePropertyChanged("ConsumedWeight");
            }
        }

        /// <summary>
        /// Changing ConsumedElUnits triggers only a footer refresh on the view model.
        /// </summary>
        public decimal ConsumedElUnits
        {
            get { return consumedElUnits; }
            set
            {
                consumedElUnits = value;
                FirePropertyChanged("ConsumedElUnits");
            }
        }
        public CommonMstData Machine
        {
            get { return machine; }
            set
            {
                machine = value;
                FirePropertyChanged("Machine");
            }
        }

        /// <summary>
        /// ConsumedQty shares its branch with NewQty and Lost, which only refreshes the footer.
        /// </summary>
        public decimal ConsumedQty
        {
            get { return consumedQty; }
            set
            {
                consumedQty = value;
                FirePropertyChanged("ConsumedQty");
            }
        }

        public decimal ScrapProductQty
        {
            get { return scrapProductQty; }
            set { scrapProductQty = value; FirePropertyChanged("ScrapProductQty"); }
        }

        public CommonMstData Scrap
        {
            get { return scrap; }
            set
            {
                scrap = value;
                FirePropertyChanged("Scrap");
            }
        }

        public decimal Weight
        {
            get { return weight; }
            set
            {
                weight = value;
                FirePropertyChanged("Weight");
            }
        }

        public int RawMatBalCal
        {
            get { return rawMatBalCal; }
            set { rawMatBalCal = value; FirePropertyChanged("RawMatBalCal"); }
        }

        public string FinishedProduct
        {
            get { return finishedProduct; }
            set { finishedProduct = value; FirePropertyChanged("FinishedProduct"); }
        }

        public decimal RawMatBalance
        {
            get { return rawMatBalance; }
            set { rawMatBalance = value; FirePropertyChanged("RawMatBalance"); }
        }

        /// <summary>
        /// DamagedQty and ScrapQty both make the view model refill scrap quantities and redo
        /// raw-material consumption; only DamagedQty also reruns the electricity-unit calculation.
        /// </summary>
        public decimal DamagedQty
        {
            get { return damagedQty; }
            set
            {
                damagedQty = value;
                FirePropertyChanged("DamagedQty");
            }
        }

        public decimal ScrapQty
        {
            get { return scrapQty; }
            set { scrapQty = value; FirePropertyChanged("ScrapQty"); }
        }

        /// <summary>
        /// Stock figure from GetBalanceByBranchAndLocation, refreshed when Product is assigned
        /// (using the header storage bin) or when Component is assigned (using the header
        /// AdhocBin).
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        /// <summary>
        /// Filled by GetPendingSOQtyXElement when Product changes; set to 0 when the database reply
        /// is empty.
        /// </summary>
        public decimal PendingSalesOrderQty
        {
            get { return pendingSalesOrderQty; }
            set { pendingSalesOrderQty = value; FirePropertyChanged("PendingSalesOrderQty"); }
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

        public CommonMstData Grade
        {
            get { return grade; }
            set
            {
                grade = value;
                FirePropertyChanged("Grade");
            }
        }

        public MstType ProductsGroupMstType
        {
            get { return productsGroupMstType; }
            set
            {
                productsGroupMstType = value;
                FirePropertyChanged("ProductsGroupMstType");
            }
        }

        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        /// <summary>
        /// FGCost is Qty times Rate, reset in the Qty/Rate branch; unlike Gross it never switches
        /// to QtyInBase.
        /// </summary>
        public decimal FGCost
        {
            get { return fgCost; }
            set { fgCost = value; FirePropertyChanged("FGCost"); }
        }

        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }

        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }

        public int Close
        {
            get { return close; }
            set { close = value; FirePropertyChanged("Close"); }
        }

        /// <summary>
        /// An auto-property without change notification, so it takes no part in the recalculation
        /// chain.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// Assigning Product starts the longest chain in FirePropertyChanged: balance, unit, CF,
        /// rate, cost allocation and pending sales-order lookups all follow from it.
        /// </summary>
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        /// <summary>
        /// CF multiplies Qty into QtyInBase; the Unit branch sets it to 1 for the product's base
        /// unit and to the alternative unit's ConversionFactor otherwise.
        /// </summary>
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
        /// Assigning Unit looks up CF and the price-list rate for the new unit, each of which
        /// cascades further through its own branch.
        /// </summary>
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Qty and Rate share one branch in FirePropertyChanged, so changing either reruns the full
        /// value, discount, assessable, inclusive and view-model consumption recalculation.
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

        /// <summary>
        /// QtyInBase is Qty times CF; it is refreshed by the CF and Qty/Rate branches and feeds
        /// GetGross when base-quantity pricing is enabled.
        /// </summary>
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        public decimal FinishedProductQty
        {
            get { return finishedProductQty; }
            set
            {
                finishedProductQty = value;
                FirePropertyChanged("FinishedProductQty");
            }
        }

        public decimal BOMQty
        {
            get { return bomQty; }
            set
            {
                bomQty = value;
                FirePropertyChanged("BOMQty");
            }
        }

        public decimal BOMPercentage
        {
            get { return bomPercentage; }
            set
            {
                bomPercentage = value;
                FirePropertyChanged("BOMPercentage");
            }
        }

        public decimal EffectiveQty
        {
            get { return effectiveQty; }
            set
            {
                effectiveQty = value;
                FirePropertyChanged("EffectiveQty");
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

        /// <summary>
        /// Every Gross assignment, including the one made inside the Qty/Rate branch, makes the
        /// view model refresh its footer.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        /// <summary>
        /// Setting AssVal is what produces the tax amounts and Net; the AssVal branch recomputes
        /// the base itself, so the taxes are worked from the unrounded value rather than the
        /// two-decimal AssVal stored here.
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

        public decimal CostPerUnit
        {
            get { return costPerUnit; }
            set
            {
                costPerUnit = value;
                FirePropertyChanged("CostPerUnit");
            }
        }

        public decimal TotalCost
        {
            get { return totalCost; }
            set
            {
                totalCost = value;
                FirePropertyChanged("TotalCost");
            }
        }

        public decimal AddCost
        {
            get { return addCost; }
            set
            {
                addCost = value;
                FirePropertyChanged("AddCost");
            }
        }

        /// <summary>
        /// AllocatedCharges and AllocatedDeduction are this line's share of the summary Charges and
        /// Deductions, computed in GetLineWiseOtherCosts.
        /// </summary>
        public decimal AllocatedCharges
        {
            get { return allocatedCharges; }
            set
            {
                allocatedCharges = value;
                FirePropertyChanged("AllocatedCharges");
            }
        }

        public decimal AllocatedDeduction
        {
            get { return allocatedDeduction; }
            set
            {
                allocatedDeduction = value;
                FirePropertyChanged("AllocatedDeduction");
            }
        }

        public string IndentDate
        {
            get { return indentDate; }
            set
            {
                indentDate = value;
                FirePropertyChanged("IndentDate");
            }
        }

        public string IndentNo
        {
            get { return indentNo; }
            set
            {
                indentNo = value;
                FirePropertyChanged("IndentNo");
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

        public string PendingDate
        {
            get { return pendingDate; }
            set
            {
                pendingDate = value;
                FirePropertyChanged("PendingDate");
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

        /// <summary>
        /// LineInfo is backed by the narration field, not narration1, and notifies under the name
        /// LineInfo; choosing a Product may overwrite it with the product name.
        /// </summary>
        public string LineInfo
        {
            get { return narration; }
            set
            {
                narration = value;
                FirePropertyChanged("LineInfo");
            }
        }

        public long AgainestTransId
        {
            get { return againestTransId; }
            set
            {
                againestTransId = value;
                FirePropertyChanged("AgainestTransId");
            }
        }

        public int AgainestRNo
        {
            get { return againestRNo; }
            set
            {
                againestRNo = value;
                FirePropertyChanged("AgainestRNo");
            }
        }


        #endregion

        #region Constructors

        /// <summary>
        /// The view model is needed by nearly every recalculation, which reads its header, summary
        /// or body data; the helper created here serves the master-data lookups for this row.
        /// </summary>
        public ProductionJobworkInBodyData(ProductionJobworkInViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        #endregion

        #region PropertyChanged

        /// <summary>
        /// Owning view model: this row reads its header and collections and calls back into its
        /// recalculation and footer methods.
        /// </summary>
        private ProductionJobworkInViewModel _viewModel;
        private MasterPropertiesHelper _mph;

        /// <summary>
        /// INotifypropertyChanged- implementation
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };


        /// <summary>
        /// INotifypropertyChanged- implementation
        /// </summary>
        /// <param name="propertyName"></param>
        public void FirePropertyChanged(string propertyName)
        {
            // The event is initialised with an empty handler, so this check passes even when
            // nothing has subscribed and the recalculation below still runs.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners hear about the change before the dependent fields are
                    // recalculated, so a handler sees the new value alongside the old derived
                    // values.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Holds the unrounded result of GetAssessableValue for the branches that round
                    // it into AssVal.
                    decimal tempDecimal = 0M;

                    #region Product

                    // Only one branch runs per call; setter assignments made inside a branch start
                    // their own nested FirePropertyChanged calls, which is how recalculation
                    // chains from one property to the next.
                    if (propertyName.Equals("Product"))
                    {
                        // Assigning the empty object starts a nested notification that runs this
                        // whole branch for it; the outer call then continues and runs the same
                        // steps once more.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        if (Product != null)
                        {
                            // Looks up stock for the header branch, location and storage bin; a
                            // product whose Id is not positive gives 0.
                            Balance = this.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, this.Product);

                            // When this login option is on, the chosen product's name replaces
                            // whatever LineInfo held.
                            if (LoginUserOptions.CopyProductNameToLineInfoInSales)
                            {
                                LineInfo = product.Name;
                            }

                            // Both records are fetched by product id; the base-unit record is
                            // reused below for the fallback unit and for Weight.
                            ItemPreferencesData tempBillingPreferencesData = _mph.GetMstPreferencesDataByGivenId(this.Product.Id);
                            MstBaseUnitData tempBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(this.Product.Id);

                            // Prefers the product's sales unit when one is configured (Id above 0)
                            // and falls back to its base unit; the Unit assignment itself sets CF
                            // and the rate through the Unit branch.
                            if (tempBillingPreferencesData.SalesUnit.Id > 0)
                            {
                                Unit = tempBillingPreferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = tempBaseUnitData.BaseUnit;
                            }

                            // Runs the price-list lookup again for this product and its
                            // now-selected Unit; each Rate assignment reruns the Qty/Rate chain.
                            this.SetRateMRPAndDiscRateByChangeOfProductOrUnit();

                            // Redistributes header charges and deductions over the lines, then has
                            // the view model total the costs, since a new product changes Qty and
                            // Gross shares.
                            this.GetLineWiseOtherCosts();
                            this._viewModel.GetTotalValuesOfTotalCostsAndLCostPerUnit();

                            // Copies the header's FinishedProductQty only when it is positive;
                            // otherwise the line keeps its previous value.
                            if (_viewModel._headerData.FinishedProductQty > 0)
                            {
                                FinishedProductQty = _viewModel._headerData.FinishedProductQty;
                            }

                            // Queries the pending sales-order quantity for this product and stores
                            // it in PendingSalesOrderQty.
                            this.GetPendingSOQtyXElement(this.Product.Id, PendingType.SalesOrder);

                            // Weight comes from the product's base-unit record fetched above.
                            this.Weight = tempBaseUnitData.Weight;
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                            Rate = 0;
                        }
                    }

                    #endregion

                    #region Unit

                    else if (propertyName.Equals("Unit"))
                    {
                        // A null Unit is replaced by an empty one; the nested notification then
                        // runs this branch for the empty unit.
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }

                        // The base unit is read for the current Product, so Product must already
                        // be set for CF to come out right.
                        MstBaseUnitData tempBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(this.Product.Id);

                        // Example: selecting the base unit gives CF 1, so Qty 5 yields QtyInBase 5
                        // through the CF branch.
                        if (tempBaseUnitData.BaseUnit.Id == Unit.Id)
                        {
                            CF = 1;
                        }
                        else
                        {
                            // Otherwise the first alternative unit whose id matches supplies CF;
                            // e.g. a unit with ConversionFactor 12 turns Qty 2 into QtyInBase 24.
                            // If nothing matches, CF keeps its previous value.
                            List<ItemAlternativeUnitsData> tempUnitsList = new MasterPropertiesHelper().GetMstAlternativeUnitsDataListByGivenId(this.product.Id);
                            foreach (ItemAlternativeUnitsData tempAltUnit in tempUnitsList)
                            {
                                if (tempAltUnit.AlternativeUnit.Id == this.Unit.Id)
                                {
                                    CF = tempAltUnit.ConversionFactor;
                                    break;
                                }
                            }
                        }

                        // Rates are stored per unit, so a unit change must fetch the rate for the
                        // new unit.
                        this.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }

                    #endregion

                    #region CF

                    else if (propertyName.Equals("CF"))
                    {
                        // Example: Qty 3 at CF 10 gives QtyInBase 30.
                        QtyInBase = this.qty * this.cf;
                    }

                    #endregion

                    #region Qty , Rate

                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Traced example, non-inclusive, base-quantity pricing off: Qty 10, Rate
                        // 25.50 and DiscRate 10 give Gross 255, Disc 25.50, GrossMinusDisc 229.50
                        // and AssVal 229.50; AssVal then yields the taxes and Net. QtyInBase is
                        // set first so GetGross can use it.
                        QtyInBase = this.qty * this.cf;
                        this.Gross = this.GetGross();
                        // Disc is recomputed from DiscRate in this branch, so a typed Disc is
                        // replaced whenever Qty or Rate changes.
                        this.Disc = Math.Round(this.gross * this.discRate / 100, 2);
                        this.GrossMinusDisc = this.gross - this.disc;
                        tempDecimal = this.GetAssessableValue();
                        this.AssVal = Math.Round(tempDecimal, 2);

                        // FGCost uses Qty, not QtyInBase, whatever the base-quantity pricing
                        // option says.
                        this.FGCost = this.Qty * this.Rate;

                        //Inlcusive Calculations
                        this.SetInclFields();

                        // These view-model recalculations run after the line's own values are
                        // settled, so they see the new Qty, Gross and AssVal.
                        this._viewModel.GetConsumedQtyOfRamaterials();
                        this._viewModel.GetConsumedElectricityUnits();
                        this._viewModel.GetConsumedWeightOfAdhoc();
                        this._viewModel.GetConsumedQtyOfFinishedGoodAndScrapRamaterials();

                        // Allocation by gross needs the new Gross, so costs are redistributed
                        // last, followed by the view model's cost totals.
                        this.GetLineWiseOtherCosts();
                        this._viewModel.GetTotalValuesOfTotalCostsAndLCostPerUnit();
                    }

                    #endregion

                    #region DiscRate

                    else if (propertyName.Equals("DiscRate"))
                    {
                        // A zero DiscRate clears Disc and DiscInCC; any other rate recomputes Disc
                        // from the current gross, e.g. gross 200 at 7.5 gives 15.00. Assigning
                        // Disc then also runs the Disc branch.
                        if (this.DiscRate != 0)
                        {
                            this.Disc = Math.Round(this.gross * this.discRate / 100, 2);
                            // Example: Disc 15 with ExchangeRate 2 gives DiscInCC 30.
                            this.DiscInCC = this.disc * _viewModel._headerData.ExchangeRate;
                        }
                        else
                        {
                            this.Disc = 0;
                            this.DiscInCC = 0;
                        }
                    }

                    #endregion

                    #region Disc

                    else if (propertyName.Equals("Disc"))
                    {
                        // A Disc change, typed or computed, refreshes the in-currency figures and
                        // the assessable value, and the AssVal assignment then fires the tax
                        // recalculation.
                        this.DiscInCC = this.disc * _viewModel._headerData.ExchangeRate;
                        this.GrossMinusDisc = this.gross - this.disc;
                        this.GMDInCC = this.grossMinusDisc * _viewModel._headerData.ExchangeRate;

                        // AssVal is rounded to two decimals here, and AssValInCC is computed from
                        // that rounded value without further rounding.
                        tempDecimal = this.GetAssessableValue();
                        this.AssVal = Math.Round(tempDecimal, 2);
                        this.AssValInCC = this.assVal * _viewModel._headerData.ExchangeRate;

                        //Inlcusive Calculations
                        this.SetInclFields();
                    }

                    #endregion

                    #region TaxRates

                    else if (propertyName.Equals("VATRate"))
                    {
                        // Each tax-rate change recomputes AssVal because the inclusive divisor
                        // contains that rate; in non-inclusive mode AssVal comes out the same, yet
                        // the assignment still reruns the tax amounts with the new rate.
                        tempDecimal = this.GetAssessableValue();
                        this.AssVal = Math.Round(tempDecimal, 2);
                        this.AssValInCC = this.assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        tempDecimal = this.GetAssessableValue();
                        this.AssVal = Math.Round(tempDecimal, 2);
                        this.AssValInCC = this.assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        tempDecimal = this.GetAssessableValue();
                        this.AssVal = Math.Round(tempDecimal, 2);
                        this.AssValInCC = this.assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("BEDRate"))
                    {
                        tempDecimal = this.GetAssessableValue();
                        this.AssVal = Math.Round(tempDecimal, 2);
                        this.AssValInCC = this.assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        tempDecimal = this.GetAssessableValue();
                        this.AssVal = Math.Round(tempDecimal, 2);
                        this.AssValInCC = this.assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        // Matches the SHEdCessRate property only; assigning ShEdCessRate reaches
                        // no branch here.
                        tempDecimal = this.GetAssessableValue();
                        this.AssVal = Math.Round(tempDecimal, 2);
                        this.AssValInCC = this.assVal * _viewModel._headerData.ExchangeRate;
                    }
                    #endregion

                    #region TaxableCalulations

                    else if (propertyName.Equals("AssVal"))
                    {
                        // Worked example, non-inclusive: base 1000 with STRate 12, BEDRate 0,
                        // EdCessRate 2, SHEdCessRate 1, VATRate 5 and CSTRate 0 gives ST 120,
                        // EdCess 2.40, SHEdCess 1.20, VAT 50 and Net 1173.60.
                        tempDecimal = this.GetAssessableValue();

                        // BED and ST are charged on the base, each rounded to two decimals before
                        // it is stored.
                        this.BED = Math.Round((tempDecimal * this.bEDRate) / 100, 2);
                        this.ST = Math.Round((tempDecimal * this.sTRate) / 100, 2);

                        // EdCess and SHEdCess are charged on ST plus BED, so those two must be set
                        // first in this sequence.
                        this.EdCess = Math.Round(((this.sT + this.bED) * this.edCessRate) / 100, 2);
                        this.SHEdCess = Math.Round(((this.sT + this.bED) * this.sHEdCessRate) / 100, 2);
                        this.VAT = Math.Round((tempDecimal * this.vatRate) / 100, 2);
                        this.CST = Math.Round((tempDecimal * this.cstRate) / 100, 2);

                        // Net adds the base and six rounded tax amounts; AddlDuty and CustomsDuty
                        // are not part of this sum.
                        this.Net = Math.Round(tempDecimal + this.sT + this.bED + this.edCess + this.shEdCess + this.vat + this.cst, 2);

                        // Only VAT and Net get in-currency copies in this branch.
                        VATInCC = this.vat * _viewModel._headerData.ExchangeRate;
                        NetInCC = this.net * _viewModel._headerData.ExchangeRate;

                        // The footer is refreshed after Net so its totals include this line's
                        // final tax figures.
                        this._viewModel.UpdateFooterData();
                    }

                    #endregion

                    #region TotalST

                    else if (propertyName.Equals("ST") || propertyName.Equals("EdCess") || propertyName.Equals("SHEdCess"))
                    {
                        // Runs after each of ST, EdCess and SHEdCess, summing whatever the three
                        // fields hold at that moment.
                        this.TotalST = this.sT + this.edCess + this.shEdCess;
                    }

                    #endregion

                    #region DamagedQty

                    else if (propertyName.Equals("DamagedQty"))
                    {
                        // Scrap quantities are refilled first, then consumption is recalculated,
                        // then the footer is refreshed, so the footer reflects the new
                        // consumption.
                        this._viewModel.FillScrapQty();
                        this._viewModel.GetConsumedQtyOfRamaterials();
                        this._viewModel.GetConsumedElectricityUnits();
                        this._viewModel.GetConsumedQtyOfFinishedGoodAndScrapRamaterials();
                        this._viewModel.UpdateFooterData();
                    }

                    #endregion

                    #region ScrapQty

                    else if (propertyName.Equals("ScrapQty"))
                    {
                        // Same sequence as DamagedQty, without the electricity-unit step.
                        this._viewModel.FillScrapQty();
                        this._viewModel.GetConsumedQtyOfRamaterials();
                        this._viewModel.GetConsumedQtyOfFinishedGoodAndScrapRamaterials();
                        this._viewModel.UpdateFooterData();
                    }

                    #endregion

                    #region FCharges

                    else if (propertyName.Equals("ConsumedElUnits"))
                    {
                        this._viewModel.UpdateFooterData();
                    }

                    #endregion

                    #region Gross

                    else if (propertyName.Equals("Gross"))
                    {
                        this._viewModel.UpdateFooterData();
                    }

                    #endregion

                    #region Grade

                    else if (propertyName.Equals("Grade"))
                    {
                        // Grade, Machine, ProductsGroupMstType and Scrap are never left null: a
                        // null assignment is swapped for an empty object, whose nested
                        // notification then does nothing further.
                        if (this.Grade == null)
                        {
                            this.Grade = new CommonMstData();
                        }
                    }

                    #endregion

                    #region Machine
                    else if (propertyName.Equals("Machine"))
                    {
                        if (this.Machine == null)
                        {
                            this.Machine = new CommonMstData();
                        }
                    }

                    #endregion

                    #region ProductsGroupMstType

                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        if (this.ProductsGroupMstType == null)
                        {
                            this.ProductsGroupMstType = new MstType();
                        }
                    }

                    #endregion

                    #region Scrap

                    else if (propertyName.Equals("Scrap"))
                    {
                        if (this.Scrap == null)
                        {
                            this.Scrap = new CommonMstData();
                        }
                    }

                    #endregion

                    #region Component

                    else if (propertyName.Equals("Component"))
                    {
                        // Same null guard as Product; Component's balance is read from the header
                        // AdhocBin instead of the storage bin.
                        if (Component == null)
                        {
                            Component = new CommonMstData();
                        }

                        if (Component != null)
                        {
                            Balance = this.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.AdhocBin.Id, this.Component);
                        }
                    }

                    #endregion

                    #region ConsumedQty
                    else if (propertyName.Equals("ConsumedQty") || propertyName.Equals("NewQty") || propertyName.Equals("Lost"))
                    {
                        // These quantities affect only footer totals.
                        this._viewModel.UpdateFooterData();
                    }
                    #endregion
                }
            }
        }

        #endregion

        /// <summary>
        /// Used by GetPendingSOQtyXElement to run the stored procedure.
        /// </summary>
        private DataConnHelper dch = new DataConnHelper();

        #region Field-Region

        /// <summary>
        /// Reference fields start as empty objects, so reads such as Product.Id or Unit.Id return
        /// the empty object's Id instead of failing before anything is selected.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private CommonMstData unit = new CommonMstData();

        private decimal cf = 0.0M;
        private decimal bomQty = 0.0M;
        private decimal finishedProductQty = 0.0M;
        private decimal qty = 0.0M;
        private decimal rate = 0.0M;
        private decimal gross = 0.0M;
        /// <summary>
        /// Backing field of LineInfo; Narration1 has its own field narration1.
        /// </summary>
        private string narration = string.Empty;
        private string pendingVNo = string.Empty;
        private string pendingDate = string.Empty;
        private long pendingId;
        private decimal pendingQty = 0.0M;
        private decimal pendingBalanceQty = 0.0M;
        private string indentNo = string.Empty;
        private string indentDate = string.Empty;
        private decimal addCost = 0.0M;
        private decimal totalCost = 0.0M;
        private decimal costPerUnit = 0.0M;
        private decimal qtyInBase = 0.0M;
        private decimal assVal = 0.0M;
        private int pendingTypeId = 0;
        private long againestTransId = 0;
        private int againestRNo = 0;
        private int close = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        private decimal fgCost = 0;
        private int select = 0;
        private MstType productsGroupMstType = new MstType();
        private CommonMstData grade = new CommonMstData();
        private decimal balance = 0.0M;
        private decimal pendingSalesOrderQty = 0;
        private decimal damagedQty = 0.0M;
        private decimal scrapQty = 0.0M;
        private string finishedProduct = string.Empty;
        private decimal rawMatBalance = 0.0M;
        private int rawMatBalCal = 0;
        private decimal bomPercentage = 0.0M;
        private decimal effectiveQty = 0.0M;
        private decimal weight = 0.0M;
        private CommonMstData scrap = new CommonMstData();
        private decimal scrapProductQty = 0.0M;
        private decimal consumedQty = 0.0M;
        private CommonMstData machine = new CommonMstData();
        private decimal consumedElUnits = 0.0M;
        private decimal weightLoss = 0.0M;
        private decimal consumedWeight = 0.0M;
        private CommonMstData component = new CommonMstData();
        private decimal sdamagedQty = 0.0M;
        private decimal sscrapQty = 0.0M;
        private decimal fgrmQty = 0.0M;
        private decimal srmQty = 0.0M;
        private decimal drmQty = 0.0M;
        private int isMasterBatch = 0;
        private decimal bEDRate = 0M;
        private decimal edCessRate = 0.0M;
        private decimal discRate = 0.0M;
        private string pendingRefBillNo = string.Empty;
        private decimal mRP = 0M;
        private decimal grossMinusDisc = 0.0M;
        private CommonMstData storageBin = new CommonMstData();
        private decimal acceptedQty = 0M;
        private CommonMstData proCategory = new CommonMstData();
        private string consignmentNo = string.Empty;
        private int manualBarcode = 0;
        /// <summary>
        /// Both dates default to the moment the row is constructed.
        /// </summary>
        private DateTime dueDate = DateTime.Now;
        private DateTime pendingVDate = DateTime.Now;
        private long againstRNo = 0;
        private CommonMstData freeUnit = new CommonMstData();
        private decimal grossInCC = 0.0M;
        private decimal inclDisc = 0.0M;
        private decimal inclGross = 0.0M;
        private decimal inclRate = 0.0M;
        private decimal inclTotalDisc = 0.0M;
        private decimal lost = 0.0M;
        private decimal newQty = 0.0M;
        private decimal totalST = 0.0M;
        private decimal discInCC = 0.0M;
        private decimal vatInCC = 0.0M;
        private decimal netInCC = 0.0M;
        private decimal gmdInCC = 0.0M;
        private decimal addlDiscRate = 0.0M;
        private decimal addlDisc = 0.0M;
        private decimal assValInCC = 0.0M;
        private decimal freeCF = 0M;
        private decimal freeQty = 0M;
        private CommonMstData reason = new CommonMstData();
        private int isUnique = 0;
        private string partNo2 = string.Empty;
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private decimal rejectedQty = 0M;
        private CommonMstData transitBin = new CommonMstData();
        private CommonMstData transferedLocation = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private string narration1 = string.Empty;
        private decimal net = 0.0M;
        private decimal sHEdCessRate = 0.0M;
        private decimal sTRate = 0.0M;
        private decimal sT = 0.0M;
        private decimal mRPAmount = 0M;
        private string pendingRefBillDate = string.Empty;
        private CommonMstData executive = new CommonMstData();
        private CommonMstData location = new CommonMstData();
        private decimal disc = 0.0M;
        private decimal edCess = 0.0M;
        private decimal shEdCessRate = 0.0M;
        private decimal shEdCess = 0.0M;
        private decimal addlDutyRate = 0.0M;
        private decimal addlDuty = 0.0M;
        private decimal totalExcise = 0.0M;
        private decimal vatRate = 0.0M;
        private decimal vat = 0.0M;
        private decimal cstRate = 0.0M;
        private decimal cst = 0.0M;
        private decimal bED = 0M;
        private CommonMstData contraAccount = new CommonMstData();
        private decimal customsDuty = 0M;        
        private CommonMstData color = new CommonMstData();
        private decimal allocatedCharges = 0.0M;
        private decimal allocatedDeduction = 0.0M;
        #endregion

        #region GetLineWiseOtherCosts

        public void GetLineWiseOtherCosts()
        {
            // Totals cover only rows whose Product.Id is above 0, across the view model's whole
            // body collection.
            decimal totalQty = GetTotalQtyOfDataSource();
            decimal totalGross = GetTotalGrossOfDataSource();

            // Example, allocation by quantity: Charges 100, Deductions 20, and this line's Qty 5
            // out of a total of 20 give AllocatedCharges 25 and AllocatedDeduction 5.
            if (totalQty > 0)
            {
                // When the total is positive but this line's Product.Id is 0 or below, both
                // allocations keep their previous values.
                if (this.Product.Id > 0)
                {
                    // ByQty equal to 1 shares by quantity; any other value shares by gross, e.g.
                    // Charges 100 with this Gross 300 out of 1200 gives 25.
                    if (_viewModel._chargesDeductionHeaderData.ByQty.Equals(1))
                    {
                        AllocatedCharges = (_viewModel._summaryData.Charges * this.qty) / totalQty;
                        AllocatedDeduction = (_viewModel._summaryData.Deductions * this.qty) / totalQty;
                    }
                    else
                    {
                        // A zero total gross would make the division throw, so both allocations
                        // are set to 0 instead.
                        if (totalGross > 0)
                        {
                            AllocatedCharges = (_viewModel._summaryData.Charges * this.gross) / totalGross;
                            AllocatedDeduction = (_viewModel._summaryData.Deductions * this.gross) / totalGross;
                        }
                        else
                        {
                            AllocatedCharges = 0.0M;
                            AllocatedDeduction = 0.0M;
                        }
                    }
                }
            }
            else
            {
                // A total quantity of 0 or below clears both allocations.
                AllocatedCharges = 0.0M;
                AllocatedDeduction = 0.0M;
            }

            // The footer is refreshed on every call, including when the allocations were left
            // unchanged.
            _viewModel.UpdateFooterData();
        }

        private decimal GetTotalQtyOfDataSource()
        {
            // Rows with Product.Id 0 or below add nothing to the denominator.
            return _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Qty);
        }

        private decimal GetTotalGrossOfDataSource()
        {
            return _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Gross);
        }
        #endregion

        #region GetBalanceByBranchAndLocation

        /// <summary>
        /// gets balnce by branch and location
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="locationId"></param>
        /// <returns></returns>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            // Every id must be positive; otherwise 0 is returned without a lookup.
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                List<ItemBalanceData> products = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (products != null && products.Count > 0)
                {
                    // A balance row must match branch, location and storage bin together; with
                    // several matches the first in list order is used.
                    List<ItemBalanceData> result = products.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList<ItemBalanceData>();
                    if (result != null && result.Count > 0)
                    {
                        return result[0].Balance;
                    }
                }
                else return 0;
            }

            // Reached when the ids are not all positive, or when product balances exist but none
            // match.
            return 0;
        }

        #endregion

        #region GetPendindgSalesOrderQtyXElement

        public void GetPendingSOQtyXElement(long pendingItemId, PendingType pendingTypeId)
        {
            // Request sent to the stored procedure: one PendingSalesOrderQtyData element carrying
            // the item id and the integer value of the pending type.
            XElement PendingMTData = new XElement("SalesOrderData",
                new XElement("PendingSalesOrderQtyData",
                    new XAttribute("PendingItemId", pendingItemId),
                    new XAttribute("PendingTypeId", Convert.ToInt32(pendingTypeId))
                ));

            // The procedure and the transaction type are passed by their enum member names.
            string pendingMTNos = dch.GetResultFromDataBase(SPName.spGetPendingSalesOrder.ToString(), PendingMTData, TransType.Production.ToString());

            if (!string.IsNullOrEmpty(pendingMTNos))
            {
                // Each child element must carry a PendingQty attribute; with several children the
                // last value wins because each iteration overwrites the property, and a reply with
                // no children leaves PendingSalesOrderQty unchanged.
                XElement loadedData = XElement.Parse(pendingMTNos);

                foreach (XElement pendingMT in loadedData.Elements())
                {
                    PendingSalesOrderQty = Convert.ToDecimal(pendingMT.Attribute("PendingQty").Value);
                }
            }
            else
            {
                // A null or empty reply is treated as no pending quantity.
                PendingSalesOrderQty = 0M;
            }
        }
        #endregion

        public void SetTaxRates()
        {
            // Rates are chosen by header date and tax class; with a tax class Id of 0 or below all
            // six rates are cleared.
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;

            if (taxClass.Id > 0)
            {
                // The product's own tax entries take priority; entries for Product.ParentId are
                // used only when the product has none and the group-wise option is on.
                List<ItemTaxesData> taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.Id);
                if (taxesDataSource != null && taxesDataSource.Count > 0)
                    SetProductTaxes(headerDate, taxClass, taxesDataSource);
                else
                {
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.ParentId);
                        if (taxesDataSource != null && taxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, taxesDataSource);
                        }
                        else
                        {
                            // Tax Rates
                            VATRate = 0;
                            CSTRate = 0;
                            STRate = 0;
                            BEDRate = 0;
                            EdCessRate = 0;
                            SHEdCessRate = 0;
                        }
                    }
                    else
                    {
                        // Tax Rates
                        VATRate = 0;
                        CSTRate = 0;
                        STRate = 0;
                        BEDRate = 0;
                        EdCessRate = 0;
                        SHEdCessRate = 0;
                    }
                }
            }
            else
            {
                // Tax Rates
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                BEDRate = 0;
                EdCessRate = 0;
                SHEdCessRate = 0;
            }
        }

        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // we need taxrates from taxrates for cash & hpo customers & etc... through taxclass 
            var TaxList = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                .Where(vd => vd.EffectiveFrom <= headerDate)
                .Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            // The filter keeps entries for the header tax class whose EffectiveFrom is on or
            // before the header date, newest first, so taxList[0] is the latest applicable entry;
            // of two entries with earlier dates the later one wins, and one dated after the header
            // date is ignored.
            List<ItemTaxesData> taxList = TaxList.ToList<ItemTaxesData>();

            // Needs at least one applicable entry and a non-empty session tax-rate list; otherwise
            // every rate is cleared.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // The entry only names a tax-rate record; the percentages come from the first
                // session record with that id.
                List<TalleTor.DataModel.TaxRatesData> taxRatesDataSource = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList<TalleTor.DataModel.TaxRatesData>();
                if (taxRatesDataSource != null && taxRatesDataSource.Count > 0)
                {
                    // Tax Rates
                    TalleTor.DataModel.TaxRatesData SetTaxesData = taxRatesDataSource[0];
                    // Each rate assignment fires its own branch in FirePropertyChanged, so
                    // applying six rates recomputes AssVal and all tax amounts six times; the
                    // figures are final only after the last one.
                    VATRate = SetTaxesData.VATRate;
                    CSTRate = SetTaxesData.CSTRate;
                    STRate = SetTaxesData.STRate;
                    BEDRate = SetTaxesData.BEDRate;
                    EdCessRate = SetTaxesData.EdCessRate;
                    SHEdCessRate = SetTaxesData.SHEdCessRate;

                    //Tax assessable Accounts
                    if (SetTaxesData.DoesNotPostToPurchaseAccount)
                    {
                        // With DoesNotPostToPurchaseAccount set, each tax goes to the
                        // purchase-side account configured on the tax-rate record.
                        BEDAccountId = SetTaxesData.BEDAccountIdForPurchase;
                        STAccountId = SetTaxesData.ServiceTaxAccountIdForPurchase;
                        EdCessAccountId = SetTaxesData.EdCessAccountIdForPurchase;
                        SHEdCessAccountId = SetTaxesData.SHEdCessAccountIdForPurchase;
                        VATAccountId = SetTaxesData.VATAccountIdForPurchase;
                        CSTAccountId = SetTaxesData.CSTAccountIdForPurchase;
                    }
                    else
                    {
                        // Otherwise each tax with a positive rate takes the line's ContraAccount
                        // id as read at this moment, so a later ContraAccount change is not
                        // reflected; a tax whose rate is 0 keeps its previous account id.
                        if (BEDRate > 0) BEDAccountId = contraAccount.Id;
                        if (STRate > 0) STAccountId = contraAccount.Id;
                        if (EdCessRate > 0) EdCessAccountId = contraAccount.Id;
                        if (SHEdCessRate > 0) SHEdCessAccountId = contraAccount.Id;
                        if (VATRate > 0) VATAccountId = contraAccount.Id;
                        if (CSTRate > 0) CSTAccountId = contraAccount.Id;
                    }
                }
                else
                {
                    VATRate = 0;
                    CSTRate = 0;
                    STRate = 0;
                    BEDRate = 0;
                    EdCessRate = 0;
                    SHEdCessRate = 0;
                }
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                BEDRate = 0;
                EdCessRate = 0;
                SHEdCessRate = 0;
            }
        }

        #region Inclusive Fields, incl discount/rate etc.

        public void SetInclFields()
        {
            // In non-inclusive mode the Incl fields mirror Gross, Rate and Disc; in inclusive mode
            // with Qty 0 or below they keep their previous values.
            if (_viewModel._headerData.Inclusive)
            {
                if (Qty > 0)
                {
                    // The divisor includes STRate when it is positive, otherwise BEDRate, plus the
                    // cess share of that rate and VAT and CST. Example: Gross 1180 with VATRate 18
                    // and no other rates gives InclGross 1000; Gross 1103 with STRate 10,
                    // EdCessRate 2 and SHEdCessRate 1 divides by 110.3, also giving 1000.
                    if (STRate > 0)
                        InclGross = (Gross * 100) / (100 + STRate + (STRate * (EdCessRate + SHEdCessRate) / 100) + VATRate + CSTRate);
                    else
                        if (BEDRate > 0)
                        InclGross = (Gross * 100) / (100 + BEDRate + (BEDRate * (EdCessRate + SHEdCessRate) / 100) + VATRate + CSTRate);
                    else
                        InclGross = (Gross * 100) / (100 + 0 + (0 * (EdCessRate + SHEdCessRate) / 100) + VATRate + CSTRate);

                    if (Qty > 0)
                    {
                        // InclRate is per unit of Qty, not QtyInBase; e.g. InclGross 1000 over Qty
                        // 4 gives 250.
                        InclRate = InclGross / Qty;
                    }
                    else
                    {
                        InclRate = Rate;
                    }

                    // InclTotalDisc is the gap between the tax-stripped gross and AssVal, which
                    // GetAssessableValue already stripped after the discount.
                    InclTotalDisc = InclGross - AssVal;

                    if (Gross > 0)
                    {
                        // Disc is scaled by the same ratio as the gross; e.g. Disc 118 on Gross
                        // 1180 with InclGross 1000 gives InclDisc 100.
                        InclDisc = (InclGross * Disc) / Gross;
                    }
                    else
                    {
                        InclDisc = Disc;
                    }
                }
            }
            else
            {
                InclGross = Gross;
                InclRate = Rate;
                InclDisc = Disc;
            }
        }

        #endregion

        #region SetRateMRPAndDiscRateByChangeOfProductOrUnit

        /// <summary>
        /// gets rate by change of product Or unit
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            // Rates need a header price list; with a PriceList Id of 0 or below the rate is 0.
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (headerPriceListId > 0)
            {
                List<ItemRatesData> itemRatesDataSource = new List<ItemRatesData>();

                itemRatesDataSource = _mph.GetMstRatesDataByGivenId(this.Product.Id);
                if (itemRatesDataSource.Count > 0)
                {
                    // Keeps rates for the header price list and the current unit that are
                    // effective on or before the header date, newest first, and the first is used;
                    // rates from two earlier dates for the same list and unit resolve to the later
                    // one.
                    var RateList = itemRatesDataSource.OrderByDescending(rd => rd.EffectiveFrom)
                    .Where(rd => rd.EffectiveFrom <= headerDate)
                    .Where(rd => rd.PriceList.Id.Equals(headerPriceListId))
                    .Where(rd => rd.Unit.Id.Equals(this.unit.Id));

                    List<ItemRatesData> dsRate = RateList.ToList<ItemRatesData>();

                    if (dsRate.Count > 0)
                    {
                        // Only Rate is assigned here, and the assignment reruns the Qty/Rate
                        // branch; when no rate qualifies, Rate becomes 0 and Gross follows it to
                        // 0.
                        this.Rate = dsRate[0].Rate;
                    }
                    else
                    {
                        this.Rate = 0;
                    }
                }
                else
                {
                    this.Rate = 0;
                }
            }
            else
            {
                this.Rate = 0;
            }
        }
        #endregion

        #region GetGross

        private decimal GetGross()
        {
            // Example: Qty 2 at CF 12 and Rate 3 gives Gross 72 with base-quantity pricing on and
            // 6 with it off.
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return this.qtyInBase * this.rate;
            }
            else
                return this.qty * this.rate;
        }

        #endregion

        #region GetAssessableValue

        private decimal GetAssessableValue()
        {
            // In inclusive mode the discounted gross already contains tax, so the rates are
            // divided back out; otherwise the base is simply Gross minus Disc.
            if (_viewModel._headerData.Inclusive)
            {
                // When BED or ST applies, both rates plus their cess share, VAT and CST form the
                // divisor, e.g. gross 1120, disc 0 and STRate 12 alone give 1000; otherwise only
                // VAT and CST count, e.g. gross 1050 with VATRate 5 gives 1000.
                if (this.bEDRate > 0 || this.sTRate > 0)
                    return (this.gross - this.disc) * 100 / (100 + this.sTRate + this.bEDRate + (((this.sTRate) + (this.bEDRate)) * (this.edCessRate + this.sHEdCessRate) / 100) + this.vatRate + this.cstRate);
                else
                    return (this.gross - this.disc) * 100 / (100 + this.vatRate + this.cstRate);
            }
            else
                return this.gross - this.disc;
        }
        #endregion

        #region SetPurchaseAccountWhenProductChanged

        /// <summary>
        /// Set Purchase Account When Product Changed
        /// </summary>
        /// <param name="preferencesData"></param>
        public void SetPurchaseAccountWhenProductChanged(ItemPreferencesData preferencesData)
        {
            // Looks for the preference's purchase account among the view model's contra accounts
            // by id.
            List<CommonMstData> result = _viewModel.ContraAccountList.Where(x => x.Id.Equals(preferencesData.PurchaseAccount.BaseData.Id)).ToList<CommonMstData>();
            if (result != null && result.Count > 0)
            {
                // Every match carries the preference's id, so all iterations take the same branch;
                // a positive id selects the first match.
                foreach (CommonMstData data in result)
                {
                    if (data.Id > 0)
                    {
                        ContraAccount = result[0];
                    }
                    else
                    {
                        // A matching entry with an id of 0 or below falls back to the header's
                        // contra account, loaded by id, or to an empty account when the header has
                        // none.
                        if (_viewModel._headerData.ContraAccount.Id > 0)
                        {
                            ContraAccount = new ListHelper().GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                        }
                        else
                        {
                            // Assigning null first sends a ContraAccount notification with null to
                            // listeners before the empty object replaces it; FirePropertyChanged
                            // has no ContraAccount branch, so no recalculation runs.
                            ContraAccount = null;
                            ContraAccount = new CommonMstData();
                        }
                    }
                }
            }
            else
            {
                // With no match in the list, the same fallback applies: the header's contra
                // account if its id is positive, else an empty account.
                if (_viewModel._headerData.ContraAccount.Id > 0)
                {
                    ContraAccount = new ListHelper().GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                }
                else
                {
                    ContraAccount = null;
                    ContraAccount = new CommonMstData();
                }
            }
        }
        #endregion
    }
}
