using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;
using System.Data;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System.Windows;
using System.ComponentModel;

namespace PrivoLia
{
    public partial class InterBranchViewModel : IInterBranchViewModel
    {
        #region Fields, Collections and Constructor

        //Header, Body, Footer & Attachment Fields
        public InterBranchHeaderData _headerData;
        /// <summary>
        /// The footer object is also the single item in _footerDataSource.
        /// </summary>
        public InterBranchSummaryData _footerData;
        /// <summary>
        /// Attachment fields are cleared together with the header text fields.
        /// </summary>
        public DocumentAttachment _documentAttachmentsData;
        /// <summary>
        /// The body collection always ends with a blank entry row, which is never saved.
        /// </summary>
        public ObservableCollection<InterBranchBodyData> _bodyDataSource;
        InterBranchHeaderData IInterBranchViewModel._headerData { get { return _headerData; } }
        IReadOnlyList<IInterBranchBodyData> IInterBranchViewModel._bodyDataSource { get { return _bodyDataSource; } }
        /// <summary>
        /// _transId is written into both the header and every product element.
        /// </summary>
        public long _transId, _pendingId;

        //Assorted
        private TalleTor.Helpers.ListHelper lh;
        /// <summary>
        /// List helper used to load the master lists.
        /// </summary>
        private TrailVersionHelper tvH;
        /// <summary>
        /// The menu item id is stamped on the header and on each product element.
        /// </summary>
        private int _menuItemId;

        //Footer Collection
        public ObservableCollection<InterBranchSummaryData> _footerDataSource;

        //Old Item List Backup
        public List<InterBranchBodyData> beforeEditingList;

        //Create DataConnHelper Object
        private DataConnHelper dch;

        //Barcode Validation Object
        public BarcodesValidationHelper bvh;

        #region Lists

        //Branch List
        public List<CommonMstData> BranchList = new List<CommonMstData>();

        //To Branch List
        public List<CommonMstData> ToBranchList = new List<CommonMstData>();

        //Executive List
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();

        //Contra Account List
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();

        //Price List
        public List<CommonMstData> PriceList = new List<CommonMstData>();

        //Tax Class List
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();

        //Trasaction Currency List
        public List<CommonMstData> TransactionCurrencyList = new List<CommonMstData>();

        //Exchange Rate Type List
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();

        //Location List
        public List<CommonMstData> LocationList = new List<CommonMstData>();

        //To Location List
        public List<CommonMstData> ToLocationList = new List<CommonMstData>();

        //Storage Bin List
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();

        //Transit Bin List
        public List<CommonMstData> TransitBinList = new List<CommonMstData>();

        //Product List
        public List<CommonMstData> ProductList = new List<CommonMstData>();

        //W/S Product List
        public List<CommonMstData> WSProductList = new List<CommonMstData>();

        //Account List
        public List<CommonMstData> AccountList = new List<CommonMstData>();

        //Party List
        public List<CommonMstData> PartyList = new List<CommonMstData>();

        //Agent List
        public List<CommonMstData> AgentList = new List<CommonMstData>();

        //Transporter List
        public List<CommonMstData> TransporterList = new List<CommonMstData>();

        //Voucher Type List
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();

        //CostCenter List
        public List<CommonMstData> CostCenterList = new List<CommonMstData>();

        //Division List
        public List<CommonMstData> DivisionList = new List<CommonMstData>();

        //Color List
        public List<CommonMstData> ColorList = new List<CommonMstData>();

        //Size List
        public List<CommonMstData> SizeList = new List<CommonMstData>();

        //Rack List
        public List<CommonMstData> RackList = new List<CommonMstData>();

        //Product Group List
        public List<MstType> ProductGroupList = new List<MstType>();

        #endregion

        /// <summary>
        /// This value is sent in the TransporterId header attribute.
        /// </summary>
        public long _copyVNoNo = 0;
        /// <summary>
        /// This field is public and is not read in this file.
        /// </summary>
        public long _pickListBinId = 0;
        /// <summary>
        /// This value is sent in the BeatId header attribute.
        /// </summary>
        private int isBSD = 0;
        /// <summary>
        /// This value is sent in the ProjectId header attribute.
        /// </summary>
        private long pvTransId = 0;
        /// <summary>
        /// This field is public and is not read in this file.
        /// </summary>
        public int _copyVoucherMenu = 0;

        //Constructor
        public InterBranchViewModel(int menuItemId)
        {
            //Assignment
            _menuItemId = menuItemId;
            // The helpers are created before AssignList runs at the end of the constructor,
            // because AssignList reads through lh.
            dch = new DataConnHelper();

            //Initialization
            _headerData = new InterBranchHeaderData(this);
            // The attachment data exists before any clear call, because ClearingTextFields clears
            // attachments through DocumentAttachmentClearProcess.
            _documentAttachmentsData = new DocumentAttachment();
            // The footer data is passed this view model and is also the only item added to the
            // footer collection below.
            _footerData = new InterBranchSummaryData(this);
            _bodyDataSource = new ObservableCollection<InterBranchBodyData>();
            _footerDataSource = new ObservableCollection<InterBranchSummaryData>();

            //Adding first row to the DataGridCollection
            _bodyDataSource.Add(new InterBranchBodyData(this));
            // This list starts empty here and is not filled anywhere in this file.
            beforeEditingList = new List<InterBranchBodyData>();

            //Footer Collection
            _footerDataSource.Add(_footerData);

            //Assign List
            lh = new TalleTor.Helpers.ListHelper();
            // This helper is created here but not used in this file.
            tvH = new TrailVersionHelper();
            // This helper is public, so other parts of the view model can validate barcodes
            // through it.
            bvh = new BarcodesValidationHelper();

            //AssignList Method is Called
            AssignList();
        }

        #endregion

        #region Assign List and Clear Methods

        /// <summary>
        /// AssignList Method will assign all lists with values in the constructor
        /// </summary>
        public void AssignList()
        {
            //To Branch List
            ToBranchList = new List<CommonMstData>();

            //Executive List
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);

            //Contra Account List
            ContraAccountList = new List<CommonMstData>();

            //Price List
            PriceList = lh.GetCommonMstDataList(MstTypeId.PriceList);

            //Tax Class List
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClassification);

            //Trasaction Currency List
            TransactionCurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);

            //Exchange Rate Type List
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateType);

            //CostCenter List
            CostCenterList = lh.GetCommonMstDataList(MstTypeId.CostCentre);

            //Division List
            DivisionList = lh.GetCommonMstDataList(MstTypeId.Division);

            //Color List
            ColorList = lh.GetCommonMstDataList(MstTypeId.MstColor);

            //Size List
            SizeList = lh.GetCommonMstDataList(MstTypeId.Size);

            //Rack List
            RackList = lh.GetCommonMstDataList(MstTypeId.Rack);

            //Location List
            LocationList = new List<CommonMstData>();

            //Storage Bin List 
            StorageBinList = new List<CommonMstData>();

            //Product List
            ProductList = new List<CommonMstData>();

            //W/S Product List
            WSProductList = new List<CommonMstData>();
        }

        /// <summary>
        /// ClearingTextFields Method will clear all header text fields
        /// </summary>
        public void ClearingTextFields()
        {
            //Header Data Fields Assigning
            _headerData.RefBillDate = DateTime.Now;
            // Text fields are reset to an empty string rather than null, so the XML attributes
            // built from them stay present.
            _headerData.RefBillNo = String.Empty;
            _headerData.LRNo = String.Empty;
            _headerData.LineInfo = String.Empty;
            _headerData.TowardsVNo = String.Empty;
            _headerData.Remarks = String.Empty;
            _headerData.Amount = 0.0M;
            _headerData.AmountInCC = 0.0M;
            _headerData.PendingVNo = String.Empty;
            _headerData.PendingBalanceAmount = 0;
            _headerData.PendingAmount = 0;
            _headerData.InstrumentNo = String.Empty;
            // Both the bill date and the instrument date are reset to the current moment rather
            // than left empty.
            _headerData.InstrumentDate = DateTime.Now;
            // A voucher number of zero marks the header as not yet numbered.
            _headerData.VoucherNo = 0;

            //Attachment Fields Clear
            DocumentAttachmentClearProcess();

            // A NewExchangeRate of zero turns off the per-row override applied when the product
            // XML is built.
            _headerData.NewExchangeRate = 0;
        }

        /// <summary>
        /// ClearingBodyValues will clear all the Body Values
        /// </summary>
        public void ClearingBodyValues()
        {
            //Clearing Body Data Collection
            _bodyDataSource.Clear();

            // After clearing, one blank row is added back, so the grid never ends up empty. The
            // XML builder relies on this trailing blank row and skips it.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Adds a new row to the DataGrid using the Header Master Values
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            // The new row inherits the header executive. Its balance is looked up from the header
            // branch, location and storage bin, so Branch, Location and StorageBin must be set on
            // the header before this is called.
            InterBranchBodyData newRow = new InterBranchBodyData(this);
            newRow.Executive = _headerData.Executive;
            // Product is read from the row just built, so the lookup uses whatever product a fresh
            // row starts with.
            newRow.Balance = newRow.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, newRow.Product);
            _bodyDataSource.Add(newRow);
        }

        #endregion

        #region XElement and Controller Methods

        /// <summary>
        /// This Method creates a XElement Object for the Header Data and returns the resulted XElement
        /// This XElement contains the Header Data
        /// This Method is unique and based on the Transaction Header, do not consider this as a common method
        /// </summary>
        /// <returns>XElement - XElement containing the Header Data Passed from the ViewModel</returns>
        public XElement GetHeaderDataXElementForStockTransferToBranch()
        {
            //Creating a new Element to reflect the in the ViewModel in the Controller
            XElement headerDataCollection = new XElement("Header");

            //Creating a new child Element and passing the Data from the HeaderDataCollection
            //This child element is Header Wise
            XElement headerDataValues = new XElement("HeaderData",
                                        new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                        new XAttribute("Date", _headerData.DateAsString), new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("BranchId", _headerData.Branch.Id), new XAttribute("LocationId", _headerData.Location.Id),
                                        new XAttribute("WarehouseId", _headerData.ByLoc),
                                        new XAttribute("AccountId", _headerData.Account.Id), new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                                        new XAttribute("VATAccountId", 0), new XAttribute("RoundoffAccountId", 0), new XAttribute("VoucherTypeId", 0),
                                        new XAttribute("ExecutiveId", _headerData.Executive.Id), new XAttribute("DepartmentId", _headerData.ToLocation.Id),
                                        new XAttribute("DivisionId", 0), new XAttribute("ProjectId", pvTransId), new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0),
                                        new XAttribute("AreaId", 0), new XAttribute("BeatId", isBSD), new XAttribute("RouteId", _headerData.TransitBin.Id),
                                        new XAttribute("TaxTypeId", _headerData.ToBranch.Id), new XAttribute("PriceListId", _headerData.PriceList.Id),
                                        new XAttribute("AgentId", 0), new XAttribute("TransporterId", _copyVNoNo),
                                        new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)), new XAttribute("MRVNoId", _headerData.IsTBDisable),
                                        new XAttribute("RefBillNo", _headerData.RefBillNo), new XAttribute("RefBillDate", _headerData.RefBillDateAsString), new XAttribute("LRNo", _headerData.LRNo), new XAttribute("LRDate", _headerData.LRDateAsString),
                                        new XAttribute("Remarks", _headerData.Remarks), new XAttribute("CSTAccountId", 0),
                                        new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                        new XAttribute("ServiceTaxAccountId", _headerData.GetBarcodePurchaseRate), new XAttribute("BEDAccountId", 0), new XAttribute("EdCessAccountId", 0),
                                        new XAttribute("SHEdCessAccountId", 0), new XAttribute("Broker", String.Empty), new XAttribute("Waybill", String.Empty), new XAttribute("Vehicle", String.Empty), new XAttribute("Driver", String.Empty),
                                        new XAttribute("CurrencyId", _headerData.Currency.Id),
                                        new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                                        new XAttribute("ExchangeRate", _headerData.ExchangeRate), new XAttribute("BinId", _headerData.StorageBin.Id),
                                        new XAttribute("BRSStatus", String.Empty), new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                );

            //Add the Child Element to the Header Collection Parent Element
            headerDataCollection.Add(headerDataValues);

            //XElement - headerDataCollection is Returned
            return headerDataCollection;
        }

        /// <summary>
        /// This Method will consider Product as Row by Row and will extract the Data from the Row and create an XElement and return it
        /// </summary>
        /// <returns>XElement ProductsData contains the Product Data for all None Null Rows</returns>
        public XElement GetProductsDataXElementRowWiseForStockTransfers()
        {
            // The Products root gets one ProductsData child for each grid row except the trailing
            // blank one.
            XElement productDataCollection = new XElement("Products");
            // This counter also bounds the loop. Once it reaches Count - 1, the remaining row is
            // never written.
            int rno = 0;

            foreach (InterBranchBodyData currentItem in _bodyDataSource)
            {
                // The last row of the grid is always skipped, because the grid keeps one blank
                // entry row at the end; a grid of 4 rows writes 3 ProductsData elements. With only
                // the blank row, an empty Products element is returned.
                if (rno < _bodyDataSource.Count - 1)
                {
                    // RNo is numbered from 1 in grid order, so the second written row gets RNo 2.
                    // It is also written back to the row, so the grid and the XML agree.
                    rno++;

                    // A NewExchangeRate above zero overwrites the exchange rate of every written
                    // row before it is serialised. At zero or below, each row keeps its own rate.
                    // This changes the rows themselves, not only the XML.
                    if (_headerData.NewExchangeRate > 0)
                    {
                        currentItem.ExchangeRate = _headerData.NewExchangeRate;
                    }

                    // RNo is assigned before the element is built, so currentItem.RNo and the RNo
                    // attribute always carry the same number.
                    currentItem.RNo = rno;

                    // Several attributes carry values whose names differ from the attribute name,
                    // such as FreeUnitId from CurrencyId, BEDRate from ExchangeRate, DivisionId
                    // from StrPendingTransId, and the Customs and AddlDuty pairs from the ratio
                    // and rate fields. Reordering or renaming them changes what the receiver
                    // stores in each column. Every navigation property read here must be non-null
                    // on each written row.
                    XElement individualDataCollection = new XElement("ProductsData",
                                                new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", rno),
                                                new XAttribute("PendingId", currentItem.ReqPendingId),
                                                new XAttribute("ProductId", currentItem.Product.Id), new XAttribute("ContraAccountId", 0), new XAttribute("UnitId", currentItem.Unit.Id),
                                                new XAttribute("Qty", currentItem.Qty), new XAttribute("CF", currentItem.CF), new XAttribute("FreeUnitId", currentItem.CurrencyId),
                                                new XAttribute("FreeQty", 0), new XAttribute("FreeCF", 0), new XAttribute("MRP", currentItem.MRP), new XAttribute("MRPAmount", 0),
                                                new XAttribute("Rate", currentItem.Rate), new XAttribute("Gross", currentItem.Gross),
                                                new XAttribute("DiscRate", currentItem.DiscRate), new XAttribute("Disc", currentItem.Disc),
                                                new XAttribute("AddlDiscRate", 0.0), new XAttribute("AddlDisc", 0.0), new XAttribute("GrossMinusDisc", 0.0),
                                                new XAttribute("AssVal", currentItem.AssVal), new XAttribute("ServiceTaxRate", currentItem.STRate), new XAttribute("ServiceTax", currentItem.ST),
                                                new XAttribute("BEDRate", currentItem.ExchangeRate), new XAttribute("BED", 0.0), new XAttribute("EdCessRate", currentItem.CessRate), new XAttribute("EdCess", currentItem.Cess),
                                                new XAttribute("SHEdCessRate", 0.0), new XAttribute("SHEdCess", 0.0), new XAttribute("CSTRate", currentItem.CSTRate), new XAttribute("CST", currentItem.CST),
                                                new XAttribute("VATRate", currentItem.VATRate), new XAttribute("VAT", currentItem.VAT), new XAttribute("Net", currentItem.Net), new XAttribute("ExecutiveId", currentItem.Executive.Id),
                                                new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", currentItem.StrPendingTransId), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0),
                                                new XAttribute("CostCentreId", currentItem.CostCentre.Id), new XAttribute("BinId", currentItem.TransitBin.Id), new XAttribute("WarehouseId", 0), new XAttribute("AreaId", currentItem.Brand.Id),
                                                new XAttribute("BeatId", currentItem.Category.Id), new XAttribute("RouteId", currentItem.SubCategory.Id),
                                                new XAttribute("LocationId", currentItem.FromLocation.Id), new XAttribute("AgentId", 0), new XAttribute("TransporterId", 0), new XAttribute("LineInfo", currentItem.LineInfo),
                                                new XAttribute("SizeId", currentItem.Size.Id), new XAttribute("ColorId", currentItem.Color.Id), new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Narration1", currentItem.Narration1), new XAttribute("Narration2", currentItem.PartNo2), new XAttribute("Narration3", currentItem.ConsignmentNo),
                                                new XAttribute("Narration4", currentItem.Narration4), new XAttribute("Narration5", currentItem.Narration5),
                                                new XAttribute("Date1", currentItem.ExpiryDateAsString), new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("CustomsDutyRate", currentItem.RatioWithVAT), new XAttribute("CustomsDuty", currentItem.PRate),
                                                new XAttribute("AddlDutyRate", currentItem.RatioWithoutVAT), new XAttribute("AddlDuty", currentItem.SalesRate),
                                                new XAttribute("TypeId", currentItem.Type.Id),
                                                new XAttribute("SubTypeId", currentItem.SubType.Id), new XAttribute("StyleId", currentItem.Style.Id),
                                                new XAttribute("VariantId", currentItem.Variant.Id),
                                                new XAttribute("MarginRate", currentItem.MarginPercentage), new XAttribute("SDiscRate", currentItem.SaleDiscPercentage),
                                                new XAttribute("RackId", currentItem.Rack.Id), new XAttribute("StyleNo", currentItem.StyleNo), new XAttribute("UPLUG", currentItem.UPLUG));

                    // Elements are added in grid order, so the position of a ProductsData element
                    // matches its RNo.
                    productDataCollection.Add(individualDataCollection);
                }
            }

            //XML DataSet is Returned - ProductsData Consists of all products associated with it
            return productDataCollection;
        }

        #endregion
    

        /// <summary>
        /// Sets off the stock transfer requests the rows were filled from (ReqPendingId, which the
        /// product rows also carry as their PendingId), by the quantity in base unit, as the funds
        /// transfer sets off its pending.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForStockTransferRequest()
        {
            XElement pendingSetoff = new XElement("PendingSetoff");
            int rno = 0;
            foreach (InterBranchBodyData data in _bodyDataSource)
            {
                rno++;
                if (data.ReqPendingId > 0 && data.QtyInBase > 0)
                    pendingSetoff.Add(new XElement("PendingSetoffData",
                        new XAttribute("PendingId", data.ReqPendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rno),
                        new XAttribute("PendingSetoffValue", data.QtyInBase)));
            }
            return pendingSetoff;
        }
    }
}
