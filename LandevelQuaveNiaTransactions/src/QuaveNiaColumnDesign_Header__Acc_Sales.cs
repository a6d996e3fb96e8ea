/*
 * Builds hidden column descriptors for transaction grids. Each struct wraps one
 * TransColumnPropertiesData, which its constructor fills from a caller-given position and address.
 * The column name, data type and table column come from enum ToString values.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using ZendaVan.BriroRen.Helpers;

namespace Landevel.QuaveNia.Transactions
{
	public struct QuaveNiaInclusive
	{
		public TransColumnPropertiesData colData;
		/// <summary>
		/// Position and address are copied exactly as passed, with no range or null check. Each of
		/// the four structs works this way.
		/// </summary>
		public QuaveNiaInclusive(int position, string address)
		{
			// This Boolean column maps to the FSecHeader table and uses edit category O.
			colData = new TransColumnPropertiesData { ColumnName = QuaveNiaColNames.Inclusive.ToString(), DataType = FDataTypes.Boolean.ToString(), TableName = QuaveNiaTables.FSecHeader.ToString(), TableColumnName = QuaveNiaTableColumns.Inclusive.ToString(), Position = position, Address = address, IsHidden = true, ToolTip = "Inclusive", EditCatogery = EditCatogery.O.ToString() };
		}
	}
	public struct AccERPCB
	{
		public TransColumnPropertiesData colData;
		public AccERPCB(int position, string address)
		{
			// This one has the same shape as Inclusive but maps to the AccSalesHeader table.
			colData = new TransColumnPropertiesData { ColumnName = QuaveNiaColNames.CB.ToString(), DataType = FDataTypes.Boolean.ToString(), TableName = QuaveNiaTables.AccSalesHeader.ToString(), TableColumnName = QuaveNiaTableColumns.CB.ToString(), Position = position, Address = address, IsHidden = true, ToolTip = "Credi Bill", EditCatogery = EditCatogery.O.ToString() };
		}
	}
	public struct QuaveNiaAgainstInvNo
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaAgainstInvNo(int position, string address)
		{
			// Unlike the two structs above, this one sets no TableName or EditCatogery and adds a
			// Caption.
			colData = new TransColumnPropertiesData
				{
					ColumnName = QuaveNiaColNames.AgainstInvNo.ToString(),
					DataType = FDataTypes.String.ToString(),
					TableColumnName = QuaveNiaTableColumns.Inclusive.ToString(),
					Position = position,
					Address = address,
					IsHidden = true,
					Caption = "Against Inv No",
					ToolTip = "Against Invoice No"
				};
		}
	}
	public struct QuaveNiaFillQtyFromPendings
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaFillQtyFromPendings(int position, string address)
		{
			// The Boolean FQFP column follows the same pattern as AgainstInvNo: a Caption, and no
			// TableName.
			colData = new TransColumnPropertiesData
				{
					ColumnName = QuaveNiaColNames.FQFP.ToString(),
					DataType = FDataTypes.Boolean.ToString(),
					TableColumnName = QuaveNiaTableColumns.Inclusive.ToString(),
					Position = position,
					Address = address,
					IsHidden = true,
					Caption = "FQFP",
					ToolTip = "Fill Qty From Pendings"
				};
		}
	}
}
