/*
 * Loads the header of a stored voucher from XML into this view model's _headerData, _summaryData
 * and _articlesData, and into _dayEndTransId. Each ID attribute is resolved through the shared
 * ListHelper, mostly against one of the view model's lists such as BranchList, PartyList or
 * StorageBinList. Some attributes land in fields that their names do not suggest. The lists and
 * _menuItemId/_baseMenuItemId are read as they stand when the method runs, so they need to be
 * populated before it is called.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// One helper instance serves every lookup in this method; each view model instance creates
        /// its own.
        /// </summary>
        ListHelper lh = new ListHelper();

        /// <summary>
        /// Walks only the first child of headerXEle and handles its grandchildren named HeaderData.
        /// If there are several HeaderData elements, each one overwrites the fields the previous
        /// one set.
        /// </summary>
        public void HeaderFillingValuesForMultipleCopyVNo(XElement headerXEle)
        {
            foreach (XElement infoXEle in headerXEle.Elements())
            {
                // Elements().Elements() yields grandchildren, so the HeaderData element must sit
                // one level below infoXEle, under some wrapper element.
                foreach (XElement headerDataXEle in infoXEle.Elements().Elements())
                {
                    if (headerDataXEle.Name.ToString() == "HeaderData")
                    {
                        // BranchId has no null check here, and neither do LocationId, AccountId,
                        // PriceListId and Remarks further down. Those attributes must be present,
                        // because calling .Value on a missing attribute throws
                        // NullReferenceException.
                        CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                        _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);
                        _headerData.Location = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("LocationId").Value, LocationList);
                        // Only when BinId is present are both StorageBin and EditBinId set.
                        // Otherwise both keep their earlier values.
                        if (headerDataXEle.Attribute("BinId") != null)
                        {
                            _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("BinId").Value, StorageBinList);
                            _headerData.EditBinId = _headerData.StorageBin.Id;
                        }
                        if (headerDataXEle.Attribute("TransactedUser") != null)
                        {
                            _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                        }
                        if (headerDataXEle.Attribute("AreaId") != null)
                        {
                            // AreaId must be an integer string: "0" gives false and any other
                            // number such as "3" gives true. A non-numeric value throws
                            // FormatException.
                            _articlesData.AgainstInvNo = Convert.ToBoolean(Convert.ToInt64(headerDataXEle.Attribute("AreaId").Value));
                        }
                        if (headerDataXEle.Attribute("ProjectId") != null)
                        {
                            _headerData.Scheme = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ProjectId").Value, SchemesList);
                        }
                        // Runs only when both login options are on. In that case ProjectId can
                        // also replace the storage bin chosen from BinId.
                        if (TalleTor.Constants.LoginUserOptions.ReserveStockInProformaSales && TalleTor.Constants.LoginUserOptions.EnableRMA)
                        {
                            // When MenuItemId is missing or unparsable, menitem stays 0 and 0 is
                            // passed to the lookup.
                            int menitem = 0;
                            if (headerDataXEle.Attribute("MenuItemId") != null)
                            {
                                int.TryParse(headerDataXEle.Attribute("MenuItemId").Value, out menitem);
                            }
                            LandevelMenuItemData fusilmenudata = lh.GetFusilMenuItemData(menitem);
                            if (fusilmenudata != null)
                            {
                                // Matches when either the menu item itself or its base is the POS
                                // menu. The ProjectId value is then looked up in StorageBinList,
                                // overwriting StorageBin, while EditBinId keeps the id set from
                                // BinId.
                                if (fusilmenudata.MenuItemId == (Convert.ToInt32(MenuItemId.fmiPOSAAC)) || fusilmenudata.BaseMenuItemId == (Convert.ToInt32(MenuItemId.fmiPOSAAC)))
                                {
                                    if(headerDataXEle.Attribute("ProjectId") != null)
                                        _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ProjectId").Value, StorageBinList);
                                }
                            }
                        }

                        CommonMstData party = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                        _headerData.Party = lh.ValidateWithGivenIdAndList(party, PartyList);

                        // The && short-circuits, so a missing ContraAccountId is never converted.
                        // A value of "0" or a negative value leaves SalesAccount unchanged.
                        if (headerDataXEle.Attribute("ContraAccountId") != null && Convert.ToInt64(headerDataXEle.Attribute("ContraAccountId").Value) > 0)
                        {
                            CommonMstData salesAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                            _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(salesAccount, SalesAccountList);
                        }
                        if (headerDataXEle.Attribute("EdCessAccountId") != null)
                        {
                            // EdCessAccountId is converted inside the lambda, once per policy
                            // compared. When several policies share the id, the first in list
                            // order wins. ToList never returns null, so only the Count test has
                            // any effect.
                            List<BarcodePolicyMstData> barcodePolicyList = BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("EdCessAccountId").Value))).ToList();
                            if (barcodePolicyList != null && barcodePolicyList.Count > 0)
                            {
                                _headerData.BarcodePolicyData = barcodePolicyList[0];
                            }
                        }
                        if (headerDataXEle.Attribute("ExecutiveId") != null)
                            _headerData.Executive = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ExecutiveId").Value, ExecutiveList);                                         
                        if (headerDataXEle.Attribute("TaxClassId") != null)
                        {
                            // A TaxClassId of zero or below leaves TaxClass as it was.
                            if (Convert.ToInt64(headerDataXEle.Attribute("TaxClassId").Value) > 0)
                            {
                                _headerData.TaxClass = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("TaxClassId").Value, TaxClassList);
                            }
                        }                       
                        _headerData.PriceList = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("PriceListId").Value, PriceListList);
                        if (headerDataXEle.Attribute("SHEdCessAccountId") != null)
                            _headerData.DiscStructure = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("SHEdCessAccountId").Value, DiscStructureList);
                        _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                        if (headerDataXEle.Attribute("PSUser") != null)
                            _headerData.PSUser = headerDataXEle.Attribute("PSUser").Value;
                        if (headerDataXEle.Attribute("MRVNoId") != null)
                        {
                            _headerData.MrVNo = headerDataXEle.Attribute("MRVNoId").Value;
                        }
                        // MRVNoId feeds two fields: the raw string becomes MrVNo above, and here
                        // it also sets CardChecked. "0" makes CardChecked false, "5" makes it
                        // true, and a non-numeric value throws FormatException.
                        if (headerDataXEle.Attribute("MRVNoId") != null)
                        {
                            _summaryData.CardChecked = Convert.ToBoolean(Convert.ToInt64(headerDataXEle.Attribute("MRVNoId").Value));
                        }
                        if (headerDataXEle.Attribute("RefBillNo") != null)
                            _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                        if (headerDataXEle.Attribute("RefBillDate") != null)
                            _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                        if (headerDataXEle.Attribute("LRNo") != null)
                            _headerData.LRNo = headerDataXEle.Attribute("LRNo").Value;
                        if (headerDataXEle.Attribute("LRDate") != null)
                            _headerData.LRDate = Convert.ToDateTime(headerDataXEle.Attribute("LRDate").Value);
                        // Scrap-sale branches test _baseMenuItemId and copy the value into both an
                        // AddressN field and its named field. Sales-order branches test
                        // _menuItemId and set only the named field. When both conditions hold, the
                        // sales-order branch runs second but writes the same value.
                        if (headerDataXEle.Attribute("Broker") != null && _baseMenuItemId == Convert.ToInt32(MenuItemId.fmiSALEOnScrap))
                        {
                            _headerData.Address1 = headerDataXEle.Attribute("Broker").Value;
                            _headerData.Broker = _headerData.Address1;
                        }
                        if (headerDataXEle.Attribute("Broker") != null && _menuItemId == Convert.ToInt32(MenuItemId.fmiSalesOrder))
                        {
                            _headerData.Broker = headerDataXEle.Attribute("Broker").Value;
                        }
                        if (headerDataXEle.Attribute("Waybill") != null && _baseMenuItemId == Convert.ToInt32(MenuItemId.fmiSALEOnScrap))
                        {
                            _headerData.Address2 = headerDataXEle.Attribute("Waybill").Value;
                            _headerData.Waybill = _headerData.Address2;
                        }
                        if (headerDataXEle.Attribute("Waybill") != null && _menuItemId == Convert.ToInt32(MenuItemId.fmiSalesOrder))
                        {
                            _headerData.Waybill = headerDataXEle.Attribute("Waybill").Value;
                        }
                        if (headerDataXEle.Attribute("Vehicle") != null && _baseMenuItemId == Convert.ToInt32(MenuItemId.fmiSALEOnScrap))
                        {
                            _headerData.Address3 = headerDataXEle.Attribute("Vehicle").Value;
                            _headerData.Vehicle = _headerData.Address3;
                        }
                        if (headerDataXEle.Attribute("Vehicle") != null && _menuItemId == Convert.ToInt32(MenuItemId.fmiSalesOrder))
                        {
                            _headerData.Vehicle = headerDataXEle.Attribute("Vehicle").Value;
                        }
                        if (headerDataXEle.Attribute("Driver") != null && _menuItemId == Convert.ToInt32(MenuItemId.fmiSalesOrder))
                        {
                            _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                        }
                        // Driver has no Address counterpart, so the two Driver branches assign
                        // identically and differ only in which menu id they test.
                        if (headerDataXEle.Attribute("Driver") != null && _baseMenuItemId == Convert.ToInt32(MenuItemId.fmiSALEOnScrap))
                        {
                            _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                        }
                        if (headerDataXEle.Attribute("EdCessAccountId") != null)
                        {
                            // The same EdCessAccountId used above for the barcode policy is parsed
                            // again here as the credit-bill number. If it does not parse as an
                            // int, for example because it is too large, CreditBill becomes 0.
                            int creditbill = 0;
                            int.TryParse(headerDataXEle.Attribute("EdCessAccountId").Value, out creditbill);
                            _summaryData.CreditBill = creditbill;
                        }
                        if (headerDataXEle.Attribute("OrderVNoId") != null)
                        {
                            // Inclusive is set in both directions when the attribute exists: "12"
                            // gives true, "0" or "-1" gives false. Only a missing attribute leaves
                            // it untouched.
                            if (Convert.ToInt64(headerDataXEle.Attribute("OrderVNoId").Value) > 0)
                            {
                                _summaryData.Inclusive = true;
                            }
                            else
                            {
                                _summaryData.Inclusive = false;
                            }
                        }
                        if (headerDataXEle.Attribute("CurrencyId") != null)
                            _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);
                        if (headerDataXEle.Attribute("ExchangeRateTypeId") != null)
                            _headerData.ExchangeRateType = lh.GetCommonMstData(headerDataXEle.Attribute("ExchangeRateTypeId").Value);
                        if (headerDataXEle.Attribute("ExchangeRate") != null)
                            _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);
                        if (headerDataXEle.Attribute("AgentId") != null)
                            _headerData.Agent = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("AgentId").Value, AgentList);
                        if (headerDataXEle.Attribute("VoucherTypeId") != null)
                            _headerData.VoucherType = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("VoucherTypeId").Value, VoucherTypeList);
                        if (headerDataXEle.Attribute("DivisionId") != null)
                            _headerData.Division = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("DivisionId").Value, DivisionList);
                        if (headerDataXEle.Attribute("TransporterId") != null)
                        {
                            // A TransporterId of zero or below assigns neither Transporter nor
                            // CashAccount.
                            if (Convert.ToInt64(headerDataXEle.Attribute("TransporterId").Value) > 0)
                            {
                                // This test matches scrap sales on either _menuItemId or the base
                                // id. For every other menu, TransporterId is loaded into
                                // CashAccount from CashAccountList instead of into Transporter.
                                if (_menuItemId == Convert.ToInt32(MenuItemId.fmiSALEOnScrap) || _baseMenuItemId == Convert.ToInt32(MenuItemId.fmiSALEOnScrap))
                                {
                                    _headerData.Transporter = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("TransporterId").Value, TransporterList);
                                }
                                else
                                {
                                    _headerData.CashAccount = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("TransporterId").Value, CashAccountList);
                                }
                            }
                        }
                        if (headerDataXEle.Attribute("BeatId") != null)
                        {
                            int val = 0;
                            // ApplyTotalBillDisc changes only when BeatId parses, so "abc" keeps
                            // the previous value. The parses for CreditBill and IsRefund behave
                            // differently and write 0 on failure.
                            if(int.TryParse(headerDataXEle.Attribute("BeatId").Value, out val)) _summaryData.ApplyTotalBillDisc = val;
                        }
                        if (headerDataXEle.Attribute("BEDAccountId") != null)
                        {
                            var BEDAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BEDAccountId").Value);    
                            // A null account, or one whose Id is 0, leaves ExSalesAccount
                            // unchanged instead of passing it on to the list check.
                            if (BEDAccount != null && BEDAccount.Id > 0)
                            {
                                _headerData.ExSalesAccount = lh.ValidateWithGivenIdAndList(BEDAccount, ExSalesAccountList);
                            }
                        }
                        if (headerDataXEle.Attribute("DepartmentId") != null)
                            _dayEndTransId = Convert.ToInt64(headerDataXEle.Attribute("DepartmentId").Value);
                        if (headerDataXEle.Attribute("ProfitCentreId") != null)
                        {
                            int isrefVal = 0;
                            // When ProfitCentreId is present but unparsable, isrefVal stays 0 and
                            // IsRefund is reset to 0.
                            int.TryParse(headerDataXEle.Attribute("ProfitCentreId").Value, out isrefVal);
                            _summaryData.IsRefund = isrefVal;
                        }
                    }
                }
                // The unconditional break stops the outer loop after its first element, so any
                // later children of headerXEle are never read.
                break;
            }
        }
    }
}
