/*
 * Hosts a set of tool screens inside one panel, userReportGrid, and switches between them with
 * visibility changes and by adding child controls, not with separate windows. Top-level click
 * handlers either add a screen directly or build a small button menu: a CustomGrid holding a
 * VerticalWrapPanel. Every handler first calls BackButtonProcess, which hides the header, shows
 * Back and sets the title from the clicked button's text. Menu builders store their grid in
 * previousElement, and each menu entry hides that grid and stores its new screen in
 * currentElement, so btnLastBack can swap the two back. btnBack_Click removes every child and
 * restores the header, ending the whole navigation.
 */
using TalleTor.Constants;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.Tool.FTool;
using System;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Interaction logic for UserTransactionPropertiesUC.xaml
    /// </summary>
    public partial class UserTransactionPropertiesUC : UserControl 
    {
        /// <summary>
        /// The screen most recently opened from a generated menu, or from one of the top-level
        /// handlers that record it. btnLastBack_Click hides it. Handlers that open a screen
        /// directly do not update it, so it can refer to an older screen.
        /// </summary>
        private UIElement currentElement;
        /// <summary>
        /// The grid from the menu built most recently. Menu entries collapse it and
        /// btnLastBack_Click shows it again. btnBack_Click does not reset it, so after Back it can
        /// point to a grid that is no longer in userReportGrid.
        /// </summary>
        private UIElement previousElement;
        /// <summary>
        /// wp is rebuilt by both GetCreateFunctionsWindow and GetInBoundFunctionalityWindow, so it
        /// holds whichever of those menus was built last. pendingWp is set only by
        /// GetCreatePendingGenerationWindow and stays null until that runs.
        /// </summary>
        private VerticalWrapPanel wp, pendingWp;

        /// <summary>
        /// Builds only the XAML-defined parts. All screens and menus are created later, on demand,
        /// by the click handlers.
        /// </summary>
        public UserTransactionPropertiesUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
        }

        /// <summary>
        /// A two-step path: BackButtonProcess sets the title from this button, then the menu grid
        /// with the Create and Report entries is added below it.
        /// </summary>
        private void btnCreateFunctions_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            GetCreateFunctionsWindow();
        }
        /// <summary>
        /// Every call builds a new grid and appends it. Opening this menu twice without Back leaves
        /// two grids in userReportGrid, and previousElement points only to the newer one.
        /// </summary>
        private void GetCreateFunctionsWindow()
        {
            CustomGrid cntGrid = new CustomGrid();
            wp = new VerticalWrapPanel
            {
                HorizontalAlignment = HorizontalAlignment.Center
            };
            CustomButton btnCreate = new CustomButton
            {
                Content = "Create"
            };
            btnCreate.Click += btnCreate_Click;
            wp.Children.Add(btnCreate);
            // The margin is set after the first button is added. This still takes effect because
            // it is a property of the panel, not of the child.
            wp.Margin = new Thickness(5, 10, 5, 5);
            btnCreate.Height = 50;
            btnCreate.Width = 150;

            CustomButton btnReport = new CustomButton
            {
                Content = "Report"
            };
            btnReport.Click += btnReport_Click;
            wp.Children.Add(btnReport);
            btnReport.Height = 50;
            btnReport.Width = 150;
            cntGrid.Children.Add(wp);
            // Recording the grid here is what lets the Create and Report entries hide it and lets
            // btnLastBack_Click bring it back.
            previousElement = cntGrid;
            userReportGrid.Children.Add(cntGrid);
        }

        /// <summary>
        /// Follows the pattern shared by every menu entry: retitle, collapse the menu grid, show
        /// Previous, then add a new screen and remember it as currentElement. For example, clicking
        /// "Report" sets the title to "Report", hides the menu grid and appends a new
        /// FunctionReportUC.
        /// </summary>
        private void btnReport_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            // The null check covers the case where no menu has been built yet. previousElement
            // then stays null and only the new screen is added.
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            // btnLastBack_Click only acts when both previousElement and currentElement are set,
            // and both are set by the time this handler finishes when a menu is open.
            btnLastBack.Visibility = Visibility.Visible;
            FunctionReportUC userFunctionReport = new FunctionReportUC();
            currentElement = userFunctionReport;
            userReportGrid.Children.Add(userFunctionReport);
        }

        /// <summary>
        /// Same sequence as btnReport_Click, but it adds a FunctionCreationUC. Each click appends a
        /// new instance, and earlier instances stay in userReportGrid in a collapsed state.
        /// </summary>
        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            FunctionCreationUC userFunctionCreation = new FunctionCreationUC();
            currentElement = userFunctionCreation;
            userReportGrid.Children.Add(userFunctionCreation);
        }

        /// <summary>
        /// Direct-open handler: it adds the screen without touching previousElement, currentElement
        /// or btnLastBack. Previous therefore keeps whatever state it had, and returning from this
        /// screen needs Back.
        /// </summary>
        private void btnCreatedColumns_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            TransUserColumnsReport userColumnsReport = new TransUserColumnsReport();
            userReportGrid.Children.Add(userColumnsReport);
        }

        /// <summary>
        /// The full reset: it removes every menu grid and screen built so far and brings the header
        /// back. Because it runs through Clear, the hidden screens kept for Previous are discarded
        /// too.
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // previousElement and currentElement are not cleared here. After this line they can
            // refer to controls that are no longer children of userReportGrid.
            userReportGrid.Children.Clear();
            wpheader.Visibility = Visibility.Visible;
            btnBack.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Collapsed;
            // The title text is left as it was. Only its visibility changes, and the next
            // BackButtonProcess call overwrites the text.
            txtTitle.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Direct-open handler with no Previous tracking, like btnCreatedColumns_Click.
        /// </summary>
        private void btnCreateBtn_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            TransButtonCreationUC transUserProperties = new TransButtonCreationUC();
            userReportGrid.Children.Add(transUserProperties);
        }

        /// <summary>
        /// Switches the header into screen mode. Every handler calls it first, so a menu click sets
        /// the title to the menu's label, and a following entry click replaces it with the entry's
        /// label.
        /// </summary>
        private void BackButtonProcess(object sender)
        {
            // If the sender is not a Button, the as-cast yields null and the header, Back button
            // and title are all left unchanged.
            Button btnsender = sender as Button;
            if (btnsender != null)
            {
                wpheader.Visibility = Visibility.Collapsed;
                btnBack.Visibility = Visibility.Visible;
                txtTitle.Visibility = Visibility.Visible;
                // The title is the button's Content turned into a string. The generated buttons
                // always get a string Content such as "Pendings Setoff", so the title reads
                // exactly as the button label.
                txtTitle.Text = btnsender.Content.ToString();
            }
        }

        private void btnMasters_Click(object sender, RoutedEventArgs e)
        {
        }


        #region New Ones
        /// <summary>
        /// This handler and the three after it open their screens directly. They leave
        /// previousElement, currentElement and Previous unchanged.
        /// </summary>
        private void btnColumnMaster_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            ColumnMasterCreationUC columnMasterCreationUC = new ColumnMasterCreationUC();
            userReportGrid.Children.Add(columnMasterCreationUC);
        }

        private void btnAssignColumns_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            UserAssigningColumns userAssigningColumns = new UserAssigningColumns();
            userReportGrid.Children.Add(userAssigningColumns);
        }

        private void btnColumnsReport_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            ColumnsReportUC columnsReport = new ColumnsReportUC();
            userReportGrid.Children.Add(columnsReport);
        }

        private void btnAssignColumnsReport_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            UserAssigningColumnsReport userAssigningColumnsReport = new UserAssigningColumnsReport();
            userReportGrid.Children.Add(userAssigningColumnsReport);
        }

        /// <summary>
        /// Retitles from the clicked button and then builds the six-entry pendings menu.
        /// </summary>
        private void btnGeneratePendings_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            GetCreatePendingGenerationWindow();
        }
        /// <summary>
        /// Builds the pendings menu and keeps its panel in pendingWp, which
        /// GetGeneratePendingWindow later collapses. Each entry is wired to a handler that hides
        /// the grid recorded below and shows Previous.
        /// </summary>
        private void GetCreatePendingGenerationWindow()
        {
            CustomGrid cntGrid = new CustomGrid();
            pendingWp = new VerticalWrapPanel
            {
                Margin = new Thickness(5),
                HorizontalAlignment = HorizontalAlignment.Center
            };
            CustomButton btnCreate = new CustomButton
            {
                Content = "Pendings Generation"
            };
            // The "Pendings Generation" label opens the screen from btnAssignPendings_Click, not
            // from btnGeneratePendings_Click.
            btnCreate.Click += btnAssignPendings_Click;
            pendingWp.Children.Add(btnCreate);
            btnCreate.Width = 200;
            btnCreate.Height = 40;

            CustomButton btnGenerate = new CustomButton
            {
                Content = "Pendings Generation Report"
            };
            btnGenerate.Click += btnAssignPendingsReport_Click;
            btnGenerate.Width = 200;
            btnGenerate.Height = 40;
            pendingWp.Children.Add(btnGenerate);

            CustomButton btnPendingsSetOff = new CustomButton
            {
                Content = "Pendings Setoff"
            };
            btnPendingsSetOff.Click += btnPendingSetoff_Click;
            btnPendingsSetOff.Width = 200;
            btnPendingsSetOff.Height = 40;
            pendingWp.Children.Add(btnPendingsSetOff);

            CustomButton btnPendingsSetOffReport = new CustomButton
            {
                Content = "Pendings Setoff Report"
            };
            btnPendingsSetOffReport.Click += btnPendingSetoffReport_Click;
            btnPendingsSetOffReport.Width = 200;
            btnPendingsSetOffReport.Height = 40;
            pendingWp.Children.Add(btnPendingsSetOffReport);

            CustomButton btnFinancialPosting = new CustomButton
            {
                Content = "Generate Financial Postings"
            };
            btnFinancialPosting.Click += btnGenerateFinancialPosting_Click;
            btnFinancialPosting.Width = 200;
            btnFinancialPosting.Height = 40;
            pendingWp.Children.Add(btnFinancialPosting);

            CustomButton btnInventoryPosting = new CustomButton
            {
                Content = "Generate Inventory Postings"
            };
            btnInventoryPosting.Click += btnGenerateInventoryPosting_Click;
            btnInventoryPosting.Width = 200;
            btnInventoryPosting.Height = 40;
            pendingWp.Children.Add(btnInventoryPosting);

            cntGrid.Children.Add(pendingWp);
            // The grid, not pendingWp, becomes previousElement. Previous therefore restores the
            // whole menu container.
            previousElement = cntGrid;
            userReportGrid.Children.Add(cntGrid);
        }

        /// <summary>
        /// Menu entry that opens GenerateInventoryPostingsUC, following the same hide,
        /// show-Previous and record sequence as the other entries.
        /// </summary>
        private void btnGenerateInventoryPosting_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            GenerateInventoryPostingsUC generateInventoryPostingsUC = new GenerateInventoryPostingsUC();
            currentElement = generateInventoryPostingsUC;
            userReportGrid.Children.Add(generateInventoryPostingsUC);
        }

        private void btnGenerateFinancialPosting_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            GenerateFinancialPostingsUC generateFinancialPostingsUC = new GenerateFinancialPostingsUC();
            currentElement = generateFinancialPostingsUC;
            userReportGrid.Children.Add(generateFinancialPostingsUC);
        }

        private void btnPendingSetoffReport_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            // The constructor argument 0 is passed as given. Its meaning lies in
            // CustomPendingSetoffReportUC.
            CustomPendingSetoffReportUC customPendingSetoffReportUC = new CustomPendingSetoffReportUC(0);
            currentElement = customPendingSetoffReportUC;
            userReportGrid.Children.Add(customPendingSetoffReportUC);
        }

        private void btnPendingSetoff_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            CustomPendingSetoffUC customPendingSetoff = new CustomPendingSetoffUC();
            currentElement = customPendingSetoff;
            userReportGrid.Children.Add(customPendingSetoff);
        }

        private void btnAssignPendingsReport_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            // The 0 argument is passed to AssignPendingGenerationReport unchanged, as with the
            // setoff report above.
            AssignPendingGenerationReport assignPendingGenerationReport = new AssignPendingGenerationReport(0);
            currentElement = assignPendingGenerationReport;
            userReportGrid.Children.Add(assignPendingGenerationReport);
        }

        private void btnGeneratePendings_Click1(object sender, RoutedEventArgs e)
        {
            GetGeneratePendingWindow(sender);
        }
        /// <summary>
        /// Hides only pendingWp rather than previousElement, and does not set currentElement or
        /// show Previous. Returning from GeneratePendingsMst therefore depends on Back.
        /// </summary>
        private void GetGeneratePendingWindow(object sender)
        {
            BackButtonProcess(sender);
            // Requires GetCreatePendingGenerationWindow to have run first. Until then pendingWp is
            // null and this line throws a NullReferenceException.
            pendingWp.Visibility = Visibility.Collapsed;
            GeneratePendingsMst generatePendings = new GeneratePendingsMst();
            userReportGrid.Children.Add(generatePendings);
        }

        /// <summary>
        /// Target of the "Pendings Generation" menu entry. It follows the standard menu-entry
        /// sequence with AssigningPendingGenerationUC.
        /// </summary>
        private void btnAssignPendings_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            AssigningPendingGenerationUC assigningPendingGenerationUC = new AssigningPendingGenerationUC();
            currentElement = assigningPendingGenerationUC;
            userReportGrid.Children.Add(assigningPendingGenerationUC);
        }

        /// <summary>
        /// This handler and the two after it open their tool screens directly, without Previous
        /// tracking.
        /// </summary>
        private void btnFusilToolMst_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            FusilToolsMstUC fusilToolsMst = new FusilToolsMstUC();
            userReportGrid.Children.Add(fusilToolsMst);
        }

        private void btnExtensionView_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            FusilExtViewUC extWindow = new FusilExtViewUC();
            userReportGrid.Children.Add(extWindow);
        }

        private void btnButtonAction_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            FusilButtonActionUC buttonAction = new FusilButtonActionUC();
            userReportGrid.Children.Add(buttonAction);
        }

        /// <summary>
        /// Retitles, then builds the three-entry menu for inbound and dependency columns.
        /// </summary>
        private void btnOtherFunctionality_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            GetInBoundFunctionalityWindow();
        }
        /// <summary>
        /// Overwrites wp, so after this runs, wp no longer refers to the Create/Report menu panel
        /// even if that grid is still in userReportGrid.
        /// </summary>
        private void GetInBoundFunctionalityWindow()
        {
            CustomGrid cntGrid = new CustomGrid();
            wp = new VerticalWrapPanel
            {
                HorizontalAlignment = HorizontalAlignment.Center
            };
            CustomButton btnInbound = new CustomButton
            {
                Content = "Assign Inbound Column"
            };
            btnInbound.Click += btnAssignInboundColumn_Click;
            wp.Children.Add(btnInbound);
            wp.Margin = new Thickness(5, 10, 5, 5);
            btnInbound.Height = 50;
            btnInbound.Width = 200;

            CustomButton btnDependency = new CustomButton
            {
                Content = "Dependency Column"
            };
            btnDependency.Click += btnDependencyColumn_Click;
            wp.Children.Add(btnDependency);
            btnDependency.Height = 50;
            btnDependency.Width = 200;

            CustomButton btnAssign = new CustomButton
            {
                Content = "Assign Dependency Column"
            };
            btnAssign.Click += btnAssignDependencyColumn_Click;
            wp.Children.Add(btnAssign);
            wp.Margin = new Thickness(5, 10, 5, 5);
            btnAssign.Height = 50;
            btnAssign.Width = 200;

            cntGrid.Children.Add(wp);
            // The assignment replaces any earlier menu grid as the target of Previous.
            previousElement = cntGrid;
            userReportGrid.Children.Add(cntGrid);
        }

        /// <summary>
        /// Menu entry from the inbound menu, following the standard sequence with
        /// FusilDependencyColumn.
        /// </summary>
        private void btnDependencyColumn_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            FusilDependencyColumn fusilDependencyColumn = new FusilDependencyColumn();
            currentElement = fusilDependencyColumn;
            userReportGrid.Children.Add(fusilDependencyColumn);
        }

        /// <summary>
        /// Menu entry from the inbound menu, following the standard sequence with
        /// FusilAssignDependencyColumnUC.
        /// </summary>
        private void btnAssignDependencyColumn_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            FusilAssignDependencyColumnUC fusilAssignDependency = new FusilAssignDependencyColumnUC();
            currentElement = fusilAssignDependency;
            userReportGrid.Children.Add(fusilAssignDependency);
        }

        /// <summary>
        /// Menu entry from the inbound menu, following the standard sequence with
        /// AssignInboundColumnUC.
        /// </summary>
        private void btnAssignInboundColumn_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            AssignInboundColumnUC assignInboundColumn = new AssignInboundColumnUC();
            currentElement = assignInboundColumn;
            userReportGrid.Children.Add(assignInboundColumn);
        }

        /// <summary>
        /// This handler and the three after it open their screens directly, without Previous
        /// tracking.
        /// </summary>
        private void btnNewTransactionGerneration_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            FusilNewTransactionGenerationUC newTransGeneration = new FusilNewTransactionGenerationUC();
            userReportGrid.Children.Add(newTransGeneration);
        }

        private void btnSubMenuCreation_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            FusilSubMenuCreationUC newSubMenuCreation = new FusilSubMenuCreationUC();
            userReportGrid.Children.Add(newSubMenuCreation);
        }

        private void btnMenuMove_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            FusilSubMenuMoveUC frmMenuMove = new FusilSubMenuMoveUC();
            userReportGrid.Children.Add(frmMenuMove);
        }

        private void btnTransactionToReport_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            FusilTransactionToReportUC frmTransactionToReport = new FusilTransactionToReportUC();
            userReportGrid.Children.Add(frmTransactionToReport);
        }
        #endregion

        /// <summary>
        /// Steps back one level, from the current screen to its menu. It only toggles visibility,
        /// so the screen instance stays in userReportGrid in a collapsed state and the title keeps
        /// the entry's label.
        /// </summary>
        private void btnLastBack_Click(object sender, RoutedEventArgs e)
        {
            // Both references must be set. Before any menu entry has been clicked, currentElement
            // is null and the click does nothing.
            if (previousElement != null && currentElement != null)
            {
                // Example: after "Pendings Setoff" is clicked from the pendings menu, this hides
                // the CustomPendingSetoffUC and re-shows the menu grid. Clicking the entry again
                // appends a second instance, so userReportGrid holds the grid and two setoff
                // controls.
                currentElement.Visibility = Visibility.Collapsed;
                previousElement.Visibility = Visibility.Visible;
                btnLastBack.Visibility = Visibility.Collapsed;
            }
        }

        #region Pending Setoff
        /// <summary>
        /// Retitles, then builds the four-entry pending-setoff menu.
        /// </summary>
        private void btnGeneratePendingsSetoff_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            GetPendingSetoffWindow();
        }

        /// <summary>
        /// Uses a local panel instead of wp or pendingWp, so only the grid, through
        /// previousElement, stays reachable after this returns.
        /// </summary>
        private void GetPendingSetoffWindow()
        {
            CustomGrid cntGrid = new CustomGrid();
            VerticalWrapPanel wpPendingSettof = new VerticalWrapPanel
            {
                HorizontalAlignment = HorizontalAlignment.Center
            };

            CustomButton btnPendingGettingQuery = new CustomButton
            {
                Content = "Create Pending Getting Query"
            };
            btnPendingGettingQuery.Height = 45;
            btnPendingGettingQuery.Width = 250;
            btnPendingGettingQuery.Click += btnPendingGettingQuery_Click;
            wpPendingSettof.Children.Add(btnPendingGettingQuery);

            CustomButton btnPendingFillingQuery = new CustomButton
            {
                Content = "Create Pending Filling Query"
            };
            btnPendingFillingQuery.Click += btnPendingFillingQuery_Click;
            btnPendingFillingQuery.Height = 45;
            btnPendingFillingQuery.Width = 250;
            wpPendingSettof.Children.Add(btnPendingFillingQuery);

            CustomButton btnPendingPostingQuery = new CustomButton
            {
                Content = "Create Pending Setoff Postings"
            };
            btnPendingPostingQuery.Click += btnPendingSetoffPostings_Click;
            btnPendingPostingQuery.Height = 45;
            btnPendingPostingQuery.Width = 250;
            wpPendingSettof.Children.Add(btnPendingPostingQuery);

            CustomButton btnCreatePendingSettof = new CustomButton
            {
                Content = "Pending Setoff"
            };
            btnCreatePendingSettof.Click += btncreatePendingSetoff_Click;
            btnCreatePendingSettof.Height = 45;
            btnCreatePendingSettof.Width = 250;
            wpPendingSettof.Children.Add(btnCreatePendingSettof);

            wpPendingSettof.Margin = new Thickness(5, 10, 5, 5);
            cntGrid.Children.Add(wpPendingSettof);
            // This assignment makes the four entries below collapse this grid and lets Previous
            // restore it.
            previousElement = cntGrid;
            userReportGrid.Children.Add(cntGrid);
        }

        /// <summary>
        /// Menu entry that opens FusilPendingSettoffNewUC, using the standard hide, show-Previous
        /// and record sequence.
        /// </summary>
        private void btncreatePendingSetoff_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            FusilPendingSettoffNewUC pendingSetoffNewUC = new FusilPendingSettoffNewUC();
            currentElement = pendingSetoffNewUC;
            userReportGrid.Children.Add(pendingSetoffNewUC);
        }

        /// <summary>
        /// Menu entry that opens FusilPendingSetoffPostingsUC, using the standard sequence.
        /// </summary>
        private void btnPendingSetoffPostings_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            FusilPendingSetoffPostingsUC pendingSetoffPostingsUC = new FusilPendingSetoffPostingsUC();
            currentElement = pendingSetoffPostingsUC;
            userReportGrid.Children.Add(pendingSetoffPostingsUC);
        }

        /// <summary>
        /// Menu entry that opens FusilPendingsFillingQueryUC, using the standard sequence.
        /// </summary>
        private void btnPendingFillingQuery_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            FusilPendingsFillingQueryUC pendingsFillingQueryUC = new FusilPendingsFillingQueryUC();
            currentElement = pendingsFillingQueryUC;
            userReportGrid.Children.Add(pendingsFillingQueryUC);
        }

        /// <summary>
        /// Menu entry that opens FusilPendingsGettingQueryUC, using the standard sequence.
        /// </summary>
        private void btnPendingGettingQuery_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            FusilPendingsGettingQueryUC pendingsGettingQueryUC = new FusilPendingsGettingQueryUC();
            currentElement = pendingsGettingQueryUC;
            userReportGrid.Children.Add(pendingsGettingQueryUC);
        }
        #endregion

        /// <summary>
        /// Retitles, then builds the four-entry button-action menu.
        /// </summary>
        private void btnFusilButtonAction_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            GetFusilButtonActionsWindow();
        }
        /// <summary>
        /// Same layout as the pending-setoff menu, with a local panel and 45 by 250 buttons. Its
        /// grid becomes previousElement.
        /// </summary>
        private void GetFusilButtonActionsWindow()
        {
            CustomGrid cntGrid = new CustomGrid();
            VerticalWrapPanel wpBA = new VerticalWrapPanel
            {
                HorizontalAlignment = HorizontalAlignment.Center
            };

            CustomButton btnCreate = new CustomButton
            {
                Content = "Create Button"
            };
            btnCreate.Height = 45;
            btnCreate.Width = 250;
            btnCreate.Click += btncreateButton_Click;
            wpBA.Children.Add(btnCreate);

            CustomButton btnButtonFillingQuery = new CustomButton
            {
                Content = "Create Button Filling Query"
            };
            btnButtonFillingQuery.Click += btnButtonFillingQuery_Click;
            btnButtonFillingQuery.Height = 45;
            btnButtonFillingQuery.Width = 250;
            wpBA.Children.Add(btnButtonFillingQuery);

            CustomButton btnActionGetting = new CustomButton
            {
                Content = "Button Action"
            };
            btnActionGetting.Click += btnButtonActionData_Click;
            btnActionGetting.Height = 45;
            btnActionGetting.Width = 250;
            wpBA.Children.Add(btnActionGetting);

            CustomButton btnActionFilling = new CustomButton
            {
                Content = "Assign Button Action"
            };
            btnActionFilling.Click += btnAssstingButtonAction_Click;
            btnActionFilling.Height = 45;
            btnActionFilling.Width = 250;
            wpBA.Children.Add(btnActionFilling);

            wpBA.Margin = new Thickness(5, 10, 5, 5);
            cntGrid.Children.Add(wpBA);
            previousElement = cntGrid;
            userReportGrid.Children.Add(cntGrid);
        }

        /// <summary>
        /// Menu entry that opens FusilButtonActionMstCreationUC, using the standard sequence.
        /// </summary>
        private void btncreateButton_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            FusilButtonActionMstCreationUC btnActionMstCreation = new FusilButtonActionMstCreationUC();
            currentElement = btnActionMstCreation;
            userReportGrid.Children.Add(btnActionMstCreation);
        }

        /// <summary>
        /// Menu entry that opens FusilAssignButtonActionDataUC, using the standard sequence.
        /// </summary>
        private void btnAssstingButtonAction_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            FusilAssignButtonActionDataUC assignBAData = new FusilAssignButtonActionDataUC();
            currentElement = assignBAData;
            userReportGrid.Children.Add(assignBAData);
        }

        private void btnButtonActionData_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            // FusilButtonActionDataUC is shared with btnBAFillingQuery_Click. The enum value,
            // converted to an int, is the only difference: this path passes ButtonActionNames.
            FusilButtonActionDataUC btnActionData = new FusilButtonActionDataUC(Convert.ToInt32(FToolMstTypes.ButtonActionNames));
            currentElement = btnActionData;
            userReportGrid.Children.Add(btnActionData);
        }

        /// <summary>
        /// Menu entry that opens FusilButtonFillingQueryUC, using the standard sequence.
        /// </summary>
        private void btnButtonFillingQuery_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            FusilButtonFillingQueryUC btnFilling = new FusilButtonFillingQueryUC();
            currentElement = btnFilling;
            userReportGrid.Children.Add(btnFilling);
        }

        /// <summary>
        /// Records currentElement and collapses the last menu grid, but leaves btnLastBack's
        /// visibility as it was. Previous appears only if an earlier menu entry had already shown
        /// it.
        /// </summary>
        private void btnAssignTablePostings_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            FusilAssignTablePostingsUC assignPostinguc = new FusilAssignTablePostingsUC();
            currentElement = assignPostinguc;
            userReportGrid.Children.Add(assignPostinguc);
        }

        /// <summary>
        /// Retitles, then builds the four-entry popup-button menu.
        /// </summary>
        private void btnPopupButtonAction_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            GetFusilPopUpButtonActionsWindow();
        }

        /// <summary>
        /// Builds the popup menu in the same way as GetFusilButtonActionsWindow. Its grid becomes
        /// the new previousElement.
        /// </summary>
        private void GetFusilPopUpButtonActionsWindow()
        {
            CustomGrid cntGrid = new CustomGrid();
            VerticalWrapPanel wpPA = new VerticalWrapPanel
            {
                HorizontalAlignment = HorizontalAlignment.Center
            };

            CustomButton btnCreate = new CustomButton
            {
                Content = "Create Popup Button"
            };
            btnCreate.Height = 45;
            btnCreate.Width = 250;
            btnCreate.Click += btnCreatePopupButton_Click;
            wpPA.Children.Add(btnCreate);

            CustomButton btnPopUpFilling = new CustomButton
            {
                Content = "Popup Window"
            };
            btnPopUpFilling.Click += btnpopupWindow_Click;
            btnPopUpFilling.Height = 45;
            btnPopUpFilling.Width = 250;
            wpPA.Children.Add(btnPopUpFilling);

            CustomButton btnButtonFillingQuery = new CustomButton
            {
                Content = "Create Popup Filling Query"
            };
            btnButtonFillingQuery.Click += btnBAFillingQuery_Click;
            btnButtonFillingQuery.Height = 45;
            btnButtonFillingQuery.Width = 250;
            wpPA.Children.Add(btnButtonFillingQuery);

            CustomButton btnActionFilling = new CustomButton
            {
                Content = "Assign Popup Button"
            };
            btnActionFilling.Click += btnAssignButtonPopup_Click;
            btnActionFilling.Height = 45;
            btnActionFilling.Width = 250;
            wpPA.Children.Add(btnActionFilling);

            wpPA.Margin = new Thickness(5, 10, 5, 5);
            cntGrid.Children.Add(wpPA);
            previousElement = cntGrid;
            userReportGrid.Children.Add(cntGrid);
        }

        /// <summary>
        /// Opened by the "Create Popup Filling Query" entry, it reuses FusilButtonActionDataUC with
        /// PopupButtonNames instead of ButtonActionNames.
        /// </summary>
        private void btnBAFillingQuery_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            FusilButtonActionDataUC btnActionData = new FusilButtonActionDataUC(Convert.ToInt32(FToolMstTypes.PopupButtonNames));
            currentElement = btnActionData;
            userReportGrid.Children.Add(btnActionData);
        }

        /// <summary>
        /// Menu entry that opens FusilPopupButtonCreationUC, using the standard sequence.
        /// </summary>
        private void btnCreatePopupButton_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            FusilPopupButtonCreationUC popupButtonCreationUC = new FusilPopupButtonCreationUC();
            currentElement = popupButtonCreationUC;
            userReportGrid.Children.Add(popupButtonCreationUC);
        }

        /// <summary>
        /// Menu entry that opens FusilPopupButtonActionUC, using the standard sequence.
        /// </summary>
        private void btnpopupWindow_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            FusilPopupButtonActionUC popupButtonActionUC = new FusilPopupButtonActionUC();
            currentElement = popupButtonActionUC;
            userReportGrid.Children.Add(popupButtonActionUC);
        }

        /// <summary>
        /// Menu entry that opens FusilAssignButtonPopupDataUC, using the standard sequence.
        /// </summary>
        private void btnAssignButtonPopup_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Visible;
            FusilAssignButtonPopupDataUC assignButtonPopupDataUC = new FusilAssignButtonPopupDataUC();
            currentElement = assignButtonPopupDataUC;
            userReportGrid.Children.Add(assignButtonPopupDataUC);
        }

        /// <summary>
        /// Records currentElement but keeps Previous hidden, since it is opened from the top menu;
        /// Back is the only way out of this screen.
        /// </summary>
        private void btnFusilBA_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            // If a menu grid from an earlier visit is still present, it is hidden here so that it
            // does not show alongside the new screen. If Back has already cleared it, the collapse
            // has no visible effect.
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Collapsed;
            FusilBAUC fusilBAUC = new FusilBAUC();
            currentElement = fusilBAUC;
            userReportGrid.Children.Add(fusilBAUC);
        }

        /// <summary>
        /// Same pattern as btnFusilBA_Click: the screen is recorded in currentElement, but Previous
        /// is forced hidden.
        /// </summary>
        private void btnMobileReportGeneration_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Collapsed;
            Tools.MobileReportGenerationUC mobileReportGenerationUC = new Tools.MobileReportGenerationUC();
            currentElement = mobileReportGenerationUC;
            userReportGrid.Children.Add(mobileReportGenerationUC);
        }

        /// <summary>
        /// Same pattern as btnFusilBA_Click, with FusilQueriesUC.
        /// </summary>
        private void btnFusilQueries_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Collapsed;
            FusilQueriesUC fusilQueriesUC = new FusilQueriesUC();
            currentElement = fusilQueriesUC;
            userReportGrid.Children.Add(fusilQueriesUC);
        }

        /// <summary>
        /// Same pattern as btnFusilBA_Click, with FCreateTableUC.
        /// </summary>
        private void btnCreateTable_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Collapsed;
            FCreateTableUC fCreateTableUC = new FCreateTableUC();
            currentElement = fCreateTableUC;
            userReportGrid.Children.Add(fCreateTableUC);
        }

        /// <summary>
        /// Same pattern as btnFusilBA_Click, with FusilTransHistoryUC.
        /// </summary>
        private void btnHistory_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            if (previousElement != null)
                previousElement.Visibility = Visibility.Collapsed;
            btnLastBack.Visibility = Visibility.Collapsed;
            FusilTransHistoryUC fusilTransHistoryUC = new FusilTransHistoryUC();
            currentElement = fusilTransHistoryUC;
            userReportGrid.Children.Add(fusilTransHistoryUC);
        }

        /// <summary>
        /// Direct-open handler without Previous tracking. Back is the only way out.
        /// </summary>
        private void btnCreateProcedure_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            CreateProcedureUC CreateProcedure = new CreateProcedureUC();
            userReportGrid.Children.Add(CreateProcedure);
        }

        /// <summary>
        /// Direct-open handler like btnCreateProcedure_Click. It leaves previousElement,
        /// currentElement and btnLastBack untouched.
        /// </summary>
        private void CreateReportOption_Click(object sender, RoutedEventArgs e)
        {
            BackButtonProcess(sender);
            ReportOptionCreationUC transOption = new ReportOptionCreationUC();
            userReportGrid.Children.Add(transOption);
        }
    }
}
