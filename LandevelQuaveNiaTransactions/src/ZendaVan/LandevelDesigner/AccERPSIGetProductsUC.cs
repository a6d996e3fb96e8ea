/*
 * Opens a modal product-group picker. The constructor builds its grid layout with
 * SIGetProductsDesign and fills the body with one row per item-group master. It then blocks in
 * ShowDialog until the window closes. Masters come either from a helper call or from the session's
 * cached master list, depending on the login mode. Row edits are tagged with the parent row's Id,
 * and the Delete context menu removes rows.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.Helpers;
using TalleTor.Constants;
using System.Collections.Generic;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.Helpers;
using System.Linq;

namespace ZendaVan.LandevelDesigner
{
    public class AccERPSIGetProductsUC : LandevelBaseTrans
    {
        private LandevelTransDesigner _dh;
        private CustomGrid mainGrid;
        public CustomWindow cwin;
        private FTransDynamicData _rowData;
        public CustomGrid mainGridPanel;

        public AccERPSIGetProductsUC(FTransDynamicData rowData, List<ReportSelectionCommonMstData> defaultgroupvaluesList)
        {
            _rowData = rowData;
            _dh = new LandevelTransDesigner(this);
            mainGrid = new CustomGrid();
			var gfd = new SIGetProductsDesign(this);
			// _configData is inherited from LandevelBaseTrans. It holds the single Get Products
			// body grid.
			_configData = gfd.GetProductsColumns();

			// Later design steps get an empty list rather than null.
			if (_configData.screenFunctionalityList == null)
				_configData.screenFunctionalityList = new List<ScreenLevelFunctionalityData>();

            // The grid is laid out from _configData before GetAllProductsData writes rows into
            // that same configuration.
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
			GetAllProductsData(defaultgroupvaluesList);

            cwin = new CustomWindow(mainGrid, "OK", "Close", "Products");
            cwin.Height = 500;
            cwin.Width = 500;
            // ShowDialog blocks, so the constructor returns only after the window has closed.
            cwin.ShowDialog();

        }
        private  void GetAllProductsData(List<ReportSelectionCommonMstData> defaultgroupvaluesList)
		{
			
			var defaultGroupIdLsit = new List<int>();
			// A one-entry type list that asks the helper for item groups.
			defaultGroupIdLsit.Add(Convert.ToInt32(MstTypeId.ITEM_GROUPS__));
			
			var allItemGroupsList = new List<CommonMstData>();
			if (defaultgroupvaluesList != null && defaultgroupvaluesList.Count() > 0)
			{
				var parentIdList = new List<Int64>();
				// The Ids of the selected groups become the parent ids to match.
				parentIdList = defaultgroupvaluesList.Select(x => x.Id).ToList();
				
				object objParentIdList = parentIdList;
			       	// When LoginMstGetting is "22", "33" or "55", masters are read from the
			       	// in-memory session list instead of through ListHelper.
			       	if (LoginUserSession.LoginMstGetting != "22" && LoginUserSession.LoginMstGetting != "33" && LoginUserSession.LoginMstGetting != "55")
			       	{
						allItemGroupsList = new ListHelper().GetAllCommonMasterListByParentIdInCommonMstDataFormat(defaultGroupIdLsit,
						                                                                                           MasterType.BIN_FILE_BY_PARENT_MASTER_IDS, "%",
						                                                                                           objParentIdList);
			       	}
			        else
			        	allItemGroupsList = LoginUserSession.LoginSessionMstList.Where(x => defaultgroupvaluesList.Any(y => y.Id == x.ParentId)).ToList();
			}
			else
			{
				// With no selection, the helper path loads the top 50 item groups; the session
				// path takes every cached master of the item-group type.
				if (LoginUserSession.LoginMstGetting != "22" && LoginUserSession.LoginMstGetting != "33" && LoginUserSession.LoginMstGetting != "55")
					allItemGroupsList = new ListHelper().GetTop50MastersFromDataBase(MstTypeId.ITEM_GROUPS__, MasterType.BIN_FILE);
				else
					allItemGroupsList = LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.ITEM_GROUPS__))).ToList();
			}			
			// The grid is looked up by the same BFDGrid_Main address that SIGetProductsDesign
			// assigned.
			var bfd = _fdh.GetBFD(FTabs.BFDGrid_Main.ToString(), _configData);

			for (var i = 0; i < allItemGroupsList.Count; i++)
			{
				// Each row starts from the body's default column dictionary. For example, 3 groups
				// produce 3 rows.
				var iRow = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(bfd.dgBody._bodyDict));
				// CMD holds the whole master object, and Check starts at 0.
				iRow.AssignKeyValue(FColumnNames.CMD.ToString(), allItemGroupsList[i]);
				iRow.AssignKeyValue(FColumnNames.Check.ToString(), 0);
				bfd.dgBody._bodyDataSource.Add(iRow);
			}
			
		}
        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);

        }

        private void Design()
        {
			_dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
		}

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // OKCLickValidation always returns true, so every OK click sets OKClicked and closes.
            if (OKCLickValidation())
            {
                cwin.OKClicked = true;
                cwin.Close();
            }
        }

        private bool OKCLickValidation()
        {
            return true;
        }

       

		/// <summary>
		/// Copies non-empty body grids from a saved configuration into the grids with matching
		/// addresses. Empty grids are skipped.
		/// </summary>
		private void GetExistingData(FTransFeaturesData existConfigData)
		{
			if (existConfigData.BfdList.Count() > 0)
			{
				for (var i = 0; i < existConfigData.BfdList.Count(); i++)
				{
					if (existConfigData.BfdList[i].dgBody._bodyDataSource.Count() > 0)
					{
						var bfd = _fdh.GetBFD(existConfigData.BfdList[i].address, _configData);
						// The rows go into a new collection, so adding or removing rows here
						// leaves existConfigData's list unchanged.
						bfd.dgBody._bodyDataSource = new ObservableCollection<FTransDynamicData>(existConfigData.BfdList[i].dgBody._bodyDataSource);
						bfd.dgBody.ItemsSource = bfd.dgBody._bodyDataSource;
						// Summary values are recomputed for the loaded rows.
						bfd.dgBody.UpdateSummaryData(bfd);
					}
				}
			}
		}

        public override  FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd)
		{
			var iRow = _dh.RowEditEndingProcess(dg, e, bfd);
			// Rows returned by the edit process get FParentRowId set to the Id of the row this
			// picker was opened for. A null result is passed back untouched.
			if (iRow != null) iRow.AssignKeyValue(FColumnNames.FParentRowId.ToString(), _rowData.GetCMDTValue(FColumnNames.Id.ToString()));
			return iRow;
		}

        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
              	var mi = sender as CustomMenuItem;

				if (mi != null)
				{
					if (mi.Header.Equals("Delete"))
					{
				   		// Only a menu item whose header is "Delete" reaches the row-delete
				   		// process. Every other sender yields null.
				   		return _dh.RowDeleteProcess(mi, _configData, this);
					}
				}
            }
            return null;
        }

    }
}
