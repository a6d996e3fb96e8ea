/*
 * Loads a sales invoice's header, and two loyalty-redeem footer totals, from XML into the view
 * model's shared _headerData and _footerData objects. Each loader walks the child elements of the
 * element it is given and copies their attributes onto those objects. Id attributes are turned
 * into master records through lh lookups and, for most of them, checked against the matching list
 * property, such as BranchList or TaxClassList. HeaderFillingValues and HeaderFillingValuesForDel
 * run the same steps, except that the BEDAccountId value goes to RB in the first and to IsEWaybill
 * in the second. Both read several attributes with no presence check, so those attributes must
 * exist on every child element.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        /// <summary>
        /// Sets _footerData.InvRedeemValue from the first child element of XEle that has a Value
        /// attribute; children without one are skipped. If no child has the attribute,
        /// InvRedeemValue keeps whatever value it already had.
        /// </summary>
        void InvLoyalityRedeemValueFilling(XElement XEle)
        {
            foreach (XElement loyaltyredeemvaluele in XEle.Elements())
            {
                if (loyaltyredeemvaluele.Attribute("Value") != null)
                {
                    // Convert.ToDecimal parses with the current culture and throws FormatException
                    // on text that is not a number, such as an empty string.
                    _footerData.InvRedeemValue = Convert.ToDecimal(loyaltyredeemvaluele.Attribute("Value").Value);
                    // Stopping here means only the first matching child counts: with children
                    // Value="10" and Value="25", InvRedeemValue ends as 10.
                    break;
                }
            }
        }

        /// <summary>
        /// Same first-match scan as the method above, but reads the RedeemPoints attribute into
        /// _footerData.InvRedeemLoyalityPoints. A missing attribute on every child leaves the field
        /// unchanged.
        /// </summary>
        void InvLoyalityRedeemPointsFilling(XElement XEle)
        {
            foreach (XElement loyaltyredeemvaluele in XEle.Elements())
            {
                if (loyaltyredeemvaluele.Attribute("RedeemPoints") != null)
                {
                    _footerData.InvRedeemLoyalityPoints = Convert.ToDecimal(loyaltyredeemvaluele.Attribute("RedeemPoints").Value);
                    break;
                }
            }
        }

        /// <summary>
        /// Copies every header field of one invoice from the child elements of headerXEle into
        /// _headerData and sets _transId. editMode decides whether the stored id and date are kept
        /// or replaced with 0 and the current time. All other fields are taken from the XML in both
        /// cases. If headerXEle has no child elements, nothing is changed.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Each child element overwrites the same _headerData fields, so with several children
            // the last one wins for the fields it carries. Optional attributes missing from a
            // later child keep the values an earlier child set.
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // In edit mode TransId and Date are required, because reading .Value from a
                // missing attribute throws NullReferenceException.
                if (editMode)
                {
                    _transId =  Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    // Outside edit mode the id is reset to 0 and the date set to now, while the
                    // rest of the header is still copied from the element.
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                if (headerDataXEle.Attribute("BEDAccountId") != null)
                {
                    // BEDAccountId is stored as an int in RB; HeaderFillingValuesForDel puts the
                    // same attribute into IsEWaybill instead.
                    _headerData.RB = Convert.ToInt32(headerDataXEle.Attribute("BEDAccountId").Value);
                }                

                // Branch
                CommonMstData itemToUpdate = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                // BranchId, LocationId, AccountId, DueDate and ContraAccountId are read with no
                // presence check, so each child element must carry all of them. The lookup result
                // is passed with BranchList to lh.ValidateWithGivenIdAndList, and its return value
                // becomes the branch.
                _headerData.Branch =  lh.ValidateWithGivenIdAndList(itemToUpdate, BranchList);

                // Location
                _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                    
                // Party
                _headerData.Party = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId( headerDataXEle.Attribute("AccountId").Value), PartyList);

                // Due Date
                _headerData.DueDate = Convert.ToDateTime(headerDataXEle.Attribute("DueDate").Value);

                //ContraAccount
                long contraAccountId = Convert.ToInt64(headerDataXEle.Attribute("ContraAccountId").Value);
                // TransactedUser is optional; when it is absent the previous TransactedUser stays.
                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }
                // The contra account is looked up only for a positive id. For example,
                // ContraAccountId="0" skips the lookup and leaves ContraAccount as it was, while
                // "15" looks up and validates against ContraAccountList.
                if (contraAccountId > 0)
                {     
                    // The lookup is given the raw attribute text, not the contraAccountId parsed
                    // just above.
                    CommonMstData itemToUpdateG  = lh.GetMasterDataFromDataBaseUsingMstId( headerDataXEle.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(itemToUpdateG, ContraAccountList);
                }

                // BinId
                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                    // EditBinId takes the Id of the StorageBin object that was just assigned. If
                    // GetCommonMstData returns null here, reading .Id throws.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                // ReserveBin
                if (headerDataXEle.Attribute("ProjectId") != null)
                {
                    _headerData.ReserveBin = lh.GetCommonMstData( headerDataXEle.Attribute("ProjectId").Value);
                }

                // AreaId
                if (headerDataXEle.Attribute("AreaId") != null)
                {
                     // AreaId is parsed as an int and then turned into a bool: "0" gives false,
                     // and any other integer, such as "1" or "2", gives true. Both AVDB and
                     // AgainstInvNo receive the same value. Text that is not an integer throws
                     // FormatException.
                     _headerData.AVDB = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("AreaId").Value));
                    _headerData.AgainstInvNo = Convert.ToBoolean( Convert.ToInt32(headerDataXEle.Attribute("AreaId").Value));

                }
                // Damaged Bin
                if (headerDataXEle.Attribute("BeatId") != null)
                {
                    // BeatId is resolved with GetCommonMstData, like LocationId and RouteId,
                    // rather than through the lookup-and-validate pair used for accounts.
                    _headerData.DamagedBin = lh.GetCommonMstData(headerDataXEle.Attribute("BeatId").Value);

                }
                // st account
                if (headerDataXEle.Attribute("ServiceTaxAccountId") != null)
                {
                    CommonMstData itemToUpdateSt  = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ServiceTaxAccountId").Value);
                    // The service tax, VAT, CST, round-off and tax class ids below are all
                    // validated against TaxClassList; only TaxType uses its own TaxTypeList.
                    _headerData.STAccount = lh.ValidateWithGivenIdAndList(itemToUpdateSt, TaxClassList);
                }
                // vat Account
                if (headerDataXEle.Attribute("VATAccountId") != null)
                {
                    CommonMstData itemToUpdateVat  = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VATAccountId").Value);
                    _headerData.VATAccount = lh.ValidateWithGivenIdAndList(itemToUpdateVat, TaxClassList);
                }

                // cst Account
                if (headerDataXEle.Attribute("CSTAccountId") != null)
                {
                    CommonMstData itemToUpdateCst = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CSTAccountId").Value);
                    _headerData.CSTAccount = lh.ValidateWithGivenIdAndList(itemToUpdateCst, TaxClassList);
                }
                // Round off Account
                if (headerDataXEle.Attribute("RoundoffAccountId") != null)
                {
                    CommonMstData itemToUpdateRoundOff  = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("RoundoffAccountId").Value);
                    _headerData.RoundoffAccount = lh.ValidateWithGivenIdAndList(itemToUpdateRoundOff, TaxClassList);
                }
                // Tax Class
                if (headerDataXEle.Attribute("TaxClassId") != null)
                {
                    CommonMstData itemToUpdateTaxClass  = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TaxClassId").Value);
                    _headerData.TaxClass = lh.ValidateWithGivenIdAndList(itemToUpdateTaxClass, TaxClassList);
                }
                // TaxType
                if (headerDataXEle.Attribute("TaxTypeId") != null)
                {
                    CommonMstData itemToUpdateTaxType  = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TaxTypeId").Value);
                    _headerData.TaxType = lh.ValidateWithGivenIdAndList(itemToUpdateTaxType, TaxTypeList);
                }
                // Price List
                if (headerDataXEle.Attribute("PriceListId") != null)
                {
                    CommonMstData itemToUpdatePriceList  = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("PriceListId").Value);
                    // Each optional id from here on follows the same pattern: only when the
                    // attribute exists, look the id up, validate it against its list, and assign
                    // the result. Otherwise the field keeps its prior value.
                    _headerData.PriceList = lh.ValidateWithGivenIdAndList(itemToUpdatePriceList, PriceListList);
                }
                // Agent
                if (headerDataXEle.Attribute("AgentId") != null)
                {
                    CommonMstData itemToUpdateAgentId  = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AgentId").Value);
                    _headerData.Agent = lh.ValidateWithGivenIdAndList(itemToUpdateAgentId, AgentList);
                }

                // Transporter
                if (headerDataXEle.Attribute("TransporterId") != null)
                {
                    CommonMstData itemToUpdateTransporterId  =lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TransporterId").Value);
                    _headerData.Transporter = lh.ValidateWithGivenIdAndList(itemToUpdateTransporterId,
                        TransporterList);
                }
                // VoucherType
                if (headerDataXEle.Attribute("VoucherTypeId") != null)
                {
                    CommonMstData itemToUpdateVoucherTypeId  = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VoucherTypeId").Value);
                    _headerData.VoucherType = lh.ValidateWithGivenIdAndList(itemToUpdateVoucherTypeId,
                        VoucherTypeList);
                }
                // Executive
                if (headerDataXEle.Attribute("ExecutiveId") != null)
                {
                    CommonMstData itemToUpdateExecutiveId  = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExecutiveId").Value);
                    _headerData.Executive = lh.ValidateWithGivenIdAndList(itemToUpdateExecutiveId, ExecutiveList);
                }
                // CostCentre
                if (headerDataXEle.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CostCentreId").Value), CostCentresList);
                // RouteId has no presence check, so it is required on every child element; its
                // result goes to TransitBin.
                _headerData.TransitBin = lh.GetCommonMstData(headerDataXEle.Attribute("RouteId").Value);
                // Division
                if (headerDataXEle.Attribute("DivisionId") != null)
                    _headerData.Division = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("DivisionId").Value), DivisionList);
                // DiscStructure
                if(headerDataXEle.Attribute("SHEdCessAccountId") != null)
                _headerData.DiscStructure =lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("SHEdCessAccountId").Value), DiscStructureList);
                // RefBillNo and RefBillDate are also required; RefBillDate must parse as a date in
                // the current culture.
                _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);

                // The same child element is handed to FillESDResponseData after the reference-bill
                // fields are set and before the delivery and transport fields.
                FillESDResponseData(headerDataXEle);
                if (headerDataXEle.Attribute("BRSClearDate") != null)
                {
                    // The BRSClearDate attribute supplies DeliveryDate.
                    _headerData.DeliveryDate = Convert.ToDateTime(headerDataXEle.Attribute("BRSClearDate").Value);
                }
                if (headerDataXEle.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = headerDataXEle.Attribute("LRNo").Value;
                }
                if (headerDataXEle.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(headerDataXEle.Attribute("LRDate").Value);
                }
                if (headerDataXEle.Attribute("OrderVNoId") != null)
                {
                    // OrderVNoId maps to the Inclusive flag by sign: "12" gives true, while "0" or
                    // "-3" give false. A missing attribute leaves Inclusive unchanged.
                    if (Convert.ToInt64(headerDataXEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }
                // Broker, Waybill, Vehicle and Driver are optional text fields that are copied
                // as-is.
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
                // Remarks is required, and an empty attribute gives an empty string rather than
                // null.
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                //Currency Id
                if (headerDataXEle.Attribute("CurrencyId") != null)
                {
                    CommonMstData itemToUpdateCurrencyId  = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CurrencyId").Value);
                    _headerData.Currency = lh.ValidateWithGivenIdAndList(itemToUpdateCurrencyId, CurrencyList);
                }
                //Exchange Rate Type Id
                if (headerDataXEle.Attribute("ExchangeRateTypeId") != null)
                {
                    // ExchangeRate, read right after this block, has no presence check and must
                    // hold decimal text.
                    CommonMstData itemToUpdateExchangeRateTypeId  = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExchangeRateTypeId").Value);
                    _headerData.ExchangeRateType = lh.ValidateWithGivenIdAndList(itemToUpdateExchangeRateTypeId, ExchangeRateTypeList);
                }
                //Exchange Rate 
                _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);

                // CRS
                if (headerDataXEle.Attribute("MRVNoId") != null)
                {
                    Int32 tmp = 0;
                    // TryParse does not throw. For MRVNoId="42", CRS becomes 42; for "A-42", CRS
                    // keeps its old value. MrVNo always gets the raw text in both cases.
                    if (Int32.TryParse(headerDataXEle.Attribute("MRVNoId").Value, out tmp)) _headerData.CRS = tmp;
                    _headerData.MrVNo = headerDataXEle.Attribute("MRVNoId").Value;
                }

                // For Against ChallanNo
                if (headerDataXEle.Attribute("WarehouseId") != null)
                {
                    // The WarehouseId attribute is stored as AgainstTransId and parsed as a 64-bit
                    // integer.
                    _headerData.AgainstTransId = Convert.ToInt64(headerDataXEle.Attribute("WarehouseId").Value);
                }

                if(headerDataXEle.Attribute("EdCessAccountId") != null)
                {
                    // The EdCessAccountId text is converted inside the lambda, once per list
                    // entry. An empty BarCodePolicyList therefore never parses it, while a
                    // non-numeric value throws as soon as the first entry is checked.
                    List<BarcodePolicyMstData> BarCodeList =
                        BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("EdCessAccountId").Value))).ToList();
                    if (BarCodeList != null && BarCodeList.Count > 0)
                    {
                        // When several policies share the id, the first one in list order is used.
                        // When none match, BarcodePolicyData is left unchanged.
                        _headerData.BarcodePolicyData = BarCodeList[0];
                    }
                }

                if(headerDataXEle.Attribute("DepartmentId") != null)
                {
                    // DepartmentId is stored as an int in DNPS.
                    _headerData.DNPS = Convert.ToInt32(headerDataXEle.Attribute("DepartmentId").Value);
                }
            }
        }


        /// <summary>
        /// Loads the header the same way as HeaderFillingValues, with the same required attributes,
        /// lookups and last-child-wins overwriting. The only difference is that BEDAccountId fills
        /// IsEWaybill instead of RB. A change to one method's field mapping has to be copied by
        /// hand into the other.
        /// </summary>
        public void HeaderFillingValuesForDel(XElement headerXEle, bool editMode)
        {
            // Empty headerXEle means no iteration, so _transId and every header field keep their
            // previous values.
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    // As in the edit branch above, TransId must hold an integer and Date a date
                    // string, or Convert throws.
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                if (headerDataXEle.Attribute("BEDAccountId") != null)
                {
                    // This is the single field mapped differently from HeaderFillingValues:
                    // BEDAccountId, parsed as an int, is written to IsEWaybill.
                    _headerData.IsEWaybill = Convert.ToInt32(headerDataXEle.Attribute("BEDAccountId").Value);
                }

                // Branch
                CommonMstData itemToUpdate = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                // BranchId is required here too; the looked-up record is checked against
                // BranchList.
                _headerData.Branch = lh.ValidateWithGivenIdAndList(itemToUpdate, BranchList);

                // Location
                _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);

                // Party
                _headerData.Party = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value), PartyList);

                // Due Date
                _headerData.DueDate = Convert.ToDateTime(headerDataXEle.Attribute("DueDate").Value);

                //ContraAccount
                long contraAccountId = Convert.ToInt64(headerDataXEle.Attribute("ContraAccountId").Value);
                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }
                // A zero or negative ContraAccountId leaves ContraAccount untouched; a positive
                // one is looked up from the raw attribute text.
                if (contraAccountId > 0)
                {
                    CommonMstData itemToUpdateG = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(itemToUpdateG, ContraAccountList);
                }

                // BinId
                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                    // EditBinId follows StorageBin.Id, so both always describe the same bin after
                    // this step.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                // ReserveBin
                if (headerDataXEle.Attribute("ProjectId") != null)
                {
                    _headerData.ReserveBin = lh.GetCommonMstData(headerDataXEle.Attribute("ProjectId").Value);
                }

                // AreaId
                if (headerDataXEle.Attribute("AreaId") != null)
                {
                    // AreaId "0" gives false for AVDB and AgainstInvNo, and any other integer
                    // gives true.
                    _headerData.AVDB = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("AreaId").Value));
                    _headerData.AgainstInvNo = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("AreaId").Value));

                }
                // Damaged Bin
                if (headerDataXEle.Attribute("BeatId") != null)
                {
                    _headerData.DamagedBin = lh.GetCommonMstData(headerDataXEle.Attribute("BeatId").Value);

                }
                // st account
                if (headerDataXEle.Attribute("ServiceTaxAccountId") != null)
                {
                    CommonMstData itemToUpdateSt = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ServiceTaxAccountId").Value);
                    // As in the other loader, the service tax account is validated against
                    // TaxClassList.
                    _headerData.STAccount = lh.ValidateWithGivenIdAndList(itemToUpdateSt, TaxClassList);
                }
                // vat Account
                if (headerDataXEle.Attribute("VATAccountId") != null)
                {
                    CommonMstData itemToUpdateVat = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VATAccountId").Value);
                    _headerData.VATAccount = lh.ValidateWithGivenIdAndList(itemToUpdateVat, TaxClassList);
                }

                // cst Account
                if (headerDataXEle.Attribute("CSTAccountId") != null)
                {
                    CommonMstData itemToUpdateCst = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CSTAccountId").Value);
                    _headerData.CSTAccount = lh.ValidateWithGivenIdAndList(itemToUpdateCst, TaxClassList);
                }
                // Round off Account
                if (headerDataXEle.Attribute("RoundoffAccountId") != null)
                {
                    CommonMstData itemToUpdateRoundOff = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("RoundoffAccountId").Value);
                    _headerData.RoundoffAccount = lh.ValidateWithGivenIdAndList(itemToUpdateRoundOff, TaxClassList);
                }
                // Tax Class
                if (headerDataXEle.Attribute("TaxClassId") != null)
                {
                    CommonMstData itemToUpdateTaxClass = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TaxClassId").Value);
                    _headerData.TaxClass = lh.ValidateWithGivenIdAndList(itemToUpdateTaxClass, TaxClassList);
                }
                // TaxType
                if (headerDataXEle.Attribute("TaxTypeId") != null)
                {
                    CommonMstData itemToUpdateTaxType = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TaxTypeId").Value);
                    _headerData.TaxType = lh.ValidateWithGivenIdAndList(itemToUpdateTaxType, TaxTypeList);
                }
                // Price List
                if (headerDataXEle.Attribute("PriceListId") != null)
                {
                    CommonMstData itemToUpdatePriceList = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("PriceListId").Value);
                    _headerData.PriceList = lh.ValidateWithGivenIdAndList(itemToUpdatePriceList, PriceListList);
                }
                // Agent
                if (headerDataXEle.Attribute("AgentId") != null)
                {
                    CommonMstData itemToUpdateAgentId = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AgentId").Value);
                    _headerData.Agent = lh.ValidateWithGivenIdAndList(itemToUpdateAgentId, AgentList);
                }

                // Transporter
                if (headerDataXEle.Attribute("TransporterId") != null)
                {
                    CommonMstData itemToUpdateTransporterId = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TransporterId").Value);
                    _headerData.Transporter = lh.ValidateWithGivenIdAndList(itemToUpdateTransporterId,
                        TransporterList);
                }
                // VoucherType
                if (headerDataXEle.Attribute("VoucherTypeId") != null)
                {
                    CommonMstData itemToUpdateVoucherTypeId = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VoucherTypeId").Value);
                    _headerData.VoucherType = lh.ValidateWithGivenIdAndList(itemToUpdateVoucherTypeId,
                        VoucherTypeList);
                }
                // Executive
                if (headerDataXEle.Attribute("ExecutiveId") != null)
                {
                    CommonMstData itemToUpdateExecutiveId = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExecutiveId").Value);
                    _headerData.Executive = lh.ValidateWithGivenIdAndList(itemToUpdateExecutiveId, ExecutiveList);
                }
                // CostCentre
                if (headerDataXEle.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CostCentreId").Value), CostCentresList);
                // RouteId is required and fills TransitBin through GetCommonMstData.
                _headerData.TransitBin = lh.GetCommonMstData(headerDataXEle.Attribute("RouteId").Value);
                // Division
                if (headerDataXEle.Attribute("DivisionId") != null)
                    _headerData.Division = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("DivisionId").Value), DivisionList);
                // DiscStructure
                if (headerDataXEle.Attribute("SHEdCessAccountId") != null)
                    _headerData.DiscStructure = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("SHEdCessAccountId").Value), DiscStructureList);
                _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                // RefBillDate is parsed with the current culture and throws on unparseable text.
                _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);

                // Called at the same point in the sequence as in HeaderFillingValues, with the
                // same child element.
                FillESDResponseData(headerDataXEle);
                if (headerDataXEle.Attribute("BRSClearDate") != null)
                {
                    _headerData.DeliveryDate = Convert.ToDateTime(headerDataXEle.Attribute("BRSClearDate").Value);
                }
                if (headerDataXEle.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = headerDataXEle.Attribute("LRNo").Value;
                }
                if (headerDataXEle.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(headerDataXEle.Attribute("LRDate").Value);
                }
                if (headerDataXEle.Attribute("OrderVNoId") != null)
                {
                    // Same sign rule for Inclusive: a positive OrderVNoId gives true, and zero or
                    // a negative value gives false.
                    if (Convert.ToInt64(headerDataXEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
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
                // Remarks is required on every child element.
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                //Currency Id
                if (headerDataXEle.Attribute("CurrencyId") != null)
                {
                    CommonMstData itemToUpdateCurrencyId = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CurrencyId").Value);
                    _headerData.Currency = lh.ValidateWithGivenIdAndList(itemToUpdateCurrencyId, CurrencyList);
                }
                //Exchange Rate Type Id
                if (headerDataXEle.Attribute("ExchangeRateTypeId") != null)
                {
                    CommonMstData itemToUpdateExchangeRateTypeId = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExchangeRateTypeId").Value);
                    _headerData.ExchangeRateType = lh.ValidateWithGivenIdAndList(itemToUpdateExchangeRateTypeId, ExchangeRateTypeList);
                }
                //Exchange Rate 
                _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);

                // CRS
                if (headerDataXEle.Attribute("MRVNoId") != null)
                {
                    Int32 tmp = 0;
                    // A non-numeric MRVNoId leaves CRS unchanged but still sets MrVNo to the raw
                    // text.
                    if (Int32.TryParse(headerDataXEle.Attribute("MRVNoId").Value, out tmp)) _headerData.CRS = tmp;
                    _headerData.MrVNo = headerDataXEle.Attribute("MRVNoId").Value;
                }

                // For Against ChallanNo
                if (headerDataXEle.Attribute("WarehouseId") != null)
                {
                    _headerData.AgainstTransId = Convert.ToInt64(headerDataXEle.Attribute("WarehouseId").Value);
                }

                if (headerDataXEle.Attribute("EdCessAccountId") != null)
                {
                    List<BarcodePolicyMstData> BarCodeList =
                        BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("EdCessAccountId").Value))).ToList();
                    if (BarCodeList != null && BarCodeList.Count > 0)
                    {
                        // Takes the first matching policy; no match leaves BarcodePolicyData as it
                        // was.
                        _headerData.BarcodePolicyData = BarCodeList[0];
                    }
                }

                if (headerDataXEle.Attribute("DepartmentId") != null)
                {
                    // DepartmentId must be integer text when present; it is stored in DNPS.
                    _headerData.DNPS = Convert.ToInt32(headerDataXEle.Attribute("DepartmentId").Value);
                }
            }
        }
    }
}
