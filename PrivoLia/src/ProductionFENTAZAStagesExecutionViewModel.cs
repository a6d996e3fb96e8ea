/*
 * Turns the state of a production stages execution entry into XML elements, and also builds a
 * second set of elements for a replanned production order. The header object and the observable
 * collection of body rows are shared state: callers fill them, then call the Get...XElement
 * methods. Each of those methods returns a fresh root element holding one child element per
 * qualifying row, with every column written as an attribute and row numbers counted from 1 within
 * that call. The replanning builders take a production body record, stamp the production order
 * menu item and _replanningTransId, and the pending builder advances a counter kept on the
 * instance.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Keeps one entry's header and rows between user actions. The XML builders only read this
    /// state, apart from setting RNo on the record passed for replanning and advancing the
    /// replanning pending counter.
    /// </summary>
    public class ProductionFENTAZAStagesExecutionViewModel
    {
        /// <summary>
        /// Body rows that GetHeaderDataXElement, GetStagesExecutionDataXElement and
        /// GetProductsDataXElementRowWise each filter by IsStageValid, Status and Started. Being an
        /// ObservableCollection, its Clear in ClearBody raises a change notification that any bound
        /// view receives.
        /// </summary>
        public ObservableCollection<ProductionFENTAZAStagesExecutionBodyData> _bodyDataSource;
        /// <summary>
        /// Header fields plus the header-level size list. Besides the text fields, its Product,
        /// Color, Location, Executive and Currency ids are copied into the elements these methods
        /// build.
        /// </summary>
        public ProductionFENTAZAStagesExecutionHeaderData _headerData;

        /// <summary>
        /// Transaction id written as TransId on every non-replanning element and as OrderVNoId in
        /// the replanning header; it stays 0 until a caller assigns it.
        /// </summary>
        public long _transId = 0;
        /// <summary>
        /// Transaction id of the replanned production order, written as TransId by all four
        /// replanning builders.
        /// </summary>
        public long _replanningTransId = 0;
        /// <summary>
        /// Running PendingId counter for replanning;
        /// GetPendingBalanceDataXElementForProductionPlanning adds 1 before each use, and nothing
        /// in this class resets it.
        /// </summary>
        public long _replanningPendingId = 0;
        /// <summary>
        /// Menu item passed to the constructor and written as MenuItemId on the non-replanning
        /// elements; the replanning elements use the production order menu item instead.
        /// </summary>
        public int _menuItemId = 0;

        /// <summary>
        /// Lookup lists for selection; the constructor fills only the location, executive and
        /// voucher type lists, so BranchList starts and stays empty here.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();

        /// <summary>
        /// Both lists start empty and no code in this class fills them.
        /// </summary>
        public List<MstType> IssuedList = new List<MstType>();
        public List<BarcodePolicyMstData> BarcodePolicyList = new List<BarcodePolicyMstData>();

        /// <summary>
        /// Helper the constructor uses to load the master lists.
        /// </summary>
        ListHelper lh;

        /// <summary>
        /// Stores the menu item, creates an empty body and a new header, and loads three lookup
        /// lists, so the object is ready for data entry but holds no rows.
        /// </summary>
        public ProductionFENTAZAStagesExecutionViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;

            lh = new ListHelper();

            _bodyDataSource = new ObservableCollection<ProductionFENTAZAStagesExecutionBodyData>();
            _headerData = new ProductionFENTAZAStagesExecutionHeaderData();

            // Each call fetches a list from ListHelper by master type id, replacing the empty list
            // assigned at the field declaration.
            LocationList = lh.GetCommonMstDataList(MstTypeId.Location);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Employee);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherType);
        }

        /// <summary>
        /// Removes every body row; afterwards GetHeaderDataXElement writes 0 in EdCessAccountId and
        /// the stage and product builders return empty root elements.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
        }

        /// <summary>
        /// Resets the free-text fields, the dates, and the product, color, size set and quantity
        /// for the next entry. Branch, location, voucher type, executive, currency and barcode
        /// policy are not touched, so those choices carry over; body rows are cleared separately by
        /// ClearBody.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;

            // Both dates take the current local date and time.
            _headerData.Date = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;

            // Fresh CommonMstData objects rather than null, so later reads of Product.Id, Color.Id
            // and SizeSet.Id find an object.
            _headerData.Product = new CommonMstData();
            _headerData.Qty = 0.0m;
            _headerData.Color = new CommonMstData();
            _headerData.SizeSet = new CommonMstData();

            // Restores the replanning choice to its configured default, undoing any change made
            // for the previous entry.
            _headerData.ReplanningAutoGeneration = _headerData.ReplanningAutoGenerationForConfiguration;
        }

        /// <summary>
        /// Builds the single HeaderData element for this entry. Branch, Location, VoucherType,
        /// Executive, Currency and BarcodePolicy.BaseData are dereferenced, so each must be set
        /// before the call or a NullReferenceException follows.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement xe_Header = new XElement("Header");

            // Flag for whether every body row has moved off Status 0; it stays 0 when the body is
            // null or empty.
            int issuedEntryExists = 0;

            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                // Example: statuses 1, 1, 1 give an empty list and set the flag to 1; statuses 1,
                // 0, 1 leave one row here and keep the flag at 0.
                List<ProductionFENTAZAStagesExecutionBodyData> data = _bodyDataSource.Where(x => x.Status == 0).ToList();

                if (data == null || data.Count == 0)
                {
                    issuedEntryExists = 1;
                }
            }

            // Most numeric columns are fixed zeros. DueDate and LRDate use today as yyyy-MM-dd,
            // while Date and RefBillDate come from the header's own formatted properties. The flag
            // computed above travels in EdCessAccountId and the barcode policy id in BEDAccountId.
            XElement xe_HeaderData = new XElement("HeaderData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("BranchId", _headerData.Branch.Id),
                            new XAttribute("LocationId", _headerData.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AccountId", 0),
                            new XAttribute("ContraAccountId", 0),
                            new XAttribute("VATAccountId", 0),
                            new XAttribute("RoundoffAccountId", 0),
                            new XAttribute("TaxTypeId", 0),
                            new XAttribute("PriceListId", 0),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("OrderVNoId", 0),
                            new XAttribute("MRVNoId", 0),
                            new XAttribute("RefBillNo", _headerData.RefBillNo),
                            new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                            new XAttribute("LRNo", string.Empty),
                            new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Remarks", _headerData.Remarks),
                            new XAttribute("CSTAccountId", 0),
                            new XAttribute("TaxClassId", 0),
                            new XAttribute("ServiceTaxAccountId", 0),
                            new XAttribute("BEDAccountId", _headerData.BarcodePolicy.BaseData.Id),
                            new XAttribute("EdCessAccountId", issuedEntryExists),
                            new XAttribute("SHEdCessAccountId", 0),
                            new XAttribute("Broker", _headerData.Broker),
                            new XAttribute("Waybill", _headerData.Waybill),
                            new XAttribute("Vehicle", _headerData.Vehicle),
                            new XAttribute("Driver", _headerData.Driver),
                            new XAttribute("CurrencyId", _headerData.Currency.Id),
                            new XAttribute("ExchangeRateTypeId", 0),
                            new XAttribute("ExchangeRate", 1),
                            new XAttribute("BinId", 0),
                            new XAttribute("BRSStatus", string.Empty),
                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            xe_Header.Add(xe_HeaderData);

            return xe_Header;
        }

        /// <summary>
        /// Writes one StagesExecutionData element per body row whose IsStageValid is true and whose
        /// Status or Started equals 1.
        /// </summary>
        public XElement GetStagesExecutionDataXElement()
        {
            XElement xe_StagesExecution = new XElement("StagesExecution");

            int rowNo = 0;

            foreach (ProductionFENTAZAStagesExecutionBodyData data in _bodyDataSource)
            {
                // Example: a valid row with Started 1 and Status 0 is written; a valid row with
                // both at 0 is skipped, as is any row with IsStageValid false.
                if ((data.IsStageValid) && (data.Status == 1 || data.Started == 1))
                {
                    // RNo counts only written rows. If body row A is skipped and rows B and C are
                    // written, B gets RNo 1 and C gets RNo 2, not their positions in the
                    // collection.
                    rowNo = rowNo + 1;

                    // Stage and Issued are read through their Id, so each written row needs both
                    // objects set.
                    XElement xe_StagesExecutionData = new XElement("StagesExecutionData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rowNo),
                    new XAttribute("PendingId", data.PendingId),
                    new XAttribute("StageId", data.Stage.Id),
                    new XAttribute("Sequence", data.Sequence),
                    new XAttribute("Index", data.Index),
                    new XAttribute("Issued", data.Issued.Id),
                    new XAttribute("Started", data.Started),
                    new XAttribute("Status", data.Status));

                    xe_StagesExecution.Add(xe_StagesExecutionData);
                }
            }

            return xe_StagesExecution;
        }

        /// <summary>
        /// Expands body rows with IsStageValid true and Status 1 into ProductsData elements: one
        /// per positive size quantity, or one per positive barcode quantity when the size carries
        /// barcodes. A single rowNo runs across all body rows and sizes, so RNo is unique within
        /// the returned element.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement xe_Products = new XElement("Products");

            int rowNo = 0;

            foreach (ProductionFENTAZAStagesExecutionBodyData bodyData in _bodyDataSource)
            {
                if (bodyData.IsStageValid && bodyData.Status == 1)
                {
                    foreach (ProductsSizeWiseQtyData data in bodyData.SizesDataSource)
                    {
                        // Sizes with Qty 0 or less are skipped whole, even when they hold barcodes
                        // with quantity.
                        if (data.Qty > 0.0m)
                        {
                            // A null or empty barcode list falls to the else branch, which writes
                            // the size's quantity as a single row.
                            if (data.BarcodesDataList != null && data.BarcodesDataList.Count > 0)
                            {
                                foreach (ProductionFENTAZABarcodesData dataBarcode in data.BarcodesDataList)
                                {
                                    // Barcodes with Qty 0 or less write nothing and do not advance
                                    // rowNo.
                                    if (dataBarcode.Qty > 0.0m)
                                    {
                                        // Example: a size whose barcodes hold Qty 3, 0 and 2
                                        // yields RNo 1 and 2; a following size with no barcodes
                                        // and Qty 5 yields RNo 3.
                                        rowNo = rowNo + 1;

                                        // Barcode row: Qty and LineInfo come from the barcode,
                                        // DivisionId is 0, and TransporterId carries the body
                                        // row's stage id. Product and color come from the header,
                                        // so every row of the entry shares them.
                                        XElement xe_ProductsData = new XElement("ProductsData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("RNo", rowNo),
                                        new XAttribute("PendingId", bodyData.PendingId),
                                        new XAttribute("ProductId", _headerData.Product.Id),
                                        new XAttribute("ContraAccountId", 0),
                                        new XAttribute("UnitId", 0),
                                        new XAttribute("Qty", dataBarcode.Qty),
                                        new XAttribute("CF", 0),
                                        new XAttribute("FreeUnitId", 0),
                                        new XAttribute("FreeCF", 0),
                                        new XAttribute("FreeQty", 0),
                                        new XAttribute("MRP", 0.0m),
                                        new XAttribute("MRPAmount", 0.0m),
                                        new XAttribute("Rate", 0),
                                        new XAttribute("Gross", 0),
                                        new XAttribute("DiscRate", 0.0m),
                                        new XAttribute("Disc", 0.0m),
                                        new XAttribute("AddlDiscRate", 0.0m),
                                        new XAttribute("AddlDisc", 0.0m),
                                        new XAttribute("GrossMinusDisc", 0),
                                        new XAttribute("AssVal", 0),
                                        new XAttribute("ServiceTaxRate", 0.0m),
                                        new XAttribute("ServiceTax", 0.0m),
                                        new XAttribute("BEDRate", 0.0m),
                                        new XAttribute("BED", 0.0m),
                                        new XAttribute("EdCessRate", 0.0m),
                                        new XAttribute("EdCess", 0.0m),
                                        new XAttribute("SHEdCessRate", 0.0m),
                                        new XAttribute("SHEdCess", 0.0m),
                                        new XAttribute("CSTRate", 0.0m),
                                        new XAttribute("CST", 0.0m),
                                        new XAttribute("VATRate", 0.0m),
                                        new XAttribute("VAT", 0.0m),
                                        new XAttribute("Net", 0),
                                        new XAttribute("LocationId", _headerData.Location.Id),
                                        new XAttribute("WarehouseId", 0),
                                        new XAttribute("AgentId", 0),
                                        new XAttribute("TransporterId", bodyData.Stage.Id),
                                        new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                        new XAttribute("DepartmentId", 0),
                                        new XAttribute("DivisionId", 0),
                                        new XAttribute("ProjectId", 0),
                                        new XAttribute("ProfitCentreId", 0),
                                        new XAttribute("CostCentreId", 0),
                                        new XAttribute("BinId", 0),
                                        new XAttribute("AreaId", 0),
                                        new XAttribute("BeatId", 0),
                                        new XAttribute("RouteId", 0),
                                        new XAttribute("LineInfo", dataBarcode.Barcode),
                                        new XAttribute("SizeId", data.Size.Id),
                                        new XAttribute("ColorId", _headerData.Color.Id),
                                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("Narration1", string.Empty),
                                        new XAttribute("Narration2", string.Empty),
                                        new XAttribute("Narration3", string.Empty),
                                        new XAttribute("Narration4", string.Empty),
                                        new XAttribute("Narration5", string.Empty),
                                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("CustomsDutyRate", 0.0m),
                                        new XAttribute("CustomsDuty", 0.0m),
                                        new XAttribute("AddlDutyRate", 0.0m),
                                        new XAttribute("AddlDuty", 0.0m),
                                        new XAttribute("TypeId", 0),
                                        new XAttribute("SubTypeId", 0),
                                        new XAttribute("StyleId", 0),
                                        new XAttribute("VariantId", 0),
                                        new XAttribute("MarginRate", 0.0m),
                                        new XAttribute("SDiscRate", 0.0m),
                                        new XAttribute("RackId", 0),
                                        new XAttribute("StyleNo", string.Empty),
                                        new XAttribute("UPLUG", 0));

                                        xe_Products.Add(xe_ProductsData);
                                    }
                                }
                            }
                            else
                            {
                                // Without barcodes, the size's own quantity is written, LineInfo
                                // is empty, and the size's AgainstRNo travels in DivisionId.
                                rowNo = rowNo + 1;

                                // Same attribute set as the barcode row, so both kinds of row
                                // carry identical columns; only Qty, DivisionId and LineInfo
                                // differ.
                                XElement xe_ProductsData = new XElement("ProductsData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", rowNo),
                                new XAttribute("PendingId", bodyData.PendingId),
                                new XAttribute("ProductId", _headerData.Product.Id),
                                new XAttribute("ContraAccountId", 0),
                                new XAttribute("UnitId", 0),
                                new XAttribute("Qty", data.Qty),
                                new XAttribute("CF", 0),
                                new XAttribute("FreeUnitId", 0),
                                new XAttribute("FreeCF", 0),
                                new XAttribute("FreeQty", 0),
                                new XAttribute("MRP", 0.0m),
                                new XAttribute("MRPAmount", 0.0m),
                                new XAttribute("Rate", 0),
                                new XAttribute("Gross", 0),
                                new XAttribute("DiscRate", 0.0m),
                                new XAttribute("Disc", 0.0m),
                                new XAttribute("AddlDiscRate", 0.0m),
                                new XAttribute("AddlDisc", 0.0m),
                                new XAttribute("GrossMinusDisc", 0),
                                new XAttribute("AssVal", 0),
                                new XAttribute("ServiceTaxRate", 0.0m),
                                new XAttribute("ServiceTax", 0.0m),
                                new XAttribute("BEDRate", 0.0m),
                                new XAttribute("BED", 0.0m),
                                new XAttribute("EdCessRate", 0.0m),
                                new XAttribute("EdCess", 0.0m),
                                new XAttribute("SHEdCessRate", 0.0m),
                                new XAttribute("SHEdCess", 0.0m),
                                new XAttribute("CSTRate", 0.0m),
                                new XAttribute("CST", 0.0m),
                                new XAttribute("VATRate", 0.0m),
                                new XAttribute("VAT", 0.0m),
                                new XAttribute("Net", 0),
                                new XAttribute("LocationId", _headerData.Location.Id),
                                new XAttribute("WarehouseId", 0),
                                new XAttribute("AgentId", 0),
                                new XAttribute("TransporterId", bodyData.Stage.Id),
                                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                new XAttribute("DepartmentId", 0),
                                new XAttribute("DivisionId", data.AgainstRNo),
                                new XAttribute("ProjectId", 0),
                                new XAttribute("ProfitCentreId", 0),
                                new XAttribute("CostCentreId", 0),
                                new XAttribute("BinId", 0),
                                new XAttribute("AreaId", 0),
                                new XAttribute("BeatId", 0),
                                new XAttribute("RouteId", 0),
                                new XAttribute("LineInfo", string.Empty),
                                new XAttribute("SizeId", data.Size.Id),
                                new XAttribute("ColorId", _headerData.Color.Id),
                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Narration1", string.Empty),
                                new XAttribute("Narration2", string.Empty),
                                new XAttribute("Narration3", string.Empty),
                                new XAttribute("Narration4", string.Empty),
                                new XAttribute("Narration5", string.Empty),
                                new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("CustomsDutyRate", 0.0m),
                                new XAttribute("CustomsDuty", 0.0m),
                                new XAttribute("AddlDutyRate", 0.0m),
                                new XAttribute("AddlDuty", 0.0m),
                                new XAttribute("TypeId", 0),
                                new XAttribute("SubTypeId", 0),
                                new XAttribute("StyleId", 0),
                                new XAttribute("VariantId", 0),
                                new XAttribute("MarginRate", 0.0m),
                                new XAttribute("SDiscRate", 0.0m),
                                new XAttribute("RackId", 0),
                                new XAttribute("StyleNo", string.Empty),
                                new XAttribute("UPLUG", 0));

                                xe_Products.Add(xe_ProductsData);
                            }
                        }
                    }
                }
            }

            return xe_Products;
        }

        /// <summary>
        /// Writes BarcodesData elements from the header's size list rather than from the body rows,
        /// one per barcode of every size whose list is non-empty. BarcodesDataList is read without
        /// a null test, so each size in the header list must carry a list object.
        /// </summary>
        public XElement GetBarcodesDataXElementRowWise()
        {
            XElement xe_Barcode = new XElement("Barcode");

            int rNo = 0;

            foreach (ProductsSizeWiseQtyData data in _headerData.SizesDataSource)
            {
                if (data.BarcodesDataList.Count > 0)
                {
                    decimal Qty;

                    Qty = 0.0m;

                    foreach (ProductionFENTAZABarcodesData dataBarcode in data.BarcodesDataList)
                    {
                        // With several barcodes, each writes its own Qty. A lone barcode takes the
                        // size's outstanding balance instead, so PendingQty 10 and RejectedQty 2
                        // write 8, whatever that barcode's own Qty holds.
                        if (data.BarcodesDataList.Count > 1)
                            Qty = dataBarcode.Qty;
                        else
                            Qty = data.PendingQty - data.RejectedQty;

                        // rNo keeps counting across sizes, so elements are numbered 1 to n over
                        // the whole header list.
                        rNo = rNo + 1;
                        // The size's PendingId travels in ExecutiveId, product and color come from
                        // the header, and all price and tax columns are zero.
                        XElement xe_BarcodesData = new XElement("BarcodesData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("Barcode", dataBarcode.Barcode),
                        new XAttribute("VoucherNo", string.Empty),
                        new XAttribute("ProductId", _headerData.Product.Id),
                        new XAttribute("UnitId", 0.0m),
                        new XAttribute("SizeId", data.Size.Id),
                        new XAttribute("ColorId", _headerData.Color.Id),
                        new XAttribute("CF", 0.0m),
                        new XAttribute("Qty", Qty),
                        new XAttribute("Rate", 0.0m),
                        new XAttribute("Gross", 0.0m),
                        new XAttribute("DiscRate", 0.0m),
                        new XAttribute("Disc", 0.0m),
                        new XAttribute("GrossMinusDisc", 0.0m),
                        new XAttribute("AssVal", 0.0m),
                        new XAttribute("CSTRate", 0.0m),
                        new XAttribute("CST", 0.0m),
                        new XAttribute("VATRate", 0.0m),
                        new XAttribute("VAT", 0.0m),
                        new XAttribute("Net", 0.0m),
                        new XAttribute("ExecutiveId", data.PendingId),
                        new XAttribute("LineInfo", string.Empty));

                        xe_Barcode.Add(xe_BarcodesData);
                    }
                }
            }

            return xe_Barcode;
        }

        /// <summary>
        /// Header for the replanned production order, built from one production body record. Branch
        /// and location come from that record, while date, voucher type, executive, reference bill,
        /// remarks and currency come from this entry's header; broker, waybill, vehicle and driver
        /// are written empty.
        /// </summary>
        public XElement GetHeaderDataXElement(ProductionFENTAZAProductionBodyData data)
        {
            XElement xe_Header = new XElement("Header");

            // OrderVNoId holds this entry's _transId and MRVNoId the stages execution menu item,
            // tying the new order back to this entry; EdCessAccountId repeats the record's
            // location id. DueDate is passed as a DateTime, so XAttribute writes it in XML
            // date-time form including the time, not as the yyyy-MM-dd text used for LRDate.
            XElement xe_HeaderData = new XElement("HeaderData",
                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProdFENTAZAProductionOrder)),
                            new XAttribute("TransId", _replanningTransId),
                            new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                            new XAttribute("DueDate", DateTime.Now),
                            new XAttribute("BranchId", data.Branch.Id),
                            new XAttribute("LocationId", data.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AccountId", 0),
                            new XAttribute("ContraAccountId", 0),
                            new XAttribute("VATAccountId", 0),
                            new XAttribute("RoundoffAccountId", 0),
                            new XAttribute("TaxTypeId", 0),
                            new XAttribute("PriceListId", 0),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("OrderVNoId", _transId),
                            new XAttribute("MRVNoId", Convert.ToInt32(MenuItemId.ProdFENTAZAStagesExecution)),
                            new XAttribute("RefBillNo", _headerData.RefBillNo),
                            new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                            new XAttribute("LRNo", string.Empty),
                            new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Remarks", _headerData.Remarks),
                            new XAttribute("CSTAccountId", 0),
                            new XAttribute("TaxClassId", 0),
                            new XAttribute("ServiceTaxAccountId", 0),
                            new XAttribute("BEDAccountId", 0),
                            new XAttribute("EdCessAccountId", data.Location.Id),
                            new XAttribute("SHEdCessAccountId", 0),
                            new XAttribute("Broker", string.Empty),
                            new XAttribute("Waybill", string.Empty),
                            new XAttribute("Vehicle", string.Empty),
                            new XAttribute("Driver", string.Empty),
                            new XAttribute("CurrencyId", _headerData.Currency.Id),
                            new XAttribute("ExchangeRateTypeId", 0),
                            new XAttribute("ExchangeRate", 1),
                            new XAttribute("BinId", 0),
                            new XAttribute("BRSStatus", string.Empty),
                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            xe_Header.Add(xe_HeaderData);

            return xe_Header;
        }

        /// <summary>
        /// Writes one ProductsData element per size of the record with Qty above 0, priced from the
        /// record's Rate and Unit. Sizes with Qty 0 or less are skipped and use no row number.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForReplanning(ProductionFENTAZAProductionBodyData data)
        {
            XElement xe_Products = new XElement("Products");

            int rowNo = 0;

            foreach (ProductsSizeWiseQtyData sizeWiseqtyData in data.SizesDataSource)
            {
                if (sizeWiseqtyData.Qty > 0.0m)
                {
                    rowNo = rowNo + 1;

                    // Writes back to the caller's record: after the loop, data.RNo holds the last
                    // row number issued, which equals the count of positive sizes; with none, it
                    // keeps its earlier value.
                    data.RNo = rowNo;

                    decimal Amt;

                    // Example: Qty 12 at Rate 2.5 gives 30, written unchanged to Gross,
                    // GrossMinusDisc, AssVal and Net, since discounts and taxes are all zero.
                    Amt = sizeWiseqtyData.Qty * data.Rate;

                    // The per-size PendingId and AgainstRNo (in DivisionId) link each row to its
                    // source. Other carried values are NoofPacks in BEDRate, the sales order
                    // transaction in ProjectId, IsPacksWiseOrder in AreaId, the size set id in
                    // RouteId and a fixed 1 in BeatId.
                    XElement xe_ProductsData = new XElement("ProductsData",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProdFENTAZAProductionOrder)),
                    new XAttribute("TransId", _replanningTransId),
                    new XAttribute("RNo", rowNo),
                    new XAttribute("PendingId", sizeWiseqtyData.PendingId),
                    new XAttribute("ProductId", data.Product.Id),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", data.Unit.Id),
                    new XAttribute("Qty", sizeWiseqtyData.Qty),
                    new XAttribute("CF", data.CF),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("MRP", 0.0m),
                    new XAttribute("MRPAmount", 0.0m),
                    new XAttribute("Rate", data.Rate),
                    new XAttribute("Gross", Amt),
                    new XAttribute("DiscRate", 0.0m),
                    new XAttribute("Disc", 0.0m),
                    new XAttribute("AddlDiscRate", 0.0m),
                    new XAttribute("AddlDisc", 0.0m),
                    new XAttribute("GrossMinusDisc", Amt),
                    new XAttribute("AssVal", Amt),
                    new XAttribute("ServiceTaxRate", 0.0m),
                    new XAttribute("ServiceTax", 0.0m),
                    new XAttribute("BEDRate", data.NoofPacks),
                    new XAttribute("BED", 0.0m),
                    new XAttribute("EdCessRate", 0.0m),
                    new XAttribute("EdCess", 0.0m),
                    new XAttribute("SHEdCessRate", 0.0m),
                    new XAttribute("SHEdCess", 0.0m),
                    new XAttribute("CSTRate", 0.0m),
                    new XAttribute("CST", 0.0m),
                    new XAttribute("VATRate", 0.0m),
                    new XAttribute("VAT", 0.0m),
                    new XAttribute("Net", Amt),
                    new XAttribute("LocationId", 0),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("ExecutiveId", 0),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", sizeWiseqtyData.AgainstRNo),
                    new XAttribute("ProjectId", data.SalesOrderTransId),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("BinId", 0),
                    new XAttribute("AreaId", data.IsPacksWiseOrder),
                    new XAttribute("BeatId", 1),
                    new XAttribute("RouteId", data.SizeSet.Id),
                    new XAttribute("LineInfo", data.LineInfo),
                    new XAttribute("SizeId", sizeWiseqtyData.Size.Id),
                    new XAttribute("ColorId", data.Color.Id),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Narration1", string.Empty),
                    new XAttribute("Narration2", string.Empty),
                    new XAttribute("Narration3", string.Empty),
                    new XAttribute("Narration4", string.Empty),
                    new XAttribute("Narration5", string.Empty),
                    new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate", 0.0m),
                    new XAttribute("CustomsDuty", 0.0m),
                    new XAttribute("AddlDutyRate", 0.0m),
                    new XAttribute("AddlDuty", 0.0m),
                    new XAttribute("TypeId", 0),
                    new XAttribute("SubTypeId", 0),
                    new XAttribute("StyleId", 0),
                    new XAttribute("VariantId", 0),
                    new XAttribute("MarginRate", 0.0m),
                    new XAttribute("SDiscRate", 0.0m),
                    new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", string.Empty),
                    new XAttribute("UPLUG", 0));

                    xe_Products.Add(xe_ProductsData);
                }
            }

            return xe_Products;
        }

        /// <summary>
        /// Writes one BOMData element per entry of the given list, in list order, with RNo 1 to n
        /// and MstId set to finishedProductId on every row. An empty list gives an empty BOM
        /// element.
        /// </summary>
        public XElement GetBOMProductsDataXElementRowWise(long finishedProductId, List<ProductionFENTAZAProductionBodyData> replanningBOMBodyDataSource)
        {
            XElement xe_BOM = new XElement("BOM");

            int rowNo = 0;

            foreach (ProductionFENTAZAProductionBodyData data in replanningBOMBodyDataSource)
            {
                rowNo = rowNo + 1;

                if (rowNo <= replanningBOMBodyDataSource.Count)
                {
                    // Qty is written as held on the record, the IsSWR value travels in Percentage,
                    // and Product, Category and Stage must all be set.
                    XElement xe_BOMData = new XElement("BOMData",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProdFENTAZAProductionOrder)),
                    new XAttribute("TransId", _replanningTransId),
                    new XAttribute("RNo", rowNo),
                    new XAttribute("MstId", finishedProductId),
                    new XAttribute("RawMaterialId", data.Product.Id),
                    new XAttribute("Qty", data.Qty),
                    new XAttribute("Percentage", data.IsSWR),
                    new XAttribute("IsMasterBatch", data.IsMasterBatch),
                    new XAttribute("CategoryId", data.Category.Id),
                    new XAttribute("StageId", data.Stage.Id));

                    xe_BOM.Add(xe_BOMData);
                }
            }

            return xe_BOM;
        }

        /// <summary>
        /// Writes one PendingData element for the record's quantity, typed as a purchase pending
        /// order, with branch, location and product taken from the record.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForProductionPlanning(ProductionFENTAZAProductionBodyData data)
        {
            XElement xe_Pending = new XElement("Pending");

            // Incremented before use, so the first call on a new instance writes PendingId 1 and
            // later calls write 2, 3 and so on. Every call advances it even if its result is
            // discarded, while RNo stays 1 each time.
            _replanningPendingId = _replanningPendingId + 1;

            XElement xe_PendingData = new XElement("PendingData",
                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProdFENTAZAProductionOrder)),
                            new XAttribute("TransId", _replanningTransId),
                            new XAttribute("PendingId", _replanningPendingId),
                            new XAttribute("RNo", 1),
                            new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.PurchasePendingOrder)),
                            new XAttribute("PendingBranchId", data.Branch.Id),
                            new XAttribute("PendingBaseId", data.Location.Id),
                            new XAttribute("PendingItemId", data.Product.Id),
                            new XAttribute("PendingValue", data.Qty),
                            new XAttribute("PendingToBranchId", 0));

            xe_Pending.Add(xe_PendingData);

            return xe_Pending;
        }
    }
}
