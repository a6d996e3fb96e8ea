/*
 * Assembles the e-way bill header layout in a single call by appending 22 field definitions to one
 * shared HeaderColsList and then adding the three group definitions to HfdList. Each field's
 * Position comes from the list's count at the moment it is added, so the order of the Add calls
 * sets both the numbering and the display order across all groups. A field belongs to a group only
 * by carrying the same address string (H1, H2 or H3) as that group. Nothing outside the returned
 * object is changed, and the constructor only stores an optional menu handler.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Linq;
using System.Windows.Controls;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// Builds the configuration for the e-way bill form: three header groups (dispatch, shipping,
    /// transport) and the fields placed in each.
    /// </summary>
    public struct FEWaybillDesign
    {
        IFContextMenu _iContextMenu;
        /// <summary>
        /// The menu handler is optional; anything that is not an IFContextMenu is stored as null.
        /// </summary>
        public FEWaybillDesign(object iContextMenu)
        {
            // The as cast yields null instead of throwing, so passing null or an object of another
            // type still constructs the struct without error.
            _iContextMenu = iContextMenu as IFContextMenu;
        }
        /// <summary>
        /// Each call builds new group and field objects, so a caller can change the returned
        /// configuration without affecting later calls.
        /// </summary>
        public FTransFeaturesData GetEWayBbillCols()
        {
            // All three groups share one HeaderColsList, and each field is tied to its group only
            // through its Address.
            FTransFeaturesData configData = new FTransFeaturesData();

            #region Dispatch Details
            HFD configHeader1 = new HFD();
            // The three groups repeat the same values (300, Disabled, Auto, 33), so changing the
            // look of all groups means editing each copy.
            configHeader1.MaxHeaderHeight = 300;
            // The scroll settings are stored as enum names through ToString, that is the strings
            // "Disabled" and "Auto", not as ScrollBarVisibility values.
            configHeader1.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled.ToString();
            configHeader1.VerticalScrollBarVisibility = ScrollBarVisibility.Auto.ToString();
            configHeader1.GridLength = 33;
            configHeader1.GBName = "Dispatch Details";
            // Fields with this address are placed in the dispatch group, so the group must keep
            // the same address as its fields.
            configHeader1.address = FTabs.H1.ToString();
            // RowDefinitions and ColumnDefinitions place the group boxes; the three groups sit in
            // columns 0, 1 and 2 of the first row.
            configHeader1.RowDefinitions = 0;
            configHeader1.ColumnDefinitions = 0;

            // Count() is read while the initializer builds the argument, before Add runs, so the
            // +1 makes Position 1-based: DispName gets 0 + 1 = 1, and numbering continues across
            // groups, so DispStatecode is 6 and ShipGSTIN is 7.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "DispName",
                DataType = FDataTypes.TEXT.ToString(),
                Caption = "Name",
                IsRequired = true,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader1.address
            });

            // Dispatch Address1 and Location are required, and the optional Address2 sits between
            // them in position order.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "DispAddress1",
                DataType = FDataTypes.TEXT.ToString(),
                Caption = "Address1",
                IsRequired = true,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader1.address
            });

            // Address2 is the only dispatch field that is not required; it sets IsHidden = false
            // instead of IsRequired.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "DispAddress2",
                DataType = FDataTypes.TEXT.ToString(),
                Caption = "Address2",
                IsHidden = false,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader1.address
            });

            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "DispLocation",
                DataType = FDataTypes.TEXT.ToString(),
                Caption = "Location",
                IsRequired = true,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader1.address
            });

            // Pin uses the INTEGER type, unlike the other address parts, which are TEXT.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "DispPin",
                DataType = FDataTypes.INTEGER.ToString(),
                Caption = "Pin",
                IsRequired = true,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader1.address
            });

            // The dispatch and shipping state codes both draw their dropdown values from the same
            // master type group.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "DispStatecode",
                DataType = FDataTypes.DROPDOWN.ToString(),
                Caption = "State Code",
                MstTypeGroup = new MstType() { Id = Convert.ToInt32(MstTypeId.SEWSTATECODE) },
                IsRequired = true,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader1.address
            });
            #endregion Dispatch Details

            #region Shipping Details
            // The shipping group copies the dispatch group's size and scroll values and differs
            // only in its name, its address and its column.
            HFD configHeader2 = new HFD();
            configHeader2.MaxHeaderHeight = 300;
            configHeader2.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled.ToString();
            configHeader2.VerticalScrollBarVisibility = ScrollBarVisibility.Auto.ToString();
            configHeader2.GridLength = 33;
            configHeader2.GBName = "Shipping Details";
            // Every shipping field below sets its Address from this value, so changing it here
            // also moves those fields with it.
            configHeader2.address = FTabs.H2.ToString();
            configHeader2.RowDefinitions = 0;
            // Column 1 places shipping beside the dispatch group, which sits in column 0.
            configHeader2.ColumnDefinitions = 1;

            // GSTIN is optional here, whereas Legal Name is required.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "ShipGSTIN",
                DataType = FDataTypes.TEXT.ToString(),
                Caption = "GSTIN",
                IsHidden = false,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader2.address
            });

            // Legal Name is the first required shipping field and gets Position 8.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "ShipLegalName",
                DataType = FDataTypes.TEXT.ToString(),
                Caption = "Legal Name",
                IsRequired = true,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader2.address
            });

            // Trade Name is optional, like GSTIN.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "ShipTradeName",
                DataType = FDataTypes.TEXT.ToString(),
                Caption = "Trade Name",
                IsHidden = false,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader2.address
            });

            // The captions Address1, Address2, Location, Pin and State Code repeat the dispatch
            // captions, so only the Disp or Ship prefix on ColumnName tells the two sets apart.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "ShipAddress1",
                DataType = FDataTypes.TEXT.ToString(),
                Caption = "Address1",
                IsRequired = true,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader2.address
            });

            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "ShipAddress2",
                DataType = FDataTypes.TEXT.ToString(),
                Caption = "Address2",
                IsHidden = false,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader2.address
            });

            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "ShipLocation",
                DataType = FDataTypes.TEXT.ToString(),
                Caption = "Location",
                IsRequired = true,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader2.address
            });

            // ShipPin gets Position 13, after the seven shipping fields added before it.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "ShipPin",
                DataType = FDataTypes.INTEGER.ToString(),
                Caption = "Pin",
                IsRequired = true,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader2.address
            });

            // Convert.ToInt32 on the enum gives its underlying number, and that number becomes the
            // Id of the master type used for the dropdown.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "ShipStatecode",
                DataType = FDataTypes.DROPDOWN.ToString(),
                Caption = "State Code",
                MstTypeGroup = new MstType() { Id = Convert.ToInt32(MstTypeId.SEWSTATECODE) },
                IsRequired = true,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader2.address
            });
            #endregion Shipping Details

            #region Transportation Details
            // The transport group again uses the shared size and scroll values, with address H3.
            HFD configHeader3 = new HFD();
            configHeader3.MaxHeaderHeight = 300;
            configHeader3.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled.ToString();
            configHeader3.VerticalScrollBarVisibility = ScrollBarVisibility.Auto.ToString();
            configHeader3.GridLength = 33;
            configHeader3.GBName = "Transportation Details";
            configHeader3.address = FTabs.H3.ToString();
            configHeader3.RowDefinitions = 0;
            // Column 2 puts this group to the right of shipping, in the same row as the other two.
            configHeader3.ColumnDefinitions = 2;

            // The transport fields other than Distance set IsHidden = false instead of IsRequired,
            // so they can be left blank; TrpDocNo starts this group at Position 15.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "TrpDocNo",
                DataType = FDataTypes.TEXT.ToString(),
                Caption = "Trp Doc No",
                IsHidden = false,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader3.address
            });

            // This is the only DATE field in the form.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "TrpDocDate",
                DataType = FDataTypes.DATE.ToString(),
                Caption = "Trp Doc Date",
                IsHidden = false,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader3.address
            });

            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "TrpId",
                DataType = FDataTypes.TEXT.ToString(),
                Caption = "Trp Id",
                IsHidden = false,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader3.address
            });

            // TrpName gets Position 18, so Distance, which comes next, is 19.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "TrpName",
                DataType = FDataTypes.TEXT.ToString(),
                Caption = "Trp Name",
                IsHidden = false,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader3.address
            });

            // Distance has no Caption and is the only required transport field, so a bill cannot
            // be saved with it left blank.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Distance",
                DataType = FDataTypes.INTEGER.ToString(),
                IsRequired = true,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader3.address
            });

            // Mode of transport and vehicle type take their values from FMstTypeId, while the
            // state codes use MstTypeId.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "ModeOfTrp",
                DataType = FDataTypes.DROPDOWN.ToString(),
                Caption = "Mode Of Trp",
                IsHidden = false,
                MstTypeGroup = new MstType() { Id = Convert.ToInt32(FMstTypeId.SMODETYPE) },
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader3.address
            });

            // Vehicle type, like mode of transport, is a dropdown that is not required, so a bill
            // may be saved without a choice.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "VehicleType",
                DataType = FDataTypes.DROPDOWN.ToString(),
                Caption = "Vehicle Type",
                IsHidden = false,
                MstTypeGroup = new MstType() { Id = Convert.ToInt32(FMstTypeId.SVEHTYPE) },
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader3.address
            });

            // VehicleNo is added last and gets Position 22, so a field appended after it would get
            // 23.
            configData.HeaderColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "VehicleNo",
                DataType = FDataTypes.TEXT.ToString(),
                Caption = "Vehicle No",
                IsHidden = false,
                Width = 110,
                Position = configData.HeaderColsList.Count() + 1,
                Address = configHeader3.address
            });
            #endregion Transportation Details

            // The groups are added only after all the fields, in the order H1, H2, H3.
            configData.HfdList.Add(configHeader1);
            // The groups go into HfdList in the same order as their column numbers: H1 in column
            // 0, H2 in column 1, H3 in column 2.
            configData.HfdList.Add(configHeader2);
            configData.HfdList.Add(configHeader3);

            // The result holds 22 header fields and three groups, and this method adds no body
            // grid to BfdList.
            return configData;
        }
    }
}
