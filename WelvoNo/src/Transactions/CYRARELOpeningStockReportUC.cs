/*
 * Declares an empty class whose only member is a parameterless constructor that does no work.
 */
using GarlaRex.ControlFactory;
using GarlaRex.UserReports;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen;
using System.Windows;
using System.Windows.Controls;

namespace WelvoNo.Transactions
{
    public class CYRARELOpeningStockReportUC
    {
        public CYRARELOpeningStockReportUC()
        {
        }
    }
}
