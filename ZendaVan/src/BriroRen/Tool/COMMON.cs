/*
 * Declares three enums. FToolMstTypes and FPendingCategories give each member a fixed number and a
 * Description text, while FConfigCols numbers its members from zero by position. The fixed numbers
 * stay the same when lines are reordered. The Description text can be read through reflection as a
 * readable label.
 */
using System;
using System.ComponentModel;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Values fall in two ranges, 100 to 103 and 200 to 208, with 101 unassigned; casting 101 gives
    /// a value with no name.
    /// </summary>
    public enum FToolMstTypes { 
        [Description("Functions")]
        Functions = 100,
        [Description("Columns")]
        Columns = 102, 
        [Description("Inbound Columns")]
        InboundColumns = 103, 
        [Description("Pending Types")]
        PendingTypes = 200, 
        [Description("Dependency Columns")]
        DependencyColumns = 201, 
        [Description("Pendings Getting Query")]
        PendingsGettingQuery = 202,
        [Description("Pendings Filling Query")]
        PendingsFillingQuery = 203,
        [Description("Pending Setoff Postings")]
        PendingSetoffPostings = 204,
        [Description("Button Filling Query")]
        ButtonFillingQuery = 205,
        [Description("Button Action Names")]
        ButtonActionNames = 206,
        [Description("Popup Button Names")]
        PopupButtonNames = 207,
        [Description("Procedures")]
        Procedures = 208
    }
    /// <summary>
    /// No member has the value 0, so a default FPendingCategories holds 0 and matches neither
    /// category.
    /// </summary>
    public enum FPendingCategories {
        [Description("Financial Pendings")]
        FinancialPendings = 1,
        [Description("Inventory Pendings")]
        InventoryPendings = 2
    }
    public enum FConfigCols
    {
        Module, Transaction, UserRole, Get,RestoreDefault,Save,SaveAs,SendSMS,SendEmail,ClearFilter,

        ColumnName, Position, Caption, GroupValue, GroupValueIds, DefaultValue, DefaultValueId, MstTypeGroup, IsRequired, IsHidden, Unload, IsReadOnly, IsLable,
        Foreground, Background, FontSize, FontStyle,FontType, Address, Height,Width, DVRefresh, WindowHeight, WindowWidth, IsRowModified


    }
}
