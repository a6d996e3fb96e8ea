/*
 * Holds the per-instance state of a WPF settings user control, declared as a partial class: helper
 * objects, lists of party and master records, selection lists for combo check boxes, observable
 * collections of round-off settings rows, TCS data and color-related fields. Every List field and
 * helper object is created when the control is constructed, so the lists start empty rather than
 * null. The ObservableCollection fields, _TCSBodyDataSource and colorSettingXEle have no
 * initializer, so they stay null until something assigns them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using GarlaRex.ControlFactory;

using ValdaVio;

using TalleTor.Constants;

using TalleTor.DataModel;

namespace ZendaVan.Settings
{
    /// <summary>
    /// Interaction logic for GeneralSettingsUC.xaml
    /// </summary>
    public partial class GeneralSettingsUC : UserControl
    {
        private ListHelper lh = new ListHelper();
        private TrailVersionHelper tvh = new TrailVersionHelper();
        private List<PartyMstData> RoundoffAccountList = new List<PartyMstData>();
        /// <summary>
        /// Created eagerly, so _headerData is never null right after construction, unlike the
        /// collection fields below it.
        /// </summary>
        private GeneralSettingsRoundoffSettingsData _headerData = new GeneralSettingsRoundoffSettingsData();

        /// <summary>
        /// None of these ObservableCollection fields is initialized here, so each is null until
        /// assigned. Reading or enumerating one before assignment throws a NullReferenceException.
        /// Once assigned, an ObservableCollection raises CollectionChanged on each add, remove or
        /// reset.
        /// </summary>
        private ObservableCollection<GeneralSettingsRoundoffSettingsData> _generalDayEndDataSource;
        private ObservableCollection<GeneralSettingsRoundoffSettingsData> _collectionCurrencyDataSource;

        private ObservableCollection<GeneralSettingsRoundoffSettingsData> _payRollDataSource;
        private ObservableCollection<GeneralSettingsRoundoffSettingsData> _payRollColorDataSource;
        private ObservableCollection<GeneralSettingsRoundoffSettingsData> _hotelEPDataSource;
        private ObservableCollection<GeneralSettingsRoundoffSettingsData> _hotelEBDataSource;
        private ObservableCollection<GeneralSettingsRoundoffSettingsData> _hotelDayEndDataSource;
        private ObservableCollection<GeneralSettingsRoundoffSettingsData> _financeDataSource;
        private ObservableCollection<GeneralSettingsRoundoffSettingsData> _rateConversionDataSource;
        private ObservableCollection<GeneralSettingsRoundoffSettingsData> _optionalsubjectsDataSource;
        private ObservableCollection<GeneralSettingsRoundoffSettingsData> _smDayEndDataSource;
        private ObservableCollection<GeneralSettingsRoundoffSettingsData> _retailSettingDataSource;

        /// <summary>
        /// _TCSData starts as a fresh instance. The collection on the next line has no access
        /// modifier, so C# makes it private, and it has no initializer, so it starts null.
        /// </summary>
        private TCSData _TCSData = new TCSData();
        ObservableCollection<TCSBodyData> _TCSBodyDataSource;

        private List<PartyMstData> PDCAccountList = new List<PartyMstData>();
        private List<PartyMstData> ChitFundsAccountList = new List<PartyMstData>();
        private List<CommonMstData> PayComponentList = new List<CommonMstData>();
        private List<CommonMstData> LeaveTypesList = new List<CommonMstData>();
        private List<CommonMstData> ProductsList = new List<CommonMstData>();
        /// <summary>
        /// These three fields have no access modifier, so they are private by default. Each gets
        /// its own new instance per control.
        /// </summary>
        ConfigurationHelper ch = new ConfigurationHelper();
        DataConnHelper dch = new DataConnHelper();
        MSGHelper msh = new MSGHelper();
        /// <summary>
        /// These lists hold ReportSelectionCommonMstData rather than CommonMstData. The two types
        /// are not interchangeable, so code filling them must produce the selection type.
        /// </summary>
        private List<ReportSelectionCommonMstData> ComboCheckBoxBedAccountList = new List<ReportSelectionCommonMstData>();
        private List<ReportSelectionCommonMstData> ComboCheckBoxEdCessAccountList = new List<ReportSelectionCommonMstData>();
        private List<ReportSelectionCommonMstData> ComboCheckBoxSHEdCessAccountList = new List<ReportSelectionCommonMstData>();
        private List<ReportSelectionCommonMstData> ComboCheckBoxAddlDutyAccountList = new List<ReportSelectionCommonMstData>();
        private List<ReportSelectionCommonMstData> ComboCheckBoxServiceTaxBEDAccountList = new List<ReportSelectionCommonMstData>();
        private List<ReportSelectionCommonMstData> ComboCheckBoxServiceTaxEdCessAccountList = new List<ReportSelectionCommonMstData>();
        private List<ReportSelectionCommonMstData> ComboCheckBoxServiceTaxSHEdCessAccountList = new List<ReportSelectionCommonMstData>();
        private List<ReportSelectionCommonMstData> ComboCheckBoxVATAccountList = new List<ReportSelectionCommonMstData>();
        private List<ReportSelectionCommonMstData> ComboCheckBoxCSTAccountList = new List<ReportSelectionCommonMstData>();

        private List<ReportSelectionCommonMstData> ComboCheckBoxCGBedAccountList = new List<ReportSelectionCommonMstData>();
        private List<ReportSelectionCommonMstData> ComboCheckBoxCGEdCessAccountList = new List<ReportSelectionCommonMstData>();
        private List<ReportSelectionCommonMstData> ComboCheckBoxCGSHEdCessAccountList = new List<ReportSelectionCommonMstData>();

        private List<ReportSelectionCommonMstData> ComboCheckBoxDiffermentAccountList = new List<ReportSelectionCommonMstData>();

        private List<ReportSelectionCommonMstData> PreferProductGroupsForCakeOrdersList = new List<ReportSelectionCommonMstData>();

        /// <summary>
        /// Each CommonMstData list starts empty. Code that picks an entry by index must check Count
        /// first, because an empty list throws on any index.
        /// </summary>
        private List<CommonMstData> BarcodePanelTypeList = new List<CommonMstData>();

        private List<CommonMstData> PriceList = new List<CommonMstData>();

        private List<CommonMstData> OptionalSubjectsList = new List<CommonMstData>();

        private List<CommonMstData> collectionCurrencyList = new List<CommonMstData>();

        private List<CommonMstData> costCentresList = new List<CommonMstData>();

        /// <summary>
        /// Public and not readonly, so outside code can read or replace it. It starts null, and
        /// callers must check for null before using the XElement.
        /// </summary>
        public XElement colorSettingXEle = null;
        /// <summary>
        /// Two separate brush lists that start empty. They are distinct objects, so adding to one
        /// leaves the other unchanged.
        /// </summary>
        private List<SolidColorBrush> ColorsListForLeaveTypes = new List<SolidColorBrush>();
        private List<SolidColorBrush> ColorsListForLeaveTypesForHL = new List<SolidColorBrush>();

        private List<CommonMstData> branchList = new List<CommonMstData>();
        private List<ReportSelectionCommonMstData> combocheckboxbranchlist = new List<ReportSelectionCommonMstData>();

        private List<CommonMstData> DaysList = new List<CommonMstData>();
        /// <summary>
        /// Both lists are created empty here, so code that adds selected items needs no null check.
        /// </summary>
        private List<ReportSelectionCommonMstData> selectedbranchList = new List<ReportSelectionCommonMstData>();

        private List<ReportSelectionCommonMstData> combocheckboxdayslist = new List<ReportSelectionCommonMstData>();
    /// <summary>
    /// Public, mutable fields. Other classes can add to these lists or swap the list reference
    /// itself, so contents seen here can change outside this control.
    /// </summary>
    public List<PartyMstData> TCSRecAccountList = new List<PartyMstData>();
    public List<PartyMstData> TCSPayAccountList = new List<PartyMstData>();
    }
}
