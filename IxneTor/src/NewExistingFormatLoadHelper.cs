/*
 * Rebuilds a print-design layout on a PrintDesignPanel from a saved XML format. Page-level
 * attributes are copied into the panel's data objects first. The panel's canvas is then emptied
 * and refilled with group boxes and their labels and fields, image panels and body data grids,
 * each read from one child element. ApplyingPagePropertiesToTheDesigner must run before
 * SetPrintDesignValuesToTheDesigner, because it records the print mode that later placement code
 * reads to choose draft or normal coordinates. The builders share the panel's current gbPanel and
 * _dgPanel fields, so each container is created before its items are read into it, and user
 * actions on the new controls are forwarded back to the panel's own handlers.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace IxneTor
{
    /// <summary>
    /// Holds no layout state of its own beyond the print mode read from the last format element and
    /// a style dictionary; everything it builds is written into the PrintDesignPanel given to the
    /// constructor.
    /// </summary>
    public class NewExistingFormatLoadHelper
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="panel">This is PrintDesignPanel</param>
        public NewExistingFormatLoadHelper(PrintDesignPanel panel)
        {
            _panel = panel;
            // Setting Source loads the resource dictionary from the LandevelResourcesLib assembly
            // right away, so the DataGridColumnHeaderStyle key can be looked up when body grids
            // are built later.
            MyStyle.Source = new Uri(@"pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
        }

        #endregion

        #region variables
        /// <summary>
        /// The design panel whose data objects, control lists and canvas children are filled by
        /// every method here; each new control is also wired to this panel's handlers.
        /// </summary>
        private PrintDesignPanel _panel;
        /// <summary>
        /// Empty until a PrintMode attribute is read; while empty, the comparisons with
        /// "DraftPrint" fail and every item gets its normal, unscaled coordinates. It keeps its
        /// value across calls when a later element has no PrintMode.
        /// </summary>
        string designPrintMode = string.Empty;
        /// <summary>
        /// Loaded once in the constructor and read only when a body grid's column header style is
        /// set.
        /// </summary>
        ResourceDictionary MyStyle = new ResourceDictionary();
        #endregion

        #region New Method

        /// <summary>
        /// This method will set selected formats data To The Designer
        /// </summary>
        /// <param name="selectedExistingFormatXEle"></param>
        public void SetSelectedExistingFormatValues(XElement selectedExistingFormatXEle)
        {
            // Each grandchild of the given element is treated as one complete format. For every
            // grandchild both the page properties and the layout are applied, and the layout step
            // clears the panel's grid collection first, so with several grandchildren the
            // collection ends up holding only the body grids of the last one.
            foreach (var item in selectedExistingFormatXEle.Elements())
            {
                foreach (var item1 in item.Elements())
                {
                    // Page properties go first so that designPrintMode is set before the layout
                    // step scales group boxes, labels and fields.
                    ApplyingPagePropertiesToTheDesigner(item1);
                    SetPrintDesignValuesToTheDesigner(item1);
                }
            }
        }
        #endregion

        #region New Method
        /// <summary>
        /// This method will set selected formats data to the designer using the browse button
        /// </summary>
        /// <param name="contentXEle"></param>
        public void SetSelectedExistingFormatValuesUsingBrowseButton(System.Xml.Linq.XElement contentXEle)
        {
            // Takes the format element itself rather than a wrapper, and applies the same two
            // steps in the same order as the method above.
            ApplyingPagePropertiesToTheDesigner(contentXEle);
            SetPrintDesignValuesToTheDesigner(contentXEle);
        }
        #endregion

        #region Applying Page properties to the designer
        /// <summary>
        /// This method will apply the page properties data to the designer.
        /// </summary>
        /// <param name="contentXEle"></param>
        private void ApplyingPagePropertiesToTheDesigner(XElement contentXEle)
        {
            // Each flag attribute here follows the same rule: any positive integer is stored as 1,
            // zero or a negative value as 0, for example "5" gives 1 and "-1" gives 0. An absent
            // attribute leaves the panel's current value untouched, and text that is not an
            // integer makes Convert.ToInt32 throw.
            if (contentXEle.Attribute("FixedBody") != null)
            {
                int fixedBody = Convert.ToInt32(contentXEle.Attribute("FixedBody").Value);
                if (fixedBody > 0)
                    _panel._designProWinData.FixedBody = 1;
                else
                    _panel._designProWinData.FixedBody = 0;
            }
            if (contentXEle.Attribute("ApplyToAllUsers") != null)
            {
                int ApplyToAllUsers = Convert.ToInt32(contentXEle.Attribute("ApplyToAllUsers").Value);
                if (ApplyToAllUsers > 0)
                    _panel._designProWinData.ApplyToAllUsers = 1;
                else
                    _panel._designProWinData.ApplyToAllUsers = 0;
            }

            if (contentXEle.Attribute("PrintTwoCopiesInTheSamePage") != null)
            {
                int PrintTwoCopiesInTheSamePage = Convert.ToInt32(contentXEle.Attribute("PrintTwoCopiesInTheSamePage").Value);
                if (PrintTwoCopiesInTheSamePage > 0)
                    _panel._designProWinData.PrintTwoCopiesInTheSamePage = 1;
                else
                    _panel._designProWinData.PrintTwoCopiesInTheSamePage = 0;
            }
            // Unlike the flags above, the vertical and horizontal printing values are stored as
            // read, without being folded to 0 or 1. The attribute name is matched with its exact
            // spelling, since XML names are case-sensitive.
            if (contentXEle.Attribute("VerticaLPrinting") != null)
                _panel._designProWinData.VerticalPrinting = Convert.ToInt32(contentXEle.Attribute("VerticaLPrinting").Value);

            if (contentXEle.Attribute("HorizontalPrinting") != null)
                _panel._designProWinData.HorizontalPrinting = Convert.ToInt32(contentXEle.Attribute("HorizontalPrinting").Value);

            if (contentXEle.Attribute("ShouldNotPrintHeaderOnEveryPage") != null)
            {
                int ShouldNotPrintHeaderOnEveryPage = Convert.ToInt32(contentXEle.Attribute("ShouldNotPrintHeaderOnEveryPage").Value);
                if (ShouldNotPrintHeaderOnEveryPage > 0)
                    _panel._designProWinData.ShouldNotPrintHeaderOnEveryPage = 1;
                else
                    _panel._designProWinData.ShouldNotPrintHeaderOnEveryPage = 0;
            }

            if (contentXEle.Attribute("FooterShouldPrintOnEveryPage") != null)
            {
                int FooterShouldPrintOnEveryPage = Convert.ToInt32(contentXEle.Attribute("FooterShouldPrintOnEveryPage").Value);
                if (FooterShouldPrintOnEveryPage > 0)
                    _panel._designProWinData.FooterShouldPrintOnEveryPage = 1;
                else
                    _panel._designProWinData.FooterShouldPrintOnEveryPage = 0;
            }

            if (contentXEle.Attribute("PrintFooterOnLastPageWhereFooterDesigned") != null)
            {
                int PrintFooterOnLastPageWhereFooterDesigned = Convert.ToInt32(contentXEle.Attribute("PrintFooterOnLastPageWhereFooterDesigned").Value);
                if (PrintFooterOnLastPageWhereFooterDesigned > 0)
                    _panel._designProWinData.PrintFooterOnLastPageWhereFooterDesigned = 1;
                else
                    _panel._designProWinData.PrintFooterOnLastPageWhereFooterDesigned = 0;
            }
            // The printer name is copied verbatim, including an empty string.
            if (contentXEle.Attribute("DefaultPrinter") != null)
            {
                string defaultPrinter = contentXEle.Attribute("DefaultPrinter").Value;
                _panel._designProWinData.DefaultPrinter = defaultPrinter;
            }

            if (contentXEle.Attribute("DoNotShowPromptWhilePrinting") != null)
            {
                int DoNotShowPromptWhilePrinting = Convert.ToInt32(contentXEle.Attribute("DoNotShowPromptWhilePrinting").Value);
                if (DoNotShowPromptWhilePrinting > 0)
                    _panel._designProWinData.DoNotShowPromptWhilePrinting = 1;
                else
                    _panel._designProWinData.DoNotShowPromptWhilePrinting = 0;
            }

            if (contentXEle.Attribute("Landscape") != null)
            {
                int Landscape = Convert.ToInt32(contentXEle.Attribute("Landscape").Value);
                if (Landscape > 0)
                    _panel._designProWinData.Landscape = 1;
                else
                    _panel._designProWinData.Landscape = 0;
            }

            if (contentXEle.Attribute("ShowPrintPreview") != null)
            {
                int ShowPrintPreview = Convert.ToInt32(contentXEle.Attribute("ShowPrintPreview").Value);
                if (ShowPrintPreview > 0)
                    _panel._designProWinData.ShowPrintPreview = 1;
                else
                    _panel._designProWinData.ShowPrintPreview = 0;
            }


            // Copy counts of 1 or less, including 0 and negatives, are stored as "1"; larger
            // counts keep their value as text, so "3" gives "3" and "0" gives "1".
            if (contentXEle.Attribute("NoOfCopies") != null)
            {
                int NoOfCopies = Convert.ToInt32(contentXEle.Attribute("NoOfCopies").Value);
                if (NoOfCopies > 1)
                    _panel._designProWinData.NoOfCopies = NoOfCopies.ToString();
                else
                    _panel._designProWinData.NoOfCopies = "1";
            }

            // To check attribute name present or not
            if (contentXEle.Attribute("PrintMode") != null)
            {
                string printMode = contentXEle.Attribute("PrintMode").Value;
                _panel._designProWinData.PrintMode = printMode;
                // Remembered here because the group box, label and field builders compare it with
                // "DraftPrint" to decide whether to fill their draft coordinates with scaled
                // values.
                designPrintMode = printMode;
            }

            if (contentXEle.Attribute("PrintMethod") != null)
            {
                string Printmethod = contentXEle.Attribute("PrintMethod").Value;
                // Walks every PrintMethods member and builds an MstType from its integer value and
                // the text PrintLibHelper.GetEnumDescription returns for it; that object's Name
                // becomes the panel's print method.
                foreach (PrintMethods item in Enum.GetValues(typeof(PrintMethods)))
                {
                    int mstTypesIds = Convert.ToInt32(item);
                    MstType objMaster = new MstType(mstTypesIds, PrintLibHelper.GetEnumDescription(item));
                    // The attribute is compared as text with the member's decimal value, so "2"
                    // matches the member whose value is 2, while "02" or a member name matches
                    // nothing and leaves PrintMethod unchanged.
                    if (Printmethod.Equals(mstTypesIds.ToString()))
                    {
                        _panel._designProWinData.PrintMethod = objMaster.Name;
                        break;

                    }
                }
            }


            // Here we are getting all page properties eg: Height,width,left,right,top,bottom.
            double height = 1056;
            // Page size and margins, unlike the flags above, are written on every call: a missing
            // attribute resets the panel to these defaults, 1056 high and 816 wide, rather than
            // keeping the earlier value.
            if (contentXEle.Attribute("PageHeight") != null)
            {
                height = Convert.ToDouble(contentXEle.Attribute("PageHeight").Value);
            }
            _panel._pagePropertiesData.Height = height;

            double width = 816;
            if (contentXEle.Attribute("PageWidth") != null)
            {
                width = Convert.ToDouble(contentXEle.Attribute("PageWidth").Value);
            }
            _panel._pagePropertiesData.Width = width;

            // Margins default to 0 and must parse as integers, so a stored value such as "10.5"
            // makes Convert.ToInt32 throw.
            int left = 0;
            if (contentXEle.Attribute("Left") != null)
            {
                left = Convert.ToInt32(contentXEle.Attribute("Left").Value);
            }
            _panel._pagePropertiesData.Left = left;
            int top = 0;
            if (contentXEle.Attribute("Top") != null)
            {
                top = Convert.ToInt32(contentXEle.Attribute("Top").Value);
            }
            _panel._pagePropertiesData.Top = top;
            int right = 0;
            if (contentXEle.Attribute("Right") != null)
            {
                right = Convert.ToInt32(contentXEle.Attribute("Right").Value);
            }
            _panel._pagePropertiesData.Right = right;
            int bottom = 0;
            if (contentXEle.Attribute("Bottom") != null)
            {
                bottom = Convert.ToInt32(contentXEle.Attribute("Bottom").Value);
            }
            _panel._pagePropertiesData.Bottom = bottom;

            // The four BL values are read the same way as the margins, defaulting to 0 and written
            // to the page properties whether or not the attribute is present.
            int BLLeft = 0;
            int BLTop = 0;
            int BLRight = 0;
            int BLBottom = 0;

            if (contentXEle.Attribute("BLLeft") != null)
            {
                BLLeft = Convert.ToInt32(contentXEle.Attribute("BLLeft").Value);
            }
            _panel._pagePropertiesData.BLLeft = BLLeft;
            if (contentXEle.Attribute("BLTop") != null)
            {
                BLTop = Convert.ToInt32(contentXEle.Attribute("BLTop").Value);
            }
            _panel._pagePropertiesData.BLTop = BLTop;
            if (contentXEle.Attribute("BLRight") != null)
            {
                BLRight = Convert.ToInt32(contentXEle.Attribute("BLRight").Value);
            }
            _panel._pagePropertiesData.BLRight = BLRight;
            if (contentXEle.Attribute("BLBottom") != null)
            {
                BLBottom = Convert.ToInt32(contentXEle.Attribute("BLBottom").Value);
            }
            _panel._pagePropertiesData.BLBottom = BLBottom;



            // The MultipleBodyFooter attribute is folded into the MBF property with the same
            // positive-means-1 rule as the other flags.
            if (contentXEle.Attribute("MultipleBodyFooter") != null)
            {
                int MBF = Convert.ToInt32(contentXEle.Attribute("MultipleBodyFooter").Value);
                if (MBF > 0)
                    _panel._designProWinData.MBF = 1;
                else
                    _panel._designProWinData.MBF = 0;
            }

            // The local reuses the name MBF, but this value comes from MultipleHeader and lands in
            // the separate MH property.
            if (contentXEle.Attribute("MultipleHeader") != null)
            {
                int MBF = Convert.ToInt32(contentXEle.Attribute("MultipleHeader").Value);
                if (MBF > 0)
                    _panel._designProWinData.MH = 1;
                else
                    _panel._designProWinData.MH = 0;
            }

            // EnablePwdForSoftCopy is stored into PwdForSC with the same positive-means-1 rule.
            if (contentXEle.Attribute("EnablePwdForSoftCopy") != null)
            {
                int PWDFORSC = Convert.ToInt32(contentXEle.Attribute("EnablePwdForSoftCopy").Value);
                if (PWDFORSC > 0)
                    _panel._designProWinData.PwdForSC = 1;
                else
                    _panel._designProWinData.PwdForSC = 0;
            }
        }
        #endregion

        #region Set Print Design Values for the designer

        /// <summary>
        /// Method to set print designer values.
        /// </summary>
        /// <param name="contentXEle"></param>
        private void SetPrintDesignValuesToTheDesigner(XElement contentXEle)
        {
            // bodyLoopCount is the suffix of the next numbered body element that will be accepted,
            // starting at 1, so elements named Body1, Body2 and so on are taken in that order.
            int bodyLoopCount = 1; bool isBodyPresent;
            // The panel's list of body grids is emptied before any new body is read, so grids from
            // an earlier load are not kept alongside the new ones.
            _panel._dgCollection.Clear();
            // The child count is read once before the loop because each pass removes the child at
            // index 0 and the collection shrinks; the loop runs as many times as there were
            // children at the start.
            int count = _panel.mypanel.PrintPanel.Children.Count;
            for (int i = 0; i < count; i++)
            {
                MyDraggablePanel dgPanel = _panel.mypanel.PrintPanel.Children[0] as MyDraggablePanel;
                _panel.mypanel.PrintPanel.Children.Remove(dgPanel);
            }
            // Tracks whether any body element was found, so that a default single body can be
            // supplied when the format has none.
            isBodyPresent = false;
            foreach (var item in contentXEle.Elements())
            {
                // Only GBHeader children of the Header element are read; each becomes one group
                // box with its own labels and fields.
                if (item.Name.ToString() == "Header")
                {
                    foreach (var item1 in item.Elements())
                    {
                        if (item1.Name.ToString() == "GBHeader")
                        {
                            // Adding GroupBox to the panel.
                            GroupBoxProperties(item1);
                            // GroupBoxProperties must come first: it replaces _panel.gbPanel with
                            // a fresh group box, and GetHeaderPrintableData adds every label and
                            // field to whatever _panel.gbPanel currently is.
                            GetHeaderPrintableData(item1, item.Name.ToString());
                        }
                    }
                }
                else if (item.Name.ToString() == "Body")
                {
                    isBodyPresent = true;
                    GetBodyPrintableData(item);
                }
                else if (item.Name.ToString() == ("Body" + bodyLoopCount.ToString()))
                {
                    // Numbered bodies must appear in sequence. With Body1, Body2, Body3 each
                    // matches in turn as the count rises to 2, 3, 4; if Body3 came before Body2 it
                    // would match nothing and be skipped. The plain "Body" name is tested first
                    // and does not advance the count.
                    bodyLoopCount = bodyLoopCount + 1;
                    isBodyPresent = true;
                    GetBodyPrintableData(item);
                }
                else if (item.Name.ToString() == "Footer")
                {
                    // Footer group boxes are built the same way as header ones; the element name
                    // "Footer" is passed on so that the field builder knows where the items came
                    // from.
                    foreach (var item1 in item.Elements())
                    {
                        if (item1.Name.ToString() == "GBFooter")
                        {
                            GroupBoxProperties(item1);
                            GetHeaderPrintableData(item1, item.Name.ToString());
                        }
                    }
                }
                else if (item.Name.ToString() == "Image")
                {
                    // Image elements can appear at any point among the top-level children and are
                    // placed directly on the canvas, not inside a group box.
                    GetImagePrintableData(item);
                }
            }
            // When the format held no Body or numbered body element at all, the panel's own method
            // supplies a default single body grid.
            if (!isBodyPresent)
            {
                _panel.GetBodyDataGridForOneBody();
            }
        }
        #endregion

        #region Get Image Printable Data
        /// <summary>
        /// This method will get IMage Printable Data
        /// </summary>
        /// <param name="xele"></param>
        private void GetImagePrintableData(XElement xele)
        {
            // Each child describes one image; children without a Value attribute are passed over.
            foreach (var item1 in xele.Elements())
            {
                if (item1.Attribute("Value") != null)
                {
                    // Value is appended to the application base directory by plain string joining,
                    // so it must be a path relative to that directory with no leading separator
                    // needed.
                    string imagePath = System.AppDomain.CurrentDomain.BaseDirectory + item1.Attribute("Value").Value;
                    // An image whose file is missing is skipped silently; no placeholder panel is
                    // added for it.
                    if (File.Exists(imagePath))
                    {
                        MyDraggablePanel _panelDrag = new MyDraggablePanel();
                        PrintableImage img = new PrintableImage(_panelDrag);

                        // The image wraps its own draggable panel, and that panel's Tag keeps the
                        // full file path.
                        BitmapImage bmp1 = new BitmapImage(new Uri(imagePath));
                        img.Source = bmp1;
                        _panelDrag.Tag = imagePath;
                        // Left, Top, Width and Height must all be present on an image element:
                        // Attribute returns null when one is missing, and reading Value from it
                        // throws.
                        double uselessSpaceLeft = Convert.ToDouble(item1.Attribute("Left").Value);
                        double uselessSpaceTop = Convert.ToDouble(item1.Attribute("Top").Value);
                        Canvas.SetLeft(_panelDrag, uselessSpaceLeft);
                        Canvas.SetTop(_panelDrag, uselessSpaceTop);
                        _panelDrag.Width = Convert.ToDouble(item1.Attribute("Width").Value);
                        _panelDrag.Height = Convert.ToDouble(item1.Attribute("Height").Value);

                        // Deleting and editing an image are handled by the panel; the delete event
                        // goes through a local forwarder and the properties menu is wired straight
                        // to the panel's handler.
                        img.DeleteContextMenu += new DeleteImageContextMenuHandler(img_DeleteContextMenu);

                        img.imagePropertiesMenu.Click += new RoutedEventHandler(_panel.imagePropertiesMenu_Click);
                        // Adding images to the panel.
                        _panelDrag.Children.Add(img);
                        // adding panel2 to the listpanel.
                        _panel._listHeaderDragPanel.Add(_panelDrag);
                        // The image panel is recorded in the panel's header drag list as well as
                        // added to the canvas, so both places know about it.
                        _panel.mypanel.PrintPanel.Children.Add(_panelDrag);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the image delete request unchanged to the panel's own handler.
        /// </summary>
        void img_DeleteContextMenu(object sender, RoutedEventArgs e)
        {
            _panel.img_DeleteContextMenu(sender, e);
        }

        #endregion

        #region Adding Groupbox to the panel.
        /// <summary>
        /// This method will add group box panel to the IPref.
        /// </summary>
        /// <param name="gbXele"></param>
        private void GroupBoxProperties(XElement gbXele)
        {
            // The new group box replaces _panel.gbPanel, which stays the current target for the
            // labels and fields read next until another group box is built.
            _panel.gbPanel = new GroupBoxPanel();
            _panel.gbPanel.MyProperties.PrintMode = designPrintMode;

            // Left, Top, Height and Width are required on every GBHeader and GBFooter element; a
            // missing one throws when Value is read.
            double left = Convert.ToDouble(gbXele.Attribute("Left").Value);
            _panel.gbPanel.MyProperties.Top = Convert.ToDouble(gbXele.Attribute("Top").Value);
            _panel.gbPanel.MyProperties.Height = Convert.ToDouble(gbXele.Attribute("Height").Value);
            double width = Convert.ToDouble(gbXele.Attribute("Width").Value);
            // In draft mode the draft coordinates are the stored ones multiplied by 7.2; for
            // example, Width 100 and Left 15 give DraftWidth 720 and DraftLeft 108. In any other
            // mode the draft values equal the stored ones.
            if (designPrintMode.Equals(("DraftPrint")))
            {
                _panel.gbPanel.MyProperties.Width = width;
                _panel.gbPanel.MyProperties.DraftWidth = width * 7.2;
                // Height = 1056; width = 816; iPref Width = 1000(133.25 * 7.2) height = 1230() different with 'left' only.
                _panel.gbPanel.MyProperties.Left = left;
                _panel.gbPanel.MyProperties.DraftLeft = left * 7.2;
            }
            else
            {
                _panel.gbPanel.MyProperties.Width = width;
                _panel.gbPanel.MyProperties.DraftWidth = width;

                _panel.gbPanel.MyProperties.Left = left;
                _panel.gbPanel.MyProperties.DraftLeft = left;
            }
            // The BL values are optional here and are only written when present, so a missing one
            // keeps the group box's default.
            if (gbXele.Attribute("BLLeft") != null)
            {
                _panel.gbPanel.MyProperties.BLLeft = Convert.ToInt32(gbXele.Attribute("BLLeft").Value);
            }
            if (gbXele.Attribute("BLTop") != null)
            {
                _panel.gbPanel.MyProperties.BLTop = Convert.ToInt32(gbXele.Attribute("BLTop").Value);
            }
            if (gbXele.Attribute("BLRight") != null)
            {
                _panel.gbPanel.MyProperties.BLRight = Convert.ToInt32(gbXele.Attribute("BLRight").Value);
            }
            if (gbXele.Attribute("BLBottom") != null)
            {
                _panel.gbPanel.MyProperties.BLBottom = Convert.ToInt32(gbXele.Attribute("BLBottom").Value);
            }
            // Only a value of exactly 1 is copied; 0, 2 or a missing attribute leave the group
            // box's default IsFooterTitle in place.
            int isFooterTitle = 0;
            if (gbXele.Attribute("IsFooterTitle") != null)
            {
                isFooterTitle = Convert.ToInt32(gbXele.Attribute("IsFooterTitle").Value);
            }
            if (isFooterTitle == 1)
            {
                _panel.gbPanel.MyProperties.IsFooterTitle = isFooterTitle;
            }

            if (gbXele.Attribute("FooterAfterBody") != null)
            {
                _panel.gbPanel.MyProperties.FooterAfterBody = gbXele.Attribute("FooterAfterBody").Value;
            }
            // The Position attribute is stored in the group box's Prefix property.
            if (gbXele.Attribute("Position") != null)
            {
                _panel.gbPanel.MyProperties.Prefix = gbXele.Attribute("Position").Value;
            }
            // Double-clicking the box and its delete menu are forwarded to the panel's handlers
            // through the local methods below.
            _panel.gbPanel.groupBox.MouseDoubleClick += new MouseButtonEventHandler(groupBox_MouseDoubleClick);

            _panel.gbPanel.DeleteContextMenu += new DeleteLabelContextMenuHandler(gbPanel_DeleteContextMenu);

            // The group box is registered in its own _groupBoxList, in the panel's gbPanelList and
            // as a canvas child; all three receive the same instance.
            _panel.gbPanel._groupBoxList.Add(_panel.gbPanel);
            _panel.gbPanelList.Add(_panel.gbPanel);
            _panel.mypanel.PrintPanel.Children.Add(_panel.gbPanel);
        }

        /// <summary>
        /// Hands the group box delete request unchanged to the panel's handler.
        /// </summary>
        void gbPanel_DeleteContextMenu(object sender, RoutedEventArgs e)
        {
            _panel.gbPanel_DeleteContextMenu(sender, e);
        }

        /// <summary>
        /// Hands the double-click unchanged to the panel's handler, which receives the same sender
        /// and event data.
        /// </summary>
        void groupBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            _panel.groupBox_MouseDoubleClick(sender, e);
        }
        #endregion

        #region GetHeaderPrintableData
        /// <summary>
        /// To get the Header Printable Data
        /// </summary>
        /// <param name="xele"></param>
        /// <param name="sourceName"></param>
        private void GetHeaderPrintableData(XElement xele, string sourceName)
        {
            // The try covers the whole loop, so one malformed item stops the reading of the
            // remaining items in this group box; items added before it stay in place and the error
            // text is shown in a message box.
            try
            {
                foreach (var item in xele.Elements())
                {
                    // These eleven attributes must be on every item: a missing one throws, and a
                    // Left, Top, Height, Width or FontSize that does not parse as a number also
                    // throws.
                    string type = item.Attribute("Type").Value;
                    string tital = item.Attribute("Title").Value;
                    string value = item.Attribute("Value").Value;
                    double left = Convert.ToDouble(item.Attribute("Left").Value);
                    double top = Convert.ToDouble(item.Attribute("Top").Value);
                    double height = Convert.ToDouble(item.Attribute("Height").Value);
                    double width = Convert.ToDouble(item.Attribute("Width").Value);
                    double fontSize = Convert.ToDouble(item.Attribute("FontSize").Value);
                    string fontType = item.Attribute("FontType").Value;
                    string fontStyle = item.Attribute("FontStyle").Value;

                    // Formula, column type, decimal places and date format are optional and stay
                    // empty strings when absent.
                    string decimalPlaces = string.Empty;
                    string FormulaColumn = string.Empty;
                    string ColumnType = string.Empty;

                    if (item.Attribute("FormulaColumn") != null)
                    {
                        FormulaColumn = item.Attribute("FormulaColumn").Value;
                    }
                    if (item.Attribute("ColumnType") != null)
                    {
                        ColumnType = item.Attribute("ColumnType").Value;
                    }
                    if (item.Attribute("DecimalPlaces") != null)
                    {
                        decimalPlaces = item.Attribute("DecimalPlaces").Value;
                    }
                    string dateFormat = string.Empty;
                    if (item.Attribute("DateFormat") != null)
                    {
                        dateFormat = item.Attribute("DateFormat").Value;
                    }

                    // An item's BL values default to 0 and, unlike the group box ones, are always
                    // written to the label or field.
                    int BLLeft = 0;
                    int BLTop = 0;
                    int BLRight = 0;
                    int BLBottom = 0;
                    if (item.Attribute("BLLeft") != null)
                    {
                        BLLeft = Convert.ToInt32(item.Attribute("BLLeft").Value);
                    }
                    if (item.Attribute("BLTop") != null)
                    {
                        BLTop = Convert.ToInt32(item.Attribute("BLTop").Value);
                    }
                    if (item.Attribute("BLRight") != null)
                    {
                        BLRight = Convert.ToInt32(item.Attribute("BLRight").Value);
                    }
                    if (item.Attribute("BLBottom") != null)
                    {
                        BLBottom = Convert.ToInt32(item.Attribute("BLBottom").Value);
                    }

                    // Title labels take their text from the Value attribute, while fields further
                    // down use Title as their text.
                    if (type == "Label")
                    {
                        TitleLabel tLabel = new TitleLabel();
                        tLabel.MyProperties.PrintMode = designPrintMode;
                        tLabel.MyProperties.Text = value;
                        tLabel.MyProperties.Top = top;
                        tLabel.MyProperties.Height = height;

                        // Same scaling as for group boxes: in draft mode Width 50 and Left 10
                        // become DraftWidth 360 and DraftLeft 72; otherwise draft and normal
                        // values are equal.
                        if (designPrintMode.Equals(("DraftPrint")))
                        {
                            tLabel.MyProperties.Width = width;
                            tLabel.MyProperties.DraftWidth = width * 7.2;

                            // Height = 1056; width = 816; iPref Width = 1000(133.25 * 7.2) height = 1230() different with 'left' only.
                            tLabel.MyProperties.Left = left;
                            tLabel.MyProperties.DraftLeft = left * 7.2;
                        }
                        else
                        {
                            tLabel.MyProperties.Width = width;
                            tLabel.MyProperties.DraftWidth = width;

                            tLabel.MyProperties.Left = left;
                            tLabel.MyProperties.DraftLeft = left;
                        }

                        tLabel.MyProperties.FontSize = fontSize;
                        tLabel.MyProperties.FontType = fontType;
                        tLabel.MyProperties.FontStyle = fontStyle;
                        tLabel.MyProperties.DecimalPlaces = decimalPlaces;
                        tLabel.MyProperties.DateFormat = dateFormat;
                        int IsFooterTitle = 0;
                        // Alignment is only set when stored; IsFooterTitle and WordWrap are always
                        // set, defaulting to 0.
                        if (item.Attribute("Alignment") != null)
                        {
                            tLabel.MyProperties.Alignment = item.Attribute("Alignment").Value;
                        }
                        if (item.Attribute("IsFooterTitle") != null)
                        {
                            IsFooterTitle = Convert.ToInt32(item.Attribute("IsFooterTitle").Value);
                        }
                        tLabel.MyProperties.IsFooterTitle = IsFooterTitle;

                        int IsWordWrap = 0;
                        if (item.Attribute("WordWrap") != null)
                        {
                            IsWordWrap = Convert.ToInt32(item.Attribute("WordWrap").Value);
                        }
                        tLabel.MyProperties.WordWrap = IsWordWrap;
                        tLabel.MyProperties.BLLeft = BLLeft;
                        tLabel.MyProperties.BLTop = BLTop;
                        tLabel.MyProperties.BLRight = BLRight;
                        tLabel.MyProperties.BLBottom = BLBottom;
                        // The inner label is pinned to the top-left, so its position within the
                        // group box comes from the stored properties rather than from stretching.
                        tLabel.label.HorizontalAlignment = HorizontalAlignment.Left;
                        tLabel.label.VerticalAlignment = VerticalAlignment.Top;
                        tLabel.label.MouseDoubleClick += new MouseButtonEventHandler(Titlelabel_MouseDoubleClick);
                        tLabel.DeleteContextMenu += new DeleteLabelContextMenuHandler(lblTitle_DeleteContextMenu);
                        // The label goes into the current group box's title list and its children.
                        _panel.gbPanel._listTitles.Add(tLabel);

                        _panel.gbPanel.Children.Add(tLabel);
                    }
                    else if (type == "Field" || type == "CompanyInfo" || type == "PageItems")
                    {
                        // A non-empty FormulaColumn is checked first, so ColumnType is only looked
                        // at when FormulaColumn is absent or empty.
                        FieldLabel lField = null;
                        if (!string.IsNullOrEmpty(FormulaColumn))
                        {
                            if (FormulaColumn == "Formula")
                            {
                                // Formula fields show the Title as their content and carry the
                                // string "Formula" in the label's Tag.
                                lField = new FieldLabel("FormulaOptionIsEnabled");// This string param disable the 'New option' in ContextMenu of Field label
                                lField.label.Content = tital;
                                lField.label.Tag = "Formula";
                            }
                        }
                        else if (!string.IsNullOrEmpty(ColumnType))
                        {
                            if (ColumnType == "Formula")
                            {
                                lField = new FieldLabel("FormulaOptionIsEnabled");
                                lField.label.Content = tital;
                                lField.label.Tag = "Formula";
                            }
                            else if (ColumnType == "Function")
                            {
                                // Function fields collect their settings from child elements; each
                                // attribute is copied only when present.
                                FunctionColumnData data = new FunctionColumnData();

                                // Every child overwrites the fields it carries, so with several
                                // children the last one that has a given attribute decides its
                                // value.
                                foreach (XElement item1 in item.Elements())
                                {
                                    if (item1.Attribute("Data") != null)
                                        data.Data = item1.Attribute("Data").Value;
                                    if (item1.Attribute("Member") != null)
                                        data.Member = item1.Attribute("Member").Value;
                                    if (item1.Attribute("Condition") != null)
                                        data.Condition = item1.Attribute("Condition").Value;
                                    if (item1.Attribute("ConditionValue") != null)
                                        data.ConditionValue = item1.Attribute("ConditionValue").Value;
                                    if (item1.Attribute("SubMember") != null)
                                        data.SubMember = item1.Attribute("SubMember").Value;
                                    if (item1.Attribute("SubCondition") != null)
                                        data.SubCondition = item1.Attribute("SubCondition").Value;
                                    if (item1.Attribute("SubConditionValue") != null)
                                        data.SubConditionValue = item1.Attribute("SubConditionValue").Value;
                                    if (item1.Attribute("PrintableValue") != null)
                                        data.PrintableValue = item1.Attribute("PrintableValue").Value;
                                }

                                // The label text is the Title and the function settings object is
                                // kept in the label's Tag.
                                lField = new FieldLabel(tital);
                                lField.label.Tag = data;

                                // A Modify entry is appended to the field's context menu, and the
                                // menu's Tag holds the field itself so the panel's handler can
                                // find which field was chosen.
                                MenuItem modifyMenu = new MenuItem();
                                modifyMenu.Header = "Modify";
                                modifyMenu.Click += new RoutedEventHandler(modifyMenu_Click);
                                lField.ContextMenu.Items.Add(modifyMenu);
                                lField.ContextMenu.Tag = lField;
                            }
                            else if (ColumnType == "FIColumn")
                            {
                                // Each child of an FIColumn field must have Data, Member and
                                // Query; a missing one throws. With several children the last
                                // one's values are kept, and Title always comes from the field's
                                // own Title attribute.
                                AddFIColumnData data = new AddFIColumnData();

                                foreach (XElement item1 in item.Elements())
                                {
                                    data.Data = item1.Attribute("Data").Value;
                                    data.Member = item1.Attribute("Member").Value;
                                    data.Query = item1.Attribute("Query").Value;
                                    data.Title = tital;
                                }

                                lField = new FieldLabel(tital);
                                lField.label.Tag = data;

                                MenuItem modifyMenu = new MenuItem();
                                modifyMenu.Header = "Modify";
                                modifyMenu.Click += new RoutedEventHandler(modifyFIColMenu_Click);
                                lField.ContextMenu.Items.Add(modifyMenu);
                                lField.ContextMenu.Tag = lField;
                            }
                            else if (ColumnType == "BarcodeImage")
                            {
                                // Barcode children must carry Data, Member, EncodeType,
                                // BarcodeWidth, BarcodeHeight, IncludeLabel, BarcodeAlignment and
                                // LableAlignment; the width, height and IncludeLabel values must
                                // be integers.
                                BarcodeImagePropertiesData data = new BarcodeImagePropertiesData();
                                foreach (XElement item1 in item.Elements())
                                {
                                    data.Data = item1.Attribute("Data").Value;
                                    data.Member = item1.Attribute("Member").Value;
                                    data.EncodeType = item1.Attribute("EncodeType").Value;
                                    data.BarcodeWidth = Convert.ToInt32(item1.Attribute("BarcodeWidth").Value);
                                    data.BarcodeHeight = Convert.ToInt32(item1.Attribute("BarcodeHeight").Value);
                                    data.IncludeLabel = Convert.ToInt32(item1.Attribute("IncludeLabel").Value);
                                    data.BarcodeAlignment = item1.Attribute("BarcodeAlignment").Value;

                                    // The label size and font settings, the row and column gaps
                                    // and IsBarcodeProperty are optional and keep the data
                                    // object's defaults when absent.
                                    if (item1.Attribute("LableSize") != null)
                                        data.LableSize = Convert.ToInt32(item1.Attribute("LableSize").Value);

                                    if (item1.Attribute("LableFontStyle") != null)
                                        data.LableFontStyle = item1.Attribute("LableFontStyle").Value;

                                    if (item1.Attribute("LableFontType") != null)
                                        data.LableFontType = item1.Attribute("LableFontType").Value;

                                    data.LableAlignment = item1.Attribute("LableAlignment").Value;

                                    if (item1.Attribute("RowWiseGap") != null)
                                        data.RowWiseGap = Convert.ToInt32(item1.Attribute("RowWiseGap").Value);

                                    if (item1.Attribute("ColumnWiseGap") != null)
                                        data.ColumnWiseGap = Convert.ToInt32(item1.Attribute("ColumnWiseGap").Value);

                                    if (item1.Attribute("IsBarcodeProperty") != null)
                                    {
                                        data.IsBarcodeProperty = Convert.ToInt32(item1.Attribute("IsBarcodeProperty").Value);
                                    }
                                }

                                // Barcode fields show the Member as text. The marker string
                                // "BarcodeImage" goes in label.Tag and the settings object in
                                // MyProperties.Tag, unlike the Function and FIColumn branches,
                                // which keep their settings in label.Tag.
                                lField = new FieldLabel(data.Member);
                                lField.label.Tag = "BarcodeImage";
                                lField.MyProperties.Tag = data;

                                MenuItem modifyMenu = new MenuItem();
                                modifyMenu.Header = "Modify";
                                modifyMenu.Click += new RoutedEventHandler(modifyBIP_Click);
                                lField.ContextMenu.Items.Add(modifyMenu);
                                lField.ContextMenu.Tag = lField;
                            }
                        }
                        else
                        {
                            // With neither FormulaColumn nor ColumnType set, the field is a plain
                            // one showing its Title.
                            lField = new FieldLabel(tital);
                        }
                        // Type decides the Tag after the column-type branches have run, so a
                        // CompanyInfo or PageItems field ends with its type name in label.Tag even
                        // if a formula branch set "Formula" there first.
                        lField.MyProperties.PrintMode = designPrintMode;
                        if (type == "CompanyInfo")
                        {
                            lField.label.Tag = type;
                        }
                        if (type == "PageItems")
                        {
                            lField.label.Tag = type;
                        }
                        lField.MyProperties.Top = top;
                        lField.MyProperties.Height = height;

                        // Fields use the same draft scaling as labels: Width 80 and Left 20 give
                        // DraftWidth 576 and DraftLeft 144 in draft mode.
                        if (designPrintMode.Equals(("DraftPrint")))
                        {
                            lField.MyProperties.Width = width;
                            lField.MyProperties.DraftWidth = width * 7.2;

                            // Height = 1056; width = 816; iPref Width = 1000(133.25 * 7.2) height = 1230() different with 'left' only.
                            lField.MyProperties.Left = left;
                            lField.MyProperties.DraftLeft = left * 7.2;
                        }
                        else
                        {
                            lField.MyProperties.Width = width;
                            lField.MyProperties.DraftWidth = width;

                            lField.MyProperties.Left = left;
                            lField.MyProperties.DraftLeft = left;
                        }

                        lField.MyProperties.FontSize = fontSize;
                        lField.MyProperties.FontType = fontType;
                        lField.MyProperties.FontStyle = fontStyle;

                        // Prefix and suffix are each copied only when present, so one can be set
                        // without the other.
                        if (item.Attribute("Prefix") != null || item.Attribute("Suffix") != null)
                        {
                            if (item.Attribute("Prefix") != null)
                                lField.MyProperties.Prefix = item.Attribute("Prefix").Value;
                            if (item.Attribute("Suffix") != null)
                                lField.MyProperties.Suffix = item.Attribute("Suffix").Value;
                        }

                        int IsWordWrap = 0;
                        if (item.Attribute("WordWrap") != null)
                        {
                            IsWordWrap = Convert.ToInt32(item.Attribute("WordWrap").Value);
                        }
                        lField.MyProperties.WordWrap = IsWordWrap;
                        int IsFooterTitle = 0;
                        if (item.Attribute("IsFooterTitle") != null)
                        {
                            IsFooterTitle = Convert.ToInt32(item.Attribute("IsFooterTitle").Value);
                        }
                        lField.MyProperties.IsFooterTitle = IsFooterTitle;


                        // WordWrap, IsFooterTitle and IsImage default to 0 when absent and are
                        // always written.
                        int IsImage = 0;
                        if (item.Attribute("IsImage") != null)
                        {
                            IsImage = Convert.ToInt32(item.Attribute("IsImage").Value);
                        }
                        lField.MyProperties.IsImage = IsImage;

                        if (item.Attribute("Alignment") != null)
                        {
                            lField.MyProperties.Alignment = item.Attribute("Alignment").Value;
                        }

                        lField.MyProperties.DecimalPlaces = decimalPlaces;
                        lField.MyProperties.DateFormat = dateFormat;
                        // AmountInWords is read without a presence check, so every field, company
                        // info or page item must carry it as an integer.
                        int amountInWords = Convert.ToInt32(item.Attribute("AmountInWords").Value);
                        lField.MyProperties.AmountInWords = amountInWords;

                        lField.label.HorizontalAlignment = HorizontalAlignment.Left;
                        lField.label.VerticalAlignment = VerticalAlignment.Top;

                        // DoNotPrintIfNoValue defaults to 0 and is always written.
                        int doNotPrintIfNoValue = 0;
                        if (item.Attribute("DoNotPrintIfNoValue") != null)
                        {
                            doNotPrintIfNoValue = Convert.ToInt32(item.Attribute("DoNotPrintIfNoValue").Value);
                        }
                        lField.MyProperties.DoNotPrintIfNoValue = doNotPrintIfNoValue;

                        lField.MyProperties.BLLeft = BLLeft;
                        lField.MyProperties.BLTop = BLTop;
                        lField.MyProperties.BLRight = BLRight;
                        lField.MyProperties.BLBottom = BLBottom;
                        // Double-click and delete on fields go through the local forwarders to the
                        // panel's field handlers, not the title-label ones.
                        lField.label.MouseDoubleClick += new MouseButtonEventHandler(label_MouseDoubleClick);

                        lField.DeleteContextMenu += new DeleteLabelContextMenuHandler(lblField_DeleteContextMenu);
                        // Items from both Header and Footer go into the current group box's field
                        // list; a field from any other source name is still added to the box's
                        // children but not to that list.
                        if (sourceName == "Header")
                        {
                            // Adding Header Field to the Group Box Panel
                            _panel.gbPanel._fieldLablesList.Add(lField);
                        }
                        else if (sourceName == "Footer")
                        {
                            // Adding Footer Field to the Group Box Panel
                            _panel.gbPanel._fieldLablesList.Add(lField);
                        }
                        _panel.gbPanel.Children.Add(lField);
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the exception text in a message box titled "Error" and returns normally,
                // so the caller continues with the next element of the format.
                MessageBox.Show(ex.Message, "Error");
            }

        }

        #endregion

        #region Event Handling
        /// <summary>
        /// The handlers below wrap the panel's own handlers so they can be attached to controls
        /// built here; each passes sender and event data through unchanged.
        /// </summary>
        void modifyBIP_Click(object sender, RoutedEventArgs e)
        {
            _panel.modifyBarcodeImageProperties_Click(sender, e);
        }

        void modifyMenu_Click(object sender, RoutedEventArgs e)
        {
            _panel.modifyMenu_Click(sender, e);
        }

        void modifyFIColMenu_Click(object sender, RoutedEventArgs e)
        {
            _panel.modifyFiColMenu_Click(sender, e);
        }

        void Titlelabel_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            _panel.Titlelabel_MouseDoubleClick(sender, e);
        }

        void lblTitle_DeleteContextMenu(object sender, RoutedEventArgs e)
        {
            _panel.lblTitle_DeleteContextMenu(sender, e);
        }

        void label_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            _panel.label_MouseDoubleClick(sender, e);
        }

        void lblField_DeleteContextMenu(object sender, RoutedEventArgs e)
        {
            _panel.lblField_DeleteContextMenu(sender, e);
        }
        #endregion

        #region AddBodyDataToThePanel

        /// <summary>
        ///  Defined Body Data To Be Placed In iPref
        /// </summary>
        /// <returns>DataGridCollection</returns>
        public DataGridCollection AddBodyDataToThePanel()
        {
            // Every existing body grid is deselected before the new one is marked selected, so the
            // body built last is the selected one.
            foreach (var item in _panel._dgCollection)
            {
                item.SelectedBody = 0;
            }
            DataGridCollection dgProperties = new DataGridCollection();


            // The new draggable panel replaces _panel._dgPanel, which GetBodyPrintableData later
            // positions, fills with the grid and adds to the canvas; no other body may be started
            // between these steps.
            _panel._dgPanel = new MyDraggablePanel();

            WrapPanel wrapPanel = new WrapPanel();
            CheckBox chbx = new CheckBox();
            // Clicking the selection checkbox is handled by the panel.
            chbx.Click += new RoutedEventHandler(_panel.chbx_Click);

            dgProperties.SelectedBody = 1;
            // The checkbox's IsChecked is bound two-way to SelectedBody, updating on every change;
            // the binding has no explicit source and resolves through the wrap panel's
            // DataContext, which is set to this body's collection entry below.
            Binding binding = new Binding();
            binding.Path = new PropertyPath("SelectedBody");
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            chbx.SetBinding(CheckBox.IsCheckedProperty, binding);

            wrapPanel.DataContext = dgProperties;
            wrapPanel.Children.Add(chbx);

            PrintableDataGrid dg_Body = new PrintableDataGrid();
            dg_Body.Background = Brushes.AliceBlue;
            // The name counts the new grid as the next one in _dgCollection, which does not yet
            // contain it; with 2 bodies already there the grid is named dgBody3.
            int _count = _panel._dgCollection.Count + 1;
            dg_Body.Name = "dgBody" + _count.ToString();
            // The body delete menu is only made visible when the panel's isMultipleBodyHitting
            // flag is set.
            if (_panel.isMultipleBodyHitting)
            {
                dg_Body.bodydeleteMenu.Visibility = System.Windows.Visibility.Visible;
            }
            dg_Body.bodyPropertiesMenu.Click += new RoutedEventHandler(_panel.bodyPropertiesMenu_Click);
            dg_Body.addFormulaColumnMenu.Click += new RoutedEventHandler(_panel.addFormulaColumnMenu_Click);
            dg_Body.addFIColumnMenu.Click += new RoutedEventHandler(_panel.addFIColumnMenu_Click);
            dg_Body.bodydeleteMenu.Click += new RoutedEventHandler(_panel.bodydeleteMenu_Click);
            // The header style comes from the dictionary loaded in the constructor.
            dg_Body.ColumnHeaderStyle = (Style)MyStyle["DataGridColumnHeaderStyle"];
            _panel._dgPanel.Children.Add(wrapPanel);

            // The panel is split into two star rows, 0.2 and 0.8 of its height, for the checkbox
            // strip and the grid.
            RowDefinition row0 = new RowDefinition();
            row0.Height = new GridLength(0.2, GridUnitType.Star);
            RowDefinition row1 = new RowDefinition();
            row1.Height = new GridLength(0.8, GridUnitType.Star);
            _panel._dgPanel.RowDefinitions.Add(row0);
            _panel._dgPanel.RowDefinitions.Add(row1);

            // The grid's row is set here, but the grid itself is added to the panel only after its
            // columns and properties have been read.
            Grid.SetRow(wrapPanel, 0);
            Grid.SetRow(dg_Body, 1);
            // The returned entry holds the new grid; it is not yet added to _dgCollection, which
            // is left to the caller.
            dgProperties.PrintableDG = dg_Body;
            return dgProperties;
        }
        #endregion

        #region Previous Priond Data
        /// <summary>
        /// To Get the Body Data
        /// </summary>
        /// <param name="xele"></param>
        private void GetBodyPrintableData(XElement xele)
        {
            // The new body entry replaces the locally created one, and its grid and draggable
            // panel are the ones filled below.
            DataGridCollection dgProperties = new DataGridCollection();
            dgProperties = AddBodyDataToThePanel();



            #region BodyName
            // A missing or empty BodyName attribute falls back to "Body1".
            string bodyName = string.Empty;
            if (xele.Attribute("BodyName") != null)
            {
                bodyName = xele.Attribute("BodyName").Value;
                if (string.IsNullOrEmpty(bodyName))
                {
                    bodyName = "Body1";
                }
            }
            else
            {
                bodyName = "Body1";
            }
            dgProperties.PrintableDG._propertiesData.BodyName = bodyName;
            #endregion

            // The panel's body data can take three shapes: a list whose first entry holds a
            // string-keyed dictionary, one whose first entry holds an FTransValuesData dictionary,
            // or one whose first entry holds a nested list of named body entries.
            if (_panel._bodyobj != null)
            {
                List<PrintingDataObjects> bodyObject = _panel._bodyobj as List<PrintingDataObjects>;
                if (bodyObject != null && bodyObject.Count() > 0)
                {
                    // For both dictionary shapes only the first entry is checked, and it is used
                    // only when its Name equals this body's name.
                    if (bodyObject[0].Obj is Dictionary<string, object>)
                    {
                        Dictionary<string, object> _listBODYDATAFIELDS = bodyObject[0].Obj as Dictionary<string, object>;
                        if (_listBODYDATAFIELDS != null)
                        {
                            PrintingDataObjects bodyData = bodyObject[0];
                            if (bodyData != null)
                            {
                                // On a match the field list gets a background, keeps the body's
                                // data and is filled with one checkbox per data field through
                                // GetBodyTreeView, ticking those already used by this body's
                                // columns.
                                if (bodyData.Name.Equals(bodyName))
                                {
                                    dgProperties.Lb.Background = new SolidColorBrush(Colors.AliceBlue);
                                    dgProperties.RequiredBodyData = bodyData.Obj;
                                    dgProperties.PrintableDG._propertiesData.BodyName = bodyData.Name;
                                    dgProperties.Lb = GetBodyTreeView(bodyData.Obj, dgProperties.Lb, xele.Elements("Columns").ToList());
                                }
                            }
                        }
                    }
                    else if (bodyObject[0].Obj is Dictionary<string, FTransValuesData>)
                    {
                        Dictionary<string, FTransValuesData> _listBODYDATAFIELDSFTrans = bodyObject[0].Obj as Dictionary<string, FTransValuesData>;
                        if (_listBODYDATAFIELDSFTrans != null)
                        {
                            PrintingDataObjects bodyData = bodyObject[0];
                            if (bodyData != null)
                            {
                                if (bodyData.Name.Equals(bodyName))
                                {
                                    dgProperties.Lb.Background = new SolidColorBrush(Colors.AliceBlue);
                                    dgProperties.RequiredBodyData = bodyData.Obj;
                                    dgProperties.PrintableDG._propertiesData.BodyName = bodyData.Name;
                                    dgProperties.Lb = GetBodyTreeView(bodyData.Obj, dgProperties.Lb, xele.Elements("Columns").ToList());
                                }
                            }
                        }
                    }
                    else
                    {
                        // In the nested list every entry whose Name equals the body name is used;
                        // each match calls GetBodyTreeView again and adds its items to the same
                        // list.
                        List<PrintingDataObjects> _bodyObj = bodyObject[0].Obj as List<PrintingDataObjects>;
                        if (_bodyObj != null && _bodyObj.Count > 0)
                        {
                            foreach (var item in _bodyObj)
                            {
                                PrintingDataObjects bodyData = item as PrintingDataObjects;
                                if (bodyData != null)
                                {
                                    if (bodyData.Name.Equals(bodyName))
                                    {
                                        dgProperties.Lb.Background = new SolidColorBrush(Colors.AliceBlue);
                                        dgProperties.RequiredBodyData = bodyData.Obj;
                                        dgProperties.PrintableDG._propertiesData.BodyName = bodyData.Name;
                                        dgProperties.Lb = GetBodyTreeView(bodyData.Obj, dgProperties.Lb, xele.Elements("Columns").ToList());
                                    }
                                }
                            }
                        }

                    }
                }
            }


            // Left, Top and Height are required on every body element; a missing one throws when
            // Value is read.
            double left = Convert.ToDouble(xele.Attribute("Left").Value);
            double top = Convert.ToDouble(xele.Attribute("Top").Value);
            double height = Convert.ToDouble(xele.Attribute("Height").Value);
            // When absent, column header and row height default to 23, font size to 12, font type
            // to Tahoma and style to Regular; subtotal, printer, group subtotal and position
            // settings default to 0.
            double columnHeaderHeight = 23;
            if (xele.Attribute("ColumnHeaderHeight") != null)
            {
                columnHeaderHeight = Convert.ToDouble(xele.Attribute("ColumnHeaderHeight").Value);
            }
            int RowHeight = 23;
            if (xele.Attribute("RowHeight") != null)
            {
                RowHeight = Convert.ToInt32(xele.Attribute("RowHeight").Value);
            }
            double fontSize = 12;
            if (xele.Attribute("FontSize") != null)
            {
                fontSize = Convert.ToDouble(xele.Attribute("FontSize").Value);
            }
            string fontType = "Tahoma";
            if (xele.Attribute("FontType") != null)
            {
                fontType = xele.Attribute("FontType").Value;
            }
            string fontStyle = "Regular";
            if (xele.Attribute("FontStyle") != null)
            {
                fontStyle = xele.Attribute("FontStyle").Value;
            }
            int subTotal = 0;
            if (xele.Attribute("SubTotal") != null)
            {
                subTotal = Convert.ToInt32(xele.Attribute("SubTotal").Value);
            }
            int MultiplePrinters = 0;
            if (xele.Attribute("MultiplePrinters") != null)
            {
                MultiplePrinters = Convert.ToInt32(xele.Attribute("MultiplePrinters").Value);
            }
            int GroupWiseSubTotals = 0;
            if (xele.Attribute("GroupWiseSubTotals") != null)
            {
                GroupWiseSubTotals = Convert.ToInt32(xele.Attribute("GroupWiseSubTotals").Value);
            }
            int position = 0;
            if (xele.Attribute("Position") != null)
            {
                position = Convert.ToInt32(xele.Attribute("Position").Value);
            }
            // These body settings are always written, so a missing attribute resets the grid's
            // property to the default chosen above.
            dgProperties.PrintableDG._propertiesData.Position = position;
            dgProperties.PrintableDG._propertiesData.FontSize = fontSize;
            dgProperties.PrintableDG._propertiesData.FontType = fontType;
            dgProperties.PrintableDG._propertiesData.FontStyle = fontStyle;

            dgProperties.PrintableDG._propertiesData.Height = height;
            dgProperties.PrintableDG._propertiesData.ColumnHeaderHeight = columnHeaderHeight;
            dgProperties.PrintableDG._propertiesData.RowHeight = RowHeight;
            dgProperties.PrintableDG._propertiesData.SubTotal = subTotal;
            dgProperties.PrintableDG._propertiesData.MultiplePrinters = MultiplePrinters;
            dgProperties.PrintableDG._propertiesData.GroupWiseSubTotals = GroupWiseSubTotals;

            // The page total and carry-over settings are written only when present, so absent ones
            // keep the grid's own defaults.
            if (xele.Attribute("PrintPageTotals") != null)
                dgProperties.PrintableDG._propertiesData.PrintPageTotals = Convert.ToInt32(xele.Attribute("PrintPageTotals").Value);
            if (xele.Attribute("BroughtForward") != null)
                dgProperties.PrintableDG._propertiesData.BroughtForward = Convert.ToInt32(xele.Attribute("BroughtForward").Value);
            if (xele.Attribute("BroughtForwardText") != null)
                dgProperties.PrintableDG._propertiesData.BroughtForwardText = xele.Attribute("BroughtForwardText").Value;
            if (xele.Attribute("CarriedOver") != null)
                dgProperties.PrintableDG._propertiesData.CarriedOver = xele.Attribute("CarriedOver").Value;
            if (xele.Attribute("PageTotalValues") != null)
                dgProperties.PrintableDG._propertiesData.PageTotalValues = xele.Attribute("PageTotalValues").Value;
            if (xele.Attribute("PageTotalsFontSize") != null)
                dgProperties.PrintableDG._propertiesData.PageTotalsFontSize = Convert.ToInt32(xele.Attribute("PageTotalsFontSize").Value);
            if (xele.Attribute("PageTotalsFontType") != null)
                dgProperties.PrintableDG._propertiesData.PageTotalsFontType = xele.Attribute("PageTotalsFontType").Value;
            if (xele.Attribute("PageTotalsFontStyle") != null)
                dgProperties.PrintableDG._propertiesData.PageTotalsFontStyle = xele.Attribute("PageTotalsFontStyle").Value;

            int groupSimilarProducts = 0;
            if (xele.Attribute("GroupSimilarProducts") != null)
            {
                groupSimilarProducts = Convert.ToInt32(xele.Attribute("GroupSimilarProducts").Value);
            }
            dgProperties.PrintableDG._propertiesData.GroupSimilarProducts = groupSimilarProducts;

            int printOnlySubTotals = 0;
            if (xele.Attribute("PrintOnlySubTotals") != null)
            {
                printOnlySubTotals = Convert.ToInt32(xele.Attribute("PrintOnlySubTotals").Value);
            }
            dgProperties.PrintableDG._propertiesData.PrintOnlySubTotals = printOnlySubTotals;

            int RequiredBandColumns = 0;
            if (xele.Attribute("RequiredBandColumns") != null)
            {
                RequiredBandColumns = Convert.ToInt32(xele.Attribute("RequiredBandColumns").Value);
            }
            dgProperties.PrintableDG._propertiesData.RequiredBandColumns = RequiredBandColumns;

            int RowMargin = 0;
            if (xele.Attribute("RowMargin") != null)
            {
                RowMargin = Convert.ToInt32(xele.Attribute("RowMargin").Value);
            }
            dgProperties.PrintableDG._propertiesData.RowMargin = RowMargin;
            int RequiredGroupTitles = 0;
            if (xele.Attribute("RequiredGroupTitles") != null)
            {
                RequiredGroupTitles = Convert.ToInt32(xele.Attribute("RequiredGroupTitles").Value);
            }
            dgProperties.PrintableDG._propertiesData.RequiredGroupTitles = RequiredGroupTitles;

            int ProductVariantWisePrinting = 0;
            if (xele.Attribute("ProductVariantWisePrinting") != null)
            {
                ProductVariantWisePrinting = Convert.ToInt32(xele.Attribute("ProductVariantWisePrinting").Value);
            }
            dgProperties.PrintableDG._propertiesData.ProductVariantWisePrinting = ProductVariantWisePrinting;

            // Each of these five options is taken only when its value is exactly 1; it then also
            // sets _IsExistingBodyPropertiesData. A value of 0 or 2 changes nothing.
            if (xele.Attribute("DoNotPrintBodyHeader") != null)
            {
                int DoNotPrintBodyHeader = Convert.ToInt32(xele.Attribute("DoNotPrintBodyHeader").Value);
                if (DoNotPrintBodyHeader == 1)
                {
                    dgProperties.PrintableDG._propertiesData._IsExistingBodyPropertiesData = true;
                    dgProperties.PrintableDG._propertiesData.DoNotPrintBodyHeader = 1;
                }
            }
            if (xele.Attribute("DoNotPrintHeaderBorderLines") != null)
            {
                int DoNotPrintHeaderBorderLines = Convert.ToInt32(xele.Attribute("DoNotPrintHeaderBorderLines").Value);
                if (DoNotPrintHeaderBorderLines == 1)
                {
                    dgProperties.PrintableDG._propertiesData._IsExistingBodyPropertiesData = true;
                    dgProperties.PrintableDG._propertiesData.DoNotPrintHeaderBorderLines = 1;
                }
            }
            if (xele.Attribute("DoNotPrintBodyBorderLines") != null)
            {
                int DoNotPrintBodyBorderLines = Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value);
                if (DoNotPrintBodyBorderLines == 1)
                {
                    dgProperties.PrintableDG._propertiesData._IsExistingBodyPropertiesData = true;
                    dgProperties.PrintableDG._propertiesData.DoNotPrintBodyBorderLines = 1;
                }
            }
            if (xele.Attribute("PrintBorderLinesForEveryRow") != null)
            {
                int PrintBorderLinesForEveryRow = Convert.ToInt32(xele.Attribute("PrintBorderLinesForEveryRow").Value);
                if (PrintBorderLinesForEveryRow == 1)
                {
                    dgProperties.PrintableDG._propertiesData._IsExistingBodyPropertiesData = true;
                    dgProperties.PrintableDG._propertiesData.PrintBorderLinesForEveryRow = 1;
                }
            }

            if (xele.Attribute("ProductTypeWisePrinting") != null)
            {
                int ProductTypeWisePrinting = Convert.ToInt32(xele.Attribute("ProductTypeWisePrinting").Value);
                if (ProductTypeWisePrinting == 1)
                {
                    dgProperties.PrintableDG._propertiesData._IsExistingBodyPropertiesData = true;
                    dgProperties.PrintableDG._propertiesData.ProductTypeWisePrinting = 1;
                }
            }

            // The grid gets no margin and takes the stored height and header height directly.
            dgProperties.PrintableDG.Margin = new Thickness(0);
            dgProperties.PrintableDG.Height = height;
            dgProperties.PrintableDG.ColumnHeaderHeight = columnHeaderHeight;


            Canvas.SetLeft(_panel._dgPanel, left);
            // The draggable panel sits 13 units above the stored Top; for example, Top 200 places
            // it at 187.
            Canvas.SetTop(_panel._dgPanel, top - 13);
            // The body is added to the collection before its columns are read.
            _panel._dgCollection.Add(dgProperties);
            // Each child of each Columns element describes one column, and every column element
            // must carry Title and Caption.
            foreach (var item1 in xele.Elements("Columns"))
            {
                foreach (var item2 in item1.Elements())
                {
                    PrintableBodyColumnPropertiesData columnData = new PrintableBodyColumnPropertiesData();
                    columnData.Name = item2.Attribute("Title").Value;
                    columnData.Caption = item2.Attribute("Caption").Value;
                    if (item2.Attribute("ColumnHeaderAlignment") != null)
                    {
                        columnData.ColumnHeaderAlignment = item2.Attribute("ColumnHeaderAlignment").Value;
                    }
                    if (item2.Attribute("Alignment") != null)
                    {
                        columnData.Alignment = item2.Attribute("Alignment").Value;
                    }
                    if (item2.Attribute("ColumnType") != null)
                    {
                        columnData.ColumnType = item2.Attribute("ColumnType").Value;
                    }
                    if (item2.Attribute("DecimalPlaces") != null)
                    {
                        columnData.DecimalPlaces = item2.Attribute("DecimalPlaces").Value;
                    }
                    if (item2.Attribute("ColumnFormat") != null)
                    {
                        columnData.ColumnFormat = item2.Attribute("ColumnFormat").Value;
                    }
                    if (item2.Attribute("FontSize") != null)
                    {
                        columnData.FontSize = Convert.ToInt32(item2.Attribute("FontSize").Value);
                    }
                    if (item2.Attribute("FontStyle") != null)
                    {
                        columnData.FontStyle = item2.Attribute("FontStyle").Value;
                    }
                    if (item2.Attribute("FontType") != null)
                    {
                        columnData.FontType = item2.Attribute("FontType").Value;
                    }
                    if (item2.Attribute("WordWrap") != null)
                    {
                        columnData.WordWrap = Convert.ToInt32(item2.Attribute("WordWrap").Value);
                    }
                    if (item2.Attribute("PrintPageTotals") != null)
                    {
                        columnData.PrintPageTotals = Convert.ToInt32(item2.Attribute("PrintPageTotals").Value);
                    }
                    // The column width stays 0 when absent, and double.TryParse also leaves 0 when
                    // the text is not a number instead of throwing.
                    double width = 0;
                    if (item2.Attribute("Width") != null)
                    {
                        double.TryParse(item2.Attribute("Width").Value, out width);
                    }
                    // Column widths are stored unscaled in both print modes, unlike header items,
                    // which get a 7.2 draft copy.
                    if (designPrintMode.Equals(("DraftPrint")))
                    {
                        columnData.Width = width;
                    }
                    else
                    {
                        columnData.Width = width;
                    }
                    if (item2.Attribute("Hide") != null)
                    {
                        columnData.Hide = Convert.ToInt32(item2.Attribute("Hide").Value);
                    }
                    if (item2.Attribute("ColumnRowsFontSize") != null)
                    {
                        columnData.ColumnRowsFontSize = Convert.ToInt32(item2.Attribute("ColumnRowsFontSize").Value);
                    }
                    if (item2.Attribute("ColumnRowsFontStyle") != null)
                    {
                        columnData.ColumnRowsFontStyle = item2.Attribute("ColumnRowsFontStyle").Value;
                    }
                    if (item2.Attribute("ColumnRowsFontType") != null)
                    {
                        columnData.ColumnRowsFontType = item2.Attribute("ColumnRowsFontType").Value;
                    }

                    if (item2.Attribute("IsFormula") != null)
                    {
                        columnData.IsFormula = Convert.ToBoolean(item2.Attribute("IsFormula").Value);
                    }
                    if (item2.Attribute("Prefix") != null)
                    {
                        columnData.Prefix = item2.Attribute("Prefix").Value;
                    }
                    if (item2.Attribute("Suffix") != null)
                    {
                        columnData.Suffix = item2.Attribute("Suffix").Value;
                    }
                    if (item2.Attribute("BandColumn") != null)
                    {
                        columnData.BandColumn = item2.Attribute("BandColumn").Value;
                    }
                    // The column's IsValid attribute is stored into ULWithBold.
                    if (item2.Attribute("IsValid") != null)
                    {
                        columnData.ULWithBold = Convert.ToInt32(item2.Attribute("IsValid").Value);
                    }
                    if (item2.Attribute("DepBinding") != null)
                    {
                        columnData.DepBinding = item2.Attribute("DepBinding").Value;
                    }
                    if (item2.Attribute("MultiLinePrint") != null)
                    {
                        columnData.MultiLinePrint = Convert.ToInt32(item2.Attribute("MultiLinePrint").Value);
                    }

                    // Only FIColumn children are read; each grandchild must have Data, Member and
                    // Query. The last grandchild's values are kept, and Title is set to the
                    // column's name.
                    if (item2.HasElements)
                    {
                        foreach (var item3 in item2.Elements())
                        {
                            if (item3.Name.ToString().Equals("FIColumn"))
                            {
                                foreach (var item4 in item3.Elements())
                                {
                                    columnData._fiColumnPropertiesData.Data = item4.Attribute("Data").Value;
                                    columnData._fiColumnPropertiesData.Member = item4.Attribute("Member").Value;
                                    columnData._fiColumnPropertiesData.Query = item4.Attribute("Query").Value;
                                    columnData._fiColumnPropertiesData.Title = columnData.Name;
                                }
                            }
                        }
                    }

                    // Attaches the column's settings to the matching checkbox in the body's field
                    // list, or does nothing when no item has that name.
                    GetPrintableColumnPropertiesData(dgProperties, columnData, dgProperties.Lb);
                }
            }

            // Subtotal settings are applied last, after all columns have been attached.
            dgProperties = GetPrintableBodyPropertiesData(xele, dgProperties);

            // The grid joins the draggable panel, and the panel joins the canvas, only once it is
            // fully configured.
            _panel._dgPanel.Children.Add(dgProperties.PrintableDG);
            _panel.mypanel.PrintPanel.Children.Add(_panel._dgPanel);
        }

        /// <summary>
        /// Description : To Get Body Tree View to display fields to select.
        /// object params type : Dictionary&lt;string,object&gt; or Dictionary&lt;string,FTransValuesData&gt;
        /// </summary>
        /// <param name="bodyobj"></param>
        /// <param name="lb"></param>
        /// <param name="columnsList"></param>
        /// <returns></returns>
        public ListBox GetBodyTreeView(object bodyobj, ListBox lb, List<XElement> columnsList)
        {
            #region Transdata
            try
            {
                // Each data field becomes a checkbox item; a field is ticked when any column
                // element has a Title equal to the key.
                if (bodyobj is Dictionary<string, object>)
                {
                    Dictionary<string, object> _listBODYDATAFIELDS = bodyobj as Dictionary<string, object>;

                    if (_listBODYDATAFIELDS != null)
                    {
                        // Keys are sorted with the default string ordering before items are built,
                        // so the list is alphabetical regardless of the dictionary's order.
                        _listBODYDATAFIELDS = _listBODYDATAFIELDS.OrderBy(x => x.Key).ToDictionary(y => y.Key, y => y.Value);

                        foreach (KeyValuePair<string, object> pair in _listBODYDATAFIELDS)
                        {
                            ListBoxItem lbitem = new ListBoxItem();
                            CheckBox chbx = new CheckBox();
                            // Every column element must have a Title attribute; a missing one
                            // throws into the catch below, and the items already added remain in
                            // the list.
                            List<XElement> currentColumn = columnsList.Elements().Where(x => x.Attribute("Title").Value.Equals(pair.Key.ToString())).ToList();
                            if (currentColumn != null && currentColumn.Count > 0)
                            {
                                // IsChecked is set before the Checked and Unchecked handlers are
                                // attached, so this initial tick does not call the panel's
                                // handlers.
                                chbx.IsChecked = true;
                            }
                            chbx.Checked += new RoutedEventHandler(_panel.ch_Checked);
                            chbx.Unchecked += new RoutedEventHandler(_panel.ch_Unchecked);
                            // FrameworkElement.Name only accepts identifier-like text, so a key
                            // containing a space or starting with a digit throws into the catch,
                            // leaving the items added before it.
                            chbx.Name = pair.Key;
                            chbx.Content = pair.Key;
                            lbitem.Content = chbx;
                            lbitem.Name = pair.Key;
                            lb.Items.Add(lbitem);
                        }
                    }
                }
                else if (bodyobj is Dictionary<string, FTransValuesData>)
                {
                    Dictionary<string, FTransValuesData> _listBODYDATAFIELDSFTrans = bodyobj as Dictionary<string, FTransValuesData>;

                    if (_listBODYDATAFIELDSFTrans != null)
                    {
                        _listBODYDATAFIELDSFTrans = _listBODYDATAFIELDSFTrans.OrderBy(x => x.Key).ToDictionary(y => y.Key, y => y.Value);

                        foreach (KeyValuePair<string, FTransValuesData> pair in _listBODYDATAFIELDSFTrans)
                        {
                            ListBoxItem lbitem = new ListBoxItem();
                            CheckBox chbx = new CheckBox();
                            List<XElement> currentColumn = columnsList.Elements().Where(x => x.Attribute("Title").Value.Equals(pair.Key.ToString())).ToList();
                            if (currentColumn != null && currentColumn.Count > 0)
                            {
                                chbx.IsChecked = true;
                            }
                            chbx.Checked += new RoutedEventHandler(_panel.ch_Checked);
                            chbx.Unchecked += new RoutedEventHandler(_panel.ch_Unchecked);
                            chbx.Name = pair.Key;
                            chbx.Content = pair.Key;
                            lbitem.Content = chbx;
                            lbitem.Name = pair.Key;
                            lb.Items.Add(lbitem);
                        }
                    }
                }

                // Formula and FIColumn columns are appended after the data fields, always ticked.
                // ContentStringFormat holds "Formula" or "FIColumn" as a marker, Content comes
                // from the column's Name attribute and the tooltip from its Caption.
                foreach (var column in columnsList.Elements())
                {
                    if (column.Attribute("IsFormula") != null && Convert.ToBoolean(column.Attribute("IsFormula").Value))
                    {
                        ListBoxItem lbitem = new ListBoxItem();
                        CheckBox chbx = new CheckBox();
                        chbx.IsChecked = true;
                        chbx.Checked += new RoutedEventHandler(_panel.ch_Checked);
                        chbx.Unchecked += new RoutedEventHandler(_panel.ch_Unchecked);
                        chbx.ToolTip = column.Attribute("Caption").Value;
                        chbx.Content = column.Attribute("Name").Value;
                        chbx.ContentStringFormat = "Formula";
                        chbx.Name = column.Attribute("Title").Value;
                        lbitem.Content = chbx;
                        lbitem.Name = chbx.Name;
                        lb.Items.Add(lbitem);
                    }
                    else
                    {
                        // A non-formula column adds one item for every grandchild element it has,
                        // so an FIColumn with two entries produces two items with the same name;
                        // columns without children add nothing here.
                        if (column.HasElements)
                        {
                            foreach (var element in column.Elements())
                            {
                                foreach (var item in element.Elements())
                                {
                                    ListBoxItem lbitem = new ListBoxItem();
                                    CheckBox chbx = new CheckBox();
                                    chbx.IsChecked = true;
                                    chbx.Checked += new RoutedEventHandler(_panel.ch_Checked);
                                    chbx.Unchecked += new RoutedEventHandler(_panel.ch_Unchecked);
                                    chbx.ToolTip = column.Attribute("Caption").Value;
                                    chbx.Content = column.Attribute("Name").Value;
                                    chbx.ContentStringFormat = "FIColumn";
                                    chbx.Name = column.Attribute("Title").Value;
                                    lbitem.Content = chbx;
                                    lbitem.Name = chbx.Name;
                                    lb.Items.Add(lbitem);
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
            // The list is shown in the panel's first body tab even when an error was caught, and
            // the same ListBox instance that was passed in is returned.
            _panel.tabitemBody1.Content = lb;
            return lb;
            #endregion
        }

        /// <summary>
        /// To get the body column properties data..
        /// </summary>
        /// <param name="dgColData"></param>
        /// <param name="columnData"></param>
        /// <param name="lb"></param>
        public void GetPrintableColumnPropertiesData(DataGridCollection dgColData, PrintableBodyColumnPropertiesData columnData, ListBox lb)
        {
            // Items are matched by their Name against the column's Title, and only the first match
            // is used.
            List<ListBoxItem> lbitemColl = lb.Items.OfType<ListBoxItem>().Where(x => x.Name.ToString().Equals(columnData.Name)).ToList();
            if (lbitemColl != null && lbitemColl.Count > 0)
            {
                CheckBox chbx = lbitemColl[0].Content as CheckBox;
                // For an unticked item the caption becomes its text and the settings are attached
                // before ticking. The Tag is set first so the panel's Checked handler already sees
                // the column data.
                if (chbx.IsChecked == false)
                {
                    chbx.Content = columnData.Caption;
                    chbx.Width = columnData.Width;
                    chbx.Tag = columnData;
                    chbx.IsChecked = true;
                }
                else
                {
                    // An item that is already ticked is unticked and ticked again, so the panel's
                    // Unchecked and then Checked handlers run with the new settings. Non-formula
                    // items get their field name back as text, while formula items keep theirs.
                    chbx.IsChecked = false;
                    if (chbx.ContentStringFormat != "Formula")
                        chbx.Content = chbx.Name;
                    chbx.Width = columnData.Width;
                    chbx.Tag = columnData;
                    chbx.IsChecked = true;
                }
            }
        }
        /// <summary>
        /// To get the body Properties data.
        /// </summary>
        /// <param name="xele"></param>
        /// <param name="dgColData"></param>
        /// <returns></returns>
        public DataGridCollection GetPrintableBodyPropertiesData(XElement xele, DataGridCollection dgColData)
        {
            // Every SubTotals child marks the grid as having subtotals and overwrites the key,
            // values and font settings, so with several such elements the last one wins.
            if (xele.Elements("SubTotals") != null)
            {
                foreach (var item1 in xele.Elements("SubTotals"))
                {
                    dgColData.PrintableDG._propertiesData.subtotals = true;
                    string key = string.Empty;
                    if (item1.Attribute("Key") != null)
                    {
                        key = item1.Attribute("Key").Value;
                    }
                    string values = string.Empty;
                    if (item1.Attribute("Values") != null)
                    {
                        values = item1.Attribute("Values").Value;
                    }
                    // Subtotal fonts default to 12, Tahoma and Regular when not stored.
                    double subTotalsFontSize = 12;
                    if (item1.Attribute("SubTotalsFontSize") != null)
                    {
                        subTotalsFontSize = Convert.ToDouble(item1.Attribute("SubTotalsFontSize").Value);
                    }
                    string subTotalsFontType = "Tahoma";
                    if (item1.Attribute("SubTotalsFontType") != null)
                    {
                        subTotalsFontType = item1.Attribute("SubTotalsFontType").Value;
                    }
                    string subTotalsFontStyle = "Regular";
                    if (item1.Attribute("SubTotalsFontStyle") != null)
                    {
                        subTotalsFontStyle = item1.Attribute("SubTotalsFontStyle").Value;
                    }
                    // Reading any SubTotals element also sets _IsExistingBodyPropertiesData, as
                    // the body options above do.
                    dgColData.PrintableDG._propertiesData._IsExistingBodyPropertiesData = true;
                    dgColData.PrintableDG._propertiesData.Key = key;
                    dgColData.PrintableDG._propertiesData.Values = values;
                    dgColData.PrintableDG._propertiesData.SubTotalsFontSize = subTotalsFontSize;
                    dgColData.PrintableDG._propertiesData.SubTotalsFontType = subTotalsFontType;
                    dgColData.PrintableDG._propertiesData.SubTotalsFontStyle = subTotalsFontStyle;
                }
            }
            // Returns the same collection entry it was given, with its grid's properties updated.
            return dgColData;
        }

        #endregion
    }
}
