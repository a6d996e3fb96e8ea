/*
 * Extends CommonMstData with a list of the sizes in a size set; both constructors start that list
 * empty, the second also passing id and name to the base.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System.Collections.Generic;

namespace PrivoLia
{
    public class SizeSetMstDataNew : CommonMstData
    {
        public List<SizeSetSizesData> _sizeSetSizesDataList;

        public SizeSetMstDataNew()
        {
            _sizeSetSizesDataList = new List<SizeSetSizesData>();
        }

        public SizeSetMstDataNew(long mstId, string mstName) 
            : base(mstId, mstName)
        {
            _sizeSetSizesDataList = new List<SizeSetSizesData>();
        }
    }
}
