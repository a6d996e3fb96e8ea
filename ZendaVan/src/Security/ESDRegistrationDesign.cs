/*
 * Builds the layout for a registration screen by filling an FTransFeaturesData with two header
 * sections and one body grid. The first header section holds three action columns, the second
 * holds nine detail columns, and the body holds ten row columns plus a Delete context-menu item.
 * Each column type is created with a running index and a section address, and only its colData is
 * kept. The context-menu handle passed to the constructor is stored once and reused when the
 * body's menu item is built.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace ZendaVan.Security
{
    public class ESDRegistrationDesign
    {
        IFContextMenu _icontextMenu = null;
        public ESDRegistrationDesign(object obj)
        {
            // The "as" cast yields null rather than throwing when obj does not implement
            // IFContextMenu, and that null is then handed to the Delete menu item.
            _icontextMenu = obj as IFContextMenu;
        }
        /// <summary>
        /// Mutates and returns the same configData instance, so HeaderColsList, HfdList and BfdList
        /// must already be created. Each call appends columns again, so a second call on the same
        /// object duplicates every section.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {

            configData.DefaultVS = "ESD";
            // Header Details
            HFD hfd1 = new HFD();
            hfd1.MaxHeaderHeight = 40;
            hfd1.GridLength = 40;
            // The same address string is given to the section and to each of its columns, which is
            // what ties those columns to the section.
            hfd1.address = FTabs.H0.ToString();
            // Each column's index is the list count at the moment it is added, so on an empty list
            // Save, Clear and Get get 0, 1 and 2.
            configData.HeaderColsList.Add(new ESDSave(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new ESDClear(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new ESDGet(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HfdList.Add(hfd1);
            HFD hfd2 = new HFD();
            hfd2.MaxHeaderHeight = 400;
            hfd2.GridLength = 40;
            hfd2.GBName = "Registration Details";
            hfd1.RowDefinitions = 0;
            hfd2.ColumnDefinitions = 0;
            hfd2.address = FTabs.H1.ToString();
            // This index continues from the header list, so on an empty start the nine detail
            // columns take 3 through 11.
            configData.HeaderColsList.Add(new ESDHName(configData.HeaderColsList.Count(),hfd2.address).colData);
            configData.HeaderColsList.Add(new ESDHIPAddress(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new ESDHPortNo(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new ESDHTerminalId(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new ESDHPOSSerialNo(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new ESDHPOSVender(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new ESDHPOSModel(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new ESDHPOSSoftVersion(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new ESDAdd(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HfdList.Add(hfd2);

            //Body Details
            BFD bfd = new BFD();
            bfd.TabName = "Products";
            bfd.RequiredFooter = 1;
            bfd.address = FTabs.B1.ToString();
            bfd.DontRequiredDefaultRow = 1;
            // The menu item gets the body's address so that Delete is tied to the Products grid.
            GarlaRex.ControlFactory.CustomMenuItem cmi = new GarlaRex.ControlFactory.CustomMenuItem(_icontextMenu, "Delete");
            cmi.address = bfd.address;
            bfd._menuItemsList = new GarlaRex.ControlFactory.CustomMenuItem[1];
            bfd._menuItemsList[0] = cmi;
            // Body indexes come from bodyColsList, a separate list, so on an empty start ESDId is
            // 0 and ESDStatus is 9.
            bfd.bodyColsList.Add(new ESDId(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new ESDName(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new ESDIPAddress(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new ESDPortNo(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new ESDTerminalId(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new ESDPOSSerialNo(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new ESDPOSVender(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new ESDPOSModel(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new ESDPOSSoftVersion(bfd.bodyColsList.Count(), bfd.address).colData);            
            bfd.bodyColsList.Add(new ESDStatus(bfd.bodyColsList.Count(), bfd.address).colData);

            configData.BfdList.Add(bfd);
            return configData;
        }
        /// <summary>
        /// Neither branch adds anything, so the caller gets an empty list whatever configData
        /// holds.
        /// </summary>
        internal List<GarlaRex.Helpers.ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<GarlaRex.Helpers.ScreenLevelFunctionalityData> slfd = new List<GarlaRex.Helpers.ScreenLevelFunctionalityData>();
            if (configData.HfdList.Count() > 0)
            {
                
            }
            if (configData.BfdList.Count > 0)
            {
                
            }
            return slfd;
        }
    }
}
