/*
 * Holds one pay component type record and the fixed option lists a form can offer for it, and
 * turns the record into an XML tree for saving. The constructor creates the record and fills the
 * lists. ClearingValues resets the record between entries. PrepareXelementData reads the record's
 * base data and type fields and nests them, with a finance-info element of fixed values, under a
 * "Mst" root.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class PayComponentTypeMstViewModel
    {
        ListHelper lh;
        /// <summary>
        /// The record being edited, shared by ClearingValues and PrepareXelementData; it is created
        /// before AssignList runs.
        /// </summary>
        public PayComponentTypeMstData _payComponentTypeMstData;

        public PayComponentTypeMstViewModel()
        {
            _payComponentTypeMstData = new PayComponentTypeMstData();
            lh = new ListHelper();
            GroupList = new List<MstType>();
            // AssignList replaces the empty lists from the field initializers, so each list is
            // filled once per instance.
            AssignList();
        }

        public List<MstType> GroupList { get; set; }

        /// <summary>
        /// After construction holds exactly "Earnings" and "Deductions", in that order.
        /// </summary>
        public List<string> ComponentTypeList = new List<string>();

        public List<string> MonetaryList = new List<string>();

        /// <summary>
        /// AssignList sets this to a new empty list, so no round-off options are filled by this
        /// class.
        /// </summary>
        public List<MstType> RoundOffTypeList = new List<MstType>();

        /// <summary>
        /// Builds a new list on every call, so callers never share one instance.
        /// </summary>
        private List<string> GetComponentTypeList()
        {
            List<string> componentTypeList = new List<string>();
            componentTypeList.Add("Earnings");
            componentTypeList.Add("Deductions");
            return componentTypeList;
        }
        private List<string> GetMonetaryList()
        {
            List<string> componentTypeList = new List<string>();
            componentTypeList.Add("Yes");
            componentTypeList.Add("No");
            return componentTypeList;
        }
        
        private void AssignList()
        {
            MonetaryList = GetMonetaryList();
            ComponentTypeList = GetComponentTypeList();
            // Empty on purpose in this code path; PrepareXelementData reads RoundOffType.Id from
            // the record, not from this list.
            RoundOffTypeList =new List<MstType>();
        }
       
        /// <summary>
        /// The Yes/No flags reset to 0, and ComponentType and RoundOffType reset to the empty
        /// defaults of a new record, since PrepareXelementData reads both.
        /// </summary>
        public void ClearingValues()
        {
            _payComponentTypeMstData.BaseData.Name = string.Empty;
            _payComponentTypeMstData.BaseData.Code = string.Empty;
            _payComponentTypeMstData.BaseData.Description = string.Empty;
            _payComponentTypeMstData.ComponentType = string.Empty;
            _payComponentTypeMstData.IsTimeDependant = 0;
            _payComponentTypeMstData.RoundOffType = new MstType();
            _payComponentTypeMstData.Monetary = string.Empty;
            _payComponentTypeMstData.IsTDSApplicable = 0;
            _payComponentTypeMstData.IsExemptionFromIncome = 0;
            _payComponentTypeMstData.IsDeductionFromIncome = 0;
            _payComponentTypeMstData.Comments = string.Empty;
        }

        #region Data Operations
        /// <summary>
        /// Builds Mst &gt; master element &gt; (PayComponentType &gt; PayComponentTypeData,
        /// PayComponentTypeFinanceInfo &gt; PayComponentTypeFinanceInfoData). BaseData and
        /// RoundOffType must be non-null, or reading their members throws NullReferenceException.
        /// </summary>
        public XElement PrepareXelementData()
        {
            XElement rootE = new XElement("Mst"); ;
            ListHelper lHelper = new ListHelper();
            XElement specXelem = lHelper.GetMasterDataXElement(_payComponentTypeMstData.BaseData);
            // MenuItemId and TransId both carry BaseData.TypeId. CalcSequence is always empty and
            // AttendanceTypeId always 0; the remaining attributes come from the record.
            XElement payCompType = new XElement(new XElement("PayComponentType", new XElement("PayComponentTypeData",
                                     new XAttribute("MenuItemId", _payComponentTypeMstData.BaseData.TypeId),
                                     new XAttribute("TransId", _payComponentTypeMstData.BaseData.TypeId),
                                     new XAttribute("MstId", _payComponentTypeMstData.BaseData.Id),
                                     new XAttribute("ComponentType", _payComponentTypeMstData.ComponentType),
                                     new XAttribute("TimeDependent", _payComponentTypeMstData.IsTimeDependant),
                                     new XAttribute("CalcSequence", string.Empty),
                                     new XAttribute("Monetary", _payComponentTypeMstData.Monetary),
                                     new XAttribute("AttendanceTypeId", 0),
                                     new XAttribute("RoundOffTypeId", _payComponentTypeMstData.RoundOffType.Id),
                                     new XAttribute("Description",_payComponentTypeMstData.Comments))));

            // Only TypeId and Id come from the record here; ledger flag and both account ids are
            // fixed at 0 and Comments is empty.
            XElement compFinance = new XElement(new XElement("PayComponentTypeFinanceInfo", new XElement("PayComponentTypeFinanceInfoData",
                                    new XAttribute("MenuItemId", _payComponentTypeMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _payComponentTypeMstData.BaseData.TypeId),
                                    new XAttribute("MstId", _payComponentTypeMstData.BaseData.Id),
                                    new XAttribute("EmployeeWiseLedger", 0),
                                    new XAttribute("DebitAccountId", 0),
                                    new XAttribute("CreditAccountId", 0),
                                    new XAttribute("Comments", string.Empty))));

            // Both children go inside the master element, type data first, and only then is the
            // master element placed under the root.
            specXelem.Add(new object[] { payCompType, compFinance });
            rootE.Add(specXelem);
            return rootE;
        }

        #endregion
    }
}
