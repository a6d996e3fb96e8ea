/*
 * Builds the XML pieces saved for an inter-branch funds voucher, and refills the view model's
 * header and grid from saved voucher XML. The builders all read the shared _headerData,
 * _menuItemId and _transId. One makes the Header element, one makes a PendingSetoff element that
 * stays empty unless both pending id and amount are positive, and two make a one-row Ledger
 * element for the debit or the credit side. The fill methods go the other way: HeaderFillingValues
 * writes into _headerData and _transId, and the body fills clear and rebuild _bodyDataSource from
 * Products rows. The wrapper paths call UpdateFooterData right after their body step, so it runs
 * against the new rows.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class InterBranchViewModel
    {
        /// <summary>
        /// Returns a Header element with one HeaderData child whose attributes come from
        /// _headerData and the current menu and transaction ids. Most other attributes are fixed
        /// zeros or empty strings. Branch, Location, Executive, Division, CostCentre,
        /// BranchTransfered, Currency, ExchangeRateType and StorageBin are all dereferenced for
        /// their Id, so each must be set before this is called. TaxTypeId carries
        /// BranchTransfered.Id. DueDate and LRDate are today's date as yyyy-MM-dd rather than the
        /// voucher date, so a voucher dated 2 days back still gets today in both. LRNo is written
        /// as a fixed 0.
        /// </summary>
        public XElement GetHeaderDataXElementForFundsReceivedFromBranch()
        {
            XElement Header = new XElement("Header");
            XElement HeaderData = new XElement("HeaderData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("Date", _headerData.DateAsString),
                                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("BranchId", _headerData.Branch.Id),
                                                new XAttribute("LocationId", _headerData.Location.Id),
                                                new XAttribute("WarehouseId", 0),
                                                new XAttribute("AccountId", 0),
                                                new XAttribute("ContraAccountId", 0),
                                                new XAttribute("VATAccountId", 0),
                                                new XAttribute("RoundoffAccountId", 0),
                                                new XAttribute("VoucherTypeId", 0),
                                                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                                new XAttribute("DepartmentId", 0),
                                                new XAttribute("DivisionId", _headerData.Division.Id),
                                                new XAttribute("ProjectId", 0),
                                                new XAttribute("ProfitCentreId", 0),
                                                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                                                new XAttribute("AreaId", 0),
                                                new XAttribute("BeatId", 0),
                                                new XAttribute("RouteId", 0),
                                                new XAttribute("TaxTypeId", _headerData.BranchTransfered.Id),
                                                new XAttribute("PriceListId", 0),
                                                new XAttribute("AgentId", 0),
                                                new XAttribute("TransporterId", 0),
                                                new XAttribute("OrderVNoId", 0),
                                                new XAttribute("MRVNoId", 0),
                                                new XAttribute("RefBillNo", _headerData.RefBillNo),
                                                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                                new XAttribute("LRNo", 0),
                                                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Remarks", _headerData.Remarks),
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
                                                new XAttribute("CurrencyId", _headerData.Currency.Id),
                                                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                                                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                                                new XAttribute("BinId", _headerData.StorageBin.Id),
                                                new XAttribute("BRSStatus", string.Empty),
                                                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            Header.Add(HeaderData);
            return Header;
        }

        /// <summary>
        /// Returns a PendingSetoff element that holds one PendingSetoffData row only when
        /// _headerData.PendingId and Amount are both above zero. For example, PendingId 5 with
        /// Amount 0, or PendingId 0 with Amount 100, gives an empty PendingSetoff element. RNo is
        /// always 0, and the set-off value is the full header Amount.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForFundsTransfers()
        {
            XElement PendingSetoff = new XElement("PendingSetoff");
            if (_headerData.PendingId > 0 && _headerData.Amount > 0)
            {
                XElement PendingSetoffData = new XElement("PendingSetoffData",
                                                        new XAttribute("PendingId", _headerData.PendingId),
                                                        new XAttribute("MenuItemId", _menuItemId),
                                                        new XAttribute("TransId", _transId),
                                                        new XAttribute("RNo", 0),
                                                        new XAttribute("PendingSetoffValue", _headerData.Amount));
                PendingSetoff.Add(PendingSetoffData);
            }
            return PendingSetoff;
        }

        /// <summary>
        /// Returns a Ledger element holding the single debit row for this voucher, built by
        /// VoucherDataHelper. The other-branch id is BranchTransfered.Id. Amount goes in the
        /// position just before the literal 0, and AmountInCC sits third from last. The credit
        /// builder below flips both of these positions.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForDebit()
        {
            XElement Ledger = new XElement("Ledger");
            new VoucherDataHelper().AddLedgerDataXElement(Ledger, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.Id, _headerData.BranchTransfered.Id, _headerData.Account.Id,
                                                            _headerData.Amount, 0, _headerData.LineInfo, 0, _headerData.AmountInCC, 0);

            return Ledger;
        }

        /// <summary>
        /// Mirror of the debit builder. It uses BranchRequested.Id as the other-branch id, and it
        /// moves Amount and AmountInCC one position later, each after a 0. As a result, one side's
        /// amount slots are always 0 in each row.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForCredit()
        {
            XElement Ledger = new XElement("Ledger");
            new VoucherDataHelper().AddLedgerDataXElement(Ledger, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.Id, _headerData.BranchRequested.Id, _headerData.Account.Id,
                                                            0, _headerData.Amount, _headerData.LineInfo, 0, 0, _headerData.AmountInCC);
            return Ledger;
        }


        /// <summary>
        /// Rebuilds the grid from the saved Products data first, then calls UpdateFooterData, so
        /// the footer runs over the new rows rather than the ones just cleared.
        /// </summary>
        public void FillValuesOfTheTransactionForTheCopyVNoOfBarcodeAttributes(XElement editedDataXEle, XElement xele)
        {
            BodyFillingValuesForBarcodeAttributes(editedDataXEle, xele);
            UpdateFooterData();
        }

        /// <summary>
        /// Rebuilds the grid rows from saved Products data for a copy or edit. Any exception is
        /// passed on to the caller, so a failure is not hidden behind a partly filled grid.
        /// </summary>
        public void BodyFillingValuesForBarcodeAttributes(XElement productsXEle, XElement xele)
        {
            try
            {
                // Clearing first means rows from an earlier load never mix with the new ones. It
                // also means a failure further down leaves only the rows added before it.
                _bodyDataSource.Clear();
                // Walks xele as root, then voucher-type children, then their children. Only
                // children named Products are read, and each child of a Products element is one
                // saved product row.
                foreach (XElement vtypeXEle in xele.Elements()) //VType
                {
                    foreach (XElement vouXele in vtypeXEle.Elements())
                    {
                        if (vouXele.Name.ToString() == "Products")
                        {
                            foreach (XElement productsDataXEle in vouXele.Elements())
                            {
                                bool isBarcodeType = false;
                                // ProductId is required on every product row. The product's
                                // base-unit data is fetched once here and used both for the
                                // barcode test and later for BaseUnit.
                                var prod = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Convert.ToInt64(productsDataXEle.Attribute("ProductId").Value));
                                if (bvh.ValidationForAllBarcodeTypes(prod.IsSerialNoProduct))
                                {
                                    isBarcodeType = true;
                                }
                                // Rows whose Barcode equals this product row's LineInfo and whose
                                // ProductId matches are the barcode items for it. A row in
                                // productsXEle with no Barcode or ProductId attribute throws here,
                                // and the catch below passes the error on, stopping the whole fill.
                                var items = productsXEle.Elements().Where(x => x.Attribute("Barcode").Value.Equals(productsDataXEle.Attribute("LineInfo").Value) && x.Attribute("ProductId").Value.Equals(productsDataXEle.Attribute("ProductId").Value)).ToList();
                                // For non-barcode products the list is forced to exactly one
                                // entry. With no match, an attribute-less Voucher placeholder is
                                // added, so the row is still built from productsDataXEle alone.
                                // With several matches, only the first is kept. Barcode products
                                // keep every match, so 3 matching rows give 3 grid rows and 0
                                // matches give none.
                                if (items != null && items.Count() == 0 && !isBarcodeType)
                                    items.Add(new XElement("Voucher"));
                                else if (items != null && items.Count > 1 && !isBarcodeType)
                                    items = items.Take(1).ToList();
                                foreach (var item in items)
                                {
                                    // For barcode products these checks repeat the filter above,
                                    // so every item that reaches here passes them. Non-barcode
                                    // products skip them, which is why the placeholder element
                                    // without attributes is accepted.
                                    if (!isBarcodeType || (item.Attribute("Barcode") != null && productsDataXEle.Attribute("LineInfo") != null && item.Attribute("ProductId") != null && productsDataXEle.Attribute("ProductId") != null))
                                    {
                                        if (!isBarcodeType || (item.Attribute("Barcode").Value.Equals(productsDataXEle.Attribute("LineInfo").Value) && item.Attribute("ProductId").Value.Equals(productsDataXEle.Attribute("ProductId").Value)))
                                        {
                                            // One grid row per surviving item, linked back to this
                                            // view model through the constructor argument.
                                            InterBranchBodyData bData = new InterBranchBodyData(this);
                                            bData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                                            bData.RNo = Convert.ToInt32(productsDataXEle.Attribute("RNo").Value);
                                            bData.PendingRaisedQty = bData.Qty;
                                            bData.Unit = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("UnitId").Value);
                                            // CF is required. Rate is optional and stays at the
                                            // row's default when absent.
                                            bData.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                                            bData.QtyInBase = bData.Qty * bData.CF;
                                            if (productsDataXEle.Attribute("Rate") != null)
                                                bData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                                            // Barcode rows take their item attributes (color,
                                            // size, brand, category, consignment, part number,
                                            // currency, exchange rate, quantity) from the matched
                                            // barcode item, not from the product row.
                                            if (isBarcodeType)
                                            {
                                                if (item.Attribute("ColorId") != null)
                                                    bData.Color = lh.GetMstNamefromDBifnotexistinLogsession(item.Attribute("ColorId").Value);
                                                if (item.Attribute("SizeId") != null)
                                                    bData.Size = lh.GetMstNamefromDBifnotexistinLogsession(item.Attribute("SizeId").Value);
                                                if (item.Attribute("BrandId") != null)
                                                    bData.Brand = lh.GetMstNamefromDBifnotexistinLogsession(item.Attribute("BrandId").Value);
                                                if (item.Attribute("CategoryId") != null)
                                                    bData.Category = lh.GetMstNamefromDBifnotexistinLogsession(item.Attribute("CategoryId").Value);
                                                if (item.Attribute("SubCategoryId") != null)
                                                    bData.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(item.Attribute("SubCategoryId").Value);
                                                if (item.Attribute("ConsignmentNo") != null)
                                                    bData.ConsignmentNo = item.Attribute("ConsignmentNo").Value;
                                                if (item.Attribute("PartNo2") != null)
                                                    bData.PartNo2 = item.Attribute("PartNo2").Value;
                                                if (item.Attribute("ExchangeRate") != null)
                                                {
                                                    bData.ExchangeRate = Convert.ToDecimal(item.Attribute("ExchangeRate").Value);
                                                }
                                                if (item.Attribute("CurrencyId") != null)
                                                {
                                                    bData.CurrencyId = Convert.ToInt64(item.Attribute("CurrencyId").Value);
                                                }
                                                if (item.Attribute("Qty") != null)
                                                {
                                                    // In both branches QtyInBase is set to the raw Qty,
                                                    // not Qty times CF. This replaces the product
                                                    // computed above whenever a Qty attribute exists.
                                                    bData.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                                                    bData.QtyInBase = Convert.ToDecimal(item.Attribute("Qty").Value);
                                                }
                                            }
                                            else
                                            {
                                                // Non-barcode rows read the same grid fields from
                                                // other product-row columns: Narration3 fills
                                                // ConsignmentNo, AreaId fills Brand, BeatId fills
                                                // Category, RouteId fills SubCategory and Narration2
                                                // fills PartNo2.
                                                if (productsDataXEle.Attribute("Narration3") != null)
                                                    bData.ConsignmentNo = productsDataXEle.Attribute("Narration3").Value;
                                                if (productsDataXEle.Attribute("AreaId") != null)
                                                    bData.Brand = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("AreaId").Value);
                                                if (productsDataXEle.Attribute("BeatId") != null)
                                                    bData.Category = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("BeatId").Value);
                                                if (productsDataXEle.Attribute("RouteId") != null)
                                                    bData.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("RouteId").Value);
                                                if (productsDataXEle.Attribute("Narration2") != null)
                                                    bData.PartNo2 = productsDataXEle.Attribute("Narration2").Value;
                                                if (productsDataXEle.Attribute("ColorId") != null)
                                                    bData.Color = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("ColorId").Value);
                                                if (productsDataXEle.Attribute("LineInfo") != null)
                                                    bData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                                                if (productsDataXEle.Attribute("SizeId") != null)
                                                    bData.Size = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("SizeId").Value);
                                                if (productsDataXEle.Attribute("Qty") != null)
                                                {
                                                    bData.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                                                    bData.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                                                }
                                            }
                                            // Type, SubType, Style and Variant are taken from the
                                            // product row for both kinds of product, and each is
                                            // optional.
                                            if (productsDataXEle.Attribute("TypeId") != null)
                                                bData.Type = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("TypeId").Value);
                                            if (productsDataXEle.Attribute("SubTypeId") != null)
                                                bData.SubType = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("SubTypeId").Value);
                                            if (productsDataXEle.Attribute("StyleId") != null)
                                                bData.Style = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("StyleId").Value);
                                            if (productsDataXEle.Attribute("VariantId") != null)
                                                bData.Variant = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("VariantId").Value);
                                            if (productsDataXEle.Attribute("LineInfo") != null)
                                                bData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;

                                            bData.BaseUnit = prod.BaseUnit;
                                            // ExecutiveId is required on each product row. When
                                            // the value it yields has Id 0, the row falls back to
                                            // the header's executive, so each grid row ends up
                                            // with an executive whenever the header has one.
                                            bData.Executive = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("ExecutiveId").Value);
                                            if (bData.Executive.Id==0)
                                            {
                                                bData.Executive = _headerData.Executive;
                                            }
                                            if (productsDataXEle.Attribute("MarginRate") != null)
                                            {
                                                bData.MarginPercentage = Convert.ToDecimal(productsDataXEle.Attribute("MarginRate").Value);
                                            }
                                            if (productsDataXEle.Attribute("SDiscRate") != null)
                                            {
                                                bData.SaleDiscPercentage = Convert.ToDecimal(productsDataXEle.Attribute("SDiscRate").Value);
                                            }
                                            if (productsDataXEle.Attribute("MRP") != null)
                                            {
                                                bData.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                                            }
                                            // The saved product row stores these grid values in
                                            // duty columns. CustomsDuty fills PRate,
                                            // CustomsDutyRate fills RatioWithVAT and AddlDutyRate
                                            // fills RatioWithoutVAT. For non-barcode rows below,
                                            // AddlDuty fills SalesRate.
                                            if (productsDataXEle.Attribute("CustomsDuty") != null)
                                            {
                                                bData.PRate = Convert.ToDecimal(productsDataXEle.Attribute("CustomsDuty").Value);
                                            }
                                            if (productsDataXEle.Attribute("CustomsDutyRate") != null)
                                            {
                                                bData.RatioWithVAT = Convert.ToDecimal(productsDataXEle.Attribute("CustomsDutyRate").Value);
                                            }
                                            if (productsDataXEle.Attribute("AddlDutyRate") != null)
                                            {
                                                bData.RatioWithoutVAT = Convert.ToDecimal(productsDataXEle.Attribute("AddlDutyRate").Value);
                                            }
                                            if (isBarcodeType)
                                            {
                                                if (item.Attribute("SalesRate") != null)
                                                {
                                                    bData.SalesRate = Convert.ToDecimal(item.Attribute("SalesRate").Value);
                                                }
                                            }
                                            else
                                            {
                                                if (productsDataXEle.Attribute("AddlDuty") != null)
                                                {
                                                    bData.SalesRate = Convert.ToDecimal(productsDataXEle.Attribute("AddlDuty").Value);
                                                }
                                            }
                                            // These run after the barcode branch, so a FreeUnitId
                                            // or BEDRate on the product row overrides the
                                            // CurrencyId or ExchangeRate just read from a barcode
                                            // item.
                                            if (productsDataXEle.Attribute("FreeUnitId") != null)
                                            {
                                                bData.CurrencyId = Convert.ToInt64(productsDataXEle.Attribute("FreeUnitId").Value);
                                            }
                                            if (productsDataXEle.Attribute("BEDRate") != null)
                                            {
                                                bData.ExchangeRate = Convert.ToDecimal(productsDataXEle.Attribute("BEDRate").Value);
                                            }
                                            if (productsDataXEle.Attribute("Date1") != null)
                                            {
                                                // Date1 fills ExpiryDate. Convert.ToDateTime parses
                                                // with the current culture, so the stored text must
                                                // match it.
                                                bData.ExpiryDate = Convert.ToDateTime(productsDataXEle.Attribute("Date1").Value);
                                            }
                                            // LineInfo is required here. A row without it throws,
                                            // and the catch below passes the error on to the
                                            // caller.
                                            bData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;

                                            // Set-off data sits two levels below the product row.
                                            // When several grandchildren carry SchemeQty or
                                            // SchemeDiscRate, the last one read wins.
                                            if (productsDataXEle.HasElements) //Set off elements
                                            {
                                                foreach (var pendingSet in productsDataXEle.Elements())
                                                {
                                                    foreach (var pendingXele in pendingSet.Elements())
                                                    {
                                                        if (pendingXele.Attribute("SchemeQty") != null)
                                                            bData.SchemeQty = Convert.ToDecimal(pendingXele.Attribute("SchemeQty").Value);
                                                        if (pendingXele.Attribute("SchemeDiscRate") != null)
                                                            bData.SchemeDiscRate = Convert.ToDecimal(pendingXele.Attribute("SchemeDiscRate").Value);
                                                    }
                                                }
                                            }

                                            _bodyDataSource.Add(bData);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Runs once, after every saved row is in _bodyDataSource, and it also runs when no
                // rows were added.
                AddNewRowToTheDataGridWithHeaderMstValues();
            }
            catch { throw; }
        }

        /// <summary>
        /// Fills from XML shaped as root, then voucher-type elements, then Voucher elements, then
        /// Header, Pending and Products elements. One Data element collects Pending blocks and
        /// generated voucher numbers across every voucher in the call, and that element is passed
        /// to the body fill. Children are handled in document order, so a Pending block reaches the
        /// collector only if it comes before the Products element that reads it.
        /// </summary>
        public void FillingValuesForServerSRB(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement printDataXeleSB = new XElement("Data");

            foreach (XElement vtypeXEle in editedDataXEle.Elements()) //VType
            {
                foreach (XElement vouXele in vtypeXEle.Elements())
                {

                    // VoucherNo must contain a space. "A 12" gives series "A" and number "12". A
                    // value with no space throws on the second index, and with extra spaces only
                    // the first two parts are used, so "A B 12" gives "A" and "B".
                    string[] vnoFromDB = vouXele.Attribute("VoucherNo").Value.Split(' ');

                    XElement printGeneratedVoucherVal = new XElement("Voucher",
                                                                    new XElement("VoucherData",
                                                                    new XAttribute("VS", vnoFromDB[0]),
                                                                    new XAttribute("VN", vnoFromDB[1])));

                    foreach (XElement vouDataXele in vouXele.Elements())
                    {
                        if (vouDataXele.Name.ToString() == "Header")
                        {
                            // The header is applied to _headerData only when requiredClear is set.
                            // Otherwise the current header is kept and only the body is refilled.
                            if (requiredClear) //if in the branch scenario we are-----> setting the clear=1
                            {
                                HeaderFillingValues(vouDataXele, editMode);
                            }
                        }
                        else if (vouDataXele.Name.ToString() == "Pending")
                        {
                            if (vouDataXele != null)
                            {
                                // Both elements already have parents, so XElement.Add stores
                                // copies of them. The voucher-number element is added once for
                                // each Pending block met in this voucher.
                                printDataXeleSB.Add(vouDataXele);
                                printDataXeleSB.Add(printGeneratedVoucherVal);
                            }
                        }
                        else if (vouDataXele.Name.ToString() == "Products")
                        {
                            // Body rows come from the Products element together with the Pending
                            // data collected so far. The footer is then refreshed straight away,
                            // and this happens again for each Products element.
                            BodyFillingValuesForPendingsFilling(vouDataXele, printDataXeleSB, requiredClear);
                            UpdateFooterData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a flat Data element whose direct children are Header, Pending, Voucher and
        /// Products. Unlike the server path, the header is never written into _headerData here. It
        /// is only copied into the collected print data when requiredClear is set. Children with
        /// any other name are ignored.
        /// </summary>
        public void FillingValuesForClientSystems(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement printDataXeleSB = new XElement("Data");

            foreach (XElement vtypeXEle in editedDataXEle.Elements()) // //Data
            {

                // //Data/Header
                if (vtypeXEle.Name.ToString() == "Header")
                {
                    if (requiredClear) //if in the branch scenario we are-----> setting the clear=1
                    {
                        printDataXeleSB.Add(vtypeXEle);
                    }
                }
                // //Data/Pending
                else if (vtypeXEle.Name.ToString() == "Pending")
                {
                    if (vtypeXEle != null)
                    {
                        printDataXeleSB.Add(vtypeXEle);
                    }
                }
                // //Data/Voucher
                else if (vtypeXEle.Name.ToString() == "Voucher")
                {
                    // Saved Voucher elements are copied as they are, so the voucher number is not
                    // split into series and number here.
                    printDataXeleSB.Add(vtypeXEle);
                }
                // //Data/Products
                else if (vtypeXEle.Name.ToString() == "Products")
                {
                    // As in the server path, Header, Pending and Voucher elements that come after
                    // Products in the document are not yet in the collector when the body fill
                    // runs.
                    BodyFillingValuesForPendingsFilling(vtypeXEle, printDataXeleSB, requiredClear);
                    UpdateFooterData();
                }
            }
        }

        /// <summary>
        /// Writes every header child into _headerData and _transId. With several children, the last
        /// one's values win. TaxTypeId, BranchId, LocationId, CurrencyId, ExchangeRateTypeId,
        /// ExchangeRate, TaxClassId, PriceListId, ExecutiveId, RefBillNo, RefBillDate and Remarks
        /// are required. TransId and Date are also required, but only in edit mode.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerMstDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerMstDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerMstDataXEle.Attribute("Date").Value);
                }
                else
                {
                    // Outside edit mode the saved id and date are dropped, so a copied voucher
                    // starts with _transId 0 and today's date and time.
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // Branch is read from TaxTypeId and BranchTransfered from BranchId. Compared with
                // the header builder above, which writes Branch to BranchId and BranchTransfered
                // to TaxTypeId, the two ids trade places.
                _headerData.Branch = lh.GetMstNamefromDBifnotexistinLogsession(headerMstDataXEle.Attribute("TaxTypeId").Value);
                _headerData.BranchTransfered = lh.GetMstNamefromDBifnotexistinLogsession(headerMstDataXEle.Attribute("BranchId").Value);
                _headerData.Location = lh.GetMstNamefromDBifnotexistinLogsession(headerMstDataXEle.Attribute("LocationId").Value);
                _headerData.Currency = lh.GetMstNamefromDBifnotexistinLogsession(headerMstDataXEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetMstNamefromDBifnotexistinLogsession(headerMstDataXEle.Attribute("ExchangeRateTypeId").Value);
                // ExchangeRate and RefBillDate are parsed with the current culture, so saved text
                // in another format throws.
                _headerData.ExchangeRate = Convert.ToDecimal(headerMstDataXEle.Attribute("ExchangeRate").Value);
                _headerData.TaxClass = lh.GetMstNamefromDBifnotexistinLogsession(headerMstDataXEle.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetMstNamefromDBifnotexistinLogsession(headerMstDataXEle.Attribute("PriceListId").Value);
                _headerData.Executive = lh.GetMstNamefromDBifnotexistinLogsession(headerMstDataXEle.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = headerMstDataXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerMstDataXEle.Attribute("RefBillDate").Value);
                // LRNo and LRDate are optional. When they are absent, _headerData keeps whatever
                // values it already held.
                if (headerMstDataXEle.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = headerMstDataXEle.Attribute("LRNo").Value;
                }
                if (headerMstDataXEle.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(headerMstDataXEle.Attribute("LRDate").Value);
                }
                _headerData.Remarks = headerMstDataXEle.Attribute("Remarks").Value;
            }
        }
    }
}
