/*
 * A 25×24 button that takes its look from a style in a shared resource assembly. It exposes a
 * DesignName property that notifies listeners when it is set.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class ReportFilterButtonNew : Button, INotifyPropertyChanged
    {
        string designName = string.Empty;
        public ReportFilterButtonNew()
        {
            // Each instance loads its own copy of the dictionary. The constructor throws if
            // LandevelResourcesLib or the file cannot be loaded.
            ResourceDictionary resource = new ResourceDictionary();
            // The pack URI resolves ButtonStyle.xaml as a resource compiled into the
            // LandevelResourcesLib assembly.
            resource.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/ButtonStyle.xaml", UriKind.RelativeOrAbsolute);
            // The cast throws if the "ButtonStyle" entry exists but is not a Style.
            Style = (Style)resource["ButtonStyle"];
            Height = 24;
            Width = 25;
            // With Focusable off, clicking the button does not move keyboard focus onto it.
            Focusable = false;
            HorizontalAlignment = HorizontalAlignment.Left;
        }
        public string DesignName
        {
            get { return designName; }
            set
            {
                designName = value;
                FirePropertyChanges("DesignName");
            }
        }

        /// <summary>
        /// Sends the change notification only when a handler is subscribed and the name is
        /// non-empty.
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
