/*
 * Computes line amounts and bill-level totals for a transaction whose grid rows and header are
 * FTransDynamicData records read and written by column name. For each line, the pipeline runs in a
 * fixed order: optional product property, rate and tax-rate lookups through _fth; gross as
 * quantity times rate; a discount from a percentage capped per user; GMD as gross minus discount;
 * a tax-exclusive LocalAV backed out when prices are tax inclusive; three tax amounts rounded to
 * two places; and finally AV and Net. The same pipeline runs over three column sets: plain body
 * columns, H-prefixed header-entry columns and Ex-prefixed exchange columns. Header methods then
 * sum line Net into NettAmount, turn that into the bill value BventerValue using LibOrDue, and
 * split what is left over cash, card, DC, EW, refund and balance. Steps pass results only through
 * named columns, so a later step sees a value only after the step that writes it has run.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PelsaRex.Transactions
{
    /// <summary>
    /// Being a struct, every copy carries its own two helper fields; an instance made with new and
    /// no initializer, as in the B1 exchange path, starts with default field values.
    /// </summary>
    public struct DALDEFENCalculationHelper
    {
        /// <summary>
        /// Helper used for the product tax-rate and product-rate lookups, for setting product
        /// properties on a row, and for the bill roundoff in CalculateBV.
        /// </summary>
        private LandevelTransHelper _fth;
        /// <summary>
        /// Grid helper used to read a tab's body rows, check whether rows exist, sum a column, read
        /// barcode lists and refresh the body summary.
        /// </summary>
        private FIDevExpHelper _dexph;


        /// <summary>
        /// Stores quantity times rate unrounded, so rounding happens only later at the tax and AV
        /// steps; for example 2 × 150.50 gives 301.00.
        /// </summary>
        public void GetGrossValue(FTransDynamicData rowData, string qtyName, string rateName, string grossName)
        {
            decimal grossvalue = rowData.GetDecimalTValue(qtyName) * rowData.GetDecimalTValue(rateName);
            rowData.AssignKeyValue(grossName, grossvalue);
        }
        /// <summary>
        /// Turns a discount percentage into a discount amount on the given gross column. It does
        /// nothing when the row has no key for the rate column; headerData is not read.
        /// </summary>
        public void GetDiscValue(FTransDynamicData rowData, FTransDynamicData headerData, string discRateName, string discName, string grossName)
        {
            if (rowData._MyDict.ContainsKey(discRateName))
            {
                decimal discrate = rowData.GetDecimalTValue(discRateName);
                // A zero rate means the discount amount was entered directly, which the else
                // branch only bounds against gross.
                if (discrate != 0)
                {
                    // User id 1 gets a fixed ceiling of 99 percent instead of the per-session
                    // maximum used for everyone else.
                    if (LoginUserSession._userId == 1)
                    {
                        // Example: gross 300 and rate 10 give a discount of 300 × 10 / 100 = 30. A
                        // rate of 100 or more only resets the rate to 0, and the discount amount
                        // column is left as it was.
                        if (discrate <= 99)
                            rowData.AssignKeyValue(discName, (rowData.GetDecimalTValue(grossName) * discrate / 100));
                        else
                            rowData.AssignKeyValue(discRateName, 0M);
                    }
                    else
                    {
                        // For other users the ceiling is LoginUserSession._userMaxDiscRate; a rate
                        // exactly equal to it is still accepted.
                        if (discrate <= LoginUserSession._userMaxDiscRate)
                            rowData.AssignKeyValue(discName, (rowData.GetDecimalTValue(grossName) * discrate / 100));
                        else
                        {
                            // Over the user's limit, both the rate and the amount are zeroed, so
                            // the later GMD equals gross.
                            rowData.AssignKeyValue(discRateName, 0M);
                            rowData.AssignKeyValue(discName, 0M);
                        }

                    }
                }
                else
                {
                    // A directly entered discount larger than gross is cleared; for example, a
                    // discount of 350 on a gross of 300 becomes 0, while 300 on 300 is kept.
                    if (rowData.GetDecimalTValue(discName) > rowData.GetDecimalTValue(grossName))
                    {
                        rowData.AssignKeyValue(discName, 0M);
                    }
                }
            }
        }
        /// <summary>
        /// Recomputes a line after its discount has changed, starting from GMD and skipping the
        /// gross, discount and rate lookups. The literal "LocalAV" must match the name of
        /// FCols.LocalAV, because CalculateTaxes and GetAssasbleValue read the value back under
        /// that enum name.
        /// </summary>
        public void GetAfterDiscCalculation(FTransDynamicData rowData, bool inclusive)
        {

            GetGMDValue(rowData, FCols.Gross.ToString(), FCols.Disc.ToString(), FCols.GMD.ToString());
            CalculateLocalAV(rowData, inclusive, FCols.GMD.ToString(), FCols.SGSTRate.ToString(), FCols.CGSTRate.ToString(), FCols.IGSTRate.ToString(), "LocalAV");
            CalculateTaxes(rowData);
            GetAssasbleValue(rowData, inclusive);
        }


        /// <summary>
        /// Each tax is LocalAV × rate / 100, rounded to two places with decimal Math.Round's
        /// default to-even midpoint rule. For example, LocalAV 228.8136 at 9 percent gives 20.5932,
        /// stored as 20.59. Must run after CalculateLocalAV and before GetAssasbleValue, which
        /// reads these three amounts.
        /// </summary>
        private void CalculateTaxes(FTransDynamicData rowData)
        {
            decimal AV = rowData.GetDecimalTValue(FCols.LocalAV.ToString());
            rowData.AssignKeyValue(FCols.SGST.ToString(), (Math.Round((AV * rowData.GetDecimalTValue(FCols.SGSTRate.ToString()) / 100), 2)));
            rowData.AssignKeyValue(FCols.CGST.ToString(), (Math.Round((AV * rowData.GetDecimalTValue(FCols.CGSTRate.ToString()) / 100), 2)));
            rowData.AssignKeyValue(FCols.IGST.ToString(), (Math.Round((AV * rowData.GetDecimalTValue(FCols.IGSTRate.ToString()) / 100), 2)));
        }
        /// <summary>
        /// Same as CalculateTaxes but over the H-prefixed header-entry columns, reading HLocalAV
        /// written by CalculateLocalAV with the "HLocalAV" name.
        /// </summary>
        private void CalculateHTaxes(FTransDynamicData rowData)
        {
            decimal AV = rowData.GetDecimalTValue(FCols.HLocalAV.ToString());
            rowData.AssignKeyValue(FCols.HSGST.ToString(), (Math.Round((AV * rowData.GetDecimalTValue(FCols.HSGSTRate.ToString()) / 100), 2)));
            rowData.AssignKeyValue(FCols.HCGST.ToString(), (Math.Round((AV * rowData.GetDecimalTValue(FCols.HCGSTRate.ToString()) / 100), 2)));
            rowData.AssignKeyValue(FCols.HIGST.ToString(), (Math.Round((AV * rowData.GetDecimalTValue(FCols.HIGSTRate.ToString()) / 100), 2)));
        }
        /// <summary>
        /// Writes the amount before tax into localAVName. When prices include tax, it divides GMD
        /// by one plus the summed rates; otherwise GMD is taken as already excluding tax. The
        /// result is left unrounded so later steps can absorb rounding.
        /// </summary>
        internal void CalculateLocalAV(FTransDynamicData rowData, bool inclusive, string gmdName, string sgstRateName, string cgstRateName, string igstRateName, string localAVName)
        {
            // These three terms are held at zero, so the divisor below reduces to 100 + CGST +
            // SGST + IGST rates.
            decimal cessRate = 0;
            decimal cessOnCessRate = 0;
            decimal perVehicleAmt = 0;


            decimal gmd = rowData.GetDecimalTValue(gmdName);
            decimal cgstrate = rowData.GetDecimalTValue(cgstRateName);
            decimal sgstrate = rowData.GetDecimalTValue(sgstRateName);
            decimal igstrate = rowData.GetDecimalTValue(igstRateName);
            decimal localAV = 0;
            if (inclusive)
            {
                // Example: GMD 270 with SGST 9, CGST 9 and IGST 0 gives 270 × 100 / 118 =
                // 228.8135…. The divisor is at least 100 while the rates are not negative, so no
                // division by zero occurs.
                var provlocalAV = gmd * 100 / (100 + cgstrate + (cgstrate * (cessRate + cessOnCessRate) / 100) + sgstrate + igstrate + perVehicleAmt);

                localAV = provlocalAV;
            }
            else
            {
                localAV = gmd;
            }

            rowData.AddMemberToDict(localAVName, FDataTypes.Decimal.ToString(), localAV);
        }

        /// <summary>
        /// Sets AV and Net from LocalAV and the rounded tax amounts. The inclusive branch makes AV
        /// absorb the tax rounding so that Net comes back to GMD.
        /// </summary>
        public void GetAssasbleValue(FTransDynamicData rowData, bool inclusive)
        {
            decimal netwithoutround = rowData.GetDecimalTValue(FCols.GMD.ToString());
            decimal cgstrate = rowData.GetDecimalTValue(FCols.CGSTRate.ToString());
            decimal cgst = rowData.GetDecimalTValue(FCols.CGST.ToString());
            decimal sgstrate = rowData.GetDecimalTValue(FCols.SGSTRate.ToString());
            decimal sgst = rowData.GetDecimalTValue(FCols.SGST.ToString());            
            decimal igstrate = rowData.GetDecimalTValue(FCols.IGSTRate.ToString());
            decimal igst = rowData.GetDecimalTValue(FCols.IGST.ToString());
            decimal localAV = rowData.GetDecimalTValue(FCols.LocalAV.ToString());

            if (inclusive)
            {
                // Example continued: GMD 270, LocalAV 228.8135…, and taxes 20.59 + 20.59 + 0 =
                // 41.18. Roundoffnet is 0.0064…, so AV = round(228.82) = 228.82 and Net = 228.82 +
                // 41.18 = 270.00, which equals GMD exactly.
                decimal roundoffnet = netwithoutround - (localAV + sgst + cgst + igst);
                rowData.AssignKeyValue(FCols.AV.ToString(), (Math.Round((localAV + roundoffnet), 2)));
                rowData.AssignKeyValue(FCols.Net.ToString(), (Math.Round((rowData.GetDecimalTValue(FCols.AV.ToString()) + sgst + cgst + igst), 2)));
            }
            else
            {
                // Exclusive prices: AV is LocalAV (GMD) rounded, and Net adds the taxes on top;
                // GMD 270 at 18 percent gives AV 270.00 and Net 318.60.
                rowData.AssignKeyValue(FCols.AV.ToString(), (Math.Round(localAV, 2)));
                rowData.AssignKeyValue(FCols.Net.ToString(), (Math.Round((localAV + sgst + cgst + igst), 2)));
            }
        }

        /// <summary>
        /// Header-entry twin of GetAssasbleValue, working on HGMD, HLocalAV and the H tax amounts
        /// written by CalculateHTaxes.
        /// </summary>
        public void GetHAssasbleValue(FTransDynamicData rowData, bool inclusive)
        {
            decimal netwithoutround = rowData.GetDecimalTValue(FCols.HGMD.ToString());
            decimal cgst = rowData.GetDecimalTValue(FCols.HCGST.ToString());
            decimal sgst = rowData.GetDecimalTValue(FCols.HSGST.ToString());
            decimal igst = rowData.GetDecimalTValue(FCols.HIGST.ToString());
            decimal localAV = rowData.GetDecimalTValue(FCols.HLocalAV.ToString());

            if (inclusive)
            {
                decimal roundoffnet = netwithoutround - (localAV + cgst + sgst + igst);
                rowData.AssignKeyValue(FCols.HAV.ToString(), (Math.Round((localAV + roundoffnet), 2)));
                rowData.AssignKeyValue(FCols.HNet.ToString(), (Math.Round((rowData.GetDecimalTValue(FCols.HAV.ToString()) + cgst + sgst + igst), 2)));
            }
            else
            {
                rowData.AssignKeyValue(FCols.HAV.ToString(), (Math.Round(localAV, 2)));
                rowData.AssignKeyValue(FCols.HNet.ToString(), (Math.Round((localAV + cgst + sgst + igst), 2)));
            }
        }

        /// <summary>
        /// GMD is gross minus discount, unrounded; for example 300 − 30 = 270. It is written
        /// through AddMemberToDict with a decimal type tag rather than AssignKeyValue.
        /// </summary>
        public void GetGMDValue(FTransDynamicData rowData, string grossName, string discName, string gmdName)
        {
            decimal gross = rowData.GetDecimalTValue(grossName);
            decimal disc = rowData.GetDecimalTValue(discName);
            decimal gmd = gross - disc;
            rowData.AddMemberToDict(gmdName, FDataTypes.Decimal.ToString(), gmd);


        }
        /// <summary>
        /// Looks up SGST, CGST and IGST rates for the row's product, the header's trade type and
        /// the transaction date, then writes them into the given rate columns.
        /// </summary>
        public void AssignTaxes(FTransDynamicData rowData, FTransDynamicData headerData, string productName, string sgstRateName, string cgstRateName, string igstRateName)
        {
            //RowData passed from outside will always have the productId and tradeTypeId so we need
            //to fetch the taxes details
            long productId = rowData.GetCMDTValue(productName).Id;
            long tradeTypeId = headerData.GetCMDTValue(FCols.TradeType.ToString()).Id;
            string asOnDate = headerData.GetDateyyyyMMddTValue(FCols.TransDate.ToString());
            // The row itself is also passed to the lookup, along with the date formatted by
            // GetDateyyyyMMddTValue.
            Dictionary<string, object> ProductTaxRates = _fth.GetProductTaxRates(tradeTypeId, asOnDate, productId, rowData);
            if (ProductTaxRates.Count > 0)
            {
                // A found rate is stored as the string form of the looked-up value. A rate key
                // absent from a non-empty result leaves that column as an empty string, not 0.
                string sgstRate = string.Empty;
                if (ProductTaxRates.ContainsKey(FCols.SGSTRate.ToString()))
                    sgstRate = ProductTaxRates[FCols.SGSTRate.ToString()].ToString();

                string cgstRate = string.Empty;
                if (ProductTaxRates.ContainsKey(FCols.CGSTRate.ToString()))
                    cgstRate = ProductTaxRates[FCols.CGSTRate.ToString()].ToString();

                string igstRate = string.Empty;
                if (ProductTaxRates.ContainsKey(FCols.IGSTRate.ToString()))
                    igstRate = ProductTaxRates[FCols.IGSTRate.ToString()].ToString();

                // All three columns are written whenever the result is non-empty, so any rates
                // previously on the row are replaced.
                rowData.AssignKeyValue(sgstRateName, sgstRate);
                rowData.AssignKeyValue(cgstRateName, cgstRate);
                rowData.AssignKeyValue(igstRateName, igstRate);
            }
            else
            {
                //There is no records found in the database with that given tradeType and as on date and product
                //So we need to assign rate values as 0
                rowData.AssignKeyValue(sgstRateName, 0M);
                rowData.AssignKeyValue(cgstRateName, 0M);
                rowData.AssignKeyValue(igstRateName, 0M);
            }
        }

        /// <summary>
        /// Reruns the full body pipeline on every row of the grid described by bfd, in grid order,
        /// using the same lookup flags for each row, and then refreshes the grid's summary row.
        /// Rows are processed independently, so their order does not affect the results.
        /// </summary>
        public void DALDEFENCalculationsForAllRows(BFD bfd, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties = false)
        {
            bool inclusive = headerData.GetBooleanTValue(FCols.Inclusive.ToString());

            var dsList = _dexph.GetBodyDataSource(bfd).ToList();
            for (int i = 0; i < dsList.Count(); i++)
            {                
                    DALDEFENCalculations(dsList[i], headerData, productRates, taxRates, productProperties);               
            }

            //need to update the summary row display coltumns
            _dexph.UpdateBodySummaryData(bfd);
        }

        /// <summary>
        /// Looks up NLC, rate, MRP and MaxDisc for the row's product from the header's PriceListId,
        /// then writes them into the caller's column names. MaxDisc lands in the discount-rate
        /// column, which GetDiscValue then reads as the percentage.
        /// </summary>
        public void AssignProductRates(FTransDynamicData rowData, FTransDynamicData headerData, string productName, string nlcName, string rateName, string mrpName, string discRateName)
               {
            //RowData passed from outside will always have the productId and tradeTypeId so we need
            //to fetch the rate details
            long productId = rowData.GetCMDTValue(productName).Id;
            long priceListId = headerData.GetCMDTValue(DALDEFENColNames.PriceListId.ToString()).Id;
            Dictionary<string, object> ProductTaxRates = _fth.GetProductRates(rowData, headerData, productId, priceListId);
            // As with AssignTaxes, found values are stored as strings and a missing key gives an
            // empty string. An empty lookup writes decimal zeros, which makes gross and every
            // later amount zero.
            if (ProductTaxRates.Count > 0)
            {
                string nlcAmt = string.Empty;
                if (ProductTaxRates.ContainsKey(FCols.NLC.ToString()))
                    nlcAmt = ProductTaxRates[FCols.NLC.ToString()].ToString();

                string rate = string.Empty;
                if (ProductTaxRates.ContainsKey(FCols.Rate.ToString()))
                    rate = ProductTaxRates[FCols.Rate.ToString()].ToString();

                string mrpAmt = string.Empty;
                if (ProductTaxRates.ContainsKey(FCols.MRP.ToString()))
                    mrpAmt = ProductTaxRates[FCols.MRP.ToString()].ToString();

                string discRate = string.Empty;
                if (ProductTaxRates.ContainsKey(FCols.MaxDisc.ToString()))
                    discRate = ProductTaxRates[FCols.MaxDisc.ToString()].ToString();


                rowData.AssignKeyValue(nlcName, nlcAmt);
                rowData.AssignKeyValue(rateName, rate);
                rowData.AssignKeyValue(mrpName, mrpAmt);
                rowData.AssignKeyValue(discRateName, discRate);
            }
            else
            {
                //There is no records found in the database with that given tradeType and as on date and product
                //So we need to assign rate values as 0
                rowData.AssignKeyValue(nlcName, 0M);
                rowData.AssignKeyValue(rateName, 0M);
                rowData.AssignKeyValue(mrpName, 0M);
                rowData.AssignKeyValue(discRateName, 0M);
            }

        }

        /// <summary>
        /// Public entry point for recomputing a single body row; forwards to CalculateBodyValues
        /// unchanged.
        /// </summary>
        public void DALDEFENCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties = false)
        {
            CalculateBodyValues(rowData, headerData, productRates, taxRates, productProperties);
        }
        /// <summary>
        /// Runs the line pipeline over the plain body columns. Each step reads what the previous
        /// one wrote: rate before gross, gross before discount, discount before GMD, rates and GMD
        /// before LocalAV, then taxes before AV and Net.
        /// </summary>
        private void CalculateBodyValues(   FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties)
        {
            bool inclusive = headerData.GetBooleanTValue(FCols.Inclusive.ToString());
            if (productProperties)
                _fth.SetProductProperties(rowData, FCols.Product.ToString());

            // With productRates false, the row's existing Rate and MaxDisc are used as they are,
            // so a manually edited rate survives the recalculation.
            if (productRates)
                AssignProductRates(rowData, headerData, FCols.Product.ToString(), FCols.NLC.ToString(), FCols.Rate.ToString(), FCols.MRP.ToString(), FCols.MaxDisc.ToString());

            GetGrossValue(rowData, FCols.Qty.ToString(), FCols.Rate.ToString(), FCols.Gross.ToString());
            GetDiscValue(rowData, headerData, FCols.MaxDisc.ToString(), FCols.Disc.ToString(), FCols.Gross.ToString());
            GetGMDValue(rowData, FCols.Gross.ToString(), FCols.Disc.ToString(), FCols.GMD.ToString());
            // This condition governs only the AssignTaxes call below. CalculateLocalAV and the
            // later steps always run, using whatever rates the row already holds.
            if (taxRates)

            AssignTaxes(rowData, headerData, FCols.Product.ToString(), FCols.SGSTRate.ToString(), FCols.CGSTRate.ToString(), FCols.IGSTRate.ToString());
            CalculateLocalAV(rowData, inclusive, FCols.GMD.ToString(), FCols.SGSTRate.ToString(), FCols.CGSTRate.ToString(), FCols.IGSTRate.ToString(), FCols.LocalAV.ToString());
          

            CalculateTaxes(rowData);
            GetAssasbleValue(rowData, inclusive);
        }

        /// <summary>
        /// Recomputes the pending balance from the Payment tab's grid: it sums CSPendingBalance
        /// over rows whose Settled flag is true, writes that to PendingBalance, and writes
        /// PendingBalance minus the header's TotalRefund to CSBalanceTotal. With no rows, both
        /// header values are left unchanged.
        /// </summary>
        public void RecivedAmtCalucation(FTransFeaturesData configData)
        {
            LandevelDesignerHelper fdh = new LandevelDesignerHelper();
            BFD bfd = fdh.GetBFD(FTabs.Payment.ToString(), configData);

            var bodyData = _dexph.GetBodyDataSource(bfd).ToList();
            if (bodyData != null)
            {
                if (bodyData.Count() > 0)
                {
                    // Example: settled rows with 500 and 300 and one unsettled row with 200 give
                    // 800; with TotalRefund 100, CSBalanceTotal becomes 700.
                    var pendingBalance = bodyData.Where(x => x.GetBooleanTValue(DALDEFENColNames.Settled.ToString()) == true)
                        .Sum(x => x.GetDecimalTValue(DALDEFENColNames.CSPendingBalance.ToString()));
                    configData._headerData.AssignKeyValue(DALDEFENColNames.PendingBalance.ToString(), pendingBalance);
                    decimal balanceTotal = pendingBalance - configData._headerData.GetDecimalTValue(FCols.TotalRefund.ToString());
                    configData._headerData.AssignKeyValue(DALDEFENColNames.CSBalanceTotal.ToString(), balanceTotal);
                }
            }
        }

        /// <summary>
        /// Splits any overpayment by card, DC and EW into a cash refund, or any shortfall into a
        /// balance. Cash already paid and the cash amount are taken off the bill value first.
        /// </summary>
        public void CalculateRefund(FTransDynamicData headerData)
        {
            decimal bvAmt = headerData.GetDecimalTValue(FCols.BventerValue.ToString());
            decimal cashPaid = headerData.GetDecimalTValue(FCols.CashPaid.ToString());
            decimal cashAmt = headerData.GetDecimalTValue(FCols.CashAmt.ToString());
            decimal ccAmt = headerData.GetDecimalTValue(FCols.CardAmt.ToString());
            decimal dcAmt = headerData.GetDecimalTValue(FCols.DCAmt.ToString());
            decimal ewAmt = headerData.GetDecimalTValue(FCols.EWAmt.ToString());

            if (bvAmt >= 0)
            {
                // Example: bill value 1000, cash paid 200 and cash 300 leave 500 due. Card, DC and
                // EW totalling 600 give a refund of 100 and a balance of 0.
                if ((ccAmt + dcAmt + ewAmt) >= (bvAmt - cashPaid - cashAmt))
                {
                    headerData.AssignKeyValue(FCols.CashRefund.ToString(), ((ccAmt + dcAmt + ewAmt) - (bvAmt - cashPaid - cashAmt)));
                    headerData.AssignKeyValue(FCols.Balance.ToString(), 0M);
                }
                else if ((ccAmt + dcAmt + ewAmt) < bvAmt)
                {
                    // Example: with the same 500 due and card, DC and EW totalling 400, refund is
                    // 0 and balance is 100. When neither condition holds, which needs cash paid
                    // plus cash to be negative, both fields are left as they were.
                    headerData.AssignKeyValue(FCols.CashRefund.ToString(), 0M);
                    headerData.AssignKeyValue(FCols.Balance.ToString(), (bvAmt - cashPaid - cashAmt) - (ccAmt + dcAmt + ewAmt));
                }
            }
            else
            {
                // A negative bill value refunds the whole of card, DC and EW and leaves no
                // balance.
                headerData.AssignKeyValue(FCols.CashRefund.ToString(), (ccAmt + dcAmt + ewAmt));
                headerData.AssignKeyValue(FCols.Balance.ToString(), 0M);
            }
        }

        /// <summary>
        /// Sets product properties on the given record using the plain Product column.
        /// </summary>
        internal void SetProductProperties(FTransDynamicData headerData)
        {
            _fth.SetProductProperties(headerData, FCols.Product.ToString());
        }

        /// <summary>
        /// Writes NettAmount as the sum of every line's Net plus LocalTax minus OtherDedAmt. It is
        /// skipped when the grid has no body data, so a previous NettAmount stays in place. It must
        /// run before CalculateBV, which reads NettAmount.
        /// </summary>
        public void CalculateBVBfrRoundoff(BFD bfd, FTransFeaturesData configData)
        {
            if (_dexph.CheckBodyData(bfd))
            {
                decimal net = _dexph.GetSumValue(bfd, FCols.Net.ToString());
                decimal BVBfrRoundoff = CalculateNetWithCD(net, configData);
                configData._headerData.AssignKeyValue(FCols.NettAmount.ToString(), BVBfrRoundoff);
            }
        }

        /// <summary>
        /// Order matters: CalculateBalance reads the BventerValue that CalculateBV has just
        /// written.
        /// </summary>
        public void CalculateBillValueAndBalance(FTransFeaturesData configData)
        {
            CalculateBV(configData);
            CalculateBalance(configData);
        }

        /// <summary>
        /// Passes NettAmount to the roundoff helper for BventerValue, then assigns BventerValue as
        /// NettAmount adjusted by LibOrDue. Both branches add LibOrDue with its sign: NettAmount
        /// 1000 with LibOrDue −50 gives 950, and with 50 gives 1050.
        /// </summary>
        public void CalculateBV(FTransFeaturesData configData)
        {
            decimal bvBRoundoff = configData._headerData.GetDecimalTValue(FCols.NettAmount.ToString());
            _fth.SetRounoff(FCols.BventerValue.ToString(), bvBRoundoff, configData._headerData);
            decimal libOrDue = configData._headerData.GetDecimalTValue(FCols.LibOrDue.ToString());
            if (libOrDue < 0)
                configData._headerData.AssignKeyValue(FCols.BventerValue.ToString(), bvBRoundoff - System.Math.Abs(libOrDue));
            else
                configData._headerData.AssignKeyValue(FCols.BventerValue.ToString(), bvBRoundoff + libOrDue);
        }
        /// <summary>
        /// Balance is bill value minus BalOrClBal and RecAmt; for example 1050 − (200 + 300) = 550.
        /// Card, DC and EW amounts are not subtracted here.
        /// </summary>
        private void CalculateBalance(FTransFeaturesData configData)
        {
            decimal balOrClBal = configData._headerData.GetDecimalTValue(FCols.BalOrClBal.ToString());
            decimal recAmt = configData._headerData.GetDecimalTValue(FCols.RecAmt.ToString());
            configData._headerData.AssignKeyValue(FCols.Balance.ToString(), (configData._headerData.GetDecimalTValue(FCols.BventerValue.ToString()) - (balOrClBal + recAmt)));
        }
        /// <summary>
        /// Edit-mode variant that rebuilds BventerValue from NettAmount and LibOrDue as CalculateBV
        /// does, but without the roundoff call.
        /// </summary>
        public void BillValueAndBalanceCalculationInEditMode(FTransFeaturesData configData)
        {
            decimal LibOrDue = configData._headerData.GetDecimalTValue(FCols.LibOrDue.ToString());
            if (LibOrDue < 0)
                configData._headerData.AssignKeyValue(FCols.BventerValue.ToString(), (configData._headerData.GetDecimalTValue(FCols.NettAmount.ToString()) - System.Math.Abs(configData._headerData.GetDecimalTValue(FCols.LibOrDue.ToString()))));
            else
                configData._headerData.AssignKeyValue(FCols.BventerValue.ToString(), (configData._headerData.GetDecimalTValue(FCols.NettAmount.ToString()) + configData._headerData.GetDecimalTValue(FCols.LibOrDue.ToString())));

            decimal bal = configData._headerData.GetDecimalTValue(FCols.BalOrClBal.ToString());
            decimal recAmt = configData._headerData.GetDecimalTValue(FCols.RecAmt.ToString());
            decimal cardAmt = configData._headerData.GetDecimalTValue(FCols.CardAmt.ToString());
            decimal dc = configData._headerData.GetDecimalTValue(FCols.DCAmt.ToString());
            decimal ew = configData._headerData.GetDecimalTValue(FCols.EWAmt.ToString());

            // Balance is updated only when BalOrClBal or RecAmt is positive or the Edit flag is
            // set; otherwise the previous Balance stays. Example: bill 1000, BalOrClBal 100,
            // RecAmt 200, card 300, DC 0, EW 100 gives 300.
            if (bal > 0 || recAmt > 0 || configData._headerData.GetBooleanTValue(FCols.Edit.ToString()))
            {
                configData._headerData.AssignKeyValue(FCols.Balance.ToString(), 
                        configData._headerData.GetDecimalTValue(FCols.BventerValue.ToString())
                        - (bal + recAmt)
                        - (cardAmt + dc + ew));
            }

         }
        /// <summary>
        /// Like the method above, but the balance ignores EWAmt and is forced to 0 when the Edit
        /// flag is off.
        /// </summary>
        public void CalculateBalanceForSIInEditMode(FTransFeaturesData configData)
        {
            decimal LibOrDue = configData._headerData.GetDecimalTValue(FCols.LibOrDue.ToString());
            if (LibOrDue < 0)
                configData._headerData.AssignKeyValue(FCols.BventerValue.ToString(), (configData._headerData.GetDecimalTValue(FCols.NettAmount.ToString()) - System.Math.Abs(configData._headerData.GetDecimalTValue(FCols.LibOrDue.ToString()))));
            else
                configData._headerData.AssignKeyValue(FCols.BventerValue.ToString(), (configData._headerData.GetDecimalTValue(FCols.NettAmount.ToString()) + configData._headerData.GetDecimalTValue(FCols.LibOrDue.ToString())));

            decimal billValue = configData._headerData.GetDecimalTValue(FCols.BventerValue.ToString());
            decimal balOrCloseBAmt = configData._headerData.GetDecimalTValue(FCols.BalOrClBal.ToString());
            decimal recAmtForSI = configData._headerData.GetDecimalTValue(FCols.RecAmt.ToString());
            decimal cardAmtForSI = configData._headerData.GetDecimalTValue(FCols.CardAmt.ToString());
            decimal dcAmtForSI = configData._headerData.GetDecimalTValue(FCols.DCAmt.ToString());

            decimal totalReceived = balOrCloseBAmt + recAmtForSI;

            if (configData._headerData.GetBooleanTValue(FCols.Edit.ToString()))

            {
                // Example: bill 1000, BalOrClBal 100, RecAmt 200, card 300 and DC 50 give 1000 −
                // 300 − 350 = 350.
                configData._headerData.AssignKeyValue(FCols.Balance.ToString(), 
                    billValue - totalReceived - (cardAmtForSI + dcAmtForSI));

            }
            else
            {
                configData._headerData.AssignKeyValue(FCols.Balance.ToString(), 0M);
            }
        }

        /// <summary>
        /// Recomputes LocalAV, taxes, AV and Net for a row whose GMD is already set, taking the
        /// inclusive flag from the header.
        /// </summary>
        public void CalculateAfterGMDValues(FTransDynamicData rowData, FTransDynamicData headerData)
        {

            bool inclusive = headerData.GetBooleanTValue(FCols.Inclusive.ToString());

            CalculateLocalAV(rowData, inclusive, FCols.GMD.ToString(), FCols.SGSTRate.ToString(), FCols.CGSTRate.ToString(), FCols.IGSTRate.ToString(), FCols.LocalAV.ToString());
            CalculateTaxes(rowData);
            GetAssasbleValue(rowData, inclusive);
        }

        /// <summary>
        /// Fills the non-cash payment fields from what remains of the bill after cash paid and cash
        /// amount. It acts only when the Payment tab grid has rows.
        /// </summary>
        public void AssignCashCardValues(FTransFeaturesData configData)
        {
            LandevelDesignerHelper fdh = new LandevelDesignerHelper();
            BFD bfd = fdh.GetBFD(FTabs.Payment.ToString(), configData);
            var bodyData = _dexph.GetBodyDataSource(bfd).ToList();
            if (bodyData.Count > 0)
            {
                decimal BVAmt = configData._headerData.GetDecimalTValue(FCols.BventerValue.ToString());
                decimal PaidAmt = configData._headerData.GetDecimalTValue(FCols.CashPaid.ToString());
                decimal CashAmt = configData._headerData.GetDecimalTValue(FCols.CashAmt.ToString());

               // In edit mode, every non-cash amount and the refund are cleared, and the whole
               // remainder goes to Balance; for example 1000 − 300 − 200 = 500.
               if (configData._headerData.GetBooleanTValue(FCols.Edit.ToString()))
                {
                    configData._headerData.AssignKeyValue(FCols.CardAmt.ToString(), 0M);
                    configData._headerData.AssignKeyValue(FCols.DCAmt.ToString(), 0M);
                    configData._headerData.AssignKeyValue(FCols.EWAmt.ToString(), 0M);
                    configData._headerData.AssignKeyValue(FCols.CashRefund.ToString(), 0M);
                    configData._headerData.AssignKeyValue(FCols.Balance.ToString(), BVAmt - CashAmt - PaidAmt);
                }
                else
                {
                    if ((BVAmt - CashAmt - PaidAmt) > 0)
                    {
                        // A positive remainder is given to DC when the Same flag is set and to
                        // card otherwise, with the balance then 0. Example: remainder 500 with
                        // Same set gives DCAmt 500.
                        if (configData._headerData.GetBooleanTValue(FCols.Same.ToString()))
                        {
                            configData._headerData.AssignKeyValue(FCols.CardAmt.ToString(), 0M);
                            configData._headerData.AssignKeyValue(FCols.EWAmt.ToString(), 0M);
                            configData._headerData.AssignKeyValue(FCols.DCAmt.ToString(), (BVAmt - CashAmt - PaidAmt));
                            configData._headerData.AssignKeyValue(FCols.CashRefund.ToString(), 0M);
                            configData._headerData.AssignKeyValue(FCols.Balance.ToString(), 0M);
                        }
                        else
                        {
                            configData._headerData.AssignKeyValue(FCols.CardAmt.ToString(), (BVAmt - CashAmt - PaidAmt));
                            configData._headerData.AssignKeyValue(FCols.DCAmt.ToString(), 0M);
                            configData._headerData.AssignKeyValue(FCols.EWAmt.ToString(), 0M);
                            configData._headerData.AssignKeyValue(FCols.CashRefund.ToString(), 0M);
                            configData._headerData.AssignKeyValue(FCols.Balance.ToString(), 0M);
                        }
                    }
                    else
                    {
                        // A remainder of zero or less clears all payment splits and the balance;
                        // any overpayment is not turned into a refund here.
                        configData._headerData.AssignKeyValue(FCols.CardAmt.ToString(), 0M);
                        configData._headerData.AssignKeyValue(FCols.DCAmt.ToString(), 0M);
                        configData._headerData.AssignKeyValue(FCols.EWAmt.ToString(), 0M);
                        configData._headerData.AssignKeyValue(FCols.CashRefund.ToString(), 0M);
                        configData._headerData.AssignKeyValue(FCols.Balance.ToString(), 0M);
                    }
                }
            }
        }

        /// <summary>
        /// Example: Net total 1000 with LocalTax 20 and OtherDedAmt 50 gives 970.
        /// </summary>
        private decimal CalculateNetWithCD(decimal net, FTransFeaturesData configData)
        {
            decimal otherDeductAmt = configData._headerData.GetDecimalTValue(FCols.OtherDedAmt.ToString());
            decimal localTax = configData._headerData.GetDecimalTValue(FCols.LocalTax.ToString());
            return (net + localTax - otherDeductAmt);
        }

        /// <summary>
        /// Public entry point for the header-entry line; forwards to the H-column pipeline
        /// unchanged.
        /// </summary>
        public void DALDEFENHeaderCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties = false)
        {
            QuaveNiaHearValuesCalculations(rowData, headerData, productRates, taxRates, productProperties);
        }
        /// <summary>
        /// Mirrors CalculateBodyValues step for step on the H-prefixed columns. The values are
        /// written into rowData, with the inclusive flag still read from headerData.
        /// </summary>
        private void QuaveNiaHearValuesCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties)
        {
            bool inclusive = headerData.GetBooleanTValue(FCols.Inclusive.ToString());
            if (productProperties)
                _fth.SetProductProperties(rowData, FCols.HProduct.ToString());

            if (productRates)                
                AssignProductRates(rowData, headerData, FCols.HProduct.ToString(), FCols.HNLC.ToString(), FCols.HRate.ToString(), FCols.HMRP.ToString(), FCols.HMaxDisc.ToString());

            GetGrossValue(rowData, FCols.HQty.ToString(), FCols.HRate.ToString(), FCols.HGross.ToString());
            GetDiscValue(rowData, headerData, FCols.HMaxDisc.ToString(), FCols.HDisc.ToString(), FCols.HGross.ToString());
            GetGMDValue(rowData, FCols.HGross.ToString(), FCols.HDisc.ToString(), FCols.HGMD.ToString());
            if (taxRates)
                AssignTaxes(rowData, headerData, FCols.HProduct.ToString(), FCols.HSGSTRate.ToString(), FCols.HCGSTRate.ToString(), FCols.HIGSTRate.ToString());
            // The literal "HLocalAV" must match the name of FCols.HLocalAV, because
            // CalculateHTaxes and GetHAssasbleValue read it back by that name.
            CalculateLocalAV(rowData, inclusive, FCols.HGMD.ToString(), FCols.HSGSTRate.ToString(), FCols.HCGSTRate.ToString(), FCols.HIGSTRate.ToString(), "HLocalAV");

            CalculateHTaxes(rowData);
            GetHAssasbleValue(rowData, inclusive);
        }
        /// <summary>
        /// Sets the bill value from NettAmount and LibOrDue without roundoff. Balance is bill value
        /// minus BalOrClBal only; for example 950 − 200 = 750.
        /// </summary>
        public void BillValueAndBalanceCalculation(FTransFeaturesData configData)
        {
            decimal LibOrDue = configData._headerData.GetDecimalTValue(FCols.LibOrDue.ToString());

            if (LibOrDue<0)
                configData._headerData.AssignKeyValue(FCols.BventerValue.ToString(), (configData._headerData.GetDecimalTValue(FCols.NettAmount.ToString()) - System.Math.Abs(configData._headerData.GetDecimalTValue(FCols.LibOrDue.ToString()))));
            else
                configData._headerData.AssignKeyValue(FCols.BventerValue.ToString(), (configData._headerData.GetDecimalTValue(FCols.NettAmount.ToString()) + configData._headerData.GetDecimalTValue(FCols.LibOrDue.ToString())));

            configData._headerData.AssignKeyValue(FCols.Balance.ToString(), (configData._headerData.GetDecimalTValue(FCols.BventerValue.ToString()) - configData._headerData.GetDecimalTValue(FCols.BalOrClBal.ToString())));
        }

        /// <summary>
        /// Runs the line pipeline on the Ex-prefixed exchange columns, reading the inclusive flag
        /// from ExInclusive instead of Inclusive. The product is still taken from the plain Product
        /// column for the property, rate and tax lookups.
        /// </summary>
        public void CalculateExchangeBodyValues(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties)
        {
            bool inclusive = headerData.GetBooleanTValue(DALDEFENColNames.ExInclusive.ToString());
            if (productProperties)
            {
                // The product properties here come from a freshly created helper rather than the
                // struct's field.
                LandevelTransHelper _fth = new LandevelTransHelper();
                _fth.SetProductProperties(rowData, FCols.Product.ToString());
            }

            if (productRates)
                AssignProductRates(rowData, headerData, FCols.Product.ToString(),
                    DALDEFENColNames.ExNLC.ToString(), DALDEFENColNames.ExRate.ToString(), DALDEFENColNames.ExMRP.ToString(), DALDEFENColNames.ExDiscRate.ToString());

            GetGrossValue(rowData, DALDEFENColNames.ExQty.ToString(), DALDEFENColNames.ExRate.ToString(), DALDEFENColNames.ExGross.ToString());
            GetDiscValue(rowData, headerData, DALDEFENColNames.ExDiscRate.ToString(), DALDEFENColNames.ExDisc.ToString(), DALDEFENColNames.ExGross.ToString());
            GetGMDValue(rowData, DALDEFENColNames.ExGross.ToString(), DALDEFENColNames.ExDisc.ToString(), DALDEFENColNames.ExGMD.ToString());
            if (taxRates)

                AssignTaxes(rowData, headerData, FCols.Product.ToString(),
                    DALDEFENColNames.ExSGSTRate.ToString(), DALDEFENColNames.ExCGSTRate.ToString(), DALDEFENColNames.ExIGSTRate.ToString());
            CalculateLocalAV(rowData, inclusive, DALDEFENColNames.ExGMD.ToString(),
                DALDEFENColNames.ExSGSTRate.ToString(), DALDEFENColNames.ExCGSTRate.ToString(), DALDEFENColNames.ExIGSTRate.ToString(), DALDEFENColNames.ExLocalAV.ToString());

            CalculateExchangeTaxes(rowData);
            GetExchangeAssasbleValue(rowData, inclusive);
        }

        /// <summary>
        /// Exchange twin of CalculateTaxes: each tax is ExLocalAV × rate / 100, rounded to two
        /// places.
        /// </summary>
        private void CalculateExchangeTaxes(FTransDynamicData rowData)
        {
            decimal AV = rowData.GetDecimalTValue(DALDEFENColNames.ExLocalAV.ToString());
            rowData.AssignKeyValue(DALDEFENColNames.ExSGST.ToString(), (Math.Round((AV * rowData.GetDecimalTValue(DALDEFENColNames.ExSGSTRate.ToString()) / 100), 2)));
            rowData.AssignKeyValue(DALDEFENColNames.ExCGST.ToString(), (Math.Round((AV * rowData.GetDecimalTValue(DALDEFENColNames.ExCGSTRate.ToString()) / 100), 2)));
            rowData.AssignKeyValue(DALDEFENColNames.ExIGST.ToString(), (Math.Round((AV * rowData.GetDecimalTValue(DALDEFENColNames.ExIGSTRate.ToString()) / 100), 2)));
        }

        /// <summary>
        /// Exchange twin of GetAssasbleValue; in inclusive mode, ExAV absorbs the tax rounding so
        /// that ExNet equals ExGMD.
        /// </summary>
        public void GetExchangeAssasbleValue(FTransDynamicData rowData, bool inclusive)
        {
            decimal netwithoutround = rowData.GetDecimalTValue(DALDEFENColNames.ExGMD.ToString());
            decimal cgstrate = rowData.GetDecimalTValue(DALDEFENColNames.ExCGSTRate.ToString());
            decimal cgst = rowData.GetDecimalTValue(DALDEFENColNames.ExCGST.ToString());
            decimal sgstrate = rowData.GetDecimalTValue(DALDEFENColNames.ExSGSTRate.ToString());
            decimal sgst = rowData.GetDecimalTValue(DALDEFENColNames.ExSGST.ToString());
            decimal igstrate = rowData.GetDecimalTValue(DALDEFENColNames.ExIGSTRate.ToString());
            decimal igst = rowData.GetDecimalTValue(DALDEFENColNames.ExIGST.ToString());
            decimal localAV = rowData.GetDecimalTValue(DALDEFENColNames.ExLocalAV.ToString());

            if (inclusive)
            {
                decimal roundoffnet = netwithoutround - (localAV + sgst + cgst + igst);
                rowData.AssignKeyValue(DALDEFENColNames.ExAV.ToString(), (Math.Round((localAV + roundoffnet), 2)));
                rowData.AssignKeyValue(DALDEFENColNames.ExNet.ToString(), (Math.Round((rowData.GetDecimalTValue(DALDEFENColNames.ExAV.ToString()) + sgst + cgst + igst), 2)));
            }
            else
            {
                rowData.AssignKeyValue(DALDEFENColNames.ExAV.ToString(), (Math.Round(localAV, 2)));
                rowData.AssignKeyValue(DALDEFENColNames.ExNet.ToString(), (Math.Round((localAV + sgst + cgst + igst), 2)));
            }
        }

       /// <summary>
       /// Handles an edited exchange row, branching on the grid address of bfd; addresses other
       /// than "B1" and "B2" do nothing. The header values come from _configData, and
       /// afterVATBillId is passed to the barcode assignment in both cases.
       /// </summary>
       public void GetExchangeBodyValuesCalculations(BFD bfd, FTransDynamicData rowData, long transId, int tabId, bool editClicked, FTransFeaturesData _configData)
        {
            long afterVATBillId = rowData.GetLongTValue(FCols.AfterVATBillID.ToString());
            switch (bfd.address)
            {
                // For a B1 row, the line number is CSNo when positive and POSNo otherwise.
                // Barcodes are assigned with that number, and the exchange values are recomputed
                // with only the product-property lookup turned on.
                case "B1":
                    int prNo = 0;
                    if (rowData.GetIntTValue(FCols.CSNo.ToString()) > 0)
                        prNo = rowData.GetIntTValue(FCols.CSNo.ToString());
                    else
                        prNo = rowData.GetIntTValue(FCols.POSNo.ToString());

                    //bind product properties
                    LandevelTransHelper _fth = new LandevelTransHelper();
                    _fth.SetProductProperties(rowData, FCols.Product.ToString());

                    // Update barcodes as master bill line no
                    DALDEFENTransHelper dpMethods = new DALDEFENTransHelper();
                    dpMethods.AssignDALDEFENBarcodes(transId, prNo, 0, rowData, tabId, afterVATBillId, editClicked);

                    DALDEFENCalculationHelper cells = new DALDEFENCalculationHelper();
                    // Rate and tax lookups are off here, so the exchange rate, discount rate and
                    // tax rates already on the row are used.
                    cells.CalculateExchangeBodyValues(rowData, _configData._headerData, false, false, true);

                    break;
                // For a B2 row, the row is tied to a Payment-tab row and merges its barcodes into
                // that row.
                case "B2":

                    LandevelDesignerHelper fdh = new LandevelDesignerHelper();
                    BFD b1Bfd = fdh.GetBFD(FTabs.Payment.ToString(), _configData);

                    int pr_No = 0;
                    // cName is the Payment-grid column used for matching: CSNo when this row's
                    // CSNo is positive, POSNo otherwise.
                    string cName = FCols.POSNo.ToString();
                    if (rowData.GetIntTValue(FCols.CSNo.ToString()) > 0)
                    {
                        pr_No = rowData.GetIntTValue(FCols.CSNo.ToString());
                        cName = FCols.CSNo.ToString();
                    }
                    else
                        pr_No = rowData.GetIntTValue(FCols.POSNo.ToString());



                    int recordNumber = rowData.GetIntTValue(DALDEFENColNames.PRNo.ToString());

                    //update barcodes as master bill line no
                    dpMethods = new DALDEFENTransHelper();
                    // Here the row's own PRNo is passed as the record number, and the CSNo or
                    // POSNo value as the second number.
                    dpMethods.AssignDALDEFENBarcodes(transId, recordNumber, pr_No, rowData, tabId, afterVATBillId, editClicked);

                    ObservableCollection<FTransDynamicData> b1bodyData = _dexph.GetBodyDataSource(b1Bfd);
                    // Matches Payment rows whose cName value equals this row's PRNo. Only the
                    // first match is used below, and no match leaves the Payment grid untouched.
                    var gridRow = b1bodyData.Where(x => x.GetIntTValue(cName).Equals(rowData.GetIntTValue(DALDEFENColNames.PRNo.ToString()))).ToArray();

                    if (gridRow != null && gridRow.Count() > 0)
                    {
                        rowData.AssignKeyValue(FCols.Product.ToString(), gridRow[0].GetCMDTValue(FCols.Product.ToString()));
                        List<CommonMstData> barList = _dexph.GetBarcodeList(gridRow[0]);
                        // The matched row's barcodes come first, followed by this row's, with no
                        // removal of duplicates; the combined list then replaces the matched row's
                        // BarCodes value.
                        barList.AddRange(_dexph.GetBarcodeList(rowData));
                        gridRow[0].AssignKeyValue(FCols.BarCodes.ToString(), barList);

                        if (editClicked)
                        {
                            // In edit mode, TEditValue receives a new list holding the same
                            // barcode items, so adding to or removing from one list does not
                            // change the other.
                            FTransValuesData barValues = gridRow[0].GetValue(FCols.BarCodes.ToString());
                            List<CommonMstData> tEdit = new List<CommonMstData>();
                            for (int k = 0; k < barList.Count(); k++)
                            {
                                tEdit.Add(barList[k]);
                            }
                            barValues.TEditValue = tEdit;
                        }
                    }
                    break;
            }
        }

    }
}
