/*
 * Turns the barcode typed into the transaction header into body grid rows, either by raising the
 * quantity of a row that already holds it or by appending new rows. BarcodeAddingProcess checks
 * the header, runs a configured query and passes its rows to BodyRowsAddingProcess; when the query
 * returns nothing it falls back to StaticBarcodeProcess, which looks the code up in the product
 * master. Each matching method chooses between incrementing an existing row and calling a filling
 * method that builds fresh rows from the query columns. The ForSR pair matches on more attributes,
 * copies customer details into the header and runs SchemesProcess on new rows. All methods go
 * through the shared _dexHelp field to reach the body data source, and the rows they touch are
 * passed to a calculation helper.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.InfinitySchemes;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using MessageType = TalleTor.LandevelEnums.MessageType;
using SchemeOffersPropertyTypes = TalleTor.LandevelEnums.SchemeOffersPropertyTypes;
using FISchemesFreeProductUC = ZensaTro.Transactions.FISchemesFreeProductUC;
using FISchemesFreeProductBrandUC = ZensaTro.Transactions.FISchemesFreeProductBrandUC;

namespace WelvoNo.Transactions
{
    public partial struct SIBarcodeAddingProcess
    {
        /// <summary>
        /// Shared body-grid helper: every method here uses it to read the body data source or
        /// column dictionary, to add rows and to refresh the body summary.
        /// </summary>
        FIDevExpHelper _dexHelp;
        /// <summary>
        /// Its _giftDataSource supplies the free items that SchemesProcess adds for the ModelOffer
        /// offer type.
        /// </summary>
        FISchemesFreeProductUC freePrUC;
        /// <summary>
        /// Its _giftDataSource supplies the free items for both the OneGetOne_Product and the
        /// OneGetOne_Brand offer types.
        /// </summary>
        FISchemesFreeProductBrandUC freePrBrandUC;
        /// <summary>
        /// Entry point for one scan. The storage bin is checked before the barcode, so when both
        /// are missing only the storage bin error is shown. transTypeName and menuItemId choose
        /// which stored query text runs.
        /// </summary>
        internal void BarcodeAddingProcess(TransColumnPropertiesData columnData, FTransFeaturesData configData, int menuItemId, string transTypeName,CYRARELSchemesTypes _sms)
        {
            // IMEI1 is preferred. IMEI2 is read only when IMEI1 is null or empty, so an empty
            // result means both header fields are blank.
            string barcode = string.Empty; ;
            barcode = configData._headerData.GetStringTValue(FCols.IMEI1.ToString());
            if (string.IsNullOrEmpty(barcode))
                barcode = configData._headerData.GetStringTValue(FCols.IMEI2.ToString());
            // The Id of the header's selected storage bin. Zero or a negative value counts as no
            // bin and ends the scan with an error.
            long StorageBinId = configData._headerData.GetCMDTValue(FCols.StorageBinId.ToString()).Id;
            string transDate =configData._headerData.GetDateTimeTValue(FCols.TransDt.ToString()).ToString("yyyy-MM-dd");
            if (StorageBinId > 0)
            {
                if (!string.IsNullOrEmpty(barcode))
                {
                    // The query text is looked up by transaction type name and menu item, then run
                    // after header values have been substituted into it. Its result columns become
                    // the input of the row-matching and row-filling methods.
                    string strQry = new GetFusilQueiresHelper().GetLandevelQueriesData(transTypeName, menuItemId);
                    DataTable dt = new GetFusilQueiresHelper().
                    ReplaceValuesAndExecuteQuery(strQry, configData._headerData, null);
                    // A null or empty table means the barcode is not one the configured query
                    // knows, so it is tried as a static product code instead.
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        BodyRowsAddingProcess(dt,configData, barcode, _sms);
                    }
                    else
                    {
                        // No Serial No Static Barcode  
                        StaticBarcodeProcess(barcode, configData);
                    }
                }
                else
                    new CustomMessageBox(MessageType.Error, "Barcode should not be empty.").ShowDialog();
            }
            else
                new CustomMessageBox(MessageType.Error, "StorageBin should not be empty.").ShowDialog();
        }

        /// <summary>
        /// Only the first query row drives matching. If a body row with the same product and
        /// barcode still has a positive quantity, that row is incremented within the balance limit.
        /// Otherwise new rows are built. After any branch the body summary is refreshed, as long as
        /// dt had rows.
        /// </summary>
        public void BodyRowsAddingProcess(DataTable dt, FTransFeaturesData configData, string barcode,CYRARELSchemesTypes _sms)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                // Body layout for the BOD tab. It is needed both to read the current rows and to
                // hand on to the filling method.
                BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.BOD.ToString(), configData);
                ObservableCollection<FTransDynamicData> bodyDataSource = _dexHelp.GetBodyDataSource(bfd);
                // An empty body cannot hold a match, so every query row goes straight to
                // BodyFillingProcessByBarcode further down.
                if (bodyDataSource != null && bodyDataSource.Count > 0)
                {
                    string productId = dt.Rows[0]["ProductId"].ToString();
                    string barcodes = dt.Rows[0]["Barcodes"].ToString();
                    int IsSerialNoProduct = Convert.ToInt32(dt.Rows[0]["IsSerialNoProduct"]);

                    // A match needs the same product Id, compared as text, the same Barcodes
                    // string, and a quantity above zero. Rows at zero or below are ignored, so a
                    // new row is added for them instead.
                    List<FTransDynamicData> existingRowData = bodyDataSource.
                    Where(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id.ToString().Equals(productId)
                    && x.GetDecimalTValue(FCols.Qty.ToString()) > 0
                    && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(barcodes)).ToList();

                    if (existingRowData != null && existingRowData.Count() > 0)
                    {
                        
                        // The edit-time quantity and the current quantity are summed over all
                        // matches, yet only the first match is changed below. The difference
                        // between the two sums is what counts against the balance.
                        decimal OldRecQty =existingRowData.Sum(x => Convert.ToDecimal(x.GetEditTValue(FCols.Qty.ToString())));
                        decimal existingQty = existingRowData.Sum(x => x.GetDecimalTValue(FCols.Qty.ToString()));
                        decimal balQty = Convert.ToDecimal(dt.Rows[0]["BalQty"]);
                        // Example: existingQty 3, OldRecQty 0 and balQty 5 give 3 < 5, so one more
                        // unit is accepted. At existingQty 5 the test 5 < 5 fails and the error is
                        // shown. A balQty of 0 always rejects the scan.
                        if (Math.Abs(existingQty) - OldRecQty < balQty && balQty != 0)
                        {
                            // With the DNAQWS header flag set, the matched row is left alone and
                            // fresh rows are appended through BodyFillingProcessByBarcode. The
                            // balance check above still applies in that case.
                            if(!(configData._headerData.GetBooleanTValue(CYRARELColNames.DNAQWS.ToString())))
                            {
                                //---Check IsSerialNoProductProperty-----------------------------
                                if (IsSerialNoProduct.Equals((int)(IsSerialNoPropertyTypes.Thans)))
                                {
                                    //----Open roll no popup------------------------

                                    using (CYRARELThanBarcodePopup thanPopup = new CYRARELThanBarcodePopup(existingRowData[0], 0, existingQty))
                                    {
                                        // Only an OK from the roll popup adds the popup's header
                                        // Qty to the first match. Without it the quantity is
                                        // unchanged, though the scan calculation that follows
                                        // still runs.
                                        if (thanPopup.cwin.OKClicked)
                                        {
                                            existingRowData[0].AssignKeyValue(FCols.Qty.ToString(), existingRowData[0].GetDecimalTValue(FCols.Qty.ToString()) + thanPopup._configData._headerData.GetDecimalTValue(FCols.Qty.ToString()));
                                        }
                                    }
                                }
                                else
                                {
                                    // A product that is not of the Thans type grows by exactly one
                                    // unit per scan. CYRARELBarcodeScanCalculations then
                                    // recomputes that row against the header.
                                    existingRowData[0].AssignKeyValue(FCols.Qty.ToString(), existingRowData[0].GetDecimalTValue(FCols.Qty.ToString()) + 1);
                                }


                                //---Update Qty and TotalAmount----
                                new CYRARELCalculationHelper().
                                CYRARELBarcodeScanCalculations(existingRowData[0], configData._headerData, false, true, false, false);
                            }
                            else
                            {
                                BodyFillingProcessByBarcode(dt, bfd, configData, _sms);

                            }
                            
                        }
                        else
                            new CustomMessageBox(MessageType.Error, "Already scanned or Qty exceeded.").ShowDialog();
                    }
                    else
                    {
                        
                        // Matching rows exist in the body but none is for this product and barcode
                        // with a positive quantity, so new rows are built from the query.
                        BodyFillingProcessByBarcode(dt, bfd, configData, _sms);
                    }
                }
                else
                {
                    
                    // Body is empty, so the query rows are added as new lines.
                    BodyFillingProcessByBarcode(dt, bfd, configData, _sms);
                }
                //----Update summary data------------------
                _dexHelp.UpdateBodySummaryData(bfd);
            }
        }


        /// <summary>
        /// Fallback for barcodes the configured query did not return. The code is searched in the
        /// product master, then an existing body row is incremented or a new one-unit row is added.
        /// </summary>
        public void StaticBarcodeProcess(string barcode, FTransFeaturesData configData)
        {
            //---Check Static Barcode-----------------------

            string StrQry = @" select top(1) a.MstId as ProductId, a.Code as Code from dbo.Mst a " +
                        " join dbo.MstBaseUnit b on a.MstId =b.MstId " +
                        " where Code like '" + (barcode ?? string.Empty).Replace("'", "''") + "' and IsSerialNoProduct = 2";
            // Returns at most one product whose Code matches the barcode, that has
            // IsSerialNoProduct = 2 and a base unit row. Single quotes are doubled so the barcode
            // stays inside the SQL string literal.
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(StrQry);
            if (dt != null && dt.Rows.Count > 0)
            {
                BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.BOD.ToString(), configData);
                // With the DNAQWS flag set, every scan of a static code adds a separate row. With
                // it clear, a repeat scan raises the quantity of the existing row.
                if (!(configData._headerData.GetBooleanTValue(CYRARELColNames.DNAQWS.ToString())))
                {
                    ObservableCollection<FTransDynamicData> bodyDataSource = _dexHelp.GetBodyDataSource(bfd);
                    if (bodyDataSource != null && bodyDataSource.Count > 0)
                    {
                        // Unlike BodyRowsAddingProcess, this match has no positive-quantity filter
                        // and no balance limit. Any body row with the same product Id and a
                        // Barcodes value equal to the master Code qualifies.
                        List<FTransDynamicData> existingRowData = bodyDataSource.
                        Where(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id.ToString().Equals(dt.Rows[0]["ProductId"].ToString())
                        && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(dt.Rows[0]["Code"].ToString())).ToList();
                        if (existingRowData != null && existingRowData.Count() > 0)
                        {
                            // Adds one unit to the first match, then runs CYRARELCalculations on
                            // that row with the header data.
                            existingRowData[0].AssignKeyValue(FCols.Qty.ToString(),
                                existingRowData[0].GetDecimalTValue(FCols.Qty.ToString()) + 1);
                            new CYRARELCalculationHelper().CYRARELCalculations(existingRowData[0],
                            configData._headerData, false, true, false, true);
                        }
                        else
                        {
                            //---Adding to FTransDynamicData----
                            StaticBarcodeAddingToBody(configData, dt.Rows[0]["ProductId"].ToString(), dt.Rows[0]["Code"].ToString());
                        }
                    }
                    else
                    {
                        //---Adding to FTransDynamicData----
                        StaticBarcodeAddingToBody(configData, dt.Rows[0]["ProductId"].ToString(), dt.Rows[0]["Code"].ToString());
                    }
                }
                else
                {
                    // Flag set: always append, even if the same code is already in the body.
                    StaticBarcodeAddingToBody(configData, dt.Rows[0]["ProductId"].ToString(), dt.Rows[0]["Code"].ToString());
                }
            }
            else
            {
                // No master product matched, so the body is left unchanged.
                new CustomMessageBox(MessageType.Error, "Barcode invalid or sold.").ShowDialog();
            }
        }

        /// <summary>
        /// Builds a one-unit row for a static product code from the body's default dictionary,
        /// calculates its totals and only then adds it to the data source.
        /// </summary>
        private void StaticBarcodeAddingToBody(FTransFeaturesData configData, string productId, string productCode)
        {
            BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.BOD.ToString(), configData);

            FTransDynamicData rowData =
                       new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexHelp.GetBodyDict(bfd)));
            //---Set ProductId-----------
            rowData.AssignKeyValue(FCols.ProductId.ToString(), productId);

            //----Set Qty as 1--------
            rowData.AssignKeyValue(FCols.Qty.ToString(), 1);

            //----Add ProductId TO FDataTypes.C_CMTD-----
            List<CommonMstData> swe = new List<CommonMstData>();
            // Convert.ToInt64 throws a FormatException if productId is not numeric text. The
            // single entry becomes the row's PKCmbSrc list.
            CommonMstData cmd = new CommonMstData();
            cmd.Id = Convert.ToInt64(productId);
            cmd.Name = productCode;
            swe.Add(cmd);
            // Barcodes is set to the master Code. This is the value StaticBarcodeProcess compares
            // against, so a later scan of the same code finds this row.
            rowData.AssignKeyValue(FCols.Barcodes.ToString(), cmd.Name);
            rowData.AddMemberToDict(FCols.PKCmbSrc.ToString(), FDataTypes.C_CMTD.ToString(), swe);
            //---Update TotalAmount------------------
            new CYRARELCalculationHelper().
            CYRARELCalculations(rowData, configData._headerData, true, true, true, false);
            //----Add To DataSource-------
            _dexHelp.AddItemsToSource(bfd, rowData);
        }


        /// <summary>
        /// Applies offers to one new row. A matching free-product offer first adds gift rows, then
        /// discount, quantity-based discount, combo and fixed-rate schemes run in that fixed order.
        /// It is called only for non-Thans rows in BodyFillingProcessByBarcodeForSR.
        /// </summary>
        private void SchemesProcess(FTransDynamicData rowData, CYRARELSchemesTypes _sms, FTransFeaturesData configData)
        {
            bool IsFreeQty = false;
            string FreeProductId = string.Empty;
            //---Free Product Offer Applying--------------
            #region Free Product Offer
            int ScmOfrType = 0;
            // The inputs are read from the row as it stands: after the query columns were copied
            // in and CYRARELCalculations has run.
            long ProductId = rowData.GetCMDTValue(FCols.ProductId.ToString()).Id;
            decimal Qty = rowData.GetDecimalTValue(FCols.Qty.ToString());
            string barCode = rowData.GetStringTValue(FCols.Barcodes.ToString());
            long BrandId = rowData.GetCMDTValue(FCols.BrandId.ToString()).Id;
            long CategoryId = rowData.GetCMDTValue(FCols.MajorCategoryId.ToString()).Id;
            // When the call returns true, ScmOfrType selects which gift source's items are written
            // to the body. A type other than the three below adds nothing.
            if (ApplySchemesAndOffersForFreeProducts(ProductId, Qty, out IsFreeQty, barCode, out FreeProductId,
                BrandId, CategoryId, out ScmOfrType, _sms, configData))
            {
                if (ScmOfrType == Convert.ToInt32(SchemeOffersPropertyTypes.ModelOffer))
                {
                    // Model offers take their gifts from freePrUC.
                    FillingFreeProductsDataToBody(freePrUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.ModelOffer), configData);
                }
                else if (ScmOfrType == Convert.ToInt32(SchemeOffersPropertyTypes.OneGetOne_Product))
                {
                    // The product and brand variants both read freePrBrandUC and differ only in
                    // the offer type passed on.
                    FillingFreeProductsDataToBody(freePrBrandUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.OneGetOne_Product), configData);

                }
                else if (ScmOfrType == Convert.ToInt32(SchemeOffersPropertyTypes.OneGetOne_Brand))
                {
                    //-----Free product and brand--------------------
                    FillingFreeProductsDataToBody(freePrBrandUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.OneGetOne_Brand), configData);
                }
            }
            #endregion
            //---Discount Scheme Applying------------
            ApplyDiscSchemes(rowData, _sms, configData);
            //---QtyBase Discount Scheme--------------
            ApplyQtyBaseDiscSchemes(rowData, _sms, configData);
            //---Combo Offer Apling--------------
            ApplyComboSchemes(rowData, _sms, configData);
            //---Fixed Rate Scheme Applying--------------
            ApplyFixedRateDiscSchemes(rowData, _sms, configData);
        }
        
        /// <summary>
        /// Builds one new body row for each query row. Roll-type (Thans) rows are added only when
        /// their popup is confirmed, and each row is recalculated after the add step.
        /// </summary>
        public void BodyFillingProcessByBarcode(DataTable dt, BFD bfd, FTransFeaturesData configData, CYRARELSchemesTypes _sms)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int rwIndex = 0; rwIndex < dt.Rows.Count; rwIndex++)
                {
                    FTransDynamicData rowData =
                        new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexHelp.GetBodyDict(bfd)));
                    // PKId, UnitPrice and IsSerialNoProduct are registered as integers and
                    // LineTotal as a decimal, all starting at zero, before the query values are
                    // copied over them.
                    rowData.AddMemberToDict(FCols.PKId.ToString(), FDataTypes.C_INT.ToString(), 0);
                    rowData.AddMemberToDict(FCols.UnitPrice.ToString(), FDataTypes.C_INT.ToString(), 0);
                    rowData.AddMemberToDict(FCols.IsSerialNoProduct.ToString(), FDataTypes.C_INT.ToString(), 0);
                    rowData.AddMemberToDict(FCols.LineTotal.ToString(), FDataTypes.C_DECM.ToString(), 0);
                    //---Adding Serial Nos Property---------------
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        DataColumn dataColumn = dt.Columns[i];
                        // Each query column is copied under its own name, so query column names
                        // must match the body keys for the grid to show them.
                        rowData.AssignKeyValue(dataColumn.ColumnName, dt.Rows[rwIndex][dataColumn]);
                    }
                    // The unit comes from the header's UOM selection, not from the query.
                    rowData.AssignKeyValue(FCols.UnitId.ToString(), configData._headerData.GetCMDTValue(FCols.UOM.ToString()));
                    //----Add ProductId TO FDataTypes.C_CMTD-----
                    List<CommonMstData> swe = new List<CommonMstData>();
                    CommonMstData cmd = new CommonMstData();
                    // The combo-source entry pairs the row's PKId with its Barcodes text. PKId
                    // stays at the seeded 0 when the query has no PKId column.
                    cmd.Id = (long)rowData.GetIntTValue(FCols.PKId.ToString());
                    cmd.Name = rowData.GetStringTValue(FCols.Barcodes.ToString());
                    swe.Add(cmd);
                    rowData.AddMemberToDict(FCols.PKCmbSrc.ToString(), FDataTypes.C_CMTD.ToString(), swe);
                    // IsSerialNoProductProperty-----------------------------
                    if (rowData.GetIntTValue(FCols.IsSerialNoProduct.ToString()).Equals((int)(IsSerialNoPropertyTypes.Thans)))
                    {
                        //----Open roll no popup------------------------

                        using (CYRARELThanBarcodePopup thanPopup = new CYRARELThanBarcodePopup(rowData, 0, 0))
                        {
                            // The popup starts with quantities of 0 and 0. On cancel the row is
                            // never added to the source, but CYRARELBarcodeScanCalculations below
                            // still runs on it.
                            if (thanPopup.cwin.OKClicked)
                            {
                                // A roll-type row takes its whole quantity from the popup rather
                                // than defaulting to one.
                                rowData.AssignKeyValue(FCols.Qty.ToString(), thanPopup._configData._headerData.GetDecimalTValue(FCols.Qty.ToString()));

                                _dexHelp.AddItemsToSource(bfd, rowData);
                            }
                        }
                    }
                    else
                    {
                        //----Adding TO DataSource
                        _dexHelp.AddItemsToSource(bfd, rowData);
                    }
                    //--UdPate TotalAmount-----
                    new CYRARELCalculationHelper().
                    CYRARELBarcodeScanCalculations(rowData, configData._headerData, false, true, false, false);
                }
            }
        }

        /// <summary>
        /// Return-side counterpart of BodyRowsAddingProcess. It matches on many more attributes,
        /// compares only the first matching row against the balance, and has no DNAQWS branch. The
        /// body summary is refreshed after any branch.
        /// </summary>
        public void BodyRowsAddingProcessForSR(DataTable dt, FTransFeaturesData configData, string barcode, CYRARELSchemesTypes _sms)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.BOD.ToString(), configData);
                ObservableCollection<FTransDynamicData> bodyDataSource = _dexHelp.GetBodyDataSource(bfd);
                if (bodyDataSource != null && bodyDataSource.Count > 0)
                {
                    // These columns must exist in the query result. Indexing a DataRow by a
                    // missing column name throws an ArgumentException.
                    string productId = dt.Rows[0]["ProductId"].ToString();
                    string barcodes = dt.Rows[0]["Barcodes"].ToString();
                    string brandid = dt.Rows[0]["BrandId"].ToString();
                    string categoryId = dt.Rows[0]["CategoryId"].ToString();
                    string subCatId = dt.Rows[0]["SubCategoryId"].ToString();
                    string typeId = dt.Rows[0]["TypeId"].ToString();
                    string colorid = dt.Rows[0]["ColourId"].ToString();
                    string sizeId = dt.Rows[0]["SizeId"].ToString();
                    string partNo2 = dt.Rows[0]["PartNo"].ToString();
                    // StyleNo, DesignNo and IsSerialNoProduct are optional. When the column is
                    // absent they fall back to an empty string or 0, and those values then take
                    // part in the match.
                    string styleNo = string.Empty;
                    if (dt.Columns.Contains("StyleNo"))
                        styleNo = dt.Rows[0]["StyleNo"].ToString();
                    string designNo = string.Empty;
                    if (dt.Columns.Contains("DesignNo"))
                        designNo = dt.Rows[0]["DesignNo"].ToString();
                    int IsSerialNoProduct = 0;
                    if (dt.Columns.Contains("IsSerialNoProduct"))
                        IsSerialNoProduct = Convert.ToInt32(dt.Rows[0]["IsSerialNoProduct"]);


                    // Query CategoryId is compared with the body's MajorCategoryId, SubCategoryId
                    // with GroupId and TypeId with SubGroupId. All Id comparisons are done on
                    // text.
                    List<FTransDynamicData> existingRowData = bodyDataSource.
                    Where(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id.ToString().Equals(productId)
                    && x.GetDecimalTValue(FCols.Qty.ToString()) > 0
                    && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(barcodes)
                && x.GetCMDTValue(FCols.BrandId.ToString()).Id.ToString().Equals(brandid)
                && x.GetCMDTValue(FCols.MajorCategoryId.ToString()).Id.ToString().Equals(categoryId)
                && x.GetCMDTValue(FCols.GroupId.ToString()).Id.ToString().Equals(subCatId)
                && x.GetCMDTValue(FCols.SubGroupId.ToString()).Id.ToString().Equals(typeId)
                && x.GetCMDTValue(FCols.ColourId.ToString()).Id.ToString().Equals(colorid)
                && x.GetCMDTValue(FCols.SizeId.ToString()).Id.ToString().Equals(sizeId)
                && x.GetStringTValue(FCols.PartNo.ToString()).Equals(partNo2)
                 && x.GetStringTValue(FCols.DesignNo.ToString()).Equals(designNo)
                 && x.GetStringTValue(FCols.StyleNo.ToString()).Equals(styleNo)).ToList();

                    if (existingRowData != null && existingRowData.Count() > 0)
                    {
                        // Only the first matching row is used here, whereas BodyRowsAddingProcess
                        // sums over every match.
                        decimal OldRecQty = Convert.ToDecimal(existingRowData[0].GetEditTValue(FCols.Qty.ToString()));
                        decimal existingQty = existingRowData[0].GetDecimalTValue(FCols.Qty.ToString());
                        decimal balQty = Convert.ToDecimal(dt.Rows[0]["BalQty"]);
                        // Same limit as the sale side. For example, existingQty 2, OldRecQty 1 and
                        // balQty 2 give 1 < 2, so the scan is accepted. At existingQty 3 the
                        // result is 2 < 2, so it is rejected.
                        if (Math.Abs(existingQty) - OldRecQty < balQty && balQty != 0)
                        {

                            if (IsSerialNoProduct.Equals((int)(IsSerialNoPropertyTypes.Thans)))
                            {
                                //----Open roll no popup------------------------

                                using (CYRARELThanBarcodePopup thanPopup = new CYRARELThanBarcodePopup(existingRowData[0], 0, existingQty))
                                {
                                    // Confirming the popup adds its Qty to the first matching row.
                                    // Cancelling leaves the quantity as it was.
                                    if (thanPopup.cwin.OKClicked)
                                    {
                                        existingRowData[0].AssignKeyValue(FCols.Qty.ToString(), existingQty + thanPopup._configData._headerData.GetDecimalTValue(FCols.Qty.ToString()));
                                    }
                                }
                            }
                            else
                            {
                                // On a return, a non-roll item goes up by one unit for each scan.
                                existingRowData[0].AssignKeyValue(FCols.Qty.ToString(), existingQty + 1);
                            }
                            // The first matching row is recalculated whichever branch ran,
                            // including after a cancelled popup.
                            new CYRARELCalculationHelper().
                            CYRARELBarcodeScanCalculations(existingRowData[0], configData._headerData, false, true, false, false);
                        }
                        else
                            new CustomMessageBox(MessageType.Error, "Already scanned or Qty exceeded.").ShowDialog();
                    }
                    else
                    {

                        // No row matches on all of the attributes, so the query rows are added as
                        // new return lines.
                        BodyFillingProcessByBarcodeForSR(dt, bfd, configData, _sms);
                    }
                }
                else
                {

                    BodyFillingProcessByBarcodeForSR(dt, bfd, configData, _sms);
                }
                //----Update summary data------------------
                _dexHelp.UpdateBodySummaryData(bfd);
            }
        }


        /// <summary>
        /// Builds return rows from the query. Query columns are renamed to body columns, the source
        /// transaction Id is recorded, and customer details go into the header. Non-Thans rows get
        /// schemes applied before they are added.
        /// </summary>
        public void BodyFillingProcessByBarcodeForSR(DataTable dt, BFD bfd, FTransFeaturesData configData, CYRARELSchemesTypes _sms)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int rwIndex = 0; rwIndex < dt.Rows.Count; rwIndex++)
                {
                    FTransDynamicData rowData =
                           new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexHelp.GetBodyDict(bfd)));
                    rowData.AddMemberToDict(FCols.PKId.ToString(), FDataTypes.C_INT.ToString(), 0);
                    rowData.AddMemberToDict(FCols.UnitPrice.ToString(), FDataTypes.C_INT.ToString(), 0);
                    rowData.AddMemberToDict(FCols.IsSerialNoProduct.ToString(), FDataTypes.C_INT.ToString(), 0);
                    rowData.AddMemberToDict(FCols.LineTotal.ToString(), FDataTypes.C_DECM.ToString(), 0);
                    //---Adding Serial Nos Property---------------
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        // A query column is copied only when bodyColsList has entries. With an
                        // empty list, no query column reaches the row.
                        DataColumn dataColumn = dt.Columns[i];
                        //-----Rename if necessary-----------------
                        if (bfd.bodyColsList.Count() > 0)
                        {
                            var obj = bfd.bodyColsList.
                                Where(x => x.TableColumnName.Equals(dataColumn.ColumnName)).ToArray();
                            // A body column whose TableColumnName equals the query column name
                            // receives the value as text under its own ColumnName. Other query
                            // columns are copied under their original name with the raw value.
                            if (obj != null && obj.Count() > 0)
                            {
                                // DBNull.ToString() yields an empty string, so a null query value
                                // arrives as empty text under the renamed key.
                                string Val = dt.Rows[rwIndex][dataColumn].ToString();
                                rowData.AssignKeyValue(obj[0].ColumnName, Val);
                            }
                            else
                            {
                                rowData.AssignKeyValue(dataColumn.ColumnName, dt.Rows[rwIndex][dataColumn]);
                            }
                        }



                    }

                    // The unit is taken from the header UOM, as on the sale side.
                    rowData.AssignKeyValue(FCols.UnitId.ToString(), configData._headerData.GetCMDTValue(FCols.UOM.ToString()));
                    //----Add ProductId TO FDataTypes.C_CMTD-----
                    List<CommonMstData> swe = new List<CommonMstData>();
                    CommonMstData cmd = new CommonMstData();
                    // The combo-source entry uses PKId and Barcodes. It has to be built after the
                    // column copy, which may have overwritten both.
                    cmd.Id = (long)rowData.GetIntTValue(FCols.PKId.ToString());
                    cmd.Name = rowData.GetStringTValue(FCols.Barcodes.ToString());
                    swe.Add(cmd);
                    rowData.AddMemberToDict(FCols.PKCmbSrc.ToString(), FDataTypes.C_CMTD.ToString(), swe);
                    // DBTransId always comes from the first query row, so every row built in this
                    // loop carries the same source transaction Id.
                    rowData.AddMemberToDict("DBTransId", FDataTypes.C_LONG.ToString(), dt.Rows[0]["TransId"]);
                    //--UdPate TotalAmount-----
                    new CYRARELCalculationHelper().
                    CYRARELCalculations(rowData, configData._headerData, false, true, true, false);

                    //For Sr settings, CustomerId

                    if (!dt.Rows[0].IsNull(CYRARELColNames.CustomerId.ToString()))
                    {
                        // Customer fields are copied into the header only when the first query
                        // row's CustomerId is not null. They are rewritten with the same values on
                        // every pass of the loop. A missing CustomerId column makes IsNull throw.
                        configData._headerData.AssignKeyValue(CYRARELColNames.CustomerId.ToString(), dt.Rows[0][CYRARELColNames.CustomerId.ToString()]);
                        configData._headerData.AssignKeyValue(CYRARELColNames.CustName.ToString(), dt.Rows[0][CYRARELColNames.CustName.ToString()]);
                        configData._headerData.AssignKeyValue(CYRARELColNames.CustMobileNo.ToString(), dt.Rows[0][CYRARELColNames.CustMobileNo.ToString()]);
                        configData._headerData.AssignKeyValue(CYRARELColNames.CustEmail.ToString(), dt.Rows[0][CYRARELColNames.CustEmail.ToString()]);
                        configData._headerData.AssignKeyValue(CYRARELColNames.CustAddress1.ToString(), dt.Rows[0][CYRARELColNames.CustAddress1.ToString()]);
                        configData._headerData.AssignKeyValue(CYRARELColNames.CustAddress2.ToString(), dt.Rows[0][CYRARELColNames.CustAddress2.ToString()]);
                        configData._headerData.AssignKeyValue(CYRARELColNames.CustAddress3.ToString(), dt.Rows[0][CYRARELColNames.CustAddress3.ToString()]);
                        configData._headerData.AssignKeyValue(CYRARELColNames.CustGSTN.ToString(), dt.Rows[0][CYRARELColNames.CustGSTN.ToString()]);
                    }

                    // IsSerialNoProductProperty-----------------------------
                    if (rowData.GetIntTValue(FCols.IsSerialNoProduct.ToString()).Equals((int)(IsSerialNoPropertyTypes.Thans)))
                    {
                        //----Open roll no popup------------------------

                        using (CYRARELThanBarcodePopup thanPopup = new CYRARELThanBarcodePopup(rowData, 0, 0))
                        {
                            // Totals were calculated above, before this popup sets Qty. A
                            // cancelled popup means the row is not added at all.
                            if (thanPopup.cwin.OKClicked)
                            {
                                rowData.AssignKeyValue(FCols.Qty.ToString(), thanPopup._configData._headerData.GetDecimalTValue(FCols.Qty.ToString()));

                                // Thans rows take the popup quantity and skip SchemesProcess. All
                                // other rows go through SchemesProcess before being added with
                                // whatever quantity the query gave them.
                                _dexHelp.AddItemsToSource(bfd, rowData);
                            }
                        }
                    }
                    else
                    {
                        //-----Apply Schemes---------------------------------
                        SchemesProcess(rowData, _sms, configData);
                        //----Adding TO DataSource
                        _dexHelp.AddItemsToSource(bfd, rowData);
                    }
                }
            }
        }


    }
}
