/*
 * Two methods copy attribute values from each child element of a header XElement into this view
 * model's shared state: _headerData, _summaryData, _articlesData, _transId and, in
 * HeaderFillingValues, _dayEndTransId. The editMode flag decides whether the transaction id and
 * date come from the XML or are reset for a new voucher. Most reference attributes are resolved
 * through the lh helper against lookup lists such as BranchList, PartyList and StorageBinList, so
 * those lists must be filled before either method runs. Every child element writes to the same
 * fields, so when several children are present the last one decides each value.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace PrivoLia
{
    #region AccountingPOSViewModel
    public partial class AccountingPOSViewModel
    {

        /// <summary>
        /// Fills the header for a copied voucher. Most optional attributes are checked for
        /// presence, and many also for a value above zero, before use. BranchId, LocationId and
        /// Remarks are read without a presence check, so each element must carry them. Fields whose
        /// guard fails keep whatever value they already held.
        /// </summary>
        void HeaderFillingValuesForCopyVNo(XElement headerXEle, bool editMode)
        {
            // Each child element overwrites the same header and summary fields. With two children,
            // the second one's values are the ones that remain.
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                
                // In edit mode the element must carry TransId and Date. Convert.ToDateTime parses
                // the date using the current culture.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    // A copy that is not being edited becomes a new voucher, with id 0 and the
                    // current time as its date.
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // The source transaction id is kept in CopyVNoTransId whenever TransId is present,
                // in both modes.
                if (headerDataXEle.Attribute("TransId") != null)
                {
                    _headerData.CopyVNoTransId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                }

                // The value is tested as Int64 but stored through Convert.ToInt32, so a value
                // above Int32.MaxValue throws OverflowException. A value of 0 or a missing
                // attribute leaves AmountReturn unchanged.
                if (headerDataXEle.Attribute("BEDAccountId") != null && Convert.ToInt64(headerDataXEle.Attribute("BEDAccountId").Value) > 0)
                    _summaryData.AmountReturn = Convert.ToInt32(headerDataXEle.Attribute("BEDAccountId").Value);

                // The branch is fetched from the database by its id and then passed through
                // ValidateWithGivenIdAndList together with BranchList.
                CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);
                _headerData.Location = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("LocationId").Value, LocationList);
                // BinId is optional here. The ProformaSales block below can still replace the bin
                // chosen on this line.
                if (headerDataXEle.Attribute("BinId") != null) _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("BinId").Value, StorageBinList);

                #region StorageBin From ProformaSales

                // This block must come after the BinId line, because it may overwrite StorageBin.
                // It runs only when both ReserveStockInProformaSales and EnableRMA are on.
                if (LoginUserOptions.ReserveStockInProformaSales && LoginUserOptions.EnableRMA)
                {
                    // Stays 0 when MenuItemId is missing. TryParse also yields 0 when the text is
                    // not a valid int.
                    int baseMenuItemId = 0;
                    if (headerDataXEle.Attribute("MenuItemId") != null)
                    {
                        int.TryParse(headerDataXEle.Attribute("MenuItemId").Value, out baseMenuItemId);
                    }
                    // The returned menu item may be null, and the condition below checks for that
                    // before reading its ids.
                    LandevelMenuItemData landevelMenuItemData = lh.GetFusilMenuItemData(baseMenuItemId);
                    // The bin is taken from ProjectId only when the source menu item is
                    // ProformaSales or is based on it, and ProjectId is present. For example, a
                    // MenuItemId whose BaseMenuItemId equals ProformaSales qualifies.
                    if (landevelMenuItemData != null && (landevelMenuItemData.MenuItemId == Convert.ToInt32(MenuItemId.ProformaSales) || landevelMenuItemData.BaseMenuItemId == Convert.ToInt32(MenuItemId.ProformaSales)) && headerDataXEle.Attribute("ProjectId") != null)
                        _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ProjectId").Value, StorageBinList);
                    
                }

                #endregion

                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }

                // The guard admits only values above zero, and Convert.ToBoolean of a nonzero
                // number is true, so this branch can only set AgainstInvNo to true. A value of 0
                // leaves it unchanged.
                if (headerDataXEle.Attribute("AreaId") != null && Convert.ToInt64(headerDataXEle.Attribute("AreaId").Value) > 0)
                {
                    _articlesData.AgainstInvNo = Convert.ToBoolean(Convert.ToInt64(headerDataXEle.Attribute("AreaId").Value));
                }

                //For Scheme
                if (headerDataXEle.Attribute("ProjectId") != null && Convert.ToInt64(headerDataXEle.Attribute("ProjectId").Value) > 0)
                {
                    // ProjectId is read again here, this time to pick the scheme from SchemesList,
                    // apart from its use for the storage bin above.
                    _headerData.Scheme = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ProjectId").Value, SchemesList);
                }
                
               
                // The party is set only for a positive AccountId. It is fetched from the database
                // and checked against PartyList, in the same way as the branch.
                if (headerDataXEle.Attribute("AccountId") != null && Convert.ToInt64(headerDataXEle.Attribute("AccountId").Value) > 0)
                {
                    CommonMstData party = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                    _headerData.Party = lh.ValidateWithGivenIdAndList(party, PartyList);
                }

                if (headerDataXEle.Attribute("ContraAccountId") != null && Convert.ToInt64(headerDataXEle.Attribute("ContraAccountId").Value) > 0)
                {
                    CommonMstData salesAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                    _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(salesAccount, SalesAccountList);
                }
                // The first barcode policy whose BaseData.Id equals EdCessAccountId is used. When
                // nothing matches, BarcodePolicyData keeps its previous value.
                if (headerDataXEle.Attribute("EdCessAccountId") != null && Convert.ToInt64(headerDataXEle.Attribute("EdCessAccountId").Value) > 0)
                {
                    List<BarcodePolicyMstData> barCodePolicyListData = BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("EdCessAccountId").Value))).ToList();
                    if (barCodePolicyListData != null && barCodePolicyListData.Count > 0)
                    {
                        _headerData.BarcodePolicyData = barCodePolicyListData[0];
                    }
                }
                if (headerDataXEle.Attribute("ExecutiveId") != null && Convert.ToInt64(headerDataXEle.Attribute("ExecutiveId").Value) > 0)
                    _headerData.Executive = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ExecutiveId").Value, ExecutiveList);

                if (headerDataXEle.Attribute("TaxClassId") != null && Convert.ToInt64(headerDataXEle.Attribute("TaxClassId").Value) > 0)
                    _headerData.TaxClass = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("TaxClassId").Value, TaxClassList);

                if (headerDataXEle.Attribute("PriceListId") != null && Convert.ToInt64(headerDataXEle.Attribute("PriceListId").Value) > 0)
                    _headerData.PriceList = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("PriceListId").Value, PriceListList);

                if (headerDataXEle.Attribute("SHEdCessAccountId") != null && Convert.ToInt64(headerDataXEle.Attribute("SHEdCessAccountId").Value) > 0)
                    _headerData.DiscStructure = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("SHEdCessAccountId").Value, DiscStructureList);

                // Remarks has no presence check, so a missing Remarks attribute throws
                // NullReferenceException.
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;

                if (headerDataXEle.Attribute("PSUser") != null) _headerData.PSUser = headerDataXEle.Attribute("PSUser").Value;

                //For MrVNo
                if (headerDataXEle.Attribute("MRVNoId") != null)
                {
                    // MRVNoId is stored as the raw attribute text, not looked up.
                    _headerData.MrVNo = headerDataXEle.Attribute("MRVNoId").Value;
                }

                if (headerDataXEle.Attribute("RefBillNo") != null) _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                // Both reference dates are parsed with the current culture.
                if (headerDataXEle.Attribute("RefBillDate") != null) _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                if (headerDataXEle.Attribute("LRNo") != null) _headerData.LRNo = headerDataXEle.Attribute("LRNo").Value;
                if (headerDataXEle.Attribute("LRDate") != null) _headerData.LRDate = Convert.ToDateTime(headerDataXEle.Attribute("LRDate").Value);
                // For StockInProcess, the Broker, Waybill and Vehicle attributes land in Address1,
                // Address2 and Address3. For SalesOrder they land in the fields of the same name.
                // Any other menu ignores them. This method tests _menuItemId for StockInProcess,
                // while HeaderFillingValues tests _baseMenuItemId.
                if (headerDataXEle.Attribute("Broker") != null && _menuItemId == Convert.ToInt32(MenuItemId.StockInProcess))
                {
                    _headerData.Address1 = headerDataXEle.Attribute("Broker").Value;
                }
                if (headerDataXEle.Attribute("Broker") != null && _menuItemId == (int)MenuItemId.SalesOrder)
                {
                    _headerData.Broker = headerDataXEle.Attribute("Broker").Value;
                }
                if (headerDataXEle.Attribute("Waybill") != null && _menuItemId == Convert.ToInt32(MenuItemId.StockInProcess))
                {
                    _headerData.Address2 = headerDataXEle.Attribute("Waybill").Value;
                }
                if (headerDataXEle.Attribute("Waybill") != null && _menuItemId == (int)MenuItemId.SalesOrder)
                {
                    _headerData.Waybill = headerDataXEle.Attribute("Waybill").Value;
                }
                if (headerDataXEle.Attribute("Vehicle") != null && _menuItemId == Convert.ToInt32(MenuItemId.StockInProcess))
                {
                    _headerData.Address3 = headerDataXEle.Attribute("Vehicle").Value;
                }
                if (headerDataXEle.Attribute("Vehicle") != null && _menuItemId == (int)MenuItemId.SalesOrder)
                {
                    _headerData.Vehicle = headerDataXEle.Attribute("Vehicle").Value;
                }

                // In this method, Driver is copied only for SalesOrder.
                if (headerDataXEle.Attribute("Driver") != null && _menuItemId == (int)MenuItemId.SalesOrder)
                {
                    _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                }
                // EdCessAccountId also feeds CreditBill. For example, "5" selects barcode policy 5
                // above and sets CreditBill to 5. A value that passes the Int64 test but does not
                // fit an int fails TryParse and sets CreditBill to 0.
                if (headerDataXEle.Attribute("EdCessAccountId") != null && Convert.ToInt64(headerDataXEle.Attribute("EdCessAccountId").Value) > 0)
                {
                    int creditBills = 0;
                    Int32.TryParse(headerDataXEle.Attribute("EdCessAccountId").Value, out creditBills);
                    _summaryData.CreditBill = creditBills;
                }


                // A missing OrderVNoId leaves Inclusive unchanged. For example, "12" sets it true
                // and "0" sets it false.
                if (headerDataXEle.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(headerDataXEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _summaryData.Inclusive = true;
                    }
                    else
                    {
                        _summaryData.Inclusive = false;
                    }
                }
               

                #region Curency Variables

                // Currency and exchange-rate type are fetched with GetCommonMstData, with no
                // lookup list involved. This differs from HeaderFillingValues, which checks them
                // against CurrencyList and ExchangeRateTypeList.
                if (headerDataXEle.Attribute("CurrencyId") != null && Convert.ToInt64(headerDataXEle.Attribute("CurrencyId").Value) > 0)
                    _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);

                if (headerDataXEle.Attribute("ExchangeRateTypeId") != null && Convert.ToInt64(headerDataXEle.Attribute("ExchangeRateTypeId").Value) > 0)
                    _headerData.ExchangeRateType = lh.GetCommonMstData(headerDataXEle.Attribute("ExchangeRateTypeId").Value);

                // No value guard is applied, and the decimal is parsed with the current culture.
                if (headerDataXEle.Attribute("ExchangeRate") != null)
                    _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);

                #endregion

                if (headerDataXEle.Attribute("AgentId") != null && Convert.ToInt64(headerDataXEle.Attribute("AgentId").Value) > 0)
                {
                    _headerData.Agent = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("AgentId").Value, AgentList);
                }
                if (headerDataXEle.Attribute("VoucherTypeId") != null && Convert.ToInt64(headerDataXEle.Attribute("VoucherTypeId").Value) > 0)
                {
                    _headerData.VoucherType = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("VoucherTypeId").Value, VoucherTypeList);
                }

                // In this method, a positive TransporterId always selects a cash account from
                // CashAccountList, whatever the menu.
                if (headerDataXEle.Attribute("TransporterId") != null && Convert.ToInt64(headerDataXEle.Attribute("TransporterId").Value) > 0)
                {
                    _headerData.CashAccount = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("TransporterId").Value, CashAccountList);
                }
                // A BeatId that does not parse as an int leaves ApplyTotalBillDisc unchanged.
                if (headerDataXEle.Attribute("BeatId") != null)
                {
                    int discSplit = 0;
                    if (Int32.TryParse(headerDataXEle.Attribute("BeatId").Value, out discSplit))
                        _summaryData.ApplyTotalBillDisc = discSplit;
                }
            }
        }


        /// <summary>
        /// Fills the header when a saved voucher is loaded, either for editing or as the basis of a
        /// new one. It has fewer value guards than HeaderFillingValuesForCopyVNo. BranchId,
        /// LocationId, AccountId, PriceListId and Remarks must be present, and so must BEDAccountId
        /// outside StockInProcess. It also adds fetched executives and agents to their lists and
        /// sets bin, hold, card, division, transporter, ex-sales, day-end and refund fields. It
        /// ends each element by handing that element to FillESDResponseData.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {

                if (editMode)
                {
                    // In edit mode, TransId and Date are required. AreaId, when present, becomes
                    // CopyVNoTransId, and the same attribute sets AgainstInvNo further down.
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                    if (headerDataXEle.Attribute("AreaId") != null)
                    {
                        _headerData.CopyVNoTransId = Convert.ToInt64(headerDataXEle.Attribute("AreaId").Value);
                    }
                }
                else
                {
                    // For a new voucher, the loaded TransId is recorded both as the copy source
                    // and as HoldedAgainstTransId. The id and date are then reset, as in the copy
                    // method.
                    if (headerDataXEle.Attribute("TransId") != null)
                    {
                        _headerData.CopyVNoTransId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                        _headerData.HoldedAgainstTransId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    }
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // AmountReturn is skipped only when the menu or its base menu is StockInProcess.
                // In every other case BEDAccountId must be present and fit an int.
                if (_menuItemId != Convert.ToInt32(MenuItemId.StockInProcess) && _baseMenuItemId != Convert.ToInt32(MenuItemId.StockInProcess))
                {
                    _summaryData.AmountReturn = Convert.ToInt32(headerDataXEle.Attribute("BEDAccountId").Value);
                }

                CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);
                _headerData.Location = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("LocationId").Value, LocationList);
                // EditBinId keeps the id of the bin that was just resolved from the list.
                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("BinId").Value, StorageBinList);
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }

                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }

                // There is no value guard here, so "0" sets AgainstInvNo to false and any nonzero
                // number sets it true.
                if (headerDataXEle.Attribute("AreaId") != null)
                {
                    _articlesData.AgainstInvNo = Convert.ToBoolean(Convert.ToInt64(headerDataXEle.Attribute("AreaId").Value));
                }
                
                //For Scheme
                if (headerDataXEle.Attribute("ProjectId") != null)
                {
                    _headerData.Scheme = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ProjectId").Value, SchemesList);
                }

                // AccountId has no presence check in this method, so the element must carry it.
                CommonMstData party = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(party, PartyList);

                if (headerDataXEle.Attribute("ContraAccountId") != null && Convert.ToInt64(headerDataXEle.Attribute("ContraAccountId").Value) > 0)
                {
                    CommonMstData salesAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                    _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(salesAccount, SalesAccountList);
                }
                // There is no value guard here. The id is converted inside the predicate, so it is
                // parsed only when BarCodePolicyList has entries to test.
                if (headerDataXEle.Attribute("EdCessAccountId") != null)
                {
                    List<BarcodePolicyMstData> barCodePolicyListData = BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("EdCessAccountId").Value))).ToList();
                    if (barCodePolicyListData != null && barCodePolicyListData.Count > 0)
                    {
                        _headerData.BarcodePolicyData = barCodePolicyListData[0];
                    }
                }
                // The executive is fetched from the database and added to ExecutiveList when the
                // list does not already contain it. It is then looked up by id in that list, so
                // the selection refers to a list entry.
                if (headerDataXEle.Attribute("ExecutiveId") != null)
                {
                    CommonMstData commonMstData = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExecutiveId").Value);
                    if (!ExecutiveList.Contains(commonMstData))
                        ExecutiveList.Add(commonMstData);
                    _headerData.Executive = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ExecutiveId").Value, ExecutiveList);
                }

                // TaxClass is set only for a positive id. Zero or a missing attribute keeps the
                // current tax class.
                if (headerDataXEle.Attribute("TaxClassId") != null)
                {
                    if (Convert.ToInt64(headerDataXEle.Attribute("TaxClassId").Value) > 0)
                    {
                        _headerData.TaxClass = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("TaxClassId").Value, TaxClassList);
                    }
                }
                // PriceListId has no presence check and no value guard.
                _headerData.PriceList = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("PriceListId").Value, PriceListList);
                if (headerDataXEle.Attribute("SHEdCessAccountId") != null) _headerData.DiscStructure = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("SHEdCessAccountId").Value, DiscStructureList);
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                if (headerDataXEle.Attribute("PSUser") != null) _headerData.PSUser = headerDataXEle.Attribute("PSUser").Value;

                //For MrVNo
                if (headerDataXEle.Attribute("MRVNoId") != null)
                {
                    _headerData.MrVNo = headerDataXEle.Attribute("MRVNoId").Value;
                }

                // MRVNoId also sets CardChecked. The text must therefore be numeric: "0" gives
                // false, any other number gives true, and non-numeric text throws FormatException.
                if (headerDataXEle.Attribute("MRVNoId") != null)
                {
                    _summaryData.CardChecked =  Convert.ToBoolean(Convert.ToInt64(headerDataXEle.Attribute("MRVNoId").Value));
                }

                if (headerDataXEle.Attribute("RefBillNo") != null) _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                if (headerDataXEle.Attribute("RefBillDate") != null) _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                if (headerDataXEle.Attribute("LRNo") != null) _headerData.LRNo = headerDataXEle.Attribute("LRNo").Value;
                if (headerDataXEle.Attribute("LRDate") != null) _headerData.LRDate = Convert.ToDateTime(headerDataXEle.Attribute("LRDate").Value);
                // When the base menu is StockInProcess, each transport attribute is written both
                // to an address field and to its named field. The SalesOrder checks that follow
                // use _menuItemId and may overwrite the named field.
                if (headerDataXEle.Attribute("Broker") != null && _baseMenuItemId == Convert.ToInt32(MenuItemId.StockInProcess))
                {
                    _headerData.Address1 = headerDataXEle.Attribute("Broker").Value;
                    _headerData.Broker = _headerData.Address1;
                }
                if (headerDataXEle.Attribute("Broker") != null && _menuItemId == Convert.ToInt32(MenuItemId.SalesOrder))
                {
                    _headerData.Broker = headerDataXEle.Attribute("Broker").Value;
                }
                if (headerDataXEle.Attribute("Waybill") != null && _baseMenuItemId == Convert.ToInt32(MenuItemId.StockInProcess))
                {
                    _headerData.Address2 = headerDataXEle.Attribute("Waybill").Value;
                    _headerData.Waybill = _headerData.Address2;
                }
                if (headerDataXEle.Attribute("Waybill") != null && _menuItemId == Convert.ToInt32(MenuItemId.SalesOrder))
                {
                    _headerData.Waybill = headerDataXEle.Attribute("Waybill").Value;
                }
                if (headerDataXEle.Attribute("Vehicle") != null && _baseMenuItemId == Convert.ToInt32(MenuItemId.StockInProcess))
                {
                    _headerData.Address3 = headerDataXEle.Attribute("Vehicle").Value;
                    _headerData.Vehicle = _headerData.Address3;
                }
                if (headerDataXEle.Attribute("Vehicle") != null && _menuItemId == Convert.ToInt32(MenuItemId.SalesOrder))
                {
                    _headerData.Vehicle = headerDataXEle.Attribute("Vehicle").Value;
                }

                if (headerDataXEle.Attribute("Driver") != null && _menuItemId == Convert.ToInt32(MenuItemId.SalesOrder))
                {
                    _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                }

                // Driver is also copied when the base menu is StockInProcess. In that case it goes
                // to the Driver field itself, not to an address field.
                if (headerDataXEle.Attribute("Driver") != null && _baseMenuItemId == Convert.ToInt32(MenuItemId.StockInProcess))
                {
                    _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                }

                // There is no value guard here, so "0" gives CreditBill 0. Text that is not a
                // valid int also gives 0.
                if (headerDataXEle.Attribute("EdCessAccountId") != null)
                {
                    int creditBills = 0;
                    Int32.TryParse(headerDataXEle.Attribute("EdCessAccountId").Value, out creditBills);
                    _summaryData.CreditBill = creditBills;
                }


                if (headerDataXEle.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(headerDataXEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _summaryData.Inclusive = true;
                    }
                    else
                    {
                        _summaryData.Inclusive = false;
                    }
                }
               

                #region Curency Variables

                // The currency and the exchange-rate type are fetched from the database by id.
                // Each is then checked against its own lookup list.
                if (headerDataXEle.Attribute("CurrencyId") != null)
                    _headerData.Currency = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CurrencyId").Value), CurrencyList);

                if (headerDataXEle.Attribute("ExchangeRateTypeId") != null)
                    _headerData.ExchangeRateType = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExchangeRateTypeId").Value), ExchangeRateTypeList);

                if (headerDataXEle.Attribute("ExchangeRate") != null) _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);

                #endregion

                // The fetched agent is added to AgentList without a Contains check before the
                // lookup by id. This differs from the handling of ExecutiveList above.
                if (headerDataXEle.Attribute("AgentId") != null)
                {
                    CommonMstData agent = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AgentId").Value);
                    AgentList.Add(agent);
                    _headerData.Agent = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("AgentId").Value, AgentList);
                }
                if (headerDataXEle.Attribute("VoucherTypeId") != null)
                {
                    _headerData.VoucherType = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("VoucherTypeId").Value, VoucherTypeList);
                }
                if (headerDataXEle.Attribute("DivisionId") != null)
                {
                    _headerData.Division = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("DivisionId").Value, DivisionList);
                }

                // A positive TransporterId fills Transporter when the current menu is
                // StockInProcess and CashAccount otherwise. Zero or a missing attribute changes
                // neither field.
                if (headerDataXEle.Attribute("TransporterId") != null)
                {
                    if (Convert.ToInt64(headerDataXEle.Attribute("TransporterId").Value) > 0)
                    {
                        if (_menuItemId == Convert.ToInt32(MenuItemId.StockInProcess))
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
                    int discSplit = 0;
                    if (Int32.TryParse(headerDataXEle.Attribute("BeatId").Value, out discSplit))
                        _summaryData.ApplyTotalBillDisc = discSplit;
                }
                //For Ex-Sales Account
                if (headerDataXEle.Attribute("BEDAccountId") != null)
                {
                    // BEDAccountId also selects the ex-sales account, checked against
                    // ExSalesAccountList. Outside StockInProcess the same value was already stored
                    // in AmountReturn above.
                    CommonMstData exSalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BEDAccountId").Value);
                    _headerData.ExSalesAccount = lh.ValidateWithGivenIdAndList(exSalesAccount, ExSalesAccountList);
                }


                // DepartmentId is stored as the day-end transaction id for this view model.
                if (headerDataXEle.Attribute("DepartmentId") != null) _dayEndTransId = Convert.ToInt64(headerDataXEle.Attribute("DepartmentId").Value);

                // ProfitCentreId is stored in IsRefund as an int. Text that does not parse gives
                // 0.
                if (headerDataXEle.Attribute("ProfitCentreId") != null)
                {
                    int profitCenterId = 0;
                    Int32.TryParse(headerDataXEle.Attribute("ProfitCentreId").Value, out profitCenterId);
                    _summaryData.IsRefund = profitCenterId;
                }

                // Runs once per element, after all header fields from that element are set, and
                // receives the same element.
                FillESDResponseData(headerDataXEle);
            }
        }
    }
    #endregion

}
