/*
 * Turns a transaction's header and body grid values into ledger insert statement text and runs the
 * reprint flow that reloads a saved transaction by voucher series and number. TransLedgerHelper
 * has two entry points. One filters a screen functionality list by address prefix "H" or "B"; the
 * other walks the config's header and body column lists. Both send each ledger definition whose
 * key value is non-zero to GetLedgerQuery, which resolves date, branch, accounts, amounts,
 * narration and tab, then emits a mirrored pair of rows. TransReprintProcess gets a voucher from a
 * dialog or a report tag, writes the voucher fields into the header data and hands off to a view
 * process.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using GarlaRex.UserReports;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using Ionic.Zip;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Linq;

namespace ZendaVan.BriroRen.TransHelper
{
    /// <summary>
    /// Holds only an empty constructor; the ledger and reprint logic is in the two structs below.
    /// </summary>
    public class TransHelper
    {
        public TransHelper()
        {
        }
    }

    /// <summary>
    /// Stateless apart from _oth: every method reads its inputs from parameters and returns query
    /// text, so the same instance can be reused across transactions.
    /// </summary>
    public struct TransLedgerHelper
    {
        /// <summary>
        /// Read only by FBodyLedgerQueryPreparation, to find a body grid by its address and to
        /// count that grid's rows.
        /// </summary>
        OtherFunHelper _oth;
        /// <summary>
        /// Returns the header statements followed by the body statements. Each part is joined with
        /// AppendLine, so the result holds line breaks and is blank-line only when no definition
        /// produces a posting. configData is used only by the body part.
        /// </summary>
        public string GetFLedgerQueryPreparation(long transId, TransFeaturesData configData, TransDynamicData headerData, FusilMenuItemData fmData,
            List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder _query = new StringBuilder();
            _query.AppendLine(FHeaderLedgerQueryPreparation(transId, configData, headerData, fmData, screenFunctionalityList));
            _query.AppendLine(FBodyLedgerQueryPreparation(transId, configData, headerData, fmData, screenFunctionalityList));
            return _query.ToString();
        }

        private string FHeaderLedgerQueryPreparation(long transId, TransFeaturesData configData,
            TransDynamicData headerData, FusilMenuItemData fmData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder _query = new StringBuilder();
            // Keeps header entries that own at least one ledger definition. Every entry's address
            // must be non-null, because StartsWith is called on it.
            List<ScreenLevelFunctionalityData> _fHead = screenFunctionalityList.Where(x => x.address.StartsWith("H") && x._screenLevelLedgerList.Count() > 0).ToList();
            if (_fHead != null && _fHead.Count() > 0)
            {
                for (int i = 0; i < _fHead.Count(); i++)
                {
                    if (_fHead[i]._screenLevelLedgerList.Count() > 0)
                    {
                        for (int j = 0; j < _fHead[i]._screenLevelLedgerList.Count(); j++)
                        {
                            // A definition is posted only when its Key is set and that member's
                            // header value is non-zero. A zero amount therefore produces no rows.
                            // Header postings always use row number 1, and the header data is
                            // passed both as header and as row data.
                            if (!string.IsNullOrEmpty(_fHead[i]._screenLevelLedgerList[j].Key) && headerData.GetDecimalResultOfMember(_fHead[i]._screenLevelLedgerList[j].Key) != 0)
                            {
                                _query.AppendLine(GetLedgerQuery(_fHead[i]._screenLevelLedgerList[j], headerData, transId, headerData, 1, fmData));
                            }
                        }
                    }
                }
            }
            return _query.ToString();
        }

        private string FBodyLedgerQueryPreparation(long transId, TransFeaturesData configData,
            TransDynamicData headerData, FusilMenuItemData fmData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder _query = new StringBuilder();
            // Body entries are chosen by an address prefix of "B", the same way header entries use
            // "H" above.
            List<ScreenLevelFunctionalityData> _fBody = screenFunctionalityList.Where(x => x.address.StartsWith("B") && x._screenLevelLedgerList.Count() > 0).ToList();
            if (_fBody != null && _fBody.Count() > 0)
            {
                for (int i = 0; i < _fBody.Count(); i++)
                {
                    // Looks up the body grid that matches this entry's address; its data source
                    // supplies the per-row values below.
                    TransBodyFeaturesData _bodyData = _oth.GetTransBodyFeaturesData(_fBody[i].address, configData);
                    if (_fBody[i]._screenLevelLedgerList.Count() > 0)
                    {
                        int _rows = _oth.GetRowsCountOfBody(_bodyData);
                        if (_rows > 0)
                        {
                            // Rows form the outer loop and definitions the inner loop, so the
                            // output is grouped by row. With 3 rows and 2 definitions, at most 6
                            // statement pairs are produced, in the order row1-def1, row1-def2,
                            // row2-def1, and so on.
                            for (int j = 0; j < _rows; j++)
                            {
                                for (int k = 0; k < _fBody[i]._screenLevelLedgerList.Count(); k++)
                                {
                                    // The zero test reads the Key from the current grid row, not
                                    // from the header, so each row posts only its own non-zero
                                    // lines.
                                    if (!string.IsNullOrEmpty(_fBody[i]._screenLevelLedgerList[k].Key) && _bodyData.dgBody._bodyDataSource[j].GetDecimalResultOfMember(_fBody[i]._screenLevelLedgerList[k].Key) != 0)
                                    {
                                        // RowNo is 1-based: grid index j = 0 is written as row 1.
                                        _query.AppendLine(GetLedgerQuery(_fBody[i]._screenLevelLedgerList[k], headerData, transId, _bodyData.dgBody._bodyDataSource[j], j + 1, fmData));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return _query.ToString();
        }

        /// <summary>
        /// Same output shape as GetFLedgerQueryPreparation, but driven by the config's own header
        /// and body column lists instead of a functionality list.
        /// </summary>
        public string GetLedgerQueryPreparation(long transId, TransFeaturesData configData,
            TransDynamicData headerData, FusilMenuItemData fmData)
        {
            StringBuilder _query = new StringBuilder();
            _query.AppendLine(HeaderLedgerQueryPreparation(transId, configData, headerData, fmData));
            _query.AppendLine(BodyLedgerQueryPreparation(transId, configData, headerData, fmData));
            return _query.ToString();
        }

        string HeaderLedgerQueryPreparation(long transId, TransFeaturesData configData,
            TransDynamicData headerData, FusilMenuItemData fmData)
        {
            StringBuilder _query = new StringBuilder();
            // Every header column in the config is scanned; only those with ledger definitions
            // contribute.
            for (int i = 0; i < configData.TransHeaderColsList.Count(); i++)
            {
                if (configData.TransHeaderColsList[i]._screenLevelLedgerList.Count() > 0)
                {
                    TransHeaderFeaturesData _hCols = configData.TransHeaderColsList[i];
                    for (int j = 0; j < _hCols._screenLevelLedgerList.Count(); j++)
                    {
                        // Same rule as the functionality path: the Key must be set and its header
                        // value must be non-zero, and the posting uses row number 1.
                        if (!string.IsNullOrEmpty(_hCols._screenLevelLedgerList[j].Key) && headerData.GetDecimalResultOfMember(_hCols._screenLevelLedgerList[j].Key) != 0)
                        {
                            _query.AppendLine(GetLedgerQuery(_hCols._screenLevelLedgerList[j], headerData, transId, headerData, 1, fmData));
                        }
                    }
                }

            }
            return _query.ToString();
        }

        string BodyLedgerQueryPreparation(long transId, TransFeaturesData configData,
            TransDynamicData headerData, FusilMenuItemData fmData)
        {
            StringBuilder _query = new StringBuilder();
            for (int i = 0; i < configData.TransBodyColsList.Count(); i++)
            {
                if (configData.TransBodyColsList[i]._screenLevelLedgerList.Count() > 0)
                {
                    TransBodyFeaturesData _bCols = configData.TransBodyColsList[i];
                    // The row count comes from a fresh TransHelpers instance here, not from _oth.
                    int _rows = new TransHelpers().GetRowsCountOfBody(_bCols);
                    if (_rows > 0)
                    {
                        for (int k = 0; k < _rows; k++)
                        {
                            for (int j = 0; j < _bCols._screenLevelLedgerList.Count(); j++)
                            {
                                // Each row is tested against its own value of the Key. For
                                // example, a row holding 0 for the Key is skipped, while the next
                                // row holding 250 is posted with RowNo k + 1.
                                if (!string.IsNullOrEmpty(_bCols._screenLevelLedgerList[j].Key) && _bCols.dgBody._bodyDataSource[k].GetDecimalResultOfMember(_bCols._screenLevelLedgerList[j].Key) != 0)
                                {
                                    _query.AppendLine(GetLedgerQuery(_bCols._screenLevelLedgerList[j], headerData, transId, _bCols.dgBody._bodyDataSource[k], (k + 1), fmData));
                                }
                            }
                        }
                    }
                }
            }
            return _query.ToString();
        }

        /// <summary>
        /// Every value is resolved once and then written into two rows. The second row swaps
        /// account with contra account and debit with credit. For example, account 10, contra 20,
        /// debit 100 and credit 0 give row one as 10/20/100/0 and row two as 20/10/0/100, so each
        /// posting balances.
        /// </summary>
        string GetLedgerQuery(FTransLedgerData lData, TransDynamicData headerData, long _transId, TransDynamicData rowData, int rno, FusilMenuItemData fmData)
        {
            string _qry = string.Empty;
            string _date = GetLedgerDate(lData, headerData);
            long _branch = GetLedgerBranch(lData, headerData);
            long _account = GetLedgerAccount(lData, headerData, rowData);
            long _contraAcc = GetLedgerContraAccount(lData, headerData, rowData);
            decimal _debit = GetDebitValue(lData, headerData, rowData);
            decimal _credit = GetCreditValue(lData, headerData, rowData);
            string _narration = GetNarrationValue(lData, headerData, rowData);
            int _tab = GetTabId(lData);

            // Column names come from the LedgerTableColumns enum names. Dictionary.Add would throw
            // on a repeated key, so each column is added exactly once.
            Dictionary<string, object> _drData = new Dictionary<string, object>();
            _drData.Add(LedgerTableColumns.MANUItemId.ToString(), fmData.MenuItemId);
            _drData.Add(LedgerTableColumns.TransId.ToString(), _transId);
            _drData.Add(LedgerTableColumns.RowNo.ToString(), rno);
            // The date is wrapped in single quotes so it lands as a string literal. Its text is
            // inserted without escaping.
            _drData.Add(LedgerTableColumns.Date.ToString(), "'" + _date + "'");
            _drData.Add(LedgerTableColumns.Branch.ToString(), _branch);
            _drData.Add(LedgerTableColumns.AccountId.ToString(), _account);
            _drData.Add(LedgerTableColumns.ContraAccountId.ToString(), _contraAcc);
            _drData.Add(LedgerTableColumns.DebitValue.ToString(), _debit);
            _drData.Add(LedgerTableColumns.CreditValue.ToString(), _credit);
            // Single quotes inside the narration are doubled before it is quoted, so text such as
            // O'Neil becomes 'O''Neil' and does not end the literal early.
            _drData.Add(LedgerTableColumns.Narration.ToString(), "'" + _narration.Replace("'", "''") + "'");
            _drData.Add(LedgerTableColumns.TabId.ToString(), _tab);

            Dictionary<string, object> _crData = new Dictionary<string, object>();
            _crData.Add(LedgerTableColumns.MANUItemId.ToString(), fmData.MenuItemId);
            _crData.Add(LedgerTableColumns.TransId.ToString(), _transId);
            _crData.Add(LedgerTableColumns.RowNo.ToString(), rno);
            _crData.Add(LedgerTableColumns.Date.ToString(), "'" + _date + "'");
            _crData.Add(LedgerTableColumns.Branch.ToString(), _branch);
            _crData.Add(LedgerTableColumns.AccountId.ToString(), _contraAcc);
            _crData.Add(LedgerTableColumns.ContraAccountId.ToString(), _account);
            _crData.Add(LedgerTableColumns.DebitValue.ToString(), _credit);
            _crData.Add(LedgerTableColumns.CreditValue.ToString(), _debit);
            _crData.Add(LedgerTableColumns.Narration.ToString(), "'" + _narration.Replace("'", "''") + "'");
            _crData.Add(LedgerTableColumns.TabId.ToString(), _tab);

            // The two insert statements are joined with no separator of their own; any separator
            // has to come from PrepareInsertQuery.
            _qry += new PrepareQueryHelper().PrepareInsertQuery(FTables.Ledger.ToString(), _drData);
            _qry += new PrepareQueryHelper().PrepareInsertQuery(FTables.Ledger.ToString(), _crData);
            return _qry;
        }

        /// <summary>
        /// An empty TabId gives 0. Otherwise the text must be a LedgerTabIds member name, matched
        /// case-sensitively, or a numeric string. Any other text makes Enum.Parse throw an
        /// ArgumentException, which this method does not catch.
        /// </summary>
        int GetTabId(FTransLedgerData lData)
        {
            int _tab = 0;
            if (!string.IsNullOrEmpty(lData.TabId))
            {
                _tab = (int)Enum.Parse(typeof(LedgerTabIds), lData.TabId);
                return _tab;
            }
            else
                return _tab;
        }

        /// <summary>
        /// The value source is chosen by the tab name. A name starting with "H" reads the header,
        /// any other non-empty name reads the current row, and no name falls back to the header. An
        /// empty Debit member gives 0.
        /// </summary>
        decimal GetDebitValue(FTransLedgerData lData, TransDynamicData headerData, TransDynamicData rowData)
        {
            decimal _debit = 0;
            if (!string.IsNullOrEmpty(lData.Debit))
            {
                if (!string.IsNullOrEmpty(lData.DebitTabName))
                {
                    if (lData.DebitTabName.StartsWith("H"))
                        _debit = headerData.GetDecimalResultOfMember(lData.Debit);
                    else
                        _debit = rowData.GetDecimalResultOfMember(lData.Debit);
                }
                else
                {
                    _debit = headerData.GetDecimalResultOfMember(lData.Debit);
                }
            }
            return _debit;
        }

        /// <summary>
        /// Uses the same source rules as GetDebitValue, applied to the Credit member and
        /// CreditTabName.
        /// </summary>
        decimal GetCreditValue(FTransLedgerData lData, TransDynamicData headerData, TransDynamicData rowData)
        {
            decimal _credit = 0;
            if (!string.IsNullOrEmpty(lData.Credit))
            {
                if (!string.IsNullOrEmpty(lData.CreditTabName))
                {
                    if (lData.CreditTabName.StartsWith("H"))
                        _credit = headerData.GetDecimalResultOfMember(lData.Credit);
                    else
                        _credit = rowData.GetDecimalResultOfMember(lData.Credit);
                }
                else
                {
                    _credit = headerData.GetDecimalResultOfMember(lData.Credit);
                }
            }
            return _credit;
        }

        /// <summary>
        /// Uses the same header-or-row selection, but reads text through GetStringResultForPosting.
        /// An empty Narration member gives an empty string, which GetLedgerQuery still quotes as
        /// ''.
        /// </summary>
        string GetNarrationValue(FTransLedgerData lData, TransDynamicData headerData, TransDynamicData rowData)
        {
            string _narr = string.Empty;
            if (!string.IsNullOrEmpty(lData.Narration))
            {
                if (!string.IsNullOrEmpty(lData.NarrationTabName))
                {
                    if (lData.NarrationTabName.StartsWith("H"))
                        _narr = headerData.GetStringResultForPosting(lData.Narration);
                    else
                        _narr = rowData.GetStringResultForPosting(lData.Narration);
                }
                else
                {
                    _narr = headerData.GetStringResultForPosting(lData.Narration);
                }
            }
            return _narr;
        }

        /// <summary>
        /// A configured Date member is read from the header in yyyyMMdd form. Without one, the
        /// header's own posting date-time is used instead. The date is never read from a body row.
        /// </summary>
        string GetLedgerDate(FTransLedgerData lData, TransDynamicData headerData)
        {
            if (!string.IsNullOrEmpty(lData.Date))
            {
                return headerData.GetDateyyyyMMddOfMember(lData.Date);
            }
            else
                return headerData.GetDateTimeForPosting();
        }

        /// <summary>
        /// The branch always comes from the header, as the Id of the master-data record held in
        /// that member. An unset BranchId gives 0.
        /// </summary>
        long GetLedgerBranch(FTransLedgerData lData, TransDynamicData headerData)
        {
            if (!string.IsNullOrEmpty(lData.BranchId))
            {
                return headerData.GetCommonMstDataResultOfMember(lData.BranchId).Id;
            }
            else
                return 0;
        }

        /// <summary>
        /// First tries the Id of the master-data record in the member. If that Id is 0, it parses
        /// the member's text as a long. For example, text "1045" with no master record gives 1045,
        /// while text "abc" leaves 0 because TryParse fails.
        /// </summary>
        long GetLedgerAccount(FTransLedgerData lData, TransDynamicData headerData, TransDynamicData rowData)
        {
            long _acc = 0;
            if (!string.IsNullOrEmpty(lData.AccountId))
            {
                if (!string.IsNullOrEmpty(lData.AccountIdTabName))
                {
                    // A tab name starting with "H" reads the header. Any other non-empty tab name
                    // reads the current body row.
                    if (lData.AccountIdTabName.StartsWith("H"))
                    {
                        _acc = headerData.GetCommonMstDataResultOfMember(lData.AccountId).Id;
                        if (_acc == 0)
                        {
                            long _temp = 0;
                            long.TryParse(headerData.GetStringResultOfMember(lData.AccountId), out _temp);
                            _acc = _temp;
                        }
                    }
                    else
                    {
                        _acc = rowData.GetCommonMstDataResultOfMember(lData.AccountId).Id;
                        if (_acc == 0)
                        {
                            long _temp = 0;
                            long.TryParse(rowData.GetStringResultOfMember(lData.AccountId), out _temp);
                            _acc = _temp;
                        }
                    }
                }
                else
                {
                    _acc = headerData.GetCommonMstDataResultOfMember(lData.AccountId).Id;
                    if (_acc == 0)
                    {
                        long _temp = 0;
                        long.TryParse(headerData.GetStringResultOfMember(lData.AccountId), out _temp);
                        _acc = _temp;
                    }
                }
            }
            return _acc;
        }

        /// <summary>
        /// Follows the same three-way header/row/default selection and the same parse fallback as
        /// GetLedgerAccount, applied to the contra account fields. GetLedgerQuery swaps this value
        /// with the account on the mirrored row.
        /// </summary>
        long GetLedgerContraAccount(FTransLedgerData lData, TransDynamicData headerData, TransDynamicData rowData)
        {
            long _acc = 0;
            if (!string.IsNullOrEmpty(lData.ContraAccountId))
            {
                if (!string.IsNullOrEmpty(lData.ContraAccountIdTabName))
                {
                    if (lData.ContraAccountIdTabName.StartsWith("H"))
                    {
                        _acc = headerData.GetCommonMstDataResultOfMember(lData.ContraAccountId).Id;
                        if (_acc == 0)
                        {
                            long _temp = 0;
                            long.TryParse(headerData.GetStringResultOfMember(lData.ContraAccountId), out _temp);
                            _acc = _temp;
                        }
                    }
                    else
                    {
                        _acc = rowData.GetCommonMstDataResultOfMember(lData.ContraAccountId).Id;
                        if (_acc == 0)
                        {
                            long _temp = 0;
                            long.TryParse(rowData.GetStringResultOfMember(lData.ContraAccountId), out _temp);
                            _acc = _temp;
                        }
                    }
                }
                else
                {
                    _acc = headerData.GetCommonMstDataResultOfMember(lData.ContraAccountId).Id;
                    if (_acc == 0)
                    {
                        long _temp = 0;
                        long.TryParse(headerData.GetStringResultOfMember(lData.ContraAccountId), out _temp);
                        _acc = _temp;
                    }
                }
            }
            return _acc;
        }
    }

    public struct TransReprintProcess
    {
        /// <summary>
        /// Shows the reprint dialog modally, with focus set on the voucher series box. On OK, the
        /// voucher number, series and display text are written into the header data before the view
        /// runs, and they stay there even if the voucher is not found. A cancel triggers the menu
        /// refresh and returns 0.
        /// </summary>
        public long ReprintTransactionProcess(FusilMenuItemData fmData, TransFeaturesData configData)
        {
            V2ReprintTransWindow _wRePrint = new V2ReprintTransWindow(fmData.MenuItemId);
            _wRePrint.txtVoucherSeries.Focus();
            _wRePrint.cwin.ShowDialog();
            if (_wRePrint.cwin.OKClicked)
            {
                VSDisplayHelper _vsData = new VSDisplayHelper(fmData);
                string _displayVs = _vsData.GetVoucherSeriesNoWithCharacter(_wRePrint.VoucherSeries, _wRePrint.VoucherNo);
                configData._headerData.AssignKeyValue("VoucherNo", _wRePrint.VoucherNo);
                configData._headerData.AssignKeyValue("VoucherSeries", _wRePrint.VoucherSeries);
                configData._headerData.AssignKeyValue("VoucherSeriesNo", _displayVs);
                long _id = new TransViewProcess().ViewMechanism(_wRePrint.VoucherSeries, _wRePrint.VoucherNo,
                    fmData.MenuItemId, configData);
                // The view returns an id greater than 0 only for a voucher it found; that id is
                // passed back to the caller.
                if (_id > 0)
                {
                    return _id;
                }
                else
                {
                    CustomMessageBox _cus = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                    _cus.ShowDialog();
                    // An invalid voucher shows a message and reopens the dialog by calling this
                    // method again. Each retry adds a stack frame until the user enters a valid
                    // voucher or cancels.
                    return ReprintTransactionProcess(fmData, configData);
                }
            }
            else
            {
                new TransHelpers().NewMenuCallingWhenRefreshTransaction(fmData);
            }
            return 0;
        }

        /// <summary>
        /// When showWindow is true, a dialog supplies the voucher and the transaction id is looked
        /// up first. Header fields are written only after a match. Cancel returns 0 without the
        /// menu refresh the other overload performs. When showWindow is false, the voucher comes
        /// from an FReportToTransData tag on the menu item.
        /// </summary>
        public long ReprintTransactionProcess(FusilMenuItemData fmData, FTransFeaturesData configData, FusilBaseTrans baseTrans, bool showWindow)
        {
            if (showWindow)
            {
                V2ReprintTransWindow _wRePrint = new V2ReprintTransWindow(fmData.MenuItemId);
                _wRePrint.txtVoucherSeries.Focus();
                _wRePrint.cwin.ShowDialog();
                if (_wRePrint.cwin.OKClicked)
                {
                    long _transId = new TransHelpers().VoucherTransIdGetting(_wRePrint.VoucherSeries, _wRePrint.VoucherNo, fmData.MenuItemId);
                    if (_transId > 0)
                    {
                        TransReprintMechanism(baseTrans, _transId, fmData, configData, _wRePrint.VoucherSeries, _wRePrint.VoucherNo);
                        return _transId;
                    }
                    else
                    {
                        CustomMessageBox _cus = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                        _cus.ShowDialog();
                        // Retries recursively in the same way as the other overload, keeping
                        // showWindow true.
                        return ReprintTransactionProcess(fmData, configData, baseTrans, showWindow);
                    }
                }
            }
            else
            {
                if (fmData.Tag != null && fmData.Tag is FReportToTransData)
                {
                    FReportToTransData _rpTrData = (FReportToTransData)fmData.Tag;
                    // A tag whose TransId is 0 or less falls through and returns 0, without
                    // showing a message.
                    if (_rpTrData.TransId > 0)
                    {
                        TransReprintMechanism(baseTrans, _rpTrData.TransId, fmData, configData, _rpTrData.VS, _rpTrData.VNo);
                        return _rpTrData.TransId;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Writes the voucher fields, then loads the transaction through a view process in Reprint
        /// mode; the view process is disposed when the using block ends. The time is fetched only
        /// when the header already has a Time key. It is assigned after ViewMechanism, so the
        /// fetched value is what stays in the header.
        /// </summary>
        void TransReprintMechanism(FusilBaseTrans baseTrans, long transId, FusilMenuItemData fmData, FTransFeaturesData configData, string vs, int vno)
        {
            VSDisplayHelper _vsData = new VSDisplayHelper(fmData);
            string _displayVs = _vsData.GetVoucherSeriesNoWithCharacter(vs, vno);
            configData._headerData.AssignKeyValue("VoucherNo", vno);
            configData._headerData.AssignKeyValue("VoucherSeries", vs);
            configData._headerData.AssignKeyValue("VoucherSeriesNo", _displayVs);
            using (FusilTransViewProcess _tvp = new FusilTransViewProcess(baseTrans))
            {
                _tvp.ViewMechanism(transId, fmData.MenuItemId, configData, TypeOfInterface.Reprint.ToString(), string.Empty);
                if (configData._headerData._MyDict.ContainsKey(FColumnNames.Time.ToString()))
                {
                    string _timeStr = new TransHelpers().VoucherTimeGetting(transId);
                    configData._headerData.AssignKeyValue(FColumnNames.Time.ToString(), _timeStr);
                }
            }
        }
    }
}
