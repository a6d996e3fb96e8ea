/*
 * A draggable panel that carries a Label and a PrintableGroupBox and has a right-click "Delete"
 * item. Clicking that item raises DeleteContextMenu with the panel itself as the sender.
 */
using System.Windows;
using System.Windows.Controls;

namespace IxneTor
{
    public class DraggableLabel : MyDraggablePanel
    {
        public Label label;
        public PrintableGroupBox groupBox;
        public event DeleteLabelContextMenuHandler DeleteContextMenu;
        ContextMenu cntxtMenu = new ContextMenu();

        /// <summary>
        /// The label and group box are created here but not added to Children; FieldLabel adds only
        /// the label.
        /// </summary>
        public DraggableLabel()
        {
            MenuItem deleteMenu = new MenuItem();
            deleteMenu.Header = "Delete";
            deleteMenu.Click += new RoutedEventHandler(deleteMenu_Click);
            cntxtMenu.Items.Add(deleteMenu);
            this.ContextMenu = cntxtMenu;
            this.label = new System.Windows.Controls.Label();
            this.groupBox = new PrintableGroupBox();
        }

        void deleteMenu_Click(object sender, RoutedEventArgs e)
        {                        
            // With no subscribers, a Delete click does nothing.
            if (DeleteContextMenu != null)
            {
                DeleteContextMenu(this, e);
            }
        }
    }
}
