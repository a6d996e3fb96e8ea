/*
 * Keeps the summary totals of a point-of-sale voucher in step with its row collections, and
 * reloads a saved voucher from XML into the view model. Each Update method overwrites a group of
 * _summaryData fields with sums over one data source (body rows, exchange rows, bill adjustments,
 * charges and deductions, credit vouchers), so it can be called again after any change.
 * FillValuesOfTheTransactionForTheEditedVoucherNoForPOS walks the XML sections in document order
 * and hands each one to a filler. It calls the matching Update method right after the body,
 * exchange and bill adjustment sections are filled. HeaderFillingValues maps header attributes
 * onto _headerData and some _summaryData fields, resolving ids through lh against the loaded
 * lists.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public partial class AccPOSNewViewModel
    {
        /// <summary>
        /// Recomputes every body total from scratch by summing the matching field across all rows,
        /// so old totals never carry over; with no rows each sum is zero. Amounts and their InCC
        /// counterparts are summed separately, with no conversion between them here.
        /// </summary>
        public void UpdateSummaryData()
        {
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.InclGross = _bodyDataSource.Sum(x => x.InclGross);

            _summaryData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _summaryData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _summaryData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
            _summaryData.AddlDisc = _bodyDataSource.Sum(x => x.AddlDisc);
            // Row-level BillDisc values are summed into RowBillDiscSum.
            _summaryData.RowBillDiscSum = _bodyDataSource.Sum(x => x.BillDisc);
            _summaryData.TotalDisc = _bodyDataSource.Sum(x => x.TotalDisc);
            // GMD is the sum of each row's GrossMinusDisc.
            _summaryData.GMD = _bodyDataSource.Sum(x => x.GrossMinusDisc);

            _summaryData.GMDInCC = _bodyDataSource.Sum(x => x.GMDInCC);
            _summaryData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _summaryData.AssValInCC = _bodyDataSource.Sum(x => x.AssValInCC);

            _summaryData.ST = _bodyDataSource.Sum(x => x.ST);
            _summaryData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _summaryData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
            _summaryData.CST = _bodyDataSource.Sum(x => x.CST);
            _summaryData.CSTInCC = _bodyDataSource.Sum(x => x.CSTInCC);

            _summaryData.Net = _bodyDataSource.Sum(x => x.Net);
            _summaryData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
            _summaryData.BillDiscAfterNet = _bodyDataSource.Sum(x => x.BillDiscAfterNet);
            _summaryData.BillDiscAfterNetInCC = _bodyDataSource.Sum(x => x.BillDiscAfterNetInCC);
            _summaryData.FinalNet = _bodyDataSource.Sum(x => x.FinalNet);
            _summaryData.FinalNetInCC = _bodyDataSource.Sum(x => x.FinalNetInCC);

            _summaryData.Cess = _bodyDataSource.Sum(x => x.Cess);

            _summaryData.AmountSaved = _bodyDataSource.Sum(x => x.AmountSaved);
        }

        public void UpdateExchangeSummaryData()//For Exchange
        {
            // The exchange total is rounded to a whole amount, with midpoints pushed away from
            // zero: 249.5 becomes 250, -249.5 becomes -250 and 249.4 becomes 249.
            _summaryData.ExchangeAmount = Math.Round(_exchangebodyDataSource.Sum(x => x.FinalNet),0, MidpointRounding.AwayFromZero);
        }

        public void UpdateBillsAdjustmentsSummary()
        {
            // Overwrites the three bill adjustment totals; an empty adjustment list gives zero for
            // each.
            _summaryData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
            _summaryData.BAPendingValue = _billsAdjustmentsDataSource.Sum(x => x.PendingRaised);
            _summaryData.BAPendingBalalnce = _billsAdjustmentsDataSource.Sum(x => x.Balance);
        }

        public void UpdateChargesDeductionsData()
        {
            // Charges and deductions are totalled independently from the same rows.
            _summaryData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _summaryData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        //For Credit Voucher No -- Credit Voucher Amount Assigning To Summary Fields
        public void AssignCreditVoucherAndAmountToSummaryField()
        {
            // A null or empty list takes the else branch, clearing the number text and the amount
            // so values from a previous load do not linger.
            if (_creditVoucherDataSource != null && _creditVoucherDataSource.Count > 0)
            {
                int CVCount = 0;
                // The number text is rebuilt from empty each time, with a comma after every
                // voucher except the last. Vouchers 101, 102 and 103 give "101,102,103", and a
                // single voucher gives just its number.
                _summaryData.CreditVoucherNo = string.Empty;
                foreach (AccountingCreditVoucherData item in _creditVoucherDataSource)
                {
                    CVCount++;
                    if (CVCount < _creditVoucherDataSource.Count)
                        _summaryData.CreditVoucherNo = _summaryData.CreditVoucherNo + item.CreditVoucher + ",";
                    else
                        _summaryData.CreditVoucherNo = _summaryData.CreditVoucherNo + item.CreditVoucher;
                }
                _summaryData.CreditVoucherAmount = _creditVoucherDataSource.Sum(x => x.CreditVoucherAmount);
            }
            else
            {
                _summaryData.CreditVoucherNo = string.Empty;
                _summaryData.CreditVoucherAmount = decimal.Zero;
            }
        }

        /// <summary>
        /// Sections are found two levels below the given element: each child of the root is a
        /// container whose children are named sections. Names are matched exactly and
        /// case-sensitively, and unrecognised names are skipped. Sections are handled in the order
        /// they appear.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForPOS(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement validateOne in editedDataXEle.Elements())
            {
                foreach (XElement validateTwo in validateOne.Elements())
                {
                    if (validateTwo.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(validateTwo, editMode);
                    }
                    else if (validateTwo.Name.ToString() == "Products")
                    {
                        BodyFillingValues(validateTwo, editMode);
                        // Totals are refreshed right after the rows are loaded so the summary
                        // matches the restored body.
                        UpdateSummaryData();
                    }
                    else if (validateTwo.Name.ToString() == "Collection")
                    {
                        CollectionValuesFillingProcessForPOS(validateTwo);
                    }
                    else if (validateTwo.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(validateTwo);
                    }
                    else if (validateTwo.Name.ToString() == "Summary")
                    {
                        // The Summary section is passed to the charges and deductions collection
                        // filler.
                        ChargesDeductionsCollectionFillingProcess(validateTwo);
                    }
                    else if (validateTwo.Name.ToString() == "PendingSetoff")
                    {
                        SetCreditVoucherPendingIdForPOS(validateTwo);
                    }
                    else if (validateTwo.Name.ToString() == "Exchange")//For Exchange
                    {
                        ExchangeProductsDataFilling(validateTwo);
                        // The exchange total is recomputed and rounded as soon as the exchange
                        // rows are in place.
                        UpdateExchangeSummaryData();
                    }
                    else if (validateTwo.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(validateTwo);
                        // Adjustment totals are refreshed right after the adjustment rows are
                        // filled.
                        UpdateBillsAdjustmentsSummary();
                    }
                    else if (validateTwo.Name.ToString() == "CreditVoucher")
                    {
                        CreditVoucherDataFillingValues(validateTwo);
                    }
                    else if (validateTwo.Name.ToString() == "Pendings")
                    {
                        // Pending ids are restored only when editing; otherwise the Pendings
                        // section is ignored.
                        if (editMode)
                        {
                            FillingPendingIdForEdit(validateTwo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each child element of the header is processed in turn, so when there are several
        /// children the last one's values win. TransId and Date in edit mode are read without a
        /// presence check. So are BEDAccountId, BranchId, LocationId, AccountId, PriceListId and
        /// Remarks in both modes. A missing one of these throws a NullReferenceException at .Value.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement item in headerXEle.Elements())
            {
                if (editMode)
                {
                    // In edit mode the stored id and date are kept, and AreaId, when present,
                    // supplies CopyVNoTransId.
                    _transId = Convert.ToInt64(item.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(item.Attribute("Date").Value);
                    if (item.Attribute("AreaId") != null)
                    {
                        _headerData.CopyVNoTransId = Convert.ToInt64(item.Attribute("AreaId").Value);
                    }
                }
                else
                {
                    // Outside edit mode the source TransId is recorded in both CopyVNoTransId and
                    // HoldedAgainstTransId. Then _transId is reset to 0 and the date is set to the
                    // current time.
                    if (item.Attribute("TransId") != null)
                    {
                        _headerData.CopyVNoTransId = Convert.ToInt64(item.Attribute("TransId").Value);
                        _headerData.HoldedAgainstTransId = Convert.ToInt64(item.Attribute("TransId").Value);
                    }
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }


                // AmountReturn is taken from the BEDAccountId attribute as a whole number; the
                // same attribute is looked up again further down as an account.
                _summaryData.AmountReturn = Convert.ToInt64(item.Attribute("BEDAccountId").Value);

                // Branch and party are fetched as master records by id and then checked against
                // their loaded lists, while location and most later fields are resolved by id
                // directly from a list.
                CommonMstData branchData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branchData, BranchList);
                _headerData.Location = lh.GetCommonMstDataByGivenList(item.Attribute("LocationId").Value, LocationList);

                if (item.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstDataByGivenList(item.Attribute("BinId").Value, StorageBinList);
                    // EditBinId keeps the id of the resolved bin.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                if (item.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = item.Attribute("TransactedUser").Value;
                }
                CommonMstData partyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(partyData, PartyList);

                // The sales account is set only for a positive ContraAccountId; zero, a negative
                // value or no attribute leaves the earlier value.
                if (item.Attribute("ContraAccountId") != null && Convert.ToInt64(item.Attribute("ContraAccountId").Value) > 0)
                {
                    CommonMstData salesAccountData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ContraAccountId").Value);
                    _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(salesAccountData, SalesAccountList);
                }

                if (item.Attribute("ExecutiveId") != null)
                    _headerData.Executive = lh.GetCommonMstDataByGivenList(item.Attribute("ExecutiveId").Value, ExecutiveList);
                // TaxClass is likewise set only for a positive id.
                if (item.Attribute("TaxClassId") != null)
                {
                    if (Convert.ToInt64(item.Attribute("TaxClassId").Value) > 0)
                    {
                        _headerData.TaxClass = lh.GetCommonMstDataByGivenList(item.Attribute("TaxClassId").Value, TaxClassList);
                    }
                }
                _headerData.PriceList = lh.GetCommonMstDataByGivenList(item.Attribute("PriceListId").Value, PriceListList);
                _headerData.Remarks = item.Attribute("Remarks").Value;
                // MRVNoId serves two fields. MrVNo gets the raw text, and CardChecked is true for
                // any nonzero number, so "0" gives false and "2" gives true. Non-numeric text
                // throws a FormatException from Convert.ToInt64.
                if (item.Attribute("MRVNoId") != null)
                {
                    _headerData.MrVNo = item.Attribute("MRVNoId").Value;
                }
                if (item.Attribute("MRVNoId") != null)
                {
                    _summaryData.CardChecked = Convert.ToBoolean(Convert.ToInt64(item.Attribute("MRVNoId").Value));
                }
                #region Other Details
                if (item.Attribute("RefBillNo") != null) _headerData.RefBillNo = item.Attribute("RefBillNo").Value;
                if (item.Attribute("RefBillDate") != null) _headerData.RefBillDate = Convert.ToDateTime(item.Attribute("RefBillDate").Value);
                if (item.Attribute("LRNo") != null) _headerData.LRNo = item.Attribute("LRNo").Value;
                if (item.Attribute("LRDate") != null) _headerData.LRDate = Convert.ToDateTime(item.Attribute("LRDate").Value);
                // The transport fields filled depend on the menu. Under a base menu of
                // DelidaryChallanVoucher, Broker, Waybill and Vehicle go into Address1 to Address3
                // and are mirrored into their named fields. Under a DepoChallanLocal menu only the
                // named fields are set. Driver is set under either menu.
                if (item.Attribute("Broker") != null && _baseMenuItemId == Convert.ToInt32(MenuItemId.DelidaryChallanVoucher))
                {
                    _headerData.Address1 = item.Attribute("Broker").Value;
                    _headerData.Broker = _headerData.Address1;
                }
                if (item.Attribute("Broker") != null && _menuItemId == Convert.ToInt32(MenuItemId.DepoChallanLocal))
                {
                    _headerData.Broker = item.Attribute("Broker").Value;
                }
                if (item.Attribute("Waybill") != null && _baseMenuItemId == Convert.ToInt32(MenuItemId.DelidaryChallanVoucher))
                {
                    _headerData.Address2 = item.Attribute("Waybill").Value;
                    _headerData.Waybill = _headerData.Address2;
                }

                if (item.Attribute("Waybill") != null && _menuItemId == Convert.ToInt32(MenuItemId.DepoChallanLocal))
                {
                    _headerData.Waybill = item.Attribute("Waybill").Value;
                }
                if (item.Attribute("Vehicle") != null && _baseMenuItemId == Convert.ToInt32(MenuItemId.DelidaryChallanVoucher))
                {
                    _headerData.Address3 = item.Attribute("Vehicle").Value;
                    _headerData.Vehicle = _headerData.Address3;
                }
                if (item.Attribute("Vehicle") != null && _menuItemId == Convert.ToInt32(MenuItemId.DepoChallanLocal))
                {
                    _headerData.Vehicle = item.Attribute("Vehicle").Value;
                }

                if (item.Attribute("Driver") != null && _menuItemId == Convert.ToInt32(MenuItemId.DepoChallanLocal))
                {
                    _headerData.Driver = item.Attribute("Driver").Value;
                }
                if (item.Attribute("Driver") != null && _baseMenuItemId == Convert.ToInt32(MenuItemId.DelidaryChallanVoucher))
                {
                    _headerData.Driver = item.Attribute("Driver").Value;
                }
                #endregion
                // TryParse leaves the local at 0 when the text is not an integer, so bad text sets
                // CreditBill to 0 instead of throwing.
                if (item.Attribute("EdCessAccountId") != null)
                {
                    int CreditBill = 0;
                    int.TryParse(item.Attribute("EdCessAccountId").Value, out CreditBill);
                    _summaryData.CreditBill = CreditBill;
                }
                if (item.Attribute("OrderVNoId") != null)
                {
                    // Inclusive becomes true for a positive OrderVNoId and false for zero or a
                    // negative value; without the attribute it keeps its previous value.
                    if (Convert.ToInt64(item.Attribute("OrderVNoId").Value) > 0)
                    {
                        //Set As Inclusive
                        _summaryData.Inclusive = true;
                    }
                    else
                    {
                        _summaryData.Inclusive = false;
                    }
                }
                #region Currency
                // Currency and exchange rate type are resolved through lh.GetCommonMstData without
                // a list, unlike agent, voucher type and division.
                if (item.Attribute("CurrencyId") != null) _headerData.Currency = lh.GetCommonMstData(item.Attribute("CurrencyId").Value);
                if (item.Attribute("ExchangeRateTypeId") != null) _headerData.ExchangeRateType = lh.GetCommonMstData(item.Attribute("ExchangeRateTypeId").Value);
                // Convert.ToDecimal parses the rate using the current culture's number format.
                if (item.Attribute("ExchangeRate") != null) _headerData.ExchangeRate = Convert.ToDecimal(item.Attribute("ExchangeRate").Value);
                if (item.Attribute("AgentId") != null) _headerData.Agent = lh.GetCommonMstDataByGivenList(item.Attribute("AgentId").Value, AgentList);
                if (item.Attribute("VoucherTypeId") != null) _headerData.VoucherType = lh.GetCommonMstDataByGivenList(item.Attribute("VoucherTypeId").Value, VoucherTypeList);
                if (item.Attribute("DivisionId") != null) _headerData.Division = lh.GetCommonMstDataByGivenList(item.Attribute("DivisionId").Value, DivisionList);
                #endregion
                if (item.Attribute("TransporterId") != null)
                {
                    if (Convert.ToInt64(item.Attribute("TransporterId").Value) > 0)
                    {
                        // A positive TransporterId goes to Transporter under the
                        // DelidaryChallanVoucher base menu and to CashAccount under any other
                        // menu.
                        if (_baseMenuItemId == Convert.ToInt32(MenuItemId.DelidaryChallanVoucher))
                        {
                            _headerData.Transporter = lh.GetCommonMstDataByGivenList(item.Attribute("TransporterId").Value, TransporterList);
                        }
                        else
                        {
                            _headerData.CashAccount = lh.GetCommonMstDataByGivenList(item.Attribute("TransporterId").Value, CashAccountList);
                        }
                    }
                }
                if (item.Attribute("BeatId") != null)
                {
                    Int32 ApplyTotalBillDisc = 0;
                    // ApplyTotalBillDisc is assigned only when BeatId parses, so bad text keeps
                    // the previous value, unlike CreditBill and IsRefund.
                    if (Int32.TryParse(item.Attribute("BeatId").Value, out ApplyTotalBillDisc))
                        _summaryData.ApplyTotalBillDisc = ApplyTotalBillDisc;
                }
                if (item.Attribute("BEDAccountId") != null)
                {
                    CommonMstData branchData1 = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BEDAccountId").Value);
                    // ExSalesAccount is set only when the lookup returns a record with a positive
                    // Id.
                    if (branchData1 != null && branchData1.Id > 0)
                    {
                        _headerData.ExSalesAccount = lh.ValidateWithGivenIdAndList(branchData1, SalesAccountList);
                    }
                }
                // DepartmentId supplies _dayEndTransId; non-numeric text throws a FormatException.
                if (item.Attribute("DepartmentId") != null)
                    _dayEndTransId = Convert.ToInt64(item.Attribute("DepartmentId").Value);
                if (item.Attribute("ProfitCentreId") != null)
                {
                    Int32 IsRefund = 0;
                    // IsRefund falls to 0 when ProfitCentreId is not an integer.
                    Int32.TryParse(item.Attribute("ProfitCentreId").Value, out IsRefund);
                    _summaryData.IsRefund = IsRefund;
                }
            }
        }
    }
}
