/*
 * Decides whether header and body panels of a multi-panel page layout may go on the current page,
 * and draws header panels onto a WPF Canvas. XML elements serve both as the layout description and
 * as the print-progress record. Each element carries an IsPrinted attribute of "0" or "1": the
 * drawing methods set it after output, and the validators read it, so a panel counts as finished
 * once all its children are marked. Vertical placement flows through the shared field
 * finalNextPostion, which GetHeaderPrintablePanelForMH sets to the bottom of the panel it just
 * drew, and the next flowing header or group box starts there. The validators return false while
 * the preceding panel still has unprinted rows or the panel would not fit, so calling them before
 * drawing holds a panel back.
 */
using ValdaVio.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Xml.Linq;
using IxneTor;

namespace ValdaVio
{
    public partial class PrintWorkerNewForSyraTo
    {
        /// <summary>
        /// Returns whether the header may be drawn. A top of 0 passes at once. Otherwise the header
        /// passes only if top plus Height plus a positive GapBetweenPanel stays strictly below
        /// pageHeight and it is not fully printed. Example: top 700, Height 80, gap 10 and
        /// pageHeight 800 give 790 &lt; 800, so it passes while any child is unprinted; with
        /// pageHeight 790 it returns false.
        /// </summary>
        private bool HeaderValidation(double headerNewTop, double pageHeight, XElement sourceXele)
        {
            // A top of 0 skips both the fit test and the print-state test.
            if (headerNewTop != 0)
            {
                double GapBetweenPanel = 0;
                double height = 0;

                if (sourceXele.Attribute("Height") != null)
                    height = Convert.ToDouble(sourceXele.Attribute("Height").Value);

                // Zero or negative gaps are ignored, so they never reduce the space the header
                // needs.
                if ((sourceXele.Attribute("GapBetweenPanel") != null) && (Convert.ToDouble(sourceXele.Attribute("GapBetweenPanel").Value) > 0))
                    GapBetweenPanel = Convert.ToDouble(sourceXele.Attribute("GapBetweenPanel").Value);

                if ((headerNewTop + height + GapBetweenPanel) < pageHeight)
                {
                    // A header that fits but has no children falls through to the final true.
                    var newXEleList = sourceXele.Elements().ToList();
                    if (newXEleList != null && newXEleList.Count > 0)
                    {
                        // Children without an IsPrinted attribute count as unprinted.
                        var vList = (from x in newXEleList where x.Attribute("IsPrinted") != null && x.Attribute("IsPrinted").Value.Equals("1") select x).ToList();
                        if (vList != null && vList.Count > 0)
                        {
                            if (newXEleList.Count == vList.Count)
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Decides whether the element at sourceXele's Position may print by checking the element
        /// at Position - 1 in xeleList; for Position 3 it looks for Position 2. A missing Position,
        /// a Position of 1 or less, a FixedBody other than 0, or no matching predecessor all return
        /// true.
        /// </summary>
        private bool ValidateElements(List<XElement> xeleList, XElement sourceXele)
        {
            int Position = 0;

            if (sourceXele.Attribute("Position") != null)
                Position = Convert.ToInt32(sourceXele.Attribute("Position").Value);

            if (Position > 1 && _pagePropertiesData.FixedBody == 0)
            {
                // Every element in xeleList is read with Convert.ToInt32 on its Position
                // attribute, so each one needs that attribute.
                var xeleIdList = (from x in xeleList where Convert.ToInt32(x.Attribute("Position").Value).Equals(Position - 1) select x).ToList();
                if (xeleIdList != null && xeleIdList.Count > 0)
                {
                    // Only the first match's name chooses between the Body branch and the generic
                    // branch, but the children of all matches are searched below.
                    if (xeleIdList[0].Name.LocalName.Contains("Body"))
                    {
                        var xeleList1List = xeleIdList.Elements().ToList();
                        if (xeleList1List != null && xeleList1List.Count > 0)
                        {
                            foreach (var v in xeleList1List)
                            {
                                // The first Rows child that has rows decides the result: true only
                                // if every row has IsPrinted "1". A Rows element with no rows is
                                // skipped, and when no Rows element decides, the method falls
                                // through to true.
                                if (v.Name.ToString().Equals("Rows"))
                                {
                                    var childList = v.Elements().ToList();
                                    if (childList != null && childList.Count > 0)
                                    {
                                        // Rows are read without a null test, so each row reaching
                                        // this point needs an IsPrinted attribute.
                                        var pList = (from x in v.Elements() where x.Attribute("IsPrinted").Value.Equals("1") select x).ToList();
                                        if (pList != null && pList.Count > 0)
                                        {
                                            if (pList.Count == childList.Count)
                                            {
                                                return true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // For a non-Body predecessor the result is true only when all its children
                        // are printed; a predecessor without children falls through to true.
                        var xeleNewList = xeleIdList.Elements().ToList();
                        if (xeleNewList != null && xeleNewList.Count > 0)
                        {
                            var vList = (from x in xeleNewList where x.Attribute("IsPrinted") != null && x.Attribute("IsPrinted").Value.Equals("1") select x).ToList();
                            if (vList != null && vList.Count > 0)
                            {
                                if (xeleNewList.Count == vList.Count)
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Draws a group box as a bordered MyPrintableLabel on panel, returns the same panel, and
        /// passes the box's final top back through topoffset.
        /// </summary>
        private System.Windows.Controls.Canvas PrintGroupBoxForMH(XElement xdata, System.Windows.Controls.Canvas panel, out double topoffset, int pageNo)
        {
            int BLLeft = 0;
            int BLTop = 0;
            int BLRight = 0;
            int BLBottom = 0;

            // The attribute is created first so that the read and the mark below always find it.
            if (xdata.Attribute("IsPrinted") == null)
            {
                xdata.Add(new XAttribute("IsPrinted", "0"));
            }

            // Border widths are read only on the first draw; once IsPrinted is "1", a later call
            // builds the box with all four borders at 0.
            if (xdata.Attribute("IsPrinted").Value == "0")
            {
                if (xdata.Attribute("BLLeft") != null)
                {
                    BLLeft = Convert.ToInt32(xdata.Attribute("BLLeft").Value);
                }
                if (xdata.Attribute("BLTop") != null)
                {
                    BLTop = Convert.ToInt32(xdata.Attribute("BLTop").Value);
                }
                if (xdata.Attribute("BLRight") != null)
                {
                    BLRight = Convert.ToInt32(xdata.Attribute("BLRight").Value);
                }
                if (xdata.Attribute("BLBottom") != null)
                {
                    BLBottom = Convert.ToInt32(xdata.Attribute("BLBottom").Value);
                }
            }
            xdata.Attribute("IsPrinted").Value = "1";
            MyPrintableLabel mylable = new MyPrintableLabel(BLLeft, BLTop, BLRight, BLBottom);

            // Left, Top, Height and Width must be present; reading a missing one throws before
            // anything is added to the panel.
            double left = Convert.ToDouble(xdata.Attribute("Left").Value);
            topoffset = Convert.ToDouble(xdata.Attribute("Top").Value);

            if (_pagePropertiesData.FixedBody == 0)
            {
                // In flowing layouts the box moves below the last drawn panel when it is a later
                // header (HeaderNo above 1 with finalNextPostion already set) or on any page after
                // the first. Example: finalNextPostion 250 and GapBetweenPanel 15 give topoffset
                // 265; with no positive gap it is 250.
                if ((xdata.Attribute("HeaderNo") != null && Convert.ToInt32(xdata.Attribute("HeaderNo").Value) > 1 && finalNextPostion != 0) || pageNo != 1)
                {
                    if ((xdata.Attribute("GapBetweenPanel") != null) && (Convert.ToDouble(xdata.Attribute("GapBetweenPanel").Value) > 0))
                    {
                        double temp = finalNextPostion + Convert.ToDouble(xdata.Attribute("GapBetweenPanel").Value);
                        topoffset = temp;
                    }
                    else
                    {
                        topoffset = finalNextPostion;
                    }
                }
            }

            mylable.RenderTransform = new TranslateTransform(left, topoffset);
            mylable.Height = Convert.ToDouble(xdata.Attribute("Height").Value);
            mylable.Width = Convert.ToDouble(xdata.Attribute("Width").Value);
            panel.Children.Add(mylable);
            return panel;
        }

        /// <summary>
        /// Adds every child of header element xele to panel and returns the panel, choosing a
        /// drawing path per child by Type, IsImage and ColumnType. When
        /// shouldNotPrintHeaderOnEveryPage is above 0, images, ordinary labels, and barcodes with
        /// MultipleHeader 1 are drawn only while IsPrinted is "0" and are then marked. In every
        /// other case they are drawn on each call. CompanyInfo and PageItems children are handed on
        /// regardless of that flag.
        /// </summary>
        public System.Windows.Controls.Canvas GetHeaderPrintablePanelForMH(XElement xele, System.Windows.Controls.Canvas panel, int shouldNotPrintHeaderOnEveryPage, int pageNo, double nextPosition)
        {
            foreach (var v in xele.Elements())
            {
                string columnType = string.Empty;
                int isImage = 0;

                if (v.Attribute("IsImage") != null)
                {
                    isImage = Convert.ToInt32(v.Attribute("IsImage").Value);
                }

                if (v.Attribute("ColumnType") != null)
                {
                    columnType = v.Attribute("ColumnType").Value;
                }

                // Every child must carry a Type attribute, since it is read without a null test.
                if (v.Attribute("Type").Value == "CompanyInfo")
                {
                    // The computed company text is written back into Value before the label is
                    // set, so the element keeps the latest text.
                    string CompanyInfoData = GetCompanyInfoDataValues(v);
                    v.Attribute("Value").Value = CompanyInfoData;
                    panel = SetCompanyInfoDataToLabel(v, panel, shouldNotPrintHeaderOnEveryPage);
                }
                else if (v.Attribute("Type").Value == "PageItems")
                {
                    // Page items are the only children here that receive pageNo.
                    panel = GetPateItemPrintablePanel(v, panel, pageNo);
                }
                else
                {
                    if (isImage == 1)
                    {
                        if (shouldNotPrintHeaderOnEveryPage > 0)
                        {
                            if (v.Attribute("IsPrinted") == null)
                            {
                                v.Add(new XAttribute("IsPrinted", "0"));
                            }
                            if (v.Attribute("IsPrinted").Value == "0")
                            {
                                panel = GetHeaderImagePrintablePanel(v, panel);
                            }
                            // The flag is set after the check, so only the first call with the
                            // flag "0" draws the image.
                            v.Attribute("IsPrinted").Value = "1";
                        }
                        else
                        {
                            panel = GetHeaderImagePrintablePanel(v, panel);
                        }
                    }
                    else
                    {
                        if (columnType.Equals("BarcodeImage"))
                        {
                            // Barcodes are moved and drawn once only when MultipleHeader is 1 and
                            // once-only printing is on. In both other cases they are drawn on
                            // every call at their stored Top, without moving.
                            if (_pagePropertiesData.MultipleHeader == 1)
                            {
                                if (shouldNotPrintHeaderOnEveryPage > 0)
                                {
                                    if (v.Attribute("IsPrinted") == null)
                                    {
                                        v.Add(new XAttribute("IsPrinted", "0"));
                                    }
                                    if (v.Attribute("IsPrinted").Value == "0")
                                    {
                                        if (_pagePropertiesData.FixedBody == 0)
                                        {
                                            // The move keeps the child's distance from the
                                            // header's own Top and adds it to nextPosition. The
                                            // test reads the shared finalNextPostion, while the
                                            // new top comes from the nextPosition argument.
                                            // Example: header Top 100, child Top 130 and
                                            // nextPosition 400 give a difference of 30 and a new
                                            // Top of 430. That value is written into the element,
                                            // so later reads start from 430.
                                            if ((xele.Attribute("HeaderNo") != null && Convert.ToInt32(xele.Attribute("HeaderNo").Value) > 1 && finalNextPostion != 0) || pageNo != 1)
                                            {
                                                double lesserTop = 0;
                                                if (xele.Attribute("Top") != null)
                                                {
                                                    lesserTop = Convert.ToDouble(xele.Attribute("Top").Value);
                                                }
                                                double actualTop = Convert.ToDouble(v.Attribute("Top").Value);
                                                double pageTotalDiff = Math.Abs(actualTop - lesserTop);
                                                double newHeaderTop = nextPosition + pageTotalDiff;
                                                v.Attribute("Top").Value = newHeaderTop.ToString();
                                            }
                                        }
                                        panel = PrintHeaderBarcodeImage(v, panel, xele);
                                    }
                                    v.Attribute("IsPrinted").Value = "1";
                                }
                                else
                                {
                                    panel = PrintHeaderBarcodeImage(v, panel, xele);
                                }
                            }
                            else
                                panel = PrintHeaderBarcodeImage(v, panel, xele);
                        }
                        else
                        {
                            // Unlike barcodes, ordinary labels are moved before the printed check,
                            // so their Top is rewritten on every qualifying call even when they
                            // are not drawn again.
                            if (_pagePropertiesData.FixedBody == 0)
                            {
                                if ((xele.Attribute("HeaderNo") != null && Convert.ToInt32(xele.Attribute("HeaderNo").Value) > 1 && finalNextPostion != 0) || pageNo != 1)
                                {
                                    double lesserTop = 0;
                                    if (xele.Attribute("Top") != null)
                                    {
                                        lesserTop = Convert.ToDouble(xele.Attribute("Top").Value);
                                    }
                                    double actualTop = Convert.ToDouble(v.Attribute("Top").Value);
                                    double pageTotalDiff = Math.Abs(actualTop - lesserTop);
                                    double newHeaderTop = nextPosition + pageTotalDiff;
                                    v.Attribute("Top").Value = newHeaderTop.ToString();
                                }
                            }

                            // The label is created even when the printed check below leaves it out
                            // of the panel.
                            MyPrintableLabel mylable = new MyPrintableLabel(v, "Value");
                            if (shouldNotPrintHeaderOnEveryPage > 0)
                            {
                                if (v.Attribute("IsPrinted") == null)
                                {
                                    v.Add(new XAttribute("IsPrinted", "0"));
                                }
                                if (v.Attribute("IsPrinted").Value == "0")
                                {
                                    // Only Field children get the extra properties from
                                    // FieldPropertiesHelper, on both the once-only and the
                                    // every-call path.
                                    if (v.Attribute("Type").Value == "Field")
                                    {
                                        ValdaVio.Helper.FieldPropertiesHelper fph = new ValdaVio.Helper.FieldPropertiesHelper();
                                        fph.SetAdditionalPropertiesOfPrintableLabel(mylable, v);
                                    }
                                    panel.Children.Add(mylable);
                                }
                                v.Attribute("IsPrinted").Value = "1";
                            }
                            else
                            {
                                if (v.Attribute("Type").Value == "Field")
                                {
                                    ValdaVio.Helper.FieldPropertiesHelper fph = new ValdaVio.Helper.FieldPropertiesHelper();
                                    fph.SetAdditionalPropertiesOfPrintableLabel(mylable, v);
                                }
                                panel.Children.Add(mylable);
                            }
                        }
                    }
                }
            }
            // A panel without an IsPanelParallel attribute advances the shared bottom edge to
            // nextPosition plus the header's Height; for nextPosition 400 and Height 120, the next
            // flowing panel starts at 520. A panel with the attribute, whatever its value, leaves
            // finalNextPostion unchanged.
            if (xele.Attribute("IsPanelParallel") == null && _pagePropertiesData.FixedBody == 0)
            {
                double panelNextPostion = 0;
                panelNextPostion = nextPosition + Convert.ToDouble(xele.Attribute("Height").Value);
                finalNextPostion = panelNextPostion;
            }
            return panel;
        }

        /// <summary>
        /// Returns whether body number i may print. It returns true when fixedBody is not 0, when i
        /// is 1 or less, or when IsPanelParallel is nonzero. Otherwise it looks at contentXEle's
        /// Body(i-1) elements, for example Body2 when i is 3, and returns true only when their
        /// first Rows child has no row with IsPrinted "0".
        /// </summary>
        private bool ValidateBodyElementsForMH(XElement contentXEle, int i, int fixedBody, XElement sourceXEle)
        {
            if (fixedBody == 0)
            {
                int IsPanelParallel = 0;
                if (sourceXEle.Attribute("IsPanelParallel") != null)
                {
                    IsPanelParallel = Convert.ToInt32(sourceXEle.Attribute("IsPanelParallel").Value);
                }
                if (i > 1 && IsPanelParallel == 0)
                {
                    // A missing Body(i-1) element, no children, or no Rows child all lead to
                    // false. In ValidateElements, by contrast, a missing Rows element gives true.
                    var xeleBodyList = contentXEle.Elements("Body" + (i - 1).ToString()).Elements().ToList();
                    if (xeleBodyList != null && xeleBodyList.Count > 0)
                    {
                        foreach (var v in xeleBodyList)
                        {
                            // Only the first Rows child is examined, and a Rows element with no
                            // rows counts as fully printed.
                            if (v.Name.ToString().Equals("Rows"))
                            {
                                // Each row needs an IsPrinted attribute; any value other than "0"
                                // counts as printed.
                                var notPrintedRecords = (from x in v.Elements() where x.Attribute("IsPrinted").Value.Equals("0") select x).ToList();
                                if (notPrintedRecords != null && notPrintedRecords.Count > 0)
                                {
                                    return false;
                                }
                                return true;
                            }
                        }
                    }
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

    }
}
