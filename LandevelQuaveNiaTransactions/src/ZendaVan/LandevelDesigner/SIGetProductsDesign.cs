/*
 * Produces the grid configuration used by the product-group picker: one Get Products body grid at
 * the BFDGrid_Main address, with Product and Qty columns. A Delete context menu is added only when
 * the constructor receives an IFContextMenu.
 */
using System.Collections.Generic;
using System.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.LandevelDesigner;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
	public struct SIGetProductsDesign
	{
		private IFContextMenu _iContextMenu;
		public SIGetProductsDesign(object iContextMenu)
		{
			// The "as" cast yields null for any other object, and then no context menu is built.
			_iContextMenu = iContextMenu as IFContextMenu;
		}

		public FTransFeaturesData GetProductsColumns()
		{
			var fData = new FTransFeaturesData(0);
			fData.DefaultVS = "SI";

			#region Items Group Body

			var bfdItemsGroup = new BFD(0);
			bfdItemsGroup.TabName = "Get Products";
            var currGrid = FTabs.BFDGrid_Main.ToString();
			bfdItemsGroup.address = currGrid;
			// The grid shows a footer and is created without an empty default row.
			bfdItemsGroup.RequiredFooter = 1;
			bfdItemsGroup.DontRequiredDefaultRow = 1;
			if (_iContextMenu != null)
			{
				var contextMenuItem_Delete = new CustomMenuItem(_iContextMenu, "Delete");
				contextMenuItem_Delete.address = bfdItemsGroup.address;
				bfdItemsGroup._menuItemsList = new CustomMenuItem[1];
				bfdItemsGroup._menuItemsList[0] = contextMenuItem_Delete;
			}
			// Each column's position is the list count before adding, so Product gets 0 and Qty
			// gets 1.
			bfdItemsGroup.bodyColsList.Add(new GetProduct(bfdItemsGroup.bodyColsList.Count(), bfdItemsGroup.address).colData);
			bfdItemsGroup.bodyColsList.Add(new GetQty(bfdItemsGroup.bodyColsList.Count, bfdItemsGroup.address).colData);
			fData.BfdList.Add(bfdItemsGroup);

			#endregion

			return fData;
		}



		/// <summary>
		/// Both branches are empty, so this returns an empty list whatever configData holds.
		/// </summary>
		internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
		{
			var sList = new List<ScreenLevelFunctionalityData>();

			if (configData.HfdList.Count() > 0)
			{
				
			}

			if (configData.BfdList.Count > 0)
			{
			}
			return sList;
		}
	}
}
