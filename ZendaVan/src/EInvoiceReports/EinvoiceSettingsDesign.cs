/*
 * Defines the fields and buttons of the e-invoice settings screen as column descriptors, which
 * EInvoiceSettingsUC hands to its designer. GetSystemDefinedColumns fills the given configuration
 * in place and returns it. It sets the default view, creates header groups with addresses H0, H1
 * and H2, and appends each group's columns to HeaderColsList in display order. Every private
 * builder returns a new TransColumnPropertiesData whose ColumnName is an EInvoiceEnums member
 * name, with the position and address supplied by the caller. EInvoiceSettingsUC matches those
 * ColumnName strings in ButtonProcess and reads its header values by them.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace ZendaVan.EInvoiceReports
{
    public class EinvoiceSettingsDesign
    {
        IFContextMenu _icontextMenu;

        public EinvoiceSettingsDesign(object obj)
        {
            // The cast uses as, so the field is null when the object passed in does not implement
            // IFContextMenu; EInvoiceSettingsUC passes itself.
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// Changes and returns the same configData object, after setting DefaultVS to the EWB tab
        /// name. A column is tied to its group only by the Address string it carries.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            //---Set Default Values for the Parameters-----
            configData.DefaultVS = FTabs.EWB.ToString();

            //---------------------------------  Header Grid Start ------------------
            HFD hfdG = new HFD(0); hfdG.MaxHeaderHeight = 40; hfdG.GridLength = 40; hfdG.address = FTabs.H0.ToString();
            // Each group keeps its own counter and pre-increments it, so positions start at 1:
            // SaveSettings 1, Update 2, Refresh 3, GetAuthToken 4, all on the H0 strip of height
            // 40.
            int hfd0Pos = 0;
            configData.HeaderColsList.Add(SaveSettings(++hfd0Pos, hfdG.address));
            configData.HeaderColsList.Add(Update(++hfd0Pos, hfdG.address));
            configData.HeaderColsList.Add(Refresh(++hfd0Pos, hfdG.address));
            configData.HeaderColsList.Add(GetAuthToken(++hfd0Pos, hfdG.address));


            //---------- API Setting....
            HFD hfd1 = new HFD(0); hfd1.MaxHeaderHeight = 400; hfd1.GridLength = 40; hfd1.GBName = "API Settings";
            // Group H1, API Settings, with zero row and column definitions; its nine fields follow
            // at positions 1 to 9.
            hfd1.RowDefinitions = 0; hfd1.ColumnDefinitions = 0; hfd1.address = FTabs.H1.ToString();
            int hfd1Pos = 0;
            configData.HeaderColsList.Add(ClientId(++hfd1Pos, hfd1.address));
            configData.HeaderColsList.Add(ClientSecret(++hfd1Pos, hfd1.address));
            configData.HeaderColsList.Add(GSPName(++hfd1Pos, hfd1.address));
            configData.HeaderColsList.Add(ASPUserId(++hfd1Pos, hfd1.address));
            configData.HeaderColsList.Add(ASPPassword(++hfd1Pos, hfd1.address));
            configData.HeaderColsList.Add(AuthURL(++hfd1Pos, hfd1.address));
            configData.HeaderColsList.Add(BaseURL(++hfd1Pos, hfd1.address));
            configData.HeaderColsList.Add(EWBURL(++hfd1Pos, hfd1.address));
            configData.HeaderColsList.Add(CancelEWBURL(++hfd1Pos, hfd1.address));

            //---------- API Login Details....
            HFD hfd2 = new HFD(0); hfd2.MaxHeaderHeight = 400; hfd2.GridLength = 40; hfd2.GBName = "API Login Details";
            // Group H2, API Login Details; its RowDefinitions is 1, while H1 has 0.
            hfd2.RowDefinitions = 1; hfd2.ColumnDefinitions = 0; hfd2.address = FTabs.H2.ToString();
            int hfd2Pos = 0;
            // EInvoiceSettingsUC reads these four fields, at positions 1 to 4, on save and fills
            // them on load.
            configData.HeaderColsList.Add(UserName(++hfd2Pos, hfd2.address));
            configData.HeaderColsList.Add(Password(++hfd2Pos, hfd2.address));
            configData.HeaderColsList.Add(GSTIN(++hfd2Pos, hfd2.address));
            configData.HeaderColsList.Add(Status(++hfd2Pos, hfd2.address));

            // The button strip and the login group are added to HfdList in that order.
            configData.HfdList.Add(hfdG);
            configData.HfdList.Add(hfd2);
            return configData;
        }

        internal List<GarlaRex.Helpers.ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            var functionality = new List<GarlaRex.Helpers.ScreenLevelFunctionalityData>();
            if (configData.HfdList.Count() > 0)
            {
            }

            if (configData.BfdList.Count > 0)
            {
            }
            return functionality;
        }

        private TransColumnPropertiesData ClientSecret(int position, string address)
        {
            // Called second in the H1 list, so it takes position 2; a read-only String field.
            TransColumnPropertiesData clientSecret = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.ClientSecret.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "Client Secret",
                IsReadOnly = true
            };
            return clientSecret;
        }

        private TransColumnPropertiesData ClientId(int position, string address)
        {
            // Position 1 in H1, read-only, and one of the two Int fields in that group, the other
            // being ASPUserId.
            TransColumnPropertiesData clientId = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.ClientId.ToString(),
                DataType = FDataTypes.Int.ToString(),
                Position = position,
                Address = address,
                Caption = "Client Id",
                IsReadOnly = true

            };
            return clientId;
        }

        private TransColumnPropertiesData GSPName(int position, string address)
        {
            // Position 3 in H1, and editable, unlike the read-only id, secret and URL fields
            // around it.
            TransColumnPropertiesData gSPName = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.GSPName.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "GSP Name",
                IsReadOnly = false

            };
            return gSPName;
        }

        private TransColumnPropertiesData ASPUserId(int position, string address)
        {
            // Position 4 in H1; no read-only or required flag is set here, so both keep whatever
            // default TransColumnPropertiesData gives them.
            TransColumnPropertiesData aspuid = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.ASPUserId.ToString(),
                DataType = FDataTypes.Int.ToString(),
                Position = position,
                Address = address,
                Caption = "ASP UserId"
            };
            return aspuid;
        }

        private TransColumnPropertiesData ASPPassword(int position, string address)
        {
            // Position 5 in H1, and the only field in that group set as required.
            TransColumnPropertiesData auspp = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.ASPPassword.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "ASP Password",
                IsRequired = true,
                IsReadOnly = false
            };
            return auspp;
        }

        private TransColumnPropertiesData AuthURL(int position, string address)
        {
            // AuthURL, BaseURL, EWBURL and CancelEWBURL take positions 6 to 9 in H1, and all four
            // are read-only strings.
            TransColumnPropertiesData authURL = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.AuthURL.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "Auth URL",
                IsReadOnly = true
            };
            return authURL;
        }

        private TransColumnPropertiesData BaseURL(int position, string address)
        {
            TransColumnPropertiesData baseURL = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.BaseURL.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "Base URL",
                IsReadOnly = true
            };
            return baseURL;
        }

        private TransColumnPropertiesData EWBURL(int position, string address)
        {
            TransColumnPropertiesData ewburl = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.EWBURL.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "EWB URL",
                IsReadOnly = true
            };
            return ewburl;
        }

        private TransColumnPropertiesData CancelEWBURL(int position, string address)
        {
            TransColumnPropertiesData cewburl = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.CancelEWBURL.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "Cancel EWB URL",
                IsReadOnly = true

            };
            return cewburl;
        }

        private TransColumnPropertiesData GSTIN(int position, string address)
        {
            // Position 3 in H2. It is built editable, but EInvoiceSettingsUC locks it through
            // ReadonlyColumn once saved details have been loaded, so a GSTIN can be typed only
            // while no record has been loaded. Its value is sent with every save.
            TransColumnPropertiesData gSTIN = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.GSTIN.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "GSTIN",
                IsReadOnly = false
            };
            return gSTIN;
        }

        private TransColumnPropertiesData UserName(int position, string address)
        {
            // Position 1 in H2. Besides Status at 150, it is the only field given a Width, 300. It
            // is required, and UploadButtonProcess sends its value as UserName.
            TransColumnPropertiesData userName = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.UserName.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "GST Portal UserName",
                IsReadOnly = false,
                IsRequired = true,
                Width = 300
            };
            return userName;
        }

        private TransColumnPropertiesData Password(int position, string address)
        {
            // Position 2 in H2; required, and written both to the client request and to the local
            // login table.
            TransColumnPropertiesData password = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.Password.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "GST Portal Password",
                IsReadOnly = false,
                IsRequired = true
            };
            return password;
        }

        private TransColumnPropertiesData Status(int position, string address)
        {
            // Position 4 in H2 and read-only. EInvoiceSettingsUC writes its text after a load:
            // Active for a stored status of 1 and In Active otherwise.
            TransColumnPropertiesData status = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.Status.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "Status",
                IsReadOnly = true,
                Width = 150
            };
            return status;
        }

        /// <summary>
        /// Like AuthToken, TokenExp and SEK below, a read-only String field whose position and
        /// group come entirely from the caller.
        /// </summary>
        private TransColumnPropertiesData AppKey(int position, string address)
        {
            TransColumnPropertiesData appKey = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.AppKey.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "App Key",
                IsReadOnly = true
            };
            return appKey;
        }

        private TransColumnPropertiesData AuthToken(int position, string address)
        {
            TransColumnPropertiesData authToken = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.AuthToken.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "AuthToken",
                IsReadOnly = true
            };
            return authToken;
        }


        private TransColumnPropertiesData GetAuthToken(int position, string address)
        {
            // A Button column at position 4 on H0. Its click reaches the GetAuthToken case in
            // EInvoiceSettingsUC.ButtonProcess, which calls GetAuthTokenProcess. Its IsReadOnly is
            // true, while the other three buttons on the strip set it false.
            TransColumnPropertiesData authToken = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.GetAuthToken.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Get AuthToken",
                IsReadOnly = true
            };
            return authToken;
        }

        private TransColumnPropertiesData TokenExp(int position, string address)
        {
            TransColumnPropertiesData tokenExp = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.TokenExp.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "Token Exp",
                IsReadOnly = true
            };
            return tokenExp;
        }

        private TransColumnPropertiesData SEK(int position, string address)
        {
            TransColumnPropertiesData sek = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.SEK.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "SEK",
                IsReadOnly = true
            };
            return sek;
        }

        private TransColumnPropertiesData SaveSettings(int position, string address)
        {
            // Position 1 on H0. ButtonProcess matches the name SaveSettings and calls
            // UploadButtonClick with "Save". EInvoiceSettingsUC shows this button when the load
            // finds no record and hides it when one is found.
            TransColumnPropertiesData userName = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.SaveSettings.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Save ",
                IsReadOnly = false
            };
            return userName;
        }

        private TransColumnPropertiesData Update(int position, string address)
        {
            // Position 2 on H0. Its visibility is the reverse of SaveSettings, and its click runs
            // the same upload with "Update", which changes only the success message.
            TransColumnPropertiesData update = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.Update.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Update ",
                IsReadOnly = false
            };
            return update;
        }

        private TransColumnPropertiesData Refresh(int position, string address)
        {
            // Position 3 on H0. Its click reruns the load in EInvoiceSettingsUC, which refills the
            // login fields and switches the Save and Update buttons again.
            TransColumnPropertiesData refresh = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.Refresh.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Refresh ",
                IsReadOnly = false
            };
            return refresh;
        }

        private TransColumnPropertiesData SaveLoginDetails(int position, string address)
        {
            // A Button column. EInvoiceSettingsUC.ButtonProcess has no case for SaveLoginDetails,
            // DefaultProduction or DefaultSandBoxSetting, so a click on any of them reaches only
            // base processing.
            TransColumnPropertiesData saveLoginDetails = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.SaveLoginDetails.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Save Login Details",
                IsReadOnly = false
            };
            return saveLoginDetails;
        }

        private TransColumnPropertiesData DefaultProduction(int position, string address)
        {
            TransColumnPropertiesData defaultProd = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.DefaultProduction.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Default Production",
                IsReadOnly = false
            };
            return defaultProd;
        }

        private TransColumnPropertiesData DefaultSandBoxSetting(int position, string address)
        {
            TransColumnPropertiesData defaultProd = new TransColumnPropertiesData
            {
                ColumnName = EInvoiceEnums.DefaultSandBoxSetting.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Default SandBox Setting",
                IsReadOnly = false
            };
            return defaultProd;
        }
    }
}
