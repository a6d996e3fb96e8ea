/*
 * Fills the view model's header state from an XML element whose child elements carry the header
 * values as attributes. Id attributes go to `lh` to be resolved into master records, and the
 * branch, party and contra-account lookups are also passed with `BranchList`, `PartyList` or
 * `ContraAccountList` to `lh.ValidateWithGivenIdAndList`. Text and date attributes are copied or
 * converted directly. `HeaderFillingValues` serves ordinary purchases, while
 * `HeaderFillingValuesForAdditionalDiscAndPurchase` reads many of the same attribute names as
 * party ids. `AddToCostValuesFilling` sets the other-cost and taxable-charge flags. Attributes
 * read without a null check must be present, or `.Value` throws `NullReferenceException`.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Xml.Linq;
using TalleTor.DataModel;
using System.Windows.Controls;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionPurchaseViewModel
    {
        /// <summary>
        /// Loops over every child of `headerXEle` and writes each child's values into the shared
        /// `_headerData` and `_transId`. With several children, the unguarded fields end with the
        /// last child's values. A guarded field keeps whatever an earlier child, or earlier state,
        /// left when a later child lacks that attribute. If there are no children, nothing is
        /// changed.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, Boolean editMode)
        {
            foreach (var item in headerXEle.Elements())
            {
                // In edit mode the stored `TransId` and `Date` are reloaded so the existing
                // transaction is kept. Otherwise id 0 and the current clock time are used for a
                // new entry. A non-numeric `TransId` such as "x12" throws `FormatException` from
                // `Convert.ToInt64`.
                if (editMode)
                {
                    _transId = Convert.ToInt64(item.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(item.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // `BranchId` is looked up as a master record, and that record is handed with
                // `BranchList` to `ValidateWithGivenIdAndList`, whose return value becomes
                // `Branch`.
                var branchData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branchData,BranchList);
                // `LocationId` is required here, so the guard on the same attribute further down
                // is only reached when it is present.
                _headerData.Location = lh.GetCommonMstData(item.Attribute("LocationId").Value);

                var partyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(partyData, PartyList);

                // `Convert.ToDateTime` parses with the current culture, so the same date text can
                // read differently under another locale. A missing `DueDate` throws before any
                // later field is set.
                _headerData.DueDate = Convert.ToDateTime(item.Attribute("DueDate").Value);

                var contraPartyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ContraAccountId").Value);
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraPartyData, ContraAccountList);

                // These four accounts and the four common masters below are resolved from their
                // ids without being passed with any list to `ValidateWithGivenIdAndList`.
                _headerData.STAccount = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ServiceTaxAccountId").Value);
                _headerData.VATAccount = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("VATAccountId").Value);
                _headerData.CSTAccount = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CSTAccountId").Value);
                _headerData.RoundoffAccount = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("RoundoffAccountId").Value);
                _headerData.TaxClass = lh.GetCommonMstData(item.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetCommonMstData(item.Attribute("PriceListId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(item.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);


                // From here on, a missing optional attribute leaves the matching `_headerData`
                // property unchanged rather than clearing it.
                if (item.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(item.Attribute("BinId").Value);
                }

                if (item.Attribute("ExchangeRateTypeId") != null)
                {
                    _headerData.ExchangeRateType = lh.GetCommonMstData(item.Attribute("ExchangeRateTypeId").Value);
                }

                if (item.Attribute("CurrencyId") != null)
                {
                    _headerData.Currency = lh.GetCommonMstData(item.Attribute("CurrencyId").Value);
                }

                // `EnquiryNo` is filled from the `Broker` attribute, and the same attribute fills
                // `Broker` further down, so both properties receive the same text.
                if (item.Attribute("Broker") != null)
                {
                    _headerData.EnquiryNo = item.Attribute("Broker").Value;
                }

                // Step order matters: if `TaxTypeId` is also present, its record is assigned to
                // `FromBranch` afterwards. In that case the value stored here, after the
                // `BranchList` lookup, does not survive.
                if (item.Attribute("FromBranchId") != null)
                {
                    var FrombranchData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("FromBranchId").Value);
                    _headerData.FromBranch = lh.ValidateWithGivenIdAndList(FrombranchData, BranchList);
                }

                // Because `LocationId` was already read unguarded above, this check always passes.
                // `TransitLocation` therefore gets its own lookup of the same id that filled
                // `Location`.
                if (item.Attribute("LocationId") != null)
                {
                    _headerData.TransitLocation = lh.GetCommonMstData(item.Attribute("LocationId").Value);
                }

                if (item.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstData(item.Attribute("AgentId").Value);
                }

                if (item.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.GetCommonMstData(item.Attribute("TransporterId").Value);
                }

                // `RouteId` is resolved as a common master and stored as `TransitBin`.
                if (item.Attribute("RouteId") != null)
                {
                    _headerData.TransitBin = lh.GetCommonMstData(item.Attribute("RouteId").Value);
                }

                // `TaxTypeId` is resolved once for each property, and both `ToBranch` and
                // `FromBranch` receive the record for that same id, which replaces any
                // `FromBranchId` result.
                if (item.Attribute("TaxTypeId") != null)
                {
                    _headerData.ToBranch = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("TaxTypeId").Value);
                    _headerData.FromBranch = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("TaxTypeId").Value);
                }

                // The id is reduced to a flag. For example, "7" gives `Inclusive` true, while "0"
                // or "-3" give false. Non-numeric text throws `FormatException`.
                if (item.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(item.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }

                // Stored as a number. A value beyond the `Int32` range, such as "3000000000",
                // throws `OverflowException`.
                if (item.Attribute("MRVNoId") != null)
                {
                    _headerData.ManualTaxes = Convert.ToInt32(item.Attribute("MRVNoId").Value);
                }

                // Same positive-id-to-flag rule as above: "12" sets `FCForm` true and "0" sets it
                // false.
                if (item.Attribute("ProfitCentreId") != null)
                {
                    if (Convert.ToInt64(item.Attribute("ProfitCentreId").Value) > 0)
                    {
                        _headerData.FCForm = true;
                    }
                    else
                    {
                        _headerData.FCForm = false;
                    }

                }

                // `BEDAccountId` is resolved and passed with `PartyList`, not `ContraAccountList`,
                // to `ValidateWithGivenIdAndList`.
                if (item.Attribute("BEDAccountId") != null)
                {
                    var differmentAccountData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BEDAccountId").Value);
                    _headerData.DiffermentAccount = lh.ValidateWithGivenIdAndList(differmentAccountData, PartyList);                   
                }

                // `RefBillNo`, `RefBillDate` and `Remarks` are required. A missing one throws
                // after the earlier fields of this child have already been written.
                _headerData.RefBillNo = item.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(item.Attribute("RefBillDate").Value);

                if (item.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = item.Attribute("LRNo").Value;
                }

                if (item.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(item.Attribute("LRDate").Value);
                }
              
                if (item.Attribute("Broker") != null)
                {
                    _headerData.Broker = item.Attribute("Broker").Value;
                }

                if (item.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = item.Attribute("Waybill").Value;
                }

                if (item.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = item.Attribute("Vehicle").Value;
                }

                if (item.Attribute("Driver") != null)
                {
                    _headerData.Driver = item.Attribute("Driver").Value;
                }

                _headerData.Remarks = item.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Follows the same edit-mode and branch/party/contra steps as `HeaderFillingValues`. A set
        /// of id attributes that are optional or resolved differently there is required here, and
        /// each is resolved and passed with `PartyList` to `ValidateWithGivenIdAndList` to fill a
        /// separate party field. `STAccount`, `VATAccount`, `CSTAccount`, `RoundoffAccount`,
        /// `TaxClass`, `PriceList`, `VoucherType`, `Agent`, `Transporter`, `TransitBin`,
        /// `ToBranch`, `Inclusive`, `FCForm` and `DiffermentAccount` are not set, so they keep
        /// their prior values.
        /// </summary>
        public void HeaderFillingValuesForAdditionalDiscAndPurchase(XElement headerXEle, Boolean editMode)
        {
            foreach (var item in headerXEle.Elements())
            {
                // Same split as above: `TransId` and `Date` are taken from the element only in
                // edit mode, otherwise id 0 and the current time.
                if (editMode)
                {
                    _transId = Convert.ToInt64(item.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(item.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                var branchData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branchData, BranchList);
                _headerData.Location = lh.GetCommonMstData(item.Attribute("LocationId").Value);

                var partyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(partyData, PartyList);

                _headerData.DueDate = Convert.ToDateTime(item.Attribute("DueDate").Value);

                var contraPartyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ContraAccountId").Value);
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraPartyData, ContraAccountList);

                // Attribute names are reused for party ids. For example, `TransporterId` feeds
                // `QtyDiscParty` and `ProfitCentreId` feeds `MouQtrlyParty`, so the element must
                // be written with these positions in mind. Any one of the attributes from here
                // through `SHEdCessAccountId` being absent throws.
                var qtyDiscPartyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("TransporterId").Value);
                _headerData.QtyDiscParty = lh.ValidateWithGivenIdAndList(qtyDiscPartyData, PartyList);

                var mouQtrlyPartyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ProfitCentreId").Value);
                _headerData.MouQtrlyParty = lh.ValidateWithGivenIdAndList(mouQtrlyPartyData, PartyList);

                var mouYearlyPartyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CostCentreId").Value);
                _headerData.MouYearlyParty = lh.ValidateWithGivenIdAndList(mouYearlyPartyData, PartyList);

                var uLBPartyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("AreaId").Value);
                _headerData.ULBParty = lh.ValidateWithGivenIdAndList(uLBPartyData, PartyList);

                var regionalPartyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BeatId").Value);
                _headerData.RegionalParty = lh.ValidateWithGivenIdAndList(regionalPartyData, PartyList);

                var specialPartyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("RouteId").Value);
                _headerData.SpecialParty = lh.ValidateWithGivenIdAndList(specialPartyData, PartyList);

                // `CSTAccountId`, `TaxClassId` and `ServiceTaxAccountId` hold party ids here, not
                // tax accounts or classes.
                var monthlyPartyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CSTAccountId").Value);
                _headerData.MonthlyParty = lh.ValidateWithGivenIdAndList(monthlyPartyData, PartyList);

                var quaterlyPartyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("TaxClassId").Value);
                _headerData.QuaterlyParty = lh.ValidateWithGivenIdAndList(quaterlyPartyData, PartyList);

                var yearlyPartyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ServiceTaxAccountId").Value);
                _headerData.YearlyParty = lh.ValidateWithGivenIdAndList(yearlyPartyData, PartyList);

                var loyaltyBonusPartyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BEDAccountId").Value);
                _headerData.LoyaltyBonusParty = lh.ValidateWithGivenIdAndList(loyaltyBonusPartyData, PartyList);

                var addTradePartyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("EdCessAccountId").Value);
                _headerData.AddTradeParty = lh.ValidateWithGivenIdAndList(addTradePartyData, PartyList);

                var otherPartyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("SHEdCessAccountId").Value);
                _headerData.OtherParty = lh.ValidateWithGivenIdAndList(otherPartyData, PartyList);

                // `Executive` is required in this variant, as in the other one.
                _headerData.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);

                if (item.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(item.Attribute("BinId").Value);
                }

                if (item.Attribute("ExchangeRateTypeId") != null)
                {
                    _headerData.ExchangeRateType = lh.GetCommonMstData(item.Attribute("ExchangeRateTypeId").Value);
                }

                if (item.Attribute("CurrencyId") != null)
                {
                    _headerData.Currency = lh.GetCommonMstData(item.Attribute("CurrencyId").Value);
                }

                if (item.Attribute("Broker") != null)
                {
                    _headerData.EnquiryNo = item.Attribute("Broker").Value;
                }

                if (item.Attribute("FromBranchId") != null)
                {
                    var FrombranchData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("FromBranchId").Value);
                    _headerData.FromBranch = lh.ValidateWithGivenIdAndList(FrombranchData, BranchList);
                }

                // `LocationId` was read unguarded above, so this always runs and fills
                // `TransitLocation` from the same id as `Location`.
                if (item.Attribute("LocationId") != null)
                {
                    _headerData.TransitLocation = lh.GetCommonMstData(item.Attribute("LocationId").Value);
                }

              
                // A value outside the `Int32` range throws `OverflowException`, as in the other
                // variant.
                if (item.Attribute("MRVNoId") != null)
                {
                    _headerData.ManualTaxes = Convert.ToInt32(item.Attribute("MRVNoId").Value);
                }

                // These reference and remark fields are required, exactly as in the other variant.
                _headerData.RefBillNo = item.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(item.Attribute("RefBillDate").Value);

                if (item.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = item.Attribute("LRNo").Value;
                }

                if (item.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(item.Attribute("LRDate").Value);
                }

                if (item.Attribute("Broker") != null)
                {
                    _headerData.Broker = item.Attribute("Broker").Value;
                }

                if (item.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = item.Attribute("Waybill").Value;
                }

                if (item.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = item.Attribute("Vehicle").Value;
                }

                if (item.Attribute("Driver") != null)
                {
                    _headerData.Driver = item.Attribute("Driver").Value;
                }

                _headerData.Remarks = item.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Reads four integer flags from each child: the `OC` pair goes to `_otherCostsHeaderData`
        /// and the `CD` pair to `_taxableChargesHeaderData`. The last child wins. All four
        /// attributes are required and must parse as `Int32`.
        /// </summary>
        public void AddToCostValuesFilling(XElement headerXEle)
        {
            foreach (var item in headerXEle.Elements())
            {
                _otherCostsHeaderData.ByValue = Convert.ToInt32(item.Attribute("OCByValue").Value);
                _otherCostsHeaderData.ByQty = Convert.ToInt32(item.Attribute("OCByQty").Value);
                // `CDByValue` is stored in `PreVAT`, not in a `ByValue` property, on the
                // taxable-charges header.
                _taxableChargesHeaderData.PreVAT = Convert.ToInt32(item.Attribute("CDByValue").Value);
                _taxableChargesHeaderData.ByQty = Convert.ToInt32(item.Attribute("CDByQty").Value);
            }
        }
    }
}
