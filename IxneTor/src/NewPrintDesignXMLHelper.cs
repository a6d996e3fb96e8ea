/*
 * Turns the current state of a print design surface into one PrintFormatData XML element that
 * describes a print format. GetXElementForSave and GetXElementForUpdate are the entry points. Each
 * reads the header, body and footer on/off flags from the design properties and, for each section
 * that is on, calls a builder that walks the panel's live controls. GetPrintFormatXEle puts page,
 * printer and layout settings on the root as attributes; the header and footer builders emit one
 * group box element per panel with a child per label; each data grid becomes a numbered Body
 * element holding its columns and subtotal settings. GetXElement and GetXElementForImage turn
 * single controls into ColumnName elements whose attributes depend on the control's exact runtime
 * type, and nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor;
using System.Text.RegularExpressions;

namespace IxneTor
{
    /// <summary>
    /// Keeps a reference to the design panel plus the menu item id and print mode given at
    /// construction; every builder reads the panel's controls at call time, so output follows
    /// whatever the user has changed since the last call.
    /// </summary>
    public class NewPrintDesignXMLHelper
    {
        /// <summary>
        /// The panel being serialized; every builder dereferences it and its nested property
        /// objects, so it has to be non-null before any public method runs.
        /// </summary>
        private PrintDesignPanel _printDesignPanel;
        /// <summary>
        /// Written twice on the root, once as the MenuItemId number and once in string form as
        /// MenuItemName.
        /// </summary>
        private int _menuItemId;
        private TalleTor.LandevelEnums.LandevelPrintMode _printMode;
        /// <summary>
        /// Stores the arguments without checks, so a null panel surfaces only later as a
        /// NullReferenceException inside a builder.
        /// </summary>
        public NewPrintDesignXMLHelper(PrintDesignPanel panel, int menuItemId, TalleTor.LandevelEnums.LandevelPrintMode printMode)
        {
            _printDesignPanel = panel;
            _menuItemId = menuItemId;
            _printMode = printMode;
        }

        #region Save and Update Properties methods
        /// <summary>
        /// for save
        /// </summary>
        public XElement GetXElementForSave()
        {
            // The root element that every section and attribute is added to; it is returned in
            // every case, including the aborted one below.
            var xele = new XElement("PrintFormatData");

            // A name that is empty or only whitespace stops the save. The root gets the text value
            // "-1", a message box asks for a name, and the element comes back with no attributes
            // or sections, so that value is the only sign in the result that nothing was built.
            if ((string.IsNullOrEmpty(_printDesignPanel._propertiesPanel.txtInvoiceName.Text.Trim())))
            {
                xele.Value = "-1";
                MessageBox.Show("Please enter the Name of Design.", "Message");
                return xele;
            }
            var formatname = _printDesignPanel._propertiesPanel.txtInvoiceName.Text;

            // The header flag equal to 1 gates more than the header group boxes: MenuItemId,
            // MenuItemName, PrintFormatName and every page and printer setting from
            // GetPrintFormatXEle are written only inside this branch, so with the flag off the
            // root carries none of them.
            if (_printDesignPanel._propertiesPanel._designPropertites._designPropData.Header.Equals(1))
            {
                xele.Add(new XAttribute("MenuItemId", this._menuItemId));
                xele.Add(new XAttribute("MenuItemName", this._menuItemId.ToString()));
                // The name is written as typed, not with the Trim used in the blank check above,
                // so leading or trailing spaces are kept in PrintFormatName.
                xele.Add(new XAttribute("PrintFormatName", this._printDesignPanel._propertiesPanel.txtInvoiceName.Text));
                // GetPrintFormatXEle adds to and returns the same instance it receives, so the
                // reassignment still points at the root and its earlier attributes.
                xele = GetPrintFormatXEle(xele);
                XElement xHeader = GetHeaderXElementData();
                xele.Add(xHeader);
            }

            // Each grid in _dgCollection becomes its own element named Body1, Body2 and so on,
            // numbered from 1 in collection order; two grids give Body1 and Body2 directly under
            // the root.
            if (_printDesignPanel._propertiesPanel._designPropertites._designPropData.Body.Equals(1))
            {
                int bodycount = 0;
                if (_printDesignPanel._dgCollection.Count > 0)
                {
                    foreach (var item in this._printDesignPanel._dgCollection)
                    {
                        bodycount++;
                        XElement xBody = new XElement("Body" + bodycount.ToString());
                        // GetBodyXElementData writes the grid's layout attributes straight onto
                        // xBody and returns a separate Columns element; on this path Columns is
                        // appended even when it has no column children.
                        var body = GetBodyXElementData(xBody, item.PrintableDG);
                        xBody.Add(body);

                        // SubTotals is appended after Columns as the body's second child, holding
                        // the grid's subtotal key, values and font settings.
                        var subtotals = GetSubTotalsXElementData(item.PrintableDG);
                        if (subtotals.HasAttributes)
                        {
                            xBody.Add(subtotals);
                        }
                        xele.Add(xBody);
                    }
                }
            }

            // Only group boxes marked as footer (IsFooterTitle 1) end up here; header boxes are
            // handled by the header branch.
            if (_printDesignPanel._propertiesPanel._designPropertites._designPropData.Footer.Equals(1))
            {
                XElement xFooter = GetFooterXElementData();
                xele.Add(xFooter);
            }
            // Header drag panels whose Tag holds an image path go into one shared Image element.
            // Panels with a null Tag are skipped, but the Image element is still added, possibly
            // empty, whenever the list has at least one panel.
            if (_printDesignPanel._listHeaderDragPanel.Count > 0)
            {
                XElement xheaderImage = new XElement("Image");
                foreach (var item in _printDesignPanel._listHeaderDragPanel)
                {
                    // Only the first child of each drag panel is serialized; GetXElementForImage
                    // adds attributes only when that child is a PrintableImage and otherwise
                    // yields a bare ColumnName.
                    var element = item.Children[0] as FrameworkElement;
                    if (item.Tag != null)
                    {
                        // The Tag text is taken as a full path that begins with the application
                        // base directory; GetXElementForImage cuts that prefix off.
                        xheaderImage.Add(GetXElementForImage(element, item.Tag.ToString()));
                    }
                }
                xele.Add(xheaderImage);
            }
            return xele;
        }

        /// <summary>
        /// for print format properties update.
        /// </summary>
        private XElement GetPrintFormatXEle(XElement xele)
        {

            // Copies the design window and page settings onto the root as attributes and returns
            // the same element. PrintMode falls back to the name of the Print enum member when no
            // mode is stored.
            string _printmode = TalleTor.LandevelEnums.LandevelPrintMode.Print.ToString();
            if (this._printDesignPanel._designProWinData.PrintMode != null)
                _printmode = this._printDesignPanel._designProWinData.PrintMode;

            xele.Add(new XAttribute("PrintMode", _printmode));
            // A null printer name becomes an empty string so the attribute is always present,
            // because XAttribute does not accept a null value.
            string defaultPrinter = string.Empty;
            if (this._printDesignPanel._designProWinData.DefaultPrinter != null)
                defaultPrinter = this._printDesignPanel._designProWinData.DefaultPrinter;

            xele.Add(new XAttribute("DefaultPrinter", defaultPrinter));
            // Either branch writes the stored flag, since the else case is reached only when the
            // stored value is 0; ApplyToAllUsers below follows the same pattern.
            if (_printDesignPanel._designProWinData.DoNotShowPromptWhilePrinting != 0)
                xele.Add(new XAttribute("DoNotShowPromptWhilePrinting", _printDesignPanel._designProWinData.DoNotShowPromptWhilePrinting));
            else
                xele.Add(new XAttribute("DoNotShowPromptWhilePrinting", 0));

            // NoOfCopies is held as text. Anything that does not parse as an int, or parses to
            // zero or less, is saved as 1: "3" gives 3, while "0", "-2" or "abc" all give 1.
            int numberOfCopies = 1;
            if (int.TryParse(_printDesignPanel._designProWinData.NoOfCopies, out numberOfCopies) && numberOfCopies > 0)
                xele.Add(new XAttribute("NoOfCopies", numberOfCopies));
            else
                xele.Add(new XAttribute("NoOfCopies", 1));
            // Every format written through here is marked IsDefault 1 and stamped with the
            // logged-in user's id from the session constants.
            xele.Add(new XAttribute("IsDefault", 1));

            xele.Add(new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId));

            if (_printDesignPanel._designProWinData.ApplyToAllUsers != 0)
                xele.Add(new XAttribute("ApplyToAllUsers", _printDesignPanel._designProWinData.ApplyToAllUsers));
            else
                xele.Add(new XAttribute("ApplyToAllUsers", 0));

            // FixedBody and the two-copies flag are copied as stored, with no defaulting.
            xele.Add(new XAttribute("FixedBody", _printDesignPanel._designProWinData.FixedBody));
            xele.Add(new XAttribute("PrintTwoCopiesInTheSamePage", _printDesignPanel._designProWinData.PrintTwoCopiesInTheSamePage));

            // With two copies per page on (value 1), the stored VerticalPrinting and
            // HorizontalPrinting values are written under those names. Otherwise different
            // attribute names, NoOfRows and NoOfColumns, are written with 0, so which names appear
            // depends on the two-copies flag.
            int verticalPrinting = 0;
            if (_printDesignPanel._designProWinData.PrintTwoCopiesInTheSamePage.Equals(1))
            {
                xele.Add(new XAttribute("VerticalPrinting", _printDesignPanel._designProWinData.VerticalPrinting));
            }
            else
                xele.Add(new XAttribute("NoOfRows", verticalPrinting));

            int horizontalPrinting = 0;
            if (_printDesignPanel._designProWinData.PrintTwoCopiesInTheSamePage.Equals(1))
            {
                xele.Add(new XAttribute("HorizontalPrinting", _printDesignPanel._designProWinData.HorizontalPrinting));
            }
            else
                xele.Add(new XAttribute("NoOfColumns", horizontalPrinting));

            // Maps the stored print method text back to its enum number. Each PrintMethods value's
            // description from PrintLibHelper.GetEnumDescription is compared with the stored
            // string, and the first match's integer is written. With no match 0 is written, and
            // with a null PrintMethod the attribute is left out altogether.
            if (this._printDesignPanel._designProWinData.PrintMethod != null)
            {
                int ptenum = 0;
                var ptype1 = Enum.GetValues(typeof(IxneTor.PrintMethods));
                foreach (PrintMethods item in ptype1)
                {
                    var intVal = Convert.ToInt32(item);
                    // The MstType exists only to carry the description for the Equals comparison
                    // against the stored text, which must match exactly.
                    MstType type = new MstType(Convert.ToInt64(intVal), PrintLibHelper.GetEnumDescription(item));

                    if (_printDesignPanel._designProWinData.PrintMethod.Equals(type.Name))
                    {
                        ptenum = intVal;
                        break;
                    }
                }
                xele.Add(new XAttribute("PrintMethod", ptenum));
            }

            // The header, footer, orientation and preview flags are copied without defaulting.
            xele.Add(new XAttribute("ShouldNotPrintHeaderOnEveryPage", _printDesignPanel._designProWinData.ShouldNotPrintHeaderOnEveryPage));
            xele.Add(new XAttribute("FooterShouldPrintOnEveryPage", _printDesignPanel._designProWinData.FooterShouldPrintOnEveryPage));
            xele.Add(new XAttribute("PrintFooterOnLastPageWhereFooterDesigned", _printDesignPanel._designProWinData.PrintFooterOnLastPageWhereFooterDesigned));
            xele.Add(new XAttribute("Landscape", _printDesignPanel._designProWinData.Landscape));
            xele.Add(new XAttribute("ShowPrintPreview", _printDesignPanel._designProWinData.ShowPrintPreview));
            // Page size, the four margins and the four BL values come from the page properties
            // object rather than the design window data.
            xele.Add(new XAttribute("PageHeight", _printDesignPanel._pagePropertiesData.Height));
            xele.Add(new XAttribute("PageWidth", _printDesignPanel._pagePropertiesData.Width));
            xele.Add(new XAttribute("Left", _printDesignPanel._pagePropertiesData.Left));
            xele.Add(new XAttribute("Top", _printDesignPanel._pagePropertiesData.Top));
            xele.Add(new XAttribute("Right", _printDesignPanel._pagePropertiesData.Right));
            xele.Add(new XAttribute("Bottom", _printDesignPanel._pagePropertiesData.Bottom));
            xele.Add(new XAttribute("BLLeft", _printDesignPanel._pagePropertiesData.BLLeft));
            xele.Add(new XAttribute("BLTop", _printDesignPanel._pagePropertiesData.BLTop));
            xele.Add(new XAttribute("BLRight", _printDesignPanel._pagePropertiesData.BLRight));
            xele.Add(new XAttribute("BLBottom", _printDesignPanel._pagePropertiesData.BLBottom));

            // IsMultipleBodies appears only with two or more grids; with zero or one grid the
            // attribute is absent rather than written as 0.
            if (this._printDesignPanel._dgCollection != null && this._printDesignPanel._dgCollection.Count > 1)
            {
                xele.Add(new XAttribute("IsMultipleBodies", 1));
            }
            // The design window's MBF, MH and PwdForSC values are written under the longer
            // attribute names shown.
            xele.Add(new XAttribute("MultipleBodyFooter", this._printDesignPanel._designProWinData.MBF));
            xele.Add(new XAttribute("MultipleHeader", this._printDesignPanel._designProWinData.MH));
            xele.Add(new XAttribute("EnablePwdForSoftCopy", this._printDesignPanel._designProWinData.PwdForSC));
            return xele;
        }

        /// <summary>
        /// Builds the same structure as GetXElementForSave for an existing format, using
        /// existingFormatName instead of the text box and skipping the blank-name check. It also
        /// iterates _dgCollection without a Count check, so the collection must be non-null when
        /// the body flag is on, and it appends Columns only when at least one column was written.
        /// </summary>
        public XElement GetXElementForUpdate(string existingFormatName)
        {
            var xele = new XElement("PrintFormatData");
            if (_printDesignPanel._propertiesPanel._designPropertites._designPropData.Header.Equals(1))
            {
                xele.Add(new XAttribute("MenuItemId", this._menuItemId));
                xele.Add(new XAttribute("MenuItemName", this._menuItemId.ToString()));
                // The passed name is written as given; text typed into the name box does not reach
                // the update output.
                xele.Add(new XAttribute("PrintFormatName", existingFormatName));
                xele = GetPrintFormatXEle(xele);

                XElement xHeader = GetHeaderXElementData();
                xele.Add(xHeader);
            }

            if (_printDesignPanel._propertiesPanel._designPropertites._designPropData.Body.Equals(1))
            {

                int bodycount = 0;
                // An empty collection simply yields no Body elements; numbering starts at 1 as on
                // the save path.
                foreach (var item in this._printDesignPanel._dgCollection)
                {
                    bodycount++;
                    XElement xBody = new XElement("Body" + bodycount.ToString());
                    var body = GetBodyXElementData(xBody, item.PrintableDG);

                    // A grid with no columns gets no Columns child, yet its Body element still
                    // carries all the grid's layout attributes written by GetBodyXElementData.
                    if (body.HasElements)
                    {
                        xBody.Add(body);
                    }

                    var subtotals = GetSubTotalsXElementData(item.PrintableDG);
                    if (subtotals.HasAttributes)
                    {
                        xBody.Add(subtotals);
                    }

                    xele.Add(xBody);
                }
            }

            if (_printDesignPanel._propertiesPanel._designPropertites._designPropData.Footer.Equals(1))
            {
                XElement xFooter = GetFooterXElementData();
                xele.Add(xFooter);
            }
            // Image handling matches the save path: one Image element, with untagged drag panels
            // skipped.
            if (_printDesignPanel._listHeaderDragPanel.Count > 0)
            {
                XElement xheaderImage = new XElement("Image");
                foreach (var item in _printDesignPanel._listHeaderDragPanel)
                {
                    var element = item.Children[0] as FrameworkElement;
                    if (item.Tag != null)
                    {
                        xheaderImage.Add(GetXElementForImage(element, item.Tag.ToString()));
                    }
                }
                xele.Add(xheaderImage);
            }
            return xele;
        }
        /// <summary>
        /// Collects every group box whose IsFooterTitle is 0, in gbPanelList order and unsorted,
        /// each as a GBHeader element whose children are its field labels followed by its title
        /// labels.
        /// </summary>
        private XElement GetHeaderXElementData()
        {
            XElement xele = new XElement("Header");
            foreach (var gbPanel in this._printDesignPanel.gbPanelList)
            {
                if (gbPanel.MyProperties.IsFooterTitle == 0)
                {
                    XElement xginfo = HeaderGroupBoxProperties(gbPanel);

                    foreach (var thisLabel in gbPanel._fieldLablesList)
                    {
                        FrameworkElement thisChildLbl = null;
                        // A field label entry that has children is treated as a container and its
                        // first child is serialized; an entry without children is serialized
                        // itself. GetXElement then picks the output by the control's exact type.
                        if (thisLabel.Children.Count > 0)
                        {
                            thisChildLbl = thisLabel.Children[0] as FrameworkElement;
                        }
                        else
                        {
                            thisChildLbl = thisLabel;
                        }

                        xginfo.Add(GetXElement(thisChildLbl));
                    }

                    // Title labels are kept unless their serialized IsFooterTitle equals "1";
                    // controls whose element has no such attribute, such as text boxes and lines,
                    // are always kept. A title with IsFooterTitle 1 placed inside a header box is
                    // therefore left out of the header.
                    foreach (var titleLabel in gbPanel._listTitles)
                    {
                        XElement x = GetXElement(titleLabel);
                        if (x.Attribute("IsFooterTitle") != null)
                        {
                            if (x.Attribute("IsFooterTitle").Value != "1")
                            {
                                // A fresh GetXElement result is added rather than x; both hold the
                                // same attributes.
                                xginfo.Add(GetXElement(titleLabel));
                            }
                        }
                        else
                        {
                            xginfo.Add(GetXElement(titleLabel));
                        }
                    }
                    xele.Add(xginfo);
                }
            }
            return xele;
        }

        /// <summary>
        /// Returns XEle for Respective DataGrid
        /// </summary>
        /// <param name="xBody">Body element that receives the grid properties.</param>
        /// <param name="pdg">Grid whose columns are written.</param>
        private XElement GetBodyXElementData(XElement xBody, PrintableDataGrid pdg)
        {
            // Writes the grid's layout and printing options as attributes on the passed xBody, a
            // side effect the callers rely on, and returns a new Columns element with one
            // ColumnName child per column.
            XElement xele = new XElement("Columns");

            // Left and Top are the grid's top-left corner translated into PrintPanel coordinates,
            // so they are positions on the print area rather than within the grid's own parent; a
            // grid sitting at (20, 150) inside PrintPanel gives Left 20 and Top 150.
            xBody.Add(new XAttribute("Left", pdg.TranslatePoint(new Point(0, 0), this._printDesignPanel.mypanel.PrintPanel).X));
            xBody.Add(new XAttribute("Top", pdg.TranslatePoint(new Point(0, 0), this._printDesignPanel.mypanel.PrintPanel).Y));
            xBody.Add(new XAttribute("Height", pdg._propertiesData.Height));
            xBody.Add(new XAttribute("FontSize", pdg._propertiesData.FontSize));
            xBody.Add(new XAttribute("FontType", pdg._propertiesData.FontType));
            xBody.Add(new XAttribute("FontStyle", pdg._propertiesData.FontStyle));
            xBody.Add(new XAttribute("ColumnHeaderHeight", pdg._propertiesData.ColumnHeaderHeight));
            xBody.Add(new XAttribute("RowHeight", pdg._propertiesData.RowHeight));
            xBody.Add(new XAttribute("DoNotPrintBodyHeader", pdg._propertiesData.DoNotPrintBodyHeader));
            xBody.Add(new XAttribute("DoNotPrintHeaderBorderLines", pdg._propertiesData.DoNotPrintHeaderBorderLines));
            xBody.Add(new XAttribute("DoNotPrintBodyBorderLines", pdg._propertiesData.DoNotPrintBodyBorderLines));
            xBody.Add(new XAttribute("PrintBorderLinesForEveryRow", pdg._propertiesData.PrintBorderLinesForEveryRow));
            xBody.Add(new XAttribute("ProductTypeWisePrinting", pdg._propertiesData.ProductTypeWisePrinting));
            xBody.Add(new XAttribute("GroupSimilarProducts", pdg._propertiesData.GroupSimilarProducts));
            xBody.Add(new XAttribute("RequiredBandColumns", pdg._propertiesData.RequiredBandColumns));
            xBody.Add(new XAttribute("RowMargin", pdg._propertiesData.RowMargin));
            xBody.Add(new XAttribute("RequiredGroupTitles", pdg._propertiesData.RequiredGroupTitles));
            xBody.Add(new XAttribute("SubTotal", pdg._propertiesData.SubTotal));
            xBody.Add(new XAttribute("MultiplePrinters", pdg._propertiesData.MultiplePrinters));
            xBody.Add(new XAttribute("GroupWiseSubTotals", pdg._propertiesData.GroupWiseSubTotals));
            xBody.Add(new XAttribute("PrintOnlySubTotals", pdg._propertiesData.PrintOnlySubTotals));
            xBody.Add(new XAttribute("BodyName", pdg._propertiesData.BodyName));
            xBody.Add(new XAttribute("PrintPageTotals", pdg._propertiesData.PrintPageTotals));
            xBody.Add(new XAttribute("BroughtForward", pdg._propertiesData.BroughtForward));
            xBody.Add(new XAttribute("BroughtForwardText", pdg._propertiesData.BroughtForwardText));
            xBody.Add(new XAttribute("CarriedOver", pdg._propertiesData.CarriedOver));
            xBody.Add(new XAttribute("PageTotalValues", pdg._propertiesData.PageTotalValues));
            xBody.Add(new XAttribute("PageTotalsFontSize", pdg._propertiesData.PageTotalsFontSize));
            xBody.Add(new XAttribute("PageTotalsFontType", pdg._propertiesData.PageTotalsFontType));
            xBody.Add(new XAttribute("PageTotalsFontStyle", pdg._propertiesData.PageTotalsFontStyle));
            xBody.Add(new XAttribute("ProductVariantWisePrinting", pdg._propertiesData.ProductVariantWisePrinting));
            // Columns are written in DisplayIndex order, so the saved order matches what the user
            // sees after dragging columns around. The foreach casts each column to
            // PrintableDataGridTextColumn, so any other column type throws InvalidCastException.
            List<DataGridColumn> orderedColumnsList = pdg.Columns.OrderBy(x => x.DisplayIndex).ToList();
            foreach (PrintableDataGridTextColumn item in orderedColumnsList)
            {
                XElement xChild = new XElement("ColumnName");
                // Title is the header label's control Name, Caption is its displayed text, and
                // Name comes from the column's own properties object.
                xChild.Add(new XAttribute("Title", item.lbl.Name));
                xChild.Add(new XAttribute("Name", item._columnPropertiesData.Name));
                xChild.Add(new XAttribute("Caption", item.lbl.Text));
                xChild.Add(new XAttribute("ColumnHeaderAlignment", item._columnPropertiesData.ColumnHeaderAlignment));
                xChild.Add(new XAttribute("Alignment", item._columnPropertiesData.Alignment));
                xChild.Add(new XAttribute("ColumnType", item._columnPropertiesData.ColumnType));
                xChild.Add(new XAttribute("DecimalPlaces", item._columnPropertiesData.DecimalPlaces));
                xChild.Add(new XAttribute("ColumnFormat", item._columnPropertiesData.ColumnFormat));
                // The column Width is a DataGridLength that XAttribute stores in its text form,
                // which can be a number or a sizing keyword.
                xChild.Add(new XAttribute("Width", item.Width));
                xChild.Add(new XAttribute("FontSize", item._columnPropertiesData.FontSize));
                xChild.Add(new XAttribute("FontType", item._columnPropertiesData.FontType));
                xChild.Add(new XAttribute("FontStyle", item._columnPropertiesData.FontStyle));
                xChild.Add(new XAttribute("WordWrap", item._columnPropertiesData.WordWrap));
                xChild.Add(new XAttribute("Prefix", item._columnPropertiesData.Prefix));
                xChild.Add(new XAttribute("Suffix", item._columnPropertiesData.Suffix));
                xChild.Add(new XAttribute("BandColumn", item._columnPropertiesData.BandColumn));
                xChild.Add(new XAttribute("PrintPageTotals", item._columnPropertiesData.PrintPageTotals));
                xChild.Add(new XAttribute("Hide", item._columnPropertiesData.Hide));
                xChild.Add(new XAttribute("ColumnRowsFontSize", item._columnPropertiesData.ColumnRowsFontSize));
                xChild.Add(new XAttribute("ColumnRowsFontType", item._columnPropertiesData.ColumnRowsFontType));
                xChild.Add(new XAttribute("ColumnRowsFontStyle", item._columnPropertiesData.ColumnRowsFontStyle));
                xChild.Add(new XAttribute("IsFormula", item._columnPropertiesData.IsFormula));
                // The IsValid attribute is filled from ULWithBold, so code reading this XML must
                // look for it under the IsValid name.
                xChild.Add(new XAttribute("IsValid", item._columnPropertiesData.ULWithBold));
                xChild.Add(new XAttribute("DepBinding", item._columnPropertiesData.DepBinding));
                xChild.Add(new XAttribute("MultiLinePrint", item._columnPropertiesData.MultiLinePrint));

                // Columns flagged as FI get a nested FIColumn/FIColumnProparties pair with trimmed
                // Data, Member and Query; Trim requires all three to be non-null.
                if (item._columnPropertiesData.IsFIColumn)
                {
                    XElement xcol = new XElement("FIColumn");
                    XElement ele = new XElement("FIColumnProparties");
                    ele.Add(new XAttribute("Data", item._columnPropertiesData._fiColumnPropertiesData.Data.Trim()));
                    ele.Add(new XAttribute("Member", item._columnPropertiesData._fiColumnPropertiesData.Member.Trim()));
                    ele.Add(new XAttribute("Query", item._columnPropertiesData._fiColumnPropertiesData.Query.Trim()));
                    xcol.Add(ele);
                    xChild.Add(xcol);
                }

                xele.Add(xChild);
            }
            return xele;
        }

        /// <summary>
        /// Returns the XElement for GroupSimilarProducts to perform sum operations.
        /// </summary>
        /// <param name="pdg">Grid whose grouping values are written.</param>
        private XElement GetGroupSimilarProductsXEle(PrintableDataGrid pdg)
        {
            // Wraps the grid's GSBValues string in a GroupSimilarProducts element with that single
            // attribute.
            XElement xele = new XElement("GroupSimilarProducts");
            xele.Add(new XAttribute("GSBValues", pdg._propertiesData.GSBValues));
            return xele;
        }


        /// <summary>
        /// Builds the SubTotals element from the grid's key and values strings and the font size,
        /// type and style used for subtotal rows.
        /// </summary>
        private XElement GetSubTotalsXElementData(PrintableDataGrid pdg)
        {
            XElement xele = new XElement("SubTotals");
            xele.Add(new XAttribute("Key", pdg._propertiesData.Key));
            xele.Add(new XAttribute("Values", pdg._propertiesData.Values));
            xele.Add(new XAttribute("SubTotalsFontSize", pdg._propertiesData.SubTotalsFontSize));
            xele.Add(new XAttribute("SubTotalsFontType", pdg._propertiesData.SubTotalsFontType));
            xele.Add(new XAttribute("SubTotalsFontStyle", pdg._propertiesData.SubTotalsFontStyle));
            return xele;
        }

        /// <summary>
        /// Returns XEle for Footer Group Box
        /// </summary>
        private XElement GetFooterXElementData()
        {
            // Collects group boxes with IsFooterTitle 1 into GBFooter elements, each holding its
            // field labels and then every title label. Unlike the header, no footer-title filter
            // is applied to the titles.
            XElement xele = new XElement("Footer");

            // Footer boxes are sorted by Top ascending so they are saved top to bottom; OrderBy is
            // stable, so boxes with equal Top keep their gbPanelList order.
            var gblist = this._printDesignPanel.gbPanelList.OrderBy(x => x.MyProperties.Top).ToList();
            foreach (var gbPanel in gblist)
            {
                if (gbPanel.MyProperties.IsFooterTitle == 1)
                {
                    XElement xfinfo = FooterGroubBoxProperties(gbPanel);

                    foreach (var thisLabel in gbPanel._fieldLablesList)
                    {
                        FrameworkElement thisChildLbl = null;
                        if (thisLabel.Children.Count > 0)
                        {
                            thisChildLbl = thisLabel.Children[0] as FrameworkElement;
                        }
                        else
                        {
                            thisChildLbl = thisLabel;
                        }
                        xfinfo.Add(GetXElement(thisChildLbl));
                    }

                    foreach (var titleLabel in gbPanel._listTitles)
                    {
                        XElement x = GetXElement(titleLabel);
                        xfinfo.Add(GetXElement(titleLabel));
                    }

                    xele.Add(xfinfo);
                }
            }
            return xele;
        }

        /// <summary>
        /// Returns XEle for Header Group Box
        /// </summary>
        private XElement HeaderGroupBoxProperties(GroupBoxPanel gbPanel)
        {
            // GBHeader carries the box's position, size, footer flag and the four BL values taken
            // from its properties object.
            XElement xele = new XElement("GBHeader");
            xele.Add(new XAttribute("Left", gbPanel.MyProperties.Left));
            xele.Add(new XAttribute("Top", gbPanel.MyProperties.Top));
            xele.Add(new XAttribute("Height", gbPanel.MyProperties.Height));
            xele.Add(new XAttribute("Width", gbPanel.MyProperties.Width));
            xele.Add(new XAttribute("IsFooterTitle", gbPanel.MyProperties.IsFooterTitle));
            xele.Add(new XAttribute("BLLeft", gbPanel.MyProperties.BLLeft));
            xele.Add(new XAttribute("BLTop", gbPanel.MyProperties.BLTop));
            xele.Add(new XAttribute("BLRight", gbPanel.MyProperties.BLRight));
            xele.Add(new XAttribute("BLBottom", gbPanel.MyProperties.BLBottom));
            return xele;
        }

        /// <summary>
        /// Returns XEle for Footer Group Box
        /// </summary>
        /// <param name="gbPanel">Footer group box.</param>
        private XElement FooterGroubBoxProperties(GroupBoxPanel gbPanel)
        {
            // GBFooter carries the same values as GBHeader plus FooterAfterBody.
            XElement xele = new XElement("GBFooter");
            xele.Add(new XAttribute("Left", gbPanel.MyProperties.Left));
            xele.Add(new XAttribute("Top", gbPanel.MyProperties.Top));
            xele.Add(new XAttribute("Height", gbPanel.MyProperties.Height));
            xele.Add(new XAttribute("Width", gbPanel.MyProperties.Width));
            xele.Add(new XAttribute("IsFooterTitle", gbPanel.MyProperties.IsFooterTitle));
            xele.Add(new XAttribute("FooterAfterBody", gbPanel.MyProperties.FooterAfterBody));
            xele.Add(new XAttribute("BLLeft", gbPanel.MyProperties.BLLeft));
            xele.Add(new XAttribute("BLTop", gbPanel.MyProperties.BLTop));
            xele.Add(new XAttribute("BLRight", gbPanel.MyProperties.BLRight));
            xele.Add(new XAttribute("BLBottom", gbPanel.MyProperties.BLBottom));
            return xele;
        }

        /// <summary>
        /// Returns title labels sorted by top, then left position
        /// </summary>
        /// <param name="list">Title labels to sort.</param>
        private List<TitleLabel> GetSortedTitleLabelsListOnTopAndLeftPositions(List<TitleLabel> list)
        {
            // Returns a new list ordered by Top and then Left, leaving the input untouched.
            // Entries at (Top 10, Left 50), (Top 10, Left 5) and (Top 2, Left 80) come out as (2,
            // 80), (10, 5), (10, 50).
            return list.OrderBy(x => x._myProperties.Top).ThenBy(x => x._myProperties.Left).ToList();
        }

        /// <summary>
        /// Produces one ColumnName element per control, with the branch chosen by exact runtime
        /// type (GetType() ==), so subclasses of Label or TextBox fall through to the Line branch.
        /// Labels become fields or special items; TitleLabel, PageItems and TextBox become Type
        /// Label; anything else becomes Type Line.
        /// </summary>
        public XElement GetXElement(FrameworkElement element)
        {
            XElement xele = new XElement("ColumnName");
            if (element.GetType() == typeof(Label))
            {
                Label label = element as Label;
                // A Label's DataContext must be a MyControlProperties, since the shared attribute
                // block below reads it for every Label; a missing one throws
                // NullReferenceException there.
                MyControlProperties myProperties = label.DataContext as MyControlProperties;

                if (label.Tag != null)
                {
                    // Tag is matched against string values through object.Equals before the type
                    // checks. A Tag that matches none of the branches adds no Type attribute, yet
                    // still gets the shared attributes.
                    if (label.Tag.Equals("CompanyInfo"))
                    {
                        xele.Add(new XAttribute("Type", "CompanyInfo"));
                    }
                    else if (label.Tag.Equals("PageItems"))
                    {
                        // Page-item labels copy the page number, page count, date and time
                        // settings from the control's properties.
                        xele.Add(new XAttribute("Type", "PageItems"));
                        xele.Add(new XAttribute("PageNo", myProperties.PageNo));
                        xele.Add(new XAttribute("NoOfPages", myProperties.NoOfPages));
                        xele.Add(new XAttribute("PrintDate", myProperties.PrintDate));
                        xele.Add(new XAttribute("PrintTime", myProperties.PrintTime));
                    }
                    else if (label.Tag.Equals("Formula"))
                    {
                        // Formula labels are written as Type Field with both FormulaColumn and
                        // ColumnType set to "Formula".
                        xele.Add(new XAttribute("Type", "Field"));
                        xele.Add(new XAttribute("FormulaColumn", "Formula"));
                        xele.Add(new XAttribute("ColumnType", "Formula"));
                    }

                    else if (label.Tag.Equals("BarcodeImage"))
                    {
                        // Barcode settings live on the properties object's Tag, not on the label's
                        // own Tag; when they are missing or of another type, the element gets no
                        // Type attribute and no BarcodeImageProparties child.
                        if (myProperties.Tag != null)
                        {
                            var bcipdata = myProperties.Tag as BarcodeImagePropertiesData;
                            if (bcipdata != null)
                            {
                                xele.Add(new XAttribute("Type", "Field"));
                                xele.Add(new XAttribute("ColumnType", "BarcodeImage"));
                                XElement ele = new XElement("BarcodeImageProparties");
                                ele.Add(new XAttribute("Data", bcipdata.Data));
                                ele.Add(new XAttribute("Member", bcipdata.Member.Trim()));
                                ele.Add(new XAttribute("EncodeType", bcipdata.EncodeType));
                                ele.Add(new XAttribute("BarcodeWidth", bcipdata.BarcodeWidth));
                                ele.Add(new XAttribute("BarcodeHeight", bcipdata.BarcodeHeight));
                                ele.Add(new XAttribute("IncludeLabel", bcipdata.IncludeLabel));
                                ele.Add(new XAttribute("BarcodeAlignment", bcipdata.BarcodeAlignment));
                                // The label font attributes appear only when IncludeLabel is 1,
                                // while LableAlignment and the gap values are written either way,
                                // so readers must treat LableSize, LableFontStyle and
                                // LableFontType as optional.
                                if (bcipdata.IncludeLabel.Equals(1))
                                {
                                    ele.Add(new XAttribute("LableSize", bcipdata.LableSize));
                                    ele.Add(new XAttribute("LableFontStyle", bcipdata.LableFontStyle));
                                    ele.Add(new XAttribute("LableFontType", bcipdata.LableFontType));
                                }
                                ele.Add(new XAttribute("LableAlignment", bcipdata.LableAlignment));
                                ele.Add(new XAttribute("IsBarcodeProperty", bcipdata.IsBarcodeProperty));
                                ele.Add(new XAttribute("RowWiseGap", bcipdata.RowWiseGap));
                                ele.Add(new XAttribute("ColumnWiseGap", bcipdata.ColumnWiseGap));
                                xele.Add(ele);
                            }
                        }
                    }
                    else if (label.Tag is FunctionColumnData)
                    {
                        // Function labels store their trimmed data, member, condition and
                        // sub-condition values in FunctionProparties; every one of those strings
                        // must be non-null for Trim.
                        FunctionColumnData fcdata = label.Tag as FunctionColumnData;
                        if (fcdata != null)
                        {
                            xele.Add(new XAttribute("Type", "Field"));
                            xele.Add(new XAttribute("ColumnType", "Function"));
                            XElement ele = new XElement("FunctionProparties");
                            ele.Add(new XAttribute("Data", fcdata.Data.Trim()));
                            ele.Add(new XAttribute("Member", fcdata.Member.Trim()));
                            ele.Add(new XAttribute("Condition", fcdata.Condition.Trim()));
                            ele.Add(new XAttribute("ConditionValue", fcdata.ConditionValue.Trim()));
                            ele.Add(new XAttribute("SubMember", fcdata.SubMember.Trim()));
                            ele.Add(new XAttribute("SubCondition", fcdata.SubCondition.Trim()));
                            ele.Add(new XAttribute("SubConditionValue", fcdata.SubConditionValue.Trim()));
                            ele.Add(new XAttribute("PrintableValue", fcdata.PrintableValue.Trim()));
                            xele.Add(ele);
                        }
                    }
                    else if (label.Tag is AddFIColumnData)
                    {
                        // FI labels use the same FIColumnProparties shape that FI grid columns use
                        // in GetBodyXElementData.
                        AddFIColumnData fcdata = label.Tag as AddFIColumnData;
                        if (fcdata != null)
                        {
                            xele.Add(new XAttribute("Type", "Field"));
                            xele.Add(new XAttribute("ColumnType", "FIColumn"));
                            XElement ele = new XElement("FIColumnProparties");
                            ele.Add(new XAttribute("Data", fcdata.Data.Trim()));
                            ele.Add(new XAttribute("Member", fcdata.Member.Trim()));
                            ele.Add(new XAttribute("Query", fcdata.Query.Trim()));
                            xele.Add(ele);
                        }
                    }
                }
                else
                {
                    // A Label with no Tag is a plain data field.
                    xele.Add(new XAttribute("Type", "Field"));
                }

                // These attributes are written for every Label whatever its Tag: Title is the
                // label's Content and Value is always empty.
                xele.Add(new XAttribute("Title", label.Content));
                xele.Add(new XAttribute("Value", string.Empty));
                xele.Add(new XAttribute("Left", myProperties.Left));
                xele.Add(new XAttribute("Top", myProperties.Top));
                xele.Add(new XAttribute("Height", myProperties.Height));
                xele.Add(new XAttribute("Width", myProperties.Width));
                xele.Add(new XAttribute("Prefix", myProperties.Prefix));
                xele.Add(new XAttribute("Suffix", myProperties.Suffix));
                xele.Add(new XAttribute("BLLeft", myProperties.BLLeft));
                xele.Add(new XAttribute("BLTop", myProperties.BLTop));
                xele.Add(new XAttribute("BLRight", myProperties.BLRight));
                xele.Add(new XAttribute("BLBottom", myProperties.BLBottom));
                xele.Add(new XAttribute("FontSize", myProperties.FontSize));
                xele.Add(new XAttribute("FontType", myProperties.FontType));
                xele.Add(new XAttribute("FontStyle", myProperties.FontStyle));
                xele.Add(new XAttribute("Alignment", myProperties.Alignment));
                xele.Add(new XAttribute("DecimalPlaces", myProperties.DecimalPlaces));
                xele.Add(new XAttribute("DateFormat", myProperties.DateFormat));
                xele.Add(new XAttribute("IsFooterTitle", myProperties.IsFooterTitle));
                xele.Add(new XAttribute("AmountInWords", myProperties.AmountInWords));
                xele.Add(new XAttribute("WordWrap", myProperties.WordWrap));
                xele.Add(new XAttribute("DoNotPrintIfNoValue", myProperties.DoNotPrintIfNoValue));
                xele.Add(new XAttribute("IsImage", myProperties.IsImage));
            }
            else if (element.GetType() == typeof(TitleLabel))
            {
                // Static text is the mirror of a field: the text goes into Value and Title is
                // empty, with position, font and border values taken from its properties object.
                TitleLabel lbl = element as TitleLabel;
                xele.Add(new XAttribute("Type", "Label"));
                xele.Add(new XAttribute("Title", string.Empty));
                xele.Add(new XAttribute("Value", lbl.MyProperties.Text));
                xele.Add(new XAttribute("Left", lbl.MyProperties.Left));
                xele.Add(new XAttribute("Top", lbl.MyProperties.Top));
                xele.Add(new XAttribute("Height", lbl.MyProperties.Height));
                xele.Add(new XAttribute("Width", lbl.MyProperties.Width));
                xele.Add(new XAttribute("FontSize", lbl.MyProperties.FontSize));
                xele.Add(new XAttribute("FontType", lbl.MyProperties.FontType));
                xele.Add(new XAttribute("FontStyle", lbl.MyProperties.FontStyle));
                xele.Add(new XAttribute("Alignment", lbl.MyProperties.Alignment));
                xele.Add(new XAttribute("DecimalPlaces", lbl.MyProperties.DecimalPlaces));
                xele.Add(new XAttribute("DateFormat", lbl.MyProperties.DateFormat));
                xele.Add(new XAttribute("IsFooterTitle", lbl.MyProperties.IsFooterTitle));
                xele.Add(new XAttribute("WordWrap", lbl.MyProperties.WordWrap));
                xele.Add(new XAttribute("BLLeft", lbl.MyProperties.BLLeft));
                xele.Add(new XAttribute("BLTop", lbl.MyProperties.BLTop));
                xele.Add(new XAttribute("BLRight", lbl.MyProperties.BLRight));
                xele.Add(new XAttribute("BLBottom", lbl.MyProperties.BLBottom));
            }
            else if (element.GetType() == typeof(PageItems))
            {
                // PageItems controls store their text and font settings like a title but without
                // BL values, adding PageNo, PrintDate and PrintTime and, unlike tagged page-item
                // labels, no NoOfPages.
                PageItems wpp = element as PageItems;
                xele.Add(new XAttribute("Type", "Label"));
                xele.Add(new XAttribute("Title", string.Empty));
                xele.Add(new XAttribute("Value", wpp.MyProperties.Text));
                xele.Add(new XAttribute("Left", wpp.MyProperties.Left));
                xele.Add(new XAttribute("Top", wpp.MyProperties.Top));
                xele.Add(new XAttribute("Height", wpp.MyProperties.Height));
                xele.Add(new XAttribute("Width", wpp.MyProperties.Width));
                xele.Add(new XAttribute("FontSize", wpp.MyProperties.FontSize));
                xele.Add(new XAttribute("FontType", wpp.MyProperties.FontType));
                xele.Add(new XAttribute("FontStyle", wpp.MyProperties.FontStyle));
                xele.Add(new XAttribute("Alignment", wpp.MyProperties.Alignment));
                xele.Add(new XAttribute("DecimalPlaces", wpp.MyProperties.DecimalPlaces));
                xele.Add(new XAttribute("DateFormat", wpp.MyProperties.DateFormat));
                xele.Add(new XAttribute("IsFooterTitle", wpp.MyProperties.IsFooterTitle));
                xele.Add(new XAttribute("WordWrap", wpp.MyProperties.WordWrap));

                xele.Add(new XAttribute("PageNo", wpp.MyProperties.PageNo));
                xele.Add(new XAttribute("PrintDate", wpp.MyProperties.PrintDate));
                xele.Add(new XAttribute("PrintTime", wpp.MyProperties.PrintTime));
            }
            else if (element.GetType() == typeof(TextBox))
            {
                // Text boxes store only their text and a position; the position is translated from
                // the control's top-left into PrintPanel coordinates because no properties object
                // is read.
                TextBox txt = element as TextBox;
                xele.Add(new XAttribute("Type", "Label"));
                xele.Add(new XAttribute("Title", string.Empty));
                xele.Add(new XAttribute("Value", txt.Text));
                xele.Add(new XAttribute("Left", element.TranslatePoint(new Point(0, 0), this._printDesignPanel.mypanel.PrintPanel).X));
                xele.Add(new XAttribute("Top", element.TranslatePoint(new Point(0, 0), this._printDesignPanel.mypanel.PrintPanel).Y));
            }
            else
            {
                // Any other control is saved as a Line with a fixed BorderThikness string and a
                // translated position, with no width or height.
                xele.Add(new XAttribute("Type", "Line"));
                xele.Add(new XAttribute("Title", string.Empty));
                xele.Add(new XAttribute("Value", string.Empty));
                xele.Add(new XAttribute("BorderThikness", "0,1.5,0,0"));
                xele.Add(new XAttribute("Left", element.TranslatePoint(new Point(0, 0), this._printDesignPanel.mypanel.PrintPanel).X));
                xele.Add(new XAttribute("Top", element.TranslatePoint(new Point(0, 0), this._printDesignPanel.mypanel.PrintPanel).Y));
            }
            return xele;
        }

        /// <summary>
        /// Only a PrintableImage produces attributes; any other element returns an empty
        /// ColumnName.
        /// </summary>
        public XElement GetXElementForImage(FrameworkElement element, string imagePath)
        {
            XElement xele = new XElement("ColumnName");

            if (element.GetType() == typeof(PrintableImage))
            {
                PrintableImage pimg = element as PrintableImage;
                MyDraggablePanel panel = pimg.Parent as MyDraggablePanel;
                // Drops as many leading characters as the application base directory has, leaving
                // a path relative to it: with a base of C:\App\ the path C:\App\Images\logo.png
                // becomes Images\logo.png. A path shorter than the base directory makes Remove
                // throw ArgumentOutOfRangeException.
                string imgSouce = imagePath.Remove(0, AppDomain.CurrentDomain.BaseDirectory.Length);
                xele.Add(new XAttribute("Type", "Image"));
                xele.Add(new XAttribute("Title", string.Empty));
                xele.Add(new XAttribute("Value", imgSouce));
                // The position is that of the parent draggable panel, not the image itself,
                // translated into PrintPanel coordinates.
                xele.Add(new XAttribute("Left", panel.TranslatePoint(new Point(0, 0), this._printDesignPanel.mypanel.PrintPanel).X));
                xele.Add(new XAttribute("Top", panel.TranslatePoint(new Point(0, 0), this._printDesignPanel.mypanel.PrintPanel).Y));

                // Width and Height come from the parent panel when it is a MyDraggablePanel, and
                // otherwise from the image's own properties object.
                if (panel != null)
                    xele.Add(new XAttribute("Width", panel.Width));
                else
                    xele.Add(new XAttribute("Width", pimg.MyProperties.Width));

                if (panel != null)
                    xele.Add(new XAttribute("Height", panel.Height));
                else
                    xele.Add(new XAttribute("Height", pimg.MyProperties.Height));

                // The BL values always come from the image's properties, whichever source supplied
                // the size.
                xele.Add(new XAttribute("BLLeft", pimg.MyProperties.BLLeft));
                xele.Add(new XAttribute("BLTop", pimg.MyProperties.BLTop));
                xele.Add(new XAttribute("BLRight", pimg.MyProperties.BLRight));
                xele.Add(new XAttribute("BLBottom", pimg.MyProperties.BLBottom));
            }
            return xele;
        }

        #endregion
    }
}
