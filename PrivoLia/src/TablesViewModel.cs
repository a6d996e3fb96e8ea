/*
 * Holds one table master record with its section and group lists, and turns that record into an
 * XML payload. PrepareXelementData wraps the master element from ListHelper in a "Mst" root. It
 * optionally adds a Sections child and always adds a PayPeriod child. It adds a Sequence child
 * only when Sequence is positive. ValidateSectionsData's result can be passed as the flag that
 * decides whether sections are included.
 */
namespace PrivoLia
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Security.Principal;
    using System.Windows;
    using TalleTor.Constants;
    using System.Dynamic;
    using System.Xml.Linq;
    using TalleTor.Helpers;
    using System.Security.Cryptography ;

    public class TablesViewModel
    {
        /// <summary>
        /// Shared by every method here; its BaseData and Sections are read directly, so they must
        /// be non-null before clearing, validating or building XML.
        /// </summary>
        public TablesMstData _tableMstData;
        public List<CommonMstData> SectionsList;
        public List<MstType> GroupList { get; set; }

        public TablesViewModel()
        {
            _tableMstData = new TablesMstData();
            SectionsList = new List<CommonMstData>();
            GroupList = new List<MstType>();
        }

        /// <summary>
        /// Resets only the editable text fields, the temporary flag and the sequence; Id, TypeId,
        /// Sections and both lists keep their values.
        /// </summary>
        public void ClearingValues()
        {
            _tableMstData.BaseData.Name = string.Empty;
            _tableMstData.BaseData.Code = string.Empty;
            _tableMstData.BaseData.Description = string.Empty;
            _tableMstData.IsTemporaryTable = 0;
            _tableMstData.Sequence = 0;
        }

        public XElement PrepareXelementData(bool stIsvalid)
        {
            XElement _xelementData = new XElement("Mst");

            XElement _mstXelement = new ListHelper().GetMasterDataXElement(_tableMstData.BaseData);

            // Sections is added only when the caller passes true, so a SectionId of 0 is never
            // sent unless the caller allows it.
            if (stIsvalid)
            {
                XElement _sectionsXelement = new XElement(
                new XElement("Sections",
                    new XElement("SectionsData",
                        new XAttribute("MenuItemId", _tableMstData.BaseData.TypeId),
                        new XAttribute("TransId", _tableMstData.BaseData.TypeId),
                        new XAttribute("MstId", _tableMstData.BaseData.Id),
                        new XAttribute("SectionId", _tableMstData.Sections.Id))));

                _mstXelement.Add(_sectionsXelement);

            }

            // The temporary-table flag travels as the Select attribute; both dates are the current
            // time, RNo is 1, and the other ids are 0.
            XElement _payPeriodsXelement = new XElement(
                new XElement("PayPeriod",
                    new XElement("PayPeriodData",
                        new XAttribute("MenuItemId", _tableMstData.BaseData.TypeId),
                        new XAttribute("TransId", _tableMstData.BaseData.TypeId),
                        new XAttribute("MstId", _tableMstData.BaseData.Id),
                        new XAttribute("RNo", 1),
                        new XAttribute("PayPeriodId", 0),
                        new XAttribute("PeriodicityId", 0),
                        new XAttribute("FromDate", DateTime.Now),
                        new XAttribute("ToDate", DateTime.Now),
                        new XAttribute("Select", _tableMstData.IsTemporaryTable),
                        new XAttribute("Days", 0),
                        new XAttribute("Comments", string.Empty))));

            _mstXelement.Add(_payPeriodsXelement);

            _xelementData.Add(_mstXelement);

            // A sequence of 0 or less adds no Sequence element; for example, Sequence 3 adds
            // SequenceData with Sequence="3".
            if(_tableMstData.Sequence > 0)
            {
                XElement _sequenceXelement = PrepareSequenceDataXElement();
                _mstXelement.Add(_sequenceXelement);
            }

            return _xelementData;
        }

        public XElement PrepareSequenceDataXElement()
        {
            XElement _sequenceXelement = new XElement(
               new XElement("Sequence",
                new XElement("SequenceData",
                    new XAttribute("TypeId", _tableMstData.BaseData.TypeId),
                    new XAttribute("MstId", _tableMstData.BaseData.Id),
                    new XAttribute("Sequence", _tableMstData.Sequence))));

            return _sequenceXelement;
        }

        /// <summary>
        /// Returns true only for a positive section id, so both 0 and negative ids fail.
        /// </summary>
        public bool ValidateSectionsData()
        {
            bool isValid = false;

            if (_tableMstData.Sections.Id > 0L)
            {
                isValid = true;
            }

            return isValid;
        }

    }

}
