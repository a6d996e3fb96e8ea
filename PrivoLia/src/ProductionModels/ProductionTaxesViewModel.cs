/*
 * Backs a production-taxes voucher screen: it loads the pick lists, holds the entered values in
 * one header object, and turns them into the Header, Ledger and Collection XML blocks that are
 * sent for saving. The constructor fills every pick list first; the later lookups in the edit path
 * resolve ids against BranchList, AccountList and MonthsList, so those must already be loaded.
 * Saving runs DoHeaderTransactionValidation and then the three XML builders over the same
 * _headerData. Editing goes the other way: an XML document is read back into _headerData through
 * HeaderFillingValues and CollectionFillingValues, which reverse the attribute mapping used by the
 * builders.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public class ProductionTaxesViewModel
    {
        #region Local Variables
        /// <summary>
        /// Shared helper that both loads the pick lists and resolves ids read from XML back into
        /// list entries.
        /// </summary>
        ListHelper lh;
        TrailVersionHelper tvH;

        #endregion

        #region Public Variables

        /// <summary>
        /// Filled from the cash, bank and overdraft accounts group; edited vouchers look up their
        /// AccountId in this list.
        /// </summary>
        public List<PartyMstData> AccountList = new List<PartyMstData>();
        /// <summary>
        /// Holds at most the first fifty branches returned by the helper; the edit path looks up
        /// BranchId only within this list.
        /// </summary>
        public List<PartyMstData> BranchList;
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> MonthsList;
        /// <summary>
        /// Single mutable holder for everything the screen edits; every validation, XML builder and
        /// fill method reads or writes it.
        /// </summary>
        public ProductionTaxesHeaderData _headerData;
        int _menuItemId;
        /// <summary>
        /// Kept as long even though the constructor takes an int, because the edit path overwrites
        /// it with Convert.ToInt64 of the stored TransId.
        /// </summary>
        public long _transId;

        #endregion

        #region Constructors

        public ProductionTaxesViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;

            lh = new ListHelper();
            tvH = new TrailVersionHelper();

            _headerData = new ProductionTaxesHeaderData();

            // Starts at 1 so a voucher in the base currency needs no rate to be entered before it
            // is written into the header XML.
            _headerData.ExchangeRate = 1;

            // Runs last so the lists exist before any edit call tries to resolve ids against them.
            AssignDataToComboBoxItemsSourceList();
        }

        #endregion

        #region Methods

        void AssignDataToComboBoxItemsSourceList()
        {
            try
            {
                GetMonthsList();
                VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.ProdTaxesVoucherTypeMstId);
                ExecutiveList = lh.GetCommonMstDataList(MstTypeId.ProdTaxesExecutiveMstId);
                CurrencyList = lh.GetCommonMstDataList(MstTypeId.CurrencyMstId);
                ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateTypeMstId);
                BranchList = lh.GetTop50PartyMstDataList(MstTypeId.BranchMstId);
                // A new MstTypeGroup is created only to read its CashBankODAccountsGroup value for
                // this one lookup.
                AccountList = lh.GetTop50PartyMstDataList(new MstTypeGroup().CashBankODAccountsGroup);

            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Builds the fixed month list with ids 1 to 12 in calendar order; the Collection block
        /// stores the chosen month's id, and reading it back checks that id against this list.
        /// </summary>
        void GetMonthsList()
        {
            MonthsList = new List<CommonMstData>();

            CommonMstData mData1 = new CommonMstData(1, "January");
            CommonMstData mData2 = new CommonMstData(2, "February");

            CommonMstData mData3 = new CommonMstData(3, "March");
            CommonMstData mData4 = new CommonMstData(4, "April");

            CommonMstData mData5 = new CommonMstData(5, "May");
            CommonMstData mData6 = new CommonMstData(6, "June");

            CommonMstData mData7 = new CommonMstData(7, "July");
            CommonMstData mData8 = new CommonMstData(8, "August");

            CommonMstData mData9 = new CommonMstData(9, "September");
            CommonMstData mData10 = new CommonMstData(10, "October");

            CommonMstData mData11 = new CommonMstData(11, "November");
            CommonMstData mData12 = new CommonMstData(12, "December");

            MonthsList.Add(mData1);
            MonthsList.Add(mData2);
            MonthsList.Add(mData3);
            MonthsList.Add(mData4);
            MonthsList.Add(mData5);
            MonthsList.Add(mData6);
            MonthsList.Add(mData7);
            MonthsList.Add(mData8);
            MonthsList.Add(mData9);
            MonthsList.Add(mData10);
            MonthsList.Add(mData11);
            MonthsList.Add(mData12);
        }

        /// <summary>
        /// Returns true only when a date is set, Branch, Account, Month and PLAccount all have
        /// positive ids, and TotalAmount is above zero. PLAccount is the only one tested for null;
        /// Branch, Account and Month are dereferenced directly, so they must be assigned first.
        /// TotalAmount is not computed here, so the caller must set it before validating.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            bool result = false;

            if (!string.IsNullOrEmpty(_headerData.DateAsString) &&
                _headerData.Branch.BaseData.Id > 0 &&
                _headerData.Account.BaseData.Id > 0 &&
                _headerData.Month.Id > 0 &&
                _headerData.PLAccount != null && _headerData.PLAccount.Id > 0)
            {
                if (_headerData.TotalAmount > 0)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Wraps one HeaderData element in a Header element. Most ids are written as a fixed 0 or
        /// empty string, and DueDate and LRDate take today's date at build time rather than any
        /// entered value. XAttribute rejects a null value, so RefBillNo, Remarks, Broker, Waybill,
        /// Vehicle, Driver and the date strings must be non-null; ClearingTextFields sets the text
        /// fields to empty for that reason.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerDataXEle = new XElement("Header");

            XElement headerXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", _headerData.Account.BaseData.Id),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),

                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),

                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            headerDataXEle.Add(headerXEle);

            return headerDataXEle;
        }

        /// <summary>
        /// Adds one ledger row per tax amount that is above zero, each posted for the selected
        /// branch, account and PLAccount with the tax amount as the tenth argument. The four taxes
        /// pass the fixed values 1, 2, 3 and 4 in the twelfth argument. Example: BED 100, EdCess 0,
        /// SHEdCess 2, AddlDuty 0 gives a Ledger element with two rows, passed 1 and 3. If every
        /// amount is zero or negative the Ledger element is returned empty.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForCredit()
        {
            XElement ledgerDataXEle = new XElement("Ledger");

            if (_headerData.BED > 0)
            {
                VoucherDataHelper lH = new VoucherDataHelper();
                lH.AddLedgerDataXElement(ledgerDataXEle, _menuItemId, _transId, 0, _headerData.DateAsString,
                _headerData.Branch.BaseData.Id, _headerData.Account.BaseData.Id, _headerData.PLAccount.Id,
                0, _headerData.BED, _headerData.Remarks, 1, 0, 0);
            }

            if (_headerData.EdCess > 0)
            {
                VoucherDataHelper lH = new VoucherDataHelper();
                lH.AddLedgerDataXElement(ledgerDataXEle, _menuItemId, _transId, 0, _headerData.DateAsString,
                _headerData.Branch.BaseData.Id, _headerData.Account.BaseData.Id, _headerData.PLAccount.Id,
                0, _headerData.EdCess, _headerData.Remarks, 2, 0, 0);
            }

            if (_headerData.SHEdCess > 0)
            {
                VoucherDataHelper lH = new VoucherDataHelper();
                lH.AddLedgerDataXElement(ledgerDataXEle, _menuItemId, _transId, 0, _headerData.DateAsString,
                _headerData.Branch.BaseData.Id, _headerData.Account.BaseData.Id, _headerData.PLAccount.Id,
                0, _headerData.SHEdCess, _headerData.Remarks, 3, 0, 0);
            }

            if (_headerData.AddlDuty > 0)
            {
                VoucherDataHelper lH = new VoucherDataHelper();
                lH.AddLedgerDataXElement(ledgerDataXEle, _menuItemId, _transId, 0, _headerData.DateAsString,
                _headerData.Branch.BaseData.Id, _headerData.Account.BaseData.Id, _headerData.PLAccount.Id,
                0, _headerData.AddlDuty, _headerData.Remarks, 4, 0, 0);
            }



            return ledgerDataXEle;
        }

        /// <summary>
        /// Reuses the generic collection attribute names to carry this screen's values: the month
        /// id goes in VATAccountId, BED in Cash, EdCess in Card, SHEdCess in Roundoff, AddlDuty in
        /// AfterRoundoff, the instrument type in Customer and the instrument date in DOB.
        /// CollectionFillingValues reads the same names back, so a change to one side must be made
        /// to the other.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            XElement collXEle = new XElement("Collection");

            XElement collDataXEle = new XElement("CollectionData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CashAccountId", 0),
                new XAttribute("CardAccountId", 0),
                new XAttribute("VATAccountId", _headerData.Month.Id),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("Cash", _headerData.BED),
                new XAttribute("Card", _headerData.EdCess),
                new XAttribute("Roundoff", _headerData.SHEdCess),
                new XAttribute("AfterRoundoff", _headerData.AddlDuty),
                new XAttribute("BillDiscount", 0.0),
                new XAttribute("BillValue", 0),
                new XAttribute("Refund", 0),
                new XAttribute("BillNo", string.Empty),
                new XAttribute("InstrumentNo", _headerData.InstrumentNo),
                new XAttribute("InstrumentDetails", _headerData.InstrumentDetails),
                new XAttribute("Customer", _headerData.InstrumentType),
                new XAttribute("MobileNo", string.Empty),
                new XAttribute("Email", string.Empty),
                new XAttribute("DOB", _headerData.InstrumentDateAsString),
                new XAttribute("CreditVoucherAmount", 0),
                new XAttribute("ExchangeAmount", 0),
                new XAttribute("RedimValue", 0),
                new XAttribute("LoyalityAccId", 0),
                new XAttribute("CouponAccId", 0),
                new XAttribute("CouponsAmount", 0)
                );

            collXEle.Add(collDataXEle);

            return collXEle;
        }

        #region Common For EditingVoucher

        /// <summary>
        /// Entry point for loading a stored voucher into the screen; it only passes its arguments
        /// on to FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Expects the root's children to hold Header and Collection elements one level down, and
        /// ignores any other names. When requiredClear is false nothing is read, so the current
        /// _headerData stays as it is.
        /// </summary>
        void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement xe in editedDataXEle.Elements())
            {
                foreach (XElement xchild in xe.Elements())
                {
                    if (xchild.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                            HeaderFillingValues(xchild, editMode);
                    }
                    else if (xchild.Name.ToString() == "Collection")
                    {
                        if (requiredClear)
                            CollectionFillingValues(xchild);
                    }
                }
            }
        }

        /// <summary>
        /// With editMode the stored TransId and Date are kept so the same voucher is updated;
        /// without it _transId becomes 0 and the date becomes now, so saving creates a new voucher
        /// from the copied values. Attributes read without a null check must be present, since
        /// .Value on a missing attribute throws. Broker, Waybill, Vehicle and Driver are optional
        /// and keep their current values when absent.
        /// </summary>
        void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement header in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(header.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(header.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // Branch and Account are resolved against the loaded lists rather than by a plain
                // id lookup, so an id outside those top-fifty lists depends on how
                // GetPartyMstDataByGivenList handles a missing entry.
                _headerData.Branch = lh.GetPartyMstDataByGivenList(header.Attribute("BranchId").Value, BranchList);
                _headerData.Account = lh.GetPartyMstDataByGivenList(header.Attribute("AccountId").Value, AccountList);
                _headerData.Executive = lh.GetCommonMstData(header.Attribute("ExecutiveId").Value);
                // GetHeaderDataXElement always writes TaxClassId as 0, so a voucher saved by this
                // screen reads back that id here.
                _headerData.TaxClass = lh.GetCommonMstData(header.Attribute("TaxClassId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(header.Attribute("VoucherTypeId").Value);
                _headerData.RefBillNo = header.Attribute("RefBillNo").Value;
                // Convert.ToDateTime parses with the current culture, while the builders write the
                // value from RefBillDateAsString.
                _headerData.RefBillDate = Convert.ToDateTime(header.Attribute("RefBillDate").Value);
                if (header.Attribute("Broker") != null)
                    _headerData.Broker = header.Attribute("Broker").Value;
                if (header.Attribute("Waybill") != null)
                    _headerData.Waybill = header.Attribute("Waybill").Value;
                if (header.Attribute("Vehicle") != null)
                    _headerData.Vehicle = header.Attribute("Vehicle").Value;
                if (header.Attribute("Driver") != null)
                    _headerData.Driver = header.Attribute("Driver").Value;

                _headerData.Currency = lh.GetCommonMstData(header.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(header.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(header.Attribute("ExchangeRate").Value);
                _headerData.Remarks = header.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Reverses the attribute mapping of GetCollectionDataXElement, setting only the fields
        /// whose attribute exists. Example: a CollectionData with VATAccountId 3 and Cash 100 sets
        /// Month from the entry with id 3 in MonthsList and BED to 100, and leaves the other taxes
        /// unchanged.
        /// </summary>
        void CollectionFillingValues(XElement headerXEle)
        {
            foreach (XElement collection in headerXEle.Elements())
            {
                if (collection.Attribute("VATAccountId") != null)
                {
                    CommonMstData monthData = new CommonMstData();
                    // A throwaway CommonMstData carries only the stored id so it can be checked
                    // against MonthsList.
                    monthData.Id = Convert.ToInt32(collection.Attribute("VATAccountId").Value);
                    _headerData.Month = lh.ValidateWithGivenIdAndList(monthData, MonthsList);
                }
                if (collection.Attribute("Cash") != null)
                    _headerData.BED = Convert.ToDecimal(collection.Attribute("Cash").Value);
                if (collection.Attribute("Card") != null)
                    _headerData.EdCess = Convert.ToDecimal(collection.Attribute("Card").Value);
                if (collection.Attribute("Roundoff") != null)
                    _headerData.SHEdCess = Convert.ToDecimal(collection.Attribute("Roundoff").Value);
                if (collection.Attribute("AfterRoundoff") != null)
                    _headerData.AddlDuty = Convert.ToDecimal(collection.Attribute("AfterRoundoff").Value);

                if (collection.Attribute("Customer") != null)
                    _headerData.InstrumentType = collection.Attribute("Customer").Value;
                if (collection.Attribute("InstrumentNo") != null)
                    _headerData.InstrumentNo = collection.Attribute("InstrumentNo").Value;
                if (collection.Attribute("DOB") != null)
                    _headerData.InstrumentDate = Convert.ToDateTime(collection.Attribute("DOB").Value);
                if (collection.Attribute("InstrumentDetails") != null)
                    _headerData.InstrumentDetails = collection.Attribute("InstrumentDetails").Value;

            }
        }

        #endregion

        /// <summary>
        /// Resets the free-text fields to empty strings rather than null, keeping the header and
        /// collection builders able to create their attributes. All dates go back to now and the
        /// four tax amounts and TotalAmount to zero. Branch, Account, Month, currency and the other
        /// selections keep their values, so consecutive vouchers reuse them.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;

            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;

            _headerData.InstrumentDate = DateTime.Now;
            _headerData.InstrumentDetails = string.Empty;
            _headerData.InstrumentNo = string.Empty;
            _headerData.InstrumentType = string.Empty;
            _headerData.Remarks = string.Empty;

            _headerData.Date = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;

            _headerData.BED = 0;
            _headerData.EdCess = 0;
            _headerData.SHEdCess = 0;
            _headerData.AddlDuty = 0;

            _headerData.TotalAmount = 0;
        }

        #endregion


    }
}
