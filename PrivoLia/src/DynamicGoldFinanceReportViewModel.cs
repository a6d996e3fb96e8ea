/*
 * Turns report XML into rows of DynamicGoldFinanceReportData and keeps a totals row for them, and
 * also defines a small id and name item that raises change notification. GetReportFilterXElement
 * builds the request filter. The child elements of the returned XML go through GetReportDataList,
 * which maps each one to a row through GetReportData by matching attribute names to public
 * property names. SummaryData then writes the column totals into _summaryData, the instance added
 * to _summaryDataSource at construction, and passes it with the formula element to the ListHelper.
 * MstType holds an Id and Name and raises PropertyChanged on each assignment.
 */
using PrivoLia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PrivoLia
{
    public class DynamicGoldFinanceReportViewModel
    {
        ///Variables Declaration Part Start
        public DynamicGoldFinanceReportData _summaryData;
        public List<DynamicGoldFinanceReportData> _reportDataSource;
        public List<DynamicGoldFinanceReportData> _summaryDataSource;
        private ListHelper lh;
        private TrailVersionHelper tvh;
        ///Variables Declaration Part End

        ///Costructors Part Start
        public DynamicGoldFinanceReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new DynamicGoldFinanceReportData();
            _reportDataSource = new List<DynamicGoldFinanceReportData>();
            _summaryDataSource = new List<DynamicGoldFinanceReportData>();
            // _summaryData goes into _summaryDataSource here, so totals later written into
            // _summaryData show through that list. Assigning a new object to _summaryData would
            // leave the list holding the old one.
            _summaryDataSource.Add(_summaryData);
            tvh = new TrailVersionHelper();
        }
        ///Costructors Part End

        /// <summary>
        /// To Get the Menu Id,From Date and To Date
        /// </summary>
        /// <param name="menuItemId"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <returns></returns>
        public XElement GetReportFilterXElement(Int32 menuItemId, string fromDate, string toDate)
        {
            // Produces <ReportData><Options MenuItemId FromDate ToDate/></ReportData>. The dates
            // are written as the caller's strings, with no parsing or format check.
            XElement thisXEle = new XElement("ReportData", new XElement("Options", new XAttribute("MenuItemId", menuItemId),
                   new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate)));
            return thisXEle;
        }

        /// <summary>
        /// Maps each direct child element of dataXEle to one row, in document order. A dataXEle
        /// with no children gives an empty list.
        /// </summary>
        public List<DynamicGoldFinanceReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicGoldFinanceReportData> getReponseList = new List<DynamicGoldFinanceReportData>();
            foreach (var data in dataXEle.Elements())
            {
                DynamicGoldFinanceReportData row = GetReportData(data);
                getReponseList.Add(row);
            }
            return getReponseList;
        }

        /// <summary>
        /// This is Method Used to Generate DynamicGoldFinanceReportData single record
        /// </summary>
        /// <param name="xele"></param>
        /// <returns></returns>
        public DynamicGoldFinanceReportData GetReportData(XElement xele)
        {
            DynamicGoldFinanceReportData row = new DynamicGoldFinanceReportData();

            // Each public property of the new row is looked up as an attribute of the same name. A
            // property with no matching attribute, or with an empty one, keeps its default value.
            System.Reflection.PropertyInfo[] properties = row.GetType().GetProperties();
            List<XElement> list = new List<XElement>();

            foreach (System.Reflection.PropertyInfo info in properties)
            {
                list.Add(xele);
                if (xele.Attribute(info.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(info.Name).Value))
                    {
                        // Only Decimal, Int32 and String properties are filled, chosen by the
                        // short type name, so properties of any other type stay at their defaults.
                        // For example, Amount="12.50" on a Decimal property becomes 12.50m under a
                        // culture that uses '.' as the decimal point. Text that isn't a number
                        // makes Convert throw FormatException.
                        string tp = info.PropertyType.Name.ToString();
                        if (tp.Equals("Decimal"))
                        {
                            row.GetType().GetProperty(info.Name).SetValue(row, Convert.ToDecimal(xele.Attribute(info.Name).Value), null);
                        }
                        else if (tp.Equals("Int32"))
                        {
                            row.GetType().GetProperty(info.Name).SetValue(row, Convert.ToInt32(xele.Attribute(info.Name).Value), null);
                        }
                        else if (tp.Equals("String"))
                        {
                            row.GetType().GetProperty(info.Name).SetValue(row, xele.Attribute(info.Name).Value, null);
                        }
                    }
                }
            }
            return row;
        }

        /// <summary>
        /// This Method Used to Generate Summary Data Of Report(Generating Total Of Each and Every column summary)
        /// </summary>
        /// <param name="list"></param>
        public void SummaryData(List<DynamicGoldFinanceReportData> list, XElement formulaXEle)
        {
            // Every Decimal property of _summaryData is set to the sum of that property over the
            // list, and other properties are left as they were. For example, Weight values 1.5 and
            // 2.25 in two rows give 3.75, and an empty list gives 0 for every decimal column.
            System.Reflection.PropertyInfo[] properties = _summaryData.GetType().GetProperties();
            string tp;
            foreach (System.Reflection.PropertyInfo info in properties)
            {
                tp = info.PropertyType.Name.ToString();
                if (tp.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(info.Name).SetValue(_summaryData,
                                                                        list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(info.Name).GetValue(x, null))), null);
                }
            }
            // Runs after the decimal totals are written, and receives the same _summaryData
            // instance along with the list and the formula element.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }

    /// <summary>
    /// Id and Name pair that raises PropertyChanged on every assignment, even when the value does
    /// not change.
    /// </summary>
    public class MstType : INotifyPropertyChanged
    {
        /// <summary>
        /// Attribute names of a master row in the XML that the database returns.
        /// </summary>
        public enum Attributes { MstId, Name, Code, Description, GroupId, Inactive, ParentId, ParentName, RoleId, TypeId, TypeName, VoucherSeriesText }
        /// <summary>
        /// Master type ids under the names the Ukraine enquiry follow-up uses (cast to MstTypeId).
        /// </summary>
        public const MstTypeId BranchData = MstTypeId.BranchData, Executive = MstTypeId.Executive, Courses = MstTypeId.Courses,
            Caste = MstTypeId.Caste, MediumOfInstruction = MstTypeId.MediumOfInstruction, JoiningYear = MstTypeId.JoiningYear;

        #region Variables Declaration

        private long id;
        public long Id
        {
            get { return this.id; }
            set
            {
                this.id = value;
                FirePropertyChanged("Id");
            }
        }
        private string name = string.Empty;
        public string Name
        {
            get { return this.name; }
            set
            {
                this.name = value;
                FirePropertyChanged("Name");
            }
        }
        #endregion

        #region Constructors

        public MstType()
        {
        }
        /// <summary>
        /// Assigns through the properties, but no handler can be attached yet inside the
        /// constructor, so no event is raised here.
        /// </summary>
        public MstType(long id, string name)
        {
            Id = id;
            Name = name;
        }
        #region Notifychange Property

        // Notify when a property changes
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        void FirePropertyChanged(string propertyName)
        {
            // Raises nothing when no handler is attached or when the name is null or empty.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion /*- END - Notify property Changed-*/
        #endregion
    }
}
