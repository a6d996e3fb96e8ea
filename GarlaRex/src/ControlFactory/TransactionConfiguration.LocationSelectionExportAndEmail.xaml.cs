/*
 * Handles events of the transaction configuration control that edit the header and body setting
 * rows held in screenConfigHeaderDataSource and screenConfigBodyDataSource. When a header combo
 * changes, the selection handler reloads the class-level location and bin lists through ch. It
 * then clears dependent rows whose value no longer appears in those lists. The key handler routes
 * typing in those combos to ch according to the row's TypeId. Export writes the settings to an XML
 * file and browse reads one back, rebinding both grids only when the file's MenuItemId matches the
 * open transaction in hData. The remaining handlers enable row checkboxes, show or hide the email
 * button from hData.SendEmail, keep email settings in newEmailData and start sequence generation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TalleTor;
using TalleTor.LandevelEnums;
using DevExpress.Xpf.Grid;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using System.Xml.Linq;
using Microsoft.Win32;
using System.IO;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for TransactionConfiguration.xaml
    /// </summary>
    public partial class TransactionConfiguration : UserControl
    {
        /// <summary>
        /// Keeps dependent header rows consistent after a combo picks a new value, and the changed
        /// row's TypeId picks the cascade. A change to 7 reloads locations and then checks rows of
        /// TypeId 8, 9 and 16, a change to 8 checks 9 and 16, a change to 19 checks 20 and 21, and
        /// a change to 20 checks 21. A checked row whose selected Id is absent from the freshly
        /// loaded list is cleared to a new CommonMstData with an empty CommonMstList. Rows that
        /// still match keep their value, and other TypeIds do nothing.
        /// </summary>
        void newdgCACBDefaultValue_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // A DataContext that is not a TransactionConfigurationBodyData leaves every row
            // unchanged.
            TransactionConfigurationBodyData bodyData = cb.DataContext as TransactionConfigurationBodyData;
            if (bodyData != null)
            {
                #region From Location Switch Case
                if (bodyData.TypeId == 7)
                {
                    // An empty selection (null CommonMst or an Id of 0 or less) skips the whole
                    // cascade, so dependent rows keep their old values even when they no longer
                    // fit.
                    if (bodyData.CommonMst != null && bodyData.CommonMst.Id > 0)
                    {
                        // The shared lists are reset before anything is loaded, so bins from an
                        // earlier selection cannot survive into this check. If no TypeId 8 row
                        // matches below, storageBinsList and transitBinsList stay empty and every
                        // TypeId 9 and 16 row is cleared.
                        locationsList = new List<PrivoLia.CommonMstData>();
                        storageBinsList = new List<PrivoLia.CommonMstData>();
                        transitBinsList = new List<PrivoLia.CommonMstData>();
                        locationsList = ch.GetLocationsListToARequiredBranch(bodyData.CommonMst.Id);

                        // This loop must run before the TypeId 9 and 16 loops, because its else
                        // branch is what reloads storageBinsList and transitBinsList for a
                        // location that survived.
                        List<TransactionConfigurationBodyData> headerData = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(8)).ToList();
                        if (headerData != null && headerData.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in headerData)
                            {
                                List<PrivoLia.CommonMstData> tempLocationsList = locationsList.Where(x => x.Id.Equals(headerData2.CommonMst.Id)).ToList();
                                if (tempLocationsList != null && tempLocationsList.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new PrivoLia.CommonMstData();
                                    headerData2.CommonMstList = new List<PrivoLia.CommonMstData>();
                                }
                                else
                                {
                                    // With several matching TypeId 8 rows each reload overwrites
                                    // the previous one, so the later loops test against the bins
                                    // of the last matching row.
                                    storageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(headerData2.CommonMst.Id);
                                    transitBinsList = ch.GetOnlyTransitBins(headerData2.CommonMst.Id);
                                }
                            }
                        }

                        // Example: if a TypeId 9 row holds Id 12 and the reloaded storageBinsList
                        // contains Ids 10 and 11, the Where yields nothing, Count is 0 and the row
                        // is cleared.
                        List<TransactionConfigurationBodyData> headerData1 = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(9)).ToList();
                        if (headerData1 != null && headerData1.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in headerData1)
                            {
                                List<PrivoLia.CommonMstData> tempStorageBinsList = storageBinsList.Where(x => x.Id.Equals(headerData2.CommonMst.Id)).ToList();
                                if (tempStorageBinsList != null && tempStorageBinsList.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new PrivoLia.CommonMstData();
                                    headerData2.CommonMstList = new List<PrivoLia.CommonMstData>();
                                }
                            }
                        }

                        // Transit rows are tested only against transitBinsList from
                        // GetOnlyTransitBins, which is loaded separately from the storage bins, so
                        // an Id found only among storage bins still clears a TypeId 16 row.
                        List<TransactionConfigurationBodyData> transitHeaderData = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(16)).ToList();
                        if (transitHeaderData != null && transitHeaderData.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData3 in transitHeaderData)
                            {
                                List<PrivoLia.CommonMstData> tempTransitBinsList = transitBinsList.Where(x => x.Id.Equals(headerData3.CommonMst.Id)).ToList();
                                if (tempTransitBinsList != null && tempTransitBinsList.Count == 0)
                                {
                                    headerData3.CommonMst = null;
                                    headerData3.CommonMst = new PrivoLia.CommonMstData();
                                    headerData3.CommonMstList = new List<PrivoLia.CommonMstData>();
                                }
                            }
                        }
                    }
                }
                #endregion
                #region From StorageBin Switch Case
                else if (bodyData.TypeId == 8)
                {
                    // Here the selected value itself is used as the location Id, so both bin lists
                    // load directly from it and no location check comes first.
                    if (bodyData.CommonMst != null && bodyData.CommonMst.Id > 0)
                    {
                        storageBinsList = new List<PrivoLia.CommonMstData>();
                        transitBinsList = new List<PrivoLia.CommonMstData>();

                        storageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(bodyData.CommonMst.Id);
                        transitBinsList = ch.GetOnlyTransitBins(bodyData.CommonMst.Id);

                        List<TransactionConfigurationBodyData> headerData1 = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(9)).ToList();
                        if (headerData1 != null && headerData1.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in headerData1)
                            {
                                List<PrivoLia.CommonMstData> tempStorageBinsList = storageBinsList.Where(x => x.Id.Equals(headerData2.CommonMst.Id)).ToList();
                                if (tempStorageBinsList != null && tempStorageBinsList.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new PrivoLia.CommonMstData();
                                    headerData2.CommonMstList = new List<PrivoLia.CommonMstData>();
                                }
                            }
                        }

                        List<TransactionConfigurationBodyData> headerData = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(16)).ToList();
                        if (headerData != null && headerData.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in headerData)
                            {
                                List<PrivoLia.CommonMstData> tempTransitBinsList = transitBinsList.Where(x => x.Id.Equals(headerData2.CommonMst.Id)).ToList();
                                if (tempTransitBinsList != null && tempTransitBinsList.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new PrivoLia.CommonMstData();
                                    headerData2.CommonMstList = new List<PrivoLia.CommonMstData>();
                                }
                            }
                        }
                    }
                }
                #endregion
                #region To Location Switch Case
                else if (bodyData.TypeId == 19)
                {
                    if (bodyData.CommonMst != null && bodyData.CommonMst.Id > 0)
                    {
                        // The to-side uses its own toLocationsList and toStorageBinsList, so this
                        // cascade leaves the from-side lists and their rows untouched.
                        toLocationsList = new List<PrivoLia.CommonMstData>();
                        toStorageBinsList = new List<PrivoLia.CommonMstData>();
                        toLocationsList = ch.GetLocationsListToARequiredBranch(bodyData.CommonMst.Id);

                        List<TransactionConfigurationBodyData> headerData = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(20)).ToList();
                        if (headerData != null && headerData.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in headerData)
                            {
                                List<PrivoLia.CommonMstData> temptoLocationsList = toLocationsList.Where(x => x.Id.Equals(headerData2.CommonMst.Id)).ToList();
                                if (temptoLocationsList != null && temptoLocationsList.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new PrivoLia.CommonMstData();
                                    headerData2.CommonMstList = new List<PrivoLia.CommonMstData>();
                                }
                                else
                                {
                                    // As on the from-side, toStorageBinsList is reloaded only for
                                    // a TypeId 20 row that survives. With none, it stays the empty
                                    // list made above and every TypeId 21 row is cleared.
                                    toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(headerData2.CommonMst.Id);
                                }
                            }
                        }

                        List<TransactionConfigurationBodyData> headerData1 = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(21)).ToList();
                        if (headerData1 != null && headerData1.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in headerData1)
                            {
                                List<PrivoLia.CommonMstData> tempStorageBinsList = toStorageBinsList.Where(x => x.Id.Equals(headerData2.CommonMst.Id)).ToList();
                                if (tempStorageBinsList != null && tempStorageBinsList.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new PrivoLia.CommonMstData();
                                    headerData2.CommonMstList = new List<PrivoLia.CommonMstData>();
                                }
                            }
                        }
                    }
                }
                #endregion
                #region To StorageBin Switch Case
                else if (bodyData.TypeId == 20)
                {
                    if (bodyData.CommonMst != null && bodyData.CommonMst.Id > 0)
                    {
                        toStorageBinsList = new List<PrivoLia.CommonMstData>();
                        toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(bodyData.CommonMst.Id);
                        // transitBinsList, which the from-side cases also use, is replaced from
                        // this location as well, but only TypeId 21 rows are tested in this
                        // branch.
                        transitBinsList = ch.GetOnlyTransitBins(bodyData.CommonMst.Id);

                        List<TransactionConfigurationBodyData> headerData = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(21)).ToList();
                        if (headerData != null && headerData.Count > 0)
                        {
                            foreach (TransactionConfigurationBodyData headerData2 in headerData)
                            {
                                List<PrivoLia.CommonMstData> temptoStorageBinsList = toStorageBinsList.Where(x => x.Id.Equals(headerData2.CommonMst.Id)).ToList();
                                if (temptoStorageBinsList != null && temptoStorageBinsList.Count == 0)
                                {
                                    headerData2.CommonMst = null;
                                    headerData2.CommonMst = new PrivoLia.CommonMstData();
                                    headerData2.CommonMstList = new List<PrivoLia.CommonMstData>();
                                }
                            }
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Routes key presses in a default-value combo to ch.ComboMastersPreviewKeyDown, passing
        /// the master group or MstTypeId and the MasterType fixed for the row's TypeId, plus the
        /// row's CommonMstList as the list to work on. For example, TypeId 2 sends the parties
        /// group under MasterType.Accounts. TypeIds 7 and 19 both send WarehouseBranchLocations but
        /// differ by FromLocations and ToLocations.
        /// </summary>
        void newdgCACBDefaultValue_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                TransactionConfigurationBodyData bodyData = cb.DataContext as TransactionConfigurationBodyData;
                if (bodyData != null)
                {
                    if (bodyData.TypeId == 1)
                    {
                        // A new MstTypeGroup is built on each key press only to read one group
                        // from it.
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Accounts, 0);
                    }
                    else if (bodyData.TypeId == 2)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().PartiesGroup, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Accounts, 0);
                    }
                    else if (bodyData.TypeId == 3)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Accounts, 0);
                    }
                    else if (bodyData.TypeId == 4)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().TaxAccountsGroup, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Accounts, 0);
                    }
                    else if (bodyData.TypeId == 5)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Accounts, 0);
                    }
                    else if (bodyData.TypeId == 6)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Accounts, 0);
                    }
                    else if (bodyData.TypeId == 7)
                    {
                        ch.ComboMastersPreviewKeyDown(MstTypeId.WarehouseBranchLocations, sender as ComboBox, e, bodyData.CommonMstList, MasterType.FromLocations, 0);
                    }
                    else if (bodyData.TypeId == 11)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().IncomesAccountsGroup, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Accounts, 0);
                    }
                    else if (bodyData.TypeId == 17)
                    {
                        ch.ComboMastersPreviewKeyDown(MstTypeId.TaxCategories, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Common, 0);
                    }
                    else if (bodyData.TypeId == 18)
                    {
                        ch.ComboMastersPreviewKeyDown(MstTypeId.Branches, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Common, 0);
                    }
                    else if (bodyData.TypeId == 19)
                    {
                        ch.ComboMastersPreviewKeyDown(MstTypeId.WarehouseBranchLocations, sender as ComboBox, e, bodyData.CommonMstList, MasterType.ToLocations, 0);
                    }
                    else if (bodyData.TypeId == 22)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Accounts, 0);
                    }
                    else if (bodyData.TypeId == 23)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Accounts, 0);
                    }
                    else if (bodyData.TypeId == 24)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().BankODAssetsAccountsGroup, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Accounts, 0);
                    }
                    else if (bodyData.TypeId == 25)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().ControlAccountsGroup, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Accounts, 0);
                    }
                    else if (bodyData.TypeId == 26)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Accounts, 0);
                    }
                    else if (bodyData.TypeId == 41)
                    {
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().StudentsGroup, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Classes, 0);
                    }
                    else if (bodyData.TypeId == 60)
                    {
                        ch.ComboMastersPreviewKeyDown(MstTypeId.FbBillNos, sender as ComboBox, e, bodyData.CommonMstList, MasterType.Classes, 0);
                    }
                    else if (bodyData.TypeId < Convert.ToInt32(MstTypeId.WarehouseStorageBins))
                    {
                        MstTypeId m = 0;
                        foreach (MstTypeId enumVal in Enum.GetValues(typeof(MstTypeId))) { if (Convert.ToInt32(enumVal) == bodyData.TypeId) { m = enumVal; break; } }
                        ch.ComboMastersPreviewKeyDown(m, cb, e, bodyData.CommonMstList, MasterType.Accounts, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the current configuration to an XML file the user picks, with the file name
        /// defaulting to the transaction's menu item name. ShowDialog returns a nullable bool, and
        /// Convert.ToBoolean maps both false and null to false, so a cancelled dialog does nothing.
        /// </summary>
        void btnExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.DefaultExt = "xml";
            sfd.FileName = hData.Transaction.MenuItemName;
            sfd.Filter = "xml files (*.xml)|*.xml";
            // Show save file dialog box
            if (Convert.ToBoolean(sfd.ShowDialog()))
            {
                // The comparison is case-sensitive: only an extension of exactly ".xml" proceeds,
                // and any other ends the handler without a message.
                string ext = System.IO.Path.GetExtension(sfd.SafeFileName);
                if (!String.IsNullOrEmpty(sfd.FileName) && ext.Equals(".xml"))
                {
                    if (!sfd.CheckFileExists)
                    {
                        XElement xE = new XElement("Report");
                        xE = GetXElementForScreenConfigurationDataNew();
                        // A null result from GetXElementForScreenConfigurationDataNew means
                        // nothing is written and no message is shown. XElement.Save replaces any
                        // file already at that path.
                        if (xE != null)
                        {
                            xE.Save(sfd.FileName);
                            msh.MessageBox(MessageType.Success, "Report Configuration Exported Successfully.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Success, "File Name already exists.");
                    }
                }
            }
        }

        /// <summary>
        /// Loads an exported configuration back into the header and body grids. The file is applied
        /// only when its root carries a MenuItemId equal to the open transaction's, and a root
        /// without that attribute is ignored with no message.
        /// </summary>
        void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = "xml";
            ofd.Filter = "xml files (*.xml)|*.xml";
            if (Convert.ToBoolean(ofd.ShowDialog()))
            {
                string ext = System.IO.Path.GetExtension(ofd.SafeFileName);
                if (!String.IsNullOrEmpty(ofd.FileName) && ext.Equals(".xml"))
                {
                    // XElement.Load throws on a file that is not well-formed XML. That case shows a
                    // message and the grids are not cleared.
                    try
                    {
                    XElement rootXE = XElement.Load(ofd.FileName);
                    if (rootXE != null)
                    {
                        if (rootXE.Attribute("MenuItemId") != null)
                        {
                            // A non-numeric MenuItemId, or a numeric one for another
                            // transaction, is rejected with a message and leaves the current
                            // settings as they are.
                            if (Convert.ToInt32(rootXE.Attribute("MenuItemId").Value).Equals(hData.Transaction.MenuItemId))
                            {
                                // Both sources are cleared and both grids detached before SendSMS
                                // and SendEmail are parsed. A FormatException or OverflowException
                                // from either attribute therefore leaves the grids empty while the
                                // error message is shown.
                                screenConfigHeaderDataSource.Clear();
                                screenConfigBodyDataSource.Clear();
                                dgHeaderConfig.ItemsSource = null;
                                dgBodyConfig.ItemsSource = null;
                                if (rootXE.Attribute("SendSMS") != null)
                                {
                                    hData.SendSMS = Convert.ToInt32(rootXE.Attribute("SendSMS").Value);
                                }
                                if (rootXE.Attribute("SendEmail") != null)
                                {
                                    hData.SendEmail = Convert.ToInt32(rootXE.Attribute("SendEmail").Value);
                                }
                                // Header Configuration
                                List<CustomLabel> li = GetHeaderCustomLabelList(Convert.ToInt32(rootXE.Attribute("MenuItemId").Value));
                                // Body Configuration
                                List<DataGridColumn> columns = GetBodyDataGridHeaderList(Convert.ToInt32(rootXE.Attribute("MenuItemId").Value));

                                // Labels and columns were looked up for the file's MenuItemId,
                                // which equals the open transaction's at this point. The binding
                                // methods then read the full root element against them, header
                                // first and body second.
                                BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNew(rootXE, li);
                                BindingDataGridWithBodyXEleUnmatchedDefaultValuesNew(rootXE, columns);
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Success, "Invalid Report Configuration.");
                            }
                        }
                    }
                    }
                    catch (System.Xml.XmlException)
                    {
                        msh.MessageBox(MessageType.Success, "Invalid Report Configuration.");
                    }
                    catch (FormatException)
                    {
                        msh.MessageBox(MessageType.Success, "Invalid Report Configuration.");
                    }
                    catch (OverflowException)
                    {
                        msh.MessageBox(MessageType.Success, "Invalid Report Configuration.");
                    }
                }
            }
        }

        /// <summary>
        /// Enables the row's checkbox only when the row has a positive TypeId, so rows with 0 or a
        /// negative TypeId get a disabled checkbox. The check runs once on Loaded, so a TypeId
        /// changed later is not re-evaluated here.
        /// </summary>
        void cbIsLable_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                TransactionConfigurationBodyData bodyData = cb.DataContext as TransactionConfigurationBodyData;
                if (bodyData != null)
                {
                    if (bodyData.TypeId > 0)
                    {
                        (sender as CheckBox).IsEnabled = true;
                    }
                    else
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                }
            }
        }

        private void chbxSendEmail_Checked(object sender, RoutedEventArgs e)
        {
            // Visibility follows hData.SendEmail rather than the checkbox itself: the button
            // appears only if that value is already 1 when the event fires, and otherwise stays as
            // it was.
            if (hData.SendEmail == 1)
                btnEmail.Visibility = Visibility.Visible;
        }

        private void chbxSendEmail_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking with SendEmail at 0 hides the button and replaces newEmailData with a new
            // EmailDataNew. Any email settings made earlier are dropped, so checking again starts
            // from that new object.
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
        /// Opens the email settings dialog on the current newEmailData and blocks until the dialog
        /// closes. newEmailData is replaced by the dialog's _mailData only when OKClicked is set,
        /// and otherwise keeps its previous reference.
        /// </summary>
        private void EmailConfigurationProcessNew()
        {
            EmailConfigurationNew email = new EmailConfigurationNew(newEmailData);
            email.cwin.ShowDialog();

            if (email.cwin.OKClicked) { newEmailData = email._mailData; }
        }

        /// <summary>
        /// Each click creates a new SequenceHelper and hands it both grid sources and the
        /// transaction's MenuItemId.
        /// </summary>
        private void btnSequence_Click(object sender, RoutedEventArgs e)
        {
            SequenceHelper ssh = new SequenceHelper();
            ssh.SequenceFileGenerationProcess(screenConfigHeaderDataSource, screenConfigBodyDataSource, hData.Transaction.MenuItemId);
        }
    }
}
