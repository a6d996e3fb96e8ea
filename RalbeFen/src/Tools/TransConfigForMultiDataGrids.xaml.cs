/*
 * Builds one XML tree that describes how a transaction screen is configured for a menu item and
 * user role. The tree covers a header panel, five grid sections and an optional e-mail template.
 * GetXElementForScreenConfiguration walks the header data source and then the five body data
 * sources. It first normalises each row's flags in place, so the objects in those sources keep the
 * changed values, and then writes only rows that still differ from their design defaults. Each
 * section element is attached to the root only when it received at least one row, so an unchanged
 * screen gives a root with only its four attributes. The method reads the control's fields and
 * returns the tree; it does not save it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml.Linq;

using TalleTor.DataModel;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransConfigForMultiDataGrids.xaml
    /// </summary>
    public partial class TransConfigForMultiDataGrids : UserControl
    {
        #region Methods

        #region XElement
        /// <summary>
        /// Returns a root "TransactionConfiguration" element whose children always come in the same
        /// order: Header, Body, Body1, Body2, Body3, Body4, then EmailConfiguration. Each child
        /// appears only when it is non-empty. Every data source enumerated here must be non-null,
        /// because foreach and Count are applied to them directly. Row objects change as a side
        /// effect: some flags are cleared depending on ConfigTypeId, and header heights below 25
        /// are raised. The objects in the sources therefore hold the normalised values after the
        /// call.
        /// </summary>
        private XElement GetXElementForScreenConfiguration()
        {
            // The root attributes identify the screen and role that this configuration belongs to
            // and carry the two notification switches. They are written even when no section below
            // produces a row. hData, its Transaction and its UserRole must all be non-null at this
            // point.
            XElement transactionConfigurationData = new XElement("TransactionConfiguration",
                    new XAttribute("MenuItemId", hData.Transaction.MenuItemId),
                    new XAttribute("UserRoleId", hData.UserRole.Id),
                    new XAttribute("SendSMS", hData.SendSMS),
                    new XAttribute("SendEmail", hData.SendEmail));

            // Running row number for the header. It advances only when a HeaderData element is
            // actually written, so RNo values run 1, 2, 3 with no gaps for skipped rows. Example:
            // five source rows where the second and fourth are skipped produce RNo 1, 2 and 3.
            int rowNum = 0;

            // Collects the HeaderData children. It is attached to the root after the loop, and
            // only if it gained at least one child.
            XElement transaction = new XElement("Header");
            // Each header row is first normalised on the row object itself. It is then either
            // written as a HeaderData element or skipped because it still matches its design
            // state. The skip rule for ConfigTypeId 6 and 7 differs from the rule for every other
            // type.
            foreach (TransactionConfigurationBodyData transactionConfigurationBodyData in this.screenConfigHeaderDataSource)
            {
                // For ConfigTypeId 1 or 2 the required flag is cleared before output, so these
                // header types are never written as required, whatever the user ticked. A row of
                // these types that was not required is left as it is.
                if ((transactionConfigurationBodyData.ConfigTypeId == 1 || transactionConfigurationBodyData.ConfigTypeId == 2) && transactionConfigurationBodyData.IsRequired)
                {
                    transactionConfigurationBodyData.IsRequired = false;
                }
                else if (transactionConfigurationBodyData.IsRequired)
                {
                    transactionConfigurationBodyData.IsRequired = true;
                }

                // ConfigTypeId 3 header rows can never be read-only. The flag is reset on the
                // source object, not on a copy.
                if (transactionConfigurationBodyData.ConfigTypeId == 3 && transactionConfigurationBodyData.IsReadOnly)
                {
                    transactionConfigurationBodyData.IsReadOnly = false;
                }

                // ConfigTypeId 8 gets the same required-flag reset as types 1 and 2, which the
                // first test does not cover.
                if (transactionConfigurationBodyData.ConfigTypeId == 8 && transactionConfigurationBodyData.IsRequired)
                {
                    transactionConfigurationBodyData.IsRequired = false;
                }

                // Enforces a minimum height of 25. This runs before the skip tests below, so a row
                // whose Height is raised here while DesignHeight stays lower now counts as changed
                // and is written. Example: DesignHeight 20 and Height 20 become Height 25, the
                // DesignHeight == Height test fails, and the row is kept with Height 25.
                if (transactionConfigurationBodyData.Height < 25)
                {
                    // The raised value is also what the Height attribute carries, and it stays on
                    // the row afterwards.
                    transactionConfigurationBodyData.Height = 25;
                }

                List<long> lstSelected = new List<long>();
                // Holds the comma-separated IDs of the selected account groups for this row, in
                // list order. It stays empty when the list is null or empty or has nothing
                // selected. An empty group is one of the conditions for skipping an ordinary
                // header row.
                string group = string.Empty;   
                // A null or empty list skips the loop entirely and leaves group empty.
                if (transactionConfigurationBodyData.HeaderAccountGroupsList != null && transactionConfigurationBodyData.HeaderAccountGroupsList.Count > 0)
                {
                    foreach (SectionSelectionCommonMstData mstData in transactionConfigurationBodyData.HeaderAccountGroupsList)
                    {
                        // Only entries marked Selected contribute; unselected entries are ignored.
                        if (mstData.Selected)
                        {
                            // The first selected ID is stored bare and later ones are appended
                            // after a comma, so the string never has a leading or trailing comma.
                            // Example: selected Ids 4 and 9, with an unselected 7 between them,
                            // give "4,9".
                            if (string.IsNullOrEmpty(group))
                            {
                                group = mstData.Id.ToString();
                            }
                            else
                            {
                                group = group + "," + mstData.Id.ToString();
                            }
                            lstSelected.Add(mstData.Id);
                        }
                    }
                }

                // Every header type except 6 and 7 takes this path. Types 6 and 7 go to the else
                // branch, where hiding and label settings decide output differently.
                if (transactionConfigurationBodyData.ConfigTypeId != 6 && transactionConfigurationBodyData.ConfigTypeId != 7)
                {
                    // A row is dropped when it carries nothing beyond its design state. That means
                    // no caption, a height equal to DesignHeight, none of hidden, read-only,
                    // required or label set, no CommonMst name and no selected group. Any one of
                    // these differing is enough to write the row. The flags tested are the values
                    // after the normalisation above, so a type 1 row whose only change was
                    // IsRequired is now skipped.
                    if (string.IsNullOrEmpty(transactionConfigurationBodyData.Caption) && (transactionConfigurationBodyData.DesignHeight == transactionConfigurationBodyData.Height) && !transactionConfigurationBodyData.IsHidden && !transactionConfigurationBodyData.IsReadOnly && !transactionConfigurationBodyData.IsRequired & !transactionConfigurationBodyData.IsLable &&
                        (transactionConfigurationBodyData.CommonMst == null || string.IsNullOrEmpty(transactionConfigurationBodyData.CommonMst.Name))
                        && string.IsNullOrEmpty(group))
                    {
                        // Skipping does not advance rowNum, which keeps the written rows numbered
                        // without gaps.
                        continue;
                    }

                    // DefaultValue follows a fixed priority. A positive CommonMst.Id wins and is
                    // written as its number. Otherwise CommonMst.Name is used, but only when the
                    // row's TypeId is 0. Otherwise the value stays empty. Example: Id 12 gives
                    // "12" whatever the Name is. Id 0 with a Name and TypeId 0 gives the Name. Id
                    // 0 with a Name and TypeId 3 gives an empty value.
                    string value = string.Empty;
                    // A null CommonMst leaves DefaultValue as an empty string rather than failing.
                    if (transactionConfigurationBodyData.CommonMst != null)
                    {
                        // An Id of 0 or less is treated as no stored selection, which lets the
                        // Name fallback apply.
                        if (transactionConfigurationBodyData.CommonMst.Id > 0)
                        {
                            value = transactionConfigurationBodyData.CommonMst.Id.ToString();
                        }
                        else if (!string.IsNullOrEmpty(transactionConfigurationBodyData.CommonMst.Name) && transactionConfigurationBodyData.TypeId == 0)
                        {
                            value = transactionConfigurationBodyData.CommonMst.Name;
                        }
                    }

                    // The counter is incremented only after the skip test has passed, so RNo
                    // equals the element's position within Header.
                    rowNum = rowNum + 1;
                    // HeaderData for ordinary types has no CheckWithDB attribute, unlike the
                    // elements written in the 6/7 branches. Boolean flags are written as 1 or 0
                    // through Convert.ToInt32. XAttribute does not accept a null value, so
                    // ColumnName and Caption must be non-null whenever a row reaches this point.
                    XElement labelTransaction = new XElement("HeaderData",
                                                new XAttribute("RNo", rowNum),
                                                new XAttribute("ColumnName", transactionConfigurationBodyData.ColumnName),
                                                new XAttribute("TypeId", transactionConfigurationBodyData.TypeId),
                                                new XAttribute("Caption", transactionConfigurationBodyData.Caption),
                                                new XAttribute("GroupValue", group),
                                                new XAttribute("DefaultValue", value),
                                                new XAttribute("DesignHeight", transactionConfigurationBodyData.DesignHeight),
                                                new XAttribute("Height", transactionConfigurationBodyData.Height),
                                                new XAttribute("IsHidden", Convert.ToInt32(transactionConfigurationBodyData.IsHidden)),
                                                new XAttribute("IsReadOnly", Convert.ToInt32(transactionConfigurationBodyData.IsReadOnly)),
                                                new XAttribute("IsRequired", Convert.ToInt32(transactionConfigurationBodyData.IsRequired)),
                                                new XAttribute("RNoPosition", Convert.ToInt32(transactionConfigurationBodyData.RNoPosition)),
                                                new XAttribute("ConfigTypeId", Convert.ToInt32(transactionConfigurationBodyData.ConfigTypeId)),
                                                new XAttribute("IsLable", Convert.ToInt32(transactionConfigurationBodyData.IsLable)));
                    // Elements are appended in the order of the header data source, so the XML
                    // order follows the grid order.
                    transaction.Add(labelTransaction);
                }
                else if (transactionConfigurationBodyData.ConfigTypeId == 6 || transactionConfigurationBodyData.ConfigTypeId == 7)
                {
                    // For ConfigTypeId 6 and 7, output is forced in three cases: the row is hidden
                    // but has a CommonMst name, its height differs from DesignHeight, or it is a
                    // label. Caption, required and read-only are then cleared before writing, so
                    // only the value, size, visibility and label settings carry meaning.
                    if ((transactionConfigurationBodyData.CommonMst != null && !string.IsNullOrEmpty(transactionConfigurationBodyData.CommonMst.Name) && transactionConfigurationBodyData.IsHidden) || (transactionConfigurationBodyData.DesignHeight != transactionConfigurationBodyData.Height) || transactionConfigurationBodyData.IsLable)
                    {
                        // These three assignments change the row object itself, so the empty
                        // caption and cleared flags remain on the header item after the method
                        // returns.
                        transactionConfigurationBodyData.Caption = string.Empty;
                        transactionConfigurationBodyData.IsRequired = false;
                        transactionConfigurationBodyData.IsReadOnly = false;

                        // Uses the same DefaultValue priority as the ordinary branch: a positive
                        // Id, else the Name when TypeId is 0, else empty.
                        string value = string.Empty;
                        if (transactionConfigurationBodyData.CommonMst != null)
                        {
                            if (transactionConfigurationBodyData.CommonMst.Id > 0)
                            {
                                value = transactionConfigurationBodyData.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(transactionConfigurationBodyData.CommonMst.Name) && transactionConfigurationBodyData.TypeId == 0)
                            {
                                value = transactionConfigurationBodyData.CommonMst.Name;
                            }
                        }

                        // This branch shares the single header counter, so RNo keeps running
                        // across all three ways a header row can be written.
                        rowNum = rowNum + 1;

                        // Unlike ordinary header rows, both 6/7 branches also write CheckWithDB as
                        // 1 or 0. The Caption written here is always the empty string set above.
                        XElement labelTransaction = new XElement("HeaderData",
                                                    new XAttribute("RNo", rowNum),
                                                    new XAttribute("ColumnName", transactionConfigurationBodyData.ColumnName),
                                                    new XAttribute("TypeId", transactionConfigurationBodyData.TypeId),
                                                    new XAttribute("Caption", transactionConfigurationBodyData.Caption),
                                                    new XAttribute("GroupValue", group),
                                                    new XAttribute("DefaultValue", value),
                                                    new XAttribute("DesignHeight", transactionConfigurationBodyData.DesignHeight),
                                                    new XAttribute("Height", transactionConfigurationBodyData.Height),
                                                    new XAttribute("IsHidden", Convert.ToInt32(transactionConfigurationBodyData.IsHidden)),
                                                    new XAttribute("IsReadOnly", Convert.ToInt32(transactionConfigurationBodyData.IsReadOnly)),
                                                    new XAttribute("IsRequired", Convert.ToInt32(transactionConfigurationBodyData.IsRequired)),
                                                    new XAttribute("CheckWithDB", Convert.ToInt32(transactionConfigurationBodyData.CheckWithDB)),
                                                    new XAttribute("RNoPosition", Convert.ToInt32(transactionConfigurationBodyData.RNoPosition)),
                                                    new XAttribute("ConfigTypeId", Convert.ToInt32(transactionConfigurationBodyData.ConfigTypeId)),
                                                    new XAttribute("IsLable", Convert.ToInt32(transactionConfigurationBodyData.IsLable)));
                        // The row is appended after the normalised values have been written, so
                        // the XML matches what the row object now holds.
                        transaction.Add(labelTransaction);
                    }
                    else if (!string.IsNullOrEmpty(transactionConfigurationBodyData.Caption) || (transactionConfigurationBodyData.DesignHeight != transactionConfigurationBodyData.Height) || !transactionConfigurationBodyData.IsHidden || transactionConfigurationBodyData.IsReadOnly || transactionConfigurationBodyData.IsRequired || transactionConfigurationBodyData.CheckWithDB || transactionConfigurationBodyData.IsLable ||
                        (transactionConfigurationBodyData.CommonMst != null && !string.IsNullOrEmpty(transactionConfigurationBodyData.CommonMst.Name)))
                    {
                        // Reached by a type 6 or 7 row that did not take the forced branch. It is
                        // written when anything sets it apart from a hidden, unlabelled,
                        // uncaptioned row at design height: a caption, being visible, read-only,
                        // required, CheckWithDB, label or a CommonMst name. So a visible 6/7 row
                        // is always written, while a hidden one with nothing else set is dropped
                        // without advancing rowNum.
                        string value = string.Empty;
                        if (transactionConfigurationBodyData.CommonMst != null)
                        {
                            // Same DefaultValue priority again. Here the row is hidden only when
                            // it has no CommonMst name, so a value usually comes from a positive
                            // Id.
                            if (transactionConfigurationBodyData.CommonMst.Id > 0)
                            {
                                value = transactionConfigurationBodyData.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(transactionConfigurationBodyData.CommonMst.Name) && transactionConfigurationBodyData.TypeId == 0)
                            {
                                value = transactionConfigurationBodyData.CommonMst.Name;
                            }
                        }

                        // RNo continues from the same counter as the other header paths, giving
                        // one numbering for the whole Header section.
                        rowNum = rowNum + 1;
                        // Caption, required and read-only are written here as the user left them,
                        // since only the forced branch clears them.
                        XElement labelTransaction = new XElement("HeaderData",
                                                    new XAttribute("RNo", rowNum),
                                                    new XAttribute("ColumnName", transactionConfigurationBodyData.ColumnName),
                                                    new XAttribute("TypeId", transactionConfigurationBodyData.TypeId),
                                                    new XAttribute("Caption", transactionConfigurationBodyData.Caption),
                                                    new XAttribute("GroupValue", group),
                                                    new XAttribute("DefaultValue", value),
                                                    new XAttribute("DesignHeight", transactionConfigurationBodyData.DesignHeight),
                                                    new XAttribute("Height", transactionConfigurationBodyData.Height),
                                                    new XAttribute("IsHidden", Convert.ToInt32(transactionConfigurationBodyData.IsHidden)),
                                                    new XAttribute("IsReadOnly", Convert.ToInt32(transactionConfigurationBodyData.IsReadOnly)),
                                                    new XAttribute("IsRequired", Convert.ToInt32(transactionConfigurationBodyData.IsRequired)),
                                                    new XAttribute("CheckWithDB", Convert.ToInt32(transactionConfigurationBodyData.CheckWithDB)),
                                                    new XAttribute("RNoPosition", Convert.ToInt32(transactionConfigurationBodyData.RNoPosition)),
                                                    new XAttribute("ConfigTypeId", Convert.ToInt32(transactionConfigurationBodyData.ConfigTypeId)),
                                                    new XAttribute("IsLable", Convert.ToInt32(transactionConfigurationBodyData.IsLable)));
                        transaction.Add(labelTransaction);
                    }

                }
            }
            // An empty Header element is never added, so a reader sees no Header child when every
            // header row was skipped.
            if (transaction.HasElements)
            {
                transactionConfigurationData.Add(transaction);
            }

            // Body
            XElement body = new XElement("Body");
            // RNo counter for the Body section, separate from the header's. It advances only when
            // a BodyData element is written.
            int bodyRowCount = 0;
            // Body rows describe grid columns by width rather than height. They have no group,
            // default value or CheckWithDB, and their normalisation rules differ from the
            // header's.
            foreach (TransactionConfigurationBodyData transactionConfigurationBodyData in this.screenConfigBodyDataSource)
            {
                if (bodyRowCount < this.screenConfigBodyDataSource.Count)
                {
                    // Grid columns of ConfigTypeId 1, 2 and 6 are never written as required. Type
                    // 6 is included here but type 8 is not, which is the reverse of the header
                    // rule.
                    if ((transactionConfigurationBodyData.ConfigTypeId == 2 || transactionConfigurationBodyData.ConfigTypeId == 1 || transactionConfigurationBodyData.ConfigTypeId == 6) && transactionConfigurationBodyData.IsRequired)
                        transactionConfigurationBodyData.IsRequired = false;
                    else if (transactionConfigurationBodyData.IsRequired)
                        transactionConfigurationBodyData.IsRequired = true;



                    // ConfigTypeId 3 and 7 columns lose the read-only flag, a wider set than the
                    // header's type 3 alone.
                    if ((transactionConfigurationBodyData.ConfigTypeId == 3 || transactionConfigurationBodyData.ConfigTypeId == 7) && transactionConfigurationBodyData.IsReadOnly)
                        transactionConfigurationBodyData.IsReadOnly = false;
                    else if (transactionConfigurationBodyData.IsReadOnly)
                        transactionConfigurationBodyData.IsReadOnly = true;


                    if (transactionConfigurationBodyData.ConfigTypeId == 5 || transactionConfigurationBodyData.ConfigTypeId == 6 || transactionConfigurationBodyData.ConfigTypeId == 7)
                    {
                        if (transactionConfigurationBodyData.IsHidden)
                        {
                            transactionConfigurationBodyData.IsHidden = true;
                        }
                        else
                            transactionConfigurationBodyData.IsHidden = false;
                    }

                    // Columns other than types 5, 6 and 7 are written only when they differ from
                    // the design: a caption, a Width other than DesignWidth, or any of hidden,
                    // read-only or required set.
                    if (transactionConfigurationBodyData.ConfigTypeId != 5 && transactionConfigurationBodyData.ConfigTypeId != 6 && transactionConfigurationBodyData.ConfigTypeId != 7)
                    {
                        // Example: a type 1 column with no caption, Width equal to DesignWidth and
                        // only IsHidden set is written with IsHidden 1. The same column with
                        // IsHidden cleared matches the design and is skipped.
                        if (string.IsNullOrEmpty(transactionConfigurationBodyData.Caption) && (transactionConfigurationBodyData.DesignWidth == transactionConfigurationBodyData.Width) && !transactionConfigurationBodyData.IsHidden && !transactionConfigurationBodyData.IsReadOnly && !transactionConfigurationBodyData.IsRequired)
                        {
                            // Skipped columns leave bodyRowCount unchanged, so numbering in Body
                            // stays gap-free.
                            continue;
                        }

                        bodyRowCount = bodyRowCount + 1;
                        // DesignWidth and Width are passed through Convert.ToInt32, so the
                        // attributes carry whole numbers, and the boolean flags become 1 or 0.
                        // ColumnName and Caption must be non-null, because XAttribute rejects a
                        // null value.
                        XElement gridBodytransaction = new XElement("BodyData",
                                                new XAttribute("RNo", bodyRowCount),
                                                new XAttribute("ColumnName", transactionConfigurationBodyData.ColumnName),
                                                new XAttribute("Caption", transactionConfigurationBodyData.Caption),
                                                new XAttribute("DesignWidth", Convert.ToInt32 (transactionConfigurationBodyData.DesignWidth)),
                                                new XAttribute("Width", Convert.ToInt32(transactionConfigurationBodyData.Width)),
                                                new XAttribute("IsHidden", Convert.ToInt32(transactionConfigurationBodyData.IsHidden)),
                                                new XAttribute("IsReadOnly", Convert.ToInt32(transactionConfigurationBodyData.IsReadOnly)),
                                                new XAttribute("IsRequired", Convert.ToInt32(transactionConfigurationBodyData.IsRequired)),
                                                new XAttribute("RNoPosition", Convert.ToInt32(transactionConfigurationBodyData.RNoPosition)),
                                                new XAttribute("ConfigTypeId", Convert.ToInt32(transactionConfigurationBodyData.ConfigTypeId)));
                        // Columns are appended in the order of the Body data source.
                        body.Add(gridBodytransaction);

                    }
                    else if ((transactionConfigurationBodyData.ConfigTypeId == 5 || transactionConfigurationBodyData.ConfigTypeId == 6 || transactionConfigurationBodyData.ConfigTypeId == 7) && !transactionConfigurationBodyData.IsHidden)
                    {
                        if (string.IsNullOrEmpty(transactionConfigurationBodyData.Caption) && (transactionConfigurationBodyData.DesignWidth == transactionConfigurationBodyData.Width) && transactionConfigurationBodyData.IsHidden && !transactionConfigurationBodyData.IsReadOnly && !transactionConfigurationBodyData.IsRequired)
                        {
                            continue;
                        }
                        // Types 5, 6 and 7 reach this point only when visible, and are then
                        // written. A hidden column of these types is left out of Body entirely.
                        // That is the opposite of the other types, where being hidden is itself a
                        // reason to write the column.
                        bodyRowCount = bodyRowCount + 1;
                        // Uses the same attribute set as the other BodyData element, so a reader
                        // does not need to know which path produced a column.
                        XElement gridBodytransaction = new XElement("BodyData",
                                                new XAttribute("RNo", bodyRowCount),
                                                new XAttribute("ColumnName", transactionConfigurationBodyData.ColumnName),
                                                new XAttribute("Caption", transactionConfigurationBodyData.Caption),
                                                new XAttribute("DesignWidth", Convert.ToInt32 (transactionConfigurationBodyData.DesignWidth)),
                                                new XAttribute("Width", Convert.ToInt32(transactionConfigurationBodyData.Width)),
                                                new XAttribute("IsHidden", Convert.ToInt32(transactionConfigurationBodyData.IsHidden)),
                                                new XAttribute("IsReadOnly", Convert.ToInt32(transactionConfigurationBodyData.IsReadOnly)),
                                                new XAttribute("IsRequired", Convert.ToInt32(transactionConfigurationBodyData.IsRequired)),
                                                new XAttribute("RNoPosition", Convert.ToInt32(transactionConfigurationBodyData.RNoPosition)),
                                                new XAttribute("ConfigTypeId", Convert.ToInt32(transactionConfigurationBodyData.ConfigTypeId)));
                        body.Add(gridBodytransaction);
                    }
                }
            }
            // Body is attached only when at least one column was written, and always before Body1
            // to keep the child order fixed.
            if (body.HasElements)
            {
                transactionConfigurationData.Add(body);
            }


            // Body 1:
            XElement body1 = new XElement("Body1");
            int bodyRowCount1 = 0;
            // Body1 applies the Body rules to the second grid's data source and writes BodyData1
            // elements into its own Body1 section.
            foreach (TransactionConfigurationBodyData transactionConfigurationBodyData in this.screenConfigBodyDataSource1)
            {
                
                if (bodyRowCount1 < this.screenConfigBodyDataSource1.Count)
                {
                    // Same required-flag reset as Body: types 1, 2 and 6 are never written as
                    // required.
                    if ((transactionConfigurationBodyData.ConfigTypeId == 2 || transactionConfigurationBodyData.ConfigTypeId == 1 || transactionConfigurationBodyData.ConfigTypeId == 6) && transactionConfigurationBodyData.IsRequired)
                        transactionConfigurationBodyData.IsRequired = false;
                    else if (transactionConfigurationBodyData.IsRequired)
                        transactionConfigurationBodyData.IsRequired = true;


                    // Same read-only reset as Body, for types 3 and 7.
                    if ((transactionConfigurationBodyData.ConfigTypeId == 3 || transactionConfigurationBodyData.ConfigTypeId == 7) && transactionConfigurationBodyData.IsReadOnly)
                        transactionConfigurationBodyData.IsReadOnly = false;
                    else if (transactionConfigurationBodyData.IsReadOnly)
                        transactionConfigurationBodyData.IsReadOnly = true;


                    if (transactionConfigurationBodyData.ConfigTypeId == 5 || transactionConfigurationBodyData.ConfigTypeId == 6 || transactionConfigurationBodyData.ConfigTypeId == 7)
                    {
                        if (transactionConfigurationBodyData.IsHidden)
                        {
                            transactionConfigurationBodyData.IsHidden = true;
                        }
                        else
                          transactionConfigurationBodyData.IsHidden = false;
                    }

                    // Columns other than types 5, 6 and 7 in this grid are kept only when they
                    // differ from the design, using the same test as Body.
                    if (transactionConfigurationBodyData.ConfigTypeId != 5 && transactionConfigurationBodyData.ConfigTypeId != 6 && transactionConfigurationBodyData.ConfigTypeId != 7)
                    {
                        // A column with no caption, an unchanged width and none of hidden,
                        // read-only or required set adds nothing and is skipped.
                        if (string.IsNullOrEmpty(transactionConfigurationBodyData.Caption) && (transactionConfigurationBodyData.DesignWidth == transactionConfigurationBodyData.Width) && !transactionConfigurationBodyData.IsHidden && !transactionConfigurationBodyData.IsReadOnly && !transactionConfigurationBodyData.IsRequired)
                        {
                            continue;
                        }
                        bodyRowCount = bodyRowCount + 1;
                        // The element name BodyData1 marks these rows as belonging to the second
                        // grid. The attributes and their 1/0 encoding match BodyData.
                        XElement gridBodytransaction = new XElement("BodyData1",
                                                new XAttribute("RNo", bodyRowCount),
                                                new XAttribute("ColumnName", transactionConfigurationBodyData.ColumnName),
                                                new XAttribute("Caption", transactionConfigurationBodyData.Caption),
                                                new XAttribute("DesignWidth", Convert.ToInt32(transactionConfigurationBodyData.DesignWidth)),
                                                new XAttribute("Width", Convert.ToInt32(transactionConfigurationBodyData.Width)),
                                                new XAttribute("IsHidden", Convert.ToInt32(transactionConfigurationBodyData.IsHidden)),
                                                new XAttribute("IsReadOnly", Convert.ToInt32(transactionConfigurationBodyData.IsReadOnly)),
                                                new XAttribute("IsRequired", Convert.ToInt32(transactionConfigurationBodyData.IsRequired)),
                                                new XAttribute("RNoPosition", Convert.ToInt32(transactionConfigurationBodyData.RNoPosition)),
                                                new XAttribute("ConfigTypeId", Convert.ToInt32(transactionConfigurationBodyData.ConfigTypeId)));
                        // Rows go into body1, not body, so each grid's columns stay in their own
                        // section.
                        body1.Add(gridBodytransaction);

                    }
                    else if ((transactionConfigurationBodyData.ConfigTypeId == 5 || transactionConfigurationBodyData.ConfigTypeId == 6 || transactionConfigurationBodyData.ConfigTypeId == 7) && !transactionConfigurationBodyData.IsHidden)
                    {
                        if (string.IsNullOrEmpty(transactionConfigurationBodyData.Caption) && (transactionConfigurationBodyData.DesignWidth == transactionConfigurationBodyData.Width) && transactionConfigurationBodyData.IsHidden && !transactionConfigurationBodyData.IsReadOnly && !transactionConfigurationBodyData.IsRequired)
                        {
                            continue;
                        }
                        bodyRowCount = bodyRowCount + 1;
                        // Visible type 5, 6 and 7 columns of the second grid are written here,
                        // while hidden ones of those types are dropped, as in Body.
                        XElement gridBodytransaction = new XElement("BodyData1",
                                                new XAttribute("RNo", bodyRowCount),
                                                new XAttribute("ColumnName", transactionConfigurationBodyData.ColumnName),
                                                new XAttribute("Caption", transactionConfigurationBodyData.Caption),
                                                new XAttribute("DesignWidth", Convert.ToInt32(transactionConfigurationBodyData.DesignWidth)),
                                                new XAttribute("Width", Convert.ToInt32(transactionConfigurationBodyData.Width)),
                                                new XAttribute("IsHidden", Convert.ToInt32(transactionConfigurationBodyData.IsHidden)),
                                                new XAttribute("IsReadOnly", Convert.ToInt32(transactionConfigurationBodyData.IsReadOnly)),
                                                new XAttribute("IsRequired", Convert.ToInt32(transactionConfigurationBodyData.IsRequired)),
                                                new XAttribute("RNoPosition", Convert.ToInt32(transactionConfigurationBodyData.RNoPosition)),
                                                new XAttribute("ConfigTypeId", Convert.ToInt32(transactionConfigurationBodyData.ConfigTypeId)));
                        // Appended in the order of the second grid's data source.
                        body1.Add(gridBodytransaction);
                    }
                }
            }
            // Body1 is added only if it holds at least one row, and after Body, which preserves
            // the fixed child order.
            if (body1.HasElements)
            {
                transactionConfigurationData.Add(body1);
            }


            //Body 2:
            XElement body2 = new XElement("Body2");
            int bodyRowCount2 = 0;
            // Body2 repeats the grid rules for the third data source and writes BodyData2
            // elements.
            foreach (TransactionConfigurationBodyData transactionConfigurationBodyData in this.screenConfigBodyDataSource2)
            {
                if (bodyRowCount2 < this.screenConfigBodyDataSource2.Count)
                {
                    // Types 1, 2 and 6 lose the required flag on the row object, as in the other
                    // grids.
                    if ((transactionConfigurationBodyData.ConfigTypeId == 2 || transactionConfigurationBodyData.ConfigTypeId == 1 || transactionConfigurationBodyData.ConfigTypeId == 6) && transactionConfigurationBodyData.IsRequired)
                        transactionConfigurationBodyData.IsRequired = false;
                    else if (transactionConfigurationBodyData.IsRequired)
                        transactionConfigurationBodyData.IsRequired = true;


                    // Types 3 and 7 lose the read-only flag on the row object.
                    if ((transactionConfigurationBodyData.ConfigTypeId == 3 || transactionConfigurationBodyData.ConfigTypeId == 7) && transactionConfigurationBodyData.IsReadOnly)
                        transactionConfigurationBodyData.IsReadOnly = false;
                    else if (transactionConfigurationBodyData.IsReadOnly)
                        transactionConfigurationBodyData.IsReadOnly = true;


                    if (transactionConfigurationBodyData.ConfigTypeId == 5 || transactionConfigurationBodyData.ConfigTypeId == 6 || transactionConfigurationBodyData.ConfigTypeId == 7)
                    {
                        if (transactionConfigurationBodyData.IsHidden)
                        {
                            transactionConfigurationBodyData.IsHidden = true;
                        }
                        else
                            transactionConfigurationBodyData.IsHidden = false;
                    }

                    // Types other than 5, 6 and 7 need at least one difference from the design
                    // (caption, width, hidden, read-only or required) to be written.
                    if (transactionConfigurationBodyData.ConfigTypeId != 5 && transactionConfigurationBodyData.ConfigTypeId != 6 && transactionConfigurationBodyData.ConfigTypeId != 7)
                    {
                        if (string.IsNullOrEmpty(transactionConfigurationBodyData.Caption) && (transactionConfigurationBodyData.DesignWidth == transactionConfigurationBodyData.Width) && !transactionConfigurationBodyData.IsHidden && !transactionConfigurationBodyData.IsReadOnly && !transactionConfigurationBodyData.IsRequired)
                        {
                            continue;
                        }
                        bodyRowCount = bodyRowCount + 1;
                        // BodyData2 carries the same attributes as the other grid elements.
                        // Caption and ColumnName must be non-null for XAttribute.
                        XElement gridBodytransaction = new XElement("BodyData2",
                                                new XAttribute("RNo", bodyRowCount),
                                                new XAttribute("ColumnName", transactionConfigurationBodyData.ColumnName),
                                                new XAttribute("Caption", transactionConfigurationBodyData.Caption),
                                                new XAttribute("DesignWidth", Convert.ToInt32(transactionConfigurationBodyData.DesignWidth)),
                                                new XAttribute("Width", Convert.ToInt32(transactionConfigurationBodyData.Width)),
                                                new XAttribute("IsHidden", Convert.ToInt32(transactionConfigurationBodyData.IsHidden)),
                                                new XAttribute("IsReadOnly", Convert.ToInt32(transactionConfigurationBodyData.IsReadOnly)),
                                                new XAttribute("IsRequired", Convert.ToInt32(transactionConfigurationBodyData.IsRequired)),
                                                new XAttribute("RNoPosition", Convert.ToInt32(transactionConfigurationBodyData.RNoPosition)),
                                                new XAttribute("ConfigTypeId", Convert.ToInt32(transactionConfigurationBodyData.ConfigTypeId)));
                        // Added to body2 in the third data source's order.
                        body2.Add(gridBodytransaction);

                    }
                    else if ((transactionConfigurationBodyData.ConfigTypeId == 5 || transactionConfigurationBodyData.ConfigTypeId == 6 || transactionConfigurationBodyData.ConfigTypeId == 7) && !transactionConfigurationBodyData.IsHidden)
                    {
                        if (string.IsNullOrEmpty(transactionConfigurationBodyData.Caption) && (transactionConfigurationBodyData.DesignWidth == transactionConfigurationBodyData.Width) && transactionConfigurationBodyData.IsHidden && !transactionConfigurationBodyData.IsReadOnly && !transactionConfigurationBodyData.IsRequired)
                        {
                            continue;
                        }
                        bodyRowCount = bodyRowCount + 1;
                        // Only visible type 5, 6 and 7 columns of this grid reach here and are
                        // written.
                        XElement gridBodytransaction = new XElement("BodyData2",
                                                new XAttribute("RNo", bodyRowCount),
                                                new XAttribute("ColumnName", transactionConfigurationBodyData.ColumnName),
                                                new XAttribute("Caption", transactionConfigurationBodyData.Caption),
                                                new XAttribute("DesignWidth", Convert.ToInt32(transactionConfigurationBodyData.DesignWidth)),
                                                new XAttribute("Width", Convert.ToInt32(transactionConfigurationBodyData.Width)),
                                                new XAttribute("IsHidden", Convert.ToInt32(transactionConfigurationBodyData.IsHidden)),
                                                new XAttribute("IsReadOnly", Convert.ToInt32(transactionConfigurationBodyData.IsReadOnly)),
                                                new XAttribute("IsRequired", Convert.ToInt32(transactionConfigurationBodyData.IsRequired)),
                                                new XAttribute("RNoPosition", Convert.ToInt32(transactionConfigurationBodyData.RNoPosition)),
                                                new XAttribute("ConfigTypeId", Convert.ToInt32(transactionConfigurationBodyData.ConfigTypeId)));
                        body2.Add(gridBodytransaction);
                    }
                }
            }
            // Body2 follows Body1 in the root and is added only when it is non-empty.
            if (body2.HasElements)
            {
                transactionConfigurationData.Add(body2);
            }


            //Body 3:
            XElement body3 = new XElement("Body3");
            int bodyRowCount3 = 0;
            // Body3 applies the same column rules to the fourth data source and writes BodyData3
            // elements.
            foreach (TransactionConfigurationBodyData transactionConfigurationBodyData in this.screenConfigBodyDataSource3)
            {
                if (bodyRowCount3 < this.screenConfigBodyDataSource3.Count)
                {
                    // The required flag is cleared for types 1, 2 and 6; other types keep whatever
                    // the user set.
                    if ((transactionConfigurationBodyData.ConfigTypeId == 2 || transactionConfigurationBodyData.ConfigTypeId == 1 || transactionConfigurationBodyData.ConfigTypeId == 6) && transactionConfigurationBodyData.IsRequired)
                        transactionConfigurationBodyData.IsRequired = false;
                    else if (transactionConfigurationBodyData.IsRequired)
                        transactionConfigurationBodyData.IsRequired = true;


                    // The read-only flag is cleared for types 3 and 7; other types keep theirs.
                    if ((transactionConfigurationBodyData.ConfigTypeId == 3 || transactionConfigurationBodyData.ConfigTypeId == 7) && transactionConfigurationBodyData.IsReadOnly)
                        transactionConfigurationBodyData.IsReadOnly = false;
                    else if (transactionConfigurationBodyData.IsReadOnly)
                        transactionConfigurationBodyData.IsReadOnly = true;


                    if (transactionConfigurationBodyData.ConfigTypeId == 5 || transactionConfigurationBodyData.ConfigTypeId == 6 || transactionConfigurationBodyData.ConfigTypeId == 7)
                    {
                        if (transactionConfigurationBodyData.IsHidden)
                        {
                            transactionConfigurationBodyData.IsHidden = true;
                        }
                        else
                            transactionConfigurationBodyData.IsHidden = false;
                    }

                    // For types other than 5, 6 and 7, an unchanged width alone does not keep a
                    // column. It also needs a caption or one of the three flags set.
                    if (transactionConfigurationBodyData.ConfigTypeId != 5 && transactionConfigurationBodyData.ConfigTypeId != 6 && transactionConfigurationBodyData.ConfigTypeId != 7)
                    {
                        // Example: a type 4 column with Width 120 and DesignWidth 100 is written
                        // even with no caption and no flags, because the widths differ.
                        if (string.IsNullOrEmpty(transactionConfigurationBodyData.Caption) && (transactionConfigurationBodyData.DesignWidth == transactionConfigurationBodyData.Width) && !transactionConfigurationBodyData.IsHidden && !transactionConfigurationBodyData.IsReadOnly && !transactionConfigurationBodyData.IsRequired)
                        {
                            continue;
                        }
                        bodyRowCount = bodyRowCount + 1;
                        // BodyData3 elements use the shared column attribute set.
                        XElement gridBodytransaction = new XElement("BodyData3",
                                                new XAttribute("RNo", bodyRowCount),
                                                new XAttribute("ColumnName", transactionConfigurationBodyData.ColumnName),
                                                new XAttribute("Caption", transactionConfigurationBodyData.Caption),
                                                new XAttribute("DesignWidth", Convert.ToInt32(transactionConfigurationBodyData.DesignWidth)),
                                                new XAttribute("Width", Convert.ToInt32(transactionConfigurationBodyData.Width)),
                                                new XAttribute("IsHidden", Convert.ToInt32(transactionConfigurationBodyData.IsHidden)),
                                                new XAttribute("IsReadOnly", Convert.ToInt32(transactionConfigurationBodyData.IsReadOnly)),
                                                new XAttribute("IsRequired", Convert.ToInt32(transactionConfigurationBodyData.IsRequired)),
                                                new XAttribute("RNoPosition", Convert.ToInt32(transactionConfigurationBodyData.RNoPosition)),
                                                new XAttribute("ConfigTypeId", Convert.ToInt32(transactionConfigurationBodyData.ConfigTypeId)));
                        // Written in the fourth data source's order.
                        body3.Add(gridBodytransaction);

                    }
                    else if ((transactionConfigurationBodyData.ConfigTypeId == 5 || transactionConfigurationBodyData.ConfigTypeId == 6 || transactionConfigurationBodyData.ConfigTypeId == 7) && !transactionConfigurationBodyData.IsHidden)
                    {
                        if (string.IsNullOrEmpty(transactionConfigurationBodyData.Caption) && (transactionConfigurationBodyData.DesignWidth == transactionConfigurationBodyData.Width) && transactionConfigurationBodyData.IsHidden && !transactionConfigurationBodyData.IsReadOnly && !transactionConfigurationBodyData.IsRequired)
                        {
                            continue;
                        }
                        bodyRowCount = bodyRowCount + 1;
                        // Visible type 5, 6 and 7 columns of this grid are written; hidden ones
                        // are left out.
                        XElement gridBodytransaction = new XElement("BodyData3",
                                                new XAttribute("RNo", bodyRowCount),
                                                new XAttribute("ColumnName", transactionConfigurationBodyData.ColumnName),
                                                new XAttribute("Caption", transactionConfigurationBodyData.Caption),
                                                new XAttribute("DesignWidth", Convert.ToInt32(transactionConfigurationBodyData.DesignWidth)),
                                                new XAttribute("Width", Convert.ToInt32(transactionConfigurationBodyData.Width)),
                                                new XAttribute("IsHidden", Convert.ToInt32(transactionConfigurationBodyData.IsHidden)),
                                                new XAttribute("IsReadOnly", Convert.ToInt32(transactionConfigurationBodyData.IsReadOnly)),
                                                new XAttribute("IsRequired", Convert.ToInt32(transactionConfigurationBodyData.IsRequired)),
                                                new XAttribute("RNoPosition", Convert.ToInt32(transactionConfigurationBodyData.RNoPosition)),
                                                new XAttribute("ConfigTypeId", Convert.ToInt32(transactionConfigurationBodyData.ConfigTypeId)));
                        body3.Add(gridBodytransaction);
                    }
                }
            }
            // Body3 is attached after Body2 and only when it gained a row.
            if (body3.HasElements)
            {
                transactionConfigurationData.Add(body3);
            }

            // Body 4:
            XElement body4 = new XElement("Body4");
            int bodyRowCount4 = 0;
            // Body4 applies the column rules to the fifth and last grid source and writes
            // BodyData4 elements.
            foreach (TransactionConfigurationBodyData transactionConfigurationBodyData in this.screenConfigBodyDataSource4)
            {
                if (bodyRowCount4 < this.screenConfigBodyDataSource4.Count)
                {
                    // Types 1, 2 and 6 are never written as required in this grid either.
                    if ((transactionConfigurationBodyData.ConfigTypeId == 2 || transactionConfigurationBodyData.ConfigTypeId == 1 || transactionConfigurationBodyData.ConfigTypeId == 6) && transactionConfigurationBodyData.IsRequired)
                        transactionConfigurationBodyData.IsRequired = false;
                    else if (transactionConfigurationBodyData.IsRequired)
                        transactionConfigurationBodyData.IsRequired = true;


                    // Types 3 and 7 are never written as read-only.
                    if ((transactionConfigurationBodyData.ConfigTypeId == 3 || transactionConfigurationBodyData.ConfigTypeId == 7) && transactionConfigurationBodyData.IsReadOnly)
                        transactionConfigurationBodyData.IsReadOnly = false;
                    else if (transactionConfigurationBodyData.IsReadOnly)
                        transactionConfigurationBodyData.IsReadOnly = true;


                    if (transactionConfigurationBodyData.ConfigTypeId == 5 || transactionConfigurationBodyData.ConfigTypeId == 6 || transactionConfigurationBodyData.ConfigTypeId == 7)
                    {
                        if (transactionConfigurationBodyData.IsHidden)
                        {
                            transactionConfigurationBodyData.IsHidden = true;
                        }
                        else
                            transactionConfigurationBodyData.IsHidden = false;
                    }

                    // Columns of types other than 5, 6 and 7 that match their design are skipped;
                    // any difference keeps them.
                    if (transactionConfigurationBodyData.ConfigTypeId != 5 && transactionConfigurationBodyData.ConfigTypeId != 6 && transactionConfigurationBodyData.ConfigTypeId != 7)
                    {
                        if (string.IsNullOrEmpty(transactionConfigurationBodyData.Caption) && (transactionConfigurationBodyData.DesignWidth == transactionConfigurationBodyData.Width) && !transactionConfigurationBodyData.IsHidden && !transactionConfigurationBodyData.IsReadOnly && !transactionConfigurationBodyData.IsRequired)
                        {
                            continue;
                        }
                        bodyRowCount = bodyRowCount + 1;
                        // BodyData4 elements carry the same attribute names as the other grids.
                        // Widths are written as integers and flags as 1 or 0.
                        XElement gridBodytransaction = new XElement("BodyData4",
                                                new XAttribute("RNo", bodyRowCount),
                                                new XAttribute("ColumnName", transactionConfigurationBodyData.ColumnName),
                                                new XAttribute("Caption", transactionConfigurationBodyData.Caption),
                                                new XAttribute("DesignWidth", Convert.ToInt32(transactionConfigurationBodyData.DesignWidth)),
                                                new XAttribute("Width", Convert.ToInt32(transactionConfigurationBodyData.Width)),
                                                new XAttribute("IsHidden", Convert.ToInt32(transactionConfigurationBodyData.IsHidden)),
                                                new XAttribute("IsReadOnly", Convert.ToInt32(transactionConfigurationBodyData.IsReadOnly)),
                                                new XAttribute("IsRequired", Convert.ToInt32(transactionConfigurationBodyData.IsRequired)),
                                                new XAttribute("RNoPosition", Convert.ToInt32(transactionConfigurationBodyData.RNoPosition)),
                                                new XAttribute("ConfigTypeId", Convert.ToInt32(transactionConfigurationBodyData.ConfigTypeId)));
                        // Appended in the fifth data source's order.
                        body4.Add(gridBodytransaction);

                    }
                    else if ((transactionConfigurationBodyData.ConfigTypeId == 5 || transactionConfigurationBodyData.ConfigTypeId == 6 || transactionConfigurationBodyData.ConfigTypeId == 7) && !transactionConfigurationBodyData.IsHidden)
                    {
                        if (string.IsNullOrEmpty(transactionConfigurationBodyData.Caption) && (transactionConfigurationBodyData.DesignWidth == transactionConfigurationBodyData.Width) && transactionConfigurationBodyData.IsHidden && !transactionConfigurationBodyData.IsReadOnly && !transactionConfigurationBodyData.IsRequired)
                        {
                            continue;
                        }
                        bodyRowCount = bodyRowCount + 1;
                        // Only visible type 5, 6 and 7 columns of this grid get here, and each one
                        // is written.
                        XElement gridBodytransaction = new XElement("BodyData4",
                                                new XAttribute("RNo", bodyRowCount),
                                                new XAttribute("ColumnName", transactionConfigurationBodyData.ColumnName),
                                                new XAttribute("Caption", transactionConfigurationBodyData.Caption),
                                                new XAttribute("DesignWidth", Convert.ToInt32(transactionConfigurationBodyData.DesignWidth)),
                                                new XAttribute("Width", Convert.ToInt32(transactionConfigurationBodyData.Width)),
                                                new XAttribute("IsHidden", Convert.ToInt32(transactionConfigurationBodyData.IsHidden)),
                                                new XAttribute("IsReadOnly", Convert.ToInt32(transactionConfigurationBodyData.IsReadOnly)),
                                                new XAttribute("IsRequired", Convert.ToInt32(transactionConfigurationBodyData.IsRequired)),
                                                new XAttribute("RNoPosition", Convert.ToInt32(transactionConfigurationBodyData.RNoPosition)),
                                                new XAttribute("ConfigTypeId", Convert.ToInt32(transactionConfigurationBodyData.ConfigTypeId)));
                        body4.Add(gridBodytransaction);
                    }
                }
            }
            // Body4 is the last grid section and is added only when non-empty.
            if (body4.HasElements)
            {
                transactionConfigurationData.Add(body4);
            }


            // Wrapper for the e-mail template. It is attached only if the block below gives it a
            // child.
            XElement emailConfigurationData = new XElement("EmailConfiguration");
            // The template is written when any one of To, Cc, Bcc, Subject or Body is non-empty,
            // and then all five are written as attributes, empty ones included. XAttribute rejects
            // null, so newEmailData must be non-null. Each of its five parts must also be
            // non-null, though empty is allowed, once any one of them is set.
            if (!string.IsNullOrEmpty(this.newEmailData.To) || !string.IsNullOrEmpty(this.newEmailData.Cc) || !string.IsNullOrEmpty(this.newEmailData.Bcc) || !string.IsNullOrEmpty(this.newEmailData.Subject) || !string.IsNullOrEmpty(this.newEmailData.Body))
            {
                // The recipient attribute is named ToEmail while the other four keep their
                // property names. Readers of the XML must use these names.
                XElement emailconfigData = new XElement("EmailConfigurationData",
                                                new XAttribute("ToEmail", this.newEmailData.To),
                                                new XAttribute("Cc", this.newEmailData.Cc),
                                                new XAttribute("Bcc", this.newEmailData.Bcc),
                                                new XAttribute("Subject", this.newEmailData.Subject),
                                                new XAttribute("Body", this.newEmailData.Body));
                // The wrapper gets at most this single child.
                emailConfigurationData.Add(emailconfigData);
            }

            // The wrapper has at most one child, so this holds exactly when the test above was
            // true.
            if (emailConfigurationData.HasElements)
            {
                // EmailConfiguration is always the last child of the root when present.
                transactionConfigurationData.Add(emailConfigurationData);
            }

            // The tree is returned without being saved. The row objects in every data source keep
            // the normalisations applied above, and calling the method again produces the same XML
            // from them.
            return transactionConfigurationData;
        }
        #endregion

        #endregion
    }
}
