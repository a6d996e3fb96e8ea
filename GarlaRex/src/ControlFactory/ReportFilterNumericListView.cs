/*
 * List of comparison operators for filtering numeric report columns, one selectable at a time and
 * 300 units high. The eight items are fixed at construction.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace GarlaRex.ControlFactory
{
    public class ReportFilterNumericListView : ListView
    {
        public ReportFilterNumericListView()
        {
            SelectionMode = SelectionMode.Single;
            Focusable = false;
            

            // Items are added in the order built here, so index 0 is "Contains", 1 "> Greater
            // than", 2 "< Smaller than", 3 "= Equals to", 4 "!= Not equals to", 5 "Between", 6
            // "Not between" and 7 "Doesn't contains".
            ListViewItem lbItem1 = new ListViewItem();
            lbItem1.Content = "Contains";

            ListViewItem lbItem2 = new ListViewItem();
            lbItem2.Content = "> Greater than";

            ListViewItem lbItem3 = new ListViewItem();
            lbItem3.Content = "< Smaller than";

            ListViewItem lbItem4 = new ListViewItem();
            lbItem4.Content = "= Equals to";

            ListViewItem lbItem5 = new ListViewItem();
            lbItem5.Content = "!= Not equals to";

            ListViewItem lbItem6 = new ListViewItem();
            lbItem6.Content = "Between";

            ListViewItem lbItem7 = new ListViewItem();
            lbItem7.Content = "Not between";

            ListViewItem lbItem8 = new ListViewItem();
            lbItem8.Content = "Doesn't contains";

            // AddChild puts each item into Items; the order of these calls sets each item's index.
            AddChild(lbItem1);
            AddChild(lbItem2);
            AddChild(lbItem3);
            AddChild(lbItem4);
            AddChild(lbItem5);
            AddChild(lbItem6);
            AddChild(lbItem7);

            AddChild(lbItem8);

            Height = 300;
        }
    }
}
