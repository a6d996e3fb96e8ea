/*
 * Turns the header's product entry into a body grid row on a transaction screen.
 * AddButtonClickProcess checks the header product and quantity, then NormalProductAddingProcess
 * attaches a new barcode list and passes control to AddAllProductsToBody. That method either adds
 * the header quantity to a matching body row or builds a new row through AddProductsToBody and
 * AddProducts. On success, the affected row is recalculated, the grid summary is refreshed, the
 * header fields are cleared and the row is returned. On failed checks a warning is shown and null
 * is returned. The struct holds no state; the body rows live in the grid data source reached
 * through configData.
 */
using GarlaRex.Rules;
using TalleTor.Constants;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Helpers;
using GarlaRex.Helpers;
namespace Landevel.QuaveNia.Transactions
{
    public struct AccPVAddProcess
    {
        /// <summary>
        /// The checks run in order: first a header product with an Id above zero, then a header
        /// quantity of at least 1. With no product, the quantity is never checked. For example,
        /// HQty 0.5 with a valid product shows the quantity warning and returns null, and the grid
        /// is left untouched.
        /// </summary>
        internal FTransDynamicData AddButtonClickProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource, FTransFeaturesData configData)
        {
            if (rowData.GetCMDTValue(QuaveNiaColNames.HProduct.ToString()).Id > 0)
            {
                if (rowData.GetDecimalTValue(QuaveNiaColNames.HQty.ToString()) >= 1)
                {
                    return NormalProductAddingProcess(rowData, configData);
                }
                else
                {
                    new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Qty should not be less than One.").ShowDialog();
                }
            }
            else
            {
                new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Product Should not be empty.").ShowDialog();
            }
            return null;
        }
        private FTransDynamicData NormalProductAddingProcess(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            // A new empty barcode list is stored on the header row, and the same list object is
            // passed down, so a newly created body row receives that instance under BarcodesList.
            // The merge path does not attach it to the existing row.
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            rowData.AssignKeyValue(QuaveNiaColNames.BarcodesList.ToString(), barcodeList);
            var RetBodyData = AddAllProductsToBody(rowData, barcodeList, configData);
            // This runs after the row is added or merged, so the header is ready for the next
            // entry; on the new-row path, AddProducts has already cleared it once.
            ClearProductsFieldsInHeader(configData);
            return RetBodyData;
        }
        private void ClearProductsFieldsInHeader(FTransFeaturesData configData)
        {
            LandevelDesignerHelper HeaderHelper = new LandevelDesignerHelper();
            HeaderHelper.HeaderClearProcessByAddress(configData, FTabs.Header.ToString());
        }
        private FTransDynamicData AddAllProductsToBody(FTransDynamicData rowData, List<CommonMstData> barcodeList, FTransFeaturesData configData)
        {
            // The body grid descriptor gives access to the live row list and to the summary
            // refresh used below.
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
            // With this option off, scanning a product that is already in the grid at the same
            // rate adds to that row instead of creating a new one.
            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {
                // A match needs both the same product Id and an equal rate. For example, an
                // existing row of product 12 at rate 10 with Qty 2, plus a header entry of product
                // 12, rate 10, Qty 3, becomes Qty 5. The same product at rate 11 gets a new row
                // instead. If several rows qualify, only the first is updated.
                var mem = bfd.dgBody._bodyDataSource.Where(x => x.GetCMDTValue(QuaveNiaColNames.Product.ToString()).Id.Equals(rowData.GetCMDTValue(QuaveNiaColNames.HProduct.ToString()).Id) && x.GetDecimalTValue(QuaveNiaColNames.Rate.ToString()).Equals(rowData.GetDecimalTValue(QuaveNiaColNames.HRate.ToString()))).ToList();
                if (mem != null && mem.Count() > 0)
                {
                    mem[0].AssignKeyValue(QuaveNiaColNames.Qty.ToString(), mem[0].GetDecimalTValue(QuaveNiaColNames.Qty.ToString()) + rowData.GetDecimalTValue(QuaveNiaColNames.HQty.ToString()));
                    QuaveNiaCalculationHelper cal = new QuaveNiaCalculationHelper();
                    // Recalculates the merged row against the header data; the last flag is true
                    // here, unlike in the two calls in AddProducts.
                    cal.QuaveNiaCalculations(mem[0], configData._headerData, false, true, false, true);
                    bfd.dgBody.UpdateSummaryData(bfd);
                    return mem[0];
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
            // The new row is built from the default dictionary derived from the grid's body
            // dictionary, before the product fields are filled in.
            FTransDynamicData bodyData = new GarlaRex.Rules.FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(bfd.dgBody._bodyDict));
            // refRno is one more than the current row count, e.g. 4 when three rows exist, because
            // it is taken before the new row is appended below.
            bodyData = AddProducts(rowData, bfd.dgBody._bodyDataSource.Count() + 1, bodyData, configData);
            bodyData.AddMemberToDict(QuaveNiaColNames.BarcodesList.ToString(), TalleTor.LandevelEnums.FDataTypes.LIST.ToString(), barcodesList);
            // The row is appended only after it has been calculated, so the summary refresh that
            // follows includes its computed values.
            bfd.dgBody._bodyDataSource.Add(bodyData);
            bfd.dgBody.UpdateSummaryData(bfd);
            return bodyData;
        }
        private FTransDynamicData AddProducts(FTransDynamicData rowData, int refRno, FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            bodyData.AssignKeyValue(QuaveNiaColNames.Product.ToString(), rowData.GetCMDTValue(QuaveNiaColNames.HProduct.ToString()));
            bodyData.AssignKeyValue(QuaveNiaColNames.Qty.ToString(), rowData.GetDecimalTValue(QuaveNiaColNames.HQty.ToString()));
            bodyData.AssignKeyValue(QuaveNiaColNames.Rate.ToString(), rowData.GetDecimalTValue(QuaveNiaColNames.HRate.ToString()));
            // A positive header rate selects the first flag set; a zero or negative rate selects
            // the second set, which turns the first and third flags on.
            if (rowData.GetDecimalTValue(QuaveNiaColNames.HRate.ToString()) > 0M)
            {
                QuaveNiaCalculationHelper cal = new QuaveNiaCalculationHelper();
                cal.QuaveNiaCalculations(bodyData, configData._headerData, false, true, false, false);
            }
            else
            {
                QuaveNiaCalculationHelper cal = new QuaveNiaCalculationHelper();
                cal.QuaveNiaCalculations(bodyData, configData._headerData, true, true, true, false);
            }
            ClearProductsFieldsInHeader(configData);
            return bodyData;
        }
        /// <summary>
        /// Returns true when the header's StorageBin member has an Id above zero; otherwise it
        /// warns the user to select a bin and returns false.
        /// </summary>
        private bool BinValidation(TransFeaturesData configData)
        {
            if (configData._headerData.GetCommonMstDataResultOfMember(QuaveNiaColNames.StorageBin.ToString()).Id > 0)
            {
                return true;
            }
            else
            {
                new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select Bin").ShowDialog();
                return false;
            }
        }
        /// <summary>
        /// Moves keyboard focus to the ProductAlias combo box when the header has one, and falls
        /// back to the Product combo box; if neither element is a ComboBox, nothing gets focus.
        /// </summary>
        internal void ProductComboBoxFocus(FTransFeaturesData configData)
        {
            var prdAlias = configData._headerData.GetValue(QuaveNiaColNames.ProductAlias.ToString());
            if (prdAlias != null && prdAlias.Element != null && prdAlias.Element is System.Windows.Controls.ComboBox)
            {
                (prdAlias.Element as System.Windows.Controls.ComboBox).Focus();
            }
            else
            {
                var product = configData._headerData.GetValue(QuaveNiaColNames.Product.ToString());
                if (product != null && product.Element != null && product.Element is System.Windows.Controls.ComboBox)
                {
                    (product.Element as System.Windows.Controls.ComboBox).Focus();
                }
            }
        }
    }
}
