/*
 * Builds and drives a transaction entry screen: it sets up the main grid, adds a Save button to
 * the header, reads the screen configuration, and shows the voucher series and number. Before each
 * save, GetingTransKeyValues fetches the branch's next transaction and pending ids and the voucher
 * series and number and stores them in the struct's fields. The query builders then use those
 * fields to join all section queries into one text. After a save, GetMsgAfterSave writes the
 * voucher just used into the shared menu item data, which ScreenLoadingProcess reads the next time
 * it runs.
 */
using System;
using GarlaRex.ControlFactory;
using TalleTor.FusilEnums;
using System.Windows.Controls;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.TransHelper;
using TalleTor.Constants;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Import;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.BriroRen.Views
{
    public struct TransDynamicViewModel
    {
        /// <summary>
        /// mainGridPanel is replaced by the result of MainGridProcess, which is built from
        /// mainGrid.
        /// </summary>
        public CustomGrid mainGrid, mainGridPanel;

        public TransactionFunctionalityHelper _helper;
        public TransBasicValidations _valHel;
        public VSDisplayHelper vsd;
        public FusilTransHelper _fsh;
        public DesignerHelper _dh;
        /// <summary>
        /// Both ids stay 0 until GetingTransKeyValues runs; the pending id is then moved forward by
        /// the pending query builders through their out parameters.
        /// </summary>
        public long _pendingId, _transId;
        public TransHelpers _th;
        public FusilImportHelper _fih;
        public ImportFeaturesData _ifd;
        public ImportBrowseAndSaveProcess _importhelper;
        /// <summary>
        /// These hold the voucher series and number for the next save, whether generated or entered
        /// by hand.
        /// </summary>
        public string _voucherSeries;
        public int voucherNo;

        /// <summary>
        /// Menu item data passed to the constructor and also given to vsd; SetVSNOToFMData writes
        /// the last voucher back into it.
        /// </summary>
        private FusilMenuItemData _fmdata;

        /// <summary>
        /// When manualVoucher is true, GetingTransKeyValues uses these two values and does not
        /// generate a series or look up a number.
        /// </summary>
        public string manualVoucherSeries;
        public int manualVoucherNo;
        public bool manualVoucher;
        /// <summary>
        /// uc is passed only to DesignerHelper; the helpers with a 0 argument start from that
        /// value, and the voucher fields start empty or at 0.
        /// </summary>
        public TransDynamicViewModel(object uc,FusilMenuItemData FMData)
        {
            _fmdata = FMData;
            mainGrid = new CustomGrid();
            mainGridPanel = new CustomGrid();
            _helper = new TransactionFunctionalityHelper();
            _valHel = new TransBasicValidations();
            _dh = new DesignerHelper(uc);
            _fsh = new FusilTransHelper();
            vsd = new VSDisplayHelper(_fmdata);
            _pendingId = 0;
            _transId = 0;
            _th = new TransHelpers(0);
            _fih = new FusilImportHelper();
            _ifd = new ImportFeaturesData(0);
            _voucherSeries = string.Empty;
            voucherNo = 0;
            _importhelper = new ImportBrowseAndSaveProcess();

            manualVoucherSeries = string.Empty;
            manualVoucherNo = 0;
            manualVoucher = false;
        }

        /// <summary>
        /// Shows the last voucher series and number stored in the menu item data, adds them to the
        /// header data, and then moves focus to the first control on the screen.
        /// </summary>
        public void ScreenLoadingProcess(TransFeaturesData configData)
        {
            var vs = vsd.GetVoucherSeriesNoWithCharacter(_fmdata.LastVoucherSeries, _fmdata.LastVoucherNo);
            vsd.VoucherSeriesDisplay(vs, 0);
            vsd.AddVoucherMembersToHeaderDict(_fmdata.LastVoucherSeries,
                                    _fmdata.LastVoucherNo, configData._headerData);

            FControlsFocusHelper ffch = new FControlsFocusHelper();
            ffch.ScreenOpenFirstControlGotFocus(configData);
        }

        public TransFeaturesData ApplyScreenConfiguraion(FusilMenuItemData fmData, TransFeaturesData configData)
        {
            // The configuration is chosen by menu item id and by the role id of the logged-in
            // user, and the returned object replaces the one passed in.
            configData = new TransConfigJSONHelper(this)
                .ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, configData);

            return configData;
        }

        public void MainGridProcess()
        {
            mainGridPanel = new OtherFunHelper().MainGridProcess(mainGrid);
        }

        public TransFeaturesData GetTransactionButtons(TransFeaturesData configData)
        {
            // The header block has the address "H-1" and a grid length of 0; the button's position
            // is the number of columns already in the list, so it goes after any existing columns.
            TransHeaderFeaturesData hdrData = new TransHeaderFeaturesData(0);
            hdrData.address = "H-1";
            hdrData.GridLength = 0;
            hdrData.headerColsList.Add(new TransSaveButton(hdrData.headerColsList.Count, hdrData.address).colData);

            configData.TransHeaderColsList.Add(hdrData);
            return configData;
        }

        public string GetingTransKeyValues(TransFeaturesData configData,FusilMenuItemData FMData)
        {
            // Both ids are looked up for the branch chosen in the header data.
            _pendingId = vsd.GetMaxPendingId(configData._headerData.
                   GetCommonMstDataResultOfMember(FColumnNames.Branch.ToString()).Id);
            _transId = vsd.GetMaxTransId(configData._headerData.
                                    GetCommonMstDataResultOfMember(FColumnNames.Branch.ToString()).Id);

            // If the first lookup returns 0, a timestamped line is appended to a log file in the
            // application's base directory and the lookup is tried once more; the second result is
            // used even if it is still 0.
            if (_transId == 0)
            {
                using (System.IO.StreamWriter sw = System.IO.File.AppendText(AppDomain.CurrentDomain.BaseDirectory + "/TransId.Log.txt"))
                {
                    sw.WriteLine(DateTime.Now + "\t" + "TransId : " + _transId + "\n" + "TransId Getting Failed.");
                }
                _transId = vsd.GetMaxTransId(configData._headerData.
                                GetCommonMstDataResultOfMember(FColumnNames.Branch.ToString()).Id);
            }

            #region VoucherSeries
            if (manualVoucher)
            {
                this._voucherSeries = manualVoucherSeries;
                this.voucherNo = manualVoucherNo;
            }
            else
            {
                // The series is built from the date, the branch and the voucher type in the
                // header, with configData.DefaultVS as the other input; the number is then looked
                // up for that series and this menu item.
                this._voucherSeries = vsd.GetAdvancedVoucherSeries(GetVoucherSeriesTextProperties(configData, FMData),
                       configData.DefaultVS);
                this.voucherNo = vsd.GetMaxVoucherNo(_voucherSeries, FMData.MenuItemId);
            }
            #endregion

            // The time is in 24-hour form, for example 14:05:09 at 2:05:09 PM.
            string timeNow = string.Format("{0:HH:mm:ss}", DateTime.Now);
            string viewVoucherData = vsd.GetAdvancedVoucherDataXElement(FMData.MenuItemId, _voucherSeries,
                   voucherNo, _transId, timeNow);

            return viewVoucherData;
        }

        /// <summary>
        /// Both master ids are read from the header data, so the branch and the voucher type must
        /// already be set there.
        /// </summary>
        public GetVSText GetVoucherSeriesTextProperties(TransFeaturesData configData, FusilMenuItemData FMData)
        {
            GetVSText gvs;

            gvs = new GetVSText();
            gvs.Fmdata = FMData;
            gvs.Date = configData._headerData.GetDateTimeResultOfMember(ZendaVan.BriroRen.Helpers.FColumnNames.Date.ToString());
            gvs.BranchVST = new FusilDesignerHelper().GetMasterVoucherSeriesNo(configData._headerData.GetCommonMstDataResultOfMember(ZendaVan.BriroRen.Helpers.FColumnNames.Branch.ToString()).Id);
            gvs.VoucherTypeVST = new FusilDesignerHelper().GetMasterVoucherSeriesNo(configData._headerData.GetCommonMstDataResultOfMember(ZendaVan.BriroRen.Helpers.FColumnNames.VoucherType.ToString()).Id);
            return gvs;
        }

        /// <summary>
        /// Must run after GetingTransKeyValues, because it copies that method's series and number
        /// into the shared menu item data and the header.
        /// </summary>
        public void SetVSNOToFMData(TransFeaturesData configData)
        {
            _fmdata.LastVoucherSeries = _voucherSeries;
            _fmdata.LastVoucherNo = voucherNo;
            vsd.SetLastVoucherSeriesMembers(_voucherSeries, voucherNo, configData._headerData, 0);
        }

        public void GetMsgAfterSave(GarlaRex.Helpers.TransFeaturesData configData)
        {
            SetVSNOToFMData(configData);

            // The voucher text in the message is read from the header member "VoucherSeriesNo"
            // after SetVSNOToFMData has updated it.
            CustomMessageBox msg = new CustomMessageBox(MessageType.information,
                "Transaction saved successfully with VoucherNo "
                + configData._headerData.GetStringResultOfMember("VoucherSeriesNo"));
            msg.ShowDialog();
        }

        public void CalculateAdditionalFunctionality( TransFeaturesData configData)
        {
            // Runs the formula calculation on the header data, using the header columns list from
            // the designer helper.
            _fsh.FormulaCalculation(configData._headerData, this._dh.GetHeaderColumnsList(configData));
        }

        public void ImportColumnsProcess(FusilMenuItemData fmData,TransFeaturesData configData)
        {
            // Nothing is called on the control after it is created, so any work it does happens in
            // its constructor or its Dispose at the end of the block.
            using (new ImportColumnsUC(fmData.MenuItemId,configData))
            {
            }
        }

        public void ImportTransactionProcess(IFusilImport iimport)
        {
            using (new FusilImportProcessUC(iimport))
            {
            }
        }

        public void GenerateImportSampleFile(FusilMenuItemData fmData)
        {
            using (GenerateSampleFileHelper gsfh = new GenerateSampleFileHelper())
            {
                gsfh.GenerateSampleFileForTransactionsWithTabs(fmData);
            }
        }

        public DataTable GetUniqueDt(DataTable dt, string[] columns)
        {
            DataTable dt1 = new DataTable();
            // Keeps one copy of each distinct combination of the given columns; for example, rows
            // (A,1), (A,1) and (B,2) become (A,1) and (B,2).
            dt1 = dt.DefaultView.ToTable(true, columns);
            return dt1;
        }

        #region Main Query

        public string GetTransCommonQuery(TransFeaturesData configData, FusilMenuItemData FMData)
        {
            // This call must come first, because it sets _transId and _pendingId, which every
            // builder below reads.
            string kvs = GetingTransKeyValues(configData, FMData);
            string rcs = _th.UserRequiredColumnsHeaderQueryPreparation(configData, _transId);
            string gbs = _th.GetBodyQueryPreparation(_transId, configData);
            // The pending id is read before the out parameter writes it, so the financial pendings
            // builder below starts from the id the inventory builder returned, and the two must
            // stay in this order.
            string pending = _th.InventoryPendingsQueryPreparation(_transId, _pendingId, out _pendingId, configData, FMData.MenuItemId);

            string fpend = _th.FinancialPendingsQueryPreparation(_transId, _pendingId, out _pendingId, configData, FMData.MenuItemId);
            string fPendSetoff = _th.GetPendingSetoffQuery(_transId, configData, FMData.MenuItemId);
            string btns = _th.ButtonsQueryPreparation(configData, _transId, configData._headerData, this._dh.GetHeaderColumnsList(configData), FMData);
            string GetLedger = new TransLedgerHelper().GetLedgerQueryPreparation(_transId, configData, configData._headerData, FMData);

            // Each section goes on its own line, in a fixed order, with the key values first.
            StringBuilder rcqs = new StringBuilder();
            rcqs.AppendLine(kvs);
            rcqs.AppendLine(rcs);
            rcqs.AppendLine(gbs);
            rcqs.AppendLine(pending);
            rcqs.AppendLine(fpend);
            rcqs.AppendLine(fPendSetoff);
            rcqs.AppendLine(btns);
            rcqs.AppendLine(GetLedger);
            return rcqs.ToString();
        }

        //Fortransaction Query
        public string GetFTransCommonQuery(TransFeaturesData configData, FusilMenuItemData FMData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            string kvs = GetingTransKeyValues(configData, FMData);
            string rcs = _th.UserRequiredColumnsHeaderQueryPreparation(configData, _transId);
            string gbs = _th.GetBodyQueryPreparation(_transId, configData);
            // As in GetTransCommonQuery, the financial pendings builder receives the pending id
            // returned by this call.
            string pending = _th.FInventoryPendingsQueryPreparation(_transId, _pendingId, out _pendingId, configData, FMData.MenuItemId, screenFunctionalityList);

            string fpend = _th.FFinancialPendingsQueryPreparation(_transId, _pendingId, out _pendingId, configData, FMData.MenuItemId, screenFunctionalityList);
            string fPendSetoff = _th.FGetPendingSetoffQuery(_transId, configData, FMData.MenuItemId, screenFunctionalityList);
            string btns = _th.ButtonsQueryPreparation(configData, _transId, configData._headerData, this._dh.GetHeaderColumnsList(configData), FMData);
            string GetLedger = new TransLedgerHelper().GetFLedgerQueryPreparation(_transId, configData, configData._headerData, FMData, screenFunctionalityList);

            StringBuilder rcqs = new StringBuilder();
            rcqs.AppendLine(kvs);
            rcqs.AppendLine(rcs);
            rcqs.AppendLine(gbs);
            rcqs.AppendLine(pending);
            rcqs.AppendLine(fpend);
            rcqs.AppendLine(fPendSetoff);
            rcqs.AppendLine(btns);
            rcqs.AppendLine(GetLedger);
            return rcqs.ToString();
        }
        #endregion
    }

    public struct TransSaveButton
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Builds the properties of the Save column: a button drawn with the Wingdings font at size
        /// 26, centred, and styled from the style named in the resource dictionary at the given
        /// URI.
        /// </summary>
        public TransSaveButton(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = "Save",
                Caption = "&lt;",
                DataType = FDataTypes.button.ToString(),
                ToolTip = "Save",
                HorizontalContentAlignment = HorizontalAlignment.Center.ToString(),
                VerticalContentAlignment = VerticalAlignment.Center.ToString(),
                FontFamily = "Wingdings",
                FontWeight = "ExtraBold",
                FontSize = 26,
                Address = address,
                Position = position,
                Style = "ToolBarbtnStyle",
                URIString = "pack://application:,,,/FusilResourcesLib;component/Resources/MyStyles.xaml"

            };
        }
    }
}
