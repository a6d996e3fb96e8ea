/*
 * Keeps the data of a stock-movement voucher that also records a student, class, section and
 * admission number. It holds a header object, an observable grid of body rows whose last item is a
 * blank entry row, and a single footer row of totals. Rows arrive from barcode scans, product
 * picks, pending lists or a loaded voucher. Each of these paths either fills the trailing row or
 * rebuilds the grid, then appends a fresh blank row. The Get...XElement methods turn the header
 * and the grid rows into the Header, Products, Pending, PendingSetoff, StockLedger and
 * AccountingBarcodes elements, numbering rows in grid order. Many generic attribute slots carry
 * other fields, such as Student.Id in TaxTypeId, and the fill methods read them back from the same
 * slots.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using BrivaVio;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using MessageType = BrivaVio.MessageType;

namespace PrivoLia
{
    /// <summary>
    /// Transaction specific info 
    /// </summary>
    public class EduMgmtLibraryManagementViewModel
    {
        /// <summary>
        /// Header fields of the voucher. The exports and AddNewRowToTheDataGridWithHeaderMstValues
        /// read its Branch, Location, StorageBin and other selections through .Id, so those must be
        /// set before a row is added or a voucher is exported.
        /// </summary>
        public EduMgmtLibraryManagementHeaderData _headerData;
        /// <summary>
        /// A body-data object used as the totals row. It is the only item in _footerDataSource, and
        /// UpdateFooterData overwrites its Qty, QtyInBase, PendingQty, PendingBalanceQty and
        /// Balance.
        /// </summary>
        public EduMgmtLibraryManagementBodyData _footerData;

        /// <summary>
        /// Grid rows. The last item serves as the blank entry row: every export loop except the
        /// sales barcode one stops after Count - 1 rows, scans fill that row in place, and each
        /// fill method removes or clears it before appending, then adds a new one.
        /// </summary>
        public ObservableCollection<EduMgmtLibraryManagementBodyData> _bodyDataSource;
        /// <summary>
        /// Wraps the single _footerData so the totals row can be bound like the grid. The same
        /// instance stays in it, so a totals update needs no re-add.
        /// </summary>
        public ObservableCollection<EduMgmtLibraryManagementBodyData> _footerDataSource;
        /// <summary>
        /// _transId is 0 for a new voucher and takes the loaded TransId in edit mode, and it is
        /// copied into every exported element. _pendingId is a running counter that
        /// GetPendingDataXElementForSTB increments once per exported row, so its value before that
        /// call decides the first PendingId written.
        /// </summary>
        public long _transId, _pendingId;
        private ListHelper lh;
        private TrailVersionHelper tvH;
        private int _menuItemId;

        /// <summary>
        /// Lookup lists for selections. The header fill methods pass loaded Branch and
        /// ContraAccount through ValidateWithGivenIdAndList together with BranchList and
        /// ContraAccountList, which AssignList leaves untouched.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> TransactionCurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> TransitBinList = new List<CommonMstData>();

        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        public List<CommonMstData> AccountList = new List<CommonMstData>();
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> CostCenterList = new List<CommonMstData>();
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();

        /// <summary>
        /// A loaded TaxTypeId is matched by Id against StudentList. GetStudentsList builds entries
        /// of this shape from XML, and a loaded Id that is missing from the list leaves the header
        /// Student unchanged.
        /// </summary>
        public List<CommonMstData> StudentList = new List<CommonMstData>();
        public List<CommonMstData> ClassList = new List<CommonMstData>();
        public List<CommonMstData> SectionList = new List<CommonMstData>();

        #region Constructor
        /// <summary>
        /// menuItemId is stored and written as MenuItemId into every exported element.
        /// </summary>
        public EduMgmtLibraryManagementViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;

            // Header and footer both receive a back-reference to this view model.
            _headerData = new EduMgmtLibraryManagementHeaderData(this);
            _footerData = new EduMgmtLibraryManagementBodyData(this);

            _bodyDataSource = new ObservableCollection<EduMgmtLibraryManagementBodyData>();
            _footerDataSource = new ObservableCollection<EduMgmtLibraryManagementBodyData>();

            // Seeds the blank entry row directly rather than through
            // AddNewRowToTheDataGridWithHeaderMstValues, which dereferences the header Branch,
            // Location and StorageBin.
            _bodyDataSource.Add(new EduMgmtLibraryManagementBodyData(this));
            _footerDataSource.Add(_footerData);

            lh = new ListHelper();
            tvH = new TrailVersionHelper();
            // AssignList calls through lh, so it must follow the assignment above.
            AssignList();
        }

        /// <summary>
        /// Reloads five lookup lists from master data by type and resets the location, storage bin
        /// and product lists to empty. BranchList, ContraAccountList, StudentList and the other
        /// lists keep their contents, so whatever fills them has to run separately.
        /// </summary>
        public void AssignList()
        {
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.User);
            TransactionCurrencyList = lh.GetCommonMstDataList(MstTypeId.CurrencyMst);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateTypeMst);
            CostCenterList = lh.GetCommonMstDataList(MstTypeId.CostCenterMgmtMst);
            DivisionList = lh.GetCommonMstDataList(MstTypeId.DivisionMst);
            LocationList = new List<CommonMstData>();
            StorageBinList = new List<CommonMstData>();
            ProductList = new List<CommonMstData>();
            WSProductList = new List<CommonMstData>();
        }
        #endregion

        #region Control Clearing Methods

        /// <summary>
        /// Resets the header text, amount, number and date fields and empties Class, Section,
        /// Student and AdmissionNo. Branch, Location, StorageBin, TransitBin, Executive,
        /// ContraAccount and the currency selections are left as they are, so the next voucher
        /// starts with them.
        /// </summary>
        public void ClearingTextFields()
        {
            // Dates are reset to the current moment, time of day included.
            _headerData.Date = System.DateTime.Now;
            _headerData.RefBillDate = System.DateTime.Now;
            _headerData.RefBillNo = string.Empty;
            _headerData.LRNo = string.Empty;
            _headerData.LineInfo = string.Empty;
            _headerData.TowardsVNo = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.Amount = decimal.Zero;
            _headerData.AmountInCC = decimal.Zero;
            _headerData.PendingVNo = string.Empty;
            _headerData.PendingBalanceAmount = decimal.Zero;
            _headerData.PendingAmount = decimal.Zero;
            _headerData.InstrumentNo = string.Empty;
            _headerData.InstrumentDate = System.DateTime.Now;
            _headerData.VoucherNo = 0;
            _headerData.Class = null;
            _headerData.Section = null;
            _headerData.AdmissionNo = string.Empty;
            _headerData.Student = null;
        }

        /// <summary>
        /// Empties the grid and adds one blank entry row. The footer keeps its old totals until
        /// UpdateFooterData is called. The new row takes its Balance from the current header
        /// Branch, Location and StorageBin, so those must be set.
        /// </summary>
        public void ClearingBodyValues()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        #endregion

        #region Body And Footer Filling Methods
        /// <summary>
        /// Adding an body row
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            // Builds the blank entry row that the grid keeps at its end. It copies the header
            // Executive and asks the row for the balance at the header Branch, Location and
            // StorageBin for whatever Product the new row holds. A null header Branch, Location or
            // StorageBin throws here, and the scan, product and fill paths call this.
            EduMgmtLibraryManagementBodyData bObj = new EduMgmtLibraryManagementBodyData(this);
            bObj.Executive = _headerData.Executive;
            bObj.Balance = bObj.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bObj.Product);
            _bodyDataSource.Add(bObj);
        }

        /// <summary>
        /// Loads pending lines into the grid. With clearingRequired the grid is emptied; otherwise
        /// only the trailing blank row is removed, so pendings are appended after the rows already
        /// entered. Each ProductsData child becomes a row that starts with its whole pending
        /// balance as Qty, and a new blank row is added at the end. With clearingRequired false on
        /// an empty grid, RemoveAt(-1) throws.
        /// </summary>
        public void BodyFillingValuesForPendingsFillingAtServer(XElement productsXEle, bool clearingRequired)       // For filling body values
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement xele in productsXEle.Elements())
            {
                // Children with other names are ignored.
                if (xele.Name.ToString() == "ProductsData")
                {
                    EduMgmtLibraryManagementBodyData rData = new EduMgmtLibraryManagementBodyData(this);

                    // ProductId, RNo, PendingId, PendingVNo, PendingQty, PendingBalanceQty,
                    // UnitId, CF, ExecutiveId and LineInfo are read without a null check, so an
                    // element lacking one throws. The other attributes are optional.
                    rData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    // The product group name comes from the item master of the product's ParentId.
                    rData.ProductGroup = lh.GetItemMstData(rData.Product.ParentId).BaseData.Name;
                    rData.RNo = Convert.ToInt32(xele.Attribute("RNo").Value);
                    rData.PendingId = Convert.ToInt64(xele.Attribute("PendingId").Value);
                    rData.PendingVNo = xele.Attribute("PendingVNo").Value;
                    rData.PendingQty = Convert.ToDecimal(xele.Attribute("PendingQty").Value);
                    rData.PendingBalanceQty = Convert.ToDecimal(xele.Attribute("PendingBalanceQty").Value);

                    // Brand, Category and SubCategory travel in the AreaId, BeatId and RouteId
                    // slots, and ConsignmentNo and PartNo2 travel in Narration3 and Narration2.
                    // These are the slots GetProductsDataXElementRowWiseForStockTransfers writes
                    // them into.
                    if (xele.Attribute("AreaId") != null) rData.Brand = lh.GetCommonMstData(xele.Attribute("AreaId").Value);
                    if (xele.Attribute("BeatId") != null) rData.Category = lh.GetCommonMstData(xele.Attribute("BeatId").Value);
                    if (xele.Attribute("RouteId") != null) rData.SubCategory = lh.GetCommonMstData(xele.Attribute("RouteId").Value);
                    if (xele.Attribute("ColorId") != null) rData.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                    if (xele.Attribute("SizeId") != null) rData.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                    if (xele.Attribute("Narration3") != null) rData.ConsignmentNo = xele.Attribute("Narration3").Value;
                    if (xele.Attribute("Narration2") != null) rData.PartNo2 = xele.Attribute("Narration2").Value;
                    // MRVNoId sets the header IsTBDisable, not a row field, so when several rows
                    // carry it the last one wins. IsTBDisable 0 makes the ledger and barcode
                    // exports add the transit-bin lines.
                    if (xele.Attribute("MRVNoId") != null) _headerData.IsTBDisable = Convert.ToInt32(xele.Attribute("MRVNoId").Value);

                    rData.Unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    rData.CF = Convert.ToDecimal(xele.Attribute("CF").Value);
                    // Quantity defaults to the full pending balance and is converted with the
                    // row's conversion factor. For example, a balance of 4 with CF 6 gives Qty 4
                    // and QtyInBase 24.
                    rData.Qty = rData.PendingBalanceQty;
                    rData.QtyInBase = rData.Qty * rData.CF;

                    // BaseUnit comes from the product's base-unit record and is kept apart from
                    // the Unit the line was entered in.
                    MstBaseUnitData quData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(rData.Product.Id);
                    rData.BaseUnit = quData.BaseUnit;

                    // TransitBinId and TransferedLocationId fill TransitBin and FromLocation only
                    // when present; otherwise the row keeps what its constructor set.
                    if (xele.Attribute("TransitBinId") != null)
                    {
                        rData.TransitBin = lh.GetCommonMstData(xele.Attribute("TransitBinId").Value);
                    }
                    if (xele.Attribute("TransferedLocationId") != null)
                    {
                        rData.FromLocation = lh.GetCommonMstData(xele.Attribute("TransferedLocationId").Value);
                    }

                    // Balance is looked up for the header Branch, Location and StorageBin, not for
                    // the row's FromLocation.
                    rData.Balance = rData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, rData.Product);
                    rData.Executive = lh.GetCommonMstData(xele.Attribute("ExecutiveId").Value);
                    // An Executive Id of 0 falls back to the header Executive, so a line saved
                    // without an executive takes the voucher's.
                    if (rData.Executive.Id == 0)
                    {
                        rData.Executive = _headerData.Executive;
                    }
                    rData.LineInfo = xele.Attribute("LineInfo").Value;
                    // FreeUnitId carries CurrencyId and BEDRate carries ExchangeRate, the same
                    // slots the products export uses.
                    if (xele.Attribute("FreeUnitId") != null)
                    {
                        rData.CurrencyId = Convert.ToInt64(xele.Attribute("FreeUnitId").Value);
                    }

                    if (xele.Attribute("BEDRate") != null)
                    {
                        rData.ExchangeRate = Convert.ToDecimal(xele.Attribute("BEDRate").Value);
                    }

                    _bodyDataSource.Add(rData);
                }
            }

            // Restores the trailing blank row that was removed or cleared at the start.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Recomputes the totals row as plain sums over every grid row, the trailing entry row
        /// included. Rows of Qty 2 and 3 plus an entry row at 0 give a footer Qty of 5. The scan
        /// and fill paths call this after they change rows.
        /// </summary>
        public void UpdateFooterData() //For Update Grid
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.PendingBalanceQty = _bodyDataSource.Sum(x => x.PendingBalanceQty);

            _footerData.PendingQty = _bodyDataSource.Sum(x => x.PendingQty);
            // Balance is summed across rows too, so two rows of the same product each add their
            // own looked-up balance.
            _footerData.Balance = _bodyDataSource.Sum(x => x.Balance);
        }

        /// <summary>
        /// Applies one scanned barcode element. Any exception, including a missing attribute, is
        /// caught and shown in an error message, and the scan stops where it failed.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele)
        {
            try
            {
                // The scan works on the last row, which is the blank entry row. On an empty grid
                // this index is -1 and the catch reports it.
                EduMgmtLibraryManagementBodyData pData = _bodyDataSource[_bodyDataSource.Count - 1];
                if (pData != null)
                {
                    /* For Item Mst And It's Base */
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal qty = new decimal();

                    // The pairs are checked in order, so a name attribute overrides the Id
                    // attribute when both are present: Product over ProductId, and Unit over
                    // UnitId. Qty stays 0 when it is absent.
                    if (xele.Attribute("ProductId") != null)
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("Product") != null)
                        product = lh.GetMasterDataFromDataBaseUsingName(xele.Attribute("Product").Value, Convert.ToInt32(MstTypeId.ItemMst));
                    if (xele.Attribute("UnitId") != null)
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    if (xele.Attribute("Unit") != null)
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    if (xele.Attribute("Qty") != null)
                        qty = Convert.ToDecimal(xele.Attribute("Qty").Value);

                    // A product whose Id is not above zero leaves the grid unchanged and shows no
                    // message.
                    if (product.Id > 0)
                    {
                        // When no unit was resolved, the product's base unit is used, so the
                        // repeat check below compares against rows entered in the base unit.
                        if (unit.Id == 0)
                        {
                            MstBaseUnitData quData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                            unit = quData.BaseUnit;
                        }

                        // A repeat scan matches on product, unit and barcode, ignoring case in the
                        // barcode. The Barcode attribute is required here. Without it the lookup
                        // throws, and the catch shows the error and adds nothing.
                        List<EduMgmtLibraryManagementBodyData> DList = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id)
                            && x.Unit.Id.Equals(unit.Id)
                            && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())).ToList();
                        if (DList != null && DList.Count > 0)
                        {
                            MstBaseUnitData quData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(DList[0].Product.Id);
                            // A product that is not serial-number-wise may be bumped only while
                            // the row's Qty is below the scanned Qty; a serial-number-wise product
                            // is bumped on every repeat. For example, a row at Qty 2 scanned with
                            // Qty 5 goes to 3, and a later scan with Qty 3 is refused because 3 >=
                            // 3. With no Qty attribute qty is 0, so such a repeat is refused.
                            if (!quData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNoWise)) && DList[0].Qty >= qty)
                            {
                                DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Information, "Already scanned or Qty exceeded.");
                                msgBox.ShowDialog();
                            }
                            else
                            {
                                // An accepted repeat adds exactly 1, whatever Qty the barcode
                                // carries.
                                DList[0].Qty = DList[0].Qty + 1;
                                UpdateFooterData();
                                // The header SerialNo is cleared only after an accepted scan; a
                                // refused repeat leaves it as it is.
                                _headerData.SerialNo = string.Empty;
                            }
                        }
                        else
                        {
                            // A first scan fills the entry row in place with Qty 1. The Qty
                            // attribute is used only for the repeat check above.
                            pData.Product = product;

                            // The unit is replaced only when one with a positive Id was resolved;
                            // otherwise the row keeps the unit its constructor set.
                            if (unit.Id > 0)
                                pData.Unit = unit;
                            pData.Qty = 1;
                            if (xele.Attribute("Barcode") != null)
                                pData.LineInfo = xele.Attribute("Barcode").Value;
                            if (xele.Attribute("ColorId") != null)
                                pData.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null)
                                pData.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null)
                                pData.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null)
                                pData.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null)
                                pData.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("ConsignmentNo") != null)
                                pData.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null)
                                pData.PartNo2 = xele.Attribute("PartNo2").Value;
                            if (xele.Attribute("CurrencyId") != null)
                            {
                                pData.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                            }
                            if (xele.Attribute("ExchangeRate") != null)
                            {
                                pData.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                            }
                            // Order matters here: the filled row becomes a normal row, a new blank
                            // row is appended, and then the totals are recomputed.
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            UpdateFooterData();
                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Fields already written to the entry row before a failure stay written.
                DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                msgBox.ShowDialog();
            }
        }

        /// <summary>
        /// Adds the header's selected Product as one unit. If a row of that product in its base
        /// unit exists, it gets +1. Otherwise, when the entry row's Product is not null, the entry
        /// row takes the product with Qty 1 and a new blank row is appended. The header Product is
        /// cleared in every case and must be non-null on entry, because its Id is read first.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            MstBaseUnitData quData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id);

            // Only rows in the product's base unit count as matches, so a row of the same product
            // in another unit is not bumped.
            List<EduMgmtLibraryManagementBodyData> DList = _bodyDataSource.Where(x => x.Product.Id.Equals(_headerData.Product.Id) && x.Unit.Id.Equals(quData.BaseUnit.Id)
                ).ToList();
            if (DList != null && DList.Count > 0)
            {
                DList[0].Qty = DList[0].Qty + 1;
            }
            else
            {
                EduMgmtLibraryManagementBodyData pData = _bodyDataSource[_bodyDataSource.Count - 1];
                if (pData.Product != null)
                {
                    pData.Product = _headerData.Product;
                    pData.Qty = 1;
                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            // Unlike the scan path, this method does not call UpdateFooterData.
            _headerData.Product = null;
        }

        #endregion

        #region Get Master List

        /// <summary>
        /// Builds a lookup list from every child element, whatever its name. Name, MstId, Code,
        /// Description, Inactive and ParentId must all be present, and the numeric ones must
        /// convert, or the call throws. An element with no children yields an empty list.
        /// </summary>
        public List<CommonMstData> GetStudentsList(XElement dataXEle)
        {
            List<CommonMstData> mstDList = new List<CommonMstData>();
            foreach (XElement xEle in dataXEle.Elements())
            {
                CommonMstData mData = new CommonMstData();
                mData.Name = xEle.Attribute("Name").Value;
                // MstId maps to Id, which is what the header fill matches a loaded TaxTypeId
                // against.
                mData.Id = Convert.ToInt64(xEle.Attribute("MstId").Value);
                mData.Code = xEle.Attribute("Code").Value;
                mData.Description = xEle.Attribute("Description").Value;
                mData.Inactive = Convert.ToInt32(xEle.Attribute("Inactive").Value);
                mData.ParentId = Convert.ToInt64(xEle.Attribute("ParentId").Value);

                mstDList.Add(mData);
            }
            return mstDList;
        }
        #endregion

        #region Get XElement Values

        #region Header, Products, Pending Elements & Others
        /// <summary>
        /// Builds the Header element of a stock transfer with a single HeaderData child. Branch,
        /// Location, ContraAccount, Executive, Class, Section, TransitBin, Student, Currency,
        /// ExchangeRateType and StorageBin are dereferenced, so each must be set. Unused slots are
        /// written as 0 or empty, and DueDate is today's date as yyyy-MM-dd rather than a header
        /// field.
        /// </summary>
        public XElement GetHeaderDataXElementForStockTransferToBranch()
        {
            XElement xEleHeader = new XElement("Header");

            // The edit-mode header fill reads these reused slots back: Class.Id in DivisionId,
            // Section.Id in ProjectId, TransitBin.Id in RouteId, Student.Id in TaxTypeId,
            // AdmissionNo in Broker, IsTBDisable in MRVNoId, and Inclusive as 1 or 0 in
            // OrderVNoId.
            XElement xEleHeaderData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", _headerData.Class.Id),
                new XAttribute("ProjectId", _headerData.Section.Id),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", _headerData.TransitBin.Id),
                new XAttribute("TaxTypeId", _headerData.Student.Id), //Currently using for temporary from studinet
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", _headerData.IsTBDisable),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.AdmissionNo),
                new XAttribute("Waybill", string.Empty),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            xEleHeader.Add(xEleHeaderData);
            return xEleHeader;
        }

        /// <summary>
        /// Writes one ProductsData element per grid row except the trailing entry row. It also
        /// stamps each row's RNo with the number the row is exported under, so later RNo lookups
        /// see the same numbers. PendingId is written as 0 here, because pending links go in the
        /// separate Pending and PendingSetoff elements.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForStockTransfers()
        {

            XElement xEleProducts = new XElement("Products");
            int rNo = 0;

            foreach (EduMgmtLibraryManagementBodyData pObj in _bodyDataSource)
            {
                // The guard compares the counter, not the row index, so exactly the first Count -
                // 1 rows pass. With three rows the counter goes 1, 2, and the third row fails 2 <
                // 2.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    pObj.RNo = rNo;
                    // Row slots carry other fields: CurrencyId in FreeUnitId, ExchangeRate in
                    // BEDRate, TransitBin in BinId, FromLocation in LocationId, and Brand,
                    // Category and SubCategory in AreaId, BeatId and RouteId. Those objects, plus
                    // Product, Unit, Executive, Size and Color, must be non-null on every exported
                    // row. Date1 is a DateTime, which XAttribute writes in XML date-time form,
                    // while Date2 and Date3 are date-only strings.
                    XElement xEleProductsData = new XElement("ProductsData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", pObj.Product.Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", pObj.Unit.Id),
                        new XAttribute("Qty", pObj.Qty),
                        new XAttribute("CF", pObj.CF),
                        new XAttribute("FreeUnitId", pObj.CurrencyId),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", 0),
                        new XAttribute("MRPAmount", 0),
                        new XAttribute("Rate", decimal.Zero),
                        new XAttribute("Gross", decimal.Zero),
                        new XAttribute("DiscRate", 0d),
                        new XAttribute("Disc", 0d),
                        new XAttribute("AddlDiscRate", 0d),
                        new XAttribute("AddlDisc", 0d),
                        new XAttribute("GrossMinusDisc", 0d),
                        new XAttribute("AssVal", 0d),
                        new XAttribute("ServiceTaxRate", 0d),
                        new XAttribute("ServiceTax", 0d),
                        new XAttribute("BEDRate", pObj.ExchangeRate),
                        new XAttribute("BED", 0d),
                        new XAttribute("EdCessRate", 0d),
                        new XAttribute("EdCess", 0d),
                        new XAttribute("SHEdCessRate", 0d),
                        new XAttribute("SHEdCess", 0d),
                        new XAttribute("CSTRate", 0d),
                        new XAttribute("CST", 0d),
                        new XAttribute("VATRate", decimal.Zero),
                        new XAttribute("VAT", decimal.Zero),
                        new XAttribute("Net", decimal.Zero),
                        new XAttribute("ExecutiveId", pObj.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", pObj.TransitBin.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AreaId", pObj.Brand.Id),
                        new XAttribute("BeatId", pObj.Category.Id),
                        new XAttribute("RouteId", pObj.SubCategory.Id),
                        new XAttribute("LocationId", pObj.FromLocation.Id),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("LineInfo", pObj.LineInfo),
                        new XAttribute("SizeId", pObj.Size.Id),
                        new XAttribute("ColorId", pObj.Color.Id),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", pObj.Narration1),
                        new XAttribute("Narration2", pObj.PartNo2), //Currently using for PartNo2
                        new XAttribute("Narration3", pObj.ConsignmentNo), //Currently using for Consignment No
                        new XAttribute("Narration4", string.Empty),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", DateTime.Now),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", decimal.Zero),
                        new XAttribute("CustomsDuty", decimal.Zero),
                        new XAttribute("AddlDutyRate", decimal.Zero),
                        new XAttribute("AddlDuty", decimal.Zero),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", decimal.Zero),
                        new XAttribute("SDiscRate", decimal.Zero),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                        );
                    xEleProducts.Add(xEleProductsData);
                }
            }
            return xEleProducts;
        }

        /// <summary>
        /// Writes one PendingData element per exported row and gives each a fresh PendingId from
        /// _pendingId. Starting at 40, two rows yield PendingIds 41 and 42 and leave the counter at
        /// 42, so a second call continues from there. The row's Qty is the pending value, the
        /// header Branch fills both PendingBranchId and PendingBaseId, and Student.Id fills
        /// PendingToBranchId.
        /// </summary>
        public XElement GetPendingDataXElementForSTB(PendingType pendingType)
        {
            XElement xElePending = new XElement("Pending");
            int rNo = 0;

            foreach (EduMgmtLibraryManagementBodyData pObj in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    _pendingId++;
                    XElement xElePendingData = new XElement("PendingData",
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.Branch.Id),
                        new XAttribute("PendingItemId", pObj.Product.Id),
                        new XAttribute("PendingValue", pObj.Qty),
                        new XAttribute("PendingToBranchId", _headerData.Student.Id)
                        );
                    xElePending.Add(xElePendingData);
                }
            }
            return xElePending;
        }

        /// <summary>
        /// Builds stock ledger lines for each exported row through the voucher helper. The first
        /// line is at the header StorageBin with QtyInBase in the third of the four decimal
        /// arguments. When header IsTBDisable is 0, a second line under the same row number puts
        /// QtyInBase in the first decimal argument at the header TransitBin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            int rNo = 0;
            XElement xEleStockLedger = new XElement("StockLedger");
            VoucherDataHelper vHelper = new VoucherDataHelper();

            foreach (EduMgmtLibraryManagementBodyData pObj in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    XElement xEleStockLedgerData = vHelper.GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id,
                    _headerData.Location.Id, pObj.Product.Id, decimal.Zero, decimal.Zero, pObj.QtyInBase, decimal.Zero, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    xEleStockLedger.Add(xEleStockLedgerData);

                    // With two exported rows and IsTBDisable 0, the element holds four lines
                    // numbered 1, 1, 2, 2; any other IsTBDisable value gives two.
                    if (_headerData.IsTBDisable.Equals(0))
                    {
                        XElement xEleStockLedgerDataTB = vHelper.GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id,
                        _headerData.Location.Id, pObj.Product.Id, pObj.QtyInBase, decimal.Zero, decimal.Zero, decimal.Zero, 0, 0, _headerData.TransitBin.Id, 0, string.Empty, 0);
                        xEleStockLedger.Add(xEleStockLedgerDataTB);
                    }
                }
            }
            return xEleStockLedger;
        }

        /// <summary>
        /// Builds AccountingBarcodes lines for rows that have a barcode in LineInfo and whose
        /// product is batch-wise, product-wise or of no barcode type; other barcode types are left
        /// out. rowNo counts every row visited, rNo counts only the rows that produce lines, and
        /// both go to the helper. A serial-number-wise product in row 1 and a batch product in row
        /// 2 give one line with rowNo 2 and rNo 1.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWise()
        {
            VoucherDataHelper vHelper = new VoucherDataHelper();
            XElement xEleAccBarcode = new XElement("AccountingBarcodes");
            int rowNo = 0, rNo = 0;

            foreach (EduMgmtLibraryManagementBodyData pObj in _bodyDataSource)
            {
                // This guard lets every row through, the trailing entry row included. A row with
                // an empty LineInfo is still dropped by the check below, but its product's
                // base-unit data is looked up first.
                if (rowNo < _bodyDataSource.Count)
                {
                    rowNo++;

                    MstBaseUnitData quData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(pObj.Product.Id);

                    if (!string.IsNullOrEmpty(pObj.LineInfo) && (quData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchNoWise)) ||
                        quData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.None)) ||
                        quData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ProductWise))))
                    {
                        rNo++;
                        // The storage-bin line puts Qty in the third of the four decimals after
                        // the SubCategory Id; the transit line below puts it in the second.
                        XElement xEleAccBarcodeData = vHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, rNo, rowNo,
                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, pObj.LineInfo, pObj.Product.Id,
                        pObj.Color.Id, pObj.Size.Id, pObj.Brand.Id, pObj.Category.Id, pObj.SubCategory.Id,
                        decimal.Zero, decimal.Zero, pObj.Qty, decimal.Zero, pObj.ConsignmentNo, pObj.PartNo2,
                        decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero,
                        pObj.CurrencyId, pObj.ExchangeRate);
                        xEleAccBarcode.Add(xEleAccBarcodeData);

                        // The transit-bin line repeats the rNo and rowNo of the line above and is
                        // written only when IsTBDisable is 0.
                        if (_headerData.IsTBDisable.Equals(0))
                        {
                            XElement xEleAccBarcodeDataTB = vHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, rNo, rowNo,
                            _headerData.Branch.Id, _headerData.Location.Id, _headerData.TransitBin.Id, pObj.LineInfo, pObj.Product.Id,
                            pObj.Color.Id, pObj.Size.Id, pObj.Brand.Id, pObj.Category.Id, pObj.SubCategory.Id,
                            decimal.Zero, pObj.Qty, decimal.Zero, decimal.Zero, pObj.ConsignmentNo, pObj.PartNo2,
                            decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero,
                            pObj.CurrencyId, pObj.ExchangeRate);
                            xEleAccBarcode.Add(xEleAccBarcodeDataTB);
                        }
                    }
                }
            }
            return xEleAccBarcode;
        }

        /// <summary>
        /// Same layout as the stock-transfer header except RouteId, which is written as 0 instead
        /// of the TransitBin Id, so TransitBin is not read by this export.
        /// </summary>
        public XElement GetHeaderDataXElementForStockReceivedFromBranch()
        {
            XElement xEleHeader = new XElement("Header");

            XElement xEleHeaderData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", _headerData.Class.Id),
                new XAttribute("ProjectId", _headerData.Section.Id),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", _headerData.Student.Id), //Currently using for temporary from studinet
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", _headerData.IsTBDisable),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.AdmissionNo),
                new XAttribute("Waybill", string.Empty),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            xEleHeader.Add(xEleHeaderData);
            return xEleHeader;
        }

        /// <summary>
        /// Counterpart of the output ledger. The StorageBin line at the header branch and location
        /// puts QtyInBase in the first decimal argument. When IsTBDisable is 0, a second line
        /// passes the header Student.Id in the branch position, along with the row's FromLocation
        /// and TransitBin, with QtyInBase in the third decimal argument. In that case each exported
        /// row's FromLocation and TransitBin must be set.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            int rNo = 0;
            XElement xEleStockLedger = new XElement("StockLedger");
            VoucherDataHelper vHelper = new VoucherDataHelper();

            foreach (EduMgmtLibraryManagementBodyData pObj in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    XElement xEleStockLedgerData = vHelper.GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id,
                    _headerData.Location.Id, pObj.Product.Id, pObj.QtyInBase, decimal.Zero, decimal.Zero, decimal.Zero, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    xEleStockLedger.Add(xEleStockLedgerData);

                    if (_headerData.IsTBDisable.Equals(0))
                    {
                        XElement xEleStockLedgerDataTB = vHelper.GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Student.Id,
                        pObj.FromLocation.Id, pObj.Product.Id, decimal.Zero, decimal.Zero, pObj.QtyInBase, decimal.Zero, 0, 0, pObj.TransitBin.Id, 0, string.Empty, 0);
                        xEleStockLedger.Add(xEleStockLedgerDataTB);
                    }
                }
            }
            return xEleStockLedger;
        }

        /// <summary>
        /// Set-offs cover only rows linked to a pending with a positive Qty, numbered by grid
        /// position like the product rows. A zero-quantity row leaves its pending untouched.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForStockTransfer()
        {
            XElement xElePendingSetoffData = new XElement("PendingSetoff");
            int rNo = 0;

            foreach (EduMgmtLibraryManagementBodyData pObj in this._bodyDataSource)
            {
                // Because rNo advances before the check, a skipped row still takes its number.
                // With rows pending, plain, pending, the set-offs carry RNo 1 and 3.
                rNo++;
                if (pObj.PendingId > 0 && pObj.Qty > decimal.Zero)
                {
                    XElement xElePendingSetoffDataData = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", pObj.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingSetoffValue", pObj.Qty)
                        );
                    xElePendingSetoffData.Add(xElePendingSetoffDataData);
                }
            }
            return xElePendingSetoffData;
        }

        /// <summary>
        /// Barcode export for received stock. For batch-wise, none and product-wise products, the
        /// transit line comes first, and only when IsTBDisable is 0; it uses Student.Id,
        /// FromLocation and TransitBin with Qty in the third decimal after the SubCategory Id. The
        /// storage line follows at the header Branch, Location and StorageBin with Qty in the
        /// second. Unlike the sales export, LineInfo is not required and the trailing entry row is
        /// skipped.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForStockRecivedFromBranch()
        {
            VoucherDataHelper vHelper = new VoucherDataHelper();
            XElement xEleAccBarcode = new XElement("AccountingBarcodes");
            int rowNo = 0, rNo = 0;

            foreach (EduMgmtLibraryManagementBodyData pObj in _bodyDataSource)
            {
                if (rowNo < _bodyDataSource.Count - 1)
                {
                    rowNo++;

                    MstBaseUnitData quData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(pObj.Product.Id);

                    if (quData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchNoWise)) || quData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.None))
                        || quData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ProductWise)))
                    {
                        // rNo advances once per qualifying row, and both lines of that row share
                        // it.
                        rNo++;

                        if (_headerData.IsTBDisable.Equals(0))
                        {
                            XElement xEleAccBarcodeDataTB = vHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, rNo, rowNo,
                            _headerData.Student.Id, pObj.FromLocation.Id, pObj.TransitBin.Id, pObj.LineInfo, pObj.Product.Id,
                            pObj.Color.Id, pObj.Size.Id, pObj.Brand.Id, pObj.Category.Id, pObj.SubCategory.Id,
                            decimal.Zero, decimal.Zero, pObj.Qty, decimal.Zero, pObj.ConsignmentNo, pObj.PartNo2,
                            decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero,
                            pObj.CurrencyId, pObj.ExchangeRate);
                            xEleAccBarcode.Add(xEleAccBarcodeDataTB);
                        }

                        XElement xEleAccBarcodeData = vHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, rNo, rowNo,
                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, pObj.LineInfo, pObj.Product.Id,
                        pObj.Color.Id, pObj.Size.Id, pObj.Brand.Id, pObj.Category.Id, pObj.SubCategory.Id,
                        decimal.Zero, pObj.Qty, decimal.Zero, decimal.Zero, pObj.ConsignmentNo, pObj.PartNo2,
                        decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero,
                        pObj.CurrencyId, pObj.ExchangeRate);
                        xEleAccBarcode.Add(xEleAccBarcodeData);
                    }
                }
            }
            return xEleAccBarcode;
        }
        #endregion

        #endregion

        #region Fill XElement Values To UI For Edited VoucherNo

        /// <summary>
        /// Loads a saved stock-transfer voucher by walking each child of editedDataXEle and, inside
        /// it, the Header, Products and Pending elements. The header is loaded only when
        /// requiredClear is set; otherwise products are appended to the current grid. Pending is
        /// only remembered, so it reaches BodyFillingValuesForStockTransfer only when it comes
        /// before Products in document order. If it comes after, the empty Data element is passed
        /// and rows get no PendingId.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForSTB(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement xelePendings = new XElement("Data");
            string transVNo = string.Empty;
            foreach (XElement xEle in editedDataXEle.Elements())
            {
                foreach (XElement item in xEle.Elements())
                {
                    if (item.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValuesAtEditModeForSTB(item, editMode);
                        }
                    }
                    else if (item.Name.ToString() == "Products")
                    {
                        // Totals are recomputed right after each Products element is loaded.
                        BodyFillingValuesForStockTransfer(item, xelePendings, requiredClear);
                        UpdateFooterData();
                    }
                    else if (item.Name.ToString() == "Pending")
                    {
                        xelePendings = item;
                    }
                }
            }
        }

        /// <summary>
        /// Copies header values from every HeaderData child, so with several children the last one
        /// wins. In edit mode TransId and Date come from the XML; otherwise TransId becomes 0 and
        /// Date becomes now, while every other field is still copied from the source. BranchId,
        /// LocationId, ContraAccountId, CurrencyId, ExchangeRateTypeId, ExchangeRate, ExecutiveId,
        /// RefBillNo, RefBillDate, TaxTypeId and Remarks are required; the rest are read only when
        /// present.
        /// </summary>
        public void HeaderFillingValuesAtEditModeForSTB(XElement headerXEle, bool editMode) // For Filing Header Values
        {
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(xEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(xEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }

                // The loaded Branch and ContraAccount go through ValidateWithGivenIdAndList with
                // BranchList and ContraAccountList, which AssignList does not fill.
                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("BranchId").Value), BranchList);
                _headerData.Location = lh.GetCommonMstData(xEle.Attribute("LocationId").Value);
                if (xEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(xEle.Attribute("BinId").Value);
                }
                if (xEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = xEle.Attribute("TransactedUser").Value;
                }
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ContraAccountId").Value), ContraAccountList);
                _headerData.Currency = lh.GetCommonMstData(xEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(xEle.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(xEle.Attribute("ExchangeRate").Value);
                _headerData.Executive = lh.GetCommonMstData(xEle.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = xEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(xEle.Attribute("RefBillDate").Value);
                // RouteId holds the TransitBin Id, as the stock-transfer header export writes it.
                if (xEle.Attribute("RouteId") != null)
                {
                    _headerData.TransitBin = lh.GetCommonMstData(xEle.Attribute("RouteId").Value);
                }
                if (xEle.Attribute("MRVNoId") != null)
                {
                    _headerData.IsTBDisable = Convert.ToInt32(xEle.Attribute("MRVNoId").Value);
                }
                if (xEle.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = xEle.Attribute("LRNo").Value;
                }
                if (xEle.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(xEle.Attribute("LRDate").Value);
                }

                // OrderVNoId above 0 sets Inclusive, 0 or less clears it, and an absent attribute
                // leaves Inclusive unchanged.
                if (xEle.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(xEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }

                // TaxTypeId holds the student Id and is required. A value of 0, or an Id missing
                // from StudentList, leaves the current header Student as it is, so after
                // ClearingTextFields the Student stays null.
                long StudentId = Convert.ToInt64(xEle.Attribute("TaxTypeId").Value);
                if (StudentId > 0)
                {
                    var sList = StudentList.Where(x => x.Id.Equals(StudentId)).ToList();
                    if (sList != null && sList.Count > 0)
                    {
                        _headerData.Student = sList[0];
                    }
                }

                // DivisionId and ProjectId hold the Class and Section Ids, and Broker holds the
                // admission number, as the header exports write them.
                if (xEle.Attribute("DivisionId") != null)
                {
                    _headerData.Class = lh.GetCommonMstData(xEle.Attribute("DivisionId").Value);
                }
                if (xEle.Attribute("ProjectId") != null)
                {
                    _headerData.Section = lh.GetCommonMstData(xEle.Attribute("ProjectId").Value);
                }
                if (xEle.Attribute("Broker") != null)
                {
                    _headerData.AdmissionNo = xEle.Attribute("Broker").Value;
                }
                _headerData.Remarks = xEle.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Rebuilds or extends the grid from a saved Products element of a stock transfer. Each
        /// ProductsData row takes its PendingId from the pending elements whose RNo equals its own,
        /// and when several match the last one wins. Unlike the pending and received loaders, this
        /// one requires Narration2 and Narration3, and it does not read TransitBin, FromLocation,
        /// currency or exchange rate.
        /// </summary>
        public void BodyFillingValuesForStockTransfer(XElement productsXEle, XElement pendingXele, bool clearingRequired) // For filling body values
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Appending removes only the trailing blank row. The rows already in the grid keep
                // their RNo values, so numbers can repeat until the next products export renumbers
                // them.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement xEle in productsXEle.Elements())
            {
                if (xEle.Name.ToString() == "ProductsData")
                {
                    EduMgmtLibraryManagementBodyData data = new EduMgmtLibraryManagementBodyData(this);

                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ProductId").Value);
                    // Code, Description and the group name come from the loaded product master,
                    // and Product.Group must be non-null here.
                    data.Code = data.Product.Code;
                    data.Description = data.Product.Description;
                    data.ProductGroup = data.Product.Group.Name;
                    data.RNo = Convert.ToInt32(xEle.Attribute("RNo").Value);
                    if (pendingXele != null && pendingXele.HasElements)
                    {
                        // Every pending element must carry a numeric RNo, because the filter
                        // converts each one for every product row.
                        List<XElement> pList = pendingXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(data.RNo)).ToList();
                        if (pList != null && pList.Count > 0)
                        {
                            foreach (XElement pXele in pList)
                            {
                                data.PendingId = Convert.ToInt64(pXele.Attribute("PendingId").Value);
                            }
                        }
                    }
                    data.ConsignmentNo = xEle.Attribute("Narration3").Value;
                    data.PartNo2 = xEle.Attribute("Narration2").Value;
                    data.Qty = Convert.ToDecimal(xEle.Attribute("Qty").Value);
                    data.Unit = lh.GetCommonMstData(xEle.Attribute("UnitId").Value);
                    data.CF = Convert.ToDecimal(xEle.Attribute("CF").Value);
                    // Base quantity is Qty times CF, so Qty 3 with CF 12 gives 36.
                    data.QtyInBase = data.Qty * data.CF;

                    MstBaseUnitData quData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    data.BaseUnit = quData.BaseUnit;

                    if (xEle.Attribute("AreaId") != null) data.Brand = lh.GetCommonMstData(xEle.Attribute("AreaId").Value);
                    if (xEle.Attribute("BeatId") != null) data.Category = lh.GetCommonMstData(xEle.Attribute("BeatId").Value);
                    if (xEle.Attribute("RouteId") != null) data.SubCategory = lh.GetCommonMstData(xEle.Attribute("RouteId").Value);
                    if (xEle.Attribute("ColorId") != null) data.Color = lh.GetCommonMstData(xEle.Attribute("ColorId").Value);
                    if (xEle.Attribute("SizeId") != null) data.Size = lh.GetCommonMstData(xEle.Attribute("SizeId").Value);

                    data.Balance = data.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                    data.Executive = lh.GetCommonMstData(xEle.Attribute("ExecutiveId").Value);
                    if (data.Executive.Id == 0)
                    {
                        data.Executive = _headerData.Executive;
                    }
                    // LineInfo, which holds the scanned barcode for scanned rows, is required on
                    // every saved row.
                    data.LineInfo = xEle.Attribute("LineInfo").Value;

                    _bodyDataSource.Add(data);
                }
            }

            // Ends with a fresh blank entry row so the grid keeps its trailing row.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Loads a received-stock voucher. It works like the stock-transfer loader but uses
        /// HeaderFillingValuesAtEditMode and looks for PendingSetoff instead of Pending. That
        /// element must also come before Products to be used.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForSRBServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement xelePendings = new XElement("Data");
            string transVNo = string.Empty;
            foreach (XElement xEle in editedDataXEle.Elements())
            {
                foreach (XElement item in xEle.Elements())
                {
                    if (item.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValuesAtEditMode(item, editMode);
                        }
                    }
                    else if (item.Name.ToString() == "Products")
                    {
                        BodyFillingValuesForStockReceived(item, xelePendings, requiredClear);
                        UpdateFooterData();
                    }
                    else if (item.Name.ToString() == "PendingSetoff")
                    {
                        // Copies the enclosing element's VoucherNo onto the set-off element, where
                        // BodyFillingValuesForStockReceived reads it as PendingVNo. The enclosing
                        // element must carry VoucherNo or this throws, and the attribute stays on
                        // the caller's XML after the call.
                        item.Add(new XAttribute("VoucherNo", xEle.Attribute("VoucherNo").Value));
                        xelePendings = item;
                    }
                }
            }
        }

        /// <summary>
        /// Same as the stock-transfer header fill, except that RouteId is not read, so TransitBin
        /// keeps its current value.
        /// </summary>
        public void HeaderFillingValuesAtEditMode(XElement headerXEle, bool editMode) // For Filing Header Values
        {
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(xEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(xEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }

                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("BranchId").Value), BranchList);
                _headerData.Location = lh.GetCommonMstData(xEle.Attribute("LocationId").Value);
                if (xEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(xEle.Attribute("BinId").Value);
                }
                if (xEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = xEle.Attribute("TransactedUser").Value;
                }
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ContraAccountId").Value), ContraAccountList);
                _headerData.Currency = lh.GetCommonMstData(xEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(xEle.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(xEle.Attribute("ExchangeRate").Value);
                _headerData.Executive = lh.GetCommonMstData(xEle.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = xEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(xEle.Attribute("RefBillDate").Value);
                if (xEle.Attribute("MRVNoId") != null)
                {
                    _headerData.IsTBDisable = Convert.ToInt32(xEle.Attribute("MRVNoId").Value);
                }
                if (xEle.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = xEle.Attribute("LRNo").Value;
                }
                if (xEle.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(xEle.Attribute("LRDate").Value);
                }

                if (xEle.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(xEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }

                long StudentId = Convert.ToInt64(xEle.Attribute("TaxTypeId").Value);
                if (StudentId > 0)
                {
                    var sList = StudentList.Where(x => x.Id.Equals(StudentId)).ToList();
                    if (sList != null && sList.Count > 0)
                    {
                        _headerData.Student = sList[0];
                    }
                }

                if (xEle.Attribute("DivisionId") != null)
                {
                    _headerData.Class = lh.GetCommonMstData(xEle.Attribute("DivisionId").Value);
                }
                if (xEle.Attribute("ProjectId") != null)
                {
                    _headerData.Section = lh.GetCommonMstData(xEle.Attribute("ProjectId").Value);
                }

                if (xEle.Attribute("Broker") != null)
                {
                    _headerData.AdmissionNo = xEle.Attribute("Broker").Value;
                }
                _headerData.Remarks = xEle.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Rebuilds or extends the grid from a received-stock Products element. Rows take PendingId
        /// from PendingSetoffData children with a matching RNo, and PendingVNo from the set-off
        /// element's VoucherNo. TransitBin and FromLocation come from the row's BinId and
        /// LocationId, the slots the transfer products export fills from those fields.
        /// </summary>
        public void BodyFillingValuesForStockReceived(XElement productsXEle, XElement pendingSetoffXele, bool clearingRequired) // For filling body values
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement xEle in productsXEle.Elements())
            {
                if (xEle.Name.ToString() == "ProductsData")
                {
                    EduMgmtLibraryManagementBodyData data = new EduMgmtLibraryManagementBodyData(this);

                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ProductId").Value);
                    data.RNo = Convert.ToInt32(xEle.Attribute("RNo").Value);
                    data.Qty = Convert.ToDecimal(xEle.Attribute("Qty").Value);

                    if (pendingSetoffXele != null && pendingSetoffXele.HasElements)
                    {
                        // Every row gets the same PendingVNo whenever the set-off element has
                        // children, even when none of them matches the row's RNo.
                        data.PendingVNo = pendingSetoffXele.Attribute("VoucherNo").Value;
                        List<XElement> pList = pendingSetoffXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(data.RNo)).ToList();
                        if (pList != null && pList.Count > 0)
                        {
                            foreach (XElement pXele in pList)
                            {
                                data.PendingId = Convert.ToInt64(pXele.Attribute("PendingId").Value);
                            }
                        }
                    }

                    // The group name comes through the product's ParentId here, not through
                    // Product.Group as in the stock-transfer loader.
                    data.ProductGroup = lh.GetItemMstData(data.Product.ParentId).BaseData.Name;

                    if (xEle.Attribute("AreaId") != null) data.Brand = lh.GetCommonMstData(xEle.Attribute("AreaId").Value);
                    if (xEle.Attribute("BeatId") != null) data.Category = lh.GetCommonMstData(xEle.Attribute("BeatId").Value);
                    if (xEle.Attribute("RouteId") != null) data.SubCategory = lh.GetCommonMstData(xEle.Attribute("RouteId").Value);
                    if (xEle.Attribute("ColorId") != null) data.Color = lh.GetCommonMstData(xEle.Attribute("ColorId").Value);
                    if (xEle.Attribute("SizeId") != null) data.Size = lh.GetCommonMstData(xEle.Attribute("SizeId").Value);
                    if (xEle.Attribute("Narration3") != null) data.ConsignmentNo = xEle.Attribute("Narration3").Value;
                    if (xEle.Attribute("Narration2") != null) data.PartNo2 = xEle.Attribute("Narration2").Value;

                    data.Unit = lh.GetCommonMstData(xEle.Attribute("UnitId").Value);
                    data.CF = Convert.ToDecimal(xEle.Attribute("CF").Value);
                    data.QtyInBase = data.Qty * data.CF;

                    MstBaseUnitData quData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    data.BaseUnit = quData.BaseUnit;

                    // BinId, LocationId, UnitId, CF, ExecutiveId and LineInfo are required on
                    // every row here.
                    data.TransitBin = lh.GetCommonMstData(xEle.Attribute("BinId").Value);
                    data.FromLocation = lh.GetCommonMstData(xEle.Attribute("LocationId").Value);

                    if (xEle.Attribute("Narration1") != null)
                        data.Narration1 = xEle.Attribute("Narration1").Value;

                    data.Balance = data.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                    data.Executive = lh.GetCommonMstData(xEle.Attribute("ExecutiveId").Value);
                    if (data.Executive.Id == 0)
                    {
                        data.Executive = _headerData.Executive;
                    }
                    // Currency and exchange rate come from AccountingBarcodesData grandchildren of
                    // the row, not from the FreeUnitId and BEDRate slots. When there are several,
                    // the last one read wins; a row without them keeps whatever its constructor
                    // set.
                    foreach (XElement xEleChild in xEle.Elements().Elements())
                    {
                        if (xEleChild.Name.ToString() == "AccountingBarcodesData")
                        {
                            if (xEleChild.Attribute("CurrencyId") != null)
                            {
                                data.CurrencyId = Convert.ToInt64(xEleChild.Attribute("CurrencyId").Value);
                            }
                            if (xEleChild.Attribute("ExchangeRate") != null)
                            {
                                data.ExchangeRate = Convert.ToDecimal(xEleChild.Attribute("ExchangeRate").Value);
                            }
                        }
                    }
                    data.LineInfo = xEle.Attribute("LineInfo").Value;

                    _bodyDataSource.Add(data);
                }
            }
            // Re-adds the trailing blank row after the loaded rows.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        #endregion
    }
}
