using GarlaRex.Helpers;
using GarlaRex.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.LandevelDesigner;
using System;
using System.Linq;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// The import columns designer of the JSON transaction screens: the designer of the newer
    /// screens, given the screen's header columns and its B1 body columns. Like that designer, it
    /// runs (modally) inside the constructor.
    /// </summary>
    public class ImportColumnsUC : IDisposable
    {
        public ImportColumnsUC(int menuItemId, TransFeaturesData configData)
        {
            FTransFeaturesData transConfigData = new FTransFeaturesData(0);
            transConfigData.HeaderColsList.AddRange(configData.TransHeaderColsList.SelectMany(h => h.headerColsList));
            BFD b1 = new BFD(0);
            b1.address = FTabs.B1.ToString();
            b1.bodyColsList.AddRange(configData.TransBodyColsList.Where(b => b.address == b1.address).SelectMany(b => b.bodyColsList));
            transConfigData.BfdList.Add(b1);
            new LandevelTransImportColumnsUC(menuItemId, transConfigData).Dispose();
        }

        public void Dispose()
        {
        }
    }
}
