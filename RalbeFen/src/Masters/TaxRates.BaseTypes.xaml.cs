using TalleTor.Rules;
using System.Windows.Controls;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for TaxRates.xaml
    /// </summary>
    public partial class TaxRates : UserControl, IMaster
    {
    }
}
