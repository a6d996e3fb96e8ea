/*
 * Loads, shows and saves an institute's profile and its list of daily periods. The default
 * constructor first fetches five kinds of master records in one call and binds them to the combo
 * boxes. It then reads the stored profile and periods and maps their ids onto those lists, so that
 * order must hold. The period grid is bound to the view model's collection and gains a blank row
 * when an edit ends and no row has an empty name. Saving sends the view model's profile and period
 * XML under one Mst root, through the same stored procedure used for reading.
 */
#region NameSpaces

using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using ZendaVan;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

#endregion

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for InstituteProfileUC.xaml
    /// </summary>
    public partial class InstituteProfileUC : UserControl
    {
        #region Fields

        /// <summary>
        /// Holds the combo box lookup lists and the _instMstData object whose InstituteInfo and
        /// period collection the controls bind to.
        /// </summary>
        InstituteProfileViewModel _viewModel = null;
        TrailVersionHelper tvh;
        ListHelper lh;
        MSGHelper msh;
        ConfigurationHelper ch;
        DataConnHelper dch;

        #endregion

        public InstituteProfileUC()
        {
            InitializeComponent();
            _viewModel = new InstituteProfileViewModel();
            this.dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            msh = default(MSGHelper);
            // Must run before GetInstituteProfileData, because GetInstituteInfoData resolves
            // stored ids against the lists filled here.
            AssigningPropertiesDataContext();
            // The grid binds to this collection object itself. GetPeriodData clears and refills it
            // in place rather than replacing it, so the binding keeps pointing at the loaded rows.
            dgPeriods.ItemsSource = _viewModel._instMstData.InstitutePeriodsDataSource;
            GetInstituteProfileData();
            dgPeriods.LoadingRow += dgPeriods_LoadingRow;
            dgPeriods.RowEditEnding += dgPeriods_RowEditEnding;
            this.Loaded += InstituteProfileUC_Loaded;
        }

        private void InstituteProfileUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(wpInstituteProfile);
        }

        private void dgPeriods_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Adds one blank period row only when every existing row has a name, then moves focus to
        /// the first cell of the new row. If an empty-named row already exists, the edit ends with
        /// no new row.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRow())
            {
                _viewModel._instMstData.InstitutePeriodsDataSource.Add(new InstitutePeriodsData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Returns false at the first row whose PeriodName equals string.Empty. For rows "Lunch"
        /// and "" it stops at the second row. A null name is not equal to string.Empty, so it does
        /// not block. An empty collection gives true.
        /// </summary>
        private Boolean CanAddNewRow()
        {
            foreach (InstitutePeriodsData iptData in _viewModel._instMstData.InstitutePeriodsDataSource)
            {
                if (iptData.PeriodName == string.Empty)
                {
                    return false;
                }
            }

            return true;
        }

        private void dgPeriods_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the row at index 0 shows "1" and the row at index 4 shows
            // "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Configuration-mode constructor that builds only the visual tree and exposes the main
        /// panel through Tag, as a list holding one list of WrapPanels. No view model or helpers
        /// are created, so the data methods cannot be used on this instance.
        /// </summary>
        public InstituteProfileUC(bool forConfiguration)
        {
            InitializeComponent();
            List<object> lTag = new List<object>();

            List<WrapPanel> lwp = new List<WrapPanel>();
            lwp.Add(this.wpInstituteProfile);
            lTag.Add(lwp);

            this.Tag = lTag;
        }

        public void AssigningPropertiesDataContext()
        {
            List<CommonMstData> cmdList = new List<CommonMstData>();

            // One request names all five master type ids so that a single call returns them
            // together. Each returned record carries its TypeId, which the lines below use to
            // split the result.
            XElement xEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(LandevelEnums.MstTypeId.InstituteTypeBaseMst))),
                new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(LandevelEnums.MstTypeId.InstituteMediumBaseMst))),
                new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(LandevelEnums.MstTypeId.CityBaseMst))),
                new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(LandevelEnums.MstTypeId.StateBaseMst))),
                new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(LandevelEnums.MstTypeId.AreaBaseMst))));
            cmdList = ch.GetMastersListUsingDifferntMasterTypeIds(xEle);

            // Each list keeps only the records whose TypeId matches its own master type. A record
            // of any other type lands in none of the lists.
            _viewModel.InstituteTypeList = cmdList.Where(x=>x.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.InstituteTypeBaseMst))).ToList();
            _viewModel.InstituteMediumList = cmdList.Where(x => x.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.InstituteMediumBaseMst))).ToList();
            _viewModel.CityList = cmdList.Where(x => x.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.CityBaseMst))).ToList();
            _viewModel.StateList = cmdList.Where(x => x.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.StateBaseMst))).ToList();
            _viewModel.AreaList = cmdList.Where(x => x.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.AreaBaseMst))).ToList();

            comboInstituteType.ItemsSource = _viewModel.InstituteTypeList;
            comboInstituteMedium.ItemsSource = _viewModel.InstituteMediumList;
            comboCity.ItemsSource = _viewModel.CityList;
            comboState.ItemsSource = _viewModel.StateList;
            comboArea.ItemsSource = _viewModel.AreaList;

            // The panel's bindings target this InstituteInfo object, so values set on it later by
            // GetInstituteInfoData and btnBrowse_Click are the ones the form reads.
            wpInstituteProfile.DataContext = _viewModel._instMstData.InstituteInfo;
        }

        private void GetInstituteProfileData()
        {
            XElement xEle = new XElement("CompanyInfo");
            var result = dch.GetResultFromDataBase(LandevelEnums.SPName.spGetCompanyInfo.ToString(), xEle, LandevelEnums.TransType.CompanyInfoInstituteProfile.ToString());
            // A null or empty reply leaves the view model untouched.
            if (!string.IsNullOrEmpty(result))
            {
                XElement rxEle = XElement.Parse(result);
                // The reply is read two levels below the root. Elements named InstituteProfile or
                // InstitutePeriods are processed and any other name is skipped. If either name
                // appears more than once, the later one overwrites the earlier.
                foreach (XElement compInfoEle in rxEle.Elements())
                {
                    foreach (XElement xe in compInfoEle.Elements())
                    {
                        if (xe.Name.ToString() == "InstituteProfile")
                        {
                            GetInstituteInfoData(xe);
                        }
                        else if (xe.Name.ToString() == "InstitutePeriods")
                        {
                            GetPeriodData(xe);
                        }
                    }
                }
            }
        }

        private void GetPeriodData(XElement xele)
        {
            // Clearing first makes each load replace the rows instead of appending to them.
            _viewModel._instMstData.InstitutePeriodsDataSource.Clear();
            foreach(XElement ele in xele.Elements())
            {
                InstitutePeriodsData ipd = new InstitutePeriodsData();
                // Every child must carry all five attributes. A missing attribute makes Attribute
                // return null, so .Value throws. Sequence or BreakPeriod text that is not an
                // integer makes Convert.ToInt32 throw.
                ipd.PeriodName = ele.Attribute("PeriodName").Value;
                ipd.FromTime = ele.Attribute("FromTime").Value;
                ipd.ToTime = ele.Attribute("ToTime").Value;
                ipd.Sequence = Convert.ToInt32(ele.Attribute("Sequence").Value);
                ipd.IsBreakPeriod = Convert.ToInt32(ele.Attribute("BreakPeriod").Value);

                _viewModel._instMstData.InstitutePeriodsDataSource.Add(ipd);
            }
        }

        public void GetInstituteInfoData(XElement dataXEle)
        {
            // Each child overwrites the same InstituteInfo object, so with several children only
            // the last one's values remain.
            foreach (XElement xe in dataXEle.Elements())
            {
                _viewModel._instMstData.InstituteInfo.InstituteName = xe.Attribute("InstituteName").Value;
                // The id lookups search the lists filled by AssigningPropertiesDataContext, so
                // that method must have run first.
                _viewModel._instMstData.InstituteInfo.InstituteType = lh.GetCommonMstDataByGivenList(xe.Attribute("InstituteTypeId").Value, _viewModel.InstituteTypeList);
                _viewModel._instMstData.InstituteInfo.InstituteMedium = lh.GetCommonMstDataByGivenList(xe.Attribute("InstituteMediumId").Value, _viewModel.InstituteMediumList);
                _viewModel._instMstData.InstituteInfo.Code = xe.Attribute("Code").Value;
                _viewModel._instMstData.InstituteInfo.Address1 = xe.Attribute("Address1").Value;
                _viewModel._instMstData.InstituteInfo.Address2 = xe.Attribute("Address2").Value;
                _viewModel._instMstData.InstituteInfo.City = lh.GetCommonMstDataByGivenList(xe.Attribute("CityId").Value, _viewModel.CityList);
                _viewModel._instMstData.InstituteInfo.State = lh.GetCommonMstDataByGivenList(xe.Attribute("StateId").Value, _viewModel.StateList);
                _viewModel._instMstData.InstituteInfo.Area = lh.GetCommonMstDataByGivenList(xe.Attribute("AreaId").Value, _viewModel.AreaList);
                _viewModel._instMstData.InstituteInfo.PINCode = xe.Attribute("Pincode").Value;
                _viewModel._instMstData.InstituteInfo.PhoneNumber = xe.Attribute("PhoneNo").Value;
                _viewModel._instMstData.InstituteInfo.MobileNumber = xe.Attribute("MobileNo").Value;
                _viewModel._instMstData.InstituteInfo.FAX = xe.Attribute("Fax").Value;
                _viewModel._instMstData.InstituteInfo.EMail = xe.Attribute("Email").Value;
                _viewModel._instMstData.InstituteInfo.Website = xe.Attribute("Website").Value;
                _viewModel._instMstData.InstituteInfo.RegistrationNumber = xe.Attribute("RegistrationNo").Value;
                // Convert.ToDateTime parses with the current culture, so the stored text must be
                // in a form that culture accepts.
                _viewModel._instMstData.InstituteInfo.RegistrationDate = Convert.ToDateTime(xe.Attribute("RegistrationDate").Value);
                _viewModel._instMstData.InstituteInfo.PANNumber = xe.Attribute("PanNo").Value;
                _viewModel._instMstData.InstituteInfo.ImagePath = xe.Attribute("Logo").Value;
            }
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The dialog result is not checked. A cancelled dialog leaves FileName empty, which
            // the test below treats as no choice.
            openFileDialog.ShowDialog();

            if (!string.IsNullOrEmpty(openFileDialog.FileName))
            {
                _viewModel._instMstData.InstituteInfo.ImagePath = openFileDialog.FileName;
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            XElement MstXEle = new XElement("Mst");

            // The view model builds both fragments from its current data. Putting them under one
            // Mst root lets a single call send the profile and the periods together.
            XElement compInfoXEle = _viewModel.GetInstituteAddressDataXEle();
            XElement periodInfoXEle = _viewModel.SaveInstitutePeriodsXEle();

            MstXEle.Add(compInfoXEle, periodInfoXEle);
            // Uses the same procedure name as the read in GetInstituteProfileData and differs only
            // in the transaction type.
            var result = dch.GetResultFromDataBase(LandevelEnums.SPName.spGetCompanyInfo.ToString(), MstXEle, LandevelEnums.TransType.SaveInstituteProfileData.ToString());
            // An empty or null reply counts as success and shows the confirmation. Any other reply
            // ends the handler with no message.
            if (string.IsNullOrEmpty(result))
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Institute Profile Saved Successfully");
            }

        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {

        }
    }

}
