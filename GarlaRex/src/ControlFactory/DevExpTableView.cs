using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;

namespace GarlaRex.ControlFactory
{
   public class DevExpTableView : TableView
    {
       #region************************************Event Handler Properties************************************

        /// <summary>
        /// Signature of the handler raised when a grid column editor is hidden, carrying the editor
        /// event arguments.
        /// </summary>
        public delegate void GridColumnEditorEventHandler(object sender, EditorEventArgs e);

        /// <summary>
        /// An instance of the GridColumnLostKeyBoardFocusEvent handler
        /// </summary>
        public event GridColumnEditorEventHandler GridColumnLostKeyBoardFocusEvent;
       #endregion

       #region************************************Constructors************************************

        /// <summary>
        /// Hooks the HiddenEditor event of the view
        /// </summary>
        public DevExpTableView()
            : base()
        {
            //Adding event handlers to the class
            this.HiddenEditor += new EditorEventHandler(DevExpTableView_HiddenEditor);
        }
        #endregion************************************Constructors************************************

        #region************************************Event Handlers************************************

        /// <summary>
        /// DevExpTableView_HiddenEditor is an event handler that gets triggered when an editor(Control) is hidden
        /// which means its losing its focus
        /// Basically it helps to determine if an editor has moved its foxus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DevExpTableView_HiddenEditor(object sender, EditorEventArgs e)
        {
            // Hiding an editor is treated as its column losing keyboard focus; subscribers get the
            // original sender and arguments unchanged.
            if (sender != null)
            {
               
                // With no subscribers the hidden-editor notification is dropped without error.
                if (GridColumnLostKeyBoardFocusEvent != null)
                    GridColumnLostKeyBoardFocusEvent(sender, e);
            }
        }
        #endregion
    }
}
