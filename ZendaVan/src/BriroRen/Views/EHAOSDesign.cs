/*
 * Builds the fixed column layout for a transaction screen and returns it as one TransFeaturesData
 * object. GetSystemDefinedColumns fills three header groups and one body tab with
 * TransColumnPropertiesData entries, then attaches them to the result. Each column's Position is
 * one more than the number of columns already in its list, so the order of the Add calls sets the
 * column order. Each column's Address copies its group's address, which ties the column to that
 * group. The menu item given to the constructor is the only state the class keeps, and it only
 * decides whether the body tab gets a Delete entry.
 */
#region Reference

using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FColumnNames = ZendaVan.BriroRen.Helpers.FColumnNames;
using FTables = ZendaVan.BriroRen.Helpers.FTables;
using FTabs = ZendaVan.BriroRen.Helpers.FTabs;
using FTableColumns = ZendaVan.BriroRen.Helpers.FTableColumns;

#endregion Reference

namespace ZendaVan.BriroRen.Views
{
	/// <summary>
	/// Each call to GetSystemDefinedColumns builds a new layout, so callers never share one result
	/// object.
	/// </summary>
	public class EHAOSDesign
	{
		#region Variables

		/// <summary>
		/// Stays null when the parameterless constructor is used.
		/// </summary>
		private IMenuItem _iMenuItem;

		#endregion Variables

		#region Constructor

		/// <summary>
		/// Keeps the menu item so that the body tab built later gets a Delete entry bound to it.
		/// </summary>
		public EHAOSDesign (IMenuItem iMenuItem)
		{
			_iMenuItem = iMenuItem;
		}

		/// <summary>
		/// Leaves _iMenuItem null, so layouts built from this instance have no menu items in the
		/// body tab.
		/// </summary>
		public EHAOSDesign ()
		{ }

		#endregion Constructor

		#region Functions

		/// <summary>
		/// Builds the header groups first, then the body tab. The header groups go into
		/// TransHeaderColsList in a fixed order: sdc, then sh, then th.
		/// </summary>
		public TransFeaturesData GetSystemDefinedColumns ()
		{
			var dataObj = new TransFeaturesData (null) { DefaultVS = "OS" };

			#region System Defined Header Columns

			// sdc sits at address H0 with a MaxHeaderHeight of 25 and holds one hidden column.
			// Because its list is empty at this point, that column gets Position 1.
			var sdc = new TransHeaderFeaturesData (null) { MaxHeaderHeight = 25, address = FTabs.H0.ToString () };
			// Inclusive is stored on DALDEFENHeader but never shown. It still goes into the layout so
			// that the value is saved with the header.
			sdc.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Inclusive.ToString (), ToolTip = "Inclusive", DataType = FDataTypes.TinyInt.ToString (), TableName = FTables.DALDEFENHeader.ToString (), TableColumnName = FTableColumns.Inclusive.ToString (), IsHidden = true, Address = sdc.address, Position = sdc.headerColsList.Count () + 1 });

			#endregion System Defined Header Columns

			#region Sales Header

			// sh is the main header group at H1, with GridLength 60 and one column definition. Its
			// thirteen columns run from AsAtDate at Position 1 to Remarks at Position 13.
			var sh = new TransHeaderFeaturesData (null)
			{
				MaxHeaderHeight = 300,
				GridLength = 60,
				GBName = "Header",
				ColumnDefinitions = 1,
				address = FTabs.H1.ToString ()
			};

			// AsAtDate is required but has no TableName or TableColumnName. Date, below it, names
			// the Date column of FHeader.
			sh.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.AsAtDate.ToString (), DataType = FDataTypes.DateTime.ToString (), IsRequired = true, Position = sh.headerColsList.Count () + 1, Address = sh.address });
			sh.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Date.ToString (), DataType = FDataTypes.DateTime.ToString (), IsRequired = true, TableName = FTables.FHeader.ToString (), TableColumnName = FTableColumns.Date.ToString (), Position = sh.headerColsList.Count () + 1, Address = sh.address });
			// Branch, Location and StorageBin are required SmallSelectors whose MstTypeGroup Id
			// comes from MstTypeGroups. Branch maps to FHeader, while Location and StorageBin map
			// to DALDEFENHeader.
			sh.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Branch.ToString (), DataType = FDataTypes.SmallSelector.ToString (), IsRequired = true, MstTypeGroup = new MstType () { Id = Convert.ToInt64 (MstTypeGroups.Branch) }, TableName = FTables.FHeader.ToString (), TableColumnName = FTableColumns.BranchId.ToString (), Position = sh.headerColsList.Count () + 1, Address = sh.address });
			sh.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Location.ToString (), DataType = FDataTypes.SmallSelector.ToString (), IsRequired = true, MstTypeGroup = new MstType () { Id = Convert.ToInt64 (MstTypeGroups.Location) }, TableName = FTables.DALDEFENHeader.ToString (), TableColumnName = FTableColumns.LocationId.ToString (), Position = sh.headerColsList.Count () + 1, Address = sh.address });
			sh.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.StorageBin.ToString (), DataType = FDataTypes.SmallSelector.ToString (), IsRequired = true, MstTypeGroup = new MstType () { Id = Convert.ToInt64 (MstTypeGroups.StorageBin) }, TableName = FTables.DALDEFENHeader.ToString (), TableColumnName = FTableColumns.BinId.ToString (), Position = sh.headerColsList.Count () + 1, Address = sh.address });
			// Party is a hidden Selector, not a SmallSelector. Its Id comes from a cast to long,
			// which gives the same value as Convert.ToInt64 used on the other columns.
			sh.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Party.ToString (), DataType = FDataTypes.Selector.ToString (), MstTypeGroup = new MstType () { Id = (long) MstTypeGroups.Account }, IsHidden = true, TableName = FTables.FHeader.ToString (), TableColumnName = FTableColumns.AccountId.ToString (), Position = sh.headerColsList.Count () + 1, Address = sh.address });
			sh.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.TaxClass.ToString (), DataType = FDataTypes.SmallSelector.ToString (), MstTypeGroup = new MstType () { Id = Convert.ToInt64 (MstTypeGroups.TaxClass) }, Caption = "Tax Class", TableName = FTables.FHeader.ToString (), TableColumnName = FTableColumns.TaxClassId.ToString (), Position = sh.headerColsList.Count () + 1, Address = sh.address });
			sh.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.PriceList.ToString (), DataType = FDataTypes.SmallSelector.ToString (), MstTypeGroup = new MstType () { Id = Convert.ToInt64 (MstTypeGroups.PriceList) }, Caption = "Price List", TableName = FTables.DALDEFENHeader.ToString (), TableColumnName = FTableColumns.PriceListId.ToString (), Position = sh.headerColsList.Count () + 1, Address = sh.address });
			// VoucherType and Executive take their MstTypeGroup Id from MstTypeId rather than
			// MstTypeGroups. Both columns are hidden and map to FHeader.
			sh.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.VoucherType.ToString (), DataType = FDataTypes.SmallSelector.ToString (), MstTypeGroup = new MstType () { Id = Convert.ToInt64 (MstTypeId.VTVoucherSeries) }, IsHidden = true, TableName = FTables.FHeader.ToString (), TableColumnName = FTableColumns.VoucherTypeId.ToString (), Position = sh.headerColsList.Count () + 1, Address = sh.address });
			sh.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Executive.ToString (), DataType = FDataTypes.SmallSelector.ToString (), MstTypeGroup = new MstType () { Id = Convert.ToInt64 (MstTypeId.Executive) }, IsHidden = true, TableName = FTables.FHeader.ToString (), TableColumnName = FTableColumns.ExecutiveId.ToString (), Position = sh.headerColsList.Count () + 1, Address = sh.address });
			// RefBillNo, RefBillDate and Remarks are not required, and each maps to the FHeader
			// column of the same name.
			sh.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.RefBillNo.ToString (), DataType = FDataTypes.NVarChar.ToString (), Caption = "Ref Bill No", TableName = FTables.FHeader.ToString (), TableColumnName = FTableColumns.RefBillNo.ToString (), Position = sh.headerColsList.Count () + 1, Address = sh.address });
			sh.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.RefBillDate.ToString (), DataType = FDataTypes.DateTime.ToString (), Caption = "Ref Bill Date", TableName = FTables.FHeader.ToString (), TableColumnName = FTableColumns.RefBillDate.ToString (), Position = sh.headerColsList.Count () + 1, Address = sh.address });
			sh.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Remarks.ToString (), DataType = FDataTypes.NVarChar.ToString (), TableName = FTables.FHeader.ToString (), TableColumnName = FTableColumns.Remarks.ToString (), Position = sh.headerColsList.Count () + 1, Address = sh.address });

			#endregion Sales Header

			#region Transactions Header

			// th is the product entry group at H3, with GridLength 30, one row definition and
			// RequiredValidation turned off. None of its columns name a table. They run from
			// ProductAlias at Position 1 to Add at Position 6.
			var th = new TransHeaderFeaturesData (null)
			{
				MaxHeaderHeight = 300,
				GridLength = 30,
				RowDefinitions = 1,
				RequiredValidation = false,
				GBName = "Products",
				address = FTabs.H3.ToString ()
			};
			// ProductAlias binds to the Product member and shows its Code. Its Id comes from
			// MstTypeId.ProductNew through Convert.ToInt32, while Product below uses
			// MstTypeGroups.Product.
			th.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.ProductAlias.ToString (), BindingMember = FColumnNames.Product.ToString (), DisplayMemberPath = "Code", DataType = FDataTypes.Selector.ToString (), Caption = "Product Alias", MstTypeGroup = new MstType () { Id = Convert.ToInt32(MstTypeId.ProductNew) }, IsRequired = true, Width = 190, Position = th.headerColsList.Count () + 1, Address = th.address });
			th.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Product.ToString (), DataType = FDataTypes.Selector.ToString (), Caption = "Product", MstTypeGroup = new MstType () { Id = Convert.ToInt32(MstTypeGroups.Product) }, IsRequired = true, Width = 190, Position = th.headerColsList.Count () + 1, Address = th.address });
			// Qty carries a CommonMstData whose Name is the string "1". IsHidden is set to false
			// here and on Rate, while MRP is hidden.
			th.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Qty.ToString (), DataType = FDataTypes.Int.ToString (), CommonMst = new CommonMstData () { Name = "1" }, IsHidden = false, Width = 60, Position = th.headerColsList.Count () + 1, Address = th.address });
			th.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Rate.ToString (), DataType = FDataTypes.Money.ToString (), IsHidden = false, Width = 110, Position = th.headerColsList.Count () + 1, Address = th.address });
			th.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.MRP.ToString (), DataType = FDataTypes.Decimal.ToString (), IsHidden = true, Width = 110, Position = th.headerColsList.Count () + 1, Address = th.address });
			// Add is a button column, not a stored value. Its tooltip matches the DALDEFEN button in
			// the grid.
			th.headerColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Add.ToString (), Caption = "Add", DataType = FDataTypes.Button.ToString (), Width = 80, ToolTip = "Electronic Home Appliances", Position = th.headerColsList.Count () + 1, Address = th.address });

			#endregion Transactions Header

			// The order of these three Add calls fixes the order of the header groups: H0, then
			// H1, then H3.
			dataObj.TransHeaderColsList.Add (sdc);
			dataObj.TransHeaderColsList.Add (sh);
			dataObj.TransHeaderColsList.Add (th);

			#region Transactions Body

			// tb is the single body tab, named "General", at address B1. RequiredFooter and
			// DontRequiredDefaultRow are both set to 1.
			var tb = new TransBodyFeaturesData (null) { TabName = "General", RequiredFooter = 1, address = FTabs.B1.ToString (), DontRequiredDefaultRow = 1 };

			// With no menu item, the tab's menu list stays as the TransBodyFeaturesData
			// constructor left it.
			if (_iMenuItem != null)
			{
				// The Delete entry takes tb.address, which binds it to the B1 tab like the columns
				// below.
				var btnDel = new CustomMenuItem (_iMenuItem, "Delete") { address = tb.address };
				tb._menuItemsList.Add (btnDel);
			}

			// Product is a read-only, required HandlerControl that maps to ProductId in FProducts.
			// It gets Position 1, and the sixteen body columns end with Narration at Position 16.
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Product.ToString (), DataType = FDataTypes.HandlerControl.ToString (), TableName = FTables.FProducts.ToString (), TableColumnName = FTableColumns.ProductId.ToString (), IsReadOnly = true, IsRequired = true, MstTypeGroup = new MstType () { Id = Convert.ToInt64 (MstTypeGroups.Product) }, Width = 200, Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Qty.ToString (), DataType = FDataTypes.Int.ToString (), Width = 60, IsRequired = true, TableName = FTables.FProducts.ToString (), TableColumnName = FTableColumns.Qty.ToString (), Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			// The DALDEFEN button sits at Position 3, between Qty and Rate. It names no table and
			// shares its tooltip with the Add button in the header.
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.DALDEFEN.ToString (), DataType = FDataTypes.Button.ToString (), Width = 80, ToolTip = "Electronic Home Appliances", Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Rate.ToString (), DataType = FDataTypes.Money.ToString (), Width = 100, IsRequired = true, TableName = FTables.FProducts.ToString (), TableColumnName = FTableColumns.Rate.ToString (), Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.MRP.ToString (), DataType = FDataTypes.Decimal.ToString (), Width = 100, TableName = FTables.FProducts.ToString (), TableColumnName = FTableColumns.MRP.ToString (), Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			// Gross has no TableName, and neither do CGST, SGST, IGST, Net or Barcodes. AV and the
			// three tax rate columns do name FProducts columns.
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Gross.ToString (), DataType = FDataTypes.Decimal.ToString (), Width = 100, IsReadOnly = true, Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.AV.ToString (), DataType = FDataTypes.Decimal.ToString (), Width = 100, IsReadOnly = true, TableName = FTables.FProducts.ToString (), TableColumnName = FTableColumns.AV.ToString (), Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			// The CGST, SGST and IGST rate and amount pairs are all hidden and read-only. The
			// rates use Money and the amounts use Decimal.
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.CGSTRate.ToString (), DataType = FDataTypes.Money.ToString (), Width = 100, IsHidden = true, IsReadOnly = true, TableName = FTables.FProducts.ToString (), TableColumnName = FTableColumns.CGSTRate.ToString (), Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.CGST.ToString (), DataType = FDataTypes.Decimal.ToString (), Width = 100, IsHidden = true, IsReadOnly = true, Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.SGSTRate.ToString (), DataType = FDataTypes.Money.ToString (), Width = 100, IsHidden = true, IsReadOnly = true, TableName = FTables.FProducts.ToString (), TableColumnName = FTableColumns.SGSTRate.ToString (), Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.SGST.ToString (), DataType = FDataTypes.Decimal.ToString (), Width = 100, IsHidden = true, IsReadOnly = true, Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.IGSTRate.ToString (), DataType = FDataTypes.Money.ToString (), Width = 100, IsHidden = true, IsReadOnly = true, TableName = FTables.FProducts.ToString (), TableColumnName = FTableColumns.IGSTRate.ToString (), Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.IGST.ToString (), DataType = FDataTypes.Decimal.ToString (), Width = 100, IsHidden = true, IsReadOnly = true, Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Net.ToString (), DataType = FDataTypes.Decimal.ToString (), Width = 100, IsReadOnly = true, Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Barcodes.ToString (), DataType = FDataTypes.NVarChar.ToString (), Width = 100, IsReadOnly = true, Position = tb.bodyColsList.Count () + 1, Address = tb.address });
			// Narration is the last column and one of the few editable ones. It maps to the
			// Narration column of FProducts.
			tb.bodyColsList.Add (new TransColumnPropertiesData () { ColumnName = FColumnNames.Narration.ToString (), DataType = FDataTypes.NVarChar.ToString (), Width = 100, TableName = FTables.FProducts.ToString (), TableColumnName = FTableColumns.Narration.ToString (), Position = tb.bodyColsList.Count () + 1, Address = tb.address });

			#endregion Transactions Body

			// This is the only body tab added, so TransBodyColsList holds exactly one entry.
			dataObj.TransBodyColsList.Add (tb);

			// The result holds three header groups and one body tab, and the constructor's menu
			// item decides whether that tab has a Delete entry.
			return dataObj;
		}

		#endregion Functions
	}
}
