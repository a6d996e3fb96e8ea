namespace TalleTor.DataModel
{
    using GarlaRex.FIMasters;
    using System.Collections.Generic;

    /// <summary>
    /// One row of a transaction grid (header, body or footer) keyed by column name, with plain
    /// object values: the row of MstDynamicData, whose inbound formula here comes from the
    /// transaction column settings.
    /// </summary>
    public class TransDynamicData : MstDynamicData
    {
        public TransDynamicData(IDictionary<string, object> source) : base(source) { }

        public void AssignKeyValue(string member, object value, TransColumnPropertiesData colData)
        {
            base.AssignKeyValue(member, value, ToMstColumn(colData));
        }

        public void AddMemberToDict(string member, object value, TransColumnPropertiesData colData)
        {
            base.AddMemberToDict(member, value, ToMstColumn(colData));
        }

        private static FMstColumnPropertiesData ToMstColumn(TransColumnPropertiesData colData)
        {
            if (colData == null)
                return null;
            return new FMstColumnPropertiesData { InboundColCode = colData.InboundColCode, InboundColParameters = colData.InboundColParameters };
        }
    }
}
