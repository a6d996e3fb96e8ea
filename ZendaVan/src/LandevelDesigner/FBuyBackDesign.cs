/*
 * Builds the grid layout for a buy-back tab: one body section at address B1 with a required
 * footer, an optional "Delete" context-menu item and eight columns in fixed order. Each column
 * object is given the running column count as its index and the section address, and its column
 * data is added to the section. The menu item is attached only when the constructor argument
 * implements IFContextMenu.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.DataModel;
using ZendaVan.BriroRen;
using System.Linq;
using Helpers = ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FBuyBackDesign
    {
        IFContextMenu _iContextMenu;
        public FBuyBackDesign(object iContextMenu)
        {
            // A non-IFContextMenu or null argument leaves the field null instead of throwing,
            // which skips the menu setup below.
            _iContextMenu = iContextMenu as IFContextMenu;
        }
        public FTransFeaturesData GetBuyBackCols()
        {
            FTransFeaturesData configData = new FTransFeaturesData();

            configData.DefaultVS = "SO";//Defalut Voucher Series

            BFD configBody = new BFD();
            configBody.TabName = Helpers.FTabs.BuyBack.ToString();
            configBody.address = Helpers.FTabs.B1.ToString();
            configBody.RequiredFooter = 1;

            if (_iContextMenu != null)
            {
                CustomMenuItem configBody_menuItemsList = new CustomMenuItem(_iContextMenu, "Delete");
                configBody_menuItemsList.address = configBody.address;
                // A new one-element array is assigned, so the section holds exactly this item.
                configBody._menuItemsList = new CustomMenuItem[] { configBody_menuItemsList };
            }
            // Count() is read before each Add, so indexes follow insertion order: ProductVariant
            // 0, Brand 1, up to Narration 7; moving a line changes the indexes.
            configBody.bodyColsList.Add(new ProductVariant(configBody.bodyColsList.Count(), configBody.address).colData);
            configBody.bodyColsList.Add(new Brand(configBody.bodyColsList.Count(), configBody.address).colData);
            configBody.bodyColsList.Add(new Category(configBody.bodyColsList.Count(), configBody.address).colData);
            configBody.bodyColsList.Add(new Color(configBody.bodyColsList.Count(), configBody.address).colData);
            configBody.bodyColsList.Add(new BBQty(configBody.bodyColsList.Count(), configBody.address).colData);
            configBody.bodyColsList.Add(new BBRate(configBody.bodyColsList.Count(), configBody.address).colData);
            configBody.bodyColsList.Add(new BBAmt(configBody.bodyColsList.Count(), configBody.address).colData);
            configBody.bodyColsList.Add(new Narration(configBody.bodyColsList.Count(), configBody.address).colData);
            configData.BfdList.Add(configBody);

            return configData;
        }
    }
}
