/*
 * Builds id-and-description lists for dropdowns whose values come from enums or session data
 * rather than a master table. GetTotalEnumList dispatches on a GeneralEnums id either to a private
 * builder or to the session's state list. The builders turn each enum member into its integer
 * value plus the text from LoginUserSession.GetEnumDescription. The serial-number lists depend on
 * LoginUserOptions.EnableSM, so their contents follow that option at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.Constants;

using TalleTor.FusilEnums;


namespace PrivoLia
{
    public class ListHelperForEnum
    {
        DataConnHelper dch;
        public ListHelperForEnum()
        {
            // Each instance creates its own DataConnHelper.
            this.dch = new DataConnHelper();            
        }

        /// <summary>
        /// Exclusively for only dropdowns which are not - values from Mst table like States, Cities, Countries, Gender, Marital Status, Not Required Y/N, Enabled Y/N etc.,
        /// This Helper will Get All List for required Dropdowns Except the values from Master table.
        /// Pass the enum TypeId for the enum.
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public List<CommonMstData> GetTotalEnumList(int typeId)
        {
            // Any typeId not handled by the switch returns this empty list rather than null.
            List<CommonMstData> outData = new List<CommonMstData>();

            // Only three ids are handled: IsSerialNoProduct, StateMaster and MaritalStatus.
            switch (typeId)
            {
                case (Int32)GeneralEnums.IsSerialNoProduct:
                    outData = GetIsSerialNoProductList();
                    break;

                case (Int32)GeneralEnums.StateMaster:
                    // States come from the session's state list, not from an enum.
                    outData = LoginUserSession._StatesList;
                    break;

                case (Int32)GeneralEnums.MaritalStatus:
                    outData = GetMaritalStatusList();
                    break;
            }


            return outData;
        }
        
        

        private List<CommonMstData> GetIsSerialNoProductList()
        {
            List<CommonMstData> tempList = new List<CommonMstData>();

            // With EnableSM on, a fixed list of four barcode types is returned in this order, with
            // EmptyDeviceSIM included.
            if (LoginUserOptions.EnableSM)
            {
                tempList.Add(new CommonMstData(Convert.ToInt32(BarcodeTypeId.IMEINoA), LoginUserSession.GetEnumDescription(BarcodeTypeId.IMEINoA)));
                tempList.Add(new CommonMstData(Convert.ToInt32(BarcodeTypeId.IMEINoB), LoginUserSession.GetEnumDescription(BarcodeTypeId.IMEINoB)));
                tempList.Add(new CommonMstData(Convert.ToInt32(BarcodeTypeId.SerialNo), LoginUserSession.GetEnumDescription(BarcodeTypeId.SerialNo)));
                tempList.Add(new CommonMstData(Convert.ToInt32(BarcodeTypeId.EmptyDeviceSIM), LoginUserSession.GetEnumDescription(BarcodeTypeId.EmptyDeviceSIM)));
            }
            else
            {
                CommonMstData cmData;
                // Otherwise every BarcodeTypeId member except EmptyDeviceSIM is listed, in the
                // order Enum.GetValues returns them.
                foreach (BarcodeTypeId enumRef in Enum.GetValues(typeof(BarcodeTypeId)))
                {
                    int value = Convert.ToInt32(enumRef);
                    // The comparison is on integer values, so any other member that shares
                    // EmptyDeviceSIM's value is skipped as well.
                    if (value != Convert.ToInt32(BarcodeTypeId.EmptyDeviceSIM))
                    {
                        cmData = new CommonMstData(value, LoginUserSession.GetEnumDescription(enumRef));
                        tempList.Add(cmData);
                    }
                }
            }

            return tempList;
        }

        private List<CommonMstData> GetMaritalStatusList()
        {
            List<CommonMstData> tempList = new List<CommonMstData>();

            // Every MaritalStatus member is included without filtering, so adding a member to the
            // enum adds a dropdown entry.
            foreach (MaritalStatus enumRef in Enum.GetValues(typeof(MaritalStatus)))
            {
                int value = Convert.ToInt32(enumRef);
                string strVal = LoginUserSession.GetEnumDescription(enumRef);
                CommonMstData cmData = new CommonMstData(value, strVal);
                tempList.Add(cmData);
            }

            return tempList;
        }

        /// <summary>
        /// Builds the same entries as GetIsSerialNoProductList, with the same EnableSM rule and
        /// exclusion, but as ItemMstData objects.
        /// </summary>
        private List<ItemMstData> GetIsSerialNoProductListInItemMstDataFormat()
        {
            List<ItemMstData> tempList = new List<ItemMstData>();
            if (LoginUserOptions.EnableSM)
            {
                tempList.Add(new ItemMstData(Convert.ToInt32(BarcodeTypeId.IMEINoA), LoginUserSession.GetEnumDescription(BarcodeTypeId.IMEINoA)));
                tempList.Add(new ItemMstData(Convert.ToInt32(BarcodeTypeId.IMEINoB), LoginUserSession.GetEnumDescription(BarcodeTypeId.IMEINoB)));
                tempList.Add(new ItemMstData(Convert.ToInt32(BarcodeTypeId.SerialNo), LoginUserSession.GetEnumDescription(BarcodeTypeId.SerialNo)));
                tempList.Add(new ItemMstData(Convert.ToInt32(BarcodeTypeId.EmptyDeviceSIM), LoginUserSession.GetEnumDescription(BarcodeTypeId.EmptyDeviceSIM)));
            }
            else
            {
                ItemMstData cmData;
                foreach (BarcodeTypeId enumRef in Enum.GetValues(typeof(BarcodeTypeId)))
                {
                    int value = Convert.ToInt32(enumRef);
                    if (value != Convert.ToInt32(BarcodeTypeId.EmptyDeviceSIM))
                    {
                        cmData = new ItemMstData(value, LoginUserSession.GetEnumDescription(enumRef));
                        tempList.Add(cmData);
                    }
                }
            }

            return tempList;
        }
    }
}
