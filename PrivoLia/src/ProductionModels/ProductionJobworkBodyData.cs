/*
 * Keeps one body row of a production jobwork entry as a bindable object whose setters drive its
 * arithmetic. Every setter ends in FirePropertyChanged, which notifies listeners and then, by
 * property name, works out dependent values. A product choice pulls stock balance, unit,
 * conversion factor, rate and pending sales-order quantity, while quantity and rate flow into
 * gross, discount, assessable value, taxes and net. Header settings such as date, price list, tax
 * class, exchange rate and the inclusive flag come from the shared view model, which is asked in
 * turn to refresh consumption, cost and footer totals. Summary charges and deductions are spread
 * across the view model's body rows.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Setters never compare the new value with the old one, so a branch that assigns a dependent
    /// property re-enters FirePropertyChanged before it continues. Within this class, a branch
    /// assigns the property that started it only in the null replacements, and those stop on the
    /// second pass because the value is no longer null.
    /// </summary>
    public class ProductionJobworkBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Used only by GetPendingSOQtyXElement, which sends the pending-quantity request through
        /// it.
        /// </summary>
        DataConnHelper dch = new DataConnHelper();
        /// <summary>
        /// Supplies the header, summary, charges header, body list and contra-account list read
        /// here, and receives every refresh call this row makes.
        /// </summary>
        ProductionJobworkViewModel _viewModel;
        /// <summary>
        /// Serves the preference, base-unit, rate, tax and balance lookups. The Unit branch builds
        /// a separate helper for the alternative-unit list.
        /// </summary>
        MasterPropertiesHelper _mph;

        #region Private properties
        /// <summary>
        /// Starts as an empty record, so Product.Id reads as zero. Until a product is chosen, the
        /// body-wide quantity and gross sums skip this row and it gets no charge allocation.
        /// </summary>
        CommonMstData product = new CommonMstData();
        /// <summary>
        /// The rate filter in SetRateMRPAndDiscRateByChangeOfProductOrUnit reads this field
        /// directly, so it must already hold the new unit when that method runs.
        /// </summary>
        CommonMstData unit = new CommonMstData();
        /// <summary>
        /// Starts at zero, so QtyInBase stays zero for any quantity until the Unit branch finds a
        /// factor.
        /// </summary>
        decimal cf = decimal.Zero;
        decimal bomQty = decimal.Zero;
        decimal finishedProductQty = decimal.Zero;
        /// <summary>
        /// The branches read qty, rate, gross, disc and the rate fields directly rather than
        /// through their properties. Each value is therefore the one last assigned, even in the
        /// middle of a cascade.
        /// </summary>
        decimal qty = decimal.Zero;
        decimal rate = decimal.Zero;
        decimal gross = decimal.Zero;
        /// <summary>
        /// Backing store for LineInfo; there is no property named Narration.
        /// </summary>
        string narration = string.Empty;
        string pendingVNo = string.Empty;
        string pendingDate = string.Empty;
        decimal pendingQty = decimal.Zero;
        decimal pendingBalanceQty = decimal.Zero;
        string indentNo = string.Empty;
        string indentDate = string.Empty;
        decimal addCost = decimal.Zero;
        decimal totalCost = decimal.Zero;
        decimal costPerUnit = decimal.Zero;
        decimal qtyInBase = decimal.Zero;
        decimal assVal = decimal.Zero;
        int pendingTypeId = 0;
        long pendingId = 0;
        long againestTransId = 0;
        int againestRNo = 0;
        int close = 0;
        decimal charges = decimal.Zero;
        decimal deductions = decimal.Zero;
        decimal fgCost = decimal.Zero;
        int select = 0;
        MstType productsGroupMstType = new MstType();
        CommonMstData grade = new CommonMstData();
        decimal balance = decimal.Zero;
        decimal pendingSalesOrderQty = decimal.Zero;
        decimal damagedQty = decimal.Zero;
        decimal scrapQty = decimal.Zero;
        string finishedProduct = string.Empty;
        decimal rawMatBalance = decimal.Zero;
        int rawMatBalCal = 0;
        decimal bomPercentage = decimal.Zero;
        decimal effectiveQty = decimal.Zero;
        decimal weight = decimal.Zero;
        CommonMstData scrap = new CommonMstData();
        decimal scrapProductQty = decimal.Zero;
        decimal consumedQty = decimal.Zero;
        CommonMstData machine = new CommonMstData();
        decimal consumedElUnits = decimal.Zero;
        decimal weightLoss = decimal.Zero;
        decimal consumedWeight = decimal.Zero;
        CommonMstData component = new CommonMstData();
        decimal sdamagedQty = decimal.Zero;
        decimal sscrapQty = decimal.Zero;
        decimal fgrmQty = decimal.Zero;
        decimal srmQty = decimal.Zero;
        decimal drmQty = decimal.Zero;
        int isMasterBatch = 0;

        //Sales
        decimal bEDRate = decimal.Zero;
        decimal edCessRate = decimal.Zero;
        decimal discRate = decimal.Zero;
        string pendingRefBillNo = string.Empty;

        decimal mRP = decimal.Zero;
        decimal grossMinusDisc = decimal.Zero;

        CommonMstData storageBin = new CommonMstData();
        decimal acceptedQty = decimal.Zero;

        CommonMstData proCategory = new CommonMstData();
        string consignmentNo = string.Empty;
        int manualBarcode = 0;
        /// <summary>
        /// Initialised to the clock time when the row is built, not to the header date.
        /// </summary>
        DateTime dueDate = DateTime.Now;
        /// <summary>
        /// Also defaults to the construction time until something assigns it.
        /// </summary>
        DateTime pendingVDate = DateTime.Now;
        long againstRNo = 0;
        CommonMstData freeUnit = new CommonMstData();
        decimal grossInCC = decimal.Zero;
        decimal inclDisc = decimal.Zero;
        decimal inclGross = decimal.Zero;
        decimal inclRate = decimal.Zero;
        decimal inclTotalDisc = decimal.Zero;
        decimal lost = decimal.Zero;
        decimal newQty = decimal.Zero;
        System.Collections.ObjectModel.ObservableCollection<RMAData> rmaDataSource = new System.Collections.ObjectModel.ObservableCollection<RMAData>();
        decimal totalST = decimal.Zero;

        decimal discInCC = decimal.Zero;
        decimal vatInCC = decimal.Zero;
        decimal netInCC = decimal.Zero;
        decimal gmdInCC = decimal.Zero;
        decimal addlDiscRate = decimal.Zero;
        decimal addlDisc = decimal.Zero;
        decimal assValInCC = decimal.Zero;

        decimal freeCF = decimal.Zero;
        decimal freeQty = decimal.Zero;
        CommonMstData reason = new CommonMstData();
        int isUnique = 0;
        string partNo2 = string.Empty;
        CommonMstData brand = new CommonMstData();       
        CommonMstData category = new CommonMstData();
        CommonMstData subCategory = new CommonMstData();
        decimal rejectedQty = decimal.Zero;
        CommonMstData transitBin = new CommonMstData();
        CommonMstData transferedLocation = new CommonMstData();
        CommonMstData size = new CommonMstData();
        string narration1 = string.Empty;
        decimal net = decimal.Zero;
        decimal sHEdCessRate = decimal.Zero;
        decimal sTRate = decimal.Zero;
        decimal sT = decimal.Zero;
        decimal mRPAmount = decimal.Zero;
        string pendingRefBillDate = string.Empty;
        CommonMstData executive = new CommonMstData();
        CommonMstData location = new CommonMstData();
        decimal disc = decimal.Zero;
        decimal edCess = decimal.Zero;
        decimal shEdCessRate = decimal.Zero;
        decimal shEdCess = decimal.Zero;
        decimal addlDutyRate = decimal.Zero;
        decimal addlDuty = decimal.Zero;
        decimal totalExcise = decimal.Zero;
        decimal vatRate = decimal.Zero;
        decimal vat = decimal.Zero;
        decimal cstRate = decimal.Zero;
        decimal cst = decimal.Zero;
        decimal bED = decimal.Zero;
        CommonMstData contraAccount = new CommonMstData();
        decimal customsDuty = decimal.Zero;
        /// <summary>
        /// Tax posting accounts, filled by SetProductTaxes either from the tax-rate data or from
        /// the contra account.
        /// </summary>
        public long CustomsDutyAccountId = 0;
        /// <summary>
        /// These are plain public fields, so assigning them raises no notification and starts no
        /// recalculation.
        /// </summary>
        public long BEDAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        public long AddlDutyAccountId = 0;
        public long VATAccountId = 0;
        public long STAccountId = 0;
        public long CSTAccountId = 0;
        CommonMstData color = new CommonMstData();
        decimal allocatedCharges = decimal.Zero;
        decimal allocatedDeduction = decimal.Zero;
        #endregion

        #region Propertychanged
        /// <summary>
        /// The empty delegate always stays in the invocation list, so removing every bound handler
        /// never leaves the event null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion

        #region Constructor
        /// <summary>
        /// The view model must not be null. Nearly every property change reads its header, summary
        /// or body rows.
        /// </summary>
        public ProductionJobworkBodyData(ProductionJobworkViewModel viewModel)
        {
            // Nothing is read from the view model here, so construction works before the header
            // and body list are filled. They must exist before the first Product, Unit, Qty or
            // Rate assignment.
            _viewModel = viewModel;
            // Each row builds its own helper instance.
            _mph = new MasterPropertiesHelper();
        }
        #endregion
        #region Setters and Getters

        /// <summary>
        /// Assigning it only refreshes the footer, through the NewQty branch.
        /// </summary>
        public decimal NewQty
        {
            get
            {
                return newQty;
            }
            set
            {
                newQty = value;
                FirePropertyChanged("NewQty");
            }
        }

        /// <summary>
        /// Like NewQty, a change here only refreshes the footer.
        /// </summary>
        public decimal Lost
        {
            get
            {
                return lost;
            }
            set
            {
                lost = value;
                FirePropertyChanged("Lost");
            }
        }
        /// <summary>
        /// Filled by SetInclFields. Outside inclusive mode it mirrors Disc; in inclusive mode it is
        /// Disc scaled by the ratio of InclGross to Gross.
        /// </summary>
        public decimal InclDisc
        {
            get
            {
                return inclDisc;
            }
            set
            {
                inclDisc = value;
                FirePropertyChanged("InclDisc");
            }
        }

        /// <summary>
        /// In inclusive mode this is gross with the taxes backed out. Otherwise SetInclFields
        /// copies Gross.
        /// </summary>
        public decimal InclGross
        {
            get
            {
                return inclGross;
            }
            set
            {
                inclGross = value;
                FirePropertyChanged("InclGross");
            }
        }
        /// <summary>
        /// In inclusive mode with a positive quantity this is InclGross divided by qty. Otherwise
        /// it copies Rate.
        /// </summary>
        public decimal InclRate
        {
            get
            {
                return inclRate;
            }
            set
            {
                inclRate = value;
                FirePropertyChanged("InclRate");
            }
        }
        /// <summary>
        /// Assigned only in inclusive mode with a positive quantity. The non-inclusive path of
        /// SetInclFields leaves it untouched.
        /// </summary>
        public decimal InclTotalDisc
        {
            get
            {
                return inclTotalDisc;
            }
            set
            {
                inclTotalDisc = value;
                FirePropertyChanged("InclTotalDisc");
            }
        }

        /// <summary>
        /// Replacing the collection raises no change notification, so bound views keep the old
        /// instance until they rebind.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<RMAData> RMADataSource
        {
            get
            {
                return rmaDataSource;
            }
            set
            {

                rmaDataSource = value;
            }
        }
        /// <summary>
        /// Recomputed whenever ST, EdCess or SHEdCess is assigned, so a value set directly lasts
        /// only until the next tax pass.
        /// </summary>
        public decimal TotalST
        {
            get
            {
                return totalST;
            }
            set
            {
                totalST = value;
                FirePropertyChanged("TotalST");
            }
        }
        /// <summary>
        /// No branch in this class assigns it, and it is not refreshed when Gross changes.
        /// </summary>
        public decimal GrossInCC
        {
            get
            {
                return grossInCC;
            }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }

        /// <summary>
        /// Both the DiscRate and Disc branches set it to disc times the header exchange rate,
        /// unrounded.
        /// </summary>
        public decimal DiscInCC
        {
            get
            {
                return discInCC;
            }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }
        /// <summary>
        /// Set only in the AssVal branch from the rounded VAT amount.
        /// </summary>
        public decimal VATInCC
        {
            get
            {
                return vatInCC;
            }
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }
        /// <summary>
        /// Set only in the AssVal branch from the rounded Net.
        /// </summary>
        public decimal NetInCC
        {
            get
            {
                return netInCC;
            }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }
        /// <summary>
        /// Set in the Disc branch as GrossMinusDisc times the exchange rate. It is not recomputed
        /// when Gross alone changes.
        /// </summary>
        public decimal GMDInCC
        {
            get
            {
                return gmdInCC;
            }
            set
            {
                gmdInCC = value;
                FirePropertyChanged("GMDInCC");
            }
        }
        /// <summary>
        /// Not read by GetAssessableValue or by any branch, so changing it starts no recalculation.
        /// </summary>
        public decimal AddlDiscRate
        {
            get
            {
                return addlDiscRate;
            }
            set
            {
                addlDiscRate = value;
                FirePropertyChanged("AddlDiscRate");
            }
        }
        /// <summary>
        /// Like AddlDiscRate, it plays no part in the assessable value or the taxes.
        /// </summary>
        public decimal AddlDisc
        {
            get
            {
                return addlDisc;
            }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }
        /// <summary>
        /// Set after AssVal by the Disc and tax-rate branches. A Qty or Rate change updates it
        /// through the Disc branch that it sets off.
        /// </summary>
        public decimal AssValInCC
        {
            get
            {
                return assValInCC;
            }
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC");
            }
        }

        /// <summary>
        /// Held apart from Unit and CF; no branch converts free quantities into base units.
        /// </summary>
        public CommonMstData FreeUnit
        {
            get
            {
                return freeUnit;
            }
            set
            {
                freeUnit = value;
                FirePropertyChanged("FreeUnit");
            }
        }
        public decimal FreeCF
        {
            get
            {
                return freeCF;
            }
            set
            {
                freeCF = value;
                FirePropertyChanged("FreeCF");
            }
        }
        /// <summary>
        /// Not counted in QtyInBase, Gross or the charge allocation.
        /// </summary>
        public decimal FreeQty
        {
            get
            {
                return freeQty;
            }
            set
            {
                freeQty = value;
                FirePropertyChanged("FreeQty");
            }
        }
        /// <summary>
        /// A long with its own backing field, separate from the int AgainestRNo further down.
        /// </summary>
        public long AgainstRNo
        {
            get
            {
                return againstRNo;
            }
            set
            {
                againstRNo = value;
                FirePropertyChanged("AgainstRNo");
            }
        }
        public DateTime PendingVDate
        {
            get
            {
                return pendingVDate;
            }
            set
            {
                pendingVDate = value;
                FirePropertyChanged("PendingVDate");
            }

        }
        /// <summary>
        /// No branch reacts to it; it changes only when a caller assigns it.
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
                FirePropertyChanged("DueDate");
            }
        }
        public int ManualBarcode
        {
            get
            {
                return manualBarcode;
            }
            set
            {
                manualBarcode = value;
                FirePropertyChanged("ManualBarcode");
            }
        }
        /// <summary>
        /// Raises no change notification, unlike most setters here.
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
            }
        }
        public int IsUnique
        {
            get
            {
                return isUnique;
            }
            set
            {
                isUnique = value;
                FirePropertyChanged("IsUnique");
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
        public CommonMstData ProCategory
        {
            get
            {
                return proCategory;
            }
            set
            {
                proCategory = value;
                FirePropertyChanged("ProCategory");
            }
        }
        /// <summary>
        /// No branch links it to Qty or RejectedQty; the three are stored independently.
        /// </summary>
        public decimal AcceptedQty
        {
            get
            {
                return acceptedQty;
            }
            set
            {
                acceptedQty = value;
                FirePropertyChanged("AcceptedQty");
            }
        }
        public decimal RejectedQty
        {
            get
            {
                return rejectedQty;
            }
            set
            {
                rejectedQty = value;
                FirePropertyChanged("RejectedQty");
            }
        }
        /// <summary>
        /// The row's own bin. Balance lookups use the header's StorageBin or AdhocBin, never this
        /// one.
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
                FirePropertyChanged("StorageBin");
            }
        }
        public CommonMstData TransitBin
        {
            get
            {
                return transitBin;
            }
            set
            {
                transitBin = value;
                FirePropertyChanged("TransitBin");
            }
        }
        public string Narration1
        {
            get
            {
                return narration1;
            }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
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
        /// Stored only; no branch reacts to it.
        /// </summary>
        public CommonMstData TransferedLocation
        {
            get
            {
                return transferedLocation;
            }
            set
            {
                transferedLocation = value;
                FirePropertyChanged("TransferedLocation");
            }
        }

        /// <summary>
        /// Written by the AssVal branch. A value assigned directly lasts until AssVal is next
        /// assigned.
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
                FirePropertyChanged("Net");
            }
        }
        /// <summary>
        /// Backed by sHEdCessRate, which feeds GetAssessableValue, SetInclFields and the SHEdCess
        /// amount. The ShEdCessRate property further down uses a different field that none of those
        /// read.
        /// </summary>
        public decimal SHEdCessRate
        {
            get
            {
                return sHEdCessRate;
            }
            set
            {
                sHEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }
        /// <summary>
        /// Percentage of the assessable value. When positive, it also makes ST the duty rate in the
        /// SetInclFields divisor.
        /// </summary>
        public decimal STRate
        {
            get
            {
                return sTRate;
            }
            set
            {
                sTRate = value;
                FirePropertyChanged("STRate");
            }
        }
        /// <summary>
        /// Rounded to two places in the AssVal branch. It also forms half of the cess base with
        /// BED.
        /// </summary>
        public decimal ST
        {
            get
            {
                return sT;
            }
            set
            {
                sT = value;
                FirePropertyChanged("ST");
            }
        }
        /// <summary>
        /// Assigned in both the Disc and Qty/Rate branches. GetAssessableValue works out gross
        /// minus disc on its own rather than reading this field.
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
        /// No branch reacts to MRP, and nothing in this class computes it.
        /// </summary>
        public decimal MRP
        {
            get
            {
                return mRP;
            }
            set
            {
                mRP = value;
                FirePropertyChanged("MRP");
            }
        }

        public decimal MRPAmount
        {
            get
            {
                return mRPAmount;
            }
            set
            {
                mRPAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }
        public string PendingRefBillNo
        {
            get
            {
                return pendingRefBillNo;
            }
            set
            {
                pendingRefBillNo = value;
                FirePropertyChanged("PendingRefBillNo");
            }
        }
        public string PendingRefBillDate
        {
            get
            {
                return pendingRefBillDate;
            }
            set
            {
                pendingRefBillDate = value;
                FirePropertyChanged("PendingRefBillDate");
            }
        }
        /// <summary>
        /// Stored only; no lookup here depends on it.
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
        /// The row's own location. Balance lookups take the location from the header instead.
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
                FirePropertyChanged("Location");
            }
        }

        /// <summary>
        /// A percentage of gross; 10 means a tenth of gross.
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
        /// An absolute amount in line currency. It is rounded to two places when worked out from
        /// DiscRate, and kept as assigned when entered directly.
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
        /// Applied to ST plus BED, not to the assessable value. Example: ST 50, BED 90 and a 2%
        /// rate give EdCess 2.80.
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
        /// <summary>
        /// Its notification name differs in case from "SHEdCessRate", so no branch matches it and
        /// no tax is recalculated when it changes.
        /// </summary>
        public decimal ShEdCessRate
        {
            get
            {
                return shEdCessRate;
            }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("ShEdCessRate");
            }
        }
        /// <summary>
        /// Worked out from SHEdCessRate, not from ShEdCessRate.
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
                FirePropertyChanged("SHEdCess");
            }
        }
        /// <summary>
        /// Not part of the inclusive divisor or the Net sum.
        /// </summary>
        public decimal AddlDutyRate
        {
            get
            {
                return addlDutyRate;
            }
            set
            {
                addlDutyRate = value;
                FirePropertyChanged("AddlDutyRate");
            }
        }
        public decimal AddlDuty
        {
            get
            {
                return addlDuty;
            }
            set
            {
                addlDuty = value;
                FirePropertyChanged("AddlDuty");
            }
        }
        /// <summary>
        /// Nothing in this class computes or reads it.
        /// </summary>
        public decimal TotalExcise
        {
            get
            {
                return totalExcise;
            }
            set
            {
                totalExcise = value;
                FirePropertyChanged("TotalExcise");
            }
        }
        /// <summary>
        /// Applied to the unrounded assessable value. In inclusive mode it also enters both
        /// divisors.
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
        /// <summary>
        /// Handled like VATRate: applied to the assessable value and added to the inclusive
        /// divisors.
        /// </summary>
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
        /// <summary>
        /// When positive and STRate is not, BED becomes the duty rate in the SetInclFields divisor.
        /// GetAssessableValue always adds it alongside STRate.
        /// </summary>
        public decimal BEDRate
        {
            get
            {
                return bEDRate;
            }
            set
            {
                bEDRate = value;
                FirePropertyChanged("BEDRate");
            }
        }
        public decimal BED
        {
            get
            {
                return bED;
            }
            set
            {
                bED = value;
                FirePropertyChanged("BED");
            }
        }
        public decimal CustomsDuty
        {
            get
            {
                return customsDuty;
            }
            set
            {
                customsDuty = value;
                FirePropertyChanged("CustomsDuty");
            }
        }
        /// <summary>
        /// SetProductTaxes copies its Id into the tax account fields. When taxes post to the contra
        /// account, this must be set before SetTaxRates runs.
        /// </summary>
        public CommonMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }
        public int IsMasterBatch
        {
            get
            {
                return isMasterBatch;
            }
            set
            {
                isMasterBatch = value;
                FirePropertyChanged("IsMasterBatch");
            }
        }
        //End Sales

        public decimal DRMQty
        {
            get
            {
                return drmQty;
            }
            set
            {
                drmQty = value;
                FirePropertyChanged("DRMQty");
            }
        }
        public decimal FGRMQty
        {
            get
            {
                return fgrmQty;
            }
            set
            {
                fgrmQty = value;
                FirePropertyChanged("FGRMQty");
            }
        }
        public decimal SRMQty
        {
            get
            {
                return srmQty;
            }
            set
            {
                srmQty = value;
                FirePropertyChanged("SRMQty");
            }
        }

        /// <summary>
        /// Separate from DamagedQty; only DamagedQty sets off the scrap and consumption refresh.
        /// </summary>
        public decimal SDamagedQty
        {
            get
            {
                return sdamagedQty;
            }
            set
            {
                sdamagedQty = value;
                FirePropertyChanged("SDamagedQty");
            }
        }

        /// <summary>
        /// Separate from ScrapQty; assigning it refreshes nothing.
        /// </summary>
        public decimal SScrapQty
        {
            get
            {
                return sscrapQty;
            }
            set
            {
                sscrapQty = value;
                FirePropertyChanged("SScrapQty");
            }
        }

        /// <summary>
        /// Setting it overwrites Balance, the same field a product choice sets, so whichever of
        /// Product and Component was assigned last decides Balance.
        /// </summary>
        public CommonMstData Component
        {
            get
            {
                return component;
            }
            set
            {
                component = value;
                FirePropertyChanged("Component");
            }
        }

        /// <summary>
        /// Stored only; no branch reacts to it.
        /// </summary>
        public decimal WeightLoss
        {
            get
            {
                return weightLoss;
            }
            set
            {
                weightLoss = value;
                FirePropertyChanged("WeightLoss");
            }
        }
        public decimal ConsumedWeight
        {
            get
            {
                return consumedWeight;
            }
            set
            {
                consumedWeight = value;
                FirePropertyChanged("ConsumedWeight");
            }
        }
        /// <summary>
        /// Assigning it refreshes footer totals.
        /// </summary>
        public decimal ConsumedElUnits
        {
            get
            {
                return consumedElUnits;
            }
            set
            {
                consumedElUnits = value;
                FirePropertyChanged("ConsumedElUnits");
            }
        }
        /// <summary>
        /// A null assignment is swapped for an empty record by the Machine branch.
        /// </summary>
        public CommonMstData Machine
        {
            get
            {
                return machine;
            }
            set
            {
                machine = value;
                FirePropertyChanged("Machine");
            }
        }

        /// <summary>
        /// Assigning it refreshes footer totals.
        /// </summary>
        public decimal ConsumedQty
        {
            get
            {
                return consumedQty;
            }
            set
            {
                consumedQty = value;
                FirePropertyChanged("ConsumedQty");
            }
        }

        public decimal ScrapProductQty
        {
            get
            {
                return scrapProductQty;
            }
            set
            {
                scrapProductQty = value;
                FirePropertyChanged("ScrapProductQty");
            }
        }

        /// <summary>
        /// A null assignment is swapped for an empty record by the Scrap branch.
        /// </summary>
        public CommonMstData Scrap
        {
            get
            {
                return scrap; ;
            }
            set
            {
                scrap = value;
                FirePropertyChanged("Scrap");
            }
        }
        /// <summary>
        /// Every product choice copies this from the base-unit data, overwriting any value entered
        /// before.
        /// </summary>
        public decimal Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
                FirePropertyChanged("Weight");
            }
        }

        public int RawMatBalCal
        {
            get
            {
                return rawMatBalCal;
            }
            set
            {
                rawMatBalCal = value;
                FirePropertyChanged("RawMatBalCal");
            }
        }

        public string FinishedProduct
        {
            get
            {
                return finishedProduct;
            }
            set
            {
                finishedProduct = value;
                FirePropertyChanged("FinishedProduct");
            }
        }

        public decimal RawMatBalance
        {
            get
            {
                return rawMatBalance;
            }
            set
            {
                rawMatBalance = value;
                FirePropertyChanged("RawMatBalance");
            }
        }

        /// <summary>
        /// Besides the footer, a change here makes the view model refill scrap quantities and
        /// recompute raw-material, electricity and finished-good consumption.
        /// </summary>
        public decimal DamagedQty
        {
            get
            {
                return damagedQty;
            }
            set
            {
                damagedQty = value;
                FirePropertyChanged("DamagedQty");
            }
        }

        public decimal ScrapQty
        {
            get
            {
                return scrapQty;
            }
            set
            {
                scrapQty = value;
                FirePropertyChanged("ScrapQty");
            }
        }


        /// <summary>
        /// Zero when the header's branch, location or bin id is not positive, or when no balance
        /// row matches all three.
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
                FirePropertyChanged("Balance");
            }
        }

        /// <summary>
        /// Filled from the database on each product choice. It keeps its old value if the reply
        /// holds no rows.
        /// </summary>
        public decimal PendingSalesOrderQty
        {
            get
            {
                return pendingSalesOrderQty;
            }
            set
            {
                pendingSalesOrderQty = value;
                FirePropertyChanged("PendingSalesOrderQty");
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

        /// <summary>
        /// A null assignment is swapped for an empty record, so readers can use Grade.Id safely
        /// afterwards.
        /// </summary>
        public CommonMstData Grade
        {
            get
            {
                return grade;
            }
            set
            {
                grade = value;
                FirePropertyChanged("Grade");
            }
        }

        /// <summary>
        /// A null assignment is swapped for an empty MstType.
        /// </summary>
        public MstType ProductsGroupMstType
        {
            get
            {
                return productsGroupMstType;
            }
            set
            {
                productsGroupMstType = value;
                FirePropertyChanged("ProductsGroupMstType");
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
        /// Assigned in the Qty/Rate branch as the plain product of qty and rate, unrounded.
        /// </summary>
        public decimal FGCost
        {
            get
            {
                return fgCost;
            }
            set
            {
                fgCost = value;
                FirePropertyChanged("FGCost");
            }
        }

        /// <summary>
        /// Row-level figure. The allocation in GetLineWiseOtherCosts reads the summary's Charges
        /// from the view model, not this one.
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
                FirePropertyChanged("Charges");
            }
        }

        /// <summary>
        /// Row-level like Charges; the allocation uses the summary's Deductions.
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
                FirePropertyChanged("Deductions");
            }
        }

        public int Close
        {
            get
            {
                return close;
            }
            set
            {
                close = value;
                FirePropertyChanged("Close");
            }
        }

        /// <summary>
        /// An auto-property, so assignments raise no notification.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// The longest cascade starts here. A null assignment becomes an empty record, which runs
        /// the whole product branch once more with Id 0.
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

        /// <summary>
        /// Normally set by the Unit branch. Assigning it directly updates QtyInBase only, leaving
        /// Gross and the taxes until Qty or Rate is next assigned.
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

        /// <summary>
        /// Assigning it recomputes CF and replaces Rate from the price list, so a hand-entered rate
        /// does not survive a unit change.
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
        /// Entered in the row's unit. Example: 3 with CF 12 gives QtyInBase 36.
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
        /// Kept equal to qty times cf by the CF and Qty/Rate branches.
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
        /// No branch reacts to it.
        /// </summary>
        public decimal FinishedProductQty
        {
            get
            {
                return finishedProductQty;
            }
            set
            {
                finishedProductQty = value;
                FirePropertyChanged("FinishedProductQty");
            }
        }

        public decimal BOMQty
        {
            get
            {
                return bomQty;
            }
            set
            {
                bomQty = value;
                FirePropertyChanged("BOMQty");
            }
        }

        public decimal BOMPercentage
        {
            get
            {
                return bomPercentage;
            }
            set
            {
                bomPercentage = value;
                FirePropertyChanged("BOMPercentage");
            }
        }

        public decimal EffectiveQty
        {
            get
            {
                return effectiveQty;
            }
            set
            {
                effectiveQty = value;
                FirePropertyChanged("EffectiveQty");
            }
        }

        /// <summary>
        /// Replaced by the price-list lookup on every product or unit change, and set to zero when
        /// no price list or rate matches.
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

        /// <summary>
        /// Worked out by GetGross in the Qty/Rate branch. Assigning it directly only refreshes the
        /// footer and leaves the discount and taxes unchanged.
        /// </summary>
        public decimal Gross
        {
            get {
                 return gross;
                }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        /// <summary>
        /// The tax amounts do not use the value assigned here. The AssVal branch recomputes them
        /// from gross, disc and the rates, while the assigned figure stays in the field.
        /// </summary>
        public decimal AssVal
        {
            get {
                 return assVal;
                }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        /// <summary>
        /// Not computed in this class.
        /// </summary>
        public decimal CostPerUnit
        {
            get {
                return costPerUnit;
                }
            set
            {
                costPerUnit = value;
                FirePropertyChanged("CostPerUnit");
            }
        }

        public decimal TotalCost
        {
            get {
                return totalCost;
                }
            set
            {
                totalCost = value;
                FirePropertyChanged("TotalCost");
            }
        }

        public decimal AddCost
        {
            get {
                 return addCost;
                }
            set
            {
                addCost = value;
                FirePropertyChanged("AddCost");
            }
        }

        /// <summary>
        /// The unrounded share set by GetLineWiseOtherCosts. A row with no product keeps whatever
        /// it held before.
        /// </summary>
        public decimal AllocatedCharges
        {
            get {
                return allocatedCharges;
                }
            set
            {
                allocatedCharges = value;
                FirePropertyChanged("AllocatedCharges");
            }
        }

        public decimal AllocatedDeduction
        {
            get {
                 return allocatedDeduction;
                }
            set
            {
                allocatedDeduction = value;
                FirePropertyChanged("AllocatedDeduction");
            }
        }
        public string IndentDate
        {
            get
            {
                return indentDate;
            }
            set
            {
                indentDate = value;
                FirePropertyChanged("IndentDate");
            }
        }
        public string IndentNo
        {
            get
            {
                return indentNo;
            }
            set
            {
                indentNo = value;
                FirePropertyChanged("IndentNo");
            }
        }
        /// <summary>
        /// Stored only here. GetPendingSOQtyXElement takes its type as a parameter and does not
        /// read this.
        /// </summary>
        public int PendingTypeId
        {
            get
            {
                return pendingTypeId;
            }
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
            }
        }
        public string PendingVNo
        {
            get
            {
                return pendingVNo;
            }
            set
            {
                pendingVNo = value;
                FirePropertyChanged("PendingVNo");
            }
        }
        public string PendingDate
        {
            get
            {
                return pendingDate;
            }
            set
            {
                pendingDate = value;
                FirePropertyChanged("PendingDate");
            }
        }
        public long PendingId
        {
            get
            {
                return pendingId;
            }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }
        public decimal PendingBalanceQty
        {
            get
            {
                return pendingBalanceQty;
            }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanged("PendingBalanceQty");
            }
        }

        /// <summary>
        /// Backed by the narration field. Choosing a product may overwrite it with the product name
        /// when that option is on.
        /// </summary>
        public string LineInfo
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
                FirePropertyChanged("LineInfo");

            }
        }
        /// <summary>
        /// Note the spelling; this is distinct from AgainstRNo and AgainestRNo.
        /// </summary>
        public long AgainestTransId
        {
            get
            {
                return againestTransId;
            }
            set
            {
                againestTransId = value;
                FirePropertyChanged("AgainestTransId");
            }
        }

        /// <summary>
        /// An int with its own field, apart from the long AgainstRNo.
        /// </summary>
        public int AgainestRNo
        {
            get
            {
                return againestRNo;
            }
            set
            {
                againestRNo = value;
                FirePropertyChanged("AgainestRNo");
            }
        }

        #endregion
        #region Event Method
        /// <summary>
        /// Public, so a caller can raise a branch on purpose. For example,
        /// FirePropertyChanged("Qty") recomputes the whole row without changing Qty.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            // The event starts with an empty handler, so this check passes even with no
            // subscribers. The recalculation below therefore runs on every setter call, including
            // when the new value equals the old one.
            if (PropertyChanged != null)
            {
                // A null or empty name neither notifies nor recalculates.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners hear of the change before the dependent fields below are
                    // recalculated. Each dependent setter raises its own notification and may
                    // re-enter this method, so the branches cascade.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Holds the unrounded assessable value for whichever branch needs it.
                    decimal gdecResult = 0;

                    // Names are compared exactly and case-sensitively, so a name spelt differently
                    // from the branch labels, such as "ShEdCessRate", reaches no branch.
                    if (propertyName.Equals("Product"))
                    {
                        // The replacement goes through the setter, so this method runs again for
                        // the empty product before this pass continues.
                        if (Product == null)
                            Product = new CommonMstData();
                        if (Product != null)
                        {
                            #region Get Balance
                            // Balance is for the header's branch, location and storage bin, and is
                            // zero when any of them is unset.
                            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);
                            #endregion

                            if (LoginUserOptions.CopyProductNameToLineInfoInSales)
                            {
                                LineInfo = product.Name;
                            }

                            #region Get Sales Unit in Preferences
                            // The sales unit from the item preferences wins. The base unit is used
                            // only when no sales unit is set (Id 0 or less).
                            ItemPreferencesData itemprefdata = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            // Fetched even when a sales unit is preferred, because its Weight is
                            // copied at the end of this branch.
                            MstBaseUnitData baseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            if (itemprefdata.SalesUnit.Id > 0)
                            {
                                // Setting Unit fires the Unit branch, which sets CF and looks up
                                // the rate before the lookup below.
                                Unit = itemprefdata.SalesUnit;
                            }
                            else
                            {
                                Unit = baseUnitData.BaseUnit;
                            }
                            #endregion

                            // The rate lookup filters on unit, so it follows the unit assignment
                            // above.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            // By this point the rate lookup has run the Qty/Rate branch, so the
                            // allocation sees the new gross.
                            GetLineWiseOtherCosts();
                            // Totals are rebuilt after this row's allocation has been refreshed.
                            _viewModel.GetTotalValuesOfTotalCostsAndLCostPerUnit();

                            // The header's finished-product quantity is copied only when positive;
                            // otherwise the line keeps its own value.
                            if (_viewModel._headerData.FinishedProductQty > decimal.Zero)
                            {
                                FinishedProductQty = _viewModel._headerData.FinishedProductQty;
                            }

                            #region Get Pending SO Qty
                            // Makes a database round trip on every product assignment, including
                            // the empty one that replaces null.
                            GetPendingSOQtyXElement(Product.Id, PendingType.SALESORDER);
                            #endregion

                            Weight = baseUnitData.Weight;
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = decimal.Zero;
                            Qty = decimal.Zero;
                            Rate = decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        // Replacing null runs this branch once for the empty unit inside the
                        // assignment, and then the outer pass continues with the same empty unit.
                        if (Unit == null)
                            Unit = new CommonMstData();
                        // CF is 1 for the product's base unit, otherwise the factor of the first
                        // matching alternative unit. When no alternative unit matches, CF keeps
                        // its previous value.
                        MstBaseUnitData baseData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        if (baseData.BaseUnit.Id.Equals(Unit.Id))
                        {
                            CF = 1;
                        }
                        else
                        {
                            // Example: base unit piece and alternative unit box with factor 12.
                            // Choosing box sets CF to 12, and Qty 3 then gives QtyInBase 36.
                            List<ItemAlternativeUnitsData> mamdata = new MasterPropertiesHelper().GetMstAlternativeUnitsDataListByGivenId(product.Id);
                            foreach (ItemAlternativeUnitsData iad in mamdata)
                            {
                                if (iad.AlternativeUnit.Id.Equals(Unit.Id))
                                {
                                    // Assigning CF runs the CF branch, which updates QtyInBase
                                    // with the current qty before the rate is looked up.
                                    CF = iad.ConversionFactor;
                                    break;
                                }
                            }
                        }

                        // Rate is always reassigned here, even to zero. That runs the Qty/Rate
                        // branch, which carries the new CF into QtyInBase, Gross and the taxes.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // A CF change alone updates only QtyInBase. Gross and the taxes wait until
                        // Qty or Rate is assigned.
                        QtyInBase = qty * cf;
                    }
                    else if ((propertyName.Equals("Qty")) || (propertyName.Equals("Rate")))
                    {
                        // QtyInBase must be set before GetGross, which may price on the base
                        // quantity. Example: 5 boxes at CF 12 gives 60.
                        QtyInBase = qty * cf;
                        // Setting Gross, Disc and AssVal each re-enters this method. The Gross,
                        // Disc and AssVal branches therefore also run, refreshing the in-currency
                        // amounts, all tax amounts and the footer before this branch continues.
                        Gross = GetGross();
                        // A quantity or rate change always recomputes Disc from DiscRate,
                        // replacing any amount keyed into Disc directly. Math.Round on decimal
                        // rounds halves to even, so 0.125 becomes 0.12.
                        Disc = Math.Round(((gross * discRate / 100)), 2);
                        // Already set by the Disc branch that the line above started; the value is
                        // the same.
                        GrossMinusDisc = gross - disc;
                        gdecResult = GetAssessableValue();
                        // Assigning AssVal again reruns the AssVal branch, so taxes and footer are
                        // worked out a second time from the same inputs.
                        AssVal = Math.Round(gdecResult, 2);
                        // FGCost uses the entered Qty, not QtyInBase, whatever the base-quantity
                        // pricing option says.
                        FGCost = qty * rate;
                        // SetInclFields reads assVal, so it runs only after AssVal has been set
                        // above.
                        SetInclFields();

                        // A quantity or rate change on this line also refreshes the consumption
                        // figures held by the view model.
                        _viewModel.GetConsumedQtyOfRamaterials();
                        // The view-model refreshes run after this row's own figures are final, so
                        // they see its new quantity and gross.
                        _viewModel.GetConsumedElectricityUnits();
                        _viewModel.GetConsumedWeightOfAdhoc();
                        _viewModel.GetConsumedQtyOfFinishedGoodAndScrapRamaterials();
                        // Runs after Gross is final, because the gross basis divides by the sum of
                        // every row's Gross.
                        GetLineWiseOtherCosts();
                        _viewModel.GetTotalValuesOfTotalCostsAndLCostPerUnit();
                    }                    
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // Only Disc and DiscInCC are set here. Assigning Disc runs the Disc
                        // branch, which carries the change to GrossMinusDisc, AssVal and the
                        // taxes. Example: gross 1234.50 at 7.5% is 92.5875, rounded to 92.59.
                        if (DiscRate != decimal.Zero)
                        {
                            Disc = Math.Round((gross * discRate) / 100, 2);
                            // The Disc branch started above has already set DiscInCC to the same
                            // product.
                            DiscInCC = disc * _viewModel._headerData.ExchangeRate;
                        }
                        else
                        {
                            // A zero rate also clears any discount amount entered directly.
                            Disc = decimal.Zero;
                            DiscInCC = decimal.Zero;
                        }

                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // In-currency amounts are the line amount times the header exchange rate
                        // and are not rounded. For example, 50 at a rate of 1.5 is 75.
                        DiscInCC = disc * _viewModel._headerData.ExchangeRate;
                        GrossMinusDisc = gross - disc;
                        // Unrounded. Example: GrossMinusDisc 900 at exchange rate 1.5 gives 1350.
                        GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;                        
                        gdecResult = GetAssessableValue();
                        AssVal = Math.Round(gdecResult, 2);
                        // Runs after AssVal is assigned, so the inclusive discount split uses the
                        // new assessable value.
                        SetInclFields();
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // In inclusive mode the assessable value depends on every tax rate. Even
                        // when the value comes out unchanged, assigning AssVal runs the AssVal
                        // branch, which recomputes all tax amounts with the new rate.
                        gdecResult = GetAssessableValue();
                        AssVal = Math.Round(gdecResult, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        // As for VATRate: CST sits in the inclusive divisor, and the AssVal
                        // assignment reruns the tax amounts.
                        gdecResult = GetAssessableValue();
                        AssVal = Math.Round(gdecResult, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        // Handled like VATRate. ST also enters the cess base, so the AssVal pass
                        // changes EdCess and SHEdCess as well.
                        gdecResult = GetAssessableValue();
                        AssVal = Math.Round(gdecResult, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("BEDRate"))
                    {
                        // Handled like STRate. In non-inclusive mode AssVal does not move, and the
                        // new amounts come only from the AssVal branch rerun.
                        gdecResult = GetAssessableValue();
                        AssVal = Math.Round(gdecResult, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        // The cess rate sits in the inclusive divisor only when ST or BED is
                        // positive. Otherwise just the EdCess amount changes.
                        gdecResult = GetAssessableValue();
                        AssVal = Math.Round(gdecResult, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        // Only a change to SHEdCessRate reaches here; a change to ShEdCessRate
                        // does not.
                        gdecResult = GetAssessableValue();
                        AssVal = Math.Round(gdecResult, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // Taxes are worked on the unrounded result of GetAssessableValue, not on
                        // the rounded AssVal field. Non-inclusive example: gross 1000 less disc
                        // 100 gives 900. BED at 10% is 90, EdCess at 2% of (ST + BED) is 1.80,
                        // SHEdCess at 1% is 0.90 and VAT at 5% is 45, so Net is 1037.70.
                        gdecResult = GetAssessableValue();

                        BED = Math.Round(((gdecResult * bEDRate) / 100), 2);
                        ST = Math.Round(((gdecResult * sTRate) / 100), 2);
                        // EdCess and SHEdCess are percentages of ST plus BED, so ST and BED must
                        // be assigned first. If these two lines moved above them, the cess would
                        // be worked on the previous amounts.
                        EdCess = Math.Round((((sT + bED) * edCessRate) / 100), 2);
                        SHEdCess = Math.Round((((sT + bED) * sHEdCessRate) / 100), 2);

                        // VAT and CST use the same base as BED and ST, not that base plus excise.
                        // Example: 900 at 5% VAT is 45 whether or not BED applies.
                        VAT = Math.Round(((gdecResult * vatRate) / 100), 2);
                        CST = Math.Round(((gdecResult * cstRate) / 100), 2);
                        // Rounds the sum of the unrounded base and the already-rounded taxes, so
                        // Net can differ from AssVal plus taxes by a rounding step.
                        Net = Math.Round(gdecResult + sT + bED + edCess + shEdCess + vat + cst, 2);
                        // Both use the rounded vat and net, and are left unrounded after the
                        // exchange-rate multiply.
                        this.VATInCC = vat * _viewModel._headerData.ExchangeRate;
                        this.NetInCC = net * _viewModel._headerData.ExchangeRate;
                        // Runs once per AssVal assignment, so a Qty change refreshes the footer
                        // several times.
                        _viewModel.UpdateFooterData();
                    }
                    else if ((propertyName.Equals("ST")) || (propertyName.Equals("EdCess")) || (propertyName.Equals("SHEdCess")))
                    {
                        // ST, EdCess and SHEdCess each re-enter here while the AssVal branch runs.
                        // Between those steps the sum mixes the new ST with the old cess amounts,
                        // and it is final only once SHEdCess has been set.
                        TotalST = sT + edCess + shEdCess;
                    }
                    else if (propertyName.Equals("DamagedQty"))
                    {
                        // A damaged quantity also refreshes consumed electricity units; the
                        // ScrapQty branch below does not.
                        _viewModel.FillScrapQty();
                        // Scrap quantities are refilled first, so the consumption figures that
                        // follow see them.
                        _viewModel.GetConsumedQtyOfRamaterials();
                        _viewModel.GetConsumedElectricityUnits();
                        _viewModel.GetConsumedQtyOfFinishedGoodAndScrapRamaterials();
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("ScrapQty"))
                    {
                        // Same as the DamagedQty branch, except that electricity units are not
                        // recomputed.
                        _viewModel.FillScrapQty();
                        _viewModel.GetConsumedQtyOfRamaterials();
                        _viewModel.GetConsumedQtyOfFinishedGoodAndScrapRamaterials();
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("ConsumedElUnits"))
                    {
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("Gross"))
                    {
                        // Gross changes refresh only the footer. Discount and taxes follow only
                        // when Qty or Rate is assigned.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("Grade"))
                    {
                        if (Grade == null)
                        {
                            // The replacement goes through the setter, so this method runs once
                            // more and stops at the null check.
                            Grade = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Machine"))
                    {
                        if (Machine == null)
                        {
                            Machine = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        if (ProductsGroupMstType == null)
                        {
                            ProductsGroupMstType = new MstType();
                        }
                    }
                    else if (propertyName.Equals("Scrap"))
                    {
                        if (Scrap == null)
                            Scrap = new CommonMstData();
                    }
                    else if (propertyName.Equals("Component"))
                    {
                        if (Component == null)
                            Component = new CommonMstData();
                        if (Component != null)
                        {
                            // Components are balanced against the header's adhoc bin, not the
                            // storage bin used for products.
                            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.AdhocBin.Id, Component);
                        }
                    }
                    else if (propertyName.Equals("ConsumedQty"))
                    {
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("NewQty"))
                    {
                        // NewQty and Lost feed only the footer; neither touches Qty or the taxes.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("Lost"))
                    {
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The rates come from the product's own tax list. Failing that, and only when group-wise
        /// taxes are enabled, they come from the list of Product.ParentId. With no tax class on the
        /// header, or no list found, all six rates become zero. Each rate assignment fires its
        /// branch above, so AssVal and every tax amount are recomputed once per rate.
        /// </summary>
        public void SetTaxRates()
        {
            // The header date limits which tax entries count as already effective.
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;

            if (taxClass.Id > 0)
            {
                // The lookup keys on the current Product, so the product must be chosen first.
                List<ItemTaxesData> taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.Id);
                if (taxesDataSource != null && taxesDataSource.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, taxesDataSource);
                }
                else
                {
                    if(LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        // Falls back to the product's ParentId list, read from the product record
                        // as stored.
                        taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.ParentId);
                        if(taxesDataSource != null && taxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, taxesDataSource);
                        }
                        else
                        {
                            // Only the rates are cleared here; the tax account id fields keep
                            // whatever an earlier call set.
                            VATRate = decimal.Zero;
                            CSTRate = decimal.Zero;
                            STRate = decimal.Zero;
                            BEDRate = decimal.Zero;
                            EdCessRate = decimal.Zero;
                            SHEdCessRate = decimal.Zero;
                        }
                    }
                    else
                    {
                        VATRate = decimal.Zero;
                        CSTRate = decimal.Zero;
                        STRate = decimal.Zero;
                        BEDRate = decimal.Zero;
                        EdCessRate = decimal.Zero;
                        SHEdCessRate = decimal.Zero;
                    }
                }
            }
            else
            {
                // Rates are assigned in the order VAT, CST, ST, BED, EdCess, SHEdCess. Each fires
                // a recalculation, so the passes in between see a mix of old and new rates.
                VATRate = decimal.Zero;
                CSTRate = decimal.Zero;
                STRate = decimal.Zero;
                BEDRate = decimal.Zero;
                EdCessRate = decimal.Zero;
                SHEdCessRate = decimal.Zero;
            }
        }
        /// <summary>
        /// Picks the applicable tax entry for the header's tax class and date, copies its six rates
        /// from the session cache, and sets the tax account ids from either the purchase-side
        /// accounts or the contra account.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Ordering before filtering makes taxList[0] the latest entry for the header's tax
            // class that is already effective on the header date. Example: entries effective from
            // day 10 and day 20, with a header on day 15, pick the day 10 entry.
            IEnumerable<ItemTaxesData> taxListEnum = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            // An entry dated exactly on the header date counts as effective.
            List<ItemTaxesData> taxList = taxListEnum.ToList();


            // Rates are read from the session's cached tax-rate list. When that cache is empty,
            // all rates are zeroed.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // Cached rows are matched on BaseData.Id against the tax-rate id of the chosen
                // entry.
                List<TalleTor.DataModel.TaxRatesData> taxRatesData = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (taxRatesData != null && taxRatesData.Count > 0)
                {
                    // Only the first cached row for this tax-rate id is used.
                    TalleTor.DataModel.TaxRatesData trd = taxRatesData[0];
                    // Each assignment fires its branch, so AssVal and every tax amount are
                    // recomputed six times here.
                    VATRate = trd.VATRate;
                    CSTRate = trd.CSTRate;
                    STRate = trd.STRate;
                    BEDRate = trd.BEDRate;
                    EdCessRate = trd.EdCessRate;
                    SHEdCessRate = trd.SHEdCessRate;
                    // When the tax rate does not post to the purchase account, each tax goes to
                    // its own purchase-side account. Otherwise each tax with a positive rate posts
                    // to the line's contra account as it stands at call time, and taxes at zero
                    // keep their previous account id.
                    if (trd.DoesNotPostToPurchaseAccount)
                    {
                        BEDAccountId = trd.BEDAccountIdForPurchase;
                        STAccountId = trd.ServiceTaxAccountIdForPurchase;
                        EdCessAccountId = trd.EdCessAccountIdForPurchase;
                        SHEdCessAccountId = trd.SHEdCessAccountIdForPurchase;
                        VATAccountId = trd.VATAccountIdForPurchase;
                        CSTAccountId = trd.CSTAccountIdForPurchase;
                    }
                    else
                    {
                        // Reads the contraAccount field directly, so it uses whatever account
                        // SetPurchaseAccountWhenProductChanged or a caller last set.
                        if (BEDRate > decimal.Zero) BEDAccountId = contraAccount.Id;
                        if (STRate > decimal.Zero) STAccountId = contraAccount.Id;
                        if (EdCessRate > decimal.Zero) EdCessAccountId = contraAccount.Id;
                        if (SHEdCessRate > decimal.Zero) SHEdCessAccountId = contraAccount.Id;
                        if (VATRate > decimal.Zero) VATAccountId = contraAccount.Id;
                        if (CSTRate > decimal.Zero) CSTAccountId = contraAccount.Id;
                    }                   
                }
                else
                {
                    VATRate = decimal.Zero;
                    CSTRate = decimal.Zero;
                    STRate = decimal.Zero;
                    BEDRate = decimal.Zero;
                    EdCessRate = decimal.Zero;
                    SHEdCessRate = decimal.Zero;
                }
            }
            else
            {
                VATRate = decimal.Zero;
                CSTRate = decimal.Zero;
                STRate = decimal.Zero;
                BEDRate = decimal.Zero;
                EdCessRate = decimal.Zero;
                SHEdCessRate = decimal.Zero;
            }

        }
        /// <summary>
        /// Works out the tax-free gross, rate and discount that inclusive pricing shows, from the
        /// current gross, disc, qty, assVal and rates.
        /// </summary>
        public void SetInclFields()
        {
            if (_viewModel._headerData.Inclusive)
            {
                // In inclusive mode with a zero or negative qty the Incl fields keep their
                // previous values.
                if (qty > decimal.Zero)
                {
                    // Only one duty rate enters the divisor: ST when positive, otherwise BED, each
                    // with the cess rates on top. InclGross is worked from gross before discount.
                    // Example: gross 1180 with VAT 18% and no ST or BED gives 1000.
                    if (sTRate > decimal.Zero)
                        InclGross = (gross * 100) / (100 + sTRate + sTRate * (edCessRate + sHEdCessRate) / 100 + vatRate + cstRate);
                    else if (bEDRate > decimal.Zero)
                        InclGross = (gross * 100) / (100 + bEDRate + bEDRate * (edCessRate + sHEdCessRate) / 100 + vatRate + cstRate);
                    else
                        InclGross = (gross * 100) / (100 + 0 + 0 * (edCessRate + sHEdCessRate) / 100 + vatRate + cstRate);

                    if (qty > decimal.Zero)
                    {
                        // Example: InclGross 1000 over qty 4 gives InclRate 250.
                        InclRate = inclGross / qty;
                    }
                    else
                    {
                        InclRate = rate;
                    }
                    // This reads the assVal field as it stands when this method runs.
                    InclTotalDisc = inclGross - assVal;

                    if (gross > decimal.Zero)
                    {
                        // The discount is scaled by the same tax-free ratio as gross. Example:
                        // gross 1180, disc 118 and InclGross 1000 give InclDisc 100.
                        InclDisc = (inclGross * disc) / gross;
                    }
                    else
                    {
                        // With zero or negative gross, no ratio can be formed and the plain
                        // discount is copied.
                        InclDisc = disc;
                    }
                }
            }
            else
            {
                // Outside inclusive mode the Incl fields copy the plain ones, and InclTotalDisc is
                // left as it was.
                InclGross = gross;
                InclRate = rate;
                InclDisc = disc;
            }
        }
        /// <summary>
        /// Despite its name, this sets only Rate; MRP and DiscRate are left alone. The rate is the
        /// newest entry for the header's price list and the line's current unit that is effective
        /// on the header date. With no price list, no rates or no match, Rate becomes zero.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            // A price-list id of zero or less skips the lookup and sets Rate to zero.
            long headerPriceListId = _viewModel._headerData.PriceList.Id;
            if (headerPriceListId > 0)
            {
                List<ItemRatesData> rolsList = new List<ItemRatesData>();
                // Every rate the product has is loaded, and the filtering below runs in memory.
                rolsList = _mph.GetMstRatesDataByGivenId(Product.Id);
                if (rolsList.Count > 0)
                {
                    // The filter uses the unit field, so Unit must be assigned before this runs.
                    IEnumerable<ItemRatesData> rListEnum = rolsList.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                    List<ItemRatesData> rList = rListEnum.ToList();

                    #region Set Rate
                    if (rList.Count > 0)
                    {
                        // Assigning Rate runs the Qty/Rate branch even when the value equals the
                        // old rate.
                        Rate = rList[0].Rate;
                    }
                    else
                    {
                        Rate = decimal.Zero;
                    }
                    #endregion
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
        private decimal GetGross()
        {
            // With the base-quantity option on, gross prices QtyInBase. Example: 5 boxes at CF 12
            // and rate 2 give 120, against 10 otherwise.
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                // Uses the field qtyInBase, so the caller must set QtyInBase first.
                return qtyInBase * rate;
            }
            else
                return qty * rate;
        }
        private decimal GetAssessableValue()
        {
            // Outside inclusive mode the assessable value is simply gross less discount. Nothing
            // is rounded here; callers round.
            if (_viewModel._headerData.Inclusive)
            {
                // Inclusive pricing backs the taxes out of gross less discount. Example: 1180 with
                // only VAT at 18% gives 1000. Another: 1103 with BED 10% and cess of 2% and 1% on
                // it gives a divisor of 100 + 10 + 0.3 = 110.3, so the result is 1000.
                if (bEDRate > decimal.Zero || sTRate > decimal.Zero)
                    return ((gross - disc) * 100) / (100 + sTRate + bEDRate + ((sTRate + bEDRate) * (edCessRate + sHEdCessRate) / 100) + vatRate + cstRate);
                else
                    return ((gross - disc) * 100) / (100 + vatRate + cstRate);

            }
            else
                return gross - disc;
        }
        /// <summary>
        /// Spreads the summary charges and deductions over lines that have a product. ByQty equal
        /// to 1 spreads by quantity; any other value spreads by gross. Example by quantity: charges
        /// 300, and this line holds 10 of a total 30, so it gets 100. The shares are not rounded.
        /// </summary>
        public void GetLineWiseOtherCosts()
        {
            // Both sums cover the whole body list, this row included, and are taken at call time.
            decimal sumOfQty = GetTotalQtyOfDataSource();
            decimal sumOfGross = GetTotalGrossOfDataSource();

            // A zero or negative total quantity clears the allocation under both bases, which also
            // keeps the divisions below from seeing zero.
            if (sumOfQty > decimal.Zero)
            {
                // A line without a product keeps its previous allocation when other lines carry
                // quantity.
                if (this.Product.Id > 0)
                {
                    // Only an exact value of 1 selects the quantity basis.
                    if (_viewModel._chargesDeductionHeaderData.ByQty.Equals(1))
                    {
                        AllocatedCharges = (_viewModel._summaryData.Charges * qty) / sumOfQty;
                        AllocatedDeduction = (_viewModel._summaryData.Deductions * qty) / sumOfQty;
                    }
                    else
                    {
                        // On the gross basis, a zero total gross allocates nothing instead of
                        // dividing by zero.
                        if (sumOfGross > decimal.Zero)
                        {
                            // Example: charges 300, with this row's gross 500 of a total 1500,
                            // gives 100.
                            AllocatedCharges = (_viewModel._summaryData.Charges * gross) / sumOfGross;
                            AllocatedDeduction = (_viewModel._summaryData.Deductions * gross) / sumOfGross;
                        }
                        else
                        {
                            AllocatedCharges = decimal.Zero;
                            AllocatedDeduction = decimal.Zero;
                        }
                    }
                }
            }
            else
            {
                AllocatedCharges = decimal.Zero;
                AllocatedDeduction = decimal.Zero;
            }
            // Footer totals are refreshed on every call, including the cleared case.
            _viewModel.UpdateFooterData();
        }
        /// <summary>
        /// Negative quantities on rows with a product also count, so they lower the divisor.
        /// </summary>
        private decimal GetTotalQtyOfDataSource()
        {
            // Only rows whose product Id is above zero count toward the divisor.
            return _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Qty);
        }
        private decimal GetTotalGrossOfDataSource()
        {
            // Uses each row's Gross as last assigned, so rows still in the middle of a cascade
            // count with their old gross.
            return _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Gross);
        }
        /// <summary>
        /// Returns the first balance row matching branch, location and bin. Any id that is not
        /// positive, an empty list or no match gives zero.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                List<ItemBalanceData> itbList = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (itbList != null && itbList.Count > 0)
                {
                    // If several rows match, the first one in list order wins.
                    List<ItemBalanceData> ItbListForAll = itbList.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (ItbListForAll != null && ItbListForAll.Count > 0)
                    {
                        return ItbListForAll[0].Balance;
                    }
                }
                else return decimal.Zero;
            }
            return decimal.Zero;
        }
        /// <summary>
        /// Asks the database for the pending sales-order quantity of one item. The request is a
        /// SalesOrderData element holding one PendingSalesOrderQtyData with PendingItemId and the
        /// numeric PendingTypeId. The transaction type sent is always SALESORDER, whatever
        /// pendingTypeId holds.
        /// </summary>
        public void GetPendingSOQtyXElement(long pendingItemId, PendingType pendingTypeId)
        {
            XElement root = new XElement("SalesOrderData",
                                      new XElement("PendingSalesOrderQtyData",
                                          new XAttribute("PendingItemId", pendingItemId),
                                          new XAttribute("PendingTypeId", System.Convert.ToInt32(pendingTypeId))
                                              ));

            // The result comes back as XML text; an empty or null reply zeroes the pending
            // quantity.
            string _result = dch.GetResultFromDataBase(SPName._GETSINGLERECORDPENDINGQTIES.ToString(), root, TransType.SALESORDER.ToString());

            if (!string.IsNullOrEmpty(_result))
            {
                // Parse throws on text that is not well-formed XML.
                XElement xml = XElement.Parse(_result);
                // Each child overwrites the value, so the last child's PendingQty wins. A result
                // with no children leaves the previous value in place. A child without PendingQty
                // throws, and Convert.ToDecimal parses with the current culture.
                foreach (XElement xep in xml.Elements())
                {
                    PendingSalesOrderQty = Convert.ToDecimal(xep.Attribute("PendingQty").Value);
                }
            }
            else
            {
                PendingSalesOrderQty = decimal.Zero;
            }
        }
        /// <summary>
        /// Prefers the contra account in the view model's list that matches the product's purchase
        /// account. Failing that, it uses the header contra account reloaded by id, and failing
        /// that, an empty account.
        /// </summary>
        public void SetPurchaseAccountWhenProductChanged(ItemPreferencesData preferencesData)
        {
            // Matches contra accounts by Id against the purchase account's BaseData.Id.
            List<CommonMstData> lstMdInProductPrefs = _viewModel.ContraAccountList
                                                    .Where(x => x.Id.Equals(preferencesData.PurchaseAccount.BaseData.Id)).ToList();
            if (lstMdInProductPrefs != null && lstMdInProductPrefs.Count > 0)
            {
                foreach (CommonMstData cmd in lstMdInProductPrefs)
                {
                    if (cmd.Id > 0)
                    {
                        // Every iteration assigns the first match, so the Id of the last element
                        // decides between this and the header fallback.
                        ContraAccount = lstMdInProductPrefs[0];
                    }
                    else
                    {
                        if (_viewModel._headerData.ContraAccount.Id > 0)
                        {
                            // Builds the account through ListHelper, passing the header account's
                            // id as a string.
                            ContraAccount = new ListHelper().GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                        }
                        else
                        {
                            // Assigning null first raises a ContraAccount notification with a null
                            // value, before the empty record replaces it. No branch handles
                            // ContraAccount, so nothing else runs.
                            ContraAccount = null;
                            ContraAccount = new CommonMstData();
                        }
                    }
                }
            }
            else
            {
                // With no preferred match, the header contra account is used only when its Id is
                // positive.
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
