/*
 * Adds a scanned barcode to the body grid of a sales transaction. BarcodeAddingProcess checks the
 * header's bin and barcode and then looks the barcode up by query. When rows come back,
 * BodyRowsAddingProcess either raises the quantity of a matching body row or builds new rows
 * through BodyFillingProcessByBarcode. When the lookup is empty, SplitableBarcodeProcess splits
 * the barcode into a code and a quantity by the configured lengths and tries again with those.
 * Scheme and offer application follows each quantity change on these paths, and the free-product
 * controls supply gift rows. StaticBarcodeProcess is a separate path that matches on product id
 * and code alone and applies no schemes.
 */
#region NameSpaces

using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.InfinitySchemes;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
#endregion

namespace ZensaTro.Transactions
{
    public partial struct SIBarcodeAddingProcess
    {
        #region Private Data Member Variables

        /// <summary>
        /// Helper for the grid's body data: it supplies the body rows and column dictionary, adds
        /// new rows and refreshes the summary after each scan.
        /// </summary>
        FIDevExpHelper _dexHelp;
        /// <summary>
        /// Its gift data source is read when a product-based free-product offer applies;
        /// freePrBrandUC's source is used for both brand- and category-based offers.
        /// </summary>
        internal FISchemesFreeProductUC freePrUC;
        internal FISchemesFreeProductBrandUC freePrBrandUC;
        FICustomWindow SptblWin;

        #endregion

        #region Public Methods

        #region Splitable Weight Barcode Product Determination

        /// <summary>
        /// Returns stock in one bin for one barcode, with its rate, token and attribute values as
        /// of a date, by running a single SQL batch. Stages are written to temp tables, joined, and
        /// the tables are dropped.
        /// </summary>
        private DataTable GetBarcodeData(string barcode, long binId, string date)
        {
            // Doubling single quotes keeps each value inside its quoted SQL literal when it is
            // concatenated into the batch.
            if (barcode != null) barcode = barcode.Replace("'", "''");
            if (date != null) date = date.Replace("'", "''");
            // Each rate-type table gives at most one row, the one with the latest EFD not after
            // the date. Rates, token and attributes are inner-joined, so a barcode missing any of
            // them returns no rows. WSP is left-joined, so a missing WSP only comes back as null.
            string queryStr = @" Select top(1) BarcodeId as BarcodeId, MRP as MRP, RSP as RSP, RSPDiscRate as RSPDiscRate " + Environment.NewLine
+ @" into #tempBRates From dbo.FBRates a  " + Environment.NewLine
+ @" Where dbo.GetBarcodeName(a.BarcodeId)  IN('" + barcode + @"')  " + Environment.NewLine
+ @" And a.EFD <=('" + date + "') " + Environment.NewLine
+ @" Order by a.EFD desc  " + Environment.NewLine
+ @" Select top(1) BarcodeId as BarcodeId, TokenAmt as TokenAmt, TokenRate as TokenRate " + Environment.NewLine
+ @" into #tempToken From dbo.FBToken a " + Environment.NewLine
+ @" Where dbo.GetBarcodeName(a.BarcodeId)  IN('" + barcode + @"')  " + Environment.NewLine
+ @" And a.EFD <=('" + date + "') " + Environment.NewLine
+ @" Order by a.EFD desc  " + Environment.NewLine
+ @" Select top(1) BarcodeId as BarcodeId,WSP as WSP " + Environment.NewLine
+ @" into #tempWSP From dbo.FBWSP a  " + Environment.NewLine
+ @" Where dbo.GetBarcodeName(a.BarcodeId)  IN('" + barcode + @"')  " + Environment.NewLine
+ @" And a.EFD <=('" + date + "') " + Environment.NewLine
+ @" Order by a.EFD desc  " + Environment.NewLine
+ @" Select top(1)  * " + Environment.NewLine
+ @" into #tempAttribute From dbo.FBarcodeAttributes a  " + Environment.NewLine
+ @" Where dbo.GetBarcodeName(a.BarcodeId)  IN('" + barcode + @"')  " + Environment.NewLine
+ @" select fb.ProductId  as ProductId,fb.Barcode as Barcodes,fb.BarcodeId as BarcodeId,1 as Qty,fc.Qty as BalQty,br.RSP as Rate,  " + Environment.NewLine
+ @" br.RSPDiscRate as DiscRate, br.MRP as MRP,bt.TokenAmt as TokenAmt, bt.TokenRate as TokenRate, bw.WSP as WSP, " + Environment.NewLine
+ @" ba.BrandId as BrandId,ba.CategoryId as CategoryId,ba.SubCategoryId as SubCategoryId,ba.TypeId as TypeId, " + Environment.NewLine
+ @" ba.ColourId as ColourId,ba.SizeId as SizeId,ba.PartNo2 as PartNo2 " + Environment.NewLine
+ @" from dbo.FCurrentStock fc  " + Environment.NewLine
 + @" join #tempBRates br on fc.BarcodeId = br.BarcodeId " + Environment.NewLine
 + @" join #tempToken bt on bt.BarcodeId = br.BarcodeId " + Environment.NewLine
 + @" join #tempAttribute ba on bt.BarcodeId = ba.BarcodeId  " + Environment.NewLine
 + @" left join #tempWSP bw on fc.BarcodeId = bw.BarcodeId " + Environment.NewLine
 + @" join dbo.FBarcodeMst fb on fc.BarcodeId = fb.BarcodeId  " + Environment.NewLine
 + @" where fb.Barcode= '" + barcode + @"' " + Environment.NewLine
 + @" and fc.BinId = " + binId.ToString() + Environment.NewLine
 + @" drop table #tempAttribute " + Environment.NewLine
 + @" drop table #tempBRates " + Environment.NewLine
 + @" drop table #tempToken " + Environment.NewLine
 + @" drop table #tempWSP";
            // The caller gets the table the helper returns; a barcode with no stock row in the
            // given bin yields no rows.
            var dt = new GetDataBaseResultHelper().GetDataTableByQuery(queryStr);
            return dt;
        }

        /// <summary>
        /// Barcode Adding Process
        /// </summary>
        /// <param name="configData">Configuration Data</param>
        /// <param name="columnData">Barcode Column Properties Data</param>
        internal void BarcodeAddingProcess(TalleTor.DataModel.TransColumnPropertiesData columnData, FTransFeaturesData configData, int menuItemId, string transTypeName, SMSchemesTypes _sms, List<Dictionary<string, object>> spDictlist)
        {
            string barcode = string.Empty;
            // EAN takes precedence; PLU is read only when EAN is null or empty.
            barcode = configData._headerData.GetStringTValue(FCols.EAN.ToString());
            if (string.IsNullOrEmpty(barcode))
                barcode = configData._headerData.GetStringTValue(FCols.PLU.ToString());

            long binId = configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id;

            // Formats the event date as yyyy-MM-dd, a date-only string with no time part.
            string date = configData._headerData.GetDateTimeTValue(FCols.EvtDt.ToString()).ToString("yyyy-MM-dd");
            // The bin is checked before the barcode, so with both missing only the storage-bin
            // message is shown.
            if (binId > 0)
            {
                if (!string.IsNullOrEmpty(barcode))
                {
                    // splitQty stays zero on this path, so each call below passes false for the
                    // split flag.
                    decimal splitQty = 0;
                    if (TalleTor.Constants.LoginUserOptions.EnableItemWiseRateInSM)
                    {
                        // With item-wise rates enabled, the lookup is built from the barcode and
                        // the header's bin id. Otherwise, below, a query configured for this
                        // transaction type and menu item is filled from the header values.
                        string queryStr = new SMTransQuerysHelper().GetProductBarcodeDataFromMastersForSalesScanningQuery(barcode, configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id);
                        DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(queryStr);

                        // The order of the fallbacks: found rows go to the body; an empty result
                        // goes to splitable decoding only if a split configuration was passed;
                        // otherwise an error is shown.
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            BodyRowsAddingProcess(dt, configData, _sms, splitQty > 0 ? true : false);
                        }
                        else if (spDictlist != null && spDictlist.Count > 0)
                        {
                            SplitableBarcodeProcess(configData, _sms, spDictlist, barcode, splitQty);
                        }
                        else
                            new CustomMessageBox(MessageType.Error, "Barcode invalid or sold.").ShowDialog();
                    }
                    else
                    {
                        // The stored query text is looked up by transaction type name and menu
                        // item id; ReplaceValuesAndExecuteQuery fills in header values before it
                        // runs.
                        string queryStr = new GetLandevelQueiresHelper().GetLandevelQueriesData(transTypeName, menuItemId);
                        var dt = new GetLandevelQueiresHelper().ReplaceValuesAndExecuteQuery(queryStr, configData._headerData);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            BodyRowsAddingProcess(dt, configData, _sms, splitQty > 0 ? true : false);
                        }
                        else if (spDictlist != null && spDictlist.Count > 0)
                        {
                            SplitableBarcodeProcess(configData, _sms, spDictlist, barcode, splitQty);
                        }
                        else
                        {
                            new CustomMessageBox(MessageType.Error, "Barcode invalid or sold.").ShowDialog();
                        }
                    }
                }
                else new CustomMessageBox(MessageType.Error, "Barcode should not be empty.").ShowDialog();
            }
            else new CustomMessageBox(MessageType.Error, "StorageBin should not be empty.").ShowDialog();
        }
        /// <summary>
        /// Merges the first row of the lookup result into the body grid or adds new rows, then
        /// recalculates all rows and the summary. issplitQty true means the quantity already came
        /// from a split barcode, so the weight window is skipped.
        /// </summary>
        public void BodyRowsAddingProcess(DataTable dt, FTransFeaturesData configData, SMSchemesTypes _sms, bool issplitQty)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                // The body definition supplies the column list and the data source key used by
                // every later step here.
                var bfd = new TalleTor.LandevelDesigner.LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);

                var bodyDS = _dexHelp.GetBodyDataSource(bfd);

                // An empty or missing body source skips matching and goes straight to adding new
                // rows.
                if (bodyDS != null && bodyDS.Count > 0)
                {
                    string productId = string.Empty;
                    string barcodes = string.Empty;
                    string brandid = string.Empty;
                    string categoryId = string.Empty;
                    string subCatId = string.Empty;
                    string typeId = string.Empty;
                    string colorid = string.Empty;
                    string sizeId = string.Empty;
                    string partNo2 = string.Empty;
                    string styleNo = string.Empty;
                    string designNo = string.Empty;
                    int ProdctType = 0;
                    // Only row 0 is read for matching. The table must carry ProductId,
                    // IsSerialNoProduct, BrandId, CategoryId, SubCategoryId, TypeId, ColourId,
                    // SizeId, PartNo, StyleNo, DesignNo and either PLU/EAN or Barcodes, because
                    // the DataRow name indexer throws for a missing column.
                    if (dt.Rows[0]["ProductId"].ToString() != null) productId = dt.Rows[0]["ProductId"].ToString();
                    if (dt.Rows[0]["IsSerialNoProduct"].ToString() != null) ProdctType = Convert.ToInt32(dt.Rows[0]["IsSerialNoProduct"]);

                    // On this branch the barcode to match is taken from the PLU or EAN column
                    // according to the session's IsPLUASBarcode setting. On the other branch it
                    // comes from the Barcodes column.
                    if (((TalleTor.Constants.LoginUserOptions.EnableItemWiseRateInSM) && (ProdctType == Convert.ToInt32(BarcodeTypeId.NonSerialProduct)
                        || ProdctType == Convert.ToInt32(BarcodeTypeId.ProductCheckDigit) || ProdctType == Convert.ToInt32(BarcodeTypeId.SplitableProduct))))
                    {
                        if (TalleTor.Constants.LoginUserSession.IsPLUASBarcode)
                            barcodes = dt.Rows[0]["PLU"].ToString();
                        else
                            barcodes = dt.Rows[0]["EAN"].ToString();
                    }
                    else
                    {
                        if (dt.Rows[0]["Barcodes"].ToString() != null) barcodes = dt.Rows[0]["Barcodes"].ToString();
                    }
                    if (dt.Rows[0]["BrandId"].ToString() != null) brandid = dt.Rows[0]["BrandId"].ToString();
                    if (dt.Rows[0]["CategoryId"].ToString() != null) categoryId = dt.Rows[0]["CategoryId"].ToString();
                    if (dt.Rows[0]["SubCategoryId"].ToString() != null) subCatId = dt.Rows[0]["SubCategoryId"].ToString();
                    if (dt.Rows[0]["TypeId"].ToString() != null) typeId = dt.Rows[0]["TypeId"].ToString();
                    if (dt.Rows[0]["ColourId"].ToString() != null) colorid = dt.Rows[0]["ColourId"].ToString();
                    if (dt.Rows[0]["SizeId"].ToString() != null) sizeId = dt.Rows[0]["SizeId"].ToString();
                    if (dt.Rows[0]["PartNo"].ToString() != null) partNo2 = dt.Rows[0]["PartNo"].ToString();
                    if (dt.Rows[0]["StyleNo"].ToString() != null) styleNo = dt.Rows[0]["StyleNo"].ToString();
                    if (dt.Rows[0]["DesignNo"].ToString() != null) designNo = dt.Rows[0]["DesignNo"].ToString();
                    // A body row merges only when product, barcode, brand, category, subcategory,
                    // type, colour, size, part number, style and design all match as strings and
                    // its quantity is above zero. Any difference, for example a different size id,
                    // adds a new row instead.
                    List<FTransDynamicData> rowData = bodyDS.Where(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id.ToString().Equals(productId)
                        && x.GetDecimalTValue(FCols.Qty.ToString()) > 0 && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(barcodes)
                        && x.GetCMDTValue(FCols.BrandId.ToString()).Id.ToString().Equals(brandid)
                        && x.GetCMDTValue(FCols.CategoryId.ToString()).Id.ToString().Equals(categoryId)
                        && x.GetCMDTValue(FCols.SubCategoryId.ToString()).Id.ToString().Equals(subCatId)
                        && x.GetCMDTValue(FCols.TypeId.ToString()).Id.ToString().Equals(typeId) && x.GetCMDTValue(FCols.ColourId.ToString()).Id.ToString().Equals(colorid)
                        && x.GetCMDTValue(FCols.SizeId.ToString()).Id.ToString().Equals(sizeId) && x.GetStringTValue(FCols.PartNo2.ToString()).Equals(partNo2)
                        && x.GetStringTValue(FCols.StyleNo.ToString()).Equals(styleNo) && x.GetStringTValue(FCols.DesignNo.ToString()).Equals(designNo)).ToList();
                    if (rowData != null && rowData.Count() > 0)
                    {
                        decimal existqty = Convert.ToDecimal(rowData[0].GetEditTValue(FCols.Qty.ToString()));
                        decimal currentQty = rowData[0].GetDecimalTValue(FCols.Qty.ToString());
                        // A check-digit product that was not reached through a split barcode asks
                        // for its weight in a window. On OK, the entered quantity is added to the
                        // row's current quantity; on cancel the row is unchanged. This branch does
                        // not rerun schemes.
                        if (ProdctType == Convert.ToInt32(BarcodeTypeId.ProductCheckDigit) && !issplitQty)
                        {
                            using (var wind = new SMSplitableProductWeightWindow(rowData[0]))
                            {
                                if (wind.cwin.OKClicked)
                                {
                                    // Example: current quantity 1.5, window quantity 0.75, new
                                    // quantity 2.25.
                                    rowData[0].AssignKeyValue(FCols.Qty.ToString(), currentQty + wind._configData._headerData.GetDecimalTValue(FCols.Qty.ToString()));
                                }
                            }
                        }
                        else
                        {
                            // Adds the lookup's Qty, for example 2 + 1 = 3, then reapplies
                            // schemes, since offers depend on quantity.
                            rowData[0].AssignKeyValue(FCols.Qty.ToString(), currentQty + Convert.ToDecimal(dt.Rows[0]["Qty"]));
                            SchemesProcess(rowData[0], _sms, configData);
                        }
                    }
                    else
                    {
                        // No existing row matched, so all rows of the table are added as new body
                        // rows.
                        BodyFillingProcessByBarcode(dt, bfd, configData, _sms, issplitQty);
                    }
                }
                else
                {
                    BodyFillingProcessByBarcode(dt, bfd, configData, _sms, issplitQty);
                }

                // Runs after either the merge or the add, so every row's calculated values and the
                // summary reflect the change.
                new SMCalculationHelper().SMCalculationsForAllRows(bfd, configData._headerData, false, true, true, false);

                _dexHelp.UpdateBodySummaryData(bfd);
            }
        }

        /// <summary>
        /// Adds a static barcode by looking up its product id and code. A matching body row gains 1
        /// in quantity; otherwise a new row with quantity 1 is created; an empty lookup shows an
        /// error.
        /// </summary>
        public void StaticBarcodeProcess(string barcode, FTransFeaturesData configData)
        {
            string queryStr = new SMTransQuerysHelper().GetStaticBarcodeProdcutIdQuery(barcode);
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(queryStr);

            if (dt != null && dt.Rows.Count > 0)
            {
                var bfd = new TalleTor.LandevelDesigner.LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);

                var bodyDS = _dexHelp.GetBodyDataSource(bfd);

                if (bodyDS != null && bodyDS.Count > 0)
                {
                    // Matching uses only product id and the lookup's Code compared with the row's
                    // Barcodes value, and reads row 0 of the lookup.
                    var rowData = bodyDS.Where(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id.ToString().Equals(dt.Rows[0]["ProductId"].ToString()) && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(dt.Rows[0]["Code"].ToString())).ToList();
                    if (rowData != null && rowData.Count() > 0)
                    {
                        // Only the changed row is recalculated here, not the whole body.
                        rowData[0].AssignKeyValue(FCols.Qty.ToString(), rowData[0].GetDecimalTValue(FCols.Qty.ToString()) + 1);
                        new SMCalculationHelper().SMCalculations(rowData[0], configData._headerData, false, true, false, true);
                    }
                    else
                    {
                        StaticBarcodeAddingToBody(configData, dt.Rows[0]["ProductId"].ToString(), dt.Rows[0]["Code"].ToString());
                    }
                }
                else
                {
                    StaticBarcodeAddingToBody(configData, dt.Rows[0]["ProductId"].ToString(), dt.Rows[0]["Code"].ToString());
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Barcode invalid or sold.").ShowDialog();
            }
        }
        /// <summary>
        /// Builds a new body row from the body's default values with product id, quantity 1 and the
        /// code as barcode, calculates it and appends it to the grid source.
        /// </summary>
        private void StaticBarcodeAddingToBody(FTransFeaturesData configData, string productId, string productCode)
        {
            var bfd = new TalleTor.LandevelDesigner.LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);

            // Default values come from the body column dictionary, so the new row carries every
            // body column before specific values are set.
            var defDict = new GarlaRex.Helpers.FV2DesignerHelper().GetDefaultDictionary(_dexHelp.GetBodyDict(bfd));
            FTransDynamicData rowData = new FTransDynamicData(defDict);
            rowData.AssignKeyValue(FCols.ProductId.ToString(), productId);

            rowData.AssignKeyValue(FCols.Qty.ToString(), 1);

            List<PrivoLia.CommonMstData> commonDatasource = new List<PrivoLia.CommonMstData>();
            PrivoLia.CommonMstData comData = new PrivoLia.CommonMstData();
            // The barcode list entry's Id is the product id, not a barcode id; a product id that
            // is not numeric makes Convert.ToInt64 throw.
            comData.Id = Convert.ToInt64(productId);
            comData.Name = productCode;
            commonDatasource.Add(comData);
            rowData.AssignKeyValue(FCols.Barcodes.ToString(), comData.Name);
            // The single-entry list is stored beside the Barcodes text, the same pairing
            // BodyFillingProcessByBarcode builds.
            rowData.AddMemberToDict(FCols.BarcodesFTransCMData.ToString(), FDataTypes.CMDataList.ToString(), commonDatasource);
            // This call passes true as the first flag, while the increment path in
            // StaticBarcodeProcess passes false.
            new SMCalculationHelper().SMCalculations(rowData, configData._headerData, true, true, true, false);
            _dexHelp.AddItemsToSource(bfd, rowData);
        }

        #endregion

        #region Final Body Adding

        /// <summary>
        /// Turns every row of the lookup table into a new body row. Values are copied by column
        /// mapping, the barcode list is built, weight is asked for when needed, and schemes are
        /// applied before each row is appended.
        /// </summary>
        public void BodyFillingProcessByBarcode(DataTable dt, GarlaRex.Rules.BFD bfd, FTransFeaturesData configData, SMSchemesTypes _sms, bool isSplitqty)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // A fresh default dictionary is requested for each table row before the new
                    // body row is built.
                    var defDict = new GarlaRex.Helpers.FV2DesignerHelper().GetDefaultDictionary(_dexHelp.GetBodyDict(bfd));
                    FTransDynamicData rowData = new FTransDynamicData(defDict);

                    // Seeds these four keys with 0 so the row has them even when the query returns
                    // no such column. Type and BarcodeId are read later in this loop.
                    rowData.AddMemberToDict(FCols.BarcodeId.ToString(), FDataTypes.DNumeric.ToString(), 0);
                    rowData.AddMemberToDict(FCols.DiscAmount.ToString(), FDataTypes.DNumeric.ToString(), 0);
                    rowData.AddMemberToDict(FCols.Type.ToString(), FDataTypes.DNumeric.ToString(), 0);
                    rowData.AddMemberToDict(FCols.IsQtyDisc.ToString(), FDataTypes.DDecimal.ToString(), 0);
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        DataColumn dataColumn = dt.Columns[j];

                        // With an empty body column list no table values are copied, and the row
                        // keeps its defaults and seeded zeros.
                        if (bfd.bodyColsList.Count() > 0)
                        {
                            // A table column whose name matches a body column's TableColumnName is
                            // stored under that body column's name, converted to string.
                            var associatedBodyData = bfd.bodyColsList.Where(x => x.TableColumnName.Equals(dataColumn.ColumnName)).ToArray();
                            if (associatedBodyData != null && associatedBodyData.Count() > 0)
                                rowData.AssignKeyValue(associatedBodyData[0].ColumnName, dt.Rows[i][dataColumn].ToString());
                            else
                            {
                                // With item-wise rates on, PLU or EAN is also copied into Barcodes
                                // according to IsPLUASBarcode.
                                if ((TalleTor.Constants.LoginUserOptions.EnableItemWiseRateInSM) && (dataColumn.ColumnName == "PLU"))
                                {
                                    if (TalleTor.Constants.LoginUserSession.IsPLUASBarcode)
                                        rowData.AssignKeyValue(FCols.Barcodes.ToString(), dt.Rows[i][dataColumn]);
                                }
                                else if ((TalleTor.Constants.LoginUserOptions.EnableItemWiseRateInSM) && (dataColumn.ColumnName == "EAN"))
                                {
                                    if (!TalleTor.Constants.LoginUserSession.IsPLUASBarcode)
                                        rowData.AssignKeyValue(FCols.Barcodes.ToString(), dt.Rows[i][dataColumn]);
                                }
                                else if ((TalleTor.Constants.LoginUserOptions.EnableItemWiseRateInSM) && (dataColumn.ColumnName == "Barcodes"))
                                {
                                    // Type is read from the row as filled so far, so this copy
                                    // happens only if Type is 6 and the Type column came before
                                    // Barcodes in the table.
                                    if (rowData.GetIntTValue(FCols.Type.ToString()) == 6)
                                        rowData.AssignKeyValue(FCols.Barcodes.ToString(), dt.Rows[i][dataColumn]);
                                }

                                // Every unmapped column is also stored under its own name, so
                                // values such as Type remain readable on the row later.
                                rowData.AssignKeyValue(dataColumn.ColumnName, dt.Rows[i][dataColumn]);
                            }
                        }
                    }
                    // SchemesCategories is set from the header's storage bin value.
                    rowData.AssignKeyValue(FCols.SchemesCategories.ToString(), configData._headerData.GetCMDTValue(FCols.StorageBins.ToString()));
                    // Purchase cost is computed only if the body defines a PCost column, from the
                    // row's Rate and PDiscPerQty.
                    if (rowData._MyDict.ContainsKey(SMColsNames.PCost.ToString()))
                    {
                        new SMTransHelper().CalculatePCost(rowData, rowData.GetDecimalTValue(FCols.Rate.ToString()), rowData.GetDecimalTValue(SMColsNames.PDiscPerQty.ToString()), configData);
                    }
                    List<PrivoLia.CommonMstData> commonDatasource = new List<PrivoLia.CommonMstData>();
                    PrivoLia.CommonMstData comData = new PrivoLia.CommonMstData();
                    // The barcode list entry pairs BarcodeId with the Barcodes text; both fall
                    // back to the seeded or default values when the query lacks them.
                    comData.Id = rowData.GetIntTValue(FCols.BarcodeId.ToString());
                    comData.Name = rowData.GetStringTValue(FCols.Barcodes.ToString());
                    commonDatasource.Add(comData);
                    rowData.AddMemberToDict(FCols.BarcodesFTransCMData.ToString(), FDataTypes.CMDataList.ToString(), commonDatasource);

                    // For a check-digit type not reached through a split barcode, the weight
                    // window sets the quantity, replacing it rather than adding to it. On cancel
                    // the copied quantity stays.
                    if (rowData.GetIntTValue(FCols.Type.ToString()) == Convert.ToInt32(BarcodeTypeId.ProductCheckDigit) && !isSplitqty)
                    {
                        using (var wind = new SMSplitableProductWeightWindow(rowData))
                        {
                            if (wind.cwin.OKClicked) rowData.AssignKeyValue(FCols.Qty.ToString(), wind._configData._headerData.GetDecimalTValue(FCols.Qty.ToString()));
                        }
                    }
                    // Schemes run before the row is added to the grid source, so free-product rows
                    // they add are appended first.
                    SchemesProcess(rowData, _sms, configData);
                    _dexHelp.AddItemsToSource(bfd, rowData);

                }
            }
        }

        #endregion

        #region Splitable Barcode Process

        /// <summary>
        /// Splits an unmatched barcode into a code and quantity with the split configuration, then
        /// looks the code up with that quantity and feeds the result to BodyRowsAddingProcess.
        /// </summary>
        private void SplitableBarcodeProcess(FTransFeaturesData configData, SMSchemesTypes _sms, List<Dictionary<string, object>> spDictlist, string barcode, decimal splitQty)
        {
            // An empty dictionary, which covers any parse failure, ends here with an error
            // message.
            Dictionary<string, object> qtyBarcode = SetSMSplitableBarcodeConfigurationXElementForQty(spDictlist, barcode);
            if (qtyBarcode != null && qtyBarcode.Count > 0)
            {
                string code = string.Empty;
                // The configuration's VariableName values must be SKU and Qty, since these
                // indexers throw KeyNotFoundException for other names.
                code = qtyBarcode["SKU"].ToString();
                splitQty = Convert.ToDecimal(qtyBarcode["Qty"]);
                // A zero quantity becomes 1, so a barcode whose quantity digits are all zero still
                // adds one unit.
                if (splitQty == 0)
                    splitQty = 1;
                // An empty code, as from a first-part Length of 0, ends silently with no message.
                if (!string.IsNullOrEmpty(code))
                {
                    string queryStr = new SMTransQuerysHelper().GetSplitableBarcodebyCodeQuery(code, splitQty);
                    DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(queryStr);

                    // The split flag passed on is true for any positive quantity, which keeps the
                    // weight window from opening.
                    if (dt != null && dt.Rows.Count > 0)
                        BodyRowsAddingProcess(dt, configData, _sms, splitQty > 0 ? true : false);
                    else
                        new CustomMessageBox(MessageType.Error, "Barcode invalid or sold.").ShowDialog();
                }
            }
            else
                new CustomMessageBox(MessageType.Error, "Barcode invalid or sold.").ShowDialog();
        }

        /// <summary>
        /// Splits a barcode by two configured parts: the first Length characters form the code, and
        /// the next Length characters of the second part are read as a number divided by 1000. The
        /// result is keyed by each part's VariableName.
        /// </summary>
        public Dictionary<string, object> SetSMSplitableBarcodeConfigurationXElementForQty(List<Dictionary<string, object>> sBarcodeConfigList, string barcodeString)
        {
            try
            {
                // Exactly two configuration entries are handled; any other count returns an empty
                // dictionary.
                if (sBarcodeConfigList.Count == 2)
                {
                    string barcdoe = barcodeString;
                    // Example: with lengths 7 and 5, "2012345001500" gives prefix "2012345" and
                    // remainder "001500".
                    string prefix = barcodeString.Remove(Convert.ToInt32(sBarcodeConfigList[0]["Length"]));
                    string remainingBarocode = barcodeString.Substring(Convert.ToInt32(sBarcodeConfigList[0]["Length"]));
                    // Take stops at the end of the string, so a short remainder gives fewer
                    // digits. In the example the digits are "00150".
                    string product = new string(remainingBarocode.Take(Convert.ToInt32(sBarcodeConfigList[1]["Length"])).ToArray());
                    string prodStr = string.Empty;
                    if (product != null && product.Count() > 0)
                        prodStr = product;
                    // In the example, 150 / 1000 = 0.15. Empty or non-numeric digits make
                    // Convert.ToDecimal throw, which the catch turns into an empty dictionary.
                    decimal qty = Convert.ToDecimal(prodStr) / 1000;
                    decimal qtyDec;
                    // A value of exactly 0.001, such as digits "00001", is stored as 1 instead.
                    if (qty == Convert.ToDecimal(0.001))
                        qtyDec = 1;
                    else
                        qtyDec = qty;
                    if (sBarcodeConfigList.Count > 0)
                    {
                        // Adding both parts fails if the two VariableName values are equal; that
                        // failure also ends in the empty dictionary.
                        Dictionary<string, object> eachRow = new Dictionary<string, object>();
                        eachRow.Add(sBarcodeConfigList[0]["VariableName"].ToString(), prefix);
                        eachRow.Add(sBarcodeConfigList[1]["VariableName"].ToString(), qtyDec);

                        return eachRow;
                    }
                }
            }
            catch
            {
            }
            // Reached when the count is not 2 or any step threw, for example a barcode shorter
            // than the first Length; callers treat an empty dictionary as no match.
            return new Dictionary<string, object>();
        }

        #endregion
        #region Schemes Appliying Process


        /// <summary>
        /// Applies offers to one body row. Free-product offers come first and may add gift rows;
        /// then the four discount kinds follow in a fixed order, whether or not a free offer
        /// applied.
        /// </summary>
        private void SchemesProcess(FTransDynamicData rowData, SMSchemesTypes _sms, FTransFeaturesData configData)
        {
            bool isBreak = false;
            string offroduct = string.Empty;
            int prodCatId = 0;

            // Product, quantity, barcode, brand and category are read from the row, so the
            // quantity must be final before this call.
            long prodid = rowData.GetCMDTValue(FCols.ProductId.ToString()).Id;
            decimal qty = rowData.GetDecimalTValue(FCols.Qty.ToString());
            string code = rowData.GetStringTValue(FCols.Barcodes.ToString());
            long brandId = rowData.GetCMDTValue(FCols.BrandId.ToString()).Id;
            long categoryId = rowData.GetCMDTValue(FCols.CategoryId.ToString()).Id;

            // Returns true when a free-product offer applies and sets prodCatId to its offer type,
            // which selects the gift source below.
            if (ApplySchemesAndOffersForFreeProducts(prodid, qty, out isBreak, code, out offroduct, brandId, categoryId, out prodCatId, _sms, configData))
            {
                if (prodCatId == Convert.ToInt32(SchemeOffersPropertyTypes.ProductBasedOffer))
                {
                    FillingFreeProductsDataToBody(freePrUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.ProductBasedOffer), configData);
                }

                else if (prodCatId == Convert.ToInt32(SchemeOffersPropertyTypes.BrandBasedOffer))
                {
                    // Brand- and category-based offers both take gifts from freePrBrandUC; only
                    // product-based offers use freePrUC.
                    FillingFreeProductsDataToBody(freePrBrandUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.BrandBasedOffer), configData);
                }
                else if (prodCatId == Convert.ToInt32(SchemeOffersPropertyTypes.CategoryBasedOffer))
                {
                    FillingFreeProductsDataToBody(freePrBrandUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.CategoryBasedOffer), configData);
                }
            }

            // The four calls run in sequence on the same row, so each later scheme sees the values
            // the earlier ones left.
            ApplyDiscSchemes(rowData, _sms, configData);//apply Disc Schemes
            ApplyQtyBaseDiscSchemes(rowData, _sms, configData);//applyQtyBaseDisc
            ApplyComboSchemes(rowData, _sms, configData);//apply combo offers;
            ApplyFixedRateDiscSchemes(rowData, _sms, configData);
        }
        #endregion
        #endregion
    }
}
