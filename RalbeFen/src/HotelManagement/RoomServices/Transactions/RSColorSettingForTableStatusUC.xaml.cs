/*
 * Edits the colors shown for the Available, Occupied and Billed table statuses of one menu item
 * inside a CustomWindow. The constructor loads stored rows through GetColorSettingData and fills
 * missing statuses with defaults in GetBodyData. It then shows the rows in dgBody, with counts
 * taken from the dictionary passed in. Each row's combo lists System.Drawing color names, and
 * picking one previews it in txtColorDisplay. SaveProcess sends every row back as XML once
 * BodyValidation passes, while the restore button asks the database to reset the colors.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.HotelManagement.RoomServices.Transactions
{
    /// <summary>
    /// Interaction logic for RSColorSettingForTableStatusUC.xaml
    /// </summary>
    public partial class RSColorSettingForTableStatusUC : UserControl
    {
        #region Variables

        /// <summary>
        /// Grid rows, one per status code; stored rows come first, then the defaults appended by
        /// GetBodyData.
        /// </summary>
        List<ColorSettingData> _bodyDataSource;
        public GarlaRex.ControlFactory.CustomWindow _cwin;
        public XElement colorSettingXEle;
        ColorSettingData _headerData = null;
        /// <summary>
        /// Counts keyed by status code, supplied by the caller and copied into each row's Count.
        /// </summary>
        Dictionary<string, int> _colorCountList = null;
        ConfigurationHelper ch = null;
        MSGHelper msh;
        DataConnHelper dch;
        LandevelMenuItemData _fmData;

        #endregion Variables

        #region Constructors

        public RSColorSettingForTableStatusUC(Dictionary<string,int> colorCountList,LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;

            _cwin = new CustomWindow(this, "Save", "Cancel", "Color Setting");
            _cwin.Width = 600;
            _cwin.Height = 500;

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();

            _colorCountList = colorCountList;

            _headerData = new ColorSettingData();

            spButton.DataContext = _headerData;

            _bodyDataSource = new List<ColorSettingData>();

            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);

            dgBody.ItemsSource = _bodyDataSource;

            GetColorSettingData();

            // Saving happens only if OKClicked is already true once loading finishes here;
            // otherwise nothing is written from the constructor.
            if (_cwin.OKClicked)
            {
                SaveProcess();
            }
        }

        #endregion Constructors

        #region Events

        private void GetColorSettingData()
        {
            XElement dataXEle = new XElement("Data", new XAttribute("MenuItemId", _fmData.MenuItemId));
            // Looks up stored colors for this menu item; a null or empty result means none are
            // stored.
            string result = dch.GetResultFromDataBase(SPName.FSP_ROOMSERVICES_GET_VALUE_FOR_DROPDOWN.ToString(), dataXEle, TransType.LOAD.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement colorXEle = XElement.Parse(result);
                colorSettingXEle = colorXEle;
                foreach (var xEle in colorXEle.Elements())
                {
                    ColorSettingData csd = new ColorSettingData();
                     csd.Code = xEle.Attribute("Code").Value;
                     csd.Color = xEle.Attribute("Color").Value;

                     // Dictionary keys are unique, so at most one entry matches; a code with no
                     // entry keeps whatever Count a new ColorSettingData starts with.
                     foreach (KeyValuePair<string, int> item in _colorCountList)
                     {
                         if (item.Key == csd.Code)
                             csd.Count = item.Value;
                     }
                    _bodyDataSource.Add(csd);
                }
                // Both branches end in GetBodyData, so each of the three status codes has a row
                // whether or not anything was stored.
                GetBodyData();
            }
            else
            {
                GetBodyData();
            }
        }

        private List<string> ColorsList()
        {
            List<string> list = new List<string>();

            Type colorType = typeof(System.Drawing.Color);
            // Each public static property of System.Drawing.Color, such as Red or SkyBlue,
            // contributes its name; these strings are later parsed by the WPF BrushConverter for
            // the preview.
            PropertyInfo[] propInfoList = colorType.GetProperties(BindingFlags.Static | BindingFlags.Public);

            foreach (PropertyInfo propInfo in propInfoList)
            {
                string colorName = propInfo.Name;
                list.Add(colorName);
            }
            return list;
        }

        private List<string> GetCodesList()
        {
            List<string> list = new List<string>();
            list.Add("Available");
            list.Add("Occupied");
            list.Add("Billed");

            return list;
        }

        private void GetBodyData()
        {
            foreach (var code in GetCodesList())
            {
                // Example: if only Occupied was stored, Available and Billed find no match and are
                // appended after it, with SkyBlue and Green.
                List<ColorSettingData> list = _bodyDataSource.Where(x => x.Code.Equals(code)).ToList();
                if (list != null)
                {
                    if (list.Count == 0)
                    {
                        ColorSettingData data = new ColorSettingData();
                        data.Code = code;

                        if (data.Code.Equals("Available"))
                        {
                            data.Color = "SkyBlue";
                        }
                        else if (data.Code.Equals("Occupied"))
                        {
                            data.Color = "Red";
                        }
                        else if (data.Code.Equals("Billed"))
                        {
                            data.Color = "Green";
                        }

                        foreach (KeyValuePair<string, int> item in _colorCountList)
                        {
                            if (item.Key == data.Code)
                                data.Count = item.Value;
                        }
                        _bodyDataSource.Add(data);
                    }
                }
            }
        }

        /// <summary>
        /// Rows are numbered from 1 in list order into RNo, with TransId fixed at 0; if any row
        /// lacks a color, nothing is sent.
        /// </summary>
        public void SaveProcess()
        {
            if (BodyValidation())
            {
                XElement dataXEle = new XElement("ColorSetting");
                int row = 0;
                foreach (var item in _bodyDataSource)
                {
                    ++row;
                    XElement dataBodyXEle = new XElement("ColorSettingData",
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("TransId", 0),
                        new XAttribute("RNo", row),
                        new XAttribute("Code", item.Code),
                        new XAttribute("Color", item.Color));
                    
                    dataXEle.Add(dataBodyXEle);
                }

                string result = dch.GetResultFromDataBase(
                    SPName.FSP_ROOMSERVICES_COLOR_SETTING.ToString(), dataXEle, TransType.SAVE.ToString());
            }
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Fails on the first row with a null or empty Color, and also on an empty list, since isOK
        /// turns true only inside the loop; three colored rows give true, one blank row gives
        /// false.
        /// </summary>
        private bool BodyValidation()
        {
            bool isOK = false;

            foreach (ColorSettingData item in _bodyDataSource)
            {
                if (!string.IsNullOrEmpty(item.Color))
                {
                    isOK = true;
                }
                else
                    return false;
            }
            return isOK;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is headed 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion Methods

        private void btnRestoreDefault_Click(object sender, RoutedEventArgs e)
        {
            msh = new MSGHelper();
            XElement dataXEle = new XElement("Data", new XAttribute("MenuItemId", _fmData.MenuItemId));
            string result = dch.GetResultFromDataBase(SPName.FSP_ROOMSERVICES_COLOR_SETTING.ToString(), dataXEle, TransType.RESTORE.ToString());

            // Only an empty result counts as success: the window closes, a message is shown and
            // NewMenuCallingWhenRefreshTransaction is called with _fmData; any other result leaves
            // the dialog open.
            if (string.IsNullOrEmpty(result))
            {
                _cwin.Close();
                msh.MessageBox(MessageType.Information, "Default Colors Saved Successfully.");
                ch.NewMenuCallingWhenRefreshTransaction(_fmData);
            }
        }

        private void comboColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            // The edited row is found through the combo's DataContext; a combo without a
            // ColorSettingData context is ignored.
            ColorSettingData data = combo.DataContext as ColorSettingData;

            if (data != null)
            {
                if (!string.IsNullOrEmpty(data.Color))
                {
                    // The color name is converted to a brush for the single preview box, so it
                    // shows the color of the last changed row.
                    SolidColorBrush myBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(data.Color);
                    txtColorDisplay.Background = myBrush;
                }
            }
        }

        private void comboColor_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                // Every combo builds its own list by reflection when it loads.
                combo.ItemsSource = ColorsList();
            }
        }
    }
}
