// Stand-in for DevExpress.Xpf.Bars (the suite's toolbars and menus): the bar item links that this
// program builds as a list of captions.
using System.Collections.ObjectModel;
using System.Windows;

namespace DevExpress.Xpf.Bars
{
    public class BarItemLink : FrameworkContentElement
    {
        public object Content { get; set; }
    }

    public class BarItemLinkCollection : ObservableCollection<BarItemLink>
    {
    }
}
