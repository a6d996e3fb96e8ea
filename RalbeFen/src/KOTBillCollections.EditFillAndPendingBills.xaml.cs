/*
 * Loads a saved KOT bill collection voucher from XML into the shared _viewModel and implements the
 * ITransaction calls and the toolbar buttons around it. The fill method processes only HeaderData
 * elements. It resolves master records through the lh helpers against lists held on the view
 * model, then reads nested BillsData, CashData, CardData and ChequeData rows into the body, cash,
 * card and cheque sources. After that it refreshes the footer and finally assigns several summary
 * fields from header attributes, so those attributes are the values that remain. The other members
 * delegate to the ch, vsd, dch and msh helpers using _fmData, or switch the content panel to
 * related KOT screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for KOTBillCollections.xaml
    /// </summary>
    public partial class KOTBillCollections : UserControl, ITransaction
    {
        /// <summary>
        /// Other top-level elements are skipped without error. Several header attributes are read
        /// without a null check: TransId (in edit mode), SectionId, Date, CustomerName, Mobile,
        /// Remarks, Card, Cash, Refund, InstrumentNo and InstrumentDetails. If any of these is
        /// missing, .Value on a null attribute throws NullReferenceException. Numeric fields use
        /// Convert, which throws FormatException on non-numeric text.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear,
            bool editMode)
        {

            foreach (XElement XEle in editedDataXEle.Elements())
            {
                if (XEle.Name.ToString() == "HeaderData")
                {
                    if (editMode)
                    {
                        // In edit mode the stored transaction id is kept on the view model.
                        // Otherwise _transId is set to 0, so the loaded data is not tied to the
                        // stored transaction.
                        _viewModel._transId = Convert.ToInt64(XEle.Attribute("TransId").Value);
                    }
                    else
                    {
                        _viewModel._transId = 0;
                    }

                  // Matches the section by Id within SectionList. If nothing matches, the list is
                  // empty and Section keeps whatever value it held before.
                  List<PartyMstData> _partyData=  _viewModel.SectionList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(XEle.Attribute("SectionId").Value))).ToList();

                  if (_partyData.Count > 0)
                  {
                      _viewModel._headerData.Section = _partyData[0];
                  }

                  if (XEle.Attribute("TableNoId") != null)
                  {
                      // TableNo is resolved from AllTableNoList by the given id. Later steps read
                      // TableNo.PreferencesData, so they depend on this lookup.
                      _viewModel._headerData.TableNo =
                        lh.GetPartyMstDataByGivenList(XEle.Attribute("TableNoId").Value,
                            _viewModel.AllTableNoList);

                      if (XEle.Attribute("TemporaryTable") != null)
                      {
                          // TemporaryTable is stored in the table's PreferencesData.DueDays. A
                          // value of 1 switches the DivisionId branch below away from the
                          // SplitList lookup.
                          _viewModel._headerData.TableNo.PreferencesData.DueDays = Convert.ToInt32(XEle.Attribute("TemporaryTable").Value);
                      }

                  }

                  if (XEle.Attribute("DivisionId") != null)
                  {

                      Int64 _splitId = Convert.ToInt64(XEle.Attribute("DivisionId").Value);

                      // Example: DivisionId 4 on a table whose DueDays is not 1 looks up id 4 in
                      // SplitList. DivisionId 0, or any value on a table with DueDays 1, falls to
                      // the else branch instead.
                      if (_splitId > 0 && _viewModel._headerData.TableNo.PreferencesData.DueDays != 1)
                      {
                          // If no split has this id, the list is empty and Split is left
                          // unchanged.
                          List<CommonMstData> com = _viewModel.SplitList.Where(x => x.Id.Equals(_splitId)).ToList();

                          if (com != null && com.Count > 0)
                          {
                              _viewModel._headerData.Split = com[0];
                          }
                      }
                      else
                      {
                          // MultiSplit receives the raw DivisionId. In the else branch this value
                          // is either not positive or belongs to a table with DueDays 1.
                          _viewModel._headerData.MultiSplit =
                          Convert.ToInt32(XEle.Attribute("DivisionId").Value);

                          if (_viewModel._headerData.TableNo.PreferencesData.DueDays == 1)
                          {

                              // Example: table "T5" with DueDays 1 and DivisionId 3 gives
                              // MultiSplit 3 and Transporter.RoleId 3, and the table's name
                              // becomes "T5 3".
                              _viewModel._headerData.TableNo.PreferencesData.Transporter.RoleId = _viewModel._headerData.MultiSplit;
                              // The suffix is appended to the existing BaseData.Name on the object
                              // returned by the lookup.
                              _viewModel._headerData.TableNo.BaseData.Name = _viewModel._headerData.TableNo.BaseData.Name + " " + _viewModel._headerData.TableNo.PreferencesData.Transporter.RoleId.ToString();

                          }

                      }
                  }

                  if (XEle.Attribute("WaiterId") != null)
                  {
                      // Waiter and Captain are resolved with GetCommonMstData from their ids and
                      // are only set when the attribute exists.
                      _viewModel._headerData.Waiter =
                       lh.GetCommonMstData(XEle.Attribute("WaiterId").Value);
                  }

                  if (XEle.Attribute("CaptainId") != null)
                  {
                      _viewModel._headerData.Captain =
                       lh.GetCommonMstData(XEle.Attribute("CaptainId").Value);
                  }

                  // Date has no null check, so every HeaderData element must carry a Date
                  // attribute.
                  _viewModel._headerData.Date = Convert.ToDateTime(XEle.Attribute("Date").Value);

                    if (XEle.Attribute("BranchId") != null)
                    {
                        // The branch master is fetched from the database by id together with its
                        // VS text.
                        _viewModel._headerData.Branch =
                            lh.GetMasterDataWithVSTextFromDataBaseUsingMstId(
                                XEle.Attribute("BranchId").Value);

                    }
                    if (XEle.Attribute("ExchangeRateTypeId") != null)
                    {
                        _viewModel._headerData.ExchangeRateType = lh.GetCommonMstData(XEle.Attribute("ExchangeRateTypeId").Value);

                    }
                  if (XEle.Attribute("LocationId") != null)
                  {
                      _viewModel._headerData.Location =
                          lh.GetCommonMstData(
                              XEle.Attribute("LocationId").Value);
                  }

                  if (XEle.Attribute("BinId") != null)
                  {
                      _viewModel._headerData.StorageBin =
                          lh.GetCommonMstData(
                              XEle.Attribute("BinId").Value);
                  }

                  if (XEle.Attribute("DepartmentId") != null)
                  {
                      // The department id is resolved against DivisionList and stored as the
                      // header's Division.
                      _viewModel._headerData.Division =
                          lh.GetCommonMstDataByGivenList(XEle.Attribute("DepartmentId").Value, _viewModel.DivisionList);
                  }

                  if (XEle.Attribute("Broker") != null)
                  {
                      // The Broker attribute holds the header's Address text.
                      _viewModel._headerData.Address = XEle.Attribute("Broker").Value;
                  }

                  if (XEle.Attribute("Waybill") != null)
                  {
                      int _persons=0;

                      // Waybill carries the number of persons. If the text is not an integer,
                      // TryParse leaves _persons at 0, so NoOfPersons becomes 0 rather than
                      // throwing.
                      Int32.TryParse(XEle.Attribute("Waybill").Value, out _persons);
                      _viewModel._headerData.NoOfPersons = _persons;

                  }

                  if (XEle.Attribute("AccountId") != null)
                  {
                      // The party is first fetched from the database by id, then passed with
                      // PartyList to ValidateWithGivenIdAndList, whose return value becomes Party.
                      CommonMstData commondata =
                      lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("AccountId").Value);

                      _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(commondata, _viewModel.PartyList);
                  }

                  if (XEle.Attribute("VoucherTypeId") != null)
                  {
                      int _creditBill = 0;
                      // VoucherTypeId is stored as the IsCreditBill flag, and non-numeric text
                      // gives 0.
                      Int32.TryParse(XEle.Attribute("VoucherTypeId").Value, out _creditBill);
                      _viewModel._headerData.IsCreditBill = _creditBill;
                  }
                  // CustomerName and Mobile are required. Unlike most header attributes they have
                  // no null check.
                  _viewModel._headerData.CustomerName = XEle.Attribute("CustomerName").Value;
                  _viewModel._headerData.Mobile = XEle.Attribute("Mobile").Value;

                  // Everything from here to the end of header processing sits inside this block:
                  // the tax and tender accounts, loyalty, remarks, room, all bill and tender rows,
                  // and the footer and summary totals. If ContraAccountId is absent, none of these
                  // are loaded.
                  if (XEle.Attribute("ContraAccountId") != null)
                  {
                      CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("ContraAccountId").Value);

                      _viewModel._headerData.SalesAccount = lh.ValidateWithGivenIdAndList(contraAccount, _viewModel.SalesAccountList);


                      // The VAT, ST, SHEdCess, EdCess, round-off, cash, card and loyalty accounts
                      // are each optional. Each follows the same pattern: a database lookup by id,
                      // then ValidateWithGivenIdAndList against its own list on the view model.
                      if (XEle.Attribute("VATAccountId") != null)
                      {
                          CommonMstData vatAccount =
                              lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("VATAccountId").Value);

                          _viewModel._headerData.VATAccount =
                              lh.ValidateWithGivenIdAndList(vatAccount, _viewModel.VATAccountList);
                      }

                      if (XEle.Attribute("STAccountId") != null)
                      {
                          CommonMstData stAccount = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("STAccountId").Value);
                          _viewModel._headerData.STAccount = lh.ValidateWithGivenIdAndList(stAccount, _viewModel.STAccountList);
                      }

                      if (XEle.Attribute("SHEdCessAccountId") != null)
                      {
                          CommonMstData shEdCessAccount =
                              lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("SHEdCessAccountId").Value);

                          _viewModel._headerData.SHEdCessAccount =
                              lh.ValidateWithGivenIdAndList(shEdCessAccount, _viewModel.SHEdCessAccountList);
                      }

                      if (XEle.Attribute("EdCessAccountId") != null)
                      {
                          CommonMstData edCessAccount =
                              lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("EdCessAccountId").Value);

                          _viewModel._headerData.EdCessAccount =
                              lh.ValidateWithGivenIdAndList(edCessAccount, _viewModel.EdCessAccountList);
                      }
                      if (XEle.Attribute("RoundoffAccountId") != null)
                      {
                          CommonMstData roundOffAccount = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("RoundoffAccountId").Value);

                          _viewModel._headerData.RoundoffAccount =
                              lh.ValidateWithGivenIdAndList(roundOffAccount, _viewModel.RoundoffAccountList);

                      }

                      if (XEle.Attribute("CashAccountId") != null)
                      {
                          CommonMstData cashAccount =
                              lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("CashAccountId").Value);
                          _viewModel._headerData.CashAccount = lh.ValidateWithGivenIdAndList(cashAccount, _viewModel.CashAccountList);
                      }

                      if (XEle.Attribute("CardAccountId") != null)
                      {
                          CommonMstData cardAccount =
                              lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("CardAccountId").Value);
                          _viewModel._headerData.CardAccount = lh.ValidateWithGivenIdAndList(cardAccount, _viewModel.CardAccountList);
                      }

                      if (XEle.Attribute("LoyalityAccId") != null)
                      {
                          CommonMstData loayalityAccount =
                                lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("LoyalityAccId").Value);
                          _viewModel._headerData.LoyalityAccount = lh.ValidateWithGivenIdAndList(loayalityAccount, _viewModel.LoyalityAccountList);
                      }

                      if (XEle.Attribute("LCardNo") != null)
                      {
                          _viewModel._headerData.LCardNo = XEle.Attribute("LCardNo").Value;
                          // The loyalty lookup is called right after LCardNo is stored. It runs
                          // only when the card number attribute exists.
                          GetCustomerLoyalityPointsInfo();
                      }

                      if (XEle.Attribute("AvailablePoints") != null)
                      {
                          // The available and redeemed points are assigned after the loyalty call,
                          // so the values from the XML are the ones left in the summary.
                          _viewModel._KOTBillCollectionSummaryData.AvailableLoyalityPoints = Convert.ToDecimal(XEle.Attribute("AvailablePoints").Value);
                      }

                      if (XEle.Attribute("RedimPoints") != null)
                      {
                          _viewModel._KOTBillCollectionSummaryData.RedimLoyalityPoints = Convert.ToDecimal(XEle.Attribute("RedimPoints").Value);

                      }
                      // Remarks has no null check and must be present whenever ContraAccountId is.
                      _viewModel._headerData.Remarks = XEle.Attribute("Remarks").Value;

                      if (XEle.Attribute("BeatId") != null)
                      {
                          int _isRoom = 0;
                          // Unlike Waybill, IsRoom is only assigned when BeatId parses.
                          // Non-numeric text leaves the previous value in place.
                          if (Int32.TryParse(XEle.Attribute("BeatId").Value, out _isRoom))
                              _viewModel._headerData.IsRoom = _isRoom;
                      }

                      if (XEle.Attribute("AreaId") != null)
                      {
                          CommonMstData room = lh.GetCommonMstData(XEle.Attribute("AreaId").Value);
                          // When RoomsList has entries, KotBillRoomsList is searched by the room's
                          // id. A match is reused; otherwise the fetched room is appended and
                          // selected. When RoomsList is empty, the room is appended without a
                          // search.
                          if (_viewModel.RoomsList.Count > 0)
                          {
                              List<CommonMstData> _roomData = _viewModel.KotBillRoomsList.Where(x => x.Id.Equals(room.Id)).ToList();
                              if (_roomData != null && _roomData.Count > 0)
                              {
                                  _viewModel._headerData.Room = _roomData[0];
                              }
                              else
                              {
                                  _viewModel.KotBillRoomsList.Add(room);
                                  _viewModel._headerData.Room = room;
                              }


                          }
                          else
                          {
                              _viewModel.KotBillRoomsList.Add(room);
                              _viewModel._headerData.Room = room;
                          }


                      }

                      if (XEle.Attribute("Vehicle") != null)
                      {
                          bool _isInclusive = false;
                          // Vehicle holds the Inclusive flag. Text other than true or false (in
                          // any casing) parses to false.
                          Boolean.TryParse(XEle.Attribute("Vehicle").Value, out _isInclusive);
                          _viewModel._headerData.Inclusive = _isInclusive;


                      }

                      // AssignBillToRoom is carried in the Email attribute and decides below where
                      // each bill's check-in id is stored. A missing or empty value leaves it as is.
                      if (XEle.Attribute("Email") != null && !string.IsNullOrEmpty(XEle.Attribute("Email").Value))
                          _viewModel._KOTBillCollectionSummaryData.AssignBillToRoom = Convert.ToInt32(XEle.Attribute("Email").Value);

                      // Rows sit two levels below the header, one container per child. A
                      // KOTBodyData is built for every grandchild, but only BillsData rows are
                      // added to the body source.
                      foreach (XElement childEle in XEle.Elements())
                      {
                          foreach (XElement ele in childEle.Elements())
                          {
                              KOTBodyData _bodyData = new KOTBodyData(_viewModel);

                              if (ele.Name.ToString() == "BillsData")
                              {
                                  // BillNo, BillId, Gross, Disc, VAT, ServiceTax, ServiceCharges,
                                  // SHEdCess, EdCess, BillValue, ServicesTransId, RoomId and
                                  // RoomCheckInTransId are required on each bill row. The amount
                                  // attributes outside this set are optional.
                                  _bodyData.BillNo = ele.Attribute("BillNo").Value;

                                  _bodyData.BillId = Convert.ToInt64(ele.Attribute("BillId").Value);

                                  _bodyData.Gross = Convert.ToDecimal(ele.Attribute("Gross").Value);

                                  if (ele.Attribute("NLCAmount") != null)
                                  {
                                      _bodyData.NLCAmount = Convert.ToDecimal(ele.Attribute("NLCAmount").Value);
                                  }

                                  _bodyData.Disc = Convert.ToDecimal(ele.Attribute("Disc").Value);

                                  if (ele.Attribute("AddlDisc") != null)
                                  {
                                      _bodyData.AddlDisc = Convert.ToDecimal(ele.Attribute("AddlDisc").Value);
                                  }

                                  if (ele.Attribute("AssVal") != null)
                                  {
                                      _bodyData.AssVal = Convert.ToDecimal(ele.Attribute("AssVal").Value);
                                  }

                                  _bodyData.VAT = Convert.ToDecimal(ele.Attribute("VAT").Value);

                                  if (ele.Attribute("RowWiseServiceCharges") != null)
                                  {
                                      _bodyData.RowWiseServiceCharges =
                                          Convert.ToDecimal(ele.Attribute("RowWiseServiceCharges").Value);
                                  }

                                  _bodyData.ST = Convert.ToDecimal(ele.Attribute("ServiceTax").Value);

                                  _bodyData.ServiceCharges =
                                  Convert.ToDecimal(ele.Attribute("ServiceCharges").Value);

                                  _bodyData.SHEdCess = Convert.ToDecimal(ele.Attribute("SHEdCess").Value);

                                  _bodyData.EdCess = Convert.ToDecimal(ele.Attribute("EdCess").Value);

                                  if (ele.Attribute("RoundOff") != null)
                                  {
                                      _bodyData.Roundoff = Convert.ToDecimal(ele.Attribute("RoundOff").Value);
                                  }

                                  // Net is derived rather than read. It excludes Gross, Disc,
                                  // AddlDisc, ServiceCharges and Roundoff. Example: AssVal 100,
                                  // RowWiseServiceCharges 10, ST 5, VAT 12.5 and both cesses 0
                                  // give a Net of 127.5.
                                  _bodyData.Net = _bodyData.AssVal + _bodyData.RowWiseServiceCharges + _bodyData.ST + _bodyData.VAT
                                           + _bodyData.SHEdCess + _bodyData.EdCess;

                                  // Continuing the example, TotalTaxes is 12.5 + 5 + 0 + 0 = 17.5,
                                  // which leaves out the row-wise service charges.
                                  _bodyData.TotalTaxes = _bodyData.VAT + _bodyData.ST + _bodyData.SHEdCess + _bodyData.EdCess;

                                  _bodyData.BillValue = Convert.ToDecimal(ele.Attribute("BillValue").Value);

                                  // Every bill loaded here is marked as selected.
                                  _bodyData.Select = 1;

                                  _bodyData.ServiceTransId = Convert.ToInt64(ele.Attribute("ServicesTransId").Value);

                                  // The summary's Room is reassigned for each bill, so the room of
                                  // the last bill row is the one that remains.
                                  _viewModel._KOTBillCollectionSummaryData.Room = lh.GetCommonMstDataByGivenList(
                                      ele.Attribute("RoomId").Value, _viewModel.RoomsList);

                                  // The same RoomCheckInTransId attribute is read two ways. When
                                  // the bill is assigned to a room it becomes the view model's
                                  // check-in transaction id; otherwise it is stored on the row as
                                  // ByCard. AssignBillToRoom is read from the summary data here,
                                  // after the header's Email attribute has set it above.
                                  if (_viewModel._KOTBillCollectionSummaryData.AssignBillToRoom == 1)
                                  {
                                      _viewModel._roomCheckInTransId = Convert.ToInt64(ele.Attribute("RoomCheckInTransId").Value);
                                  }
                                  else
                                  {
                                      // The id is converted with Convert.ToInt32 here, whereas the
                                      // room branch above uses Convert.ToInt64.
                                      _bodyData.ByCard = Convert.ToInt32(ele.Attribute("RoomCheckInTransId").Value);
                                  }
                             
                                  if (ele.HasElements)
                                  {
                                      // Only the PendingId attribute of child elements is used. If
                                      // several children carry one, the last child's value wins.
                                      foreach (XElement dataEle in ele.Elements())
                                      {
                                          if (dataEle.Attribute("PendingId") != null)
                                          {
                                              _bodyData.PendingId = Convert.ToInt64(dataEle.Attribute("PendingId").Value);
                                          }
                                      }
                                  }
                                  _viewModel._bodyDataSource.Add(_bodyData);
                              }

                              if (ele.Name.ToString() == "CashData")
                              {
                                  // On tender rows the attribute names do not match the fields
                                  // they fill: ExecutiveId supplies Currency, DepartmentId
                                  // supplies ExchangeRateType and DiscRate supplies ExchangeRate.
                                  // All of them are optional.
                                  KOTTenderWindowData _kotBillTd = new KOTTenderWindowData();

                                  if (ele.Attribute("ExecutiveId") != null)
                                  {
                                      _kotBillTd.Currency = lh.GetCommonMstData(ele.Attribute("ExecutiveId").Value);
                                  }

                                  if (ele.Attribute("DepartmentId") != null)
                                  {
                                      _kotBillTd.ExchangeRateType =
                                          lh.GetCommonMstData(ele.Attribute("DepartmentId").Value);
                                  }

                                  if (ele.Attribute("DiscRate") != null)
                                  {
                                      _kotBillTd.ExchangeRate = Convert.ToDecimal(ele.Attribute("DiscRate").Value);
                                  }

                                  if (ele.Attribute("Amount") != null)
                                  {
                                      _kotBillTd.Amount = Convert.ToDecimal(ele.Attribute("Amount").Value);
                                  }

                                  if (ele.Attribute("AmountInCC") != null)
                                  {
                                      _kotBillTd.AmountInCC = Convert.ToDecimal(ele.Attribute("AmountInCC").Value);
                                  }
                                  // Cash rows are only collected here. No cash total is recomputed
                                  // inside the loop.
                                  _viewModel._cashDataSource.Add(_kotBillTd);
                              }

                              if (ele.Name.ToString() == "CardData")
                              {
                                  KOTTenderWindowData _kotBillTd = new KOTTenderWindowData();

                                  if (ele.Attribute("ExecutiveId") != null)
                                  {
                                      _kotBillTd.Currency = lh.GetCommonMstData(ele.Attribute("ExecutiveId").Value);
                                  }

                                  if (ele.Attribute("DepartmentId") != null)
                                  {
                                      _kotBillTd.ExchangeRateType =
                                          lh.GetCommonMstData(ele.Attribute("DepartmentId").Value);
                                  }
                                  if (ele.Attribute("DiscRate") != null)
                                  {
                                      _kotBillTd.ExchangeRate = Convert.ToDecimal(ele.Attribute("DiscRate").Value);
                                  }

                                  if (ele.Attribute("LineInfo") != null)
                                  {
                                      // On card rows, LineInfo carries the card number and
                                      // TowardsVNo the approval number.
                                      _kotBillTd.CardNo = ele.Attribute("LineInfo").Value;

                                  }

                                  if (ele.Attribute("TowardsVNo") != null)
                                  {
                                      _kotBillTd.ApprovalNo = ele.Attribute("TowardsVNo").Value;
                                  }

                                  if (ele.Attribute("Amount") != null)
                                  {
                                      _kotBillTd.Amount = Convert.ToDecimal(ele.Attribute("Amount").Value);
                                  }

                                  if (ele.Attribute("AmountInCC") != null)
                                  {
                                      _kotBillTd.AmountInCC = Convert.ToDecimal(ele.Attribute("AmountInCC").Value);
                                  }
                                  _viewModel._cardDataSource.Add(_kotBillTd);
                              }

                              if (ele.Name.ToString() == "ChequeData")
                              {
                                  KOTTenderWindowData _kotBillTd = new KOTTenderWindowData();

                                  if (ele.Attribute("ExecutiveId") != null)
                                  {
                                      _kotBillTd.Currency = lh.GetCommonMstData(ele.Attribute("ExecutiveId").Value);
                                  }

                                  if (ele.Attribute("DepartmentId") != null)
                                  {
                                      _kotBillTd.ExchangeRateType =
                                          lh.GetCommonMstData(ele.Attribute("DepartmentId").Value);
                                  }

                                  if (ele.Attribute("ContraAccountId") != null)
                                  {
                                      // The cheque's ContraAccountId is resolved as party master
                                      // data, unlike the header's ContraAccountId, which is
                                      // validated against SalesAccountList.
                                      _kotBillTd.ChequeAccount =
                                          lh.GetPartyMstData(ele.Attribute("ContraAccountId").Value);
                                  }

                                  if ((ele.Attribute("InstrumentNo") != null))
                                  {
                                      _kotBillTd.InsNo = ele.Attribute("InstrumentNo").Value;
                                  }

                                  if (ele.Attribute("InstrumentDate") != null)
                                  {
                                      // The instrument date is parsed with Convert.ToDateTime,
                                      // which uses the current culture's date format.
                                      _kotBillTd.InsDate = Convert.ToDateTime(ele.Attribute("InstrumentDate").Value);
                                  }

                                  if (ele.Attribute("DiscRate") != null)
                                  {
                                      _kotBillTd.ExchangeRate = Convert.ToDecimal(ele.Attribute("DiscRate").Value);
                                  }

                                  if (ele.Attribute("Amount") != null)
                                  {
                                      _kotBillTd.Amount = Convert.ToDecimal(ele.Attribute("Amount").Value);
                                  }

                                  if (ele.Attribute("AmountInCC") != null)
                                  {
                                      _kotBillTd.AmountInCC = Convert.ToDecimal(ele.Attribute("AmountInCC").Value);
                                  }

                                  _viewModel._chequeDataSource.Add(_kotBillTd);

                                  // The cheque total is recomputed from AmountInCC after each
                                  // cheque is added. Example: cheques of 500 and 250.5 leave
                                  // Cheque at 750.5 once both are loaded.
                                  _viewModel._KOTBillCollectionSummaryData.Cheque = _viewModel._chequeDataSource.Sum(x => x.AmountInCC);
                              }
                          }
                      }
                      


                      // The footer update runs only after every row has been added. Card, Cash,
                      // AssignBillToRoom, Refund and the instrument fields are assigned after it,
                      // so the header's values are the ones left in the summary.
                      _viewModel.UpdateFooterDataKOTBillCollection();
                      // Card, Cash, Refund, InstrumentNo and InstrumentDetails have no null check
                      // and must be present on the header.
                      _viewModel._KOTBillCollectionSummaryData.Card = Convert.ToDecimal(XEle.Attribute("Card").Value);
                      _viewModel._KOTBillCollectionSummaryData.Cash = Convert.ToDecimal(XEle.Attribute("Cash").Value);
                      if (XEle.Attribute("Email") != null && !string.IsNullOrEmpty(XEle.Attribute("Email").Value))
                          _viewModel._KOTBillCollectionSummaryData.AssignBillToRoom = Convert.ToInt32(XEle.Attribute("Email").Value);

                      _viewModel._KOTBillCollectionSummaryData.Refund = Convert.ToDecimal(XEle.Attribute("Refund").Value);
                      _viewModel._KOTBillCollectionSummaryData.InstrumentNo = XEle.Attribute("InstrumentNo").Value;
                      _viewModel._KOTBillCollectionSummaryData.InstrumentDetails = XEle.Attribute("InstrumentDetails").Value;

                  }
                }
            }


        }

        /// <summary>
        /// A form with a positive BaseMenuItemId calls the two-argument overload. Any other value
        /// passes an extra argument of 1. The method returns true in both cases.
        /// </summary>
        public bool ConfigureTransaction()
        {
            if (_fmData.BaseMenuItemId > 0)
            {
                ch.ConfigurationInTransactions(_fmData, this);
            }
            else
            {
                ch.ConfigurationInTransactions(_fmData, this, 1);
            }
           
            return true;
        }

        public bool ValidTransaction()
        {
            // Validity comes entirely from EnteredDataIsValid.
            return (EnteredDataIsValid());
        }

        public void RefreshTransaction()
        {
            // Refresh is delegated to ch, which receives the form's _fmData.
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            // The view model is reset before focus moves to the table number combo. The last
            // voucher number is then rebuilt from the series and number stored in _fmData and
            // shown through VoucherSeriesDisplay with 0.
            _viewModel.ClearValues();
            this.comboTableNo.Focus();
            _viewModel._headerData.LastVNo =
                vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        private void AllPendingBills()
        {

          // The request has the shape KOT/KOTData with a MenuItemId attribute set to the integer
          // value of MenuItemId.KOTBill.
          XElement _xEle =
         new XElement("KOT",
             new XElement("KOTData",
                 new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.KOTBill))));

            // Rows come from the KOTFooterDetails stored procedure for the PendingBillCollections
            // transaction type. They are returned as objects and cast to PendingBillsWindowData.
            List<PendingBillsWindowData> _data =
           (dch.GetReportDataList(SPName.KOTFooterDetails.ToString(), _xEle,
                                TransType.PendingBillCollections.ToString(),
                                new PendingBillsWindowData()) as List<object>).Cast<PendingBillsWindowData>().ToList();

            if (_data != null && _data.Count > 0)
            {
                // The pending bills are shown in a modal 700 by 500 window with ok and cancel
                // buttons. If there are no rows, an information message is shown instead.
                PendingBillsUC _pendingUC = new PendingBillsUC(_data);
                CustomWindow sWindow = new CustomWindow(_pendingUC, "ok", "cancel", "");
                sWindow.Height = 500;
                sWindow.Width = 700;
                sWindow.ShowDialog();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "There are no Pending Bill'S");
            }



        }
        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            // Loads the KOT bill data for the selected table through GettableWiseKOTBillData.
            GettableWiseKOTBillData();
           
        }

        private void btnPendingBills_Click(object sender, RoutedEventArgs e)
        {
            AllPendingBills();
        }

        private void btnKOT_Click(object sender, RoutedEventArgs e)
        {
            // The KOT entry menu item is looked up in the session's menu list and the first match
            // is taken. If there is no match, indexing with [0] throws
            // ArgumentOutOfRangeException.
            LandevelMenuItemData dataSource = (from landevelData in LoginUserSession._LandevelMenuItemDataList
                                            where landevelData.MenuItemId.Equals(Convert.ToInt32(MenuItemId.KOTEntry))
                                            select landevelData).ToList()
                [0];

            MainWindowPanelHelper mp = new MainWindowPanelHelper();
            // The content panel switches to the screen for the found menu item's id.
            mp.AssignScreenToContentPanel(dataSource.MenuItemId);

        }

        private void btnKOTCancellation_Click(object sender, RoutedEventArgs e)
        {
            // This uses the same lookup-then-switch pattern as the KOT button, here for the KOT
            // cancellation menu item.
            LandevelMenuItemData dataSource = (from landevelData in LoginUserSession._LandevelMenuItemDataList
                                            where landevelData.MenuItemId.Equals(Convert.ToInt32(MenuItemId.KOTCancellation))
                                            select landevelData).ToList()
                [0];

            MainWindowPanelHelper mp = new MainWindowPanelHelper();
            mp.AssignScreenToContentPanel(dataSource.MenuItemId);
        }

        private void btnKOTBill_Click(object sender, RoutedEventArgs e)
        {
            // This uses the same lookup-then-switch pattern, here for the KOT bill menu item.
            LandevelMenuItemData dataSource = (from landevelData in LoginUserSession._LandevelMenuItemDataList
                                            where landevelData.MenuItemId.Equals(Convert.ToInt32(MenuItemId.KOTBill))
                                            select landevelData).ToList()
                [0];

            MainWindowPanelHelper mp = new MainWindowPanelHelper();
            mp.AssignScreenToContentPanel(dataSource.MenuItemId);
        }

        public int DeleteTransaction()
        {
            // Deletion is handed to DeleteMechanism, and 1 is returned whatever it does.
            DeleteMechanism();

            return 1;
        }
      
    }
}
