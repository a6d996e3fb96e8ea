/*
 * Computes the money fields of a sales transaction. Each row is priced through a fixed chain:
 * product rates and tax rates, gross, discount, gross-minus-discount, taxable base, tax values,
 * and finally assessable value and item net. Header totals then build on the rows: the summed item
 * net becomes the bill value before round-off, then the rounded bill value, then the split of that
 * value across cash, card, other tenders, refund and balance. Every method reads and writes named
 * fields on the passed row or header data objects, so later steps depend on the fields that
 * earlier steps leave behind. Barcode lists for a row are loaded from a query or a barcode helper,
 * chosen by the row's ActType and the transaction type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.FusilDesigner;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using System.Data;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// Holds one reference field and no other state. Every calculation result goes into the passed
    /// data objects, not into the struct. Copying the struct copies that reference, so copies share
    /// the same helper.
    /// </summary>
    public struct SMCalculationHelper
    {
        /// <summary>
        /// Helper that this struct uses for product property loading, price-list and tax-rate
        /// lookups, and bill round-off.
        /// </summary>
        FusilTransHelper _fth;

        /// <summary>
        /// Stores quantity times rate under grossName. The field names are parameters so that one
        /// routine serves both the body columns and the H-prefixed columns. For example, Qty 3 at
        /// Rate 150.50 gives 451.50.
        /// </summary>
        public void GetGrossValue(FTransDynamicData rowData, string qtyName, string rateName, string grossName)
        {
            decimal gross = rowData.GetDecimalTValue(qtyName) * rowData.GetDecimalTValue(rateName);

            rowData.AssignKeyValue(grossName, gross);
        }

        /// <summary>
        /// Turns a discount rate into a discount amount on grossName, but only if the rate is
        /// within the current user's limit. headerData is not read here.
        /// </summary>
        public void GetDiscValue(FTransDynamicData rowData, FTransDynamicData headerData, string discRateName, string discName, string grossName)
        {

            // If the row has no rate key, or the rate is 0, discName is never written. Any
            // discount amount already on the row then passes unchanged to GetGMDValue.
            if (rowData._MyDict.ContainsKey(discRateName))
            {

                decimal discRate = rowData.GetDecimalTValue(discRateName);

                if (discRate != 0)
                {
                    // User id 1 may give up to 99 percent. Every other user is limited by the
                    // session's maximum discount rate. For example, gross 2000 at rate 12.5 gives
                    // a discount of 250.
                    if (LoginUserSession._userId == 1)
                    {
                        if (discRate <= 99)
                        {
                            rowData.AssignKeyValue(discName, (rowData.GetDecimalTValue(grossName) * discRate) / 100);
                        }
                        else
                        {

                            // A rate above the limit is reset to 0 on the row. discName is not
                            // written in this branch, so the amount keeps whatever value the row
                            // already held.
                            rowData.AssignKeyValue(discRateName, (decimal)0);
                        }
                    }
                    else
                    {

                        if (discRate <= LoginUserSession._userMaxDiscRate)
                        {
                            rowData.AssignKeyValue(discName, (rowData.GetDecimalTValue(grossName) * discRate) / 100);
                        }
                        else
                        {
                            rowData.AssignKeyValue(discRateName, (decimal)0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds BillVBfrRoundoff from the sum of every body row's ItemNet, plus packing, minus
        /// the bill discount. Call it after the row calculations, because it only reads their
        /// ItemNet results.
        /// </summary>
        public void CalculateBVBfrRoundoff(BFD bfd, FTransFeaturesData configData)
        {
            FIDevExpHelper fih = new FIDevExpHelper();

            // When CheckBodyData returns false, no header field is changed.
            if (fih.CheckBodyData(bfd))
            {

                fih = new FIDevExpHelper();

                decimal net = fih.GetSumValue(bfd, FCols.ItemNet.ToString());

                // The stored BillDisc is added back, so the value is net plus packing only and the
                // bill discount is subtracted once below.
                decimal billValue = CalculateNetWithCD(net, configData) + configData._headerData.GetDecimalTValue(FCols.BillDisc.ToString());

                // CalculateBillDisc must run before the next line, because it refreshes BillDisc
                // from BillDiscRate on this value. For example, item nets of 1000, packing of 50
                // and a rate of 10 give billValue 1050, BillDisc 105 and BillVBfrRoundoff 945.
                // With a rate of 0 the stored BillDisc is kept and subtracted as it is.
                CalculateBillDisc(configData, billValue);

                decimal netBV = billValue - configData._headerData.GetDecimalTValue(SMColsNames.BillDisc.ToString());

                configData._headerData.AssignKeyValue(FCols.BillVBfrRoundoff.ToString(), netBV);
            }
        }

        /// <summary>
        /// The bill value must be set first, because CalculateBalance reads BillValue.
        /// </summary>
        public void CalculateBillValueAndBalance(FTransFeaturesData configData)
        {
            CalculateBV(configData);
            CalculateBalance(configData);


        }

        /// <summary>
        /// Rounds BillVBfrRoundoff into BillValue. It reads Roundoff from the header after the
        /// SetRounoff call and adds it to the unrounded value.
        /// </summary>
        public void CalculateBV(FTransFeaturesData configData)
        {
            decimal netBV = configData._headerData.GetDecimalTValue(FCols.BillVBfrRoundoff.ToString());

            _fth.SetRounoff(FCols.BillValue.ToString(), netBV, configData._headerData);


            decimal roundOff = configData._headerData.GetDecimalTValue(FCols.Roundoff.ToString());

            // Both branches give netBV plus roundOff. For example, 945.40 with a round-off of
            // -0.40 gives 945.00, and 944.60 with +0.40 also gives 945.00.
            if (roundOff < 0)
                configData._headerData.AssignKeyValue(FCols.BillValue.ToString(), netBV - Math.Abs(roundOff));
            else
                configData._headerData.AssignKeyValue(FCols.BillValue.ToString(), netBV + roundOff);
        }


        /// <summary>
        /// Outstanding balance = BillValue minus blue card, redeem points, cash and card. Others,
        /// CV amount and exchange are not subtracted here. For example, 945 − 100 blue card − 500
        /// cash gives 345.
        /// </summary>
        private void CalculateBalance(FTransFeaturesData configData)
        {

            decimal blueCard = configData._headerData.GetDecimalTValue(FCols.BlueCard.ToString());
            decimal redeemPoints = configData._headerData.GetDecimalTValue(FCols.RedeemPoints.ToString());

            decimal cash = configData._headerData.GetDecimalTValue(FCols.Cash.ToString());
            decimal card = configData._headerData.GetDecimalTValue(FCols.Card.ToString());

            // When AmountReturn is set, Balance is left untouched.
            if (!configData._headerData.GetBooleanTValue(SMColsNames.AmountReturn.ToString()))
                configData._headerData.AssignKeyValue(FCols.Balance.ToString(), configData._headerData.GetDecimalTValue(FCols.BillValue.ToString()) -
                                  (blueCard + redeemPoints) - (cash + card));



        }

        /// <summary>
        /// Sets BillDisc to netBV times BillDiscRate divided by 100, only when the rate is
        /// positive. Otherwise BillDisc keeps its existing value, which allows a discount amount
        /// typed in directly. For example, 1050 at 10 gives 105.
        /// </summary>
        public void CalculateBillDisc(FTransFeaturesData configData, decimal netBV)
        {


            if (configData._headerData.GetDecimalTValue(SMColsNames.BillDiscRate.ToString()) > 0)
            {
                configData._headerData.AssignKeyValue(SMColsNames.BillDisc.ToString(),
                                                      (netBV *
                                                       configData._headerData.GetDecimalTValue(SMColsNames.
                                                           BillDiscRate.ToString())) / 100);
            }
        }

        /// <summary>
        /// Each tax value is the row's LocalAV times its rate divided by 100, rounded to two
        /// decimals. For example, 1000 at 9 percent gives 90.00. All three values are always
        /// written, so a zero rate gives a zero value.
        /// </summary>
        private void CalculateTaxes(FTransDynamicData rowData)
        {
            decimal assValue = rowData.GetDecimalTValue(FCols.LocalAV.ToString());

            rowData.AssignKeyValue(FCols.SGSTValue.ToString(), Math.Round(((assValue * (rowData.GetDecimalTValue(FCols.SGSTRate.ToString()))) / 100),2));
            rowData.AssignKeyValue(FCols.CGSTValue.ToString(), Math.Round(((assValue * (rowData.GetDecimalTValue(FCols.CGSTRate.ToString()))) / 100),2));
            rowData.AssignKeyValue(FCols.IGSTValue.ToString(), Math.Round(((assValue * (rowData.GetDecimalTValue(FCols.IGSTRate.ToString()))) / 100),2));
        }

        /// <summary>
        /// Same as CalculateTaxes, but on the H-prefixed fields, using HLocalAV as the base.
        /// </summary>
        private void CalculateHTaxes(FTransDynamicData rowData)
        {
            decimal assValue = rowData.GetDecimalTValue(FCols.HLocalAV.ToString());

            rowData.AssignKeyValue(FCols.HSGSTValue.ToString(), Math.Round(((assValue * (rowData.GetDecimalTValue(FCols.HSGSTRate.ToString()))) / 100), 2));
            rowData.AssignKeyValue(FCols.HCGSTValue.ToString(), Math.Round(((assValue * (rowData.GetDecimalTValue(FCols.HCGSTRate.ToString()))) / 100), 2));
            rowData.AssignKeyValue(FCols.HIGSTValue.ToString(), Math.Round(((assValue * (rowData.GetDecimalTValue(FCols.HIGSTRate.ToString()))) / 100), 2));
        }
        /// <summary>
        /// Sets the taxable base for a row from its gross-minus-discount value. When inclusive is
        /// true, the tax is taken out of the amount. The three extra terms are always zero here, so
        /// they add nothing to the divisor.
        /// </summary>
        internal void CalculateLocalAV(FTransDynamicData rowData, bool inclusive, string gmdName, string sgstRateName, string cgstRateName, string igstRateName, string localAVName)
        {
            decimal NLCValue = 0;
            decimal NLCTCSRate = 0;
            decimal AdditionalCESS = 0;

            decimal grossMD = rowData.GetDecimalTValue(gmdName);
            decimal cgstRate = rowData.GetDecimalTValue(cgstRateName);
            decimal sgstRate = rowData.GetDecimalTValue(sgstRateName);
            decimal igstRate = rowData.GetDecimalTValue(igstRateName);

            decimal lav = 0;

            if (inclusive)
            {
                // This reduces to grossMD × 100 / (100 + CGST + SGST + IGST). For example, 1180
                // with CGST 9 and SGST 9 gives 1000. The result is not rounded here; the rounding
                // happens in the tax and assessable steps.
                lav = (grossMD * 100) / (100 + cgstRate + ((cgstRate) * (NLCValue + NLCTCSRate) / 100) + sgstRate + igstRate + AdditionalCESS);
            }
            else
            {
                // For tax-exclusive amounts, the full gross-minus-discount value is the taxable
                // base.
                lav = grossMD;
            }

            rowData.AddMemberToDict(localAVName, FDataTypes.Decimal.ToString(), lav);
        }

        /// <summary>
        /// Writes AssValue and ItemNet from the row's GMD, LocalAV and the three tax values, all
        /// rounded to two decimals. It must run after CalculateTaxes.
        /// </summary>
        public void GetAssasbleValue(FTransDynamicData rowData, bool inclusive)
        {
            decimal grossValue = rowData.GetDecimalTValue(FCols.GMD.ToString());
            decimal sgstValue = rowData.GetDecimalTValue(FCols.SGSTValue.ToString());
            decimal cgstValue = rowData.GetDecimalTValue(FCols.IGSTValue.ToString());
            decimal igstValue = rowData.GetDecimalTValue(FCols.CGSTValue.ToString());
            decimal gmdValue = rowData.GetDecimalTValue(FCols.LocalAV.ToString());

            if (inclusive)
            {
                // assValue is the leftover from rounding. Adding it back to LocalAV makes AssValue
                // equal GMD minus the rounded taxes, so ItemNet comes back to GMD exactly. For
                // example, GMD 100 at 9+9 gives LocalAV 84.7457…, taxes 7.63 each, AssValue 84.74
                // and ItemNet 100.00.
                decimal assValue = grossValue - (gmdValue + sgstValue + cgstValue + igstValue);

                rowData.AssignKeyValue(FCols.AssValue.ToString(), Math.Round((gmdValue + assValue),2));
                rowData.AssignKeyValue(FCols.ItemNet.ToString(), Math.Round((rowData.GetDecimalTValue(FCols.AssValue.ToString()) + sgstValue + cgstValue + igstValue),2));
            }

            else
            {
                // For exclusive amounts, tax is added on top. For example, LocalAV 1000 with taxes
                // of 90 and 90 gives AssValue 1000 and ItemNet 1180.
                rowData.AssignKeyValue(FCols.AssValue.ToString(), Math.Round(gmdValue,2));
                rowData.AssignKeyValue(FCols.ItemNet.ToString(), Math.Round((gmdValue + sgstValue + cgstValue + igstValue),2));
            }
        }

        /// <summary>
        /// Same as GetAssasbleValue, but on the H-prefixed fields: HGMD, HLocalAV, the H tax
        /// values, HAssValue and HItemNet.
        /// </summary>
        public void GetHAssasbleValue(FTransDynamicData rowData, bool inclusive)
        {
            decimal grossValue = rowData.GetDecimalTValue(FCols.HGMD.ToString());
            decimal sgstValue = rowData.GetDecimalTValue(FCols.HSGSTValue.ToString());
            decimal cgstValue = rowData.GetDecimalTValue(FCols.HCGSTValue.ToString());
            decimal igstValue = rowData.GetDecimalTValue(FCols.HIGSTValue.ToString());
            decimal gmdValue = rowData.GetDecimalTValue(FCols.HLocalAV.ToString());

            if (inclusive)
            {
                decimal assValue = grossValue - (gmdValue + sgstValue + cgstValue + igstValue);

                rowData.AssignKeyValue(FCols.HAssValue.ToString(), Math.Round((gmdValue + assValue), 2));
                rowData.AssignKeyValue(FCols.HItemNet.ToString(), Math.Round((rowData.GetDecimalTValue(FCols.HAssValue.ToString()) + sgstValue + cgstValue + igstValue), 2));
            }

            else
            {
                rowData.AssignKeyValue(FCols.HAssValue.ToString(), Math.Round(gmdValue, 2));
                rowData.AssignKeyValue(FCols.HItemNet.ToString(), Math.Round((gmdValue + sgstValue + cgstValue + igstValue), 2));
            }
        }

        /// <summary>
        /// Stores gross minus discount under gmdName. A missing discount is read through
        /// GetDecimalTValue, so the gross passes through as the result.
        /// </summary>
        public void GetGMDValue(FTransDynamicData rowData, string grossName, string discName, string gmdName)
        {
            decimal gross = rowData.GetDecimalTValue(grossName);

            decimal disc = rowData.GetDecimalTValue(discName);

            decimal gmd = gross - disc;

            rowData.AddMemberToDict(gmdName, FDataTypes.Decimal.ToString(), gmd);
        }

        /// <summary>
        /// Copies Rate, MRP and DiscRate from the price-list lookup for the row's product into the
        /// given fields. The product id comes from productName on the row, and the price list id
        /// from the header's PriceListId.
        /// </summary>
        private void AssignProductRates(FTransDynamicData rowData, FTransDynamicData headerData, string productName, string nlcName, string rateName, string mrpName, string discRateName)
        {
            long productId = rowData.GetCMDTValue(productName).Id;

            long priceListId = headerData.GetCMDTValue(SMColsNames.PriceListId.ToString()).Id;

            Dictionary<string, object> dictRates = _fth.GetProductRates(rowData,headerData,productId, priceListId);

            if (dictRates.Count > 0)
            {
                // Each value is stored as its ToString text. A key missing from a non-empty lookup
                // result leaves an empty string in that field.
                string nlc = string.Empty;

                if (dictRates.ContainsKey(FCols.Rate.ToString()))
                    nlc = dictRates[FCols.Rate.ToString()].ToString();

                string mrp = string.Empty;

                if (dictRates.ContainsKey(FCols.MRP.ToString()))
                    mrp = dictRates[FCols.MRP.ToString()].ToString();

                string discRate = string.Empty;

                if (dictRates.ContainsKey(FCols.DiscRate.ToString()))
                    discRate = dictRates[FCols.DiscRate.ToString()].ToString();

                rowData.AssignKeyValue(rateName, nlc);
                rowData.AssignKeyValue(mrpName, mrp);
                rowData.AssignKeyValue(discRateName, discRate);
            }
            else
            {
                // An empty lookup result sets rate, MRP and discount rate to zero, so the later
                // gross and discount steps see zeros.
                rowData.AssignKeyValue(rateName, (decimal)0);
                rowData.AssignKeyValue(mrpName, (decimal)0);
                rowData.AssignKeyValue(discRateName, (decimal)0);
            }

        }

        /// <summary>
        /// Copies SGST, CGST and IGST rates for the row's product. The lookup is keyed by the
        /// header's official state id and the transaction date text. As with product rates, values
        /// are stored as text, missing keys become empty strings, and an empty result writes zeros.
        /// </summary>
        private void AssignTaxes(FTransDynamicData rowData, FTransDynamicData headerData, string productName, string sgstRateName, string cgstRateName, string igstRateName)
        {
            long productId = rowData.GetCMDTValue(productName).Id;

            long stateId = headerData.GetCMDTValue(FCols.OfficialStateId.ToString()).Id;

            string trDate = headerData.GetDateyyyyMMddTValue(FCols.TrDate.ToString());

            Dictionary<string, object> dictRates = _fth.GetProductTaxRates(stateId, trDate, productId,rowData);



            if (dictRates.Count > 0)
            {
                string sgstRate = string.Empty;

                if (dictRates.ContainsKey(FCols.SGSTRate.ToString()))
                    sgstRate = dictRates[FCols.SGSTRate.ToString()].ToString();

                string cgstRate = string.Empty;

                if (dictRates.ContainsKey(FCols.CGSTRate.ToString()))
                    cgstRate = dictRates[FCols.CGSTRate.ToString()].ToString();

                string igstRate = string.Empty;

                if (dictRates.ContainsKey(FCols.IGSTRate.ToString()))
                    igstRate = dictRates[FCols.IGSTRate.ToString()].ToString();

                rowData.AssignKeyValue(sgstRateName, sgstRate);
                rowData.AssignKeyValue(cgstRateName, cgstRate);
                rowData.AssignKeyValue(igstRateName, igstRate);
            }
            else
            {
                // With zero rates, CalculateLocalAV's inclusive divisor is 100, so LocalAV equals
                // GMD and every tax value is 0.
                rowData.AssignKeyValue(sgstRateName, (decimal)0);
                rowData.AssignKeyValue(cgstRateName, (decimal)0);
                rowData.AssignKeyValue(igstRateName, (decimal)0);
            }
        }

        /// <summary>
        /// Runs the full row chain on the H-prefixed fields of rowData. The three flags decide
        /// whether product properties, prices and tax rates are reloaded or the values already on
        /// the row are kept. Each step reads the field written by the one before, so the order of
        /// the calls must stay as it is.
        /// </summary>
        public void SMHeaderCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties)
        {
            bool interInSt = headerData.GetBooleanTValue(FCols.InterIntra.ToString());

            if (productProperties)
                _fth.SetProductProperties(rowData, FCols.HPLU.ToString());

            if (productRates)
                AssignProductRates(rowData, headerData, FCols.HPLU.ToString(), FCols.NLC.ToString(), FCols.HRate.ToString(), FCols.HMRP.ToString(), FCols.HDiscRate.ToString());

            GetGrossValue(rowData, FCols.HQty.ToString(), FCols.HRate.ToString(), FCols.HBasicValue.ToString());

            GetDiscValue(rowData, headerData, FCols.HDiscRate.ToString(), FCols.HDiscAmount.ToString(), FCols.HBasicValue.ToString());

            GetGMDValue(rowData, FCols.HBasicValue.ToString(), FCols.HDiscAmount.ToString(), FCols.HGMD.ToString());

            if (taxRates)
                AssignTaxes(rowData, headerData, FCols.HPLU.ToString(), FCols.HSGSTRate.ToString(), FCols.HCGSTRate.ToString(), FCols.HIGSTRate.ToString());

            // The header's InterIntra flag is passed as the inclusive switch. It decides whether
            // tax is taken out of HGMD or added on top.
            CalculateLocalAV(rowData, interInSt, FCols.HGMD.ToString(), FCols.HSGSTRate.ToString(),
                             FCols.HCGSTRate.ToString(), FCols.HIGSTRate.ToString(),FCols.HLocalAV.ToString());

            CalculateHTaxes(rowData);
            GetHAssasbleValue(rowData, interInSt);
        }

        /// <summary>
        /// Applies SMCalculations to every body row. Rows for which GetRowDataByIndex returns null
        /// are skipped. Header totals are not recomputed here; CalculateBVBfrRoundoff and the bill
        /// value methods do that afterwards.
        /// </summary>
        public void SMCalculationsForAllRows(BFD bfd, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties, bool discStructure = false)
        {
            bool interInSt = headerData.GetBooleanTValue(FCols.InterIntra.ToString());

            int rowsCount = new FusilDesignerHelper().GetRowsCountOfBody(bfd);

            for (int i = 0; i < rowsCount; i++)
            {
                
                FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, i);
                if (rowData != null)
                {
                    SMCalculations(rowData, headerData, productRates, taxRates, productProperties, discStructure);
                }
            }
        }

        /// <summary>
        /// Same chain as SMHeaderCalculations, but on the body columns (PLU, Qty, Rate, DiscRate,
        /// GMD and so on). It adds an optional discount-structure step and ends in
        /// CalculateAfterGMDValues.
        /// </summary>
        public void SMCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties, bool discStructure = false)
        {
            
            bool interInSt = headerData.GetBooleanTValue(FCols.InterIntra.ToString());

            if (productProperties)
                _fth.SetProductProperties(rowData, FCols.PLU.ToString());

            if (productRates)
                AssignProductRates(rowData, headerData, FCols.PLU.ToString(), FCols.NLC.ToString(), FCols.Rate.ToString(), FCols.MRP.ToString(), FCols.DiscRate.ToString());

            GetGrossValue(rowData, FCols.Qty.ToString(), FCols.Rate.ToString(), FCols.BasicValue.ToString());

            // The discount-structure step runs after gross and before GetDiscValue, so any
            // DiscRate it sets is the one the discount amount is computed from.
            if (discStructure)
                CalucateDiscStrutrureByRowData(rowData,headerData);

            GetDiscValue(rowData, headerData, FCols.DiscRate.ToString(), FCols.DiscAmount.ToString(), FCols.BasicValue.ToString());

            GetGMDValue(rowData, FCols.BasicValue.ToString(), FCols.DiscAmount.ToString(), FCols.GMD.ToString());

            if (taxRates)
                AssignTaxes(rowData, headerData, FCols.PLU.ToString(), FCols.SGSTRate.ToString(), FCols.CGSTRate.ToString(), FCols.IGSTRate.ToString());

            // Everything from the taxable base onward is delegated, so code that has only changed
            // GMD or the tax rates can call CalculateAfterGMDValues directly.
            CalculateAfterGMDValues(rowData, headerData);

        }

        /// <summary>
        /// Recomputes LocalAV, the tax values, AssValue and ItemNet from the GMD and tax rates
        /// already on the row. Rates and discount are not reloaded.
        /// </summary>
        public void CalculateAfterGMDValues(FTransDynamicData rowData, FTransDynamicData headerData)
        {
            bool interInSt = headerData.GetBooleanTValue(FCols.InterIntra.ToString());

            CalculateLocalAV(rowData, interInSt, FCols.GMD.ToString(), FCols.SGSTRate.ToString(),
                             FCols.CGSTRate.ToString(), FCols.IGSTRate.ToString(), FCols.LocalAV.ToString());

            CalculateTaxes(rowData);
            GetAssasbleValue(rowData, interInSt);
        }

        /// <summary>
        /// Puts the amount still owed after non-cash settlements into one tender field, or into
        /// Refund or Balance, depending on header flags. Nothing is written when the body has no
        /// rows.
        /// </summary>
        public void AssignCashCardValues(FTransFeaturesData configData)
        {
            BFD bfdTenders = new FusilDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
            ObservableCollection<FTransDynamicData> bodyList = new FIDevExpHelper().GetBodyDataSource(bfdTenders);

            if (bodyList.Count > 0)
            {
                decimal billValue = configData._headerData.GetDecimalTValue(FCols.BillValue.ToString());

                decimal blueCard = configData._headerData.GetDecimalTValue(FCols.BlueCard.ToString());
                decimal redeemPoints = configData._headerData.GetDecimalTValue(FCols.RedeemPoints.ToString());
                decimal cvAmount = configData._headerData.GetDecimalTValue(SMColsNames.CVAmount.ToString());
                decimal exchangeAmt = configData._headerData.GetDecimalTValue(SMColsNames.ExchangeAmt.ToString());

                // Blue card, redeem points, CV amount and exchange are all deducted before tenders
                // are assigned. For example, a bill of 1000 with settlements of 200 + 50 + 0 + 100
                // leaves a diffAmt of 650.
                decimal refundAmt = blueCard + redeemPoints + cvAmount + exchangeAmt;

                decimal diffAmt = billValue - refundAmt;

                // For a gift coupon, every tender and Refund is zeroed and the whole difference is
                // left in Balance.
                if (configData._headerData.GetBooleanTValue(FCols.GiftCoupon.ToString()))
                {
                    configData._headerData.AssignKeyValue(FCols.Cash.ToString(), (decimal)0);
                    configData._headerData.AssignKeyValue(FCols.Card.ToString(), (decimal)0);
                    configData._headerData.AssignKeyValue(FCols.Others.ToString(), (decimal)0);
                    configData._headerData.AssignKeyValue(FCols.Refund.ToString(), (decimal)0);
                    configData._headerData.AssignKeyValue(FCols.Balance.ToString(), (billValue - refundAmt));
                }
                else
                {
                    // A positive difference goes entirely to Card when CrDC is set, otherwise to
                    // Others when Package is set, otherwise to Cash. Balance becomes 0 in each
                    // case. In the example above, Cash gets 650.
                    if (diffAmt > 0)
                    {
                        if (configData._headerData.GetBooleanTValue(FCols.CrDC.ToString()))
                        {
                            configData._headerData.AssignKeyValue(FCols.Cash.ToString(), (decimal)0);
                            configData._headerData.AssignKeyValue(FCols.Card.ToString(), (billValue - refundAmt));
                            configData._headerData.AssignKeyValue(FCols.Others.ToString(), (decimal)0);
                            configData._headerData.AssignKeyValue(FCols.Refund.ToString(), (decimal)0);
                            configData._headerData.AssignKeyValue(FCols.Balance.ToString(), (decimal)0);
                        }
                        else if (configData._headerData.GetBooleanTValue(FCols.Package.ToString()))
                        {
                            configData._headerData.AssignKeyValue(FCols.Cash.ToString(), (decimal)0);
                            configData._headerData.AssignKeyValue(FCols.Card.ToString(), (decimal)0);
                            configData._headerData.AssignKeyValue(FCols.Others.ToString(), (billValue - refundAmt));
                            configData._headerData.AssignKeyValue(FCols.Refund.ToString(), (decimal)0);
                            configData._headerData.AssignKeyValue(FCols.Balance.ToString(), (decimal)0);
                        }
                        else
                        {
                            configData._headerData.AssignKeyValue(FCols.Cash.ToString(), (billValue - refundAmt));
                            configData._headerData.AssignKeyValue(FCols.Card.ToString(), (decimal)0);
                            configData._headerData.AssignKeyValue(FCols.Others.ToString(), (decimal)0);
                            configData._headerData.AssignKeyValue(FCols.Refund.ToString(), (decimal)0);
                            configData._headerData.AssignKeyValue(FCols.Balance.ToString(), (decimal)0);
                        }
                    }
                    else
                    {
                        // A zero or negative difference means settlements cover the bill. With RF
                        // set, the excess becomes Refund. For example, a diffAmt of -150 gives a
                        // Refund of 150.
                        if (configData._headerData.GetBooleanTValue(SMColsNames.RF.ToString()))
                        {
                            configData._headerData.AssignKeyValue(FCols.Cash.ToString(), (decimal)0);
                            configData._headerData.AssignKeyValue(FCols.Card.ToString(), (decimal)0);
                            configData._headerData.AssignKeyValue(FCols.Others.ToString(), (decimal)0);
                            configData._headerData.AssignKeyValue(FCols.Refund.ToString(), Math.Abs(diffAmt));
                            configData._headerData.AssignKeyValue(FCols.Balance.ToString(), (decimal)0);
                        }
                        else
                        {

                            configData._headerData.AssignKeyValue(FCols.Cash.ToString(), ((decimal)0));
                            configData._headerData.AssignKeyValue(FCols.Card.ToString(), ((decimal)0));
                            configData._headerData.AssignKeyValue(FCols.Others.ToString(), ((decimal)0));
                            configData._headerData.AssignKeyValue(FCols.Refund.ToString(), ((decimal)0));

                            // With CB set, Balance keeps the sign of the difference. Otherwise its
                            // absolute value is stored. A difference of exactly 0 gives a Balance
                            // of 0 either way.
                            if (configData._headerData.GetBooleanTValue(SMColsNames.CB.ToString()))
                                configData._headerData.AssignKeyValue(FCols.Balance.ToString(), diffAmt);
                            else
                                configData._headerData.AssignKeyValue(FCols.Balance.ToString(), Math.Abs(diffAmt));
                                
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Returns net + packing − bill discount, using the BillDisc currently stored in the
        /// header. For example, 1000 + 50 − 30 gives 1020.
        /// </summary>
        private decimal CalculateNetWithCD(decimal net, FTransFeaturesData configData)
        {
            decimal billDisc = configData._headerData.GetDecimalTValue(FCols.BillDisc.ToString());
            decimal packingAmt = configData._headerData.GetDecimalTValue(FCols.PackingAmount.ToString());

            return net + packingAmt - billDisc;
        }

        /// <summary>
        /// Splits the tendered amount (cash + card + others) against the bill value left after blue
        /// card, redeem points, CV and exchange, and writes Refund and Balance from that.
        /// </summary>
        public void CalculateRefund(FTransDynamicData headerData)
        {
            decimal billValue = headerData.GetDecimalTValue(FCols.BillValue.ToString());

            decimal blueCard = headerData.GetDecimalTValue(FCols.BlueCard.ToString());
            decimal redeemPoints = headerData.GetDecimalTValue(FCols.RedeemPoints.ToString());

            decimal cash = headerData.GetDecimalTValue(FCols.Cash.ToString());
            decimal card = headerData.GetDecimalTValue(FCols.Card.ToString());
            decimal other = headerData.GetDecimalTValue(FCols.Others.ToString());

            decimal cvAmount = headerData.GetDecimalTValue(SMColsNames.CVAmount.ToString());
            decimal exchangeAmt = headerData.GetDecimalTValue(SMColsNames.Exchange.ToString());

            decimal refundAmt = blueCard + redeemPoints + cvAmount + exchangeAmt;

            decimal diffAmt = billValue - refundAmt;

            if (diffAmt >= 0)
            {
                // Overpayment becomes Refund. For example, a bill of 1000 with 300 of settlements
                // needs 700, so 1000 tendered gives a Refund of 300 and a Balance of 0.
                if ((cash + card + other) >= diffAmt)
                {
                    headerData.AssignKeyValue(FCols.Refund.ToString(), (cash + card + other) - diffAmt);
                    headerData.AssignKeyValue(FCols.Balance.ToString(), (decimal)0);
                }
                else if ((cash + card + other) < billValue)
                {
                    headerData.AssignKeyValue(FCols.Refund.ToString(), (decimal)0);
                    headerData.AssignKeyValue(FCols.Balance.ToString(), diffAmt - (cash + card + other));
                }
            }
            else
            {
                // When settlements alone exceed the bill, everything tendered is returned as
                // Refund.
                headerData.AssignKeyValue(FCols.Refund.ToString(), cash + card + other);
                headerData.AssignKeyValue(FCols.Balance.ToString(), (decimal)0);
            }
        }

        /// <summary>
        /// Same chain as SMCalculations for a scanned row. The only difference is that the discount
        /// is checked by GetDiscValueForBarcodeScan, not by GetDiscValue.
        /// </summary>
        public void SMBarcodeScanCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties, bool discStructure)
        {
            bool interInSt = headerData.GetBooleanTValue(FCols.InterIntra.ToString());

            if (productProperties)
                _fth.SetProductProperties(rowData, FCols.PLU.ToString());

            if (productRates)
                AssignProductRates(rowData, headerData, FCols.PLU.ToString(), FCols.NLC.ToString(), FCols.Rate.ToString(), FCols.MRP.ToString(), FCols.DiscRate.ToString());

            GetGrossValue(rowData, FCols.Qty.ToString(), FCols.Rate.ToString(), FCols.BasicValue.ToString());

            if (discStructure)
                CalucateDiscStrutrureByRowData(rowData, headerData);

            GetDiscValueForBarcodeScan(rowData, headerData, FCols.DiscRate.ToString(), FCols.DiscAmount.ToString(), FCols.BasicValue.ToString());

            GetGMDValue(rowData, FCols.BasicValue.ToString(), FCols.DiscAmount.ToString(), FCols.GMD.ToString());

            if (taxRates)
                AssignTaxes(rowData, headerData, FCols.PLU.ToString(), FCols.SGSTRate.ToString(), FCols.CGSTRate.ToString(), FCols.IGSTRate.ToString());

            CalculateAfterGMDValues(rowData, headerData);
        }

        /// <summary>
        /// Works like GetDiscValue, except that the 99 percent limit applies to every user,
        /// whichever user is logged in. The session's maximum discount rate is not consulted.
        /// </summary>
        public void GetDiscValueForBarcodeScan(FTransDynamicData rowData, FTransDynamicData headerData, string discRateName, string discName, string grossName)
        {
            if (rowData._MyDict.ContainsKey(discRateName))
            {

                decimal discRate = rowData.GetDecimalTValue(discRateName);

                if (discRate != 0)
                {
                    if (LoginUserSession._userId == 1)
                    {
                        if (discRate <= 99)
                        {
                            rowData.AssignKeyValue(discName, (rowData.GetDecimalTValue(grossName) * discRate) / 100);
                        }
                        else
                        {
                            rowData.AssignKeyValue(discRateName, (decimal)0);
                        }
                    }
                    else
                    {
                        if (discRate <= 99)
                        {
                            rowData.AssignKeyValue(discName, (rowData.GetDecimalTValue(grossName) * discRate) / 100);
                        }
                        else
                        {
                            rowData.AssignKeyValue(discRateName, (decimal)0);
                        }
                    }
                }
            }
        }

        public void CalucateDiscStrutrureByRowData(FTransDynamicData rowdata, FTransDynamicData headerData )
        {        
        }

        private void CalucateDiscStructurebyQtyBase(FTransDynamicData rowdata, List<DiscStructureMstData> filterList, FTransDynamicData headerData)
        {
            CommonMstData productId = rowdata.GetCMDTValue(FCols.PLU.ToString());

            decimal qty = rowdata.GetDecimalTValue(FCols.Qty.ToString());


            if (productId.Id > 0 && qty > 0)
            {
                var items = filterList.OrderByDescending(rd => rd.EffectiveFrom).OrderByDescending(rd => rd.Qty).
                            Where(rd => rd.EffectiveFrom.Date <= headerData.GetDateTimeTValue(FCols.TrDate.ToString())).
                                   Where(rd => (decimal)rd.Qty <= qty).
                                   Where(rd => rd.ItemId.Equals(productId.Id) || rd.ItemId.Equals(productId.ParentId));

                if (items != null)
                {

                    List<DiscStructureMstData> filterList1 = items.ToList();

                    if (filterList1 != null && filterList1.Count > 0)
                    {

                        if (filterList1[0].DiscPerQty > 0 || filterList1[0].DiscRate > 0)
                        {

                            if (filterList1[0].DiscRate > 0)
                                rowdata.AssignKeyValue(FCols.DiscRate.ToString(), filterList1[0].DiscRate);

                            if (filterList1[0].DiscPerQty > 0)
                            {
                                rowdata.AssignKeyValue(FCols.DiscRate.ToString(), (decimal)0);

                                rowdata.AssignKeyValue(FCols.DiscAmount.ToString(), filterList1[0].DiscPerQty * rowdata.GetDecimalTValue(FCols.Qty.ToString()));

                            }

                        }

                    }
                    else
                    {
                        rowdata.AssignKeyValue(FCols.DiscRate.ToString(), (decimal)0);
                        rowdata.AssignKeyValue(FCols.DiscAmount.ToString(), (decimal)0);
                    }

                }
            }

        }

        private void CalucateDiscStructure(FTransDynamicData rowdata, List<DiscStructureMstData> filterList, FTransDynamicData headerData)
        {
            CommonMstData productId = rowdata.GetCMDTValue(FCols.PLU.ToString());

            decimal qty = rowdata.GetDecimalTValue(FCols.Qty.ToString());


            if (productId.Id > 0 && qty > 0)
            {
                var items = filterList.OrderByDescending(rd => rd.EffectiveFrom).
                            Where(rd => rd.EffectiveFrom.Date <= headerData.GetDateTimeTValue(FCols.TrDate.ToString())).
                                   Where(rd => rd.ItemId.Equals(productId.Id) || rd.ItemId.Equals(productId.ParentId));

                if (items != null)
                {

                    List<DiscStructureMstData> filterList1 = items.ToList();

                    if (filterList1 != null && filterList1.Count > 0)
                    {
                        if (filterList1[0].DiscRate > 0)
                            rowdata.AssignKeyValue(FCols.DiscRate.ToString(), filterList1[0].DiscRate);

                    }
                    else
                    {
                        rowdata.AssignKeyValue(FCols.DiscRate.ToString(), (decimal)0);
                        rowdata.AssignKeyValue(FCols.DiscAmount.ToString(), (decimal)0);
                    }

                }
            }
        }

        /// <summary>
        /// Loads the barcode list for a row into SelectedBarcode, and sets MaxTrs from that list.
        /// The source depends on the item-wise rate option, the row's ActType and the transaction
        /// type.
        /// </summary>
        public void AssignSMBarcodes(long transId, int rno, FTransDynamicData rowData, int tabId, long pendingId, string columnName,bool editClicked,long binId,string transactionType)
        {
            DataTable dtBarcodes = null;
            int actType = rowData.GetIntTValue(FCols.ActType.ToString());

            // With item-wise rates enabled, ActType 2, 4 or 9 reads barcodes by the row's PLU id.
            // The column returned as Barcode is PIN or Name, depending on IsPLUASBarcode.
            if (LoginUserOptions.EnableItemWiseRateInSM && (actType.Equals(2) || actType.Equals(4) || actType.Equals(9)))
            {
                if (LoginUserSession.IsPLUASBarcode)
                {
                    string query = " select ISNULL(PIN,'') as Barcode,BranchId as BarcodeId,1 as PRNo from dbo.RoomReservation where BranchId = " + rowData.GetCMDTValue(FCols.PLU.ToString()).Id;
                    dtBarcodes = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                }
                else
                {
                    string query = " select ISNULL(Name,'') as Barcode,BranchId as BarcodeId,1 as PRNo from dbo.RoomReservation where BranchId = " + rowData.GetCMDTValue(FCols.PLU.ToString()).Id; 
                    dtBarcodes = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                }
            }
            else
            {
                // For POS transactions, barcodes come from GetSMHoldBarcodes whatever the ActType.
                if (TypeOfInterface.POS.ToString().Equals(transactionType))
                {
                    GetBarcodesInfo gbpi = new GetBarcodesInfo(); ;
                    dtBarcodes = gbpi.GetSMHoldBarcodes(transId, rno, 0, tabId, pendingId, binId);
                }
                else
                    if (actType.Equals(2) || actType.Equals(4))
                    {
                        if (LoginUserSession.IsPLUASBarcode)
                        {
                            string query = " select ISNULL(PIN,'') as Barcode,BranchId as BarcodeId,1 as PRNo from dbo.RoomReservation where BranchId = " + rowData.GetCMDTValue(FCols.PLU.ToString()).Id;
                            dtBarcodes = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                        }
                        else
                        {
                            string query = " select ISNULL(Name,'') as Barcode,BranchId as BarcodeId,1 as PRNo from dbo.RoomReservation where BranchId = " + rowData.GetCMDTValue(FCols.PLU.ToString()).Id; 
                            dtBarcodes = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                        }
                    }
                    else
                    {
                        // ActTypes other than 2 and 4 outside POS use GetCYRARELBarcodes.
                        GetBarcodesInfo gbpi = new GetBarcodesInfo(); ;
                        dtBarcodes = gbpi.GetCYRARELBarcodes(transId, rno, 0, tabId, pendingId, binId);
                    }
                    
            }
            // When no source returned rows, SelectedBarcode and MaxTrs are not changed by this
            // block.
            if (dtBarcodes != null && dtBarcodes.Rows.Count > 0)
            {
                string maxTrs = string.Empty;

                List<CommonMstData> barcodes = new FusilDesignerHelper().GetBarcodesListByVoucher(dtBarcodes, transId, rno, out maxTrs);
                rowData.AssignKeyValue(FCols.MaxTrs.ToString(), maxTrs);

                rowData.AddMemberToDict(FCols.SelectedBarcode.ToString(), FDataTypes.ListCommonMstData.ToString(), barcodes);

                // In edit mode, the loaded barcodes are also placed in the field's edit value. A
                // new list holding the same elements is used, so changing one list does not add or
                // remove items in the other.
                if (editClicked)
                {
                    FTransValuesData barcodesInfo = rowData.GetValue(FCols.SelectedBarcode.ToString());

                    List<CommonMstData> barcodes1 = new List<CommonMstData>();

                    for (int i = 0; i < barcodes.Count(); i++)
                    {
                        barcodes1.Add(barcodes[i]);
                    }

                    barcodesInfo.TEditValue = barcodes1;
                }
            }

            // Whatever happened above, ActType 0 ends with an empty MaxTrs.
            if (rowData.GetIntTValue(FCols.ActType.ToString()).Equals(0))
                rowData.AssignKeyValue(FCols.MaxTrs.ToString(), string.Empty);
        }

        /// <summary>
        /// Rebuilds BillValue from the BillVBfrRoundoff and Roundoff already stored, without
        /// recomputing the round-off. Balance is then set to BillValue minus blue card and redeem
        /// points only; cash and card are not subtracted.
        /// </summary>
        public void BillValueAndBalanceCalculationInEditMode(FTransFeaturesData configData)
        {

            if (configData._headerData.GetDecimalTValue(FCols.Roundoff.ToString()) < 0)
                configData._headerData.AssignKeyValue(FCols.BillValue.ToString(),
                                                      configData._headerData.GetDecimalTValue(FCols.BillVBfrRoundoff.ToString()) - Math.Abs(configData._headerData.GetDecimalTValue(FCols.
                                                          Roundoff.ToString())));
            else
                configData._headerData.AssignKeyValue(FCols.BillValue.ToString(),
                                                      configData._headerData.GetDecimalTValue(FCols.BillVBfrRoundoff.ToString()) +
                                                      configData._headerData.GetDecimalTValue(FCols.Roundoff.ToString()));

            decimal blueCard = configData._headerData.GetDecimalTValue(FCols.BlueCard.ToString());
            decimal redeemPoints = configData._headerData.GetDecimalTValue(FCols.RedeemPoints.ToString());

            // As in CalculateBalance, Balance is not written when AmountReturn is set.
            if (!configData._headerData.GetBooleanTValue(SMColsNames.AmountReturn.ToString()))
                configData._headerData.AssignKeyValue(FCols.Balance.ToString(), configData._headerData.GetDecimalTValue(FCols.BillValue.ToString()) -
                                 (blueCard + redeemPoints) );

        }

        /// <summary>
        /// Rebuilds BillValue from stored fields in the same way, then sets Balance to BillValue
        /// minus all settlements and all tenders. For example, 1000 − 300 settlements − 500
        /// tendered gives 200.
        /// </summary>
        public void CalculateBalanceForSIInEditMode(FTransFeaturesData configData)
        {

            if (configData._headerData.GetDecimalTValue(FCols.Roundoff.ToString()) < 0)
                configData._headerData.AssignKeyValue(FCols.BillValue.ToString(),
                                                      configData._headerData.GetDecimalTValue(FCols.BillVBfrRoundoff.ToString()) - Math.Abs(configData._headerData.GetDecimalTValue(FCols.
                                                          Roundoff.ToString())));
            else
                configData._headerData.AssignKeyValue(FCols.BillValue.ToString(),
                                                      configData._headerData.GetDecimalTValue(FCols.BillVBfrRoundoff.ToString()) +
                                                      configData._headerData.GetDecimalTValue(FCols.Roundoff.ToString()));

            decimal balance = configData._headerData.GetDecimalTValue(FCols.BillValue.ToString());

            decimal blueCard = configData._headerData.GetDecimalTValue(FCols.BlueCard.ToString());
            decimal redeemPoints = configData._headerData.GetDecimalTValue(FCols.RedeemPoints.ToString());

            decimal cash = configData._headerData.GetDecimalTValue(FCols.Cash.ToString());
            decimal card = configData._headerData.GetDecimalTValue(FCols.Card.ToString());
            decimal other = configData._headerData.GetDecimalTValue(FCols.Others.ToString());

            decimal cvAmount = configData._headerData.GetDecimalTValue(SMColsNames.CVAmount.ToString());
            decimal exchangeAmt = configData._headerData.GetDecimalTValue(SMColsNames.ExchangeAmt.ToString());

            decimal refundAmt = blueCard + redeemPoints + cvAmount + exchangeAmt;

            decimal refund = configData._headerData.GetDecimalTValue(FCols.Refund.ToString());

            // Balance is only recalculated while Refund is 0. Once a refund is recorded, the
            // stored balance is kept.
            if (refund == 0)
                configData._headerData.AssignKeyValue(FCols.Balance.ToString(), balance - refundAmt - (cash + card + other));

        }
        /// <summary>
        /// For rows with ActType 1, 6, 9 or 13, creates the manual barcode control for the row. It
        /// passes the Qty column name and all body rows, and disposes the control when the using
        /// block ends. Other ActTypes and a null row do nothing.
        /// </summary>
        public void SMManualBarcodeProcess(FTransDynamicData rowData,FTransFeaturesData configData)
        {
            if (rowData != null)
            {
                int actType = rowData.GetIntTValue(FCols.ActType.ToString());
                if (actType.Equals(1) || actType.Equals(6) || actType.Equals(9) || actType.Equals(13))
                {
                    BFD bfdPrint = new FusilDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
                    ObservableCollection<FTransDynamicData> bodyData = new FIDevExpHelper().GetBodyDataSource(bfdPrint);
                    using (SMManualBarcodeProcessUC ManualBarcode = new SMManualBarcodeProcessUC(rowData, FCols.Qty.ToString(), bodyData))
                    {
                    }
                }
            }
        }

        // The garment (CYRAREL) screens of 023 call these steps under their own names.
        public void CYRARELHeaderCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties) => SMHeaderCalculations(rowData, headerData, productRates, taxRates, productProperties);
        public void CYRARELCalculationsForAllRows(BFD bfd, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties, bool discStructure = false) => SMCalculationsForAllRows(bfd, headerData, productRates, taxRates, productProperties, discStructure);
        public void CYRARELCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties, bool discStructure = false) => SMCalculations(rowData, headerData, productRates, taxRates, productProperties, discStructure);
        public void CYRARELBarcodeScanCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties, bool discStructure) => SMBarcodeScanCalculations(rowData, headerData, productRates, taxRates, productProperties, discStructure);
        /// <summary>
        /// transactionType is passed through unchanged, so the POS check in AssignSMBarcodes
        /// applies to these screens too.
        /// </summary>
        public void AssignCYRARELBarcodes(long transId, int rno, FTransDynamicData rowData, int tabId, long pendingId, string columnName, bool editClicked, long binId, string transactionType) => AssignSMBarcodes(transId, rno, rowData, tabId, pendingId, columnName, editClicked, binId, transactionType);
        public void CYRARELManualBarcodeProcess(FTransDynamicData rowData, FTransFeaturesData configData) => SMManualBarcodeProcess(rowData, configData);
    }
}
