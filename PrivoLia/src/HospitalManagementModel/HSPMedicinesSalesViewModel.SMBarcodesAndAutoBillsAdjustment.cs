/*
 * Builds the XML payloads a medicine sales voucher sends for its barcode and product rows, settles
 * the party's open sales bills against the voucher, and loads a saved or copied voucher header
 * back into the view model. Every method reads or writes state shared across the partial class:
 * _headerData, _bodyDataSource, _footerData, _billsAdjustmentsDataSource, _menuItemId and
 * _transId. The header must therefore be filled before the XML builders run, because they copy
 * branch, location, bin and currency ids from it. Pending bills are fetched from a stored
 * procedure through dch, and only those with a nonzero balance are kept. Adjustments are then set
 * either greedily against the whole bill value or per linked sales order voucher, and both paths
 * finish by calling UpdateBillsAdjustmentsSummary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System.Xml.Linq;
using XAttributeType = TalleTor.LandevelEnums.XMLATTRIBUTE;
using XNodeType = TalleTor.LandevelEnums.XMLATTRIBUTE;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesSalesViewModel
    {

        /// <summary>
        /// One helper instance per view model, used only by GetBillsAdjustmentsDataList to run the
        /// pending-bills stored procedure and return its XML as a string.
        /// </summary>
        DataConnHelper dch = new DataConnHelper();
        /// <summary>
        /// Public instance; the multi-barcode import passes each product's IsSerialNoProduct flag
        /// to it to decide whether that row's RMA serial entries become barcode elements.
        /// </summary>
        public BarcodesValidationHelper bvh = new BarcodesValidationHelper();

        #region Barcode

        /// <summary>
        /// Returns one AccountingBarcodes element holding a child for every RMA serial of every
        /// qualifying row, so a row with three serials yields three children. An empty list yields
        /// an empty root element.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesImportSave(List<AccountingSalesBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement EditXelement = new XElement(XNodeType.AccountingBarcodes.ToString());
            // gNo is the 1-based row number shared by all serials of a row; rNo runs across the
            // whole list, so rows with 2 and 3 serials give rNo 1–2 and then 3–5.
            int gNo = 0;
            int rNo = 0;
            foreach (AccountingSalesBodyData _data in filterList)
            {
                // gNo starts at 0 and rises once per row, so this test holds on every pass and no
                // row is skipped here.
                if (gNo < filterList.Count)
                {
                    // Incremented before the filters below, so skipped rows still use up a group
                    // number and the numbering keeps the row positions of filterList.
                    gNo++;

                    // Rows raised against a loan-issue pending produce no barcode entries.
                    if (_data.PendingTypeId != Convert.ToInt32(PendingType.SrSrLoanIssue))
                    {
                        // The product's base unit data is looked up per row by product id, and its
                        // serial flag drives the check below.
                        MstBaseUnitData b = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_data.Product.Id);

                        if (bvh.ValidationForAllBarcodeTypes(b.IsSerialNoProduct))
                        {
                            // A row without RMA serial entries contributes nothing, even for a
                            // serial product.
                            if (_data.RMADataSource != null && _data.RMADataSource.Count > 0)
                            {
                                decimal qtyToUse = decimal.Zero;
                                // A unique item puts quantity 1 on each serial; otherwise each
                                // serial carries the row's full Qty + FreeQty, e.g. 5 + 1 gives 6
                                // on every serial of that row.
                                if (_data.IsUnique.Equals(1))
                                {
                                    qtyToUse = Decimal.One;
                                }
                                else
                                    qtyToUse = (_data.Qty + _data.FreeQty);

                                foreach (RMAData _rmaData in _data.RMADataSource)
                                {
                                    rNo++;
                                    // Header branch, location and bin ids come from _headerData,
                                    // so the header must already be filled; the RMA serial number
                                    // goes into the serial slot and the two leading zero decimals
                                    // fill slots the import does not use.
                                    XElement TempXelement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, rNo, gNo, _headerData.Branch.Id,
                                        _headerData.Location.Id, _headerData.StorageBin.Id, _rmaData.SerialNo, _data.Product.Id, _data.Color.Id, _data.Size.Id, _data.Brand.Id,
                                        _data.Category.Id, _data.SubCategory.Id, Decimal.Zero, Decimal.Zero, qtyToUse, _data.Rate, _data.ConsignmentNo, _data.PartNo2,
                                        _data.PRate, _data.RatioWithVAT, _data.RatioWithoutVAT, _data.SalesRate, _data.CurrencyId, _data.ExchangeRate, _data.ExpiryDateAsString,
                                        _data.MRP, _data.Type.Id, _data.SubType.Id, _data.Style.Id, _data.Variant.Id, _data.MarginPercentage, _data.SaleDiscPercentage, _data.Rack.Id,
                                        _data.StyleNo, _data.UPLUG, _data.SchemeQty, _data.BSchemeDiscRate);
                                    EditXelement.Add(TempXelement);
                                }
                            }
                        }
                    }
                }
            }
            return EditXelement;
        }

        /// <summary>
        /// Emits one barcode element per body row, using the row's EANCode as the serial value and
        /// its PLUCode in the part number slot. Most classification ids and rates are sent as zero
        /// or empty.
        /// </summary>
        public XElement GetSMProductsBarcodeDataXElementRowWise()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement EditXelement = new XElement(XNodeType.AccountingBarcodes.ToString());
            int gNo = 0;
            foreach (HSPMedicinesSalesBodyData _data in _bodyDataSource)
            {
                // gNo is incremented before the test, so the last body row is never emitted: with
                // 4 rows only rows 1–3 produce elements, and with 0 or 1 rows the result is empty.
                gNo++;

                if (gNo < _bodyDataSource.Count)
                {

                    // gNo fills both the running and the group number, so each row is its own
                    // group; currency and exchange rate come from the header instead of the row.
                    XElement TempXelement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, gNo, gNo, _headerData.Branch.Id,
                       _headerData.Location.Id, _headerData.StorageBin.Id, _data.EANCode, _data.Product.Id, 0, 0, 0, 0, 0, Decimal.Zero, Decimal.Zero, (_data.Qty + _data.FreeQty), Decimal.Zero, string.Empty, _data.PLUCode,
                       Decimal.Zero, Decimal.Zero, Decimal.Zero, _data.SalesRate, _headerData.Currency.Id, _headerData.ExchangeRate, _data.ExpiryDateAsyyyyMMdd,
                       _data.MRP, 0, 0, 0, 0, Decimal.Zero, _data.SaleDiscPercentage, 0, string.Empty, default(int), decimal.Zero, decimal.Zero);
                    EditXelement.Add(TempXelement);
                }
            }
            return EditXelement;
        }

        /// <summary>
        /// Builds the Products element with one ProductsData child per body row except the last,
        /// and writes each row's 1-based line number back into its RNo.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForSMBarcodes()
        {
            XElement EditXelement = new XElement(XNodeType.Products.ToString());
            int lineNo = 0;
            foreach (HSPMedicinesSalesBodyData _data in _bodyDataSource)
            {
                if (lineNo < _bodyDataSource.Count - 1)
                {
                    lineNo++;
                    // Mutates the body row itself; RefRowNo below repeats this same number.
                    _data.RNo = lineNo;

                    decimal cess = 0;
                    decimal cessRate = 0;

                    // VAT and FW_Vat rows send CessRate/Cess in the EdCess slots; every other tax
                    // type sends EdCessRate/EdCess there.
                    if (_data.taxTypeId.Equals(Convert.ToInt32(TaxType.VAT)) || _data.taxTypeId.Equals(Convert.ToInt32(TaxType.FW_Vat)))
                    {
                        cessRate = _data.CessRate;
                        cess = _data.Cess;
                    }
                    else
                    {
                        cessRate = _data.EdCessRate;
                        cess = _data.EdCess;
                    }

                    // Several attributes carry values other than their names. BEDRate holds
                    // MinRate, BED holds BillDisc, and the SHEdCess pair holds WHT. ProjectId
                    // holds IsFQ and CostCentreId holds IsUnique. AreaId, BeatId and RouteId hold
                    // brand, category and subcategory, while BrandId, CategoryId and SubCategoryId
                    // are sent as 0. Narration2 and Narration3 hold EANCode and PLUCode,
                    // CustomsDutyRate holds SalesRate, CustomsDuty holds NLC, and AddlDutyRate
                    // holds AddlCommissionRate. DueDate and Date3 are stamped with the current
                    // date as yyyy-MM-dd.
                    XElement TempXelement = new XElement(XNodeType.ProductsData.ToString(),
                    new XAttribute(XAttributeType.MenuItemId.ToString(), _menuItemId),
                    new XAttribute(XAttributeType.TransId.ToString(), _transId),
                    new XAttribute(XAttributeType.RNo.ToString(), lineNo),
                    new XAttribute(XAttributeType.PendingId.ToString(), _data.PendingId),
                    new XAttribute(XAttributeType.ProductId.ToString(), _data.Product.Id),
                    new XAttribute(XAttributeType.ContraAccountId.ToString(), _data.ContraAccount.Id),
                    new XAttribute(XAttributeType.UnitId.ToString(), _data.Unit.Id),
                    new XAttribute(XAttributeType.CF.ToString(), _data.CF),
                    new XAttribute(XAttributeType.Qty.ToString(), _data.Qty),
                    new XAttribute(XAttributeType.FreeUnitId.ToString(), _data.FreeUnit.Id),
                    new XAttribute(XAttributeType.FreeCF.ToString(), _data.FreeCF),
                    new XAttribute(XAttributeType.FreeQty.ToString(), _data.FreeQty),
                    new XAttribute(XAttributeType.MRP.ToString(), _data.MRP),
                    new XAttribute(XAttributeType.MRPAmount.ToString(), _data.MRPAmount),
                    new XAttribute(XAttributeType.Rate.ToString(), _data.Rate),
                    new XAttribute(XAttributeType.Gross.ToString(), _data.Gross),
                    new XAttribute(XAttributeType.DiscRate.ToString(), _data.DiscRate),
                    new XAttribute(XAttributeType.Disc.ToString(), _data.Disc),
                    new XAttribute(XAttributeType.AddlDiscRate.ToString(), _data.AddlDiscRate),
                    new XAttribute(XAttributeType.AddlDisc.ToString(), _data.AddlDisc),
                    new XAttribute(XAttributeType.GrossMinusDisc.ToString(), _data.GrossMinusDisc),
                    new XAttribute(XAttributeType.AssVal.ToString(), _data.AssVal),
                    new XAttribute(XAttributeType.ServiceTaxRate.ToString(), _data.STRate),
                    new XAttribute(XAttributeType.ServiceTax.ToString(), _data.ST),
                    new XAttribute(XAttributeType.BEDRate.ToString(), _data.MinRate),
                    new XAttribute(XAttributeType.BED.ToString(), _data.BillDisc),
                    new XAttribute(XAttributeType.EdCessRate.ToString(), cessRate),
                    new XAttribute(XAttributeType.EdCess.ToString(), cess),
                    new XAttribute(XAttributeType.SHEdCessRate.ToString(), _data.WHTRate),
                    new XAttribute(XAttributeType.SHEdCess.ToString(), _data.WHT),
                    new XAttribute(XAttributeType.CSTRate.ToString(), _data.CSTRate),
                    new XAttribute(XAttributeType.CST.ToString(), _data.CST),
                    new XAttribute(XAttributeType.VATRate.ToString(), _data.VATRate),
                    new XAttribute(XAttributeType.VAT.ToString(), _data.VAT),
                    new XAttribute(XAttributeType.Net.ToString(), _data.Net),
                    new XAttribute(XAttributeType.LocationId.ToString(), _headerData.Location.Id),
                    new XAttribute(XAttributeType.WarehouseId.ToString(), 0),
                    new XAttribute(XAttributeType.AgentId.ToString(), _headerData.Agent.Id),
                    new XAttribute(XAttributeType.TransporterId.ToString(), _headerData.Transporter.Id),
                    new XAttribute(XAttributeType.ExecutiveId.ToString(), _data.Executive.Id),
                    new XAttribute(XAttributeType.DepartmentId.ToString(), 0),
                    new XAttribute(XAttributeType.DivisionId.ToString(), _headerData.Division.Id),
                    new XAttribute(XAttributeType.ProjectId.ToString(), _data.IsFQ),
                    new XAttribute(XAttributeType.ProfitCentreId.ToString(), 0),
                    new XAttribute(XAttributeType.CostCentreId.ToString(), _data.IsUnique),
                    new XAttribute(XAttributeType.BinId.ToString(), _headerData.StorageBin.Id),
                    new XAttribute(XAttributeType.AreaId.ToString(), _data.Brand.Id),
                    new XAttribute(XAttributeType.BeatId.ToString(), _data.Category.Id),
                    new XAttribute(XAttributeType.RouteId.ToString(), _data.SubCategory.Id),
                    new XAttribute(XAttributeType.LineInfo.ToString(), _data.SKUCode),
                    new XAttribute(XAttributeType.Barcode.ToString(), _data.SKUCode),
                    new XAttribute(XAttributeType.BatchId.ToString(), 0),
                    new XAttribute(XAttributeType.SizeId.ToString(), _data.Size.Id),
                    new XAttribute(XAttributeType.ColorId.ToString(), _data.Color.Id),
                    new XAttribute(XAttributeType.BrandId.ToString(), 0),
                    new XAttribute(XAttributeType.CategoryId.ToString(), 0),
                    new XAttribute(XAttributeType.SubCategoryId.ToString(), 0),
                    new XAttribute(XAttributeType.TypeId.ToString(), _data.Type.Id),
                    new XAttribute(XAttributeType.SubTypeId.ToString(), _data.SubType.Id),
                    new XAttribute(XAttributeType.StyleId.ToString(), _data.Style.Id),
                    new XAttribute(XAttributeType.VariantId.ToString(), _data.Variant.Id),
                    new XAttribute(XAttributeType.RefRowNo.ToString(), _data.RNo),
                    new XAttribute(XAttributeType.DueDate.ToString(), DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute(XAttributeType.Narration1.ToString(), _data.Narration1),
                    new XAttribute(XAttributeType.Narration2.ToString(), _data.EANCode),
                    new XAttribute(XAttributeType.Narration3.ToString(), _data.PLUCode),
                    new XAttribute(XAttributeType.Narration4.ToString(), _data.Narration4),
                    new XAttribute(XAttributeType.Narration5.ToString(), _data.Narration5),
                    new XAttribute(XAttributeType.Date1.ToString(), _data.ExpiryDateAsString),
                    new XAttribute(XAttributeType.Date2.ToString(), _data.DeliveryDateAsyyyyMMdd),
                    new XAttribute(XAttributeType.Date3.ToString(), DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute(XAttributeType.CustomsDutyRate.ToString(), _data.SalesRate),
                    new XAttribute(XAttributeType.CustomsDuty.ToString(), _data.NLC),//NLC
                    new XAttribute(XAttributeType.AddlDutyRate.ToString(), _data.AddlCommissionRate),
                    new XAttribute(XAttributeType.AddlDuty.ToString(), Decimal.Zero),
                    new XAttribute(XAttributeType.PartNo2.ToString(), string.Empty),
                    new XAttribute(XAttributeType.MarginRate.ToString(), _data.MarginPercentage),
                    new XAttribute(XAttributeType.SDiscRate.ToString(), _data.SaleDiscPercentage),
                    new XAttribute(XAttributeType.RackId.ToString(), 0),
                    new XAttribute(XAttributeType.StyleNo.ToString(), string.Empty),
                    new XAttribute(XAttributeType.UPLUG.ToString(), 0)
                    );
                    EditXelement.Add(TempXelement);
                }
            }
            return EditXelement;
        }

        #endregion

        #region AutoBillsAdjustment Process

        /// <summary>
        /// Runs only when branch, party and currency are all selected; otherwise the current
        /// adjustments list is left untouched.
        /// </summary>
        public void AutoBillsAdjustmentProcessWhenAutoSalesBAEnabled()
        {
            if (_headerData.Branch.Id > 0)
            {
                if (_headerData.Party.Id > 0)
                {
                    if (_headerData.Currency.Id > 0)
                    {

                        // Filters the stored procedure to SB_SB pendings of this party in this
                        // branch and currency.
                        XElement filterXEle = new XElement(XNodeType.Pendings.ToString(), new XElement(XNodeType.PendingsData.ToString(),
                            new XAttribute(XAttributeType.BranchId.ToString(), _headerData.Branch.Id),
                            new XAttribute(XAttributeType.AccountId.ToString(), _headerData.Party.Id),
                            new XAttribute(XAttributeType.PendingTypeId.ToString(), Convert.ToInt32(PendingType.SB_SB)),
                            new XAttribute(XAttributeType.CurrencyId.ToString(), _headerData.Currency.Id)));

                        // Replaces the shared list wholesale, so any adjustments the user entered
                        // earlier are discarded.
                        _billsAdjustmentsDataSource = GetBillsAdjustmentsDataList(filterXEle);

                        // The amount to spread is the footer balance plus what is already
                        // adjusted. For example, a 600 balance with 400 adjusted gives 1000.
                        decimal billValue = _footerData.Balance + _footerData.Adjusted;

                        GetAutoBillSAdjustmentDataSource(billValue);

                        // Must run after the allocation so the summary reflects the new
                        // Adjustments values.
                        UpdateBillsAdjustmentsSummary();
                    }
                }
            }
        }

        /// <summary>
        /// Greedy allocation in list order: each pending takes min(remaining value, its balance)
        /// until the value runs out. With 1000 against balances 400, 500 and 300, the adjustments
        /// are 400, 500 and 100.
        /// </summary>
        private void GetAutoBillSAdjustmentDataSource(decimal billValue)
        {
            foreach (BillsAdjustmentsData data in _billsAdjustmentsDataSource)
            {
                // Once the value is exhausted, every later pending is reset to zero rather than
                // left with an old adjustment.
                if (billValue > Decimal.Zero)
                {
                    decimal balance = data.Balance;

                    // A negative balance also lands here, since any positive value exceeds it; it
                    // is adjusted in full and raises the remaining value by its size.
                    if (billValue > balance)
                    {
                        billValue = billValue - balance;
                        data.Adjustments = balance;
                    }
                    else
                    {
                        // Both branches assign min(billValue, balance), so the remaining value
                        // becomes 0 or the difference.
                        if (billValue == balance)
                        {
                            data.Adjustments = balance; ;
                        }
                        else
                            data.Adjustments = billValue;
                        billValue = billValue - data.Adjustments;
                    }
                }
                else
                    data.Adjustments = Decimal.Zero;
            }
        }

        /// <summary>
        /// Returns a fresh collection and never null. A null filter or an empty result string gives
        /// an empty collection; the local variable shadows the field of the same name and does not
        /// assign it.
        /// </summary>
        private ObservableCollection<BillsAdjustmentsData> GetBillsAdjustmentsDataList(XElement filterXEle)
        {
            ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();

            if (filterXEle != null)
            {
                // Runs the PGetBillsAdjustments procedure under the AccBillAdjustments transaction
                // type, passing the filter element as its parameter.
                string resultXML = dch.GetResultFromDataBase(Convert.ToString(SPName.PGetBillsAdjustments), filterXEle, Convert.ToString(TransType.AccBillAdjustments));
                if (!string.IsNullOrEmpty(resultXML))
                {
                    // Each direct child of the result root is read as one pending bill.
                    XElement xele = XElement.Parse(resultXML);
                    foreach (XElement xe in xele.Elements())
                    {
                        BillsAdjustmentsData _billsAdjustmentsData = GetBillsAdjustmentsData(xe);

                        // Fully settled pendings are dropped; negative balances are kept.
                        if (_billsAdjustmentsData.Balance != Decimal.Zero)
                        {
                            _billsAdjustmentsDataSource.Add(_billsAdjustmentsData);
                        }
                    }
                }
            }
            return _billsAdjustmentsDataSource;
        }

        /// <summary>
        /// Maps one result element to a bills-adjustment row. PendingId, Date, VoucherNo,
        /// AgainstTransId, PendingRaised and PendingBalance must all be present, or the .Value
        /// access throws NullReferenceException; RefBillNo and RefBillDate are optional.
        /// </summary>
        private BillsAdjustmentsData GetBillsAdjustmentsData(XElement xele)
        {
            // Each row gets its own new BillsAdjustmentsViewModel.
            BillsAdjustmentsData data = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            data.PendingId = Convert.ToInt64(xele.Attribute(XAttributeType.PendingId.ToString()).Value);
            data.Date = xele.Attribute(XAttributeType.Date.ToString()).Value;
            data.VoucherNo = xele.Attribute(XAttributeType.VoucherNo.ToString()).Value;
            if (xele.Attribute(XAttributeType.RefBillNo.ToString()) != null)
                data.RefBillNo = xele.Attribute(XAttributeType.RefBillNo.ToString()).Value;
            if (xele.Attribute(XAttributeType.RefBillDate.ToString()) != null)
                data.RefBillDate = xele.Attribute(XAttributeType.RefBillDate.ToString()).Value;
            data.AgainstTransId = Convert.ToInt64(xele.Attribute(XAttributeType.AgainstTransId.ToString()).Value);
            data.PendingRaised = Convert.ToDecimal(xele.Attribute(XAttributeType.PendingRaised.ToString()).Value);
            // Balance is read from PendingBalance, which is the attribute that the nonzero filter
            // and the allocators rely on.
            data.Balance = Convert.ToDecimal(xele.Attribute(XAttributeType.PendingBalance.ToString()).Value);
            return data;
        }

        #endregion

        #region DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess
        /// <summary>
        /// Settles each pending sales order voucher by the net value of the body rows linked to it;
        /// pendings with no linked rows keep whatever Adjustments they already had.
        /// </summary>
        public void DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess()
        {
            // With either list empty, nothing is changed and the summary is not refreshed.
            if (_billsAdjustmentsDataSource.Count > 0 && _bodyDataSource.Count > 0)
            {
                foreach (BillsAdjustmentsData data in _billsAdjustmentsDataSource)
                {
                    // Rows are matched by exact string equality of PendingOrderVNo to the
                    // pending's VoucherNo.
                    List<HSPMedicinesSalesBodyData> _dataList = _bodyDataSource.Where(x => x.PendingOrderVNo.Equals(data.VoucherNo)).ToList();

                    if (_dataList != null)
                    {
                        if (_dataList.Count > 0)
                        {
                            // The sum is per pending and is not carried to the next one. For
                            // example, rows netting 300 and 200 against a balance of 400 give an
                            // adjustment of 400.
                            decimal billValue = _dataList.Sum(x => x.Net);
                            decimal billValueTemp = Decimal.Zero;

                            billValueTemp = billValue;

                            // A zero or negative total for the linked rows sets the adjustment to
                            // zero.
                            if (billValueTemp > Decimal.Zero)
                            {
                                decimal balance = data.Balance;

                                // Same min(value, balance) rule as the greedy allocator, applied
                                // to one pending at a time.
                                if (billValueTemp > balance)
                                {
                                    billValueTemp = billValueTemp - balance;
                                    data.Adjustments = balance;
                                }
                                else
                                {
                                    if (billValueTemp == balance)
                                    {
                                        data.Adjustments = balance; ;
                                    }
                                    else
                                        data.Adjustments = billValueTemp;
                                    billValueTemp = billValueTemp - data.Adjustments;
                                }
                            }
                            else
                                data.Adjustments = Decimal.Zero;
                        }
                    }
                }

                // Runs once after all pendings are updated.
                UpdateBillsAdjustmentsSummary();
            }
        }
        #endregion

        #region HeaderFillingValues
        /// <summary>
        /// Copies every child element of headerXEle into _headerData and _transId; with several
        /// children, the last one wins. Many attributes are read without a null check (BranchId,
        /// LocationId, AccountId, DueDate, PriceListId, AgentId, TransporterId, VoucherTypeId,
        /// ExecutiveId, RefBillNo, RefBillDate, Remarks, CurrencyId, ExchangeRateTypeId,
        /// ExchangeRate), so each must exist.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement xe in headerXEle.Elements())
            {
                // Edit mode keeps the stored transaction id and date; otherwise the record is
                // treated as a new voucher built from an existing one.
                if (editMode)
                {
                    // XNodeType is an alias of the same enum as XAttributeType, so this reads the
                    // TransId attribute.
                    _transId = Convert.ToInt64(xe.Attribute(XNodeType.TransId.ToString()).Value);
                    _headerData.Date = Convert.ToDateTime(xe.Attribute(XAttributeType.Date.ToString()).Value);
                }
                else
                {
                    // In copy mode, the source id is kept as both the copy reference and the
                    // held-against transaction, while _transId becomes 0 and the date becomes now.
                    if (xe.Attribute(XNodeType.TransId.ToString()) != null)
                    {
                        _headerData.CopyVNoTransId = Convert.ToInt64(xe.Attribute(XNodeType.TransId.ToString()).Value);
                        _headerData.HoldedAgainstTransId = Convert.ToInt64(xe.Attribute(XNodeType.TransId.ToString()).Value);
                    }
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // Branch and party are fetched by id and then checked against their selection
                // lists before being assigned.
                CommonMstData BranchData = lh.GetMasterDataFromDataBaseUsingMstId(xe.Attribute(XAttributeType.BranchId.ToString()).Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(BranchData, BranchList);
                _headerData.Location = lh.GetCommonMstData(xe.Attribute(XAttributeType.LocationId.ToString()).Value);
                CommonMstData PartyData = lh.GetMasterDataFromDataBaseUsingMstId(xe.Attribute(XAttributeType.AccountId.ToString()).Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(PartyData, PartyList);
                _headerData.DueDate = Convert.ToDateTime(xe.Attribute(XAttributeType.DueDate.ToString()).Value);

                // The contra account is set only for ids above zero; otherwise the previous value
                // stays.
                if (xe.Attribute(XAttributeType.ContraAccountId.ToString()) != null && Convert.ToInt64(xe.Attribute(XAttributeType.ContraAccountId.ToString()).Value) > 0)
                {
                    CommonMstData contraData = lh.GetMasterDataFromDataBaseUsingMstId(xe.Attribute(XAttributeType.ContraAccountId.ToString()).Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraData, ContraAccountList);
                }

                // The TaxTypeId attribute supplies the ExSalesAccount, which is checked against
                // ContraAccountList.
                if (xe.Attribute(XAttributeType.TaxTypeId.ToString()) != null && Convert.ToInt64(xe.Attribute(XAttributeType.TaxTypeId.ToString()).Value) > 0)
                {
                    CommonMstData exSalesData = lh.GetMasterDataFromDataBaseUsingMstId(xe.Attribute(XAttributeType.TaxTypeId.ToString()).Value);
                    _headerData.ExSalesAccount = lh.ValidateWithGivenIdAndList(exSalesData, ContraAccountList);
                }

                // Header attributes are reused for other meanings. ProjectId holds the cash bill
                // account and RouteId the cash-bill flag.
                if (xe.Attribute(XAttributeType.ProjectId.ToString()) != null)
                {
                    CommonMstData cashBillData = lh.GetMasterDataFromDataBaseUsingMstId(xe.Attribute(XAttributeType.ProjectId.ToString()).Value);
                    _headerData.CashBillAccount = lh.ValidateWithGivenIdAndList(cashBillData, CashBillAccountsList);
                }

                if (xe.Attribute(XAttributeType.RouteId.ToString()) != null)
                {
                    _headerData.IsCashBill = Convert.ToInt32(xe.Attribute(XAttributeType.RouteId.ToString()).Value);
                }

                if (xe.Attribute(XAttributeType.TransactedUser.ToString()) != null)
                {
                    _headerData.TransactedUser = xe.Attribute(XAttributeType.TransactedUser.ToString()).Value;
                }

                if (xe.Attribute(XAttributeType.BinId.ToString()) != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(xe.Attribute(XAttributeType.BinId.ToString()).Value);
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }

                // DepartmentId holds the credit-bill flag, where any nonzero value means true.
                if (xe.Attribute(XAttributeType.DepartmentId.ToString()) != null)
                {
                    _headerData.IsCreditBill = Convert.ToBoolean(Convert.ToInt64(xe.Attribute(XAttributeType.DepartmentId.ToString()).Value));
                }

                // AreaId holds both the against-invoice flag (nonzero is true) and the copy
                // transaction id.
                if (xe.Attribute(XAttributeType.AreaId.ToString()) != null)
                {
                    _headerData.AgainstInvNo = Convert.ToBoolean(Convert.ToInt64(xe.Attribute(XAttributeType.AreaId.ToString()).Value));
                }

                // This runs after the TransId block, so in copy mode an AreaId value replaces the
                // CopyVNoTransId taken from TransId.
                if (xe.Attribute(XAttributeType.AreaId.ToString()) != null)
                {
                    _headerData.CopyVNoTransId = Convert.ToInt64(xe.Attribute(XAttributeType.AreaId.ToString()).Value);
                }

                if (xe.Attribute(XAttributeType.TaxClassId.ToString()) != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(xe.Attribute(XAttributeType.TaxClassId.ToString()).Value);
                }

                // MRVNoId feeds two fields: CardChecked as an integer here and MrVNo as text
                // further down. A value outside the int range throws OverflowException.
                if (xe.Attribute(XAttributeType.MRVNoId.ToString()) != null)
                {
                    _headerData.CardChecked = Convert.ToInt32(Convert.ToInt64(xe.Attribute(XAttributeType.MRVNoId.ToString()).Value));
                }

                _headerData.PriceList = lh.GetCommonMstData(xe.Attribute(XAttributeType.PriceListId.ToString()).Value);
                long agentId = Convert.ToInt64(xe.Attribute(XAttributeType.AgentId.ToString()).Value);
                // An agent id of 0 or less leaves the previously selected agent in place.
                if (agentId > 0)
                {
                    _headerData.Agent = lh.GetCommonMstDataByGivenList(agentId, AgentList);
                }
                _headerData.Transporter = lh.GetCommonMstData(xe.Attribute(XAttributeType.TransporterId.ToString()).Value);
                // Only the Id of the existing BaseData object is overwritten; the object itself is
                // not replaced.
                _headerData.BaseData.Id = Convert.ToInt64(xe.Attribute(XAttributeType.VoucherTypeId.ToString()).Value);
                _headerData.Executive = lh.GetCommonMstData(xe.Attribute(XAttributeType.ExecutiveId.ToString()).Value);
                if (xe.Attribute(XAttributeType.CostCentreId.ToString()) != null)
                    _headerData.CostCentre = lh.GetCommonMstData(xe.Attribute(XAttributeType.CostCentreId.ToString()).Value);
                if (xe.Attribute(XAttributeType.DivisionId.ToString()) != null)
                    _headerData.Division = lh.GetCommonMstData(xe.Attribute(XAttributeType.DivisionId.ToString()).Value);
                if (xe.Attribute(XAttributeType.SHEdCessAccountId.ToString()) != null)
                    _headerData.DiscStructure = lh.GetCommonMstData(xe.Attribute(XAttributeType.SHEdCessAccountId.ToString()).Value);

                // The reference bill date is parsed with Convert.ToDateTime, so an unparsable
                // value throws.
                _headerData.RefBillNo = xe.Attribute(XAttributeType.RefBillNo.ToString()).Value;
                _headerData.RefBillDate = Convert.ToDateTime(xe.Attribute(XAttributeType.RefBillDate.ToString()).Value);

                if (xe.Attribute(XAttributeType.BRSClearDate.ToString()) != null)
                {
                    _headerData.DeliveryDate = Convert.ToDateTime(xe.Attribute(XAttributeType.BRSClearDate.ToString()).Value);
                }

                if (xe.Attribute(XAttributeType.LRNo.ToString()) != null)
                {
                    _headerData.LRNo = xe.Attribute(XAttributeType.LRNo.ToString()).Value;
                }

                if (xe.Attribute(XAttributeType.LRDate.ToString()) != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(xe.Attribute(XAttributeType.LRDate.ToString()).Value);
                }

                // OrderVNoId drives the Inclusive flag: true when above zero, false otherwise, and
                // unchanged when the attribute is absent.
                if (xe.Attribute(XAttributeType.OrderVNoId.ToString()) != null)
                {
                    if (Convert.ToInt64(xe.Attribute(XAttributeType.OrderVNoId.ToString()).Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }

                // BEDAccountId holds TotalPay, narrowed from long to int.
                if (xe.Attribute(XAttributeType.BEDAccountId.ToString()) != null)
                {
                    _headerData.TotalPay = Convert.ToInt32(Convert.ToInt64(xe.Attribute(XAttributeType.BEDAccountId.ToString()).Value));
                }

                if (xe.Attribute(XAttributeType.Broker.ToString()) != null)
                {
                    _headerData.Broker = xe.Attribute(XAttributeType.Broker.ToString()).Value;
                }

                if (xe.Attribute(XAttributeType.Waybill.ToString()) != null)
                {
                    _headerData.Waybill = xe.Attribute(XAttributeType.Waybill.ToString()).Value;
                }

                if (xe.Attribute(XAttributeType.Vehicle.ToString()) != null)
                {
                    _headerData.Vehicle = xe.Attribute(XAttributeType.Vehicle.ToString()).Value;
                }

                if (xe.Attribute(XAttributeType.Driver.ToString()) != null)
                {
                    _headerData.Driver = xe.Attribute(XAttributeType.Driver.ToString()).Value;
                }

                // Remarks is required, while PSUser below is optional.
                _headerData.Remarks = xe.Attribute(XAttributeType.Remarks.ToString()).Value;
                if (xe.Attribute(XAttributeType.PSUser.ToString()) != null)
                    _headerData.PSUser = xe.Attribute(XAttributeType.PSUser.ToString()).Value;
                _headerData.Currency = lh.GetCommonMstData(xe.Attribute(XAttributeType.CurrencyId.ToString()).Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(xe.Attribute(XAttributeType.ExchangeRateTypeId.ToString()).Value);
                _headerData.ExchangeRate = Convert.ToDecimal(xe.Attribute(XAttributeType.ExchangeRate.ToString()).Value);

                if (xe.Attribute(XAttributeType.MRVNoId.ToString()) != null)
                {
                    _headerData.MrVNo = xe.Attribute(XAttributeType.MRVNoId.ToString()).Value;
                }

                // WarehouseId holds COTQ and must parse as an int.
                if (xe.Attribute(XAttributeType.WarehouseId.ToString()) != null)
                {
                    _headerData.COTQ = Convert.ToInt32(xe.Attribute(XAttributeType.WarehouseId.ToString()).Value);
                }

                // BeatId holds the in-patient transaction id.
                if (xe.Attribute(XAttributeType.BeatId.ToString()) != null)
                {
                    _headerData.InPatientTransId = Convert.ToInt64(xe.Attribute(XAttributeType.BeatId.ToString()).Value);
                }

                // ProfitCentreId holds NonInventory. A value that fails int parsing leaves the
                // previous NonInventory value unchanged instead of throwing.
                if (xe.Attribute(XAttributeType.ProfitCentreId.ToString()) != null)
                {
                    int _result = 0;
                    if (int.TryParse(xe.Attribute(XAttributeType.ProfitCentreId.ToString()).Value, out _result))
                        _headerData.NonInventory = Convert.ToInt32(xe.Attribute(XAttributeType.ProfitCentreId.ToString()).Value);
                }
            }
        }
        #endregion
    }
}
