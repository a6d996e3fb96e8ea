/*
 * Backs editing of a periodicity master record. ClearingValues blanks the base name, code and
 * description and resets the unit and quantity. PrepareXelementData places the ListHelper master
 * element, with a Periodicity child holding one PeriodicityData row, under a Mst root.
 */
#region NameSpaces

using System.Collections.Generic;

using System.Xml.Linq;


using TalleTor.Helpers;

using BrivaVio;

using TalleTor.Constants;

#endregion

namespace PrivoLia
{
    public class PeriodicityMstViewModel
    {
        #region Public Variables

        public List<MstType> GroupList { get; set; }

        public List<CommonMstData> UnitList = new List<CommonMstData>();

        #endregion

        #region Private Variables

        public PeriodicityMstData _periodicityMstData;

        private ListHelper lh;

        #endregion

        #region Constructor

        public PeriodicityMstViewModel()
        {
            _periodicityMstData = new PeriodicityMstData();

            lh = new ListHelper();

            GroupList = new List<MstType>();
        }

        #endregion

        #region Methods

        #region Clearing Values

        public void ClearingValues()
        {
            _periodicityMstData.BaseData.Name = string.Empty;

            _periodicityMstData.BaseData.Code = string.Empty;

            _periodicityMstData.BaseData.Description = string.Empty;

            // After this, BaseUnit must be set again before PrepareXelementData, which reads
            // BaseUnit.Id and would throw NullReferenceException on null.
            _periodicityMstData.BaseUnit = null;

            _periodicityMstData.Qty = 0;
        }

        #endregion

        #region Data

        public XElement PrepareXelementData()
        {
            XElement xe = new XElement("Mst");

            XElement master = new ListHelper().GetMasterDataXElement(_periodicityMstData.BaseData);

            // MenuItemId and TransId both take BaseData.TypeId, MstId links the row to the master,
            // and UnitId is read from the selected base unit.
            XElement periodicityInfoXE = new XElement(new XElement("Periodicity",
                                    new XElement("PeriodicityData",
                                    new XAttribute("MenuItemId", _periodicityMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _periodicityMstData.BaseData.TypeId),
                                    new XAttribute("MstId", _periodicityMstData.BaseData.Id),
                                    new XAttribute("UnitId", _periodicityMstData.BaseUnit.Id),
                                    new XAttribute("Qty", _periodicityMstData.Qty))));

            master.Add(periodicityInfoXE);

            xe.Add(master);

            return xe;
        }

        #endregion

        #endregion
    }
}
