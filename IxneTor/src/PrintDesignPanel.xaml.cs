/*
 * Builds a WPF designer for print formats on a canvas. Header, footer, page-item and company-info
 * names appear as tree items, and double-clicking one drops a field label into the current group
 * box. Body fields appear as check boxes, and checking one adds a column to every body grid whose
 * SelectedBody is 1. _dgCollection tracks the body grids, gbPanel and _lastSelectedGroupBox decide
 * where new labels go, and _propertiesPanel.DataContext always shows the item last created or
 * double-clicked. Formats are loaded from the combo box or a browsed file after
 * DefaultValuesUpdatingToThePanel resets the canvas, exported to XML through the panel Tag, or
 * deleted through the printing stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace IxneTor
{
    using System.Windows;
    using System.Xml.Linq;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Reflection;
    using Microsoft.Win32;
    using System.IO;
    using System.Windows.Media.Imaging;
    using System.Xml.Schema;
    using TalleTor;
    using TalleTor.LandevelDesigner;
    using TalleTor.LandevelEnums;
    using System.Drawing.Printing;
    using System.Windows.Xps;
    using System.Windows.Xps.Serialization;
    using System.Printing;
    using TalleTor.Helpers;
    using System.Data.SqlClient;
    using TalleTor.DataModel;

    /// <summary>
    /// Interaction logic for PrintDesignPanel.xaml
    /// </summary>
    public partial class PrintDesignPanel : UserControl
    {
        public XElement PrintFormatXEle { get; private set; }
        /// <summary>
        /// SaveAsMode turns true when a saved format is picked in the combo box; nothing in this
        /// class sets it back to false, so it stays true after a later reset.
        /// </summary>
        public bool SaveAsMode { get; private set; }
        /// <summary>
        /// The body grids look up "DataGridColumnHeaderStyle" in this dictionary, so its Source
        /// must be set before any grid is built; the constructor sets it just before the first body
        /// grid is created.
        /// </summary>
        private ResourceDictionary MyStyle = new ResourceDictionary();
        /// <summary>
        /// Holds the mode string given to the constructor; the value "DraftPrint" turns on the 7.2
        /// draft scaling for new labels and boxes and the default column width of 72.
        /// </summary>
        private string printMode = string.Empty;
        /// <summary>
        /// When true, each body grid built afterwards shows its delete menu item; the flag is only
        /// read here, when a grid is created, so changing it later does not affect existing grids.
        /// </summary>
        public bool isMultipleBodyHitting = false;

        /// <summary>
        /// Image panels are added to the header list by btnImage_Click and taken out again by
        /// img_DeleteContextMenu; the footer and page-item lists are only created in this class.
        /// </summary>
        public List<MyDraggablePanel> _listHeaderDragPanel;
        public List<MyDraggablePanel> _listFooterDragPanel;
        public List<MyDraggablePanel> _listPageItemsPanel;
        /// <summary>
        /// Every method that builds a body panel assigns a new panel here, so this field refers to
        /// whichever panel was built most recently, not to a fixed body.
        /// </summary>
        public MyDraggablePanel _dgPanel;
        public PrintableDataGrid _dgBody;
        /// <summary>
        /// Set when a saved format is chosen in the combo box and read by the delete button; an
        /// empty value makes the delete button do nothing.
        /// </summary>
        private string printDesignFormatName = string.Empty;
        /// <summary>
        /// Remembers the last label that was double-clicked, field or title, so the next
        /// double-click can turn its red selection border back to black.
        /// </summary>
        private DraggableLabel _lastSelectedFieldLabel;
        /// <summary>
        /// XML of the saved formats handed in by the constructor; each child element is matched by
        /// its PrintFormatName attribute and also carries MenuItemId and possibly UserId.
        /// </summary>
        private XElement _existingPrintFormatData;
        /// <summary>
        /// The group box that receives new labels; it is replaced by the selected box whenever
        /// _lastSelectedGroupBox is set.
        /// </summary>
        public GroupBoxPanel gbPanel;
        /// <summary>
        /// Holds every group box created with the group box button; deleting a box removes it here,
        /// and a canvas reset clears the whole list.
        /// </summary>
        public List<GroupBoxPanel> gbPanelList;
        /// <summary>
        /// Set when a group box is double-clicked; once set, every add-label path copies it into
        /// gbPanel before adding.
        /// </summary>
        private GroupBoxPanel _lastSelectedGroupBox;
        /// <summary>
        /// Page properties for the design; the page properties dialog edits it and the dialog's
        /// data replaces it on OK.
        /// </summary>
        public PagePropertiesData _pagePropertiesData;
        /// <summary>
        /// One entry per body grid on the canvas; entries with SelectedBody 1 receive new columns
        /// and list items.
        /// </summary>
        public List<DataGridCollection> _dgCollection;
        /// <summary>
        /// The constructor stores a one-item List&lt;PrintingDataObjects&gt; here, and several
        /// methods cast it back to that list type.
        /// </summary>
        public IEnumerable<object> _bodyobj;
        /// <summary>
        /// Design-level settings shared with the properties dialog, the load helper and the save
        /// helper; the flags PropOkClick and BtnBrowseClick record where the current values came
        /// from.
        /// </summary>
        public DesignPropertitesData _designProWinData;
        Expander companyInfoExpander;

        /// <summary>
        /// The body data is wrapped in a list under the name "Body1", and the style dictionary must
        /// be loaded before GetBodyDataGridForOneBody reads the header style from it.
        /// </summary>
        public PrintDesignPanel(object headerobj, object bodyobj, object footerobj, List<string> existingDesigns, XElement printFormatXEle, string selectedPrintMode)
        {
            // InitializeComponent has to run first, because the tree views, the tab item and
            // _propertiesPanel used below are created from the XAML.
            InitializeComponent();

            //Initialize to the variables
            this._listHeaderDragPanel = new List<MyDraggablePanel>();
            this._listFooterDragPanel = new List<MyDraggablePanel>();
            this._listPageItemsPanel = new List<MyDraggablePanel>();
            // These objects must exist before the tree and grid builders run, since
            // GetBodyDataGridForOneBody adds to _dgCollection.
            _pagePropertiesData = new PagePropertiesData();
            _dgCollection = new List<DataGridCollection>();
            _designProWinData = new DesignPropertitesData();
            this.printMode = selectedPrintMode;

            // Only a Dictionary<string, object> or a Dictionary<string, FTransValuesData> adds
            // items; any other header type, or null, leaves the header tree as it is.
            this.GetHeaderTreeView(headerobj);

            List<PrintingDataObjects> bodyList = new List<PrintingDataObjects>();
            bodyList.Add(new PrintingDataObjects() { Name = "Body1", Obj = bodyobj });
            _bodyobj = bodyList;

            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);

            // _dgCollection is empty at this point, so the count is 0 + 1 and the first grid is
            // named "Body1" and registered as selected.
            this.GetBodyDataGridForOneBody();
            // The one-argument overload fills tvBody1 from the single list entry built just above.
            this.GetBodyTreeView(this._bodyobj);

            this.GetFooterTreeView(footerobj);

            // The page-item tree is appended to without being cleared, so it is filled only once,
            // here in the constructor.
            this.GetPageItemsTreeView();

            #region Initialize

            // These assignments replace the references set while the Body1 grid was built, so
            // after construction _dgPanel no longer refers to the panel on the canvas.
            _dgPanel = new MyDraggablePanel();

            _dgBody = new PrintableDataGrid();

            // Until a group box is created or selected, gbPanel is this box, which is not added to
            // the canvas.
            this.gbPanel = new GroupBoxPanel();
            this.gbPanelList = new List<GroupBoxPanel>();

            // The load, delete and user lookup paths all call HasElements on this element, so a
            // null argument makes them throw.
            this._existingPrintFormatData = printFormatXEle;

            #endregion

            //set combobox itemssource
            this._propertiesPanel.comboLoadExisting.ItemsSource = existingDesigns;

            // The design data starts with the constructor's mode, so the properties dialog opens
            // with it selected.
            this._designProWinData.PrintMode = selectedPrintMode;

            // Handlers are attached after ItemsSource is assigned above, so filling the combo box
            // here cannot reach comboLoadExisting_SelectionChanged.
            this.EventsForPrintDesign();
        }

        private void EventsForPrintDesign()
        {
            // Every button of the properties panel is wired here, once; calling this method again
            // would attach each handler a second time.
            this._propertiesPanel.comboLoadExisting.SelectionChanged += new SelectionChangedEventHandler(comboLoadExisting_SelectionChanged);
            this._propertiesPanel.btnBrowse.Click += new RoutedEventHandler(btnBrowse_Click);
            this._propertiesPanel.btnExport.Click += new RoutedEventHandler(btnExport_Click);
            this._propertiesPanel.btnDelete.Click += new RoutedEventHandler(btnDelete_Click);
            this._propertiesPanel.btnPropertites.Click += new RoutedEventHandler(btnPropertites_Click);
            this._propertiesPanel.comboFooterAfterBody.GotFocus += new RoutedEventHandler(comboFooterAfterBody_GotFocus);

            // The rows-and-columns part of the design properties is hidden in this designer.
            this._propertiesPanel._designPropertites.spRowsAndColumns.Visibility = Visibility.Collapsed;

            // The name box can only take keyboard focus after the control is loaded, so the focus
            // call waits for the Loaded event.
            this.Loaded += new RoutedEventHandler(NewPrintDesignPanel_Loaded);

            // The delete button is made visible only for an admin user; for anyone else it keeps
            // the visibility set in the XAML.
            if (UserValidationHelper.ValidationForAdminUser())
                this._propertiesPanel.btnDelete.Visibility = Visibility.Visible;
        }

        private void NewPrintDesignPanel_Loaded(object sender, RoutedEventArgs e)
        {
            this._propertiesPanel.txtInvoiceName.Focus();
        }

        private void comboFooterAfterBody_GotFocus(object sender, RoutedEventArgs e)
        {
            // The list is rebuilt every time the combo box gets focus, so bodies added or deleted
            // since the last refresh are listed.
            this.PrintableBodiesLists();
        }

        /// <summary>
        /// Fills the footer-after-body list from the current body names, and puts back the saved
        /// choice when a properties item is selected. ItemsSource is set to null first so a new
        /// list is always applied.
        /// </summary>
        public void PrintableBodiesLists()
        {
            // The saved footer-after-body choice can only be restored when the panel is showing a
            // MyControlProperties object; for any other DataContext only the list is refreshed.
            MyControlProperties prop = this._propertiesPanel.DataContext as MyControlProperties;

            if (prop != null)
            {
                this._propertiesPanel.comboFooterAfterBody.ItemsSource = null;
                this._propertiesPanel.comboFooterAfterBody.ItemsSource = this.GetFooterAfterBodyComboboxList();

                if (!string.IsNullOrEmpty(prop.FooterAfterBody))
                {
                    // The text is set after the new list is in place, so the combo box shows the
                    // saved body name when it is one of the listed bodies.
                    this._propertiesPanel.comboFooterAfterBody.Text = prop.FooterAfterBody;
                }
            }
            else
            {
                this._propertiesPanel.comboFooterAfterBody.ItemsSource = null;
                this._propertiesPanel.comboFooterAfterBody.ItemsSource = this.GetFooterAfterBodyComboboxList();
            }
        }

        /// <summary>
        /// Returns one BodyName per entry of _dgCollection, in collection order; duplicate names
        /// are kept, and with no bodies the list is empty.
        /// </summary>
        public List<string> GetFooterAfterBodyComboboxList()
        {
            List<string> list = new List<string>();

            foreach (DataGridCollection item in this._dgCollection)
            {
                list.Add(item.PrintableDG._propertiesData.BodyName);
            }

            return list;
        }

        /// <summary>
        /// All design properties are copied back only when the dialog is confirmed; cancelling
        /// leaves the previous values.
        /// </summary>
        private void btnPropertites_Click(object sender, RoutedEventArgs e)
        {
            // A new dialog is built on every click from _designProWinData, so it opens showing the
            // current values.
            this._propertiesPanel._designPropertites = new DesignPropertitesWindow(this._designProWinData);
            this._propertiesPanel._designPropertites.cwin.ShowDialog();

            if (this._propertiesPanel._designPropertites.cwin.OKClicked)
            {
                // PropOkClick records that the values came from the dialog; LoadTheExistingDesign
                // sets it back to false.
                this._designProWinData.PropOkClick = true;
                this._designProWinData.Header = this._propertiesPanel._designPropertites._designPropData.Header;
                this._designProWinData.Body = this._propertiesPanel._designPropertites._designPropData.Body;
                this._designProWinData.Footer = this._propertiesPanel._designPropertites._designPropData.Footer;
                this._designProWinData.Position = this._propertiesPanel._designPropertites._designPropData.Position;
                this._designProWinData.FixedBody = this._propertiesPanel._designPropertites._designPropData.FixedBody;
                this._designProWinData.ApplyToAllUsers = this._propertiesPanel._designPropertites._designPropData.ApplyToAllUsers;
                this._designProWinData.DefaultPrinter = this._propertiesPanel._designPropertites._designPropData.DefaultPrinter;
                this._designProWinData.DoNotShowPromptWhilePrinting = this._propertiesPanel._designPropertites._designPropData.DoNotShowPromptWhilePrinting;

                // Print mode, copies, page and footer rules, orientation and preview are taken
                // over from the dialog just like the layout values above.
                this._designProWinData.PrintMode = this._propertiesPanel._designPropertites._designPropData.PrintMode;
                this._designProWinData.NoOfCopies = this._propertiesPanel._designPropertites._designPropData.NoOfCopies;
                this._designProWinData.PrintTwoCopiesInTheSamePage = this._propertiesPanel._designPropertites._designPropData.PrintTwoCopiesInTheSamePage;
                this._designProWinData.ShouldNotPrintHeaderOnEveryPage = this._propertiesPanel._designPropertites._designPropData.ShouldNotPrintHeaderOnEveryPage;
                this._designProWinData.FooterShouldPrintOnEveryPage = this._propertiesPanel._designPropertites._designPropData.FooterShouldPrintOnEveryPage;
                this._designProWinData.PrintFooterOnLastPageWhereFooterDesigned = this._propertiesPanel._designPropertites._designPropData.PrintFooterOnLastPageWhereFooterDesigned;
                this._designProWinData.Landscape = this._propertiesPanel._designPropertites._designPropData.Landscape;
                this._designProWinData.ShowPrintPreview = this._propertiesPanel._designPropertites._designPropData.ShowPrintPreview;

                this._designProWinData.PrintMethod = this._propertiesPanel._designPropertites._designPropData.PrintMethod;

                // These values are copied as they stand, with no check here.
                this._designProWinData.MBF = this._propertiesPanel._designPropertites._designPropData.MBF;
                this._designProWinData.MH = this._propertiesPanel._designPropertites._designPropData.MH;

                this._designProWinData.PwdForSC = this._propertiesPanel._designPropertites._designPropData.PwdForSC;

                // The two printing direction flags are copied separately, so any rule between them
                // belongs to the dialog.
                this._designProWinData.VerticalPrinting = this._propertiesPanel._designPropertites._designPropData.VerticalPrinting;
                this._designProWinData.HorizontalPrinting = this._propertiesPanel._designPropertites._designPropData.HorizontalPrinting;
            }
        }

        /// <summary>
        /// Deletes the loaded format from the database after confirmation, then reloads the format
        /// list and clears the canvas. It acts only when a format was loaded through the combo box.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.printDesignFormatName))
            {
                // Formats whose PrintFormatName matches the loaded name are handled in turn; each
                // match asks for its own confirmation.
                if (this._existingPrintFormatData.HasElements)
                {
                    foreach (var existingFormatNode in this._existingPrintFormatData.Elements())
                    {
                        // Every child is expected to have a PrintFormatName attribute, because its
                        // Value is read without a null check.
                        if (existingFormatNode.Attribute("PrintFormatName").Value == printDesignFormatName)
                        {
                            // Answering No leaves the database, the combo box and the canvas
                            // unchanged.
                            if (MessageBox.Show("Are you sure do you want delete the Print Design Permanently ?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                // The delete request carries only MenuItemId and PrintFormatName,
                                // wrapped as PrintDesign/PrintDesignData.
                                XElement designMainXEle = new XElement("PrintDesign",
                                    new XElement("PrintDesignData",
                                          new XAttribute("MenuItemId", existingFormatNode.Attribute("MenuItemId").Value.ToString()),
                                          new XAttribute("PrintFormatName", existingFormatNode.Attribute("PrintFormatName").Value.ToString())
                                          ));

                                // The string returned by the delete call is not read here.
                                new DataConnHelper().GetResultFromDataBase(SPNamePrintLib.USP_Printing.ToString(), designMainXEle, TransTypePrintLib.DeletePrintDesign.ToString());

                                XElement designsXElementDataRefreshed;

                                // The refreshed format list comes from the database;
                                // _existingPrintFormatData still holds the entry that was deleted.
                                List<string> comboListItemsForRefresh = this.GetExistingDesigns(Convert.ToInt32(existingFormatNode.Attribute("MenuItemId").Value), out designsXElementDataRefreshed);

                                // The combo box gets the refreshed list, whose first entry is
                                // empty.
                                this._propertiesPanel.comboLoadExisting.ItemsSource = comboListItemsForRefresh;

                                // Clearing the name keeps a second delete from acting on the
                                // format that was just removed.
                                this.printDesignFormatName = string.Empty;

                                // The canvas goes back to a single empty body, so the deleted
                                // design is no longer shown.
                                this.DefaultValuesUpdatingToThePanel();

                                MessageBox.Show("Print Format Deleted Successfully.");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the format names for a menu item with an empty first entry, which matches the
        /// combo's "nothing selected" index 0. Only entries whose PrintMode is non-empty are
        /// listed. The parsed XML is returned through the out parameter, or an empty element when
        /// nothing came back.
        /// </summary>
        private List<string> GetExistingDesigns(int menuItemId, out XElement designsXElementData)
        {
            // This empty element is what the out parameter receives when the database returns
            // nothing.
            XElement existingMenuShortCutsElem = new XElement("PrintFormatData");

            List<string> comboListItems = new List<string>();
            comboListItems.Add(string.Empty);

            // The request sends only the MenuItemId, under PrintFormatData/PrintFormat.
            XElement printFormatDataXEle = new XElement("PrintFormatData",
                    new XElement("PrintFormat",
                        new XAttribute("MenuItemId", menuItemId)
                        ));

            // The result is an XML string; an empty or null result leaves the list holding only
            // the empty entry.
            string dataLoaded = new DataConnHelper().GetResultFromDataBase(SPNamePrintLib.USP_Printing.ToString(), printFormatDataXEle, TransTypePrintLib.GetPrintFormat.ToString());

            if (!string.IsNullOrEmpty(dataLoaded))
            {
                // XElement.Parse throws XmlException on malformed text, and nothing here catches
                // it.
                existingMenuShortCutsElem = XElement.Parse(dataLoaded);

                foreach (XElement item in existingMenuShortCutsElem.Elements())
                {
                    if (item.Attribute("PrintMode") != null && !string.IsNullOrEmpty(item.Attribute("PrintMode").Value))
                    {
                        // A listed element must also have PrintFormatName, since its Value is read
                        // without a null check.
                        string comboItem = item.Attribute("PrintFormatName").Value;
                        comboListItems.Add(comboItem);
                    }
                }
            }

            designsXElementData = existingMenuShortCutsElem;
            return comboListItems;
        }

        /// <summary>
        /// Export writes the current canvas to a file; it does not touch the database.
        /// </summary>
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            this.ExportProcess();
        }

        /// <summary>
        /// The file name is copied into the name box so the export helper saves under that name,
        /// then the box is emptied again.
        /// </summary>
        private void ExportProcess()
        {
            SaveFileDialog saveFileDialogObj = new SaveFileDialog();
            // With DefaultExt "xml" the dialog adds .xml to a name typed without an extension.
            saveFileDialogObj.DefaultExt = "xml";
            saveFileDialogObj.Filter = "xml files (*.xml)|*.xml";

            if (!string.IsNullOrEmpty(this._propertiesPanel.txtInvoiceName.Text))
            {
                // A name already in the name box is offered as the default file name.
                saveFileDialogObj.FileName = this._propertiesPanel.txtInvoiceName.Text;
            }

            // ShowDialog returns a nullable bool, so both Cancel and a null result stop here.
            if (saveFileDialogObj.ShowDialog() != true)
                return;

            if (!string.IsNullOrEmpty(saveFileDialogObj.FileName) && saveFileDialogObj.DefaultExt == "xml")
            {
                if (!saveFileDialogObj.CheckFileExists)
                {
                    // Only the part before the first dot is used, so "a.b.xml" gives the name "a".
                    string[] fileNames = saveFileDialogObj.SafeFileName.Split('.');
                    // The name box is read by the save helper, so it must hold the file name
                    // before GetSaveXElement is called.
                    this._propertiesPanel.txtInvoiceName.Text = fileNames[0];

                    // The panel Tag is passed as the number the export helper needs.
                    XElement formatXEle = this.GetSaveXElement(this, this.Tag);

                    if (formatXEle != null)
                    {
                        // XElement.Save overwrites a file that already has this name.
                        formatXEle.Save(saveFileDialogObj.FileName);
                        MessageBox.Show("Print Format Exported Successfully.");
                    }

                    // The name box is emptied whether or not anything was written.
                    this._propertiesPanel.txtInvoiceName.Text = string.Empty;
                }
                else
                {
                    MessageBox.Show("File Name already exists.");
                }
            }
        }

        private XElement GetSaveXElement(PrintDesignPanel panel, object tag)
        {
            // Export needs the panel Tag as a number; with no Tag, null is returned and nothing is
            // written.
            if (tag != null)
            {
                // Convert.ToInt32 throws FormatException when the Tag text is not a whole number.
                NewPrintDesignXMLHelper helper = new NewPrintDesignXMLHelper(panel, Convert.ToInt32(tag.ToString()), LandevelPrintMode.Export);

                return helper.GetXElementForSave();
            }
            else
                return null;
        }

        /// <summary>
        /// The canvas is reset before the browsed file is applied, so the imported format replaces
        /// the current design.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = "xml";
            openFileDialog.Filter = "xml files (*.xml)|*.xml";
            // The dialog result is not read; a cancelled dialog leaves FileName empty, which the
            // check below stops on.
            openFileDialog.ShowDialog();

            if (!string.IsNullOrEmpty(openFileDialog.FileName) && openFileDialog.DefaultExt == "xml")
            {
                XElement designBrowsedXEle;

                try
                {
                    // Only a malformed XML file is reported and stopped here; file access errors
                    // are not caught by this block.
                    designBrowsedXEle = XElement.Load(openFileDialog.FileName);
                }
                catch (System.Xml.XmlException ex)
                {
                    MessageBox.Show(ex.Message, "Error");
                    return;
                }

                // BtnBrowseClick is set before the load helper runs, so the helper sees that the
                // values come from a file.
                this._designProWinData.BtnBrowseClick = true;

                this.DefaultValuesUpdatingToThePanel();

                // The helper receives the whole panel so it can rebuild groups, labels and bodies
                // on the reset canvas.
                NewExistingFormatLoadHelper newDesignsXmlHelper = new NewExistingFormatLoadHelper(this);
                newDesignsXmlHelper.SetSelectedExistingFormatValuesUsingBrowseButton(designBrowsedXEle);
            }
        }

        /// <summary>
        /// Index 0 is the empty entry and only clears the canvas; any later index clears the
        /// canvas, loads that format and switches to save-as mode.
        /// </summary>
        private void comboLoadExisting_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler is only attached to comboLoadExisting, so the sender is that combo box.
            ComboBox combo = sender as ComboBox;

            // A SelectedIndex of -1, which means no selection, matches neither branch and changes
            // nothing.
            if (combo.SelectedIndex > 0)
            {
                this.DefaultValuesUpdatingToThePanel();
                // The item text is the PrintFormatName that LoadTheExistingDesign looks for in
                // _existingPrintFormatData.
                this.LoadTheExistingDesign(combo.SelectedItem.ToString());
                this.SaveAsMode = true;

                this.printDesignFormatName = string.Empty;
                // Remembering the name lets the delete button find this format.
                this.printDesignFormatName = combo.SelectedItem.ToString();
            }
            else if (combo.SelectedIndex == 0)
            {
                this.DefaultValuesUpdatingToThePanel();
            }

        }

        private void DefaultValuesUpdatingToThePanel()
        {
            // Resets the canvas to a single empty body before a format is loaded, browsed or
            // deleted. Group boxes and body grids are dropped from the tracking lists as well as
            // from the canvas, so no stale entry reaches the save helper.
            if (this.mypanel.PrintPanel.Children.Count > 0)
            {
                // The tracking lists are cleared only inside this branch, so with an empty canvas
                // they keep their entries.
                this.gbPanelList.Clear();
                this._dgCollection.Clear();

                // The count is fixed before the loop and each pass removes child 0, so every child
                // present on entry is removed even though the collection shrinks; indexing by j
                // would skip every second child.
                for (int i = this.mypanel.PrintPanel.Children.Count, j = 0; j < i; j++)
                {
                    // The cast is only to hand a reference to Remove; a child that is not a
                    // MyDraggablePanel gives null, Remove(null) removes nothing, and that child
                    // stays on the canvas.
                    MyDraggablePanel g = this.mypanel.PrintPanel.Children[0] as MyDraggablePanel;
                    this.mypanel.PrintPanel.Children.Remove(g);
                }
            }

            // After the canvas is emptied, the branch below rebuilds a body grid and its field
            // list.
            if (this._bodyobj != null)
            {
                // The constructor always builds _bodyobj as a one-item list, so this branch is the
                // one taken from the constructor's state; it recreates the default "Body1" grid
                // and refills the body field list.
                if (this._bodyobj.Count() == 1)
                {
                    this.GetBodyDataGridForOneBody();
                    this.GetBodyTreeView(this._bodyobj);
                }
                else
                {
                    var isBodyNameExist = this._bodyobj as List<PrintingDataObjects>;

                    if (isBodyNameExist != null)
                    {
                        if (isBodyNameExist.Count > 0)
                        {
                            // Only the entry named "Body1" is rebuilt in this branch; other named
                            // entries are not added back.
                            List<PrintingDataObjects> requiredBodyName = isBodyNameExist.Where(x => x.Name.Equals("Body1")).ToList<PrintingDataObjects>();

                            if (requiredBodyName != null && requiredBodyName.Count > 0)
                            {
                                // AddBodyDataToThePanel deselects the existing bodies and returns
                                // the new one with SelectedBody 1, but does not register it; the
                                // add just below does that.
                                DataGridCollection newDGPrintableDataCollectionPerraBody = this.AddBodyDataToThePanel();

                                newDGPrintableDataCollectionPerraBody.Lb.Background = new SolidColorBrush(Colors.AliceBlue);
                                newDGPrintableDataCollectionPerraBody.RequiredBodyData = requiredBodyName[0].Obj;
                                newDGPrintableDataCollectionPerraBody.PrintableDG._propertiesData.BodyName = requiredBodyName[0].Name;

                                this._dgCollection.Add(newDGPrintableDataCollectionPerraBody);

                                // The returned list box becomes the body's Lb and is also shown on
                                // the Body tab.
                                newDGPrintableDataCollectionPerraBody.Lb = this.GetBodyTreeView(requiredBodyName[0].Obj, newDGPrintableDataCollectionPerraBody.Lb);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a draggable panel holding a selection check box and a new body grid, and makes
        /// it the only selected body. The caller must add the returned collection to _dgCollection;
        /// this method does not.
        /// </summary>
        public DataGridCollection AddBodyDataToThePanel()
        {
            // Clearing every other SelectedBody first makes the new body the only selected one.
            foreach (DataGridCollection item in this._dgCollection)
            {
                item.SelectedBody = 0;
            }

            DataGridCollection newDG = new DataGridCollection();

            this._dgPanel = new MyDraggablePanel();

            WrapPanel wp = new WrapPanel();

            CheckBox chbx = new CheckBox();

            // chbx_Click keeps the rule that only one body is selected when the user checks a box.
            chbx.Click += new RoutedEventHandler(chbx_Click);
            // The check box binds two-way to SelectedBody, which is set to 1 before the binding so
            // the new body shows as selected.
            newDG.SelectedBody = 1;

            // The binding has no Source, so it resolves against the DataContext inherited from the
            // wrap panel, which is set to newDG a few lines below.
            Binding b = new Binding();
            b.Path = new PropertyPath("SelectedBody");
            b.Mode = BindingMode.TwoWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

            chbx.SetBinding(CheckBox.IsCheckedProperty, b);

            wp.DataContext = newDG;

            wp.Children.Add(chbx);

            // New body panels start at left 0 and top 300, the same spot as the default body, so
            // they overlap until moved.
            Canvas.SetLeft(this._dgPanel, 0);
            Canvas.SetTop(this._dgPanel, 300);

            PrintableDataGrid dgForBody = new PrintableDataGrid();

            // Each body grid starts 200 units high with an AliceBlue background.
            dgForBody.Height = 200;
            dgForBody.Background = Brushes.AliceBlue;

            // The name number comes from the count before the caller adds this body, so "dgBody" +
            // count follows the number of bodies that exist.
            int count = this._dgCollection.Count + 1;

            // These grids are named "dgBody" plus a number, unlike the "Body" names of
            // GetBodyDataGridForOneBody; for example, with Body1 already registered, count is 2
            // and the name is "dgBody2".
            dgForBody.Name = "dgBody" + count;

            if (this.isMultipleBodyHitting)
            {
                dgForBody.bodydeleteMenu.Visibility = Visibility.Visible;
            }

            // All four context menu items are routed to this class, so properties, formula, FI
            // column and delete work on the grid stored in the menu Tag.
            dgForBody.bodyPropertiesMenu.Click += new RoutedEventHandler(bodyPropertiesMenu_Click);
            dgForBody.addFormulaColumnMenu.Click += new RoutedEventHandler(addFormulaColumnMenu_Click);
            dgForBody.addFIColumnMenu.Click += new RoutedEventHandler(addFIColumnMenu_Click);
            dgForBody.bodydeleteMenu.Click += new RoutedEventHandler(bodydeleteMenu_Click);
            dgForBody.ColumnHeaderStyle = (Style)this.MyStyle["DataGridColumnHeaderStyle"];

            this._dgPanel.Children.Add(wp);
            this._dgPanel.Children.Add(dgForBody);

            // The panel goes onto the canvas before its rows are defined; the row layout below
            // still applies once the panel is rendered.
            this.mypanel.PrintPanel.Children.Add(this._dgPanel);

            // Two star rows split the panel height one to four, with the check box in the smaller
            // top row and the grid in the larger row below.
            RowDefinition rd1 = new RowDefinition();
            rd1.Height = new GridLength(0.2, GridUnitType.Star);

            RowDefinition rd2 = new RowDefinition();
            rd2.Height = new GridLength(0.8, GridUnitType.Star);

            this._dgPanel.RowDefinitions.Add(rd1);
            this._dgPanel.RowDefinitions.Add(rd2);

            Grid.SetRow(wp, 0);
            Grid.SetRow(dgForBody, 1);

            // The returned collection refers to this grid, which is how later lookups by grid name
            // reach it.
            newDG.PrintableDG = dgForBody;

            return newDG;
        }

        public void addFIColumnMenu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each context menu keeps its grid in Tag, so the clicked body is found through
                // the menu's parent.
                MenuItem mItem = sender as MenuItem;
                ContextMenu cMenu = mItem.Parent as ContextMenu;
                PrintableDataGrid templateName = cMenu.Tag as PrintableDataGrid;

                // The lookup matches the grid Name, and only the first match is used.
                List<DataGridCollection> temporaryList = this.GetRequiredDataGrid(templateName.Name);

                if (temporaryList != null && temporaryList.Count > 0)
                {
                    // Columns can only be added through the menu of the selected body; on any
                    // other body the click does nothing.
                    if (temporaryList[0].SelectedBody == 1)
                    {
                        ListBoxItem item = new ListBoxItem();
                        CheckBox ch = new CheckBox();

                        ch.Checked += new RoutedEventHandler(ch_Checked);
                        ch.Unchecked += new RoutedEventHandler(ch_Unchecked);

                        PrintableBodyColumnPropertiesData colData = new PrintableBodyColumnPropertiesData();

                        PrintableDataGridTextColumn textcol = new PrintableDataGridTextColumn(colData);

                        List<string> body = new List<string>();
                        body.Add(templateName._propertiesData.BodyName);

                        // The dialog is offered only this body's name and is preset to it.
                        AddFIColumnsWindow addFIWindow = new AddFIColumnsWindow(body);
                        addFIWindow._fiColumnData.Data = templateName._propertiesData.BodyName;
                        addFIWindow.cwin.ShowDialog();

                        if (addFIWindow.cwin.OKClicked)
                        {
                            // When validation fails nothing is added and the dialog's values are
                            // dropped.
                            if (new BodyPropertiesHelper().AddFIColumnValidation(addFIWindow))
                            {
                                textcol._columnPropertiesData._fiColumnPropertiesData.Data = addFIWindow._fiColumnData.Data;
                                textcol._columnPropertiesData._fiColumnPropertiesData.Member = addFIWindow._fiColumnData.Member;
                                textcol._columnPropertiesData._fiColumnPropertiesData.Query = addFIWindow._fiColumnData.Query;
                                textcol._columnPropertiesData._fiColumnPropertiesData.Title = addFIWindow._fiColumnData.Title;

                                ch.Name = colData._fiColumnPropertiesData.Title;
                                ch.ToolTip = colData._fiColumnPropertiesData.Title;
                                ch.Content = colData._fiColumnPropertiesData.Title;
                                // The "FIColumn" marker tells ch_Checked to reuse the properties
                                // held in Tag instead of starting from empty ones.
                                ch.ContentStringFormat = "FIColumn";
                                ch.Tag = textcol._columnPropertiesData;

                                item.Content = ch;
                                item.Name = ch.Name;
                                item.ToolTip = ch.ToolTip;

                                // The item is added to the field list of each selected body; after
                                // the deselection rule in AddBodyDataToThePanel and chbx_Click
                                // this is normally one body.
                                foreach (DataGridCollection item2 in _dgCollection)
                                {
                                    if (item2.SelectedBody == 1)
                                    {
                                        item2.Lb.Items.Add(item);
                                    }
                                }

                                // Checking raises ch_Checked, which builds the grid column from
                                // the Tag and marker set above.
                                ch.IsChecked = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in this handler, including a failed cast of the sender or Tag, is
                // only shown in a message box.
                MessageBox.Show(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Enforces one selected body: checking a body's box clears SelectedBody on all other
        /// bodies and shows the checked body's field list on the Body tab. Unchecking does nothing
        /// more.
        /// </summary>
        public void chbx_Click(object sender, RoutedEventArgs e)
        {
            CheckBox ch = sender as CheckBox;
            // The check box inherits this DataContext from the wrap panel set in
            // AddBodyDataToThePanel.
            DataGridCollection dDG = ch.DataContext as DataGridCollection;

            if (ch.IsChecked == true)
            {
                foreach (DataGridCollection item in this._dgCollection)
                {
                    // Bodies are told apart by grid Name, so two grids with the same Name would
                    // both stay selected.
                    if (item.PrintableDG.Name != dDG.PrintableDG.Name)
                    {
                        item.SelectedBody = 0;
                    }
                    else
                    {
                        // The Body tab switches to the checked body's field list, so column
                        // changes go through that body's check boxes.
                        this.tabitemBody1.Content = dDG.Lb;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one check box per key to the given list box, sorted by key; any value type other
        /// than the two dictionary types adds nothing, but the list box is still shown and
        /// returned.
        /// </summary>
        public ListBox GetBodyTreeView(object bodyobj, ListBox lb)
        {
            # region Loadig Super Panel

            if (bodyobj is Dictionary<string, object>)
            {
                var tempBody = bodyobj as Dictionary<string, object>;

                if (tempBody != null)
                {
                    // OrderBy sorts with the default string comparer, which is culture-sensitive,
                    // and the result is rebuilt as a dictionary before the loop.
                    tempBody = tempBody.OrderBy(x => x.Key).ToDictionary(y => y.Key, y => y.Value);

                    foreach (KeyValuePair<string, object> data in tempBody)
                    {
                        ListBoxItem item = new ListBoxItem();
                        CheckBox ch = new CheckBox();

                        ch.Checked += new RoutedEventHandler(ch_Checked);
                        ch.Unchecked += new RoutedEventHandler(ch_Unchecked);

                        // FrameworkElement.Name only accepts identifier-like text, so a key
                        // containing a space or starting with a digit makes this assignment throw.
                        ch.Name = data.Key;
                        ch.Content = data.Key;
                        item.Content = ch;
                        item.Name = data.Key;

                        lb.Items.Add(item);
                    }
                }
            }

            else if (bodyobj is Dictionary<string, FTransValuesData>)
            {
                var tempBody = bodyobj as Dictionary<string, FTransValuesData>;

                if (tempBody != null)
                {
                    tempBody = tempBody.OrderBy(x => x.Key).ToDictionary(y => y.Key, y => y.Value);

                    foreach (KeyValuePair<string, FTransValuesData> data in tempBody)
                    {
                        ListBoxItem item = new ListBoxItem();
                        CheckBox ch = new CheckBox();

                        ch.Checked += new RoutedEventHandler(ch_Checked);
                        ch.Unchecked += new RoutedEventHandler(ch_Unchecked);

                        ch.Name = data.Key;
                        ch.Content = data.Key;
                        item.Content = ch;
                        item.Name = data.Key;
                        lb.Items.Add(item);
                    }
                }
            }
            #endregion

            // The Body tab shows whichever list box was filled last.
            this.tabitemBody1.Content = lb;

            return lb;
        }

        /// <summary>
        /// Loading clears both flags so the load helper knows the values come from a saved format,
        /// not from the properties dialog or a browsed file.
        /// </summary>
        private void LoadTheExistingDesign(string formatName)
        {
            this._designProWinData.PropOkClick = false;
            this._designProWinData.BtnBrowseClick = false;

            // Each saved format whose name matches is loaded; with duplicate names the last match
            // is applied last.
            if (this._existingPrintFormatData.HasElements)
            {
                foreach (var existingFormatNode in this._existingPrintFormatData.Elements())
                {
                    if (existingFormatNode.Attribute("PrintFormatName").Value == formatName)
                    {
                        // The chosen name is stored in the design data before the helper runs, so
                        // the helper and the later save can see which format is being edited.
                        this._designProWinData.LoadExistingDesign = formatName;

                        NewExistingFormatLoadHelper newDesignsXmlHelper = new NewExistingFormatLoadHelper(this);
                        // The helper rebuilds the canvas from the saved XML node on top of the
                        // reset done by the caller.
                        newDesignsXmlHelper.SetSelectedExistingFormatValues(existingFormatNode);
                    }
                }
            }
        }
        public void GetHeaderTreeView(object headerobj)
        {
            // With a null header the existing tree items are kept, because the clear happens
            // inside this check.
            if (headerobj != null)
            {
                this.tvHeader.Items.Clear();

                if (headerobj is Dictionary<string, object>)
                {
                    var tempHeader = headerobj as Dictionary<string, object>;

                    if (tempHeader != null)
                    {
                        tempHeader = tempHeader.OrderBy(x => x.Key).ToDictionary(y => y.Key, y => y.Value);

                        foreach (KeyValuePair<string, object> data in tempHeader)
                        {
                            TreeViewItem item = new TreeViewItem();
                            item.MouseDoubleClick += new MouseButtonEventHandler(this.item_MouseDoubleClick);

                            item.Header = data.Key;
                            this.tvHeader.Items.Add(item);
                            // The key-value pair is kept in Tag; item_MouseDoubleClick only uses
                            // the header text.
                            item.Tag = data;
                            // The string "Header" marks the source kind, which
                            // item_MouseDoubleClick reads to decide the label's Tag.
                            item.DataContext = "Header";
                        }
                    }
                }
                else if (headerobj is Dictionary<string, FTransValuesData>)
                {
                    var tempHeader = headerobj as Dictionary<string, FTransValuesData>;

                    if (tempHeader != null)
                    {
                        tempHeader = tempHeader.OrderBy(x => x.Key).ToDictionary(y => y.Key, y => y.Value);

                        foreach (KeyValuePair<string, FTransValuesData> data in tempHeader)
                        {
                            TreeViewItem item = new TreeViewItem();
                            item.MouseDoubleClick += new MouseButtonEventHandler(this.item_MouseDoubleClick);
                            item.Header = data.Key;
                            this.tvHeader.Items.Add(item);
                            item.Tag = data;
                            item.DataContext = "Header";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills tvBody1 from a list of named bodies; only a list with exactly one entry is
        /// handled, and any other list leaves the tree empty.
        /// </summary>
        public void GetBodyTreeView(object bodyobj)
        {
            // The tree is cleared before anything is checked, so a null or unmatched argument
            // leaves it empty.
            this.tvBody1.Items.Clear();

            if (bodyobj != null)
            {
                var isBodyNameExist = bodyobj as List<PrintingDataObjects>;

                if (isBodyNameExist != null && isBodyNameExist.Count() > 0)
                {
                    # region if Body Name Exist

                    if (isBodyNameExist.Count() == 1)
                    {
                        // The single entry may hold a dictionary of fields directly, or a nested
                        // list of bodies handled further below.
                        if (isBodyNameExist[0].Obj is Dictionary<string, object>)
                        {
                            var tempBody = isBodyNameExist[0].Obj as Dictionary<string, object>;

                            if (tempBody != null)
                            {
                                tempBody = tempBody.OrderBy(x => x.Key).ToDictionary(y => y.Key, y => y.Value);

                                foreach (KeyValuePair<string, object> data in tempBody)
                                {
                                    ListBoxItem item = new ListBoxItem();
                                    CheckBox ch = new CheckBox();

                                    ch.Checked += new RoutedEventHandler(ch_Checked);
                                    ch.Unchecked += new RoutedEventHandler(ch_Unchecked);

                                    ch.Name = data.Key;
                                    ch.Content = data.Key;
                                    item.Content = ch;
                                    item.Name = data.Key;

                                    this.tvBody1.Items.Add(item);
                                }
                            }
                        }
                        else if (isBodyNameExist[0].Obj is Dictionary<string, FTransValuesData>)
                        {
                            var tempBody = isBodyNameExist[0].Obj as Dictionary<string, FTransValuesData>;

                            if (tempBody != null)
                            {
                                tempBody = tempBody.OrderBy(x => x.Key).ToDictionary(y => y.Key, y => y.Value);

                                foreach (KeyValuePair<string, FTransValuesData> data in tempBody)
                                {
                                    ListBoxItem item = new ListBoxItem();
                                    CheckBox ch = new CheckBox();

                                    ch.Checked += new RoutedEventHandler(ch_Checked);
                                    ch.Unchecked += new RoutedEventHandler(ch_Unchecked);

                                    ch.Name = data.Key;
                                    ch.Content = data.Key;
                                    item.Content = ch;
                                    item.Name = data.Key;
                                    this.tvBody1.Items.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // For a nested list only the first inner body's fields are listed.
                            var bodyList = isBodyNameExist[0].Obj as List<PrintingDataObjects>;

                            if (bodyList != null && bodyList.Count > 0)
                            {
                                if (bodyList[0].Obj is Dictionary<string, object>)
                                {
                                    var objBody = bodyList[0].Obj as Dictionary<string, object>;

                                    if (objBody != null)
                                    {
                                        objBody = objBody.OrderBy(x => x.Key).ToDictionary(y => y.Key, y => y.Value);

                                        foreach (KeyValuePair<string, object> data in objBody)
                                        {
                                            ListBoxItem item = new ListBoxItem();
                                            CheckBox ch = new CheckBox();

                                            ch.Checked += new RoutedEventHandler(ch_Checked);
                                            ch.Unchecked += new RoutedEventHandler(ch_Unchecked);

                                            ch.Name = data.Key;
                                            ch.Content = data.Key;
                                            item.Content = ch;
                                            item.Name = data.Key;

                                            this.tvBody1.Items.Add(item);
                                        }
                                    }
                                }
                                else if (bodyList[0].Obj is Dictionary<string, FTransValuesData>)
                                {
                                    var objBody = bodyList[0].Obj as Dictionary<string, FTransValuesData>;

                                    if (objBody != null)
                                    {
                                        objBody = objBody.OrderBy(x => x.Key).ToDictionary(y => y.Key, y => y.Value);

                                        foreach (KeyValuePair<string, FTransValuesData> data in objBody)
                                        {
                                            ListBoxItem item = new ListBoxItem();
                                            CheckBox ch = new CheckBox();

                                            ch.Checked += new RoutedEventHandler(ch_Checked);
                                            ch.Unchecked += new RoutedEventHandler(ch_Unchecked);

                                            ch.Name = data.Key;
                                            ch.Content = data.Key;
                                            item.Content = ch;
                                            item.Name = data.Key;
                                            this.tvBody1.Items.Add(item);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
        }

        public void GetFooterTreeView(object footerobj)
        {
            // A null footer leaves the existing tree items in place.
            if (footerobj != null)
            {
                this.tvFooter.Items.Clear();

                if (footerobj is Dictionary<string, object>)
                {
                    var tempheader = footerobj as Dictionary<string, object>;

                    if (tempheader != null)
                    {
                        tempheader = tempheader.OrderBy(x => x.Key).ToDictionary(y => y.Key, y => y.Value);

                        foreach (KeyValuePair<string, object> data in tempheader)
                        {
                            TreeViewItem item = new TreeViewItem();
                            item.MouseDoubleClick += new MouseButtonEventHandler(this.item_MouseDoubleClick);
                            item.Header = data.Key;
                            this.tvFooter.Items.Add(item);
                            item.Tag = data;
                            // The string "Footer" gives the label the same handling as header
                            // items, leaving its Tag unset.
                            item.DataContext = "Footer";
                        }
                    }
                }
                else if (footerobj is Dictionary<string, FTransValuesData>)
                {
                    var tempheader = footerobj as Dictionary<string, FTransValuesData>;

                    if (tempheader != null)
                    {
                        tempheader = tempheader.OrderBy(x => x.Key).ToDictionary(y => y.Key, y => y.Value);

                        foreach (KeyValuePair<string, FTransValuesData> data in tempheader)
                        {
                            TreeViewItem item = new TreeViewItem();
                            item.MouseDoubleClick += new MouseButtonEventHandler(this.item_MouseDoubleClick);
                            item.Header = data.Key;
                            this.tvFooter.Items.Add(item);
                            item.Tag = data;
                            item.DataContext = "Footer";
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Seven fixed page items are listed in this order; they carry no Tag, so the label only
        /// takes the header text.
        /// </summary>
        private void GetPageItemsTreeView()
        {
            TreeViewItem item1 = new TreeViewItem();
            item1.MouseDoubleClick += new MouseButtonEventHandler(this.item_MouseDoubleClick);
            item1.Header = "NoOfPages";
            // "PageItems" makes item_MouseDoubleClick store that kind in the new label's Tag.
            item1.DataContext = "PageItems";
            this.tvPageItems.Items.Add(item1);

            TreeViewItem item2 = new TreeViewItem();
            item2.MouseDoubleClick += new MouseButtonEventHandler(this.item_MouseDoubleClick);
            item2.Header = "PageNo";
            item2.DataContext = "PageItems";
            this.tvPageItems.Items.Add(item2);

            TreeViewItem item3 = new TreeViewItem();
            item3.MouseDoubleClick += new MouseButtonEventHandler(this.item_MouseDoubleClick);
            item3.Header = "PrintDate";
            item3.DataContext = "PageItems";
            this.tvPageItems.Items.Add(item3);

            TreeViewItem item4 = new TreeViewItem();
            item4.MouseDoubleClick += new MouseButtonEventHandler(this.item_MouseDoubleClick);
            item4.Header = "PrintTime";
            item4.DataContext = "PageItems";
            this.tvPageItems.Items.Add(item4);

            TreeViewItem item5 = new TreeViewItem();
            item5.MouseDoubleClick += new MouseButtonEventHandler(this.item_MouseDoubleClick);
            item5.Header = "UserName";
            item5.DataContext = "PageItems";
            this.tvPageItems.Items.Add(item5);

            TreeViewItem item6 = new TreeViewItem();
            item6.MouseDoubleClick += new MouseButtonEventHandler(this.item_MouseDoubleClick);
            item6.Header = "OriginalDuplicate";
            item6.DataContext = "PageItems";
            this.tvPageItems.Items.Add(item6);

            TreeViewItem item7 = new TreeViewItem();
            item7.MouseDoubleClick += new MouseButtonEventHandler(this.item_MouseDoubleClick);
            item7.Header = "RowCountOfBody";
            item7.DataContext = "PageItems";
            this.tvPageItems.Items.Add(item7);

            // The page properties button sits in the tree as a plain item below the page items.
            Button button = new Button();
            button.Content = "Page Properties";
            button.Height = 23;
            button.Width = 90;

            button.Click += new RoutedEventHandler(btn_Click);
            this.tvPageItems.Items.Add(button);

            // The expander is kept in a field and added as the last item of the tree.
            this.companyInfoExpander = GetCompanyInfoExpanderData();
            this.tvPageItems.Items.Add(this.companyInfoExpander);
        }

        void btn_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is given the current page data so it opens with those values.
            PagePropertiesWindow win = new PagePropertiesWindow(this._pagePropertiesData);
            win.cwin.ShowDialog();

            if (win.cwin.OKClicked)
            {
                // On OK the dialog's data object replaces the field; on Cancel the previous object
                // is kept.
                this._pagePropertiesData = win._data;
            }
        }

        /// <summary>
        /// Lists the company info properties sorted by name; each tree item keeps its PropertyInfo
        /// in Tag.
        /// </summary>
        private Expander GetCompanyInfoExpanderData()
        {
            Expander expander = new Expander();
            expander.Header = "Company Info";
            expander.Width = 110;
            expander.FontWeight = FontWeights.Bold;

            // The instance is only used to get its type; its values are never read here.
            PrintableCompanyIntoData companyInfo = new PrintableCompanyIntoData();
            // Public instance properties are read through reflection, so a property added to that
            // class shows up here without any other change.
            PropertyInfo[] properties = companyInfo.GetType().GetProperties().OrderBy(x => x.Name).ToArray();

            StackPanel stp = new StackPanel();
            TreeView tvexpander = new TreeView();

            foreach (PropertyInfo property in properties)
            {
                TreeViewItem item = new TreeViewItem();
                item.MouseDoubleClick += new MouseButtonEventHandler(this.item_MouseDoubleClick);
                item.FontWeight = FontWeights.Regular;
                item.Header = property.Name;
                item.Tag = property;
                item.Width = 100;
                // "CompanyInfo" makes item_MouseDoubleClick store that kind in the label's Tag.
                item.DataContext = "CompanyInfo";
                tvexpander.Items.Add(item);
            }

            stp.Children.Add(tvexpander);
            expander.Content = stp;

            return expander;
        }

        /// <summary>
        /// Adds a field label for the double-clicked tree item to the current group box and shows
        /// its properties. gbPanel must be a group box that is on the canvas, otherwise the label
        /// is added to a panel that is never shown.
        /// </summary>
        public void item_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;

            // An item with no header adds nothing.
            if (item.Header != null)
            {
                FieldLabel lblField = new FieldLabel(item.Header.ToString());

                // The properties panel switches to the new label, so edits there apply to it right
                // away.
                this._propertiesPanel.DataContext = lblField.MyProperties;
                // The single-space entries select the blank choice in the decimal and date format
                // lists.
                this._propertiesPanel.comboDecimalPlaces.SelectedItem = " ";
                this._propertiesPanel.comboDateFormats.SelectedItem = " ";

                // The red border marks the new label, but _lastSelectedFieldLabel is not changed
                // here, so the next double-click on another label does not reset this border.
                lblField.label.BorderBrush = new SolidColorBrush(Colors.Red);

                // After a group box has been selected by double-click, new items go into that box
                // rather than into the box last created.
                if (this._lastSelectedGroupBox != null)
                {
                    this.gbPanel = this._lastSelectedGroupBox;
                }

                // The label keeps the panel's print mode so its properties panel knows which mode
                // to show.
                lblField.MyProperties.PrintMode = this.printMode;

                if (printMode.Equals("DraftPrint"))
                {
                    // In DraftPrint mode draft width and left are the design values times 7.2; for
                    // example a width of 50 gives a draft width of 360. Other modes copy the
                    // values unchanged.
                    lblField.MyProperties.DraftWidth = lblField.MyProperties.Width * 7.2;
                    // DraftLeft is taken from Left before Left is moved to the group box position
                    // just below, so it reflects the label's own initial left.
                    lblField.MyProperties.DraftLeft = lblField.MyProperties.Left * 7.2;
                }
                else
                {
                    lblField.MyProperties.DraftWidth = lblField.MyProperties.Width;
                    lblField.MyProperties.DraftLeft = lblField.MyProperties.Left;
                }

                // New field labels start at the top-left corner of the current group box.
                lblField.MyProperties.Left = this.gbPanel.MyProperties.Left;
                lblField.MyProperties.Top = this.gbPanel.MyProperties.Top;

                lblField.label.HorizontalAlignment = HorizontalAlignment.Left;
                lblField.label.VerticalAlignment = VerticalAlignment.Top;

                // Double-clicking the label later selects it; the delete menu removes it from its
                // box.
                lblField.label.MouseDoubleClick += new MouseButtonEventHandler(this.label_MouseDoubleClick);
                lblField.DeleteContextMenu += new DeleteLabelContextMenuHandler(this.lblField_DeleteContextMenu);

                // Header and footer items leave label.Tag unset; page and company items store
                // their source kind in it so the label kind can be told apart later.
                if (item.DataContext.ToString() == "Header" || item.DataContext.ToString() == "Footer")
                {
                }
                else if (item.DataContext.ToString() == "PageItems")
                {
                    lblField.label.Tag = item.DataContext.ToString();
                }
                else if (item.DataContext.ToString() == "CompanyInfo")
                {
                    lblField.label.Tag = item.DataContext.ToString();
                }

                // Both the box's label list and its visual children are updated, and
                // lblField_DeleteContextMenu removes the label from both.
                this.gbPanel._fieldLablesList.Add(lblField);
                this.gbPanel.Children.Add(lblField);
            }
        }

        public void label_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Label lb = sender as Label;
            // A field label's inner Label has the FieldLabel as its direct parent, which the cast
            // relies on.
            FieldLabel fl = lb.Parent as FieldLabel;

            // The previous selection is set back to a black border before the new one turns red.
            if (this._lastSelectedFieldLabel != null)
            {
                this._lastSelectedFieldLabel.label.BorderBrush = new SolidColorBrush(Colors.Black);
                lb.BorderBrush = new SolidColorBrush(Colors.Red);
            }
            else
            {
                lb.BorderBrush = new SolidColorBrush(Colors.Red);
            }

            fl.MyProperties.PrintMode = this.printMode;
            this._propertiesPanel.DataContext = fl.MyProperties;

            // When no decimal places are stored, both format lists are set to their blank entry.
            if (string.IsNullOrEmpty(fl.MyProperties.DecimalPlaces))
            {
                this._propertiesPanel.comboDecimalPlaces.SelectedItem = " ";
                this._propertiesPanel.comboDateFormats.SelectedItem = " ";
            }

            // The label is remembered so the next double-click can reset its border.
            this._lastSelectedFieldLabel = fl;

        }

        public void lblField_DeleteContextMenu(object sender, RoutedEventArgs e)
        {
            FieldLabel fl = sender as FieldLabel;
            // Only a label whose parent is a group box is removed; for any other parent nothing
            // happens.
            GroupBoxPanel gp = fl.Parent as GroupBoxPanel;

            if (gp != null)
            {
                gp._fieldLablesList.Remove(fl);
                gp.Children.Remove(fl);
            }
        }


        #region For One Body

        /// <summary>
        /// Creates the single default body grid, named "Body" plus a number, marks it selected and
        /// registers it in _dgCollection.
        /// </summary>
        public void GetBodyDataGridForOneBody()
        {
            DataGridCollection newDG = new DataGridCollection();

            // The default body starts selected, so fields checked on the Body tab add columns to
            // it.
            newDG.SelectedBody = 1;
            this._dgPanel = new MyDraggablePanel();

            // The default body is placed at left 0 and top 300 on the canvas.
            Canvas.SetLeft(this._dgPanel, 0);
            Canvas.SetTop(this._dgPanel, 300);

            PrintableDataGrid dgForBody = new PrintableDataGrid();

            dgForBody.Height = 200;
            dgForBody.Background = Brushes.AliceBlue;

            // With no bodies registered the number is 0 + 1, which gives "Body1".
            int count = this._dgCollection.Count + 1;

            // BodyName is set to the grid name, and GetRequiredDataGrid and the footer-after-body
            // list look bodies up by these names.
            dgForBody.Name = "Body" + count;
            dgForBody._propertiesData.BodyName = dgForBody.Name;

            if (this.isMultipleBodyHitting)
            {
                dgForBody.bodydeleteMenu.Visibility = Visibility.Visible;
            }

            dgForBody.bodyPropertiesMenu.Click += new RoutedEventHandler(bodyPropertiesMenu_Click);
            dgForBody.addFormulaColumnMenu.Click += new RoutedEventHandler(addFormulaColumnMenu_Click);
            dgForBody.addFIColumnMenu.Click += new RoutedEventHandler(addFIColumnMenu_Click);
            dgForBody.bodydeleteMenu.Click += new RoutedEventHandler(bodydeleteMenu_Click);
            // If the style dictionary has no such key, the indexer returns null and the grid keeps
            // the default header style.
            dgForBody.ColumnHeaderStyle = (Style)this.MyStyle["DataGridColumnHeaderStyle"];

            // Unlike AddBodyDataToThePanel, this panel holds only the grid, with no selection
            // check box and no row layout.
            this._dgPanel.Children.Add(dgForBody);
            this.mypanel.PrintPanel.Children.Add(this._dgPanel);

            newDG.PrintableDG = dgForBody;

            // The grid registers itself in _dgCollection, unlike AddBodyDataToThePanel, which
            // leaves that to the caller.
            this._dgCollection.Add(newDG);
        }

        /// <summary>
        /// Opens the body properties window for the clicked grid, acting only when that body is the
        /// selected one. The first list holds the names of numeric columns for banding; formula
        /// columns contribute their caption to it and their formula name to the full list.
        /// </summary>
        public void bodyPropertiesMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mItem = sender as MenuItem;
            ContextMenu cMenu = mItem.Parent as ContextMenu;
            PrintableDataGrid templateName = cMenu.Tag as PrintableDataGrid;

            List<DataGridCollection> temporaryList = this.GetRequiredDataGrid(templateName.Name);

            if (temporaryList != null && temporaryList.Count > 0)
            {
                if (temporaryList[0].SelectedBody == 1)
                {
                    List<string> COlumns = new List<string>();
                    List<string> BANDCol = new List<string>();

                    // Every column is cast to PrintableDataGridTextColumn by the foreach, so a
                    // column of any other type makes this loop throw.
                    foreach (PrintableDataGridTextColumn item in templateName.Columns)
                    {
                        // Non-numeric columns go only into the full list; for example, a numeric
                        // column "Qty" goes into both lists, while a non-numeric column "Item"
                        // goes only into the full list.
                        if (item._columnPropertiesData.ColumnType == "NonNumericColumn")
                        {
                            if (item._columnPropertiesData.IsFormula)
                                COlumns.Add(item._columnPropertiesData.FormulaName);
                            else
                                COlumns.Add(item._columnPropertiesData.Name);
                        }
                        else
                        {
                            if (item._columnPropertiesData.IsFormula)
                            {
                                BANDCol.Add(item._columnPropertiesData.Caption);
                                COlumns.Add(item._columnPropertiesData.FormulaName);
                            }
                            else
                            {
                                BANDCol.Add(item._columnPropertiesData.Name);
                                COlumns.Add(item._columnPropertiesData.Name);
                            }

                        }

                    }

                    // The dialog gets the numeric names, all names and the grid itself.
                    BodyPropertiesWindowsUC win = new BodyPropertiesWindowsUC(BANDCol, COlumns, templateName);

                    // The grid's parent is its draggable panel; for a grid placed elsewhere the
                    // position is not preset.
                    MyDraggablePanel myDraggablePanel = templateName.Parent as MyDraggablePanel;

                    if (myDraggablePanel != null)
                    {
                        // The dialog gets the panel's position relative to the canvas so it can
                        // show and edit the current placement.
                        win._data.Left = myDraggablePanel.TranslatePoint(new Point(0, 0), this.mypanel.PrintPanel).X;
                        win._data.Top = myDraggablePanel.TranslatePoint(new Point(0, 0), this.mypanel.PrintPanel).Y;
                    }
                    win.cwin.ShowDialog();

                    // This dialog reports OK through its own OkClicked flag, not through cwin.
                    if (win.OkClicked)
                    {
                        // The dialog's data object replaces the grid's properties, and height,
                        // position and header height are then applied from it.
                        templateName._propertiesData = win._data;

                        templateName.Height = win._data.Height;
                        Canvas.SetLeft(myDraggablePanel, win._data.Left);
                        Canvas.SetTop(myDraggablePanel, win._data.Top);
                        templateName.ColumnHeaderHeight = win._data.ColumnHeaderHeight;

                        // An empty grid skips the font copy.
                        if (templateName.Columns.Count > 0)
                        {
                            foreach (PrintableDataGridTextColumn item in templateName.Columns)
                            {
                                // The body-level font settings are copied onto each column,
                                // replacing any font set per column.
                                item._columnPropertiesData.ColumnRowsFontSize = templateName._propertiesData.FontSize;
                                item._columnPropertiesData.ColumnRowsFontStyle = templateName._propertiesData.FontStyle;
                                item._columnPropertiesData.ColumnRowsFontType = templateName._propertiesData.FontType;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches bodies by the grid's Name; every caller uses only the first match.
        /// </summary>
        private List<DataGridCollection> GetRequiredDataGrid(string dgName)
        {
            // Name equality is case-sensitive, and an empty list means no body has that grid name.
            List<DataGridCollection> temporaryList = this._dgCollection.Where(x => x.PrintableDG.Name.Equals(dgName)).ToList();

            return temporaryList;
        }

        public void addFormulaColumnMenu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem mItem = sender as MenuItem;
                ContextMenu cMenu = mItem.Parent as ContextMenu;
                PrintableDataGrid templateName = cMenu.Tag as PrintableDataGrid;

                List<DataGridCollection> temporaryList = this.GetRequiredDataGrid(templateName.Name);

                if (temporaryList != null && temporaryList.Count > 0)
                {
                    if (temporaryList[0].SelectedBody == 1)
                    {
                        ListBoxItem item = new ListBoxItem();
                        CheckBox ch = new CheckBox();

                        ch.Checked += new RoutedEventHandler(ch_Checked);
                        ch.Unchecked += new RoutedEventHandler(ch_Unchecked);

                        PrintableBodyColumnPropertiesData colData = new PrintableBodyColumnPropertiesData();

                        PrintableDataGridTextColumn textcol = new PrintableDataGridTextColumn(colData);

                        // The dialog edits the new column, and its formula fields come back
                        // through uc._Data.
                        ColumnPropertiesWindowUC uc = new ColumnPropertiesWindowUC(textcol);
                        // The formula name box gets focus before the dialog opens.
                        uc.txtFormulaName.Focus();
                        uc.cwin.ShowDialog();

                        if (uc.cwin.OKClicked)
                        {
                            //ToolTip = Original Column
                            //Content = Formula
                            //Name = Unique name

                            if (!string.IsNullOrEmpty(uc._Data.Formula) && !string.IsNullOrEmpty(uc._Data.FormulaName))
                            {
                                // Every body whose SelectedBody is 1 is searched in turn, so the
                                // title is unique across all selected bodies and not just the one
                                // whose menu was clicked.
                                string formulaTitle = "Formula1";

                                // For example, if the selected body already lists Formula1, the
                                // search returns Formula2.
                                foreach (DataGridCollection item2 in _dgCollection)
                                {
                                    if (item2.SelectedBody == 1)
                                    {
                                        formulaTitle = this.GetFormulaColumnTitle(item2, formulaTitle, 1);
                                    }
                                }

                                // Name carries the unique formula title, ToolTip the column it was
                                // derived from and Content the formula text; ch_Checked reads
                                // these three fields back to build the column properties.
                                ch.Name = formulaTitle;
                                ch.ToolTip = uc._Data.FormulaName; //original column property
                                ch.Content = uc._Data.Formula;
                                ch.ContentStringFormat = "Formula";

                                item.Content = ch;
                                item.Name = ch.Name;
                                item.ToolTip = ch.ToolTip;

                                foreach (DataGridCollection item2 in _dgCollection)
                                {
                                    if (item2.SelectedBody == 1)
                                    {
                                        item2.Lb.Items.Add(item);
                                    }
                                }

                                // Setting IsChecked raises ch_Checked, which creates the grid
                                // column; the item must already be in the list box and its fields
                                // set before this line.
                                ch.IsChecked = true;

                                // When IsFooterAlso is 1 the formula text is also placed as a
                                // label in the current group box.
                                if (uc._Data.IsFooterAlso == 1)
                                {
                                    this.FormulaColumnForFooter(uc._Data.Formula);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Returns the first "FormulaN" name not yet used as an item name in the body's list box,
        /// counting up from the passed number. Example: with Formula1 and Formula2 already present,
        /// a call with "Formula1" and 1 returns "Formula3". Recursion depth equals the number of
        /// consecutive taken names.
        /// </summary>
        private string GetFormulaColumnTitle(DataGridCollection dgc, string formulaTitle, int i)
        {
            // Only ListBoxItem entries are checked, by their Name; other kinds of items in the
            // list are ignored.
            List<ListBoxItem> filteredLb = dgc.Lb.Items.OfType<ListBoxItem>().Where(x => x.Name.ToString().Equals(formulaTitle)).ToList();

            if (filteredLb != null && filteredLb.Count() > 0)
            {
                // The number goes up by one on each taken name, so the first free name is
                // returned.
                i = i + 1;
                formulaTitle = "Formula" + i;
                formulaTitle = this.GetFormulaColumnTitle(dgc, formulaTitle, i);
            }

            return formulaTitle;
        }

        public void FormulaColumnForFooter(string content)
        {
            // The label starts with the text "FormulaOptionIsEnabled", and its content is replaced
            // below with the passed text.
            FieldLabel lblField = new FieldLabel("FormulaOptionIsEnabled");

            this._propertiesPanel.DataContext = lblField.MyProperties;

            lblField.label.BorderBrush = new SolidColorBrush(Colors.Red);

            // A selected group box, when there is one, receives the label, as in the other
            // add-label paths.
            if (this._lastSelectedGroupBox != null)
            {
                this.gbPanel = this._lastSelectedGroupBox;
            }

            lblField.MyProperties.PrintMode = printMode;

            // The same 7.2 draft scaling applies here as for field labels.
            if (printMode.Equals("DraftPrint"))
            {
                lblField.MyProperties.DraftWidth = lblField.MyProperties.Width * 7.2;
                lblField.MyProperties.DraftLeft = lblField.MyProperties.Left * 7.2;
            }
            else
            {
                lblField.MyProperties.DraftWidth = lblField.MyProperties.Width;
                lblField.MyProperties.DraftLeft = lblField.MyProperties.Left;
            }

            lblField.MyProperties.Left = this.gbPanel.MyProperties.Left;
            lblField.MyProperties.Top = this.gbPanel.MyProperties.Top;

            lblField.label.HorizontalAlignment = HorizontalAlignment.Left;
            lblField.label.VerticalAlignment = VerticalAlignment.Top;

            lblField.label.MouseDoubleClick += new MouseButtonEventHandler(this.label_MouseDoubleClick);
            lblField.DeleteContextMenu += new DeleteLabelContextMenuHandler(this.lblField_DeleteContextMenu);

            // The "Formula" Tag marks this label as a formula label, separate from field, page and
            // company labels.
            lblField.label.Tag = "Formula";
            // btnFormula_Click passes an empty string, which gives a label with empty content.
            lblField.label.Content = content;

            this.gbPanel._fieldLablesList.Add(lblField);
            this.gbPanel.Children.Add(lblField);
        }

        /// <summary>
        /// Removes the column stored in the check box Tag from every selected body; when the Tag is
        /// not a column, the value passed to Remove is null.
        /// </summary>
        public void ch_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox ch = sender as CheckBox;
            // The Tag holds the column that ch_Checked created, so this removes exactly that
            // column.
            PrintableDataGridTextColumn column = ch.Tag as PrintableDataGridTextColumn;

            foreach (DataGridCollection item2 in this._dgCollection)
            {
                if (item2.SelectedBody == 1)
                {
                    // DataGridColumnCollection.Remove returns false and changes nothing when the
                    // column is not in the grid.
                    item2.PrintableDG.Columns.Remove(column);
                }
            }
        }

        /// <summary>
        /// Builds a grid column from a field check box. ContentStringFormat marks the kind:
        /// "Formula" takes the caption from ToolTip and the name from the formula text in Content,
        /// "FIColumn" and plain fields take the name from the check box Name.
        /// </summary>
        public void ch_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox ch = sender as CheckBox;

            // Check boxes built without Content take their Name, so the caption and name code
            // below always has text to read.
            if (ch.Content == null)
            {
                ch.Content = ch.Name;
            }

            PrintableBodyColumnPropertiesData colData;

            // A Tag holding column properties (FI columns), or an FI column built earlier, is
            // reused so the values entered in the dialog survive; any other Tag, or none, starts
            // from empty properties.
            if (ch.Tag != null)
            {
                colData = ch.Tag as PrintableBodyColumnPropertiesData;

                if (colData == null)
                {
                    PrintableDataGridTextColumn previousColumn = ch.Tag as PrintableDataGridTextColumn;

                    if (previousColumn != null && ch.ContentStringFormat == "FIColumn")
                        colData = previousColumn._columnPropertiesData;
                    else
                        colData = new PrintableBodyColumnPropertiesData();
                }
            }
            else
            {
                colData = new PrintableBodyColumnPropertiesData();
            }

            if (colData != null)
            {
                // An existing caption is kept for plain and FI fields; formula fields always get
                // their caption again from ToolTip.
                if (!string.IsNullOrEmpty(colData.Caption))
                {
                    if (ch.ContentStringFormat == "Formula")
                    {
                        colData.Caption = ch.ToolTip.ToString();
                        colData.FormulaName = ch.Name;
                    }
                }
                else
                {
                    if (ch.ContentStringFormat == "Formula")
                    {
                        colData.Caption = ch.ToolTip.ToString();
                        colData.FormulaName = ch.Name;
                    }
                    else
                    {
                        colData.Caption = ch.Content.ToString();
                    }
                }

                // For formulas the column Name becomes the formula text, which removeMenu_Click
                // later matches against the check box Content.
                if (ch.ContentStringFormat == "Formula")
                {
                    colData.Name = ch.Content.ToString();
                    colData.IsFormula = true;
                }
                else if (ch.ContentStringFormat == "FIColumn")
                {
                    colData.Name = ch.Name;
                    colData.IsFIColumn = true;
                }
                else
                {
                    colData.Name = ch.Name;
                }

                // A new column is built each time the box is checked; unchecking removed the
                // earlier one.
                PrintableDataGridTextColumn textcol = new PrintableDataGridTextColumn(colData);

                // The column's own menu items open its properties or remove it through its field
                // check box.
                textcol.propertiesMenu.Click += new RoutedEventHandler(this.ProperitesMenu_Click);
                textcol.removeMenu.Click += new RoutedEventHandler(removeMenu_Click);

                // An explicit check box width wins; otherwise the default is 72 in DraftPrint mode
                // and 100 in every other mode.
                if (ch.Width > 0)
                {
                    textcol.Width = ch.Width;
                }
                else
                {
                    if (printMode.Equals("DraftPrint"))
                    {
                        textcol.Width = 72;
                    }
                    else
                    {
                        textcol.Width = 100;
                    }

                }

                // The Tag is replaced with the created column so ch_Unchecked can find and remove
                // that exact column; after this the Tag no longer holds the properties object.
                ch.Tag = textcol;

                // The same column instance is added to every selected body, and BodyName ends as
                // the name of the last selected body visited.
                foreach (DataGridCollection item2 in this._dgCollection)
                {
                    if (item2.SelectedBody == 1)
                    {
                        textcol._columnPropertiesData.BodyName = item2.PrintableDG.Name;
                        item2.PrintableDG.Columns.Add(textcol);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the band choices for the column's properties dialog. The list starts with an
        /// empty entry for "no band"; band links that point to a column no longer in the grid are
        /// cleared first.
        /// </summary>
        public void ProperitesMenu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                List<string> BAND = new List<string>();
                List<string> removedCols = new List<string>();
                MenuItem mItem = sender as MenuItem;
                ContextMenu cMenu = mItem.Parent as ContextMenu;
                PrintableDataGridTextColumn column = cMenu.Tag as PrintableDataGridTextColumn;

                // ch_Checked set BodyName to the grid Name, so the lookup by grid name finds the
                // column's body.
                List<DataGridCollection> tempList = this.GetRequiredDataGrid(column._columnPropertiesData.BodyName);

                if (tempList != null && tempList.Count > 0)
                {
                    foreach (DataGridCollection item in tempList)
                    {
                        if (item.SelectedBody == 1)
                        {
                            if (item != null)
                            {
                                if (item.PrintableDG.Columns != null && item.PrintableDG.Columns.Count() > 0)
                                {
                                    // The first band choice is the empty entry, meaning no band.
                                    BAND.Add(string.Empty);

                                    foreach (PrintableDataGridTextColumn item2 in item.PrintableDG.Columns)
                                    {
                                        if (!string.IsNullOrEmpty(item2._columnPropertiesData.BandColumn))
                                        {
                                            // removedCols collects each band target that is still
                                            // a column of this grid.
                                            foreach (PrintableDataGridTextColumn item3 in item.PrintableDG.Columns)
                                            {
                                                if (item2._columnPropertiesData.BandColumn.Equals(item3._columnPropertiesData.Name))
                                                {
                                                    removedCols.Add(item2._columnPropertiesData.BandColumn);
                                                    break;
                                                }
                                            }

                                            if (!removedCols.Contains(item2._columnPropertiesData.BandColumn))
                                                item2._columnPropertiesData.BandColumn = string.Empty;
                                        }
                                    }

                                    // For example, with columns A, B and C where B is banded to A,
                                    // opening C gives only the empty entry, B gives the empty
                                    // entry plus A and C, and A gives an empty list.
                                    foreach (PrintableDataGridTextColumn item2 in item.PrintableDG.Columns)
                                    {
                                        // When another column is already banded to this column,
                                        // the choices are cleared and the scan stops, so a column
                                        // that is a band target gets no band options.
                                        if (!item2._columnPropertiesData.BandColumn.Equals(column._columnPropertiesData.Name))
                                        {
                                            if (removedCols != null)
                                            {
                                                // A column is offered when it is another column, has
                                                // no band of its own and is not already a band
                                                // target; the column's own current band is offered
                                                // as well.
                                                if (!item2._columnPropertiesData.Name.Equals(column._columnPropertiesData.Name) && string.IsNullOrEmpty(item2._columnPropertiesData.BandColumn) && !removedCols.Contains(item2._columnPropertiesData.Name))
                                                    BAND.Add(item2._columnPropertiesData.Name);
                                                else if (item2._columnPropertiesData.Name.Equals(column._columnPropertiesData.Name) && !string.IsNullOrEmpty(item2._columnPropertiesData.BandColumn))
                                                {
                                                    BAND.Add(item2._columnPropertiesData.BandColumn);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            BAND.Clear();
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The dialog gets the band choices and the print mode along with the column.
                ColumnPropertiesWindowUC win = new ColumnPropertiesWindowUC(column, BAND, this.printMode);

                win.cwin.ShowDialog();

                if (win.cwin.OKClicked)
                {
                    string tempcaption = win._Data.Caption;
                    // The menu's DataContext is the header TextBlock, so the visible caption
                    // changes along with the data.
                    TextBlock dt = cMenu.DataContext as TextBlock;

                    if (!string.IsNullOrEmpty(tempcaption))
                    {
                        column._columnPropertiesData.Caption = tempcaption;
                        dt.Text = tempcaption;
                    }
                    else
                    {
                        column._columnPropertiesData.Caption = column._columnPropertiesData.Name;
                        dt.Text = column._columnPropertiesData.Name;
                    }

                    // The caption is written to the old properties object, then the whole object
                    // is replaced with the dialog data, so the caption in the dialog data is what
                    // is kept.
                    column._columnPropertiesData = win._Data;
                    // The column width follows the width entered in the dialog.
                    column.Width = win._Data.Width;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Finds the field check box whose Content equals the column name and unchecks it, which
        /// removes the column through ch_Unchecked. Formula entries are also removed from the list;
        /// plain fields stay so they can be checked again.
        /// </summary>
        private void removeMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            ContextMenu cMenu = menu.Parent as ContextMenu;
            // Nothing happens when the menu's Tag is not a column.
            PrintableDataGridTextColumn col = cMenu.Tag as PrintableDataGridTextColumn;

            if (col != null)
            {
                foreach (DataGridCollection item in this._dgCollection)
                {
                    if (item.SelectedBody == 1)
                    {
                        // The column is matched in the field list of each selected body.
                        foreach (ListBoxItem itt in item.Lb.Items)
                        {
                            CheckBox check = itt.Content as CheckBox;

                            if (check != null)
                            {
                                // This works for all kinds because Content equals the column Name:
                                // plain fields have the key in both, FI columns the title, and
                                // formula columns have their formula text copied into Name by
                                // ch_Checked.
                                if (check.Content.ToString() == col._columnPropertiesData.Name)
                                {
                                    // Unchecking raises ch_Unchecked, which removes the column
                                    // from every selected body.
                                    check.IsChecked = false;

                                    if (col._columnPropertiesData.IsFormula)
                                    {
                                        item.Lb.Items.Remove(itt);
                                    }
                                    // The loop stops right after the removal, so the list is not
                                    // enumerated again after it has changed.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// A body is removed only while more than one exists, so the last body always remains.
        /// </summary>
        public void bodydeleteMenu_Click(object sender, RoutedEventArgs e)
        {
            if (this._dgCollection.Count > 1)
            {
                MenuItem mItem = sender as MenuItem;
                ContextMenu cMenu = mItem.Parent as ContextMenu;
                PrintableDataGrid templateName = cMenu.Tag as PrintableDataGrid;

                // Bodies are matched by grid Name, and only the first match is removed.
                List<DataGridCollection> temporaryList = this._dgCollection.Where(x => x.PrintableDG.Name.Equals(templateName.Name)).ToList();

                if (temporaryList != null && temporaryList.Count > 0)
                {
                    // The body leaves _dgCollection first, so it no longer receives columns and
                    // its name leaves the footer-after-body list.
                    this._dgCollection.Remove(temporaryList[0]);

                    MyDraggablePanel bodyPanel = templateName.Parent as MyDraggablePanel;

                    if (bodyPanel != null)
                    {
                        // The grid is detached from its panel, and the panel is then removed from
                        // the canvas.
                        bodyPanel.Children.Remove(templateName);
                        this.mypanel.PrintPanel.Children.Remove(bodyPanel);
                    }
                }
            }
        }

        public void img_DeleteContextMenu(object sender, RoutedEventArgs e)
        {
            PrintableImage image = sender as PrintableImage;

            if (image != null)
            {
                // Every image sits in its own draggable panel, so removing the panel removes the
                // image from the canvas.
                MyDraggablePanel d = image.Parent as MyDraggablePanel;

                if (d != null)
                {
                    d.Children.Remove(image);
                    this.mypanel.PrintPanel.Children.Remove(d);

                    // The panel is also removed from the header list, where btnImage_Click
                    // registered it.
                    this._listHeaderDragPanel.Remove(d);
                }
            }
        }

        public void imagePropertiesMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mitem = sender as MenuItem;

            if (mitem != null)
            {
                ContextMenu cmenu = mitem.Parent as ContextMenu;

                if (cmenu != null)
                {
                    PrintableImage image = cmenu.Tag as PrintableImage;

                    if (image != null)
                    {
                        // The dialog edits the image, and its position and size are preset from
                        // the parent panel below.
                        ImagePropertiesWindow cwin = new ImagePropertiesWindow(image);

                        MyDraggablePanel d = null;
                        if (image.Parent != null)
                        {
                            d = image.Parent as MyDraggablePanel;

                            // TranslatePoint gives the panel's top-left corner in canvas
                            // coordinates, which is what the dialog edits.
                            cwin.data.Left = d.TranslatePoint(new Point(0, 0), this.mypanel.PrintPanel).X;
                            cwin.data.Top = d.TranslatePoint(new Point(0, 0), this.mypanel.PrintPanel).Y;
                            cwin.data.Width = d.Width;
                            cwin.data.Height = d.Height;
                        }

                        cwin.cwin.ShowDialog();

                        if (cwin.cwin.OKClicked)
                        {
                            if (d != null)
                            {
                                d.Height = cwin.data.Height;
                                // The width is always set from the new height with a 4:3 ratio;
                                // for example a height of 75 gives a width of 100, and the width
                                // entered in the dialog is not applied.
                                d.Width = Convert.ToDouble(d.Height / .75);
                                // The new position is applied through the canvas attached
                                // properties.
                                Canvas.SetLeft(d, cwin.data.Left);
                                Canvas.SetTop(d, cwin.data.Top);
                            }
                        }
                    }
                }
            }
        }

        public void gbPanel_DeleteContextMenu(object sender, RoutedEventArgs e)
        {
            // Deleting from the context menu always asks for confirmation when the box has
            // contents.
            this.GroupBoxesDeleteProcess(sender, true);
        }

        /// <summary>
        /// To Remove Group Boxes While Loading and Deleteing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="msgRequired"></param>
        private void GroupBoxesDeleteProcess(object sender, bool msgRequired)
        {
            // The sender is the group box panel that raised its delete event.
            GroupBoxPanel gp = sender as GroupBoxPanel;

            // A box with titles or field labels asks for confirmation only when msgRequired is
            // true; an empty box is removed without a prompt.
            if (gp._listTitles.Count > 0 || gp._fieldLablesList.Count > 0)
            {
                if (msgRequired)
                {
                    if (MessageBox.Show("Are you sure do you want delete the Group box?", "Message", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                    {
                        // Cancelling the prompt leaves the box and its contents untouched.
                        gp._groupBoxList.Remove(gp);
                        // Clearing the children drops the box's labels together with the box.
                        gp.Children.Clear();
                        this.gbPanelList.Remove(gp);

                        this.mypanel.PrintPanel.Children.Remove(gp);
                    }
                }
                else
                {
                    gp._groupBoxList.Remove(gp);
                    gp.Children.Clear();
                    this.gbPanelList.Remove(gp);

                    this.mypanel.PrintPanel.Children.Remove(gp);
                }
            }
            else
            {
                // An empty box has no labels to clear and is removed from both lists and the
                // canvas.
                gp._groupBoxList.Remove(gp);
                this.gbPanelList.Remove(gp);

                this.mypanel.PrintPanel.Children.Remove(gp);
            }
        }


        public void groupBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PrintableGroupBox groupbox = sender as PrintableGroupBox;
            // The clicked group box sits directly inside its GroupBoxPanel, and that panel's
            // properties are what the panel edits.
            GroupBoxPanel parent = groupbox.Parent as GroupBoxPanel;

            if (this._lastSelectedGroupBox != null)
            {
                this._lastSelectedGroupBox.groupBox.BorderBrush = new SolidColorBrush(Colors.Black);
                groupbox.BorderBrush = new SolidColorBrush(Colors.Red);
            }
            else
            {
                groupbox.BorderBrush = new SolidColorBrush(Colors.Red);
            }

            // The Type marks these properties as belonging to a group box for the properties
            // panel.
            parent.MyProperties.Type = "GroupBox";
            parent.MyProperties.PrintMode = this.printMode;

            // The box position at the time of selection is kept beside the current one, so a later
            // move can be compared with it.
            parent.MyProperties.previousGBLeft = parent.MyProperties.Left;
            parent.MyProperties.previousGBTop = parent.MyProperties.Top;

            // The properties object gets a reference to the box's own list of boxes.
            parent.MyProperties._groupBoxList = parent._groupBoxList;

            this._propertiesPanel.DataContext = parent.MyProperties;
            // The footer-after-body list is refreshed, since the panel now shows the box's
            // properties and may restore its saved choice.
            this.PrintableBodiesLists();

            // From now on every add-label path puts new labels into this box.
            this._lastSelectedGroupBox = parent;
        }

        public void modifyBarcodeImageProperties_Click(object sender, RoutedEventArgs e)
        {
            MenuItem modifyMenuItem = sender as MenuItem;

            if (modifyMenuItem != null)
            {
                ContextMenu cmenu = modifyMenuItem.Parent as ContextMenu;
                if (cmenu != null)
                {
                    if (cmenu.Tag != null)
                    {
                        FieldLabel fieldLabel = cmenu.Tag as FieldLabel;
                        if (fieldLabel != null)
                        {
                            // Barcode settings live in the label's MyProperties.Tag, not in the
                            // label's own Tag.
                            if (fieldLabel.MyProperties.Tag != null)
                            {
                                BarcodeImagePropertiesData existingBarcodeImagePropertiesData = fieldLabel.MyProperties.Tag as BarcodeImagePropertiesData;
                                if (existingBarcodeImagePropertiesData != null)
                                {
                                    // The values are copied into a new dialog, so cancelling
                                    // leaves the stored settings unchanged.
                                    BarcodeImagePropertiesUC barcodeImageUC = new BarcodeImagePropertiesUC();

                                    barcodeImageUC._barcodeImagePropertiesData.Data = existingBarcodeImagePropertiesData.Data;
                                    barcodeImageUC._barcodeImagePropertiesData.Member = existingBarcodeImagePropertiesData.Member;
                                    barcodeImageUC._barcodeImagePropertiesData.EncodeType = existingBarcodeImagePropertiesData.EncodeType;

                                    barcodeImageUC._barcodeImagePropertiesData.BarcodeWidth = existingBarcodeImagePropertiesData.BarcodeWidth;
                                    barcodeImageUC._barcodeImagePropertiesData.BarcodeHeight = existingBarcodeImagePropertiesData.BarcodeHeight;
                                    barcodeImageUC._barcodeImagePropertiesData.IncludeLabel = existingBarcodeImagePropertiesData.IncludeLabel;
                                    barcodeImageUC._barcodeImagePropertiesData.BarcodeAlignment = existingBarcodeImagePropertiesData.BarcodeAlignment;
                                    barcodeImageUC._barcodeImagePropertiesData.LableSize = existingBarcodeImagePropertiesData.LableSize;
                                    barcodeImageUC._barcodeImagePropertiesData.LableFontStyle = existingBarcodeImagePropertiesData.LableFontStyle;
                                    barcodeImageUC._barcodeImagePropertiesData.LableFontType = existingBarcodeImagePropertiesData.LableFontType;
                                    barcodeImageUC._barcodeImagePropertiesData.LableAlignment = existingBarcodeImagePropertiesData.LableAlignment;
                                    barcodeImageUC._barcodeImagePropertiesData.IsBarcodeProperty = existingBarcodeImagePropertiesData.IsBarcodeProperty;
                                    barcodeImageUC._barcodeImagePropertiesData.RowWiseGap = existingBarcodeImagePropertiesData.RowWiseGap;
                                    barcodeImageUC._barcodeImagePropertiesData.ColumnWiseGap = existingBarcodeImagePropertiesData.ColumnWiseGap;

                                    barcodeImageUC.cwin.ShowDialog();

                                    if (barcodeImageUC.cwin.OKClicked)
                                    {
                                        // When Data, Member or EncodeType is empty the changes are
                                        // dropped, and no message is shown, unlike
                                        // btnBarcodeImage_Click.
                                        if (!string.IsNullOrEmpty(barcodeImageUC._barcodeImagePropertiesData.Data) && !string.IsNullOrEmpty(barcodeImageUC._barcodeImagePropertiesData.Member) && !string.IsNullOrEmpty(barcodeImageUC._barcodeImagePropertiesData.EncodeType))
                                        {
                                            fieldLabel.label.Tag = "BarcodeImage";
                                            // The label shows the barcode member name.
                                            fieldLabel.label.Content = barcodeImageUC._barcodeImagePropertiesData.Member;
                                            fieldLabel.MyProperties.Tag = barcodeImageUC._barcodeImagePropertiesData;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public void modifyMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem modifyMenuItem = sender as MenuItem;

            if (modifyMenuItem != null)
            {
                ContextMenu cmenu = modifyMenuItem.Parent as ContextMenu;
                if (cmenu != null)
                {
                    if (cmenu.Tag != null)
                    {
                        FieldLabel fl = cmenu.Tag as FieldLabel;
                        if (fl != null)
                        {
                            if (fl.label.Tag != null)
                            {
                                // The dialog offers the body names from the nested body list.
                                List<string> body = this.GetBodyNamesList();

                                // Only labels whose Tag holds function data are edited; other
                                // labels with a Tag are left as they are.
                                FunctionColumnData existingFuncColdata = fl.label.Tag as FunctionColumnData;

                                if (existingFuncColdata != null)
                                {
                                    FunctionColumPropertyWindow funcWin = new FunctionColumPropertyWindow(body);
                                    funcWin._functionColumnData.Data = existingFuncColdata.Data;
                                    funcWin._functionColumnData.Member = existingFuncColdata.Member;
                                    funcWin._functionColumnData.Condition = existingFuncColdata.Condition;
                                    funcWin._functionColumnData.ConditionValue = existingFuncColdata.ConditionValue;
                                    funcWin._functionColumnData.SubMember = existingFuncColdata.SubMember;
                                    funcWin._functionColumnData.SubCondition = existingFuncColdata.SubCondition;
                                    funcWin._functionColumnData.SubConditionValue = existingFuncColdata.SubConditionValue;
                                    funcWin._functionColumnData.PrintableValue = existingFuncColdata.PrintableValue;

                                    funcWin.cwin.ShowDialog();

                                    if (funcWin.cwin.OKClicked)
                                    {
                                        string fieldString = string.Empty;

                                        // Only valid data replaces the Tag, and the label shows
                                        // the text built by FunctionValidation.
                                        if (FunctionValidation(funcWin, out fieldString))
                                        {
                                            fl.label.Tag = funcWin._functionColumnData;
                                            fl.label.Content = fieldString;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public void lblTitle_DeleteContextMenu(object sender, RoutedEventArgs e)
        {
            TitleLabel tl = sender as TitleLabel;
            // A title label is removed only when it sits in a group box.
            GroupBoxPanel gp = tl.Parent as GroupBoxPanel;

            if (gp != null)
            {
                gp._listTitles.Remove(tl);
                gp.Children.Remove(tl);
            }
        }

        public void Titlelabel_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Label lb = sender as Label;
            // A title label's inner Label has the TitleLabel as its direct parent.
            TitleLabel fl = lb.Parent as TitleLabel;

            if (this._lastSelectedFieldLabel != null)
            {
                this._lastSelectedFieldLabel.label.BorderBrush = new SolidColorBrush(Colors.Black);
                lb.BorderBrush = new SolidColorBrush(Colors.Red);
            }
            else
            {
                lb.BorderBrush = new SolidColorBrush(Colors.Red);
            }

            fl.MyProperties.PrintMode = this.printMode;
            this._propertiesPanel.DataContext = fl.MyProperties;

            // Field and title labels share this field, so selecting one kind resets the border of
            // the other.
            this._lastSelectedFieldLabel = fl;

        }

        #region Mouse L click events for buttons
        private void btnGroupBox_Click(object sender, RoutedEventArgs e)//Group Box
        {
            // A new box is built on each click and becomes the target for new labels.
            this.gbPanel = new GroupBoxPanel();
            // The new box becomes the selected one only when a box was already selected; until
            // some box is double-clicked, new items go into the box last created.
            if (this._lastSelectedGroupBox != null)
            {
                this._lastSelectedGroupBox = this.gbPanel;
            }

            // The properties panel now shows the new box.
            this._propertiesPanel.DataContext = this.gbPanel.MyProperties;
            this.gbPanel.MyProperties.PrintMode = this.printMode;

            this.gbPanel.groupBox.BorderBrush = new SolidColorBrush(Colors.Red);

            // A zero margin puts the group box edge at the panel edge.
            this.gbPanel.groupBox.Margin = new Thickness(0);

            this.gbPanel.groupBox.HorizontalAlignment = HorizontalAlignment.Left;
            this.gbPanel.groupBox.VerticalAlignment = VerticalAlignment.Top;

            // Double-clicking the box selects it; its delete menu runs GroupBoxesDeleteProcess
            // with a prompt.
            this.gbPanel.groupBox.MouseDoubleClick += new MouseButtonEventHandler(this.groupBox_MouseDoubleClick);
            this.gbPanel.DeleteContextMenu += new DeleteLabelContextMenuHandler(this.gbPanel_DeleteContextMenu);

            // Draft width and left are scaled by 7.2 in DraftPrint mode, as for labels.
            if (this.printMode.Equals("DraftPrint"))
            {
                this.gbPanel.MyProperties.DraftWidth = this.gbPanel.MyProperties.Width * 7.2;
                this.gbPanel.MyProperties.DraftLeft = this.gbPanel.MyProperties.Left * 7.2;
            }
            else
            {
                this.gbPanel.MyProperties.DraftWidth = this.gbPanel.MyProperties.Width;
                this.gbPanel.MyProperties.DraftLeft = this.gbPanel.MyProperties.Left;
            }
            // Each group box is registered in its own _groupBoxList and in gbPanelList, and
            // GroupBoxesDeleteProcess removes it from both.
            this.gbPanel._groupBoxList.Add(this.gbPanel);
            this.gbPanelList.Add(this.gbPanel);

            // The box is put on the canvas last, after its settings and lists are in place.
            this.mypanel.PrintPanel.Children.Add(this.gbPanel);
        }

        private void btnLabel_Click(object sender, RoutedEventArgs e)// Custom Text
        {
            // A title label holds custom text and is tracked in the box's _listTitles, not in its
            // field label list.
            TitleLabel fl = new TitleLabel();

            this._propertiesPanel.DataContext = fl.MyProperties;
            this._propertiesPanel.comboDecimalPlaces.SelectedItem = " ";
            this._propertiesPanel.comboDateFormats.SelectedItem = " ";

            if (this._lastSelectedGroupBox != null)
            {
                this.gbPanel = this._lastSelectedGroupBox;
            }


            Canvas.SetLeft(fl, this.gbPanel.MyProperties.Left);
            Canvas.SetTop(fl, this.gbPanel.MyProperties.Top);

            fl.label.BorderBrush = new SolidColorBrush(Colors.Red);

            fl.MyProperties.PrintMode = this.printMode;

            if (this.printMode.Equals("DraftPrint"))
            {
                fl.MyProperties.DraftWidth = fl.MyProperties.Width * 7.2;
                fl.MyProperties.DraftLeft = fl.MyProperties.Left * 7.2;
            }
            else
            {
                fl.MyProperties.DraftWidth = fl.MyProperties.Width;
                fl.MyProperties.DraftLeft = fl.MyProperties.Left;
            }

            // The title starts at the top-left corner of the target box.
            fl.MyProperties.Left = this.gbPanel.MyProperties.Left;
            fl.MyProperties.Top = this.gbPanel.MyProperties.Top;

            fl.label.HorizontalAlignment = HorizontalAlignment.Left;
            fl.label.VerticalAlignment = VerticalAlignment.Top;

            // Double-click and delete use the title handlers, which keep _listTitles in step.
            fl.label.MouseDoubleClick += new MouseButtonEventHandler(this.Titlelabel_MouseDoubleClick);
            fl.DeleteContextMenu += new DeleteLabelContextMenuHandler(this.lblTitle_DeleteContextMenu);

            this.gbPanel._listTitles.Add(fl);
            this.gbPanel.Children.Add(fl);
        }

        /// <summary>
        /// Body choices are taken from the nested list inside the first body entry; when there is
        /// none, the button does nothing.
        /// </summary>
        private void btnBody_Click(object sender, RoutedEventArgs e)
        {
            if (this._bodyobj != null && this._bodyobj.Count() > 0)
            {
                var isBodyNameExist = this._bodyobj as List<PrintingDataObjects>;

                if (isBodyNameExist != null)
                {
                    if (isBodyNameExist.Count > 0)
                    {
                        // Only a nested body list gives choices; a plain field dictionary in the
                        // first entry makes the button do nothing.
                        var bodyList = isBodyNameExist[0].Obj as List<PrintingDataObjects>;

                        if (bodyList != null && bodyList.Count > 0)
                        {
                            BodySelectionWindowForBody win = new BodySelectionWindowForBody(bodyList);

                            win.cwin.ShowDialog();

                            if (win.cwin.OKClicked)
                            {
                                string tempBodyName = win._bodySelectionData.Name;

                                // Each entry whose name matches the chosen one gets its own new
                                // body, so duplicate names add several bodies.
                                foreach (PrintingDataObjects item in bodyList)
                                {
                                    if (item != null)
                                    {
                                        if (item.Name.Equals(tempBodyName))
                                        {
                                            // The new body is created selected and placed on the
                                            // canvas; the add just below registers it.
                                            DataGridCollection newDGPrintableDataCollectionPerraBody = this.AddBodyDataToThePanel();

                                            newDGPrintableDataCollectionPerraBody.Lb.Background = new SolidColorBrush(Colors.AliceBlue);
                                            newDGPrintableDataCollectionPerraBody.RequiredBodyData = item.Obj;
                                            newDGPrintableDataCollectionPerraBody.PrintableDG._propertiesData.BodyName = item.Name;

                                            this._dgCollection.Add(newDGPrintableDataCollectionPerraBody);
                                            // The body's fields fill its list box, which then
                                            // shows on the Body tab.
                                            newDGPrintableDataCollectionPerraBody.Lb = this.GetBodyTreeView(item.Obj, newDGPrintableDataCollectionPerraBody.Lb);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void btnBarcodeImage_Click(object sender, RoutedEventArgs e)
        {
            BarcodeImagePropertiesUC barcodeImageUC = new BarcodeImagePropertiesUC();

            // A new barcode starts from a blank dialog.
            barcodeImageUC.cwin.ShowDialog();

            if (barcodeImageUC.cwin.OKClicked)
            {
                // A barcode needs Data, Member and EncodeType; without all three no label is made
                // and a message is shown.
                if (!string.IsNullOrEmpty(barcodeImageUC._barcodeImagePropertiesData.Data) && !string.IsNullOrEmpty(barcodeImageUC._barcodeImagePropertiesData.Member) && !string.IsNullOrEmpty(barcodeImageUC._barcodeImagePropertiesData.EncodeType))
                {
                    FieldLabel fl = new FieldLabel(barcodeImageUC._barcodeImagePropertiesData.Member);

                    this._propertiesPanel.DataContext = fl.MyProperties;

                    fl.label.BorderBrush = new SolidColorBrush(Colors.Red);

                    if (this._lastSelectedGroupBox != null)
                    {
                        this.gbPanel = this._lastSelectedGroupBox;
                    }

                    fl.MyProperties.PrintMode = this.printMode;

                    if (printMode.Equals("DraftPrint"))
                    {
                        fl.MyProperties.DraftWidth = fl.MyProperties.Width * 7.2;
                        fl.MyProperties.DraftLeft = fl.MyProperties.Left * 7.2;
                    }
                    else
                    {
                        fl.MyProperties.DraftWidth = fl.MyProperties.Width;
                        fl.MyProperties.DraftLeft = fl.MyProperties.Left;
                    }

                    fl.MyProperties.Left = this.gbPanel.MyProperties.Left;
                    fl.MyProperties.Top = this.gbPanel.MyProperties.Top;

                    fl.label.HorizontalAlignment = HorizontalAlignment.Left;
                    fl.label.VerticalAlignment = VerticalAlignment.Top;

                    fl.label.MouseDoubleClick += new MouseButtonEventHandler(this.label_MouseDoubleClick);
                    fl.DeleteContextMenu += new DeleteLabelContextMenuHandler(this.lblField_DeleteContextMenu);

                    // The "BarcodeImage" Tag marks the label kind, and the settings object is kept
                    // in MyProperties.Tag.
                    fl.label.Tag = "BarcodeImage";
                    fl.MyProperties.Tag = barcodeImageUC._barcodeImagePropertiesData;

                    // The Modify item reopens the barcode dialog for this label.
                    MenuItem modifyMenu = new MenuItem();
                    modifyMenu.Header = "Modify";
                    modifyMenu.Click += new RoutedEventHandler(modifyBarcodeImageProperties_Click);
                    fl.ContextMenu.Items.Add(modifyMenu);
                    // The context menu keeps the label in Tag so
                    // modifyBarcodeImageProperties_Click can find it.
                    fl.ContextMenu.Tag = fl;

                    this.gbPanel._fieldLablesList.Add(fl);
                    this.gbPanel.Children.Add(fl);
                }
                else
                {
                    MessageBox.Show("Please enter all fields.", "Message");
                }
            }
        }

        /// <summary>
        /// The base folder is created if it is missing so the file dialog can open there.
        /// </summary>
        private void btnImage_Click(object sender, RoutedEventArgs e)
        {
            // The application base directory is used both as the dialog's start folder and as the
            // allowed root for images.
            string directory = AppDomain.CurrentDomain.BaseDirectory;

            DirectoryInfo Info = new DirectoryInfo(directory);
            string initialImagesFolder = directory;

            if (!Info.Exists)
                Info.Create();

            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.InitialDirectory = initialImagesFolder;

            // ShowDialog returns true only when the user confirms, so .Value does not throw here.
            if (openDialog.ShowDialog().Value)
            {
                if (!string.IsNullOrEmpty(openDialog.FileName))
                {
                    // Only files under the application base folder are accepted; the full path is
                    // kept in the panel Tag.
                    if (openDialog.FileName.StartsWith(AppDomain.CurrentDomain.BaseDirectory))
                    {
                        // A file that no longer exists is skipped without a message.
                        if (File.Exists(openDialog.FileName))
                        {
                            MyDraggablePanel d = new MyDraggablePanel();
                            // The image is given its panel, which the delete and properties
                            // handlers later reach through Parent.
                            PrintableImage image = new PrintableImage(d);

                            BitmapImage Image = new BitmapImage();
                            Image.BeginInit();
                            Image.UriSource = new Uri(openDialog.FileName, UriKind.Absolute);
                            // OnLoad reads the whole file at EndInit, so the image file is not
                            // kept locked afterwards.
                            Image.CacheOption = BitmapCacheOption.OnLoad;
                            image.Source = Image;
                            Image.EndInit();

                            d.Tag = openDialog.FileName;

                            // The starting size of 100 by 75 has the same 4:3 ratio that
                            // imagePropertiesMenu_Click keeps.
                            d.Height = 75;
                            d.Width = 100;

                            Canvas.SetLeft(d, 0);
                            Canvas.SetTop(d, 0);

                            image.Stretch = System.Windows.Media.Stretch.Uniform;
                            image.DeleteContextMenu += new DeleteImageContextMenuHandler(this.img_DeleteContextMenu);
                            image.imagePropertiesMenu.Click += new RoutedEventHandler(imagePropertiesMenu_Click);
                            // The panel shares the image's DataContext.
                            d.DataContext = image.DataContext;
                            d.Children.Add(image);

                            this.mypanel.PrintPanel.Children.Add(d);

                            // Image panels are tracked in the header list, and
                            // img_DeleteContextMenu removes them from it.
                            this._listHeaderDragPanel.Add(d);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please select image from photos of application folder.", "Message");
                    }
                }
            }
        }

        private void btnFormula_Click(object sender, RoutedEventArgs e)
        {
            // The formula label starts empty, to be filled in through the properties panel.
            this.FormulaColumnForFooter(string.Empty);
        }

        private List<string> GetBodyNamesList()
        {
            List<string> bodies = new List<string>();

            // Body names come from the nested list inside the first body entry; without one the
            // list is empty.
            var isBodyNameExist = this._bodyobj as List<PrintingDataObjects>;

            if (isBodyNameExist != null && isBodyNameExist.Count() > 0)
            {
                var bodyList = isBodyNameExist[0].Obj as List<PrintingDataObjects>;

                if (bodyList != null && bodyList.Count > 0)
                {
                    for (int i = 0; i < bodyList.Count(); i++)
                    {
                        // Names are added in list order, duplicates included.
                        bodies.Add(bodyList[i].Name);
                    }
                }
            }
            return bodies;
        }

        /// <summary>
        /// Returns true and the label text when the function data is complete. Sum, Min, Max and
        /// Avg show the member name; any other condition needs both a condition value and a
        /// printable value, and the text is those two joined.
        /// </summary>
        private bool FunctionValidation(FunctionColumPropertyWindow uc, out string fieldString)
        {
            // Data and Condition must not be null and Member must not be empty; when any of these
            // fails a message is shown and false is returned.
            if (uc._functionColumnData.Data != null && uc._functionColumnData.Condition != null && !string.IsNullOrEmpty(uc._functionColumnData.Member))
            {
                // Condition is already known to be non-null here, so each Equals call is safe; the
                // IsNullOrEmpty test only guards the Sum check.
                if ((!string.IsNullOrEmpty(uc._functionColumnData.Condition) && uc._functionColumnData.Condition.Equals("Sum")) ||
                    uc._functionColumnData.Condition.Equals("Min") || uc._functionColumnData.Condition.Equals("Max") ||
                    uc._functionColumnData.Condition.Equals("Avg"))
                {
                    fieldString = uc._functionColumnData.Member;
                }
                else
                {
                    if (!string.IsNullOrEmpty(uc._functionColumnData.ConditionValue) && !string.IsNullOrEmpty(uc._functionColumnData.PrintableValue))
                    {
                        // The texts are joined with nothing in between; for example a condition
                        // value "A" and printable value "B" give "AB".
                        fieldString = uc._functionColumnData.ConditionValue + uc._functionColumnData.PrintableValue;
                    }
                    else
                    {
                        fieldString = string.Empty;
                        // This path returns false without a message, unlike the missing-fields
                        // path below.
                        return false;
                    }
                }

                return true;
            }
            else
            {
                // After the message, control goes on to the empty result and false below.
                MessageBox.Show("Please enter all fields.", "Message");
            }

            fieldString = string.Empty;
            return false;
        }
        private void btnFunction_Click(object sender, RoutedEventArgs e)
        {
            // The function dialog offers the nested body names.
            List<string> body = this.GetBodyNamesList();

            FunctionColumPropertyWindow funcWin = new FunctionColumPropertyWindow(body);
            funcWin.cwin.ShowDialog();

            if (funcWin.cwin.OKClicked)
            {
                string fieldString = string.Empty;

                // Invalid input adds no label.
                if (FunctionValidation(funcWin, out fieldString))
                {
                    FieldLabel fl = new FieldLabel(fieldString);

                    this._propertiesPanel.DataContext = fl.MyProperties;

                    fl.label.BorderBrush = new SolidColorBrush(Colors.Red);

                    if (this._lastSelectedGroupBox != null)
                    {
                        this.gbPanel = this._lastSelectedGroupBox;
                    }

                    fl.MyProperties.PrintMode = this.printMode;

                    if (printMode.Equals("DraftPrint"))
                    {
                        fl.MyProperties.DraftWidth = fl.MyProperties.Width * 7.2;
                        fl.MyProperties.DraftLeft = fl.MyProperties.Left * 7.2;
                    }
                    else
                    {
                        fl.MyProperties.DraftWidth = fl.MyProperties.Width;
                        fl.MyProperties.DraftLeft = fl.MyProperties.Left;
                    }

                    fl.MyProperties.Left = this.gbPanel.MyProperties.Left;
                    fl.MyProperties.Top = this.gbPanel.MyProperties.Top;

                    fl.label.HorizontalAlignment = HorizontalAlignment.Left;
                    fl.label.VerticalAlignment = VerticalAlignment.Top;

                    fl.label.MouseDoubleClick += new MouseButtonEventHandler(this.label_MouseDoubleClick);
                    fl.DeleteContextMenu += new DeleteLabelContextMenuHandler(this.lblField_DeleteContextMenu);

                    // The function data kept in the label Tag is what modifyMenu_Click reads back.
                    fl.label.Tag = funcWin._functionColumnData;

                    // The Modify item reopens the function dialog for this label.
                    MenuItem modifyMenu = new MenuItem();
                    modifyMenu.Header = "Modify";
                    modifyMenu.Click += new RoutedEventHandler(modifyMenu_Click);
                    fl.ContextMenu.Items.Add(modifyMenu);
                    fl.ContextMenu.Tag = fl;


                    this.gbPanel._fieldLablesList.Add(fl);
                    this.gbPanel.Children.Add(fl);
                }
            }
        }

        /// <summary>
        /// Returns the user id stored for the format chosen in the combo box, or 0 when no matching
        /// entry or id exists.
        /// </summary>
        public long GetUserForTheSelectedExistingDesign()
        {
            // The name comes from the combo box, so a format loaded by browsing is not found here.
            string designFormatName = this.GetFormatNameForUpdate();

            if (_existingPrintFormatData.HasElements)
            {
                foreach (var existingFormatNode in _existingPrintFormatData.Elements())
                {
                    if (existingFormatNode.Attribute("PrintFormatName").Value == designFormatName)
                    {
                        if (existingFormatNode.Attribute("UserId") != null)
                        {
                            // Convert.ToInt64 throws FormatException on a non-numeric UserId; the
                            // first matching format with a UserId wins.
                            return Convert.ToInt64(existingFormatNode.Attribute("UserId").Value);
                        }
                    }
                }
            }

            return 0;
        }

        public string GetFormatNameForUpdate()
        {
            // The empty first entry of the list gives an empty name.
            if (this._propertiesPanel.comboLoadExisting.SelectedItem != null)
                return this._propertiesPanel.comboLoadExisting.SelectedItem.ToString();
            else
                return string.Empty;
        }

        private void btnAddFIColumn_Click(object sender, RoutedEventArgs e)
        {
            // The FI column dialog is given an empty body list here, unlike the body menu path.
            List<string> body = new List<string>();

            AddFIColumnsWindow fiWindow = new AddFIColumnsWindow(body);
            fiWindow.cwin.ShowDialog();

            if (fiWindow.cwin.OKClicked)
            {
                // A failed validation adds nothing.
                if (new BodyPropertiesHelper().AddFIColumnValidation(fiWindow))
                {
                    FieldLabel fl = new FieldLabel(fiWindow._fiColumnData.Title);

                    this._propertiesPanel.DataContext = fl.MyProperties;

                    fl.label.BorderBrush = new SolidColorBrush(Colors.Red);

                    if (this._lastSelectedGroupBox != null)
                    {
                        this.gbPanel = this._lastSelectedGroupBox;
                    }

                    fl.MyProperties.PrintMode = this.printMode;

                    if (printMode.Equals("DraftPrint"))
                    {
                        fl.MyProperties.DraftWidth = fl.MyProperties.Width * 7.2;
                        fl.MyProperties.DraftLeft = fl.MyProperties.Left * 7.2;
                    }
                    else
                    {
                        fl.MyProperties.DraftWidth = fl.MyProperties.Width;
                        fl.MyProperties.DraftLeft = fl.MyProperties.Left;
                    }

                    fl.MyProperties.Left = this.gbPanel.MyProperties.Left;
                    fl.MyProperties.Top = this.gbPanel.MyProperties.Top;

                    fl.label.HorizontalAlignment = HorizontalAlignment.Left;
                    fl.label.VerticalAlignment = VerticalAlignment.Top;

                    fl.label.MouseDoubleClick += new MouseButtonEventHandler(this.label_MouseDoubleClick);
                    fl.DeleteContextMenu += new DeleteLabelContextMenuHandler(this.lblField_DeleteContextMenu);

                    // The FI data is kept in the label Tag, where modifyFiColMenu_Click reads it
                    // back.
                    fl.label.Tag = fiWindow._fiColumnData;

                    MenuItem modifyMenu = new MenuItem();
                    modifyMenu.Header = "Modify";
                    // The Modify item reopens the FI dialog with the stored values.
                    modifyMenu.Click += new RoutedEventHandler(modifyFiColMenu_Click);
                    fl.ContextMenu.Items.Add(modifyMenu);
                    fl.ContextMenu.Tag = fl;

                    this.gbPanel._fieldLablesList.Add(fl);
                    this.gbPanel.Children.Add(fl);
                }
            }
        }

        public void modifyFiColMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem modifyMenuItem = sender as MenuItem;

            if (modifyMenuItem != null)
            {
                ContextMenu cmenu = modifyMenuItem.Parent as ContextMenu;
                if (cmenu != null)
                {
                    if (cmenu.Tag != null)
                    {
                        FieldLabel fl = cmenu.Tag as FieldLabel;
                        if (fl != null)
                        {
                            if (fl.label.Tag != null)
                            {
                                // The dialog offers the nested body names.
                                List<string> body = this.GetBodyNamesList();

                                // Only labels whose Tag holds FI column data are edited.
                                AddFIColumnData existingFIcolData = fl.label.Tag as AddFIColumnData;

                                if (existingFIcolData != null)
                                {
                                    // The stored values are copied into a new dialog, so
                                    // cancelling leaves the label's data unchanged.
                                    AddFIColumnsWindow addFIWindow = new AddFIColumnsWindow(body);
                                    addFIWindow._fiColumnData.Data = existingFIcolData.Data;
                                    addFIWindow._fiColumnData.Member = existingFIcolData.Member;
                                    addFIWindow._fiColumnData.Query = existingFIcolData.Query;
                                    addFIWindow._fiColumnData.Title = existingFIcolData.Title;

                                    addFIWindow.cwin.ShowDialog();

                                    if (addFIWindow.cwin.OKClicked)
                                    {
                                        if (new BodyPropertiesHelper().AddFIColumnValidation(addFIWindow))
                                        {
                                            // Valid input replaces the stored data and the label
                                            // shows the new title.
                                            fl.label.Tag = addFIWindow._fiColumnData;
                                            fl.label.Content = addFIWindow._fiColumnData.Title;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A design over a report's columns: the body's fields are the report's binding members.
        /// </summary>
        public PrintDesignPanel(string selectedPrintMode, object headerobj, object bodyobj, object footerobj, List<string> existingDesigns, XElement printFormatXEle, List<string> bindingMembersList)
            : this(headerobj, bodyobj, footerobj, existingDesigns, printFormatXEle, selectedPrintMode)
        {
            // This runs after the chained constructor, so only tvBody1 is replaced; _bodyobj and
            // the Body1 grid stay as that constructor built them. Distinct keeps ToDictionary from
            // throwing on repeated members, and every value is null.
            if (bindingMembersList != null)
                this.GetBodyTreeView(new List<PrintingDataObjects>() { new PrintingDataObjects() { Name = "Body1", Obj = bindingMembersList.Distinct().ToDictionary(x => x, x => (object)null) } });
        }
    }
    #endregion
}
