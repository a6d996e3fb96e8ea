using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Xml.Linq;

using PrivoLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using GarlaRex;
using TalleTor;
using GarlaRex.ControlFactory;
using System.Windows.Input;
using TalleTor.Rules;
using RalbeFen.Transactions;
using TalleTor.LandevelEnums;
using System.Collections.ObjectModel;
using ValdaVio;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPosUC.xaml
    /// </summary>
    public partial class AccountingPosUC : UserControl, ITransaction
    {
        /// <summary>
        /// Enables or disables the Scheme and NA cells of row i together: a true
        /// schemeProductsAvailable disables both, false enables both. If a container still cannot
        /// be found after one retry, the row is left unchanged.
        /// </summary>
        private void SetSchemeComboBoxToNonEditableForOriginalProduct(int i, bool schemeProductsAvailable)
        {
            // ContainerFromIndex returns null for rows whose container has not been generated,
            // such as rows outside the realized range of a virtualizing grid.
            var row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
            if (row == null)
            {
                // A layout pass followed by a scroll to the item makes the grid generate the row,
                // so the second lookup can succeed; it is tried only once.
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[i]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
            }

            if (row != null)
            {
                // The cell containers live under the row's DataGridCellsPresenter, which exists
                // only once the row template is applied, hence the second layout and scroll.
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
                if (presenter == null)
                {
                    dgBody.UpdateLayout();
                    dgBody.ScrollIntoView(i, dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(row);
                }
                if (presenter != null)
                {
                    // Column positions are found from the column objects themselves, so moving
                    // these columns in the grid does not change which cells are toggled.
                    var schemeCellIndex = dgBody.Columns.IndexOf(dgScheme);
                    var naCellIndex = dgBody.Columns.IndexOf(dgtcNA);
                    var schemeCell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(schemeCellIndex);
                    var chbxNACell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(naCellIndex);
                    if (schemeCell != null)
                    {
                        // Disabling the cell also disables the editing controls inside it, so the
                        // user cannot open the combo or tick the box.
                        if (schemeProductsAvailable)
                            schemeCell.IsEnabled = false;
                        else
                            schemeCell.IsEnabled = true;
                    }
                    if (chbxNACell != null)
                    {
                        if (schemeProductsAvailable)
                            chbxNACell.IsEnabled = false;
                        else
                            chbxNACell.IsEnabled = true;
                    }

                }
            }
        }

        /// <summary>
        /// Disables row i. It looks for a DataGridRowsPresenter below the row; when none is found
        /// the row itself is disabled, and when one is found its child at index i is disabled
        /// instead.
        /// </summary>
        public void SetSchemeProductsInBodyToNonEditableMode(int i)
        {
            var row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
            if (row == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[i]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
            }

            if (row != null)
            {
                DataGridRowsPresenter presenter = GetVisualChild<DataGridRowsPresenter>(row);
                if (presenter == null)
                {
                    dgBody.UpdateLayout();
                    dgBody.ScrollIntoView(i, dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridRowsPresenter>(row);
                }
                if (presenter == null)
                {
                    // Row is already known to be non-null at this point, so this branch disables
                    // the row container found above.
                    DataGridRow recievedRow = (DataGridRow)row;
                    if (recievedRow != null)
                    {
                        recievedRow.IsEnabled = false;
                    }
                }
                if (presenter != null)
                {
                    // The count check keeps i within the presenter's children; for a larger i
                    // nothing is disabled.
                    if (presenter.Children != null && presenter.Children.Count > (i))
                    {
                        DataGridRow changeRow = presenter.Children[i] as DataGridRow;
                        if (changeRow != null)
                        {
                            changeRow.IsEnabled = false;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Depth-first search of the visual tree: children are visited in order, each is returned
        /// if it is a T, otherwise its own subtree is searched first. For children A (not a T but
        /// containing a T) and B (a T), the T inside A is returned. The result is null when nothing
        /// matches.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                // The as-cast gives null for a non-T child, which triggers the recursive search of
                // that child's descendants.
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                // Stopping at the first match gives earlier siblings' subtrees priority over later
                // siblings.
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Disables the scheme button when the row's NA flag holds the string "1", matching the NA
        /// checkbox state.
        /// </summary>
        private void btnScheme_Loaded(object sender, RoutedEventArgs e)
        {
            var currentButton = sender as Button;
            var currentBodyData = currentButton.DataContext as AccountingPOSBodyData;
            if (currentButton != null)
            {
                if (currentBodyData.NA == "1")
                {
                    currentButton.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// When the scheme combo loads, it is focused, filled with the schemes valid for its row,
        /// and set to the row's current scheme. Index 0 is used when the row has no scheme, when
        /// its Id is 0 or less, or when the Id is not in the list.
        /// </summary>
        private void comboScheme_Loaded(object sender, RoutedEventArgs e)
        {
            var currentCombo = sender as ComboBox;
            if (currentCombo != null)
            {
                currentCombo.Focus();
                var currentBodyData = currentCombo.DataContext as AccountingPOSBodyData;

                if (currentBodyData != null)
                {
                    // The list is fetched again on every load, so it follows the current header
                    // date and branch.
                    var schemeList = GetValidSchemesList(currentBodyData);
                    int selectedIndex = 0;

                    if (currentBodyData.Scheme != null && currentBodyData.Scheme.Id > 0)
                    {
                        // Matching is by Id rather than by reference because the list holds new
                        // objects built from XML; the first match gives the index.
                        List<CommonMstData> selectableSchemeslst = schemeList.Where(x => x.Id.Equals(currentBodyData.Scheme.Id)).ToList();
                        if (selectableSchemeslst != null && selectableSchemeslst.Count > 0)
                        {
                            selectedIndex = schemeList.IndexOf(selectableSchemeslst[0]);
                        }
                    }
                    else
                        selectedIndex = 0;

                    // SelectedIndex is set only when the list has items, so an empty list leaves
                    // the combo with no selection.
                    currentCombo.ItemsSource = schemeList;

                    if (currentCombo.HasItems)
                    {
                        currentCombo.SelectedIndex = selectedIndex;
                    }
                }
            }
            
        }

        /// <summary>
        /// Returns the schemes that apply to the row's product. The request carries only the header
        /// date and branch, and the database result's child elements are each passed to
        /// ProductBasedSchemeList. The list is empty when the row has no product, a product Id of 0
        /// or less, or an empty result.
        /// </summary>
        private List<CommonMstData> GetValidSchemesList(AccountingPOSBodyData data)
        {
            List<CommonMstData> schemeList = new List<CommonMstData>();

            if (data.Product != null && data.Product.Id > 0)
            {
                // The request has the shape Scheme > SchemeData with Date and BranchId attributes;
                // the product is not sent, so all product filtering happens client side.
                XElement xele = new XElement
                    ("Scheme",
                       new XElement
                        ("SchemeData",
                         new XAttribute("Date", _viewModel._headerData.DateAsString),
                         new XAttribute("BranchId", _viewModel._headerData.Branch.Id)
                        ));

                string result = dch.GetResultFromDataBase(SPName.WsItemFilterWithProcessVersion01.ToString(),
                    xele, TransType.Scheme.ToString());

                // XElement.Parse throws on malformed XML, and nothing here catches it, so such an
                // exception reaches the calling Loaded handler.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xroot = XElement.Parse(result);

                    if (xroot != null && xroot.HasElements)
                    {
                        foreach (XElement xele1 in xroot.Elements())
                        {
                            ProductBasedSchemeList(xele1, schemeList, data);
                        }
                    }
                }
            }

            return schemeList;
        }

        /// <summary>
        /// Adds one scheme built from xele when any grandchild's ItemId equals an Id or ParentId
        /// for the row's product (criteria "Product"), its brand ("Product Brand") or its category
        /// ("Product Category"). Any other or missing ApplicableCriteria adds nothing.
        /// </summary>
        private void ProductBasedSchemeList(XElement xele, List<CommonMstData> schemeList, AccountingPOSBodyData data)
        {
            List<XElement> eleList = new List<XElement>();
            // Attributes are fetched for every scheme element, including "Product" criteria where
            // they are not used.
            ItemAttributesData mstProductAttributesData = new MasterPropertiesHelper().GetMstAttributesDataByGivenId(data.Product.Id);

            if (xele.Attribute("ApplicableCriteria") != null && xele.Attribute("ApplicableCriteria").Value == "Product")
            {
                // Comparison is by string, so an ItemId of "4" matches a ParentId of 4 but "04"
                // would not. Every grandchild needs an ItemId attribute, because reading Value on
                // a missing attribute throws.
                eleList = xele.Elements().Elements().Where(x => x.Attribute("ItemId").Value.Equals(data.Product.Id.ToString()) || x.Attribute("ItemId").Value.Equals(data.Product.ParentId.ToString())).ToList();
            }
            else if (xele.Attribute("ApplicableCriteria") != null && xele.Attribute("ApplicableCriteria").Value == "Product Brand")
            {
                eleList = xele.Elements().Elements().Where(x => x.Attribute("ItemId").Value.Equals(mstProductAttributesData.Brand.Id.ToString()) || x.Attribute("ItemId").Value.Equals(mstProductAttributesData.Brand.ParentId.ToString())).ToList();
            }
            else if (xele.Attribute("ApplicableCriteria") != null && xele.Attribute("ApplicableCriteria").Value == "Product Category")
            {
                eleList = xele.Elements().Elements().Where(x => x.Attribute("ItemId").Value.Equals(mstProductAttributesData.Category.Id.ToString()) || x.Attribute("ItemId").Value.Equals(mstProductAttributesData.Category.ParentId.ToString())).ToList();
            }

            // A scheme is added at most once per element, however many grandchildren match.
            if (eleList != null && eleList.Count > 0)
            {
                CommonMstData data1 = new CommonMstData();
                // MstId through GroupId are required: a missing attribute or a non-numeric value
                // throws. RoleId alone is optional.
                data1.Id = Convert.ToInt64(xele.Attribute("MstId").Value);
                data1.Name = xele.Attribute("Name").Value;
                data1.TypeId = Convert.ToInt32(xele.Attribute("TypeId").Value);
                data1.TypeName = xele.Attribute("TypeName").Value;
                data1.Code = xele.Attribute("Code").Value;
                data1.Description = xele.Attribute("Description").Value;
                data1.Inactive = Convert.ToInt32(xele.Attribute("Inactive").Value);
                data1.ParentId = Convert.ToInt64(xele.Attribute("ParentId").Value);
                data1.GroupId = Convert.ToInt32(xele.Attribute("GroupId").Value);

                if (xele.Attribute("RoleId") != null)
                    data1.RoleId = Convert.ToInt32(xele.Attribute("RoleId").Value);

                // data1 is never null here; the effective rule is Id > 0, so an MstId of 0 or less
                // is skipped.
                if (data1 != null && data1.Id > 0)
                {
                    schemeList.Add(data1);
                }
            }
        }

        /// <summary>
        /// Checking NA clears the row's scheme, applicable quantity and scheme discount rate, then
        /// disables the four scheme-related cells of that row.
        /// </summary>
        private void chbxNA_Checked(object sender, RoutedEventArgs e)
        {
            var currentCheck = sender as CheckBox;
            var data = currentCheck.DataContext as AccountingPOSBodyData;
            if (data != null)
            {
                data.Scheme = null;
                data.ApplicableQty = 0;
                data.SchemeDiscRate = 0M;
                SetReadOnlyWhenNAChecked(_viewModel._bodyDataSource, data, dgBody);
            }
        }

        /// <summary>
        /// Unchecking only re-enables the scheme cells; the values cleared when NA was checked stay
        /// cleared until the user picks again.
        /// </summary>
        private void chbxNA_Unchecked(object sender, RoutedEventArgs e)
        {
            var currentCheck = sender as CheckBox;
            var data = currentCheck.DataContext as AccountingPOSBodyData;
            if (data != null)
            {
                SetReadOnlyWhenNAUnChecked(_viewModel._bodyDataSource, data, dgBody);
            }
        }

        private void chbxNA_Loaded(object sender, RoutedEventArgs e)
        {
            var currentCheck = sender as CheckBox;
            currentCheck.Focus();
        }

        /// <summary>
        /// Re-enables the cells whose column header is exactly "Scheme", "Applicable Value", "Shm
        /// Disc Rate" or "Shm Disc". The headers are matched by text, so renaming one in the grid
        /// takes it out of this set.
        /// </summary>
        public void SetReadOnlyWhenNAUnChecked(ObservableCollection<AccountingPOSBodyData> _bodyDataSource,
            AccountingPOSBodyData data, DataGrid dgBody)
        {
            // The row index comes from the item's position in _bodyDataSource, so data must be in
            // that collection, and the grid rows must be in the same order for the right row to be
            // found.
            var row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(_bodyDataSource.IndexOf(data));
            if (row == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[_bodyDataSource.IndexOf(data)]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(_bodyDataSource.IndexOf(data));
            }

            if (row != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
                if (presenter == null)
                {
                    dgBody.ScrollIntoView(_bodyDataSource.IndexOf(data), dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(row);
                }
                if (presenter != null)
                {
                    // The loop visits every column index from 0 to Count - 1 and skips cells that
                    // have no generated container.
                    int ColumnCount = dgBody.Columns.Count();
                    for (int j = 0; j <= ColumnCount - 1; ++j)
                    {
                        var cellInfo = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(j);
                        if (cellInfo != null)
                        {
                            if (cellInfo.Column.Header.Equals("Scheme") ||
                                cellInfo.Column.Header.Equals("Applicable Value") || cellInfo.Column.Header.Equals("Shm Disc Rate") || cellInfo.Column.Header.Equals("Shm Disc"))
                            {
                                cellInfo.IsEnabled = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of SetReadOnlyWhenNAUnChecked: the same four header-matched cells are disabled
        /// instead of enabled.
        /// </summary>
        public void SetReadOnlyWhenNAChecked(ObservableCollection<AccountingPOSBodyData> _bodyDataSource,
            AccountingPOSBodyData data, DataGrid dgBody)
        {
            int selectedIndex = _bodyDataSource.IndexOf(data);

            var row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(_bodyDataSource.IndexOf(data));
            if (row == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[_bodyDataSource.IndexOf(data)]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(_bodyDataSource.IndexOf(data));
            }

            if (row != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
                if (presenter == null)
                {
                    dgBody.ScrollIntoView(_bodyDataSource.IndexOf(data), dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(row);
                }
                if (presenter != null)
                {
                    int ColumnCount = dgBody.Columns.Count();
                    for (int j = 0; j <= ColumnCount - 1; ++j)
                    {
                        var cellInfo = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(j);
                        if (cellInfo != null)
                        {
                            if (cellInfo.Column.Header.Equals("Scheme") ||
                                cellInfo.Column.Header.Equals("Applicable Value") || cellInfo.Column.Header.Equals("Shm Disc Rate") || cellInfo.Column.Header.Equals("Shm Disc"))
                            {
                                cellInfo.IsEnabled = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pressing either Ctrl key in the narration box sets IsShortCtrlKeyDown, which
        /// txtNarration_KeyUp reads.
        /// </summary>
        private void txtNarration_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                {
                    IsShortCtrlKeyDown = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void txtNarration_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (IsShortCtrlKeyDown)
                {
                    if (e.Key == Key.I)
                    {
                        NotePadCallingforKeyUp(sender as TextBox);
                    }
                }
                // The flag is cleared on every key release, so any other key released between Ctrl
                // and I, including Ctrl itself, cancels the shortcut.
                IsShortCtrlKeyDown = false;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }

        }

        /// <summary>
        /// Uses the item of the grid's current cell; an item that is not an AccountingPOSBodyData
        /// becomes null, and NotepadCallingProcess then does nothing.
        /// </summary>
        private void miNotepad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.dgBody.CurrentCell != null)
                {
                    var currentBodyData = this.dgBody.CurrentCell.Item as AccountingPOSBodyData;
                    NotepadCallingProcess(currentBodyData);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        public void NotePadCallingforKeyUp(object sender)
        {
            try
            {
                var currentTextBox = sender as TextBox;
                if (currentTextBox != null)
                {
                    var currentBodyData = currentTextBox.DataContext as AccountingPOSBodyData;

                    NotepadCallingProcess(currentBodyData);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Opens the narration editor seeded with the row's Narration1 and the label "Narration".
        /// The edited text is copied back only when the editor reports OK, otherwise Narration1 is
        /// unchanged.
        /// </summary>
        private void NotepadCallingProcess(AccountingPOSBodyData data)
        {
            try
            {
                if (data != null)
                {
                    NarrationShortCutKeyForBodyUC _Notepad = new NarrationShortCutKeyForBodyUC(data.Narration1, "Narration");
                    if (_Notepad.win.OKClicked)
                    {
                        data.Narration1 = _Notepad._narrationData.Narration1;
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Opens the sales rate dialog with the row's VAT ratios, rates, exchange rates, currency
        /// and previous percentage. It acts only on rows whose product Id is above 0.
        /// </summary>
        private void chbxChangeSaleRate_Click(object sender, RoutedEventArgs e)
        {
            var currentBtn = sender as Button;

            if (currentBtn != null)
            {
                AccountingPOSBodyData bodyData = currentBtn.DataContext as AccountingPOSBodyData;
                if (bodyData != null && bodyData.Product.Id > 0)
                {
                    SalesRateModificationUC childWindow = new SalesRateModificationUC(bodyData.RatioWithVAT, bodyData.RatioWithoutVAT, bodyData.Rate, bodyData.PRate, bodyData.ExchangeRate, bodyData.Currency.Id, bodyData.PrevPerc,bodyData.NewExchangeRate);
                    // ShowDialog blocks until the dialog closes, so OKClicked read afterwards
                    // reflects the user's choice; only then are Rate, PrevPerc and NewExchangeRate
                    // written back.
                    childWindow.cwin.ShowDialog();
                    if (childWindow.cwin.OKClicked)
                    {
                        bodyData.Rate = childWindow._data.SalesRate;
                        bodyData.PrevPerc = childWindow._data.ProfitPerc;
                        bodyData.NewExchangeRate = childWindow._data.NewExchangeRate;
                    }
                }

            }
        }

        /// <summary>
        /// Returns true when the user answers Yes to the repost confirmation, false otherwise.
        /// </summary>
        public bool Reposting()
        {
            if (msh.MessageBox(MessageType.Confirmation, "Do you want to Repost the Transaction", "Yes", "No"))
                return true;
            else
                return false;
       }

        /// <summary>
        /// Sets the row's Disc from the scheme XML. Each scheme's Header entries decide whether it
        /// applies (SelectAll 0 runs ValidationForBranch, any other value applies it). Body entries
        /// for the row's product or its parent then give a quantity threshold and either a
        /// percentage or a fixed amount. The result is added to _viewModel._articlesData.Disc.
        /// </summary>
        private void ApplySchemesAndIncentivesOnDiscNew(AccountingPOSBodyData data)
         {
             //Scheme Calculation
             if (!string.IsNullOrEmpty(schemeIncData))
             {
                 XElement root = XElement.Parse(schemeIncData);
                 if (root != null && root.HasElements)
                 {
                     foreach (XElement ele in root.Elements())
                     {
                         // Both values are reset for each scheme, so one scheme's branch result
                         // does not carry into the next.
                         int filterType = 0;
                         bool result = false;
                         foreach (var xele in ele.Elements().Elements())
                         {
                             if (xele.Name.ToString() == "Header")
                             {
                                 // When a Header has several entries, only the last entry's result
                                 // is kept.
                                 foreach (XElement xele1 in xele.Elements())
                                 {
                                     filterType = Convert.ToInt32(xele1.Attribute("SelectAll").Value);
                                     if (filterType == 0)
                                     {
                                         result = ValidationForBranch(xele1);
                                     }
                                     else
                                     {
                                         result = true;
                                     }
                                 }
                             }
                        
                             else if (xele.Name.ToString() == "Body")
                             {
                                 // A Body processed before any Header of its scheme sees result
                                 // false and is skipped.
                                 if (result)
                                 {
                                     foreach (XElement xele1 in xele.Elements())
                                     {
                                         decimal lqty = 0;

                                         if (xele1.Attribute("ProductId") != null && xele1.Attribute("Qty") != null
                                             && xele1.Attribute("DiscRate") != null && xele1.Attribute("DiscAmount") != null)
                                         {
                                             // Disc is assigned, not added to, so when several
                                             // Body entries match, the last one processed decides
                                             // the final value.
                                             if (data.Product.Id.Equals(Convert.ToInt64(xele1.Attribute("ProductId").Value)) || data.Product.ParentId.Equals(Convert.ToInt64(xele1.Attribute("ProductId").Value)))
                                             {
                                                 lqty = Convert.ToDecimal(xele1.Attribute("Qty").Value);
                                                 // Rows are grouped with data when product, unit,
                                                 // barcode (ignoring case), color, size, rate and
                                                 // discount rate all match. Their quantities are
                                                 // summed, and one is added to the total.
                                                 List<AccountingPOSBodyData> dataList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.Unit.Id.Equals(data.Unit.Id)
                                                         && x.Barcode.ToLower().Equals(data.Barcode.ToLower()) && x.Color.Id.Equals(data.Color.Id) && x.Size.Id.Equals(data.Size.Id)
                                                         && x.Rate.Equals(data.Rate) && x.DiscRate.Equals(data.DiscRate)).ToList();
                                                 decimal qty1 = 0;
                                                 if (dataList != null && dataList.Count > 0)
                                                     qty1 = dataList.Sum(x => x.Qty);
                                                 // Example: matching rows with Qty 2 and 3 and
                                                 // threshold 5 give 1 + 5 = 6, which is at least 5,
                                                 // so the scheme applies. With Qty 2 and 1 the total
                                                 // is 4, and Disc is left unchanged.
                                                 if (1 + qty1 >= lqty)
                                                 {
                                                     decimal enteredqty = 1 + qty1;
                                                     // A DiscRate above zero selects the percentage
                                                     // branch; otherwise the fixed DiscAmount per
                                                     // multiple is used.
                                                     if (Convert.ToDecimal(xele1.Attribute("DiscRate").Value) > 0)
                                                     {
                                                         int multipleCount = 0;
                                                         // The integer part of enteredqty / lqty is taken by
                                                         // splitting the decimal's string on '.', so it
                                                         // counts complete threshold multiples. Example: lqty
                                                         // 3, enteredqty 7 gives "2.333..." and multipleCount
                                                         // 2. The quotient is written in the invariant number
                                                         // format, so '.' is always its decimal point.
                                                         string[] discData = (enteredqty / lqty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                         if (discData != null && discData.Count() > 0)
                                                         {
                                                             // TryParse leaves multipleCount at 0 on failure,
                                                             // which makes the added discount 0.
                                                             Int32.TryParse(discData[0], out multipleCount);
                                                         }

                                                         // Example: threshold 5, entered quantity 6, Rate
                                                         // 100, DiscRate 10 gives multipleCount 1, perQty 5
                                                         // and 5 * 100 * 10 / 100 = 50.00 added to the base
                                                         // Disc.
                                                         decimal perQty = multipleCount * lqty;
                                                         data.Disc = _viewModel._articlesData.Disc + Math.Round((((perQty * data.Rate * Convert.ToDecimal(xele1.Attribute("DiscRate").Value)) / 100)), 2);
                                                     }
                                                     else
                                                     {
                                                         // As in the percentage branch, this multiple is
                                                         // truncated to complete threshold multiples.
                                                         // Example: lqty 3, 7 units, DiscAmount 20 adds
                                                         // 20 * 2 to _viewModel._articlesData.Disc, so
                                                         // repeated calls give the same discount.
                                                         decimal multipleCount = Math.Truncate(enteredqty / lqty);

                                                         data.Disc = _viewModel._articlesData.Disc + Convert.ToDecimal(xele1.Attribute("DiscAmount").Value) * multipleCount;
                                                     }
                                                 }
                                             }
                                         }
                                     }
                                 }
                             }

                         }
                     }
                 }
             }
         }
    }
}
