/*
 * Holds the editable state of a class master record and turns it into one XML tree for saving. The
 * constructor and ClearingValues seed each child collection (sections, exams, fee structures,
 * subjects, applicable branches) with a single new row. Every collection serializer writes all
 * rows except the last one. ClassMstXElementData is the entry point: it calls each private builder
 * and nests their output under the record's base element inside a "Mst" root. All builders read
 * the shared _classMstData, so it must be filled in before serialization.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
	public class ClassMasterViewModel
	{
		/// <summary>
		/// The shared record that every XML builder reads; callers fill it in directly because it
		/// is public.
		/// </summary>
		public LocalClassData _classMstData;
		/// <summary>
		/// The private row fields refer to the first rows added to the data sources; after
		/// ClearingValues the sources hold new instances and these fields no longer point into
		/// them.
		/// </summary>
		private ClassMasterFeeStructureData _sectionData;
		private ClassMasterExamTypesData _examsData;
		private FeeStructureData _feeStructureData;
		private SubjectData _subjectData;
		public List<CommonMstData> SectionsList = new List<CommonMstData>();
		public List<CommonMstData> PreviousClassList = new List<CommonMstData>();
		public List<CommonMstData> ExamsList = new List<CommonMstData>();
		public List<CommonMstData> FeeStructureList = new List<CommonMstData>();
		public List<CommonMstData> HolidayList = new List<CommonMstData>();
		public List<CommonMstData> SubjectList = new List<CommonMstData>();
		private TalleTor.Helpers.ListHelper lh;
		public List<MstType> GroupList { get; set; }
		public List<CommonMstData> _userBranchesList;

		public ClassMasterViewModel()
		{
			_classMstData = new LocalClassData();
			_subjectData = new SubjectData();
			_sectionData = new ClassMasterFeeStructureData();
			_examsData = new ClassMasterExamTypesData();
			GroupList = new List<MstType>();
			HolidayList = new List<CommonMstData>();
			SubjectList = new List<CommonMstData>();
			_feeStructureData = new FeeStructureData();
			lh = new TalleTor.Helpers.ListHelper();
			// Must stay after lh is assigned, because GetUserBranchesList calls through lh.
			_userBranchesList = GetUserBranchesList();

			// Each data source starts with exactly one row, which the serializers skip because it
			// is the last element.
			_classMstData.SectionDataSource.Add(_sectionData);
			_classMstData.ExamsDataSource.Add(_examsData);
			_classMstData.FeeStructureDataSource.Add(_feeStructureData);
			_classMstData.SubjectDataSource.Add(_subjectData);
			_classMstData.ApplicableBranchesDataSource.Add(new UserRoleApplicableBranchesData());
		}

		private List<CommonMstData> GetUserBranchesList()
		{
			return lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.BRANCH, TalleTor.LandevelEnums.MasterType.MasterGroup);
		}

		/// <summary>
		/// Resets the record for a new entry, clearing the text fields to empty rather than null so
		/// that the later Trim calls in ClassMstXElementData still work. HolidayList and
		/// PreviousClass become null, so they must be assigned again before ClassMstXElementData is
		/// called, or their builders will throw on .Id.
		/// </summary>
		public void ClearingValues()
		{
			_classMstData.BaseData.Name = string.Empty;
			_classMstData.BaseData.VoucherSeriesText = string.Empty;
			_classMstData.BaseData.Code = string.Empty;
			_classMstData.BaseData.Description = string.Empty;
			_classMstData.Sequence = string.Empty;
			_classMstData.HolidayList = null;
			_classMstData.PreviousClass = null;
			// Each collection is cleared and then given one fresh row, which restores the same
			// one-row starting state the constructor sets up.
			_classMstData.SectionDataSource.Clear();
			_classMstData.SectionDataSource.Add(new ClassMasterFeeStructureData());
			_classMstData.ExamsDataSource.Clear();
			_classMstData.ExamsDataSource.Add(new ClassMasterExamTypesData());
			_classMstData.SubjectDataSource.Clear();
			_classMstData.SubjectDataSource.Add(new SubjectData());
			_classMstData.FeeStructureDataSource.Clear();
			_classMstData.FeeStructureDataSource.Add(new FeeStructureData());
			_classMstData.ApplicableBranchesDataSource.Clear();
			_classMstData.ApplicableBranchesDataSource.Add(new UserRoleApplicableBranchesData());
		}

		/// <summary>
		/// Returns Mst &gt; base element &gt; children. The children are added in this fixed order:
		/// PreviousClass, Section, Exams, FeeStructure, HolidayList, Subjects, Branches,
		/// SequenceType, and then VoucherSeriesText when it is present.
		/// </summary>
		public XElement ClassMstXElementData()
		{
			XElement xElement1 = new XElement("Mst");
			// The base element comes from ListHelper, and every child element below is added to
			// it, not to the root.
			XElement xElement2 = lh.GetMasterDataXElement(_classMstData.BaseData);

			XElement xElement3 = HolidayListXElementData();
			XElement xElement4 = SequenceXelementData();
			XElement xElement5 = PreviousClassXelement();
			XElement xElement6 = GetSectionElementData();
			XElement xElement7 = GetExamsXElementData();
			XElement xElement8 = GetSubjectXElementData();
			XElement xElement9 = GetFeeStructureXElementData();
			XElement xElement10 = GetBranchesXElementData();

			xElement2.Add(xElement5, xElement6, xElement7, xElement9, xElement3, xElement8, xElement10, xElement4);

			// Whitespace-only voucher text is treated as empty, so no VoucherSeriesText element is
			// written. A null value would throw here.
			if (!string.IsNullOrEmpty(_classMstData.BaseData.VoucherSeriesText.Trim()))
			{
				XElement voucherSeriesXElement = PrepareVoucherSeriesTextDataXElement();
				xElement2.Add(voucherSeriesXElement);
			}
			xElement1.Add(xElement2);
			return xElement1;

		}

		/// <summary>
		/// Always returns a "Branches" element, which may have no children.
		/// </summary>
		public XElement GetBranchesXElementData()
		{
			XElement xElement1 = new XElement("Branches");
			if (_classMstData.ApplicableBranchesDataSource.Count > 0)
			{
				int num1 = 0;
				foreach (UserRoleApplicableBranchesData roleApplicableBranchesData in _classMstData.ApplicableBranchesDataSource)
				{
					++num1;
					// The last row is never written. With Count 3, rows 1 and 2 are emitted with
					// RNo 1 and 2. With Count 1, the element stays empty.
					if (num1 < _classMstData.ApplicableBranchesDataSource.Count)
					{
						// UserRoleId is always written as 0, and TypeId fills both MenuItemId and
						// TransId.
						XElement xElement2 = new XElement("BranchesData", new XAttribute("MenuItemId", _classMstData.BaseData.TypeId), new XAttribute("TransId", _classMstData.BaseData.TypeId), new XAttribute("RNo", num1), new XAttribute("UserId", _classMstData.BaseData.Id), new XAttribute("UserRoleId", 0), new XAttribute("BranchId", roleApplicableBranchesData.Branch.Id));
						xElement1.Add(xElement2);
					}
				}
			}

			return xElement1;
		}

		private XElement PrepareVoucherSeriesTextDataXElement()
		{
			// Writes the untrimmed voucher text, although the emptiness check in
			// ClassMstXElementData trims it.
			XElement xValueString = new XElement("VoucherSeriesText", new XElement("VoucherSeriesTextData",
								new XAttribute("MenuItemId", _classMstData.BaseData.TypeId),
								new XAttribute("TransId", _classMstData.BaseData.TypeId),
								new XAttribute("MstId", _classMstData.BaseData.Id),
								new XAttribute("VoucherSeriesText", _classMstData.BaseData.VoucherSeriesText)));
			return xValueString;
		}

		private XElement MasterXElementData()
		{
			// Trims Name, Code and Description, so each of them must be non-null.
			return new XElement("MstData", new XAttribute("MstId", _classMstData.BaseData.Id), new XAttribute("Name", _classMstData.BaseData.Name.Trim()), new XAttribute("TypeId", _classMstData.BaseData.TypeId), new XAttribute("ParentId", _classMstData.BaseData.ParentId), new XAttribute("Code", _classMstData.BaseData.Code.Trim()), new XAttribute("Description", _classMstData.BaseData.Description.Trim()), new XAttribute("Inactive", _classMstData.BaseData.Inactive), new XAttribute("GroupId", _classMstData.BaseData.GroupId));
		}

		/// <summary>
		/// Always produces exactly one HolidayListData child and requires _classMstData.HolidayList
		/// to be non-null.
		/// </summary>
		private XElement HolidayListXElementData()
		{
			XElement xValueString = new XElement("HolidayList", new XElement("HolidayListData",
								new XAttribute("MenuItemId", _classMstData.BaseData.TypeId),
								new XAttribute("TransId", _classMstData.BaseData.TypeId),
								new XAttribute("MstId", _classMstData.BaseData.Id),
								new XAttribute("HolidayListId", _classMstData.HolidayList.Id)));

			return xValueString;
		}

		/// <summary>
		/// Writes the Sequence string into the UnitId attribute, with Qty fixed at zero.
		/// </summary>
		public XElement SequenceXelementData()
		{
			XElement xValueString = new XElement("SequenceType", new XElement("SequenceTypeData",
								new XAttribute("MenuItemId", _classMstData.BaseData.TypeId),
								new XAttribute("TransId", _classMstData.BaseData.TypeId),
								new XAttribute("MstId", _classMstData.BaseData.Id),
								new XAttribute("UnitId", _classMstData.Sequence),
								new XAttribute("Qty", decimal.Zero)));

			return xValueString;
		}

		/// <summary>
		/// Requires _classMstData.PreviousClass to be non-null and always writes exactly one child.
		/// </summary>
		private XElement PreviousClassXelement()
		{
			XElement xValueString = new XElement("PreviousClass", new XElement("PreviousClassData",
							new XAttribute("MenuItemId", _classMstData.BaseData.TypeId),
							new XAttribute("TransId", _classMstData.BaseData.TypeId),
							new XAttribute("MstId", _classMstData.BaseData.Id),
							new XAttribute("PreviousClassId", _classMstData.PreviousClass.Id)));
			return xValueString;
		}

		/// <summary>
		/// Follows the same skip-last-row rule as the other collection builders. Each row's
		/// Description goes into a LineInfo attribute.
		/// </summary>
		private XElement GetFeeStructureXElementData()
		{
			XElement xElement1 = new XElement("FeeStructure");
			if (_classMstData.FeeStructureDataSource.Count > 0)
			{
				int num1 = 0;
				foreach (FeeStructureData feeStructureData in _classMstData.FeeStructureDataSource)
				{
					++num1;
					// RNo is the 1-based position of the row, so the numbers written run from 1 to
					// Count-1.
					if (num1 < _classMstData.FeeStructureDataSource.Count)
					{
						// Each written row must have FeeStructure set, because its Id is read
						// here.
						XElement xElement2 = new XElement("FeeStructureData", new XAttribute("MenuItemId", _classMstData.BaseData.TypeId), new XAttribute("TransId", _classMstData.BaseData.TypeId), new XAttribute("RNo", num1), new XAttribute("MstId", _classMstData.BaseData.Id), new XAttribute("FeeStructureId", feeStructureData.FeeStructure.Id), new XAttribute("LineInfo", feeStructureData.Description));
						xElement1.Add(xElement2);
					}
				}
			}

			return xElement1;
		}

		/// <summary>
		/// Serializes section rows with their section id, student capacity and row description,
		/// leaving out the final row.
		/// </summary>
		private XElement GetSectionElementData()
		{
			XElement xElement1 = new XElement("Section");
			if (_classMstData.SectionDataSource.Count > 0)
			{
				int num1 = 0;
				foreach (ClassMasterFeeStructureData structureData in _classMstData.SectionDataSource)
				{
					++num1;
					if (num1 < _classMstData.SectionDataSource.Count)
					{
						// A row with a null Section would throw when its Id is read; only the
						// unwritten last row may lack one.
						XElement xElement2 = new XElement("SectionData", new XAttribute("MenuItemId", _classMstData.BaseData.TypeId), new XAttribute("TransId", _classMstData.BaseData.TypeId), new XAttribute("RNo", num1), new XAttribute("MstId", _classMstData.BaseData.Id), new XAttribute("SectionId", structureData.Section.Id), new XAttribute("StudentCapacity", structureData.StudentCapacity), new XAttribute("Description", structureData.Description));
						xElement1.Add(xElement2);
					}
				}
			}

			return xElement1;
		}

		/// <summary>
		/// Leaves out the final row, like the other collection builders. The Description attribute
		/// here is taken from the record's base data, not from the exam row.
		/// </summary>
		private XElement GetExamsXElementData()
		{
			XElement xElement1 = new XElement("Exams");
			if (_classMstData.ExamsDataSource.Count > 0)
			{
				int num1 = 0;
				foreach (ClassMasterExamTypesData examTypesData in _classMstData.ExamsDataSource)
				{
					++num1;
					if (num1 < _classMstData.ExamsDataSource.Count)
					{
						XElement xElement2 = new XElement("ExamsData", new XAttribute("MenuItemId", _classMstData.BaseData.TypeId), new XAttribute("TransId", _classMstData.BaseData.TypeId), new XAttribute("RNo", num1), new XAttribute("MstId", _classMstData.BaseData.Id), new XAttribute("ExamId", examTypesData.Exams.Id), new XAttribute("Description", _classMstData.BaseData.Description));
						xElement1.Add(xElement2);
					}
				}
			}

			return xElement1;
		}

		/// <summary>
		/// Emits one SubjectsData element per subject row except the last, numbered by RNo from 1.
		/// </summary>
		private XElement GetSubjectXElementData()
		{
			XElement xElement1 = new XElement("Subjects");
			if (_classMstData.SubjectDataSource.Count > 0)
			{
				int num1 = 0;
				foreach (SubjectData subjectData in _classMstData.SubjectDataSource)
				{
					++num1;
					if (num1 < _classMstData.SubjectDataSource.Count)
					{
						// Requires each written row's Subject to be non-null.
						XElement xElement2 = new XElement("SubjectsData", new XAttribute("MenuItemId", _classMstData.BaseData.TypeId), new XAttribute("TransId", _classMstData.BaseData.TypeId), new XAttribute("MstId", _classMstData.BaseData.Id), new XAttribute("RNo", num1), new XAttribute("SubjectId", subjectData.Subject.Id), new XAttribute("Description", subjectData.Description));
						xElement1.Add(xElement2);
					}
				}
			}

			return xElement1;
		}
	}
}
