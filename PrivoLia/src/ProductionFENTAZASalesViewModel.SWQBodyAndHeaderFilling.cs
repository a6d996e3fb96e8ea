/*
 * Loads a saved or copied sales document from XML into the view model's header, grid rows and
 * attachment paths. HeaderFillingValues copies each header element's attributes into _headerData.
 * BodyFillingValuesSIOnSWQNew11111 groups product elements by their BeatId attribute into one grid
 * row each, and each row holds one size-wise quantity entry per element. Master records are
 * resolved through the shared helper lh and the view model's lists. When a row's contra account
 * comes back with Id 0, the row takes _headerData.ContraAccount, so the header should be filled
 * before the body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using System.Xml.Linq;
using System.Net.NetworkInformation;
using TalleTor.DataModel;
using PrivoLia.TransactionsModel;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;
using System.IO;
namespace PrivoLia
{
    public partial class ProductionFENTAZASalesViewModel
    {
        /// <summary>
        /// Rebuilds _bodyDataSource from productsXEle and always ends by appending a row through
        /// AddNewRowToTheDataGridWithHeaderMstValues, even when no element has a BeatId.
        /// </summary>
        public void BodyFillingValuesSIOnSWQNew11111(XElement productsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Without clearing, only the last row is dropped before the new rows are appended,
                // and a fresh trailing row is added again at the end. This needs at least one row,
                // because on an empty list RemoveAt(-1) throws ArgumentOutOfRangeException.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            // Elements without a BeatId are ignored entirely. Distinct keeps first-seen order, so
            // elements with BeatId 5, 5, 7 give [5, 7] and produce two grid rows in that order.
            List<string> beatIdsList = productsXEle.Elements().Where(x => x.Attribute("BeatId") != null).Select(x => x.Attribute("BeatId").Value).Distinct().ToList();
            if (beatIdsList != null && beatIdsList.Count > 0)
            {
                foreach (var item in beatIdsList)
                {
                    // bodyList is never empty here, because each id came from at least one
                    // element. Row-level values below are read from bodyList[0], while the totals
                    // are summed over the whole group.
                    List<XElement> bodyList = productsXEle.Elements().Where(x => x.Attribute("BeatId") != null && x.Attribute("BeatId").Value.Equals(item)).ToList();
                    if (bodyList != null && bodyList.Count > 0)
                    {
                        // fill the common body values
                        ProductionFENTAZASalesBodyData bodyData = new ProductionFENTAZASalesBodyData(this);

                        MasterPropertiesHelper mph = new MasterPropertiesHelper();
                        // The product attributes are looked up from the first element's ProductId.
                        // If attData is null, Brand keeps whatever the new bodyData started with.
                        ItemAttributesData attData = mph.GetMstAttributesDataByGivenId(Convert.ToInt64(bodyList[0].Attribute("ProductId").Value));
                        if(attData != null)
                        {
                            // The BrandList instance with the matching Id is preferred, so the row
                            // holds the same object as the list. If no match exists, the brand
                            // object from the attribute data is used.
                            List<CommonMstData> brandList = BrandList.Where(x => x.Id.Equals(attData.Brand.Id)).ToList();
                            if(brandList!=null && brandList.Count > 0)
                            {
                                bodyData.Brand = brandList[0];
                            }
                            else
                            {
                                bodyData.Brand = attData.Brand;
                            }
                        }

                        // The same preference applies to Product: use the ProductList entry with
                        // this Id if there is one, otherwise fetch the record from the database
                        // through lh.
                        List<CommonMstData> prodList = ProductList.Where(x => x.Id.Equals(Convert.ToInt64(bodyList[0].Attribute("ProductId").Value))).ToList();
                        if (prodList != null && prodList.Count > 0)
                        {
                            bodyData.Product = prodList[0];
                        }
                        else
                        {
                            bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(bodyList[0].Attribute("ProductId").Value);
                        }

                        // Description and group name are taken from the resolved product, so
                        // Product and its Group must be non-null here.
                        bodyData.Description = bodyData.Product.Description;
                        bodyData.ProductGroup = bodyData.Product.Group.Name;
                        bodyData.Unit =  lh.GetCommonMstData(bodyList[0].Attribute("UnitId").Value);
                        bodyData.Color = lh.GetCommonMstData(bodyList[0].Attribute("ColorId").Value);
                        bodyData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(bodyList[0].Attribute("ContraAccountId").Value);
                        // A contra account Id of 0 from the lookup means the element named no
                        // usable account, so the row inherits the header's contra account. That is
                        // why HeaderFillingValues needs to run first.
                        if(bodyData.ContraAccount.Id == 0)
                        {
                            bodyData.ContraAccount = _headerData.ContraAccount;
                        }
                        // CF is later multiplied by the total quantity to give QtyInBase. A
                        // missing CF attribute throws, because .Value is read without a null
                        // check.
                        bodyData.CF = Convert.ToDecimal(bodyList[0].Attribute("CF").Value);
                        // AreaId is stored as a long into IsPacksWiseOrder, and ProjectId into
                        // SalesOrderTransId; each is set only when its attribute is present.
                        if (bodyList[0].Attribute("AreaId") != null)
                            bodyData.IsPacksWiseOrder = Convert.ToInt64(bodyList[0].Attribute("AreaId").Value);
                        if (bodyList[0].Attribute("ProjectId") != null)
                            bodyData.SalesOrderTransId = Convert.ToInt64(bodyList[0].Attribute("ProjectId").Value);
                        if (bodyList[0].Attribute("SOVNo") != null)
                        {
                            bodyData.PendingOrderVNo = bodyList[0].Attribute("SOVNo").Value;
                        }
                        if (bodyList[0].Attribute("PendingVNoDate") != null)
                        {
                            bodyData.PendingOrderDate = bodyList[0].Attribute("PendingVNoDate").Value;
                        }
                        if (bodyList[0].Attribute("RefBillNo") != null)
                        {
                            bodyData.PendingOrderRefBillNo = bodyList[0].Attribute("RefBillNo").Value;
                        }
                        if (bodyList[0].Attribute("RefBillDate") != null)
                        {
                            bodyData.PendingOrderRefBillDate = bodyList[0].Attribute("RefBillDate").Value;
                        }
                        if (bodyList[0].Attribute("RouteId") != null)
                        {
                            bodyData.SizeSet = lh.GetCommonMstData(bodyList[0].Attribute("RouteId").Value);
                        }
                        
                        if (bodyList[0].Attribute("PendingPacks") != null)
                        {
                            bodyData.PendingPacks = Convert.ToDecimal(bodyList[0].Attribute("PendingPacks").Value);
                        }
                        // When BEDRate is present it overrides the PendingPacks set just above,
                        // and the same value also goes into PendingBalancePacks and NoofPacks. For
                        // example, PendingPacks 4 and BEDRate 6 leave all three at 6.
                        if (bodyList[0].Attribute("BEDRate") != null)
                        {
                            bodyData.PendingBalancePacks = Convert.ToDecimal(bodyList[0].Attribute("BEDRate").Value);
                            bodyData.PendingPacks = Convert.ToDecimal(bodyList[0].Attribute("BEDRate").Value);
                            bodyData.NoofPacks= Convert.ToDecimal(bodyList[0].Attribute("BEDRate").Value);
                        }
                        // Rate and DiscRate come from the first element only. Disc, GrossMinusDisc
                        // and AssVal are summed over every element in the group that carries the
                        // attribute. For example, Disc values 10 and 5 give 15.
                        bodyData.Rate = Convert.ToDecimal(bodyList[0].Attribute("Rate").Value);
                        bodyData.DiscRate = Convert.ToDecimal(bodyList[0].Attribute("DiscRate").Value);
                        bodyData.Disc = bodyList.Where(x => x.Attribute("Disc") != null).Sum(x => Convert.ToDecimal(x.Attribute("Disc").Value));

                        bodyData.GrossMinusDisc = bodyList.Where(x => x.Attribute("GrossMinusDisc") != null).Sum(x => Convert.ToDecimal(x.Attribute("GrossMinusDisc").Value));
                        bodyData.AssVal = bodyList.Where(x => x.Attribute("AssVal") != null).Sum(x => Convert.ToDecimal(x.Attribute("AssVal").Value));
                       
                        if (bodyList[0].Attribute("VATRate") != null)
                        {
                            bodyData.VATRate = Convert.ToDecimal(bodyList[0].Attribute("VATRate").Value);
                        }
                        if (bodyList[0].Attribute("CSTRate") != null)
                        {
                            bodyData.CSTRate = Convert.ToDecimal(bodyList[0].Attribute("CSTRate").Value);
                        }
                        bodyData.Executive = lh.GetCommonMstData(bodyList[0].Attribute("ExecutiveId").Value);
                        bodyData.LineInfo = bodyList[0].Attribute("LineInfo").Value;

                        // Any size entries the new row already holds are removed, so
                        // SizesDataSource ends up with exactly one entry per element of this
                        // group.
                        if (bodyData.SizesDataSource != null && bodyData.SizesDataSource.Count > 0)
                            bodyData.SizesDataSource.Clear();
                        foreach (var sizeItems in bodyList)
                        {
                            ProductsSizeWiseQtyData prodSizewiseData = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());

                            if (sizeItems.Attribute("PendingVNo") != null)
                                prodSizewiseData.PlanningVNo = sizeItems.Attribute("PendingVNo").Value;
                            if (sizeItems.Attribute("PendingId") != null)
                                prodSizewiseData.PendingId = Convert.ToInt64(sizeItems.Attribute("PendingId").Value);
                            if (sizeItems.Attribute("PendingQty") != null)
                                prodSizewiseData.PendingQty = Convert.ToDecimal(sizeItems.Attribute("PendingQty").Value);
                            // The RejectedQty attribute is stored into ReceivedQty.
                            if (sizeItems.Attribute("RejectedQty") != null)
                                prodSizewiseData.ReceivedQty = Convert.ToDecimal(sizeItems.Attribute("RejectedQty").Value);
                            // Qty is first seeded from PendingBalanceQty, and an explicit Qty
                            // attribute then overrides it. For example, PendingBalanceQty 8 with
                            // Qty 5 gives 5, and PendingBalanceQty 8 alone gives 8.
                            if (sizeItems.Attribute("PendingBalanceQty") != null)
                            {
                                prodSizewiseData.PendingBalQty = Convert.ToDecimal(sizeItems.Attribute("PendingBalanceQty").Value);
                                prodSizewiseData.Qty = prodSizewiseData.PendingBalQty; // flush the data into Qty
                            }
                            if (sizeItems.Attribute("Qty") != null)
                                prodSizewiseData.Qty = Convert.ToDecimal(sizeItems.Attribute("Qty").Value);
                            if (sizeItems.Attribute("SizeId") != null)
                                prodSizewiseData.Size = lh.GetCommonMstData(sizeItems.Attribute("SizeId").Value);

                            bodyData.SizesDataSource.Add(prodSizewiseData);
                        }
                        // The row quantity is the sum of the size quantities. With sizes 3 and 9
                        // and a CF of 0.5, Qty is 12 and QtyInBase is 6.
                        bodyData.Qty = bodyData.SizesDataSource.Sum(x => x.Qty);
                        bodyData.QtyInBase = bodyData.Qty * bodyData.CF;
                        // LineInfo is assigned again from the same first-element attribute read
                        // earlier, so its value does not change.
                        bodyData.LineInfo = bodyList[0].Attribute("LineInfo").Value;

                        // body data list adding

                        _bodyDataSource.Add(bodyData);
                    }
                }
            }
            AddNewRowToTheDataGridWithHeaderMstValues();

        }
        /// <summary>
        /// Each child element overwrites the three attachment paths, so when there are several
        /// elements the last non-empty value for each path wins. An empty value leaves the earlier
        /// path unchanged. A missing DocumentPath attribute throws, since .Value is read directly.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (var item in XEle.Elements())
            {
                // The base directory is created if absent, and each path is formed by plain string
                // concatenation with it, with no separator inserted between the two parts.
                string currentPath = System.AppDomain.CurrentDomain.BaseDirectory;
                // checking the directory
                DirectoryInfo dirLocal = new DirectoryInfo(currentPath);
                if (!dirLocal.Exists)
                    dirLocal.Create();

                if (!string.IsNullOrEmpty(item.Attribute("DocumentPath1").Value))
                {
                    _documentAttachmentsData.DocumentPath1 = currentPath + item.Attribute("DocumentPath1").Value;
                }
                if (!string.IsNullOrEmpty(item.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocumentPath2 = currentPath + item.Attribute("DocumentPath2").Value;
                }
                if (!string.IsNullOrEmpty(item.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocumentPath3 = currentPath + item.Attribute("DocumentPath3").Value;
                }
            }
        }
       
        /// <summary>
        /// Sets the same three currency fields that HeaderFillingValues also sets, so whichever of
        /// the two runs later decides the final values. With several elements, the last element
        /// wins.
        /// </summary>
        private void FillingMultiCurrencyHeaderValues(XElement XEle)
        {
            foreach (var item in XEle.Elements())
            {
                _headerData.Currency = lh.GetCommonMstData(item.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(item.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(item.Attribute("ExchangeRate").Value);
            }
        }
        /// <summary>
        /// Each child element of headerXEle overwrites the header fields, so the last element wins.
        /// Attributes read without a null check, such as LocationId, AccountId, DueDate,
        /// PriceListId, AgentId, RefBillNo and Remarks, must be present, or .Value throws.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (var item in headerXEle.Elements())
            {
                if (editMode)
                {
                    // In edit mode the stored TransId and Date are kept. Otherwise _transId is 0
                    // and Date is the current time.
                    _transId = Convert.ToInt64(item.Attribute("TransId").Value);
                    // header part
                    _headerData.Date = Convert.ToDateTime(item.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    // header part
                    _headerData.Date = DateTime.Now;
                }

                // If user comes from Dataview window for editing we need to fill the Actual Table values
                // Otherwise user comes from Copy VNo , the Branch filled by the Document Filling 
                if (string.IsNullOrEmpty(_headerData.CopyVNo) && _headerData.Branch.Id == 0)
                {
                    CommonMstData cmdBranchData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(cmdBranchData, BranchList);
                }
                
                _headerData.Location = lh.GetCommonMstData(item.Attribute("LocationId").Value);

                CommonMstData cmdData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(cmdData, PartyList);
                _headerData.DueDate = Convert.ToDateTime(item.Attribute("DueDate").Value);

                // Only an Id above 0 replaces the header contra account. Zero leaves the earlier
                // value in place, and that is the value rows fall back to in the body filling.
                long contraAccountId = Convert.ToInt64(item.Attribute("ContraAccountId").Value);
                if (item.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = item.Attribute("TransactedUser").Value;
                }
                if (contraAccountId > 0)
                {
                    CommonMstData cmdcontraData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(cmdcontraData, ContraAccountList);
                }
                if (item.Attribute("BEDAccountId") != null)
                {
                }
                if (item.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(item.Attribute("BinId").Value);
                }
                if (item.Attribute("AreaId") != null)
                {
                    // AreaId is parsed as an integer and then turned into a bool: 0 gives false
                    // and any other number gives true, so "1" yields true. Text that is not an
                    // integer throws.
                    _headerData.AgainstInvNo = Convert.ToBoolean(Convert.ToInt32(item.Attribute("AreaId").Value));
                }
                // The BeatId attribute is stored into DamagedBin here, while RouteId further down
                // goes into TransitBin.
                if (item.Attribute("BeatId") != null)
                {
                    _headerData.DamagedBin = lh.GetCommonMstData(item.Attribute("BeatId").Value);
                }
                if (item.Attribute("ServiceTaxAccountId") != null)
                {
                    // The service tax, VAT, CST and round-off accounts are all checked against
                    // TaxClassList, and each is set only when its attribute is present.
                    CommonMstData cmdstData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ServiceTaxAccountId").Value);
                    _headerData.STAccount = lh.ValidateWithGivenIdAndList(cmdstData, TaxClassList);
                }
                if (item.Attribute("VATAccountId") != null)
                {
                    CommonMstData cmdvatData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("VATAccountId").Value);
                    _headerData.VATAccount = lh.ValidateWithGivenIdAndList(cmdvatData, TaxClassList);
                }
                if (item.Attribute("CSTAccountId") != null)
                {
                    CommonMstData cmdCSTData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CSTAccountId").Value);
                    _headerData.CSTAccount = lh.ValidateWithGivenIdAndList(cmdCSTData, TaxClassList);
                }
                if (item.Attribute("RoundoffAccountId") != null)
                {
                    CommonMstData cmdRoundoffData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("RoundoffAccountId").Value);
                    _headerData.RoundoffAccount = lh.ValidateWithGivenIdAndList(cmdRoundoffData, TaxClassList);
                }
                if (item.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(item.Attribute("TaxClassId").Value);
                }
                if (item.Attribute("TaxTypeId") != null)
                {
                    _headerData.TaxType = lh.GetCommonMstData(item.Attribute("TaxTypeId").Value);
                }
                _headerData.PriceList = lh.GetCommonMstData(item.Attribute("PriceListId").Value);
                
                // An agentId of 0 or below skips the assignment, so Agent keeps its earlier value.
                long agentId = Convert.ToInt64(item.Attribute("AgentId").Value);
                if (agentId > 0)
                {
                    // If the agent is missing from AgentList, Agent keeps its earlier value.
                    var agent = AgentList.Where(x => x.Id.Equals(agentId)).FirstOrDefault();
                    if (agent != null)
                        _headerData.Agent = agent;
                }
                _headerData.Transporter = lh.GetCommonMstData(item.Attribute("TransporterId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(item.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);
                if (item.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.GetCommonMstData(item.Attribute("CostCentreId").Value);
                _headerData.TransitBin = lh.GetCommonMstData(item.Attribute("RouteId").Value);

                if (item.Attribute("DivisionId") != null)
                    _headerData.Division = lh.GetCommonMstData(item.Attribute("DivisionId").Value);
                if (item.Attribute("SHEdCessAccountId") != null)
                    _headerData.DiscStructure = lh.GetCommonMstData(item.Attribute("SHEdCessAccountId").Value);
                _headerData.RefBillNo = item.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(item.Attribute("RefBillDate").Value);
                if (item.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = item.Attribute("LRNo").Value;
                }
                if (item.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(item.Attribute("LRDate").Value);
                }
                if (item.Attribute("OrderVNoId") != null)
                {
                    // A positive OrderVNoId sets Inclusive to true, and 0 or a negative value sets
                    // it to false. If the attribute is absent, Inclusive is left untouched.
                    if(Convert.ToInt64(item.Attribute("OrderVNoId").Value) >0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }
                if (item.Attribute("Broker") != null)
                {
                    _headerData.Broker = item.Attribute("Broker").Value;
                }
                if (item.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = item.Attribute("Waybill").Value;
                }
                if (item.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = item.Attribute("Vehicle").Value;
                }
                if (item.Attribute("Driver") != null)
                {
                    _headerData.Driver = item.Attribute("Driver").Value;
                }
                _headerData.Remarks = item.Attribute("Remarks").Value;
                // These lines overwrite any currency values that FillingMultiCurrencyHeaderValues
                // set earlier.
                _headerData.Currency = lh.GetCommonMstData(item.Attribute("CurrencyId").Value);

                _headerData.ExchangeRateType = lh.GetCommonMstData(item.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(item.Attribute("ExchangeRate").Value);

                // MRVNoId is stored as raw text into MrVNo, with no lookup.
                if (item.Attribute("MRVNoId")!=null)
                {
                    _headerData.MrVNo = item.Attribute("MRVNoId").Value;
                }
            }
        }
    }
}
