/*
 * Holds one editable row of an auto-service import voucher. The row has a product line (quantity,
 * rate, discount, taxes, net) and a parallel LC line driven by LabourChargesRate and LCSTRate.
 * Every notifying setter calls FirePropertyChanged, which raises PropertyChanged and then
 * recalculates dependent values by property name, so one edit ripples through Gross, Disc, AssVal,
 * the taxes, Net, TotalST and TotalNet. Setting Product loads rates, tax rates, unit, stock
 * balance, attributes and executive through MasterPropertiesHelper. Those lookups read the parent
 * view model's header data, such as Inclusive, Date, PriceList and TaxClass. Totals are pushed
 * back with UpdateSummaryDataForJI.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using TalleTor.Constants;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class ImportAutoServiceBodyData : INotifyPropertyChanged
    {

        #region Variables

        /// <summary>
        /// Created per row in the constructor. The product master lookups in this class go through
        /// it, keyed by the product id: base unit, photo, rates, taxes, balances, attributes and
        /// preferences.
        /// </summary>
        MasterPropertiesHelper _mph;
        /// <summary>
        /// Ledger ids for the four tax amounts, written only by SetTaxRates when a tax rate row is
        /// found. They come either from the tax rate's own sales accounts or, otherwise, from the
        /// row's ContraAccount id. They stay 0 until then.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;


        //Common props
        bool select = false;
        int sequence = 0;
        string code = string.Empty, voucherNo = string.Empty, date = string.Empty, narration = string.Empty;
        /// <summary>
        /// Backing fields of the product amount chain. Several calculations read these fields
        /// rather than the properties. Each setter writes its field before FirePropertyChanged
        /// runs, so a read in the middle of a cascade sees the latest assignment.
        /// </summary>
        decimal issuedQty = 0, alreadyRetutnedQty = 0, returnedQty = 0, balQty = 0, claimQty = 0, pendingQty = 0, qty = 0, rate = 0, inclRate = 0,
            gross = 0, inclGross = 0, discRate = 0, disc = 0, inclDisc = 0, grossMinusDisc = 0, assVal = 0,
            vatRate = 0, vat = 0, net = 0;

        int pendingType = 0;
        string lineInfo = string.Empty, customer = string.Empty, customerGroup = string.Empty;
        long pendingId = 0, jobcardTransId = 0;
        string jobcardNo = string.Empty, vehicle = string.Empty;
        int send = 0, received = 0;

        //Product
        PrivoLia.CommonMstData product = new PrivoLia.CommonMstData();
        string description = string.Empty;
        string productGroup = string.Empty, productBrand = string.Empty, productCategory = string.Empty, productSubCategory = string.Empty, productType = string.Empty, productSubType = string.Empty, productStyle = string.Empty, productVariant = string.Empty, imagePath = string.Empty;

        //Executive
        PrivoLia.CommonMstData executive = new PrivoLia.CommonMstData();


        //Claim
        PrivoLia.CommonMstData claim = new PrivoLia.CommonMstData();
        
        //IssueType
        PrivoLia.CommonMstData issueType = new PrivoLia.CommonMstData();
        
        //ContraAccount
        PrivoLia.CommonMstData contraAccount = new PrivoLia.CommonMstData();

        string barcode = string.Empty;
        decimal balance = 0;
        /// <summary>
        /// Rates are percentages, so 10 means 10%. EdCess and SHEdCess are computed on the ST
        /// amount, while ST and VAT are computed on the assessable value.
        /// </summary>
        decimal stRate = 0, st = 0, edCessRate = 0, edCess = 0, shEdCessRate = 0, shEdCess = 0;

        int pendingTypeId = 0, jiRno = 0;
        long jitransId = 0;

        decimal totalST = 0;

        /// <summary>
        /// Fields of the LC chain. UpdateLCGross computes LCGross and LCAssVal only when
        /// LoginUserOptions.EnableProductWiseLCFunctionalityInJI is on and the issue type is not
        /// Warranty. In every other case it sets both to 0.
        /// </summary>
        decimal labourChargesRate = 0, lcGross = 0, totalNet = 0, editedQty = 0, lcSTRate = 0, lcST = 0;
        decimal lcAssVal = 0, lcNet = 0, inclLCGross = 0, inclLCRate = 0, lcDiscRate = 0, lcDisc = 0, inclLCDisc = 0;

        //Unit
        PrivoLia.CommonMstData unit = new PrivoLia.CommonMstData();

        //Party
        PrivoLia.PartyMstData party = new PrivoLia.PartyMstData();
        #endregion

        #region Constructor

        /// <summary>
        /// Parent view model. Its _headerData supplies Inclusive, Date, PriceList, TaxClass,
        /// Branch, Location, StorageBin, ContraAccount and the executives. UpdateSummaryDataForJI
        /// is called on it after recalculations.
        /// </summary>
        ImportAutoServiceViewModel _viewModel;

        /// <summary>
        /// The view model must be non-null, because most calculation methods dereference
        /// _viewModel._headerData without a check.
        /// </summary>
        public ImportAutoServiceBodyData(ImportAutoServiceViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }
        #endregion

        #region Properties


        /// <summary>
        /// If null is assigned, FirePropertyChanged replaces it with a new empty PartyMstData, so
        /// readers always get an object back.
        /// </summary>
        public PrivoLia.PartyMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }

        /// <summary>
        /// Set from the product's base unit when Product changes. The price lookup in
        /// SetRateMRPAndDiscRateByChangeOfProductOrUnit filters by Unit.Id, so the unit has to be
        /// in place before rates are fetched. Setting Unit starts no recalculation.
        /// </summary>
        public PrivoLia.CommonMstData Unit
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

        public decimal InclLCDisc
        {
            get
            {
                return inclLCDisc;
            }
            set
            {
                inclLCDisc = value;
                FirePropertyChanged("InclLCDisc");
            }
        }
        /// <summary>
        /// Setting LCDisc reruns UpdateLCGross. UpdateLCGross writes lcDisc directly and raises the
        /// event by hand, so this setter is not re-entered from there and no loop forms.
        /// </summary>
        public decimal LCDisc
        {
            get
            {
                return lcDisc;
            }
            set
            {
                lcDisc = value;
                FirePropertyChanged("LCDisc");
            }
        }
        /// <summary>
        /// A positive rate becomes LCDisc = round(lcGross × rate / 100, 2); for example, lcGross
        /// 600 at 10 gives LCDisc 60. A zero or negative rate sets LCDisc to 0. Either way, the
        /// LCDisc setter then reruns UpdateLCGross.
        /// </summary>
        public decimal LCDiscRate
        {
            get
            {
                return lcDiscRate;
            }
            set
            {
                lcDiscRate = value;
                FirePropertyChanged("LCDiscRate");
            }
        }
        public decimal InclLCRate
        {
            get
            {
                return inclLCRate;
            }
            set
            {
                inclLCRate = value;
                FirePropertyChanged("InclLCRate");
            }
        }
        /// <summary>
        /// In inclusive mode this is lcGross with LCSTRate taken out; for example, 1120 at 12 gives
        /// 1000. In exclusive mode it equals lcGross. Under Warranty it is set to 0.
        /// </summary>
        public decimal InclLCGross
        {
            get
            {
                return inclLCGross;
            }
            set
            {
                inclLCGross = value;
                FirePropertyChanged("InclLCGross");
            }

        }
        /// <summary>
        /// Setting LCAssVal runs UpdateLCNet, which recomputes LCST, LCNet, TotalST and TotalNet
        /// and then refreshes the view model summary.
        /// </summary>
        public decimal LCAssVal
        {
            get
            {
                return lcAssVal;
            }
            set
            {
                lcAssVal = value;
                FirePropertyChanged("LCAssVal");
            }
        }
        /// <summary>
        /// Holds the LC assessable value plus LCST. UpdateLCNet and UpdateAssValChange add it to
        /// Net to form TotalNet.
        /// </summary>
        public decimal LCNet
        {
            get
            {
                return lcNet;
            }
            set
            {
                lcNet = value;
                FirePropertyChanged("LCNet");
            }
        }
        /// <summary>
        /// Setting LCSTRate recomputes LCAssVal through GetLCAssVal, and that in turn runs
        /// UpdateLCNet. SetTaxRates fills LCSTRate only when the product-wise LC option is on;
        /// otherwise it sets it to 0.
        /// </summary>
        public decimal LCSTRate
        {
            get
            {
                return lcSTRate;
            }
            set
            {
                lcSTRate = value;
                FirePropertyChanged("LCSTRate");
            }
        }
        public decimal LCST
        {
            get
            {
                return lcST;
            }
            set
            {
                lcST = value;
                FirePropertyChanged("LCST");
            }
        }


        public decimal EditedQty
        {
            get
            {
                return editedQty;
            }
            set
            {
                editedQty = value;
                FirePropertyChanged("EditedQty");
            }
        }
        /// <summary>
        /// Always rewritten as Net + LCNet, by both UpdateAssValChange and UpdateLCNet.
        /// </summary>
        public decimal TotalNet
        {
            get
            {
                return totalNet;
            }
            set
            {
                totalNet = value;
                FirePropertyChanged("TotalNet");
            }
        }
        /// <summary>
        /// Per-unit LC rate, taken from the matched price row's NLC when the product-wise LC option
        /// is on. Setting it reruns UpdateLCGross, giving LCGross = Qty × LabourChargesRate.
        /// </summary>
        public decimal LabourChargesRate
        {
            get
            {
                return labourChargesRate;
            }
            set
            {
                labourChargesRate = value;
                FirePropertyChanged("LabourChargesRate");
            }
        }
        /// <summary>
        /// Setting LCGross triggers nothing by itself. UpdateLCGross follows it with LCDisc,
        /// LCAssVal and SetLCInclFields.
        /// </summary>
        public decimal LCGross
        {
            get
            {
                return lcGross;
            }
            set
            {
                lcGross = value;
                FirePropertyChanged("LCGross");
            }
        }
        /// <summary>
        /// Unlike most properties here, setting Narration raises no change notification.
        /// </summary>
        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
            }
        }


        /// <summary>
        /// Which parts TotalST holds depends on the last writer. UpdateAssValChange sums ST,
        /// EdCess, SHEdCess and LCST. UpdateLCNet with the LC option on keeps only LCST, and with
        /// it off sums ST and the cesses.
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
        /// Setting BalQty raises no change notification.
        /// </summary>
        public decimal BalQty
        {
            get
            {
                return balQty;
            }
            set
            {
                balQty = value;
            }
        }


        #region CommonProperties

        public long JitransId
        {
            get
            {
                return jitransId;
            }
            set
            {
                jitransId = value;
                FirePropertyChanged("JitransId");
            }
        }
        public int JiRno
        {
            get
            {
                return jiRno;
            }
            set
            {
                jiRno = value;
                FirePropertyChanged("JiRno");
            }
        }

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



        /// <summary>
        /// EdCessRate is part of the inclusive divisor in GetAssessableValue, so setting it
        /// recomputes AssVal.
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
        /// Like EdCessRate, SHEdCessRate enters the inclusive divisor, so setting it recomputes
        /// AssVal and everything that follows from it.
        /// </summary>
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
        /// <summary>
        /// Setting STRate recomputes AssVal, which cascades into ST, the cesses, VAT and Net.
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
        /// Rounded to 2 places from the assessable value. EdCess and SHEdCess are percentages of
        /// this amount.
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
        /// Auto-property with no change notification.
        /// </summary>
        public int RNo
        {
            get;
            set;
        }

        /// <summary>
        /// Copied from Product.Code whenever Product changes.
        /// </summary>
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
                FirePropertyChanged("Code");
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
        /// <summary>
        /// Stock of the product at the header's branch, location and storage bin. It is 0 when any
        /// of those ids is not positive or when no matching balance row exists.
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
        /// Chosen on product change. With CategoryWiseServiceExecutiveRevenueManagement on, it is
        /// the header service executive whose ParentId matches the product category; otherwise it
        /// is the header's Executive.
        /// </summary>
        public PrivoLia.CommonMstData Executive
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
        /// An issue type named "Warranty" makes most amount methods here zero the row instead of
        /// computing it. Setting IssueType recomputes both chains through AssignNetValue and
        /// UpdateLCGross, and a null is first replaced by an empty object.
        /// </summary>
        public PrivoLia.CommonMstData IssueType
        {
            get
            {
                return issueType;
            }
            set
            {
                issueType = value;
                FirePropertyChanged("IssueType");
            }
        }

        /// <summary>
        /// If null is assigned, FirePropertyChanged replaces it with a new empty CommonMstData.
        /// </summary>
        public PrivoLia.CommonMstData Claim
        {
            get
            {
                return claim;
            }
            set
            {
                claim = value;
                FirePropertyChanged("Claim");
            }
        }

        /// <summary>
        /// Main entry point of the row. Setting Product makes FirePropertyChanged reload code,
        /// description, unit, image, balance, rates, tax rates, executive, issue type and
        /// attributes for the new id.
        /// </summary>
        public PrivoLia.CommonMstData Product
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

        public string ProductGroup
        {
            get
            {
                return productGroup;
            }
            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }
        public string ProductBrand
        {
            get
            {
                return productBrand;
            }
            set
            {
                productBrand = value;
                FirePropertyChanged("ProductBrand");
            }
        }
        public string ProductCategory
        {
            get
            {
                return productCategory;
            }
            set
            {
                productCategory = value;
                FirePropertyChanged("ProductCategory");
            }
        }
        public string ProductSubCategroy
        {
            get
            {
                return productSubCategory;
            }
            set
            {
                productSubCategory = value;
                FirePropertyChanged("ProductSubCategroy");
            }
        }



        public string ProductType
        {
            get
            {
                return productType;
            }
            set
            {
                productType = value;
                FirePropertyChanged("ProductType");
            }
        }
        public string ProductSubType
        {
            get
            {
                return productSubType;
            }
            set
            {
                productSubType = value;
                FirePropertyChanged("ProductSubType");
            }
        }
        public string ProductStyle
        {
            get
            {
                return productStyle;
            }
            set
            {
                productStyle = value;
                FirePropertyChanged("ProductStyle");
            }
        }
        public string ProductVariant
        {
            get
            {
                return productVariant;
            }
            set
            {
                productVariant = value;
                FirePropertyChanged("ProductVariant");
            }
        }
        /// <summary>
        /// Filled from _mph's photo lookup for the product id when Product changes.
        /// </summary>
        public string ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }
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

        public decimal AlreadyReturnedQty
        {
            get
            {
                return alreadyRetutnedQty;
            }
            set
            {
                alreadyRetutnedQty = value;
                FirePropertyChanged("AlreadyReturnedQty");
            }
        }

        public decimal ClaimQty
        {
            get
            {
                return claimQty;
            }
            set
            {
                claimQty = value;
                FirePropertyChanged("ClaimQty");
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


        /// <summary>
        /// Setting Qty recomputes the product amounts through UpdateQtyRateChange. Unlike Rate, it
        /// also recomputes the LC amounts through UpdateLCGross, because LCGross is Qty ×
        /// LabourChargesRate.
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
        /// Price per unit from the matched price row. Setting it recomputes Gross = Qty × Rate and
        /// everything derived from Gross.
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
        /// In inclusive mode this is InclGross / Qty, a per-unit rate with taxes taken out. In
        /// exclusive mode it equals Rate.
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
        /// Setting Gross triggers nothing by itself. UpdateQtyRateChange sets Disc right after it,
        /// and the Disc setter carries the recalculation on.
        /// </summary>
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
        /// A non-zero DiscRate gives Disc = round(gross × rate / 100, 2); for example, 500 at 10
        /// gives 50. A zero rate sets Disc to 0.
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
        /// Setting Disc recomputes GrossMinusDisc, the inclusive fields and AssVal. Under Warranty
        /// it zeroes Gross, GrossMinusDisc, AssVal and Net instead and refreshes the summary.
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
        /// Tax base of the row. Setting AssVal runs UpdateAssValChange, which derives ST, the
        /// cesses, VAT, Net, TotalST and TotalNet.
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
        /// Not rounded, unlike Disc and AssVal.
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
        /// VATRate enters the inclusive divisor, so setting it recomputes AssVal and the tax
        /// amounts.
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
        /// Computed on the assessable value, like ST, and not on ST.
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
        /// <summary>
        /// Assessable value plus ST, both cesses and VAT, rounded to 2 places.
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
        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }
        public string JobcardNo
        {
            get
            {
                return jobcardNo;
            }
            set
            {
                jobcardNo = value;
                FirePropertyChanged("JobcardNo");
            }
        }

        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }
        public int Send
        {
            get
            {
                return send;
            }
            set
            {
                send = value;
                FirePropertyChanged("Send");
            }
        }
        public int Received
        {
            get
            {
                return received;
            }
            set
            {
                received = value;
                FirePropertyChanged("Received");
            }
        }


        /// <summary>
        /// Sales account of the row. The Product handler chooses it before SetTaxRates runs, and
        /// SetTaxRates copies its id into the tax account ids when the tax rate posts to the sales
        /// account.
        /// </summary>
        public PrivoLia.CommonMstData ContraAccount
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

        /// <summary>
        /// Setting JobcardTransId raises no change notification.
        /// </summary>
        public long JobcardTransId
        {
            get
            {
                return jobcardTransId;
            }
            set
            {
                jobcardTransId = value;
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
        /// PendingType and PendingId raise no change notification when set.
        /// </summary>
        public int PendingType
        {
            get
            {
                return pendingType;
            }
            set
            {
                pendingType = value;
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
            }
        }
        #region HeaderProperties

        public bool Select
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
        public int Sequence
        {
            get
            {
                return sequence;
            }
            set
            {
                sequence = value;
                FirePropertyChanged("Sequence");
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
        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        public string Customer
        {
            get
            {
                return customer;
            }
            set
            {
                customer = value;
                FirePropertyChanged("Customer");
            }     
        }
        public string CustomerGroup
        {
            get
            {
                return customerGroup;
            }
            set
            {
                customerGroup = value;
                FirePropertyChanged("CustomerGroup");
            }
        }
        string refBillNo = string.Empty, refBillDate = string.Empty;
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
        public string RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        #endregion

        #endregion

        #endregion

#pragma warning disable 67
        /// <summary>
        /// Starts with an empty handler, so raising the event needs no subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
#pragma warning restore 67

        public bool isChecked = false;



        /// <summary>
        /// Raises PropertyChanged and then acts as the row's recalculation engine. The branch for
        /// the named property updates dependent properties through their setters, and each setter
        /// calls back in here, so one edit ripples through the chain. Listeners hear of a change
        /// before its dependents are recalculated. Setters never compare old and new values, so
        /// every assignment reruns its branch. Names with no branch only notify.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and recalculates nothing.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    decimal tempVar;
                    tempVar = 0;

                    // Order matters here. The sales account is chosen first, so SetTaxRates can
                    // fall back to its id, and then UpdateValuesByProductChange reloads the row.
                    if (propertyName.Equals("Product"))
                    {
                        if (Product == null)
                        {
                            Product = new PrivoLia.CommonMstData();
                        }
                        if (Product != null)
                        {
                            if (LoginUserOptions.EnableProductWiseSalesAccounts)
                            {
                                SetSalesAccountWhenProductChanged();
                            }

                            UpdateValuesByProductChange();
                            GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id,
                                                                   _viewModel._headerData.StorageBin.Id, Product);



                        }

                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Example in exclusive mode: Qty 2, Rate 500, DiscRate 10, VATRate 5 and
                        // no ST give Gross 1000, Disc 100, AssVal 900, VAT 45 and Net 945.
                        UpdateQtyRateChange();

                        if (propertyName.Equals("Qty"))
                            UpdateLCGross();

                    }
                    else if (propertyName.Equals("DiscRate"))
                    {

                        if (DiscRate != 0)
                        {
                            // Uses the field gross, so Disc follows the latest Gross. Assigning
                            // Disc then continues into the Disc branch, which recomputes AssVal.
                            Disc = Math.Round((gross) * (discRate) / 100, 2);
                        }
                        else
                        {
                            Disc = 0;
                        }


                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        if (IssueType.Name.Equals("Warranty"))
                        {
                            Gross = 0;
                            GrossMinusDisc = 0;
                            AssVal = 0;
                            Net = 0;
                            _viewModel.UpdateSummaryDataForJI();
                        }
                        else
                        {
                            GrossMinusDisc = Gross - Gross * DiscRate / 100;
                            SetInclFields();
                            // AssVal is rebuilt from gross - disc, so an edited Disc reaches the
                            // taxes and Net through the AssVal setter.
                            tempVar = GetAssessableValue();
                            AssVal = Math.Round(tempVar, 2);
                        }


                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Each tax rate is part of GetAssessableValue's inclusive divisor. In
                        // exclusive mode AssVal comes out unchanged, but reassigning it still
                        // reruns UpdateAssValChange, which is what applies the new rate to the tax
                        // amounts.
                        tempVar = GetAssessableValue();
                        AssVal = Math.Round(tempVar, 2);
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        tempVar = GetAssessableValue();
                        AssVal = Math.Round(tempVar, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        tempVar = GetAssessableValue();
                        AssVal = Math.Round(tempVar, 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        tempVar = GetAssessableValue();
                        AssVal = Math.Round(tempVar, 2);
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // Taxes, Net, TotalST and TotalNet all follow from the new assessable
                        // value.
                        UpdateAssValChange();
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        // Keeps ContraAccount non-null, since SetTaxRates reads its Id.
                        if (ContraAccount == null)
                        {
                            ContraAccount = new PrivoLia.CommonMstData();
                        }
                      
                    }
                    else if (propertyName.Equals("IssueType"))
                    {
                        if (IssueType == null)
                        {
                            IssueType = new PrivoLia.CommonMstData();
                        }
                        if (IssueType != null)
                        {
                            // Recomputes the product chain, zeroing it for Warranty, and then the
                            // LC chain for the new issue type.
                            AssignNetValue();
                            UpdateLCGross();
                        }
                    }
                    else if (propertyName.Equals("Claim"))
                    {
                        if (Claim == null)
                        {
                            Claim = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if(Party == null)
                        {
                            Party = new PrivoLia.PartyMstData();
                        }
                    }
                    
                    else if (propertyName.Equals("Send"))
                    {

                    }
                    else if (propertyName.Equals("LabourChargesRate"))
                    {
                        UpdateLCGross();
                    }
                    else if (propertyName.Equals("LCDiscRate"))
                    {
                        // Uses the field lcGross, so the discount follows the latest LCGross.
                        // Assigning LCDisc then reruns UpdateLCGross.
                        if (LCDiscRate > 0)
                            LCDisc = Math.Round((lcGross) * (lcDiscRate) / 100, 2);
                        else
                            LCDisc = 0;
                    }
                    else if (propertyName.Equals("LCDisc"))
                    {
                        UpdateLCGross();
                    }
                    else if (propertyName.Equals("LCAssVal"))
                    {
                        // Every LCAssVal change goes on to LCST, LCNet and the totals.
                        UpdateLCNet();
                    }
                    else if (propertyName.Equals("LCSTRate"))
                    {
                        // The LCSTRate only changes LCAssVal in inclusive mode. Reassigning
                        // LCAssVal still runs UpdateLCNet, which applies the new rate to LCST.
                        LCAssVal = GetLCAssVal();
                    }
                }
            }
        }



        /// <summary>
        /// Recomputes LCGross, LCDisc and LCAssVal, then the LC inclusive fields. Example in
        /// exclusive mode with the LC option on: Qty 2, LabourChargesRate 300 and LCDiscRate 10
        /// give LCGross 600, LCDisc 60 and LCAssVal 540. Setting LCAssVal carries on into
        /// UpdateLCNet.
        /// </summary>
        public void UpdateLCGross()
        {
            if (IssueType.Name.Equals("Warranty"))
            {
                LCGross = 0;
                LCAssVal = 0;
               
            }
            else
            {
                if (LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
                {
                    LCGross = Qty * LabourChargesRate;                   
                    // When LCDiscRate is 0, LCDisc keeps its current value, so a discount entered
                    // by hand survives a quantity change.
                    if (LCDiscRate > 0)
                    {
                        // Writes the field and raises the event directly, bypassing
                        // FirePropertyChanged. Going through the LCDisc setter would call
                        // UpdateLCGross again from inside itself.
                        lcDisc = Math.Round((lcGross) * (lcDiscRate) / 100, 2);
                        PropertyChanged(this, new PropertyChangedEventArgs("LCDisc"));
                    }
                    // The LCAssVal setter runs UpdateLCNet, so LCST, LCNet and the totals follow.
                    LCAssVal = GetLCAssVal();

                }
                else
                {
                    LCGross = 0;
                    LCAssVal = 0;                   
                }
            }
            // Runs last, so the inclusive fields see the final LCGross, LCDisc and LCAssVal.
            SetLCInclFields();
        }

        /// <summary>
        /// Derives LCST, LCNet, TotalST and TotalNet from the LC chain and refreshes the view model
        /// summary. It recomputes the assessable value through GetLCAssVal instead of reading
        /// lcAssVal.
        /// </summary>
        public void UpdateLCNet()
        {
           
            // Under Warranty this zeroes InclLCGross and InclLCDisc before the amounts are
            // cleared.
            SetLCInclFields();
            if (IssueType.Name.Equals("Warranty"))
            {
                LCST = 0;
               
                LCNet = 0;
                TotalST = 0;
                TotalNet = Net + LCNet;
            }
            else
            {
                if (LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
                {


                    decimal tempVar = GetLCAssVal();
                    // Example in inclusive mode: LCGross 1120 and LCSTRate 12 give an assessable
                    // value of 1000, LCST 120 and LCNet 1120. TotalNet is then Net + 1120.
                    LCST = Math.Round(lcSTRate * tempVar / 100, 2);
                    TotalST = lcST;
                    LCNet = tempVar + lcST;
                    TotalNet = Net + LCNet;
                }
                else
                {
                    LCST = 0;


                    // With the LC option off, TotalST falls back to the product taxes: ST plus
                    // both cesses.
                    TotalST = st + shEdCess + edCess;
                    LCNet = 0;
                    TotalNet = Net + LCNet;
                }
            }
            if (_viewModel != null)
            {
                _viewModel.UpdateSummaryDataForJI();
            }
            
        }

        /// <summary>
        /// Gives LCGross - LCDisc, with LCSTRate taken out in inclusive mode. Example: (1120 - 0) ×
        /// 100 / (100 + 12) = 1000. In exclusive mode the result is simply 1120.
        /// </summary>
        private decimal GetLCAssVal()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return ((LCGross - (LCDisc)) * (100) / ((100) + (LCSTRate)));
            }
            else
                return LCGross - LCDisc;
        }




        /// <summary>
        /// Rebuilds the product chain from Qty and Rate, or zeroes it under Warranty. In both cases
        /// the view model summary is refreshed at the end.
        /// </summary>
        public void UpdateQtyRateChange()
        {
            decimal tempVar;
            tempVar = 0;
            if (IssueType.Name.Equals("Warranty"))
            {              
                Gross = 0;
                GrossMinusDisc = 0;
                AssVal = 0;
                SetInclFields();
                Net = 0;
                Disc = 0;
                // The zeroed amounts are pushed to the parent's summary.
                _viewModel.UpdateSummaryDataForJI();
            }
            else
            {
                                    // The Gross setter does nothing further. The Disc setter on
                                    // the next line runs the Disc branch, which already recomputes
                                    // AssVal and, through it, the taxes and Net.
                                    Gross = GetGross();
                                    Disc = Math.Round((gross) * (discRate) / 100, 2);
                                    GrossMinusDisc = (gross) - ((gross) * (discRate) / 100);
                                     tempVar = GetAssessableValue();
                                    AssVal = Math.Round(tempVar, 2);
                                    SetInclFields();
                        _viewModel.UpdateSummaryDataForJI();
            }
        }

        /// <summary>
        /// Derives the tax amounts, Net, TotalST and TotalNet from the assessable value, or zeroes
        /// them under Warranty, and refreshes the summary when a view model is present.
        /// </summary>
        public void UpdateAssValChange()
        {
            if (IssueType.Name.Equals("Warranty"))
            {
                SetInclFields();
                VAT = 0;
                ST = 0;
                EdCess = 0;
                SHEdCess = 0;
                Net = 0;
                TotalNet = Net + LCNet;
            }
            else
            {
                


                // Recomputed through GetAssessableValue rather than read from AssVal, so the
                // unrounded base is used. Example: base 1000, STRate 10, EdCessRate 2,
                // SHEdCessRate 1 and VATRate 5 give ST 100, EdCess 2, SHEdCess 1, VAT 50 and Net
                // 1153.
                decimal tempVar2 = GetAssessableValue();
                SetInclFields();
                ST = Math.Round((tempVar2) * (stRate) / 100, 2);

                // Both cesses use the field st, which holds the ST value just assigned on the line
                // above.
                EdCess = Math.Round((st * edCessRate) / 100, 2);
                SHEdCess = Math.Round((st * shEdCessRate) / 100, 2);
                VAT = Math.Round((tempVar2) * (vatRate) / 100, 2);

                // Each component is already rounded, so this rounding only trims the unrounded
                // base.
                Net = Math.Round(tempVar2 + st + edCess + shEdCess + vat, 2);

                // Includes lcST, so the LC tax shows in the row total alongside the product taxes.
                TotalST = ST + SHEdCess + EdCess + lcST;

                TotalNet = Net + LCNet;
            }
            if (_viewModel != null)
            {
                _viewModel.UpdateSummaryDataForJI();
            }


        }


        public decimal GetGross()
        {
            return Qty * Rate;
        }
        /// <summary>
        /// Returns gross - disc, with the taxes taken out in inclusive mode. The divisor is 100 +
        /// ST + ST's cesses + VAT. Example: gross 1153, disc 0, ST 10, cesses 2 and 1, VAT 5 give a
        /// divisor of 100 + 10 + 0.3 + 5 = 115.3 and a result of 1000. That base then rebuilds
        /// exactly 1153 in UpdateAssValChange.
        /// </summary>
        public decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return ((gross - disc) * (100) / ((100) + (stRate) + (stRate) * (edCessRate + shEdCessRate) / 100 + (vatRate)));
            }
            else
                return
                     gross - disc;

        }

        /// <summary>
        /// Under Warranty this zeroes the main amounts directly; the Disc assignment also runs the
        /// Disc branch, which zeroes AssVal and refreshes the summary. Otherwise it delegates to
        /// UpdateQtyRateChange.
        /// </summary>
        public void AssignNetValue()
        {
            if (IssueType.Name.Equals("Warranty"))
            {
                Gross = 0;
                Net = 0;
                VAT = 0;
                ST = 0;
                Disc = 0;
            }
            else
            {
                UpdateQtyRateChange();
            }
        }



        /// <summary>
        /// Fills InclGross, InclRate and InclDisc, which are the row amounts with taxes taken out
        /// in inclusive mode. In exclusive mode they are copies of Gross, Rate and Disc. When Qty
        /// is 0 in inclusive mode, these fields are left as they were.
        /// </summary>
        public void SetInclFields()
        {
            if (IssueType.Name.Equals("Warranty"))
            {
                if (_viewModel._headerData.Inclusive)
                {
                    if (Qty > 0)
                    {
                        if (Qty > 0)
                        {
                            InclRate = inclGross / Qty;
                        }
                        else
                        {
                            InclRate = Rate;
                        }
                    }
                }
                else
                {
                    
                        InclRate = Rate;


                   
                }
                // Under Warranty the inclusive amounts are always cleared, whatever the mode.
                InclGross = 0;
                InclDisc = 0;
            }
            else
            {
                if (_viewModel._headerData.Inclusive)
                {
                    if (Qty > 0)
                    {
                        // Uses the same divisor as GetAssessableValue. Example: Gross 1153 with ST
                        // 10, cesses 2 and 1 and VAT 5 gives InclGross 1000, and with Qty 2,
                        // InclRate 500.
                        InclGross = Gross * (100) / ((100) + (stRate) + (stRate) * (edCessRate + shEdCessRate) / 100 + (vatRate));
                        if (Qty > 0)
                        {
                            InclRate = inclGross / Qty;
                        }
                        else
                        {
                            InclRate = Rate;
                        }


                        InclDisc = inclGross - assVal;
                        if (Gross > 0)
                        {
                            // Scales the discount in the same ratio as gross. Example: InclGross
                            // 1000, disc 115.30 and gross 1153 give InclDisc 100.
                            InclDisc = inclGross * disc / gross;
                        }
                        else
                        {
                            // A zero Gross would make the ratio divide by zero, so the plain
                            // discount is used instead.
                            InclDisc = disc;
                        }
                    }
                }
                else
                {
                    InclGross = Gross;
                    InclRate = Rate;
                    InclDisc = disc;
                }
            }
        }

        /// <summary>
        /// LC counterpart of SetInclFields, using only LCSTRate in the divisor. Example: lcGross
        /// 1120 at 12 gives InclLCGross 1000, and with Qty 4, InclLCRate 250. In exclusive mode the
        /// fields copy LabourChargesRate, lcGross and lcDisc.
        /// </summary>
        public void SetLCInclFields()
        {
            if (IssueType.Name.Equals("Warranty"))
            {
                if (_viewModel._headerData.Inclusive)
                {
                    if (Qty > 0)
                    {
                        if (Qty > 0)
                        {
                            InclLCRate = inclLCGross / Qty;
                        }
                        else
                        {
                            InclLCRate = LabourChargesRate;
                        }
                    }
                }
                else
                {

                    InclLCRate = LabourChargesRate;

                  
                }
                InclLCGross = 0;
                InclLCDisc = 0;
            }
            else
            {
                if (_viewModel._headerData.Inclusive)
                {
                    if (Qty > 0)
                    {
                        // Reads the field lcGross, which UpdateLCGross has already updated when it
                        // calls this method.
                        InclLCGross = lcGross * (100) / ((100) + (lcSTRate));
                        if (Qty > 0)
                        {
                            InclLCRate = InclLCGross / Qty;
                        }
                        else
                        {
                            InclLCRate = LabourChargesRate;
                        }

                        InclLCDisc = inclLCGross - lcAssVal;
                        if (LCGross > 0)
                        {
                            // Keeps the same discount-to-gross ratio as LCDisc/LCGross. A zero
                            // LCGross falls back to the plain lcDisc.
                            InclLCDisc = inclLCGross * lcDisc / lcGross;
                        }
                        else
                        {
                            InclLCDisc = lcDisc;
                        }
                    }
                }
                else
                {
                    InclLCRate = LabourChargesRate;
                    InclLCGross = lcGross;
                    InclLCDisc = lcDisc;
                }
            }
        }

        /// <summary>
        /// Reloads the row for the current Product. Each setter used here fires its own
        /// recalculation, so the amounts settle once the last rate has been set.
        /// </summary>
        public void UpdateValuesByProductChange()
        {
            Code = product.Code;
           Description = product.Description;

           ProductGroup = product.Group.Name;

            // Reads Product.Id, so Product must already hold the new selection. The Product setter
            // guarantees that before this method runs.
            PrivoLia.MstBaseUnitData baseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);

            // Must come before SetRateMRPAndDiscRateByChangeOfProductOrUnit, which matches price
            // rows on Unit.Id.
            Unit = baseUnitData.BaseUnit;
            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id,
                                                    _viewModel._headerData.Location.Id,
                                                    _viewModel._headerData.StorageBin.Id,
                                                    product);

            // Rates come first and tax rates second. Each rate setter recalculates, so the final
            // amounts use both the new price and the new tax rates.
            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
            SetTaxRates();

            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
            {
                UpdateCategoryWiseServiceExecutiveRevenueManagementByProductChange();
            } else
            {
                Executive = _viewModel._headerData.Executive;
            }

            // Resets the issue type to the first "Paid" entry in the view model's list, if there
            // is one. Assigning it recomputes both chains.
            var list = _viewModel.IssueTypeList.Where(x => x.Name.Equals("Paid")).ToList();
            if (list != null)
            {
                if (list.Count > 0)
                {
                    IssueType = list[0];
                }
            }
            // Fills the attribute names and chooses the executive for the new product.
            SetProductAttributes();
        }


        /// <summary>
        /// Returns the stored balance of the product at the given branch, location and storage bin.
        /// It returns 0 whenever the product id, storage bin, branch or location id is not
        /// positive, when the helper gives no rows, or when no row matches all three ids.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, PrivoLia.CommonMstData givenProduct)
        {
            if (givenProduct.Id> 0 && storageBinId > 0)
            {
                if (branchId > 0 && locationId > 0)
                {
                    var balanceDataList = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                    if (balanceDataList != null)
                    {
                        if (balanceDataList.Count > 0)
                        {
                            // All three ids must match. If several rows match, the first one in
                            // the helper's order wins.
                            var balanceDataListById = balanceDataList.Where(x => x.BranchId.Equals(branchId) &&
                                                                                 x.LocationId.Equals(locationId) &&
                                                                                 x.StorageBinId.Equals(storageBinId)).ToList();
                            if (balanceDataListById != null)
                            {
                                if (balanceDataListById.Count > 0)
                                {
                                    return balanceDataListById[0].Balance;
                                }
                                else return 0;
                            }
                        }
                        else return 0;

                    }
                }
            }

            return 0;

        }


        /// <summary>
        /// Updated product data will be based on the "Service Executive" added for the specific category.
        /// </summary>
        public void UpdateCategoryWiseServiceExecutiveRevenueManagementByProductChange()
        {
            // Picks the executive whose category matches the product. The header's
            // ServiceExecutive1 to ServiceExecutive5 are checked in order, and the first with
            // ParentId equal to the product's category id and a positive Id is chosen. For
            // example, for category 7, an entry with ParentId 7 and Id 12 is chosen. If none
            // matches, the header's ServiceExecutive is used. If the attributes lookup returns
            // null, Executive is left unchanged.
            PrivoLia.ItemAttributesData productAttributesData = _mph.GetMstAttributesDataByGivenId(Product.Id);

            if (productAttributesData != null)
            {
                    long categoryId = productAttributesData.Category.Id;
                    PrivoLia.CommonMstData selectedCategory = new PrivoLia.CommonMstData();

                    if (_viewModel._headerData.ServiceExecutive1.ParentId.Equals(categoryId) && _viewModel._headerData.ServiceExecutive1.Id > 0)
                    {
                        selectedCategory = _viewModel._headerData.ServiceExecutive1;
                    }
                    else
                    if (_viewModel._headerData.ServiceExecutive2.ParentId.Equals(categoryId) && _viewModel._headerData.ServiceExecutive2.Id > 0)
                    {
                        selectedCategory = _viewModel._headerData.ServiceExecutive2;
                    }
                    else
                    if (_viewModel._headerData.ServiceExecutive3.ParentId.Equals(categoryId) && _viewModel._headerData.ServiceExecutive3.Id > 0)
                    {
                        selectedCategory = _viewModel._headerData.ServiceExecutive3;
                    }
                    else
                    if (_viewModel._headerData.ServiceExecutive4.ParentId.Equals(categoryId) && _viewModel._headerData.ServiceExecutive4.Id > 0)
                    {
                        selectedCategory = _viewModel._headerData.ServiceExecutive4;
                    }
                    else
                    if (_viewModel._headerData.ServiceExecutive5.ParentId.Equals(categoryId) && _viewModel._headerData.ServiceExecutive5.Id > 0)
                    {
                        selectedCategory = _viewModel._headerData.ServiceExecutive5;
                    }
                    else selectedCategory = _viewModel._headerData.ServiceExecutive;

                    // The Executive setter only notifies; no amounts depend on it.
                    Executive = selectedCategory;
            }

        }


        /// <summary>
        /// SetTaxRates
        /// </summary>
        public void SetTaxRates()
        {

            // Loads tax rates for the product as of the header date and tax class.
            DateTime headerDate = _viewModel._headerData.Date;
            PrivoLia.CommonMstData headerTOC = _viewModel._headerData.TaxClass;



            // Each list element is a dated tax assignment for the product.
            List<PrivoLia.ItemTaxesData> productTaxDataList = _mph.GetMstTaxesDataByGivenId(Product.Id);

            if (productTaxDataList != null)
            {
                if (productTaxDataList.Count > 0)
                {
                    // Sorts newest first and keeps rows effective on or before the header date
                    // with the header's tax class. Where keeps the order, so taxList[0] is the
                    // most recent applicable row.
                    var searchedTaxListByEffectiveDateAndTOC = productTaxDataList.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(headerTOC.Id));
                    List<PrivoLia.ItemTaxesData> taxList = searchedTaxListByEffectiveDateAndTOC.ToList();
                    if (taxList != null)
                    {
                        if (taxList.Count > 0)
                        {
                            List<TalleTor.DataModel.TaxRatesData> globalProductTaxRateDataList = LoginUserSession._taxRatesDataList;
                            if (globalProductTaxRateDataList != null)
                            {
                                if (globalProductTaxRateDataList.Count > 0)
                                {
                                    // Resolves that row's TaxRates id against the session-wide tax
                                    // rate list.
                                    var searchedTaxRateData = globalProductTaxRateDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id));
                                    List<TalleTor.DataModel.TaxRatesData> taxRateList = searchedTaxRateData.ToList();
                                    if (taxRateList != null)
                                    {
                                        if (taxRateList.Count > 0)
                                        {
                                            TalleTor.DataModel.TaxRatesData taxRateData = taxRateList[0];

                                            // With the product-wise LC option on, the ST rate
                                            // applies to the LC chain and the product ST rate is
                                            // set to 0. EdCessRate and SHEdCessRate are not
                                            // assigned in that case and keep their earlier values.
                                            if (LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
                                            {
                                                LCSTRate = taxRateData.STRate;
                                                STRate = 0;

                                            } else
                                            {
                                                STRate = taxRateData.STRate;
                                                EdCessRate = taxRateData.EdCessRate;
                                                SHEdCessRate = taxRateData.SHEdCessRate;
                                                LCSTRate = 0;

                                            }

                                           
                                            // Each rate setter recomputes AssVal, so the row's
                                            // taxes and Net follow immediately.
                                            VATRate = taxRateData.VATRate;



                                            // DoesNotPostToSalesAccount selects the tax rate's own
                                            // sales ledgers. Otherwise all four tax ids take the
                                            // row's ContraAccount id, which the Product handler
                                            // has already chosen.
                                            if (taxRateData.DoesNotPostToSalesAccount)
                                            {
                                                STAccountId = taxRateData.ServiceTaxAccountIdForSales;
                                                EdCessAccountId = taxRateData.EdCessAccountIdForSales;
                                                SHEdCessAccountId = taxRateData.SHEdCessAccountIdForSales;
                                                VATAccountId = taxRateData.VATAccountIdForSales;
                                            }
                                            else
                                            {
                                                STAccountId = contraAccount.Id;
                                                EdCessAccountId = contraAccount.Id;
                                                SHEdCessAccountId = contraAccount.Id;
                                                VATAccountId = contraAccount.Id;


                                            }
                                        }
                                        else
                                        {
                                            // Any miss along the chain zeroes all five rates. The
                                            // account ids keep the values they already had.
                                            STRate = 0;
                                            EdCessRate = 0;
                                            SHEdCessRate = 0;
                                            VATRate = 0;
                                            LCSTRate = 0;
                                        }
                                    }
                                    else
                                    {
                                        STRate = 0;
                                        EdCessRate = 0;
                                        SHEdCessRate = 0;
                                        VATRate = 0;
                                        LCSTRate = 0;
                                    }
                                }
                                else
                                {
                                    STRate = 0;
                                    EdCessRate = 0;
                                    SHEdCessRate = 0;
                                    VATRate = 0;
                                    LCSTRate = 0;
                                }
                            }
                            else
                            {
                                STRate = 0;
                                EdCessRate = 0;
                                SHEdCessRate = 0;
                                VATRate = 0;
                                LCSTRate = 0;
                            }
                        }
                        else
                        {
                            STRate = 0;
                            EdCessRate = 0;
                            SHEdCessRate = 0;
                            VATRate = 0;
                            LCSTRate = 0;
                        }
                    }
                    else
                    {
                        STRate = 0;
                        EdCessRate = 0;
                        SHEdCessRate = 0;
                        VATRate = 0;
                        LCSTRate = 0;
                    }
                }
                else
                {
                    STRate = 0;
                    EdCessRate = 0;
                    SHEdCessRate = 0;
                    VATRate = 0;
                    LCSTRate = 0;
                }
            }
            else
            {
                STRate = 0;
                EdCessRate = 0;
                SHEdCessRate = 0;
                VATRate = 0;
                LCSTRate = 0;
            }
        }



        /// <summary>
        /// SetRateMRPAndDiscRateByChangeOfProductOrUnit
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            // Picks the price for the product from the header's price list, valid at the header
            // date and matching the row's unit. It sets Rate, DiscRate and, with the LC option on,
            // LabourChargesRate. If nothing matches, all three become 0.
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;

            List<PrivoLia.ItemRatesData> productRateDataList = new List<PrivoLia.ItemRatesData>();
            
            // When the option is set the list stays empty, so the else branch below zeroes the
            // rates.
            if(!LoginUserOptions.DoNotFetchRatesFromProductMst)
                productRateDataList = _mph.GetMstRatesDataByGivenId(Product.Id);
            



            if (productRateDataList != null)
            {
                if (productRateDataList.Count > 0)
                {
                    // Sorted newest first before filtering, so rateList[0] is the latest row
                    // effective on or before the header date.
                    var searchedRateListByEffectiveDateAndPriceList = productRateDataList.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.PriceList.Id.Equals(headerPriceListId));
                    // Only rows priced in the row's current Unit count, which is why Unit is set
                    // before this method runs.
                    var searchedRateListByEffectiveDateAndPriceListAndProduct = searchedRateListByEffectiveDateAndPriceList.Where(vd =>  vd.Unit.Id.Equals(Unit.Id));

                    List<PrivoLia.ItemRatesData> rateList = searchedRateListByEffectiveDateAndPriceListAndProduct.ToList();
                    if (rateList.Count > 0)
                    {
                        // Rate triggers a recalculation with the old DiscRate, and DiscRate then
                        // recomputes Disc and everything after it.
                        Rate = rateList[0].Rate;
                        DiscRate = rateList[0].DiscRate;

                        // With the option off, LabourChargesRate keeps its earlier value on a
                        // match but is still zeroed when nothing matches.
                        if (LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
                        {
                            LabourChargesRate = rateList[0].NLC;


                        }
                    }
                    else
                    {
                        Rate = 0;
                        DiscRate = 0;
                        LabourChargesRate = 0;

                    }
                }
                else
                {                    
                    Rate = 0;
                    DiscRate = 0;
                    LabourChargesRate = 0;
                }
            }
            else
            {
                Rate = 0;
                DiscRate = 0;
                LabourChargesRate = 0;

            }
        }


        /// <summary>
        /// Chooses ContraAccount from the product's preferred sales account when that account is in
        /// the view model's ContraAccountList. Otherwise it uses the header's contra account if its
        /// Id is positive, or else a new empty account. If the preference lookup returns null,
        /// ContraAccount is left unchanged.
        /// </summary>
        public void SetSalesAccountWhenProductChanged()
        {
            PrivoLia.ItemPreferencesData prefData = _mph.GetMstPreferencesDataByGivenId(Product.Id);
            if (prefData != null)
            {
                // Matches by id against the accounts the view model offers.
                var list = _viewModel.ContraAccountList.Where(x => x.Id.Equals(prefData.SalesAccount.BaseData.Id)).ToList();

                if (list != null)
                {
                    if (list.Count > 0)
                    {
                        foreach (PrivoLia.CommonMstData ld in list)
                        {
                            // A match with a positive Id becomes the row's account. A match with
                            // Id 0 falls back to the header's contra account.
                            if (ld.Id > 0)
                            {
                                ContraAccount = list[0];
                            }
                            else
                            {
                                if (_viewModel._headerData.ContraAccount.Id > 0)
                                {
                                    ContraAccount = _viewModel._headerData.ContraAccount;
                                }
                                else
                                {
                                    ContraAccount = null;
                                    ContraAccount = new PrivoLia.CommonMstData();
                                }
                            }
                        }
                    }
                    else
                    {
                        // No matching account in the list: the same header fallback applies.
                        if (_viewModel._headerData.ContraAccount.Id > 0)
                        {
                            ContraAccount = _viewModel._headerData.ContraAccount;
                        }
                        else
                        {
                            ContraAccount = null;
                            ContraAccount = new PrivoLia.CommonMstData();
                        }
                    }

                }
            }

        }


        /// <summary>
        /// Copies the group, brand, category, type, subtype, style and variant names from the
        /// product's master attributes, then chooses the executive.
        /// </summary>
        public void SetProductAttributes()
        {
            PrivoLia.ItemAttributesData attrData = _mph.GetMstAttributesDataByGivenId(Product.Id);

            // Also assigned in UpdateValuesByProductChange; both read the group from the product
            // object itself.
            ProductGroup = product.Group.Name;

            ProductBrand = attrData.Brand.Name;
            ProductCategory = attrData.Category.Name;
            ProductType = attrData.Type.Name;
            ProductSubType = attrData.SubType.Name;
            ProductStyle = attrData.Style.Name;
            ProductVariant = attrData.Variant.Name;


            // Same executive choice as in UpdateValuesByProductChange. Because this runs last, it
            // sets the final Executive for the row.
            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
            {
                UpdateCategoryWiseServiceExecutiveRevenueManagementByProductChange();
            } else
            {
                Executive = _viewModel._headerData.Executive;
            }
        }
    }
}
