/*
 * Loads and saves a transaction's screen configuration as XML.
 * GettingUDCConfigurationValuesOfSelectedTransactionNew asks a stored procedure for the saved
 * settings. It copies the SMS, email and email-address values into hData and newEmailData, and
 * fills the header grid from the screen's configurable labels, merged with any saved Header.
 * GetXElementForScreenConfigurationDataNew runs the other way: it normalises each header and body
 * grid row, then writes only the rows that differ from their defaults, numbered in order. Both
 * directions share the grid sources, headerData, hData, newEmailData and storedFormulaXele, so
 * rows edited in the grids are the rows that get serialised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System.Windows.Controls.Primitives;
using GarlaRex.ControlFactory;
using System.Xml.Linq;
using GarlaRex.Helpers;
using System.ComponentModel;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransactionConfigurationNewUC.xaml
    /// </summary>
    public partial class TransactionConfigurationNewUC : UserControl
    {
        /// <summary>
        /// Loading starts from an empty state for both grids even when HeaderValidation fails. The
        /// body source is cleared here but this method never refills it. When the result is empty,
        /// SendSMS, SendEmail and newEmailData keep whatever they held before the call.
        /// </summary>
        public void GettingUDCConfigurationValuesOfSelectedTransactionNew(int transactionId, Int64 userRoleId)
        {
            int menuitemid = hData.Transaction.MenuItemId;
            // Clearing the sources and detaching ItemsSource before the database call means a
            // failed validation or an empty result never shows rows from a previously selected
            // transaction.
            screenConfigHeaderDataSource.Clear();
            screenConfigBodyDataSource.Clear();
            dgHeaderConfig.ItemsSource = null;
            dgBodyConfig.ItemsSource = null;

            // This is for header validation
            if (HeaderValidation())
            {
                // The request is a TransactionConfiguration root holding one
                // TransactionConfigurationData element, keyed by the transactionId argument and
                // the role id. The save XML instead takes MenuItemId from hData.Transaction.
                XElement xell = new XElement("TransactionConfiguration",
                                new XElement("TransactionConfigurationData",
                                    new XAttribute("MenuItemId", transactionId),
                                    new XAttribute("UserRoleId", userRoleId)
                                ));
                // The stored procedure returns its answer as XML text; an empty or null string is
                // read as "nothing saved yet".
                String ScreenConfigStr = dch.GetResultFromDataBase(SPName.USP_FUSIL_GET_CONFIGURABLE_DATA.ToString(), xell, TransType.Config.ToString());
                if (!string.IsNullOrEmpty(ScreenConfigStr))
                {
                    // XElement.Parse throws an XmlException if the returned text is not
                    // well-formed XML.
                    XElement xElement = XElement.Parse(ScreenConfigStr);
                    if (hData.Transaction.BaseMenuItemId > 0)
                    {
                        menuitemid = hData.Transaction.BaseMenuItemId;
                    }

                    // SendSMS and SendEmail are read only when present, so an absent attribute
                    // leaves the hData value unchanged. Convert.ToInt32 turns "1" into 1 and
                    // throws a FormatException on non-numeric text.
                    if (xElement.Attribute("SendSMS") != null)
                    {
                        hData.SendSMS = Convert.ToInt32(xElement.Attribute("SendSMS").Value);
                    }

                    if (xElement.Attribute("SendEmail") != null)
                    {
                        hData.SendEmail = Convert.ToInt32(xElement.Attribute("SendEmail").Value);
                    }
                    // With a saved Header, both the saved XML and the current list of configurable
                    // labels are handed on together. Without one, rows come only from the labels'
                    // design values.
                    if (xElement.Element("Header") != null)
                    {
                        List<CustomLabel> newHList = GetHeaderCustomLabelListForUDC(udcSPList);
                        BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNewForUDC(xElement, newHList);

                    }
                    else
                        BindingDataGridWithHeaderDefaultValuesNewForUDC(udcSPList);

                    // Email addresses, subject and body are loaded only when the saved XML has an
                    // EmailConfiguration element, so otherwise newEmailData keeps its earlier
                    // values.
                    if (xElement.Element("EmailConfiguration") != null)
                    {
                        FillingEmailConfigurationValuesNew(xElement);
                    }

                }
                else
                {
                    // An empty result binds the header grid from label design values alone, the
                    // same path used when a result has no Header element.
                    BindingDataGridWithHeaderDefaultValuesNewForUDC(udcSPList);
                }
            }
        }

        /// <summary>
        /// Picks which header labels become configuration rows. Each panel contributes at most one
        /// label, the CustomLabel found by DataGridHelper.GetVisualChild, and panels without one
        /// are skipped. A LinkLabel or ParentLinkLabel is kept only if its panel is collapsed. Any
        /// other label is kept only if IsConfigurable is set, so visible link labels never appear
        /// in the list. The order of udcSPList is kept, and that order becomes the grid row order.
        /// </summary>
        public List<CustomLabel> GetHeaderCustomLabelListForUDC(List<HorizontalStackPanel> udcSPList)
        {
            List<CustomLabel> customLabelList = new List<CustomLabel>();
            foreach (HorizontalStackPanel hSPanel in udcSPList)
            {
                CustomLabel customLabel = DataGridHelper.GetVisualChild<CustomLabel>(hSPanel);
                if (customLabel != null && (customLabel.ConfigTypeId == (int)ScreenConfigTypes.LinkLabel || customLabel.ConfigTypeId == (int)ScreenConfigTypes.ParentLinkLabel))
                {
                    if (hSPanel.Visibility == Visibility.Collapsed)
                    {
                        // Copying Collapsed onto the label itself is a lasting change to the
                        // on-screen control. BindingDataGridWithHeaderDefaultValuesNewForUDC
                        // relies on it, because it reads the label's own Visibility to set
                        // IsHidden.
                        customLabel.Visibility = hSPanel.Visibility;
                        customLabelList.Add(customLabel);
                    }
                }
                else
                {
                    if (customLabel != null && customLabel.IsConfigurable)
                    {
                        customLabelList.Add(customLabel);
                    }
                }
            }
            return customLabelList;
        }

        /// <summary>
        /// Builds one header row per label returned by GetHeaderCustomLabelListForUDC from the
        /// label's design values, then binds the list to dgHeaderConfig. Rows are appended to
        /// screenConfigHeaderDataSource, which the caller clears first.
        /// </summary>
        private void BindingDataGridWithHeaderDefaultValuesNewForUDC(List<HorizontalStackPanel> udcSPList)
        {
            int menuitemid = hData.Transaction.MenuItemId;
            if (hData.Transaction.BaseMenuItemId > 0)
            {
                menuitemid = hData.Transaction.BaseMenuItemId;
            }
            List<CustomLabel> customLabelList = GetHeaderCustomLabelListForUDC(udcSPList);
            foreach (CustomLabel customLabel in customLabelList)
            {
                // headerData is a field, not a local: each pass replaces it, so after the loop it
                // refers to the last row added.
                headerData = new TransactionConfigurationBodyData();
                headerData.ColumnName = customLabel.Text;
                headerData.TypeId = customLabel.TypeId;
                headerData.RNoPosition = customLabel.RNoPosition;
                headerData.ConfigTypeId = customLabel.ConfigTypeId;
                // Convert.ToInt32 on a double rounds to the nearest integer, with halves going to
                // the even neighbour (24.5 gives 24, 25.5 gives 26). It needs a numeric Height: an
                // unset WPF Height is NaN, and converting NaN throws.
                headerData.DesignHeight = Convert.ToInt32(customLabel.Height);
                // Height starts equal to DesignHeight, so the save step sees no height change
                // until the user edits it. The exception is when the save step's minimum of 25
                // raises it.
                headerData.Height = headerData.DesignHeight;
                if (headerData.ConfigTypeId == (int)ScreenConfigTypes.LinkLabel || headerData.ConfigTypeId == (int)ScreenConfigTypes.ParentLinkLabel)
                {
                    // Link labels reach this point only when collapsed, because
                    // GetHeaderCustomLabelListForUDC filters them that way. On this path IsHidden
                    // therefore ends up true for them.
                    if (customLabel.Visibility == Visibility.Collapsed)
                    {
                        headerData.IsHidden = true;
                    }
                    else
                    {
                        headerData.IsHidden = false;
                    }
                }
                // A disabled plain label or parent link label starts as read-only. On save,
                // read-only is cleared again for Lable rows only.
                if (headerData.ConfigTypeId == (int)ScreenConfigTypes.Lable && !customLabel.IsEnabled)
                {
                    headerData.IsReadOnly = true;
                }
                if (headerData.ConfigTypeId == (int)ScreenConfigTypes.ParentLinkLabel && !customLabel.IsEnabled)
                {
                    headerData.IsReadOnly = true;
                }
                // DependancyPrevious rows start as required in the grid, but
                // GetXElementForScreenConfigurationDataNew resets IsRequired to false for them
                // before writing.
                if (headerData.ConfigTypeId == (int)ScreenConfigTypes.DependancyPrevious)
                {
                    headerData.IsRequired = true;
                }
                screenConfigHeaderDataSource.Add(headerData);
            }
            // The same collection instance is assigned again after being filled, so the grid shows
            // the rows just added.
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }

        /// <summary>
        /// Copies email settings from the saved XML into newEmailData. Only direct children named
        /// EmailConfiguration are read. Each child element beneath one overwrites just the fields
        /// whose attributes it carries. With several children the later ones win, and fields
        /// without an attribute keep their prior value.
        /// </summary>
        private void FillingEmailConfigurationValuesNew(XElement xElement)
        {
            foreach (XElement xEle in xElement.Elements())
            {
                if (xEle.Name.ToString() == "EmailConfiguration")
                {
                    foreach (XElement xEmail in xEle.Elements())
                    {
                        if (xEmail.Attribute("ToEmail") != null)
                            newEmailData.To = xEmail.Attribute("ToEmail").Value;
                        if (xEmail.Attribute("Cc") != null)
                            newEmailData.Cc = xEmail.Attribute("Cc").Value;
                        if (xEmail.Attribute("Bcc") != null)
                            newEmailData.Bcc = xEmail.Attribute("Bcc").Value;
                        if (xEmail.Attribute("Subject") != null)
                            newEmailData.Subject = xEmail.Attribute("Subject").Value;
                        if (xEmail.Attribute("Body") != null)
                            newEmailData.Body = xEmail.Attribute("Body").Value;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the XML that stores the current configuration. It is made of a root with the
        /// transaction, role and SMS/email flags, then optional Header, Body and EmailConfiguration
        /// sections, then storedFormulaXele. Each section is attached only when it has content.
        /// Flag normalisation writes back into the bound row objects, so the grids show the
        /// adjusted values afterwards. The XAttribute constructor rejects null values, so
        /// ColumnName, Caption and BindingMember must be non-null for any row that is written.
        /// </summary>
        private XElement GetXElementForScreenConfigurationDataNew()
        {
            XElement xEle = new XElement("TransactionConfiguration",
                                new XAttribute("MenuItemId", hData.Transaction.MenuItemId),
                                new XAttribute("UserRoleId", hData.UserRole.Id),
                                new XAttribute("SendSMS", hData.SendSMS),
                                new XAttribute("SendEmail", hData.SendEmail)
                            );

            // rNo counts only the header rows actually written, so RNo runs 1..n with no gaps. If
            // only the first and third grid rows qualify, they get RNo 1 and 2.
            int rNo = 0;
            // Inserting Header config
            XElement xElement = new XElement("Header");
            foreach (TransactionConfigurationBodyData tCData in screenConfigHeaderDataSource)
            {
                // Mandatory and NotAllowed header rows never carry IsRequired into the saved XML.
                // The else branch keeps a true value true and changes nothing.
                if ((tCData.ConfigTypeId == (int)ScreenConfigTypes.Mandatory || tCData.ConfigTypeId == (int)ScreenConfigTypes.NotAllowed) && tCData.IsRequired)
                {
                    tCData.IsRequired = false;
                }
                else if (tCData.IsRequired)
                {
                    tCData.IsRequired = true;
                }

                if ((tCData.ConfigTypeId == (int)ScreenConfigTypes.Lable) && tCData.IsReadOnly)
                {
                    tCData.IsReadOnly = false;
                }

                // This undoes the IsRequired=true that the default binding gives
                // DependancyPrevious rows, so such a row is written only when something else about
                // it differs.
                if ((tCData.ConfigTypeId == (int)ScreenConfigTypes.DependancyPrevious) && tCData.IsRequired)
                {
                    tCData.IsRequired = false;
                }


                // Height has a floor of 25 while DesignHeight is left alone. A row designed at 20
                // is therefore raised to 25, no longer matches its design height, and is always
                // written.
                if (tCData.Height < 25)
                {
                    tCData.Height = 25;
                }

                List<Int64> AccountGroupsList = new List<Int64>();
                String NeglacctIds = String.Empty;
                // GroupValue is the comma-joined ids of the selected account groups in list order.
                // Selected ids 3 and 7 give "3,7", and no selection gives an empty string.
                if (tCData.HeaderAccountGroupsList != null && tCData.HeaderAccountGroupsList.Count > 0)
                {
                    foreach (SectionSelectionCommonMstData sAGroupData in tCData.HeaderAccountGroupsList)
                    {
                        if (sAGroupData.Selected)
                        {
                            if (String.IsNullOrEmpty(NeglacctIds))
                            {
                                NeglacctIds = sAGroupData.Id.ToString();
                            }
                            else
                            {
                                NeglacctIds = NeglacctIds + "," + sAGroupData.Id.ToString();
                            }
                            AccountGroupsList.Add(sAGroupData.Id);
                        }
                    }
                }

                // Ordinary header rows take this branch; LinkLabel and ParentLinkLabel rows take
                // the else branch, which has its own tests and resets.
                if (tCData.ConfigTypeId != (int)ScreenConfigTypes.LinkLabel && tCData.ConfigTypeId != (int)ScreenConfigTypes.ParentLinkLabel)
                {

                    // An ordinary row is skipped when it is still at its defaults: no caption,
                    // unchanged height, visible, not read-only, not required, not a label, and no
                    // formulas. For CommonMst the default means null, or having neither a Name nor
                    // selected groups. Any ColumnTypeXElementList entry forces the row to be
                    // written anyway.
                    if (!(String.IsNullOrEmpty(tCData.Caption) && tCData.DesignHeight == tCData.Height && tCData.IsHidden == false &&
                        tCData.IsReadOnly == false && tCData.IsRequired == false && tCData.IsLable == false &&
                        (tCData.CommonMst == null || (string.IsNullOrEmpty(tCData.CommonMst.Name) && string.IsNullOrEmpty(NeglacctIds))) && tCData.FormulaXElementList.Count <= 0) || tCData.ColumnTypeXElementList.Count > 0)
                    {
                        // DefaultValue prefers the CommonMst id and falls back to its Name only
                        // for COMMONMAINTENANCE columns; otherwise it is empty. Id 12 gives "12";
                        // Id 0 with Name "A" on a COMMONMAINTENANCE column gives "A".
                        String defualtValue = String.Empty;
                        if (tCData.CommonMst != null)
                        {
                            if (tCData.CommonMst.Id > 0)
                            {
                                defualtValue = tCData.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(tCData.CommonMst.Name) && tCData.TypeId == (int)TransactionColumnType.COMMONMAINTENANCE)
                            {
                                defualtValue = tCData.CommonMst.Name;
                            }
                        }
                        // The counter moves only inside the branches that write a row, which keeps
                        // RNo contiguous.
                        rNo++;
                        XElement xElement1 = new XElement("HeaderData",
                                                        new XAttribute("RNo", rNo),
                                                        new XAttribute("ColumnName", tCData.ColumnName),
                                                        new XAttribute("TypeId", tCData.TypeId),
                                                        new XAttribute("Caption", tCData.Caption),
                                                        new XAttribute("GroupValue", NeglacctIds),
                                                        new XAttribute("DefaultValue", defualtValue),  // Need DefaultValue Id and and TypeId for Select Control and Entered Data From TextBox For TextBox
                                                        new XAttribute("DesignHeight", tCData.DesignHeight),
                                                        new XAttribute("Height", tCData.Height),
                                                        new XAttribute("IsHidden", Convert.ToInt32(tCData.IsHidden)),
                                                        new XAttribute("IsReadOnly", Convert.ToInt32(tCData.IsReadOnly)),
                                                        new XAttribute("IsRequired", Convert.ToInt32(tCData.IsRequired)),
                                                        new XAttribute("CheckWithDB", Convert.ToInt32(tCData.CheckWithDB)),
                                                        new XAttribute("RNoPosition", Convert.ToInt32(tCData.RNoPosition)),
                                                        new XAttribute("ConfigTypeId", Convert.ToInt32(tCData.ConfigTypeId)),
                                                        new XAttribute("IsLable", Convert.ToInt32(tCData.IsLable)),
                                                        new XAttribute("ColumnTypeId", Convert.ToInt32(tCData.ColumnTypeId))
                                                    );
                        // Adding a list adds each element it holds, and an empty list adds
                        // nothing. The header writes the formula, column-type and colour lists;
                        // body rows write no colour list.
                        xElement1.Add(tCData.FormulaXElementList);
                        xElement1.Add(tCData.ColumnTypeXElementList);
                        xElement1.Add(tCData.ColorXElementList);
                        xElement.Add(xElement1);
                    }
                }
                else if (tCData.ConfigTypeId == (int)ScreenConfigTypes.LinkLabel || tCData.ConfigTypeId == (int)ScreenConfigTypes.ParentLinkLabel)
                {
                    // A link row takes this path in three cases. The first is a CommonMst Name
                    // while hidden. The second is any change in height, or being marked as a
                    // label, or having formulas. The third is having column types.
                    if (((tCData.CommonMst != null && !string.IsNullOrEmpty(tCData.CommonMst.Name) && tCData.IsHidden) || !(tCData.DesignHeight == tCData.Height && tCData.IsLable == false && tCData.FormulaXElementList.Count <= 0)) || tCData.ColumnTypeXElementList.Count > 0)
                    {
                        // On this path the row is forced to a blank caption and is neither
                        // required nor read-only, both in the grid object and in the written XML.
                        tCData.Caption = string.Empty;
                        tCData.IsRequired = false;
                        tCData.IsReadOnly = false;
                        String defualtValue = String.Empty;
                        if (tCData.CommonMst != null)
                        {
                            if (tCData.CommonMst.Id > 0)
                            {
                                defualtValue = tCData.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(tCData.CommonMst.Name) && tCData.TypeId == (int)TransactionColumnType.COMMONMAINTENANCE)
                            {
                                defualtValue = tCData.CommonMst.Name;
                            }
                        }
                        rNo++;
                        XElement xElement1 = new XElement("HeaderData",
                                                        new XAttribute("RNo", rNo),
                                                        new XAttribute("ColumnName", tCData.ColumnName),
                                                        new XAttribute("TypeId", tCData.TypeId),
                                                        new XAttribute("Caption", tCData.Caption),
                                                        new XAttribute("GroupValue", NeglacctIds),
                                                        new XAttribute("DefaultValue", defualtValue),
                                                        new XAttribute("DesignHeight", tCData.DesignHeight),
                                                        new XAttribute("Height", tCData.Height),
                                                        new XAttribute("IsHidden", Convert.ToInt32(tCData.IsHidden)),
                                                        new XAttribute("IsReadOnly", Convert.ToInt32(tCData.IsReadOnly)),
                                                        new XAttribute("IsRequired", Convert.ToInt32(tCData.IsRequired)),
                                                        new XAttribute("CheckWithDB", Convert.ToInt32(tCData.CheckWithDB)),
                                                        new XAttribute("RNoPosition", Convert.ToInt32(tCData.RNoPosition)),
                                                        new XAttribute("ConfigTypeId", Convert.ToInt32(tCData.ConfigTypeId)),
                                                        new XAttribute("IsLable", Convert.ToInt32(tCData.IsLable)),
                                                        new XAttribute("ColumnTypeId", Convert.ToInt32(tCData.ColumnTypeId))
                                                    );
                        xElement1.Add(tCData.FormulaXElementList);
                        xElement1.Add(tCData.ColumnTypeXElementList);
                        xElement1.Add(tCData.ColorXElementList);
                        xElement.Add(xElement1);
                    }
                    else if (!((String.IsNullOrEmpty(tCData.Caption) && tCData.DesignHeight == tCData.Height &&
                        tCData.IsHidden == true && tCData.IsReadOnly == false && tCData.IsRequired == false &&
                        tCData.CheckWithDB == false && tCData.IsLable == false &&
                        (tCData.CommonMst == null || (string.IsNullOrEmpty(tCData.CommonMst.Name) && string.IsNullOrEmpty(NeglacctIds))) && tCData.FormulaXElementList.Count <= 0)) || tCData.ColumnTypeXElementList.Count > 0)
                    {
                        // A link row that failed the previous test is written unless it is still
                        // in the link-row default state. That state is: no caption, unchanged
                        // height, hidden, not read-only, not required, no CheckWithDB, not a
                        // label, no CommonMst name or groups, no formulas. Any column type forces
                        // it to be written.
                        String defualtValue = String.Empty;
                        if (tCData.CommonMst != null)
                        {
                            if (tCData.CommonMst.Id > 0)
                            {
                                defualtValue = tCData.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(tCData.CommonMst.Name) && tCData.TypeId == (int)TransactionColumnType.COMMONMAINTENANCE)
                            {
                                defualtValue = tCData.CommonMst.Name;
                            }
                        }
                        rNo++;
                        XElement xElement1 = new XElement("HeaderData",
                                                        new XAttribute("RNo", rNo),
                                                        new XAttribute("ColumnName", tCData.ColumnName),
                                                        new XAttribute("TypeId", tCData.TypeId),
                                                        new XAttribute("Caption", tCData.Caption),
                                                        new XAttribute("GroupValue", NeglacctIds),
                                                        new XAttribute("DefaultValue", defualtValue),
                                                        new XAttribute("DesignHeight", tCData.DesignHeight),
                                                        new XAttribute("Height", tCData.Height),
                                                        new XAttribute("IsHidden", Convert.ToInt32(tCData.IsHidden)),
                                                        new XAttribute("IsReadOnly", Convert.ToInt32(tCData.IsReadOnly)),
                                                        new XAttribute("IsRequired", Convert.ToInt32(tCData.IsRequired)),
                                                        new XAttribute("CheckWithDB", Convert.ToInt32(tCData.CheckWithDB)),
                                                        new XAttribute("RNoPosition", Convert.ToInt32(tCData.RNoPosition)),
                                                        new XAttribute("ConfigTypeId", Convert.ToInt32(tCData.ConfigTypeId)),
                                                        new XAttribute("IsLable", Convert.ToInt32(tCData.IsLable)),
                                                        new XAttribute("ColumnTypeId", Convert.ToInt32(tCData.ColumnTypeId))
                                                    );
                        xElement1.Add(tCData.FormulaXElementList);
                        xElement1.Add(tCData.ColumnTypeXElementList);
                        xElement1.Add(tCData.ColorXElementList);
                        xElement.Add(xElement1);
                    }
                }
            }
            // An empty Header element is never attached, so a configuration with no changed header
            // rows has no Header section at all.
            if (xElement.HasElements)
            {
                xEle.Add(xElement);
            }
            // Inserting Body Config
            XElement xElement2 = new XElement("Body");
            // Body rows have their own counter, so BodyData numbering restarts at 1 independently
            // of HeaderData.
            int rNo1 = 0;
            // rNo1 grows by at most one per row, so before each row it is below the collection's
            // count and every row is examined.
            foreach (TransactionConfigurationBodyData tCData in screenConfigBodyDataSource)
            {
                if (rNo1 < screenConfigBodyDataSource.Count)
                {
                    // Body rules differ from header rules here. LinkLabel rows also lose
                    // IsRequired, and both Lable and ParentLinkLabel rows lose IsReadOnly.
                    if ((tCData.ConfigTypeId == (int)ScreenConfigTypes.Mandatory || tCData.ConfigTypeId == (int)ScreenConfigTypes.NotAllowed || tCData.ConfigTypeId == (int)ScreenConfigTypes.LinkLabel) && tCData.IsRequired)
                        tCData.IsRequired = false;
                    else if (tCData.IsRequired)
                        tCData.IsRequired = true;

                    if ((tCData.ConfigTypeId == (int)ScreenConfigTypes.Lable || tCData.ConfigTypeId == (int)ScreenConfigTypes.ParentLinkLabel) && tCData.IsReadOnly)
                        tCData.IsReadOnly = false;
                    else if (tCData.IsReadOnly)
                        tCData.IsReadOnly = true;

                    if (tCData.ConfigTypeId == 5 || tCData.ConfigTypeId == (int)ScreenConfigTypes.LinkLabel ||
                        tCData.ConfigTypeId == (int)ScreenConfigTypes.ParentLinkLabel)
                    {
                        if (tCData.IsHidden)
                        {
                            tCData.IsHidden = true;
                        }
                        else
                            tCData.IsHidden = false;
                    }
                    String typeIds = String.Empty;
                    List<Int64> AccountGroupsList = new List<Int64>();
                    String NeglacctIds = String.Empty;
                    // GroupValue uses a group's Id, or its Name when the Id is 0. Selected groups
                    // {Id 4} and {Id 0, Name "N"} give "4,N". AccountGroupsList collects the same
                    // selection and feeds the default test below.
                    if (tCData.AllAccountsGroupsList != null && tCData.AllAccountsGroupsList.Count > 0)
                    {
                        foreach (SectionSelectionCommonMstData sAGroupData in tCData.AllAccountsGroupsList)
                        {
                            if (sAGroupData.Selected)
                            {
                                if (String.IsNullOrEmpty(NeglacctIds))
                                {
                                    if (sAGroupData.Id == 0)
                                        NeglacctIds = sAGroupData.Name;
                                    else
                                        NeglacctIds = sAGroupData.Id.ToString();
                                }
                                else
                                {

                                    if (sAGroupData.Id == 0)
                                        NeglacctIds = NeglacctIds + "," + sAGroupData.Name;
                                    else
                                        NeglacctIds = NeglacctIds + "," + sAGroupData.Id.ToString();
                                }
                                // The first selected group's TypeIds string is taken verbatim,
                                // duplicates and all; only later groups are merged id by id. "1,2"
                                // followed by "2,3" gives "1,2,3". A later selected group must
                                // have non-null TypeIds because Split is called on it.
                                if (String.IsNullOrEmpty(typeIds))
                                {
                                    typeIds = sAGroupData.TypeIds;
                                }
                                else
                                {
                                    // TypeIds are merged id by id. An id already in the list
                                    // built so far is not appended again.
                                    foreach (string tId in sAGroupData.TypeIds.Split(','))
                                    {
                                        if (!String.IsNullOrEmpty(tId) && !typeIds.Split(',').Contains(tId))
                                            typeIds = typeIds + "," + tId;
                                    }
                                }
                                AccountGroupsList.Add(sAGroupData.Id);
                            }
                        }
                    }

                    // Ordinary body rows, and any row with formulas or column types, take this
                    // branch. Only config type 5, LinkLabel and ParentLinkLabel rows with neither
                    // formulas nor column types fall through to the else.
                    if (!((tCData.ConfigTypeId == 5 || tCData.ConfigTypeId == (int)ScreenConfigTypes.LinkLabel ||
                        tCData.ConfigTypeId == (int)ScreenConfigTypes.ParentLinkLabel) && tCData.FormulaXElementList.Count <= 0) || tCData.ColumnTypeXElementList.Count > 0)
                    {
                        // Such a row is skipped while it is at its defaults: no caption, unchanged
                        // width, visible, not read-only, not required, no selected groups and no
                        // formulas. Any column type forces it to be written.
                        if ((!(String.IsNullOrEmpty(tCData.Caption) && tCData.DesignWidth == tCData.Width &&
                        tCData.IsHidden == false && tCData.IsReadOnly == false && tCData.IsRequired == false
                        && (AccountGroupsList.Count <= 0) && tCData.FormulaXElementList.Count <= 0)) || tCData.ColumnTypeXElementList.Count > 0)
                            {
                            rNo1++;
                            XElement xElement1 = new XElement("BodyData",
                                                            new XAttribute("RNo", rNo1),
                                                            new XAttribute("ColumnName", tCData.ColumnName),
                                                            new XAttribute("Caption", tCData.Caption),
                                                            new XAttribute("GroupValue", NeglacctIds),
                                                            new XAttribute("TypeIds", typeIds),
                                                            new XAttribute("DesignWidth", Convert.ToInt32(tCData.DesignWidth)),
                                                            new XAttribute("Width", Convert.ToInt32(tCData.Width)),
                                                            new XAttribute("IsHidden", Convert.ToInt32(tCData.IsHidden)),
                                                            new XAttribute("IsReadOnly", Convert.ToInt32(tCData.IsReadOnly)),
                                                            new XAttribute("IsRequired", Convert.ToInt32(tCData.IsRequired)),
                                                            new XAttribute("RNoPosition", Convert.ToInt32(tCData.RNoPosition)),
                                                            new XAttribute("BindingMember", tCData.BindingMember),
                                                            new XAttribute("ComboTypeId", Convert.ToInt32(tCData.ComboTypeId)),
                                                            new XAttribute("ConfigTypeId", Convert.ToInt32(tCData.ConfigTypeId)),
                                                            new XAttribute("ColumnTypeId", Convert.ToInt32(tCData.ColumnTypeId))
                                                        );
                            xElement1.Add(tCData.FormulaXElementList);
                            xElement1.Add(tCData.ColumnTypeXElementList);
                            xElement2.Add(xElement1);
                        }
                    }
                    else if (!(((tCData.ConfigTypeId != 5 && tCData.ConfigTypeId != (int)ScreenConfigTypes.LinkLabel && tCData.ConfigTypeId != (int)ScreenConfigTypes.ParentLinkLabel) || tCData.IsHidden)
                        && tCData.FormulaXElementList.Count <= 0) || tCData.ColumnTypeXElementList.Count > 0)
                    {
                        // The else branch is entered only for a visible row, so this test, which
                        // needs IsHidden to be true for a skip, always writes it. Hidden rows of
                        // those three types with no formulas or column types are left out of the
                        // XML.
                        if (!(String.IsNullOrEmpty(tCData.Caption) && tCData.DesignWidth == tCData.Width &&
                            tCData.IsHidden == true && tCData.IsReadOnly == false && tCData.IsRequired == false
                            && tCData.FormulaXElementList.Count <= 0) || tCData.ColumnTypeXElementList.Count > 0)
                        {
                            rNo1++;
                            XElement xElement1 = new XElement("BodyData",
                                                            new XAttribute("RNo", rNo1),
                                                            new XAttribute("ColumnName", tCData.ColumnName),
                                                            new XAttribute("GroupValue", NeglacctIds),
                                                            new XAttribute("TypeIds", typeIds),
                                                            new XAttribute("Caption", tCData.Caption),
                                                            new XAttribute("DesignWidth", Convert.ToInt32(tCData.DesignWidth)),
                                                            new XAttribute("Width", Convert.ToInt32(tCData.Width)),
                                                            new XAttribute("IsHidden", Convert.ToInt32(tCData.IsHidden)),
                                                            new XAttribute("IsReadOnly", Convert.ToInt32(tCData.IsReadOnly)),
                                                            new XAttribute("IsRequired", Convert.ToInt32(tCData.IsRequired)),
                                                            new XAttribute("RNoPosition", Convert.ToInt32(tCData.RNoPosition)),
                                                            new XAttribute("BindingMember", tCData.BindingMember),
                                                            new XAttribute("ComboTypeId", Convert.ToInt32(tCData.ComboTypeId)),
                                                            new XAttribute("ConfigTypeId", Convert.ToInt32(tCData.ConfigTypeId)),
                                                            new XAttribute("ColumnTypeId", Convert.ToInt32(tCData.ColumnTypeId))
                                                        );
                            xElement1.Add(tCData.FormulaXElementList);
                            xElement1.Add(tCData.ColumnTypeXElementList);
                            xElement2.Add(xElement1);
                        }
                    }
                }
            }
            // As with the header, a Body section appears only when at least one row was written.
            if (xElement2.HasElements)
            {
                xEle.Add(xElement2);
            }

            XElement xElementEmail = new XElement("EmailConfiguration");
            // Email settings are written when any of To, Cc, Bcc, Subject or Body is non-empty. In
            // that case all five must be non-null, because XAttribute throws on a null value,
            // though empty strings are accepted.
            if (!(String.IsNullOrEmpty(newEmailData.To) && String.IsNullOrEmpty(newEmailData.Cc)
                        && String.IsNullOrEmpty(newEmailData.Bcc) && String.IsNullOrEmpty(newEmailData.Subject)) || !String.IsNullOrEmpty(newEmailData.Body))
            {
                XElement xElement1 = new XElement("EmailConfigurationData",
                                               new XAttribute("ToEmail", newEmailData.To),
                                               new XAttribute("Cc", newEmailData.Cc),
                                               new XAttribute("Bcc", newEmailData.Bcc),
                                               new XAttribute("Subject", newEmailData.Subject),
                                               new XAttribute("Body", newEmailData.Body)
                                           );
                xElementEmail.Add(xElement1);
            }
            // EmailConfiguration gets at most one child, so this check matches the test above and
            // keeps an empty wrapper out of the XML.
            if (xElementEmail.HasElements)
            {
                xEle.Add(xElementEmail);
            }
            // storedFormulaXele goes in as one element after the email section, and only when it
            // has child elements.
            if (storedFormulaXele != null && storedFormulaXele.HasElements)
                xEle.Add(storedFormulaXele);
            return xEle;
        }
    }
}
