using BrivaVio;
using TalleTor;
using System.Linq.Expressions;

namespace GarlaRex.Rules
{
    /// <summary>
    /// Contract for custom calculations that fill pending set-off items.
    /// </summary>
    public interface IFCustomPendingSetoff
    {
        /// <summary>
        /// Works on the supplied BFD and returns nothing.
        /// </summary>
        void PendingsFillingCalculations(BFD bfd);
    }
}
