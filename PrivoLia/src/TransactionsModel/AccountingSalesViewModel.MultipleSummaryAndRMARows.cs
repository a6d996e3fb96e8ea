/*
 * Turns grid rows of accounting sales lines into XML fragments for a save, and merges one scanned
 * or imported barcode element into the grid. The three builders take a list of body rows. Charges,
 * deductions and payments are looked up by the RefBillNo of the list's first row in
 * `_chargesDeductionDataSource` and `_paymentsDataSource`, and each builder tags every element
 * with the shared `_menuItemId` and `_transId`. `AddRMADatatoDataGrid` treats the last row of
 * `_bodyDataSource` as the row being entered. It either raises the quantity of a matching existing
 * row or fills that last row and appends a fresh one.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using MessageType = BrivaVio.MessageType;

namespace PrivoLia.TransactionsModel
{
    public partial class AccountingSalesViewModel
    {
        /// <summary>
        /// Builds a `Summary` element holding one `SummaryData` child, with totals for the given
        /// rows. The bill value is the sum of Net plus charges minus deductions, rounded to whole
        /// units. The balance is that rounded value minus payments. A footer bill discount is
        /// subtracted from both, but only when `inVoiceCount` is 1. `filterList` must hold at least
        /// one row, because `filterList[0]` supplies the bill reference; an empty list throws.
        /// </summary>
        public XElement GetSummaryDataXElementForSalesInvoicesMultiple(List<AccountingSalesBodyData> filterList, int inVoiceCount)
        {
            // These stay zero when no charge or payment rows match, so the summary still carries
            // numeric values.
            decimal sumCharges = 0.00M, sumDeductions = 0.00M, sumPayment = 0.00M, balance = 0.00M;

            // Charges
            var lstCharges = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            // Only charge rows for the first row's bill reference with a real account (Id > 0) are
            // counted. Charges and deductions are summed from the same set of rows.
            if (lstCharges != null && lstCharges.Count > 0)
            {
                sumCharges = lstCharges.Sum(x => x.Charges);
                sumDeductions = lstCharges.Sum(x => x.Deductions);
            }

            // Payments
            var lstPayments = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            // Payments use the same filter as charges: same bill reference, account Id above zero.
            if (lstPayments != null && lstPayments.Count > 0)
            {
                sumPayment = lstPayments.Sum(x => x.Amount);
            }

            // Bill Amount
            decimal billAmount = 0.00M;
            // Example: Net values 100.40 and 50.30 with charges 10.00 and deductions 0.20 give
            // 160.50.
            billAmount = filterList.Sum(x => x.Net) + sumCharges - sumDeductions;

            // Rounding is to zero decimals, with midpoints away from zero, so 160.50 becomes 161
            // and -160.50 becomes -161.
            decimal tempBillAmt = decimal.Round(billAmount, 0, MidpointRounding.AwayFromZero);
            // The round-off is rounded minus raw, so it can be negative. For example, 160.40
            // rounds to 160 and gives -0.40. With the example above it is +0.50.
            decimal sumRoundoff = tempBillAmt - billAmount;

            // The balance is taken from the rounded amount, not the raw one. With 161 and payments
            // of 100.00 it is 61.
            balance = tempBillAmt - sumPayment;

            decimal billDiscPercentage = 0.00M;
            decimal billDiscValue = 0.00M;


            // The footer bill discount applies only when exactly one invoice is being summarised.
            // For any other count, BillDiscRate and BillDisc are written as zero.
            if (inVoiceCount == 1)
            {
                #region Bill Discount
                if (_footerData.BillDisc != 0)
                {
                    billDiscPercentage = _footerData.BillDiscRate;
                    billDiscValue = _footerData.BillDisc;
                    // The round-off is not recomputed after the discount. With 161, a discount of
                    // 5 and the payment above, BillValue is 156, Balance is 56 and Roundoff stays
                    // 0.50.
                    tempBillAmt = tempBillAmt - billDiscValue;
                    balance = balance - billDiscValue;
                }
                #endregion
            }


            XElement summaryMaster = new XElement("Summary");
            // Most columns are plain sums over the rows. EdCess adds the EdCess and Cess sums
            // together, SHEdCess carries the WHT sum, and BED, AddlVAT, Adjusted, TDS and
            // OtherCosts are always written as zero.
            XElement summaryData = new XElement("SummaryData",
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
                new XAttribute("BED", 0.00M),
                new XAttribute("EdCess", filterList.Sum(x => x.EdCess) + filterList.Sum(x => x.Cess)),
                new XAttribute("SHEdCess", filterList.Sum(x => x.WHT)),
                new XAttribute("CST", filterList.Sum(x => x.CST)),
                new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                new XAttribute("AddlVAT", 0.00M),
                new XAttribute("Net", filterList.Sum(x => x.Net)),
                new XAttribute("Charges", sumCharges),
                new XAttribute("Deductions", sumDeductions),
                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                new XAttribute("Roundoff", sumRoundoff),
                new XAttribute("BillValue", tempBillAmt),
                new XAttribute("Adjusted", 0.00M),
                new XAttribute("Payment", sumPayment),
                new XAttribute("Balance", balance),
                new XAttribute("BillDiscRate", billDiscPercentage),
                new XAttribute("BillDisc", billDiscValue),
                new XAttribute("TDS", 0.00M),
                new XAttribute("OtherCosts", 0.00M));

            summaryMaster.Add(summaryData);


            return summaryMaster;
        }

        /// <summary>
        /// Builds one `BodyTaxAccountsData` child per row, in list order. Each child carries the
        /// row's tax account ids. An empty list yields an empty `BodyTaxAccounts` element.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForSalesInvoicesMultiple(List<AccountingSalesBodyData> filterList)
        {
            XElement bodyTaxAccounts = new XElement("BodyTaxAccounts");
            // The row number is 1-based and follows the list order, so it lines up with the order
            // in which body rows are emitted from the same list.
            int rNo = 0;
            foreach (var item in filterList)
            {
                rNo++;
                long cessAccId = 0;
                // For the two VAT-with-cess tax types, the cess account is written under the
                // EdCessAccountId attribute. This pairs with the summary, where Cess is folded
                // into EdCess. All other tax types use the row's own EdCessAccountId.
                if (item.taxTypeId.Equals(Convert.ToInt32(TaxType.VATWithCess)) || item.taxTypeId.Equals(Convert.ToInt32(TaxType.VATWithCessWithST)))
                    cessAccId = item.CessAccountId;
                else
                    cessAccId = item.EdCessAccountId;



                XElement bodyTaxAccountsData = new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("VATAccountId", item.VATAccountId),
                        new XAttribute("CSTAccountId", item.CSTAccountId),
                        new XAttribute("STAccountId", item.STAccountId),
                        new XAttribute("BEDAccountId", item.BEDAccountId),
                        new XAttribute("EdCessAccountId", cessAccId),
                        new XAttribute("SHEdCessAccountId", item.SHEdCessAccountId));
                bodyTaxAccounts.Add(bodyTaxAccountsData);
            }
            return bodyTaxAccounts;
        }

        /// <summary>
        /// Builds an `Accounts` element with one child per payment row recorded against the first
        /// row's bill reference. Each child is produced by `vdh.GetAccountsDataXElement`. When no
        /// payment has a real account, the element is returned empty.
        /// </summary>
        public XElement GetPaymentsDataXElementForSIImportSave(List<AccountingSalesBodyData> filterList)
        {
            XElement banksData = new XElement("Accounts");
            var lstPayments = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (lstPayments != null && lstPayments.Count > 0)
            {
                // The serial number restarts at 1 for each call and counts only the payments that
                // passed the filter.
                int sNo = 0;
                foreach (var item in lstPayments)
                {
                    sNo++;

                    // The party comes from the first body row and the division from the header, so
                    // all payment lines share them. The payment amount is passed in two argument
                    // positions, and the other numeric positions are passed as zero.
                    var xele = vdh.GetAccountsDataXElement
                        (_menuItemId,
                        _transId,
                        sNo,
                        filterList[0].Party.Id,
                        item.Account.Id,
                        item.Amount,
                        0.00M,
                        0.00M,
                        0.00M,
                        0.00M,
                        item.Amount,
                        item.Executive.Id,
                        0,
                        _headerData.Division.Id,
                        0,
                        0,
                        0,
                        0,
                        0,
                        0,
                        0,
                        0,
                        item.LineInfo,
                        string.Empty,
                        0.00M,
                        item.InstrumentType,
                        item.InstrumentNo,
                        item.InstrumentDate,
                        item.InstrumentDetails,
                        0,
                        0,
                        item.AmountInCC, 0, 0.00M);
                    banksData.Add(xele);
                }
            }
            return banksData;
        }
        /// <summary>
        /// Applies one barcode or RMA element, `xele`, to the grid. It first checks the element
        /// with `DoNotAllowExpiryStock`. It then looks for an existing row with the same product,
        /// unit, barcode and optional attributes. If one is found, its quantity rises by one step.
        /// Otherwise the last row is filled from the element's attributes and
        /// `AddNewRowToTheDataGridWithHeaderMstValues` appends a new empty row. Any exception,
        /// including a missing required attribute or a bad number or date, is caught and shown as
        /// an error message. Changes already made to rows before the failure remain.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele, bool editMode)
        {
            try
            {
                // An empty grid throws here. The catch below ends the method with an error
                // message.
                var bodyData = _bodyDataSource[_bodyDataSource.Count - 1];
                if (bodyData != null)
                {
                    // When this check returns false, nothing is changed and only the expiry
                    // warning below is shown.
                    if (DoNotAllowExpiryStock(xele))
                    {
                        CommonMstData product = new CommonMstData();
                        CommonMstData unit = new CommonMstData();
                        decimal balance = 0.00M;
                        // The barcode is written to the last row before any match is tried. It
                        // stays there even when an existing row receives the quantity instead, or
                        // when the product is not found.
                        if (xele.Attribute("Barcode") != null)
                            bodyData.LineInfo = xele.Attribute("Barcode").Value;

                        if (xele.Attribute("ProductId") != null)
                            product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);

                        if (xele.Attribute("UnitId") != null)
                            unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);

                        // When both UnitId and Unit are present, the unit looked up by name wins,
                        // because it is assigned second.
                        if (xele.Attribute("Unit") != null)
                            unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);

                        // An explicit Qty attribute is used as the available stock. Otherwise the
                        // stock is computed for the header's branch, location and storage bin.
                        if (xele.Attribute("Qty") != null)
                            balance = Convert.ToDecimal(xele.Attribute("Qty").Value);
                        else
                            balance = bodyData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id,
                                                    _headerData.StorageBin.Id, product);

                        // A scheme rate replaces the line rate once the line quantity reaches the
                        // scheme quantity. Both values default to zero when absent.
                        decimal schemeQty = 0.00M;
                        decimal bSchemeDiscRate = 0.00M;
                        if (xele.Attribute("SchemeQty") != null)
                            schemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);
                        if (xele.Attribute("SchemeDiscRate") != null)
                            bSchemeDiscRate = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);

                        // If the product lookup yields no Id, the method stops after setting the
                        // barcode on the last row.
                        if (product.Id > 0)
                        {

                            var item1 = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);

                            // With no unit given, the product's base unit is used, so matching and
                            // the new row both get a concrete unit.
                            if (unit.Id == 0)
                                unit = item1.BaseUnit;

                            List<AccountingSalesBodyData> lstData = new List<AccountingSalesBodyData>();
                            // Under the SM, garments or footwear options, and when the product's
                            // barcode type passes validation, a row matches only when every price,
                            // date and rate attribute also agrees. This keeps separate lines for
                            // different batches of the same barcode.
                            if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments ||   LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(item1.IsSerialNoProduct))
                            {
                                // In this branch, Barcode, MRP, PRate, SalesRate, ExpiryDate,
                                // MarginRate and SDiscRate are read without null checks. Once any
                                // row matches on product and unit, a missing one throws into the
                                // catch below. Color, size, rack, style and UPLUG are compared
                                // only when present in the element.
                                lstData = _bodyDataSource.Where(x =>
                                                               x.Product.Id.Equals(product.Id) &&
                                                               x.Unit.Id.Equals(unit.Id) &&
                                                               x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&
                                                               x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) &&
                                                               x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value)) &&
                                                               x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value)) &&
                                                               x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date) &&
                                                               x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value)) &&
                                                               x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value)) &&
                                                               (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                                                               (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                                               (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                                               (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) &&
                                                               (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value)))
                                                             ).ToList();

                            }
                            else
                            {
                                // This looser match ignores the price and date attributes. A
                                // rescan of the same barcode therefore joins the existing line
                                // even if those values differ.
                                lstData = _bodyDataSource.Where(x =>
                                                                   x.Product.Id.Equals(product.Id) &&
                                                                   x.Unit.Id.Equals(unit.Id) &&
                                                                   x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&
                                                                   (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                                                                   (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                                                   (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                                                   (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) &&
                                                                   (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value)))
                                                                 ).ToList();
                            }


                            // Each scan adds one unit by default. When the weight option is on and
                            // the product has a positive weight, the step is that weight instead.
                            // For example, 0.75 adds 0.75 per scan.
                            decimal qtyInc = 1.00M;
                            if (LoginUserOptions.FillProductWeightAsQtyOnBarcodeScanning && item1.Weight > 0)
                            {
                                qtyInc = item1.Weight;
                            }

                            // Only the first matching row is updated, even if several rows match.
                            if (lstData != null && lstData.Count > 0)
                            {
                                // When editing, the quantity already raised on this row is added
                                // back to the available stock, so the saved quantity is not
                                // counted twice against stock.
                                if (editMode)
                                    balance += lstData[0].PendingRaisedQty;

                                // The stock cap is skipped for serial-number-wise and expiry-date
                                // barcode types, and whenever negative stock is allowed. Example:
                                // with balance 5 and step 1, a row at Qty 4 goes to 5, while a row
                                // at Qty 5 would reach 6, which exceeds 5, so the scan is rejected
                                // with a warning.
                                if ((!item1.IsSerialNoProduct.Equals(Convert.ToInt64(BarcodeTypeId.SINumberWise)) &&
                                   !item1.IsSerialNoProduct.Equals(Convert.ToInt64(BarcodeTypeId.ExpiryDate))) &&
                                   (lstData[0].Qty + qtyInc) > balance
                                   && LoginUserOptions.DoNotAllowNegativeStock)
                                {
                                    new DataLibCustomMessageBox(MessageType.Warning, "Already scanned or Qty exceeded.").ShowDialog();
                                }
                                else
                                {
                                    // Qty and ConversionQty grow by the same step, so they stay
                                    // equal for scanned lines.
                                    lstData[0].Qty = lstData[0].Qty + qtyInc;
                                    lstData[0].ConversionQty = lstData[0].ConversionQty + qtyInc;
                                    // For delivery challan out, the accepted quantity grows by
                                    // exactly 1 per scan, whatever the weight-based step is.
                                    if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.DeliveryChallanOut)))
                                        lstData[0].AcceptedQty = lstData[0].AcceptedQty + 1.00M;
                                    // When the current bin is the bin being edited, the row's
                                    // pending raised quantity is added to the recomputed stock.
                                    // This mirrors the edit-mode adjustment above.
                                    if (_headerData.StorageBin.Id == _headerData.EditBinId)
                                        lstData[0].Balance = lstData[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id,
                                                                     _headerData.StorageBin.Id, lstData[0].Product) + lstData[0].PendingRaisedQty;
                                    else
                                        lstData[0].Balance = lstData[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id,
                                                                     _headerData.StorageBin.Id, lstData[0].Product);
                                    // Example: with a scheme quantity of 3 and a scheme rate of
                                    // 90, the rate switches to 90 on the scan that takes Qty from
                                    // 2 to 3. With a scheme quantity of 0, any positive scheme
                                    // rate applies at once.
                                    if (bSchemeDiscRate > 0 && lstData[0].Qty >= schemeQty)
                                        lstData[0].Rate = bSchemeDiscRate;
                                    lstData[0].SchemeQty = schemeQty;
                                    lstData[0].BSchemeDiscRate = bSchemeDiscRate;

                                    // The header serial number is cleared after a successful
                                    // merge, so the next scan starts fresh.
                                    _headerData.SerialNo = string.Empty;
                                }
                            }
                            else
                            {
                                // With no matching row, the last row, which is the one currently
                                // being entered, becomes the new line. Each master attribute is
                                // filled only when the element carries it.
                                bodyData.Product = product;

                                if (xele.Attribute("ColorId") != null)
                                    bodyData.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);

                                if (xele.Attribute("SizeId") != null)
                                    bodyData.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);

                                if (xele.Attribute("BrandId") != null)
                                    bodyData.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);

                                if (xele.Attribute("CategoryId") != null)
                                    bodyData.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);

                                if (xele.Attribute("SubCategoryId") != null)
                                    bodyData.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);

                                if (xele.Attribute("TypeId") != null)
                                    bodyData.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);

                                if (xele.Attribute("SubTypeId") != null)
                                    bodyData.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);

                                if (xele.Attribute("StyleId") != null)
                                    bodyData.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);

                                if (xele.Attribute("VariantId") != null)
                                    bodyData.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);

                                if (xele.Attribute("MarginRate") != null)
                                    bodyData.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);

                                if (xele.Attribute("SDiscRate") != null)
                                    bodyData.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                if (xele.Attribute("ConsignmentNo") != null)
                                    bodyData.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                if (xele.Attribute("PartNo2") != null)
                                    bodyData.PartNo2 = xele.Attribute("PartNo2").Value;
                                if (xele.Attribute("ExpiryDate") != null)
                                {
                                    bodyData.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                    bodyData.ExpiryDateString = bodyData.ExpiryDateAsddMMyyyy;
                                }

                                // The unit is set first so that PkgUnit and PkgCF below copy the
                                // final unit and its conversion factor.
                                if (unit.Id > 0)
                                    bodyData.Unit = unit;
                                bodyData.PkgUnit = bodyData.Unit;
                                bodyData.PkgCF = bodyData.CF;
                                // Delivery challan out starts a new line with one accepted unit,
                                // matching the per-scan increment on existing rows.
                                if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.DeliveryChallanOut)))
                                    bodyData.AcceptedQty = 1.00M;

                                // A new line starts at one step, either 1 or the product weight.
                                bodyData.Qty = qtyInc;
                                bodyData.ConversionQty = bodyData.Qty;
                                // The element's prices are used only when
                                // `SetRateAndMRPByChangeOfProductOrUnit` returns false for this
                                // product.
                                if (!SetRateAndMRPByChangeOfProductOrUnit(bodyData.Product.Id))
                                {
                                    if (xele.Attribute("SalesRate") != null)
                                        bodyData.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    if (xele.Attribute("MRP") != null)
                                    {
                                        bodyData.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                    }

                                    decimal amt = 0.00M;
                                    // With the header FMIR flag at 1 and a positive MRP, the rate
                                    // is the MRP. Otherwise it is SalesRate when present, else
                                    // PRate. In that last case PRate must be present or the
                                    // conversion throws.
                                    if (_headerData.FMIR.Equals(1))
                                    {
                                        if (xele.Attribute("MRP") != null)
                                            amt = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                    }
                                    if (amt > 0)
                                        bodyData.Rate = amt;
                                    else
                                    {
                                        if (xele.Attribute("SalesRate") != null)
                                        {
                                            bodyData.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                        }
                                        else
                                        {
                                            bodyData.Rate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                        }
                                    }
                                }

                                if (xele.Attribute("AddlCommissionRate") != null)
                                    bodyData.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);

                                if (xele.Attribute("PRate") != null)
                                {
                                    bodyData.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                }
                                if (xele.Attribute("SalesRate") != null)
                                {
                                    bodyData.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    bodyData.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                }
                                if (xele.Attribute("RatioWithVAT") != null)
                                {
                                    bodyData.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                                }
                                if (xele.Attribute("RatioWithoutVAT") != null)
                                {
                                    bodyData.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                                }
                                if (xele.Attribute("CurrencyId") != null)
                                {
                                    bodyData.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                                }
                                if (xele.Attribute("ExchangeRate") != null)
                                {
                                    bodyData.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                                }
                                // A line with no currency falls back to the header currency, but
                                // only when negative stock is allowed and the SM option is on.
                                if (bodyData.CurrencyId == 0 && !LoginUserOptions.DoNotAllowNegativeStock && LoginUserOptions.EnableSM)
                                {
                                    bodyData.CurrencyId = _headerData.Currency.Id;
                                }


                                if (xele.Attribute("RackId") != null)
                                    bodyData.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);

                                if (xele.Attribute("StyleNo") != null)
                                    bodyData.StyleNo = xele.Attribute("StyleNo").Value;

                                if (xele.Attribute("UPLUG") != null)
                                    bodyData.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);

                                // The row's RFM flag follows the header FMIR flag being 1;
                                // otherwise it is left as it was.
                                if (_headerData.FMIR == 1)
                                {
                                    bodyData.RFM = 1;
                                }

                                // The scheme check runs after all rate assignments, so a reached
                                // scheme overrides the rate chosen above.
                                if (bSchemeDiscRate > 0 && bodyData.Qty >= schemeQty)
                                    bodyData.Rate = bSchemeDiscRate;
                                bodyData.SchemeQty = schemeQty;
                                bodyData.BSchemeDiscRate = bSchemeDiscRate;


                                // The stock balance is refreshed for the new product before the
                                // row is committed and a fresh empty row is appended.
                                bodyData.Balance = bodyData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id,
                                                                 _headerData.StorageBin.Id, bodyData.Product);
                                AddNewRowToTheDataGridWithHeaderMstValues();
                                _headerData.SerialNo = string.Empty;

                            }
                        }
                    }
                    else
                    {
                        new DataLibCustomMessageBox(MessageType.Warning, "Expired products should not be allowed.").ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in this method ends here and is shown to the user. Nothing is
                // rethrown, so callers cannot tell that the element was not applied.
                new DataLibCustomMessageBox(MessageType.Error, ex.Message).ShowDialog();
            }

        }
    }
}
