/*
 * Checks a product entry from the header area and turns it into a line in the Body grid.
 * AddButtonClickProcess requires a product id above zero and at least one of the two quantities to
 * be 1 or more. If either check fails, it shows a warning. If both pass, it attaches an empty
 * barcode list to the header row and adds the product to the grid. An existing line for the same
 * product absorbs the quantities unless the user has turned quantity appending off; otherwise a
 * new line is built from the grid's default columns. Either way the grid summary is refreshed and
 * the HeaderProducts section is cleared.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Landevel.QuaveNia.Transactions
{
    public struct AccSCAddProcess
    {
        /// <summary>
        /// Returns the added or updated body row, or null when validation fails after a warning has
        /// been shown. cpBodyDataSource is not read; the body rows come from the Body grid.
        /// </summary>
        internal FTransDynamicData AddButtonClickProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource, FTransFeaturesData configData)
        {
            // A product id of 0 or less fails here, so the warning is shown and null is returned
            // before the Body grid is touched.
            if (rowData.GetCMDTValue(QuaveNiaColNames.HProduct.ToString()).Id > 0)
            {
                // Only one of the two quantities must reach 1: RMQty 0 with FGQty 1 passes, but
                // RMQty 0.5 with FGQty 0.5 fails.
                if (rowData.GetDecimalTValue(QuaveNiaColNames.HRMQty.ToString()) >= 1 || rowData.GetDecimalTValue(QuaveNiaColNames.HFGQty.ToString()) >= 1)
                {
                    return NormalProductAddingProcess(rowData, configData);
                }
                else
                {
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Qty should not be less than One.").ShowDialog();
                }
            }
            else
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Product Should not be empty.").ShowDialog();
            return null;
        }

        #region NormalProductAddingProcess
        FTransDynamicData NormalProductAddingProcess(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            // The list starts empty and is passed to AddAllProductsToBody, which hands it to a new
            // body line under BarcodesList; nothing in this struct adds barcodes to it.
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            rowData.AssignKeyValue(QuaveNiaColNames.BarcodesList.ToString(), barcodeList);
            FTransDynamicData bodyData = AddAllProductsToBody(rowData, barcodeList, configData);
            // On the new-line path AddProducts has already run the same clear, so the header
            // section is cleared a second time here.
            ClearProductsFieldsInHeader(configData);
            return bodyData;
        }

        private void ClearProductsFieldsInHeader(FTransFeaturesData configData)
        {
            LandevelDesignerHelper fdh = new LandevelDesignerHelper();
            fdh.HeaderClearProcessByAddress(configData, FTabs.HeaderProducts.ToString());
        }

        private FTransDynamicData AddAllProductsToBody(FTransDynamicData rowData, List<CommonMstData> barcodeList, FTransFeaturesData configData)
        {
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
            // With DoNotAppendQtyWhileScanning set, adding a product that is already in the grid
            // still creates a separate line.
            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {
                // Lines are matched on product id alone, and only the first match ([0]) is
                // updated, so any later line for the same product keeps its old quantities.
                List<FTransDynamicData> sameProductsInTable = bfd.dgBody._bodyDataSource.Where(x => x.GetCMDTValue(QuaveNiaColNames.Product.ToString()).Id.Equals(rowData.GetCMDTValue(QuaveNiaColNames.HProduct.ToString()).Id)).ToList();
                if (sameProductsInTable != null && sameProductsInTable.Count() > 0)
                {
                    // The header RMQty and FGQty are added to the line's RMQty and FGQty. For
                    // example, RMQty 3 plus header RMQty 2 stores RMQty 5.
                    sameProductsInTable[0].AssignKeyValue(QuaveNiaColNames.RMQty.ToString(), sameProductsInTable[0].GetDecimalTValue(QuaveNiaColNames.RMQty.ToString()) + rowData.GetDecimalTValue(QuaveNiaColNames.HRMQty.ToString()));
                    sameProductsInTable[0].AssignKeyValue(QuaveNiaColNames.FGQty.ToString(), sameProductsInTable[0].GetDecimalTValue(QuaveNiaColNames.FGQty.ToString()) + rowData.GetDecimalTValue(QuaveNiaColNames.HFGQty.ToString()));
                    // The merged line is recalculated with explicit flags, unlike a new line,
                    // which AddProducts calculates with the helper's default arguments.
                    new QuaveNiaCalculationHelper().QuaveNiaCalculations(sameProductsInTable[0], configData._headerData, false, false, false, true);
                    // Totals must be rebuilt after quantities change, or the grid summary would
                    // still show the values from before the merge.
                    bfd.dgBody.UpdateSummaryData(bfd);
                    return sameProductsInTable[0];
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

        private FTransDynamicData AddProductsToBody(BFD bfd, FTransDynamicData rowData, List<CommonMstData> barcodesList, FTransFeaturesData configData)
        {
            FTransDynamicData bodyData;
            // Starting from the grid's default dictionary gives the new line every body column
            // before the product values are filled in.
            bodyData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(bfd.dgBody._bodyDict));
            bodyData = AddProducts(rowData, bfd.dgBody._bodyDataSource.Count() + 1, bodyData, configData);
            bodyData.AddMemberToDict(QuaveNiaColNames.BarcodesList.ToString(), TalleTor.LandevelEnums.FDataTypes.ListMstData.ToString(), barcodesList);
            // The line is added to the data source only after it is fully filled and calculated;
            // the summary is refreshed afterwards so it includes the new line.
            bfd.dgBody._bodyDataSource.Add(bodyData);
            bfd.dgBody.UpdateSummaryData(bfd);
            return bodyData;
        }

        private FTransDynamicData AddProducts(FTransDynamicData rowData, int refRno, FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            bodyData.AssignKeyValue(QuaveNiaColNames.Product.ToString(), rowData.GetCMDTValue(QuaveNiaColNames.HProduct.ToString()));
            bodyData.AssignKeyValue(QuaveNiaColNames.RMQty.ToString(), rowData.GetDecimalTValue(QuaveNiaColNames.HRMQty.ToString()));
            bodyData.AssignKeyValue(QuaveNiaColNames.FGQty.ToString(), rowData.GetDecimalTValue(QuaveNiaColNames.HFGQty.ToString()));
            new QuaveNiaCalculationHelper().QuaveNiaCalculations(bodyData, configData._headerData);
            ClearProductsFieldsInHeader(configData);
            return bodyData;
        }
        #endregion

    }


}
