/*
 * Builds a small dialog for choosing a new parent for a master item. The constructor lays out
 * three labelled rows (master name, current parent, new parent) in a grid, wraps it in a
 * CustomWindow with Move and Cancel buttons, and hooks the Move button. When Move is clicked, a
 * non-empty combo text sets MoveMasterClicked and stores the chosen item in
 * NewParentBaseMstTreeItem for the caller to read.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using GarlaRex.ControlFactory;
using TalleTor;

namespace GarlaRex.Helpers
{
    public class MoveMastersWindow : Window
    {

        /// <summary>
        /// Stays false unless Move succeeds, so the caller can tell Move from Cancel.
        /// </summary>
        public bool MoveMasterClicked;
        #region private variables
        private MSGHelper msh = new MSGHelper();
        #endregion private variables

        #region public/protected variables

        /// <summary>
        /// Public so code outside this class can fill the read-only rows.
        /// </summary>
        public CustomTextBox txtMasterName;
        public CustomTextBox txtCurrentParent;
        private CustomComboBox comboNewParent;

        public CustomWindow cwin;

        public BaseMstTreeViewItem NewParentBaseMstTreeItem;

        #endregion

        #region Constructor

        public MoveMastersWindow(List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // A non-null default, replaced only when Move succeeds.
            NewParentBaseMstTreeItem = new BaseMstTreeViewItem(0L, "");

            MoveMasterClicked = false;

            // Must run before the Focus call and the Move handler, because MainGrid is what
            // creates comboNewParent.
            Grid grd = MainGrid(mstTreeItemList);
            cwin = new CustomWindow(grd, "Move", "Cancel", "Move Master");
            cwin.Height = 250;
            cwin.Width = 400;
            this.comboNewParent.Focus();

            // Only Move is wired here; nothing in this class handles Cancel.
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // An empty combo text blocks the move and shows an error instead of closing.
            if (!string.IsNullOrEmpty(comboNewParent.Text))
            {
                MoveMasterClicked = true;
                // The `as` cast gives null if the selected item is not a BaseMstTreeViewItem.
                NewParentBaseMstTreeItem = comboNewParent.SelectedItem as BaseMstTreeViewItem;
                this.Close();
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select Parent Master.");
            }
        }

        private Grid MainGrid(List<BaseMstTreeViewItem> mstTreeItemList)
        {
            StackPanel pnlMasterName = new StackPanel();
            pnlMasterName.Margin = new Thickness(20, 25, 10, 5);
            pnlMasterName.Orientation = Orientation.Horizontal;
            // Disabling the panel also disables its children, so the master name row can be seen
            // but not edited.
            pnlMasterName.IsEnabled = false;
            //Label
            CustomLabel lblMasterName = new CustomLabel();
            lblMasterName.Height = 25;
            lblMasterName.Width = 100;
            lblMasterName.Text = "Master Name";
            //TextBox
            txtMasterName = new CustomTextBox();
            txtMasterName.Height = 25;
            txtMasterName.Width = 200;
            //Add Label & textbox in panel
            pnlMasterName.Children.Add(lblMasterName);
            pnlMasterName.Children.Add(txtMasterName);

            StackPanel pnlCurrentParent = new StackPanel();
            pnlCurrentParent.Margin = new Thickness(20, 10, 10, 10);
            pnlCurrentParent.Orientation = Orientation.Horizontal;
            // The current parent row is read-only in the same way.
            pnlCurrentParent.IsEnabled = false;
            //Label
            CustomLabel lblCurrentParent = new CustomLabel();
            lblCurrentParent.Height = 25;
            lblCurrentParent.Width = 100;
            lblCurrentParent.Text = "Current Parent";
            //TextBox
            txtCurrentParent = new CustomTextBox();
            txtCurrentParent.Height = 25;
            txtCurrentParent.Width = 200;
            //Add Label & textbox in panel
            pnlCurrentParent.Children.Add(lblCurrentParent);
            pnlCurrentParent.Children.Add(txtCurrentParent);

            StackPanel pnlNewParent = new StackPanel();
            pnlNewParent.Margin = new Thickness(20, 10, 10, 10);
            pnlNewParent.Orientation = Orientation.Horizontal;
            //Label

            CustomLabel lblNewParent = new CustomLabel();
            lblNewParent.Height = 25;
            lblNewParent.Width = 100;
            lblNewParent.Text = "New Parent";
            
            comboNewParent = new CustomComboBox();
            comboNewParent.Height = 25;
            comboNewParent.Width = 200;
            // Every item in the list passed in becomes a choice, including one that is the master
            // itself.
            comboNewParent.ItemsSource = mstTreeItemList;
            // A nested property path: each item shows the Name of its BaseData.
            comboNewParent.DisplayMemberPath = "BaseData.Name";

            //Add Label & combobox in panel
            pnlNewParent.Children.Add(lblNewParent);
            pnlNewParent.Children.Add(comboNewParent);

            // Stacks the three rows vertically, in order: name, current parent, new parent.
            StackPanel stkMaster = new StackPanel();
            stkMaster.Children.Add(pnlMasterName);
            stkMaster.Children.Add(pnlCurrentParent);
            stkMaster.Children.Add(pnlNewParent);

            Grid grid = new Grid();
            grid.Children.Add(stkMaster);
            return grid;
        }


        #endregion
    }
}
