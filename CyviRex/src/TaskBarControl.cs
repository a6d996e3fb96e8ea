/*
 * A Border that stands for a minimized panel as a title button on a task bar. The constructor puts
 * the wrapped element into wpanel and shows a title read from the first of five panel interfaces
 * the element implements. A button click or a left mouse press on the border clears wpanel, raises
 * MaximizedClicked with the wrapped element as sender, and removes this control from its parent
 * panel, all only when MaximizedClicked has a subscriber. Escape removes the entry from the main
 * window's MinimizeContainer and focuses the button of the first remaining entry that still holds
 * an element.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Rules;

namespace CyviRex
{
    public class TaskBarControl : Border
    {
        public event EventHandler MaximizedClicked;
        /// <summary>
        /// Holds the wrapped element while minimized; the Escape handler reads its child count to
        /// find entries still holding a panel.
        /// </summary>
        public WrapPanel wpanel = new WrapPanel();

        UIElement _uiELE = null;
        public TaskBarControl(UIElement uiELE)
        {
            _uiELE = uiELE;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(TaskBarControl_Report_MouseLeftButtonDown);

            this.Margin = new Thickness(2);

            // A WPF element can have only one parent panel, so the click handlers clear wpanel
            // before MaximizedClicked lets a subscriber place the element elsewhere.
            wpanel.Children.Add(_uiELE);
            wpanel.Width = 550;

            Button bt = new Button();
            bt.FontSize = 12;
            bt.Margin = new Thickness(2);
            bt.Padding = new Thickness(2, 0, 2, 0);
            bt.Height = 20;

            bt.BorderThickness = new Thickness(1);
            bt.Background = System.Windows.Media.Brushes.Transparent;
            string strBtTitle = GetUIElementTitle(_uiELE);
            bt.Content = strBtTitle;
            bt.ToolTip = strBtTitle;

            bt.Click += new RoutedEventHandler(btreporttitle_Click);
            bt.KeyDown += Button_KeyDown;
            // Only the button becomes the Border's child; wpanel is not put into this control's
            // visual tree here.
            this.Child = bt;
        }

        void btreporttitle_Click(object sender, RoutedEventArgs e)
        {
            wpanel.Children.Clear();
            if (MaximizedClicked != null)
            {
                // Subscribers receive the wrapped element as sender, not this TaskBarControl.
                MaximizedClicked(_uiELE, e);
                if (this.Parent != null && ((Panel)this.Parent).Children.Count > 0)
                    ((Panel)this.Parent).Children.Remove(this);
            }
        }


        void TaskBarControl_Report_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            wpanel.Children.Clear();
            // The handler unsubscribes itself, so a mouse press restores the panel at most once
            // per control.
            this.MouseLeftButtonDown -= new MouseButtonEventHandler(TaskBarControl_Report_MouseLeftButtonDown);
            if (MaximizedClicked != null)
            {
                MaximizedClicked(_uiELE, e);
                ((Panel)this.Parent).Children.Remove(this);
            }
        }

        private void Button_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // The Escape key arrives from the button, so the enclosing task bar entry is found
                // by walking up from it.
                TaskBarControl tbc = (sender as Button).TryFindParent<TaskBarControl>();
                MainWindowPanel mainWindowPanel = new MainWindowPanelHelper().GetMainWindow();
                if (mainWindowPanel != null)
                {
                    mainWindowPanel.MinimizeContainer.Children.Remove(tbc);

                    if (mainWindowPanel.MinimizeContainer.Children.Count > 0)
                    {
                        // Each child of MinimizeContainer is cast to TaskBarControl here.
                        foreach (TaskBarControl item in mainWindowPanel.MinimizeContainer.Children)
                        {
                            int itemCount = item.wpanel.Children.Count;
                            if (item != null)
                            {
                                if (itemCount > 0)
                                {
                                    Button b1 = DataGridHelper.GetVisualChild<Button>(item);
                                    if (b1 != null)
                                    {
                                        b1.Focus();
                                    }
                                    // The loop stops at the first entry with content, whether or
                                    // not a button was found to focus.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }


        string GetUIElementTitle(UIElement uiELE)
        {
            // Stays empty when the element implements none of the five interfaces.
            string title = string.Empty;

            // Checks run in a fixed order, so an element implementing several of these interfaces
            // takes its title from the first match.
            IReportPanel rpt = uiELE as IReportPanel;
            if (rpt != null)
            {
                title = rpt.TitleLabel.Text;
            }
            else
            {
                ITransactionPanel trans = uiELE as ITransactionPanel;
                if (trans != null)
                {
                    title = trans.TitleLabel.Text;
                }
                else
                {
                    IMasterPanel master = uiELE as IMasterPanel;
                    if (master != null)
                    {
                        title = master.TitleLabel.Text;
                    }
                    else
                    {
                        IToolsPanel tools = uiELE as IToolsPanel;
                        if (tools != null)
                        {
                            title = tools.TitleLabel.Text;
                        }
                        else
                        {
                            ITransactionPanelNew trans1 = uiELE as ITransactionPanelNew;
                            if (trans1 != null)
                            {
                                title = trans1.TitleLabel.Text;
                            }
                        }
                    }
                }
            }

            return title;


        }
    }
}
