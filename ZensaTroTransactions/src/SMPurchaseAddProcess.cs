/*
 * Adds products to the line list of a purchase entry screen and merges repeated entries into lines
 * already there. Two entry points, one for purchases and one for outgoing products, check the
 * header's product, and for outgoing products its quantity. They then pick a path by barcode type
 * and the item-wise rate option. Barcode items are looked up in the database and either added
 * directly or, when several rows come back, chosen in a pop-up list; other items are copied from
 * the header's load fields. Most paths first look for a matching body line and raise its quantity;
 * otherwise they build a new row from the body's default dictionary, run line calculations and add
 * it to the grid source through the shared _dexph helper. Several paths clear header fields
 * afterwards so the next entry starts blank.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// Holds the grid helper and the state that the duplicate-barcode pop-up needs between opening
    /// the window and handling its OK button. As a struct, any copy carries its own field values,
    /// so state set on one copy is not seen by another.
    /// </summary>
    public struct SMPurchaseAddProcess
    {
        /// <summary>
        /// Grid helper used for every read and write of a body list: getting the data source, the
        /// focused row and the body dictionary, adding items and refreshing the summary.
        /// </summary>
        private FIDevExpHelper _dexph;
        /// <summary>
        /// Set while the duplicate-barcode window is open so the OK handler can read that window's
        /// config and close it.
        /// </summary>
        private SMDuplicateBarcodesWin duplicateBarcodeUC;
        /// <summary>
        /// Purchase screen config saved before the pop-up opens; the OK handler uses it to add the
        /// chosen row to the purchase list, because the handler's own arguments do not carry it.
        /// </summary>
        private FTransFeaturesData FConfigData;
        #region AddButtonClickProcessForPurchase
        /// <summary>
        /// Purchase add-button entry. It needs a header product id above zero, then routes by the
        /// header's BarType. Every path returns null, so callers cannot use the result to reach the
        /// added row.
        /// </summary>
        internal FTransDynamicData AddButtonClickProcessForPurchase(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            // An unset product reads as Id 0 or less here, which leads to the warning box and no
            // row being added.
            if (rowData.GetCMDTValue(FCols.LoadProduct.ToString()).Id > 0)
            {
                // The item-wise rate option only changes how MobileIMEINoType is routed: when the
                // option is on it takes the barcode lookup path, and when it is off it falls to
                // the default normal adding below.
                if (LoginUserOptions.EnableItemWiseRateInSM == true)
                {
                    switch (configData._headerData.GetIntTValue(FCols.BarType.ToString()))
                    {
                        case (int)BarcodeTypeId.SplitableBarcode:
                        case (int)BarcodeTypeId.StaticBarcode:
                        case (int)BarcodeTypeId.MobileIMEINoType:
                            BarcodeAddingProcessForStaticAndSplitableInPV(rowData, configData);
                            break;
                        default:
                            // The header row, not rowData, is passed as the source, so the new
                            // line is built from the header's Load fields.
                            NormalProductsAdding(configData._headerData, configData);
                            break;
                    }
                }
                else
                {
                    switch (configData._headerData.GetIntTValue(FCols.BarType.ToString()))
                    {
                        case (int)BarcodeTypeId.SplitableBarcode:
                        case (int)BarcodeTypeId.StaticBarcode:
                            BarcodeAddingProcessForStaticAndSplitableInPV(rowData, configData);
                            break;
                        default:
                            NormalProductsAdding(configData._headerData, configData);
                            break;
                    }
                }
            }
            else
            {
                // No header clearing happens on this path, so the user can correct the product and
                // press add again.
                new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Exclaimation, "Product Should not be empty.").ShowDialog();
            }
            return null;
        }
        #endregion

        #region BarcodeAddingProcess                
        /// <summary>
        /// Looks up the scanned product in the database. Zero rows shows a warning. One row is
        /// added straight to the body (or merged). Several rows open a chooser window for the user
        /// to pick one.
        /// </summary>
        public void BarcodeAddingProcessForStaticAndSplitableInPV(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPinvlistEntry.ToString(), configData);
            string query = new SMTransQuerysHelper().GetProductTypeWiseValuesQueryInPV(rowData);
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            // The header is cleared only after a successful lookup; on the error path the entered
            // values stay for correction.
            if (dt != null && dt.Rows.Count > 0)
            {
                // Example: a barcode shared by three stock rows returns 3 rows, so the chooser is
                // shown instead of guessing which row to add.
                if (dt.Rows.Count == 1)
                    BodyRowsAddingProcess(dt, configData);
                else
                    PurchaseBarcodeProductAddingProcess(dt, configData);
                new LandevelDesignerHelper().HeaderClearProcessByAddress(configData, FTabs.SMPinvMain.ToString());
            }
            else
            {
                new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Exclaimation, "Product invalid or sold.").ShowDialog();
            }
        }

        /// <summary>
        /// Merges the first result row into an existing matching body line, or adds every result
        /// row as new lines. Afterwards it recalculates all body rows and refreshes the summary,
        /// whichever branch ran.
        /// </summary>
        public void BodyRowsAddingProcess(DataTable dt, FTransFeaturesData configData)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPinvlistEntry.ToString(), configData);
                // An empty or null body goes straight to filling new rows, since there is nothing
                // to merge into.
                var dynamicAddingData = _dexph.GetBodyDataSource(bfd);
                if (dynamicAddingData != null && dynamicAddingData.Count > 0)
                {
                    // These strings are compared against body values turned into strings, so an id
                    // column must render the same way in both places for a match (for example "15"
                    // against Id 15 written as "15").
                    string productId = string.Empty, barcodes = string.Empty, brandid = string.Empty, categoryId = string.Empty, subCatId = string.Empty, typeId = string.Empty, colorid = string.Empty, sizeId = string.Empty, partNo2 = string.Empty, styleNo = string.Empty, designNo = string.Empty;
                    int isSerialNoProduct = 0;
                    if (dt.Rows[0]["ProductId"].ToString() != null)
                        productId = dt.Rows[0]["ProductId"].ToString();
                    // The barcode used for matching follows the session setting, either PLU or
                    // EAN, which is the same choice BodyFillingProcessByBarcode makes when it
                    // stores Barcodes on new rows.
                    if (LoginUserSession.IsPLUASBarcode)
                        barcodes = dt.Rows[0]["PLU"].ToString();
                    else
                        barcodes = dt.Rows[0]["EAN"].ToString();
                    if (dt.Rows[0]["BrandId"].ToString() != null)
                        brandid = dt.Rows[0]["BrandId"].ToString();
                    if (dt.Rows[0]["CategoryId"].ToString() != null)
                        categoryId = dt.Rows[0]["CategoryId"].ToString();
                    if (dt.Rows[0]["SubCategoryId"].ToString() != null)
                        subCatId = dt.Rows[0]["SubCategoryId"].ToString();
                    if (dt.Rows[0]["TypeId"].ToString() != null)
                        typeId = dt.Rows[0]["TypeId"].ToString();
                    if (dt.Rows[0]["ColourId"].ToString() != null)
                        colorid = dt.Rows[0]["ColourId"].ToString();
                    if (dt.Rows[0]["SizeId"].ToString() != null)
                        sizeId = dt.Rows[0]["SizeId"].ToString();
                    if (dt.Rows[0]["PartNo"].ToString() != null)
                        partNo2 = dt.Rows[0]["PartNo"].ToString();
                    if (dt.Rows[0]["StyleNo"].ToString() != null)
                        styleNo = dt.Rows[0]["StyleNo"].ToString();
                    if (dt.Rows[0]["DesignNo"].ToString() != null)
                        designNo = dt.Rows[0]["DesignNo"].ToString();
                    if (dt.Rows[0]["IsSerialNoProduct"].ToString() != null)
                        isSerialNoProduct = System.Convert.ToInt32(dt.Rows[0]["IsSerialNoProduct"]);
                    // A line matches only when the product, the barcode, every classification id
                    // and the part, style and design numbers are all equal and its quantity is
                    // positive. Lines with zero quantity are never merged into.
                    var dif = dynamicAddingData.Where(x => x.GetCMDTValue(FCols.Product.ToString()).Id.ToString().Equals(productId) &&
                                                           x.GetDecimalTValue(FCols.Qty.ToString()) > 0 &&
                                                           x.GetStringTValue(FCols.Barcodes.ToString()).Equals(barcodes) &&
                                                           x.GetCMDTValue(FCols.Brand.ToString()).Id.ToString().Equals(brandid) &&
                                                           x.GetCMDTValue(FCols.Category.ToString()).Id.ToString().Equals(categoryId) &&
                                                           x.GetCMDTValue(FCols.SubCategory.ToString()).Id.ToString().Equals(subCatId) &&
                                                           x.GetCMDTValue(FCols.Type.ToString()).Id.ToString().Equals(typeId) &&
                                                           x.GetCMDTValue(FCols.Colour.ToString()).Id.ToString().Equals(colorid) &&
                                                           x.GetCMDTValue(FCols.Size.ToString()).Id.ToString().Equals(sizeId) &&
                                                           x.GetStringTValue(FCols.PartNo.ToString()).Equals(partNo2) &&
                                                           x.GetStringTValue(FCols.StyleNo.ToString()).Equals(styleNo) &&
                                                           x.GetStringTValue(FCols.DesignNo.ToString()).Equals(designNo)).ToList();
                    // Only the first matching line is changed. Example: an existing Qty of 2
                    // becomes 3, since each scan adds one unit.
                    if (dif != null && dif.Count() > 0)
                    {
                        decimal oldQty = System.Convert.ToDecimal(dif[0].GetEditTValue(FCols.Qty.ToString()));
                        decimal actQty = dif[0].GetDecimalTValue(FCols.Qty.ToString());
                        dif[0].AssignKeyValue(FCols.Qty.ToString(), actQty + 1);
                    }
                    else
                    {
                        this.BodyFillingProcessByBarcode(dt, bfd, configData);
                    }
                }
                else
                {
                    this.BodyFillingProcessByBarcode(dt, bfd, configData);
                }
                // Recalculating all rows, not only the changed one, keeps totals correct whether a
                // line was merged or new ones were appended.
                new SMCalculationHelper().SMCalculationsForAllRows(bfd, configData._headerData, false, true, true, false);
                _dexph.UpdateBodySummaryData(bfd);
            }
        }

        /// <summary>
        /// Builds one new body row per result row and adds it to the grid. Columns are mapped by
        /// the body's TableColumnName into their display ColumnName. Unmapped columns are stored
        /// under their own names, so later code can still read them.
        /// </summary>
        private void BodyFillingProcessByBarcode(DataTable dt, BFD bfd, FTransFeaturesData configData)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each row starts from the body's default dictionary, so every grid column
                    // exists before values are assigned.
                    FTransDynamicData tData = new FTransDynamicData((IDictionary<string, FTransValuesData>)new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                    // SERef, ProductSlNo, BarType and AvlQty are added with 0 so the reads below
                    // and later calculations find these keys even when the query does not return
                    // them.
                    tData.AddMemberToDict(FCols.SERef.ToString(), FDataTypes.FInt.ToString(), 0);
                    tData.AddMemberToDict(FCols.ProductSlNo.ToString(), FDataTypes.FInt.ToString(), 0);
                    tData.AddMemberToDict(FCols.BarType.ToString(), FDataTypes.FInt.ToString(), 0);
                    tData.AddMemberToDict(FCols.AvlQty.ToString(), FDataTypes.FDecimal.ToString(), 0);
                    for (int k = 0; k < dt.Columns.Count; k++)
                    {
                        DataColumn dc = dt.Columns[k];
                        // With no body column definitions, no result values are copied; only the
                        // defaults, supplier, PCost and Multimrp below are set.
                        if (bfd.bodyColsList.Count() > 0)
                        {
                            TransColumnPropertiesData[] tbsCProps = bfd.bodyColsList.Where(x => x.TableColumnName.Equals(dc.ColumnName)).ToArray();
                            if (tbsCProps != null && tbsCProps.Count() > 0)
                            {
                                // Mapped values are stored as text; typed getters are relied on to
                                // convert them later.
                                string myString = dt.Rows[i][dc].ToString();
                                tData.AssignKeyValue(tbsCProps[0].ColumnName, myString);
                            }
                            else
                            {
                                // Example: with IsPLUASBarcode false, an unmapped EAN column fills
                                // Barcodes and is also stored under the key "EAN", while PLU is
                                // stored only under "PLU".
                                if (dc.ColumnName == "PLU")
                                {
                                    if (LoginUserSession.IsPLUASBarcode == true)
                                        tData.AssignKeyValue(FCols.Barcodes.ToString(), dt.Rows[i][dc]);
                                }

                                if (dc.ColumnName == "EAN")
                                {
                                    if (LoginUserSession.IsPLUASBarcode == false)
                                        tData.AssignKeyValue(FCols.Barcodes.ToString(), dt.Rows[i][dc]);

                                }
                                tData.AssignKeyValue(dc.ColumnName, dt.Rows[i][dc]);
                            }
                        }
                    }
                    // The supplier comes from the header's LoadSupplier, not from the query, so
                    // every row added in one call shares it.
                    tData.AssignKeyValue(FCols.Supplier.ToString(), configData._headerData.GetCMDTValue(FCols.LoadSupplier.ToString()));
                    // PCost is computed from Rate and PDiscPerQty only when the body layout
                    // defines a PCost column.
                    if (tData._MyDict.ContainsKey(SMColsNames.PCost.ToString()))
                    {
                        new SMTransHelper().CalculatePCost(tData, tData.GetDecimalTValue(FCols.Rate.ToString()), tData.GetDecimalTValue(SMColsNames.PDiscPerQty.ToString()), configData);
                    }
                    // Multimrp holds a one-item list pairing SERef (0 unless the query set it)
                    // with the row's barcode; the merge paths later append to this same list for
                    // serial-number items.
                    List<CommonMstData> barcodeList = new List<CommonMstData>();
                    CommonMstData dr = new CommonMstData();
                    dr.Id = tData.GetIntTValue(FCols.SERef.ToString());
                    dr.Name = tData.GetStringTValue(FCols.Barcodes.ToString());
                    barcodeList.Add(dr);
                    tData.AddMemberToDict(FCols.Multimrp.ToString(), FDataTypes.List.ToString(), barcodeList);
                    _dexph.AddItemsToSource(bfd, tData);
                }
            }
        }
        #endregion

        #region PurchaseSplitableAndStaticProducts
        /// <summary>
        /// Fills the duplicate-barcode window's list with the result rows and shows it modally. The
        /// chosen row is added in DupBarwin__ButtonOkClickEvent before ShowDialog returns, and the
        /// window is disposed when the using block ends.
        /// </summary>
        private void PurchaseBarcodeProductAddingProcess(DataTable dt, FTransFeaturesData configData)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                // Both fields are set before the handler is attached below. Because this is a
                // struct, the delegate binds to a boxed copy taken at that point, so the handler
                // sees these values.
                this.FConfigData = configData;
                using (SMDuplicateBarcodesWin dbarwin = new SMDuplicateBarcodesWin(0, string.Empty, null))
                {
                    this.duplicateBarcodeUC = dbarwin;
                    BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMDBarList.ToString(), dbarwin._configData);
                    // The pop-up list is filled by SIBarcodeAddingProcess using the window's own
                    // config, not by this struct's filling method.
                    new SIBarcodeAddingProcess().BodyFillingProcessByBarcode(dt, bfd, dbarwin._configData, new SMSchemesTypes(0), false);
                    dbarwin.cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(this.DupBarwin__ButtonOkClickEvent);
                    dbarwin.cwin.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Adds the focused row of the duplicate-barcode list to the purchase body, then closes the
        /// window. The window closes even when the list is empty or nothing is focused, in which
        /// case nothing is added.
        /// </summary>
        private void DupBarwin__ButtonOkClickEvent(object sender, System.Windows.RoutedEventArgs e)
        {
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMDBarList.ToString(), duplicateBarcodeUC._configData);
            var bodySource = _dexph.GetBodyDataSource(bfd).ToList();
            if (bodySource != null && bodySource.Count > 0)
            {
                var odrData = _dexph.GetFocusedRow(bfd);
                if (odrData != null)
                {
                    this.AddAllProductsToBodyForDuplicatewin(odrData, FConfigData);
                }
            }
            duplicateBarcodeUC.cwin.Close();
        }

        /// <summary>
        /// Adds a row chosen from the duplicate-barcode list. Unless the global
        /// DoNotAppendQtyWhileScanning option is set, an existing line with the same product id,
        /// rate and barcode and a positive quantity gets one more unit instead of a new line.
        /// </summary>
        public FTransDynamicData AddAllProductsToBodyForDuplicatewin(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPinvlistEntry.ToString(), configData);
            if (LoginUserOptions.DoNotAppendQtyWhileScanning == false)
            {
                var bodySource = _dexph.GetBodyDataSource(bfd);
                if (bodySource != null && bodySource.Count > 0)
                {
                    // Rate must match exactly, so the same barcode at a different rate becomes a
                    // separate line. Example: an existing line at rate 120 with Qty 1 is merged
                    // only when the chosen row's rate is also 120, giving Qty 2.
                    var dif = bodySource.Where(x => x.GetCMDTValue(FCols.Product.ToString()).Id.ToString().Equals(rowData.GetCMDTValue(FCols.Product.ToString()).Id.ToString()) && (x.GetDecimalTValue(FCols.Qty.ToString()) > 0) && (x.GetDecimalTValue(FCols.Rate.ToString()) == rowData.GetDecimalTValue(FCols.Rate.ToString())) && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(rowData.GetStringTValue(FCols.Barcodes.ToString()))).ToList();
                    if (dif != null && dif.Count() > 0)
                    {
                        decimal oldQty = System.Convert.ToDecimal(dif[0].GetEditTValue(FCols.Qty.ToString()));
                        decimal actQty = dif[0].GetDecimalTValue(FCols.Qty.ToString());
                        dif[0].AssignKeyValue(FCols.Qty.ToString(), actQty + System.Convert.ToDecimal(1));
                        // Only the merged row is recalculated, followed by a summary refresh; the
                        // existing line is returned rather than a new row.
                        new SMCalculationHelper().SMCalculations(dif[0], configData._headerData, false, true, false, true);
                        _dexph.UpdateBodySummaryData(bfd);
                        return dif[0];
                    }
                    else
                    {
                        return this.AddProductsToBodyForDuplicatewin(bfd, rowData, configData);
                    }
                }
                else
                {
                    return this.AddProductsToBodyForDuplicatewin(bfd, rowData, configData);
                }
            }
            else
            {
                return this.AddProductsToBodyForDuplicatewin(bfd, rowData, configData);
            }
        }

        /// <summary>
        /// Creates a default body row, fills it from the chosen row, adds it to the grid and
        /// refreshes the summary. It returns the new row.
        /// </summary>
        private FTransDynamicData AddProductsToBodyForDuplicatewin(BFD bfd, FTransDynamicData rowData, FTransFeaturesData configData)
        {
            FTransDynamicData bodyData = new FTransDynamicData((IDictionary<string, FTransValuesData>)new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
            bodyData = AddProductsForDuplicatewin(rowData, bodyData, configData);
            _dexph.AddItemsToSource(bfd, bodyData);
            _dexph.UpdateBodySummaryData(bfd);
            return bodyData;
        }

        /// <summary>
        /// Copies the chosen row's product, classification, barcode and pricing fields into the new
        /// line. Quantity is fixed at 1, whatever the chosen row held.
        /// </summary>
        private FTransDynamicData AddProductsForDuplicatewin(FTransDynamicData rowData, FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            bodyData.AssignKeyValue(FCols.Product.ToString(), rowData.GetCMDTValue(FCols.Product.ToString()));
            bodyData.AssignKeyValue(FCols.Barcodes.ToString(), rowData.GetStringTValue(FCols.Barcodes.ToString()));
            bodyData.AssignKeyValue(FCols.Brand.ToString(), rowData.GetCMDTValue(FCols.Brand.ToString()));
            bodyData.AssignKeyValue(FCols.Category.ToString(), rowData.GetCMDTValue(FCols.Category.ToString()));
            bodyData.AssignKeyValue(FCols.SubCategory.ToString(), rowData.GetCMDTValue(FCols.SubCategory.ToString()));
            bodyData.AssignKeyValue(FCols.Type.ToString(), rowData.GetCMDTValue(FCols.Type.ToString()));
            bodyData.AssignKeyValue(FCols.Colour.ToString(), rowData.GetCMDTValue(FCols.Colour.ToString()));
            bodyData.AssignKeyValue(FCols.Size.ToString(), rowData.GetCMDTValue(FCols.Size.ToString()));
            bodyData.AssignKeyValue(FCols.PartNo.ToString(), rowData.GetStringTValue(FCols.PartNo.ToString()));
            bodyData.AssignKeyValue(FCols.StyleNo.ToString(), rowData.GetStringTValue(FCols.StyleNo.ToString()));
            bodyData.AssignKeyValue(FCols.DesignNo.ToString(), rowData.GetStringTValue(FCols.DesignNo.ToString()));
            //SalesDiscounts
            bodyData.AssignKeyValue(FCols.Rate.ToString(), rowData.GetDecimalTValue(FCols.Rate.ToString()));
            bodyData.AssignKeyValue(FCols.Netvalue.ToString(), rowData.GetDecimalTValue(FCols.Netvalue.ToString()));
            bodyData.AssignKeyValue(FCols.Netamount.ToString(), rowData.GetDecimalTValue(FCols.Netamount.ToString()));
            bodyData.AssignKeyValue(FCols.Discount.ToString(), rowData.GetDecimalTValue(FCols.Discount.ToString()));
            bodyData.AssignKeyValue(FCols.SalesDiscount.ToString(), rowData.GetDecimalTValue(FCols.SalesDiscount.ToString()));
            bodyData.AssignKeyValue(SMColsNames.RSPDiscRate.ToString(), rowData.GetDecimalTValue(SMColsNames.RSPDiscRate.ToString()));
            bodyData.AssignKeyValue(SMColsNames.RSPDisc.ToString(), rowData.GetDecimalTValue(SMColsNames.RSPDisc.ToString()));
            // WSP is copied only when wholesale pricing is enabled; otherwise the new line keeps
            // its default WSP.
            if (LoginUserOptions.EnableWSP == true)
                bodyData.AssignKeyValue(SMColsNames.WSP.ToString(), rowData.GetDecimalTValue(SMColsNames.WSP.ToString()));
            bodyData.AssignKeyValue(FCols.Qty.ToString(), System.Convert.ToDecimal(1));
            // SERef is added with the chosen row's value. A Multimrp list is created only when
            // that value is positive, so lines without a reference get no barcode list here.
            bodyData.AddMemberToDict(FCols.SERef.ToString(), FDataTypes.FInt.ToString(), rowData.GetTValue(FCols.SERef.ToString()));
            if (rowData.GetIntTValue(FCols.SERef.ToString()) > 0)
            {
                List<CommonMstData> barcodeList = new List<CommonMstData>();
                CommonMstData dr = new CommonMstData();
                dr.Id = rowData.GetIntTValue(FCols.SERef.ToString());
                dr.Name = rowData.GetStringTValue(FCols.Barcodes.ToString());
                barcodeList.Add(dr);
                bodyData.AddMemberToDict(FCols.Multimrp.ToString(), FDataTypes.List.ToString(), barcodeList);
            }
            // Both branches differ only in the first calculation flag: it is true when the chosen
            // rate is zero or negative, so the calculation path differs when no rate came with the
            // row.
            if (rowData.GetDecimalTValue(FCols.Rate.ToString()) > 0)
                new SMCalculationHelper().SMCalculations(bodyData, configData._headerData, false, true, true, false);
            else
                new SMCalculationHelper().SMCalculations(bodyData, configData._headerData, true, true, true, false);
            return bodyData;
        }
        #endregion

        #region NormalProductsAdding

        /// <summary>
        /// Adds a non-barcode product from the given row's Load fields, or merges it into a
        /// matching line, then clears the header's SMPinvMain fields. The merged or new row is
        /// returned.
        /// </summary>
        public FTransDynamicData NormalProductsAdding(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            // An empty barcode list is passed, so a serial-number merge from this path appends
            // nothing to the Multimrp list.
            FTransDynamicData odr = AddAllProductsToBody(rowData, new List<CommonMstData>(), configData);
            new LandevelDesignerHelper().HeaderClearProcessByAddress(configData, FTabs.SMPinvMain.ToString());
            return odr;
        }

        /// <summary>
        /// Merges into an existing line unless the header flag DNAQWS is true, in which case a new
        /// line is always added. Matching depends on whether rowData has a barcode type.
        /// </summary>
        public FTransDynamicData AddAllProductsToBody(FTransDynamicData rowData, List<CommonMstData> barcodeList, FTransFeaturesData configData)
        {
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPinvlistEntry.ToString(), configData);
            if (configData._headerData.GetBooleanTValue(SMColsNames.DNAQWS.ToString()) == false)
            {
                var bodySource = _dexph.GetBodyDataSource(bfd).ToList();
                if (bodySource != null)
                {
                    var dif = new List<FTransDynamicData>();
                    // With a barcode type above zero, only lines whose Barcodes is empty are merge
                    // targets, so barcoded lines of the same product stay separate; without one,
                    // any positive-quantity line of the product matches.
                    if (rowData.GetIntTValue(FCols.BarType.ToString()) > 0)
                    {
                        dif = bodySource.Where(x => ((x.GetCMDTValue(FCols.Product.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.LoadProduct.ToString()).Id)) & string.IsNullOrEmpty(x.GetStringTValue(FCols.Barcodes.ToString())) & x.GetDecimalTValue(FCols.Qty.ToString()) > 0)).ToList();
                    }
                    else
                        dif = bodySource.Where(x => (x.GetCMDTValue(FCols.Product.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.LoadProduct.ToString()).Id) & x.GetDecimalTValue(FCols.Qty.ToString()) > 0)).ToList();
                    if (dif != null && dif.Count() > 0)
                    {
                        // Example: an existing Qty of 4 with LoadQty 3 becomes 7. When rowData has
                        // no LoadQty key, the line goes up by 1 instead.
                        if (rowData._MyDict.ContainsKey(FCols.LoadQty.ToString()))
                            dif[0].AssignKeyValue(FCols.Qty.ToString(), dif[0].GetDecimalTValue(FCols.Qty.ToString()) + rowData.GetDecimalTValue(FCols.LoadQty.ToString()));
                        else
                            dif[0].AssignKeyValue(FCols.Qty.ToString(), dif[0].GetDecimalTValue(FCols.Qty.ToString()) + System.Convert.ToDecimal(1));                       
                        // For serial-number lines, the given barcodes are appended to the Multimrp
                        // list and Barcodes is rebuilt as their comma-joined names.
                        if (dif[0].GetIntTValue(FCols.BarType.ToString()).Equals(System.Convert.ToInt32(BarcodeTypeId.SerialNo)))
                        {
                            if (dif[0].GetTValue(FCols.Multimrp.ToString()) != null && dif[0].GetTValue(FCols.Multimrp.ToString()) is List<CommonMstData>)
                            {
                                List<CommonMstData> sebarcodelist = dif[0].GetTValue(FCols.Multimrp.ToString()) as List<CommonMstData>;
                                sebarcodelist.AddRange(barcodeList);
                                dif[0].AssignKeyValue(FCols.Multimrp.ToString(), sebarcodelist);
                                dif[0].AssignKeyValue(FCols.Barcodes.ToString(), GetConatinationBarodes(sebarcodelist));
                            }
                        }
                        // The merged row is recalculated and the summary refreshed before the
                        // existing row is returned.
                        new SMCalculationHelper().SMCalculations(dif[0], configData._headerData, false, true, false, true);
                        _dexph.UpdateBodySummaryData(bfd);
                        return dif[0];
                    }
                    else
                    {
                        return this.AddProductsToBody(bfd, rowData, barcodeList, configData);
                    }
                }
                else
                {
                    return this.AddProductsToBody(bfd, rowData, barcodeList, configData);
                }
            }
            else
            {
                return this.AddProductsToBody(bfd, rowData, barcodeList, configData);
            }
        }

        /// <summary>
        /// Builds a default body row, fills it by AddProducts and adds it to the grid. Unlike the
        /// duplicate-window path, no summary refresh is done here. The barcodesList argument is not
        /// used in building the row.
        /// </summary>
        private FTransDynamicData AddProductsToBody(BFD bfd, FTransDynamicData rowData, List<CommonMstData> barcodesList, FTransFeaturesData configData)
        {
            FTransDynamicData bodyData = new FTransDynamicData((IDictionary<string, FTransValuesData>)new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));            
            bodyData = AddProducts(rowData, bodyData, configData);
            _dexph.AddItemsToSource(bfd, bodyData);
            return bodyData;
        }

        /// <summary>
        /// Joins the Name of each entry with commas and puts no comma after the last one. Example:
        /// A1, B2, C3 gives "A1,B2,C3"; one entry gives "A1"; an empty list gives an empty string.
        /// </summary>
        private string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string itembarcode = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == barcodeList.Count() - 1)
                {
                    itembarcode += barcodeList[i].Name;
                }
                else
                {
                    itembarcode += barcodeList[i].Name + ",";
                }
            }
            return itembarcode;
        }

        /// <summary>
        /// Maps each header Load field onto its body column and then runs line calculations.
        /// Quantity comes from LoadQty only when that key exists, otherwise it is 1.
        /// </summary>
        private FTransDynamicData AddProducts(FTransDynamicData rowData, FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            // Supplier and product come from LoadSupplier and LoadProduct as master-data values,
            // so the line keeps both the id and the display data.
            bodyData.AssignKeyValue(FCols.Supplier.ToString(), rowData.GetCMDTValue(FCols.LoadSupplier.ToString()));
            bodyData.AssignKeyValue(FCols.Product.ToString(), rowData.GetCMDTValue(FCols.LoadProduct.ToString()));
            if (rowData._MyDict.ContainsKey(FCols.LoadQty.ToString()))
                bodyData.AssignKeyValue(FCols.Qty.ToString(), rowData.GetDecimalTValue(FCols.LoadQty.ToString()));
            else
                bodyData.AssignKeyValue(FCols.Qty.ToString(), System.Convert.ToDecimal(1));
            bodyData.AssignKeyValue(FCols.Free.ToString(), rowData.GetDecimalTValue(FCols.LoadFree.ToString()));
            bodyData.AssignKeyValue(FCols.Rate.ToString(), rowData.GetDecimalTValue(FCols.LoadRate.ToString()));
            bodyData.AssignKeyValue(FCols.Discount.ToString(), rowData.GetDecimalTValue(FCols.LoadDiscount.ToString()));
            bodyData.AssignKeyValue(FCols.Netvalue.ToString(), rowData.GetDecimalTValue(FCols.LoadNetvalue.ToString()));
            bodyData.AssignKeyValue(FCols.Netamount.ToString(), rowData.GetDecimalTValue(FCols.LoadNetamount.ToString()));
            bodyData.AssignKeyValue(FCols.Total.ToString(), rowData.GetDecimalTValue(FCols.LoadTotal.ToString()));
            bodyData.AssignKeyValue(FCols.StockValue.ToString(), rowData.GetDecimalTValue(FCols.LoadStockValue.ToString()));
            bodyData.AssignKeyValue(FCols.Mrp.ToString(), rowData.GetDecimalTValue(FCols.LoadMrp.ToString()));
            bodyData.AssignKeyValue(FCols.StockMrp.ToString(), rowData.GetDecimalTValue(FCols.LoadStockMrp.ToString()));
            bodyData.AssignKeyValue(FCols.StockRate.ToString(), rowData.GetDecimalTValue(FCols.LoadPRate.ToString()));
            // StockRate ends up holding LoadStockRate, because this assignment replaces the
            // LoadPRate value set just before.
            bodyData.AssignKeyValue(FCols.StockRate.ToString(), rowData.GetDecimalTValue(FCols.LoadStockRate.ToString()));
            // When LoadRate is zero or negative, the first calculation flag is true; a positive
            // rate uses the same call with that flag false.
            if (rowData.GetDecimalTValue(FCols.LoadRate.ToString()) > 0)
                new SMCalculationHelper().SMCalculations(bodyData, configData._headerData, false, true, true, false);
            else
                new SMCalculationHelper().SMCalculations(bodyData, configData._headerData, true, true, true, false);
            return bodyData;
        }
        #endregion

        #region StaticandSplitableIndentAndSales
        /// <summary>
        /// This function process for the static and splitable barcode continue products which is adding in list
        /// </summary>
        /// <param name="configData"></param>
        /// <param name="rowData"></param>
        private FTransDynamicData StaticBarcodeProductProcess(FTransFeaturesData configData, FTransDynamicData rowData)
        {
            // The product comes from the header's LoadProduct while the quantity comes from
            // rowData, so both must describe the same entry.
            long product = configData._headerData.GetCMDTValue(FCols.LoadProduct.ToString()).Id;
            decimal qty = rowData.GetDecimalTValue(FCols.LoadQty.ToString());
            string query = new SMTransQuerysHelper().GetStaticBarcodeCodeQuery(product);
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dt != null && dt.Rows.Count > 0)
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPinvlistEntry.ToString(), configData);
                var bodySource = _dexph.GetBodyDataSource(bfd);
                if (bodySource != null && bodySource.Count > 0)
                {
                    // Matching uses the first query row's ProductId and Code against each line's
                    // product id text and Barcodes. Example: Code "X12" merges only into a line
                    // whose Barcodes is exactly "X12".
                    var dif = bodySource.Where(x => x.GetCMDTValue(FCols.Product.ToString()).Id.ToString().Equals(dt.Rows[0]["ProductId"].ToString()) && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(dt.Rows[0]["Code"].ToString())).ToList();
                    if (dif != null && dif.Count() > 0)
                    {
                        // The whole LoadQty is added to the matched line, not a single unit, and
                        // then only that row is recalculated.
                        dif[0].AssignKeyValue(FCols.Qty.ToString(), dif[0].GetDecimalTValue(FCols.Qty.ToString()) + qty);
                        new SMCalculationHelper().SMCalculations(dif[0], configData._headerData, false, true, false, true);
                    }
                    else
                    {
                        this.StaticBarcodeProductAddingToBody(configData, dt.Rows[0]["ProductId"].ToString(), dt.Rows[0]["Code"].ToString(), rowData);
                    }
                }
                else
                {
                    this.StaticBarcodeProductAddingToBody(configData, dt.Rows[0]["ProductId"].ToString(), dt.Rows[0]["Code"].ToString(), rowData);
                }
            }
            else
            {
                new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Exclaimation, "Barcode invalid or sold.").ShowDialog();
            }
            // The header is cleared on every path here, including after the invalid-barcode
            // warning, and null is always returned.
            new LandevelDesignerHelper().HeaderClearProcessByAddress(configData, FTabs.SMpinvHeader.ToString());
            return null;
        }

        /// <summary>
        /// Creates a body line for a static-barcode product from the header's Load values and the
        /// given code. It calculates the line before adding it to the grid.
        /// </summary>
        private void StaticBarcodeProductAddingToBody(FTransFeaturesData configData, string productId, string productCode, FTransDynamicData rowData)
        {
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPinvlistEntry.ToString(), configData);
            FTransDynamicData bodyData = new FTransDynamicData((IDictionary<string, FTransValuesData>)new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
            // Product is assigned the raw id string rather than a master-data object.
            bodyData.AssignKeyValue(FCols.Product.ToString(), productId);
            bodyData.AssignKeyValue(FCols.Qty.ToString(), rowData.GetDecimalTValue(FCols.LoadQty.ToString()));
            bodyData.AssignKeyValue(FCols.Free.ToString(), rowData.GetDecimalTValue(FCols.LoadFree.ToString()));
            bodyData.AssignKeyValue(FCols.Rate.ToString(), rowData.GetDecimalTValue(FCols.LoadRate.ToString()));
            bodyData.AssignKeyValue(FCols.Discount.ToString(), rowData.GetDecimalTValue(FCols.LoadDiscount.ToString()));
            bodyData.AssignKeyValue(FCols.Netvalue.ToString(), rowData.GetDecimalTValue(FCols.LoadNetvalue.ToString()));
            bodyData.AssignKeyValue(FCols.Netamount.ToString(), rowData.GetDecimalTValue(FCols.LoadNetamount.ToString()));
            bodyData.AssignKeyValue(FCols.Total.ToString(), rowData.GetDecimalTValue(FCols.LoadTotal.ToString()));
            bodyData.AssignKeyValue(FCols.StockValue.ToString(), rowData.GetDecimalTValue(FCols.LoadStockValue.ToString()));
            bodyData.AssignKeyValue(FCols.Mrp.ToString(), rowData.GetDecimalTValue(FCols.LoadMrp.ToString()));
            bodyData.AssignKeyValue(FCols.StockMrp.ToString(), rowData.GetDecimalTValue(FCols.LoadStockMrp.ToString()));
            bodyData.AssignKeyValue(FCols.StockRate.ToString(), rowData.GetDecimalTValue(FCols.LoadPRate.ToString()));
            bodyData.AssignKeyValue(FCols.StockRate.ToString(), rowData.GetDecimalTValue(FCols.LoadStockRate.ToString()));
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            CommonMstData dr = new CommonMstData();
            // Convert.ToInt64 throws if productId is not numeric text. The Multimrp entry pairs
            // that product id with the code, and Barcodes is set to the same code.
            dr.Id = System.Convert.ToInt64(productId);
            dr.Name = productCode;
            barcodeList.Add(dr);
            bodyData.AssignKeyValue(FCols.Barcodes.ToString(), dr.Name);
            bodyData.AddMemberToDict(FCols.Multimrp.ToString(), FDataTypes.List.ToString(), barcodeList);
            if (rowData.GetDecimalTValue(FCols.LoadRate.ToString()) > 0)
                new SMCalculationHelper().SMCalculations(bodyData, configData._headerData, false, true, true, false);
            else
                new SMCalculationHelper().SMCalculations(bodyData, configData._headerData, true, true, true, false);
            _dexph.AddItemsToSource(bfd, bodyData);
        }       
        #endregion

        #region AddButtonClickProcessForOutProducts
        /// <summary>
        /// Adds a scanned row directly, or merges it into a line with the same product id, rate and
        /// barcode unless DoNotAppendQtyWhileScanning is set. No positive-quantity check is made on
        /// the existing line.
        /// </summary>
        public FTransDynamicData AddBarcodesToBodyWhileBarcodeScanWithoutOption(FTransDynamicData rowData, List<CommonMstData> barcodeList, FTransFeaturesData configData)
        {
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPinvlistEntry.ToString(), configData);
            if (LoginUserOptions.DoNotAppendQtyWhileScanning == false)
            {
                var bodySource = _dexph.GetBodyDataSource(bfd).ToList();
                if (bodySource != null)
                {
                    var dif = bodySource.Where(x => (x.GetCMDTValue(FCols.Product.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.Product.ToString()).Id) && (x.GetDecimalTValue(FCols.Rate.ToString()) == rowData.GetDecimalTValue(FCols.Rate.ToString())) && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(rowData.GetStringTValue(FCols.Barcodes.ToString())))).ToList();
                    if (dif != null && dif.Count() > 0)
                    {
                        // The scanned row's own Qty is added. Example: an existing 2 plus a
                        // scanned 1 gives 3.
                        dif[0].AssignKeyValue(FCols.Qty.ToString(), dif[0].GetDecimalTValue(FCols.Qty.ToString()) + rowData.GetDecimalTValue(FCols.Qty.ToString()));
                        // Serial-number lines gain the scanned barcodes in their Multimrp list and
                        // get a rebuilt comma-joined Barcodes string.
                        if (dif[0].GetIntTValue(FCols.BarType.ToString()).Equals(System.Convert.ToInt32(BarcodeTypeId.SerialNo)))
                        {
                            if (dif[0].GetTValue(FCols.Multimrp.ToString()) != null && dif[0].GetTValue(FCols.Multimrp.ToString()) is List<CommonMstData>)
                            {
                                List<CommonMstData> sebarcodelist = dif[0].GetTValue(FCols.Multimrp.ToString()) as List<CommonMstData>;
                                sebarcodelist.AddRange(barcodeList);
                                dif[0].AssignKeyValue(FCols.Multimrp.ToString(), sebarcodelist);
                                dif[0].AssignKeyValue(FCols.Barcodes.ToString(), GetConatinationBarodes(sebarcodelist));
                            }
                        }
                        // The merged line is recalculated, then the summary is refreshed.
                        new SMCalculationHelper().SMCalculations(dif[0], configData._headerData, false, true, false, true);
                        _dexph.UpdateBodySummaryData(bfd);
                        return dif[0];
                    }
                    else
                    {
                        // The passed row object itself is added to the grid and returned, without
                        // being copied into a default dictionary first, so later edits to either
                        // affect the grid row.
                        _dexph.AddItemsToSource(bfd, rowData);
                        return rowData;
                    }
                }
                else
                {
                    _dexph.AddItemsToSource(bfd, rowData);
                    return rowData;
                }
            }
            else
            {
                _dexph.AddItemsToSource(bfd, rowData);
                return rowData;
            }
        }

        /// <summary>
        /// Entry for outgoing products. It needs a product id above zero and LoadQty of at least 1,
        /// then routes by rowData's BarType. Serial and IMEI types are refused, barcode types are
        /// looked up in the database and all others are added from the Load fields.
        /// </summary>
        internal FTransDynamicData AddButtonClickProcessForOutProducts(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            if (rowData.GetCMDTValue(FCols.LoadProduct.ToString()).Id > 0)
            {
                // Example: LoadQty 0.5 fails this check, shows the warning and returns null;
                // LoadQty 1 passes.
                if (rowData.GetDecimalTValue(FCols.LoadQty.ToString()) >= 1)
                {
                    // The item-wise rate option only moves MobileIMEINoType: when the option is on
                    // it takes the barcode lookup path, and when it is off it is refused with the
                    // serial-number types.
                    if (LoginUserOptions.EnableItemWiseRateInSM == true)
                    {
                        switch (rowData.GetIntTValue(FCols.BarType.ToString()))
                        {
                            case (int)BarcodeTypeId.SerialNo:
                            case (int)BarcodeTypeId.IMEINo:
                                return AddSerialNoProductsProcess(rowData, configData);
                            case (int)BarcodeTypeId.SplitableBarcode:
                            case (int)BarcodeTypeId.StaticBarcode:
                            case (int)BarcodeTypeId.MobileIMEINoType:
                                return AddingSplitableAndStaticBarcodeProductProcess(rowData.GetCMDTValue(FCols.LoadProduct.ToString()).Id, configData);
                            default:
                                return NormalProductsAdding(rowData, configData);
                        }
                    }
                    else
                    {
                        switch (rowData.GetIntTValue(FCols.BarType.ToString()))
                        {
                            case (int)BarcodeTypeId.SerialNo:
                            case (int)BarcodeTypeId.IMEINo:
                            case (int)BarcodeTypeId.MobileIMEINoType:
                                return AddSerialNoProductsProcess(rowData, configData);
                            case (int)BarcodeTypeId.SplitableBarcode:
                            case (int)BarcodeTypeId.StaticBarcode:
                                return AddingSplitableAndStaticBarcodeProductProcess(rowData.GetCMDTValue(FCols.LoadProduct.ToString()).Id, configData);
                            default:
                                return NormalProductsAdding(rowData, configData);
                        }
                    }
                }
                else
                    new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Exclaimation, "Qty should not be less than One.").ShowDialog();
            }
            else
            {
                new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Exclaimation, "Product Should not be empty.").ShowDialog();
            }
            // Reached only after one of the two warnings, since every successful branch above
            // returns directly.
            return null;
        }
        /// <summary>
        /// Serial and IMEI products are not added here. The user always gets a warning and null is
        /// returned.
        /// </summary>
        private FTransDynamicData AddSerialNoProductsProcess(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Exclaimation, "Please select barcode typeless (or) splitable barcode product only.").ShowDialog();
            return null;
        }

        /// <summary>
        /// Loads the static or splitable barcode rows for a product id and hands them to SMHelper's
        /// body-adding routine. The header is cleared whether or not rows were found, and null is
        /// always returned.
        /// </summary>
        private FTransDynamicData AddingSplitableAndStaticBarcodeProductProcess(long productId, FTransFeaturesData configData)
        {
            string query = new SMTransQuerysHelper().GetStatickOrSplitableProductGettingQuery(productId);
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dt != null && dt.Rows.Count > 0)
            {
                // This calls SMHelper's BodyRowsAddingProcess with a scheme type argument, not the
                // method of the same name in this struct.
                new SMHelper().BodyRowsAddingProcess(dt, configData, new SMSchemesTypes(0));
            }
            else
                new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Exclaimation, "Please select barcode typeless (or) splitable barcode product only.").ShowDialog();
            new LandevelDesignerHelper().HeaderClearProcessByAddress(configData, FTabs.SMpinvHeader.ToString());
            return null;
        }
        #endregion
    }
}
