/*
 * Computes the figures for gold and stone items held in string-keyed columns on FTransDynamicData.
 * Per row, it derives weights and the gold, wastage, making and stone amounts, then the SGST, CGST
 * and IGST rates, the taxes, AssVal and LineTotal. At bill level it sums LineTotal into
 * NetBeforeRF and rounds that into NetDocAmt. It then splits the result across cash, card, refund
 * and on-account balance fields on the header. Each step reads columns an earlier step wrote, so
 * the order of calls matters. Gold rates are loaded per metal type into a dictionary that the
 * barcode and all-rows methods pass down to each row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;

namespace TalvaTec.Transactions
{
    /// <summary>
    /// A struct whose only state is _fth, so each copy of the struct carries the same _fth value
    /// into every method below.
    /// </summary>
    public struct JwlCalculationHelper
    {
        /// <summary>
        /// Backs the product-property, metal-type, tax-rate and round-off lookups made through
        /// SetProductProperties, GetProductMetalType, GetProductTaxRatesForAccounts and SetRounoff.
        /// </summary>
        LandevelTransHelper _fth;

        #region [Row Calculations]
        public decimal GetGrossWeight(FTransDynamicData rowData)
        {
            // GrossWeight is quantity times unit weight, less StonesWeight. StonesWeight is the
            // value on the row, which CalculateAmounts recomputes from Carat before calling this.
            // For example, 2 * 5.000 - 0.400 = 9.600.
            return ((rowData.GetDecimalTValue(FCols.Quantity.ToString())) * (rowData.GetDecimalTValue(JwlColNames.Weight.ToString())) - (rowData.GetDecimalTValue(JwlColNames.StonesWeight.ToString())));
        }
        public decimal GetActualWeight(FTransDynamicData rowData)
        {
            // GrossWeight is scaled by GivenPercentage as a percent, for example 9.600 / 100 *
            // 91.6 = 8.7936. It reads the stored GrossWeight column, so a gross weight must be
            // assigned to the row first.
            return ((rowData.GetDecimalTValue(JwlColNames.GrossWeight.ToString()) / 100) * rowData.GetDecimalTValue(JwlColNames.GivenPercentage.ToString()));
        }

        /// <summary>
        /// Fills every derived weight and amount column of one row in a fixed order. Each step
        /// either assigns a column that a later helper reads back (StonesWeight before
        /// GetGrossWeight, GrossWeight before GetActualWeight) or passes its value on directly.
        /// Reordering the assignments would make those helpers read stale values.
        /// </summary>
        public void CalculateAmounts(FTransDynamicData rowData, FTransDynamicData headerData)
        {
            // One carat is 0.2 grams, so 2 carats give 0.4 g. The stored value is read by
            // GetGrossWeight below.
            decimal stonesWeight = GetStonesWeight(rowData.GetDecimalTValue(JwlColNames.Carat.ToString()));
            rowData.AssignKeyValue(JwlColNames.StonesWeight.ToString(), stonesWeight);
            decimal grossWeight = GetGrossWeight(rowData);
            rowData.AssignKeyValue(JwlColNames.GrossWeight.ToString(), grossWeight);
            decimal actualWeight = GetActualWeight(rowData);
            rowData.AssignKeyValue(JwlColNames.ActualWeight.ToString(), actualWeight);
            decimal rate = rowData.GetDecimalTValue(FCols.Rate.ToString());
            // Gold amount is rate times actual weight, for example 6000 * 8.7936 = 52761.6.
            decimal goldAmount = GetGoldAmount(rate, actualWeight);
            rowData.AssignKeyValue(JwlColNames.GoldAmt.ToString(), goldAmount);
            decimal wastageGrams = 0;
            // With the header flag EGWC set, wastage is a percent of GrossWeight; otherwise it is
            // a percent of the unit Weight, which is not multiplied by Quantity. With
            // WstPercentage 10, gross 9.600 gives 0.96 g and Weight 5.000 gives 0.5 g.
            if (headerData.GetBooleanTValue(JwlColNames.EGWC.ToString()))
                wastageGrams = (rowData.GetDecimalTValue(JwlColNames.GrossWeight.ToString()) / 100) * rowData.GetDecimalTValue(JwlColNames.WstPercentage.ToString());
            else
                wastageGrams = (rowData.GetDecimalTValue(JwlColNames.Weight.ToString()) / 100) * rowData.GetDecimalTValue(JwlColNames.WstPercentage.ToString());
            rowData.AssignKeyValue(JwlColNames.WstGrams.ToString(), wastageGrams);
            // Wastage is priced at the same rate as the gold.
            decimal wastageAmt = GetGoldAmount(rate, wastageGrams);
            rowData.AssignKeyValue(JwlColNames.WstAmt.ToString(), wastageAmt);
            // TotalWstAmt holds gold plus wastage amount, not wastage alone.
            rowData.AssignKeyValue(JwlColNames.TotalWstAmt.ToString(), (wastageAmt + goldAmount));
            // Sums actual weight and wastage grams, so the column is a weight in grams.
            decimal totalGOldWastageWeight = GetTotalGplusWstWeight(actualWeight, wastageGrams);
            rowData.AssignKeyValue(JwlColNames.GplusWstWeight.ToString(), totalGOldWastageWeight);
            decimal mkChrgs = 0;
            // With EGWC set, MakingCharges is a per-gram charge multiplied by GrossWeight (9.600 *
            // 300 = 2880). Otherwise it is taken as a flat amount for the row.
            if (headerData.GetBooleanTValue(JwlColNames.EGWC.ToString()))
                mkChrgs = (rowData.GetDecimalTValue(JwlColNames.GrossWeight.ToString())) * (rowData.GetDecimalTValue(JwlColNames.MakingCharges.ToString()));
            else
                mkChrgs = rowData.GetDecimalTValue(JwlColNames.MakingCharges.ToString());
            rowData.AssignKeyValue(JwlColNames.TotalMakingCharges.ToString(), mkChrgs);
            decimal stonecharges = rowData.GetDecimalTValue(JwlColNames.StonesCharges.ToString());

            // Stones weight is added back because GrossWeight already excludes it, so the total
            // equals Quantity * Weight + wastage. For example, 9.600 + 0.96 + 0.4 = 10.96.
            decimal totalWeight = GetTotalWeight(grossWeight, wastageGrams, stonesWeight);
            rowData.AssignKeyValue(JwlColNames.TotalWeight.ToString(), totalWeight);
            // TotalAmt is the input that CalculateAfterGMDValues later turns into LocalAV, taxes
            // and LineTotal.
            decimal totalAmount = GetTotalAmount(goldAmount, (wastageAmt), mkChrgs, stonecharges);
            rowData.AssignKeyValue(JwlColNames.TotalAmt.ToString(), totalAmount);

        }

        private decimal GetTotalAmount(decimal goldAmount, decimal wastageAmt, decimal makingCharges, decimal stonesCharges)
        {
            return goldAmount + wastageAmt + makingCharges + stonesCharges;
        }

        private decimal GetGoldAmount(decimal rate, decimal actualWeight)
        {
            return rate * actualWeight;
        }

        private decimal GetWastageAmount(decimal rate, decimal wastageGrams)
        {
            return rate * wastageGrams;
        }
        /// <summary>
        /// Carat times 0.2 from GetStoneCaratCalculationMenber, so 2 carats give 0.4.
        /// </summary>
        private decimal GetStonesWeight(decimal carat)
        {
            return carat * GetStoneCaratCalculationMenber();
        }

        /// <summary>
        /// CalculateAmounts passes actual weight and wastage grams here, so the sum is a weight
        /// even though the parameters are named as amounts.
        /// </summary>
        private decimal GetTotalGplusWstWeight(decimal goldAmount, decimal wastageAmt)
        {
            return goldAmount + wastageAmt;
        }

        private decimal GetTotalWeight(decimal GrossWeight, decimal WastageGrams, decimal StonesWeight)
        {
            return GrossWeight + WastageGrams + StonesWeight;
        }

        public decimal GetStoneCaratCalculationMenber()
        {
            // Converting the double 0.2 yields the decimal 0.2 used as grams per carat.
            return Convert.ToDecimal(0.2);
        }

        public decimal GetStoneWeightCalculationMenber()
        {
            return Convert.ToDecimal(5);
        }


        /// <summary>
        /// for in adding and edit mode
        /// </summary>
        public void JwlHeaderCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool taxRates, bool productProperties)
        {
            bool inclusive = headerData.GetBooleanTValue(FCols.IOID.ToString());
            // Product properties are applied before CalculateAmounts and before the product Id is
            // read for taxes. The product is taken from the ProductId column here, while the other
            // row methods use HCommodityprdid.
            if (productProperties)
                _fth.SetProductProperties(rowData, FCols.ProductId.ToString());
            CalculateAmounts(rowData, headerData);
            if (taxRates)
            {
                // Rates go first into the HSGSTRate, HCGSTRate and HIGSTRate columns. They are
                // then copied into the plain rate columns, because CalculateLocalAV and
                // CalculateTaxes only read SGSTRate, CGSTRate and IGSTRate.
                AssignTaxes(rowData, headerData, FCols.ProductId.ToString(), FCols.HSGSTRate.ToString(), FCols.HCGSTRate.ToString(), FCols.HIGSTRate.ToString());
                rowData.AssignKeyValue(FCols.SGSTRate.ToString(), rowData.GetDecimalTValue(FCols.HSGSTRate.ToString()));
                rowData.AssignKeyValue(FCols.CGSTRate.ToString(), rowData.GetDecimalTValue(FCols.HCGSTRate.ToString()));
                rowData.AssignKeyValue(FCols.IGSTRate.ToString(), rowData.GetDecimalTValue(FCols.HIGSTRate.ToString()));
            }
            // Runs last because it reads TotalAmt from CalculateAmounts and the rates assigned
            // just above.
            CalculateAfterGMDValues(rowData, headerData);
        }
        /// <summary>
        /// for in adding and edit mode
        /// </summary>
        public void JwlCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool taxRates, bool productProperties)
        {
            bool inclusive = headerData.GetBooleanTValue(FCols.IOID.ToString());
            // Same sequence as JwlHeaderCalculations, but keyed on HCommodityprdid. Tax rates are
            // written straight into SGSTRate, CGSTRate and IGSTRate.
            if (productProperties)
                _fth.SetProductProperties(rowData, FCols.HCommodityprdid.ToString());
            CalculateAmounts(rowData, headerData);
            // When taxRates is false, the row keeps whatever rates it already holds, and those are
            // used for the taxes.
            if (taxRates)
                AssignTaxes(rowData, headerData, FCols.HCommodityprdid.ToString(), FCols.SGSTRate.ToString(), FCols.CGSTRate.ToString(), FCols.IGSTRate.ToString());
            CalculateAfterGMDValues(rowData, headerData);
        }

        /// <summary>
        /// Extends JwlCalculations by optionally setting the row's metal type and its Rate from
        /// goldRatesDictList before the amounts are computed.
        /// </summary>
        public void JwlCalculationsForProductBarcodeAdding(FTransDynamicData rowData, FTransDynamicData headerData, Dictionary<long, decimal> goldRatesDictList, bool taxRates, bool productProperties, bool productMetalType)
        {
            bool inclusive = headerData.GetBooleanTValue(FCols.IOID.ToString());
            if (productProperties)
                _fth.SetProductProperties(rowData, FCols.HCommodityprdid.ToString());

            // Both calls must precede CalculateAmounts, which reads Rate. GetProductMetalTypeId
            // must come first, because GetgoldRatebyMetalTypeId looks for the MetalTypeId column
            // it adds.
            if (productMetalType)
            {
                GetProductMetalTypeId(rowData);
                GetgoldRatebyMetalTypeId(rowData, goldRatesDictList);
            }

            CalculateAmounts(rowData, headerData);

            if (taxRates)
                AssignTaxes(rowData, headerData, FCols.HCommodityprdid.ToString(), FCols.SGSTRate.ToString(), FCols.CGSTRate.ToString(), FCols.IGSTRate.ToString());
            CalculateAfterGMDValues(rowData, headerData);
        }
    
        /// <summary>
        /// Sets Rate only when the row has a MetalTypeId column. A null or empty dictionary, as
        /// returned by GoldRateGettingProcessByDate when no rates exist, sets Rate to 0. A row
        /// without the column keeps its current Rate.
        /// </summary>
        private void GetgoldRatebyMetalTypeId(FTransDynamicData rowData, Dictionary<long, decimal> goldRatesDictList)
        {
            if (rowData._MyDict.ContainsKey(JwlColNames.MetalTypeId.ToString()))
            {
                if (goldRatesDictList != null && goldRatesDictList.Count > 0)
                {
                    // A metal type with no rate for the day gets a rate of zero.
                    decimal goldRate;
                    goldRatesDictList.TryGetValue(rowData.GetCMDTValue(JwlColNames.MetalTypeId.ToString()).Id, out goldRate);
                    rowData.AssignKeyValue(FCols.Rate.ToString(), goldRate);
                }
                else
                    rowData.AssignKeyValue(FCols.Rate.ToString(), 0m);
            }
        }

        /// <summary>
        /// Adds MetalTypeId to the row from the product's metal type, using only the first returned
        /// row. Nothing is added when the product Id is 0 or less or no rows come back.
        /// </summary>
        private void GetProductMetalTypeId(FTransDynamicData rowData)
        {
            if (rowData.GetCMDTValue(FCols.HCommodityprdid.ToString()).Id > 0)
            {
                DataTable dt = _fth.GetProductMetalType(rowData.GetCMDTValue(FCols.HCommodityprdid.ToString()).Id);
                if (dt != null && dt.Rows.Count > 0)
                {
                    CommonMstData cmdt = new CommonMstData();
                    // If a column is absent, the matching field keeps its default: Id stays 0 and
                    // Name stays null.
                    if (dt.Columns.Contains("MetalTyepeId"))
                        cmdt.Id = Convert.ToInt64(dt.Rows[0]["MetalTyepeId"]);
                    if (dt.Columns.Contains("MetalTyepeName"))
                        cmdt.Name = dt.Rows[0]["MetalTyepeName"].ToString();
                    rowData.AddMemberToDict(JwlColNames.MetalTypeId.ToString(), FDataTypes.CMDT.ToString(), cmdt);
                }
            }
        }
       

        /// <summary>
        /// Recomputes every body row through JwlCalculations. Rows are fetched by index from 0 to
        /// the body's row count minus one, and any index that returns no data is skipped.
        /// </summary>
        public void JwlCalculationsForAllRows(BFD bfd, FTransDynamicData headerData, bool taxRates, bool productProperties)
        {
            bool inclusive = headerData.GetBooleanTValue(FCols.IOID.ToString());

            int rowsCount = new LandevelDesignerHelper().GetRowsCountOfBody(bfd);
            for (int i = 0; i < rowsCount; i++)
            {
                FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, i);
                if (rowData != null)
                {
                    JwlCalculations(rowData, headerData, taxRates, productProperties);
                }
            }
        }
        /// <summary>
        /// Same row loop as JwlCalculationsForAllRows, but each row goes through
        /// JwlCalculationsForProductBarcodeAdding with the shared gold-rate dictionary.
        /// </summary>
        public void JwlCalculationsForGoldRateAllRows(BFD bfd, FTransDynamicData headerData, Dictionary<long, decimal> goldRatesDictList, bool taxRates, bool productProperties, bool productMetalType)
        {
            bool inclusive = headerData.GetBooleanTValue(FCols.IOID.ToString());

            int rowsCount = new LandevelDesignerHelper().GetRowsCountOfBody(bfd);
            for (int i = 0; i < rowsCount; i++)
            {
                FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, i);
                if (rowData != null)
                {
                    JwlCalculationsForProductBarcodeAdding(rowData, headerData, goldRatesDictList, taxRates, productProperties, productMetalType);
                }
            }
        }


        #region [Common Calculations]

        /// <summary>
        /// Looks up the three rates for the header account, the document date as a yyyyMMdd string
        /// and the product read from the productName column. It then writes them into the target
        /// columns named by the last three parameters.
        /// </summary>
        private void AssignTaxes(FTransDynamicData rowData, FTransDynamicData headerData, string productName, string sgstRateName, string cgstRateName, string igstRateName)
        {
            long productId = rowData.GetCMDTValue(productName).Id;
            long accountId = headerData.GetCMDTValue(FCols.HAccountId.ToString()).Id;
            string docDate = headerData.GetDateyyyyMMddTValue(FCols.PDate.ToString());
            Dictionary<string, object> taxRates = _fth.GetProductTaxRatesForAccounts(accountId, docDate, productId);
            // With a non-empty result, each rate is stored as its string form, and a key missing
            // from the result becomes an empty string. With an empty result, all three are set to
            // 0m.
            if (taxRates.Count > 0)
            {
                string sgstRate = string.Empty;
                if (taxRates.ContainsKey(FCols.SGSTRate.ToString()))
                    sgstRate = taxRates[FCols.SGSTRate.ToString()].ToString();
                string cgstRate = string.Empty;
                if (taxRates.ContainsKey(FCols.CGSTRate.ToString()))
                    cgstRate = taxRates[FCols.CGSTRate.ToString()].ToString();
                string igstRate = string.Empty;
                if (taxRates.ContainsKey(FCols.IGSTRate.ToString()))
                    igstRate = taxRates[FCols.IGSTRate.ToString()].ToString();
                rowData.AssignKeyValue(sgstRateName, sgstRate);
                rowData.AssignKeyValue(cgstRateName, cgstRate);
                rowData.AssignKeyValue(igstRateName, igstRate);
            }
            else
            {
                rowData.AssignKeyValue(sgstRateName, 0m);
                rowData.AssignKeyValue(cgstRateName, 0m);
                rowData.AssignKeyValue(igstRateName, 0m);
            }
        }

        /// <summary>
        /// Fixed order: LocalAV is derived from TotalAmt and the rates, the taxes from LocalAV, and
        /// then AssVal and LineTotal from all of them.
        /// </summary>
        public void CalculateAfterGMDValues(FTransDynamicData rowData, FTransDynamicData headerData)
        {
            bool inclusive = headerData.GetBooleanTValue(FCols.IOID.ToString());
            CalculateLocalAV(rowData, inclusive, JwlColNames.TotalAmt.ToString(), FCols.SGSTRate.ToString(), FCols.CGSTRate.ToString(), FCols.IGSTRate.ToString(), FCols.LocalAV.ToString());
            CalculateTaxes(rowData);
            GetAssasbleValue(rowData, inclusive);
        }

        internal void CalculateLocalAV(FTransDynamicData rowData, bool inclusive, string totalAmtName, string sgstRateName, string cgstRateName, string igstRateName, string localAVName)
        {
            // scessRate, ohcessRate and ioRate are held at zero, so the inclusive divisor reduces
            // to 100 + CGSTRate + SGSTRate + IGSTRate.
            decimal scessRate = 0;
            decimal ohcessRate = 0;
            decimal ioRate = 0;
            decimal totalAmt = rowData.GetDecimalTValue(totalAmtName);
            decimal cgstRate = rowData.GetDecimalTValue(cgstRateName);
            decimal sgstRate = rowData.GetDecimalTValue(sgstRateName);
            decimal igstRate = rowData.GetDecimalTValue(igstRateName);
            decimal localAV = 0;
            // For an inclusive price, the tax share is removed from TotalAmt. For example, 10300 *
            // 100 / (100 + 1.5 + 1.5 + 0) = 10000. For an exclusive price, TotalAmt is already the
            // pre-tax value.
            if (inclusive)
            {
                localAV = (totalAmt * 100) / (100 + cgstRate + (cgstRate * (scessRate + ohcessRate)) / 100 + sgstRate + igstRate + ioRate);
            }
            else
            {
                localAV = totalAmt;
            }
            // LocalAV is added as a DTV member, and CalculateTaxes and GetAssasbleValue read it
            // back from the row.
            rowData.AddMemberToDict(localAVName, FDataTypes.DTV.ToString(), localAV);
        }

        private void CalculateTaxes(FTransDynamicData rowData)
        {
            decimal localAV = rowData.GetDecimalTValue(FCols.LocalAV.ToString());
            // Each tax is LocalAV times its rate over 100, rounded to 2 places; for example, 10000
            // * 1.5 / 100 = 150.00. Math.Round on decimal uses round-half-to-even by default.
            rowData.AssignKeyValue(FCols.SGST.ToString(), Math.Round((((localAV) * (rowData.GetDecimalTValue(FCols.SGSTRate.ToString()))) / 100), 2));
            rowData.AssignKeyValue(FCols.CGST.ToString(), Math.Round((((localAV) * (rowData.GetDecimalTValue(FCols.CGSTRate.ToString()))) / 100), 2));
            rowData.AssignKeyValue(FCols.IGST.ToString(), Math.Round((((localAV) * (rowData.GetDecimalTValue(FCols.IGSTRate.ToString()))) / 100), 2));
           
        }

        public void GetAssasbleValue(FTransDynamicData rowData, bool inclusive)
        {
            decimal totalAmt = rowData.GetDecimalTValue(JwlColNames.TotalAmt.ToString());
            decimal cgst = rowData.GetDecimalTValue(FCols.CGST.ToString());
            decimal igst = rowData.GetDecimalTValue(FCols.IGST.ToString());
            decimal sgst = rowData.GetDecimalTValue(FCols.SGST.ToString());
            decimal localAV = rowData.GetDecimalTValue(FCols.LocalAV.ToString());
            // For an inclusive price, beforeTaxes is the rounding leftover, so AssVal comes to
            // TotalAmt minus the rounded taxes and LineTotal returns to TotalAmt. For example,
            // with TotalAmt 10000 and rates 1.5 and 1.5, LocalAV is about 9708.7379 and each tax
            // is 145.63. That gives AssVal 9708.74 and LineTotal 10000.00.
            if (inclusive)
            {
                decimal beforeTaxes = totalAmt - (localAV + cgst + igst + sgst);
                rowData.AssignKeyValue(FCols.AssVal.ToString(), Math.Round((localAV + beforeTaxes), 2));
                rowData.AssignKeyValue(FCols.LineTotal.ToString(), Math.Round(((rowData.GetDecimalTValue(FCols.AssVal.ToString())) + cgst + igst + sgst), 2));
            }
            else
            {
                // For an exclusive price, AssVal is LocalAV rounded, and LineTotal adds the three
                // rounded taxes on top.
                rowData.AssignKeyValue(FCols.AssVal.ToString(), Math.Round(localAV, 2));
                rowData.AssignKeyValue(FCols.LineTotal.ToString(), Math.Round((localAV + cgst + igst + sgst), 2));
            }
        }
        #endregion

        #endregion

        #region [BillingCalculations]

        /// <summary>
        /// Does nothing when the body has no data. Otherwise it sums LineTotal over the rows,
        /// applies the add and less order amounts, sets the bill discount, and stores NetBeforeRF
        /// for CalculateBV to round.
        /// </summary>
        public void CalculateBVBfrRoundoff(BFD bfd, FTransFeaturesData configData)
        {
            if (new FIDevExpHelper().CheckBodyData(bfd))
            {
                decimal net = new FIDevExpHelper().GetSumValue(bfd, FCols.LineTotal.ToString());
                decimal netBV = CalculateNetWithCD(net, configData);
                // BillDisc is read from the header right after this call, so a non-positive
                // BillDiscRate leaves any earlier BillDisc in place and it is still subtracted.
                CalculateBillDisc(configData, netBV);
                // For example, a LineTotal sum of 10000 less 500 gives 9500, and a 2 percent
                // discount of 190 leaves NetBeforeRF at 9310.
                decimal netWithBillDisc = netBV - configData._headerData.GetDecimalTValue(JwlColNames.BillDisc.ToString());
                configData._headerData.AssignKeyValue(FCols.NetBeforeRF.ToString(), netWithBillDisc);
            }
        }

        public void CalculateBillDisc(FTransFeaturesData configData, decimal netBV)
        {
            // BillDisc is only written when BillDiscRate is above zero; otherwise the header value
            // is left untouched.
            if (configData._headerData.GetDecimalTValue(JwlColNames.BillDiscRate.ToString()) > 0)
            {
                configData._headerData.AssignKeyValue(JwlColNames.BillDisc.ToString(), ((netBV * (configData._headerData.GetDecimalTValue(JwlColNames.BillDiscRate.ToString())) / 100)));
            }
        }

        /// <summary>
        /// Returns the net plus AddOrder minus LessOrder, both taken from the header.
        /// </summary>
        private decimal CalculateNetWithCD(decimal net, FTransFeaturesData configData)
        {
            decimal less = configData._headerData.GetDecimalTValue(FCols.LessOrder.ToString());
            decimal add = configData._headerData.GetDecimalTValue(FCols.AddOrder.ToString());
            return (net + add - less);
        }

        /// <summary>
        /// CalculateBV must run first, because CalculateBalance reads the NetDocAmt it writes.
        /// </summary>
        public void CalculateBillValueAndBalance(FTransFeaturesData configData)
        {
            CalculateBV(configData);
            CalculateBalance(configData);
        }

        public void CalculateBV(FTransFeaturesData configData)
        {
            decimal beforeRf = configData._headerData.GetDecimalTValue(FCols.NetBeforeRF.ToString());
            // Round-off is set on the header by this call, and the Roundoff column is read back
            // just below.
            _fth.SetRounoff(FCols.NetDocAmt.ToString(), beforeRf, configData._headerData);
            decimal roundoff = configData._headerData.GetDecimalTValue(FCols.Roundoff.ToString());
            // Both branches come to beforeRf + roundoff. For example, 9310.40 with a roundoff of
            // -0.40 gives 9310.00, and 9309.60 with +0.40 also gives 9310.00.
            if (roundoff < 0)
                configData._headerData.AssignKeyValue(FCols.NetDocAmt.ToString(), beforeRf - Math.Abs(roundoff));
            else
                configData._headerData.AssignKeyValue(FCols.NetDocAmt.ToString(), (beforeRf + roundoff));
        }

        private void CalculateBalance(FTransFeaturesData configData)
        {
            decimal totCashAmt = configData._headerData.GetDecimalTValue(FCols.TotCashAmt.ToString());
            decimal totCardAmt = configData._headerData.GetDecimalTValue(FCols.TotCardAmt.ToString());
            decimal oldGoldAmt = configData._headerData.GetDecimalTValue(JwlColNames.OldGoldAmount.ToString());
            decimal cvAmount = configData._headerData.GetDecimalTValue(JwlColNames.CVAmount.ToString());
            decimal cashBalance = configData._headerData.GetDecimalTValue(FCols.CashBalAmt.ToString());
            decimal cardBalance = configData._headerData.GetDecimalTValue(FCols.CardBalAmt.ToString());
            // On-account balance is NetDocAmt less everything received (cash, card, old gold and
            // CVAmount) less the cash and card balance columns. For example, 10000 - (6000 + 2000
            // + 1000 + 0) - (500 + 0) = 500.
            configData._headerData.AssignKeyValue(FCols.OnAccBalAmt.ToString(),
                configData._headerData.GetDecimalTValue(FCols.NetDocAmt.ToString()) -
                (
                totCashAmt + totCardAmt + oldGoldAmt + cvAmount) - (cashBalance + cardBalance)
                );
        }

        /// <summary>
        /// Rebuilds NetDocAmt from the stored NetBeforeRF and Roundoff without calling SetRounoff,
        /// so an existing round-off is kept.
        /// </summary>
        public void BillValueAndBalanceCalculationInEditMode(FTransFeaturesData configData)
        {
            if (configData._headerData.GetDecimalTValue(FCols.Roundoff.ToString()) < 0)
                configData._headerData.AssignKeyValue(FCols.NetDocAmt.ToString(), configData._headerData.GetDecimalTValue(FCols.NetBeforeRF.ToString()) - Math.Abs(configData._headerData.GetDecimalTValue(FCols.Roundoff.ToString())));
            else
                configData._headerData.AssignKeyValue(FCols.NetDocAmt.ToString(), configData._headerData.GetDecimalTValue(FCols.NetBeforeRF.ToString()) + configData._headerData.GetDecimalTValue(FCols.Roundoff.ToString()));
            decimal totCashAmt = configData._headerData.GetDecimalTValue(FCols.TotCashAmt.ToString());
            decimal totCardAmt = configData._headerData.GetDecimalTValue(FCols.TotCardAmt.ToString());
            decimal oldGoldAmt = configData._headerData.GetDecimalTValue(JwlColNames.OldGoldAmount.ToString());
            decimal cvAmount = configData._headerData.GetDecimalTValue(JwlColNames.CVAmount.ToString());
            // Unlike CalculateBalance, CashBalAmt and CardBalAmt are not subtracted here.
            configData._headerData.AssignKeyValue(FCols.OnAccBalAmt.ToString(), (configData._headerData.GetDecimalTValue(FCols.NetDocAmt.ToString()) - (totCashAmt + totCardAmt + oldGoldAmt + cvAmount)));

        }
        /// <summary>
        /// NetDocAmt is rebuilt the same way as in BillValueAndBalanceCalculationInEditMode, but
        /// the balance uses a different set of header amounts.
        /// </summary>
        public void CalculateBalanceForSIInEditMode(FTransFeaturesData configData)
        {
            if (configData._headerData.GetDecimalTValue(FCols.Roundoff.ToString()) < 0)
                configData._headerData.AssignKeyValue(FCols.NetDocAmt.ToString(), configData._headerData.GetDecimalTValue(FCols.NetBeforeRF.ToString()) - Math.Abs(configData._headerData.GetDecimalTValue(FCols.Roundoff.ToString())));
            else
                configData._headerData.AssignKeyValue(FCols.NetDocAmt.ToString(), configData._headerData.GetDecimalTValue(FCols.NetBeforeRF.ToString()) + configData._headerData.GetDecimalTValue(FCols.Roundoff.ToString()));

            decimal netDocAmt = configData._headerData.GetDecimalTValue(FCols.NetDocAmt.ToString());
            decimal totCashAmt1 = configData._headerData.GetDecimalTValue(FCols.TotCashAmt.ToString());
            decimal totCardAmt1 = configData._headerData.GetDecimalTValue(FCols.TotCardAmt.ToString());
            decimal cashBalance1 = configData._headerData.GetDecimalTValue(FCols.CashBalAmt.ToString());
            decimal cardBalance1 = configData._headerData.GetDecimalTValue(FCols.CardBalAmt.ToString());
            decimal cscRef1 = configData._headerData.GetDecimalTValue(FCols.CSCRef.ToString());
            decimal cvAmount = configData._headerData.GetDecimalTValue(JwlColNames.CVAmount.ToString());

            // Old gold amount is not part of the incoming total in this method.
            decimal totIncomingAmts = totCashAmt1 + totCardAmt1 + cvAmount;

            decimal refundAmt1 = configData._headerData.GetDecimalTValue(FCols.CSCEfftRef.ToString());

            // OnAccBalAmt is only rewritten when CSCEfftRef is zero; otherwise the header keeps
            // its current on-account balance.
            if (refundAmt1 == 0)
                configData._headerData.AssignKeyValue(FCols.OnAccBalAmt.ToString(), (netDocAmt - totIncomingAmts - (cashBalance1 + cardBalance1 + cscRef1)));


        }

        #region [Refund Calculation for Cash]
        /// <summary>
        /// Acts only when the payment tab has at least one row. The balance still due decides which
        /// single header field receives it, and the other balance fields are zeroed.
        /// </summary>
        public void AssignCashCardValues(FTransFeaturesData configData)
        {
            BFD bfdPayment = new LandevelDesignerHelper().GetBFD(FTabs.Payment.ToString(), configData);
            ObservableCollection<FTransDynamicData> detailCollection = new FIDevExpHelper().GetBodyDataSource(bfdPayment);
            if (detailCollection.Count > 0)
            {
                decimal netDocAmt = configData._headerData.GetDecimalTValue(FCols.NetDocAmt.ToString());
                decimal totCashAmt = configData._headerData.GetDecimalTValue(FCols.TotCashAmt.ToString());
                decimal totCardAmt = configData._headerData.GetDecimalTValue(FCols.TotCardAmt.ToString());
                decimal cvAmount = configData._headerData.GetDecimalTValue(JwlColNames.CVAmount.ToString());

                decimal totOtherAmts = totCashAmt + totCardAmt + cvAmount;
                // balanceAmt is positive when the customer still owes money and zero or negative
                // when the payments cover or exceed NetDocAmt.
                decimal balanceAmt = netDocAmt - totOtherAmts;

                // With IgnoreCashCard set, all four cash and card fields are cleared, and the
                // whole signed balance goes on account.
                if (configData._headerData.GetBooleanTValue(FCols.IgnoreCashCard.ToString()))
                {
                    configData._headerData.AssignKeyValue(FCols.CashBalAmt.ToString(), 0.00m);
                    configData._headerData.AssignKeyValue(FCols.CardBalAmt.ToString(), 0.00m);
                    configData._headerData.AssignKeyValue(FCols.CSCRef.ToString(), 0.00m);
                    configData._headerData.AssignKeyValue(FCols.CSCEfftRef.ToString(), 0.00m);
                    configData._headerData.AssignKeyValue(FCols.OnAccBalAmt.ToString(), (netDocAmt - totOtherAmts));
                }
                else
                {
                    // A zero balance falls to the else branch below, not into this one.
                    if (balanceAmt > 0)
                    {
                        // The flags are checked in order: WCD puts the amount due on CardBalAmt,
                        // GC puts it on CSCRef, and otherwise it goes to CashBalAmt. On-account
                        // stays zero in each case.
                        if (configData._headerData.GetBooleanTValue(FCols.WCD.ToString()))
                        {
                            configData._headerData.AssignKeyValue(FCols.CashBalAmt.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.CardBalAmt.ToString(), (netDocAmt - totOtherAmts));
                            configData._headerData.AssignKeyValue(FCols.CSCRef.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.CSCEfftRef.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.OnAccBalAmt.ToString(), 0.00m);
                        }
                        else if (configData._headerData.GetBooleanTValue(FCols.GC.ToString()))
                        {
                            configData._headerData.AssignKeyValue(FCols.CashBalAmt.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.CardBalAmt.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.CSCRef.ToString(), (netDocAmt - totOtherAmts));
                            configData._headerData.AssignKeyValue(FCols.CSCEfftRef.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.OnAccBalAmt.ToString(), 0.00m);
                        }
                        else
                        {
                            configData._headerData.AssignKeyValue(FCols.CashBalAmt.ToString(), (netDocAmt - totOtherAmts));
                            configData._headerData.AssignKeyValue(FCols.CardBalAmt.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.CSCRef.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.CSCEfftRef.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.OnAccBalAmt.ToString(), 0.00m);
                        }
                    }
                    else
                    {
                        // With RF set, the overpayment becomes CSCEfftRef as a positive amount.
                        // For example, NetDocAmt 10000 against cash 10500 gives a balance of -500
                        // and CSCEfftRef 500.
                        if (configData._headerData.GetBooleanTValue(JwlColNames.RF.ToString()))
                        {
                            configData._headerData.AssignKeyValue(FCols.CashBalAmt.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.CardBalAmt.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.CSCRef.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.CSCEfftRef.ToString(), Math.Abs(balanceAmt));
                            configData._headerData.AssignKeyValue(FCols.OnAccBalAmt.ToString(), 0.00m);
                        }
                        else
                        {
                            // refund calculations are in CalculateRefund method
                            configData._headerData.AssignKeyValue(FCols.CashBalAmt.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.CardBalAmt.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.CSCRef.ToString(), 0.00m);
                            configData._headerData.AssignKeyValue(FCols.CSCEfftRef.ToString(), 0.00m);
                            // With CB set, the signed balance, zero or negative, is kept on
                            // account. Without it, the absolute value is stored, so -500 becomes
                            // 500.
                            if (configData._headerData.GetBooleanTValue(JwlColNames.CB.ToString()))
                                configData._headerData.AssignKeyValue(FCols.OnAccBalAmt.ToString(), balanceAmt);
                            else
                                configData._headerData.AssignKeyValue(FCols.OnAccBalAmt.ToString(), Math.Abs(balanceAmt));
                        }
                    }
                }
            }
        }
        #endregion

        #region [Refund Calculation for Card]
        /// <summary>
        /// Splits the difference between NetDocAmt and the incoming amounts (cash, card and
        /// CVAmount) between CSCEfftRef and OnAccBalAmt, using the cash, card and CSCRef balances
        /// already on the header.
        /// </summary>
        public void CalculateRefund(FTransDynamicData headerData)
        {
            decimal netDocAmt = headerData.GetDecimalTValue(FCols.NetDocAmt.ToString());
            decimal totCashAmt = headerData.GetDecimalTValue(FCols.TotCashAmt.ToString());
            decimal totCardAmt = headerData.GetDecimalTValue(FCols.TotCardAmt.ToString());
            decimal cashBalance = headerData.GetDecimalTValue(FCols.CashBalAmt.ToString());
            decimal cardBalance = headerData.GetDecimalTValue(FCols.CardBalAmt.ToString());
            decimal cscRef = headerData.GetDecimalTValue(FCols.CSCRef.ToString());
            decimal cvAmt = headerData.GetDecimalTValue(JwlColNames.CVAmount.ToString());

            decimal totIncomingAmts = totCashAmt + totCardAmt + cvAmt;
            decimal refund = netDocAmt - totIncomingAmts;
            if (refund >= 0)
            {
                // When the balances cover the amount still due, the surplus becomes CSCEfftRef and
                // nothing stays on account. For example, NetDocAmt 10000 with incoming 6000 leaves
                // 4000 due, so a cash balance of 5000 gives CSCEfftRef 1000.
                if ((cashBalance + cardBalance + cscRef) >= refund)
                {
                    headerData.AssignKeyValue(FCols.CSCEfftRef.ToString(), (cashBalance + cardBalance + cscRef - refund));
                    headerData.AssignKeyValue(FCols.OnAccBalAmt.ToString(), 0.00m);
                }
                else if ((cashBalance + cardBalance + cscRef) < netDocAmt)
                {
                    // Here the shortfall goes on account, for example 4000 due against balances of
                    // 3000 leaves 1000. If neither condition above holds, both fields keep their
                    // current values.
                    headerData.AssignKeyValue(FCols.CSCEfftRef.ToString(), 0.00m);
                    headerData.AssignKeyValue(FCols.OnAccBalAmt.ToString(), (refund - (cashBalance + cardBalance + cscRef)));
                }
            }
            else
            {
                // When incoming amounts already exceed NetDocAmt, all the balances are treated as
                // the effective refund.
                headerData.AssignKeyValue(FCols.CSCEfftRef.ToString(), (cashBalance + cardBalance + cscRef));
                headerData.AssignKeyValue(FCols.OnAccBalAmt.ToString(), 0.00m);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// The dictionary passed in is replaced, not filled, so callers must use the return value.
        /// It maps MetalTypeId to GoldRate from a query built on the header.
        /// </summary>
        public Dictionary<long, decimal> GoldRateGettingProcessByDate(FTransFeaturesData configData, Dictionary<long, decimal> goldRatesDictList)
        {
            goldRatesDictList = new Dictionary<long, decimal>();
            string query = new JwlTransHelper().GetGoldRatesByMetalTypeIdQuery(configData._headerData);
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each MetalTypeId may appear only once in the result, since Dictionary.Add
                    // throws on a repeated key.
                    goldRatesDictList.Add(Convert.ToInt64(dt.Rows[i]["MetalTypeId"]), Convert.ToDecimal(dt.Rows[i]["GoldRate"]));
                }
                return goldRatesDictList;
            }
            else
            {
                // With no rates, the header GoldRate becomes 0 and null is returned.
                // GetgoldRatebyMetalTypeId then sets a zero Rate on rows that have a metal type.
                configData._headerData.AssignKeyValue(JwlColNames.GoldRate.ToString(), 0m);
                return null;
            }

        }


        /// <summary>
        /// Looks up the rate for the header's selected metal type. Nothing changes when
        /// HMetalTypeId is missing, its Id is 0 or less, or the dictionary is null or empty.
        /// </summary>
        public void GoldRateGettingProcessForSelectedMetalTypeId(FTransFeaturesData configData, Dictionary<long, decimal> goldRatesDictList)
        {
            if (configData._headerData._MyDict.ContainsKey(JwlColNames.HMetalTypeId.ToString()))
            {
                if (configData._headerData.GetCMDTValue(JwlColNames.HMetalTypeId.ToString()).Id > 0)
                {
                    if (goldRatesDictList != null && goldRatesDictList.Count > 0)
                    {
                        // A metal type with no rate loaded gets a rate of zero.
                        decimal goldRate;
                        goldRatesDictList.TryGetValue(configData._headerData.GetCMDTValue(JwlColNames.HMetalTypeId.ToString()).Id, out goldRate);
                        // When the header has a LastAssignedGoldRate column, the rate goes there
                        // and GoldRate is left alone; otherwise GoldRate is set.
                        if(configData._headerData._MyDict.ContainsKey(JwlColNames.LastAssignedGoldRate.ToString()))
                            configData._headerData.AssignKeyValue(JwlColNames.LastAssignedGoldRate.ToString(), goldRate);
                        else
                            configData._headerData.AssignKeyValue(JwlColNames.GoldRate.ToString(), goldRate);
                    }
                }
            }
        }
    }
}
