/*
 * Copies attribute values from the child elements of a header XML element into the view model's
 * header state (_headerData, _otherCostsHeaderData and _chargesDeductionHeaderData). Each method
 * loops over every child element and writes into the same fields, so with several children the
 * last child that carries a given attribute wins. Optional attributes are skipped when absent,
 * which leaves whatever value the field held before. For attributes that carry ids, the id string
 * is passed to lh, and for party, branch and contra account the result is also passed through
 * lh.ValidateWithGivenIdAndList with the matching list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using BrivaVio;
using PrivoLia.TransactionsModel;
using System.Windows;
using System.Xml.Linq;
using System.Xml.XPath;
using TalleTor.DataModel;


namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {


        


        /// <summary>
        /// Fills _headerData from every child of headerXEle; editMode decides whether the
        /// transaction id and date come from the XML or are reset for a new entry.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    // TransId and Date are read without a null check, so in edit mode each child
                    // must carry both or Attribute(...).Value throws NullReferenceException;
                    // Convert.ToDateTime parses with the current culture.
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);

                        _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    // Outside edit mode any TransId or Date in the XML is ignored, giving a
                    // transaction id of 0 and the current local time.
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                if (headerDataXEle.Attribute("BranchId") != null)
                {
                    // The branch id goes through lh and then through ValidateWithGivenIdAndList
                    // against BranchList; FromBranchId and TaxTypeId later use the same two-step
                    // pattern.
                    CommonMstData tmpBranch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                   _headerData.Branch = lh.ValidateWithGivenIdAndList(tmpBranch, BranchList);    
                }

                if (headerDataXEle.Attribute("LocationId") != null)
                {
                    // LocationId is read twice: here it fills Location, and further down the same
                    // value fills TransitLocation.
                    _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                }
                if (headerDataXEle.Attribute("WarehouseId") != null)
                {
                    _headerData.COTQ = Convert.ToInt32(headerDataXEle.Attribute("WarehouseId").Value);
                }

                if (headerDataXEle.Attribute("AreaId") != null)
                {
                    // The attribute must be an integer string; "0" gives false and any other
                    // integer, such as "1" or "2", gives true, while "true" throws FormatException
                    // in Convert.ToInt32.
                    _headerData.AgainstInvNo = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("AreaId").Value));
                }

                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = (headerDataXEle.Attribute("TransactedUser").Value);
                }

                // AccountId has no presence check, so every child element must carry it.
                CommonMstData tmpCM = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(tmpCM, PartyList);

                if (headerDataXEle.Attribute("CurrencyId") != null)
                {
                    _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);
                }
                if (headerDataXEle.Attribute("ExchangeRateTypeId") != null)
                {
                    _headerData.ExchangeRateType = lh.GetCommonMstData(headerDataXEle.Attribute("ExchangeRateTypeId").Value);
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
                    CommonMstData tmpConCm = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(tmpConCm, ContraAccountList);
                }

                if (headerDataXEle.Attribute("ServiceTaxAccountId") != null)
                {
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
                    _headerData.TaxClass = lh.GetCommonMstData(headerDataXEle.Attribute("TaxClassId").Value);

                if (headerDataXEle.Attribute("PriceListId") != null)
                    _headerData.PriceList = lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);

                if (headerDataXEle.Attribute("VoucherTypeId") != null)
                    _headerData.VoucherType = lh.GetCommonMstData(headerDataXEle.Attribute("VoucherTypeId").Value);

                if (headerDataXEle.Attribute("ExecutiveId") != null)
                    _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);

                if (headerDataXEle.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.GetCommonMstData(headerDataXEle.Attribute("CostCentreId").Value);

                if (headerDataXEle.Attribute("BEDAccountId") != null)
                {
                    // The attribute is converted inside the lambda, once per list item; an empty
                    // BarCodePolicyList means the conversion never runs. When several policies
                    // share the id only the first is used, and when none matches BarcodePolicyData
                    // keeps its previous value.
                    List<BarcodePolicyMstData> tmpBarData = BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BEDAccountId").Value))).ToList();
                    if (tmpBarData != null && tmpBarData.Count > 0)
                    {
                        _headerData.BarcodePolicyData = tmpBarData[0];
                    }
                }

                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                    // EditBinId is taken from the Id of the StorageBin just assigned, so the two
                    // stay in step whenever BinId is present.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }

                if (headerDataXEle.Attribute("FromBranchId") != null)
                {
                    CommonMstData tmpFBranch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("FromBranchId").Value);
                    // FromBranch set here is overwritten below when TaxTypeId is also present,
                    // because that block runs later in the loop body.
                    _headerData.FromBranch = lh.ValidateWithGivenIdAndList(tmpFBranch, BranchList);
                }

                if (headerDataXEle.Attribute("LocationId") != null)
                {
                    _headerData.TransitLocation = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                }

                if (headerDataXEle.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstData(headerDataXEle.Attribute("AgentId").Value);
                }
                if (headerDataXEle.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.GetCommonMstData(headerDataXEle.Attribute("TransporterId").Value);
                }
                if (headerDataXEle.Attribute("RouteId") != null)
                {
                    _headerData.TransitBin = lh.GetCommonMstData(headerDataXEle.Attribute("RouteId").Value);
                }
                if (headerDataXEle.Attribute("TaxTypeId") != null)
                {
                    // The single TaxTypeId value feeds two fields: ToBranch is checked against
                    // ToBranchList and FromBranch against BranchList, each with a separate lh
                    // lookup.
                    CommonMstData ToBrnchCMData = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TaxTypeId").Value);
                    _headerData.ToBranch = lh.ValidateWithGivenIdAndList(ToBrnchCMData, ToBranchList);

                    CommonMstData FromBrnchCMData = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TaxTypeId").Value);
                    _headerData.FromBranch = lh.ValidateWithGivenIdAndList(FromBrnchCMData, BranchList);
                }
                if (headerDataXEle.Attribute("OrderVNoId") != null)
                {
                    // A positive value gives Inclusive true; for example "5" gives true, while "0"
                    // or "-3" gives false. A non-numeric value throws FormatException.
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
                    _headerData.Broker = (headerDataXEle.Attribute("Broker").Value);
                }
                if (headerDataXEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = (headerDataXEle.Attribute("Waybill").Value);
                }
                if (headerDataXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = (headerDataXEle.Attribute("Vehicle").Value);
                }

                if (headerDataXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = (headerDataXEle.Attribute("Driver").Value);
                }

                // Remarks is also read without a presence check, so a child without it throws
                // NullReferenceException.
                _headerData.Remarks = (headerDataXEle.Attribute("Remarks").Value);

                if (headerDataXEle.Attribute("MRVNoId") != null)
                {
                    _headerData.MrVNo = (headerDataXEle.Attribute("MRVNoId").Value);
                }

                if (headerDataXEle.Attribute("PendingSetoffValue") != null)
                {
                    _headerData.ValidPendingSetoffValue = Convert.ToDecimal(headerDataXEle.Attribute("PendingSetoffValue").Value);
                }
                if (headerDataXEle.Attribute("ProfitCentreId") != null)
                {
                    int balIntValue = 0;
                    // TryParse guards the conversion, so a value such as "abc" or an empty string
                    // leaves NonInventory unchanged instead of throwing.
                    if (int.TryParse(headerDataXEle.Attribute("ProfitCentreId").Value, out balIntValue))
                        _headerData.NonInventory = Convert.ToInt32(headerDataXEle.Attribute("ProfitCentreId").Value);
                }

                if (headerDataXEle.Attribute("DepartmentId") != null)
                {
                    // Only positive values set FCForm to 1; zero or a negative value leaves FCForm
                    // as it was rather than resetting it to 0.
                    if (Convert.ToInt64(headerDataXEle.Attribute("DepartmentId").Value) > 0)
                    {
                        _headerData.FCForm = 1;
                    }
                }

                if (headerDataXEle.Attribute("DivisionId") != null)
                {
                    _headerData.AMLTSR = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("DivisionId").Value));
                }

                if (headerDataXEle.Attribute("ProjectId") != null)
                {
                    _headerData.SMarkUp = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("ProjectId").Value));
                }
                // Uses DueDate and Date as they stand after this element, including values left
                // from earlier calls when DueDate was absent. Convert.ToInt32 rounds half to even:
                // a gap of 10.5 days gives 10, and 11.5 days gives 12.
                _headerData.PartyCreditDays = Convert.ToInt32((_headerData.DueDate - _headerData.Date).TotalDays);
            }
        }

        /// <summary>
        /// Maps the info attributes Name, Address1, Address2 and Address3 onto Info1 to Info4 in
        /// that order, and Occupation onto CostingExchangeRate; absent attributes leave their
        /// fields untouched.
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
                    // An empty Occupation string keeps the default of 1. A non-empty value goes to
                    // Decimal.TryParse, which sets the result to 0 when parsing fails, so "abc"
                    // stores 0 while "1.25" stores 1.25 under a culture that uses a dot as the
                    // decimal separator.
                    Decimal costingExchangeRate = 1;
                    if (!string.IsNullOrEmpty(infoHeaderDataXEle.Attribute("Occupation").Value))
                    {
                        Decimal.TryParse(infoHeaderDataXEle.Attribute("Occupation").Value, out costingExchangeRate);
                    }

                    _headerData.CostingExchangeRate = costingExchangeRate;
                }
            }
        }

        /// <summary>
        /// Reads four required integer attributes from each child into the by-value and by-quantity
        /// settings of the other-costs and charges-deduction headers. If any attribute is missing,
        /// a NullReferenceException is thrown, and a non-integer value throws FormatException.
        /// </summary>
        public void AddToCostValuesFilling(XElement headerXEle)
        {
            foreach (XElement addToCoatHeaderDataXEle in headerXEle.Elements())
            {
                _otherCostsHeaderData.ByValue = Convert.ToInt32(addToCoatHeaderDataXEle.Attribute("OCByValue").Value);
                _otherCostsHeaderData.ByQty = Convert.ToInt32(addToCoatHeaderDataXEle.Attribute("OCByQty").Value);
                _chargesDeductionHeaderData.ByValue = Convert.ToInt32(addToCoatHeaderDataXEle.Attribute("CDByValue").Value);
                _chargesDeductionHeaderData.ByQty = Convert.ToInt32(addToCoatHeaderDataXEle.Attribute("CDByQty").Value);
            }
        }
    }

}
