/*
 * Adds the product entered in a sales screen's header row to the body grid.
 * AddButtonClickProcessForSales checks the product and quantity, then routes by barcode type.
 * Serial and alias products are rejected. Static and splitable barcodes are looked up by product
 * id and handed to the barcode-adding process. Other products either merge into a matching body
 * row or become a new row built from the body's default dictionary. Rows are filled from the
 * header values and recalculated with SMCalculations, and the adding paths finish by clearing the
 * header for all tabs. All reads and writes of the body grid go through the shared _dexph helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// Groups the add-button steps for the sales body. Its only state is _dexph, which every method
    /// that touches the body grid uses.
    /// </summary>
    public struct SMSIAddProcess
    {
        #region Varaibles
        /// <summary>
        /// Reads the body grid's rows and default row dictionary, appends rows, and refreshes the
        /// body summary.
        /// </summary>
        FIDevExpHelper _dexph;
        #endregion
        
        /// <summary>
        /// Returns a body row only on the NormalProductsAdding path. Every other path returns null,
        /// and so does failed validation after its warning is shown.
        /// </summary>
        internal FTransDynamicData AddButtonClickProcessForSales(FTransDynamicData rowData, FTransFeaturesData configData, List<Dictionary<string, object>> spDictlist)
        {
            // The product id is read as a long, so an id of 0 or below counts as no product
            // selected.
            if (Convert.ToInt64(rowData.GetCMDTValue(FCols.ProductId.ToString()).Id) > 0)
            {
                // Quantity must be at least 1. For example, 0.5 or 0 falls to the warning below.
                if (Convert.ToDecimal(rowData.GetDecimalTValue(FCols.Quantity.ToString())) >= 1)
                {
                    // The item-wise rate option only changes where ItemWiseRateBarcode goes. When
                    // the option is on, that type takes the barcode lookup; when it is off, it is
                    // rejected along with serial and alias products.
                    if (TalleTor.Constants.LoginUserOptions.EnableItemWiseRateInSM)
                    {
                        switch (Convert.ToInt32(rowData.GetIntTValue(FCols.BarcodeTypeId.ToString())))
                        {
                            case (Int32)BarcodeTypeId.SerialNo:
                            case (Int32)BarcodeTypeId.AliasCode:
                                return AddSerialNoProductsProcess(rowData, configData);
                            case (Int32)BarcodeTypeId.BarCodeSplitable:
                            case (Int32)BarcodeTypeId.BarCodeStatic:
                            case (Int32)BarcodeTypeId.ItemWiseRateBarcode:
                                // Only the product id is passed on, so the quantity typed in the
                                // header is not used on this path.
                                return AddingSplitableAndStaticBarcodeProductProcess(rowData.GetCMDTValue(FCols.ProductId.ToString()).Id, configData, spDictlist);
                            default:
                                // Barcode types not listed above, including typeless products, are
                                // added as normal products.
                                return NormalProductsAdding(rowData, configData);
                        }
                    }
                    else
                    {
                        // Same routing as above, except that ItemWiseRateBarcode is now grouped
                        // with the rejected serial and alias types.
                        switch (Convert.ToInt32(rowData.GetIntTValue(FCols.BarcodeTypeId.ToString())))
                        {
                            case (Int32)BarcodeTypeId.SerialNo:
                            case (Int32)BarcodeTypeId.AliasCode:
                            case (Int32)BarcodeTypeId.ItemWiseRateBarcode:
                                return AddSerialNoProductsProcess(rowData, configData);
                            case (Int32)BarcodeTypeId.BarCodeSplitable:
                            case (Int32)BarcodeTypeId.BarCodeStatic:
                                return AddingSplitableAndStaticBarcodeProductProcess(rowData.GetCMDTValue(FCols.ProductId.ToString()).Id, configData, spDictlist);
                            default:
                                return NormalProductsAdding(rowData, configData);
                        }
                    }
                }
                else
                {
                    // After this warning the header is not cleared, so the user can correct the
                    // quantity and press add again.
                    new CustomMessageBox(MessageType.Warning, "Qty should not be less than One.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Warning, "Product Should not be empty.").ShowDialog();
            }
            // Reached only after one of the two warnings.
            return null;
        }

        /// <summary>
        /// It will allow only barcode typeless (or) splitable barcode products
        /// </summary>
        FTransDynamicData AddSerialNoProductsProcess(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            // Always rejects the product and returns null, leaving the header untouched.
            new CustomMessageBox(MessageType.Warning, "Please select barcode typeless (or) splitable barcode product only.").ShowDialog();
            return null;
        }

        /// <summary>
        /// It will allow only barcode typeless (or) splitable barcode products
        /// </summary>
        FTransDynamicData AddingSplitableAndStaticBarcodeProductProcess(long productId, FTransFeaturesData configData, List<Dictionary<string, object>> spDictlist)
        {
            string q = string.Empty;
            DataTable barDt = null;
            // The list's contents are not read here; it only acts as a switch. A non-empty list
            // selects the query covering static or splitable barcodes, and a null or empty list
            // selects the static-only query.
            if (spDictlist != null && spDictlist.Count > 0)
            {
                SMTransQuerysHelper ssd = new SMTransQuerysHelper();
                q = ssd.GetStatickOrSplitableProductGettingQuery(productId);
                barDt = new GetDataBaseResultHelper().GetDataTableByQuery(q);
                if (barDt != null && barDt.Rows.Count > 0)
                {

                    // All rows the query returned are handed to the barcode-adding process, which
                    // fills the body itself.
                    SIBarcodeAddingProcess x = new SIBarcodeAddingProcess();
                    x.BodyRowsAddingProcess(barDt, configData, new SMSchemesTypes(0), false);
                }
                else
                    new CustomMessageBox(MessageType.Warning, "Please select barcode typeless (or) splitable barcode product only.").ShowDialog();
            }
            else 
            {
                SMTransQuerysHelper ssd = new SMTransQuerysHelper();
                 q = ssd.GetStatickProductGettingQuery(productId);
                 barDt = new GetDataBaseResultHelper().GetDataTableByQuery(q);
                if (barDt != null && barDt.Rows.Count > 0)
                {

                    SIBarcodeAddingProcess x = new SIBarcodeAddingProcess();
                    x.BodyRowsAddingProcess(barDt, configData, new SMSchemesTypes(0), false);
                }
                else
                    new CustomMessageBox(MessageType.Warning, "Please select barcode typeless (or) splitable barcode product only.").ShowDialog();
            }
            // The header is cleared whether or not any barcode rows were found.
            LandevelDesignerHelper fdh = new LandevelDesignerHelper();
            fdh.HeaderClearProcessByAddress( configData, FTabs.All.ToString());
            // Returns null even when rows were added, because the barcode process adds them
            // directly to the grid.
            return null;
        }

        /// <summary>
        /// The product id comes from the header data held in configData, while the quantity comes
        /// from rowData. Only the first row of the query result is used.
        /// </summary>
        FTransDynamicData StaticBarcodeProductProcess(FTransFeaturesData configData,FTransDynamicData rowData)
        {
            long productId = configData._headerData.GetCMDTValue(FCols.ProductId.ToString()).Id;
            decimal quantity = rowData.GetDecimalTValue(FCols.Quantity.ToString());
            string staticSql = string.Empty;
            SMTransQuerysHelper staticQuery = new SMTransQuerysHelper();
            staticSql = staticQuery.GetStaticBarcodeCodeQuery(productId);
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(staticSql);
            if (dt != null && dt.Rows.Count > 0)
            {
                BFD bfdBody = new LandevelDesignerHelper().GetBFD(FTabs.BodyTable.ToString(), configData);
                IList<FTransDynamicData> bodyData = _dexph.GetBodyDataSource(bfdBody);
                // If the body is null or empty, there is nothing to merge with, so a new row is
                // added.
                if (bodyData != null && bodyData.Count > 0)
                {
                    // A body row matches when both its product id and its code equal the first
                    // result row, compared as strings.
                    List<FTransDynamicData> bList = bodyData.Where(x =>
                        x.GetCMDTValue(FCols.BodyProductId.ToString()).Id.ToString().Equals(dt.Rows[0]["ProductId"].ToString())
                        && x.GetStringTValue(FCols.Code.ToString()).Equals(dt.Rows[0]["Code"].ToString())).ToList();
                    if (bList != null && bList.Count() > 0)
                    {
                        // Adds the entered quantity to the first match. For example, an existing 2
                        // plus 3 entered gives 5.
                        bList[0].AssignKeyValue(FCols.BodyQuantity.ToString(), bList[0].GetDecimalTValue(FCols.BodyQuantity.ToString()) + quantity);
                        SMCalculationHelper sc = new SMCalculationHelper();
                        // Uses the same calculation flags as the merge path in
                        // AddAllProductsToBody.
                        sc.SMCalculations(bList[0], configData._headerData, false, true, false, true);
                    }
                    else
                    {
                        StaticBarcodeProductAddingToBody(configData, dt.Rows[0]["ProductId"].ToString(), dt.Rows[0]["Code"].ToString(), rowData);
                    }
                }
                else
                {
                    StaticBarcodeProductAddingToBody(configData, dt.Rows[0]["ProductId"].ToString(), dt.Rows[0]["Code"].ToString(), rowData);
                }
            }
            else
            {
                // No static barcode row was found for the product.
                new CustomMessageBox(MessageType.Warning, "Barcode invalid or sold.").ShowDialog();
            }
            // The header is cleared on every outcome, including the warning.
            LandevelDesignerHelper fdh = new LandevelDesignerHelper();
            fdh.HeaderClearProcessByAddress(configData, FTabs.All.ToString());
            return null;
        }

        void StaticBarcodeProductAddingToBody(FTransFeaturesData configData, string productId, string productCode, FTransDynamicData rowData)
        {
            // The new row starts from the body's default dictionary, so any column not assigned
            // below keeps its default.
            BFD bfdBody = new LandevelDesignerHelper().GetBFD(FTabs.BodyTable.ToString(), configData);
            FTransDynamicData bodyData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfdBody)));
            bodyData.AssignKeyValue(FCols.BodyProductId.ToString(), productId);
            bodyData.AssignKeyValue(FCols.BodyQuantity.ToString(), rowData.GetDecimalTValue(FCols.Quantity.ToString()));
            bodyData.AssignKeyValue(FCols.BodyMRP.ToString(), rowData.GetDecimalTValue(FCols.MRP.ToString()));
            bodyData.AssignKeyValue(FCols.BodyDiscount.ToString(), rowData.GetDecimalTValue(FCols.Discount.ToString()));
            bodyData.AssignKeyValue(FCols.BodyRate.ToString(), rowData.GetDecimalTValue(FCols.Rate.ToString()));
            bodyData.AssignKeyValue(FCols.BodyCost.ToString(), rowData.GetDecimalTValue(FCols.Cost.ToString()));
            bodyData.AssignKeyValue(FCols.BodyTax.ToString(), rowData.GetDecimalTValue(FCols.Tax.ToString()));
            bodyData.AssignKeyValue(FCols.BodyInvoiceDiscount.ToString(), rowData.GetDecimalTValue(FCols.InvoiceDiscount.ToString()));
            bodyData.AssignKeyValue(FCols.BodyOtherCharges.ToString(), rowData.GetDecimalTValue(FCols.OtherCharges.ToString()));
            bodyData.AssignKeyValue(FCols.BodyCGSTPer.ToString(), rowData.GetDecimalTValue(FCols.CGSTPer.ToString()));
            bodyData.AssignKeyValue(FCols.BodyCGSTValue.ToString(), rowData.GetDecimalTValue(FCols.CGSTValue.ToString()));
            bodyData.AssignKeyValue(FCols.BodySGSTPer.ToString(), rowData.GetDecimalTValue(FCols.SGSTPer.ToString()));
            // The SGST value is written under its own key.
            bodyData.AssignKeyValue(FCols.BodySGSTValue.ToString(), rowData.GetDecimalTValue(FCols.SGSTValue.ToString()));
            // Holds a single entry whose Id is the product id and whose Name is the code. The same
            // code is also written to the Code column.
            List<CommonMstData> barcodesList = new List<CommonMstData>();
            CommonMstData cm = new CommonMstData();
            cm.Id = Convert.ToInt64(productId);
            cm.Name = productCode;
            barcodesList.Add(cm);
            bodyData.AssignKeyValue(FCols.Code.ToString(), cm.Name);
            // The barcode list is stored as a new member of the row dictionary, typed as NVarchar.
            bodyData.AddMemberToDict(FCols.BarCodes.ToString(), FDataTypes.NVarchar.ToString(), barcodesList);
            // A positive discount passes false as the first calculation flag, and a zero or
            // negative discount passes true. AddProducts uses the same choice.
            if (rowData.GetDecimalTValue(FCols.Discount.ToString()) > 0)
            {
                SMCalculationHelper sc = new SMCalculationHelper();
                sc.SMCalculations(bodyData, configData._headerData, false, true, true, false);
            } else {
                SMCalculationHelper sc = new SMCalculationHelper();
                sc.SMCalculations(bodyData, configData._headerData, true, true, true, false);
            }
            // The row is appended to the grid only after it has been calculated.
            _dexph.AddItemsToSource(bfdBody, bodyData);
        }

        /// <summary>
        /// Its for barcode typeless (or) normal (or) serial product adding to body process
        /// </summary>
        public FTransDynamicData NormalProductsAdding(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            // The list is empty, so a merge into an alias or static row appends no barcodes and
            // only rebuilds Code from the existing ones.
            List<CommonMstData> barcodesList = new List<CommonMstData>();
            FTransDynamicData bodyData = AddAllProductsToBody(rowData, barcodesList, configData);
            LandevelDesignerHelper fdh = new LandevelDesignerHelper();
            // The header is cleared after the row is added or merged.
            fdh.HeaderClearProcessByAddress(configData, FTabs.All.ToString());
            return bodyData;
        }

        /// <summary>
        /// Clears the header for all tabs, then moves focus to the product or alias field.
        /// </summary>
        void ClearProductsFieldsInHeader(FTransFeaturesData configData)
        {
            LandevelDesignerHelper fdh = new LandevelDesignerHelper();
            fdh.HeaderClearProcessByAddress(configData, FTabs.All.ToString());
            SMTransHelper sc = new SMTransHelper();
            sc.ProductOrAliasFocus(configData);
        }

        /// <summary>
        /// When the DNAQWS header flag is true, every entry becomes a new row. Otherwise the entry
        /// merges into the first body row with the same product id.
        /// </summary>
        public FTransDynamicData AddAllProductsToBody(FTransDynamicData rowData, List<CommonMstData> barcodeList, FTransFeaturesData configData)
        {
            BFD bfdBody = new LandevelDesignerHelper().GetBFD(FTabs.BodyTable.ToString(), configData);
            if (!configData._headerData.GetBooleanTValue(SMColsNames.DNAQWS.ToString()))
            {
                List<FTransDynamicData> bList = _dexph.GetBodyDataSource(bfdBody).ToList();
                if (bList != null)
                {
                    // Only rows with a quantity above 0 can be merged into. A product whose
                    // existing row has quantity 0 therefore gets a new row instead.
                    List<FTransDynamicData> xlist = bList.Where(x => x.GetCMDTValue(FCols.BodyProductId.ToString()).Id == rowData.GetCMDTValue(FCols.ProductId.ToString()).Id && x.GetDecimalTValue(FCols.BodyQuantity.ToString()) > 0).ToList();
                    if (xlist != null && xlist.Count() > 0)
                    {
                        // A merge adds the entered quantity, or 1 when no quantity is present. For
                        // example, an existing 4 becomes 7 if 3 was typed.
                        xlist[0].AssignKeyValue(FCols.BodyQuantity.ToString(), xlist[0].GetDecimalTValue(FCols.BodyQuantity.ToString()) + (rowData._MyDict.ContainsKey(FCols.Quantity.ToString()) ? rowData.GetDecimalTValue(FCols.Quantity.ToString()) : Convert.ToDecimal(1)));
                        // Only alias-code and static-barcode rows collect barcodes on a merge.
                        // Other types keep their Code unchanged.
                        if(xlist[0].GetIntTValue(FCols.BarcodeTypeId.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.AliasCode))||
                            xlist[0].GetIntTValue(FCols.BarcodeTypeId.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.BarCodeStatic)))
                        { 
                            // If the stored value is missing or is not a list of CommonMstData,
                            // the barcode step is skipped and only the quantity changes.
                            if (xlist[0].GetTValue(FCols.BarCodes.ToString()) != null && xlist[0].GetTValue(FCols.BarCodes.ToString()) is List<CommonMstData>)
                            {
                                var ssann = xlist[0].GetTValue(FCols.BarCodes.ToString()) as List<CommonMstData>;
                                // Appends in place to the stored list, then writes the list back
                                // and rebuilds Code as a comma-joined string.
                                ssann.AddRange(barcodeList);
                                xlist[0].AssignKeyValue(FCols.BarCodes.ToString(), ssann);
                                xlist[0].AssignKeyValue(FCols.Code.ToString(), GetConatinationBarodes(ssann));
                            }
                        }
                        SMCalculationHelper sc = new SMCalculationHelper();
                        sc.SMCalculations(xlist[0], configData._headerData, false, true, false, true);
                        // The summary is refreshed here after a merge. The new-row path leaves
                        // that to _dexph.AddItemsToSource.
                        _dexph.UpdateBodySummaryData(bfdBody);
                        // Returns the merged existing row, not a new one.
                        return xlist[0];
                    }
                    else
                    {
                        return AddProductsToBody(bfdBody, rowData, barcodeList, configData);
                    }
                }
                else
                {
                    return AddProductsToBody(bfdBody, rowData, barcodeList, configData);
                }
            }
            else
            {
                return AddProductsToBody(bfdBody, rowData, barcodeList, configData);
            }
        }

        /// <summary>
        /// Builds a row from the body defaults, fills and calculates it in AddProducts, appends it
        /// to the grid, and returns it.
        /// </summary>
        FTransDynamicData AddProductsToBody(BFD bfd,FTransDynamicData rowData, List<CommonMstData> barcodesList, FTransFeaturesData configData)
        {
            FTransDynamicData pmvm = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
            pmvm = AddProducts(rowData, pmvm, configData);
            _dexph.AddItemsToSource(bfd, pmvm);
            return pmvm;
        }

        /// <summary>
        /// Joins the Name of each entry with commas and no trailing comma. For example, A1 and B2
        /// give "A1,B2", one entry gives just its name, and an empty list gives an empty string.
        /// </summary>
        string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string s = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == barcodeList.Count() - 1)
                {
                    s = s + barcodeList[i].Name;
                }
                else s = s + barcodeList[i].Name + ",";
            }
            return s;
        }

        FTransDynamicData AddProducts(FTransDynamicData rowData, FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            // Copies the whole alias and product values from the header, not just their ids.
            bodyData.AssignKeyValue(FCols.AliasDescription.ToString(), rowData.GetCMDTValue(FCols.Alias.ToString()));
            bodyData.AssignKeyValue(FCols.BodyProductId.ToString(), rowData.GetCMDTValue(FCols.ProductId.ToString()));
            // Uses the typed quantity when the header has a quantity key, and otherwise 1.
            if (rowData._MyDict.ContainsKey(FCols.Quantity.ToString()))
                bodyData.AssignKeyValue(FCols.BodyQuantity.ToString(), rowData.GetDecimalTValue(FCols.Quantity.ToString()));
            else
                bodyData.AssignKeyValue(FCols.BodyQuantity.ToString(), Convert.ToDecimal(1));
            bodyData.AssignKeyValue(FCols.BodyMRP.ToString(), rowData.GetDecimalTValue(FCols.MRP.ToString()));
            bodyData.AssignKeyValue(FCols.BodyDiscount.ToString(), rowData.GetDecimalTValue(FCols.Discount.ToString()));
            bodyData.AssignKeyValue(FCols.BodyRate.ToString(), rowData.GetDecimalTValue(FCols.Rate.ToString()));
            bodyData.AssignKeyValue(FCols.BodyCost.ToString(), rowData.GetDecimalTValue(FCols.Cost.ToString()));
            bodyData.AssignKeyValue(FCols.BodyTax.ToString(), rowData.GetDecimalTValue(FCols.Tax.ToString()));
            bodyData.AssignKeyValue(FCols.BodyInvoiceDiscount.ToString(), rowData.GetDecimalTValue(FCols.InvoiceDiscount.ToString()));
            bodyData.AssignKeyValue(FCols.BodyOtherCharges.ToString(), rowData.GetDecimalTValue(FCols.OtherCharges.ToString()));
            bodyData.AssignKeyValue(FCols.BodyCGSTPer.ToString(), rowData.GetDecimalTValue(FCols.CGSTPer.ToString()));
            bodyData.AssignKeyValue(FCols.BodyCGSTValue.ToString(), rowData.GetDecimalTValue(FCols.CGSTValue.ToString()));
            bodyData.AssignKeyValue(FCols.BodySGSTPer.ToString(), rowData.GetDecimalTValue(FCols.SGSTPer.ToString()));
            // The SGST value is written under its own key.
            bodyData.AssignKeyValue(FCols.BodySGSTValue.ToString(), rowData.GetDecimalTValue(FCols.SGSTValue.ToString()));
            // The first calculation flag depends on whether a discount was entered, as in
            // StaticBarcodeProductAddingToBody.
            if (rowData.GetDecimalTValue(FCols.Discount.ToString()) > 0)
            {
                SMCalculationHelper sc = new SMCalculationHelper();
                sc.SMCalculations(bodyData, configData._headerData, false, true, true, false);
            }
            else
            {
                SMCalculationHelper sc = new SMCalculationHelper();
                sc.SMCalculations(bodyData, configData._headerData, true, true, true, false);
            }

            // The same instance that was passed in is returned after it has been filled.
            return bodyData;
        }

        /// <summary>
        /// Returns true when a bin with an id above 0 is selected in the header. Otherwise it warns
        /// and returns false.
        /// </summary>
        bool BinValidation(FTransFeaturesData configData)
        {
            if (configData._headerData.GetCMDTValue(FCols.Bin.ToString()).Id > 0)
            {
                return true;
            }
            else
            {
                new CustomMessageBox(MessageType.Warning, "Please Select Bin").ShowDialog();
                return false;
            }
        }


        /// <summary>
        /// Focuses the vendor filter when it is a ComboBox, and otherwise the product ComboBox. If
        /// neither is a ComboBox, focus does not change.
        /// </summary>
        internal void ProductComboBoxFocus(FTransFeaturesData configData)
        {
            FTransValuesData ftv = configData._headerData.GetValue(FCols.VendorFilter.ToString());
            if (ftv != null && ftv.Element != null && ftv.Element is ComboBox)
            {
                (ftv.Element as ComboBox).Focus();
            }
            else
            {
                FTransValuesData ftv1 = configData._headerData.GetValue(FCols.ProductId.ToString());
                if (ftv1 != null && ftv1.Element != null && ftv1.Element is ComboBox)
                {
                    (ftv1.Element as ComboBox).Focus();
                }
            }
        }
    }
}
