namespace ZendaVan.DataModel
{
    /// <summary>
    /// One transaction, report or tool in the user rights screen, with what the user role may do
    /// in it (view, save, edit, delete, print, ...), as the rights XML gives them.
    /// </summary>
    public class UserRightsTransactionsData
    {
        public long Id { get; set; }
        public int RoleId { get; set; }
        public int MenuItemId { get; set; }
        public string MenuItemName { get; set; }
        public int MenuItemTypeId { get; set; }
        public string Module { get; set; }
        public string SubModule { get; set; }
        public bool View { get; set; }
        public bool Save { get; set; }
        public bool Edit { get; set; }
        public bool Delete { get; set; }
        public bool Print { get; set; }
        public bool PrintDesign { get; set; }
        public bool Reprint { get; set; }
        public bool Configuration { get; set; }
        public bool Export { get; set; }
        public bool Email { get; set; }
        public bool Cancel { get; set; }
        public bool EditAuth { get; set; }
        public bool DeleteAuth { get; set; }
    }
}
