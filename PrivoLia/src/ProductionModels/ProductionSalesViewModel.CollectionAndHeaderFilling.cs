/*
 * Converts a production-sales voucher between its in-memory state and XElement trees. Two builders
 * go toward XML: a Collection block with one CollectionData row, and a Differment block with one
 * row per body line except the last. The reverse path starts at
 * FillValuesOfTheTransactionForTheEditedVoucherNo. It walks a loaded voucher tree and hands each
 * named section to its filler, recomputing the matching summary after the product, charge, account
 * and bill-adjustment sections. The fillers write into shared state (_transId, _headerData and the
 * body data), and the Differment builder later reads _headerData and _bodyDataSource back from
 * that state.
 */
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionSalesViewModel
    {
        #region ProductionSales XELe Structuring

        /// <summary>
        /// Builds a Collection element holding exactly one CollectionData child. Of all its
        /// attributes, only MenuItemId, TransId and DOB carry live values. DOB takes the row's
        /// RemovelTime, so data must not be null.
        /// </summary>
        public XElement GetCollectionDataXElementForImport(ProductionSalesBodyData data)
        {
            XElement collectionXele = new XElement("Collection");

            // Every account id, amount and text attribute is written as a fixed zero or empty
            // string. Amounts use decimal 0.0M, while the account ids and CouponsAmount use int 0,
            // so their serialized text differs ("0.0" versus "0").
            XElement collectionDataXele = new XElement("CollectionData",
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("CashAccountId", 0),
                                                            new XAttribute("CardAccountId", 0),
                                                            new XAttribute("VATAccountId", 0),
                                                            new XAttribute("RoundoffAccountId", 0),
                                                            new XAttribute("Cash", 0.0M),
                                                            new XAttribute("Card", 0.0M),
                                                            new XAttribute("Roundoff", 0.0M),                                                            
                                                            new XAttribute("AfterRoundoff", 0.0M),
                                                            new XAttribute("BillDiscount", 0.0M),
                                                            new XAttribute("BillValue", 0.0M),
                                                            new XAttribute("Refund", 0.0M),
                                                            new XAttribute("BillNo", string.Empty),
                                                            new XAttribute("InstrumentNo", string.Empty),
                                                            new XAttribute("InstrumentDetails", string.Empty),                                                            
                                                            new XAttribute("Customer", string.Empty),
                                                            new XAttribute("MobileNo", string.Empty),
                                                            new XAttribute("Email", string.Empty),
                                                            new XAttribute("DOB", data.RemovelTime),
                                                            new XAttribute("CreditVoucherAmount", 0.0M),
                                                            new XAttribute("ExchangeAmount", 0.0M),
                                                            new XAttribute("RedimValue", 0.0M),
                                                            new XAttribute("LoyalityAccId", 0),
                                                            new XAttribute("CouponAccId", 0),
                                                            new XAttribute("CouponsAmount",0));

            // The wrapper element is what callers receive, so the single data row always sits one
            // level down, under Collection.
            collectionXele.Add(collectionDataXele);

            return collectionXele;
        }

        /// <summary>
        /// Emits one DiffermentData row per body line, reading the current _bodyDataSource and
        /// _headerData. _headerData.DiffermentAccount must be set before the call, because its Id
        /// is dereferenced for every row written.
        /// </summary>
        public XElement GetDiffermentAccountDataXElement()
        {
            XElement diffXele = new XElement("Differment");

            // Counts the rows already written. It is incremented before the row is built, so the
            // Age attribute is a 1-based sequence number.
            int i = 0;
            foreach (ProductionSalesBodyData bodyXele in _bodyDataSource)
            {
                // The last body row is always skipped. For example, with Count 3 the loop writes
                // rows with Age 1 and 2 and passes over the third. With Count 0 or 1, the
                // Differment element comes back with no children.
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;

                    // Each row combines per-line values (the product id as MemberId and
                    // DifferAmount as TotalAmount) with header-wide values (the deferment account
                    // id and the header date string). FinanceDueDate comes from the session
                    // default date. Interest fields are fixed at zero.
                    XElement _diffeele = new XElement("DiffermentData", new XAttribute("MenuItemId", _menuItemId),
                                                                  new XAttribute("TransId", _transId),
                                                                  new XAttribute("AgreementNo", 0),
                                                                  new XAttribute("MemberId", bodyXele.Product.Id),
                                                                  new XAttribute("Age", i),
                                                                  new XAttribute("Father", string.Empty),
                                                                  new XAttribute("BusinessType", string.Empty),
                                                                  new XAttribute("TotalAmount", bodyXele.DifferAmount),
                                                                  new XAttribute("InterestRate", 0.0M),
                                                                  new XAttribute("Interest", 0.0M),
                                                                  new XAttribute("FinanceAccountId", _headerData.DiffermentAccount.Id),
                                                                  new XAttribute("FinanceDate", (_headerData.DateAsString)),
                                                                  new XAttribute("TotalInterest", 0.0M),
                                                                  new XAttribute("FinanceDueDate", LoginUserSession._defaultDate));

                    diffXele.Add(_diffeele);
                }
            }

            return diffXele;
        }

        /// <summary>
        /// Public entry point for loading a saved voucher. It passes all three arguments straight
        /// to FillingValuesForServer with no extra work.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        #region To Fill Values For Server Data

        /// <summary>
        /// Expects a root whose children are vouchers, each containing named section elements.
        /// Sections are handled in the order they appear in the XML, and a section name that
        /// matches none of the checks is silently ignored.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement voucher in editedDataXEle.Elements())
            {
                foreach (XElement dataXele in voucher.Elements())
                {
                    // XName.ToString includes the namespace in braces, so these comparisons match
                    // only exact, case-sensitive, unqualified element names.
                    if (dataXele.Name.ToString() == "Header")
                    {
                        // When requiredClear is false, the header section is skipped entirely. The
                        // existing _transId, date and header selections then stay as they were,
                        // while the other sections are still loaded.
                        if (requiredClear == true)
                        {
                            HeaderFillingValues(dataXele, editMode);
                        }
                    }
                    else if (dataXele.Name.ToString() == "Products")
                    {
                        BodyFillingValues(dataXele, requiredClear, PendingType.None);
                        // Footer totals are recomputed only after the product rows are loaded, so
                        // they reflect the newly filled body.
                        UpdateFooterData();
                    }
                    else if (dataXele.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(dataXele);
                        // Each section filler is followed by its own summary refresh. This keeps
                        // the displayed totals in step with the rows just read.
                        UpdateChargedDeductionsSummary();
                    }
                    else if (dataXele.Name.ToString() == "Summary")
                    {
                        SummaryFillingValues(dataXele);
                    }
                    else if (dataXele.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(dataXele);
                        UpdatePaymentsSummary();
                    }
                    else if (dataXele.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(dataXele);
                        UpdateBillsAdjustmentsSummary();
                    }
                    // This is a separate if rather than part of the else-if chain. The names are
                    // mutually exclusive, so it behaves the same: a Collection element is routed
                    // here and nowhere else.
                    if (dataXele.Name.ToString() == "Collection")
                    {
                        CollectionDataFillingValues(dataXele);
                    }
                }
            }
        }

        /// <summary>
        /// Copies each child row of the Header element into _headerData. If several rows exist,
        /// each one overwrites the previous, so the last row wins. Attributes read without a null
        /// check must be present, or reading .Value throws a NullReferenceException. The ones
        /// guarded by a null check are optional and, when absent, leave the existing value in
        /// place.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerData in headerXEle.Elements())
            {
                // Only in edit mode are the stored TransId and Date kept. Otherwise _transId is
                // reset to 0 and the date set to now, so saving the loaded data produces a new
                // transaction rather than updating the old one.
                if (editMode == true)
                {
                    _transId = Convert.ToInt64(headerData.Attribute("TransId").Value);
                    // Convert.ToDateTime parses with the current culture, so the stored date text
                    // must be in a format that culture accepts.
                    _headerData.Date = Convert.ToDateTime(headerData.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // The branch, party and contra account are each fetched by id and then passed
                // together with their selection list to lh. The value lh returns is what gets
                // assigned.
                CommonMstData branchIdFromDb = lh.GetMasterDataFromDataBaseUsingMstId(
                    headerData.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branchIdFromDb, BranchList);

                _headerData.Location = lh.GetCommonMstData(
                    headerData.Attribute("LocationId").Value);

                CommonMstData partyIdFromDb = lh.GetMasterDataFromDataBaseUsingMstId(
                    headerData.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(partyIdFromDb, PartyList);

                _headerData.DueDate = Convert.ToDateTime(headerData.Attribute("DueDate").Value);

                CommonMstData contraIdFromDb = lh.GetMasterDataFromDataBaseUsingMstId(
                                    headerData.Attribute("ContraAccountId").Value);
                _headerData.ContraAccount =
                    lh.ValidateWithGivenIdAndList(contraIdFromDb, ContraAccountList);
                
                if (headerData.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(
                    headerData.Attribute("BinId").Value);    
                }

                // ServiceTaxAccountId is read twice: here it sets ToStorageBin, and further down
                // it also sets STAccount.
                if (headerData.Attribute("ServiceTaxAccountId") != null)
                {
                    _headerData.ToStorageBin = lh.GetCommonMstData(
                    headerData.Attribute("ServiceTaxAccountId").Value);    
                }

                // The AreaId attribute means different things depending on _menuItemId. For
                // SalesGST it becomes the AgainstInvNo flag; for Currency it selects an OrderType.
                // The flag goes through an int first, so "0" gives false and "1" or "2" gives
                // true, while non-numeric text such as "true" throws a FormatException.
                if (headerData.Attribute("AreaId") != null && _menuItemId == Convert.ToInt32(MenuItemId.SalesGST))
                { 
                    _headerData.AgainstInvNo = Convert.ToBoolean(
                                                            Convert.ToInt32(headerData.Attribute("AreaId").Value));
                }
                // CostCentreId and ProjectId are read only for SalesOrder. Each is converted from
                // an integer string to a bool in the same nonzero-is-true way.
                if (headerData.Attribute("CostCentreId") != null && _menuItemId == Convert.ToInt32(MenuItemId.SalesOrder))
                {
                    _headerData.CI = Convert.ToBoolean(
                                                        Convert.ToInt32(headerData.Attribute("CostCentreId").Value));
                }
                if (headerData.Attribute("ProjectId") != null && _menuItemId == Convert.ToInt32(MenuItemId.SalesOrder))
                {
                    _headerData.CA = Convert.ToBoolean(
                                                        Convert.ToInt32(headerData.Attribute("ProjectId").Value));
                }
                if (headerData.Attribute("AreaId") != null && _menuItemId == Convert.ToInt32(MenuItemId.Currency))
                {
                    // OrderType changes only when the list is loaded, the id is positive and a
                    // match exists. Any other case leaves the previous OrderType in place, and the
                    // first match wins.
                    if (OrderTypeList != null)
                    {
                        long orderTypeId = Convert.ToInt64(headerData.Attribute("AreaId").Value);
                        if (orderTypeId > 0)
                        {
                            List<CommonMstData> orderType = OrderTypeList.Where(x => x.Id.Equals(orderTypeId)).ToList();
                            if (orderType != null && orderType.Count > 0)
                            {
                                _headerData.OrderType = orderType[0];
                            }
                        }
                    }
                }

                // BeatId selects TransType with the same rules as OrderType, but for every menu
                // item rather than one.
                if (headerData.Attribute("BeatId") != null)
                {
                    if (TransTypeList != null)
                    {
                        long transTypeId = Convert.ToInt64(headerData.Attribute("BeatId").Value);
                        if (transTypeId > 0)
                        {
                            List<CommonMstData> transType = TransTypeList.Where(x => x.Id.Equals(transTypeId)).ToList();
                            if (transType != null && transType.Count > 0)
                            {
                                _headerData.TransType = transType[0];
                            }
                        }
                    }
                }

                // BEDAccountId fills DiffermentAccount, resolved against PartyList rather than a
                // list of its own. GetDiffermentAccountDataXElement later reads this account's Id.
                if (headerData.Attribute("BEDAccountId") != null)
                {
                    CommonMstData _differmentAccount = lh.GetMasterDataFromDataBaseUsingMstId(
                                                headerData.Attribute("BEDAccountId").Value);
                    _headerData.DiffermentAccount = lh.ValidateWithGivenIdAndList(_differmentAccount, PartyList);
                }

                if (headerData.Attribute("ServiceTaxAccountId") != null)
                {
                    _headerData.STAccount = lh.GetMasterDataFromDataBaseUsingMstId(
                                                    headerData.Attribute("ServiceTaxAccountId").Value);
                }
                if (headerData.Attribute("VATAccountId") != null)
                {
                    _headerData.VATAccount =
                        lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("VATAccountId").Value);
                }
                if (headerData.Attribute("CSTAccountId") != null)
                {
                    _headerData.CSTAccount =
                        lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("CSTAccountId").Value);
                }
                if (headerData.Attribute("RoundoffAccountId") != null)
                {
                    _headerData.RoundoffAccount =
                        lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("RoundoffAccountId").Value);
                }

                // Tax class and tax type are optional. When absent, they keep whatever value they
                // already held.
                if (headerData.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass =
                        lh.GetCommonMstData(headerData.Attribute("TaxClassId").Value);
                }
                if (headerData.Attribute("TaxTypeId") != null)
                {
                    _headerData.TaxType =
                        lh.GetCommonMstData(headerData.Attribute("TaxTypeId").Value);
                }

                // PriceListId, AgentId, TransporterId, VoucherTypeId and ExecutiveId are all
                // required attributes.
                _headerData.PriceList = lh.GetCommonMstData(
                   headerData.Attribute("PriceListId").Value);

                // Convert.ToInt64 throws on empty or non-numeric text, so AgentId must be a number
                // even when no agent is chosen. "0" is the value that skips the lookup.
                long agentId = Convert.ToInt64(headerData.Attribute("AgentId").Value);

                // The agent is taken as the first list match; a positive id missing from AgentList
                // leaves Agent unchanged.
                if (agentId > 0)
                {
                    var agent = AgentList.Where(x => x.Id.Equals(agentId)).FirstOrDefault();
                    if (agent != null)
                        _headerData.Agent = agent;
                }

                _headerData.Transporter = lh.GetCommonMstData(
                   headerData.Attribute("TransporterId").Value);

                _headerData.VoucherType = lh.GetCommonMstData(
                   headerData.Attribute("VoucherTypeId").Value);

                _headerData.Executive = lh.GetCommonMstData(
                   headerData.Attribute("ExecutiveId").Value);                

                // RefBillNo is copied as raw text. RefBillDate must parse as a date.
                _headerData.RefBillNo = headerData.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerData.Attribute("RefBillDate").Value);
                if (headerData.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = headerData.Attribute("LRNo").Value;
                }
                if (headerData.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(headerData.Attribute("LRDate").Value);
                }
                // Only the sign of OrderVNoId is kept. For example, "15" sets Inclusive true and
                // "0" or "-1" sets it false; the id itself is not stored.
                if (headerData.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(headerData.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }
                if (headerData.Attribute("Broker") != null)
                {
                    _headerData.Broker = headerData.Attribute("Broker").Value;
                }
                if (headerData.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = headerData.Attribute("Waybill").Value;
                }
                if (headerData.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = headerData.Attribute("Vehicle").Value;
                }
                if (headerData.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerData.Attribute("Driver").Value;
                }

                // Remarks, CurrencyId, ExchangeRateTypeId and ExchangeRate are required.
                // ExchangeRate is parsed with Convert.ToDecimal under the current culture, so its
                // decimal separator must match that culture.
                _headerData.Remarks = headerData.Attribute("Remarks").Value;
                _headerData.Currency = lh.GetCommonMstData(
                   headerData.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(
                   headerData.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(headerData.Attribute("ExchangeRate").Value);

                // MRVNoId feeds two fields: the text goes to MrVNo and its integer value to
                // ManualTaxes. Non-integer text would throw at the second conversion, after MrVNo
                // has already been set.
                if (headerData.Attribute("MRVNoId") != null)
                {
                    _headerData.MrVNo = headerData.Attribute("MRVNoId").Value;
                    _headerData.ManualTaxes = Convert.ToInt32(headerData.Attribute("MRVNoId").Value);
                }
                // As with OrderVNoId, only whether ProfitCentreId is positive survives, as the
                // FCForm flag.
                if (headerData.Attribute("ProfitCentreId") != null)
                {
                    if (Convert.ToInt64(headerData.Attribute("ProfitCentreId").Value) > 0)
                    {
                        _headerData.FCForm = true;
                    }
                    else
                    {
                        _headerData.FCForm = false;
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
