using GarlaRex.Rules;
using TalleTor.Constants;

namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// Signs a sales invoice or return on the fiscal signing device (ESD) before it is saved.
    /// Stand-in for the device: no ESD is attached on these machines, so with the ESD in use
    /// (LoginUserSession.IsZRA 1) nothing is signed and the screens do not save; without it an
    /// invoice needs no signature.
    /// </summary>
    public class ESDHelper
    {
        public bool ESDInvoiceSigningProcess(int transactionType, LandevelMenuItemData fmData, FTransFeaturesData configData, long transId)
        {
            return LoginUserSession.IsZRA != 1;
        }
    }
}
