using System.Windows;
using System.Windows.Markup;

namespace GarlaRex
{
    /// <summary>
    /// Loads a style dictionary that ships in this assembly (Styles/, embedded under its file
    /// name). Each call reads it anew, so the elements it holds can be added to a panel each time.
    /// </summary>
    public class MainWindowStylesHelper
    {
        public ResourceDictionary GetGridPathStyleFromResourcesUsingFileName(string fileName)
        {
            using (var stream = typeof(MainWindowStylesHelper).Assembly.GetManifestResourceStream(fileName))
            {
                return (ResourceDictionary)XamlReader.Load(stream);
            }
        }
    }
}
