/*
 * Keeps a medicines opening stock entry in memory: header values, grid rows that end in one blank
 * entry row, a one-item footer and three attachment paths. The Get…XElement builders turn the
 * filled rows into XML sections, and the Products builder sets each row's RNo, so it runs before
 * the ledger, valuation and margin builders that reuse that number. FillingValuesForServer
 * rebuilds the header, rows, margins and attachments from saved XML. AddRMADatatoDataGridPV and
 * AddProductDatatoDataGrid raise a matching row's Qty or fill the blank row, and the import
 * builders write the same sections from a supplied list.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Data;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System.Collections.Generic;
using PrivoLia.TransactionsModel;
using System.Collections.ObjectModel;

namespace PrivoLia.HospitalManagementModel
{
    public class HSPMedicinesOpeningStockViewModel
    {
        #region Variables
        /// <summary>
        /// Created with a reference to this view model. Its Branch, Location, StorageBin, Currency
        /// and ExchangeRate are read by nearly all of the XML builders and by BodyFillingValues, so
        /// those values must be set before saving or before reloading rows.
        /// </summary>
        public MedicinesOpeningStockHeaderData _headerData;

        public OpeningStockAdvanceProductDetailsData _productDetailsData;
        /// <summary>
        /// Grid rows, each created with a reference to this view model. The last item is the blank
        /// entry row: validation, the grid XML builders and both add-to-grid methods treat index
        /// Count-1 as that row. Any code that edits this collection must leave exactly one blank
        /// row at the end.
        /// </summary>
        public ObservableCollection<MedicinesOpeningStockBodyData> _bodyDataSource;
        /// <summary>
        /// Footer totals written by UpdateFooterData. GetLedgerDataXElementRowWise posts this
        /// object's Gross and GrossInCC, so the ledger amount is only as current as the last
        /// UpdateFooterData call.
        /// </summary>
        public MedicinesOpeningStockSummaryData _summaryData;
        /// <summary>
        /// Holds only the one _summaryData instance added in the constructor, so values written to
        /// _summaryData are what this collection exposes.
        /// </summary>
        public ObservableCollection<MedicinesOpeningStockSummaryData> _summaryDataSource;
        /// <summary>
        /// Three attachment slots. DocumentPath1..3 hold full paths:
        /// GetDocumentAttachmentsDataXElement strips the application base directory from them, and
        /// DocumentAttachmentFillingProcess adds that directory back on reload.
        /// </summary>
        public DocumentAttachment _documentAttachmentsData;
        /// <summary>
        /// Has no initializer and is not filled by AssignDataToComboBoxItemsSourceList.
        /// HeaderFillingValues passes it to ValidateWithGivenIdAndList when resolving the branch,
        /// so its content is whatever a caller assigns.
        /// </summary>
        public List<CommonMstData> BranchList;
        public List<CommonMstData> LocationList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> UnitList;
        public List<CommonMstData> SizeList;
        public List<CommonMstData> ColorList;
        public List<CommonMstData> StorageBinList;

        /// <summary>
        /// Written as MenuItemId on the header, product, document and stock ledger elements, and
        /// passed to the valuation, ledger, barcode and margin helpers. It is fixed by the
        /// constructor.
        /// </summary>
        public int _menuItemId;
        /// <summary>
        /// Stays 0 for a new entry. HeaderFillingValues sets it from the saved TransId in edit mode
        /// and back to 0 otherwise. Every builder writes the current value, so a reload in edit
        /// mode makes the next save target the same voucher.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Used only by AddRMADatatoDataGridPV. The other MstBaseUnitData lookups in this class
        /// create a fresh MasterPropertiesHelper on each call.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// Each barcode decision here passes the product's IsSerialNoProduct value to one of its
        /// Validation… methods. The result decides whether a row carries barcodes and how many it
        /// needs.
        /// </summary>
        public BarcodesValidationHelper bvh;
        public CommonHelper cmh;

        //List source variable declaration for every combobox
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        public ListHelper lh = new ListHelper();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        /// <summary>
        /// Starts empty and is not loaded by this class. HeaderFillingValues searches it for the
        /// policy id saved in BEDAccountId, so unless a caller fills it, no saved policy is found
        /// and the current header policy stays.
        /// </summary>
        public List<BarcodePolicyMstData> BarCodePolicyList = new List<BarcodePolicyMstData>();
        public List<CommonMstData> CostCentresList = new List<CommonMstData>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryList = new List<CommonMstData>();
        public List<CommonMstData> TypeList = new List<CommonMstData>();
        public List<CommonMstData> SubTypeList = new List<CommonMstData>();
        public List<CommonMstData> StyleList = new List<CommonMstData>();
        public List<CommonMstData> VariantList = new List<CommonMstData>();
        /// <summary>
        /// AccountList, ContraAccountList and SupplierAccountList are the lists that
        /// HeaderFillingValues and BodyFillingValues check reloaded accounts and suppliers against
        /// through ValidateWithGivenIdAndList.
        /// </summary>
        public List<CommonMstData> AccountList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> SupplierAccountList = new List<CommonMstData>();
        public List<CommonMstData> PDProductList = new List<CommonMstData>();
        //List source variable declaration for every combobox

        public int _maxRNo = 0;
        public int _maxBarcodeRNo = 0;

        /// <summary>
        /// Loaded in AssignDataToComboBoxItemsSourceList. BodyFillingValues resolves a saved RackId
        /// against this list rather than by a direct id lookup, so a rack missing from it cannot be
        /// matched on reload.
        /// </summary>
        public List<CommonMstData> RacksLIst = new List<CommonMstData>();
        #endregion

        #region HSPMedicinesOpeningStockViewModel Method
        /// <summary>
        /// The grid starts with a single blank entry row. The summary collection holds the same
        /// `_summaryData` instance that UpdateFooterData writes to.
        /// </summary>
        public HSPMedicinesOpeningStockViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _mph = new MasterPropertiesHelper();
            bvh = new BarcodesValidationHelper();
            cmh = new CommonHelper();

            _headerData = new MedicinesOpeningStockHeaderData(this);
            _productDetailsData = new OpeningStockAdvanceProductDetailsData();
            _bodyDataSource = new ObservableCollection<MedicinesOpeningStockBodyData>();
            // Seeds the blank entry row that the rest of the class expects at the end of the grid.
            // Without it, the Count-1 index in AddProductDatatoDataGrid would be -1 on an empty
            // grid and the lookup would throw.
            _bodyDataSource.Add(new MedicinesOpeningStockBodyData(this));
            _documentAttachmentsData = new DocumentAttachment();
            _summaryData = new MedicinesOpeningStockSummaryData();
            _summaryDataSource = new ObservableCollection<MedicinesOpeningStockSummaryData>();
            _summaryDataSource.Add(_summaryData);

            // The lists load last, after every collection exists. Several field initializer lists
            // are replaced here by the loaded ones.
            AssignDataToComboBoxItemsSourceList();
        }
        #endregion

        #region AssignDataToComboBoxItemsSourceList Methods
        /// <summary>
        /// PartyList, AccountList, SupplierAccountList and the other lists not loaded here start
        /// empty, so ValidateWithGivenIdAndList checks against whatever the caller has put in them.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            // Each list is fetched by its MstTypeId through lh and replaces the field's list
            // object. Any reference taken earlier to the old list does not see the new contents.
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateType);
            LocationList = lh.GetCommonMstDataList(MstTypeId.Locations);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherTypes);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceLists);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executives);
            UnitList = lh.GetCommonMstDataList(MstTypeId.Units);
            SizeList = lh.GetCommonMstDataList(MstTypeId.Sizes);
            ColorList = lh.GetCommonMstDataList(MstTypeId.Colors);
            // ProductList is reset to a new empty list instead of being loaded from a master type.
            ProductList = new List<CommonMstData>();
            StorageBinList = lh.GetCommonMstDataList(MstTypeId.StorageBin);
            CostCentresList = lh.GetCommonMstDataList(MstTypeId.CostCentres);
            BrandList = lh.GetCommonMstDataList(MstTypeId.Brand);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.Category);
            SubCategoryList = lh.GetCommonMstDataList(MstTypeId.SubCategory);
            TypeList = lh.GetCommonMstDataList(MstTypeId.Type);
            SubTypeList = lh.GetCommonMstDataList(MstTypeId.SubType);
            StyleList = lh.GetCommonMstDataList(MstTypeId.Style);
            VariantList = lh.GetCommonMstDataList(MstTypeId.Variant);

            // Loaded so that BodyFillingValues can match saved rack ids. The scan path instead
            // looks racks up directly by id.
            RacksLIst = lh.GetCommonMstDataList(MstTypeId.Racks);
        }
        #endregion

        #region DoHeaderTransactionValidation() Method
        /// <summary>
        /// Voucher date, branch, location and storage bin must all be chosen, with positive ids,
        /// before body entry is allowed.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            // The && chain stops at the first failing test, so a null Branch, Location or
            // StorageBin yields false without its Id being read. For example, a chosen Branch with
            // Id 0 fails even when everything else is set. Account, ContraAccount and the other
            // masters that GetHeaderDataXElement reads are not checked here.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Branch.Id > 0 && _headerData.Location != null && _headerData.Location.Id > 0 && _headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region DoBodyTransactionValidationForOpeningStock() Methods
        /// <summary>
        /// Returns true only when all rows but the last have a product and a positive Qty, and the
        /// last row is empty. The first failing row ends the check with false.
        /// </summary>
        public bool DoBodyTransactionValidationForOpeningStock()
        {
            // Starts false, so an empty grid returns false. A grid holding only the blank row also
            // returns false: with Count 1, the first branch needs count < 1 and the second needs
            // Count > 1, so neither runs and nothing sets result.
            bool result = false;
            if (_bodyDataSource.Count > 0)
            {
                int count = 0;
                foreach (MedicinesOpeningStockBodyData item in _bodyDataSource)
                {
                    count++;

                    // Every row except the last must be complete: the grid always keeps one blank
                    // entry row at the bottom, and that row is checked separately below.
                    if (count < _bodyDataSource.Count)
                    {
                        // A row needs a product Id above 0 and a Qty above 0. A row with Qty 0 or
                        // a negative Qty ends the whole check with false, even if later rows are
                        // complete.
                        if (item.Product.Id > 0 && item.Qty > 0)
                        {
                            // The product's base data is fetched for each completed row to read
                            // IsSerialNoProduct. Barcode counts are checked only when EnableRMA is
                            // on and the product has a barcode type; otherwise only product and
                            // Qty matter.
                            MstBaseUnitData productDt = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                            if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(productDt.IsSerialNoProduct))
                            {
                                // Unique serial-type products need one scanned barcode per unit.
                                // For example, Qty 5 needs exactly 5 entries in RMADataSource.
                                // Every other barcode type must carry exactly one barcode for the
                                // whole row.
                                if (bvh.ValidationForSerialAndManualBarcodeTypes(productDt.IsSerialNoProduct) && (item.IsUnique.Equals(1)))
                                {
                                    if (item.Qty == item.RMADataSource.Count)
                                        result = true;
                                    else
                                        return false;
                                }
                                else
                                {
                                    if (item.RMADataSource.Count == 1)
                                        result = true;
                                    else
                                        return false;
                                }
                            }
                            // This is reached once the RMA checks above have passed or were
                            // skipped, so a complete row without RMA always counts as valid.
                            result = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (_bodyDataSource.Count > 1 && count == _bodyDataSource.Count)
                    {
                        // The last row passes only if it is blank: no product with Id above 0 and
                        // a Qty not above 0. For example, a last row with Qty 2 but no product
                        // fails the whole grid, as does a last row with a product and Qty 0.
                        if ((item.Product != null && item.Product.Id > 0) || (item.Qty > 0))
                        {
                            return false;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                }
            }
            // Any failing row returns early, so reaching here with true means every completed row
            // passed and, for grids of two or more rows, the last row was blank.
            return result;
        }
        #endregion

        #region GetHeaderDataXElement() Methods
        /// <summary>
        /// Expects Branch, Location, Account, ContraAccount, VoucherType, Executive, CostCentre,
        /// PriceList, Currency, ExchangeRateType, StorageBin and BarcodePolicyData.BaseData to be
        /// set. Each is dereferenced directly.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // The Header element wraps one HeaderData child. HeaderFillingValues walks the
            // children of Header, so the same nesting is expected when a saved voucher is
            // reloaded.
            XElement retVal = new XElement("Header");

            // DivisionId, ProjectId and MRVNoId carry the AMLTSR, SMarkUp and FillSR flags as 0/1,
            // and BEDAccountId carries the barcode policy id. HeaderFillingValues decodes these
            // same attributes, so the mapping must stay aligned on both sides.
            XElement headerData = new XElement("HeaderData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("Date", _headerData.DateAsString),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("BranchId", _headerData.Branch.Id),
                            new XAttribute("LocationId", _headerData.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AccountId", _headerData.Account.Id),
                            new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                            new XAttribute("VATAccountId", 0),
                            new XAttribute("RoundoffAccountId", 0),
                            new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", Convert.ToInt32(_headerData.AMLTSR)),
                            new XAttribute("ProjectId", Convert.ToInt32(_headerData.SMarkUp)),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("TaxTypeId", 0),
                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("OrderVNoId", 0),
                            new XAttribute("MRVNoId", Convert.ToInt32(_headerData.FillSR)),  
                            new XAttribute("RefBillNo", _headerData.RefBillNo),
                            new XAttribute("RefBillDate", _headerData.RefBillDateAsString),                            
                            new XAttribute("LRNo", string.Empty),
                            new XAttribute("LRDate", _headerData.AsAtDateAsString),
                            new XAttribute("Remarks", _headerData.Remarks),
                            new XAttribute("CSTAccountId", 0),
                            new XAttribute("TaxClassId", 0),
                            new XAttribute("ServiceTaxAccountId", 0),
                            new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                            new XAttribute("EdCessAccountId", 0),
                            new XAttribute("SHEdCessAccountId", 0),
                            new XAttribute("Broker", _headerData.Broker),
                            new XAttribute("Waybill", _headerData.Waybill),
                            new XAttribute("Vehicle", _headerData.Vehicle),
                            new XAttribute("Driver", _headerData.Driver),
                            new XAttribute("CurrencyId", _headerData.Currency.Id),
                            new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                            new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("BRSStatus", string.Empty),
                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                            );

            retVal.Add(headerData);

            return retVal;
        }
        #endregion

        #region GetProductsDataXElementRowWise() Method
        /// <summary>
        /// Besides building XML, this writes RNo and a month-end ExpiryDate back onto each filled
        /// row. It must run before the stock ledger, valuation, margin and edit-mode barcode
        /// builders, because those read the RNo values set here.
        /// </summary>
        public XElement GetProductsDataXElementRowWise(Boolean editMode)
        {
            XElement retVal = new XElement("Products");
            int count = 0;
            // The running counter starts from _maxRNo but is not written back to it. Rows numbered
            // on one edit-mode call keep their RNo on the next call, because it is no longer 0.
            int rNo = _maxRNo;
            foreach (MedicinesOpeningStockBodyData item in _bodyDataSource)
            {
                // Only the first Count-1 rows are written; the last row is the blank entry row.
                // Every builder below that walks `_bodyDataSource` uses the same guard.
                if (count < (_bodyDataSource.Count - 1))
                {
                    count++;

                    // When editing with RMA on, saved rows keep their RNo so their barcodes stay
                    // linked. New rows (RNo 0) are numbered after `_maxRNo`. For example, with
                    // `_maxRNo` = 7, two new rows get 8 and 9. In every other case rows are
                    // renumbered 1..n in grid order.
                    if (editMode && LoginUserOptions.EnableRMA)
                    {
                        if (item.RNo == 0)
                        {
                            rNo = rNo + 1;
                            item.RNo = rNo;
                        }
                    }
                    else
                    {
                        item.RNo = count;
                    }
                    // Expiry is kept to month precision and stored as the last day of that month.
                    // For example, 15 Mar 2025 becomes "03-2025", then 1 Mar, then 31 Mar 2025.
                    // Parsing "MM-yyyy" back relies on the current culture accepting a month-year
                    // string.
                    var expiryDateStr = item.ExpiryDate.ToString("MM-yyyy");
                    var cuurentDateTime = Convert.ToDateTime(expiryDateStr);

                    // The 01-1800 value is passed through as 1 Jan 1800 rather than moved to month
                    // end.
                    if (expiryDateStr == "01-1800")
                        item.ExpiryDate = Convert.ToDateTime("01-01-1800");
                    else
                    {
                        var firstDayOfMonth = new DateTime(cuurentDateTime.Year, cuurentDateTime.Month, 1);
                        // For example, an expiry in February 2024 becomes 1 Feb 2024, then 1 Mar
                        // 2024, then 29 Feb 2024. AddMonths and AddDays give the right last day
                        // for every month length, leap years included.
                        item.ExpiryDate = firstDayOfMonth.AddMonths(1).AddDays(-1);
                    }

                    // Several generic columns carry this screen's fields: ProfitCentreId holds
                    // ManualBarcode, CostCentreId holds IsUnique, AreaId/BeatId/RouteId hold
                    // Brand/Category/SubCategory, and Narration2/Narration3 hold
                    // PartNo2/ConsignmentNo. BodyFillingValues reads them back from the same
                    // attributes, so both sides must change together.
                    XElement productsData = new XElement("ProductsData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", item.RNo),
                                            new XAttribute("PendingId", 0),
                                            new XAttribute("ProductId", item.Product.Id),
                                            new XAttribute("ContraAccountId", item.Supplier.Id),
                                            new XAttribute("UnitId", item.Unit.Id),
                                            new XAttribute("Qty", item.Qty),
                                            new XAttribute("CF", item.CF),
                                            new XAttribute("FreeUnitId", 0),
                                            new XAttribute("FreeQty", 0),
                                            new XAttribute("FreeCF", 0),                                            
                                            new XAttribute("MRP", item.MRP),
                                            new XAttribute("MRPAmount", item.MRPAmount),
                                            new XAttribute("Rate", item.Rate),
                                            new XAttribute("Gross", item.Gross),
                                            new XAttribute("DiscRate", 0),
                                            new XAttribute("Disc", 0),
                                            new XAttribute("AddlDiscRate", 0),
                                            new XAttribute("AddlDisc", 0),
                                            new XAttribute("GrossMinusDisc", 0),
                                            new XAttribute("AssVal", 0),
                                            new XAttribute("ServiceTaxRate", 0),
                                            new XAttribute("ServiceTax", 0),
                                            new XAttribute("BEDRate", 0),
                                            new XAttribute("BED", 0),
                                            new XAttribute("EdCessRate", 0),
                                            new XAttribute("EdCess", 0),
                                            new XAttribute("SHEdCessRate", 0),
                                            new XAttribute("SHEdCess", 0),
                                            new XAttribute("CSTRate", 0),
                                            new XAttribute("CST", 0),
                                            new XAttribute("VATRate", 0),
                                            new XAttribute("VAT", 0),
                                            new XAttribute("Net", item.Gross),
                                            new XAttribute("ExecutiveId", item.Executive.Id),
                                            new XAttribute("DepartmentId", 0),
                                            new XAttribute("DivisionId", 0),
                                            new XAttribute("ProjectId", 0), 
                                            new XAttribute("ProfitCentreId", item.ManualBarcode),
                                            new XAttribute("CostCentreId", item.IsUnique),
                                            new XAttribute("BinId", item.StorageBin.Id), 
                                            new XAttribute("WarehouseId", 0),
                                            new XAttribute("AreaId", item.Brand.Id),
                                            new XAttribute("BeatId", item.Category.Id),
                                            new XAttribute("RouteId", item.SubCategory.Id),
                                            new XAttribute("LocationId", 0), 
                                            new XAttribute("AgentId", 0),
                                            new XAttribute("TransporterId", 0),
                                            new XAttribute("LineInfo", item.LineInfo),
                                            new XAttribute("SizeId", item.Size.Id), 
                                            new XAttribute("ColorId", item.Color.Id), 
                                            new XAttribute("DueDate", DateTime.Now),
                                            new XAttribute("Narration1", item.Narration1),
                                            new XAttribute("Narration2", item.PartNo2),
                                            new XAttribute("Narration3", item.ConsignmentNo),
                                            new XAttribute("Narration4", item.Narration4),
                                            new XAttribute("Narration5", item.Narration5),
                                            new XAttribute("Date1", item.ExpiryDateAsString),
                                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("CustomsDutyRate", 0),
                                            new XAttribute("CustomsDuty", 0),
                                            new XAttribute("AddlDutyRate", 0),
                                            new XAttribute("AddlDuty", 0),
                                            new XAttribute("TypeId", item.Type.Id), 
                                            new XAttribute("SubTypeId", item.SubType.Id), 
                                            new XAttribute("StyleId", item.Style.Id), 
                                            new XAttribute("VariantId", item.Variant.Id),  
                                            new XAttribute("MarginRate", item.MarginPercentage), 
                                            new XAttribute("SDiscRate", item.SaleDiscPercentage),
                                            new XAttribute("RackId", item.Rack.Id), 
                                            new XAttribute("StyleNo", item.StyleNo), 
                                            new XAttribute("UPLUG", 0));

                    // Net is written equal to Gross because every discount and tax attribute on
                    // the row is 0. FreeQty, FreeCF and the duty fields are fixed at 0, and Date2,
                    // Date3 and DueDate use the current date.
                    retVal.Add(productsData);
                }
            }

            return retVal;
        }
        #endregion

        #region GetStockLedgerDataXElementRowWiseForInputForOS() Methods
        public XElement GetStockLedgerDataXElementRowWiseForInputForOS(Boolean editMode)
        {
            // Holds one child per filled row, so its child count matches the Products element even
            // when some products are non-inventory.
            XElement retVal = new XElement("StockLedger");
            int count = 0;

            foreach (MedicinesOpeningStockBodyData item in _bodyDataSource)
            {
                if (count < (_bodyDataSource.Count - 1))
                {
                    count++;

                    // Ledger rows are dated with the as-at date, not the voucher date. Quantity
                    // goes in base units (QtyInBase) and value as Gross, as input only, with
                    // output left at zero. Rows reuse the RNo assigned by
                    // GetProductsDataXElementRowWise, so that method must run first.
                    XElement stockLedgetDataForInput = GetStockLedgerDataXelement(_menuItemId, _transId, item.RNo, _headerData.AsAtDateAsString,
                                                   _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, item.QtyInBase, item.Gross,
                                                   0, 0, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id,0, string.Empty, 0);

                    retVal.Add(stockLedgetDataForInput);
                }
            }

            return retVal;
        }
        #endregion

        #region GetStockLedgerDataXelement() Method
        /// <summary>
        /// Builds one stock ledger entry from explicit arguments rather than from a grid row, so
        /// the caller chooses the RNo, date, quantities and values. Grid saves call it with input
        /// quantity and value only, leaving output at 0.
        /// </summary>
        public XElement GetStockLedgerDataXelement(int menuItemId, long transId, int rno, string dateAsString,
                                                   long branchId, long locationId, long productId, decimal inputQty, decimal inputValue,
                                                   decimal outputQty, decimal outputValue, long sizeId, long colorId ,long bindId, long batchId, string serialNo, int TabId)
        {
            // Only inventory products (type 0) get a StockLedgerData row. Any other product yields
            // an empty NonInventoryData element, which is still added to the StockLedger parent by
            // the caller.
            int productServiceType = new ListHelper().CheckProductIsInventoryOrNonInventory(productId);

            //following if block is for excluding non-inventory items
            if (productServiceType == 0)
            {
                XElement retVal = new XElement("StockLedgerData",
                                new XAttribute("MenuItemId", menuItemId),
                                new XAttribute("TransId", transId),
                                new XAttribute("RNo", rno),
                                new XAttribute("Date", dateAsString),
                                new XAttribute("BranchId", branchId),
                                new XAttribute("LocationId", locationId),
                                new XAttribute("ProductId", productId),
                                new XAttribute("InputQty", inputQty),
                                new XAttribute("InputValue", inputValue),
                                new XAttribute("OutputQty", outputQty),
                                new XAttribute("OutputValue", outputValue),
                                new XAttribute("SizeId", sizeId),
                                new XAttribute("ColorId", colorId),
                                new XAttribute("BinId", bindId),
                                new XAttribute("BatchId", _headerData.CostCentre.Id),
                                new XAttribute("SerialNo", serialNo),
                                new XAttribute("TabId", TabId)
                                );

                return retVal;
            }
            else
            {
                return new XElement("NonInventoryData");
            }
        }
        #endregion

        #region GetStockValuationDataXElementRowWiseForInputForOS() Method
        public XElement GetStockValuationDataXElementRowWiseForInputForOS()
        {
            // This adds a VoucherDataHelper valuation element for every filled row, with no
            // inventory check in this class, unlike the stock ledger builder.
            XElement retVal = new XElement("StockValuation");
            int count = 0;

            foreach (MedicinesOpeningStockBodyData item in _bodyDataSource)
            {
                if (count < (_bodyDataSource.Count - 1))
                {
                    count++;

                    // The value is passed both in voucher currency (Gross) and converted by the
                    // header rate. For example, Gross 100 at ExchangeRate 1.5 gives 150. Like the
                    // stock ledger, this uses the as-at date and the RNo already assigned to each
                    // row.
                    XElement doStockValuation = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, item.RNo, _headerData.AsAtDateAsString,
                                                    _headerData.StorageBin.Id, item.Product.Id, item.QtyInBase, item.Gross, (item.Gross * _headerData.ExchangeRate),
                                                    0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate,0);

                    retVal.Add(doStockValuation);
                }
            }

            return retVal;
        }
        #endregion

        #region GetLedgerDataXElementRowWise() Method
        public XElement GetLedgerDataXElementRowWise()
        {
            // A single Ledger entry with index 1 covers the whole voucher, using ContraAccount and
            // Account from the header and amounts from the footer. Because the amount comes from
            // _summaryData rather than the rows, UpdateFooterData must have run after the last
            // grid change, or the posted amount will differ from the rows.
            XElement retVal = new XElement("Ledger");

            //for Amount To Debit Account
            new VoucherDataHelper().AddLedgerDataXElement(retVal, _menuItemId, _transId, 1, _headerData.AsAtDateAsString, _headerData.Branch.Id, _headerData.ContraAccount.Id, _headerData.Account.Id, _summaryData.Gross, 0, _headerData.Remarks, 0, _summaryData.GrossInCC,0);
           
            return retVal;
        }
        #endregion

        #region GetDocumentAttachmentsDataXElement() Method
        public XElement GetDocumentAttachmentsDataXElement()
        {
            XElement retVal = new XElement("VoucherDocuments");

            // The element is written only when at least one of the three paths is set; otherwise
            // VoucherDocuments is left empty.
            if (!(string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1) && string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2) && string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3)))
            {
                // The application folder. Its length is how many leading characters are trimmed
                // from each stored path.
                var basePath = System.AppDomain.CurrentDomain.BaseDirectory;
                var tempPath1 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    // Paths are stored relative to the application folder by cutting off the base
                    // directory length. This assumes each path starts with that directory; a
                    // shorter path makes Remove throw.
                    tempPath1 = _documentAttachmentsData.DocumentPath1.Remove(0, basePath.Length);
                }
                var tempPath2 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    tempPath2 = _documentAttachmentsData.DocumentPath2.Remove(0, basePath.Length);
                }
                var tempPath3 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    tempPath3 = _documentAttachmentsData.DocumentPath3.Remove(0, basePath.Length);
                }
                // Unused slots are written as empty strings, and the DocumentPhoto attributes are
                // always empty. For example, a path made of the base directory plus
                // Documents\a.pdf is stored as Documents\a.pdf, which
                // DocumentAttachmentFillingProcess later prefixes with the base directory again.
                XElement productsData = new XElement("VoucherDocumentsData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("DocumentPath1", tempPath1),
                                        new XAttribute("DocumentPhoto1", ""),
                                        new XAttribute("DocumentPath2", tempPath2),
                                        new XAttribute("DocumentPhoto2", ""),
                                        new XAttribute("DocumentPath3", tempPath3),
                                        new XAttribute("DocumentPhoto3", ""));
                retVal.Add(productsData);
            }

            return retVal;
        }
        #endregion

        #region GetProductsBarcodeDataXElementRowWiseForRetailPurhaseVouchers() Method
        public XElement GetProductsBarcodeDataXElementRowWiseForRetailPurhaseVouchers()
        {
            VoucherDataHelper vouchersHelper = new VoucherDataHelper();
            // Used for new vouchers: barcodes link to rows by grid position, and only editable
            // barcodes are written. The edit-mode variant below links by RNo and writes every
            // barcode.
            XElement retVal = new XElement("AccountingBarcodes");
            int count = 0;
            // Here rNo is a barcode index across the whole voucher, not a row number. It restarts
            // at 0 on every call, so indexes depend only on the current grid contents.
            int rNo = 0;
            foreach (MedicinesOpeningStockBodyData item in _bodyDataSource)
            {
                if (count < (_bodyDataSource.Count - 1))
                {
                    count++;
                    // The product's base data is fetched once per filled row to decide whether its
                    // RMADataSource is written at all. A row whose product has no barcode type
                    // adds nothing, even if it holds barcode entries.
                    MstBaseUnitData productDt = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(productDt.IsSerialNoProduct))
                    {
                        foreach (RMAData rmaData in item.RMADataSource)
                        {
                            // The barcode index runs across all rows, not per row. For example, a
                            // row with 2 barcodes followed by a row with 3 gives indexes 1–5. The
                            // row link is the loop position `count`, which equals the RNo given to
                            // unedited rows in new mode.
                            rNo = rNo + 1;
                            // A barcode that is not editable still consumes an index number, so
                            // the emitted indexes can have gaps.
                            if (item.IsBarcodeEditable)
                            {
                                // The quantity per barcode comes from GetRMAQty. For example, a
                                // unique row whose barcode type is not a batch type, with three
                                // barcodes, writes three entries of quantity 1.
                                XElement accountingBarcodedt = vouchersHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, rNo, count, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, rmaData.SerialNo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, GetRMAQty(item.IsUnique, item.Qty, item.Product), 0, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRateInCC, _headerData.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, 0, item.SchemeQty, item.SchemeDiscRate);
                                retVal.Add(accountingBarcodedt);
                            }
                        }
                    }
                }
            }

            return retVal;
        }
        #endregion

        #region GetProductsBarcodeDataXElementRowWiseForRetailPurhaseVouchersEditMode() Methods
        public XElement GetProductsBarcodeDataXElementRowWiseForRetailPurhaseVouchersEditMode()
        {
            VoucherDataHelper vouchersHelper = new VoucherDataHelper();
            XElement retVal = new XElement("AccountingBarcodes");
            int count = 0;
            int rNo = 0;
            foreach (MedicinesOpeningStockBodyData item in _bodyDataSource)
            {
                if (count < (_bodyDataSource.Count - 1))
                {
                    count++;
                    MstBaseUnitData productDt = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(productDt.IsSerialNoProduct))
                    {
                        // Every barcode is written here, including ones not marked editable,
                        // unlike the new-voucher builder. The index still runs across all rows and
                        // restarts at 0 on each call.
                        foreach (RMAData rmaData in item.RMADataSource)
                        {
                            rNo = rNo + 1;
                            // In edit mode each barcode links to the row's existing RNo instead of
                            // its grid position, so barcodes stay with rows numbered after
                            // `_maxRNo`.
                            XElement accountingBarcodedt = vouchersHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, rNo, item.RNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, rmaData.SerialNo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, GetRMAQty(item.IsUnique, item.Qty, item.Product), 0, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRateInCC, _headerData.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, 0, item.SchemeQty, item.SchemeDiscRate);
                            retVal.Add(accountingBarcodedt);
                        }
                    }
                }
            }

            return retVal;
        }
        #endregion

        #region GetBarcodeAttributesDataXElement() Method
        public XElement GetBarcodeAttributesDataXElement()
        {
            VoucherDataHelper vouchersHelper = new VoucherDataHelper();
            XElement retVal = new XElement("BarcodeAttributes");
            int count = 0;
            // Tracks the serial numbers already written during this call. List.Contains uses
            // exact, case-sensitive string comparison, so serials that differ only in letter case
            // get separate entries.
            List<string> duplicateBarcode = new List<string>();
            foreach (MedicinesOpeningStockBodyData item in _bodyDataSource)
            {
                if (count < (_bodyDataSource.Count - 1))
                {
                    count++;
                    MstBaseUnitData productDt = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    // IsBarcodeEditable is not checked here, unlike the import attribute builder,
                    // so every barcode on a barcode-type row is considered.
                    if (bvh.ValidationForAllBarcodeTypes(productDt.IsSerialNoProduct))
                    {
                        foreach (RMAData rmaData in item.RMADataSource)
                        {
                            // A serial number used on several rows gets only one attributes entry,
                            // taken from the first row that carries it.
                            if (!duplicateBarcode.Contains(rmaData.SerialNo))
                            {
                                XElement barcodeAttributedt = vouchersHelper.GetBarcodeAttributesXelementData(rmaData.SerialNo, item.Supplier.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, item.ConsignmentNo, item.PartNo2, item.RatioWithVAT, item.RatioWithoutVAT, _headerData.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id);

                                retVal.Add(barcodeAttributedt);
                                duplicateBarcode.Add(rmaData.SerialNo);
                            }
                        }
                    }
                }
            }

            return retVal;
        }
        #endregion

        #region GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfRetailPurhaseVouchers() Method
        public XElement GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfRetailPurhaseVouchers()
        {
            VoucherDataHelper vouchersHelper = new VoucherDataHelper();
            // One margin element per filled row, whether or not the product uses barcodes. The RNo
            // must already have been assigned by the products builder.
            XElement retVal = new XElement("ProductsMarginDetails");
            int count = 0;
            foreach (MedicinesOpeningStockBodyData item in _bodyDataSource)
            {
                if (count < (_bodyDataSource.Count - 1))
                {
                    count++;

                    // Margin rows are keyed by the RNo already set on each body row;
                    // BodyFillingMarginDetailsValues matches on that key when reloading.
                    XElement dtMarginProductsDt = vouchersHelper.GetProductMarginsXelementData(_menuItemId, _transId, item.RNo, string.Empty, 0, 0, item.PRate, item.SalesRate, 0, item.SalesRateInCC, item.RatioWithVAT, item.RatioWithoutVAT, 0, 0);
                    retVal.Add(dtMarginProductsDt);
                }
            }

            return retVal;
        }
        #endregion

        #region GetRMAQty(int isUnique, decimal qty, CommonMstData product) Method
        /// <summary>
        /// Barcode quantity per serial: for a unique product, a batch-type barcode takes the row
        /// Qty and any other type takes 1. A non-unique product always takes the row Qty.
        /// </summary>
        public decimal GetRMAQty(int isUnique, decimal qty, CommonMstData product)
        {
            if (isUnique.Equals(1))
            {
                MstBaseUnitData productDt = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                // For example, a unique row with Qty 5 returns 5 when the product's barcode type
                // is a batch type and 1 otherwise. A non-unique row with Qty 5 returns 5 with no
                // product lookup at all.
                if (bvh.ValidationForBatchBarcodeTypes(productDt.IsSerialNoProduct))
                    return qty;
                else
                    return 1;
            }
            return qty;
        }
        #endregion

        #region FillValuesOfTheTransactionForTheEditedVoucherNo() Methods
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, Boolean editMode)
        {
            // Forwards to FillingValuesForServer with the same arguments.
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }
        #endregion

        #region FillingValuesForServer() Method
        /// <summary>
        /// Sections are applied in document order. The header is applied only when `requiredClear`
        /// is set, so appending rows leaves the current header untouched. Products must come before
        /// ProductsMarginDetails, because margins are matched to rows by RNo and find nothing
        /// otherwise.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // The expected shape is two levels deep: the root's children are containers, and their
            // children are the named sections. Sections with any other name are skipped without
            // error.
            foreach (XElement kvDataXEle in editedDataXEle.Elements())
            {
                foreach (XElement xEle in kvDataXEle.Elements())
                {
                    if (xEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(xEle, editMode);
                        }
                    }
                    else if (xEle.Name.ToString() == "Products")
                    {
                        // With requiredClear set, the Header section must come before Products in
                        // the document, because BodyFillingValues reads the header branch,
                        // location, bin and exchange rate. Otherwise the rows use whatever header
                        // values are already on screen.
                        BodyFillingValues(xEle, requiredClear);
                        // Totals are recomputed after both the product and margin sections so the
                        // footer reflects the reloaded values.
                        UpdateFooterData();
                    }
                    else if (xEle.Name.ToString() == "ProductsMarginDetails")
                    {
                        BodyFillingMarginDetailsValues(xEle);
                        UpdateFooterData();
                    }
                    else if (xEle.Name.ToString() == "VoucherDocuments")
                    {
                        // Attachments are wiped first so paths from the previous voucher do not
                        // survive when the reloaded one has fewer.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(xEle);
                    }
                }
            }
        }
        #endregion

        #region DocumentAttachmentFillingProcess Method
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            // Each VoucherDocumentsData child overwrites the slots it sets, and an empty attribute
            // leaves its slot as DocumentAttachmentClearProcess left it. All three DocumentPath
            // attributes must be present, because each is read through Attribute(...).Value.
            foreach (XElement VoucherDocs in XEle.Elements())
            {
                var basePath = System.AppDomain.CurrentDomain.BaseDirectory;

                DirectoryInfo dir = new DirectoryInfo(basePath);

                // The base directory is created if missing before the attachment paths are rebuilt
                // against it.
                if (!dir.Exists)
                    dir.Create();

                // The stored relative path is re-rooted under the application folder for
                // DocumentPath*. DocPath* keeps a display form with the 10-character "Documents\"
                // prefix removed.
                if (!string.IsNullOrEmpty(VoucherDocs.Attribute("DocumentPath1").Value))
                {
                    _documentAttachmentsData.DocPath1 = VoucherDocs.Attribute("DocumentPath1").Value;
                    if(_documentAttachmentsData.DocPath1.Contains(@"Documents\"))
                        _documentAttachmentsData.DocPath1= _documentAttachmentsData.DocPath1.Remove(0, 10);
                    // The full path is the base directory followed by the stored value, which
                    // reverses the trim done in GetDocumentAttachmentsDataXElement.
                    _documentAttachmentsData.DocumentPath1 = basePath + VoucherDocs.Attribute("DocumentPath1").Value;            
                }
                if (!string.IsNullOrEmpty(VoucherDocs.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocPath2 = VoucherDocs.Attribute("DocumentPath2").Value;
                    if (_documentAttachmentsData.DocPath2.Contains(@"Documents\"))
                        _documentAttachmentsData.DocPath2 = _documentAttachmentsData.DocPath2.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath2 = basePath + VoucherDocs.Attribute("DocumentPath2").Value;                
                }
                if (!string.IsNullOrEmpty(VoucherDocs.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocPath3 = VoucherDocs.Attribute("DocumentPath3").Value;
                    if (_documentAttachmentsData.DocPath3.Contains(@"Documents\"))
                        _documentAttachmentsData.DocPath3 = _documentAttachmentsData.DocPath3.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath3 = basePath + VoucherDocs.Attribute("DocumentPath3").Value;
                }
            }
        }
        #endregion

        #region HeaderFillingValues Method
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // A Header with several HeaderData children ends with the values of the last one.
            // TransId and Date in edit mode, and BranchId, LocationId, CurrencyId,
            // ExchangeRateTypeId, ExchangeRate, AccountId, ContraAccountId, PriceListId,
            // VoucherTypeId, ExecutiveId, RefBillNo, RefBillDate and Remarks in every mode, are
            // read without a null check and must be present.
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // Edit mode keeps the saved TransId and date so saving updates the same voucher.
                // Otherwise the data is copied into a new voucher with TransId 0 and today's date.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                CommonMstData _retVal = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                // Branch, Account and ContraAccount are read from the database and then checked
                // against the current list. The other masters are taken directly by id.
                _headerData.Branch = lh.ValidateWithGivenIdAndList(_retVal, BranchList);
                _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(headerDataXEle.Attribute("ExchangeRateTypeId").Value);
                // ExchangeRate is parsed with Convert.ToDecimal under the current culture.
                // BodyFillingValues multiplies each row's Gross by it, so it must be set before
                // the products load.
                _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);

                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                    // EditBinId keeps the loaded bin id alongside StorageBin. Without a BinId
                    // attribute, both keep their current values.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }

                CommonMstData _account = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                _headerData.Account = lh.ValidateWithGivenIdAndList(_account, AccountList);
                CommonMstData _contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(_contraAccount, ContraAccountList);
                _headerData.PriceList = lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(headerDataXEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);

                // CostCentre is replaced only when the attribute exists. Otherwise the current
                // header value stays, and GetHeaderDataXElement reads its Id on the next save.
                if (headerDataXEle.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.GetCommonMstData(headerDataXEle.Attribute("CostCentreId").Value);

                if (headerDataXEle.Attribute("BEDAccountId") != null)
                {
                    // The policy is found by the id stored in BEDAccountId. If none matches, the
                    // current policy is left as it is.
                    List<BarcodePolicyMstData> barcodePolicyDatasList = BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BEDAccountId").Value))).ToList();
                    // When several policies share the id, the first in list order is taken.
                    if (barcodePolicyDatasList != null && barcodePolicyDatasList.Count > 0)
                    {
                        _headerData.BarcodePolicyData = barcodePolicyDatasList[0];
                    }
                }
                _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                // RefBillDate is parsed with Convert.ToDateTime, so the saved string must be in a
                // form the current culture accepts.
                _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);

                // Broker, Waybill, Vehicle, Driver and LRDate are optional. When absent they keep
                // their current values, so text from an earlier voucher stays unless
                // ClearingTextFields ran first.
                if (headerDataXEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = headerDataXEle.Attribute("Broker").Value;
                }
                if (headerDataXEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = headerDataXEle.Attribute("Waybill").Value;
                }
                if (headerDataXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = headerDataXEle.Attribute("Vehicle").Value;
                }
                if (headerDataXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                }
                if (headerDataXEle.Attribute("LRDate") != null)
                {
                    _headerData.AsAtDate = Convert.ToDateTime(headerDataXEle.Attribute("LRDate").Value);
                }
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;

                // Reverses the 0/1 encoding written by GetHeaderDataXElement: any nonzero value
                // becomes true.
                if (headerDataXEle.Attribute("DivisionId") != null)
                {
                    // For example, 1 or 5 gives true and 0 gives false. A non-numeric value throws
                    // from Convert.ToInt32.
                    _headerData.AMLTSR = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("DivisionId").Value));
                }
                if (headerDataXEle.Attribute("ProjectId") != null)
                {
                    _headerData.SMarkUp = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("ProjectId").Value));
                }
                if (headerDataXEle.Attribute("MRVNoId") != null)
                {
                    _headerData.FillSR = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("MRVNoId").Value));
                }
            }
        }
        #endregion

        #region BodyFillingValues Method
        private void BodyFillingValues(XElement productsXEle, bool clearingRequired)
        {
            // A full reload replaces every row. Otherwise only the trailing blank row is dropped,
            // the saved rows are appended, and a new blank row is added at the end.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // RemoveAt(Count - 1) needs at least one row. It drops the blank entry row, so the
                // saved rows are appended after the filled rows already in the grid.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            List<int> rNos = new List<int>();
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    // Each ProductsData element becomes a new row. Other element names under
                    // Products are ignored.
                    MedicinesOpeningStockBodyData data = new MedicinesOpeningStockBodyData(this);
                    // MRP and scheme fill stay off while fields are assigned, and are turned back
                    // on only after the row is fully built.
                    data.IsMRPFill = false;
                    data.IsSchemeQtyFill = false;
                    // RNo is kept as saved. BodyFillingMarginDetailsValues, the edit-mode products
                    // builder and the edit-mode barcode builder rely on it to link margins and
                    // barcodes back to this row.
                    data.RNo = Convert.ToInt32(productsDataXEle.Attribute("RNo").Value);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);

                    if (productsDataXEle.Attribute("ContraAccountId") != null)
                    {
                        CommonMstData _supplier = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                        // Without a ContraAccountId attribute, Supplier keeps the value the new
                        // row was constructed with.
                        data.Supplier = lh.ValidateWithGivenIdAndList(_supplier, SupplierAccountList);
                    }

                    data.Description = data.Product.Description;
                    // Balance uses the header's branch, location and bin, so the header must
                    // already be filled when products are loaded.
                    data.Balance = data.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                    data.ConsignmentNo = productsDataXEle.Attribute("Narration3").Value;
                    data.PartNo2 = productsDataXEle.Attribute("Narration2").Value;
                    data.Brand = lh.GetCommonMstData(productsDataXEle.Attribute("AreaId").Value);
                    data.Category = lh.GetCommonMstData(productsDataXEle.Attribute("BeatId").Value);
                    data.SubCategory = lh.GetCommonMstData(productsDataXEle.Attribute("RouteId").Value);
                    data.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                    data.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);
                    data.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                    // CF is read before Qty because ConversionQty below divides by it.
                    data.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);

                    if (productsDataXEle.Attribute("Date1") != null)
                        data.ExpiryDate = Convert.ToDateTime(productsDataXEle.Attribute("Date1").Value);

                    // Currency, purchase rate, sales rate and scheme values come from the first
                    // child element of the product row, when present.
                    if (productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 && productsDataXEle.Elements().ToList()[0].Attribute("CurrencyId") != null)
                        data.CurrencyId = Convert.ToInt64(productsDataXEle.Elements().ToList()[0].Attribute("CurrencyId").Value);

                    data.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                    // CF must be nonzero here. For example, Qty 24 with CF 12 gives ConversionQty
                    // 2 and QtyInBase back to 24.
                    data.ConversionQty = data.Qty / data.CF;
                    data.QtyInBase = data.ConversionQty * data.CF;

                    // Sums Qty over every saved row with the same product, color and size. For
                    // example, two rows of 10 and 5 each get PreviousQty 15.
                    data.PreviousQty = productsXEle.Elements().Where(x => x.Attribute("ProductId").Value.Equals(data.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(data.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(data.Size.Id.ToString())).Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value));

                    // Margin, transaction-level attributes, sale discount, ManualBarcode,
                    // IsUnique, rack and style number are read only when EnableRMA is on; with it
                    // off they keep the new row's defaults. When it is on, ProfitCentreId and
                    // CostCentreId must be present.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && !LoginUserOptions.EnableRatioWiseCalculations)
                        {
                            if (!LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                            {
                                // MarginRate is taken here only when sales-rate margin calculation
                                // is on, ratio-wise calculation is off, and neither garments nor
                                // footwear is enabled.
                                if (productsDataXEle.Attribute("MarginRate") != null)
                                    data.MarginPercentage = Convert.ToDecimal(productsDataXEle.Attribute("MarginRate").Value);
                            }
                        }

                        if (LoginUserOptions.EnableTransactionLevelProductAttributes)
                        {
                            if (productsDataXEle.Attribute("TypeId") != null)
                                data.Type = lh.GetCommonMstData(productsDataXEle.Attribute("TypeId").Value);
                            if (productsDataXEle.Attribute("SubTypeId") != null)
                                data.SubType = lh.GetCommonMstData(productsDataXEle.Attribute("SubTypeId").Value);
                            if (productsDataXEle.Attribute("StyleId") != null)
                                data.Style = lh.GetCommonMstData(productsDataXEle.Attribute("StyleId").Value);
                            if (productsDataXEle.Attribute("VariantId") != null)
                                data.Variant = lh.GetCommonMstData(productsDataXEle.Attribute("VariantId").Value);
                        }

                        // When SMarkUp is on, this overrides any MarginRate set by the option
                        // check above.
                        if (productsDataXEle.Attribute("MarginRate") != null && _headerData.SMarkUp)
                            data.MarginPercentage = Convert.ToDecimal(productsDataXEle.Attribute("MarginRate").Value);

                        if (productsDataXEle.Attribute("SDiscRate") != null)
                            data.SaleDiscPercentage = Convert.ToDecimal(productsDataXEle.Attribute("SDiscRate").Value);

                        data.ManualBarcode = Convert.ToInt32(productsDataXEle.Attribute("ProfitCentreId").Value);
                        data.IsUnique = Convert.ToInt32(productsDataXEle.Attribute("CostCentreId").Value);

                        // The rack is resolved against RacksLIst through
                        // GetCommonMstDataByGivenList, which receives the saved id as a string.
                        if (productsDataXEle.Attribute("RackId") != null)
                            data.Rack = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("RackId").Value, RacksLIst);

                        if (productsDataXEle.Attribute("StyleNo") != null)
                            data.StyleNo = productsDataXEle.Attribute("StyleNo").Value;
                    }

                    data.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                    // Both converted rates start from Rate. ConversionPRate is replaced below when
                    // a purchase rate is present on the child element.
                    data.ConversionRate = data.CF * data.Rate;
                    data.ConversionPRate = data.CF * data.Rate;

                    if (productsDataXEle.Attribute("MRP") != null)
                    {
                       data.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                    }

                    // For example, MRP 5 with CF 12 gives ConversionMRP 60. Without an MRP
                    // attribute, the row's current MRP is used.
                    data.ConversionMRP = data.CF * data.MRP;

                    // The first child is consulted for rates, but the RMA block below treats every
                    // child, that first one included, as a barcode entry.
                    if (productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 && productsDataXEle.Elements().ToList()[0].Attribute("PRate") != null)
                    {
                        data.PRate = Convert.ToDecimal(productsDataXEle.Elements().ToList()[0].Attribute("PRate").Value);
                        // For example, PRate 2.5 with CF 12 gives ConversionPRate 30, which
                        // replaces the CF * Rate value set above.
                        data.ConversionPRate = data.CF * data.PRate;
                    }
                    if (productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 && productsDataXEle.Elements().ToList()[0].Attribute("SalesRate") != null)
                    {
                        data.SalesRate = Convert.ToDecimal(productsDataXEle.Elements().ToList()[0].Attribute("SalesRate").Value);
                        data.ConversionSalesRate = data.CF * data.SalesRate;
                    }
                    if (productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 && productsDataXEle.Elements().ToList()[0].Attribute("SchemeQty") != null)
                        data.SchemeQty = Convert.ToDecimal(productsDataXEle.Elements().ToList()[0].Attribute("SchemeQty").Value);
                    if (productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 && productsDataXEle.Elements().ToList()[0].Attribute("SchemeDiscRate") != null)
                        data.SchemeDiscRate = Convert.ToDecimal(productsDataXEle.Elements().ToList()[0].Attribute("SchemeDiscRate").Value);

                    data.Gross = Convert.ToDecimal(productsDataXEle.Attribute("Gross").Value);
                    // For example, Gross 200 at ExchangeRate 1.5 gives GrossInCC 300. The rate
                    // comes from the header, so HeaderFillingValues must have run first for the
                    // converted value to match the saved voucher.
                    data.GrossInCC = data.Gross * _headerData.ExchangeRate;

                    // ExecutiveId and LineInfo are required attributes. The executive is taken by
                    // id from the saved row, not from the header.
                    data.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                    data.LineInfo = productsDataXEle.Attribute("LineInfo").Value;


                    if (productsDataXEle.Attribute("Narration1") != null)
                         data.Narration1 = productsDataXEle.Attribute("Narration1").Value;
                    if (productsDataXEle.Attribute("Narration4") != null)
                        data.Narration4 = productsDataXEle.Attribute("Narration4").Value;
                    if (productsDataXEle.Attribute("Narration5") != null)
                        data.Narration5 = productsDataXEle.Attribute("Narration5").Value;
                    if (productsDataXEle.Attribute("Date1") != null)
                    {
                        data.ExpiryDate = Convert.ToDateTime(productsDataXEle.Attribute("Date1").Value);
                    }

                    if (LoginUserOptions.EnableRMA)
                    {
                        if (productsDataXEle.HasElements)
                        {
                            // Every child element is taken as one scanned barcode, and its RNo is
                            // collected alongside.
                            foreach (XElement accountingBarcode in productsDataXEle.Elements())
                            {
                                // Each child must carry RNo and Barcode attributes; AvailableQty
                                // is optional.
                                rNos.Add(Convert.ToInt32(accountingBarcode.Attribute("RNo").Value));
                                RMAData barcodedt = new RMAData();
                                barcodedt.SerialNo = accountingBarcode.Attribute("Barcode").Value;
                                if (accountingBarcode.Attribute("AvailableQty") != null)
                                    barcodedt.ValidAvailableQty = Convert.ToDecimal(accountingBarcode.Attribute("AvailableQty").Value);
                                ExistedRMAsData rmaDt = new ExistedRMAsData();
                                rmaDt.ProductId = data.Product.Id;
                                rmaDt.Barcode = barcodedt.SerialNo;
                                if (data.IsUnique == 1)
                                    rmaDt.Qty = 1;
                                else
                                    rmaDt.Qty = data.Qty;

                                // The barcode entry added to the row gets only SerialNo and, when
                                // given, ValidAvailableQty.
                                data.RMADataSource.Add(barcodedt);
                            }
                        }
                    }


                    if (productsDataXEle.Attribute("AvailableQty") != null)
                    {
                        // The available quantity is scaled back to the row unit, and only when CF
                        // is positive so no division by zero occurs. For example, 36 available
                        // with CF 12 gives 3.
                        if (data.CF > 0)
                            data.ValidAvailableQty = Convert.ToDecimal(productsDataXEle.Attribute("AvailableQty").Value) / data.CF;
                    }
                    // The reloaded quantity is treated as already raised, which becomes the
                    // baseline for later edits.
                    data.PendingRaisedQty = data.Qty;
                    data.IsMRPFill = true;
                    data.IsSchemeQtyFill = true;
                    // Rows are appended in document order, after any rows kept by the non-clearing
                    // path.
                    _bodyDataSource.Add(data);
                }
            }

            // Restores the invariant that the grid ends with one blank entry row.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        #endregion

        #region BodyFillingMarginDetailsValues() Methods
        private void BodyFillingMarginDetailsValues(XElement productsXEle)
        {
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsMarginDetailsData")
                {
                    // An empty grid skips all work. Elements not named ProductsMarginDetailsData
                    // are ignored.
                    if (_bodyDataSource.Count > 0)
                    {
                        // Rows are matched by RNo. If no row matches, the margin entry is ignored,
                        // and if several match, only the last, most recently loaded one is updated.
                        List<MedicinesOpeningStockBodyData> result = _bodyDataSource.Where(x => x.RNo.Equals(Convert.ToInt32(productsDataXEle.Attribute("RNo").Value))).Reverse().ToList();
                        if (result.Count > 0)
                        {
                            // Attribute names map Rate to PRate, Add to RatioWithVAT, Less to
                            // RatioWithoutVAT and SalesRate to SalesRate. Each missing attribute
                            // leaves its field unchanged.
                            if (productsDataXEle.Attribute("Rate") != null)
                                result[0].PRate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);

                            if (productsDataXEle.Attribute("Add") != null)
                                result[0].RatioWithVAT = Convert.ToDecimal(productsDataXEle.Attribute("Add").Value);
                            if (productsDataXEle.Attribute("Less") != null)
                                result[0].RatioWithoutVAT = Convert.ToDecimal(productsDataXEle.Attribute("Less").Value);

                            if (productsDataXEle.Attribute("SalesRate") != null)
                            {
                                result[0].SalesRate = Convert.ToDecimal(productsDataXEle.Attribute("SalesRate").Value);                                
                            }
                            // MarginAmt fills SalesRateInCC only when transaction-level attributes
                            // are enabled.
                            if (LoginUserOptions.EnableTransactionLevelProductAttributes && productsDataXEle.Attribute("MarginAmt") != null)
                            {
                                result[0].SalesRateInCC = Convert.ToDecimal(productsDataXEle.Attribute("MarginAmt").Value);
                            }                            
                        }
                    }
                }
            }
        }
        #endregion

        #region AddNewRowToTheDataGridWithHeaderMstValues Method
        /// <summary>
        /// The new blank row inherits the header executive, so every row saved with an executive id
        /// defaults to the header value.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            MedicinesOpeningStockBodyData newRow = new MedicinesOpeningStockBodyData(this);            
            newRow.Executive = _headerData.Executive;  

            // Rows are always appended at the end, so this restores the trailing blank row after
            // the grid is cleared, after a load, or after the previous blank row is filled.
            _bodyDataSource.Add(newRow);
        }
        #endregion

        #region DependencyDataBindingProcess Method
        public void DependencyDataBindingProcess()
        {
            // Appends one row with the header executive, as
            // AddNewRowToTheDataGridWithHeaderMstValues does, without checking what the grid ends
            // with. Each call adds one more row.
            MedicinesOpeningStockBodyData newRow = new MedicinesOpeningStockBodyData(this);
            var executive = _headerData.Executive;
            newRow.Executive = executive;
            newRow.Executive.Name = executive.Name;
            _bodyDataSource.Add(newRow);
        }
        #endregion

        #region UpdateFooterData Method
        /// <summary>
        /// Totals are taken over every row, including the trailing blank row.
        /// </summary>
        public void UpdateFooterData()
        {
            // For example, filled rows with Qty 3 and 4 and a blank row with Qty 0 give a footer
            // Qty of 7.
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.ConversionQty = _bodyDataSource.Sum(x => x.ConversionQty);            
            _summaryData.UnitWeight = _bodyDataSource.Sum(x => x.UnitWeight);
            _summaryData.TotalWeight = _bodyDataSource.Sum(x => x.TotalWeight);
            // The Gross and GrossInCC set here are the amounts GetLedgerDataXElementRowWise posts.
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _summaryData.RatioWithVAT = _bodyDataSource.Sum(x => x.RatioWithVAT);
            _summaryData.RatioWithoutVAT = _bodyDataSource.Sum(x => x.RatioWithoutVAT);
        }
        #endregion

        #region ClearingProductsBodyValues Method
        /// <summary>
        /// Clearing always leaves one blank entry row, which the validation and XML builders rely
        /// on.
        /// </summary>
        public void ClearingProductsBodyValues()
        {
            // The grid is cleared first so that exactly one blank row remains afterwards.
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        #endregion

        #region DocumentAttachmentClearProcess Method
        private void DocumentAttachmentClearProcess()
        {
            // Every path group is reset for all three slots: DocumentPath, DestinationPath,
            // ImagePath and DocPath.
            _documentAttachmentsData.DocumentPath1 = string.Empty; _documentAttachmentsData.DocumentPath2 = string.Empty; _documentAttachmentsData.DocumentPath3 = string.Empty;
            _documentAttachmentsData.DestinationPath1 = string.Empty; _documentAttachmentsData.DestinationPath2 = string.Empty; _documentAttachmentsData.DestinationPath3 = string.Empty;
            _documentAttachmentsData.ImagePath1 = string.Empty; _documentAttachmentsData.ImagePath2 = string.Empty; _documentAttachmentsData.ImagePath3 = string.Empty;
            _documentAttachmentsData.DocPath1 = string.Empty; _documentAttachmentsData.DocPath2 = string.Empty; _documentAttachmentsData.DocPath3 = string.Empty;
        }
        #endregion

        #region ClearingTextFields() Method
        /// <summary>
        /// Resets only free-text header fields, the attachments and voucher numbering. Selected
        /// masters such as branch and location are kept for the next entry.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            DocumentAttachmentClearProcess();

            // VoucherSeries, VoucherNo and Import are reset with the text fields, while _transId
            // and the grid are left as they are.
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
        }
        #endregion

        #region Import Save Methods

        #region GetHeaderDataXElementForImportSave() Methods
        /// <summary>
        /// Header built for a bulk import. Date, account, voucher type, executive and the
        /// reference/transport fields come from the import row, while branch, location, currency,
        /// bin and policy come from the screen header.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(MedicinesOpeningStockBodyData data)
        {
            XElement retVal = new XElement("Header");

            // Compared with GetHeaderDataXElement, CostCentreId and MRVNoId are fixed at 0 here,
            // so FillSR is not saved. DivisionId and ProjectId still carry AMLTSR and SMarkUp, and
            // BEDAccountId still carries the header policy id.
            XElement headerData = new XElement("HeaderData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("Date", data.DateAsString),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("BranchId", _headerData.Branch.Id),
                            new XAttribute("LocationId", _headerData.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AccountId", data.Account.Id),
                            new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                            new XAttribute("VATAccountId", 0),
                            new XAttribute("RoundoffAccountId", 0),
                            new XAttribute("VoucherTypeId", data.VoucherType.Id),
                            new XAttribute("ExecutiveId", data.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", Convert.ToInt32(_headerData.AMLTSR)),
                            new XAttribute("ProjectId", Convert.ToInt32(_headerData.SMarkUp)),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("TaxTypeId", 0),
                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("OrderVNoId", 0),
                            new XAttribute("MRVNoId", 0),  
                            new XAttribute("RefBillNo", data.RefBillNo),
                            new XAttribute("RefBillDate", data.RefBillDateAsString),
                            new XAttribute("LRNo", string.Empty),
                            new XAttribute("LRDate", _headerData.AsAtDateAsString),
                            new XAttribute("Remarks", data.Remarks),
                            new XAttribute("CSTAccountId", 0),
                            new XAttribute("TaxClassId", 0),
                            new XAttribute("ServiceTaxAccountId", 0),
                            new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                            new XAttribute("EdCessAccountId", 0),
                            new XAttribute("SHEdCessAccountId", 0),
                            new XAttribute("Broker", data.Broker),
                            new XAttribute("Waybill", data.Waybill),
                            new XAttribute("Vehicle", data.Vehicle),
                            new XAttribute("Driver", data.Driver),
                            new XAttribute("CurrencyId", _headerData.Currency.Id),
                            new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                            new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("BRSStatus", string.Empty),
                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                            );

            retVal.Add(headerData);

            return retVal;
        }
        #endregion

        #region GetProductsDataXElementRowWiseForImportSave() Method
        /// <summary>
        /// The import list has no trailing blank row, so every row is written and numbered 1..n in
        /// list order. The stock, valuation, barcode and margin import builders number rows the
        /// same way, so they all stay in step.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<MedicinesOpeningStockBodyData> filterList)
        {
            XElement retVal = new XElement("Products");
            int count = 0;
            foreach (MedicinesOpeningStockBodyData item in filterList)
            {
                count = count + 1;
                // Unlike the grid builder, ExpiryDate is written as given, without moving to month
                // end. RNo is always renumbered 1..n, whatever the mode.
                item.RNo = count;
                XElement productsData = new XElement("ProductsData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("RNo", count),
                                        new XAttribute("PendingId", 0),
                                        new XAttribute("ProductId", item.Product.Id),
                                        new XAttribute("ContraAccountId", item.Supplier.Id),
                                        new XAttribute("UnitId", item.Unit.Id),
                                        new XAttribute("Qty", item.Qty),
                                        new XAttribute("CF", item.CF),
                                        new XAttribute("FreeUnitId", 0),
                                        new XAttribute("FreeQty", 0),
                                        new XAttribute("FreeCF", 0),
                                        new XAttribute("MRP", item.MRP),
                                        new XAttribute("MRPAmount", item.MRPAmount),
                                        new XAttribute("Rate", item.Rate),
                                        new XAttribute("Gross", item.Gross),
                                        new XAttribute("DiscRate", 0),
                                        new XAttribute("Disc", 0),
                                        new XAttribute("AddlDiscRate", 0),
                                        new XAttribute("AddlDisc", 0),
                                        new XAttribute("GrossMinusDisc", 0),
                                        new XAttribute("AssVal", 0),
                                        new XAttribute("ServiceTaxRate", 0),
                                        new XAttribute("ServiceTax", 0),
                                        new XAttribute("BEDRate", 0),
                                        new XAttribute("BED", 0),
                                        new XAttribute("EdCessRate", 0),
                                        new XAttribute("EdCess", 0),
                                        new XAttribute("SHEdCessRate", 0),
                                        new XAttribute("SHEdCess", 0),
                                        new XAttribute("CSTRate", 0),
                                        new XAttribute("CST", 0),
                                        new XAttribute("VATRate", 0),
                                        new XAttribute("VAT", 0),
                                        new XAttribute("Net", item.Gross),
                                        new XAttribute("ExecutiveId", item.Executive.Id),
                                        new XAttribute("DepartmentId", 0),
                                        new XAttribute("DivisionId", 0),
                                        new XAttribute("ProjectId", 0),
                                        new XAttribute("ProfitCentreId", item.ManualBarcode),
                                        new XAttribute("CostCentreId", item.IsUnique),
                                        new XAttribute("BinId", item.StorageBin.Id),
                                        new XAttribute("WarehouseId", 0),
                                        new XAttribute("AreaId", item.Brand.Id),
                                        new XAttribute("BeatId", item.Category.Id),
                                        new XAttribute("RouteId", item.SubCategory.Id),
                                        new XAttribute("LocationId", 0),
                                        new XAttribute("AgentId", 0),
                                        new XAttribute("TransporterId", 0),
                                        new XAttribute("LineInfo", item.LineInfo),
                                        new XAttribute("SizeId", item.Size.Id),
                                        new XAttribute("ColorId", item.Color.Id),
                                        new XAttribute("DueDate", DateTime.Now),
                                        new XAttribute("Narration1", item.Narration1),
                                        new XAttribute("Narration2", item.PartNo2),
                                        new XAttribute("Narration3", item.ConsignmentNo),
                                        new XAttribute("Narration4", item.Narration4),
                                        new XAttribute("Narration5", item.Narration5),
                                        new XAttribute("Date1", item.ExpiryDateAsString),
                                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("CustomsDutyRate", 0),
                                        new XAttribute("CustomsDuty", 0),
                                        new XAttribute("AddlDutyRate", 0),
                                        new XAttribute("AddlDuty", 0),
                                        new XAttribute("TypeId", item.Type.Id),
                                        new XAttribute("SubTypeId", item.SubType.Id),
                                        new XAttribute("StyleId", item.Style.Id),
                                        new XAttribute("VariantId", item.Variant.Id),
                                        new XAttribute("MarginRate", item.MarginPercentage),
                                        new XAttribute("SDiscRate", item.SaleDiscPercentage),
                                        new XAttribute("RackId", item.Rack.Id),
                                        new XAttribute("StyleNo", item.StyleNo),
                                        new XAttribute("UPLUG", 0));

                retVal.Add(productsData);
            }

            return retVal;
        }
        #endregion

        #region GetStockLedgerDataXElementRowWiseForInputForOSForImportSave() Method
        public XElement GetStockLedgerDataXElementRowWiseForInputForOSForImportSave(List<MedicinesOpeningStockBodyData> filterList)
        {
            XElement retVal = new XElement("StockLedger");
            int count = 0;

            foreach (MedicinesOpeningStockBodyData item in filterList)
            {
                count = count + 1;
                // Uses VoucherDataHelper.GetStockLedgerDataXElement rather than this class's
                // GetStockLedgerDataXelement. The row number is count, which matches the RNo given
                // by the import products builder.
                XElement stockLedgetDataForInput = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, count, _headerData.AsAtDateAsString,
                                                   _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, item.QtyInBase, item.Gross,
                                                   0, 0, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                retVal.Add(stockLedgetDataForInput);
            }

            return retVal;
        }
        #endregion

        #region GetStockValuationDataXElementRowWiseForInputForOSForImportSave() Method
        public XElement GetStockValuationDataXElementRowWiseForInputForOSForImportSave(List<MedicinesOpeningStockBodyData> filterList)
        {
            XElement retVal = new XElement("StockValuation");
            int count = 0;

            foreach (MedicinesOpeningStockBodyData item in filterList)
            {
                count = count + 1;

                // The converted value is Gross times the header ExchangeRate, as in the grid
                // builder. For example, Gross 80 at rate 1.25 gives 100.
                XElement doStockValuation = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, count, _headerData.AsAtDateAsString,
                                                    _headerData.StorageBin.Id, item.Product.Id, item.QtyInBase, item.Gross, (item.Gross * _headerData.ExchangeRate),
                                                    0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                retVal.Add(doStockValuation);
            }

            return retVal;
        }
        #endregion

        #region GetProductsBarcodeDataXElementRowWiseForImportSave() Method
        public XElement GetProductsBarcodeDataXElementRowWiseForImportSave(List<MedicinesOpeningStockBodyData> filterList)
        {
            VoucherDataHelper vouchersHelper = new VoucherDataHelper();
            XElement retVal = new XElement("AccountingBarcodes");
            int count = 0;
            // indexCount numbers barcodes across all imported rows, while count gives the row. For
            // example, rows with 2 and 1 barcodes give indexes 1, 2 and 3, linked to rows 1, 1 and
            // 2.
            int indexCount = 0;
            foreach (MedicinesOpeningStockBodyData item in filterList)
            {
                // `count` never reaches `filterList.Count` inside the loop, so every imported row
                // is processed. `count` is then the 1-based row number used as the row link.
                if (count < filterList.Count)
                {
                    count++;
                    MstBaseUnitData productDt = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(productDt.IsSerialNoProduct))
                    {
                        // There is no IsBarcodeEditable check here, so every barcode on a
                        // barcode-type row is written.
                        foreach (RMAData rmaData in item.RMADataSource)
                        {
                            indexCount = indexCount + 1;
                            XElement accountingBarcodedt = vouchersHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, indexCount, count, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, rmaData.SerialNo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, GetRMAQty(item.IsUnique, item.Qty, item.Product), 0, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, _headerData.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, 0, item.SchemeQty, item.SchemeDiscRate);
                            retVal.Add(accountingBarcodedt);
                        }

                    }
                }
            }

            return retVal;
        }
        #endregion

        #region GetBarcodeAttributesDataXElementForImporting() Method
        public XElement GetBarcodeAttributesDataXElementForImporting(List<MedicinesOpeningStockBodyData> filterList)
        {
            VoucherDataHelper vouchersHelper = new VoucherDataHelper();
            XElement retVal = new XElement("BarcodeAttributes");
            int count = 0;
            List<string> duplicateBarcode = new List<string>();
            foreach (MedicinesOpeningStockBodyData item in filterList)
            {
                if (count < filterList.Count)
                {
                    count++;
                    MstBaseUnitData productDt = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(productDt.IsSerialNoProduct))
                    {
                        foreach (RMAData rmaData in item.RMADataSource)
                        {
                            // Only editable barcodes get attribute rows on import, with one entry
                            // per serial number.
                            if (item.IsBarcodeEditable)
                            {
                                if (!duplicateBarcode.Contains(rmaData.SerialNo))
                                {
                                    XElement barcodeAttributedt = vouchersHelper.GetBarcodeAttributesXelementData(rmaData.SerialNo, item.Supplier.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, item.ConsignmentNo, item.PartNo2, item.RatioWithVAT, item.RatioWithoutVAT, _headerData.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id);

                                    retVal.Add(barcodeAttributedt);
                                    duplicateBarcode.Add(rmaData.SerialNo);
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }
        #endregion

        #region GetProductsBarcodeDataXElementRowWiseForMarginDetailsForImportSave() Method
        public XElement GetProductsBarcodeDataXElementRowWiseForMarginDetailsForImportSave(List<MedicinesOpeningStockBodyData> filterList)
        {
            VoucherDataHelper vouchersHelper = new VoucherDataHelper();
            XElement retVal = new XElement("ProductsMarginDetails");
            int count = 0;
            foreach (MedicinesOpeningStockBodyData item in filterList)
            {
                count = count + 1;
                // Sets RNo again with the same numbering as
                // GetProductsDataXElementRowWiseForImportSave, so margins match their rows.
                item.RNo = count;

                // Each imported row gets one margin element, built from its PRate, SalesRate,
                // SalesRateInCC and the two ratios.
                XElement dtMarginProductsDt = vouchersHelper.GetProductMarginsXelementData(_menuItemId, _transId, count, string.Empty, 0, 0, item.PRate, item.SalesRate, 0, item.SalesRateInCC, item.RatioWithVAT, item.RatioWithoutVAT, 0, 0);
                retVal.Add(dtMarginProductsDt);
            }

            return retVal;
        }
        #endregion

        #endregion


        #region barcode Related Methods

        #region Common Barcode Related Methods

        #region AddRMADatatoDataGridPV(XElement xele) Method        
        /// <summary>
        /// Handles one scanned barcode. A matching row gets its Qty raised by 1; otherwise the
        /// blank last row is filled from the scan and a new blank row is appended.
        /// </summary>
        public void AddRMADatatoDataGridPV(XElement xele)
        {
            // Declared outside the try so the catch can turn the fill flags back on for the row
            // being edited.
            MedicinesOpeningStockBodyData data = null;
            try
            {
                // The last row is always the blank entry row that a new scan fills.
                data = _bodyDataSource[_bodyDataSource.Count - 1];
                if (data != null)
                {
                    // MRP and scheme fill are paused while scanned values are copied in. They are
                    // turned back on once the row is complete or an error is caught.
                    data.IsMRPFill = false;
                    data.IsSchemeQtyFill = false;
                    CommonMstData _product = new CommonMstData();
                    CommonMstData _unit = new CommonMstData();

                    if (xele.Attribute("ProductId") != null)
                        _product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("UnitId") != null)
                        _unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    // A unit given by name wins over UnitId because it is read second. With
                    // neither present, the product's base unit is used.
                    if (xele.Attribute("Unit") != null)
                        _unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    // Nothing is added when the scan does not resolve to a product with Id above
                    // 0.
                    if (_product.Id > 0)
                    {
                        MstBaseUnitData dt = _mph.GetMstBaseUnitDataByGivenId(_product.Id);
                        if (_unit.Id == 0)
                        {
                            _unit = dt.BaseUnit;
                        }

                        List<MedicinesOpeningStockBodyData> _result = new List<MedicinesOpeningStockBodyData>();
                        // In these modes a scan adds to an existing row only if MRP, rates,
                        // expiry, margins and the other attributes all match as well. Otherwise
                        // the match is on product, unit, barcode (case-insensitive), color, size,
                        // rack and style number.
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(dt.IsSerialNoProduct))
                        {
                            // Here Barcode, MRP, PRate, SalesRate, ExpiryDate, MarginRate and
                            // SDiscRate must all be present. A missing one throws once a row
                            // matches the earlier conditions, ending in the message box. For
                            // example, a row with the same product and barcode but MRP 120 against
                            // a scanned 125 does not match, so the scan fills the blank row.
                            _result = _bodyDataSource.Where(x => x.Product.Id.Equals(_product.Id) && x.Unit.Id.Equals(_unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                                            && x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) && x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value))
                                                            && x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value)) && x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date)
                                                            && x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value)) && x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value))
                                                            && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))).ToList();
                        }                        
                        else
                        {
                            // Only Barcode is required here. ColorId, SizeId, RackId and StyleNo
                            // narrow the match only when present, and letter case is ignored for
                            // barcode and style number.
                            _result = _bodyDataSource.Where(x => x.Product.Id.Equals(_product.Id) && x.Unit.Id.Equals(_unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))).ToList();
                        }

                        if (_result != null && _result.Count > 0)
                        {
                            // The matching row's quantity is raised by one and the scan field is
                            // cleared, with no new barcode entry added to the row.
                            _result[0].Qty += 1;
                            _headerData.SerialNo = string.Empty;
                        }
                        else
                        {
                            // With no match, the blank last row is filled in place from the scan,
                            // and each optional attribute is applied only when present.
                            data.Product = _product;

                            // A unit with Id 0 is not assigned, so the row keeps its existing
                            // unit.
                            if (_unit.Id > 0)
                                data.Unit = _unit;

                            if (xele.Attribute("ColorId") != null)
                                data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null)
                                data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null)
                                data.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null)
                                data.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null)
                                data.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("ConsignmentNo") != null)
                                data.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null)
                                data.PartNo2 = xele.Attribute("PartNo2").Value;

                            // The presence of PQty sets the quantity to 1; its value is not read.
                            if (xele.Attribute("PQty") != null)
                                data.Qty = 1;

                            if (xele.Attribute("Rate") != null)
                                data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);

                            // Scanned barcode-type products are marked as manual, non-unique
                            // barcodes.
                            if (bvh.ValidationForAllBarcodeTypes(dt.IsSerialNoProduct))
                            {
                                data.ManualBarcode = 1;
                                data.IsUnique = 0;
                            }

                            if (xele.Attribute("Barcode") != null)
                                data.LineInfo = xele.Attribute("Barcode").Value;

                            if (xele.Attribute("AddlCommissionRate") != null)
                                data.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);

                            if (xele.Attribute("MRP") != null)
                            {

                                data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                            if (xele.Attribute("RatioWithVAT") != null)
                            {

                                data.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            }

                            if (xele.Attribute("RatioWithoutVAT") != null)
                            {

                                data.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            }

                            if (xele.Attribute("SalesRate") != null)
                            {

                                data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }

                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                            }

                            if (xele.Attribute("RackId") != null)
                                data.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                            if (xele.Attribute("StyleNo") != null)
                                data.StyleNo = xele.Attribute("StyleNo").Value;

                            // The fetched MRP replaces any MRP from the scan when FetchMRP is on,
                            // and falls to 0 if nothing is found.
                            if (_headerData.FetchMRP)
                            {
                                data.MRP = FetchLatestMRPByAttributes(data);
                            }
                            // With FillSR on, the latest scheme values overwrite SchemeQty and
                            // SchemeDiscRate on the row.
                            if (_headerData.FillSR)
                                FetchLatestSchemeQtyByAttributes(data);

                            data.IsMRPFill = true;
                            data.IsSchemeQtyFill = true;
                            RMAData barcodedt = new RMAData();
                            // Barcode is read here without a null check, so a scan without it
                            // throws at this point and is reported by the catch.
                            barcodedt.SerialNo = xele.Attribute("Barcode").Value;
                            data.RMADataSource.Add(barcodedt);
                            // The scanned serial is stored on the row before the next blank row is
                            // appended.
                            AddNewRowToTheDataGridWithHeaderMstValues();

                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // data stays null when reading the last row itself fails, for example on an empty
                // grid. Only a row actually being edited gets its flags restored.
                if (data != null)
                {
                    data.IsMRPFill = true;
                    data.IsSchemeQtyFill = true;
                }
                // The error is shown with the exception message instead of being rethrown, so
                // callers see no exception.
                BrivaVio.DataLibCustomMessageBox messageBox = new BrivaVio.DataLibCustomMessageBox(BrivaVio.MessageType.Info, "The scanned item could not be added: " + ex.Message);
                messageBox.ShowDialog();
            }
        }
        #endregion

        #region AddProductDatatoDataGrid() Method     
        /// <summary>
        /// A product picked in the header adds 1 to an existing row of that product in its base
        /// unit, or fills the blank last row. The header product is then cleared for the next pick.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            // _headerData.Product must be set, because its Id is read before any check.
            MstBaseUnitData _dt = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id);
            // Only rows in the product's base unit match. For example, a row of the same product
            // entered in another unit is ignored, and the blank row is filled instead.
            List<MedicinesOpeningStockBodyData> _result = _bodyDataSource.Where(x => x.Product.Id.Equals(_headerData.Product.Id) && x.Unit.Id.Equals(_dt.BaseUnit.Id)).ToList();

            if (_result != null && _result.Count > 0)
            {
                _result[0].Qty += 1;
            }
            else
            {
                MedicinesOpeningStockBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];

                // The blank row is filled only when its Product is not null. Otherwise nothing is
                // added, but the header product is still cleared below.
                if (data.Product != null)
                {
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.Product.Id.ToString());
                    // The filled row starts at Qty 1 with the product fetched by id, and a fresh
                    // blank row is appended after it.
                    data.Qty = 1;
                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }

            _headerData.Product = null;
        }
        #endregion

        #region FetchLatestMRPByAttributes(MedicinesOpeningStockBodyData data) Method   
        /// <summary>
        /// Looks up the latest MRP for the product, part number, brand, category and size across
        /// sales invoices, purchase invoices and purchase returns. Returns 0 when there is no
        /// product or the result is empty or not a number.
        /// </summary>
        public decimal FetchLatestMRPByAttributes(MedicinesOpeningStockBodyData data)
        {
            if (data.Product.Id > 0)
            {
                decimal latestMRP;
                latestMRP = default(decimal);

                // The request carries one ProductData element with the row's attributes and one
                // MenuData element for each of the three menu items to search.
                XElement xEle = new XElement("Data",
                    new XElement("ProductData",
                        new XAttribute("ProductId", data.Product.Id),
                        new XAttribute("PartNo2", data.PartNo2),
                        new XAttribute("BrandId", data.Brand.Id),
                        new XAttribute("CategoryId", data.Category.Id),
                        new XAttribute("SizeId", data.Size.Id)
                    )
                );

                xEle.Add(new XElement("MenuData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice))));
                xEle.Add(new XElement("MenuData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseInvoice))));
                xEle.Add(new XElement("MenuData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturn))));

                // MRP and scheme lookups use the same stored procedure; only the TransType name
                // passed as the last argument differs.
                string resString = new DataConnHelper().GetResultFromDataBase(SPName.GetProductPriceAndMRPFromDynamicTransactionsByGivenMenuItemId.ToString(), xEle, TransType.GetMRPByGivenAttributesdata.ToString());

                // An empty or null result returns 0. Parsing uses the current culture, so a result
                // such as 125.50 becomes 125.50 where the dot is the decimal separator.
                if (!string.IsNullOrEmpty(resString))
                {
                    // A failed parse leaves `latestMRP` at zero.
                    decimal.TryParse(resString, out latestMRP);
                }
                return latestMRP;
            }
            return 0;
        }
        #endregion

        #region FetchLatestSchemeQtyByAttributes Method   
        /// <summary>
        /// Uses the same lookup as the MRP fetch. When several elements come back, the last one
        /// wins. An empty result resets the scheme quantity and discount to 0, while a non-empty
        /// result with no elements leaves them unchanged.
        /// </summary>
        public void FetchLatestSchemeQtyByAttributes(MedicinesOpeningStockBodyData data)
        {
            if (data.Product.Id > 0)
            {
                XElement xEle = new XElement("Data",
                    new XElement("ProductData",
                        new XAttribute("ProductId", data.Product.Id),
                        new XAttribute("PartNo2", data.PartNo2),
                        new XAttribute("BrandId", data.Brand.Id),
                        new XAttribute("CategoryId", data.Category.Id),
                        new XAttribute("SizeId", data.Size.Id)
                    )
                );

                xEle.Add(new XElement("MenuData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice))));
                xEle.Add(new XElement("MenuData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseInvoice))));
                xEle.Add(new XElement("MenuData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturn))));

                // Only the TransType differs from the MRP lookup. The result here is XML parsed by
                // cmh, not a single number.
                string resString = new DataConnHelper().GetResultFromDataBase(SPName.GetProductPriceAndMRPFromDynamicTransactionsByGivenMenuItemId.ToString(), xEle, TransType.GetSchemeQtyByGivenAttributesdata.ToString());

                if (!string.IsNullOrEmpty(resString))
                {
                    XElement schemeQty = cmh.ConvertStringToXElement(resString);
                    if (schemeQty != null && schemeQty.HasElements)
                    {
                        foreach (XElement xele in schemeQty.Elements())
                        {
                            // Each returned element must carry both SchemeQty and SchemeDiscRate,
                            // and each pass overwrites the values from the previous one.
                            data.SchemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);
                            data.SchemeDiscRate = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);
                        }
                    }
                }
                else
                {
                    data.SchemeQty = 0;
                    data.SchemeDiscRate = 0;
                }
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
