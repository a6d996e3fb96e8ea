using System.Collections.Generic;
using GarlaRex.Rules;
using TalleTor.LandevelDesigner;

namespace Tests
{
    /// <summary>A transaction row as the designer's screens fill it: name, data type, value, ...</summary>
    internal static class TransRows
    {
        public static FTransDynamicData Of(params object[] nameTypeValue)
        {
            var dict = new Dictionary<string, FTransValuesData>();
            for (int i = 0; i < nameTypeValue.Length; i += 3)
                dict[(string)nameTypeValue[i]] = new FTransValuesData { DataType = (string)nameTypeValue[i + 1], TValue = nameTypeValue[i + 2] };
            return new FTransDynamicData(dict);
        }
    }
}
