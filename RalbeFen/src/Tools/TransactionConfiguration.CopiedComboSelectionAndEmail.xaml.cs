/*
 * Handles the default-value rows of the transaction configuration grids and the import, export,
 * email and sequence actions around them. When a branch or location combo changes, dependent
 * location, storage-bin and transit-bin rows in screenConfigHeaderDataSource are cleared if their
 * selection is not among the newly loaded choices. The loaded choices are kept in the shared list
 * fields. Key presses in those combos go to ch.ComboMastersPreviewKeyDown, which gets a master
 * type or group picked by the row's TypeId. Configurations are saved to and loaded from XML and
 * tied to hData.Transaction.MenuItemId, and the email settings are held in newEmailData between
 * dialog sessions.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FusilControlsLib;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen.Tools
{
    public partial class TransactionConfiguration : UserControl
    {
        /// <summary>
        /// Keeps dependent default-value rows consistent with the row whose combo just changed.
        /// TypeId 7 cascades to rows of types 8, 9 and 16, and TypeId 8 to types 9 and 16. TypeId
        /// 19 cascades to types 20 and 21, and TypeId 20 to type 21. A dependent row whose selected
        /// Id is missing from the freshly loaded list is reset to an empty CommonMstData with an
        /// empty CommonMstList. Rows whose selection still appears in the list are left untouched.
        /// Any other TypeId does nothing.
        /// </summary>
        private void newdgCACBDefaultValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            TransactionConfigurationBodyData headerData = cb.DataContext as TransactionConfigurationBodyData;

            if (headerData != null)
            {
                if (headerData.TypeId == 7)
                {
                    // Nothing cascades while the combo holds no item or an item with Id 0 or
                    // below, so clearing a branch leaves dependent rows as they were.
                    if (headerData.CommonMst != null && headerData.CommonMst.Id > 0)
                    {
                        // The three lists start empty so that bins loaded for an earlier branch
                        // cannot keep dependent rows alive. If no location row survives, the bin
                        // lists stay empty and every bin row below is reset.
                        locationsList = new List<CommonMstData>();
                        storageBinsList = new List<CommonMstData>();
                        transitBinsList = new List<CommonMstData>();

                        locationsList = ch.GetLocationsListToARequiredBranch(headerData.CommonMst.Id);

                        // Location rows (type 8) are checked against the locations of the selected
                        // branch.
                        List<TransactionConfigurationBodyData> locToSelect = (from x in screenConfigHeaderDataSource where x.TypeId.Equals(8) select x).ToList();

                        if (locToSelect != null && locToSelect.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in locToSelect)
                            {
                                List<CommonMstData> loc = (from x in locationsList where x.Id.Equals(headerData2.CommonMst.Id) select x).ToList();

                                // Example: the branch's locations are Ids 3 and 4, and a location
                                // row holds Id 9. That row is emptied, and no bins are loaded on
                                // its behalf.
                                if (loc != null && loc.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new CommonMstData();
                                    headerData2.CommonMstList = new List<CommonMstData>();
                                }
                                else
                                {
                                    // Loaded again for each location row that survives, so with
                                    // several such rows the bin lists end up holding the last
                                    // one's bins.
                                    storageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(headerData2.CommonMst.Id);
                                    transitBinsList = ch.GetOnlyTransitBins(headerData2.CommonMst.Id);
                                }
                            }
                        }

                        // Storage-bin rows (type 9) survive only if their Id is among the bins of
                        // the surviving location.
                        List<TransactionConfigurationBodyData> sbToSelect = (from x in screenConfigHeaderDataSource where x.TypeId.Equals(9) select x).ToList();

                        if (sbToSelect != null && sbToSelect.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in sbToSelect)
                            {
                                List<CommonMstData> sb = (from x in storageBinsList where x.Id.Equals(headerData2.CommonMst.Id) select x).ToList();

                                if (sb != null && sb.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new CommonMstData();
                                    headerData2.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }

                        // Transit-bin rows (type 16) are matched against the transit bins loaded
                        // above, in the same way.
                        List<TransactionConfigurationBodyData> tranbToSelect = (from x in screenConfigHeaderDataSource where x.TypeId.Equals(16) select x).ToList();

                        if (tranbToSelect != null && tranbToSelect.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in tranbToSelect)
                            {
                                List<CommonMstData> tranb = (from x in transitBinsList where x.Id.Equals(headerData2.CommonMst.Id) select x).ToList();

                                if (tranb != null && tranb.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new CommonMstData();
                                    headerData2.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }
                    }
                }
                else if (headerData.TypeId == 8)
                {
                    // The location itself changed, so its bins are loaded directly from the
                    // selected Id and no location rows are checked.
                    if (headerData.CommonMst != null && headerData.CommonMst.Id > 0)
                    {
                        storageBinsList = new List<CommonMstData>();
                        transitBinsList = new List<CommonMstData>();

                        storageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(headerData.CommonMst.Id);
                        transitBinsList = ch.GetOnlyTransitBins(headerData.CommonMst.Id);

                        // Example: location 4 has storage bins 10 and 11, and a type-9 row holding
                        // bin 12 is emptied while one holding bin 10 is kept.
                        List<TransactionConfigurationBodyData> sbToSelect = (from x in screenConfigHeaderDataSource where x.TypeId.Equals(9) select x).ToList();

                        if (sbToSelect != null && sbToSelect.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in sbToSelect)
                            {
                                List<CommonMstData> sb = (from x in storageBinsList where x.Id.Equals(headerData2.CommonMst.Id) select x).ToList();

                                if (sb != null && sb.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new CommonMstData();
                                    headerData2.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }

                        List<TransactionConfigurationBodyData> tranbToSelect = (from x in screenConfigHeaderDataSource where x.TypeId.Equals(16) select x).ToList();

                        if (tranbToSelect != null && tranbToSelect.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in tranbToSelect)
                            {
                                List<CommonMstData> tranb = (from x in transitBinsList where x.Id.Equals(headerData2.CommonMst.Id) select x).ToList();

                                if (tranb != null && tranb.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new CommonMstData();
                                    headerData2.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }
                    }
                }
                else if (headerData.TypeId == 19)
                {
                    // Same cascade as type 7, applied to the destination side. Type 19 feeds the
                    // type-20 location rows and the type-21 bin rows through toLocationsList and
                    // toStorageBinsList, and no transit bins are involved.
                    if (headerData.CommonMst != null && headerData.CommonMst.Id > 0)
                    {
                        toLocationsList = new List<CommonMstData>();
                        toStorageBinsList = new List<CommonMstData>();

                        toLocationsList = ch.GetLocationsListToARequiredBranch(headerData.CommonMst.Id);

                        List<TransactionConfigurationBodyData> toLocToSelect = (from x in screenConfigHeaderDataSource where x.TypeId.Equals(20) select x).ToList();

                        if (toLocToSelect != null && toLocToSelect.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in toLocToSelect)
                            {
                                List<CommonMstData> toLoc = (from x in toLocationsList where x.Id.Equals(headerData2.CommonMst.Id) select x).ToList();

                                if (toLoc != null && toLoc.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new CommonMstData();
                                    headerData2.CommonMstList = new List<CommonMstData>();
                                }
                                else
                                {
                                    // Last surviving destination location wins, as on the source
                                    // side.
                                    toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(headerData2.CommonMst.Id);
                                }
                            }
                        }

                        // Destination bin rows (type 21) are kept only if they appear among the
                        // destination bins loaded above.
                        List<TransactionConfigurationBodyData> toSbToSelect = (from x in screenConfigHeaderDataSource where x.TypeId.Equals(21) select x).ToList();

                        if (toSbToSelect != null && toSbToSelect.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in toSbToSelect)
                            {
                                List<CommonMstData> toSb = (from x in toStorageBinsList where x.Id.Equals(headerData2.CommonMst.Id) select x).ToList();

                                if (toSb != null && toSb.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new CommonMstData();
                                    headerData2.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }
                    }
                }
                else if (headerData.TypeId == 20)
                {
                    if (headerData.CommonMst != null && headerData.CommonMst.Id > 0)
                    {
                        toStorageBinsList = new List<CommonMstData>();
                        // Type 20 reloads the destination bins from its own Id. It also loads
                        // transitBinsList, but only type-21 rows are checked against the new lists
                        // here.
                        toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(headerData.CommonMst.Id);
                        transitBinsList = ch.GetOnlyTransitBins(headerData.CommonMst.Id);

                        List<TransactionConfigurationBodyData> toSbToSelect = (from x in screenConfigHeaderDataSource where x.TypeId.Equals(21) select x).ToList();

                        if (toSbToSelect != null && toSbToSelect.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in toSbToSelect)
                            {
                                List<CommonMstData> toSb = (from x in toStorageBinsList where x.Id.Equals(headerData2.CommonMst.Id) select x).ToList();

                                if (toSb != null && toSb.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new CommonMstData();
                                    headerData2.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives each default-value combo the keyboard lookup for its row's TypeId. The TypeId
        /// picks the accounts group or master id, and the MasterType, that
        /// ch.ComboMastersPreviewKeyDown uses to fill the row's CommonMstList. A TypeId matched by
        /// none of the branches below, and not below the numeric value of MstTypeId.BankMster, gets
        /// no lookup.
        /// </summary>
        private void newdgCACBDefaultValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cb = sender as ComboBox;

            if (cb != null)
            {
                TransactionConfigurationBodyData headerData = cb.DataContext as TransactionConfigurationBodyData;

                if (headerData != null)
                {
                    if (headerData.TypeId == 1)
                    {
                        // Example: a row with TypeId 1 looks up the accounts group in
                        // single-accounts mode.
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, headerData.CommonMstList, MasterType.SingleAccounts, 0);
                    }
                    else if (headerData.TypeId == 2)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().PartiesGroup, sender as ComboBox, e, headerData.CommonMstList, MasterType.SingleAccounts, 0);
                    }
                    else if (headerData.TypeId == 3)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, headerData.CommonMstList, MasterType.SingleAccounts, 0);
                    }
                    else if (headerData.TypeId == 4)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().TaxAccountsGroup, sender as ComboBox, e, headerData.CommonMstList, MasterType.SingleAccounts, 0);
                    }
                    else if (headerData.TypeId == 5)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, headerData.CommonMstList, MasterType.SingleAccounts, 0);
                    }
                    else if (headerData.TypeId == 6)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox, e, headerData.CommonMstList, MasterType.SingleAccounts, 0);
                    }
                    else if (headerData.TypeId == 7)
                    {
                        // Branch rows (type 7) use the warehouse master in multi-location mode.
                        // Their selection is what triggers the location cascade in the selection
                        // handler.
                        ch.ComboMastersPreviewKeyDown(MstTypeId.WarehouseMster, sender as ComboBox, e, headerData.CommonMstList, MasterType.MultiLocation, 0);
                    }
                    else if (headerData.TypeId == 11)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().IncomesAccountsGroup, sender as ComboBox, e, headerData.CommonMstList, MasterType.SingleAccounts, 0);
                    }
                    else if (headerData.TypeId == 17)
                    {
                        // Types 17 and 18 pass the default MasterType instead of a named mode.
                        ch.ComboMastersPreviewKeyDown(MstTypeId.Group1Mster, sender as ComboBox, e, headerData.CommonMstList, default(MasterType), 0);
                    }
                    else if (headerData.TypeId == 18)
                    {
                        ch.ComboMastersPreviewKeyDown(MstTypeId.Group2Mster, sender as ComboBox, e, headerData.CommonMstList, default(MasterType), 0);
                    }
                    else if (headerData.TypeId == 19)
                    {
                        ch.ComboMastersPreviewKeyDown(MstTypeId.WarehouseMster, sender as ComboBox, e, headerData.CommonMstList, MasterType.MultiToLocation, 0);
                    }
                    else if (headerData.TypeId == 22)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, headerData.CommonMstList, MasterType.SingleAccounts, 0);
                    }
                    else if (headerData.TypeId == 23)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, headerData.CommonMstList, MasterType.SingleAccounts, 0);
                    }
                    else if (headerData.TypeId == 24)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().BankODAssetsAccountsGroup, sender as ComboBox, e, headerData.CommonMstList, MasterType.SingleAccounts, 0);
                    }
                    else if (headerData.TypeId == 25)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().ControlAccountsGroup, sender as ComboBox, e, headerData.CommonMstList, MasterType.SingleAccounts, 0);
                    }
                    else if (headerData.TypeId == 26)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, headerData.CommonMstList, MasterType.SingleAccounts, 0);
                    }
                    else if (headerData.TypeId == 41)
                    {
                        // Types 41 and 60 both use the single-students mode, although type 60
                        // looks up a route master.
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().StudentsGroup, sender as ComboBox, e, headerData.CommonMstList, MasterType.SingleStudents, 0);
                    }
                    else if (headerData.TypeId == 60)
                    {
                        ch.ComboMastersPreviewKeyDown(MstTypeId.RouteMstWithLocation, sender as ComboBox, e, headerData.CommonMstList, MasterType.SingleStudents, 0);
                    }
                    else if (headerData.TypeId < Convert.ToInt32(MstTypeId.BankMster))
                    {
                        // CurrencyMaster is the fallback when no MstTypeId member has the row's
                        // TypeId as its numeric value.
                        MstTypeId MstId = MstTypeId.CurrencyMaster;
                        // Enum.GetValues returns the members sorted by value. The first member
                        // whose integer equals TypeId is used.
                        foreach (var stat in Enum.GetValues(typeof(MstTypeId)))
                        {
                            if (Convert.ToInt32(stat) == headerData.TypeId)
                            {
                                MstId = (MstTypeId)stat;
                                break;
                            }
                        }

                        // Same call as the branches above, with the master id found by value and
                        // single-accounts mode.
                        ch.ComboMastersPreviewKeyDown(MstId, cb, e, headerData.CommonMstList, MasterType.SingleAccounts, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the current configuration to an XML file, named after the transaction's menu item
        /// by default.
        /// </summary>
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();

            sfd.DefaultExt = "xml";
            sfd.FileName = hData.Transaction.MenuItemName;
            sfd.Filter = "xml files (*.xml)|*.xml";

            // ShowDialog returns a nullable bool, and a cancelled dialog gives false here, so
            // nothing is written.
            if (Convert.ToBoolean(sfd.ShowDialog()))
            {
                string fileExtension = Path.GetExtension(sfd.SafeFileName);

                // The extension comparison is case-sensitive. A name ending in ".XML" passes the
                // dialog but is silently skipped here.
                if (!string.IsNullOrEmpty(sfd.FileName) && fileExtension.Equals(".xml"))
                {
                    if (!sfd.CheckFileExists)
                    {
                        XElement xConfiguration = new XElement("Report");

                        // The XML comes from GetXElementForScreenConfigurationDataNew. If that
                        // returns null, no file is written and no message is shown.
                        xConfiguration = GetXElementForScreenConfigurationDataNew();

                        if (xConfiguration != null)
                        {
                            xConfiguration.Save(sfd.FileName);

                            msh.MessageBox(MessageType.Normal, "Report Configuration Exported Successfully.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Normal, "File Name already exists.");
                    }
                }
            }
        }

        /// <summary>
        /// Loads a configuration exported for this menu item and rebinds both grids from it. It
        /// uses the same dialog result and case-sensitive extension checks as the export.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();

            ofd.DefaultExt = "xml";
            ofd.Filter = "xml files (*.xml)|*.xml";

            if (Convert.ToBoolean(ofd.ShowDialog()))
            {
                string fileExtension = Path.GetExtension(ofd.SafeFileName);

                if (!string.IsNullOrEmpty(ofd.FileName) && fileExtension.Equals(".xml"))
                {
                    // XElement.Load throws on malformed XML; that case shows a message and the
                    // grids are not cleared.
                    try
                    {
                    XElement xConfiguration = XElement.Load(ofd.FileName);

                    if (xConfiguration != null)
                    {
                        if (xConfiguration.Attribute("MenuItemId") != null)
                        {
                            // Only a file exported for the same menu item is accepted. A
                            // MenuItemId attribute that is not numeric shows a message. A file
                            // without the attribute is ignored without any message.
                            if (Convert.ToInt32(xConfiguration.Attribute("MenuItemId").Value).Equals(hData.Transaction.MenuItemId))
                            {
                                // The data sources are cleared and the grids detached before
                                // anything from the file is applied. A non-numeric SendSMS or
                                // SendEmail attribute then throws after this point, so the message
                                // appears over two empty grids.
                                screenConfigHeaderDataSource.Clear();
                                screenConfigBodyDataSource.Clear();

                                dgHeaderConfig.ItemsSource = null;
                                dgBodyConfig.ItemsSource = null;

                                // SendSMS and SendEmail are optional in the file. When absent, the
                                // current values in hData are kept.
                                if (xConfiguration.Attribute("SendSMS") != null)
                                {
                                    hData.SendSMS = Convert.ToInt32(xConfiguration.Attribute("SendSMS").Value);
                                }

                                if (xConfiguration.Attribute("SendEmail") != null)
                                {
                                    hData.SendEmail = Convert.ToInt32(xConfiguration.Attribute("SendEmail").Value);
                                }

                                // The labels and columns are built for the file's menu item id,
                                // which was just checked to equal the current one.
                                List<CustomLabel> headerLabels = GetHeaderCustomLabelList(Convert.ToInt32(xConfiguration.Attribute("MenuItemId").Value));

                                List<DataGridColumn> bodyHeaderList = GetBodyDataGridHeaderList(Convert.ToInt32(xConfiguration.Attribute("MenuItemId").Value));

                                // The header grid is rebound before the body grid. Each step
                                // merges the file's values with the freshly built labels or
                                // columns.
                                BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNew(xConfiguration, headerLabels);

                                BindingDataGridWithBodyXEleUnmatchedDefaultValuesNew(xConfiguration, bodyHeaderList);
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Normal, "Invalid Report Configuration.");
                            }
                        }
                    }
                    }
                    catch (System.Xml.XmlException)
                    {
                        msh.MessageBox(MessageType.Normal, "Invalid Report Configuration.");
                    }
                    catch (FormatException)
                    {
                        msh.MessageBox(MessageType.Normal, "Invalid Report Configuration.");
                    }
                    catch (OverflowException)
                    {
                        msh.MessageBox(MessageType.Normal, "Invalid Report Configuration.");
                    }
                }
            }
        }

        /// <summary>
        /// Only rows with a positive TypeId can be marked as labels. Rows with TypeId 0 or less get
        /// a disabled checkbox. The check runs when the checkbox loads, so a later TypeId change
        /// takes effect only on reload.
        /// </summary>
        private void cbIsLable_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;

            if (checkBox != null)
            {
                TransactionConfigurationBodyData headerData = checkBox.DataContext as TransactionConfigurationBodyData;

                if (headerData != null)
                {
                    if (headerData.TypeId > 0)
                        (sender as CheckBox).IsEnabled = true;
                    else
                        (sender as CheckBox).IsEnabled = false;
                }
            }
        }

        #region Email
        /// <summary>
        /// The email button appears only when hData.SendEmail already holds 1 as this event fires.
        /// </summary>
        private void chbxSendEmail_Checked(object sender, RoutedEventArgs e)
        {
            if (hData.SendEmail == 1)
                btnEmail.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Unchecking hides the button and discards the configured email settings by replacing
        /// newEmailData with a fresh instance. This happens only when hData.SendEmail holds 0.
        /// </summary>
        private void chbxSendEmail_Unchecked(object sender, RoutedEventArgs e)
        {
            if (hData.SendEmail == 0)
            {
                btnEmail.Visibility = Visibility.Collapsed;
                newEmailData = new EmailDataNew();
            }
        }

        private void btnEmail_Click(object sender, RoutedEventArgs e)
        {
            EmailConfigurationProcessNew();
        }

        /// <summary>
        /// Opens the email configuration dialog modally with the current newEmailData. The dialog's
        /// data replaces it only when OK was clicked, so cancelling keeps the previous settings.
        /// </summary>
        private void EmailConfigurationProcessNew()
        {
            EmailConfigurationNew objEmailConfiguration = new EmailConfigurationNew(newEmailData);
            objEmailConfiguration.cwin.ShowDialog();

            if (objEmailConfiguration.cwin.OKClicked)
            {
                // Get Email Data
                newEmailData = objEmailConfiguration._mailData;
            }
        }
        #endregion

        #region Sequence
        /// <summary>
        /// Builds the sequence file from both configuration lists as they stand, keyed by the
        /// current menu item id.
        /// </summary>
        private void btnSequence_Click(object sender, RoutedEventArgs e)
        {
            SequenceHelper seqhelper = new SequenceHelper();

            seqhelper.SequenceFileGenerationProcess(screenConfigHeaderDataSource, screenConfigBodyDataSource,hData.Transaction.MenuItemId);
        }
        #endregion
    }
}
