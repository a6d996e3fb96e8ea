/*
 * Declares master tree view actions, from creating groups and masters to search and mouse button
 * releases, each parameterless and returning an int.
 */
using System.Data.SqlClient;
namespace TalleTor.Rules
{
    public interface IMasterTreeViewProperties
    {
        int NewGroup();
        int NewMaster();
        int EditMaster();
        int MasterDoubleClick();
        int InactiveMaster();
        int MoveMaster();
        int RefreshMaster();
        int RenameMaster();
        int SearchMaster();
        int MouseLeftButtonUp();
        int MouseRightButtonUp();
    }
}
