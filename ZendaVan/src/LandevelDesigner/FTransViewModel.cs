/*
 * Builds the SQL batch text that saves a transaction screen, and handles the steps around that
 * save. GetFTransCommonQuery first calls GetingTransKeyValues, which stores a new TransId, voucher
 * series and voucher number in this instance's fields. It then asks LandevelQueryHelper for each
 * section's statements and joins them in a fixed order. HoldTransSaveQuery builds a shorter batch
 * for held transactions. SetVSNOToFMData and GetMsgAfterSave later read those same fields, so on a
 * new instance they see an empty series and zero until a query has been built. Other members
 * confirm a saved voucher before printing and upsert RRP rates.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.Helpers;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Import;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FColumnNames = ZendaVan.BriroRen.Helpers.FColumnNames;
using FTables = ZendaVan.BriroRen.Helpers.FTables;
using FTabs = ZendaVan.BriroRen.Helpers.FTabs;
using TalleTor.LandevelEnums;
using GarlaRex.Helpers;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// Holds per-save state (TransId, series, number) across calls, so one instance is meant to
    /// carry a single save from query building to the after-save message.
    /// </summary>
    public class FTransViewModel
    {
        #region Properties
        /// <summary>
        /// Supplies new TransIds, voucher series and numbers, and the key data that starts each
        /// batch.
        /// </summary>
        public VSDisplayHelper vsd;
        LandevelDesignerHelper fdh;
        LandevelQueryHelper _qh;
        public ImportFeaturesData _ifd;
        /// <summary>
        /// Filled through the out parameter of PendingQueryPreparation during a full posting save.
        /// </summary>
        private long _pendingId = 0;
        /// <summary>
        /// Set by GetingTransKeyValues or HoldTransSaveQuery, or to the menu item id when postings
        /// are off; every query section is built with it.
        /// </summary>
        public long _transId = 0;
        /// <summary>
        /// Series and number chosen for the current save; SetVSNOToFMData copies them onto the menu
        /// data afterwards.
        /// </summary>
        public string _voucherSeries = string.Empty;
        public int voucherNo = 0;
        /// <summary>
        /// When manualVoucher is true, GetingTransKeyValues takes these two values as they stand
        /// instead of generating a series and number.
        /// </summary>
        public string manualVoucherSeries = string.Empty;
        public int manualVoucherNo = 0;
        public bool manualVoucher = false;
        #endregion Properties
        #region Constructors
        public FTransViewModel(LandevelMenuItemData fmData)
        {
            vsd = new VSDisplayHelper(fmData);
            fdh = new LandevelDesignerHelper();
            _qh = new LandevelQueryHelper();
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Uses "Save" as the transaction type, which only shows up in the failure log line.
        /// </summary>
        public bool CheckTransIdBeforePrint(long transId, string vs, int vn)
        {
            return CheckTransIdBeforePrintAndGenerateLog(transId, vs, vn, "Save");
        }
        /// <summary>
        /// Returns true only when transId is positive and dbo.Voucher has a row matching TransId,
        /// vs and VN. Every other outcome writes a failure entry and returns false.
        /// </summary>
        public bool CheckTransIdBeforePrintAndGenerateLog(long transId, string vs, int vn, string type)
        {
            if (transId > 0)
            {
                // The batch answers 1 or 0 itself. vs is treated as empty when null, and each
                // single quote in it is doubled, so A'B is sent as 'A''B'.
                string query = " if exists(select TransId from dbo.Voucher where TransId = " + transId.ToString() + " and vs = '" + (vs ?? string.Empty).Replace("'", "''") + "' and VN = " + vn.ToString() + ")  select 1 else select 0";

                var result = new GetDataBaseResultHelper().GetResultFromDB(query);
                // Null, empty, "0" or any other text counts as not found.
                if (!string.IsNullOrEmpty(result) && result.Equals("1"))
                {
                    return true;
                }
                else
                {
                    TransSaveFailLogProcess(transId, vs, vn, type);
                }
            }
            else
            {
                // A zero or negative id is never looked up and is logged straight away.
                TransSaveFailLogProcess(transId, vs, vn, type);
            }

            return false;
        }
        /// <summary>
        /// Appends a timestamp line and a failure line, carrying type, TransId, vs and vn, to the
        /// day's log file in the application base directory.
        /// </summary>
        private void TransSaveFailLogProcess(long transId, string vs, int vn, string type)
        {
            // One log file per day, named after the short date in the current culture, so the name
            // changes with regional settings; characters not allowed in file names become dashes.
            var ServicelogFile = AppDomain.CurrentDomain.BaseDirectory + "FIVoucher" + string.Join("-", DateTime.Now.ToShortDateString().Split(Path.GetInvalidFileNameChars())) + ".txt";
            if (!File.Exists(ServicelogFile))
            {
                // File.Create returns an open stream; closing it frees the file so the
                // StreamWriter below can open it.
                File.Create(ServicelogFile).Close();
            }

            if (File.Exists(ServicelogFile))
            {
                StreamWriter objStreameWriter = null;
                // Opens in append mode, so earlier entries for the same day are kept.
                objStreameWriter = new StreamWriter(ServicelogFile, true);
                objStreameWriter.WriteLine(DateTime.Now.ToString());

                objStreameWriter.WriteLine("Tansaction Saving Failed. Alert before Print. Type of Transaction: " + type + " TransId: " + transId.ToString() + " vs:" + vs + " vn:" + vn.ToString());
                objStreameWriter.Flush();
                objStreameWriter.Close();
            }
            CustomMessageBox cmb = new CustomMessageBox(MessageType.Stop, "Please Check details. transaction saving failed.");

        }
        /// <summary>
        /// Chooses the key values for a new transaction and returns the key data text that opens
        /// the save batch. The branch id comes from JobCenter when the header has that field, else
        /// from Branch. Side effects: it sets _transId, _voucherSeries and voucherNo, and writes
        /// the save time into the header's Time field.
        /// </summary>
        public string GetingTransKeyValues(FTransFeaturesData configData, LandevelMenuItemData FMData)
        {
            var branchkey = FColumnNames.Branch.ToString();
            if (configData._headerData._MyDict.ContainsKey(FCols.JobCenter.ToString()))
                branchkey = FCols.JobCenter.ToString();
            var branchId = configData._headerData.GetCMDTValue(branchkey).Id;
            _transId = vsd.GetMaxTransId(branchId);
            // A zero TransId is logged to TransId.Log.txt and then requested once more for the
            // same branch. If the second call also returns zero, the method carries on with zero.
            if (_transId == 0)
            {
                using (StreamWriter w = File.AppendText(AppDomain.CurrentDomain.BaseDirectory + "/TransId.Log.txt"))
                {
                    w.WriteLine(DateTime.Now + "\t" + "TransId : " + _transId.ToString() + "\n" + "TransId Getting Failed.");
                }
                _transId = vsd.GetMaxTransId(configData._headerData.GetCMDTValue(branchkey).Id);
            }
            if (manualVoucher)
            {
                _voucherSeries = manualVoucherSeries;
                voucherNo = manualVoucherNo;
            }
            else
            {
                // The series is built from the header date and the master series numbers of branch
                // and voucher type, with configData.DefaultVS passed alongside. The number is the
                // highest for that series and menu item, as returned by GetMaxVoucherNo.
                _voucherSeries = vsd.GetAdvancedVoucherSeries(GetVoucherSeriesTextProperties(configData, FMData), configData.DefaultVS);
                voucherNo = vsd.GetMaxVoucherNo(_voucherSeries, FMData.MenuItemId);
            }
            // 24-hour clock, so a save at 2:05:09 PM gives "14:05:09". The same string goes into
            // the key data and the header's Time field.
            var time = string.Format("{0:HH:mm:ss}", System.DateTime.Now);
            var xdata = vsd.GetAdvancedVoucherDataXElement(FMData.MenuItemId, _voucherSeries, voucherNo, _transId, time);
            if (configData._headerData._MyDict.ContainsKey(FColumnNames.Time.ToString()))
                configData._headerData.AssignKeyValue(FColumnNames.Time.ToString(), time);
            return xdata;
        }

        /// <summary>
        /// Uses the same branch rule as GetingTransKeyValues. The voucher type comes from
        /// TransVoucherSeriesKey when the header has it, else from VoucherType, and each is turned
        /// into its master voucher series number.
        /// </summary>
        public GetVSText GetVoucherSeriesTextProperties(FTransFeaturesData configData, LandevelMenuItemData FMData)
        {
            var branchkey = FColumnNames.Branch.ToString();
            if (configData._headerData._MyDict.ContainsKey(FCols.JobCenter.ToString()))
                branchkey = FCols.JobCenter.ToString();
            var voucherKey = FColumnNames.VoucherType.ToString();
            if (configData._headerData._MyDict.ContainsKey(FCols.TransVoucherSeriesKey.ToString()))
                voucherKey = FCols.TransVoucherSeriesKey.ToString();
            GetVSText vsText = new GetVSText()
            {
                Fmdata = FMData,
                Date = configData._headerData.GetDateTimeTValue(FColumnNames.Date.ToString()),
                BranchVST = fdh.GetMasterVoucherSeriesNo(configData._headerData.GetCMDTValue(branchkey).Id),
                VoucherTypeVST = fdh.GetMasterVoucherSeriesNo(configData._headerData.GetCMDTValue(voucherKey).Id),
            };
            return vsText;
        }

        /// <summary>
        /// Returns the whole save batch as one string. With postings on, the sections follow a
        /// fixed order: keys, header, body, pending, pending set-off, ledger, buttons, stock
        /// ledger, other tables, then a synchronization row. Note that ledger comes before buttons
        /// here, the reverse of the order they are prepared in.
        /// </summary>
        public string GetFTransCommonQuery(FTransFeaturesData configData, LandevelMenuItemData FMData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder query = new StringBuilder();

            try
            {
                #region Passing Values to Queries
                string transKeys = string.Empty;
                string headerQuery = string.Empty;
                string bodyQuery = string.Empty;
                string pendingQuery = string.Empty;
                string pendingSetOffQuery = string.Empty;
                string buttonsQuery = string.Empty;
                string ledgerQuery = string.Empty;
                string stockledgerQuery = string.Empty;
                // WithoutPostings zero means a full posting save; any other value skips the key,
                // header, body, pending and ledger sections.
                if (FMData.WithoutPostings == 0)
                {
                    transKeys = GetingTransKeyValues(configData, FMData);
                    headerQuery = _qh.HeaderQueryPreparation(configData, _transId);
                    bodyQuery = _qh.BodyQueryPreparation(_transId, configData);
                    pendingQuery = _qh.PendingQueryPreparation(_transId, FMData.MenuItemId, out _pendingId, configData, screenFunctionalityList);
                    pendingSetOffQuery = _qh.PendingSetoffQueryPreparation(_transId, configData, FMData.MenuItemId, screenFunctionalityList);
                    buttonsQuery = _qh.ButtonsQueryPreparation(configData, _transId, configData._headerData, FMData);
                    ledgerQuery = _qh.LedgerQueryPreparation(_transId, configData, configData._headerData, FMData, screenFunctionalityList);
                    stockledgerQuery = _qh.StockLedgerQueryPreparation(_transId, configData, configData._headerData, FMData, screenFunctionalityList);
                }
                else
                    _transId = FMData.MenuItemId;

                var _otherQuery = _qh.OtherTablesPostingsQueryPreparation(_transId, configData, configData._headerData, FMData, screenFunctionalityList);

                #endregion Passing Values to Queries

                #region Append Queries

                query.AppendLine(transKeys);
                query.AppendLine(headerQuery);
                query.AppendLine(bodyQuery);
                query.AppendLine(pendingQuery);
                query.AppendLine(pendingSetOffQuery);
                query.AppendLine(ledgerQuery);
                query.AppendLine(buttonsQuery);
                query.AppendLine(stockledgerQuery);


                query.AppendLine(_otherQuery);
                // The synchronization row is written only for full posting saves, keyed by the new
                // TransId.
                if (FMData.WithoutPostings == 0)
                    query.AppendLine("Insert into dbo." + FTables.VoucherSynchronizationData.ToString() + " (TransId) values(" + _transId.ToString() + ")");
                #endregion Append Queries
            }
            catch (Exception ex)
            {
                TransLogHelper helper = new TransLogHelper();
                helper.WriteServiceLog(query.ToString(), "In Trans Save " + ex.Message);
            }
            return query.ToString();
        }
        /// <summary>
        /// Records the series and number used by the last save on the menu data, and passes them to
        /// the header through AddVSMembersToDict.
        /// </summary>
        public void SetVSNOToFMData(FTransFeaturesData configData, LandevelMenuItemData fmData)
        {
            fmData.LastVoucherSeries = _voucherSeries;
            fmData.LastVoucherNo = voucherNo;
            vsd.AddVSMembersToDict(_voucherSeries, voucherNo, configData._headerData, 0);
        }
        public void GetMsgAfterSave(FTransFeaturesData configData, LandevelMenuItemData fmData)
        {
            // Runs before reading VoucherSeriesNo from the header, so the header has been given
            // the new series and number before the message is built.
            SetVSNOToFMData(configData, fmData);
            CustomMessageBox msg = new CustomMessageBox(MessageType.Stop, "Transaction saved successfully with VoucherNo " + configData._headerData.GetStringTValue(FColumnNames.VoucherSeriesNo.ToString()));
            msg.ShowDialog();
        }
        /// <summary>
        /// Does not call SetVSNOToFMData; the message shows whatever VoucherSeriesNo the header
        /// already holds.
        /// </summary>
        public void GetMsgAfterUpdate(FTransFeaturesData configData, LandevelMenuItemData fmData)
        {
            CustomMessageBox msg = new CustomMessageBox(MessageType.Stop, "Transaction updated successfully with VoucherNo " + configData._headerData.GetStringTValue(FColumnNames.VoucherSeriesNo.ToString()));
            msg.ShowDialog();
        }

        #region HoldSaveFunctions
        /// <summary>
        /// Builds a held-transaction batch: keys, header, body, hold stock, then other tables, with
        /// no pending, ledger, button or synchronization sections. The series and number come from
        /// the caller, and the time in the key data is empty.
        /// </summary>
        public string HoldTransSaveQuery(FTransFeaturesData configData, LandevelMenuItemData holdMenuData, string vs, int vno, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            #region Variables
            string transKeys = string.Empty;
            string headerQuery = string.Empty;
            string bodyQuery = string.Empty;
            string holdStockQuery = string.Empty;
            #endregion Variables
            // Unlike a normal save, only JobCenter is read here, with no Branch fallback and no
            // retry on a zero TransId.
            var branchId = configData._headerData.GetCMDTValue(FCols.JobCenter.ToString()).Id;
            _transId = vsd.GetMaxTransId(branchId);
            transKeys = vsd.GetAdvancedVoucherDataXElement(holdMenuData.MenuItemId, vs, vno, _transId, string.Empty);
            headerQuery = _qh.HeaderQueryPreparation(configData, _transId);
            bodyQuery = _qh.BodyQueryPreparation(_transId, configData);
            holdStockQuery = _qh.HoldStockQueryPreparation(_transId, configData, configData._headerData, holdMenuData, screenFunctionalityList);
            var _otherQuery = _qh.OtherTablesPostingsQueryPreparation(_transId, configData, configData._headerData, holdMenuData, screenFunctionalityList);
            StringBuilder query = new StringBuilder();
            query.AppendLine(transKeys);
            query.AppendLine(headerQuery);
            query.AppendLine(bodyQuery);
            query.AppendLine(holdStockQuery);
            query.AppendLine(_otherQuery);
            return query.ToString();
        }
        #endregion HoldSaveFunctions

        #region Methods
        /// <summary>
        /// Returns true when UpdateRRP is off. When it is on, returns true only if an RRP price
        /// list with a positive Id is selected; otherwise it shows a warning and returns false.
        /// </summary>
        public bool RRPPriceListValidation(FTransFeaturesData configData)
        {
            if (configData._headerData.GetBooleanTValue(FColumnNames.UpdateRRP.ToString()))
            {
                // The null check comes first, so a missing selection returns false instead of
                // throwing on Id.
                if (configData._headerData.GetCMDTValue(FColumnNames.RRPPriceList.ToString()) != null &&
                     configData._headerData.GetCMDTValue(FColumnNames.RRPPriceList.ToString()).Id > 0)
                    return true;
                else
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Warning, "Please select RRP PriceList.");
                    msg.ShowDialog();
                    return false;
                }
            }
            else
                return true;
        }
        /// <summary>
        /// When UpdateRRP is set, runs one rate upsert per qualifying row of body tab B1. Any
        /// exception inside the loop ends the remaining updates without being reported.
        /// </summary>
        public void UpdateRRP(FTransFeaturesData configData)
        {
            if (configData._headerData.GetBooleanTValue(FColumnNames.UpdateRRP.ToString()))
            {
                try
                {
                    BFD body = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), configData);
                    int Rowindex = 0;
                    foreach (var row in body.dgBody._bodyDataSource)
                    {
                        if (Rowindex < body.dgBody._bodyDataSource.Count)
                        {
                            Rowindex += 1;
                            MstBaseUnitData data = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(row.GetCMDTValue(FColumnNames.Product.ToString()).Id);
                            // Only rows whose product is a serial-number product and whose RRP is
                            // above zero are written; a row with RRP 0 is skipped.
                            if (data.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNo)) && row.GetDecimalTValue(FColumnNames.RRP.ToString())>0)
                            {

                                // The product's base unit comes from its master data and is placed
                                // in the inserted rate row.
                                var query = RRPUpdationQuery(row, data.BaseUnit.Id, configData);
                                var res = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);
                            }
                        }
                    }
                }
                catch { }
            }
        }
        private string RRPUpdationQuery(FTransDynamicData data, long baseUnit, FTransFeaturesData configData)
        {
            var query = " declare @Rno int " + Environment.NewLine +
                   " Set @Rno=ISNULL((Select Max(RNo) from dbo.MstRates Where MstId=" + data.GetCMDTValue(FColumnNames.Product.ToString()).Id.ToString() + "),1) " + Environment.NewLine +
                   " If Not Exists(Select 1 from dbo.MstRates Where MstId=" + data.GetCMDTValue(FColumnNames.Product.ToString()).Id.ToString() + " and PriceListId=" + configData._headerData.GetCMDTValue(FColumnNames.RRPPriceList.ToString()).Id.ToString() + " and EffectiveFrom='" + configData._headerData.GetDateyyyyMMddTValue(FColumnNames.Date.ToString()) + "') " + Environment.NewLine +
                   " Begin " + Environment.NewLine +
                   " Insert into dbo.MstRates Values(1119,1119,@Rno," + data.GetCMDTValue(FColumnNames.Product.ToString()).Id.ToString() + "," + configData._headerData.GetCMDTValue(FColumnNames.RRPPriceList.ToString()).Id.ToString() + ",'" + configData._headerData.GetDateyyyyMMddTValue(FColumnNames.Date.ToString()) + "', " + data.GetDecimalTValue(FColumnNames.SRate.ToString()).ToString() + ",0,0,0," + baseUnit.ToString() + ",0, " + data.GetDecimalTValue(FColumnNames.RRP.ToString()).ToString() + ",0) " + Environment.NewLine +
                   " End " + Environment.NewLine +
                   " Else If Exists(Select 1 from dbo.MstRates Where MstId=" + data.GetCMDTValue(FColumnNames.Product.ToString()).Id.ToString() + " and PriceListId=" + configData._headerData.GetCMDTValue(FColumnNames.RRPPriceList.ToString()).Id.ToString() + " and EffectiveFrom='" + configData._headerData.GetDateyyyyMMddTValue(FColumnNames.Date.ToString()) + "') " + Environment.NewLine +
                   " Begin " + Environment.NewLine +
                   " Update dbo.MstRates Set  Rate=  " + data.GetDecimalTValue(FColumnNames.SRate.ToString()).ToString() + ", MaxRate= " + data.GetDecimalTValue(FColumnNames.RRP.ToString()).ToString() + " Where MstId=" + data.GetCMDTValue(FColumnNames.Product.ToString()).Id.ToString() + " and PriceListId=" + configData._headerData.GetCMDTValue(FColumnNames.RRPPriceList.ToString()).Id.ToString() + " and EffectiveFrom='" + configData._headerData.GetDateyyyyMMddTValue(FColumnNames.Date.ToString()) + "' " + Environment.NewLine +
                   " End ";

            // Values are written into the text directly; decimals use ToString() and so follow the
            // current culture's format.
            return query;
        }
        #endregion Methods
        #endregion Methods
    }
}
