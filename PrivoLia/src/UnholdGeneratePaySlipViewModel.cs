/*
 * Declares a view model with only an empty parameterless constructor; it holds no state and does
 * no work.
 */
#region NameSpaces


using TalleTor.Helpers;
using TalleTor.Constants;
using BrivaVio;
using TalleTor.LandevelEnums;

#endregion

namespace PrivoLia
{
    public class UnholdGeneratePaySlipViewModel
    {
        #region Constructor

        public UnholdGeneratePaySlipViewModel()
        {
            
        }

        #endregion
    }
}
