/*
 * Builds ten grid sources of on/off options, one per module, and turns them back into XML for
 * saving. Option names come from the OptionNames enum, grouped by comparing each member's
 * description with a module string such as "Sales" or "Super Market". The constructor fills all
 * ten collections, either from saved options matched by module and option name or as fresh
 * disabled entries. GetOptionsDataXElementForSave then reads those same collections, so it relies
 * on the constructor having filled every field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections.ObjectModel;

namespace PrivoLia
{
   public class OptionsViewModel
   {
       #region Data

       /// <summary>
       /// Each of the ten public fields holds the grid source for one module. Every constructor
       /// path assigns all ten, so they are never null after construction unless reassigned from
       /// outside.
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

       #endregion

       #region Basic Methods

       /// <summary>
       /// Chooses between two ways of filling the grids. A non-empty saved list merges saved state
       /// with the enum's option names. An empty list builds every option from the enum alone,
       /// disabled. A null list throws on Count.
       /// </summary>
       public OptionsViewModel(List<OptionsData> existingOptionsList)
       {
           if (existingOptionsList.Count > 0)
           {
               // The module strings passed here must match the enum descriptions and the literals
               // written in GetOptionsDataXElementForSave, or that module's grid comes out empty
               // or saves under another name.
               _dgGeneralOptionsDataSource = this.GetOptionsDataSourceByVarification(existingOptionsList, "General");
               _dgPurchaseOptionsDataSource = this.GetOptionsDataSourceByVarification(existingOptionsList, "Purchase");
               _dgSalesOptionsDataSource = this.GetOptionsDataSourceByVarification(existingOptionsList, "Sales");
               _dgRetailOptionsDataSource = this.GetOptionsDataSourceByVarification(existingOptionsList, "Retail");
               _dgOthersOptionsDataSource = this.GetOptionsDataSourceByVarification(existingOptionsList, "Others");
               _dgAutoOptionsDataSource = this.GetOptionsDataSourceByVarification(existingOptionsList, "Auto");
               _dgHotelOptionsDataSource = this.GetOptionsDataSourceByVarification(existingOptionsList, "Hotel");
               _dgSuperMarketOptionsDataSource = this.GetOptionsDataSourceByVarification(existingOptionsList, "Super Market");
               _dgEduManagementOptionsDataSource = this.GetOptionsDataSourceByVarification(existingOptionsList, "Education Management");
               _dgJewelleryOptionsDataSource = this.GetOptionsDataSourceByVarification(existingOptionsList, "Jewellery");
           }
           else
           {
               _dgGeneralOptionsDataSource = this.GetOptionsDataSourceFromEnum("General");
               _dgPurchaseOptionsDataSource = this.GetOptionsDataSourceFromEnum("Purchase");
               _dgSalesOptionsDataSource = this.GetOptionsDataSourceFromEnum("Sales");
               _dgRetailOptionsDataSource = this.GetOptionsDataSourceFromEnum("Retail");
               _dgOthersOptionsDataSource = this.GetOptionsDataSourceFromEnum("Others");
               _dgAutoOptionsDataSource = this.GetOptionsDataSourceFromEnum("Auto");
               _dgHotelOptionsDataSource = this.GetOptionsDataSourceFromEnum("Hotel");
               _dgSuperMarketOptionsDataSource = this.GetOptionsDataSourceFromEnum("Super Market");
               _dgEduManagementOptionsDataSource = this.GetOptionsDataSourceFromEnum("Education Management");
               _dgJewelleryOptionsDataSource = this.GetOptionsDataSourceFromEnum("Jewellery");
           }
       }

       #endregion

       #region Custom Methods

       /// <summary>
       /// Creates one row per enum member in the module, in enum order, each disabled. A module
       /// string that matches no description yields an empty collection.
       /// </summary>
       public ObservableCollection<OptionsData> GetOptionsDataSourceFromEnum(String moduleName)
       {
           ObservableCollection<OptionsData> _dgOptionsDataSource = new ObservableCollection<OptionsData>();

           List<String> _optionList = this.GetOptionsListByModuleFromEnum(moduleName);

           OptionsData _newOption;

           foreach (String eachOption in _optionList)
           {
               _newOption = new OptionsData();
               _newOption.OptionName = eachOption;
               _newOption.Enable = false;

               _dgOptionsDataSource.Add(_newOption);
           }

           return _dgOptionsDataSource;
       }

       /// <summary>
       /// Rows follow the enum's member order, not the saved list's order. Saved options whose
       /// names match no current enum member in the module are left out.
       /// </summary>
       public ObservableCollection<OptionsData> GetOptionsDataSourceByVarification(List<OptionsData> existingOptionsList, String moduleName)
       {
           ObservableCollection<OptionsData> _dgOptionsDataSource = new ObservableCollection<OptionsData>();

           // The match is on Module only and is case-sensitive, so "sales" would not match
           // "Sales". A saved item with a null Module makes Equals throw.
           List<OptionsData> _existingOptionsDataByModule = existingOptionsList.Where(x => x.Module.Equals(moduleName)).ToList();

           OptionsData _newOption;
           OptionsData _existingOption;

           List<String> _optionList = this.GetOptionsListByModuleFromEnum(moduleName);

           foreach (String _optionName in _optionList)
           {
               List<OptionsData> _existingOptionsDataByOptionName = _existingOptionsDataByModule.Where(x => x.OptionName.Equals(_optionName)).ToList();
               // A saved entry is reused only when exactly one item has this name in the module.
               // With none, or with duplicates (say two saved "Sales" rows of the same name, one
               // enabled), a new disabled row takes its place and the saved Enable value is lost.
               if (_existingOptionsDataByOptionName.Count == 1)
               {
                   _existingOption = _existingOptionsDataByOptionName[0];

                   // The saved item itself is added rather than a new one built from it, so its
                   // Enable and any other fields carry over unchanged.
                   _dgOptionsDataSource.Add(_existingOption);
               }
               else
               {
                   _newOption = new OptionsData();
                   _newOption.OptionName = _optionName;
                   _newOption.Enable = false;

                   _dgOptionsDataSource.Add(_newOption);
               }
           }

           return _dgOptionsDataSource;
       }

       /// <summary>
       /// Walks every OptionNames member in declared order and keeps the member name, from
       /// ToString, of each whose description equals moduleName exactly. This order sets both the
       /// row order in the grids and the TransId numbers given on save.
       /// </summary>
       public List<String> GetOptionsListByModuleFromEnum(String moduleName)
       {
           List<String> _optionList = new List<String>();

           foreach (OptionNames _em in Enum.GetValues(typeof(OptionNames)))
           {
               // The == test on strings is ordinal and case-sensitive. A member whose description
               // names no module passed by the constructor never appears in any grid.
               if (LoginUserSession.GetEnumDescription(_em) == moduleName)
               {
                   _optionList.Add(_em.ToString());
               }
           }

           return _optionList;
       }

       /// <summary>
       /// Flattens all ten grids into one OptionsData root holding an Options child per row, tagged
       /// with the given menuItemId and the module literal rather than the row's own Module value.
       /// Modules are written in the same fixed order the constructor uses.
       /// </summary>
       public XElement GetOptionsDataXElementForSave(int menuItemId)
       {
           XElement _optionsData = new XElement("OptionsData");

           // TransId counts rows within a module from 1 and is reset before each module's loop. So
           // a General grid of three rows gets 1, 2, 3 and Purchase starts again at 1. The pair of
           // Module and TransId, not TransId alone, tells rows apart.
           int _transId = 0;

           OptionsData _option;
           XElement _element;

           foreach (OptionsData _opt in _dgGeneralOptionsDataSource)
           {
               _option = _opt;

               _transId = _transId + 1;

               // Convert.ToInt32 turns the Enable flag into 1 for true and 0 for false, so the XML
               // holds digits rather than "true" or "false".
               _element = new XElement("Options",
                                               new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("Module", "General"),
                                               new XAttribute("OptionName", _option.OptionName),
                                               new XAttribute("Enable", Convert.ToInt32(_option.Enable)));

               _optionsData.Add(_element);
           }

           // The reset must come before each loop, or Purchase would continue numbering from where
           // General stopped.
           _transId = 0;

           foreach (OptionsData _opt in _dgPurchaseOptionsDataSource)
           {
               _option = _opt;

               _transId = _transId + 1;

               _element = new XElement("Options",
                                               new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("Module", "Purchase"),
                                               new XAttribute("OptionName", _option.OptionName),
                                               new XAttribute("Enable", Convert.ToInt32(_option.Enable)));

               _optionsData.Add(_element);
           }

           _transId = 0;

           foreach (OptionsData _opt in _dgSalesOptionsDataSource)
           {
               _option = _opt;

               _transId = _transId + 1;

               _element = new XElement("Options",
                                               new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("Module", "Sales"),
                                               new XAttribute("OptionName", _option.OptionName),
                                               new XAttribute("Enable", Convert.ToInt32(_option.Enable)));

               _optionsData.Add(_element);
           }

           _transId = 0;

           foreach (OptionsData _opt in _dgRetailOptionsDataSource)
           {
               _option = _opt;

               _transId = _transId + 1;

               _element = new XElement("Options",
                                               new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("Module", "Retail"),
                                               new XAttribute("OptionName", _option.OptionName),
                                               new XAttribute("Enable", Convert.ToInt32(_option.Enable)));

               _optionsData.Add(_element);
           }

           _transId = 0;

           foreach (OptionsData _opt in _dgOthersOptionsDataSource)
           {
               _option = _opt;

               _transId = _transId + 1;

               _element = new XElement("Options",
                                               new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("Module", "Others"),
                                               new XAttribute("OptionName", _option.OptionName),
                                               new XAttribute("Enable", Convert.ToInt32(_option.Enable)));

               _optionsData.Add(_element);
           }

           _transId = 0;

           foreach (OptionsData _opt in _dgAutoOptionsDataSource)
           {
               _option = _opt;

               _transId = _transId + 1;

               _element = new XElement("Options",
                                               new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("Module", "Auto"),
                                               new XAttribute("OptionName", _option.OptionName),
                                               new XAttribute("Enable", Convert.ToInt32(_option.Enable)));

               _optionsData.Add(_element);
           }

           _transId = 0;

           foreach (OptionsData _opt in _dgHotelOptionsDataSource)
           {
               _option = _opt;

               _transId = _transId + 1;

               _element = new XElement("Options",
                                               new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("Module", "Hotel"),
                                               new XAttribute("OptionName", _option.OptionName),
                                               new XAttribute("Enable", Convert.ToInt32(_option.Enable)));

               _optionsData.Add(_element);
           }

           _transId = 0;

           foreach (OptionsData _opt in _dgSuperMarketOptionsDataSource)
           {
               _option = _opt;

               _transId = _transId + 1;

               _element = new XElement("Options",
                                               new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("Module", "Super Market"),
                                               new XAttribute("OptionName", _option.OptionName),
                                               new XAttribute("Enable", Convert.ToInt32(_option.Enable)));

               _optionsData.Add(_element);
           }

           _transId = 0;

           foreach (OptionsData _opt in _dgEduManagementOptionsDataSource)
           {
               _option = _opt;

               _transId = _transId + 1;

               _element = new XElement("Options",
                                               new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("Module", "Education Management"),
                                               new XAttribute("OptionName", _option.OptionName),
                                               new XAttribute("Enable", Convert.ToInt32(_option.Enable)));

               _optionsData.Add(_element);
           }

           _transId = 0;

           foreach (OptionsData _opt in _dgJewelleryOptionsDataSource)
           {
               _option = _opt;

               _transId = _transId + 1;

               _element = new XElement("Options",
                                               new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("Module", "Jewellery"),
                                               new XAttribute("OptionName", _option.OptionName),
                                               new XAttribute("Enable", Convert.ToInt32(_option.Enable)));

               _optionsData.Add(_element);
           }

           // A module with an empty grid adds no Options elements. The root is still returned even
           // when every grid is empty.
           return _optionsData;
       }

       #endregion
   }
}
