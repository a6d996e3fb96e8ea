/*
 * Calculates line and bill amounts for a transaction whose rows and header are key-value objects,
 * and writes the results back into them. A row runs from looked-up rates through gross, discount,
 * GMD, tax rates, a tax-exclusive LocalAV, rounded SGST, CGST and IGST, then AV and Net; the
 * H-prefixed columns follow a parallel chain. Row Nets are then summed, adjusted by RevPlanValue,
 * OtherCharge and BillDisc into BVBfrRoundoff, and turned into BillValue and Balance. Other
 * methods split the amount due across tenders and work out refunds, stock-count differences and
 * discount-structure slabs. Rows must be recalculated before the bill-level methods run.
 */
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// A value type whose only state is the helper in _fth. Every calculation reads from and writes
    /// to the row and header objects passed in, so nothing computed is kept in the struct itself.
    /// </summary>
    public struct QuaveNiaCalculationHelper
    {
        /// <summary>
        /// Helper called for the round-off step, for product rate and tax-rate lookups, and for
        /// setting product properties.
        /// </summary>
        LandevelTransHelper _fth;

        #region Common Methods

        /// <summary>
        /// Sets the named gross column to qty × rate; for example, qty 3 and rate 12.50 give 37.50.
        /// No rounding is applied here, so gross keeps the full decimal precision of the product.
        /// </summary>
        public void GetGrossValue(FTransDynamicData rowData, string qtyName, string rateName, string grossName)
        {
            decimal qty = rowData.GetDecimalTValue(qtyName);
            decimal rate = rowData.GetDecimalTValue(rateName);

            decimal gross = qty * rate;
            rowData.AssignKeyValue(grossName, gross);

        }

        /// <summary>
        /// Turns a row's discount rate into a discount amount on the named gross column, capped by
        /// the logged-in user's limit. Nothing happens when the row has no discount-rate key.
        /// Example: gross 200 and rate 10 give a discount of 20 (200 × 10 / 100).
        /// </summary>
        public void GetDiscValue(FTransDynamicData rowData, FTransDynamicData headerData, string discRateName, string discName, string grossName)
        {
            if(rowData._MyDict.ContainsKey(discRateName))
            {
                decimal discRate = rowData.GetDecimalTValue(discRateName);
                // A non-zero rate drives the amount. A zero rate leaves any discount amount
                // entered directly on the row in place, subject to the check further down.
                if (discRate != 0)
                {

                    // User id 1 may give up to 99 percent; every other user is capped at the
                    // session's maximum discount rate. A rate above the cap is reset to 0, and the
                    // discount amount is not recalculated in that pass, so it keeps whatever value
                    // it already held.
                    if (LoginUserSession._userId == 1)
                    {
                        if (discRate <= 99)
                        {
                             rowData.AssignKeyValue(discName, rowData.GetDecimalTValue(grossName) * discRate / 100);
                        }
                        else
                        {
                            rowData.AssignKeyValue(discRateName, 0);
                        }
                    }
                    else
                    {
                        if (discRate <= LoginUserSession._userMaxDiscRate )
                        {
                            rowData.AssignKeyValue(discName, rowData.GetDecimalTValue(grossName) * discRate / 100);
                        }
                        else
                        {
                            rowData.AssignKeyValue(discRateName, 0);
                        }
                    }


                }
                else
                {
                    // With a zero rate and no discount structure selected on the header (id 0), a
                    // directly entered discount larger than the gross is cleared, so gross minus
                    // discount is not left negative by it. For example, gross 50 with disc 60
                    // becomes disc 0.
                    if (headerData.GetCMDTValue(FColumnNames.DiscStructure.ToString()).Id == 0)
                    {
                        if (rowData.GetDecimalTValue(discName) > rowData.GetDecimalTValue(grossName))
                        {
                            rowData.AssignKeyValue(discName, 0);
                        }


                    }


                }


            }



        }

        /// <summary>
        /// Builds BVBfrRoundoff on the header as the sum of row Nets, plus RevPlanValue, minus
        /// OtherCharge, minus BillDisc. Example: Nets totalling 1000, RevPlanValue 50, OtherCharge
        /// 20 and DiscPer 5 give 1030, then BillDisc 51.5, then BVBfrRoundoff 978.5. schdata
        /// carries optional scheme slabs used for the bill discount percentage.
        /// </summary>
        public void CalculateBVBfrRoundoff(GarlaRex.Rules.BFD bfd, GarlaRex.Rules.FTransFeaturesData configData, List<XElement> schdata = null)
        {
                // With no body grid or no rows, the header is left untouched, so BVBfrRoundoff and
                // BillDisc keep their earlier values.
                if (bfd.dgBody != null && bfd.dgBody._bodyDataSource.Count > 0)
                {
                    // Bill net is the sum of each row's Net. Every row's Net has to be up to date
                    // before this runs, for example through QuaveNiaCalculationsForAllRows.
                    decimal net = bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalTValue(QuaveNiaColNames.Net.ToString()));
                    decimal netBV = CalculateNetWithCD(net, configData);
                    CalculateBillDisc(configData, netBV, schdata);
                    // BillDisc is read back after CalculateBillDisc has written it, so that call
                    // must stay before this line.
                    decimal BVBfrRoundoff = netBV - configData._headerData.GetDecimalTValue(FColumnNames.BillDisc.ToString());

                    configData._headerData.AssignKeyValue(QuaveNiaColNames.BVBfrRoundoff.ToString(), BVBfrRoundoff);


                }  
        }

        /// <summary>
        /// BillValue has to be final before Balance is taken from it, hence this order.
        /// </summary>
        public void CalculateBillValueAndBalance(GarlaRex.Rules.FTransFeaturesData configData)
        {
            CalculateBV(configData);
            CalculateBalance(configData);
        }

        /// <summary>
        /// Derives BillValue from BVBfrRoundoff plus the header's Round value, read after the
        /// helper's SetRounoff call. Both branches below add Round, since subtracting |Round| is
        /// the same as adding a negative Round. For example, 978.5 with Round −0.5 gives 978, and
        /// with Round 0.5 gives 979.
        /// </summary>
        public void CalculateBV(GarlaRex.Rules.FTransFeaturesData configData)
        {
            decimal BVBfrRoundoff = configData._headerData.GetDecimalTValue(FCols.BVBfrRoundoff.ToString());

            
            _fth.SetRounoff(FCols.BillValue.ToString(), BVBfrRoundoff,configData._headerData);

            decimal rof = configData._headerData.GetDecimalTValue(FCols.Round.ToString());
            if (rof < 0)
                configData._headerData.AssignKeyValue(FCols.BillValue.ToString(), BVBfrRoundoff - Math.Abs(rof));
            else
                configData._headerData.AssignKeyValue(FCols.BillValue.ToString(), BVBfrRoundoff + rof);
        }

        /// <summary>
        /// Balance is BillValue minus Cash and otherCards; for example, BillValue 978 with Cash 500
        /// and otherCards 300 leaves 178. A negative result means more was tendered than billed.
        /// </summary>
        private void CalculateBalance(GarlaRex.Rules.FTransFeaturesData configData)
        {
            decimal cash = configData._headerData.GetDecimalTValue(FCols.Cash.ToString());
            decimal tP = configData._headerData.GetDecimalTValue(FCols.otherCards.ToString());
            configData._headerData.AssignKeyValue(FCols.Balance.ToString(), configData._headerData.GetDecimalTValue(FCols.BillValue.ToString()) - (cash + tP));
        }

        /// <summary>
        /// Writes BillDisc as netBV × DiscPer / 100; for example, netBV 1030 and DiscPer 5 give
        /// 51.5. DiscPer is replaced from scheme slabs only when schemes are enabled and slabs were
        /// supplied; otherwise the percentage already on the header is used.
        /// </summary>
        public void CalculateBillDisc(GarlaRex.Rules.FTransFeaturesData configData,decimal netBV,List<XElement> schdata)
        {
           

            if (LoginUserOptions.EnableSchemes)
            {
                if (schdata != null && schdata.Count > 0)
                {
                    // Keeps slabs that have both bounds and satisfy FromValue ≤ netBV ≤ ToValue,
                    // with both bounds inclusive. For example, slabs 0–999 and 1000–4999 put netBV
                    // 1000 in the second. Convert.ToDecimal throws FormatException when a bound is
                    // not numeric.
                    List<XElement> xelements = schdata.Where(x => x.Attribute("FromValue") != null && x.Attribute("ToValue") != null && Convert.ToDecimal(x.Attribute("FromValue").Value) <= netBV && Convert.ToDecimal(x.Attribute("ToValue").Value) >= netBV).ToList();
                    if (xelements != null && xelements.Count > 0)
                    {
                       

                        // When slabs overlap, the first matching one in list order wins. A
                        // matching slab without DiscPercentage leaves the existing DiscPer
                        // unchanged.
                        if (xelements[0].Attribute("DiscPercentage") != null)
                            configData._headerData.AssignKeyValue(FColumnNames.DiscPer.ToString(), Convert.ToDecimal(xelements[0].Attribute("DiscPercentage").Value));
                        
                    }
                    else
                    {
                        // No slab covers netBV, so the scheme discount drops to zero rather than
                        // keeping an older percentage.
                        configData._headerData.AssignKeyValue(FColumnNames.DiscPer.ToString(), 0);
                    }


                }   
            }
            configData._headerData.AssignKeyValue(FColumnNames.BillDisc.ToString(),(netBV * configData._headerData.GetDecimalTValue(FColumnNames.DiscPer.ToString()) / 100));
        }

        #endregion


        #region QuaveNia Methods



        /// <summary>
        /// Each tax is LocalAV × rate / 100, rounded to 2 places with Math.Round's default banker's
        /// rounding, so an exact midpoint goes to the even digit. For example, LocalAV 100 and
        /// SGSTRate 9 give 9.00, and an exact 0.125 becomes 0.12.
        /// </summary>
        private void CalculateTaxes(FTransDynamicData rowData)
        {
         
            decimal la = rowData.GetDecimalTValue(QuaveNiaColNames.LocalAV.ToString());
            rowData.AssignKeyValue(QuaveNiaColNames.SGST.ToString(), Math.Round(la * rowData.GetDecimalTValue(QuaveNiaColNames.SGSTRate.ToString()) / 100, 2));
            rowData.AssignKeyValue(QuaveNiaColNames.CGST.ToString(), Math.Round(la * rowData.GetDecimalTValue(QuaveNiaColNames.CGSTRate.ToString()) / 100, 2));
            rowData.AssignKeyValue(QuaveNiaColNames.IGST.ToString(), Math.Round(la * rowData.GetDecimalTValue(QuaveNiaColNames.IGSTRate.ToString()) / 100, 2));
        }

        /// <summary>
        /// Same calculation as CalculateTaxes over the H-prefixed columns, fed by the HLocalAV
        /// value that QuaveNiaHearValuesCalculations writes.
        /// </summary>
        private void CalculateHTaxes(FTransDynamicData rowData)
        {

            decimal la = rowData.GetDecimalTValue(QuaveNiaColNames.HLocalAV.ToString());
            rowData.AssignKeyValue(QuaveNiaColNames.HSGST.ToString(), Math.Round(la * rowData.GetDecimalTValue(QuaveNiaColNames.HSGSTRate.ToString()) / 100, 2));
            rowData.AssignKeyValue(QuaveNiaColNames.HCGST.ToString(), Math.Round(la * rowData.GetDecimalTValue(QuaveNiaColNames.HCGSTRate.ToString()) / 100, 2));
            rowData.AssignKeyValue(QuaveNiaColNames.HIGST.ToString(), Math.Round(la * rowData.GetDecimalTValue(QuaveNiaColNames.HIGSTRate.ToString()) / 100, 2));
        }

       


        /// <summary>
        /// Writes the tax-exclusive base for a row into localAVName. For exclusive pricing it is
        /// the GMD itself; for inclusive pricing the taxes are backed out of GMD. cmperc, omperc
        /// and avatm are zero here, so the divisor reduces to 100 plus the CGST, SGST and IGST
        /// rates.
        /// </summary>
        internal void CalculateLocalAV(FTransDynamicData rowData, bool inclusive,string gmdName,string sgstRateName,string cgstRateName, string igstRateName, string localAVName)
        {
            decimal cmperc=0, omperc=0, avatm = 0;

            decimal gmd = rowData.GetDecimalTValue(gmdName);
            decimal cgst = rowData.GetDecimalTValue(cgstRateName);
            decimal sgst = rowData.GetDecimalTValue(sgstRateName);
            decimal igst = rowData.GetDecimalTValue(igstRateName);

            decimal localAV=0;

            if (inclusive)
            {
                // Example: GMD 118 with CGST 9, SGST 9 and IGST 0 gives 118 × 100 / 118 = 100. The
                // result is not rounded; the taxes computed from it are rounded separately later.
                localAV = gmd*100 / (100 + cgst + cgst * (cmperc + omperc) / 100 + (sgst) + igst + avatm);
            }
            else
            {
                localAV = gmd;
            }
            rowData.AddMemberToDict(localAVName, FDataTypes.decimalType.ToString(), localAV);
        }



        /// <summary>
        /// Sets AV and Net from GMD, LocalAV and the already rounded taxes, so CalculateTaxes must
        /// run before it.
        /// </summary>
        public void GetAssasbleValue(FTransDynamicData rowData,bool inclusive)
        {


            decimal gmd = rowData.GetDecimalTValue(QuaveNiaColNames.GMD.ToString()); 
            decimal cgst = rowData.GetDecimalTValue(QuaveNiaColNames.CGST.ToString());
            decimal sgst = rowData.GetDecimalTValue(QuaveNiaColNames.SGST.ToString());
            decimal igst = rowData.GetDecimalTValue(QuaveNiaColNames.IGST.ToString()); 
            decimal la = rowData.GetDecimalTValue(QuaveNiaColNames.LocalAV.ToString());

            if (inclusive)
            {
                // adva is the gap left by rounding: AV becomes GMD minus the taxes, so Net lands
                // back on GMD. Example: GMD 118, LocalAV 100 and taxes of 9 and 9 give adva 0, AV
                // 100 and Net 118. If the rounded taxes were 9.01 each, AV would become 99.98 and
                // Net would still be 118.
                decimal adva = gmd - (la + cgst + sgst + igst);
                rowData.AssignKeyValue(QuaveNiaColNames.AV.ToString(), Math.Round(la + adva, 2));

                rowData.AssignKeyValue(QuaveNiaColNames.Net.ToString(), Math.Round(rowData.GetDecimalTValue(QuaveNiaColNames.AV.ToString()) + cgst + sgst + igst, 2));
            }
            else
            {
                // Exclusive pricing: AV is LocalAV, which equals GMD, and Net adds the taxes on
                // top. For example, GMD 100 with taxes of 9 and 9 gives Net 118.
                rowData.AssignKeyValue(QuaveNiaColNames.AV.ToString(), Math.Round(la , 2));

                rowData.AssignKeyValue(QuaveNiaColNames.Net.ToString(), Math.Round(la + cgst + sgst + igst, 2));
            }

        }

        /// <summary>
        /// H-prefixed twin of GetAssasbleValue that writes HAV and HNet from HGMD, HLocalAV and the
        /// rounded H taxes; CalculateHTaxes must run first.
        /// </summary>
        public void GetHAssasbleValue(FTransDynamicData rowData, bool inclusive)
        {
            decimal gmd = rowData.GetDecimalTValue(QuaveNiaColNames.HGMD.ToString());
            decimal cgst = rowData.GetDecimalTValue(QuaveNiaColNames.HCGST.ToString());
            decimal sgst = rowData.GetDecimalTValue(QuaveNiaColNames.HSGST.ToString());
            decimal igst = rowData.GetDecimalTValue(QuaveNiaColNames.HIGST.ToString());
            decimal la = rowData.GetDecimalTValue(QuaveNiaColNames.HLocalAV.ToString());

            if (inclusive)
            {
                decimal adva = gmd - (la + cgst + sgst + igst);
                rowData.AssignKeyValue(QuaveNiaColNames.HAV.ToString(), Math.Round(la + adva, 2));

                rowData.AssignKeyValue(QuaveNiaColNames.HNet.ToString(), Math.Round(rowData.GetDecimalTValue(QuaveNiaColNames.HAV.ToString()) + cgst + sgst + igst, 2));
            }
            else
            {
                rowData.AssignKeyValue(QuaveNiaColNames.HAV.ToString(), Math.Round(la, 2));

                rowData.AssignKeyValue(QuaveNiaColNames.HNet.ToString(), Math.Round(la + cgst + sgst + igst, 2));
            }

          

        }

        /// <summary>
        /// GMD is gross minus discount, unrounded; for example, gross 200 less disc 20 gives 180.
        /// GetDiscValue must run before it so the discount reflects the current rate.
        /// </summary>
        public void GetGMDValue(FTransDynamicData rowData, string grossName, string discName, string gmdName)
        {
            decimal gross = rowData.GetDecimalTValue(grossName);
            decimal disc = rowData.GetDecimalTValue(discName);
            decimal gmd = gross - disc;

            rowData.AssignKeyValue(gmdName, gmd);

        }


        /// <summary>
        /// Fills NLC, rate, MRP and discount rate from _fth.GetProductRates for the row's product
        /// and the header's customer. Values are stored as their ToString text, so later
        /// GetDecimalTValue reads work on that text.
        /// </summary>
        private void AssignProductRates(FTransDynamicData rowData, FTransDynamicData headerData, string productName, string nlcName, string rateName, string mrpName, string discRateName)
        {
            long productId = rowData.GetCMDTValue(productName).Id;
            long customerId = headerData.GetCMDTValue(FColumnNames.Customer.ToString()).Id;



            Dictionary<string, object> result = _fth.GetProductRates(rowData,headerData,productId, customerId);
            // An empty result zeroes all four columns. In a non-empty result, a missing key writes
            // an empty string instead of 0.
            if(result.Count>0)
            {
                string nlc = string.Empty;
                if(result.ContainsKey(QuaveNiaColNames.NLC.ToString()))
                    nlc=result[QuaveNiaColNames.NLC.ToString()].ToString();

                string rate = string.Empty;
                if (result.ContainsKey(QuaveNiaColNames.Rate.ToString()))
                    rate = result[QuaveNiaColNames.Rate.ToString()].ToString();

                string mrp = string.Empty;
                if (result.ContainsKey(QuaveNiaColNames.MRP.ToString()))
                    mrp = result[QuaveNiaColNames.MRP.ToString()].ToString();

                string discRate = string.Empty;
                if (result.ContainsKey(QuaveNiaColNames.DiscRate.ToString()))
                    discRate = result[QuaveNiaColNames.DiscRate.ToString()].ToString();

                rowData.AssignKeyValue(nlcName, nlc);
                rowData.AssignKeyValue(rateName, rate);
                rowData.AssignKeyValue(mrpName, mrp);
                rowData.AssignKeyValue(discRateName, discRate);

            }
            else
            { 
                rowData.AssignKeyValue(nlcName, 0);
                rowData.AssignKeyValue(rateName, 0);
                rowData.AssignKeyValue(mrpName, 0);
                rowData.AssignKeyValue(discRateName, 0);   
            }
        }

        /// <summary>
        /// Fills the three tax-rate columns for the row's product from _fth.GetProductTaxRates,
        /// keyed by the header's tax class and its date as a yyyyMMdd string. As with product
        /// rates, found rates are stored as text, missing keys become empty strings, and an empty
        /// result zeroes all three.
        /// </summary>
        private void AssignTaxes(FTransDynamicData rowData, FTransDynamicData headerData, string productName, string sgstRateName, string cgstRateName, string igstRateName)
        {
            long productId = rowData.GetCMDTValue(productName).Id;
            long taxClassId = headerData.GetCMDTValue(QuaveNiaColNames.TaxClass.ToString()).Id;


            string cDate = headerData.GetDateyyyyMMddTValue(QuaveNiaColNames.Date.ToString());


            Dictionary<string, object> taxResult = _fth.GetProductTaxRates(taxClassId, cDate, productId,rowData);
            if (taxResult.Count > 0)
            {


                string sgstRate = string.Empty;
                if (taxResult.ContainsKey(QuaveNiaColNames.SGSTRate.ToString()))
                    sgstRate = taxResult[QuaveNiaColNames.SGSTRate.ToString()].ToString();

                string cgstRate = string.Empty;
                if (taxResult.ContainsKey(QuaveNiaColNames.CGSTRate.ToString()))
                    cgstRate = taxResult[QuaveNiaColNames.CGSTRate.ToString()].ToString();

                string igstRate = string.Empty;
                if (taxResult.ContainsKey(QuaveNiaColNames.IGSTRate.ToString()))
                    igstRate = taxResult[QuaveNiaColNames.IGSTRate.ToString()].ToString();


                rowData.AssignKeyValue(sgstRateName, sgstRate);
                rowData.AssignKeyValue(cgstRateName, cgstRate);
                rowData.AssignKeyValue(igstRateName, igstRate);

            }
            else
            {
                
                rowData.AssignKeyValue(sgstRateName, 0);
                rowData.AssignKeyValue(cgstRateName, 0);
                rowData.AssignKeyValue(igstRateName, 0);

            }
        }

        /// <summary>
        /// Public entry that runs the H-prefixed calculation chain for one row. The three flags
        /// choose whether properties, rates and tax rates are looked up again or the values already
        /// on the row are kept.
        /// </summary>
        public void QuaveNiaHeaderCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties)
        {
            QuaveNiaHearValuesCalculations(rowData, headerData, productRates, taxRates, productProperties);
            
          
            
        }

        /// <summary>
        /// Order matters: gross needs the rate, the discount needs the gross and GMD needs the
        /// discount. LocalAV, the taxes and HAV/HNet each need the step before them. No
        /// discount-structure step runs in this chain.
        /// </summary>
        private void QuaveNiaHearValuesCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties)
        {
            bool inclusive = headerData.GetBooleanTValue(QuaveNiaColNames.Inclusive.ToString());

            if (productProperties)
                _fth.SetProductProperties(rowData, QuaveNiaColNames.HProduct.ToString());


            if (productRates)
                AssignProductRates(rowData, headerData, QuaveNiaColNames.HProduct.ToString(), QuaveNiaColNames.HNLC.ToString(), QuaveNiaColNames.HRate.ToString(), QuaveNiaColNames.HMRP.ToString(), QuaveNiaColNames.HDiscRate.ToString());

            GetGrossValue(rowData, QuaveNiaColNames.HQty.ToString(), QuaveNiaColNames.HRate.ToString(), QuaveNiaColNames.HGross.ToString());

            GetDiscValue(rowData,headerData, QuaveNiaColNames.HDiscRate.ToString(), QuaveNiaColNames.HDisc.ToString(), QuaveNiaColNames.HGross.ToString());

            GetGMDValue(rowData, QuaveNiaColNames.HGross.ToString(), QuaveNiaColNames.HDisc.ToString(), QuaveNiaColNames.HGMD.ToString());

            if (taxRates)
                AssignTaxes(rowData, headerData, QuaveNiaColNames.HProduct.ToString(), QuaveNiaColNames.HSGSTRate.ToString(), QuaveNiaColNames.HCGSTRate.ToString(), QuaveNiaColNames.HIGSTRate.ToString());

            // The literal "HLocalAV" must match QuaveNiaColNames.HLocalAV.ToString(), which
            // CalculateHTaxes and GetHAssasbleValue read.
            CalculateLocalAV(rowData, inclusive, QuaveNiaColNames.HGMD.ToString(), QuaveNiaColNames.HSGSTRate.ToString(), QuaveNiaColNames.HCGSTRate.ToString(), QuaveNiaColNames.HIGSTRate.ToString(), "HLocalAV");

            CalculateHTaxes(rowData);

            GetHAssasbleValue(rowData, inclusive);
        }



        /// <summary>
        /// Recalculates every body row with the same flags, then refreshes the grid's summary data.
        /// It must run before CalculateBVBfrRoundoff, which sums the row Nets.
        /// </summary>
        public void QuaveNiaCalculationsForAllRows(GarlaRex.Rules.BFD bfd, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties,bool discStructure)
        {
            bool inlus = headerData.GetBooleanTValue(QuaveNiaColNames.Inclusive.ToString());

            
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                QuaveNiaCalculations(bfd.dgBody._bodyDataSource[i], headerData, productRates, taxRates, productProperties,discStructure);

                
           }

            bfd.dgBody.UpdateSummaryData(bfd);
        }


        // Without flags the row is recalculated in full (product rates, taxes and properties), as
        // the add processes pair that call with the one that also applies the discount structure.
        public void QuaveNiaCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates = true, bool taxRates = true, bool productProperties = true, bool discStructure = false)
        {
            CalculateBodyValues(rowData, headerData, productRates, taxRates, productProperties,discStructure);
        }


        /// <summary>
        /// Row chain for the main columns. It follows the same order as the H chain, plus an
        /// optional discount-structure step between gross and discount.
        /// </summary>
        private void CalculateBodyValues(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties, bool discStructure)
        {
            bool inclusive = headerData.GetBooleanTValue(QuaveNiaColNames.Inclusive.ToString());

            if (productProperties)
                _fth.SetProductProperties(rowData, QuaveNiaColNames.Product.ToString());


            if (productRates)
                AssignProductRates(rowData, headerData, QuaveNiaColNames.Product.ToString(), QuaveNiaColNames.NLC.ToString(), QuaveNiaColNames.Rate.ToString(), QuaveNiaColNames.MRP.ToString(), QuaveNiaColNames.DiscRate.ToString());

            GetGrossValue(rowData, QuaveNiaColNames.Qty.ToString(), QuaveNiaColNames.Rate.ToString(), QuaveNiaColNames.Gross.ToString());

            // The discount structure runs after gross is set and before GetDiscValue, so its
            // writes are already on the row when the discount amount is worked out.
            if(discStructure)
                CalucateDiscStrutrureByRowData(rowData,headerData);

            GetDiscValue(rowData, headerData,QuaveNiaColNames.DiscRate.ToString(), QuaveNiaColNames.Disc.ToString(), QuaveNiaColNames.Gross.ToString());

            GetGMDValue(rowData, QuaveNiaColNames.Gross.ToString(), QuaveNiaColNames.Disc.ToString(), QuaveNiaColNames.GMD.ToString());

            if (taxRates)
                AssignTaxes(rowData, headerData, QuaveNiaColNames.Product.ToString(), QuaveNiaColNames.SGSTRate.ToString(), QuaveNiaColNames.CGSTRate.ToString(), QuaveNiaColNames.IGSTRate.ToString());

            CalculateAfterGMDValues(rowData, headerData);
        }

        /// <summary>
        /// Recomputes LocalAV, the three taxes, AV and Net from the GMD and rate columns already on
        /// the row, without any lookups. The inclusive flag comes from the header.
        /// </summary>
        public void CalculateAfterGMDValues(FTransDynamicData rowData, FTransDynamicData headerData)
        {
            bool inclusive = headerData.GetBooleanTValue(QuaveNiaColNames.Inclusive.ToString());

            CalculateLocalAV(rowData, inclusive, QuaveNiaColNames.GMD.ToString(), QuaveNiaColNames.SGSTRate.ToString(), QuaveNiaColNames.CGSTRate.ToString(), QuaveNiaColNames.IGSTRate.ToString(), QuaveNiaColNames.LocalAV.ToString());

            CalculateTaxes(rowData);

            GetAssasbleValue(rowData, inclusive);
        }



        #endregion

        #region Cash Card Methods
        /// <summary>
        /// Splits the amount still due across the tender columns, but only when the CashCard tab's
        /// grid has rows. The amount due is BillValue minus Payments and BAAdjustments; for
        /// example, BillValue 1000 with Payments 300 leaves 700 to place.
        /// </summary>
        public void AssignCashCardValues(GarlaRex.Rules.FTransFeaturesData configData)
        {
            GarlaRex.Rules.BFD bfdCashCard = new LandevelDesignerHelper().GetBFD(FTabs.CashCard.ToString(), configData);
            if (bfdCashCard.dgBody._bodyDataSource.Count > 0)
            {
                decimal billValue = configData._headerData.GetDecimalTValue(QuaveNiaColNames.BillValue.ToString());
                decimal payments = configData._headerData.GetDecimalTValue(QuaveNiaColNames.Payments.ToString());
                decimal bAAdjustments = configData._headerData.GetDecimalTValue(QuaveNiaColNames.BAAdjustments.ToString());

                decimal tP = payments + bAAdjustments;


                // With the CB flag set, Cash, Card, UPI and Refund are cleared and the whole
                // amount due stays as Balance.
                if (configData._headerData.GetBooleanTValue(QuaveNiaColNames.CB.ToString()))
                {
                    configData._headerData.AssignKeyValue(QuaveNiaColNames.Cash.ToString(), 0);
                    configData._headerData.AssignKeyValue(QuaveNiaColNames.Card.ToString(), 0);
                    configData._headerData.AssignKeyValue(QuaveNiaColNames.UPI.ToString(), 0);
                    configData._headerData.AssignKeyValue(QuaveNiaColNames.Refund.ToString(), 0);
                    configData._headerData.AssignKeyValue(QuaveNiaColNames.Balance.ToString(), billValue - tP);
                }
                else
                {
                    // A positive amount due goes entirely to one tender: Card when ByCard is set,
                    // otherwise UPI when RetailTextColumn2__c is set, otherwise Cash. Card wins if
                    // both flags are set, and Balance becomes 0.
                    if ((billValue - tP) > 0)
                    {
                        if (configData._headerData.GetBooleanTValue(QuaveNiaColNames.ByCard.ToString()))
                        {
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.Cash.ToString(), 0);
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.Card.ToString(), (billValue - tP));
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.UPI.ToString(), 0);
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.Refund.ToString(), 0);
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.Balance.ToString(), 0);
                        }
                        else if(configData._headerData.GetBooleanTValue(FCols.RetailTextColumn2__c.ToString()))
                        {
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.Cash.ToString(), 0);
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.Card.ToString(), 0);
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.UPI.ToString(), (billValue - tP));
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.Refund.ToString(), 0);
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.Balance.ToString(), 0);
                        }
                        else
                        {
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.Cash.ToString(), (billValue - tP));
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.Card.ToString(), 0);
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.UPI.ToString(), 0);
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.Refund.ToString(), 0);
                            configData._headerData.AssignKeyValue(QuaveNiaColNames.Balance.ToString(), 0);
                        }
                       
                    }

                    else
                    {
                        // When nothing is due, or Payments and BAAdjustments exceed BillValue,
                        // Cash, Card, UPI, Refund and Balance are all zeroed.
                        configData._headerData.AssignKeyValue(QuaveNiaColNames.Cash.ToString(), 0);
                        configData._headerData.AssignKeyValue(QuaveNiaColNames.Card.ToString(), 0);
                        configData._headerData.AssignKeyValue(QuaveNiaColNames.UPI.ToString(), 0);
                        configData._headerData.AssignKeyValue(QuaveNiaColNames.Refund.ToString(), 0);
                        configData._headerData.AssignKeyValue(QuaveNiaColNames.Balance.ToString(), 0);
                    }
                }

            }
            

        }


       /// <summary>
       /// Adds RevPlanValue to the summed row Nets and subtracts OtherCharge; for example, 1000 +
       /// 50 − 20 = 1030. Only reads the header and writes nothing.
       /// </summary>
       public decimal CalculateNetWithCD(decimal net, GarlaRex.Rules.FTransFeaturesData configData)
        {
            decimal otherCharge = configData._headerData.GetDecimalTValue(FColumnNames.OtherCharge.ToString());
            decimal rplanvalue = configData._headerData.GetDecimalTValue(FColumnNames.RevPlanValue.ToString());
            return net + rplanvalue - otherCharge;
        }

        /// <summary>
        /// Derives Refund and Balance by comparing what was tendered in cash, card and UPI with the
        /// amount due (BillValue minus Payments and BAAdjustments). Nothing changes while CTotal is
        /// set.
        /// </summary>
        public void CalculateRefund(FTransDynamicData headerData)
        {
            if (!headerData.GetBooleanTValue(FCols.CTotal.ToString()))
            {
                decimal billValue = headerData.GetDecimalTValue(QuaveNiaColNames.BillValue.ToString());
                decimal payments = headerData.GetDecimalTValue(QuaveNiaColNames.Payments.ToString());
                decimal bAAdjustments = headerData.GetDecimalTValue(QuaveNiaColNames.BAAdjustments.ToString());

                decimal tP = payments + bAAdjustments;

                decimal cash = headerData.GetDecimalTValue(QuaveNiaColNames.Cash.ToString());
                decimal card = headerData.GetDecimalTValue(QuaveNiaColNames.Card.ToString());
                decimal upi = headerData.GetDecimalTValue(QuaveNiaColNames.UPI.ToString());


                if (billValue >= 0)
                {
                    // Tendered covers the amount due, so the excess is refunded. Example:
                    // BillValue 500, Payments 100 and 450 tendered give Refund 50 and Balance 0.
                    if (cash + card + upi >= billValue - tP)
                    {
                        headerData.AssignKeyValue(QuaveNiaColNames.Refund.ToString(), (cash + card + upi) - (billValue - tP));

                        headerData.AssignKeyValue(QuaveNiaColNames.Balance.ToString(), 0);
                    }
                    else if ((cash + card + upi) < billValue)
                    {
                        // Short of the amount due: the same bill with 300 tendered gives Balance
                        // 100. This test compares against BillValue rather than the amount due. So
                        // when Payments plus BAAdjustments is negative and the tendered total
                        // falls between the two, neither branch runs, and Refund and Balance keep
                        // their values.
                        headerData.AssignKeyValue(QuaveNiaColNames.Refund.ToString(), 0);

                        headerData.AssignKeyValue(QuaveNiaColNames.Balance.ToString(), billValue - tP - (cash + card + upi));
                    }
                }
                else
                {
                    // A negative bill refunds everything tendered and leaves no balance; for
                    // example, BillValue −200 with 50 in cash gives Refund 50.
                    headerData.AssignKeyValue(QuaveNiaColNames.Refund.ToString(), cash + card + upi);

                    headerData.AssignKeyValue(QuaveNiaColNames.Balance.ToString(), 0);
                }
            }
                
        }
        #endregion

        #region Stock Check
        /// <summary>
        /// Compares counted Qty with SystemQty and splits the difference into add and less columns
        /// plus the in and out stock-posting quantities. Example: Qty 8 against SystemQty 10 gives
        /// DiffQty −2, DiffLess 2 and out-posting 2, with zero DiffAdd and in-posting.
        /// </summary>
        public void CalculateDiffQty(FTransDynamicData rowdata)
        {
            decimal qty =  rowdata.GetDecimalTValue(FColumnNames.Qty.ToString());
            decimal systemQty = rowdata.GetDecimalTValue(QuaveNiaColNames.SystemQty.ToString());

            decimal diffQty = qty - systemQty;
            rowdata.AssignKeyValue(QuaveNiaColNames.DiffQty.ToString(), qty - systemQty);
            // A zero difference takes this branch and writes zeros to all four split columns.
            if (diffQty >= 0)
            {
                rowdata.AssignKeyValue(QuaveNiaColNames.DiffAdd.ToString(), diffQty);  
                rowdata.AddMemberToDict(QuaveNiaColNames.DiffQtyInForStockPosting.ToString(), FDataTypes.decimalType.ToString(),diffQty);
                rowdata.AssignKeyValue(QuaveNiaColNames.DiffLess.ToString(), 0);
                rowdata.AssignKeyValue(QuaveNiaColNames.DiffQtyOutForStockPosting.ToString(), 0);
            }
            else
            {
                rowdata.AssignKeyValue(QuaveNiaColNames.DiffLess.ToString(), Math.Abs(diffQty));
                rowdata.AddMemberToDict(QuaveNiaColNames.DiffQtyOutForStockPosting.ToString(), FDataTypes.decimalType.ToString(), Math.Abs(diffQty));
                rowdata.AssignKeyValue(QuaveNiaColNames.DiffAdd.ToString(), 0);
                rowdata.AssignKeyValue(QuaveNiaColNames.DiffQtyInForStockPosting.ToString(), 0);
            }

        }
        #endregion

        #region Discount Structure
        /// <summary>
        /// Picks the entries for the header's selected discount structure from the session list by
        /// MstId. The QtyBase of the first entry decides whether slabs are matched by quantity or
        /// by date alone. With no entries, DiscPrcnt, DiscAmt and AddlDis are cleared.
        /// </summary>
        public void CalucateDiscStrutrureByRowData(FTransDynamicData rowdata, FTransDynamicData headerData)
        {
            long discStrucId = headerData.GetCMDTValue(FColumnNames.DiscStructure.ToString()).Id;
            List<DiscStructureMstData> filterList = LoginUserSession._discStructureMstDataList.Where(x => (x.MstId.Equals(discStrucId))).ToList();
            if (filterList != null && filterList.Count > 0)
            {

                if (filterList[0].QtyBase == 0)
                {
                    CalucateDiscStructure(rowdata, filterList, headerData);  
                }
                else
                {
                    CalucateDiscStructurebyQtyBase(rowdata,filterList,headerData);
                }


                
               
            }
            else
            {
                rowdata.AssignKeyValue(FColumnNames.DiscPrcnt.ToString(), 0);
                rowdata.AssignKeyValue(FColumnNames.DiscAmt.ToString(), 0);
                rowdata.AssignKeyValue(FColumnNames.AddlDis.ToString(), 0);

            }


        }

        /// <summary>
        /// Applies the quantity slab the row has reached. Nothing is written when the product Id is
        /// not above 0 or the quantity is 0 or less.
        /// </summary>
        private void CalucateDiscStructurebyQtyBase(FTransDynamicData rowdata, List<DiscStructureMstData> filterList,FTransDynamicData headerData)
        {
            CommonMstData productId =  rowdata.GetCMDTValue(FColumnNames.Product.ToString());
            decimal qty = rowdata.GetDecimalTValue(FColumnNames.Qty.ToString());
            if (productId.Id > 0 && qty > 0)
            {
                // Keeps entries effective on or before the header date whose slab Qty is not above
                // the row's qty, for the product or its parent. OrderBy is stable, so the second
                // sort makes Qty descending the main order, with newer EffectiveFrom first among
                // equal Qty. Example: slabs at 10 and 20 with row qty 15 pick the 10 slab.
                var filterListItemBased = filterList.OrderByDescending(rd => rd.EffectiveFrom).OrderByDescending(rd => rd.Qty).Where(rd => rd.EffectiveFrom.Date <= headerData.GetDateTimeTValue(FColumnNames.Date.ToString())).Where(rd => (decimal)rd.Qty <= qty).Where(rd => rd.ItemId.Equals(productId.Id) || rd.ItemId.Equals(productId.ParentId));
                if (filterListItemBased != null)
                {
                    List<DiscStructureMstData> _list = (filterListItemBased).ToList();
                    if (_list != null && _list.Count > 0)
                    {
                        // DiscRate fills DiscPrcnt, but a per-quantity amount takes over:
                        // DiscPrcnt goes back to 0 and DiscAmt becomes DiscPerQty × Qty, for
                        // example 2.5 × 12 = 30. When both are 0, the earlier discount values
                        // stay.
                        if (_list[0].DiscPerQty > 0 || _list[0].DiscRate > 0)
                        {
                            if(_list[0].DiscRate>0)
                                rowdata.AssignKeyValue(FColumnNames.DiscPrcnt.ToString(), _list[0].DiscRate);

                            if(_list[0].DiscPerQty>0)
                            {
                                rowdata.AssignKeyValue(FColumnNames.DiscPrcnt.ToString(), 0);
                                rowdata.AssignKeyValue(FColumnNames.DiscAmt.ToString(),_list[0].DiscPerQty * rowdata.GetDecimalTValue(FColumnNames.Qty.ToString()));  
                            }
                        }
                        // AddlDis is written only for a positive rate; otherwise its earlier value
                        // stays.
                        if(_list[0].AddlDiscRate>0)
                            rowdata.AssignKeyValue(FColumnNames.AddlDis.ToString(), _list[0].AddlDiscRate);
                    }
                    else
                    {
                        // No slab applies, so all three discount columns are cleared.
                        rowdata.AssignKeyValue(FColumnNames.DiscPrcnt.ToString(), 0);
                        rowdata.AssignKeyValue(FColumnNames.DiscAmt.ToString(), 0);
                        rowdata.AssignKeyValue(FColumnNames.AddlDis.ToString(), 0);
                    }
                }
            }
        }

        /// <summary>
        /// Date-based variant: the newest entry effective on or before the header date, for the
        /// product or its parent, sets DiscPrcnt and AddlDis when they are positive. DiscAmt is
        /// cleared only when no entry matches; a match leaves it as it was. Rows with no product or
        /// no positive qty are left untouched.
        /// </summary>
        private void CalucateDiscStructure(FTransDynamicData rowdata, List<DiscStructureMstData> filterList, FTransDynamicData headerData)
        {
            CommonMstData productId = rowdata.GetCMDTValue(FColumnNames.Product.ToString());
            decimal qty = rowdata.GetDecimalTValue(FColumnNames.Qty.ToString());
            if (productId.Id > 0 && qty > 0)
            {
                var filterListItemBased = filterList.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom.Date <= headerData.GetDateTimeTValue(FColumnNames.Date.ToString())).Where(rd => rd.ItemId.Equals(productId.Id) || rd.ItemId.Equals(productId.ParentId));
                if (filterListItemBased != null)
                {
                    List<DiscStructureMstData> _list = (filterListItemBased).ToList();
                    if (_list != null && _list.Count > 0)
                    {
                        if (_list[0].DiscRate > 0)
                            rowdata.AssignKeyValue(FColumnNames.DiscPrcnt.ToString(), _list[0].DiscRate);

                        if (_list[0].AddlDiscRate > 0)
                            rowdata.AssignKeyValue(FColumnNames.AddlDis.ToString(), _list[0].AddlDiscRate);
                    }
                    else
                    {
                        rowdata.AssignKeyValue(FColumnNames.DiscPrcnt.ToString(), 0);
                        rowdata.AssignKeyValue(FColumnNames.DiscAmt.ToString(), 0);
                        rowdata.AssignKeyValue(FColumnNames.AddlDis.ToString(), 0);
                    }
                }
            }
        }
        #endregion

        #region BillDetails Edit

        /// <summary>
        /// Rebuilds BillValue from the stored BVBfrRoundoff and Round without the SetRounoff call,
        /// then sets Balance to BillValue minus Cash and otherCards. For example, 978.5 with Round
        /// −0.5, Cash 900 and otherCards 0 gives BillValue 978 and Balance 78.
        /// </summary>
        public void BillValueAndBalanceCalculationInEditMode(GarlaRex.Rules.FTransFeaturesData configData)
        {
            if (configData._headerData.GetDecimalTValue(FCols.Round.ToString()) < 0)
                configData._headerData.AssignKeyValue(FCols.BillValue.ToString(), configData._headerData.GetDecimalTValue(FCols.BVBfrRoundoff.ToString()) - Math.Abs(configData._headerData.GetDecimalTValue(FCols.Round.ToString())));
            else
                configData._headerData.AssignKeyValue(FCols.BillValue.ToString(), configData._headerData.GetDecimalTValue(FCols.BVBfrRoundoff.ToString()) + configData._headerData.GetDecimalTValue(FCols.Round.ToString()));
            decimal cash = configData._headerData.GetDecimalTValue(FCols.Cash.ToString());
            decimal tP = configData._headerData.GetDecimalTValue(FCols.otherCards.ToString());
            configData._headerData.AssignKeyValue(FCols.Balance.ToString(), configData._headerData.GetDecimalTValue(FCols.BillValue.ToString()) - (cash + tP));
        }

        /// <summary>
        /// Rebuilds BillValue the same way as the edit-mode method above, but sets Balance only
        /// while CTotal is on; otherwise Balance is forced to zero. Example: BillValue 978 with
        /// Cash 500 and otherCards 400 gives Balance 78 when CTotal is set and 0 when it is not.
        /// </summary>
        public void CalculateBalanceForSIInEditMode(GarlaRex.Rules.FTransFeaturesData configData)
        {
            if (configData._headerData.GetDecimalTValue(FCols.Round.ToString()) < 0)
                configData._headerData.AssignKeyValue(FCols.BillValue.ToString(), configData._headerData.GetDecimalTValue(FCols.BVBfrRoundoff.ToString()) - Math.Abs(configData._headerData.GetDecimalTValue(FCols.Round.ToString())));
            else
                configData._headerData.AssignKeyValue(FCols.BillValue.ToString(), configData._headerData.GetDecimalTValue(FCols.BVBfrRoundoff.ToString()) + configData._headerData.GetDecimalTValue(FCols.Round.ToString()));
            decimal billValue = configData._headerData.GetDecimalTValue(FCols.BillValue.ToString());
            decimal cash = configData._headerData.GetDecimalTValue(FCols.Cash.ToString());
            decimal otherCards = configData._headerData.GetDecimalTValue(FCols.otherCards.ToString());
            decimal cashPlusOtherCards = cash + otherCards;
            if(configData._headerData.GetBooleanTValue(FCols.CTotal.ToString()))
            {
                configData._headerData.AssignKeyValue(FCols.Balance.ToString(), billValue - cashPlusOtherCards);
            }
            else
            {
                configData._headerData.AssignKeyValue(FCols.Balance.ToString(), decimal.Zero);
            }
        }

        #endregion
    }
}
