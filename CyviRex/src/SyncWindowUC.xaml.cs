/*
 * Sets up a fresh local database from the server. At construction it picks one of two paths from
 * the database type that the client database reports: branch synchronization or replication. The
 * synchronize path asks for a branch and looks it up locally, then checks the server's sync
 * history and registers the branch as an offline branch. After that it runs a sync helper and
 * stores the branch users in the client database. The replication path runs the replication
 * helper, with a date range when the checkbox is ticked. Before syncing, both paths check client
 * validation and matching release numbers, and on success they close the main window and start the
 * executable again so the user logs in afresh.
 */
using GarlaRex;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using FenlaTra;
using FenlaTra.Helpers;
using SynchronizationHelper = RalbeFen.SynchronizationHelper;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace CyviRex
{
    /// <summary>
    /// Interaction logic for SyncWindowUC.xaml
    /// </summary>
    public partial class SyncWindowUC : UserControl
    {
        TalleTor.Helpers.DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// Mirrors the checkbox state, false until it is ticked, and decides whether replication
        /// asks for a date range.
        /// </summary>
        Boolean isPopUp;
        /// <summary>
        /// Its GetClientValidation result decides whether the synchronize path may skip the local
        /// folder check, and whether syncing or replication may run at all.
        /// </summary>
        PrivoLia.Helpers.ModeHelper mh = new PrivoLia.Helpers.ModeHelper();

        public SyncWindowUC()
        {
            InitializeComponent();
            // Created before the GetDataBaseType call below, which queries through it.
            dch = new TalleTor.Helpers.DataConnHelper();
            msh = new MSGHelper();
            // Only one action is shown: the replication button and date-range checkbox for an
            // offline replication database, otherwise the synchronize button.
            if (GetDataBaseType())
            {
                btnReplication.Visibility = Visibility.Visible;
                chbxDRR.Visibility = Visibility.Visible;
            }
            else
                btnSynchronize.Visibility = Visibility.Visible;
        }

        #region Events
        /// <summary>
        /// Reachable only when the client database is not an offline replication database, since
        /// the constructor shows this button only then.
        /// </summary>
        private void btnSynchronize_Click(object sender, RoutedEventArgs e)
        {
            SynchronizationProcess();
        }

        /// <summary>
        /// Reachable only for an offline replication database, the one case in which the
        /// constructor shows this button.
        /// </summary>
        private void btnReplication_Click(object sender, RoutedEventArgs e)
        {
            DataReplicationSyncProcess();
        }
        #endregion

        #region Methods
        /// <summary>
        /// When client validation passes, the branch prompt opens straight away; otherwise the
        /// local folder check decides.
        /// </summary>
        private void SynchronizationProcess()
        {
            if (mh.GetClientValidation())
            {
                GetBranchIdAndCode();
            }
            else
            {
                // Client Local Database Checking

                if (GetDataBaseExists())
                {
                    GetBranchIdAndCode();
                }
                else
                {
                    // Reached when the local folder already exists, since GetDataBaseExists
                    // returns true only for a missing folder.
                    msh.MessageBox(MessageType.Info, "Data Already Exists.");
                }
            }
        }

        /// <summary>
        /// Returns true when the folder from GetFilePathWithoutFileName does not exist and false
        /// when it does, so a true result means there is no local data folder yet.
        /// </summary>
        private Boolean GetDataBaseExists()
        {
            string LocalDriveName = new PrivoLia.TrailVersionHelper().GetFilePathWithoutFileName();
            DirectoryInfo di = new DirectoryInfo(LocalDriveName);
            if (!di.Exists)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prompts modally for a branch and looks it up in the local database. The reply must carry
        /// BranchId and BranchCodeId above zero and a UsersCount above zero before the sync-history
        /// check runs; a missing attribute counts as 0. Cancelling, a blank branch, a reply without
        /// attributes or zero ids end silently. Only an empty reply or zero users show a message.
        /// </summary>
        private void GetBranchIdAndCode()
        {
            RalbeFen.BranchWindow frm = new RalbeFen.BranchWindow();
            frm.txtBranch.Focus();
            frm.cwin.ShowDialog();
            if (frm.cwin.OKClicked)
            {
                if (!string.IsNullOrEmpty(frm.Branch))
                {
                    XElement xe = new XElement(XmlTag.Mst.ToString(),
                                        new XAttribute(XmlTag.Branch.ToString(), frm.Branch));
                    string result = dch.GetResultFromDataBaseForSync(SPName.USP_TRX.ToString(), xe, TransType.SelectBranchDetailsfromLocalDBBranchId.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement xResult = XElement.Parse(result);
                        if (xResult.HasAttributes)
                        {
                            long branchId = 0;
                            int branchCodeId = 0;
                            int usersCount = 0;
                            if (xResult.Attribute(XmlTag.BranchId.ToString()) != null)
                            {
                                // Convert.ToInt64 throws FormatException on non-numeric text, so
                                // these attributes must hold numbers.
                                branchId = Convert.ToInt64(xResult.Attribute(XmlTag.BranchId.ToString()).Value);
                            }
                            if (xResult.Attribute(XmlTag.BranchCodeId.ToString()) != null)
                            {
                                branchCodeId = Convert.ToInt32(xResult.Attribute(XmlTag.BranchCodeId.ToString()).Value);
                            }
                            if (xResult.Attribute(XmlTag.UsersCount.ToString()) != null)
                            {
                                usersCount = Convert.ToInt32(xResult.Attribute(XmlTag.UsersCount.ToString()).Value);
                            }
                            // Example: BranchId 12, BranchCodeId 3 and UsersCount 0 pass this
                            // check but stop at the no-users message; with UsersCount 5 the
                            // history check follows.
                            if (branchId > 0 && branchCodeId > 0)
                            {
                                if (usersCount > 0)
                                {
                                    OffLineBranchesInfoDataTesting(branchId, branchCodeId);
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Info, "There is no Users for this Branch.");
                                }
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Info, "Invalid Branch and BranchId");
                    }
                }
            }
        }

        /// <summary>
        /// Decides from the server's sync history whether this branch may be synced. An empty reply
        /// means no history and syncs at once, and so does a reply whose children all have a Status
        /// other than the text "0". Any child with Status "0" blocks the sync with a message, and a
        /// non-empty reply without children does nothing.
        /// </summary>
        private void OffLineBranchesInfoDataTesting(long branchId, int branchCodeId)
        {
            string result = CheckBranchIsExistedOrNot(branchId, branchCodeId);
            if (!string.IsNullOrEmpty(result))
            {
                XElement xResult = XElement.Parse(result);
                if (xResult.HasElements)
                {
                    // check data should be not inserted
                    var Reslt = xResult.Elements().Where(x => x.Attribute(XmlTag.Status.ToString()).Value.Equals("0")).ToList();
                    if (Reslt != null && Reslt.Count == 0)
                    {
                        // data should be inserted
                        SyncProcess(branchId, branchCodeId);
                    }
                    else if (Reslt != null && Reslt.Count > 0)
                    {
                        msh.MessageBox(MessageType.Info, "Already data syncronized for this brach.");
                    }
                }
            }
            else
            {
                SyncProcess(branchId, branchCodeId);
            }
        }

        /// <summary>
        /// Syncs only when client validation passes and the application's release number matches
        /// both the client and the server database; a failed check returns without a message from
        /// here. The offline branch row is written to the server before syncing, so a failed insert
        /// stops the whole process.
        /// </summary>
        private void SyncProcess(long branchId, int branchCodeId)
        {
            if (mh.GetClientValidation())
            {
                FenlaTra.Helpers.Sync_Validate_ReleaseNo release = new FenlaTra.Helpers.Sync_Validate_ReleaseNo();
                if (release.ValidateAppandClientDBReleaseNoIsEquals() && release.ValidateAppandServerDBReleaseNoIsEquals())
                {
                    // Insert the details i.e branchid,lcodeid in server
                    if (SetOfflineBranchesData(branchId, branchCodeId))
                    {
                        // Sync
                        Boolean result = false;
                        // The user name "fi", compared case-insensitively, selects the Infinity
                        // sync helper; every other user gets the RalbeFen helper.
                        if (LoginUserSession._userName.ToLower() == "fi")
                        {
                            result = new SyncInfinityHelper().SynchronizationProcessForInfinityInNewlyCreatedDataBase(branchId);
                        }
                        else
                        {
                            result = new SynchronizationHelper().SynchronizationProcessForNewlyCreatedDataBase(branchId);
                        }
                        if (result)
                        {
                            // Runs before the restart, so the branch users are stored in the
                            // client database first.
                            CreateBranchDetailsForRetail(branchId, branchCodeId);
                            msh.MessageBox(MessageType.Info, "Synchronized Successfully. Please relogin the application.");
                            // Close the existing and Again restart the application
                            ClosingandRelogintheApplication();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fetches client details for the branch from the server and writes them to
        /// BranchDetails.xml under a BranchDetails root that holds the branch ids and mode. The
        /// file is written even when the server returns nothing, and then holds only the root
        /// attributes.
        /// </summary>
        private void CreateBranchDetails(long branchId, int branchCodeId)
        {
            XElement xe = new XElement("BranchDetails",
              new XAttribute(XmlTag.BranchId.ToString(), branchId),
              new XAttribute(XmlTag.BranchCodeId.ToString(), branchCodeId),
              new XAttribute(XmlTag.Mode.ToString(), LoginUserSession._appConfigFileMode));
            string result = dch.GetResultFromDataBaseForSync(SPName.USP_TRX.ToString(), xe, TransType.GetClientDetailsFromServer.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xResult = XElement.Parse(result);
                xe.Add(xResult.Elements());
            }
            string ClientDetailsFilePath = new PrivoLia.TrailVersionHelper().GetFilePath("BranchDetails.xml");
            xe.Save(ClientDetailsFilePath);
        }

        /// <summary>
        /// Fetches the branch's users from the server and writes one BranchUserData row per
        /// returned child to the client database. Each row carries the branch ids, the mode and
        /// that child's UserCodeId and UserId, and each child must have both attributes because
        /// .Value is read from them directly. Nothing is sent when the reply is empty or has no
        /// children.
        /// </summary>
        private void CreateBranchDetailsForRetail(long branchId, int branchCodeId)
        {
            XElement xe = new XElement("BranchDetails",
               new XAttribute(XmlTag.BranchId.ToString(), branchId),
               new XAttribute(XmlTag.BranchCodeId.ToString(), branchCodeId),
               new XAttribute(XmlTag.Mode.ToString(), LoginUserSession._appConfigFileMode));
            string result = dch.GetResultFromDataBaseForSync(SPName.USP_TRX.ToString(), xe, TransType.GetClientDetailsFromServer.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xResult = XElement.Parse(result);
                XElement xserver = new XElement("BranchUser");
                foreach (var item1 in xResult.Elements())
                {
                    XElement item = new XElement("BranchUserData", new XAttribute(XmlTag.BranchId.ToString(), branchId),
                                            new XAttribute(XmlTag.BranchCodeId.ToString(), branchCodeId),
                                            new XAttribute(XmlTag.Mode.ToString(), LoginUserSession._appConfigFileMode),
                                            new XAttribute("UserCodeId", item1.Attribute("UserCodeId").Value),
                                            new XAttribute("UserId", item1.Attribute("UserId").Value));
                    xserver.Add(item);
                }

                if (xserver != null && xserver.HasElements)
                {
                    string res = dch.GetResultFromDataBaseForSyncForClient(SPName.USP_TRX.ToString(), xserver, TransType.SaveBranchDetailsinClientDatabase.ToString());
                }

            }
        }

        /// <summary>
        /// An empty reply from the insert counts as success: the session branch code id is updated
        /// and the LCodeId is pushed to the client database before true is returned. Any non-empty
        /// reply returns false and changes nothing here.
        /// </summary>
        private Boolean SetOfflineBranchesData(long branchId, int branchCodeId)
        {
            XElement xe = GetXElement(branchId, branchCodeId);
            string result = dch.GetResultFromDataBaseForSync(SPName.USP_TRX.ToString(), xe, TransType.InsertOLBranchInfo.ToString());
            if (string.IsNullOrEmpty(result))
            {
                LoginUserSession._branchCodeId = branchCodeId.ToString();
                UpdateLCodeIdToClient(branchCodeId);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the raw sync-history reply for this branch and system, built from the same
        /// element as the insert so both calls describe the same branch.
        /// </summary>
        private string CheckBranchIsExistedOrNot(long branchId, int branchCodeId)
        {
            XElement xe = GetXElement(branchId, branchCodeId);
            return dch.GetResultFromDataBaseForSync(SPName.USP_TRX.ToString(), xe, TransType.SelectInOLSyncHistory.ToString());
        }

        /// <summary>
        /// Builds the OfflineBranchesInfo element shared by the history lookup and the insert, with
        /// the system code taken from the main window panel and Status fixed at 0. Example:
        /// branchId 12 and branchCodeId 3 with isLCodeId set give BranchId="12" BranchCodeId="3"
        /// LK="3" Status="0"; without isLCodeId, LK is empty.
        /// </summary>
        private XElement GetXElement(long branchId, int branchCodeId)
        {
            string lcodeId = GetLCodeId(branchCodeId);
            MainWindowPanel mp = new GarlaRex.Helpers.MainWindowPanelHelper().GetMainWindow();
            XElement xe = new XElement(XmlTag.OfflineBranchesInfo.ToString(),
                                                new XAttribute(XmlTag.BranchId.ToString(), branchId),
                                                new XAttribute(XmlTag.BranchCodeId.ToString(), branchCodeId),
                                                new XAttribute(XmlTag.SystemCode.ToString(), mp._sysCode),
                                                new XAttribute(XmlTag.LK.ToString(), lcodeId),
                                                new XAttribute(XmlTag.Status.ToString(), 0));
            return xe;
        }

        /// <summary>
        /// Closes the main window and writes a user log entry. It then starts the entry assembly's
        /// file again if that file exists, so the user returns through login.
        /// </summary>
        private void ClosingandRelogintheApplication()
        {
            Application.Current.MainWindow.Close();
            // Log Entry
            GarlaRex.Helpers.ConfigurationHelper ch = new GarlaRex.Helpers.ConfigurationHelper();
            ch.WriteUserLog(4);

            // Re-Starting the Application
            string LocalPath = Assembly.GetEntryAssembly().Location;
            if (File.Exists(LocalPath))
            {
                System.Diagnostics.Process.Start(LocalPath);
            }
        }

        /// <summary>
        /// Acts only when LoginUserSession.isLCodeId is set, because GetLCodeId returns an empty
        /// string otherwise; it then sends the branch code id text to the client database as the
        /// LCodeId. Example: branchCodeId 3 sends an LCodeIdData element with LCodeId="3".
        /// </summary>
        private void UpdateLCodeIdToClient(int branchCodeId)
        {
            string lcodeId = GetLCodeId(branchCodeId);
            if (!string.IsNullOrEmpty(lcodeId))
            {
                XElement xe = new XElement(XmlTag.LCodeId.ToString(),
                                                    new XElement(XmlTag.LCodeIdData.ToString(),
                                                        new XAttribute(XmlTag.LCodeId.ToString(), lcodeId)));
                string result = dch.GetResultFromDataBaseForSyncForClient(SPName.USP_Get_UpdateProcess.ToString(), xe, TransType.UpdateLCodeId.ToString());
            }
        }

        /// <summary>
        /// Yields the branch code id as text when the session uses LCodeId, else an empty string,
        /// which callers treat as no LCodeId.
        /// </summary>
        private string GetLCodeId(int branchCodeId)
        {
            if (LoginUserSession.isLCodeId)
                return branchCodeId.ToString();
            else
                return string.Empty;
        }
        
        /// <summary>
        /// Asks the client database for its type and returns true only when LType is "replication"
        /// and LMode is "offline", ignoring case. An empty reply gives false, and so does a missing
        /// attribute, which leaves its value empty.
        /// </summary>
        public Boolean GetDataBaseType()
        {
          XElement xe = new XElement("Mst");
           string result = dch.GetResultFromDataBaseForSyncForClient(SPName.USP_Get_UpdateProcess.ToString(), xe, TransType.GetDatabaseType.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xResult;
                xResult = XElement.Parse(result);
                string lType = "";
                string lmode = "";
                if (xResult.Attribute("LType") != null) lType = xResult.Attribute("LType").Value;
                if (xResult.Attribute("LMode") != null) lmode = xResult.Attribute("LMode").Value;
                
                if (lType.ToLower() == "replication" && lmode.ToLower() == "offline")
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Replication for a fresh database, gated like SyncProcess by client validation and both
        /// release-number checks but without the branch prompt, history check or offline branch
        /// insert. With the checkbox ticked it takes the yyyyMMdd dates from the range control when
        /// OK was clicked; otherwise it passes empty dates. Success shows the message and restarts
        /// the application.
        /// </summary>
        private void DataReplicationSyncProcess()
        {
            SynchronizationHelper SH = new SynchronizationHelper();
            if (mh.GetClientValidation())
            {
                Sync_Validate_ReleaseNo release = new Sync_Validate_ReleaseNo();
                if (release.ValidateAppandClientDBReleaseNoIsEquals() && release.ValidateAppandServerDBReleaseNoIsEquals())
                {
                    if (isPopUp)
                    {
                        GarlaRex.DashBoard.DateRangeReplicationUC uc = new GarlaRex.DashBoard.DateRangeReplicationUC();
                        if (uc.cwin.OKClicked)
                        {
                            Boolean result = SH.DataReplicationProcessForNewlyCreatedDataBase(isPopUp, uc._data.FromDateAsyyyyMMdd, uc._data.ToDateAsyyyyMMdd);
                            if (result)
                            {
                                msh.MessageBox(MessageType.Info, "Synchronized Successfully. Please relogin the application.");
                                // Close the existing and Again restart the application
                                ClosingandRelogintheApplication();
                            }
                        }
                    }
                    else
                    {
                        Boolean result = SH.DataReplicationProcessForNewlyCreatedDataBase(isPopUp, string.Empty, string.Empty);
                        if (result)
                        {
                            msh.MessageBox(MessageType.Info, "Synchronized Successfully. Please relogin the application.");
                            // Close the existing and Again restart the application
                            ClosingandRelogintheApplication();
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The constructor shows this checkbox only for an offline replication database, and the
        /// flag it sets is read when replication starts.
        /// </summary>
        private void chbxDRR_Checked(object sender, RoutedEventArgs e)
        {
            isPopUp = true;
        }

        private void chbxDRR_Unchecked(object sender, RoutedEventArgs e)
        {
            isPopUp = false;
        }
    }
}
