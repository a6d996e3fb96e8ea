/*
 * Holds the state behind a tax adjustment voucher: one header, separate input and output rows
 * carrying amounts and adjusts for ten tax heads, and one summary object per side. Row changes
 * flow through UpdateInputSummaryDataSource and UpdateOutputSummaryDataSource, which refresh the
 * totals and then the profit-and-loss split through GetTotalAdjust.
 * CalculationsOfDebitsCreditsValues then turns both summaries into current debits, credits, final
 * values and header adjusts. The Get...XElement builders write header, body, ledger, collection,
 * set-off and attachment elements, often reusing generic voucher tags for tax figures. The filling
 * methods read those same tags back into the header, the rows and the month, so the writers and
 * readers must keep one mapping.
 */
using PrivoLia.TransactionsModel;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public class ProductionTaxAdjustmentsViewModel
    {
        /// <summary>
        /// The single header object that every calculation, builder and reader changes in place.
        /// GetHeaderDataXElement reads Branch, AdjustmentAccount, Executive, Currency and
        /// ExchangeRateType through .Id, so each of these must be non-null before it runs, or a
        /// NullReferenceException follows.
        /// </summary>
        public ProductionTaxAdjustmentsHeaderData _headerData;
        /// <summary>
        /// Input rows. They are summed into _inputSummaryData, written first in the body and ledger
        /// elements, and they are the collection FillingValues appends C-form rows to.
        /// </summary>
        public ObservableCollection<ProductionTaxAdjustmentsBodyData> _inputBodyDataSource;
        /// <summary>
        /// Output rows. They are summed into _outputSummaryData and written after the input rows in
        /// the body and ledger, where their row numbers continue from the input rows.
        /// </summary>
        public ObservableCollection<ProductionTaxAdjustmentsBodyData> _outputBodyDataSource;
        /// <summary>
        /// Each summary source wraps exactly one summary object, so that GetTotalAdjust can Sum
        /// over it. Adding a second item to either source would add its adjusts into
        /// TotalInputAdjust or TotalOutputAdjust.
        /// </summary>
        public ObservableCollection<ProductionTaxAdjustmentsSummaryData> _inputSummaryDataSource;
        public ObservableCollection<ProductionTaxAdjustmentsSummaryData> _outputSummaryDataSource;
        /// <summary>
        /// These two fields are the same instances the constructor places in the summary sources.
        /// If either field were given a new instance, the update methods would write to an object
        /// that GetTotalAdjust no longer sums, and its totals would stop changing.
        /// </summary>
        public ProductionTaxAdjustmentsSummaryData _inputSummaryData;
        private ProductionTaxAdjustmentsSummaryData _outputSummaryData;

        //Combobox list
        public List<CommonMstData> BranchList;
        /// <summary>
        /// On reload, ValidateWithGivenIdAndList checks ids against BranchList, PartyList,
        /// AdjustmentAccountList and MonthsList. Executive, currency and exchange-rate type ids are
        /// instead resolved through GetCommonMstData, not through these lists.
        /// </summary>
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> CurrencyList;
        public List<CommonMstData> ExchangeRateTypeList;
        public List<CommonMstData > MonthsList;
        public List<CommonMstData> AdjustmentAccountList;
        public List<CommonMstData> PartyList;
        /// <summary>
        /// Plain strings rather than id objects. The header's TaxType string is written as-is into
        /// the broker attribute and read back the same way. A voucher saved with one spelling
        /// therefore reloads with that exact text.
        /// </summary>
        public List<string> TaxTypesList;
        public List<string> TaxComponentList;

        //Voucher Document Attachment
        public DocumentAttachment _documentAttachmentsData;

        //Helper
        ListHelper lh;
        /// <summary>
        /// Set once in the constructor. Every element built here carries it as the menu item id.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Zero marks a new voucher. FillingValues and HeaderFillingValues set it from saved data
        /// only in edit mode and reset it to 0 otherwise. Every builder writes its current value,
        /// so it must be settled before the save elements are built.
        /// </summary>
        public long _transId;
        private TrailVersionHelper tvh;

        /// <summary>
        /// Each summary collection holds exactly one summary object, and the update methods write
        /// into that object, so it must be added here before any totals are computed.
        /// </summary>
        public ProductionTaxAdjustmentsViewModel(int menuItemId)
        {
            this._menuItemId = menuItemId;
            lh = new ListHelper();
            tvh = new TrailVersionHelper();

            _headerData = new ProductionTaxAdjustmentsHeaderData();
            _inputBodyDataSource = new ObservableCollection<ProductionTaxAdjustmentsBodyData>();
            _outputBodyDataSource = new ObservableCollection<ProductionTaxAdjustmentsBodyData>();
            _inputSummaryDataSource = new ObservableCollection<ProductionTaxAdjustmentsSummaryData>();
            _outputSummaryDataSource = new ObservableCollection<ProductionTaxAdjustmentsSummaryData>();
            _inputSummaryData = new ProductionTaxAdjustmentsSummaryData();
            _outputSummaryData = new ProductionTaxAdjustmentsSummaryData();
            _documentAttachmentsData = new DocumentAttachment();
            // The update methods write totals into _inputSummaryData and _outputSummaryData
            // directly, but GetTotalAdjust sums the sources. Without these two Add calls the
            // summary objects would still receive totals, yet a Sum over an empty source would
            // keep TotalInputAdjust, TotalOutputAdjust and both profit-and-loss amounts at zero.
            _inputSummaryDataSource.Add(_inputSummaryData);
            _outputSummaryDataSource.Add(_outputSummaryData);
            // This runs after lh is created, because every loader it calls that is not built in
            // memory goes through lh.
            AssignDataToComboBoxItemsSourceList();
        }

        private void AssignDataToComboBoxItemsSourceList()
        {
            // The branch and party lists start empty. Until they are filled,
            // ValidateWithGivenIdAndList checks branch and party ids against an empty list.
            BranchList = new List<CommonMstData>();
            // Currency, exchange-rate type and executive lists are loaded by master type through
            // lh. HeaderFillingValues sets these three header values with GetCommonMstData, so a
            // reloaded id is not matched against these lists.
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRate);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Employee);
            // Only the first 50 accounts are loaded, so a reloaded adjustment account is validated
            // against this limited list.
            AdjustmentAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Accounts);
            // The tax type, month and tax component lists are built in memory from fixed values,
            // so they are the same on every construction.
            GetTaxTypesList();
            GetMonthsList();
            GetTaxComponentList();
            PartyList = new List<CommonMstData>();
        }

        private void GetTaxComponentList()
        {
            // The list is replaced rather than appended to, so calling this method again does not
            // duplicate the two entries.
            TaxComponentList = new List<string>();
            TaxComponentList.Add("Basic Excise Duty");
            TaxComponentList.Add("Basic Excise Duty With Service Tax");
        }

        /// <summary>
        /// The ids 1 to 12 are stored as the month id in the collection data, so their order and
        /// values must stay fixed.
        /// </summary>
        private void GetMonthsList()
        {
            // A fresh list replaces any earlier one, so repeated calls never produce duplicate
            // months.
            MonthsList = new List<CommonMstData>();
            CommonMstData data = new CommonMstData(1, "January");
            CommonMstData data2 = new CommonMstData(2, "February");
            CommonMstData data3 = new CommonMstData(3, "March");
            CommonMstData data4 = new CommonMstData(4, "April");
            CommonMstData data5 = new CommonMstData(5, "May");
            CommonMstData data6 = new CommonMstData(6, "June");
            CommonMstData data7 = new CommonMstData(7, "July");
            CommonMstData data8 = new CommonMstData(8, "August");
            CommonMstData data9 = new CommonMstData(9, "September");
            CommonMstData data10 = new CommonMstData(10, "October");
            CommonMstData data11 = new CommonMstData(11, "November");
            CommonMstData data12 = new CommonMstData(12, "December");
            // Months are added in ascending id order, so a month's list index is its id minus one.
            // For example, index 2 holds March with id 3.
            MonthsList.Add(data);
            MonthsList.Add(data2);
            MonthsList.Add(data3);
            MonthsList.Add(data4);
            MonthsList.Add(data5);
            MonthsList.Add(data6);
            MonthsList.Add(data7);
            MonthsList.Add(data8);
            MonthsList.Add(data9);
            MonthsList.Add(data10);
            MonthsList.Add(data11);
            MonthsList.Add(data12);
        }

        private void GetTaxTypesList()
        {
            // A new list is created on each call. The three strings are added in a fixed order,
            // which is the order they appear in when bound.
            TaxTypesList = new List<string>();
            TaxTypesList.Add("Excise Duty");
            TaxTypesList.Add("Service Tax");
            TaxTypesList.Add("VAT");
        }

        /// <summary>
        /// Fills a body row from the attributes that are present; missing ones keep the row's
        /// defaults. Values are parsed with Convert.ToDecimal under the current culture, so a
        /// malformed number throws a FormatException.
        /// </summary>
        public ProductionTaxAdjustmentsBodyData GetProductionTaxAdjustmentsBodyData(XElement dataXEle)
        {
            // Rows in this class are always constructed with the view model passed in, the same
            // way FillingValues and BodyFillingValues build theirs.
            ProductionTaxAdjustmentsBodyData temp = new ProductionTaxAdjustmentsBodyData(this);

            // The account is resolved from the attribute value used as a master id. No list check
            // follows, unlike branch and party ids on the header.
            if (dataXEle.Attribute("Account") != null)
                temp.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("Account").Value);
            // Ten amount attributes are read here, one for each tax head. No Adjust attribute is
            // read, so every Adjust field on the returned row keeps whatever the row starts with.
            if (dataXEle.Attribute("BED") != null)
                temp.BEDAmount = Convert.ToDecimal(dataXEle.Attribute("BED").Value);
            if (dataXEle.Attribute("EdCess") != null)
                temp.EdCessAmount = Convert.ToDecimal(dataXEle.Attribute("EdCess").Value);
            if (dataXEle.Attribute("SHEdCess") != null)
                temp.ShEdCessAmount = Convert.ToDecimal(dataXEle.Attribute("SHEdCess").Value);
            if (dataXEle.Attribute("AddlDuty") != null)
                temp.AddlDutyAmount = Convert.ToDecimal(dataXEle.Attribute("AddlDuty").Value);
            if (dataXEle.Attribute("STBED") != null)
                temp.STBEDAmount = Convert.ToDecimal(dataXEle.Attribute("STBED").Value);
            if (dataXEle.Attribute("STEdCess") != null)
                temp.STEdCessAmount = Convert.ToDecimal(dataXEle.Attribute("STEdCess").Value);
            if (dataXEle.Attribute("STSHEdCess") != null)
                temp.STShEdCessAmount = Convert.ToDecimal(dataXEle.Attribute("STSHEdCess").Value);
            if (dataXEle.Attribute("CGBED") != null)
                temp.CGBEDAmount = Convert.ToDecimal(dataXEle.Attribute("CGBED").Value);
            if (dataXEle.Attribute("CGEdCess") != null)
                temp.CGEdCessAmount = Convert.ToDecimal(dataXEle.Attribute("CGEdCess").Value);
            if (dataXEle.Attribute("CGSHEdCess") != null)
                temp.CGShEdCessAmount = Convert.ToDecimal(dataXEle.Attribute("CGSHEdCess").Value);

            // The row is returned without being added to either collection and without any
            // summing. The caller chooses the side and must then call the matching update method
            // for the totals to include it.
            return temp;
        }

        /// <summary>
        /// Rebuilds every input total and adjust from the rows, then refreshes the profit-and-loss
        /// split. An empty collection gives zeros throughout.
        /// </summary>
        public void UpdateInputSummaryDataSource()
        {
            // Each pair below sums one head's amount and adjust across all input rows. For
            // example, rows with BEDAmount 100 and 250 give a summary BEDAmount of 350. Every
            // field is overwritten, so nothing from earlier totals carries over.
            _inputSummaryData.BEDAmount = _inputBodyDataSource.Sum(x => x.BEDAmount);
            _inputSummaryData.BEDAdjust = _inputBodyDataSource.Sum(x => x.BEDAdjust);

            _inputSummaryData.EdCessAmount = _inputBodyDataSource.Sum(x => x.EdCessAmount);
            _inputSummaryData.EdCessAdjust = _inputBodyDataSource.Sum(x => x.EdCessAdjust);

            _inputSummaryData.ShEdCessAmount = _inputBodyDataSource.Sum(x => x.ShEdCessAmount);
            _inputSummaryData.ShEdCessAdjust = _inputBodyDataSource.Sum(x => x.ShEdCessAdjust);

            _inputSummaryData.AddlDutyAmount = _inputBodyDataSource.Sum(x => x.AddlDutyAmount);
            _inputSummaryData.AddlDutyAdjust = _inputBodyDataSource.Sum(x => x.AddlDutyAdjust);

            _inputSummaryData.STBEDAmount = _inputBodyDataSource.Sum(x => x.STBEDAmount);
            _inputSummaryData.STBEDAdjust = _inputBodyDataSource.Sum(x => x.STBEDAdjust);

            _inputSummaryData.STEdCessAmount = _inputBodyDataSource.Sum(x => x.STEdCessAmount);
            _inputSummaryData.STEdCessAdjust = _inputBodyDataSource.Sum(x => x.STEdCessAdjust);

            _inputSummaryData.STShEdCessAmount = _inputBodyDataSource.Sum(x => x.STShEdCessAmount);
            _inputSummaryData.STShEdCessAdjust = _inputBodyDataSource.Sum(x => x.STShEdCessAdjust);

            _inputSummaryData.CGBEDAmount = _inputBodyDataSource.Sum(x => x.CGBEDAmount);
            _inputSummaryData.CGBEDAdjust = _inputBodyDataSource.Sum(x => x.CGBEDAdjust);

            _inputSummaryData.CGEdCessAmount = _inputBodyDataSource.Sum(x => x.CGEdCessAmount);
            _inputSummaryData.CGEdCessAdjust = _inputBodyDataSource.Sum(x => x.CGEdCessAdjust);

            _inputSummaryData.CGShEdCessAmount = _inputBodyDataSource.Sum(x => x.CGShEdCessAmount);
            _inputSummaryData.CGShEdCessAdjust = _inputBodyDataSource.Sum(x => x.CGShEdCessAdjust);

            // GetTotalAdjust reads both summary sources. If output rows changed without
            // UpdateOutputSummaryDataSource being run, this refresh combines new input totals with
            // old output totals.
            GetTotalAdjust();
        }

        /// <summary>
        /// Only the bill, assessable and tax totals are refreshed here; the tax amount totals are
        /// left unchanged.
        /// </summary>
        public void UpdateCFormSummaryDataSource()
        {
            // These three totals come only from the input rows, which is where FillingValues puts
            // C-form rows. For example, bill values 1000 and 500 give 1500. The output collection
            // never contributes here.
            _inputSummaryData.BillValue = _inputBodyDataSource.Sum(x => x.BillValue);
            _inputSummaryData.AssValue = _inputBodyDataSource.Sum(x => x.AssValue);
            _inputSummaryData.TotTaxes = _inputBodyDataSource.Sum(x => x.TotTaxes);
        }

        /// <summary>
        /// This mirrors the input totals, and it also refreshes the profit-and-loss split through
        /// GetTotalAdjust.
        /// </summary>
        public void UpdateOutputSummaryDataSource()
        {
            // The output rows are summed on their own. For example, two output rows with BEDAdjust
            // 30 and 20 give a summary BEDAdjust of 50, whatever the input side holds.
            _outputSummaryData.BEDAmount = _outputBodyDataSource.Sum(x => x.BEDAmount);
            _outputSummaryData.BEDAdjust = _outputBodyDataSource.Sum(x => x.BEDAdjust);

            _outputSummaryData.EdCessAmount = _outputBodyDataSource.Sum(x => x.EdCessAmount);
            _outputSummaryData.EdCessAdjust = _outputBodyDataSource.Sum(x => x.EdCessAdjust);

            _outputSummaryData.ShEdCessAmount = _outputBodyDataSource.Sum(x => x.ShEdCessAmount);
            _outputSummaryData.ShEdCessAdjust = _outputBodyDataSource.Sum(x => x.ShEdCessAdjust);

            _outputSummaryData.AddlDutyAmount = _outputBodyDataSource.Sum(x => x.AddlDutyAmount);
            _outputSummaryData.AddlDutyAdjust = _outputBodyDataSource.Sum(x => x.AddlDutyAdjust);

            _outputSummaryData.STBEDAmount = _outputBodyDataSource.Sum(x => x.STBEDAmount);
            _outputSummaryData.STBEDAdjust = _outputBodyDataSource.Sum(x => x.STBEDAdjust);

            _outputSummaryData.STEdCessAmount = _outputBodyDataSource.Sum(x => x.STEdCessAmount);
            _outputSummaryData.STEdCessAdjust = _outputBodyDataSource.Sum(x => x.STEdCessAdjust);

            _outputSummaryData.STShEdCessAmount = _outputBodyDataSource.Sum(x => x.STShEdCessAmount);
            _outputSummaryData.STShEdCessAdjust = _outputBodyDataSource.Sum(x => x.STShEdCessAdjust);

            _outputSummaryData.CGBEDAmount = _outputBodyDataSource.Sum(x => x.CGBEDAmount);
            _outputSummaryData.CGBEDAdjust = _outputBodyDataSource.Sum(x => x.CGBEDAdjust);

            _outputSummaryData.CGEdCessAmount = _outputBodyDataSource.Sum(x => x.CGEdCessAmount);
            _outputSummaryData.CGEdCessAdjust = _outputBodyDataSource.Sum(x => x.CGEdCessAdjust);

            _outputSummaryData.CGShEdCessAmount = _outputBodyDataSource.Sum(x => x.CGShEdCessAmount);
            _outputSummaryData.CGShEdCessAdjust = _outputBodyDataSource.Sum(x => x.CGShEdCessAdjust);

            // When both update methods run in sequence, as in ClearingBody and BodyFillingValues,
            // the split is computed twice. The second run, with both sides current, is the one
            // that stays.
            GetTotalAdjust();
        }

        /// <summary>
        /// Zeroes the previous, current and adjust figures, but the final values and the
        /// profit-and-loss amounts keep their last results until they are recomputed.
        /// </summary>
        public void ClearingDecimalFields()
        {
            // For the four excise heads, the previous debit and credit, the current debit and
            // credit, and the adjust fields are cleared. No method in this class writes the
            // previous figures again, so a later CalculationsOfDebitsCreditsValues treats them as
            // zero unless something else sets them.
            _headerData.BEDPreviousCredit = 0;
            _headerData.BEDPreviousDebit = 0;
            _headerData.EdCessPreviousCredit = 0;
            _headerData.EdCessPreviousDebit = 0;
            _headerData.ShEdCessPreviousCredit = 0;
            _headerData.ShEdCessPreviousDebit = 0;
            _headerData.AddlDutyPreviousCredit = 0;
            _headerData.AddlDutyPreviousDebit = 0;
            _headerData.BEDCurrentCredit = 0;
            _headerData.EdCessCurrentCredit = 0;
            _headerData.ShEdCessCurrentCredit = 0;
            _headerData.AddlDutyCurrentCredit = 0;
            _headerData.BEDCurrentDebit = 0;
            _headerData.EdCessCurrentDebit = 0;
            _headerData.ShEdCessCurrentDebit = 0;
            _headerData.AddlDutyCurrentDebit = 0;
            _headerData.BEDAdjust = 0;
            _headerData.EdCessAdjust = 0;
            _headerData.ShEdCessAdjust = 0;
            _headerData.AddlDutyAdjust = 0;

            // For the service-tax and CG heads only the header adjust fields are cleared. These
            // are the only header fields CalculationsOfDebitsCreditsValues writes for those heads.
            _headerData.STBEDAdjust = 0;
            _headerData.STEdCessAdjust = 0;
            _headerData.STShEdCessAdjust = 0;

            _headerData.CGBEDAdjust = 0;
            _headerData.CGEdCessAdjust = 0;
            _headerData.CGShEdCessAdjust = 0;
        }

        /// <summary>
        /// Call this after both summaries are updated; it reads only the summary totals and the
        /// previous debit and credit values already in the header.
        /// </summary>
        public void CalculationsOfDebitsCreditsValues()
        {
            // Difference = input amount total minus output amount total for each excise head. For
            // example, input BED 500 and output BED 350 give 150. These four differences, and no
            // service-tax or CG amounts, drive the debit and credit choice below.
            decimal tempBEDRes = _inputSummaryData.BEDAmount - _outputSummaryData.BEDAmount;
            decimal tempEDCessRes = _inputSummaryData.EdCessAmount - _outputSummaryData.EdCessAmount;
            decimal tempSHEdCessRes = _inputSummaryData.ShEdCessAmount - _outputSummaryData.ShEdCessAmount;
            decimal tempAddlDutyRes = _inputSummaryData.AddlDutyAmount - _outputSummaryData.AddlDutyAmount;

            // If any one of the four differences is positive, all four are stored as signed
            // credits and every current debit is zeroed. This means a negative difference can land
            // in a credit field. For example, BED 100-60 gives 40 and EdCess 10-15 gives -5, so
            // the credits are 40 and -5.
            if (tempBEDRes > 0 || tempEDCessRes > 0 || tempSHEdCessRes > 0 || tempAddlDutyRes > 0)
            {
                _headerData.BEDCurrentCredit = tempBEDRes;
                _headerData.BEDCurrentDebit = 0;

                _headerData.EdCessCurrentCredit = tempEDCessRes;
                _headerData.EdCessCurrentDebit = 0;

                _headerData.ShEdCessCurrentCredit = tempSHEdCessRes;
                _headerData.ShEdCessCurrentDebit = 0;

                _headerData.AddlDutyCurrentCredit = tempAddlDutyRes;
                _headerData.AddlDutyCurrentDebit = 0;
            }
            else
            {
                // This branch is reached only when no difference is positive, so each one is zero
                // or negative, and Math.Abs turns it into a debit. For example, a difference of
                // -20 becomes a debit of 20, and a zero difference becomes a debit of 0.
                _headerData.BEDCurrentDebit = Math.Abs(tempBEDRes);
                _headerData.BEDCurrentCredit = 0;

                _headerData.EdCessCurrentDebit = Math.Abs(tempEDCessRes);
                _headerData.EdCessCurrentCredit = 0;

                _headerData.ShEdCessCurrentDebit = Math.Abs(tempSHEdCessRes);
                _headerData.ShEdCessCurrentCredit = 0;

                _headerData.AddlDutyCurrentDebit = Math.Abs(tempAddlDutyRes);
                _headerData.AddlDutyCurrentCredit = 0;
            }

           // Final value = previous debit + current debit - current credit - previous credit. For
           // example, 0 + 0 - 40 - 10 gives -50.
           _headerData.BEDAdjustmentFinalValue = _headerData.BEDPreviousDebit + 
                _headerData.BEDCurrentDebit - 
                _headerData.BEDCurrentCredit - 
                _headerData.BEDPreviousCredit;

            // The same formula applies to EdCess, SHEdCess and AddlDuty. For example, a previous
            // debit of 10 with a current debit of 20 and no credits gives a final value of 30.
            _headerData.EDCessAdjustmentFinalValue = _headerData.EdCessPreviousDebit + 
                _headerData.EdCessCurrentDebit -
                _headerData.EdCessCurrentCredit - 
                _headerData.EdCessPreviousCredit;

            _headerData.ShEdCessAdjustmentFinalValue = _headerData.ShEdCessPreviousDebit + 
                _headerData.ShEdCessCurrentDebit - 
                _headerData.ShEdCessCurrentCredit - 
                _headerData.ShEdCessPreviousCredit;

            _headerData.AddlDutyAdjustmentFinalValue = _headerData.AddlDutyPreviousDebit +
                _headerData.AddlDutyCurrentDebit -
                _headerData.AddlDutyCurrentCredit - 
                _headerData.AddlDutyPreviousCredit;

            //-----Calculation for Adjust

            decimal tempBEDRadRes = _outputSummaryData.BEDAdjust - _inputSummaryData.BEDAdjust;
            // Adjust differences are output minus input, the reverse of the amount differences
            // above. For example, an output BEDAdjust of 80 and an input BEDAdjust of 50 give 30.
            decimal tempEDCessAdjRes = _outputSummaryData.EdCessAdjust - _inputSummaryData.EdCessAdjust;
            decimal tempSHEdCessAdjRes = _outputSummaryData.ShEdCessAdjust - _inputSummaryData.ShEdCessAdjust;
            decimal tempAddlDutyAdjRes = _outputSummaryData.AddlDutyAdjust - _inputSummaryData.AddlDutyAdjust;

            decimal tempSTBEDAdjRes = _outputSummaryData.STBEDAdjust - _inputSummaryData.STBEDAdjust;
            decimal tempSTEDCessAdjRes = _outputSummaryData.STEdCessAdjust - _inputSummaryData.STEdCessAdjust;
            decimal tempSTSHEdCessAdjRes = _outputSummaryData.STShEdCessAdjust - _inputSummaryData.STShEdCessAdjust;

            decimal tempCGBEDAdjRes = _outputSummaryData.CGBEDAdjust - _inputSummaryData.CGBEDAdjust;
            decimal tempCGEDCessAdjRes = _outputSummaryData.CGEdCessAdjust - _inputSummaryData.CGEdCessAdjust;
            decimal tempCGSHEdCessAdjRes = _outputSummaryData.CGShEdCessAdjust - _inputSummaryData.CGShEdCessAdjust;

            // The service-tax differences are not part of this test, so they are stored only when
            // some excise or CG difference is positive. Otherwise every adjust field, including
            // the service-tax ones, is reset to 0.
            if (tempBEDRadRes > 0 || tempEDCessAdjRes > 0 || tempSHEdCessAdjRes > 0 || tempAddlDutyAdjRes > 0
                || tempCGBEDAdjRes > 0 || tempCGEDCessAdjRes > 0 || tempCGSHEdCessAdjRes > 0)
            {
                // As with the current credits above, a head whose difference is negative is still
                // stored when another head is positive. For example, BED 30 and EdCess -5 store 30
                // and -5.
                _headerData.BEDAdjust = tempBEDRadRes;
                _headerData.EdCessAdjust = tempEDCessAdjRes;
                _headerData.ShEdCessAdjust = tempSHEdCessAdjRes;
                _headerData.AddlDutyAdjust = tempAddlDutyAdjRes;

                _headerData.STBEDAdjust = tempSTBEDAdjRes;
                _headerData.STEdCessAdjust = tempSTEDCessAdjRes;
                _headerData.STShEdCessAdjust = tempSTSHEdCessAdjRes;

                _headerData.CGBEDAdjust = tempCGBEDAdjRes;
                _headerData.CGEdCessAdjust = tempCGEDCessAdjRes;
                _headerData.CGShEdCessAdjust = tempCGSHEdCessAdjRes;
            }
            else
            {
                _headerData.BEDAdjust = 0;
                _headerData.EdCessAdjust = 0;
                _headerData.ShEdCessAdjust = 0;
                _headerData.AddlDutyAdjust = 0;

                _headerData.STBEDAdjust = 0;
                _headerData.STEdCessAdjust = 0;
                _headerData.STShEdCessAdjust = 0;

                _headerData.CGBEDAdjust = 0;
                _headerData.CGEdCessAdjust = 0;
                _headerData.CGShEdCessAdjust = 0;
            }
        }

        /// <summary>
        /// Builds the header for a normal adjustment voucher from _headerData, wrapping one data
        /// element inside the header element. On every call the due date and the LR date are
        /// stamped with the current time in the database date format. The reference bill number,
        /// reference bill date and remarks are copied as they are.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // HeaderFillingValues iterates the children of a header element, so this
            // wrapper-plus-data nesting is what a reload expects.
            XElement headerXEle = new XElement(FusilTags.HeaderTag);

            // The adjustment account is used as the voucher account, and the tax type is stored in
            // the broker attribute. The exchange rate is fixed at 1, and unused ids are zero.
            XElement headerDataXEle = new XElement(FusilTags.HeaderTag + FusilTags.DataTag,
                new XAttribute(FusilAttributes.MenuItemId, this._menuItemId),
                new XAttribute(FusilAttributes.TransId, this._transId),
                new XAttribute(FusilAttributes.Date, this._headerData.DateAsString),
                new XAttribute(FusilAttributes.DueDate, DateTime.Now.ToString(HelperStrings.DbDateFormat)),
                new XAttribute(FusilAttributes.BranchId, this._headerData.Branch.Id),
                new XAttribute(VoucherTags.LocationIdTag, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.AccountId, this._headerData.AdjustmentAccount.Id),
                new XAttribute(VoucherTags.ContraAccountId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.VATAccountIdTag, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.RoundoffAccountIdTag, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.VoucherTypeIdTag, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.ExecutiveId, this._headerData.Executive.Id),
                new XAttribute(FusilAttributes.DepartmentId, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.DivisionId, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.ProjectId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.ProfitCentreId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.CostCentreId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.WarehouseId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.AreaId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.BeatId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.RouteId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.TaxTypeId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.PriceListId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.AgentId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.TransporterIdTag, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.OrderVNoId, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.MRVNoId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.RefBillNo, this._headerData.RefBillNo),
                new XAttribute(FusilAttributes.RefBillDate, this._headerData.RefBillDateAsString),
                new XAttribute(FusilAttributes.LRNoTag, string.Empty),
                new XAttribute(FusilAttributes.LRDateTag, DateTime.Now.ToString(HelperStrings.DbDateFormat)),
                new XAttribute(FusilAttributes.Remarks, this._headerData.Remarks),
                new XAttribute(VoucherTags.CSTAccountIdTag, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.TaxClassIdTag, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.ServiceTaxAccountIdTag, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.BEDAccountIdTag, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.EdCessAccountIdTag, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.SHEdCessAccountIdTag, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.BrokerTag, this._headerData.TaxType),
                new XAttribute(VoucherTags.WaybillTag, string.Empty),
                new XAttribute(FusilAttributes.VehicleTag, string.Empty),
                new XAttribute(VoucherTags.DriverTag, string.Empty),
                new XAttribute(FusilAttributes.CurrencyId, this._headerData.Currency.Id),
                new XAttribute(VoucherTags.ExchangeRateTypeIdTag, this._headerData.ExchangeRateType.Id),
                new XAttribute(FusilAttributes.ExchangeRate, 1),
                new XAttribute(FusilAttributes.BinId, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.BRSStatusTag, string.Empty),
                new XAttribute(FusilAttributes.BRSClearDateTag, LoginUserSession._defaultDate));

            // Exactly one data child is added, so HeaderFillingValues runs its loop once for a
            // header built here.
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// Builds the header for one C-form row; only the driver attribute depends on that row.
        /// </summary>
        public XElement GetHeaderDataXElementForCForm(ProductionTaxAdjustmentsBodyData data)
        {
            XElement headerXEle = new XElement(FusilTags.HeaderTag);

            // Compared with GetHeaderDataXElement, the account is Party instead of the adjustment
            // account. The executive, currency, exchange-rate type and exchange rate are zero, and
            // the profit centre is one. LR number and date, broker, waybill and vehicle come from
            // the header. Party must be non-null; ClearingHeaderValues replaces it with an empty
            // object for that reason.
            XElement headerDataXEle = new XElement(FusilTags.HeaderTag + FusilTags.DataTag,
                new XAttribute(FusilAttributes.MenuItemId, this._menuItemId),
                new XAttribute(FusilAttributes.TransId, this._transId),
                new XAttribute(FusilAttributes.Date, this._headerData.DateAsString),
                new XAttribute(FusilAttributes.DueDate, DateTime.Now.ToString(HelperStrings.DbDateFormat)),
                new XAttribute(FusilAttributes.BranchId, this._headerData.Branch.Id),
                new XAttribute(VoucherTags.LocationIdTag, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.AccountId, this._headerData.Party.Id),
                new XAttribute(VoucherTags.ContraAccountId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.VATAccountIdTag, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.RoundoffAccountIdTag, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.VoucherTypeIdTag, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.ExecutiveId, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.DepartmentId, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.DivisionId, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.ProjectId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.ProfitCentreId, HelperStrings.OneId),
                new XAttribute(VoucherTags.CostCentreId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.WarehouseId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.AreaId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.BeatId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.RouteId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.TaxTypeId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.PriceListId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.AgentId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.TransporterIdTag, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.OrderVNoId, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.MRVNoId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.RefBillNo, this._headerData.RefBillNo),
                new XAttribute(FusilAttributes.RefBillDate, this._headerData.RefBillDateAsString),
                new XAttribute(FusilAttributes.LRNoTag, this._headerData.LRNo),
                new XAttribute(FusilAttributes.LRDateTag, this._headerData.LRDateAsString),
                new XAttribute(FusilAttributes.Remarks, this._headerData.Remarks),
                new XAttribute(VoucherTags.CSTAccountIdTag, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.TaxClassIdTag, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.ServiceTaxAccountIdTag, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.BEDAccountIdTag, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.EdCessAccountIdTag, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.SHEdCessAccountIdTag, HelperStrings.ZeroId),
                 new XAttribute(FusilAttributes.BrokerTag, this._headerData.Broker),
                new XAttribute(VoucherTags.WaybillTag, this._headerData.Waybill),
                new XAttribute(FusilAttributes.VehicleTag, this._headerData.Vehicle),
                new XAttribute(VoucherTags.DriverTag, data.LineInfo),
                new XAttribute(FusilAttributes.CurrencyId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.ExchangeRateTypeIdTag, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.ExchangeRate, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.BinId, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.BRSStatusTag, string.Empty),
                new XAttribute(FusilAttributes.BRSClearDateTag, LoginUserSession._defaultDate));

            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// Builds set-off data for one row, carrying its pending id and value with this voucher's
        /// menu and trans ids. A caller handling several rows gets a separate element for each row,
        /// and each one is numbered 1.
        /// </summary>
        public XElement GetPendingSetoffDataXElement(ProductionTaxAdjustmentsBodyData data)
        {
            // The wrapper is returned in both cases, so a caller can add it whether or not the row
            // has a pending id.
            XElement XEle = new XElement(FusilTags.PendingSetoffTag);
            int rNo = 0;
            // A set-off line is written only for a row with a pending id. The row number is
            // therefore 1 or absent, and the element is empty otherwise.
            if (data.PendingId > 0)
            {
                rNo++;
                XElement tXEle = new XElement(VoucherTags.PendingSetOffDataTag,
                    new XAttribute(VoucherTags.PendingIdTag, data.PendingId),
                    new XAttribute(FusilAttributes.MenuItemId, this._menuItemId),
                    new XAttribute(FusilAttributes.TransId, this._transId),
                    new XAttribute(FusilAttributes.RNo, rNo),
                    new XAttribute(VoucherTags.PendingSetoffValueTag, data.PendingValue));
                XEle.Add(tXEle);
            }
            return XEle;
        }

        //For Document Attachments
        public XElement GetDocumentAttachmentsDataXElement()
        {
            // The wrapper is returned even when no attachment is set, in which case it has no
            // children.
            XElement XEle = new XElement(FusilTags.DocumentAttachmentsTag);
            // The attachment data element is written only when at least one of the three paths is
            // set. Otherwise the wrapper element is returned empty.
            if (!(string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath1) &&
                string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath2) &&
                    string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath3)))
            {
                // Each Remove below cuts this string's length from the front of the path. For
                // example, with a base directory of length 20, a full path of length 35 keeps its
                // last 15 characters as the stored relative path.
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;

                string fileDestinationPath1 = string.Empty;
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath1))
                {
                    // Stores the path relative to the application folder by cutting the base
                    // directory's length from the front. This assumes the path starts with that
                    // directory; a shorter path makes String.Remove throw.
                    fileDestinationPath1 = this._documentAttachmentsData.DocumentPath1.Remove(0, baseDirectory.Length);
                }
                string fileDestinationPath2 = string.Empty;
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath2))
                {
                    fileDestinationPath2 = this._documentAttachmentsData.DocumentPath2.Remove(0, baseDirectory.Length);
                }
                string fileDestinationPath3 = string.Empty;
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath3))
                {
                    fileDestinationPath3 = this._documentAttachmentsData.DocumentPath3.Remove(0, baseDirectory.Length);
                }

                // The three photo-data attributes are always written empty. An unset slot is
                // written as an empty path, so a reload sees all three path attributes present.
                XElement tXEle = new XElement(FusilTags.DocumentAttachmentsTag + FusilTags.DataTag,
                    new XAttribute(FusilAttributes.MenuItemId, this._menuItemId),
                    new XAttribute(FusilAttributes.TransId, this._transId),
                    new XAttribute(FusilAttributes.DocumentPath1Tag, fileDestinationPath1),
                    new XAttribute(FusilAttributes.DocumentPhotoDat1Tag, ""),
                    new XAttribute(FusilAttributes.DocumentPath2Tag, fileDestinationPath2),
                    new XAttribute(FusilAttributes.DocumentPhotoDat2Tag, ""),
                    new XAttribute(FusilAttributes.DocumentPath3Tag, fileDestinationPath3),
                    new XAttribute(FusilAttributes.DocumentPhotoDat3Tag, ""));

                XEle.Add(tXEle);
            }
            return XEle;
        }

        /// <summary>
        /// Builds the ledger element: an optional profit-and-loss line at row 0, then one line for
        /// each input row and each output row that has a positive adjust. Branch, AdjustmentAccount
        /// and, when that line is written, PLAccount are read through .Id, as is Account on every
        /// posted row, so these must be set.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForCredit()
        {
            XElement ledgerXEle = new XElement(FusilTags.LedgerTag);
            // A new helper is created for each call. Every line is handed ledgerXEle, and that
            // same element is what this method returns.
            VoucherDataHelper vdh = new VoucherDataHelper();

            // Only one profit-and-loss line is written, as a credit when ToPLACr is set and
            // otherwise as a debit from ToPLADr. GetTotalAdjust keeps at most one of them
            // non-zero, and when both are zero no line is written.
            if (_headerData.ToPLACr > 0)
            {
                // Row number 0 keeps the profit-and-loss line apart from the per-row lines, which
                // are numbered from 1.
                vdh.AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, 0,//zero not to be replace
                    _headerData.DateAsString, _headerData.Branch.Id,
                    _headerData.PLAccount.Id, _headerData.AdjustmentAccount.Id,
                    0, Math.Abs(_headerData.ToPLACr), _headerData.Remarks, (int)OtherType.None, 0, 0);
            }
            else if (_headerData.ToPLADr > 0)
            {
                // The debit call passes ToPLADr directly, while the credit call above wraps
                // ToPLACr in Math.Abs. Both values are positive here because of the tests. For
                // example, a ToPLADr of 50 posts 50 as the debit amount and 0 as the credit
                // amount.
                vdh.AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, 0,
                    _headerData.DateAsString, _headerData.Branch.Id,
                    _headerData.PLAccount.Id, _headerData.AdjustmentAccount.Id,
                    _headerData.ToPLADr, 0, _headerData.Remarks, (int)OtherType.None, 0, 0);
            }

            // rNo is shared by both loops. For example, with two posting input rows, the first
            // posting output row gets row number 3.
            int rNo = 0;
            foreach (ProductionTaxAdjustmentsBodyData data in _inputBodyDataSource)
            {
                // Each row contributes one ledger amount: the first positive adjust field in this
                // fixed order. Later fields are ignored, so a row with BEDAdjust 100 and
                // EdCessAdjust 20 posts 100. Rows with no positive adjust post nothing and use no
                // row number.
                decimal amt = 0;
                if (data.BEDAdjust > 0)
                    amt = data.BEDAdjust;
                else if (data.EdCessAdjust > 0)
                    amt = data.EdCessAdjust;
                else if (data.ShEdCessAdjust > 0)
                    amt = data.ShEdCessAdjust;
                else if (data.AddlDutyAdjust > 0)
                    amt = data.AddlDutyAdjust;
                else if (data.STAdjust > 0)
                    amt = data.STAdjust;
                else if (data.STBEDAdjust > 0)
                    amt = data.STBEDAdjust;
                else if (data.STEdCessAdjust > 0)
                    amt = data.STEdCessAdjust;
                else if (data.STShEdCessAdjust > 0)
                    amt = data.STShEdCessAdjust;
                else if (data.CGBEDAdjust > 0)
                    amt = data.CGBEDAdjust;
                else if (data.CGEdCessAdjust > 0)
                    amt = data.CGEdCessAdjust;
                else if (data.CGShEdCessAdjust > 0)
                    amt = data.CGShEdCessAdjust;


                // The row number advances only for posted lines, so ledger row numbers stay
                // contiguous from 1. Row 0 is reserved for the profit-and-loss line above.
                if(amt>0)
                {
                    rNo++;
                    // Input rows debit the adjustment account against the row's account as
                    // against-reference entries.
                    vdh.AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, rNo,
                    _headerData.DateAsString, _headerData.Branch.Id,
                    _headerData.AdjustmentAccount.Id, data.Account.Id,
                    amt, 0, string.Empty, (int)OtherType.AgainstRef, 0, 0);
                }
            }

            // Output rows reverse the sides, debiting the row's account against the adjustment
            // account as new-reference entries. The row numbering carries on from the input rows.
            foreach (ProductionTaxAdjustmentsBodyData data in _outputBodyDataSource)
            {
                // The output rows use the same first-positive choice. A row whose adjusts are all
                // zero or negative posts nothing and uses no row number.
                decimal amt = 0;
                if (data.BEDAdjust > 0)
                    amt = data.BEDAdjust;
                else if (data.EdCessAdjust > 0)
                    amt = data.EdCessAdjust;
                else if (data.ShEdCessAdjust > 0)
                    amt = data.ShEdCessAdjust;
                else if (data.AddlDutyAdjust > 0)
                    amt = data.AddlDutyAdjust;
                else if (data.STAdjust > 0)
                    amt = data.STAdjust;
                else if (data.STBEDAdjust > 0)
                    amt = data.STBEDAdjust;
                else if (data.STEdCessAdjust > 0)
                    amt = data.STEdCessAdjust;
                else if (data.STShEdCessAdjust > 0)
                    amt = data.STShEdCessAdjust;
                else if (data.CGBEDAdjust > 0)
                    amt = data.CGBEDAdjust;
                else if (data.CGEdCessAdjust > 0)
                    amt = data.CGEdCessAdjust;
                else if (data.CGShEdCessAdjust > 0)
                    amt = data.CGShEdCessAdjust;

                if (amt > 0)
                {
                    rNo++;
                    // Apart from the swapped accounts, output lines differ from input lines only
                    // in their reference type: new-reference here, against-reference on the input
                    // side. Both use an empty description.
                    vdh.AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, rNo,
                    _headerData.DateAsString, _headerData.Branch.Id,
                    //data.Account.Id for debit and _headerData.AdjustmentAccount.Id for credit
                    data.Account.Id, _headerData.AdjustmentAccount.Id,
                    amt, 0, string.Empty, (int)OtherType.NewRef, 0, 0);
                }
            }

            return ledgerXEle;
        }

        /// <summary>
        /// Writes one collection data element holding the month and the four excise values. It
        /// reads the final values and header adjusts that CalculationsOfDebitsCreditsValues writes,
        /// so those must be current first. Month is read through .Id and must be non-null.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            XElement collectionXEle = new XElement(FusilTags.CollectionTag);
            decimal bEDValue = 0;
            decimal edCessValue = 0;
            decimal shEDCessValue = 0;
            decimal addlDutyValue = 0;
            // The header adjust is subtracted only when it is positive. For example, a final value
            // of 500 with an adjust of 120 gives 380, and with an adjust of -30 it stays 500.
            if (_headerData.BEDAdjust > 0)
                bEDValue = _headerData.BEDAdjustmentFinalValue - _headerData.BEDAdjust;
            else
                bEDValue = _headerData.BEDAdjustmentFinalValue;

            // EdCess, SHEdCess and AddlDuty follow the same rule. A zero adjust also leaves the
            // final value unchanged, because only a value above zero is subtracted.
            if (_headerData.EdCessAdjust > 0)
                edCessValue = _headerData.EDCessAdjustmentFinalValue - _headerData.EdCessAdjust;
            else
                edCessValue = _headerData.EDCessAdjustmentFinalValue;

            if (_headerData.ShEdCessAdjust > 0)
                shEDCessValue = _headerData.ShEdCessAdjustmentFinalValue - _headerData.ShEdCessAdjust;
            else
                shEDCessValue = _headerData.ShEdCessAdjustmentFinalValue;

            if (_headerData.AddlDutyAdjust > 0)
                addlDutyValue = _headerData.AddlDutyAdjustmentFinalValue - _headerData.AddlDutyAdjust;
            else
                addlDutyValue = _headerData.AddlDutyAdjustmentFinalValue;

            // Collection tags are reused for tax figures. VATAccountId holds the month id, which
            // CollectionFillingValues reads back, while Cash, Card, Roundoff and AfterRoundoff
            // carry the BED, EdCess, SHEdCess and AddlDuty values in that order.
            XElement XEle = new XElement(FusilTags.CollectionDataTag,
                new XAttribute(FusilAttributes.MenuItemId, this._menuItemId),
                new XAttribute(FusilAttributes.TransId, this._transId),
                new XAttribute(VoucherTags.CashAccountId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.CardAccountId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.VATAccountId, this._headerData.Month.Id),
                new XAttribute(VoucherTags.RoundoffAccountId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.Cash, bEDValue),
                new XAttribute(VoucherTags.Card, edCessValue),
                new XAttribute(VoucherTags.Roundoff, shEDCessValue),
                new XAttribute(FusilAttributes.AfterRoundoff, addlDutyValue),
                new XAttribute(VoucherTags.BillDiscount, 0d),
                new XAttribute(VoucherTags.BillVal, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.RefundTag, HelperStrings.ZeroId),
                new XAttribute(FusilAttributes.BillNo, String.Empty),
                new XAttribute(FusilAttributes.InstrumentNo, String.Empty),
                new XAttribute(FusilAttributes.InstrumentDetails, String.Empty),
                new XAttribute(VoucherTags.Customer, string.Empty),
                new XAttribute(VoucherTags.MobileNo, string.Empty),
                new XAttribute(VoucherTags.Email, string.Empty),
                new XAttribute(VoucherTags.DOB, string.Empty),
                new XAttribute(VoucherTags.CreditVoucherAmount, HelperStrings.DecimalZeroValue),
                new XAttribute(VoucherTags.ExchangeAmount, HelperStrings.DecimalZeroValue),
                new XAttribute(VoucherTags.RedimValue, HelperStrings.DecimalZeroValue),
                new XAttribute(VoucherTags.LoyalityAccId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.CouponAccId, HelperStrings.ZeroId),
                new XAttribute(VoucherTags.CouponsAmountTag, HelperStrings.ZeroId));

            // The wrapper holds exactly one data element, and CollectionFillingValues reads the
            // month from each child it finds.
            collectionXEle.Add(XEle);
            return collectionXEle;
        }

        /// <summary>
        /// Writes the body element with one data element for each row, numbering the input rows
        /// first and the output rows after them. Only adjust fields are written, so a row's Amount
        /// figures are not saved in this element.
        /// </summary>
        public XElement GetBodyDataXElement()
        {
            // The wrapper is returned in every case, with no children when there are no input
            // rows.
            XElement bodyXEle = new XElement(FusilTags.BodyTag);

            // When there are no input rows, an empty body element is returned, even if output rows
            // exist.
            if (_inputBodyDataSource != null && _inputBodyDataSource.Count > 0)
            {
                // rNo starts at 0 and is incremented before use, so the first input row is number
                // 1.
                int rNo = 0;
                // Every row's Account is read through .Id, so a row without an account throws a
                // NullReferenceException here.
                foreach (ProductionTaxAdjustmentsBodyData data in _inputBodyDataSource)
                {
                    ++rNo;
                    // Voucher body tags are reused to hold the excise and service-tax adjust
                    // fields: ServiceTax holds STBED, the EdCess and SHEdCess rate tags hold the
                    // ST cesses, VAT rate and VAT hold CGBED and BED, CST rate and CST hold
                    // CGEdCess and AddlDuty, and TotalCharges holds CGShEdCess. BodyFillingValues
                    // reads them back the same way, so both sides must change together.
                    XElement bodyDataXEle = new XElement(FusilTags.BodyDataTag,
                        new XAttribute(FusilAttributes.MenuItemId, this._menuItemId),
                        new XAttribute(FusilAttributes.TransId, this._transId),
                        new XAttribute(FusilAttributes.RNo, rNo),
                        new XAttribute(FusilAttributes.AccountId, data.Account.Id),
                        new XAttribute(FusilAttributes.ChargesTag, HelperStrings.DecimalZeroValue),
                        new XAttribute(FusilAttributes.DeductionsTag, HelperStrings.DecimalZeroValue),
                        new XAttribute(FusilAttributes.ChargesInCCTag, HelperStrings.DecimalZeroValue),
                        new XAttribute(FusilAttributes.DeductionsInCCTag, HelperStrings.DecimalZeroValue),
                        new XAttribute(FusilAttributes.ExecutiveIdTag, HelperStrings.ZeroId),
                        new XAttribute(VoucherTags.LineInfo, HelperStrings.DecimalZeroValue),
                        new XAttribute(VoucherTags.PreVAT, HelperStrings.DecimalZeroValue),
                        new XAttribute(VoucherTags.ServiceTaxRateTag, HelperStrings.DecimalZeroValue),
                        new XAttribute(VoucherTags.ServiceTaxTag, data.STBEDAdjust),
                        new XAttribute(VoucherTags.EdCessRateTag, data.STEdCessAdjust),
                        new XAttribute(VoucherTags.EdCessTag, data.EdCessAdjust),
                        new XAttribute(VoucherTags.SHEdCessRateTag, data.STShEdCessAdjust),
                        new XAttribute(VoucherTags.SHEdCessTag, data.ShEdCessAdjust),
                        new XAttribute(VoucherTags.VATRateTag, data.CGBEDAdjust),
                        new XAttribute(VoucherTags.VATTag, data.BEDAdjust),
                        new XAttribute(VoucherTags.CSTRateTag, data.CGEdCessAdjust),
                        new XAttribute(VoucherTags.CSTTag, data.AddlDutyAdjust),
                        new XAttribute(VoucherTags.TotalChargesTag, data.CGShEdCessAdjust),
                        new XAttribute(VoucherTags.AbeitmentTag, HelperStrings.OneId));

                    // Input rows carry an abatement flag of one, which BodyFillingValues uses to
                    // send them back to the input collection on reload.
                    bodyXEle.Add(bodyDataXEle);
                }

                // Output rows continue the same row numbering after the input rows, so with 3
                // input and 2 output rows the output rows get 4 and 5. They are written only when
                // the input collection is non-empty.
                foreach (ProductionTaxAdjustmentsBodyData data in _outputBodyDataSource)
                {
                    // Output rows differ from input rows only in the abatement flag, which is
                    // written as zero so that a reload routes them back to the output collection.
                    ++rNo;
                    XElement bodyDataXEle = new XElement(FusilTags.BodyDataTag,
                        new XAttribute(FusilAttributes.MenuItemId, this._menuItemId),
                       new XAttribute(FusilAttributes.TransId, this._transId),
                       new XAttribute(FusilAttributes.RNo, rNo),
                       new XAttribute(FusilAttributes.AccountId, data.Account.Id),
                       new XAttribute(FusilAttributes.ChargesTag, HelperStrings.DecimalZeroValue),
                       new XAttribute(FusilAttributes.DeductionsTag, HelperStrings.DecimalZeroValue),
                       new XAttribute(FusilAttributes.ChargesInCCTag, HelperStrings.DecimalZeroValue),
                       new XAttribute(FusilAttributes.DeductionsInCCTag, HelperStrings.DecimalZeroValue),
                       new XAttribute(FusilAttributes.ExecutiveIdTag, HelperStrings.ZeroId),
                       new XAttribute(VoucherTags.LineInfo, HelperStrings.DecimalZeroValue),
                       new XAttribute(VoucherTags.PreVAT, HelperStrings.DecimalZeroValue),
                       new XAttribute(VoucherTags.ServiceTaxRateTag, HelperStrings.DecimalZeroValue),
                       new XAttribute(VoucherTags.ServiceTaxTag, data.STBEDAdjust),
                       new XAttribute(VoucherTags.EdCessRateTag, data.STEdCessAdjust),
                       new XAttribute(VoucherTags.EdCessTag, data.EdCessAdjust),
                       new XAttribute(VoucherTags.SHEdCessRateTag, data.STShEdCessAdjust),
                       new XAttribute(VoucherTags.SHEdCessTag, data.ShEdCessAdjust),
                       new XAttribute(VoucherTags.VATRateTag, data.CGBEDAdjust),
                       new XAttribute(VoucherTags.VATTag, data.BEDAdjust),
                       new XAttribute(VoucherTags.CSTRateTag, data.CGEdCessAdjust),
                       new XAttribute(VoucherTags.CSTTag, data.AddlDutyAdjust),
                       new XAttribute(VoucherTags.TotalChargesTag, data.CGShEdCessAdjust),
                       new XAttribute(VoucherTags.AbeitmentTag, HelperStrings.ZeroId));

                    // Output rows are added after all input rows, so on reload the saved order is
                    // input rows first, then output rows.
                    bodyXEle.Add(bodyDataXEle);
                }
            }
            return bodyXEle;
        }

        /// <summary>
        /// The dates reset to now and the decimal fields are cleared; the body rows are left
        /// unchanged.
        /// </summary>
        public void ClearingTextFields()
        {
            // Only the bill number and remarks are cleared here. The LR details, broker, waybill,
            // vehicle, branch and party are cleared by ClearingHeaderValues.
            _headerData.RefBillNo = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.Date = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;

            ClearingDecimalFields();
        }

        /// <summary>
        /// Recomputing the summaries after clearing sets the totals and the profit-and-loss amounts
        /// to zero.
        /// </summary>
        public void ClearingBody()
        {
            // Both collections are emptied before the summaries run, so every Sum sees no rows.
            // BillValue, AssValue and TotTaxes are not recomputed here, because
            // UpdateCFormSummaryDataSource is not called, and they keep their last totals.
            this._inputBodyDataSource.Clear();
            this._outputBodyDataSource.Clear();

            UpdateInputSummaryDataSource();
            UpdateOutputSummaryDataSource();
        }

        /// <summary>
        /// Builds the request for the period from FromDate to ToDate covering the four given menus
        /// plus the two excise sales menus. It then appends one element per tax account id returned
        /// by the database, and skips elements without their id attribute.
        /// </summary>
        public XElement GetInputXElementForTaxAdjustment(long purchaseMenuId, long salesMenuId, long noteMenuId, long jwMenuId)
        {
            // FromDate and ToDate are written as the header holds them, without the DateAsString
            // formatting the voucher headers use.
            XElement iXEle = new XElement(FusilTags.TaxAdjustmentsTag,
                new XAttribute(FusilAttributes.FromDateTag, _headerData.FromDate),
                new XAttribute(FusilAttributes.ToDateTag, _headerData.ToDate));

            iXEle.Add(new XElement(FusilTags.TaxAdjustmentsDataTag, new XAttribute(FusilAttributes.MenuItemId, purchaseMenuId)));
            iXEle.Add(new XElement(FusilTags.TaxAdjustmentsDataTag, new XAttribute(FusilAttributes.MenuItemId, salesMenuId)));
            iXEle.Add(new XElement(FusilTags.TaxAdjustmentsDataTag, new XAttribute(FusilAttributes.MenuItemId, noteMenuId)));
            iXEle.Add(new XElement(FusilTags.TaxAdjustmentsDataTag, new XAttribute(FusilAttributes.MenuItemId, jwMenuId)));
            // The two excise sales menus are always added, whatever menu ids the caller passes.
            // Their enum values are converted to int ids before writing.
            iXEle.Add(new XElement(FusilTags.TaxAdjustmentsDataTag, new XAttribute(FusilAttributes.MenuItemId, Convert.ToInt32(MenuItemId.DSSalesExcise))));
            iXEle.Add(new XElement(FusilTags.TaxAdjustmentsDataTag, new XAttribute(FusilAttributes.MenuItemId, Convert.ToInt32(MenuItemId.DSSSalesExcise))));

            XElement dataXEle = new XElement(FusilTags.DataTag);
            string dataResult = string.Empty;
            DataConnHelper dch = new DataConnHelper();
            // An empty element is sent as the data argument; only the transaction type selects
            // what the procedure returns. An empty result adds no account elements.
            dataResult = dch.GetResultFromDataBase(SPName.ProductionTaxAdjustments.ToString(), dataXEle,
                TransType.ProductionTaxAdjustmentsForBodyFromServer.ToString());
            // A non-empty result must be well-formed XML; XElement.Parse throws an XmlException
            // otherwise.
            if (!string.IsNullOrEmpty(dataResult))
            {
                XElement dXEle = XElement.Parse(dataResult);
                // Only direct children of the result root are checked against the ten account
                // tags. Unknown names are skipped, and duplicate elements are each copied.
                foreach (XElement xEle in dXEle.Elements())
                {
                    if (xEle.Name.ToString().Equals(FusilTags.BEDDataTag))
                    {
                        if(xEle.Attribute(FusilAttributes.BEDAccountIdTag)!=null)
                        {
                            // Each id is parsed with Convert.ToInt64, so a non-numeric value
                            // throws a FormatException. Each copy carries only the id attribute,
                            // with no other data from the source element.
                            iXEle.Add(new XElement(FusilTags.BEDDataTag, 
                                new XAttribute(FusilAttributes.BEDAccountIdTag, Convert.ToInt64(xEle.Attribute(FusilAttributes.BEDAccountIdTag).Value))));
                        }
                    }
                    if (xEle.Name.ToString().Equals(FusilTags.EdCessDataTag))
                    {
                        if (xEle.Attribute(FusilAttributes.EdCessAccountIdTag) != null)
                        {
                            iXEle.Add(new XElement(FusilTags.EdCessDataTag,
                                new XAttribute(FusilAttributes.EdCessAccountIdTag,Convert.ToInt64(xEle.Attribute(FusilAttributes.EdCessAccountIdTag).Value))));
                        }
                    }
                    if (xEle.Name.ToString().Equals(FusilTags.SHEdCessDataTag))
                    {
                        if (xEle.Attribute(FusilAttributes.SHEdCessAccountIdTag) != null)
                        {
                            iXEle.Add(new XElement(FusilTags.SHEdCessDataTag,
                                new XAttribute(FusilAttributes.SHEdCessAccountIdTag, Convert.ToInt64(xEle.Attribute(FusilAttributes.SHEdCessAccountIdTag).Value))));
                        }
                    }
                    if (xEle.Name.ToString().Equals(FusilTags.AddlDutyDataTag))
                    {
                        if (xEle.Attribute(FusilAttributes.AddlDutyAccountIdTag) != null)
                        {
                            iXEle.Add(new XElement(FusilTags.AddlDutyDataTag,
                                new XAttribute(FusilAttributes.AddlDutyAccountIdTag, Convert.ToInt64(xEle.Attribute(FusilAttributes.AddlDutyAccountIdTag).Value))));
                        }
                    }

                    // The service-tax account ids follow the same pattern: the tag name is
                    // matched, the attribute must be present, and the id is parsed as a long.
                    if (xEle.Name.ToString().Equals(FusilTags.STBEDDataTag))
                    {
                        if (xEle.Attribute(FusilAttributes.STBEDAccountIdTag) != null)
                        {
                            iXEle.Add(new XElement(FusilTags.STBEDDataTag,
                                new XAttribute(FusilAttributes.STBEDAccountIdTag, Convert.ToInt64(xEle.Attribute(FusilAttributes.STBEDAccountIdTag).Value))));
                        }
                    }
                    if (xEle.Name.ToString().Equals(FusilTags.STEdCessDataTag))
                    {
                        if (xEle.Attribute(FusilAttributes.STEdCessAccountIdTag) != null)
                        {
                            iXEle.Add(new XElement(FusilTags.STEdCessDataTag,
                                new XAttribute(FusilAttributes.STEdCessAccountIdTag, Convert.ToInt64(xEle.Attribute(FusilAttributes.STEdCessAccountIdTag).Value))));
                        }
                    }
                    if (xEle.Name.ToString().Equals(FusilTags.STSHEdCessDataTag))
                    {
                        if (xEle.Attribute(FusilAttributes.STSHEdCessAccountIdTag) != null)
                        {
                            iXEle.Add(new XElement(FusilTags.STSHEdCessDataTag,
                                new XAttribute(FusilAttributes.STSHEdCessAccountIdTag, Convert.ToInt64(xEle.Attribute(FusilAttributes.STSHEdCessAccountIdTag).Value))));
                        }
                    }

                    // The CG account ids follow the same pattern as the excise and service-tax ids
                    // above.
                    if (xEle.Name.ToString().Equals(FusilTags.CGBEDDataTag))
                    {
                        if (xEle.Attribute(FusilAttributes.CGBEDAccountIdTag) != null)
                        {
                            iXEle.Add(new XElement(FusilTags.CGBEDDataTag,
                                new XAttribute(FusilAttributes.CGBEDAccountIdTag, Convert.ToInt64(xEle.Attribute(FusilAttributes.CGBEDAccountIdTag).Value))));
                        }
                    }
                    if (xEle.Name.ToString().Equals(FusilTags.CGEdCessDataTag))
                    {
                        if (xEle.Attribute(FusilAttributes.CGEdCessAccountIdTag) != null)
                        {
                            iXEle.Add(new XElement(FusilTags.CGEdCessDataTag,
                                new XAttribute(FusilAttributes.CGEdCessAccountIdTag, Convert.ToInt64(xEle.Attribute(FusilAttributes.CGEdCessAccountIdTag).Value))));
                        }
                    }
                    if (xEle.Name.ToString().Equals(FusilTags.CGSHEdCessDataTag))
                    {
                        if (xEle.Attribute(FusilAttributes.CGSHEdCessAccountIdTag) != null)
                        {
                            iXEle.Add(new XElement(FusilTags.CGSHEdCessDataTag,
                                new XAttribute(FusilAttributes.CGSHEdCessAccountIdTag, Convert.ToInt64(xEle.Attribute(FusilAttributes.CGSHEdCessAccountIdTag).Value))));
                        }
                    }
                }
            }

            // The result holds the period, the six menu elements, and then the account elements in
            // the order the database returned them.
            return iXEle;
        }

        /// <summary>
        /// Every header element both updates the shared header fields and adds one selected row to
        /// the input collection. As a result, later elements overwrite header values while rows
        /// accumulate. The C-form totals are recomputed after each row.
        /// </summary>
        public void FillingValues(XElement headerXEle, bool editMode)
        {
            // Rows are appended to whatever the input collection already holds, and nothing here
            // empties it first. The header fields set from each element overwrite those set by the
            // element before it.
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    // In edit mode, the trans id and date are taken from the saved data when they
                    // are present. Otherwise the voucher is treated as new, with id 0 and today's
                    // date, so saving creates a fresh record.
                    if (xEle.Attribute(FusilAttributes.TransId) != null)
                        this._transId = Convert.ToInt64(xEle.Attribute(FusilAttributes.TransId).Value);
                    if (xEle.Attribute(FusilAttributes.Date) != null)
                        this._headerData.Date = Convert.ToDateTime(xEle.Attribute(FusilAttributes.Date).Value);
                }
                else
                {
                    // Outside edit mode, every element resets the id and date, so a loaded set
                    // becomes a new voucher dated now.
                    this._transId = 0;
                    this._headerData.Date = DateTime.Now;
                }

                // The branch is re-resolved for each element that carries the id, so the last such
                // element decides the header branch.
                if (xEle.Attribute(FusilAttributes.BranchId) != null)
                {
                    CommonMstData branchData = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute(FusilAttributes.BranchId).Value);
                    this._headerData.Branch = lh.ValidateWithGivenIdAndList(branchData, BranchList);
                }

                if (xEle.Attribute(FusilAttributes.AccountId) != null)
                {
                    CommonMstData accData = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute(FusilAttributes.AccountId).Value);
                    // The account from saved C-form data is matched against the party list rather
                    // than the adjustment account list.
                    this._headerData.Party = lh.ValidateWithGivenIdAndList(accData, PartyList);
                }

                if (xEle.Attribute(FusilAttributes.RefBillNo) != null)
                    this._headerData.RefBillNo = xEle.Attribute(FusilAttributes.RefBillNo).Value;

                // Dates are parsed with Convert.ToDateTime under the current culture, so an
                // unparseable value throws a FormatException.
                if (xEle.Attribute(FusilAttributes.RefBillDate) != null)
                    this._headerData.RefBillDate = Convert.ToDateTime(xEle.Attribute(FusilAttributes.RefBillDate).Value);
                if (xEle.Attribute(FusilAttributes.LRNoTag) != null)
                {
                    this._headerData.LRNo = xEle.Attribute(FusilAttributes.LRNoTag).Value;
                }
                if (xEle.Attribute(FusilAttributes.LRDateTag) != null)
                {
                    this._headerData.LRDate = Convert.ToDateTime(xEle.Attribute(FusilAttributes.LRDateTag).Value);
                }

                // Broker, waybill and vehicle are kept as plain strings, which
                // GetHeaderDataXElementForCForm writes back unchanged.
                if (xEle.Attribute(FusilAttributes.BrokerTag) != null)
                    this._headerData.Broker = xEle.Attribute(FusilAttributes.BrokerTag).Value;
                if (xEle.Attribute(FusilAttributes.WaybillTag) != null)
                    this._headerData.Waybill = xEle.Attribute(FusilAttributes.WaybillTag).Value;
                if (xEle.Attribute(FusilAttributes.VehicleTag) != null)
                    this._headerData.Vehicle = xEle.Attribute(FusilAttributes.VehicleTag).Value;
                if (xEle.Attribute(FusilAttributes.Remarks) != null)
                    this._headerData.Remarks = xEle.Attribute(FusilAttributes.Remarks).Value;

                // A new row is built for each header element, even one without pending or bill
                // attributes.
                ProductionTaxAdjustmentsBodyData tdata = new ProductionTaxAdjustmentsBodyData(this);

                // Pending id and pending value are the two figures GetPendingSetoffDataXElement
                // later writes for this row. A row left with PendingId 0 produces no set-off line.
                if (xEle.Attribute(VoucherTags.PendingIdTag) != null)
                    tdata.PendingId = Convert.ToInt64(xEle.Attribute(VoucherTags.PendingIdTag).Value);
                if (xEle.Attribute(FusilAttributes.AgainestVoucherNo) != null)
                    tdata.VoucherNo = xEle.Attribute(FusilAttributes.AgainestVoucherNo).Value;
                if (xEle.Attribute(FusilAttributes.AgainestVoucherDate) != null)
                    tdata.Date = xEle.Attribute(FusilAttributes.AgainestVoucherDate).Value;
                if (xEle.Attribute(VoucherTags.BillValueTag) != null)
                    tdata.BillValue = Convert.ToDecimal(xEle.Attribute(VoucherTags.BillValueTag).Value);
                if (xEle.Attribute(VoucherTags.AssessableValue) != null)
                    tdata.AssValue = Convert.ToDecimal(xEle.Attribute(VoucherTags.AssessableValue).Value);
                if (xEle.Attribute(VoucherTags.TotTaxes) != null)
                    tdata.TotTaxes = Convert.ToDecimal(xEle.Attribute(VoucherTags.TotTaxes).Value);
                // The driver value is stored in LineInfo, the field GetHeaderDataXElementForCForm
                // writes out as the driver attribute for that row.
                if (xEle.Attribute(FusilAttributes.DriverTag) != null)
                    tdata.LineInfo = xEle.Attribute(FusilAttributes.DriverTag).Value;
                if (xEle.Attribute(VoucherTags.PendingValueTag) != null)
                    tdata.PendingValue = Convert.ToDecimal(xEle.Attribute(VoucherTags.PendingValueTag).Value);
                if (xEle.Attribute(VoucherTags.TinTag) != null)
                    tdata.Tin = xEle.Attribute(VoucherTags.TinTag).Value;
                if (xEle.Attribute(VoucherTags.DivisionTag) != null)
                    tdata.Division = xEle.Attribute(VoucherTags.DivisionTag).Value;
                if (xEle.Attribute(VoucherTags.ProductGroupTag) != null)
                    tdata.ProductGroup = xEle.Attribute(VoucherTags.ProductGroupTag).Value;

                // Only nested voucher-document elements are read; other children of a header
                // element are ignored.
                foreach (XElement XEle in xEle.Elements())
                {
                    if (XEle.Name.ToString() == VoucherTags.VoucherDocumentsTag)
                    {
                        // Each documents element resets all three slots first, so paths from an
                        // earlier voucher do not remain in unfilled slots.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(XEle);
                    }
                }

                // Rows loaded from saved C-form data start as selected.
                tdata.Select = 1;
                // The row is added before the totals are recomputed, so they include it. For
                // example, rows with bill values 100 and 200 give a total of 100 after the first
                // element and 300 after the second.
                this._inputBodyDataSource.Add(tdata);
                this.UpdateCFormSummaryDataSource();
            }
        }
        /// <summary>
        /// Resets all twelve attachment fields, three of each kind: document path, destination
        /// path, image path and doc path.
        /// </summary>
        private void DocumentAttachmentClearProcess()
        {
            _documentAttachmentsData.DocumentPath1 = string.Empty;
            _documentAttachmentsData.DocumentPath2 = string.Empty;
            _documentAttachmentsData.DocumentPath3 = string.Empty;

            _documentAttachmentsData.DestinationPath1 = string.Empty;
            _documentAttachmentsData.DestinationPath2 = string.Empty;
            _documentAttachmentsData.DestinationPath3 = string.Empty;

            _documentAttachmentsData.ImagePath1 = string.Empty;
            _documentAttachmentsData.ImagePath2 = string.Empty;
            _documentAttachmentsData.ImagePath3 = string.Empty;

            _documentAttachmentsData.DocPath1 = string.Empty;
            _documentAttachmentsData.DocPath2 = string.Empty;
            _documentAttachmentsData.DocPath3 = string.Empty;
        }
        /// <summary>
        /// Reads each child of a documents element. If there are several children, a later
        /// non-empty attribute overwrites its slot, while an empty attribute leaves the earlier
        /// value in place.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (XElement xEle in XEle.Elements())
            {
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo ad = new DirectoryInfo(baseDirectory);
                // Creates the application folder if it is missing, so the prefixed paths point to
                // an existing base.
                if (!ad.Exists) ad.Create();

                // Each data element must carry all three path attributes. A missing attribute
                // throws a NullReferenceException before the empty check is reached.
                if (!string.IsNullOrEmpty(xEle.Attribute(FusilAttributes.DocumentPath1Tag).Value))
                {
                    this._documentAttachmentsData.DocPath1 = xEle.Attribute(FusilAttributes.DocumentPath1Tag).Value;
                    // DocPath keeps the stored value, minus its first ten characters when the
                    // value contains FusilStrings.DOCUMENTDIR. The cut is a fixed count from the
                    // start, whatever position the marker has in the string.
                    if (this._documentAttachmentsData.DocPath1.Contains(FusilStrings.DOCUMENTDIR))
                        this._documentAttachmentsData.DocPath1 = this._documentAttachmentsData.DocPath1.Remove(0, 10);
                    // Rebuilds the full path by prefixing the application folder to the stored
                    // value, which reverses the trimming in GetDocumentAttachmentsDataXElement.
                    this._documentAttachmentsData.DocumentPath1 = baseDirectory + xEle.Attribute(FusilAttributes.DocumentPath1Tag).Value;
                }
                // Slots two and three follow the same three steps as slot one: the empty check,
                // the DocPath trim, and rebuilding the full path from the base directory.
                if (!string.IsNullOrEmpty(xEle.Attribute(FusilAttributes.DocumentPath2Tag).Value))
                {
                    this._documentAttachmentsData.DocPath2 = xEle.Attribute(FusilAttributes.DocumentPath2Tag).Value;
                    if(this._documentAttachmentsData.DocPath2.Contains(FusilStrings.DOCUMENTDIR))
                        this._documentAttachmentsData.DocPath2 = this._documentAttachmentsData.DocPath2.Remove(0, 10);
                    this._documentAttachmentsData.DocumentPath2 = baseDirectory + xEle.Attribute(FusilAttributes.DocumentPath2Tag).Value;
                }
                if (!string.IsNullOrEmpty(xEle.Attribute(FusilAttributes.DocumentPath3Tag).Value))
                {
                    this._documentAttachmentsData.DocPath3 = xEle.Attribute(FusilAttributes.DocumentPath3Tag).Value;
                    if (this._documentAttachmentsData.DocPath3.Contains(FusilStrings.DOCUMENTDIR))
                        this._documentAttachmentsData.DocPath3 = this._documentAttachmentsData.DocPath3.Remove(0, 10);
                    this._documentAttachmentsData.DocumentPath3 = baseDirectory + xEle.Attribute(FusilAttributes.DocumentPath3Tag).Value;
                }
            }
        }

        /// <summary>
        /// Reloads a saved voucher. requiredClear decides whether the body collections are emptied
        /// or only lose their last row, and editMode decides whether the saved trans id and date
        /// are kept.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Passes all three arguments straight to FillingValuesForServer, which expects voucher
            // elements under the root, each holding header, body and collection children.
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// The saved data is expected as a root holding voucher elements, each with header, body
        /// and collection children. Other child names are ignored.
        /// </summary>
        private void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Vouchers are processed in document order. With requiredClear set, each body element
            // empties the collections first, so only the last voucher's rows remain.
            foreach (XElement dataXEle in editedDataXEle.Elements())
            {
                foreach (XElement xEle in dataXEle.Elements())
                {
                    // Children are dispatched by name in their document order. Body handling
                    // recomputes the summaries, while collection handling only sets the month, so
                    // their relative order changes no totals.
                    if (xEle.Name.ToString() == FusilTags.HeaderTag)
                    {
                        HeaderFillingValues(xEle, editMode);
                    }
                    else if (xEle.Name.ToString() == FusilTags.BodyTag)
                    {
                        BodyFillingValues(xEle, requiredClear);
                    }
                    else if (xEle.Name.ToString() == FusilTags.CollectionTag)
                    {
                        CollectionFillingValues(xEle);
                    }
                }
            }
        }

        /// <summary>
        /// This differs from the server path by reading one level shallower and by filling the
        /// header only when clearing is required.
        /// </summary>
        private void FillingValuesForClientSystems(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement xEle in editedDataXEle.Elements())
            {
                if (xEle.Name.ToString() == FusilTags.HeaderTag)
                {
                    // Without clearing, the header stays as it is and only body rows and the month
                    // are merged in.
                    if (requiredClear)
                    {
                        HeaderFillingValues(xEle, editMode);
                    }
                }
                else if (xEle.Name.ToString() == FusilTags.BodyTag)
                {
                    BodyFillingValues(xEle, requiredClear);
                }
                else if (xEle.Name.ToString() == FusilTags.CollectionTag)
                {
                    CollectionFillingValues(xEle);
                }
            }
        }

        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Each header child updates the shared header, so with several children the later
            // values overwrite the earlier ones.
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    // In edit mode both attributes are required; a missing one throws a
                    // NullReferenceException here.
                    this._transId = Convert.ToInt64(xEle.Attribute(FusilAttributes.TransId).Value);
                    this._headerData.Date = Convert.ToDateTime(xEle.Attribute(FusilAttributes.Date).Value);
                }
                else
                {
                    this._transId = 0;
                    this._headerData.Date = DateTime.Now;
                }
                // The branch id is looked up and then checked against BranchList, the same two
                // steps FillingValues uses.
                if (xEle.Attribute(FusilAttributes.BranchId) != null)
                {
                    CommonMstData branchData = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute(FusilAttributes.BranchId).Value);
                    this._headerData.Branch = lh.ValidateWithGivenIdAndList(branchData, BranchList);
                }
                if (xEle.Attribute(FusilAttributes.AccountId) != null)
                {
                    CommonMstData accData = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute(FusilAttributes.AccountId).Value);
                    // A normal voucher stores the adjustment account in its account id, so on
                    // reload it is matched against the adjustment account list.
                    this._headerData.AdjustmentAccount = lh.ValidateWithGivenIdAndList(accData, AdjustmentAccountList);
                }
                // Executive, currency and exchange-rate type are each resolved with
                // GetCommonMstData alone, without a check against their lists.
                if (xEle.Attribute(FusilAttributes.ExecutiveId) != null)
                {
                    this._headerData.Executive = lh.GetCommonMstData(xEle.Attribute(FusilAttributes.ExecutiveId).Value);
                }
                if (xEle.Attribute(VoucherTags.RefBillNo) != null)
                {
                    this._headerData.RefBillNo = xEle.Attribute(VoucherTags.RefBillNo).Value;
                }
                if (xEle.Attribute(FusilAttributes.RefBillDate) != null)
                {
                    this._headerData.RefBillDate = Convert.ToDateTime(xEle.Attribute(FusilAttributes.RefBillDate).Value);
                }
                if (xEle.Attribute(FusilAttributes.BrokerTag) != null)
                {
                    // The tax type is stored in the broker attribute, mirroring
                    // GetHeaderDataXElement.
                    this._headerData.TaxType = xEle.Attribute(FusilAttributes.BrokerTag).Value;
                }
                if (xEle.Attribute(FusilAttributes.CurrencyId) != null)
                {
                    this._headerData.Currency = lh.GetCommonMstData(xEle.Attribute(FusilAttributes.CurrencyId).Value);
                }
                if (xEle.Attribute(VoucherTags.ExchangeRateTypeIdTag) != null)
                {
                    this._headerData.ExchangeRateType = lh.GetCommonMstData(xEle.Attribute(VoucherTags.ExchangeRateTypeIdTag).Value);
                }
                if (xEle.Attribute(FusilAttributes.Remarks) != null)
                {
                    this._headerData.Remarks = xEle.Attribute(FusilAttributes.Remarks).Value;
                }
            }
        }

        private void BodyFillingValues(XElement productsXEle, bool clearingRequired)
        {
            // With clearing, every existing row is dropped, and afterwards the collections hold
            // only the saved rows.
            if (clearingRequired)
            {
                this._inputBodyDataSource.Clear();
                this._outputBodyDataSource.Clear();
            }
            else
            {
                // Without clearing, the last row of each collection is dropped before the saved
                // rows are appended, so each collection must hold at least one row here; RemoveAt
                // on an empty collection throws ArgumentOutOfRangeException.
                this._inputBodyDataSource.RemoveAt(this._inputBodyDataSource.Count - 1);
                this._outputBodyDataSource.RemoveAt(this._outputBodyDataSource.Count - 1);
            }
            foreach (XElement bodyDataXEle in productsXEle.Elements())
            {
                // Only body data elements become rows; any other child of the body is skipped.
                if (bodyDataXEle.Name.ToString() == FusilTags.BodyDataTag)
                {
                    ProductionTaxAdjustmentsBodyData data = new ProductionTaxAdjustmentsBodyData(this);
                    // An abatement flag above zero marks an input row and zero or a missing
                    // attribute marks an output row; this mirrors GetBodyDataXElement, which
                    // writes one for input rows and zero for output rows.
                    if (bodyDataXEle.Attribute(VoucherTags.AbeitmentTag) != null
                        && Convert.ToInt32(bodyDataXEle.Attribute(VoucherTags.AbeitmentTag).Value) > HelperStrings.ZeroId)
                    {
                        // The account is looked up by id only when the attribute is present. A row
                        // without it keeps the account its construction gives it.
                        if (bodyDataXEle.Attribute(FusilAttributes.AccountId) != null)
                            data.Account = lh.GetMasterDataFromDataBaseUsingMstId(bodyDataXEle.Attribute(FusilAttributes.AccountId).Value);
                        // The saved attributes are read back through the same tag-to-field mapping
                        // GetBodyDataXElement writes, for example the VAT tag into BEDAmount and
                        // the CST tag into AddlDutyAmount. The saved values, which were
                        // adjustments, come back as the row's Amount fields.
                        if (bodyDataXEle.Attribute(VoucherTags.ServiceTaxTag) != null)
                        {
                            data.STBEDAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.ServiceTaxTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.EdCessRateTag) != null)
                        {
                            data.STEdCessAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.EdCessRateTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.EdCessTag) != null)
                        {
                            data.EdCessAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.EdCessTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.SHEdCessRateTag) != null)
                        {
                            data.STShEdCessAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.SHEdCessRateTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.SHEdCessTag) != null)
                        {
                            data.ShEdCessAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.SHEdCessTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.VATRateTag) != null)
                        {
                            data.CGBEDAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.VATRateTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.VATTag) != null)
                        {
                            data.BEDAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.VATTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.CSTRateTag) != null)
                        {
                            data.CGEdCessAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.CSTRateTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.CSTTag) != null)
                        {
                            data.AddlDutyAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.CSTTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.TotalChargesTag) != null)
                        {
                            data.CGShEdCessAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.TotalChargesTag).Value);
                        }
                        // Input rows are appended after any rows kept above. For example, with
                        // clearing off, an input collection of three rows loses its third row and
                        // then gains the saved rows.
                        this._inputBodyDataSource.Add(data);
                    }
                    else
                    {
                        // Output rows use exactly the same tag-to-field mapping as input rows;
                        // only the target collection differs.
                        if (bodyDataXEle.Attribute(FusilAttributes.AccountId) != null)
                            data.Account = lh.GetMasterDataFromDataBaseUsingMstId(bodyDataXEle.Attribute(FusilAttributes.AccountId).Value);
                        if (bodyDataXEle.Attribute(VoucherTags.ServiceTaxTag) != null)
                        {
                            data.STBEDAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.ServiceTaxTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.EdCessRateTag) != null)
                        {
                            data.STEdCessAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.EdCessRateTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.EdCessTag) != null)
                        {
                            data.EdCessAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.EdCessTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.SHEdCessRateTag) != null)
                        {
                            data.STShEdCessAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.SHEdCessRateTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.SHEdCessTag) != null)
                        {
                            data.ShEdCessAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.SHEdCessTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.VATRateTag) != null)
                        {
                            data.CGBEDAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.VATRateTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.VATTag) != null)
                        {
                            data.BEDAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.VATTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.CSTRateTag) != null)
                        {
                            data.CGEdCessAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.CSTRateTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.CSTTag) != null)
                        {
                            data.AddlDutyAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.CSTTag).Value);
                        }
                        if (bodyDataXEle.Attribute(VoucherTags.TotalChargesTag) != null)
                        {
                            data.CGShEdCessAmount = Convert.ToDecimal(bodyDataXEle.Attribute(VoucherTags.TotalChargesTag).Value);
                        }
                        this._outputBodyDataSource.Add(data);
                    }
                }
            }
            // Both summaries are recomputed once, after all rows are read, which also refreshes
            // the profit-and-loss split. This method sets only the rows' Amount fields, so the
            // adjust totals reflect whatever the Adjust fields hold.
            UpdateInputSummaryDataSource();
            UpdateOutputSummaryDataSource();
        }

        private void CollectionFillingValues(XElement headerXEle)
        {
            // Every child carrying the month attribute sets Month, so when several are present the
            // last one decides.
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (xEle.Attribute(VoucherTags.VATAccountId) != null)
                {
                    CommonMstData cData = new CommonMstData();
                    // Only the id is set; ValidateWithGivenIdAndList resolves it against the
                    // twelve-month list written by GetCollectionDataXElement.
                    cData.Id = Convert.ToInt32(xEle.Attribute(VoucherTags.VATAccountId).Value);
                    this._headerData.Month = lh.ValidateWithGivenIdAndList(cData, MonthsList);
                }
            }
        }

        /// <summary>
        /// Each summary source holds one summary object, added in the constructor, so each Sum here
        /// is that object's total across all ten adjust fields.
        /// </summary>
        public void GetTotalAdjust()
        {
            // All ten heads are added with their signs, so a negative adjust lowers the total. For
            // example, a BEDAdjust of 100 with an EdCessAdjust of -20 gives 80.
            _headerData.TotalInputAdjust = _inputSummaryDataSource.Sum(x => x.BEDAdjust + x.EdCessAdjust + x.ShEdCessAdjust + x.AddlDutyAdjust + x.STBEDAdjust + x.STEdCessAdjust + x.STShEdCessAdjust + x.CGBEDAdjust + x.CGEdCessAdjust + x.CGShEdCessAdjust);
            _headerData.TotalOutputAdjust = _outputSummaryDataSource.Sum(x => x.BEDAdjust + x.EdCessAdjust + x.ShEdCessAdjust + x.AddlDutyAdjust + x.STBEDAdjust + x.STEdCessAdjust + x.STShEdCessAdjust + x.CGBEDAdjust + x.CGEdCessAdjust + x.CGShEdCessAdjust);

            // Net = total input adjust minus total output adjust. For example, input 150 and
            // output 200 give -50, which sets ToPLACr to 50 and ToPLADr to 0, while input 200 and
            // output 150 set ToPLADr to 50. A net of zero leaves both at zero.
            decimal res = _headerData.TotalInputAdjust - _headerData.TotalOutputAdjust;
            if (res < 0)
            {
                _headerData.ToPLACr = Math.Abs(res);
                _headerData.ToPLADr = 0;
            }
            else
            {
                _headerData.ToPLADr = res;
                _headerData.ToPLACr = 0;
            }
        }

        /// <summary>
        /// Clears the C-form header fields. The adjustment account, executive, currency,
        /// exchange-rate type, tax type, month, the period dates and the voucher date are left as
        /// they are.
        /// </summary>
        public void ClearingHeaderValues()
        {
            // New empty objects replace the selections so the header builders that read .Id do not
            // meet null.
            _headerData.Branch = null;
            _headerData.Branch = new CommonMstData();
            _headerData.Party = null;
            _headerData.Party = new CommonMstData();
            _headerData.RefBillNo = string.Empty;
            // Both dates reset to the current time rather than to an empty value, so the date
            // strings the header builders write stay valid.
            _headerData.RefBillDate = DateTime.Now;
            _headerData.LRNo = string.Empty;
            _headerData.LRDate = DateTime.Now;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Remarks = string.Empty;
        }
    }
}
