/*
 * Holds a pay component record with its slab rows, loads the option lists a form picks from, and
 * builds the XML sent for saving. The constructor creates the record, fills basis, basis-type,
 * component, attendance, debit-account and credit-account lists through AssignList, and seeds the
 * slab source with one row. The Get...BasedOnId methods map a stored id back to an option,
 * returning an empty MstType when none matches. SaveMasterAndPropertiesXElementData serialises the
 * record and, on request, the slab rows. Basis, PayComponentType, AttendanceType and both accounts
 * must be set again after ClearingValues before saving.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using System.Windows;

namespace PrivoLia
{
    public class PayComponentsMstViewModel
    {
        ListHelper lh;
        public PayComponentsMstData _payComponentMstData;
        /// <summary>
        /// One slab row created with the view model and added to SlabsDataSource in the
        /// constructor, so the slab source starts with a single row.
        /// </summary>
        public PayComponentsSlabsData _paycompoentSlabsData;
        public PayComponentsMstViewModel()
        {
            _payComponentMstData = new PayComponentsMstData();
            _paycompoentSlabsData = new PayComponentsSlabsData();
            lh = new ListHelper();
            GroupList = new List<MstType>();
            AssignList();
            // Must follow creation of _payComponentMstData, whose SlabsDataSource receives the
            // row. With only this row, PayComponentSlabsXElement writes no slab, since the last
            // row is never written.
            _payComponentMstData.SlabsDataSource.Add(_paycompoentSlabsData);
        }

        public List<MstType> GroupList { get; set; }

       

        public List<MstType> BasisList = new List<MstType>();

        public List<MstType> ComponentsList = new List<MstType>();

        public List<MstType> BasisTypeList = new List<MstType>();

        public List<CommonMstData> PayComponentTypeList = new List<CommonMstData>();

        public List<MstType> payComponentList = new List<MstType>();

        public List<CommonMstData> AttendanceTypeList = new List<CommonMstData>();

        /// <summary>
        /// Filled by AddRange, so it keeps the entries of every account group in
        /// NonPartiesAccountsGroup, in group order, followed by the employee batch.
        /// </summary>
        public List<PartyMstData> DebitAccountList = new List<PartyMstData>();

        /// <summary>
        /// Replaced in AssignList by a single query over the Bank and Cash types.
        /// </summary>
        public List<PartyMstData> CreditAccountList=new List<PartyMstData>();
        /// <summary>
        /// Fixed options with ids 1, 2 and 3. A new list is built on each call, including each
        /// lookup through GetBasisBasedOnId.
        /// </summary>
        public List<MstType> GetBasisList()
        {
            List<MstType> Basislist = new List<MstType>();
            Basislist.Add(new MstType(1, "Absolute Amount"));
            Basislist.Add(new MstType(2, "Computed Amount"));
            Basislist.Add(new MstType(3, "Conditional Amount"));
            return Basislist;
        }



        /// <summary>
        /// One entry per BasisType value, with the numeric enum value as Id and
        /// GetEnumDescription's text as the name; Enum.GetValues returns values ordered by their
        /// numeric value.
        /// </summary>
        public List<MstType> GetBasisTypeList()
        {
            List<MstType> Basislist = new List<MstType>();
            foreach (BasisType EnmItem in Enum.GetValues(typeof(BasisType)))
            {
                int enumValue = Convert.ToInt32(EnmItem);

                var EM = new MstType(enumValue, LoginUserSession.GetEnumDescription(EnmItem));
                Basislist.Add(EM);
            }
            return Basislist;
        }

        /// <summary>
        /// Linear search that returns the first match. For example, 2 gives "Computed Amount",
        /// while 4 matches nothing and gives a new MstType rather than null.
        /// </summary>
        public MstType GetBasisBasedOnId(int mstId)
        {
            foreach (MstType mst in GetBasisList())
            {
                if (mst.Id == mstId)
                {
                    return mst;
                }
            }
            return new MstType();
        }
        public MstType GetBasisTypeBasedOnId(int mstId)
        {
            foreach (MstType mst in GetBasisTypeList())
            {
                if (mst.Id == mstId)
                {
                    return mst;
                }
            }
            return new MstType();
        }
        /// <summary>
        /// Loads every option list once. The debit and credit lists are read from data through
        /// ListHelper, so construction depends on those queries.
        /// </summary>
        private void AssignList()
        {
            BasisList = GetBasisList();
            BasisTypeList = GetBasisTypeList();
            ComponentsList = GetComponentsList();
            AttendanceTypeList = lh.GetCommonMstDataList(MstTypeId.AttendanceType);
            MstTypeGroup _mstTypGrp = new MstTypeGroup();
            // Asks for one batch per account group; the employee batch is appended only after all
            // groups.
            foreach (int mstTypeId in _mstTypGrp.NonPartiesAccountsGroup)
            {
                DebitAccountList.AddRange(lh.GetTop50PartyMstDataList(mstTypeId));
            }

            DebitAccountList.AddRange(lh.GetTop50PartyMstDataList(MstTypeId.PartyEmployee));

            List<int> mstIdList = new List<int>();
            // Enum members are converted to their numeric ids, since the query takes a list of
            // ints.
            mstIdList.Add(Convert.ToInt32(MstTypeId.Bank));
            mstIdList.Add(Convert.ToInt32(MstTypeId.Cash));

            CreditAccountList = lh.GetTop50AccountsMastersFromDataBase(mstIdList, MasterType.Organisation);

        }
        /// <summary>
        /// Same pattern as GetBasisTypeList, but over the ComponentsType enum.
        /// </summary>
        private List<MstType> GetComponentsList()
        {
            List<MstType> Basislist = new List<MstType>();
            foreach (ComponentsType EnmItem in Enum.GetValues(typeof(ComponentsType)))
            {
                int enumValue = Convert.ToInt32(EnmItem);

                var EM = new MstType(enumValue, LoginUserSession.GetEnumDescription(EnmItem));
                Basislist.Add(EM);
            }
            return Basislist;
        }

        /// <summary>
        /// Sets the option references Basis, PayComponentType, AttendanceType, CreditAccount and
        /// DebitAccount to null. Components and BasisType keep their values.
        /// </summary>
        public void ClearingValues()
        {
            _payComponentMstData.BaseData.Name = string.Empty;
            _payComponentMstData.BaseData.Code = string.Empty;
            _payComponentMstData.BaseData.Description = string.Empty;
            _payComponentMstData.BaseFormula = string.Empty;
            _payComponentMstData.FinalExpression = string.Empty;
            _payComponentMstData.BasicPay = false;
            _payComponentMstData.PFPay = false;
            _payComponentMstData.ESIPay = false;
            _payComponentMstData.Basis = null;
            _payComponentMstData.Description = string.Empty;
            _payComponentMstData.PayComponentType = null;
            _payComponentMstData.Sequence = string.Empty;
            _payComponentMstData.AttendanceType = null;
            _payComponentMstData.EmployeeWiseLedger = 0;
            _payComponentMstData.CreditAccount = null;
            _payComponentMstData.DebitAccount = null;
            _payComponentMstData.OtherInfo = string.Empty;
        }

        #region DataBase Operations
        /// <summary>
        /// Builds the Mst root. When bodyData is true, the PayComponentSlabs element is added to
        /// the root before the master element, so slabs come first in document order.
        /// </summary>
        public XElement SaveMasterAndPropertiesXElementData(bool bodyData)
        {
            XElement rootE = new XElement("Mst"); ;
            ListHelper lHelper = new ListHelper();
            XElement specXelem = lHelper.GetMasterDataXElement(_payComponentMstData.BaseData);
            // Pay component fields go into the type-data attribute names: TimeDependent takes
            // Components.Id, Monetary takes BaseFormula, RoundOffTypeId takes Basis.Id and
            // Description takes FinalExpression. ComponentType is the id written as text.
            XElement payComponentType = new XElement(new XElement("PayComponentType", new XElement("PayComponentTypeData",
                                     new XAttribute("MenuItemId", _payComponentMstData.BaseData.TypeId),
                                     new XAttribute("TransId", _payComponentMstData.BaseData.TypeId),
                                     new XAttribute("MstId", _payComponentMstData.BaseData.Id),
                                     new XAttribute("ComponentType", _payComponentMstData.PayComponentType.Id.ToString()),
                                     new XAttribute("TimeDependent", _payComponentMstData.Components.Id),
                                     new XAttribute("CalcSequence", _payComponentMstData.Sequence),
                                     new XAttribute("Monetary", _payComponentMstData.BaseFormula),
                                     new XAttribute("AttendanceTypeId", _payComponentMstData.AttendanceType.Id),
                                     new XAttribute("RoundOffTypeId", _payComponentMstData.Basis.Id),
                                     new XAttribute("Description", _payComponentMstData.FinalExpression))));
            // Both account objects and their BaseData must be non-null, since their Ids are read
            // directly.
            XElement compFinance = new XElement(new XElement("PayComponentTypeFinanceInfo", new XElement("PayComponentTypeFinanceInfoData",
                                  new XAttribute("MenuItemId", _payComponentMstData.BaseData.TypeId),
                                  new XAttribute("TransId", _payComponentMstData.BaseData.TypeId),
                                  new XAttribute("MstId", _payComponentMstData.BaseData.Id),
                                  new XAttribute("EmployeeWiseLedger", _payComponentMstData.EmployeeWiseLedger),
                                  new XAttribute("DebitAccountId", _payComponentMstData.DebitAccount.BaseData.Id),
                                  new XAttribute("CreditAccountId", _payComponentMstData.CreditAccount.BaseData.Id),
                                  new XAttribute("Comments", _payComponentMstData.OtherInfo))));
            specXelem.Add(new object[] { payComponentType, compFinance });

            if (bodyData)
            {
                XElement data = PayComponentSlabsXElement();
                rootE.Add(data);
            }

            rootE.Add(specXelem);
            return rootE;
        }

        /// <summary>
        /// Builds a standalone PayComponent element. The Basis attribute gets the MstType object
        /// itself, which XAttribute writes as its ToString text; a null Basis makes XAttribute
        /// throw.
        /// </summary>
        public XElement PayComponentxele()
        {
            XElement rootE = new XElement("PayComponent");
            XElement PayComponentData = new XElement("PayComponentData",
                                    new XAttribute("MenuItemId", _payComponentMstData.BaseData.TypeId),
                                    new XAttribute("MstId", _payComponentMstData.BaseData.Id),
                                    new XAttribute("TransId", _payComponentMstData.BaseData.TypeId),
                                    new XAttribute("PayComponentTypeId", _payComponentMstData.PayComponentType.Id),
                                    new XAttribute("Basis", _payComponentMstData.Basis),
                                    new XAttribute("BaseFormula", _payComponentMstData.FinalExpression),
                                    new XAttribute("Description", _payComponentMstData.Description));
            rootE.Add(PayComponentData);
            return rootE;
        }
        /// <summary>
        /// Writes one PayComponentSlabsData child per qualifying row, under a PayComponentSlabs
        /// root, in SlabsDataSource order.
        /// </summary>
        public XElement PayComponentSlabsXElement()
        {
            XElement rootE = new XElement("PayComponentSlabs");
            // Counts every row from 1, written or not. Only rows whose count is below Count are
            // considered, so the last row is never written. With 3 rows, rows 1 and 2 are checked
            // and row 3 is dropped.
            int visitNo = 0;
            foreach (PayComponentsSlabsData PayCompSlabsData in this._payComponentMstData.SlabsDataSource)
            {
                visitNo = visitNo + 1;
                // A row is written only when MinAmount is not negative and MaxAmount is above zero. Skipped
                // rows still use up a visit number, which can leave gaps, e.g. 1 then 3.
                if (visitNo < this._payComponentMstData.SlabsDataSource.Count)
                {
                    if (PayCompSlabsData.MinAmount >= 0 && PayCompSlabsData.MaxAmount > 0)
                    {
                        // Slab values go into the attribute names Height (MinAmount), Weight
                        // (MaxAmount), BP (MaxLimitAmount), ProblemDescription (FinalExpression)
                        // and RegNo (Formula). TransId here carries BaseData.Id, unlike the TypeId
                        // used elsewhere.
                        XElement payCompSlabI = new XElement(new XElement("PayComponentSlabsData",
                                               new XAttribute("MenuItemId", _payComponentMstData.BaseData.TypeId),
                                               new XAttribute("TransId", _payComponentMstData.BaseData.Id),
                                               new XAttribute("VisitNo", visitNo),
                                               new XAttribute("Height", PayCompSlabsData.MinAmount),
                                               new XAttribute("Weight", PayCompSlabsData.MaxAmount),
                                               new XAttribute("BP", PayCompSlabsData.MaxLimitAmount),
                                               new XAttribute("ProblemDescription", PayCompSlabsData.FinalExpression),
                                               new XAttribute("NextVisit", LoginUserSession._defaultDate),
                                               new XAttribute("RegNo", PayCompSlabsData.Formula),
                                               new XAttribute("Date", LoginUserSession._defaultDate),
                                               new XAttribute("DiseaseId", _payComponentMstData.BasisType.Id),
                                               new XAttribute("DoctorId", 0),
                                               new XAttribute("PatientId", 0)));

                        rootE.Add(payCompSlabI);
                    }
                }
            }
            return rootE;
        }

        /// <summary>
        /// Same lookup as GetBasisBasedOnId, over the enum-built component list; an unknown id
        /// gives an empty MstType.
        /// </summary>
        public MstType GetComponentsBasedOnId(int mstId)
        {
            foreach (MstType mst in GetComponentsList())
            {
                if (mst.Id == mstId)
                {
                    return mst;
                }
            }
            return new MstType();
        }
        #endregion
    }
}
