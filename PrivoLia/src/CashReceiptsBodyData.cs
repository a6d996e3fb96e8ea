/*
 * Holds one body line of a cash receipt voucher and keeps its tax figures in step whenever a field
 * changes. Each property setter stores the value and calls FirePropertyChanges, which raises
 * PropertyChanged and then, for some names, recalculates. Amount and the tax-rate properties
 * produce a new CalcAssVal. A CalcAssVal change computes each tax, AssVal, Net and AssValInCC,
 * then calls back into the owning view model to run formulas and refresh the footer. Rates come
 * from SetTaxRates, which picks the latest entry in the contra account's tax list that matches the
 * header's tax class and is effective on the header date. The view model passed to the
 * constructor, and its header data, must be in place before any recalculating setter runs.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Change notification is written by hand, and no setter compares the new value with the old
    /// one. Assigning the same value still raises PropertyChanged and reruns whatever recalculation
    /// is tied to that property name, so a setter can trigger a cascade even when nothing really
    /// changed.
    /// </summary>
    public class CashReceiptsBodyData : INotifyPropertyChanged
    {
        ListHelper lh;
        /// <summary>
        /// The owning view model, stored once by the constructor. Its _headerData supplies the
        /// exchange rate, the inclusive flag, the date and the tax class. Its formulaXele holds
        /// formula definitions, and FormulaCalculation and UpdateFooterData are called on it after
        /// a recalculation.
        /// </summary>
        CashReceiptsViewModel _viewModel;
        /// <summary>
        /// The line amount in voucher currency. GetAssessableValue reads this field directly, and
        /// the GST helpers receive it as their amount argument.
        /// </summary>
        decimal amount = decimal.Zero;
        /// <summary>
        /// Backing field of DiscRate. None of the recalculation in this class reads it; only disc
        /// is subtracted from the amount.
        /// </summary>
        decimal discRtae = decimal.Zero;
        /// <summary>
        /// The discount amount. It is subtracted from amount before the assessable value and any
        /// tax is worked out, in both inclusive and exclusive mode.
        /// </summary>
        decimal disc = decimal.Zero;
        /// <summary>
        /// All rate fields hold percentages, so 5 means five percent: every tax here is computed as
        /// base times rate divided by 100.
        /// </summary>
        decimal vatRate = decimal.Zero;
        decimal vat = decimal.Zero;
        decimal net = decimal.Zero;
        /// <summary>
        /// Public field that also backs TVNo. Writing to the field directly stores the value
        /// without raising PropertyChanged.
        /// </summary>
        public string tvNo = string.Empty;
        decimal tvNoAmount = decimal.Zero;
        string instrumentType = string.Empty;
        string instrumentNo = string.Empty;
        DateTime instrumentDate = DateTime.Now;
        string instrumentDetails = string.Empty;
        string lineInfo = string.Empty;
        /// <summary>
        /// Starts as an empty PartyMstData rather than null. SetTaxRates and the ContraAccount
        /// branch dereference it, and that branch also swaps a null assignment for a new instance.
        /// </summary>
        PartyMstData contraAccount = new PartyMstData();
        CommonMstData executive = new CommonMstData();
        CommonMstData costCentre = new CommonMstData();
        /// <summary>
        /// Amount converted with the header exchange rate by the Amount branch. It stays zero for
        /// any amount of zero or below.
        /// </summary>
        decimal amountInCC = decimal.Zero;
        /// <summary>
        /// The assessable value rounded to two places. In inclusive mode it is nudged so that Net
        /// comes back to amount minus disc.
        /// </summary>
        decimal assVal = decimal.Zero;
        decimal stRate = decimal.Zero;
        /// <summary>
        /// st is the service tax amount. EdCess and SHEdCess are computed as percentages of st, not
        /// of the assessable value.
        /// </summary>
        decimal st = decimal.Zero;
        decimal edCessRate = decimal.Zero;
        decimal edCess = decimal.Zero;
        decimal shEdCessRate = decimal.Zero;
        decimal shEdCess = decimal.Zero;
        decimal cstRate = decimal.Zero;
        decimal cst = decimal.Zero;
        /// <summary>
        /// Ledger ids for each tax, filled by SetProductTaxes. They are public fields, so changes
        /// raise no notification. An id changes only when a branch assigns it, so a tax whose rate
        /// is zero keeps whatever id it held before.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        public long BEDAccountId = 0;
        public long CessAccountId = 0;
        long againestTransId = 0;
        long againestAccountTransId = 0;
        int againestRNo = 0;
        DateTime date = DateTime.Now;
        DateTime refBillDate = DateTime.Now;
        CommonMstData voucherType = new CommonMstData();
        string lrNo = string.Empty;
        DateTime lrDate = DateTime.Now;
        string broker = string.Empty;
        string waybill = string.Empty;
        string vehicle = string.Empty;
        string driver = string.Empty;
        string remarks = string.Empty;
        PartyMstData party = new PartyMstData();
        CommonMstData agent = new CommonMstData();
        CommonMstData transporter = new CommonMstData();
        string refBillNo = string.Empty;
        DateTime dueDate = DateTime.Now;
        PartyMstData account = new PartyMstData();
        PartyMstData branch = new PartyMstData();
        decimal debit = decimal.Zero;
        decimal credit = decimal.Zero;
        decimal debitInCC = decimal.Zero;
        decimal creditInCC = decimal.Zero;
        decimal formula1 = decimal.Zero;
        decimal formula2 = decimal.Zero;
        decimal formula3 = decimal.Zero;
        bool isMasterCreate = false;
        bool isCAMasterCreate = false;
        decimal cessRate = decimal.Zero;
        decimal cess = decimal.Zero;
        /// <summary>
        /// Public field taken from the matched tax rate data in SetProductTaxes. It is left
        /// unchanged when no rate data matches.
        /// </summary>
        public int taxTypeId = 0;
        /// <summary>
        /// The assessable value rounded to two places. Its setter starts the whole tax and Net
        /// calculation through the CalcAssVal branch of FirePropertyChanges.
        /// </summary>
        decimal calcAssVal = 0;
        long mstId = 0;
        string mstName = string.Empty;
        int typeId = 0;
        string typeName = string.Empty;
        long parentId = 0;
        string mstCode = string.Empty;
        string mstDescription = string.Empty;
        int inactive = 0;
        MstType group = new MstType();
        int groupId = 0;
        int roleId = 0;
        string voucherSeriesText = string.Empty;
        string mstAddress1 = string.Empty;
        string mstAddress2 = string.Empty;
        string mstAddress3 = string.Empty;
        string mstCity = string.Empty;
        string mstState = string.Empty;
        string mstCountry = string.Empty;
        string mstPin = string.Empty;
        string mstMobileNo = string.Empty;
        string mstAltMobileNo = string.Empty;
        string mstOfficeNo = string.Empty;
        string mstResidenceNo = string.Empty;
        string mstContactPerson = string.Empty;
        string mstEmail = string.Empty;
        string mstAltEmail = string.Empty;
        string mstSecAddress1 = string.Empty;
        string mstSecAddress2 = string.Empty;
        string mstSecAddress3 = string.Empty;
        string mstSecCity = string.Empty;
        string mstSecState = string.Empty;
        string mstSecCountry = string.Empty;
        string mstSecPin = string.Empty;
        string mstSecMobileNo = string.Empty;
        string mstSecAltMobileNo = string.Empty;
        string mstSecOfficeNo = string.Empty;
        string mstSecResidenceNo = string.Empty;
        string mstSecContactPerson = string.Empty;
        string mstSecEmail = string.Empty;
        string mstSecAltEmail = string.Empty;
        int mstDueDays = 0;
        decimal mstCreditLimit = decimal.Zero;
        int mstLeadDays = 0;
        string mstPan = string.Empty;
        string mstTin = string.Empty;
        string mstGst = string.Empty;
        string mstCst = string.Empty;
        string mstLicenceNo = string.Empty;
        string mstCeNo = string.Empty;
        string mstCeDivision = string.Empty;
        string mstLoginName = string.Empty;
        string mstLoginPassword = string.Empty;
        string errorLabel = string.Empty;
        string branchCode = string.Empty;
        string accountName = string.Empty;
        string contraAccountName = string.Empty;
        string contraAccountGroup = string.Empty;
        decimal contraAccountBalance = decimal.Zero;
        string toolTip = string.Empty;
        string variable1 = string.Empty;
        string variable2 = string.Empty;
        string variable3 = string.Empty;
        string variable4 = string.Empty;
        string variable5 = string.Empty;
        string variable6 = string.Empty;
        string variable7 = string.Empty;
        string variable8 = string.Empty;
        string variable9 = string.Empty;
        string variable10 = string.Empty;
        string variable11 = string.Empty;
        string variable12 = string.Empty;
        string variable13 = string.Empty;
        string variable14 = string.Empty;
        string variable15 = string.Empty;
        /// <summary>
        /// Backing field of the Return property; the property name and the field name differ.
        /// </summary>
        int chequeReturn = 0;
        int deposit = 0;
        /// <summary>
        /// Kept as text rather than a DateTime, so no date formatting or validation happens here.
        /// </summary>
        string tvDate = string.Empty;
        /// <summary>
        /// Stored on its own and not derived from instrumentDate. The InstrumentDateAs... getters
        /// read instrumentDate instead.
        /// </summary>
        string instrumentDateAsStr = string.Empty;
        int brsId = 0;
        decimal assValInCC = decimal.Zero;

        /// <summary>
        /// The event starts with an empty handler. Outside code can only add or remove its own
        /// handlers, so the event is never null and raising it needs no subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        /// <summary>
        /// Only stores the view model and creates the helper. Field initialisers already hold the
        /// defaults, so construction raises no notifications and does no tax work.
        /// </summary>
        public CashReceiptsBodyData(CashReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
        }

        /// <summary>
        /// Raises PropertyChanged for the name, then runs the recalculation tied to that name.
        /// Setters inside the branches call back into this method, so one change can cascade:
        /// Amount leads to the rate setters, which lead to CalcAssVal, which leads to the tax and
        /// Net setters. DiscRate and Disc have a branch that does nothing, so they take effect only
        /// when a later change recomputes the assessable value. Names with no branch only notify.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            // Always true because of the empty initial handler. The real guard is the name check
            // below.
            if (PropertyChanged != null)
            {
                // A null or empty name does nothing at all: no event is raised and nothing is
                // recalculated.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told about the new value before any dependent fields are
                    // updated. A handler that reads Net or the taxes at this moment still sees the
                    // old figures.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Stays zero unless the branch taken calls GetAssessableValue.
                    decimal assessableValue = 0;
                    assessableValue = decimal.Zero;

                    // Amount change: convert to the exchange currency, reload the tax rates, then
                    // recompute the assessable value.
                    if (propertyName == "Amount")
                    {
                        if (_viewModel != null)
                        {
                            if (amount > decimal.Zero)
                            {
                                // Example: an amount of 250 at an exchange rate of 1.5 gives
                                // AmountInCC 375.
                                AmountInCC = amount * _viewModel._headerData.ExchangeRate;
                            }
                            else
                                AmountInCC = decimal.Zero;
                        }
                        // Each rate setter re-enters this method. In most paths CessRate is
                        // assigned last, and that assignment triggers a CalcAssVal round once
                        // every new rate is in place.
                        SetTaxRates();
                        // Recomputes even when SetTaxRates assigned no rates (product-group-wise
                        // option on and no taxes on the account). This ensures the new amount
                        // always reaches CalcAssVal and therefore Net.
                        assessableValue = GetAssessableValue();
                        CalcAssVal = Math.Round(assessableValue, 2);
                    }
                    else if (propertyName.Equals("ContraAccount"))
                    {
                        // Assigning here re-enters this method with the same name. The inner call
                        // runs the whole branch on the new instance, and then this outer call
                        // carries on with it as well.
                        if (ContraAccount == null)
                        {
                            ContraAccount = new PartyMstData();
                        }
                        // After the replacement above this always holds, so SetTaxRates runs on
                        // every ContraAccount change.
                        if (ContraAccount != null)
                        {
                            SetTaxRates();
                        }
                        // An id above zero marks a saved account. The group name and balance are
                        // shown only for such an account and are cleared otherwise.
                        if (ContraAccount.BaseData.Id > 0)
                        {
                            ContraAccountGroup = ContraAccount.BaseData.Group.Name;
                            // The balance lookup runs only when the login option allows it.
                            // Otherwise ContraAccountBalance keeps its previous value.
                            if (LoginUserOptions.ShowAccountBalancesInFinanceModule)
                            {
                                // Fetches the balance through MasterPropertiesHelper using the
                                // account id.
                                ContraAccountBalance = new MasterPropertiesHelper().GetAccountBalanceData(ContraAccount.BaseData.Id);
                            }
                        }
                        else
                        {
                            // An account without an id shows no group and a zero balance.
                            ContraAccountGroup = string.Empty;
                            ContraAccountBalance = decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("DiscRate") || propertyName.Equals("Disc"))
                    {
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        {
                            // In inclusive mode the base depends on the rates, so a rate change
                            // alters it. Even in exclusive mode, setting CalcAssVal fires its
                            // branch, so the taxes and Net are refreshed.
                            assessableValue = GetAssessableValue();
                            CalcAssVal = Math.Round(assessableValue, 2);
                        }
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        {
                            // Same refresh as for VATRate, triggered by a change to the CST rate.
                            assessableValue = GetAssessableValue();
                            CalcAssVal = Math.Round(assessableValue, 2);
                        }
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        {
                            // Same refresh for the service tax rate. EdCessRate and SHEdCessRate
                            // have no branch, so changes to them apply only on the next recompute.
                            assessableValue = GetAssessableValue();
                            CalcAssVal = Math.Round(assessableValue, 2);
                        }
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        {
                            // Same refresh for the cess rate. SetTaxRates and SetProductTaxes
                            // assign this rate last, which makes this the recompute that sees all
                            // the new rates.
                            assessableValue = GetAssessableValue();
                            CalcAssVal = Math.Round(assessableValue, 2);
                        }
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // Uses the unrounded base rather than calcAssVal, so each tax is taken
                        // from full precision. Example: a base of 95.238095 at 5% VAT gives
                        // 4.761904, which rounds to 4.76.
                        assessableValue = GetAssessableValue();
                        VAT = Math.Round((assessableValue * vatRate) / 100, 2);
                        CST = Math.Round((assessableValue * cstRate) / 100, 2);
                        // ST must be set before the two cesses below, because they read the st
                        // field that this setter has just written. Example: ST at 12% of 100 is
                        // 12, EdCess at 2% is 0.24 and SHEdCess at 1% is 0.12.
                        ST = Math.Round((assessableValue * stRate) / 100, 2);
                        EdCess = Math.Round((st * edCessRate) / 100, 2);
                        SHEdCess = Math.Round((st * shEdCessRate) / 100, 2);
                        // Cess is taken on the assessable value, like VAT, CST and ST, and not on
                        // st.
                        Cess = Math.Round((assessableValue * cessRate) / 100, 2);

                        if (_viewModel._headerData.Inclusive)
                        {
                            // In inclusive mode x is the gap between Amount minus Disc and the
                            // unrounded assessable value plus the rounded taxes. Adding it to
                            // AssVal makes Net come back to Amount minus Disc. Example: Amount 100,
                            // Disc 0, VAT 5%: the assessable value is 95.238095 and VAT is 4.76, so
                            // x is 0.001905, AssVal is 95.24 and Net is 100.00. Because x is
                            // measured against Amount minus Disc, Net in this mode equals that
                            // figure rounded to two places.
                            decimal x = (amount - disc) - (assessableValue + st + edCess + shEdCess + vat + cst + cess);
                            AssVal = Math.Round(assessableValue + x, 2);
                            Net = Math.Round(assVal + st + edCess + shEdCess + vat + cst + cess, 2);
                        }
                        else
                        {
                            // In exclusive mode the rounded base becomes AssVal. Net adds the
                            // rounded taxes to the unrounded base. Example: amount 100, disc 10,
                            // VAT 5%: AssVal 90.00, VAT 4.50, Net 94.50.
                            AssVal = Math.Round(assessableValue, 2);
                            Net = Math.Round(assessableValue + st + edCess + shEdCess + vat + cst + cess, 2);
                        }

                        // Multiplies the already rounded AssVal by the exchange rate and leaves
                        // the product unrounded.
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                        // Formulas run before the footer refresh, so the footer totals include
                        // formula results computed from the new taxes.
                        _viewModel.FormulaCalculation(this);
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "Executive")
                    {
                        // A null assignment is replaced with an empty instance. The replacement
                        // re-enters this method, finds a non-null value and stops, so listeners
                        // see two notifications.
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        // Same null replacement for VoucherType.
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        // Same null replacement for Agent.
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        // Same null replacement for Transporter.
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        // Same null replacement for CostCentre.
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Account")
                    {
                        // Same null replacement for Account, using PartyMstData.
                        if (Account == null)
                        {
                            Account = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        // Same null replacement for Branch.
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Formula1")
                    {
                        // Without formula definitions only the footer is refreshed. With them, the
                        // other formula columns are re-evaluated against this line.
                        if (_viewModel.formulaXele != null)
                        {
                            // Skips the definition whose ColumnName matches the column that just
                            // changed, so it is not evaluated again here. Every FormulaData
                            // element must carry a ColumnName attribute for this filter to run.
                            List<XElement> fXele = _viewModel.formulaXele.Elements("FormulaData").Where(x => !x.Attribute("ColumnName").Value.Equals(propertyName)).ToList();
                            foreach (XElement item in fXele)
                            {
                                string colName = item.Attribute("ColumnName").Value;
                                // The helper returns each formula result as text, computed from
                                // this line's values.
                                string type = new VoucherDataHelper().AssignFormulaValuesForTransactions(item, this, propertyName);
                                // Only columns typed Amount are normalised. Text that parses is
                                // rewritten through Convert.ToDecimal, and text that does not
                                // parse becomes 0.00.
                                if (item.Attribute("ColumnType") != null && item.Attribute("ColumnType").Value == "Amount")
                                {
                                    decimal result = 0;
                                    // decimal.TryParse and the later Convert.ToDecimal both use
                                    // the current culture, so the decimal separator follows that
                                    // setting.
                                    if (decimal.TryParse(type, out result))
                                    {
                                        type = Convert.ToDecimal(type).ToString();
                                    }
                                    else
                                        type = "0.00";
                                }
                                // Only Formula2 and Formula3 are written back. Each assignment
                                // re-enters this method, so setting Formula2 also runs its own
                                // branch, which recomputes Formula3 and refreshes the footer
                                // again.
                                if (colName.Equals("Formula2")) Formula2 = Convert.ToDecimal(type);
                                if (colName.Equals("Formula3")) Formula3 = Convert.ToDecimal(type);
                            }
                        }
                        // Called once more after the loop, so the footer refreshes even when no
                        // formula definitions exist.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "Formula2")
                    {
                        if (_viewModel.formulaXele != null)
                        {
                            // Same filtering as the Formula1 branch, excluding the Formula2
                            // definition itself.
                            List<XElement> fXele = _viewModel.formulaXele.Elements("FormulaData").Where(x => !x.Attribute("ColumnName").Value.Equals(propertyName)).ToList();
                            foreach (XElement item in fXele)
                            {
                                string colName = item.Attribute("ColumnName").Value;
                                string type = new VoucherDataHelper().AssignFormulaValuesForTransactions(item, this, propertyName);
                                if (item.Attribute("ColumnType") != null && item.Attribute("ColumnType").Value == "Amount")
                                {
                                    decimal result = 0;
                                    if (decimal.TryParse(type, out result))
                                    {
                                        type = Convert.ToDecimal(type).ToString();
                                    }
                                    else
                                        type = "0.00";
                                }
                                // A Formula2 change feeds only Formula3; Formula1 is never
                                // recomputed from here.
                                if (colName.Equals("Formula3")) Formula3 = Convert.ToDecimal(type);
                            }
                        }
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "Formula3")
                    {
                        // Formula3 is the end of the chain, so a change to it only refreshes the
                        // footer.
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the base on which each tax percentage is taken. In exclusive mode it is simply
        /// amount minus disc. In inclusive mode the taxes are treated as already inside amount
        /// minus disc, and they are divided out.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                // The divisor is 100 plus every rate, where the two cesses count as a share of the
                // ST rate. Example: ST 12, EdCess 2, SHEdCess 1 and no other tax gives 100 + 12 +
                // 0.36 = 112.36, so an amount of 112.36 with no discount yields a base of 100.
                return ((amount - disc) * 100) / (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + vatRate + cstRate + cessRate);
            }
            else
                return amount - disc;
        }

        /// <summary>
        /// Loads the rates for the current contra account. It reads the header date and tax class
        /// from the view model, so _headerData must be set before it runs. The rate setters it
        /// calls trigger recomputes on their own.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime date = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;
            // Uses the account's own tax list when it has entries.
            if (ContraAccount.TaxesDataSource.Count > 0)
            {
                SetProductTaxes(date, taxClass, ContraAccount.TaxesDataSource);
            }
            else
            {
                // With product-group-wise taxes switched on and no entries on the account, nothing
                // is assigned, and the previous rates stay in force.
                if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                {
                }
                else
                {
                    // Otherwise every rate is cleared. CessRate is cleared last, which fires the
                    // final recompute with all rates at zero.
                    VATRate = decimal.Zero;
                    CSTRate = decimal.Zero;
                    STRate = decimal.Zero;
                    EdCessRate = decimal.Zero;
                    SHEdCessRate = decimal.Zero;
                    CessRate = decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Chooses the latest effective tax entry for the header tax class and resolves it against
        /// the session's tax rate list. The matched rate data decides between GST, IGST and the
        /// older rate set, and it also decides which ledger id each tax posts to. Whenever nothing
        /// matches, every rate is set to zero.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, ObservableCollection<ProductTaxesData> taxesDataSource)
        {
            // Sorting newest first means that the first row left after filtering is the entry in
            // force on the header date. Entries effective after that date, or belonging to another
            // tax class, are dropped.
            IEnumerable<ProductTaxesData> list1 = from vd in taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                                                  where vd.EffectiveFrom <= headerDate
                                                  where vd.TaxClass.Id.Equals(taxClass.Id)
                                                  select vd;

            List<ProductTaxesData> taxList = list1.ToList();
            // ToList never returns null, so only the count matters here.
            if (taxList != null && taxList.Count > 0)
            {
                if (LoginUserSession._taxRatesDataList.Count > 0)
                {
                    // Matches on the tax rate id of the chosen entry. Only the first match is used
                    // if the session list holds duplicates.
                    var y = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRate.Id)).ToList();

                    if (y.Count > 0)
                    {
                        TalleTor.DataModel.TaxRatesData data = y[0];
                        taxTypeId = data.TaxTypeId;

                        var gh = new TalleTor.Helpers.GSTHelper();
                        // The GST test comes before the IGST test, so rate data that passes both
                        // checks is treated as GST.
                        if (gh.IsGSTTaxTypeId(data))
                        {
                            decimal sgstRate = 0;
                            // The helper returns the VAT share and passes the SGST share out. That
                            // share goes into STRate, so the ST column carries it from here on.
                            VATRate = gh.SetProductGSTTaxes(data, amount, 1, out sgstRate);
                            STRate = sgstRate;
                            CSTRate = decimal.Zero;
                            EdCessRate = decimal.Zero;
                            SHEdCessRate = decimal.Zero;
                            // In both GST branches the cess rate comes from the data's EdCessRate,
                            // while EdCessRate and SHEdCessRate themselves are set to zero.
                            CessRate = data.EdCessRate;
                        }
                        else if (gh.IsIGSTTaxType(data))
                        {
                            // Under IGST the single rate is placed in CSTRate, and the VAT and ST
                            // rates are set to zero.
                            CSTRate = gh.SetProductIGSTTaxes(data, amount, 1);
                            VATRate = decimal.Zero;
                            STRate = decimal.Zero;
                            EdCessRate = decimal.Zero;
                            SHEdCessRate = decimal.Zero;
                            CessRate = data.EdCessRate;
                        }
                        else
                        {
                            // Other tax types copy their rates unchanged, and the cess rate is set
                            // to zero.
                            VATRate = data.VATRate;
                            CSTRate = data.CSTRate;
                            STRate = data.STRate;
                            EdCessRate = data.EdCessRate;
                            SHEdCessRate = data.SHEdCessRate;
                            CessRate = decimal.Zero;
                        }

                        // When this flag is set, each tax posts to the purchase-side ledger named
                        // in the rate data, whatever the rates are.
                        if (data.DoesNotPostToPurchaseAccount)
                        {
                            STAccountId = data.ServiceTaxAccountIdForPurchase;
                            EdCessAccountId = data.EdCessAccountIdForPurchase;
                            SHEdCessAccountId = data.SHEdCessAccountIdForPurchase;
                            VATAccountId = data.VATAccountIdForPurchase;
                            CSTAccountId = data.CSTAccountIdForPurchase;
                            // The cess ledger id is taken from EdCessAccountIdForPurchase.
                            CessAccountId = data.EdCessAccountIdForPurchase;
                        }
                        else
                        {
                            // Otherwise each tax with a positive rate posts to the contra account
                            // itself. The rate properties read here are the values assigned just
                            // above.
                            if (STRate > decimal.Zero)
                                STAccountId = contraAccount.BaseData.Id;
                            if (EdCessRate > decimal.Zero)
                                EdCessAccountId = contraAccount.BaseData.Id;
                            if (SHEdCessRate > decimal.Zero)
                                SHEdCessAccountId = contraAccount.BaseData.Id;
                            if (VATRate > decimal.Zero)
                                VATAccountId = contraAccount.BaseData.Id;
                            if (CSTRate > decimal.Zero)
                                CSTAccountId = contraAccount.BaseData.Id;
                            if (CessRate > decimal.Zero)
                                CessAccountId = contraAccount.BaseData.Id;
                        }
                    }
                    else
                    {
                        // The chosen entry's rate is missing from the session list, so every rate
                        // is set to zero, with CessRate last.
                        VATRate = decimal.Zero;
                        CSTRate = decimal.Zero;
                        STRate = decimal.Zero;
                        EdCessRate = decimal.Zero;
                        SHEdCessRate = decimal.Zero;
                        CessRate = decimal.Zero;
                    }
                }
                else
                {
                    // The session holds no tax rates at all, so every rate is set to zero.
                    VATRate = decimal.Zero;
                    CSTRate = decimal.Zero;
                    STRate = decimal.Zero;
                    EdCessRate = decimal.Zero;
                    SHEdCessRate = decimal.Zero;
                    CessRate = decimal.Zero;
                }
            }
            else
            {
                // No entry is effective for this tax class on the header date, so every rate is
                // set to zero.
                VATRate = decimal.Zero;
                CSTRate = decimal.Zero;
                STRate = decimal.Zero;
                EdCessRate = decimal.Zero;
                SHEdCessRate = decimal.Zero;
                CessRate = decimal.Zero;
            }
        }

        #region "Properties"

        /// <summary>
        /// The Mst... properties carry master-record details alongside the line.
        /// FirePropertyChanges has no branch for their names, so their setters only store the value
        /// and notify.
        /// </summary>
        public long MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
                FirePropertyChanges("MstId");
            }
        }
        public string MstName
        {
            get
            {
                return mstName;
            }
            set
            {
                mstName = value;
                FirePropertyChanges("MstName");
            }
        }
        public int TypeId
        {
            get
            {
                return typeId;
            }
            set
            {
                typeId = value;
                FirePropertyChanges("TypeId");
            }
        }
        public string TypeName
        {
            get
            {
                return typeName;
            }
            set
            {
                typeName = value;
                FirePropertyChanges("TypeName");
            }
        }
        public long ParentId
        {
            get
            {
                return parentId;
            }
            set
            {
                parentId = value;
                FirePropertyChanges("ParentId");
            }
        }
        public string MstCode
        {
            get
            {
                return mstCode;
            }
            set
            {
                mstCode = value;
                FirePropertyChanges("MstCode");
            }
        }
        public string MstDescription
        {
            get
            {
                return mstDescription;
            }
            set
            {
                mstDescription = value;
                FirePropertyChanges("MstDescription");
            }
        }
        public int Inactive
        {
            get
            {
                return inactive;
            }
            set
            {
                inactive = value;
                FirePropertyChanges("Inactive");
            }
        }
        /// <summary>
        /// Holds an MstType object. GroupId below is stored separately and is not kept in step with
        /// it.
        /// </summary>
        public MstType Group
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
                FirePropertyChanges("Group");
            }
        }
        public int GroupId
        {
            get
            {
                return groupId;
            }
            set
            {
                groupId = value;
                FirePropertyChanges("GroupId");
            }
        }
        public int RoleId
        {
            get
            {
                return roleId;
            }
            set
            {
                roleId = value;
                FirePropertyChanges("RoleId");
            }
        }
        public string VoucherSeriesText
        {
            get
            {
                return voucherSeriesText;
            }
            set
            {
                voucherSeriesText = value;
                FirePropertyChanges("VoucherSeriesText");
            }
        }
        public string MstAddress1
        {
            get
            {
                return mstAddress1;
            }
            set
            {
                mstAddress1 = value;
                FirePropertyChanges("MstAddress1");
            }
        }
        public string MstAddress2
        {
            get
            {
                return mstAddress2;
            }
            set
            {
                mstAddress2 = value;
                FirePropertyChanges("MstAddress2");
            }
        }
        public string MstAddress3
        {
            get
            {
                return mstAddress3;
            }
            set
            {
                mstAddress3 = value;
                FirePropertyChanges("MstAddress3");
            }
        }
        public string MstCity
        {
            get
            {
                return mstCity;
            }
            set
            {
                mstCity = value;
                FirePropertyChanges("MstCity");
            }
        }
        public string MstState
        {
            get
            {
                return mstState;
            }
            set
            {
                mstState = value;
                FirePropertyChanges("MstState");
            }
        }
        public string MstCountry
        {
            get
            {
                return mstCountry;
            }
            set
            {
                mstCountry = value;
                FirePropertyChanges("MstCountry");
            }
        }
        public string MstPin
        {
            get
            {
                return mstPin;
            }
            set
            {
                mstPin = value;
                FirePropertyChanges("MstPin");
            }
        }
        public string MstMobileNo
        {
            get
            {
                return mstMobileNo;
            }
            set
            {
                mstMobileNo = value;
                FirePropertyChanges("MstMobileNo");
            }
        }
        public string MstAltMobileNo
        {
            get
            {
                return mstAltMobileNo;
            }
            set
            {
                mstAltMobileNo = value;
                FirePropertyChanges("MstAltMobileNo");
            }
        }
        public string MstOfficeNo
        {
            get
            {
                return mstOfficeNo;
            }
            set
            {
                mstOfficeNo = value;
                FirePropertyChanges("MstOfficeNo");
            }
        }
        public string MstResidenceNo
        {
            get
            {
                return mstResidenceNo;
            }
            set
            {
                mstResidenceNo = value;
                FirePropertyChanges("MstResidenceNo");
            }
        }
        public string MstContactPerson
        {
            get
            {
                return mstContactPerson;
            }
            set
            {
                mstContactPerson = value;
                FirePropertyChanges("MstContactPerson");
            }
        }
        public string MstEmail
        {
            get
            {
                return mstEmail;
            }
            set
            {
                mstEmail = value;
                FirePropertyChanges("MstEmail");
            }
        }
        public string MstAltEmail
        {
            get
            {
                return mstAltEmail;
            }
            set
            {
                mstAltEmail = value;
                FirePropertyChanges("MstAltEmail");
            }
        }
        public string MstSecAddress1
        {
            get
            {
                return mstSecAddress1;
            }
            set
            {
                mstSecAddress1 = value;
                FirePropertyChanges("MstSecAddress1");
            }
        }
        public string MstSecAddress2
        {
            get
            {
                return mstSecAddress2;
            }
            set
            {
                mstSecAddress2 = value;
                FirePropertyChanges("MstSecAddress2");
            }
        }
        public string MstSecAddress3
        {
            get
            {
                return mstSecAddress3;
            }
            set
            {
                mstSecAddress3 = value;
                FirePropertyChanges("MstSecAddress3");
            }
        }
        public string MstSecCity
        {
            get
            {
                return mstSecCity;
            }
            set
            {
                mstSecCity = value;
                FirePropertyChanges("MstSecCity");
            }
        }
        public string MstSecState
        {
            get
            {
                return mstSecState;
            }
            set
            {
                mstSecState = value;
                FirePropertyChanges("MstSecState");
            }
        }
        public string MstSecCountry
        {
            get
            {
                return mstSecCountry;
            }
            set
            {
                mstSecCountry = value;
                FirePropertyChanges("MstSecCountry");
            }
        }
        public string MstSecPin
        {
            get
            {
                return mstSecPin;
            }
            set
            {
                mstSecPin = value;
                FirePropertyChanges("MstSecPin");
            }
        }
        public string MstSecMobileNo
        {
            get
            {
                return mstSecMobileNo;
            }
            set
            {
                mstSecMobileNo = value;
                FirePropertyChanges("MstSecMobileNo");
            }
        }
        public string MstSecAltMobileNo
        {
            get
            {
                return mstSecAltMobileNo;
            }
            set
            {
                mstSecAltMobileNo = value;
                FirePropertyChanges("MstSecAltMobileNo");
            }
        }
        public string MstSecOfficeNo
        {
            get
            {
                return mstSecOfficeNo;
            }
            set
            {
                mstSecOfficeNo = value;
                FirePropertyChanges("MstSecOfficeNo");
            }
        }
        public string MstSecResidenceNo
        {
            get
            {
                return mstSecResidenceNo;
            }
            set
            {
                mstSecResidenceNo = value;
                FirePropertyChanges("MstSecResidenceNo");
            }
        }
        public string MstSecContactPerson
        {
            get
            {
                return mstSecContactPerson;
            }
            set
            {
                mstSecContactPerson = value;
                FirePropertyChanges("MstSecContactPerson");
            }
        }
        public string MstSecEmail
        {
            get
            {
                return mstSecEmail;
            }
            set
            {
                mstSecEmail = value;
                FirePropertyChanges("MstSecEmail");
            }
        }
        public string MstSecAltEmail
        {
            get
            {
                return mstSecAltEmail;
            }
            set
            {
                mstSecAltEmail = value;
                FirePropertyChanges("MstSecAltEmail");
            }
        }
        public int MstDueDays
        {
            get
            {
                return mstDueDays;
            }
            set
            {
                mstDueDays = value;
                FirePropertyChanges("MstDueDays");
            }
        }
        public decimal MstCreditLimit
        {
            get
            {
                return mstCreditLimit;
            }
            set
            {
                mstCreditLimit = value;
                FirePropertyChanges("MstCreditLimit");
            }
        }
        public int MstLeadDays
        {
            get
            {
                return mstLeadDays;
            }
            set
            {
                mstLeadDays = value;
                FirePropertyChanges("MstLeadDays");
            }
        }
        public string MstPan
        {
            get
            {
                return mstPan;
            }
            set
            {
                mstPan = value;
                FirePropertyChanges("MstPan");
            }
        }
        public string MstTin
        {
            get
            {
                return mstTin;
            }
            set
            {
                mstTin = value;
                FirePropertyChanges("MstTin");
            }
        }
        public string MstGst
        {
            get
            {
                return mstGst;
            }
            set
            {
                mstGst = value;
                FirePropertyChanges("MstGst");
            }
        }
        public string MstCst
        {
            get
            {
                return mstCst;
            }
            set
            {
                mstCst = value;
                FirePropertyChanges("MstCst");
            }
        }
        public string MstLicenceNo
        {
            get
            {
                return mstLicenceNo;
            }
            set
            {
                mstLicenceNo = value;
                FirePropertyChanges("MstLicenceNo");
            }
        }
        public string MstCeNo
        {
            get
            {
                return mstCeNo;
            }
            set
            {
                mstCeNo = value;
                FirePropertyChanges("MstCeNo");
            }
        }
        public string MstCeDivision
        {
            get
            {
                return mstCeDivision;
            }
            set
            {
                mstCeDivision = value;
                FirePropertyChanges("MstCeDivision");
            }
        }
        public string MstLoginName
        {
            get
            {
                return mstLoginName;
            }
            set
            {
                mstLoginName = value;
                FirePropertyChanges("MstLoginName");
            }
        }
        public string MstLoginPassword
        {
            get
            {
                return mstLoginPassword;
            }
            set
            {
                mstLoginPassword = value;
                FirePropertyChanges("MstLoginPassword");
            }
        }
        /// <summary>
        /// Written by the ContraAccount branch from the balance lookup, or set to zero when the
        /// account has no id.
        /// </summary>
        public decimal ContraAccountBalance
        {
            get
            {
                return contraAccountBalance;
            }
            set
            {
                contraAccountBalance = value;
                FirePropertyChanges("ContraAccountBalance");
            }
        }
        /// <summary>
        /// Written by the ContraAccount branch from the account's group name, or set to empty when
        /// the account has no id.
        /// </summary>
        public string ContraAccountGroup
        {
            get
            {
                return contraAccountGroup;
            }
            set
            {
                contraAccountGroup = value;
                FirePropertyChanges("ContraAccountGroup");
            }
        }
        public string AccountName
        {
            get
            {
                return accountName;
            }
            set
            {
                accountName = value;
                FirePropertyChanges("AccountName");
            }
        }
        public string ContraAccountName
        {
            get
            {
                return contraAccountName;
            }
            set
            {
                contraAccountName = value;
                FirePropertyChanges("ContraAccountName");
            }
        }
        public string BranchCode
        {
            get
            {
                return branchCode;
            }
            set
            {
                branchCode = value;
                FirePropertyChanges("BranchCode");
            }
        }
        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanges("ErrorLabel");
            }
        }
        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanges("ToolTip");
            }
        }
        /// <summary>
        /// Read-only view of lrDate. LRDate's setter notifies only "LRDate", so bindings on this
        /// text are not told when the date changes.
        /// </summary>
        public string LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Same date as LRDateAsString, formatted day first.
        /// </summary>
        public string LRDateAsddMMyyyy
        {
            get
            {
                return lrDate.ToString("dd-MM-yyyy");
            }
        }

        /// <summary>
        /// Variable1 to Variable15 are free text slots with no recalculation attached.
        /// </summary>
        public string Variable1
        {
            get
            {
                return variable1;
            }
            set
            {
                variable1 = value;
                FirePropertyChanges("Variable1");
            }
        }
        public string Variable2
        {
            get
            {
                return variable2;
            }
            set
            {
                variable2 = value;
                FirePropertyChanges("Variable2");
            }
        }
        public string Variable3
        {
            get
            {
                return variable3;
            }
            set
            {
                variable3 = value;
                FirePropertyChanges("Variable3");
            }
        }
        public string Variable4
        {
            get
            {
                return variable4;
            }
            set
            {
                variable4 = value;
                FirePropertyChanges("Variable4");
            }
        }
        public string Variable5
        {
            get
            {
                return variable5;
            }
            set
            {
                variable5 = value;
                FirePropertyChanges("Variable5");
            }
        }
        public string Variable6
        {
            get
            {
                return variable6;
            }
            set
            {
                variable6 = value;
                FirePropertyChanges("Variable6");
            }
        }
        public string Variable7
        {
            get
            {
                return variable7;
            }
            set
            {
                variable7 = value;
                FirePropertyChanges("Variable7");
            }
        }
        public string Variable8
        {
            get
            {
                return variable8;
            }
            set
            {
                variable8 = value;
                FirePropertyChanges("Variable8");
            }
        }
        public string Variable9
        {
            get
            {
                return variable9;
            }
            set
            {
                variable9 = value;
                FirePropertyChanges("Variable9");
            }
        }
        public string Variable10
        {
            get
            {
                return variable10;
            }
            set
            {
                variable10 = value;
                FirePropertyChanges("Variable10");
            }
        }
        public string Variable11
        {
            get
            {
                return variable11;
            }
            set
            {
                variable11 = value;
                FirePropertyChanges("Variable11");
            }
        }
        public string Variable12
        {
            get
            {
                return variable12;
            }
            set
            {
                variable12 = value;
                FirePropertyChanges("Variable12");
            }
        }
        public string Variable13
        {
            get
            {
                return variable13;
            }
            set
            {
                variable13 = value;
                FirePropertyChanges("Variable13");
            }
        }
        public string Variable14
        {
            get
            {
                return variable14;
            }
            set
            {
                variable14 = value;
                FirePropertyChanges("Variable14");
            }
        }
        public string Variable15
        {
            get
            {
                return variable15;
            }
            set
            {
                variable15 = value;
                FirePropertyChanges("Variable15");
            }
        }
        /// <summary>
        /// Writing this property from outside also runs the full tax, AssVal and Net calculation,
        /// plus the formula and footer callbacks.
        /// </summary>
        public decimal CalcAssVal
        {
            get
            {
                return calcAssVal;
            }
            set
            {
                calcAssVal = value;
                FirePropertyChanges("CalcAssVal");
            }
        }
        /// <summary>
        /// Any assignment, even zero over zero, recomputes CalcAssVal.
        /// </summary>
        public decimal CessRate
        {
            get
            {
                return cessRate;
            }
            set
            {
                cessRate = value;
                FirePropertyChanges("CessRate");
            }
        }
        /// <summary>
        /// Overwritten on every CalcAssVal round. Setting it directly does not change Net.
        /// </summary>
        public decimal Cess
        {
            get
            {
                return cess;
            }
            set
            {
                cess = value;
                FirePropertyChanges("Cess");
            }
        }
        /// <summary>
        /// A plain flag with no recalculation attached.
        /// </summary>
        public bool IsMasterCreate
        {
            get
            {
                return isMasterCreate;
            }
            set
            {
                isMasterCreate = value;
                FirePropertyChanges("IsMasterCreate");
            }
        }
        public bool IsCAMasterCreate
        {
            get
            {
                return isCAMasterCreate;
            }
            set
            {
                isCAMasterCreate = value;
                FirePropertyChanges("IsCAMasterCreate");
            }
        }
        /// <summary>
        /// Setting Formula1 starts the formula chain: Formula2 and Formula3 are re-evaluated and
        /// the footer is refreshed.
        /// </summary>
        public decimal Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
                FirePropertyChanges("Formula1");
            }
        }
        /// <summary>
        /// Also written by the Formula1 branch, and it re-evaluates Formula3 when set.
        /// </summary>
        public decimal Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
                FirePropertyChanges("Formula2");
            }
        }
        /// <summary>
        /// Also written by both the Formula1 and Formula2 branches.
        /// </summary>
        public decimal Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
                FirePropertyChanges("Formula3");
            }
        }
        /// <summary>
        /// Debit, Credit and their InCC forms are stored as given. Nothing in this class derives
        /// them from Net or from the exchange rate.
        /// </summary>
        public decimal Debit
        {
            get
            {
                return debit;
            }
            set
            {
                debit = value;
                FirePropertyChanges("Debit");
            }
        }
        public decimal Credit
        {
            get
            {
                return credit;
            }
            set
            {
                credit = value;
                FirePropertyChanges("Credit");
            }
        }
        public decimal DebitInCC
        {
            get
            {
                return debitInCC;
            }
            set
            {
                debitInCC = value;
                FirePropertyChanges("DebitInCC");
            }
        }
        public decimal CreditInCC
        {
            get
            {
                return creditInCC;
            }
            set
            {
                creditInCC = value;
                FirePropertyChanges("CreditInCC");
            }
        }
        /// <summary>
        /// A null value is swapped for an empty PartyMstData by FirePropertyChanges.
        /// </summary>
        public PartyMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }
        /// <summary>
        /// Formats this line's own date, not the header date that SetTaxRates uses.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// A null value is swapped for an empty PartyMstData by FirePropertyChanges.
        /// </summary>
        public PartyMstData Account
        {
            get
            {
                return account;
            }
            set
            {
                account = value;
                FirePropertyChanges("Account");
            }
        }
        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
                FirePropertyChanges("DueDate");
            }
        }
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }
        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }
        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }
        public string Waybill
        {
            get
            {
                return waybill;
            }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }
        public string Broker
        {
            get
            {
                return broker;
            }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }
        public DateTime LRDate
        {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }
        public string LRNo
        {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;
                FirePropertyChanges("LRNo");
            }
        }
        /// <summary>
        /// A null value is swapped for an empty CommonMstData by FirePropertyChanges.
        /// </summary>
        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }
        /// <summary>
        /// The line's own date. It plays no part in choosing tax rates, which follow
        /// _headerData.Date.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }
        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }
        /// <summary>
        /// Read-only view of refBillDate. RefBillDate's setter does not notify this name.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }
        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }
        public CommonMstData Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }
        public long AgainestTransId
        {
            get
            {
                return againestTransId;
            }
            set
            {
                againestTransId = value;
                FirePropertyChanges("AgainestTransId");
            }
        }
        public long AgainestAccountTransId
        {
            get
            {
                return againestAccountTransId;
            }
            set
            {
                againestAccountTransId = value;
                FirePropertyChanges("AgainestAccountTransId");
            }
        }
        public int AgainestRNo
        {
            get
            {
                return againestRNo;
            }
            set
            {
                againestRNo = value;
                FirePropertyChanges("AgainestRNo");
            }
        }
        /// <summary>
        /// Backed by chequeReturn and notified under the name "Return".
        /// </summary>
        public int Return
        {
            get
            {
                return chequeReturn;
            }
            set
            {
                chequeReturn = value;
                FirePropertyChanges("Return");
            }
        }
        public int Deposit
        {
            get
            {
                return deposit;
            }
            set
            {
                deposit = value;
                FirePropertyChanges("Deposit");
            }
        }
        /// <summary>
        /// Normally written by the Amount branch. A direct write stands until Amount changes again.
        /// </summary>
        public decimal AmountInCC
        {
            get
            {
                return amountInCC;
            }
            set
            {
                amountInCC = value;
                FirePropertyChanges("AmountInCC");
            }
        }
        /// <summary>
        /// An auto-property: changing it raises no PropertyChanged.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// Setting this reloads the tax rates, then fills the group and balance shown for the
        /// account.
        /// </summary>
        public PartyMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }
        public CommonMstData CostCentre
        {
            get
            {
                return costCentre;
            }
            set
            {
                costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }
        /// <summary>
        /// Also reachable through the public tvNo field, which bypasses this notification.
        /// </summary>
        public string TVNo
        {
            get
            {
                return tvNo;
            }
            set
            {
                tvNo = value;
                FirePropertyChanges("TVNo");
            }
        }
        public string TVDate
        {
            get
            {
                return tvDate;
            }
            set
            {
                tvDate = value;
                FirePropertyChanges("TVDate");
            }
        }
        public decimal TVNoAmount
        {
            get
            {
                return tvNoAmount;
            }
            set
            {
                tvNoAmount = value;
                FirePropertyChanges("TVNoAmount");
            }
        }
        /// <summary>
        /// The main entry point for recalculation. Setting it updates AmountInCC, reloads the
        /// rates, and recomputes the taxes, AssVal and Net.
        /// </summary>
        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
                FirePropertyChanges("Amount");
            }
        }
        /// <summary>
        /// Stored and notified only; Disc is not derived from it anywhere in this class.
        /// </summary>
        public decimal DiscRate
        {
            get
            {
                return discRtae;
            }
            set
            {
                discRtae = value;
                FirePropertyChanges("DiscRate");
            }
        }
        /// <summary>
        /// Triggers nothing by itself. The new discount shows up in Net at the next Amount, rate or
        /// CalcAssVal change.
        /// </summary>
        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FirePropertyChanges("Disc");
            }
        }
        /// <summary>
        /// Written by SetProductTaxes as well as by callers, and each write recomputes CalcAssVal.
        /// </summary>
        public decimal VATRate
        {
            get
            {
                return vatRate;
            }
            set
            {
                vatRate = value;
                FirePropertyChanges("VATRate");
            }
        }
        /// <summary>
        /// Overwritten on every CalcAssVal round, so a direct value does not survive the next
        /// recalculation.
        /// </summary>
        public decimal VAT
        {
            get
            {
                return vat;
            }
            set
            {
                vat = value;
                FirePropertyChanges("VAT");
            }
        }
        /// <summary>
        /// Set only at the end of the CalcAssVal branch. Its own name has no branch, so setting it
        /// does not call back into the view model.
        /// </summary>
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                FirePropertyChanges("Net");
            }
        }
        public decimal CSTRate
        {
            get
            {
                return cstRate;
            }
            set
            {
                cstRate = value;
                FirePropertyChanges("CSTRate");
            }
        }
        public decimal CST
        {
            get
            {
                return cst;
            }
            set
            {
                cst = value;
                FirePropertyChanges("CST");
            }
        }
        /// <summary>
        /// Set by the CalcAssVal branch, which also derives AssValInCC from it. Setting it directly
        /// updates neither AssValInCC nor Net.
        /// </summary>
        public decimal AssVal
        {
            get
            {
                return assVal;
            }
            set
            {
                assVal = value;
                FirePropertyChanges("AssVal");
            }
        }
        /// <summary>
        /// Under GST this holds the SGST share returned by the helper.
        /// </summary>
        public decimal STRate
        {
            get
            {
                return stRate;
            }
            set
            {
                stRate = value;
                FirePropertyChanges("STRate");
            }
        }
        public decimal ST
        {
            get
            {
                return st;
            }
            set
            {
                st = value;
                FirePropertyChanges("ST");
            }
        }
        /// <summary>
        /// Has no branch in FirePropertyChanges, so a change here waits for the next recompute.
        /// </summary>
        public decimal EdCessRate
        {
            get
            {
                return edCessRate;
            }
            set
            {
                edCessRate = value;
                FirePropertyChanges("EdCessRate");
            }
        }
        public decimal EdCess
        {
            get
            {
                return edCess;
            }
            set
            {
                edCess = value;
                FirePropertyChanges("EdCess");
            }
        }
        /// <summary>
        /// Like EdCessRate, this waits for the next recompute.
        /// </summary>
        public decimal SHEdCessRate
        {
            get
            {
                return shEdCessRate;
            }
            set
            {
                shEdCessRate = value;
                FirePropertyChanges("SHEdCessRate");
            }
        }
        public decimal SHEdCess
        {
            get
            {
                return shEdCess;
            }
            set
            {
                shEdCess = value;
                FirePropertyChanges("SHEdCess");
            }
        }
        public string InstrumentType
        {
            get
            {
                return instrumentType;
            }
            set
            {
                instrumentType = value;
                FirePropertyChanges("InstrumentType");
            }
        }
        public string InstrumentNo
        {
            get
            {
                return instrumentNo;
            }
            set
            {
                instrumentNo = value;
                FirePropertyChanges("InstrumentNo");
            }
        }
        /// <summary>
        /// Drives the InstrumentDateAs... getters below. They are not notified when this value
        /// changes.
        /// </summary>
        public DateTime InstrumentDate
        {
            get
            {
                return instrumentDate;
            }
            set
            {
                instrumentDate = value;
                FirePropertyChanges("InstrumentDate");
            }
        }
        /// <summary>
        /// Gives the same text as InstrumentDateAsyyyyMMdd.
        /// </summary>
        public string InstrumentDateAsString
        {
            get
            {
                return instrumentDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Stored text that is independent of InstrumentDate, so the two can disagree.
        /// </summary>
        public string InstrumentDateAsStr
        {
            get
            {
                return instrumentDateAsStr;
            }
            set
            {
                instrumentDateAsStr = value;
                FirePropertyChanges("InstrumentDateAsStr");
            }
        }
        public string InstrumentDateAsddMMyyyy
        {
            get
            {
                return instrumentDate.ToString("dd-MM-yyyy");
            }
        }
        /// <summary>
        /// Month-first form of instrumentDate.
        /// </summary>
        public string InstrumentDateAsMMddyyyy
        {
            get
            {
                return instrumentDate.ToString("MM-dd-yyyy");
            }
        }
        public string InstrumentDateAsyyyyMMdd
        {
            get
            {
                return instrumentDate.ToString("yyyy-MM-dd");
            }
        }
        public string InstrumentDetails
        {
            get
            {
                return instrumentDetails;
            }
            set
            {
                instrumentDetails = value;
                FirePropertyChanges("InstrumentDetails");
            }
        }
        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
                FirePropertyChanges("LineInfo");
            }
        }
        /// <summary>
        /// Stored and notified only, with no recalculation.
        /// </summary>
        public int BRSId
        {
            get
            {
                return brsId;
            }
            set
            {
                brsId = value;
                FirePropertyChanges("BRSId");
            }
        }
        /// <summary>
        /// Written by the CalcAssVal branch as AssVal times the header exchange rate. A direct
        /// write stands until the next CalcAssVal round.
        /// </summary>
        public decimal AssValInCC
        {
            get
            {
                return assValInCC;
            }
            set
            {
                assValInCC = value;
                FirePropertyChanges("AssValInCC");
            }
        }
        #endregion
    }
}
