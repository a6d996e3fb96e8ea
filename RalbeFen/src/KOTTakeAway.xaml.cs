/*
 * Loads a saved take-away KOT voucher back into the form for editing, and saves, prints, reprints
 * or opens the print design for the current one. EditProcess sends the menu item, series and
 * number to a stored procedure as XML. A non-empty reply must pass an OTP check; then the form is
 * cleared and FillValuesOfTheTransactionForTheEditedVoucherNoForTakeAway hands each section
 * element of the reply to a filler that writes into the shared _viewModel header, body, summary
 * and loyalty objects. The fillers depend on each other through that shared state:
 * BodyFillingValues reads IsRowWiseSC and ServiceChargeRate set by the header and summary fillers,
 * and SummaryFillingValues reads the rows BodyFillingValues built, so the order of sections in the
 * reply matters. The editMode flag chooses between SaveMechanism and UpdateMechanism when
 * printing, and the voucherNo and _voucherSeries fields supply the number written into the header.
 */
using MessageType = TalleTor.LandevelEnums.MessageType;
namespace RalbeFen
{
    using DevExpress.Xpf.Grid;
    using PrivoLia;
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using TalleTor.Constants;
    using TalleTor.FusilEnums;
    using TalleTor.Helpers;
    using TalleTor.Rules;
    using ValdaVio;
    using ZendaVan;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Linq;

    public partial class KOTTakeAway : UserControl, ITransaction
    {
        /// <summary>
        /// For Manual Voucher No entering methodologies
        /// </summary>
        /// <param name="voucherSeries_Edit"></param>
        /// <param name="voucherNo_Edit"></param>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            // Exceptions from the lookup itself are already caught inside EditProcess, so this
            // catch mainly covers EditTransaction.
            try
            {
                string result = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                // An empty result means the query returned nothing; editMode is reset and
                // EditTransaction is called. A non-empty result is left alone here, whether or not
                // the OTP check passed.
                if (string.IsNullOrEmpty(result))
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Returns the raw XML reply of the edit-data query, or an empty string when the query
        /// returned nothing or threw before returning; the caller only tests whether it is empty.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            string result = string.Empty;
            try
            {
                // Request shape: a Voucher root holding one VoucherData element whose attributes
                // carry the menu item id, the series as VS and the number as VN; series A and
                // number 12 give VS="A" and VN="12".
                XElement inputXEle = new XElement("Voucher",
                new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                                              new XAttribute("VS", voucherSeries_Edit),
                                              new XAttribute("VN", voucherNo_Edit)));

                // The stored procedure is named by SPName.GetDeleteVoucherDataPROC and run with
                // the GetAllEditData transaction type; its reply string is kept as result.
                result = dch.GetResultFromDataBase(SPName.GetDeleteVoucherDataPROC.ToString(), inputXEle, TransType.GetAllEditData.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    // The voucher is loaded only if the OTP step returns true. On false the form
                    // is untouched, yet result stays non-empty, so DoEditMechanism neither resets
                    // editMode nor calls EditTransaction.
                    if (ch.GenerateOTPForDeletionOrEditionProcess(
                                            voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData,
                                                _viewModel._summaryData))
                    {
                        // ClearTransaction runs before editMode is set and before the fill, so the
                        // loaded values are written after it and are not undone by it.
                        ClearTransaction();
                        // XElement.Parse throws on malformed reply text; the exception lands in
                        // the catch below and the non-empty result is still returned.
                        XElement editedDataXEle = XElement.Parse(result);

                        // editMode must be true before the fill and stays true afterwards, so that
                        // PrintTransaction later takes the UpdateMechanism branch.
                        editMode = true;
                        FillValuesOfTheTransactionForTheEditedVoucherNoForTakeAway(editedDataXEle, true, editMode);
                        ReassigningPartyMstDataItemSources();
                        // Runs after the fill, which has set the header Section from the KOTHeader
                        // section when that attribute was present.
                        GetProductsListBasedOnSectionId();

                        // editedVoucherNo keeps the number the user asked for, while the display
                        // string below is built from VS and VN in the reply.
                        editedVoucherNo = voucherNo_Edit;
                        // The display string is built through vsd from the Voucher element of the
                        // reply; VN goes through Convert.ToInt32, so non-numeric text throws into
                        // the catch.
                        string vsn = vsd.GetVoucherSeriesNoWithCharacter(editedDataXEle.Element("Voucher").
                                                                            Attribute("VS").Value.ToString(),
                                                                            Convert.ToInt32(editedDataXEle.Element("Voucher")
                                                                            .Attribute("VN").Value));
                        _viewModel._headerData.LastVNo = vsn;
                        vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                        // The display string is split back through vsd, and element 0 of the
                        // returned array is kept as the edited series.
                        string[] vsAndVN = vsd.GetVoucherSeriesAndVoucherNoBySpliting(vsn);
                        editedVoucherSeries = vsAndVN[0];
                    }
                }
                else
                {
                    // Empty-reply path: the user is asked for a valid number, editMode is reset
                    // and EditTransaction called, and result stays empty for the caller.
                    msh.MessageBox(MessageType.Validation, "Please enter valid Voucher No.");
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Used for reassigning the Party combo ItemSources
        /// </summary>
        private void ReassigningPartyMstDataItemSources()
        {
            // Re-binds each of the ten combos to its view-model list. It runs right after the
            // fill, whose Branch, Party and account values were matched against these same lists
            // by ValidateWithGivenIdAndList.
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboVATAccount.ItemsSource = _viewModel.VATAccountList;
            comboSHEdCessAccount.ItemsSource = _viewModel.SHEdCessAccountList;
            comboEdCessAccount.ItemsSource = _viewModel.EdCessAccountList;
            comboRoundoffAccount.ItemsSource = _viewModel.RoundoffAccountList;
            comboSalesAccount.ItemsSource = _viewModel.SalesAccountList;
            comboSTAccount.ItemsSource = _viewModel.STAccountList;
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;
        }

        /// <summary>
        /// For returning the Edited DataGird values to the controls
        /// </summary>
        /// <param name="editedDataXEle"></param>
        /// <param name="requiredClear"></param>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForTakeAway(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Walks the grandchildren of the root, that is, the section elements inside each child
            // of the root (the Voucher element in EditProcess). Sections are handled in document
            // order, any other name is ignored, and each filler is passed true.
            foreach (XElement voucherXEle in editedDataXEle.Elements().Elements())
            {
                if (voucherXEle.Name.ToString() == "Header")
                {
                    // With true passed, HeaderFillingValues takes TransId from the reply instead
                    // of setting it to 0.
                    HeaderFillingValues(voucherXEle, true);
                }
                else if (voucherXEle.Name.ToString() == "KOTHeader")
                {
                    KOTHeaderFillingValues(voucherXEle, true);
                }
                else if (voucherXEle.Name.ToString() == "Collection")
                {
                    // Collection fills contact details, cash and card amounts and the cash, card
                    // and loyalty accounts.
                    CollectionFillingValues(voucherXEle, true);
                }
                else if (voucherXEle.Name.ToString() == "Products")
                {
                    // Rows are rebuilt, with the body list cleared first because true is passed,
                    // and the footer is refreshed once per Products element.
                    BodyFillingValues(voucherXEle, true);
                    _viewModel.UpdateFooterData();
                }
                else if (voucherXEle.Name.ToString() == "Summary")
                {
                    // Summary derives its common discount rates from rows already in the body
                    // list, so it must follow Products in the reply to see them.
                    SummaryFillingValues(voucherXEle, true);
                }
                else if (voucherXEle.Name.ToString() == "Loyality")
                {
                    LoyalityFillingValues(voucherXEle, true);
                }
            }
        }

        /// <summary>
        /// Copies loyalty card data and customer contact fields from every child of the Loyality
        /// section, later children overwriting earlier ones. The four point and card attributes are
        /// optional, but CustomerName through RefBillNo are read without a check, so each child
        /// must carry all seven.
        /// </summary>
        private void LoyalityFillingValues(XElement voucherXEle, bool p)
        {
            foreach (XElement XEle in voucherXEle.Elements())
            {
                if (XEle.Attribute("LCardNo") != null)
                {
                    _viewModel._headerData.LCardNo = XEle.Attribute("LCardNo").Value;
                }
                if (XEle.Attribute("AvailablePoints") != null)
                {
                    // Point values go through Convert.ToDecimal with the current culture; "12.50"
                    // gives 12.50 where the decimal separator is a period.
                    _viewModel._summaryData.AvailableLoyalityPoints = Convert.ToDecimal(XEle.Attribute("AvailablePoints").Value);
                }
                if (XEle.Attribute("RedimPoints") != null)
                {
                    _viewModel._summaryData.RedimLoyalityPoints = Convert.ToDecimal(XEle.Attribute("RedimPoints").Value);
                }
                if (XEle.Attribute("LoyalityPoints") != null)
                {
                    // The LoyalityPoints attribute is stored as the minimum points of the loyalty
                    // definition.
                    _viewModel._loyalityPointsDefData.MinimumPoints = Convert.ToDecimal(XEle.Attribute("LoyalityPoints").Value);
                }

                _viewModel._headerData.CustomerName = XEle.Attribute("CustomerName").Value;
                _viewModel._headerData.MobileNo = XEle.Attribute("MobileNo").Value;
                _viewModel._headerData.Address = XEle.Attribute("Address").Value;
                _viewModel._headerData.Address1 = XEle.Attribute("Address1").Value;
                _viewModel._headerData.Address2 = XEle.Attribute("Address2").Value;
                _viewModel._headerData.Email = XEle.Attribute("Email").Value;
                _viewModel._headerData.RefBillNo = XEle.Attribute("RefBillNo").Value;
            }
        }

        /// <summary>
        /// Sets section, waiter and captain by looking their ids up in the view-model lists, and
        /// sets the item-wise service tax flag. The three id attributes are optional, but
        /// TowardsVNo must be present on every child.
        /// </summary>
        private void KOTHeaderFillingValues(XElement voucherXEle, bool p)
        {
            foreach (XElement XEle in voucherXEle.Elements())
            {
                if (XEle.Attribute("SectionId") != null)
                {
                    _viewModel._headerData.Section = lh.GetPartyMstDataByGivenList(XEle.Attribute("SectionId").Value, _viewModel.SectionList);
                }
                if (XEle.Attribute("WaiterId") != null)
                {
                    _viewModel._headerData.Waiter = lh.GetCommonMstDataByGivenList(XEle.Attribute("WaiterId").Value, _viewModel.WaiterList);
                }
                if (XEle.Attribute("CaptainId") != null)
                {
                    _viewModel._headerData.Captain = lh.GetCommonMstDataByGivenList(XEle.Attribute("CaptainId").Value, _viewModel.CaptainList);
                }
                // TowardsVNo carries the flag as text: "True" or "false" in any case, with outer
                // spaces allowed, parse and are stored, while "1" or "yes" fail TryParse and leave
                // ItemWiseST unchanged.
                if (!string.IsNullOrEmpty(XEle.Attribute("TowardsVNo").Value))
                {
                    bool itemWiseSTResult = false;
                    bool result = Boolean.TryParse(XEle.Attribute("TowardsVNo").Value, out itemWiseSTResult);
                    if (result)
                    {
                        _viewModel._headerData.ItemWiseST = itemWiseSTResult;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the header from each child of the Header section. The editMode argument decides
        /// whether TransId comes from the reply (true) or is set to 0 (false). Date and Remarks
        /// must be present; every other attribute is optional and skipped when missing.
        /// </summary>
        private void HeaderFillingValues(XElement voucherXEle, bool editMode)
        {
            foreach (XElement XEle in voucherXEle.Elements())
            {
                if (editMode)
                {
                    _viewModel._transId = Convert.ToInt64(XEle.Attribute("TransId").Value);
                }
                else
                {
                    _viewModel._transId = 0;
                }
                // Series and number come from the control's _voucherSeries and voucherNo fields,
                // not from the reply, and the display string is derived from them.
                _viewModel._headerData.VoucherSeries = _voucherSeries;
                _viewModel._headerData.VoucherNo = voucherNo;
                _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries,
                                                                                                                Convert.ToInt32(_viewModel._headerData.VoucherNo));
                // Convert.ToDateTime parses with the current culture, so the reply's date text
                // must match it.
                _viewModel._headerData.Date = Convert.ToDateTime(XEle.Attribute("Date").Value);
                if (XEle.Attribute("BranchId") != null)
                {
                    // Branch and account ids are first fetched as master data from the database
                    // and then matched against their view-model list by
                    // ValidateWithGivenIdAndList; location, bin, price list and tax class are
                    // looked up in their lists only.
                    PrivoLia.CommonMstData branchResult = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("BranchId").Value);
                    _viewModel._headerData.Branch = lh.ValidateWithGivenIdAndList(branchResult, _viewModel.BranchList);
                }
                if (XEle.Attribute("LocationId") != null)
                {
                    _viewModel._headerData.Location = lh.GetCommonMstDataByGivenList(XEle.Attribute("LocationId").Value, _viewModel.LocationList);
                }
                if (XEle.Attribute("BinId") != null)
                {
                    _viewModel._headerData.StorageBin = lh.GetCommonMstDataByGivenList(XEle.Attribute("BinId").Value, _viewModel.StorageBinList);
                }
                if (XEle.Attribute("PriceListId") != null)
                {
                    _viewModel._headerData.PriceList = lh.GetCommonMstDataByGivenList(XEle.Attribute("PriceListId").Value, _viewModel.PriceListList);
                }
                if (XEle.Attribute("ServiceTaxAccountId") != null)
                {
                    PrivoLia.CommonMstData STAccountResult = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("ServiceTaxAccountId").Value);
                    _viewModel._headerData.STAccount = lh.ValidateWithGivenIdAndList(STAccountResult, _viewModel.STAccountList);
                }
                if (XEle.Attribute("VATAccountId") != null)
                {
                    PrivoLia.CommonMstData VATAccResult = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("VATAccountId").Value);
                    _viewModel._headerData.VATAccount = lh.ValidateWithGivenIdAndList(VATAccResult, _viewModel.VATAccountList);
                }
                if (XEle.Attribute("EdCessAccountId") != null)
                {
                    PrivoLia.CommonMstData EdCessAccountResult = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("EdCessAccountId").Value);
                    _viewModel._headerData.EdCessAccount = lh.ValidateWithGivenIdAndList(EdCessAccountResult, _viewModel.EdCessAccountList);
                }
                if (XEle.Attribute("SHEdCessAccountId") != null)
                {
                    PrivoLia.CommonMstData SHEdCessAccountResult = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("SHEdCessAccountId").Value);
                    _viewModel._headerData.SHEdCessAccount = lh.ValidateWithGivenIdAndList(SHEdCessAccountResult, _viewModel.SHEdCessAccountList);
                }
                if (XEle.Attribute("TaxClassId") != null)
                {
                    _viewModel._headerData.TaxClass = lh.GetCommonMstDataByGivenList(XEle.Attribute("TaxClassId").Value, _viewModel.TaxClassList);
                }
                if (XEle.Attribute("RoundoffAccountId") != null)
                {
                    PrivoLia.CommonMstData RoundOffAccountResult = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("RoundoffAccountId").Value);
                    _viewModel._headerData.RoundoffAccount = lh.ValidateWithGivenIdAndList(RoundOffAccountResult, _viewModel.RoundoffAccountList);
                }
                if (XEle.Attribute("ContraAccountId") != null)
                {
                    PrivoLia.CommonMstData ContraAccResult = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("ContraAccountId").Value);
                    // ContraAccountId fills SalesAccount.
                    _viewModel._headerData.SalesAccount = lh.ValidateWithGivenIdAndList(ContraAccResult, _viewModel.SalesAccountList);
                }
                if (XEle.Attribute("AccountId") != null)
                {
                    PrivoLia.CommonMstData AccountResult = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("AccountId").Value);
                    // AccountId fills Party.
                    _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(AccountResult, _viewModel.PartyList);
                }
                _viewModel._headerData.Remarks = XEle.Attribute("Remarks").Value;
                // Several numeric flags are read from attributes with other names: WarehouseId
                // gives IsRowWiseSC, ProjectId gives IsCVST, VoucherTypeId gives IsCreditBill,
                // CSTAccountId gives IsCGSC, Vehicle gives Inclusive, ExecutiveId gives
                // CardChecked and CostCentreId gives IsComplimentary. IsRowWiseSC later picks the
                // service-charge base in BodyFillingValues.
                if (XEle.Attribute("WarehouseId") != null)
                    _viewModel._summaryData.IsRowWiseSC = Convert.ToInt32(XEle.Attribute("WarehouseId").Value);
                if (XEle.Attribute("ProjectId") != null)
                    _viewModel._headerData.IsCVST = Convert.ToInt32(XEle.Attribute("ProjectId").Value);
                if (XEle.Attribute("VoucherTypeId") != null)
                {
                    int result1 = 0;
                    // TryParse leaves result1 at 0 for non-numeric text, so IsCreditBill becomes 0
                    // instead of throwing as the Convert.ToInt32 reads around it would.
                    Int32.TryParse(XEle.Attribute("VoucherTypeId").Value, out result1);
                    _viewModel._headerData.IsCreditBill = result1;
                }
                if (XEle.Attribute("CSTAccountId") != null)
                    _viewModel._headerData.IsCGSC = Convert.ToInt32(XEle.Attribute("CSTAccountId").Value);
                if (XEle.Attribute("Vehicle") != null)
                {
                    bool result = false;
                    // Text that does not parse as a boolean gives false.
                    Boolean.TryParse(XEle.Attribute("Vehicle").Value, out result);
                    _viewModel._headerData.Inclusive = result;
                }
                if (XEle.Attribute("ExecutiveId") != null)
                {
                    _viewModel._headerData.CardChecked = Convert.ToInt32(XEle.Attribute("ExecutiveId").Value);
                }
                if (XEle.Attribute("CostCentreId") != null)
                    _viewModel._headerData.IsComplimentary = Convert.ToInt32(XEle.Attribute("CostCentreId").Value);
            }
        }

        /// <summary>
        /// Rebuilds the body rows from the ProductsData children of the Products section, skipping
        /// any other child. With clearingRequired true the existing rows are removed first,
        /// otherwise new rows are appended. Each row is built with the view model and added only
        /// after all its fields are set.
        /// </summary>
        private void BodyFillingValues(XElement DataXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _viewModel._bodyDataSource.Clear();
            }
            foreach (XElement XEle in DataXEle.Elements())
            {
                if (XEle.Name.ToString() == "ProductsData")
                {
                    KOTBodyData bd = new KOTBodyData(_viewModel);

                    if (XEle.Attribute("ProductId") != null)
                    {
                        bd.Product = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("ProductId").Value);
                    }
                    if (XEle.Attribute("UnitId") != null)
                    {
                        bd.Unit = lh.GetCommonMstData(XEle.Attribute("UnitId").Value);
                    }
                    // CF, Qty, QtyInBase, Rate, DiscRate, Disc, VATRate, ServiceTaxRate,
                    // EdCessRate, SHEdCessRate, Gross, Narration1 and Net are required; the
                    // product, unit, cost centre, additional duty and BED attributes are optional.
                    bd.CF = Convert.ToDecimal(XEle.Attribute("CF").Value);
                    bd.Qty = Convert.ToDecimal(XEle.Attribute("Qty").Value);
                    bd.QtyInBase = Convert.ToDecimal(XEle.Attribute("QtyInBase").Value);
                    bd.Rate = Convert.ToDecimal(XEle.Attribute("Rate").Value);
                    bd.DiscRate = Convert.ToDecimal(XEle.Attribute("DiscRate").Value);
                    bd.Disc = Convert.ToDecimal(XEle.Attribute("Disc").Value);
                    bd.VATRate = Convert.ToDecimal(XEle.Attribute("VATRate").Value);
                    if (XEle.Attribute("CostCentreId") != null)
                        bd.IsComplimentary = Convert.ToInt32(XEle.Attribute("CostCentreId").Value);

                    bd.STRate = Convert.ToDecimal(XEle.Attribute("ServiceTaxRate").Value);
                    // The EdCessRate attribute goes to CessRate when the row's taxTypeId equals
                    // the CST tax type and to EdCessRate otherwise; taxTypeId is read as it stands
                    // after the assignments above.
                    if (bd.taxTypeId.Equals(Convert.ToInt32(TaxType.CST)))
                        bd.CessRate = Convert.ToDecimal(XEle.Attribute("EdCessRate").Value);
                    else
                        bd.EdCessRate = Convert.ToDecimal(XEle.Attribute("EdCessRate").Value);
                    bd.SHEdCessRate = Convert.ToDecimal(XEle.Attribute("SHEdCessRate").Value);
                    bd.Gross = Convert.ToDecimal(XEle.Attribute("Gross").Value);
                    bd.LineInfo = XEle.Attribute("Narration1").Value;
                    bd.Net = Convert.ToDecimal(XEle.Attribute("Net").Value);

                    if (XEle.Attribute("AddlDutyRate") != null)
                    {
                        bd.NLC = Convert.ToDecimal(XEle.Attribute("AddlDutyRate").Value);
                    }

                    if (XEle.Attribute("AddlDuty") != null)
                    {
                        bd.NLCAmount = Convert.ToDecimal(XEle.Attribute("AddlDuty").Value);
                    }

                    // Service charge is a percentage of Net when IsRowWiseSC is 0 and of AssVal
                    // otherwise, using the summary's current ServiceChargeRate; Net 200 with a
                    // rate of 10 gives 20. Both inputs come from other sections, so a Summary
                    // placed after Products leaves these rows computed with the rate held before.
                    if (_viewModel._summaryData.IsRowWiseSC == 0)
                    {
                        bd.ServiceCharges = bd.Net * _viewModel._summaryData.ServiceChargeRate / 100;
                    }
                    else
                    {
                        bd.ServiceCharges = bd.AssVal * _viewModel._summaryData.ServiceChargeRate / 100;
                    }

                    if (XEle.Attribute("BEDRate") != null)
                    {
                        // BEDRate and BED feed the additional discount rate and amount.
                        bd.AddlDiscRate = Convert.ToDecimal(XEle.Attribute("BEDRate").Value);
                    }

                    if (XEle.Attribute("BED") != null)
                    {
                        bd.AddlDisc = Convert.ToDecimal(XEle.Attribute("BED").Value);
                    }

                    _viewModel._bodyDataSource.Add(bd);
                }
            }
        }

        /// <summary>
        /// Sets the service-charge rate and round-off type from each child of the Summary section,
        /// then derives whole-bill discount rates from the body rows.
        /// </summary>
        private void SummaryFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement XEle in headerXEle.Elements())
            {
                // BillDiscRate is required and is stored as ServiceChargeRate.
                _viewModel._summaryData.ServiceChargeRate = Convert.ToDecimal(XEle.Attribute("BillDiscRate").Value);
                if (XEle.Attribute("RoundoffTypeId") != null)
                {
                    // Only the first round-off type whose Id equals the parsed id is used; with no
                    // match the existing RoundoffType is kept.
                    List<MstType> selectedRoundoffType = _viewModel.roundoffTypeList.Where(x => x.Id.Equals
                                                                                (Convert.ToInt64(XEle.Attribute("RoundoffTypeId").Value))).ToList();
                    if (selectedRoundoffType != null && selectedRoundoffType.Count > 0)
                    {
                        _viewModel._summaryData.RoundoffType = selectedRoundoffType[0];
                    }
                }
                // A summary rate is set only when the rows share one rate: the mean is compared
                // with each row, and every row matches it only if all are equal. Rates 5, 5, 5
                // give mean 5 and three matches, so DiscRate becomes 5; rates 5 and 10 give mean
                // 7.5 and no match, so DiscRate keeps its previous value. An empty body skips
                // this, avoiding a division by zero.
                if (_viewModel._bodyDataSource.Count() > 0)
                {
                    decimal discRate = _viewModel._bodyDataSource.Sum(x => x.DiscRate) / _viewModel._bodyDataSource.Count();
                    if (_viewModel._bodyDataSource.Where(x => x.DiscRate.Equals(discRate)).Count() == _viewModel._bodyDataSource.Count())
                        _viewModel._summaryData.DiscRate = _viewModel._bodyDataSource[0].DiscRate;
                    decimal addlDiscRate = _viewModel._bodyDataSource.Sum(x => x.AddlDiscRate) / _viewModel._bodyDataSource.Count();
                    if (_viewModel._bodyDataSource.Where(x => x.AddlDiscRate.Equals(addlDiscRate)).Count() == _viewModel._bodyDataSource.Count())
                        _viewModel._summaryData.AddlDiscRate = _viewModel._bodyDataSource[0].AddlDiscRate;
                }
            }
        }

        /// <summary>
        /// Fills contact details, payment amounts and payment accounts from each child of the
        /// Collection section. MobileNo, Email, DOB and RedimValue are optional; Card, Cash,
        /// CashAccountId, CardAccountId and LoyalityAccId must be present.
        /// </summary>
        private void CollectionFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement XEle in headerXEle.Elements())
            {
                if (XEle.Attribute("MobileNo") != null)
                {
                    _viewModel._headerData.MobileNo = XEle.Attribute("MobileNo").Value;
                }
                if (XEle.Attribute("Email") != null)
                {
                    _viewModel._headerData.Email = XEle.Attribute("Email").Value;
                }
                if (XEle.Attribute("DOB") != null)
                {
                    _viewModel._headerData.DOB = Convert.ToDateTime(XEle.Attribute("DOB").Value);
                }

                _viewModel._summaryData.Card = Convert.ToDecimal(XEle.Attribute("Card").Value);
                _viewModel._summaryData.Cash = Convert.ToDecimal(XEle.Attribute("Cash").Value);
                if (XEle.Attribute("RedimValue") != null)
                    _viewModel._summaryData.RedimValue = Convert.ToDecimal(XEle.Attribute("RedimValue").Value);
                // Each account id is fetched from the database and then matched against its
                // view-model list, as for the header accounts.
                PrivoLia.CommonMstData CashAccResult = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("CashAccountId").Value);
                _viewModel._headerData.CashAccount = lh.ValidateWithGivenIdAndList(CashAccResult, _viewModel.CashAccountList);

                PrivoLia.CommonMstData CardAccResult = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("CardAccountId").Value);
                _viewModel._headerData.CardAccount = lh.ValidateWithGivenIdAndList(CardAccResult, _viewModel.CardAccountList);

                PrivoLia.CommonMstData LoyalityAccResult = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("LoyalityAccId").Value);
                _viewModel._headerData.LoyalityAccount = lh.ValidateWithGivenIdAndList(LoyalityAccResult, _viewModel.LoyalityAccountList);
            }
        }

        /// <summary>
        /// For Print Design View
        /// </summary>
        public void PrintDesignTransaction()
        {
            // Opens the print design for this menu item, passing newly built header, body and
            // collection objects, each constructed with null.
            GarlaRex.Helpers.NewPrintDesignHelper pdh = new
                                    GarlaRex.Helpers.NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.PrintDesign.ToString());

            pdh.PrintDesignProcess(new KOTHeaderData(null), new KOTBodyData(null),
                new KOTBillCollectionData(null), PrintMode.PrintDesign.ToString());
        }

        /// <summary>
        /// For Print Transaction
        /// </summary>
        /// <returns>bool</returns>
        public bool PrintTransaction()
        {
            // The pending id is fetched for the header's branch first; Branch must already be set,
            // since its Id is read directly.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            bool result = false;

            // New vouchers are saved and edited ones updated, each with true; printing with
            // variation 1 happens only if that step succeeds.
            if (!editMode)
            {
                if (SaveMechanism(true))
                {
                    result = PrintMechanism(1);
                }
            }
            else
            {
                if (UpdateMechanism(true))
                {
                    // editMode is cleared as soon as the update succeeds and before printing, so
                    // the next call goes through SaveMechanism even if printing then fails.
                    editMode = false;
                    result = PrintMechanism(1);
                }
            }

            return result;
        }

        /// <summary>
        /// Related towards Print Mechanism
        /// </summary>
        /// <returns></returns>
        private bool PrintMechanism(int printVariation)
        {
            // Writes the series and number from _voucherSeries and voucherNo into the header, then
            // prints header, rows and summary. Only a successful print clears the form and the
            // grid and marks the last voucher number; on failure the entered data stays.
            bool result = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

            GarlaRex.Helpers.NewPrintHelper printHelper = new GarlaRex.Helpers.NewPrintHelper
                                                                                                (_fmData.MenuItemId);
            result = printHelper.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource,
                                                    _viewModel._summaryData, true, printVariation);

            if (result)
            {
                ClearTransaction();
                _viewModel.DataGridClearingProcess();
                SetColorToTheLastVoucherNo();
            }

            return result;
        }

        /// <summary>
        /// For Re-Print Transaction
        /// Based on the inputs from the Re-Print Window the VoucherSeries & VoucherNo will be selected
        /// There collected datas in the DB based on the VoucherSeries & VoucherNo wold be sent to 'NewPrintHelper' 
        /// for printing the bill.
        /// </summary>
        /// <returns>bool</returns>
        public bool ReprintTransaction()
        {
            // Shows the reprint dialog modally with focus on the series box; closing it without OK
            // does nothing.
            ReprintWindow reWin = new ReprintWindow(_fmData.MenuItemId);
            reWin.txtVoucherSeries.Focus();
            reWin.cwin.ShowDialog();
            if (reWin.cwin.OKClicked)
            {
                // A positive number and a non-empty series are stored into voucherNo and
                // _voucherSeries, the fields HeaderFillingValues and PrintMechanism use for the
                // header, before the reprint runs. Any other input reopens the dialog by calling
                // this method again, for as long as the user confirms it.
                if (reWin.VoucherNo > 0 && !(string.IsNullOrEmpty(reWin.VoucherSeries)))
                {
                    string voucherSeries = reWin.VoucherSeries;
                    int voucherNo = reWin.VoucherNo;
                    this.voucherNo = voucherNo;
                    this._voucherSeries = voucherSeries;
                    DoReprintMechanism(voucherSeries, voucherNo);
                }
                else
                {
                    ReprintTransaction();
                }
            }

            // Returns true in every case, including cancel.
            return true;
        }
    }
}
