/*
 * Loads a saved or copied inter-branch voucher, held as XML, into the view model's shared state
 * (`_headerData` and `_transId`) for funds transfer, funds received and stock transfer screens.
 * Each entry method walks the voucher's sections and hands each one to a header filler or a body
 * filler, then calls `UpdateFooterData` after the body. The body fillers match the contra account
 * against `AccountList` and take the pending id from a pending section the entry method picked up
 * earlier in the walk. Some of them also total related rows from XML tables read through `tvH`.
 * Sections are handled in document order and every filler writes into the same `_headerData`, so a
 * pending section must come before Accounts to be used, and a later element overwrites values an
 * earlier one set.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Data;
using System.Windows;
using BrivaVio;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.Helpers;

namespace PrivoLia
{
    public partial class InterBranchViewModel
    {
        #region Filling For Stock Transfer -- Fusilerp_Server


        /// <summary>
        /// Walks the grandchildren of the root, so each child of the root is a wrapper whose own
        /// children are the Header, Accounts and Pending sections. Header is applied only when
        /// `requiredClear` is true. Pending's ids are copied into `HeaderPendingId` only in edit
        /// mode.
        /// </summary>
        public void FillingValuesForServerStockTransfer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Starts as an empty placeholder, so Accounts read before any Pending section sees no
            // elements and leaves `PendingId` unchanged.
            XElement PendingXEle = new XElement("Data");
            string pendingVNo = string.Empty;

            // Document order matters here, because `PendingXEle` is replaced only when the loop
            // reaches Pending. A Pending section placed after Accounts is never passed to the body
            // filler.
            foreach (XElement item in editedDataXEle.Elements().Elements())
            {
                if (item.Name.ToString() == "Header")
                {
                    if (requiredClear)
                    {
                        HeaderFillingValuesAtEditModeForFTB(item, editMode);
                    }
                }
                else if (item.Name.ToString() == "Accounts")
                {
                    // The footer is recalculated right after the body values change, once per
                    // Accounts section.
                    BodyFillingValuesForFundsTransfer(item, PendingXEle, requiredClear);
                    UpdateFooterData();
                }
                else if (item.Name.ToString() == "Pending")
                {
                    // The pending section is kept for any Accounts section that follows it, in
                    // this wrapper or a later one, because the variable lives outside the loop.
                    PendingXEle = item;
                    if (editMode)
                    {
                        FillingPendingId(item);
                    }
                }
            }
        }

        /// <summary>
        /// Scans the pending rows and stores the id of each row whose `PendingTypeId` equals the
        /// integer value of `InterBranchPreSales`. When several rows match, the last one wins. When
        /// none match, `HeaderPendingId` keeps its earlier value.
        /// </summary>
        void FillingPendingId(XElement pendingsXEle)
        {
            if (pendingsXEle != null && pendingsXEle.HasElements)
            {
                foreach (XElement xele in pendingsXEle.Elements())
                {
                    // Both sides are compared as `Int32`, so a row without a `PendingTypeId`
                    // attribute throws a `NullReferenceException`, and a non-numeric value throws
                    // a `FormatException`.
                    if (Convert.ToInt32(PendingType.InterBranchPreSales).Equals(Convert.ToInt32(xele.Attribute("PendingTypeId").Value)))
                    {
                        _headerData.HeaderPendingId = Convert.ToInt64(xele.Attribute("PendingId").Value);
                    }
                }
            }
        }


        /// <summary>
        /// Copies every child of the Header section into `_headerData`; with more than one child,
        /// the last one's values remain. Required attributes are read with `.Value` directly, so a
        /// missing one throws. `TransactedUser`, `DivisionId` and `CostCentreId` are optional and
        /// leave the old value in place when absent.
        /// </summary>
        public void HeaderFillingValuesAtEditModeForFTB(XElement headerXEle, bool editMode)
        {
            // Each child element is one header record whose attributes hold the ids and values
            // read below.
            foreach (XElement xele in headerXEle.Elements())
            {
                // In edit mode the stored transaction id and date are kept. Otherwise `_transId`
                // is reset to 0 and the date becomes the current time, so the loaded data is
                // treated as a new voucher.
                if (editMode)
                {
                    _transId = Convert.ToInt64(xele.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(xele.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }

                if (xele.Attribute("TransactedUser") != null)
                    _headerData.TransactedUser = xele.Attribute("TransactedUser").Value;

                // The branch is first loaded by id and then passed to `ValidateWithGivenIdAndList`
                // together with `BranchList`, which decides the value finally stored.
                CommonMstData Branch = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(Branch, BranchList);

                // The requested branch comes from the `TaxTypeId` attribute and is checked against
                // `ToBranchList` rather than `BranchList`.
                CommonMstData BranchRequested = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("TaxTypeId").Value);
                _headerData.BranchRequested = lh.ValidateWithGivenIdAndList(BranchRequested, ToBranchList);

                // These master values go through `GetMstNamefromDBifnotexistinLogsession` instead
                // of the list-validated lookup used for the two branches.
                _headerData.Currency = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                _headerData.Executive = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ExecutiveId").Value);
                // Division and cost centre are set only when their attributes are present;
                // otherwise the current values stay.
                if (xele.Attribute("DivisionId") != null)
                    _headerData.Division = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("DivisionId").Value);

                if (xele.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("CostCentreId").Value);

                // The reference bill and remarks attributes are required, and `RefBillDate` must
                // parse as a date or `Convert.ToDateTime` throws.
                _headerData.RefBillNo = xele.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(xele.Attribute("RefBillDate").Value);
                _headerData.Remarks = xele.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Fills the funds-transfer line from each `AccountsData` child, ignoring other child
        /// names. Amounts and instrument details come straight from the element's attributes.
        /// `PendingId` comes from the pending section the caller collected.
        /// </summary>
        public void BodyFillingValuesForFundsTransfer(XElement accountsXEle, XElement pendingXele, bool clearingRequired)
        {
            foreach (XElement accountsDataXEle in accountsXEle.Elements())
            {
                if (accountsDataXEle.Name.ToString() == "AccountsData")
                {
                    // Matches the contra account by id against `AccountList`; the attribute is
                    // parsed as `Int64` inside the predicate.
                    var selectedAccount = AccountList.Where(x => x.Id.Equals(Convert.ToInt64(accountsDataXEle.Attribute("ContraAccountId").Value))).ToList();

                    // When no account matches, `_headerData.Account` keeps whatever it held
                    // before.
                    if (selectedAccount != null && selectedAccount.Count > 0)
                    {
                        _headerData.Account = selectedAccount[0];
                    }

                    _headerData.Amount = Convert.ToDecimal(accountsDataXEle.Attribute("Amount").Value);
                    _headerData.AmountInCC = Convert.ToDecimal(accountsDataXEle.Attribute("AmountInCC").Value);
                    _headerData.InstrumentNo = accountsDataXEle.Attribute("InstrumentNo").Value;
                    _headerData.InstrumentDate = Convert.ToDateTime(accountsDataXEle.Attribute("InstrumentDate").Value);

                    // Every pending row is visited and each overwrites `PendingId`. Example: rows
                    // with ids 5 then 9 leave 9.
                    if (pendingXele != null && pendingXele.HasElements)
                    {
                        foreach (XElement pending in pendingXele.Elements())
                        {
                            _headerData.PendingId = Convert.ToInt64(pending.Attribute("PendingId").Value);
                        }
                    }
                }
            }
        }

        #endregion


        #region Filling For Client Systems - That is server To client copied data in NEW

        /// <summary>
        /// Unlike the server stock-transfer method, this walks the root's direct children. The
        /// Pending and Voucher sections are collected into one new element, which is handed with
        /// Accounts to the FRB body filler. The header is applied only when `requiredClear` is
        /// true.
        /// </summary>
        public void FillingValuesForClientSystemsForFRB(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Gathers the Pending and Voucher sections seen so far. Only sections that precede
            // Accounts in the document reach the body filler.
            XElement newDataWithPendingXEle = new XElement("Data");

            foreach (XElement item in editedDataXEle.Elements())
            {
                if (item.Name.ToString() == "Header")
                {
                    if (requiredClear)
                    {
                        HeaderFillingValuesForFRB(item, editMode);
                    }
                }
                else if (item.Name.ToString() == "Pending")
                {
                    if (item != null)
                    {
                        newDataWithPendingXEle.Add(item);
                    }
                }
                else if (item.Name.ToString() == "Voucher")
                {
                    newDataWithPendingXEle.Add(item);
                }
                else if (item.Name.ToString() == "Accounts")
                {
                    // Receives the collected Pending and Voucher sections and derives the
                    // receivable amount from them, then the footer is refreshed.
                    BodyFillingValuesForPendingsFillingForFRB(item, newDataWithPendingXEle, requiredClear);
                    UpdateFooterData();
                }
            }
        }

        /// <summary>
        /// Fills the header for the receiving side. `Branch` is read from `TaxTypeId` and
        /// `BranchTransfered` from `BranchId`, both loaded by id without list validation.
        /// Transaction user, division and cost centre are not read here.
        /// </summary>
        public void HeaderFillingValuesForFRB(XElement headerXEle, bool editMode)
        {
            foreach (XElement xele in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(xele.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(xele.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }

                // The two branch attributes feed the opposite fields from those in
                // `HeaderFillingValuesAtEditModeForFTB`, where `BranchId` fills `Branch`.
                _headerData.Branch = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("TaxTypeId").Value);
                _headerData.BranchTransfered = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("BranchId").Value);

                _headerData.Currency = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                _headerData.Executive = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ExecutiveId").Value);

                _headerData.RefBillNo = xele.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(xele.Attribute("RefBillDate").Value);
                _headerData.Remarks = xele.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Sets the account and then reads the voucher number, pending id and pending value from
        /// the collected sections. It subtracts all set-offs already recorded in
        /// `PendingSetoff.xml` for that pending id and proposes the remaining balance as `Amount`,
        /// instead of reading an amount from the `AccountsData` element.
        /// </summary>
        public void BodyFillingValuesForPendingsFillingForFRB(XElement accountsXEle, XElement pendingXele, bool clearingRequired)
        {
            foreach (XElement accountsDataXEle in accountsXEle.Elements())
            {
                if (accountsDataXEle.Name.ToString() == "AccountsData")
                {
                    var selectedAccount = AccountList.Where(x => x.Id.Equals(Convert.ToInt64(accountsDataXEle.Attribute("ContraAccountId").Value))).ToList();

                    if (selectedAccount != null && selectedAccount.Count > 0)
                    {
                        _headerData.Account = selectedAccount[0];
                    }

                    // Voucher and Pending children are told apart by name; anything else in the
                    // collected element is ignored.
                    if (pendingXele != null && pendingXele.HasElements)
                    {
                        foreach (XElement frbXele in pendingXele.Elements())
                        {
                            // Each voucher row overwrites `PendingVNo`, so the last row gives the
                            // displayed number.
                            if (frbXele.Name.ToString() == "Voucher")
                            {
                                foreach (XElement voucherXele in frbXele.Elements())
                                {
                                    // The number is the `VS` and `VN` attributes joined by one
                                    // space, for example "FR 12".
                                    _headerData.PendingVNo = voucherXele.Attribute("VS").Value + " " + voucherXele.Attribute("VN").Value.ToString();
                                }
                            }

                            // The last pending row sets both the id and the original pending
                            // value. Without any pending row, `PendingId` and `PendingAmount` keep
                            // their earlier values and the lookup below uses the old id.
                            if (frbXele.Name.ToString() == "Pending")
                            {
                                foreach (XElement pendingXele1 in frbXele.Elements())
                                {
                                    _headerData.PendingId = Convert.ToInt64(pendingXele1.Attribute("PendingId").Value);
                                    _headerData.PendingAmount = Convert.ToDecimal(pendingXele1.Attribute("PendingValue").Value);
                                }
                            }
                        }
                    }

                    // Adds up `PendingSetoffValue` over every row of `PendingSetoff.xml` whose
                    // `PendingId` matches; with no matching rows the sum is 0.
                    decimal pendingSetoffValue = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingSetoff.xml", "PendingId", _headerData.PendingId.ToString())
                                                .Select(x => Convert.ToDecimal(x.Attribute("PendingSetoffValue").Value))
                                                .Sum();

                    // Example: pending value 1000 with recorded set-offs of 300 and 200 gives a
                    // balance of 500.
                    _headerData.PendingBalanceAmount = _headerData.PendingAmount - pendingSetoffValue;

                    // The amount offered on the line is the unsettled balance, 500 in the example
                    // above.
                    _headerData.Amount = _headerData.PendingBalanceAmount;
                    _headerData.InstrumentNo = accountsDataXEle.Attribute("InstrumentNo").Value;
                    _headerData.InstrumentDate = Convert.ToDateTime(accountsDataXEle.Attribute("InstrumentDate").Value);
                }
            }
        }

        #endregion


        #region Filling For Server That is client To server copied data in NEW

        /// <summary>
        /// Fills the line directly from an `AccountsData` element that already carries every header
        /// value, including the pending id, pending amount and pending balance. Unlike the
        /// client-side filler, the balance is taken as given and not recomputed from set-off
        /// tables.
        /// </summary>
        public void FillingValuesForPendingsFillingForFRBAtServer(XElement accountsXEle, bool clearingRequired)
        {
            foreach (XElement accountsDataXEle in accountsXEle.Elements())
            {
                if (accountsDataXEle.Name.ToString() == "AccountsData")
                {
                    var selectedAccount = AccountList.Where(x => x.Id.Equals(Convert.ToInt64(accountsDataXEle.Attribute("ContraAccountId").Value))).ToList();

                    if (selectedAccount != null && selectedAccount.Count > 0)
                    {
                        _headerData.Account = selectedAccount[0];
                    }

                    // `PendingVNo` is copied as a ready-formatted string rather than built from VS
                    // and VN parts.
                    _headerData.PendingVNo = accountsDataXEle.Attribute("PendingVNo").Value;
                    _headerData.Branch = lh.GetMstNamefromDBifnotexistinLogsession(accountsDataXEle.Attribute("BranchId").Value);
                    _headerData.BranchTransfered = lh.GetMstNamefromDBifnotexistinLogsession(accountsDataXEle.Attribute("BranchTransferedId").Value);
                    _headerData.Currency = lh.GetMstNamefromDBifnotexistinLogsession(accountsDataXEle.Attribute("CurrencyId").Value);
                    _headerData.ExchangeRateType = lh.GetMstNamefromDBifnotexistinLogsession(accountsDataXEle.Attribute("ExchangeRateTypeId").Value);
                    _headerData.ExchangeRate = Convert.ToDecimal(accountsDataXEle.Attribute("ExchangeRate").Value);
                    _headerData.Executive = lh.GetMstNamefromDBifnotexistinLogsession(accountsDataXEle.Attribute("ExecutiveId").Value);

                    _headerData.RefBillNo = accountsDataXEle.Attribute("RefBillNo").Value;
                    _headerData.RefBillDate = Convert.ToDateTime(accountsDataXEle.Attribute("RefBillDate").Value);
                    _headerData.Remarks = accountsDataXEle.Attribute("Remarks").Value;
                    // All pending figures must be present as attributes. A missing one throws, and
                    // a non-numeric one throws a `FormatException`.
                    _headerData.PendingId = Convert.ToInt64(accountsDataXEle.Attribute("PendingId").Value);
                    _headerData.PendingAmount = Convert.ToDecimal(accountsDataXEle.Attribute("PendingAmount").Value);
                    _headerData.PendingBalanceAmount = Convert.ToDecimal(accountsDataXEle.Attribute("PendingBalanceAmount").Value);
                    // As on the client side, the proposed amount equals the remaining pending
                    // balance.
                    _headerData.Amount = _headerData.PendingBalanceAmount;
                    _headerData.InstrumentNo = accountsDataXEle.Attribute("InstrumentNo").Value;
                    _headerData.InstrumentDate = Convert.ToDateTime(accountsDataXEle.Attribute("InstrumentDate").Value);
                }
            }
        }

        #endregion


        #region Filling For Adding + Editing -- Fusilerp_user


        /// <summary>
        /// Walks the root's direct children, collecting the PendingSetoff section so a following
        /// Accounts section can use it. The header is applied only when `requiredClear` is true.
        /// The footer is refreshed after each Accounts section.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForFRB(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement PendingSetOffXEle = new XElement("Data");
            string pendingVNo = string.Empty;

            foreach (XElement item in editedDataXEle.Elements())
            {
                if (item.Name.ToString() == "Header")
                {
                    if (requiredClear)
                    {
                        HeaderFillingValuesAtEditModeFRB(item, editMode);
                    }
                }
                else if (item.Name.ToString() == "Accounts")
                {
                    // Gets the empty placeholder unless a PendingSetoff section appeared earlier
                    // in the document.
                    BodyFillingValuesForFundsReceived(item, PendingSetOffXEle, requiredClear);
                    UpdateFooterData();
                }
                else if (item.Name.ToString() == "PendingSetoff")
                {
                    // Only sections after this point see the set-off rows.
                    PendingSetOffXEle = item;
                }
            }
        }

        /// <summary>
        /// Walks two levels: each child of the root is a voucher wrapper whose `VoucherNo`
        /// attribute is stamped onto its PendingSetoff section. The Header, Accounts and
        /// PendingSetoff sections are processed as in the non-server variant, but Accounts goes to
        /// the server body filler.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForFRBAtServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement PendingSetOffXEle = new XElement("Data");
            string pendingVNo = string.Empty;

            foreach (XElement item in editedDataXEle.Elements())
            {
                // `PendingSetOffXEle` is declared outside this loop, so a wrapper without its own
                // PendingSetoff section reuses the previous wrapper's.
                foreach (XElement addedItem in item.Elements())
                {
                    if (addedItem.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValuesAtEditModeFRB(addedItem, editMode);
                        }
                    }
                    else if (addedItem.Name.ToString() == "Accounts")
                    {
                        BodyFillingValuesForFundsReceivedForServer(addedItem, PendingSetOffXEle, requiredClear);
                        UpdateFooterData();
                    }
                    else if (addedItem.Name.ToString() == "PendingSetoff")
                    {
                        // This modifies the input XML. If the PendingSetoff element already has a
                        // `VoucherNo` attribute, `XElement.Add` throws an
                        // `InvalidOperationException`. A wrapper without `VoucherNo` throws a
                        // `NullReferenceException`.
                        addedItem.Add(
                             new XAttribute("VoucherNo", item.Attribute("VoucherNo").Value));

                        // Stored after stamping, so later Accounts sections receive the element
                        // that now carries the voucher number.
                        PendingSetOffXEle = addedItem;
                    }
                }
            }
        }

        /// <summary>
        /// Header filler for funds received. It has the same edit-mode handling and optional
        /// attributes as the FTB header, but both branches are resolved through
        /// `GetMstNamefromDBifnotexistinLogsession` without checking either branch list.
        /// </summary>
        public void HeaderFillingValuesAtEditModeFRB(XElement headerXEle, bool editMode)
        {
            foreach (XElement xele in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(xele.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(xele.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }

                if (xele.Attribute("TransactedUser") != null)
                    _headerData.TransactedUser = xele.Attribute("TransactedUser").Value;

                // `Branch` comes from `BranchId` here, the reverse of `HeaderFillingValuesForFRB`.
                _headerData.Branch = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("BranchId").Value);

                // `BranchTransfered` is read from the `TaxTypeId` attribute.
                _headerData.BranchTransfered = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("TaxTypeId").Value);
                _headerData.Currency = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                _headerData.Executive = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ExecutiveId").Value);
                if (xele.Attribute("DivisionId") != null)
                    _headerData.Division = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("DivisionId").Value);

                if (xele.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("CostCentreId").Value);

                _headerData.RefBillNo = xele.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(xele.Attribute("RefBillDate").Value);
                _headerData.Remarks = xele.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Fills a funds-received line from each `AccountsData` child. It takes the pending id from
        /// the last set-off row and then looks up three XML tables by that id: the pending value,
        /// the set-offs already made, and the voucher number of the transaction that raised the
        /// pending.
        /// </summary>
        public void BodyFillingValuesForFundsReceived(XElement accountsXEle, XElement pendingSetoffXele, bool clearingRequired)
        {
            foreach (XElement accountsDataXEle in accountsXEle.Elements())
            {
                if (accountsDataXEle.Name.ToString() == "AccountsData")
                {
                    var selectedAccount = AccountList.Where(x => x.Id.Equals(Convert.ToInt64(accountsDataXEle.Attribute("ContraAccountId").Value))).ToList();
                    if (selectedAccount != null && selectedAccount.Count > 0)
                    {
                        _headerData.Account = selectedAccount[0];
                    }

                    // Without any set-off rows, `PendingId` keeps its previous value, and all the
                    // table lookups below use that value.
                    if (pendingSetoffXele != null && pendingSetoffXele.HasElements)
                    {
                        foreach (XElement pending in pendingSetoffXele.Elements())
                        {
                            _headerData.PendingId = Convert.ToInt64(pending.Attribute("PendingId").Value);
                        }
                    }
                    // Amount and the amount in the other currency are read from the line itself,
                    // unlike the client-side FRB filler, which derives the amount from the
                    // balance.
                    _headerData.Amount = Convert.ToDecimal(accountsDataXEle.Attribute("Amount").Value);
                    _headerData.AmountInCC = Convert.ToDecimal(accountsDataXEle.Attribute("AmountInCC").Value);

                    // Sums `PendingValue` across every `PendingToBeSetoff.xml` row with this
                    // pending id, giving 0 when there are none.
                    _headerData.PendingAmount = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingToBeSetoff.xml", "PendingId", _headerData.PendingId.ToString())
                                                    .Select(x => Convert.ToDecimal(x.Attribute("PendingValue").Value))
                                                    .Sum();
                    // Sums `TransId` over the same rows, so with exactly one matching row `tId` is
                    // that row's transaction id, and with none it is 0.
                    long tId = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingToBeSetoff.xml", "PendingId", _headerData.PendingId.ToString())
                                                    .Select(x => Convert.ToInt64(x.Attribute("TransId").Value))
                                                    .Sum();


                    // Totals the set-offs already recorded against this pending id in
                    // `PendingSetoff.xml`.
                    decimal pendingSetoffValue = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingSetoff.xml", "PendingId", _headerData.PendingId.ToString())
                                                    .Select(x => Convert.ToDecimal(x.Attribute("PendingSetoffValue").Value))
                                                    .Sum();
                    // The line's own amount is added back onto the remaining balance. Example:
                    // pending 1000, recorded set-offs 600, line amount 400 gives 800. The second
                    // statement fetches the "VS VN" voucher number of rows in `PendingVoucher.xml`
                    // whose `TransId` equals `tId`.
                    _headerData.PendingBalanceAmount = (_headerData.PendingAmount - pendingSetoffValue) + _headerData.Amount; var pendingVnoXele = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingVoucher.xml", "TransId", tId.ToString())
                                                    .Select(x => x.Attribute("VS").Value + " " + x.Attribute("VN").Value)
                                                    .ToList();
                    // Only the first matching voucher row is used. When none match, `PendingVNo`
                    // keeps its earlier value.
                    if (pendingVnoXele != null && pendingVnoXele.Count > 0)
                    {
                        _headerData.PendingVNo = pendingVnoXele[0];
                    }

                    _headerData.InstrumentNo = accountsDataXEle.Attribute("InstrumentNo").Value;
                    _headerData.InstrumentDate = Convert.ToDateTime(accountsDataXEle.Attribute("InstrumentDate").Value);

                    // The executive is read from the line, replacing any value the header filler
                    // set from the header's `ExecutiveId`.
                    _headerData.Executive = lh.GetMstNamefromDBifnotexistinLogsession(accountsDataXEle.Attribute("ExecutiveId").Value);

                    if (_headerData.Executive.Id == 0)
                    {
                        _headerData.Executive = _headerData.Executive;
                    }
                    _headerData.LineInfo = accountsDataXEle.Attribute("LineInfo").Value;
                }
            }
        }

        /// <summary>
        /// Server variant of the funds-received body. It sets the account, pending id, amounts,
        /// instrument details, executive and line info the same way. It fills `PendingAmount` from
        /// `PendingToBeSetoff.xml` but computes no balance or pending voucher number.
        /// </summary>
        public void BodyFillingValuesForFundsReceivedForServer(XElement accountsXEle, XElement pendingSetoffXele, bool clearingRequired)
        {
            foreach (XElement accountsDataXEle in accountsXEle.Elements())
            {
                if (accountsDataXEle.Name.ToString() == "AccountsData")
                {
                    var selectedAccount = AccountList.Where(x => x.Id.Equals(Convert.ToInt64(accountsDataXEle.Attribute("ContraAccountId").Value))).ToList();
                    if (selectedAccount != null && selectedAccount.Count > 0)
                    {
                        _headerData.Account = selectedAccount[0];
                    }

                    if (pendingSetoffXele != null && pendingSetoffXele.HasElements)
                    {
                        foreach (XElement pending in pendingSetoffXele.Elements())
                        {
                            _headerData.PendingId = Convert.ToInt64(pending.Attribute("PendingId").Value);
                        }
                    }
                    _headerData.Amount = Convert.ToDecimal(accountsDataXEle.Attribute("Amount").Value);
                    _headerData.AmountInCC = Convert.ToDecimal(accountsDataXEle.Attribute("AmountInCC").Value);

                    // Sums `PendingValue` across every matching row, giving 0 when the pending id
                    // has no rows in the table.
                    _headerData.PendingAmount = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingToBeSetoff.xml", "PendingId", _headerData.PendingId.ToString())
                                                    .Select(x => Convert.ToDecimal(x.Attribute("PendingValue").Value))
                                                    .Sum();

                    _headerData.InstrumentNo = accountsDataXEle.Attribute("InstrumentNo").Value;
                    _headerData.InstrumentDate = Convert.ToDateTime(accountsDataXEle.Attribute("InstrumentDate").Value);

                    _headerData.Executive = lh.GetMstNamefromDBifnotexistinLogsession(accountsDataXEle.Attribute("ExecutiveId").Value);

                    if (_headerData.Executive.Id == 0)
                    {
                        _headerData.Executive = _headerData.Executive;
                    }
                    _headerData.LineInfo = accountsDataXEle.Attribute("LineInfo").Value;
                }
            }
        }
        #endregion


        #region Filling For Edit + Add -- Fusilerp_server

        /// <summary>
        /// Entry point for editing or adding a server voucher; it passes the call straight to
        /// `FillingValuesForServer` with the same arguments.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Walks the grandchildren of the root, filling the stock-transfer-between-bins header,
        /// product lines and document attachments. The `StockTransferBetweenBins` section is
        /// captured for any Products section that comes after it.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement PendingSetOffXEle = new XElement("Data");
            string pendingVNo = string.Empty;

            // As in the other server walks, each root child is a wrapper and the sections sit one
            // level below it.
            foreach (XElement item in editedDataXEle.Elements().Elements())
            {
                if (item.Name.ToString() == "Header")
                {
                    if (requiredClear)
                    {
                        HeaderFillingValuesAtEditModeForSTBB(item, editMode);
                    }
                }
                else if (item.Name.ToString() == "Products")
                {
                    BodyFillingValuesForStockTransferBetweenBins(item, PendingSetOffXEle, requiredClear);
                    UpdateFooterData();
                }
                else if (item.Name.ToString() == "StockTransferBetweenBins")
                {
                    // A Products section earlier in the document still gets the empty placeholder
                    // element.
                    PendingSetOffXEle = item;
                }
                else if (item.Name.ToString() == "VoucherDocuments")
                {
                    // Existing attachments are cleared before this section's documents are filled
                    // in, and this happens for each VoucherDocuments section met.
                    DocumentAttachmentClearProcess();
                    DocumentAttachmentFillingProcess(item);
                }
            }
        }


        #endregion

        #region Filling For CopyVNo --Fusilerp_Server

        /// <summary>
        /// Entry point for copying a voucher number; it passes the call straight to
        /// `FillingValuesForServerForCopyVNo`.
        /// </summary>
        public void FillValuesOfTheTransactionForCopyVNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServerForCopyVNo(editedDataXEle, requiredClear, editMode);
        }

        public void FillingValuesForServerForCopyVNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement PendingSetOffXEle = new XElement("Data");
            string pendingVNo = string.Empty;

            foreach (XElement item in editedDataXEle.Elements().Elements())
            {
                if (item.Name.ToString() == "Header")
                {
                    if (requiredClear)
                    {
                        HeaderFillingValuesAtEditModeForSTBB(item, editMode);
                    }
                }
                else if (item.Name.ToString() == "Products")
                {
                    // When the login option `EnableCopyVNoBasedOnAvailableStock` is on, product
                    // lines are not copied here and the footer is not refreshed on this path. Only
                    // the header, the captured bins section and the attachments are processed.
                    if (!LoginUserOptions.EnableCopyVNoBasedOnAvailableStock)
                    {
                        BodyFillingValuesForStockTransferBetweenBinsCopyVNo(item, PendingSetOffXEle, requiredClear);
                        UpdateFooterData();
                    }
                }
                else if (item.Name.ToString() == "StockTransferBetweenBins")
                {
                    PendingSetOffXEle = item;
                }
                else if (item.Name.ToString() == "VoucherDocuments")
                {
                    DocumentAttachmentClearProcess();
                    DocumentAttachmentFillingProcess(item);
                }
            }
        }
        #endregion
    }
}
