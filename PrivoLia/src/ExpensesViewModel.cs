/*
 * Holds the state behind an expense entry: a header (date, branch, remarks), a collection of body
 * rows whose last item is always a fresh row, and a one-row summary whose Amount is the total of
 * the body amounts. GetHeaderDataXElement and GetItemsDataXElementRowWise turn that state into
 * "Header" and "Products" XML trees, and the row export skips the trailing row.
 * FillValuesOfTheTransactionForTheEditedVoucherNo reads such trees back from a "Trans" element to
 * refill the header and rows. The constructor loads BranchList before anything else, and header
 * refilling searches that list. Body refilling adds a new trailing row, so the trailing-row rule
 * still holds afterwards.
 */
using System.Collections.ObjectModel;
using System.Linq;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class ExpensesViewModel
    {
        /// <summary>
        /// Header values that are exported and refilled; Branch must be set before validation or
        /// export, because both read its members.
        /// </summary>
        public ExpensesHeaderData _headerData;

        /// <summary>
        /// The trailing row of _bodyDataSource. BodyFillingValues replaces this reference with a
        /// new object each time it refills rows.
        /// </summary>
        public ExpensesBodyData _bodyData;
        /// <summary>
        /// Body rows in display order. The last item is the trailing row, and export leaves it out.
        /// </summary>
        public ObservableCollection<ExpensesBodyData> _bodyDataSource;

        public ExpensesSummaryData _summaryData;
        /// <summary>
        /// A collection holding only _summaryData, so the single summary row has the same
        /// collection form as the body rows.
        /// </summary>
        public ObservableCollection<ExpensesSummaryData> _summaryDataSource;

        private int _menuItemId;
        /// <summary>
        /// Written into every exported element. HeaderFillingValues overwrites it from the XML in
        /// edit mode and resets it to zero otherwise.
        /// </summary>
        public long _transId = 0;
        public long _pendingId;

        public ExpensesViewModel(int menuItemId, long transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;

            // lh has to exist before AssignDataToComboBoxItemsSourceList runs below, because that
            // method calls it.
            lh = new ListHelper();

            _headerData = new ExpensesHeaderData();

            _bodyData = new ExpensesBodyData();
            _bodyDataSource = new ObservableCollection<ExpensesBodyData>();
            // The collection starts with one row. That row is the trailing row, so a fresh view
            // model exports no product rows.
            _bodyDataSource.Add(_bodyData);

            _summaryData = new ExpensesSummaryData();
            _summaryDataSource = new ObservableCollection<ExpensesSummaryData>();
            _summaryDataSource.Add(_summaryData);

            // BranchList must be filled here, before any refill, because HeaderFillingValues looks
            // branch ids up in it.
            AssignDataToComboBoxItemsSourceList();
        }

        ListHelper lh;

        public List<CommonMstData> BranchList;

        private void AssignDataToComboBoxItemsSourceList()
        {
            // Branch masters returned by ListHelper. This list is the only source
            // HeaderFillingValues uses to resolve a BranchId back to a branch object.
            BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.DataEntry_TrialMaster);
        }

        /// <summary>
        /// Returns true only when the header date text is non-empty and the selected branch has a
        /// non-empty Name. It reads Branch.Name directly, so Branch must not be null.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            bool headerValidation = false;

            if (!string.IsNullOrEmpty(_headerData.DateAsString) && !string.IsNullOrEmpty(_headerData.Branch.Name))
            {
                headerValidation = true;
            }

            return headerValidation;
        }

        public void UpdateFooterData()
        {
            // Sums every row, including the trailing row. For example, rows of 100 and 250.50 plus
            // a trailing row at 0 give 350.50.
            _summaryData.Amount = _bodyDataSource.Sum(x => x.Amount);
        }


        #region DATA PREPARATION FOR PUSHING DATA TO DATATABASE

        public XElement GetHeaderDataXElement()
        {
            // The returned tree is Header containing a single HeaderData element, which matches
            // the shape HeaderFillingValues walks.
            XElement headerXEle = new XElement("Header");

            // Only MenuItemId, TransId, Date, BranchId and Remarks come from state; most other
            // attributes are fixed zeros, empty strings or the current date. Date is formatted as
            // yyyy-MM-dd, while DueDate passes a DateTime, which XAttribute writes in XML
            // date-time form. XAttribute rejects a null value, so Remarks must not be null.
            XElement headerDataXEle = new XElement("HeaderData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                                        new XAttribute("DueDate", DateTime.Now),
                                        new XAttribute("BranchId", _headerData.Branch.Id),
                                        new XAttribute("LocationId", 0),
                                        new XAttribute("WarehouseId", 0),
                                        new XAttribute("AccountId", 0),
                                        new XAttribute("ContraAccountId", 0),
                                        new XAttribute("VATAccountId", 0),
                                        new XAttribute("RoundoffAccountId", 0),
                                        new XAttribute("TaxTypeId", 0),
                                        new XAttribute("PriceListId", 0),
                                        new XAttribute("AgentId", 0),
                                        new XAttribute("TransporterId", 0),
                                        new XAttribute("VoucherTypeId", 0),
                                        new XAttribute("ExecutiveId", 0),
                                        new XAttribute("DepartmentId", 0),
                                        new XAttribute("DivisionId", 0),
                                        new XAttribute("ProjectId", 0),
                                        new XAttribute("ProfitCentreId", 0),
                                        new XAttribute("CostCentreId", 0),
                                        new XAttribute("AreaId", 0),
                                        new XAttribute("BeatId", 0),
                                        new XAttribute("RouteId", 0),
                                        new XAttribute("OrderVNoId", 0),
                                        new XAttribute("MRVNoId", 0),
                                        new XAttribute("RefBillNo", string.Empty),
                                        new XAttribute("RefBillDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("LRNo", 0),
                                        new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("Remarks", _headerData.Remarks),
                                        new XAttribute("CSTAccountId", 0),
                                        new XAttribute("TaxClassId", 0),
                                        new XAttribute("ServiceTaxAccountId", 0),
                                        new XAttribute("BEDAccountId", 0),
                                        new XAttribute("EdCessAccountId", 0),
                                        new XAttribute("SHEdCessAccountId", 0),
                                        new XAttribute("Broker", string.Empty),
                                        new XAttribute("Waybill", string.Empty),
                                        new XAttribute("Vehicle", string.Empty),
                                        new XAttribute("Driver", string.Empty),
                                        new XAttribute("CurrencyId", 0),
                                        new XAttribute("ExchangeRateTypeId", 0),
                                        new XAttribute("ExchangeRate", 0),
                                        new XAttribute("BinId", 0),
                                        new XAttribute("BRSStatus", string.Empty),
                                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                    );

            headerXEle.Add(headerDataXEle);

            return headerXEle;
        }


        public XElement GetItemsDataXElementRowWise()
        {
            XElement dataXEle = new XElement("Products");

            // A 1-based row number. Because it rises only when a row is written, it also equals
            // the zero-based index of the next row to write.
            int rNo = 0;

            foreach (var data in _bodyDataSource)
            {
                // Writes every row except the last, which is the trailing row. With three rows,
                // indexes 0 and 1 go out as RNo 1 and 2, and index 2 is skipped. With one row,
                // Products comes out empty.
                if (rNo < _bodyDataSource.Count-1)
                {
                    rNo += 1;

                    // The row's own data goes only into MRPAmount, LineInfo and Narration1, the
                    // three attributes BodyFillingValues reads back. ProductId carries the header
                    // branch Id. XAttribute rejects null, so LineInfo and Description must be
                    // non-null.
                    XElement lineItemXEle = new XElement("ProductsData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rNo),
                                                new XAttribute("PendingId", 0),
                                                new XAttribute("ProductId", _headerData.Branch.Id),
                                                new XAttribute("ContraAccountId", 0),
                                                new XAttribute("UnitId", 0),
                                                new XAttribute("Qty", 0.000),
                                                new XAttribute("CF", 0.000),
                                                new XAttribute("FreeUnitId", 0),
                                                new XAttribute("FreeCF", 0),
                                                new XAttribute("FreeQty", 0),
                                                new XAttribute("MRP", 0),
                                                new XAttribute("MRPAmount", data.Amount),
                                                new XAttribute("Rate", 0.00),
                                                new XAttribute("Gross", 0.00),
                                                new XAttribute("DiscRate", 0.00),
                                                new XAttribute("Disc", 0.00),
                                                new XAttribute("AddlDiscRate", 0.00),
                                                new XAttribute("AddlDisc", 0.00),
                                                new XAttribute("GrossMinusDisc", 0.00),
                                                new XAttribute("AssVal", 0.00),
                                                new XAttribute("ServiceTaxRate", 0.00),
                                                new XAttribute("ServiceTax", 0.00),
                                                new XAttribute("BEDRate", 0.00),
                                                new XAttribute("BED", 0.00),
                                                new XAttribute("EdCessRate", 0.00),
                                                new XAttribute("EdCess", 0.00),
                                                new XAttribute("SHEdCessRate", 0.00),
                                                new XAttribute("SHEdCess", 0.00),
                                                new XAttribute("CSTRate", 0.00),
                                                new XAttribute("CST", 0.00),
                                                new XAttribute("VATRate", 0.00),
                                                new XAttribute("VAT", 0.00),
                                                new XAttribute("Net", 0.00),
                                                new XAttribute("LocationId", 0),
                                                new XAttribute("WarehouseId", 0),
                                                new XAttribute("AgentId", 0),
                                                new XAttribute("TransporterId", 0),
                                                new XAttribute("ExecutiveId", 0),
                                                new XAttribute("DepartmentId", 0),
                                                new XAttribute("DivisionId", 0),
                                                new XAttribute("ProjectId", 0),
                                                new XAttribute("ProfitCentreId", 0),
                                                new XAttribute("CostCentreId", 0),
                                                new XAttribute("BinId", 0),
                                                new XAttribute("AreaId", 0),
                                                new XAttribute("BeatId", 0),
                                                new XAttribute("RouteId", 0),
                                                new XAttribute("LineInfo", data.LineInfo),
                                                new XAttribute("SizeId", 0),
                                                new XAttribute("ColorId", 0),
                                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Narration1", data.Description),
                                                new XAttribute("Narration2", string.Empty),
                                                new XAttribute("Narration3", string.Empty),
                                                new XAttribute("Narration4", string.Empty),
                                                new XAttribute("Narration5", string.Empty),
                                                new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("CustomsDutyRate", 0.00),
                                                new XAttribute("CustomsDuty", 0.00),
                                                new XAttribute("AddlDutyRate", 0.00),
                                                new XAttribute("AddlDuty", 0.00),
                                                new XAttribute("TypeId", 0),
                                                new XAttribute("SubTypeId", 0),
                                                new XAttribute("StyleId", 0),
                                                new XAttribute("VariantId", 0),
                                                new XAttribute("MarginRate", 0.00),
                                                new XAttribute("SDiscRate", 0.00),
                                                new XAttribute("RackId", 0),
                                                new XAttribute("StyleNo", string.Empty),
                                                new XAttribute("UPLUG", 0)
                                                );

                    dataXEle.Add(lineItemXEle);
                }
            }

            return dataXEle;
        }
        #endregion

        #region Filling XML DATA TO UI || Editing/Uploading Purpose

        /// <summary>
        /// Acts only when the root is named "Trans", and searches grandchildren, so Header and
        /// Products must sit one level below an intermediate child. Any other root changes nothing.
        /// requiredClear controls whether existing rows are kept, and editMode controls whether
        /// TransId is kept.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            if (editedDataXEle.Name.ToString() == "Trans")
            {
                foreach (var editedXEle in editedDataXEle.Elements().Elements())
                {
                    if (editedXEle.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(editedXEle, editMode);
                    }
                    else if (editedXEle.Name.ToString() == "Products")
                    {
                        // The body is refilled first and the total recomputed straight after, so
                        // the summary always matches the rows just loaded.
                        BodyFillingValues(editedXEle, requiredClear);
                        UpdateFooterData();
                    }
                }
            }
        }


        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Each child of Header is applied in turn, so if there are several HeaderData
            // elements, the last one wins. Each attribute read below must exist, or Value is read
            // on a null reference.
            foreach (var headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    // Keeping the stored TransId means a later export writes the same id back.
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                }
                else
                {
                    // Outside edit mode the id is reset, so the loaded values are exported under
                    // TransId 0.
                    _transId = 0;
                }

                // Convert.ToDateTime parses with the current culture. The yyyy-MM-dd text written
                // by GetHeaderDataXElement is the form expected here.
                _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);

                // A BranchId of 0 leaves the current branch selection unchanged.
                if (Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value) != 0)
                {
                    // Takes the first BranchList entry with a matching Id. If no entry matches,
                    // indexing the empty list throws, so the id must be among the loaded branches.
                    _headerData.Branch = BranchList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value))).ToList()[0];
                }

                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
            }
        }


        private void BodyFillingValues(XElement itemsXEle, bool clearingRequired)
        {
            // Clearing drops all rows, so the loaded rows replace what was there.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Without clearing, only the trailing row is removed, and loaded rows are appended
                // after the existing ones. This requires at least one row, because RemoveAt(-1)
                // throws on an empty collection.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (var itemsDataXEle in itemsXEle.Elements())
            {
                // Only ProductsData children become rows; other elements under Products are
                // ignored.
                if (itemsDataXEle.Name.ToString() == "ProductsData")
                {
                    ExpensesBodyData tempBodyData = new ExpensesBodyData();

                    tempBodyData.Description = itemsDataXEle.Attribute("Narration1").Value;
                    // Convert.ToDecimal parses with the current culture, and the amount text must
                    // be present.
                    tempBodyData.Amount = Convert.ToDecimal(itemsDataXEle.Attribute("MRPAmount").Value);
                    tempBodyData.LineInfo = itemsDataXEle.Attribute("LineInfo").Value;

                    _bodyDataSource.Add(tempBodyData);
                }
            }

            // Adds a new trailing row, restoring the rule that export skips the last item.
            // _bodyData is repointed so it keeps referring to that trailing row.
            _bodyData = new ExpensesBodyData();
            _bodyDataSource.Add(_bodyData);
        }

        #endregion

    }

}
