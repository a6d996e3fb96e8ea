/*
 * Wires behaviour onto template-built controls, forwards navigation to the view model, deletes
 * production records and checks the header fields before a document is saved. Each Attach method
 * subscribes this control's handlers to one menu item or combo box. Delete hands the misc grid and
 * main grid to a generic Delete and supplies a callback that creates POEntity once, stamps it with
 * the transaction code, then adds and submits each change. ValidateMain runs every header check
 * and gathers all failures into one message instead of stopping at the first.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using PrivoLia;
using Newtonsoft.Json;
using PrivoLia.ProductionModels;
using FenlaTra;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Rules;
using System.Windows.Threading;
using DevExpress.Data.Filtering;
using System.Net.Http.Headers;
using Microsoft.Office.Interop.Excel;
using GarlaRex;

namespace RalbeFen.Production
{
    /// <summary>
    /// Interaction logic for MaterialReceiptsAgainstProductionOrderUC.xaml
    /// </summary>
    public partial class MaterialReceiptsAgainstProductionOrderUC : System.Windows.Controls.UserControl, ITransaction
    {

        /// <summary>
        /// Static, so one value is shared by every instance of this control rather than held per
        /// instance.
        /// </summary>
        static string _tcode;
        static string path;


        #region Events

        void _viewModel_NavigateOnStartEvent(object sender, EventArgs e)
        {
            
        }

        public void Navigate(string destination)
        {
            // Navigation is handled entirely by the view model; this control only passes the
            // destination string through.
            _viewModel.Navigate(destination);
        }



        #endregion

        #region Template events

        private void AttachDeleteMenuItem(ControlFactory.CustomMenuItem item)
        {
            item.Click += miDelete_Click;
        }

        /// <summary>
        /// Handlers are added with +=, so calling an Attach method twice on the same control
        /// subscribes twice and each handler then runs twice per event.
        /// </summary>
        private void AttachBOMGradeCombo(ControlFactory.ProductComboBox combo)
        {
            combo.Loaded += comboMIGrade_Loaded;
            combo.PreviewTextInput += comboBOMGrade_PreviewTextInput;
            combo.PreviewKeyDown += comboBOMGrade_PreviewKeyDown;
        }

        private void AttachProductsGroupCombo(ControlFactory.ProductComboBox combo)
        {
            combo.Loaded += comboProductsGroup_Loaded;
            combo.PreviewTextInput += comboProductsGroup_PreviewTextInput;
            combo.SelectionChanged += comboProductsGroup_SelectionChanged;
            combo.PreviewKeyDown += comboProductsGroup_PreviewKeyDown;
        }

        private void AttachProductCombo(System.Windows.Controls.ComboBox combo)
        {
            combo.Loaded += comboProduct_Loaded;
            combo.PreviewTextInput += comboProduct_PreviewTextInput;
            combo.KeyUp += comboProduct_KeyUp;
            combo.SelectionChanged += comboProduct_SelectionChanged;
            combo.PreviewKeyDown += comboProduct_PreviewKeyDown;
        }

        private void AttachGradeCombo(ControlFactory.ProductComboBox combo)
        {
            combo.Loaded += comboGrade_Loaded;
        }

        private void AttachDelete5MenuItem(ControlFactory.CustomMenuItem item)
        {
            item.Click += miDelete5_Click;
        }

        private void AttachProduct5Combo(ControlFactory.ProductComboBox combo)
        {
            combo.Loaded += comboProduct5_Loaded;
            combo.PreviewTextInput += comboProduct5_PreviewTextInput;
            combo.KeyDown += comboProduct5_KeyDown;
            combo.PreviewKeyDown += comboProduct5_PreviewKeyDown;
        }

        private void AttachDelete6MenuItem(ControlFactory.CustomMenuItem item)
        {
            item.Click += miDelete6_Click;
        }

        private void AttachProduct6Combo(ControlFactory.ProductComboBox combo)
        {
            combo.Loaded += comboProduct6_Loaded;
            combo.PreviewTextInput += comboProduct6_PreviewTextInput;
            combo.KeyDown += comboProduct5_KeyDown;
            combo.PreviewKeyDown += comboProduct5_PreviewKeyDown;
        }

        #endregion

        #region BOM

        /// <summary>
        /// The callback keeps one POEntity across calls: it is created and given the transaction
        /// code only while still null, and later calls reuse it. Each call adds the pair it
        /// receives and submits straight away, so every change is saved one at a time rather than
        /// in a single batch.
        /// </summary>
        public bool Delete(string productionDocEntry = null) => Delete<ProductionProductionParameterData, ProductionProductionBodyData>(miscGT, grid, productionDocEntry, (d, f) =>
        {
            if (POEntity == null)
            {
                POEntity = ControlFactory.CreatePurchaseOrder();
                POEntity.TransactionCode = tcode;
            }

            POEntity.Add(d, f);
            POEntity.SubmitChanges();
        });

        #endregion



        #region Validations

        /// <summary>
        /// Both null and empty strings fail these checks, while a value of only spaces passes. For
        /// example, a missing Ledger plus an empty Description yields two lines, each starting with
        /// a newline and an arrow, in the order the checks appear.
        /// </summary>
        private string ValidateMain()
        {
            var msg = "";


            if (_viewModel.Ledger == null)
                msg += "\n → Validation failed for Ledger - MiscIssue/Receipt Ledger must be selected.";

            if (string.IsNullOrEmpty(_viewModel.MainParameter.StockTransferSeries))
                msg += "\n → Validation failed for Series - stock transfer document series must be selected.";

            if (string.IsNullOrEmpty(_viewModel.MainParameter.ReferenceNo))
                msg += "\n → Validation failed for Number - stock transfer document number must be entered.";

            if (string.IsNullOrEmpty(_viewModel.MainParameter.ProductionOrderNo))
                msg += "\n → Validation failed for Prod.Order - production order must be selected.";
            
            if (string.IsNullOrEmpty(_viewModel.MainParameter.Description))
                msg += "\n → Validation failed for Description - detail text message must be entered as description of a production order.";

            if (string.IsNullOrEmpty(_viewModel.MainParameter.IssueFromLocation))
                msg += "\n → Validation failed for Issue from - the ware house from which the stock transfer has been issued must be selected.";

            if (string.IsNullOrEmpty(_viewModel.MainParameter.ReceiveToLocation))
                msg += "\n → Validation failed for Receive to - the ware house to which the stock transfer has been issued must be selected.";



            // Callers must compare against the literal "Success"; any other result is the
            // accumulated list of failures ready to show.
            return msg == "" ? "Success" : msg;
        }



        #endregion
    }
}
