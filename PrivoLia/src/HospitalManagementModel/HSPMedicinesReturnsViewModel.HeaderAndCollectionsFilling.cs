/*
 * Fills the view model's header state from an XML element when a medicines-return transaction is
 * loaded, either for editing or as the starting values of a new one. HeaderFillingValues walks
 * each child element, reads its attributes and turns master-data ids into objects through lh,
 * writing mostly into _headerData and once into _footerData. CollectionsFillingValues makes a
 * smaller pass for customer and mobile number. Attributes read without a null check must be
 * present, or .Value on the missing attribute throws NullReferenceException; the optional ones are
 * guarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using System.Data;


namespace PrivoLia.HospitalManagementModel
{
     public partial class HSPMedicinesReturnsViewModel
    {
        // FOR EDIT LOAD
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Each child element is processed in turn, so with several children the values of the
            // last one win for every field they share.
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // In edit mode the stored TransId and Date are kept. Otherwise _transId becomes 0
                // and Date the current time, while every other value below is still copied from
                // the XML.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }
                if (headerDataXEle.Attribute("BEDAccountId") != null)
                {

                    // Convert.ToInt32 throws FormatException on non-numeric text and
                    // OverflowException outside the int range.
                    _headerData.RB = Convert.ToInt32(headerDataXEle.Attribute("BEDAccountId").Value);
                }

                // The branch is fetched by id and then checked against BranchList through
                // ValidateWithGivenIdAndList. Party, ContraAccount and the four tax accounts use
                // the same two-step lookup with their own lists.
                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value), BranchList);
                _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value), PartyList);
                // DueDate is required and parsed with the current culture's date format, as are
                // the other Convert.ToDateTime calls here.
                _headerData.DueDate = Convert.ToDateTime(headerDataXEle.Attribute("DueDate").Value);
              // WarehouseId is read twice: here it sets DamagedBin, and further down it also sets
              // AgainstTransId.
              if (headerDataXEle.Attribute("WarehouseId") != null)
                    {
                        _headerData.DamagedBin = lh.GetCommonMstData(headerDataXEle.Attribute("WarehouseId").Value);
                    }

                // ContraAccountId is required. Its numeric value only decides below whether the
                // contra account lookup runs at all.
                Int64 contraaccId = Convert.ToInt64(headerDataXEle.Attribute("ContraAccountId").Value);
                // The id is tested as Int64 but stored as Int32. For example, 3000000000 passes
                // the > 0 test and then makes Convert.ToInt32 throw OverflowException. A value of
                // 0 or an absent attribute leaves AmountReturn unchanged.
                if (headerDataXEle.Attribute("ProfitCentreId") != null && Convert.ToInt64(headerDataXEle.Attribute("ProfitCentreId").Value) > 0)
                    _footerData.AmountReturn = Convert.ToInt32(headerDataXEle.Attribute("ProfitCentreId").Value);

              

                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }
             
                // With an id of 0 or less, ContraAccount keeps whatever value it already had.
                if (contraaccId > 0)
                {
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value), ContraAccountList);
                }
                
                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                    // EditBinId records the loaded bin's id right after the lookup.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }

                if (headerDataXEle.Attribute("ProjectId") != null)
                {
                    _headerData.ReserveBin = lh.GetCommonMstData(headerDataXEle.Attribute("ProjectId").Value);
                }

                if (headerDataXEle.Attribute("AreaId") != null)
                {
                    // The same flag feeds both properties. For example, "1" gives 1 and then true,
                    // "0" gives false, and any other non-zero integer also gives true.
                    _headerData.AVDB = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("AreaId").Value));
                    _headerData.AgainstInvNo = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("AreaId").Value));
                }

                if (headerDataXEle.Attribute("BeatId") != null)
                {
                    _headerData.InPatientTransId = Convert.ToInt64(headerDataXEle.Attribute("BeatId").Value);
                }


                if (headerDataXEle.Attribute("ServiceTaxAccountId") != null)
                {
                    // All four tax-related accounts are checked against TaxClassList and not
                    // against an account list.
                    _headerData.STAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ServiceTaxAccountId").Value), TaxClassList);
                }
                if (headerDataXEle.Attribute("VATAccountId") != null)
                {
                    _headerData.VATAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VATAccountId").Value), TaxClassList);
                }
                if (headerDataXEle.Attribute("CSTAccountId") != null)
                {
                    _headerData.CSTAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CSTAccountId").Value), TaxClassList);
                }
                if (headerDataXEle.Attribute("RoundoffAccountId") != null)
                {
                    _headerData.RoundoffAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("RoundoffAccountId").Value), TaxClassList);
                }
                
                if (headerDataXEle.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(headerDataXEle.Attribute("TaxClassId").Value);
                }
                if (headerDataXEle.Attribute("TaxTypeId") != null)
                {
                    _headerData.TaxType = lh.GetCommonMstData(headerDataXEle.Attribute("TaxTypeId").Value);
                }
                
                // PriceListId, TransporterId, VoucherTypeId, ExecutiveId and RouteId carry no null
                // check, so the header must contain them.
                _headerData.PriceList = lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);
                if (headerDataXEle.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstData(headerDataXEle.Attribute("AgentId").Value);
                }
                _headerData.Transporter = lh.GetCommonMstData(headerDataXEle.Attribute("TransporterId").Value);
                _headerData.BaseData = lh.GetCommonMstData(headerDataXEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);
               if (headerDataXEle.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.GetCommonMstData(headerDataXEle.Attribute("CostCentreId").Value);
                _headerData.TransitBin = lh.GetCommonMstData(headerDataXEle.Attribute("RouteId").Value);
                if (headerDataXEle.Attribute("DivisionId") != null)
                    _headerData.Division = lh.GetCommonMstData(headerDataXEle.Attribute("DivisionId").Value);
                if (headerDataXEle.Attribute("SHEdCessAccountId") != null)
                    _headerData.DiscStructure = lh.GetCommonMstData(headerDataXEle.Attribute("SHEdCessAccountId").Value);
                // RefBillNo and RefBillDate are required. The number is kept as raw text.
                _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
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
                    // A positive id sets Inclusive to true, and 0 or a negative id sets it to
                    // false. An absent attribute leaves Inclusive as it was.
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

                
                // Remarks, CurrencyId, ExchangeRateTypeId and ExchangeRate are required.
                // ExchangeRate is parsed with the current culture's number format.
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(headerDataXEle.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);

                if (headerDataXEle.Attribute("MRVNoId") != null)
                {
                    int tempint = 0;
                    // "12" sets CRS to 12. Text that does not parse, such as "A-12", leaves CRS
                    // unchanged, while MrVNo still receives the raw text on the next line.
                    if (int.TryParse(headerDataXEle.Attribute("MRVNoId").Value, out tempint)) _headerData.CRS = tempint;
                    _headerData.MrVNo = headerDataXEle.Attribute("MRVNoId").Value;
                }

                if (headerDataXEle.Attribute("WarehouseId") != null)
                {
                    _headerData.AgainstTransId = Convert.ToInt64(headerDataXEle.Attribute("WarehouseId").Value);
                }
                    

                if (headerDataXEle.Attribute("EdCessAccountId") != null)
                {
                    // The attribute is converted inside the lambda, once for each policy compared.
                    // A non-numeric value therefore throws only when BarCodePolicyList has items.
                    // ToList never returns null, so only the count check matters.
                    List<BarcodePolicyMstData> lst =
                      BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("EdCessAccountId").Value))).ToList();
                    if (lst != null && lst.Count > 0)
                    {
                        // When several policies share the id, the first in list order is used.
                        // When none match, BarcodePolicyData keeps its earlier value.
                        _headerData.BarcodePolicyData = lst[0];
                    }
                }

                
                
                if (headerDataXEle.Attribute("DepartmentId") != null)
                {
                    // Convert.ToInt32 throws on non-numeric or out-of-range text.
                    _headerData.DNPS = Convert.ToInt32(headerDataXEle.Attribute("DepartmentId").Value);
                }
            }
        }
        /// <summary>
        /// Loops over the same kind of header element as HeaderFillingValues. In edit mode it sets
        /// only _transId and leaves Date untouched. Customer and MobileNo are copied only when
        /// present, and otherwise keep their earlier values, so calling this after
        /// HeaderFillingValues does not clear fields that are absent here.
        /// </summary>
        public void CollectionsFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                    // A new transaction gets the current time here too, so calling this method
                    // after HeaderFillingValues in non-edit mode overwrites the date set there.
                    _headerData.Date = System.DateTime.Now;
                }

                if (headerDataXEle.Attribute("Customer") != null)
                {
                    _headerData.Customer = headerDataXEle.Attribute("Customer").Value;
                }
                if (headerDataXEle.Attribute("MobileNo") != null)
                {
                    _headerData.MobileNo = headerDataXEle.Attribute("MobileNo").Value;
                }
            }
        }

    }
}
