// The product master screen names its tree node both FusilMastersTreeViewItem and
// LandevelMastersTreeViewItem; both names are the one class.
global using FusilMastersTreeViewItem = GarlaRex.ControlFactory.LandevelMastersTreeViewItem;
