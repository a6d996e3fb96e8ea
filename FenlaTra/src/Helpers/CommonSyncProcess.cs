using RalbeFen;

namespace FenlaTra.Helpers
{
    /// <summary>
    /// The master and admin data download and upload steps that the Infinity sync shares with the
    /// retail sync; they stand in SynchronizationHelper.
    /// </summary>
    public class CommonSyncProcess : SynchronizationHelper
    {
    }
}
