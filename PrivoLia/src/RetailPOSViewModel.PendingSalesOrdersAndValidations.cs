/*
 * Rebuilds point-of-sale body rows from an XML document of pending sales orders or multiple
 * deliveries, and runs the checks that decide whether a transaction can be saved.
 * BodyFillingValuesForPendingSalesOrders walks each ProductsData element whose PendingTypeId
 * matches the requested type. It resolves master data through lh, fills a RetailPOSBodyData and
 * appends it to _bodyDataSource. For multiple deliveries it also queries the database for the
 * order behind each delivery, and rolls quantities into _multipleDeliveriesDataSource per voucher.
 * The validation methods read _headerData, _bodyDataSource, _summaryData and LoginUserOptions and
 * report through return values, while the duplicate-product check also marks rows with ErrorLabel
 * and ToolTip.
 */
#region Using
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Xml.Linq;
using System.Data;
using System.Text.RegularExpressions;
#endregion

namespace PrivoLia
{
    public partial class RetailPOSViewModel
    {
        #region Functions

        /// <summary>
        /// Turns matching ProductsData children of productsXEle into body rows. ClearingRequired
        /// decides whether existing rows are discarded first or the new rows are appended after
        /// them. Attributes ProductId, ColorId, SizeId, ContraAccountId, CF, UnitId, Qty,
        /// QtyInBase, MRP, Rate, DiscRate, Disc, ExecutiveId and LineInfo are read without a null
        /// check, so a matching element lacking any of them throws NullReferenceException partway
        /// through. Rows already added by that point stay in _bodyDataSource.
        /// </summary>
        public void BodyFillingValuesForPendingSalesOrders(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired)
            {
                // Without clearing, loading the same document twice leaves every matching row in
                // the grid twice.
                _bodyDataSource.Clear();
            }

            int i = 0;
            RetailPOSBodyData data;
            // The enumerator is wrapped in using so it is disposed even when a conversion below
            // throws.
            using (var p = productsXEle.Elements().GetEnumerator())
            {
                while (p.MoveNext())
                {
                    XElement productsDataXEle = p.Current;
                    i = i + 1;
                    // Children with any other element name are skipped silently.
                    if (productsDataXEle.Name.ToString() == "ProductsData")
                    {
                        // Both sides are compared as integers, so the attribute must hold the
                        // enum's numeric value; a non-numeric value throws FormatException. Rows
                        // of other pending types in the same document are ignored.
                        if (productsDataXEle.Attribute("PendingTypeId") != null && Convert.ToInt32(pendingType).Equals(Convert.ToInt32(productsDataXEle.Attribute("PendingTypeId").Value)))
                        {
                            data = new RetailPOSBodyData(this);
                            // isSchemeApply stays false while the row's fields are assigned below
                            // and is switched to true only once the row is complete.
                            data.isSchemeApply = false;
                            

                            // The in-memory ProductList is searched first by the numeric
                            // ProductId, and the first match is used. Only when nothing matches is
                            // the product fetched from the database by the raw attribute string.
                            var checkingInDataSource = ProductList.Where(x => x.Id.Equals(Convert.ToInt64(productsDataXEle.Attribute("ProductId").Value))).ToList();
                           
                            if (checkingInDataSource != null && checkingInDataSource.Count > 0)
                            {
                                data.Product = checkingInDataSource[0];
                            }
                            else
                            {
                                data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                            }
                            data.Description = data.Product.Description;
                            data.ProductGroup = data.Product.Group.Name;
                            data.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                            data.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);
                            // ContraAccountId gives the row its own sales account; when the lookup
                            // yields Id 0 the header's sales account is used instead.
                            data.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                            if (data.SalesAccount.Id == 0)
                            {
                                data.SalesAccount = _headerData.SalesAccount;
                            }
                            data.PendingTypeId = Convert.ToInt32(pendingType);
                            data.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                            if (productsDataXEle.Attribute("PendingId") != null)
                            {
                                // The same PendingId value is stored twice, as PendingId and as
                                // AgainstRNo.
                                data.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                                data.AgainstRNo = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                            }
                            // For Multiple Deliveries
                            if (pendingType.Equals(PendingType.PendingSalesOrders))
                            {
                                // For pending sales orders the voucher attributes go straight into
                                // the PendingOrder* fields, since the document row is itself the
                                // order.
                                if (productsDataXEle.Attribute("PendingVNo") != null)
                                {
                                    data.PendingOrderVNo = productsDataXEle.Attribute("PendingVNo").Value;
                                }
                                if (productsDataXEle.Attribute("PendingVNoDate") != null)
                                {
                                    data.PendingOrderDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                                }
                                if (productsDataXEle.Attribute("RefBillNo") != null)
                                {
                                    data.PendingOrderRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                                }
                                if (productsDataXEle.Attribute("RefBillDate") != null)
                                {
                                    data.PendingOrderRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                                }
                                if (productsDataXEle.Attribute("AgentId") != null)
                                {
                                    // The agent is written to the shared header, not the row, so
                                    // with several rows carrying AgentId the last one processed
                                    // wins.
                                    _headerData.Agent = lh.GetCommonMstData(productsDataXEle.Attribute("AgentId").Value);
                                }
                            }
                            else if (pendingType.Equals(PendingType.MultipleDeliveries))
                            {
                                // For multiple deliveries the same attributes describe the
                                // delivery voucher and go into the Pending* fields; the
                                // PendingOrder* fields are filled below from a database lookup
                                // instead.
                                if (productsDataXEle.Attribute("PendingVNo") != null)
                                {
                                    data.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
                                }
                                if (productsDataXEle.Attribute("PendingVNoDate") != null)
                                {
                                    data.PendingDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                                }
                                if (productsDataXEle.Attribute("RefBillNo") != null)
                                {
                                    data.PendingRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                                }
                                if (productsDataXEle.Attribute("RefBillDate") != null)
                                {
                                    data.PendingRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                                }

                                // One database call is made per delivery row, even when several
                                // rows share a PendingVNo. A row without PendingVNo passes null,
                                // which GetPendingOrdersList rejects when it builds its
                                // XAttribute.
                                XElement multipleDeliveriesXEle = GetPendingOrdersList(data.PendingVNo, pendingType);
                                if (multipleDeliveriesXEle != null)
                                {
                                    // The lookup's children are matched to this row by an equal
                                    // RNo attribute and only the first match is used. This row and
                                    // every child must carry RNo, or the comparison throws.
                                    var list = multipleDeliveriesXEle.Elements().Where(x => x.Attribute("RNo").Value.Equals(productsDataXEle.Attribute("RNo").Value)).ToList();
                                    if (list != null && list.Count > 0)
                                    {
                                        if (list[0].Attribute("PendingVNo") != null)
                                        {
                                            data.PendingOrderVNo = list[0].Attribute("PendingVNo").Value;
                                        }
                                        if (list[0].Attribute("PendingVNoDate") != null)
                                        {
                                            data.PendingOrderDate = list[0].Attribute("PendingVNoDate").Value;
                                        }
                                        if (list[0].Attribute("RefBillNo") != null)
                                        {
                                            data.PendingOrderRefBillNo = list[0].Attribute("RefBillNo").Value;
                                        }
                                        if (list[0].Attribute("RefBillDate") != null)
                                        {
                                            data.PendingOrderRefBillDate = list[0].Attribute("RefBillDate").Value;
                                        }                                        
                                    }
                                }
                            }
                            if(productsDataXEle.Attribute("PendingQty") != null)
                            {
                                // Quantities arrive in base units and are divided by CF, e.g.
                                // PendingQty 24 with CF 12 gives 2. A CF of 0 throws
                                // DivideByZeroException here and at the balance line.
                                data.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value) / data.CF;
                            }
                            if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                            {
                                data.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value) / data.CF;
                            }
                            
                            data.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                            // Any balance left on the order wins over the document's own Qty. Qty
                            // takes the CF-divided balance and QtyInBase that times CF. Only when
                            // the balance is zero or missing are the Qty and QtyInBase attributes
                            // read as given.
                            if(data.PendingBalanceQty > 0)
                            {
                                // Worked case: a PendingBalanceQty attribute of 36 with CF 12
                                // gives 3 here, and QtyInBase returns to 36.
                                data.Qty = data.PendingBalanceQty;
                                data.QtyInBase = data.PendingBalanceQty * data.CF;
                            }
                            else
                            {
                                data.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                                data.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                            }
                            
                            data.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                            data.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                            // MRPAmount follows the chosen Qty, e.g. Qty 3 at MRP 100 gives 300.
                            data.MRPAmount = data.Qty * data.MRP;
                            data.MRPMinusRate = data.MRP - data.Rate;
                            // Gross is not read from the XML here; its value comes from
                            // RetailPOSBodyData as it stands after Qty and Rate have been set.
                            data.MRPAmountMinusGross = data.MRPAmount - data.Gross;
                            data.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                            data.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                            // The five tax rates are optional; an absent attribute leaves that
                            // rate at whatever RetailPOSBodyData already holds.
                            if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                            {
                                data.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
                            }
                            if (productsDataXEle.Attribute("EdCessRate") != null)
                            {
                                data.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                            }
                            if (productsDataXEle.Attribute("SHEdCessRate") != null)
                            {
                                data.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value);
                            }
                            if (productsDataXEle.Attribute("VATRate") != null)
                            {
                                data.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                            }
                            if (productsDataXEle.Attribute("CSTRate") != null)
                            {
                                data.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value);
                            }
                            data.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);

                            // LineInfo doubles as the row's barcode.
                            data.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                            data.Barcode = data.LineInfo;

                            // Narration1
                            if (productsDataXEle.Attribute("Narration1") != null) data.Narration1 = productsDataXEle.Attribute("Narration1").Value;

                            // With RMA enabled, each child element of the row can override the
                            // product attributes read above. The children are processed in
                            // document order, so when several carry the same attribute the last
                            // one wins.
                            if (LoginUserOptions.EnableRMA)
                            {
                                if (productsDataXEle.HasElements)
                                {
                                    foreach (XElement serialNos in productsDataXEle.Elements())
                                    {
                                        if (serialNos.Attribute("ColorId") != null) data.Color = lh.GetCommonMstData(serialNos.Attribute("ColorId").Value);
                                        if (serialNos.Attribute("SizeId") != null) data.Size = lh.GetCommonMstData(serialNos.Attribute("SizeId").Value);
                                        if (serialNos.Attribute("BrandId") != null) data.Brand = lh.GetCommonMstData(serialNos.Attribute("BrandId").Value);
                                        if (serialNos.Attribute("CategoryId") != null) data.Category = lh.GetCommonMstData(serialNos.Attribute("CategoryId").Value);
                                        if (serialNos.Attribute("SubCategoryId") != null) data.SubCategory = lh.GetCommonMstData(serialNos.Attribute("SubCategoryId").Value);
                                        if (serialNos.Attribute("ConsignmentNo") != null) data.ConsignmentNo = serialNos.Attribute("ConsignmentNo").Value;
                                        if (serialNos.Attribute("PartNo2") != null) data.PartNo2 = serialNos.Attribute("PartNo2").Value;
                                        if (serialNos.Attribute("PRate") != null)
                                        {
                                            data.PRate = Convert.ToDecimal(serialNos.Attribute("PRate").Value);
                                        }
                                        if (serialNos.Attribute("SalesRate") != null)
                                        {
                                            data.SalesRate = Convert.ToDecimal(serialNos.Attribute("SalesRate").Value);
                                        }
                                        if (serialNos.Attribute("RatioWithVAT") != null)
                                        {
                                            data.RatioWithVAT = Convert.ToDecimal(serialNos.Attribute("RatioWithVAT").Value);
                                        }
                                        if (serialNos.Attribute("RatioWithoutVAT") != null)
                                        {
                                            data.RatioWithoutVAT = Convert.ToDecimal(serialNos.Attribute("RatioWithoutVAT").Value);
                                        }
                                        if (serialNos.Attribute("CurrencyId") != null)
                                        {
                                            data.Currency = lh.GetCommonMstData(serialNos.Attribute("CurrencyId").Value);
                                        }
                                        if (serialNos.Attribute("ExchangeRate") != null)
                                        {
                                            data.ExchangeRate = Convert.ToDecimal(serialNos.Attribute("ExchangeRate").Value);
                                        }
                                        if (serialNos.Attribute("ExpiryDate") != null)
                                        {
                                            // Convert.ToDateTime parses with the current culture;
                                            // ExpiryDateString is then taken from the formatted
                                            // ExpiryDateAsddMMyyyy property.
                                            data.ExpiryDate = Convert.ToDateTime(serialNos.Attribute("ExpiryDate").Value);
                                            data.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                                        }
                                        if (serialNos.Attribute("MarginRate") != null)
                                        {
                                            data.MarginPercentage = Convert.ToDecimal(serialNos.Attribute("MarginRate").Value);
                                        }
                                        if (serialNos.Attribute("RackId") != null) data.Rack = lh.GetCommonMstData(serialNos.Attribute("RackId").Value);
                                        if (serialNos.Attribute("StyleNo") != null) data.StyleNo = serialNos.Attribute("StyleNo").Value;
                                        if (serialNos.Attribute("UPLUG") != null) data.UPLUG = Convert.ToInt32(serialNos.Attribute("UPLUG").Value);
                                    }
                                }
                            }
                            // Stock balance is taken for the header's branch, location and storage
                            // bin, so those header references must already be set before loading.
                            data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id,_headerData.Location.Id, _headerData.StorageBin.Id, data.Product);

                            // Runs once every field of the row has been set, because it reads the
                            // row's Qty and Net.
                            if (pendingType.Equals(PendingType.MultipleDeliveries))
                                FillingForMultipleDeliveriesVoucherDetails(data);

                            data.isSchemeApply = true;

                            _bodyDataSource.Add(data);
                        }

                       
                    }
                }
            }            
        }

        /// <summary>
        /// Asks the SP_GetMCPVNoList stored procedure for the order lines behind a delivery
        /// voucher, sending a Voucher/VoucherData element with the voucher number and the
        /// AccountingPOS menu item id. Any pending type other than MultipleDeliveries returns null
        /// without a database call. An empty or null result also yields null, which the caller
        /// treats as no order details.
        /// </summary>
        private XElement GetPendingOrdersList(string voucherNo, PendingType pendingType)
        {
            XElement multipleDeliveriesXEle = null;
            if (pendingType.Equals(PendingType.MultipleDeliveries))
            {
                XElement VoucherXEle = new XElement("Voucher");
                XElement VoucherDataXEle = new XElement("VoucherData",
                    new XAttribute("VoucherNo", voucherNo),
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccountingPOS)));
                VoucherXEle.Add(VoucherDataXEle);
                string result = new DataConnHelper().GetResultFromDataBase(SPName.SP_GetMCPVNoList.ToString(), VoucherXEle, TransType.Select.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    // XElement.Parse throws XmlException if the returned text is not well-formed
                    // XML.
                    multipleDeliveriesXEle = XElement.Parse(result);
                }
                else
                {
                    multipleDeliveriesXEle = null;
                }
            }
            return multipleDeliveriesXEle;
        }

        /// <summary>
        /// Accumulates delivery totals per voucher number, compared case-insensitively through
        /// ToLower. For example, two rows on voucher "d1" and "D1" with Qty 2 and 3 end up as one
        /// entry with Qty 5 and their Net values summed. A null PendingVNo on the row, or a null
        /// VoucherNo in the list, throws on ToLower.
        /// </summary>
        private void FillingForMultipleDeliveriesVoucherDetails(RetailPOSBodyData data)
        {
            if(_multipleDeliveriesDataSource != null && _multipleDeliveriesDataSource.Count > 0)
            {
                var list = _multipleDeliveriesDataSource.Where(x=>x.VoucherNo.ToLower().Equals(data.PendingVNo.ToLower())).ToList();
                if(list != null && list.Count > 0)
                {
                    // Only the first entry with a matching voucher is updated, so totals never
                    // spread across duplicate entries.
                    list[0].Qty = list[0].Qty + data.Qty;
                    list[0].Net = list[0].Net + data.Net;
                }
                else
                {
                    FillingDeliveriesData(data);
                }
            }
            else
            {
                FillingDeliveriesData(data);
            }
        }

        /// <summary>
        /// Starts a new voucher entry seeded with this row's Qty and Net; later rows on the same
        /// voucher are added to it by FillingForMultipleDeliveriesVoucherDetails.
        /// </summary>
        private void FillingDeliveriesData(RetailPOSBodyData data)
        {
            AccountingPOSMCPVNOBodyData values = new AccountingPOSMCPVNOBodyData();
            values.VoucherNo = data.PendingVNo;
            values.Qty = data.Qty;
            values.Net = data.Net;
            _multipleDeliveriesDataSource.Add(values);
        }

        #region CreditVoucher Functions

        /// <summary>
        /// Copies the credit vouchers into the summary as one comma-joined number string and a
        /// total amount, e.g. vouchers A and B worth 100 and 50 give "A,B" and 150. With no
        /// vouchers both summary fields are reset to empty and 0, so stale values never remain.
        /// </summary>
        public void AssignCreditVoucherAndAmountToSummaryField()
        {
            if(_creditVoucherDataSource != null && _creditVoucherDataSource.Count > 0)
            {
                int Count = 0;
                _summaryData.CreditVoucherNo = string.Empty;
                foreach ( var data in  _creditVoucherDataSource)
                {
                    Count = Count + 1;
                    // Count below the list size means a later voucher follows, so a comma is
                    // appended; the last voucher gets none, leaving no trailing comma.
                    if (Count < _creditVoucherDataSource.Count)
                       _summaryData.CreditVoucherNo = _summaryData.CreditVoucherNo + data.CreditVoucher + ",";
                    else
                       _summaryData.CreditVoucherNo = _summaryData.CreditVoucherNo + data.CreditVoucher;
                }
                _summaryData.CreditVoucherAmount = _creditVoucherDataSource.Sum(x => x.CreditVoucherAmount);
            }
            else
            {
                _summaryData.CreditVoucherNo = string.Empty;
                _summaryData.CreditVoucherAmount = 0;
            }
        }
        #endregion

        #region Validation Functions
        /// <summary>
        /// The header is valid only when the date string is non-empty and all eight master
        /// references (branch, location, bin, party and four accounts) are set with Id &gt; 0. The
        /// null checks come first so that the Id reads below cannot throw.
        /// </summary>
        public bool TransactionValidForSaveInAccountingPOS()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null &&
                _headerData.Location != null && _headerData.StorageBin != null && _headerData.Party != null &&
                _headerData.SalesAccount != null && _headerData.CashAccount != null &&
                _headerData.CardAccount != null && _headerData.ExSalesAccount != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.Party.Id > 0 &&
                   _headerData.SalesAccount.Id > 0 && _headerData.CashAccount.Id > 0 &&
                   _headerData.CardAccount.Id > 0 && _headerData.ExSalesAccount.Id > 0)
                {
                    return true;
                }
            }            
            return false;
        }
        /// <summary>
        /// Returns true only when there is at least one row and every row has a product with Id
        /// &gt; 0 and a positive Qty. The loop stops at the first failing row. An empty grid
        /// returns false.
        /// </summary>
        public bool BodyValidation()
        {
            bool result = false;
            if(_bodyDataSource.Count > 0)
            {
                foreach (var data in _bodyDataSource)
                {
                    if (data.Product.Id > 0 && data.Qty > 0)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                        return result;
                    }
                }
            }           

            return result;
        }
        /// <summary>
        /// Collection passes when the seven tender amounts together reach the bill; an exact match
        /// counts. E.g. Cash 500 and Card 300 against a BillValue of 800 passes.
        /// </summary>
        public bool CollectionValidationForPOS()
        {
            if ((_summaryData.Cash + _summaryData.Card + _summaryData.ExchangeAmount + _summaryData.CreditVoucherAmount + _summaryData.RedimValue + _summaryData.CouponsAmount + _summaryData.GiftVoucherAmount) >= _summaryData.BillValue)
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Gift vouchers may not exceed the bill value. A zero or negative gift voucher amount
        /// always passes.
        /// </summary>
        public bool GiftVouchersAmountValidationForPOS()
        {
            if(_summaryData.GiftVoucherAmount > 0)
            {
                if (_summaryData.GiftVoucherAmount <= _summaryData.BillValue) return true;
                else return false;
            }            
            else return true;
        }
        /// <summary>
        /// Lists the products whose stock would be short after this sale; the list is empty when
        /// neither negative-stock option is on. Non-inventory rows are never checked. Each product
        /// appears at most once, matched by product name.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> NegativeBalancesDataSource = new List<NegativeBalancesData>();
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                NegativeBalancesData values;
                foreach (var data in _bodyDataSource)
                {
                    if (!data.IsNonInventory)
                    {
                        decimal BalQty = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                        decimal BalQtyInCase = 0;
                        decimal TransQty = 0;
                        // Under RMA, serial-number barcode products are checked row by row against
                        // the row's own Qty. Every other product is checked on the total QtyInBase
                        // of all its rows, so split rows of one product are judged together.
                        if (LoginUserOptions.EnableRMA == true && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct) == true)
                        {
                            TransQty = data.Qty;
                            BalQtyInCase = data.PendingRaisedQty;
                        }
                        else
                        {
                            TransQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.QtyInBase);
                            BalQtyInCase = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                        }
                        data.Balance = BalQty;
                        // When the sale is edited in the bin its stock was taken from, the
                        // quantity raised earlier is added back to the balance, since it is this
                        // document's own stock. E.g. a balance of 5, 2 raised earlier and rows
                        // totalling 8 gives 7, which is below 8 and is flagged.
                        if (_headerData.StorageBin != null && _headerData.StorageBin.Id == _headerData.EditBinId)
                        {
                            data.Balance = data.Balance + data.PendingRaisedQty; // balance + editing stock = actual balance
                            BalQty = BalQty + BalQtyInCase;
                        }

                        // A product is short when its adjusted balance is already negative or
                        // smaller than the quantity this sale takes.
                        if (!data.IsNonInventory && (BalQty < 0 || BalQty < TransQty))
                        {
                            if (NegativeBalancesDataSource != null && NegativeBalancesDataSource.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                            {
                                values = new NegativeBalancesData();
                                values.Product = data.Product.Name;
                                values.Description = data.Product.Description;
                                NegativeBalancesDataSource.Add(values);
                            }
                        }
                    }
                }
            }
            return NegativeBalancesDataSource;
        }

        /// <summary>
        /// When the option is on, rows are numbered 1, 2, 3… into RNo in grid order. For each
        /// product with several rows, the first row's marks are cleared and every later row gets
        /// "*" and a tooltip naming the first row's number. Returns false if any product repeats.
        /// When the option is off it returns true and leaves RNo and the marks untouched.
        /// </summary>
        public bool DoNotAllowDuplicateProductsInSales()
        {
            bool result = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                int Count = 0;
                foreach (var data in _bodyDataSource)
                {
                    Count = Count + 1;
                    data.RNo = Count;
                    // The first occurrence of a product comes earlier in the loop than any of its
                    // repeats, so Checking[0].RNo is already numbered when the tooltip quotes it.
                    List<RetailPOSBodyData> Checking = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).ToList();
                    if ((Checking != null) && (Checking.Count()) > 1)
                    {
                        for (int i = 0; i < Checking.Count(); i++)
                        {
                            if (i == 0)
                            {
                                Checking[i].ErrorLabel = string.Empty;
                                Checking[i].ToolTip = string.Empty;
                            }
                            else
                            {
                                Checking[i].ErrorLabel = "*";
                                Checking[i].ToolTip = "This Product already given in rowNo " + Checking[0].RNo.ToString();
                            }
                        }
                        result = false;
                    }
                    else
                    {
                        // A product found only once has its marks cleared here, removing any left
                        // by an earlier run.
                        data.ErrorLabel = string.Empty;
                        data.ToolTip = string.Empty;
                    }
                }

                return result;
            }
            else return result;
        }
        #endregion
        #endregion
    }
}
