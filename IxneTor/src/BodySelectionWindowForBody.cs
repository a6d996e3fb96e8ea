/*
 * Builds a body-selection dialog from the given objects. It wraps this control in a
 * PrintingCustomWindow with Ok and Cancel buttons, fills the name combo, and binds a new
 * PrintingCommonData to the name panel, which callers reach through _bodySelectionData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using TalleTor.DataModel;
using System.Windows;
using ValdaVio.Helper;

namespace IxneTor
{
    /// <summary>
    /// Interaction logic for BodySelectionWindowForBody.xaml
    /// </summary>
    public partial class BodySelectionWindowForBody : UserControl
    {
        public PrintingCustomWindow cwin;
        public PrintingCommonData _bodySelectionData;

        public BodySelectionWindowForBody(IEnumerable<object> namesList)
        {

            InitializeComponent();
            cwin = new PrintingCustomWindow(this, "Ok", "Cancel", "Body Selection");
            cwin.Width = 200;
            cwin.Height = 200;

            PrintingCommonData bSData = new PrintingCommonData();
            List<string> dataObjects = new List<string>();
            // Items that are not PrintingDataObjects are skipped without error, so a mixed or
            // empty sequence just gives a shorter or empty combo list.
            foreach (object obj in namesList)
            {
                PrintingDataObjects xobt = obj as PrintingDataObjects;
                if (xobt != null)
                {
                    // Only the exact, case-sensitive name "Body1" is left out; every other name is
                    // added, duplicates included.
                    if (!xobt.Name.Equals("Body1"))
                    {
                        dataObjects.Add(xobt.Name);
                    }
                }
            }
            comboName.ItemsSource = dataObjects;
            // Whatever the panel's bindings change lands in this same instance, since the field
            // holds that same object.
            spName.DataContext = bSData;
            this._bodySelectionData = bSData;

        }

    }
}
