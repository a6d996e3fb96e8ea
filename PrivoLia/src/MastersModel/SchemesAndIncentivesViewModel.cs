/*
 * Holds the editable state for a schemes-and-incentives screen: a header record, a current body
 * row, free-product and incentive records, and observable collections for body rows, branches,
 * free products and incentives. The constructor creates every member; the body collection starts
 * with one blank row, the executive list is filtered from the session's master list, and the
 * branch list is loaded through the ListHelper.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia.MastersModel
{
    public class SchemesAndIncentivesViewModel
    {
        public SchemesAndIncentivesData _schemesHeaderData;
        public SchemesAndIncentivesBodyData _schemesData;
        public ObservableCollection<SchemesAndIncentivesBodyData> _schemesDataSource;
        public ObservableCollection<SchemesAndIncentivesBranchData> _branchDataSource;

        public SchemesAndIncenFreeProductData _freeProductData;
        public ObservableCollection<SchemesAndIncenFreeProductData> _freeProductDataSource;

        public IncentiveData _incentivesData;
        public ObservableCollection<IncentiveData> _incentivesDataSource;

        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> ProductList;

        public List<CommonMstData> _userBranchesList;

        public ListHelper lh = new ListHelper();

        public SchemesAndIncentivesViewModel()
        {
            _schemesHeaderData = new SchemesAndIncentivesData();
            _schemesData = new SchemesAndIncentivesBodyData();
            _schemesDataSource = new ObservableCollection<SchemesAndIncentivesBodyData>();
            // The body collection starts with one blank row, so a new model reports a count of 1
            // here, while the other collections start at 0.
            _schemesDataSource.Add(new SchemesAndIncentivesBodyData());
            _freeProductData = new SchemesAndIncenFreeProductData();
            _freeProductDataSource = new ObservableCollection<SchemesAndIncenFreeProductData>();

            _incentivesData = new IncentiveData();
            _incentivesDataSource = new ObservableCollection<IncentiveData>();

            _branchDataSource = new ObservableCollection<SchemesAndIncentivesBranchData>();

            // The session list is read once, at construction, so later changes to the session's
            // master data do not reach ExecutiveList.
            ExecutiveList = this.GetCommonMstDataList(MstTypeId.HRMSEX);
            ProductList = new List<CommonMstData>();

            _userBranchesList = this.GetUserBranchesList();
        }

        /// <summary>
        /// Filters the session's cached master records by type: an entry is kept when its TypeId
        /// equals the enum's integer value and its Inactive flag is anything other than 1. A null
        /// or empty session list gives a new empty list rather than null, so callers can enumerate
        /// the result directly.
        /// </summary>
        public List<CommonMstData> GetCommonMstDataList(MstTypeId type)
        {
            if (LoginUserSession._LoginMstDataList != null && LoginUserSession._LoginMstDataList.Count > 0)
            {
                return LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(type)) && x.Inactive != 1).ToList();
            }
            else
                return new List<CommonMstData>();

        }

        private List<CommonMstData> GetUserBranchesList()
        {
            return lh.GetTop50MastersFromDataBase(MstTypeId.BRANCH, MasterType.Plus);
        }
    }
}
