using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using GarlaRex;
using TalleTor;
using TalleTor.Rules;

namespace RalbeFen.Masters
{
    public partial class CustomerAccountsNewUC : UserControl, IMaster
    {
    }
}
