using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Import;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// The sample workbook of a JSON transaction screen's import: the sheet B1 that the import
    /// reads, headed by the columns of the menu item's import layout (the header columns, then the
    /// body columns).
    /// </summary>
    public class GenerateSampleFileHelper : IDisposable
    {
        public void GenerateSampleFileForTransactionsWithTabs(FusilMenuItemData fmData)
        {
            ImportFeaturesData ifd = new LandevelImportHelper().GetImportFeaturesData(fmData.MenuItemId);
            DataGrid grid = new DataGrid() { Name = FTabs.B1.ToString() };
            foreach (string column in ifd.headerList.Where(h => h.IsHeader || h.IsBody).Concat(ifd.bodyList).Select(c => c.ColumnName).Distinct())
                grid.Columns.Add(new DataGridTextColumn() { Header = column });
            new GenerateSampleFile().GenerateSampleFileForTransactionsWithTabs(new List<DataGrid> { grid }, fmData.MenuItemName);
        }

        public void Dispose()
        {
        }
    }
}
