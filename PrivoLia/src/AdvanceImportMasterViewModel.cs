/*
 * Holds the rows being entered for bulk master creation in an observable collection, checks
 * whether another row may be added, and turns the rows into one Master XML element with an MstData
 * child per row. The caller supplies the first master id, and rows are numbered from it in
 * collection order. ClearingValues empties the collection between imports.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace PrivoLia
{
   public class AdvanceImportMasterViewModel
    {
       public List<MstTypeWithGroupListData> TypeList { get; set; }
       private int _menuItemId;
       public AdvanceImportMasterData _advanceImportMasterData;
       public ObservableCollection<AdvanceImportMasterData> _advanceimportMasterDataSource;

       public AdvanceImportMasterViewModel()
       {
           _menuItemId = Convert.ToInt32(MenuItemId.MstTypeWiseMasterCreation);
              _advanceImportMasterData = new AdvanceImportMasterData();
            _advanceimportMasterDataSource = new ObservableCollection<AdvanceImportMasterData>();
           
       }
       /// <summary>
       /// Ids rise by one per row from mstId: for example, mstId 500 with three rows gives 500, 501
       /// and 502. The increment changes only the parameter copy, so the caller must pass the next
       /// free starting id each time.
       /// </summary>
       public XElement GetMstXElement_ImportingDataGrid(long mstId)
       {
           XElement xmlElements = new XElement("Master");

           int SNo = 0;

           foreach (AdvanceImportMasterData item in _advanceimportMasterDataSource)
           {
               SNo++;
               // The date and time are read for each row, so rows built across a second or day
               // boundary can carry different stamps.
               var createdDate = System.DateTime.Now.ToString("yyyy-MM-dd");
               var createdTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
               int RoleId = 0;
               // Every type with an id below 1100 gets the GeneralMaster role. Any other type uses
               // its own id as the role id.
               if (item.Type.Id < 1100)
               {
                   RoleId = Convert.ToInt32(MstRoleId.GeneralMaster);
               }
               else
               {
                   RoleId = item.Type.Id;
               }
               
               XElement xEle = new XElement("MstData", new XAttribute("Name", item.Name), 
                     new XAttribute("Code", item.Code), new XAttribute("TypeId", item.Type.Id), 
                     new XAttribute("GroupName", item.Group),                                               
                            new XAttribute("Description", item.Description),
                            new XAttribute("MstId", mstId++), new XAttribute("Inactive", 0), new XAttribute("GroupId", 0),
                               
                            new XAttribute("RoleId", RoleId),
                            new XAttribute("UserId", LoginUserSession._userId),
                            new XAttribute("CreatedDate", createdDate),
                            new XAttribute("CreatedTime", createdTime));
               xmlElements.Add(xEle);
           }

           return xmlElements;
       }
       public void ClearingValues()
       {
           _advanceimportMasterDataSource.Clear();
       }

       public Boolean CanAddNewRow()
       {
           foreach (var list in _advanceimportMasterDataSource)
           {
               // An empty collection returns true. Any row that lacks a type name or a name blocks
               // a new row.
               if (string.IsNullOrEmpty(list.Type.Name) || string.IsNullOrEmpty(list.Name))
               {
                   return false;
               }
           }
           return true;
       }
    }
}
