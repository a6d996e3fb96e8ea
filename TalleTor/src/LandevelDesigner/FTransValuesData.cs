using System;
using PrivoLia;

namespace TalleTor.LandevelDesigner
{
    /// <summary>
    /// Holds one voucher field's entered value together with the metadata used to check and
    /// display it (the transaction counterpart of the masters' FMstValuesData).
    /// </summary>
    public class FTransValuesData
    {
        public object TValue;
        public object TEditValue;
        public String DataType;
        public CommonMstData CommonMst;
        public object Element;
        public int MstTypeGroup;

        public string InboundColFunName;
        public string InboundColFunCode;
        public string[] InboundColFunParameters;

        public bool isRequired;
        /// <summary>
        /// Keeps an earlier value so it can be compared with TValue.
        /// </summary>
        public object OldTValue;
        public object IFControls;

        public string TabName;

        public FTransValuesData()
        {
            DataType = string.Empty;
            CommonMst = new CommonMstData();
            MstTypeGroup = 0;
            InboundColFunName = string.Empty;
            isRequired = false;
        }
    }
}
