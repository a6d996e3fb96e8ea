/*
 * Builds a keyboard input dialog whose visible panel is chosen by three flags: a text box, a combo
 * box listing CommonMstData items, or a combo box listing MstType items, each given the same label
 * text. The constructor collapses the panels of the other modes, wraps the control in a
 * CustomWindow with Ok and Cancel, and routes Ok through btnOk_Click. When the control loads, the
 * visible input is bound to the on-screen keyboard and focused.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TalleTor.Constants;
using GarlaRex.ControlFactory;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for GetSMSStatusUC.xaml
    /// </summary>
    public partial class GetSMSStatusUC : UserControl
    {
        public KeyboardHeaderData _headerData;
        public CustomWindow cwin;

        /// <summary>
        /// Requested-mode flags; the Loaded handler checks each one and then clears it, so the
        /// keyboard binding happens only once.
        /// </summary>
        bool txtbox;
        bool cmbbox;
        bool mstbox;

        public GetSMSStatusUC(bool txtbx, bool cmbbx, bool mstbx, string label, List<CommonMstData> commonMstDataList, List<MstType> mstTypeList)
        {
            InitializeComponent();

            _headerData = new KeyboardHeaderData();
            wpheader.DataContext = _headerData;

            // The blocks are not exclusive: with txtbx and cmbbx both true, spCombo and spResult
            // both end up collapsed.
            if (txtbx)
            {
                spCombo.Visibility = Visibility.Collapsed;
                spMstType.Visibility = Visibility.Collapsed;

                lblResult.Text = label;
                txtbox = txtbx;
               
            }

            if (cmbbx)
            {
                spResult.Visibility = Visibility.Collapsed;
                spMstType.Visibility = Visibility.Collapsed;

                txtCombo.ItemsSource = commonMstDataList;
                lblCombo.Text = label;
                cmbbox = cmbbx;
            }

            if(mstbx)
            {
                spResult.Visibility = Visibility.Collapsed;
                spCombo.Visibility = Visibility.Collapsed;

               txtMstType.ItemsSource = mstTypeList;
                lblMstType.Text = label;
                mstbox = mstbx;
            }


            cwin = new CustomWindow(this, "Ok", "Cancel", "Keyboard");
            cwin.Width = 750; cwin.Height = 325;

            Loaded += GetSMSStatusUC_Loaded;

            // With this flag set, Ok is handled by btnOk_Click, which sets OKClicked before
            // closing the window.
            cwin.isOkClickEventDisabled = true;
            cwin.btnOk.Click += btnOk_Click;
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            cwin.OKClicked = true;
            cwin.Close();
        }

        void GetSMSStatusUC_Loaded(object sender, RoutedEventArgs e)
        {
            // The panel must be visible and its flag still set, so only the shown input is bound,
            // and only on the first Loaded.
            if (spResult.Visibility == Visibility.Visible && txtbox)
            {
                alPhaKeyBoard.textboxclicked = true;
                alPhaKeyBoard.txtbox = txtResult;
                txtResult.Focus();
                txtbox = false;
            }

            if(spCombo.Visibility == Visibility.Visible && cmbbox)
            {
                alPhaKeyBoard.comboboxclicked = true;
                alPhaKeyBoard.cbbox = txtCombo;
                txtCombo.Focus();
                cmbbox = false;
            }

            if (spMstType.Visibility == Visibility.Visible && mstbox)
            {
                alPhaKeyBoard.msttypeboxclicked = true;
                // Both combo modes share cbbox and differ only in which clicked flag is raised.
                alPhaKeyBoard.cbbox = txtMstType;
                txtMstType.Focus();
                mstbox = false;
            }
        }


    }
}
