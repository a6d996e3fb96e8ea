/*
 * Struct pairing an address with a collection; copies share one collection.
 */
using System.Collections.ObjectModel;

namespace ZendaVan.BriroRen.Models
{
    public struct LedgerCollection
    {
        public string address;
        public ObservableCollection<FusilLedgerData> Collection;
    }
}
