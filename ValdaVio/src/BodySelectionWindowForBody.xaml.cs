/*
 * Shows a small Ok/Cancel popup for choosing a body by name. The constructor hosts the control in
 * a 200 by 200 PrintingCustomWindow, fills the name combo from the passed items, and binds the
 * name panel to a new PrintingCommonData that collects the choice.
 */
using TalleTor.DataModel;
using ValdaVio.Helper;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ValdaVio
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
            _bodySelectionData = new PrintingCommonData();

            List<string> nameList = new List<string>();
            foreach (var item in namesList)
            {
                // Only items that are PrintingDataObjects are used; anything else is skipped. The
                // entry named exactly "Body1" is left out of the list, so it can never be chosen
                // here.
                var data = item as PrintingDataObjects;
                if (data != null)
                {
                    if (!data.Name.Equals("Body1"))
                    {
                        nameList.Add(data.Name);
                    }
                }
            }
            comboName.ItemsSource = nameList;
            spName.DataContext = _bodySelectionData;
        }
    }
}
