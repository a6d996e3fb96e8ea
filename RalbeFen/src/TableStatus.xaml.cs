/*
 * Shows a restaurant table-status board: section buttons on top, and for the chosen section one
 * colored tile per table by its pending state (free, occupied, billed), with header totals and
 * per-state counts. The constructor reads colors, builds the section buttons with header totals
 * and applies user rights that show or hide the toolbar panels, all through stored-procedure calls
 * that exchange XML. A section click stores the section id in the shared header data, then
 * GetAllPendingKOTValue rebuilds the tiles through GetButtonsCommonData and GetSplitData and
 * records how many tiles fall in each state. Tile clicks open the KOT, bill or bill-collection
 * screen through ConfigurationHelper, gated by the rights rows kept from AssignUserRights.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.HotelManagement.RoomServices.Transactions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using System.Data;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for TableStatus.xaml
    /// </summary>
    public partial class TableStatus : UserControl
    {
        /// <summary>
        /// Menu item this board was opened for; its MenuItemId keys the view model and the color
        /// query, and it is handed back to the refresh and color-setting calls.
        /// </summary>
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Holds the header data bound to WpHeader (selected section, bill and table totals) and
        /// the SplitList that GetSplitData searches.
        /// </summary>
        public KOTViewModel _viewModel;
        DataConnHelper dch;
        ConfigurationHelper ch;
        MSGHelper msh;
        /// <summary>
        /// Every row returned by the rights query, kept so the tile and chooser click handlers can
        /// check CanView per menu item.
        /// </summary>
        List<XElement> assignUserRightsList;
        /// <summary>
        /// The KOT-or-BILL chooser opened by btnbill_Click, kept as a field so cbKot_Click and
        /// cbBill_Click can close it.
        /// </summary>
        CustomWindow cwin;
        /// <summary>
        /// Tile counts keyed "Available", "Occupied" and "Billed", filled by GetAllPendingKOTValue
        /// and passed to the color-setting dialog.
        /// </summary>
        Dictionary<string, int> colorCountList;
        /// <summary>
        /// Colors read by position: index 0 is used for free tiles, 1 for occupied, 2 for billed,
        /// each only when its Code matches; otherwise a fixed default brush is used.
        /// </summary>
        List<ColorSettingData> colorSettingList;

        /// <summary>
        /// Order matters here: the color query needs dch and _fmData, the section buttons need dch
        /// and the view model's header data, and SplitList must exist before any tile is built. The
        /// constructor builds no table tiles; spTables is filled by GetAllPendingKOTValue, which
        /// this control calls on a section click.
        /// </summary>
        public TableStatus(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _viewModel = new KOTViewModel(_fmData.MenuItemId);
            colorCountList = new Dictionary<string, int>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            // Uses dch created above and _fmData, so it cannot move before those assignments.
            colorSettingList = GetColorSettingData();
            WpHeader.DataContext = _viewModel._headerData;
            assignUserRightsList = new List<XElement>();
            AddingSectionToDisplay();
            AssignUserRights();
            // GetSplitData looks up split entries by id in this list when building occupied and
            // billed tiles.
            _viewModel.SplitList = new VoucherHelper().GetKOTSplitList();
            btnColorSetting.Margin = new Thickness(0, -600, 0, 0);
            btnRefresh.Margin = new Thickness(230, -600, 0, 0);
            // Focus is restored once the control is loaded, when the section buttons already
            // exist.
            this.Loaded += TableStatus_Loaded;
            //In WrapPanel on MouseLeftButtonDown Focusable property will not work
            this.svtables.MouseLeftButtonUp += svtables_MouseLeftButtonUp;
            // Right clicks on the table area restore section focus the same way left clicks do.
            this.svtables.MouseRightButtonDown += svtables_MouseRightButtonDown;
        }

        /// <summary>
        /// Gives keyboard focus to the section button whose id equals the header's selected section
        /// id, stopping at the first match; if none matches, focus is left unchanged. Each child is
        /// cast to CustomButton, so the panel must hold only the buttons added by
        /// AddingSectionToDisplay.
        /// </summary>
        private void GetFocuseOfTheActiveSections()
        {
            if (spSectionButtons.Children.Count > 0)
            {
                foreach (CustomButton btn in spSectionButtons.Children)
                {
                    if (btn != null)
                    {
                        if (btn.ButtonMstType.BaseData.Id == _viewModel._headerData.Section.BaseData.Id)
                        {
                            btn.Focus();
                            break;
                        }
                    }
                }
            }
        }

        void svtables_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            GetFocuseOfTheActiveSections();
        }

        void svtables_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            GetFocuseOfTheActiveSections();
        }

        void TableStatus_Loaded(object sender, RoutedEventArgs e)
        {
            GetFocuseOfTheActiveSections();
        }

        /// <summary>
        /// Asks FSP_KOT_Transaction (STSection) for the sections this user role may see, copies the
        /// bill and table totals from the response into the header data, and adds one 75 by 75
        /// button per section. Any exception is swallowed, so buttons added before the failure stay
        /// and the rest are skipped.
        /// </summary>
        public void AddingSectionToDisplay()
        {
            try
            {
                // The request carries the KOT and Bill menu ids, the Table type, the role-wise
                // display option and the logged-in role id as attributes of a single KOTData
                // element.
                XElement xEleSendingToSP = new XElement("KOT",
                  new XElement("KOTData",
                  new XAttribute("KOTMenuItemId", Convert.ToInt32(MenuItemId.KOT)),
                  new XAttribute("BillMenuItemId", Convert.ToInt32(MenuItemId.Bill)),
                  new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Table)),
                  new XAttribute("UserRoleWise", Convert.ToInt32(LoginUserOptions.DisplayUserRoleWiseTables)),
                  new XAttribute("UserRoleId", LoginUserSession._userRoleId)));

                string Result = dch.GetResultFromDataBase(SPName.FSP_KOT_Transaction.ToString(), xEleSendingToSP, TransType.STSection.ToString());

                if (!string.IsNullOrEmpty(Result))
                {
                    XElement xEle = XElement.Parse(Result);
                    // Expected shape: each child of the root holds the totals as attributes, and
                    // its grandchildren are the section rows with SectionName and SectionId.
                    foreach (XElement xeleT in xEle.Elements())
                    {
                        if (xeleT.Attribute("KOTBills") != null)
                            _viewModel._headerData.RunningBills = Convert.ToDecimal(xeleT.Attribute("KOTBills").Value);
                        if (xeleT.Attribute("PendingBills") != null)
                            _viewModel._headerData.PendingBills = Convert.ToDecimal(xeleT.Attribute("PendingBills").Value);
                        if (xeleT.Attribute("RunningTables") != null)
                            _viewModel._headerData.RunningTables = (int)Convert.ToInt16(xeleT.Attribute("RunningTables").Value);
                        if (xeleT.Attribute("BillTables") != null)
                            _viewModel._headerData.PendingTables = (int)Convert.ToInt16(xeleT.Attribute("BillTables").Value);

                        foreach (XElement headerXele in xeleT.Elements())
                        {
                            foreach (XElement xele in headerXele.Elements())
                            {
                                CustomButton btn = new CustomButton();
                                btn.FontSize = 12;
                                btn.FontWeight = FontWeights.SemiBold;
                                btn.Height = 75;
                                btn.Width = 75;
                                btn.Margin = new Thickness(1);

                                TextBlock tb = new TextBlock();
                                tb.TextWrapping = TextWrapping.Wrap;
                                if (xele.Attribute("SectionName") != null)
                                    tb.Text = xele.Attribute("SectionName").Value;

                                tb.Foreground = Brushes.Black;

                                btn.Content = tb;
                                if (xele.Attribute("SectionId") != null)
                                    btn.ButtonMstType.BaseData.Id = Convert.ToInt64(xele.Attribute("SectionId").Value);
                                spSectionButtons.Children.Add(btn);
                                // Each section button routes to btnSection_Click, which reads the
                                // id stored just above.
                                btn.Click += btnSection_Click;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the clicked section's id where GetAllPendingKOTValue reads it, then reloads the
        /// tiles. The dictionary is replaced first because GetAllPendingKOTValue adds its three
        /// keys with Add, which throws when a key already exists; colors are re-read so saved
        /// changes take effect.
        /// </summary>
        void btnSection_Click(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.Section.BaseData.Id = (sender as CustomButton).ButtonMstType.BaseData.Id;
            colorCountList = new Dictionary<string, int>();
            colorSettingList = GetColorSettingData();
            GetAllPendingKOTValue();
        }

        /// <summary>
        /// Clears all tiles, asks FSP_KOT_Transaction (PendingKOT) for the tables of the selected
        /// section, and builds a tile for each row that has both Pending and PendingValue with
        /// Pending "0", "1" or "2". For example, rows with Pending 0, 0, 1, 2 and 3 give Available
        /// 2, Occupied 1, Billed 1; the "3" row is ignored. A free table hidden as split is still
        /// counted as Available.
        /// </summary>
        public void GetAllPendingKOTValue()
        {
            int availableCount = 0; int occupiedCount = 0; int billedCount = 0;
            try
            {
                spTables.Children.RemoveRange(0, spTables.Children.Count);
                XElement xEleSendingToSP = new XElement("KOT",
                  new XElement("KOTData",
                  new XAttribute("KOTMenuItemId", Convert.ToInt32(MenuItemId.KOT)),
                  new XAttribute("BillMenuItemId", Convert.ToInt32(MenuItemId.Bill)),
                  new XAttribute("TypeId", Convert.ToInt32(MstTypeId.PendingTable)),
                  new XAttribute("SectionId", _viewModel._headerData.Section.BaseData.Id)));
                string Result = dch.GetResultFromDataBase(SPName.FSP_KOT_Transaction.ToString(), xEleSendingToSP, TransType.PendingKOT.ToString());

                if (!string.IsNullOrEmpty(Result))
                {
                    XElement xEle = XElement.Parse(Result);
                    foreach (XElement xeleT in xEle.Elements())
                    {
                        // A failure on one row (bad number, unknown color) skips only that row;
                        // since GetButtonsCommonData throws before the counter line, that row is
                        // not counted either.
                        try
                        {
                        if (xeleT.Attribute("Pending") != null && xeleT.Attribute("PendingValue") != null)
                        {
                            if (xeleT.Attribute("Pending").Value == "0")
                            {
                                GetButtonsCommonData(xeleT, xEle);
                                availableCount = availableCount + 1;
                            }
                            else if (xeleT.Attribute("Pending").Value == "1")
                            {
                                GetButtonsCommonData(xeleT, xEle);
                                occupiedCount = occupiedCount + 1;
                            }
                            else if (xeleT.Attribute("Pending").Value == "2")
                            {
                                GetButtonsCommonData(xeleT, xEle);
                                billedCount = billedCount + 1;
                            }
                        }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            catch
            {
            }
            // Reached even when the request or parse failed, so the three keys exist with zero
            // counts; Add throws ArgumentException if they are already present, which is why the
            // dictionary must be replaced before each call.
            colorCountList.Add("Available", availableCount);
            colorCountList.Add("Occupied", occupiedCount);
            colorCountList.Add("Billed", billedCount);
        }

        /// <summary>
        /// Builds one tile from a table row (xEle), using the whole response (XEle) only for the
        /// split check on free tables. Free tiles open the KOT screen, occupied tiles open the
        /// KOT-or-BILL chooser, billed tiles open bill collection. The caller has already checked
        /// that Pending exists.
        /// </summary>
        private void GetButtonsCommonData(XElement xEle, XElement XEle)
        {

            CustomButton btn = new CustomButton();

            //Button Style
            ResourceDictionary resources = new ResourceDictionary();
            // The style dictionary is loaded from the LandevelResourcesLib assembly through a pack
            // URI on each call, once per tile.
            resources.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/ButtonStyle.xaml", UriKind.RelativeOrAbsolute);
            btn.Style = (Style)resources["ButtonStyleForTableStatus"];

            btn.FontSize = 12;
            btn.FontWeight = FontWeights.SemiBold;
            btn.Height = 75;
            btn.Width = 75;
            btn.Margin = new Thickness(1);

            if (xEle.Attribute("TableName") != null)
                btn.ButtonMstType.BaseData.Name = xEle.Attribute("TableName").Value;
            if (xEle.Attribute("TableId") != null)
                btn.ButtonMstType.BaseData.Id = Convert.ToInt64(xEle.Attribute("TableId").Value);

            TextBlock tb = new TextBlock();
            tb.TextWrapping = TextWrapping.Wrap;
            if (xEle.Attribute("TableName") != null)
                tb.Text = xEle.Attribute("TableName").Value;

            if (xEle.Attribute("Pending").Value == "0")
            {
                // BrushConverter accepts color names or hex strings; an unparseable value throws
                // and the caller skips this tile.
                if (colorSettingList != null && colorSettingList.Count > 0 && colorSettingList[0].Code == "Available")
                {
                    var bc = new BrushConverter();
                    var brush = (SolidColorBrush)bc.ConvertFromString(colorSettingList[0].Color);
                    btn.Background = brush;
                }
                else
                {
                    btn.Background = Brushes.SkyBlue;
                }

                //Split Condition
                bool iSplit = false;
                // A row without SplitId is treated as split 0, so it is compared against rows
                // whose SplitId is 0.
                int splitId = 0;
                if (xEle.Attribute("SplitId") != null)
                {
                    splitId = Convert.ToInt32(xEle.Attribute("SplitId").Value);
                }
                List<XElement> xeleL = new List<XElement>();
                List<XElement> xeleList = XEle.Elements().ToList();
                if (xeleList != null && xeleList.Count > 0)
                {
                    // Rows without TableName or SplitId are ignored in this lookup; a malformed
                    // SplitId throws, and the caller then skips only this tile.
                    // More than one row with this table name and split id marks the free table as
                    // split, and its tile is then not shown.
                    xeleL = xeleList.Where(x => x.Attribute("TableName") != null && x.Attribute("SplitId") != null && x.Attribute("TableName").Value.Equals(tb.Text) && Convert.ToInt32(x.Attribute("SplitId").Value).Equals(splitId)).ToList();
                }
                // Example: rows T1 SplitId 0 Pending 0 and T1 SplitId 0 Pending 1 give two matches
                // for the free row, so its tile is hidden while the occupied row still builds its
                // own tile.
                if (xeleL != null && xeleL.Count > 1)
                {
                    iSplit = true;
                }
                if (!iSplit)
                {
                    btn.Content = tb;
                    spTables.Children.Add(btn);
                    btn.Click += btnKot_Click;
                }
            }
            else if (xEle.Attribute("Pending").Value == "1")
            {
                // Replaces the tile content with the table name, split name and rounded pending
                // amount, so the TextBlock built above is not used for this state.
                GetSplitData(xEle, btn);
                if (colorSettingList != null && colorSettingList.Count > 1 && colorSettingList[1].Code == "Occupied")
                {
                    var bc = new BrushConverter();
                    var brush = (SolidColorBrush)bc.ConvertFromString(colorSettingList[1].Color);
                    btn.Background = brush;
                }
                else
                {
                    btn.Background = Brushes.Red;
                }
                string tooltip = "Occupied";
                btn.ToolTip = tooltip;
                spTables.Children.Add(btn);
                // Occupied tables open a chooser instead of going straight to a screen.
                btn.Click += btnbill_Click;
            }
            else if (xEle.Attribute("Pending").Value == "2")
            {
                GetSplitData(xEle, btn);
                if (colorSettingList != null && colorSettingList.Count > 2 && colorSettingList[2].Code == "Billed")
                {
                    var bc = new BrushConverter();
                    var brush = (SolidColorBrush)bc.ConvertFromString(colorSettingList[2].Color);
                    btn.Background = brush;
                }
                else
                {
                    btn.Background = Brushes.Green;
                }
                string tooltip = "Billed";
                btn.ToolTip = tooltip;
                spTables.Children.Add(btn);
                // Billed tables go to bill collection.
                btn.Click += collbtn_Click;
            }
        }
        
        /// <summary>
        /// Sets the tile's split and label for occupied and billed tables. TemporaryTable is stored
        /// in PreferencesData.DueDays; a positive SplitId is resolved from SplitList when
        /// TemporaryTable is 0, and otherwise the raw id is used as both Id and Name. A SplitId of
        /// 0 or less sets no split.
        /// </summary>
        private void GetSplitData(XElement xEle, CustomButton btn)
        {
            //Temporary
            int tempVal = 0;
            if (xEle.Attribute("TemporaryTable") != null)
            {
                tempVal = Convert.ToInt32(xEle.Attribute("TemporaryTable").Value);
                btn.ButtonMstType.PreferencesData.DueDays = tempVal;
            }

            if (xEle.Attribute("SplitId") != null)
            {
                long splitId = Convert.ToInt64(xEle.Attribute("SplitId").Value);
                if (splitId > 0)
                {
                    if (tempVal == 0)//For Regular Process 
                    {
                        List<CommonMstData> cmstList = new List<CommonMstData>();
                        // Takes the first SplitList entry with this id; if none matches, Split
                        // keeps its previous value.
                        cmstList = _viewModel.SplitList.Where(x => x.Id.Equals(splitId)).ToList();
                        if (cmstList != null && cmstList.Count > 0)
                        {
                            btn.ButtonMstType.PreferencesData.Split = cmstList[0];
                        }
                    }
                    else//For Temporary Process
                    {
                        // Example: TemporaryTable 1 and SplitId "3" give Split Id 3 and Name "3",
                        // so the label reads "T5 3" for table T5.
                        btn.ButtonMstType.PreferencesData.Split.Id = Convert.ToInt64(xEle.Attribute("SplitId").Value);
                        btn.ButtonMstType.PreferencesData.Split.Name = Convert.ToInt64(xEle.Attribute("SplitId").Value).ToString();
                    }
                }
            }

            TextBlock tb = new TextBlock();
            tb.TextWrapping = TextWrapping.Wrap;
            // When the split name is null or empty, the label shows only the table name.
            if (!string.IsNullOrEmpty(btn.ButtonMstType.PreferencesData.Split.Name))
            {
                tb.Inlines.Add(btn.ButtonMstType.BaseData.Name + " " + btn.ButtonMstType.PreferencesData.Split.Name);
            }
            else
            {
                tb.Inlines.Add(btn.ButtonMstType.BaseData.Name);
            }
            tb.Inlines.Add(new LineBreak());
            if (xEle.Attribute("PendingValue") != null)
                tb.Inlines.Add(Math.Round(Convert.ToDecimal(xEle.Attribute("PendingValue").Value)).ToString());

            btn.Content = tb;
        }

        /// <summary>
        /// Reads the role's rights from FSP_Fill_Menu (MenuItemTypeId 2) and sets five toolbar
        /// panels. A panel is visible if any of CanPrint, CanSave, CanReprint or CanView is "1", or
        /// if any of those four attributes is missing, and collapsed only when all four are present
        /// and none is "1". A panel with no row keeps its XAML visibility. No exception is caught
        /// here, so a malformed response propagates to the constructor. The returned list is the
        /// field itself.
        /// </summary>
        private List<XElement> AssignUserRights()
        {
            XElement xEleSendingToSP = new XElement("URData",
                    new XElement("UR",
                      new XAttribute("MenuItemTypeId", 2),
                      new XAttribute("UserRoleId", LoginUserSession._userRoleId)));
            string Result = new DataConnHelper().GetResultFromDataBase(SPName.FSP_Fill_Menu.ToString(), xEleSendingToSP, TransType.UserRights.ToString());
            if (!string.IsNullOrEmpty(Result))
            {
                XElement xEle = XElement.Parse(Result);
                if (xEle != null)
                {
                    foreach (XElement xeleT in xEle.Elements())
                    {
                        // Rows for every menu item are kept, not just the five handled below,
                        // since the click handlers search this list.
                        assignUserRightsList.Add(xeleT);
                        if (xeleT.Attribute("MenuItemId") != null && Convert.ToInt32(xeleT.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.KOT))
                        {
                            if (xeleT.Attribute("CanSave") != null && xeleT.Attribute("CanPrint") != null && xeleT.Attribute("CanReprint") != null && xeleT.Attribute("CanView") != null)
                            {
                                if ((xeleT.Attribute("CanPrint").Value == "1" || xeleT.Attribute("CanSave").Value == "1" || xeleT.Attribute("CanReprint").Value == "1") || (xeleT.Attribute("CanView").Value == "1"))
                                    spKOT.Visibility = Visibility.Visible;
                                else
                                    spKOT.Visibility = Visibility.Collapsed;
                            }
                            else
                                spKOT.Visibility = Visibility.Visible;
                        }
                        else if (xeleT.Attribute("MenuItemId") != null && Convert.ToInt32(xeleT.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.KOTCancellation))
                        {
                            if (xeleT.Attribute("CanSave") != null && xeleT.Attribute("CanPrint") != null && xeleT.Attribute("CanReprint") != null && xeleT.Attribute("CanView") != null)
                            {
                                if ((xeleT.Attribute("CanPrint").Value == "1" || xeleT.Attribute("CanSave").Value == "1" || xeleT.Attribute("CanReprint").Value == "1") || (xeleT.Attribute("CanView").Value == "1"))
                                    spKOTCancellation.Visibility = Visibility.Visible;
                                else
                                    spKOTCancellation.Visibility = Visibility.Collapsed;
                            }
                            else
                                spKOTCancellation.Visibility = Visibility.Visible;
                        }

                        else if (xeleT.Attribute("MenuItemId") != null && Convert.ToInt32(xeleT.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.Bill))
                        {
                            if (xeleT.Attribute("CanSave") != null && xeleT.Attribute("CanPrint") != null && xeleT.Attribute("CanReprint") != null && xeleT.Attribute("CanView") != null)
                            {
                                if ((xeleT.Attribute("CanPrint").Value == "1" || xeleT.Attribute("CanSave").Value == "1" || xeleT.Attribute("CanReprint").Value == "1") || (xeleT.Attribute("CanView").Value == "1"))
                                    spKOTBill.Visibility = Visibility.Visible;
                                else
                                    spKOTBill.Visibility = Visibility.Collapsed;
                            }
                            else
                                spKOTBill.Visibility = Visibility.Visible;
                        }
                        else if (xeleT.Attribute("MenuItemId") != null && Convert.ToInt32(xeleT.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.BillCollection))
                        {
                            if (xeleT.Attribute("CanSave") != null && xeleT.Attribute("CanPrint") != null && xeleT.Attribute("CanReprint") != null && xeleT.Attribute("CanView") != null)
                            {
                                if ((xeleT.Attribute("CanPrint").Value == "1" || xeleT.Attribute("CanSave").Value == "1" || xeleT.Attribute("CanReprint").Value == "1") || (xeleT.Attribute("CanView").Value == "1"))
                                    spBillCollection.Visibility = Visibility.Visible;
                                else
                                    spBillCollection.Visibility = Visibility.Collapsed;
                            }
                            else
                                spBillCollection.Visibility = Visibility.Visible;
                        }
                        else if (xeleT.Attribute("MenuItemId") != null && Convert.ToInt32(xeleT.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.TakeAWay))
                        {
                            if (xeleT.Attribute("CanSave") != null && xeleT.Attribute("CanPrint") != null && xeleT.Attribute("CanReprint") != null && xeleT.Attribute("CanView") != null)
                            {
                                if ((xeleT.Attribute("CanPrint").Value == "1" || xeleT.Attribute("CanSave").Value == "1" || xeleT.Attribute("CanReprint").Value == "1") || (xeleT.Attribute("CanView").Value == "1"))
                                    spTakeAway.Visibility = Visibility.Visible;
                                else
                                    spTakeAway.Visibility = Visibility.Collapsed;
                            }
                            else
                                spTakeAway.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
            return assignUserRightsList;
        }

        /// <summary>
        /// Shows a modal chooser with KOT and BILL buttons that carry the clicked tile's
        /// ButtonMstType, so whichever screen opens receives the same table. ShowDialog blocks
        /// until one of the handlers closes cwin.
        /// </summary>
        private void btnbill_Click(object sender, RoutedEventArgs e)
        {
            CustomButton btn = sender as CustomButton;
            CustomGrid cgridCb = new CustomGrid();
            CustomButton cbKot = new CustomButton();
            cbKot.Content = "KOT";
            if (btn != null)
                cbKot.ButtonMstType = btn.ButtonMstType;
            cbKot.Width = 80;
            cbKot.Height = 80;
            // The margins spread the KOT button, the "(or)" text and the BILL button apart inside
            // the grid.
            cbKot.Margin = new Thickness(-100, 0, 0, 0);
            
            cbKot.Click += cbKot_Click;

            TextBlock txt = new TextBlock();
            txt.Text = "(or)";
            txt.Margin = new Thickness(92, 55, 0, 0);
            CustomButton cbBill = new CustomButton();
            cbBill.Content = "BILL";
            if (btn != null)
                cbBill.ButtonMstType = btn.ButtonMstType;
            cbBill.Width = 80;
            cbBill.Height = 80;
            cbBill.Margin = new Thickness(97, 0, 0, 0);
            
            cbBill.Click += cbBill_Click;
            cgridCb.Children.Add(cbKot);
            cgridCb.Children.Add(txt);
            cgridCb.Children.Add(cbBill);

            cwin = new CustomWindow(cgridCb, "", "", "");
            cwin.MinHeight = 200;
            cwin.MinWidth = 250;
            // These are below the minimums set above, and WPF enforces MinWidth and MinHeight, so
            // the window ends up at least 250 by 200.
            cwin.Width = 20;
            cwin.Height = 50;
            cwin.ShowDialog();
        }
        /// <summary>
        /// Opens bill collection for a billed tile, passing the tile's ButtonMstType as Tag so the
        /// screen knows which table and split it concerns.
        /// </summary>
        private void collbtn_Click(object sender, RoutedEventArgs e)
        {
            LandevelMenuItemData fmdata = new LandevelMenuItemData();
            CustomButton cbtn = sender as CustomButton;
            if (cbtn != null)
            {
                fmdata.Tag = cbtn.ButtonMstType;
            }
            // When no rights row has both MenuItemId and CanView, opening is allowed without a
            // check. Otherwise bill collection opens only if the Bill Collection row has CanView "1".
            List<XElement> xEList = assignUserRightsList.Where(x => x.Attribute("MenuItemId") != null && x.Attribute("CanView") != null).ToList();
            // The ternary is true only for the Bill Collection row whose CanView is "1"; a
            // non-numeric MenuItemId throws here.
            List<XElement> xEleBill = assignUserRightsList.Where(x =>
                (x.Attribute("MenuItemId") != null && x.Attribute("CanView") != null && Convert.ToInt32(x.Attribute("MenuItemId").Value).Equals(Convert.ToInt32(MenuItemId.BillCollection))) ? x.Attribute("CanView").Value.Equals("1") : false).ToList();

            if (xEList != null && xEList.Count.Equals(0))
                ch.GenerateStatementOfRequiredTransaction(MenuItemId.BillCollection, fmdata);
            else if (xEleBill != null && xEleBill.Count > 0)
            {
                ch.GenerateStatementOfRequiredTransaction(MenuItemId.BillCollection, fmdata);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "U Don't have rights To open the BillCollection.");
            }
        }

        /// <summary>
        /// Opens the KOT screen for a free tile under the same rule as collbtn_Click, but using the
        /// KOT row's CanView.
        /// </summary>
        private void btnKot_Click(object sender, RoutedEventArgs e)
        {
            LandevelMenuItemData fmdata = new LandevelMenuItemData();
            CustomButton cbtn = sender as CustomButton;
            if (cbtn != null)
            {
                fmdata.Tag = cbtn.ButtonMstType;
            }
            // An empty match means no row has both MenuItemId and CanView, and the screen opens
            // without a rights check.
            List<XElement> xEList = assignUserRightsList.Where(x => x.Attribute("MenuItemId") != null && x.Attribute("CanView") != null).ToList();
            List<XElement> xEleBill = assignUserRightsList.Where(x =>
                (x.Attribute("MenuItemId") != null && x.Attribute("CanView") != null && Convert.ToInt32(x.Attribute("MenuItemId").Value).Equals(Convert.ToInt32(MenuItemId.KOT))) ? x.Attribute("CanView").Value.Equals("1") : false).ToList();

            if (xEList != null && xEList.Count.Equals(0))
                ch.GenerateStatementOfRequiredTransaction(MenuItemId.KOT, fmdata);
            else if (xEleBill != null && xEleBill.Count > 0)
            {
                ch.GenerateStatementOfRequiredTransaction(MenuItemId.KOT, fmdata);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "U Don't have rights To open the KOT.");
            }
        }

        /// <summary>
        /// Closes the chooser first, so ShowDialog in btnbill_Click returns, then applies the KOT
        /// CanView rule with the chosen tile's data.
        /// </summary>
        void cbKot_Click(object sender, RoutedEventArgs e)
        {
            if (cwin != null)
                cwin.Close();

            LandevelMenuItemData fmdata = new LandevelMenuItemData();
            CustomButton cbtn = sender as CustomButton;
            if (cbtn != null)
            {
                fmdata.Tag = cbtn.ButtonMstType;
            }

            List<XElement> xEList = assignUserRightsList.Where(x => x.Attribute("MenuItemId") != null && x.Attribute("CanView") != null).ToList();
            List<XElement> xEleBill = assignUserRightsList.Where(x =>
                (x.Attribute("MenuItemId") != null && x.Attribute("CanView") != null && Convert.ToInt32(x.Attribute("MenuItemId").Value).Equals(Convert.ToInt32(MenuItemId.KOT))) ? x.Attribute("CanView").Value.Equals("1") : false).ToList();

            if (xEList != null && xEList.Count.Equals(0))
                ch.GenerateStatementOfRequiredTransaction(MenuItemId.KOT, fmdata);
            else if (xEleBill != null && xEleBill.Count > 0)
            {
                ch.GenerateStatementOfRequiredTransaction(MenuItemId.KOT, fmdata);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "U Don't have rights To open the KOT.");
            }
        }

        /// <summary>
        /// Closes the chooser, then opens the Bill screen if no rows carry CanView or the Bill row
        /// has CanView "1".
        /// </summary>
        void cbBill_Click(object sender, RoutedEventArgs e)
        {
            if (cwin != null)
                cwin.Close();
            
            LandevelMenuItemData fmdata = new LandevelMenuItemData();
            CustomButton cbtn = sender as CustomButton;
            if (cbtn != null)
            {
                fmdata.Tag = cbtn.ButtonMstType;
            }

            List<XElement> xEList = assignUserRightsList.Where(x => x.Attribute("MenuItemId") != null && x.Attribute("CanView") != null).ToList();
            List<XElement> xEleBill = assignUserRightsList.Where(x =>
                (x.Attribute("MenuItemId") != null && x.Attribute("CanView") != null && Convert.ToInt32(x.Attribute("MenuItemId").Value).Equals(Convert.ToInt32(MenuItemId.Bill))) ? x.Attribute("CanView").Value.Equals("1") : false).ToList();

            if (xEList != null && xEList.Count.Equals(0))
                ch.GenerateStatementOfRequiredTransaction(MenuItemId.Bill, fmdata);
            else if (xEleBill != null && xEleBill.Count > 0)
            {
                ch.GenerateStatementOfRequiredTransaction(MenuItemId.Bill, fmdata);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "U Don't have rights To open the Bills.");
            }
        }

        /// <summary>
        /// The toolbar handlers open their screens with empty menu data and no rights check here;
        /// access is controlled only by the panel visibility set in AssignUserRights.
        /// </summary>
        private void KOT_Click(object sender, RoutedEventArgs e)
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.KOT, new LandevelMenuItemData());
        }

        private void Bill_Click(object sender, RoutedEventArgs e)
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.Bill, new LandevelMenuItemData());
        }

        private void Coll_Click(object sender, RoutedEventArgs e)
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.BillCollection, new LandevelMenuItemData());
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.KOTCancellation, new LandevelMenuItemData());
        }

        private void TA_Click(object sender, RoutedEventArgs e)
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.TakeAWay, new LandevelMenuItemData());
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
        }
        /// <summary>
        /// Hands _fmData back to ConfigurationHelper, which handles reloading this menu.
        /// </summary>
        private void RefreshProcess()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        /// <summary>
        /// Passes the current tile counts to the color dialog; only when OK is clicked are the
        /// colors saved and the board reloaded, and Cancel changes nothing.
        /// </summary>
        private void btnColorSetting_Click(object sender, RoutedEventArgs e)
        {
            RSColorSettingForTableStatusUC rcstcuc = new RSColorSettingForTableStatusUC(colorCountList, _fmData);
            rcstcuc._cwin.ShowDialog();
            if (rcstcuc._cwin.OKClicked)
            {
                rcstcuc.SaveProcess();
                msh.MessageBox(MessageType.Information, "Colors Saved Successfully.");
                ch.NewMenuCallingWhenRefreshTransaction(_fmData);
            }
        }

        /// <summary>
        /// Reads the color rows for this menu item from FSP_GetColorSettingData in response order,
        /// which matters because GetButtonsCommonData reads them by index. An empty result gives an
        /// empty list and the default colors; a row without Code or Color throws
        /// NullReferenceException, which is not caught here.
        /// </summary>
        private List<ColorSettingData> GetColorSettingData()
        {
            List<ColorSettingData> csdList = new List<ColorSettingData>();
            XElement xEleInput = new XElement("Data",
                     new XAttribute("MenuItemId", _fmData.MenuItemId));
            string Result = dch.GetResultFromDataBase(SPName.FSP_GetColorSettingData.ToString(), xEleInput, TransType.ColorSettingData.ToString());
            if (!string.IsNullOrEmpty(Result))
            {
                XElement xEle = XElement.Parse(Result);
                foreach (XElement xeleT in xEle.Elements())
                {
                    ColorSettingData csd = new ColorSettingData();
                    csd.Code = xeleT.Attribute("Code").Value;
                    csd.Color = xeleT.Attribute("Color").Value;
                    csdList.Add(csd);
                }
            }
            return csdList;
        }
    }
}
