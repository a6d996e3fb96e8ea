/*
 * Builds the XML fragments that a medicines sales bill saves besides its header: pending balances,
 * pending setoffs, ledger rows, stock ledger rows and stock valuation rows. Every builder reads
 * the shared _headerData and _footerData plus the body, charges, payments, adjustments and
 * exchange collections of the partial class. Each builder returns a fresh root element, which is
 * left empty when no row applies. Pending builders that find no stored pending id take one from
 * the shared _pendingId counter by incrementing it, so the order of calls decides which id each
 * row gets. Most body loops stop before the last body row, and the ledger builder writes rows only
 * when AT is off for the login user or the bill itself is an AT bill.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// Medicines Sales ViewModel data class.
    /// </summary>
    public partial class HSPMedicinesSalesViewModel
    {
        /// <summary>
        /// Function to generate the pending balance data to pending xml.
        /// </summary>
        /// <returns></returns>
        public XElement GetPendingBalanceDataXElement()
        {
            // The Pending root is returned empty when the footer balance is zero or the bill is a
            // credit bill. GetPendingBalanceDataXElementForParty builds the credit bill row when
            // InPatientTransId is 0.
            XElement ele = new XElement("Pending");
            if (_footerData.Balance != 0)
            {
                if (!this._headerData.IsCreditBill)
                {
                    int PendingTypeId = 0;
                    // The sign of the balance picks the pending type: a positive balance is an
                    // HSPMSInvoice pending and a negative one an HSPMSReturn pending. The value is
                    // then written as an absolute amount, so a balance of -250 gives type
                    // HSPMSReturn and PendingValue 250.
                    if (_footerData.Balance > 0)
                    {
                        PendingTypeId = Convert.ToInt32(TalleTor.LandevelEnums.PendingType.HSPMSInvoice);
                    }
                    else
                    {
                        PendingTypeId = Convert.ToInt32(TalleTor.LandevelEnums.PendingType.HSPMSReturn);
                    }
                    long pendingId = 0;
                    // A pending id already stored on the footer is kept. Otherwise the shared
                    // _pendingId counter is advanced and its new value used, so a counter at 7
                    // becomes 8 and the row gets id 8.
                    if (_footerData.FooterPendingId == 0)
                    {
                        _pendingId++;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = _footerData.FooterPendingId;

                    // A single row with RNo 0 and PendingItemId 0, keyed to the header's base data
                    // rather than to a product or the party.
                    XElement xPNDData = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("PendingId", pendingId), new XAttribute("RNo", 0), new XAttribute("PendingTypeId", PendingTypeId), new XAttribute("PendingBranchId", this._headerData.Branch.Id), new XAttribute("PendingBaseId", this._headerData.BaseData.Id), new XAttribute("PendingItemId", 0), new XAttribute("PendingValue", Math.Abs(_footerData.Balance)), new XAttribute("PendingToBranchId", 0));
                    ele.Add(xPNDData);
                }
            }
            return ele;
        }

        public XElement GetPendingBalanceDataXElement(int PendingTypeId)
        {
            XElement ele = new XElement("Pending");
            // Nothing is written when the header's TotalPay equals 1. Otherwise each body row
            // gives one pending row of the caller's pending type, carrying its product id and Qty.
            if (this._headerData.TotalPay != 1)
            {
                int rno = 0;
                foreach (HSPMedicinesSalesBodyData body in _bodyDataSource)
                {
                    // rno only advances while it is below Count - 1, so the last row of
                    // _bodyDataSource is never written. With 4 rows, rows one to three get RNo 1
                    // to 3.
                    if (rno < this._bodyDataSource.Count - 1)
                    {
                        rno += 1;
                        // Every row written here takes the next value of the shared _pendingId
                        // counter. The footer's stored pending id is not read, so each call uses
                        // up new ids.
                        _pendingId += 1;

                        XElement xPNDData = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("PendingId", _pendingId), new XAttribute("RNo", rno), new XAttribute("PendingTypeId", PendingTypeId), new XAttribute("PendingBranchId", this._headerData.Branch.Id), new XAttribute("PendingBaseId", this._headerData.BaseData.Id), new XAttribute("PendingItemId", body.Product.Id), new XAttribute("PendingValue", body.Qty), new XAttribute("PendingToBranchId", 0));
                        ele.Add(xPNDData);
                    }
                }
            }
            return ele;
        }

        /// <summary>
        /// Function to generate the pending balance data to pending xml.
        /// </summary>
        /// <returns></returns>
        public XElement GetPendingBalanceDataXElementForParty()
        {
            XElement ele = new XElement("Pending");
            // Only a credit bill with no in-patient transaction gets a party pending row. Its base
            // is the party rather than the header base data, and its type is always HSPMSInvoice.
            if (this._headerData.IsCreditBill && this._headerData.InPatientTransId==0)
            {
                long pendingId = 0;
                // Same id rule as the non-credit builder: the footer's pending id if it is set,
                // otherwise the next _pendingId value.
                if (_footerData.FooterPendingId == 0)
                {
                    _pendingId++;
                    pendingId = _pendingId;
                }
                else
                    pendingId= _footerData.FooterPendingId;
                // Unlike the non-credit builder, the balance is written with its sign, so a
                // balance of -40 gives PendingValue -40.
                XElement xPNDData = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("PendingId", pendingId), new XAttribute("RNo", 0), new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.HSPMSInvoice)), new XAttribute("PendingBranchId", this._headerData.Branch.Id), new XAttribute("PendingBaseId", this._headerData.Party.Id), new XAttribute("PendingItemId", 0), new XAttribute("PendingValue", _footerData.Balance), new XAttribute("PendingToBranchId", 0));
                ele.Add(xPNDData);
            }
            return ele;
        }

        /// <summary>
        /// Function to generate the pending setoff data to pending xml.
        /// </summary>
        /// <returns></returns>
        public XElement GetPendingSetoffDataXElement()
        {
            // The root carries the menu item and transaction ids. Every child repeats them
            // together with the pending id it settles.
            XElement ele = new XElement("PendingSetoff", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId));
            int rno = 0;
            // Unlike the other body loops, this one checks every body row, the last included.
            foreach (HSPMedicinesSalesBodyData body in _bodyDataSource)
            {
                // A body row settles a pending entry only when all of these hold: it came from one
                // (PendingTypeId above 0), that type is neither HSPOPTransfers nor
                // OutPatientConsumption, and a positive balance quantity remains. The whole
                // PendingBalanceQty is written as the setoff value.
                if (body.PendingTypeId > 0 && (!body.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.HSPOPTransfers))) && (!body.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.OutPatientConsumption))) && body.PendingBalanceQty > 0)
                {
                    rno++;
                    XElement xPNSData = new XElement("PendingSetoffData", new XAttribute("PendingId", body.PendingId), new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", rno), new XAttribute("PendingSetoffValue", body.PendingBalanceQty));
                    ele.Add(xPNSData);
                }
            }

            // Bill adjustments are numbered in their own sequence from 1, so their RNo values can
            // repeat those of the body setoffs above. Only adjustments above zero are written,
            // each against its own pending id.
            int RNo = 0;
            foreach (BillsAdjustmentsData dta in _billsAdjustmentsDataSource)
            {
                if (dta.Adjustments > 0)
                {
                    RNo++;
                    XElement xPNSData = new XElement("PendingSetoffData", new XAttribute("PendingId", dta.PendingId), new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", RNo), new XAttribute("PendingSetoffValue", dta.Adjustments));
                    ele.Add(xPNSData);
                }
            }
            return ele;
        }

        public XElement GetLedgerDataXElementRowWiseForAT()
        {
            XElement ele = new XElement("Ledger");

            int rno = 0;
            // Posting happens when AT is disabled for the login user, or when it is enabled and
            // this bill is an AT bill. In every other case the empty Ledger root is returned.
            bool isPosting = false;
            if (!LoginUserOptions.EnableAT)
            { //If the AT is disable in login user options.

                isPosting = true;
            }
            else
            {
                if (this.isAT)
                { //If the bill is AT bill.
                    isPosting = true;
                }
            }
            if (isPosting)
            {
                int exchangeRNo;
                // Every body row but the last (the same Count - 1 guard as elsewhere) yields its
                // assessable value and each non-zero tax component as separate ledger rows. These
                // rows share the body row's rno and LineInfo.
                foreach (HSPMedicinesSalesBodyData body in _bodyDataSource)
                {
                    if (rno < this._bodyDataSource.Count - 1)
                    {
                        rno += 1;
                        // The assessable value goes in the argument slot that the roundoff call
                        // below fills with its debit amount, with the row's own AssValInCC as the
                        // matching InCC amount. A zero AssVal writes no row, but its taxes are
                        // still checked.
                        if (body.AssVal!= decimal.Zero)
                        {
                            VoucherDataHelper helper = new VoucherDataHelper();
                            helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId,rno, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, body.ContraAccount.Id, body.AssVal, 0, body.LineInfo, 0,body.AssValInCC, 0);
                        }
                        //Single tax Debit / Credit
                        if (body.ST!=0)
                        {
                            // A tax component posts to its own account when one is set (id above
                            // 0) and falls back to the row's contra account otherwise.
                            long accountId = 0;
                            if (body.STAccountId>0)
                            {
                                accountId=body.STAccountId;
                            }
                            else
                            {
                                accountId=body.ContraAccount.Id;
                            }
                            // The InCC amount is the tax times the header exchange rate. For
                            // example, ST 18 at rate 3 gives 54.
                            decimal inCCST = (body.ST * _headerData.ExchangeRate);
                            VoucherDataHelper helper = new VoucherDataHelper();
                            helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId,rno, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, accountId, 
                                body.ST, 0, body.LineInfo, 0,inCCST, 0);
                        }

                        if (body.Cess!=0)
                        {
                            long accountId = 0;
                            if (body.CessAccountId>0)
                            {
                                accountId=body.CessAccountId;
                            }
                            else
                            {
                                accountId=body.ContraAccount.Id;
                            }
                            decimal inCCCess = (body.Cess * _headerData.ExchangeRate);
                            VoucherDataHelper helper = new VoucherDataHelper();
                            helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId,rno, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id,accountId, body.Cess, 0, body.LineInfo, 0,inCCCess, 0);
                        }

                        if (body.EdCess!=0)
                        {
                            long accountId = 0;
                            if (body.EdCessAccountId>0)
                            {
                                accountId = body.EdCessAccountId;
                            }
                            else
                            {
                                accountId = body.ContraAccount.Id;
                            }
                            decimal inCCEdCess = (body.EdCess * _headerData.ExchangeRate);
                            VoucherDataHelper helper = new VoucherDataHelper();
                            helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId,rno, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, accountId, body.EdCess, 0, body.LineInfo, 0,inCCEdCess, 0);
                        }

                        if (body.SHEdCess!=0)
                        {
                            long accountId = 0;
                            if (body.SHEdCessAccountId>0)
                            {
                                accountId = body.SHEdCessAccountId;
                            }
                            else
                            {
                                accountId = body.ContraAccount.Id;
                            }
                            decimal inCCSHEdCess = (body.SHEdCess * _headerData.ExchangeRate);
                            VoucherDataHelper helper = new VoucherDataHelper();
                            helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId,rno, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, accountId, body.SHEdCess, 0, body.LineInfo, 0,inCCSHEdCess, 0);
                        }

                        //VAT/CST Debit / Credit.
                        if (body.VAT!=0||body.CST!=0)
                        {
                            // VAT and CST share a single ledger row. VAT is used whenever it is
                            // non-zero, and CST only when VAT is zero, so a row holding both posts
                            // just its VAT.
                            decimal tax =0;
                            decimal taxInCC =0;
                            long accountId = 0;
                            if (body.VAT!=0)
                            {
                                if (body.VATAccountId>0)
                                {
                                    accountId = body.VATAccountId;
                                }
                                else
                                {
                                    accountId = body.ContraAccount.Id;
                                }
                                tax = body.VAT;
                                taxInCC = body.VAT*this._headerData.ExchangeRate;
                            }
                            else
                            {
                                if (body.CSTAccountId>0)
                                {
                                    accountId = body.CSTAccountId;
                                }
                                else
                                {
                                    accountId = body.ContraAccount.Id;
                                }
                                tax= body.CST;
                                taxInCC = body.CST * this._headerData.ExchangeRate;
                            }
                            VoucherDataHelper helper = new VoucherDataHelper();
                            helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId,rno, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, accountId, tax, 0, body.LineInfo, 0,taxInCC, 0);
                        }

                        //WHT Debit / Credit.
                        if (body.WHT != 0)
                        {
                            // WHT goes in the credit slot, and the row's stored WHTInCC is used
                            // rather than a product with the exchange rate.
                            long accountId = 0;
                            if (body.SHEdCessAccountId>0)
                            {
                                accountId=body.SHEdCessAccountId;
                            }
                            else
                            {
                                accountId=body.ContraAccount.Id;
                            }
                            VoucherDataHelper helper = new VoucherDataHelper();
                            helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId,rno, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, accountId, 0, body.WHT, body.LineInfo, 0,0, body.WHTInCC);
                        }
                    }
                }
                //Bill Discount Debit / Credit.
                if (this._footerData.BillDisc != 0)
                {
                    // Footer entries use rno 0 and an empty line info. The bill discount is posted
                    // against the header contra account in the credit slot.
                    decimal inCCBillDisc = (this._footerData.BillDisc * _headerData.ExchangeRate);
                    VoucherDataHelper helper = new VoucherDataHelper();
                    helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId, 0, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, this._headerData.ContraAccount.Id, 0, this._footerData.BillDisc, string.Empty, 0, 0,inCCBillDisc);
                }
                //Roundoff Debit / Credit.
                if (this._footerData.Roundoff != 0)
                {
                    decimal credit = 0; decimal debit = 0; decimal debitInCC = 0; decimal creditInCC = 0;
                    // A negative roundoff becomes a credit of its absolute value and a positive
                    // one a debit. For example, -0.40 at exchange rate 3 gives credit 0.40 and
                    // creditInCC 1.20.
                    if (this._footerData.Roundoff < 0)
                    {
                        credit = System.Math.Abs(this._footerData.Roundoff);
                        creditInCC = System.Math.Abs(credit* this._headerData.ExchangeRate);
                    }
                    else
                    {
                        debit = this._footerData.Roundoff;
                        debitInCC = System.Math.Abs(debit * this._headerData.ExchangeRate);
                    }
                    long accountId = 0;
                    // When the general settings have DoNotPostToSaleAccount set to 1, the
                    // configured sales roundoff account is used. Any other value posts the
                    // roundoff to the header contra account.
                    GeneralSettingsRoundoffSettingsData roundoffSettings = LoginUserSession._getGeneralSettingsData;
                    if (roundoffSettings.DoNotPostToSaleAccount == 1)
                    {
                        accountId = roundoffSettings.SalesRoundoffAccount.BaseData.Id;
                    }
                    else
                    {
                        accountId = this._headerData.ContraAccount.Id;
                    }
                    VoucherDataHelper helper = new VoucherDataHelper();
                    helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId, 0, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, accountId, debit, credit, string.Empty, 0, debitInCC,creditInCC);
                }
                //Charges or Deduction Debit / Credit.
                if (this._footerData.Charges != 0 || this._footerData.Deductions != 0)
                {
                    // Charge rows are numbered from 1. rNo is incremented before it is compared
                    // with Count, so the last charge row is skipped: with 3 rows, only rows 1 and
                    // 2 post.
                    int rNo = 0;
                    foreach (ChargesDeductionData dta in this._chargesDeductionDataSource)
                    {
                        rNo++;
                        if (rNo < this._chargesDeductionDataSource.Count)
                        {
                            // Each charge tax posts to its own account if set, otherwise to the
                            // charge row's account, and its InCC amount is the tax times the
                            // exchange rate.
                            if (dta.VAT != 0)
                            {
                                long accountId = 0;
                                if (dta.VATAccountId>0)
                                {
                                    accountId = dta.VATAccountId;
                                }
                                else
                                {
                                    accountId = dta.Account.Id;
                                }
                                VoucherDataHelper helper = new VoucherDataHelper();
                                // The charge tax amount times the exchange rate is passed as the
                                // company-currency amount, as for the body taxes.
                                helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, accountId, dta.VAT, 0, dta.LineInfo, 1,dta.VAT * this._headerData.ExchangeRate, 0);
                            }
                            if (dta.ST != 0)
                            {
                                long accountId = 0;
                                if (dta.STAccountId>0)
                                {
                                    accountId = dta.STAccountId;
                                }
                                else
                                {
                                    accountId=dta.Account.Id;
                                }
                                VoucherDataHelper helper = new VoucherDataHelper();
                                helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, accountId, dta.ST, 0, dta.LineInfo, 1,dta.ST * this._headerData.ExchangeRate, 0);
                            }
                            if (dta.Cess != 0)
                            {
                                long accountId = 0;
                                if (dta.CessAccountId>0)
                                {
                                    accountId = dta.CessAccountId;
                                }
                                else
                                {
                                    accountId=dta.Account.Id;
                                }
                                VoucherDataHelper helper = new VoucherDataHelper();
                                helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, accountId, dta.Cess, 0, dta.LineInfo, 1,dta.Cess * this._headerData.ExchangeRate, 0);
                            }

                            if (dta.CST != 0)
                            {
                                long accountId = 0;
                                if (dta.CSTAccountId>0)
                                {
                                    accountId = dta.CSTAccountId;
                                }
                                else
                                {
                                    accountId=dta.Account.Id;
                                }
                                VoucherDataHelper helper = new VoucherDataHelper();
                                helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, accountId, dta.CST, 0, dta.LineInfo, 1,dta.CST * this._headerData.ExchangeRate, 0);
                            }
                            // After its taxes, each charge row posts its charges and deductions to
                            // the row account, using the row's stored InCC amounts.
                            VoucherDataHelper helper1 = new VoucherDataHelper();
                            helper1.AddLedgerDataXElement(ele, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, dta.Account.Id, dta.Charges, dta.Deductions, dta.LineInfo, 1,dta.ChargesInCC, dta.DeductionsInCC);
                        }
                    }
                }
                //Payments Debit / Credit.
                if (this._footerData.Payments != 0)
                {
                    // Payments follow the same numbering and also skip the last row. Each payment
                    // amount is posted in the credit slot to the payment row's own account.
                    int rNo = 0;
                    foreach (PrivoLia.TransactionsModel.PaymentsData dta in this._paymentsDataSource)
                    {
                        rNo++;
                        if (rNo < this._paymentsDataSource.Count)
                        {
                            VoucherDataHelper helper = new VoucherDataHelper();
                            helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, dta.Account.Id, 0, dta.Amount, dta.LineInfo, 2, 0,dta.AmountInCC);
                        }
                    }
                }
                //Cash Debit / Credit.
                if (this._footerData.Cash > 0)
                {
                    {
                        decimal inCCCash = (this._footerData.Cash * _headerData.ExchangeRate);
                        // Cash is posted to the header cash account only when the party type is
                        // none of CLINIC, OutPatient and InPatient. For those party types no cash
                        // row is written. These footer rows pass DateAsString as the date.
                        if (this._headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.CLINIC) && this._headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.OutPatient) && this._headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.InPatient))
                        { //If Not party it is IP and OP CLINIC.
                            VoucherDataHelper helper = new VoucherDataHelper();
                            helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId, 0, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, this._headerData.CashAccount.Id, 0, this._footerData.Cash, string.Empty, 0, 0,inCCCash);
                        }
                    }
                }
                //Card Debit / Credit.
                if (this._footerData.Card > 0)
                {
                    {
                        decimal inCCCard = (this._footerData.Card * _headerData.ExchangeRate);
                        // Card follows the same party type rule as cash, posting to the header
                        // card account.
                        if (this._headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.CLINIC) && this._headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.OutPatient) && this._headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.InPatient))
                        { //If Not party it is IP and OP CLINIC.
                            VoucherDataHelper helper = new VoucherDataHelper();
                            helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId, 0, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, this._headerData.CardAccount.Id, 0, this._footerData.Card, string.Empty, 0, 0,inCCCard);
                        }
                    }
                }
                // A refund above zero is posted to the cash account in the debit slot, whatever
                // the party type.
                if (this._footerData.Refund > 0)
                {
                    decimal inCCRefund = (this._footerData.Refund * _headerData.ExchangeRate);
                    VoucherDataHelper helper = new VoucherDataHelper();
                    helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId, 0, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, this._headerData.CashAccount.Id, this._footerData.Refund, 0, string.Empty, 0, inCCRefund, 0);
                }
                // Exchange rows are numbered separately from 1. Every exchange row passes the
                // count check, so all exchange rows are posted.
                exchangeRNo = 0;
                //Exchange Body data.
                foreach (HSPMedicinesSalesExchangeBodyData body in _exchangebodyDataSource)
                {
                    if (exchangeRNo < _exchangebodyDataSource.Count)
                    {
                        exchangeRNo++;
                        VoucherDataHelper helper = new VoucherDataHelper();
                        // Each exchange row's assessable value is credited to the header
                        // ExSalesAccount. The same amount is passed as its InCC value, without
                        // applying the exchange rate.
                        helper.AddLedgerDataXElement(ele, this._menuItemId, this._transId, exchangeRNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, this._headerData.ExSalesAccount.Id, 0, body.AssVal, string.Empty, 0, 0,body.AssVal);
                        // As in the body, VAT is chosen over CST. Here the tax account falls back
                        // to ExSalesAccount rather than to a row contra account.
                        if (body.VAT != 0 || body.CST != 0)
                        {
                            decimal tax = 0;long accountId = 0;
                            if (body.VAT != 0)
                            {
                                if (body.VATAccountId > 0)
                                {
                                    accountId = body.VATAccountId;
                                }
                                else
                                {
                                    accountId = this._headerData.ExSalesAccount.Id;
                                }
                                tax = body.VAT;
                            }
                            else
                            {
                                if (body.CSTAccountId > 0)
                                {
                                    accountId = body.CSTAccountId;
                                }
                                else
                                {
                                    accountId = this._headerData.ExSalesAccount.Id;
                                }
                                tax = body.CST;
                            }
                            VoucherDataHelper helper1 = new VoucherDataHelper();
                            helper1.AddLedgerDataXElement(ele, this._menuItemId, this._transId, exchangeRNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, accountId, 0, tax, string.Empty, 0, 0,tax);
                        }

                        // ST and Cess on exchange rows always go to ExSalesAccount; no
                        // per-component account is read for them.
                        if (body.ST != 0)
                        {
                            decimal tax = 0; long accountId = 0;
                            accountId = this._headerData.ExSalesAccount.Id;
                            tax = body.ST;
                            VoucherDataHelper helper1 = new VoucherDataHelper();
                            helper1.AddLedgerDataXElement(ele, this._menuItemId, this._transId, exchangeRNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, accountId, 0, tax, string.Empty, 0, 0,tax);
                        }

                        if (body.Cess != 0)
                        {
                            decimal cess = 0; long accountId = 0;
                            accountId = this._headerData.ExSalesAccount.Id;
                            cess = body.Cess;
                            VoucherDataHelper helper1 = new VoucherDataHelper();
                            helper1.AddLedgerDataXElement(ele, this._menuItemId, this._transId, exchangeRNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, accountId, 0, cess, string.Empty, 0, 0,cess);
                        }
                    }
                }
            }
            return ele;
        }

        /// <summary>
        /// Function to generate the pending data for authorization.
        /// </summary>
        /// <returns></returns>
        public XElement GetPendingDataXElementForAuthorization(LandevelEnums.PendingType pendingType)
        {
            XElement ele = new XElement("Pending");
            long pendingId = 0;
            // The id comes from FooterPendingIdForAuth, kept apart from the FooterPendingId used
            // by the balance builders. When that id is 0, it still draws on the same shared
            // _pendingId counter.
            if (_footerData.FooterPendingIdForAuth == 0)
            {
                _pendingId++;
                pendingId = _pendingId;
            }
            else
                pendingId = _footerData.FooterPendingIdForAuth;
            // Exactly one row is always written, with RNo 1 and the full BillValue under the
            // party, even when the bill value is zero.
            XElement xPNDData = new XElement("PendingData", new XAttribute("PendingId", pendingId),
                                new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                new XAttribute("RNo", 1), new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                                new XAttribute("PendingBaseId", this._headerData.Party.Id), new XAttribute("PendingItemId", 0),
                                new XAttribute("PendingValue", this._footerData.BillValue),
                                new XAttribute("PendingToBranchId", 0));
            ele.Add(xPNDData);
            return ele;
        }

        /// <summary>
        /// Function to generate the pending setoff data for authorization.
        /// </summary>
        /// <returns></returns>
        public XElement GetPendingSetoffDataXElementForAuthorization(long transId, long pendingId, decimal amount)
        {
            XElement ele = new XElement("PendingSetoff");
            // Nothing is written unless amount is above zero. The caller supplies the transaction
            // and pending ids, so the row's TransId can differ from _transId.
            if (amount > 0)
            {
                XElement xPNSData;
                xPNSData = new XElement("PendingSetoffData", new XAttribute("PendingId", pendingId),
                                       new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", transId),
                                       new XAttribute("RNo", 1), new XAttribute("PendingSetoffValue", amount));
                ele.Add(xPNSData);
            }
            return ele;
        }

        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement ele = new XElement("StockLedger");
            // rno is incremented before the type check, so a skipped DispatchToPatient row still
            // uses up a row number and leaves a gap.
            int rno = 0;
            foreach (HSPMedicinesSalesBodyData body in _bodyDataSource)
            {
                if (rno < this._bodyDataSource.Count - 1)
                {
                    rno += 1;
                    // DispatchToPatient rows are left out of the stock ledger. The others pass
                    // QtyInBase plus FreeQty together with their AssVal: 10 base units plus 2 free
                    // gives 12.
                    if (body.PendingTypeId != Convert.ToInt32(TalleTor.LandevelEnums.PendingType.DispatchToPatient))
                    {
                        VoucherDataHelper helper = new VoucherDataHelper();
                        XElement stockLedgerEle = helper.GetStockLedgerDataXElement(this._menuItemId, this._transId, rno, this._headerData.DateAsyyyyMMdd,
                                this._headerData.Branch.Id, this._headerData.Location.Id, body.Product.Id, 0, 0,
                               body.QtyInBase + body.FreeQty, body.AssVal, body.Size.Id, body.Color.Id,
                               this._headerData.StorageBin.Id);
                        ele.Add(stockLedgerEle);
                    }
                }
            }
            return ele;
        }

        /// <summary>
        /// Function to get Stock Valuation data XElement RowWise.
        /// </summary>
        /// <returns></returns>
        public XElement GetStockValuationDataXElementRowWiseForOutput()
        {
            XElement ele = new XElement("StockValuation");
            // Every body row but the last yields one valuation entry, numbered by its position, so
            // DispatchToPatient rows keep their place in the sequence.
            int rno = 0;
            foreach (HSPMedicinesSalesBodyData body in _bodyDataSource)
            {
                if (rno < this._bodyDataSource.Count - 1)
                {
                    rno += 1;
                    if (body.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.DispatchToPatient))
                    {
                        // A DispatchToPatient row gets a value-only entry with zero quantity:
                        // (AssValPerQty - PAVPQty) × Qty. For example, (12 - 10) × 5 = 10, with 30
                        // as its value at exchange rate 3.
                        decimal difference = body.AssValPerQty - body.PAVPQty;
                        decimal difference1 = (difference) * body.Qty;
                        VoucherDataHelper helper = new VoucherDataHelper();
                        XElement stockValuationEle = helper.GetStockValuationDataXElement(this._menuItemId, this._transId, rno, this._headerData.DateAsString,
                           this._headerData.StorageBin.Id, body.Product.Id, 0, 0, 0, 0, difference1,
                            difference1 * this._headerData.ExchangeRate, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                        ele.Add(stockValuationEle);
                    }
                    else
                    {
                        // Other rows carry QtyInBase plus FreeQty with the full AssVal, its value
                        // at the header exchange rate, and the header currency id and rate.
                        VoucherDataHelper helper = new VoucherDataHelper();
                        XElement stockValuationEle = helper.GetStockValuationDataXElement(this._menuItemId, this._transId, rno, this._headerData.DateAsString,
                           this._headerData.StorageBin.Id, body.Product.Id, 0, 0, 0, body.QtyInBase + body.FreeQty, body.AssVal,
                            body.AssVal * this._headerData.ExchangeRate, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                        ele.Add(stockValuationEle);
                    }
                }
            }
            return ele;
        }
    }
}
