/*
 * Loads a saved voucher, given as XML, back into the inter-branch view model so it can be edited,
 * or reused as the base of a new entry. Entry methods walk the XML and pass each Header child to a
 * header filler, which writes the shared _headerData and _transId. Products or Accounts children
 * go to a body filler, which rebuilds _bodyDataSource or, for funds, writes amounts onto
 * _headerData; UpdateFooterData is called afterwards. The header must be filled before product
 * bodies, because body rows read the header's Branch, Location, StorageBin, Executive and
 * ExchangeRate. Master records are resolved through lh from id strings held in attributes.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;


namespace PrivoLia.ProductionFENTAZAModel
{
    public partial class ProductionFENTAZAInterBranchViewModel
    {
        #region - FillingEditedValues -

        /// <summary>
        /// fill edited values at edit mode
        /// </summary>
        /// <param name="headerXEle"></param>
        public void HeaderFillingValuesAtEditMode(XElement headerXEle, Boolean editMode)
        {
            #region - header filling values -

            // Each child of headerXEle overwrites the same _headerData fields, so if more than one
            // child is present the last one's values remain. Attributes read here without a null
            // check (BranchId, TaxTypeId, LocationId, ContraAccountId, CurrencyId,
            // ExchangeRateTypeId, ExchangeRate, TaxClassId, PriceListId, ExecutiveId, RefBillNo,
            // RefBillDate, Remarks) must exist, or reading .Value throws NullReferenceException.
            foreach (XElement headerData in headerXEle.Elements())
            {
                // With editMode true, the saved TransId and Date are kept, so saving updates the
                // existing transaction. With false, _transId becomes 0 and the date is now, so the
                // same content is loaded as a new, unsaved voucher.
                if(editMode)
                {
                    _transId = Convert.ToInt64(headerData.Attribute("TransId").Value);

                    _headerData.Date = Convert.ToDateTime(headerData.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;

                    _headerData.Date = DateTime.Now;
                }

                // The branch id is resolved as a master record and then passed with BranchList to
                // ValidateWithGivenIdAndList. The TaxTypeId attribute supplies BranchTransfered
                // the same way, checked against ToBranchList.
                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("BranchId").Value), BranchList);
                _headerData.BranchTransfered = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("TaxTypeId").Value), ToBranchList);
                _headerData.Location = lh.GetCommonMstData(headerData.Attribute("LocationId").Value);

                // BinId is optional. When it is missing, StorageBin keeps whatever value it
                // already held, and the body fillers later read StorageBin.Id for the stock
                // balance.
                if (headerData.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerData.Attribute("BinId").Value);
                }

                if (headerData.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerData.Attribute("TransactedUser").Value;
                }

                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("ContraAccountId").Value), ContraAccountList);

                _headerData.Currency = lh.GetCommonMstData(headerData.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(headerData.Attribute("ExchangeRateTypeId").Value);
                // Convert.ToDecimal parses with the current culture, so the saved text must be in
                // a form that culture accepts. This rate is later multiplied into each product
                // row's GrossInCC.
                _headerData.ExchangeRate = Convert.ToDecimal(headerData.Attribute("ExchangeRate").Value);
                _headerData.TaxClass = lh.GetCommonMstData(headerData.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetCommonMstData(headerData.Attribute("PriceListId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerData.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = headerData.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerData.Attribute("RefBillDate").Value);

                // The MRVNoId attribute, when present, is stored as an integer in IsTBDisable.
                if (headerData.Attribute("MRVNoId") != null)
                {
                    _headerData.IsTBDisable = Convert.ToInt32(headerData.Attribute("MRVNoId").Value);
                }

                if (headerData.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = headerData.Attribute("LRNo").Value;
                }

                if (headerData.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(headerData.Attribute("LRDate").Value);
                }

                // Inclusive is set from the sign of OrderVNoId: a value of 12 gives true, while 0
                // or a negative value gives false. When the attribute is absent, Inclusive is left
                // unchanged.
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

                _headerData.Remarks = headerData.Attribute("Remarks").Value;
            }

            #endregion
        }

        /// <summary>
        /// fill edited values at edit mode
        /// </summary>
        /// <param name="productsXEle"> edited values </param>
        public void BodyFillingValuesForStockReceived(XElement productsXEle, XElement pendingSetoffXele,Boolean clearingRequired)
        {
            // When clearingRequired is true, every existing row is dropped before reloading.
            // Otherwise only the last row is removed; since each fill ends by appending a row
            // through AddNewRowToTheDataGridWithHeaderMstValues, that is the row removed, and the
            // loaded products are appended after the earlier rows. RemoveAt throws
            // ArgumentOutOfRangeException if the collection is empty.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement product in productsXEle.Elements())
            {
                // Only ProductsData children become rows; children with any other name are
                // skipped.
                if (product.Name.ToString() == "ProductsData")
                {
                    ProductionFENTAZAInterBranchBodyDataNew bodyData = new ProductionFENTAZAInterBranchBodyDataNew(this);

                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(product.Attribute("ProductId").Value);
                    bodyData.RNo = Convert.ToInt32(product.Attribute("RNo").Value);
                    bodyData.Qty = Convert.ToDecimal(product.Attribute("Qty").Value);

                    // When pending set-off data is supplied, its VoucherNo goes to every row. Each
                    // row's PendingId comes from the pending child whose RNo matches the row's
                    // RNo.
                    if (pendingSetoffXele != null && pendingSetoffXele.HasElements)
                    {
                        if (pendingSetoffXele.Attribute("VoucherNo") != null)
                            bodyData.PendingVNo = pendingSetoffXele.Attribute("VoucherNo").Value;

                        // Every child of pendingSetoffXele must carry an RNo attribute, since it
                        // is converted without a null check.
                        var _tempresult = pendingSetoffXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(bodyData.RNo)).ToList();

                        if (_tempresult != null && _tempresult.Count > 0)
                        {
                            // When several pending entries share an RNo, the loop leaves the
                            // PendingId of the last one. For entries with PendingId 7 and then 9
                            // for RNo 2, the row keeps 9.
                            foreach (var _pItem in _tempresult)
                            {
                                bodyData.PendingId = Convert.ToInt64(_pItem.Attribute("PendingId").Value);
                            }
                        }
                    }

                    // The group name comes from the item master of the product's ParentId, so
                    // Product must resolve to a record before this line.
                    bodyData.ProductGroup = lh.GetItemMstData(bodyData.Product.ParentId).BaseData.Name;

                    // AreaId, BeatId, RouteId, ColorId and SizeId are optional and fill Brand,
                    // Category, SubCategory, Color and Size. Narration3 and Narration2 fill
                    // ConsignmentNo and PartNo2.
                    if (product.Attribute("AreaId") != null) bodyData.Brand = lh.GetCommonMstData(product.Attribute("AreaId").Value);
                    if (product.Attribute("BeatId") != null) bodyData.Category = lh.GetCommonMstData(product.Attribute("BeatId").Value);
                    if (product.Attribute("RouteId") != null) bodyData.SubCategory = lh.GetCommonMstData(product.Attribute("RouteId").Value);
                    if (product.Attribute("ColorId") != null) bodyData.Color = lh.GetCommonMstData(product.Attribute("ColorId").Value);
                    if (product.Attribute("SizeId") != null) bodyData.Size = lh.GetCommonMstData(product.Attribute("SizeId").Value);
                    if (product.Attribute("Narration3") != null) bodyData.ConsignmentNo = product.Attribute("Narration3").Value;
                    if (product.Attribute("Narration2") != null) bodyData.PartNo2 = product.Attribute("Narration2").Value;

                    bodyData.Unit = lh.GetCommonMstData(product.Attribute("UnitId").Value);
                    bodyData.CF = Convert.ToDecimal(product.Attribute("CF").Value);
                    // QtyInBase converts the entered quantity by the conversion factor: for Qty 2
                    // and CF 12 it is 24.
                    bodyData.QtyInBase = bodyData.Qty * bodyData.CF;
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    MstBaseUnitData _objBaseUnit = mph.GetMstBaseUnitDataByGivenId(bodyData.Product.Id);
                    bodyData.BaseUnit = _objBaseUnit.BaseUnit;
                    bodyData.Rate = Convert.ToDecimal(product.Attribute("Rate").Value);

                    // PRate starts equal to Rate and is replaced only if an AccountingBarcodesData
                    // element below carries its own PRate.
                    bodyData.PRate = bodyData.Rate;
                    bodyData.Gross = Convert.ToDecimal(product.Attribute("Gross").Value);
                    // GrossInCC converts the row's gross with the header exchange rate, so the
                    // header must be filled first. For Gross 100 and ExchangeRate 3.5 it is 350.
                    bodyData.GrossInCC = bodyData.Gross * _headerData.ExchangeRate;

                    bodyData.TransitBin = lh.GetCommonMstData(product.Attribute("BinId").Value);
                    bodyData.FromLocation = lh.GetCommonMstData(product.Attribute("LocationId").Value);

                    if (product.Attribute("Narration1") != null) bodyData.Narration1 = product.Attribute("Narration1").Value;

                    // The available stock is looked up for the header's branch, location and
                    // storage bin, so all three must already be set on _headerData.
                    bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);
                    bodyData.Executive = lh.GetCommonMstData(product.Attribute("ExecutiveId").Value);
                    // An Executive whose Id is 0 means the row has none of its own, so the
                    // header's executive is used instead.
                    if (bodyData.Executive.Id == 0)
                    {
                        bodyData.Executive = _headerData.Executive;
                    }

                    // ProjectId and ProfitCentreId, when present, are kept as SalesOrderTransId
                    // and PlanningPendingId.
                    if (product.Attribute("ProjectId") != null) bodyData.SalesOrderTransId = Convert.ToInt64(product.Attribute("ProjectId").Value);
                    if (product.Attribute("ProfitCentreId") != null) bodyData.PlanningPendingId = Convert.ToInt64(product.Attribute("ProfitCentreId").Value);

                    #region - foreach inner xml -

                    // The extra data sits two levels below the product element, so
                    // Elements().Elements() visits grandchildren. Only those named
                    // AccountingBarcodesData are read, and if there are several, later ones
                    // overwrite earlier values.
                    foreach (XElement extDataRoot in product.Elements().Elements())
                    {
                        if (extDataRoot.Name.ToString() == "AccountingBarcodesData")
                        {
                            if (extDataRoot.Attribute("PRate") != null) bodyData.PRate = Convert.ToDecimal(extDataRoot.Attribute("PRate").Value);
                            if (extDataRoot.Attribute("RatioWithVAT") != null) bodyData.RatioWithVAT = Convert.ToDecimal(extDataRoot.Attribute("RatioWithVAT").Value);
                            if (extDataRoot.Attribute("RatioWithoutVAT") != null) bodyData.RatioWithoutVAT = Convert.ToDecimal(extDataRoot.Attribute("RatioWithoutVAT").Value);

                            if (extDataRoot.Attribute("SalesRate") != null)
                            {
                                bodyData.SalesRate = Convert.ToDecimal(extDataRoot.Attribute("SalesRate").Value);
                            }

                            if (extDataRoot.Attribute("CurrencyId") != null)
                            {
                                bodyData.CurrencyId = Convert.ToInt64(extDataRoot.Attribute("CurrencyId").Value);
                            }
                            if (extDataRoot.Attribute("ExchangeRate") != null)
                            {
                                bodyData.ExchangeRate = Convert.ToDecimal(extDataRoot.Attribute("ExchangeRate").Value);
                            }
                        }
                    }

                    #endregion

                    // LineInfo is read without a null check, so every product element must carry
                    // it.
                    bodyData.LineInfo = product.Attribute("LineInfo").Value;

                    _bodyDataSource.Add(bodyData);
                }
            }

            // After loading, one new row is appended, and the non-clearing path of the next fill
            // removes it again.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// fill edited values for the edited voucher no for stb
        /// </summary>
        /// <param name="editedDataXEle"></param>
        /// <param name="requiredClear"></param>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForSTB(XElement editedDataXEle, Boolean requiredClear, Boolean editMode)
        {
            // pendingXele is passed to the stock-transfer body filler while still empty. Pending
            // values for those rows come from the product attributes instead.
            XElement pendingXele = new XElement("Data");
            string _narrationStr = string.Empty;

            // The voucher is expected two levels deep: each child of editedDataXEle holds Header
            // and Products elements.
            foreach (XElement parentDat in editedDataXEle.Elements())
            {
                foreach (XElement voucherInfo in parentDat.Elements())
                {
                    if (voucherInfo.Name.ToString() == "Header")
                    {
                        // With requiredClear false, the current header is kept and only the
                        // product rows are extended.
                        if (requiredClear)
                        {
                            HeaderFillingValuesAtEditModeForSTB(voucherInfo, editMode);
                        }
                    }
                    if (voucherInfo.Name.ToString() == "Products")
                    {
                        BodyFillingValuesForStockTransfer(voucherInfo, pendingXele, requiredClear);

                        // Footer totals are recalculated after each Products element, once its
                        // rows are in place.
                        UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// stb edit header values
        /// </summary>
        /// <param name="headerXEle"></param>
        /// <param name="editMode"></param>
        public void HeaderFillingValuesAtEditModeForSTB(XElement headerXEle, Boolean editMode)
        {
            #region - header filling values -

            // Uses the same header mapping as the stock-received header, except that TaxTypeId
            // fills ToBranch and RouteId fills TransitBin. Each child again overwrites the
            // previous one.
            foreach (XElement headerData in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerData.Attribute("TransId").Value);

                    _headerData.Date = Convert.ToDateTime(headerData.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;

                    _headerData.Date = DateTime.Now;
                }

                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("BranchId").Value), BranchList);
                _headerData.ToBranch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("TaxTypeId").Value), ToBranchList);
                _headerData.Location = lh.GetCommonMstData(headerData.Attribute("LocationId").Value);

                if (headerData.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerData.Attribute("BinId").Value);
                }

                if (headerData.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerData.Attribute("TransactedUser").Value;
                }

                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("ContraAccountId").Value), ContraAccountList);

                _headerData.Currency = lh.GetCommonMstData(headerData.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(headerData.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(headerData.Attribute("ExchangeRate").Value);
                _headerData.TaxClass = lh.GetCommonMstData(headerData.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetCommonMstData(headerData.Attribute("PriceListId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerData.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = headerData.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerData.Attribute("RefBillDate").Value);

                // RouteId is optional; without it, TransitBin keeps its previous value.
                if (headerData.Attribute("RouteId") != null)
                {
                    _headerData.TransitBin = lh.GetCommonMstData(headerData.Attribute("RouteId").Value);
                }

                if (headerData.Attribute("MRVNoId") != null)
                {
                    _headerData.IsTBDisable = Convert.ToInt32(headerData.Attribute("MRVNoId").Value);
                }

                if (headerData.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = headerData.Attribute("LRNo").Value;
                }

                if (headerData.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(headerData.Attribute("LRDate").Value);
                }

                // Same sign rule as before: a positive OrderVNoId sets Inclusive, and zero or less
                // clears it.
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

                _headerData.Remarks = headerData.Attribute("Remarks").Value;
            }

            #endregion
        }

        /// <summary>
        /// fill edited values at edit mode
        /// </summary>
        /// <param name="productsXEle"> edited values </param>
        public void BodyFillingValuesForStockTransfer(XElement productsXEle, XElement pendingXele, Boolean clearingRequired)
        {
            // Rows are handled as in the stock-received body: either a full clear, or removal of
            // the trailing row, which throws if the collection is empty.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // Product elements are grouped by their BeatId value, and each distinct value becomes
            // one grid row; elements without BeatId are left out entirely. For BeatId values 5, 5
            // and 8, the list is 5 and 8, giving two rows.
            List<string> _uniqueBeatsList = productsXEle.Elements().Where(x => x.Attribute("BeatId") != null).Select(x => x.Attribute("BeatId").Value).Distinct().ToList();

            if (_uniqueBeatsList != null && _uniqueBeatsList.Count > 0)
            {
                foreach (string slBeat in _uniqueBeatsList)
                {
                    // Collects every product element of the current BeatId group in document
                    // order. The first of them supplies each single-valued field of the row.
                    List<XElement> _slBeatsList = productsXEle.Elements().Where(x => x.Attribute("BeatId") != null && x.Attribute("BeatId").Value.Equals(slBeat)).ToList();

                    if (_slBeatsList != null && _slBeatsList.Count > 0)
                    {
                        ProductionFENTAZAInterBranchBodyDataNew bodyData = new ProductionFENTAZAInterBranchBodyDataNew(this);

                        // Code, Description and ProductGroup are copied from the resolved product,
                        // so the lookup must return a record with a Group.
                        bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(_slBeatsList[0].Attribute("ProductId").Value);
                        bodyData.Code = bodyData.Product.Code;
                        bodyData.Description = bodyData.Product.Description;
                        bodyData.ProductGroup = bodyData.Product.Group.Name;
                        bodyData.RNo = Convert.ToInt32(_slBeatsList[0].Attribute("RNo").Value);

                        // BEDRate, when present on the first element, sets NoofPacks and both
                        // pending pack counts to the same value.
                        if (_slBeatsList[0].Attribute("BEDRate") != null)
                        {
                            bodyData.PendingBalancePacks = Convert.ToDecimal(_slBeatsList[0].Attribute("BEDRate").Value);
                            bodyData.PendingPacks = Convert.ToDecimal(_slBeatsList[0].Attribute("BEDRate").Value);
                            bodyData.NoofPacks = Convert.ToDecimal(_slBeatsList[0].Attribute("BEDRate").Value);
                        }

                        if (_slBeatsList[0].Attribute("PendingId") != null)
                        {
                            bodyData.PendingId = Convert.ToInt64(_slBeatsList[0].Attribute("PendingId").Value);
                        }

                        // Narration3 and Narration2 are read without a null check here, so the
                        // first element of each group must carry them.
                        bodyData.ConsignmentNo = _slBeatsList[0].Attribute("Narration3").Value;
                        bodyData.PartNo2 = _slBeatsList[0].Attribute("Narration2").Value;
                        // The row quantity is the sum over the group, skipping elements with no
                        // Qty. For quantities 2, 3 and 4 it is 9, and with CF 12, QtyInBase
                        // becomes 108.
                        bodyData.Qty = _slBeatsList.Where(x => x.Attribute("Qty") != null).Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value));

                        bodyData.Unit = lh.GetCommonMstData(_slBeatsList[0].Attribute("UnitId").Value);
                        bodyData.CF = Convert.ToDecimal(_slBeatsList[0].Attribute("CF").Value);
                        bodyData.QtyInBase = bodyData.Qty * bodyData.CF;
                        MasterPropertiesHelper mph = new MasterPropertiesHelper();
                        MstBaseUnitData _objBaseUnit = mph.GetMstBaseUnitDataByGivenId(bodyData.Product.Id);
                        bodyData.BaseUnit = _objBaseUnit.BaseUnit;
                        bodyData.Rate = Convert.ToDecimal(_slBeatsList[0].Attribute("Rate").Value);

                        if (_slBeatsList[0].Attribute("VATRate") != null)
                        {
                            bodyData.VATRate = Convert.ToDecimal(_slBeatsList[0].Attribute("VATRate").Value);
                        }

                        // Here RouteId fills the row's SizeSet rather than a bin.
                        if (_slBeatsList[0].Attribute("RouteId") != null)
                        {
                            bodyData.SizeSet = lh.GetCommonMstData(_slBeatsList[0].Attribute("RouteId").Value);
                        }
                        if (_slBeatsList[0].Attribute("ColorId") != null) bodyData.Color = lh.GetCommonMstData(_slBeatsList[0].Attribute("ColorId").Value);

                        // As in the stock-received body, the balance uses the header's branch,
                        // location and storage bin, so the header must be filled first.
                        bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);
                        bodyData.Executive = lh.GetCommonMstData(_slBeatsList[0].Attribute("ExecutiveId").Value);
                        if (bodyData.Executive.Id == 0)
                        {
                            bodyData.Executive = _headerData.Executive;
                        }

                        if (_slBeatsList[0].Attribute("ProjectId") != null) bodyData.SalesOrderTransId = Convert.ToInt64(_slBeatsList[0].Attribute("ProjectId").Value);

                        // Each element of the group becomes one size line of the row, so the
                        // per-size quantities stay in SizesDataSource while Qty holds their total.
                        foreach (XElement sizeData in _slBeatsList)
                        {
                            ProductsSizeWiseQtyData sizeInfo = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());

                            if (sizeData.Attribute("PendingVNo") != null) sizeInfo.PlanningVNo = sizeData.Attribute("PendingVNo").Value;
                            if (sizeData.Attribute("PendingId") != null) sizeInfo.PendingId = Convert.ToInt64(sizeData.Attribute("PendingId").Value);
                            if (sizeData.Attribute("PendingQty") != null) sizeInfo.PendingQty = Convert.ToDecimal(sizeData.Attribute("PendingQty").Value);
                            // The RejectedQty attribute is stored in ReceivedQty.
                            if (sizeData.Attribute("RejectedQty") != null) sizeInfo.ReceivedQty = Convert.ToDecimal(sizeData.Attribute("RejectedQty").Value);
                            // Qty starts from PendingBalanceQty and is then overwritten by the
                            // element's own Qty when that attribute exists. With PendingBalanceQty
                            // 6 and Qty 4, the size line keeps 4.
                            if (sizeData.Attribute("PendingBalanceQty") != null)
                            {
                                sizeInfo.PendingBalQty = Convert.ToDecimal(sizeData.Attribute("PendingBalanceQty").Value);
                                sizeInfo.Qty = sizeInfo.PendingBalQty;
                            }
                            if (sizeData.Attribute("Qty") != null) sizeInfo.Qty = Convert.ToDecimal(sizeData.Attribute("Qty").Value);
                            if (sizeData.Attribute("SizeId") != null) sizeInfo.Size = lh.GetCommonMstData(sizeData.Attribute("SizeId").Value);

                            // AddlDiscRate, when present, supplies SizesQtyPerPack.
                            if (sizeData.Attribute("AddlDiscRate") != null)
                            {
                                sizeInfo.SizesQtyPerPack = Convert.ToDecimal(sizeData.Attribute("AddlDiscRate").Value);
                            }

                            bodyData.SizesDataSource.Add(sizeInfo);
                        }

                        // LineInfo is required on the first element of each group.
                        bodyData.LineInfo = _slBeatsList[0].Attribute("LineInfo").Value;

                        _bodyDataSource.Add(bodyData);
                    }
                }
            }

            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// get fbt thru sys edit values call
        /// </summary>
        /// <param name="editedDataXEle"></param>
        /// <param name="requiredClear"></param>
        /// <param name="editMode"></param>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForFundsTransfer(XElement editedDataXEle, Boolean requiredClear, Boolean editMode)
        {
            // Funds-transfer editing goes through the same loading path as the server
            // stock-transfer call.
            FillingValuesForServerStockTransfer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        ///  server edit values stock transfer
        /// </summary>
        /// <param name="editedDataXEle"></param>
        /// <param name="requiredClear"></param>
        /// <param name="editMode"></param>
        public void FillingValuesForServerStockTransfer(XElement editedDataXEle, Boolean requiredClear, Boolean editMode)
        {
            // pendingXele starts as an empty Data element and is replaced by the Pending element
            // when one is met.
            XElement pendingXele = new XElement("Data");
            string _narrationStr = string.Empty;

            // Elements().Elements() visits grandchildren, so Header, Accounts and Pending sit one
            // level below each child of editedDataXEle. Elements are handled in document order, so
            // Pending data reaches the accounts body only when Pending comes before Accounts.
            // Otherwise the body sees the empty Data element.
            foreach (XElement voucherInfo in editedDataXEle.Elements().Elements())
            {
                if (voucherInfo.Name.ToString() == "Header")
                {
                    if (requiredClear)
                    {
                        HeaderFillingValuesAtEditModeForFTB(voucherInfo, editMode);
                    }
                }

                if (voucherInfo.Name.ToString() == "Accounts")
                {
                    BodyFillingValuesForFundsTransfer(voucherInfo, pendingXele, requiredClear);

                    // Footer totals are recalculated after the account amounts are placed on the
                    // header.
                    UpdateFooterData();
                }

                if (voucherInfo.Name.ToString() == "Pending")
                {
                    pendingXele = voucherInfo;
                }
            }
        }

        /// <summary>
        /// fbt edit header values
        /// </summary>
        /// <param name="headerXEle"></param>
        /// <param name="editMode"></param>
        public void HeaderFillingValuesAtEditModeForFTB(XElement headerXEle, Boolean editMode)
        {
            #region - header filling values -

            // Branch and BranchRequested come straight from the master lookup, with no
            // ValidateWithGivenIdAndList step, and TaxTypeId supplies BranchRequested. Each child
            // overwrites the previous one.
            foreach (XElement headerData in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerData.Attribute("TransId").Value);

                    _headerData.Date = Convert.ToDateTime(headerData.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;

                    _headerData.Date = DateTime.Now;
                }
                if (headerData.Attribute("TransactedUser") != null) _headerData.TransactedUser = headerData.Attribute("TransactedUser").Value;

                _headerData.Branch = lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("BranchId").Value);
                _headerData.BranchRequested = lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("TaxTypeId").Value);
                _headerData.Currency = lh.GetCommonMstData(headerData.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(headerData.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(headerData.Attribute("ExchangeRate").Value);

                _headerData.Executive = lh.GetCommonMstData(headerData.Attribute("ExecutiveId").Value);
                // DivisionId and CostCentreId are optional and leave the current values when
                // absent. RefBillNo, RefBillDate and Remarks are required.
                if (headerData.Attribute("DivisionId") != null) _headerData.Division = lh.GetCommonMstData(headerData.Attribute("DivisionId").Value);
                if (headerData.Attribute("CostCentreId") != null) _headerData.CostCentre = lh.GetCommonMstData(headerData.Attribute("CostCentreId").Value);
                _headerData.RefBillNo = headerData.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerData.Attribute("RefBillDate").Value);
                _headerData.Remarks = headerData.Attribute("Remarks").Value;
            }

            #endregion
        }

        /// <summary>
        /// edit accounts data
        /// </summary>
        /// <param name="accountsXEle"></param>
        /// <param name="pendingXele"></param>
        /// <param name="clearingRequired"></param>
        public void BodyFillingValuesForFundsTransfer(XElement accountsXEle, XElement pendingXele, Boolean clearingRequired)
        {
            // Funds transfers build no grid rows: each AccountsData element writes its account,
            // amounts and instrument details onto _headerData. With several such elements, the
            // last one's values remain.
            foreach (XElement accountsDataXEle in accountsXEle.Elements())
            {
                if (accountsDataXEle.Name.ToString() == "AccountsData")
                {
                    // The contra account id is matched against AccountList. If no account has that
                    // id, Account keeps its previous value while the amounts are still
                    // overwritten.
                    var _tempResult = AccountList.Where(x => x.Id.Equals(Convert.ToInt64(accountsDataXEle.Attribute("ContraAccountId").Value))).ToList();

                    if (_tempResult != null && _tempResult.Count > 0)
                    {
                        _headerData.Account = _tempResult[0];
                    }

                    _headerData.Amount = Convert.ToDecimal(accountsDataXEle.Attribute("Amount").Value);
                    // Amount and AmountInCC are both read as stored, not recomputed from
                    // ExchangeRate.
                    _headerData.AmountInCC = Convert.ToDecimal(accountsDataXEle.Attribute("AmountInCC").Value);
                    _headerData.InstrumentNo = accountsDataXEle.Attribute("InstrumentNo").Value;
                    _headerData.InstrumentDate = Convert.ToDateTime(accountsDataXEle.Attribute("InstrumentDate").Value);

                    // If pending data is present, PendingId takes the value from its last child,
                    // and every child must have a PendingId attribute.
                    if (pendingXele != null && pendingXele.HasElements)
                    {
                        foreach (XElement pendityItem in pendingXele.Elements())
                        {
                            _headerData.PendingId = Convert.ToInt64(pendityItem.Attribute("PendingId").Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// client system edit for frb
        /// </summary>
        /// <param name="editedDataXEle"></param>
        /// <param name="requiredClear"></param>
        /// <param name="editMode"></param>
        public void FillingValuesForClientSystemsForFRB(XElement editedDataXEle, Boolean requiredClear, Boolean editMode)
        {
            // pendingXele collects Pending and Voucher elements as they are met, so only those
            // that appear before Accounts are passed to BodyFillingValuesForPendingsFillingForFRB.
            XElement pendingXele = new XElement("Data");

            // This client path reads Header, Pending, Voucher and Accounts as direct children of
            // editedDataXEle, one level higher than the server path.
            foreach (XElement voucherInfo in editedDataXEle.Elements())
            {
                if (voucherInfo.Name.ToString() == "Header")
                {
                    // The header is refreshed only when requiredClear is true; otherwise the
                    // header already loaded stays.
                    if (requiredClear)
                    {
                        HeaderFillingValuesForFRB(voucherInfo, editMode);
                    }
                }
                else if (voucherInfo.Name.ToString() == "Pending")
                {
                    if (voucherInfo != null)
                    {
                        pendingXele.Add(voucherInfo);
                    }
                }
                else if (voucherInfo.Name.ToString() == "Voucher")
                {
                    pendingXele.Add(voucherInfo);
                }
                else if (voucherInfo.Name.ToString() == "Accounts")
                {
                    // requiredClear is forwarded to the body filler unchanged, and footer totals
                    // are recalculated after the accounts are loaded.
                    BodyFillingValuesForPendingsFillingForFRB(voucherInfo, pendingXele, requiredClear);

                    UpdateFooterData();
                }
            }
        }
        #endregion
    }
}
