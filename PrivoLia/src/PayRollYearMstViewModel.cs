/*
 * Holds the editing state for a payroll year master record and its list of pay period rows, and
 * turns them into XML for saving. The constructor and ClearingValues each leave exactly one row in
 * PayPeriodDataSource. SaveMasterAndPeriodsXElementData nests the output of SaveMasterXElementData
 * inside a Mst element and the output of SavePeriodsXElement inside that. Both read BaseData and
 * the rows at the moment they are called, so edits must be finished before saving.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class PayRollYearMstViewModel
    {
        /// <summary>
        /// Shared by all the save methods: BaseData supplies the master attributes, and its Id and
        /// TypeId are repeated on every period row.
        /// </summary>
        public LocalPayRollYearMstData _payRollYearMstData;
        public PayRollYearMstBodyData _periodsData;

        public List<MstType> GroupList { get; set; }

        public List<CommonMstData> PayPeriodsList = new List<CommonMstData>();
        public List<CommonMstData> PeriodicityList = new List<CommonMstData>(); 

        private ListHelper lh;
        public PayRollYearMstViewModel()
        {
            _payRollYearMstData = new LocalPayRollYearMstData();
            lh = new ListHelper();

            _periodsData = new PayRollYearMstBodyData();

            GroupList = new List<MstType>();

            // The constructor puts this same instance in the list, so edits through _periodsData
            // show up as the first row. ClearingValues replaces that row, and after that this
            // field no longer points at any list item.
            _payRollYearMstData.PayPeriodDataSource.Add(_periodsData);
        }

        public void ClearingValues()
        {
            // SaveMasterXElementData calls Trim on Name, Code and Description, so they are reset
            // to empty strings rather than null.
            _payRollYearMstData.BaseData.Name = string.Empty;
            _payRollYearMstData.BaseData.Code = string.Empty;
            _payRollYearMstData.BaseData.Description = string.Empty;

            // Clearing the list and then adding one blank row restores the single-row shape the
            // constructor sets up.
            _payRollYearMstData.PayPeriodDataSource.Clear();

            //Initialising Dafult PayPeriod with New Instance
            _payRollYearMstData.PayPeriodDataSource.Add(new PayRollYearMstBodyData());
        }
        public XElement SaveMasterAndPeriodsXElementData()
        {
            // Resulting shape: Mst > MstData (master attributes) > Periods > PeriodsData rows.
            var mstWithPeriodsXml = new XElement("Mst");           
            var mstXml = SaveMasterXElementData();
            var bodyPeriodsXml = SavePeriodsXElement();
            mstXml.Add(bodyPeriodsXml);
            mstWithPeriodsXml.Add(mstXml);
            return mstWithPeriodsXml;
        }
        public XElement SaveMasterXElementData()
        {
            var xMlMst = new XElement("MstData",
                new XAttribute("MstId", _payRollYearMstData.BaseData.Id),
                new XAttribute("Name", _payRollYearMstData.BaseData.Name.Trim()),
                new XAttribute("TypeId", _payRollYearMstData.BaseData.TypeId),
                new XAttribute("ParentId", _payRollYearMstData.BaseData.ParentId),
                new XAttribute("Code", _payRollYearMstData.BaseData.Code.Trim()),
                new XAttribute("Description", _payRollYearMstData.BaseData.Description.Trim()),
                new XAttribute("Inactive", _payRollYearMstData.BaseData.Inactive),
                new XAttribute("GroupId", _payRollYearMstData.BaseData.GroupId));
                   return xMlMst;
        }
        public XElement SavePeriodsXElement()
        {
            var xMlPeriodsData = new XElement("Periods");
            // RNo numbers the written rows from 1 upward, in list order.
            var transNo = 0;
            foreach (var periods in _payRollYearMstData.PayPeriodDataSource)
            {
                transNo = transNo + 1;
                // The last row in PayPeriodDataSource is never written. With 3 rows, rows 1 and 2
                // go out with RNo 1 and 2 and the third is skipped. With only the single default
                // row, Periods comes out empty.
                if (transNo < _payRollYearMstData.PayPeriodDataSource.Count)
                {
                    var periodXElement = new XElement("PeriodsData",
                        new XAttribute("MenuItemId", _payRollYearMstData.BaseData.TypeId),
                        new XAttribute("TransId", _payRollYearMstData.BaseData.TypeId),
                        new XAttribute("MstId", _payRollYearMstData.BaseData.Id),
                        new XAttribute("RNo", transNo),
                        new XAttribute("PayPeriodId", periods.PayPeriod.Id),
                        new XAttribute("PeriodicityId", periods.Periodicity.Id),
                        new XAttribute("FromDate", periods.FromDateAsyyyyMMdd),
                        new XAttribute("ToDate", periods.ToDateAsyyyyMMdd),
                        new XAttribute("Select", 0),
                        new XAttribute("Days", 0),
                        new XAttribute("Comments", periods.Comments));
                    xMlPeriodsData.Add(periodXElement);
                }

            }

            return xMlPeriodsData;
        }
    }
}
