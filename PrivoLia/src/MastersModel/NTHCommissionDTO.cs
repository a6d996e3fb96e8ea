using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia.MastersModel
{
    /// <summary>
    /// The NTH commissions screen's rows and its executive list (the session's executives, as the
    /// incentives screen's SchemesAndIncentivesViewModel reads them).
    /// </summary>
    public class NTHCommissionDTO
    {
        public ObservableCollection<NTHCommission> _NTHCommissions = new ObservableCollection<NTHCommission>();
        public List<CommonMstData> ExecutiveList;

        public NTHCommissionDTO()
        {
            ExecutiveList = this.GetCommonMstDataList(MstTypeId.HRMSEX);
        }

        public List<CommonMstData> GetCommonMstDataList(MstTypeId type)
        {
            if (LoginUserSession._LoginMstDataList == null)
                return new List<CommonMstData>();
            return LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(type)) && x.Inactive != 1).ToList();
        }
    }
}
