/*
 * Builds column descriptors for a transaction entry layout. Every struct here wraps one public
 * colData field holding a TransColumnPropertiesData. In it, the column name, data type, caption,
 * master-type group, backing table and column, and display flags are fixed per struct, while
 * position and address come from the caller. A caller constructs the struct, reads colData and
 * passes that object on; nothing here reads it back or keeps shared state, except FHProductAlias,
 * which checks LoginUserSession once at construction. Several structs take a read-only or hidden
 * flag, or a master-type group id, so the same column can be reused with different behaviour. Most
 * structs take column names from LandevelEnums.FCols; FDate, FTime, FBranch, FLocation,
 * FStorageBin and FHeaderRate use FColumnNames instead.
 */
using TalleTor.Constants;
using ZendaVan.BriroRen.Helpers;
using System;



namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// Required date column bound to the FHeader table's Date column; Caption is not set here, so
    /// it keeps whatever default TransColumnPropertiesData gives it.
    /// </summary>
    public struct FIDate
    {
        /// <summary>
        /// The only state of the struct, and a reference, since other structs in this file assign
        /// it null. Copies of the struct therefore share one descriptor object, so a change made
        /// through one copy's colData shows in every copy. A default(FIDate) leaves this field
        /// null.
        /// </summary>
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        /// <summary>
        /// position and address are copied straight into the descriptor without checks, so any
        /// integer and any string, including null, are accepted.
        /// </summary>
        public FIDate(int position, string address)
        {
            // Column, type, table and table-column values are stored as the strings returned by
            // ToString() on the FCols, FDataTypes, FTables and FTableColumns members, not as the
            // typed values themselves.
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.Date.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.DateTime.ToString(),
                IsRequired = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = position,
                Address = address,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.None.ToString()
            };
        }
    }

    /// <summary>
    /// Time column that is hidden and read-only and, unlike FIDate, sets no TableName or
    /// TableColumnName, so this descriptor names no backing table column.
    /// </summary>
    public struct FITime
    {
        /// <summary>
        /// default(FITime) leaves this null, so code that reads colData from a struct that never
        /// ran this constructor must allow for null.
        /// </summary>
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FITime(int position, string address)
        {
            // DataType is String rather than DateTime, so the time is described as text next to
            // the DateTime date column.
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.Time.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.String.ToString(),
                Caption = "Time",
                Position = position,
                Address = address,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }


    /// <summary>
    /// Branch column on FHeader.BranchId using the MstTypeSearch data type over the Branch
    /// master-type group; the two constructors differ only in the read-only flag.
    /// </summary>
    public struct FIBranch
    {
        /// <summary>
        /// Starts as null and is filled by FIBranchColData before either constructor returns.
        /// </summary>
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIBranch(int position, string address)
        {
            // A struct constructor may not call an instance method until every field is definitely
            // assigned, so colData is set to null first and then replaced inside FIBranchColData.
            colData = null;
            FIBranchColData(position, address, false);
        }
        /// <summary>
        /// For example, passing isreadOnly true gives IsReadOnly true while every other setting
        /// matches the two-argument form, which passes false.
        /// </summary>
        public FIBranch(int position, string address, bool isreadOnly)
        {
            colData = null;
            FIBranchColData(position, address, isreadOnly);
        }

        /// <summary>
        /// Writes the descriptor into this struct's own colData. Because it assigns through this,
        /// it affects only the instance under construction, which is why both constructors route
        /// through it.
        /// </summary>
        private void FIBranchColData(int position, string address, bool isreadOnly)
        {
            // MstTypeGroup is a new PrivoLia.MstType carrying only an Id, the Branch group passed
            // through Convert.ToInt64; EditCatogery is MstType here, where FIDate uses None.
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.BranchId.ToString(),
                Caption = "Branch",
                DataType = TalleTor.LandevelEnums.FDataTypes.MstTypeSearch.ToString(),
                IsRequired = true,
                IsReadOnly = isreadOnly,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.Branch)
                },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.MstType.ToString()
            };
        }
    }

    /// <summary>
    /// Destination-branch column stored in FLinkedData.LinkedId rather than FHeader, using the
    /// BranchWithoutAll group and the plain MstType data type instead of the search type used by
    /// FIBranch.
    /// </summary>
    public struct FIToBranch
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIToBranch(int position, string address)
        {
            // No EditCatogery is set, so this column keeps TransColumnPropertiesData's default for
            // that property, unlike FIBranch, which sets MstType.
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.ToBranch.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstType.ToString(),
                Caption = "To Branch",
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.BranchWithoutAll)
                },
                TableName = FTables.FLinkedData.ToString(),
                TableColumnName = FTableColumns.LinkedId.ToString(),
                Position = position,
                Address = address
            };
        }
    }


    /// <summary>
    /// Party account column on FHeader.AccountId whose master-type group id and required flag come
    /// from the caller rather than a fixed group, so one struct serves different account lists.
    /// </summary>
    public struct FIAccount
    {
        /// <summary>
        /// Null until GetColData runs inside whichever constructor is used.
        /// </summary>
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        /// <summary>
        /// Every argument passes through unchanged. For example, (3, addr, true, 12, true) yields
        /// Position 3, IsRequired true, MstTypeGroup.Id 12 and IsReadOnly true.
        /// </summary>
        public FIAccount(int position, string address, bool isRequred, int typeId, bool isReadonly)
        {
            // Must be assigned before GetColData runs, under the same struct definite-assignment
            // rule as in FIBranch.
            colData = null;
            GetColData(position, address, isRequred, typeId, isReadonly);
        }
        /// <summary>
        /// Four-argument form; it passes false for isReadonly, so the party column is not marked
        /// read-only.
        /// </summary>
        public FIAccount(int position, string address, bool isRequred, int typeId)
        {
            colData = null;
            GetColData(position, address, isRequred, typeId, false);
        }

        /// <summary>
        /// Id receives typeId with no conversion or range check, so any int is accepted here,
        /// including zero or a negative value.
        /// </summary>
        private void GetColData(int position, string address, bool isRequred, int typeId, bool isReadonly)
        {
            // Width 390 is the widest fixed width in this file, against 190 for the product
            // columns, 110 for quantity and 100 for the attribute columns.
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.AccountId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstTypeSearch.ToString(),
                IsRequired = isRequred,
                IsReadOnly = isReadonly,
                Caption = "Party",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = typeId
                },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Width = 390,
                Position = position,
                Address = address,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.MstType.ToString()
            };
        }

    }

    /// <summary>
    /// CGST account column on the FSecHeader table, drawn from the TaxAccounts group; FISGSTAccount
    /// and FIIGSTAccount differ from it only in column name, caption and table column.
    /// </summary>
    public struct FICGSTAccount
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FICGSTAccount(int position, string address)
        {
            // Required, with EditCatogery None, matching the other two tax account columns.
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.CGSTAccId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstTypeSearch.ToString(),
                Caption = "CGST A/C",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.TaxAccounts)
                },
                TableName = FTables.FSecHeader.ToString(),
                TableColumnName = FTableColumns.CGSTAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.None.ToString()
            };
        }
    }
    /// <summary>
    /// SGST counterpart of FICGSTAccount, writing to FSecHeader.SGSTAccId from the same TaxAccounts
    /// group.
    /// </summary>
    public struct FISGSTAccount
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FISGSTAccount(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.SGSTAccId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstTypeSearch.ToString(),
                Caption = "SGST A/C",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.TaxAccounts)
                },
                TableName = FTables.FSecHeader.ToString(),
                TableColumnName = FTableColumns.SGSTAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.None.ToString()
            };
        }
    }

    /// <summary>
    /// IGST counterpart of FICGSTAccount, writing to FSecHeader.IGSTAccId from the same TaxAccounts
    /// group.
    /// </summary>
    public struct FIIGSTAccount
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIIGSTAccount(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.IGSTAccId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstTypeSearch.ToString(),
                Caption = "IGST A/C",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.TaxAccounts)
                },
                TableName = FTables.FSecHeader.ToString(),
                TableColumnName = FTableColumns.IGSTAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.None.ToString()
            };
        }
    }


    /// <summary>
    /// Roundoff account column on FSecHeader drawn from the ExpenseAccount group; unlike the three
    /// tax account columns, it does not set IsRequired.
    /// </summary>
    public struct FIRoundoffAccount
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIRoundoffAccount(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.RoundoffAccId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstTypeSearch.ToString(),
                Caption = "Roundoff A/C",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.ExpenseAccount)
                },
                TableName = FTables.FSecHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffAccId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.None.ToString()
            };
        }
    }

    /// <summary>
    /// Tax class column on FHeader.TaxClassId using the TaxClass group and the plain MstType data
    /// type; as with FIBranch, the two constructors differ only in the read-only flag.
    /// </summary>
    public struct FITaxClass
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FITaxClass(int position, string address)
        {
            // The null placeholder satisfies definite assignment so that GetColData can be called
            // on this.
            colData = null;
            GetColData(position, address, false);
        }
        public FITaxClass(int position, string address, bool isreadOnly)
        {
            colData = null;
            GetColData(position, address, isreadOnly);
        }

        /// <summary>
        /// Shares its name with FIAccount.GetColData but is a separate private method of this
        /// struct, taking only the read-only flag.
        /// </summary>
        private void GetColData(int position, string address, bool isreadOnly)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.TaxClassId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstType.ToString(),
                Caption = "Tax Class",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.TaxClass)
                },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.TaxClassId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.None.ToString(),
                IsReadOnly = isreadOnly
            };
        }
    }

    /// <summary>
    /// Hidden voucher type column on FHeader.VoucherTypeId from the VoucherType group; although
    /// hidden, it still names a backing table column.
    /// </summary>
    public struct FIVoucherType
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIVoucherType(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.VoucherTypeId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstType.ToString(),
                Caption = "Voucher Type",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.VoucherType)
                },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.VoucherTypeId.ToString(),
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }
    /// <summary>
    /// Hidden executive column on FHeader.ExecutiveId from the Executive group, built like
    /// FIVoucherType apart from its names.
    /// </summary>
    public struct FIExecutive
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIExecutive(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.ExecutiveId.ToString(),
                Caption = "Executive",
                DataType = TalleTor.LandevelEnums.FDataTypes.MstType.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.Executive)
                },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.ExecutiveId.ToString(),
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Free-text reference bill number on FHeader.RefBillNo, not marked required, with no
    /// master-type group and no EditCatogery.
    /// </summary>
    public struct FIRefBillNo
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIRefBillNo(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.RefBillNo.ToString(),
                Caption = "Ref Bill No",
                DataType = TalleTor.LandevelEnums.FDataTypes.String.ToString(),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillNo.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Reference bill date on FHeader.RefBillDate; it is DateTime typed like FIDate but, unlike it,
    /// not marked required.
    /// </summary>
    public struct FIRefBillDate
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIRefBillDate(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.RefBillDate.ToString(),
                Caption = "Ref Bill Date",
                DataType = TalleTor.LandevelEnums.FDataTypes.DateTime.ToString(),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillDate.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Free-text remarks column on FHeader.Remarks, set up like FIRefBillNo apart from its names.
    /// </summary>
    public struct FIRemarks
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIRemarks(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.Remarks.ToString(),
                Caption = "Remarks",
                DataType = TalleTor.LandevelEnums.FDataTypes.String.ToString(),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Roundoff type column on FSecHeader.RoundoffTypeId; its group id comes from
    /// LandevelEnums.FMstTypeId.RoundoffType rather than from MstTypeGroups, which the other
    /// fixed-group columns use.
    /// </summary>
    public struct FIRoundoffType
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIRoundoffType(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.RoundoffTypeId.ToString(),
                Caption = "Roundoff Type",
                DataType = TalleTor.LandevelEnums.FDataTypes.MstType.ToString(),
                TableName = FTables.FSecHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffTypeId.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.FMstTypeId.RoundoffType)
                },
                Position = position,
                Address = address,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.None.ToString()
            };
        }
    }

    /// <summary>
    /// Roundoff amount column on FSecHeader.RoundoffAmt with the Double data type.
    /// </summary>
    public struct FIRoundoff
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIRoundoff(int position, string address)
        {
            // Marked read-only with EditCatogery None, the same pairing used by the bill value
            // column.
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.RoundoffAmt.ToString(),
                Caption = "Roundoff",
                DataType = TalleTor.LandevelEnums.FDataTypes.Double.ToString(),
                TableName = FTables.FSecHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffAmt.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.None.ToString()
            };
        }

    }

    /// <summary>
    /// Read-only bill total column with no TableName or TableColumnName, so this descriptor names
    /// no backing column. It is styled larger than the rest, with Height 30, FontSize 14 and
    /// FontWeight Bold.
    /// </summary>
    public struct FIBillValue
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIBillValue(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.BillValue.ToString(),
                Caption = "Bill Value",
                DataType = TalleTor.LandevelEnums.FDataTypes.Double.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                Height=30,
                FontSize = 14,
                FontWeight = "Bold",
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.None.ToString()
            };
        }
    }

    /// <summary>
    /// Hidden product alias search column over the Product group, showing the Alias member and
    /// binding to ProductId only when a login value is present.
    /// </summary>
    public struct FHProductAlias
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FHProductAlias(int position, string address)
        {
            // MstTypeGroup carries both Id and Name here, Name being the Product group's
            // ToString() text, while most other columns set only Id.
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.ProductAliasId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstTypeSearch.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.Product),
                    Name = TalleTor.LandevelEnums.MstTypeGroups.Product.ToString()
                },
                Caption = "Product Alias",
                Position = position,
                Address = address,
                Width = 190,
                DisplayMemberPath = "Alias",
                IsHidden = true
            };

            // string.IsNullOrEmpty treats null and empty alike, so BindingMember is left unset in
            // either case and set to the ProductId name string otherwise. The check runs once, at
            // construction, so later changes to LoginUserSession do not alter a descriptor already
            // built.
            if (!string.IsNullOrEmpty(LoginUserSession.LoginMstGetting))
            {
                colData.BindingMember = TalleTor.LandevelEnums.FCols.ProductId.ToString();
            }
        }
    }

    /// <summary>
    /// Required product search column over the Product group with width 190 and no backing table;
    /// its settings match FHeaderProduct's.
    /// </summary>
    public struct FHProduct
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FHProduct(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.ProductId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstTypeSearch.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.Product)
                },
                Caption = "Product",
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 190
            };
        }
    }

    /// <summary>
    /// Brand column over the ProductBrand group with width 100, where the caller sets both
    /// read-only and hidden. FICategory, FISubCategory, FIType, FISize and FIColour follow the same
    /// shape, each with its own group.
    /// </summary>
    public struct FIBrand
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        /// <summary>
        /// Argument order is isReadOnly then isHidden. For example, (5, addr, false, true) gives
        /// Position 5, IsReadOnly false and IsHidden true.
        /// </summary>
        public FIBrand(int position, string address, bool isReadOnly, bool isHidden)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.BrandId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstType.ToString(),
                Caption = "Brand",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.ProductBrand)
                },
                Position = position,
                Address = address,
                IsHidden = isHidden,
                Width = 100,
                IsReadOnly = isReadOnly
            };
        }
    }

    /// <summary>
    /// Category attribute column over the ProductCategory group, shaped like FIBrand.
    /// </summary>
    public struct FICategory
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FICategory(int position, string address, bool isReadOnly, bool isHidden)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.CategoryId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstType.ToString(),
                Caption = "Category",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.ProductCategory)
                },
                Position = position,
                Address = address,
                IsHidden = isHidden,
                Width = 100,
                IsReadOnly = isReadOnly
            };
        }
    }

    /// <summary>
    /// Sub category attribute column over the ProductSubCategory group; nothing in this struct
    /// links it to the category column.
    /// </summary>
    public struct FISubCategory
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FISubCategory(int position, string address, bool isReadOnly, bool isHidden)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.SubCategoryId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstType.ToString(),
                Caption = "Sub Category",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.ProductSubCategory)
                },
                Position = position,
                Address = address,
                IsHidden = isHidden,
                Width = 100,
                IsReadOnly = isReadOnly
            };
        }
    }

    /// <summary>
    /// Type attribute column over the ProductType group, with its column name taken from
    /// FCols.TypeId.
    /// </summary>
    public struct FIType
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIType(int position, string address, bool isReadOnly, bool isHidden)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.TypeId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstType.ToString(),
                Caption = "Type",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.ProductType)
                },
                Position = position,
                Address = address,
                IsHidden = isHidden,
                Width = 100,
                IsReadOnly = isReadOnly
            };
        }
    }

    /// <summary>
    /// Size attribute column over the ProductSize group, shaped like FIBrand.
    /// </summary>
    public struct FISize
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FISize(int position, string address, bool isReadOnly, bool isHidden)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.SizeId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstType.ToString(),
                Caption = "Size",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.ProductSize)
                },
                Position = position,
                Address = address,
                IsHidden = isHidden,
                Width = 100,
                IsReadOnly = isReadOnly
            };
        }
    }

    /// <summary>
    /// Colour attribute column over the ProductColour group, shaped like FIBrand.
    /// </summary>
    public struct FIColour
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIColour(int position, string address, bool isReadOnly, bool isHidden)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.ColourId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstType.ToString(),
                Caption = "Colour",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.ProductColour)
                },
                Position = position,
                Address = address,
                IsHidden = isHidden,
                Width = 100,
                IsReadOnly = isReadOnly
            };
        }
    }

    /// <summary>
    /// Part number column with the String data type, width 100 and caller-set flags like the
    /// attribute columns, but with no MstTypeGroup. FIDesignNo and FIStyleNo follow this shape.
    /// </summary>
    public struct FIPartNo
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIPartNo(int position, string address, bool isReadOnly, bool isHidden)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.PartNo.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.String.ToString(),
                Caption = "Part No",
                Position = position,
                Address = address,
                IsHidden = isHidden,
                Width = 100,
                IsReadOnly = isReadOnly
            };
        }
    }

    /// <summary>
    /// Design number text column, built like FIPartNo apart from its names.
    /// </summary>
    public struct FIDesignNo
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIDesignNo(int position, string address, bool isReadOnly, bool isHidden)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.DesignNo.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.String.ToString(),
                Caption = "Design No",
                Position = position,
                Address = address,
                IsHidden = isHidden,
                Width = 100,
                IsReadOnly = isReadOnly
            };
        }
    }

    /// <summary>
    /// Style number text column, built like FIPartNo apart from its names.
    /// </summary>
    public struct FIStyleNo
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIStyleNo(int position, string address, bool isReadOnly, bool isHidden)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.StyleNo.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.String.ToString(),
                Caption = "Style No",
                Position = position,
                Address = address,
                IsHidden = isHidden,
                Width = 100,
                IsReadOnly = isReadOnly
            };
        }
    }

    /// <summary>
    /// Same product alias settings as FHProductAlias but without the LoginUserSession check, so
    /// BindingMember is never set by this struct.
    /// </summary>
    public struct FProductAlias
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FProductAlias(int position, string address)
        {

            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.ProductAliasId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstTypeSearch.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.Product),
                    Name = TalleTor.LandevelEnums.MstTypeGroups.Product.ToString()
                },
                Caption = "Product Alias",
                Position = position,
                Address = address,
                Width = 190,
                DisplayMemberPath = "Alias",
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Hidden String column carrying the Product group, with BindingMember always set to the
    /// ProductId name string; in the alias columns that binding is conditional or absent.
    /// </summary>
    public struct FProductCode
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FProductCode(int position, string address)
        {
            // DisplayMemberPath is "Code" here, where the two alias columns use "Alias";
            // MstTypeGroup is set even though DataType is String, not MstTypeSearch.
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.ProductCode.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.String.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.Product),
                    Name = TalleTor.LandevelEnums.MstTypeGroups.Product.ToString()
                },
                Caption = "Product Code",
                Position = position,
                Address = address,
                Width = 190,
                BindingMember = TalleTor.LandevelEnums.FCols.ProductId.ToString(),
                DisplayMemberPath = "Code",
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Required barcode text column, width 190, with DisableEnterKey set and no master-type group
    /// or backing table.
    /// </summary>
    public struct FProductBarcode
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FProductBarcode(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.BarCode.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.String.ToString(),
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
    /// Product search column whose settings match FHProduct's: required, width 190, Product group,
    /// no backing table.
    /// </summary>
    public struct FHeaderProduct
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FHeaderProduct(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.ProductId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstTypeSearch.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.Product)
                },
                Caption = "Product",
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 190
            };
        }
    }

    /// <summary>
    /// Required Int quantity column, width 110, carrying a CommonMstData whose Name is the string
    /// "1".
    /// </summary>
    public struct FHQty
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FHQty(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.Qty.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.Int.ToString(),
                CommonMst = new CommonMstData()
                {
                    Name = "1"
                },
                Position = position,
                Caption = "Qty",
                Address = address,
                IsRequired = true,
                Width = 110
            };
        }
    }

    /// <summary>
    /// Required Float rate column named through FColumnNames.HRate, width 100, with no backing
    /// table column.
    /// </summary>
    public struct FHeaderRate
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FHeaderRate(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.HRate.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.Float.ToString(),
                Position = position,
                Address = address,
                Caption = "Rate",
                Width = 100,
                IsRequired = true
            };
        }
    }

    /// <summary>
    /// Date column matching FIDate except that its name comes from FColumnNames.Date rather than
    /// FCols.Date.
    /// </summary>
    public struct FDate
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FDate(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Date.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.DateTime.ToString(),
                IsRequired = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = position,
                Address = address,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.None.ToString()
            };
        }
    }

    /// <summary>
    /// Hidden, read-only time column matching FITime except that its name comes from
    /// FColumnNames.Time.
    /// </summary>
    public struct FTime
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FTime(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Time.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.String.ToString(),
                Caption = "Time",
                Position = position,
                Address = address,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Branch search column on FHeader.BranchId that, unlike FIBranch, sets no Caption or
    /// EditCatogery and has no read-only option.
    /// </summary>
    public struct FBranch
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FBranch(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Branch.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstTypeSearch.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.Branch)
                },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Required location column from the Location group, bound to the AccHeader table's LocationId
    /// column.
    /// </summary>
    public struct FLocation
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FLocation(int position, string address)
        {
            // Uses the plain MstType data type, while FBranch above uses MstTypeSearch.
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Location.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstType.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.Location)
                },
                TableName = FTables.AccHeader.ToString(),
                TableColumnName = FTableColumns.LocationId.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Required storage bin column on AccHeader.BinId from the StorageBin group, and the only
    /// column in this file whose EditCatogery is Mst.
    /// </summary>
    public struct FStorageBin
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FStorageBin(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.StorageBin.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstType.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.StorageBin)
                },
                TableName = FTables.AccHeader.ToString(),
                TableColumnName = FTableColumns.BinId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.Mst.ToString()
            };
        }
    }
}
