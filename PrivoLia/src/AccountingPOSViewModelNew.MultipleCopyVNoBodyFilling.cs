/*
 * Turns a saved voucher's XML into line rows for the point-of-sale view model. It also builds one
 * summary row per source transaction and reads customer details. BodyFillingValuesMultipleCopyVno
 * rebuilds _bodyDataSource from the product rows and hands each row to
 * FillingForMultipleCopyVoucherDetails. That method merges the rows into _mCPVNObodyDataSource by
 * TransId. The row builder reads shared state (LoginUserOptions, _headerData, _summaryData,
 * _menuItemId and the lookup lists) and writes back to the two collections.
 * DoNotAllowExpiryStockNew is a standalone check that a caller can use to refuse expired stock on
 * a sale.
 */
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using System.Collections.Concurrent;
using System.Windows.Controls;
using Newtonsoft.Json;
using System.Drawing;

namespace PrivoLia
{
    public partial class AccountingPOSViewModelNew
    {

        #region Methods
        /// <summary>
        /// Builds one AccountingPOSBodyDataNew per ProductsData element and appends it to
        /// _bodyDataSource. Several attributes are read without a null check, so a row missing any
        /// of them throws: TransId, VoucherNo, ProductId, RNo, Qty, AddlDiscRate, AddlDisc, Rate,
        /// Gross, DiscRate, Disc, GrossMinusDisc, ColorId, AreaId, SizeId, BeatId, RouteId and
        /// LineInfo. When notCopyVNo is false, the pending-raised quantity, the tax rates and the
        /// per-quantity bill discount are left as they are.
        /// </summary>
        public void BodyFillingValuesMultipleCopyVno(XElement productsXEle, bool notCopyVNo)
        {
            // Both collections are emptied first, so each call replaces the previous load rather
            // than appending to it, and the TransId merge starts from nothing.
            _bodyDataSource.Clear();
            _mCPVNObodyDataSource.Clear();
            // Rows are found three levels below productsXEle: root child, then grandchild of that
            // child. Elements at any other depth are not examined.
            foreach (XElement elements in productsXEle.Elements())
            {
                foreach (XElement rowXElement in elements.Elements().Elements())
                {
                    if (rowXElement.Name.ToString() == "ProductsData")
                    {
                        // The view model is passed in, so the row is tied to this instance.
                        AccountingPOSBodyDataNew _bodyData = new AccountingPOSBodyDataNew(this);

                        // Barcode data sits two levels below the row. If several
                        // ProductsBarcodesData elements exist, each assignment below is
                        // overwritten by the last one that carries that attribute.
                        foreach (XElement _barcodeXEle in rowXElement.Elements().Elements())
                        {

                            if (_barcodeXEle.Name.ToString() == "ProductsBarcodesData")
                            {
                                if (_barcodeXEle.Attribute("PRate") != null)
                                {
                                    _bodyData.PRate = Convert.ToDecimal(_barcodeXEle.Attribute("PRate").Value);
                                }

                                if (_barcodeXEle.Attribute("SalesRate") != null)
                                {
                                    // SalesRate and SRate both start from the same barcode value.
                                    // Later branches may overwrite SalesRate but never SRate, so
                                    // SRate keeps the barcode figure.
                                    _bodyData.SalesRate = Convert.ToDecimal(_barcodeXEle.Attribute("SalesRate").Value);
                                    _bodyData.SRate = Convert.ToDecimal(_barcodeXEle.Attribute("SalesRate").Value);
                                }

                                if (_barcodeXEle.Attribute("RatioWithVAT") != null)
                                {
                                    _bodyData.RatioWithVAT = Convert.ToDecimal(_barcodeXEle.Attribute("RatioWithVAT").Value);
                                }

                                if (_barcodeXEle.Attribute("RatioWithoutVAT") != null)
                                {
                                    _bodyData.RatioWithoutVAT = Convert.ToDecimal(_barcodeXEle.Attribute("RatioWithoutVAT").Value);
                                }

                                if (_barcodeXEle.Attribute("CurrencyId") != null)
                                {
                                    _bodyData.Currency = lh.GetMasterDataFromDataBaseUsingMstId(_barcodeXEle.Attribute("CurrencyId").Value);
                                }

                                if (_barcodeXEle.Attribute("ExchangeRate") != null)
                                {
                                    _bodyData.ExchangeRate = Convert.ToDecimal(_barcodeXEle.Attribute("ExchangeRate").Value);
                                }





                            }
                        }

                        // These fields are set after the barcode loop, and every attribute read
                        // here must be present.
                        _bodyData.TransId = Convert.ToInt64(rowXElement.Attribute("TransId").Value);
                        _bodyData.VoucherNo = rowXElement.Attribute("VoucherNo").Value;
                        _bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ProductId").Value);

                        // FOR RMA FEATURE CHANGES CHECKING IN THIS CONDITION

                        if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes && rowXElement.Attribute("MenuItemId") != null && new VoucherDataHelper().IsValidMenu(Convert.ToInt32(LandevelEnums.MenuItemId.BlankSalesVATInvoiceA4), Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value)))
                        {
                            if (rowXElement.Attribute("FreeQty") != null)
                            {
                                _bodyData.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("FreeQty").Value);
                            }
                            if (rowXElement.Attribute("ProjectId") != null)
                            {
                                // Only the Id of the Currency object already on the row is changed
                                // here. No new master record is assigned.
                                _bodyData.Currency.Id = Convert.ToInt64(rowXElement.Attribute("ProjectId").Value);
                            }
                            if (rowXElement.Attribute("BED") != null)
                            {
                                _bodyData.PRate = Convert.ToDecimal(rowXElement.Attribute("BED").Value);
                            }
                            // BED is copied into BillDisc only when the open screen is BlankPos
                            // and the summary has a non-zero total bill discount. Otherwise
                            // BillDisc keeps its prior value.
                            if (rowXElement.Attribute("BED") != null && _menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.BlankPos))
                            {
                                if (_summaryData.ApplyTotalBillDisc != 0)
                                    _bodyData.BillDisc = Convert.ToDecimal(rowXElement.Attribute("BED").Value);
                            }
                            if (rowXElement.Attribute("CustomsDuty") != null)
                            {
                                _bodyData.SalesRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                            }
                            if (rowXElement.Attribute("CustomsDutyRate") != null)
                            {
                                _bodyData.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                            }
                            if (rowXElement.Attribute("AddlDuty") != null)
                            {
                                _bodyData.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                            }

                        }
                        else if (LoginUserOptions.EnableRMA && rowXElement.Attribute("MenuItemId") != null && Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value) == Convert.ToInt32(LandevelEnums.MenuItemId.KeralaSales))
                        {
                            if (rowXElement.Attribute("CustomsDuty") != null)
                            {
                                _bodyData.PRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                            }
                            if (rowXElement.Attribute("CustomsDutyRate") != null)
                            {
                                _bodyData.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                            }
                            if (rowXElement.Attribute("AddlDutyRate") != null)
                            {
                                _bodyData.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDutyRate").Value);
                            }
                            if (rowXElement.Attribute("AddlDuty") != null)
                            {
                                _bodyData.SalesRate = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                            }
                            if (rowXElement.Attribute("FreeUnitId") != null)
                            {
                                _bodyData.Currency = lh.GetCommonMstData(rowXElement.Attribute("FreeUnitId").Value);
                            }
                            if (rowXElement.Attribute("BEDRate") != null)
                            {
                                _bodyData.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                            }
                        }
                        else
                        {
                            // The fallback branch resolves ProjectId against SchemeTypeList. If no
                            // entry matches, SchemeType is left unchanged. If several match, the
                            // first one is used.
                            if (rowXElement.Attribute("ProjectId") != null)
                            {
                                var mst = SchemeTypeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ProjectId").Value))).ToList();
                                if (mst != null && mst.Count > 0)
                                {
                                    _bodyData.SchemeType = mst[0];
                                }
                            }
                            if (rowXElement.Attribute("CustomsDutyRate") != null)
                            {
                                _bodyData.MaxRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                            }
                            if (rowXElement.Attribute("CustomsDuty") != null)
                            {
                                _bodyData.NLC = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                            }
                        }

                        if (rowXElement.Attribute("UnitId") != null)
                        {
                            _bodyData.Unit = lh.GetCommonMstData(rowXElement.Attribute("UnitId").Value);
                        }

                        // RNo is required. AgentId, by contrast, is parsed with TryParse, so a
                        // non-numeric value gives 0 rather than throwing.
                        _bodyData.RNo = Convert.ToInt32(rowXElement.Attribute("RNo").Value);
                        if (rowXElement.Attribute("AgentId") != null)
                        {
                            int val = 0;
                            int.TryParse(rowXElement.Attribute("AgentId").Value, out val);
                            _bodyData.RefProductRNo = val;
                        }

                        // Description is copied from the product resolved from ProductId above.
                        _bodyData.Description = _bodyData.Product.Description;


                        // Ids of zero or less are treated as "not set" and skipped. The Color and
                        // Size values chosen in the lookups below are replaced later from ColorId
                        // and SizeId regardless.
                        if (rowXElement.Attribute("ExecutiveId") != null && Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value) > 0)
                        {
                            var mst = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                            if (mst != null && mst.Count > 0)
                            {
                                _bodyData.Executive = mst[0];
                            }
                        }

                        // A positive ContraAccountId selects a row-specific account. Otherwise the
                        // row inherits the header's SalesAccount, so _headerData should be filled
                        // before this call.
                        if (rowXElement.Attribute("ContraAccountId") != null && Convert.ToInt64(rowXElement.Attribute("ContraAccountId").Value) > 0)
                        {
                            _bodyData.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ContraAccountId").Value);
                        }
                        else
                        {
                            _bodyData.SalesAccount = _headerData.SalesAccount;
                        }



                        if (rowXElement.Attribute("ColorId") != null && Convert.ToInt64(rowXElement.Attribute("ColorId").Value) > 0)
                        {
                            var mst = ColorList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ColorId").Value))).ToList();
                            if (mst != null && mst.Count > 0)
                            {
                                _bodyData.Color = mst[0];
                            }
                        }

                        if (rowXElement.Attribute("SizeId") != null && Convert.ToInt64(rowXElement.Attribute("SizeId").Value) > 0)
                        {
                            var mst = SizeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("SizeId").Value))).ToList();
                            if (mst != null && mst.Count > 0)
                            {
                                _bodyData.Size = mst[0];
                            }
                        }

                        _bodyData.Qty = Convert.ToDecimal(rowXElement.Attribute("Qty").Value);
                        // QtyInBase uses whatever CF holds on the row at this point. For example,
                        // Qty 3 with CF 12 gives QtyInBase 36.
                        _bodyData.QtyInBase = _bodyData.Qty * _bodyData.CF;

                        if (notCopyVNo)
                        {
                            // FOR RMA
                            if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(_bodyData.IsSerialNoProduct))
                            {
                                _bodyData.PendingRaisedQty = _bodyData.Qty;
                            }
                            else
                            {
                                _bodyData.PendingRaisedQty = _bodyData.QtyInBase;
                            }
                        }

                        if (rowXElement.Attribute("ReturnedQty") != null)
                        {
                            _bodyData.ReturnQty = Convert.ToDecimal(rowXElement.Attribute("ReturnedQty").Value);
                        }
                        if (rowXElement.Attribute("TransporterId") != null)
                        {
                            _bodyData.Scheme = lh.GetCommonMstData(rowXElement.Attribute("TransporterId").Value);
                        }
                        if (rowXElement.Attribute("MRP") != null)
                        {
                            _bodyData.MRP = Convert.ToDecimal(rowXElement.Attribute("MRP").Value);
                        }
                        if (rowXElement.Attribute("BEDRate") != null)
                        {
                            _bodyData.MinRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                        }

                        if (rowXElement.Attribute("Date1") != null)
                        {
                            _bodyData.ExpiryDate = Convert.ToDateTime(rowXElement.Attribute("Date1").Value);
                            _bodyData.ExpiryDateString = _bodyData.ExpiryDateAsddMMyyyy;
                        }

                        // ReturnBalance starts equal to the full quantity. A ReturnedQty read
                        // above does not reduce it here.
                        _bodyData.ReturnBalance = _bodyData.Qty;

                        // Margin and PurchaseRate are read from AddlDiscRate and AddlDisc
                        // unconditionally, so both attributes must be present before the guarded
                        // reads that follow.
                        _bodyData.Margin = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                        _bodyData.PurchaseRate = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);
                        _bodyData.Rate = Convert.ToDecimal(rowXElement.Attribute("Rate").Value);
                        _bodyData.Gross = Convert.ToDecimal(rowXElement.Attribute("Gross").Value);
                        _bodyData.DiscRate = Convert.ToDecimal(rowXElement.Attribute("DiscRate").Value);
                        _bodyData.Disc = Convert.ToDecimal(rowXElement.Attribute("Disc").Value);
                        if (rowXElement.Attribute("AddlDiscRate") != null)
                            _bodyData.AddlDiscRate = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                        if (rowXElement.Attribute("AddlDisc") != null)
                            _bodyData.AddlDisc = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);
                        _bodyData.GrossMinusDisc = Convert.ToDecimal(rowXElement.Attribute("GrossMinusDisc").Value);

                        // Since data is filling more than one time for this data, this condition checking added

                        if (notCopyVNo)
                        {
                            // A tax rate is copied only when it is above zero. A zero or negative
                            // rate in the XML leaves the row's existing rate untouched instead of
                            // clearing it.
                            if (rowXElement.Attribute("VATRate") != null)
                            {
                                if (Convert.ToDecimal(rowXElement.Attribute("VATRate").Value) > 0)
                                {
                                    _bodyData.VATRate = Convert.ToDecimal(rowXElement.Attribute("VATRate").Value);
                                }
                            }
                            if (rowXElement.Attribute("CSTRate") != null)
                            {
                                if (Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value) > 0)
                                {
                                    _bodyData.CSTRate = Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value);
                                }
                            }
                            if (rowXElement.Attribute("ServiceTaxRate") != null)
                            {
                                if (Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value) > 0)
                                {
                                    _bodyData.STRate = Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value);
                                }
                            }

                            // The Qty > 0 guard prevents division by zero and skips negative
                            // quantities. For example, AddlDuty 10 with Qty 4 gives
                            // BillDiscAfterNetPerQty 2.5.
                            if (_bodyData.Qty > 0)
                            {
                                if (rowXElement.Attribute("AddlDuty") != null)
                                    _bodyData.BillDiscAfterNetPerQty = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value) / _bodyData.Qty;
                            }
                        }


                        // LineInfo is optional here but required below, where it becomes the
                        // Barcode.
                        if (rowXElement.Attribute("LineInfo") != null)
                        {
                            _bodyData.LineInfo = Convert.ToString(rowXElement.Attribute("LineInfo").Value);

                        }

                        if (rowXElement.Attribute("Narration1") != null)
                        {
                            _bodyData.Narration1 = Convert.ToString(rowXElement.Attribute("Narration1").Value);
                        }
                        if (rowXElement.Attribute("Narration3") != null)
                        {
                            _bodyData.ConsignmentNo = Convert.ToString(rowXElement.Attribute("Narration3").Value);
                        }
                        if (rowXElement.Attribute("Narration2") != null)
                        {
                            _bodyData.PartNo2 = Convert.ToString(rowXElement.Attribute("Narration2").Value);
                        }
                        if (rowXElement.Attribute("Narration4") != null)
                        {
                            _bodyData.Narration4 = rowXElement.Attribute("Narration4").Value;
                        }
                        if (rowXElement.Attribute("Narration5") != null)
                        {
                            _bodyData.Narration5 = rowXElement.Attribute("Narration5").Value;
                        }


                        // These lookups run unconditionally and replace any Color and Size set
                        // from ColorList and SizeList earlier. ColorId, AreaId, SizeId, BeatId and
                        // RouteId must all be present.
                        _bodyData.Color = lh.GetCommonMstData(rowXElement.Attribute("ColorId").Value);
                        _bodyData.Brand = lh.GetCommonMstData(rowXElement.Attribute("AreaId").Value);
                        _bodyData.Size = lh.GetCommonMstData(rowXElement.Attribute("SizeId").Value);
                        _bodyData.Category = lh.GetCommonMstData(rowXElement.Attribute("BeatId").Value);
                        _bodyData.SubCategory = lh.GetCommonMstData(rowXElement.Attribute("RouteId").Value);
                        if (rowXElement.Attribute("TypeId") != null)
                            _bodyData.Type = lh.GetCommonMstData(rowXElement.Attribute("TypeId").Value);
                        if (rowXElement.Attribute("SubTypeId") != null)
                            _bodyData.SubType = lh.GetCommonMstData(rowXElement.Attribute("SubTypeId").Value);
                        if (rowXElement.Attribute("StyleId") != null)
                            _bodyData.Style = lh.GetCommonMstData(rowXElement.Attribute("StyleId").Value);
                        if (rowXElement.Attribute("VariantId") != null)
                            _bodyData.Variant = lh.GetCommonMstData(rowXElement.Attribute("VariantId").Value);
                        // HoldPRate and HoldSRate are applied last, so they take precedence over
                        // PRate and SalesRate from the barcode data and from the menu-specific
                        // branches.
                        if (rowXElement.Attribute("HoldPRate") != null)
                            _bodyData.PRate = Convert.ToDecimal(rowXElement.Attribute("HoldPRate").Value);
                        if (rowXElement.Attribute("HoldSRate") != null)
                            _bodyData.SalesRate = Convert.ToDecimal(rowXElement.Attribute("HoldSRate").Value);
                        if (rowXElement.Attribute("MarginRate") != null)
                            _bodyData.MarginPercentage = Convert.ToDecimal(rowXElement.Attribute("MarginRate").Value);
                        if (rowXElement.Attribute("SDiscRate") != null)
                            _bodyData.SaleDiscPercentage = Convert.ToDecimal(rowXElement.Attribute("SDiscRate").Value);
                        // PendingId fills both PendingId and AgainstRNo with the same number.
                        if (rowXElement.Attribute("PendingId") != null)
                        {
                            _bodyData.PendingId = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                            _bodyData.AgainstRNo = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                        }
                        if (rowXElement.Attribute("EdCessRate") != null)
                        {
                            // For the UAE and Saudi VAT tax types, the value is treated as a cess
                            // rate. For any other tax type, it goes into EdCessRate.
                            if (_bodyData.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.VAT_UAE)) || _bodyData.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.VAT_SA)))
                                _bodyData.CessRate = Convert.ToDecimal(rowXElement.Attribute("EdCessRate").Value);
                            else
                                _bodyData.EdCessRate = Convert.ToDecimal(rowXElement.Attribute("EdCessRate").Value);
                        }
                        if (rowXElement.Attribute("SHEdCess") != null)
                            _bodyData.AddlComm = Convert.ToDecimal(rowXElement.Attribute("SHEdCess").Value);
                        // By default the barcode is the row's LineInfo. The RMA block below may
                        // replace it with a serial number.
                        _bodyData.Barcode = rowXElement.Attribute("LineInfo").Value;
                        if (rowXElement.Attribute("RackId") != null)
                            _bodyData.Rack = lh.GetCommonMstData(rowXElement.Attribute("RackId").Value);
                        if (rowXElement.Attribute("StyleNo") != null)
                            _bodyData.StyleNo = rowXElement.Attribute("StyleNo").Value;
                        if (rowXElement.Attribute("UPLUG") != null)
                            _bodyData.UPLUG = Convert.ToInt32(rowXElement.Attribute("UPLUG").Value);

                        if (LoginUserOptions.EnableRMA)
                        {
                            // Serial details are read only when RMA is on, the row has child
                            // elements and FreeUnitId is exactly "1". FreeUnitId must therefore be
                            // present on any such row.
                            if (rowXElement.HasElements)
                            {
                                if (rowXElement.Attribute("FreeUnitId").Value == "1")
                                {

                                    foreach (XElement _serialElemets in rowXElement.Elements())
                                    {

                                        // Each RMAData child adds one entry to the row's
                                        // RMADataSource. Barcode is required on these children,
                                        // while the other attributes are optional.
                                        if (_serialElemets.Name.ToString() == "RMAData")
                                        {

                                            PrivoLia.TransactionsModel.RMAData rMAData = new PrivoLia.TransactionsModel.RMAData();

                                            rMAData.SerialNo = _serialElemets.Attribute("Barcode").Value;
                                            if (_serialElemets.Attribute("VoucherNo") != null)
                                                rMAData.VoucherNo = _serialElemets.Attribute("VoucherNo").Value;
                                            if (_serialElemets.Attribute("Date") != null)
                                                rMAData.Date = _serialElemets.Attribute("Date").Value;
                                            if (_serialElemets.Attribute("Details") != null)
                                                rMAData.Details = _serialElemets.Attribute("Details").Value;
                                            if (_serialElemets.Attribute("AgainstTransId") != null)
                                                rMAData.AgainstTransId = Convert.ToInt64(_serialElemets.Attribute("AgainstTransId").Value);

                                            _bodyData.RMADataSource.Add(rMAData);

                                            // The product's base unit data is fetched again for
                                            // every serial element. When the product's barcode
                                            // type is SerialNo, Barcode is reset each time, so the
                                            // row ends up with the last serial number listed.
                                            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_bodyData.Product.Id);
                                            if (mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNo)))
                                                _bodyData.Barcode = rMAData.SerialNo;

                                        }
                                    }
                                }
                            }
                        }

                        // The row is added to the visible list first and then merged into the
                        // per-transaction summary, so every row contributes to both.
                        _bodyDataSource.Add(_bodyData);

                        FillingForMultipleCopyVoucherDetails(_bodyData);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps one summary entry per TransId in _mCPVNObodyDataSource. The first row of a
        /// transaction creates the entry, and later rows add their Qty and Net to it. For example,
        /// rows with TransId 5 carrying Qty 2 / Net 100 and Qty 1 / Net 50 end up as one entry with
        /// Qty 3 and Net 150. VoucherNo is taken from the first row only.
        /// </summary>
        private void FillingForMultipleCopyVoucherDetails(AccountingPOSBodyDataNew data)
        {
            // An empty list and a list without a matching TransId both end in creating a new
            // entry. The count check only avoids the search on an empty list.
            if (_mCPVNObodyDataSource != null && _mCPVNObodyDataSource.Count > 0)
            {
                // If more than one entry ever had the same TransId, only the first would receive
                // the totals.
                var mcp = _mCPVNObodyDataSource.Where(x => x.TransId.Equals(data.TransId)).ToList();
                if (mcp != null && mcp.Count > 0)
                {
                    mcp[0].Qty += data.Qty;
                    mcp[0].Net += data.Net;
                }
                else
                {
                    FillingCopyVouchersDetailedData(data);
                }
            }
            else
            {
                FillingCopyVouchersDetailedData(data);
            }
        }

        /// <summary>
        /// Copies only TransId, VoucherNo, Qty and Net into a new summary entry. Net is taken as it
        /// stands on the row at the moment of the call.
        /// </summary>
        private void FillingCopyVouchersDetailedData(AccountingPOSBodyDataNew data)
        {
            TransactionsModel.AccountingPOSMCPVNOBodyData fillData = new TransactionsModel.AccountingPOSMCPVNOBodyData();
            fillData.TransId = data.TransId;
            fillData.VoucherNo = data.VoucherNo;
            fillData.Qty = data.Qty;
            fillData.Net = data.Net;

            _mCPVNObodyDataSource.Add(fillData);
        }


        /// <summary>
        /// Walks the header XML at the same depth as the product rows and copies Customer and
        /// MobileNo from CollectionsData elements into _headerData. When several such elements
        /// exist, the last one carrying each attribute wins. A missing attribute leaves the
        /// existing header value unchanged.
        /// </summary>
        private void CollectionValuesFillingProcessForCustomerDetailsForCopyVno(XElement headerXEle)
        {
            foreach (var nodes in headerXEle.Elements())
            {
                foreach (var node in nodes.Elements().Elements())
                {
                    if (node.Name.ToString() == "CollectionsData")
                    {
                        if (node.Attribute("Customer") != null)
                            _headerData.Customer = node.Attribute("Customer").Value;
                        if (node.Attribute("MobileNo") != null)
                            _headerData.MobileNo = node.Attribute("MobileNo").Value;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the item may be sold and false only when all of these hold: the
        /// DoNotAllowExpiryStockForSales option is on, the product's barcode type passes
        /// ValidationForAllBarcodeTypes, dataXEle has an ExpiryDate attribute, and that date is
        /// before the server's date. If any condition fails, the result stays true.
        /// </summary>
        public bool DoNotAllowExpiryStockNew(long productId,  XElement dataXEle)
        {
            bool returnVal = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                // The server's date is used rather than the local clock, so the check follows the
                // database host's day.
                DateTime serverCurrentDateTime = lh.GetServerDate();
                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
                if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                {
                    if (dataXEle.Attribute("ExpiryDate") != null)
                    {
                        // Only the date parts are compared, so stock expiring today is still
                        // allowed. With a server date of the 10th, an expiry on the 10th returns
                        // true and an expiry on the 9th returns false.
                        if (Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value).Date < serverCurrentDateTime.Date)
                        {
                            returnVal = false;
                        }
                    }
                }
            }
            return returnVal;
        }
        #endregion
    }
}
