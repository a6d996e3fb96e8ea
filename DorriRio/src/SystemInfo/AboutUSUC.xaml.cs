using System.Windows.Controls;

namespace DorriRio.SystemInfo
{
    /// <summary>
    /// Interaction logic for AboutUSUC.xaml
    /// </summary>
    public partial class AboutUSUC : UserControl
    {
        public AboutUSUC()
        {
            InitializeComponent();

            System.Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            System.Reflection.Assembly MyAssembly = GetType().Assembly;

            // Gets all description attributes defined on the assembly
            object[] attributes = MyAssembly.GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false);
            string databse = string.Empty;

            // If the 'AssemblyDescriptionAttribute' is found, use it
            if (attributes.Length == 1)
                databse = ((System.Reflection.AssemblyDescriptionAttribute)attributes[0]).Description;

            // The existing label text ("No") stays as a prefix, so the result reads like "No 4.62"
            // followed by padding and the assembly description.
            lblReleaseNo.Content = lblReleaseNo.Content?.ToString() + " " + version.Major.ToString() + "." + version.Minor.ToString() + "                     " + databse;
        }
    }
}
