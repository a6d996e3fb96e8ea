/*
 * Builds the XML for saving a task master record with its designation and task rows, and resets
 * the form between records. The constructor loads priority options into ScoreList, seeds one empty
 * task row and fills TaskTypeList from the TaskTypes enum. SaveTasksMstDataXElement takes the base
 * master element from ListHelper, nests the Designation and Tasks elements inside it and wraps the
 * result in Mst. Task values travel in attributes with other names: weightage in BP, task name in
 * RegNo, task type Id in DoctorId and score Id in PatientId.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class TasksMstViewModel
    {
        private ListHelper lh;

        #region Properties
        public TasksMstHeaderData _tasksData;
        /// <summary>
        /// GroupList and DesignationList are created empty and nothing here fills them.
        /// </summary>
        public List<MstType> GroupList;
        public List<CommonMstData> DesignationList;
        /// <summary>
        /// Each saved row's Score Id comes from this priority list and is written as PatientId.
        /// </summary>
        public List<CommonMstData> ScoreList;

        /// <summary>
        /// After ClearingValues this field still points to the old starter row, which is no longer
        /// in the collection.
        /// </summary>
        public TasksMstData _taskData;
        public ObservableCollection<TasksMstData> _tasksDataSource;
        public List<MstType> TaskTypeList;
        #endregion


        #region Constructor
        public TasksMstViewModel()
        {
            lh = new ListHelper();
            _tasksData = new TasksMstHeaderData();
            GroupList = new List<MstType>();
            DesignationList = new List<CommonMstData>();
            ScoreList = lh.GetCommonMstDataList(MstTypeId.Priority);

            _tasksDataSource = new ObservableCollection<TasksMstData>();
            _taskData = new TasksMstData();
            _tasksDataSource.Add(_taskData);
            TaskTypeList = GetTaskTypeList();
        }
        #endregion Constructor


        #region Methods

        /// <summary>
        /// The result nests as Mst, then the base element, then Designation and Tasks in that
        /// order.
        /// </summary>
        public XElement SaveTasksMstDataXElement()
        {
            XElement MstEl = new XElement("Mst");

            XElement BaseDataXEl = lh.GetMasterDataXElement(_tasksData.BaseData);
            XElement designationXel = GetDesignationDataXElement();
            // Designation and task rows are nested inside the base master element, so they are
            // saved together with it.
            BaseDataXEl.Add(designationXel);

            XElement TasksDataXel = SaveTasksDataXElement();
            BaseDataXEl.Add(TasksDataXel);

            MstEl.Add(BaseDataXEl);
            return MstEl;
        }

        public XElement GetDesignationDataXElement()
        {
            // MenuItemId and TransId both carry BaseData.TypeId, and the designation Id goes in
            // StateId.
            XElement designationXEl = new XElement("Designation",
                new XElement("DesignationData",
                    new XAttribute("MenuItemId", this._tasksData.BaseData.TypeId)
                    , new XAttribute("TransId", this._tasksData.BaseData.TypeId)
                    , new XAttribute("MstId", this._tasksData.BaseData.Id)
                    , new XAttribute("StateId", this._tasksData.Designation.Id)));
            // Designation must be set before saving; ClearingValues sets it to null.
            return designationXEl;
        }

        private XElement SaveTasksDataXElement()
        {
            XElement TasksEl = new XElement("Tasks");
            // VisitNo is 1-based: with three rows, rows one and two are written as VisitNo 1 and
            // 2, and row three is skipped.
            int visitno = 0;
            foreach (var item in this._tasksDataSource)
            {
                visitno++;
                // The last row is always skipped, since the grid keeps a trailing empty row for
                // new entry; with a single row nothing is written.
                if (visitno < _tasksDataSource.Count)
                {
                    // Every written row needs TaskType and Score set, since their Id is read
                    // directly; NextVisit and Date both take the time of saving.
                    XElement TasksDataXel = new XElement("TasksData",
                        new XAttribute("MenuItemId", _tasksData.BaseData.TypeId),
                        new XAttribute("TransId", _tasksData.BaseData.TypeId),
                        new XAttribute("DiseaseId", this._tasksData.BaseData.Id),
                        new XAttribute("VisitNo", visitno),
                        new XAttribute("Height", 0.0M),
                        new XAttribute("Weight", 0.0M),
                        new XAttribute("BP", item.Weightage),
                        new XAttribute("ProblemDescription", string.Empty),
                        new XAttribute("NextVisit", DateTime.Now),
                        new XAttribute("RegNo", item.TaskName),
                        new XAttribute("Date", DateTime.Now),
                        new XAttribute("DoctorId", item.TaskType.Id),
                        new XAttribute("PatientId", item.Score.Id)

                        );
                    TasksEl.Add(TasksDataXel);
                }

            }

            return TasksEl;
        }

        /// <summary>
        /// Id and TypeId in BaseData are not reset, so a later save keeps the same record Id.
        /// </summary>
        public void ClearingValues()
        {
            this._tasksData.BaseData.Name = string.Empty;
            this._tasksData.BaseData.Code = string.Empty;
            this._tasksData.BaseData.Description = string.Empty;
            this._tasksData.Designation = null;
            this._tasksDataSource.Clear();
            // One fresh empty row is added back, so the grid and the skip-last-row rule in
            // SaveTasksDataXElement still work.
            this._tasksDataSource.Add(new TasksMstData());
        }

        public List<MstType> GetTaskTypeList()
        {
            List<MstType> list = new List<MstType>();
            foreach (TaskTypes item in Enum.GetValues(typeof(TaskTypes)))
            {
                // Each key is the enum's integer value and each label its description, one entry
                // per TaskTypes member in declaration order.
                int _key = Convert.ToInt32(item);
                string _value = LoginUserSession.GetEnumDescription(item);
                MstType _mst = new MstType(_key, _value);
                list.Add(_mst);
            }
            return list;
        }
    }
    #endregion
}
