/*
 * Keeps a point-of-sale voucher's totals in step with its line collections, checks whether the
 * voucher may be saved, and reloads a stored voucher from XML. The Update methods re-sum the body,
 * charges/deductions, coupons and exchange lists into the shared _summaryData. The validation
 * methods only read _summaryData and _headerData and return true or false, so the totals they use
 * must be refreshed first. FillingValuesForServer walks the XML by section name, hands each
 * section to its filler and recomputes that section's totals right after reading it. The
 * negative-stock check returns a list of short products instead of a flag.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AccountingPOSAdvancedViewModel
    {
        /// <summary>
        /// Rebuilds each total from scratch by summing one column over every body row, so it can be
        /// called any number of times after rows change. An empty body sets every total here to
        /// zero. Example: rows with Qty 2 and 3 give Qty 5. Only these fields are written; Charges,
        /// Deductions, CouponsAmount, ExchangeAmount, Cash and Card are left as they were.
        /// </summary>
        public void UpdateSummaryData()
        {
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _summaryData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _summaryData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
            _summaryData.GMD = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _summaryData.GMDInCC = _bodyDataSource.Sum(x => x.GMDInCC);
            _summaryData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _summaryData.AssValInCC = _bodyDataSource.Sum(x => x.AssValInCC);
            _summaryData.ST = _bodyDataSource.Sum(x => x.ST);
            _summaryData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _summaryData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
            _summaryData.CST = _bodyDataSource.Sum(x => x.CST);
            _summaryData.CSTInCC = _bodyDataSource.Sum(x => x.CSTInCC);
            _summaryData.Cess = _bodyDataSource.Sum(x => x.Cess);
            _summaryData.Net = _bodyDataSource.Sum(x => x.Net);
            _summaryData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
            _summaryData.FinalNet = _bodyDataSource.Sum(x => x.FinalNet);
            _summaryData.BillDiscAfterNet = _bodyDataSource.Sum(x => x.BillDiscAfterNet);
            _summaryData.AmountSaved = _bodyDataSource.Sum(x => x.AmountSaved);
            _summaryData.TotalNoOfItems = _bodyDataSource.Sum(x => x.NoOfItems);
        }

        /// <summary>
        /// Totals the Charges and Deductions columns of the charges/deductions list separately.
        /// UpdateChargedDeductionsSummary does the same sums and is the one the XML loader calls.
        /// </summary>
        public void UpdateChargesDeductionsData()
        {
            _summaryData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _summaryData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        /// <summary>
        /// The coupons amount is the sum of each coupon row's Total, and zero when there are no
        /// coupons.
        /// </summary>
        public void UpdateCouponsData()
        {
            _summaryData.CouponsAmount = _couponsDataSource.Sum(x => x.Total);
        }

        public void UpdateExchangeSummaryData()
        {
            // The summed exchange Net is rounded to whole units, with halves going away from zero:
            // row nets 100.25 and 49.25 sum to 149.50 and are stored as 150, and -2.5 would become
            // -3.
            _summaryData.ExchangeAmount = decimal.Round(_exchangebodyDataSource.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Header check for a sale: the date text must be non-empty, and branch, location, bin,
        /// party, sales, cash and card accounts must all be set. The null checks run first so that
        /// reading Id in the inner test cannot throw.
        /// </summary>
        public bool TransactionValidForSave()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Location != null && _headerData.StorageBin != null && _headerData.Party != null && _headerData.SalesAccount != null && _headerData.CashAccount != null && _headerData.CardAccount != null)
            {
                // An Id of zero or below counts as not chosen, so a selected but blank entry still
                // fails.
                if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.Party.Id > 0 && _headerData.SalesAccount.Id > 0 && _headerData.CashAccount.Id > 0 && _headerData.CardAccount.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Passes only when the body has at least one row and every row has a product Id above
        /// zero, a Qty above zero and a code. An empty body keeps the flag at false. The first
        /// failing row returns false at once without looking further.
        /// </summary>
        public bool BodyValidation()
        {
            bool bodyvalidationflag = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var data in _bodyDataSource)
                {
                    // The negated pair makes a row fail only when both SKU and EAN codes are
                    // empty; either one is enough.
                    if (data.Product.Id > 0 && data.Qty > 0 && !(string.IsNullOrEmpty(data.SKUCode) && string.IsNullOrEmpty(data.EANCode)))
                    {
                        bodyvalidationflag = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return bodyvalidationflag;
        }

        /// <summary>
        /// Only bills with IsCreditBill equal to 0 are checked; any other value passes. Cash, card,
        /// exchange, credit voucher, redemption value and coupons together must reach BillValue.
        /// Example: bill 1000, cash 600, card 300, coupons 100 gives 1000 &gt;= 1000, so true.
        /// </summary>
        public bool CollectionValidationForPOS()
        {
            if (_headerData.IsCreditBill == 0)
            {
                if ((_summaryData.Cash + _summaryData.Card + _summaryData.ExchangeAmount + _summaryData.CreditVoucherAmount + _summaryData.RedimValue + _summaryData.CouponsAmount) >= _summaryData.BillValue)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// A coupon account is required only when the coupons amount is positive, and then it must
        /// be set with an Id above zero.
        /// </summary>
        public bool ValidationForCouponsAccount()
        {
            if (_summaryData.CouponsAmount > 0)
            {
                if (_headerData.CouponAccount != null && _headerData.CouponAccount.Id > 0)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// With the loyalty points option on, any positive redemption value makes this return
        /// false. With the option off, or a redemption value of zero or less, it returns true.
        /// </summary>
        public bool ValidationForLoyalityAccount()
        {
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                if (_summaryData.RedimValue > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A positive exchange amount must not exceed BillValue; equal passes. Example: exchange
        /// 500 against bill 400 returns false, and an exchange amount of zero skips the check.
        /// </summary>
        public bool BillValueValidationForExchangeAmount()
        {
            if (_summaryData.ExchangeAmount > 0)
            {
                if (_summaryData.ExchangeAmount <= _summaryData.BillValue)
                {
                    return true;
                }
                else
                    return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Requires Net above zero, BillValue and TotalValue not negative; then a non-credit bill
        /// needs Cash plus Card to cover TotalValue, while a credit bill passes. Exchange, coupons
        /// and vouchers do not count here. Example: TotalValue 750, cash 500, card 200 gives 700
        /// &lt; 750, so false.
        /// </summary>
        public bool BillValueValidationForCashCard()
        {
            bool flag = false;
            if (_summaryData.Net > 0 && _summaryData.BillValue >= 0)
            {
                if (_summaryData.TotalValue >= 0)
                {
                    if (_headerData.IsCreditBill == 0)
                    {
                        if ((_summaryData.Cash + _summaryData.Card) >= _summaryData.TotalValue)
                        {
                            flag = true;
                        }
                    }
                    else
                    {
                        flag = true;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Same header rule as TransactionValidForSave except that no card account is required,
        /// leaving six references to check.
        /// </summary>
        public bool TransactionValidForSaveForPOSReturns()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Location != null && _headerData.StorageBin != null && _headerData.Party != null && _headerData.SalesAccount != null && _headerData.CashAccount != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.Party.Id > 0 && _headerData.SalesAccount.Id > 0 && _headerData.CashAccount.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only a strictly positive bill value passes; a zero bill fails.
        /// </summary>
        public bool BillValueValidation()
        {
            if (_summaryData.BillValue > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// When the DonotAllowCreditBillsInRetail option is on, cash plus card, plus the credit
        /// voucher amount when positive, must cover BillValue. With the option off this always
        /// returns true. Example: bill 900, cash 400, card 300, voucher 200 gives 900 &lt;= 900, so
        /// true.
        /// </summary>
        public bool CollectionValidation()
        {
            if (LoginUserOptions.DonotAllowCreditBillsInRetail == true)
            {
                decimal creditVoucherAmount;
                creditVoucherAmount = 0;
                // A zero or negative voucher amount is left out rather than lowering the covered
                // total.
                if (_summaryData.CreditVoucherAmount > 0)
                {
                    creditVoucherAmount = (_summaryData.Cash + _summaryData.Card + _summaryData.CreditVoucherAmount);
                }
                else
                {
                    creditVoucherAmount = (_summaryData.Cash + _summaryData.Card);
                }


                if (_summaryData.BillValue <= creditVoucherAmount)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Collects products whose stock cannot cover the quantity on the voucher. It runs only
        /// when either negative-stock option is on, otherwise the list comes back empty. The header
        /// branch, location and bin must be set, since their Ids are read for every row.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> negativeBalancesDataMST = new List<NegativeBalancesData>();
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                foreach (var data in _bodyDataSource)
                {
                    // The balance is looked up for each row against the header's branch, location
                    // and bin.
                    decimal productBalance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                    decimal pendingRaisedQty = 0;
                    decimal qty = 0;
                    // Rows of the HMBarcodeNoSerialNo barcode type are checked with quantity and
                    // pending raised quantity totalled over all rows of the same product, in base
                    // units, so split lines of one product are judged together. Example: two rows
                    // with QtyInBase 3 and 4 against a balance of 5 give 7 > 5, so the product is
                    // flagged. Other rows use their own Qty.
                    if (data.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.HMBarcodeNoSerialNo)))
                    {
                        qty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.QtyInBase);
                        pendingRaisedQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                    }
                    else
                    {
                        qty = data.Qty;
                        pendingRaisedQty = data.PendingRaisedQty;
                    }
                    if (_headerData.StorageBin != null)
                    {
                        // Only when the header bin equals EditBinId, which HeaderFillingValues
                        // sets in edit mode, is the pending raised quantity added to the balance
                        // before comparing.
                        if (_headerData.StorageBin.Id == _headerData.EditBinId)
                        {
                            productBalance = productBalance + pendingRaisedQty;
                        }
                    }
                    // Non-inventory rows are never flagged.
                    if (!data.IsNonInventory)
                    {
                        // A row is short when the balance is negative or below the needed
                        // quantity; a balance of 5 against a quantity of 5 passes.
                        if (productBalance < 0 || productBalance < qty)
                        {
                            // Entries are matched by product name, so a product appears at most
                            // once however many of its rows are short.
                            if (negativeBalancesDataMST != null && negativeBalancesDataMST.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                            {
                                NegativeBalancesData negativeBalancesData = new NegativeBalancesData();
                                negativeBalancesData.Product = data.Product.Name;
                                negativeBalancesData.Description = data.Product.Description;
                                negativeBalancesDataMST.Add(negativeBalancesData);
                            }
                        }
                    }
                }
            }
            return negativeBalancesDataMST;
        }

        /// <summary>
        /// Same sums as UpdateChargesDeductionsData; this is the one FillingValuesForServer calls
        /// after the charges section.
        /// </summary>
        public void UpdateChargedDeductionsSummary()
        {
            _summaryData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _summaryData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        /// <summary>
        /// Rebuilds beforeEditingExchangeList from XEle's child elements, one row per element,
        /// replacing any earlier list. Each attribute is read through Value, so a missing attribute
        /// throws and stops the load. Numbers are parsed with Convert.ToDecimal under the current
        /// culture. The description is taken from the product that was looked up.
        /// </summary>
        private void BeforeEditingExchangeProductsDataList(XElement XEle)
        {
            beforeEditingExchangeList = new List<SMPOSExchangeData>();
            foreach (XElement XNode in XEle.Elements())
            {
                SMPOSExchangeData exchangeRowData = new SMPOSExchangeData();
                exchangeRowData.VoucherNo = XNode.Attribute("VoucherNo").Value;
                exchangeRowData.Barcode = (XNode.Attribute("Barcode").Value);
                exchangeRowData.Product = lh.GetMasterDataFromDataBaseUsingMstId((XNode.Attribute("ProductId").Value));
                exchangeRowData.Description = exchangeRowData.Product.Description;
                exchangeRowData.Executive = lh.GetCommonMstData(XNode.Attribute("ExecutiveId").Value);
                exchangeRowData.Color = lh.GetCommonMstData(XNode.Attribute("ColorId").Value);
                exchangeRowData.Size = lh.GetCommonMstData(XNode.Attribute("SizeId").Value);
                exchangeRowData.Qty = Convert.ToDecimal(XNode.Attribute("Qty").Value);
                exchangeRowData.CF = Convert.ToDecimal(XNode.Attribute("CF").Value);
                exchangeRowData.Rate = Convert.ToDecimal(XNode.Attribute("Rate").Value);
                exchangeRowData.Gross = Convert.ToDecimal(XNode.Attribute("Gross").Value);
                exchangeRowData.DiscRate = Convert.ToDecimal(XNode.Attribute("DiscRate").Value);
                exchangeRowData.Disc = Convert.ToDecimal(XNode.Attribute("Disc").Value);
                exchangeRowData.VATRate = Convert.ToDecimal(XNode.Attribute("VATRate").Value);
                exchangeRowData.VAT = Convert.ToDecimal(XNode.Attribute("VAT").Value);
                exchangeRowData.CSTRate = Convert.ToDecimal(XNode.Attribute("CSTRate").Value);
                exchangeRowData.CST = Convert.ToDecimal(XNode.Attribute("CST").Value);
                exchangeRowData.Net = Convert.ToDecimal(XNode.Attribute("Net").Value);
                // The GrossMinusDisc attribute is stored in GMD.
                exchangeRowData.GMD = Convert.ToDecimal(XNode.Attribute("GrossMinusDisc").Value);
                exchangeRowData.AssVal = Convert.ToDecimal(XNode.Attribute("AssVal").Value);

                beforeEditingExchangeList.Add(exchangeRowData);
            }
        }

        /// <summary>
        /// Keeps the address of the first interface whose physical address text is non-empty, in
        /// the order the interfaces are enumerated; later ones are skipped once a value is held.
        /// Returns an empty string when no interface gives one.
        /// </summary>
        public string GetMACAddress()
        {
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            String sMacAddress = string.Empty;
            foreach (NetworkInterface adapter in nics)
            {
                if (sMacAddress == string.Empty)
                {
                    sMacAddress = adapter.GetPhysicalAddress().ToString();
                }
            }
            return sMacAddress;
        }

        /// <summary>
        /// Forwards unchanged to FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Each child of editedDataXEle holds sections, matched by exact, case-sensitive element
        /// name; unknown names are ignored. Sections are handled in the order they appear in the
        /// XML.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Any parse or lookup error ends the load and is passed on to the caller. Sections
            // already processed keep their values and the rest are skipped.
            try
            {
                foreach (XElement dataXML in editedDataXEle.Elements())
                {
                    // A fresh Data element is made for each outer child and passed to
                    // BodyFillingValues.
                    XElement print = new XElement("Data");
                    foreach (var node in dataXML.Elements())
                    {
                        if (node.Name.ToString() == "Header")
                        {
                            // The header is loaded only when requiredClear is true; otherwise the
                            // current header stays.
                            if (requiredClear)
                            {
                                HeaderFillingValues(node, editMode);
                            }
                        }
                        else if (node.Name.ToString() == "Products")
                        {
                            BodyFillingValues(node, print, requiredClear, TalleTor.LandevelEnums.PendingType.None);
                            // Totals are recomputed straight after the products are loaded, so
                            // later sections see up-to-date body sums.
                            UpdateSummaryData();
                        }
                        else if (node.Name.ToString() == "ChargesDeductions")
                        {
                            ChargesDeductionsFillingValues(node);
                            // Charges and deductions totals are refreshed as soon as that section
                            // is read.
                            UpdateChargedDeductionsSummary();
                        }
                        else if (node.Name.ToString() == "PendingSetoff")
                        {
                            SetCreditVoucherPendingId(node);
                        }
                        else if (node.Name.ToString() == "ExchangeProducts")
                        {
                            ExchangeBodyFillingValues(node);
                            // The exchange total is rounded to whole units as soon as the exchange
                            // rows are in.
                            UpdateExchangeSummaryData();
                        }
                        else if (node.Name.ToString() == "Coupons")
                        {
                            CouponFillingValues(node);
                        }
                        else if (node.Name.ToString() == "PaymentCard")
                        {
                            PaymentCardFillingValues(node);
                        }
                        else if (node.Name.ToString() == "LoyalityPoints")
                        {
                            LoyalityPointsFillingValues(node);
                        }
                        else if (node.Name.ToString() == "LoyalityRedemptionPoints")
                        {
                            RedemptionLoyalityFillingValues(node);
                        }
                        else if (node.Name.ToString() == "Collection")
                        {
                            CollectionFillingValues(node);
                        }
                        else if (node.Name.ToString() == "Summary")
                        {
                            SummaryFillingProcess(node);
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Every child element of headerXEle is treated as a header record; with more than one,
        /// later values overwrite earlier ones. Optional attributes overwrite a field only when
        /// present, so absent ones keep whatever the header already held.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerNode in headerXEle.Elements())
            {
                // In edit mode TransId and Date must be present, as their Value is read directly.
                // Otherwise the voucher is loaded as new, with id 0 and the current time, and any
                // TransId is kept in HoldedAgainstTransId.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerNode.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerNode.Attribute("Date").Value);
                }
                else
                {
                    if (headerNode.Attribute("TransId") != null)
                    {
                        _headerData.HoldedAgainstTransId = Convert.ToInt64(headerNode.Attribute("TransId").Value);
                    }
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                if (headerNode.Attribute("BranchId") != null)
                {
                    _headerData.Branch = lh.GetMasterDataFromDataBaseUsingMstId(headerNode.Attribute("BranchId").Value);
                }

                if (headerNode.Attribute("LocationId") != null)
                {
                    _headerData.Location = lh.GetCommonMstData(headerNode.Attribute("LocationId").Value);
                }

                if (headerNode.Attribute("AccountId") != null)
                {
                    CommonMstData temp = lh.GetMasterDataFromDataBaseUsingMstId(headerNode.Attribute("AccountId").Value);
                    // The looked-up account and PartyList both go to ValidateWithGivenIdAndList,
                    // and its result becomes the party.
                    _headerData.Party = lh.ValidateWithGivenIdAndList(temp, PartyList);
                }

                if (headerNode.Attribute("ContraAccountId") != null)
                {
                    _headerData.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerNode.Attribute("ContraAccountId").Value);
                }

                if (headerNode.Attribute("VATAccountId") != null)
                {
                    _headerData.VATAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerNode.Attribute("VATAccountId").Value);
                }

                if (headerNode.Attribute("RoundoffAccountId") != null)
                {
                    _headerData.RoundoffAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerNode.Attribute("RoundoffAccountId").Value);
                }

                if (headerNode.Attribute("VoucherTypeId") != null)
                {
                    _headerData.VoucherType = lh.GetCommonMstData(headerNode.Attribute("VoucherTypeId").Value);
                }

                if (headerNode.Attribute("ExecutiveId") != null)
                {
                    _headerData.Executive = lh.GetCommonMstData(headerNode.Attribute("ExecutiveId").Value);
                }

                if (headerNode.Attribute("DivisionId") != null)
                {
                    _headerData.Division = lh.GetCommonMstData(headerNode.Attribute("DivisionId").Value);
                }

                if (headerNode.Attribute("PriceListId") != null)
                {
                    _headerData.PriceList = lh.GetCommonMstData(headerNode.Attribute("PriceListId").Value);
                }

                if (headerNode.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstData(headerNode.Attribute("AgentId").Value);
                }

                if (headerNode.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.GetCommonMstData(headerNode.Attribute("TransporterId").Value);
                }

                if (headerNode.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = headerNode.Attribute("LRNo").Value;
                }

                if (headerNode.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(headerNode.Attribute("LRDate").Value);
                }

                if (headerNode.Attribute("OrderVNoId") != null)
                {
                    // A positive OrderVNoId sets Inclusive to true, and zero or below sets it to
                    // false.
                    if (Convert.ToInt64(headerNode.Attribute("OrderVNoId").Value) > 0)
                        _summaryData.Inclusive = true;
                    else _summaryData.Inclusive = false;
                }

                if (headerNode.Attribute("CSTAccountId") != null)
                {
                    _headerData.CSTAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerNode.Attribute("CSTAccountId").Value);
                }

                if (headerNode.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(headerNode.Attribute("TaxClassId").Value);
                }

                if (headerNode.Attribute("Broker") != null)
                {
                    // The Broker, Waybill and Vehicle attributes fill Address1, Address2 and
                    // Address3 in turn.
                    _headerData.Address1 = headerNode.Attribute("Broker").Value;
                }

                if (headerNode.Attribute("Waybill") != null)
                {
                    _headerData.Address2 = headerNode.Attribute("Waybill").Value;
                }

                if (headerNode.Attribute("Vehicle") != null)
                {
                    _headerData.Address3 = headerNode.Attribute("Vehicle").Value;
                }

                if (headerNode.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerNode.Attribute("Driver").Value;
                }

                if (headerNode.Attribute("CurrencyId") != null)
                {
                    _headerData.Currency = lh.GetCommonMstData(headerNode.Attribute("CurrencyId").Value);
                }

                if (headerNode.Attribute("ExchangeRateTypeId") != null)
                {
                    _headerData.ExchangeRateType = lh.GetCommonMstData(headerNode.Attribute("ExchangeRateTypeId").Value);
                }

                if (headerNode.Attribute("ExchangeRate") != null)
                {
                    _headerData.ExchangeRate = Convert.ToDecimal(headerNode.Attribute("ExchangeRate").Value);
                }
                if (headerNode.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerNode.Attribute("BinId").Value);
                    // EditBinId is recorded only in edit mode; DoNotAllowNegativeStockValidation
                    // compares the current bin with it.
                    if (editMode)
                        _headerData.EditBinId = _headerData.StorageBin.Id;
                }

                if (headerNode.Attribute("Remarks") != null)
                {
                    _headerData.Remarks = headerNode.Attribute("Remarks").Value;
                }
                if (headerNode.Attribute("AreaId") != null)
                {
                    
                        // AreaId always goes into OnHold, and into AgainstInvNo as well when it is
                        // above zero.
                        _headerData.OnHold = Convert.ToInt32(headerNode.Attribute("AreaId").Value);
                }
                if (headerNode.Attribute("AreaId") != null && Convert.ToInt64(headerNode.Attribute("AreaId").Value) > 0)
                {
                    _headerData.AgainstInvNo = Convert.ToInt32(headerNode.Attribute("AreaId").Value);
                }
                if (headerNode.Attribute("MRVNoId") != null)
                {
                    _headerData.MrVNo = headerNode.Attribute("MRVNoId").Value;
                }
                if (headerNode.Attribute("BeatId") != null)
                {
                    int ByCard=0;
                    // BeatId and ProfitCentreId are parsed with TryParse, so unreadable text gives
                    // 0 instead of throwing.
                    int.TryParse(headerNode.Attribute("BeatId").Value,out ByCard);
                    _headerData.ByCard =ByCard;
                }
                if (headerNode.Attribute("ProfitCentreId") != null)
                {
                    int IsCredit = 0;
                    int.TryParse(headerNode.Attribute("ProfitCentreId").Value, out IsCredit);
                    // ProfitCentreId becomes IsCreditBill, which the collection and cash/card
                    // checks compare with 0.
                    _headerData.IsCreditBill = IsCredit;
                }
            }
        }   
    }
}
