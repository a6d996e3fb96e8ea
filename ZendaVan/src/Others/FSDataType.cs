namespace ZendaVan.Others
{
    /// <summary>
    /// Data types of the columns that the screens of this folder design in code (POS sale, import
    /// costs); the name goes into TransColumnPropertiesData.DataType.
    /// </summary>
    public enum FSDataType
    {
        SearchCombo,
        SButton
    }
}
