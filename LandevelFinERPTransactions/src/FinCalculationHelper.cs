/*
 * Computes the GST figures of finance transaction rows and rolls them up into the header. For each
 * row, FinCalculations can first reload the SGST, CGST and IGST rates. GetAfterAVCalculation then
 * runs three steps in a fixed order on the same row dictionary: the local assessable value from
 * Amount, the three tax amounts from that value, then AV and Net. FinCalculationsForAllRows
 * applies this to every body row and refreshes the grid summary. CalculateBillValue totals the
 * rows' Net into the header's bill amount and balance, with _fth supplying the rate lookup and the
 * header rounding.
 */
using GarlaRex.Rules;
using TalleTor.LandevelEnums;
using System;
using System.Linq;

namespace Landevel.FinERP.Transactions {
    public struct FinCalculationHelper {
        ZendaVan.BriroRen.TransHelper.LandevelTransHelper _fth;

        /// <summary>
        /// Reads the LocalAV stored by CalculateLocalAV, so it must run after it. Each tax is
        /// LocalAV times its percentage rate over 100, rounded to two places: with LocalAV 100 and
        /// SGSTRate 9, SGST becomes 9.00.
        /// </summary>
        private void CalculateTaxes(FTransDynamicData rowData) {
            decimal localAV = rowData.GetDecimalTValue(FinColNames.LocalAV.ToString());
            rowData.AssignKeyValue(FinColNames.SGST.ToString(), Math.Round(localAV * rowData.GetDecimalTValue(FinColNames.SGSTRate.ToString()) / 100, 2));
            rowData.AssignKeyValue(FinColNames.CGST.ToString(), Math.Round(localAV * rowData.GetDecimalTValue(FinColNames.CGSTRate.ToString()) / 100, 2));
            rowData.AssignKeyValue(FinColNames.IGST.ToString(), Math.Round(localAV * rowData.GetDecimalTValue(FinColNames.IGSTRate.ToString()) / 100, 2));
        }

        /// <summary>
        /// Stores in LocalAV the part of Amount before tax. When inclusive, Amount is taken to
        /// already contain the taxes and is divided back down; otherwise Amount is used as it is.
        /// </summary>
        internal void CalculateLocalAV(FTransDynamicData rowData, bool inclusive) {
            decimal sgstRate = 0, cgstRate = 0, igstRate = 0;
            decimal amount = rowData.GetDecimalTValue(FinColNames.Amount.ToString());
            decimal cgstFactor = rowData.GetDecimalTValue(FinColNames.CGSTRate.ToString());
            decimal sgstFactor = rowData.GetDecimalTValue(FinColNames.SGSTRate.ToString());
            decimal igstFactor = rowData.GetDecimalTValue(FinColNames.IGSTRate.ToString());
            decimal localAV = 0;
            if (inclusive) {
                // sgstRate, cgstRate and igstRate stay 0, so the divisor reduces to 100 plus the
                // three rate percentages. With Amount 118, CGSTRate 9, SGSTRate 9 and IGSTRate 0:
                // 118 * 100 / 118 = 100. The result is not rounded here.
                localAV = amount * 100 / (100 + cgstFactor + (cgstFactor * (sgstRate + cgstRate) / 100) + sgstFactor + igstFactor + igstRate);
            } else {
                localAV = amount;
            }
            
            rowData.AddMemberToDict(FinColNames.LocalAV.ToString(), FDataTypes.Decimal.ToString(), localAV);
        }

        /// <summary>
        /// Sets AV and Net from Amount, LocalAV and the tax amounts already on the row, so it must
        /// follow CalculateTaxes.
        /// </summary>
        public void GetAssasbleValue(FTransDynamicData rowData, bool inclusive) {
            decimal amount = rowData.GetDecimalTValue(FinColNames.Amount.ToString());
            decimal cgstFactor = rowData.GetDecimalTValue(FinColNames.CGSTRate.ToString());
            decimal cgst = rowData.GetDecimalTValue(FinColNames.CGST.ToString());
            decimal sgstFactor = rowData.GetDecimalTValue(FinColNames.SGSTRate.ToString());
            decimal sgst = rowData.GetDecimalTValue(FinColNames.SGST.ToString());
            decimal igstFactor = rowData.GetDecimalTValue(FinColNames.IGSTRate.ToString());
            decimal igst = rowData.GetDecimalTValue(FinColNames.IGST.ToString());
            decimal localAV = rowData.GetDecimalTValue(FinColNames.LocalAV.ToString());
            if (inclusive) {
                // The taxes were rounded but LocalAV was not, so their sum can drift from Amount;
                // the difference is folded into AV so that AV plus the taxes gives back Amount.
                // With Amount 100 and CGST and SGST at 9%, LocalAV is 84.745762..., each tax is
                // 7.63 and roundOff is -0.005762..., so AV rounds to 84.74 and Net to 100.00.
                decimal roundOff = amount - (localAV + cgst + sgst + igst);
                rowData.AssignKeyValue(FinColNames.AV.ToString(), Math.Round(localAV + roundOff, 2));
                // Net is built from the AV just stored, not from LocalAV.
                rowData.AssignKeyValue(FinColNames.Net.ToString(), Math.Round((rowData.GetDecimalTValue(FinColNames.AV.ToString()) + cgst + sgst + igst), 2));
            } else {
                // Exclusive amounts need no roundOff: AV is LocalAV (equal to Amount) rounded, and
                // Net adds the taxes on top.
                rowData.AssignKeyValue(FinColNames.AV.ToString(), Math.Round((localAV), 2));
                rowData.AssignKeyValue(FinColNames.Net.ToString(), Math.Round(localAV + cgst + sgst + igst, 2));
            }
            
        }

        /// <summary>
        /// Replaces the row's three rate fields with rates looked up for the header's tax class and
        /// date and the row's contra account.
        /// </summary>
        private void AssignTaxes(FTransDynamicData rowData, FTransDynamicData headerData) {
            long contraAccountId = rowData.GetCMDTValue(FinColNames.ContraAccount.ToString()).Id;
            long accountId = rowData.GetCMDTValue(FinColNames.Account.ToString()).Id;
            long taxclassId = headerData.GetCMDTValue(FinColNames.TaxClass.ToString()).Id;
            // The date is passed to the lookup as a yyyyMMdd string.
            string transactionDate = headerData.GetDateyyyyMMddTValue(FinColNames.Date.ToString());
            var pRates = new System.Collections.Generic.Dictionary<string, object>();
            pRates = _fth.GetProductTaxRatesForAccounts(taxclassId, transactionDate, contraAccountId);
            // When the lookup returns any rates, each one is written as its ToString text, with an
            // empty string for any rate the result does not contain. When it returns none, all
            // three rates become 0.
            if (pRates.Count > 0) {
                string sGST = string.Empty;
                if (pRates.ContainsKey(FinColNames.SGSTRate.ToString()))
                    sGST = pRates[FinColNames.SGSTRate.ToString()].ToString();
                string cGST = string.Empty;
                if (pRates.ContainsKey(FinColNames.CGSTRate.ToString()))
                    cGST = pRates[FinColNames.CGSTRate.ToString()].ToString();
                string iGST = string.Empty;
                if (pRates.ContainsKey(FinColNames.IGSTRate.ToString()))
                    iGST = pRates[FinColNames.IGSTRate.ToString()].ToString();
                rowData.AssignKeyValue(FinColNames.SGSTRate.ToString(), sGST);
                rowData.AssignKeyValue(FinColNames.CGSTRate.ToString(), cGST);
                rowData.AssignKeyValue(FinColNames.IGSTRate.ToString(), iGST);
            }
            else {
                rowData.AssignKeyValue(FinColNames.SGSTRate.ToString(), 0M);
                rowData.AssignKeyValue(FinColNames.CGSTRate.ToString(), 0M);
                rowData.AssignKeyValue(FinColNames.IGSTRate.ToString(), 0M);
            }
        }
        /// <summary>
        /// Recalculates every body row in index order with the same header data and taxRates flag,
        /// then updates the grid summary once after the loop.
        /// </summary>
        public void FinCalculationsForAllRows(BFD bfd, FTransDynamicData headerData, bool taxRates) {
            bool rateInclusive = headerData.GetBooleanTValue(FinColNames.Inclusive.ToString());
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++) {
                FinCalculations(bfd.dgBody._bodyDataSource[i], headerData, taxRates);
            }
            bfd.dgBody.UpdateSummaryData(bfd);
        }
        /// <summary>
        /// Reads the Inclusive flag from the header on each call. When taxRates is true the rates
        /// are refreshed first, so the amounts below use the new rates; otherwise the rates already
        /// on the row are used.
        /// </summary>
        public void FinCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool taxRates) {
            bool rateInclusive = headerData.GetBooleanTValue(FinColNames.Inclusive.ToString());
            if (taxRates) AssignTaxes(rowData, headerData);
            GetAfterAVCalculation(rowData, rateInclusive);
        }

        /// <summary>
        /// The order matters, because each step reads fields that the step before it wrote.
        /// </summary>
        public void GetAfterAVCalculation(FTransDynamicData rowData, bool inclusive) {
            CalculateLocalAV(rowData, inclusive);
            CalculateTaxes(rowData);
            GetAssasbleValue(rowData, inclusive);
        }

        /// <summary>
        /// Does nothing when the body has no rows, so the header values stay as they were.
        /// </summary>
        public void CalculateBillValue(BFD bfd, GarlaRex.Rules.FTransFeaturesData configData) {
            if (bfd.dgBody._bodyDataSource.Count > 0) {
                decimal netAmount = bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalTValue(FinColNames.Net.ToString()));
                // A header that has an HAmount key receives the Net total there, and any other
                // header receives it in BillValue. Either way the total goes through
                // _fth.SetRounoff with the header data, and Balance is then that field read back
                // minus BAAdjustments.
                if (configData._headerData._MyDict.ContainsKey(FinColNames.HAmount.ToString())) {
                    _fth.SetRounoff(FinColNames.HAmount.ToString(), netAmount, configData._headerData);
                    configData._headerData.AssignKeyValue(FinColNames.Balance.ToString(), configData._headerData.GetDecimalTValue(FinColNames.HAmount.ToString()) - configData._headerData.GetDecimalTValue(FinColNames.BAAdjustments.ToString()));
                }
                else {
                    _fth.SetRounoff(FinColNames.BillValue.ToString(), netAmount, configData._headerData);
                    configData._headerData.AssignKeyValue(FinColNames.Balance.ToString(), configData._headerData.GetDecimalTValue(FinColNames.BillValue.ToString()) - configData._headerData.GetDecimalTValue(FinColNames.BAAdjustments.ToString()));
                }
            }
        }

        /// <summary>
        /// A helper for screens that calculate without keeping one of their own.
        /// </summary>
        public static readonly FinCalculationHelper Instance = new FinCalculationHelper();
    }
}
