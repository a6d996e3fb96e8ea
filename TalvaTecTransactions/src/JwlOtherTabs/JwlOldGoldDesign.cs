/*
 * Builds the fixed column layout for the old-gold entry window and a matching list of screen
 * features. GetSystemDefinedColumns creates one body tab whose columns and Delete menu item all
 * carry the same tab address. Functionality then adds one body-level feature entry under that
 * address when the config has any body tab.
 */
using System.Collections.Generic;
using System.Linq;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using ZendaVan.BriroRen.Helpers;
using TalvaTec.Transactions.InfinityJwlColumns;
using GarlaRex.ControlFactory;
using ZendaVan.LandevelDesigner;


namespace TalvaTec.Transactions.JwlOtherTabs
{
    public struct JwlOldGoldDesign
    {
        /// <summary>
        /// This is null when the constructor argument does not implement IFContextMenu. It is also
        /// null when the struct is made with its parameterless constructor, as the config-button
        /// handlers in JwlOldGoldUC do.
        /// </summary>
        private IFContextMenu _iContextMenu;
        public JwlOldGoldDesign(object iContextMenu)
        {
            _iContextMenu = iContextMenu as IFContextMenu;
        }

        public FTransFeaturesData GetSystemDefinedColumns()
        {
            FTransFeaturesData configDataDesign = new FTransFeaturesData(0);
            BFD bfd = new BFD(0);
            bfd.TabName = "Add Products";
            // The tab, every column and the Delete item all take this one address string.
            bfd.address = FTabs.ST_b.ToString();
            bfd.RequiredFooter = 1;
            int setColIndex = 0;
            // Keep this text in step with the "Delete" literal that
            // JwlOldGoldUC.MenuItemClicksProcess compares the clicked item's Header with.
            CustomMenuItem Delete = new CustomMenuItem(_iContextMenu, "Delete");
            Delete.address = bfd.address;
            bfd._menuItemsList = new CustomMenuItem[] { Delete };
            // setColIndex++ hands out consecutive indexes in call order, so the order of these
            // lines is the column order. The product column gets 0 and FINet, the 21st column,
            // gets 20; inserting a line shifts every index after it.
            bfd.bodyColsList.Add(new JwlSubProduct(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubQty(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubWeight(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubGrossWeight(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubGivenPecentage(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubActualWeight(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubRate(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubGoldAmt(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubWstPercentage(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubWstGrams(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubWstAmt(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubTotalWstAmt(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubMakingCharges(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubStonesDetails(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubCarat(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubStonesWeight(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubStonesCharges(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubGoldWstWeight(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubTotalWeight(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlSubTotalAmt(setColIndex++, bfd.address).colData);
            bfd.bodyColsList.Add(new FINet(setColIndex++, bfd.address).colData);
            configDataDesign.BfdList.Add(bfd);
            return configDataDesign;
        }

        public List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> screenJwlFunctionality = new List<ScreenLevelFunctionalityData>();
            if (configData.HfdList.Count() > 0)
            {
               
            }
            // With the output of GetSystemDefinedColumns this branch runs and gives a one-item
            // list with the BFD's address. An empty BfdList gives an empty list.
            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData bfdSLF = new ScreenLevelFunctionalityData(0);
                bfdSLF.address = FTabs.ST_b.ToString();
                screenJwlFunctionality.Add(bfdSLF);
            }
            return screenJwlFunctionality;
        }
    }
}
