/*
 * Builds the main window's content and routes function-key names to user shortcut handling, each
 * time through a fresh CyviRex.MainScreenPanel. MainWindow calls GetMainScreenPanel once during
 * construction and ShortcutKeyProcess on every key press, and no state is kept between calls.
 */
using System.Windows;

namespace FUSIL
{
    public class MainViewsHelper
    {
        public UIElement GetMainScreenPanel(Window win,  string sysCode)
        {
            // The panel object is not stored, so the shortcut path below works on its own separate
            // instance.
            CyviRex.MainScreenPanel mpanel = new CyviRex.MainScreenPanel();
            return mpanel.SetMainWindowPanel(win, sysCode, true);
        }

        void AssignUserShortcutScreen(string key)
        {
            CyviRex.MainScreenPanel mpanel = new CyviRex.MainScreenPanel();
            mpanel.FCharUserShortcuts(key);
        }

        public void ShortcutKeyProcess(string key)
        {
            // Matching is exact and case-sensitive, and every listed key forwards its own name
            // unchanged; F1, F2, F4, F10 and any other string do nothing.
            switch (key)
            {
                case "F3":
                    AssignUserShortcutScreen(key);
                    break;
                case "F5":
                    AssignUserShortcutScreen(key);
                    break;
                case "F6":
                    AssignUserShortcutScreen(key);
                    break;
                case "F7":
                    AssignUserShortcutScreen(key);
                    break;
                case "F8":
                    AssignUserShortcutScreen(key);
                    break;
                case "F9":
                    AssignUserShortcutScreen(key);
                    break;
                case "F11":
                    AssignUserShortcutScreen(key);
                    break;
                case "F12":
                    AssignUserShortcutScreen(key);
                    break;
            }
        }
    }
}
