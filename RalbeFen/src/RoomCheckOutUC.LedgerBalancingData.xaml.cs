/*
 * Builds a Ledger XML element of day-by-day balancing lines for the rooms selected in the
 * check-out grid. For each selected row it splits the header's check-in voucher number into series
 * and number, sends them with the room id to fsp_GetRoomCheckOutData through dch, and parses the
 * returned XML for stored check-in amounts and tax account ids. It then compares the stored
 * totals, spread over their Days, with the row's own amounts, spread over its CheckIndays, and
 * adds one line through VoucherDataHelper.AddLedgerDataXElement for each non-zero difference on
 * each date. Where a cash line is rounded to whole units, the rounding is summed per room and
 * posted as one extra line to a round-off account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using FensaLia;
using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using PrivoLia;
using System.Data;
using TalleTor.Constants;
using System.Windows.Controls;
using RalbeFen;
using ZendaVan;
using TalleTor.Rules;
using CheckBox = System.Windows.Controls.CheckBox;
using UserControl = System.Windows.Controls.UserControl;
using ValdaVio;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomCheckOutUC.xaml
    /// </summary>
    public partial class RoomCheckOutUC : UserControl, ITransaction
    {

        /// <summary>
        /// Returns the Ledger element built here. A row adds nothing when it is not selected, when
        /// the voucher number cannot be split into two parts, or when its query returns an empty
        /// string. The element is passed as the first argument to every AddLedgerDataXElement call,
        /// and those calls are the only way lines reach it in this method.
        /// </summary>
        private XElement GetLedgerBalancingData()
        {
            XElement VoucherXelement = new XElement("Ledger");
            // Only grid rows whose Select value equals 1 are processed. They are handled one after
            // another in list order, and each row issues its own query and posts its own lines.
            List<RoomCheckOutBodyData> IDataSource = _viewModel._roomCheckOutDataSource.Where(x => x.Select.Equals(1)).ToList();

            if (IDataSource != null && IDataSource.Count > 0)
            {
                // The header's RCIVoucherNo is split by vsd. Only a result of exactly two parts is
                // accepted there as series and number.
                string[] voucherSeriesAndNo = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.RCIVoucherNo);
                if (voucherSeriesAndNo.Length != 2)
                {
                    // Fallback split on single spaces. A value such as "AB 12" gives ["AB", "12"].
                    // A value with more spaces gives more parts, and only the first two are used
                    // below. A value without a space gives one part, and every row is then
                    // skipped.
                    voucherSeriesAndNo = _viewModel._headerData.RCIVoucherNo.Split(' ');
                }

                // Fewer than two parts means there is no series and number pair. No room is
                // queried, and the method returns the Ledger element with no lines added.
                if (voucherSeriesAndNo != null && voucherSeriesAndNo.Count() > 1)
                {
                    foreach (RoomCheckOutBodyData i in IDataSource)
                    {
                        // Request for one room: a Room element wrapping RoomData with the room id,
                        // the RoomCheckIn menu item number, and the voucher series (VS) and number
                        // (VN). The same VS and VN go with every selected room, so the rooms are
                        // told apart only by RoomId.
                        XElement VoucherNoXEle = new XElement("Room", new XElement("RoomData", new XAttribute("RoomId", i.Room.Id), new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RoomCheckIn)), new XAttribute("VS", voucherSeriesAndNo[0]), new XAttribute("VN", voucherSeriesAndNo[1])));

                        // The procedure name and request go to dch along with TransType.External.
                        // The returned string is parsed as XML below. An empty or null string
                        // skips this room, and no ledger line is posted for it.
                        string Result = dch.GetResultFromDataBase(SPName.fsp_GetRoomCheckOutData.ToString(), VoucherNoXEle, TransType.External.ToString());
                        if (!string.IsNullOrEmpty(Result))
                        {

                            // Per-room values. They are declared inside the room loop, so
                            // RoundOffAmt, the amounts and the rates start at zero for each room,
                            // and the round-off line at the end covers only this room. LuxuryTax,
                            // LuxuryTaxRate, FinalDisc and FinalDiscRate stay 0 unless a child
                            // element supplies them.
                            decimal TotalAmount = new decimal(), RoomRent = new decimal(), Disc = new decimal(), VATRate = new decimal(), STRate = new decimal(), VAT = new decimal(), ST = new decimal(), LuxuryTaxRate = new decimal(), LuxuryTax = new decimal(), Gcharge = new decimal(), FinalDiscRate = 0, FinalDisc = 0, RoundOffAmt = 0;
                            int Days = 0;
                            // Tax account ids start at 0 and are set only when a BodyTaxAccounts
                            // element is read. The loop below walks elements in document order.
                            // The tax lines posted for a RoomCheckIn element therefore carry
                            // whatever ids an earlier BodyTaxAccounts element set, and 0 if none
                            // came first.
                            long AdvanceAcId = 0, VATAcId = 0, STAcId = 0, DelAcId = 0;
                            // XElement.Parse throws on text that is not well-formed XML, so a
                            // non-empty result must be a single XML document.
                            XElement root = XElement.Parse(Result);
                            // Only elements two levels below the parsed root are examined.
                            // RoomCheckIn and BodyTaxAccounts are looked for at that level, and
                            // other names there are ignored.
                            foreach (XElement rt in root.Elements().Elements())
                            {
                                if (rt.Name.ToString() == "RoomCheckIn")
                                {
                                    foreach (XElement sb in rt.Elements())
                                    {
                                        // Every attribute read here must be present.
                                        // XElement.Attribute returns null for a missing one, and
                                        // reading Value then throws. Convert throws on text that
                                        // is not a number. If several RoomCheckInData elements
                                        // appear, each one runs its own full posting pass with its
                                        // own values.
                                        if (sb.Name.ToString() == "RoomCheckInData")
                                        {
                                            TotalAmount = Convert.ToDecimal(sb.Attribute("TotalAmount").Value);
                                            Gcharge = Convert.ToDecimal(sb.Attribute("GuestCharge").Value);
                                            RoomRent = Convert.ToDecimal(sb.Attribute("RoomRent").Value);
                                            Disc = Convert.ToDecimal(sb.Attribute("Disc").Value);
                                            VATRate = Convert.ToDecimal(sb.Attribute("VATRate").Value);
                                            STRate = Convert.ToDecimal(sb.Attribute("STRate").Value);
                                            VAT = Convert.ToDecimal(sb.Attribute("VAT").Value);
                                            ST = Convert.ToDecimal(sb.Attribute("ST").Value);
                                            // AdvanceAccountId is the account used for every cash
                                            // and guest-charge line of this pass, in both
                                            // directions.
                                            AdvanceAcId = Convert.ToInt64(sb.Attribute("AdvanceAccountId").Value);
                                            // Days is the day count the stored totals are spread
                                            // over. Each per-day share below divides by it, so any
                                            // loop body that runs while Days is 0 throws
                                            // DivideByZeroException from decimal division.
                                            Days = Convert.ToInt32(sb.Attribute("Days").Value);
                                            if (sb.HasElements)
                                            {
                                                // Luxury-tax and final-discount values are optional
                                                // attributes on grandchildren of RoomCheckInData.
                                                // When an attribute appears on several of them, the
                                                // last value read is kept.
                                                foreach (XElement sbc in sb.Elements().Elements())
                                                {
                                                    if (sbc.Attribute("LuxuryTaxRate") != null) LuxuryTaxRate = Convert.ToDecimal(sbc.Attribute("LuxuryTaxRate").Value);
                                                    if (sbc.Attribute("LuxuryTax") != null) LuxuryTax = Convert.ToDecimal(sbc.Attribute("LuxuryTax").Value);
                                                    if (sbc.Attribute("FinalDiscRate") != null) FinalDiscRate = Convert.ToDecimal(sbc.Attribute("FinalDiscRate").Value);
                                                    if (sbc.Attribute("FinalDisc") != null) FinalDisc = Convert.ToDecimal(sbc.Attribute("FinalDisc").Value);
                                                }
                                            }

                                            // Ledger dates are counted forward from the row's
                                            // check-in date, one calendar day per loop pass.
                                            DateTime dtCCheckIn = Convert.ToDateTime(i.CheckInDate);

                                            // Two layouts, depending on which count is larger. If
                                            // CheckIndays exceeds Days, days 0 to Days-1 get
                                            // difference lines and days Days to CheckIndays-1 get
                                            // lines built only from the row. Otherwise days 0 to
                                            // CheckIndays-1 get difference lines and days
                                            // CheckIndays to Days-1 get lines built only from the
                                            // stored values. Example: Days 2 and CheckIndays 4
                                            // give two difference days, then two row-only days.
                                            if (i.CheckIndays > Days)
                                            {
                                                for (int a = 0; a < Days; a++)
                                                {
                                                    // Per-day share of each stored total. With RoomRent
                                                    // 2000 and Days 2, vRoomRent is 1000. These values
                                                    // are recomputed on every pass, so the sign flips
                                                    // made while posting do not carry over into the next
                                                    // day.
                                                    decimal vTotalAmount = TotalAmount / Days,
                                                            vRoomRent = RoomRent / Days, vDisc = Disc / Days,
                                                            vVAT = VAT / Days, vST = ST / Days, vGcharge = Gcharge / Days,
                                                            vLuxuryTax = LuxuryTax / Days, vFinalDisc = FinalDisc / Days, vCashCredit = 0;
                                                    // Each line is dated with its stay day, formatted
                                                    // yyyy-MM-dd: check-in plus a days. The voucher
                                                    // header date is not used here.
                                                    string Dates = dtCCheckIn.AddDays(a).ToString("yyyy-MM-dd");
                                                    // Guest-charge difference per day: the stored
                                                    // GuestCharge minus the row's, spread over the row's
                                                    // CheckIndays. Example: stored 300, row 0 and
                                                    // CheckIndays 3 give 100 on each of the Days passes.
                                                    // This branch posts it whatever
                                                    // CalcTaxClassInRoomCheckOut is. The other branch
                                                    // divides the same difference by Days instead.
                                                    decimal Advance = (Gcharge - i.GuestCharge) / i.CheckIndays; // guest charge
                                                    if (Advance != 0)
                                                    {
                                                        // Sign rule used by every posting in this method. A
                                                        // positive amount goes in the last amount slot. A
                                                        // negative amount is negated and goes in the first
                                                        // slot. This matches the Debit, Credit argument
                                                        // order of the round-off call at the end. A zero
                                                        // amount posts no line.
                                                        if (Advance > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    AdvanceAcId,
                                                                    0, Advance,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            Advance = -1 * Advance;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     AdvanceAcId,
                                                                     Advance, 0, string.Empty);
                                                        }
                                                    }


                                                    // With CalcTaxClassInRoomCheckOut off, the cash line
                                                    // is the stored per-day net amount less the row's
                                                    // per-day assessable value. Each tax line is the
                                                    // stored per-day tax less the row's per-day tax, so
                                                    // only the change between the two is posted.
                                                    if (!LoginUserOptions.CalcTaxClassInRoomCheckOut)
                                                    {
                                                        if (_viewModel._headerData.Inclusive)
                                                        {
                                                            // Inclusive headers hold tax inside the rent, so the
                                                            // tax is backed out of it. The service-tax and VAT
                                                            // base divides rent after discount by (100 + STRate
                                                            // + VATRate) percent. The luxury base divides the
                                                            // undiscounted rent by (100 + LuxuryTaxRate)
                                                            // percent. Example: vRoomRent 1180, vDisc 0, VATRate
                                                            // 18 and other rates 0 give base 1000 and TempVAT
                                                            // 180, so cash is 1000 less vFinalDisc. Each tax is
                                                            // rounded to 2 decimals before it is subtracted.
                                                            decimal TempAssVal = (vRoomRent - vDisc) * 100 / (100 + STRate + VATRate),
                                                                TempAssVal1 = vRoomRent * 100 / (100 + LuxuryTaxRate),
                                                                TempST = Math.Round(TempAssVal * STRate / 100, 2),
                                                                TempVAT = Math.Round(TempAssVal * VATRate / 100, 2),
                                                                TempLDelTax = Math.Round(TempAssVal1 * LuxuryTaxRate / 100, 2);
                                                            vCashCredit = vRoomRent - vDisc - TempST - TempVAT - TempLDelTax - vFinalDisc;
                                                        }
                                                        else
                                                        {
                                                            // Exclusive headers add tax on top of the rent. The
                                                            // per-day cash share is therefore rent less both
                                                            // discounts, with no tax backed out.
                                                            vCashCredit = vRoomRent - vDisc - vFinalDisc;
                                                        }
                                                        // Row amounts are spread over the row's CheckIndays.
                                                        // Example: stored share 1000, row AssVal 2700 and
                                                        // FinalDisc 0 over 3 days give 1000 - 900 = 100 to
                                                        // post. The three tax lines are reduced the same
                                                        // way, so a tax whose stored and row shares match
                                                        // posts nothing.
                                                        vCashCredit -= ((i.AssVal - i.FinalDisc) / i.CheckIndays);
                                                        vVAT -= (i.VAT / i.CheckIndays);
                                                        vST -= (i.ST / i.CheckIndays);
                                                        vLuxuryTax -= (i.LuxuryTax / i.CheckIndays);
                                                    }
                                                    else
                                                    {
                                                        // With the flag on, the row's taxes are folded back
                                                        // into the cash line and the tax lines reverse them.
                                                        // Cash is the stored (rent - discount) share, minus
                                                        // the row's (rent - discount) share, plus the row's
                                                        // per-day VAT, ST and luxury tax. Each tax line is
                                                        // minus the row's per-day tax. Example: row VAT 90
                                                        // over 3 days adds 30 to cash and gives a VAT line
                                                        // of -30. The stored per-day taxes are replaced
                                                        // here.
                                                        vCashCredit = vRoomRent - vDisc;
                                                        vCashCredit = vCashCredit - ((i.RoomRent - i.Disc) / i.CheckIndays) + (i.VAT / i.CheckIndays) + (i.ST / i.CheckIndays) + (i.LuxuryTax / i.CheckIndays);
                                                        vVAT = 0 - (i.VAT / i.CheckIndays);
                                                        vST = 0 - (i.ST / i.CheckIndays);
                                                        vLuxuryTax = 0 - (i.LuxuryTax / i.CheckIndays);
                                                    }

                                                    // In this loop the cash difference goes to
                                                    // AdvanceAcId without rounding, and RoundOffAmt is
                                                    // not changed.
                                                    if (vCashCredit != 0)
                                                    {
                                                        if (vCashCredit > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    AdvanceAcId,
                                                                    0, vCashCredit,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vCashCredit = -1 * vCashCredit;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     AdvanceAcId,
                                                                     vCashCredit, 0, string.Empty);
                                                        }
                                                    }

                                                    // Service-tax, VAT and luxury-tax lines follow the
                                                    // same zero-skip and sign rule. They go to STAcId,
                                                    // VATAcId and DelAcId, each still 0 unless a
                                                    // BodyTaxAccounts element was read before this
                                                    // RoomCheckIn element.
                                                    if (vST != 0)
                                                    {
                                                        if (vST > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    STAcId,
                                                                    0, vST,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vST = -1 * vST;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     STAcId,
                                                                     vST, 0, string.Empty);
                                                        }
                                                    }

                                                    // The VAT difference goes to VATAcId. With the flag
                                                    // on, that id comes from the header and not from the
                                                    // query result.
                                                    if (vVAT != 0)
                                                    {
                                                        if (vVAT > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    VATAcId,
                                                                    0, vVAT,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vVAT = -1 * vVAT;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     VATAcId,
                                                                     vVAT, 0, string.Empty);
                                                        }
                                                    }

                                                    // The luxury-tax difference goes to DelAcId, which
                                                    // BodyTaxAccounts fills from its BEDAccountId
                                                    // attribute.
                                                    if (vLuxuryTax != 0)
                                                    {
                                                        if (vLuxuryTax > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    DelAcId,
                                                                    0, vLuxuryTax,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vLuxuryTax = -1 * vLuxuryTax;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     DelAcId,
                                                                     vLuxuryTax, 0, string.Empty);
                                                        }
                                                    }
                                                }

                                                // Days beyond the stored Days, up to the row's
                                                // CheckIndays. The stored data covers none of these
                                                // days, so each day posts the negated per-day
                                                // amounts of the row itself.
                                                for (int a = 0; a < i.CheckIndays - Days; a++)
                                                {
                                                    decimal vTotalAmount = TotalAmount / Days,
                                                            vRoomRent = RoomRent / Days, vDisc = Disc / Days,
                                                            vVAT = VAT / Days, vST = ST / Days, vGcharge = Gcharge / Days,
                                                            vLuxuryTax = LuxuryTax / Days, vFinalDisc = FinalDisc / Days, vCashCreditCO = 0;
                                                    // Dates continue where the first loop stopped. With
                                                    // Days 2, pass a = 0 is dated two days after
                                                    // check-in.
                                                    string Dates = dtCCheckIn.AddDays(Days + a).ToString("yyyy-MM-dd");
                                                    if (_viewModel._headerData.Inclusive)
                                                    {
                                                        // Same inclusive back-out as above, but using the
                                                        // row's own rates and amounts per day of
                                                        // CheckIndays. Example: row RoomRent 3540, Disc 0,
                                                        // CheckIndays 3, VATRate 18 and other rates 0 give
                                                        // base 1000 and TempVAT 180, so the cash share is
                                                        // 1000 less FinalDisc/3.
                                                        decimal TempAssVal = (i.RoomRent - i.Disc) / i.CheckIndays * 100 / (100 + i.STRate + i.VATRate),
                                                                        TempAssVal1 = i.RoomRent / i.CheckIndays * 100 / (100 + i.LuxuryTaxRate),
                                                                        TempST = Math.Round(TempAssVal * i.STRate / 100, 2),
                                                                        TempVAT = Math.Round(TempAssVal * i.VATRate / 100, 2),
                                                                        TempLDelTax = Math.Round(TempAssVal1 * i.LuxuryTaxRate / 100, 2);
                                                        vCashCreditCO = ((i.RoomRent - i.Disc - i.FinalDisc) / i.CheckIndays) - TempST - TempVAT - TempLDelTax;
                                                    }
                                                    else
                                                    {
                                                        vCashCreditCO = (i.RoomRent - i.Disc - i.FinalDisc) / i.CheckIndays;
                                                    }
                                                    // Cash and all three taxes are negated, so the row's
                                                    // per-day amounts are posted back out.
                                                    // CalcTaxClassInRoomCheckOut is not checked in this
                                                    // loop.
                                                    vCashCreditCO = 0 - vCashCreditCO;
                                                    vVAT = 0 - (i.VAT / i.CheckIndays);
                                                    vST = 0 - (i.ST / i.CheckIndays);
                                                    vLuxuryTax = 0 - (i.LuxuryTax / i.CheckIndays);

                                                    if (vCashCreditCO != 0)
                                                    {
                                                        if (vCashCreditCO > 0)
                                                        {

                                                            // Cash lines here are rounded to whole units, with
                                                            // midpoints rounded away from zero, and the rounded
                                                            // magnitude is posted. RoundOffAmt gains the rounded
                                                            // value minus the unrounded one. Example: 1234.56
                                                            // posts 1235 and adds 0.44, while 1234.40 posts 1234
                                                            // and adds -0.40.
                                                            decimal RoundOffAmtT = Math.Round(vCashCreditCO, 0, MidpointRounding.AwayFromZero);
                                                            RoundOffAmt = RoundOffAmt + (RoundOffAmtT - vCashCreditCO);

                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    AdvanceAcId,
                                                                    0, RoundOffAmtT,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vCashCreditCO = -1 * vCashCreditCO;

                                                            // The same rounding is applied to the negated
                                                            // magnitude. RoundOffAmt therefore tracks rounding
                                                            // of magnitudes, not which slot a line went to.
                                                            decimal RoundOffAmtT = Math.Round(vCashCreditCO, 0, MidpointRounding.AwayFromZero);
                                                            RoundOffAmt = RoundOffAmt + (RoundOffAmtT - vCashCreditCO);

                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     AdvanceAcId,
                                                                     RoundOffAmtT, 0, string.Empty);
                                                        }
                                                    }

                                                    // Tax reversals are posted unrounded. A positive row
                                                    // tax becomes a negative value here, so it lands in
                                                    // the first amount slot.
                                                    if (vST != 0)
                                                    {
                                                        if (vST > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    STAcId,
                                                                    0, vST,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vST = -1 * vST;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     STAcId,
                                                                     vST, 0, string.Empty);
                                                        }
                                                    }

                                                    // The VAT reversal follows the same rule to VATAcId.
                                                    if (vVAT != 0)
                                                    {
                                                        if (vVAT > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    VATAcId,
                                                                    0, vVAT,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vVAT = -1 * vVAT;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     VATAcId,
                                                                     vVAT, 0, string.Empty);
                                                        }
                                                    }

                                                    // The luxury-tax reversal follows the same rule to
                                                    // DelAcId.
                                                    if (vLuxuryTax != 0)
                                                    {
                                                        if (vLuxuryTax > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    DelAcId,
                                                                    0, vLuxuryTax,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vLuxuryTax = -1 * vLuxuryTax;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     DelAcId,
                                                                     vLuxuryTax, 0, string.Empty);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Overlap days when the row's CheckIndays is at most
                                                // Days. The difference rules match the first branch
                                                // with two changes: the guest-charge difference is
                                                // spread over Days and skipped when the flag is on,
                                                // and the cash line is rounded and added into
                                                // RoundOffAmt.
                                                for (int a = 0; a < i.CheckIndays; a++)
                                                {
                                                    decimal vTotalAmount = TotalAmount / Days,
                                                            vRoomRent = RoomRent / Days, vDisc = Disc / Days,
                                                            vVAT = VAT / Days, vST = ST / Days, vGcharge = Gcharge / Days,
                                                            vLuxuryTax = LuxuryTax / Days, vFinalDisc = FinalDisc / Days,
                                                            vCashCredit = 0;

                                                    string Dates = dtCCheckIn.AddDays(a).ToString("yyyy-MM-dd");
                                                    // Example: stored GuestCharge 300, row 0 and Days 3
                                                    // give 100 per day. The amount is posted on
                                                    // CheckIndays days only, so with CheckIndays 2 a
                                                    // total of 200 is posted here.
                                                    decimal Advance = ((Gcharge - i.GuestCharge) / Days);

                                                    if (Advance != 0 && !LoginUserOptions.CalcTaxClassInRoomCheckOut)
                                                    {
                                                        if (Advance > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    AdvanceAcId,
                                                                    0, Advance,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            Advance = -1 * Advance;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     AdvanceAcId,
                                                                     Advance, 0, string.Empty);
                                                        }
                                                    }


                                                    // With the flag off, the computation matches the
                                                    // first branch: the stored per-day net amount less
                                                    // the row's per-day assessable value, and the stored
                                                    // per-day taxes less the row's.
                                                    if (!LoginUserOptions.CalcTaxClassInRoomCheckOut)
                                                    {
                                                        if (_viewModel._headerData.Inclusive)
                                                        {
                                                            decimal TempAssVal = (vRoomRent - vDisc) * 100 / (100 + STRate + VATRate),
                                                                TempAssVal1 = vRoomRent * 100 / (100 + LuxuryTaxRate),
                                                                TempST = Math.Round(TempAssVal * STRate / 100, 2),
                                                                TempVAT = Math.Round(TempAssVal * VATRate / 100, 2),
                                                                TempLDelTax = Math.Round(TempAssVal1 * LuxuryTaxRate / 100, 2);
                                                            vCashCredit = vRoomRent - vDisc - TempST - TempVAT - TempLDelTax - vFinalDisc;
                                                        }
                                                        else
                                                        {
                                                            vCashCredit = vRoomRent - vDisc - vFinalDisc;
                                                        }
                                                        vCashCredit -= ((i.AssVal - i.FinalDisc) / i.CheckIndays);
                                                        vVAT -= (i.VAT / i.CheckIndays);
                                                        vST -= (i.ST / i.CheckIndays);
                                                        vLuxuryTax -= (i.LuxuryTax / i.CheckIndays);
                                                    }
                                                    else
                                                    {
                                                        // With the flag on, the guest charge is part of the
                                                        // cash credit in this branch, so it is not
                                                        // posted as Advance above.
                                                        vCashCredit = vRoomRent - vDisc - vFinalDisc + vGcharge;
                                                        // Example with the flag on: stored rent 3000 and
                                                        // Gcharge 300 over Days 3 give 1100 per day. Row
                                                        // rent 2000, GuestCharge 0 and VAT 60 over
                                                        // CheckIndays 2 give 1000 and add 30. Cash is 1100 -
                                                        // 1000 + 30 = 130, and the VAT line is -30.
                                                        vCashCredit = vCashCredit - ((i.RoomRent - i.Disc - i.FinalDisc + i.GuestCharge) / i.CheckIndays) + (i.VAT / i.CheckIndays) + (i.ST / i.CheckIndays) + (i.LuxuryTax / i.CheckIndays);
                                                        vVAT = 0 - (i.VAT / i.CheckIndays);
                                                        vST = 0 - (i.ST / i.CheckIndays);
                                                        vLuxuryTax = 0 - (i.LuxuryTax / i.CheckIndays);
                                                    }

                                                    if (vCashCredit != 0)
                                                    {
                                                        if (vCashCredit > 0)
                                                        {

                                                            // Rounded in the same way as the row-only loop.
                                                            // Example: 130.5 posts 131, and RoundOffAmt gains
                                                            // 0.5.
                                                            decimal RoundOffAmtT = Math.Round(vCashCredit, 0, MidpointRounding.AwayFromZero);
                                                            RoundOffAmt = RoundOffAmt + (RoundOffAmtT - vCashCredit);

                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    AdvanceAcId,
                                                                    0, RoundOffAmtT,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vCashCredit = -1 * vCashCredit;

                                                            decimal RoundOffAmtT = Math.Round(vCashCredit, 0, MidpointRounding.AwayFromZero);
                                                            RoundOffAmt = RoundOffAmt + (RoundOffAmtT - vCashCredit);

                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     AdvanceAcId,
                                                                     RoundOffAmtT, 0, string.Empty);
                                                        }
                                                    }

                                                    // Tax differences on overlap days stay unrounded and
                                                    // go to STAcId, VATAcId and DelAcId.
                                                    if (vST != 0)
                                                    {
                                                        if (vST > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    STAcId,
                                                                    0, vST,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vST = -1 * vST;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     STAcId,
                                                                     vST, 0, string.Empty);
                                                        }
                                                    }

                                                    if (vVAT != 0)
                                                    {
                                                        if (vVAT > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    VATAcId,
                                                                    0, vVAT,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vVAT = -1 * vVAT;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     VATAcId,
                                                                     vVAT, 0, string.Empty);
                                                        }
                                                    }

                                                    if (vLuxuryTax != 0)
                                                    {
                                                        if (vLuxuryTax > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    DelAcId,
                                                                    0, vLuxuryTax,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vLuxuryTax = -1 * vLuxuryTax;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     DelAcId,
                                                                     vLuxuryTax, 0, string.Empty);
                                                        }
                                                    }
                                                }

                                                // Days beyond the row's CheckIndays, up to Days.
                                                // Only stored values apply here, posted as per-day
                                                // shares starting on day CheckIndays after check-in.
                                                // No guest-charge line is posted in this loop.
                                                for (int a = 0; a < Days - i.CheckIndays; a++)
                                                {
                                                    decimal vTotalAmount = TotalAmount / Days,
                                                            vRoomRent = RoomRent / Days, vDisc = Disc / Days,
                                                            vVAT = VAT / Days, vST = ST / Days, vGcharge = Gcharge / Days,
                                                            vLuxuryTax = LuxuryTax / Days, vFinalDisc = FinalDisc / Days, vCashCreditCO = 0;
                                                    string Dates = dtCCheckIn.AddDays(i.CheckIndays + a).ToString("yyyy-MM-dd");
                                                    // With the flag off, cash is the stored per-day net
                                                    // amount, with tax backed out when the header is
                                                    // inclusive. vVAT, vST and vLuxuryTax keep the
                                                    // stored per-day shares set at the top of the pass,
                                                    // so each is posted as is.
                                                    if (!LoginUserOptions.CalcTaxClassInRoomCheckOut)
                                                    {
                                                        if (_viewModel._headerData.Inclusive)
                                                        {
                                                            decimal TempAssVal = (vRoomRent - vDisc) * 100 / (100 + STRate + VATRate),
                                                                TempAssVal1 = vRoomRent * 100 / (100 + LuxuryTaxRate),
                                                                TempST = Math.Round(TempAssVal * STRate / 100, 2),
                                                                TempVAT = Math.Round(TempAssVal * VATRate / 100, 2),
                                                                TempLDelTax = Math.Round(TempAssVal1 * LuxuryTaxRate / 100, 2);
                                                            vCashCreditCO = vRoomRent - vDisc - vFinalDisc - TempST - TempVAT - TempLDelTax;
                                                        }
                                                        else
                                                        {
                                                            vCashCreditCO = vRoomRent - vDisc - vFinalDisc;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With the flag on, the guest charge joins the cash
                                                        // share and the three tax values are zeroed. Only
                                                        // the cash line can be posted for these days.
                                                        vCashCreditCO = vRoomRent - vDisc - vFinalDisc + vGcharge;
                                                        vVAT = 0;
                                                        vST = 0;
                                                        vLuxuryTax = 0;
                                                    }

                                                    if (vCashCreditCO != 0)
                                                    {
                                                        if (vCashCreditCO > 0)
                                                        {
                                                            // Rounded and added into RoundOffAmt in the same way
                                                            // as the other row-only loop.
                                                            decimal RoundOffAmtT = Math.Round(vCashCreditCO, 0, MidpointRounding.AwayFromZero);
                                                            RoundOffAmt = RoundOffAmt + (RoundOffAmtT - vCashCreditCO);

                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    AdvanceAcId,
                                                                    0, RoundOffAmtT,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vCashCreditCO = -1 * vCashCreditCO;

                                                            decimal RoundOffAmtT = Math.Round(vCashCreditCO, 0, MidpointRounding.AwayFromZero);
                                                            RoundOffAmt = RoundOffAmt + (RoundOffAmtT - vCashCreditCO);

                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     AdvanceAcId,
                                                                     RoundOffAmtT, 0, string.Empty);
                                                        }
                                                    }

                                                    // With the flag on, this check and the two after it
                                                    // see 0 and post nothing.
                                                    if (vST != 0)
                                                    {
                                                        if (vST > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    STAcId,
                                                                    0, vST,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vST = -1 * vST;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     STAcId,
                                                                     vST, 0, string.Empty);
                                                        }
                                                    }

                                                    if (vVAT != 0)
                                                    {
                                                        if (vVAT > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    VATAcId,
                                                                    0, vVAT,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vVAT = -1 * vVAT;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     VATAcId,
                                                                     vVAT, 0, string.Empty);
                                                        }
                                                    }

                                                    if (vLuxuryTax != 0)
                                                    {
                                                        if (vLuxuryTax > 0)
                                                        {
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                    _fmData.MenuItemId,
                                                                    _viewModel._transId, 1, Dates,
                                                                    _viewModel._headerData.Branch.BaseData.Id,
                                                                    _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                    DelAcId,
                                                                    0, vLuxuryTax,
                                                                    string.Empty);
                                                        }
                                                        else
                                                        {
                                                            vLuxuryTax = -1 * vLuxuryTax;
                                                            new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                                                     _fmData.MenuItemId,
                                                                     _viewModel._transId, 1, Dates,
                                                                     _viewModel._headerData.Branch.BaseData.Id,
                                                                     _viewModel._headerData.CustomerAccount.BaseData.Id,
                                                                     DelAcId,
                                                                     vLuxuryTax, 0, string.Empty);
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                                else if (rt.Name.ToString() == "BodyTaxAccounts")
                                {
                                    // With the flag off, all three tax account ids come from the
                                    // query result. When there are several children, the last one
                                    // read wins.
                                    if (!LoginUserOptions.CalcTaxClassInRoomCheckOut)
                                    {
                                        foreach (XElement ze in rt.Elements())
                                        {
                                            VATAcId = Convert.ToInt64(ze.Attribute("VATAccountId").Value);
                                            STAcId = Convert.ToInt64(ze.Attribute("STAccountId").Value);
                                            DelAcId = Convert.ToInt64(ze.Attribute("BEDAccountId").Value);
                                        }
                                    }
                                    else
                                    {
                                        // With the flag on, VAT goes to the header's VATAccountId.
                                        // The ST account and the BEDAccountId account used for
                                        // luxury tax still come from the query, and the last child
                                        // read wins.
                                        VATAcId = _viewModel._headerData.VATAccountId;
                                        foreach (XElement ze in rt.Elements())
                                        {
                                            DelAcId = Convert.ToInt64(ze.Attribute("BEDAccountId").Value);
                                            STAcId = Convert.ToInt64(ze.Attribute("STAccountId").Value);
                                        }
                                    }
                                }
                            }
                            // Runs after every element of this room's result is processed, so it
                            // covers the rounding from every RoomCheckInData pass of the room. A
                            // total of exactly 0 posts no line.
                            if (RoundOffAmt != 0)
                            {
                                long RoundOffAc = 0;
                                // The login session's general settings choose the account.
                                // DoNotPostToSaleAccount equal to 1 selects its sales round-off
                                // account. Any other value selects the header's income account.
                                GeneralSettingsRoundoffSettingsData GSData = LoginUserSession._getGeneralSettingsData;
                                if (GSData.DoNotPostToSaleAccount == 1)
                                {
                                    RoundOffAc = GSData.SalesRoundoffAccount.BaseData.Id;
                                }
                                else
                                {
                                    RoundOffAc = _viewModel._headerData.IncomeAccount.BaseData.Id;
                                }

                                decimal Debit = 0, Credit = 0;
                                // A negative total, meaning rounding reduced magnitudes overall,
                                // goes in the Debit slot. A positive total goes in Credit.
                                // Example: +0.44 and -0.40 net to +0.04, posted as a Credit of
                                // 0.04.
                                if (RoundOffAmt < 0)
                                {
                                    Debit = Math.Abs(RoundOffAmt);
                                }
                                else
                                {
                                    Credit = Math.Abs(RoundOffAmt);
                                }
                                // Unlike the stay lines, this line is dated with the header's
                                // DateAsString, and MenuItemId passes through Convert.ToInt32.
                                new VoucherDataHelper().AddLedgerDataXElement(VoucherXelement,
                                        Convert.ToInt32(_fmData.MenuItemId),
                                        _viewModel._transId, 1, _viewModel._headerData.DateAsString,
                                        _viewModel._headerData.Branch.BaseData.Id,
                                        _viewModel._headerData.CustomerAccount.BaseData.Id,
                                        RoundOffAc,
                                        Debit, Credit,
                                        string.Empty);
                            }
                        }
                    }
                }
            }

            // The element is returned even when no line was added, so the caller receives an empty
            // Ledger element rather than null.
            return VoucherXelement;
        }

    }
}
