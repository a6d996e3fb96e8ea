/*
 * Loads a saved voucher, given as XElement trees, back into this view model's shared state: the
 * header fields in _headerData, the transaction id in _transId, the product rows in
 * _bodyDataSource and the three attachment paths in _documentAttachmentsData. The entry points
 * walk child elements by name and send each one to a header or body filler; after each body fill,
 * UpdateFooterData runs. Attribute values that hold master ids are turned into objects through lh,
 * and pending amounts are either read from the XML or summed from rows that tvH returns from named
 * tables. Within one call, a body filler only sees a PendingSetoff or StockTransferBetweenBins
 * element that appears earlier in document order. GetDocumentAttachmentsDataXElement reverses the
 * attachment loading: it strips the base-directory prefix that DocumentAttachmentFillingProcess
 * adds.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.ProductionFENTAZAModel
{
    public partial class ProductionFENTAZAInterBranchViewModel
    {
        /// <summary>
        /// Copies header attributes into _headerData, with Branch looked up from TaxTypeId and
        /// BranchTransfered from BranchId. Every child of headerXEle writes to the same fields, so
        /// the last child wins. Every attribute read here is required; if one is missing, Attribute
        /// returns null and .Value throws.
        /// </summary>
        public void HeaderFillingValuesForFRB(XElement headerXEle, bool editMode)
        {
            foreach (XElement itemData in headerXEle.Elements())
            {
                // In edit mode the stored TransId and Date are kept. Otherwise _transId becomes 0
                // and the date becomes the current local time, while every other header field is
                // still taken from the XML.
                if (editMode)
                {
                    _transId = Convert.ToInt64(itemData.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(itemData.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                _headerData.Branch = lh.GetMasterDataFromDataBaseUsingMstId(itemData.Attribute("TaxTypeId").Value);
                _headerData.BranchTransfered = lh.GetMasterDataFromDataBaseUsingMstId(itemData.Attribute("BranchId").Value);
                _headerData.Currency = lh.GetCommonMstData(itemData.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(itemData.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(itemData.Attribute("ExchangeRate").Value);
                _headerData.Executive = lh.GetCommonMstData(itemData.Attribute("ExecutiveId").Value);

                _headerData.RefBillNo = itemData.Attribute("RefBillNo").Value;
                // Convert.ToDateTime parses with the current culture, so the stored date text has
                // to match it.
                _headerData.RefBillDate = Convert.ToDateTime(itemData.Attribute("RefBillDate").Value);
                _headerData.Remarks = itemData.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Fills the account, pending and instrument fields for each AccountsData child, using the
        /// Voucher and Pending groups in pendingXele. The pending balance is recomputed from
        /// PendingSetoff.xml, not read from the input. clearingRequired is not read here.
        /// </summary>
        public void BodyFillingValuesForPendingsFillingForFRB(XElement accountsXEle, XElement pendingXele, bool clearingRequired)
        {
            foreach (XElement accountsDataXEle in accountsXEle.Elements())
            {
                if (accountsDataXEle.Name.ToString() == "AccountsData")
                {
                    // Looks up the contra account in AccountList by id. When nothing matches,
                    // _headerData.Account keeps whatever it held before.
                    var hLib = AccountList.Where(x => x.Id.Equals(Convert.ToInt64(accountsDataXEle.Attribute("ContraAccountId").Value))).ToList();
                    if (hLib != null && hLib.Count > 0)
                    {
                        _headerData.Account = hLib[0];
                    }
                    // When pendingXele is null or empty, PendingId and PendingAmount keep their
                    // earlier values, and those values drive the setoff sum below.
                    if (pendingXele != null)
                        if (pendingXele.HasElements)
                        {
                            foreach (var itemData in pendingXele.Elements())
                            {
                                if (itemData.Name.ToString() == "Voucher")
                                {
                                    foreach (var pendingItemData in itemData.Elements())
                                    {
                                        // The display number is VS and VN joined by one space.
                                        // With several Voucher children, the last one is the one
                                        // that remains.
                                        _headerData.PendingVNo = pendingItemData.Attribute("VS").Value + " " + pendingItemData.Attribute("VN").Value.ToString();
                                    }
                                }
                                if (itemData.Name.ToString() == "Pending")
                                {
                                    foreach (var pendingItemData in itemData.Elements())
                                    {
                                        _headerData.PendingId = Convert.ToInt64(pendingItemData.Attribute("PendingId").Value);
                                        _headerData.PendingAmount = Convert.ToDecimal(pendingItemData.Attribute("PendingValue").Value);
                                    }
                                }
                            }
                        }

                    // Adds up PendingSetoffValue over every PendingSetoff.xml row with this
                    // PendingId; the sum is 0 when no rows match. For example, PendingValue 1000
                    // with setoffs of 300 and 200 gives a balance of 500, and Amount defaults to
                    // that 500.
                    var fSum = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingSetoff.xml", "PendingId", _headerData.PendingId.ToString())
                                    .Select(x => Convert.ToDecimal(x.Attribute("PendingSetoffValue").Value)).Sum();
                    _headerData.PendingBalanceAmount = _headerData.PendingAmount - fSum;
                    _headerData.Amount = _headerData.PendingBalanceAmount;

                    _headerData.InstrumentNo = accountsDataXEle.Attribute("InstrumentNo").Value;
                    _headerData.InstrumentDate = Convert.ToDateTime(accountsDataXEle.Attribute("InstrumentDate").Value);
                }
            }
        }

        /// <summary>
        /// Works like the method above, but every value, including PendingAmount and
        /// PendingBalanceAmount, comes straight from attributes on AccountsData, and no table is
        /// queried. Amount is set to the balance as received.
        /// </summary>
        public void FillingValuesForPendingsFillingForFRBAtServer(XElement accountsXEle, bool clearingRequired)
        {
            foreach (XElement accountsDataXEle in accountsXEle.Elements())
            {
                if (accountsDataXEle.Name.ToString() == "AccountsData")
                {
                    var hLib = AccountList.Where(x => x.Id.Equals(Convert.ToInt64(accountsDataXEle.Attribute("ContraAccountId").Value))).ToList();
                    if (hLib != null && hLib.Count > 0)
                    {
                        _headerData.Account = hLib[0];
                    }
                    // Each attribute is required, and this method also overwrites the header's
                    // branch, currency, rate, executive and reference fields.
                    _headerData.PendingVNo = accountsDataXEle.Attribute("PendingVNo").Value;
                    _headerData.Branch = lh.GetMasterDataFromDataBaseUsingMstId(accountsDataXEle.Attribute("BranchId").Value);
                    _headerData.BranchTransfered = lh.GetMasterDataFromDataBaseUsingMstId(accountsDataXEle.Attribute("BranchTransferedId").Value);
                    _headerData.Currency = lh.GetCommonMstData(accountsDataXEle.Attribute("CurrencyId").Value);
                    _headerData.ExchangeRateType = lh.GetCommonMstData(accountsDataXEle.Attribute("ExchangeRateTypeId").Value);
                    _headerData.ExchangeRate = Convert.ToDecimal(accountsDataXEle.Attribute("ExchangeRate").Value);
                    _headerData.Executive = lh.GetCommonMstData(accountsDataXEle.Attribute("ExecutiveId").Value);
                    _headerData.RefBillNo = accountsDataXEle.Attribute("RefBillNo").Value;
                    _headerData.RefBillDate = Convert.ToDateTime(accountsDataXEle.Attribute("RefBillDate").Value);
                    _headerData.Remarks = accountsDataXEle.Attribute("Remarks").Value;
                    _headerData.PendingId = Convert.ToInt64(accountsDataXEle.Attribute("PendingId").Value);
                    _headerData.PendingAmount = Convert.ToDecimal(accountsDataXEle.Attribute("PendingAmount").Value);
                    _headerData.PendingBalanceAmount = Convert.ToDecimal(accountsDataXEle.Attribute("PendingBalanceAmount").Value);
                    _headerData.Amount = _headerData.PendingBalanceAmount;
                    _headerData.InstrumentNo = accountsDataXEle.Attribute("InstrumentNo").Value;
                    _headerData.InstrumentDate = Convert.ToDateTime(accountsDataXEle.Attribute("InstrumentDate").Value);
                }
            }
        }

        /// <summary>
        /// Dispatches the direct children of editedDataXEle by name. Header is applied only when
        /// requiredClear is true, so otherwise the existing header stays in place. Accounts fills
        /// the body and then refreshes the footer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForFRB(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            var pendingDataXEle = new XElement("Data");
            string vNo = string.Empty;

            foreach (XElement xEle in editedDataXEle.Elements())
            {
                if (xEle.Name.ToString() == "Header")
                {
                    if (requiredClear)
                    {
                        HeaderFillingValuesAtEditModeFRB(xEle, editMode);
                    }
                }
                else if (xEle.Name.ToString() == "Accounts")
                {
                    // pendingDataXEle starts as an empty Data element, so a PendingSetoff element
                    // only affects this call when it comes before Accounts among the children.
                    BodyFillingValuesForFundsReceived(xEle, pendingDataXEle, requiredClear);
                    UpdateFooterData();
                }
                else if (xEle.Name.ToString() == "PendingSetoff")
                {
                    pendingDataXEle = xEle;
                }
            }
        }

        /// <summary>
        /// The same dispatch as the non-server version, but one level deeper: each child of
        /// editedDataXEle wraps one voucher, and its VoucherNo attribute is required. The body is
        /// filled with the server variant, which does no setoff balance calculation.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForFRBAtServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            var pendingDataXEle = new XElement("Data");
            var vNo = string.Empty;
            foreach (var xEles in editedDataXEle.Elements())
            {
                foreach (XElement xEle in xEles.Elements())
                {
                    if (xEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValuesAtEditModeFRB(xEle, editMode);
                        }
                    }
                    else if (xEle.Name.ToString() == "Accounts")
                    {
                        BodyFillingValuesForFundsReceivedForServer(xEle, pendingDataXEle, requiredClear);
                        UpdateFooterData();
                    }
                    else if (xEle.Name.ToString() == "PendingSetoff")
                    {
                        // This changes the caller's tree. If the PendingSetoff element already
                        // carries a VoucherNo attribute, Add throws, so the same tree cannot go
                        // through here twice.
                        xEle.Add(new XAttribute("VoucherNo", xEles.Attribute("VoucherNo").Value));
                        pendingDataXEle = xEle;
                    }
                }
            }
        }

        /// <summary>
        /// Header filler for edit mode. Branch is read from BranchId and BranchTransfered from
        /// TaxTypeId. TransactedUser, DivisionId and CostCentreId are optional and, when absent,
        /// leave the earlier values in place. All other attributes are required.
        /// </summary>
        public void HeaderFillingValuesAtEditModeFRB(XElement headerXEle, bool editMode)
        {
            foreach (XElement itemData in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(itemData.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(itemData.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                if (itemData.Attribute("TransactedUser") != null)
                    _headerData.TransactedUser = itemData.Attribute("TransactedUser").Value;
                _headerData.Branch = lh.GetMasterDataFromDataBaseUsingMstId(itemData.Attribute("BranchId").Value);
                _headerData.BranchTransfered = lh.GetMasterDataFromDataBaseUsingMstId(itemData.Attribute("TaxTypeId").Value);
                _headerData.Currency = lh.GetCommonMstData(itemData.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(itemData.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(itemData.Attribute("ExchangeRate").Value);
                _headerData.Executive = lh.GetCommonMstData(itemData.Attribute("ExecutiveId").Value);
                if (itemData.Attribute("DivisionId") != null)
                    _headerData.Division = lh.GetCommonMstData(itemData.Attribute("DivisionId").Value);
                if (itemData.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.GetCommonMstData(itemData.Attribute("CostCentreId").Value);
                _headerData.RefBillNo = itemData.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(itemData.Attribute("RefBillDate").Value);
                _headerData.Remarks = itemData.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Fills the account, amount, pending and instrument fields from each AccountsData child.
        /// The pending figures are derived from three tables keyed through the PendingId taken from
        /// pendingSetoffXele.
        /// </summary>
        public void BodyFillingValuesForFundsReceived(XElement accountsXEle, XElement pendingSetoffXele, bool clearingRequired)
        {
            foreach (XElement accountsDataXEle in accountsXEle.Elements())
            {
                if (accountsDataXEle.Name.ToString() == "AccountsData")
                {
                    var hLib = AccountList.Where(x => x.Id.Equals(Convert.ToInt64(accountsDataXEle.Attribute("ContraAccountId").Value))).ToList();
                    if (hLib != null && hLib.Count > 0)
                    {
                        _headerData.Account = hLib[0];
                    }

                    // PendingId comes from the last child of the setoff element. Without any
                    // children, the previous PendingId is used for every lookup below.
                    if (pendingSetoffXele != null)
                        if (pendingSetoffXele.HasElements)
                        {
                            foreach (var peningSetoffDataXEle in pendingSetoffXele.Elements())
                            {
                                _headerData.PendingId = Convert.ToInt64(peningSetoffDataXEle.Attribute("PendingId").Value);
                            }
                        }
                    _headerData.Amount = Convert.ToDecimal(accountsDataXEle.Attribute("Amount").Value);
                    _headerData.AmountInCC = Convert.ToDecimal(accountsDataXEle.Attribute("AmountInCC").Value);
                    // PendingAmount is the sum of PendingValue over the matching
                    // PendingToBeSetoff.xml rows, and it is 0 when none match.
                    _headerData.PendingAmount = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingToBeSetoff.xml", "PendingId", _headerData.PendingId.ToString())
                                    .Select(x => Convert.ToDecimal(x.Attribute("PendingValue").Value)).Sum();
                    // The TransId values of the same rows are summed. With exactly one matching
                    // row this is that row's TransId; with none it is 0.
                    var transid = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingToBeSetoff.xml", "PendingId", _headerData.PendingId.ToString())
                                .Select(x => Convert.ToInt64(x.Attribute("TransId").Value)).Sum();
                    var fSum = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingSetoff.xml", "PendingId", _headerData.PendingId.ToString())
                                    .Select(x => Convert.ToDecimal(x.Attribute("PendingSetoffValue").Value)).Sum();

                    // This voucher's own Amount is added back after subtracting all setoffs. For
                    // example, PendingValue 1000, setoffs totalling 700 and Amount 400 give 1000 -
                    // 700 + 400 = 700.
                    _headerData.PendingBalanceAmount = _headerData.PendingAmount - fSum + _headerData.Amount;

                    // Looks up the pending voucher's number as "VS VN" through the TransId derived
                    // above. When no row matches, PendingVNo keeps its earlier value.
                    var fLib = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingVoucher.xml", "TransId", transid.ToString()).
                                Select(x => x.Attribute("VS").Value + " " + x.Attribute("VN").Value).ToList();

                    if (fLib != null && fLib.Count() > 0)
                    {
                        _headerData.PendingVNo = fLib.ToList()[0];
                    }

                    _headerData.InstrumentNo = accountsDataXEle.Attribute("InstrumentNo").Value;
                    _headerData.InstrumentDate = Convert.ToDateTime(accountsDataXEle.Attribute("InstrumentDate").Value);
                    // The executive on the account line replaces the one set by the header filler.
                    _headerData.Executive = lh.GetCommonMstData(accountsDataXEle.Attribute("ExecutiveId").Value);
                    if (_headerData.Executive.Id == 0)
                    {
                        _headerData.Executive = _headerData.Executive;
                    }
                    _headerData.LineInfo = accountsDataXEle.Attribute("LineInfo").Value;
                }
            }
        }

        /// <summary>
        /// Server variant of the funds-received body filler. It sets Account, PendingId, Amount,
        /// AmountInCC and PendingAmount, and leaves PendingBalanceAmount and PendingVNo untouched
        /// because it queries neither PendingSetoff.xml nor PendingVoucher.xml.
        /// </summary>
        public void BodyFillingValuesForFundsReceivedForServer(XElement accountsXEle, XElement pendingSetoffXele, bool clearingRequired)
        {
            foreach (XElement accountsDataXEle in accountsXEle.Elements())
            {
                if (accountsDataXEle.Name.ToString() == "AccountsData")
                {
                    var hLib = AccountList.Where(x => x.Id.Equals(Convert.ToInt64(accountsDataXEle.Attribute("ContraAccountId").Value))).ToList();
                    if (hLib != null && hLib.Count > 0)
                    {
                        _headerData.Account = hLib[0];
                    }

                    if (pendingSetoffXele != null)
                        if (pendingSetoffXele.HasElements)
                        {
                            foreach (var peningSetoffDataXEle in pendingSetoffXele.Elements())
                            {
                                _headerData.PendingId = Convert.ToInt64(peningSetoffDataXEle.Attribute("PendingId").Value);
                            }
                        }
                    _headerData.Amount = Convert.ToDecimal(accountsDataXEle.Attribute("Amount").Value);
                    _headerData.AmountInCC = Convert.ToDecimal(accountsDataXEle.Attribute("AmountInCC").Value);
                    _headerData.PendingAmount = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingToBeSetoff.xml", "PendingId", _headerData.PendingId.ToString())
                                    .Select(x => Convert.ToDecimal(x.Attribute("PendingValue").Value)).Sum();

                    _headerData.InstrumentNo = accountsDataXEle.Attribute("InstrumentNo").Value;
                    _headerData.InstrumentDate = Convert.ToDateTime(accountsDataXEle.Attribute("InstrumentDate").Value);
                    _headerData.Executive = lh.GetCommonMstData(accountsDataXEle.Attribute("ExecutiveId").Value);
                    if (_headerData.Executive.Id == 0)
                    {
                        _headerData.Executive = _headerData.Executive;
                    }
                    _headerData.LineInfo = accountsDataXEle.Attribute("LineInfo").Value;
                }
            }
        }

        /// <summary>
        /// Passes all arguments through to FillingValuesForServer without change.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Dispatches the grandchildren of editedDataXEle, so voucher wrappers are flattened
        /// together. Header uses the STBB header filler when requiredClear is true, Products
        /// rebuilds the body rows, StockTransferBetweenBins supplies bin locations, and
        /// VoucherDocuments resets and then reloads the attachment paths.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            var pendingDataXEle = new XElement("Data");
            var vNo = string.Empty;

            foreach (XElement xEle in editedDataXEle.Elements().Elements())
            {
                if (xEle.Name.ToString() == "Header")
                {
                    if (requiredClear)
                    {
                        HeaderFillingValuesAtEditModeForSTBB(xEle, editMode);
                    }
                }
                else if (xEle.Name.ToString() == "Products")
                {
                    // Location data is only applied if StockTransferBetweenBins appears before
                    // Products in the flattened order; otherwise the body filler gets the empty
                    // Data element.
                    BodyFillingValuesForStockTransferBetweenBins(xEle, pendingDataXEle, requiredClear);
                    UpdateFooterData();
                }
                else if (xEle.Name.ToString() == "StockTransferBetweenBins")
                {
                    pendingDataXEle = xEle;
                }
                else if (xEle.Name.ToString() == "VoucherDocuments")
                {
                    // Clearing first means a path left empty in the XML ends up empty and does not
                    // keep an earlier voucher's path.
                    DocumentAttachmentClearProcess();
                    DocumentAttachmentFillingProcess(xEle);
                }
            }
        }

        /// <summary>
        /// Turns each stored relative path into a full path by putting the application base
        /// directory in front of it. All three DocumentPath attributes must be present on every
        /// child. An empty value leaves its slot unchanged, and a later child's non-empty value
        /// replaces an earlier one.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (XElement xEle in XEle.Elements())
            {
                string appPath = AppDomain.CurrentDomain.BaseDirectory;
                System.IO.DirectoryInfo directoryVouchers = new System.IO.DirectoryInfo(appPath);
                if (!directoryVouchers.Exists)
                    directoryVouchers.Create();

                if (!string.IsNullOrEmpty(xEle.Attribute("DocumentPath1").Value))
                {
                    // The paths are joined by plain string concatenation with no separator added,
                    // so the stored value has to fit directly after the base directory text.
                    _documentAttachmentsData.DocumentPath1 = appPath + xEle.Attribute("DocumentPath1").Value;
                }
                if (!string.IsNullOrEmpty(xEle.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocumentPath2 = appPath + xEle.Attribute("DocumentPath2").Value;
                }
                if (!string.IsNullOrEmpty(xEle.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocumentPath3 = appPath + xEle.Attribute("DocumentPath3").Value;
                }
            }
        }

        /// <summary>
        /// Sets all three attachment slots to the empty string. GetDocumentAttachmentsDataXElement
        /// treats empty slots as having no attachment.
        /// </summary>
        private void DocumentAttachmentClearProcess()
        {
            _documentAttachmentsData.DocumentPath1 = string.Empty;
            _documentAttachmentsData.DocumentPath2 = string.Empty;
            _documentAttachmentsData.DocumentPath3 = string.Empty;
        }

        /// <summary>
        /// Header filler for the stock-transfer form. Unlike the funds-received fillers, it sets no
        /// BranchTransfered, Division or CostCentre. The branch found by id is passed through
        /// ValidateWithGivenIdAndList together with BranchList.
        /// </summary>
        public void HeaderFillingValuesAtEditModeForSTBB(XElement headerXEle, bool editMode)
        {
            foreach (XElement itemData in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(itemData.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(itemData.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                if (itemData.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = itemData.Attribute("TransactedUser").Value;
                }

                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(itemData.Attribute("BranchId").Value), BranchList);
                _headerData.Currency = lh.GetCommonMstData(itemData.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(itemData.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(itemData.Attribute("ExchangeRate").Value);
                _headerData.Executive = lh.GetCommonMstData(itemData.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = itemData.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(itemData.Attribute("RefBillDate").Value);
                _headerData.Remarks = itemData.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Rebuilds the product rows from ProductsData children and then appends one more row
        /// through AddNewRowToTheDataGridWithHeaderMstValues. _headerData.Branch must already be
        /// set, because each row's balance is computed from it.
        /// </summary>
        public void BodyFillingValuesForStockTransferBetweenBins(XElement productsXEle, XElement stockTransferBetweenBinsXEle, bool clearingRequired)
        {
            // With clearing, every row is dropped. Without it, only the last row is removed, so
            // the list must hold at least one row when clearingRequired is false.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    var data = new ProductionFENTAZAInterBranchBodyDataNew(this);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                    data.RNo = Convert.ToInt32(productsDataXEle.Attribute("RNo").Value);
                    if (stockTransferBetweenBinsXEle != null)
                        if (stockTransferBetweenBinsXEle.HasElements)
                        {
                            // Finds the location elements whose RNo equals this row's RNo. If
                            // several match, the last one sets the locations and bins; if none
                            // match, they stay as the new row left them.
                            var prods = stockTransferBetweenBinsXEle.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(data.RNo)).ToList();
                            if (prods != null && prods.Count > 0)
                            {
                                foreach (var stockTransferBetweenBinsDataXEle in prods)
                                {
                                    data.ToLocation = lh.GetCommonMstData(stockTransferBetweenBinsDataXEle.Attribute("ToLocationId").Value);
                                    data.FromLocation = lh.GetCommonMstData(stockTransferBetweenBinsDataXEle.Attribute("FromLocationId").Value);
                                    data.StorageBin = lh.GetCommonMstData(stockTransferBetweenBinsDataXEle.Attribute("FromStorageBinId").Value);
                                    data.ToStorageBin = lh.GetCommonMstData(stockTransferBetweenBinsDataXEle.Attribute("ToStorageBinId").Value);
                                }
                            }
                        }
                    data.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                    data.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                    data.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                    // The quantity is converted to base units by multiplying by the conversion
                    // factor; for example, Qty 5 with CF 12 gives QtyInBase 60.
                    data.QtyInBase = data.Qty * data.CF;

                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    data.BaseUnit = mstBaseUnitData.BaseUnit;
                    // The balance uses the header branch together with this row's FromLocation and
                    // StorageBin, so these must be filled in before this call.
                    data.Balance = data.GetBalanceByBranchAndLocation(_headerData.Branch.Id, data.FromLocation.Id, data.StorageBin.Id, data.Product);

                    data.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                    // An executive id of 0 means none was stored on the line, and the header's
                    // executive is used instead.
                    if (data.Executive.Id == 0)
                        data.Executive = _headerData.Executive;
                    data.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(data);
                }
            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Builds the attachment element that gets saved with the voucher. When all three paths are
        /// empty, it returns an empty VoucherDocuments element; otherwise it adds one
        /// VoucherDocumentsData child holding the menu item, the transaction id and the three paths
        /// made relative again.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            var docDataXEle = new XElement("VoucherDocuments");

            if (!(string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1) &&
                string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2) && string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3)))
            {
                string appPath = AppDomain.CurrentDomain.BaseDirectory;
                string path1 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    // The first appPath.Length characters are cut off without checking that they
                    // really are the base directory. For example, a base directory of 7 characters
                    // and a 17-character path leave the last 10 characters. A path shorter than
                    // appPath makes Remove throw.
                    path1 = _documentAttachmentsData.DocumentPath1.Remove(0, appPath.Length);
                }
                string path2 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    path2 = _documentAttachmentsData.DocumentPath2.Remove(0, appPath.Length);
                }
                string path3 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    path3 = _documentAttachmentsData.DocumentPath3.Remove(0, appPath.Length);
                }
                // The photo attributes are always written as empty strings, and empty paths are
                // written as empty attributes rather than left out.
                var xEle = new XElement("VoucherDocumentsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("DocumentPath1", path1),
                    new XAttribute("DocumentPhoto1", ""),
                    new XAttribute("DocumentPath2", path2),
                    new XAttribute("DocumentPhoto2", ""),
                     new XAttribute("DocumentPath3", path3),
                    new XAttribute("DocumentPhoto3", "")
                    );
                docDataXEle.Add(xEle);
            }
            return docDataXEle;
        }
    }
}
