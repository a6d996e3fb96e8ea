/*
 * A WPF user control lists overtime pay components in one grid, with a one-row totals footer grid
 * below it. Four constructors choose where the rows come from. Two load an employee's payroll
 * components through a stored procedure and work out each row's pay per hour by filling $$id@@
 * placeholders in a formula and evaluating it. One loads default OT components for a transaction
 * and shows the control in a modal dialog, and one binds a collection it is given. The footer is
 * the single PayFooterData object, whose totals are summed from the row collection.
 */
using GarlaRex.ControlFactory;
using PrivoLia;
using TalleTor;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using System.Data;
using TalleTor.Constants;
using TalleTor.Helpers;
using BrivaVio;
using TalleTor.FusilEnums;
using PrivoLia.PayRollModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for OTComponentsUC.xaml
    /// </summary>
    public partial class OTComponentsUC : UserControl
    {
        /// <summary>
        /// Resolves master data by id and matches it against PayComponentList when rows are built.
        /// </summary>
        ListHelper lh = new ListHelper();
        public ControlFactory.CustomWindow cwin;
        GeneratePaySlipViewModel viewModel;
        /// <summary>
        /// Row collection bound to dgOTPayComponents; every loader clears and refills it in place.
        /// </summary>
        public ObservableCollection<PayStructureComponentsData> PayStructureComponentsDataSource;
        /// <summary>
        /// Holds only PayFooterData so the footer grid shows exactly one totals row.
        /// </summary>
        private ObservableCollection<PayStructureComponentsData> PayeFooterDataSource;
        /// <summary>
        /// The totals row; its properties are overwritten in place by the footer methods rather
        /// than the object being replaced.
        /// </summary>
        public PayStructureComponentsData PayFooterData;
        /// <summary>
        /// Pay component types loaded in the constructors; a row's component is resolved against
        /// this list, so it must be loaded before any rows are built.
        /// </summary>
        public List<CommonMstData> PayComponentList;
        private EmployeeInfoListingData data;

        /// <summary>
        /// Builds rows from a pay structure and employee, taking formula placeholder values from
        /// the view model. Footer totals are not computed here; UpdateFooterData first fills them
        /// on a key event in the grid.
        /// </summary>
        public OTComponentsUC(long PayStructureId, long EmployeeId, GeneratePaySlipViewModel _viewModel, bool editmode)
        {
            InitializeComponent();

            // Set before the data load because the two-argument RecursiveString reads viewModel
            // while formulas are resolved.
            viewModel = _viewModel;
            PayStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();
            PayeFooterDataSource = new ObservableCollection<PayStructureComponentsData>();
            PayFooterData = new PayStructureComponentsData();
            PayeFooterDataSource.Clear();
            PayeFooterDataSource.Add(PayFooterData);
            dgOTPayComponents.ItemsSource = PayStructureComponentsDataSource;
            dgOTFooter.ItemsSource = PayeFooterDataSource;
            PayComponentList = new List<CommonMstData>();
            PayComponentList = lh.GetCommonMstDataList(MstTypeId.PayComponentType);

            AddingValuesTotheDataSource(PayStructureId, EmployeeId, editmode);

            dgOTPayComponents.LoadingRow += dgOTPayComponents_LoadingRow;
            dgOTPayComponents.PreviewKeyDown += dgOTPayComponents_PreviewKeyDown;
            dgOTPayComponents.PreviewKeyUp += dgOTPayComponents_PreviewKeyUp;
        }

        /// <summary>
        /// Same setup as the view-model constructor, but placeholder values come from Data through
        /// the three-argument RecursiveString; viewModel is never assigned on this path.
        /// </summary>
        public OTComponentsUC(GeneratePaySlipBodyData Data, bool editmode)
        {
            InitializeComponent();

            PayStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();
            PayeFooterDataSource = new ObservableCollection<PayStructureComponentsData>();
            PayFooterData = new PayStructureComponentsData();
            PayeFooterDataSource.Clear();
            PayeFooterDataSource.Add(PayFooterData);
            dgOTPayComponents.ItemsSource = PayStructureComponentsDataSource;
            dgOTFooter.ItemsSource = PayeFooterDataSource;
            PayComponentList = new List<CommonMstData>();
            PayComponentList = lh.GetCommonMstDataList(MstTypeId.PayComponentType);

            AddingValuesTotheDataSource(Data, editmode);

            dgOTPayComponents.LoadingRow += dgOTPayComponents_LoadingRow;
            dgOTPayComponents.PreviewKeyDown += dgOTPayComponents_PreviewKeyDown;
            dgOTPayComponents.PreviewKeyUp += dgOTPayComponents_PreviewKeyUp;
        }

        /// <summary>
        /// Loads default OT components for the employee's transaction and shows the control as a
        /// modal dialog. No key handlers are attached, so the footer is set once by
        /// UpdateFooterInOTWindow during loading.
        /// </summary>
        public OTComponentsUC(EmployeeInfoListingData data)
        {
            InitializeComponent();
            PayStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();
            PayeFooterDataSource = new ObservableCollection<PayStructureComponentsData>();
            PayFooterData = new PayStructureComponentsData();
            PayeFooterDataSource.Clear();
            PayeFooterDataSource.Add(PayFooterData);
            dgOTPayComponents.ItemsSource = PayStructureComponentsDataSource;
            dgOTFooter.ItemsSource = PayeFooterDataSource;
            PayComponentList = new List<CommonMstData>();
            PayComponentList = lh.GetCommonMstDataList(MstTypeId.PayComponentType);
            AddingValuesTotheDataSourceForOverTime(data);
            // The control is hosted in a CustomWindow built with the labels "OK", "Cancel" and
            // "OT", sized 600 by 400.
            cwin = new ControlFactory.CustomWindow(this, "OK", "Cancel", "OT");
            cwin.Width = 600;
            cwin.Height = 400;
            dgOTPayComponents.LoadingRow += dgOTPayComponents_LoadingRow;
            // ShowDialog blocks, so this constructor returns only after the dialog is closed.
            cwin.ShowDialog();
        }

        /// <summary>
        /// Binds the caller's existing OT rows instead of querying; PayComponentList is not loaded
        /// and the footer is not computed here.
        /// </summary>
        public OTComponentsUC(EmployeeInfoListingData Data, Boolean isOtData)
        {
            InitializeComponent();
            PayStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();
            PayeFooterDataSource = new ObservableCollection<PayStructureComponentsData>();
            PayFooterData = new PayStructureComponentsData();
            PayeFooterDataSource.Clear();
            PayeFooterDataSource.Add(PayFooterData);

            // Replaces the collection created a few lines above with Data._otDataSource itself, so
            // grid edits change the caller's collection directly.
            PayStructureComponentsDataSource = Data._otDataSource;
            dgOTPayComponents.ItemsSource = PayStructureComponentsDataSource;
            dgOTFooter.ItemsSource = PayeFooterDataSource;

            dgOTPayComponents.LoadingRow += dgOTPayComponents_LoadingRow;
        }

        /// <summary>
        /// Sends an EmployeeInfo element carrying the pay slip menu id and both transaction ids.
        /// Each child of the returned root becomes one row: MemberId gives the component,
        /// InterestRate the hours, Interest the rate and TotalAmount the amount. Missing attributes
        /// leave those properties at their defaults, while a non-numeric value makes
        /// Convert.ToDecimal throw.
        /// </summary>
        private void AddingValuesTotheDataSourceForOverTime(EmployeeInfoListingData data)
        {
            XElement xelementPayData = new XElement("EmployeeInfo",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PaySlipEntry)),
                                         new XAttribute("TransId", data.TransId),
                                         new XAttribute("AgreementTransId", data.AgreementTransId));
            DataConnHelper obj1 = new DataConnHelper();
            string result = obj1.GetResultFromDataBase(SPName.PrcPaySLipComponentsGetData.ToString(), xelementPayData, TransType.RptGetDefaultOtComponents.ToString());

            // An empty or null reply leaves existing rows untouched, because the clear happens
            // only inside this branch.
            if (!string.IsNullOrEmpty(result))
            {
                PayStructureComponentsDataSource.Clear();
                XElement root = XElement.Parse(result);
                if (root != null)
                {
                    foreach (XElement xe in root.Elements())
                    {
                        PayStructureComponentsData ps = new PayStructureComponentsData();

                        if (xe.Attribute("MemberId") != null)
                        {
                            CommonMstData mstData = lh.GetMasterDataFromDataBaseUsingMstId(xe.Attribute("MemberId").Value);
                            ps.PayComponent = lh.ValidateWithGivenIdAndList(mstData, PayComponentList);
                        }
                        // Locks the hours column so hours loaded for this dialog cannot be edited.
                        dgtcOTHours.IsReadOnly = true;
                        if (xe.Attribute("InterestRate") != null)
                            ps.OTHours = Convert.ToDecimal(xe.Attribute("InterestRate").Value);
                        if (xe.Attribute("Interest") != null)
                            ps.OTHoursPay = Convert.ToDecimal(xe.Attribute("Interest").Value);

                        if (xe.Attribute("TotalAmount") != null)
                            ps.OTAmount = Convert.ToDecimal(xe.Attribute("TotalAmount").Value);

                        PayStructureComponentsDataSource.Add(ps);
                    }
                    // Totals are computed once, after every row has been added.
                    UpdateFooterInOTWindow();
                }
            }
        }

        /// <summary>
        /// Sums all three columns over every row. For example, rows of (2 h, 100, 200) and (1.5 h,
        /// 100, 150) give a footer of 3.5 h, 200 and 350.
        /// </summary>
        private void UpdateFooterInOTWindow()
        {
            PayFooterData.OTHours = PayStructureComponentsDataSource.Sum(x => x.OTHours);
            PayFooterData.OTHoursPay = PayStructureComponentsDataSource.Sum(x => x.OTHoursPay);
            PayFooterData.OTAmount = PayStructureComponentsDataSource.Sum(x => x.OTAmount);
        }

        /// <summary>
        /// Key-up and key-down both recompute, so amounts and totals follow each keystroke in the
        /// grid.
        /// </summary>
        private void dgOTPayComponents_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            UpdateFooterData();
        }

        private void dgOTPayComponents_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            UpdateFooterData();
        }

        /// <summary>
        /// Wraps the structure and employee ids in PayComponent/PayComponentData and builds one row
        /// per returned element. OTHoursPay is filled only when BaseFormula exists, and a formula
        /// is used only when BasisId is "2". Formulas with $$id@@ placeholders are resolved from
        /// the view model; plain text is parsed as a number, and text that does not parse becomes
        /// 0.
        /// </summary>
        private void AddingValuesTotheDataSource(long PayStructureId, long EmployeeId, bool editmode)
        {
            XElement xelementPayData = new XElement("PayComponent");
            XElement xelement = new XElement("PayComponentData",
                               new XAttribute("PayStructureId", PayStructureId),
                               new XAttribute("EmployeeId", EmployeeId));
            xelementPayData.Add(xelement);
            DataConnHelper obj1 = new DataConnHelper();
            string result = obj1.GetResultFromDataBase(SPName.PrcGetPayrollComponents.ToString(), xelementPayData, TransType.RptGetPayrollComponents.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                PayStructureComponentsDataSource.Clear();
                XElement root = XElement.Parse(result);
                if (root != null)
                {
                    foreach (XElement xe in root.Elements())
                    {
                        PayStructureComponentsData ps = new PayStructureComponentsData();

                        if (xe.Attribute("PayComponentId") != null)
                        {
                            CommonMstData mstData = lh.GetMasterDataFromDataBaseUsingMstId(xe.Attribute("PayComponentId").Value);
                            ps.PayComponent = lh.ValidateWithGivenIdAndList(mstData, PayComponentList);
                        }
                        // Marks every row loaded here, so UpdateFooterData recalculates its
                        // OTAmount.
                        ps.IsOverTimeAttendance = 1;
                        if (xe.Attribute("BaseFormula") != null)
                        {
                            Boolean isOverTime = false;
                            // BasisId "2" is the only basis whose formula is used; for any other
                            // basis baseFormula stays empty.
                            if (xe.Attribute("BasisId").Value.Equals("2"))
                                isOverTime = true;
                            string baseFormula = string.Empty;
                            string baseFormulaStr = xe.Attribute("BaseFormula").Value;
                            if (isOverTime)
                            {
                                if (baseFormulaStr.Contains("$$"))
                                {
                                    baseFormula = RecursiveString(baseFormulaStr, editmode);
                                }
                                else
                                {
                                    decimal result2 = default(decimal);
                                    // A failed TryParse leaves result2 at 0, so non-numeric
                                    // formula text gives 0 pay per hour.
                                    decimal.TryParse(baseFormulaStr, out result2);
                                    baseFormula = result2.ToString();
                                }
                            }
                            // For example, a resolved formula of "26000*1.5/26" evaluates to 1500.
                            ps.OTHoursPay =Evaluate(baseFormula);
                        }
                        PayStructureComponentsDataSource.Add(ps);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the id-based loader, except that the ids come from Data.PayStructure and
        /// Data.EmployeeName and placeholders are resolved from Data.
        /// </summary>
        private void AddingValuesTotheDataSource(GeneratePaySlipBodyData Data, bool editmode)
        {
            XElement xelementPayData = new XElement("PayComponent");
            XElement xelement = new XElement("PayComponentData",
                               new XAttribute("PayStructureId", Data.PayStructure.Id),
                               new XAttribute("EmployeeId", Data.EmployeeName.Id));
            xelementPayData.Add(xelement);
            DataConnHelper obj1 = new DataConnHelper();
            string result = obj1.GetResultFromDataBase(SPName.PrcGetPayrollComponents.ToString(), xelementPayData, TransType.RptGetPayrollComponents.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                PayStructureComponentsDataSource.Clear();
                XElement root = XElement.Parse(result);
                if (root != null)
                {
                    foreach (XElement xe in root.Elements())
                    {
                        PayStructureComponentsData ps = new PayStructureComponentsData();

                        if (xe.Attribute("PayComponentId") != null)
                        {
                            CommonMstData mstData = lh.GetMasterDataFromDataBaseUsingMstId(xe.Attribute("PayComponentId").Value);
                            ps.PayComponent = lh.ValidateWithGivenIdAndList(mstData, PayComponentList);
                        }
                        ps.IsOverTimeAttendance = 1;
                        if (xe.Attribute("BaseFormula") != null)
                        {
                            Boolean isOverTime = false;
                            if (xe.Attribute("BasisId").Value.Equals("2"))
                                isOverTime = true;
                            string baseFormula = string.Empty;
                            string baseFormulaStr = xe.Attribute("BaseFormula").Value;
                            if (isOverTime)
                            {
                                if (baseFormulaStr.Contains("$$"))
                                {
                                    baseFormula = RecursiveString(baseFormulaStr, Data, editmode);
                                }
                                else
                                {
                                    decimal result2 = default(decimal);
                                    decimal.TryParse(baseFormulaStr, out result2);
                                    baseFormula = result2.ToString();
                                }
                            }
                            ps.OTHoursPay =Evaluate(baseFormula);
                        }
                        PayStructureComponentsDataSource.Add(ps);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the text between the first $$ and the next @@ as a component id and replaces every
        /// copy of that exact token. Outside edit mode, the value is the Amount of the first row in
        /// PayStructureComponentsDummyDataSource with that id, or an empty string if none matches.
        /// In edit mode every placeholder becomes GrossSalary, whatever its id. The method recurses
        /// until no $$ remains. For example, "$$12@@*1.5/26" with component 12 at 26000 becomes
        /// "26000*1.5/26".
        /// </summary>
        public string RecursiveString(string baseFormulaStr, GeneratePaySlipBodyData data1, bool editmode)
        {
            string baseFormula = string.Empty;
            if (baseFormulaStr.Contains("$$"))
            {
                // With no @@ after the $$, IndexOf returns -1 and Remove throws
                // ArgumentOutOfRangeException; a non-numeric id makes Convert.ToInt64 throw in the
                // lookup below.
                string variableName = baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).Remove(baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).IndexOf("@@"));
                string str = string.Empty;
                if (!editmode)
                {
                    var result = data1.PayStructureComponentsDummyDataSource.Where(x => x.PayComponent.Id.Equals(Convert.ToInt64(variableName))).ToList();
                    if (result != null && result.Count > 0)
                    {
                        str = result[0].Amount.ToString();
                    }
                }
                else
                {
                    str = data1.GrossSalary.ToString();
                }
                // An unmatched id leaves the formula with an operator missing its operand, such as
                // "*1.5/26", which Evaluate turns into 0.
                baseFormula = baseFormulaStr.Replace("$$" + variableName + "@@", str);
                if (baseFormula.Contains("$$"))
                {
                    baseFormula = RecursiveString(baseFormula, data1, editmode);
                }
            }
            return baseFormula;
        }

        /// <summary>
        /// Same substitution as the Data overload, but it reads the view model's dummy component
        /// list and its pay slip GrossSalary, so viewModel must already be set.
        /// </summary>
        public string RecursiveString(string baseFormulaStr, bool editmode)
        {
            string baseFormula = string.Empty;
            if (baseFormulaStr.Contains("$$"))
            {
                string variableName = baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).Remove(baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).IndexOf("@@"));
                string str = string.Empty;
                if (!editmode)
                {
                    var result = viewModel._payComponentsDummyDataSource.Where(x => x.PayComponent.Id.Equals(Convert.ToInt64(variableName))).ToList();
                    if (result != null && result.Count > 0)
                    {
                        str = result[0].Amount.ToString();
                    }
                }
                else
                {
                    str = viewModel._generatePaySlipData.GrossSalary.ToString();
                }
                baseFormula = baseFormulaStr.Replace("$$" + variableName + "@@", str);
                if (baseFormula.Contains("$$"))
                {
                    baseFormula = RecursiveString(baseFormula, editmode);
                }
            }
            return baseFormula;
        }

        /// <summary>
        /// Evaluates arithmetic text with DataColumn expression syntax: it creates a decimal
        /// computed column and reads its value from a single row. Any exception, such as a syntax
        /// error or an unconvertible result, returns 0.
        /// </summary>
        private static decimal Evaluate(string expression)
        {
            try
            {
                DataTable dataTable = new DataTable();

                DataColumn dc = new DataColumn("Eval", typeof(decimal), expression);

                dataTable.Columns.Add(dc);
                // A row is needed for the computed column to produce a value that can be read
                // back.
                dataTable.Rows.Add(0);
                return (decimal)dataTable.Rows[0]["Eval"];
            }
            catch
            {
                return 0m;
            }
        }

        /// <summary>
        /// For rows flagged IsOverTimeAttendance 1, it sets OTAmount to OTHours times OTHoursPay,
        /// then totals hours and amounts over all rows. The footer's OTHoursPay is not touched
        /// here. For example, 2 h at 150 and 3 h at 100 give amounts of 300 and 300 and a footer of
        /// 5 h and 600.
        /// </summary>
        public void UpdateFooterData()
        {
            // ToList forces the lazy Select to run, which is what makes the OTAmount assignments
            // happen.
            List<PayStructureComponentsData> ovtData = PayStructureComponentsDataSource.Where(x => x.IsOverTimeAttendance.Equals(1)).Select(x =>
               {
                   x.OTAmount = x.OTHours * x.OTHoursPay;
                   return x;
               }).ToList();
            PayFooterData.OTHours = PayStructureComponentsDataSource.Sum(x => x.OTHours);
            PayFooterData.OTAmount = PayStructureComponentsDataSource.Sum(x => x.OTAmount);
        }

        private void dgOTPayComponents_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is headed "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
    }
}
