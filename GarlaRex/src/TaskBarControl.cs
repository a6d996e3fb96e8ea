/*
 * Builds the small title buttons that stand in for minimized windows. Each constructor stores one
 * content control, parks it in the public grid and shows a transparent button carrying the
 * content's title. A click on the button, or a left mouse press on the border, empties the grid
 * and raises MaximizedClicked with the stored content as sender, so a subscriber can restore it;
 * the entry is then removed from its parent panel. Escape on the button removes the entry from the
 * main panel's MinimizeContainer and moves focus to the first remaining entry that still holds
 * content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using TalleTor.Rules;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;

namespace GarlaRex
{
    public class TaskBarControl : Border
    {
        /// <summary>
        /// The constructor used decides which one of these five fields is set; the matching click
        /// and mouse handlers read only that field.
        /// </summary>
        private IMasterPanel masterContentCtrl = null;
        private ITransactionPanel transactionContentCtrl = null;
        private ITransactionPanelNew transactionContentNewCtrl = null;
        private IReportPanel reportContentCtrl = null;
        private IToolsPanel toolsContentCtrl = null;

        /// <summary>
        /// Keeps the content control parented while its window is minimized. Handlers clear it
        /// before raising MaximizedClicked, because a WPF element can have only one parent and the
        /// subscriber re-parents the content. The Escape handler also reads its child count to find
        /// entries that still hold content.
        /// </summary>
        public Grid grid = new Grid();

        /// <summary>
        /// Raised with the content control as sender, not this control, so subscribers cast sender
        /// to the panel type.
        /// </summary>
        public event EventHandler MaximizedClicked;

        public TaskBarControl(IMasterPanel masterContent)
        {
            masterContentCtrl = masterContent;
            MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Master_MouseLeftButtonDown);
            Margin = new Thickness(2);
            // The content is cast to MasterWindow, so any other IMasterPanel implementation throws
            // InvalidCastException here.
            grid.Children.Add((MasterWindow)masterContentCtrl);
            grid.Width = 550;
            var button = new Button();
            button.FontSize = 12;
            button.Margin = new Thickness(2);
            button.Padding = new Thickness(2, 0, 2, 0);
            button.Height = 20;
            button.BorderThickness = new Thickness(0);
            button.Background = Brushes.Transparent;
            button.Content = masterContent.TitleLabel.Text;
            button.Click += btMastertitle_Click;
            button.KeyDown += Button_KeyDown;
            this.Child = button;
           
        }

        /// <summary>
        /// The grid is cleared even with no subscriber; in that case the entry stays in its parent
        /// with an empty grid.
        /// </summary>
        private void btMastertitle_Click(object sender, RoutedEventArgs e)
        {
            grid.Children.Clear();
            if (MaximizedClicked != null)
            {
                MaximizedClicked(masterContentCtrl, e);
                ((Panel)this.Parent).Children.Remove(this);
            }
        }

        public TaskBarControl(ITransactionPanel transactionContent)
        {
            transactionContentCtrl = transactionContent;
           
            MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Transaction_MouseLeftButtonDown);
            Margin = new Thickness(2);
            // The content must be a TransactionWindow, or the cast throws.
            grid.Children.Add((TransactionWindow)transactionContentCtrl);
            grid.Width = 550;
            var button = new Button();
            button.FontSize = 12;
            button.Margin = new Thickness(2);
            button.Padding = new Thickness(2, 0, 2, 0);
            button.Height = 20;
            button.BorderThickness = new Thickness(0);
            button.Background = Brushes.Transparent;
            button.Content = transactionContent.TitleLabel.Text;
            button.Click += tbtitle_Click;
            button.KeyDown += Button_KeyDown;
            this.Child = button;
        }

        /// <summary>
        /// The content must be a TransactionWindowNewUC. This overload shares the transaction mouse
        /// handler, which picks whichever transaction field is set.
        /// </summary>
        public TaskBarControl(ITransactionPanelNew transactionContent)
        {
            transactionContentNewCtrl = transactionContent;

            MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Transaction_MouseLeftButtonDown);
            Margin = new Thickness(2);
            grid.Children.Add((TransactionWindowNewUC)transactionContentNewCtrl);
            grid.Width = 550;
            var button = new Button();
            button.FontSize = 12;
            button.Margin = new Thickness(2);
            button.Padding = new Thickness(2, 0, 2, 0);
            button.Height = 20;
            button.BorderThickness = new Thickness(0);
            button.Background = Brushes.Transparent;
            button.Content = transactionContent.TitleLabel.Text;
            button.Click += transtitle_Click;
            button.KeyDown += Button_KeyDown;
            this.Child = button;
        }

        /// <summary>
        /// Unlike the master, report and tools title handlers, this one removes the entry from its
        /// parent even without a subscriber. The cast of Parent throws if the control does not sit
        /// inside a Panel.
        /// </summary>
        private void transtitle_Click(object sender, RoutedEventArgs e)
        {
            grid.Children.Clear();
            if (MaximizedClicked != null)
                MaximizedClicked(transactionContentNewCtrl, e);
            ((Panel)this.Parent).Children.Remove(this);
        }
        /// <summary>
        /// Same flow as transtitle_Click, but for the older transaction content.
        /// </summary>
        private void tbtitle_Click(object sender, RoutedEventArgs e)
        {
            grid.Children.Clear();
            if (MaximizedClicked != null)
                MaximizedClicked(transactionContentCtrl, e);
            ((Panel)this.Parent).Children.Remove(this);
        }
        
        /// <summary>
        /// The bool only selects this overload, which expects a ReportWithSMSWindowUC instead of a
        /// ReportWindow; both report overloads share the same handlers.
        /// </summary>
        public TaskBarControl(IReportPanel reportContent, bool yes)
        {
            reportContentCtrl = reportContent;
            MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Report_MouseLeftButtonDown);
            Margin = new Thickness(2);

            grid.Children.Add((ReportWithSMSWindowUC)reportContentCtrl);
            grid.Width = 550;
            var button = new Button();
            button.FontSize = 12;
            button.Margin = new Thickness(2);
            button.Padding = new Thickness(2, 0, 2, 0);
            button.Height = 20;
            button.BorderThickness = new Thickness(0);
            button.Background = Brushes.Transparent;
            button.Content = reportContent.TitleLabel.Text;
            button.Click += btreporttitle_Click;
            button.KeyDown += Button_KeyDown;

            this.Child = button;
        }

        public TaskBarControl(IReportPanel reportContent)
        {
            reportContentCtrl = reportContent;
            MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Report_MouseLeftButtonDown);
            Margin = new Thickness(2);
            grid.Children.Add((ReportWindow)reportContentCtrl);
            grid.Width = 550;
            var button = new Button();
            button.FontSize = 12;
            button.Margin = new Thickness(2);
            button.Padding = new Thickness(2, 0, 2, 0);
            button.Height = 20;
            button.BorderThickness = new Thickness(0);
            button.Background = Brushes.Transparent;
            button.Content = reportContent.TitleLabel.Text;
            button.Click += btreporttitle_Click;
            button.KeyDown += Button_KeyDown;
           
            this.Child = button;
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

        public TaskBarControl(IToolsPanel toolsContent)
        {
            toolsContentCtrl = toolsContent;
            MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Tools_MouseLeftButtonDown);
            Margin = new Thickness(2);
            grid.Children.Add((ToolsWindow)toolsContentCtrl);
            grid.Width = 550;
            Button button = new Button();
            button.FontSize = 12;
            button.Margin = new Thickness(2);
            button.BorderThickness = new Thickness(0);
            button.Padding = new Thickness(2, 0, 2, 0);
            button.Height = 20;
            button.Background = Brushes.Transparent;
            button.Content = toolsContent.TitleLabel.Text;
            button.Click += btnToolTitle_Click;
            button.KeyDown += Button_KeyDown;
            this.Child = button;
           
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
        /// The bool selects the import variant. The content is cast to ImportWindow but stored in
        /// masterContentCtrl, so it restores through the master handlers.
        /// </summary>
        public TaskBarControl(IMasterPanel masterContent, bool import)
        {
            masterContentCtrl = masterContent;
            MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Master_MouseLeftButtonDown);
            Margin = new Thickness(2);
            grid.Children.Add((ImportWindow)masterContentCtrl);
            grid.Width = 550;
            var button = new Button();
            button.FontSize = 12;
            button.Margin = new Thickness(2);
            button.BorderThickness = new Thickness(0);
            button.Padding = new Thickness(2, 0, 2, 0);
            button.Height = 20;
            button.Background = Brushes.Transparent;
            button.Content = masterContent.TitleLabel.Text;
            button.Click += btMastertitle_Click;
            button.KeyDown += Button_KeyDown;
            this.Child = button;
           
        }

        private void btnMasterImpTitle_KeyDown(object sender, KeyEventArgs e)
        {
            
        }

        /// <summary>
        /// The handler removes its own subscription first, so the restore runs at most once through
        /// this path. Without a subscriber the grid is still emptied and the entry stays in place.
        /// </summary>
        private void TaskBarControl_Master_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grid.Children.Clear();
           
            MouseLeftButtonDown -= TaskBarControl_Master_MouseLeftButtonDown;
            if (MaximizedClicked != null)
            {
                MaximizedClicked(masterContentCtrl,e);
                ((Panel)this.Parent).Children.Remove(this);
            }
        }

        private void TaskBarControl_Transaction_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grid.Children.Clear();
           
            MouseLeftButtonDown -= TaskBarControl_Transaction_MouseLeftButtonDown;
            // Passes the older transaction content when it is set, otherwise the newer one.
            if (MaximizedClicked != null)
                MaximizedClicked(transactionContentCtrl != null ? (object)transactionContentCtrl : transactionContentNewCtrl, e);
            ((Panel)this.Parent).Children.Remove(this);
        }

        /// <summary>
        /// Report counterpart of the master mouse handler; it removes its subscription and restores
        /// once.
        /// </summary>
        private void TaskBarControl_Report_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grid.Children.Clear();
           
            MouseLeftButtonDown -= TaskBarControl_Report_MouseLeftButtonDown;
            if (MaximizedClicked != null)
            {
                MaximizedClicked(reportContentCtrl, e);
                ((Panel)this.Parent).Children.Remove(this);
            }
        }

        /// <summary>
        /// Tools counterpart of the master mouse handler, with the same single-use subscription.
        /// </summary>
        private void TaskBarControl_Tools_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grid.Children.Clear();
          
            MouseLeftButtonDown -= TaskBarControl_Tools_MouseLeftButtonDown;
            if (MaximizedClicked != null)
            {
                MaximizedClicked(toolsContentCtrl, e);
                ((Panel)this.Parent).Children.Remove(this);
            }
        }

        /// <summary>
        /// Escape finds the TaskBarControl around the pressed button and removes it from the main
        /// panel's MinimizeContainer without raising MaximizedClicked, so its content stays only in
        /// that entry's grid. If GetMainWindow returns null, nothing is removed or focused.
        /// </summary>
        private void Button_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                TaskBarControl ctrl = DataGridHelper.TryFindParent<TaskBarControl>(sender as Button);
                MainWindowPanelHelper mpHelper = new MainWindowPanelHelper();
                MainWindowPanel mp = mpHelper.GetMainWindow();
                if (mp != null)
                {
                    mp.MinimizeContainer.Children.Remove(ctrl);
                    if (mp.MinimizeContainer.Children.Count > 0)
                    {
                        // foreach casts every child to TaskBarControl, so any other child type in
                        // the container throws InvalidCastException.
                        foreach (TaskBarControl item in mp.MinimizeContainer.Children)
                        {
                            int count = item.grid.Children.Count;
                            if (item != null)
                            {
                                // Entries whose grid is already empty are skipped.
                                if (count > 0)
                                {
                                    Button button = DataGridHelper.GetVisualChild<Button>(item);
                                    if (button != null)
                                    {
                                        button.Focus();
                                    }
                                    // break sits inside the count check, so the search stops at
                                    // the first entry holding content even when no Button is found
                                    // in it.
                                    break;
                                }
                            }
                        }
                    }
                }   
            }
        }
    }
}
