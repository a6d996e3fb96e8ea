/*
 * Computes line-level prices, discounts, taxes and round-off for transaction screens by reading
 * and writing named values on dynamic row and header dictionaries in place. A typical row pass
 * loads the dated price from dbo.MstRates, sets Gross from Qty and Rate, applies the discount rate
 * within the session user's limit, and looks up tax rates through dbo.MstTaxes and the session's
 * cached tax-rate list. It then derives GMD, LocalAV, the three taxes, AV and Net in turn. The
 * batch methods repeat that pass for every body row and then total the numeric footer columns,
 * while the ForHeader variants run it on the header acting as its own row. Charge and deduction
 * lines (CD columns) and exchange lines (Ex columns) follow the same pattern, and the round-off
 * methods turn a total into a rounded amount plus a debit or credit difference. Session values in
 * LoginUserSession, namely user id, maximum discount rate, tax-rate cache and round-off settings,
 * are read here but never assigned.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Views;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace ZendaVan.BriroRen.TransHelper
{
    /// <summary>
    /// The struct holds no fields, so new LandevelTransHelper() and the default value behave the
    /// same.
    /// </summary>
    public struct LandevelTransHelper
    {
        #region Transaction Common Functions

        /// <summary>
        /// Get Roundoff Type List
        /// </summary>
        /// <returns>Roundoff Type List</returns>
        public List<CommonMstData> GetRoundoffTypeList()
        {
            // Builds one entry per FRoundoffType member, in the order Enum.GetValues returns them,
            // pairing the member's number with its enum description. Those description strings are
            // what SetRounoff and CalculateRoundoff later match on, so changing an enum
            // description changes which rounding a header gets.
            List<CommonMstData> roundoffList = new List<CommonMstData>();
            foreach (FRoundoffType type in Enum.GetValues(typeof(FRoundoffType)))
            {
                // The member's underlying number becomes the Id, which is the same value
                // GetRoundoffTypeNameById compares against when turning a stored id back into a
                // name.
                int typeId = Convert.ToInt32(type);
                CommonMstData roundoffData = new CommonMstData(typeId, LoginUserSession.GetEnumDescription(type));
                roundoffList.Add(roundoffData);
            }

            return roundoffList;
        }

        /// <summary>
        /// Change Roundoff Name By Id
        /// </summary>
        /// <param name="id">Current Roundoff Id</param>
        /// <returns>Roundoff Name</returns>
        public string GetRoundoffTypeNameById(long id)
        {
            // Scans the enum members in turn and returns the description of the first one whose
            // number equals id. An id that matches no member yields String.Empty rather than
            // throwing.
            foreach (FRoundoffType type in Enum.GetValues(typeof(FRoundoffType)))
            {
                long typeId = Convert.ToInt64(type);
                if (typeId == id)
                {
                    return LoginUserSession.GetEnumDescription(type);
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Get Instrument Type List
        /// </summary>
        /// <returns>Instrument Type List</returns>
        public List<CommonMstData> GetInstrumentTypeList()
        {
            // Same construction as GetRoundoffTypeList, over InstrumentType: each member's number
            // becomes the Id and its enum description the Name.
            List<CommonMstData> instrumentList = new List<CommonMstData>();
            foreach (InstrumentType type in Enum.GetValues(typeof(InstrumentType)))
            {
                int typeId = Convert.ToInt32(type);
                CommonMstData instrumentData = new CommonMstData(typeId, LoginUserSession.GetEnumDescription(type));
                instrumentList.Add(instrumentData);
            }

            return instrumentList;
        }

        public string GetMstTypeIds(int typeId)
        {
            string masterTypeIds = string.Empty;
            // The ids come from GetMstListHelper.GetMstTypeIdsList for the given type id. A null
            // result is handled like an empty one, and the ids are joined in the order the helper
            // returns them.
            List<MstType> jobCardTypeIds = new GetMstListHelper().GetMstTypeIdsList(typeId);
            if (jobCardTypeIds != null && jobCardTypeIds.Count() > 0)
            {
                foreach (MstType type in jobCardTypeIds)
                {
                    // This builds a comma-separated id list such as "3,7,12". It returns an empty
                    // string when there are no types.
                    if (string.IsNullOrEmpty(masterTypeIds)) masterTypeIds = type.Id.ToString();
                    else masterTypeIds = masterTypeIds + "," + type.Id.ToString();
                }
            }
            return masterTypeIds;
        }

        public List<CommonMstData> GetMastersByTypeIds(TransColumnPropertiesData colData)
        {
            // The type group's Id is passed as a string in both branches, so colData.MstTypeGroup
            // must be set whichever branch runs. retData is replaced by the helper's result either
            // way.
            List<CommonMstData> retData = new List<CommonMstData>();
            // With a group value, masters are filtered by that config group within the type group,
            // otherwise all masters of the type group are returned.
            if(!string.IsNullOrEmpty(colData.GroupValue))
                retData = new GetMstListHelper().GetAllCommonMstDataByConfigGroupValue(colData.GroupValue, Convert.ToString(colData.MstTypeGroup.Id));
            else
            retData = new GetMstListHelper().GetAllCommonMstDataByTypeId(Convert.ToString(colData.MstTypeGroup.Id));

            return retData;
        }

        #endregion

        #region product common functions

        public CommonMstData GetBaseUnitOfProduct(long productId, Dictionary<string, object> dict)
        {
            // The fresh CommonMstData is returned untouched when productId is not positive or the
            // query yields nothing. Callers such as GetBaseUnitByProduct therefore only use it
            // when its Id is above zero.
            CommonMstData baseUnit = new CommonMstData();
            if (productId > 0)
            {
                // FOR XML RAW('MstData'), ROOT('Mst') makes the query return a single string
                // shaped like <Mst><MstData BaseUnitId="…" …/></Mst>, with one MstData element per
                // matching dbo.MstBaseUnit row and each selected column as an attribute. RAW mode
                // leaves out the attribute for a NULL column, which is why the flag attributes
                // below are null-checked before use.
                string baseUnitQuery = @" Select BaseUnitId as BaseUnitId, dbo.MstName(BaseUnitId) as BaseUnitName,  IsNonInventory as IsNonInventory, Weight as Weight, IsSerialNoProduct as IsSerialNoProduct,EDMRate as EDMRate,HSN as HSN  from dbo.MstBaseUnit a "
                                         + " Where a.MstId IN( " + productId.ToString() + ") For XML RAW('MstData'), ROOT('Mst')";
                // GetResultFromDB returns the XML as text. A null or empty result skips parsing
                // and leaves both baseUnit and the caller's dictionary unchanged.
                string baseUnitXML = new GetDataBaseResultHelper().GetResultFromDB(baseUnitQuery);
                if (!string.IsNullOrEmpty(baseUnitXML))
                {
                    XElement baseUnitXMLElement = XElement.Parse(baseUnitXML);
                    // Each child of the Mst root is one row from dbo.MstBaseUnit, visited in
                    // document order.
                    foreach (XElement productBaseUnitElement in baseUnitXMLElement.Elements())
                    {
                        // With several rows, each one overwrites the earlier, so the last row's
                        // unit and flags win.
                        baseUnit.Id = Convert.ToInt64(productBaseUnitElement.Attribute("BaseUnitId").Value);
                        // The name is produced in the query by dbo.MstName applied to the base
                        // unit id, so no separate master lookup is needed here.
                        baseUnit.Name = productBaseUnitElement.Attribute("BaseUnitName").Value;
                        if (productBaseUnitElement.Attribute("IsNonInventory") != null)
                        {
                            // The non-inventory and serial-number flags are copied into the
                            // caller's row dictionary, adding the key or replacing it.
                            if (!dict.ContainsKey("IsNonInventory")) dict.Add("IsNonInventory", productBaseUnitElement.Attribute("IsNonInventory").Value);
                            else dict["IsNonInventory"] = productBaseUnitElement.Attribute("IsNonInventory").Value;
                        }
                        // The FColumnNames.IsSerialNoProduct text serves both as the XML attribute
                        // name and as the dictionary key. The query alias must therefore keep that
                        // exact spelling for the flag to be found.
                        if (productBaseUnitElement.Attribute(FColumnNames.IsSerialNoProduct.ToString()) != null)
                        {
                            if (!dict.ContainsKey(FColumnNames.IsSerialNoProduct.ToString())) dict.Add(FColumnNames.IsSerialNoProduct.ToString(), productBaseUnitElement.Attribute(FColumnNames.IsSerialNoProduct.ToString()).Value);
                            else dict[FColumnNames.IsSerialNoProduct.ToString()] = productBaseUnitElement.Attribute(FColumnNames.IsSerialNoProduct.ToString()).Value;
                        }
                    }
                }
            }
            return baseUnit;
        }
        #endregion

        #region Common Functions

        public void GetGrossValue(TransDynamicData rowData)
        {
            // Gross is Qty times Rate with no rounding: Qty 3 and Rate 12.50 give 37.50. It is
            // stored on the row before GetDiscValue runs, because that method reads Gross back
            // from the row rather than taking it as an argument.
            decimal Gross = rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) * rowData.GetDecimalResultOfMember(FColumnNames.Rate.ToString());
            rowData.AssignKeyValue(FColumnNames.Gross.ToString(), Gross);

        }

        public void GetDiscValue(TransDynamicData rowData)
        {
            // The amount is always derived from the rate, never the rate from the amount. Example:
            // Gross 2000 and DiscRate 10 for a user whose maximum is 15 give Disc 200. DiscRate 20
            // instead resets DiscRate to 0, and the next call then takes the zero-rate branch and
            // clears Disc.
            decimal discRate = rowData.GetDecimalResultOfMember(FColumnNames.DiscRate.ToString());
            if (discRate != 0)
            {
                // User id 1 may give up to 99%, and other users up to the session's maximum
                // discount rate. A rate above the limit is reset to zero and Disc is not
                // recalculated in that call.
                if (LoginUserSession._userId == 1)
                {
                    if (discRate <= 99)
                    {
                        // Disc is Gross times rate over 100, left unrounded. For user id 1 the cap
                        // is a fixed 99 whatever _userMaxDiscRate holds.
                        rowData.AssignKeyValue(FColumnNames.Disc.ToString(), (rowData.GetDecimalResultOfMember(FColumnNames.Gross.ToString()) * discRate / 100));
                    }
                    else
                    {
                        rowData.AssignKeyValue(FColumnNames.DiscRate.ToString(), decimal.Zero);
                    }
                }
                else
                {
                    // A negative rate also passes this test and gives a negative Disc, which
                    // GetGMDValue then adds back onto Gross.
                    if (discRate <= LoginUserSession._userMaxDiscRate)
                    {
                        rowData.AssignKeyValue(FColumnNames.Disc.ToString(), (rowData.GetDecimalResultOfMember(FColumnNames.Gross.ToString()) * discRate / 100));
                    }
                    else
                    {
                        rowData.AssignKeyValue(FColumnNames.DiscRate.ToString(), decimal.Zero);
                    }
                }
            }
            else
            {
                // A zero rate clears any leftover discount amount so GMD is not reduced by it.
                if (rowData.GetDecimalResultOfMember(FColumnNames.Disc.ToString()) != 0)
                    rowData.AssignKeyValue(FColumnNames.Disc.ToString(), decimal.Zero);

            }

        }

        private TransColumnPropertiesData GetColDataByName(TransColumnPropertiesData[] colsList, string colName)
        {
            // Matching is by exact, case-sensitive string equality on ColumnName, and the first
            // match wins when several columns share a name. A null colsList, an empty array or no
            // match all give null.
            if (colsList != null && colsList.Count() > 0)
            {
                TransColumnPropertiesData[] columnProperties = colsList.Where(x => x.ColumnName.Equals(colName)).ToArray();
                if (columnProperties != null && columnProperties.Count() > 0)
                {
                    return columnProperties[0];
                }
            }
            return null;
        }

        public void GetGMDValue(TransDynamicData rowData, TransColumnPropertiesData[] colsList)
        {
            // All three inputs are read from the row as already stored. GetGrossValue,
            // GetDiscValue and, where used, GetAddlDiscValue must therefore have run first on the
            // same row.
            decimal Gross = rowData.GetDecimalResultOfMember(FColumnNames.Gross.ToString());
            decimal Disc = rowData.GetDecimalResultOfMember(FColumnNames.Disc.ToString());
            decimal AddlDisc = rowData.GetDecimalResultOfMember(FDMSColumnNames.AddlDisc.ToString());
            // GMD subtracts both discounts, so AddlDisc must be worked out before this runs.
            decimal GMD = Gross - Disc - AddlDisc;
            // colData can be null, either because the caller passed no list (the two-argument
            // GetAfterDiscCalculation passes null) or because no column is named GMD. It is handed
            // to AddMemberToDict as it is.
            TransColumnPropertiesData colData = GetColDataByName(colsList, FColumnNames.GMD.ToString());
            rowData.AddMemberToDict(FColumnNames.GMD.ToString(), GMD, colData);
        }

        public void GetAddlDiscValue(TransDynamicData rowData)
        {
            // Gross and Disc are read before the rate test. The per-user limits and the reset of
            // an over-limit rate follow GetDiscValue exactly, only on the AddlDiscRate and
            // AddlDisc columns.
            decimal Gross = rowData.GetDecimalResultOfMember(FColumnNames.Gross.ToString());
            decimal Disc = rowData.GetDecimalResultOfMember(FColumnNames.Disc.ToString());
            decimal discRate = rowData.GetDecimalResultOfMember(FDMSColumnNames.AddlDiscRate.ToString());
            if (discRate != 0)
            {
                if (LoginUserSession._userId == 1)
                {
                    if (discRate <= 99)
                    {
                        // The additional discount applies to gross after the first discount.
                        // Example: gross 1000, disc 100 and rate 5 give 900 * 5 / 100 = 45.
                        rowData.AssignKeyValue(FDMSColumnNames.AddlDisc.ToString(), ((Gross - Disc) * discRate / 100));
                    }
                    else
                    {
                        rowData.AssignKeyValue(FDMSColumnNames.AddlDiscRate.ToString(), decimal.Zero);
                    }
                }
                else
                {
                    if (discRate <= LoginUserSession._userMaxDiscRate)
                    {
                        rowData.AssignKeyValue(FDMSColumnNames.AddlDisc.ToString(), ((Gross - Disc) * discRate / 100));
                    }
                    else
                    {
                        rowData.AssignKeyValue(FDMSColumnNames.AddlDiscRate.ToString(), decimal.Zero);
                    }
                }
            }
            else
            {
                // A zero additional rate clears a leftover AddlDisc, so the next GMD is not
                // reduced by an amount whose rate has been removed.
                if (rowData.GetDecimalResultOfMember(FDMSColumnNames.AddlDisc.ToString()) != 0)
                    rowData.AssignKeyValue(FDMSColumnNames.AddlDisc.ToString(), decimal.Zero);

            }
        }

        internal void CalculateLocalAV(TransDynamicData rowData, bool inclusive)
        {
            decimal addlDiscRate = 0, dgGrossDiscAmountDiscRate = 0, disc = 0;
            decimal gmd = rowData.GetDecimalResultOfMember(FColumnNames.GMD.ToString());
            // The literal names "CGSTRate", "SGSTRate" and "IGSTRate" equal the text
            // FColumnNames.CGSTRate and the others produce. That is how rates written by the tax
            // lookups reach this calculation.
            decimal cgstRate = rowData.GetDecimalResultOfMember("CGSTRate");
            decimal sgstRate = rowData.GetDecimalResultOfMember("SGSTRate");
            decimal igstRate = rowData.GetDecimalResultOfMember("IGSTRate");
            decimal localAssasbleValue = 0;

            if (inclusive)
            {
                // The inclusive price is divided back out of the tax: LocalAV = GMD * 100 / (100 +
                // CGST% + SGST% + IGST%). addlDiscRate, dgGrossDiscAmountDiscRate and disc are
                // always zero here, so the extra terms add nothing. Example: GMD 118 with CGST 9
                // and SGST 9 gives 118 * 100 / 118 = 100.
                localAssasbleValue = gmd * (100) / ((100) + cgstRate + (cgstRate * (addlDiscRate + dgGrossDiscAmountDiscRate) / 100) + sgstRate + igstRate + disc);
            }
            else
            {
                // Exclusive prices already exclude tax, so LocalAV is GMD unchanged and unrounded.
                // Rounding happens later, in CalculateTaxes and GetAssasbleValue.
                localAssasbleValue = gmd;
            }
            // LocalAV is written back to the row because CalculateTaxes and GetAssasbleValue read
            // it from there rather than receiving it as an argument.
            rowData.AddMemberToDict("LocalAV", localAssasbleValue);
        }

        public void GetAssasbleValue(TransDynamicData rowData, bool inclusive)
        {
            // Every input is read back from the row, so this must run after CalculateTaxes.
            // Otherwise AV and Net would be built from taxes left by an earlier pass.
            decimal GMD = rowData.GetDecimalResultOfMember(FColumnNames.GMD.ToString());
            decimal cgstRate = rowData.GetDecimalResultOfMember("CGSTRate");
            decimal cgst = rowData.GetDecimalResultOfMember("CGST");
            decimal sgstRate = rowData.GetDecimalResultOfMember("SGSTRate");
            decimal sgst = rowData.GetDecimalResultOfMember("SGST");
            decimal igstRate = rowData.GetDecimalResultOfMember("IGSTRate");
            decimal igst = rowData.GetDecimalResultOfMember("IGST");
            decimal localAV = rowData.GetDecimalResultOfMember("LocalAV");
            if (inclusive)
            {
                // When inclusive, AV takes up the rounding left by the taxes, which are rounded
                // separately, so that AV + taxes equals GMD. Example: GMD 100 at 9% + 9% gives
                // LocalAV 84.7457… and CGST = SGST = 7.63. AV = 100 − 15.26 = 84.74 and Net =
                // 100.00.
                decimal AV = GMD - (localAV + cgst + sgst + igst);
                // localAV + AV simplifies to GMD minus the three rounded taxes. The stored AV
                // therefore depends on LocalAV only through the taxes computed from it.
                rowData.AssignKeyValue("AV", Math.Round(localAV + AV, 2));
                // Net is built from the AV just stored, so when GMD has at most two decimal places
                // Net comes back to GMD itself.
                rowData.AssignKeyValue("Net", Math.Round(rowData.GetDecimalResultOfMember("AV") + cgst + sgst + igst, 2));
            }
            else
            {
                // When exclusive, AV is LocalAV (that is, GMD) rounded to 2 places, and Net adds
                // the taxes on top of it.
                rowData.AssignKeyValue("AV", Math.Round(localAV, 2));
                // Net here adds the taxes to the unrounded LocalAV, not to the AV just stored.
                // Example: LocalAV 100 with CGST 9.00 and SGST 9.00 gives AV 100.00 and Net
                // 118.00.
                rowData.AssignKeyValue("Net", Math.Round(localAV + cgst + sgst + igst, 2));
            }
        }

        public void GetNetValue(TransDynamicData rowData)
        {
        }

        public void GetNetValue(TransDynamicData rowData, string av, string net)
        {
            // Copies the decimal value of column av into column net. With "AV" and "Net", Net
            // simply equals AV with no tax added.
            rowData.AssignKeyValue(net, rowData.GetDecimalResultOfMember(av));
        }

        public Dictionary<string, object> GetProductRates(FTransDynamicData rowData, FTransDynamicData headerData, long productId, long priceListId)
        {
            // This overload writes nothing to rowData and instead returns the five price fields in
            // a new dictionary. The dictionary is empty when either id is not positive or no dated
            // rate exists, so callers should test Count or ContainsKey.
            Dictionary<string, object> productRates = new Dictionary<string, object>();
            if (productId > 0 && priceListId > 0)
            {
                // This takes the latest rate whose EffectiveFrom is on or before the voucher date,
                // or nothing if none exists.
                string query = @" Select top(1) * from dbo.MstRates a "
                                             + " Where a.MstId IN(" + productId.ToString() + ") "
                                             + " And a.PriceListId IN(" + priceListId.ToString() + ") And a.EffectiveFrom <=('" + (headerData.GetDateyyyyMMddTValue(FColumnNames.Date.ToString()) ?? string.Empty).Replace("'", "''") + "') Order by a.EffectiveFrom desc ";
                // The voucher date is formatted from the header's Date column as yyyyMMdd. A
                // missing date becomes an empty string inside the quotes.
                DataTable dtProductRates = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                if (dtProductRates != null && dtProductRates.Rows.Count > 0)
                {
                    // Values are copied straight from the DataRow, so they keep their database
                    // types, and a NULL column arrives as DBNull.Value.
                    productRates.Add(FColumnNames.NLC.ToString(), dtProductRates.Rows[0][FColumnNames.NLC.ToString()]);
                    productRates.Add(FColumnNames.Rate.ToString(), dtProductRates.Rows[0][FColumnNames.Rate.ToString()]);
                    productRates.Add(FColumnNames.MRP.ToString(), dtProductRates.Rows[0][FColumnNames.MRP.ToString()]);
                    productRates.Add(FColumnNames.DiscRate.ToString(), dtProductRates.Rows[0][FColumnNames.DiscRate.ToString()]);
                    productRates.Add(FColumnNames.Disc.ToString(), dtProductRates.Rows[0][FColumnNames.Disc.ToString()]);
                }
            }
            return productRates;
        }

        public void GetProductRates(TransDynamicData rowData, TransDynamicData headerData)
        {
            // The row's Product and the header's PriceList are both required. Each Id is read
            // through GetCommonMstDataResultOfMember and compared with 0.
            long productId = rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id;
            if (productId > 0 && headerData.GetCommonMstDataResultOfMember(FColumnNames.PriceList.ToString()).Id > 0)
            {
                // Unlike the dictionary overload, this reads the date from the header's stored
                // DateyyyyMMdd string member rather than formatting Date.
                string query = @" Select top(1) * from dbo.MstRates a "
                                             + " Where a.MstId IN(" + productId.ToString() + ") "
                                             + " And a.PriceListId IN(" + headerData.GetCommonMstDataResultOfMember(FColumnNames.PriceList.ToString()).Id.ToString() + ") And a.EffectiveFrom <=('" + (headerData.GetStringResultOfMember("DateyyyyMMdd") ?? string.Empty).Replace("'", "''") + "') Order by a.EffectiveFrom desc ";
                DataTable dtProductRates = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                if (dtProductRates != null && dtProductRates.Rows.Count > 0)
                {
                    // Assigning all five columns from the matched price row replaces any Rate or
                    // DiscRate typed on the row. GetGrossValue and GetDiscValue run after this in
                    // every caller, so they work from the refreshed values.
                    rowData.AssignKeyValue(FColumnNames.NLC.ToString(), dtProductRates.Rows[0][FColumnNames.NLC.ToString()]);
                    rowData.AssignKeyValue(FColumnNames.Rate.ToString(), dtProductRates.Rows[0][FColumnNames.Rate.ToString()]);
                    rowData.AssignKeyValue(FColumnNames.MRP.ToString(), dtProductRates.Rows[0][FColumnNames.MRP.ToString()]);
                    rowData.AssignKeyValue(FColumnNames.DiscRate.ToString(), dtProductRates.Rows[0][FColumnNames.DiscRate.ToString()]);
                    rowData.AssignKeyValue(FColumnNames.Disc.ToString(), dtProductRates.Rows[0][FColumnNames.Disc.ToString()]);
                }
                else
                {
                    // With no rate on or before the date, or with no product or price list, all
                    // five price columns are cleared to zero.
                    rowData.AssignKeyValue(FColumnNames.NLC.ToString(), decimal.Zero);
                    rowData.AssignKeyValue(FColumnNames.Rate.ToString(), decimal.Zero);
                    rowData.AssignKeyValue(FColumnNames.MRP.ToString(), decimal.Zero);
                    rowData.AssignKeyValue(FColumnNames.DiscRate.ToString(), decimal.Zero);
                    rowData.AssignKeyValue(FColumnNames.Disc.ToString(), decimal.Zero);
                }
            }
            else
            {
                rowData.AssignKeyValue(FColumnNames.NLC.ToString(), decimal.Zero);
                rowData.AssignKeyValue(FColumnNames.Rate.ToString(), decimal.Zero);
                rowData.AssignKeyValue(FColumnNames.MRP.ToString(), decimal.Zero);
                rowData.AssignKeyValue(FColumnNames.DiscRate.ToString(), decimal.Zero);
                rowData.AssignKeyValue(FColumnNames.Disc.ToString(), decimal.Zero);
            }
        }

        #endregion

        #region Tax Calculations

        public DataTable GetMSTTaxesData(long taxClassId, long productId, string date)
        {
            // This returns the newest tax row for the class and product effective on or before the
            // date. The date is compared as text in yyyyMMdd form.
            string query = @"  Select top(1) * from dbo.MstTaxes a Where a.TaxClassId = " + taxClassId.ToString() + " and a.MstId = " + productId.ToString() + " and a.EffectiveFrom <='" + (date ?? string.Empty).Replace("'", "''") + "'order by a.EffectiveFrom desc";
            // The DataTable is returned as GetDataBaseResultHelper gives it. Every caller in this
            // struct checks for null and for at least one row before reading TaxRateId from
            // Rows[0].
            return new GetDataBaseResultHelper().GetDataTableByQuery(query);
        }

        public void GetPurchaseProductTaxes(TransDynamicData rowData, TransDynamicData headerData)
        {
            // The lookup is keyed by the row's Product and the header's TaxClass. The date comes
            // from the header's DateyyyyMMdd string, so the newest dbo.MstTaxes row on or before
            // that date decides the rate.
            long productId = rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id;
            long taxClassId = headerData.GetCommonMstDataResultOfMember(FColumnNames.TaxClass.ToString()).Id;
            if (productId > 0 && taxClassId > 0)
            {

                DataTable taxesList = GetMSTTaxesData(taxClassId, productId, headerData.GetStringResultOfMember("DateyyyyMMdd"));
                // All three conditions must hold: a tax table came back, it has a row, and the
                // session's cached tax-rate list has entries. Failing any of them zeroes the three
                // rate columns in the else branch below.
                if (taxesList != null && taxesList.Rows.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
                {
                    // The tax rate row is matched against the cached session list by TaxRateId.
                    // When no cached entry matches, all three rates are set to zero.
                    List<TaxRatesData> ratesDataList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxesList.Rows[0]["TaxRateId"])).ToList();
                    if (ratesDataList.Count > 0)
                    {
                        TaxRatesData ratesData = ratesDataList[0];
                        // GST is tested before IGST, and any other tax type falls through to the
                        // VAT, service tax and CST mapping.
                        if (IsGSTTaxTypeId(ratesData))
                        {
                            // The GST and IGST branches always take the first entry of GSTList
                            // with no slab test, unlike GetProductTaxRates. They need GSTList to
                            // hold at least one entry.
                            rowData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), ratesData.GSTList[0].GSTRate);
                            rowData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), ratesData.GSTList[0].CGSTRate);
                            // IGSTRate is zeroed so that a row moved from an IGST class to a GST
                            // class does not keep both kinds of rate.
                            rowData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), decimal.Zero);
                        }
                        else if (IsIGSTTaxType(ratesData))
                        {
                            // Mirrors the GST branch: SGSTRate and CGSTRate are zeroed, so only
                            // the integrated rate remains on the row.
                            rowData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), ratesData.GSTList[0].IGSTRate);
                            rowData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), decimal.Zero);
                            rowData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), decimal.Zero);
                        }
                        else
                        {

                            // For non-GST tax types, VAT goes into the SGST column, service tax
                            // into CGST and CST into IGST. Downstream calculations use the same
                            // three columns for every regime.
                            rowData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), ratesData.VATRate);
                            rowData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), ratesData.STRate);
                            rowData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), ratesData.CSTRate);
                        }
                        // If the rate is flagged not to post to the purchase account, each tax
                        // gets its own ledger from the rate setup. Otherwise a tax column with a
                        // positive rate posts to the header's purchase account.
                        if (ratesData.DoesNotPostToPurchaseAccount)
                        {
                            // These CommonMstData values carry only an account id with an empty
                            // name. The service tax account goes to CGST, the VAT account to SGST
                            // and the CST account to IGST, matching the rate mapping above. All
                            // three are written even for taxes whose rate is zero.
                            rowData.AddMemberToDict(FColumnNames.CGSTAccount.ToString(), new CommonMstData(ratesData.ServiceTaxAccountIdForPurchase, String.Empty));
                            rowData.AddMemberToDict(FColumnNames.SGSTAccount.ToString(), new CommonMstData(ratesData.VATAccountIdForPurchase, String.Empty));
                            rowData.AddMemberToDict(FColumnNames.IGSTAccount.ToString(), new CommonMstData(ratesData.CSTAccountIdForPurchase, String.Empty));
                        }
                        else
                        {
                            // Accounts are set only for columns with a positive rate, so a
                            // zero-rate column keeps whatever account it already had. The value
                            // stored is the header PurchaseAccount's Id, a plain number rather
                            // than a CommonMstData.
                            if (rowData.GetDecimalResultOfMember(FColumnNames.CGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.CGSTAccount.ToString(), headerData.GetCommonMstDataResultOfMember(FColumnNames.PurchaseAccount.ToString()).Id);
                            if (rowData.GetDecimalResultOfMember(FColumnNames.SGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.SGSTAccount.ToString(), headerData.GetCommonMstDataResultOfMember(FColumnNames.PurchaseAccount.ToString()).Id);
                            if (rowData.GetDecimalResultOfMember(FColumnNames.IGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.IGSTAccount.ToString(), headerData.GetCommonMstDataResultOfMember(FColumnNames.PurchaseAccount.ToString()).Id);
                        }
                    }
                    else
                    {

                        // The zeroing branches reset only the three rates. CGSTAccount,
                        // SGSTAccount and IGSTAccount are left as they were.
                        rowData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), decimal.Zero);
                        rowData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), decimal.Zero);
                        rowData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), decimal.Zero);
                    }
                }
                else
                {
                    rowData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), decimal.Zero);
                    rowData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), decimal.Zero);
                    rowData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), decimal.Zero);
                }
            }
            else
            {

                // This branch is reached when the row has no product or the header has no tax
                // class, and it gives the same three-rate reset.
                rowData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), decimal.Zero);
                rowData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), decimal.Zero);
                rowData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), decimal.Zero);
            }
        }

        public Dictionary<string, object> GetProductTaxRates(long taxClassId, string date, long productId, FTransDynamicData rowData)
        {

            // Unlike GetPurchaseProductTaxes and GetSalesProductTaxes, this returns the rates in a
            // new dictionary and writes nothing to rowData. rowData is read only for the quantity
            // and value that choose a slab.
            Dictionary<string, object> oDict = new Dictionary<string, object> { };
            if (productId > 0 && taxClassId > 0)
            {
                DataTable taxesList = GetMSTTaxesData(taxClassId, productId, date);
                decimal qty, grossMinusDisc;
                // Qty and GrossMinusDisc are read from CashPurchaseQty and
                // CashPaymentGrossMinusDisc when the row lacks the usual columns. Both are taken
                // as absolute values, so return lines with negative quantities pick the same slab.
                if (rowData._MyDict.ContainsKey(FCols.Qty.ToString()))
                    qty = Math.Abs(rowData.GetDecimalTValue(FCols.Qty.ToString()));
                else
                    qty = Math.Abs(rowData.GetDecimalTValue(FCols.CashPurchaseQty.ToString()));

                if (rowData._MyDict.ContainsKey(FCols.GrossMinusDisc.ToString()))
                    grossMinusDisc = Math.Abs(rowData.GetDecimalTValue(FCols.GrossMinusDisc.ToString()));
                else
                    grossMinusDisc = Math.Abs(rowData.GetDecimalTValue(FCols.CashPaymentGrossMinusDisc.ToString()));

                // The slab lookup is keyed on value per unit, not the line total. Example:
                // GrossMinusDisc 2400 over Qty 2 gives 1200. Zero qty or zero value yields 0,
                // which matches only slabs whose FromValue1 is 0 or less.
                if (grossMinusDisc > 0 && qty > 0) grossMinusDisc = grossMinusDisc / qty;
                else grossMinusDisc = 0;


                // An empty dictionary comes back when either id is not positive, no dbo.MstTaxes
                // row applies, or the session cache is empty or has no entry for the TaxRateId.
                if (taxesList != null && taxesList.Rows.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
                {
                    List<TaxRatesData> ratesDataList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxesList.Rows[0]["TaxRateId"])).ToList();
                    if (ratesDataList.Count > 0)
                    {
                        TaxRatesData ratesData = ratesDataList[0];
                        // This picks the slab with the highest FromValue1 that does not exceed the
                        // per-unit value. Example: with slabs from 0 and from 1000, a per-unit
                        // value of 1200 takes the 1000 slab. If no slab matches, the VAT, ST and
                        // CST rates are used instead.
                        List<TaxClassGstData> gstList = ratesData.GSTList.Where(x => x.FromValue1 <= grossMinusDisc).OrderByDescending(x => x.FromValue1).ToList();
                        if (gstList != null && gstList.Count > 0)
                        {
                            // If a slab matches but the tax type is neither GST nor IGST, the
                            // dictionary stays empty, because only these two branches add keys on
                            // the slab path.
                            if (IsGSTTaxTypeId(ratesData))
                            {
                                if (!oDict.ContainsKey(FColumnNames.SGSTRate.ToString()))
                                    oDict.Add(FColumnNames.SGSTRate.ToString(), gstList[0].GSTRate);
                                if (!oDict.ContainsKey(FColumnNames.CGSTRate.ToString()))
                                    oDict.Add(FColumnNames.CGSTRate.ToString(), gstList[0].CGSTRate);
                                if (!oDict.ContainsKey(FColumnNames.IGSTRate.ToString()))
                                    oDict.Add(FColumnNames.IGSTRate.ToString(), decimal.Zero);
                            }
                            else if (IsIGSTTaxType(ratesData))
                            {
                                if (!oDict.ContainsKey(FColumnNames.IGSTRate.ToString()))
                                    oDict.Add(FColumnNames.IGSTRate.ToString(), gstList[0].IGSTRate);
                                if (!oDict.ContainsKey(FColumnNames.SGSTRate.ToString()))
                                    oDict.Add(FColumnNames.SGSTRate.ToString(), decimal.Zero);
                                if (!oDict.ContainsKey(FColumnNames.CGSTRate.ToString()))
                                    oDict.Add(FColumnNames.CGSTRate.ToString(), decimal.Zero);
                            }
                        }
                        else
                        {
                            // This branch is reached only when no slab's FromValue1 is at or below
                            // the per-unit value, which includes an empty GSTList. The VAT, ST and
                            // CST rates then fill SGST, CGST and IGST whatever the tax type is.
                            if (!oDict.ContainsKey(FColumnNames.SGSTRate.ToString()))
                                oDict.Add(FColumnNames.SGSTRate.ToString(), ratesData.VATRate);
                            if (!oDict.ContainsKey(FColumnNames.CGSTRate.ToString()))
                                oDict.Add(FColumnNames.CGSTRate.ToString(), ratesData.STRate);
                            if (!oDict.ContainsKey(FColumnNames.IGSTRate.ToString()))
                                oDict.Add(FColumnNames.IGSTRate.ToString(), ratesData.CSTRate);
                        }
                    }
                }
            }
            return oDict;
        }

        public Dictionary<string, object> GetProductTaxRatesForAccounts(long taxClassId, string date, long productId)
        {

            Dictionary<string, object> oDict = new Dictionary<string, object> { };
            // This is the same lookup as GetProductTaxRates but with no slab choice: GST and IGST
            // take GSTList[0], so no quantity or value is needed. AssignChargesDeductionsTaxes
            // calls it with the CDAccount id in the productId slot.
            if (productId > 0 && taxClassId > 0)
            {
                DataTable taxesList = GetMSTTaxesData(taxClassId, productId, date);
                if (taxesList != null && taxesList.Rows.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
                {
                    List<TaxRatesData> ratesDataList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxesList.Rows[0]["TaxRateId"])).ToList();
                    if (ratesDataList.Count > 0)
                    {
                        TaxRatesData ratesData = ratesDataList[0];
                        // Every tax type fills all three keys here, so once a cached rate matches,
                        // the result always holds SGSTRate, CGSTRate and IGSTRate.
                        if (IsGSTTaxTypeId(ratesData))
                        {
                            if (!oDict.ContainsKey(FColumnNames.SGSTRate.ToString()))
                                oDict.Add(FColumnNames.SGSTRate.ToString(), ratesData.GSTList[0].GSTRate);
                            if (!oDict.ContainsKey(FColumnNames.CGSTRate.ToString()))
                                oDict.Add(FColumnNames.CGSTRate.ToString(), ratesData.GSTList[0].CGSTRate);
                            if (!oDict.ContainsKey(FColumnNames.IGSTRate.ToString()))
                                oDict.Add(FColumnNames.IGSTRate.ToString(), decimal.Zero);
                        }
                        else if (IsIGSTTaxType(ratesData))
                        {
                            if (!oDict.ContainsKey(FColumnNames.IGSTRate.ToString()))
                                oDict.Add(FColumnNames.IGSTRate.ToString(), ratesData.GSTList[0].IGSTRate);
                            if (!oDict.ContainsKey(FColumnNames.SGSTRate.ToString()))
                                oDict.Add(FColumnNames.SGSTRate.ToString(), decimal.Zero);
                            if (!oDict.ContainsKey(FColumnNames.CGSTRate.ToString()))
                                oDict.Add(FColumnNames.CGSTRate.ToString(), decimal.Zero);
                        }
                        else
                        {
                            if (!oDict.ContainsKey(FColumnNames.SGSTRate.ToString()))
                                oDict.Add(FColumnNames.SGSTRate.ToString(), ratesData.VATRate);
                            if (!oDict.ContainsKey(FColumnNames.CGSTRate.ToString()))
                                oDict.Add(FColumnNames.CGSTRate.ToString(), ratesData.STRate);
                            if (!oDict.ContainsKey(FColumnNames.IGSTRate.ToString()))
                                oDict.Add(FColumnNames.IGSTRate.ToString(), ratesData.CSTRate);
                        }
                    }
                }
            }
            return oDict;
        }

        public void GetSalesProductTaxes(TransDynamicData rowData, TransDynamicData headerData)
        {
            // This is the sales counterpart of GetPurchaseProductTaxes. The tax row lookup, the
            // GST, IGST and other-type mapping and the zeroing are the same. Only the
            // DoesNotPostToSalesAccount flag, the sales ledger ids and the header's SalesAccount
            // differ.
            long productId = rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id;
            long taxClassId = headerData.GetCommonMstDataResultOfMember(FColumnNames.TaxClass.ToString()).Id;
            if (productId > 0 && taxClassId > 0)
            {

                DataTable taxesList = GetMSTTaxesData(taxClassId, productId, headerData.GetStringResultOfMember("DateyyyyMMdd"));
                if (taxesList != null && taxesList.Rows.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
                {
                    List<TaxRatesData> ratesDataList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxesList.Rows[0]["TaxRateId"])).ToList();
                    if (ratesDataList.Count > 0)
                    {
                        TaxRatesData ratesData = ratesDataList[0];
                        if (IsGSTTaxTypeId(ratesData))
                        {
                            rowData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), ratesData.GSTList[0].GSTRate);
                            rowData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), ratesData.GSTList[0].CGSTRate);
                            rowData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), decimal.Zero);
                        }
                        else if (IsIGSTTaxType(ratesData))
                        {
                            rowData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), ratesData.GSTList[0].IGSTRate);
                            rowData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), decimal.Zero);
                            rowData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), decimal.Zero);
                        }
                        else
                        {

                            rowData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), ratesData.VATRate);
                            rowData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), ratesData.STRate);
                            rowData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), ratesData.CSTRate);
                        }
                        // The same account rule as purchase applies, using the sales-side flags
                        // and ledgers.
                        if (ratesData.DoesNotPostToSalesAccount)
                        {
                            // With DoesNotPostToSalesAccount set, all three account columns
                            // receive the sales ledger ids from the rate setup, even for taxes
                            // whose rate is zero.
                            rowData.AddMemberToDict(FColumnNames.CGSTAccount.ToString(), new CommonMstData(ratesData.ServiceTaxAccountIdForSales, String.Empty));
                            rowData.AddMemberToDict(FColumnNames.SGSTAccount.ToString(), new CommonMstData(ratesData.VATAccountIdForSales, String.Empty));
                            rowData.AddMemberToDict(FColumnNames.IGSTAccount.ToString(), new CommonMstData(ratesData.CSTAccountIdForSales, String.Empty));
                        }
                        else
                        {
                            // Example: a GST row with SGSTRate 9, CGSTRate 9 and IGSTRate 0 gets
                            // SGSTAccount and CGSTAccount set to the header SalesAccount's Id,
                            // while IGSTAccount is not touched.
                            if (rowData.GetDecimalResultOfMember(FColumnNames.CGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.CGSTAccount.ToString(), headerData.GetCommonMstDataResultOfMember(FColumnNames.SalesAccount.ToString()).Id);
                            if (rowData.GetDecimalResultOfMember(FColumnNames.SGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.SGSTAccount.ToString(), headerData.GetCommonMstDataResultOfMember(FColumnNames.SalesAccount.ToString()).Id);
                            if (rowData.GetDecimalResultOfMember(FColumnNames.IGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.IGSTAccount.ToString(), headerData.GetCommonMstDataResultOfMember(FColumnNames.SalesAccount.ToString()).Id);
                        }
                    }
                    else
                    {

                        rowData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), decimal.Zero);
                        rowData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), decimal.Zero);
                        rowData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), decimal.Zero);
                    }
                }
                else
                {
                    // As on the purchase side, these zeroing branches reset the rates but leave
                    // the three account columns unchanged.
                    rowData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), decimal.Zero);
                    rowData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), decimal.Zero);
                    rowData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), decimal.Zero);
                }
            }
            else
            {
                rowData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), decimal.Zero);
                rowData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), decimal.Zero);
                rowData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), decimal.Zero);
            }
        }

        public decimal SetProductGSTTaxes(TaxRatesData ratesData, decimal grossMinusDisc, decimal qty)
        {
            // Only the chosen slab's GST rate is returned. A result of 0 can mean no quantity, no
            // slab at or below the per-unit value, or a slab whose GSTRate is itself 0, and the
            // caller cannot tell these apart.
            decimal stRate = 0;
            if (qty > 0)
            {
                // Example: grossMinusDisc 3000 and qty 4 give 750 per unit, so with slabs from 0
                // and from 1000 the slab from 0 is chosen.
                decimal grossMinusDiscForQty = grossMinusDisc / qty;

                // The slab is chosen on value per unit, as the highest FromValue1 not above it.
                // When qty is zero or less, the method returns 0 without touching the list.
                List<TaxClassGstData> gstList = ratesData.GSTList.Where(x => x.FromValue1 <= grossMinusDiscForQty).OrderByDescending(x => x.FromValue1).ToList();
                if (gstList != null && gstList.Count > 0)
                    stRate = gstList[0].GSTRate;
                else stRate = 0;
            }
            else stRate = 0;

            return stRate;
        }

        public decimal SetProductGSTTaxes(TaxRatesData ratesData, decimal grossMinusDisc, decimal qty, out decimal STRate)
        {
            // The out parameter is set first because it must be assigned on every path, and the
            // qty-not-positive branch relies on this initial 0.
            STRate = 0;
            decimal gstRate = 0;
            if (qty > 0)
            {
                decimal grossMinusDiscForQty = grossMinusDisc / qty;

                List<TaxClassGstData> gstList = ratesData.GSTList.Where(x => x.FromValue1 <= grossMinusDiscForQty).OrderByDescending(x => x.FromValue1).ToList();
                if (gstList != null && gstList.Count > 0)
                {
                    gstRate = gstList[0].GSTRate;
                    // The out STRate carries the CGST part of the same slab. It stays 0 when qty
                    // is not positive or no slab matches.
                    STRate = gstList[0].CGSTRate;
                }
                else
                {
                    gstRate = 0;
                    STRate = 0;
                }
            }
            else gstRate = 0;

            return gstRate;
        }

        public decimal SetProductIGSTTaxes(TaxRatesData ratesData, decimal grossMinusDisc, decimal qty)
        {
            // This is the IGST form of the same slab choice. It returns the IGSTRate of the
            // highest FromValue1 at or below grossMinusDisc / qty, or 0 when qty is not positive
            // or nothing matches.
            decimal igstRate = 0;
            if (qty > 0)
            {
                decimal grossMinusDiscForQty = grossMinusDisc / qty;

                List<TaxClassGstData> gstList = ratesData.GSTList.Where(x => x.FromValue1 <= grossMinusDiscForQty).OrderByDescending(x => x.FromValue1).ToList();
                if (gstList != null && gstList.Count > 0)
                    igstRate = gstList[0].IGSTRate;
                else igstRate = 0;
            }
            else igstRate = 0;

            return igstRate;
        }

        public bool IsGSTTaxTypeId(TaxRatesData ratesData)
        {
            // Only the GST type counts here. IGST is tested separately by IsIGSTTaxType.
            if (ratesData.TaxTypeId != Convert.ToInt32(TaxType.GST)) //Tax Type GST
                return false;
            return true;
        }

        public bool IsIGSTTaxType(TaxRatesData ratesData)
        {
            // TaxTypeId is compared with the TaxType.IGST value converted to int, so the stored id
            // must follow the same numbering as the TaxType enum.
            if (ratesData.TaxTypeId == Convert.ToInt32(TaxType.IGST)) //Tax Type IGST
                return true;
            return false;
        }

        public void GetTaxesCalculation(TransDynamicData rowData, bool inclusive)
        {
        }

        #endregion

        #region Tax Accounting

        public void DefaultRoundOffAccountForPurchase(TransDynamicData headerData)
        {
            // The round-off settings come from the session. DoNotPostToPurchaseAccount equal to 1
            // sends round-off to the settings' own purchase round-off account, and any other value
            // sends it to the header's PurchaseAccount.
            GeneralSettingsRoundoffSettingsData generalRoundOffData = LoginUserSession._getGeneralSettingsData;
            if (generalRoundOffData.DoNotPostToPurchaseAccount == 1)
            {
                // The two branches store different shapes under RoundoffAccount: the settings
                // account's BaseData object here, and a bare account Id in the else branch.
                headerData.AddMemberToDict(FColumnNames.RoundoffAccount.ToString(), generalRoundOffData.PurchaseRoundoffAccount.BaseData);
            }
            else
            {
                headerData.AddMemberToDict(FColumnNames.RoundoffAccount.ToString(), headerData.GetCommonMstDataResultOfMember(FColumnNames.PurchaseAccount.ToString()).Id);
            }
        }
        public void DefaultRoundOffAccountForSales(TransDynamicData headerData)
        {
            // This is the sales counterpart. DoNotPostToSaleAccount equal to 1 picks the settings'
            // sales round-off account, and otherwise the header SalesAccount's Id is stored.
            GeneralSettingsRoundoffSettingsData generalRoundOffData = LoginUserSession._getGeneralSettingsData;
            if (generalRoundOffData.DoNotPostToSaleAccount == 1)
            {
                headerData.AddMemberToDict(FColumnNames.RoundoffAccount.ToString(), generalRoundOffData.SalesRoundoffAccount.BaseData);
            }
            else
            {
                headerData.AddMemberToDict(FColumnNames.RoundoffAccount.ToString(), headerData.GetCommonMstDataResultOfMember(FColumnNames.SalesAccount.ToString()).Id);
            }
        }


        public void GetBaseUnitByProduct(TransDynamicData rowData)
        {
            // The row's own dictionary is passed, cast to Dictionary<string, object>, so
            // IsNonInventory and IsSerialNoProduct are written straight onto the row. This happens
            // even when a unit has already been chosen.
            CommonMstData baseUnit = GetBaseUnitOfProduct(rowData.GetCommonMstDataResultOfMember("Product").Id, (Dictionary<string, object>)rowData._MyDict);
            if (baseUnit.Id > 0)
            {
                // The base unit is filled in only while no unit has been chosen, so a user-picked
                // unit is kept.
                if (rowData.GetCommonMstDataResultOfMember("Unit").Id == 0)
                {
                    rowData.AddMemberToDict("Unit", baseUnit);
                }
            }
        }

        public void SetProductProperties(FTransDynamicData rowData, string productName)
        {
            // productName is the key of the row column that holds the product, not a product's
            // name. Its Id drives the lookup, and the row's _MyDict receives the product flags as
            // FTransValuesData entries.
            CommonMstData baseUnit = GetProductProperties(rowData.GetCMDTValue(productName).Id, rowData._MyDict);
            if (baseUnit.Id > 0)
            {
                if (rowData.GetCMDTValue(FColumnNames.Unit.ToString()).Id == 0)
                {
                    // When Unit is added it is tagged with the CommonMstData data type, alongside
                    // the base unit value.
                    rowData.AddMemberToDict(FColumnNames.Unit.ToString(), FDataTypes.CommonMstData.ToString(), baseUnit);
                }
            }
        }

        public CommonMstData GetProductProperties(long productId, Dictionary<string, FTransValuesData> dict)
        {
            CommonMstData baseUnit = new CommonMstData();
            if (productId > 0)
            {
                // This is the same query as GetBaseUnitOfProduct without the FOR XML clause. The
                // rows come back as a DataTable, and NULL columns appear as DBNull rather than as
                // missing attributes.
                string baseUnitQuery = @" Select BaseUnitId as BaseUnitId, dbo.MstName(BaseUnitId) as BaseUnitName,  IsNonInventory as IsNonInventory, Weight as Weight, IsSerialNoProduct as IsSerialNoProduct,EDMRate as EDMRate,HSN as HSN  from dbo.MstBaseUnit a "
                                         + " Where a.MstId IN( " + productId.ToString() + ")";
                DataTable dtbaseUnit = new GetDataBaseResultHelper().GetDataTableByQuery(baseUnitQuery);
                if (dtbaseUnit != null && dtbaseUnit.Rows.Count > 0)
                {
                    for (int i = 0; i < dtbaseUnit.Rows.Count; i++)
                    {
                        // Each read is guarded by Columns.Contains. With several rows the last
                        // row's values win, as in the XML variant.
                        if (dtbaseUnit.Columns.Contains("BaseUnitId"))
                            baseUnit.Id = Convert.ToInt64(dtbaseUnit.Rows[i]["BaseUnitId"]);
                        if (dtbaseUnit.Columns.Contains("BaseUnitName"))
                            baseUnit.Name = dtbaseUnit.Rows[i]["BaseUnitName"].ToString();
                        if (dtbaseUnit.Columns.Contains(FColumnNames.IsNonInventory.ToString()))
                        {
                            // Flags are stored as FTransValuesData holding the value's text in
                            // TValue, replacing any earlier entry. A DBNull flag becomes an empty
                            // string, since DBNull converts to empty text.
                            if (!dict.ContainsKey(FColumnNames.IsNonInventory.ToString())) dict.Add(FColumnNames.IsNonInventory.ToString(), new FTransValuesData { TValue = dtbaseUnit.Rows[i][FColumnNames.IsNonInventory.ToString()].ToString() });
                            else dict[FColumnNames.IsNonInventory.ToString()] = new FTransValuesData { TValue = dtbaseUnit.Rows[i][FColumnNames.IsNonInventory.ToString()].ToString() };
                        }
                        if (dtbaseUnit.Columns.Contains(FColumnNames.IsSerialNoProduct.ToString()))
                        {
                            if (!dict.ContainsKey(FColumnNames.IsSerialNoProduct.ToString())) dict.Add(FColumnNames.IsSerialNoProduct.ToString(), new FTransValuesData { TValue = dtbaseUnit.Rows[i][FColumnNames.IsSerialNoProduct.ToString()].ToString() });
                            else dict[FColumnNames.IsSerialNoProduct.ToString()] = new FTransValuesData { TValue = dtbaseUnit.Rows[i][FColumnNames.IsSerialNoProduct.ToString()].ToString() };
                        }
                    }
                }
            }
            return baseUnit;
        }


        internal void CalculateBalance(TransDynamicData headerData)
        {
            // The balance is the bill value less payments and may be negative.
            decimal Bal = headerData.GetDecimalResultOfMember(FColumnNames.BillValue.ToString()) - headerData.GetDecimalResultOfMember(FColumnNames.Payments.ToString());
            // Example: BillValue 1180 and Payments 1500 give BalanceTotal −320.
            headerData.AssignKeyValue(FColumnNames.BalanceTotal.ToString(), Bal);
        }

        public System.Windows.Controls.DataGridCell GetDataGridCell(System.Windows.Controls.DataGrid dg, int rowIndex, int colIndex)
        {
            // Returns null when DataGridHelper.GetRow finds no row for rowIndex. Otherwise the
            // cell comes from DataGridHelper.GetCell for that row and colIndex.
            System.Windows.Controls.DataGridRow myDataGridRow = DataGridHelper.GetRow(dg, rowIndex);
            if (myDataGridRow != null)
            {
                return DataGridHelper.GetCell(dg, myDataGridRow, colIndex);
            }
            return null;
        }

        public void SetRounoff(string finalAmountMenmber, decimal beforeRoundOffValue, FTransDynamicData headerData)
        {
            // The initial CommonMstData is replaced in both branches. Only the Name of the header
            // value selects the rounding below.
            CommonMstData roundoffType = new CommonMstData();
            // RoundoffType is read under either of two column names. The one in FColumnNames is
            // preferred when both are present.
            if (headerData._MyDict.ContainsKey(FColumnNames.RoundoffType.ToString()))
                roundoffType = headerData.GetCMDTValue(FColumnNames.RoundoffType.ToString());
            else
                roundoffType = headerData.GetCMDTValue(FCols.RoundOffType.ToString());

            // The type is matched on its display name, so these strings must equal the enum
            // descriptions returned by GetRoundoffTypeList. Any unmatched name rounds to the
            // nearest rupee, with halves rounded away from zero.
            switch (roundoffType.Name)
            {
                case "Nearest Rupee":
                    // Example: 100.50 becomes 101 and −100.50 becomes −101, because halves round
                    // away from zero.
                    headerData.AssignKeyValue(finalAmountMenmber, decimal.Round(beforeRoundOffValue, 0, MidpointRounding.AwayFromZero)); break;
                case "Nearest Next Rupee":
                    // Math.Ceiling moves up whenever there is any fraction, so 99.01 becomes 100,
                    // while −99.60 becomes −99.
                    headerData.AssignKeyValue(finalAmountMenmber, Math.Ceiling(beforeRoundOffValue)); break;
                case "Lowest Rupee":
                    // Math.Floor drops the fraction downward, so 99.99 becomes 99 and the 0.99
                    // difference is credited.
                    headerData.AssignKeyValue(finalAmountMenmber, Math.Floor(beforeRoundOffValue)); break;
                case "None":
                    // The amount is kept as it is, so the difference is zero and both RoundoffDr
                    // and RoundoffCr end up 0.
                    headerData.AssignKeyValue(finalAmountMenmber, beforeRoundOffValue); break;
                case "Nearest 5 Rupee":
                    // Example: 12.90 becomes 10, giving RoundoffCr 2.90 and RoundoffDr 0.
                    headerData.AssignKeyValue(finalAmountMenmber, NearestFiveRupees(beforeRoundOffValue)); break;
                case "Nearest Zero Rupee":
                    // NearestZeroRupee returns an int, converted back to decimal here. For
                    // example, 124.99 becomes 120 with RoundoffCr 4.99. The int cast inside it
                    // throws OverflowException for amounts outside the int range.
                    headerData.AssignKeyValue(finalAmountMenmber, Convert.ToDecimal(NearestZeroRupee(beforeRoundOffValue))); break;
                default:
                    headerData.AssignKeyValue(finalAmountMenmber, decimal.Round(beforeRoundOffValue, 0, MidpointRounding.AwayFromZero)); break;
            }
            // The difference is the rounded amount minus the amount before rounding. A positive
            // value is a debit and anything else is a credit, with the other side zeroed. Example:
            // 99.60 to the nearest rupee gives 100 and Dr 0.40. 100.40 gives 100 and Cr 0.40.
            decimal finalAmount = headerData.GetDecimalTValue(finalAmountMenmber) - beforeRoundOffValue;

            if (finalAmount > 0)
            {
                // Both columns are written on every call, one with the difference and the other
                // with zero. A later call therefore never leaves a value on the opposite side.
                headerData.AddMemberToDict(FColumnNames.RoundoffDr.ToString(), FDataTypes.Decimal.ToString(), finalAmount);
                headerData.AddMemberToDict(FColumnNames.RoundoffCr.ToString(), FDataTypes.Decimal.ToString(), decimal.Zero);
            }
            else
            {
                // A zero difference lands here too, giving RoundoffCr 0 and RoundoffDr 0.
                headerData.AddMemberToDict(FColumnNames.RoundoffCr.ToString(), FDataTypes.Decimal.ToString(), Math.Abs(finalAmount));
                headerData.AddMemberToDict(FColumnNames.RoundoffDr.ToString(), FDataTypes.Decimal.ToString(), decimal.Zero);
            }

            // The signed difference goes to Roundoff if the header has that column, otherwise to
            // the FCols name.
            if (headerData._MyDict.ContainsKey(FColumnNames.Roundoff.ToString()))
                headerData.AssignKeyValue(FColumnNames.Roundoff.ToString(), finalAmount);
            else
                headerData.AssignKeyValue(FCols.RoundOff.ToString(), finalAmount);

        }

        private decimal NearestFiveRupees(decimal billAmt)
        {
            try
            {
                if (billAmt > 0)
                {
                    if (billAmt <= 5)
                    {
                        return 5;
                    }
                    // The amount rounds down to a multiple of 5 when the remainder is under 3, and
                    // up otherwise. Example: 12.90 has remainder 2.90 and gives 10, while 13 gives
                    // 15. Any amount above 0 and up to 5 becomes 5, and zero or negative amounts
                    // give 0.
                    decimal temp = billAmt % 5;
                    // Example: 17.99 has remainder 2.99, which is under 3, so it drops to 15. 18
                    // has remainder 3 and rises to 20.
                    if (temp < 3)
                    {
                        return (Math.Floor(billAmt / 5) * 5);
                    }
                    return (Math.Ceiling(billAmt / 5) * 5);
                }
            }
            catch
            {

            }
            return 0;
        }

        private int NearestZeroRupee(decimal billAmt)
        {
            // This adds 5, truncates to int toward zero, then drops the units digit. Example:
            // 124.99 becomes 129 and then 120, while 125 becomes 130.
            return (((int)(billAmt + 5) / 10) * 10);
        }





        public void CalculateRoundoff(string finalAmountMenmber, decimal beforeRoundOffValue, TransDynamicData headerData)
        {
            // This uses the same mapping as SetRounoff for four named types. There are no cases
            // for "Nearest 5 Rupee" or "Nearest Zero Rupee", so those names fall to the default
            // and round to the nearest rupee.
            switch (headerData.GetCommonMstDataResultOfMember(FColumnNames.RoundoffType.ToString()).Name)
            {
                case "Nearest Rupee":
                    headerData.AssignKeyValue(finalAmountMenmber, decimal.Round(beforeRoundOffValue, 0, MidpointRounding.AwayFromZero)); break;
                case "Nearest Next Rupee":
                    headerData.AssignKeyValue(finalAmountMenmber, Math.Ceiling(beforeRoundOffValue)); break;
                case "Lowest Rupee":
                    headerData.AssignKeyValue(finalAmountMenmber, Math.Floor(beforeRoundOffValue)); break;
                case "None":
                    headerData.AssignKeyValue(finalAmountMenmber, beforeRoundOffValue); break;
                default:
                    headerData.AssignKeyValue(finalAmountMenmber, decimal.Round(beforeRoundOffValue, 0, MidpointRounding.AwayFromZero)); break;
            }
            // Despite its name, roundoffDr holds the signed difference, which is positive when the
            // amount was rounded up and negative when rounded down.
            decimal roundoffDr = headerData.GetDecimalResultOfMember(finalAmountMenmber) - beforeRoundOffValue;

            // As in SetRounoff, one of RoundoffDr or RoundoffCr gets the difference and the other
            // is set to zero.
            if (roundoffDr > 0)
            {
                headerData.AddMemberToDict(FColumnNames.RoundoffDr.ToString(), roundoffDr);
                headerData.AddMemberToDict(FColumnNames.RoundoffCr.ToString(), decimal.Zero);
            }
            else
            {
                headerData.AddMemberToDict(FColumnNames.RoundoffCr.ToString(), Math.Abs(roundoffDr));
                headerData.AddMemberToDict(FColumnNames.RoundoffDr.ToString(), decimal.Zero);
            }
            // The signed difference always goes to the Roundoff column here, with no FCols
            // fallback as in SetRounoff.
            headerData.AssignKeyValue(FColumnNames.Roundoff.ToString(), roundoffDr);
        }

        #endregion

        #region Exchange Common Functions

        /// <summary>
        /// The order matters. GMD feeds LocalAV, LocalAV feeds the three tax amounts, and the taxes
        /// feed AV and Net. Each step reads what the one before it wrote on the row.
        /// </summary>
        public void GetAfterDiscCalculation(TransDynamicData rowData, bool inclusive)
        {
            // null is passed as the column list, so GetGMDValue adds GMD with no column properties
            // attached.
            GetGMDValue(rowData, null);
            CalculateLocalAV(rowData, inclusive);
            CalculateTaxes(rowData);
            GetAssasbleValue(rowData, inclusive);
        }

        public void GetAfterDiscCalculation(TransDynamicData rowData, bool inclusive, TransColumnPropertiesData[] colsList)
        {
            // These are the same four steps as the two-argument overload, with colsList used only
            // to find the GMD column's properties.
            GetGMDValue(rowData, colsList);
            CalculateLocalAV(rowData, inclusive);
            CalculateTaxes(rowData);
            GetAssasbleValue(rowData, inclusive);

        }

        /// <summary>
        /// Each tax is rounded to 2 places on its own, from LocalAV. The sum of the rounded taxes
        /// can therefore differ from the tax on the total by a paisa or so, and GetAssasbleValue
        /// absorbs that gap.
        /// </summary>
        private void CalculateTaxes(TransDynamicData rowData)
        {
            // Each tax is LocalAV times its rate over 100. Example: LocalAV 84.7457… at 9% gives
            // 7.627…, stored as 7.63.
            decimal localAV = rowData.GetDecimalResultOfMember("LocalAV");
            // Math.Round here uses the default to-even rule at midpoints, so 0.125 becomes 0.12.
            // This differs from the away-from-zero rounding used for whole-rupee round-off.
            rowData.AssignKeyValue("SGST", Math.Round((localAV * rowData.GetDecimalResultOfMember("SGSTRate")) / 100, 2));
            rowData.AssignKeyValue("CGST", Math.Round((localAV * rowData.GetDecimalResultOfMember("CGSTRate")) / 100, 2));
            rowData.AssignKeyValue("IGST", Math.Round((localAV * rowData.GetDecimalResultOfMember("IGSTRate")) / 100, 2));
        }

        #endregion

        #region Medical and Metal Module

        public DataTable GetProductMetalType(long productId)
        {
            if (productId > 0)
            {
                // Returns the product's SubTypeId rows from dbo.MstAttributes, with names from
                // dbo.MstName, under the column aliases as spelled here. Callers must read those
                // exact aliases.
                string query = @" select SubTypeId as MetalTyepeId,dbo.MstName(SubTypeId) as MetalTyepeName From dbo.MstAttributes where MstId =" + productId.ToString() + "";
                return new GetDataBaseResultHelper().GetDataTableByQuery(query);
            }
            // A non-positive productId returns null rather than an empty table, so callers must
            // check for null before reading rows.
            return null;
        }




        #endregion

        #region Common Formula

        private List<TransDynamicData> GetBaseMasterDetails(long typeId)
        {
            // Builds four column descriptors over table Mst, returned in this order: Name, Group
            // (mapped to ParentId), Code and Description.
            List<TransDynamicData> baseData = new List<TransDynamicData>();
            Dictionary<string, object> dictName = new Dictionary<string, object>();
            dictName.Add("ColumnName", "Name");
            dictName.Add("TableName", "Mst");
            dictName.Add("TableColumnName", "Name");
            // TypeId is the string "0" in three descriptors, while Group carries the typeId
            // argument as a long. Code reading TypeId therefore sees two different value types.
            dictName.Add("TypeId", "0");

            TransDynamicData rowDataName = new TransDynamicData(dictName);

            Dictionary<string, object> dictGroup = new Dictionary<string, object>();
            dictGroup.Add("ColumnName", "Group");
            dictGroup.Add("TableName", "Mst");
            dictGroup.Add("TableColumnName", "ParentId");
            dictGroup.Add("TypeId", typeId);

            TransDynamicData rowDataGroup = new TransDynamicData(dictGroup);

            Dictionary<string, object> dictCode = new Dictionary<string, object>();
            dictCode.Add("ColumnName", "Code");
            dictCode.Add("TableName", "Mst");
            dictCode.Add("TableColumnName", "Code");
            dictCode.Add("TypeId", "0");

            TransDynamicData rowDataCode = new TransDynamicData(dictCode);

            Dictionary<string, object> dictDescription = new Dictionary<string, object>();
            dictDescription.Add("ColumnName", "Description");
            dictDescription.Add("TableName", "Mst");
            dictDescription.Add("TableColumnName", "Description");
            dictDescription.Add("TypeId", "0");

            TransDynamicData rowDataDescription = new TransDynamicData(dictDescription);

            baseData.Add(rowDataName);
            baseData.Add(rowDataGroup);
            baseData.Add(rowDataCode);
            baseData.Add(rowDataDescription);

            return baseData;
        }

        public void FormulaCalculation(TransDynamicData rowData, TransColumnPropertiesData[] bodyColsList)
        {
            // Any exception, such as an unparsable expression or a null column list, is caught and
            // discarded. Formulas handled before the failing one keep their results, and the later
            // ones are not evaluated.
            try
            {
                // Get columns List
                TransColumnPropertiesData[] colsList = bodyColsList.Where(y => !string.IsNullOrEmpty(y.Formula)).Select(z => z).ToArray();
                if (colsList != null && colsList.Count() > 0)
                {
                    // Splitting on operators and parentheses yields the operand tokens. Numbers
                    // and blanks become tokens too, but only tokens that are exact keys in the row
                    // are replaced, so a token with spaces such as " Qty " does not match.
                    char[] splitterChar = { '+', '-', '*', '/', '(', ')' };
                    for (int i = 0; i < colsList.Count(); i++)
                    {
                        string formulaWithOriginalValues = colsList[i].Formula;
                        string[] formulaSubStrings = formulaWithOriginalValues.Split(splitterChar);
                        if (formulaSubStrings != null && formulaSubStrings.Count() > 0)
                        {
                            for (int j = 0; j < formulaSubStrings.Count(); j++)
                            {
                                // Each operand token found in the row is replaced by its value as
                                // text before evaluation. Formulas are taken in column order and
                                // each result is written back to the row, so a later formula can
                                // use an earlier one's result.
                                if (rowData._MyDict.ContainsKey(formulaSubStrings[j]))
                                {
                                    // Example: formula Qty*Rate with Qty 2 and Rate 50 on the row
                                    // becomes the text 2*50.
                                    formulaWithOriginalValues = formulaWithOriginalValues.Replace(formulaSubStrings[j], rowData._MyDict[formulaSubStrings[j]].ToString());
                                }
                            }

                            // Final Complete Result
                            object result = new DataTable().Compute(formulaWithOriginalValues, "");
                            // DataTable.Compute evaluates the text as a column expression with an
                            // empty filter, so "2*50" gives 100. The result object is stored under
                            // the formula column's own name, where later formulas in the list can
                            // pick it up.
                            rowData.AssignKeyValue(colsList[i].ColumnName, result);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region Accounting Taxes


        public void GetAccountTaxes(TransDynamicData rowData, TransDynamicData headerData, int TransactionType)
        {
            // The row's CDAccount id stands in as the product id for the dbo.MstTaxes lookup. The
            // date is formatted here from the header's Date value rather than read from a stored
            // yyyyMMdd string.
            long productId = rowData.GetCommonMstDataResultOfMember(FColumnNames.CDAccount.ToString()).Id;
            long taxClassId = headerData.GetCommonMstDataResultOfMember(FColumnNames.TaxClass.ToString()).Id;
            // When either id is not positive nothing is written at all, unlike the product tax
            // methods, which zero the rates in that case.
            if (productId > 0 && taxClassId > 0)
            {

                DataTable taxesList = GetMSTTaxesData(taxClassId, productId, headerData.GetDateTimeResultOfMember("Date").ToString("yyyyMMdd"));
                if (taxesList != null && taxesList.Rows.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
                {
                    List<TaxRatesData> ratesDataList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxesList.Rows[0]["TaxRateId"])).ToList();
                    if (ratesDataList != null && ratesDataList.Count > 0)
                    {
                        TaxRatesData ratesData = ratesDataList[0];
                        if (IsGSTTaxTypeId(ratesData))
                        {
                            // The rates go into the CD-prefixed columns, which
                            // CalculateTaxes(rowData, inclusive) reads to split CDCharges.
                            rowData.AssignKeyValue(FColumnNames.CDSGSTRate.ToString(), ratesData.GSTList[0].GSTRate);
                            rowData.AssignKeyValue(FColumnNames.CDCGSTRate.ToString(), ratesData.GSTList[0].CGSTRate);
                            rowData.AssignKeyValue(FColumnNames.CDIGSTRate.ToString(), decimal.Zero);
                        }
                        else if (IsIGSTTaxType(ratesData))
                        {
                            rowData.AssignKeyValue(FColumnNames.CDIGSTRate.ToString(), ratesData.GSTList[0].IGSTRate);
                            rowData.AssignKeyValue(FColumnNames.CDSGSTRate.ToString(), decimal.Zero);
                            rowData.AssignKeyValue(FColumnNames.CDCGSTRate.ToString(), decimal.Zero);
                        }
                        else
                        {
                            // The non-GST branch sets VAT into SGST, service tax into CGST and
                            // CST into IGST.
                            rowData.AssignKeyValue(FColumnNames.CDSGSTRate.ToString(), ratesData.VATRate);
                            rowData.AssignKeyValue(FColumnNames.CDCGSTRate.ToString(), ratesData.STRate);
                            rowData.AssignKeyValue(FColumnNames.CDIGSTRate.ToString(), ratesData.CSTRate);
                        }

                        // The contra account's Id is read once and shared by every positive-rate
                        // branch below.
                        long contraAccountId = headerData.GetCommonMstDataResultOfMember(FColumnNames.ContraAccount.ToString()).Id;
                        // Type 1 follows the purchase posting flags and type 2 the sales flags.
                        // Any other value, and either type when its flag is off, posts every tax
                        // with a positive rate to the header's contra account.
                        if (TransactionType.Equals(1))
                        {
                            if (ratesData.DoesNotPostToPurchaseAccount)
                            {
                                rowData.AddMemberToDict(FColumnNames.CGSTAccount.ToString(), new CommonMstData(ratesData.ServiceTaxAccountIdForPurchase, String.Empty));
                                rowData.AddMemberToDict(FColumnNames.SGSTAccount.ToString(), new CommonMstData(ratesData.VATAccountIdForPurchase, String.Empty));
                                rowData.AddMemberToDict(FColumnNames.IGSTAccount.ToString(), new CommonMstData(ratesData.CSTAccountIdForPurchase, String.Empty));
                            }
                            else
                            {
                                if (rowData.GetDecimalResultOfMember(FColumnNames.CDCGSTRate.ToString()) > 0)
                                    rowData.AddMemberToDict(FColumnNames.CGSTAccount.ToString(), contraAccountId);
                                if (rowData.GetDecimalResultOfMember(FColumnNames.CDSGSTRate.ToString()) > 0)
                                    rowData.AddMemberToDict(FColumnNames.SGSTAccount.ToString(), contraAccountId);
                                if (rowData.GetDecimalResultOfMember(FColumnNames.CDIGSTRate.ToString()) > 0)
                                    rowData.AddMemberToDict(FColumnNames.IGSTAccount.ToString(), contraAccountId);
                            }
                        }
                        else if (TransactionType.Equals(2))
                        {
                            if (ratesData.DoesNotPostToSalesAccount)
                            {
                                rowData.AddMemberToDict(FColumnNames.CGSTAccount.ToString(), new CommonMstData(ratesData.ServiceTaxAccountIdForSales, String.Empty));
                                rowData.AddMemberToDict(FColumnNames.SGSTAccount.ToString(), new CommonMstData(ratesData.VATAccountIdForSales, String.Empty));
                                rowData.AddMemberToDict(FColumnNames.IGSTAccount.ToString(), new CommonMstData(ratesData.CSTAccountIdForSales, String.Empty));
                            }
                            else
                            {
                                if (rowData.GetDecimalResultOfMember(FColumnNames.CDCGSTRate.ToString()) > 0)
                                    rowData.AddMemberToDict(FColumnNames.CGSTAccount.ToString(), contraAccountId);
                                if (rowData.GetDecimalResultOfMember(FColumnNames.CDSGSTRate.ToString()) > 0)
                                    rowData.AddMemberToDict(FColumnNames.SGSTAccount.ToString(), contraAccountId);
                                if (rowData.GetDecimalResultOfMember(FColumnNames.CDIGSTRate.ToString()) > 0)
                                    rowData.AddMemberToDict(FColumnNames.IGSTAccount.ToString(), contraAccountId);
                            }
                        }
                        else
                        {
                            // Example: TransactionType 3 with CDSGSTRate 9 and CDCGSTRate 9 sets
                            // SGSTAccount and CGSTAccount to the contra account's Id and leaves
                            // IGSTAccount alone.
                            if (rowData.GetDecimalResultOfMember(FColumnNames.CDCGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.CGSTAccount.ToString(), contraAccountId);
                            if (rowData.GetDecimalResultOfMember(FColumnNames.CDSGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.SGSTAccount.ToString(), contraAccountId);
                            if (rowData.GetDecimalResultOfMember(FColumnNames.CDIGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.IGSTAccount.ToString(), contraAccountId);
                        }

                    }
                    else
                    {

                        // When no cached rate matches, the three CD rates are zeroed and the
                        // account columns are not changed.
                        rowData.AssignKeyValue(FColumnNames.CDSGSTRate.ToString(), decimal.Zero);
                        rowData.AssignKeyValue(FColumnNames.CDCGSTRate.ToString(), decimal.Zero);
                        rowData.AssignKeyValue(FColumnNames.CDIGSTRate.ToString(), decimal.Zero);
                    }
                }
                else
                {
                    rowData.AssignKeyValue(FColumnNames.CDSGSTRate.ToString(), decimal.Zero);
                    rowData.AssignKeyValue(FColumnNames.CDCGSTRate.ToString(), decimal.Zero);
                    rowData.AssignKeyValue(FColumnNames.CDIGSTRate.ToString(), decimal.Zero);
                }
            }
        }

        /// <summary>
        /// This overload is told apart from the private CalculateTaxes by its bool parameter and
        /// works on charge and deduction columns. It splits CDCharges into a base and three CD
        /// taxes using the CD rates that GetAccountTaxes sets.
        /// </summary>
        internal void CalculateTaxes(TransDynamicData rowData, bool inclusive)
        {
            decimal AV = 0;
            if (inclusive)
            {
                // Inclusive charges are split back into base and tax. Example: 1180 at 9% + 9%
                // gives AV 1000, CDSGST 90 and CDCGST 90.
                AV = (rowData.GetDecimalResultOfMember(FColumnNames.CDCharges.ToString()) * (100)) / ((100) + rowData.GetDecimalResultOfMember(FColumnNames.CDSGSTRate.ToString()) + rowData.GetDecimalResultOfMember(FColumnNames.CDIGSTRate.ToString()) + rowData.GetDecimalResultOfMember(FColumnNames.CDCGSTRate.ToString()));
            }
            else
            {
                // Exclusive charges use CDCharges itself as the base, and unlike
                // CalculateChargesDeductionsTaxes the base is not stored on the row.
                AV = rowData.GetDecimalResultOfMember(FColumnNames.CDCharges.ToString());
            }
            // Each CD tax is the base times its rate over 100, rounded to 2 places on its own.
            // Example: base 500 at 9% gives 45.00.
            rowData.AssignKeyValue(FColumnNames.CDSGST.ToString(), Math.Round((((AV * rowData.GetDecimalResultOfMember(FColumnNames.CDSGSTRate.ToString())) / 100)), 2));
            rowData.AssignKeyValue(FColumnNames.CDIGST.ToString(), Math.Round((((AV * rowData.GetDecimalResultOfMember(FColumnNames.CDIGSTRate.ToString())) / 100)), 2));
            rowData.AssignKeyValue(FColumnNames.CDCGST.ToString(), Math.Round((((AV * rowData.GetDecimalResultOfMember(FColumnNames.CDCGSTRate.ToString())) / 100)), 2));
        }

        #endregion

        #region Taxes Calucations

        public void PriceListCalculation(TransBodyFeaturesData bfd, TransDynamicData headerData)
        {
            // Inclusive is read once from the header and applied to every row in the loop.
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            for (int j = 0; j < bfd.dgBody._bodyDataSource.Count(); j++)
            {
                // For each row, the price columns are refreshed from the price list, Gross and
                // Disc are recomputed from them, and then GMD through Net are derived. Tax rates
                // already on the row are reused, not looked up again.
                GetProductRates(bfd.dgBody._bodyDataSource[j], headerData);
                GetGrossValue(bfd.dgBody._bodyDataSource[j]);
                GetDiscValue(bfd.dgBody._bodyDataSource[j]);
                GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[j], inclusive);
                GetTaxesCalculation(bfd.dgBody._bodyDataSource[j], inclusive);
            }
            // Footer totals are recomputed once, after all rows, so they reflect the refreshed row
            // values.
            UpdateSummaryData(bfd);
        }

        public void PriceListCalculationForHeader(TransDynamicData headerData)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            // The header serves as both row and header, so its own Product and PriceList drive the
            // lookup and the results are written back onto it.
            GetProductRates(headerData, headerData);
            GetGrossValue(headerData);
            GetDiscValue(headerData);
            GetAfterDiscCalculation(headerData, inclusive);
            GetTaxesCalculation(headerData, inclusive);
        }


        public void SalesTaxClassCalculation(TransBodyFeaturesData bfd, TransDynamicData headerData)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            for (int j = 0; j < bfd.dgBody._bodyDataSource.Count(); j++)
            {
                // Prices are kept and only tax rates are refreshed. The lookup sits after
                // GetDiscValue and before GetAfterDiscCalculation, so the new rates feed LocalAV
                // and the taxes.
                GetGrossValue(bfd.dgBody._bodyDataSource[j]);
                GetDiscValue(bfd.dgBody._bodyDataSource[j]);
                GetSalesProductTaxes(bfd.dgBody._bodyDataSource[j], headerData);
                GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[j], inclusive);
                GetTaxesCalculation(bfd.dgBody._bodyDataSource[j], inclusive);
            }
            UpdateSummaryData(bfd);
        }

        public void SalesTaxClassCalculationForHeader(TransDynamicData headerData)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            GetGrossValue(headerData);
            GetDiscValue(headerData);
            // The header acts as its own row here, so its Product and TaxClass select the sales
            // rates and the sales-side accounts are set on the header itself.
            GetSalesProductTaxes(headerData, headerData);
            GetAfterDiscCalculation(headerData, inclusive);
            GetTaxesCalculation(headerData, inclusive);
        }

        public void SalesDateSelectionCalculation(TransBodyFeaturesData bfd, TransDynamicData headerData)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            for (int j = 0; j < bfd.dgBody._bodyDataSource.Count(); j++)
            {
                // Both the price lookup and the tax lookup run here, because each selects its row
                // by effective date against the header's date.
                GetProductRates(bfd.dgBody._bodyDataSource[j], headerData);
                GetGrossValue(bfd.dgBody._bodyDataSource[j]);
                GetDiscValue(bfd.dgBody._bodyDataSource[j]);
                GetSalesProductTaxes(bfd.dgBody._bodyDataSource[j], headerData);
                GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[j], inclusive);
                GetTaxesCalculation(bfd.dgBody._bodyDataSource[j], inclusive);
            }
            UpdateSummaryData(bfd);
        }

        public void SalesHeaderProductCalculationForDate(TransDynamicData headerData)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            // This is the header-as-row form of SalesDateSelectionCalculation: prices and sales
            // tax rates are both reloaded for the header's date.
            GetProductRates(headerData, headerData);
            GetGrossValue(headerData);
            GetDiscValue(headerData);
            GetSalesProductTaxes(headerData, headerData);
            GetAfterDiscCalculation(headerData, inclusive);
            GetTaxesCalculation(headerData, inclusive);
        }


        public void PurchaseTaxClassCalculationForHeader(TransDynamicData headerData)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            GetGrossValue(headerData);
            GetDiscValue(headerData);
            // GetPurchaseProductTaxes sets the rates and the purchase-side accounts on the header
            // itself before the after-discount arithmetic runs.
            GetPurchaseProductTaxes(headerData, headerData);
            GetAfterDiscCalculation(headerData, inclusive);
            GetTaxesCalculation(headerData, inclusive);
        }

        public void PurchaseDateSelectionCalculation(TransBodyFeaturesData bfd, TransDynamicData headerData)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            for (int j = 0; j < bfd.dgBody._bodyDataSource.Count(); j++)
            {
                // This matches SalesDateSelectionCalculation but uses the purchase tax lookup and
                // purchase-side account posting.
                GetProductRates(bfd.dgBody._bodyDataSource[j], headerData);
                GetGrossValue(bfd.dgBody._bodyDataSource[j]);
                GetDiscValue(bfd.dgBody._bodyDataSource[j]);
                GetPurchaseProductTaxes(bfd.dgBody._bodyDataSource[j], headerData);
                GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[j], inclusive);
                GetTaxesCalculation(bfd.dgBody._bodyDataSource[j], inclusive);
            }
            UpdateSummaryData(bfd);
        }

        public void PurchaseTaxClassCalculation(TransBodyFeaturesData bfd, TransDynamicData headerData)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            for (int j = 0; j < bfd.dgBody._bodyDataSource.Count(); j++)
            {
                // Prices are not reloaded here. Only purchase tax rates and accounts are refreshed
                // before GMD through Net.
                GetGrossValue(bfd.dgBody._bodyDataSource[j]);
                GetDiscValue(bfd.dgBody._bodyDataSource[j]);
                GetPurchaseProductTaxes(bfd.dgBody._bodyDataSource[j], headerData);
                GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[j], inclusive);
                GetTaxesCalculation(bfd.dgBody._bodyDataSource[j], inclusive);
            }
            UpdateSummaryData(bfd);
        }

        public void PurchaseHeaderProductCalculationForDate(TransDynamicData headerData)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            GetProductRates(headerData, headerData);
            GetGrossValue(headerData);
            GetDiscValue(headerData);
            GetPurchaseProductTaxes(headerData, headerData);
            GetAfterDiscCalculation(headerData, inclusive);
            GetTaxesCalculation(headerData, inclusive);
        }


        public void InclusiveCalculation(TransBodyFeaturesData bfd, TransDynamicData headerData)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            for (int j = 0; j < bfd.dgBody._bodyDataSource.Count(); j++)
            {
                // Neither prices nor tax rates are reloaded. The existing Rate and tax rates are
                // re-run under the header's current Inclusive flag, which changes how LocalAV is
                // derived from GMD.
                GetGrossValue(bfd.dgBody._bodyDataSource[j]);
                GetDiscValue(bfd.dgBody._bodyDataSource[j]);
                GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[j], inclusive);
                GetTaxesCalculation(bfd.dgBody._bodyDataSource[j], inclusive);
            }
            UpdateSummaryData(bfd);
        }

        public void InclusiveCalculationForHeader(TransDynamicData headerData)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            GetGrossValue(headerData);
            GetDiscValue(headerData);
            GetAfterDiscCalculation(headerData, inclusive);
            GetTaxesCalculation(headerData, inclusive);
        }

        public void UpdateSummaryData(TransBodyFeaturesData bfd)
        {
            // A column qualifies when its DataType text equals exactly Decimal, Amount, Rate or
            // Qty.
            List<TransColumnPropertiesData> footerColumns = bfd.bodyColsList.Where(x => x.DataType.Equals("Decimal") || x.DataType.Equals("Amount") || x.DataType.Equals("Rate") || x.DataType.Equals("Qty")).ToList();
            if (footerColumns != null && footerColumns.Count() > 0)
            {
                for (int i = 0; i < footerColumns.Count(); i++)
                {
                    if (bfd.dgFooter._footerData._MyDict.ContainsKey(footerColumns[i].ColumnName))
                    {
                        // Only decimal, amount, rate and qty columns that already exist in the
                        // footer data are totalled. Each one gets the sum of that column over all
                        // body rows.
                        bfd.dgFooter._footerData.AssignKeyValue(footerColumns[i].ColumnName, bfd.dgBody._bodyDataSource.Sum(x => Convert.ToDecimal(x.GetDecimalResultOfMember(footerColumns[i].ColumnName))));
                    }
                }
            }
        }

        public void BalanceQtyAndQtyValidaion(TransDynamicData rowData)
        {
            // Qty is cleared to zero when it exceeds the pending balance.
            if (rowData.GetDecimalResultOfMember(FColumnNames.PendingBalanceQty.ToString()) < rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()))
            {
                // Example: PendingBalanceQty 5 and Qty 7 set Qty to 0. Qty 5 is kept, since an
                // equal quantity passes the test.
                rowData.AssignKeyValue(FColumnNames.Qty.ToString(), decimal.Zero);
            }
        }


        #region DALDEFEN Purchase Calculations

        public void DALDEFENPurchaseCalculationsForAllRows(TransBodyFeaturesData bfd, TransDynamicData headerData, bool productRates, bool taxRates)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            for (int j = 0; j < bfd.dgBody._bodyDataSource.Count(); j++)
            {
                // Each row gets the full DALDEFENPurchaseCalculations pass with the same flags,
                // and the footer is totalled once at the end.
                DALDEFENPurchaseCalculations(bfd.dgBody._bodyDataSource[j], headerData, productRates, taxRates);
            }
            UpdateSummaryData(bfd);
        }

        public void DALDEFENPurchaseCalculations(TransDynamicData rowData, TransDynamicData headerData, bool productRates, bool taxRates)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            // productRates and taxRates choose whether prices and purchase taxes are reloaded.
            // With both false, only the arithmetic from Gross to Net is redone.
            if (productRates) GetProductRates(rowData, headerData);
            GetGrossValue(rowData);
            GetDiscValue(rowData);
            if (taxRates) GetPurchaseProductTaxes(rowData, headerData);
            // GetAddlDiscValue is not called, so GMD subtracts whatever value the row gives for
            // AddlDisc.
            GetAfterDiscCalculation(rowData, inclusive);
        }

        #endregion

        #region DALDEFEN Sales Calculations

        public void DALDEFENSalesCalculationsForAllRows(TransBodyFeaturesData bfd, TransDynamicData headerData, bool productRates, bool taxRates)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            for (int j = 0; j < bfd.dgBody._bodyDataSource.Count(); j++)
            {
                // This is the sales counterpart: each row gets DALDEFENSalesCalculations, and then
                // the footer is totalled.
                DALDEFENSalesCalculations(bfd.dgBody._bodyDataSource[j], headerData, productRates, taxRates);
            }
            UpdateSummaryData(bfd);
        }

        public void DALDEFENSalesCalculations(TransDynamicData rowData, TransDynamicData headerData, bool productRates, bool taxRates)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            if (productRates) GetProductRates(rowData, headerData);
            GetGrossValue(rowData);
            GetDiscValue(rowData);
            // The sales tax lookup is used here, together with the sales-side account posting of
            // GetSalesProductTaxes.
            if (taxRates) GetSalesProductTaxes(rowData, headerData);
            GetAfterDiscCalculation(rowData, inclusive);
        }

        #endregion

        #region DMS Calculations

        public void DMSCalculationsForAllRows(TransBodyFeaturesData bfd, TransDynamicData headerData, bool productRates, bool taxRates, bool discStructure)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            for (int j = 0; j < bfd.dgBody._bodyDataSource.Count(); j++)
            {
                // Every row runs DMSCalculations with the same three flags before the footer is
                // totalled.
                DMSCalculations(bfd.dgBody._bodyDataSource[j], headerData, productRates, taxRates, discStructure);
            }
            UpdateSummaryData(bfd);
        }

        public void DMSCalculations(TransDynamicData rowData, TransDynamicData headerData, bool productRates, bool taxRates, bool discStructure)
        {
            bool inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            // The steps run on the row in this order: prices, Gross, the optional discount
            // structure, Disc, optional sales taxes, AddlDisc, and then GMD through Net.
            if (productRates) GetProductRates(rowData, headerData);
            GetGrossValue(rowData);
            // The discount structure runs before GetDiscValue, so whatever rate it sets on the row
            // is applied to gross there.
            if (discStructure)
            {
                DiscStrutureHelper discStructureHelper = new DiscStrutureHelper();
                discStructureHelper.CalucateDiscStrutrureByRowData(rowData, headerData);
            }
            GetDiscValue(rowData);
            if (taxRates) GetSalesProductTaxes(rowData, headerData);
            // The additional discount depends on Disc, and its result feeds GMD. It must therefore
            // come after GetDiscValue and before GetAfterDiscCalculation.
            GetAddlDiscValue(rowData);
            // Call after local tax calcuation
            GetAfterDiscCalculation(rowData, inclusive);
        }


        #endregion

        #region Cash Ledger Card Charges and Deduction Calculations

        public void CalculateChargesDeductionsTaxes(FTransDynamicData rowData, FTransDynamicData headerData, bool calculteTaxes)
        {
            // With calculteTaxes false, the CD rates already on the row are kept and only the
            // amounts are recomputed.
            if (calculteTaxes) AssignChargesDeductionsTaxes(rowData, headerData);
            // Taxes here are always worked out on charges taken as exclusive, whatever the header
            // setting.
            CalculateChargesDeductionsTaxes(rowData, false);
        }

        private void AssignChargesDeductionsTaxes(FTransDynamicData rowData, FTransDynamicData headerData)
        {
            long productId = rowData.GetCMDTValue(FColumnNames.CDAccount.ToString()).Id;
            // CDAccount stands in as the product id, and the header's TaxClass is the default
            // class for the lookup.
            long taxClassId = headerData.GetCMDTValue(FColumnNames.TaxClass.ToString()).Id;

            // A CDTaxClass on the header overrides the TaxClass for charge and deduction lines.
            if (headerData._MyDict.ContainsKey(FCols.CDTaxClass.ToString()))
                taxClassId = headerData.GetCMDTValue(FCols.CDTaxClass.ToString()).Id;

            string date = headerData.GetDateyyyyMMddTValue(FColumnNames.Date.ToString());
            // The no-slab lookup is used, so the size of a charge never changes which GST entry
            // applies. An empty result means no tax row or cached rate matched.
            Dictionary<string, object> productTaxes = new LandevelTransHelper().GetProductTaxRatesForAccounts(taxClassId, date, productId);
            if (productTaxes.Count > 0)
            {
                string sgstRate = String.Empty;
                if (productTaxes.ContainsKey(FColumnNames.SGSTRate.ToString()))
                    sgstRate = productTaxes[FColumnNames.SGSTRate.ToString()].ToString();

                string cgstRate = String.Empty;
                if (productTaxes.ContainsKey(FColumnNames.CGSTRate.ToString()))
                    cgstRate = productTaxes[FColumnNames.CGSTRate.ToString()].ToString();

                string igstRate = String.Empty;
                if (productTaxes.ContainsKey(FColumnNames.IGSTRate.ToString()))
                    igstRate = productTaxes[FColumnNames.IGSTRate.ToString()].ToString();

                // The rates are stored as text, or String.Empty when a key is absent.
                // CalculateChargesDeductionsTaxes then reads them back through GetDecimalTValue.
                rowData.AssignKeyValue(FColumnNames.CDSGSTRate.ToString(), sgstRate);
                rowData.AssignKeyValue(FColumnNames.CDCGSTRate.ToString(), cgstRate);
                rowData.AssignKeyValue(FColumnNames.CDIGSTRate.ToString(), igstRate);
            }
            else
            {
                // When no rates are found, all three CD rates are reset to zero so that rates left
                // by an earlier account are not applied.
                rowData.AssignKeyValue(FColumnNames.CDSGSTRate.ToString(), decimal.Zero);
                rowData.AssignKeyValue(FColumnNames.CDCGSTRate.ToString(), decimal.Zero);
                rowData.AssignKeyValue(FColumnNames.CDIGSTRate.ToString(), decimal.Zero);
            }

        }

        public void CalculateChargesDeductionsTaxes(FTransDynamicData rowData, bool inclusive)
        {

            decimal AV = 0;
            if (inclusive)
            {
                // Inclusive charges divide out the summed rates. Example: CDCharges 1120 with
                // CDIGSTRate 12 gives CDAV 1000.
                AV = (rowData.GetDecimalTValue(FColumnNames.CDCharges.ToString()) * (100)) / ((100) + rowData.GetDecimalTValue(FColumnNames.CDSGSTRate.ToString()) + rowData.GetDecimalTValue(FColumnNames.CDCGSTRate.ToString()) + rowData.GetDecimalTValue(FColumnNames.CDIGSTRate.ToString()));
            }
            else
            {
                AV = rowData.GetDecimalTValue(FColumnNames.CDCharges.ToString());
            }
            // CDAV is stored unrounded, while each tax is rounded to 2 places. The total is read
            // back from those stored values.
            rowData.AssignKeyValue(FColumnNames.CDAV.ToString(), AV.ToString());
            rowData.AssignKeyValue(FColumnNames.CDSGST.ToString(), Math.Round((((AV * rowData.GetDecimalTValue(FColumnNames.CDSGSTRate.ToString())) / 100)), 2));
            rowData.AssignKeyValue(FColumnNames.CDCGST.ToString(), Math.Round((((AV * rowData.GetDecimalTValue(FColumnNames.CDCGSTRate.ToString())) / 100)), 2));
            rowData.AssignKeyValue(FColumnNames.CDIGST.ToString(), Math.Round((((AV * rowData.GetDecimalTValue(FColumnNames.CDIGSTRate.ToString())) / 100)), 2));
            // Example: CDAV 1000 with CDSGST 90 and CDCGST 90 gives CDTotalCharges 1180.
            rowData.AssignKeyValue(FColumnNames.CDTotalCharges.ToString(), rowData.GetDecimalTValue(FColumnNames.CDAV.ToString()) + rowData.GetDecimalTValue(FColumnNames.CDCGST.ToString()) + rowData.GetDecimalTValue(FColumnNames.CDSGST.ToString()) + rowData.GetDecimalTValue(FColumnNames.CDIGST.ToString()));
        }

        #endregion

        #region Exchange Invoice

        public void ExchangeTaxCalculation(FTransDynamicData rowData, FTransDynamicData headerData)
        {
            // The steps run in this order: ExGross, ExDisc, ExGMD, ExAV, a provisional ExNet equal
            // to ExAV, the sales tax accounts, and then the taxes, which overwrite ExAV and ExNet.
            ExGetGrossValue(rowData);
            ExGetDiscValue(rowData);
            ExGetGMDValue(rowData);
            // ExAV is computed from whichever exchange rates are already on the row, since
            // ExGetSalesProductTaxes only assigns accounts and sets no rates.
            ExGetAssasbleValue(rowData, headerData.GetBooleanTValue(FColumnNames.ExInclusive.ToString()));
            // ExNet here is only ExAV copied across. ExGetTaxesCalculation replaces it with ExAV
            // plus taxes two steps later.
            ExGetNetValue(rowData, FColumnNames.ExAV.ToString(), FColumnNames.ExNet.ToString());
            ExGetSalesProductTaxes(rowData, headerData);
            ExGetTaxesCalculation(rowData, headerData.GetBooleanTValue(FColumnNames.ExInclusive.ToString()));
        }

        public void ExGetGrossValue(FTransDynamicData rowData)
        {
            // ExGross is ExQty times ExRate, left unrounded. ExQty 2 at ExRate 450 gives 900.
            decimal Gross = rowData.GetDecimalTValue(FColumnNames.ExQty.ToString()) * rowData.GetDecimalTValue(FColumnNames.ExRate.ToString());
            rowData.AssignKeyValue(FColumnNames.ExGross.ToString(), Gross);
        }

        public void ExGetDiscValue(FTransDynamicData rowData)
        {
            // The discount rules are the same as GetDiscValue, applied to the Ex columns. User id
            // 1 may give up to 99 and other users up to _userMaxDiscRate. An over-limit rate
            // resets ExDiscRate, and a zero rate clears ExDisc.
            decimal discRate = rowData.GetDecimalTValue(FColumnNames.ExDiscRate.ToString());
            if (discRate != 0)
            {
                if (LoginUserSession._userId == 1)
                {
                    if (discRate <= 99)
                    {
                        rowData.AssignKeyValue(FColumnNames.ExDisc.ToString(), (rowData.GetDecimalTValue(FColumnNames.ExGross.ToString()) * discRate / 100));
                    }
                    else
                    {
                        rowData.AssignKeyValue(FColumnNames.ExDiscRate.ToString(), decimal.Zero);
                    }
                }
                else
                {
                    if (discRate <= LoginUserSession._userMaxDiscRate)
                    {
                        rowData.AssignKeyValue(FColumnNames.ExDisc.ToString(), (rowData.GetDecimalTValue(FColumnNames.ExGross.ToString()) * discRate / 100));
                    }
                    else
                    {
                        rowData.AssignKeyValue(FColumnNames.ExDiscRate.ToString(), decimal.Zero);
                    }
                }
            }
            else
            {
                if (rowData.GetDecimalTValue(FColumnNames.ExDisc.ToString()) != 0)
                    rowData.AssignKeyValue(FColumnNames.ExDisc.ToString(), decimal.Zero);

            }

        }

        public void ExGetGMDValue(FTransDynamicData rowData)
        {
            decimal Gross = rowData.GetDecimalTValue(FColumnNames.ExGross.ToString());
            decimal Disc = rowData.GetDecimalTValue(FColumnNames.ExDisc.ToString());
            // Exchange lines have no additional discount, so ExGMD is just ExGross minus ExDisc.
            // For example, 900 and 90 give 810.
            decimal GMD = Gross - Disc;
            rowData.AddMemberToDict(FColumnNames.ExGMD.ToString(), FDataTypes.Decimal.ToString(), GMD);
        }

        public void ExGetAssasbleValue(FTransDynamicData rowData, bool inclusive)
        {
            if (inclusive)
            {
                // These three are always zero, so the inclusive divisor is just 100 plus the three
                // rates.
                decimal addlDiscRate = 0, dgGrossDiscAmountDiscRate = 0, disc = 0;

                // Example: ExGMD 1180 with ExCGSTRate 9 and ExSGSTRate 9 gives ExAV 1000. The
                // value stays unrounded until ExGetTaxesCalculation.
                rowData.AssignKeyValue(FColumnNames.ExAV.ToString(), (((rowData.GetDecimalTValue(FColumnNames.ExGMD.ToString()) * (100)) / ((100) + (rowData.GetDecimalTValue(FColumnNames.ExCGSTRate.ToString()) + (rowData.GetDecimalTValue(FColumnNames.ExCGSTRate.ToString()) * (addlDiscRate + dgGrossDiscAmountDiscRate) / 100) + rowData.GetDecimalTValue(FColumnNames.ExSGSTRate.ToString()) + rowData.GetDecimalTValue(FColumnNames.ExIGSTRate.ToString()) + disc)))));
            }
            else
                rowData.AssignKeyValue(FColumnNames.ExAV.ToString(), rowData.GetDecimalTValue(FColumnNames.ExGMD.ToString()));

        }


        public void ExGetTaxesCalculation(FTransDynamicData rowData, bool inclusive)
        {
            // The taxes are computed from the unrounded ExAV left by ExGetAssasbleValue, and each
            // is rounded to 2 places.
            decimal AV = rowData.GetDecimalTValue(FColumnNames.ExAV.ToString());
            rowData.AssignKeyValue(FColumnNames.ExSGST.ToString(), Math.Round((AV * rowData.GetDecimalTValue(FColumnNames.ExSGSTRate.ToString())) / 100, 2));
            rowData.AssignKeyValue(FColumnNames.ExCGST.ToString(), Math.Round((AV * rowData.GetDecimalTValue(FColumnNames.ExCGSTRate.ToString())) / 100, 2));
            rowData.AssignKeyValue(FColumnNames.ExIGST.ToString(), Math.Round((AV * rowData.GetDecimalTValue(FColumnNames.ExIGSTRate.ToString())) / 100, 2));
            if (inclusive)
            {
                // When inclusive, ExAV is adjusted so that ExAV plus the rounded taxes equals
                // ExQty * ExRate − ExDisc.
                decimal Disc = rowData.GetDecimalTValue(FColumnNames.ExQty.ToString()) * rowData.GetDecimalTValue(FColumnNames.ExRate.ToString()) - rowData.GetDecimalTValue(FColumnNames.ExDisc.ToString()) - (AV + rowData.GetDecimalTValue(FColumnNames.ExCGST.ToString()) + rowData.GetDecimalTValue(FColumnNames.ExSGST.ToString()) + rowData.GetDecimalTValue(FColumnNames.ExIGST.ToString()));
                // The local named Disc holds the rounding gap, not a discount. Example: ExQty 1,
                // ExRate 100 and ExDisc 0 at 9% + 9% give ExAV 84.7457… and taxes of 7.63 each.
                // The gap is −0.0057…, so ExAV becomes 84.74 and ExNet 100.00.
                rowData.AssignKeyValue(FColumnNames.ExAV.ToString(), Math.Round(AV + Disc, 2));
                rowData.AssignKeyValue(FColumnNames.ExNet.ToString(), Math.Round(+rowData.GetDecimalTValue(FColumnNames.ExAV.ToString()) +
                                                                                  rowData.GetDecimalTValue(FColumnNames.ExCGST.ToString()) +
                                                                                  rowData.GetDecimalTValue(FColumnNames.ExSGST.ToString()) +
                                                                                  rowData.GetDecimalTValue(FColumnNames.ExIGST.ToString()), 2));
            }
            else
            {
                // In the exclusive case ExAV is only rounded, and ExNet adds the three taxes to
                // the unrounded AV before rounding the sum.
                rowData.AssignKeyValue(FColumnNames.ExAV.ToString(), Math.Round(AV, 2));
                rowData.AssignKeyValue(FColumnNames.ExNet.ToString(), Math.Round(AV +
                                                                                rowData.GetDecimalTValue(FColumnNames.ExCGST.ToString()) +
                                                                                rowData.GetDecimalTValue(FColumnNames.ExSGST.ToString()) +
                                                                                rowData.GetDecimalTValue(FColumnNames.ExIGST.ToString()), 2));
            }
        }

        public void ExGetNetValue(FTransDynamicData rowData, string av, string net)
        {
            // Writes the decimal value of column av into column net unchanged.
            rowData.AssignKeyValue(net, rowData.GetDecimalTValue(av));
        }

        public void ExGetSalesProductTaxes(FTransDynamicData rowData, FTransDynamicData headerData)
        {
            // Looks up the exchange product's tax row by the header's TaxClass and Date, but only
            // to choose accounts. The Ex rate columns are read here, never written.
            long productId = rowData.GetCMDTValue(FColumnNames.ExProduct.ToString()).Id;
            long taxClassId = headerData.GetCMDTValue(FColumnNames.TaxClass.ToString()).Id;
            if (productId > 0 && taxClassId > 0)
            {

                DataTable taxesList = new LandevelTransHelper().GetMSTTaxesData(taxClassId, productId, headerData.GetDateyyyyMMddTValue(FColumnNames.Date.ToString()));
                // When the product, class, tax row or cached rate is missing, the method returns
                // without changing anything, since there is no zeroing branch here.
                if (taxesList != null && taxesList.Rows.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
                {
                    List<TaxRatesData> ratesDataList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxesList.Rows[0]["TaxRateId"])).ToList();
                    if (ratesDataList.Count > 0)
                    {
                        TaxRatesData ratesData = ratesDataList[0];
                        if (ratesData.DoesNotPostToSalesAccount)
                        {
                            // With DoesNotPostToSalesAccount set, the sales ledger ids go to all
                            // three account columns, tagged as Account data.
                            rowData.AddMemberToDict(FColumnNames.CGSTAccount.ToString(), FDataTypes.Account.ToString(), new CommonMstData(ratesData.ServiceTaxAccountIdForSales, String.Empty));
                            rowData.AddMemberToDict(FColumnNames.SGSTAccount.ToString(), FDataTypes.Account.ToString(), new CommonMstData(ratesData.VATAccountIdForSales, String.Empty));
                            rowData.AddMemberToDict(FColumnNames.IGSTAccount.ToString(), FDataTypes.Account.ToString(), new CommonMstData(ratesData.CSTAccountIdForSales, String.Empty));
                        }
                        else
                        {
                            // Otherwise, a tax with a positive Ex rate posts to the header
                            // ExSalesAccount's Id, and zero-rate taxes keep their existing
                            // account.
                            if (rowData.GetDecimalTValue(FColumnNames.ExCGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.CGSTAccount.ToString(), FDataTypes.Account.ToString(), headerData.GetCMDTValue(FColumnNames.ExSalesAccount.ToString()).Id);
                            if (rowData.GetDecimalTValue(FColumnNames.ExSGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.SGSTAccount.ToString(), FDataTypes.Account.ToString(), headerData.GetCMDTValue(FColumnNames.ExSalesAccount.ToString()).Id);
                            if (rowData.GetDecimalTValue(FColumnNames.ExIGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.IGSTAccount.ToString(), FDataTypes.Account.ToString(), headerData.GetCMDTValue(FColumnNames.ExSalesAccount.ToString()).Id);
                        }
                    }
                }
            }
        }

        #endregion

        public void AssignCDLedgerContraAccount(FTransDynamicData rowData)
        {
            // The contra account is copied only when its Id is positive, so an empty contra leaves
            // CDLedgerContraAccount unchanged.
            if (rowData.GetCMDTValue(FColumnNames.CDContraAccount.ToString()).Id > 0)
            {
                rowData.AssignKeyValue(FColumnNames.CDLedgerContraAccount.ToString(), rowData.GetCMDTValue(FColumnNames.CDContraAccount.ToString()));
            }
        }


        #endregion

        public string GetMSTPLUCode(long productId)
        {
            // Returns the Pin column from dbo.RoomReservation for the row whose BranchId equals
            // the given id, as the single text result of GetResultFromDB.
            string query = @"select Pin as PLUCode from dbo.RoomReservation where BranchId = " + productId.ToString();
            return new GetDataBaseResultHelper().GetResultFromDB(query);
        }

        public string GetBarcodeIdOfPLUCode(string barcode)
        {
            // A null barcode is treated as empty, and single quotes are doubled so the value stays
            // inside the SQL string literal. The result is the BarcodeId as text.
            string query = @"select BarcodeId From dbo.FBarcodeMst where Barcode = '" + (barcode ?? string.Empty).Replace("'", "''") + "'";
            return new GetDataBaseResultHelper().GetResultFromDB(query);
        }
    }
}
