/*
 * Builds a minimized-window tile: a bordered title button that keeps a master, transaction, report
 * or tools panel parked in an internal grid. Each constructor stores the panel in its own field
 * and adds it to the grid by casting it to a concrete window class. It then wires both the
 * button's Click and the border's left mouse press to a restore handler for that panel kind. A
 * restore clears the grid so the panel can be reparented, raises MaximizedClicked with the panel
 * as sender, and takes the tile out of its parent Panel. Escape on the title button instead drops
 * the tile from the main window's minimize container and moves focus to another tile.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Rules;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Windows.Input;
using GarlaRex;
using GarlaRex.Helpers;


namespace RalbeFen
{
    /// <summary>
    /// Every restore path casts Parent to Panel and edits its Children, so the tile must sit
    /// directly inside a Panel when it is restored.
    /// </summary>
    public class TaskBarControl : System.Windows.Controls.Border
    {
        /// <summary>
        /// Raised with the stored panel, not this tile, as sender. With no subscriber, the master,
        /// report and tools handlers leave the tile in place, while the transaction handlers remove
        /// it anyway.
        /// </summary>
        public event EventHandler MaximizedClicked;
        /// <summary>
        /// Only the field matching the constructor used is set and the others stay null; each
        /// handler reads just its own field.
        /// </summary>
        private IMasterPanel masterContentCtrl = null;
        private ITransactionPanel transactionContentCtrl = null;
        private ITransactionPanelNew transactionContentNewCtrl = null;
        private IReportPanel reportContentCtrl = null;
        private IToolsPanel toolsContentCtrl = null;

        /// <summary>
        /// Holds the parked panel. The border's Child is the title button, not this grid. The
        /// Escape handler uses the grid's child count to tell tiles that still hold a panel from
        /// restored ones.
        /// </summary>
        public Grid grid = new Grid();
        public TaskBarControl(IMasterPanel masterContent)
        {
            masterContentCtrl = masterContent;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Master_MouseLeftButtonDown);
            this.Margin = new Thickness(2);
            // The double cast through object is a runtime cast to the concrete control type, so a
            // panel of any other type throws InvalidCastException here.
            grid.Children.Add((ControlFactory.MasterWindow)(object)masterContentCtrl);
            grid.Width = 550;
            Button btMasterTitle = new Button();
            btMasterTitle.FontSize = 12;
            btMasterTitle.Margin = new Thickness(2);
            btMasterTitle.Padding = new Thickness(2, 0, 2, 0);
            btMasterTitle.Height = 20;
            btMasterTitle.BorderThickness = new Thickness(0);
            btMasterTitle.Background = Brushes.Transparent;
            // The title text is copied once, so later changes to the panel's label do not update
            // the button.
            btMasterTitle.Content = masterContent.TitleLabel.Text;
            btMasterTitle.Click += new RoutedEventHandler(btMastertitle_Click);
            // Every constructor routes key presses to the shared Escape handler, which acts on the
            // tile found above the pressed button.
            btMasterTitle.KeyDown += new KeyEventHandler(Button_KeyDown);
            this.Child = btMasterTitle;
        }

        private void btMastertitle_Click(object sender, RoutedEventArgs e)
        {
            // Clearing first detaches the panel, because a WPF element can have only one logical
            // parent and a subscriber may need to add it to another container.
            grid.Children.Clear();

            if (MaximizedClicked != null)
            {
                MaximizedClicked(masterContentCtrl, e);
                ((Panel)this.Parent).Children.Remove(this);
            }
        }

        /// <summary>
        /// Same layout as the master tile, but the panel is cast to TransactionWindow and the Click
        /// goes to tbtitle_Click.
        /// </summary>
        public TaskBarControl(ITransactionPanel transactionContent)
        {
            transactionContentCtrl = transactionContent;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Transaction_MouseLeftButtonDown);
            this.Margin = new Thickness(2);
            grid.Children.Add((ControlFactory.TransactionWindow)(object)transactionContentCtrl);
            grid.Width = 550;
            Button btTTitle = new Button();
            btTTitle.FontSize = 12;
            btTTitle.Margin = new Thickness(2);
            btTTitle.Padding = new Thickness(2, 0, 2, 0);
            btTTitle.Height = 20;
            btTTitle.BorderThickness = new Thickness(0);
            btTTitle.Background = Brushes.Transparent;
            btTTitle.Content = transactionContent.TitleLabel.Text;
            btTTitle.Click += new RoutedEventHandler(tbtitle_Click);
            btTTitle.KeyDown += new KeyEventHandler(Button_KeyDown);
            this.Child = btTTitle;
        }

        /// <summary>
        /// Overload for the newer transaction panel. It casts to TransactionWindowNewUC and uses
        /// transtitle_Click, which passes transactionContentNewCtrl as sender.
        /// </summary>
        public TaskBarControl(ITransactionPanelNew transactionContent)
        {
            transactionContentNewCtrl = transactionContent;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Transaction_MouseLeftButtonDown);
            this.Margin = new Thickness(2);
            grid.Children.Add((ControlFactory.TransactionWindowNewUC)(object)transactionContentNewCtrl);
            grid.Width = 550;
            Button btTTitle = new Button();
            btTTitle.FontSize = 12;
            btTTitle.Margin = new Thickness(2);
            btTTitle.Padding = new Thickness(2, 0, 2, 0);
            btTTitle.Height = 20;
            btTTitle.BorderThickness = new Thickness(0);
            btTTitle.Background = Brushes.Transparent;
            btTTitle.Content = transactionContent.TitleLabel.Text;
            btTTitle.Click += new RoutedEventHandler(transtitle_Click);
            btTTitle.KeyDown += new KeyEventHandler(Button_KeyDown);
            this.Child = btTTitle;
        } 

        private void transtitle_Click(object sender, RoutedEventArgs e)
        {
            grid.Children.Clear();

            // Unlike the master, report and tools click handlers, removal below happens even when
            // nobody subscribes.
            if (MaximizedClicked != null)
                MaximizedClicked(transactionContentNewCtrl, e);

            ((Panel)this.Parent).Children.Remove(this);
        }

        private void tbtitle_Click(object sender, RoutedEventArgs e)
        {
            grid.Children.Clear();

            if (MaximizedClicked != null)
                MaximizedClicked(transactionContentCtrl, e);

            ((Panel)this.Parent).Children.Remove(this);
        }

        /// <summary>
        /// The bool is never read. It only selects this overload, which casts to
        /// ReportWithSMSWindowUC instead of ReportWindow; both report constructors share the same
        /// click and mouse handlers.
        /// </summary>
        public TaskBarControl(IReportPanel reportContent, bool yes)
        {
            reportContentCtrl = reportContent;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Report_MouseLeftButtonDown);
            this.Margin = new Thickness(2);
            grid.Children.Add((ControlFactory.ReportWithSMSWindowUC)(object)reportContentCtrl);
            grid.Width = 550;
            Button btReportTitle = new Button();
            btReportTitle.FontSize = 12;
            btReportTitle.Margin = new Thickness(2);
            btReportTitle.Padding = new Thickness(2, 0, 2, 0);
            btReportTitle.Height = 20;
            btReportTitle.BorderThickness = new Thickness(0);
            btReportTitle.Background = Brushes.Transparent;
            btReportTitle.Content = reportContent.TitleLabel.Text;
            btReportTitle.Click += new RoutedEventHandler(btreporttitle_Click);
            btReportTitle.KeyDown += new KeyEventHandler(Button_KeyDown);
            this.Child = btReportTitle;
        }

        public TaskBarControl(IReportPanel reportContent)
        {
            reportContentCtrl = reportContent;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Report_MouseLeftButtonDown);
            this.Margin = new Thickness(2);
            grid.Children.Add((ControlFactory.ReportWindow)(object)reportContentCtrl);
            grid.Width = 550;
            Button btReportTitle = new Button();
            btReportTitle.FontSize = 12;
            btReportTitle.Margin = new Thickness(2);
            btReportTitle.Padding = new Thickness(2, 0, 2, 0);
            btReportTitle.Height = 20;
            btReportTitle.BorderThickness = new Thickness(0);
            btReportTitle.Background = Brushes.Transparent;
            btReportTitle.Content = reportContent.TitleLabel.Text;
            btReportTitle.Click += new RoutedEventHandler(btreporttitle_Click);
            btReportTitle.KeyDown += new KeyEventHandler(Button_KeyDown);
            this.Child = btReportTitle;
        }

        private void btreporttitle_Click(object sender, RoutedEventArgs e)
        {
            grid.Children.Clear();

            if (MaximizedClicked != null)
            {
                MaximizedClicked(reportContentCtrl, e);
                ((Panel)this.Parent).Children.Remove(this);
            }
        }

        /// <summary>
        /// Tools tile. Its handlers pass toolsContentCtrl and remove the tile only when a
        /// subscriber exists.
        /// </summary>
        public TaskBarControl(IToolsPanel toolsContent)
        {
            toolsContentCtrl = toolsContent;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Tools_MouseLeftButtonDown);
            this.Margin = new Thickness(2);
            grid.Children.Add((ControlFactory.ToolsWindow)(object)toolsContentCtrl);
            grid.Width = 550;
            Button btToolTitle = new Button();
            btToolTitle.FontSize = 12;
            btToolTitle.Margin = new Thickness(2);
            btToolTitle.BorderThickness = new Thickness(0);
            btToolTitle.Padding = new Thickness(2, 0, 2, 0);
            btToolTitle.Height = 20;
            btToolTitle.Background = Brushes.Transparent;
            btToolTitle.Content = toolsContent.TitleLabel.Text;
            btToolTitle.Click += new RoutedEventHandler(btnToolTitle_Click);
            btToolTitle.KeyDown += new KeyEventHandler(Button_KeyDown);
            this.Child = btToolTitle;
        }

        private void btnToolTitle_Click(object sender, RoutedEventArgs e)
        {
            grid.Children.Clear();

            if (MaximizedClicked != null)
            {
                MaximizedClicked(toolsContentCtrl, e);
                ((Panel)this.Parent).Children.Remove(this);
            }
        }

        /// <summary>
        /// The bool is never read; it selects the ImportWindow cast. The tile reuses the master
        /// handlers, so a restore passes masterContentCtrl as sender.
        /// </summary>
        public TaskBarControl(IMasterPanel masterContent, bool import)
        {
            masterContentCtrl = masterContent;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Master_MouseLeftButtonDown);
            this.Margin = new Thickness(2);
            grid.Children.Add((ControlFactory.ImportWindow)(object)masterContentCtrl);
            grid.Width = 550;
            Button btMasterImpTitle = new Button();
            btMasterImpTitle.FontSize = 12;
            btMasterImpTitle.Margin = new Thickness(2);
            btMasterImpTitle.BorderThickness = new Thickness(0);
            btMasterImpTitle.Padding = new Thickness(2, 0, 2, 0);
            btMasterImpTitle.Height = 20;
            btMasterImpTitle.Background = Brushes.Transparent;
            btMasterImpTitle.Content = masterContent.TitleLabel.Text;
            btMasterImpTitle.Click += new RoutedEventHandler(btMastertitle_Click);
            btMasterImpTitle.KeyDown += new KeyEventHandler(Button_KeyDown);
            this.Child = btMasterImpTitle;
        }

        private void btnMasterImpTitle_KeyDown(object sender, KeyEventArgs e)
        {
        }
      
        private  void TaskBarControl_Master_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grid.Children.Clear();
            // Unsubscribing makes the press act once. A fresh delegate for the same method and
            // target compares equal, so the removal succeeds.
            this.MouseLeftButtonDown -= new MouseButtonEventHandler(TaskBarControl_Master_MouseLeftButtonDown);

            if (MaximizedClicked != null)
            {
                MaximizedClicked(masterContentCtrl, e);
                ((Panel)this.Parent).Children.Remove(this);
            }
        }

        /// <summary>
        /// Both transaction constructors subscribe this handler. It passes transactionContentCtrl,
        /// or transactionContentNewCtrl for a tile built from ITransactionPanelNew.
        /// </summary>
        private  void TaskBarControl_Transaction_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grid.Children.Clear();
            this.MouseLeftButtonDown -= new MouseButtonEventHandler(TaskBarControl_Transaction_MouseLeftButtonDown);

            // The null-coalescing picks whichever transaction field the constructor set, since
            // exactly one of them is non-null.
            if (MaximizedClicked != null)
                MaximizedClicked((object)transactionContentCtrl ?? transactionContentNewCtrl, e);

            ((Panel)this.Parent).Children.Remove(this);
        }

        private void TaskBarControl_Report_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grid.Children.Clear();
            // Removed before raising the event, so a press during the subscriber's work cannot
            // restore this tile a second time.
            this.MouseLeftButtonDown -= new MouseButtonEventHandler(TaskBarControl_Report_MouseLeftButtonDown);
            if (MaximizedClicked != null)
            {
                MaximizedClicked(reportContentCtrl, e);
                ((Panel)this.Parent).Children.Remove(this);
            }
        }

        private void TaskBarControl_Tools_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same sequence as the master handler: empty the grid, unsubscribe, then restore and
            // remove only if someone listens.
            grid.Children.Clear();
            this.MouseLeftButtonDown -= new MouseButtonEventHandler(TaskBarControl_Tools_MouseLeftButtonDown);
            if (MaximizedClicked != null)
            {
                MaximizedClicked(toolsContentCtrl, e);
                ((Panel)this.Parent).Children.Remove(this);
            }
        }

        /// <summary>
        /// Only Escape is handled; all other keys pass through untouched.
        /// </summary>
        private void Button_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Climbs the visual tree from the button to its tile. The tile is removed without
                // raising MaximizedClicked, so its panel stays parked in its grid.
                TaskBarControl taskbarControl = DataGridHelper.TryFindParent<TaskBarControl>(sender as Button);
                MenuItemHelper._mainWinPanel.MinimizeContainer.Children.Remove(taskbarControl);
                if (MenuItemHelper._mainWinPanel.MinimizeContainer.Children.Count > 0)
                {
                    // The foreach casts every child to TaskBarControl, so the minimize container
                    // must hold only tiles.
                    foreach (TaskBarControl tcontrol in MenuItemHelper._mainWinPanel.MinimizeContainer.Children)
                    {

                        int count = tcontrol.grid.Children.Count;
                        if (tcontrol != null)
                        {
                            // Tiles whose grid was emptied by a restore are skipped. The first
                            // tile still holding a panel gets focus on its first Button, and the
                            // loop stops there even if no Button is found. For tiles A (empty
                            // grid), B (holding a panel) and C, B's button gets focus and C is
                            // never examined.
                            if (count > 0)
                            {
                                Button clr = DataGridHelper.GetVisualChild<Button>(tcontrol);
                                if (clr != null)
                                {
                                    clr.Focus();
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
