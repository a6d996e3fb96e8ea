/*
 * Picks a report button helper for the module named in the stored menu item data, and returns it
 * typed as object.
 */
using TalleTor.Constants;
using TalvaTec.Transactions;

namespace CyviRex.Helpers
{
    public class ModuleWiseReportButtonsClickHelper
    {
        private FusilMenuItemData _fmData;
        public ModuleWiseReportButtonsClickHelper(FusilMenuItemData fmData)
        {
            _fmData = fmData;
        }
        public object GetModuleWiseReportButtonsProcess()
        {
            switch (_fmData.Module)
            {
                case "FI Jewellery":
                    return new JwlReportButtonHelper(_fmData);
            }
            // Any other module name, including null, yields null, so callers must check the
            // result.
            return null;
        }
    }
}
