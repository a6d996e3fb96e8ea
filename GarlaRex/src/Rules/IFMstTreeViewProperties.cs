/*
 * Master tree-view actions, from creating, editing, moving, renaming and searching masters to
 * mouse clicks, each returning an int.
 */
namespace GarlaRex.Rules
{
    public interface IFMstTreeViewProperties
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
