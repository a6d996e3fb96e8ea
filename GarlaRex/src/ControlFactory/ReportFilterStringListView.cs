/*
 * List of text match operators for filtering string report columns, with one selection at a time
 * and no keyboard focus.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace GarlaRex.ControlFactory
{    
     public class ReportFilterStringListView : ListView
     {
        public ReportFilterStringListView() 
        {
            SelectionMode = SelectionMode.Single;
            Focusable = false;

            ListViewItem lbItemS1 = new ListViewItem();
            lbItemS1.Content = "Contains";
            

            ListViewItem lbItemS2 = new ListViewItem();
            lbItemS2.Content = "Starts with";


            ListViewItem lbItemS3 = new ListViewItem();
            lbItemS3.Content = "Ends with";


            ListViewItem lbItemS4 = new ListViewItem();
            lbItemS4.Content = "Doesn't contains";


            // Index order is 0 "Contains", 1 "Starts with", 2 "Ends with", 3 "Doesn't contains".
            AddChild(lbItemS1);
            AddChild(lbItemS2);
            AddChild(lbItemS3);

            AddChild(lbItemS4);
        }
    }
}
