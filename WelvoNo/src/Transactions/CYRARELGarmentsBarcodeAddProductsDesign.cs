/*
 * Builds the screen configuration for a barcode add-products transaction: several header field
 * groups and one product grid with its columns. GetBCAddProductsColumns creates each group,
 * appends its column descriptors to one shared header list tagged with that group's address,
 * registers the groups, then builds the grid with a Delete context-menu item. The WSP group and
 * the two WSP grid columns appear only when the login option EnableWSP is set, and that option is
 * read at each of those three points. The context menu object passed to the constructor is kept
 * for that Delete item. Functionality returns a list that nothing in it fills.
 */
using GarlaRex.Rules;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;
using GarlaRex.Helpers;
using System.Windows.Controls;
using System;
using GarlaRex.ControlFactory;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Carries only the context menu reference; a default-constructed instance leaves that
    /// reference null.
    /// </summary>
    public struct CYRARELGarmentsBarcodeAddProductsDesign
    {
        public CYRARELGarmentsBarcodeAddProductsDesign(object iContextMenu)
        {
            // The as cast yields null instead of throwing when the object is not an IFContextMenu,
            // and that null is then handed to the Delete menu item.
            _iContextMenu = iContextMenu as IFContextMenu;
        }

        /// <summary>
        /// Builds a new configuration on every call; header columns of all groups go into one
        /// HeaderColsList in group order, and each column's address tells which group it belongs
        /// to.
        /// </summary>
        public FTransFeaturesData GetBCAddProductsColumns()
        {
            #region ConfigData

            FTransFeaturesData configData = new FTransFeaturesData(0);
            configData.DefaultVS = "PV";

            #region Header

            #region HFD_1st_Attributes
            var hfdAttributes = new HFD(0);
            hfdAttributes.MaxHeaderHeight = 300;
            hfdAttributes.GridLength = 200;
            hfdAttributes.address = FTabs.H_Attr.ToString();
            hfdAttributes.RowDefinitions = 0;
            hfdAttributes.ColumnDefinitions = 0;
            hfdAttributes.GBName = "Attributes";
            // The counter is pre-incremented, so numbering starts at 1: Brand gets 1 and
            // CopyMRPToRSP gets 9 in this group.
            int HFDlsPos = 0;
            // The same attribute classes reappear in the grid with both flags true; here in the
            // header both are false.
            configData.HeaderColsList.Add(new FIBrand(++HFDlsPos, hfdAttributes.address, false, false).colData);
            configData.HeaderColsList.Add(new FICategory(++HFDlsPos, hfdAttributes.address, false, false).colData);
            configData.HeaderColsList.Add(new FISubCategory(++HFDlsPos, hfdAttributes.address, false, false).colData);
            configData.HeaderColsList.Add(new FIType(++HFDlsPos, hfdAttributes.address, false, false).colData);
            configData.HeaderColsList.Add(new FIPartNo(++HFDlsPos, hfdAttributes.address, false, false).colData);
            configData.HeaderColsList.Add(new FIStyleNo(++HFDlsPos, hfdAttributes.address, false, false).colData);
            configData.HeaderColsList.Add(new FIDesignNo(++HFDlsPos, hfdAttributes.address, false, false).colData);
            // These two columns take only a position and an address, with no flags.
            configData.HeaderColsList.Add(new CYRARELRoundoffBarcodeRates(++HFDlsPos, hfdAttributes.address).colData);
            configData.HeaderColsList.Add(new CYRARELCopyMRPToRSP(++HFDlsPos, hfdAttributes.address).colData);
            #endregion

            #region HFD_Style
            var hfdStyle = new HFD(0);
            hfdStyle.MaxHeaderHeight = 300;
            hfdStyle.GridLength = 200;
            hfdStyle.address = FTabs.Style.ToString();
            hfdStyle.RowDefinitions = 0;
            // Across the groups the row and column values step through columns 0 to 3 on row 0 and
            // then 0 to 2 on row 1, so each group gets its own pair.
            hfdStyle.ColumnDefinitions = 1;
            hfdStyle.GBName = "Header";
            // Each group has its own counter that restarts at 0, so positions are relative to the
            // group's address, not to the whole header list.
            int var_HFD1_Pos = 0;
            configData.HeaderColsList.Add(new CYRARELColour(++var_HFD1_Pos, hfdStyle.address).colData);
            configData.HeaderColsList.Add(new CYRARELFromSize(++var_HFD1_Pos, hfdStyle.address).colData);
            configData.HeaderColsList.Add(new CYRARELToSize(++var_HFD1_Pos, hfdStyle.address).colData);

            configData.HeaderColsList.Add(new CYRARELTotalQty(++var_HFD1_Pos, hfdStyle.address).colData);
            configData.HeaderColsList.Add(new CYRARELQtyToFill(++var_HFD1_Pos, hfdStyle.address).colData);
            configData.HeaderColsList.Add(new BCGenerate(++var_HFD1_Pos, hfdStyle.address).colData);
            #endregion

            #region HFD_StyleSize
            var hfdStyleSize = new HFD(0);
            hfdStyleSize.MaxHeaderHeight = 300;
            hfdStyleSize.GridLength = 200;
            hfdStyleSize.address = FTabs.Pr.ToString();
            hfdStyleSize.RowDefinitions = 0;
            hfdStyleSize.ColumnDefinitions = 2;
            hfdStyleSize.GBName = "P Rate";
            int HFD2_Pos = 0;
            configData.HeaderColsList.Add(new CYRARELBaseSize(++HFD2_Pos, hfdStyleSize.address).colData);
            configData.HeaderColsList.Add(new RGFPRate(++HFD2_Pos, hfdStyleSize.address, false, false).colData);
            configData.HeaderColsList.Add(new FIDiscRate(++HFD2_Pos, hfdStyleSize.address).colData);
            configData.HeaderColsList.Add(new FIDisc(++HFD2_Pos, hfdStyleSize.address).colData);

            // In the header the cost column takes true, true, while the grid version further down
            // takes true, false.
            configData.HeaderColsList.Add(new RGFPCost(++HFD2_Pos, hfdStyleSize.address, true, true).colData);

            configData.HeaderColsList.Add(new RGFPRateIncBy(++HFD2_Pos, hfdStyleSize.address).colData);
            configData.HeaderColsList.Add(new RGFPRateDecBy(++HFD2_Pos, hfdStyleSize.address).colData);
            configData.HeaderColsList.Add(new RGFPRateCalculate(++HFD2_Pos, hfdStyleSize.address).colData);
            #endregion

            #region HFD_StyleOthers
            var hfdStyleOthers = new HFD(0);
            hfdStyleOthers.MaxHeaderHeight = 300;
            hfdStyleOthers.GridLength = 200;
            hfdStyleOthers.address = FTabs.So.ToString();
            hfdStyleOthers.RowDefinitions = 0;
            hfdStyleOthers.ColumnDefinitions = 3;
            hfdStyleOthers.GBName = "MRP";
            int HFD3_Pos = 0;
            configData.HeaderColsList.Add(new RGFMRPMargin(++HFD3_Pos, hfdStyleOthers.address, false).colData);
            configData.HeaderColsList.Add(new RGFMRP(++HFD3_Pos, hfdStyleOthers.address, false, 100).colData);
            configData.HeaderColsList.Add(new RGFMRPIncBy(++HFD3_Pos, hfdStyleOthers.address).colData);
            configData.HeaderColsList.Add(new RGFMRPDecBy(++HFD3_Pos, hfdStyleOthers.address).colData);
            configData.HeaderColsList.Add(new RGFMRPCalculate(++HFD3_Pos, hfdStyleOthers.address).colData);
            #endregion

            #region HFD_RSP
            var hfdRSP = new HFD(0);
            // The second-row groups (RSP, Token, WSP) use a lower header height of 160 and wider
            // grid lengths of 350 or 300, against 300 and 200 for the first row.
            hfdRSP.MaxHeaderHeight = 160;
            hfdRSP.GridLength = 350;
            hfdRSP.address = FTabs.Rsp.ToString();
            hfdRSP.RowDefinitions = 1; 
            hfdRSP.ColumnDefinitions = 0;
            hfdRSP.GBName = "RSP";
            int HFD4_Pos = 0;
            configData.HeaderColsList.Add(new RGFRSPMargin(++HFD4_Pos, hfdRSP.address, false).colData);
            configData.HeaderColsList.Add(new RGFRSP(++HFD4_Pos, hfdRSP.address, false, 100).colData);

            // Discount rate, discount and net RSP come in this order, so in this group they hold
            // positions 3, 4 and 5 after margin and RSP.
            configData.HeaderColsList.Add(new RGFRSPDiscRate(++HFD4_Pos, hfdRSP.address, false, 100).colData);

            configData.HeaderColsList.Add(new RGFRSPDisc(++HFD4_Pos, hfdRSP.address, false).colData);

            configData.HeaderColsList.Add(new CYRARELNetRSP(++HFD4_Pos, hfdRSP.address).colData);

            configData.HeaderColsList.Add(new RGFSRateIncBy(++HFD4_Pos, hfdRSP.address).colData);
            configData.HeaderColsList.Add(new RGFSRateDecBy(++HFD4_Pos, hfdRSP.address).colData);
            configData.HeaderColsList.Add(new RGFSRateCalculate(++HFD4_Pos, hfdRSP.address).colData);
            #endregion

            #region HFD_Token
            var hfdToken = new HFD(0);
            hfdToken.MaxHeaderHeight = 160;
            hfdToken.GridLength = 300;
            hfdToken.address = FTabs.Token.ToString();
            hfdToken.RowDefinitions = 1;
            hfdToken.ColumnDefinitions = 1;
            hfdToken.GBName = "Token";
            int var_HFD5_Pos = 0;

            // Token rate and amount get positions 1 and 2, and the calculate column gets 3.
            configData.HeaderColsList.Add(new CYRARELTokenRate(++var_HFD5_Pos, hfdToken.address, false, 100).colData);
            configData.HeaderColsList.Add(new CYRARELTokenAmt(++var_HFD5_Pos, hfdToken.address, false, 100).colData);

            configData.HeaderColsList.Add(new CYRARELTokenCalculate(++var_HFD5_Pos, hfdToken.address).colData);
            #endregion

            #region HFD_WSP
            var hfdWSP = new HFD(0);
            hfdWSP.MaxHeaderHeight = 160;
            hfdWSP.GridLength = 300;
            hfdWSP.address = FTabs.Wsp.ToString();
            hfdWSP.RowDefinitions = 1;
            hfdWSP.ColumnDefinitions = 2;
            hfdWSP.GBName = "WSP";
            int var_HFD6_Pos = 0;

            // When EnableWSP is off, var_HFD6_Pos stays 0 and no WSP header columns are added.
            if (TalleTor.Constants.LoginUserOptions.EnableWSP)
            {
                configData.HeaderColsList.Add(new RGFWSPMargin(++var_HFD6_Pos, hfdWSP.address, false).colData);
                configData.HeaderColsList.Add(new RGFWSP(++var_HFD6_Pos, hfdWSP.address, false).colData);
                configData.HeaderColsList.Add(new RGFWSPIncBy(++var_HFD6_Pos, hfdWSP.address).colData);
                configData.HeaderColsList.Add(new RGFWSPDecBy(++var_HFD6_Pos, hfdWSP.address).colData);
                configData.HeaderColsList.Add(new RGFWSPCalculate(++var_HFD6_Pos, hfdWSP.address).colData);
            }
            #endregion

            // Groups are registered in this fixed order, after all their columns are already in
            // HeaderColsList.
            configData.HfdList.Add(hfdAttributes);
            configData.HfdList.Add(hfdStyle);
            configData.HfdList.Add(hfdStyleSize);
            configData.HfdList.Add(hfdStyleOthers);
            configData.HfdList.Add(hfdRSP);
            configData.HfdList.Add(hfdToken);
            // This reads the same option as the check above, so the WSP group is registered
            // exactly when its columns were added at that check.
            if (TalleTor.Constants.LoginUserOptions.EnableWSP) configData.HfdList.Add(hfdWSP);
            #endregion

            #region Footer
            // The single product grid; its address is the Bd tab, shared by every body column and
            // the context menu item below.
            var bfd = new BFD(1);
            bfd.TabName = "Products";
            bfd.RequiredFooter = 1;
            bfd.address = FTabs.Bd.ToString();
            bfd.DontRequiredDefaultRow = 1;

            // The Delete item receives the stored context menu, which is null if the constructor
            // argument was not an IFContextMenu.
            var contextMenu = new CustomMenuItem(_iContextMenu, "Delete");
            contextMenu.address = bfd.address;
            // This assigns a new one-element array, replacing whatever menu list the grid held
            // before.
            bfd._menuItemsList = new CustomMenuItem[] { contextMenu };
            bfd.MinDevExpGridHeight = 150;

            // One counter numbers every grid column: colour is 1 and token amount is 24; with WSP
            // on, WSP margin and WSP take 25 and 26 and barcodes 27, otherwise barcodes takes 25.
            int pos = 0;
            bfd.bodyColsList.Add(new FIColour(++pos, bfd.address, true, false).colData);
            bfd.bodyColsList.Add(new FISize(++pos, bfd.address, true, false).colData);
            bfd.bodyColsList.Add(new FIBrand(++pos, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FICategory(++pos, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FISubCategory(++pos, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIType(++pos, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIPartNo(++pos, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIStyleNo(++pos, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIDesignNo(++pos, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIMBAdd(++pos, bfd.address, true).colData);
            // The quantity column is the nested RGFGPQty struct declared at the end of this type.
            bfd.bodyColsList.Add(new RGFGPQty(++pos, bfd.address).colData);
            bfd.bodyColsList.Add(new RGFPRate(++pos, bfd.address, true, false).colData);
            bfd.bodyColsList.Add(new FIDiscRate(++pos, bfd.address, true).colData);
            bfd.bodyColsList.Add(new FIDisc(++pos, bfd.address, true).colData);
            bfd.bodyColsList.Add(new RGFPCost(++pos, bfd.address, true, false).colData);
            bfd.bodyColsList.Add(new RGFMRPMargin(++pos, bfd.address, true).colData);
            bfd.bodyColsList.Add(new RGFMRP(++pos, bfd.address, true).colData);
            bfd.bodyColsList.Add(new RGFRSPMargin(++pos, bfd.address, true).colData);
            bfd.bodyColsList.Add(new RGFRSP(++pos, bfd.address, true).colData);
            bfd.bodyColsList.Add(new RGFRSPDiscRate(++pos, bfd.address, true).colData);
            bfd.bodyColsList.Add(new RGFRSPDisc(++pos, bfd.address, true).colData);
            bfd.bodyColsList.Add(new CYRARELNetRSP(++pos, bfd.address).colData);

            bfd.bodyColsList.Add(new CYRARELTokenRate(++pos, bfd.address, true).colData);
            bfd.bodyColsList.Add(new CYRARELTokenAmt(++pos, bfd.address, true).colData);

            // Must stay in step with the header WSP check so the grid and the header agree on
            // whether WSP columns exist.
            if (TalleTor.Constants.LoginUserOptions.EnableWSP)
            {
                bfd.bodyColsList.Add(new RGFWSPMargin(++pos, bfd.address, true).colData);
                bfd.bodyColsList.Add(new RGFWSP(++pos, bfd.address, true).colData);
            }
            // Barcodes is added last, so its position depends on whether the WSP columns came
            // before it.
            bfd.bodyColsList.Add(new FIBarcodes(++pos, bfd.address).colData);
            // The grid is the only entry this method adds to BfdList.
            configData.BfdList.Add(bfd);
            #endregion


            #endregion

            return configData;
        }

        /// <summary>
        /// configData must not be null because both of its lists are counted; both branches are
        /// empty, so the returned list stays empty whatever configData holds.
        /// </summary>
        internal System.Collections.Generic.List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            System.Collections.Generic.List<ScreenLevelFunctionalityData> sList = new List<ScreenLevelFunctionalityData>();
            if (configData.HfdList.Count() > 0)
            {
            }
            if (configData.BfdList.Count > 0)
            {
            }
            return sList;
        }
        /// <summary>
        /// Describes the grid's quantity column; callers build it and then read the public colData
        /// field, as with the other column types.
        /// </summary>
        public struct RGFGPQty
        {
            public TransColumnPropertiesData colData;
            public RGFGPQty(int position, string address)
            {
                // The column is required, holds a long integer, is 60 wide and shows the caption
                // Qty; position and address come from the caller.
                colData = new TransColumnPropertiesData()
                {
                    ColumnName = FCols.GealQ.ToString(),
                    DataType = FDataTypes.ILong.ToString(),
                    Position = position,
                    Address = address,
                    IsRequired = true,
                    Width = 60,
                    Caption = "Qty",
                    CommonMst = new PrivoLia.CommonMstData() { Name = "1" },
                };
            }
        }

        /// <summary>
        /// Set only in the constructor and read only when the Delete menu item is built.
        /// </summary>
        private IFContextMenu _iContextMenu;
    }
}
