/*
 * A tab item styled from TabItemStyle in its own loaded dictionary, carrying ConfigTypeId (0 by
 * default) and IsReadOnlyTabItem (false by default), which the class itself never reads.
 */
using TalleTor.Constants;
using System;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class CustomTabItem : TabItem
    {
        ResourceDictionary MyStyle = new ResourceDictionary();
        private int configTypeId = 0;
        private bool isReadOnlyTabItem = false;

        public CustomTabItem()
        {
            this.MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/TabandTabItemStyle.xaml", UriKind.RelativeOrAbsolute);
            this.Style = (Style)MyStyle["TabItemStyle"];
        }

        public int ConfigTypeId
        {
            get { return configTypeId; }
            set { configTypeId = value; }
        }

        public bool IsReadOnlyTabItem
        {
            get { return isReadOnlyTabItem; }
            set { isReadOnlyTabItem = value; }
        }
    }
}
