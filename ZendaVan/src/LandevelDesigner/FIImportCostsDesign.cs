/*
 * Describes the columns of the import-costs grid, each as a struct whose constructor builds one
 * TransColumnPropertiesData from a position and a tab address and stores it in colData. Most
 * columns bind to FOtherCosts table columns, while the tax amounts, the total and the flag column
 * set no table binding. Column names come mostly from FCols; FICAmount and FICIGSTRate take theirs
 * from FColumnNames instead.
 */
using GarlaRex;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using Newtonsoft.Json;

namespace ZendaVan.LandevelDesigner {
	/// <summary>
	/// Hidden checkbox named TransChargesFlag, the only column here that sets OtherTabId and
	/// ToolTip instead of a caption and a table binding.
	/// </summary>
	public struct FIImportCosts {

		public TransColumnPropertiesData colData;
		public FIImportCosts(int position, string address)
		{
			// OtherTabId is the integer value of FOtherTabs.B1 produced by Convert.ToInt32, so
			// renumbering that enum member changes the stored id.
			colData = new TransColumnPropertiesData()
			{
				ColumnName = FCols.TransChargesFlag.ToString(),
				DataType = FDataTypes.CHECKBOX.ToString(),
				OtherTabId = Convert.ToInt32(FOtherTabs.B1),
				Position = position,
				Address = address,
				ToolTip = "Import Costs",
				IsHidden = true,
			};
		}
	}
	/// <summary>
	/// Required account dropdown bound to FOtherCosts.AccountId, with choices from the Accounts
	/// master-type group.
	/// </summary>
	public struct FICAccount {

		public TransColumnPropertiesData colData;
		public FICAccount(int position, string address)
		{
			colData = new TransColumnPropertiesData()
			{
				ColumnName = FCols.AccountId.ToString(),
				DataType = FDataTypes.DROPDOWN.ToString(),
				Position = position,
				Address = address,
				Caption = "Account",
				IsRequired = true,
				TableName = FTables.FOtherCosts.ToString(),
				TableColumnName = FTableColumns.AccountId.ToString(),
				Width = 200,
				MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Accounts), Name = MstTypeGroups.Accounts.ToString() }

			};
		}
	}
	/// <summary>
	/// Required contra-account dropdown bound to FOtherCosts.ContraAccId, drawing on the same
	/// Accounts group.
	/// </summary>
	public struct FICContraAccount {

		public TransColumnPropertiesData colData;
		public FICContraAccount(int position, string address)
		{
			colData = new TransColumnPropertiesData()
			{
				ColumnName = FCols.ContraAccId.ToString(),
				DataType = FDataTypes.DROPDOWN.ToString(),
				Position = position,
				Address = address,
				Caption = "Contra Account",
				TableName = FTables.FOtherCosts.ToString(),
				TableColumnName = FTableColumns.ContraAccId.ToString(),
				Width = 200,
				IsRequired = true,
				MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Accounts), Name = MstTypeGroups.Accounts.ToString() }

			};
		}
	}
	/// <summary>
	/// Required amount bound to FOtherCosts.Amount; its ColumnName comes from
	/// FColumnNames.ICAmount, giving the same text as the ICAmount column in CommonDesign.
	/// </summary>
	public struct FICAmount {

		public TransColumnPropertiesData colData;
		public FICAmount(int position, string address)
		{
			colData = new TransColumnPropertiesData()
			{
				ColumnName = FColumnNames.ICAmount.ToString(),
				DataType = FDataTypes.DECIMAL.ToString(),
				Position = position,
				Address = address,
				Caption = "Amount",
				Width = 100,
				IsRequired = true,
				TableName = FTables.FOtherCosts.ToString(),
				TableColumnName = FTableColumns.Amount.ToString()
			};
		}
	}
	/// <summary>
	/// Read-only CGST rate bound to FOtherCosts, while the CGST amount in FICCGST has no binding.
	/// </summary>
	public struct FICCGSTRate {

		public TransColumnPropertiesData colData;
		public FICCGSTRate(int position, string address)
		{
			colData = new TransColumnPropertiesData()
			{
				ColumnName = FCols.CGSTRate.ToString(),
				DataType = FDataTypes.PERCENTAGE.ToString(),
				Position = position,
				Address = address,
				Caption = "CGST Rate",
				Width = 100,
				IsReadOnly = true,
				TableName = FTables.FOtherCosts.ToString(),
				TableColumnName = FTableColumns.CGSTRate.ToString()


			};
		}
	}
	public struct FICCGST {

		public TransColumnPropertiesData colData;
		public FICCGST(int position, string address)
		{
			colData = new TransColumnPropertiesData()
			{
				ColumnName = FCols.CGST.ToString(),
				DataType = FDataTypes.DECIMAL.ToString(),
				Position = position,
				Address = address,
				Caption = "CGST",
				Width = 100,
				IsReadOnly = true
			};
		}
	}
	/// <summary>
	/// SGST rate, read-only and bound to FOtherCosts.SGSTRate.
	/// </summary>
	public struct FICSGSTRate {

		public TransColumnPropertiesData colData;
		public FICSGSTRate(int position, string address)
		{
			colData = new TransColumnPropertiesData()
			{
				ColumnName = FCols.SGSTRate.ToString(),
				DataType = FDataTypes.PERCENTAGE.ToString(),
				Position = position,
				Address = address,
				Caption = "SGST Rate",
				Width = 100,
				IsReadOnly = true,
				TableName = FTables.FOtherCosts.ToString(),
				TableColumnName = FTableColumns.SGSTRate.ToString()
			};
		}
	}
	public struct FICSGST {

		public TransColumnPropertiesData colData;
		public FICSGST(int position, string address)
		{
			colData = new TransColumnPropertiesData()
			{
				ColumnName = FCols.SGST.ToString(),
				DataType = FDataTypes.DECIMAL.ToString(),
				Position = position,
				Address = address,
				Caption = "SGST",
				Width = 100,
				IsReadOnly = true
			};
		}
	}
	/// <summary>
	/// IGST rate, whose ColumnName uses FColumnNames.IGSTRate while the other tax columns here use
	/// FCols.
	/// </summary>
	public struct FICIGSTRate {

		public TransColumnPropertiesData colData;
		public FICIGSTRate(int position, string address)
		{
			colData = new TransColumnPropertiesData()
			{
				ColumnName = FColumnNames.IGSTRate.ToString(),
				DataType = FDataTypes.PERCENTAGE.ToString(),
				Position = position,
				Address = address,
				Caption = "IGST Rate",
				Width = 100,
				IsReadOnly = true,
				TableName = FTables.FOtherCosts.ToString(),
				TableColumnName = FTableColumns.IGSTRate.ToString()
			};
		}
	}
	public struct FICIGST {

		public TransColumnPropertiesData colData;
		public FICIGST(int position, string address)
		{
			colData = new TransColumnPropertiesData()
			{
				ColumnName = FCols.IGST.ToString(),
				DataType = FDataTypes.DECIMAL.ToString(),
				Position = position,
				Address = address,
				Caption = "IGST",
				Width = 100,
				IsReadOnly = true
			};
		}
	}
	/// <summary>
	/// Read-only total under the ChargeAmt column name, with no table binding and no formula in
	/// this description.
	/// </summary>
	public struct FICTotalAmount {

		public TransColumnPropertiesData colData;
		public FICTotalAmount(int position, string address)
		{
			colData = new TransColumnPropertiesData()
			{
				ColumnName = FCols.ChargeAmt.ToString(),
				DataType = FDataTypes.DECIMAL.ToString(),
				Position = position,
				Address = address,
				Caption = "Total Amount",
				Width = 100,
				IsReadOnly = true
			};
		}
	}
	/// <summary>
	/// Executive dropdown bound to FOtherCosts.ExecutiveId; its ColumnName is ExecId, which differs
	/// from its table column name.
	/// </summary>
	public struct FICExecutive {

		public TransColumnPropertiesData colData;
		public FICExecutive(int position, string address)
		{
			colData = new TransColumnPropertiesData()
			{
				ColumnName = FCols.ExecId.ToString(),
				DataType = FDataTypes.DROPDOWN.ToString(),
				Position = position,
				Address = address,
				Caption = "Executive",
				MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Executives), Name = MstTypeGroups.Executives.ToString() },
				Width = 100,
				TableName = FTables.FOtherCosts.ToString(),
				TableColumnName = FTableColumns.ExecutiveId.ToString()
			};
		}
	}
	/// <summary>
	/// Narration text bound to FOtherCosts.Narration.
	/// </summary>
	public struct FICNarration {

		public TransColumnPropertiesData colData;
		public FICNarration(int position, string address)
		{
			colData = new TransColumnPropertiesData()
			{
				ColumnName = FCols.Narration.ToString(),
				DataType = FDataTypes.STRING.ToString(),
				Position = position,
				Address = address,
				Caption = "Narration",
				Width = 100,
				TableName = FTables.FOtherCosts.ToString(),
				TableColumnName = FTableColumns.Narration.ToString()
			};
		}
	}
}
