/*
 * Adds the product chosen in a transaction header to the body grid. It either raises the quantity
 * of a body row that already holds the same item, or builds and appends a new row.
 * AddProductsButtonProcess checks the header product first. NormalProductsAdding then runs
 * AddAllProductsToBody, which picks between merging and appending, and clears the header
 * afterwards. The gold rate dictionary given to the constructor is used only when a new row is
 * calculated.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace TalvaTec.Transactions
{
    public struct JwlAddProcessHelper
    {
        private FIDevExpHelper _dexph;
        /// <summary>
        /// Gold rates keyed by long, passed unchanged to the calculation for newly appended rows.
        /// </summary>
        private Dictionary<long, decimal> _goldRatesDictList;
        public JwlAddProcessHelper(Dictionary<long, decimal> goldRatesDictList)
        {
            _dexph = new();
            _goldRatesDictList = goldRatesDictList;
        }
        public void AddProductsButtonProcess(FTransFeaturesData configData)
        {
            // A product is required: the header's ProductMDT value must be non-null with an Id
            // above zero, otherwise a Stop message is shown and nothing is added.
            if (configData._headerData.GetCMDTValue(FCols.ProductMDT.ToString()) != null && configData._headerData.GetCMDTValue(FCols.ProductMDT.ToString()).Id > 0)
            {
                NormalProductsAdding(configData._headerData, configData); 
            }
            else
                new CustomMessageBox(LandevelEnums.MessageType.Stop, "Please select Product").ShowDialog();
        }

        private void NormalProductsAdding(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            AddAllProductsToBody(rowData, barcodeList, configData);
            LandevelDesignerHelper? helper = new LandevelDesignerHelper();
            // The header tab is cleared after every add, whether the product was merged into an
            // existing row or appended as a new one.
            helper?.HeaderClearProcessByAddress(configData, FTabs.Header.ToString());
        }

        private void AddAllProductsToBody(FTransDynamicData rowData, List<CommonMstData> barcodeList, FTransFeaturesData configData)
        {
            BFD bfd;
            LandevelDesignerHelper helper = new LandevelDesignerHelper();
            bfd = helper.GetBFD(FTabs.Body.ToString(), configData);
            // Unless this user option is set, a scan of an already listed product increases that
            // row's quantity instead of adding a duplicate row.
            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {
                var collection = _dexph.GetBodyDataSource(bfd).ToList();
                if (collection != null)
                {
                    // Rows match when their ItemMDT Id equals the header ProductMDT Id, and only
                    // the first matching row is updated.
                    var productItems = collection.Where(x => x.GetCMDTValue(FCols.ItemMDT.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.ProductMDT.ToString()).Id)).ToList();
                    if (productItems != null && productItems.Count() > 0)
                    {
                        // The header's QtyNosInt is added when that key exists, otherwise 1. For
                        // example, a row with BillingQtyNos 2 and a header QtyNosInt of 3 becomes
                        // 5.
                        if (rowData._MyDict.ContainsKey(FCols.QtyNosInt.ToString()))
                            productItems[0].AssignKeyValue(FCols.BillingQtyNos.ToString(), productItems[0].GetDecimalTValue(FCols.BillingQtyNos.ToString()) + rowData.GetDecimalTValue(FCols.QtyNosInt.ToString()));
                        else
                            productItems[0].AssignKeyValue(FCols.BillingQtyNos.ToString(), productItems[0].GetDecimalTValue(FCols.BillingQtyNos.ToString()) + 1);
                        // The merged row is recalculated without the gold rate dictionary, and the
                        // body summary is refreshed afterwards.
                        new JwlCalculationHelper().JwlCalculations(productItems[0], configData._headerData, true, true);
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

        private void AddProductsToBody(BFD bfd, FTransDynamicData rowData, List<CommonMstData> barcodesList, FTransFeaturesData configData)
        {
            FTransDynamicData bodyData;
            int refrno;
            FV2DesignerHelper _dh = new FV2DesignerHelper();
            // The new row starts from a default dictionary built from the body's column
            // dictionary, so every body column exists before values are assigned.
            bodyData = new FTransDynamicData(_dh.GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
            refrno = _dexph.GetBodyDataSource(bfd).Count;
            bodyData = AddProducts(rowData, refrno + 1, bodyData,configData);
            _dexph.AddItemsToSource(bfd, bodyData);
        }

        private FTransDynamicData AddProducts(FTransDynamicData rowData, int refRno, FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            bodyData.AssignKeyValue(FCols.ItemMDT.ToString(), rowData.GetCMDTValue(FCols.ProductMDT.ToString()));
            // The barcode number and ItemPrim are copied from the header as int members of the new
            // row.
            bodyData.AddMemberToDict(FCols.ProdBarcodeNo.ToString(), FDataTypes.Int.ToString(), rowData.GetIntTValue(FCols.ProdBarcodeNo.ToString()));
            bodyData.AddMemberToDict(FCols.ItemPrim.ToString(), FDataTypes.Int.ToString(), rowData.GetIntTValue(FCols.ItemPrim.ToString()));

            if (rowData._MyDict.ContainsKey(FCols.QtyNosInt.ToString()))
                bodyData.AssignKeyValue(FCols.BillingQtyNos.ToString(), rowData.GetDecimalTValue(FCols.QtyNosInt.ToString()));
            else
                bodyData.AssignKeyValue(FCols.BillingQtyNos.ToString(), System.Convert.ToDecimal(1));  
            // GivenPercentage starts at 100 for every newly added row, before the calculation
            // runs.
            bodyData.AssignKeyValue(JwlColNames.GivenPercentage.ToString(), System.Convert.ToDecimal(100));

            // The new row is calculated with the gold rates held by this struct and then returned
            // to be appended.
            new JwlCalculationHelper().JwlCalculationsForProductBarcodeAdding(bodyData, configData._headerData, _goldRatesDictList, true, true, true);
            return bodyData;
        }
    }
}
