/*
 * Builds a fixed, in-code column layout for an options screen: one header strip holding a single
 * Save button, then nine body tabs that each list option rows with a read-only name, an enable
 * check and a help button. The one method creates a new TransFeaturesData on every call, fills its
 * header list and its body list in a set order, and returns it. Because nothing is kept between
 * calls, callers get independent objects and share no state. Each column copies the string address
 * of the tab it belongs to. Tabs differ only in name, address and, for General, one extra hidden
 * id column.
 */
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using Helpers = ZendaVan.BriroRen.Helpers;

namespace ZendaVan.Tools
{
    /// <summary>
    /// Holds no fields. The whole layout lives in the method below, so an instance is needed only
    /// to call it.
    /// </summary>
    public class OptionsDesign
    { 
        /// <summary>
        /// Returns a header list with exactly one entry and a body list with nine entries in this
        /// order: General, Purchase, Sales, Retail, Hotel, Auto, Super Market, Education
        /// Management, Jewellery. Inserting a tab between existing Add calls shifts the index of
        /// every later tab in TransBodyColsList.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            // Everything below is attached to this single object, which is what the method
            // returns.
            var trfd = new TransFeaturesData();

            // The header container's address must be set before any column is added, because each
            // column copies it into its own Address when it is constructed.
            var hcol = new TransHeaderFeaturesData();
            hcol.MaxHeaderHeight = 50d;
            // ToString on the enum member stores the member's name as text, reached through the
            // Helpers alias, rather than its numeric value.
            hcol.address = Helpers.FTabs.H0.ToString();

            // Position is computed from the count of columns already in the list before this Add
            // runs, so on the empty list the Save button gets 0 + 1 = 1. DataType is likewise
            // stored as the enum member's name.
            hcol.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Save",
                ToolTip = "Save",
                DataType = FDataTypes.FButton.ToString(),
                IsHidden = false,
                Width = 50,
                Address = hcol.address,
                Position = hcol.headerColsList.Count() + 1
            });

            // The header holds only this one container with one column.
            trfd.TransHeaderColsList.Add(hcol);

            // As with the header, the address is assigned before columns are added so that each
            // column's Address picks it up.
            var bcol = new TransBodyFeaturesData();
            bcol.TabName = "General"; 
            bcol.address = Helpers.FTabs.B1.ToString();

            // Only the General tab carries this column. It is hidden and maps to the TransId
            // column of the Options table, so the other tabs have no id column and their positions
            // start one lower.
            bcol.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "OptionId",
                DataType = FDataTypes.FText.ToString(),
                Caption = "Option Id",
                TableName = "Options",
                TableColumnName = "TransId",
                IsHidden = true, 
                Position = bcol.bodyColsList.Count() + 1,
                Address = bcol.address
            });

            // Positions in this tab are traced as follows: OptionId was added to an empty list (0
            // + 1 = 1), this column sees one item (1 + 1 = 2), Enable gets 3 and Help gets 4.
            // Reordering these Add calls reorders the positions with them.
            bcol.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "OptionName",
                DataType = FDataTypes.FText.ToString(),
                Caption = "Option Name",
                TableName = "Options",
                TableColumnName = "OptionName",
                IsReadOnly = true,
                Width = 350,
                Position = bcol.bodyColsList.Count() + 1,
                Address = bcol.address
            });

            // Bound to the Enable column of Options and shown as an FCheckRight control. Unlike
            // OptionName it does not set IsReadOnly, so that flag keeps whatever default the
            // column type gives it.
            bcol.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Enable",
                DataType = FDataTypes.FCheckRight.ToString(),
                Width = 50,
                Caption = "Enable",
                TableName = "Options",
                TableColumnName = "Enable",
                Position = bcol.bodyColsList.Count() + 1,
                Address = bcol.address
            });

            // The help button sets no TableName or TableColumnName, so no Options column stands
            // behind it. It is also the only body help button that sets a ToolTip.
            bcol.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Help",
                DataType = FDataTypes.FButton.ToString(),
                Width = 50,
                Caption = "?",
                ToolTip = "Help",
                Position = bcol.bodyColsList.Count() + 1,
                Address = bcol.address
            });

            // Added first, so General sits at index 0 of TransBodyColsList.
            trfd.TransBodyColsList.Add(bcol);

            // The variable name does not match the tab. Only TabName and address are stored, so
            // this builds the Purchase tab at address B2.
            var sales = new TransBodyFeaturesData();
            sales.TabName = "Purchase";
            sales.address = Helpers.FTabs.B2.ToString();

            // Without the id column, positions here run 1 for OptionName, 2 for Enable and 3 for
            // Help. The same numbering holds for every tab after General.
            sales.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "OptionName",
                DataType = FDataTypes.FText.ToString(),
                Caption = "Option Name",
                TableName = "Options",
                TableColumnName = "OptionName",
                IsReadOnly = true,
                Width = 350,
                Position = sales.bodyColsList.Count() + 1,
                Address = sales.address
            });

            sales.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Enable",
                DataType = FDataTypes.FCheckRight.ToString(),
                Width = 50,
                Caption = "Enable",
                TableName = "Options",
                TableColumnName = "Enable",
                Position = sales.bodyColsList.Count() + 1,
                Address = sales.address
            });

            // Unlike General's help button, this one sets no ToolTip and leaves the property at
            // its default. Every later tab repeats this.
            sales.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Help",
                DataType = FDataTypes.FButton.ToString(),
                Width = 50,
                Caption = "?",
                Position = sales.bodyColsList.Count() + 1,
                Address = sales.address
            });

            // Purchase becomes index 1 of the body list.
            trfd.TransBodyColsList.Add(sales);

            // Despite the variable name, this builds the Sales tab at address B3, index 2.
            var collection = new TransBodyFeaturesData();
            collection.TabName = "Sales";
            collection.address = Helpers.FTabs.B3.ToString();

            collection.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "OptionName",
                DataType = FDataTypes.FText.ToString(),
                Caption = "Option Name",
                TableName = "Options",
                TableColumnName = "OptionName",
                IsReadOnly = true,
                Width = 350,
                Position = collection.bodyColsList.Count() + 1,
                Address = collection.address
            });

            collection.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Enable",
                DataType = FDataTypes.FCheckRight.ToString(),
                Width = 50,
                Caption = "Enable",
                TableName = "Options",
                TableColumnName = "Enable",
                Position = collection.bodyColsList.Count() + 1,
                Address = collection.address
            });

            collection.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Help",
                DataType = FDataTypes.FButton.ToString(),
                Width = 50,
                Caption = "?",
                Position = collection.bodyColsList.Count() + 1,
                Address = collection.address
            });

            trfd.TransBodyColsList.Add(collection);

            // The Retail tab at B4, index 3. Its three columns match the Purchase tab's apart from
            // the address they copy.
            var retail = new TransBodyFeaturesData();
            retail.TabName = "Retail";
            retail.address = Helpers.FTabs.B4.ToString();

            retail.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "OptionName",
                DataType = FDataTypes.FText.ToString(),
                Caption = "Option Name",
                TableName = "Options",
                TableColumnName = "OptionName",
                IsReadOnly = true,
                Width = 350,
                Position = retail.bodyColsList.Count() + 1,
                Address = retail.address
            });

            retail.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Enable",
                DataType = FDataTypes.FCheckRight.ToString(),
                Width = 50,
                Caption = "Enable",
                TableName = "Options",
                TableColumnName = "Enable",
                Position = retail.bodyColsList.Count() + 1,
                Address = retail.address
            });

            retail.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Help",
                DataType = FDataTypes.FButton.ToString(),
                Width = 50,
                Caption = "?",
                Position = retail.bodyColsList.Count() + 1,
                Address = retail.address
            });

            // Retail is appended after Sales, keeping body order aligned with the addresses B1 to
            // B4 so far.
            trfd.TransBodyColsList.Add(retail);

            // Despite the variable name, this builds the Hotel tab at B5, index 4.
            var estate = new TransBodyFeaturesData();
            estate.TabName = "Hotel"; 
            estate.address = Helpers.FTabs.B5.ToString();

            estate.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "OptionName",
                DataType = FDataTypes.FText.ToString(),
                Caption = "Option Name",
                TableName = "Options",
                TableColumnName = "OptionName",
                IsReadOnly = true,
                Width = 350,
                Position = estate.bodyColsList.Count() + 1,
                Address = estate.address
            });

            estate.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Enable",
                DataType = FDataTypes.FCheckRight.ToString(),
                Width = 50,
                Caption = "Enable",
                TableName = "Options",
                TableColumnName = "Enable",
                Position = estate.bodyColsList.Count() + 1,
                Address = estate.address
            });

            estate.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Help",
                DataType = FDataTypes.FButton.ToString(),
                Width = 50,
                Caption = "?",
                Position = estate.bodyColsList.Count() + 1,
                Address = estate.address
            });

            // Two blank lines follow, but the order of Add calls is what defines tab order.
            trfd.TransBodyColsList.Add(estate);


            // Despite the variable name, this builds the Auto tab at B6, index 5.
            var vehicle = new TransBodyFeaturesData();
            vehicle.TabName = "Auto"; 
            vehicle.address = Helpers.FTabs.B6.ToString();

            vehicle.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "OptionName",
                DataType = FDataTypes.FText.ToString(),
                Caption = "Option Name",
                TableName = "Options",
                TableColumnName = "OptionName",
                IsReadOnly = true,
                Width = 350,
                Position = vehicle.bodyColsList.Count() + 1,
                Address = vehicle.address
            });

            vehicle.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Enable",
                DataType = FDataTypes.FCheckRight.ToString(),
                Width = 50,
                Caption = "Enable",
                TableName = "Options",
                TableColumnName = "Enable",
                Position = vehicle.bodyColsList.Count() + 1,
                Address = vehicle.address
            });

            vehicle.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Help",
                DataType = FDataTypes.FButton.ToString(),
                Width = 50,
                Caption = "?",
                Position = vehicle.bodyColsList.Count() + 1,
                Address = vehicle.address
            });

            trfd.TransBodyColsList.Add(vehicle);

            // The Super Market tab at B7, index 6. Its TabName contains a space and is stored
            // exactly as given.
            var supermarket = new TransBodyFeaturesData();
            supermarket.TabName = "Super Market"; 
            supermarket.address = Helpers.FTabs.B7.ToString();

            supermarket.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "OptionName",
                DataType = FDataTypes.FText.ToString(),
                Caption = "Option Name",
                TableName = "Options",
                TableColumnName = "OptionName",
                IsReadOnly = true,
                Width = 350,
                Position = supermarket.bodyColsList.Count() + 1,
                Address = supermarket.address
            });

            supermarket.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Enable",
                DataType = FDataTypes.FCheckRight.ToString(),
                Width = 50,
                Caption = "Enable",
                TableName = "Options",
                TableColumnName = "Enable",
                Position = supermarket.bodyColsList.Count() + 1,
                Address = supermarket.address
            });

            supermarket.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Help",
                DataType = FDataTypes.FButton.ToString(),
                Width = 50,
                Caption = "?",
                Position = supermarket.bodyColsList.Count() + 1,
                Address = supermarket.address
            });

            trfd.TransBodyColsList.Add(supermarket);

            // Despite the variable name, this builds the Education Management tab at B8, index 7.
            var schools = new TransBodyFeaturesData();
            schools.TabName = "Education Management"; 
            schools.address = Helpers.FTabs.B8.ToString();

            schools.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "OptionName",
                DataType = FDataTypes.FText.ToString(),
                Caption = "Option Name",
                TableName = "Options",
                TableColumnName = "OptionName",
                IsReadOnly = true,
                Width = 350,
                Position = schools.bodyColsList.Count() + 1,
                Address = schools.address
            });

            schools.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Enable",
                DataType = FDataTypes.FCheckRight.ToString(),
                Width = 50,
                Caption = "Enable",
                TableName = "Options",
                TableColumnName = "Enable",
                Position = schools.bodyColsList.Count() + 1,
                Address = schools.address
            });

            schools.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Help",
                DataType = FDataTypes.FButton.ToString(),
                Width = 50,
                Caption = "?",
                Position = schools.bodyColsList.Count() + 1,
                Address = schools.address
            });

            trfd.TransBodyColsList.Add(schools);

            // The Jewellery tab at B9 is the last tab, index 8, so the body list ends up with nine
            // entries.
            var jewellery = new TransBodyFeaturesData();
            jewellery.TabName = "Jewellery"; 
            jewellery.address = Helpers.FTabs.B9.ToString();

            jewellery.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "OptionName",
                DataType = FDataTypes.FText.ToString(),
                Caption = "Option Name",
                TableName = "Options",
                TableColumnName = "OptionName",
                IsReadOnly = true,
                Width = 350,
                Position = jewellery.bodyColsList.Count() + 1,
                Address = jewellery.address
            });

            jewellery.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Enable",
                DataType = FDataTypes.FCheckRight.ToString(),
                Width = 50,
                Caption = "Enable",
                TableName = "Options",
                TableColumnName = "Enable",
                Position = jewellery.bodyColsList.Count() + 1,
                Address = jewellery.address
            });

            jewellery.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Help",
                DataType = FDataTypes.FButton.ToString(),
                Width = 50,
                Caption = "?",
                Position = jewellery.bodyColsList.Count() + 1,
                Address = jewellery.address
            });

            trfd.TransBodyColsList.Add(jewellery);

            // The returned object is freshly built and not cached, so a caller can change it
            // without affecting later calls.
            return trfd;
        }
    }
}
