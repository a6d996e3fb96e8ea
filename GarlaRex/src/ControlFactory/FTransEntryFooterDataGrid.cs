/*
 * Footer grid whose data source is a one-row array. The row wraps a dictionary of values keyed by
 * string.
 */
using GarlaRex.Rules;
using TalleTor.LandevelDesigner;
using System.Collections.Generic;

namespace GarlaRex.ControlFactory
{
    public class FTransEntryFooterDataGrid : EntryFooterDataGrid
    {
        public FTransDynamicData[] _footerDataSource;
        public FTransDynamicData _footerData;
        private Dictionary<string, FTransValuesData> _footerDict;
        public FTransEntryFooterDataGrid()
            : base()
        {
            // Builds the single row over its dictionary and exposes it both as _footerData and as
            // element 0 of _footerDataSource.
            _footerDataSource = new FTransDynamicData[1];
            _footerDict = new Dictionary<string, FTransValuesData>();
            _footerData = new FTransDynamicData(_footerDict);
            _footerDataSource[0] = _footerData;
        }
    }
}
