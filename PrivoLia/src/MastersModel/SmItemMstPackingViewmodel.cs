/*
 * Holds a packaging item record being edited, a second record of the same type, and unit and
 * ingredient lists; construction fills units from the units master through the helper and starts
 * ingredients as an empty list.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Collections.Generic;

namespace PrivoLia.MastersModel
{
    public class SmItemMstPackingViewmodel
    {
        public SmItemMstPackagingData _itemMstData;
        SmItemMstPackagingData _ingradientsData;

        public List<CommonMstData> UnitList;
        public List<CommonMstData> IngredientList;

        private ListHelper lh;

        public SmItemMstPackingViewmodel()
        {
            _itemMstData = new SmItemMstPackagingData();
            _ingradientsData = new SmItemMstPackagingData();
            UnitList = new List<CommonMstData>();
            // The helper must exist before GettingAllDataList runs, since that method uses it.
            lh = new ListHelper();
            // Unit list is loaded once at construction; calling this again reloads units and
            // resets ingredients to an empty list.
            GettingAllDataList();
        }

        public void GettingAllDataList()
        {
            UnitList = lh.GetCommonMstDataList(MstTypeId.UNITS);
            IngredientList = new List<CommonMstData>();
        }
    }
}
