/*
 * Copies header values from a voucher XML tree into this view model's _headerData and
 * _summaryData, plus the _dayEndTransId field. HeaderFillingValuesForMultipleCopyVNo goes two
 * levels below the root and acts only on elements named HeaderData. It reads their attributes one
 * by one, and for most id attributes it resolves them against lists this class holds (BranchList,
 * PartyList, TaxClassList and others) through lh helper calls. Nothing is cleared first, so any
 * field whose attribute is absent keeps its earlier value, and when there are several HeaderData
 * elements the last one wins for each field it sets.
 */
using System;
using System.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Xml.Linq;
using System.Data;
using TalleTor.DataModel;

namespace PrivoLia
{
    public partial class AccountingPOSViewModelNew
    {
        public void HeaderFillingValuesForMultipleCopyVNo(XElement headerXEle)
        {
            foreach (var ele in headerXEle.Elements())
            {

                // Elements().Elements() gives the grandchildren of each child of headerXEle, so a
                // HeaderData element directly under the root, or deeper than this, is never
                // visited.
                foreach (var headerDataXEle in ele.Elements().Elements())
                {
                    if (headerDataXEle.Name.ToString() == "HeaderData")
                    {
                       // BranchId, LocationId, AccountId, PriceListId and Remarks are read without
                       // a presence check, so each must be present: .Value on a missing attribute
                       // throws NullReferenceException and stops filling partway through.
                       var selectedBranchData = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                        // The branch id is looked up with GetMasterDataFromDataBaseUsingMstId, and
                        // that result is passed with BranchList to ValidateWithGivenIdAndList.
                        // Party, SalesAccount and ExSalesAccount follow the same two-step pattern
                        // with their own lists.
                        _headerData.Branch = lh.ValidateWithGivenIdAndList(selectedBranchData ,BranchList);
                        _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                        if (headerDataXEle.Attribute("BinId") != null)
                        {
                            _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                            // EditBinId keeps the Id of the bin object just resolved, not the raw
                            // attribute text.
                            _headerData.EditBinId = _headerData.StorageBin.Id;
                        }
                        if (headerDataXEle.Attribute("TransactedUser") != null)
                        {
                            _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                        }

                        if (headerDataXEle.Attribute("AreaId") != null)
                        {
                        }
                        if (headerDataXEle.Attribute("ProjectId") != null)
                        {
                            _headerData.Scheme = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ProjectId").Value, SchemesList);
                        } var selectedPatrtyData =  lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                        _headerData.Party = lh.ValidateWithGivenIdAndList(selectedPatrtyData , PartyList);

                        //For taking selected sales account id as contra account id only

                        if (headerDataXEle.Attribute("ContraAccountId") != null && Convert.ToInt64(headerDataXEle.Attribute("ContraAccountId").Value) > 0)
                        {
                            var selectedSalesAccountData =  lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                            _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(selectedSalesAccountData , SalesAccountList);
                        }

                        // EdCessAccountId is read twice: here as a barcode policy id, and again
                        // further down as the CreditBill integer.
                        if (headerDataXEle.Attribute("EdCessAccountId") != null)
                        {
                            // for loading the selected barcodepolicy 
                           var exsitingBarcodePolicyList =  BarCodePolicyList
                                .Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("EdCessAccountId").Value)))
                                .ToList<BarcodePolicyMstData>();
                           if (exsitingBarcodePolicyList != null && exsitingBarcodePolicyList.Count > 0)
                           {
                               // When several policies share the id, the first one in list order
                               // is taken. With no match, BarcodePolicyData keeps its earlier
                               // value.
                               _headerData.BarcodePolicyData = exsitingBarcodePolicyList[0];
                           }
                        }
                        // This if has no braces, so it guards only the Executive assignment. The
                        // TaxClassId check that follows runs whether or not ExecutiveId is
                        // present.
                        if (headerDataXEle.Attribute("ExecutiveId") != null)
                            _headerData.Executive = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ExecutiveId").Value, ExecutiveList);
                            if (headerDataXEle.Attribute("TaxClassId") != null)
                            {
                                // A TaxClassId of "0" leaves TaxClass as it was, and a positive id
                                // such as "12" is resolved against TaxClassList.
                                if (Convert.ToInt64(headerDataXEle.Attribute("TaxClassId").Value) > 0)
                                {
                                    _headerData.TaxClass = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("TaxClassId").Value ,TaxClassList);
                                    
                                }
                            }
                        
                       _headerData.PriceList = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("PriceListId").Value, PriceListList);
                        if (headerDataXEle.Attribute("SHEdCessAccountId") != null)
                            _headerData.DiscStructure = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("SHEdCessAccountId").Value ,DiscStructureList);
                         _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                         if (headerDataXEle.Attribute("PSUser") != null)
                             _headerData.PSUser = headerDataXEle.Attribute("PSUser").Value;
                         if (headerDataXEle.Attribute("MRVNoId") != null)
                         {
                             // MRVNoId feeds two fields: the raw string goes into MrVNo, and its
                             // numeric value drives CardChecked.
                             _headerData.MrVNo = headerDataXEle.Attribute("MRVNoId").Value;
                         }
                         if (headerDataXEle.Attribute("MRVNoId") != null)
                         {
                             // Convert.ToBoolean on an Int64 gives true for any non-zero value, so
                             // "0" gives false and "5" gives true. Non-numeric text throws
                             // FormatException after MrVNo has already been set.
                             _summaryData.CardChecked = Convert.ToBoolean(Convert.ToInt64(headerDataXEle.Attribute("MRVNoId").Value));
                         }
                     
                         if (headerDataXEle.Attribute("RefBillNo") != null) _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                         // Convert.ToDateTime parses with the current culture, so the same date
                         // string can read differently, or throw, on machines with other regional
                         // settings.
                         if (headerDataXEle.Attribute("RefBillDate") != null) _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                         if (headerDataXEle.Attribute("LRNo") != null) _headerData.LRNo = headerDataXEle.Attribute("LRNo").Value;
                         if (headerDataXEle.Attribute("LRDate") != null ) _headerData.LRDate = Convert.ToDateTime(headerDataXEle.Attribute("LRDate").Value);
                         if (headerDataXEle.Attribute("Broker") != null)
                         {
                             // The Broker text is stored both in Address1 and in Broker. Waybill
                             // and Vehicle are mirrored into Address2 and Address3 the same way.
                             _headerData.Address1 = headerDataXEle.Attribute("Broker").Value;
                             _headerData.Broker = _headerData.Address1;
                         }
                         if (headerDataXEle.Attribute("Waybill") != null)
                         {
                             _headerData.Address2 = headerDataXEle.Attribute("Waybill").Value;
                             _headerData.Waybill = _headerData.Address2;
                         }
                         if (headerDataXEle.Attribute("Vehicle") != null)
                         {
                             _headerData.Address3 = headerDataXEle.Attribute("Vehicle").Value;
                             _headerData.Vehicle = _headerData.Address3;
                         }
                         if (headerDataXEle.Attribute("Driver") != null)
                         {
                             _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                         }
                         if (headerDataXEle.Attribute("EdCessAccountId") != null)
                         {
                             int creditds = 0;
                             // The result of TryParse is ignored, and a failed parse sets creditds
                             // to 0, so "abc" gives CreditBill = 0 instead of keeping the old
                             // value.
                             int.TryParse(headerDataXEle.Attribute("EdCessAccountId").Value, out creditds);
                             _summaryData.CreditBill = creditds;
                         }
                         if (headerDataXEle.Attribute("OrderVNoId") != null)
                         {
                             // Any positive OrderVNoId, such as "7", sets Inclusive to true, while
                             // "0" or "-3" sets it to false. When the attribute is absent,
                             // Inclusive is left untouched.
                             if (Convert.ToInt64(headerDataXEle.Attribute("OrderVNoId").Value) > 0)
                             {
                                 _summaryData.Inclusive = true;
                             }
                             else
                             {
                                 _summaryData.Inclusive = false;
                             }
                         }
                         if (headerDataXEle.Attribute("CurrencyId") != null) _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);

                         if (headerDataXEle.Attribute("ExchangeRateTypeId") != null) _headerData.ExchangeRateType = lh.GetCommonMstData(headerDataXEle.Attribute("ExchangeRateTypeId").Value);
                         if (headerDataXEle.Attribute("ExchangeRate") != null) _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);
                         if (headerDataXEle.Attribute("AgentId") != null)
                             _headerData.Agent = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("AgentId").Value, AgentList);
                         if (headerDataXEle.Attribute("VoucherTypeId") != null)
                             _headerData.VoucherType = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("VoucherTypeId").Value, VoucherTypeList);
                         if (headerDataXEle.Attribute("DivisionId") != null)
                             _headerData.Division = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("DivisionId").Value, DivisionList);
                         if (headerDataXEle.Attribute("TransporterId") != null)
                         {
                             // As with TaxClassId, an id of zero or less skips the lookup, so
                             // Transporter keeps its earlier value.
                             if (Convert.ToInt64(headerDataXEle.Attribute("TransporterId").Value) > 0)
                             {
                                 _headerData.Transporter = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("TransporterId").Value ,TransporterList);
                                
                             }
                         }
                         if (headerDataXEle.Attribute("BeatId") != null)
                         {
                             int byaxor =0;
                             // Unlike CreditBill above, ApplyTotalBillDisc is assigned only when
                             // parsing succeeds, so "abc" leaves the previous value in place.
                             if (int.TryParse(headerDataXEle.Attribute("BeatId").Value, out byaxor))
                                  _summaryData.ApplyTotalBillDisc = byaxor;
                         }
                         if (headerDataXEle.Attribute("BEDAccountId") != null)
                         {
                            var existingBEDAccountData = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BEDAccountId").Value);
                            // The ExSalesAccount lookup runs only when
                            // GetMasterDataFromDataBaseUsingMstId returns an object whose Id is
                            // positive.
                            if (existingBEDAccountData != null && existingBEDAccountData.Id > 0)
                                 {
                                     _headerData.ExSalesAccount = lh.ValidateWithGivenIdAndList(existingBEDAccountData ,SalesAccountList);
                                 }
                         }
                         // The DepartmentId value is stored in the class field _dayEndTransId
                         // rather than in _headerData. Non-numeric text throws FormatException.
                         if (headerDataXEle.Attribute("DepartmentId") != null) _dayEndTransId = Convert.ToInt64(headerDataXEle.Attribute("DepartmentId").Value);
                         if (headerDataXEle.Attribute("ProfitCentreId") != null)
                         {
                             int expgb = 0;
                             // As with CreditBill, a failed parse leaves expgb at 0, so IsRefund
                             // becomes 0 for any non-integer text.
                             int.TryParse(headerDataXEle.Attribute("ProfitCentreId").Value, out expgb);
                             _summaryData.IsRefund = expgb;
                         }
                        

                    }
                }
            }
        }
        
    }
}
