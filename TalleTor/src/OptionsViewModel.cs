/*
 * Builds ten per-module lists of on/off option switches and turns them back into XML for saving.
 * The constructor fills one ObservableCollection field per module. If a saved option list is
 * given, each module's entries are matched against the option names defined in the OptionNames
 * enum; if the list is empty, the entries come from the enum alone, all disabled. An option
 * belongs to a module when its enum description, read through LoginUserSession.GetEnumDescription,
 * equals the module string. GetOptionsDataXElementForSave then walks the ten collections in a
 * fixed order and emits one Options element per entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalleTor.Constants;
using System.Xml.Linq;

namespace TalleTor
{
    /// <summary>
    /// Holds the option rows for one menu item across ten modules. The module strings used here
    /// must match the enum descriptions character for character, spaces included.
    /// </summary>
    public class OptionsViewModel
    {
        /// <summary>
        /// Each field holds one module's rows in enum order. These fields are public and are read
        /// again at save time, so any change made to them or to their items after construction is
        /// what gets written out.
        /// </summary>
        public ObservableCollection<OptionsData> _dgGeneralOptionsDataSource;
        public ObservableCollection<OptionsData> _dgPurchaseOptionsDataSource;
        public ObservableCollection<OptionsData> _dgSalesOptionsDataSource;
        public ObservableCollection<OptionsData> _dgRetailOptionsDataSource;
        public ObservableCollection<OptionsData> _dgOthersOptionsDataSource;
        public ObservableCollection<OptionsData> _dgAutoOptionsDataSource;
        public ObservableCollection<OptionsData> _dgHotelOptionsDataSource;
        public ObservableCollection<OptionsData> _dgSuperMarketOptionsDataSource;
        public ObservableCollection<OptionsData> _dgEduManagementOptionsDataSource;
        public ObservableCollection<OptionsData> _dgJewelleryOptionsDataSource;

        /// <summary>
        /// existingOptionsList must not be null, because its Count is read directly.
        /// </summary>
        public OptionsViewModel(List<OptionsData> existingOptionsList)
        {
            // A single saved row of any module sends every module down the merge path. Modules
            // with no saved rows still end up with all-disabled entries through the fallback
            // inside GetOptionsDataSourceByVarification, so both branches give the same option
            // set.
            if (existingOptionsList.Count > 0)
            {
                _dgGeneralOptionsDataSource = GetOptionsDataSourceByVarification(existingOptionsList, "General");
                _dgPurchaseOptionsDataSource = GetOptionsDataSourceByVarification(existingOptionsList, "Purchase");
                _dgSalesOptionsDataSource = GetOptionsDataSourceByVarification(existingOptionsList, "Sales");
                _dgRetailOptionsDataSource = GetOptionsDataSourceByVarification(existingOptionsList, "Retail");
                _dgOthersOptionsDataSource = GetOptionsDataSourceByVarification(existingOptionsList, "Others");
                _dgAutoOptionsDataSource = GetOptionsDataSourceByVarification(existingOptionsList, "Auto");
                _dgHotelOptionsDataSource = GetOptionsDataSourceByVarification(existingOptionsList, "Hotel");
                _dgSuperMarketOptionsDataSource = GetOptionsDataSourceByVarification(existingOptionsList, "Super Market");
                _dgEduManagementOptionsDataSource = GetOptionsDataSourceByVarification(existingOptionsList, "Education Management");
                _dgJewelleryOptionsDataSource = GetOptionsDataSourceByVarification(existingOptionsList, "Jewellery");
            }
            else
            {
                _dgGeneralOptionsDataSource = GetOptionsDataSourceFromEnum("General");
                _dgPurchaseOptionsDataSource = GetOptionsDataSourceFromEnum("Purchase");
                _dgSalesOptionsDataSource = GetOptionsDataSourceFromEnum("Sales");
                _dgRetailOptionsDataSource = GetOptionsDataSourceFromEnum("Retail");
                _dgOthersOptionsDataSource = GetOptionsDataSourceFromEnum("Others");
                _dgAutoOptionsDataSource = GetOptionsDataSourceFromEnum("Auto");
                _dgHotelOptionsDataSource = GetOptionsDataSourceFromEnum("Hotel");
                _dgSuperMarketOptionsDataSource = GetOptionsDataSourceFromEnum("Super Market");
                _dgEduManagementOptionsDataSource = GetOptionsDataSourceFromEnum("Education Management");
                _dgJewelleryOptionsDataSource = GetOptionsDataSourceFromEnum("Jewellery");
            }
        }

        /// <summary>
        /// Makes one fresh entry per enum option of the module, with Enable false. The entry's
        /// Module property is left unset; the save method writes the module from its own literal
        /// instead.
        /// </summary>
        public ObservableCollection<OptionsData> GetOptionsDataSourceFromEnum(string moduleName)
        {
            ObservableCollection<OptionsData> optionsDataSource=new ObservableCollection<OptionsData>();
            List<string> optionNameList = GetOptionsListByModuleFromEnum(moduleName);
            foreach (string optionName in optionNameList)
            {
                OptionsData optionsDataObj = new OptionsData();
                optionsDataObj.OptionName = optionName;
                optionsDataObj.Enable = false;
                optionsDataSource.Add(optionsDataObj);
            }
            return optionsDataSource;
        }

        /// <summary>
        /// Merges saved rows into the enum-defined option list for one module. Every saved row's
        /// Module and OptionName must be non-null, because Equals is called on them.
        /// </summary>
        public ObservableCollection<OptionsData> GetOptionsDataSourceByVarification(List<OptionsData> existingOptionsList, String moduleName)
        {
            ObservableCollection<OptionsData> optionsDataSource=new ObservableCollection<OptionsData>();

            // Equals here is an exact, case-sensitive match, so a saved row whose module is
            // spelled "super market" is ignored.
            List<OptionsData> existingOptionsByModule= existingOptionsList.Where(x=>x.Module.Equals(moduleName)).ToList();

            // The enum decides which options appear and in what order. Saved rows whose names are
            // not in the enum for this module are dropped. The result follows enum order, not the
            // order of the saved list.
            List<string> optionNameList = GetOptionsListByModuleFromEnum(moduleName);
            foreach (string optionName in optionNameList)
            {
                List<OptionsData> existingOptionsDataObjList =
                    existingOptionsByModule.Where(x => x.OptionName.Equals(optionName)).ToList();

                // A saved row is reused only when exactly one row matches. With zero matches, or
                // with duplicates (for example two saved "X" rows, one enabled), the option comes
                // back as a new disabled entry.
                if (existingOptionsDataObjList.Count == 1)
                {
                    OptionsData existingOptionsDataObj = existingOptionsDataObjList[0];
                    // The saved object itself is added, so later edits through this collection
                    // change the instance held in existingOptionsList too.
                    optionsDataSource.Add(existingOptionsDataObj);
                }
                else
                {
                    OptionsData optionsDataObj = new OptionsData();
                    optionsDataObj.OptionName = optionName;
                    optionsDataObj.Enable = false;
                    optionsDataSource.Add(optionsDataObj);
                }
            }
            return optionsDataSource;
        }

        /// <summary>
        /// Lists enum member names whose description equals moduleName, in the order Enum.GetValues
        /// returns (ascending by underlying value). A module string with no matching description
        /// gives an empty list, and so an empty grid collection.
        /// </summary>
        public List<string> GetOptionsListByModuleFromEnum(string moduleName)
        {
            List<string> optionNameList = new List<string>();
            foreach (LandevelEnums.OptionNames optionName in Enum.GetValues(typeof(LandevelEnums.OptionNames)))
            {
                // Compared with ==, so the match is exact and case-sensitive. The member name, not
                // its description, is what gets stored as OptionName.
                if (LoginUserSession.GetEnumDescription(optionName) == moduleName)
                {
                    optionNameList.Add(optionName.ToString());
                }
            }
            return optionNameList;
        }


        //Save settings
        public XElement GetOptionsDataXElementForSave(int menuItemId)
        {
            // Root element; the module groups below are appended in a fixed order, from General to
            // Jewellery.
            var settingsSaveData = new XElement("OptionsData");

            //General
            int i = 0;
            // TransId restarts at 1 for every module, so a row is identified by MenuItemId, Module
            // and TransId together. For example, three General and two Purchase options give
            // TransId 1, 2, 3, then 1, 2.
            foreach (var optionsData in _dgGeneralOptionsDataSource)
            {
                i++;
                // Convert.ToInt32 turns Enable into 1 or 0. Module is written from the literal,
                // not from optionsData.Module, which is unset on entries built from the enum.
                var recData1 = new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", i),
                    new XAttribute("Module", "General"),
                    new XAttribute("OptionName", optionsData.OptionName),
                    new XAttribute("Enable", (Convert.ToInt32(optionsData.Enable)))
                );
                settingsSaveData.Add(recData1);
            }

            //Purchase
            int j = 0;
            // Same row layout as General, with its own counter starting at 1.
            foreach (OptionsData optionsData in _dgPurchaseOptionsDataSource)
            {
                j++;
                var recData1 = new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", j),
                    new XAttribute("Module", "Purchase"),
                    new XAttribute("OptionName", optionsData.OptionName),
                    new XAttribute("Enable", (Convert.ToInt32(optionsData.Enable)))
                );
                settingsSaveData.Add(recData1);
            }

            //Sales
            int k = 0;
            foreach (OptionsData optionsData in _dgSalesOptionsDataSource)
            {
                k++;
                var recData1 = new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", k),
                    new XAttribute("Module", "Sales"),
                    new XAttribute("OptionName", optionsData.OptionName),
                    new XAttribute("Enable", (Convert.ToInt32(optionsData.Enable)))
                );
                settingsSaveData.Add(recData1);
            }

            //Retail
            int l = 0;
            // Retail rows, numbered independently of the modules above.
            foreach (OptionsData optionsData in _dgRetailOptionsDataSource)
            {
                l++;
                var recData1 = new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", l),
                    new XAttribute("Module", "Retail"),
                    new XAttribute("OptionName", optionsData.OptionName),
                    new XAttribute("Enable", (Convert.ToInt32(optionsData.Enable)))
                );
                settingsSaveData.Add(recData1);
            }

            //Others
            int m = 0;
            foreach (OptionsData optionsData in _dgOthersOptionsDataSource)
            {
                m++;
                var recData1 = new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", m),
                    new XAttribute("Module", "Others"),
                    new XAttribute("OptionName", optionsData.OptionName),
                    new XAttribute("Enable", (Convert.ToInt32(optionsData.Enable)))
                );
                settingsSaveData.Add(recData1);
            }

            //Auto
            int n = 0;
            // Auto rows; the Module literal must match the one used in the constructor so that a
            // reload finds these rows again.
            foreach (OptionsData optionsData in _dgAutoOptionsDataSource)
            {
                n++;
                var recData1 = new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", n),
                    new XAttribute("Module", "Auto"),
                    new XAttribute("OptionName", optionsData.OptionName),
                    new XAttribute("Enable", (Convert.ToInt32(optionsData.Enable)))
                );
                settingsSaveData.Add(recData1);
            }

            //Hotel
            int o = 0;
            foreach (OptionsData optionsData in _dgHotelOptionsDataSource)
            {
                o++;
                var recData1 = new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", o),
                    new XAttribute("Module", "Hotel"),
                    new XAttribute("OptionName", optionsData.OptionName),
                    new XAttribute("Enable", (Convert.ToInt32(optionsData.Enable)))
                );
                settingsSaveData.Add(recData1);
            }

            //Super Market
            int p = 0;
            // "Super Market" keeps its space here, as in the constructor; a different spelling
            // would stop these rows from matching on the next load.
            foreach (OptionsData optionsData in _dgSuperMarketOptionsDataSource)
            {
                p++;
                var recData1 = new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", p),
                    new XAttribute("Module", "Super Market"),
                    new XAttribute("OptionName", optionsData.OptionName),
                    new XAttribute("Enable", (Convert.ToInt32(optionsData.Enable)))
                );
                settingsSaveData.Add(recData1);
            }

            //Education Management
            int q = 0;
            // The module is written as "Education Management", the same string used to look it up,
            // while the field name is shortened.
            foreach (OptionsData optionsData in _dgEduManagementOptionsDataSource)
            {
                q++;
                var recData1 = new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", q),
                    new XAttribute("Module", "Education Management"),
                    new XAttribute("OptionName", optionsData.OptionName),
                    new XAttribute("Enable", (Convert.ToInt32(optionsData.Enable)))
                );
                settingsSaveData.Add(recData1);
            }

            //Jewellery
            int r = 0;
            // Last group; the output order is the order of these blocks, not alphabetical.
            foreach (OptionsData optionsData in _dgJewelleryOptionsDataSource)
            {
                r++;
                var recData1 = new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", r),
                    new XAttribute("Module", "Jewellery"),
                    new XAttribute("OptionName", optionsData.OptionName),
                    new XAttribute("Enable", (Convert.ToInt32(optionsData.Enable)))
                );
                settingsSaveData.Add(recData1);
            }
            // If every collection is empty, the root is returned with no Options children.
            return settingsSaveData;
        }
    }
}
