/*
 * Handles the sales grid's product entry, bill adjustments, default XML records, duplicate checks
 * and quantity-based charges. Barcode scans and header product picks either raise the quantity on
 * a matching row of _bodyDataSource or fill the grid's last row and pass it to
 * AddNewRowToTheDataGridWithHeaderMstValues. Auto bills adjustment runs in three steps: fetch
 * receivable pendings for the header's branch, party and currency, spread the footer bill value
 * over them in order, then refresh the summary. Three builders turn input rows into Products,
 * Voucher and Header elements. In those elements only identifiers are copied and every other
 * attribute gets a fixed default.
 */
namespace PrivoLia.TransactionsModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Xml.Linq;
    using BrivaVio;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using Newtonsoft.Json;
using MessageType = BrivaVio.MessageType;

    public partial class AccountingSalesViewModel
    {
        /// <summary>
        /// Adds one scanned barcode record to the grid. The grid's last row is the entry row. The
        /// scan is first checked for expiry. The product and its base unit are then loaded. A scan
        /// that matches an existing row on every listed field only raises that row's Qty. Any other
        /// scan fills the entry row from the element's attributes and commits it. Every exception
        /// ends in an error message box, and nothing is rethrown.
        /// </summary>
        public void AddSMBarcodeDatatoDataGrid(XElement xele, bool editMode)
        {
            try
            {
                // The grid must keep a trailing entry row. This row receives a new scan, and its
                // Disc and Rate feed a merged scan.
                AccountingSalesBodyData dataNewRow = _bodyDataSource[_bodyDataSource.Count - 1];
                if (dataNewRow != null)
                {
                    // A true result lets the scan go on. A false one shows the expiry error and
                    // adds nothing.
                    if (DoNotAllowExpiryStockForSMProducts(xele))
                    {
                        // These fallbacks stay in place when the ProductId attribute or the
                        // base-unit lookup gives nothing.
                        CommonMstData product = new CommonMstData();
                        CommonMstData unit = new CommonMstData();
                        if (xele.Attribute("ProductId") != null)
                            product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                       // The product's base unit becomes the row unit. Rows are matched and filled
                       // in that unit only.
                       var mstbaseObj = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                        if (mstbaseObj != null)
                        {
                            unit = mstbaseObj.BaseUnit;
                        }

                        // Without a loaded product that has a positive Id, the method ends without
                        // a message.
                        if (product != null && product.Id > 0)
                        {
                            List<AccountingSalesBodyData> _bodyDataSourcebackup = new List<AccountingSalesBodyData>();
                            // Finds rows of the same product and base unit whose codes match
                            // case-insensitively, whose rates match exactly, and whose expiry
                            // falls on the same day, with time ignored. For example, an existing
                            // row with SKU "AB12" matches a scan of "ab12" when all rates and the
                            // expiry day agree. All seven attributes read here must be present. A
                            // missing one throws, and the catch below reports it.
                            _bodyDataSourcebackup = _bodyDataSource.Where(x =>
                            x.Product.Id.Equals(product.Id) && 
                            x.Unit.Id.Equals(unit.Id) &&
                            x.SKUCode.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&
                            x.EANCode.ToLower().Equals(xele.Attribute("ENCode").Value.ToLower()) &&
                            x.PLUCode.ToLower().Equals(xele.Attribute("PLUCode").Value.ToLower()) && 
                            x.Rate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value)) && 
                            Convert.ToDecimal(xele.Attribute("MRP").Value).Equals(x.MRP) && 
                            Convert.ToDecimal(xele.Attribute("SalesRate").Value).Equals(x.SalesRate) && Convert.ToDecimal(xele.Attribute("SDiscRate").Value).Equals(x.DiscRate) && Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date.Equals(x.ExpiryDate.Date)).ToList();



                            // Only the first matching row is updated, even when several match.
                            if (_bodyDataSourcebackup != null && _bodyDataSourcebackup.Count > 0)
                            {
                                // The increase is allowed if the new quantity stays within
                                // AvailableQty, or if negative stock is permitted. For example,
                                // Qty 4 with AvailableQty 5 passes, since 5 <= 5. Qty 5 fails,
                                // since 6 > 5, but only while DoNotAllowNegativeStock is on.
                                if ((_bodyDataSourcebackup[0].Qty + 1) <= _bodyDataSourcebackup[0].AvailableQty || LoginUserOptions.DoNotAllowNegativeStock == false)
                                {
                                    _bodyDataSourcebackup[0].Qty = _bodyDataSourcebackup[0].Qty + 1;
                                    // The entry row's current Disc is added on top of the matched
                                    // row's discount.
                                    _bodyDataSourcebackup[0].Disc = _bodyDataSourcebackup[0].Disc + dataNewRow.Disc;

                                    // A matched row with no rate takes the rate already on the
                                    // entry row.
                                    if(_bodyDataSourcebackup[0].Rate == 0)
                                        _bodyDataSourcebackup[0].Rate = dataNewRow.Rate;

                                    _headerData.SerialNo = string.Empty;
                                }
                                else
                                {
                                    DataLibCustomMessageBox cmb = new DataLibCustomMessageBox(MessageType.Error, "Qty should be less than or equal to available Qty.");
                                    cmb.ShowDialog();
                                }
                                // Both outcomes of a match return here, so the entry row is left
                                // untouched for a repeated scan.
                                return;
                            }


                            if (xele.Attribute("Barcode") != null)
                            {
                                // The barcode is stored both as LineInfo and as SKUCode. SKUCode
                                // is the field the match above compares against.
                                dataNewRow.LineInfo = xele.Attribute("Barcode").Value;
                                dataNewRow.SKUCode = dataNewRow.LineInfo;
                            }
                            dataNewRow.Product = product;
                            dataNewRow.Unit = unit;
                            if (xele.Attribute("AvailQty") != null)
                                dataNewRow.AvailableQty = Convert.ToDecimal(xele.Attribute("AvailQty").Value);
                            // A new row always starts at Qty 1. A second identical scan then goes
                            // through the merge path and gives Qty 2.
                            dataNewRow.Qty = 1;
                            if (xele.Attribute("ENCode") != null)
                                dataNewRow.EANCode = xele.Attribute("ENCode").Value;
                            if (xele.Attribute("PLUCode") != null)
                                dataNewRow.PLUCode = xele.Attribute("PLUCode").Value;
                            if (xele.Attribute("SalesRate") != null)
                            {
                                // Rate and SalesRate both come from the same attribute. This lets
                                // the match above, which compares both against SalesRate, find
                                // this row on the next scan.
                                dataNewRow.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                dataNewRow.SalesRate = dataNewRow.Rate;
                            }
                            if (xele.Attribute("MRP") != null)
                                dataNewRow.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            if (xele.Attribute("SDiscRate") != null)
                            {
                                // DiscRate copies the percentage so that the match against
                                // SDiscRate works for later scans.
                                dataNewRow.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                dataNewRow.DiscRate = dataNewRow.SaleDiscPercentage;
                            }
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                // ExpiryDateString is filled from the row's dd/MM/yyyy form of the
                                // date just set.
                                dataNewRow.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                dataNewRow.ExpiryDateString = dataNewRow.ExpiryDateAsddMMyyyy;
                            }
                            // Commits the filled entry row. The header serial number is then
                            // cleared, as in the merge path.
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            _headerData.SerialNo = string.Empty;
                        }
                    }
                    else
                    {
                        DataLibCustomMessageBox cmb = new DataLibCustomMessageBox(MessageType.Error, "Expired products should not be allowed.");
                        cmb.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // Fields assigned before the exception stay on the row, and only the message is
                // shown.
                DataLibCustomMessageBox cmb = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                cmb.ShowDialog();
            }


        }
        /// <summary>
        /// Adds the product chosen in the header to the grid. A row with the same product in its
        /// base unit gets one more unit. In the purchase replacement menu that unit goes to
        /// AcceptedQty, otherwise to Qty. Its stock balance is then recomputed. Without such a row,
        /// the entry row is filled and committed. The header product is cleared at the end in every
        /// case.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            // Rows are matched on product and base unit only. Codes, rates and expiry are not
            // compared here, unlike in the barcode path.
            List<AccountingSalesBodyData> _bodyDataSourcebackup = _bodyDataSource.Where(x => x.Product.Id.Equals(_headerData.Product.Id) && x.Unit.Id.Equals(new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id).BaseUnit.Id)).ToList();
            if (_bodyDataSourcebackup != null && _bodyDataSourcebackup.Count > 0)
            {
                if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.PurchaseReplacement)))
                {
                    _bodyDataSourcebackup[0].AcceptedQty = _bodyDataSourcebackup[0].AcceptedQty + 1;
                }
                else
                {
                    _bodyDataSourcebackup[0].Qty = _bodyDataSourcebackup[0].Qty + 1;
                }
                // Balance is recomputed from the header's branch, location and storage bin for the
                // row's product.
                _bodyDataSourcebackup[0].Balance = _bodyDataSourcebackup[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id,_headerData.Location.Id,_headerData.StorageBin.Id,_bodyDataSourcebackup[0].Product);
            }
            else
            {
                AccountingSalesBodyData dataNewRow = _bodyDataSource[_bodyDataSource.Count - 1];

                // The entry row is filled only when its Product is not null. Otherwise nothing is
                // added, but the header product is still cleared below.
                if (dataNewRow.Product != null)
                {
                    dataNewRow.Product = _headerData.Product;
                    if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.PurchaseReplacement)))
                    {
                        // Replacement entries add to the existing AcceptedQty. Other menus set Qty
                        // to exactly 1.
                        dataNewRow.AcceptedQty = dataNewRow.AcceptedQty + 1;
                    }
                    else
                    {
                        dataNewRow.Qty = 1;
                    }
                    // RFM is set only when the header's FMIR equals 1. Any other value leaves RFM
                    // as it was.
                    if (_headerData.FMIR == 1)
                    {
                        dataNewRow.RFM = 1;
                    }

                    dataNewRow.Balance = dataNewRow.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, dataNewRow.Product);
                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            // Clearing the header product here means the next pick always starts from an empty
            // selection.
            _headerData.Product = null;
        }
        /// <summary>
        /// Rebuilds the bill adjustments for the current party and applies them automatically.
        /// Branch, party and currency must all have positive Ids. If any is zero or less, the
        /// existing adjustments list is left unchanged.
        /// </summary>
        public void AutoBillsAdjustmentProcessWhenAutoSalesBAEnabled()
        {
            if (_headerData.Branch.Id > 0)
            {
                if (_headerData.Party.Id > 0)
                {
                    if (_headerData.Currency.Id > 0)
                    {
                        // The filter asks for receivable pendings of this branch, party and
                        // currency, and wraps them in a Pendings/PendingsData element.
                        XElement filterXEle = new XElement("Pendings",
                                                    new XElement("PendingsData",
                                                        new XAttribute("BranchId", _headerData.Branch.Id),
                                                        new XAttribute("AccountId", _headerData.Party.Id),
                                                        new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.Receivable)),
                                                        new XAttribute("CurrencyId", _headerData.Currency.Id)
                                                        ));

                        // The fetched list replaces the previous adjustments, so earlier
                        // adjustment amounts are discarded.
                        this._billsAdjustmentsDataSource = GetBillsAdjustmentsDataList(filterXEle);
                        // The value to spread is the footer balance plus what is already adjusted.
                        // For example, Balance 300 plus Adjusted 200 gives 500.
                        decimal billValue = _footerData.Balance + _footerData.Adjusted;
                        GetAutoBillSAdjustmentDataSource(billValue);
                        // The summary is refreshed only after every row's Adjustments has been
                        // set.
                        this.UpdateBillsAdjustmentsSummary();
                    }
                }
            }
        }
        /// <summary>
        /// Spreads billValue over the pendings in list order. Each pending takes the smaller of the
        /// remaining value and its balance, and the rest after the value runs out get 0. For
        /// example, 500 over balances 200, 400 and 100 gives 200, then 300, then 0. The remaining
        /// value goes 300, then 0.
        /// </summary>
        void GetAutoBillSAdjustmentDataSource(decimal billValue)
        {
            foreach (var result in _billsAdjustmentsDataSource)
            {
                if (billValue > 0)
                {
                    decimal balance = result.Balance;

                    // A negative balance is also below billValue. It is assigned as the adjustment
                    // and raises the remaining value by its size.
                    if (billValue > balance)
                    {
                        billValue = billValue - balance;
                        result.Adjustments = balance;
                    }
                    else
                    {
                        // The equal and smaller branches both assign min(billValue, balance), so
                        // billValue becomes 0 at the next step.
                        if (billValue == balance)
                        {
                            result.Adjustments = balance;
                        }
                        else
                        {
                            result.Adjustments = billValue;
                        }
                        billValue = billValue - result.Adjustments;
                    }
                }
                else
                {
                    // Rows after the value runs out are reset to 0, overwriting any amount they
                    // held.
                    result.Adjustments = 0;
                }
            }
        }
        /// <summary>
        /// Runs the pending-data procedure with the filter and parses the returned XML. Each child
        /// element becomes one adjustments row. A null filter or an empty result gives an empty
        /// collection.
        /// </summary>
        private ObservableCollection<BillsAdjustmentsData> GetBillsAdjustmentsDataList(XElement filterXEle)
        {
            // This fresh local collection is what the caller assigns over the field.
            ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            if (filterXEle != null)
            {
                var OutputXEle = dch.GetResultFromDataBase(SPName.GetAgainstPendingDataByAgencyProc.ToString(), filterXEle, TransType.None.ToString());
                if (!string.IsNullOrEmpty(OutputXEle))
                {
                    XElement defPendingsxele = XElement.Parse(OutputXEle);
                    foreach (var result in defPendingsxele.Elements())
                    {
                        var resultdata = GetBillsAdjustmentsData(result);
                        // Pendings whose balance is exactly zero are skipped. Only open amounts
                        // can then receive adjustments.
                        if (resultdata.Balance != 0)
                        {
                            _billsAdjustmentsDataSource.Add(resultdata);
                        }
                    }
                }
            }
            return _billsAdjustmentsDataSource;
        }
        /// <summary>
        /// Maps one pending element to an adjustments row. PendingId, Date, VoucherNo,
        /// AgainstTransId, PendingRaised and PendingBalance must be present or the conversion
        /// throws. RefBillNo and RefBillDate are optional. PendingBalance becomes Balance, which
        /// the allocation above spends against.
        /// </summary>
        private BillsAdjustmentsData GetBillsAdjustmentsData(XElement xele)
        {
            // Each row is created with its own BillsAdjustmentsViewModel instance.
            BillsAdjustmentsData data = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            data.PendingId = Convert.ToInt64(xele.Attribute("PendingId").Value);
            data.Date = xele.Attribute("Date").Value;
            data.VoucherNo = xele.Attribute("VoucherNo").Value;
            if (xele.Attribute("RefBillNo") != null)
                data.RefBillNo = xele.Attribute("RefBillNo").Value;
            if (xele.Attribute("RefBillDate") != null)
                data.RefBillDate = xele.Attribute("RefBillDate").Value;
            data.AgainstTransId = Convert.ToInt64(xele.Attribute("AgainstTransId").Value);
            data.PendingRaised = Convert.ToDecimal(xele.Attribute("PendingRaised").Value);
            data.Balance = Convert.ToDecimal(xele.Attribute("PendingBalance").Value);
            return data;
        }
        /// <summary>
        /// With barcode-wise rates off, this returns true at once. Otherwise it loads the product's
        /// base-unit data and returns the opposite of the barcode validation for its serial-number
        /// flag.
        /// </summary>
        public bool SetRateAndMRPByChangeOfProductOrUnit(long productId)
        {
            if (LoginUserOptions.EnableBarcodeWiseRates == false)
            {
                return true;
            }
            else
            {
                var mstbaseObj = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
                if (bvh.ValidationForAllBarcodeTypes(mstbaseObj.IsSerialNoProduct))
                {
                    return false;
                }
                else
                {
                    return true;
                }


            }


        }
        /// <summary>
        /// Each child of the input gives one ProductsData element. Only MenuItemId, TransId, RNo
        /// and ProductId are copied, and every other attribute is zero, empty, or today's date as
        /// yyyy-MM-dd. Each of those four attributes must exist on every input child, or reading
        /// its Value throws.
        /// </summary>
        public XElement GetProductsDataXElementRowWise(XElement inputXEle)
        {
            XElement OutputXEle = new XElement("Products");
            foreach (var result in inputXEle.Elements())
            {
                XElement ProductsXEle = new XElement("ProductsData",
                         new XAttribute("MenuItemId", result.Attribute("MenuItemId").Value),
                            new XAttribute("TransId", result.Attribute("TransId").Value),
                            new XAttribute("RNo", result.Attribute("RNo").Value),
                            new XAttribute("PendingId", 0),
                            new XAttribute("ProductId", result.Attribute("ProductId").Value),
                            new XAttribute("ContraAccountId", 0),
                            new XAttribute("UnitId", 0),
                            new XAttribute("Qty", 0m),
                            new XAttribute("CF", 0m),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeCF", 0m),
                            new XAttribute("FreeQty", 0m),
                            new XAttribute("MRP", 0m),
                            new XAttribute("MRPAmount", 0m),
                            new XAttribute("Rate", 0m),
                            new XAttribute("Gross", 0m),
                            new XAttribute("DiscRate", 0m),
                            new XAttribute("Disc", 0m),
                            new XAttribute("AddlDiscRate", 0m),
                            new XAttribute("AddlDisc", 0m),
                            new XAttribute("GrossMinusDisc", 0m),
                            new XAttribute("AssVal", 0m),
                            new XAttribute("ServiceTaxRate", 0m),
                            new XAttribute("ServiceTax", 0m),
                            new XAttribute("BEDRate", 0m),
                            new XAttribute("BED", 0.00), 
                            new XAttribute("EdCessRate", 0m),
                            new XAttribute("EdCess", 0m),
                            new XAttribute("SHEdCessRate", 0m),
                            new XAttribute("SHEdCess", 0m),
                            new XAttribute("CSTRate", 0m),
                            new XAttribute("CST", 0m),
                            new XAttribute("VATRate", 0m),
                            new XAttribute("VAT", 0m),
                            new XAttribute("Net", 0m),
                            new XAttribute("LocationId", 0),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("ExecutiveId", 0),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", 0),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("LineInfo", string.Empty),
                            new XAttribute("SizeId", 0),
                            new XAttribute("ColorId", 0),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Narration1", string.Empty),
                            new XAttribute("Narration2", string.Empty),
                            new XAttribute("Narration3", string.Empty),
                            new XAttribute("Narration4", string.Empty),
                            new XAttribute("Narration5", string.Empty),
                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", 0m),
                            new XAttribute("CustomsDuty", 0m),
                            new XAttribute("AddlDutyRate", 0m),
                            new XAttribute("AddlDuty", 0m),
                            new XAttribute("TypeId", 0),
                            new XAttribute("SubTypeId", 0),
                            new XAttribute("StyleId", 0),
                            new XAttribute("VariantId", 0),
                            new XAttribute("MarginRate", 0m),
                            new XAttribute("SDiscRate", 0m),
                            new XAttribute("RackId", 0),
                            new XAttribute("StyleNo", string.Empty),
                            new XAttribute("UPLUG", 0));
                OutputXEle.Add(ProductsXEle);
            }
            return OutputXEle;
        }
        /// <summary>
        /// Copies the voucher identifiers and creation stamps from each input child. Status is
        /// fixed at 2 for every output element.
        /// </summary>
        public XElement GetVoucherDataXElement(XElement inputXEle)
        {
            XElement OutputXEle = new XElement("Voucher");
            foreach (var result in inputXEle.Elements())
            {
                XElement VoucherXEle = new XElement("VoucherData",
                        new XAttribute("MenuItemId", result.Attribute("MenuItemId").Value),
                        new XAttribute("TransId", result.Attribute("TransId").Value),
                        new XAttribute("VS", result.Attribute("VS").Value),
                        new XAttribute("VN", result.Attribute("VN").Value),
                        new XAttribute("UserId", result.Attribute("UserId").Value),
                        new XAttribute("Status", 2),
                        new XAttribute("CreatedDate", result.Attribute("CreatedDate").Value),
                        new XAttribute("CreatedTime", result.Attribute("CreatedTime").Value));
                OutputXEle.Add(VoucherXEle);
            }
            return OutputXEle;
        }
        /// <summary>
        /// Builds one HeaderData element per input child. Only MenuItemId, TransId and BranchId are
        /// copied. Date, DueDate, RefBillDate and LRDate are DateTime values, which XAttribute
        /// writes in XML date-time form with the time included. The product dates above are plain
        /// yyyy-MM-dd strings.
        /// </summary>
        public XElement GetHeaderDataXElement(XElement inputXEle)
        {
            XElement OutputXEle = new XElement("Header");
            foreach (var result in inputXEle.Elements())
            {
                XElement HeaderXEle = new XElement("HeaderData",
                        new XAttribute("MenuItemId", result.Attribute("MenuItemId").Value),
                            new XAttribute("TransId", result.Attribute("TransId").Value),
                            new XAttribute("Date", DateTime.Now),
                            new XAttribute("DueDate", DateTime.Now),
                            new XAttribute("BranchId", result.Attribute("BranchId").Value),
                            new XAttribute("LocationId", 0),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AccountId", 0),
                            new XAttribute("ContraAccountId", 0),
                            new XAttribute("VATAccountId", 0),
                            new XAttribute("RoundoffAccountId", 0),
                            new XAttribute("TaxTypeId", 0),
                            new XAttribute("PriceListId", 0),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("VoucherTypeId", 0),
                            new XAttribute("ExecutiveId", 0),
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
                            new XAttribute("RefBillNo", string.Empty),
                            new XAttribute("RefBillDate", DateTime.Now),
                            new XAttribute("LRNo", string.Empty),
                            new XAttribute("LRDate", DateTime.Now),
                            new XAttribute("Remarks", string.Empty),
                            new XAttribute("CSTAccountId", 0),
                            new XAttribute("TaxClassId", 0),
                            new XAttribute("ServiceTaxAccountId", 0),
                            new XAttribute("BEDAccountId", 0),
                            new XAttribute("EdCessAccountId", 0),
                            new XAttribute("SHEdCessAccountId", 0),
                            new XAttribute("Broker", string.Empty),
                            new XAttribute("Waybill", string.Empty),
                            new XAttribute("Vehicle", string.Empty),
                            new XAttribute("Driver", string.Empty),
                            new XAttribute("CurrencyId", 0),
                            new XAttribute("ExchangeRateTypeId", 0),
                            new XAttribute("ExchangeRate", 0m),
                            new XAttribute("BinId", 0),
                            new XAttribute("BRSStatus", string.Empty),
                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
                OutputXEle.Add(HeaderXEle);
            }
            return OutputXEle;
        }
        /// <summary>
        /// Renumbers RNo from 1 in grid order. When duplicates are not allowed, it marks every
        /// repeat of a product after its first row with "*" and a tooltip naming that first row.
        /// For example, products A, B, A give row 3 the tooltip "This Product already given in
        /// rowNo 1". The result is false if any product repeats. When the option is off, it returns
        /// true and changes no labels or numbers.
        /// </summary>
        public bool DoNotAllowDuplicateProductsInSales()
        {
            bool isValid = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                int i = 0;
                foreach (var data in _bodyDataSource)
                {
                    i = i + 1;
                    data.RNo = i;
                    // The first row of each group is always at or before the current row, so its
                    // RNo is already set in this pass when the tooltip reads it.
                    List<AccountingSalesBodyData> bodyDataSourceCopy = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).ToList();
                    if (bodyDataSourceCopy != null && bodyDataSourceCopy.Count() > 1)
                    {
                        for (int j = 0; j < bodyDataSourceCopy.Count(); j++)
                        {
                            if (j == 0)
                            {
                                bodyDataSourceCopy[j].ErrorLabel = string.Empty;
                                bodyDataSourceCopy[j].ToolTip = string.Empty;
                            }
                            else
                            {
                                bodyDataSourceCopy[j].ErrorLabel = "*";
                                bodyDataSourceCopy[j].ToolTip = "This Product already given in rowNo " + bodyDataSourceCopy[0].RNo.ToString();
                            }
                        }
                        isValid = false;
                    }
                    else
                    {
                        // Rows whose product is unique have their earlier marks cleared.
                        data.ErrorLabel = string.Empty;
                        data.ToolTip = string.Empty;
                    }
                }
                return isValid;
            }
            return isValid;
        }
        /// <summary>
        /// Gives each charge the footer's total quantity and the header's COTQ. When COTQ is
        /// non-zero and the charge has a positive percentage, Charges becomes TotalQty times
        /// Percentage/100. For example, 50 units at 2 gives 1. Other charges keep their previous
        /// amount. An exception stops the loop silently, leaving earlier charges updated and later
        /// ones as they were.
        /// </summary>
        public void SetChargesValueBasedOnTotalQty()
        {
            try
            {

                foreach (ChargesDeductionData data in _chargesDeductionDataSource)
                {
                    data.TotalQty = _footerData.Qty;
                    data.COTQ = _headerData.COTQ;
                    if (_headerData.COTQ != 0)
                    {
                        if (data.Percentage > 0)
                            data.Charges = data.TotalQty * (data.Percentage / 100);
                    }

                }
            }
            catch (Exception)
            {
            }
        }
    }
}
