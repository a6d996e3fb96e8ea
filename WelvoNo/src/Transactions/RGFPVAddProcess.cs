/*
 * Adds the product chosen in the header row to the body grid. AddButtonClickProcess checks that a
 * barcode is selected and that the quantity is at least one. Unless a user option turns this off,
 * a barcode already in the body raises the quantity and boxes of that existing row. Otherwise a
 * new row is appended. The affected row is recalculated, the grid summary is refreshed and the
 * header product fields are cleared. The affected row is returned, or null after an error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    public struct RGFPVAddProcess
    {
        /// <summary>
        /// Examples: a barcode Id of 0 shows "Product Should not be empty."; a quantity of 0.5
        /// shows the quantity error. Both return null and leave the body unchanged. A positive Id
        /// with a quantity of 1 or more goes on to add the row.
        /// </summary>
        internal FTransDynamicData AddButtonClickProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource, FTransFeaturesData configData)
        {

            if (rowData.GetCMDTValue(FCols.HBarcode.ToString()).Id > 0)
            {
                if (rowData.GetDecimalTValue(FCols.HQuantity.ToString()) >= 1)
                {
                    return NormalProductAddingProcess(rowData, configData);
                }
                new CustomMessageBox(MessageType.Error, "Qty should not be less than One.").ShowDialog();
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Product Should not be empty.").ShowDialog();
            }
            return null;
        }


        private FTransDynamicData NormalProductAddingProcess(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            var barcodesList = new List<CommonMstData>();
            // A new empty barcode list is stored on the header row. When a new body row is
            // created, that same list instance is attached to it.
            rowData.AssignKeyValue(FCols.BarcodesList.ToString(), barcodesList);
            var ftdd = AddAllProductsToBody(rowData, barcodesList, configData);

            ClearProductsFieldsInHeader(configData);
            return ftdd;
        }

        private void ClearProductsFieldsInHeader(FTransFeaturesData configData)
        {
            new FusilDesignerHelper().HeaderClearProcessByAddress(configData, FTabs.H.ToString());
        }

        private FTransDynamicData AddAllProductsToBody(FTransDynamicData rowData, List<CommonMstData> barcodeList, FTransFeaturesData configData)
        {
            var bfd = new FusilDesignerHelper()
                                .GetBFD(FTabs.B.ToString(), configData);


            // Only the first body row with the same barcode Id is updated. Example: an existing
            // row with quantity 3 and boxes 1, plus a header quantity of 2 and boxes 0, becomes
            // quantity 5 and boxes 1. With the option set, every scan appends a new row, even a
            // duplicate.
            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {
                var list = bfd.dgBody._bodyDataSource.Where(x => x.GetCMDTValue(FCols.Barcode.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.HBarcode.ToString()).Id)).ToList();

                if (list != null && list.Count() > 0)
                {
                    #region Auto Quantity Update

                    list[0].AssignKeyValue(FCols.Quantity.ToString(), list[0].GetDecimalTValue(FCols.Quantity.ToString()) + rowData.GetDecimalTValue(FCols.HQuantity.ToString()));
                    list[0].AssignKeyValue(FCols.Boxes.ToString(), list[0].GetDecimalTValue(FCols.Boxes.ToString()) + rowData.GetDecimalTValue(FCols.HBoxes.ToString()));

                    // The merged row is recalculated with a flag set different from either new-row
                    // path. The summary is refreshed afterwards so the totals include the new
                    // quantity.
                    new CYRARELCalculationHelper().CYRARELCalculations(list[0], configData._headerData, false, false, false, true);
                    bfd.dgBody.UpdateSummaryData(bfd);
                    return list[0];

                    #endregion Auto Quantity Update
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
            // The new row starts from the default values of the body dictionary, so columns not
            // assigned below keep those defaults.
            var bodyData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(bfd.dgBody._bodyDict));

            bodyData = AddProducts(rowData, bfd.dgBody._bodyDataSource.Count() + 1, bodyData, configData);
            bodyData.AddMemberToDict(FCols.BarcodesList.ToString(), FDataTypes.CMDT.ToString(), barcodesList);
            // The row is appended before the summary update so that the totals count it.
            bfd.dgBody._bodyDataSource.Add(bodyData);
            bfd.dgBody.UpdateSummaryData(bfd);
            return bodyData;



        }



        private FTransDynamicData AddProducts(FTransDynamicData rowData, int refRno, FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            //define default data
            bodyData.AssignKeyValue(FCols.Barcode.ToString(), rowData.GetCMDTValue(FCols.HBarcode.ToString()));
            bodyData.AssignKeyValue(FCols.Quantity.ToString(), rowData.GetDecimalTValue(FCols.HQuantity.ToString()));
            bodyData.AssignKeyValue(FCols.Boxes.ToString(), rowData.GetDecimalTValue(FCols.HBoxes.ToString()));

            // The calculation flags depend on whether header boxes are positive: two boxes take
            // the first call, zero boxes take the second call.
            if (rowData.GetDecimalTValue(FCols.HBoxes.ToString()) > 0)
            {
                new CYRARELCalculationHelper().CYRARELCalculations(bodyData, configData._headerData, false, true, false, false);
            }
            else
            {
                new CYRARELCalculationHelper().CYRARELCalculations(bodyData, configData._headerData, true, true, true, false);
            }

            ClearProductsFieldsInHeader(configData);
            return bodyData;

        }
        #region validations

        private bool BinValidation(TransFeaturesData configData)
        {
            if (configData._headerData.GetCommonMstDataResultOfMember(FCols.Bin.ToString()).Id > 0)
            {
                return true;
            }
            new CustomMessageBox(MessageType.Error, "Please Select Bin").ShowDialog();
            return false;
        }
        #endregion validations

        /// <summary>
        /// Focuses the Product field when it is a ComboBox; otherwise it focuses the Barcode field
        /// when that is a ComboBox. If neither is a ComboBox, nothing gets focus.
        /// </summary>
        internal void ProductComboBoxFocus(FTransFeaturesData configData)
        {
            var mm = configData._headerData.GetValue(FCols.Product.ToString());
            if (mm != null && mm.Element != null && mm.Element is System.Windows.Controls.ComboBox)
            {
                ((System.Windows.Controls.ComboBox)mm.Element).Focus();
            }
            else
            {
                var hh = configData._headerData.GetValue(FCols.Barcode.ToString());
                if (hh != null && hh.Element != null && hh.Element is System.Windows.Controls.ComboBox)
                {
                    ((System.Windows.Controls.ComboBox)hh.Element).Focus();
                }
            }
        }
    }
}
