/*
 * Builds preset grid-column descriptions. Each struct holds one public colData field, and its
 * constructor fills a new TransColumnPropertiesData with a fixed column name, data type and, for
 * most, a caption, width and flags. The caller supplies only the position and address, and for a
 * few presets also the caption, width, required, read-only or hidden settings. Column, data-type
 * and table names come from enum ToString calls, so each equals the enum member's name. Many
 * presets also link the column to FBuyBack, FAccounts or FBillsAdj through TableName and
 * TableColumnName. Properties left out of an initializer keep whatever default
 * TransColumnPropertiesData gives them.
 */
using ZendaVan.BriroRen.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using System.Windows.Threading;
using TalleTor.Helpers;
using ValdaVio;
using System.Windows.Interop;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Models;


namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// Describes an integer column that is both hidden and read-only, so it holds a value the user
    /// neither sees nor edits.
    /// </summary>
    public struct CustomerId
    {
        /// <summary>
        /// The only state of the preset. Creating the struct with new CustomerId() or default skips
        /// the constructor below, so colData then holds its default value rather than a filled
        /// column.
        /// </summary>
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Sets no caption or width. Those properties keep the defaults of
        /// TransColumnPropertiesData.
        /// </summary>
        public CustomerId(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustomerId.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Text column whose caption, width, required and read-only flags all come from the caller,
    /// unlike CustMobileNo, which fixes its caption.
    /// </summary>
    public struct CustName
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Caption is passed in here because this column, unlike the other text presets nearby, has
        /// no fixed caption text.
        /// </summary>
        public CustName(int position, string caption, double width, bool isRequired, bool isReadOnly, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustName.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Caption = caption,
                Position = position,
                Address = address,
                IsRequired = isRequired,
                IsReadOnly = isReadOnly,
                Width = width
            };
        }
    }

    /// <summary>
    /// DateTime column with a fixed width of 150 and no caption. TableName and TableColumnName are
    /// not set, so the preset carries no table link.
    /// </summary>
    public struct OR
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Only position and address vary. Every other setting is fixed, so two calls differ only
        /// in placement.
        /// </summary>
        public OR(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.OR.ToString(),
                DataType = FDataTypes.DateTime.ToString(),
                Position = position,
                Address = address,
                Width = 150,
            };
        }
    }

    /// <summary>
    /// Text column fixed to the caption "Mobile No". Width, required and read-only flags are left
    /// to the caller.
    /// </summary>
    public struct CustMobileNo
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// The caller decides isRequired here, whereas CustEmail and the address presets take no
        /// required flag and leave IsRequired at its default.
        /// </summary>
        public CustMobileNo(int position, double width, bool isRequired, bool isReadOnly, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustMobileNo.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Caption = "Mobile No",
                Position = position,
                Address = address,
                IsRequired = isRequired,
                IsReadOnly = isReadOnly,
                Width = width
            };
        }
    }

    /// <summary>
    /// Text column captioned "Email" whose visibility, editability and width are chosen by the
    /// caller.
    /// </summary>
    public struct CustEmail
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// The isHidden parameter lets the same preset serve layouts that show or hide the email
        /// column without another struct.
        /// </summary>
        public CustEmail(int position, double width, bool isReadOnly, string address, bool isHidden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustEmail.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Caption = "Email",
                IsHidden = isHidden,
                Position = position,
                IsReadOnly = isReadOnly,
                Address = address,
                Width = width
            };
        }
    }

    /// <summary>
    /// One of three address text columns that differ only in column name and caption. Each has a
    /// fixed width of 200 and caller-controlled visibility.
    /// </summary>
    public struct CustAddress1
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Read-only and required are not set, so an address column is editable or optional exactly
        /// as the TransColumnPropertiesData defaults make it.
        /// </summary>
        public CustAddress1(int position, string address, bool isHidden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustAddress1.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Caption = "Address1",
                IsHidden = isHidden,
                Position = position,
                Address = address,
                Width = 200
            };
        }
    }

    /// <summary>
    /// Same shape as CustAddress1, mapped to the CustAddress2 column name with caption "Address2".
    /// </summary>
    public struct CustAddress2
    {
        public TransColumnPropertiesData colData;

        public CustAddress2(int position, string address, bool isHidden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustAddress2.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Caption = "Address2",
                IsHidden = isHidden,
                Position = position,
                Address = address,
                Width = 200
            };
        }
    }

    /// <summary>
    /// Same shape as CustAddress1, mapped to the CustAddress3 column name with caption "Address3".
    /// </summary>
    public struct CustAddress3
    {
        public TransColumnPropertiesData colData;

        public CustAddress3(int position, string address, bool isHidden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustAddress3.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Caption = "Address3",
                IsHidden = isHidden,
                Position = position,
                Address = address,
                Width = 200
            };
        }
    }

    /// <summary>
    /// Text column captioned "GSTN". Its read-only flag, visibility and width come from the caller,
    /// matching the CustEmail parameter set.
    /// </summary>
    public struct CustGSTN
    {
        public TransColumnPropertiesData colData;

        public CustGSTN(int position, double width, bool isReadOnly, string address, bool isHidden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustGSTN.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Caption = "GSTN",
                IsHidden = isHidden,
                Position = position,
                IsReadOnly = isReadOnly,
                Address = address,
                Width = width
            };
        }
    }

    /// <summary>
    /// Button column with DisableEnterKey set to true, and with no caption or width, so those stay
    /// at their defaults.
    /// </summary>
    public struct Search
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// This is the one preset here that sets DisableEnterKey. No other struct in this set
        /// changes that flag.
        /// </summary>
        public Search(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Search.ToString(),
                DataType = FDataTypes.Button.ToString(),
                DisableEnterKey = true,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only button column captioned "Fill" with a width of 70.
    /// </summary>
    public struct Fill
    {
        public TransColumnPropertiesData colData;

        public Fill(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Fill.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Caption = "Fill",
                Width = 70,
                IsReadOnly = true,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// ComboBox column for the Product master group, required, and linked to ProductId in FBuyBack.
    /// </summary>
    public struct ProductVariant
    {
        public TransColumnPropertiesData colData;

        public ProductVariant(int position, string address)
        {
            // MstTypeGroup.Id is the underlying numeric value of the MstTypeGroups.Product enum
            // member, through Convert.ToInt64, and Name is that member's name, so both are derived
            // from one enum value.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ProductVariant.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64((MstTypeGroups.Product)),
                    Name = MstTypeGroups.Product.ToString()
                },
                Caption = "Product",
                Width = 120,
                IsRequired = true,
                Position = position,
                Address = address,
                TableName = FTables.FBuyBack.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString()
            };
        }
    }

    /// <summary>
    /// ComboBox for the Brand master group, linked to BrandId in FBuyBack. Unlike ProductVariant it
    /// does not set IsRequired.
    /// </summary>
    public struct Brand
    {
        public TransColumnPropertiesData colData;

        public Brand(int position, string address)
        {
            // The Id and Name pair follows the same enum-derived pattern as ProductVariant.
            // Changing the enum's numeric value changes the Id stored here.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Brand.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64((MstTypeGroups.Brand)),
                    Name = MstTypeGroups.Brand.ToString()
                },
                Caption = "Brand",
                Width = 120,
                TableName = FTables.FBuyBack.ToString(),
                TableColumnName = FTableColumns.BrandId.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// ComboBox for the Category master group, linked to CategoryId in FBuyBack and optional like
    /// Brand.
    /// </summary>
    public struct Category
    {
        public TransColumnPropertiesData colData;

        public Category(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Category.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64((MstTypeGroups.Category)),
                    Name = MstTypeGroups.Category.ToString()
                },
                Caption = "Category",
                Width = 120,
                TableName = FTables.FBuyBack.ToString(),
                TableColumnName = FTableColumns.CategoryId.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// ComboBox for the Color master group. It is the only one of the four FBuyBack-style combo
    /// presets that sets no TableName or TableColumnName.
    /// </summary>
    public struct Color
    {
        public TransColumnPropertiesData colData;

        public Color(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Color.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64((MstTypeGroups.Color)),
                    Name = MstTypeGroups.Color.ToString()
                },
                Caption = "Color",
                Width = 120,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Numeric quantity column captioned "Qty", width 70, linked to Qty in FBuyBack. BBAmt's
    /// formula refers to this column by name.
    /// </summary>
    public struct BBQty
    {
        public TransColumnPropertiesData colData;

        public BBQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BBQty.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "Qty",
                Width = 70,
                TableName = FTables.FBuyBack.ToString(),
                TableColumnName = FTableColumns.Qty.ToString()
            };
        }
    }

    /// <summary>
    /// Decimal rate column captioned "Rate", width 70, linked to Rate in FBuyBack. BBAmt's formula
    /// also refers to it by name.
    /// </summary>
    public struct BBRate
    {
        public TransColumnPropertiesData colData;

        public BBRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BBRate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Rate",
                Width = 70,
                TableName = FTables.FBuyBack.ToString(),
                TableColumnName = FTableColumns.Rate.ToString()
            };
        }
    }

    /// <summary>
    /// Read-only, required decimal column whose value is described by a formula rather than typed
    /// in. It has no table link of its own.
    /// </summary>
    public struct BBAmt
    {
        public TransColumnPropertiesData colData;

        public BBAmt(int position, string address)
        {
            // The column name comes from FCols rather than FColumnNames, the only preset here that
            // uses that enum.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.BBAmt.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Amount",
                Width = 70,
                Formula = "BBQty*BBRate",
                IsReadOnly = true,
                IsRequired = true
            };
        }
    }

    /// <summary>
    /// Text column linked to Narration in FBuyBack, with width 75 and no caption.
    /// </summary>
    public struct Narration
    {
        public TransColumnPropertiesData colData;

        public Narration(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Narration.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Position = position,
                Address = address,
                TableName = FTables.FBuyBack.ToString(),
                TableColumnName = FTableColumns.Narration.ToString(),
                Width = 75
            };
        }
    }

    /// <summary>
    /// Required account picker of the ComboBoxAccounts data type, captioned "Account" and linked to
    /// ContraAccountId in FAccounts.
    /// </summary>
    public struct PayAccount
    {
        public TransColumnPropertiesData colData;

        public PayAccount(int position, string address)
        {
            // Uses the Accounts master group, as PayHeaderAccount does, but the two write to
            // different FAccounts columns: ContraAccountId here and AccountId there.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PayAccount.ToString(),
                DataType = FDataTypes.ComboBoxAccounts.ToString(),
                Position = position,
                Address = address,
                Caption = "Account",
                TableName = FTables.FAccounts.ToString(),
                TableColumnName = FTableColumns.ContraAccountId.ToString(),
                Width = 200,
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64((MstTypeGroups.Accounts)),
                    Name = MstTypeGroups.Accounts.ToString()
                },
                IsRequired = true
            };
        }
    }

    /// <summary>
    /// Hidden, read-only ComboBoxText column that is named Party rather than after the struct, and
    /// linked to AccountId in FAccounts.
    /// </summary>
    public struct PayHeaderAccount
    {
        public TransColumnPropertiesData colData;

        public PayHeaderAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Party.ToString(),
                DataType = FDataTypes.ComboBoxText.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                TableName = FTables.FAccounts.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Width = 200,
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64((MstTypeGroups.Accounts)),
                    Name = MstTypeGroups.Accounts.ToString()
                }
            };
        }
    }

    /// <summary>
    /// Decimal column captioned "Amount", width 100, linked to Amount in FAccounts. Its column name
    /// is FColumnNames.Payments.
    /// </summary>
    public struct PayAmount
    {
        public TransColumnPropertiesData colData;

        public PayAmount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Payments.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Amount",
                Width = 100,
                TableName = FTables.FAccounts.ToString(),
                TableColumnName = FTableColumns.Amount.ToString()
            };
        }
    }

    /// <summary>
    /// ComboBox column captioned "InstrumentType", width 150, linked to InstrumentType in
    /// FAccounts.
    /// </summary>
    public struct PayInstrumentType
    {
        public TransColumnPropertiesData colData;

        public PayInstrumentType(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.InstrumentType.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64((FMstTypeId.InstType)),
                },
                Position = position,
                Address = address,
                Caption = "InstrumentType",
                TableName = FTables.FAccounts.ToString(),
                TableColumnName = FTableColumns.InstrumentType.ToString(),
                Width = 150,
            };
        }
    }

    /// <summary>
    /// Date column, the Date data type rather than the DateTime type used by OR. It is captioned
    /// "InstrumentDate" and linked to InstrumentDate in FAccounts.
    /// </summary>
    public struct PayInstrumentDate
    {
        public TransColumnPropertiesData colData;

        public PayInstrumentDate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.InstrumentDate.ToString(),
                DataType = FDataTypes.Date.ToString(),
                Position = position,
                Address = address,
                Caption = "InstrumentDate",
                TableName = FTables.FAccounts.ToString(),
                TableColumnName = FTableColumns.InstrumentDate.ToString(),
                Width = 150,
            };
        }
    }

    /// <summary>
    /// Text column captioned "Instrument Details", width 150, linked to InstrumentDetails in
    /// FAccounts.
    /// </summary>
    public struct PayInstrumentDetails
    {
        public TransColumnPropertiesData colData;

        public PayInstrumentDetails(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.InstrumentDetails.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Position = position,
                Address = address,
                Caption = "Instrument Details",
                TableName = FTables.FAccounts.ToString(),
                TableColumnName = FTableColumns.InstrumentDetails.ToString(),
                Width = 150,
            };
        }
    }

    /// <summary>
    /// Text column captioned "InstrumentNo", width 150, linked to InstrumentNo in FAccounts.
    /// </summary>
    public struct PayInstrumentNo
    {
        public TransColumnPropertiesData colData;

        public PayInstrumentNo(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.InstrumentNo.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Position = position,
                Address = address,
                Caption = "InstrumentNo",
                TableName = FTables.FAccounts.ToString(),
                TableColumnName = FTableColumns.InstrumentNo.ToString(),
                Width = 150,
            };
        }
    }

    /// <summary>
    /// ComboBox for the Executive master group, width 150. Unlike the other payment presets it sets
    /// no table link.
    /// </summary>
    public struct PayExecutive
    {
        public TransColumnPropertiesData colData;

        public PayExecutive(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PayExecutive.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                Position = position,
                Address = address,
                Caption = "Executive",
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64((MstTypeGroups.Executive)),
                    Name = MstTypeGroups.Executive.ToString(),
                },
                Width = 150,
            };
        }
    }

    /// <summary>
    /// Text column captioned "Narration" and linked to the Narration column of FAccounts. Narration
    /// uses the same table column name under FBuyBack, so TableName is what tells them apart.
    /// </summary>
    public struct PayNarration
    {
        public TransColumnPropertiesData colData;

        public PayNarration(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PayNarration.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Position = position,
                Address = address,
                Caption = "Narration",
                Width = 150,
                TableName = FTables.FAccounts.ToString(),
                TableColumnName = FTableColumns.Narration.ToString(),
            };
        }
    }

    /// <summary>
    /// Image column captioned and tooltipped "Auto Adjust". It sets no width and no table link.
    /// </summary>
    public struct BAAutoAdjust
    {
        public TransColumnPropertiesData colData;

        public BAAutoAdjust(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BAAutoAdjust.ToString(),
                DataType = FDataTypes.Image.ToString(),
                Position = position,
                Address = address,
                Caption = "Auto Adjust",
                ToolTip = "Auto Adjust",
            };
        }
    }

    /// <summary>
    /// Hidden, read-only ComboBoxText column linked to PendingId in FBillsAdj. It is the only
    /// FBillsAdj-linked preset besides BAAdjustments.
    /// </summary>
    public struct BAPendingId
    {
        public TransColumnPropertiesData colData;

        public BAPendingId(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BAPendingId.ToString(),
                DataType = FDataTypes.ComboBoxText.ToString(),
                Caption = "PendingId",
                IsHidden = true,
                IsReadOnly = true,
                Width = 100,
                TableName = FTables.FBillsAdj.ToString(),
                TableColumnName = FTableColumns.PendingId.ToString(),
                Position = position,
                Address = address,
            };
        }
    }

    /// <summary>
    /// Read-only column captioned "Date" that uses the TextBox data type rather than Date.
    /// </summary>
    public struct BADate
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Because the type is TextBox, the date is shown as text. Changing it to FDataTypes.Date
        /// would alter how the column is treated wherever data types are read.
        /// </summary>
        public BADate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BADate.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Caption = "Date",
                IsReadOnly = true,
                Width = 100,
                Position = position,
                Address = address,
            };
        }
    }

    /// <summary>
    /// Read-only text column captioned "Voucher No", width 90, with no table link.
    /// </summary>
    public struct BAVoucherNo
    {
        public TransColumnPropertiesData colData;

        public BAVoucherNo(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BAVoucherNo.ToString(),
                Caption = "Voucher No",
                DataType = FDataTypes.TextBox.ToString(),
                IsReadOnly = true,
                Width = 90,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only text column captioned "Ref Bill No", width 100, with no table link.
    /// </summary>
    public struct BARefBillNo
    {
        public TransColumnPropertiesData colData;

        public BARefBillNo(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BARefBillNo.ToString(),
                Caption = "Ref Bill No",
                DataType = FDataTypes.TextBox.ToString(),
                IsReadOnly = true,
                Width = 100,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only column captioned "Ref Bill Date" that, like BADate, uses TextBox rather than a
    /// date type.
    /// </summary>
    public struct BARefBillDate
    {
        public TransColumnPropertiesData colData;

        public BARefBillDate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BARefBillDate.ToString(),
                Caption = "Ref Bill Date",
                DataType = FDataTypes.TextBox.ToString(),
                IsReadOnly = true,
                Width = 100,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only decimal column captioned "Pending Raised", width 100, with no table link.
    /// </summary>
    public struct BAPendingRaised
    {
        public TransColumnPropertiesData colData;

        public BAPendingRaised(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BAPendingRaised.ToString(),
                Caption = "Pending Raised",
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                Width = 100,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only decimal column captioned "Balance", width 100, with no table link.
    /// </summary>
    public struct BABalance
    {
        public TransColumnPropertiesData colData;

        public BABalance(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BABalance.ToString(),
                Caption = "Balance",
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                Width = 100,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Image column captioned "Adjust", width 60, with the same text as its tooltip.
    /// </summary>
    public struct BAAdjust
    {
        public TransColumnPropertiesData colData;

        public BAAdjust(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BAAdjust.ToString(),
                Caption = "Adjust",
                DataType = FDataTypes.Image.ToString(),
                Width = 60,
                Position = position,
                Address = address,
                ToolTip = "Adjust"
            };
        }
    }

    /// <summary>
    /// Editable decimal column captioned "Amount Adjust", linked to AmountAdjust in FBillsAdj. It
    /// is the only editable amount among the BA presets.
    /// </summary>
    public struct BAAdjustments
    {
        public TransColumnPropertiesData colData;

        public BAAdjustments(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BAAdjustments.ToString(),
                Caption = "Amount Adjust",
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.FBillsAdj.ToString(),
                TableColumnName = FTableColumns.AmountAdjust.ToString(),
                Width = 100,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only, required numeric column captioned "Total Qty", with no width set.
    /// </summary>
    public struct BCROTotalQty
    {
        public TransColumnPropertiesData colData;

        public BCROTotalQty(int position, string address)
        {
            // Shares FColumnNames.BCTotalQty with the BCTotalQty preset, so both produce the same
            // column name and differ only in being read-only and in width.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BCTotalQty.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "Total Qty",
                IsReadOnly = true,
                IsRequired = true,
            };
        }
    }

    /// <summary>
    /// Read-only ComboBoxText column captioned "Product", width 200, drawn from the SampleProduct
    /// master group. It is named FColumnNames.Product rather than ProductVariant's name.
    /// </summary>
    public struct GetProduct
    {
        public TransColumnPropertiesData colData;

        public GetProduct(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.ComboBoxText.ToString(),
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64((MstTypeGroups.SampleProduct)),
                    Name = MstTypeGroups.SampleProduct.ToString()
                },
                Caption = "Product",
                Width = 200,
                IsReadOnly = true,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Required numeric column captioned "Qty", width 80, named FColumnNames.Qty, which is distinct
    /// from the BBQty and BCQty names.
    /// </summary>
    public struct GetQty
    {
        public TransColumnPropertiesData colData;

        public GetQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "Qty",
                IsRequired = true,
                Width = 80
            };
        }
    }

    /// <summary>
    /// Editable, required counterpart of BCROTotalQty with width 100, under the same BCTotalQty
    /// column name.
    /// </summary>
    public struct BCTotalQty
    {
        public TransColumnPropertiesData colData;

        public BCTotalQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BCTotalQty.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "Total Qty",
                Width = 100,
                IsRequired = true,
            };
        }
    }

    /// <summary>
    /// Numeric column with only a caption of "Qty". Width, required and read-only all stay at their
    /// defaults.
    /// </summary>
    public struct BCQty
    {
        public TransColumnPropertiesData colData;

        public BCQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BCQty.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "Qty",
            };
        }
    }

    /// <summary>
    /// Button column captioned "Generate", width 100. Its column name is FColumnNames.Generate, not
    /// BCGenerate.
    /// </summary>
    public struct BCGenerate
    {
        public TransColumnPropertiesData colData;

        public BCGenerate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Generate.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Caption = "Generate",
                Width = 100,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Button column captioned "Recalculate Margin". Its width of 190 is wider than the other
    /// buttons so the longer caption fits.
    /// </summary>
    public struct BCRecalculateMargin
    {
        public TransColumnPropertiesData colData;

        public BCRecalculateMargin(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RecalculateMargin.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Width = 190,
                Caption = "Recalculate Margin",
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Decimal column captioned "CV Amount" whose read-only flag, visibility and width are all
    /// supplied by the caller.
    /// </summary>
    public struct CVAmount
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// The isReadonly parameter, spelled with a lowercase "o", is passed to IsReadOnly. Width
        /// is a double, matching the other caller-set widths.
        /// </summary>
        public CVAmount(int position, string address, bool isReadonly, bool isHidden, double width)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CVAmount.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsHidden = isHidden,
                Caption = "CV Amount",
                Position = position,
                Address = address,
                IsReadOnly = isReadonly,
                Width = width
            };
        }
    }
}
