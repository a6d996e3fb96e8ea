/*
 * Holds one service executive record being edited and turns it into an XML tree for saving. Both
 * constructors create the helper and load the category choices. The form's values live in
 * _serviceExecutiveData: ClearingValues resets it, and ServiceExecutivesMstXElementData reads it.
 * That method builds a "Mst" root around the helper's master element and adds optional Category
 * and MstCommissions children.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml.Linq;

namespace PrivoLia.AutoModel
{
    public class ServiceExecutivesViewModel
    {

        ListHelper lh;

        public int _transId = 0;
        /// <summary>
        /// Current form values that every XML builder reads, so clearing and building act on the
        /// same instance.
        /// </summary>
        public LocalServiceExecutivesData _serviceExecutiveData;
        public List<MstType> GroupList { get; set; }
        /// <summary>
        /// Starts empty so the combo box source is never null before the constructor replaces it
        /// with the loaded list.
        /// </summary>
        public List<CommonMstData> CategoriesList = new List<CommonMstData>();
        private int _menuItemId;

        public ServiceExecutivesViewModel()
        {
            _serviceExecutiveData = new LocalServiceExecutivesData();
            GroupList = new List<MstType>();
            lh = new ListHelper();

            // Must run after lh is assigned, since the load goes through the helper.
            AssignDataToComboBoxItemsSourceList();
        }

        public ServiceExecutivesViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _serviceExecutiveData = new LocalServiceExecutivesData();
            GroupList = new List<MstType>();
            lh = new ListHelper();

            AssignDataToComboBoxItemsSourceList();
        }

        private void AssignDataToComboBoxItemsSourceList()
        {
            // Replaces the whole list with the helper's entries for the service executives
            // category master type.
            CategoriesList = lh.GetCommonMstDataList(MstTypeId.ServiceExecutivesCategory);
        }

        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
        }

        public void ClearingValues()
        {
            _serviceExecutiveData.BaseData.Name = string.Empty;
            _serviceExecutiveData.BaseData.Code = string.Empty;
            _serviceExecutiveData.BaseData.Description = string.Empty;
            // A zero commission makes the next build leave out the MstCommissions element.
            _serviceExecutiveData.Commission = 0M;
            // A null category makes the next build leave out the Category element.
            _serviceExecutiveData.CategoryData = null;
        }

        public XElement ServiceExecutivesMstXElementData()
        {
            XElement mstHd = new XElement("Mst");
            // The optional children are added to this master element, not to the Mst root, so they
            // nest inside it.
            XElement xMst = lh.GetMasterDataXElement(_serviceExecutiveData.BaseData);

            // A category with Id 0 counts as no selection and is skipped.
            if (_serviceExecutiveData.CategoryData != null && _serviceExecutiveData.CategoryData.Id > 0)
            {
                XElement mstCategory = GetCategoryData();
                xMst.Add(mstCategory);
            }

            // For example, 2.5 adds CommissionPercentage="2.5", while 0 or a negative value adds
            // nothing.
            if (_serviceExecutiveData.Commission > 0)
            {
                XElement mstCommissions = PrepareCommissionsDataXElement();
                xMst.Add(mstCommissions);
            }

            mstHd.Add(xMst);
            return mstHd;
        }

        private XElement MasterXElementData()
        {
            // Trim on Name, Code and Description throws if any of them is null, so all three must
            // be set first; ClearingValues sets them to empty strings.
            XElement mstMasterDataXElement = new XElement("MstData",
                new XAttribute("MstId", _serviceExecutiveData.BaseData.Id),
                new XAttribute("Name", _serviceExecutiveData.BaseData.Name.Trim()),
                new XAttribute("TypeId", _serviceExecutiveData.BaseData.TypeId),
                new XAttribute("ParentId", _serviceExecutiveData.BaseData.ParentId),
                new XAttribute("Code", _serviceExecutiveData.BaseData.Code.Trim()),
                new XAttribute("Description", _serviceExecutiveData.BaseData.Description.Trim()),
                new XAttribute("Inactive", _serviceExecutiveData.BaseData.Inactive),
                new XAttribute("GroupId", _serviceExecutiveData.BaseData.GroupId)
                );
            return mstMasterDataXElement;
        }

        private XElement GetCategoryData()
        {
            // Only CategoryId carries the chosen category; the brand, type, style and variant ids
            // are fixed at 0, and MenuItemId and TransId both take BaseData.TypeId.
            XElement mstCategory = new XElement("Category",
            new XElement("CategoryData",
                new XAttribute("MenuItemId", _serviceExecutiveData.BaseData.TypeId),
                new XAttribute("TransId", _serviceExecutiveData.BaseData.TypeId),
                new XAttribute("MstId", _serviceExecutiveData.BaseData.Id),
                new XAttribute("BrandId", 0),
                new XAttribute("CategoryId", _serviceExecutiveData.CategoryData.Id),
                new XAttribute("SubCategoryId", 0),
                new XAttribute("TypeId", 0),
                new XAttribute("SubTypeId", 0),
                new XAttribute("StyleId", 0),
                new XAttribute("VariantId", 0)
                ));
            return mstCategory;
        }

        public XElement PrepareCommissionsDataXElement()
        {
            // Uses the same MenuItemId, TransId and MstId keys as the category row, followed by
            // the decimal commission.
            XElement mstCommissions = new XElement("MstCommissions",
            new XElement("MstCommissionsData",
                new XAttribute("MenuItemId", _serviceExecutiveData.BaseData.TypeId),
                new XAttribute("TransId", _serviceExecutiveData.BaseData.TypeId),
                new XAttribute("MstId", _serviceExecutiveData.BaseData.Id),
                new XAttribute("CommissionPercentage", _serviceExecutiveData.Commission)
                ));
            return mstCommissions;
        }
    }
}
