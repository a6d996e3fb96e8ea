using System.Windows;

namespace RalbeFen.Helpers
{
    public static class LandevelTools
    {
        // Text of a message key: the application resource of that key when one is loaded, else the key itself.
        public static string TranslateSync(string key, bool undoEdit = false)
        {
            string text = Application.Current != null ? Application.Current.TryFindResource(key) as string : null;
            return string.IsNullOrEmpty(text) ? key : text;
        }
    }
}
