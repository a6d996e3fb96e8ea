/*
 * Offers the same public methods as MainViewsHelper but uses no panel library: GetMainScreenPanel
 * returns a new bare UIElement and ignores its window and code arguments, and ShortcutKeyProcess
 * accepts the same key names.
 */
namespace FUSIL {

    public class ViewsHelper
    {
        public System.Windows.UIElement GetMainScreenPanel(System.Windows.Window win, string sysCode)
        {
            return new System.Windows.UIElement();
        }

        void AssignUserShortcutScreen(string key)
        {
            
        }

        public void ShortcutKeyProcess(string key)
        {
            // Only F3, F5 through F9, F11 and F12 reach AssignUserShortcutScreen, each with its
            // own key name. Any other string, such as "f3" or "F4", is ignored, and a null key
            // falls through without error.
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
