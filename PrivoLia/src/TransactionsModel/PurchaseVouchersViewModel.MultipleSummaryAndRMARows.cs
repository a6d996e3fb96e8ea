/*
 * Builds the one-row XML summary of totals for a purchase voucher that spans several body rows,
 * and adds scanned return items into the voucher's body grid. Both methods work on shared
 * view-model state. The summary reads the charges/deductions and payments collections and
 * `_footerData`. The scan handler reads `_headerData` and changes the rows of `_bodyDataSource` in
 * place. Options on `LoginUserOptions` decide how bill discount is handled and which fields must
 * match when a scan is compared with existing rows. Neither method depends on the other having run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Windows;
using BrivaVio;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using Newtonsoft.Json;
using System.Data;
using MessageType = BrivaVio.MessageType;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        #region User Defined Functions

        /// <summary>
        /// Totals the given rows into a Summary element holding one SummaryData child. Charges,
        /// deductions and payments come only from entries with the first row's RefBillNo and an
        /// Account.Id above zero. That means filterList must not be empty, and every row in it is
        /// assumed to share that bill reference.
        /// </summary>
        public XElement GetSummaryDataXElementForPurchaseVoucherMultiple(List<PurchaseVouchersBodyData> filterList)
        {
            decimal _totalChargesAmount = 0;
            decimal _totalDeductionsAmount = 0;
            decimal _totalPaymentsAmount = 0;

            // `Where`/`ToList` returns an empty list rather than null, so the totals stay zero
            // when no entry matches.
            List<ChargesDeductionData> ChargesDeductions = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();

            if (ChargesDeductions != null && ChargesDeductions.Count > 0)
            {
                _totalChargesAmount = ChargesDeductions.Sum(x => x.Charges);
                _totalDeductionsAmount = ChargesDeductions.Sum(x => x.Deductions);
            }

            List<PaymentsData> Payments = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();

            if (Payments != null && Payments.Count > 0)
            {
                _totalPaymentsAmount = Payments.Sum(x => x.Amount);
            }

            decimal roundOffAmount = 0;

            decimal billValueRoundOffCalc = 0;

            decimal balanceRoundOffCalc = 0;

            // The pre-rounding amount is net plus charges minus deductions. The branch below keeps
            // that value when bill discount is applied row by row, because it is then already
            // inside each row's Net. Otherwise it also subtracts the footer BillDisc.
            roundOffAmount = filterList.Sum(x => x.Net) + _totalChargesAmount - _totalDeductionsAmount;

            if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase == true)
                roundOffAmount = filterList.Sum(x => x.Net) + _totalChargesAmount - _totalDeductionsAmount;
            else
                roundOffAmount = filterList.Sum(x => x.Net) + _totalChargesAmount - _totalDeductionsAmount - _footerData.BillDisc;

            // Worked example: Net sum 1000.40, charges 50, deductions 20, row-wise discount on
            // gives 1030.40. If the import rounding returns 1030, Roundoff is 1030 − 1030.40 =
            // −0.40. With payments of 500, Balance is 530.
            billValueRoundOffCalc = RoundOffCalculationForRoundOffTypeForImport(roundOffAmount);

            // The round-off is stored as a signed difference: negative when rounding went down,
            // positive when it went up.
            decimal _roundOff = billValueRoundOffCalc - roundOffAmount;

            // Balance is taken from the rounded bill value, not from the raw amount, so it matches
            // the BillValue written below.
            balanceRoundOffCalc = billValueRoundOffCalc - _totalPaymentsAmount;

            // The attribute values are decimal sums of the row fields, so an empty sum writes 0.
            XElement summaryTaxXEle = new XElement("Summary");

            // EdCess combines both the EdCess and Cess row totals. BED, AddlVAT, Adjusted,
            // BillDiscRate, BillDisc, TDS and OtherCosts are always written as zero here,
            // whichever discount branch was taken above.
            XElement summaryRowXEle = new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                new XAttribute("Disc", filterList.Sum(x => x.Disc)),
                new XAttribute("AddlDisc", filterList.Sum(x => x.AddlDisc)),
                new XAttribute("GrossMinusDisc", filterList.Sum(x => x.GrossMinusDisc)),
                new XAttribute("AssVal", filterList.Sum(x => x.AssVal)),
                new XAttribute("ServiceTax", filterList.Sum(x => x.ST)),
                new XAttribute("BED", 0m),
                new XAttribute("EdCess", filterList.Sum(x => x.EdCess) + filterList.Sum(x => x.Cess)),
                new XAttribute("SHEdCess", filterList.Sum(x => x.SHEdCess)),
                new XAttribute("CST", filterList.Sum(x => x.CST)),
                new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                new XAttribute("AddlVAT", 0m),
                new XAttribute("Net", filterList.Sum(x => x.Net)),
                new XAttribute("Charges", _totalChargesAmount),
                new XAttribute("Deductions", _totalDeductionsAmount),
                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                new XAttribute("Roundoff", _roundOff),
                new XAttribute("BillValue", billValueRoundOffCalc),
                new XAttribute("Adjusted", 0m),
                new XAttribute("Payment", _totalPaymentsAmount),
                new XAttribute("Balance", balanceRoundOffCalc),
                new XAttribute("BillDiscRate", 0m),
                new XAttribute("BillDisc", 0m),
                new XAttribute("TDS", 0m),
                new XAttribute("OtherCosts", 0m)
                );
            summaryTaxXEle.Add(summaryRowXEle);
            return summaryTaxXEle;
        }

        /// <summary>
        /// Adds one scanned return-authorised item from xele to the grid. If a matching line
        /// already exists, its Qty goes up by one. If not, the item is filled into the last grid
        /// row, which is treated as the empty entry row, and a new row is appended. Any exception,
        /// including from missing attributes, is shown in a message, and the grid is left as far
        /// as it got.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele)
        {
            // Every failure inside, including lookups, conversions and `.Value` on an absent
            // attribute, ends in the single message box in the catch.
            try
            {
                // Throws on an empty _bodyDataSource; the catch below reports it.
                PurchaseVouchersBodyData _bodyData = _bodyDataSource[_bodyDataSource.Count - 1];

                // The last row is the blank entry row that a new, unmatched item is written into.
                if (_bodyData != null)
                {
                    // If none of the id/name attributes are present, these empty instances stand
                    // in, so the Id checks below see their default Id.
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal addQty = 0;

                    if (xele.Attribute("ProductId") != null)
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    // When both ProductId and Product are present, the lookup by name runs second
                    // and wins.
                    if (xele.Attribute("Product") != null)
                        product = lh.GetMasterDataFromDataBaseUsingName(xele.Attribute("Product").Value, Convert.ToInt32(MstTypeId.Product));
                   
                    if (xele.Attribute("UnitId") != null)
                    {
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    }

                    // As with product, the Unit name lookup runs after UnitId and overrides it.
                    if(xele.Attribute("Unit") != null)
                    {
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    }

                    // addQty is the allowed upper limit checked for existing non-serial lines. It
                    // stays 0 when the Qty attribute is absent.
                    if (xele.Attribute("Qty") != null)
                        addQty = Convert.ToDecimal(xele.Attribute("Qty").Value);

                    // If no product resolves to a positive Id, the method does nothing and shows
                    // no message.
                    if (product.Id > 0)
                    {
                        // With no unit given, the product's base unit is used. That unit then
                        // takes part in the non-RMA match and is set on a new line.
                        if (unit.Id ==0)
                        {
                            MstBaseUnitData _unitData = _mph.GetMstBaseUnitDataByGivenId(product.Id);
                            unit = _unitData.BaseUnit;
                        }

                        List<PurchaseVouchersBodyData> productUnitFilter = new List<PurchaseVouchersBodyData>();

                        // With RMA enabled, matching compares the raw xele attribute strings to
                        // each row. ProductId, Barcode, ColorId, SizeId, RackId, StyleNo and UPLUG
                        // are read without null checks, so any missing one throws and is reported.
                        // Barcode and StyleNo are compared case-insensitively.
                        if (LoginUserOptions.EnableRMA)
                        {
                            // For the SM, garments or footwear options, a match also needs the
                            // same PRate, SalesRate, ExpiryDate, MRP, margin and sale-discount
                            // values, each compared exactly. Any difference in these puts the scan
                            // on a new line.
                            if (LoginUserOptions.EnableSM == true || LoginUserOptions.EnableGarments == true || LoginUserOptions.EnableFootwear == true)
                            {
                                productUnitFilter = _bodyDataSource.Where(x =>
                                   (xele.Attribute("ProductId").Value.Equals(x.Product.Id.ToString()) && xele.Attribute("Barcode").Value.ToLower().Equals(x.LineInfo.ToLower()) && xele.Attribute("ColorId").Value.Equals(x.Color.Id.ToString()) && xele.Attribute("SizeId").Value.Equals(x.Size.Id.ToString()) && Convert.ToDecimal(xele.Attribute("PRate").Value).Equals(x.PRate) && Convert.ToDecimal(xele.Attribute("SalesRate").Value).Equals(x.SalesRate) && Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Equals(x.ExpiryDate) && Convert.ToDecimal(xele.Attribute("MRP").Value).Equals(x.MRP) && Convert.ToDecimal(xele.Attribute("MarginRate").Value).Equals(x.MarginPercentage) && Convert.ToDecimal(xele.Attribute("SDiscRate").Value).Equals(x.SaleDiscPercentage) && xele.Attribute("RackId").Value.Equals(x.Rack.Id.ToString()) && xele.Attribute("StyleNo").Value.ToLower().Equals(x.StyleNo.ToLower()) )
                                       && (Convert.ToInt32(xele.Attribute("UPLUG").Value).Equals(x.UPLUG))).ToList();
                            }
                            else
                            {
                                productUnitFilter = _bodyDataSource.Where(x =>
                                   xele.Attribute("ProductId").Value.Equals(x.Product.Id.ToString())
                                   && xele.Attribute("Barcode").Value.ToLower().Equals(x.LineInfo.ToLower())
                                    && xele.Attribute("ColorId").Value.Equals(x.Color.Id.ToString())
                                   && xele.Attribute("SizeId").Value.Equals(x.Size.Id.ToString())
                                   && xele.Attribute("RackId").Value.Equals(x.Rack.Id.ToString())
                                   && xele.Attribute("StyleNo").Value.ToLower().Equals(x.StyleNo.ToLower())
                                    && (Convert.ToInt32(xele.Attribute("UPLUG").Value).Equals(x.UPLUG))).ToList();
                            }
                        }
                        else
                        {
                            // Without RMA, a line matches on the resolved product and unit Ids
                            // plus a case-insensitive barcode. Here a missing Barcode attribute is
                            // the only one that throws.
                            productUnitFilter = _bodyDataSource.Where(x =>
                              x.Product.Id.Equals(product.Id)
                              && x.Unit.Id.Equals(unit.Id)
                              && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                              ).ToList();
                        }

                        // Only the first matching row is updated, even if several rows match.
                        if (productUnitFilter != null && productUnitFilter.Count > 0)
                        {
                            MstBaseUnitData _baseUnitData = _mph.GetMstBaseUnitDataByGivenId(productUnitFilter[0].Product.Id);

                            // Serial-number products always take another unit. Other products are
                            // refused once the line's Qty reaches addQty. Example: addQty 3 and
                            // line Qty 2 means the scan raises Qty to 3, and the next scan is
                            // refused. When Qty is absent, addQty is 0, so any line with Qty of 0
                            // or more is refused.
                            if (!_baseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ScanSerialNo)) && (productUnitFilter[0].Qty >= addQty))
                            {
                                DataLibCustomMessageBox _msb = new DataLibCustomMessageBox(MessageType.Information, "Already scanned or Qty exceeded.");
                                _msb.ShowDialog();
                            }
                            else
                            {
                                // Each accepted scan adds exactly one unit, whatever the xele Qty
                                // holds.
                                productUnitFilter[0].Qty = productUnitFilter[0].Qty + 1;
                                // The header serial number is cleared after each accepted scan.
                                _headerData.SerialNo = string.Empty;

                                // For this menu, the accepted quantity follows the scanned
                                // quantity one for one.
                                if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.RemoteMenu_Hidden_Purchase)))
                                    productUnitFilter[0].AcceptedQty = productUnitFilter[0].AcceptedQty + 1;

                                // ReturnBalance is recomputed from the stock balance for the
                                // header's branch, location and storage bin. When the selected bin
                                // equals EditBinId, the line's PendingRaisedQty is added on top.
                                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                                    productUnitFilter[0].ReturnBalance = productUnitFilter[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, productUnitFilter[0].Product) + productUnitFilter[0].PendingRaisedQty;
                                else
                                    productUnitFilter[0].ReturnBalance = productUnitFilter[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, productUnitFilter[0].Product);
                            }
                        }
                        else
                        {
                            // No match was found, so the entry row itself is filled in. The
                            // optional attributes below are copied only when present; absent ones
                            // leave the row's existing values untouched.
                            _bodyData.Product = product;
                            if (xele.Attribute("ColorId") != null)
                                _bodyData.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if(xele.Attribute("SizeId")!=null)
                                _bodyData.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null)
                                _bodyData.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null)
                                _bodyData.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null)
                                _bodyData.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("TypeId") != null)
                                _bodyData.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                            if (xele.Attribute("SubTypeId") != null)
                                _bodyData.SubType=lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                            if (xele.Attribute("StyleId") != null)
                                _bodyData.Style=lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                            if (xele.Attribute("VariantId") != null)
                                _bodyData.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                            if (xele.Attribute("ConsignmentNo") != null)
                                _bodyData.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if(xele.Attribute("PartNo2") != null)
                                _bodyData.PartNo2 = xele.Attribute("PartNo2").Value;
                            // An unresolved unit (Id 0) keeps whatever unit the entry row already
                            // had.
                            if (unit.Id > 0)
                                _bodyData.Unit = unit;
                            // A new line always starts at one unit; addQty is not used here.
                            _bodyData.Qty = 1;
                            // PRate fills both Rate and PRate on the new line.
                            if(xele.Attribute("PRate") != null)
                                _bodyData.Rate=Convert.ToDecimal( xele.Attribute("PRate").Value);
                            if (xele.Attribute("Barcode") != null)
                                _bodyData.LineInfo = xele.Attribute("Barcode").Value;
                            if (xele.Attribute("AddlCommissionRate") != null)
                                _bodyData.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);
                            if (xele.Attribute("PRate") != null)
                            {
                                _bodyData.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                            }

                            if (xele.Attribute("SalesRate") != null)
                            {
                                _bodyData.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }

                            if (xele.Attribute("MarginRate") != null)
                            {
                                _bodyData.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                            }

                            if (xele.Attribute("SDiscRate") != null)
                            {
                                _bodyData.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                            }

                            if (xele.Attribute("RatioWithVAT") != null)
                            {
                                _bodyData.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            }

                            if (xele.Attribute("RatioWithoutVAT") != null)
                            {
                                _bodyData.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            }

                            if (xele.Attribute("MRP") != null)
                            {
                                _bodyData.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }

                            if (xele.Attribute("CurrencyId") != null)
                            {
                                _bodyData.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                            }

                            if (xele.Attribute("ExchangeRate") != null)
                            {
                                _bodyData.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                            }

                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                _bodyData.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                            }

                            if (xele.Attribute("RackId") != null)
                                _bodyData.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);

                            if (xele.Attribute("StyleNo") != null)
                                _bodyData.StyleNo = xele.Attribute("StyleNo").Value;

                            if (xele.Attribute("UPLUG") != null)
                                _bodyData.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);

                            // Unlike the update path, the balance for a new line never adds
                            // PendingRaisedQty, whichever bin is selected.
                            _bodyData.ReturnBalance = _bodyData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, _bodyData.Product);
                            // The row is filled before a fresh blank row is appended. After the
                            // append, the filled row is no longer last, so the next unmatched scan
                            // writes into the new blank row.
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message includes the exception text, so a missing attribute or a bad number
                // or date format shows up here as a plain .NET error message.
                DataLibCustomMessageBox _msb = new DataLibCustomMessageBox(MessageType.Information, "Unable to add the scanned product: " + ex.Message);
                _msb.ShowDialog();
            }
        }

        #endregion
    }
}
