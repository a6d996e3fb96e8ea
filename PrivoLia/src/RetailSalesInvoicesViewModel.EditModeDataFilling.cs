/*
 * Loads a saved retail sales or POS return voucher, given as nested XML, back into the view
 * model's header, body, exchange, summary and loyalty state. The public entry point walks the
 * second-level elements and hands each section to a filler chosen by its element name. The fillers
 * write into shared fields such as _headerData, _summaryData, _bodyDataSource and
 * _exchangebodyDataSource. The body and exchange fillers clear their lists before adding rows,
 * while the barcode-row filler appends to the body list. Summary refreshes run right after each
 * product or exchange section is loaded, so the order of sections in the XML decides what those
 * refreshes see.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class RetailSalesInvoicesViewModel
    {
        #region Edit Mode Data Filling

        /// <summary>
        /// Expects a root whose children are data-level elements, each holding named category
        /// sections; only that second level is dispatched. In edit mode the header keeps the stored
        /// TransId; otherwise it is reset to 0. Sections are handled in document order, and a
        /// section name with no case here is skipped without error.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, Boolean editMode)
        {
            XElement xEle;
            foreach (Object dataLvlXEle in editedDataXEle.Elements())
            {
                xEle = ((XElement)dataLvlXEle);
                // The inner loop reassigns xEle, but its enumeration was taken from the data-level
                // element before the first reassignment, so the walk over sibling sections is
                // unaffected.
                foreach (Object categoryLvlXEle in xEle.Elements())
                {
                    xEle = (XElement)categoryLvlXEle;
                    // Section names are matched exactly, including case and spellings such as
                    // Loyality.
                    switch (xEle.Name.ToString())
                    {
                        //Filling Editable Data
                        case "Header":
                            HeaderFillingValues(xEle, editMode);
                            break;
                        case "Products":
                            // The body filler depends on the current menu. Retail sales rows go
                            // through BodyFillingValues, and POS returns, matched by either the
                            // base or the current menu id, go through the returns filler. For any
                            // other menu no body rows are loaded, yet the two refresh calls below
                            // still run.
                            if (_menuItemId == Convert.ToInt32(MenuItemId.RetailSales))
                            {
                                BodyFillingValues(xEle);
                            }
                            else if (_baseMenuItemId == Convert.ToInt32(MenuItemId.POSReturns) || _menuItemId == Convert.ToInt32(MenuItemId.POSReturns))
                            {
                                BodyFillingValuesForPOSReturns(xEle);
                            }
                            // Refreshing after the rows are loaded lets the summary and the return
                            // bill discount reflect the body; a Header section placed after
                            // Products triggers no further refresh.
                            UpdateSummaryData();
                            UpdatePOSReturnsBillDisc();
                            break;
                        // Barcode rows are appended to the body list without clearing it, then the
                        // same two refreshes run.
                        case "ProductBarcodes":
                            ProductBarcodesFillingValues(xEle);
                            UpdateSummaryData();
                            UpdatePOSReturnsBillDisc();
                            break;
                        case "Collection":
                            CollectionValuesFillingProcess(xEle);
                            break;
                        case "ChargesDeductions":
                            ChargesDeductionsFillingValues(xEle);
                            break;
                        case "Summary":
                            ChargesDeductionsCollectionFillingProcess(xEle);
                            break;
                        case "PendingSetoff":
                            SetCreditVoucherPendingId(xEle);
                            break;
                        // Exchange rows replace the exchange list, and the exchange totals are
                        // refreshed afterwards.
                        case "Exchange":
                            ExchangeProductsDataFilling(xEle);
                            UpdateExchangeSummaryData();
                            break;
                        case "LR":
                            RedimValueFilling(xEle);
                            break;
                        case "LRGain":
                            GainValueFilling(xEle);
                            break;
                        case "Loyality":
                            LoyalityPointsFilling(xEle);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the card number, redeemed points and available points from each child element;
        /// with several children the last one's values remain. Every child needs all three
        /// attributes, since .Value on a missing attribute throws NullReferenceException and a
        /// non-numeric points string makes Convert.ToDecimal throw FormatException. CardNo is also
        /// written by the LR and LRGain sections, so whichever of those sections comes last in the
        /// XML decides it.
        /// </summary>
        private void LoyalityPointsFilling(XElement XEle)
        {
            foreach (XElement processXele in XEle.Elements())
            {
                _headerData.CardNo = Convert.ToString(processXele.Attribute("LCardNo").Value);
                _summaryData.RedimLoyalityPoints = Convert.ToDecimal(processXele.Attribute("RedimPoints").Value);
                _summaryData.AvailableLoyalityPoints = Convert.ToDecimal(processXele.Attribute("AvailablePoints").Value);
            }
        }

        /// <summary>
        /// Builds one body row per ProductsBarcodesData child and appends it to _bodyDataSource
        /// without clearing, so rows loaded earlier from a Products section stay in front of these.
        /// StyleNo, BatchId and MRP are optional and keep their defaults when absent; the other
        /// attributes read here must be present.
        /// </summary>
        private void ProductBarcodesFillingValues(XElement headerXEle)
        {
            foreach (Object headerColumnLvlXEle in headerXEle.Elements())
            {
                XElement headerColumnLvlXEle1 = (XElement)headerColumnLvlXEle;

                if (headerColumnLvlXEle1.Name.ToString() == "ProductsBarcodesData")
                {
                    RetailSalesInvoicesBodyData data = new RetailSalesInvoicesBodyData(this);
                    data.Product = lh.GetItemMstData(headerColumnLvlXEle1.Attribute("ProductId").Value);
                    data.Barcode = headerColumnLvlXEle1.Attribute("Barcode").Value;
                    data.Color = lh.GetCommonMstData(headerColumnLvlXEle1.Attribute("ColorId").Value);
                    data.ProductBrand = lh.GetCommonMstData(headerColumnLvlXEle1.Attribute("BrandId").Value);
                    data.Size = lh.GetCommonMstData(headerColumnLvlXEle1.Attribute("SizeId").Value);
                    data.ProductCategory = lh.GetCommonMstData(headerColumnLvlXEle1.Attribute("CategoryId").Value);
                    data.ProductSubCategory = lh.GetCommonMstData(headerColumnLvlXEle1.Attribute("SubCategoryId").Value);
                    data.ProductType = lh.GetCommonMstData(headerColumnLvlXEle1.Attribute("TypeId").Value);
                    data.ProductSubType = lh.GetCommonMstData(headerColumnLvlXEle1.Attribute("SubTypeId").Value);
                    data.ProductStyle = lh.GetCommonMstData(headerColumnLvlXEle1.Attribute("StyleId").Value);
                    if (headerColumnLvlXEle1.Attribute("StyleNo") != null)
                    {
                        data.StyleNo = headerColumnLvlXEle1.Attribute("StyleNo").Value;
                    }
                    if (headerColumnLvlXEle1.Attribute("BatchId") != null)
                    {
                        data.BatchId = Convert.ToInt64(headerColumnLvlXEle1.Attribute("BatchId").Value);
                    }
                    data.ProductVariant = lh.GetCommonMstData(headerColumnLvlXEle1.Attribute("VariantId").Value);
                    data.Qty = Convert.ToDecimal(headerColumnLvlXEle1.Attribute("Qty").Value);
                    if (headerColumnLvlXEle1.Attribute("MRP") != null)
                    {
                        data.MRP = Convert.ToDecimal(headerColumnLvlXEle1.Attribute("MRP").Value);
                    }
                    data.Rate = Convert.ToDecimal(headerColumnLvlXEle1.Attribute("Rate").Value);
                    // Unit and the stored money figures (Gross, discount, VAT, Net) come from
                    // ProductsData grandchildren two levels below the barcode element. If several
                    // exist the last one wins, and if none exist those fields keep their defaults.
                    foreach (Object headerRowElementLvlXEle in headerColumnLvlXEle1.Elements().Elements())
                    {
                        XElement headerRowElementLvlXEle1 = (XElement)headerRowElementLvlXEle;
                        if (headerRowElementLvlXEle1.Name.ToString() == "ProductsData")
                        {
                            data.Unit = lh.GetCommonMstData(headerRowElementLvlXEle1.Attribute("UnitId").Value);
                            data.Gross = Convert.ToDecimal(headerRowElementLvlXEle1.Attribute("Gross").Value);
                            data.DiscRate = Convert.ToDecimal(headerRowElementLvlXEle1.Attribute("DiscRate").Value);
                            data.Disc = Convert.ToDecimal(headerRowElementLvlXEle1.Attribute("Disc").Value);
                            data.VATRate = Convert.ToDecimal(headerRowElementLvlXEle1.Attribute("VATRate").Value);
                            data.VAT = Convert.ToDecimal(headerRowElementLvlXEle1.Attribute("VAT").Value);
                            data.Net = Convert.ToDecimal(headerRowElementLvlXEle1.Attribute("Net").Value);
                        }
                    }
                    // The row is added even when no ProductsData grandchild was found.
                    _bodyDataSource.Add(data);
                }
            }
        }

        /// <summary>
        /// Loads a product image for the row's barcode only when the login option
        /// EnableBarcodeImage is set; otherwise the row's Image is left as it is. The request is a
        /// small XML element carrying the barcode, sent with the GetImageByBarcode transaction
        /// type.
        /// </summary>
        void BarcodeImageFillingProcess(RetailSalesInvoicesBodyData data)
        {
            if (LoginUserOptions.EnableBarcodeImage)
            {
                XElement processXEle = new XElement("Image",
                    new XElement("ImageData",
                    new XAttribute("Barcode", data.Barcode)));
                DataTable Datatable = dch.GetDataTableForWithoutXMLQueries(SPName.SPGetXMLData.ToString(), processXEle, TransType.GetImageByBarcode.ToString());
                if (Datatable != null && Datatable.Rows != null && Datatable.Rows.Count > 0)
                {
                    foreach (DataRow dr in Datatable.Rows)
                    {
                        // The first column holds bytes that are read as UTF-16 text containing
                        // Base64 and then decoded; for example, four Base64 characters decode to
                        // three image bytes. A string that is not valid Base64 makes
                        // Convert.FromBase64String throw FormatException.
                        Byte[] bits = (Byte[])dr[0];
                        if (bits != null)
                        {
                            string decodedString = Encoding.Unicode.GetString(bits);
                            byte[] decodedByteArray = Convert.FromBase64String(decodedString);
                            // An empty decode leaves the previous Image in place; when several
                            // rows come back, the last non-empty one is kept.
                            if (decodedByteArray != null && decodedByteArray.Count() > 0)
                            {
                                data.Image = decodedByteArray;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the exchange list with one RetailExchangeData per child element. Attributes
        /// that are checked for null keep the row's defaults when absent.
        /// </summary>
        private void ExchangeProductsDataFilling(XElement XEle)
        {
            _exchangebodyDataSource.Clear();
            foreach (XElement processXele in XEle.Elements())
            {
                RetailExchangeData _data = new RetailExchangeData();
                if (processXele.Attribute("VoucherNo") != null)
                    _data.VoucherNo = processXele.Attribute("VoucherNo").Value;
                if (processXele.Attribute("Barcode") != null)
                    _data.Barcode = processXele.Attribute("Barcode").Value;
                if (processXele.Attribute("ProductId") != null)
                    _data.Product = lh.GetItemMstData(processXele.Attribute("ProductId").Value);
                _data.Description = _data.Product.Description;
                if (processXele.Attribute("ExecutiveId") != null)
                    _data.Executive = lh.GetCommonMstData(processXele.Attribute("ExecutiveId").Value);
                if (processXele.Attribute("ColorId") != null)
                    _data.Color = lh.GetCommonMstData(processXele.Attribute("ColorId").Value);
                if (processXele.Attribute("SizeId") != null)
                    _data.Size = lh.GetCommonMstData(processXele.Attribute("SizeId").Value);
                if (processXele.Attribute("IssuedQty") != null)
                    _data.IssuedQty = Convert.ToDecimal(processXele.Attribute("IssuedQty").Value);
                if (processXele.Attribute("ReturnedQty") != null)
                    _data.ReturnedQty = Convert.ToDecimal(processXele.Attribute("ReturnedQty").Value);
                if (processXele.Attribute("Qty") != null)
                    _data.Qty = Convert.ToDecimal(processXele.Attribute("Qty").Value);
                // A negative stored quantity is flipped, so -2 becomes 2. PreviousQty then records
                // that positive figure as the row's starting quantity.
                if (_data.Qty < 0)
                {
                    _data.Qty = -_data.Qty;
                }
                _data.PreviousQty = _data.Qty;
                if (processXele.Attribute("CF") != null)
                    _data.CF = Convert.ToDecimal(processXele.Attribute("CF").Value);
                if (processXele.Attribute("Rate") != null)
                    _data.Rate = Convert.ToDecimal(processXele.Attribute("Rate").Value);
                if (processXele.Attribute("DiscRate") != null)
                    _data.DiscRate = Convert.ToDecimal(processXele.Attribute("DiscRate").Value);
                if (processXele.Attribute("VATRate") != null)
                    _data.VATRate = Convert.ToDecimal(processXele.Attribute("VATRate").Value);
                if (processXele.Attribute("CSTRate") != null)
                    _data.CSTRate = Convert.ToDecimal(processXele.Attribute("CSTRate").Value);
                if (processXele.Attribute("STRate") != null)
                    _data.STRate = Convert.ToDecimal(processXele.Attribute("STRate").Value);
                // The stored BillDisc is divided by the quantity to give a per-unit figure; for
                // example, BillDisc 30 with Qty 3 gives 10. The Qty > 0 guard avoids decimal
                // division by zero, which throws DivideByZeroException, and leaves the per-unit
                // value at its default when the quantity is zero.
                if (_data.Qty > 0)
                {
                    if (processXele.Attribute("BillDisc") != null)
                        _data.BillDiscAfterNetPerQty = Convert.ToDecimal(processXele.Attribute("BillDisc").Value) / _data.Qty;
                }
                _exchangebodyDataSource.Add(_data);
            }
        }

        /// <summary>
        /// Copies the card number, points and redeemed points into the header from each child. The
        /// last child wins, and all three attributes must be present.
        /// </summary>
        private void RedimValueFilling(XElement XEle)
        {
            foreach (XElement processXele in XEle.Elements())
            {
                _headerData.CardNo = Convert.ToString(processXele.Attribute("CardNo").Value);
                _headerData.Points = Convert.ToDecimal(processXele.Attribute("Points").Value);
                _headerData.RedimPoints = Convert.ToDecimal(processXele.Attribute("RedimPoints").Value);
            }

        }

        /// <summary>
        /// Follows the same pattern for gains: the Value attribute feeds GainValue and Points feeds
        /// GainPoints, with the last child winning.
        /// </summary>
        private void GainValueFilling(XElement XEle)
        {
            foreach (XElement processXele in XEle.Elements())
            {
                _headerData.CardNo = Convert.ToString(processXele.Attribute("CardNo").Value);
                _headerData.GainValue = Convert.ToDecimal(processXele.Attribute("Value").Value);
                _headerData.GainPoints = Convert.ToDecimal(processXele.Attribute("Points").Value);
            }
        }

        /// <summary>
        /// Keeps the PendingId of the last child; an id outside the Int64 range makes
        /// Convert.ToInt64 throw OverflowException.
        /// </summary>
        private void SetCreditVoucherPendingId(XElement XEle)
        {
            foreach (XElement processXele in XEle.Elements())
            {
                _summaryData.PendingId = Convert.ToInt64(processXele.Attribute("PendingId").Value);
            }
        }


        /// <summary>
        /// Reads each header child in order, so with more than one child the later one overwrites
        /// the earlier values. Several header attributes feed properties under other names, as set
        /// below. Each lookup is given the list to search, such as BranchList or PartyList.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, Boolean editMode)
        {
            foreach (Object headerColumnLvlXEle in headerXEle.Elements())
            {
                XElement headerColumnLvlXEle1 = (XElement)headerColumnLvlXEle;

                // Without edit mode the id is zeroed, so the filled header is not tied to the
                // stored transaction.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerColumnLvlXEle1.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                _headerData.Date = Convert.ToDateTime(headerColumnLvlXEle1.Attribute("Date").Value);
                // AmountReturn is read from BEDAccountId and must be an Int32 string; a fraction
                // such as 2.5 makes Convert.ToInt32 throw FormatException.
                _summaryData.AmountReturn = Convert.ToInt32(headerColumnLvlXEle1.Attribute("BEDAccountId").Value);
                _headerData.Branch = lh.GetPartyMstDataByGivenList(headerColumnLvlXEle1.Attribute("BranchId").Value, BranchList);
                _headerData.Location = lh.GetCommonMstDataByGivenList(headerColumnLvlXEle1.Attribute("LocationId").Value, LocationList);
                // The storage bin is optional. When it is present, its Id is also kept in
                // EditBinId, which needs the lookup to return an object.
                if (headerColumnLvlXEle1.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerColumnLvlXEle1.Attribute("BinId").Value, StorageBinList);

                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                _headerData.Party = lh.GetPartyMstDataByGivenList(headerColumnLvlXEle1.Attribute("AccountId").Value, PartyList);
                _headerData.SalesAccount = lh.GetPartyMstDataByGivenList(headerColumnLvlXEle1.Attribute("ContraAccountId").Value, SalesAccountList);
                _headerData.TaxClass = lh.GetCommonMstDataByGivenList(headerColumnLvlXEle1.Attribute("TaxClassId").Value, TaxClassList);
                _headerData.CashAccount = lh.GetCommonMstDataByGivenList(headerColumnLvlXEle1.Attribute("TransporterId").Value, CashAccountList);
                _headerData.PriceList = lh.GetCommonMstDataByGivenList(headerColumnLvlXEle1.Attribute("PriceListId").Value, PriceListList);
                if (headerColumnLvlXEle1.Attribute("ProjectId") != null)
                {
                    _headerData.Scheme = lh.GetCommonMstDataByGivenList(headerColumnLvlXEle1.Attribute("ProjectId").Value, SchemesList);
                }

                // AreaId carries an integer flag: any nonzero value such as "1" makes AgainstInvNo
                // true, and "0" makes it false; a non-integer string throws. It is read before
                // MRVNoId below, which depends on it.
                if (headerColumnLvlXEle1.Attribute("AreaId") != null)
                {
                    _summaryData.AgainstInvNo = Convert.ToBoolean(Convert.ToInt32(headerColumnLvlXEle1.Attribute("AreaId").Value));
                }
                _headerData.Remarks = headerColumnLvlXEle1.Attribute("Remarks").Value;
                // Each of these single-line fields is optional. LRDate feeds MarriageAnniversary
                // and DepartmentId feeds WholeSaleBill, while Broker, Waybill, Vehicle and Driver
                // feed Address1, Description, Code and Address2.
                if (headerColumnLvlXEle1.Attribute("RefBillNo") != null) _headerData.RefBillNo = headerColumnLvlXEle1.Attribute("RefBillNo").Value;
                if (headerColumnLvlXEle1.Attribute("RefBillDate") != null) _headerData.RefBillDate = Convert.ToDateTime(headerColumnLvlXEle1.Attribute("RefBillDate").Value);
                if (headerColumnLvlXEle1.Attribute("LRDate") != null) _headerData.MarriageAnniversary = Convert.ToDateTime(headerColumnLvlXEle1.Attribute("LRDate").Value);
                if (headerColumnLvlXEle1.Attribute("DepartmentId") != null) _summaryData.WholeSaleBill = Convert.ToInt32(headerColumnLvlXEle1.Attribute("DepartmentId").Value);
                if (headerColumnLvlXEle1.Attribute("Broker") != null) _headerData.Address1 = headerColumnLvlXEle1.Attribute("Broker").Value;
                if (headerColumnLvlXEle1.Attribute("Waybill") != null) _headerData.Description = headerColumnLvlXEle1.Attribute("Waybill").Value;
                if (headerColumnLvlXEle1.Attribute("Vehicle") != null) _headerData.Code = headerColumnLvlXEle1.Attribute("Vehicle").Value;
                if (headerColumnLvlXEle1.Attribute("Driver") != null) _headerData.Address2 = headerColumnLvlXEle1.Attribute("Driver").Value;
                // MrVNo is taken only when AgainstInvNo is true at this point. That flag comes
                // from AreaId in this header or, if that attribute is absent, from the value
                // already held in _summaryData.
                if (headerColumnLvlXEle1.Attribute("MRVNoId") != null)
                {
                    if (_summaryData.AgainstInvNo)
                        _headerData.MrVNo = headerColumnLvlXEle1.Attribute("MRVNoId").Value;
                }
                // TryParse sets outInt to 0 for a non-numeric value, so CreditBill becomes 0
                // instead of an exception being thrown.
                if (headerColumnLvlXEle1.Attribute("EdCessAccountId") != null)
                {
                    int.TryParse(headerColumnLvlXEle1.Attribute("EdCessAccountId").Value, out int outInt);
                    _summaryData.CreditBill = outInt;
                }
                if (headerColumnLvlXEle1.Attribute("SHEdCessAccountId") != null) _headerData.DiscStructure = lh.GetCommonMstDataByGivenList(headerColumnLvlXEle1.Attribute("SHEdCessAccountId").Value, DiscStructureList);
                // OrderVNoId is treated as a flag: 15 makes Inclusive true, while 0 or -1 makes it
                // false. When the attribute is absent, Inclusive is not touched.
                if (headerColumnLvlXEle1.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(headerColumnLvlXEle1.Attribute("OrderVNoId").Value) > 0)
                    {
                        _summaryData.Inclusive = true;
                    }
                    else
                    {
                        _summaryData.Inclusive = false;
                    }
                }

            }
        }

        /// <summary>
        /// Rebuilds the retail body list from ProductsData children, clearing it first so repeated
        /// loads do not duplicate rows; other child names are skipped.
        /// </summary>
        private void BodyFillingValues(XElement productsXEle)
        {
            _bodyDataSource.Clear();
            foreach (Object rowElementLvlXEle in productsXEle.Elements())
            {
                XElement rowXElement = (XElement)rowElementLvlXEle;

                if (rowXElement.Name.ToString() == "ProductsData")
                {
                    RetailSalesInvoicesBodyData data = new RetailSalesInvoicesBodyData(this);
                    // Description and Unit are taken from the product returned here, so the
                    // ProductId lookup must yield a product with BaseData for the next lines.
                    data.Product = lh.GetProductMstItemMstDataById(rowXElement.Attribute("ProductId").Value);
                    data.RNo = Convert.ToInt32(rowXElement.Attribute("RNo").Value);
                    // AgentId carries the referenced row number; a value TryParse cannot read
                    // leaves RefProductRNo at 0.
                    if (rowXElement.Attribute("AgentId") != null)
                    {
                        int.TryParse(rowXElement.Attribute("AgentId").Value, out int outArg);
                        data.RefProductRNo = outArg;
                    }
                    data.Description = data.Product.BaseData.Description;
                    data.Unit = data.Product.BaseUnit;
                    // Executive, sales account, colour and size are looked up only for ids above
                    // 0, and the first list entry with a matching Id is used; no match leaves the
                    // field unset. The colour and size set here are overwritten below if a
                    // ProductsBarcodesData element is present.
                    if (rowXElement.Attribute("ExecutiveId") != null && Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value) > 0)
                    {
                        List<CommonMstData> executiveinfo = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                        if (executiveinfo != null && executiveinfo.Count > 0)
                        {
                            data.Executive = executiveinfo[0];
                        }
                    }
                    if (rowXElement.Attribute("ContraAccountId") != null && Convert.ToInt64(rowXElement.Attribute("ContraAccountId").Value) > 0)
                    {
                        List<PartyMstData> salesAccountInfo = SalesAccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ContraAccountId").Value))).ToList();
                        if (salesAccountInfo != null && salesAccountInfo.Count > 0)
                        {
                            data.SalesAccount = salesAccountInfo[0];
                        }
                    }
                    if (rowXElement.Attribute("ColorId") != null && Convert.ToInt64(rowXElement.Attribute("ColorId").Value) > 0)
                    {
                        List<CommonMstData> colorinfo = ColorList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ColorId").Value))).ToList();
                        if (colorinfo != null && colorinfo.Count > 0)
                        {
                            data.Color = colorinfo[0];
                        }
                    }
                    if (rowXElement.Attribute("SizeId") != null && Convert.ToInt64(rowXElement.Attribute("SizeId").Value) > 0)
                    {
                        List<CommonMstData> sizeinfo = SizeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("SizeId").Value))).ToList();
                        if (sizeinfo != null && sizeinfo.Count > 0)
                        {
                            data.Size = sizeinfo[0];
                        }
                    }
                    // The scheme type is looked up for any ProjectId value, including 0; no match
                    // leaves SchemeType unset.
                    if (rowXElement.Attribute("ProjectId") != null)
                    {
                        List<MstType> schemeTypeInfo = SchemeTypeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ProjectId").Value))).ToList();
                        if (schemeTypeInfo != null && schemeTypeInfo.Count > 0)
                        {
                            data.SchemeType = schemeTypeInfo[0];
                        }
                    }
                    // PendingRaisedQty and ReturnBalance both start at the loaded quantity; for
                    // example, Qty 4 gives 4 and 4.
                    data.Qty = Convert.ToDecimal(rowXElement.Attribute("Qty").Value);
                    data.PendingRaisedQty = data.Qty;
                    data.ReturnBalance = data.Qty;
                    if (rowXElement.Attribute("TransporterId") != null)
                    {
                        data.Scheme = lh.GetCommonMstData(rowXElement.Attribute("TransporterId").Value);
                    }

                    if (rowXElement.Attribute("ServiceTax") != null)
                    {
                        data.AddlComm = Convert.ToDecimal(rowXElement.Attribute("ServiceTax").Value);
                    }
                    // Margin and PurchaseRate are read from the AddlDiscRate and AddlDisc
                    // attributes. These, along with the rate, MRP, discount, VAT and CST
                    // attributes, are required.
                    data.Margin = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                    data.PurchaseRate = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);
                    data.Rate = Convert.ToDecimal(rowXElement.Attribute("Rate").Value);
                    data.MRP = Convert.ToDecimal(rowXElement.Attribute("MRP").Value);
                    data.DiscRate = Convert.ToDecimal(rowXElement.Attribute("DiscRate").Value);
                    data.Disc = Convert.ToDecimal(rowXElement.Attribute("Disc").Value);
                    if (rowXElement.Attribute("BEDRate") != null) data.STRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                    data.VATRate = Convert.ToDecimal(rowXElement.Attribute("VATRate").Value);
                    data.CSTRate = Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value);
                    // AddlDuty is divided by the quantity to give a per-unit figure; for example,
                    // 12 over Qty 4 gives 3. A zero or negative quantity skips this step, which
                    // also avoids decimal division by zero.
                    if (data.Qty > 0)
                    {
                        if (rowXElement.Attribute("AddlDuty") != null) data.BillDiscAfterNetPerQty = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value) / data.Qty;
                    }
                    // Barcode details sit two levels below the row element. Their values replace
                    // the colour and size chosen from the lists above, and if several barcode
                    // elements exist the last one wins.
                    foreach (Object XElementLvlXEle in rowXElement.Elements().Elements())
                    {
                        XElement XElementLvlXEle1 = (XElement)XElementLvlXEle;

                        if (XElementLvlXEle1.Name.ToString() == "ProductsBarcodesData")
                        {
                            data.Barcode = XElementLvlXEle1.Attribute("Barcode").Value;
                            // Called right after Barcode is set, because the image request is
                            // keyed by that barcode.
                            BarcodeImageFillingProcess(data);
                            data.Color = lh.GetCommonMstData(XElementLvlXEle1.Attribute("ColorId").Value);
                            data.ProductBrand = lh.GetCommonMstData(XElementLvlXEle1.Attribute("BrandId").Value);
                            data.Size = lh.GetCommonMstData(XElementLvlXEle1.Attribute("SizeId").Value);
                            data.ProductCategory = lh.GetCommonMstData(XElementLvlXEle1.Attribute("CategoryId").Value);
                            data.ProductSubCategory = lh.GetCommonMstData(XElementLvlXEle1.Attribute("SubCategoryId").Value);
                            data.ProductType = lh.GetCommonMstData(XElementLvlXEle1.Attribute("TypeId").Value);
                            data.ProductSubType = lh.GetCommonMstData(XElementLvlXEle1.Attribute("SubTypeId").Value);
                            data.ProductStyle = lh.GetCommonMstData(XElementLvlXEle1.Attribute("StyleId").Value);
                            if (XElementLvlXEle1.Attribute("StyleNo") != null)
                            {
                                data.StyleNo = XElementLvlXEle1.Attribute("StyleNo").Value;
                            }
                            if (XElementLvlXEle1.Attribute("BatchId") != null)
                            {
                                data.BatchId = Convert.ToInt64(XElementLvlXEle1.Attribute("BatchId").Value);
                                // _againstTransId is a field shared across rows, so after the loop
                                // it holds the BatchId of the last barcode element that had one.
                                _againstTransId = Convert.ToInt64(XElementLvlXEle1.Attribute("BatchId").Value);
                            }
                            data.ProductVariant = lh.GetCommonMstData(XElementLvlXEle1.Attribute("VariantId").Value);
                        }
                    }

                    _bodyDataSource.Add(data);
                }
            }
        }

        #endregion
    }
}
