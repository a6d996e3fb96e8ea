-- The company database of the set-up program (DorriRio): Create New Company runs this script
-- with the database name and the folder of its files replaced by the chosen ones, cut into
-- batches at GO lines. It creates the database and the tables that the set-up then writes and
-- reads: the licence record (dbo.SecurityAuthorization, dbo.ECRSecurityAuthorization), the
-- release records (dbo.LConfig, dbo.ReleaseInfo), the company row (dbo.CompanyDetails) and the
-- tables of the default values (DefaultValuesInsertion*.cs). Its inserts give their values by
-- position, so each table holds those columns in that order; a column whose name the first
-- commit does not show is marked "name not shown".

CREATE DATABASE [LandevelData]
ON PRIMARY (NAME = N'LandevelData', FILENAME = N'D:\SQL\LandevelData.mdf')
LOG ON (NAME = N'LandevelData_log', FILENAME = N'D:\SQL\LandevelData_log.ldf')
GO

USE [LandevelData]
GO

-- The licence record, inserted through OPENXML with the table's own columns. Its company,
-- contact person, mobile number and e-mail go to dbo.CompanyDetails, which the licence screens
-- join to it and read those four from.
CREATE TABLE [dbo].[SecurityAuthorization](
    [MachineId] [nvarchar](250) NOT NULL DEFAULT(''),
    [DataBaseId] [int] NOT NULL DEFAULT(0),
    [DataBaseName] [nvarchar](250) NOT NULL DEFAULT(''),
    [AuthorizedKey] [nvarchar](max) NOT NULL DEFAULT(''),
    [AuthorizedDate] [nvarchar](250) NOT NULL DEFAULT(''),
    [AuthorizedTime] [nvarchar](250) NOT NULL DEFAULT(''),
    [ReleaseNo] [nvarchar](250) NOT NULL DEFAULT(''),
    [Status] [int] NOT NULL,
    [Module] [int] NOT NULL,
    [LANUsers] [int] NOT NULL,
    [OnlineUsers] [int] NOT NULL,
    [MobileUsers] [int] NOT NULL,
    [Remarks] [nvarchar](max) NOT NULL DEFAULT(''),
    [Address] [nvarchar](max) NOT NULL DEFAULT(''),
    [PaymentDetails] [nvarchar](max) NOT NULL DEFAULT(''),
    [SaleValue] [decimal](18, 2) NOT NULL DEFAULT(0),
    [AMC] [decimal](18, 2) NOT NULL DEFAULT(0),
    [Executive] [nvarchar](250) NOT NULL DEFAULT(''),
    [IssuedDate] [date] NULL,
    [AMCDate] [date] NULL,
    [GraceDays] [int] NOT NULL DEFAULT(0),
    [BranchId] [bigint] NOT NULL DEFAULT(0),
    [MstId] [bigint] NOT NULL DEFAULT(0))

-- The same record with its licence fields encrypted.
CREATE TABLE [dbo].[ECRSecurityAuthorization](
    [MachineId] [nvarchar](max) NOT NULL DEFAULT(''),
    [DataBaseId] [int] NOT NULL DEFAULT(0),
    [DataBaseName] [nvarchar](250) NOT NULL DEFAULT(''),
    [AuthorizedKey] [nvarchar](max) NOT NULL DEFAULT(''),
    [AuthorizedDate] [nvarchar](max) NOT NULL DEFAULT(''),
    [AuthorizedTime] [nvarchar](max) NOT NULL DEFAULT(''),
    [ReleaseNo] [nvarchar](max) NOT NULL DEFAULT(''),
    [Status] [nvarchar](max) NOT NULL,
    [Module] [nvarchar](max) NOT NULL,
    [LANUsers] [nvarchar](max) NOT NULL,
    [OnlineUsers] [nvarchar](max) NOT NULL,
    [MobileUsers] [nvarchar](max) NOT NULL,
    [Remarks] [nvarchar](max) NOT NULL DEFAULT(''),
    [Address] [nvarchar](max) NOT NULL DEFAULT(''),
    [PaymentDetails] [nvarchar](max) NOT NULL DEFAULT(''),
    [SaleValue] [decimal](18, 2) NOT NULL DEFAULT(0),
    [AMC] [decimal](18, 2) NOT NULL DEFAULT(0),
    [Executive] [nvarchar](250) NOT NULL DEFAULT(''),
    [IssuedDate] [date] NULL,
    [AMCDate] [date] NULL,
    [GraceDays] [int] NOT NULL DEFAULT(0),
    [BranchId] [bigint] NOT NULL DEFAULT(0),
    [MstId] [bigint] NOT NULL DEFAULT(0))

-- The program's release: release date, release number (twice), AMC date, licence module,
-- system code, when, database type and mode.
CREATE TABLE [dbo].[LConfig](
    [EntityId] [int] IDENTITY(1,1) NOT NULL,
    [LCurrentDate] [nvarchar](250) NOT NULL,
    [LCurrentVersion] [int] NOT NULL,
    [LVersion] [int] NOT NULL,
    [LDate] [nvarchar](250) NOT NULL,
    [LModule] [nvarchar](250) NOT NULL,
    [SystemCode] [nvarchar](250) NOT NULL,      -- name not shown
    [CreatedDate] [datetime] NOT NULL,          -- name not shown
    [LType] [nvarchar](250) NOT NULL,
    [LMode] [nvarchar](250) NOT NULL)

-- One row for each release applied (dates and time as dbo.OtherReleaseInfo keeps them).
CREATE TABLE [dbo].[ReleaseInfo](
    [EntityId] [int] IDENTITY(1,1) NOT NULL,
    [ReleaseNo] [int] NOT NULL,
    [ReleaseDate] [datetime] NOT NULL,          -- name not shown
    [UpdatedDate] [datetime] NOT NULL,          -- name not shown
    [UpdatedTime] [nvarchar](250) NOT NULL,     -- name not shown
    [MinorReleaseNo] [int] NOT NULL)

-- The company: the fields of the printable company data in their order, then the ZRA flag,
-- the currency, the release location, and the columns that later releases add.
CREATE TABLE [dbo].[CompanyDetails](
    [CompanyName] [nvarchar](250) NOT NULL,
    [AccountingYearFromDate] [date] NOT NULL,
    [AccountingYearToDate] [date] NOT NULL,
    [CompanyCode] [nvarchar](250) NOT NULL,
    [Address1] [nvarchar](250) NOT NULL,
    [Address2] [nvarchar](250) NOT NULL,
    [City] [nvarchar](250) NOT NULL,
    [PIN] [nvarchar](250) NOT NULL,
    [MobileNo] [nvarchar](250) NOT NULL,
    [OfficeNo] [nvarchar](250) NOT NULL,
    [ResidenceNo] [nvarchar](250) NOT NULL,
    [ContactPerson] [nvarchar](250) NOT NULL,
    [Email] [nvarchar](250) NOT NULL,
    [PAN] [nvarchar](250) NOT NULL,
    [TIN] [nvarchar](250) NOT NULL,
    [GST] [nvarchar](250) NOT NULL,
    [CST] [nvarchar](250) NOT NULL,
    [LicenceNo] [nvarchar](250) NOT NULL,
    [CENo] [nvarchar](250) NOT NULL,
    [CEDivision] [nvarchar](250) NOT NULL,
    [IsZRA] [int] NOT NULL,
    [CompanyCurrencyId] [bigint] NOT NULL,
    [ImagePath] [nvarchar](250) NOT NULL,       -- name not shown
    [VoucherCharacterId] [bigint] NOT NULL,     -- name not shown
    [ReleaseLocation] [nvarchar](250) NOT NULL,
    [State] [nvarchar](250) NOT NULL,
    [BackupLocation] [nvarchar](250) NOT NULL,
    [MobileNoValidate] [int] NOT NULL)

-- The masters' types (the layout of the release updation's dbo.TempMstType).
CREATE TABLE [dbo].[MstType](
    [EntityId] [int] IDENTITY(1,1) NOT NULL,
    [TypeId] [int] NOT NULL DEFAULT(0),
    [TypeName] [nvarchar](250) NOT NULL DEFAULT(''))

-- Groups of master types (as release 4.36 creates it).
CREATE TABLE [dbo].[MstTypeGroups](
    [EntityId] [int] IDENTITY(1,1) NOT NULL,
    [RNo] [int] NOT NULL DEFAULT(0),
    [MstTypeGroupId] [int] NOT NULL DEFAULT(0),
    [MstTypeGroupName] [nvarchar](250) NOT NULL DEFAULT(''),
    [TypeId] [int] NOT NULL DEFAULT(0))

-- The masters; a release inserts states naming only MstId, Name, TypeId, Code and Description.
CREATE TABLE [dbo].[Mst](
    [MstId] [bigint] NOT NULL,
    [Name] [nvarchar](250) NOT NULL DEFAULT(''),
    [TypeId] [int] NOT NULL DEFAULT(0),
    [ParentId] [bigint] NOT NULL DEFAULT(0),
    [Code] [nvarchar](250) NOT NULL DEFAULT(''),
    [Description] [nvarchar](250) NOT NULL DEFAULT(''),
    [Inactive] [int] NOT NULL DEFAULT(0),
    [GroupId] [int] NOT NULL DEFAULT(0),
    [RoleId] [int] NOT NULL DEFAULT(0),
    [Status] [int] NOT NULL DEFAULT(1),                 -- name not shown
    [CreatedDate] [datetime] NOT NULL DEFAULT(GETDATE()),  -- name not shown
    [ModifiedDate] [datetime] NOT NULL DEFAULT(GETDATE())) -- name not shown

-- The rows below each begin with the master's type and role (names not shown) and its MstId.
CREATE TABLE [dbo].[MstBranchId](
    [TypeId] [int] NOT NULL,
    [RoleId] [int] NOT NULL,
    [MstId] [bigint] NOT NULL)

CREATE TABLE [dbo].[MstBranchZones](
    [TypeId] [int] NOT NULL,
    [RoleId] [int] NOT NULL,
    [MstId] [bigint] NOT NULL,
    [BranchZoneId] [bigint] NOT NULL,
    [CreatedDate] [datetime] NOT NULL,          -- name not shown
    [Status] [int] NOT NULL)                    -- name not shown

CREATE TABLE [dbo].[MstLocationBranches](
    [TypeId] [int] NOT NULL,
    [RoleId] [int] NOT NULL,
    [MstId] [bigint] NOT NULL,
    [BranchId] [bigint] NOT NULL)

CREATE TABLE [dbo].[MstStorageBinProperties](
    [TypeId] [int] NOT NULL,
    [RoleId] [int] NOT NULL,
    [MstId] [bigint] NOT NULL,
    [LocationId] [bigint] NOT NULL,
    [BinTypeId] [bigint] NOT NULL)

CREATE TABLE [dbo].[MstConsiderforMRP](
    [TypeId] [int] NOT NULL,
    [RoleId] [int] NOT NULL,
    [MstId] [bigint] NOT NULL,
    [ConsiderforMRP] [int] NOT NULL)

-- A product's base unit and the unit data that the product window reads, in that order.
CREATE TABLE [dbo].[MstBaseUnit](
    [TypeId] [int] NOT NULL,
    [RoleId] [int] NOT NULL,
    [MstId] [bigint] NOT NULL,
    [BaseUnit] [bigint] NOT NULL,
    [IsNonInventory] [int] NOT NULL,
    [Weight] [decimal](18, 6) NOT NULL,
    [IsSerialNoProduct] [bigint] NOT NULL,
    [EDMRate] [decimal](18, 6) NOT NULL,
    [HSN] [nvarchar](250) NOT NULL)

-- Menu item ids with a setting of 0, 1 or 2 (names not shown).
CREATE TABLE [dbo].[FusilAuthData](
    [MenuItemId] [int] NOT NULL,
    [AuthType] [int] NOT NULL)

-- The menu; its old rows are inserted back through OPENXML with the table's own columns.
CREATE TABLE [dbo].[Menu](
    [MenuItemId] [int] NOT NULL,
    [MenuItemName] [nvarchar](250) NOT NULL,
    [MenuItemTypeId] [int] NOT NULL,
    [MenuItemParentId] [int] NOT NULL,
    [Module] [nvarchar](250) NOT NULL,
    [SubModule] [nvarchar](250) NOT NULL,
    [MenuItemCaption] [nvarchar](250) NOT NULL,
    [MenuItemHide] [int] NOT NULL,
    [WithoutPostings] [int] NOT NULL)           -- name not shown
GO
