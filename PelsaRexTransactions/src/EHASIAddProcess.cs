/*
 * Adds products to a transaction's body grid and lets the user pick barcodes for serial-number and
 * composite products. AddButtonClickProcess and BarcodeAddingProcess add from the header, while
 * the DALDEFEN, DLEHA and SREHA button handlers edit rows that already exist. Each entry point
 * checks product, quantity and sometimes bin, then either merges into a matching body row or
 * builds a new row from the body's default dictionary and appends it. Rows are FTransDynamicData
 * key/value bags: BARCODES holds a List<CommonMstData> and BarcodeText holds the comma-joined
 * barcode names. Every grid read or write goes through the shared _dexph field, and most
 * successful adds end by clearing the header.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using GarlaRex.Rules;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using System.Data;
using ZendaVan.BriroRen.Helpers;
using TalleTor.DataModel;

namespace PelsaRex.Transactions
{
    /// <summary>
    /// Its only instance state is _dexph. Every other helper (designer, barcode, calculation and
    /// transaction helpers) is created inside the method that needs it, so nothing else carries
    /// over between calls.
    /// </summary>
    public struct EHASIAddProcess
    {
        /// <summary>
        /// Grid-access helper used by every method here. It gets body data sources, appends items,
        /// replaces a grid's item source, reads a row's barcode list and refreshes summary totals.
        /// Because it is a field of a struct, copying the struct copies this reference too.
        /// </summary>
        FIDevExpHelper _dexph;
        /// <summary>
        /// Handles the header Add action. It returns the body row that was created or updated, or
        /// null when validation fails, a dialog is cancelled or a composite product is refused. The
        /// checks run in this order: header product id must be positive, QTY must be at least 1 (so
        /// 0.5 is rejected), then the WOI flag, then the barcode type. isComp decides whether this
        /// caller may add composite products at all.
        /// </summary>
        internal FTransDynamicData AddButtonClickProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource,
            FTransFeaturesData configData,bool isComp)
        {
            // Only the Id of the product value is tested, so an empty or unselected product gives
            // an id of zero or less and the product message is shown.
            if (rowData.GetCMDTValue(FCols.HdrProductId.ToString()).Id > 0)
            {
                // The comparison is on a decimal, so a quantity of exactly 1 passes and anything
                // smaller, including zero or a negative value, is refused.
                if (rowData.GetDecimalTValue(FCols.QTY.ToString()) >= 1)
                {
                    // When the row's WOI flag is true, the barcode type is ignored and the product
                    // goes down the normal path with its single looked-up barcode. No barcode
                    // dialog is opened.
                    if (rowData.GetBooleanTValue(DALDEFENColNames.WOI.ToString()))
                    {
                        return NormalProductsAdding(rowData, configData);
                    }
                    // SerialNo and CompositeProduct need the user to pick barcodes in a dialog.
                    // Every other type id, including zero, falls to the default case and is added
                    // as a normal product.
                    switch (rowData.GetIntTValue(FCols.BarcodeTypeId.ToString()))
                    {
                        case (int)BarcodeTypeId.SerialNo:
                            return AddSerialNoProductsProcess(rowData, configData);
                        case (int)BarcodeTypeId.CompositeProduct:
                            if (isComp)
                                return AddCompositeProductProcess(rowData, cpBodyDataSource, configData);
                            else
                            {
                                // When a composite product is refused, no row is touched and the
                                // header is not cleared. The break then falls through to the final
                                // return null.
                                CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "Composite Products can't be added.");
                                cmsg.ShowDialog();
                            }
                            break;
                        default:
                            return NormalProductsAdding(rowData, configData);
                    }
                }
                else
                {
                    CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "Qty should not be less than One.");
                    cmsg.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "Product Should not be empty.");
                cmsg.ShowDialog();
            }
            // Reached after every validation message and after the refused composite case. The
            // header keeps what the user entered so it can be corrected and added again.
            return null;
        }       
        /// <summary>
        /// Looks up the product's single barcode, wraps it in a one-item list and stores that list
        /// on rowData under BARCODES. AddAllProductsToBody then merges it into a body row or
        /// appends a new one. The header is cleared only after the body row has been written, and
        /// the affected body row is returned.
        /// </summary>
        FTransDynamicData NormalProductsAdding(FTransDynamicData rowData,FTransFeaturesData configData)
        {
            DALDEFENBarcodeHelper _bch = new DALDEFENBarcodeHelper();
            var barcode = _bch.GetBarcodeOFNormalProduct(rowData.GetCMDTValue(FCols.HdrProductId.ToString()).Id);
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            barcodeList.Add(barcode);
            rowData.AssignKeyValue(FCols.BARCODES.ToString(), barcodeList);
            var productData = AddAllProductsToBody(rowData, barcodeList, configData);
            ClearProductsFieldsInHeader(configData);
            return productData;
        }

        /// <summary>
        /// Resets the header tab through HeaderClearProcessByAddress, then blanks BarcodeText and
        /// BARCODES explicitly and moves focus back to the product entry through
        /// ProductOrAliasFocus. All add paths call this after a successful add so the next product
        /// starts from empty fields.
        /// </summary>
        void ClearProductsFieldsInHeader(FTransFeaturesData configData)
        {
            LandevelDesignerHelper _d2Helper = new LandevelDesignerHelper();
            _d2Helper.HeaderClearProcessByAddress(configData, FTabs.HeaderTab.ToString());
            configData._headerData.AssignKeyValue(FCols.BarcodeText.ToString(), string.Empty);
            // A plain object is not a List<CommonMstData>, so every `is List<CommonMstData>` test
            // in this struct treats the header as having no barcodes after a clear.
            configData._headerData.AssignKeyValue(FCols.BARCODES.ToString(), new object());
            DALDEFENTransHelper _transH = new DALDEFENTransHelper();
            _transH.ProductOrAliasFocus(configData);
        }
        /// <summary>
        /// Chooses between merging into an existing row and appending a new one. When the header's
        /// DNAQWS flag is false, it looks for body rows with the same product and a Rate equal to
        /// the entered RateExcludingTax, and updates only the first match. In every other case a
        /// new row is appended. Example: a row at rate 100 with OpnQty 2 plus a new entry of QTY 3
        /// at rate 100 becomes one row with OpnQty 5. The same product entered at rate 110 gets its
        /// own row.
        /// </summary>
        FTransDynamicData AddAllProductsToBody(FTransDynamicData rowData, List<CommonMstData> barcodeList,
            FTransFeaturesData configData)
        {
            BFD _iDRBFDS;
            LandevelDesignerHelper _d2Helper = new LandevelDesignerHelper();
            // The BFD for the main body tab. All lookups, merges and the summary refresh in this
            // method work on this grid.
            _iDRBFDS = _d2Helper.GetBFD(FTabs.DirectInvoiceBodyTab.ToString(), configData);
            if(!configData._headerData.GetBooleanTValue(DALDEFENColNames.DNAQWS.ToString()))
            {
                var tempBodyData = _dexph.GetBodyDataSource(_iDRBFDS).ToList();
                if (tempBodyData != null)
                {
                    // Both the product id and the rate must match. Decimal Equals compares numeric
                    // value, so 100.00 and 100 count as the same rate.
                    var resultedLeadTransData = tempBodyData.Where(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.HdrProductId.ToString()).Id)
                            && x.GetDecimalTValue(FCols.Rate.ToString()).Equals(rowData.GetDecimalTValue(FCols.RateExcludingTax.ToString())))
                    .ToList();
                    if (resultedLeadTransData != null && resultedLeadTransData.Count() > 0)
                    {
                        // Quantities add up and are never replaced: the entered QTY is added onto
                        // the row's existing OpnQty.
                        resultedLeadTransData[0].AssignKeyValue(FCols.OpnQty.ToString(), resultedLeadTransData[0].GetDecimalTValue(FCols.OpnQty.ToString())
                            + rowData.GetDecimalTValue(FCols.QTY.ToString()));
                        // Only serial-number and composite rows keep a list with one barcode per
                        // unit. For those rows the new barcodes are appended and BarcodeText is
                        // rebuilt. A normal product row keeps its original single barcode even
                        // after its quantity grows.
                        if (resultedLeadTransData[0].GetIntTValue(FCols.BarcodeTypeId.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.SerialNo))
                        || resultedLeadTransData[0].GetIntTValue(FCols.BarcodeTypeId.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.CompositeProduct)))
                        {
                            if (resultedLeadTransData[0].GetTValue(FCols.BARCODES.ToString()) != null
                            && resultedLeadTransData[0].GetTValue(FCols.BARCODES.ToString()) is List<CommonMstData>)
                            {
                                // The cast returns the row's own list, so AddRange changes the
                                // stored list directly before it is assigned back.
                                var conBarcodesList = resultedLeadTransData[0].GetTValue(FCols.BARCODES.ToString()) as List<CommonMstData>;
                                conBarcodesList.AddRange(barcodeList);
                                resultedLeadTransData[0].AssignKeyValue(FCols.BARCODES.ToString(), conBarcodesList);
                                // The text is rebuilt from the whole merged list. For example,
                                // existing [S1, S2] plus new [S3] gives "S1,S2,S3".
                                resultedLeadTransData[0].AssignKeyValue(FCols.BarcodeText.ToString(), GetConatinationBarodes(conBarcodesList));
                            }
                        }
                        DALDEFENCalculationHelper _cal = new DALDEFENCalculationHelper();
                        // Totals are recomputed on the merged row with the flags (false, true,
                        // false), the same ones AddProducts uses when a rate is entered. The
                        // summary refresh that follows brings the grid's totals up to date with
                        // the new quantity.
                        _cal.DALDEFENCalculations(resultedLeadTransData[0], configData._headerData, false, true, false);
                        _dexph.UpdateBodySummaryData(_iDRBFDS);
                        return resultedLeadTransData[0];
                    }
                    else
                    {
                        return AddProductsToBody(_iDRBFDS, rowData, barcodeList, configData);
                    }
                }
                else
                {
                    return AddProductsToBody(_iDRBFDS, rowData, barcodeList, configData);
                }
            }
            else
            {
                return AddProductsToBody(_iDRBFDS, rowData, barcodeList, configData);
            }
        }
        /// <summary>
        /// Builds a new body row from the body's default dictionary, so every body column starts
        /// with its default value. AddProducts then fills it from the header row. BarcodeText is
        /// set from the barcode list, BARCODES is attached, and the row is appended to the grid
        /// through _dexph. The new row is returned to the caller.
        /// </summary>
        FTransDynamicData AddProductsToBody(BFD bfd, FTransDynamicData rowData, List<CommonMstData> barcodesList,
            FTransFeaturesData configData)
        {
            FTransDynamicData bodyData;
            FV2DesignerHelper _d2Helper = new FV2DesignerHelper();
            bodyData = new FTransDynamicData(_d2Helper.GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
            bodyData = AddProducts(rowData, bodyData, configData);
            // Composite-product rows keep BarcodeText at its default value. Every other type gets
            // the comma-joined names of barcodesList.
            if (!bodyData.GetIntTValue(FCols.BarcodeTypeId.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.CompositeProduct)))
            {
                bodyData.AssignKeyValue(FCols.BarcodeText.ToString(), GetConatinationBarodes(barcodesList));
            }
            // BARCODES is added as an Object-typed member that holds the same list instance the
            // caller passed in.
            bodyData.AddMemberToDict(FCols.BARCODES.ToString(), FDataTypes.Object.ToString(), barcodesList);
            _dexph.AddItemsToSource(bfd, bodyData);
            return bodyData;
        }

        /// <summary>
        /// Joins the Name of each barcode with commas and adds no trailing comma: [A, B, C] gives
        /// "A,B,C", a single item gives just its name, and an empty list gives an empty string. A
        /// null list is not handled and its Count() call would throw.
        /// </summary>
        string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string conBarcodes = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == barcodeList.Count() - 1)
                {
                    conBarcodes += barcodeList[i].Name;
                }
                else
                {
                    conBarcodes = conBarcodes + barcodeList[i].Name + ",";
                }
            }
            return conBarcodes;

        }

        /// <summary>
        /// Copies the header row's values onto body keys. HdrProductId is copied whole into
        /// ProductId, QTY into OpnQty and RateExcludingTax into Rate, and each Hdr-prefixed amount
        /// goes to the body column of the same name without the prefix. ProTypeId and BarcodeTypeId
        /// are added as Integer members so later code can branch on the barcode type. Calculations
        /// then run on the new row, with flags that depend on whether a rate was entered.
        /// </summary>
        FTransDynamicData AddProducts(FTransDynamicData rowData, FTransDynamicData bodyData,FTransFeaturesData configData)
        {
            bodyData.AssignKeyValue(FCols.ProductId.ToString(), rowData.GetCMDTValue(FCols.HdrProductId.ToString()));
            bodyData.AddMemberToDict(FCols.ProTypeId.ToString(), FDataTypes.Integer.ToString(), rowData.GetIntTValue(FCols.ProTypeId.ToString()));
            bodyData.AddMemberToDict(FCols.BarcodeTypeId.ToString(), FDataTypes.Integer.ToString(), rowData.GetIntTValue(FCols.BarcodeTypeId.ToString()));
            bodyData.AssignKeyValue(FCols.OpnQty.ToString(), rowData.GetDecimalTValue(FCols.QTY.ToString()));
            bodyData.AssignKeyValue(FCols.NetRate.ToString(), rowData.GetDecimalTValue(FCols.HdrNetRate.ToString()));
            bodyData.AssignKeyValue(FCols.Rate.ToString(), rowData.GetDecimalTValue(FCols.RateExcludingTax.ToString()));
            bodyData.AssignKeyValue(FCols.BasicTotal.ToString(), rowData.GetDecimalTValue(FCols.HdrBasicTotal.ToString()));
            bodyData.AssignKeyValue(FCols.SalesValue.ToString(), rowData.GetDecimalTValue(FCols.HdrSalesValue.ToString()));
            bodyData.AssignKeyValue(FCols.Gross.ToString(), rowData.GetDecimalTValue(FCols.HdrGross.ToString()));
            bodyData.AssignKeyValue(FCols.TaxableAmount.ToString(), rowData.GetDecimalTValue(FCols.HdrTaxableAmount.ToString()));
            bodyData.AssignKeyValue(FCols.TaxAmount.ToString(), rowData.GetDecimalTValue(FCols.HdrTaxAmount.ToString()));
            bodyData.AssignKeyValue(FCols.TotalTaxAmount.ToString(), rowData.GetDecimalTValue(FCols.HdrTotalTaxAmount.ToString()));
            bodyData.AssignKeyValue(FCols.NetValue.ToString(), rowData.GetDecimalTValue(FCols.HdrNetValue.ToString()));
            bodyData.AssignKeyValue(FCols.CessAmount.ToString(), rowData.GetDecimalTValue(FCols.HdrCessAmount.ToString()));
            bodyData.AssignKeyValue(FCols.RoundOff.ToString(), rowData.GetDecimalTValue(FCols.HdrRoundOff.ToString()));
            // Either branch of the HdrTaxAmount test makes the same call with (false, true,
            // false), so only the sign of RateExcludingTax decides which flags are used.
            if (rowData.GetDecimalTValue(FCols.RateExcludingTax.ToString()) > 0)
            {
                if (!configData._headerData._MyDict.ContainsKey(FCols.HdrTaxAmount.ToString()))
                {
                    DALDEFENCalculationHelper _cal = new DALDEFENCalculationHelper();
                    _cal.DALDEFENCalculations(bodyData, configData._headerData, false, true, false);
                }
                else
                {
                    DALDEFENCalculationHelper _cal = new DALDEFENCalculationHelper();
                    _cal.DALDEFENCalculations(bodyData, configData._headerData, false, true, false);
                }
            }
            else
            {
                // With a rate of zero or less, the flags (true, true, true) are used. AddBarcode
                // uses the same set for scanned rows, which carry no rate.
                DALDEFENCalculationHelper _cal = new DALDEFENCalculationHelper();
                _cal.DALDEFENCalculations(bodyData, configData._headerData, true, true, true);
            }
            return bodyData;
        }

        /// <summary>
        /// Adds a serial-number product through the barcode dialog. A bin must be selected first.
        /// The barcodes already on the first body row of this product are passed to the dialog
        /// together with the product id, the bin id and the name of the quantity key. Only when the
        /// user clicks OK do the chosen barcodes go through AddAllProductsToBody and the header get
        /// cleared. Otherwise the method returns null and leaves the header as it is.
        /// </summary>
        FTransDynamicData AddSerialNoProductsProcess(FTransDynamicData rowData,FTransFeaturesData configData)
        {
            if (BinValidation(configData))
            {
                BFD _iDRBFDS;
                LandevelDesignerHelper _d2Helper = new LandevelDesignerHelper();
                _iDRBFDS = _d2Helper.GetBFD(FTabs.DirectInvoiceBodyTab.ToString(), configData);
                var bodyData = _dexph.GetBodyDataSource(_iDRBFDS).ToList();
                if (bodyData != null)
                {
                    // The match is on product only, with no rate check. Barcodes already held by a
                    // row of this product at a different rate are therefore still passed to the
                    // dialog.
                    var tempBodyData = bodyData.Where(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.HdrProductId.ToString()).Id)).ToList();
                    List<CommonMstData> barcodesList = new List<CommonMstData>();
                    if (tempBodyData != null && tempBodyData.Count() > 0)
                    {
                        if (tempBodyData[0].GetTValue(FCols.BARCODES.ToString()) != null
                            && tempBodyData[0].GetTValue(FCols.BARCODES.ToString()) is List<CommonMstData>)
                        {
                            barcodesList = tempBodyData[0].GetTValue(FCols.BARCODES.ToString()) as List<CommonMstData>;
                        }
                    }
                    // FCols.QTY is passed as the name of the quantity key on rowData, while the
                    // row-level handlers pass OpnQty. OKClicked is read right after the window is
                    // constructed.
                    var bcWindow = new DALDEFENSalesBarcodeDesign(rowData, rowData.GetCMDTValue(FCols.HdrProductId.ToString()).Id, barcodesList,
                        configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id, FCols.QTY.ToString(), true);
                    if (bcWindow.cwin.OKClicked)
                    {
                        // The dialog's own barcodesList is added, not rowData's BARCODES. The
                        // merge rules in AddAllProductsToBody (rate match, DNAQWS) then apply as
                        // usual.
                        var pdata = AddAllProductsToBody(rowData, bcWindow.barcodesList, configData);
                        ClearProductsFieldsInHeader(configData);
                        return pdata;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Adds a composite product. It works on two grids: the composite grid
        /// (DirectInvoiceCPTabColumns), which holds component rows, and the main body, which holds
        /// the parent row. All barcodes already used by this product's component rows go to the
        /// dialog. On OK, the parent row is merged or appended in the body, and then the component
        /// rows are merged into the composite grid by CompositeProductId. Returns the parent row,
        /// or null when no bin is selected, the composite source is null, or the dialog is
        /// cancelled.
        /// </summary>
        FTransDynamicData AddCompositeProductProcess(FTransDynamicData rowData,List<FTransDynamicData> cpBodyDataSource,FTransFeaturesData configData)
        {
            FTransDynamicData bodyData = null;
            if (BinValidation(configData))
            {
                BFD _iDRBFDS;
                LandevelDesignerHelper _d2Helper = new LandevelDesignerHelper();
                _iDRBFDS = _d2Helper.GetBFD(FTabs.DirectInvoiceCPTabColumns.ToString(), configData);
                var bodyDataSource = _dexph.GetBodyDataSource(_iDRBFDS);
                if (bodyDataSource != null)
                {
                    // Every component row that belongs to this parent product is gathered, not
                    // just the first one, so the dialog sees all barcodes already taken.
                    var tempBodyData = bodyDataSource.Where(x =>
                    x.GetCMDTValue(FCols.ProductId.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.HdrProductId.ToString()).Id)).ToList();
                    List<CommonMstData> barcodesList = new List<CommonMstData>();
                    if (tempBodyData != null && tempBodyData.Count() > 0)
                    {
                        for (int i = 0; i < tempBodyData.Count(); i++)
                        {
                            // Each component row's barcode list comes from GetBarcodeList and is
                            // appended in grid order.
                            barcodesList.AddRange(_dexph.GetBarcodeList(tempBodyData[i]));
                        }
                    }
                    DALDEFENSalesBarcodesCompositeProductsDesign design = new DALDEFENSalesBarcodesCompositeProductsDesign(rowData, cpBodyDataSource,
                        barcodesList, configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id, true, FCols.HdrProductId.ToString(),
                        DALDEFENColNames.CompositeProductId.ToString(), FCols.QTY.ToString());
                    if (design.cwin.OKClicked)
                    {
                        // The parent row goes into the main body grid, which is separate from the
                        // composite grid read above.
                        BFD _bodyBFDS = _d2Helper.GetBFD(FTabs.DirectInvoiceBodyTab.ToString(), configData);
                        var bodyDataSource1 = _dexph.GetBodyDataSource(_bodyBFDS);
                        // The parent match is on product only. DNAQWS and rate are not checked
                        // here, unlike AddAllProductsToBody, so the same composite product always
                        // merges into its first body row.
                        var tempBodyData1 = bodyDataSource1.Where(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.HdrProductId.ToString()).Id)).ToList();
                        if (tempBodyData1 != null && tempBodyData1.Count() > 0)
                        {
                            // Parent quantity adds up. For example, OpnQty 2 plus QTY 1 gives 3.
                            tempBodyData1[0].AssignKeyValue(FCols.OpnQty.ToString(), tempBodyData1[0].GetDecimalTValue(FCols.OpnQty.ToString()) + rowData.GetDecimalTValue(FCols.QTY.ToString()));
                            var barcode = _dexph.GetBarcodeList(tempBodyData1[0]);
                            // The dialog's newly chosen barcodes are appended to the parent's
                            // existing list, and the combined list is stored back under BARCODES.
                            barcode.AddRange(design.barcodesList);
                            tempBodyData1[0].AssignKeyValue(FCols.BARCODES.ToString(), barcode);
                            DALDEFENCalculationHelper _cal = new DALDEFENCalculationHelper();
                            _cal.DALDEFENCalculations(tempBodyData1[0], configData._headerData, false, true, false);
                            _dexph.UpdateBodySummaryData(_iDRBFDS);
                            bodyData = tempBodyData1[0];
                        }
                        else
                        {
                            bodyData = AddProductsToBody(_bodyBFDS, rowData, design.barcodesList, configData);
                        }
                        // The count is taken before any dialog rows are appended, so the inner
                        // loop only visits composite rows that were present when the dialog
                        // closed. An empty grid skips the merge and takes the dialog rows as its
                        // whole item source instead.
                        int bodyDataSourceCount = bodyDataSource.Count();
                        if (bodyDataSourceCount > 0)
                        {
                            for (int i = 0; i < design._daldefenBodyDataSource.Count(); i++)
                            {
                                // For each component the dialog returns, the code checks whether
                                // any composite-grid row, for any parent, already has that
                                // CompositeProductId. If one does, every such row is merged. If
                                // none does, the dialog's row object is appended as it is.
                                var tempCompTransDatas = bodyDataSource.Where(x => x.GetCMDTValue(DALDEFENColNames.CompositeProductId.ToString()).Id
                                .Equals(design._daldefenBodyDataSource[i].GetCMDTValue(DALDEFENColNames.CompositeProductId.ToString()).Id)).ToList();
                                if (tempCompTransDatas != null && tempCompTransDatas.Count() > 0)
                                {
                                    for (int j = 0; j < bodyDataSourceCount; j++)
                                    {
                                        var compProId = bodyDataSource[j].GetCMDTValue(DALDEFENColNames.CompositeProductId.ToString()).Id;
                                        if (compProId.Equals(design._daldefenBodyDataSource[i].GetCMDTValue(DALDEFENColNames.CompositeProductId.ToString()).Id))
                                        {
                                            // Component quantities add up. For example, an
                                            // existing row with OpnQty 2 and text "X1,X2" plus a
                                            // dialog row with OpnQty 1 and text "X3" ends as
                                            // OpnQty 3 and "X1,X2,X3".
                                            bodyDataSource[j].AssignKeyValue(FCols.OpnQty.ToString(), bodyDataSource[j].GetDecimalTValue(FCols.OpnQty.ToString())
                                                + design._daldefenBodyDataSource[i].GetDecimalTValue(FCols.OpnQty.ToString()));
                                            bodyDataSource[j].AssignKeyValue(FCols.BarcodeText.ToString(), bodyDataSource[j].GetTValue(FCols.BarcodeText.ToString())
                                                + "," + design._daldefenBodyDataSource[i].GetTValue(FCols.BarcodeText.ToString()));
                                            // The barcode lists are joined the same way as the
                                            // text: the dialog row's list is appended to the
                                            // existing row's list and stored back.
                                            var barcodeList = _dexph.GetBarcodeList(bodyDataSource[j]);
                                            var newBarcodeList = _dexph.GetBarcodeList(design._daldefenBodyDataSource[i]);
                                            barcodeList.AddRange(newBarcodeList);
                                            bodyDataSource[j].AssignKeyValue(FCols.BARCODES.ToString(), barcodeList);
                                        }
                                    }
                                }
                                else
                                {
                                    _dexph.AddItemsToSource(_iDRBFDS, design._daldefenBodyDataSource[i]);
                                }
                            }
                        }
                        else
                        {
                            // The dialog's row objects are put into a new ObservableCollection
                            // that becomes the composite grid's item source, so the grid and the
                            // dialog's list hold the same row instances.
                            ObservableCollection<FTransDynamicData> iObjectList
                                = new ObservableCollection<FTransDynamicData>(design._daldefenBodyDataSource);
                            _dexph.AssignItemSourceToDataGrid(_iDRBFDS,iObjectList);
                        }
                        // The composite grid's summary is refreshed once after all merges, and the
                        // header is cleared only on this OK path.
                        _dexph.UpdateBodySummaryData(_iDRBFDS);
                        ClearProductsFieldsInHeader(configData);
                    }
                }
            }
            return bodyData;
        }

        /// <summary>
        /// Returns true when the header's BinId has a positive id. Otherwise it shows a message and
        /// returns false. The serial-number and composite add paths call it before opening any
        /// dialog, so no dialog opens without a bin.
        /// </summary>
        bool BinValidation(FTransFeaturesData configData)
        {
            if (configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id > 0)
            {
                return true;
            }
            CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "Please Select Bin");
            cmsg.ShowDialog();
            return false;
        }

        /// <summary>
        /// Focuses the header product entry. The ProductAlias combo box is preferred and
        /// HdrProductId is the fallback. A field is used only when its Element is a ComboBox, and
        /// if neither field qualifies the method does nothing.
        /// </summary>
        internal void ProductComboBoxFocus(FTransFeaturesData configData)
        {
            FTransValuesData tempFTrans;
            tempFTrans = configData._headerData.GetValue(FCols.ProductAlias.ToString());
            if (tempFTrans != null && tempFTrans.Element != null && tempFTrans.Element is ComboBox)
            {
                (tempFTrans.Element as ComboBox).Focus();
                return;
            }
            tempFTrans = configData._headerData.GetValue(FCols.HdrProductId.ToString());
            if (tempFTrans != null && tempFTrans.Element != null && tempFTrans.Element is ComboBox)
            {
                (tempFTrans.Element as ComboBox).Focus();
                return;
            }
        }

        /// <summary>
        /// Row-level barcode button for a body row that already exists. It reads the body keys
        /// ProductId and OpnQty, not the header keys, and applies the same product and quantity
        /// checks with the same messages. Only serial-number and composite types do anything. Other
        /// types return without a message, and no bin check is made here.
        /// </summary>
        public void DALDEFENButtonClickProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource, FTransFeaturesData configData)
        {
            if (rowData.GetCMDTValue(FCols.ProductId.ToString()).Id > 0)
            {
                if (rowData.GetDecimalTValue(FCols.OpnQty.ToString()) >= 1)
                {
                    switch (rowData.GetIntTValue(FCols.BarcodeTypeId.ToString()))
                    {
                        case (int)BarcodeTypeId.SerialNo:
                            DALDEFENBtnProductProcess(rowData, configData);
                            break;
                        case (int)BarcodeTypeId.CompositeProduct:
                            DALDEFENBtnCompositeProductProcess(rowData, cpBodyDataSource, configData);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "Qty should not be less than One.");
                    cmsg.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "Product Should not be empty.");
                cmsg.ShowDialog();
            }
        }
        /// <summary>
        /// Reopens the serial-number dialog with the row's current barcodes, using OpnQty as the
        /// quantity key. On OK, the row's BARCODES and BarcodeText are replaced with the dialog's
        /// list, so barcodes the user removed drop off the row. Quantity and totals are not
        /// recomputed here.
        /// </summary>
        void DALDEFENBtnProductProcess(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            List<CommonMstData> barcodesList = new List<CommonMstData>();
            if (rowData.GetTValue(FCols.BARCODES.ToString()) != null && rowData.GetTValue(FCols.BARCODES.ToString()) is List<CommonMstData>)
            {
                barcodesList = rowData.GetTValue(FCols.BARCODES.ToString()) as List<CommonMstData>;
            }
            var bcWindow = new DALDEFENSalesBarcodeDesign(rowData, rowData.GetCMDTValue(FCols.ProductId.ToString()).Id, barcodesList,
                configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id, FCols.OpnQty.ToString(), true);
            if (bcWindow.cwin.OKClicked)
            {
                rowData.AssignKeyValue(FCols.BarcodeText.ToString(), GetConatinationBarodes(bcWindow.barcodesList));
                rowData.AssignKeyValue(FCols.BARCODES.ToString(), bcWindow.barcodesList);
            }
        }
        /// <summary>
        /// Edits the barcodes of a composite row that already exists. The row's component rows are
        /// taken from cpBodyDataSource and their barcodes collected through
        /// GetExistingBarcodesList. On OK, each composite-grid row whose CompositeProductId appears
        /// in the dialog result gets the parent's OpnQty and the dialog row's text and barcodes.
        /// The parent's BARCODES then becomes all those component lists joined together. Dialog
        /// rows with no matching grid row are not added here.
        /// </summary>
        void DALDEFENBtnCompositeProductProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource,
            FTransFeaturesData configData)
        {
            var temCPBodyData = cpBodyDataSource.Where(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.ProductId.ToString()).Id)).ToList();
            var existingBarCodeList = GetExistingBarcodesList(temCPBodyData, rowData);
            DALDEFENSalesBarcodesCompositeProductsDesign design = new DALDEFENSalesBarcodesCompositeProductsDesign(rowData, temCPBodyData,
                        existingBarCodeList, configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id, true, FCols.ProductId.ToString(),
                        DALDEFENColNames.CompositeProductId.ToString(), FCols.OpnQty.ToString());
            if (design.cwin.OKClicked)
            {
                BFD _iDRBFDS;
                LandevelDesignerHelper _d2Helper = new LandevelDesignerHelper();
                _iDRBFDS = _d2Helper.GetBFD(FTabs.DirectInvoiceCPTabColumns.ToString(), configData);
                var bodyDataSource = _dexph.GetBodyDataSource(_iDRBFDS).ToList();
                if (bodyDataSource != null)
                {
                    if (bodyDataSource.Count() > 0)
                    {
                        List<CommonMstData> barcodesList = new List<CommonMstData>();
                        string conBarcodes = string.Empty;
                        {
                            for (int i = 0; i < bodyDataSource.Count(); i++)
                            {
                                // The lookup goes from grid rows to dialog rows, so grid rows that
                                // have no dialog counterpart are left unchanged. A matching row is
                                // updated whichever parent product it belongs to.
                                var tempCompTransDatas = design._daldefenBodyDataSource.Where(x => x.GetCMDTValue
                                (DALDEFENColNames.CompositeProductId.ToString()).Id.Equals(bodyDataSource[i].GetCMDTValue(
                                DALDEFENColNames.CompositeProductId.ToString()).Id)).ToList();
                                if (tempCompTransDatas != null && tempCompTransDatas.Count() > 0)
                                {
                                    // The component quantity is set to the parent's OpnQty, not
                                    // added to it. For example, a parent OpnQty of 4 makes every
                                    // matched component row 4.
                                    bodyDataSource[i].AssignKeyValue(FCols.OpnQty.ToString(), rowData.GetDecimalTValue(FCols.OpnQty.ToString()));
                                    // The dialog row must carry a non-null BarcodeText, because
                                    // ToString() is called on the value directly.
                                    bodyDataSource[i].AssignKeyValue(FCols.BarcodeText.ToString(), tempCompTransDatas[0].GetTValue(FCols.BarcodeText.ToString()).ToString());
                                    var localBarcodeList = _dexph.GetBarcodeList(tempCompTransDatas[0]);
                                    barcodesList.AddRange(localBarcodeList);
                                    bodyDataSource[i].AssignKeyValue(FCols.BARCODES.ToString(), localBarcodeList);
                                }
                                if (!string.IsNullOrEmpty(conBarcodes))
                                    conBarcodes = conBarcodes + "," + bodyDataSource[i].GetTValue(FCols.BarcodeText.ToString()).ToString();
                                else
                                    conBarcodes += bodyDataSource[i].GetTValue(FCols.BarcodeText.ToString()).ToString();
                            }
                        }
                        // The parent row's BARCODES is replaced by the component lists gathered
                        // from matched rows, in composite-grid order. If nothing matched, it
                        // becomes an empty list.
                        rowData.AssignKeyValue(FCols.BARCODES.ToString(), barcodesList);
                        _dexph.UpdateBodySummaryData(_iDRBFDS);
                    }
                }
            }
        }

        /// <summary>
        /// Gathers the BARCODES lists of the given rows into one list. After each row, if the
        /// gathered list is still empty, rowData's own BARCODES list is used instead. From that
        /// point on that same instance is in use, so later AddRange calls also grow rowData's list.
        /// A null or empty input returns a new empty list and never falls back to rowData.
        /// </summary>
        List<CommonMstData> GetExistingBarcodesList(List<FTransDynamicData> list1, FTransDynamicData rowData)
        {
            List<CommonMstData> existingBarcodesList = new List<CommonMstData>();
            if (list1 != null && list1.Count() > 0)
            {
                for (int i = 0; i < list1.Count(); i++)
                {
                    if (list1[i].GetTValue(FCols.BARCODES.ToString()) != null && list1[i].GetTValue(FCols.BARCODES.ToString()) is List<CommonMstData>)
                    {
                        existingBarcodesList.AddRange(list1[i].GetTValue(FCols.BARCODES.ToString()) as List<CommonMstData>);
                    }
                    if (existingBarcodesList.Count() == 0)
                    {
                        if (rowData.GetTValue(FCols.BARCODES.ToString()) != null && rowData.GetTValue(FCols.BARCODES.ToString()) is List<CommonMstData>)
                        {
                            existingBarcodesList = rowData.GetTValue(FCols.BARCODES.ToString()) as List<CommonMstData>;
                        }
                    }
                }
            }
            return existingBarcodesList;
        }

        /// <summary>
        /// Same product and quantity checks as DALDEFENButtonClickProcess. rowindex is passed to
        /// the composite path, where it is stored as PRNo on newly added component rows.
        /// </summary>
        public void DLEHAButtonClickProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource, int rowindex, FTransFeaturesData configData)
        {
            if (rowData.GetCMDTValue(FCols.ProductId.ToString()).Id > 0)
            {
                if (rowData.GetDecimalTValue(FCols.OpnQty.ToString()) >= 1)
                {
                    switch (rowData.GetIntTValue(FCols.BarcodeTypeId.ToString()))
                    {
                        case (int)BarcodeTypeId.SerialNo:
                            DLEHABtnProductProcess(rowData, configData);
                            break;
                        case (int)BarcodeTypeId.CompositeProduct:
                            DLEHABtnCompositeProductProcess(rowData, cpBodyDataSource, rowindex, configData);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "Qty should not be less than One.");
                    cmsg.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "Product Should not be empty.");
                cmsg.ShowDialog();
            }
        }
        /// <summary>
        /// Reopens the serial-number dialog for a row with its current barcodes. On OK, BARCODES is
        /// attached with AddMemberToDict as an Object member and BarcodeText is rebuilt with the
        /// same comma joining as GetConatinationBarodes.
        /// </summary>
        void DLEHABtnProductProcess(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            List<CommonMstData> barcodesList = new List<CommonMstData>();
            if (rowData.GetTValue(FCols.BARCODES.ToString()) != null && rowData.GetTValue(FCols.BARCODES.ToString()) is List<CommonMstData>)
            {
                barcodesList = rowData.GetTValue(FCols.BARCODES.ToString()) as List<CommonMstData>;
            }
            var bcWindow = new DALDEFENSalesBarcodeDesign(rowData, rowData.GetCMDTValue(FCols.ProductId.ToString()).Id, barcodesList,
                configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id, FCols.OpnQty.ToString(), true);
            if (bcWindow.cwin.OKClicked)
            {
                rowData.AddMemberToDict(FCols.BARCODES.ToString(), FDataTypes.Object.ToString(), bcWindow.barcodesList);
                rowData.AssignKeyValue(FCols.BarcodeText.ToString(), DLGetConatinationBarodes(bcWindow.barcodesList));
            }
        }
        /// <summary>
        /// Edits a composite row's components and stamps new ones with the parent's row index.
        /// Barcodes are gathered only from this product's rows in cpBodyDataSource, with no
        /// fallback to rowData. On OK, the parent gets the dialog's full barcode list. Matching
        /// composite-grid rows take the parent's OpnQty and the dialog's text and barcodes. Dialog
        /// rows not yet in the grid get PRNo = rowindex and are appended. An empty grid is replaced
        /// by the stamped dialog rows.
        /// </summary>
        void DLEHABtnCompositeProductProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource, int rowindex,
            FTransFeaturesData configData)
        {
            // Passed to the dialog as its check flag and always true here.
            bool isCheckQtyField = true;
            var temCPBodyData = cpBodyDataSource.Where(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.ProductId.ToString()).Id)).ToList();
            List<CommonMstData> barcodesList = new List<CommonMstData>();
            if (temCPBodyData != null && temCPBodyData.Count() > 0)
            {
                for (int i = 0; i < temCPBodyData.Count(); i++)
                {
                    if (temCPBodyData[i].GetTValue(FCols.BARCODES.ToString()) != null && temCPBodyData[i].GetTValue(FCols.BARCODES.ToString()) is List<CommonMstData>)
                    {
                        barcodesList.AddRange(temCPBodyData[i].GetTValue(FCols.BARCODES.ToString()) as List<CommonMstData>);
                    }
                }
            }
            DALDEFENSalesBarcodesCompositeProductsDesign design = new DALDEFENSalesBarcodesCompositeProductsDesign(rowData, temCPBodyData,
                        barcodesList, configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id, isCheckQtyField, FCols.ProductId.ToString(),
                        DALDEFENColNames.CompositeProductId.ToString(), FCols.OpnQty.ToString());
            if (design.cwin.OKClicked)
            {
                // The parent's BARCODES is set before the composite grid is touched, so it holds
                // the dialog's list even when the grid source turns out to be null.
                rowData.AddMemberToDict(FCols.BARCODES.ToString(), FDataTypes.Object.ToString(), design.barcodesList);
                BFD _iDRBFDS;
                LandevelDesignerHelper _d2Helper = new LandevelDesignerHelper();
                _iDRBFDS = _d2Helper.GetBFD(FTabs.DirectInvoiceCPTabColumns.ToString(), configData);
                var bodyDataSource = _dexph.GetBodyDataSource(_iDRBFDS).ToList();
                if (bodyDataSource != null)
                {
                    var bodyCount = bodyDataSource.Count();
                    if (bodyCount > 0)
                    {
                        // The composite grid is read again, and the update and append loops below
                        // work on this second snapshot.
                        _iDRBFDS = _d2Helper.GetBFD(FTabs.DirectInvoiceCPTabColumns.ToString(), configData);
                        var bodyDataSource1 = _dexph.GetBodyDataSource(_iDRBFDS).ToList();
                        if (bodyDataSource1 != null)
                        {
                            if (bodyDataSource1.Count() > 0)
                            {
                                var conBarcodes = string.Empty;
                                {
                                    for (int i = 0; i < bodyDataSource1.Count(); i++)
                                    {
                                        var tempCompTransDatas = design._daldefenBodyDataSource.Where(x => x.GetCMDTValue
                                        (DALDEFENColNames.CompositeProductId.ToString()).Id.Equals(bodyDataSource1[i].GetCMDTValue(
                                        DALDEFENColNames.CompositeProductId.ToString()).Id)).ToList();
                                        if (tempCompTransDatas != null && tempCompTransDatas.Count() > 0)
                                        {
                                            bodyDataSource1[i].AssignKeyValue(FCols.OpnQty.ToString(), rowData.GetDecimalTValue(FCols.OpnQty.ToString()));
                                            bodyDataSource1[i].AssignKeyValue(FCols.BarcodeText.ToString(), tempCompTransDatas[0].GetStringTValue(FCols.BarcodeText.ToString()));
                                            // BARCODES is replaced only when the grid row already
                                            // holds a List<CommonMstData>. A row without one gets
                                            // the new quantity and text but keeps its old BARCODES
                                            // value.
                                            if (bodyDataSource1[i].GetTValue(FCols.BARCODES.ToString()) != null && bodyDataSource1[i].GetTValue(FCols.BARCODES.ToString())
                                                is List<CommonMstData>)
                                            {
                                                var tempBarcode = tempCompTransDatas[0].GetTValue(FCols.BARCODES.ToString()) as List<CommonMstData>;
                                                bodyDataSource1[i].AssignKeyValue(FCols.BARCODES.ToString(), tempBarcode);
                                            }
                                        }
                                        // The summary is refreshed after every grid row, and again
                                        // once both loops have finished.
                                        _dexph.UpdateBodySummaryData(_iDRBFDS);
                                        if (!string.IsNullOrEmpty(conBarcodes))
                                            conBarcodes = conBarcodes + "," + bodyDataSource1[i].GetStringTValue(FCols.BarcodeText.ToString());
                                        else
                                            conBarcodes += bodyDataSource1[i].GetStringTValue(FCols.BarcodeText.ToString());
                                    }
                                    // The existence check runs against the snapshot list, which
                                    // never grows, so two dialog rows with the same new
                                    // CompositeProductId would both be appended.
                                    for (int k = 0; k < design._daldefenBodyDataSource.Count(); k++)
                                    {
                                        if (!bodyDataSource1.Any(x => x.GetCMDTValue(DALDEFENColNames.CompositeProductId.ToString()).Id
                                            .Equals(design._daldefenBodyDataSource[k].GetCMDTValue(DALDEFENColNames.CompositeProductId.ToString()).Id)))
                                        {
                                            // PRNo records the parent's row index on each appended
                                            // component row.
                                            design._daldefenBodyDataSource[k].AddMemberToDict(DALDEFENColNames.PRNo.ToString(), FDataTypes.Integer.ToString(), rowindex);
                                            _dexph.AddItemsToSource(_iDRBFDS, design._daldefenBodyDataSource[k]);
                                        }
                                    }
                                }
                                _dexph.UpdateBodySummaryData(_iDRBFDS);
                            }
                        }
                    }
                    else
                    {
                        // With an empty composite grid, every dialog row is stamped with PRNo =
                        // rowindex and the collection becomes the grid's item source.
                        ObservableCollection<FTransDynamicData> iObjectList
                        = new ObservableCollection<FTransDynamicData>(design._daldefenBodyDataSource);
                        for(int i=0;i<iObjectList.Count();i++)
                        {
                            iObjectList[i].AddMemberToDict(DALDEFENColNames.PRNo.ToString(), FDataTypes.Integer.ToString(), rowindex);
                        }
                        _dexph.AssignItemSourceToDataGrid(_iDRBFDS, iObjectList);
                    }
                    _dexph.UpdateBodySummaryData(_iDRBFDS);
                }
            }
        }

        /// <summary>
        /// Joins barcode names with commas and no trailing comma: [A, B] gives "A,B", and an empty
        /// list gives an empty string.
        /// </summary>
        string DLGetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string conBarcodes = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == barcodeList.Count() - 1)
                {
                    conBarcodes += barcodeList[i].Name;
                }
                else
                {
                    conBarcodes = conBarcodes + barcodeList[i].Name + ",";
                }
            }
            return conBarcodes;

        }

        /// <summary>
        /// Adds one check before the shared ones: BarcodeTypeId must be positive, otherwise "not a
        /// barcode product" is shown and nothing else is checked. After that come the product and
        /// quantity checks on the body keys. The composite path reads the composite grid itself
        /// instead of taking a list from the caller.
        /// </summary>
        public void SREHAButtonClickProcess(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            if (rowData.GetIntTValue(FCols.BarcodeTypeId.ToString()) > 0)
            {
                if (rowData.GetCMDTValue(FCols.ProductId.ToString()).Id > 0)
                {
                    if (rowData.GetDecimalTValue(FCols.OpnQty.ToString()) >= 1)
                    {
                        switch (rowData.GetIntTValue(FCols.BarcodeTypeId.ToString()))
                        {
                            case (int)BarcodeTypeId.SerialNo:
                                SREHABtnProductProcess(rowData, configData);
                                break;
                            case (int)BarcodeTypeId.CompositeProduct:
                                SREHABtnCompositeProductProcess(rowData, configData);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "Qty should not be less than One.");
                        cmsg.ShowDialog();
                    }
                }
                else
                {
                    CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "Product Should not be empty.");
                    cmsg.ShowDialog();
                } 
            }
            else
            {
                CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "This is not a barcode product.");
                cmsg.ShowDialog();
            }             
        }
        /// <summary>
        /// Same as DALDEFENBtnProductProcess except that false is passed as the dialog's last
        /// argument. On OK, BarcodeText and BARCODES are replaced with the dialog's selection.
        /// </summary>
        void SREHABtnProductProcess(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            List<CommonMstData> barcodesList = new List<CommonMstData>();
            if (rowData.GetTValue(FCols.BARCODES.ToString()) != null && rowData.GetTValue(FCols.BARCODES.ToString()) is List<CommonMstData>)
            {
                barcodesList = rowData.GetTValue(FCols.BARCODES.ToString()) as List<CommonMstData>;
            }
            var bcWindow = new DALDEFENSalesBarcodeDesign(rowData, rowData.GetCMDTValue(FCols.ProductId.ToString()).Id, barcodesList,
                configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id, FCols.OpnQty.ToString(), false);
            if (bcWindow.cwin.OKClicked)
            {
                rowData.AssignKeyValue(FCols.BarcodeText.ToString(), GetConatinationBarodes(bcWindow.barcodesList));
                rowData.AssignKeyValue(FCols.BARCODES.ToString(), bcWindow.barcodesList);
            }
        }
        /// <summary>
        /// Joins barcode names with commas and no trailing comma, as the other joining helpers do.
        /// For example, [A, B, C] gives "A,B,C".
        /// </summary>
        string SRGetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string conBarcodes = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == barcodeList.Count() - 1)
                {
                    conBarcodes += barcodeList[i].Name;
                }
                else
                {
                    conBarcodes = conBarcodes + barcodeList[i].Name + ",";
                }
            }
            return conBarcodes;

        }
        /// <summary>
        /// Edits a composite row's components using only the composite grid. This product's
        /// component rows and their barcodes are gathered with the same rowData fallback as
        /// GetExistingBarcodesList. On OK, matched grid rows take the parent's OpnQty and the
        /// dialog's text and barcodes. Unlike the other composite handlers, this one neither sets
        /// the parent's BARCODES nor appends new component rows.
        /// </summary>
        void SREHABtnCompositeProductProcess(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            BFD _iDRBFDS;
            LandevelDesignerHelper _d2Helper = new LandevelDesignerHelper();
            _iDRBFDS = _d2Helper.GetBFD(FTabs.DirectInvoiceCPTabColumns.ToString(), configData);
            var bodyDataSource = _dexph.GetBodyDataSource(_iDRBFDS).ToList();
            if (bodyDataSource != null)
            {
                var temCPBodyData = bodyDataSource.Where(x =>
                x.GetCMDTValue(FCols.ProductId.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.ProductId.ToString()).Id)).ToList();
                List<CommonMstData> barcodesList = new List<CommonMstData>();
                if (temCPBodyData != null && temCPBodyData.Count() > 0)
                {
                    for (int i = 0; i < temCPBodyData.Count(); i++)
                    {
                        if (temCPBodyData[i].GetTValue(FCols.BARCODES.ToString()) != null && temCPBodyData[i].GetTValue(FCols.BARCODES.ToString())
                            is List<CommonMstData>)
                        {
                            barcodesList.AddRange(temCPBodyData[i].GetTValue(FCols.BARCODES.ToString()) as List<CommonMstData>);
                        }
                        // If the first rows have no barcodes, rowData's list instance is used, and
                        // any rows after that append into rowData's own list.
                        if (barcodesList.Count() == 0)
                        {
                            if (rowData.GetTValue(FCols.BARCODES.ToString()) != null && rowData.GetTValue(FCols.BARCODES.ToString())
                                is List<CommonMstData>)
                            {
                                barcodesList = rowData.GetTValue(FCols.BARCODES.ToString()) as List<CommonMstData>;
                            }
                        }
                    }
                }
                long binId = Convert.ToInt64(configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id);
                DALDEFENSalesBarcodesCompositeProductsDesign design = new DALDEFENSalesBarcodesCompositeProductsDesign(rowData, temCPBodyData,
                        barcodesList, configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id, true, FCols.ProductId.ToString(),
                        DALDEFENColNames.CompositeProductId.ToString(), FCols.OpnQty.ToString());
                if (design.cwin.OKClicked)
                {
                    _iDRBFDS = _d2Helper.GetBFD(FTabs.DirectInvoiceCPTabColumns.ToString(), configData);
                    var bodyDataSource1 = _dexph.GetBodyDataSource(_iDRBFDS).ToList();
                    if (bodyDataSource1 != null)
                    {
                        if (bodyDataSource1.Count() > 0)
                        {
                            var conBarcodes = string.Empty;
                            {
                                for (int i = 0; i < bodyDataSource1.Count(); i++)
                                {
                                    var tempCompTransDatas = design._daldefenBodyDataSource.Where(x => x.GetCMDTValue
                                    (DALDEFENColNames.CompositeProductId.ToString()).Id.Equals(bodyDataSource1[i].GetCMDTValue(
                                    DALDEFENColNames.CompositeProductId.ToString()).Id)).ToList();
                                    if (tempCompTransDatas != null && tempCompTransDatas.Count() > 0)
                                    {
                                        // The quantity is replaced with the parent's OpnQty, not
                                        // added to it.
                                        bodyDataSource1[i].AssignKeyValue(FCols.OpnQty.ToString(), rowData.GetDecimalTValue(FCols.OpnQty.ToString()));
                                        bodyDataSource1[i].AssignKeyValue(FCols.BarcodeText.ToString(), tempCompTransDatas[0].GetStringTValue(FCols.BarcodeText.ToString()));
                                        if (bodyDataSource1[i].GetTValue(FCols.BARCODES.ToString()) != null && bodyDataSource1[i].GetTValue(FCols.BARCODES.ToString())
                                            is List<CommonMstData>)
                                        {
                                            var tempBarcodesList = tempCompTransDatas[0].GetTValue(FCols.BARCODES.ToString()) as List<CommonMstData>;
                                            bodyDataSource1[i].AssignKeyValue(FCols.BARCODES.ToString(), tempBarcodesList);
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(conBarcodes))
                                        conBarcodes = conBarcodes + "," + bodyDataSource1[i].GetStringTValue(FCols.BarcodeText.ToString());
                                    else
                                        conBarcodes += bodyDataSource1[i].GetStringTValue(FCols.BarcodeText.ToString());
                                }
                            }
                            _dexph.UpdateBodySummaryData(_iDRBFDS);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a product by scanning a barcode into the header. A bin and non-empty barcode text
        /// are required. The barcode is looked up in stock for that bin, and the first result gives
        /// the product and barcode id. A barcode already on the first body row of that product is
        /// refused. Otherwise one unit is merged into a row for the product, or a new row with
        /// OpnQty 1 is appended when there is no such row or when DNAQWS is true.
        /// </summary>
        public void BarcodeAddingProcess(TransColumnPropertiesData columnData, FTransFeaturesData configData)
        {
            if (configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id > 0)
            {
                if (!string.IsNullOrEmpty(configData._headerData.GetStringTValue(FCols.HdrBarcodeText.ToString())))
                {
                    // Single quotes in the scanned text are doubled before the text is placed
                    // inside the SQL string literal, so AB'C becomes 'AB''C'. The bin id is a
                    // number appended as text. The join to FCurrentStock means only barcodes with
                    // a stock row in this bin are found.
                    var query = "select ProductId as Product,bm.BarcodeId as BarcodeId,Barcode as Barcode,Qty as BalQty from dbo.FBarcodeMst bm" + Environment.NewLine +
                        "join dbo.FCurrentStock fc on bm.BarcodeId = fc.BarcodeId where Barcode='" + configData._headerData.GetStringTValue(FCols.HdrBarcodeText.ToString()).Replace("'", "''") +
                        "' and fc.BinId=" + configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id.ToString();
                    DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                    // An empty result covers both unknown barcodes and barcodes with no stock row
                    // in the bin, and both show the same message.
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        List<CommonMstData> barcodesList = new List<CommonMstData>();
                        // The Product column is converted through its string form to Int64. The
                        // Barcode column is cast to string directly, so it must not be DBNull.
                        var product = Convert.ToInt64(dt.Rows[0]["Product"].ToString());
                        CommonMstData commonMstData = new CommonMstData();
                        commonMstData.Id = Convert.ToInt64(dt.Rows[0]["BarcodeId"].ToString());
                        commonMstData.Name = (string)dt.Rows[0]["Barcode"];
                        barcodesList.Add(commonMstData);
                        BFD _iDRBFDS;
                        LandevelDesignerHelper _d2Helper = new LandevelDesignerHelper();
                        _iDRBFDS = _d2Helper.GetBFD(FTabs.DirectInvoiceBodyTab.ToString(), configData);
                        var bodyData = _dexph.GetBodyDataSource(_iDRBFDS).ToList();
                        if (bodyData != null)
                        {
                            var tempBodyData = bodyData.Where(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id.Equals(product)).ToList();
                            List<CommonMstData> existingBarCode = new List<CommonMstData>();
                            if (tempBodyData != null && tempBodyData.Count() > 0)
                            {
                                if (tempBodyData[0].GetTValue(FCols.BARCODES.ToString()) != null && tempBodyData[0].GetTValue(FCols.BARCODES.ToString()) is List<CommonMstData>)
                                {
                                    existingBarCode = tempBodyData[0].GetTValue(FCols.BARCODES.ToString()) as List<CommonMstData>;
                                }
                            }
                            // The duplicate check compares barcode Ids against the first body row
                            // of the product only.
                            var tempExistingBarCode = existingBarCode.Where(x => x.Id.Equals(barcodesList[0].Id)).ToList();
                            if (tempExistingBarCode != null && tempExistingBarCode.Count() > 0)
                            {
                                CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "Barcode already added or invalid.");
                                cmsg.ShowDialog();
                            }
                            else
                            {
                                if (!configData._headerData.GetBooleanTValue(DALDEFENColNames.DNAQWS.ToString()))
                                {
                                    // The match is on product only, with no rate check as in
                                    // AddAllProductsToBody, so the scanned unit merges into the
                                    // product's first row.
                                    var tempBodyDataSource = bodyData.Where(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id.Equals(product)).ToList();
                                    if (tempBodyDataSource != null && tempBodyDataSource.Count() > 0)
                                    {
                                        // Each scan adds exactly one unit. For example, OpnQty 3
                                        // becomes 4.
                                        tempBodyDataSource[0].AssignKeyValue(FCols.OpnQty.ToString(), tempBodyDataSource[0].GetDecimalTValue(FCols.OpnQty.ToString()) + 1);
                                        if (tempBodyDataSource[0].GetIntTValue(FCols.BarcodeTypeId.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.SerialNo))
                                        || tempBodyDataSource[0].GetIntTValue(FCols.BarcodeTypeId.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.CompositeProduct)))
                                        {
                                            if (tempBodyDataSource[0].GetTValue(FCols.BARCODES.ToString()) != null
                                            && tempBodyDataSource[0].GetTValue(FCols.BARCODES.ToString()) is List<CommonMstData>)
                                            {
                                                var conBarcodesList = tempBodyDataSource[0].GetTValue(FCols.BARCODES.ToString()) as List<CommonMstData>;
                                                conBarcodesList.AddRange(barcodesList);
                                                tempBodyDataSource[0].AssignKeyValue(FCols.BARCODES.ToString(), conBarcodesList);
                                                tempBodyDataSource[0].AssignKeyValue(FCols.BarcodeText.ToString(), GetConatinationBarodes(conBarcodesList));
                                            }
                                        }
                                        DALDEFENCalculationHelper _cal = new DALDEFENCalculationHelper();
                                        _cal.DALDEFENCalculations(tempBodyDataSource[0], configData._headerData, false, true, false);
                                        _dexph.UpdateBodySummaryData(_iDRBFDS);
                                        // On this merge path the header is cleared. The
                                        // AddBarcodeToBody paths below do not clear it.
                                        ClearProductsFieldsInHeader(configData);
                                    }
                                    else
                                    {
                                        AddBarcodeToBody(_iDRBFDS, product, barcodesList, configData, bodyData.Count());
                                    }
                                }
                                else
                                {
                                    AddBarcodeToBody(_iDRBFDS, product, barcodesList, configData, bodyData.Count());
                                }
                            }
                        }
                    }
                    else
                    {
                        CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "Barcode invalid or sold.");
                        cmsg.ShowDialog();
                    }
                }
                else
                {
                    CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "Barcode should not be empty.");
                    cmsg.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox cmsg = new CustomMessageBox(MessageType.Information, "StorageBin should not be empty.");
                cmsg.ShowDialog();
            }
        }

        /// <summary>
        /// Builds a new body row from the default dictionary like AddProductsToBody, but fills it
        /// from the scanned product id through AddBarcode. rowsCount + 1 is passed as refRno.
        /// BarcodeText is set for non-composite rows, BARCODES is attached, and the row is
        /// appended.
        /// </summary>
        FTransDynamicData AddBarcodeToBody(BFD bfd, long product, List<CommonMstData> barcodesList,
            FTransFeaturesData configData, int rowsCount)
        {
            FTransDynamicData bodyData;
            FV2DesignerHelper _d2Helper = new FV2DesignerHelper();
            bodyData = new FTransDynamicData(_d2Helper.GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
            bodyData = AddBarcode(product, (rowsCount + 1), bodyData, configData);
            if (!bodyData.GetIntTValue(FCols.BarcodeTypeId.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.CompositeProduct)))
            {
                bodyData.AssignKeyValue(FCols.BarcodeText.ToString(), GetConatinationBarodes(barcodesList));
            }
            bodyData.AddMemberToDict(FCols.BARCODES.ToString(), FDataTypes.Object.ToString(), barcodesList);
            _dexph.AddItemsToSource(bfd, bodyData);
            return bodyData;
        }
        /// <summary>
        /// Sets ProductId to the plain long id, where AddProducts uses the whole product value, and
        /// OpnQty to 1. Calculations then run with (true, true, true), the same flags AddProducts
        /// uses when no rate is entered.
        /// </summary>
        FTransDynamicData AddBarcode(long product, int refRno, FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            bodyData.AssignKeyValue(FCols.ProductId.ToString(), product);
            bodyData.AssignKeyValue(FCols.OpnQty.ToString(), 1);
            DALDEFENCalculationHelper _cal = new DALDEFENCalculationHelper();
            _cal.DALDEFENCalculations(bodyData, configData._headerData, true, true, true);
            return bodyData;
        }
    }
}
