/*
 * Extends the sales voucher view model with several jobs. It loads last-transaction rates for the
 * selected party from the database, either for one product or for every body row. It checks
 * whether expired stock may be used, sets bill adjustments from the net of body rows linked to
 * pending order voucher numbers, and refills the header from a copied voucher's XML. The methods
 * share _headerData, _bodyDataSource, _billsAdjustmentsDataSource and LoginUserOptions.
 * FillingForMultipleCopyVNo applies the header, then the body, then collections, and recalculates
 * the footer last.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class AccountingSalesViewModel
    {
        /// <summary>
        /// Works in two modes. With fromHeader false it returns the first rate found for one
        /// product and the current party. With fromHeader true it rewrites Rate and LTIContent on
        /// body rows and always returns 0.00, because rate is never assigned on that path.
        /// </summary>
        public decimal GetLastTransactionsOfProductBasedOnParty(long productId, bool fromHeader)
        {
            // Stays 0.00 when there is no party, no positive product id, an empty result or no
            // Rate attribute.
            decimal rate = 0.00M;
            try
            {
                if (fromHeader == false)
                {
                    if (productId > 0 && _headerData.Party != null && _headerData.Party.Id > 0)
                    {
                        XElement xProdData = new XElement("Data"
                           , new XAttribute("ProductId", productId)
                           , new XAttribute("PartyId", _headerData.Party.Id));
                        // The same MenuItemData child is built in both modes and carries the
                        // PartyWiseTransactions menu id as an int.
                        xProdData.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PartyWiseTransactions))));
                        DataConnHelper dch = new DataConnHelper();
                        // Both modes call the same stored procedure name; the single-product
                        // lookup passes the Add trans type, and the body-wide lookup below passes
                        // Update.
                        string result = dch.GetResultFromDataBase(SPName.GetLastTransactionsOfProductBasedOnAccountId.ToString(), xProdData, TransType.Add.ToString());
                        if (!string.IsNullOrEmpty(result))
                        {
                            XElement xele = XElement.Parse(result);
                            if (xele != null)
                            {
                                if (xele.HasElements)
                                {
                                    // The break sits outside the Rate check, so only the first
                                    // child element is ever read. If the first child has no Rate
                                    // and the second has Rate 12.5, the method still returns 0.00.
                                    foreach (XElement xEle in xele.Elements())
                                    {
                                        if (xEle.Attribute("Rate") != null)
                                            rate = Convert.ToDecimal(xEle.Attribute("Rate").Value);
                                        break;
                                    }
                                }
                            }
                        }

                    }
                }
                else
                {
                    if (_bodyDataSource != null && _bodyDataSource.Count() > 0)
                    {
                        if (_headerData.Party != null && _headerData.Party.Id > 0)
                        {
                            //make zero to all body
                            _bodyDataSource.Select(x =>
                           {
                               x.Rate = 0.00M;
                               x.LTIContent = "0.00";
                               return x;
                           }).ToList();

                            XElement xBodyData = new XElement("Data", new XAttribute("PartyId", _headerData.Party.Id));
                            xBodyData.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PartyWiseTransactions))));
                            // Duplicates are removed so each product is requested once, however
                            // many rows share it.
                            List<long> productIds = _bodyDataSource.Select(x => x.Product.Id).Distinct().ToList();
                            if (productIds != null && productIds.Count() > 0)
                            {
                                foreach (var pi in productIds)
                                {
                                    // Ids of zero or below send no ProductData element, so those
                                    // rows keep the zero set above.
                                    if (pi > 0)
                                        xBodyData.Add(new XElement("ProductData", new XAttribute("ProductId", pi)));
                                }
                            }

                            DataConnHelper dch = new DataConnHelper();
                            string result = dch.GetResultFromDataBase(SPName.GetLastTransactionsOfProductBasedOnAccountId.ToString(), xBodyData, TransType.Update.ToString());
                            if (!string.IsNullOrEmpty(result))
                            {
                                XElement xele = XElement.Parse(result);
                                if (xele != null)
                                {
                                    if (xele.HasElements)
                                    {
                                        foreach (XElement xEle in xele.Elements())
                                        {
                                            // Each result element that has both attributes updates
                                            // every body row with that product id. If the same
                                            // ProductId comes back twice, the later element
                                            // overwrites the earlier one.
                                            if (xEle.Attribute("ProductId") != null && xEle.Attribute("Rate") != null)
                                            {
                                                _bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(xEle.Attribute("ProductId").Value)))
                                                   .Select(x =>
                                                {
                                                    x.Rate = Convert.ToDecimal(xEle.Attribute("Rate").Value);
                                                    // Math.Round defaults to rounding half to even, so a
                                                    // rate of 12.345 shows as "12.34" and 12.355 as
                                                    // "12.36"; ToString uses the current culture.
                                                    x.LTIContent = Math.Round(x.Rate, 2).ToString();
                                                    return x;
                                                }).ToList();
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }

                }
            }
            catch { }
            // The empty catch swallows any parse, conversion or database failure and returns
            // whatever rate holds. In header mode, rows updated before the failure keep their new
            // values and the rest keep zero.
            return rate;
        }

        /// <summary>
        /// Returns true (allowed) unless three conditions all hold: the
        /// DoNotAllowExpiryStockForSales option is on, bvh.ValidationForAllBarcodeTypes returns
        /// true for the product's IsSerialNoProduct value, and the expiry date is earlier than the
        /// server date. Only the date parts are compared, so stock expiring on the server's current
        /// day is still allowed and stock that expired the day before is not. When the option is
        /// on, the element must carry ExpiryDate and ProductId, or reading them throws.
        /// </summary>
        private bool DoNotAllowExpiryStock(XElement xEle)
        {
            bool doAllowReCalculate = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                DateTime expirydate = Convert.ToDateTime(xEle.Attribute("ExpiryDate").Value);
                DateTime servDate = lh.GetServerDate();
                MstBaseUnitData mbud = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Convert.ToInt64(xEle.Attribute("ProductId").Value));
                if (bvh.ValidationForAllBarcodeTypes(mbud.IsSerialNoProduct))
                {
                    if (expirydate.Date < servDate.Date)
                    {
                        doAllowReCalculate = false;
                    }
                }
            }
            return doAllowReCalculate;
        }

        /// <summary>
        /// Applies the same rule as DoNotAllowExpiryStock, but takes the product id and expiry date
        /// as parameters instead of reading them from XML attributes.
        /// </summary>
        public bool DoNotAllowExpiryStockForSearchPanel(long productId,DateTime expiryDate)
        {
            bool doAllowReCalculate = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                DateTime servDate = lh.GetServerDate();
                MstBaseUnitData mbud = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
                if (bvh.ValidationForAllBarcodeTypes(mbud.IsSerialNoProduct))
                {
                    if (expiryDate.Date < servDate.Date)
                    {
                        doAllowReCalculate = false;
                    }
                }
            }
            return doAllowReCalculate;
        }

        /// <summary>
        /// Differs from DoNotAllowExpiryStock only in the product test. Products whose
        /// IsSerialNoProduct equals ItemSerialCode are never blocked; any other barcode type is
        /// blocked once its expiry date is before the server date.
        /// </summary>
        private bool DoNotAllowExpiryStockForSMProducts(XElement xEle)
        {
            bool doAllowReCalculate = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                DateTime expirydate = Convert.ToDateTime(xEle.Attribute("ExpiryDate").Value);
                DateTime servDate = lh.GetServerDate();
                MstBaseUnitData mbud = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Convert.ToInt64(xEle.Attribute("ProductId").Value));
                if (mbud.IsSerialNoProduct != (long)BarcodeTypeId.ItemSerialCode)//not equal to SerialNo
                {
                    if (expirydate.Date < servDate.Date)
                    {
                        doAllowReCalculate = false;
                    }
                }
            }
            return doAllowReCalculate;
        }

        /// <summary>
        /// Runs only when both lists have rows. For each bills adjustment row it sums Net over body
        /// rows whose PendingOrderVNo matches the row's VoucherNo, then sets Adjustments to the
        /// smaller of that sum and Balance. A sum of zero or less sets Adjustments to 0. A row with
        /// no matching body rows keeps its earlier Adjustments. The summary is refreshed once,
        /// after all rows.
        /// </summary>
        public void DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess()
        {
            if (_billsAdjustmentsDataSource.Count > 0 && _bodyDataSource.Count > 0)
            {
                foreach (BillsAdjustmentsData data in _billsAdjustmentsDataSource)
                {
                    List<AccountingSalesBodyData> bData = _bodyDataSource.Where(x => x.PendingOrderVNo.Equals(data.VoucherNo)).ToList<AccountingSalesBodyData>();
                    if (bData != null && bData.Count > 0)
                    {
                        var sumOfBydata = bData.Sum(x => x.Net);
                        decimal sumData = decimal.Zero;
                        sumData = sumOfBydata;
                        if (sumData > decimal.Zero)
                        {
                            decimal adj = data.Balance;
                            // With a sum of 150 and a Balance of 100, Adjustments becomes 100.
                            // With a sum of 80 it becomes 80, because the equal and smaller
                            // branches below both end up holding sumData.
                            if (sumData > adj)
                            {
                                sumData = sumData - adj;
                                data.Adjustments = adj;
                            }
                            else
                            {
                                if (sumData == adj)
                                { data.Adjustments = adj; }
                                else { data.Adjustments = sumData; }
                                sumData = sumData - data.Adjustments;
                            }
                        }
                        else
                        {
                            data.Adjustments = decimal.Zero;
                        }
                    }
                }
                UpdateBillsAdjustmentsSummary();
            }
        }

        #region Multiple Copy VNo-Automatic-No Flag

        /// <summary>
        /// Header values are applied first, then body rows (passing clear and false), then
        /// collections (false). UpdateFooterData runs last, so the totals reflect the refilled body
        /// and collections.
        /// </summary>
        public void FillingForMultipleCopyVNo(XElement Xele, bool clear)
        {
            HeaderFillingValuesForMultipleCopyVNo(Xele);
            BodyFillingValuesMultipleCopyVno(Xele, clear, false);
            CollectionsFillingValuesForMultipleCopyVNo(Xele, false);
            UpdateFooterData();
        }

        /// <summary>
        /// Looks only at grandchildren of the given element and acts on those named HeaderData.
        /// Each match overwrites the fields it sets, so with several HeaderData elements the last
        /// one wins.
        /// </summary>
        private void HeaderFillingValuesForMultipleCopyVNo(XElement headerXEle)
        {
            foreach (var item in headerXEle.Elements())
            {
                foreach (var items in item.Elements())
                {
                    if (items.Name.ToString() == "HeaderData")
                    {
                        // BranchId, LocationId, DueDate, AgentId, RefBillNo, RefBillDate, Remarks
                        // and ExchangeRate are read without a null check, so a missing one throws.
                        // Every other attribute is optional and leaves its field unchanged when
                        // absent.
                        CommonMstData branchstan = lh.GetMasterDataFromDataBaseUsingMstId(items.Attribute("BranchId").Value);
                        _headerData.Branch = lh.ValidateWithGivenIdAndList(branchstan, BranchList);

                        _headerData.Location = lh.GetCommonMstData(items.Attribute("LocationId").Value);

                        if (items.Attribute("BinId") != null)
                        {
                            _headerData.StorageBin = lh.GetCommonMstData(items.Attribute("BinId").Value);
                        }
                        //Reserve Stock In Proforma Sales
                        if (LoginUserOptions.ReserveStockInProformaSales && LoginUserOptions.EnableRMA)
                        {
                            // A missing or non-numeric MenuItemId leaves menuItem at 0 before the
                            // lookup.
                            int menuItem = 0;
                            if (items.Attribute("MenuItemId") != null)
                            {
                                int.TryParse(items.Attribute("MenuItemId").Value, out menuItem);
                            }
                            FusilMenuItemData fusmenItm = lh.GetFusilMenuItemData(menuItem);
                            if (fusmenItm != null)
                            {
                                // For the proforma sale order menu item, or any menu item based on
                                // it, ProjectId replaces the StorageBin set from BinId above and
                                // is looked up in StorageBinList.
                                if (fusmenItm.MenuItemId == Convert.ToInt32(MenuItemId.ProformaInvoiceSaleOrder)
                                  || fusmenItm.BaseMenuItemId == Convert.ToInt32(MenuItemId.ProformaInvoiceSaleOrder))
                                {
                                    if (items.Attribute("ProjectId") != null)
                                        _headerData.StorageBin = lh.GetCommonMstDataByGivenList(items.Attribute("ProjectId").Value, StorageBinList);
                                }
                            }
                        }


                        // The party is set only for a positive AccountId, and the fetched master
                        // data is passed with PartyList to ValidateWithGivenIdAndList;
                        // ContraAccount below is set the same way with ContraAccountList.
                        if (items.Attribute("AccountId") != null && Convert.ToInt64(items.Attribute("AccountId").Value) > 0)
                        {
                            CommonMstData pcmsd = lh.GetMasterDataFromDataBaseUsingMstId(items.Attribute("AccountId").Value);
                            _headerData.Party = lh.ValidateWithGivenIdAndList(pcmsd, PartyList);
                        }

                        _headerData.DueDate = Convert.ToDateTime(items.Attribute("DueDate").Value);

                        if (items.Attribute("ContraAccountId") != null && Convert.ToInt64(items.Attribute("ContraAccountId").Value) > 0)
                        {
                            CommonMstData cmsd = lh.GetMasterDataFromDataBaseUsingMstId(items.Attribute("ContraAccountId").Value);
                            _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(cmsd, ContraAccountList);
                        }

                        if (items.Attribute("TransactedUser") != null)
                        {
                            _headerData.TransactedUser = items.Attribute("TransactedUser").Value;
                        }

                        if (items.Attribute("TaxClassId") != null && Convert.ToInt64(items.Attribute("TaxClassId").Value) > 0)
                        {
                            _headerData.TaxClass = lh.GetCommonMstData(items.Attribute("TaxClassId").Value);
                        }

                        if (items.Attribute("PriceListId") != null && Convert.ToInt64(items.Attribute("PriceListId").Value) > 0)
                            _headerData.PriceList = lh.GetCommonMstData(items.Attribute("PriceListId").Value);

                        // AgentId is required, and a value of zero or below leaves Agent
                        // unchanged.
                        long agentId = Convert.ToInt64(items.Attribute("AgentId").Value);
                        if (agentId > 0)
                        {
                            // If the agent is not in AgentList, Agent keeps its earlier value.
                            var agent = AgentList.Where(x => x.Id.Equals(agentId)).FirstOrDefault();
                            if (agent != null)
                                _headerData.Agent = agent;
                        }

                        if (items.Attribute("TransporterId") != null && Convert.ToInt64(items.Attribute("TransporterId").Value) > 0)
                            _headerData.Transporter = lh.GetCommonMstData(items.Attribute("TransporterId").Value);

                        if (items.Attribute("VoucherTypeId") != null && Convert.ToInt64(items.Attribute("VoucherTypeId").Value) > 0)
                            _headerData.VoucherType = lh.GetCommonMstData(items.Attribute("VoucherTypeId").Value);

                        if (items.Attribute("ExecutiveId") != null && Convert.ToInt64(items.Attribute("ExecutiveId").Value) > 0)
                            _headerData.Executive = lh.GetCommonMstData(items.Attribute("ExecutiveId").Value);

                        if (items.Attribute("CostCentreId") != null && Convert.ToInt64(items.Attribute("CostCentreId").Value) > 0)
                            _headerData.CostCentre = lh.GetCommonMstData(items.Attribute("CostCentreId").Value);

                        if (items.Attribute("DivisionId") != null && Convert.ToInt64(items.Attribute("DivisionId").Value) > 0)
                            _headerData.Division = lh.GetCommonMstData(items.Attribute("DivisionId").Value);

                        // The SHEdCessAccountId attribute is the one that fills DiscStructure.
                        if (items.Attribute("SHEdCessAccountId") != null && Convert.ToInt64(items.Attribute("SHEdCessAccountId").Value) > 0)
                            _headerData.DiscStructure = lh.GetCommonMstData(items.Attribute("SHEdCessAccountId").Value);

                        _headerData.RefBillNo = items.Attribute("RefBillNo").Value;
                        _headerData.RefBillDate = Convert.ToDateTime(items.Attribute("RefBillDate").Value);

                        //Transport Documents
                        if (items.Attribute("LRNo") != null)
                        {
                            _headerData.LRNo = items.Attribute("LRNo").Value;
                        }
                        if (items.Attribute("LRDate") != null)
                        {
                            _headerData.LRDate = Convert.ToDateTime(items.Attribute("LRDate").Value);
                        }

                        //Inclusive Flag
                        if (items.Attribute("OrderVNoId") != null)
                        {
                            // A positive OrderVNoId sets Inclusive to true and zero or below sets
                            // it to false; if the attribute is absent, Inclusive keeps its earlier
                            // value.
                            if (Convert.ToInt64(items.Attribute("OrderVNoId").Value) > 0)
                            {
                                _headerData.Inclusive = true;
                            }
                            else
                            {
                                _headerData.Inclusive = false;
                            }
                        }

                        //Broker
                        if (items.Attribute("Broker") != null)
                        {
                            _headerData.Broker = items.Attribute("Broker").Value;
                        }

                        //Transport Documents
                        if (items.Attribute("Waybill") != null)
                        {
                            _headerData.Waybill = items.Attribute("Waybill").Value;
                        }
                        if (items.Attribute("Vehicle") != null)
                        {
                            _headerData.Vehicle = items.Attribute("Vehicle").Value;
                        }
                        if (items.Attribute("Driver") != null)
                        {
                            _headerData.Driver = items.Attribute("Driver").Value;
                        }

                        _headerData.Remarks = items.Attribute("Remarks").Value;

                        if (items.Attribute("PSUser") != null)
                            _headerData.PSUser = items.Attribute("PSUser").Value;

                        if (items.Attribute("CurrencyId") != null && Convert.ToInt64(items.Attribute("CurrencyId").Value) > 0)
                            _headerData.Currency = lh.GetCommonMstData(items.Attribute("CurrencyId").Value);

                        if (items.Attribute("ExchangeRateTypeId") != null && Convert.ToInt64(items.Attribute("ExchangeRateTypeId").Value) > 0)
                            _headerData.ExchangeRateType = lh.GetCommonMstData(items.Attribute("ExchangeRateTypeId").Value);

                        // Convert.ToDecimal parses with the current culture, so the decimal
                        // separator in the XML must match it.
                        _headerData.ExchangeRate = Convert.ToDecimal(items.Attribute("ExchangeRate").Value);


                        if (items.Attribute("MRVNoId") != null)
                        {
                            // The MRVNoId value is stored as its raw string in MrVNo, without a
                            // master data lookup.
                            _headerData.MrVNo = items.Attribute("MRVNoId").Value;
                        }

                    }
                }
            }
        }

        #endregion Multiple Copy VNo-Automatic-No Flag

    }
}
