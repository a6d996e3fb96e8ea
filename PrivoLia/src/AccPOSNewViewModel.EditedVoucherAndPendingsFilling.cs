/*
 * Loads a saved voucher, or the pending documents picked for a new one, from XML into the
 * point-of-sale view model's shared `_headerData`, `_summaryData` and `_bodyDataSource`.
 * `FillValuesOfTheTransactionForTheEditedVoucherNo` walks the voucher XML and hands each named
 * section to a filler method. Header, collection and pending-setoff values are read attribute by
 * attribute, and ids are resolved to master records through `lh` and the view model's lists.
 * Sections are handled in document order, and some steps read state left by earlier ones.
 * `SetCreditVoucherPendingId` only acts after a collection section has set a positive credit
 * voucher amount. Body rows from pending documents need `Branch`, `Location` and `StorageBin` to
 * be filled already.
 */
namespace PrivoLia
{
    using TalleTor;
    using TalleTor.Constants;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Xml.Linq;
    using TalleTor.Helpers;

    public partial class AccPOSNewViewModel
    {
        /// <summary>
        /// Entry point for filling the screen from a stored voucher. It looks two levels down, at
        /// the children of each child of `editedDataXEle`, and picks a filler by the element name.
        /// Names that match no branch are skipped without error. Because dispatch follows document
        /// order, a "Collection" section must come before "PendingSetoff" for the pending id to be
        /// taken.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement headerSubXEle in editedDataXEle.Elements())
            {
                foreach (var item in headerSubXEle.Elements())
                {
                    if (item.Name.ToString() == "Header")
                    {
                        // `editMode` is passed on so the header filler can tell editing an
                        // existing voucher from other loads.
                        HeaderFillingValues(item, editMode);
                    }
                    else if (item.Name.ToString() == "Products")
                    {
                        // Row values are loaded first so that the summary recalculated on the next
                        // line reflects the loaded products.
                        BodyFillingValues(item, editMode);
                        // Runs once per "Products" section, straight after that section's rows are
                        // filled.
                        UpdateSummaryData();
                    }
                    else if (item.Name.ToString() == "Collection")
                    {
                        // This sets `_summaryData.CreditVoucherAmount`, which
                        // `SetCreditVoucherPendingId` checks later in the same pass.
                        CollectionValuesFillingProcess(item);
                    }
                    else if (item.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(item);
                    }
                    else if (item.Name.ToString() == "Summary")
                    {
                        ChargesDeductionsCollectionFillingProcess(item);
                    }
                    else if (item.Name.ToString() == "PendingSetoff")
                    {
                        // Only takes effect if an earlier "Collection" section left a positive
                        // credit voucher amount.
                        SetCreditVoucherPendingId(item); 
                    }
                    else if (item.Name.ToString() == "Exchange")
                    {
                        ExchangeProductsDataFilling(item);
                        // The exchange summary is recalculated right after the exchange rows are
                        // filled, in the same way as for "Products".
                        UpdateExchangeSummaryData();
                    }
                    else if (item.Name.ToString()=="Pendings")
                    {
                        // Pending ids are only restored when editing an existing voucher; any
                        // other load ignores the "Pendings" section.
                        if (editMode)
                        {
                            // Handles the "Pendings" section when `editMode` is true.
                            FillingPendingIdForEdit(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills `_headerData`, plus a few `_summaryData` fields, from each child of `headerXEle`.
        /// With more than one child, later children overwrite the values set by earlier ones. In
        /// edit mode it keeps the stored `TransId` and `Date`. Otherwise it starts a new
        /// transaction dated now, but still records the source `TransId` as `CopyVNoTransId`.
        /// Numeric checks use `Convert.ToInt64`, so a non-numeric id value throws `FormatException`
        /// rather than being skipped.
        /// </summary>
        private void HeaderFillingValuesForCopyVNo(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerSubXmlEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    // Edit mode reads `TransId` and `Date` without a presence check, so both
                    // attributes must exist when editing.
                    _transId = Convert.ToInt64(headerSubXmlEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerSubXmlEle.Attribute("Date").Value);
                }
                else
                {
                    // A zero transaction id marks the voucher as new, so saving it creates a new
                    // record instead of replacing the source voucher.
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                if (headerSubXmlEle.Attribute("TransId") != null)
                {
                    // Set whenever the attribute is present, in both modes, so the copy keeps a
                    // reference to its source transaction.
                    _headerData.CopyVNoTransId = Convert.ToInt64(headerSubXmlEle.Attribute("TransId").Value);
                }

                // `BEDAccountId` is stored into `AmountReturn` only when it is present and above
                // zero. Zero or absent leaves the earlier value untouched.
                if(headerSubXmlEle.Attribute("BEDAccountId") != null && Convert.ToInt64(headerSubXmlEle.Attribute("BEDAccountId").Value) > 0)
                    _summaryData.AmountReturn = Convert.ToInt64(headerSubXmlEle.Attribute("BEDAccountId").Value);
                // `BranchId` is required. The branch record is fetched by id and then checked
                // against `BranchList` before it is assigned.
                CommonMstData newCMD = lh.GetMasterDataFromDataBaseUsingMstId(headerSubXmlEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(newCMD, BranchList);
                // `LocationId` is required too, but it is resolved only against `LocationList`,
                // without a database lookup.
                _headerData.Location = lh.GetCommonMstDataByGivenList(headerSubXmlEle.Attribute("LocationId").Value, LocationList);
                if (headerSubXmlEle.Attribute("BinId") != null)
                    _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerSubXmlEle.Attribute("BinId").Value, StorageBinList);

                // The project-based bin override applies only when both the
                // reserve-stock-in-proforma and the RMA options are on.
                if (LoginUserOptions.ReserveStockInProformaSales && LoginUserOptions.EnableRMA)
                {
                    // Stays 0 when `MenuItemId` is absent or cannot be parsed as an int, and 0 is
                    // then what gets looked up.
                    int menuItemId = 0;

                    if (headerSubXmlEle.Attribute("MenuItemId") != null)
                    {
                        int.TryParse(headerSubXmlEle.Attribute("MenuItemId").Value, out menuItemId);
                    }
                    LandevelMenuItemData landevelMenuItemData = lh.GetFusilMenuItemData(menuItemId);
                    if(landevelMenuItemData != null)
                    {
                        // Either the menu item itself or its base item must be the without-stock
                        // POS sales entry. In that case `ProjectId`, when present, replaces the
                        // `StorageBin` set a few lines above.
                        if (landevelMenuItemData.MenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.AccPOSNewSIWithoutStock) || landevelMenuItemData.BaseMenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.AccPOSNewSIWithoutStock))
                        {
                            if(headerSubXmlEle.Attribute("ProjectId")!= null)
                                _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerSubXmlEle.Attribute("ProjectId").Value, StorageBinList);
                        }
                    }
                }

                if (headerSubXmlEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerSubXmlEle.Attribute("TransactedUser").Value;
                }

                // Party is set only for a positive `AccountId`. It is fetched from the database
                // and validated against `PartyList`.
                if (headerSubXmlEle.Attribute("AccountId") != null && Convert.ToInt64(headerSubXmlEle.Attribute("AccountId").Value) > 0)
                {
                    CommonMstData newCMD1 = lh.GetMasterDataFromDataBaseUsingMstId(headerSubXmlEle.Attribute("AccountId").Value);
                    _headerData.Party = lh.ValidateWithGivenIdAndList(newCMD1, PartyList);
                }
                // `ContraAccountId` becomes the header sales account, resolved against
                // `SalesAccountList`.
                if (headerSubXmlEle.Attribute("ContraAccountId") != null && Convert.ToInt64(headerSubXmlEle.Attribute("ContraAccountId").Value) > 0)
                {
                    CommonMstData newCMD1 = lh.GetMasterDataFromDataBaseUsingMstId(headerSubXmlEle.Attribute("ContraAccountId").Value);
                    _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(newCMD1, SalesAccountList);
                }
                if (headerSubXmlEle.Attribute("ExecutiveId") != null && Convert.ToInt64(headerSubXmlEle.Attribute("ExecutiveId").Value) > 0)
                    _headerData.Executive = lh.GetCommonMstDataByGivenList(headerSubXmlEle.Attribute("ExecutiveId").Value, ExecutiveList);

                if (headerSubXmlEle.Attribute("TaxClassId") != null && Convert.ToInt64(headerSubXmlEle.Attribute("TaxClassId").Value) > 0)
                    _headerData.TaxClass = lh.GetCommonMstDataByGivenList(headerSubXmlEle.Attribute("TaxClassId").Value, TaxClassList);

                if (headerSubXmlEle.Attribute("PriceListId") != null && Convert.ToInt64(headerSubXmlEle.Attribute("PriceListId").Value) > 0)
                    _headerData.PriceList = lh.GetCommonMstDataByGivenList(headerSubXmlEle.Attribute("PriceListId").Value, PriceListList);

                // `Remarks` is read without a presence check, so every header child must carry it.
                _headerData.Remarks = headerSubXmlEle.Attribute("Remarks").Value;

                if(headerSubXmlEle.Attribute("MRVNoId")!= null)
                {
                    _headerData.MrVNo = headerSubXmlEle.Attribute("MRVNoId").Value;
                }

                if (headerSubXmlEle.Attribute("RefBillNo") != null)
                    _headerData.RefBillNo = headerSubXmlEle.Attribute("RefBillNo").Value;

                if (headerSubXmlEle.Attribute("RefBillDate") != null)
                    _headerData.RefBillDate = Convert.ToDateTime(headerSubXmlEle.Attribute("RefBillDate").Value);

                if (headerSubXmlEle.Attribute("LRNo") != null)
                    _headerData.LRNo = headerSubXmlEle.Attribute("LRNo").Value;

                if (headerSubXmlEle.Attribute("LRDate") != null)
                    _headerData.LRDate = Convert.ToDateTime(headerSubXmlEle.Attribute("LRDate").Value);

                // `Broker`, `Waybill` and `Vehicle` land in different fields depending on
                // `_menuItemId`. For `DispatchNote` they go into `Address1`, `Address2` and
                // `Address3`. For `AccSIQtyWise` they go into their own named fields. For any
                // other menu item they are not copied.
                if (headerSubXmlEle.Attribute("Broker") != null && _menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.DispatchNote))
                {
                    _headerData.Address1 = headerSubXmlEle.Attribute("Broker").Value;
                }

                if (headerSubXmlEle.Attribute("Broker") != null && _menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.AccSIQtyWise))
                {
                    _headerData.Broker= headerSubXmlEle.Attribute("Broker").Value;
                }

                if (headerSubXmlEle.Attribute("Waybill") != null && _menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.DispatchNote))
                {
                    _headerData.Address2 = headerSubXmlEle.Attribute("Waybill").Value;
                }
                if (headerSubXmlEle.Attribute("Waybill") != null && _menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.AccSIQtyWise))
                {
                    _headerData.Waybill = headerSubXmlEle.Attribute("Waybill").Value;
                }

                if (headerSubXmlEle.Attribute("Vehicle") != null && _menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.DispatchNote))
                {
                    _headerData.Address3 = headerSubXmlEle.Attribute("Vehicle").Value;
                }

                if (headerSubXmlEle.Attribute("Vehicle") != null && _menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.AccSIQtyWise))
                {
                    _headerData.Vehicle = headerSubXmlEle.Attribute("Vehicle").Value;
                }
                // `Driver` is only copied for `AccSIQtyWise`; it has no `DispatchNote` counterpart
                // here.
                if (headerSubXmlEle.Attribute("Driver") != null && _menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.AccSIQtyWise))
                {
                    _headerData.Driver = headerSubXmlEle.Attribute("Driver").Value;
                }

                // `EdCessAccountId` must pass as a positive Int64, but it is stored through
                // `int.TryParse`. A value above `int.MaxValue` fails that parse and sets
                // `CreditBill` to 0.
                if (headerSubXmlEle.Attribute("EdCessAccountId") != null && Convert.ToInt64(headerSubXmlEle.Attribute("EdCessAccountId").Value) > 0)
                {
                    int creditBill = 0;
                    int.TryParse(headerSubXmlEle.Attribute("EdCessAccountId").Value, out creditBill);
                    _summaryData.CreditBill = creditBill;
                }
                // `OrderVNoId` above 0 sets `Inclusive` to true and 0 or below sets it to false.
                // An absent attribute leaves `Inclusive` unchanged.
                if (headerSubXmlEle.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(headerSubXmlEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _summaryData.Inclusive = true;
                    }
                    else
                    {
                        _summaryData.Inclusive = false;
                    }
                }
                // Currency and exchange rate type are looked up with `lh.GetCommonMstData`, not
                // matched against one of the view model's lists.
                if (headerSubXmlEle.Attribute("CurrencyId") != null && Convert.ToInt64(headerSubXmlEle.Attribute("CurrencyId").Value) > 0)
                    _headerData.Currency = lh.GetCommonMstData(headerSubXmlEle.Attribute("CurrencyId").Value);

                if (headerSubXmlEle.Attribute("ExchangeRateTypeId") != null && Convert.ToInt64(headerSubXmlEle.Attribute("ExchangeRateTypeId").Value) > 0)
                    _headerData.ExchangeRateType = lh.GetCommonMstData(headerSubXmlEle.Attribute("ExchangeRateTypeId").Value);

                if (headerSubXmlEle.Attribute("ExchangeRate") != null)
                    _headerData.ExchangeRate = Convert.ToDecimal(headerSubXmlEle.Attribute("ExchangeRate").Value);

                if (headerSubXmlEle.Attribute("AgentId") != null && Convert.ToInt64(headerSubXmlEle.Attribute("AgentId").Value) > 0)
                    _headerData.Agent = lh.GetCommonMstDataByGivenList(headerSubXmlEle.Attribute("AgentId").Value, AgentList);

                if (headerSubXmlEle.Attribute("VoucherTypeId") != null && Convert.ToInt64(headerSubXmlEle.Attribute("VoucherTypeId").Value) > 0)
                    _headerData.VoucherType = lh.GetCommonMstDataByGivenList(headerSubXmlEle.Attribute("VoucherTypeId").Value, VoucherTypeList);

                // A positive `TransporterId` is resolved against `CashAccountList` and stored as
                // the header cash account.
                if (headerSubXmlEle.Attribute("TransporterId") != null && Convert.ToInt64(headerSubXmlEle.Attribute("TransporterId").Value) > 0)
                {
                    _headerData.CashAccount = lh.GetCommonMstDataByGivenList(headerSubXmlEle.Attribute("TransporterId").Value, CashAccountList);
                }
                // `BeatId` is copied to `ApplyTotalBillDisc` only when it parses as an int.
                // Otherwise the previous value stays.
                if (headerSubXmlEle.Attribute("BeatId") != null)
                {
                    int beatId = 0;
                    if (int.TryParse(headerSubXmlEle.Attribute("BeatId").Value,out beatId))
                        _summaryData.ApplyTotalBillDisc = beatId;
                }
            }
        }

        /// <summary>
        /// Copies only `Customer` and `MobileNo` from each child, and only where present. Each
        /// child overwrites the values set by the previous one.
        /// </summary>
        private void CollectionValuesFillingProcessForCustomerDetails(XElement headerXEle)
        {
            foreach (XElement headerSubXmlEle in headerXEle.Elements())
            {
                if (headerSubXmlEle.Attribute("Customer") != null)
                    _headerData.Customer = headerSubXmlEle.Attribute("Customer").Value;

                if (headerSubXmlEle.Attribute("MobileNo") != null)
                    _headerData.MobileNo = headerSubXmlEle.Attribute("MobileNo").Value;
            }
        }

        /// <summary>
        /// Takes `PendingId` from every child of the section, so the last child's value is the one
        /// kept. It only does this when `CreditVoucherAmount` is already positive. With a zero
        /// amount, the section is ignored and `PendingId` keeps its earlier value.
        /// </summary>
        private void SetCreditVoucherPendingId(XElement XEle)
        {
            if (_summaryData.CreditVoucherAmount > 0)
            {
                foreach (XElement headerSubXmlEle in XEle.Elements())
                {
                    // `PendingId` is read without a presence check, so each child must carry it
                    // once the amount is positive.
                    _summaryData.PendingId = Convert.ToInt64(headerSubXmlEle.Attribute("PendingId").Value);
                }
            }
        }

        /// <summary>
        /// Restores the settlement side of a voucher, meaning the accounts, amounts and customer
        /// details, from each child of the collection section. The last child's values win. Apart
        /// from `CreditVoucherAmount` and `ExchangeAmount`, every attribute read here is required:
        /// a missing one throws instead of being skipped.
        /// </summary>
        private void CollectionValuesFillingProcess(XElement headerXEle)
        {
            foreach (XElement headerSubXmlEle in headerXEle.Elements())
            {
                // Both cash and card accounts are fetched from the database by id and then
                // validated against their lists.
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerSubXmlEle.Attribute("CashAccountId").Value), CashAccountList);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerSubXmlEle.Attribute("CardAccountId").Value), CardAccountList);
                if (headerSubXmlEle.Attribute("CreditVoucherAmount") != null)
                {
                    // This value gates `SetCreditVoucherPendingId`, which runs later in the same
                    // pass.
                    _summaryData.CreditVoucherAmount = Convert.ToDecimal(headerSubXmlEle.Attribute("CreditVoucherAmount").Value);
                }
                if (headerSubXmlEle.Attribute("ExchangeAmount") != null)
                {
                    _summaryData.ExchangeAmount = Convert.ToDecimal(headerSubXmlEle.Attribute("ExchangeAmount").Value);
                }
                // `Roundoff`, `AfterRoundoff` and `BillValue` are taken as stored; no
                // recalculation happens here.
                _summaryData.Roundoff = Convert.ToDecimal(headerSubXmlEle.Attribute("Roundoff").Value);
                _summaryData.AfterRoundoff = Convert.ToDecimal(headerSubXmlEle.Attribute("AfterRoundoff").Value);
                _summaryData.BillValue = Convert.ToDecimal(headerSubXmlEle.Attribute("BillValue").Value);
                _headerData.Customer = headerSubXmlEle.Attribute("Customer").Value;
                _headerData.MobileNo = headerSubXmlEle.Attribute("MobileNo").Value;
                _headerData.Email = headerSubXmlEle.Attribute("Email").Value;
                // `DOB` goes through `Convert.ToDateTime`, so an empty or unparseable value throws
                // `FormatException`.
                _headerData.DOB = Convert.ToDateTime(headerSubXmlEle.Attribute("DOB").Value);
                _summaryData.Card = Convert.ToDecimal(headerSubXmlEle.Attribute("Card").Value);
                _summaryData.Cash = Convert.ToDecimal(headerSubXmlEle.Attribute("Cash").Value);
                _summaryData.Refund = Convert.ToDecimal(headerSubXmlEle.Attribute("Refund").Value);
            }
        }

        /// <summary>
        /// Copies header defaults from a pending document into the new voucher. It only does so
        /// when exactly one pending list is selected, so choosing two or more leaves the header
        /// untouched. Only the first child of `dataXElement` is read. Each field is set only if its
        /// attribute is present and, for ids, above zero; all others keep their current values.
        /// </summary>
        public void HeaderFillingProcessForPendings(XElement dataXElement, int selectedPendingListsCount)
        {
            if (selectedPendingListsCount == 1)
            {
                List<XElement> headerList = dataXElement.Elements().ToList();
                if (headerList != null && headerList.Count > 0)
                {
                    if (headerList[0].Attribute("LocationId") != null && Convert.ToInt64(headerList[0].Attribute("LocationId").Value) > 0)
                        _headerData.Location = lh.GetCommonMstDataByGivenList(headerList[0].Attribute("LocationId").Value, LocationList);

                    if (headerList[0].Attribute("BinId") != null && Convert.ToInt64(headerList[0].Attribute("BinId").Value) > 0)
                        _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerList[0].Attribute("BinId").Value, StorageBinList);

                    // Unlike the copy-voucher header, the exchange rate type here is resolved
                    // against `ExchangeRateTypeList`.
                    if (headerList[0].Attribute("ExchangeRateTypeId") != null && Convert.ToInt64(headerList[0].Attribute("ExchangeRateTypeId").Value) > 0)
                        _headerData.ExchangeRateType = lh.GetCommonMstDataByGivenList(headerList[0].Attribute("ExchangeRateTypeId").Value, ExchangeRateTypeList);

                    if (headerList[0].Attribute("DueDate") != null)
                        _headerData.DueDate = Convert.ToDateTime(headerList[0].Attribute("DueDate").Value);

                    if (headerList[0].Attribute("ContraAccountId") != null && Convert.ToInt64(headerList[0].Attribute("ContraAccountId").Value) > 0)
                    {
                        CommonMstData newCMD = lh.GetMasterDataFromDataBaseUsingMstId(headerList[0].Attribute("ContraAccountId").Value);
                        _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(newCMD, SalesAccountList);
                    }

                    if (headerList[0].Attribute("TaxClassId") != null && Convert.ToInt64(headerList[0].Attribute("TaxClassId").Value) > 0)
                        _headerData.TaxClass = lh.GetCommonMstDataByGivenList(headerList[0].Attribute("TaxClassId").Value, TaxClassList);

                    if (headerList[0].Attribute("PriceListId") != null && Convert.ToInt64(headerList[0].Attribute("PriceListId").Value) > 0)
                        _headerData.PriceList = lh.GetCommonMstDataByGivenList(headerList[0].Attribute("PriceListId").Value, PriceListList);

                    if (headerList[0].Attribute("VoucherTypeId") != null && Convert.ToInt64(headerList[0].Attribute("VoucherTypeId").Value) > 0)
                        _headerData.VoucherType = lh.GetCommonMstDataByGivenList(headerList[0].Attribute("VoucherTypeId").Value, VoucherTypeList);

                    if (headerList[0].Attribute("AgentId") != null && Convert.ToInt64(headerList[0].Attribute("AgentId").Value) > 0)
                        _headerData.Agent = lh.GetCommonMstDataByGivenList(headerList[0].Attribute("AgentId").Value, AgentList);

                    // `TransporterId` goes to the `Transporter` field here, not to `CashAccount`
                    // as in `HeaderFillingValuesForCopyVNo`.
                    if (headerList[0].Attribute("TransporterId") != null && Convert.ToInt64(headerList[0].Attribute("TransporterId").Value) > 0)
                        _headerData.Transporter = lh.GetCommonMstDataByGivenList(headerList[0].Attribute("TransporterId").Value, TransporterList);

                    if (headerList[0].Attribute("ExecutiveId") != null && Convert.ToInt64(headerList[0].Attribute("ExecutiveId").Value) > 0)
                        _headerData.Executive = lh.GetCommonMstDataByGivenList(headerList[0].Attribute("ExecutiveId").Value, ExecutiveList);

                    if (headerList[0].Attribute("RefBillNo") != null)
                        _headerData.RefBillNo = headerList[0].Attribute("RefBillNo").Value;

                    if (headerList[0].Attribute("RefBillDate") != null)
                        _headerData.RefBillDate = Convert.ToDateTime(headerList[0].Attribute("RefBillDate").Value);

                    if (headerList[0].Attribute("LRNo") != null)
                        _headerData.LRNo = headerList[0].Attribute("LRNo").Value;

                    if (headerList[0].Attribute("LRDate") != null)
                        _headerData.LRDate = Convert.ToDateTime(headerList[0].Attribute("LRDate").Value);

                    // `Broker`, `WayBill` and `Vehicle` are each stored twice: in their own field
                    // and mirrored into `Address1`, `Address2` and `Address3`. That way both field
                    // sets carry the values.
                    if (headerList[0].Attribute("Broker") != null)
                    {
                        _headerData.Broker = headerList[0].Attribute("Broker").Value;
                        _headerData.Address1 = _headerData.Broker;
                    }

                    // Attribute names in LINQ to XML are case-sensitive. This branch reads
                    // "WayBill", while `HeaderFillingValuesForCopyVNo` reads "Waybill".
                    if (headerList[0].Attribute("WayBill") != null)
                    {
                        _headerData.Waybill = headerList[0].Attribute("WayBill").Value; 
                        _headerData.Address2 = _headerData.Waybill;
                    }
                    if (headerList[0].Attribute("Vehicle") != null)
                    {
                        _headerData.Vehicle = headerList[0].Attribute("Vehicle").Value;
                        _headerData.Address3 = _headerData.Vehicle;
                    }
                    if (headerList[0].Attribute("Driver") != null)
                    {
                        _headerData.Driver = headerList[0].Attribute("Driver").Value;
                        // `Driver` is mirrored into the `Email` field, in the same way as the
                        // address mirroring above.
                        _headerData.Email = _headerData.Driver;
                    }
                    if (headerList[0].Attribute("Remarks") != null)
                        _headerData.Remarks = headerList[0].Attribute("Remarks").Value;
                }
            }
        }

        /// <summary>
        /// Builds body rows from pending-document lines and appends them to `_bodyDataSource`,
        /// after clearing it first when `ClearingRequired` is true. Only "ProductsData" children
        /// whose `PendingTypeId` equals `pendingType` become rows; the rest are skipped. Stock
        /// balance for each row uses the header branch, location and bin, so those must be set
        /// before this runs.
        /// </summary>
        public void BodyFillingValuesForPendingSalesOrders(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, LandevelEnums.PendingType pendingType)
        {
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            int srlNo = 0;
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                srlNo++;
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    // Lines with no `PendingTypeId` attribute are skipped along with lines of
                    // other pending types.
                    if (productsDataXEle.Attribute("PendingTypeId") != null && Convert.ToInt32(pendingType) == Convert.ToInt32(productsDataXEle.Attribute("PendingTypeId").Value))
                    {
                        AccPOSNewBodyData accSIQWBD = new AccPOSNewBodyData(this);

                        // The in-memory `ProductList` is tried first. Only on a miss is the
                        // product fetched from the database by id.
                        var productList = ProductList.Where(x => x.Id.Equals(Convert.ToInt64(productsDataXEle.Attribute("ProductId").Value))).ToList();
                        if (productList != null && productList.Count > 0)
                        {
                            accSIQWBD.Product = productList[0];
                        }
                        else
                        {
                            accSIQWBD.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                        }
                        accSIQWBD.Description = accSIQWBD.Product.Description;
                        accSIQWBD.ProductGroup = accSIQWBD.Product.Group.Name;
                        accSIQWBD.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                        accSIQWBD.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);
                        accSIQWBD.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                        // A contra account that resolves to id 0 falls back to the header's sales
                        // account.
                        if(accSIQWBD.SalesAccount.Id == 0)
                        {
                            accSIQWBD.SalesAccount = _headerData.SalesAccount;
                        }
                        accSIQWBD.PendingTypeId = Convert.ToInt32(pendingType);
                        accSIQWBD.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                        if (productsDataXEle.Attribute("PendingId") != null)
                        {
                            accSIQWBD.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                            // The same pending id is stored both as `PendingId` and as
                            // `AgainstRNo`.
                            accSIQWBD.AgainstRNo = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                        }

                        // Reference fields for the source document are only copied for sales
                        // orders.
                        if (pendingType.Equals(LandevelEnums.PendingType.SalesOrder))
                        {
                            if (productsDataXEle.Attribute("PendingVNo") != null)
                            {
                                accSIQWBD.PendingOrderVNo = productsDataXEle.Attribute("PendingVNo").Value;
                            }
                            if (productsDataXEle.Attribute("PendingVNoDate") != null)
                            {
                                accSIQWBD.PendingOrderDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                            }
                            if(productsDataXEle.Attribute("RefBillNo") != null)
                            {
                                accSIQWBD.PendingOrderRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                            }
                            if(productsDataXEle.Attribute("RefBillDate") != null)
                            {
                                accSIQWBD.PendingOrderRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                            }
                            if(productsDataXEle.Attribute("AgentId") != null)
                            {
                                // Each sales-order line with an `AgentId` overwrites the header
                                // agent, so the last such line decides it.
                                _headerData.Agent = lh.GetCommonMstData(productsDataXEle.Attribute("AgentId").Value);
                            }
                            
                        }

                        if (productsDataXEle.Attribute("PendingQty") != null)
                        {
                            // Pending quantities arrive in base units and are divided by `CF` to
                            // get line units. For example, 24 base units with `CF` 12 gives 2. A
                            // `CF` of 0 throws `DivideByZeroException` here.
                            accSIQWBD.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value) / accSIQWBD.CF;
                        }
                        if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                        {
                            accSIQWBD.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value) / accSIQWBD.CF;
                        }

                        accSIQWBD.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);

                        // With an open balance the line takes the remaining quantity. For example,
                        // a balance of 2 with `CF` 12 gives `Qty` 2 and `QtyInBase` 24. With no
                        // positive balance, `Qty` and `QtyInBase` are read from the stored
                        // attributes instead.
                        if (accSIQWBD.PendingBalanceQty > 0)
                        {
                            accSIQWBD.Qty = accSIQWBD.PendingBalanceQty;
                            accSIQWBD.QtyInBase = accSIQWBD.PendingBalanceQty * accSIQWBD.CF;
                        }
                        else
                        {
                            accSIQWBD.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                            accSIQWBD.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                        }
                        accSIQWBD.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                        accSIQWBD.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                        // For example, `Qty` 2, `MRP` 100 and `Rate` 90 give `MRPAmount` 200 and
                        // `MRPMinusRate` 10.
                        accSIQWBD.MRPAmount = accSIQWBD.Qty * accSIQWBD.MRP;
                        accSIQWBD.MRPMinusRate = accSIQWBD.MRP - accSIQWBD.Rate;
                        // `Gross` is not assigned in this method, so this difference uses whatever
                        // value the row holds at this point.
                        accSIQWBD.MRPAmountMinusGross = accSIQWBD.MRPAmount - accSIQWBD.Gross;
                        accSIQWBD.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                        accSIQWBD.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                        if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                        {
                            accSIQWBD.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
                        }
                        if (productsDataXEle.Attribute("EdCessRate") != null)
                        {
                            accSIQWBD.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                        }
                        if (productsDataXEle.Attribute("SHEdCessRate") != null)
                        {
                            accSIQWBD.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value);
                        }

                        if (productsDataXEle.Attribute("VATRate") != null)
                        {
                            accSIQWBD.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                        }
                        if (productsDataXEle.Attribute("CSTRate") != null)
                        {
                            accSIQWBD.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value);
                        }
                        accSIQWBD.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                        accSIQWBD.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                        // The line info text doubles as the row's barcode.
                        accSIQWBD.Barcode = accSIQWBD.LineInfo;
                        if (productsDataXEle.Attribute("Narration1") != null)
                            accSIQWBD.Narration1 = productsDataXEle.Attribute("Narration1").Value;
                        // Dereferences `Branch`, `Location` and `StorageBin` on `_headerData`, so
                        // the header must be filled before rows are built.
                        accSIQWBD.Balance = accSIQWBD.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, accSIQWBD.Product);
                        _bodyDataSource.Add(accSIQWBD);
                    }
                }
            }
        }
    }
}
