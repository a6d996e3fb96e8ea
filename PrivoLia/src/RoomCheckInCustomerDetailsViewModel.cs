/*
 * Sets up the state for a guest-details entry screen. The constructor fetches the gender and
 * purpose choice lists through ListHelper, then creates a collection holding one empty
 * RoomCheckInCustomerDetailsData.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    public class RoomCheckInCustomerDetailsViewModel
    {
        ListHelper lh;
        public List<CommonMstData> GenderList;
        public List<CommonMstData> PurposeList;
        
        public ObservableCollection<RoomCheckInCustomerDetailsData> _customerDetailsDataSource;
        public RoomCheckInCustomerDetailsData _bodyData;

        public RoomCheckInCustomerDetailsViewModel()
        {
            lh = new ListHelper();
            GenderList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Gender);
            PurposeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Purpose);
            _customerDetailsDataSource = new ObservableCollection<RoomCheckInCustomerDetailsData>();

            _bodyData = new RoomCheckInCustomerDetailsData();
            // _bodyData and the collection's only element are the same object, so edits made
            // through _bodyData show up in _customerDetailsDataSource.
            _customerDetailsDataSource.Add(_bodyData);
        }
    }
}
