/*
 * Builds an XML document for one master record held in a shared LocalMstExecutiveData instance,
 * with optional child sections. LocationsMstXElementData starts from the base element that
 * ListHelper.GetMasterDataXElement builds from BaseData. It then nests commission, voucher series
 * text and web login sections inside that element only when their values are set, and wraps the
 * result in an "Mst" root. Each section repeats BaseData.TypeId as both MenuItemId and TransId and
 * carries BaseData.Id as MstId. Every builder reads _mstExecutiveLocalData when it is called, so
 * callers fill it first, and ClearingValues resets its editable fields afterwards.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using PrivoLia;
using TalleTor.Helpers;
using System.Windows.Controls;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    public class MstExecutiveViewModel
    {
        #region Public Properties...

        /// <summary>
        /// The record being edited, created once in the constructor; the XML reflects its values at
        /// the moment a builder runs, not when the view model was created.
        /// </summary>
        public LocalMstExecutiveData _mstExecutiveLocalData;

        public List<MstType> GroupList { get; set; }

        #endregion "Public Properties..."

        #region Private Properties...

        /// <summary>
        /// Supplies the base master element that the optional sections are nested into.
        /// </summary>
        ListHelper lh;

        #endregion "Private Properties..."

        #region Constructors...

        public MstExecutiveViewModel()
        {
            _mstExecutiveLocalData = new LocalMstExecutiveData();
            GroupList = new List<MstType>();

            lh = new ListHelper();
        }

        #endregion "Constructors..."

        #region LocationMst Operation Methods...

        /// <summary>
        /// Result shape is Mst &gt; base element &gt; optional sections. For example, with
        /// Commission 2.5, VoucherSeriesText "  " and an empty login name, only MstCommissions is
        /// appended, because the other two checks fail after trimming.
        /// </summary>
        public XElement LocationsMstXElementData()
        {
            XElement mstData = new XElement("Mst");

            XElement bLocationData = lh.GetMasterDataXElement(_mstExecutiveLocalData.BaseData);

            // A commission of zero or below produces no MstCommissions section.
            if (_mstExecutiveLocalData.Commission > 0)
            {
                XElement commissionsData = PrepareCommissionsDataXElement();
                bLocationData.Add(commissionsData);
            }

            // Trimming first makes whitespace-only text count as empty; Trim needs a non-null
            // string, which ClearingValues keeps true by resetting to string.Empty.
            if (!String.IsNullOrEmpty(_mstExecutiveLocalData.VoucherSeriesText.Trim()))
            {
                XElement voucherSeriesTextData = PrepareVoucherSeriesTextDataXElement();
                bLocationData.Add(voucherSeriesTextData);
            }

            // Both login name and password must be non-blank; if either is empty after trimming,
            // no WebLoginInfo section is written.
            if (!String.IsNullOrEmpty(_mstExecutiveLocalData.WebLoginInfoData.LoginName.Trim()) && !String.IsNullOrEmpty(_mstExecutiveLocalData.WebLoginInfoData.LoginPassword.Trim()))
            {
                XElement webLoginInfoData = PrepareWebLoginInfoDataXElement();
                bLocationData.Add(webLoginInfoData);
            }

            // The base element is added to the root only after its children are appended, so all
            // optional sections sit inside it rather than beside it.
            mstData.Add(bLocationData);

            return mstData;
        }

        /// <summary>
        /// The voucher text is written as entered, without the trimming used in the emptiness
        /// check, so surrounding spaces reach the XML.
        /// </summary>
        private XElement PrepareVoucherSeriesTextDataXElement()
        {
            XElement voucherSeriesTextData = new XElement("VoucherSeriesText",
                                                            new XElement("VoucherSeriesTextData",
                                                                        new XAttribute("MenuItemId", _mstExecutiveLocalData.BaseData.TypeId),
                                                                        new XAttribute("TransId", _mstExecutiveLocalData.BaseData.TypeId),
                                                                        new XAttribute("MstId", _mstExecutiveLocalData.BaseData.Id),
                                                                        new XAttribute("VoucherSeriesText", _mstExecutiveLocalData.VoucherSeriesText)
                                                                        )
                                                            );

            return voucherSeriesTextData;
        }

        /// <summary>
        /// Builds a flat MstData element from BaseData; Name, Code and Description are trimmed, so
        /// none of them may be null.
        /// </summary>
        private XElement MasterXElementData()
        {
            XElement masterData = new XElement("MstData",
                                                new XAttribute("MstId", _mstExecutiveLocalData.BaseData.Id),
                                                new XAttribute("Name", _mstExecutiveLocalData.BaseData.Name.Trim()),
                                                new XAttribute("TypeId", _mstExecutiveLocalData.BaseData.TypeId),
                                                new XAttribute("ParentId", _mstExecutiveLocalData.BaseData.ParentId),
                                                new XAttribute("Code", _mstExecutiveLocalData.BaseData.Code.Trim()),
                                                new XAttribute("Description", _mstExecutiveLocalData.BaseData.Description.Trim()),                                               
                                                new XAttribute("Inactive", _mstExecutiveLocalData.BaseData.Inactive),
                                                new XAttribute("GroupId", _mstExecutiveLocalData.BaseData.GroupId)
                                              );

            return masterData;
        }

        /// <summary>
        /// Commission is written as CommissionPercentage; the caller only invokes this when it is
        /// above zero, but the method itself does not check.
        /// </summary>
        public XElement PrepareCommissionsDataXElement()
        {
            XElement mstCommissionsData = new XElement("MstCommissions",
                                                       new XElement("MstCommissionsData",
                                                                        new XAttribute("MenuItemId", _mstExecutiveLocalData.BaseData.TypeId),
                                                                        new XAttribute("TransId", _mstExecutiveLocalData.BaseData.TypeId),
                                                                        new XAttribute("MstId", _mstExecutiveLocalData.BaseData.Id),
                                                                        new XAttribute("CommissionPercentage", _mstExecutiveLocalData.Commission)
                                                                        )
                                                       );

            return mstCommissionsData;
        }

        /// <summary>
        /// Writes the trimmed login values, matching the trimmed test in LocationsMstXElementData.
        /// </summary>
        public XElement PrepareWebLoginInfoDataXElement()
        {
            XElement mstWebLoginInfoData = new XElement("WebLoginInfo",
                                                        new XElement("WebLoginInfoData",
                                                                        new XAttribute("MenuItemId", _mstExecutiveLocalData.BaseData.TypeId),
                                                                        new XAttribute("TransId", _mstExecutiveLocalData.BaseData.TypeId),
                                                                        new XAttribute("MstId", _mstExecutiveLocalData.BaseData.Id),
                                                                        new XAttribute("LoginName", _mstExecutiveLocalData.WebLoginInfoData.LoginName.Trim()),
                                                                        new XAttribute("LoginPassword", _mstExecutiveLocalData.WebLoginInfoData.LoginPassword.Trim())
                                                                        )
                                                       );

            return mstWebLoginInfoData;
        }

        #endregion "LocationMst Operation Methods..."

        #region Private Handling Methods...

        /// <summary>
        /// Text fields are set to string.Empty rather than null so the Trim calls in the builders
        /// keep working; Id, TypeId, ParentId, GroupId and Inactive are left unchanged, so the
        /// record identity survives a clear.
        /// </summary>
        public void ClearingValues()
        {
            _mstExecutiveLocalData.BaseData.Name = string.Empty;

            _mstExecutiveLocalData.BaseData.Code = string.Empty;

            _mstExecutiveLocalData.BaseData.Description = string.Empty;            

            _mstExecutiveLocalData.VoucherSeriesText = string.Empty;

            _mstExecutiveLocalData.Commission = 0;

            _mstExecutiveLocalData.WebLoginInfoData.LoginName = string.Empty;

            _mstExecutiveLocalData.WebLoginInfoData.LoginPassword = string.Empty;
        }        

        #endregion "Private Handling Methods..."
    }
}
