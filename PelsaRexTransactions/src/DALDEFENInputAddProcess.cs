/*
 * Handles adding a product from a transaction's header entry row into its body grid.
 * AddButtonClickProcess checks that a product is chosen and dispatches on its PTyp. Serial-number
 * products first go through a barcode capture window, composite products are refused, and every
 * other type is added with an empty barcode list. AddAllProductsToBody then either merges the
 * entry into a matching body row or builds a new one through AddProducts, runs the DALDEFEN
 * calculations and, only after an add, clears the header product fields. Body rows are reached
 * through _dexph and the BFD that LandevelDesignerHelper returns for the Body tab.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelsaRex.Transactions
{
    public struct DALDEFENInputAddProcess
    {
        FIDevExpHelper _dexph;

        /// <summary>
        /// Returns null on every path; its real effect is the change to the body rows and header,
        /// or a warning box.
        /// </summary>
        internal FTransDynamicData AddButtonClickProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource, TransColumnPropertiesData columnData, FTransFeaturesData configData)
        {
            // A product Id of zero or less means no product was picked, so nothing is added and a
            // warning is shown instead.
            if (rowData.GetCMDTValue(FCols.Product.ToString()).Id > 0)
            {
                switch (rowData.GetIntTValue(FCols.PTyp.ToString()))
                {
                    case (int)BarcodeTypeId.Serial_No:
                        AddSerialNoProductsProcess(rowData, columnData, configData);
                        break;
                    case (int)BarcodeTypeId.Composite:
                        new CustomMessageBox(MessageType.Warning, "Composite Products can't be added.").ShowDialog();
                        break;
                    default:
                        NormalProductsAdding(rowData, configData);
                        break;
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Warning, "Product Should not be empty.").ShowDialog();
            }
            return null;
        }

        /// <summary>
        /// Re-checks the product, then accepts only PTyp values equal to NumericValues.One or 4;
        /// any other type returns without a message. The barcode window is opened over the body
        /// rows with TQty as the quantity column. Rows are added and the header cleared only when
        /// the user confirms with OK.
        /// </summary>
        void AddSerialNoProductsProcess(FTransDynamicData rowData, TransColumnPropertiesData columnData, FTransFeaturesData configData)
        {
            if (rowData.GetCMDTValue(FCols.Product.ToString()).Id > 0)
            {
                if (rowData.GetIntTValue(FCols.PTyp.ToString()).Equals(NumericValues.One) || rowData.GetIntTValue(FCols.PTyp.ToString()).Equals(4))
                {
                    // A TQty below one, such as 0.5, gets the warning instead of the window.
                    if (rowData.GetDecimalTValue(FCols.TQty.ToString()) >= NumericValues.One)
                    {
                        GarlaRex.Rules.BFD bFD = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
                        DALDEFENBarcodeDesign barcodeDesign = new DALDEFENBarcodeDesign(rowData, columnData, _dexph.GetBodyDataSource(bFD), FCols.TQty.ToString());
                        if (barcodeDesign.cwin.OKClicked)
                        {
                            AddAllProductsToBody(rowData, barcodeDesign.barcodesList, configData);
                            ClearProductsFieldsInHeader(configData);
                        }
                    }
                    else
                        new CustomMessageBox(MessageType.Warning, "Qty should not be less than One.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Warning, "Product Should not be empty.").ShowDialog();
            }
        }

        /// <summary>
        /// When the header flag DNAQWS is false, an existing row for the same product is reused;
        /// when it is true, a new row is always appended.
        /// </summary>
        void AddAllProductsToBody(FTransDynamicData rowData, List<CommonMstData> barcodeList, FTransFeaturesData configData)
        {
            GarlaRex.Rules.BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
            if (configData._headerData.GetBooleanTValue(DALDEFENColNames.DNAQWS.ToString()) == false)
            {
                List<FTransDynamicData> bodyDataSource = _dexph.GetBodyDataSource(bfd).ToList();
                if (bodyDataSource != null)
                {
                    // A row matches when its BProduct Id equals the entry's product Id and its
                    // UnitPrice equals the entry's Qty value, which is the value AddProducts
                    // copies into UnitPrice. So the same product at a different price gets its own
                    // row.
                    List<FTransDynamicData> productData = bodyDataSource.Where(x => x.GetCMDTValue(FCols.BProduct.ToString()).Id == rowData.GetCMDTValue(FCols.Product.ToString()).Id && x.GetDecimalTValue(FCols.UnitPrice.ToString()).Equals(rowData.GetDecimalTValue(FCols.Qty.ToString()))).ToList();
                    if (productData != null && productData.Count() > 0)
                    {
                        // Only the first match is updated: its BTQty grows by the entry's TQty, so
                        // 5 plus 2 gives 7.
                        productData[0].AssignKeyValue(FCols.BTQty.ToString(), productData[0].GetDecimalTValue(FCols.BTQty.ToString()) + rowData.GetDecimalTValue(FCols.TQty.ToString()));
                        // For Serial_No or Composite rows the new barcodes are appended to the
                        // row's existing list, and GN is rebuilt from the whole list so the text
                        // matches the list.
                        if (productData[0].GetIntTValue(FCols.PTyp.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.Serial_No)) || productData[0].GetIntTValue(FCols.PTyp.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.Composite)))
                        {
                            List<CommonMstData> productbarcodeList = _dexph.GetBarcodeList(productData[0]);
                            productbarcodeList.AddRange(barcodeList);
                            productData[0].AssignKeyValue(FCols.SNxS.ToString(), productbarcodeList);
                            productData[0].AssignKeyValue(FCols.GN.ToString(), GetConatinationBarodes(productbarcodeList));
                        }
                        // Recalculation follows the quantity change, and the summary is refreshed
                        // after it so totals include the new amounts.
                        new DALDEFENCalculationHelper().DALDEFENCalculations(productData[0], configData._headerData, false, true, false);
                        _dexph.UpdateBodySummaryData(bfd);
                    }
                    else
                    {
                        AddProductsToBody(bfd, rowData, barcodeList, configData);
                    }
                }
            }
            else
            {
                AddProductsToBody(bfd, rowData, barcodeList, configData);
            }
        }

        /// <summary>
        /// Joins the Name of each barcode with commas and no trailing separator: names A, B, C give
        /// "A,B,C", one name gives just that name, and an empty list gives an empty string.
        /// </summary>
        string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string gno = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == barcodeList.Count() - 1)
                {
                    gno += barcodeList[i].Name;
                }
                else
                {
                    gno = gno + barcodeList[i].Name + ",";
                }
            }
            return gno;
        }

        /// <summary>
        /// Starts from a row built from the body's default dictionary and numbers it one past the
        /// current body count, so 3 rows give 4. It then fills the row from the entry, stores the
        /// barcode text in GN and the list in SNxS, and appends it to the body source.
        /// </summary>
        void AddProductsToBody(GarlaRex.Rules.BFD bfd, FTransDynamicData rowData, List<CommonMstData> barcodesList, FTransFeaturesData configData)
        {
            FTransDynamicData bodyData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
            int refRno = _dexph.GetBodyDataSource(bfd).Count;
            bodyData = AddProducts(rowData, refRno + 1, bodyData, configData);
            bodyData.AssignKeyValue(FCols.GN.ToString(), GetConatinationBarodes(barcodesList));
            bodyData.AddMemberToDict(FCols.SNxS.ToString(), FDataTypes.MDT.ToString(), barcodesList);
            _dexph.AddItemsToSource(bfd, bodyData);
        }

        /// <summary>
        /// Copies the entry's product, DType and PTyp, then maps TQty to BTQty, DLQty to QF, Qty to
        /// UnitPrice and ItemValue to BItemValue. The calculation runs before the row is added. Its
        /// first flag is false when Qty is above zero, and true when Qty is zero or negative.
        /// </summary>
        FTransDynamicData AddProducts(FTransDynamicData rowData, int refRno, FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            bodyData.AssignKeyValue(FCols.BProduct.ToString(), rowData.GetCMDTValue(FCols.Product.ToString()));
            bodyData.AddMemberToDict(FCols.DType.ToString(), FDataTypes.IMK.ToString(), rowData.GetIntTValue(FCols.DType.ToString()));
            bodyData.AddMemberToDict(FCols.PTyp.ToString(), FDataTypes.IMK.ToString(), rowData.GetIntTValue(FCols.PTyp.ToString()));
            bodyData.AssignKeyValue(FCols.BTQty.ToString(), rowData.GetDecimalTValue(FCols.TQty.ToString()));
            bodyData.AssignKeyValue(FCols.QF.ToString(), rowData.GetDecimalTValue(FCols.DLQty.ToString()));
            bodyData.AssignKeyValue(FCols.UnitPrice.ToString(), rowData.GetDecimalTValue(FCols.Qty.ToString()));
            bodyData.AssignKeyValue(FCols.BItemValue.ToString(), rowData.GetDecimalTValue(FCols.ItemValue.ToString()));
            if (rowData.GetDecimalTValue(FCols.Qty.ToString()) > decimal.Zero)
                new DALDEFENCalculationHelper().DALDEFENCalculations(bodyData, configData._headerData, false, true, true);
            else
                new DALDEFENCalculationHelper().DALDEFENCalculations(bodyData, configData._headerData, true, true, true);
            return bodyData;
        }

        void NormalProductsAdding(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            AddAllProductsToBody(rowData, barcodeList, configData);
            ClearProductsFieldsInHeader(configData);
        }

        /// <summary>
        /// Clears the Header tab fields, then resets GN to an empty string and SNxS to a plain
        /// object. Focus then returns to the product or alias field for the next entry.
        /// </summary>
        void ClearProductsFieldsInHeader(FTransFeaturesData configData)
        {
            new TalleTor.LandevelDesigner.LandevelDesignerHelper().HeaderClearProcessByAddress(configData, FTabs.Header.ToString());
            configData._headerData.AssignKeyValue(FCols.GN.ToString(), string.Empty);
            configData._headerData.AssignKeyValue(FCols.SNxS.ToString(), new object());
            new DALDEFENTransHelper().ProductOrAliasFocus(configData);
        }

        /// <summary>
        /// Works on a body row rather than the header entry: the same product, type and quantity
        /// checks are made on BProduct, PTyp and BTQty. The barcode window is then opened with
        /// BTQty as the quantity column.
        /// </summary>
        public void DALDEFENButtonClickProcess(FTransDynamicData rowData, TransColumnPropertiesData columnData, FTransFeaturesData configData)
        {
            if (rowData.GetCMDTValue(FCols.BProduct.ToString()).Id > 0)
            {
                if (rowData.GetIntTValue(FCols.PTyp.ToString()).Equals(NumericValues.One) || rowData.GetIntTValue(FCols.PTyp.ToString()).Equals(4))
                {
                    if (rowData.GetDecimalTValue(FCols.BTQty.ToString()) >= NumericValues.One)
                    {
                        GarlaRex.Rules.BFD bFD = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
                        DALDEFENBarcodeDesign barcodeDesign = new DALDEFENBarcodeDesign(rowData, columnData, _dexph.GetBodyDataSource(bFD), FCols.BTQty.ToString());
                    }
                    else
                        new CustomMessageBox(MessageType.Warning, "Qty should not be less than One.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Warning, "Product Should not be empty.").ShowDialog();
            }
        }
    }
}
