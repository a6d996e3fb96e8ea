/*
 * Describes the columns of the transaction settings grids as data. Each struct's constructor fills
 * its single colData field with one TransColumnPropertiesData: a fixed ColumnName from FConfigCols
 * (or FCols), a DataType string taken from an FDataTypes member's name, a caption, and the
 * caller's position and address. The column names also serve as keys. FConfigHelper writes header
 * values with AssignKeyValue under the same FConfigCols names and finds the UserRole and SaveAs
 * columns in HeaderColsList by name, so renaming a column here breaks those lookups. Callers build
 * a struct and read colData, and no instances share state.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Holds nothing; the structs below each describe one column of the settings grids.
    /// </summary>
    public class FTransConfigurationColumns
    {
        /// <summary>
        /// The body is empty, so creating an instance has no side effects.
        /// </summary>
        public FTransConfigurationColumns()
        {

        }
    }

    /// <summary>
    /// Each struct below wraps one ready-made TransColumnPropertiesData; position and address are
    /// passed through unchanged for the grid to place the column.
    /// </summary>
    public struct FGroupValueComboCheckBox
    {
        /// <summary>
        /// Stays at its type's default when the struct is made without this constructor, as with
        /// default(FGroupValueComboCheckBox); only the two-argument constructor fills it, and the
        /// same holds for every struct below.
        /// </summary>
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Uses the same GroupValue column name as FHGroupValue but with the
        /// GroupValueComboCheckBox editor, while the per-field version is plain String text. No
        /// Width is set, so the property's own default applies.
        /// </summary>
        public FGroupValueComboCheckBox(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.GroupValue.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.GroupValueComboCheckBox.ToString(),
                Caption = "Group Value",
                Position = position,
                Address = address,
            };
        }
    }

    /// <summary>
    /// Unlike the other structs, this one also takes the edited field's name, master type id and
    /// group value ids, and derives both ColumnName and DataType from them.
    /// </summary>
    public struct FDefaultValueCombo
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// The default-value column adapts to the field it edits: its MstTypeGroup id selects the
        /// list offered, and groupValueIdsStr narrows that list.
        /// </summary>
        public FDefaultValueCombo(int position, string address, int mstTypeId, string colName, string groupValueIdsStr)
        {
            // ColumnName is missing from this initializer; the switch below always sets it before
            // the constructor returns. mstTypeId widens to long without loss, and groupValueIdsStr
            // is stored as given, whether null or empty, with no check against the chosen master
            // type.
            colData = new TransColumnPropertiesData
            {
                MstTypeGroup = new MstType { Id = Convert.ToInt64(mstTypeId) },
                Caption = "Default Value",
                Position = position,
                Address = address,
                GroupValue = groupValueIdsStr
            };
            // LocationId and BinId keep their own column names, so the grid can handle them in
            // their own way; every other field is stored under DefaultValue.
            switch (colName)
            {
                // Matching is exact and case-sensitive, so "locationid" falls to the default
                // branch. A null colName also reaches default, because a switch on a null string
                // matches no case label.
                case "LocationId":
                    colData.ColumnName = TalleTor.LandevelEnums.FCols.LocationId.ToString();
                    break;
                // For example, colName "BinId" with the Warehouse master type gives ColumnName
                // BinId and DataType MultiComboCheckBox, while colName "Qty" with any type outside
                // the four listed gives DefaultValue and ComboCheckBox.
                case "BinId":
                    colData.ColumnName = TalleTor.LandevelEnums.FCols.BinId.ToString();
                    break;
                default:
                    colData.ColumnName = FConfigCols.DefaultValue.ToString();
                    break;
            }
            //IF MstTypeId is MsttypeId is 1119 means ROLE or 1003 WAREHOUSE, 1007 PRODUCTGROUP, 1101 Unit then we can select multiple datas 
            if (mstTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Roles)) ||
                mstTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Warehouse)) ||
                mstTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProductGroup)) ||
                mstTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Unit)))
            {
                // Roles, warehouses, product groups and units allow several default values; every
                // other master type allows one.
                colData.DataType = TalleTor.LandevelEnums.FDataTypes.MultiComboCheckBox.ToString();
            }
            else
                colData.DataType = TalleTor.LandevelEnums.FDataTypes.ComboCheckBox.ToString();
        }
    }

    public struct FModule
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// FConfigHelper fills this column with a CommonMstData that holds only Name, so the module
        /// entry carries no Id.
        /// </summary>
        public FModule(int position, string address)
        {
            // Module and transaction are shown for context and cannot be edited; the calling
            // screen fills them.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.Module.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Combo),
                Caption = "Module",
                Position = position,
                Address = address,
                IsReadOnly = true
            };
        }
    }

    public struct FTransaction
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// FConfigHelper stores the transaction as a CommonMstData built from MenuItemId and
        /// MenuItemName, so this read-only combo shows that pair.
        /// </summary>
        public FTransaction(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.Transaction.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Combo),
                Caption = "Transaction",
                Position = position,
                Address = address,
                IsReadOnly = true
            };
        }
    }

    public struct FUserRole
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// FConfigHelper finds this column by the UserRole name and disables its element when the
        /// session user id is not the Administrator value, but only if that element is a ComboBox.
        /// No Width is set here.
        /// </summary>
        public FUserRole(int position, string address)
        {
            // The role picker takes its entries from the Roles master group.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.UserRole.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.ComboCheckBox),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.Roles) },
                Caption = "User Role",
                Position = position,
                Address = address,
            };
        }
    }

    public struct FGet
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Get, Save, Save As and Clear Filter all share the 80 width.
        /// </summary>
        public FGet(int position, string address)
        {
            // The action columns are buttons; fixed widths keep them narrow, with Restore Default
            // wider at 130 for its longer caption.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.Get.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Button),
                Caption = "Get",
                Position = position,
                Address = address,
                Width = 80
            };
        }
    }

    public struct FRestoreDefault
    {
        public TransColumnPropertiesData colData;
        public FRestoreDefault(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.RestoreDefault.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Button),
                Caption = "Restore Default",
                Position = position,
                Address = address,
                Width = 130
            };
        }
    }

    public struct FSave
    {
        public TransColumnPropertiesData colData;
        public FSave(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.Save.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Button),
                Caption = "Save",
                Position = position,
                Address = address,
                Width = 80
            };
        }
    }

    public struct FSaveAs
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// FConfigHelper looks this column up by the SaveAs name and collapses its element when the
        /// item's BaseMenuItemId is above zero, acting only if the element is a Button. Both the
        /// name and the Button editor therefore matter to that step.
        /// </summary>
        public FSaveAs(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.SaveAs.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Button),
                Caption = "Save As",
                Position = position,
                Address = address,
                Width = 80
            };
        }
    }

    public struct FSMS
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// TransConfigProcess and DevExpTransConfigProcess both preset SendSMS, while
        /// TransSubWindowConfigProcess assigns no value under this name.
        /// </summary>
        public FSMS(int position, string address)
        {
            // SMS and email are check columns; the helper fills them from SendSMS and SendEmail
            // converted to 0 or 1.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.SendSMS.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Check),
                Position = position,
                Address = address,
                Caption = "SMS",
                ToolTip = "SMS"
            };
        }
    }

    public struct FEmail
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Among the helper methods, only DevExpTransConfigProcess writes a value under SendEmail;
        /// the other two configuration paths leave it to the control.
        /// </summary>
        public FEmail(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.SendEmail.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Check),
                Position = position,
                Address = address,
                Caption = "Email",
                ToolTip = "Email"
            };
        }
    }

    public struct FClearFilter
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// FConfigHelper never looks up the ClearFilter name, so unlike SaveAs nothing there hides
        /// or disables this button.
        /// </summary>
        public FClearFilter(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.ClearFilter.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Button),
                Caption = "Clear Filter",
                Position = position,
                Address = address,
                Width = 80
            };
        }
    }

    /// <summary>
    /// The FH structs describe the per-field grid: one row per form field, with these columns for
    /// its settings.
    /// </summary>
    public struct FHColumnName
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// The caption is "ColumnName" with no space, unlike the spaced captions of the other
        /// columns.
        /// </summary>
        public FHColumnName(int position, string address)
        {
            // The field's own name is the row key, so it is read-only; its caption below stays
            // editable.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.ColumnName.ToString(),
                Caption = "ColumnName",
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.String),
                Position = position,
                Address = address,
                IsReadOnly = true,
                Width = 130
            };
        }
    }

    public struct FHPosition
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// The position argument only places this column in the grid. It is separate from the
        /// Double Position value that each row edits.
        /// </summary>
        public FHPosition(int position, string address)
        {
            // Position is a Double, so a field can be put between two others, for example 2.5
            // between 2 and 3.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.Position.ToString(),
                Caption = "Position",
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Double),
                Position = position,
                Address = address,
                Width = 60
            };
        }
    }

    public struct FHCaption
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Same 130 width as ColumnName, GroupValue and MstTypeGroup, so the text columns line up;
        /// Default Value is wider at 150.
        /// </summary>
        public FHCaption(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.Caption.ToString(),
                Caption = "Caption",
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.String),
                Position = position,
                Address = address,
                Width = 130
            };
        }
    }

    public struct FHGroupValue
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Because this is plain String text, group value ids are typed in here rather than picked
        /// as in FGroupValueComboCheckBox.
        /// </summary>
        public FHGroupValue(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.GroupValue.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.String),
                Caption = "Group Value",
                Position = position,
                Address = address,
                Width = 130
            };
        }
    }

    public struct FHDefaultValue
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// IsReadOnly is set to false explicitly. The other FH columns leave it unset, and only
        /// FHColumnName sets it true.
        /// </summary>
        public FHDefaultValue(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.DefaultValue.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.String),
                Caption = "Default Value",
                Position = position,
                Address = address,
                Width = 150,
                IsReadOnly = false,
            };
        }
    }

    public struct FHMstTypeGroup
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Unlike FUserRole, this column sets no MstTypeGroup of its own; only its ColumnName,
        /// editor type and width are fixed here.
        /// </summary>
        public FHMstTypeGroup(int position, string address)
        {
            // Picks the master type that supplies a field's default-value choices.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.MstTypeGroup.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.ComboCheckBox),
                Caption = "Mst Type Group",
                Position = position,
                Address = address,
                Width = 130
            };
        }
    }
    
    public struct FHIsRequired
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// None of the per-field check columns (required, hide, unload, read-only, label) sets a
        /// Width or IsReadOnly, so the property defaults apply to both.
        /// </summary>
        public FHIsRequired(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.IsRequired.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Check),
                Position = position,
                Address = address,
                Caption = "Is Required"
            };
        }
    }

    public struct FHHide
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// The caption reads Hide but the stored name is IsHidden, so code that reads the row must
        /// use IsHidden.
        /// </summary>
        public FHHide(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.IsHidden.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Check),
                Position = position,
                Address = address,
                Caption = "Hide"
            };
        }
    }

    public struct FHUnload
    {
        public TransColumnPropertiesData colData;
        public FHUnload(int position, string address)
        {
            // Unload sits beside Hide as its own switch; the two are stored separately.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.Unload.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Check),
                Position = position,
                Address = address,
                Caption = "Unload"
            };
        }
    }

    public struct FHIsReadOnly
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Controls whether the field is editable on the configured form. It is separate from this
        /// descriptor's own IsReadOnly, which only locks grid cells such as FHColumnName.
        /// </summary>
        public FHIsReadOnly(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.IsReadOnly.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Check),
                Position = position,
                Address = address,
                Caption = "Is ReadOnly"
            };
        }
    }

    public struct FHIsLabel
    {
        public TransColumnPropertiesData colData;
        public FHIsLabel(int position, string address)
        {
            // The enum member is spelled IsLable; the column name must match it exactly, while the
            // caption reads "Is Label".
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.IsLable.ToString(),
                DataType = Convert.ToString(TalleTor.LandevelEnums.FDataTypes.Check),
                Position = position,
                Address = address,
                Caption = "Is Label"
            };
        }
    }
}
