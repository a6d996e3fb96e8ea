using RalbeFen;

namespace FenlaTra.Helpers
{
    public class Infinity_FirstSync_Helper
    {
        /// <summary>
        /// Seeds a newly created client database for the given branch with the server's menus,
        /// masters, settings and transactions (the first-time sync of SynchronizationHelper).
        /// </summary>
        public void SyncProcessForNewlyCreatedDB(long branchId)
        {
            new SynchronizationHelper().SynchronizationProcessForInfinityInNewlyCreatedDataBase(branchId);
        }
    }
}
