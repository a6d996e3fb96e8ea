/*
 * Builds and reads the XML for a stock adjustment or transfer voucher and checks it before it is
 * saved. The header, the grid rows and a footer total sit in shared fields that a screen can bind
 * to. The grid always ends with one blank entry row, and every loop that validates or serialises
 * rows skips it. The Get…XElement methods write header, destination, product and stock-ledger
 * elements from the current state. The Fill… methods do the reverse: they rebuild header and rows
 * from a saved voucher and then append a fresh blank row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections.ObjectModel;

using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia.HotelManagementModel
{
    public class HotelStockAdjustmentViewModel
    {
        /// <summary>
        /// Header of the voucher being edited. Serialisation, validation and the balance lookup for
        /// each row all read its branch, location and bins.
        /// </summary>
        public StockAdjustmentHeaderData _headerData;
        public StockAdjustmentFooterData _footerData;
        /// <summary>
        /// Grid rows. The last entry is always the blank entry row, so the real rows are every
        /// entry before it.
        /// </summary>
        public ObservableCollection<StockAdjustmentBodyData> _bodyDataSource;
        /// <summary>
        /// Holds the single _footerData instance, so totals set by UpdateFooterData show through
        /// any binding to this collection.
        /// </summary>
        public ObservableCollection<StockAdjustmentFooterData> _footerDataSource;
        /// <summary>
        /// Starts empty. HeaderFillingValuesForStockAdjustments resolves the header product against
        /// this list.
        /// </summary>
        public List<ItemMstData> ProductList = new List<ItemMstData>();
        public List<MstType> ProductGroupList = new List<MstType>();
        public List<PartyMstData> BranchList;
        /// <summary>
        /// Location and bin lists are loaded twice into separate From and To lists, so each pair of
        /// combo boxes gets its own list instance.
        /// </summary>
        public List<CommonMstData> LocationList, PriceListList, VoucherTypeList, ExecutiveList, UnitList, SizeList, ColorList, StorageBinList, ToLocationList, ToStorageBinList;
        public List<CommonMstData> GradeList = new List<CommonMstData>();
        public List<ItemMstData> GroupBasedProductList = new List<ItemMstData>();
        /// <summary>
        /// Shared lookup helper. All master-data resolution by id and the server date come from
        /// here.
        /// </summary>
        private ListHelper lh = new ListHelper();
        private int _menuItemId;
        /// <summary>
        /// Transaction id stamped on every element this class writes. It is 0 for a new voucher and
        /// set from the data when loading in edit mode.
        /// </summary>
        public long _transId;
        private TrailVersionHelper tvH;
        private DataConnHelper dch;
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<PartyMstData> ToBranchList;

        /// <summary>
        /// The body starts with one blank row and the footer collection holds the footer instance.
        /// The combo box lists are filled last.
        /// </summary>
        public HotelStockAdjustmentViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            tvH = new TrailVersionHelper();
            dch = new DataConnHelper();
            _headerData = new StockAdjustmentHeaderData();
            _bodyDataSource = new ObservableCollection<StockAdjustmentBodyData>();
            _bodyDataSource.Add(new StockAdjustmentBodyData(this));
            _footerData = new StockAdjustmentFooterData();
            _footerDataSource = new ObservableCollection<StockAdjustmentFooterData>();
            _footerDataSource.Add(_footerData);
            AssignDataToComboBoxItemsSourceList();
        }

        /// <summary>
        /// Branch, destination branch, product and product-group lists are reset to empty here.
        /// Every other list is loaded from the master data type named in its call.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            BranchList = new List<PartyMstData>();
            ToBranchList = new List<PartyMstData>();
            ProductList = new List<ItemMstData>();
            ProductGroupList = new List<MstType>();
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.mstType1187_Currency);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.mstType1188_ExchangeRateType);
            LocationList = lh.GetCommonMstDataList(MstTypeId.mstType1102_Location);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.mstType1105_VoucherType);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.mstType1104_PriceList);
            // An empty CommonMstData is appended after the loaded price lists, so this list has
            // one more entry than the master data.
            PriceListList.Add(new CommonMstData());
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.mstType1106_Executive);
            UnitList = lh.GetCommonMstDataList(MstTypeId.mstType1120_Unit);
            SizeList = lh.GetCommonMstDataList(MstTypeId.mstType1136_Size);
            ColorList = lh.GetCommonMstDataList(MstTypeId.mstType1133_Color);
            StorageBinList = lh.GetCommonMstDataList(MstTypeId.mstType1147_Bin);
            ToLocationList = lh.GetCommonMstDataList(MstTypeId.mstType1102_Location);
            ToStorageBinList = lh.GetCommonMstDataList(MstTypeId.mstType1147_Bin);
            GradeList = lh.GetCommonMstDataList(MstTypeId.grade);
        }

        /// <summary>
        /// Passes only when a date string is present and the branch, location and source bin all
        /// resolve to positive ids. Branch must already be assigned, because its BaseData is read
        /// without a null check.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch.BaseData != null && _headerData.Branch.BaseData.Id > 0 && _headerData.Location != null && _headerData.Location.Id > 0 && _headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Returns true when the source and destination bins differ, which stops a transfer into
        /// the same bin. Both bins must be assigned.
        /// </summary>
        public bool StorageBinValidation()
        {
            if (_headerData.StorageBin.Id != _headerData.ToStorageBin.Id)
                return true;
            return false;
        }

        /// <summary>
        /// Checks every row except the trailing blank one. Each checked row needs a positive
        /// product id and a quantity above zero, and the first row that fails returns false at
        /// once. With only the blank row present, nothing is checked, the flag stays false and the
        /// result is false. For example, with 3 rows, rows 1 and 2 are checked and row 3 is
        /// ignored.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            Boolean flag = false;
            if (_bodyDataSource.Count > 0)
            {
                int count = 0;
                foreach (StockAdjustmentBodyData sad in _bodyDataSource)
                {
                    count++;
                    // count has already been incremented, so the test is false only for the last
                    // row, the blank entry row.
                    if (count < _bodyDataSource.Count)
                    {
                        if (sad.Product.BaseData.Id > 0 && sad.Qty > 0)
                            flag = true;
                        else
                            return false;
                    }
                }
            }
            return flag;
        }
        /// <summary>
        /// Applies the same row rule as DoBodyTransactionValidation: each row before the trailing
        /// blank one must have a positive product id and a positive Qty, and at least one such row
        /// must exist.
        /// </summary>
        public bool DoBodyTransactionValidationForOpeningStock()
        {
            Boolean flag = false;
            if (_bodyDataSource.Count > 0)
            {
                int count = 0;
                foreach (StockAdjustmentBodyData sad in _bodyDataSource)
                {
                    count++;
                    if (count < _bodyDataSource.Count)
                    {
                        if (sad.Product.BaseData.Id > 0 && sad.Qty > 0)
                            flag = true;
                        else
                            return false;
                    }
                }
            }
            return flag;
        }
        /// <summary>
        /// Writes the destination side of a transfer with row number 0. The "ToLocationHeader"
        /// element name is the literal FillingValuesForServer matches when routing this block back
        /// to HeaderFillingValuesForToLocation.
        /// </summary>
        public XElement GetHeaderToLocationDataXElement()
        {
            XElement temp1 = new XElement("ToLocationHeader");
            XElement temp2 = new XElement("ToLocationHeaderData", new XAttribute(Attributes._menuItemId, _menuItemId), new XAttribute(Attributes._transId, _transId), new XAttribute(Attributes._rNo, 0), new XAttribute(Attributes._toLocationId, _headerData.ToLocation.Id), new XAttribute(Attributes._toBranchId, _headerData.ToBranch.BaseData.Id), new XAttribute(Attributes._toBinId, _headerData.ToStorageBin.Id));
            temp1.Add(temp2);
            return temp1;
        }
        /// <summary>
        /// Writes two stock-ledger entries per real row, and both share the same row number. The
        /// first is for the source branch, location and bin; the second is for the destination
        /// branch, location and bin. The trailing blank row is skipped.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            XElement temp1 = new XElement(Tags._stockLedgerTag);
            int count = 0;
            foreach (StockAdjustmentBodyData sbd in _bodyDataSource)
            {
                // count is only incremented inside this guard, so it stops at Count - 1 and also
                // serves as the 1-based row number passed to the ledger helper.
                if (count < _bodyDataSource.Count - 1)
                {
                    count += 1;
                    // Source entry: QtyInBase and Gross go in the later quantity/value pair, with
                    // zeros in the earlier pair.
                    XElement temp13 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                                                                                                                  _transId,
                                                                                                                  count,
                                                                                                                  _headerData.DateAsString,
                                                                                                                  _headerData.Branch.BaseData.Id,
                                                                                                                  _headerData.Location.Id,
                                                                                                                  sbd.Product.BaseData.Id,
                                                                                                                  0,
                                                                                                                  0,
                                                                                                                  sbd.QtyInBase,
                                                                                                                  sbd.Gross,
                                                                                                                  sbd.Size.Id,
                                                                                                                  sbd.Color.Id,
                                                                                                                 _headerData.StorageBin.Id,
                                                                                                                 sbd.Grade.Id,
                                                                                                                 "",
                                                                                                                 0);

                    // Destination entry: the same QtyInBase and Gross go in the earlier pair, with
                    // zeros in the later one. Together with the source entry, this mirrors the
                    // movement between the two places.
                    XElement temp14 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                                                                                                                  _transId,
                                                                                                                  count,
                                                                                                                  _headerData.DateAsString,
                                                                                                                  _headerData.ToBranch.BaseData.Id,
                                                                                                                  _headerData.ToLocation.Id,
                                                                                                                  sbd.Product.BaseData.Id,
                                                                                                                  sbd.QtyInBase,
                                                                                                                  sbd.Gross,
                                                                                                                  0,
                                                                                                                  0,
                                                                                                                  sbd.Size.Id,
                                                                                                                  sbd.Color.Id,
                                                                                                                 _headerData.ToStorageBin.Id,
                                                                                                                 sbd.Grade.Id,
                                                                                                                 "",
                                                                                                                 0);
                    temp1.Add(temp13, temp14);
                }
            }
            return temp1;
        }
        /// <summary>
        /// Most attributes are written as 0 or empty. A few carry stock-adjustment fields in other
        /// slots: the header product id goes in _vatAccountId, the header Qty in _lRNo, AsAtDate in
        /// _lRDate, and the destination bin in _serviceTaxAccountId.
        /// HeaderFillingValuesForStockAdjustments reads them back from those same slots. The due
        /// date is always today, as yyyy-MM-dd.
        /// </summary>
        public XElement GetHeaderDataXElementForStockAdjustment()
        {
            XElement temp1 = new XElement(Tags._headerTag);
            XElement temp2 = new XElement(Tags._headerDataTag, new XAttribute(Attributes._menuItemId, _menuItemId), new XAttribute(Attributes._transId, _transId), new XAttribute(Attributes._date, _headerData.DateAsString), new XAttribute(Attributes._dueDate, DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute(Attributes._branchId, _headerData.Branch.BaseData.Id), new XAttribute(Attributes._locationId, _headerData.Location.Id), new XAttribute(Attributes._warehouseId, 0), new XAttribute(Attributes._accountId, 0), new XAttribute(Attributes._contraAccountId, 0), new XAttribute(Attributes._vatAccountId, _headerData.Product.BaseData.Id), new XAttribute(Attributes._roundoffAccountId, 0), new XAttribute(Attributes._voucherTypeId, 0), new XAttribute(Attributes._executiveId, _headerData.Executive.Id), new XAttribute(Attributes._departmentId, 0), new XAttribute(Attributes._divisionId, 0), new XAttribute(Attributes._projectId, 0), new XAttribute(Attributes._profitCentreId, 0), new XAttribute(Attributes._costCentreId, 0), new XAttribute(Attributes._areaId, 0), new XAttribute(Attributes._beatId, 0), new XAttribute(Attributes._routeId, 0), new XAttribute(Attributes._taxTypeId, 0), new XAttribute(Attributes._priceListId, 0), new XAttribute(Attributes._agentId, 0), new XAttribute(Attributes._transporterId, 0), new XAttribute(Attributes._orderVNoId, 0), new XAttribute(Attributes._mRVNoId, 0), new XAttribute(Attributes._refBillNo, _headerData.RefBillNo), new XAttribute(Attributes._refBillDate, _headerData.RefBillDateAsString), new XAttribute(Attributes._lRNo, _headerData.Qty), new XAttribute(Attributes._lRDate, _headerData.AsAtDateAsString), new XAttribute(Attributes._remarks, _headerData.Remarks), new XAttribute(Attributes._cSTAccountId, 0), new XAttribute(Attributes._taxClassId, 0), new XAttribute(Attributes._serviceTaxAccountId, _headerData.ToStorageBin.Id), new XAttribute(Attributes._bEDAccountId, 0), new XAttribute(Attributes._edCessAccountId, 0), new XAttribute(Attributes._sHEdCessAccountId, 0), new XAttribute(Attributes._broker, ""), new XAttribute(Attributes._waybill, ""), new XAttribute(Attributes._vehicle, ""), new XAttribute(Attributes._driver, ""), new XAttribute(Attributes._currencyId, 0), new XAttribute(Attributes._exchangeRateTypeId, 0), new XAttribute(Attributes._exchangeRate, 0), new XAttribute(Attributes._binId, _headerData.StorageBin.Id), new XAttribute(Attributes._brSStatus, ""), new XAttribute(Attributes._brSClearDate, LoginUserSession._defaultDate));
            temp1.Add(temp2);
            return temp1;
        }

        /// <summary>
        /// Writes one products element per real row, numbered 1 to Count - 1, and stores that
        /// number in each row's RNo as a side effect. OutPutQty is written as _qty, Balance as
        /// _discRate, and Grade id as _routeId. The row due date is written as a DateTime value,
        /// while the three date attributes use yyyy-MM-dd text.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement temp1 = new XElement(Tags._productsTag);
            int count = 0;
            foreach (StockAdjustmentBodyData sbd in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count += 1;
                    sbd.RNo = count;
                    XElement temp2 = new XElement(Tags._productsDataTag, new XAttribute(Attributes._menuItemId, _menuItemId), new XAttribute(Attributes._transId, _transId), new XAttribute(Attributes._rNo, count), new XAttribute(Attributes._pendingId, 0), new XAttribute(Attributes._productId, sbd.Product.BaseData.Id), new XAttribute(Attributes._contraAccountId, 0), new XAttribute(Attributes._unitId, sbd.Unit.Id), new XAttribute(Attributes._qty, sbd.OutPutQty), new XAttribute(Attributes._cF, sbd.CF), new XAttribute(Attributes._freeUnitId, 0), new XAttribute(Attributes._freeQty, 0), new XAttribute(Attributes._freeCF, 0), new XAttribute(Attributes._mRP, sbd.MRP), new XAttribute(Attributes._mRPAmount, sbd.MRPAmount), new XAttribute(Attributes._rate, sbd.Rate), new XAttribute(Attributes._gross, sbd.Gross), new XAttribute(Attributes._discRate, sbd.Balance), new XAttribute(Attributes._disc, 0), new XAttribute(Attributes._addlDiscRate, 0), new XAttribute(Attributes._addlDisc, 0), new XAttribute(Attributes._grossMinusDisc, 0), new XAttribute(Attributes._assVal, 0), new XAttribute(Attributes._serviceTaxRate, 0), new XAttribute(Attributes._serviceTax, 0), new XAttribute(Attributes._bEDRate, 0), new XAttribute(Attributes._bED, 0), new XAttribute(Attributes._edCessRate, 0), new XAttribute(Attributes._edCess, 0), new XAttribute(Attributes._sHEdCessRate, 0), new XAttribute(Attributes._sHEdCess, 0), new XAttribute(Attributes._cSTRate, 0), new XAttribute(Attributes._cST, 0), new XAttribute(Attributes._vATRate, 0), new XAttribute(Attributes._vAT, 0), new XAttribute(Attributes._net, 0), new XAttribute(Attributes._executiveId, sbd.Executive.Id), new XAttribute(Attributes._departmentId, 0), new XAttribute(Attributes._divisionId, 0), new XAttribute(Attributes._projectId, 0), new XAttribute(Attributes._profitCentreId, 0), new XAttribute(Attributes._costCentreId, 0), new XAttribute(Attributes._binId, sbd.StorageBin.Id), new XAttribute(Attributes._warehouseId, 0), new XAttribute(Attributes._areaId, 0), new XAttribute(Attributes._beatId, 0), new XAttribute(Attributes._routeId, sbd.Grade.Id), new XAttribute(Attributes._locationId, 0), new XAttribute(Attributes._agentId, 0), new XAttribute(Attributes._transporterId, 0), new XAttribute(Attributes._lineInfo, sbd.LineInfo), new XAttribute(Attributes._sizeId, sbd.Size.Id), new XAttribute(Attributes._colorId, sbd.Color.Id), new XAttribute(Attributes._dueDate, DateTime.Now), new XAttribute(Attributes._narration1, ""), new XAttribute(Attributes._narration2, ""), new XAttribute(Attributes._narration3, ""), new XAttribute(Attributes._narration4, ""), new XAttribute(Attributes._narration5, ""), new XAttribute(Attributes._date1, DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute(Attributes._date2, DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute(Attributes._date3, DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute(Attributes._customsDutyRate, 0), new XAttribute(Attributes._customsDuty, 0), new XAttribute(Attributes._addlDutyRate, 0), new XAttribute(Attributes._addlDuty, 0), new XAttribute(Attributes._typeId, 0), new XAttribute(Attributes._subTypeId, 0), new XAttribute(Attributes._styleId, 0), new XAttribute(Attributes._variantId, 0), new XAttribute(Attributes._marginRate, 0), new XAttribute(Attributes._sdiscRate, 0), new XAttribute(Attributes._rackId, 0), new XAttribute(Attributes._styleNo, ""), new XAttribute(Attributes._uPLUG, 0));
                    temp1.Add(temp2);
                }
            }
            return temp1;
        }
        /// <summary>
        /// Writes a single source-side ledger entry per real row, using OutPutQty rather than
        /// QtyInBase. No destination entry is written, unlike GetStockLedgerDataXElementRowWise.
        /// </summary>
        public XElement GetStockLedgerDataXElement()
        {
            XElement temp1 = new XElement(Tags._stockLedgerTag);
            int count = 0;
            foreach (StockAdjustmentBodyData sbd in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count += 1;
                    XElement temp13 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                                                                                                                  _transId,
                                                                                                                  count,
                                                                                                                  _headerData.DateAsString,
                                                                                                                  _headerData.Branch.BaseData.Id,
                                                                                                                  _headerData.Location.Id,
                                                                                                                  sbd.Product.BaseData.Id,
                                                                                                                  0,
                                                                                                                  0,
                                                                                                                  sbd.OutPutQty,
                                                                                                                  sbd.Gross,
                                                                                                                  sbd.Size.Id,
                                                                                                                  sbd.Color.Id,
                                                                                                                 _headerData.StorageBin.Id,
                                                                                                                 sbd.Grade.Id,
                                                                                                                 "",
                                                                                                                 0);
                    temp1.Add(temp13);
                }
            }
            return temp1;
        }
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Walks two levels below the root and routes each grandchild by its element name. Header
        /// and destination blocks are applied only when requiredClear is true, while products are
        /// always applied. Row balances read the header branch, location and bin, so those must
        /// already be set when the products block is reached, either by an earlier header block or
        /// by the existing header.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement temp1 in editedDataXEle.Elements())
            {
                foreach (XElement temp2 in temp1.Elements())
                {
                    if (temp2.Name.ToString() == Tags._headerTag)
                    {
                        if (requiredClear)
                            HeaderFillingValues(temp2, editMode);
                    }
                    else if (temp2.Name.ToString() == "ToLocationHeader")
                    {
                        if (requiredClear)
                            HeaderFillingValuesForToLocation(temp2, editMode);
                    }
                    else if (temp2.Name.ToString() == Tags._productsTag)
                        BodyFillingValues(temp2, requiredClear);
                }
            }
        }

        /// <summary>
        /// Copies header attributes into _headerData. In edit mode the saved transaction id and
        /// date are kept; otherwise the id is reset to 0 and the date to now. Attributes read
        /// without a null check must be present, or reading .Value throws. Branch is resolved from
        /// BranchList, while the other master values are resolved by id through the helper.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement temp1 in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(temp1.Attribute(Attributes._transId).Value);
                    _headerData.Date = Convert.ToDateTime(temp1.Attribute(Attributes._date).Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }
                _headerData.Branch = lh.GetPartyMstDataByGivenList(temp1.Attribute(Attributes._branchId).Value,BranchList);
                _headerData.Location = lh.GetCommonMstData(temp1.Attribute(Attributes._locationId).Value);
                _headerData.Currency = lh.GetCommonMstData(temp1.Attribute(Attributes._currencyId).Value);
                // Bin, broker, waybill, vehicle, driver and _lRDate are optional. When one is
                // missing, the current header value is left unchanged.
                if (temp1.Attribute(Attributes._binId) != null)
                    _headerData.StorageBin = lh.GetCommonMstData(temp1.Attribute(Attributes._binId).Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(temp1.Attribute(Attributes._exchangeRateTypeId).Value);
                _headerData.ExchangeRate = Convert.ToDecimal(temp1.Attribute(Attributes._exchangeRate).Value);
                _headerData.PriceList = lh.GetCommonMstData(temp1.Attribute(Attributes._priceListId).Value);
                _headerData.VoucherType = lh.GetCommonMstData(temp1.Attribute(Attributes._voucherTypeId).Value);
                _headerData.Executive = lh.GetCommonMstData(temp1.Attribute(Attributes._executiveId).Value);
                _headerData.RefBillNo = temp1.Attribute(Attributes._refBillNo).Value;
                _headerData.RefBillDate = Convert.ToDateTime(temp1.Attribute(Attributes._refBillDate).Value);
                if (temp1.Attribute(Attributes._broker) != null)
                    _headerData.Broker = temp1.Attribute(Attributes._broker).Value;
                if (temp1.Attribute(Attributes._waybill) != null)
                    _headerData.Waybill = temp1.Attribute(Attributes._waybill).Value;
                if (temp1.Attribute(Attributes._vehicle) != null)
                    _headerData.Vehicle = temp1.Attribute(Attributes._vehicle).Value;
                if (temp1.Attribute(Attributes._driver) != null)
                    _headerData.Driver = temp1.Attribute(Attributes._driver).Value;

                if (temp1.Attribute(Attributes._lRDate) != null)
                    _headerData.AsAtDate = Convert.ToDateTime(temp1.Attribute(Attributes._lRDate).Value);
                _headerData.Remarks = temp1.Attribute(Attributes._remarks).Value;
            }
        }

        /// <summary>
        /// Sets only the destination branch, location and bin, each looked up in its own To list
        /// and each only if its attribute exists. The transaction id follows the same edit-mode
        /// rule as the main header.
        /// </summary>
        private void HeaderFillingValuesForToLocation(XElement headerXEle, bool editMode)
        {
            foreach (XElement temp1 in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(temp1.Attribute(Attributes._transId).Value);
                }
                else
                {
                    _transId = 0;
                }
                if (temp1.Attribute(Attributes._toBranchId) != null)
                    _headerData.ToBranch = lh.GetPartyMstDataByGivenList(temp1.Attribute(Attributes._toBranchId).Value, ToBranchList);
                if (temp1.Attribute(Attributes._toLocationId) != null)
                    _headerData.ToLocation = lh.GetCommonMstDataByGivenList(temp1.Attribute(Attributes._toLocationId).Value, ToLocationList);
                if (temp1.Attribute(Attributes._toBinId) != null)
                    _headerData.ToStorageBin = lh.GetCommonMstDataByGivenList(temp1.Attribute(Attributes._toBinId).Value, ToStorageBinList);
            }
        }

        /// <summary>
        /// Clearing drops every row. Otherwise only the last row, the blank entry row, is removed,
        /// so the loaded rows append after the existing ones; that path needs at least one row
        /// already present. A new blank row is added after loading.
        /// </summary>
        private void BodyFillingValues(XElement productsXEle, bool clearingRequired)
        {
            if (clearingRequired)
                _bodyDataSource.Clear();
            else
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            foreach (XElement temp1 in productsXEle.Elements())
            {
                if (temp1.Name.ToString() == Tags._productsDataTag)
                {
                    StockAdjustmentBodyData sbd = new StockAdjustmentBodyData(this);
                    sbd.Product = lh.GetProductMstItemMstDataById(temp1.Attribute(Attributes._productId).Value);
                    sbd.Description = sbd.Product.Description;
                    sbd.ImagePath = sbd.Product.ImagePath;
                    sbd.BaseUnit = sbd.Product.BaseUnit;
                    // The product group name comes from the item whose id is the product's
                    // ParentId.
                    sbd.ProductGroup = lh.GetItemMstData(sbd.Product.BaseData.ParentId).BaseData.Name;
                    if (sbd.ProductGroup != null)
                    {
                        var mstTypeData = new MstType();
                        mstTypeData.Id = sbd.Product.BaseData.ParentId;
                        mstTypeData.Name = sbd.Product.BaseData.Group.Name;
                        List<MstType> productGroupListCheck = new List<MstType>();
                        // Adds the group to ProductGroupList only if no entry with the same id is
                        // already there, so repeated products leave one entry per group.
                        productGroupListCheck = ProductGroupList.ToList().Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        if (productGroupListCheck != null)
                        {
                            if (productGroupListCheck.Count == 0)
                                ProductGroupList.Add(mstTypeData);
                        }
                        sbd.ProductsGroupMstType = mstTypeData;
                    }
                    if (temp1.Attribute(Attributes._routeId) != null)
                        sbd.Grade = lh.GetCommonMstData(temp1.Attribute(Attributes._routeId).Value);
                    sbd.ProductBrand = sbd.Product.AttributesData.Brand.Name;
                    sbd.ProductCategory = sbd.Product.AttributesData.Category.Name;
                    sbd.ProductSubCategory = sbd.Product.AttributesData.SubCategory.Name;
                    sbd.ProductType = sbd.Product.AttributesData.Type.Name;
                    sbd.ProductSubType = sbd.Product.AttributesData.SubType.Name;
                    sbd.ProductStyle = sbd.Product.AttributesData.Style.Name;
                    sbd.ProductVariant = sbd.Product.AttributesData.Variant.Name;
                    // The stock balance uses the header branch, location and bin, not values
                    // stored on the row.
                    sbd.Balance = sbd.GetBalanceByBranchAndLocation(_headerData.Branch.BaseData.Id, _headerData.Location.Id, _headerData.StorageBin.Id, sbd.Product);
                    sbd.Color = lh.GetCommonMstData(temp1.Attribute(Attributes._colorId).Value);
                    sbd.Size = lh.GetCommonMstData(temp1.Attribute(Attributes._sizeId).Value);
                    sbd.Unit = lh.GetCommonMstData(temp1.Attribute(Attributes._unitId).Value);
                    sbd.CF = Convert.ToDecimal(temp1.Attribute(Attributes._cF).Value);
                    sbd.Qty = Convert.ToDecimal(temp1.Attribute(Attributes._qty).Value);
                    // Converts to base units: a Qty of 2 with a CF of 12 gives a QtyInBase of 24.
                    sbd.QtyInBase = sbd.Qty * sbd.CF;
                    sbd.Rate = Convert.ToDecimal(temp1.Attribute(Attributes._rate).Value);
                    sbd.Gross = Convert.ToDecimal(temp1.Attribute(Attributes._gross).Value);
                    // Converts gross at the header exchange rate: a Gross of 100 at rate 1.5 gives
                    // a GrossInCC of 150.
                    sbd.GrossInCC = sbd.Gross * _headerData.ExchangeRate;
                    sbd.Executive = lh.GetCommonMstData(temp1.Attribute(Attributes._executiveId).Value);
                    sbd.LineInfo = temp1.Attribute(Attributes._lineInfo).Value;
                    _bodyDataSource.Add(sbd);
                }
            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// For each child of the root, fills header and rows, then appends a blank entry row. With
        /// several children, each later "Product" block clears the rows loaded before it.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForStockAdjustments(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement temp1 in editedDataXEle.Elements())
            {
                HeaderAndBodyFillingValues(temp1, editMode);
                _bodyDataSource.Add(new StockAdjustmentBodyData(this));
            }
        }

        /// <summary>
        /// Rows built here carry only product, unit, Balance (from _discRate), OutPutQty (from
        /// _qty) and LineInfo (from _narration1). The _discRate and _qty slots are the ones
        /// GetProductsDataXElementRowWise writes Balance and OutPutQty into.
        /// </summary>
        private void HeaderAndBodyFillingValues(XElement dataXEle, bool editMode)
        {
            foreach (XElement temp1 in dataXEle.Elements())
            {
                if (temp1.Name.ToString() == Tags._headerTag)
                    HeaderFillingValuesForStockAdjustments(temp1, editMode);
                else if (temp1.Name.ToString() == "Product")
                {
                    _bodyDataSource.Clear();
                    foreach (XElement temp12 in temp1.Elements())
                    {
                        StockAdjustmentBodyData sbd = new StockAdjustmentBodyData(this);
                        sbd.Product = lh.GetProductMstItemMstDataById(temp12.Attribute(Attributes._productId).Value);
                        sbd.Unit = lh.GetCommonMstData(temp12.Attribute(Attributes._unitId).Value);
                        sbd.Balance = Convert.ToDecimal(temp12.Attribute(Attributes._discRate).Value);
                        sbd.OutPutQty = Convert.ToDecimal(temp12.Attribute(Attributes._qty).Value);
                        sbd.LineInfo = temp12.Attribute(Attributes._narration1).Value;
                        _bodyDataSource.Add(sbd);
                    }
                }
            }
        }

        /// <summary>
        /// Reads back the slots used by GetHeaderDataXElementForStockAdjustment:
        /// _serviceTaxAccountId becomes the destination bin, _vatAccountId the header product
        /// (looked up in ProductList), and _lRNo the header Qty. The id and date follow the same
        /// edit-mode rule as HeaderFillingValues.
        /// </summary>
        private void HeaderFillingValuesForStockAdjustments(XElement headerXEle, bool editMode)
        {
            foreach (XElement temp1 in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(temp1.Attribute(Attributes._transId).Value);
                    _headerData.Date = Convert.ToDateTime(temp1.Attribute(Attributes._date).Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }
                _headerData.Branch = lh.GetPartyMstDataByGivenList(temp1.Attribute(Attributes._branchId).Value, BranchList);
                _headerData.Location = lh.GetCommonMstData(temp1.Attribute(Attributes._locationId).Value);
                if (temp1.Attribute(Attributes._binId) != null)
                    _headerData.StorageBin = lh.GetCommonMstData(temp1.Attribute(Attributes._binId).Value);
                if (temp1.Attribute(Attributes._serviceTaxAccountId) != null)
                    _headerData.ToStorageBin = lh.GetCommonMstData(temp1.Attribute(Attributes._serviceTaxAccountId).Value);
                if (temp1.Attribute(Attributes._vatAccountId) != null)
                    _headerData.Product = lh.GetItemMstDataByGivenList(temp1.Attribute(Attributes._vatAccountId).Value,ProductList);
                if (temp1.Attribute(Attributes._lRNo) != null)
                    _headerData.Qty = Convert.ToDecimal(temp1.Attribute(Attributes._lRNo).Value);
                _headerData.Executive = lh.GetCommonMstData(temp1.Attribute(Attributes._executiveId).Value);
                _headerData.RefBillNo = temp1.Attribute(Attributes._refBillNo).Value;
                _headerData.RefBillDate = Convert.ToDateTime(temp1.Attribute(Attributes._refBillDate).Value);
                _headerData.Remarks = temp1.Attribute(Attributes._remarks).Value;
            }
        }
        /// <summary>
        /// The new blank row takes the header executive. Its balance is computed from the header
        /// branch, location and bin for the row's default product, so the header must be filled
        /// first.
        /// </summary>
        private void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            StockAdjustmentBodyData temp = new StockAdjustmentBodyData(this);
            temp.Executive = _headerData.Executive;
            temp.Balance = temp.GetBalanceByBranchAndLocation(_headerData.Branch.BaseData.Id, _headerData.Location.Id, _headerData.StorageBin.Id, temp.Product);
            _bodyDataSource.Add(temp);
        }

        /// <summary>
        /// The new row is given the header's own Executive object rather than a copy, so a change
        /// to the name through either one shows in both.
        /// </summary>
        public void DependencyDataBindingProcess()
        {
            StockAdjustmentBodyData temp = new StockAdjustmentBodyData(this);
            CommonMstData temp1 = _headerData.Executive;
            temp.Executive = temp1;
            temp.Executive.Name = temp1.Name;
            _bodyDataSource.Add(temp);
        }

        /// <summary>
        /// Sums across every row, including the trailing blank one. For example, rows with
        /// OutPutQty 5 and 3 plus a blank row with 0 give 8.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.OutPutQty = _bodyDataSource.Sum(x => x.OutPutQty);
            _footerData.Balance = _bodyDataSource.Sum(x => x.Balance);
        }

        public void ClearingProductsBodyValues()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Both the voucher date and the reference bill date are set to the server date. Branch,
        /// location and the other lookups are left unchanged.
        /// </summary>
        public void ClearingTextFields()
        {
            DateTime temp = lh.GetServerDate();
            _headerData.Date = temp;
            _headerData.RefBillDate = temp;
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
        }

        /// <summary>
        /// Branch and Location are null-checked first, but Product must be assigned because its
        /// BaseData is read directly. All three, plus the date string, must be set for the result
        /// to be true.
        /// </summary>
        public bool HeaderValidation()
        {
            if (_headerData.Branch != null && _headerData.Location != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch.BaseData.Id > 0 && _headerData.Location.Id > 0 && _headerData.Product.BaseData.Id > 0)
                    return true;
            }
            return false;
        }

    }

}
