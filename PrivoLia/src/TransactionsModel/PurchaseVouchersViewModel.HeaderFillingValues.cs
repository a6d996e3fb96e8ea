/*
 * Copies the attributes of purchase-voucher header XML into the view model's shared _headerData,
 * _otherCostsHeaderData and _chargesDeductionHeaderData fields. HeaderFillingValues fills the main
 * header, InfoHeaderFillingValues the info block and AddToCostValuesFilling the cost settings.
 * Each method loops over the child elements of the element it is given and writes one attribute at
 * a time. Most id attributes become objects through lh calls and are checked against lookup lists
 * such as BranchList or PartyList, so those lists' contents at call time shape the result. Every
 * child element writes to the same fields, so the last element wins for each attribute it carries,
 * and attributes it lacks keep their earlier values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        /// <summary>
        /// In edit mode TransId and Date must be present on each child element, otherwise the
        /// voucher is treated as new. Numeric and date attributes go through Convert, which throws
        /// FormatException on text it can't parse. Dates and decimals are parsed with the current
        /// culture.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // An element with no children runs no iterations, so every field keeps its previous
            // value.
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // Date is set first because the last step of the loop body derives PartyCreditDays
                // from it.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    // New vouchers get id 0 and the current clock time. DateTime.Now is read again
                    // for each child element.
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }
                if (headerDataXEle.Attribute("BranchId") != null)
                {
                    // The id text goes through GetMasterDataFromDataBaseUsingMstId, and that
                    // result is passed with BranchList to ValidateWithGivenIdAndList. The same
                    // two-step pattern repeats for most id attributes below, each with its own
                    // list.
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value), BranchList);
                }
                if (headerDataXEle.Attribute("LocationId") != null)
                {
                    // LocationId is read twice: here into Location via GetCommonMstData, and again
                    // further down into TransitLocation through LocationList.
                    _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                }

                if (headerDataXEle.Attribute("WarehouseId") != null)
                {
                    // WarehouseId is stored as a plain int in COTQ, with no lookup.
                    _headerData.COTQ = Convert.ToInt32(headerDataXEle.Attribute("WarehouseId").Value);
                }
                if (headerDataXEle.Attribute("AreaId") != null)
                {
                    // AreaId feeds two fields. As a flag, "0" gives false and any other integer
                    // such as "2" gives true. ManualTaxes gets the raw integer, here 2.
                    _headerData.AgainstInvNo = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("AreaId").Value));
                    _headerData.ManualTaxes = Convert.ToInt32(headerDataXEle.Attribute("AreaId").Value);
                }
                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }

                // AccountId has no null check, so an element without it makes Attribute return
                // null and reading Value throws NullReferenceException.
                _headerData.Party = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value), PartyList);

                if (headerDataXEle.Attribute("CurrencyId") != null)
                {
                    _headerData.Currency = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CurrencyId").Value), CurrencyList);
                }
                if (headerDataXEle.Attribute("ExchangeRateTypeId") != null)
                {
                    _headerData.ExchangeRateType = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExchangeRateTypeId").Value), ExchangeRateTypeList);
                }
                if (headerDataXEle.Attribute("ExchangeRate") != null)
                {
                    _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);

                }
                if (headerDataXEle.Attribute("DueDate") != null)
                {
                    _headerData.DueDate = Convert.ToDateTime(headerDataXEle.Attribute("DueDate").Value);

                }
                if (headerDataXEle.Attribute("ContraAccountId") != null)
                {
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value), ContraAccountList);
                }
                if (headerDataXEle.Attribute("ServiceTaxAccountId") != null)
                {
                    // These tax and round-off account ids skip the list check, so the result of
                    // GetMasterDataFromDataBaseUsingMstId is stored as returned.
                    _headerData.STAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ServiceTaxAccountId").Value);

                }
                if (headerDataXEle.Attribute("VATAccountId") != null)
                {
                    _headerData.VATAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VATAccountId").Value);
                }
                if (headerDataXEle.Attribute("CSTAccountId") != null)
                    _headerData.CSTAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CSTAccountId").Value);
                if (headerDataXEle.Attribute("RoundoffAccountId") != null)
                    _headerData.RoundoffAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("RoundoffAccountId").Value);
                if (headerDataXEle.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TaxClassId").Value), TaxClassList);

                }
                if (headerDataXEle.Attribute("PriceListId") != null)
                {
                    _headerData.PriceList = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("PriceListId").Value), PriceListList);

                }
                if (headerDataXEle.Attribute("VoucherTypeId") != null)
                {
                    _headerData.VoucherType = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VoucherTypeId").Value), VoucherTypeList);
                }
                if (headerDataXEle.Attribute("ExecutiveId") != null)
                {
                    _headerData.Executive = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExecutiveId").Value), ExecutiveList);
                }
                if (headerDataXEle.Attribute("CostCentreId") != null)
                {
                    _headerData.CostCentre = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CostCentreId").Value), CostCentresList);
                }
                if (headerDataXEle.Attribute("EdCessAccountId") != null)
                    _headerData.TCSAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("EdCessAccountId").Value), TCSAccList);
                if (headerDataXEle.Attribute("BEDAccountId") != null)//"BarCodingMethod"
                {
                    // This id is matched directly against BarCodePolicyList by BaseData.Id rather
                    // than through lh. Convert.ToInt64 runs inside the lambda once per list item,
                    // so a non-numeric value throws only if the list has at least one item.
                    List<BarcodePolicyMstData> dt = BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BEDAccountId").Value))).ToList();
                    // Only the first matching policy is used. With no match, BarcodePolicyData
                    // keeps its previous value.
                    if (dt != null && dt.Count > 0)
                    {
                        _headerData.BarcodePolicyData = dt[0];
                    }
                }

                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BinId").Value), StorageBinList);

                    // EditBinId takes the id of the bin just resolved, read from StorageBin rather
                    // than from the attribute text.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                if (headerDataXEle.Attribute("FromBranchId") != null)
                {
                    // FromBranch can be set twice: here from FromBranchId, and again from
                    // TaxTypeId below. When both are present, TaxTypeId wins because it runs
                    // later.
                    _headerData.FromBranch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("FromBranchId").Value), BranchList);

                }
                if (headerDataXEle.Attribute("LocationId") != null)
                {
                    _headerData.TransitLocation = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("LocationId").Value), LocationList);

                }
                if (headerDataXEle.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AgentId").Value), AgentList);

                }
                if (headerDataXEle.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TransporterId").Value), TransporterList);
                }
                if (headerDataXEle.Attribute("RouteId") != null)
                {
                    _headerData.TransitBin = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("RouteId").Value), TransitBinList);
                }

                if (headerDataXEle.Attribute("TaxTypeId") != null)
                {
                    // The same TaxTypeId value is resolved against two lists: ToBranchList for
                    // ToBranch and BranchList for FromBranch.
                    _headerData.ToBranch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TaxTypeId").Value), ToBranchList);
                    _headerData.FromBranch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TaxTypeId").Value), BranchList);
                }
                if (headerDataXEle.Attribute("OrderVNoId") != null)
                {
                    // Any id above zero, e.g. "12", marks the header Inclusive. "0" or a negative
                    // value clears it.
                    if (Convert.ToInt64(headerDataXEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }

                if (headerDataXEle.Attribute("RefBillNo") != null)
                {
                    _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                }
                if (headerDataXEle.Attribute("RefBillDate") != null)
                {
                    _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                }
                if (headerDataXEle.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = headerDataXEle.Attribute("LRNo").Value;
                }
                if (headerDataXEle.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(headerDataXEle.Attribute("LRDate").Value);
                }
                if (headerDataXEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = headerDataXEle.Attribute("Broker").Value;
                }
                if (headerDataXEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = headerDataXEle.Attribute("Waybill").Value;
                }
                if (headerDataXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = headerDataXEle.Attribute("Vehicle").Value;
                }
                if (headerDataXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                }
                // Remarks is read without a null check, like AccountId, so it must be present on
                // every child element.
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                if (headerDataXEle.Attribute("MRVNoId") != null)
                {
                    _headerData.MrVNo = headerDataXEle.Attribute("MRVNoId").Value;
                }
                if (headerDataXEle.Attribute("PendingSetoffValue") != null)
                {
                    _headerData.ValidPendingSetoffValue = Convert.ToDecimal(headerDataXEle.Attribute("PendingSetoffValue").Value);
                }
                if (headerDataXEle.Attribute("ProfitCentreId") != null)
                {
                    int vl = 0;
                    // TryParse guards the conversion. "7" stores 7, while an empty or non-numeric
                    // value leaves NonInventory unchanged instead of throwing.
                    if (Int32.TryParse(headerDataXEle.Attribute("ProfitCentreId").Value, out vl))
                        _headerData.NonInventory = Convert.ToInt32(headerDataXEle.Attribute("ProfitCentreId").Value);
                }
                // The && short-circuits, so the conversion runs only when the attribute exists.
                // FCForm is set to 1 for positive ids and is otherwise left as it was, never reset
                // to 0 here.
                if (headerDataXEle.Attribute("DepartmentId") != null && Convert.ToInt64(headerDataXEle.Attribute("DepartmentId").Value) > 0)
                {
                    _headerData.FCForm = 1;
                }
                if (headerDataXEle.Attribute("DivisionId") != null)
                {
                    // Same rule as AreaId: "0" gives false and any other integer gives true.
                    // ProjectId below feeds SMarkUp the same way.
                    _headerData.AMLTSR = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("DivisionId").Value));
                }
                if (headerDataXEle.Attribute("ProjectId") != null)
                {
                    _headerData.SMarkUp = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("ProjectId").Value));
                }
                // Credit days are DueDate minus Date. Convert.ToInt32 rounds the fractional day
                // count to the nearest integer with ties to even, so a gap of 30.5 days gives 30
                // and 31.5 gives 32. Without a DueDate attribute, whatever DueDate already held is
                // used.
                _headerData.PartyCreditDays = Convert.ToInt32((_headerData.DueDate - _headerData.Date).TotalDays);

            }
        }

        /// <summary>
        /// Copies optional free-text attributes into Info1 to Info4 and reads Occupation as the
        /// costing exchange rate. Absent attributes leave their fields unchanged.
        /// </summary>
        public void InfoHeaderFillingValues(XElement headerXEle)
        {
            foreach (XElement infoHeaderDataXEle in headerXEle.Elements())
            {
                if (infoHeaderDataXEle.Attribute("Name") != null)
                {
                    _headerData.Info1 = infoHeaderDataXEle.Attribute("Name").Value;
                }
                if (infoHeaderDataXEle.Attribute("Address1") != null)
                {
                    _headerData.Info2 = infoHeaderDataXEle.Attribute("Address1").Value;
                }
                if (infoHeaderDataXEle.Attribute("Address2") != null)
                {
                    _headerData.Info3 = infoHeaderDataXEle.Attribute("Address2").Value;
                }
                if (infoHeaderDataXEle.Attribute("Address3") != null)
                {
                    _headerData.Info4 = infoHeaderDataXEle.Attribute("Address3").Value;
                }
                if (infoHeaderDataXEle.Attribute("Occupation") != null)
                {
                    // costExchangeRate starts at 1, so an empty Occupation yields 1.
                    // decimal.TryParse sets its out value to 0 on failure, so "abc" yields 0 while
                    // "1.25" yields 1.25.
                    decimal costExchangeRate = 1;
                    if (!string.IsNullOrEmpty(infoHeaderDataXEle.Attribute("Occupation").Value))
                    { decimal.TryParse(infoHeaderDataXEle.Attribute("Occupation").Value, out costExchangeRate); }
                    _headerData.CostingExchangeRate = costExchangeRate;
                }
            }
        }

        /// <summary>
        /// Reads four integer settings per child element. All four attributes are required: a
        /// missing one makes Attribute return null, so reading Value throws.
        /// </summary>
        public void AddToCostValuesFilling(XElement headerXEle)
        {
            foreach (XElement addToCostHeaderDataXEle in headerXEle.Elements())
            {
                // OC attributes go to _otherCostsHeaderData and CD attributes to
                // _chargesDeductionHeaderData, each as a ByValue and a ByQty integer.
                _otherCostsHeaderData.ByValue = Convert.ToInt32(addToCostHeaderDataXEle.Attribute("OCByValue").Value);
                _otherCostsHeaderData.ByQty = Convert.ToInt32(addToCostHeaderDataXEle.Attribute("OCByQty").Value);
                _chargesDeductionHeaderData.ByValue = Convert.ToInt32(addToCostHeaderDataXEle.Attribute("CDByValue").Value);
                _chargesDeductionHeaderData.ByQty = Convert.ToInt32(addToCostHeaderDataXEle.Attribute("CDByQty").Value);
            }
        }
    }

}
