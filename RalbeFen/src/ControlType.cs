namespace RalbeFen
{
    /// <summary>
    /// The control kind a transaction's multi-grid configuration is saved with (its saveAs value):
    /// text boxes for a screen of its own, combo boxes for one built on a base menu item.
    /// </summary>
    public enum ControlType
    {
        TextBox = 1,
        ComboBox = 2
    }
}
