/*
 * Rebuilds the point-of-sale body rows from an XML payload of copied vouchers, and keeps a second
 * summary list with one entry per transaction. BodyFillingValuesMultipleCopyVno walks tables of
 * ProductsData rows. It maps each row's attributes, plus those of its ProductsBarcodesData and
 * RMAData children, onto a new AccountingPOSBodyData and appends it to _bodyDataSource. It then
 * folds the row's Qty and Net into _mCPVNObodyDataSource, keyed by TransId. Both lists are cleared
 * at the start, so each call replaces the previous load. The other methods read customer details
 * from CollectionsData rows, check required article fields and reject expired stock for sales.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;
using System;
using System.Linq;
using System.Xml.Linq;
using TalleTor.DataModel;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// productsXEle must hold table elements whose children are rows, and only rows named
        /// ProductsData become body lines. When notCopyVNo is false, pending quantity, tax rates
        /// and the per-quantity bill discount are not set here. Several attributes are read without
        /// a null check: TransId, VoucherNo, ProductId, RNo, Qty, AddlDiscRate, AddlDisc, Rate,
        /// Gross, DiscRate, Disc, ColorId, AreaId, SizeId, BeatId, RouteId and LineInfo. If one is
        /// missing, reading .Value throws NullReferenceException, and non-numeric text in a numeric
        /// attribute makes Convert throw FormatException.
        /// </summary>
        public void BodyFillingValuesMultipleCopyVno(XElement productsXEle, bool notCopyVNo)
        {
            // Both collections are cleared together, so the summary list never holds totals from
            // an earlier load.
            _bodyDataSource.Clear();
            _mCPVNObodyDataSource.Clear();
            foreach (var tableXEle in productsXEle.Elements())
            {
                foreach (var rowXElement in tableXEle.Elements())
                {
                    if (rowXElement.Name.ToString() == "ProductsData")
                    {
                        // The row is filled step by step, and the order of assignments matters
                        // because later attributes overwrite properties set earlier, for example
                        // PRate and SalesRate.
                        var data = new AccountingPOSBodyData(this);
                        foreach (var rowXETxnsEle in rowXElement.Elements())
                        {
                            // Rates, ratios, currency and exchange rate come first from the
                            // ProductsBarcodesData child. The menu-specific branches below can
                            // replace them with values from the row itself, and if several such
                            // children exist, the last one's attributes win.
                            if (rowXETxnsEle.Name.ToString() == "ProductsBarcodesData")
                            {
                                if (rowXETxnsEle.Attribute("PRate") != null)
                                {
                                    data.PRate = Convert.ToDecimal(rowXETxnsEle.Attribute("PRate").Value);
                                }

                                if (rowXETxnsEle.Attribute("SalesRate") != null)
                                {
                                    // SalesRate and SRate receive the same parsed value.
                                    data.SalesRate = Convert.ToDecimal(rowXETxnsEle.Attribute("SalesRate").Value);
                                    data.SRate = Convert.ToDecimal(rowXETxnsEle.Attribute("SalesRate").Value);
                                }
                                if (rowXETxnsEle.Attribute("RatioWithVAT") != null)
                                {
                                    data.RatioWithVAT = Convert.ToDecimal(rowXETxnsEle.Attribute("RatioWithVAT").Value);
                                }

                                if (rowXETxnsEle.Attribute("RatioWithoutVAT") != null)
                                {
                                    data.RatioWithoutVAT = Convert.ToDecimal(rowXETxnsEle.Attribute("RatioWithoutVAT").Value);
                                }
                                if (rowXETxnsEle.Attribute("CurrencyId") != null)
                                {
                                    data.Currency = lh.GetMasterDataFromDataBaseUsingMstId(rowXETxnsEle.Attribute("CurrencyId").Value);
                                }
                                if (rowXETxnsEle.Attribute("ExchangeRate") != null)
                                {
                                    data.ExchangeRate = Convert.ToDecimal(rowXETxnsEle.Attribute("ExchangeRate").Value);
                                }
                            }
                        }
                        // TransId is the key later used to group rows in the summary list, so all
                        // lines of one transaction share a single summary entry.
                        data.TransId = Convert.ToInt64(rowXElement.Attribute("TransId").Value);
                        data.VoucherNo = rowXElement.Attribute("VoucherNo").Value;
                        data.Product = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ProductId").Value);

                        // Three exclusive branches decide where the duty-style attributes go. This
                        // one needs RMA and transaction-level product attributes both enabled, a
                        // MenuItemId attribute, and a true result from IsValidMenu against the
                        // Import menu. Because of the && chain, MenuItemId is parsed only once it
                        // is known to exist.
                        if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes && rowXElement.Attribute("MenuItemId") != null && new VoucherDataHelper().IsValidMenu(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Import),Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value)))
                        {
                            if (rowXElement.Attribute("FreeQty") != null)
                            {
                                // In this branch FreeQty is stored in ExchangeRate, replacing the
                                // value taken from ProductsBarcodesData.
                                data.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("FreeQty").Value);
                            }
                            if (rowXElement.Attribute("ProjectId") != null)
                            {
                                // Only the Id of the Currency object already on the row is
                                // replaced, so this relies on Currency having been set from a
                                // CurrencyId attribute above.
                                data.Currency.Id = (Convert.ToInt64(rowXElement.Attribute("ProjectId").Value));                                
                            }
                            if (rowXElement.Attribute("BED") != null)
                            {
                                data.PRate = Convert.ToDecimal(rowXElement.Attribute("BED").Value);
                            }
                            // BillDisc also takes the BED value, but only on the Purchase_CNote
                            // menu and only while the summary's ApplyTotalBillDisc is non-zero.
                            if (rowXElement.Attribute("BED") != null && _menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Purchase_CNote))
                            {
                                if (_summaryData.ApplyTotalBillDisc != 0)
                                    data.BillDisc = Convert.ToDecimal(rowXElement.Attribute("BED").Value);
                            }
                            if (rowXElement.Attribute("CustomsDuty") != null)
                            {
                                data.SalesRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                            }
                            if (rowXElement.Attribute("CustomsDutyRate") != null)
                            {
                                data.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                            }
                            if (rowXElement.Attribute("AddlDuty") != null)
                            {
                                data.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                            }
                            
                            
                        }
                        else if (LoginUserOptions.EnableRMA && rowXElement.Attribute("MenuItemId") != null && Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value) == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Import_Invoice))
                        {
                            // This branch runs when RMA is on and MenuItemId equals Import_Invoice
                            // exactly, with no IsValidMenu call. The customs and additional duty
                            // amounts and rates are spread over PRate, RatioWithVAT,
                            // RatioWithoutVAT and SalesRate.
                            if (rowXElement.Attribute("CustomsDuty") != null)
                            {
                                data.PRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                            }
                            if (rowXElement.Attribute("CustomsDutyRate") != null)
                            {
                                data.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                            }
                            if (rowXElement.Attribute("AddlDutyRate") != null)
                            {
                                data.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDutyRate").Value);
                            }
                            if (rowXElement.Attribute("AddlDuty") != null)
                            {
                                data.SalesRate = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                            }
                            if (rowXElement.Attribute("FreeUnitId") != null)
                            {
                                // Currency is replaced with the GetCommonMstData result for
                                // FreeUnitId, not the lookup used for CurrencyId.
                                data.Currency = lh.GetCommonMstData(rowXElement.Attribute("FreeUnitId").Value); 
                            }
                            if (rowXElement.Attribute("BEDRate") != null)
                            {
                                data.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                            }
                        }
                        else
                        {
                            // In the default branch, ProjectId picks a scheme type, and the
                            // customs-duty attributes go to MaxRate and NLC instead of the rate
                            // fields.
                            if (rowXElement.Attribute("ProjectId") != null)
                            {
                                // Only the first entry with a matching Id is used; when none
                                // matches, SchemeType keeps its prior value.
                                var schemeType = SchemeTypeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ProjectId").Value))).ToList();
                                if (schemeType != null && schemeType.Count > 0)
                                {
                                    data.SchemeType = schemeType[0];
                                }
                            }
                            if (rowXElement.Attribute("CustomsDutyRate") != null)
                            {
                                data.MaxRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                            }
                            if (rowXElement.Attribute("CustomsDuty") != null)
                            {
                                data.NLC = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                            }
                        }
                        if (rowXElement.Attribute("UnitId") != null)
                        {
                            data.Unit = lh.GetCommonMstData(rowXElement.Attribute("UnitId").Value);
                        }
                        data.RNo = Convert.ToInt32(rowXElement.Attribute("RNo").Value);
                        if (rowXElement.Attribute("AgentId") != null)
                        {
                            int refResult = 0;
                            // TryParse leaves refResult at 0 when AgentId is not an int, so a bad
                            // value sets RefProductRNo to 0 instead of throwing.
                            int.TryParse(rowXElement.Attribute("AgentId").Value,out refResult);                            
                            data.RefProductRNo = refResult;
                        }
                        // Description is copied from the Product assigned above, so that lookup
                        // must return a non-null object.
                        data.Description = data.Product.Description;
                        // A zero or negative ExecutiveId leaves Executive untouched. Otherwise the
                        // first match in ExecutiveList is used, and no match also leaves it as it
                        // was.
                        if (rowXElement.Attribute("ExecutiveId") != null && Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value) > 0)
                        {
                            var execs = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                            if (execs != null && execs.Count > 0)
                            {
                                data.Executive = execs[0];
                            }
                        }
                        // A positive ContraAccountId selects a line-specific sales account.
                        // Otherwise the line takes the header's SalesAccount, so _headerData must
                        // already hold the intended account.
                        if (rowXElement.Attribute("ContraAccountId") != null && Convert.ToInt64(rowXElement.Attribute("ContraAccountId").Value) > 0)
                        {
                            data.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ContraAccountId").Value);
                        }
                        else
                        {
                            data.SalesAccount = _headerData.SalesAccount;
                        }
                        // Same first-match rule as for executives, applied to ColorList here and
                        // to SizeList below.
                        if (rowXElement.Attribute("ColorId") != null && Convert.ToInt64(rowXElement.Attribute("ColorId").Value) > 0)//Color Id
                        {
                            var colors = ColorList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ColorId").Value))).ToList();
                            if (colors != null && colors.Count > 0)
                            {
                                data.Color = colors[0];
                            }
                        }
                        if (rowXElement.Attribute("SizeId") != null && Convert.ToInt64(rowXElement.Attribute("SizeId").Value) > 0)//Size Id
                        {
                            var sizes = SizeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("SizeId").Value))).ToList();
                            if (sizes != null && sizes.Count > 0)
                            {
                                data.Size = sizes[0];
                            }
                        }

                        data.Qty = Convert.ToDecimal(rowXElement.Attribute("Qty").Value);
                        // The base quantity is Qty times the conversion factor, so Qty 3 with CF
                        // 12 gives QtyInBase 36. CF is whatever the row holds at this point,
                        // because this method never sets it.
                        data.QtyInBase = data.Qty * data.CF;
                        // Pending quantity is set only for non-copy loads. With RMA on and
                        // ValidationForAllBarcodeTypes true for the row's IsSerialNoProduct, it
                        // stays in entered units (Qty); otherwise it uses base units, 36 in the
                        // example above.
                        if (notCopyVNo)
                        {
                            if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                            {
                                data.PendingRaisedQty = data.Qty;
                            }
                            else
                            {
                                data.PendingRaisedQty = data.QtyInBase;
                            }
                        }
                        if (rowXElement.Attribute("ReturnedQty") != null)
                        {
                            data.ReturnQty = Convert.ToDecimal(rowXElement.Attribute("ReturnedQty").Value);
                        }
                        if (rowXElement.Attribute("TransporterId") != null)
                        {
                            data.Scheme = lh.GetCommonMstData(rowXElement.Attribute("TransporterId").Value);
                        }
                        if (rowXElement.Attribute("MRP") != null)
                        {
                            data.MRP = Convert.ToDecimal(rowXElement.Attribute("MRP").Value);
                        }
                        // BEDRate always lands in MinRate, and in the Import_Invoice branch it has
                        // also gone into ExchangeRate.
                        if (rowXElement.Attribute("BEDRate") != null)//BS Rate
                        {
                            data.MinRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                        }
                        if (rowXElement.Attribute("Date1") != null)
                        {
                            // Convert.ToDateTime parses with the current culture, and the display
                            // string is derived only after ExpiryDate is set.
                            data.ExpiryDate = Convert.ToDateTime(rowXElement.Attribute("Date1").Value);
                            data.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                        }
                        // ReturnBalance starts at the line's full quantity.
                        data.ReturnBalance = data.Qty;
                        // AddlDiscRate feeds both Margin and AddlDiscRate, and AddlDisc feeds both
                        // PurchaseRate and AddlDisc.
                        data.Margin = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                        data.PurchaseRate = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);//Purchase Rate
                        data.Rate = Convert.ToDecimal(rowXElement.Attribute("Rate").Value);
                        data.Gross = Convert.ToDecimal(rowXElement.Attribute("Gross").Value);
                        data.DiscRate = Convert.ToDecimal(rowXElement.Attribute("DiscRate").Value);
                        data.Disc = Convert.ToDecimal(rowXElement.Attribute("Disc").Value);
                        if (rowXElement.Attribute("AddlDiscRate") != null) data.AddlDiscRate = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                        if (rowXElement.Attribute("AddlDisc") != null) data.AddlDisc = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);
                        if (notCopyVNo)
                        {
                            // Tax rates are copied only when positive, so a zero or missing rate
                            // keeps the row's existing value instead of clearing it.
                            if (rowXElement.Attribute("VATRate") != null)
                            {
                                if (Convert.ToDecimal(rowXElement.Attribute("VATRate").Value) > 0)
                                {
                                    data.VATRate = Convert.ToDecimal(rowXElement.Attribute("VATRate").Value);
                                }
                            }
                            if (rowXElement.Attribute("CSTRate") != null)
                            {
                                if (Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value) > 0)
                                {
                                    data.CSTRate = Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value);
                                }
                            }
                            if (rowXElement.Attribute("ServiceTaxRate") != null)
                            {
                                if (Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value) > 0)
                                {
                                    data.STRate = Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value);
                                }
                            }
                            // The Qty check avoids dividing by zero. For example, AddlDuty 50 over
                            // Qty 4 gives BillDiscAfterNetPerQty 12.5, while a zero or negative
                            // quantity leaves the field unchanged.
                            if (data.Qty > 0) 
                            {
                                if (rowXElement.Attribute("AddlDuty") != null) data.BillDiscAfterNetPerQty = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value) / data.Qty;                           
                            }
                        }
                        if (rowXElement.Attribute("LineInfo") != null)
                        {
                            data.LineInfo = Convert.ToString(rowXElement.Attribute("LineInfo").Value);
                        }
                        if (rowXElement.Attribute("Narration1") != null)
                        {
                            data.Narration1 = Convert.ToString(rowXElement.Attribute("Narration1").Value);
                        }
                        // Narration3 is stored as ConsignmentNo and Narration2 as PartNo2.
                        if (rowXElement.Attribute("Narration3") != null)
                        {
                            data.ConsignmentNo = Convert.ToString(rowXElement.Attribute("Narration3").Value);
                        }
                        if (rowXElement.Attribute("Narration2") != null)
                        {
                            data.PartNo2 = Convert.ToString(rowXElement.Attribute("Narration2").Value);
                        }
                        if (rowXElement.Attribute("Narration4") != null)
                        {
                            data.Narration4 = rowXElement.Attribute("Narration4").Value;
                        }
                        if (rowXElement.Attribute("Narration5") != null)
                        {
                            data.Narration5 = rowXElement.Attribute("Narration5").Value;
                        }
                        // These five attributes are required, and each value is passed to
                        // GetCommonMstData.
                        data.Color = lh.GetCommonMstData(rowXElement.Attribute("ColorId").Value);
                        data.Brand = lh.GetCommonMstData(rowXElement.Attribute("AreaId").Value);
                        data.Size = lh.GetCommonMstData(rowXElement.Attribute("SizeId").Value);
                        data.Category = lh.GetCommonMstData(rowXElement.Attribute("BeatId").Value);
                        data.SubCategory = lh.GetCommonMstData(rowXElement.Attribute("RouteId").Value);
                        if (rowXElement.Attribute("TypeId") != null) data.Type = lh.GetCommonMstData(rowXElement.Attribute("TypeId").Value);
                        if (rowXElement.Attribute("SubTypeId") != null) data.SubType = lh.GetCommonMstData(rowXElement.Attribute("SubTypeId").Value);
                        if (rowXElement.Attribute("StyleId") != null) data.Style = lh.GetCommonMstData(rowXElement.Attribute("StyleId").Value);
                        if (rowXElement.Attribute("VariantId") != null) data.Variant = lh.GetCommonMstData(rowXElement.Attribute("VariantId").Value);
                        // HoldPRate and HoldSRate come after every branch above, so when present
                        // they override PRate and SalesRate from any source.
                        if (rowXElement.Attribute("HoldPRate") != null) data.PRate = Convert.ToDecimal(rowXElement.Attribute("HoldPRate").Value);
                        if (rowXElement.Attribute("HoldSRate") != null) data.SalesRate = Convert.ToDecimal(rowXElement.Attribute("HoldSRate").Value);
                        if (rowXElement.Attribute("MarginRate") != null) data.MarginPercentage = Convert.ToDecimal(rowXElement.Attribute("MarginRate").Value);
                        if (rowXElement.Attribute("SDiscRate") != null) data.SaleDiscPercentage = Convert.ToDecimal(rowXElement.Attribute("SDiscRate").Value);
                        // The PendingId value is stored both as PendingId and as AgainstRNo.
                        if (rowXElement.Attribute("PendingId") != null)
                        {
                            data.PendingId = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                            data.AgainstRNo = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                        }
                        if (rowXElement.Attribute("EdCessRate") != null)
                        {
                            // The cess field that receives EdCessRate depends on data.taxTypeId as
                            // it stands here. Consignment and Consignment_Returnable use CessRate,
                            // and every other tax type uses EdCessRate.
                            if (data.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.Consignment)) || data.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.Consignment_Returnable)))
                                data.CessRate = Convert.ToDecimal(rowXElement.Attribute("EdCessRate").Value);
                            else
                                data.EdCessRate = Convert.ToDecimal(rowXElement.Attribute("EdCessRate").Value);
                        }
                        if (rowXElement.Attribute("SHEdCess") != null) data.AddlComm = Convert.ToDecimal(rowXElement.Attribute("SHEdCess").Value);//Additional Comm
                        // Barcode starts as the LineInfo value; the RMA block below can replace it
                        // with a serial number.
                        data.Barcode = rowXElement.Attribute("LineInfo").Value;//Linfo - Barcode
                        if (rowXElement.Attribute("RackId") != null) data.Rack = lh.GetCommonMstData(rowXElement.Attribute("RackId").Value);
                        if (rowXElement.Attribute("StyleNo") != null) data.StyleNo = rowXElement.Attribute("StyleNo").Value;
                        if (rowXElement.Attribute("UPLUG") != null) data.UPLUG = Convert.ToInt32(rowXElement.Attribute("UPLUG").Value);
                        // RMA children are read only when RMA is on, the row has child elements
                        // and FreeUnitId is "1". In that case the row must carry FreeUnitId, since
                        // it is read without a null check.
                        if (LoginUserOptions.EnableRMA) 
                        {
                            if (rowXElement.HasElements)
                            {
                                if (rowXElement.Attribute("FreeUnitId").Value == "1")
                                {
                                    foreach (var rmaXEle in rowXElement.Elements())
                                    {
                                        if (rmaXEle.Name.ToString() == "RMAData")
                                        {
                                            // Each RMAData child adds one RMAData entry to the
                                            // row. Barcode is required on it; the other attributes
                                            // are optional.
                                            var orgData = new RMAData();
                                            orgData.SerialNo = rmaXEle.Attribute("Barcode").Value;
                                            if (rmaXEle.Attribute("VoucherNo") != null) orgData.VoucherNo = rmaXEle.Attribute("VoucherNo").Value;
                                            if (rmaXEle.Attribute("Date") != null) orgData.Date = rmaXEle.Attribute("Date").Value;
                                            if (rmaXEle.Attribute("Details") != null) orgData.Details = rmaXEle.Attribute("Details").Value;
                                            if (rmaXEle.Attribute("AgainstTransId") != null) orgData.AgainstTransId = Convert.ToInt64(rmaXEle.Attribute("AgainstTransId").Value);
                                            data.RMADataSource.Add(orgData);
                                            // The product's base-unit data is looked up once per
                                            // RMA element. For serial-number products the barcode
                                            // becomes the serial, so with several RMA children the
                                            // last serial is kept.
                                            var bData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                                            if (bData.IsSerialNoProduct.Equals((long)PrivoLia.BarcodeTypeId.SerialNoProduct)) data.Barcode = orgData.SerialNo;
                                        }
                                    }
                                }
                            }
                        }
                        // The row joins the body list before its quantity and net are folded into
                        // the summary list.
                        _bodyDataSource.Add(data);
                        FillingForMultipleCopyVoucherDetails(data);                        
                    }
                }
            }
        }

        /// <summary>
        /// Groups body rows by TransId: the first row with a given TransId creates a summary entry,
        /// and later ones add to it. For example, two rows with TransId 7 and quantities 2 and 3
        /// give one entry with Qty 5 and the sum of their Net values, keeping the first row's
        /// VoucherNo.
        /// </summary>
        private void FillingForMultipleCopyVoucherDetails(AccountingPOSBodyData data)
        {
            if (_mCPVNObodyDataSource != null && _mCPVNObodyDataSource.Count > 0)
            {
                // Only the first match is updated, but since entries are created only when none
                // exists, each TransId has at most one.
                var mCPVNObodyData = _mCPVNObodyDataSource.Where(x => x.TransId.Equals(data.TransId)).ToList();
                if (mCPVNObodyData != null && mCPVNObodyData.Count > 0)
                {
                    mCPVNObodyData[0].Qty = mCPVNObodyData[0].Qty + data.Qty;
                    mCPVNObodyData[0].Net = mCPVNObodyData[0].Net + data.Net;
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
        /// Builds a summary entry from the row's TransId, VoucherNo, Qty and Net; no other fields
        /// are copied.
        /// </summary>
        private void FillingCopyVouchersDetailedData(AccountingPOSBodyData data)
        {
            AccountingPOSMCPVNOBodyData mcpvnoData = new AccountingPOSMCPVNOBodyData();
            mcpvnoData.TransId = data.TransId;
            mcpvnoData.VoucherNo = data.VoucherNo;
            mcpvnoData.Qty = data.Qty;
            mcpvnoData.Net = data.Net;
            _mCPVNObodyDataSource.Add(mcpvnoData);
        }

        /// <summary>
        /// Copies Customer and MobileNo from every CollectionsData row into the header. If several
        /// rows carry them, the last one wins, and a missing attribute leaves the current header
        /// value.
        /// </summary>
        private void CollectionValuesFillingProcessForCustomerDetailsForCopyVno(XElement headerXEle)
        {
            foreach (var tableXEle in headerXEle.Elements())
            {
                foreach (var rowXElement in tableXEle.Elements())
                {
                    if (rowXElement.Name.ToString() == "CollectionsData")
                    {
                        if (rowXElement.Attribute("Customer") != null) _headerData.Customer = rowXElement.Attribute("Customer").Value;
                        if (rowXElement.Attribute("MobileNo") != null) _headerData.MobileNo = rowXElement.Attribute("MobileNo").Value;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when no required fields are configured. Otherwise it checks Size,
        /// SExecutive and Color in list order and returns false at the first that resolves to 0;
        /// any other name in the list is ignored.
        /// </summary>
        public bool DoArticleUserDefinedRequiredValidationNew(XElement dataXEle)
        {            
            if (_articleUserDefinedRequiredList.Count > 0)
            {
                long sizeId = 0;
                long colorId=0;
                if (dataXEle.Attribute("ColorId") != null) colorId = Convert.ToInt64(dataXEle.Attribute("ColorId").Value);
                if (dataXEle.Attribute("SizeId") != null) sizeId = Convert.ToInt64(dataXEle.Attribute("SizeId").Value);
                // A missing or zero attribute falls back to the current article's id. For example,
                // ColorId "0" with _articlesData.Color.Id 5 gives colorId 5, and the Color check
                // passes.
                if (sizeId == 0) sizeId = _articlesData.Size.Id;
                if (colorId == 0) colorId = _articlesData.Color.Id;
                foreach (var field in _articleUserDefinedRequiredList)
                {
                    switch (field)
                    {
                        case "Size":
                            if (sizeId == 0)
                            {
                                return false;
                            }
                            break;
                        case "SExecutive":
                            // The executive check reads only _articlesData, never dataXEle.
                            if (_articlesData.Executive.Id == 0)
                            {
                                return false;
                            }
                            break;
                        case "Color":
                            if (colorId == 0)
                            {
                                return false;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Returns false only when the option is on, ValidationForAllBarcodeTypes accepts the
        /// product's IsSerialNoProduct, and an ExpiryDate attribute holds a date before the server
        /// date. Every other case returns true.
        /// </summary>
        public bool DoNotAllowExpiryStockNew(long productId, XElement dataXEle)
        {
            bool flag = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                // The server date is fetched as soon as the option is on, even when the product
                // check or the ExpiryDate attribute later ends the test.
                DateTime serverDateTime = lh.GetServerDate();
                MstBaseUnitData bData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
                if (bvh.ValidationForAllBarcodeTypes(bData.IsSerialNoProduct))
                {
                    if (dataXEle.Attribute("ExpiryDate") != null) 
                    {
                        // Only the date parts are compared, so stock expiring on the server's
                        // current day is still allowed. Expiry on the 10th with a server date of
                        // the 11th gives false.
                        if (Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value).Date < serverDateTime.Date)
                        {
                            flag = false;
                        }
                    }
                }
            }
            return flag;
        }
      
    }
}
