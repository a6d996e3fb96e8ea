/*
 * Builds column-setting presets for transaction grids and headers. Each struct holds one public
 * colData field. Its constructor fills a new TransColumnPropertiesData with a fixed column name,
 * data type, caption and display flags, and takes the grid position and address from the caller.
 * Some constructors also take read-only, hidden or width values, so one column can be editable on
 * one screen and locked on another. Column, table and data-type names come from calling ToString
 * on members of JwlColNames, FCols, FDataTypes and similar types, and several lookup columns carry
 * an MstType whose Id is an MstTypeGroups member passed through Convert.ToInt64. No state is
 * shared between the structs, and a preset only holds data after its constructor runs.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Security.Permissions;

namespace TalvaTec.Transactions
{
    #region Prouducts

    /// <summary>
    /// Preset for the stones charges column that is always read-only and uses the Cash edit
    /// category. Unlike JwlWinStonesCharges, it sets no TableName or TableColumnName, so only the
    /// caller's position and address change between instances.
    /// </summary>
    public struct JwlStonesCharges
    {
        /// <summary>
        /// Every struct in this file has this same shape: one public colData field filled by one
        /// constructor. Consumers read colData after construction. A struct made with default(T)
        /// skips the initializer and leaves colData at its default value.
        /// </summary>
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Both position and address are copied into the descriptor as given. Nothing here checks
        /// them, so a negative position or a null address passes straight through to colData.
        /// </summary>
        public JwlStonesCharges(int position, string address)
        {
            // Properties not named in this initializer keep whatever TransColumnPropertiesData
            // gives them by default. Here that includes TableName, TableColumnName, IsHidden and
            // IsRequired.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.StonesCharges.ToString(),
                DataType = FDataTypes.Numeric7.ToString(),
                Caption = "Stones Charges",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }

    /// <summary>
    /// Has the same ColumnName, caption and Numeric7 type as JwlStonesCharges, but binds to the
    /// StonesCharges column of the JwlStonesDetails table and lets the caller decide read-only.
    /// Because the two presets share a column name, code that matches columns by ColumnName alone
    /// cannot tell which preset built a given column.
    /// </summary>
    public struct JwlWinStonesCharges
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// The isReadOnly value goes straight into IsReadOnly. For example, new
        /// JwlWinStonesCharges(4, addr, false) gives an editable charges column at position 4.
        /// </summary>
        public JwlWinStonesCharges(int position, string address, bool isReadOnly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.StonesCharges.ToString(),
                DataType = FDataTypes.Numeric7.ToString(),
                Caption = "Stones Charges",
                TableName = JwlTables.JwlStonesDetails.ToString(),
                TableColumnName = JwlTableColumns.StonesCharges.ToString(),
                IsReadOnly = isReadOnly,
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }

    /// <summary>
    /// Stones amount column bound to JwlStonesDetails.StonesAmount, with read-only chosen by the
    /// caller. Its data type is Numeric3, while both stones charges presets use Numeric7.
    /// </summary>
    public struct JwlStonesAmount
    {
        public TransColumnPropertiesData colData;

        public JwlStonesAmount(int position, string address, bool isReadOnly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.StonesAmount.ToString(),
                DataType = FDataTypes.Numeric3.ToString(),
                Caption = "Stones Amount",
                TableName = JwlTables.JwlStonesDetails.ToString(),
                TableColumnName = JwlTableColumns.StonesAmount.ToString(),
                IsReadOnly = isReadOnly,
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }
    /// <summary>
    /// Always read-only weight column whose ColumnName comes from GplusWstWeight and whose caption
    /// reads G+Wst Weight. It has no table binding. When matching this column elsewhere, compare
    /// against the JwlColNames member, not the struct name.
    /// </summary>
    public struct JwlGoldWstWeight
    {
        public TransColumnPropertiesData colData;

        public JwlGoldWstWeight(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.GplusWstWeight.ToString(),
                DataType = FDataTypes.Numeric3.ToString(),
                Caption = "G+Wst Weight",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }
    /// <summary>
    /// Read-only total weight column with no table binding and the Cash edit category. Only
    /// position and address vary between instances.
    /// </summary>
    public struct JwlTotalWeight
    {
        public TransColumnPropertiesData colData;

        public JwlTotalWeight(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.TotalWeight.ToString(),
                DataType = FDataTypes.Numeric3.ToString(),
                Caption = "Total Weight",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }
    /// <summary>
    /// Read-only total amount column. It uses Numeric3, the same data type as the weight columns,
    /// not the Numeric7 type used by the charges columns.
    /// </summary>
    public struct JwlTotalAmt
    {
        public TransColumnPropertiesData colData;

        public JwlTotalAmt(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.TotalAmt.ToString(),
                DataType = FDataTypes.Numeric3.ToString(),
                Caption = "Total Amount",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }
    /// <summary>
    /// Required lookup column for stones. Its MstTypeGroup Id is the Jewl_Stones member of
    /// MstTypeGroups converted with Convert.ToInt64, and it binds to StoneId in JwlStonesDetails.
    /// Read-only comes from the caller. Unlike the stones amount and charges presets, it sets no
    /// EditCatogery.
    /// </summary>
    public struct JwlStones
    {  
        public TransColumnPropertiesData colData;

        public JwlStones(int position, string address,bool isReadOnly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.StoneId.ToString(),
                DataType = FDataTypes.AutoLookupType10.ToString(),
                Caption = "Stones",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Jewl_Stones) },
                TableName = JwlTables.JwlStonesDetails.ToString(),
                TableColumnName = JwlTableColumns.StoneId.ToString(),
                IsRequired = true,
                IsReadOnly= isReadOnly,
                Position = position,
                Address = address,
                Width = 100,                
            };
        }

    }

    /// <summary>
    /// Always read-only quantity column named StonesQty, with no table binding. It has no
    /// EditCatogery, unlike the charges and amount presets above it.
    /// </summary>
    public struct JwlStonesQty
    {
        public TransColumnPropertiesData colData;

        public JwlStonesQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.StonesQty.ToString(),
                DataType = FDataTypes.Numeric6.ToString(),
                Caption = "Qty",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100
            };
        }
    }
    /// <summary>
    /// Uses the same StonesQty ColumnName as JwlStonesQty, but binds to the table column Qty, so
    /// the grid name and the table column name differ. Read-only is chosen by the caller.
    /// </summary>
    public struct JwlWinStonesQty
    {
        public TransColumnPropertiesData colData;

        public JwlWinStonesQty(int position, string address,bool isReadOnly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.StonesQty.ToString(),
                DataType = FDataTypes.Numeric6.ToString(),
                Caption = "Qty",
                TableName = JwlTables.JwlStonesDetails.ToString(),
                TableColumnName = JwlTableColumns.Qty.ToString(),
                IsReadOnly = isReadOnly,
                Position = position,
                Address = address,
                Width = 100
            };
        }
    }

    #endregion

    #region AbstractTrans

    /// <summary>
    /// Hidden, read-only Text9 column with the caption Agnst TransId. Callers must still pass a
    /// position and address even though the column is not shown.
    /// </summary>
    public struct JwlAgainestTransId
    {
        public TransColumnPropertiesData colData;

        public JwlAgainestTransId(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.AgainestTransId.ToString(),
                DataType = FDataTypes.Text9.ToString(),
                Caption = "Agnst TransId",
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                Width = 100
            };
        }
    }

    /// <summary>
    /// Hidden, read-only Numeric5 column with the caption P TransId. It follows the same hidden
    /// pattern as JwlAgainestTransId, just with a numeric type.
    /// </summary>
    public struct JwlPendingRNo
    {
        public TransColumnPropertiesData colData;

        public JwlPendingRNo(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.PendingRNo.ToString(),
                DataType = FDataTypes.Numeric5.ToString(),
                Caption = "P TransId",
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                Width = 100
            };
        }
    }

    #endregion

    #region OtherTabs

    /// <summary>
    /// Hidden Numeric12 column that has a tooltip but no caption, width or read-only flag. Every
    /// property it does not name falls back to the descriptor's defaults.
    /// </summary>
    public struct JwlEstBill
    {
        public TransColumnPropertiesData colData;

        public JwlEstBill(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.EstBill.ToString(),
                DataType = FDataTypes.Numeric12.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                ToolTip = "Estimation Bill"
            };
        }
    }

    /// <summary>
    /// Hidden Text2 column whose OtherTabId is the FOtherTabs.JwlOldGold member converted with
    /// Convert.ToInt32. Through that OtherTabId the column is linked to the old gold tab rather
    /// than to a table column.
    /// </summary>
    public struct JwlOldGold
    {
        public TransColumnPropertiesData colData;

        public JwlOldGold(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.OldGold.ToString(),
                DataType = FDataTypes.Text2.ToString(),
                OtherTabId = Convert.ToInt32(FOtherTabs.JwlOldGold),
                Width = 100,
                IsHidden = true,
                Position = position,
                Address = address,
            };
        }
    }

    /// <summary>
    /// Hidden, read-only Numeric7 amount column with the caption OG Amount. It sets no width or
    /// table, so those keep the descriptor's defaults.
    /// </summary>
    public struct JwlOldGoldAmount
    {
        public TransColumnPropertiesData colData;

        public JwlOldGoldAmount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.OldGoldAmount.ToString(),
                DataType = FDataTypes.Numeric7.ToString(),
                Position = position,
                Address = address,
                Caption = "OG Amount",
                IsHidden = true,
                IsReadOnly = true,
            };
        }
    }

    /// <summary>
    /// Same pattern as JwlOldGold: a hidden Text2 column whose OtherTabId comes from
    /// FOtherTabs.JwlCreditVoucher through Convert.ToInt32, with the tooltip Credit Voucher.
    /// </summary>
    public struct JwlCV
    {
        public TransColumnPropertiesData colData;

        public JwlCV(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CV.ToString(),
                DataType = FDataTypes.Text2.ToString(),
                OtherTabId = Convert.ToInt32(FOtherTabs.JwlCreditVoucher),
                Position = position,
                Address = address,
                ToolTip = "Credit Voucher",
                IsHidden = true,
            };
        }
    }

    /// <summary>
    /// Every display flag comes from the caller: read-only, hidden and a double width. For example,
    /// new JwlCVAmount(2, addr, true, false, 120) gives a visible, read-only Numeric7 column 120
    /// wide.
    /// </summary>
    public struct JwlCVAmount
    {
        public TransColumnPropertiesData colData;

        public JwlCVAmount(int position, string address, bool isReadonly, bool isHidden, double width)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CVAmount.ToString(),
                DataType = FDataTypes.Numeric7.ToString(),
                IsHidden = isHidden,
                Caption = "CV Amount",
                Position = position,
                Address = address,
                IsReadOnly = isReadonly,
                Width = width,
            };
        }
    }

    /// <summary>
    /// Text8 column for the CV number, with all display flags supplied by the caller. It adds
    /// DisableEnterKey, which the CV amount and pending-id presets leave unset.
    /// </summary>
    public struct JwlCVNo
    {
        public TransColumnPropertiesData colData;

        public JwlCVNo(int position, string address, bool isReadonly, bool isHidden, double width)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CVNo.ToString(),
                DataType = FDataTypes.Text8.ToString(),
                IsHidden = isHidden,
                Caption = "CV No",
                Position = position,
                Address = address,
                IsReadOnly = isReadonly,
                Width = width,
                DisableEnterKey = true,
            };
        }
    }

    /// <summary>
    /// CV pending id column with the AutoLookupType10 data type but no MstTypeGroup, unlike the
    /// other AutoLookupType10 presets in this file. Read-only, hidden and width all come from the
    /// caller.
    /// </summary>
    public struct JwlCVPendingId
    {
        public TransColumnPropertiesData colData;

        public JwlCVPendingId(int position, string address, bool isReadonly, bool isHidden, double width)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CVPendingId.ToString(),
                DataType = FDataTypes.AutoLookupType10.ToString(),
                IsHidden = isHidden,
                Caption = "CV PendingId",
                Position = position,
                Address = address,
                IsReadOnly = isReadonly,
                Width = width,
            };
        }
    }

    /// <summary>
    /// Required barcode column named from FCols.ProdOutBarcode rather than JwlColNames. It is 190
    /// wide and sets DisableEnterKey.
    /// </summary>
    public struct JwlProductOutBarcode
    {
        public TransColumnPropertiesData colData;

        public JwlProductOutBarcode(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.ProdOutBarcode.ToString(),
                DataType = FDataTypes.Text8.ToString(),
                Caption = "Barcode",
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 190,
                DisableEnterKey = true
            };
        }
    }

    /// <summary>
    /// Hidden Numeric12 column named FCols.IsBarcodeUnique. It uses the ReadOnly edit category,
    /// turns the header checkbox off, and binds to the MB column of JwlProducts. JwlIsUnique uses
    /// the same ColumnName and caption but sets only the name, caption, type, position and address.
    /// </summary>
    public struct JwlIsBarcodeUnique
    {
        public TransColumnPropertiesData colData;

        public JwlIsBarcodeUnique(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.IsBarcodeUnique.ToString(),
                Caption = "Is Unique",
                DataType = FDataTypes.Numeric12.ToString(),
                Position = position,
                Address = address,
                Width = 60,
                EditCatogery = EditCatogery.ReadOnly.ToString(),
                DoNotEnableHeaderCheckBox = true,
                IsHidden = true,
                TableName = JwlTables.JwlProducts.ToString(),
                TableColumnName = JwlTableColumns.MB.ToString()
            };
        }
    }

    /// <summary>
    /// Text8 column named FCols.StrBarcodes with the caption Serial No, 250 wide and with
    /// DisableEnterKey set. JwlStrBBarcode reuses the same ColumnName with different settings, so
    /// the two should not appear in the same grid if columns are looked up by name.
    /// </summary>
    public struct JwlStrBarcodes
    {
        public TransColumnPropertiesData colData;

        public JwlStrBarcodes(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.StrBarcodes.ToString(),
                DataType = FDataTypes.Text8.ToString(),
                DisableEnterKey = true,
                Caption = "Serial No",
                Width = 250,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Its DataType is the literal "Label" rather than a FDataTypes member. Renaming members of
    /// FDataTypes therefore has no effect on this column, and any code that interprets DataType
    /// must recognise this exact string.
    /// </summary>
    public struct JwlNoOfItems
    {
        public TransColumnPropertiesData colData;

        public JwlNoOfItems(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.NoOfItems.ToString(),
                Caption = "No Of Items",
                DataType = "Label",
                Position = position,
                Address = address,
                Width = 200
            };
        }
    }

    /// <summary>
    /// Minimal version of JwlIsBarcodeUnique with the same ColumnName and caption. It is not
    /// hidden, has no edit category and is not tied to any table.
    /// </summary>
    public struct JwlIsUnique
    {
        public TransColumnPropertiesData colData;

        public JwlIsUnique(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.IsBarcodeUnique.ToString(),
                Caption = "Is Unique",
                DataType = FDataTypes.Numeric12.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Text2 column with a width of 80 and no caption, type flags or table binding.
    /// </summary>
    public struct JwlAdd
    {
        public TransColumnPropertiesData colData;

        public JwlAdd(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.Add.ToString(),
                DataType = FDataTypes.Text2.ToString(),
                Position = position,
                Address = address,
                Width = 80
            };
        }
    }

    /// <summary>
    /// Shares the FCols.StrBarcodes ColumnName with JwlStrBarcodes, but here the column is Text9,
    /// read-only, 150 wide, and has no caption.
    /// </summary>
    public struct JwlStrBBarcode
    {
        public TransColumnPropertiesData colData;

        public JwlStrBBarcode(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.StrBarcodes.ToString(),
                DataType = FDataTypes.Text9.ToString(),
                Position = position,
                Address = address,
                Width = 150,
                IsReadOnly = true
            };
        }
    }
    #endregion
    /// <summary>
    /// Hidden Numeric12 column named EGWC and bound to the EGWC column of JwlHeader. Its tooltip is
    /// the only place that spells out the meaning.
    /// </summary>
    public struct JwlEnableGrossWiseCalculation
    {
        public TransColumnPropertiesData colData;

        public JwlEnableGrossWiseCalculation(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.EGWC.ToString(),
                DataType = FDataTypes.Numeric12.ToString(),
                TableName = JwlTables.JwlHeader.ToString(),
                TableColumnName = JwlTableColumns.EGWC.ToString(),
                ToolTip = "Enable Gross Wise Calculation",
                IsHidden = true,
                Position = position,
                Address = address                
            };
        }
    }

    #region Sale Transfer Header

    /// <summary>
    /// Required lookup column whose MstTypeGroup Id is the Branches member of MstTypeGroups
    /// converted with Convert.ToInt64. It has the caption To Branch and no table binding.
    /// </summary>
    public struct JwlSTToBranch
    {
        public TransColumnPropertiesData colData;

        public JwlSTToBranch(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.STToBranch.ToString(),
                DataType = FDataTypes.AutoLookupType10.ToString(),
                IsRequired = true,
                Caption = "To Branch",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Branches) },
                Position = position,
                Address = address
            };
        }
    }
    #endregion

    #region Rack Transfer Header


    /// <summary>
    /// Required lookup column for the Jewl_Location group. It sets no caption, width or table, so
    /// those keep the descriptor's defaults.
    /// </summary>
    public struct JwlToLocation
    {
        public TransColumnPropertiesData colData;

        public JwlToLocation(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.ToLocation.ToString(),
                DataType = FDataTypes.AutoLookupType10.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Jewl_Location) },
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Required lookup column whose ColumnName is LinkedId even though its caption reads To
    /// StorageBin. It binds to the Name column of the FTables.StorageBin table, which is a
    /// different table from the Jwl ones used elsewhere here.
    /// </summary>
    public struct JwlToStorageBin
    {
        public TransColumnPropertiesData colData;

        public JwlToStorageBin(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.LinkedId.ToString(),
                DataType = FDataTypes.AutoLookupType10.ToString(),
                Caption = "To StorageBin",
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.StorageBin) },
                TableName = FTables.StorageBin.ToString(), TableColumnName = FTableColumns.Name.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Lookup column for the Jewl_Rack group, bound to NewRackId in JwlRackTransfers. Both
    /// read-only and hidden come from the caller, and the width is fixed at 100.
    /// </summary>
    public struct JwlNewRack
    {
        public TransColumnPropertiesData colData;

        public JwlNewRack(int position, string address, bool isReadOnly, bool isHidden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.NewRackId.ToString(),
                DataType = FDataTypes.AutoLookupType10.ToString(),
                Caption = "New Rack",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Jewl_Rack) },
                TableName = JwlTables.JwlRackTransfers.ToString(),
                TableColumnName = JwlTableColumns.NewRackId.ToString(),
                Position = position,
                Address = address,
                IsHidden = isHidden,
                Width = 100,
                IsReadOnly = isReadOnly
            };
        }
    }
    #endregion

    #region  Sales Header

    /// <summary>
    /// Hidden Numeric12 column bound to the CB column of JwlSalesHeader. It has a tooltip and the
    /// Cash edit category.
    /// </summary>
    public struct JwlCB
    {
        public TransColumnPropertiesData colData;

        public JwlCB(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CB.ToString(),
                DataType = FDataTypes.Numeric12.ToString(),
                TableName = JwlTables.JwlSalesHeader.ToString(),
                TableColumnName = JwlTableColumns.CB.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                ToolTip = "Credi Bill",
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }

    /// <summary>
    /// Hidden, read-only AutoLookupType5 column bound to CustomerId in JwlSalesHeader. No
    /// MstTypeGroup is set. The customer name, mobile, email, address and GSTN presets that follow
    /// have no table binding at all.
    /// </summary>
    public struct JwlCustomerId
    {
        public TransColumnPropertiesData colData;

        public JwlCustomerId(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CustomerId.ToString(),
                DataType = FDataTypes.AutoLookupType5.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                TableName = JwlTables.JwlSalesHeader.ToString(),
                TableColumnName = JwlTableColumns.CustomerId.ToString(),
            };
        }
    }


    /// <summary>
    /// Visible, read-only Text8 column with the caption Customer. No table binding is set, so its
    /// value is not tied to a sales header column.
    /// </summary>
    public struct JwlCustName
    {
        public TransColumnPropertiesData colData;

        public JwlCustName(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CustName.ToString(),
                DataType = FDataTypes.Text8.ToString(),
                Caption = "Customer",
                Position = position,
                Address = address,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Visible, read-only Text8 mobile number column. It has the same shape as JwlCustName apart
    /// from the name and caption.
    /// </summary>
    public struct JwlCustMobileNo
    {
        public TransColumnPropertiesData colData;

        public JwlCustMobileNo(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CustMobileNo.ToString(),
                DataType = FDataTypes.Text8.ToString(),
                Caption = "Mobile No",
                Position = position,
                Address = address,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Hidden Text8 email column. IsReadOnly is not set here, unlike the name and mobile presets.
    /// </summary>
    public struct JwlCustEmail
    {
        public TransColumnPropertiesData colData;

        public JwlCustEmail(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CustEmail.ToString(),
                DataType = FDataTypes.Text8.ToString(),
                Caption = "Email",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Hidden Text8 column for the first customer address line. It has the same shape as the
    /// Address2, Address3 and GSTN presets, with only the name and caption changing.
    /// </summary>
    public struct JwlCustAddress1
    {
        public TransColumnPropertiesData colData;

        public JwlCustAddress1(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CustAddress1.ToString(),
                DataType = FDataTypes.Text8.ToString(),
                Caption = "Address1",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Hidden Text8 column for the second customer address line, with no read-only flag or table
    /// binding.
    /// </summary>
    public struct JwlCustAddress2
    {
        public TransColumnPropertiesData colData;

        public JwlCustAddress2(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CustAddress2.ToString(),
                DataType = FDataTypes.Text8.ToString(),
                Caption = "Address2",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Hidden Text8 column for the third customer address line, with the same settings as Address1
    /// and Address2.
    /// </summary>
    public struct JwlCustAddress3
    {
        public TransColumnPropertiesData colData;

        public JwlCustAddress3(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CustAddress3.ToString(),
                DataType = FDataTypes.Text8.ToString(),
                Caption = "Address3",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Hidden Text8 customer GSTN column with no table binding. Like the address presets, it leaves
    /// read-only unset.
    /// </summary>
    public struct JwlCustGSTN
    {
        public TransColumnPropertiesData colData;

        public JwlCustGSTN(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CustGSTN.ToString(),
                DataType = FDataTypes.Text8.ToString(),
                Caption = "GSTN",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Required cash account lookup bound to CashAccId in JwlSalesHeader. The MstType takes its Id
    /// from MasterAccounts but its Name from the Cash member, whereas the card and UPI presets take
    /// both Id and Name from CashAtBank.
    /// </summary>
    public struct JwlCashAccount
    {
        public TransColumnPropertiesData colData;

        public JwlCashAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CashAccId.ToString(),
                DataType = FDataTypes.AutoLookupType11.ToString(),
                Caption = "Cash A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.MasterAccounts), Name = MstTypeGroups.Cash.ToString() },
                TableName = JwlTables.JwlSalesHeader.ToString(),
                TableColumnName = JwlTableColumns.CashAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };
        }
    }

    /// <summary>
    /// Required card account lookup bound to CardAccId in JwlSalesHeader, with Id and Name both
    /// from CashAtBank. Unlike JwlUPIAccount, it sets no EditCatogery.
    /// </summary>
    public struct JwlCardAccount
    {
        public TransColumnPropertiesData colData;

        public JwlCardAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CardAccId.ToString(),
                DataType = FDataTypes.AutoLookupType11.ToString(),
                Caption = "Card A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.CashAtBank), Name = MstTypeGroups.CashAtBank.ToString() },
                TableName = JwlTables.JwlSalesHeader.ToString(),
                TableColumnName = JwlTableColumns.CardAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };
        }
    }

    /// <summary>
    /// Required UPI account lookup. It uses the same CashAtBank group as JwlCardAccount, binds to
    /// UPIAccId, and adds the Cash edit category.
    /// </summary>
    public struct JwlUPIAccount
    {
        public TransColumnPropertiesData colData;

        public JwlUPIAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.UPIAccId.ToString(),
                DataType = FDataTypes.AutoLookupType11.ToString(),
                IsRequired = true,
                Caption = "UPI A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.CashAtBank), Name = MstTypeGroups.CashAtBank.ToString() },
                TableName = JwlTables.JwlSalesHeader.ToString(),
                TableColumnName = JwlTableColumns.UPIAccId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }


    /// <summary>
    /// Bold, size-14 Numeric7 cash amount column bound to CashAmt in JwlSalesHeader. It is neither
    /// read-only nor hidden, and it sets no EditCatogery.
    /// </summary>
    public struct JwlCash
    {
        public TransColumnPropertiesData colData;

        public JwlCash(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CashAmt.ToString(),
                Caption = "Cash",
                DataType = FDataTypes.Numeric7.ToString(),
                Position = position,
                Address = address,
                FontWeight = "Bold",
                FontSize = 14,
                TableName = JwlTables.JwlSalesHeader.ToString(),
                TableColumnName = JwlTableColumns.CashAmt.ToString(),
            };
        }
    }

    /// <summary>
    /// Card amount column with the same bold, size-14 Numeric7 settings as JwlCash, bound to
    /// CardAmt in JwlSalesHeader.
    /// </summary>
    public struct JwlCard
    {
        public TransColumnPropertiesData colData;

        public JwlCard(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.CardAmt.ToString(),
                Caption = "Card",
                DataType = FDataTypes.Numeric7.ToString(),
                Position = position,
                Address = address,
                FontWeight = "Bold",
                FontSize = 14,
                TableName = JwlTables.JwlSalesHeader.ToString(),
                TableColumnName = JwlTableColumns.CardAmt.ToString(),
            };
        }
    }

    /// <summary>
    /// UPI amount column with the bold, size-14 settings of JwlCash and JwlCard. It has no caption,
    /// and it is the only one of the three with the Cash edit category.
    /// </summary>
    public struct JwlUPI
    {
        public TransColumnPropertiesData colData;

        public JwlUPI(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.UPI.ToString(),
                DataType = FDataTypes.Numeric7.ToString(),
                Position = position,
                Address = address,
                FontWeight = "Bold",
                FontSize = 14,
                TableName = JwlTables.JwlSalesHeader.ToString(),
                TableColumnName = JwlTableColumns.UPI.ToString(),
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }

    /// <summary>
    /// Read-only Numeric7 refund column bound to Refund in JwlSalesHeader, with no caption or font
    /// settings.
    /// </summary>
    public struct JwlRefund
    {
        public TransColumnPropertiesData colData;

        public JwlRefund(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.Refund.ToString(),
                DataType = FDataTypes.Numeric7.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                TableName = JwlTables.JwlSalesHeader.ToString(),
                TableColumnName = JwlTableColumns.Refund.ToString(),
            };
        }
    }

    #endregion


    #region Assign Gold Rates Window Columns



    /// <summary>
    /// Required Date0 column bound to the Date column of JwlMetalTypeRates. JwlROGoldRateDate
    /// reuses the same FCols.Date ColumnName but as a read-only Text8 column with no table, so the
    /// two presets produce different columns under one name.
    /// </summary>
    public struct JwlGoldRateDate
    {
        public TransColumnPropertiesData colData;

        public JwlGoldRateDate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Date.ToString(),
                DataType = FDataTypes.Date0.ToString(),
                IsRequired = true,
                TableName = JwlTables.JwlMetalTypeRates.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }
    /// <summary>
    /// Required, editable rate column whose ColumnName is HGoldRate but whose table column is
    /// GoldRate in JwlMetalTypeRates. The read-only rate preset uses JwlColNames.GoldRate instead,
    /// which keeps the two apart.
    /// </summary>
    public struct JwlAssignGoldRate
    {
        public TransColumnPropertiesData colData;

        public JwlAssignGoldRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.HGoldRate.ToString(),
                DataType = FDataTypes.Numeric3.ToString(),
                Caption = "Rate",
                TableName = JwlTables.JwlMetalTypeRates.ToString(),
                TableColumnName = FTableColumns.GoldRate.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsRequired = true,
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }

    /// <summary>
    /// Read-only Date0 column named LastDate with the caption Date and no table binding.
    /// </summary>
    public struct JwlLastGoldRateDate
    {
        public TransColumnPropertiesData colData;

        public JwlLastGoldRateDate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.LastDate.ToString(),
                DataType = FDataTypes.Date0.ToString(),
                IsReadOnly = true,
                Caption = "Date",
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }

    /// <summary>
    /// Read-only Numeric3 rate column named LastAssignedGoldRate, 100 wide, with no table binding.
    /// It pairs with JwlLastGoldRateDate.
    /// </summary>
    public struct JwlLastAssignedGoldRate
    {
        public TransColumnPropertiesData colData;

        public JwlLastAssignedGoldRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.LastAssignedGoldRate.ToString(),
                DataType = FDataTypes.Numeric3.ToString(),
                Caption = "Rate",
                Position = position,
                Address = address,
                Width = 100,
                IsReadOnly = true,
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }

    /// <summary>
    /// Editable Text8 remarks column bound to the Remarks column of JwlMetalTypeRates. It sets no
    /// width or edit category.
    /// </summary>
    public struct JwlGoldRateRemarks
    {
        public TransColumnPropertiesData colData;

        public JwlGoldRateRemarks(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Remarks.ToString(),
                Caption = "Remarks",
                DataType = FDataTypes.Text8.ToString(),
                TableName = JwlTables.JwlMetalTypeRates.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only date column stored as Text8 rather than Date0, with no caption or table. Values
    /// placed in it are handled as text, not as dates.
    /// </summary>
    public struct JwlROGoldRateDate
    {
        public TransColumnPropertiesData colData;

        public JwlROGoldRateDate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Date.ToString(),
                DataType = FDataTypes.Text8.ToString(),
                IsReadOnly = true,
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }

    /// <summary>
    /// Read-only Numeric3 rate column named JwlColNames.GoldRate, 100 wide, with no table binding.
    /// It has the same caption as the editable HGoldRate preset.
    /// </summary>
    public struct JwlROAssignGoldRate
    {
        public TransColumnPropertiesData colData;

        public JwlROAssignGoldRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.GoldRate.ToString(),
                DataType = FDataTypes.Numeric3.ToString(),
                Caption = "Rate",
                Position = position,
                Address = address,
                Width = 100,
                IsReadOnly = true,
                EditCatogery = EditCatogery.Cash.ToString()
            };
        }
    }

    #endregion
}
