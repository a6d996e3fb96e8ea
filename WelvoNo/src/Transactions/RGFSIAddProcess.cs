/*
 * Turns the product entry row of a sales screen into lines in the transaction body grid. A row
 * either merges into a matching existing line or becomes a new line. The entry points first check
 * the product and quantity. Serial and unique barcode products then go through a bin check and a
 * barcode-scan window, and every route ends in AddAllProductsToBody or its scan variant. A merge
 * adds the quantity, appends barcodes and recalculates the line; a new line is built from the body
 * defaults, filled from the row and recalculated. The struct holds a scheme list set by the
 * list-taking overloads, and every grid read and write goes through _dexph.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    public struct RGFSIAddProcess
    {
        /// <summary>
        /// Grid helper used for every body access here: reading the body rows, fetching a line's
        /// barcodes, adding lines and refreshing the summary.
        /// </summary>
        FIDevExpHelper _dexph ;

        /// <summary>
        /// Replaced on every call of the overloads that take a body data source. The three-argument
        /// overload resets it to a new empty list.
        /// </summary>
        List<CYRARELSchemeData> _cyrarelSchemesList;


        #region Normal Product Add Process
        /// <summary>
        /// Entry point for the add button. It needs a product Id above zero and a quantity of at
        /// least 1. For example, a quantity of 0.5 shows the quantity warning and returns null.
        /// </summary>
        internal FTransDynamicData AddButtonClickProcess(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            if (rowData.GetCMDTValue(FCols.Product.ToString()).Id > 0)
            {
                if (rowData.GetDecimalTValue(FCols.Quantity.ToString()) >= 1)
                {
                    // Serial-number and unique-number products must have their barcodes scanned
                    // first; every other barcode type is added straight away.
                    switch (rowData.GetIntTValue(FCols.BarcodeType.ToString()))
                    {
                        case (int)BarcodeTypeId.SerialNo:
                        case (int)BarcodeTypeId.UniqueNo:
                            return AddSerialNoProductsProcess(rowData, configData);
                        default:
                            return NormalProductsAdding(rowData, configData);
                    }
                }
                else
                { new CustomMessageBox(MessageType.Warning, "Qty should not be less than One.").ShowDialog(); }
            }
            else
            { new CustomMessageBox(MessageType.Warning, "Product Should not be empty.").ShowDialog(); }
            // Null tells the caller that nothing was added, after one of the warnings above has
            // been shown.
            return null;
        }

        /// <summary>
        /// Adds a serial or unique product through the barcode-scan window. It returns null when no
        /// stock bin is selected or the window is not confirmed with OK.
        /// </summary>
        private FTransDynamicData AddSerialNoProductsProcess(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            if (BinValidation(configData))
            {
                // The body grid is looked up from the Transactions tab of the current
                // configuration.
                BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.Transactions.ToString(), configData);
                List<FTransDynamicData> bodyDataSource = _dexph.GetBodyDataSource(bfd).ToList();
                if (bodyDataSource != null)
                {
                    // Matching here uses only the scanned product Id, ignoring rate and barcode,
                    // so every body line of this product contributes its barcodes.
                    List<FTransDynamicData> serachDataSource = bodyDataSource.Where(x => x.GetCMDTValue(FCols.ItemScanProduct.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.Product.ToString()).Id)).ToList();
                    List<CommonMstData> barcodeList = new List<CommonMstData>();
                    // Barcodes already attached to those lines are gathered so the scan window
                    // receives the full existing set.
                    if (serachDataSource != null && serachDataSource.Count() > 0)
                    {
                        for (int i = 0; i < serachDataSource.Count; i++)
                        {
                            barcodeList.AddRange(_dexph.GetBarcodeList(serachDataSource[i]));
                        }
                    }
                    // The window receives the row, the product Id, the existing barcodes, the
                    // header's stock bin Id and the name of the quantity column.
                    CYRARELSalesBarcodeDesign barcodeScn = new CYRARELSalesBarcodeDesign(rowData, rowData.GetCMDTValue(FCols.Product.ToString()).Id, barcodeList, configData._headerData.GetCMDTValue(FCols.StockBin.ToString()).Id, FCols.Quantity.ToString());
                    // Only a confirmed window leads to adding, and the barcodes chosen in it
                    // become the barcode list for the line.
                    if (barcodeScn.cwin.OKClicked)
                    {
                        return AddAllProductsToBody(rowData, barcodeScn.barcodesList, configData);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Overload for callers that have no scheme list: it supplies a new empty one and passes
        /// the rest through unchanged.
        /// </summary>
        internal FTransDynamicData AddButtonClickProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource, FTransFeaturesData configData)
        {
            _cyrarelSchemesList = new List<CYRARELSchemeData>();
            return AddButtonClickProcess(rowData, cpBodyDataSource, configData, _cyrarelSchemesList);
        }
        /// <summary>
        /// Runs the same product and quantity checks as the first entry point. Here, though, every
        /// barcode type goes straight to plain adding, with no bin check and no scan window.
        /// </summary>
        internal FTransDynamicData AddButtonClickProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource, FTransFeaturesData configData, List<CYRARELSchemeData> cyrarelSchemesList)
        {
            // The given scheme list replaces the stored one before any check runs, so it is kept
            // even when validation fails.
            _cyrarelSchemesList = cyrarelSchemesList;
            if (rowData.GetCMDTValue(FCols.Product.ToString()).Id > 0)
            {
                if (rowData.GetDecimalTValue(FCols.Quantity.ToString()) >= 1)
                {
                    return NormalProductsAdding(rowData, configData);
                }
                else
                { new CustomMessageBox(MessageType.Warning, "Qty should not be less than One.").ShowDialog(); }
            }
            else
            { new CustomMessageBox(MessageType.Warning, "Product Should not be empty.").ShowDialog(); }
            return null;
        }

        /// <summary>
        /// Adds the row with an empty barcode list. A new line from here gets empty ItemBarcode
        /// text, and a merge appends no barcodes to the existing line.
        /// </summary>
        public FTransDynamicData NormalProductsAdding(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            return AddAllProductsToBody(rowData, new List<CommonMstData>(), configData);
        }

        /// <summary>
        /// Clears the header fields tied to the Header address, then puts focus back on the product
        /// or alias entry through the transaction helper.
        /// </summary>
        private void ClearProductsFieldsInHeader(FTransFeaturesData configData)
        {
            new FusilDesignerHelper().HeaderClearProcessByAddress(configData, FTabs.Header.ToString());
            CYRARELTransHelper transhelper = new CYRARELTransHelper();
            transhelper.ProductOrAliasFocus(configData);
        }

        /// <summary>
        /// Merges the row into an existing body line when the header flag DNAQWS is false and a
        /// line matches; otherwise it builds a new line. A match needs the same scanned product, a
        /// quantity above zero, an equal final rate and identical ItemBarcode text. For example, a
        /// line of 2 at final rate 50 plus a new row of 3 at rate 50 becomes one line of 5. A row
        /// at rate 55 starts a separate line instead.
        /// </summary>
        public FTransDynamicData AddAllProductsToBody(FTransDynamicData rowData, List<CommonMstData> barcodeList, FTransFeaturesData configData)
        {
            BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.Transactions.ToString(), configData);
            if (!configData._headerData.GetBooleanTValue(CYRARELColNames.DNAQWS.ToString()))
            {
                List<FTransDynamicData> bodyDataSource = _dexph.GetBodyDataSource(bfd).ToList();
                if (bodyDataSource != null)
                {
                    // The ternary leaves out lines whose quantity is zero or less, so such a line
                    // is never reused even when the product and rate match.
                    List<FTransDynamicData> serachDataSource = bodyDataSource.Where(x => x.GetCMDTValue(FCols.ItemScanProduct.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.Product.ToString()).Id)
                                                                                           &&
                                                                                         (x.GetDecimalTValue(FCols.ItemQuantity.ToString()) > 0 ?
                                                                                           x.GetDecimalTValue(FCols.ItemFinalRate.ToString()).Equals(rowData.GetDecimalTValue(FCols.FinalRate.ToString()))
                                                                                          &&
                                                                                           x.GetStringTValue(FCols.ItemBarcode.ToString()).Equals(rowData.GetStringTValue(FCols.ItemBarcode.ToString()))
                                                                                          : false
                                                                                          )
                                                                              ).ToList();
                    if (serachDataSource != null && serachDataSource.Count() > 0)
                    {
                        // Only the first matching line is updated, even if several lines match.
                        // The row's Quantity is added to that line's ItemQuantity.
                        serachDataSource[0].AssignKeyValue(FCols.ItemQuantity.ToString(), serachDataSource[0].GetDecimalTValue(FCols.ItemQuantity.ToString()) + rowData.GetDecimalTValue(FCols.Quantity.ToString()));
                        // Serial and packed lines keep a list of barcodes. The new barcodes are
                        // appended to that same list object, and the comma-joined ItemBarcode text
                        // is rebuilt from the whole list.
                        if (serachDataSource[0].GetIntTValue(FCols.BarcodeType.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.SerialNo)) || serachDataSource[0].GetIntTValue(FCols.BarcodeType.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.CYRARELPacked)))
                        {
                            // The type check skips lines whose BarcodesList member is missing or
                            // is not a CommonMstData list, so their barcode text is left
                            // unchanged.
                            if (serachDataSource[0].GetTValue(FCols.BarcodesList.ToString()) != null && serachDataSource[0].GetTValue(FCols.BarcodesList.ToString()) is List<CommonMstData>)
                            {
                                List<CommonMstData> existBarcodeList = serachDataSource[0].GetTValue(FCols.BarcodesList.ToString()) as List<CommonMstData>;
                                existBarcodeList.AddRange(barcodeList);
                                serachDataSource[0].AssignKeyValue(FCols.BarcodesList.ToString(), existBarcodeList);
                                serachDataSource[0].AssignKeyValue(FCols.ItemBarcode.ToString(), GetConatinationBarodes(existBarcodeList));
                            }
                        }
                        CYRARELCalculationHelper CalHelper = new CYRARELCalculationHelper();
                        // The merged line is recalculated against the header data with a fixed set
                        // of flags. This differs from the flags AddProducts uses for a new line.
                        CalHelper.CYRARELCalculations(serachDataSource[0], configData._headerData, false, true, false, true);
                        // The summary is refreshed after the recalculation, so the grid totals
                        // include the new quantity and values.
                        _dexph.UpdateBodySummaryData(bfd);
                        return serachDataSource[0];
                    }
                    else
                    {
                        return AddProductsToBody(bfd, rowData, barcodeList, configData);
                    }
                }
                else
                {
                    return AddProductsToBody(bfd, rowData, barcodeList, configData);
                }
            }
            else
            {
                return AddProductsToBody(bfd, rowData, barcodeList, configData);
            }
        }


        /// <summary>
        /// Builds a new body line from the row and appends it to the grid. The returned line is the
        /// same object that was added.
        /// </summary>
        private FTransDynamicData AddProductsToBody(BFD bfd, FTransDynamicData rowData, List<CommonMstData> barcodesList, FTransFeaturesData configData)
        {
            // Starting from the body's default dictionary means every body column exists before
            // values are copied in.
            FTransDynamicData bodyData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
            bodyData = AddProducts(rowData, bodyData, configData);

            // Packed lines keep whatever ItemBarcode AddProducts left them with. Every other type
            // gets the comma-joined list, which is empty text when the list is empty.
            if (!bodyData.GetIntTValue(FCols.BarcodeType.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.CYRARELPacked)))
            {
                bodyData.AssignKeyValue(FCols.ItemBarcode.ToString(), GetConatinationBarodes(barcodesList));
            }
            // The list is stored under BarcodesList as a carry-over member. This is the member a
            // later merge looks for before appending barcodes.
            bodyData.AddMemberToDict(FCols.BarcodesList.ToString(), FDataTypes.CarryOVer.ToString(), barcodesList);
            _dexph.AddItemsToSource(bfd, bodyData);
            return bodyData;
        }


        /// <summary>
        /// Joins barcode names with commas and no trailing comma. Names A, B and C give "A,B,C",
        /// one name gives just that name, and an empty list gives empty text.
        /// </summary>
        private string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string barcode = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == (barcodeList.Count()) - 1)
                {
                    barcode += barcodeList[i].Name;
                }
                else
                {
                    barcode = barcode + barcodeList[i].Name + ",";
                }

            }
            return barcode;
        }

        /// <summary>
        /// Copies the entry row's product, quantity, rate, MRP, discount and taxable values into
        /// the matching item columns of the new line, then recalculates the line against the
        /// header.
        /// </summary>
        private FTransDynamicData AddProducts(FTransDynamicData rowData, FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            bodyData.AssignKeyValue(FCols.ItemScanBarcode.ToString(), rowData.GetCMDTValue(FCols.ScanBarcode.ToString()));
            bodyData.AssignKeyValue(FCols.ItemScanProduct.ToString(), rowData.GetCMDTValue(FCols.Product.ToString()));
            bodyData.AssignKeyValue(FCols.ItemQuantity.ToString(), rowData.GetDecimalTValue(FCols.Quantity.ToString()));
            bodyData.AssignKeyValue(FCols.ItemRate.ToString(), rowData.GetDecimalTValue(FCols.Rate.ToString()));
            bodyData.AssignKeyValue(FCols.ItemFinalRate.ToString(), rowData.GetDecimalTValue(FCols.FinalRate.ToString()));
            bodyData.AssignKeyValue(FCols.ItemWSR.ToString(), rowData.GetDecimalTValue(FCols.WSR.ToString()));
            bodyData.AssignKeyValue(FCols.AfterDiscount.ToString(), rowData.GetDecimalTValue(FCols.Discount.ToString()));
            bodyData.AssignKeyValue(FCols.ItemMRP.ToString(), rowData.GetDecimalTValue(FCols.MRP.ToString()));
            bodyData.AssignKeyValue(FCols.MRPDiscountPerunit.ToString(), rowData.GetDecimalTValue(FCols.MRPDisc.ToString()));
            bodyData.AssignKeyValue(FCols.WSRDiscountPerunit.ToString(), rowData.GetDecimalTValue(FCols.WSRDisc.ToString()));
            bodyData.AssignKeyValue(FCols.MRPValueTotal.ToString(), rowData.GetDecimalTValue(FCols.MRPValue.ToString()));
            bodyData.AssignKeyValue(FCols.WSRDiscountValueTotal.ToString(), rowData.GetDecimalTValue(FCols.WSRDis.ToString()));
            bodyData.AssignKeyValue(FCols.ItemTaxableValue.ToString(), rowData.GetDecimalTValue(FCols.TaxableValue.ToString()));
            bodyData.AssignKeyValue(FCols.ItemTaxableValue.ToString(), rowData.GetDecimalTValue(FCols.TaxableAmount.ToString()));
            CYRARELCalculationHelper CalHelper = new CYRARELCalculationHelper();
            // The first flag passed to the calculation is true only when the row's final rate is
            // zero or less. The other three flags are the same in both branches.
            if (rowData.GetDecimalTValue(FCols.FinalRate.ToString()) > 0)
            {
                CalHelper.CYRARELCalculations(bodyData, configData._headerData, false, true, true, false);
            }
            else
            {
                CalHelper.CYRARELCalculations(bodyData, configData._headerData, true, true, true, false);

            }
            return bodyData;
        }
        #endregion

        #region Common
        /// <summary>
        /// Returns true when the header's stock bin Id is above zero; otherwise it shows a warning
        /// and returns false.
        /// </summary>
        private bool BinValidation(FTransFeaturesData configData)
        {
            if (configData._headerData.GetCMDTValue(FCols.StockBin.ToString()).Id > 0)
            {
                return true;
            }
            else
            { new CustomMessageBox(MessageType.Warning, "Please Select Bin").ShowDialog(); return false; }
        }

        /// <summary>
        /// Focuses the header's Barcode combo when that element is a ComboBox. Only when it is not
        /// does it fall back to the Product combo; if neither is a ComboBox, nothing is focused.
        /// </summary>
        internal void ProductComboBoxFocus(FTransFeaturesData configData)
        {
            FTransValuesData values = configData._headerData.GetValue(FCols.Barcode.ToString());
            if (values != null && values.Element != null && values.Element is ComboBox)
            {
                ((ComboBox)values.Element).Focus();
            }
            else
            {
                FTransValuesData values1 = configData._headerData.GetValue(FCols.Product.ToString());
                if (values1 != null && values1.Element != null && values1.Element is ComboBox)
                {
                    ((ComboBox)values1.Element).Focus();
                }
            }
        }
        #endregion

        #region DexPro Product Barcode Search Add Process
        /// <summary>
        /// Scan counterpart of AddAllProductsToBody. The row already has the shape of a body line,
        /// so matching reads its item columns and, with no match, the row itself is added. For
        /// example, an existing quantity of 4 plus a scanned 1 gives 5.
        /// </summary>
        public FTransDynamicData AddAllProductsToBodyWhileBarcodeScan(FTransDynamicData rowData, List<CommonMstData> barcodeList, FTransFeaturesData configData)
        {
            BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.Transactions.ToString(), configData);
            // Merging here is switched off by the user's login option, not by the header flag used
            // in the add-button path.
            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {
                List<FTransDynamicData> bodyDataSource = _dexph.GetBodyDataSource(bfd).ToList();
                if (bodyDataSource != null)
                {
                    // Unlike the add-button path, a match here does not require the existing
                    // line's quantity to be above zero.
                    List<FTransDynamicData> serachDataSource = bodyDataSource.Where(x => x.GetCMDTValue(FCols.ItemScanProduct.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.ItemScanProduct.ToString()).Id)
                                                                                    && x.GetDecimalTValue(FCols.ItemFinalRate.ToString()).Equals(rowData.GetDecimalTValue(FCols.ItemFinalRate.ToString()))
                                                                                    && x.GetStringTValue(FCols.ItemBarcode.ToString()).Equals(rowData.GetStringTValue(FCols.ItemBarcode.ToString()))).ToList();
                    if (serachDataSource != null && serachDataSource.Count() > 0)
                    {
                        serachDataSource[0].AssignKeyValue(FCols.ItemQuantity.ToString(), serachDataSource[0].GetDecimalTValue(FCols.ItemQuantity.ToString()) + rowData.GetDecimalTValue(FCols.ItemQuantity.ToString()));
                        // Barcodes are appended only for serial-number lines here; packed lines
                        // are not included in this check.
                        if (serachDataSource[0].GetIntTValue(FCols.BarcodeType.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.SerialNo)))
                        {
                            if (serachDataSource[0].GetTValue(FCols.BarcodesList.ToString()) != null && serachDataSource[0].GetTValue(FCols.BarcodesList.ToString()) is List<CommonMstData>)
                            {
                                List<CommonMstData> existBarcodeList = serachDataSource[0].GetTValue(FCols.BarcodesList.ToString()) as List<CommonMstData>;
                                existBarcodeList.AddRange(barcodeList);
                                serachDataSource[0].AssignKeyValue(FCols.BarcodesList.ToString(), existBarcodeList);
                                serachDataSource[0].AssignKeyValue(FCols.ItemBarcode.ToString(), GetConatinationBarodes(existBarcodeList));
                            }
                        }
                        // A merged line in this path is not recalculated; only the grid summary is
                        // refreshed.
                        _dexph.UpdateBodySummaryData(bfd);
                        return serachDataSource[0];
                    }
                    else
                    {
                        // With no match, the scanned row object itself is added to the grid and
                        // returned, with no default dictionary or calculation applied.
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
    }

        #endregion
}
