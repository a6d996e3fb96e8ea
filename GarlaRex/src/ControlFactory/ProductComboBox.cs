/*
 * An editable combo box for choosing products or other master records, styled from the session
 * font settings. Its context menu can edit the selected record or open its stock ledger. Each menu
 * entry is added only when its menu lookup returns data with a positive id, and the menu is
 * attached only if at least one entry was added. After a successful edit the selection is
 * refetched so the box shows the saved record. Leaving the box with text that matches no item
 * clears it.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using TalleTor.LandevelEnums;
using System.Windows.Media;
using System.Windows.Input;
using TalleTor.Helpers;
using TalleTor.DataModel;
using System;

namespace GarlaRex.ControlFactory
{
    public class ProductComboBox : ComboBox
    {
        public static bool accoountWindowOpened = false;
        public static int typeIdOfComboBox = 0;
        /// <summary>
        /// Initialising this static field constructs an instance. As a result, the class's static
        /// setup runs the constructor, including helper creation and menu lookups, for this shared
        /// instance.
        /// </summary>
        public static ProductComboBox selfComboBox = new ProductComboBox();
        private ListHelper lh;
        private DataConnHelper dch;

        
        private int typeId = 0;
        public ProductComboBox()
        {
            dch = new DataConnHelper();
            IsEditable = true;
            this.FontSize = 12;

            this.Padding = new Thickness(2, 4, 0, 0);

            // The 12 set above is replaced by the session size, and only "Bold" changes the
            // weight.
            string fontStyle = TalleTor.Constants.LoginUserSession._appFontStyle;
            this.FontSize = TalleTor.Constants.LoginUserSession._appFontSize;
            this.FontFamily = new FontFamily(TalleTor.Constants.LoginUserSession._appFontType);
            if (fontStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }

            this.LostFocus += new RoutedEventHandler(ProductComboBox_LostFocus);
           
            lh = new ListHelper();
            GetContextMenu();
        }

        void ProductComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key== Key.RightCtrl)
            {
            }
        }

        void ProductComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // When no item is selected, the typed text is discarded as the box loses focus.
            if (this.SelectedIndex < 0)
            {
                Text = string.Empty;                
            }
        }

        public int TypeId
        {
            get { return typeId; }
            set { typeId = value; }
        }
        private void GetContextMenu()
        {
            ContextMenu cMenu = new ContextMenu();            
            //Modify menuitem
            LandevelMenuItemData modmi = lh.GetLandevelMenuItemData(Convert.ToInt32(MstTypeId.Product1119));
            if (modmi != null && modmi.MenuItemId > 0)
            {
                MenuItem mi = new MenuItem() { Header = "Edit" };
                mi.Click += new RoutedEventHandler(miModify_Click);
                cMenu.Items.Add(mi);
            }
            LandevelMenuItemData ledgerMenu = lh.GetLandevelMenuItemData(MenuItemId.ProductLedger3212);
            if (ledgerMenu != null && ledgerMenu.MenuItemId > 0)
            {
                MenuItem mi = new MenuItem() { Header = "Stock Ledger" };
                mi.Click += new RoutedEventHandler(miStockLedger_Click);
                cMenu.Items.Add(mi);
            }
            if (cMenu.HasItems)
            {
                this.ContextMenu = cMenu;
                this.ContextMenu.Background = new SolidColorBrush(Colors.LightYellow);                    
            }

        }
        private void miStockLedger_Click(object sender, RoutedEventArgs e)
        {
            if (this.SelectedItem != null && this.SelectedIndex > -1)
            {
                string itemName = string.Empty;
                // Items are either ItemMstData, whose name sits in BaseData, or CommonMstData.
                // Anything else leaves the name empty, and the ledger is not opened.
                ItemMstData oItem = this.SelectedItem as ItemMstData;
                CommonMstData commonMstData = new CommonMstData();
                if (oItem != null)
                {
                    itemName = oItem.BaseData.Name;
                }
                else
                {
                    commonMstData = this.SelectedItem as CommonMstData;
                    if (commonMstData != null)
                        itemName = commonMstData.Name;
                }
                if (!string.IsNullOrEmpty(itemName))
                {
                    LandevelMenuItemData ledgerMenu = new ListHelper().GetLandevelMenuItemData(MenuItemId.ProductLedger3212);
                    // The item name is put on the Tag of this ledger menu data before the ledger
                    // screen is opened by its menu id.
                    ledgerMenu.Tag = itemName;
                    new MainWindowPanelHelper().AssignScreenToContentPanel(ledgerMenu.MenuItemId);
                }
            }
        }
        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            if (this.SelectedItem != null && this.SelectedIndex > -1)
            {
                long selectedId = 0;
                // typeId is the product type for ItemMstData items and the item's own type
                // otherwise.
                int typeId = 0;
                ItemMstData oItem = this.SelectedItem as ItemMstData;
                CommonMstData commonMstData = new CommonMstData();
                if (oItem != null)
                {
                    selectedId = oItem.BaseData.Id;
                    typeId = Convert.ToInt32(MstTypeId.Product1119);
                }
                else
                {
                    commonMstData = this.SelectedItem as CommonMstData;
                    if (commonMstData != null)
                    {
                        selectedId = commonMstData.Id;
                        typeId = commonMstData.TypeId;
                    }
                }
                // A zero id, from an item of neither type, stops here without opening anything.
                if (selectedId > 0)
                {
                    LandevelMenuItemData modmi = new ListHelper().GetLandevelMenuItemData(typeId);
                    if (modmi != null)
                        modmi.Tag = selectedId;
                    if (modmi != null && modmi.MenuItemId > 0)
                    {
                        // The selection is refreshed only when RaiseOtherMenuEvent returns true.
                        if (new MainWindowPanelHelper().RaiseOtherMenuEvent(modmi.MenuItemId, selectedId))
                        {
                            if (oItem != null)
                            {
                                List<ItemMstData> productPartyData = new List<ItemMstData>();
                                productPartyData.Add(new ListHelper().GetItemMstData(selectedId));
                                // The item list is replaced by one holding just the reloaded
                                // product, so afterwards the box offers only that product.
                                this.ItemsSource = null;
                                this.ItemsSource = productPartyData;
                                this.SelectedItem = productPartyData[0];                              
                            }
                            else
                            {
                                // For other records only SelectedItem is set, to the refetched
                                // object, and ItemsSource is left as it was.
                                commonMstData = new ListHelper().GetMasterDataFromDataBaseUsingMstId(selectedId.ToString());
                                this.SelectedItem = commonMstData;
                            }
                            
                        }
                    }
                }
            }
        }       
    }
}
