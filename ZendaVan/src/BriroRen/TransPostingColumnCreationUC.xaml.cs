#pragma warning disable CS1591

namespace ZendaVan.BriroRen
{
    public partial class TransPostingColumnCreationUC : System.Windows.Controls.UserControl
    {
    }
}
