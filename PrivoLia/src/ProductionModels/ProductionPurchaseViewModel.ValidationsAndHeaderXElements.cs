/*
 * Validates a production purchase's body rows and header, loads the party list for the header, and
 * turns the view model's header, footer, body and other-cost data into XElement fragments. The
 * members work on shared instance state (_headerData, _footerData, _bodyDataSource,
 * _otherCostsDataSource) rather than on parameters. _menuItemId and _transId stamp each child
 * element that is built. The row builders and the vendor check walk their lists but leave out the
 * final item, so row numbers run from 1 to Count minus 1. The three header builders emit one
 * HeaderData element under Header with the same attribute names, and each fills some of those
 * names from different header fields or with 0.
 */
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionPurchaseViewModel
    {
        #region Validations

        /// <summary>
        /// If 
        /// true =will allow
        /// false = stop the save operation.
        /// </summary>
        public bool DoBodyTransactionValidationForPrefferedVendor()
        {
            // Stays false unless at least one checked row passes. An empty list, a single-row
            // list, or a list whose checked rows all lack a Product therefore gives false.
            bool res = false;

            if (_bodyDataSource.Count > 0)
            {
                // Counts rows as they are visited, so the comparison below can leave out the last
                // item in the list.
                int forLoopCounter = 0;
                foreach (ProductioPurchaseBodyData xx in _bodyDataSource)
                {
                    forLoopCounter++;
                    // Only rows before the last one are checked. With 3 rows, the counter is 1 and
                    // 2 for the first two, which pass; it is 3 for the last, which fails 3 < 3 and
                    // is skipped.
                    if (forLoopCounter < _bodyDataSource.Count)
                    {
                        // A row with no Product is passed over: it neither fails the check nor
                        // sets the result to true.
                        if (xx.Product != null)
                        {
                            // A row that has a Product must carry a positive product Id and a
                            // non-zero category Id; otherwise the else branch ends the whole check
                            // with false.
                            if (xx.Product.Id > 0 && xx.ProCategory.Id != 0)
                            {
                                // The row's own vendor list must hold at least one entry. The
                                // first qualifying product with no vendors returns false, whatever
                                // the later rows hold.
                                if (xx._vendorDataSource.Count > 0)
                                {
                                    res = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            // Reached only when no row failed. For rows [product 5 with 2 vendors, null product,
            // last row], row 1 sets true, row 2 is passed over and the last is skipped, giving
            // true.
            return res;
        }

        public bool DoHeaderTransactionValidationForOpening()
        {
            // Starts false, so any failed condition below leaves the header rejected.
            bool res = false;

            // Requires a non-empty date string and positive Ids on both the branch and the
            // DiffermentAccount before the duty total is looked at.
            if (String.IsNullOrEmpty(_headerData.DateAsString) == false &&
                _headerData.Branch.Id > 0  && _headerData.DiffermentAccount.Id > 0 )
            {
                // The four duty amounts are summed rather than checked one by one. BED 100 with
                // the rest 0 gives 100 and passes, while BED 50 with EdCess -50 sums to 0 and
                // fails.
                if ((_headerData.BED + _headerData.EdCess + _headerData.SHEdCess + _headerData.AddlDuty) > 0)
                {
                    res = true;
                }
            }

            return res;
        }

        #endregion Validations

        #region getData

        public List<PartyMstData> GetPartyListBasedOnBranch()
        {
            // Serves as the accumulator that the else path appends to; the supplier path replaces
            // it outright.
            List<PartyMstData> _partyDataSource = new List<PartyMstData>();

            // The user option chooses between a single lookup for the Supplier type and one lookup
            // per type Id in PartiesGroup.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase==true)
            {
                _partyDataSource = lh.GetTop50PartyMstDataList(LandevelEnums.MstTypeId.Supplier);
                // When financial accounts are branch-wise, the list is narrowed to parties whose
                // ApplicableBranchesDataSource names the header branch.
                if (LoginUserOptions.EnableBranchWiseFinancialAccounts == true)
                {
                    if (_headerData.Branch != null && _headerData.Branch.Id > 0)
                    {
                        // Keeps a party if any of its applicable branch entries has the header
                        // branch's Id. A party with an empty applicable list is dropped.
                        _partyDataSource = _partyDataSource.Where(x => x.ApplicableBranchesDataSource.Where(y => y.Branch.Id.Equals(_headerData.Branch.Id)).Count() > 0).ToList();
                    }
                    else
                    {
                        // With no branch chosen, or a branch Id of 0 or less, no party qualifies,
                        // so the list is emptied rather than left unfiltered.
                        _partyDataSource = new List<PartyMstData>();
                    }
                }
            }
            else
            {
                // Results for each type Id are appended in PartiesGroup order with no
                // de-duplication, so a party returned for two type Ids appears twice.
                foreach (int y in new MstTypeGroup().PartiesGroup)
                {
                    _partyDataSource.AddRange(lh.GetTop50PartyMstDataList(y));
                }
                // Applies the same branch filter as the supplier path, here to the combined list.
                if (LoginUserOptions.EnableBranchWiseFinancialAccounts == true)
                {
                    if (_headerData.Branch != null && _headerData.Branch.Id > 0)
                    {
                        _partyDataSource = _partyDataSource.Where(x => x.ApplicableBranchesDataSource.Where(y => y.Branch.Id.Equals(_headerData.Branch.Id)).Count() > 0).ToList();
                    }
                    else
                    {
                        _partyDataSource = new List<PartyMstData>();
                    }
                }
            }

            return _partyDataSource;
        }

        #endregion getData

        #region db_items

        #region common_functions

        public XElement GetOtherCostsXElement()
        {
            // The wrapper is returned even when no row qualifies, so an empty or one-item cost
            // list yields an empty OtherCosts element.
            XElement _bodyDataNode = new XElement("OtherCosts");

            // This 1-based counter both decides which item is skipped and becomes the RNo written
            // for each row.
            int runningRowNo = 0;
            foreach (OtherCostsData x in _otherCostsDataSource)
            {
                runningRowNo++;
                // With 4 cost rows, RNo 1 to 3 are written and the fourth item is left out.
                if (runningRowNo < _otherCostsDataSource.Count)
                {
                    // The account and the executive are written by Id and the amounts as held.
                    // LineInfo must not be null, because XAttribute rejects a null value.
                    XElement _xeleOtherCostsData = new XElement("OtherCostsData",
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", runningRowNo),
                     new XAttribute("AccountId", x.Account.Id),
                     new XAttribute("Amount", x.Amount),
                     new XAttribute("AmountInCC", x.AmountInCC),
                      new XAttribute("ExecutiveId", x.Executive.Id),
                       new XAttribute("LineInfo", x.LineInfo)
                    );
                    _bodyDataNode.Add(_xeleOtherCostsData);
                }
            }

            return _bodyDataNode;
        }

        public XElement GetSummaryDataXElement()
        {
            // Unlike the row builders, this emits exactly one SummaryData child, taken from the
            // footer totals.
            XElement _bodyDataNode = new XElement("Summary");

            // AddlDisc and AddlVAT are written as 0 whatever the footer holds. Some names differ
            // from their source fields (ServiceTax from ST, Payment from Payments, TDS from
            // TDSAmounttoDeduct), so readers must go by the attribute names.
            XElement _xeleSummaryData = new XElement("SummaryData",
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("Qty", _footerData.Qty),
                     new XAttribute("QtyInBase", _footerData.QtyInBase),
                     new XAttribute("Gross", _footerData.Gross),
                     new XAttribute("Disc", _footerData.Disc),
                     new XAttribute("AddlDisc", 0),
                     new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc),
                     new XAttribute("AssVal", _footerData.AssVal),
                     new XAttribute("ServiceTax", _footerData.ST),

                     new XAttribute("BED", _footerData.BED),
                     new XAttribute("EdCess", _footerData.EdCess),
                     new XAttribute("SHEdCess", _footerData.SHEdCess),

                     new XAttribute("CST", _footerData.CST),
                     new XAttribute("VAT", _footerData.VAT),
                     new XAttribute("AddlVAT", 0),
                     new XAttribute("Net", _footerData.Net),
                     new XAttribute("Charges", _footerData.Charges),
                     new XAttribute("Deductions", _footerData.Deductions),

                     new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                     new XAttribute("Roundoff", _footerData.Roundoff),

                     new XAttribute("BillValue", _footerData.BillValue),
                     new XAttribute("Adjusted", _footerData.Adjusted),
                     new XAttribute("Payment", _footerData.Payments),
                     new XAttribute("Balance", _footerData.Balance),
                     new XAttribute("BillDiscRate", _footerData.BillDiscRate),
                     new XAttribute("BillDisc", _footerData.BillDisc),
                     new XAttribute("TDS", _footerData.TDSAmounttoDeduct),
                    new XAttribute("OtherCosts", _footerData.OtherCosts)
                     );
            _bodyDataNode.Add(_xeleSummaryData);

            return _bodyDataNode;
        }

        /// <summary>
        /// Builds the same HeaderData shape as GetHeaderDataXElement, but writes 0 for
        /// ProfitCentreId and BEDAccountId and fills the Broker attribute from EnquiryNo.
        /// </summary>
        public XElement GetHeaderDataXElementForEnquires()
        {
            XElement _headerDataNode = new XElement("Header");

            // Several attribute names carry other header fields: RouteId takes TransitBin,
            // OrderVNoId takes Inclusive passed through Convert.ToInt32, and MRVNoId takes
            // ManualTaxes. DepartmentId through BeatId are fixed at 0.
            XElement _xeleHeaderData = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsString),
                    new XAttribute("DueDate", _headerData.DueDateAsString),
                    new XAttribute("BranchId", _headerData.Branch.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", _headerData.Party.Id),

                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                    new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                    new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),

                    new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", _headerData.Agent.Id),
                    new XAttribute("TransporterId", _headerData.Transporter.Id),
                    new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),

                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),

                    new XAttribute("RouteId", _headerData.TransitBin.Id),
                    new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                    new XAttribute("MRVNoId", _headerData.ManualTaxes),
                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", _headerData.LRNo),
                    new XAttribute("LRDate", _headerData.LRDateAsString),
                    new XAttribute("Remarks", _headerData.Remarks),

                    new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                    new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                    new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),

                    new XAttribute("Broker", _headerData.EnquiryNo),
                    new XAttribute("Waybill", _headerData.Waybill),
                    new XAttribute("Vehicle", _headerData.Vehicle),
                    new XAttribute("Driver", _headerData.Driver),

                    new XAttribute("CurrencyId", _headerData.Currency.Id),  
                    new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                    new XAttribute("ExchangeRate", _headerData.ExchangeRate),

                    new  XAttribute("BinId", _headerData.StorageBin.Id),

                    new  XAttribute("BRSStatus", string.Empty),
                    new  XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
            // Header holds exactly one HeaderData child. BRSStatus is always empty and
            // BRSClearDate comes from the session default, not from the header.
            _headerDataNode.Add(_xeleHeaderData);

            return _headerDataNode;
        }

        /// <summary>
        /// Compared with the enquiry form, this writes FCForm converted to an integer as
        /// ProfitCentreId, DiffermentAccount as BEDAccountId, and the Broker field as Broker.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement _headerDataNode = new XElement("Header");

            // Each Id is read straight off its header object with no null check here, so the
            // header lookups are expected to be filled in before this runs.
            XElement _xeleHeaderData = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsString),
                    new XAttribute("DueDate", _headerData.DueDateAsString),
                    new XAttribute("BranchId", _headerData.Branch.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", _headerData.Party.Id),

                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                    new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                    new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),

                    new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", _headerData.Agent.Id),
                    new XAttribute("TransporterId", _headerData.Transporter.Id),
                    new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),

                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", Convert.ToInt32(_headerData.FCForm)),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),

                    new XAttribute("RouteId", _headerData.TransitBin.Id),
                    new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                    new XAttribute("MRVNoId", _headerData.ManualTaxes),
                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", _headerData.LRNo),
                    new XAttribute("LRDate", _headerData.LRDateAsString),
                    new XAttribute("Remarks", _headerData.Remarks),

                    new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                    new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                    new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                    new XAttribute("BEDAccountId", _headerData.DiffermentAccount.Id),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),

                    new XAttribute("Broker", _headerData.Broker),
                    new XAttribute("Waybill", _headerData.Waybill),
                    new XAttribute("Vehicle", _headerData.Vehicle),
                    new XAttribute("Driver", _headerData.Driver),

                     new XAttribute("CurrencyId", _headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                    new XAttribute("ExchangeRate", _headerData.ExchangeRate),

                    new XAttribute("BinId", _headerData.StorageBin.Id),

                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
            _headerDataNode.Add(_xeleHeaderData);

            return _headerDataNode;
        }

        /// <summary>
        /// Reuses the header attribute names to carry discount parties. TransporterId takes
        /// QtyDiscParty, and ProfitCentreId, CostCentreId, AreaId, BeatId and RouteId take the
        /// MouQtrly, MouYearly, ULB, Regional and Special party Ids in that order.
        /// </summary>
        public XElement GetHeaderDataXElementForAdditionalDisc()
        {
            XElement _headerDataNode = new XElement("Header");

            // CSTAccountId through SHEdCessAccountId carry the Monthly, Quaterly, Yearly,
            // LoyaltyBonus, AddTrade and Other party Ids. The VAT, roundoff, tax type, price list,
            // agent, voucher type, OrderVNoId and MRVNoId slots are fixed at 0.
            XElement _xeleHeaderData = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsString),
                    new XAttribute("DueDate", _headerData.DueDateAsString),
                    new XAttribute("BranchId", _headerData.Branch.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", _headerData.Party.Id),

                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                    new XAttribute("VATAccountId", 0),
                    new XAttribute("RoundoffAccountId", 0),

                    new XAttribute("TaxTypeId", 0),
                    new XAttribute("PriceListId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", _headerData.QtyDiscParty.Id),
                    new XAttribute("VoucherTypeId", 0),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),

                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", _headerData.MouQtrlyParty.Id),
                    new XAttribute("CostCentreId", _headerData.MouYearlyParty.Id),
                    new XAttribute("AreaId", _headerData.ULBParty.Id),
                    new XAttribute("BeatId", _headerData.RegionalParty.Id),

                    new XAttribute("RouteId", _headerData.SpecialParty.Id),
                    new XAttribute("OrderVNoId", 0),
                    new XAttribute("MRVNoId", 0),
                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", _headerData.LRNo),
                    new XAttribute("LRDate", _headerData.LRDateAsString),
                    new XAttribute("Remarks", _headerData.Remarks),

                    new XAttribute("CSTAccountId", _headerData.MonthlyParty.Id),
                     new XAttribute("TaxClassId", _headerData.QuaterlyParty.Id),
                    new XAttribute("ServiceTaxAccountId", _headerData.YearlyParty.Id),
                    new XAttribute("BEDAccountId", _headerData.LoyaltyBonusParty.Id),
                    new XAttribute("EdCessAccountId", _headerData.AddTradeParty.Id),
                    new XAttribute("SHEdCessAccountId", _headerData.OtherParty.Id),

                    new XAttribute("Broker", _headerData.Broker),
                    new XAttribute("Waybill", _headerData.Waybill),
                    new XAttribute("Vehicle", _headerData.Vehicle),
                    new XAttribute("Driver", _headerData.Driver),

                     new XAttribute("CurrencyId", _headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                    new XAttribute("ExchangeRate", _headerData.ExchangeRate),

                    new XAttribute("BinId", _headerData.StorageBin.Id),

                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
            _headerDataNode.Add(_xeleHeaderData);

            return _headerDataNode;
        }

        public XElement GetAcceptedRejectedInfoDataXElement()
        {
            // Matches body rows by RNo: like GetOtherCostsXElement, it numbers from 1 and leaves
            // out the last body row.
            XElement _bodyDataNode = new XElement("AcceptedRejectedInfo");

            int runningRowNo = 0;
            foreach (ProductioPurchaseBodyData x in _bodyDataSource)
            {
                runningRowNo++;
                // With 3 body rows, entries with RNo 1 and 2 are written and the third row gets
                // none.
                if (runningRowNo < _bodyDataSource.Count)
                {
                    // The accepted and rejected bins come from the header, so every row carries
                    // the same two bin Ids; only the quantities vary by row.
                    XElement _xeleAcceptedRejectedInfoData = new XElement("AcceptedRejectedInfoData",
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", runningRowNo),
                     new XAttribute("AcceptedBinId", _headerData.AcceptedBin.Id),
                     new XAttribute("RejectedBinId", _headerData.RejectedBin.Id),
                      new XAttribute("AcceptedQty", x.AcceptedQty),
                       new XAttribute("RejectedQty", x.RejectedQty)
                    );
                    _bodyDataNode.Add(_xeleAcceptedRejectedInfoData);
                }
            }

            return _bodyDataNode;
        }
        #endregion common_functions

        #endregion db_items
    }
}
