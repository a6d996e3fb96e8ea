/*
 * Hosts a narration text box bound to a NarrationData object and, during construction, shows
 * itself inside a 600×495 CustomWindow through ShowDialog. Each constructor runs
 * InitializeComponent and applies its own read-only mode. It then calls ConstructorValues for the
 * binding, label, initial text, focus hook and window call.
 */
#region usingDirective
using System.Windows;
using System.Windows.Controls;
using BrivaVio;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using System.Data.SqlClient;

using System.Windows.Controls.Primitives;
using System.Windows.Markup;
#endregion

namespace GarlaRex.ControlFactory
{
    public partial class NarrationShortCutKeyForBodyUC : UserControl
    {
        public NarrationData _narrationData;
        public CustomWindow win;
        ConfigurationHelper ch;
        ListHelper lh;
        DataConnHelper dch;
        #region constructors
        public NarrationShortCutKeyForBodyUC(string data,string labelTxt)
        {
            InitializeComponent();
            ConstructorValues(data, labelTxt);
        }

        /// <summary>
        /// The bool is not read; this overload disables the whole control, so the text can't be
        /// focused or edited.
        /// </summary>
        public NarrationShortCutKeyForBodyUC(string data,string labelTxt,bool isreadOnly)
        {
            InitializeComponent();
            SetReadOnly();
            ConstructorValues(data, labelTxt);

        }
        /// <summary>
        /// The int is not read; the text box becomes read-only with wrapping while the control
        /// stays enabled, so the text can still be selected and scrolled.
        /// </summary>
        public NarrationShortCutKeyForBodyUC(string data, string labelTxt, int isreadOnly)
        {
            InitializeComponent();
            txtNarration1.IsReadOnly = true;
            txtNarration1.TextWrapping = TextWrapping.Wrap;
            ConstructorValues(data, labelTxt);
        }

        #endregion constructors

        private void ConstructorValues(string data, string labelTxt)
        {

            _narrationData = new NarrationData();
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            dch = new DataConnHelper();
            this.wpNarrationWindow.DataContext = _narrationData;
            this.lblNarration1.Text = labelTxt;
            SetNarration(data);
            // Hooked before the dialog opens, so the text box receives focus once the control has
            // loaded inside it.
            this.Loaded += new System.Windows.RoutedEventHandler(NarrationShortCutKeyForBodyUC_Loaded);
            WindowCallingProcess();
        }

        private void NarrationShortCutKeyForBodyUC_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.txtNarration1.Focus();
        }

        private void SetNarration(string data)
        {
            // Null or empty data becomes string.Empty, so Narration1 is never left null.
            if(!string.IsNullOrEmpty(data))
            {
                this._narrationData.Narration1 = data;
            }
            else
            {
                this._narrationData.Narration1 = string.Empty;
            }
        }
        private void SetReadOnly()
        {
            this.IsEnabled = false;
        }
        private void WindowCallingProcess()
        {
            win = new CustomWindow(this, "Ok", "Cancel", "NotePad");
            win.Height = 495;
            win.Width = 600;
            win.ShowDialog();

        }

    }
}
