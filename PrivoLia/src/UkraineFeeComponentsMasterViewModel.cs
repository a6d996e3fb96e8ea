/*
 * Holds one fee component record being edited, loads a list of accounts to choose from, and turns
 * the record into XML for saving. The constructor creates the record and helper and then fills
 * AccountList, so the list is ready as soon as the object exists. FeeComponentsMstXElementData
 * wraps the element that GetMasterDataXElement returns for the base data in a Mst root and appends
 * a FeeComponent child built from the fee fields. ClearingValues resets those fields, after which
 * Account and Currency must be set again before XML can be built.
 */
using System.Collections.Generic;
using System.Xml.Linq;

using TalleTor.Constants;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class UkraineFeeComponentsMasterViewModel
    {
        /// <summary>
        /// Public field that every XML builder below reads; replacing the instance changes what
        /// they serialize.
        /// </summary>
        public LocalUkraineFeeComponentsData _feeComponentsMstData;
        ListHelper lh;
        public List<MstType> GroupList { get; set; }

        public List<PartyMstData> AccountList = new List<PartyMstData>();

        public UkraineFeeComponentsMasterViewModel()
        {
            _feeComponentsMstData = new LocalUkraineFeeComponentsData();
            GroupList = new List<MstType>();
            lh = new ListHelper();

            // Runs last because it uses lh, which is created on the line before.
            AssignDataToComboBoxItemsSourceList();
        }

        /// <summary>
        /// For each group id in AccountsGroup, in order, appends the list that
        /// GetTop50PartyMstDataList returns. AccountList is never cleared here, so results from all
        /// groups pile into one list, and an account returned for two groups appears twice.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            foreach (int accountsGroup in new MstTypeGroup().AccountsGroup)
            {
                List<PartyMstData> accounts = lh.GetTop50PartyMstDataList(accountsGroup);

                AccountList.AddRange(accounts);
            }
        }

        public void ClearingValues()
        {
            _feeComponentsMstData.BaseData.Name = string.Empty;
            _feeComponentsMstData.BaseData.Code = string.Empty;
            _feeComponentsMstData.BaseData.Description = string.Empty;
            _feeComponentsMstData.FeeComponentsData.RequiredFinancialPosting = 0;
            // Leaves Account null, so building XML throws on Account.BaseData until an account is
            // chosen again. Currency also becomes null, and XAttribute rejects a null value.
            _feeComponentsMstData.FeeComponentsData.Account = null;
            _feeComponentsMstData.FeeComponentsData.Currency = null;
            _feeComponentsMstData.FeeComponentsData.Interest = 0;
            _feeComponentsMstData.FeeComponentsData.DueDays = 0;
        }

        /// <summary>
        /// Result shape: Mst &gt; master element &gt; FeeComponent &gt; FeeComponentData, because
        /// the fee element is added inside the master element, not beside it.
        /// </summary>
        public XElement FeeComponentsMstXElementData()
        {
            XElement masterData = new XElement("Mst");

            XElement xMstData = lh.GetMasterDataXElement(_feeComponentsMstData.BaseData);

            XElement xFeeComponents = GetFeeComponentsData();

            xMstData.Add(xFeeComponents);

            masterData.Add(xMstData);

            return masterData;
        }

        /// <summary>
        /// Name, Code and Description are trimmed, so each must be non-null or Trim throws.
        /// </summary>
        private XElement MasterXElementData()
        {
            XElement xMstData = new XElement("MstData",
                                  new XAttribute("MstId", _feeComponentsMstData.BaseData.Id),
                                  new XAttribute("Name", _feeComponentsMstData.BaseData.Name.Trim()),
                                  new XAttribute("TypeId", _feeComponentsMstData.BaseData.TypeId),
                                  new XAttribute("ParentId", _feeComponentsMstData.BaseData.ParentId),
                                  new XAttribute("Code", _feeComponentsMstData.BaseData.Code.Trim()),
                                  new XAttribute("Description", _feeComponentsMstData.BaseData.Description.Trim()),
                                  new XAttribute("Inactive", _feeComponentsMstData.BaseData.Inactive),
                                  new XAttribute("GroupId", _feeComponentsMstData.BaseData.GroupId)
                                  );

            return xMstData;
        }

        private XElement GetFeeComponentsData()
        {
            XElement xFeeComponents = new XElement("FeeComponent");

            // MenuItemId and TransId both take BaseData.TypeId. Account must be non-null for its
            // Id to be read, and Currency must be non-null for XAttribute.
            XElement xMstFeeComponentsData = new XElement("FeeComponentData",
                                            new XAttribute("MenuItemId", _feeComponentsMstData.BaseData.TypeId),
                                            new XAttribute("TransId", _feeComponentsMstData.BaseData.TypeId),
                                            new XAttribute("MstId", _feeComponentsMstData.BaseData.Id),
                                            new XAttribute("AccountId", _feeComponentsMstData.FeeComponentsData.Account.BaseData.Id),
                                            new XAttribute("DueDays", _feeComponentsMstData.FeeComponentsData.DueDays),
                                            new XAttribute("Interest", _feeComponentsMstData.FeeComponentsData.Interest),
                                            new XAttribute("RequiredFinancialPosting", _feeComponentsMstData.FeeComponentsData.RequiredFinancialPosting),
                                            new XAttribute("Currency", _feeComponentsMstData.FeeComponentsData.Currency)
                                            );

            xFeeComponents.Add(xMstFeeComponentsData);

            return xFeeComponents;
        }
    }
}
