/*
 * Builds the header-configuration grid from a saved XML element and then keeps each row's
 * Required, Hidden, Read-only, Label and default-value cells consistent as the grid loads and the
 * user edits. The XML children of each "Header" element become DevExpReportConfigurationData rows,
 * and each row's stored default value is resolved into a CommonMst entry by its TypeId. Labels
 * from the passed list that the XML lacks are added as extra rows, and all rows are sorted by
 * RNoPosition and bound to dgHeaderConfig. Per-cell Loaded handlers lock or preset controls by
 * ConfigTypeId, and Checked and LostFocus handlers refuse a required field that is hidden or
 * read-only but has no default value. The fields defaultString and defaultDate are shared between
 * handlers: MouseEnter saves the current text so that LostFocus can put it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using TalleTor;
using TalleTor.DataModel;
using RalbeFen.Helpers;
using TalleTor.Constants;
using GarlaRex;
using TalleTor.Helpers;
using GarlaRex.ControlFactory;
using PrivoLia;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Tools
{

    /// <summary>
    /// Interaction logic for DevExpressReportConfigurationWithHeader.xaml
    /// </summary>

    public partial class DevExpressReportConfigurationWithHeader
    {
        /// <summary>
        /// Replaces headerDataSource and the grid's ItemsSource on each call. Rows come first from
        /// the XML and then from labels in list whose Text matches no XML ColumnName, so a column
        /// present in both keeps its XML settings.
        /// </summary>
        private void BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNew(XElement xElement, List<CustomLabel> list)
        {
            ObservableCollection<DevExpReportConfigurationData> tempData = new ObservableCollection<DevExpReportConfigurationData>();
            // Collects every ColumnName read from the XML so the unmatched pass further down can
            // leave those labels out. Repeated names are simply added again.
            var existingList = new List<string>();
            foreach (XElement xE in xElement.Elements())
            {
                // Only children named exactly "Header" are read. Any other child of xElement is
                // ignored.
                if (xE.Name.ToString() == "Header")
                {
                    foreach (XElement dxee in xE.Elements())
                    {
                        DevExpReportConfigurationData headerData = new DevExpReportConfigurationData();
                        // ColumnName, TypeId and Caption are read without a null check, so every
                        // Header child must carry them. Convert.ToInt32 throws if TypeId is not
                        // numeric.
                        headerData.ColumnName = dxee.Attribute("ColumnName").Value;
                        headerData.TypeId = Convert.ToInt32(dxee.Attribute("TypeId").Value);
                        headerData.Caption = dxee.Attribute("Caption").Value;

                        // Both heights fall back to 25 when their attribute is absent.
                        if (dxee.Attribute("DesignHeight") != null)
                        {
                            headerData.DesignHeight = Convert.ToInt32(dxee.Attribute("DesignHeight").Value);
                        }
                        else
                        {
                            headerData.DesignHeight = 25;
                        }
                        if (dxee.Attribute("Height") != null)
                        {
                            headerData.Height = Convert.ToInt32(dxee.Attribute("Height").Value);
                        }
                        else
                        {
                            headerData.Height = 25;
                        }
                        // The default value is resolved only when the DefaultValue text is
                        // non-empty. Otherwise CommonMst keeps whatever the new row object starts
                        // with.
                        if (!string.IsNullOrEmpty(dxee.Attribute("DefaultValue").Value))
                        {
                            // Types in the accounts group, plus the listed master types and the
                            // literal ids 4 and 60, are looked up by treating the stored value as
                            // a master id.
                            if (new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId) || headerData.TypeId == Convert.ToInt32(MstTypeId.CustomersLedgers) || headerData.TypeId == (int)MstTypeId.Aggreements ||
                                headerData.TypeId == (int)MstTypeId.Targets || headerData.TypeId == (int)MstTypeId.Attendances || headerData.TypeId == 4 ||
                                headerData.TypeId == (int)MstTypeId.CategoryMaster || headerData.TypeId == (int)MstTypeId.Brancheslist || headerData.TypeId == (int)MstTypeId.Taxation ||
                                headerData.TypeId == (int)MstTypeId.CompositeUnit || headerData.TypeId == (int)MstTypeId.ItemClass || headerData.TypeId == (int)MstTypeId.BatteryMaster ||
                                headerData.TypeId == (int)MstTypeId.ColorMaster || headerData.TypeId == (int)MstTypeId.RouteMaster || headerData.TypeId == (int)MstTypeId.CategoryByType ||
        headerData.TypeId == 60)
                            {
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else if ((headerData.TypeId == Convert.ToInt32(MstTypeId.ItemMaster)))
                            {
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == 0)
                            {
                                headerData.CommonMst.Name = dxee.Attribute("DefaultValue").Value;
                            }
                            else if (headerData.TypeId == (int)MstTypeId.RequestedBy)
                            {
                                List<CommonMstData> mstDataList = lh.GetTop50MastersFromDataBase(MstTypeId.CustomersLedgers, LandevelEnums.MasterType.EmployeeName);
                                if (mstDataList != null && mstDataList.Count > 0)
                                {
                                    List<CommonMstData> mstdata = mstDataList.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                    if (mstdata != null && mstdata.Count > 0)
                                    {
                                        headerData.CommonMst = mstdata[0];
                                    }
                                }
                            }
                            else if (headerData.TypeId == (int)MstTypeId.FromLocationList)
                            {
                                if (locationsList != null)
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, locationsList);
                                else
                                {
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, locationsList);
                                }
                            }
                            else if (headerData.TypeId == (int)MstTypeId.FromBinList)
                            {
                                if (storageBinsList != null)
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, storageBinsList);
                                else
                                {
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, storageBinsList);
                                }
                            }
                            else if (headerData.TypeId == (int)MstTypeId.ReturnAs)
                            {
                                VoucherHelper vh = new VoucherHelper();
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, vh.GetRoundoffTypeListByReturnasCommonMstData());
                            }
                            else if (headerData.TypeId == (int)MstTypeId.ServiceType)
                            {
                                AutoServiceHelper ash = new AutoServiceHelper();
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, ash.GetServiceTypeData());
                            }
                            else if (headerData.TypeId == (int)MstTypeId.FuelStatus)
                            {
                                AutoServiceHelper ash = new AutoServiceHelper();
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, ash.GetFuelStatusData());
                            }
                            else if (headerData.TypeId == (int)MstTypeId.OrderType)
                            {
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, lh.GetOrderTypeData());
                            }
                            else if (headerData.TypeId == (int)MstTypeId.ProductionTransType)
                            {
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, lh.GetProductionTransTypeData());
                            }
                            else if (headerData.TypeId == (int)MstTypeId.TransitBinList)
                            {
                                if (transitBinsList != null)
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, transitBinsList);
                                else
                                {
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, transitBinsList);
                                }
                            }
                            else if (headerData.TypeId == (int)MstTypeId.CrDrGroup)
                            {
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, lh.GetGroupListForConfiguration(MstTypeId.RootAccGroup));
                            }
                            else if (headerData.TypeId == 18)
                            {
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, lh.GetGroupListForConfiguration(MstTypeId.CustomerGroup));
                            }
                            else if (headerData.TypeId == (int)MstTypeId.HsnSachList)
                            {
                                List<CommonMstData> mstDataList = lh.GetTop50MastersFromDataBase(MstTypeId.CustomersLedgers, LandevelEnums.MasterType.HSNCodeOrSAC);
                                if (mstDataList != null && mstDataList.Count > 0)
                                {
                                    List<CommonMstData> mstdata = mstDataList.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                    if (mstdata != null && mstdata.Count > 0)
                                    {
                                        headerData.CommonMst = mstdata[0];
                                    }
                                }
                            }
                            else if (headerData.TypeId == (int)MstTypeId.ToLocationList)
                            {
                                if (toLocationsList != null)
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, toLocationsList);
                                else
                                {
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, toLocationsList);
                                }
                            }
                            else if (headerData.TypeId == (int)MstTypeId.ToBinList)
                            {
                                if (toStorageBinsList != null)
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, toStorageBinsList);
                                else
                                {
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, toStorageBinsList);
                                }
                            }
                            else
                            {
                                List<CommonMstData> loginList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                if (loginList != null && loginList.Count > 0)
                                {
                                    headerData.CommonMst = loginList[0];
                                }
                            }
                        }
                        // Flags are stored as integers and turned into booleans, so "0" gives
                        // false and any other number gives true. These four attributes are also
                        // read without a null check.
                        headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                        headerData.RNoPosition = Convert.ToInt32(Convert.ToInt32(dxee.Attribute("RNoPosition").Value));
                       
                       // IsLable is optional and stays at its default when the attribute is
                       // missing.
                       if(dxee.Attribute("IsLable")!=null)
                        headerData.IsLable = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsLable").Value));
                        // When the XML has a ConfigTypeId, the first label in list with the same
                        // Text overrides it. The caller's list therefore wins over the saved
                        // value, while a row without the attribute is never overridden.
                        if (dxee.Attribute("ConfigTypeId") != null)
                        {
                            headerData.ConfigTypeId = Convert.ToInt32(dxee.Attribute("ConfigTypeId").Value);

                            var labelList = list.Where(x => x.Text.Equals(headerData.ColumnName)).ToList();
                            if (labelList != null && labelList.Count > 0)
                            {
                                int configId = labelList[0].ConfigTypeId;
                                if (configId != headerData.ConfigTypeId)
                                {
                                    headerData.ConfigTypeId = configId;
                                }
                            }
                        }
                        // ConfigTypeId 81 marks a date row, which matches the Loaded handler that
                        // shows only the date picker for it. Its DefaultValue is parsed as a date
                        // instead of a master.
                        if (headerData.ConfigTypeId == 81)
                        {
                            if (dxee.Attribute("DefaultValue") != null && !string.IsNullOrEmpty(dxee.Attribute("DefaultValue").Value))
                                headerData.DefaultDate = Convert.ToDateTime(dxee.Attribute("DefaultValue").Value);

                        }
                        tempData.Add(headerData);
                        existingList.Add(headerData.ColumnName);
                    }
                }
            }
            #region Unmatched List

            // Where is lazy, so existingList is read only when the foreach runs, after every XML
            // row has been added.
            var unMatchedList = list.Where(colName => !existingList.Contains(colName.Text));
            foreach (var customLabel in unMatchedList)
            {
                // Labels with ConfigTypeId 6 or 7 start hidden, and all others start visible.
                // Neither kind gets a caption or a default value, and both heights come from the
                // label's Height.
                if (customLabel.ConfigTypeId == 6 || customLabel.ConfigTypeId == 7)
                {
                    tempData.Add(new DevExpReportConfigurationData()
                    {
                        ConfigTypeId = customLabel.ConfigTypeId,
                        ColumnName = customLabel.Text,
                        RNoPosition = customLabel.RNoPosition,
                        TypeId = customLabel.TypeId,
                        IsHidden = true,
                        Height = Convert.ToInt32(customLabel.Height),
                        DesignHeight = Convert.ToInt32(customLabel.Height)
                    });
                }
                else
                {
                    tempData.Add(new DevExpReportConfigurationData()
                    {
                        ColumnName = customLabel.Text,
                        TypeId = customLabel.TypeId,
                        ConfigTypeId = customLabel.ConfigTypeId,
                        RNoPosition = customLabel.RNoPosition,
                        Height = Convert.ToInt32(customLabel.Height),
                        DesignHeight = Convert.ToInt32(customLabel.Height)
                    });
                }
            }
            #endregion
            // OrderBy is stable, so rows with equal RNoPosition keep their order: XML rows first,
            // then unmatched labels. For example, an XML row at position 3 and a label at position
            // 1 end up with the label on top.
            headerDataSource = new ObservableCollection<DevExpReportConfigurationData>(tempData.OrderBy(x => x.RNoPosition));
            dgHeaderConfig.ItemsSource = headerDataSource;
        }
        /// <summary>
        /// Rows with ConfigTypeId 2 get a disabled caption box, so their caption cannot be edited.
        /// </summary>
        private void txtCaption_Loaded(object sender, RoutedEventArgs e)
        {
            CustomTextBox box = sender as CustomTextBox;
            var item = box.DataContext as DevExpReportConfigurationData;
            if (item != null)
            {
                if (item.ConfigTypeId == 2)
                {
                    (sender as CustomTextBox).IsEnabled = false;
                }
            }
        }
        /// <summary>
        /// ConfigTypeIds 1, 2, 3, 5 and 7 lock the box, 1 and 2 also force it checked, and 8 is
        /// locked and checked. Forcing it checked can raise cbRequired_Checked, which returns
        /// without a warning for type 2 because of its own exemption.
        /// </summary>
        private void cbRequired_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox required = sender as CheckBox;
            if (required != null)
            {
                var box = required.DataContext as DevExpReportConfigurationData;
                if (box != null)
                {
                    if (box.ConfigTypeId == 2 || box.ConfigTypeId == 3 || box.ConfigTypeId == 1 || box.ConfigTypeId == 5 || box.ConfigTypeId == 7)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                    if (box.ConfigTypeId == 1 || box.ConfigTypeId == 2)
                    {
                        (sender as CheckBox).IsChecked = true;
                    }
                    if (box.ConfigTypeId == 8)
                    {
                        (sender as CheckBox).IsEnabled = false;
                        (sender as CheckBox).IsChecked = true;
                    }
                }
            }
        }
        /// <summary>
        /// Marking a hidden or read-only row as required needs a default value, except for
        /// ConfigTypeId 11. The default is the CommonMst Id when it is above 0, otherwise its Name.
        /// For example, Id 0 with an empty Name gives no default, so the box is unchecked with a
        /// warning unless the row is type 2.
        /// </summary>
        private void cbRequired_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                var box = cb.DataContext as DevExpReportConfigurationData;
                if (box != null)
                {
                    if ((box.IsHidden || box.IsReadOnly) && (box.ConfigTypeId != 11))
                    {
                        string def = string.Empty;
                        if (box.CommonMst != null)
                        {
                            if (box.CommonMst.Id > 0)
                            {
                                def = box.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(box.CommonMst.Name))
                            {
                                def = box.CommonMst.Name;
                            }
                        }
                        if (string.IsNullOrEmpty(def) && box.ConfigTypeId != 2)
                        {
                            msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Set Default Value.");
                            cb.IsChecked = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Types 2 and 8 lock the Hidden box. For types 6, 7 and 11, the box is set directly from
        /// the row's IsHidden value.
        /// </summary>
        private void cbHHidden_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox box = sender as CheckBox;
            var item = box.DataContext as DevExpReportConfigurationData;
            if (item != null)
            {
                if (item.ConfigTypeId == 2 || item.ConfigTypeId == 8)
                {
                    (sender as CheckBox).IsEnabled = false;
                }
                else if (item.ConfigTypeId == 6 || item.ConfigTypeId == 7 || item.ConfigTypeId == 11)
                {
                    if (item.IsHidden == true)
                        (sender as CheckBox).IsChecked = true;
                    else
                        (sender as CheckBox).IsChecked = false;
                }
            }
        }
        /// <summary>
        /// Hiding a row that is required, or of type 1 or 2, needs a default value, except for type
        /// 11. Unlike the Required handler, type 2 has no exemption here, so it is unchecked when
        /// it has no default.
        /// </summary>
        private void cbHHidden_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                var box = cb.DataContext as DevExpReportConfigurationData;
                if (box != null)
                {
                    if ((box.IsRequired || box.ConfigTypeId == 1 || box.ConfigTypeId == 2) && (box.ConfigTypeId != 11))
                    {
                        string def = string.Empty;
                        if (box.CommonMst != null)
                        {
                            if (box.CommonMst.Id > 0)
                            {
                                def = box.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(box.CommonMst.Name))
                            {
                                def = box.CommonMst.Name;
                            }
                        }
                        if (string.IsNullOrEmpty(def))
                        {
                            (sender as CheckBox).IsChecked = false;
                            msh.MessageBox(LandevelEnums.MessageType.Warning, "This is Required Field. So Set the Default Value.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Read-only is locked for types 3, 5, 7, 8, 9, 11 and 12.
        /// </summary>
        private void cbReadOnly_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox readonly_ = sender as CheckBox;
            if (readonly_ != null)
            {
                var box = readonly_.DataContext as DevExpReportConfigurationData;
                if (box != null)
                {
                    if (box.ConfigTypeId == 3 || box.ConfigTypeId == 5 || box.ConfigTypeId == 7 || box.ConfigTypeId == 8 || box.ConfigTypeId == 9 || box.ConfigTypeId == 11 || box.ConfigTypeId == 12)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                    // For type 3 the block above has just disabled the box, so this test always
                    // holds for type 3 and forces read-only on.
                    if (box.ConfigTypeId == 3 && readonly_.IsEnabled == false)
                    {
                        (sender as CheckBox).IsEnabled = false;
                        (sender as CheckBox).IsChecked = true;
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same default-value test as the Hidden handler. Type 2 is always set back to
        /// checked without a message, and any other row without a default is unchecked with a
        /// warning.
        /// </summary>
        private void cbReadOnly_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                var box = cb.DataContext as DevExpReportConfigurationData;
                if (box != null)
                {
                    if ((box.IsRequired || box.ConfigTypeId == 1 || box.ConfigTypeId == 2) && box.ConfigTypeId != 11)
                    {
                        string def = string.Empty;
                        if (box.CommonMst != null)
                        {
                            if (box.CommonMst.Id > 0)
                            {
                                def = box.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(box.CommonMst.Name))
                            {
                                def = box.CommonMst.Name;
                            }
                        }
                        if (box.ConfigTypeId == 2)
                            (sender as CheckBox).IsChecked = true;
                        else if (string.IsNullOrEmpty(def))
                        {
                            (sender as CheckBox).IsChecked = false;
                            msh.MessageBox(LandevelEnums.MessageType.Warning, "This is Required Field. So Set the Default Value.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The Label box can be used only on rows with TypeId above 0. Free-text rows (TypeId 0)
        /// and negative types get it disabled.
        /// </summary>
        private void cbIsLable_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox islbl = sender as CheckBox;
            if (islbl != null)
            {
                var box = islbl.DataContext as DevExpReportConfigurationData;
                if (box != null)
                {
                    if (box.TypeId > 0)
                    {
                        (sender as CheckBox).IsEnabled = true;
                    }
                    else
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// When a field is required and also hidden or read-only, leaving the text box without a
        /// default value puts back the text saved by newtxtConfig_MouseEnter and shows a warning.
        /// </summary>
        private void newtxtConfig_LostFocus(object sender, RoutedEventArgs e)
        {
            CustomTextBox custtxt = sender as CustomTextBox;
            if (custtxt != null)
            {
                var box = custtxt.DataContext as DevExpReportConfigurationData;
                if (box != null)
                {
                    if (box.IsRequired && (box.IsHidden || box.IsReadOnly))
                    {
                        string def = string.Empty;
                        if (box.CommonMst != null)
                        {
                            if (box.CommonMst.Id > 0)
                            {
                                def = box.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(box.CommonMst.Name))
                            {
                                def = box.CommonMst.Name;
                            }
                        }
                        if (string.IsNullOrEmpty(def))
                        {
                            (sender as CustomTextBox).Text = defaultString;
                            msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Uncheck Required or Hidden / Read Only.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Saves the text as it is when the pointer enters, so that newtxtConfig_LostFocus can
        /// restore it later.
        /// </summary>
        private void newtxtConfig_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            defaultString = (sender as CustomTextBox).Text;
        }

        /// <summary>
        /// This is the date version of newtxtConfig_LostFocus. The check uses the text of the row's
        /// DefaultDate, and the restore uses defaultDate, which newDateConfig_MouseEnter saves.
        /// </summary>
        private void newDateConfig_LostFocus(object sender, RoutedEventArgs e)
        {
            TransDatePicker custtxt = sender as TransDatePicker;
            if (custtxt != null)
            {
                var box = custtxt.DataContext as DevExpReportConfigurationData;
                if (box != null)
                {
                    if (box.IsRequired && (box.IsHidden || box.IsReadOnly))
                    {
                        string def = string.Empty;

                        def = box.DefaultDate.ToString();

                        if (string.IsNullOrEmpty(def))
                        {
                            (sender as TransDatePicker).Text = defaultDate;
                            msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Uncheck Required or Hidden / Read Only.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Saves the picker's text for newDateConfig_LostFocus to restore.
        /// </summary>
        private void newDateConfig_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            defaultDate = (sender as TransDatePicker).Text;
        }

        /// <summary>
        /// Each default-value cell holds a combo box, a text box and a date picker in one
        /// StackPanel, and this handler leaves only one of them visible. TypeId 0 with ConfigTypeId
        /// 81 shows the date picker, any other TypeId 0 shows the text box, and a non-zero TypeId
        /// shows the combo box.
        /// </summary>
        private void newdgCACBDefaultValue_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cust = sender as ComboBox;
            if (cust != null)
            {
                StackPanel st = (cust.Parent as StackPanel);
                if (st != null)
                {
                    // txtbox and txtDate are fields overwritten by each row's Loaded event. The
                    // shared LostFocus handlers work out their row from the sender.
                    txtbox = st.FindName("newtxtConfig") as CustomTextBox;
                    // These handlers write edits back into the row found through the sender's
                    // DataContext. They are attached here, in code, each time a cell loads.
                    txtbox.LostFocus += new RoutedEventHandler(txtbox_LostFocus);
                    txtDate = st.FindName("newDateConfig") as TransDatePicker;
                    txtDate.LostFocus += new RoutedEventHandler(txtDate_LostFocus);
                    var list = cust.DataContext as DevExpReportConfigurationData;

                    if (list != null)
                    {
                        if (list.TypeId == 0)
                        {
                            if (list.ConfigTypeId == 81)
                            {
                                txtbox.Visibility = Visibility.Collapsed;
                                cust.Visibility = Visibility.Collapsed;
                            }
                            else
                            {
                                txtDate.Visibility = Visibility.Collapsed;
                                cust.Visibility = Visibility.Collapsed;
                                // Free-text defaults cannot be edited for these ConfigTypeIds.
                                if ((list.ConfigTypeId == 2 || list.ConfigTypeId == 3 || list.ConfigTypeId == 5 || list.ConfigTypeId == 7 || list.ConfigTypeId == 8 || list.ConfigTypeId == 9 || list.ConfigTypeId == 11 || list.ConfigTypeId == 12))
                                {
                                    txtbox.IsEnabled = false;
                                }
                            }
                        }
                        else
                        {
                            txtDate.Visibility = Visibility.Collapsed;
                            txtbox.Visibility = Visibility.Collapsed;
                            // The combo box is filled only with the row's current default, which
                            // lets it show that value without loading the whole master list. When
                            // the Id is 0 or less the list stays empty.
                            List<CommonMstData> list1 = new List<CommonMstData>();
                            if (list.CommonMst.Id > 0)
                                list1.Add(list.CommonMst);
                            cust.ItemsSource = list1;
                            // The same item is appended to the row's own CommonMstList.
                            list.CommonMstList.AddRange(list1);
                            // The combo box is locked for types 2, 3, 7, 8 and 11, a smaller set
                            // than the one that locks the text box.
                            if (list.ConfigTypeId == 2 || list.ConfigTypeId == 3 || list.ConfigTypeId == 7 || list.ConfigTypeId == 8 || list.ConfigTypeId == 11)
                            {
                                (sender as CustomComboBox).IsEnabled = false;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies the picked date into the row's DefaultDate whenever the picker loses focus.
        /// </summary>
        private void txtDate_LostFocus(object sender, RoutedEventArgs e)
        {
            TransDatePicker txtDate = (TransDatePicker)sender;
            var box = txtDate.DataContext as DevExpReportConfigurationData;
            if (box != null)
            {
                box.DefaultDate = Convert.ToDateTime(txtDate.SelectedDate);
            }
        }

        /// <summary>
        /// Turns typed text into a CommonMstData with Id and TypeId set to -1. Because the
        /// default-value checks test Id &gt; 0 first, they fall through to Name. For example,
        /// typing "North" gives Id -1 and Name "North", so def becomes "North".
        /// </summary>
        private void txtbox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txtbox = (TextBox)sender;
            var box = txtbox.DataContext as DevExpReportConfigurationData;
            if (box != null)
            {
                CommonMstData md = new CommonMstData();
                md.Name = txtbox.Text;
                md.Id = -1;
                md.TypeId = -1;
                box.CommonMst = md;
            }
        }

        /// <summary>
        /// Saves the combo box's selected index into the index field when the pointer enters it.
        /// </summary>
        private void newdgCACBDefaultValue_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            index = (sender as ComboBox).SelectedIndex;
        }
    }
}
