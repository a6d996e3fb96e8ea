/*
 * Defines the part of the TransactionConfiguration control that enforces read-only checkbox rules,
 * saves a transaction's screen configuration under a new user-defined menu item ("Save As"), and
 * loads a stored configuration back into the header and body grids. Saving works in a fixed order:
 * a menu item id is generated into UMenuItemId, the menu item is saved through
 * dch.GetResultFromDataBase, and the id that call returns keys a second call that inserts the
 * configuration XML. That XML is built by GetXElementForConfiguration from the shared
 * screenConfigHeaderDataSource, screenConfigBodyDataSource and newEmailData, and from the
 * SendSMS/SendEmail flags on hData. The loaders clear those same sources and grids, then query the
 * database and rebuild the grids from the returned XML or from default layouts when none comes
 * back.
 */
namespace GarlaRex.ControlFactory
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Drawing.Printing;
    using System.ComponentModel;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Collections.Generic;

    using Microsoft.Win32;
    using BribeVo;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using System.Data;
    using System.Net.Http;
    using GarlaRex.Helpers;

    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using ValdaVio;
    using LandevelMenuItemType = TalleTor.LandevelEnums.MenuItemType;

    public partial class TransactionConfiguration : UserControl
    {
        /// <summary>
        /// Runs when a row's read-only checkbox is checked. For config types 2, 3, 6, 7, 9 and 10
        /// the box is kept checked. For every other type, a row marked IsRequired is unchecked
        /// again and a STOP message is shown, so a required field cannot also be read-only.
        /// </summary>
        private void cbBReadOnly_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox senderCb = sender as CheckBox;
            if (senderCb != null)
            {
                TransactionConfigurationBodyData curRow = senderCb.DataContext as TransactionConfigurationBodyData;
                if (curRow != null)
                {
                    // These six config types are the only ones allowed to stay read-only even when
                    // they are required, because this branch never looks at IsRequired.
                    if (curRow.ConfigTypeId == 2 || curRow.ConfigTypeId == 3 || curRow.ConfigTypeId == 6
                        || curRow.ConfigTypeId == 7 || curRow.ConfigTypeId == 9 || curRow.ConfigTypeId == 10)
                    {
                        (sender as CheckBox).IsChecked = true;
                    }
                    else
                    {
                        // Reached only for types outside the list above; rows that are not
                        // required keep the check the user just set.
                        if (curRow.IsRequired)
                        {
                            (sender as CheckBox).IsChecked = false;
                            msh.MessageBox(MessageType.STOP, "This is Required Field. You can't set as ReadOnly.");
                        }
                    }
                }
            }
        }

        #region Save As Configuration

        /// <summary>
        /// Starts "Save As" for the transaction selected in hData. Seva services go to their own
        /// dialog; every other menu item uses the common dialog, checks that the name is unique
        /// under the same base item, saves the new menu item and then saves the current grid
        /// configuration against the id that comes back. On success it clears both grids and sets
        /// saveClicked.
        /// </summary>
        private void btnSaveAs_Click(object sender, RoutedEventArgs e)
        {
            // A MenuItemId of 0 or less means no transaction is selected, so the user is only
            // prompted.
            if (hData.Transaction.MenuItemId > 0)
            {
                // Expects exactly one user-type menu item with the selected id to be present in
                // the session list; indexing [0] on an empty result throws
                // ArgumentOutOfRangeException.
                LandevelMenuItemData fmData = LoginUserSession._LandevelMenuItemDataList
                    .Where(x => x.MenuItemTypeId.Equals((int)LandevelMenuItemType.User) && x.MenuItemId.Equals(this.hData.Transaction.MenuItemId))
                    .ToList()[0];

                // Condition for seva services
                if (fmData.MenuItemId == Convert.ToInt32(MenuItemId.Seva))
                {
                    // The Seva dialog also collects the financial and inventory posting options,
                    // which only the eight-argument GetXElementForSave writes.
                    SevaServicesSaveAsProcess(fmData);
                }
                else
                {
                    // Common SaveAs Process
                    SaveAsConfigurationUC saveAsUC = new SaveAsConfigurationUC();
                    // Pre-selects the current menu item as the position; the chosen text is later
                    // looked up by name to find the parent menu for the new item.
                    saveAsUC.comboPosition.Text = fmData.MenuItemName;
                    CustomWindow cwSaveAs = new CustomWindow(saveAsUC, "OK", "Cancel", "Save As");
                    cwSaveAs.Width = 200;
                    cwSaveAs.Height = 200;
                    cwSaveAs.ShowDialog();
                    if (cwSaveAs.OKClicked)
                    {
                        string menuName = saveAsUC.txtName.Text;
                        string vSeries = saveAsUC.txtVoucherSeries.Text;
                        // Name clashes count only among user items built on the same base
                        // transaction, so the same name may be reused under a different base item.
                        List<LandevelMenuItemData> ifExists = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemTypeId.Equals((int)LandevelMenuItemType.User) && x.MenuItemName.Equals(menuName) && x.BaseMenuItemId.Equals(this.hData.Transaction.MenuItemId)).ToList();
                        if (ifExists.Count > 0)
                        {
                            msh.MessageBox(MessageType.INFORMATION, "Given Name Exists Please Select Another Name");
                        }
                        else
                        {
                            // Process OF Save As
                            LandevelMenuItemData fmDataSaveAs = LoginUserSession._LandevelMenuItemDataList
                                .Where(x => x.MenuItemTypeId.Equals((int)LandevelMenuItemType.User) && x.MenuItemName.Equals(saveAsUC.comboPosition.Text))
                                .ToList()[0];

                            // The new item goes under the parent of the item picked in the
                            // position combo, not under that item itself.
                            int positionId = fmDataSaveAs.MenuItemParentId;
                            // Must run before GetXElementForSave, which reads UMenuItemId for the
                            // UserMenuItemId attribute.
                            UserDefinedMenuItemGeneration();
                            XElement xeleSendSaveAs = GetXElementForSave(this.hData.Transaction.MenuItemId, positionId, menuName, vSeries);
                            if (xeleSendSaveAs != null)
                            {
                                // The stored procedure returns the id of the saved menu item as
                                // text; an empty result stops the process without any message.
                                string savedMenu = this.dch.GetResultFromDataBase(SPName.LandevelMenuItems_TransData.ToString(), xeleSendSaveAs, TransType.LandevelMenuItems_SaveAs.ToString());
                                if (!string.IsNullOrEmpty(savedMenu))
                                {
                                    // Convert.ToInt32 throws FormatException if the returned text
                                    // is not numeric.
                                    int configMenuItemId = Convert.ToInt32(savedMenu);
                                    XElement xeleSend = GetXElementForConfiguration(configMenuItemId);
                                    if (xeleSend != null)
                                    {
                                        string res = this.dch.GetResultFromDataBase(SPName.TransactionConfiguration_TransData.ToString(), xeleSend, TransType.TransactionConfiguration_Insert.ToString());
                                        // For the insert call an empty result means success; any
                                        // non-empty text is treated as the error to display.
                                        if (string.IsNullOrEmpty(res))
                                        {
                                            msh.MessageBox(MessageType.INFORMATION, "Configuration saved successfully.");

                                            // Clearing the sources and unbinding both grids leaves
                                            // the screen empty after a successful save, so the
                                            // next transaction starts fresh.
                                            this.screenConfigHeaderDataSource.Clear();
                                            this.screenConfigBodyDataSource.Clear();
                                            this.dgHeaderConfig.ItemsSource = null;
                                            this.dgBodyConfig.ItemsSource = null;
                                            this.saveClicked = true;
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.STOP, res);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.INFORMATION, "Please select Transaction.");
            }
        }

        /// <summary>
        /// Runs UMenuItemId through two helper calls, each taking the previous result, and stores
        /// the final value in UMenuItemId for the next menu XML to use.
        /// </summary>
        private void UserDefinedMenuItemGeneration()
        {
            // Generation of localID and localSysID
            UMenuItemId = this.ch.GetMaxMenuItemId(this.UMenuItemId);
            UMenuItemId = this.ch.CheckMenuItemIdExistOrNot(this.UMenuItemId);
        }

        /// <summary>
        /// Seva variant of Save As. Unlike the common path, it rejects an empty name or voucher
        /// series and checks name uniqueness across all user items, not only those under one base
        /// item. It passes the position item's own MenuItemId as the base id and adds the
        /// debit/credit and input/output choices to the menu XML.
        /// </summary>
        private void SevaServicesSaveAsProcess(LandevelMenuItemData fmData)
        {
            // Common SaveAs Process
            SaveAsConfiguarationForSevaServices saveAsUC = new SaveAsConfiguarationForSevaServices();

            saveAsUC.comboPosition.Text = fmData.MenuItemName;

            CustomWindow cwSaveAs = new CustomWindow(saveAsUC, "OK", "Cancel", "SaveAsForSevaServices");
            cwSaveAs.Width = 300;
            cwSaveAs.Height = 250;

            cwSaveAs.ShowDialog();
            if (cwSaveAs.OKClicked)
            {

                int inputId = 0;
                int outputId = 0;

                int debitId = 0;
                int creditId = 0;

                string menuName = saveAsUC.txtName.Text;
                string vSeries = saveAsUC.txtVoucherSeries.Text;

                // Both fields must be filled; either one empty stops the save with only a prompt.
                if (string.IsNullOrEmpty(menuName) || string.IsNullOrEmpty(vSeries))
                {
                    msh.MessageBox(MessageType.INFORMATION, "Please Enter MenuName and VoucherSeries");
                }
                else
                {
                    // IsChecked is a nullable bool, so Convert.ToInt32 gives 1 for true and 0 for
                    // false or null. The radio values are read only when their group checkbox is
                    // ticked; otherwise they stay 0. Example: financial ticked with Debit selected
                    // gives debitId 1 and creditId 0.
                    if (Convert.ToInt32(saveAsUC.cbFinancial.IsChecked) == 1)
                    {
                        debitId = Convert.ToInt32(saveAsUC.rbDebit.IsChecked);
                        creditId = Convert.ToInt32(saveAsUC.rbCredit.IsChecked);
                    }
                    if (Convert.ToInt32(saveAsUC.CbInventory.IsChecked) == 1)
                    {
                        inputId = Convert.ToInt32(saveAsUC.rbInput.IsChecked);
                        outputId = Convert.ToInt32(saveAsUC.rbOutput.IsChecked);
                    }

                    // Conditions for save as
                    List<LandevelMenuItemData> ifExists = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemTypeId.Equals((int)LandevelMenuItemType.User) && x.MenuItemName.Equals(menuName)).ToList();
                    // Any existing user item with the same name blocks the save, whatever its base
                    // item.
                    if (ifExists.Count > 0)
                    {
                        msh.MessageBox(MessageType.INFORMATION, "Given Name Exists Please Select Another Name");
                    }
                    else
                    {
                        // Process OF Save As
                        LandevelMenuItemData fmDataSaveAs = LoginUserSession._LandevelMenuItemDataList
                            .Where(x => x.MenuItemTypeId.Equals((int)LandevelMenuItemType.User) && x.MenuItemName.Equals(saveAsUC.comboPosition.Text))
                            .ToList()[0];

                        // As in the common path, the new item is placed under the parent of the
                        // selected position item.
                        int positionId = fmDataSaveAs.MenuItemParentId;
                        UserDefinedMenuItemGeneration();
                        // Here the base id is the MenuItemId of the position item, and the four
                        // posting flags select the eight-argument overload.
                        XElement xeleSendSaveAs = GetXElementForSave(fmDataSaveAs.MenuItemId, positionId, menuName, vSeries, debitId, creditId, inputId, outputId);
                        if (xeleSendSaveAs != null)
                        {
                            string savedMenu = this.dch.GetResultFromDataBase(SPName.LandevelMenuItems_TransData.ToString(), xeleSendSaveAs, TransType.LandevelMenuItems_SaveAs.ToString());
                            if (!string.IsNullOrEmpty(savedMenu))
                            {
                                int configMenuItemId = Convert.ToInt32(savedMenu);
                                XElement xeleSend = GetXElementForConfiguration(configMenuItemId);
                                if (xeleSend != null)
                                {
                                    string res = this.dch.GetResultFromDataBase(SPName.TransactionConfiguration_TransData.ToString(), xeleSend, TransType.TransactionConfiguration_Insert.ToString());
                                    if (string.IsNullOrEmpty(res))
                                    {
                                        msh.MessageBox(MessageType.INFORMATION, "Configuration saved successfully.");

                                        this.screenConfigHeaderDataSource.Clear();
                                        this.screenConfigBodyDataSource.Clear();
                                        this.dgHeaderConfig.ItemsSource = null;
                                        this.dgBodyConfig.ItemsSource = null;
                                        saveClicked = true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.STOP, res);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion Save AS Configuration

        #region Save Options Configuration Process
        // GenerateXElement for Save As
        private XElement GetXElementForSave(int baseMenuItemId, int positionId, string menuName, string voucherSeries)
        {
            // Builds the menu save request for the common Save As. TransId repeats baseMenuItemId,
            // and PositionId and MenuItemParentId both carry positionId. The UserMenuItemId
            // attribute comes from the UMenuItemId field, so UserDefinedMenuItemGeneration has to
            // run first.
            XElement xEle = new XElement("Menu",
                new XElement("MenuData",
                    new XAttribute("UserMenuItemId", this.UMenuItemId),
                    new XAttribute("BaseMenuItemId", baseMenuItemId),
                    new XAttribute("TransId", baseMenuItemId),
                    new XAttribute("UserMenuItemName", menuName),
                    new XAttribute("PositionId", positionId),
                    new XAttribute("UserRoleId", hData.UserRole.Id),
                    new XAttribute("MenuItemParentId", positionId),
                    new XAttribute("DefaultVoucherSeries", voucherSeries)
                )
            );
            return xEle;
        }

        /// <summary>
        /// Seva overload: writes the same MenuData without MenuItemParentId and adds a sibling
        /// PropertiesData element. Each "Do…Postings" flag is derived from its pair, so unticked
        /// groups (both 0) produce 0 flags.
        /// </summary>
        private XElement GetXElementForSave(int baseMenuItemId, int positionId, string menuName, string voucherSeries, int debitChecked, int creditChecked,
            int inputChecked, int outputChecked)//sevaservices
        {
            XElement xEle = new XElement("Menu",
                new XElement("MenuData",
                    new XAttribute("UserMenuItemId", this.UMenuItemId),
                    new XAttribute("BaseMenuItemId", baseMenuItemId),
                    new XAttribute("TransId", baseMenuItemId),
                    new XAttribute("UserMenuItemName", menuName),
                    new XAttribute("PositionId", positionId),
                    new XAttribute("UserRoleId", hData.UserRole.Id),
                    new XAttribute("DefaultVoucherSeries", voucherSeries)
                )
            );

            int cbInventoryChecked = 0;
            // Example: inputChecked 1 and outputChecked 0 give DoInventoryPostings 1; 0 and 0 give
            // 0.
            if (inputChecked > 0 || outputChecked > 0)
            {
                cbInventoryChecked = 1;
            }

            int cbFinancialChecked = 0;
            if (debitChecked > 0 || creditChecked > 0)//sevaservices
            {
                cbFinancialChecked = 1;
            }

            // PropertiesData is added after MenuData as a second child of Menu.
            XElement xSevaproperty = new XElement("PropertiesData",
                    new XAttribute("DoInventoryPostings", cbInventoryChecked),
                    new XAttribute("Input", inputChecked),
                    new XAttribute("Output", outputChecked),

                    new XAttribute("DoFinancialPostings", cbFinancialChecked),
                    new XAttribute("Debit", debitChecked),
                    new XAttribute("Credit", creditChecked)
                );

            xEle.Add(xSevaproperty);
            return xEle;
        }
        #endregion Save options Configuration Process
        /// <summary>
        /// Serializes the current grid rows and email settings into the insert request for
        /// configMenuItemId. Header and body rows are normalized in place, so the bound row objects
        /// themselves change. Rows still at their defaults are left out. Header, Body and
        /// EmailConfiguration elements are added only when they have at least one child.
        /// </summary>
        private XElement GetXElementForConfiguration(int configMenuItemId)
        {
            XElement xEleConfigSend = new XElement("TransactionConfiguration",
                            new XAttribute("MenuItemId", configMenuItemId),
                            new XAttribute("UserRoleId", hData.UserRole.Id),
                            new XAttribute("SendSMS", hData.SendSMS),
                            new XAttribute("SendEmail", hData.SendEmail)
                            );
            // idx counts only the header rows actually written, so RNo runs 1, 2, 3… with no gaps
            // for skipped rows.
            int idx = 0;
            #region Header
            XElement xEleHeader = new XElement("Header");
            foreach (TransactionConfigurationBodyData item in this.screenConfigHeaderDataSource)
            {
                // Config types 1 and 2 are never saved as required, and type 3 is never saved as
                // read-only. Because this is an else-if chain, a type 3 row that is required but
                // not read-only is handled by the last branch and stays required.
                if ((item.ConfigTypeId == 1 || item.ConfigTypeId == 2) && item.IsRequired)
                    item.IsRequired = false;
                else if (item.ConfigTypeId == 3 && item.IsReadOnly)
                    item.IsReadOnly = false;
                else if (item.IsRequired)
                    item.IsRequired = true;

                #region Save Header Item Details
                // A row is skipped only when it is fully default: no caption, height unchanged
                // from the design height, and not hidden, read-only, required or a label. A row
                // with a named CommonMst is always written, even if it is otherwise default.
                if (!(string.IsNullOrEmpty(item.Caption) && item.DesignHeight == item.Height && !item.IsHidden && !item.IsReadOnly && !item.IsRequired && !item.IsLable)
                    || (item.CommonMst != null && !string.IsNullOrEmpty(item.CommonMst.Name)))
                {
                    string definedValue = string.Empty;
                    // DefaultValue prefers a positive CommonMst Id. It falls back to the name only
                    // when TypeId is 0, and is empty otherwise. Example: Id 0, name "A", TypeId 2
                    // gives an empty default.
                    if (item.CommonMst != null)
                    {
                        if (item.CommonMst.Id > 0)
                            definedValue = item.CommonMst.Id.ToString();
                        else if (!string.IsNullOrEmpty(item.CommonMst.Name) && item.TypeId == 0)
                            definedValue = item.CommonMst.Name;
                    }

                    // Incremented before use, so the first written row gets RNo 1.
                    idx++;
                    XElement xElePro = new XElement("HeaderData",
                                        new XAttribute("RNo", idx),
                                        new XAttribute("ColumnName", item.ColumnName),
                                        new XAttribute("TypeId", item.TypeId),
                                        new XAttribute("Caption", item.Caption),
                                        new XAttribute("DefaultValue", definedValue),
                                        new XAttribute("DesignHeight", item.DesignHeight),
                                        new XAttribute("Height", item.Height),
                                        new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                                        new XAttribute("IsReadOnly", Convert.ToInt32(item.IsReadOnly)),
                                        new XAttribute("IsRequired", Convert.ToInt32(item.IsRequired)),
                                        new XAttribute("RNoPosition", Convert.ToInt32(item.RNoPosition)),
                                        new XAttribute("ConfigTypeId", Convert.ToInt32(item.ConfigTypeId)),
                                        new XAttribute("IsLable", Convert.ToInt32(item.IsLable))
                                    );
                    xEleHeader.Add(xElePro);
                }
                #endregion
            }
            // Leaves out an empty Header element entirely rather than sending one with no rows.
            if (xEleHeader.HasElements)
                xEleConfigSend.Add(xEleHeader);
            #endregion

            #region Body
            XElement xEleBody = new XElement("Body");
            int i = 0;
            foreach (var item in screenConfigBodyDataSource)
            {
                if (i < screenConfigBodyDataSource.Count)
                {
                    // Unlike the header chain, the required and read-only clean-ups are separate
                    // statements, so a type 3 row can lose read-only and keep required.
                    if ((item.ConfigTypeId == 2 || item.ConfigTypeId == 1) && item.IsRequired) item.IsRequired = false;
                    else if (item.IsRequired) item.IsRequired = true;

                    // Type 3 body rows are never saved as read-only.
                    if (item.ConfigTypeId == 3 && item.IsReadOnly) item.IsReadOnly = false;
                    else if (item.IsReadOnly) item.IsReadOnly = true;

                    // A body row is skipped when it has no caption, keeps its design width and is
                    // neither hidden nor read-only, unless it is required, in which case it is
                    // always written.
                    if (!(string.IsNullOrEmpty(item.Caption) && item.DesignWidth == item.Width && !item.IsHidden && !item.IsReadOnly) || item.IsRequired)
                    {
                        // i numbers the written body rows from 1 and is also the RNo attribute,
                        // matching how idx works for the header.
                        i++;
                        XElement xElePro = new XElement("BodyData",
                                        new XAttribute("RNo", i),
                                        new XAttribute("ColumnName", item.ColumnName),
                                        new XAttribute("Caption", item.Caption),
                                        new XAttribute("DesignWidth", Convert.ToInt32(item.DesignWidth)),
                                        new XAttribute("Width", Convert.ToInt32(item.Width)),
                                        new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                                        new XAttribute("IsReadOnly", Convert.ToInt32(item.IsReadOnly)),
                                        new XAttribute("IsRequired", Convert.ToInt32(item.IsRequired)),
                                        new XAttribute("RNoPosition", Convert.ToInt32(item.RNoPosition)),
                                        new XAttribute("ConfigTypeId", Convert.ToInt32(item.ConfigTypeId))
                                    );
                        xEleBody.Add(xElePro);
                    }
                }
            }
            if (xEleBody.HasElements)
                xEleConfigSend.Add(xEleBody);
            #endregion

            #region Email
            XElement xEleEmail = new XElement("EmailConfiguration");
            // The email block is written if any one of To, Cc, Bcc, Subject or Body is non-empty;
            // all five values are copied into the single EmailConfigurationData element.
            if (!(string.IsNullOrEmpty(newEmailData.To) && string.IsNullOrEmpty(newEmailData.Cc) && string.IsNullOrEmpty(newEmailData.Bcc)
                && string.IsNullOrEmpty(newEmailData.Subject)) || !string.IsNullOrEmpty(newEmailData.Body))
            {
                XElement xElePro = new XElement("EmailConfigurationData",
                                    new XAttribute("ToEmail", newEmailData.To),
                                    new XAttribute("Cc", newEmailData.Cc),
                                    new XAttribute("Bcc", newEmailData.Bcc),
                                    new XAttribute("Subject", newEmailData.Subject),
                                    new XAttribute("Body", newEmailData.Body)
                                );
                xEleEmail.Add(xElePro);
            }
            if (xEleEmail.HasElements)
                xEleConfigSend.Add(xEleEmail);
            #endregion
            return xEleConfigSend;
        }
        #region Gettings options Configuration Process For New Lables
        /// <summary>
        /// Loads the stored configuration of transactionId for userRoleId into the grids. Both
        /// sources and grids are cleared first, so they stay empty if HeaderValidation fails. A
        /// returned Header or Body is merged with the label or column list of the base menu item. A
        /// missing section falls back to the default layout, and an empty response loads defaults
        /// for both grids.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedTransactionNew(int transactionId, long userRoleId)
        {
            int baseMenuItem = hData.Transaction.MenuItemId;

            screenConfigHeaderDataSource.Clear();
            screenConfigBodyDataSource.Clear();
            this.dgHeaderConfig.ItemsSource = null;
            this.dgBodyConfig.ItemsSource = null;

            // Nothing is queried when validation fails; the grids were already cleared above.
            if (this.HeaderValidation())
            {
                XElement xEleSend = new XElement("TransactionConfiguration",
                    new XElement("TransactionConfigurationData",
                        new XAttribute("MenuItemId", transactionId),
                        new XAttribute("UserRoleId", userRoleId)
                    )
                );
                string res = this.dch.GetResultFromDataBase(SPName.TransactionConfiguration_GetData.ToString(), xEleSend, TransType.GetTransactionConfigurationDeails.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    XElement xEleResult = XElement.Parse(res);
                    // When the selected transaction has a base item, labels and columns are looked
                    // up for that base item instead of the transaction's own id.
                    if (this.hData.Transaction.BaseMenuItemId > 0)
                    {
                        baseMenuItem = this.hData.Transaction.BaseMenuItemId;
                    }
                    // The SMS and email flags on hData change only when the response carries them;
                    // otherwise earlier values remain.
                    if (xEleResult.Attribute("SendSMS") != null)
                    {
                        this.hData.SendSMS = Convert.ToInt32(xEleResult.Attribute("SendSMS").Value);
                    }
                    if (xEleResult.Attribute("SendEmail") != null)
                    {
                        this.hData.SendEmail = Convert.ToInt32(xEleResult.Attribute("SendEmail").Value);
                    }
                    // Filling Header
                    if (xEleResult.Element("Header") != null)
                    {
                        List<CustomLabel> customLabelList;
                        // The OptionsContractMaster base item takes its header labels from the
                        // enquiry label list; all others use the standard header list.
                        if (baseMenuItem.Equals(Convert.ToInt32(MenuItemId.OptionsContractMaster)) || baseMenuItem.Equals(Convert.ToInt32(MenuItemId.OptionsContractMaster)))
                        {// Included Enquiry Form
                            customLabelList = GetEnquiryHeaderCustomLabelListForHeader(baseMenuItem);
                        }
                        else
                        {
                            customLabelList = GetHeaderCustomLabelList(baseMenuItem);
                        }
                        this.BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNew(xEleResult, customLabelList);
                    }
                    else
                        this.BindingDataGridWithHeaderDefaultValuesNew();

                    // Filling Body
                    if (xEleResult.Element("Body") != null)
                    {
                        // The body grid is rebuilt from the base item's grid columns combined with
                        // the stored Body rows.
                        List<DataGridColumn> currentHC = GetBodyDataGridHeaderList(baseMenuItem);
                        this.BindingDataGridWithBodyXEleUnmatchedDefaultValuesNew(xEleResult, currentHC);
                    }
                    else
                        this.BindingDataGridWithBodyDefaultValuesLayout();

                    // Filling Email
                    if (xEleResult.Element("EmailConfiguration") != null)
                    {
                        this.FillingEmailConfigurationValuesNew(xEleResult);
                    }
                }
                else
                {
                    // An empty response means nothing is stored for this transaction and role, so
                    // both grids get their default layouts.
                    this.BindingDataGridWithHeaderDefaultValuesNew();
                    this.BindingDataGridWithBodyDefaultValuesLayout();
                }
            }
        }

        /// <summary>
        /// Same flow as the standard loader but for POS screens: header labels, body columns and
        /// both default layouts come from the POS-specific helpers, and there is no enquiry branch.
        /// </summary>
        public void GettingPOSConfigurationValuesOfSelectedTransactionNew(int transactionId, long userRoleId)
        {
            int baseMenuItem = hData.Transaction.MenuItemId;

            screenConfigHeaderDataSource.Clear();
            screenConfigBodyDataSource.Clear();
            this.dgHeaderConfig.ItemsSource = null;
            this.dgBodyConfig.ItemsSource = null;

            if (this.HeaderValidation())
            {
                XElement xEleSend = new XElement("TransactionConfiguration",
                    new XElement("TransactionConfigurationData",
                        new XAttribute("MenuItemId", transactionId),
                        new XAttribute("UserRoleId", userRoleId)
                    )
                );
                string res = this.dch.GetResultFromDataBase(SPName.TransactionConfiguration_GetData.ToString(), xEleSend, TransType.GetTransactionConfigurationDeails.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    XElement xEleResult = XElement.Parse(res);
                    if (this.hData.Transaction.BaseMenuItemId > 0)
                    {
                        baseMenuItem = this.hData.Transaction.BaseMenuItemId;
                    }
                    if (xEleResult.Attribute("SendSMS") != null)
                    {
                        this.hData.SendSMS = Convert.ToInt32(xEleResult.Attribute("SendSMS").Value);
                    }
                    if (xEleResult.Attribute("SendEmail") != null)
                    {
                        this.hData.SendEmail = Convert.ToInt32(xEleResult.Attribute("SendEmail").Value);
                    }
                    // Filling Header
                    if (xEleResult.Element("Header") != null)
                    {
                        // POS headers always use the POS label list, whatever the base item.
                        List<CustomLabel> customLabelList = GetPOSHeaderCustomLabelListForHeader(baseMenuItem);
                        this.BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNew(xEleResult, customLabelList);
                    }
                    else
                        this.BindingPOSDataGridWithHeaderDefaultValuesNew();

                    // Filling Body
                    if (xEleResult.Element("Body") != null)
                    {
                        List<DataGridColumn> currentHC = GetPOSBodyDataGridHeaderList(baseMenuItem);
                        this.BindingDataGridWithBodyXEleUnmatchedDefaultValuesNew(xEleResult, currentHC);
                    }
                    else
                        this.BindingPOSDataGridWithBodyDefaultValuesLayout();

                    // Filling Email
                    if (xEleResult.Element("EmailConfiguration") != null)
                    {
                        this.FillingEmailConfigurationValuesNew(xEleResult);
                    }
                }
                else
                {
                    this.BindingPOSDataGridWithHeaderDefaultValuesNew();
                    this.BindingPOSDataGridWithBodyDefaultValuesLayout();
                }
            }
        }


        /// <summary>
        /// UDC variant: queries through the menu-items procedure with the UDC transaction type and
        /// fills only the header grid, using labels taken from udcSPList. The body grid stays
        /// cleared, and email is filled only when returned.
        /// </summary>
        public void GettingUDCConfigurationValuesOfSelectedTransactionNew(int transactionId, long userRoleId)
        {
            int baseMenuItem = hData.Transaction.MenuItemId;

            screenConfigHeaderDataSource.Clear();
            screenConfigBodyDataSource.Clear();
            this.dgHeaderConfig.ItemsSource = null;
            this.dgBodyConfig.ItemsSource = null;

            if (this.HeaderValidation())
            {
                XElement xEleSend = new XElement("TransactionConfiguration",
                    new XElement("TransactionConfigurationData",
                        new XAttribute("MenuItemId", transactionId),
                        new XAttribute("UserRoleId", userRoleId)
                    )
                );
                // Uses a different stored procedure and transaction type from the other two
                // loaders, though the request XML has the same shape.
                string res = this.dch.GetResultFromDataBase(SPName.LandevelMenuItems_TransData.ToString(), xEleSend, TransType.GetTransactionConfigurationDetailsForUDC.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    XElement xEleResult = XElement.Parse(res);
                    if (this.hData.Transaction.BaseMenuItemId > 0)
                    {
                        baseMenuItem = this.hData.Transaction.BaseMenuItemId;
                    }
                    if (xEleResult.Attribute("SendSMS") != null)
                    {
                        this.hData.SendSMS = Convert.ToInt32(xEleResult.Attribute("SendSMS").Value);
                    }
                    if (xEleResult.Attribute("SendEmail") != null)
                    {
                        this.hData.SendEmail = Convert.ToInt32(xEleResult.Attribute("SendEmail").Value);
                    }
                    // Filling Header
                    if (xEleResult.Element("Header") != null)
                    {
                        // Header labels come from the live panels in udcSPList rather than from a
                        // list looked up by base menu item.
                        List<CustomLabel> customLabelList = GetHeaderCustomLabelListForUDC(udcSPList);
                        this.BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNewForUDC(xEleResult, customLabelList);
                    }
                    else
                        this.BindingDataGridWithHeaderDefaultValuesNewForUDC(udcSPList);

                    // Filling Email
                    if (xEleResult.Element("EmailConfiguration") != null)
                    {
                        this.FillingEmailConfigurationValuesNew(xEleResult);
                    }
                }
                else
                {
                    // With no stored data, the header grid gets its defaults built from the same
                    // panel list.
                    this.BindingDataGridWithHeaderDefaultValuesNewForUDC(udcSPList);
                }
            }
        }
        #endregion Gettings options Configuration Process For New Lables

        #region Change Field Property In All TransactionConfigurationUC
        /// <summary>
        /// Collects one CustomLabel per panel in udcSPList for the UDC header grid. Labels of
        /// config type 6 or 7 are taken only when their panel is collapsed, and that Visibility is
        /// copied onto the label. Other labels are taken when IsConfigurable is set. Panels without
        /// a label contribute nothing, so the result can be shorter than udcSPList.
        /// </summary>
        public List<CustomLabel> GetHeaderCustomLabelListForUDC(List<HorizontalStackPanel> udcSPList)
        {
            List<CustomLabel> customLabelList = new List<CustomLabel>();
            foreach (HorizontalStackPanel hSP in udcSPList)
            {
                // DataGridHelper.GetVisualChild supplies the CustomLabel for this panel; when it
                // returns null the panel is skipped by both branches below.
                CustomLabel firstControl = DataGridHelper.GetVisualChild<CustomLabel>(hSP);

                // A type 6 or 7 label on a visible panel is skipped here even if it is
                // configurable, because the else branch is not reached.
                if (firstControl != null && (firstControl.ConfigTypeId == 6 || firstControl.ConfigTypeId == 7))
                {
                    if (hSP.Visibility == System.Windows.Visibility.Collapsed)
                    {
                        firstControl.Visibility = hSP.Visibility;
                        customLabelList.Add(firstControl);
                    }
                }
                else
                {
                    // Every other label is included only when it is marked configurable.
                    if (firstControl != null && firstControl.IsConfigurable)
                    {
                        customLabelList.Add(firstControl);
                    }
                }

            }
            return customLabelList;
        }

        #endregion Change Field Property In All TransactionConfigurationUC
    }
}
