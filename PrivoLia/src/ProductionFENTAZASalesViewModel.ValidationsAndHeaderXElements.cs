/*
 * Checks the rows in _bodyDataSource and builds the XElement fragments for a sale. The builders
 * read _headerData, _footerData, _bodyDataSource and _billsAdjustmentsDataSource and produce
 * Header, Pending and PendingSetoff elements. The validators never throw for a bad row: they
 * return a bool or a list of flagged products, and two of them leave out the final grid row, as
 * GetPendingDataXElement also does. The pending builders share the _pendingId counter and raise it
 * once for each PendingData row they emit, so the order in which they are called decides which ids
 * each element gets. Setoff rows reuse the PendingId stored on each size or adjustment instead of
 * drawing new ones.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.FusilEnums;
namespace PrivoLia
{
    public partial class ProductionFENTAZASalesViewModel
    {
        #region Actions

        /// <summary>
        /// Returns true only when at least one row is selected and every selected row it checks has
        /// a party, a product and a non-zero Qty. Selected rows with a positive PendingId must also
        /// have PendingBalanceQty at least Qty. The first row that fails returns false at once. For
        /// example, a selected row with PendingId 4, PendingBalanceQty 10 and Qty 12 fails, while
        /// Qty 8 passes. Unselected rows are never checked.
        /// </summary>
        public bool DoBodyTransactionValidationForLoadSheet()
        {
            // Status turns true only once some checked row passes, so a grid in which no selected
            // row is reached returns false.
            bool Status = false;
            int j = 0;
            // An empty grid skips every check and returns false.
            if (_bodyDataSource.Count > 0)
            {
                // This count only decides whether the loop runs at all. The loop below walks the
                // whole grid and tests Select again on each row.
                var list = _bodyDataSource.Where(x => x.Select.Equals(1)).ToList();
                if (list.Count > 0)
                {
                    foreach (var fItem in _bodyDataSource)
                    {
                        j++;
                        // j runs from 1 to Count, so this test leaves out the final row of
                        // _bodyDataSource. If the only selected row is that last one, nothing is
                        // checked and the method returns false.
                        if (j < _bodyDataSource.Count)
                        {
                            if (fItem.Select == 1)
                            {
                                // Both branches reject Qty 0, but a negative Qty passes the != 0
                                // test.
                                if (fItem.PendingId > 0)
                                {
                                    if (fItem.Party.Id > 0 && fItem.Product.Id > 0 && fItem.Qty != 0 && fItem.PendingBalanceQty >= fItem.Qty)
                                        Status = true;
                                    else
                                        return false;
                                }
                                else
                                {
                                    // Rows with no positive PendingId need only a party, a product
                                    // and a non-zero Qty. They have no balance limit.
                                    if (fItem.Party.Id > 0 && fItem.Product.Id > 0 && fItem.Qty != 0)
                                        Status = true;
                                    else
                                        return false;
                                }
                            }
                        }
                    }
                }
            }
            return Status;
        }
        /// <summary>
        /// Checks every row, the last one included, and returns false as soon as a row lacks a
        /// product or has Qty 0. Selection and party are not looked at. An empty grid returns
        /// false, and a non-empty grid in which every row passes returns true.
        /// </summary>
        public bool DoBodyTransactionValidationForSOC()
        {
            bool Status = false;
            int j = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var fItem in _bodyDataSource)
                {
                    j++;
                    if (fItem.Product.Id > 0 && fItem.Qty != 0)
                        Status = true;
                    else
                        return false;
                }
            }
            return Status;
        }
        /// <summary>
        /// Collects the product name and description of each row whose Balance is negative or
        /// smaller than its Qty. For example, Balance 5 with Qty 8 is listed, while Balance 8 with
        /// Qty 8 is not. The method only reports these rows and never blocks anything itself. The
        /// list stays empty when neither negative-stock option is on.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> _NegativeBalancesData = new List<NegativeBalancesData>();
            // Either option switches the check on, and this method treats both options the same
            // way.
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                int i = 0;
                foreach (var fItem in _bodyDataSource)
                {
                    i++;
                    // The last-row exclusion is the same as in the load sheet check: the i-th row
                    // is checked only while i < Count.
                    if (i < _bodyDataSource.Count)
                    {
                        // Rows whose PendingTypeId equals the FENTAZALoadSheet pending type are
                        // left out of the stock check.
                        if (!fItem.PendingTypeId.Equals(Convert.ToInt32(PendingType.FENTAZALoadSheet)))
                        {
                            // A product that appears on several failing rows is added once for
                            // each row, so the list can hold duplicates.
                            if (fItem.Balance < 0 || fItem.Balance < fItem.Qty)
                            {
                                NegativeBalancesData negativeBalancesData = new NegativeBalancesData();
                                negativeBalancesData.Product = fItem.Product.Name;
                                negativeBalancesData.Description = fItem.Product.Description;
                                _NegativeBalancesData.Add(negativeBalancesData);
                            }
                        }
                    }
                }
            }
            return _NegativeBalancesData;
        }

        #endregion

        #region Build Xml Data

        /// <summary>
        /// Wraps a single HeaderData element inside a Header element, with one attribute per header
        /// field. Each lookup used here, such as Branch, Party or Location, must be non-null,
        /// because reading .Id on a null one throws NullReferenceException. XAttribute also throws
        /// ArgumentNullException for a null value, so string fields such as Remarks and Broker must
        /// not be null. Some attributes take values from fields with other names: BeatId from
        /// DamagedBin.Id, RouteId from TransitBin.Id, OrderVNoId from Inclusive through
        /// Convert.ToInt32, and SHEdCessAccountId from DiscStructure.Id.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement HeaderElement = new XElement("Header");
            // WarehouseId, DepartmentId, ProjectId, ProfitCentreId, AreaId, MRVNoId, BEDAccountId
            // and EdCessAccountId are written as 0 whatever _headerData holds. BRSStatus is always
            // an empty string and BRSClearDate is always LoginUserSession._defaultDate.
            XElement elementDetails = new XElement("HeaderData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                        new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                        new XAttribute("BranchId", _headerData.Branch.Id),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AccountId", _headerData.Party.Id),
                        new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                        new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                        new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                        new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                        new XAttribute("PriceListId", _headerData.PriceList.Id),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                        new XAttribute("ExecutiveId", _headerData.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", _headerData.Division.Id),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", _headerData.DamagedBin.Id),
                        new XAttribute("RouteId", _headerData.TransitBin.Id),
                        new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                        new XAttribute("MRVNoId", 0),
                        new XAttribute("RefBillNo", _headerData.RefBillNo),
                        new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                        new XAttribute("LRNo", _headerData.LRNo),
                        new XAttribute("LRDate", _headerData.LRDateAsString),
                        new XAttribute("Remarks", _headerData.Remarks),
                        new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                        new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                        new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),

                        new XAttribute("Broker", _headerData.Broker),
                        new XAttribute("Waybill", _headerData.Waybill),
                        new XAttribute("Vehicle", _headerData.Vehicle),
                        new XAttribute("Driver", _headerData.Driver),

                        new XAttribute("CurrencyId", _headerData.Currency.Id),
                        new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                        new XAttribute("ExchangeRate", _headerData.ExchangeRate),



                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("BRSStatus", string.Empty),
                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            // The returned Header holds exactly one HeaderData child.
            HeaderElement.Add(elementDetails);
            return HeaderElement;
        }
        /// <summary>
        /// Emits the same attributes, from the same sources and with the same fixed values, as
        /// GetHeaderDataXElement. The two builders are separate copies, so a change to the header
        /// layout has to be made in both.
        /// </summary>
        public XElement GetHeaderDataXElementForDeliveries()
        {

            XElement HeaderElement = new XElement("Header");
            XElement elementDetails = new XElement("HeaderData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                        new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                        new XAttribute("BranchId", _headerData.Branch.Id),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AccountId", _headerData.Party.Id),
                        new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                        new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                        new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                        new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                        new XAttribute("PriceListId", _headerData.PriceList.Id),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                        new XAttribute("ExecutiveId", _headerData.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", _headerData.Division.Id),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", _headerData.DamagedBin.Id),
                        new XAttribute("RouteId", _headerData.TransitBin.Id),
                        new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                        new XAttribute("MRVNoId", 0),
                        new XAttribute("RefBillNo", _headerData.RefBillNo),
                        new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                        new XAttribute("LRNo", _headerData.LRNo),
                        new XAttribute("LRDate", _headerData.LRDateAsString),
                        new XAttribute("Remarks", _headerData.Remarks),
                        new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                        new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                        new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),

                        new XAttribute("Broker", _headerData.Broker),
                        new XAttribute("Waybill", _headerData.Waybill),
                        new XAttribute("Vehicle", _headerData.Vehicle),
                        new XAttribute("Driver", _headerData.Driver),

                        new XAttribute("CurrencyId", _headerData.Currency.Id),
                        new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                        new XAttribute("ExchangeRate", _headerData.ExchangeRate),



                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("BRSStatus", string.Empty),
                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            HeaderElement.Add(elementDetails);
            return HeaderElement;
        }
        /// <summary>
        /// Differs from GetHeaderDataXElement in four attributes. CostCentreId and RouteId are
        /// fixed at 0, AreaId holds AgainstInvNo passed through Convert.ToInt32, and MRVNoId holds
        /// MrVNo.
        /// </summary>
        public XElement GetHeaderDataXElementForSRAgainstTransId()
        {
            XElement HeaderElement = new XElement("Header");
            // Every other attribute matches the general header, including BeatId from
            // DamagedBin.Id and OrderVNoId from Inclusive.
            XElement elementDetails = new XElement("HeaderData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                        new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                        new XAttribute("BranchId", _headerData.Branch.Id),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AccountId", _headerData.Party.Id),
                        new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                        new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                        new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                        new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                        new XAttribute("PriceListId", _headerData.PriceList.Id),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                        new XAttribute("ExecutiveId", _headerData.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", _headerData.Division.Id),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("AreaId", Convert.ToInt32(_headerData.AgainstInvNo)),
                        new XAttribute("BeatId", _headerData.DamagedBin.Id),
                        new XAttribute("RouteId", 0),
                        new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                        new XAttribute("MRVNoId", _headerData.MrVNo),
                        new XAttribute("RefBillNo", _headerData.RefBillNo),
                        new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                        new XAttribute("LRNo", _headerData.LRNo),
                        new XAttribute("LRDate", _headerData.LRDateAsString),
                        new XAttribute("Remarks", _headerData.Remarks),
                        new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                        new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                        new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),

                        new XAttribute("Broker", _headerData.Broker),
                        new XAttribute("Waybill", _headerData.Waybill),
                        new XAttribute("Vehicle", _headerData.Vehicle),
                        new XAttribute("Driver", _headerData.Driver),

                        new XAttribute("CurrencyId", _headerData.Currency.Id),
                        new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                        new XAttribute("ExchangeRate", _headerData.ExchangeRate),



                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("BRSStatus", string.Empty),
                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            HeaderElement.Add(elementDetails);
            return HeaderElement;

        }
        /// <summary>
        /// Builds a Pending element holding at most one PendingData row, which carries the footer
        /// balance against the header party. No row is added for Supplier or Audit parties or when
        /// Balance is 0. In those cases the element comes back empty and _pendingId is left
        /// unchanged.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement PendingElement = new XElement("Pending");
            // The party type is read through lh.GetPartyMstData on every call, using the header
            // party id as the key.
            PartyMstData partyMstData = lh.GetPartyMstData(_headerData.Party.Id);
            if (!partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Supplier)) &&
                !partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Audit)))
            {
                if (_footerData.Balance != 0)
                {
                    int PendingTypeId = 0;
                    // The sign of the balance picks the pending type, and the value is stored as a
                    // positive amount. For example, Balance 250 gives DirectFENTAZASales with value
                    // 250. Balance -250 gives DirectFENTAZASalesReturn with value 250.
                    if (_footerData.Balance > 0)
                        PendingTypeId = Convert.ToInt32(PendingType.DirectFENTAZASales);
                    else
                        PendingTypeId = Convert.ToInt32(PendingType.DirectFENTAZASalesReturn);

                    // _pendingId is raised before it is used, so if it was 0 this row gets id 1.
                    // Any pending builder called later continues from the new value.
                    _pendingId++;

                    // RNo is fixed at 1 and PendingItemId at 0, because this row carries the whole
                    // party balance and is not tied to any product.
                    XElement elementDetails = new XElement("PendingData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("PendingId", _pendingId),
                            new XAttribute("RNo", 1),
                            new XAttribute("PendingTypeId", PendingTypeId),
                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                            new XAttribute("PendingBaseId", _headerData.Party.Id),
                            new XAttribute("PendingItemId", 0),
                            new XAttribute("PendingValue", Math.Abs(_footerData.Balance)),
                            new XAttribute("PendingToBranchId", 0));

                    PendingElement.Add(elementDetails);
                }
            }
            return PendingElement;
        }
        /// <summary>
        /// This mirrors GetPendingBalanceDataXElement with the types swapped. On a return, a
        /// positive balance is recorded as DirectFENTAZASalesReturn and a negative one as
        /// DirectFENTAZASales. PendingValue is still the absolute amount.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForSalesReturns()
        {
            // Filters Supplier and Audit parties and a zero balance exactly as
            // GetPendingBalanceDataXElement does. For example, Balance -250 gives
            // DirectFENTAZASales with value 250.
            XElement PendingElement = new XElement("Pending");
            PartyMstData partyMstData = lh.GetPartyMstData(_headerData.Party.Id);
            if (!partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Supplier)) &&
                !partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Audit)))
            {
                if (_footerData.Balance != 0)
                {
                    int PendingTypeId = 0;
                    if (_footerData.Balance > 0)
                        PendingTypeId = Convert.ToInt32(PendingType.DirectFENTAZASalesReturn);
                    else
                        PendingTypeId = Convert.ToInt32(PendingType.DirectFENTAZASales);

                    // This builder shares the _pendingId counter with the other pending builders,
                    // so calling both balance builders in one save uses two ids.
                    _pendingId++;

                    XElement elementDetails = new XElement("PendingData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("PendingId", _pendingId),
                            new XAttribute("RNo", 1),
                            new XAttribute("PendingTypeId", PendingTypeId),
                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                            new XAttribute("PendingBaseId", _headerData.Party.Id),
                            new XAttribute("PendingItemId", 0),
                            new XAttribute("PendingValue", Math.Abs(_footerData.Balance)),
                            new XAttribute("PendingToBranchId", 0));

                    PendingElement.Add(elementDetails);
                }
            }
            return PendingElement;
        }
        /// <summary>
        /// Builds one PendingData row for each size with a positive Qty across the grid, all tagged
        /// with the given pendingType and the header party. RNo numbers the rows 1, 2, 3 across the
        /// whole grid, not per product, and each row also takes the next _pendingId. PendingValue
        /// is Qty times the row's CF, so sizes with Qty 3 and 0 on a row with CF 12 give a single
        /// row valued 36.
        /// </summary>
        public XElement GetPendingDataXElement(PendingType pendingType)
        {
            XElement PendingElement = new XElement("Pending");
            int iRNo = 0;
            int j = 0;
            foreach (var fItem in _bodyDataSource)
            {
                // j advances only inside this test, which stops the work at the final row. With 4
                // rows, rows 1 to 3 are handled and row 4 is skipped. An empty or single-row grid
                // yields an empty element.
                if (j < _bodyDataSource.Count - 1)
                {

                    j++;

                    foreach (var fSize in fItem.SizesDataSource)
                    {
                        // A size with zero or negative Qty produces no row and uses up no RNo or
                        // pending id.
                        if (fSize.Qty > 0)
                        {
                            iRNo++;
                            _pendingId++;
                            XElement elementDetails = new XElement("PendingData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("PendingId", _pendingId),
                                    new XAttribute("RNo", iRNo),
                                    new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                    new XAttribute("PendingBaseId", _headerData.Party.Id),
                                    new XAttribute("PendingItemId", fItem.Product.Id),
                                    new XAttribute("PendingValue", fSize.Qty * fItem.CF),
                                    new XAttribute("PendingToBranchId", 0));

                            PendingElement.Add(elementDetails);
                        }
                    }
                }
            }
            return PendingElement;
        }
        /// <summary>
        /// Builds the PendingSetoff element that points at pending ids already held on each size
        /// and each bill adjustment. It adds one row per positive size quantity in the grid and one
        /// per positive adjustment, and it never changes _pendingId. Unlike GetPendingDataXElement,
        /// it walks every grid row, including the last.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForDirectSI()
        {
            XElement PendingSetoffElement = new XElement("PendingSetoff");
            int j = 0;
            int iEnterNo = 0;

            foreach (var fItem in _bodyDataSource)
            {
                j++;
                foreach (var fSize in fItem.SizesDataSource)
                {
                    // iEnterNo counts only sizes with a positive Qty, and the count runs on across
                    // all products.
                    if (fSize.Qty > 0)
                    {
                        iEnterNo++;

                        // PendingSetoffValue uses the same Qty times CF scaling as the pending
                        // rows, so Qty 2 with CF 6 sets off 12.
                        XElement elementDetails = new XElement("PendingSetoffData",
                                new XAttribute("PendingId", fSize.PendingId),
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", iEnterNo),
                                new XAttribute("PendingSetoffValue", fSize.Qty * fItem.CF));
                        PendingSetoffElement.Add(elementDetails);
                    }
                }
            }
            // Adjustment rows restart their numbering at 1 with their own counter k. The same RNo
            // can therefore appear in both the grid part and the adjustment part of one element.
            int k = 0;

            foreach (var fItem in _billsAdjustmentsDataSource)
            {
                // Adjustments of 0 or below are left out and do not advance k.
                if (fItem.Adjustments > 0)
                {
                    k++;

                    XElement elementDetails = new XElement("PendingSetoffData",
                            new XAttribute("PendingId", fItem.PendingId),
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", k),
                            new XAttribute("PendingSetoffValue", fItem.Adjustments));
                    PendingSetoffElement.Add(elementDetails);
                }
            }
            // Returns an empty PendingSetoff element when no size quantity and no adjustment is
            // positive.
            return PendingSetoffElement;
        }
        #endregion
    }

}
