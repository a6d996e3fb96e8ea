/*
 * Checks a product and quantity entered in the tbHeader1 section and places them as a line in the
 * tbBody grid. A line that has the same product id and the same rate absorbs the header quantity,
 * unless the header flag DNAQWS is set. Otherwise a new line is built that copies the header's
 * NLC, rate, MRP, discount and GST rates and carries a RefRNo one above the current row count.
 * Calculation flags depend on whether the header has a DiscStructure with an id above zero and,
 * for new lines, whether the header rate is positive. Other members validate the storage bin and
 * put keyboard focus on the product entry combo.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Landevel.QuaveNia.Transactions
{
    public struct AccSIAddProcess
    {
        internal FTransDynamicData AddButtonClickProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource, FTransFeaturesData configData)
        {
            // A product id above zero is required; otherwise a warning is shown and null is
            // returned without changing the grid.
            if (rowData.GetCMDTValue(QuaveNiaColNames.HProduct.ToString()).Id > 0)
            {
                // HQty must be at least 1, so 0.5 shows the quantity warning and nothing is added.
                if (rowData.GetDecimalTValue(QuaveNiaColNames.HQty.ToString()) >= 1)
                {
                    return NormalProductsAdding(rowData, configData);
                }
                else
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Qty should not be less than One.").ShowDialog();
            }
            else
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Product Should not be empty.").ShowDialog();
            return null;
        }

        #region NormalProductsAdding
        FTransDynamicData NormalProductsAdding(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            List<CommonMstData> dnaBarcodeList = new List<CommonMstData>();
            FTransDynamicData bodyData = AddAllProductsToBody(rowData, configData);
            // Clears the tbHeader1 section after the line is added or merged, so the next entry
            // starts from empty header fields.
            ClearProductsFieldsInHeader(configData);
            return bodyData;
        }

        private void ClearProductsFieldsInHeader(FTransFeaturesData configData)
        {
            LandevelDesignerHelper fdh = new LandevelDesignerHelper();
            fdh.HeaderClearProcessByAddress(configData, FTabs.tbHeader1.ToString());
        }

        private FTransDynamicData AddAllProductsToBody(FTransDynamicData rowData,  FTransFeaturesData configData)
        {
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.tbBody.ToString(), configData);
            // When the header DNAQWS flag is true, every add creates a new line, even for a
            // product already listed.
            if (!configData._headerData.GetBooleanTValue(QuaveNiaColNames.DNAQWS.ToString()))
            {
                // Both the product id and the rate must match. A line for the same product at rate
                // 10 with a header HRate of 12 is not merged and gets a new line. Decimal equality
                // compares values, so 10.0 matches 10.00.
                List<FTransDynamicData> sameProductsInTable = bfd.dgBody._bodyDataSource.Where(x => x.GetCMDTValue(QuaveNiaColNames.Product.ToString()).Id.Equals(rowData.GetCMDTValue(QuaveNiaColNames.HProduct.ToString()).Id) && x.GetDecimalTValue(QuaveNiaColNames.Rate.ToString()).Equals(rowData.GetDecimalTValue(QuaveNiaColNames.HRate.ToString()))).ToList();
                if (sameProductsInTable != null && sameProductsInTable.Count() > 0)
                {
                    // Only Qty is summed (4 plus 2 gives 6); the line's discount, GST and other
                    // values stay as they were rather than being taken from the header.
                    sameProductsInTable[0].AssignKeyValue(QuaveNiaColNames.Qty.ToString(), sameProductsInTable[0].GetDecimalTValue(QuaveNiaColNames.Qty.ToString()) + rowData.GetDecimalTValue(QuaveNiaColNames.HQty.ToString()));
                    // A DiscStructure that is null or has an id of 0 or less selects false for the
                    // last calculation flag; a set structure selects true.
                    if(configData._headerData.GetCMDTValue(QuaveNiaColNames.DiscStructure.ToString()) != null && configData._headerData.GetCMDTValue(QuaveNiaColNames.DiscStructure.ToString()).Id > 0)
                        new QuaveNiaCalculationHelper().QuaveNiaCalculations(sameProductsInTable[0], configData._headerData, false, true, false, true);
                    else
                        new QuaveNiaCalculationHelper().QuaveNiaCalculations(sameProductsInTable[0], configData._headerData, false, true, false, false);
                    // The summary is refreshed after the quantity change so that grid totals
                    // include the merged amount.
                    bfd.dgBody.UpdateSummaryData(bfd);
                    return sameProductsInTable[0];
                }
                else
                {
                    return AddProductsToBody(bfd, rowData, configData);
                }
            }
            else
            {
                return AddProductsToBody(bfd, rowData, configData);
            }
        }

        private FTransDynamicData AddProductsToBody(BFD bfd, FTransDynamicData rowData, FTransFeaturesData configData)
        {
            FTransDynamicData bodyData;
            // The new line starts from the grid's default dictionary, which supplies every body
            // column before the header values are copied in.
            bodyData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(bfd.dgBody._bodyDict));
            // refRno is the current row count plus one, so with 3 lines already present the new
            // line gets RefRNo 4; the count is read before the Add below.
            bodyData = AddProducts(rowData, bfd.dgBody._bodyDataSource.Count() + 1, bodyData, configData);
            bfd.dgBody._bodyDataSource.Add(bodyData);
            bfd.dgBody.UpdateSummaryData(bfd);
            return bodyData;
        }

        private FTransDynamicData AddProducts(FTransDynamicData rowData, int refRno, FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            bodyData.AssignKeyValue(QuaveNiaColNames.Product.ToString(), rowData.GetCMDTValue(QuaveNiaColNames.HProduct.ToString()));
            // RefRNo is added as an Int member rather than assigned, and the value stays fixed
            // even if the row positions change later.
            bodyData.AddMemberToDict(QuaveNiaColNames.RefRNo.ToString(), TalleTor.LandevelEnums.FDataTypes.Int.ToString(), refRno);
            bodyData.AssignKeyValue(QuaveNiaColNames.Qty.ToString(), rowData.GetDecimalTValue(QuaveNiaColNames.HQty.ToString()));
            bodyData.AssignKeyValue(QuaveNiaColNames.NLC.ToString(), rowData.GetDecimalTValue(QuaveNiaColNames.HNLC.ToString()));
            bodyData.AssignKeyValue(QuaveNiaColNames.Rate.ToString(), rowData.GetDecimalTValue(QuaveNiaColNames.HRate.ToString()));
            bodyData.AssignKeyValue(QuaveNiaColNames.MRP.ToString(), rowData.GetDecimalTValue(QuaveNiaColNames.HMRP.ToString()));
            bodyData.AssignKeyValue(QuaveNiaColNames.DiscRate.ToString(), rowData.GetDecimalTValue(QuaveNiaColNames.HDiscRate.ToString()));
            bodyData.AssignKeyValue(QuaveNiaColNames.Disc.ToString(), rowData.GetDecimalTValue(QuaveNiaColNames.HDisc.ToString()));
            bodyData.AssignKeyValue(QuaveNiaColNames.CGSTRate.ToString(), rowData.GetDecimalTValue(QuaveNiaColNames.HCGSTRate.ToString()));
            bodyData.AssignKeyValue(QuaveNiaColNames.SGSTRate.ToString(), rowData.GetDecimalTValue(QuaveNiaColNames.HSGSTRate.ToString()));
            bodyData.AssignKeyValue(QuaveNiaColNames.IGSTRate.ToString(), rowData.GetDecimalTValue(QuaveNiaColNames.HIGSTRate.ToString()));
            // A positive header rate uses the (false, true, false, …) flags, with the last flag
            // set by the discount-structure check. A rate of 0 or less falls to the other branch.
            if (rowData.GetDecimalTValue(QuaveNiaColNames.HRate.ToString()) > 0)
            {
                if (configData._headerData.GetCMDTValue(QuaveNiaColNames.DiscStructure.ToString()) != null && configData._headerData.GetCMDTValue(QuaveNiaColNames.DiscStructure.ToString()).Id > 0)
                    new QuaveNiaCalculationHelper().QuaveNiaCalculations(bodyData, configData._headerData, false, true, false, true);
                else
                    new QuaveNiaCalculationHelper().QuaveNiaCalculations(bodyData, configData._headerData, false, true, false, false);
            }
            else
            {
                // With no positive rate, a set DiscStructure runs the calculation with all four
                // flags true; otherwise the helper's default arguments are used.
                if (configData._headerData.GetCMDTValue(QuaveNiaColNames.DiscStructure.ToString()) != null && configData._headerData.GetCMDTValue(QuaveNiaColNames.DiscStructure.ToString()).Id > 0)
                    new QuaveNiaCalculationHelper().QuaveNiaCalculations(bodyData, configData._headerData, true, true, true, true);
                else new QuaveNiaCalculationHelper().QuaveNiaCalculations(bodyData, configData._headerData);
            }
            return bodyData;
        }

        /// <summary>
        /// Returns true when the header StorageBin id is above zero; an id of 0 or less shows the
        /// "Please Select Bin" warning and returns false.
        /// </summary>
        private bool BinValidation(FTransFeaturesData configData)
        {
            if (configData._headerData.GetCMDTValue(QuaveNiaColNames.StorageBin.ToString()).Id > 0)
            {
                return true;
            }
            else
            {
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning,"Please Select Bin").ShowDialog();
                return false;
            }
        }
     
        
        /// <summary>
        /// Focus goes to the ProductAlias control when it is a ComboBox, and otherwise to HProduct
        /// when that one is. If neither is a ComboBox, focus is left unchanged.
        /// </summary>
        internal void ProductComboBoxFocus(FTransFeaturesData configData)
        {
            FTransValuesData comboValues = configData._headerData.GetValue(QuaveNiaColNames.ProductAlias.ToString());
            if (comboValues != null && comboValues.Element != null && comboValues.Element is ComboBox)
            {
                (comboValues.Element as ComboBox).Focus();
            }
            else
            {
                FTransValuesData productValues = configData._headerData.GetValue(QuaveNiaColNames.HProduct.ToString());
                if (productValues != null && productValues.Element != null && productValues.Element is ComboBox)
                {
                    (productValues.Element as ComboBox).Focus();
                }
            }
        }

        #endregion


    }
}
