using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;

using TalleTor.Constants;
using GarlaRex;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using PrivoLia;
using GarlaRex.ControlFactory;
using TalleTor.LandevelEnums;
using ValdaVio;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MIStatus = TalleTor.LandevelEnums.MIStatus;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for StagesExecutionPFWRUC.xaml
    /// </summary>
    public partial class StagesExecutionPFWRUC : UserControl, TalleTor.Rules.ITransaction
    {
        #region Variables

        /// <summary>
        /// Holds the header data, the body collection bound to dgBody and the combo lists. It is
        /// created once in the main constructor from the menu item id and stays null in the
        /// configuration-only constructor.
        /// </summary>
        private ProductionFENTAZAStagesExecutionViewModel _viewModel = null;

        /// <summary>
        /// Menu item data from the caller. Its MenuItemId selects the view model, the screen
        /// configuration and the menu id sent to the procedures, and SaveProcess writes the last
        /// voucher series and number back into it after a numbered save.
        /// </summary>
        private LandevelMenuItemData _fmData = null;

        private ListHelper lh = new ListHelper();

        private TrailVersionHelper tvh = new TrailVersionHelper();

        /// <summary>
        /// True only after EditProcess has loaded a voucher. SaveTransaction and PrintTransaction
        /// then take the update path, and both Trans builders leave out the voucher element. A
        /// successful save or print sets it back to false.
        /// </summary>
        private bool editMode = false;

        /// <summary>
        /// Receives the number parsed from the save output in SaveProcess, and int.TryParse sets it
        /// to 0 when the output is not a number. PrintMechanism prints it, the edit print path and
        /// ReprintMechanism overwrite it, and GetXElementForSave passes it into the voucher
        /// element.
        /// </summary>
        private int voucherNo = 0;

        /// <summary>
        /// Holds the number parsed from the latest replanning save. The next selected row's voucher
        /// element is built with this value, and a failed parse leaves it at 0.
        /// </summary>
        private int replanningVoucherNo = 0;

        /// <summary>
        /// Number of the voucher being edited. It goes into both voucher elements, the edit
        /// insertion call and the update message.
        /// </summary>
        private int editedVoucherNo = 0;

        /// <summary>
        /// Series returned by GetAdvancedVoucherSeries for the execution voucher, and its current
        /// value is passed back into that same call. DoReprintMechanism sets it to the first word
        /// of the reprinted voucher's text.
        /// </summary>
        private string _voucherSeries = string.Empty;

        /// <summary>
        /// Set for each replanning row to that row's planning number followed by "-", and used in
        /// the success message and in LastVNo.
        /// </summary>
        private string _replanningVoucherSeries = string.Empty;

        /// <summary>
        /// First word of the edited voucher's series-and-number text, taken in EditProcess and
        /// shown in the update message.
        /// </summary>
        private string editedVoucherSeries = string.Empty;

        private DataConnHelper dch = new DataConnHelper();

        private VoucherSeriesNoDisplayHelper vsd = new VoucherSeriesNoDisplayHelper();

        /// <summary>
        /// Read from the SendSMS attribute of the screen configuration and false when the attribute
        /// or the configuration is missing.
        /// </summary>
        private bool sendSMS = false;

        /// <summary>
        /// Read from the SendEmail attribute. When true, PrintMechanism marks the print helper for
        /// email and gives it the printed voucher number.
        /// </summary>
        private bool sendEmail = false;

        private ConfigurationHelper ch = new ConfigurationHelper();

        private MSGHelper msh = new MSGHelper();

        /// <summary>
        /// Passed by ref to ApplyingAdvancedBodyConfiguration, which fills it from the Body part of
        /// the configuration.
        /// </summary>
        private Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();

        /// <summary>
        /// Instance number taken from the barcode helper after barcodes were added in
        /// btnGenerateBC_Click. GetXElementForSave writes it as the MaxInstNo attribute when any
        /// header size has barcodes.
        /// </summary>
        private int barcodeInstNo = 0;

        /// <summary>
        /// True when the save output parsed as an integer, even when that integer is 0 or less.
        /// SaveProcess returns it, so SaveMechanism reports success for any numeric answer.
        /// </summary>
        private bool saveResult = false;

        /// <summary>
        /// Set by btnGenerateBC_Click. While it is true, SaveMechanism reads the barcode instance
        /// number again before saving and ValidTransaction checks barcode totals per size.
        /// SaveTransaction clears it after a successful save.
        /// </summary>
        private bool barcodeGeneration = false;

        private ProductsSizeWiseQtyWindow uc;

        /// <summary>
        /// Index text in "sequence.level.node" form taken from the stage elements. It is cleared at
        /// the start of each load that returns data, and the last element carrying the attribute
        /// wins.
        /// </summary>
        private string rejectedStageIndex = string.Empty;

        /// <summary>
        /// Instance number read again when saving. It must equal validateMaxBarcodeNo for a save
        /// after barcode generation to go ahead.
        /// </summary>
        private int saveMaxBarcodeInstNo = 0;

        /// <summary>
        /// Instance number read in btnGenerateBC_Click before the barcodes are added, and kept for
        /// the comparison at save time.
        /// </summary>
        private int validateMaxBarcodeNo = 0;

        private bool validateBarcode = false;

        private bool isBarcodeGenerate = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the view model for the menu item, binds the grid to its body collection and both
        /// header panels to its header data, fills the combo sources and then applies the screen
        /// configuration. The key, selection and row-loading handlers are attached in code after
        /// that setup, and the Loaded handler is attached last.
        /// </summary>
        public StagesExecutionPFWRUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;

            _viewModel = new ProductionFENTAZAStagesExecutionViewModel(_fmData.MenuItemId);

            // The grid and header panels are bound to these instances, so the rest of the code
            // changes their contents instead of replacing them. ClearingBodyValues sets
            // ItemsSource again after the view model clears its body.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            wpHeader.DataContext = _viewModel._headerData;

            wpVoucherDisplay.DataContext = _viewModel._headerData;

            // The last number is shown as series, a space and the number, for example "A 12" for
            // series A and number 12. SaveProcess, SaveMechanismForReplanning and
            // SetColorToTheLastVoucherNo build the text the same way.
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;

            AssignComboxItemsSources();

            _viewModel._headerData.Currency = ch.GetCompanyCurrency();

            // Runs after the combo sources are filled and reads the configuration stored for this
            // menu item and the logged-in user's role. It also sets sendSMS and sendEmail.
            ApplyingScreenConfiguration();

            // Keeps the configured default of the replanning flag apart from the value the user
            // may change.
            _viewModel._headerData.ReplanningAutoGenerationForConfiguration = _viewModel._headerData.ReplanningAutoGeneration;

            // Enter in the planning voucher box loads the stages, exactly as the Get button does.
            txtPlanningVNo.KeyDown += new KeyEventHandler(txtBarcode_KeyDown);
            comboBranch.SelectionChanged += new SelectionChangedEventHandler(comboBranch_SelectionChanged);
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);

            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();

            // The last voucher number is displayed once the control is loaded, not while it is
            // being built.
            this.Loaded += new RoutedEventHandler(StagesExecutionPFWRUC_Loaded);
        }

        private void StagesExecutionPFWRUC_Loaded(object sender, RoutedEventArgs e)
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.Branch);
            comboVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.Location);
        }

        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblLocation.TypeId = 8;
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
        }

        /// <summary>
        /// Used only to set up the labels on the configuration screen. No view model and no menu
        /// data are created, so any member that reads _viewModel or _fmData throws
        /// NullReferenceException on an instance built this way.
        /// </summary>
        public StagesExecutionPFWRUC(bool forConfiguration)
        {
            InitializeComponent();

            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        /// <summary>
        /// The grid raises LoadingRow again whenever it reuses a row container, so the header is
        /// recomputed from the row's current index each time.
        /// </summary>
        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based row numbers.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// The configuration comes back as one element. Its SendSMS and SendEmail attributes set
        /// the flags, a Header child configures the header panel and the top voucher fields, and a
        /// Body child configures the grid columns and fills userRequiredBodyDict. When there is no
        /// configuration, or it has no child elements, the same helpers still run with an empty
        /// header list and a null body element, so the defaults are applied either way.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement xe = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);

            if ((xe != null) && (xe.Attribute("SendSMS") != null))
            {
                // The flags are stored as numbers, "0" or "1", so they go through Convert.ToInt32
                // first.
                sendSMS = Convert.ToBoolean(Convert.ToInt32(xe.Attribute("SendSMS").Value));
            }
            if ((xe != null) && (xe.Attribute("SendEmail") != null))
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(xe.Attribute("SendEmail").Value));
            }

            if ((xe != null) && xe.HasElements)
            {
                foreach (XElement xele in xe.Elements())
                {
                    // Child elements with any other name are ignored.
                    if (xele.Name.ToString() == "Header")
                    {
                        List<XElement> headerConfigXeleList = xele.Elements().ToList();

                        ch.GetMasterNameAndConfigValuesAfterConfiguration(headerConfigXeleList, _viewModel._headerData, wpHeader);
                        ch.GetTopFieldsConfiguraion(headerConfigXeleList, wpVoucherDisplay);

                        int headerVisibleCount = 0;

                        foreach (StackPanel s in wpHeader.Children)
                        {
                            if (s.Visibility == Visibility.Visible)
                            {
                                headerVisibleCount++;
                            }
                        }
                    }
                    else if (xele.Name.ToString() == "Body")
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, null, null, xele, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, null, null, null, ref userRequiredBodyDict);
            }
        }

        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the branch also empties the location list, so no location from another
            // branch can stay selectable.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }

            comboLocation.ItemsSource = _viewModel.LocationList;
        }

        /// <summary>
        /// The branch combo gets the top 50 branch masters of financial type. The voucher type and
        /// executive combos take the lists the view model already holds. The location combo is
        /// filled only in comboBranch_SelectionChanged, once a branch is chosen.
        /// </summary>
        private void AssignComboxItemsSources()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Financial);
            // IssuedList supplies the status objects that GetStagesExecutionStatusData picks by Id
            // 1 to 4 for the Issued column.
            _viewModel.IssuedList = new VoucherHelper().GetMIStatusList();
            _viewModel.BarcodePolicyList = new MstHelper().GetBarcodePolicyList();

            comboBranch.ItemsSource = _viewModel.BranchList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboBarcodePolicy.ItemsSource = _viewModel.BarcodePolicyList;
        }

        void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                GetStagesExecutionStatusData();
            }
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            GetStagesExecutionStatusData();
        }

        /// <summary>
        /// Sends a StagesData element to the report procedure. It carries the fixed stage-execution
        /// menu id, this screen's menu id, the material issue and replanning menu ids and the
        /// entered planning number. Each child of the result becomes one grid row, and the same
        /// element also overwrites the header Product, Color and Qty, so the header keeps the
        /// values of the last element that carries them. The header size list is not cleared here;
        /// SaveTransaction clears it after a successful save.
        /// </summary>
        private void GetStagesExecutionStatusData()
        {
            XElement stagesDataXele = new XElement("StagesData",
             new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductionFENTAZAStagesExecution)),
             new XAttribute("SEMenuItemId", _fmData.MenuItemId),
             new XAttribute("MIMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.MaterialIssueForProductionFENTAZA)),
             new XAttribute("ReplanningMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductionFENTAZAReplanning)),
             new XAttribute("PlanningVNo", _viewModel._headerData.PlanningVNo)
                );

            // An empty result means every stage is executed or the voucher number is not valid.
            string outputXml = new DataConnHelper().GetResultFromDataBase(SPName.Proc_Report.ToString(), stagesDataXele, TransType.SP_Report.ToString());
            if (!string.IsNullOrEmpty(outputXml))
            {
                // The body is cleared only when the query returns data. An empty result leaves the
                // previous rows and shows a message.
                _viewModel._bodyDataSource.Clear();
                rejectedStageIndex = string.Empty;
                // XElement.Parse throws XmlException on output that is not well-formed, and this
                // method does not catch it.
                XElement stagesParseXele = XElement.Parse(outputXml);
                foreach (XElement xele in stagesParseXele.Elements())
                {
                    if (xele.Attribute("RejectedStageIndex") != null)
                        rejectedStageIndex = xele.Attribute("RejectedStageIndex").Value;
                    if (xele.Attribute("ProductId") != null)
                        _viewModel._headerData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("ColorId") != null)
                        _viewModel._headerData.Color = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ColorId").Value);
                    if (xele.Attribute("Qty") != null)
                        _viewModel._headerData.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);

                    // One body row is built per stage element. An attribute missing from the
                    // element leaves the row's default for that field.
                    ProductionFENTAZAStagesExecutionBodyData bodyData = new ProductionFENTAZAStagesExecutionBodyData();

                    if (xele.Attribute("ProductId") != null)
                        bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("StageId") != null)
                        bodyData.Stage = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("StageId").Value);
                    // Sequence is later passed to the replanning lookup for finished rows with
                    // rejects.
                    if (xele.Attribute("Sequence") != null)
                        bodyData.Sequence = Convert.ToInt32(xele.Attribute("Sequence").Value);
                    // Started and Status are used as flags. The list filters in DoStagesExecution
                    // and the checkbox handlers compare them with 0 and 1.
                    if (xele.Attribute("Started") != null)
                        bodyData.Started = Convert.ToInt32(xele.Attribute("Started").Value);
                    if (xele.Attribute("Status") != null)
                        bodyData.Status = Convert.ToInt32(xele.Attribute("Status").Value);
                    if (xele.Attribute("ExecutiveId") != null)
                        bodyData.Executive = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ExecutiveId").Value);
                    // The Issued column status comes from ReqQty against IssuedQty. It is 3 when 0
                    // < ReqQty <= IssuedQty. It is 1 when ReqQty <= 0. When ReqQty > IssuedQty it
                    // is 2, or 4 for a replanning voucher without a material issue. Example:
                    // ReqQty 10 and IssuedQty 6 give 2 normally, but 4 on a replanning row with
                    // IsMaterialIssue 0. If either attribute is absent, Issued stays unset.
                    if ((xele.Attribute("IsReplanningVNo") != null) && Convert.ToInt64(xele.Attribute("IsReplanningVNo").Value) > 0)
                    {
                        if ((xele.Attribute("IsMaterialIssue") != null) && Convert.ToInt64(xele.Attribute("IsMaterialIssue").Value) > 0)
                        {
                            if (xele.Attribute("ReqQty") != null && xele.Attribute("IssuedQty") != null)
                            {
                                if ((Convert.ToDecimal(xele.Attribute("ReqQty").Value) > 0) && Convert.ToDecimal(xele.Attribute("ReqQty").Value) <= Convert.ToDecimal(xele.Attribute("IssuedQty").Value))
                                {
                                    // The status is looked up by Id in IssuedList. If that Id is
                                    // not in the list, Issued keeps its previous value.
                                    List<MstType> issuedList = _viewModel.IssuedList.Where(x => x.Id.Equals(3)).ToList();
                                    if (issuedList != null && issuedList.Count > 0)
                                        bodyData.Issued = issuedList[0];
                                }
                                else if ((Convert.ToDecimal(xele.Attribute("ReqQty").Value) > 0) && (Convert.ToDecimal(xele.Attribute("ReqQty").Value)) > Convert.ToDecimal(xele.Attribute("IssuedQty").Value))
                                {
                                    List<MstType> issuedList = _viewModel.IssuedList.Where(x => x.Id.Equals(2)).ToList();
                                    if (issuedList != null && issuedList.Count > 0)
                                        bodyData.Issued = issuedList[0];
                                }
                                else
                                {
                                    List<MstType> issuedList = _viewModel.IssuedList.Where(x => x.Id.Equals(1)).ToList();
                                    if (issuedList != null && issuedList.Count > 0)
                                        bodyData.Issued = issuedList[0];
                                }
                            }
                        }
                        else
                        {
                            if (xele.Attribute("ReqQty") != null && xele.Attribute("IssuedQty") != null)
                            {
                                if ((Convert.ToDecimal(xele.Attribute("ReqQty").Value) > 0) && (Convert.ToDecimal(xele.Attribute("ReqQty").Value) <= Convert.ToDecimal(xele.Attribute("IssuedQty").Value)))
                                {
                                    List<MstType> issuedList = _viewModel.IssuedList.Where(x => x.Id.Equals(3)).ToList();
                                    if (issuedList != null && issuedList.Count > 0)
                                        bodyData.Issued = issuedList[0];
                                }
                                else if ((Convert.ToDecimal(xele.Attribute("ReqQty").Value) > 0) && (Convert.ToDecimal(xele.Attribute("ReqQty").Value) > Convert.ToDecimal(xele.Attribute("IssuedQty").Value)))
                                {
                                    List<MstType> issuedList = _viewModel.IssuedList.Where(x => x.Id.Equals(4)).ToList();
                                    if (issuedList != null && issuedList.Count > 0)
                                        bodyData.Issued = issuedList[0];
                                }
                                else
                                {
                                    List<MstType> issuedList = _viewModel.IssuedList.Where(x => x.Id.Equals(1)).ToList();
                                    if (issuedList != null && issuedList.Count > 0)
                                        bodyData.Issued = issuedList[0];
                                }
                            }
                        }
                    }
                    else
                    {
                        if (xele.Attribute("ReqQty") != null && xele.Attribute("IssuedQty") != null)
                        {
                            if ((Convert.ToDecimal(xele.Attribute("ReqQty").Value) > 0) && (Convert.ToDecimal(xele.Attribute("ReqQty").Value) <= Convert.ToDecimal(xele.Attribute("IssuedQty").Value)))
                            {
                                List<MstType> issuedList = _viewModel.IssuedList.Where(x => x.Id.Equals(3)).ToList();
                                if (issuedList != null && issuedList.Count > 0)
                                    bodyData.Issued = issuedList[0];
                            }
                            else if ((Convert.ToDecimal(xele.Attribute("ReqQty").Value) > 0) && (Convert.ToDecimal(xele.Attribute("ReqQty").Value) > Convert.ToDecimal(xele.Attribute("IssuedQty").Value)))
                            {
                                List<MstType> issuedList = _viewModel.IssuedList.Where(x => x.Id.Equals(2)).ToList();
                                if (issuedList != null && issuedList.Count > 0)
                                    bodyData.Issued = issuedList[0];
                            }
                            else
                            {
                                List<MstType> issuedList = _viewModel.IssuedList.Where(x => x.Id.Equals(1)).ToList();
                                if (issuedList != null && issuedList.Count > 0)
                                    bodyData.Issued = issuedList[0];
                            }
                        }
                    }
                    // Index is the "sequence.level.node" text that the rejected-branch filter,
                    // StagesExecutionValidation and DisableStatusColumns match on. It is stored
                    // exactly as the server sent it.
                    if (xele.Attribute("Index") != null)
                        bodyData.Index = xele.Attribute("Index").Value;
                    if (xele.Attribute("PendingId") != null)
                        bodyData.PendingId = xele.Attribute("PendingId").Value;
                    if (xele.Attribute("PlanningVNo") != null)
                        bodyData.PlanningVNo = xele.Attribute("PlanningVNo").Value;
                    // The loaded RejectedQty is what ValidTransaction compares with the size
                    // quantities, and ReplanningAutoGenerationProcess requires it to be above 0.
                    if (xele.Attribute("RejectedQty") != null)
                        bodyData.RejectedQty = Convert.ToDecimal(xele.Attribute("RejectedQty").Value);

                    // Each stage element carries size rows two levels down. They become this row's
                    // size-wise pending quantities.
                    if (xele.HasElements)
                    {
                        foreach (XElement swqXele in xele.Elements().Elements())
                        {
                            // The row's size set is looked up again for each size element, so the
                            // row ends with the size set of its last size element.
                            if (swqXele.Attribute("SizeSetId") != null)
                                bodyData.SizeSet = lh.GetMasterDataFromDataBaseUsingMstId(swqXele.Attribute("SizeSetId").Value);
                            // The header size set ends as the one from the last size element read.
                            if (swqXele.Attribute("SizeSetId") != null)
                                _viewModel._headerData.SizeSet = lh.GetMasterDataFromDataBaseUsingMstId(swqXele.Attribute("SizeSetId").Value);

                            ProductsSizeWiseQtyData sizesData = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());

                            if (swqXele.Attribute("ProductId") != null)
                                sizesData.Product = lh.GetMasterDataFromDataBaseUsingMstId(swqXele.Attribute("ProductId").Value);
                            // In the size rows, the server's Qty becomes PendingQty and
                            // PendingBalanceQty becomes PendingBalQty. btnOk_Click later refuses
                            // any size whose entered Qty is above its PendingBalQty.
                            if (swqXele.Attribute("Qty") != null)
                                sizesData.PendingQty = Convert.ToDecimal(swqXele.Attribute("Qty").Value);
                            if (swqXele.Attribute("PendingBalanceQty") != null)
                                sizesData.PendingBalQty = Convert.ToDecimal(swqXele.Attribute("PendingBalanceQty").Value);
                            if (swqXele.Attribute("SizeId") != null)
                                sizesData.Size = lh.GetMasterDataFromDataBaseUsingMstId(swqXele.Attribute("SizeId").Value);
                            if (swqXele.Attribute("RNo") != null)
                                sizesData.AgainstRNo = Convert.ToInt32(swqXele.Attribute("RNo").Value);

                            // The row PendingId is parsed as a number for every size. A stage with
                            // size elements must therefore carry a numeric PendingId.
                            sizesData.PendingId = Convert.ToInt64(bodyData.PendingId);

                            bodyData.SizesDataSource.Add(sizesData);
                        }

                        // Header sizes are filled only while the header list is empty, so they
                        // come from the first stage that has size elements. Barcode generation and
                        // printing use this header list.
                        if (_viewModel._headerData.SizesDataSource != null && _viewModel._headerData.SizesDataSource.Count == 0)
                        {
                            foreach (XElement swqXele in xele.Elements().Elements())
                            {
                                ProductsSizeWiseQtyData sizesData = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());

                                if (swqXele.Attribute("ProductId") != null)
                                    sizesData.Product = lh.GetMasterDataFromDataBaseUsingMstId(swqXele.Attribute("ProductId").Value);
                                if (swqXele.Attribute("Qty") != null)
                                    sizesData.PendingQty = Convert.ToDecimal(swqXele.Attribute("Qty").Value);
                                if (swqXele.Attribute("PendingBalanceQty") != null)
                                    sizesData.PendingBalQty = Convert.ToDecimal(swqXele.Attribute("PendingBalanceQty").Value);
                                if (swqXele.Attribute("SizeId") != null)
                                    sizesData.Size = lh.GetMasterDataFromDataBaseUsingMstId(swqXele.Attribute("SizeId").Value);
                                if (swqXele.Attribute("RNo") != null)
                                    sizesData.AgainstRNo = Convert.ToInt32(swqXele.Attribute("RNo").Value);

                                sizesData.PendingId = Convert.ToInt64(bodyData.PendingId);

                                _viewModel._headerData.SizesDataSource.Add(sizesData);
                            }
                        }
                    }
                    // Rows are added in the order of the result. That order gives the grid row
                    // index DisableStatusColumns uses to find each row's container.
                    _viewModel._bodyDataSource.Add(bodyData);
                }
                // The rejected-branch filter must run before DoStagesExecution, because the
                // enabling rules are computed from the rows that remain.
                GetOnlyIndexListofDependentStagesOfRejectedStageIndex();
                DoStagesExecution();
            }
            else
            {
                msh.MessageBox(MessageType.Message, "All Stages Executed or Barcode invalid.");
            }
        }

        /// <summary>
        /// Keeps only the branch of the rejected stage. Rows with the same sequence as
        /// RejectedStageIndex but a different level are removed from the body. Example: rejected
        /// 2.1.3 removes 2.2.1 and 2.3.4, and keeps 2.1.x and every 1.x.x row. If
        /// RejectedStageIndex has fewer than three parts, for example when nothing was rejected,
        /// the body is left unchanged.
        /// </summary>
        private void GetOnlyIndexListofDependentStagesOfRejectedStageIndex()
        {
            List<String[]> nodeList = new List<String[]>();
            List<string> removedIndexList = new List<string>();

            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                // An empty rejectedStageIndex splits into one empty part, so the count is 1 and
                // the filter is skipped. "2.1" splits into two parts and is skipped as well.
                string[] rejectedStageArray = rejectedStageIndex.Split('.');
                if (rejectedStageArray != null && rejectedStageArray.Count() > 2)
                {
                    // Every row needs an Index here, because Split on a null Index throws
                    // NullReferenceException.
                    List<string> indexList = _viewModel._bodyDataSource.Select(x => x.Index).ToList();
                    foreach (string str in indexList)
                    {
                        string[] nodeArray = str.Split('.');
                        // Indexes with fewer than three parts take no part in the comparison and
                        // are always kept.
                        if (nodeArray != null && nodeArray.Count() > 2)
                        {
                            nodeList.Add(nodeArray);
                        }
                    }
                    // Sequence and level are compared as numbers here, so "02.2.1" counts as
                    // sequence 2. A non-numeric sequence or level throws FormatException.
                    if (nodeList != null && nodeList.Count > 0)
                    {
                        // Only sequence and level are compared, so nodes on the rejected level
                        // stay whatever their node number is.
                        List<string[]> validNodeList = nodeList.Where(x => Convert.ToInt32(x[0]) == Convert.ToInt32(rejectedStageArray[0]) && (Convert.ToInt32(x[1]) != Convert.ToInt32(rejectedStageArray[1]))).ToList();
                        if (validNodeList != null && validNodeList.Count > 0)
                        {
                            foreach (string[] listArray in validNodeList)
                            {
                                string indexString = listArray[0] + "." + listArray[1] + "." + listArray[2];
                                removedIndexList.Add(indexString);
                            }
                        }
                    }

                    // Rows are copied in their current order, so the grid order and the row
                    // numbers of the remaining rows stay the same.
                    List<ProductionFENTAZAStagesExecutionBodyData> newBodyDataList = new List<ProductionFENTAZAStagesExecutionBodyData>();

                    foreach (ProductionFENTAZAStagesExecutionBodyData itm in _viewModel._bodyDataSource)
                    {
                        if (!removedIndexList.Contains(itm.Index))
                        {
                            newBodyDataList.Add(itm);
                        }
                    }

                    // The observable collection is refilled in place so the grid, which is bound
                    // to this same instance, refreshes.
                    _viewModel._bodyDataSource.Clear();
                    foreach (ProductionFENTAZAStagesExecutionBodyData bodyData in newBodyDataList)
                    {
                        _viewModel._bodyDataSource.Add(bodyData);
                    }
                }
            }
        }

        private void DoStagesExecution()
        {
            List<ProductionFENTAZAStagesExecutionBodyData> validStartedList = GetValidStartedList();
            List<ProductionFENTAZAStagesExecutionBodyData> validStatusList = GetValidStatusList();
            // The three lists are: never started (Started == 0), started but not finished, and not
            // finished (Status == 0). Each is reduced to its first executable nodes, and those
            // decide which cells DisableStatusColumns leaves enabled.
            List<ProductionFENTAZAStagesExecutionBodyData> executionEligibleList = GetExecutionEligibleList();

            // Example: row 1.1.1 is started but not finished and row 1.1.2 is not started. The
            // three lists then give 1.1.2, 1.1.1 and 1.1.1. DisableStatusColumns enables the
            // Status side of 1.1.1. It disables the Started cell of 1.1.2, because 1.1.2 is not
            // the first open node of its level in the eligible list, so a level's next stage can
            // be started only after the earlier one is finished.
            List<string> startedValidationOutputStringList = StagesExecutionValidation(validStartedList);
            List<string> statusValidationOutputStringList = StagesExecutionValidation(validStatusList);
            List<string> eligibleValidationOutputStringList = StagesExecutionValidation(executionEligibleList);

            DisableStatusColumns(startedValidationOutputStringList, statusValidationOutputStringList, eligibleValidationOutputStringList);
        }

        private List<ProductionFENTAZAStagesExecutionBodyData> GetExecutionEligibleList()
        {
            List<ProductionFENTAZAStagesExecutionBodyData> validList = new List<ProductionFENTAZAStagesExecutionBodyData>();
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                validList = _viewModel._bodyDataSource.Where(x => x.Status == 0).ToList();
            }
            return validList;
        }

        private List<ProductionFENTAZAStagesExecutionBodyData> GetValidStartedList()
        {
            List<ProductionFENTAZAStagesExecutionBodyData> validList = new List<ProductionFENTAZAStagesExecutionBodyData>();
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                validList = _viewModel._bodyDataSource.Where(x => x.Started == 0).ToList();
            }
            return validList;
        }

        private List<ProductionFENTAZAStagesExecutionBodyData> GetValidStatusList()
        {
            List<ProductionFENTAZAStagesExecutionBodyData> validList = new List<ProductionFENTAZAStagesExecutionBodyData>();
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                validList = _viewModel._bodyDataSource.Where(x => x.Started == 1 && x.Status == 0).ToList();
            }
            return validList;
        }

        /// <summary>
        /// Indexes are "sequence.level.node" strings. From the rows given, only the lowest sequence
        /// number is kept. For each level in that sequence, the node with the smallest number is
        /// returned. Example: 1.1.2, 1.1.3, 1.2.1 and 2.1.1 give 1.1.2 and 1.2.1. Indexes with
        /// fewer than three parts are ignored. A non-numeric part throws in Convert.ToInt32.
        /// </summary>
        private List<string> StagesExecutionValidation(List<ProductionFENTAZAStagesExecutionBodyData> bodyList)
        {
            // For the lowest sequence, picks the first node of every level from the given body rows' indexes.
            List<string> outputStringList = new List<string>();

            List<string> indexList;
            List<string[]> nodeList1;
            List<string[]> nodeList2;

            if (bodyList != null && bodyList.Count > 0)
            {
                indexList = bodyList.Select(x => x.Index).ToList();

                nodeList1 = new List<string[]>();
                nodeList2 = new List<string[]>();

                foreach (string str in indexList)
                {
                    string[] nodeArray = str.Split('.');
                    if (nodeArray != null && nodeArray.Count() > 2)
                    {
                        nodeList1.Add(nodeArray);
                    }
                }

                if (nodeList1 != null && nodeList1.Count > 0)
                {
                    // Sequences are sorted by their numeric value but matched back as strings.
                    // "01" and "1" would therefore sort as equal and still compare as different.
                    List<string> sequenceList = nodeList1.OrderBy(x => Convert.ToInt32(x[0])).Select(x => x[0]).Distinct().ToList();
                    if (sequenceList != null && sequenceList.Count > 0)
                    {
                        // Rows of later sequences are ignored. With sequences 1 and 2 loaded, no
                        // node of sequence 2 is listed while any row of sequence 1 remains in the
                        // given list.
                        List<string[]> filteredNodeList = nodeList1.Where(x => x[0].Equals(sequenceList[0])).ToList();
                        if (filteredNodeList != null && filteredNodeList.Count > 0)
                        {
                            List<string> distinctLevelList = filteredNodeList.OrderBy(x => Convert.ToInt32(x[1])).Select(x => x[1]).Distinct().ToList();
                            if (distinctLevelList != null && distinctLevelList.Count > 0)
                            {
                                foreach (string levelNo in distinctLevelList)
                                {
                                    List<string[]> filtered = filteredNodeList.Where(x => x[1].Equals(levelNo)).ToList();
                                    if (filtered != null && filtered.Count > 0)
                                    {
                                        // Within a level, the numerically smallest node is the
                                        // next one to execute.
                                        List<string[]> finalNodeList = filtered.OrderBy(x => Convert.ToInt32(x[2])).ToList();
                                        if (finalNodeList != null && finalNodeList.Count > 0)
                                        {
                                            nodeList2.Add(finalNodeList[0]);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }

                // Arrays are turned back into index text from their first three parts only, so an
                // index with more parts comes back shortened.
                if (nodeList2 != null && nodeList2.Count > 0)
                {
                    foreach (string[] str in nodeList2)
                    {
                        if (str != null && str.Count() > 2)
                        {
                            string indexString = str[0] + "." + str[1] + "." + str[2];
                            outputStringList.Add(indexString);
                        }
                    }
                }
            }
            // A null or empty input gives an empty list. DisableStatusColumns then disables every
            // cell whose rule depends on that list.
            return outputStringList;
        }

        /// <summary>
        /// Locks the editable cells of each row by the index lists from StagesExecutionValidation.
        /// The cells are checked in the order of columnNoList, so depth 1 is Status, 2 is Started,
        /// 3 is Rejected Qty and 4 is SWQ. The Started cell stays enabled only for indexes in
        /// startedIndexList. The other three stay enabled only for indexes in statusIndexList. A
        /// cell that passes that test must also be in eligibleIndexList, and the row must not have
        /// the MaterialMissing issue status. A row that passes every check on a non-Started cell is
        /// marked IsStatusEnabled. Any passing cell marks the row IsStageValid, which saving and
        /// replanning later read.
        /// </summary>
        private void DisableStatusColumns(List<string> startedIndexList, List<string> statusIndexList, List<string> eligibleIndexList)
        {
            int rowIndex = 0;

            foreach (ProductionFENTAZAStagesExecutionBodyData itm in _viewModel._bodyDataSource)
            {
                if (rowIndex < _viewModel._bodyDataSource.Count())
                {
                    // Rows off screen may have no container because of virtualization. The layout
                    // is updated and the row is scrolled into view so a container exists before
                    // its cells are read.
                    DataGridRow datagridrow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowIndex);
                    if (datagridrow == null)
                    {
                        dgBody.UpdateLayout();
                        dgBody.ScrollIntoView(dgBody.Items[rowIndex]);
                        datagridrow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowIndex);
                    }

                    if (datagridrow != null)
                    {
                        // Cells sit under the row's DataGridCellsPresenter. If the template is not
                        // applied yet, scrolling to the first column forces it, and the search
                        // runs again.
                        DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(datagridrow);
                        if (presenter == null)
                        {
                            dgBody.ScrollIntoView(rowIndex, dgBody.Columns[0]);
                            presenter = GetVisualChild<DataGridCellsPresenter>(datagridrow);
                        }

                        if (presenter != null)
                        {
                            if (presenter.Items != null)
                            {
                                // The column positions are read from dgBody.Columns for each row,
                                // so they follow the columns' current positions in the grid.
                                List<int> columnNoList = new List<int>();

                                // The order of this list sets the depth numbers tested below.
                                // Reordering it changes which column each rule applies to.
                                columnNoList.Add(dgBody.Columns.IndexOf(dgtmpStatus));
                                columnNoList.Add(dgBody.Columns.IndexOf(dgtmpStarted));
                                columnNoList.Add(dgBody.Columns.IndexOf(dgtcRejectedQty));
                                columnNoList.Add(dgBody.Columns.IndexOf(dgtmpSWQ));

                                int depth = 0;

                                foreach (int colNo in columnNoList)
                                {
                                    depth++;

                                    // A column missing from the grid gives index -1, which finds
                                    // no cell, so no rule is applied for that column.
                                    DataGridCell dgCell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(colNo);

                                    if (dgCell != null)
                                    {
                                        // Depth 2 is the Started column. Only rows whose index is
                                        // the first open node of its level in startedIndexList may
                                        // be started.
                                        if (!(startedIndexList.Contains(itm.Index)) && (depth == 2))
                                        {
                                            dgCell.IsEnabled = false;
                                        }
                                        else if (!(statusIndexList.Contains(itm.Index)) && !(depth == 2))
                                        {
                                            dgCell.IsEnabled = false;
                                        }
                                        else if (!(eligibleIndexList.Contains(itm.Index)))
                                        {
                                            dgCell.IsEnabled = false;
                                        }
                                        else if (itm.Issued.Id == Convert.ToInt32(MIStatus.MaterialMissing))
                                        {
                                            dgCell.IsEnabled = false;
                                        }
                                        else
                                        {
                                            // IsStatusEnabled is set only from the Status,
                                            // Rejected Qty or SWQ cells, so it means "started and
                                            // may be finished". chbxStarted_Checked relies on
                                            // this.
                                            if (!(depth == 2))
                                            {
                                                itm.IsStatusEnabled = true;
                                            }
                                            itm.IsStageValid = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // rowIndex advances for every row, including rows whose container or presenter
                    // was not found, so it stays aligned with the collection order.
                    rowIndex++;
                }
            }
        }

        /// <summary>
        /// Depth-first search that returns the first descendant of type T, or null if there is
        /// none.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            // A parent with no visual children, such as a row whose template has not been applied
            // yet, gives null. DisableStatusColumns retries in that case.
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        #endregion

        #region ITransaction Members

        public int TransID { get; set; }
        public string TransName { get; set; }

        /// <summary>
        /// New vouchers go through save and existing ones through update. On success, the header
        /// barcodes are printed only when the Barcode button started this save. The screen and
        /// header sizes are then cleared for the next entry.
        /// </summary>
        public int SaveTransaction()
        {
            int result = 0;
            if (!editMode)
            {
                result = TransSaveProcess();
            }
            else
            {
                result = TransUpdateProcess(false);
            }
            // A result of 0 leaves everything on screen so the entry can be corrected. Nothing is
            // cleared, and barcodeGeneration and editMode keep their values.
            if (result > 0)
            {
                if (isBarcodeGenerate)
                {
                    // Printing reads BarcodePolicy.DoubleDesignPanel, so a barcode policy must be
                    // selected whenever the Barcode button is used with header sizes present.
                    if (_viewModel._headerData.SizesDataSource != null && _viewModel._headerData.SizesDataSource.Count > 0)
                    {
                        AssignBarcodeToHeaderData();
                        // The barcodes are fetched and printed before ClearingTheTransactionValues
                        // empties the header sizes.
                        new PrintHelper().BarcodeFileGenerationAndPrintProcessForProductionFENTAZA(_viewModel._headerData, _viewModel._headerData.SizesDataSource, _viewModel._headerData.BarcodePolicy.DoubleDesignPanel);
                    }
                }
                ClearingTheTransactionValues();
                // The transaction id is reset so that the next save reads a fresh one in
                // SaveProcess.
                _viewModel._transId = 0;
                _viewModel._headerData.SizesDataSource.Clear();
                barcodeGeneration = false;
                editMode = false;
            }
            return result;
        }

        /// <summary>
        /// SaveMechanism's bool becomes 1 for success and 0 otherwise. A save whose number parsed
        /// as 0 or less still gives 1, because only the parse decides.
        /// </summary>
        private int TransSaveProcess()
        {
            int result = 0;

            result = Convert.ToInt32(SaveMechanism());
            return result;
        }

        /// <summary>
        /// After a successful update, the last voucher display is rebuilt from _fmData and
        /// RefreshTransaction is called. printMode only decides which number PrintMechanism prints
        /// afterwards.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            int result = 0;
            result = Convert.ToInt32(UpdateMechanism(printMode));
            if (result > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the display text from _fmData, which SaveProcess updates after each numbered
        /// save.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #region Save

        /// <summary>
        /// Builds the Trans element for both save and update. Branch, Executive and VoucherType
        /// must be set, because their VoucherSeriesText is read. Of these, ValidTransaction checks
        /// only Branch.
        /// </summary>
        public XElement GetXElementForSave()
        {
            XElement xele = new XElement("Trans");
            VoucherHelper voucherHelper = new VoucherHelper();
            _voucherSeries = voucherHelper.GetAdvancedVoucherSeries(_fmData.MenuItemId
                                                                         , _viewModel._headerData.Date
                                                                         , _viewModel._headerData.Branch.VoucherSeriesText
                                                                         , string.Empty //suffix1
                                                                         , _viewModel._headerData.Executive.VoucherSeriesText //suffix2
                                                                         , _viewModel._headerData.VoucherType.VoucherSeriesText //suffix3
                                                                         , string.Empty
                                                                         , string.Empty
                                                                         , 0
                                                                         , _voucherSeries);

            // The voucher element is added only for a new voucher. An edit sends header and body
            // under the existing voucher.
            XElement voucherXele = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId);

            // The view model turns its header data, stage rows, product rows and barcode rows into
            // one element each. The procedure receives them in the order they are added below.
            XElement headerXele = _viewModel.GetHeaderDataXElement();
            XElement bodyXele = _viewModel.GetStagesExecutionDataXElement();
            XElement productXele = _viewModel.GetProductsDataXElementRowWise();
            XElement barcodeXele = _viewModel.GetBarcodesDataXElementRowWise();

            XElement instNoXele = new XElement("MaxInstNo");

            // MaxInstNoData is sent only when at least one header size has barcodes. Otherwise the
            // element stays an empty MaxInstNo.
            foreach (ProductsSizeWiseQtyData proSWQData in _viewModel._headerData.SizesDataSource)
            {
                if (proSWQData.BarcodesDataList != null && proSWQData.BarcodesDataList.Count > 0)
                {
                    instNoXele = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));
                }
            }

            // For an edit, the voucher element built above is not used, and only the other five
            // elements are sent.
            if (editMode)
            {
                xele.Add(headerXele, bodyXele, productXele, barcodeXele, instNoXele);
            }
            else
            {
                xele.Add(voucherXele, headerXele, bodyXele, productXele, barcodeXele, instNoXele);
            }
            return xele;
        }

        /// <summary>
        /// After barcode generation, the save goes ahead only if the barcode instance number is
        /// still the one read at generation. Otherwise it returns false without a message.
        /// </summary>
        private bool SaveMechanism()
        {
            bool result = false;

            // ValidTransaction shows its own message on failure, so a false here needs no message
            // of its own.
            if (ValidTransaction())
            {
                if (barcodeGeneration)
                {
                    // The instance number is read again at save time to detect barcodes generated
                    // elsewhere since the Generate click.
                    saveMaxBarcodeInstNo = new RalbeFen.Helpers.AccountBarcodeHelper().GetBarcodeInstNo();
                    if (saveMaxBarcodeInstNo == validateMaxBarcodeNo)
                    {
                        // Per-size barcode pending quantities are refreshed before the save XML is
                        // built.
                        RejectedQty();
                        result = SaveProcess();
                    }
                }
                else
                {
                    result = SaveProcess();
                }
            }
            return result;
        }

        /// <summary>
        /// The transaction id is the branch's latest plus one. It is read just before building the
        /// XML.
        /// </summary>
        private bool SaveProcess()
        {
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            XElement xele = GetXElementForSave();

            string outputXml = dch.GetResultFromDataBase(SPName.Proc_Save.ToString(), xele, TransType.Save.ToString());

            // Output that is not a number counts as failure and shows an error. A number of 0 or
            // less is a parsed success with no message and no replanning.
            saveResult = int.TryParse(outputXml, out voucherNo);

            if (saveResult && voucherNo > 0)
            {
                // Replanning runs only after the execution voucher has saved with a number.
                // LastVNo is overwritten with the execution voucher right after, so the screen
                // shows the execution number.
                ReplanningAutoGenerationProcess();

                msh.MessageBox(MessageType.Message, "Transaction saved successfully with VoucherNo " + _voucherSeries + " " + voucherNo.ToString());

                _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo.ToString();
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                // _fmData keeps the last series and number. SetColorToTheLastVoucherNo reads them
                // after an update.
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else if (saveResult && !(voucherNo > 0))
            {
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return saveResult;
        }

        /// <summary>
        /// Only rows that are finished, have rejects and passed the stage rules in
        /// DisableStatusColumns are replanned. Each such row gets its own replanning and damage
        /// posting.
        /// </summary>
        private void ReplanningAutoGenerationProcess()
        {
            // The flag must be exactly 1. Any other value skips replanning, the wasted-material
            // lookup and the damage posting entirely.
            if (_viewModel._headerData.ReplanningAutoGeneration == 1)
            {
                foreach (ProductionFENTAZAStagesExecutionBodyData bodyData in _viewModel._bodyDataSource)
                {
                    if (bodyData.Status == 1 && bodyData.RejectedQty > 0 && bodyData.IsStageValid)
                    {
                        // The row's planning number, sequence and full index are passed on. The
                        // sequence narrows the pending lookup, and the index decides which BOM
                        // lines stay in the replanning.
                        DoReplanningAutoGenerationProcess(bodyData.PlanningVNo, bodyData.Sequence, bodyData.Index);

                        // LastVNo is passed here, not the row's planning voucher.
                        // SaveMechanismForReplanning sets LastVNo to the replanning voucher it
                        // saved, so the order of these two calls decides which voucher's waste is
                        // read.
                        List<ProductionFENTAZAStagesExecutionBodyData> wastedRawMaterialsList = GetRawMaterialsWasted(_viewModel._headerData.LastVNo);

                        MoveWastedRawMaterialsToDamagesBins(wastedRawMaterialsList);
                    }
                }
            }
        }

        /// <summary>
        /// Asks for the damage bin of every distinct wasted product at the header location. It
        /// stores the bin on all rows of that product, then posts the stock ledger.
        /// </summary>
        private void MoveWastedRawMaterialsToDamagesBins(List<ProductionFENTAZAStagesExecutionBodyData> wastedRawMaterialsList)
        {
            XElement inputXele = new XElement("Products");
            if(wastedRawMaterialsList != null && wastedRawMaterialsList.Count > 0)
            {
                // Rows without a Product are left out of the lookup. Each product is asked for
                // once, even when several rows carry it.
                List<long> prodIdList = wastedRawMaterialsList.Where(x => x.Product != null).Select(x => x.Product.Id).Distinct().ToList();
                foreach (long prodId in prodIdList)
                {
                    // The header Location must be set. GetRawMaterialsWasted returns an empty list
                    // without it, which skips this block.
                    XElement proData = new XElement("ProductsData", new XAttribute("ProductId", prodId), new XAttribute("LocationId", _viewModel._headerData.Location.Id));
                    inputXele.Add(proData);
                }

                // The bin lookup uses the save procedure with the UPO type. An empty answer leaves
                // StorageBin unset on every row, and the posting that follows needs it.
                string outputXml = dch.GetResultFromDataBase(SPName.Proc_Save.ToString(), inputXele, TransType.UPO.ToString());

                if (!string.IsNullOrEmpty(outputXml))
                {
                    XElement outputXele = XElement.Parse(outputXml);
                    if (outputXele != null && outputXele.HasElements)
                    {
                        foreach (XElement xele in outputXele.Elements())
                        {
                            if(xele.Attribute("ProductId") != null)
                            {
                                // Products are matched by comparing the id's text with the
                                // returned attribute text, so the answer must write ids in the
                                // same number format.
                                List<ProductionFENTAZAStagesExecutionBodyData> filteredList = wastedRawMaterialsList.Where(x => x.Product != null && x.Product.Id.ToString().Equals(xele.Attribute("ProductId").Value)).ToList();
                                if(filteredList != null && filteredList.Count > 0)
                                {
                                    foreach (ProductionFENTAZAStagesExecutionBodyData itm in filteredList)
                                    {
                                        // Every returned element with a ProductId must also carry
                                        // BinId.
                                        itm.StorageBin = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("BinId").Value);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The posting is sent even for an empty list. In that case the StockLedger element has
            // no children.
            StockledgerPostingToDamagesBin(wastedRawMaterialsList);
        }

        /// <summary>
        /// Builds one stock ledger line per size of each wasted material, or one line for the whole
        /// RejectedQty when it has no sizes. i is the row number, shared by all size lines of one
        /// material. Each material needs Product and a StorageBin from the bin lookup, otherwise
        /// this throws.
        /// </summary>
        private void StockledgerPostingToDamagesBin(List<ProductionFENTAZAStagesExecutionBodyData> wastedRawMaterialsList)
        {
            XElement xele = new XElement("StockLedger");
            int i = 0;
            // Example: a first material with sizes S and M and a second material with no sizes
            // give three ledger lines, numbered 1, 1 and 2.
            foreach (ProductionFENTAZAStagesExecutionBodyData bd in wastedRawMaterialsList)
            {
                i++;
                if (bd.SizesDataSource != null && bd.SizesDataSource.Count > 0)
                {
                    foreach (ProductsSizeWiseQtyData swData in bd.SizesDataSource)
                    {
                        // Sized lines post the allocated qty per size with the size id. Unsized
                        // lines post RejectedQty with size 0.
                        XElement stockLedgerXele = new VoucherDataHelper().GetStockLedgerDataXElementForProduction
                            (_viewModel._menuItemId, _viewModel._transId, i, _viewModel._headerData.DateAsyyyyMMdd,
                             _viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, bd.Product.Id, swData.AllocatedQty,
                             0, 0, 0, swData.Size.Id, 0, bd.StorageBin.Id, 0, string.Empty, 0);

                        xele.Add(stockLedgerXele);
                    }
                }
                else
                {
                    XElement stockLedgerXele = new VoucherDataHelper().GetStockLedgerDataXElementForProduction
                            (_viewModel._menuItemId, _viewModel._transId, i, _viewModel._headerData.DateAsyyyyMMdd,
                             _viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, bd.Product.Id, bd.RejectedQty,
                             0, 0, 0, 0, 0, bd.StorageBin.Id, 0, string.Empty, 0);

                    xele.Add(stockLedgerXele);
                }
            }
            string output = new DataConnHelper().GetResultFromDataBase(SPName.Proc_Report.ToString(), xele, TransType.StockledgerPostingToDamages.ToString());
        }

        /// <summary>
        /// Asks for the raw materials wasted for the given voucher at the header location. Each raw
        /// material is returned as a body row whose RejectedQty holds the pending quantity. Without
        /// a valid location, the result is an empty list.
        /// </summary>
        private List<ProductionFENTAZAStagesExecutionBodyData> GetRawMaterialsWasted(string planningVNo)
        {
            List<ProductionFENTAZAStagesExecutionBodyData> wastedRawMaterialsList = new List<ProductionFENTAZAStagesExecutionBodyData>();
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                XElement inputXele = new XElement("PendingVouchersData",
                    new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductionFENTAZAStagesExecution)),
                    new XAttribute("MIForProductionMenuItemId", Convert.ToInt32(MenuItemId.MaterialIssueForProductionFENTAZA)),
                    new XAttribute("ReplanningMenuItemId", Convert.ToInt32(MenuItemId.ProductionFENTAZAReplanning)),
                     new XAttribute("LocationId", _viewModel._headerData.Location.Id)
                    );

                XElement vouXele = new XElement("VoucherData",
                    new XAttribute("VoucherNo", planningVNo));

                inputXele.Add(vouXele);

                // The request goes through PendingsHelper to the production procedure with the
                // MaterialWasted type. A null answer shows a message and the method returns an
                // empty list.
                XElement productsDataXele = new PendingsHelper().GetProductsXElementByGivenPendingsXElement(inputXele, SPName.Proc_ProductionFENTAZA, TransType.MaterialWasted);

                if (productsDataXele != null)
                {
                    // isReplanning is not reset per element. A material without the attribute
                    // reuses the value of the element before it.
                    int isReplanning = 0;
                    foreach (XElement xele in productsDataXele.Elements())
                    {
                        ProductionFENTAZAStagesExecutionBodyData bodyData = new ProductionFENTAZAStagesExecutionBodyData();
                        // The raw material becomes the row's Product, so the later bin lookup and
                        // the ledger lines are per raw material, not per finished product.
                        if (xele.Attribute("RawMaterialId") != null)
                            bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("RawMaterialId").Value);
                        if (xele.Attribute("PendingId") != null)
                            bodyData.PendingId = xele.Attribute("PendingId").Value;
                        if (xele.Attribute("PendingQty") != null)
                            bodyData.RejectedQty = Convert.ToDecimal(xele.Attribute("PendingQty").Value);
                        if (xele.Attribute("StageId") != null)
                            bodyData.Stage = lh.GetCommonMstData(xele.Attribute("StageId").Value);

                        if (xele.Attribute("IsReplanning") != null)
                            isReplanning = Convert.ToInt32(xele.Attribute("IsReplanning").Value);

                        // Percentage must be present, otherwise this throws. Convert.ToInt64 on a
                        // decimal rounds to the nearest value, so 0.6 and 1.4 also count as 1 here
                        // and get a size-wise split.
                        if (Convert.ToInt64(Convert.ToDecimal(xele.Attribute("Percentage").Value)) == 1)
                            SWRWindowFilling(bodyData, isReplanning);

                        wastedRawMaterialsList.Add(bodyData);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please Select the Planning Voucher Properly.");
                }
            }
            return wastedRawMaterialsList;

        }

        /// <summary>
        /// Loads the size-wise split of a wasted raw material. On a replanning pending,
        /// PendingBalQty is each size's share of the total product qty, and AllocatedQty is
        /// ProductQty times that share. Example: sizes with ProductQty 4 and 8 and Qty 6 give a
        /// total of 12. The first size gets share 6/12 = 0.5 and an allocated 2. Otherwise the raw
        /// material qty comes back directly as AllocatedQty.
        /// </summary>
        private void SWRWindowFilling(ProductionFENTAZAStagesExecutionBodyData data, int isreplanning)
        {
            // The request carries the wasted row's PendingId and the replanning flag read from its
            // element, under this screen's fixed menu id.
            XElement swrXele = new XElement("SWR",
                new XElement("SWRData",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionFENTAZAStagesExecution)),
                    new XAttribute("PendingId", data.PendingId),
                    new XAttribute("IsReplanning", isreplanning)));

            DataConnHelper dch = new DataConnHelper();

            // The SWR request goes through the save procedure. An empty answer leaves the row
            // without sizes, and StockledgerPostingToDamagesBin then posts its whole RejectedQty
            // as one unsized line.
            string output = dch.GetResultFromDataBase(SPName.Proc_Save.ToString(), swrXele, TransType.SWR.ToString());

            if (!string.IsNullOrEmpty(output))
            {
                XElement xele = XElement.Parse(output);
                // The total is summed over all returned elements before the loop, so every share
                // uses the same denominator.
                decimal productQty = xele.Elements().Where(x => x.Attribute("ProductQty") != null).Sum(x => Convert.ToDecimal(x.Attribute("ProductQty").Value));

                foreach (XElement element in xele.Elements())
                {
                    ProductsSizeWiseQtyData sizesData = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());

                    // Every returned element needs SizeId. The replanning path also needs
                    // ProductQty and Qty on every element, and the other path needs
                    // RawMaterialQty, ProductQty and Qty.
                    sizesData.Size = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("SizeId").Value);
                    if (isreplanning == 1)
                    {
                        sizesData.PendingQty = Convert.ToDecimal(element.Attribute("ProductQty").Value);
                        // A zero total skips the division and avoids DivideByZeroException.
                        if (productQty > 0)
                            sizesData.PendingBalQty = Convert.ToDecimal(element.Attribute("Qty").Value) / productQty;
                        sizesData.AllocatedQty = sizesData.PendingQty * sizesData.PendingBalQty;
                    }
                    else
                    {
                        sizesData.AllocatedQty = Convert.ToDecimal(element.Attribute("RawMaterialQty").Value);
                        sizesData.PendingQty = Convert.ToDecimal(element.Attribute("ProductQty").Value);
                        sizesData.PendingBalQty = Convert.ToDecimal(element.Attribute("Qty").Value);
                    }
                    data.SizesDataSource.Add(sizesData);
                }
            }
        }

        /// <summary>
        /// Loads the pending sales-order lines of this planning voucher and stage sequence, and
        /// builds replanning rows from them. It trims their BOM to the branch of the rejected
        /// index, then saves one replanning voucher per selected row.
        /// </summary>
        private void DoReplanningAutoGenerationProcess(string planningVNo, int sequence, string index)
        {
            List<ProductionFENTAZAProductionBodyData> replanningBodyDataSource = new List<ProductionFENTAZAProductionBodyData>();
            List<ProductionFENTAZAProductionBodyData> replanningBOMBodyDataSource = new List<ProductionFENTAZAProductionBodyData>();
            PendingsHelper ph = new PendingsHelper();

            #region SI
            // The lookup asks for the sales order pendings of this planning number and stage
            // sequence. It also sends the production, replanning and stage-execution menu ids and
            // the stage master type.
            XElement pendingVouchersXele = new XElement("PendingVouchersData",
                                                new XAttribute("VoucherNo", planningVNo),
                                                new XAttribute("Sequence", sequence),
                                                new XAttribute("SOMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesOrderForProductionFENTAZA)),
                                                new XAttribute("SEMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductionFENTAZAProduction)),
                                                new XAttribute("ReplanningMenuItemId", Convert.ToInt32(MenuItemId.ProductionFENTAZAReplanning)),
                                                new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Stage)),
                                                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionFENTAZAStagesExecution)));

            string pendingVouchersOutputXml = dch.GetResultFromDataBase(SPName.Proc_ProductionFENTAZA.ToString(), pendingVouchersXele, TransType.PendingVouchersSI.ToString());
            if (!string.IsNullOrEmpty(pendingVouchersOutputXml))
            {
                XElement productsXele = XElement.Parse(pendingVouchersOutputXml);

                BodyFillingValuesForSI(productsXele, replanningBodyDataSource, replanningBOMBodyDataSource, index);
            }
            #endregion

            // This runs even when the lookup returned nothing. Both lists are then empty and no
            // voucher is saved, but the replanning transaction id and pending id are still read.
            SaveMechanismForReplanning(replanningBodyDataSource, replanningBOMBodyDataSource);
        }

        /// <summary>
        /// Groups the pending lines by BeatId into one product row per group. Quantities are summed
        /// over the group, and everything else comes from its first line. ProductId, UnitId,
        /// ColorId, CF, Rate and LineInfo must be present on that first line.
        /// </summary>
        public void BodyFillingValuesForSI(XElement productsXEle,
                                                                     List<ProductionFENTAZAProductionBodyData> replanningBodyDataSource,
                                                                     List<ProductionFENTAZAProductionBodyData> replanningBOMBodyDataSource,
                                                                                                                                     string index)
        {
            if (productsXEle != null && productsXEle.HasElements)
            {
                // Lines without BeatId are skipped. A result in which no line has one produces no
                // rows at all, not even the trailing empty row.
                List<string> beatIdList = productsXEle.Elements().Where(x => x.Attribute("BeatId") != null).Select(x => x.Attribute("BeatId").Value).Distinct().ToList();
                if (beatIdList != null && beatIdList.Count > 0)
                {
                    foreach (string beatId in beatIdList)
                    {
                        List<XElement> filteredBeatIdList = productsXEle.Elements().Where(x => x.Attribute("BeatId") != null && x.Attribute("BeatId").Value.Equals(beatId)).ToList();
                        if (filteredBeatIdList != null && filteredBeatIdList.Count > 0)
                        {

                            // One replanning product row is built for the whole BeatId group.
                            ProductionFENTAZAProductionBodyData data0 = new ProductionFENTAZAProductionBodyData(new ProductionFENTAZAProductionViewModel((int)TalleTor.LandevelEnums.MenuItemId.ProductionFENTAZAStagesExecution));

                            #region BODY DATA

                            if (filteredBeatIdList[0].Attribute("PendingVNo") != null)
                                data0.PlanningVNo = filteredBeatIdList[0].Attribute("PendingVNo").Value;
                            if (filteredBeatIdList[0].Attribute("SalesOrderTransId") != null)
                                data0.SalesOrderTransId = Convert.ToInt64(filteredBeatIdList[0].Attribute("SalesOrderTransId").Value);

                            if (filteredBeatIdList[0].Attribute("RNo") != null)
                                data0.AgainestRNo = Convert.ToInt32(filteredBeatIdList[0].Attribute("RNo").Value);

                            data0.Product = lh.GetMasterDataFromDataBaseUsingMstId(filteredBeatIdList[0].Attribute("ProductId").Value);
                            data0.Unit = lh.GetCommonMstData(filteredBeatIdList[0].Attribute("UnitId").Value);
                            data0.Color = lh.GetCommonMstData(filteredBeatIdList[0].Attribute("ColorId").Value);
                            data0.CF = Convert.ToDecimal(filteredBeatIdList[0].Attribute("CF").Value);
                            if (filteredBeatIdList[0].Attribute("PendingVNo") != null)
                            {
                                data0.PendingOrderVNo = filteredBeatIdList[0].Attribute("PendingVNo").Value;
                            }
                            if (filteredBeatIdList[0].Attribute("PendingVNoDate") != null)
                            {
                                data0.PendingOrderDate = filteredBeatIdList[0].Attribute("PendingVNoDate").Value;
                            }
                            if (filteredBeatIdList[0].Attribute("RefBillNo") != null)
                            {
                                data0.PendingOrderRefBillNo = filteredBeatIdList[0].Attribute("RefBillNo").Value;
                            }
                            if (filteredBeatIdList[0].Attribute("RefBillDate") != null)
                            {
                                data0.PendingOrderRefBillDate = filteredBeatIdList[0].Attribute("RefBillDate").Value;
                            }
                            if (filteredBeatIdList[0].Attribute("BranchId") != null)
                            {
                                data0.Branch = lh.GetMasterDataFromDataBaseUsingMstId(filteredBeatIdList[0].Attribute("BranchId").Value);
                            }
                            if (filteredBeatIdList[0].Attribute("LocationId") != null)
                            {
                                data0.Location = lh.GetMasterDataFromDataBaseUsingMstId(filteredBeatIdList[0].Attribute("LocationId").Value);
                            }
                            if (filteredBeatIdList[0].Attribute("PartyId") != null)
                            {
                                data0.Party = lh.GetMasterDataFromDataBaseUsingMstId(filteredBeatIdList[0].Attribute("PartyId").Value);
                            }
                            // In this result, BEDRate carries the pack count, AreaId the
                            // packs-wise flag and RouteId the size set.
                            if (filteredBeatIdList[0].Attribute("BEDRate") != null)
                                data0.NoofPacks = Convert.ToDecimal(filteredBeatIdList[0].Attribute("BEDRate").Value);

                            if (filteredBeatIdList[0].Attribute("AreaId") != null)
                                data0.IsPacksWiseOrder = Convert.ToInt64(filteredBeatIdList[0].Attribute("AreaId").Value);

                            if (filteredBeatIdList[0].Attribute("PendingQty") != null)
                            {
                                // The quantity is summed over every line of the group that has the
                                // attribute, and lines without it add nothing. Example: PendingQty
                                // 30 and 70 on two lines give 100.
                                data0.PendingQty = filteredBeatIdList.Where(x => x.Attribute("PendingQty") != null).Sum(x => Convert.ToDecimal(x.Attribute("PendingQty").Value));
                            }

                            if (filteredBeatIdList[0].Attribute("PendingBalanceQty") != null)
                            {
                                data0.PendingBalanceQty = filteredBeatIdList.Where(x => x.Attribute("PendingBalanceQty") != null).Sum(x => Convert.ToDecimal(x.Attribute("PendingBalanceQty").Value));
                            }

                            if (filteredBeatIdList[0].Attribute("RouteId") != null)
                            {
                                data0.SizeSet = lh.GetCommonMstData(filteredBeatIdList[0].Attribute("RouteId").Value);
                            }
                            // The remaining balance is replanned when there is one. Example:
                            // pending 100 with balance 40 gives Qty 40. Only with no balance does
                            // the summed ordered Qty apply.
                            if (data0.PendingBalanceQty > 0)
                            {
                                data0.Qty = data0.PendingBalanceQty;
                                data0.QtyInBase = data0.PendingBalanceQty;
                            }
                            else
                            {
                                data0.Qty = filteredBeatIdList.Where(x => x.Attribute("Qty") != null).Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value));
                                data0.QtyInBase = filteredBeatIdList.Where(x => x.Attribute("QtyInBase") != null).Sum(x => Convert.ToDecimal(x.Attribute("QtyInBase").Value));
                            }
                            // Rate and LineInfo come from the first line only, while Gross and
                            // AssVal are summed over the group like the quantities.
                            data0.Rate = Convert.ToDecimal(filteredBeatIdList[0].Attribute("Rate").Value);
                            data0.Gross = filteredBeatIdList.Where(x => x.Attribute("Gross") != null).Sum(x => Convert.ToDecimal(x.Attribute("Gross").Value));
                            data0.AssVal = filteredBeatIdList.Where(x => x.Attribute("AssVal") != null).Sum(x => Convert.ToDecimal(x.Attribute("AssVal").Value));
                            data0.LineInfo = filteredBeatIdList[0].Attribute("LineInfo").Value;
                            #endregion

                            #region SIZEWISE QTY DATA
                            // Every line of the group becomes a size candidate keyed by its
                            // SizeId, and only sizes with a balance are kept.
                            foreach (XElement xele in filteredBeatIdList)
                            {
                                ProductsSizeWiseQtyData sizesData = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());

                                if (xele.Attribute("SizeId") != null)
                                    sizesData.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                                if (xele.Attribute("RNo") != null)
                                    sizesData.AgainstRNo = Convert.ToInt32(xele.Attribute("RNo").Value);
                                if (xele.Attribute("PendingId") != null)
                                    sizesData.PendingId = Convert.ToInt64(xele.Attribute("PendingId").Value);
                                if (xele.Attribute("PendingQty") != null)
                                    sizesData.PendingQty = Convert.ToDecimal(xele.Attribute("PendingQty").Value);
                                if (xele.Attribute("PendingBalanceQty") != null)
                                    sizesData.PendingBalQty = Convert.ToDecimal(xele.Attribute("PendingBalanceQty").Value);
                                if (xele.Attribute("RNo") != null)
                                    sizesData.AgainstRNo = Convert.ToInt32(xele.Attribute("RNo").Value);

                                // A size is merged only when it still has a balance. Lines of the
                                // same size id are added together, so two 3-piece lines of size M
                                // give 6.
                                if (sizesData.PendingBalQty > 0)
                                {
                                    sizesData.Qty = sizesData.PendingBalQty;
                                }
                                else
                                {
                                    // A line with no balance must carry a Qty attribute. Its value
                                    // is read here, but the size is not added below, because only
                                    // sizes with a balance are merged.
                                    sizesData.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                                }

                                if (sizesData.PendingBalQty > 0)
                                {
                                    if (data0.SizesDataSource != null && data0.SizesDataSource.Count > 0)
                                    {
                                        // Merging compares Size.Id, so every line that reaches
                                        // here needs a SizeId once the group already holds a size.
                                        List<ProductsSizeWiseQtyData> filteredSWQDataList = data0.SizesDataSource.Where(x => x.Size.Id.Equals(sizesData.Size.Id)).ToList();
                                        if (filteredSWQDataList != null && filteredSWQDataList.Count > 0)
                                        {
                                            filteredSWQDataList[0].Qty = filteredSWQDataList[0].Qty + sizesData.Qty;
                                            filteredSWQDataList[0].PendingQty = filteredSWQDataList[0].PendingQty + sizesData.PendingQty;
                                            filteredSWQDataList[0].PendingBalQty = filteredSWQDataList[0].PendingBalQty + sizesData.PendingBalQty;
                                        }
                                        else
                                        {
                                            data0.SizesDataSource.Add(sizesData);
                                        }
                                    }
                                    else
                                    {
                                        data0.SizesDataSource.Add(sizesData);
                                    }
                                }
                            }
                            #endregion

                            // Only groups with an open balance become replanning rows. Groups
                            // without one are dropped, BOM included.
                            if(data0.PendingBalanceQty > 0)
                            {
                                // A group whose first line has no child elements gets no BOM rows,
                                // but its product row is still added and saved.
                                if (filteredBeatIdList[0].HasElements)
                                {
                                    // BOM lines sit two levels below the group's first line. Only
                                    // those whose index survives GetValidIndexList are copied.
                                    List<string> indexList = filteredBeatIdList[0].Elements().Elements().Where(x => x.Attribute("Index") != null).Select(x => x.Attribute("Index").Value).ToList();
                                    if (indexList != null && indexList.Count > 0)
                                    {
                                        // The rejected stage index comes down from the execution
                                        // row and decides which BOM indexes are kept.
                                        List<string> validIndexList = GetValidIndexList(index, indexList);
                                        if (validIndexList != null && validIndexList.Count > 0)
                                        {
                                            foreach (XElement xele in filteredBeatIdList[0].Elements().Elements())
                                            {

                                                if (xele.Attribute("Index") != null && validIndexList.Contains(xele.Attribute("Index").Value))
                                                {
                                                    ProductionFENTAZAProductionBodyData bomData = new ProductionFENTAZAProductionBodyData(new ProductionFENTAZAProductionViewModel((int)TalleTor.LandevelEnums.MenuItemId.ProductionFENTAZAStagesExecution));

                                                    if (xele.Attribute("MstId") != null)
                                                        bomData.FinishedProductId = Convert.ToInt64(xele.Attribute("MstId").Value);
                                                    if (xele.Attribute("RawMaterialId") != null)
                                                        bomData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("RawMaterialId").Value);
                                                    if (xele.Attribute("CategoryId") != null)
                                                        bomData.Category = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("CategoryId").Value);
                                                    if (xele.Attribute("StageId") != null)
                                                        bomData.Stage = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("StageId").Value);
                                                    if (xele.Attribute("UnitId") != null)
                                                        bomData.Unit = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("UnitId").Value);
                                                    if (xele.Attribute("IsMasterBatch") != null)
                                                        bomData.IsMasterBatch = Convert.ToInt32(xele.Attribute("IsMasterBatch").Value);
                                                    // Percentage becomes IsSWR through Convert.ToInt32,
                                                    // which rounds halves to the even number. For
                                                    // example, 1.5 gives 2 and 0.5 gives 0.
                                                    if (xele.Attribute("Percentage") != null)
                                                        bomData.IsSWR = Convert.ToInt32(Convert.ToDecimal(xele.Attribute("Percentage").Value));
                                                    // BOM qty is the per-piece qty times the replanned
                                                    // balance. Example: 0.25 per piece for 40 pieces
                                                    // gives 10.
                                                    if (xele.Attribute("Qty") != null)
                                                        bomData.Qty = data0.PendingBalanceQty * Convert.ToDecimal(xele.Attribute("Qty").Value);

                                                    replanningBOMBodyDataSource.Add(bomData);
                                                }
                                            }
                                        }
                                    }
                                }

                                // Select marks the row for SaveMechanismForReplanning, which saves
                                // only rows with Select == 1.
                                data0.Select = 1;

                                replanningBodyDataSource.Add(data0);
                            }
                        }
                    }

                    // A trailing empty row is appended whenever any BeatId exists. Saving skips it
                    // unless its Select is 1.
                    replanningBodyDataSource.Add(new ProductionFENTAZAProductionBodyData(new ProductionFENTAZAProductionViewModel((int)TalleTor.LandevelEnums.MenuItemId.ProductionFENTAZAStagesExecution)));
                }
            }
        }

        /// <summary>
        /// Returns the BOM indexes that stay in the replanning. Within the sequence of the given
        /// index, it drops every node on another level and every node numbered after the given node
        /// on any level. Other sequences are kept. Example: for 2.1.2 with 2.1.1, 2.1.3, 2.2.1 and
        /// 1.1.5, the nodes 2.2.1 and 2.1.3 are dropped and 2.1.1 and 1.1.5 are returned. If the
        /// given index has fewer than three parts, nothing is dropped.
        /// </summary>
        private List<string> GetValidIndexList(string index, List<string> bodyIndexList)
        {
            List<string> invalidIndexOutputList = new List<string>();
            List<string> retIndexList = new List<string>();

            if (bodyIndexList != null && bodyIndexList.Count > 0)
            {
                List<string> indexList = bodyIndexList.ToList();

                List<string[]> nodeList1 = new List<string[]>();
                List<string[]> nodeList2 = new List<string[]>();

                string[] indexArray = index.Split('.');

                foreach (string str in indexList)
                {
                    string[] nodeArray = str.Split('.');
                    if (nodeArray != null && nodeArray.Count() > 2)
                    {
                        nodeList1.Add(nodeArray);
                    }
                }

                if (nodeList1 != null && nodeList1.Count > 0 && indexArray != null && indexArray.Count() > 2)
                {
                    // The sequence is matched as text while nodes are compared as numbers below,
                    // so "02.1.1" and "2.1.1" fall in different sequences here.
                    List<string[]> sequenceFilteredNodeList = nodeList1.Where(x => x[0].Equals(indexArray[0])).ToList();
                    if(sequenceFilteredNodeList != null && sequenceFilteredNodeList.Count > 0)
                    {
                        nodeList2 = sequenceFilteredNodeList.Where(x => x[1] != indexArray[1]).ToList();
                        if(nodeList2 != null && nodeList2.Count > 0)
                        {
                            // A node on another level can be added a second time here. This is
                            // harmless because the list is only used with Contains.
                            List<string[]> validList = sequenceFilteredNodeList.Where(x => Convert.ToInt32(x[2]) > Convert.ToInt32(indexArray[2])).ToList();
                            if(validList != null && validList.Count > 0)
                            {
                                nodeList2.AddRange(validList);
                            }
                        }
                        else if (nodeList2 != null)
                        {
                            // When every node of the sequence is on the given level, only later
                            // nodes are dropped. For 2.1.2 with 2.1.1 and 2.1.3, the result keeps
                            // 2.1.1 and drops 2.1.3.
                            List<string[]> validList = sequenceFilteredNodeList.Where(x => Convert.ToInt32(x[2]) > Convert.ToInt32(indexArray[2])).ToList();
                            if (validList != null && validList.Count > 0)
                            {
                                nodeList2.AddRange(validList);
                            }
                        }
                        else if (nodeList2 == null)
                        {
                            nodeList2 = sequenceFilteredNodeList.Where(x => Convert.ToInt32(x[2]) > Convert.ToInt32(indexArray[2])).ToList();
                        }
                    }
                }
                foreach (string[] resultArray in nodeList2)
                {
                    if (resultArray.Count() > 2)
                    {
                        string indexString = resultArray[0] + "." + resultArray[1] + "." + resultArray[2];
                        invalidIndexOutputList.Add(indexString);
                    }
                }

                // The comparison is on the original strings, so an index written with different
                // padding is not treated as dropped.
                foreach (string str1 in bodyIndexList)
                {
                    // The kept indexes are returned as the original strings in their input order,
                    // and duplicates in the input stay duplicated.
                    if (!(invalidIndexOutputList.Contains(str1)))
                    {
                        retIndexList.Add(str1);
                    }
                }
            }
            return retIndexList;
        }

        /// <summary>
        /// A new transaction id is taken once, as the branch's latest plus one, and shared by every
        /// replanning voucher saved in this call. The result and the LastVNo reflect the last
        /// selected row saved.
        /// </summary>
        private bool SaveMechanismForReplanning(List<ProductionFENTAZAProductionBodyData> replanningBodyDataSource, List<ProductionFENTAZAProductionBodyData> replanningBOMBodyDataSource)
        {
            bool result = false;
            
            _viewModel._replanningTransId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

            // The pending id is also read once per call and stored on the view model beside the
            // replanning transaction id.
            _viewModel._replanningPendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            XElement xele = new XElement("input");

            foreach (ProductionFENTAZAProductionBodyData data in replanningBodyDataSource)
            {
                if (data.Select == 1)
                {
                    // Each selected row builds its own Trans element. Building it also sets
                    // _replanningVoucherSeries from that row's planning number.
                    xele = GetXElementForSave(data, replanningBOMBodyDataSource);

                    string outputXml = dch.GetResultFromDataBase(SPName.Proc_Save.ToString(), xele, TransType.Save.ToString());

                    // The parsed number is kept in replanningVoucherNo. The next row's voucher
                    // element is built with this value.
                    result = int.TryParse(outputXml, out replanningVoucherNo);

                    // A failed parse or a number of 0 or less shows no message and leaves LastVNo
                    // unchanged. GetRawMaterialsWasted then reads the waste for whatever LastVNo
                    // held before.
                    if (result && replanningVoucherNo > 0)
                    {
                        msh.MessageBox(MessageType.Message, "Replanning saved successfully with VoucherNo " + _replanningVoucherSeries + " " + replanningVoucherNo.ToString());
                        _viewModel._headerData.LastVNo = _replanningVoucherSeries + " " + replanningVoucherNo.ToString();
                    }
                }
            }

            // With no selected row, the result stays false.
            return result;
        }

        private XElement GetXElementForSave(ProductionFENTAZAProductionBodyData data, List<ProductionFENTAZAProductionBodyData> replanningBOMBodyDataSource)
        {
            XElement xele = new XElement("Trans");

            // The replanning series is the planning voucher number plus "-". Example: P100 gives
            // "P100-".
            _replanningVoucherSeries = data.PlanningVNo + "-";

            // The voucher element always uses the stage-execution menu id and false for edit,
            // together with editedVoucherNo and the replanning transaction id.
            XElement voucherXele = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductionFENTAZAStagesExecution), _replanningVoucherSeries, replanningVoucherNo, editedVoucherNo, false, _viewModel._replanningTransId);

            XElement headerXele = _viewModel.GetHeaderDataXElement(data);
            XElement productXele = _viewModel.GetProductsDataXElementRowWiseForReplanning(data);
            // The BOM builder receives the row's product id and the whole BOM list, so every saved
            // row needs a Product.
            XElement BOMXele = _viewModel.GetBOMProductsDataXElementRowWise(data.Product.Id, replanningBOMBodyDataSource);
            XElement balanceXele = _viewModel.GetPendingBalanceDataXElementForProductionPlanning(data);
            // editMode is the execution screen's flag. It drops the voucher element from the
            // replanning save.
            if (editMode)
            {
                xele.Add(headerXele, productXele, balanceXele, BOMXele);
            }
            else
            {
                // The children are voucher, header, product, balance and BOM, in that order, which
                // differs from the order of the execution save.
                xele.Add(voucherXele, headerXele, productXele, balanceXele, BOMXele);
            }
            return xele;
        }

        private bool ValidationForTheBarcodeSaving()
        {
            foreach (ProductsSizeWiseQtyData swData in _viewModel._headerData.SizesDataSource)
            {
                if (swData.BarcodesDataList != null && swData.BarcodesDataList.Count > 0)
                {
                    saveMaxBarcodeInstNo = new RalbeFen.Helpers.AccountBarcodeHelper().GetBarcodeInstNo();
                    if (saveMaxBarcodeInstNo == validateMaxBarcodeNo)
                    {
                        validateBarcode = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return validateBarcode;
        }

        #endregion

        #region Update

        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            if (ValidTransaction())
            {
                // VoucherEditInsertionProcess is called before the update XML is built and sent,
                // and it has run even when the update then fails.
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.Proc_Edit.ToString());

                XElement xele = GetXElementForSave();
                string editResult = string.Empty;

                // The update uses the same Trans builder as a save. With editMode true, it leaves
                // the voucher element out.
                editResult = dch.GetResultFromDataBase(SPName.Proc_Edit.ToString(), xele, TransType.Update.ToString());
                // For an update, an empty result from the edit procedure means success.
                if (string.IsNullOrEmpty(editResult))
                {
                    // When printing, the printed number must be the edited voucher's, so the
                    // edited series and number are copied into the fields PrintMechanism reads.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    result = true;
                    // The transaction id is reset only when the update succeeds.
                    _viewModel._transId = 0;
                    msh.MessageBox(MessageType.Message, "Transaction '" + editedVoucherSeries + " " + editedVoucherNo + "' updated successfully.");
                    if (sendSMS)
                    {
                    }
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// The header is cleared first, then the body. SaveTransaction, PrintMechanism, EditProcess
        /// and DoReprintMechanism all call this.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingHeaderValues();
            ClearingBodyValues();
        }

        private void ClearingHeaderValues()
        {
            // The two date pickers are cleared on the controls themselves before the view model
            // clears its text fields.
            dpDate.ClearSelDate();
            dpRefBillDate.ClearSelDate();

            _viewModel.ClearingTextFields();
        }

        private void ClearingBodyValues()
        {
            _viewModel.ClearBody();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
        }

        #region Edit

        public void EditTransaction()
        {
            editMode = false;
            msh.MessageBox(MessageType.Message, "Work In Progress.");
        }

        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries = editVoucherSeries;
                int voucherNo = editVoucherNo;

                // Editing is refused when the pendings of the voucher have been executed.
                int output = ch.CheckPendingsExecuted(voucherSeries, voucherNo, _fmData.MenuItemId);

                if (ch.GivenIdIsValid(voucherSeries, voucherNo, _fmData.MenuItemId))
                {
                    if (output == 0)
                    {
                        DoEditMechanism(voucherSeries, voucherNo);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Transaction '" + voucherSeries + " " + voucherNo + "' can not be edited \n because of pendings executed.");
                        _viewModel.ClearBody();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Transaction '" + voucherSeries + " " + voucherNo + "' can not be edited");
                }
            }
            else
            {
                EditTransaction();
            }
        }

        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string output = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!string.IsNullOrEmpty(output))
                {
                }
                else
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement xele = new XElement("Voucher",
                                    new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                        new XAttribute("VS", voucherSeries_Edit),
                                        new XAttribute("VN", voucherNo_Edit)
                                    )
                                );
            string outputXml = string.Empty;

            outputXml = dch.GetResultFromDataBase(SPName.Proc_Edit.ToString(), xele, TransType.EditProcess.ToString());
            if (!string.IsNullOrEmpty(outputXml))
            {
                ClearingTheTransactionValues();
                XElement editedVoucherXele = XElement.Parse(outputXml);

                editMode = true;
                ReassignPartyMstDataItemsSources();

                comboBranch.IsEnabled = false;

                editedVoucherNo = voucherNo_Edit;

                string vsNo = tvh.GetEditedVoucherVS(editedVoucherXele);
                _viewModel._headerData.LastVNo = vsNo;

                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                // The series is the text before the first space, so a series that contains a space
                // is cut short.
                string[] vsArray = vsNo.Split(' ');
                editedVoucherSeries = vsArray[0];
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please enter valid Voucher No.");
                editMode = false;
            }
            return outputXml;
        }

        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
        }
        #endregion

        #region Print

        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.DesignBased.ToString());

            // Design printing gets new, empty header and body objects, not the data on screen.
            printDesignHelper.PrintDesignProcess(new ProductionFENTAZAStagesExecutionHeaderData(), new ProductionFENTAZAStagesExecutionBodyData(), new ProductionFENTAZAStagesExecutionHeaderData(), PrintMode.DesignBased.ToString());
        }

        /// <summary>
        /// Printing first saves or updates, so the same validation, replanning and damage posting
        /// run as for a save. The screen is cleared only when printing succeeds, inside
        /// PrintMechanism.
        /// </summary>
        public bool PrintTransaction()
        {
            bool result = false;

            if (!editMode)
            {
                // A nonzero save result counts as success.
                bool saveResult = Convert.ToBoolean(TransSaveProcess());
                if (saveResult)
                {
                    result = PrintMechanism(1); // First Printing
                }
            }
            else
            {
                bool updateResult = Convert.ToBoolean(TransUpdateProcess(true));
                if (updateResult)
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    result = PrintMechanism(1); // First Printing
                }
            }
            return result;
        }

        private bool PrintMechanism(int printVariation)
        {
            bool result = false;

            // Printing uses the voucher series and number fields set by the last save, update or
            // reprint.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;

            // Example: series "A" and number 15 give VoucherSeriesNo "A 15".
            _viewModel._headerData.VoucherSeriesNo = _viewModel._headerData.VoucherSeries + " " + voucherNo;

            NewPrintHelper printHelper = new NewPrintHelper(_fmData.MenuItemId);

            if (sendEmail)
            {
                printHelper._emailPrintHelper = true;
                printHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
            }

            // The header data is passed in both header positions, with the body collection between
            // them.
            result = printHelper.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._headerData, true, printVariation);

            if (result)
            {
                // A failed print leaves the screen filled, so it can be printed again.
                ClearingTheTransactionValues();
            }

            return result;
        }

        /// <summary>
        /// Invalid input or an unknown number reopens this dialog through ReprintMechanism or
        /// DoReprintMechanism. The chain ends when the dialog closes without OK, and the return
        /// value is always true.
        /// </summary>
        public bool ReprintTransaction()
        {
            ReprintWindow reprintWindow = new ReprintWindow(_fmData.MenuItemId);

            reprintWindow.txtVoucherSeries.Focus();

            reprintWindow.cwin.ShowDialog();

            if (reprintWindow.cwin.OKClicked)
            {
                ReprintMechanism(reprintWindow.VoucherSeries, reprintWindow.VoucherNo);
            }

            return true;
        }

        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string voucherSeries = reprintVoucherSeries;
                int voucherNo = reprintVoucherNo;
                // The field is set because PrintMechanism reads the field, and the local variable
                // of the same name hides it.
                this.voucherNo = voucherNo;
                DoReprintMechanism(voucherSeries, voucherNo);
                RefreshTransaction(); // Refreshing After Printing
            }
            else
            {
                ReprintTransaction();
            }
        }

        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement xele = new XElement("Voucher",
                                        new XElement("VoucherData",
                                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                                            new XAttribute("VS", voucherSeries_Reprint),
                                            new XAttribute("VN", voucherNo_Reprint)
                                        )
                                    );
                string outputXml = string.Empty;

                // The reprint lookup uses the print procedure with the EditProcess type. Only the
                // series text is read from the answer here.
                outputXml = dch.GetResultFromDataBase(SPName.Proc_Print.ToString(), xele, TransType.EditProcess.ToString());

                if (!string.IsNullOrEmpty(outputXml))
                {
                    ClearingTheTransactionValues();
                    XElement reprintedVoucherXele = XElement.Parse(outputXml);


                    string vsNo = tvh.GetEditedVoucherVS(reprintedVoucherXele);

                    string[] vsArray = vsNo.Split(' ');
                    // The series is the first word of the returned text. voucherNo was already set
                    // by ReprintMechanism.
                    _voucherSeries = vsArray[0];

                    return PrintMechanism(2); // Second Printing Onwards
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a parse error, is shown as an error message, and the
                // method then returns false.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        #endregion

        public bool ConfigureTransaction()
        {
            // A menu item with a base menu item uses the two-argument call; any other passes the
            // extra argument 1.
            if (_fmData.BaseMenuItemId > 0)
            {
                ch.ConfigurationInTransactions(_fmData, this);
            }
            else
            {
                ch.ConfigurationInTransactions(_fmData, this, 1);
            }
            return true;
        }

        /// <summary>
        /// The checks run in a fixed order: branch, location, body rows, then the first valid
        /// started or finished row. Each failure shows one message and returns false. Example: a
        /// branch with no location gives "Please select the location." even when the body is empty.
        /// </summary>
        public bool ValidTransaction()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
                {
                    if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                    {
                        // Only the first row that passed the stage rules and is started or
                        // finished is checked. Its RejectedQty must equal the sum of its size
                        // quantities. Example: 5 rejected needs sizes such as 2 + 3.
                        List<ProductionFENTAZAStagesExecutionBodyData> filteredList = _viewModel._bodyDataSource.Where(x => x.IsStageValid && (x.Status.Equals(1) || x.Started.Equals(1))).ToList();

                        if (filteredList != null && filteredList.Count > 0)
                        {
                            // A row with no rejected quantity passes without any size or barcode
                            // check.
                            if (filteredList[0].RejectedQty > 0)
                            {
                                if (filteredList[0].RejectedQty == filteredList[0].SizesDataSource.Sum(x => x.Qty))
                                {
                                    if (barcodeGeneration)
                                    {
                                        foreach (ProductsSizeWiseQtyData swqData in filteredList[0].SizesDataSource)
                                        {
                                            // Sizes with Qty 0 need no barcodes.
                                            if (swqData.Qty > 0)
                                            {
                                                // With generated barcodes, each size with a qty must
                                                // have barcodes whose quantities add up to that qty.
                                                if (swqData.Qty != swqData.BarcodesDataList.Sum(x => x.Qty))
                                                {
                                                    msh.MessageBox(MessageType.Message, "Please assign the barcodes you rejected.");
                                                    return false;
                                                }
                                            }
                                        }
                                        return true;
                                    }
                                    else
                                        return true;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Message, "Rejected Qty should be equal to the sum of Size Wise Qty's in SWQ window.");
                                    return false;
                                }
                            }
                            else
                                return true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "Please select atleast one row in the body.");
                            return false;
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Please enter valid barcode.");
                        return false;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please select the location.");
                    return false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please select the branch.");
                return false;
            }
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }


        /// <summary>
        /// Always reports 1. The result of the deletion itself is handled inside DeleteMechanism.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();

            return 1;
        }

        /// <summary>
        /// Opens the delete dialog with the header date. Only an OK click goes on to the checks,
        /// and any other close ends the chain.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow deleteWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);

            deleteWindow.txtVoucherNo.Focus();

            deleteWindow.cwin.ShowDialog();

            if (deleteWindow.cwin.OKClicked)
            {
                DeleteMechanism(deleteWindow.VoucherSeries, deleteWindow.VoucherNo);
            }
        }

        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            // An empty series or a number of 0 or less reopens the window.
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                // Deletion is refused when the pendings of that voucher have been executed.
                int output = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);

                if (output == 0)
                {
                    int result = ch.TransactionsDeletionProcess(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.Proc_Save.ToString());
                    // Result 3 reopens the delete window.
                    if (result == 3)
                    {
                        DeleteMechanism();
                    }
                    else
                    {
                        RefreshTransaction();
                    }
                    // Refreshing After Deleting
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Transaction '" + deleteVoucherSeries + " " + deleteVoucherNo + "' can not be deleted");
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        public int ImportTransaction()
        {
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.StatementOfTransactions, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
        }

        public int ManualVoucherTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Returns the header date and passes the menu item's lock days out.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #endregion

        /// <summary>
        /// Typing in the branch combo searches the financial branch masters and works on
        /// BranchList.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Financial);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Financial);
        }

        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the date picker hands focus on through the helper, which gets the header
            // panel and the grid.
            if (e.Key == Key.Return)
            {
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }
        }

        /// <summary>
        /// Finishing one stage resets Started and Status on every other valid row. Only one stage
        /// is recorded per voucher.
        /// </summary>
        private void chbxStatus_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            if (chbx != null)
            {
                ProductionFENTAZAStagesExecutionBodyData data = chbx.DataContext as ProductionFENTAZAStagesExecutionBodyData;
                if (data != null)
                {
                    foreach (ProductionFENTAZAStagesExecutionBodyData bodyData in _viewModel._bodyDataSource)
                    {
                        // Rows are compared by reference, so only the checked row keeps its flags.
                        // Example: finishing 1.2.1 while 1.1.1 is started resets 1.1.1 to not
                        // started, as long as 1.1.1 is a valid stage row.
                        if (!(data == bodyData))
                        {
                            // Rows that failed the stage rules keep their loaded flags, and their
                            // cells are disabled.
                            if (bodyData.IsStageValid)
                            {
                                bodyData.Status = 0;
                                bodyData.Started = 0;
                            }
                        }
                    }
                    // The header executive follows the row's executive when that executive is in
                    // ExecutiveList.
                    AssignExecutivetoHeader(data.Executive);
                }
            }
        }

        /// <summary>
        /// The executive is matched by Id, so the header holds the instance from ExecutiveList, not
        /// the row's own object. A null executive, or one missing from the list, leaves the header
        /// unchanged.
        /// </summary>
        private void AssignExecutivetoHeader(CommonMstData commonMstData)
        {
            if (commonMstData != null)
            {
                List<CommonMstData> executiveList = _viewModel.ExecutiveList.Where(x => x.Id.Equals(commonMstData.Id)).ToList();
                if (executiveList != null && executiveList.Count > 0)
                {
                    _viewModel._headerData.Executive = executiveList[0];
                }
            }
        }

        /// <summary>
        /// Each status checkbox takes focus when it loads, so the last one loaded keeps the focus.
        /// </summary>
        private void chbxStatus_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as CheckBox).Focus();
        }

        /// <summary>
        /// Starting a stage clears other started rows that cannot be finished. On rows that can be
        /// finished, only Status is cleared, so they stay started.
        /// </summary>
        private void chbxStarted_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            if (chbx != null)
            {
                ProductionFENTAZAStagesExecutionBodyData data = chbx.DataContext as ProductionFENTAZAStagesExecutionBodyData;
                if (data != null)
                {
                    foreach (ProductionFENTAZAStagesExecutionBodyData bodyData in _viewModel._bodyDataSource)
                    {
                        if (!(data == bodyData))
                        {
                            // Example: 1.1.1 is started but cannot be finished, and 1.2.1 is
                            // started and can be finished. Checking Started on 1.3.1 clears both
                            // flags of 1.1.1 and only the Status of 1.2.1.
                            if (bodyData.IsStageValid && (bodyData.Started > 0) && !(bodyData.IsStatusEnabled))
                            {
                                bodyData.Started = 0;
                                bodyData.Status = 0;
                            }
                            else if (bodyData.IsStageValid && bodyData.Started > 0 && bodyData.IsStatusEnabled)
                            {
                                bodyData.Status = 0;
                            }
                        }
                    }
                    AssignExecutivetoHeader(data.Executive);
                }
            }
        }

        private void chbxStarted_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as CheckBox).Focus();
        }

        /// <summary>
        /// Header barcodes are copied into the row's sizes by size id, with their qty as
        /// BalanceQty, before the dialog opens. The dialog needs a size set, a rejected qty above 0
        /// and at least one size.
        /// </summary>
        private void btnSWQ_Click(object sender, RoutedEventArgs e)
        {
            if(sender is Button)
            {
                ProductionFENTAZAStagesExecutionBodyData data = (sender as Button).DataContext as ProductionFENTAZAStagesExecutionBodyData;
                if (data != null)
                {
                    if (data.SizeSet != null && data.SizeSet.Id > 0)
                    {
                        if (data.RejectedQty > 0)
                        {
                            // Header sizes without barcodes are skipped, so the row's sizes keep
                            // whatever barcodes they already had for those sizes.
                            if (_viewModel._headerData.SizesDataSource != null && _viewModel._headerData.SizesDataSource.Count > 0)
                            {
                                foreach (ProductsSizeWiseQtyData swqData in _viewModel._headerData.SizesDataSource)
                                {
                                    if (swqData.BarcodesDataList != null && swqData.BarcodesDataList.Count > 0)
                                    {
                                        foreach (ProductsSizeWiseQtyData swData in data.SizesDataSource)
                                        {
                                            if (swData.Size.Id.Equals(swqData.Size.Id))
                                            {
                                                swData.BarcodesDataList.Clear();
                                                foreach (ProductionFENTAZABarcodesData bardata in swqData.BarcodesDataList)
                                                {
                                                    ProductionFENTAZABarcodesData bd = new ProductionFENTAZABarcodesData();
                                                    // Only BalanceQty and Barcode are copied, and the
                                                    // copy's Qty is not set here.
                                                    bd.BalanceQty = bardata.Qty;
                                                    bd.Barcode = bardata.Barcode;
                                                    swData.BarcodesDataList.Add(bd);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The menu id is put on the row before the dialog is built from it.
                            data.CurrentScreenMenuItemId = _fmData.MenuItemId;
                            uc = new ProductsSizeWiseQtyWindow(null, null, data, null, null);
                            // The dialog is shown only when it produced size rows for the row's
                            // size set.
                            if (uc._viewModel.bodyDataSource != null && uc._viewModel.bodyDataSource.Count > 0)
                            {
                                uc.win.Width = 700;
                                uc.win.Height = 500;
                                uc.dgtcFtrPendingBalQty.Visibility = Visibility.Visible;
                                uc.dgtcFtrPendingQty.Visibility = Visibility.Visible;
                                uc.dgtcPendingBalQty.Visibility = Visibility.Visible;
                                uc.dgtcPendingQty.Visibility = Visibility.Visible;
                                uc.dgtcBarcode.Visibility = Visibility.Visible;

                                // A new dialog and a new OK handler are created on every click,
                                // and the field keeps the latest dialog for btnOk_Click.
                                uc.win.btnOk.Click += new RoutedEventHandler(btnOk_Click);
                                uc.win.ShowDialog();
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Message, "No sizes are assigned to selected size set.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "Qty should be greater than zero.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Please Select Size Set.");
                    }
                }
            }
        }

        /// <summary>
        /// Uses the grid's current cell row, so the SWQ button must have made its row current. The
        /// dialog total must equal the row's RejectedQty, and no size may exceed its pending
        /// balance. The sizes and barcodes are copied, so later edits in the dialog do not change
        /// the row.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            ProductionFENTAZAStagesExecutionBodyData pFWRSEBD = (dgBody.CurrentCell.Item as ProductionFENTAZAStagesExecutionBodyData);

            if (pFWRSEBD != null)
            {
                if (pFWRSEBD.RejectedQty == uc._viewModel._footerData.Qty)
                {
                    foreach (ProductsSizeWiseQtyData w in uc._viewModel.bodyDataSource)
                    {
                        // Example: a size with balance 3 and Qty 4 is refused even when the total
                        // matches.
                        if (w.PendingBalQty < w.Qty)
                        {
                            msh.MessageBox(MessageType.Message, "Qty should be less than or equal to PendingBalQty.");
                            return;
                        }
                    }

                    // The row's sizes are replaced only after both checks pass, so a refused OK
                    // leaves them as they were.
                    pFWRSEBD.SizesDataSource.Clear();
                    if (uc._viewModel.bodyDataSource != null && uc._viewModel.bodyDataSource.Count > 0)
                    {
                        foreach (ProductsSizeWiseQtyData ors in uc._viewModel.bodyDataSource)
                        {
                            // The new size objects are built with the dialog's view model.
                            ProductsSizeWiseQtyData swqData = new ProductsSizeWiseQtyData(uc._viewModel);

                            swqData.Size = ors.Size;
                            swqData.PendingId = ors.PendingId;
                            swqData.PendingQty = ors.PendingQty;
                            swqData.PendingBalQty = ors.PendingBalQty;
                            swqData.Qty = ors.Qty;
                            swqData.AgainstRNo = ors.AgainstRNo;

                            foreach (ProductionFENTAZABarcodesData bardata in ors.BarcodesDataList)
                            {
                                ProductionFENTAZABarcodesData bd = new ProductionFENTAZABarcodesData();
                                bd.Barcode = bardata.Barcode;
                                bd.BalanceQty = bardata.BalanceQty;
                                bd.Qty = bardata.Qty;
                                swqData.BarcodesDataList.Add(bd);
                            }

                            pFWRSEBD.SizesDataSource.Add(swqData);
                        }
                    }
                    // The dialog closes only on success. After a message it stays open for
                    // correction.
                    uc.win.Close();
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Sum of qty of all sizes should be equal to totalQty.");
                }
            }
        }

        private void btnSWQ_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                (sender as Button).Focus();
            }
        }

        /// <summary>
        /// Barcodes can be generated only with a planning voucher and product loaded and more than
        /// one stage row. The check result "0" means none exist yet for that planning voucher. The
        /// instance number read first is compared again at save time.
        /// </summary>
        private void btnGenerateBC_Click(object sender, RoutedEventArgs e)
        {
            // When any condition fails, nothing happens and no message is shown. Example: a
            // planning voucher with a single stage row cannot generate barcodes.
            if (!string.IsNullOrEmpty(_viewModel._headerData.PlanningVNo) && _viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0 && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 1)
            {
                XElement xele = new XElement("Barcode",
                                   new XElement("BarcodeData",
                                       new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionFENTAZAStagesExecution)),
                                       new XAttribute("VoucherSeries", _viewModel._headerData.PlanningVNo)));

                string outputXml = dch.GetResultFromDataBase(SPName.Proc_Save.ToString(), xele, TransType.ChkBarcodeGeneration.ToString());

                // A null answer, or any text other than "0", shows the already-generated message.
                if (outputXml != null && outputXml == "0")
                {
                    RalbeFen.Helpers.AccountBarcodeHelper abh = new RalbeFen.Helpers.AccountBarcodeHelper();
                    validateMaxBarcodeNo = abh.GetBarcodeInstNo();
                    // The barcodes are added into the view model, and their instance number is
                    // then taken from the helper for the MaxInstNo element.
                    bool result = abh.AddingBarcodesAtSavingForProductionFENTAZA(_viewModel);
                    barcodeGeneration = true;
                    barcodeInstNo = abh.barcodeInstNo;
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Already Barcodes Are Generated For these Planning Voucher No.");
                }
            }
        }

        /// <summary>
        /// isBarcodeGenerate is set only for the duration of this save, so SaveTransaction prints
        /// the barcodes only when the save comes from this button.
        /// </summary>
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            isBarcodeGenerate = true;
            GarlaRex.ControlFactory.TransactionWindow win = new TransactionWindow(_fmData.MenuItemCaption, this);
            // The flag is cleared as soon as btnSave_Click returns.
            win.btnSave_Click(sender, e);
            isBarcodeGenerate = false;
        }

        /// <summary>
        /// Sets each header size's RejectedQty from the pending barcode qty. The last returned
        /// element wins when there are several.
        /// </summary>
        private void RejectedQty()
        {
            if (_viewModel._headerData.SizesDataSource != null && _viewModel._headerData.SizesDataSource.Count > 0)
            {
                foreach (ProductsSizeWiseQtyData swqData in _viewModel._headerData.SizesDataSource)
                {
                    // Each header size sends its own request with its pending id, product and size
                    // under the production menu id, so Product and Size must be set on every
                    // header size.
                    XElement xele = new XElement("Barcode",
                                    new XElement("BarcodeData",
                                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionFENTAZAProduction)),
                                        new XAttribute("PendingId", swqData.PendingId),
                                        new XAttribute("ProductId", swqData.Product.Id),
                                        new XAttribute("SizeId", swqData.Size.Id)));

                    string outputXml = new DataConnHelper().GetResultFromDataBase(SPName.Proc_Save.ToString(), xele, TransType.GetBarcodePendingQty.ToString());
                    if (!string.IsNullOrEmpty(outputXml))
                    {
                        XElement parseXele = XElement.Parse(outputXml);

                        foreach (XElement e in parseXele.Elements())
                        {
                            if (e.Attribute("Qty") != null)
                                swqData.RejectedQty = Convert.ToDecimal(e.Attribute("Qty").Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fetches barcodes for every header size that has none. Each one gets the size's full qty.
        /// The Barcode field becomes their comma-joined list, for example "A,B,C".
        /// </summary>
        private void AssignBarcodeToHeaderData()
        {
            foreach (ProductsSizeWiseQtyData swqData in _viewModel._headerData.SizesDataSource)
            {
                // Sizes that already hold barcodes keep them, together with their Barcode text.
                if (!(swqData.BarcodesDataList.Count > 0))
                {
                    XElement xele = new XElement("Barcode",
                                 new XElement("BarcodeData",
                                     new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionFENTAZAProduction)),
                                     new XAttribute("PendingId", swqData.PendingId),
                                     new XAttribute("ProductId", swqData.Product.Id),
                                     new XAttribute("SizeId", swqData.Size.Id)));

                    string outputXml = new DataConnHelper().GetResultFromDataBase(SPName.Proc_Save.ToString(), xele, TransType.GetBarcodes.ToString());
                    if (!string.IsNullOrEmpty(outputXml))
                    {
                        XElement parseXele = XElement.Parse(outputXml);

                        foreach (XElement e in parseXele.Elements())
                        {
                            if (e.Attribute("Barcode") != null)
                            {
                                ProductionFENTAZABarcodesData barcodeData = new ProductionFENTAZABarcodesData();
                                barcodeData.Barcode = e.Attribute("Barcode").Value;
                                // Example: a size with Qty 10 and two returned barcodes gets two
                                // entries of 10 each.
                                barcodeData.Qty = swqData.Qty;
                                swqData.BarcodesDataList.Add(barcodeData);
                            }
                        }

                        if (swqData.BarcodesDataList != null && swqData.BarcodesDataList.Count > 0)
                        {
                            // The text is appended to the current Barcode value. For A, B and C it
                            // becomes "A,", then "A,B,", then "A,B,C" when Barcode starts empty or
                            // null.
                            foreach (ProductionFENTAZABarcodesData barcodeData in swqData.BarcodesDataList)
                            {
                                if (swqData.BarcodesDataList.Count == 1)
                                {
                                    swqData.Barcode = barcodeData.Barcode;
                                }
                                else
                                {
                                    // The last element is found by reference, so no trailing comma
                                    // is written after it.
                                    if (!(barcodeData == swqData.BarcodesDataList[swqData.BarcodesDataList.Count - 1]))
                                        swqData.Barcode = swqData.Barcode + barcodeData.Barcode + ",";
                                    else
                                        swqData.Barcode = swqData.Barcode + barcodeData.Barcode;
                                }
                            }
                        }
                    }
                }
            }
        }

        public int CancelTransaction()
        {
            return 1;
        }
    }
}
