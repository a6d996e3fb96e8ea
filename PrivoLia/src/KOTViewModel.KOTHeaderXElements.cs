/*
 * Builds the XML header payloads for a kitchen-order view model from the state it already holds,
 * chiefly `_headerData`, plus `_summaryData`, `_menuItemId` and `_transId`. Three near-identical
 * builders each produce a `Header` element with one `HeaderData` child carrying a fixed set of
 * attributes. A fourth builder produces a short `KOTHeader` with only the order-routing fields. A
 * fifth builds a service header from a source element and a body row. No method changes state, so
 * they can be called in any order, but every object they navigate must already be populated or a
 * `NullReferenceException` is thrown.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;
using System.Xml.Linq;

namespace PrivoLia
{
  public partial class KOTViewModel
  {
    /// <summary>
    /// Returns `&lt;Header&gt;&lt;HeaderData .../&gt;&lt;/Header&gt;`, with every attribute value
    /// read from the current header and summary state at call time. Of the three builders it alone
    /// both uses `IsComplimentary` for `CostCentreId` and passes `NoOfPersons` as `Waybill`. Any
    /// null link in a chain such as `Branch.Id` or `TableNo.PreferencesData` throws
    /// `NullReferenceException` before any XML is built.
    /// </summary>
    public XElement GetHeaderDataXElement()
    {
      // The `DivisionId` value is chosen by the table's `PreferencesData.DueDays` flag. When it is
      // exactly 1, `MultiSplit` is used as is. Any other value (for example 0 or 2) takes
      // `Split.Id` through `Convert.ToInt32`, which throws `OverflowException` rather than
      // truncating if the id lies outside int range. So with `DueDays` = 1 and `MultiSplit` = 3
      // the result is 3, whatever `Split` holds.
      int num1 = this._headerData.TableNo.PreferencesData.DueDays != 1 ? Convert.ToInt32(this._headerData.Split.Id) : this._headerData.MultiSplit;
      // Stays 0 unless an item transfer is flagged, so `TransporterId` is 0 for ordinary orders.
      // `SplitTransfer` and `TableTransferNo.PreferencesData` are only touched in the transfer
      // case.
      int num2 = 0;
      // Applies the same `DueDays` == 1 rule as `num1`, but to the transfer target table. With
      // `ItemTransfer` = 1 and that table's `DueDays` = 0, the value is `SplitTransfer.Id`
      // converted to int. Any `ItemTransfer` other than exactly 1 leaves `num2` at 0.
      if (this._headerData.ItemTransfer == 1)
        num2 = this._headerData.TableTransferNo.PreferencesData.DueDays != 1 ? Convert.ToInt32(this._headerData.SplitTransfer.Id) :
          this._headerData.MultiSplitTransfer;
      // The outer element exists only to wrap the single `HeaderData` child that carries all the
      // data.
      XElement xelement = new XElement("Header");
      // Attributes are written in array order, and each name may appear only once. Adding a second
      // `XAttribute` with a name already present makes the `XElement` constructor throw
      // `InvalidOperationException`. Several attributes carry values whose names differ from the
      // member they read, for example `WarehouseId` from `IsRowWiseSC`, `AgentId` from the
      // transfer table id and `RefBillNo` from `CustomerName`, so the receiving side reads them by
      // attribute name. Boolean values serialize as lowercase "true" or "false", and the two
      // `DateTime.Now` values are the local clock date at build time in `yyyy-MM-dd` form.
      XElement content = new XElement("HeaderData", new object[]
      {
        (object) new XAttribute("MenuItemId", (object) this._menuItemId),
        (object) new XAttribute("TransId", (object) this._transId),
        (object) new XAttribute("Date", (object) this._headerData.DateAsyyyyMMdd),
        (object) new XAttribute("DueDate", (object) this._headerData.DueDateAsyyyyMMdd),
        (object) new XAttribute("BranchId", (object) this._headerData.Branch.Id),
        (object) new XAttribute("LocationId", (object) this._headerData.Location.Id),
        (object) new XAttribute("WarehouseId", (object) this._summaryData.IsRowWiseSC),
        (object) new XAttribute("AccountId", (object) this._headerData.Party.Id),
        (object) new XAttribute("ContraAccountId", (object) this._headerData.SalesAccount.Id),
        (object) new XAttribute("VATAccountId", (object) this._headerData.VATAccount.Id),
        (object) new XAttribute("RoundoffAccountId", (object) this._headerData.RoundoffAccount.Id),
        (object) new XAttribute("TaxTypeId", (object) this._headerData.TaxType.Id),
        (object) new XAttribute("TowardsVNo", (object) this._headerData.ItemWiseST.ToString()),
        (object) new XAttribute("SectionId", (object) this._headerData.Section.BaseData.Id),
        (object) new XAttribute("TableNoId", (object) this._headerData.TableNo.BaseData.Id),
        (object) new XAttribute("WaiterId", (object) this._headerData.Waiter.Id),
        (object) new XAttribute("CaptainId", (object) this._headerData.Captain.Id),
        (object) new XAttribute("PriceListId", (object) this._headerData.PriceList.Id),
        (object) new XAttribute("AgentId", (object) this._headerData.TableTransferNo.BaseData.Id),
        (object) new XAttribute("TransporterId", (object) num2),
        (object) new XAttribute("VoucherTypeId", (object) this._headerData.IsCreditBill),
        (object) new XAttribute("ExecutiveId", (object) this._headerData.CardChecked),
        (object) new XAttribute("DepartmentId", (object) this._headerData.Division.Id),
        (object) new XAttribute("DivisionId", (object) num1),
        (object) new XAttribute("ProjectId", (object) this._headerData.IsCVST),
        (object) new XAttribute("ProfitCentreId", (object) this._headerData.IsNoCharge),
        (object) new XAttribute("CostCentreId", (object) this._headerData.IsComplimentary),
        (object) new XAttribute("AreaId", (object) this._headerData.Room.Id),
        (object) new XAttribute("BeatId", (object) this._headerData.IsRoom),
        (object) new XAttribute("RouteId", (object) this._headerData.ItemTransfer),
        (object) new XAttribute("OrderVNoId", (object) this._headerData.IsBillWiseSplit),
        (object) new XAttribute("MRVNoId", (object) this._headerData.IsItemWiseSplit),
        (object) new XAttribute("RefBillNo", (object) this._headerData.CustomerName),
        (object) new XAttribute("RefBillDate", (object) DateTime.Now.ToString("yyyy-MM-dd")),
        (object) new XAttribute("LRNo", (object) this._headerData.Mobile),
        (object) new XAttribute("LRDate", (object) DateTime.Now.ToString("yyyy-MM-dd")),
        (object) new XAttribute("Remarks", (object) this._headerData.Remarks),
        (object) new XAttribute("CSTAccountId", (object) this._headerData.IsCGSC),
        (object) new XAttribute("TaxClassId", (object) this._headerData.TaxClass.Id),
        (object) new XAttribute("ServiceTaxAccountId", (object) this._headerData.STAccount.Id),
        (object) new XAttribute("BEDAccountId", (object) this._headerData.ItemTransferTransId),
        (object) new XAttribute("EdCessAccountId", (object) this._headerData.EdCessAccount.Id),
        (object) new XAttribute("SHEdCessAccountId", (object) this._headerData.SHEdCessAccount.Id),
        (object) new XAttribute("Broker", (object) this._headerData.Address),
        (object) new XAttribute("Waybill", (object) this._headerData.NoOfPersons),
        (object) new XAttribute("Vehicle", (object) Convert.ToString(this._headerData.Inclusive)),
        (object) new XAttribute("Driver", (object) this._headerData.KOTUser),
        (object) new XAttribute("CurrencyId", (object) this._headerData.Currency.Id),
        (object) new XAttribute("ExchangeRateTypeId", (object) this._headerData.ExchangeRateType.Id),
        (object) new XAttribute("ExchangeRate", (object) 1),
        (object) new XAttribute("BinId", (object) this._headerData.StorageBin.Id),
        (object) new XAttribute("BRSStatus", (object) string.Empty),
        (object) new XAttribute("BRSClearDate", (object) LoginUserSession._defaultDate)
      });
      // The child is attached only after all attributes exist, so the returned tree is complete
      // and holds exactly one `HeaderData` element.
      xelement.Add((object) content);
      return xelement;
    }

    /// <summary>
    /// Variant of the full header builder used for splits. Its attributes match
    /// `GetHeaderDataXElement` in name, order and source except `Waybill`, which is the constant 1
    /// instead of `NoOfPersons`. Like the first builder, it uses `IsComplimentary` for
    /// `CostCentreId`.
    /// </summary>
    public XElement GetHeaderDataXElementForKOTSplit()
    {
      // Same `DueDays` selection as the other builders: 1 picks `MultiSplit`, and any other value
      // picks `Split.Id` converted to int.
      int num1 = this._headerData.TableNo.PreferencesData.DueDays != 1 ? Convert.ToInt32(this._headerData.Split.Id) : this._headerData.MultiSplit;
      int num2 = 0;
      // `TransporterId` is non-zero only when `ItemTransfer` is exactly 1, and then it follows the
      // transfer table's own `DueDays` flag.
      if (this._headerData.ItemTransfer == 1)
        num2 = this._headerData.TableTransferNo.PreferencesData.DueDays != 1 ? Convert.ToInt32(this._headerData.SplitTransfer.Id) :
          this._headerData.MultiSplitTransfer;
      // Same two-level `Header`/`HeaderData` shape as the other full builders, so one reader can
      // parse any of them.
      XElement xelement = new XElement("Header");
      // Each attribute name must be unique within this element. `Waybill` is hard-set to 1 in this
      // split form, so a split header always reports one regardless of the order's person count.
      XElement content = new XElement("HeaderData", new object[]
      {
        (object) new XAttribute("MenuItemId", (object) this._menuItemId),
        (object) new XAttribute("TransId", (object) this._transId),
        (object) new XAttribute("Date", (object) this._headerData.DateAsyyyyMMdd),
        (object) new XAttribute("DueDate", (object) this._headerData.DueDateAsyyyyMMdd),
        (object) new XAttribute("BranchId", (object) this._headerData.Branch.Id),
        (object) new XAttribute("LocationId", (object) this._headerData.Location.Id),
        (object) new XAttribute("WarehouseId", (object) this._summaryData.IsRowWiseSC),
        (object) new XAttribute("AccountId", (object) this._headerData.Party.Id),
        (object) new XAttribute("ContraAccountId", (object) this._headerData.SalesAccount.Id),
        (object) new XAttribute("VATAccountId", (object) this._headerData.VATAccount.Id),
        (object) new XAttribute("RoundoffAccountId", (object) this._headerData.RoundoffAccount.Id),
        (object) new XAttribute("TaxTypeId", (object) this._headerData.TaxType.Id),
        (object) new XAttribute("TowardsVNo", (object) this._headerData.ItemWiseST.ToString()),
        (object) new XAttribute("SectionId", (object) this._headerData.Section.BaseData.Id),
        (object) new XAttribute("TableNoId", (object) this._headerData.TableNo.BaseData.Id),
        (object) new XAttribute("WaiterId", (object) this._headerData.Waiter.Id),
        (object) new XAttribute("CaptainId", (object) this._headerData.Captain.Id),
        (object) new XAttribute("PriceListId", (object) this._headerData.PriceList.Id),
        (object) new XAttribute("AgentId", (object) this._headerData.TableTransferNo.BaseData.Id),
        (object) new XAttribute("TransporterId", (object) num2),
        (object) new XAttribute("VoucherTypeId", (object) this._headerData.IsCreditBill),
        (object) new XAttribute("ExecutiveId", (object) this._headerData.CardChecked),
        (object) new XAttribute("DepartmentId", (object) this._headerData.Division.Id),
        (object) new XAttribute("DivisionId", (object) num1),
        (object) new XAttribute("ProjectId", (object) this._headerData.IsCVST),
        (object) new XAttribute("ProfitCentreId", (object) this._headerData.IsNoCharge),
        (object) new XAttribute("CostCentreId", (object) this._headerData.IsComplimentary),
        (object) new XAttribute("AreaId", (object) this._headerData.Room.Id),
        (object) new XAttribute("BeatId", (object) this._headerData.IsRoom),
        (object) new XAttribute("RouteId", (object) this._headerData.ItemTransfer),
        (object) new XAttribute("OrderVNoId", (object) this._headerData.IsBillWiseSplit),
        (object) new XAttribute("MRVNoId", (object) this._headerData.IsItemWiseSplit),
        (object) new XAttribute("RefBillNo", (object) this._headerData.CustomerName),
        (object) new XAttribute("RefBillDate", (object) DateTime.Now.ToString("yyyy-MM-dd")),
        (object) new XAttribute("LRNo", (object) this._headerData.Mobile),
        (object) new XAttribute("LRDate", (object) DateTime.Now.ToString("yyyy-MM-dd")),
        (object) new XAttribute("Remarks", (object) this._headerData.Remarks),
        (object) new XAttribute("CSTAccountId", (object) this._headerData.IsCGSC),
        (object) new XAttribute("TaxClassId", (object) this._headerData.TaxClass.Id),
        (object) new XAttribute("ServiceTaxAccountId", (object) this._headerData.STAccount.Id),
        (object) new XAttribute("BEDAccountId", (object) this._headerData.ItemTransferTransId),
        (object) new XAttribute("EdCessAccountId", (object) this._headerData.EdCessAccount.Id),
        (object) new XAttribute("SHEdCessAccountId", (object) this._headerData.SHEdCessAccount.Id),
        (object) new XAttribute("Broker", (object) this._headerData.Address),
        (object) new XAttribute("Waybill", (object) 1),
        (object) new XAttribute("Vehicle", (object) Convert.ToString(this._headerData.Inclusive)),
        (object) new XAttribute("Driver", (object) this._headerData.KOTUser),
        (object) new XAttribute("CurrencyId", (object) this._headerData.Currency.Id),
        (object) new XAttribute("ExchangeRateTypeId", (object) this._headerData.ExchangeRateType.Id),
        (object) new XAttribute("ExchangeRate", (object) 1),
        (object) new XAttribute("BinId", (object) this._headerData.StorageBin.Id),
        (object) new XAttribute("BRSStatus", (object) string.Empty),
        (object) new XAttribute("BRSClearDate", (object) LoginUserSession._defaultDate)
      });
      // Returns the wrapper holding the single populated `HeaderData` child.
      xelement.Add((object) content);
      return xelement;
    }

    /// <summary>
    /// Full header variant for the kitchen order itself. It matches `GetHeaderDataXElement` except
    /// that `CostCentreId` carries `CostCentre.Id`, so `CostCentre` must be non-null here even
    /// though the other two builders never read it.
    /// </summary>
    public XElement GetHeaderDataXElementForKOT()
    {
      // `DueDays` of 1 selects `MultiSplit`; otherwise `Split.Id` is converted and may throw
      // `OverflowException` if out of int range.
      int num1 = this._headerData.TableNo.PreferencesData.DueDays != 1 ? Convert.ToInt32(this._headerData.Split.Id) : this._headerData.MultiSplit;
      int num2 = 0;
      // Without an item transfer, `num2` stays 0 and the transfer table's split data is never
      // read.
      if (this._headerData.ItemTransfer == 1)
        num2 = this._headerData.TableTransferNo.PreferencesData.DueDays != 1 ? Convert.ToInt32(this._headerData.SplitTransfer.Id) :
          this._headerData.MultiSplitTransfer;
      // Wrapper element shared in shape with the other full header builders.
      XElement xelement = new XElement("Header");
      // The attribute list is the same as in the first builder, with `CostCentreId` reading
      // `CostCentre.Id` and `Waybill` reading `NoOfPersons`. Reordering entries changes only the
      // attribute order in the output, while a repeated name throws at construction.
      XElement content = new XElement("HeaderData", new object[]
      {
        (object) new XAttribute("MenuItemId", (object) this._menuItemId),
        (object) new XAttribute("TransId", (object) this._transId),
        (object) new XAttribute("Date", (object) this._headerData.DateAsyyyyMMdd),
        (object) new XAttribute("DueDate", (object) this._headerData.DueDateAsyyyyMMdd),
        (object) new XAttribute("BranchId", (object) this._headerData.Branch.Id),
        (object) new XAttribute("LocationId", (object) this._headerData.Location.Id),
        (object) new XAttribute("WarehouseId", (object) this._summaryData.IsRowWiseSC),
        (object) new XAttribute("AccountId", (object) this._headerData.Party.Id),
        (object) new XAttribute("ContraAccountId", (object) this._headerData.SalesAccount.Id),
        (object) new XAttribute("VATAccountId", (object) this._headerData.VATAccount.Id),
        (object) new XAttribute("RoundoffAccountId", (object) this._headerData.RoundoffAccount.Id),
        (object) new XAttribute("TaxTypeId", (object) this._headerData.TaxType.Id),
        (object) new XAttribute("TowardsVNo", (object) this._headerData.ItemWiseST.ToString()),
        (object) new XAttribute("SectionId", (object) this._headerData.Section.BaseData.Id),
        (object) new XAttribute("TableNoId", (object) this._headerData.TableNo.BaseData.Id),
        (object) new XAttribute("WaiterId", (object) this._headerData.Waiter.Id),
        (object) new XAttribute("CaptainId", (object) this._headerData.Captain.Id),
        (object) new XAttribute("PriceListId", (object) this._headerData.PriceList.Id),
        (object) new XAttribute("AgentId", (object) this._headerData.TableTransferNo.BaseData.Id),
        (object) new XAttribute("TransporterId", (object) num2),
        (object) new XAttribute("VoucherTypeId", (object) this._headerData.IsCreditBill),
        (object) new XAttribute("ExecutiveId", (object) this._headerData.CardChecked),
        (object) new XAttribute("DepartmentId", (object) this._headerData.Division.Id),
        (object) new XAttribute("DivisionId", (object) num1),
        (object) new XAttribute("ProjectId", (object) this._headerData.IsCVST),
        (object) new XAttribute("ProfitCentreId", (object) this._headerData.IsNoCharge),
        (object) new XAttribute("CostCentreId", (object) this._headerData.CostCentre.Id),
        (object) new XAttribute("AreaId", (object) this._headerData.Room.Id),
        (object) new XAttribute("BeatId", (object) this._headerData.IsRoom),
        (object) new XAttribute("RouteId", (object) this._headerData.ItemTransfer),
        (object) new XAttribute("OrderVNoId", (object) this._headerData.IsBillWiseSplit),
        (object) new XAttribute("MRVNoId", (object) this._headerData.IsItemWiseSplit),
        (object) new XAttribute("RefBillNo", (object) this._headerData.CustomerName),
        (object) new XAttribute("RefBillDate", (object) DateTime.Now.ToString("yyyy-MM-dd")),
        (object) new XAttribute("LRNo", (object) this._headerData.Mobile),
        (object) new XAttribute("LRDate", (object) DateTime.Now.ToString("yyyy-MM-dd")),
        (object) new XAttribute("Remarks", (object) this._headerData.Remarks),
        (object) new XAttribute("CSTAccountId", (object) this._headerData.IsCGSC),
        (object) new XAttribute("TaxClassId", (object) this._headerData.TaxClass.Id),
        (object) new XAttribute("ServiceTaxAccountId", (object) this._headerData.STAccount.Id),
        (object) new XAttribute("BEDAccountId", (object) this._headerData.ItemTransferTransId),
        (object) new XAttribute("EdCessAccountId", (object) this._headerData.EdCessAccount.Id),
        (object) new XAttribute("SHEdCessAccountId", (object) this._headerData.SHEdCessAccount.Id),
        (object) new XAttribute("Broker", (object) this._headerData.Address),
        (object) new XAttribute("Waybill", (object) this._headerData.NoOfPersons),
        (object) new XAttribute("Vehicle", (object) Convert.ToString(this._headerData.Inclusive)),
        (object) new XAttribute("Driver", (object) this._headerData.KOTUser),
        (object) new XAttribute("CurrencyId", (object) this._headerData.Currency.Id),
        (object) new XAttribute("ExchangeRateTypeId", (object) this._headerData.ExchangeRateType.Id),
        (object) new XAttribute("ExchangeRate", (object) 1),
        (object) new XAttribute("BinId", (object) this._headerData.StorageBin.Id),
        (object) new XAttribute("BRSStatus", (object) string.Empty),
        (object) new XAttribute("BRSClearDate", (object) LoginUserSession._defaultDate)
      });
      // Attach the finished child and hand back the wrapper.
      xelement.Add((object) content);
      return xelement;
    }

    /// <summary>
    /// Builds a reduced header, `&lt;KOTHeader&gt;&lt;KOTHeaderData .../&gt;&lt;/KOTHeader&gt;`,
    /// with only the menu item, transaction, `TowardsVNo` and the section, table, waiter and
    /// captain ids. It does not touch split, transfer or account data, so it needs only `Section`,
    /// `TableNo`, `Waiter` and `Captain` populated.
    /// </summary>
    public XElement GetKotHeaderDataXElement()
    {
      XElement xelement = new XElement("KOTHeader");
      // The array length of 7 matches the seven attributes listed. Adding an entry means raising
      // this size too, or the initializer will not compile.
      XElement content = new XElement("KOTHeaderData", new object[7]
      {
        (object) new XAttribute("MenuItemId", (object) this._menuItemId),
        (object) new XAttribute("TransId", (object) this._transId),
        (object) new XAttribute("TowardsVNo", (object) this._headerData.ItemWiseST.ToString()),
        (object) new XAttribute("SectionId", (object) this._headerData.Section.BaseData.Id),
        (object) new XAttribute("TableNoId", (object) this._headerData.TableNo.BaseData.Id),
        (object) new XAttribute("WaiterId", (object) this._headerData.Waiter.Id),
        (object) new XAttribute("CaptainId", (object) this._headerData.Captain.Id)
      });
      // Returns the wrapper with its single `KOTHeaderData` child.
      xelement.Add((object) content);
      return xelement;
    }

    /// <summary>
    /// Builds a service-entry header for one body row. `MenuItemId` is fixed to the
    /// `Delivery_Boys_Entry` value and `TransId` is taken from `data.ServiceTransId`, not from the
    /// view model. `xele` must carry `PriceListId`, `BillNo`, `Date` and `TaxClassId` attributes. A
    /// missing one makes `Attribute()` return null, so `.Value` throws `NullReferenceException`. A
    /// non-numeric price list or tax class string makes `Convert.ToInt64` throw `FormatException`.
    /// </summary>
    public XElement GetHeaderDataXElementForServices(XElement xele, KOTBodyData data)
    {
      // Uses the same `Header` wrapper name as the full builders, but the child carries a
      // different attribute set.
      XElement xelement = new XElement("Header");
      // Most account and dimension ids are written as 0 and text fields as empty strings. Only
      // branch, location, party, sales account, remarks, currency and storage bin come from
      // `_headerData`. Values read from `xele` are copied through: `PriceListId` and `TaxClassId`
      // are parsed to long (for example "3" becomes 3), while `BillNo` and `Date` are copied as
      // text into `RefBillNo` and `RefBillDate`. `DueDate` and `LRDate` use today's local date,
      // not the header date. `LRNo` is a single space character, serialized as the one-character
      // string " ".
      XElement content1 = new XElement("HeaderData", new object[]
      {
        (object) new XAttribute("MenuItemId", (object) Convert.ToInt32((object) MenuItemId.Delivery_Boys_Entry)),
        (object) new XAttribute("TransId", (object) data.ServiceTransId),
        (object) new XAttribute("Date", (object) this._headerData.DateAsyyyyMMdd),
        (object) new XAttribute("DueDate", (object) DateTime.Now.ToString("yyyy-MM-dd")),
        (object) new XAttribute("BranchId", (object) this._headerData.Branch.Id),
        (object) new XAttribute("LocationId", (object) this._headerData.Location.Id),
        (object) new XAttribute("AccountId", (object) this._headerData.Party.Id),
        (object) new XAttribute("ContraAccountId", (object) this._headerData.SalesAccount.Id),
        (object) new XAttribute("VATAccountId", (object) 0),
        (object) new XAttribute("RoundoffAccountId", (object) 0),
        (object) new XAttribute("VoucherTypeId", (object) 0),
        (object) new XAttribute("ExecutiveId", (object) 0),
        (object) new XAttribute("DepartmentId", (object) 0),
        (object) new XAttribute("DivisionId", (object) 0),
        (object) new XAttribute("ProjectId", (object) 0),
        (object) new XAttribute("ProfitCentreId", (object) 0),
        (object) new XAttribute("CostCentreId", (object) 0),
        (object) new XAttribute("WarehouseId", (object) 0),
        (object) new XAttribute("AreaId", (object) 0),
        (object) new XAttribute("BeatId", (object) 0),
        (object) new XAttribute("RouteId", (object) 0),
        (object) new XAttribute("TaxTypeId", (object) 0),
        (object) new XAttribute("PriceListId", (object) Convert.ToInt64(xele.Attribute((XName) "PriceListId").Value)),
        (object) new XAttribute("AgentId", (object) 0),
        (object) new XAttribute("TransporterId", (object) 0),
        (object) new XAttribute("OrderVNoId", (object) 0),
        (object) new XAttribute("MRVNoId", (object) 0),
        (object) new XAttribute("RefBillNo", (object) xele.Attribute((XName) "BillNo").Value),
        (object) new XAttribute("RefBillDate", (object) xele.Attribute((XName) "Date").Value),
        (object) new XAttribute("LRNo", (object) ' '),
        (object) new XAttribute("LRDate", (object) DateTime.Now.ToString("yyyy-MM-dd")),
        (object) new XAttribute("Remarks", (object) this._headerData.Remarks),
        (object) new XAttribute("CSTAccountId", (object) 0),
        (object) new XAttribute("TaxClassId", (object) Convert.ToInt64(xele.Attribute((XName) "TaxClassId").Value)),
        (object) new XAttribute("ServiceTaxAccountId", (object) 0),
        (object) new XAttribute("BEDAccountId", (object) 0),
        (object) new XAttribute("EdCessAccountId", (object) 0),
        (object) new XAttribute("SHEdCessAccountId", (object) 0),
        (object) new XAttribute("Broker", (object) string.Empty),
        (object) new XAttribute("Waybill", (object) string.Empty),
        (object) new XAttribute("Vehicle", (object) string.Empty),
        (object) new XAttribute("Driver", (object) string.Empty),
        (object) new XAttribute("CurrencyId", (object) this._headerData.Currency.Id),
        (object) new XAttribute("ExchangeRateTypeId", (object) 0),
        (object) new XAttribute("ExchangeRate", (object) 1),
        (object) new XAttribute("BinId", (object) this._headerData.StorageBin.Id),
        (object) new XAttribute("BRSStatus", (object) string.Empty),
        (object) new XAttribute("BRSClearDate", (object) LoginUserSession._defaultDate)
      });
      // Returns the wrapper holding the single service `HeaderData` child.
      xelement.Add((object) content1);
      return xelement;
    }
  }
}
