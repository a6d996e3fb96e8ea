/*
 * A text box that takes its look from ReportTextBoxStyle in the shared resource assembly. The
 * constructor then overrides its margin, padding, height and font size. DesignName notifies
 * listeners when it is set.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;
namespace GarlaRex.ControlFactory
{
    public class ReportFilterTextBoxNew : TextBox, INotifyPropertyChanged
    {
        string designName = string.Empty;
        public ReportFilterTextBoxNew()
        {
            ResourceDictionary resource = new ResourceDictionary();
            resource.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/TextBoxStyle.xaml", UriKind.RelativeOrAbsolute);
            Style = (Style)resource["ReportTextBoxStyle"];
            // The top margin of −22 shifts the box up 22 units from its layout slot. The left
            // margin of 25 equals the width given to the filter button.
            Margin = new Thickness(25, -22, 20, 10);
            Padding = new Thickness(5,1,0,0);
            Height = 21;
            FontSize = 13;
        }

        public string DesignName
        {
            get { return designName; }
            set { designName = value; FirePropertyChanges("DesignName"); }
        }

        /// <summary>
        /// Raises PropertyChanged only when there is a subscriber and the name is non-empty.
        /// </summary>
        void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {

                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
