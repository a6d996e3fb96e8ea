/*
 * Builds the column definitions for a sales transaction entry grid. Each struct's constructor
 * fills one TransColumnPropertiesData with a column name, data type, caption or tooltip,
 * visibility, editability and width, and some also get a linked tab, master group or table
 * mapping. Position and address pass from the caller unchanged, and the caller reads the result
 * from the public colData field. The structs share no state and need no call order, because each
 * call builds a new settings object. Button columns can link a tab through OtherTabId, and the
 * H-prefixed structs describe header price and tax fields.
 */
using System;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.Helpers;
using TalleTor.Constants;
using ZendaVan.BriroRen.TransHelper;
using System.Windows;


namespace Landevel.QuaveNia.Transactions
{
	#region Methods of Column Development
	/// <summary>
	/// Button columns that set OtherTabId open that tab; this one opens the Payments tab and is
	/// hidden by default.
	/// </summary>
	public struct QuaveNiaPay
	{
		/// <summary>
		/// Only the two-argument constructor fills this field. A struct made with default or a
		/// parameterless new skips it, and colData then keeps its type's default value instead of
		/// these settings, which holds for every struct here.
		/// </summary>
		public TransColumnPropertiesData colData;
		/// <summary>
		/// Neither argument is checked here, so a zero, negative or duplicate position and a null
		/// or empty address go straight into colData.
		/// </summary>
		public QuaveNiaPay(int position, string address)
		{
			// ColumnName takes the enum member's name from ToString, so renaming the member
			// renames the column. OtherTabId takes the member's underlying integer from
			// Convert.ToInt32.
			colData = new TransColumnPropertiesData
				{
					ColumnName = QuaveNiaColNames.Pay.ToString(),
					DataType = FDataTypes.Button.ToString(),
					OtherTabId = Convert.ToInt32(FOtherTabs.Payments),
					Position = position,
					Address = address,
					ToolTip = "Payments",
					IsHidden = true,
				};
		}
	}

	/// <summary>
	/// Unlike most buttons here, this one is visible by default.
	/// </summary>
	public struct QuaveNiaPartyCreation
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaPartyCreation(int position, string address)
		{
			// Differs from QuaveNiaPay only in ColumnName, linked tab and tooltip, and in leaving
			// IsHidden unset.
			colData = new TransColumnPropertiesData
				{
					ColumnName = QuaveNiaColNames.PC.ToString(),
					DataType = FDataTypes.Button.ToString(),
					OtherTabId = Convert.ToInt32(FOtherTabs.PartyCreation),
					Position = position,
					Address = address,
					ToolTip = "Party Creation",
				};
		}
	}
	/// <summary>
	/// Hidden button linked to the ChargesDeductions tab. QuaveNiaGetProducts sets the same
	/// OtherTabId, so the tab id alone cannot tell the two columns apart.
	/// </summary>
	public struct QuaveNiaChargesDeductions
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaChargesDeductions(int position, string address)
		{
			// Apart from ColumnName, linked tab and tooltip, these settings match QuaveNiaPay's.
			colData = new TransColumnPropertiesData
			{
					ColumnName = QuaveNiaColNames.CD.ToString(),
					DataType = FDataTypes.Button.ToString(),
					OtherTabId = Convert.ToInt32(FOtherTabs.ChargesDeductions),
					Position = position,
					Address = address,
					ToolTip = "Charges Deductions",
					IsHidden = true
			};
		}
	}
	/// <summary>
	/// Hidden button linked to the BillsAdjustment tab. No Caption is set, so the ToolTip is its
	/// only readable text here.
	/// </summary>
	public struct QuaveNiaBillsAdjustment
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaBillsAdjustment(int position, string address)
		{
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.BA.ToString(),
				DataType = FDataTypes.Button.ToString(),
				OtherTabId = Convert.ToInt32(FOtherTabs.BillsAdjustment),
				Position = position,
				Address = address,
				ToolTip = "Bills Adjustment",
				  IsHidden = true
			};
		}
	}
	/// <summary>
	/// Visible button with no OtherTabId; its caption is shortened to "MR" so it fits the header.
	/// </summary>
	public struct QuaveNiaMstRefresh
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaMstRefresh(int position, string address)
		{
			colData = new TransColumnPropertiesData
				{
					ColumnName = QuaveNiaColNames.MstRefresh.ToString(),
					Caption = "MR",
					DataType = FDataTypes.Button.ToString(),
					Position = position,
					Address = address,
					ToolTip = "Master Refresh"
				};
		}
	}
	/// <summary>
	/// Hidden button with no OtherTabId, so any action it has comes from elsewhere rather than from
	/// a tab link.
	/// </summary>
	public struct QuaveNiaCustomerCreation
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaCustomerCreation(int position, string address)
		{
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.CC.ToString(),
				DataType = FDataTypes.Button.ToString(),
				Position = position,
				Address = address,
				ToolTip = "Customer Creation",
				IsHidden = true
			};
		}
	}
	/// <summary>
	/// Built the same way as QuaveNiaCustomerCreation and differs only in ColumnName and ToolTip.
	/// It is hidden and has no linked tab.
	/// </summary>
	public struct QuaveNiaCustomerSearch
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaCustomerSearch(int position, string address)
		{
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.CS.ToString(),
				DataType = FDataTypes.Button.ToString(),
				Position = position,
				Address = address,
				ToolTip = "Customer Search",
				IsHidden = true
			};
		}
	}

		/// <summary>
		/// Hidden button linked to the Exchange tab through the enum's integer value.
		/// </summary>
		public struct QuaveNiaExchange
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaExchange(int position, string address)
		{
			colData = new TransColumnPropertiesData
				{
					ColumnName = QuaveNiaColNames.Ex.ToString(),
					DataType = FDataTypes.Button.ToString(),
					OtherTabId = Convert.ToInt32(FOtherTabs.Exchange),
					Position = position,
					Address = address,
					ToolTip = "Exchange",
					IsHidden = true
				};
		}
	}


	/// <summary>
	/// Visible Boolean; no table mapping is set here.
	/// </summary>
	public struct QuaveNiaByCard
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaByCard(int position, string address)
		{
			colData = new TransColumnPropertiesData
				{
					ColumnName = QuaveNiaColNames.ByCard.ToString(),
					DataType = FDataTypes.Boolean.ToString(),
					Position = position,
					Address = address,
					ToolTip = "By Card",
				};
		}
	}

    /// <summary>
    /// Hidden Boolean with no table mapping. Only the tooltip gives its meaning, and DNAQWS is the
    /// enum member name as it stands.
    /// </summary>
    public struct QuaveNiaDoNotAppendQty
    {
        public TransColumnPropertiesData colData;
        public QuaveNiaDoNotAppendQty(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = QuaveNiaColNames.DNAQWS.ToString(),
                DataType = FDataTypes.Boolean.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                ToolTip = "DoNot Append Qty While Scanning",
            };
        }
    }

	/// <summary>
	/// Sets OtherTabId to the ChargesDeductions tab, the same value as QuaveNiaChargesDeductions.
	/// DisableEnterKey stops Enter from activating it.
	/// </summary>
	public struct QuaveNiaGetProducts
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaGetProducts(int position, string address)
		{
			// Unlike the other tab-linked buttons here, it sets a Caption as well as the tab link
			// and has no ToolTip.
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.GetProducts.ToString(),
				DataType = FDataTypes.Button.ToString(),
				OtherTabId = Convert.ToInt32(FOtherTabs.ChargesDeductions),
				Position = position,
				Address = address,
				Caption="Get Products",
				IsHidden = true,
				DisableEnterKey = true
			};
		}
	}

	/// <summary>
	/// ColumnName is a dotted path instead of an enum name, and the column is read-only, filled
	/// from the Product master group.
	/// </summary>
	public struct QuaveNiaProductName
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaProductName(int position, string address)
		{
			colData = new TransColumnPropertiesData
				{
					ColumnName ="Product.Name",
					DataType = FDataTypes.String.ToString(),
					MstTypeGroup = new MstType { Id = Convert.ToInt64( MstTypeGroups.Product)},
					Caption="Product",
					Position = position,
					Address = address,
					IsReadOnly = true,
					Width = 110
				};
		}
	}

	/// <summary>
	/// The H-prefixed columns below are header-level price and tax fields. Each is 110 wide; rates
	/// use Decimal and amounts use Double.
	/// </summary>
	public struct AccERPWOPNLC
	{
		public TransColumnPropertiesData colData;
		public AccERPWOPNLC(int position, string address)
		{
			// Hidden but editable Double, captioned "NLC".
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.HNLC.ToString(),
				DataType = FDataTypes.Double.ToString(),
				Caption = "NLC",
				Position = position,
				Address = address,
				Width = 110,
					IsHidden=true
			};
		}

	}
	/// <summary>
	/// Rate and DiscRate are the only H columns here that are both visible and editable. Gross and
	/// Net are visible but read-only, and every other H column is hidden.
	/// </summary>
	public struct AccERPWOPRate
	{
		public TransColumnPropertiesData colData;
		public AccERPWOPRate(int position, string address)
		{
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.HRate.ToString(),
				DataType = FDataTypes.Decimal.ToString(),
				Caption = "Rate",
				Position = position,
				Address = address,
				Width = 110,
			};
		}

	}
	/// <summary>
	/// Read-only, so Gross is shown as a derived value rather than entered.
	/// </summary>
	public struct AccERPHGross
	{
		public TransColumnPropertiesData colData;
		public AccERPHGross(int position, string address)
		{
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.HGross.ToString(),
				DataType = FDataTypes.Double.ToString(),
				Caption = "Gross",
				Position = position,
				Address = address,
				Width = 110,
				IsReadOnly=true
			};
		}

	}
	/// <summary>
	/// Hidden but not read-only, unlike the tax columns, so any code that unhides it would let the
	/// user type into it.
	/// </summary>
	public struct AccERPWOPMRP
	{
		public TransColumnPropertiesData colData;
		public AccERPWOPMRP(int position, string address)
		{
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.HMRP.ToString(),
				DataType = FDataTypes.Double.ToString(),
				Caption = "MRP",
				Position = position,
				Address = address,
				Width = 110,
				IsHidden=true
			};
		}
	}
	/// <summary>
	/// A Decimal, while the Disc amount column in AccERPHWOPDisc is a Double, which follows the
	/// split of Decimal rates and Double amounts.
	/// </summary>
	public struct AccERPWOPDiscRate
	{
		public TransColumnPropertiesData colData;
		public AccERPWOPDiscRate(int position, string address )
		{
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.HDiscRate.ToString(),
				DataType = FDataTypes.Decimal.ToString(),
				Caption="Disc Rate",
				Position = position,
				Address = address,
				Width = 110,
			};
		}
	}
	/// <summary>
	/// Hidden but not read-only, unlike the tax amount columns that follow.
	/// </summary>
	public struct AccERPHWOPDisc
	{
		public TransColumnPropertiesData colData;
		public AccERPHWOPDisc(int position, string address)
		{
			colData = new TransColumnPropertiesData
				{
					ColumnName = QuaveNiaColNames.HDisc.ToString(),
					DataType = FDataTypes.Double.ToString(),
					Position = position,
					Address = address,
					Width = 110,
					IsHidden=true,
					Caption="Disc"
				};
		}
	}
	/// <summary>
	/// The CGST, SGST and IGST rate and amount columns are all hidden and read-only, so they are
	/// populated by code, not by the user.
	/// </summary>
	public struct AccERPWOPCGSTRate
	{
		public TransColumnPropertiesData colData;
		public AccERPWOPCGSTRate(int position, string address)
		{
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.HCGSTRate.ToString(),
				DataType = FDataTypes.Decimal.ToString(),
				Caption = "CGST Rate",
				Position = position,
				Address = address,
				Width = 110,
				IsHidden = true,
				IsReadOnly=true
			};
		}

	}
	/// <summary>
	/// Has the same hidden and read-only flags as the CGST rate column but a Double type, as an
	/// amount column.
	/// </summary>
	public struct AccERPHWOPCGST
	{
		public TransColumnPropertiesData colData;
		public AccERPHWOPCGST(int position, string address)
		{
			colData = new TransColumnPropertiesData
				{
					ColumnName = QuaveNiaColNames.HCGST.ToString(),
					DataType = FDataTypes.Double.ToString(),
					Position = position,
					Address = address,
					Width = 110,
					IsReadOnly = true,
					IsHidden = true,
					Caption="CGST"
				};
		}
	}

	/// <summary>
	/// Set up exactly like the CGST rate column apart from name and caption.
	/// </summary>
	public struct AccERPWOPSGSTRate
	{
		public TransColumnPropertiesData colData;
		public AccERPWOPSGSTRate(int position, string address)
		{
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.HSGSTRate.ToString(),
				DataType = FDataTypes.Decimal.ToString(),
				Caption = "SGST Rate",
				Position = position,
				Address = address,
				Width = 110,
				IsHidden = true,
				IsReadOnly=true
			};
		}
	}
	/// <summary>
	/// Set up like the CGST amount column apart from name and caption.
	/// </summary>
	public struct AccERPHWOPSGST
	{
		public TransColumnPropertiesData colData;
		public AccERPHWOPSGST(int position, string address)
		{
			colData = new TransColumnPropertiesData
				{
					ColumnName = QuaveNiaColNames.HSGST.ToString(),
					DataType = FDataTypes.Double.ToString(),
					Position = position,
					Address = address,
					Width = 110,
					IsReadOnly = true,
					IsHidden = true,
					Caption = "SGST"
				};
		}
	}

	/// <summary>
	/// Has the same flags and Decimal type as the other two tax rate columns.
	/// </summary>
	public struct AccERPWOPIGSTRate
	{
		public TransColumnPropertiesData colData;
		public AccERPWOPIGSTRate(int position, string address)
		{
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.HIGSTRate.ToString(),
				DataType = FDataTypes.Decimal.ToString(),
				Caption = "IGST Rate",
				Position = position,
				Address = address,
				Width = 110,
				IsHidden = true,
				IsReadOnly=true
			};
		}
	}
	/// <summary>
	/// The last of the six hidden, read-only tax columns, a Double like the other amounts.
	/// </summary>
	public struct AccERPHWOPIGST
	{
		public TransColumnPropertiesData colData;
		public AccERPHWOPIGST(int position, string address)
		{
			colData = new TransColumnPropertiesData
				{
					ColumnName = QuaveNiaColNames.HIGST.ToString(),
					DataType = FDataTypes.Double.ToString(),
					Position = position,
					Address = address,
					Width = 110,
					IsReadOnly = true,
					IsHidden = true,
					Caption = "IGST"
				};
		}
	}

	/// <summary>
	/// Hidden, read-only Double captioned "GMD". Its flags match the tax amount columns.
	/// </summary>
	public struct AccERPHGMD
	{
		public TransColumnPropertiesData colData;
		public AccERPHGMD(int position, string address)
		{
			colData = new TransColumnPropertiesData
				{
					ColumnName = QuaveNiaColNames.HGMD.ToString(),
					DataType = FDataTypes.Double.ToString(),
					Position = position,
					Caption ="GMD",
					Address = address,
					Width = 110,
					IsHidden=true,
					IsReadOnly=true
				};
		}
	}

	/// <summary>
	/// Hidden, read-only Double captioned "AV", set up the same way as the GMD column.
	/// </summary>
	public struct AccERPWOPAV
	{
		public TransColumnPropertiesData colData;
		public AccERPWOPAV(int position, string address)
		{
			colData = new TransColumnPropertiesData
				{
					ColumnName = QuaveNiaColNames.HAV.ToString(),
					DataType = FDataTypes.Double.ToString(),
					Caption="AV",
					Position = position,
					Address = address,
					Width = 110,
					IsReadOnly = true,
					IsHidden = true
				};
		}

	}

	/// <summary>
	/// Net is read-only and, unlike most tax columns, visible.
	/// </summary>
	public struct AccERPHNet
	{
		public TransColumnPropertiesData colData;
		public AccERPHNet(int position, string address)
		{
			// Keeps the 110 width shared by every H column.
			colData = new TransColumnPropertiesData
				{
					ColumnName = QuaveNiaColNames.HNet.ToString(),
					DataType = FDataTypes.Double.ToString(),
					Position = position,
					Address = address,
					Width = 110,
					IsReadOnly=true,
					Caption="Net"
				};
		}
	}

	/// <summary>
	/// Required, so the entry cannot be completed without a date.
	/// </summary>
	public struct QuaveNiaAsAtDate
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaAsAtDate(int position, string address)
		{
			// Width, IsHidden and IsReadOnly are not set, so the date column keeps whatever
			// defaults TransColumnPropertiesData gives them.
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.AsAtDate.ToString(),
				DataType = FDataTypes.Date.ToString(),
				Caption = "As At Date",
				IsRequired =true,
				Position = position,
				Address = address
			};
		}
	}
	/// <summary>
	/// Required branch pick, searched by lower-case autocomplete over the Branches master and saved
	/// as LinkedId in FLinkedData.
	/// </summary>
	public struct QuaveNiaBranchTransfered
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaBranchTransfered(int position, string address)
		{
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.BranchTransfered.ToString(),
				DataType = FDataTypes.Autocomplete_LowerCase_Url.ToString(),
				IsRequired = true,
			
				MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Branches) },
				TableName = QuaveNiaTables.FLinkedData.ToString(),
				TableColumnName = QuaveNiaTableColumns.LinkedId.ToString(),
				Position = position,
				Address = address
			};
		}
	}

	/// <summary>
	/// Same storage as BranchTransfered (FLinkedData.LinkedId), so the two are told apart only by
	/// ColumnName.
	/// </summary>
	public struct QuaveNiaToBranch
	{
		public TransColumnPropertiesData colData;
		public QuaveNiaToBranch(int position, string address)
		{
			// Differs from QuaveNiaBranchTransfered only in ColumnName, so any change to the
			// shared table, column or master group must be made in both.
			colData = new TransColumnPropertiesData
			{
				ColumnName = QuaveNiaColNames.ToBranch.ToString(),
				DataType = FDataTypes.Autocomplete_LowerCase_Url.ToString(),
				IsRequired = true,
				MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Branches) },
				TableName = QuaveNiaTables.FLinkedData.ToString(),
				TableColumnName = QuaveNiaTableColumns.LinkedId.ToString(),
				Position = position,
				Address = address
			};
		}

	}
	#endregion
}
