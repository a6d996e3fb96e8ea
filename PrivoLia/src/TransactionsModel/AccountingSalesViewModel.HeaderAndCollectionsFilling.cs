/*
 * Copies the stored attributes of a sales voucher into the view model's shared _headerData,
 * _footerData and _transId state. There are four load paths: editing or copying a voucher, seeding
 * a header from one selected pending document, restoring collection details, and a fuller header
 * load. Each method reads attributes from the child elements of the given XElement and converts
 * them with Convert. Ids are resolved into master records through lh calls, mostly paired with a
 * view-model list such as BranchList or AgentList, so those lists must be filled first. Optional
 * attributes are read only when present, so absent ones leave earlier values in place. Attributes
 * read without a null check must exist, or the read throws.
 */
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Helpers;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia.TransactionsModel
{
    public partial class AccountingSalesViewModel
    {
        /// <summary>
        /// Loads header fields for an edit or a copy from every child element of headerXEle. With
        /// editMode the element's TransId and Date are kept; otherwise _transId becomes 0 and Date
        /// becomes DateTime.Now. BranchId, LocationId, DueDate, AgentId, RefBillNo, RefBillDate,
        /// Remarks and ExchangeRate are read without a null check, as are TransId and Date in edit
        /// mode. A missing one throws NullReferenceException; every other attribute is optional.
        /// </summary>
        public void HeaderFillingValuesForCopyVNo(XElement headerXEle, bool editMode)// edit or copyVNo
        {
            // With several child elements each pass overwrites the last, but optional fields that
            // a later element lacks or holds as 0 keep the earlier value. For example, AccountId
            // 10 followed by AccountId 0 leaves Party resolved from 10.
            foreach (XElement eleOrder in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(eleOrder.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(eleOrder.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;

                }
                // Runs in both modes, so a copy still records the source TransId in CopyVNoTransId
                // while _transId stays 0.
                if (eleOrder.Attribute("TransId") != null)
                {
                    _headerData.CopyVNoTransId = Convert.ToInt64(eleOrder.Attribute("TransId").Value);
                }
                // The branch goes through two lh calls: the id lookup result is handed on with
                // BranchList, and that result becomes Branch.
                var branch = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);
                _headerData.Location = lh.GetCommonMstData(eleOrder.Attribute("LocationId").Value);
                // BinId is optional; without it StorageBin keeps its earlier value unless the
                // reserve-bin step below replaces it.
                if (eleOrder.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(eleOrder.Attribute("BinId").Value);
                }
                // The bin can be replaced by a reserve bin only when both options are on. This
                // step runs after BinId, so its result wins over the bin set just above.
                if (LoginUserOptions.ReserveStockInProformaSales && LoginUserOptions.EnableRMA)
                {
                    int menuItemId = 0;
                    // A missing or non-numeric MenuItemId leaves menuItemId at 0, because TryParse
                    // writes 0 on failure. That 0 is still passed to lh.GetFusilMenuItemData.
                    if (eleOrder.Attribute("MenuItemId") != null)
                        Int32.TryParse(eleOrder.Attribute("MenuItemId").Value, out menuItemId);
                    var landevelMenuItemData = lh.GetFusilMenuItemData(menuItemId);
                    if (landevelMenuItemData != null)
                    {
                        // Compares both the menu item and its base menu item with
                        // RateableConsumptionWithPendingSaleOrder. Items built on that base
                        // therefore also take ProjectId as the bin, looked up in StorageBinList.
                        if (landevelMenuItemData.MenuItemId == Convert.ToInt32(MenuItemId.RateableConsumptionWithPendingSaleOrder) || landevelMenuItemData.BaseMenuItemId == Convert.ToInt32(MenuItemId.RateableConsumptionWithPendingSaleOrder))
                        {
                            if (eleOrder.Attribute("ProjectId") != null)
                                _headerData.StorageBin = lh.GetCommonMstDataByGivenList(eleOrder.Attribute("ProjectId").Value, StorageBinList);// reserve bin
                        }
                    }
                }
                // && short-circuits, so the conversion runs only when the attribute exists; a
                // present but non-numeric value throws FormatException. An id of 0 or below leaves
                // Party unchanged.
                if (eleOrder.Attribute("AccountId") != null &&Convert.ToInt64( eleOrder.Attribute("AccountId").Value)>0)
                {
                    var customer = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("AccountId").Value);
                    _headerData.Party = lh.ValidateWithGivenIdAndList(customer, PartyList);
                }
                 
                // DueDate is required here. Convert.ToDateTime parses with the current culture, so
                // the stored text must be in a format that culture accepts.
                _headerData.DueDate = Convert.ToDateTime(eleOrder.Attribute("DueDate").Value);
                if (eleOrder.Attribute("ContraAccountId") != null &&Convert.ToInt64( eleOrder.Attribute("ContraAccountId").Value)>0)
                {
                    var contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, ContraAccountList);
                }
                if (eleOrder.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = eleOrder.Attribute("TransactedUser").Value;
                }
                // The id-valued fields from here on follow the same pattern. The attribute must be
                // present and parse to a positive Int64 before lh.GetCommonMstData is called;
                // otherwise the field keeps its prior value.
                if (eleOrder.Attribute("TaxClassId") != null && Convert.ToInt64(eleOrder.Attribute("TaxClassId").Value) > 0)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(eleOrder.Attribute("TaxClassId").Value);
                }
                if (eleOrder.Attribute("PriceListId") !=null && Convert.ToInt64(eleOrder.Attribute("PriceListId").Value) > 0)
                    _headerData.PriceList = lh.GetCommonMstData(eleOrder.Attribute("PriceListId").Value);
                // AgentId is required. A value of 0 or below skips the agent step altogether.
                Int64 agentId = Convert.ToInt64(eleOrder.Attribute("AgentId").Value);
                if (agentId>0)
                {
                    // If agentId is positive but not in AgentList, Agent keeps its earlier value.
                    // The list has to be loaded before this call.
                    var agent = AgentList.Where(x => x.Id.Equals(agentId)).FirstOrDefault();
                    if (agent != null)
                        _headerData.Agent = agent;
                }
                if (eleOrder.Attribute("TransporterId") != null && Convert.ToInt64(eleOrder.Attribute("TransporterId").Value) > 0)
                    _headerData.Transporter = lh.GetCommonMstData(eleOrder.Attribute("TransporterId").Value);
                if (eleOrder.Attribute("VoucherTypeId") != null && Convert.ToInt64(eleOrder.Attribute("VoucherTypeId").Value) > 0)
                    _headerData.VoucherType = lh.GetCommonMstData(eleOrder.Attribute("VoucherTypeId").Value);
                if (eleOrder.Attribute("ExecutiveId") != null && Convert.ToInt64(eleOrder.Attribute("ExecutiveId").Value) > 0)
                    _headerData.Executive = lh.GetCommonMstData(eleOrder.Attribute("ExecutiveId").Value);
                if (eleOrder.Attribute("CostCentreId") != null && Convert.ToInt64(eleOrder.Attribute("CostCentreId").Value) > 0)
                    _headerData.CostCentre = lh.GetCommonMstData(eleOrder.Attribute("CostCentreId").Value);
                if (eleOrder.Attribute("DivisionId") != null && Convert.ToInt64(eleOrder.Attribute("DivisionId").Value) > 0)
                    _headerData.Division = lh.GetCommonMstData(eleOrder.Attribute("DivisionId").Value);
                // The SHEdCessAccountId attribute fills DiscStructure; HeaderFillingValues uses
                // the same mapping.
                if (eleOrder.Attribute("SHEdCessAccountId") != null && Convert.ToInt64(eleOrder.Attribute("SHEdCessAccountId").Value) > 0)
                    _headerData.DiscStructure = lh.GetCommonMstData(eleOrder.Attribute("SHEdCessAccountId").Value);
                // RefBillNo and RefBillDate are both required; the date is parsed in the current
                // culture.
                _headerData.RefBillNo = eleOrder.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(eleOrder.Attribute("RefBillDate").Value);
                if (eleOrder.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = eleOrder.Attribute("LRNo").Value;
                }
                if (eleOrder.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(eleOrder.Attribute("LRDate").Value);
                }
                // Inclusive follows the sign of OrderVNoId: "57" gives true, "0" gives false, and
                // without the attribute Inclusive is left as it was.
                if (eleOrder.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(eleOrder.Attribute("OrderVNoId").Value) > 0)
                    {                        
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }
                if (eleOrder.Attribute("Broker") != null)
                {
                    _headerData.Broker = eleOrder.Attribute("Broker").Value;
                }
                if (eleOrder.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = eleOrder.Attribute("Waybill").Value;
                }
                if (eleOrder.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = eleOrder.Attribute("Vehicle").Value;
                }
                if (eleOrder.Attribute("Driver") != null)
                {
                    _headerData.Driver = eleOrder.Attribute("Driver").Value;
                }
                // Remarks is required and is copied as raw text, so an empty attribute sets an
                // empty string.
                _headerData.Remarks = eleOrder.Attribute("Remarks").Value;
                if (eleOrder.Attribute("PSUser") != null)
                    _headerData.PSUser = eleOrder.Attribute("PSUser").Value;
                if (eleOrder.Attribute("CurrencyId") != null && Convert.ToInt64(eleOrder.Attribute("CurrencyId").Value) > 0)
                    _headerData.Currency = lh.GetCommonMstData(eleOrder.Attribute("CurrencyId").Value);
                if (eleOrder.Attribute("ExchangeRateTypeId") != null && Convert.ToInt64(eleOrder.Attribute("ExchangeRateTypeId").Value) > 0)
                    _headerData.ExchangeRateType = lh.GetCommonMstData(eleOrder.Attribute("ExchangeRateTypeId").Value);
                // ExchangeRate is required and is parsed as a decimal in the current culture.
                // Unlike Currency above, it is set even when CurrencyId is absent.
                _headerData.ExchangeRate = Convert.ToDecimal(eleOrder.Attribute("ExchangeRate").Value);
                // MRVNoId is kept as the raw attribute string in MrVNo, with no conversion or
                // lookup.
                if (eleOrder.Attribute("MRVNoId") != null)
                {
                    _headerData.MrVNo = eleOrder.Attribute("MRVNoId").Value;
                }
            }
        }
        /// <summary>
        /// Seeds header fields from one selected pending document. It acts only when exactly one
        /// pending list was selected; with zero or several it changes nothing. Only the first child
        /// element is read, every attribute is optional, and lookups go through
        /// lh.GetCommonMstDataByGivenList with the matching view-model list. Date, Branch, Party
        /// and _transId are not touched.
        /// </summary>
        public void HeaderFillingProcessForPendings(XElement dataXElement, int selectedPendingListsCount, PendingType pendingType)
        {
            if (selectedPendingListsCount == 1)// single vnoList
            {
                // The Count check is what guards the later headerXElement[0] accesses when
                // dataXElement has no children.
                List<XElement> headerXElement = dataXElement.Elements().ToList();
                if (headerXElement != null && headerXElement.Count > 0)
                {
                    // Ids must be present and parse to a positive Int64. A present but non-numeric
                    // value throws FormatException; 0 or below leaves the field unchanged.
                    if (headerXElement[0].Attribute("LocationId") != null && Convert.ToInt64(headerXElement[0].Attribute("LocationId").Value) > 0)
                        _headerData.Location = lh.GetCommonMstDataByGivenList(headerXElement[0].Attribute("LocationId").Value, LocationList);
                   // BinId
                   if (headerXElement[0].Attribute("BinId") != null && Convert.ToInt64(headerXElement[0].Attribute("BinId").Value) > 0)
                        _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerXElement[0].Attribute("BinId").Value, StorageBinList);
                    if (headerXElement[0].Attribute("ExchangeRateTypeId") != null && Convert.ToInt64(headerXElement[0].Attribute("ExchangeRateTypeId").Value) > 0)
                        _headerData.ExchangeRateType = lh.GetCommonMstDataByGivenList(headerXElement[0].Attribute("ExchangeRateTypeId").Value, ExchangeRateTypeList);
                    // DueDate is optional here, unlike in the edit and copy loaders.
                    if (headerXElement[0].Attribute("DueDate") != null)
                        _headerData.DueDate = Convert.ToDateTime(headerXElement[0].Attribute("DueDate").Value);
                    // ContraAccount is the one field here resolved through the two-step lh lookup
                    // used by the edit loaders rather than through a list lookup.
                    if (headerXElement[0].Attribute("ContraAccountId") != null && Convert.ToInt64(headerXElement[0].Attribute("ContraAccountId").Value) > 0)
                    {
                        var contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerXElement[0].Attribute("ContraAccountId").Value);
                        _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, ContraAccountList);
                    }
                    if (headerXElement[0].Attribute("TaxClassId") != null && Convert.ToInt64(headerXElement[0].Attribute("TaxClassId").Value) > 0)
                        _headerData.TaxClass = lh.GetCommonMstDataByGivenList(headerXElement[0].Attribute("TaxClassId").Value, TaxClassList);
                    if (headerXElement[0].Attribute("PriceListId") != null && Convert.ToInt64(headerXElement[0].Attribute("PriceListId").Value) > 0)
                        _headerData.PriceList = lh.GetCommonMstDataByGivenList(headerXElement[0].Attribute("PriceListId").Value, PriceListList);
                    if (headerXElement[0].Attribute("VoucherTypeId") != null && Convert.ToInt64(headerXElement[0].Attribute("VoucherTypeId").Value) > 0)
                        _headerData.VoucherType = lh.GetCommonMstDataByGivenList(headerXElement[0].Attribute("VoucherTypeId").Value, VoucherTypeList);
                    // Agent is resolved through lh with AgentList on this path, while
                    // HeaderFillingValuesForCopyVNo searches AgentList itself.
                    if (headerXElement[0].Attribute("AgentId") != null && Convert.ToInt64(headerXElement[0].Attribute("AgentId").Value) > 0)
                        _headerData.Agent = lh.GetCommonMstDataByGivenList(headerXElement[0].Attribute("AgentId").Value, AgentList);
                    if (headerXElement[0].Attribute("TransporterId") != null && Convert.ToInt64(headerXElement[0].Attribute("TransporterId").Value) > 0)
                        _headerData.Transporter = lh.GetCommonMstDataByGivenList(headerXElement[0].Attribute("TransporterId").Value, TransporterList);
                    if (headerXElement[0].Attribute("ExecutiveId") != null && Convert.ToInt64(headerXElement[0].Attribute("ExecutiveId").Value) > 0)
                        _headerData.Executive = lh.GetCommonMstDataByGivenList(headerXElement[0].Attribute("ExecutiveId").Value, ExecutiveList);

                    // The text and date fields below overwrite only when their attribute exists.
                    // Dates are parsed in the current culture.
                    if (headerXElement[0].Attribute("RefBillNo") != null)
                        _headerData.RefBillNo = headerXElement[0].Attribute("RefBillNo").Value;
                    if (headerXElement[0].Attribute("RefBillDate") != null)
                        _headerData.RefBillDate = Convert.ToDateTime(headerXElement[0].Attribute("RefBillDate").Value);
                    if (headerXElement[0].Attribute("LRNo") != null)
                        _headerData.LRNo = headerXElement[0].Attribute("LRNo").Value;
                    if (headerXElement[0].Attribute("LRDate") != null)
                        _headerData.LRDate = Convert.ToDateTime(headerXElement[0].Attribute("LRDate").Value);
                    if (headerXElement[0].Attribute("Broker") != null)
                        _headerData.Broker = headerXElement[0].Attribute("Broker").Value;
                    // Attribute names are case-sensitive, so this reads WayBill while the other
                    // loaders read Waybill. A document carrying only one spelling fills Waybill on
                    // just one of these paths.
                    if (headerXElement[0].Attribute("WayBill") != null)
                        _headerData.Waybill = headerXElement[0].Attribute("WayBill").Value;
                    if (headerXElement[0].Attribute("Vehicle") != null)
                        _headerData.Vehicle = headerXElement[0].Attribute("Vehicle").Value;
                    if (headerXElement[0].Attribute("Driver") != null)
                        _headerData.Driver = headerXElement[0].Attribute("Driver").Value;
                    if (headerXElement[0].Attribute("Remarks") != null)
                        _headerData.Remarks = headerXElement[0].Attribute("Remarks").Value;
                    // When BEDAccountId and ReserveBinId are both positive, the ReserveBinId bin
                    // replaces the one set from BinId above, because this step runs later.
                    // Otherwise the BinId bin stays.
                    if (headerXElement[0].Attribute("BEDAccountId") != null && Convert.ToInt64(headerXElement[0].Attribute("BEDAccountId").Value) > 0)
                    {
                        if (headerXElement[0].Attribute("ReserveBinId") != null && Convert.ToInt64(headerXElement[0].Attribute("ReserveBinId").Value) > 0)
                            _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerXElement[0].Attribute("ReserveBinId").Value, StorageBinList);
                    }
                }
            }
            // currency id not there as header field
        }
        /// <summary>
        /// Restores collection details: customer name, mobile number, loyalty account and redeemed
        /// value. In edit mode only _transId is set, so Date keeps whatever an earlier loader
        /// stored; in copy mode _transId is reset to 0 and Date is set to now. All later attributes
        /// are optional, and over several child elements the last present value wins.
        /// </summary>
        public void CollectionsFillingValuesForCopyVNo(XElement headerXEle, bool editMode)// edit or copyVNo
        {
            foreach (XElement eleOrder in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(eleOrder.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;

                }
                // Customer and MobileNo are copied as plain text with no lookup.
                if (eleOrder.Attribute("Customer") != null)
                {
                    _headerData.Customer = eleOrder.Attribute("Customer").Value;
                }
                if (eleOrder.Attribute("MobileNo") != null)
                {
                    _headerData.MobileNo = eleOrder.Attribute("MobileNo").Value;
                }
                // LoyalityAccId has no positive-id check, so a value of 0 still goes through the
                // lh lookup and replaces LoyalityAccount.
                if (eleOrder.Attribute("LoyalityAccId") != null)
                {
                    _headerData.LoyalityAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("LoyalityAccId").Value), LoyalityAccountList);
                }
                if (eleOrder.Attribute("RedimValue") != null)
                {
                    // RedimValue goes into _footerData, not the header. A non-numeric value throws
                    // FormatException.
                    _footerData.RedimValue = Convert.ToDecimal(eleOrder.Attribute("RedimValue").Value);
                }
            }
        }
        /// <summary>
        /// Full header load for an edit or a copy, with the same edit/new handling of _transId and
        /// Date as HeaderFillingValuesForCopyVNo. Besides the attributes that method requires,
        /// AccountId, PriceListId, TransporterId, VoucherTypeId, ExecutiveId, CurrencyId and
        /// ExchangeRateTypeId must also exist. Most ids go through
        /// lh.GetMasterDataFromDataBaseUsingMstId, and the result is handed with the matching list
        /// to lh.ValidateWithGivenIdAndList. Several attributes fill fields with different names,
        /// and CopyVNoTransId comes from AreaId rather than TransId.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)// edit or copyVNo
        {
            foreach (XElement eleOrder in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(eleOrder.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(eleOrder.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;

                }
                var branch = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);
                _headerData.Location = lh.GetCommonMstData(eleOrder.Attribute("LocationId").Value);
                // Party is loaded without a positive-id check, unlike in the copy loader, so an
                // AccountId of 0 is still passed to the lh lookup.
                var customer = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(customer, PartyList);
                _headerData.DueDate = Convert.ToDateTime(eleOrder.Attribute("DueDate").Value);
                if (eleOrder.Attribute("ContraAccountId") != null && Convert.ToInt64(eleOrder.Attribute("ContraAccountId").Value) > 0)
                {
                    var contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, ContraAccountList);
                }
                // ProjectId fills CashBillAccount from CashBillAccountsList here, whereas
                // HeaderFillingValuesForCopyVNo may use it as a reserve bin.
                if (eleOrder.Attribute("ProjectId") != null)
                {
                    var customerBank = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("ProjectId").Value);
                    _headerData.CashBillAccount = lh.ValidateWithGivenIdAndList(customerBank, CashBillAccountsList);
                }
                 
                // RouteId is stored as the integer IsCashBill; non-numeric text throws
                // FormatException.
                if (eleOrder.Attribute("RouteId") != null)
                {
                    _headerData.IsCashBill =Convert.ToInt32(eleOrder.Attribute("RouteId").Value);
                }
                if (eleOrder.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = eleOrder.Attribute("TransactedUser").Value;
                }
                if (eleOrder.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(eleOrder.Attribute("BinId").Value);
                    // EditBinId takes the Id of the bin just loaded, so it is read only after
                    // StorageBin is set. Without BinId both fields keep their earlier values.
                    _headerData.EditBinId= _headerData.StorageBin.Id;
                }
                if (eleOrder.Attribute("AreaId") != null)
                {
                    // AreaId, not TransId, supplies CopyVNoTransId on this path.
                    _headerData.CopyVNoTransId= Convert.ToInt64(eleOrder.Attribute("AreaId").Value);
                }
                // TaxClassId is optional but has no positive-id check, so any present value, 0
                // included, goes through the lh lookup.
                if (eleOrder.Attribute("TaxClassId") !=null)
                {
                    var taxClass = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("TaxClassId").Value);
                    _headerData.TaxClass = lh.ValidateWithGivenIdAndList(taxClass, TaxClassList);
                }
                var priceList = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("PriceListId").Value);
                _headerData.PriceList = lh.ValidateWithGivenIdAndList(priceList, PriceListList);
                Int64 agentId = Convert.ToInt64(eleOrder.Attribute("AgentId").Value);
                if (agentId>0)
                {
                    // Agent goes through the Int64 overload of lh.GetCommonMstDataByGivenList with
                    // AgentList. An id of 0 or below keeps the earlier agent.
                    _headerData.Agent = lh.GetCommonMstDataByGivenList(agentId, AgentList);
                }
                // TransporterId, VoucherTypeId and ExecutiveId are required here, while the copy
                // loader treats them as optional.
                var transporter = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("TransporterId").Value);
                _headerData.Transporter = lh.ValidateWithGivenIdAndList(transporter, TransporterList);
                var voucherType = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("VoucherTypeId").Value);
                _headerData.VoucherType = lh.ValidateWithGivenIdAndList(voucherType, VoucherTypeList);
                var executive= lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("ExecutiveId").Value);
                _headerData.Executive = lh.ValidateWithGivenIdAndList(executive, ExecutiveList);
                
                if (eleOrder.Attribute("CostCentreId") !=null)
                {
                    var costcentre = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("CostCentreId").Value);
                    _headerData.CostCentre = lh.ValidateWithGivenIdAndList(costcentre, CostCentresList);
                }
                
                if (eleOrder.Attribute("DivisionId") !=null)
                {
                    var division = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("DivisionId").Value);
                    _headerData.Division = lh.ValidateWithGivenIdAndList(division, DivisionList);
                }
                
                // EdCessAccountId fills TCSAccount from TCSAccList; SHEdCessAccountId below fills
                // DiscStructure.
                if (eleOrder.Attribute("EdCessAccountId") !=null)
                {
                    var tcsAcc = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("EdCessAccountId").Value);
                    _headerData.TCSAccount = lh.ValidateWithGivenIdAndList(tcsAcc, TCSAccList);
                }
                if (eleOrder.Attribute("SHEdCessAccountId") !=null)
                {
                    var discSTruct = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("SHEdCessAccountId").Value);
                    _headerData.DiscStructure = lh.ValidateWithGivenIdAndList(discSTruct, DiscStructureList);
                }
                _headerData.RefBillNo = eleOrder.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(eleOrder.Attribute("RefBillDate").Value);
                // BRSClearDate is optional and fills DeliveryDate.
                if (eleOrder.Attribute("BRSClearDate") != null)
                {
                    _headerData.DeliveryDate = Convert.ToDateTime(eleOrder.Attribute("BRSClearDate").Value);
                }
                if (eleOrder.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = eleOrder.Attribute("LRNo").Value;
                }
                if (eleOrder.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(eleOrder.Attribute("LRDate").Value);
                }
                if (eleOrder.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(eleOrder.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }
                if (eleOrder.Attribute("Broker") != null)
                {
                    _headerData.Broker = eleOrder.Attribute("Broker").Value;
                }
                if (eleOrder.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = eleOrder.Attribute("Waybill").Value;
                }
                if (eleOrder.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = eleOrder.Attribute("Vehicle").Value;
                }
                if (eleOrder.Attribute("Driver") != null)
                {
                    _headerData.Driver = eleOrder.Attribute("Driver").Value;
                }
                _headerData.Remarks = eleOrder.Attribute("Remarks").Value;
                if (eleOrder.Attribute("PSUser") != null)
                    _headerData.PSUser = eleOrder.Attribute("PSUser").Value;
                // CurrencyId and ExchangeRateTypeId are required on this path, while the copy
                // loader reads them only when present and positive.
                var currency = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("CurrencyId").Value);
                _headerData.Currency = lh.ValidateWithGivenIdAndList(currency, CurrencyList);
                var ERType = lh.GetMasterDataFromDataBaseUsingMstId(eleOrder.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRateType = lh.ValidateWithGivenIdAndList(ERType, ExchangeRateTypeList);
                _headerData.ExchangeRate = Convert.ToDecimal(eleOrder.Attribute("ExchangeRate").Value);
                if (eleOrder.Attribute("MRVNoId") != null)
                {
                    _headerData.MrVNo = eleOrder.Attribute("MRVNoId").Value;
                }
                // WarehouseId is optional and stored as the integer COTQ.
                if (eleOrder.Attribute("WarehouseId") != null)
                    _headerData.COTQ = Convert.ToInt32(eleOrder.Attribute("WarehouseId").Value);
                // Both calls receive the same element after the header fields above are set, and
                // run once per child element.
                FillESDResponseData(eleOrder);
                FillEInvResponseData(eleOrder);
                // TryParse acts as a guard. "2" sets ApplyTotalBillDisc in _footerData to 2, while
                // "" or "2.5" fails and leaves it unchanged, so the following Convert.ToInt32
                // never sees text TryParse rejected.
                if (eleOrder.Attribute("BeatId") != null)
                {
                    int ApplyTotalBillDisc = 0;
                    if (Int32.TryParse(eleOrder.Attribute("BeatId").Value, out ApplyTotalBillDisc))
                        _footerData.ApplyTotalBillDisc = Convert.ToInt32(eleOrder.Attribute("BeatId").Value);
                }
                // Same guard for NonInventory: only a value that parses as Int32 overwrites it.
                if (eleOrder.Attribute("ProfitCentreId") != null)
                {
                    int NonInventory = 0;
                    if (Int32.TryParse(eleOrder.Attribute("ProfitCentreId").Value, out NonInventory))
                        _headerData.NonInventory = Convert.ToInt32(eleOrder.Attribute("ProfitCentreId").Value);
                }
            }
        }
    }
}
