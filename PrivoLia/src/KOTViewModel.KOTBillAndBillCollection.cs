/*
 * Builds the XML fragments that a KOT bill and a KOT bill collection are saved with, and fills or
 * clears the view model's rows and header to match. The bill builders read the summary rows, or a
 * filtered list for split bills, and write Pendings, PendingSetoff, Products and Summary elements
 * stamped with _menuItemId and _transId. The collection builders read only rows whose Select is 1,
 * together with the collection summary totals, and write Ledger, Cash, Card, Cheque,
 * BillCollection and tax-account elements. New pending ids come from the shared counter
 * _pendingId, which the pending builders advance and write back onto the rows, so the order in
 * which builders run decides which ids later builders see. A collection is loaded by filling the
 * header and body from a pending-bills result, then summing the selected rows into the footer.
 */
using BrivaVio;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class KOTViewModel
    {
        /// <summary>
        /// Reads product-group ids for a section through the generic stored procedure. The request
        /// is &lt;Mst&gt;&lt;MstData TypeId=... SectionId=.../&gt;&lt;/Mst&gt;, and TypeId is
        /// always taken from MstTypeId.ProductGroup_SectionId.
        /// </summary>
        public List<long> GetProductGroupsListBasedOnSectionid(MstTypeId type, long SectionId)
        {
            List<long> groups = new List<long>();

            XElement xEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.ProductGroup_SectionId)),
                new XAttribute("SectionId", SectionId)));

            // The result comes back as XML text; a null or empty string leaves the list empty
            // instead of failing.
            var result = new DataConnHelper().GetResultFromDataBase(SPName.GenericGetSP.ToString(), xEle, TransType.GetProductGroupBySectionId.ToString());

            if(!string.IsNullOrEmpty(result))
            {
                var xEleRoot = XElement.Parse(result);
                foreach (var xEleVal in xEleRoot.Elements())
                {
                    // Each child element must carry a ColorId attribute that parses as a long. If
                    // the attribute is missing, Attribute returns null and the .Value access
                    // throws; if the value is not numeric, Convert.ToInt64 throws. Example:
                    // <Rows><R ColorId="12"/><R ColorId="40"/></Rows> gives [12, 40] in document
                    // order, with duplicates kept.
                    long groupid = Convert.ToInt64(xEleVal.Attribute("ColorId").Value);
                    groups.Add(groupid);
                }
            }

            return groups;
        }


        /// <summary>
        /// Builds the ledger rows of a bill collection. Each selected bill gets one row per
        /// qualifying amount (assessable value, VAT, ST, EdCess, SHEdCess, service charges,
        /// round-off). After that comes one row per positive tender total in the collection
        /// summary, then one row per cheque. The tender rows read the summary's Cash, RedimValue,
        /// Card, Refund and Cheque exactly as they stand when this is called.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForKOTBillCollForTender()
        {
            XElement xEleLedger = new XElement("Ledger");
            // RNo counts selected bills, so all rows of one bill share a number. It is not reset
            // before the tender rows, which therefore reuse the last bill's number. Example: three
            // selected bills give body rows numbered 1, 2 and 3, and the cash, loyalty, card and
            // refund rows are all numbered 3; with no bill selected they are numbered 0.
            int RNo = 0;

            foreach (KOTBodyData kotd in _bodyDataSource)
            {
                // Only ticked bills contribute; a row whose Select is not 1 adds nothing and does
                // not advance RNo.
                if (kotd.Select == 1)
                {
                    if (RNo < _bodyDataSource.Count)
                    {
                        ++RNo;

                        // A zero or negative amount posts nothing. A positive amount is passed as
                        // the tenth argument, the second of the two amount slots, and again as the
                        // last argument, with the header party as contra account.
                        if (kotd.AssVal > 0)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(xEleLedger, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.SalesAccount.Id, _headerData.Party.Id,
                            0, kotd.AssVal, string.Empty, 0,
                            0, kotd.AssVal * 1);
                        }

                        if (kotd.VAT > 0)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(xEleLedger, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.VATAccount.Id, _headerData.Party.Id,
                            0, kotd.VAT, string.Empty, 0,
                            0, kotd.VAT * 1);
                        }

                        if (kotd.ST > 0)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(xEleLedger, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.STAccount.Id, _headerData.Party.Id,
                            0, kotd.ST, string.Empty, 0,
                            0, kotd.ST * 1);
                        }

                        if (kotd.EdCess > 0)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(xEleLedger, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.EdCessAccount.Id, _headerData.Party.Id,
                            0, kotd.EdCess, string.Empty, 0,
                            0, kotd.EdCess * 1);
                        }

                        if (kotd.SHEdCess > 0)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(xEleLedger, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.SHEdCessAccount.Id, _headerData.Party.Id,
                            0, kotd.SHEdCess, string.Empty, 0,
                            0, kotd.SHEdCess * 1);
                        }

                        // Service charges post to the same sales account as the assessable value,
                        // as a separate row under the same RNo.
                        if (kotd.ServiceCharges > 0)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(xEleLedger, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.SalesAccount.Id, _headerData.Party.Id,
                            0, kotd.ServiceCharges, string.Empty, 0,
                            0, kotd.ServiceCharges * 1);
                        }

                        // Round-off is the only body amount that posts when negative; its sign
                        // picks the side. Example: -0.40 gives dbAmt 0.40 and crAmt 0, while +0.35
                        // gives crAmt 0.35 and dbAmt 0.
                        if (kotd.Roundoff != 0)
                        {
                            decimal dbAmt = 0;
                            decimal crAmt = 0;
                            decimal roundoff = Convert.ToDecimal(kotd.Roundoff);
                            if (roundoff < 0)
                            {
                                dbAmt = Math.Abs(Convert.ToDecimal(kotd.Roundoff));
                            }
                            else
                            {
                                crAmt = Convert.ToDecimal(kotd.Roundoff);
                            }

                            // Here the party is passed as the account and the round-off account as
                            // contra, the reverse of the rows above. crAmt goes in the first
                            // amount slot and dbAmt in the second.
                            new VoucherDataHelper().AddLedgerDataXElement(xEleLedger, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, _headerData.RoundoffAccount.Id,
                            crAmt, dbAmt, string.Empty, 0,
                            crAmt * 1, dbAmt * 1);
                        }
                    }
                }
            }

            // Extra Entries based on type of Amount
            // Cash Amount
            if (_KOTBillCollectionSummaryData.Cash > 0)
            {
                // Cash goes in the first amount slot, the side opposite the bill rows, with
                // CashInCC as its companion value. It posts to the header cash account against the
                // party.
                new VoucherDataHelper().AddLedgerDataXElement(xEleLedger, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id, _headerData.CashAccount.Id, _headerData.Party.Id,
                                Convert.ToDecimal(_KOTBillCollectionSummaryData.Cash), 0, string.Empty, 0,
                                Convert.ToDecimal(_KOTBillCollectionSummaryData.CashInCC), 0);
            }

            // Loyality Amount
            if (_KOTBillCollectionSummaryData.RedimValue > 0)
            {
                // Loyalty redemption passes RedimValue both as the amount and as its companion
                // value, and posts to the loyalty account.
                new VoucherDataHelper().AddLedgerDataXElement(xEleLedger, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd,
                    _headerData.Branch.Id, _headerData.LoyalityAccount.Id, _headerData.Party.Id,
                    Convert.ToDecimal(_KOTBillCollectionSummaryData.RedimValue), 0, string.Empty, 0,
                    Convert.ToDecimal(_KOTBillCollectionSummaryData.RedimValue), 0);
            }

            // Card Amount
            if (_KOTBillCollectionSummaryData.Card > 0)
            {
                // The card total posts to the header card account with CardInCC beside it;
                // individual cards are itemised only by
                // GetCardDataXElementRowWiseForKOTBillCollForTender.
                new VoucherDataHelper().AddLedgerDataXElement(xEleLedger, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd,
                 _headerData.Branch.Id, _headerData.CardAccount.Id, _headerData.Party.Id,
                 Convert.ToDecimal(_KOTBillCollectionSummaryData.Card), 0, string.Empty, 0,
                 Convert.ToDecimal(_KOTBillCollectionSummaryData.CardInCC), 0);
            }

            // Refund Amount
            if(_KOTBillCollectionSummaryData.Refund > 0)
            {
                // A refund goes in the second amount slot on the cash account, the side opposite
                // the cash received, so cash and refund appear as two separate rows.
                new VoucherDataHelper().AddLedgerDataXElement(xEleLedger, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id, _headerData.CashAccount.Id, _headerData.Party.Id,
                                0, Convert.ToDecimal(_KOTBillCollectionSummaryData.Refund), string.Empty, 0,
                                0, Convert.ToDecimal(_KOTBillCollectionSummaryData.Refund) * 1);
            }

            // Cheques are never posted as one total. Each entry of _chequeDataSource gets its own
            // row on its own cheque account, tagged TenderType.Cheque, and only when the summary
            // Cheque total is positive.
            if (_KOTBillCollectionSummaryData.Cheque > 0)
            {
                // Cheque rows are numbered from 1 on their own counter, independently of RNo.
                // Example: two bills and two cheques give bill rows 1 and 2 and cheque rows 1 and
                // 2.
                int RNo1 = 0;
                foreach (KOTTenderWindowData kttwcheque in _chequeDataSource)
                {
                    if (RNo1 < _chequeDataSource.Count)
                    {
                        ++RNo1;
                        new VoucherDataHelper().AddLedgerDataXElement(xEleLedger, _menuItemId, _transId, RNo1, _headerData.DateAsyyyyMMdd,
                       _headerData.Branch.Id, kttwcheque.ChequeAccount.BaseData.Id, _headerData.Party.Id,
                       kttwcheque.Amount, 0, string.Empty, (int)TenderType.Cheque,
                       kttwcheque.AmountInCC, 0);
                    }
                }
            }

            // An empty Ledger element is returned when no bill is selected and no tender total is
            // positive.
            return xEleLedger;
        }

        /// <summary>
        /// Itemises the cash tendered with one CashData row per entry in _cashDataSource, but only
        /// when the summary Cash total is positive. Otherwise the Cash element comes back empty
        /// even if the source has entries. Every row posts to the header cash account against the
        /// party.
        /// </summary>
        public XElement GetCashdDataXElementRowWiseForKOTBillCollForTender()
        {
            XElement xEleCash = new XElement("Cash");

            int RNo1 = 0;

            // Cash Amount
            if (_KOTBillCollectionSummaryData.Cash > 0)
            {
                foreach (KOTTenderWindowData kttwcash in _cashDataSource)
                {
                    if (RNo1 < _cashDataSource.Count)
                    {
                        ++RNo1;
                        // Several attributes carry values other than their names suggest: DiscRate
                        // holds the exchange rate, ExecutiveId the currency id and DepartmentId
                        // the exchange-rate-type id. InstrumentDate is today's date as yyyy-MM-dd,
                        // and FinanceTypeId marks the row as cash.
                        XElement xEleData = new XElement("CashData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", RNo1),
                         new XAttribute("AccountId", _headerData.CashAccount.Id),
                         new XAttribute("ContraAccountId", _headerData.Party.Id),
                         new XAttribute("Amount", kttwcash.Amount),
                         new XAttribute("DiscRate", kttwcash.ExchangeRate),
                         new XAttribute("Disc", 0),
                         new XAttribute("VATRate", 0),
                         new XAttribute("VAT", 0),
                         new XAttribute("Net", 0),
                         new XAttribute("ExecutiveId", kttwcash.Currency.Id),
                         new XAttribute("DepartmentId", kttwcash.ExchangeRateType.Id),
                         new XAttribute("DivisionId", 0),
                         new XAttribute("ProjectId", 0),
                         new XAttribute("ProfitCentreId", 0),
                         new XAttribute("CostCentreId", 0),
                         new XAttribute("BinId", 0),
                         new XAttribute("WarehouseId", 0),
                         new XAttribute("AreaId", 0),
                         new XAttribute("BeatId", 0),
                         new XAttribute("RouteId", 0),
                         new XAttribute("LineInfo", string.Empty),
                         new XAttribute("TowardsVNo", string.Empty),
                         new XAttribute("TVNoAmount", 0),
                         new XAttribute("InstrumentType", string.Empty),
                         new XAttribute("InstrumentNo", string.Empty),
                         new XAttribute("InstrumentDate", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("InstrumentDetails", string.Empty),
                         new XAttribute("FinanceTypeId", (int)FinanceTypeTypeId.Cash),
                         new XAttribute("BRSId", 0),
                         new XAttribute("AmountInCC", kttwcash.AmountInCC),
                         new XAttribute("ChargesAccountId", 0),
                         new XAttribute("Charges", 0));

                        // RNo1 numbers the rows 1, 2, 3 in source order.
                        xEleCash.Add(xEleData);
                    }
                }

            }

            return xEleCash;
        }

        /// <summary>
        /// Uses the same row layout as the cash builder, for cards. It runs only when the summary
        /// Card total is positive, posts to the header card account, and numbers rows from 1 in
        /// _cardDataSource order.
        /// </summary>
        public XElement GetCardDataXElementRowWiseForKOTBillCollForTender()
        {
            XElement xEleCard = new XElement("Card");

            int RNo1 = 0;

            // Card Amount
            if (_KOTBillCollectionSummaryData.Card > 0)
            {
                foreach (KOTTenderWindowData kttwcard in _cardDataSource)
                {
                    if (RNo1 < _cardDataSource.Count)
                    {
                        ++RNo1;
                        // LineInfo carries the card number and TowardsVNo the approval number. As
                        // with cash, DiscRate, ExecutiveId and DepartmentId carry the exchange
                        // rate, currency id and exchange-rate-type id, and FinanceTypeId marks the
                        // row as card.
                        XElement xEleData = new XElement("CardData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", RNo1),
                         new XAttribute("AccountId", _headerData.CardAccount.Id),
                         new XAttribute("ContraAccountId", _headerData.Party.Id),
                         new XAttribute("Amount", kttwcard.Amount),
                         new XAttribute("DiscRate", kttwcard.ExchangeRate),
                         new XAttribute("Disc", 0),
                         new XAttribute("VATRate", 0),
                         new XAttribute("VAT", 0),
                         new XAttribute("Net", 0),
                         new XAttribute("ExecutiveId", kttwcard.Currency.Id),
                         new XAttribute("DepartmentId", kttwcard.ExchangeRateType.Id),
                         new XAttribute("DivisionId", 0),
                         new XAttribute("ProjectId", 0),
                         new XAttribute("ProfitCentreId", 0),
                         new XAttribute("CostCentreId", 0),
                         new XAttribute("BinId", 0),
                         new XAttribute("WarehouseId", 0),
                         new XAttribute("AreaId", 0),
                         new XAttribute("BeatId", 0),
                         new XAttribute("RouteId", 0),
                         new XAttribute("LineInfo", kttwcard.CardNo),
                         new XAttribute("TowardsVNo", kttwcard.ApprovalNo),
                         new XAttribute("TVNoAmount", 0),
                         new XAttribute("InstrumentType", string.Empty),
                         new XAttribute("InstrumentNo", string.Empty),
                         new XAttribute("InstrumentDate", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("InstrumentDetails", string.Empty),
                         new XAttribute("FinanceTypeId", (int)FinanceTypeTypeId.Card),
                         new XAttribute("BRSId", 0),
                         new XAttribute("AmountInCC", kttwcard.AmountInCC),
                         new XAttribute("ChargesAccountId", 0),
                         new XAttribute("Charges", 0));

                        xEleCard.Add(xEleData);
                    }
                }
            }

            return xEleCard;
        }

        /// <summary>
        /// Cheque counterpart of the cash and card builders: it runs only when the summary Cheque
        /// total is positive and numbers rows from 1 in _chequeDataSource order.
        /// </summary>
        public XElement GetChequeDataXElementRowWiseForKOTBillCollForTender()
        {
            XElement xEleCheque = new XElement("Cheque");

            int RNo1 = 0;

            // Cheque Amount
            if (_KOTBillCollectionSummaryData.Cheque > 0)
            {
                foreach (KOTTenderWindowData kttwcheque in _chequeDataSource)
                {
                    if (RNo1 < _chequeDataSource.Count)
                    {
                        ++RNo1;
                        // Unlike cash and card, the account is the header sales account and the
                        // contra is the cheque's own account. InstrumentNo and InstrumentDate come
                        // from the cheque instead of today's date.
                        XElement xEleData = new XElement("ChequeData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", RNo1),
                         new XAttribute("AccountId", _headerData.SalesAccount.Id),
                         new XAttribute("ContraAccountId", kttwcheque.ChequeAccount.BaseData.Id),
                         new XAttribute("Amount", kttwcheque.Amount),
                         new XAttribute("DiscRate", kttwcheque.ExchangeRate),
                         new XAttribute("Disc", 0),
                         new XAttribute("VATRate", 0),
                         new XAttribute("VAT", 0),
                         new XAttribute("Net", 0),
                         new XAttribute("ExecutiveId", kttwcheque.Currency.Id),
                         new XAttribute("DepartmentId", kttwcheque.ExchangeRateType.Id),
                         new XAttribute("DivisionId", 0),
                         new XAttribute("ProjectId", 0),
                         new XAttribute("ProfitCentreId", 0),
                         new XAttribute("CostCentreId", 0),
                         new XAttribute("BinId", 0),
                         new XAttribute("WarehouseId", 0),
                         new XAttribute("AreaId", 0),
                         new XAttribute("BeatId", 0),
                         new XAttribute("RouteId", 0),
                         new XAttribute("LineInfo", string.Empty),
                         new XAttribute("TowardsVNo", string.Empty),
                         new XAttribute("TVNoAmount", 0),
                         new XAttribute("InstrumentType", string.Empty),
                         new XAttribute("InstrumentNo", kttwcheque.InsNo),
                         new XAttribute("InstrumentDate", kttwcheque.InsDate.ToString("yyyy-MM-dd")),
                         new XAttribute("InstrumentDetails", string.Empty),
                         new XAttribute("FinanceTypeId", (int)FinanceTypeTypeId.Cheque),
                         new XAttribute("BRSId", 0),
                         new XAttribute("AmountInCC", kttwcheque.AmountInCC),
                         new XAttribute("ChargesAccountId", 0),
                         new XAttribute("Charges", 0));

                        xEleCheque.Add(xEleData);
                    }
                }
            }

            return xEleCheque;

        }

    
        #region KOT bill members (written from the callers in 022 KOTBills)
        /// <summary>
        /// Puts the KOT rows of the table into the bill's body grid source.
        /// </summary>
        public void FillBodySummarytData()
        {
            // Clearing first means a repeated call replaces the summary rows instead of appending
            // duplicates; rows are added in body order.
            _kotSummaryBodyDataSource.Clear();
            foreach (KOTBodyData eachItem in _bodyDataSource)
                _kotSummaryBodyDataSource.Add(eachItem);
        }

        /// <summary>
        /// Replaces the header with a fresh KOTHeaderData bound to this view model and sets
        /// _transId back to 0. Every XML builder here then stamps TransId 0 until a new id is
        /// assigned.
        /// </summary>
        public void HeaderClearingProcess()
        {
            _headerData = new KOTHeaderData(this);
            _transId = 0;
        }

        /// <summary>
        /// Empties the body, summary and split grids together. The summary-based builders then
        /// produce empty root elements, except the Summary builder, which still emits one row of
        /// zeros.
        /// </summary>
        public void DataGridClearingProcess()
        {
            _bodyDataSource.Clear();
            _kotSummaryBodyDataSource.Clear();
            _kotSplitBodyDataSource.Clear();
        }

        /// <summary>
        /// Clears the header before the grids. Neither step touches _pendingId or the collection
        /// summary totals.
        /// </summary>
        public void ClearValues()
        {
            HeaderClearingProcess();
            DataGridClearingProcess();
        }

        /// <summary>
        /// Sets off the KOT pendings the bill takes over: the whole quantity of each row.
        /// </summary>
        public XElement GetPendingSetoffDataXElementFotKOTBill()
        {
            // Passes a snapshot list of the summary rows, so this shares the split builder's
            // numbering and layout.
            return GetPendingSetoffDataXElementFotKOTBillSplit(_kotSummaryBodyDataSource.ToList());
        }

        /// <summary>
        /// Writes one PendingSetoffData per row, with RNo 1, 2, 3 in list order and the row's Qty
        /// as the set-off value. PendingId is whatever the row holds at call time.
        /// GetPendingsDataXElementForKOTBillInSplitProcess overwrites it, so running this after
        /// that builder would set off the freshly assigned ids instead of the ones the rows arrived
        /// with.
        /// </summary>
        public XElement GetPendingSetoffDataXElementFotKOTBillSplit(List<KOTBodyData> filterList)
        {
            XElement pendingsXMLA = new XElement("PendingSetoff");
            int itemRNo = 0;
            foreach (KOTBodyData eachItem in filterList)
            {
                itemRNo += 1;
                pendingsXMLA.Add(new XElement("PendingSetoffData",
                    new XAttribute("PendingId", eachItem.PendingId),
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("RNo", itemRNo),
                    new XAttribute("PendingSetoffValue", eachItem.Qty)));
            }
            // An empty list gives an empty PendingSetoff element.
            return pendingsXMLA;
        }

        /// <summary>
        /// New pendings of the bill (left for the bill collection), one per row, as GetPendingsDataXElement.
        /// </summary>
        public XElement GetPendingsDataXElementForKOTBill()
        {
            // Each call advances _pendingId, so calling this twice assigns a second, higher set of
            // ids to the same rows.
            return GetPendingsDataXElementForKOTBillInSplitProcess(_kotSummaryBodyDataSource.ToList());
        }

        /// <summary>
        /// Gives each row a new pending id from the shared _pendingId counter and writes it both
        /// onto the row and into the XML. Example: with _pendingId at 7 and three rows, the rows
        /// get 8, 9 and 10, RNo runs 1 to 3, and _pendingId is left at 10.
        /// </summary>
        public XElement GetPendingsDataXElementForKOTBillInSplitProcess(List<KOTBodyData> filterList)
        {
            XElement pendingDataXMLB = new XElement("Pendings");
            int itemRNo = 0;
            // PendingBaseId is the room id when IsRoom is 1 and the table id otherwise. It is
            // worked out once, so it is the same for every row of the call.
            long BaseId = _headerData.IsRoom.Equals(1) ? _headerData.Room.Id : _headerData.TableNo.BaseData.Id;
            foreach (KOTBodyData eachItem in filterList)
            {
                itemRNo += 1;
                _pendingId += 1;
                eachItem.PendingId = _pendingId;
                // PendingTypeId repeats _menuItemId, and PendingValue is the row's Net, not its
                // quantity.
                pendingDataXMLB.Add(new XElement("PendingsData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("PendingId", this._pendingId),
                    new XAttribute("RNo", itemRNo),
                    new XAttribute("PendingTypeId", _menuItemId),
                    new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                    new XAttribute("PendingBaseId", BaseId),
                    new XAttribute("PendingItemId", eachItem.Product.Id),
                    new XAttribute("PendingValue", eachItem.Net),
                    new XAttribute("PendingToBranchId", 0)));
            }
            return pendingDataXMLB;
        }

        /// <summary>
        /// Passes a snapshot of the summary rows to the split builder.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForKOTBill()
        {
            return GetProductsDataXElementRowWiseForKOTBillSplit(_kotSummaryBodyDataSource.ToList());
        }

        /// <summary>
        /// Writes one ProductsData per row, with RNo from 1 in list order. Each row carries its
        /// current PendingId, so the ids written depend on whether the pendings builder has already
        /// run.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForKOTBillSplit(List<KOTBodyData> filterList)
        {
            XElement itemXML = new XElement("Products");

            int itemRNo = 0;
            foreach (KOTBodyData eachItem in filterList)
            {
                itemRNo = itemRNo + 1;
                // Most tax and discount columns are fixed at zero; Rate, Gross, VATRate, VAT and
                // Net come from the row. WarehouseId, AgentId and TransporterId carry the row's
                // ItemRNo, ItemTransId and ItemPendingId. AddlDutyRate and AddlDuty carry NLC and
                // NLCAmount, and DueDate and Date1 to Date3 are today's date.
                XElement itemXMLB = new XElement("ProductsData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("RNo", itemRNo),
                    new XAttribute("PendingId", eachItem.PendingId),
                    new XAttribute("ProductId", (eachItem.Product.Id)),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", eachItem.Unit.Id),
                    new XAttribute("CF", eachItem.CF),
                    new XAttribute("Qty", eachItem.Qty),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("MRP", 0),
                    new XAttribute("MRPAmount", 0),
                    new XAttribute("Rate", eachItem.Rate),
                    new XAttribute("Gross", eachItem.Gross),
                    new XAttribute("DiscRate", 0),
                    new XAttribute("Disc", 0),
                    new XAttribute("AddlDiscRate", 0),
                    new XAttribute("AddlDisc", 0.0),
                    new XAttribute("GrossMinusDisc", 0),
                    new XAttribute("AssVal", 0),
                    new XAttribute("ServiceTaxRate", 0.0),
                    new XAttribute("ServiceTax", 0.0),
                    new XAttribute("BEDRate", 0.0),
                    new XAttribute("BED", 0.0),
                    new XAttribute("EdCessRate", 0.0),
                    new XAttribute("EdCess", 0.0),
                    new XAttribute("SHEdCessRate", 0.0),
                    new XAttribute("SHEdCess", 0.0),
                    new XAttribute("CSTRate", 0.0),
                    new XAttribute("CST", 0.0),
                    new XAttribute("VATRate",eachItem.VATRate),
                    new XAttribute("VAT", eachItem.VAT),
                    new XAttribute("Net", eachItem.Net),
                    new XAttribute("LocationId", this._headerData.Location.Id),
                    new XAttribute("WarehouseId", eachItem.ItemRNo),
                    new XAttribute("AgentId", eachItem.ItemTransId),
                    new XAttribute("TransporterId", eachItem.ItemPendingId),
                    new XAttribute("ExecutiveId", 0),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", this._headerData.CostCentre.Id),
                    new XAttribute("BinId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("LineInfo",eachItem.LineInfo),
                    new XAttribute("SizeId", 0),
                    new XAttribute("ColorId", 0),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Narration1", string.Empty),
                    new XAttribute("Narration2", string.Empty),
                    new XAttribute("Narration3", string.Empty),
                    new XAttribute("Narration4", string.Empty),
                    new XAttribute("Narration5", string.Empty),
                    new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate",Decimal.Zero ),
                    new XAttribute("CustomsDuty", Decimal.Zero),
                    new XAttribute("AddlDutyRate", eachItem.NLC),
                    new XAttribute("AddlDuty",eachItem.NLCAmount),
                    new XAttribute("TypeId",0),
                    new XAttribute("SubTypeId", 0),
                    new XAttribute("StyleId",0),
                    new XAttribute("VariantId",0),
                    new XAttribute("MarginRate", Decimal.Zero),
                    new XAttribute("SDiscRate",Decimal.Zero),
                    new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", string.Empty),
                    new XAttribute("UPLUG", 0)
                );
                itemXML.Add(itemXMLB);
            }
            return itemXML;
        }

        /// <summary>
        /// Passes a snapshot of the summary rows to the split builder.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            return GetSummaryDataXElementForKOTBillSplit(_kotSummaryBodyDataSource.ToList());
        }

        /// <summary>
        /// One SummaryData row with the totals of the given rows.
        /// </summary>
        public XElement GetSummaryDataXElementForKOTBillSplit(List<KOTBodyData> filterList)
        {
            // Each total is a plain sum over the list, and BillValue repeats Net. Example: rows
            // with Net 100.00 and 50.25 give Net and BillValue 150.25; an empty list gives one
            // SummaryData row of zeros.
            decimal gross = filterList.Sum(x => x.Gross), vat = filterList.Sum(x => x.VAT), net = filterList.Sum(x => x.Net);
            return new XElement("Summary", new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                new XAttribute("Gross", gross),
                new XAttribute("VAT", vat),
                new XAttribute("Net", net),
                new XAttribute("BillValue", net)));
        }
        #endregion

        #region KOT BILL COLLECTION
        /// <summary>
        /// Header of a bill collection from the pending-bills result: the first bill gives the
        /// party, the waiter and the captain when it names them.
        /// </summary>
        public void FillHeaderDataForCollection(XElement xele)
        {
            // Only the first child is read; an empty result returns without touching the header.
            XElement first = xele.Elements().FirstOrDefault();
            if (first == null)
                return;
            // Each attribute is optional; a missing one leaves the existing party, waiter or
            // captain in place. The raw attribute text is passed to lh.GetCommonMstData.
            if (first.Attribute("PartyId") != null)
                _headerData.Party = lh.GetCommonMstData(first.Attribute("PartyId").Value);
            if (first.Attribute("WaiterId") != null)
                _headerData.Waiter = lh.GetCommonMstData(first.Attribute("WaiterId").Value);
            if (first.Attribute("CaptainId") != null)
                _headerData.Captain = lh.GetCommonMstData(first.Attribute("CaptainId").Value);
        }

        /// <summary>
        /// One selected body row per pending bill of the result, with the bill's values.
        /// </summary>
        public void FillBodyDataForKOTBillColl(XElement xele)
        {
            // Replaces all body rows, and every loaded bill starts selected.
            _bodyDataSource.Clear();
            foreach (XElement xE in xele.Elements())
            {
                KOTBodyData data = new KOTBodyData(this);
                data.Select = 1;
                // BillNo is required, because a missing attribute makes the .Value access throw.
                // BillId is read from the TransId attribute. TransId, PendingId and ServiceTransId
                // default to 0 when absent, but throw through Convert.ToInt64 if present and not
                // numeric.
                data.BillNo = xE.Attribute("BillNo").Value;
                data.BillId = xE.Attribute("TransId") != null ? Convert.ToInt64(xE.Attribute("TransId").Value) : 0;
                data.PendingId = xE.Attribute("PendingId") != null ? Convert.ToInt64(xE.Attribute("PendingId").Value) : 0;
                data.ServiceTransId = xE.Attribute("ServiceTransId") != null ? Convert.ToInt64(xE.Attribute("ServiceTransId").Value) : 0;
                // Amounts go through Dec, so missing or unparseable values become 0 instead of
                // failing.
                data.Gross = Dec(xE, "Gross");
                data.Disc = Dec(xE, "Disc");
                data.AddlDisc = Dec(xE, "AddlDisc");
                data.AssVal = Dec(xE, "AssVal");
                data.ST = Dec(xE, "ST");
                data.EdCess = Dec(xE, "EdCess");
                data.SHEdCess = Dec(xE, "SHEdCess");
                data.VAT = Dec(xE, "VAT");
                data.Cess = Dec(xE, "Cess");
                data.ServiceCharges = Dec(xE, "ServiceCharges");
                data.Roundoff = Dec(xE, "Roundoff");
                data.Net = Dec(xE, "Net");
                // PendingValue wins over BillValue whenever the result supplies it, and this value
                // is what the set-off and collection rows later use. Example: PendingValue="80"
                // with BillValue="120" gives 80.
                data.BillValue = xE.Attribute("PendingValue") != null ? Dec(xE, "PendingValue") : Dec(xE, "BillValue");
                _bodyDataSource.Add(data);
            }
        }

        /// <summary>
        /// Reads a decimal attribute. TryParse uses the current culture and leaves 0 on failure.
        /// Example: "12.50" gives 12.50, while "" or "abc" gives 0, and a missing attribute also
        /// gives 0.
        /// </summary>
        static decimal Dec(XElement xE, string name)
        {
            decimal value = 0;
            if (xE.Attribute(name) != null)
                decimal.TryParse(xE.Attribute(name).Value, out value);
            return value;
        }

        /// <summary>
        /// Sums the selected bills into the collection footer.
        /// </summary>
        public void UpdateFooterDataKOTBillCollection()
        {
            // Only rows with Select equal to 1 count; with none selected every total becomes 0.
            // The cash, card, cheque, loyalty and refund totals of the summary are not touched
            // here.
            List<KOTBodyData> bills = _bodyDataSource.Where(x => x.Select == 1).ToList();
            _KOTBillCollectionSummaryData.Gross = bills.Sum(x => x.Gross);
            _KOTBillCollectionSummaryData.Disc = bills.Sum(x => x.Disc);
            _KOTBillCollectionSummaryData.AddlDisc = bills.Sum(x => x.AddlDisc);
            _KOTBillCollectionSummaryData.AssVal = bills.Sum(x => x.AssVal);
            _KOTBillCollectionSummaryData.ST = bills.Sum(x => x.ST);
            _KOTBillCollectionSummaryData.EdCess = bills.Sum(x => x.EdCess);
            _KOTBillCollectionSummaryData.SHEdCess = bills.Sum(x => x.SHEdCess);
            _KOTBillCollectionSummaryData.VAT = bills.Sum(x => x.VAT);
            _KOTBillCollectionSummaryData.Cess = bills.Sum(x => x.Cess);
            _KOTBillCollectionSummaryData.ServiceCharges = bills.Sum(x => x.ServiceCharges);
            _KOTBillCollectionSummaryData.Roundoff = bills.Sum(x => x.Roundoff);
            _KOTBillCollectionSummaryData.Net = bills.Sum(x => x.Net);
            _KOTBillCollectionSummaryData.BillValue = bills.Sum(x => x.BillValue);
        }

        /// <summary>
        /// Summary of one room-service voucher made from a collected bill.
        /// </summary>
        public XElement GetSummaryDataXElementForServices(XElement xele, KOTBodyData data)
        {
            // Stamps the room-KOT-service menu item and the bill's ServiceTransId instead of this
            // view model's ids. The values are the bill row's own, not sums.
            return new XElement("Summary", new XElement("SummaryData",
                new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.RoomKOTService)),
                new XAttribute("TransId", data.ServiceTransId),
                new XAttribute("Gross", data.Gross),
                new XAttribute("Disc", data.Disc),
                new XAttribute("AssVal", data.AssVal),
                new XAttribute("VAT", data.VAT),
                new XAttribute("Net", data.Net),
                new XAttribute("Roundoff", data.Roundoff),
                new XAttribute("BillValue", data.BillValue)));
        }

        /// <summary>
        /// A pending row for the party when the collection is a credit bill.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement XEle = new XElement("Pending");
            // A non-credit collection or a zero bill value yields an empty Pending element without
            // advancing _pendingId. A negative bill value still creates a row.
            if (_headerData.IsCreditBill == 1 && _KOTBillCollectionSummaryData.BillValue != 0)
            {
                // Advancing the shared counter makes this id follow any ids the bill pending
                // builder handed out earlier in the same view model. The single row, RNo 1, is
                // based on the party and carries the whole summary BillValue.
                _pendingId = _pendingId + 1;
                XEle.Add(new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("PendingId", _pendingId), new XAttribute("RNo", 1),
                    new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.ReceiptAgainstSalesInvoice)), new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", _headerData.Party.Id), new XAttribute("PendingItemId", 0), new XAttribute("PendingValue", _KOTBillCollectionSummaryData.BillValue), new XAttribute("PendingToBranchId", 0)));
            }
            return XEle;
        }

        /// <summary>
        /// Sets off the pending row of each selected bill by its bill value.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForBillCollection()
        {
            XElement pendingsXMLA = new XElement("PendingSetoff");
            int itemRNo = 0;
            // RNo counts only selected bills, and each set-off uses the row's BillValue. Example:
            // selected bills with PendingId 14 and 15 and values 80 and 45 give rows RNo 1 and 2,
            // setting off 80 and 45.
            foreach (KOTBodyData eachItem in _bodyDataSource.Where(x => x.Select == 1))
            {
                itemRNo += 1;
                pendingsXMLA.Add(new XElement("PendingSetoffData",
                    new XAttribute("PendingId", eachItem.PendingId),
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", itemRNo),
                    new XAttribute("PendingSetoffValue", eachItem.BillValue)));
            }
            return pendingsXMLA;
        }

        /// <summary>
        /// One row per selected bill that this collection settles.
        /// </summary>
        public XElement GetBillCollectionDataXElement()
        {
            XElement xEle = new XElement("BillCollection");
            int rNo = 0;
            // Numbering runs from 1 over selected bills only, and BillId is the TransId from the
            // loaded result.
            foreach (KOTBodyData eachItem in _bodyDataSource.Where(x => x.Select == 1))
            {
                rNo += 1;
                xEle.Add(new XElement("BillCollectionData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("BillId", eachItem.BillId),
                    new XAttribute("BillNo", eachItem.BillNo),
                    new XAttribute("BillValue", eachItem.BillValue)));
            }
            return xEle;
        }

        /// <summary>
        /// Ledger of a bill collection saved without the tender window: the same rows as the
        /// tender form (the selected bills, then the cash, loyalty, card and refund amounts of the
        /// summary); cheque rows come only from the tender window.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForKOTBillColl()
        {
            // Delegates without change, so any change to the tender builder changes this output as
            // well.
            return GetLedgerDataXElementRowWiseForKOTBillCollForTender();
        }

        /// <summary>
        /// The header's tax accounts for each selected bill.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement taxAccountsDataXEle = new XElement("BodyTaxAccounts");
            int rNo = 0;
            // The same header tax accounts repeat on the row of each selected bill, and the CST
            // and BED accounts are always 0. With no bill selected the element is empty.
            foreach (KOTBodyData item in _bodyDataSource.Where(x => x.Select == 1))
            {
                rNo++;
                taxAccountsDataXEle.Add(new XElement("BodyTaxAccountsData",
                   new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("RNo", rNo),
                   new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                   new XAttribute("CSTAccountId", 0),
                   new XAttribute("STAccountId", _headerData.STAccount.Id),
                   new XAttribute("BEDAccountId", 0),
                   new XAttribute("EdCessAccountId", _headerData.EdCessAccount.Id),
                   new XAttribute("SHEdCessAccountId", _headerData.SHEdCessAccount.Id)));
            }
            return taxAccountsDataXEle;
        }
        #endregion

        /// <summary>
        /// Clears the take-away bill: header, rows and the item being entered.
        /// </summary>
        public void ClearValuesForTakeAway()
        {
            // Clears the header and grids first, then resets the product being entered to empty
            // master data with quantity 1, ready for the next item.
            ClearValues();
            _productSearchData.Product = new CommonMstData();
            _productSearchData.Unit = new CommonMstData();
            _productSearchData.Qty = 1;
        }
    }
}
