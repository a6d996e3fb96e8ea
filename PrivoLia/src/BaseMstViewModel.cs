/*
 * Holds the common master fields being edited and wraps them for saving. GetMasterXElementData
 * places the ListHelper output under a "Mst" root, the same outer shape BarcodePolicyViewModel
 * produces. ClearingValues blanks only Name, Code and Description and leaves the other fields of
 * _baseMstData as set.
 */
using System.Collections.Generic;
using TalleTor.Constants;
using System.Xml.Linq;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class BaseMstViewModel
    {
        public CommonMstData _baseMstData;
        public List<MstType> GroupList;

        public BaseMstViewModel()
        {
            _baseMstData = new CommonMstData();
            GroupList = new List<MstType>();

        }
        public void ClearingValues()
        {
            _baseMstData.Name = string.Empty;
            _baseMstData.Code = string.Empty;
            _baseMstData.Description = string.Empty;

        }
        public XElement GetMasterXElementData()
        {
            XElement XElementOB = new XElement("Mst");
            ListHelper tListHelper = new ListHelper();
            XElement MstDataXElement = tListHelper.GetMasterDataXElement(_baseMstData);
            XElementOB.Add(MstDataXElement);
            return XElementOB;
        }
    }
}
