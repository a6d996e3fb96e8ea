/*
 * Builds the XML header block for five kinds of entry, one method per kind as named by its suffix,
 * by copying _menuItemId, _transId, LoginUserSession._defaultDate and members of the shared
 * _headerData object into a single flat element. Every method creates a new Header element holding
 * one HeaderData child, and all five write the same attribute names in the same order. A consumer
 * can therefore read any of these headers the same way, while each method decides which
 * _headerData member fills a slot and which slots are fixed at 0, an empty string or the session
 * default date. The nested objects a method dereferences on _headerData must be populated before
 * it is called, because none of the methods checks for null.
 */
using System.Xml.Linq;
using TalleTor.Constants;

namespace PrivoLia
{
    public partial class EducationManagementViewModel
    {
        #region Generate Header XElement
        /// <summary>
        /// Fills the advance header, the only builder that puts entry data into ProjectId (Reason),
        /// BeatId (ACRGZ), ExchangeRate (AmountPaid) and BRSStatus (RegVNo); in the other four
        /// these slots are fixed at 0, 0, decimal.Zero and string.Empty. ContraAccountId comes from
        /// CashCardAccount, TaxTypeId from RST, and Broker and Waybill from the instrument fields.
        /// Branch, CashCardAccount, PriceList, BankName, VoucherType, Executive, Section,
        /// ToSection, Reason, ToClassGroup and TaxClass must all be non-null, or a
        /// NullReferenceException is thrown before anything is returned.
        /// </summary>
        public XElement GetHeaderDataXElementForAdvance()
        {
            // The outer Header is only a wrapper and stays empty until HeaderData is added to it
            // below; returned at this point it would serialize as <Header /> with no data.
            XElement headerDataXElement = new XElement("Header");
            // All attributes go to one constructor call, so the serialized order matches the order
            // written here. XAttribute throws ArgumentNullException for a null value, so string
            // members such as RefBillNo, Remarks, InstrumentType and InstrumentDetails must not be
            // null. Example: with _menuItemId 7 and _transId 3, the result begins
            // <Header><HeaderData MenuItemId="7" TransId="3" ...
            XElement headerXElement = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id), // Header Only
                new XAttribute("LocationId", 0),// Header Only
                new XAttribute("WarehouseId", _headerData.StudentPreviousGroupId),// Header Only
                new XAttribute("AccountId", 0),// Header Only
                new XAttribute("ContraAccountId", _headerData.CashCardAccount.BaseData.Id),
                new XAttribute("VATAccountId", 0),// Header Only
                new XAttribute("RoundoffAccountId", 0),// Header Only
                new XAttribute("TaxTypeId", _headerData.RST),// Header Only
                new XAttribute("PriceListId", _headerData.PriceList.Id),// Header Only
                new XAttribute("AgentId", _headerData.BankName.Id),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id), // Header Only
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", _headerData.Section.Id),
                new XAttribute("DivisionId", _headerData.ToSection.Id),
                new XAttribute("ProjectId", _headerData.Reason.Id),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0), // Header Only
                new XAttribute("BeatId", _headerData.ACRGZ), // Header Only
                new XAttribute("RouteId", _headerData.ToClassGroup.Id), // Header Only
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", _headerData.ST),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.InstrumentNo),
                new XAttribute("LRDate", _headerData.ChequeDate), // Header Only
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),// Header Only
                new XAttribute("TaxClassId", _headerData.TaxClass.Id), // Header Only
                new XAttribute("ServiceTaxAccountId", 0),// Header Only
                new XAttribute("BEDAccountId", 0),// Header Only
                new XAttribute("EdCessAccountId", 0),// Header Only
                new XAttribute("SHEdCessAccountId", 0),// Header Only
                new XAttribute("Broker", _headerData.InstrumentType),
                new XAttribute("Waybill", _headerData.InstrumentDetails),
                new XAttribute("Vehicle", string.Empty), // Header Only
                new XAttribute("Driver", string.Empty), // Header Only
                new XAttribute("CurrencyId", 0),// Header Only
                new XAttribute("ExchangeRateTypeId", 0),// Header Only
                new XAttribute("ExchangeRate", _headerData.AmountPaid),// Header Only
                new XAttribute("BinId", 0),// Header Only
                new XAttribute("BRSStatus", _headerData.RegVNo),// Header Only
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate) // Header Only
                );
            // Adding HeaderData as the only child gives callers the fixed shape Header/HeaderData.
            // XAttribute turns each value into a string when it is constructed, so later changes
            // to _headerData do not alter a header that was already returned.
            headerDataXElement.Add(headerXElement);
            return headerDataXElement;
        }

        /// <summary>
        /// Fills the TC header. It differs from the advance one in these ways: LocationId comes
        /// from SecondLanguage, ContraAccountId from ContraAccount rather than CashCardAccount, and
        /// Broker, Waybill, Vehicle and Driver from the members of those names rather than from the
        /// instrument fields. ProjectId and BeatId are 0, ExchangeRate is decimal.Zero and
        /// BRSStatus is empty. Branch, SecondLanguage, ContraAccount, PriceList, BankName,
        /// VoucherType, Executive, Section, ToSection, ToClassGroup and TaxClass must be non-null.
        /// </summary>
        public XElement GetHeaderDataXElementForIssueTC()
        {
            XElement headerDataXElement = new XElement("Header");
            // decimal.Zero is written as ExchangeRate="0" and string.Empty as BRSStatus="". The
            // unused slots are therefore present but blank rather than left out, which keeps the
            // attribute list identical to that of the other builders.
            XElement headerXElement = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id), // Header Only
                new XAttribute("LocationId", _headerData.SecondLanguage.Id),// Header Only
                new XAttribute("WarehouseId", _headerData.StudentPreviousGroupId),// Header Only
                new XAttribute("AccountId", 0),// Header Only
                new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                new XAttribute("VATAccountId", 0),// Header Only
                new XAttribute("RoundoffAccountId", 0),// Header Only
                new XAttribute("TaxTypeId", _headerData.RST),// Header Only
                new XAttribute("PriceListId", _headerData.PriceList.Id),// Header Only
                new XAttribute("AgentId", _headerData.BankName.Id),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id), // Header Only
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", _headerData.Section.Id),
                new XAttribute("DivisionId", _headerData.ToSection.Id),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0), // Header Only
                new XAttribute("BeatId", 0), // Header Only
                new XAttribute("RouteId", _headerData.ToClassGroup.Id), // Header Only
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", _headerData.ST),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.InstrumentNo),
                new XAttribute("LRDate", _headerData.ChequeDate), // Header Only
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),// Header Only
                new XAttribute("TaxClassId", _headerData.TaxClass.Id), // Header Only
                new XAttribute("ServiceTaxAccountId", 0),// Header Only
                new XAttribute("BEDAccountId", 0),// Header Only
                new XAttribute("EdCessAccountId", 0),// Header Only
                new XAttribute("SHEdCessAccountId", 0),// Header Only
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.WayBill),
                new XAttribute("Vehicle", _headerData.Vehicle), // Header Only
                new XAttribute("Driver", _headerData.Driver), // Header Only
                new XAttribute("CurrencyId", 0),// Header Only
                new XAttribute("ExchangeRateTypeId", 0),// Header Only
                new XAttribute("ExchangeRate", decimal.Zero),// Header Only
                new XAttribute("BinId", 0),// Header Only
                new XAttribute("BRSStatus", string.Empty),// Header Only,
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate) // Header Only
                );
            // The returned Header has no parent, so a caller that adds it to a larger tree
            // attaches this instance itself; LINQ to XML makes a copy only when the element added
            // already has a parent.
            headerDataXElement.Add(headerXElement);
            return headerDataXElement;
        }

        /// <summary>
        /// Fills the bonafide header, the sparsest of the five. All account, tax-type, price-list,
        /// agent, warehouse and tax-class slots are 0, so CashCardAccount, ContraAccount,
        /// IncomeAccount, PriceList, BankName and TaxClass are never read and may be null here.
        /// Only Branch, SecondLanguage, VoucherType, Executive, Section, ToSection and ToClassGroup
        /// are dereferenced. The string members RefBillNo, Remarks, Broker, WayBill, Vehicle and
        /// Driver must still be non-null for XAttribute.
        /// </summary>
        public XElement GetHeaderDataXElementForIssueBonafied()
        {
            XElement headerDataXElement = new XElement("Header");
            // LRNo is the integer 0 and LRDate is LoginUserSession._defaultDate, rather than
            // InstrumentNo and ChequeDate as in most of the other builders. LRDate and
            // BRSClearDate therefore carry the same value in this header.
            XElement headerXElement = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id), // Header Only
                new XAttribute("LocationId", _headerData.SecondLanguage.Id),// Header Only
                new XAttribute("WarehouseId", 0),// Header Only
                new XAttribute("AccountId", 0),// Header Only
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),// Header Only
                new XAttribute("RoundoffAccountId", 0),// Header Only
                new XAttribute("TaxTypeId", 0),// Header Only
                new XAttribute("PriceListId", 0),// Header Only
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id), // Header Only
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", _headerData.Section.Id),
                new XAttribute("DivisionId", _headerData.ToSection.Id),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0), // Header Only
                new XAttribute("BeatId", 0), // Header Only
                new XAttribute("RouteId", _headerData.ToClassGroup.Id), // Header Only
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", 0),
                new XAttribute("LRDate", LoginUserSession._defaultDate), // Header Only
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),// Header Only
                new XAttribute("TaxClassId", 0), // Header Only
                new XAttribute("ServiceTaxAccountId", 0),// Header Only
                new XAttribute("BEDAccountId", 0),// Header Only
                new XAttribute("EdCessAccountId", 0),// Header Only
                new XAttribute("SHEdCessAccountId", 0),// Header Only
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.WayBill),
                new XAttribute("Vehicle", _headerData.Vehicle), // Header Only
                new XAttribute("Driver", _headerData.Driver), // Header Only
                new XAttribute("CurrencyId", 0),// Header Only
                new XAttribute("ExchangeRateTypeId", 0),// Header Only
                new XAttribute("ExchangeRate", decimal.Zero),// Header Only
                new XAttribute("BinId", 0),// Header Only
                new XAttribute("BRSStatus", string.Empty),// Header Only,
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate) // Header Only
                );
            headerDataXElement.Add(headerXElement);
            return headerDataXElement;
        }

        /// <summary>
        /// Fills the fee-collection header, the only builder that sets AccountId, taken from
        /// IncomeAccount, next to ContraAccountId from CashCardAccount. DepartmentId, DivisionId,
        /// TaxTypeId, ProjectId, BeatId and MRVNoId are 0, so Section, ToSection, Reason, RST,
        /// ACRGZ and ST are not read. Branch, IncomeAccount, CashCardAccount, PriceList, BankName,
        /// VoucherType, Executive, ToClassGroup and TaxClass must be non-null.
        /// </summary>
        public XElement GetHeaderDataXElementForFeeCollection()
        {
            XElement headerDataXElement = new XElement("Header");
            // Example: with IncomeAccount.BaseData.Id 12 and CashCardAccount.BaseData.Id 4, the
            // element carries AccountId="12" ContraAccountId="4". In the advance header the same
            // CashCardAccount value would also fill ContraAccountId, but AccountId would be "0".
            XElement headerXElement = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id), // Header Only
                new XAttribute("LocationId", 0),// Header Only
                new XAttribute("WarehouseId", _headerData.StudentPreviousGroupId),// Header Only
                new XAttribute("AccountId", _headerData.IncomeAccount.BaseData.Id),// Header Only
                new XAttribute("ContraAccountId", _headerData.CashCardAccount.BaseData.Id),
                new XAttribute("VATAccountId", 0),// Header Only
                new XAttribute("RoundoffAccountId", 0),// Header Only
                new XAttribute("TaxTypeId", 0),// Header Only
                new XAttribute("PriceListId", _headerData.PriceList.Id),// Header Only
                new XAttribute("AgentId", _headerData.BankName.Id),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id), // Header Only
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0), // Header Only
                new XAttribute("BeatId", 0), // Header Only
                new XAttribute("RouteId", _headerData.ToClassGroup.Id), // Header Only
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.InstrumentNo),
                new XAttribute("LRDate", _headerData.ChequeDate), // Header Only
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),// Header Only
                new XAttribute("TaxClassId", _headerData.TaxClass.Id), // Header Only
                new XAttribute("ServiceTaxAccountId", 0),// Header Only
                new XAttribute("BEDAccountId", 0),// Header Only
                new XAttribute("EdCessAccountId", 0),// Header Only
                new XAttribute("SHEdCessAccountId", 0),// Header Only
                new XAttribute("Broker", _headerData.InstrumentType),
                new XAttribute("Waybill", _headerData.InstrumentDetails),
                new XAttribute("Vehicle", string.Empty), // Header Only
                new XAttribute("Driver", string.Empty), // Header Only
                new XAttribute("CurrencyId", 0),// Header Only
                new XAttribute("ExchangeRateTypeId", 0),// Header Only
                new XAttribute("ExchangeRate", decimal.Zero),// Header Only
                new XAttribute("BinId", 0),// Header Only
                new XAttribute("BRSStatus", string.Empty),// Header Only,
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate) // Header Only
                );
            headerDataXElement.Add(headerXElement);
            return headerDataXElement;
        }

        /// <summary>
        /// Fills the absent-teachers header. It is the only builder that does not take DueDate from
        /// DueDateAsString; it also sets RouteId to 0, so ToClassGroup is not read. WarehouseId,
        /// DepartmentId and DivisionId are 0, while ContraAccount, PriceList, BankName and TaxClass
        /// are still dereferenced. Branch, ContraAccount, PriceList, BankName, VoucherType,
        /// Executive and TaxClass must be non-null.
        /// </summary>
        public XElement GetHeaderDataXElementForAbsentTeachers()
        {
            XElement headerDataXElement = new XElement("Header");
            // The DueDate slot takes AssigningDateAsString, so a reader of DueDate gets the
            // assigning date in this header, while Date still comes from DateAsString. The
            // instrument fields fill LRNo, LRDate, Broker and Waybill, as in the advance and
            // fee-collection headers.
            XElement headerXElement = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.AssigningDateAsString),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id), // Header Only
                new XAttribute("LocationId", 0),// Header Only
                new XAttribute("WarehouseId", 0),// Header Only
                new XAttribute("AccountId", 0),// Header Only
                new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                new XAttribute("VATAccountId", 0),// Header Only
                new XAttribute("RoundoffAccountId", 0),// Header Only
                new XAttribute("TaxTypeId", 0),// Header Only
                new XAttribute("PriceListId", _headerData.PriceList.Id),// Header Only
                new XAttribute("AgentId", _headerData.BankName.Id),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id), // Header Only
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0), // Header Only
                new XAttribute("BeatId", 0), // Header Only
                new XAttribute("RouteId", 0), // Header Only
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.InstrumentNo),
                new XAttribute("LRDate", _headerData.ChequeDate), // Header Only
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),// Header Only
                new XAttribute("TaxClassId", _headerData.TaxClass.Id), // Header Only
                new XAttribute("ServiceTaxAccountId", 0),// Header Only
                new XAttribute("BEDAccountId", 0),// Header Only
                new XAttribute("EdCessAccountId", 0),// Header Only
                new XAttribute("SHEdCessAccountId", 0),// Header Only
                new XAttribute("Broker", _headerData.InstrumentType),
                new XAttribute("Waybill", _headerData.InstrumentDetails),
                new XAttribute("Vehicle", string.Empty), // Header Only
                new XAttribute("Driver", string.Empty), // Header Only
                new XAttribute("CurrencyId", 0),// Header Only
                new XAttribute("ExchangeRateTypeId", 0),// Header Only
                new XAttribute("ExchangeRate", decimal.Zero),// Header Only
                new XAttribute("BinId", 0),// Header Only
                new XAttribute("BRSStatus", string.Empty),// Header Only,
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate) // Header Only
                );
            // All five builders produce identical element names and attribute lists. Within the
            // returned XML, only attribute values such as MenuItemId, TransId and VoucherTypeId
            // can tell one kind of header from another.
            headerDataXElement.Add(headerXElement);
            return headerDataXElement;
        }
        #endregion

    }
}
