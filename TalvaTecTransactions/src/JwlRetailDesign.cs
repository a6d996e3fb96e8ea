/*
 * Builds the screen layout for a jewellery transaction. GetSystemDefinedColumns fills a features
 * object with three header groups, their header columns and one product grid with its body columns
 * and a Delete context menu. Functionality then derives a pending-voucher lookup from the first
 * header group. The two column structs at the top follow the usual descriptor pattern, filling a
 * TransColumnPropertiesData at a given position and address. Functionality reads HfdList, so it
 * gives a non-empty result only after header groups have been added, for example by
 * GetSystemDefinedColumns.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.LandevelEnums;

namespace TalvaTec.Transactions
{
    public struct JwlROGoldRateRemarks
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Read-only remarks column bound to TransRemarks and typed as alphanumeric text.
        /// </summary>
        public JwlROGoldRateRemarks(int position, string address)
        {
            colData = new TransColumnPropertiesData();
            colData.ColumnName = FCols.TransRemarks.ToString();
            colData.Caption = "Remarks";
            colData.DataType = FDataTypes.AlphaNumber.ToString();
            colData.IsReadOnly = true;
            colData.Position = position;
            colData.Address = address;
        }
    }

    public struct JwlBranch
    {
        public TransColumnPropertiesData colData;

        public JwlBranch(int position, string address)
        {
            colData = new TransColumnPropertiesData();
            colData.ColumnName = FCols.BranchId.ToString();
            colData.Caption = "Branch";
            colData.DataType = FDataTypes.NumberText.ToString();
            colData.IsRequired = true;
            // Branch choices come from the Branch100 type group, and the column is required.
            colData.MstTypeGroup = new MstType()
            {
                Id = Convert.ToInt64(MstTypeGroups.Branch100)
            };

            colData.Position = position;
            colData.Address = address;
        }
    }

    #region Design
    public class JwlOGCVDesign
    {
        /// <summary>
        /// Context menu target handed to the grid's Delete item; it is null when the constructor's
        /// argument does not implement IFContextMenu.
        /// </summary>
        private GarlaRex.Rules.IFContextMenu _icontextMenu;
        /// <summary>
        /// Menu data taken from the owning transaction, or a fresh FusilMenuItemData when the
        /// argument is not a FusilBaseTrans.
        /// </summary>
        private TalleTor.Constants.LandevelMenuItemData _fmData;

        public JwlOGCVDesign(object obj)
        {
            // Both casts use as, so a wrong type yields null instead of throwing. A null argument
            // leaves both casts null and gets default menu data.
            FusilBaseTrans fbt = obj as FusilBaseTrans;
            _icontextMenu = obj as GarlaRex.Rules.IFContextMenu;

            if (fbt != null) _fmData = fbt.FMData;
            else _fmData = new FusilMenuItemData();
        }

        /// <summary>
        /// Mutates and returns the same configData instance, appending to its existing lists rather
        /// than replacing them, so calling it twice adds every group and column twice.
        /// </summary>
        public GarlaRex.Rules.FTransFeaturesData GetSystemDefinedColumns(GarlaRex.Rules.FTransFeaturesData configData)
        {
            configData.DefaultVS = "GCV";

            #region Design
            #region Header
            // Voucher-series header group; it receives no columns here.
            GarlaRex.Rules.HFD xhfdGT = new GarlaRex.Rules.HFD(0);
            xhfdGT.MaxHeaderHeight = 25;
            xhfdGT.address = FTabs.VoucherSeriesButton.ToString();
            int hgtIndex = 0;

            GarlaRex.Rules.HFD xhfdProd = new GarlaRex.Rules.HFD(0);
            xhfdProd.MaxHeaderHeight = 250;
            xhfdProd.GridLength = 30;
            xhfdProd.GBName = "Products";
            xhfdProd.address = FTabs.ProductDetails.ToString();
            xhfdProd.RequiredValidation = false;
            xhfdProd.RowDefinitions = 1;
            // Each index starts at 0 and is pre-incremented inside each call, so positions begin
            // at 1: the three product header columns get 1, 2 and 3.
            int hPrIndex = 0;

            configData.HeaderColsList.Add(new FHeaderProduct(hPrIndex += 1, xhfdProd.address).colData);
            configData.HeaderColsList.Add(new JwlSRAddProducts(hPrIndex += 1, xhfdProd.address).colData);
            configData.HeaderColsList.Add(new FIBVBfrRoundoff(hPrIndex += 1, xhfdProd.address).colData);
            // General details group with zero row and column definitions. Its twelve columns below
            // take positions 1 through 12 in the order added.
            GarlaRex.Rules.HFD xhfdGenDetails = new GarlaRex.Rules.HFD(0);
            xhfdGenDetails.MaxHeaderHeight = 250;
            xhfdGenDetails.GridLength = 30;
            xhfdGenDetails.GBName = "Header";
            xhfdGenDetails.RowDefinitions = 0;
            xhfdGenDetails.ColumnDefinitions = 0;
            xhfdGenDetails.address = FTabs.GeneralDetails.ToString();
            int hGDIndex = 0;

            configData.HeaderColsList.Add(new FIDate(hGDIndex += 1, xhfdGenDetails.address).colData);
            configData.HeaderColsList.Add(new FIBranch(hGDIndex += 1, xhfdGenDetails.address).colData);
            configData.HeaderColsList.Add(new JwlLocation(hGDIndex += 1, xhfdGenDetails.address).colData);
            configData.HeaderColsList.Add(new JwlStorageBin(hGDIndex += 1, xhfdGenDetails.address).colData);
            configData.HeaderColsList.Add(new FIAccount(hGDIndex += 1, xhfdGenDetails.address, true, Convert.ToInt32(MstTypeGroups.CashAccounts)).colData);
            configData.HeaderColsList.Add(new JwlContraAccount(hGDIndex += 1, xhfdGenDetails.address, false, "Sales A/C", Convert.ToInt32(MstTypeGroups.OtherAccounts)).colData);
            configData.HeaderColsList.Add(new JwlPriceList(hGDIndex += 1, xhfdGenDetails.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(hGDIndex += 1, xhfdGenDetails.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(hGDIndex += 1, xhfdGenDetails.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(hGDIndex += 1, xhfdGenDetails.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(hGDIndex += 1, xhfdGenDetails.address).colData);
            configData.HeaderColsList.Add(new FIRemarks(hGDIndex += 1, xhfdGenDetails.address).colData);

            // Group order matters: Functionality reads HfdList[0], which is this voucher-series
            // group when HfdList was empty before this call.
            configData.HfdList.Add(xhfdGT);
            configData.HfdList.Add(xhfdProd);
            configData.HfdList.Add(xhfdGenDetails);
            #endregion
            #region Body
            GarlaRex.Rules.BFD xbfdProds = new GarlaRex.Rules.BFD(1);
            xbfdProds.TabName = "Products";
            xbfdProds.RequiredFooter = 1;
            xbfdProds.address = FTabs.ProductsGrid.ToString();
            xbfdProds.DontRequiredDefaultRow = 1;
            xbfdProds.EnableCopyPasteRows = true;

            // The Delete item targets the context menu captured in the constructor and is scoped
            // to the products grid by sharing its address.
            GarlaRex.ControlFactory.CustomMenuItem d1 = new GarlaRex.ControlFactory.CustomMenuItem(_icontextMenu, "Delete");
            d1.address = xbfdProds.address;

            xbfdProds._menuItemsList = new GarlaRex.ControlFactory.CustomMenuItem[]{ d1};


            int bProdIndex = 0;
            // Nineteen product columns follow, taking positions 1 through 19; reordering these
            // lines changes each column's position.
            xbfdProds.bodyColsList.Add(new FIProduct(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new FIQty(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new JwlWeight(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new JwlGrossWeight(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new JwlGivenPecentage(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new JwlActualWeight(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new JwlRate(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new JwlGoldAmt(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new JwlStonesDetails(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new JwlCarat(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new JwlStonesWeight(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new JwlStonesCharges(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new JwlGoldWstWeight(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new JwlTotalWeight(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new JwlTotalAmt(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new FIGMD(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new FIAV(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new FINet(bProdIndex += 1, xbfdProds.address).colData);
            xbfdProds.bodyColsList.Add(new FINarration(bProdIndex += 1, xbfdProds.address).colData);

            configData.BfdList.Add(xbfdProds);

            #endregion
            #endregion
            return configData;
        }

        /// <summary>
        /// Returns an empty list when no header groups exist. Otherwise it returns one entry,
        /// addressed to the first header group, carrying a single pending lookup.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> slist = new List<ScreenLevelFunctionalityData>();

            if (configData.HfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData sdata = new ScreenLevelFunctionalityData(0);
                sdata.address = configData.HfdList[0].address;

                // Pending entries are read per branch and voucher type and keyed on TransId, with
                // an Equal condition against the value "0". PendingType is stored as the int value
                // of PendingType.Voucher.
                GarlaRex.Helpers.TransPendingsData td = new TransPendingsData(0);
                td.PendingBranch = FCols.BranchId.ToString();
                td.PendingBase = FCols.VoucherType.ToString();
                td.Key = FCols.TransId.ToString();
                td.Condition = FConditions.Equal.ToString();
                td.ConditionValue = "0";
                td.PendingValue = FCols.TransId.ToString();
                td.PendingType = Convert.ToInt32(PendingType.Voucher);

                sdata._screenLevelPendingsList.Add(td);
                slist.Add(sdata);
            }
            return slist;
        }
        #endregion
    }
}
