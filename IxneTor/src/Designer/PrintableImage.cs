using System.Windows;
using System.Windows.Controls;

namespace IxneTor
{
    /// <summary>
    /// An image placed on the print design or on a printed page. Its context menu has "Delete",
    /// raised to the designer through DeleteContextMenu, and "Properties" (imagePropertiesMenu),
    /// whose click handler the designer attaches; the menu's Tag is the image. MyProperties is the
    /// DataContext and holds the image's size when it has no panel.
    /// </summary>
    public class PrintableImage : Image
    {
        public MyControlProperties MyProperties;
        public MenuItem imagePropertiesMenu;
        public event DeleteImageContextMenuHandler DeleteContextMenu;

        /// <summary>
        /// panel is the MyDraggablePanel that will hold the image on the design canvas, or null
        /// when the image is printed; the image then takes the panel's size.
        /// </summary>
        public PrintableImage(MyDraggablePanel panel)
        {
            MyProperties = new MyControlProperties();
            this.DataContext = MyProperties;
            if (panel != null)
            {
                MyProperties.Width = double.IsNaN(panel.Width) ? MyProperties.Width : panel.Width;
                MyProperties.Height = double.IsNaN(panel.Height) ? MyProperties.Height : panel.Height;
            }

            ContextMenu menu = new ContextMenu();
            MenuItem deleteMenu = new MenuItem();
            deleteMenu.Header = "Delete";
            deleteMenu.Click += deleteMenu_Click;
            imagePropertiesMenu = new MenuItem();
            imagePropertiesMenu.Header = "Properties";
            menu.Items.Add(deleteMenu);
            menu.Items.Add(imagePropertiesMenu);
            menu.Tag = this;
            this.ContextMenu = menu;
        }

        void deleteMenu_Click(object sender, RoutedEventArgs e)
        {
            if (DeleteContextMenu != null)
            {
                DeleteContextMenu(this, e);
            }
        }
    }
}
