/*
 * Holds the state of one chit fund screen and turns it into the XML payloads that save chit
 * agreements, openings, auctions, receipts, payments and member imports, then reads such payloads
 * back when a saved entry is opened. The constructor seeds each import grid with one blank row and
 * fills lookup lists from the login session through ListHelper calls. The builders read the shared
 * _headerData row together with _bodyDataSource, _paymentsDataSource or _tempDataSource and return
 * XElement fragments such as Mst, Trans, Header, Body and Ledger. The loaders walk a saved element
 * tree, resolve ids against the lookup lists and write values back into _headerData and the row
 * collections; they set _transId to the saved id when editing and to 0 otherwise. Some builders
 * also change state as they run, mainly the receipt builders that apply carried credit to Pay and
 * LCR, so each builder for one save should run once and in the order its caller relies on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.ReportsModel;
using PrivoLia.Helpers;
using PrivoLia.FinMgmtModel;

namespace PrivoLia.FinMgmtModel
{
    /// <summary>
    /// Almost every builder and loader reads or writes the single _headerData row, so one instance
    /// serves one screen at a time. A payload built after a load reflects whatever that load left
    /// in _headerData, including fields the loaded element did not carry, which keep their earlier
    /// values.
    /// </summary>
    public class ChitFundAgrementsViewModel
    {
        /// <summary>
        /// Container for the member-import grids. Its MastersDataSource, MemberInfoDataSource,
        /// NomineeInfoDataSource and ImageInfoDataSource lists are read by the import builders, and
        /// its MStId seeds the consecutive ids given to imported master rows.
        /// </summary>
        public ChitFundMembersInfoData _chitFundMembersInfoData;
        /// <summary>
        /// Starting row of the masters grid, added to MastersDataSource in the constructor. The
        /// import builders skip the last entry of each grid, so while this is the only entry
        /// nothing from the masters grid is written.
        /// </summary>
        public ChitFundMembersInfoData _masterRowInfoData;
        /// <summary>
        /// Starting row of the member grid. It is added to MemberInfoDataSource in the constructor,
        /// so that list is never empty when the import builders first count it.
        /// </summary>
        public MemberInfodata _memberRowInfodata;
        /// <summary>
        /// Starting row of the nominee grid, added to NomineeInfoDataSource. Nominee rows are only
        /// looked up by MasterName from the member builder and are not written on their own.
        /// </summary>
        public ChitFundNomineeInfodata _nomineeRowInfoData;
        /// <summary>
        /// Starting row of the image grid, added to ImageInfoDataSource. Like the other starting
        /// rows, it is the last entry while the grid has no other rows, and the image builder skips
        /// it.
        /// </summary>
        public ChitFundImageInfodata _imageRowinfoData;
        /// <summary>
        /// Screen menu id taken from the constructor. It becomes the MenuItemId of most elements
        /// built here, and no loader changes it, unlike _transId.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// Current transaction id. The header loaders overwrite it with the saved TransId when
        /// editing and set it to 0 otherwise. GetBodyCustomerDataXElementRowWise and the opening
        /// body builder write rows only while it is above 0.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Master record for plain master saves. Its Id is the MstId when isTrans is false and also
        /// the member id for rows with CreateNewMember 1. Its TypeId doubles as MenuItemId in the
        /// member info and photo elements.
        /// </summary>
        public CommonMstData _baseData;
        /// <summary>
        /// Header row carrying the screen's values. It is built with a reference to this view
        /// model. Most builders take their attribute values from it, and the receipt builders and
        /// payment loaders also write running totals and credit back into it.
        /// </summary>
        public ChitFundAgrementsHeaderData _headerData;
        /// <summary>
        /// Member rows of an agreement or chit opening.
        /// FillValuesOfTheTransactionForTheEditedVoucherNo clears and refills it. The opening
        /// builders walk it in order, so a row's position decides the RNo, ChitNo and TicketNo
        /// values it gets.
        /// </summary>
        public ObservableCollection<ChitFundAgrementsHeaderData> _bodyDataSource;
        /// <summary>
        /// One row per auction month for receipts. The payment loaders clear and refill it. The
        /// receipt builders walk it in order and change Pay, ActualPaidAmount and
        /// AdditionalPenality on rows as they go.
        /// </summary>
        public ObservableCollection<ChitFundAgrementsHeaderData> _paymentsDataSource;
        /// <summary>
        /// Auction rows read by GetCustomerPendingDataXElementRowWiseFromAgrements, which takes
        /// AutionTransId, AuctionNo and Payment from each entry and pairs it with every member row.
        /// </summary>
        public ObservableCollection<ChitFundAgrementsHeaderData> _tempDataSource;
        /// <summary>
        /// Branch choices. The constructor leaves it empty. The header loaders keep the current
        /// branch when a saved BranchId is not found here, so it has to be filled before a saved
        /// entry is loaded.
        /// </summary>
        public List<PartyMstData> BranchList;
        /// <summary>
        /// Replaced in FillHeaderMasterDataByLoginSession, which then appends one blank
        /// PartyMstData as the last entry.
        /// </summary>
        public List<PartyMstData> CustomerAccountList;
        /// <summary>
        /// Executive lookup, filled from the login session's master list when that list has
        /// entries.
        /// </summary>
        public List<CommonMstData> ExecutiveList;
        /// <summary>
        /// Agent lookup. HeaderFillingValuesForPTM and HeaderFillingValuesForACMP resolve a saved
        /// AgentId against it, but only when that id is above 0.
        /// </summary>
        public List<PartyMstData> AgentsList;
        /// <summary>
        /// Gender lookup, filled from the login session's master list with the same Inactive and
        /// GroupId filter as ExecutiveList.
        /// </summary>
        public List<CommonMstData> GenderList;
        /// <summary>
        /// Account lookup, filled with the accounts of every group in the accounts set. The loaders
        /// resolve saved PaymentId, AccountId, ContraAccountId and ServiceTaxAccountId values
        /// against it.
        /// </summary>
        public List<PartyMstData> AccountList;
        public LocalItemMstData _itemMstData;
        public List<string> chitNameList;
        public Dictionary<int, string> AuctionList;
        /// <summary>
        /// Chit member entries that HeaderFillingValuesForCFAC matches on both Id and Tag. A saved
        /// auction whose member and ticket pair is not here leaves ChitNosData unchanged.
        /// </summary>
        public List<CommonMstData> chitMembersList;
        /// <summary>
        /// Members written by GetCustomerPendingDataXElementRowWise. Each entry gives one BodyData
        /// row, and its Tag becomes that row's TicketNo.
        /// </summary>
        public List<CommonMstData> totalchitMembersList;
        ListHelper lh;
        /// <summary>
        /// Member selections for agent commission. Only entries with Selected set take part in the
        /// split. HeaderFillingValuesForACMP replaces the whole list with the saved members, all
        /// marked selected.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxAccountList;

        /// <summary>
        /// Members that BodyFillingValues resolves saved MstId values against. It is created empty
        /// in the constructor, after the lookups have been filled.
        /// </summary>
        public List<CommonMstData> membersList;
        /// <summary>
        /// Chit names. Every header loader resolves a saved ChitNameId against this list, so it has
        /// to hold the saved chit before an entry is loaded.
        /// </summary>
        public List<CommonMstData> ChitNamesNewList;


        /// <summary>
        /// menuItemId and transId are kept as given. The order in the body matters: the four
        /// starting rows are linked into their grids, and the lists that
        /// FillHeaderMasterDataByLoginSession appends to, plus the helper it calls, must exist
        /// before that call runs.
        /// </summary>
        public ChitFundAgrementsViewModel(int menuItemId, int transId)
        {
            _chitFundMembersInfoData = new ChitFundMembersInfoData();
            _masterRowInfoData = new ChitFundMembersInfoData();
            _memberRowInfodata = new MemberInfodata();
            _nomineeRowInfoData = new ChitFundNomineeInfodata();
            _imageRowinfoData = new ChitFundImageInfodata();
            // Each grid gets its starting row here. The import builders treat the last entry of a
            // grid as the empty entry row, so a grid holding only this row writes nothing.
            _chitFundMembersInfoData.MastersDataSource.Add(_masterRowInfoData);
            _chitFundMembersInfoData.MemberInfoDataSource.Add(_memberRowInfodata);
            _chitFundMembersInfoData.NomineeInfoDataSource.Add(_nomineeRowInfoData);
            _chitFundMembersInfoData.ImageInfoDataSource.Add(_imageRowinfoData);

            _menuItemId = menuItemId;
            _transId = transId;
            _baseData = new CommonMstData();
            _itemMstData = new LocalItemMstData();
            // Passing this lets the header row reach the view model. Rows built in
            // BodyFillingValuesForPayments get the same link, while those built in
            // BodyFillingValues and BodyFillingValuesForCFR do not.
            _headerData = new ChitFundAgrementsHeaderData(this);
            _bodyDataSource = new ObservableCollection<ChitFundAgrementsHeaderData>();
            _paymentsDataSource = new ObservableCollection<ChitFundAgrementsHeaderData>();
            _tempDataSource=new ObservableCollection<ChitFundAgrementsHeaderData>();
            BranchList = new List<PartyMstData>();
            CustomerAccountList= new List<PartyMstData>();
            ExecutiveList=new List<CommonMstData>();
            AgentsList = new List<PartyMstData>();
            GenderList = new List<CommonMstData>();
            AccountList = new List<PartyMstData>();
            
            AuctionList = new Dictionary<int, string>();
            chitNameList = new List<string>();
            chitMembersList = new List<CommonMstData>();
            totalchitMembersList = new List<CommonMstData>();
            // Starts empty. With no entry selected, GetAgentCommissionDataXElement returns an
            // empty container.
            ComboCheckBoxAccountList = new List<ReportSelectionCommonMstData>();
            GroupList=new List<MstType>();


            lh = new ListHelper();
            // Runs after the helper and AccountList exist, because it appends into PartyList and
            // AccountList. It also replaces the customer, executive and gender lists created
            // above.
            FillHeaderMasterDataByLoginSession();

            // membersList and ChitNamesNewList start empty here. The loaders that resolve against
            // them find nothing until a caller fills them.
            membersList = new List<CommonMstData>();
            ChitNamesNewList=new List<CommonMstData>();
           
        }

        private List<MstType> _groupList;
        public List<MstType> GroupList
        {
            get { return _groupList; }
            set { _groupList = value; }
        }

        /// <summary>
        /// Filled in FillHeaderMasterDataByLoginSession with the parties of every group in the
        /// parties set, one helper call per group, appended in group order.
        /// </summary>
        public List<PartyMstData> PartyList = new List<PartyMstData>();
        public List<CommonMstData> AccountsList = new List<CommonMstData>(); 
        public List<int> rnoList = new List<int>();
        /// <summary>
        /// Round-off types that HeaderFillingValuesForCFR resolves an optional RoundOffTypeId
        /// against. It starts empty, so no type is found until a caller fills it.
        /// </summary>
        public List<MstType> roundoffTypeList = new List<MstType>();

        /// <summary>
        /// Fills the screen's lookups. Party and account lists are appended one group at a time, so
        /// a second call would add the same entries again. The customer, executive and gender lists
        /// are replaced rather than appended.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            foreach (int iGroup in (new MstTypeGroup().PartiesGroup))
            {
                PartyList.AddRange(lh.GetTop50PartyMstDataList(iGroup));
            }
            // The customer list is replaced with the helper's result, not appended to, and the
            // blank entry added next always ends up last.
            CustomerAccountList = lh.GetTop50PartyMstDataList((Convert.ToInt32(MstTypeId.CustomerAccounts)));
            CustomerAccountList.Add(new PartyMstData());
            if (LoginUserSession._LoginMstDataList != null && LoginUserSession._LoginMstDataList.Count > 0)
            {
                // Keeps only Executives entries whose Inactive is not 1 and whose GroupId is not
                // 1. When the session list is null or empty, ExecutiveList keeps the empty list
                // made in the constructor.
                ExecutiveList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executives)) && x.Inactive != 1 && x.GroupId != 1).ToList();
            }
            // Same filter as the executives, applied to the Genders type.
            GenderList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Genders)) && x.Inactive != 1 && x.GroupId != 1).ToList();
            // Each group in the accounts set adds its own list, so AccountList holds the groups in
            // the order AccountsGroup returns them.
            foreach (int iGroup in (new MstTypeGroup().AccountsGroup))
            {
                List<PartyMstData> acclist = lh.GetTop50PartyMstDataList(iGroup);
                AccountList.AddRange(acclist);
            }
        }
        
        /// <summary>
        /// Builds the master-save payload as Mst &gt; MstData with the member info and photo
        /// elements nested inside the MstData element, not beside it.
        /// </summary>
        public XElement GetXElementForSave()
        {
            XElement MstContainer = new XElement("Mst");


            XElement generalData = lh.GetMasterDataXElement(_baseData);

            // Passing false makes the member info carry _baseData.TypeId as TransId and
            // _baseData.Id as MstId, since no transaction exists for a plain master save.
            XElement memberInfoData = PrepareMemberInfoDataXElement(_headerData, false);

            // The photo uses _headerData.ImagePath with _baseData.TypeId as both MenuItemId and
            // TransId and _baseData.Id as MstId, the same ids the member info above carries when
            // isTrans is false.
            XElement photoData = PreparePhotoDataXElement();

            generalData.Add(memberInfoData);
            generalData.Add(photoData);
            MstContainer.Add(generalData);

            return MstContainer;
        }

        /// <summary>
        /// Builds the MstData element by hand from _baseData. Name, Code and Description are
        /// trimmed, so each must be non-null or Trim throws a NullReferenceException.
        /// </summary>
        public XElement PrepareGeneralDataXElement()
        {
            XElement generalDataXEle = new XElement("MstData",
                new XAttribute("MstId", _baseData.Id),
                new XAttribute("Name", _baseData.Name.Trim()),
                new XAttribute("TypeId", _baseData.TypeId),               
                new XAttribute("ParentId", _baseData.ParentId),
                new XAttribute("Code", _baseData.Code.Trim()),
                new XAttribute("Description", _baseData.Description.Trim()),
                new XAttribute("Inactive", _baseData.Inactive),
                new XAttribute("GroupId", _baseData.GroupId));

            return generalDataXEle;
        }
        /// <summary>
        /// Mixes two sources: the row gives Name and the parent group id, and _baseData gives the
        /// rest. Code and Description are not set here. data.Name and data.Group must be non-null,
        /// because they are trimmed and dereferenced.
        /// </summary>
        public XElement PrepareGeneralDataXElementforChitFundAgrement(ChitFundAgrementsHeaderData data)
        {
            CommonMstData CMData=new CommonMstData();
            CMData.Id= _baseData.Id;
            CMData.Name = data.Name.Trim();
            CMData.TypeId = _baseData.TypeId;
            CMData.ParentId = data.Group.Id;
            CMData.Inactive = _baseData.Inactive;
            CMData.GroupId = _baseData.GroupId;
            CMData.RoleId = CMData.TypeId;
             

            XElement generalDataXEle = lh.GetMasterDataXElement(CMData);

            return generalDataXEle;
        }

        /// <summary>
        /// The four parts are added in a fixed order: masters, member info, images, then the names
        /// that have no master row. The import reader must expect that order.
        /// </summary>
        public XElement GetImportingChitFundsMemberInfoData()
        {
            // One root element wraps all four parts, so a single payload carries the whole import,
            // masters and the names that still need a master together.
            XElement ChitFundMembersInfoDataXEle = new XElement("ImportChitFundMemberInfo");

            XElement MasterInfoDataXEle = GetMstXElement_ImportingDataGrid();

            XElement MemberInfoDataXEle = GetMemberInfoXElementFromMemberInfoDataGrid();

            XElement ImageInfoDataXEle = GetImageInfoDataXElementFromImageInfoDataGrid();

            XElement editedMasterData = EditedMasterData();
            
            ChitFundMembersInfoDataXEle.Add(
                MasterInfoDataXEle,
                MemberInfoDataXEle,
                ImageInfoDataXEle,
                editedMasterData);

            return ChitFundMembersInfoDataXEle;
        }


        
        /// <summary>
        /// Lists every MasterName used in the member, nominee or image grids that has no row in the
        /// masters grid. Names are trimmed, blanks are dropped and duplicates are removed before
        /// comparing, so "Ravi " and "Ravi" count as one name.
        /// </summary>
        public XElement EditedMasterData()
        {            
            // The container is returned even when no name is missing, so the import payload always
            // has a MstEdited element, possibly with no children.
            XElement editedMasterData = new XElement("MstEdited", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.ChitFundMemberInfo)));

            // Any exception ends the loop and returns only the MstEdited elements added up to that
            // point. The caller gets no signal that the list is incomplete.
            try
            {

                List<string> mastersList, memberInfoMastersList, nomineeMastersList, imageInfoMastersList, totalMasterList, exceptedMasterList;
                
                mastersList = _chitFundMembersInfoData.MastersDataSource.Select(x => x.Name.Trim()).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToList();
                memberInfoMastersList = _chitFundMembersInfoData.MemberInfoDataSource.Select(x => x.MasterName.Trim()).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToList();
                nomineeMastersList = _chitFundMembersInfoData.NomineeInfoDataSource.Select(x => x.MasterName.Trim()).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToList();
                imageInfoMastersList = _chitFundMembersInfoData.ImageInfoDataSource.Select(x => x.MasterName.Trim()).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToList();
                totalMasterList = new List<string>();
                totalMasterList.AddRange(memberInfoMastersList);
                totalMasterList.AddRange(nomineeMastersList);
                totalMasterList.AddRange(imageInfoMastersList);

                totalMasterList = totalMasterList.Select(x => x).Distinct().ToList();                
                // Except compares names exactly, so a difference in letter case alone still counts
                // as a missing master.
                exceptedMasterList = totalMasterList.Except(mastersList).ToList();

                // Example: masters grid "A", member grid "A" and "B", nominee grid "B " and an
                // empty image grid. After trimming, the combined list is A and B, and only B is
                // written as a MstEditedData element.
                foreach (string iMasterName in exceptedMasterList)
                {
                    XElement editedMaster = new XElement("MstEditedData", new XAttribute("MasterName", iMasterName));

                    editedMasterData.Add(editedMaster);

                }
        
            }
            catch
            {

            }

            return editedMasterData;
        }

        /// <summary>
        /// Only rows that have an ImagePath are written. RNo is the row's position in the grid, so
        /// the numbers can skip over rows that have no image.
        /// </summary>
        XElement GetImageInfoDataXElementFromImageInfoDataGrid()
        {
            XElement ImageInfoDataXElement = new XElement("ImageInfo");
            // Example: four image rows with images on rows 1, 3 and 4 write RNo 1 and 3. Row 4 is
            // the last row and is skipped even though it has an image.
            int rno = 0;

            foreach (ChitFundImageInfodata imageInfoData in _chitFundMembersInfoData.ImageInfoDataSource)
            {
                rno++;

                string _photoPath = string.Empty;
                if (!string.IsNullOrEmpty(imageInfoData.ImagePath))
                {

                    string basePath = AppDomain.CurrentDomain.BaseDirectory;
                    // The stored path is relative to the application folder. Only basePath.Length
                    // characters are cut from the front, and nothing checks that the path really
                    // starts with that folder. A path shorter than the base folder throws.
                    _photoPath = imageInfoData.ImagePath.Remove(0, basePath.Length);

                    // The last grid row is never written. Each grid source starts with one blank
                    // row added in the constructor, and the last entry is treated as the empty
                    // new-entry row.
                    if (rno < _chitFundMembersInfoData.ImageInfoDataSource.Count)
                    {
                        // MenuItemId and TransId both carry the ChitFundMemberInfo type value.
                        // Photo is written as an empty string, and only the relative PhotoPath is
                        // sent.
                        XElement imageData = new XElement("ImageInfoData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.ChitFundMemberInfo)),
                        new XAttribute("TransId", Convert.ToInt32(MstTypeId.ChitFundMemberInfo)),
                        new XAttribute("MasterName", imageInfoData.MasterName.Trim()),
                        new XAttribute("RNo", rno),
                        new XAttribute("PhotoPath", _photoPath),
                        new XAttribute("Photo", ""));

                        ImageInfoDataXElement.Add(imageData);
                    }
                }

            }

            return ImageInfoDataXElement;
        }

        /// <summary>
        /// Writes one MemberInfoData per member grid row except the last one. Nominee details are
        /// merged in from the nominee grid by MasterName.
        /// </summary>
        XElement GetMemberInfoXElementFromMemberInfoDataGrid()
        {
            // These variables live outside the loop, so each pass must set every one of them. Both
            // branches below do, so one member's nominee never carries over to the next.
            string nominee = string.Empty, relationOfNominee = string.Empty;
            int nomineeAge = 0;
            string nominDoorNo = string.Empty, nomineeStreet = string.Empty, nomineeDist = string.Empty, nomineeCity = string.Empty, nomineeMob = string.Empty;

            XElement memberInfoDataXElement = new XElement("MemberInfo");

            // rno is the position in the member grid. It rises for every row, and the check below
            // uses it to leave out the last one.
            int rno = 0;

            foreach (MemberInfodata memberInfoData in _chitFundMembersInfoData.MemberInfoDataSource)
            {              
                rno++;

                if (rno < _chitFundMembersInfoData.MemberInfoDataSource.Count)
                {
                    // Matching is exact and does not trim, while the MasterName written out is
                    // trimmed. A trailing space on one side means no nominee is found.
                    List<ChitFundNomineeInfodata> nomineeInfodataList = _chitFundMembersInfoData.NomineeInfoDataSource.Where(x => x.MasterName.Equals(memberInfoData.MasterName)).ToList();

                    // Nominee fields are filled only when exactly one nominee row matches. None or
                    // two or more matching rows give blank nominee fields and age 0.
                    if (nomineeInfodataList != null && nomineeInfodataList.Count == 1)
                    {
                        nominee = nomineeInfodataList[0].Nominee;
                        relationOfNominee = nomineeInfodataList[0].NomineeRelation;
                        nomineeAge = nomineeInfodataList[0].NomineeAge;
                        nominDoorNo = nomineeInfodataList[0].NomDoorNo;
                        nomineeStreet = nomineeInfodataList[0].NomStreet;
                        nomineeDist = nomineeInfodataList[0].NomDistrict;
                        nomineeCity = nomineeInfodataList[0].NomCity;
                        nomineeMob = nomineeInfodataList[0].NomMobileNo;

                    }
                    else
                    {
                        nominee = string.Empty;
                        relationOfNominee = string.Empty;
                        nomineeAge = 0;
                        nominDoorNo = string.Empty;
                        nomineeStreet = string.Empty;
                        nomineeDist = string.Empty;                        
                        nomineeCity = string.Empty;
                        nomineeMob = string.Empty;

                    }

                    // SurName takes the row's FatherName, AgentId is 0, and DOB is the current
                    // time rather than a grid value. Mobile, email and address strings are trimmed
                    // and must be non-null; Occupation is written as it stands.
                    XElement memberinfoData = new XElement("MemberInfoData",
                            new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.ChitFundMemberInfo)),
                            new XAttribute("TransId", Convert.ToInt32(MstTypeId.ChitFundMemberInfo)),
                            new XAttribute("RNo", rno),
                            new XAttribute("MasterName", memberInfoData.MasterName.Trim()),
                            new XAttribute("SurName", memberInfoData.FatherName.Trim()),
                            new XAttribute("MemAge", memberInfoData.Age),
                            new XAttribute("GenderId", memberInfoData.Gender.Id),
                            new XAttribute("Occupation", memberInfoData.Occupation),
                            new XAttribute("AgentId", 0),
                            new XAttribute("MobileNo", memberInfoData.Mobile.Trim()),
                            new XAttribute("AltMobileNo", memberInfoData.AltMobile.Trim()),
                            new XAttribute("Email", memberInfoData.Email.Trim()),
                            new XAttribute("AltEmail", memberInfoData.AltEmail.Trim()),
                            new XAttribute("Address1", memberInfoData.DoorNo.Trim()),
                            new XAttribute("Address2", memberInfoData.Street.Trim()),
                            new XAttribute("Address3", memberInfoData.District.Trim()),
                            new XAttribute("City", memberInfoData.City.Trim()),
                            new XAttribute("PerAddress1", memberInfoData.PerDoorNo.Trim()),
                            new XAttribute("PerAddress2", memberInfoData.PerStreet.Trim()),
                            new XAttribute("PerAddress3", memberInfoData.PerDistrict.Trim()),
                            new XAttribute("PerCity", memberInfoData.PerCity.Trim()),
                            new XAttribute("DOB", DateTime.Now),                           
                            new XAttribute("PIN", memberInfoData.PIN),                           
                            new XAttribute("LineInfo", memberInfoData.BusinessType.Trim()),
                            new XAttribute("Nominee", nominee),
                            new XAttribute("NomineeRelation", relationOfNominee),
                            new XAttribute("NomineeAge", nomineeAge),
                            new XAttribute("NomAddress1", nominDoorNo.Trim()),
                            new XAttribute("NomAddress2", nomineeStreet.Trim()),
                            new XAttribute("NomAddress3", nomineeDist.Trim()),
                            new XAttribute("NomCity", nomineeCity.Trim()),                            
                            new XAttribute("NomMobileNo", nomineeMob.Trim()));

                    memberInfoDataXElement.Add(memberinfoData);
                }

            }

            return memberInfoDataXElement;
        }
        
        

        /// <summary>
        /// Master rows get consecutive ids starting at _chitFundMembersInfoData.MStId. With MStId
        /// 500 and three real rows plus the blank last row, the ids are 500, 501 and 502.
        /// </summary>
        private XElement GetMstXElement_ImportingDataGrid()
        {
            XElement ChitFundMembersInfoDataXElement = new XElement("MasterInfo");
            int rno = 0;
            // id starts at MStId and rises only for rows that are written, so the skipped last row
            // uses up no id.
            long id = _chitFundMembersInfoData.MStId;
            foreach (ChitFundMembersInfoData chitMembersInfoData in _chitFundMembersInfoData.MastersDataSource)
            {
                rno++;
                // The last row of MastersDataSource is skipped, the same as in the other import
                // grids.
                if (rno < _chitFundMembersInfoData.MastersDataSource.Count)
                {
                    CommonMstData commonMstData = new CommonMstData();
                    commonMstData.Id = id++;
                    commonMstData.Name = chitMembersInfoData.Name.Trim();
                    commonMstData.TypeId = Convert.ToInt32(MstTypeId.ChitFundMemberInfo);
                    // ParentId comes from the row's Group, so every written row needs a Group.
                    // Name is trimmed, while Code and Description are copied as they stand.
                    commonMstData.ParentId = chitMembersInfoData.Group.Id;

                    commonMstData.Code = chitMembersInfoData.Code;
                    commonMstData.Description = chitMembersInfoData.Description;


                    XElement ChitFundMembersInfoDataXEle = lh.GetMasterDataXElement(commonMstData);
                    ChitFundMembersInfoDataXElement.Add(ChitFundMembersInfoDataXEle);
                }
            }


            return ChitFundMembersInfoDataXElement;
        }

        /// <summary>
        /// isTrans picks the ids. For a transaction the TransId is _transId and the MstId is the
        /// selected member's Id. Otherwise both come from _baseData, with its TypeId used as the
        /// TransId.
        /// </summary>
        public XElement PrepareMemberInfoDataXElement(ChitFundAgrementsHeaderData data, bool isTrans)
        {
            long transId = 0;
            long mstId = 0;
            if (isTrans)
            {
                transId = _transId;
                mstId = data.ExistedMember.Id;
            }
            else
            {
                transId = _baseData.TypeId;
                mstId = _baseData.Id;
            }

            // MenuItemId is _baseData.TypeId in both modes, and AgentId is the row's Executive id.
            // Address and mobile strings are trimmed and must be non-null; Nominee,
            // NomineeRelation and Occupation are written untrimmed, and DOB is the current time.
            XElement memberInfoDataXEle = new XElement("MemInfo",
            new XElement("MemInfoData",
                            new XAttribute("MenuItemId", _baseData.TypeId),
                            new XAttribute("TransId", transId),
                            new XAttribute("MstId", mstId),
                            new XAttribute("SurName", data.FatherName.Trim()),
                            new XAttribute("MemAge", data.Age),
                            new XAttribute("GenderId", data.Gender.Id),
                            new XAttribute("Occupation", data.Occupation),
                            new XAttribute("AgentId", data.Executive.Id),
                            new XAttribute("MobileNo", data.Mobile.Trim()),
                            new XAttribute("AltMobileNo", data.AltMobile.Trim()),
                            new XAttribute("Email", data.Email.Trim()),
                            new XAttribute("AltEmail", data.AltEmail.Trim()),
                            new XAttribute("Address1", data.DoorNo.Trim()),
                            new XAttribute("Address2", data.Street.Trim()),
                            new XAttribute("Address3", data.District.Trim()),
                            new XAttribute("City", data.City.Trim()),
                            new XAttribute("PerAddress1", data.PerDoorNo.Trim()),
                            new XAttribute("PerAddress2", data.PerStreet.Trim()),
                            new XAttribute("PerAddress3", data.PerDistrict.Trim()),
                            new XAttribute("PerCity", data.PerCity.Trim()),
                            new XAttribute("Nominee", data.Nominee),
                            new XAttribute("NomineeRelation", data.NomineeRelation),
                            new XAttribute("NomineeAge", data.NomineeAge),
                            new XAttribute("NomAddress1", data.NomDoorNo.Trim()),
                            new XAttribute("NomAddress2", data.NomStreet.Trim()),
                            new XAttribute("NomAddress3", data.NomDistrict.Trim()),
                            new XAttribute("NomCity", data.NomCity.Trim()),
                            new XAttribute("DOB", DateTime.Now),
                            new XAttribute("PIN", data.PIN),
                            new XAttribute("LineInfo", data.BusinessType.Trim()),
                            new XAttribute("NomMobileNo", data.NomMobileNo.Trim()))
                            );

            return memberInfoDataXEle;
        }

        /// <summary>
        /// Returns an empty Photo element when there is no image path, so the caller can always add
        /// it to the payload.
        /// </summary>
        public XElement PreparePhotoDataXElement()
        {
            string _photoPath = string.Empty;

            XElement photo = new XElement("Photo");

            if (!string.IsNullOrEmpty(_headerData.ImagePath))
            {

                string basePath = AppDomain.CurrentDomain.BaseDirectory;
                // Example: with a base folder path of 20 characters and an ImagePath of 35
                // characters, PhotoPath keeps the last 15 characters.
                _photoPath = _headerData.ImagePath.Remove(0, basePath.Length);

                // MenuItemId and TransId are both _baseData.TypeId and MstId is _baseData.Id, the
                // same ids the plain master save gives the member info.
                XElement photoData = new XElement("PhotoData",
                    new XAttribute("MenuItemId", _baseData.TypeId),
                    new XAttribute("TransId", _baseData.TypeId),
                    new XAttribute("MstId", _baseData.Id),
                    new XAttribute("PhotoPath", _photoPath),
                    new XAttribute("Photo", ""));

                photo.Add(photoData);
            }

            return photo;
        }

         /// <summary>
         /// Same as PreparePhotoDataXElement but for the given row, with TransId and MstId chosen
         /// the same way as in PrepareMemberInfoDataXElement.
         /// </summary>
         public XElement PreparePhotoDataXElementChitFundAgrement(ChitFundAgrementsHeaderData data,bool isTrans)
        {
            long transId = 0;
            long mstId = 0;
            if (isTrans)
            {
                transId = _transId;
                mstId = data.ExistedMember.Id;
            }
            else
            {
                transId = _baseData.TypeId;
                mstId = _baseData.Id;
            }
            string _photoPath = string.Empty;

            XElement photo = new XElement("Photo");

            if (!string.IsNullOrEmpty(data.ImagePath))
            {

                string basePath = AppDomain.CurrentDomain.BaseDirectory;
                _photoPath = data.ImagePath.Remove(0, basePath.Length);

                XElement photoData = new XElement("PhotoData",
                    new XAttribute("MenuItemId", _baseData.TypeId),
                    new XAttribute("TransId", transId),
                    new XAttribute("MstId", mstId),
                    new XAttribute("PhotoPath", _photoPath),
                    new XAttribute("Photo", ""));

                photo.Add(photoData);
            }

            return photo;
        }
        
        /// <summary>
        /// The photo here comes from _headerData through PreparePhotoDataXElement, not from data.
        /// The member info and body do come from data.
        /// </summary>
        public XElement GetXelementForSaveInChitFundAgreements(int rno,ChitFundAgrementsHeaderData data)
        {
            // The Trans element names its member from data.ExistedMember, so that member must be
            // set even when the body row below takes _baseData.Id instead because CreateNewMember
            // is 1.
            XElement TransContainer = new XElement("Trans", 
            new XAttribute("MstId", data.ExistedMember.Id));

            XElement memberInfoDataXEle = PrepareMemberInfoDataXElement(data,true);

            XElement photoDataXEle = PreparePhotoDataXElement();

            // The body row number is the caller's rno, passed through unchanged. The body comes
            // back empty while _transId is 0 or no chit is chosen.
            XElement bodyCustomerDataXEle = GetBodyCustomerDataXElementRowWise(rno,data);

            TransContainer.Add(memberInfoDataXEle, 
                photoDataXEle, 
                bodyCustomerDataXEle
                );
            

            return TransContainer;
            
        }

        /// <summary>
        /// EditMode and MemberValue go on the Trans element so the receiver can tell whether to
        /// create the member master or reuse ExistedMember.
        /// </summary>
        public XElement GetXelementForSaveInChitFundMemberMstBody(int rno, ChitFundAgrementsHeaderData data,int editMode)
        {
            // MemberValue takes data.ExistingMember, a different field from the ExistedMember
            // whose Id is written as MstId.
            XElement TransContainer = new XElement("Trans",
            new XAttribute("MstId", data.ExistedMember.Id),
             new XAttribute("EditMode", editMode),
             new XAttribute("MemberValue",data.ExistingMember));

            // The general master element takes Name and ParentId from the row. Id, TypeId,
            // Inactive and GroupId come from _baseData, and RoleId copies TypeId.
            XElement generalData = PrepareGeneralDataXElementforChitFundAgrement(data);
            
            XElement memberInfoDataXEle = PrepareMemberInfoDataXElement(data,true);

            // Unlike GetXelementForSaveInChitFundAgreements, the photo here comes from the row
            // itself, with the transaction's TransId and the member's MstId.
            XElement photoDataXEle = PreparePhotoDataXElementChitFundAgrement(data, true);


            XElement bodyCustomerDataXEle = GetBodyCustomerDataXElementRowWise(rno, data);

            
            TransContainer.Add(generalData,
                memberInfoDataXEle,
                photoDataXEle,
            bodyCustomerDataXEle
            );


            return TransContainer;

        }
        /// <summary>
        /// The common voucher header has a fixed column set, so chit values are stored in unrelated
        /// columns. DepartmentId holds CompanyAuction, ProfitCentreId holds Account, CostCentreId
        /// holds ContraAccount, WarehouseId holds RoundoffType, LRNo holds NoofMonthsFinished and
        /// ServiceTaxAccountId holds the bank account. Readers must map the same columns back.
        /// </summary>
        public XElement GetCommonHeaderDataXElement()
        {
            XElement CommonHeaderContainer = new XElement("CommonHeader");

            // Date comes from the header's DateAsString, while DueDate and LRDate are today in
            // yyyy-MM-dd form. The zeros fill the rest of the fixed column set, and BRSClearDate
            // takes the session's default date.
            XElement CommonHeaderDataXEle = new XElement("CommonHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", _headerData.PaymentAccount.BaseData.Id),
                new XAttribute("ContraAccountId", _headerData.CommissionAccount.BaseData.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", _headerData.AgentMember.BaseData.Id),
                new XAttribute("DepartmentId", _headerData.CompanyAuction), 
                new XAttribute("DivisionId", 0), 
                new XAttribute("ProjectId", 0), 
                new XAttribute("ProfitCentreId", _headerData.Account.Id), 
                new XAttribute("CostCentreId", _headerData.ContraAccount.Id), 
                new XAttribute("WarehouseId", _headerData.RoundoffType.Id), 
                new XAttribute("AreaId", 0), 
                new XAttribute("BeatId", 0), 
                new XAttribute("RouteId", 0), 
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", 0), 
                new XAttribute("AgentId", 0), 
                new XAttribute("TransporterId", 0), 
                new XAttribute("OrderVNoId", 0), 
                new XAttribute("MRVNoId", 0), 
                new XAttribute("RefBillNo", _headerData.InstrumentNo),
                new XAttribute("RefBillDate", _headerData.InstrumentDateAsString),
                new XAttribute("LRNo", _headerData.NoofMonthsFinished),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0), 
                new XAttribute("TaxClassId", 0), 
                new XAttribute("ServiceTaxAccountId", _headerData.BankAccount.BaseData.Id), 
                new XAttribute("BEDAccountId", 0), 
                new XAttribute("EdCessAccountId", 0), 
                new XAttribute("SHEdCessAccountId", 0), 
                new XAttribute("Broker", 0), 
                new XAttribute("Waybill", 0), 
                new XAttribute("Vehicle", 0), 
                new XAttribute("Driver", 0), 
                new XAttribute("CurrencyId", 0), 
                new XAttribute("ExchangeRateTypeId", 0), 
                new XAttribute("ExchangeRate", 0), 
                new XAttribute("BinId", 0), 
                new XAttribute("BRSStatus", string.Empty), 
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            CommonHeaderContainer.Add(CommonHeaderDataXEle);

            return CommonHeaderContainer;
        }
        
        /// <summary>
        /// For import, the per-row values come from data. Branch and the payment, commission and
        /// bank accounts still come from the shared _headerData, so the header must be chosen
        /// before importing. WarehouseId is written as 0 here.
        /// </summary>
        public XElement GetCommonHeaderDataXElementForImport(ChitFundAgrementsHeaderData data)
        {
            XElement CommonHeaderContainer = new XElement("CommonHeader");

            // Date, instrument, remarks, agent and the reused columns follow the row, but TransId
            // is still this view's _transId for every row imported through it.
            XElement CommonHeaderDataXEle = new XElement("CommonHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", data.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", _headerData.PaymentAccount.BaseData.Id),
                new XAttribute("ContraAccountId", _headerData.CommissionAccount.BaseData.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", data.AgentMember.BaseData.Id),
                new XAttribute("DepartmentId", data.CompanyAuction), 
                new XAttribute("DivisionId", 0), 
                new XAttribute("ProjectId", 0), 
                new XAttribute("ProfitCentreId", data.Account.Id), 
                new XAttribute("CostCentreId", data.ContraAccount.Id), 
                new XAttribute("WarehouseId", 0), 
                new XAttribute("AreaId", 0), 
                new XAttribute("BeatId", 0), 
                new XAttribute("RouteId", 0), 
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", 0), 
                new XAttribute("AgentId", 0), 
                new XAttribute("TransporterId", 0), 
                new XAttribute("OrderVNoId", 0), 
                new XAttribute("MRVNoId", 0), 
                new XAttribute("RefBillNo", data.InstrumentNo),
                new XAttribute("RefBillDate", data.InstrumentDateAsString),
                new XAttribute("LRNo", data.NoofMonthsFinished),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", data.Remarks),
                new XAttribute("CSTAccountId", 0), 
                new XAttribute("TaxClassId", 0), 
                new XAttribute("ServiceTaxAccountId", _headerData.BankAccount.BaseData.Id), 
                new XAttribute("BEDAccountId", 0), 
                new XAttribute("EdCessAccountId", 0), 
                new XAttribute("SHEdCessAccountId", 0), 
                new XAttribute("Broker", 0), 
                new XAttribute("Waybill", 0), 
                new XAttribute("Vehicle", 0), 
                new XAttribute("Driver", 0), 
                new XAttribute("CurrencyId", 0), 
                new XAttribute("ExchangeRateTypeId", 0), 
                new XAttribute("ExchangeRate", 0), 
                new XAttribute("BinId", 0), 
                new XAttribute("BRSStatus", string.Empty), 
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            CommonHeaderContainer.Add(CommonHeaderDataXEle);

            return CommonHeaderContainer;
        }
        /// <summary>
        /// For withdrawal, the branch and accounts come from the row, while date, instrument and
        /// remarks come from _headerData. All the reused columns are written as zero.
        /// </summary>
        public XElement GetCommonHeaderDataXElementForWithDrawl(ChitFundAgrementsHeaderData data)
        {
            XElement CommonHeaderContainer = new XElement("CommonHeader");

            // ExecutiveId and the reused columns are 0 and LRNo is empty, and ServiceTaxAccountId
            // is 0 where the other two common header builders write the bank account.
            XElement CommonHeaderDataXEle = new XElement("CommonHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", data.Branch.BaseData.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", data.PaymentAccount.BaseData.Id),
                new XAttribute("ContraAccountId", data.CommissionAccount.BaseData.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", 0),
                new XAttribute("DepartmentId", 0), 
                new XAttribute("DivisionId", 0), 
                new XAttribute("ProjectId", 0), 
                new XAttribute("ProfitCentreId", 0), 
                new XAttribute("CostCentreId", 0), 
                new XAttribute("WarehouseId", 0), 
                new XAttribute("AreaId", 0), 
                new XAttribute("BeatId", 0), 
                new XAttribute("RouteId", 0), 
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", 0), 
                new XAttribute("AgentId", 0), 
                new XAttribute("TransporterId", 0), 
                new XAttribute("OrderVNoId", 0), 
                new XAttribute("MRVNoId", 0), 
                new XAttribute("RefBillNo", _headerData.InstrumentNo),
                new XAttribute("RefBillDate", _headerData.InstrumentDateAsString),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0), 
                new XAttribute("TaxClassId", 0), 
                new XAttribute("ServiceTaxAccountId", 0), 
                new XAttribute("BEDAccountId", 0), 
                new XAttribute("EdCessAccountId", 0), 
                new XAttribute("SHEdCessAccountId", 0), 
                new XAttribute("Broker", 0), 
                new XAttribute("Waybill", 0), 
                new XAttribute("Vehicle", 0), 
                new XAttribute("Driver", 0), 
                new XAttribute("CurrencyId", 0), 
                new XAttribute("ExchangeRateTypeId", 0), 
                new XAttribute("ExchangeRate", 0), 
                new XAttribute("BinId", 0), 
                new XAttribute("BRSStatus", string.Empty), 
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            CommonHeaderContainer.Add(CommonHeaderDataXEle);

            return CommonHeaderContainer;
        }
        
        /// <summary>
        /// groupId comes from the caller and is not read from _headerData. ReferenceNo stores the
        /// trimmed chit name, and the ChitName attribute itself is left empty.
        /// </summary>
        public XElement GetHeaderDataXElement(int groupId)
        {
            XElement headerContainer = new XElement("Header");

            // ChitName.Name must be non-null because it is trimmed into ReferenceNo. No
            // CompanyAuction attribute is written, so on reload HeaderFillingValues keeps the
            // CompanyAuction it already held. Penality carries PenalityValue, and
            // HeaderFillingValues reads it back from the same name.
            XElement headerDataXEle = new XElement("HeaderData", 
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("TDate", _headerData.TerDateAsString),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("ChitName", string.Empty),
                new XAttribute("ChitNameId", _headerData.ChitName.Id),
                new XAttribute("NoofMonths", _headerData.NoofMonths),
                new XAttribute("TotalAmount", _headerData.TotalAmount),
                new XAttribute("CompanyCommision", _headerData.CompanyCommision),
                new XAttribute("MaxDiscount", _headerData.MaxDiscount),
                new XAttribute("Subscription", _headerData.Subscription),
                new XAttribute("AuctionDate", _headerData.AuctionDate),
                new XAttribute("ProcessingFee", _headerData.ProcessingFee),
                new XAttribute("AuctionTime", _headerData.AuctionTime),
                new XAttribute("CollectionDate", _headerData.CollectionDate),
                new XAttribute("ReferenceNo", _headerData.ChitName.Name.Trim()),
                new XAttribute("GroupId", groupId),
                new XAttribute("Penality", _headerData.PenalityValue),
                new XAttribute("Remarks", _headerData.Remarks));

            headerContainer.Add(headerDataXEle);

            return headerContainer;
        }

        /// <summary>
        /// RNo is written from ExistedMember.Tag, which HeaderFillingValuesForCFAC later matches as
        /// an int ticket number.
        /// </summary>
        public XElement GetAuctionDataXElement()
        {
            XElement auctionContainer = new XElement("Auction");

            // HeaderFillingValuesForCFAC reads this element back: ChitNo into NoofMonths, and
            // Raised, MemberRec, ProcessingFee, MemberName and Remarks into the fields of the same
            // names.
            XElement auctionDataXEle = new XElement("AuctionData", 
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),                    
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("ChitName", string.Empty),
                new XAttribute("ChitNameId", _headerData.ChitName.Id),
                new XAttribute("ChitNo", _headerData.NoofMonths),                    
                new XAttribute("Raised", _headerData.Raised),
                new XAttribute("MemberName", _headerData.ExistedMember.Name),
                new XAttribute("RNo", _headerData.ExistedMember.Tag),
                new XAttribute("MstId", _headerData.ExistedMember.Id),
                new XAttribute("MemberRec", _headerData.MemberRec),
                new XAttribute("ProcessingFee", _headerData.ProcessingFee), 
                new XAttribute("Remarks", _headerData.Remarks));

            auctionContainer.Add(auctionDataXEle);

            return auctionContainer; 
        }

        /// <summary>
        /// Builds the single payment-to-member row. ChitNo carries AuctionNo, MemberId is the
        /// ChitNosData id and MstId is the ExistedMember id. HeaderFillingValuesForPTM reads these
        /// names back and picks its member lookup by whether ChitNo is 0.
        /// </summary>
        public XElement GetPaymentToMembersDataXElement()
        {
            // Example: MemberRec 50,000 and Payment 48,000 give a Balance of 2,000. A Payment
            // above MemberRec writes a negative Balance.
            decimal total_penalty_amount = _headerData.MemberRec - _headerData.Payment;

            XElement paymentToMemberXEle = new XElement("PaymentToMember");

            XElement paymentToMemberDataXEle = new XElement("PaymentToMemberData", 
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),                    
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("Commission", 0),
                new XAttribute("CommValue", 0),
                new XAttribute("ChitName", string.Empty),
                new XAttribute("ChitNameId", _headerData.ChitName.Id),
                new XAttribute("ChitNo", _headerData.AuctionNo),
                new XAttribute("ChitValue", _headerData.TotalAmount),                
                new XAttribute("MemberId", _headerData.ChitNosData.Id),
                new XAttribute("MemberName", _headerData.ChitNosData.Name),
                new XAttribute("MstId", _headerData.ExistedMember.Id),
                new XAttribute("Raised", _headerData.Raised),
                new XAttribute("Payable", _headerData.MemberPay),
                 new XAttribute("Receivable", _headerData.MemberRec),
                new XAttribute("Payment", _headerData.Payment), 
                new XAttribute("PaymentId", _headerData.PaymentAccount.BaseData.Id),
                new XAttribute("InstrumentNo", _headerData.InstrumentNo),
                new XAttribute("InstrumentDate", _headerData.InstrumentDateAsString),
                new XAttribute("Balance", total_penalty_amount),
                new XAttribute("InstrumentDetails", _headerData.InstrumentDetails));

            paymentToMemberXEle.Add(paymentToMemberDataXEle);

            return paymentToMemberXEle;
        }

        

        /// <summary>
        /// Only rows with a non-zero AF get an AuctionData element. ChitNo numbers just those rows
        /// from 1, while RNo keeps the row's position in the whole grid. With AF values 0, 2, 0, 1,
        /// the rows written have ChitNo 1 and 2 and RNo 2 and 4.
        /// </summary>
        public XElement GetAuctionDataXElementFromChitFundOpening()
        {
            // ChitNo counts only the rows written while RNo counts every row, so the two numbers
            // differ as soon as a row with AF 0 is passed over.
            XElement auctionContainer = new XElement("Auction");
            int rno = 0;
            int i = 0;
            foreach (ChitFundAgrementsHeaderData data in _bodyDataSource)
            {
                i++;
                if (data.AF != 0)
                {
                    rno++;
                    XElement auctionDataXEle = new XElement("AuctionData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", _headerData.DateAsString),
                        new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                        new XAttribute("ChitName", string.Empty),
                        new XAttribute("ChitNameId", _headerData.ChitName.Id),
                        new XAttribute("ChitNo", rno),
                        new XAttribute("Raised", 0),
                        new XAttribute("MemberName", data.ExistedMember.Name),
                        new XAttribute("RNo", i),
                        new XAttribute("MstId", data.ExistedMember.Id),
                        new XAttribute("MemberRec", data.PayableAmount),
                        new XAttribute("ProcessingFee", 0),
                        new XAttribute("Remarks", _headerData.Remarks));

                    auctionContainer.Add(auctionDataXEle);
                }
            }

            return auctionContainer;

        }
        /// <summary>
        /// Every body row is written, including rows with AF 0. The installment element names are
        /// reused, with AgreementNo holding the member id and LineInfo holding the chit id.
        /// </summary>
        public XElement GetMemberDataXElementFromChitFundOpening()
        {
            // Every row produces one element here, so the count of elements always equals the
            // number of body rows.
            XElement auctionContainer = new XElement("AutoFinanceAgreementsInstallments");
            int rno = 0;
            foreach (ChitFundAgrementsHeaderData data in _bodyDataSource)
            {
                rno++;
                // AF becomes InstallmentNo, PayableAmount the principal and ReceivableAmount the
                // installment amount, with InterestAmount fixed at 0 and the date taken from the
                // header.
                XElement memberContainerData = new XElement("AutoFinanceAgreementsInstallmentsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rno),
                    new XAttribute("AgreementNo", data.ExistedMember.Id),
                    new XAttribute("InstallmentNo", data.AF),
                    new XAttribute("Date", _headerData.DateAsString),
                    new XAttribute("PrincipalAmount", data.PayableAmount),
                    new XAttribute("InterestAmount", 0),
                    new XAttribute("InstallmentAmount", data.ReceivableAmount),
                    new XAttribute("LineInfo", _headerData.ChitName.Id));

                auctionContainer.Add(memberContainerData);
            }
            return auctionContainer;
        }
        /// <summary>
        /// Returns an empty Body element unless both a transaction id and a chit are set, so a new,
        /// unsaved transaction sends no body row.
        /// </summary>
        public XElement GetBodyCustomerDataXElementRowWise(int Rno,ChitFundAgrementsHeaderData data)
        {
            XElement bodyContainer = new XElement("Body");

            if (_transId > 0 && _headerData.ChitName.Id > 0)
            {
                long mstId=0;
                // CreateNewMember 1 means the member master is being created in the same save, so
                // its id is taken from _baseData rather than from the grid's ExistedMember.
                if(data.CreateNewMember==1)
                {
                    mstId= _baseData.Id;
                }
                else
                {
                    mstId = data.ExistedMember.Id;
                }
                // AgentId is the row's Executive id. ChitName is left empty while ChitNameId
                // carries the chit, the same pattern as the other chit elements here.
                XElement bodyDataXEle = new XElement("BodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", Rno),
                        new XAttribute("ChitName", string.Empty),
                        new XAttribute("ChitNameId", _headerData.ChitName.Id),
                        new XAttribute("AgentId", data.Executive.Id),
                        new XAttribute("MstId", mstId));

                bodyContainer.Add(bodyDataXEle);
            }

            return bodyContainer;
        }
        /// <summary>
        /// The guard is checked for each row, but it depends only on header state. Either every row
        /// is written or none is, and rno then matches the row position.
        /// </summary>
        public XElement GetBodyCustomerDataXElementRowWiseForChitFundOpening()
        {
            // Uses the AgrBody and AgrBodyData names, so its rows stay apart from the Body rows
            // that GetBodyCustomerDataXElementRowWise builds.
            XElement bodyContainer = new XElement("AgrBody");
            
            int rno = 0;
            foreach(ChitFundAgrementsHeaderData data in _bodyDataSource)
            {
                if (_transId > 0 && _headerData.ChitName.Id > 0)
                {
                    long mstId = 0;
                    if (data.CreateNewMember == 1)
                    {
                        mstId = _baseData.Id;
                    }
                    else
                    {
                        mstId = data.ExistedMember.Id;
                    }
                    rno++;
                    XElement bodyDataXEle = new XElement("AgrBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rno),
                        new XAttribute("ChitName", string.Empty),
                        new XAttribute("ChitNameId", _headerData.ChitName.Id),
                        new XAttribute("AgentId", data.Executive.Id),
                        new XAttribute("MstId", mstId));

                    bodyContainer.Add(bodyDataXEle);
                }
            }


            return bodyContainer;
        }

        /// <summary>
        /// The commission value and the payment are split evenly across the selected members using
        /// decimal division. Example: CommissionValue 900 across 3 members gives 300 each.
        /// HeaderFillingValuesForACMP adds the shares back together on load.
        /// </summary>
        public XElement GetAgentCommissionDataXElement()
        {
            XElement auctionContainer = new XElement("AgentCommission");

            // When nothing is selected the container comes back empty.
            // DoHeaderTransactionValidationForAgentCommission requires SelectedCount > 0 before
            // saving.
            List<ReportSelectionCommonMstData> filteredAccountList = ComboCheckBoxAccountList.Where(x => x.Selected).ToList();
            
            if (filteredAccountList!=null && filteredAccountList.Count>0)
            {
                foreach (ReportSelectionCommonMstData _data in filteredAccountList)
                {    
                
                    // Shares are not rounded. Example: a Payment of 1,000 over 3 members writes
                    // 333.333… each, and summing them on reload gives just under 1,000. MemberId
                    // comes from the selection's Tag and MstId from its Id, and
                    // HeaderFillingValuesForACMP restores Tag and Id from these two attributes.
                    XElement agentCommissionDataXElement = new XElement("AgentCommissionData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", _headerData.DateAsString),
                        new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                        new XAttribute("AgentId", _headerData.AgentMember.BaseData.Id),
                        new XAttribute("Commission", _headerData.AgentCommission),
                        new XAttribute("CommValue", _headerData.CommissionValue / filteredAccountList.Count),
                        new XAttribute("ChitName", string.Empty),
                        new XAttribute("ChitNameId", _headerData.ChitName.Id),
                        new XAttribute("ChitNo", _headerData.AuctionNo),
                        new XAttribute("ChitValue", _headerData.TotalAmount),
                        new XAttribute("MemberId", _data.Tag),
                        new XAttribute("MemberName", _data.Name),
                        new XAttribute("MstId", _data.Id),
                        new XAttribute("Raised", _headerData.Raised),
                        new XAttribute("Payable", _headerData.MemberPay),
                        new XAttribute("Receivable", _headerData.MemberRec),
                        new XAttribute("Payment", _headerData.Payment / filteredAccountList.Count),
                        new XAttribute("PaymentId", _headerData.PaymentAccount.BaseData.Id),
                        new XAttribute("InstrumentNo", _headerData.InstrumentNo),
                        new XAttribute("InstrumentDate", _headerData.InstrumentDateAsString),
                        new XAttribute("Balance", 0),
                         new XAttribute("InstrumentDetails", _headerData.InstrumentDetails));

                    auctionContainer.Add(agentCommissionDataXElement);
                }
            }
            return auctionContainer;
        }
        /// <summary>
        /// Every member in totalchitMembersList gets the same amount for this auction number.
        /// </summary>
        public XElement GetCustomerPendingDataXElementRowWise()
        {
            XElement bodyContainer = new XElement("Body");

            // The amount is worked out once before the loop and written unchanged for every
            // member.
            decimal amount = MemberReceivable();
            foreach (CommonMstData data in totalchitMembersList)
            {

                // AuctionNo is the header's NoofMonths, so rows built in month 0 carry AuctionNo 0
                // and the month 0 amount.
                XElement bodyDataXEle = new XElement("BodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("ChitName", string.Empty),
                        new XAttribute("ChitNameId", _headerData.ChitName.Id),
                        new XAttribute("TicketNo", data.Tag),
                        new XAttribute("AuctionNo", _headerData.NoofMonths),
                        new XAttribute("Amount", amount));

                bodyContainer.Add(bodyDataXEle);
            }
            return bodyContainer;
        }
        /// <summary>
        /// Writes one pending row per member for each round, where the number of rounds is the sum
        /// of AF over all rows. Only the final round carries each member's ReceivableAmount;
        /// earlier rounds carry 0. Example: AF values 2, 0, 1 over 3 members give 3 rounds of 3
        /// rows, 9 rows in all, and only the rows of round 3 have amounts.
        /// </summary>
        public XElement GetCustomerPendingDataXElementRowWiseForChitFundOpening()
        {
            XElement bodyContainer = new XElement("Body");

            // With no auctions recorded the sum is 0 and an empty Body is returned.
            int totalTimes = _bodyDataSource.Sum(x => x.AF);

            int rno = 0;
            if(totalTimes > 0)
            {
                int count = 0;

                // Example: totalTimes 3 and two member rows write six elements, with AuctionNo 1,
                // 1, 2, 2, 3, 3 and TicketNo 1, 2 within each round.
                for (int i = 0; i < totalTimes; i++)
                {
                    rno++;
			        // count restarts for every round, so TicketNo runs from 1 to the number of
			        // member rows in each round.
			        count = 0;
                    foreach (ChitFundAgrementsHeaderData data in _bodyDataSource)
                    {
                        decimal amount = 0;
                        if (rno == totalTimes)
                            amount = data.ReceivableAmount;
                        count++;

                        XElement bodyDataXEle = new XElement("BodyData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("ChitName", string.Empty),
                            new XAttribute("ChitNameId", _headerData.ChitName.Id),
                            new XAttribute("TicketNo", count),
                            new XAttribute("AuctionNo", rno),
                            new XAttribute("Amount", amount));

                        bodyContainer.Add(bodyDataXEle);
                    }
                }
            }

            return bodyContainer;
        }
        /// <summary>
        /// In month 0, before any auction, a member owes the subscription less the dividend.
        /// Example: subscription 5,000 and dividend 250 give 4,750. In later months the auction's
        /// MemberRec is used as it is.
        /// </summary>
        decimal MemberReceivable()
        {
            decimal result = 0;
            if (_headerData.NoofMonths == 0)
            {
                result = _headerData.Subscription - _headerData.Dividend;
            }
            else
            {
                result = _headerData.MemberRec;
            }
            return result;
        }
        
        /// <summary>
        /// Month 0 posts the same receivable to every payer and one opposing entry to the chit
        /// funds account. Later months post the payers only when LastBidValidation allows, then the
        /// winner's receivable, then the processing fee if there is one.
        /// </summary>
        public XElement GetLedgerDataXElement()
        {
            XElement ledgerContainer = new XElement("Ledger");

            int rno = 0;
            if(_headerData.NoofMonths==0)
            {
                // Month 0 lines all use MemberReceivable, so every payer posts the same amount
                // whatever its ticket.
                decimal amount = MemberReceivable();

                CommonMstData chitAccount = new CommonMstData();
                // The freshly created CommonMstData is replaced by the helper's result at once.
                // chitAccount is whatever GetChitFundsAccount returns.
                chitAccount = lh.GetChitFundsAccount();

                foreach (ChitFundAgrementsHeaderData _paymentData in _paymentsDataSource)
                {
                    rno++;
                    // Each payer line's narration is its ticket number as text, and the amount
                    // appears in both of the amount slots this call uses for payer lines.
                    new VoucherDataHelper().AddLedgerDataXElement(
                        ledgerContainer,
                        _menuItemId,
                        _transId,
                        rno,
                        _headerData.DateAsString,
                        _headerData.Branch.BaseData.Id,
                        _headerData.PaymentAccount.BaseData.Id,
                        _paymentData.ExistedMember.Id,
                        0,
                        amount,
                        _paymentData.TicketNo.ToString(),
                        0,
                        0,
                        amount);
                }

                // The opposing entry uses the header's Receivable as it stands; it is not summed
                // from the payer lines here. It has row number 0 and puts the chit funds account
                // where the payer lines put the member id.
                new VoucherDataHelper().AddLedgerDataXElement(
                        ledgerContainer,
                        _menuItemId,
                        _transId,
                        0,
                        _headerData.DateAsString,
                        _headerData.Branch.BaseData.Id,
                        _headerData.PaymentAccount.BaseData.Id,
                        chitAccount.Id,
                        _headerData.Receivable,
                        0,
                        _headerData.Remarks,
                        0,
                        _headerData.Receivable,
                        0);

            }
            else
            {
                // Payer lines are left out on the final company auction. See LastBidValidation.
                if(LastBidValidation())
                {
                    foreach (ChitFundAgrementsHeaderData _paymentData in _paymentsDataSource)
                    {
                        rno++;
                        // In later months each payer posts the auction's MemberRec instead of the
                        // month 0 amount, with the ticket number as narration.
                        new VoucherDataHelper().AddLedgerDataXElement(
                        ledgerContainer,
                        _menuItemId,
                        _transId,
                        rno,
                        _headerData.DateAsString,
                        _headerData.Branch.BaseData.Id,
                        _headerData.PaymentAccount.BaseData.Id,
                        _paymentData.ExistedMember.Id,
                        0,
                        _headerData.MemberRec,
                        _paymentData.TicketNo.ToString(),
                        0,
                        0,
                        _headerData.MemberRec);
                    }
                }
                // rno 0 marks this as the header-level entry, apart from the numbered payer lines.
                new VoucherDataHelper().AddLedgerDataXElement(
                        ledgerContainer,
                        _menuItemId,
                        _transId,
                        0,
                        _headerData.DateAsString,
                        _headerData.Branch.BaseData.Id,
                        _headerData.PaymentAccount.BaseData.Id,
                        _headerData.ExistedMember.Id,
                        _headerData.Receivable,
                        0,
                        _headerData.Remarks,
                        0,
                        _headerData.Receivable,
                        0);

                // The fee posts to the commission account, and a fee of 0 writes no line.
                if (_headerData.ProcessingFee > 0)
                {

                    new VoucherDataHelper().AddLedgerDataXElement(
                        ledgerContainer,
                        _menuItemId,
                        _transId,
                        0,
                        _headerData.DateAsString,
                        _headerData.Branch.BaseData.Id,
                        _headerData.PaymentAccount.BaseData.Id,
                        _headerData.CommissionAccount.BaseData.Id,
                        0,
                        _headerData.ProcessingFee,
                        _headerData.Remarks,
                        0,
                        0,
                        _headerData.ProcessingFee);
                }
            }


            return ledgerContainer;

        }

        /// <summary>
        /// Each row with a receivable or payable amount gets one row number, and both of its ledger
        /// lines share that number. Receivables post against Account and payables against
        /// ContraAccount. The first line's narration is the row position i, the second line's is
        /// Remarks.
        /// </summary>
        public XElement GetLedgerDataXElementForChitFundOpening()
        {
            XElement ledgerContainer = new XElement("Ledger");
            

            int rno = 0, i = 0;           
            foreach (ChitFundAgrementsHeaderData _paymentData in _bodyDataSource)
            {
                i++;
                // Rows with neither amount use no row number, but i still counts them. Example:
                // amounts only on rows 1 and 3 give rno 1 and 2, with narrations "1" and "3".
                if (_paymentData.ReceivableAmount > 0 || _paymentData.PayableAmount > 0)
                {
                    rno++;
                    if(_paymentData.ReceivableAmount>0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(
                            ledgerContainer,
                            _menuItemId,
                            _transId,
                            rno,
                            _headerData.DateAsString,
                            _headerData.Branch.BaseData.Id,
                            _headerData.Account.Id,
                            _paymentData.ExistedMember.Id,
                            0,
                            _paymentData.ReceivableAmount,
                            i.ToString(),
                            0,
                            0,
                            _paymentData.ReceivableAmount);
                    }
                    if (_paymentData.PayableAmount > 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(
                            ledgerContainer,
                            _menuItemId,
                            _transId,
                            rno,
                            _headerData.DateAsString,
                            _headerData.Branch.BaseData.Id,
                            _headerData.ContraAccount.Id,
                            _paymentData.ExistedMember.Id,
                            _paymentData.PayableAmount,
                            0,
                            _headerData.Remarks,
                            0,
                            _paymentData.PayableAmount,
                            0);
                    }
                    
                }
            }
            return ledgerContainer;
        }

        /// <summary>
        /// Returns false only for a company auction once BidCount has reached Count, meaning the
        /// bids have used up all the members. It returns true in every other case, including
        /// CompanyAuction 0.
        /// </summary>
        private bool LastBidValidation()
        {
            // Example: CompanyAuction 1, BidCount 20 and Count 20 give false, so the payer lines
            // are left out; BidCount 19 gives true.
            if (_headerData.CompanyAuction > 0 && _headerData.BidCount >= _headerData.Count)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The auction menu id and the row's AutionTransId are used, not this view's ids, so the
        /// entry sits under the auction transaction. The narration is the member row number.
        /// </summary>
        public XElement GetLedgerDataXElementForAgrements(ChitFundAgrementsHeaderData data,long meberId,int RNo,int i)
        {
            XElement ledgerContainer = new XElement("Ledger");
            
            // The row number is the caller's i and the narration is the caller's RNo as text. The
            // amount is data.Payment, posted with data's branch and payment account against
            // meberId.
            new VoucherDataHelper().AddLedgerDataXElement(
                ledgerContainer,
                Convert.ToInt32(MenuItemId.ChitFundAuction),
                data.AutionTransId,
                i,
                _headerData.DateAsString,
                data.Branch.BaseData.Id,
                data.PaymentAccount.BaseData.Id,
                meberId,
                0,
                data.Payment,
                RNo.ToString(),
                0,
                0,
                data.Payment);
            
            return ledgerContainer;
        }
        /// <summary>
        /// Each payment is split into three ledger parts. Example: Pay 1,000, BankCharges 20, IC 30
        /// and AuctionPenality 50 give a net of 900 from the member to the payment account, 20 to
        /// the bank account and 80 to the commission account.
        /// </summary>
        public XElement GetLedgerDataXElementForChitFundReceipts()
        {
            XElement ledgerContainer = new XElement("Ledger");
            
            int rno = 0;
            
            decimal netAmount = 0;
            foreach (ChitFundAgrementsHeaderData _paymentData in _paymentsDataSource)
            {
                // If the deductions reach or exceed Pay, no net line is written, but the charge
                // lines below still are.
                netAmount = _paymentData.Pay - (_paymentData.BankCharges + _paymentData.IC + _paymentData.AuctionPenality);
                // rno advances only when a net line is written, so charge lines on a row with no
                // net amount reuse the previous row's number. On the first row that number is 0.
                if (netAmount>0)
                {
                    rno++;
                    new VoucherDataHelper().AddLedgerDataXElement(
                    ledgerContainer,
                    _menuItemId,
                    _transId,
                    rno,
                    _headerData.DateAsString,
                    _headerData.Branch.BaseData.Id,
                    _headerData.PaymentAccount.BaseData.Id,
                    _headerData.ExistedMember.Id,
                    netAmount,
                    0,
                    _paymentData.LineInfo,
                    0,
                    netAmount,
                    0);
                }

                // The bank charge line puts the member id before the bank account id, the reverse
                // of the order the net line uses for the payment account and member.
                if (_paymentData.BankCharges > 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(
                    ledgerContainer,
                    _menuItemId,
                    _transId,
                    rno,
                    _headerData.DateAsString,
                    _headerData.Branch.BaseData.Id,
                    _headerData.ExistedMember.Id, 
                    _headerData.BankAccount.BaseData.Id,
                    0,
                    _paymentData.BankCharges,
                    _paymentData.LineInfo,
                    0,
                    0,
                    _paymentData.BankCharges);
                }
                // IC and AuctionPenality are posted together as one amount. Example: IC 30 and
                // AuctionPenality 50 write one line of 80.
                if ((_paymentData.IC + _paymentData.AuctionPenality) > 0)
                {

                    new VoucherDataHelper().AddLedgerDataXElement(
                        ledgerContainer,
                        _menuItemId,
                        _transId,
                        rno,
                        _headerData.DateAsString,
                        _headerData.Branch.BaseData.Id,
                        _headerData.ExistedMember.Id, 
                        _headerData.CommissionAccount.BaseData.Id,
                        0,
                        _paymentData.IC + _paymentData.AuctionPenality,
                        _paymentData.LineInfo,
                        0,
                        0,
                        _paymentData.IC + _paymentData.AuctionPenality);
                }

            }
            return ledgerContainer;
        }
        /// <summary>
        /// Same split as GetLedgerDataXElementForChitFundReceipts, but the date and member come
        /// from each imported row instead of from _headerData.
        /// </summary>
        public XElement GetLedgerDataXElementForChitFundReceiptsForImport(List<ChitFundAgrementsHeaderData> filterList)
        {
            XElement ledgerContainer = new XElement("Ledger");

            int rno = 0;

            decimal netAmount = 0;

            foreach (ChitFundAgrementsHeaderData _paymentData in filterList)
            {
                netAmount = _paymentData.Pay - (_paymentData.BankCharges + _paymentData.IC + _paymentData.AuctionPenality);
                if (netAmount > 0)
                {
                    rno++;
                    // Date and member come from each row, while branch and the payment, bank and
                    // commission accounts still come from the header.
                    new VoucherDataHelper().AddLedgerDataXElement(
                    ledgerContainer,
                    _menuItemId,
                    _transId,
                    rno,
                    _paymentData.DateAsString,
                    _headerData.Branch.BaseData.Id,
                    _headerData.PaymentAccount.BaseData.Id,
                    _paymentData.ExistedMember.Id,
                    netAmount,
                    0,
                    _paymentData.LineInfo,
                    0,
                    netAmount,
                    0);
                }

                if (_paymentData.BankCharges > 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(
                    ledgerContainer,
                    _menuItemId,
                    _transId,
                    rno,
                    _paymentData.DateAsString,
                    _headerData.Branch.BaseData.Id,
                    _paymentData.ExistedMember.Id,
                    _headerData.BankAccount.BaseData.Id,
                    0,
                    _paymentData.BankCharges,
                    _paymentData.LineInfo,
                    0,
                    0,
                    _paymentData.BankCharges);
                }
                if ((_paymentData.IC + _paymentData.AuctionPenality) > 0)
                {

                    new VoucherDataHelper().AddLedgerDataXElement(
                        ledgerContainer,
                        _menuItemId,
                        _transId,
                        rno,
                        _paymentData.DateAsString,
                        _headerData.Branch.BaseData.Id,
                        _paymentData.ExistedMember.Id,
                        _headerData.CommissionAccount.BaseData.Id,
                        0,
                        _paymentData.IC + _paymentData.AuctionPenality,
                        _paymentData.LineInfo,
                        0,
                        0,
                        _paymentData.IC + _paymentData.AuctionPenality);
                }

            }
            return ledgerContainer;
        }

        /// <summary>
        /// Posts the whole Payment as one line with row number 0, from the header's payment account
        /// against ExistedMember, with the header's Remarks as narration.
        /// </summary>
        public XElement GetLedgerDataXElementForPaymentToMember()
        {
            XElement ledgerContainer = new XElement("Ledger");

            int rno = 0;

            new VoucherDataHelper().AddLedgerDataXElement(
                    ledgerContainer,
                    _menuItemId,
                    _transId,
                    rno,
                    _headerData.DateAsString,
                    _headerData.Branch.BaseData.Id,
                    _headerData.PaymentAccount.BaseData.Id,
                    _headerData.ExistedMember.Id,
                    0,
                    _headerData.Payment,
                    _headerData.Remarks,
                    0,
                    0,
                    _headerData.Payment);

            return ledgerContainer;
        }
        
        /// <summary>
        /// Two entries for the same Payment: the commission account against the agent, then the
        /// payment account against the agent.
        /// </summary>
        public XElement GetLedgerDataXElementForAgentCommission()
        {
            XElement ledgerContainer = new XElement("Ledger");

            // rno stays 0, so both lines share row number 0.
            int rno = 0;

            new VoucherDataHelper().AddLedgerDataXElement(
                   ledgerContainer,
                   _menuItemId,
                   _transId,
                   rno,
                    _headerData.DateAsString,
                    _headerData.Branch.BaseData.Id,
                    _headerData.CommissionAccount.BaseData.Id,
                    _headerData.AgentMember.BaseData.Id,
                    _headerData.Payment,
                    0,
                    _headerData.Remarks,
                    0,
                    _headerData.Payment,
                    0);

            new VoucherDataHelper().AddLedgerDataXElement(
                 ledgerContainer,
                 _menuItemId,
                 _transId,
                 rno,
                    _headerData.DateAsString,
                    _headerData.Branch.BaseData.Id,
                    _headerData.PaymentAccount.BaseData.Id,
                    _headerData.AgentMember.BaseData.Id,
                    0,
                    _headerData.Payment,
                    _headerData.Remarks,
                    0,
                    0,
                    _headerData.Payment);

            return ledgerContainer;
        }
        /// <summary>
        /// Writes one row per auction for every member, so the output has auctions × members rows.
        /// The count guard is always true inside the loop. TicketNo is the member row's Count value
        /// and Amount is the auction's Payment.
        /// </summary>
        public XElement GetCustomerPendingDataXElementRowWiseFromAgrements()
        {
            XElement paymentContainer = new XElement("Payment");

            // count restarts for each auction, so every auction writes one row for every member
            // row.
            foreach (ChitFundAgrementsHeaderData auctionData in _tempDataSource)
            {
                int count = 0;
                foreach (ChitFundAgrementsHeaderData memberData in _bodyDataSource)
                {

                    if (count < _bodyDataSource.Count)
                    {
                        count++;
                        XElement paymentData = new XElement("PaymentData",
                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ChitFundAuction)),
                            new XAttribute("TransId", auctionData.AutionTransId),
                            new XAttribute("ChitName", ""),
                            new XAttribute("TicketNo", memberData.Count),
                            new XAttribute("AuctionNo", auctionData.AuctionNo),
                            new XAttribute("Amount", auctionData.Payment),
                            new XAttribute("ChitNameId", _headerData.ChitName.Id)
                        );

                        paymentContainer.Add(paymentData);

                    }
                }
                 
            }


            return paymentContainer;
        }
        
        /// <summary>
        /// Charges are posted only when there is a refund. They post from the member to the
        /// commission account with row number 0.
        /// </summary>
        public XElement GetLedgerDataXElementForCashWithDrawl()
        {
            XElement ledgerContainer = new XElement("Ledger");

            // rno is never raised, so the refund lines from this method carry row number 0 as well
            // as the charge lines.
            int rno = 0;

            foreach (ChitFundAgrementsHeaderData _paymentData in _paymentsDataSource)
            {
                if (_paymentData.Refund > 0)
                {
                    // Branch and both accounts come from each payment row, while the date comes
                    // from the header.
                    new VoucherDataHelper().AddLedgerDataXElement(
                        ledgerContainer,
                        _menuItemId,
                        _transId,
                        rno,
                        _headerData.DateAsString,
                        _paymentData.Branch.BaseData.Id,
                        _paymentData.PaymentAccount.BaseData.Id,
                        _paymentData.ExistedMember.Id,
                        0,
                        _paymentData.Refund,
                        _paymentData.LineInfo,
                        0,
                        0,
                        _paymentData.Refund);

                    if (_paymentData.Charges > 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(
                            ledgerContainer,
                            _menuItemId,
                            _transId,
                            0,
                            _headerData.DateAsString,
                            _paymentData.Branch.BaseData.Id,
                            _paymentData.ExistedMember.Id,
                            _paymentData.CommissionAccount.BaseData.Id,
                            _paymentData.Charges,
                            0,
                            _paymentData.LineInfo,
                            0,
                            _paymentData.Charges,
                            0);
                    }
                }
            }

            return ledgerContainer;
        }
        /// <summary>
        /// Walks the payments in order and applies the carried-forward credit (LCR) to the first
        /// dues that are short, changing data.Pay and the header's LCR fields in place. Calling it
        /// twice on the same data applies the credit twice.
        /// </summary>
        public XElement GetCustomerPendingDataXElementRowWiseForPayments()
        {
            XElement bodyContainer = new XElement("Body");
            // balance totals the credit applied across all rows. _headerData.Balance is set to the
            // running total each time credit is used. Example: credit of 200 on one row and 100 on
            // a later row leaves Balance 300.
            decimal balance = 0;

            foreach (ChitFundAgrementsHeaderData data in _paymentsDataSource)
            {

                if (data.Pay > 0)
                {
                    // The amount actually entered is kept before credit is added.
                    // GetAuctionWiseDataXElementRowWise writes it as ActualPaidAmount, so this
                    // method must run before that one.
                    data.ActualPaidAmount = data.Pay;
                    if (_headerData.isLCRExists)
                    {
                        decimal due = data.Due - data.Pay;
                        if (due > 0)
                        {
                            // Credit covers the whole shortfall or it is used up. Example: Due
                            // 1,000, Pay 700 and existedLcr 200 give a shortfall of 300, which is
                            // at least 200, so Pay becomes 900 and the credit drops to 0.
                            if (due >= _headerData.existedLcr)
                            {
                                data.Pay = data.Pay + _headerData.existedLcr;
                                balance = balance + _headerData.existedLcr;
                                _headerData.Balance = balance;
                                _headerData.existedLcr = 0;
                                _headerData.LCR = 0;
                            }
                            else
                            {
                                // The credit is larger than the shortfall. Example: Due 1,000, Pay
                                // 700 and existedLcr 500 give Pay 1,000, a remaining credit of 200
                                // and an added Balance of 300.
                                if (_headerData.existedLcr != 0)
                                {
                                    data.Pay = data.Pay + due;
                                    _headerData.existedLcr = _headerData.existedLcr - due;
                                    _headerData.LCR = _headerData.existedLcr;
                                    balance = balance + due;
                                    _headerData.Balance = balance;
                                }
                            }
                        }
                        else
                        {
                            // Paying more than is due adds the excess to LCR. Example: Due 1,000
                            // and Pay 1,200 add 200.
                            decimal bal = data.Pay - data.Due;
                            if (bal > 0)
                            {
                                _headerData.LCR = _headerData.LCR + bal;
                            }
                        }
                    }
                    else
                    {
                        decimal bal = data.Pay - data.Due;
                        if (bal > 0)
                        {
                            _headerData.LCR = _headerData.LCR + bal;
                        }
                    }
                    // TicketNo is the header's ticket for every row, and AuctionNo is the row's
                    // month. Amount is Pay after any credit, less the row's Roundoff. Example: Pay
                    // 900 with Roundoff 0.40 writes 899.60.
                    XElement bodyDataXEle = new XElement("BodyData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("ChitName", string.Empty),
                            new XAttribute("ChitNameId", _headerData.ChitName.Id),
                            new XAttribute("TicketNo", _headerData.TicketNo),
                            new XAttribute("AuctionNo", data.NoofMonths),
                            new XAttribute("Amount", data.Pay - data.Roundoff));


                    bodyContainer.Add(bodyDataXEle);
                }
            }
            return bodyContainer;
        }
        /// <summary>
        /// Same credit rules as GetCustomerPendingDataXElementRowWiseForPayments, but the chit and
        /// ticket come from each row. The credit state in _headerData is shared across the whole
        /// filtered list.
        /// </summary>
        public XElement GetCustomerPendingDataXElementRowWiseForPaymentsForImport(List<ChitFundAgrementsHeaderData> filterList)
        {
            XElement bodyContainer = new XElement("Body");
            decimal balance = 0;

            foreach (ChitFundAgrementsHeaderData data in filterList)
            {

                if (data.Pay > 0)
                {
                    data.ActualPaidAmount = data.Pay;
                    if (_headerData.isLCRExists)
                    {
                        decimal due = data.Due - data.Pay;
                        if (due > 0)
                        {
                            if (due >= _headerData.existedLcr)
                            {
                                data.Pay = data.Pay + _headerData.existedLcr;
                                balance = balance + _headerData.existedLcr;
                                _headerData.Balance = balance;
                                _headerData.existedLcr = 0;
                                _headerData.LCR = 0;
                            }
                            else
                            {
                                if (_headerData.existedLcr != 0)
                                {
                                    data.Pay = data.Pay + due;
                                    _headerData.existedLcr = _headerData.existedLcr - due;
                                    _headerData.LCR = _headerData.existedLcr;
                                    balance = balance + due;
                                    _headerData.Balance = balance;
                                }
                            }
                        }
                        else
                        {
                            decimal bal = data.Pay - data.Due;
                            if (bal > 0)
                            {
                                _headerData.LCR = _headerData.LCR + bal;
                            }
                        }
                    }
                    else
                    {
                        decimal bal = data.Pay - data.Due;
                        if (bal > 0)
                        {
                            _headerData.LCR = _headerData.LCR + bal;
                        }
                    }
                    XElement bodyDataXEle = new XElement("BodyData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("ChitName", string.Empty),
                            new XAttribute("ChitNameId", data.ChitName.Id),
                            new XAttribute("TicketNo", data.TicketNo),
                            new XAttribute("AuctionNo", data.NoofMonths),
                            new XAttribute("Amount", data.Pay - data.Roundoff));


                    bodyContainer.Add(bodyDataXEle);
                }
            }
            return bodyContainer;
        }
        

        /// <summary>
        /// Both branches choose the same values, so LCR and Payment are always taken as they stand
        /// on _headerData. The ChitName attribute carries Time and AuctionNo carries CheckPenality,
        /// and HeaderFillingValuesForCFR reads Time back from the element.
        /// </summary>
        public XElement GetReceiptsXElement()
        {
            decimal lcr = 0;
            decimal payment = 0;

            if (_headerData.isLCRExists)
            {
                lcr = _headerData.LCR;
                payment = _headerData.Payment;
            }
            else
            {
                lcr = _headerData.LCR;
                payment = _headerData.Payment;
            }

            XElement headerContainer = new XElement("Header");

            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("ChitName", _headerData.Time),
                new XAttribute("ChitNameId", _headerData.ChitName.Id),
                new XAttribute("TicketNo", _headerData.TicketNo),                    
                new XAttribute("IC", 0),
                new XAttribute("BankCharges", 0),
                new XAttribute("AuctionPenality", 0),
                new XAttribute("AuctionAmount", 0),
                new XAttribute("LCR", lcr),
                new XAttribute("AuctionNo", _headerData.CheckPenality),
                new XAttribute("Payment", payment),
                new XAttribute("PaymentId", _headerData.PaymentAccount.BaseData.Id),
                new XAttribute("InstrumentNo", _headerData.InstrumentNo),
                new XAttribute("InstrumentDate", _headerData.InstrumentDateAsString),
                new XAttribute("InstDues", 0),
                new XAttribute("Balance", _headerData.Balance),
                new XAttribute("InstrumentDetails", _headerData.InstrumentDetails));

            headerContainer.Add(headerDataXEle);

            return headerContainer;
        }

        /// <summary>
        /// Per-row receipt header for import. Date, chit, ticket, instrument, LCR, Payment and
        /// Balance come from data, while BranchId, PaymentId and the AuctionNo value taken from
        /// CheckPenality come from _headerData.
        /// </summary>
        public XElement GetReceiptsXElementForImport(ChitFundAgrementsHeaderData data)
        {
            decimal lcr = 0;
            decimal payment = 0;

            if (data.isLCRExists)
            {
                lcr = data.LCR;
                payment = data.Payment;
            }
            else
            {
                lcr = data.LCR;
                payment = data.Payment;
            }

            XElement headerContainer = new XElement("Header");

            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", data.DateAsString),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("ChitName", data.Time),
                new XAttribute("ChitNameId", data.ChitName.Id),
                new XAttribute("TicketNo", data.TicketNo),
                new XAttribute("IC", 0),
                new XAttribute("BankCharges", 0),
                new XAttribute("AuctionPenality", 0),
                new XAttribute("AuctionAmount", 0),
                new XAttribute("LCR", lcr),
                new XAttribute("AuctionNo", _headerData.CheckPenality),
                new XAttribute("Payment", payment),
                new XAttribute("PaymentId", _headerData.PaymentAccount.BaseData.Id),
                new XAttribute("InstrumentNo", data.InstrumentNo),
                new XAttribute("InstrumentDate", data.InstrumentDateAsString),
                new XAttribute("InstDues", 0),
                new XAttribute("Balance", data.Balance),
                new XAttribute("InstrumentDetails", data.InstrumentDetails));

            headerContainer.Add(headerDataXEle);

            return headerContainer;
        }
        
        /// <summary>
        /// Writes the per-auction breakdown of each paid row. BodyFillingValuesForCFR reads the
        /// same attribute names back, taking ActualPaidAmount as Pay when editing and PaidAmount
        /// otherwise.
        /// </summary>
        public XElement GetAuctionWiseDataXElementRowWise()
        {
            XElement bodyContainer = new XElement("PaymentBody");

            int rno = 0;

            // The count guard is always true because rno is raised after the check. rno is the row
            // position, and rows with no payment are skipped without resetting it.
            foreach (ChitFundAgrementsHeaderData data in _paymentsDataSource)
            {
                if (rno < _paymentsDataSource.Count)
                {
                    rno++;
                    if (data.Pay > 0)
                    {
                        // PaidAmount is Pay after any credit, and ActualPaidAmount is the amount
                        // entered, so the two differ by the credit applied to the row. Example:
                        // entered 700 plus credit 200 writes 900 and 700.
                        XElement bodyDataXEle = new XElement("PaymentBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rno),
                        new XAttribute("AuctionNo", data.NoofMonths),
                        new XAttribute("ChitValue", data.TotalAmount),
                        new XAttribute("Dividend", data.Dividend),
                        new XAttribute("BidPayable", data.MemberRec),
                        new XAttribute("AuctionPenality", (data.AuctionPenality)),
                        new XAttribute("IC", (data.IC)),
                        new XAttribute("BankCharges", data.BankCharges),
                        new XAttribute("TotalPenality", (data.TotalPenality)),                        
                        new XAttribute("NetPayable", data.NetPayable),
                        new XAttribute("PaidAmount", data.Pay),
                        new XAttribute("ActualPaidAmount", data.ActualPaidAmount));

                        bodyContainer.Add(bodyDataXEle);
                    }
                }
            }

            return bodyContainer;
        }
        /// <summary>
        /// Same as GetReceiptsXElement except that LCR is always written as 0.
        /// </summary>
        public XElement GetReceiptsXElementForCFRManual()
        {
            decimal lcr = 0;
            decimal payment = 0;

            if (_headerData.isLCRExists)
            {
                lcr = _headerData.LCR;
                payment = _headerData.Payment;
            }
            else
            {
                lcr = _headerData.LCR;
                payment = _headerData.Payment;
            }

            XElement headerContainer = new XElement("Header");

            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("ChitName", _headerData.Time),
                new XAttribute("ChitNameId", _headerData.ChitName.Id),
                new XAttribute("TicketNo", _headerData.TicketNo),                    
                new XAttribute("IC", 0),
                new XAttribute("BankCharges", 0),
                new XAttribute("AuctionPenality", 0),
                new XAttribute("AuctionAmount", 0),
                new XAttribute("LCR", 0),
                new XAttribute("AuctionNo", _headerData.CheckPenality),
                new XAttribute("Payment", payment),
                new XAttribute("PaymentId", _headerData.PaymentAccount.BaseData.Id),
                new XAttribute("InstrumentNo", _headerData.InstrumentNo),
                new XAttribute("InstrumentDate", _headerData.InstrumentDateAsString),
                new XAttribute("InstDues", 0),
                new XAttribute("Balance", _headerData.Balance),
                new XAttribute("InstrumentDetails", _headerData.InstrumentDetails));

            headerContainer.Add(headerDataXEle);

            return headerContainer;
        }
        
        /// <summary>
        /// Writes the part of a payment above its due. Example: Pay 1,200 against Due 1,000 records
        /// 200. The fee-structure element names are reused: AcademicYearId holds the chit,
        /// FeeStructureId the auction month and FeeComponentId the ticket. This also sets
        /// data.AdditionalPenality.
        /// </summary>
        public XElement GetAdditionalPenalityDataXEle()
        {
            XElement additionalPenalityContainer = new XElement("AdditionalPayment");

            int rno = 0;


            foreach (ChitFundAgrementsHeaderData data in _paymentsDataSource)
            {
                // rno counts every payment row, so RNo is the row's position even when rows before
                // it are skipped.
                rno++;
                // Credit added by GetCustomerPendingDataXElementRowWiseForPayments only raises Pay
                // up to Due, so by itself it never creates an excess here. Pay equal to Due writes
                // nothing.
                if (data.Pay > data.Due)
                {
                    data.AdditionalPenality = data.Pay - data.Due;
                    XElement bodyDataXEle = new XElement("AdditionalPaymentData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rno),
                        new XAttribute("AcademicYearId", _headerData.ChitName.Id),
                        new XAttribute("FeeStructureId", data.NoofMonths),
                        new XAttribute("FeeComponentId", _headerData.TicketNo),
                        new XAttribute("StudentId", 0),
                        new XAttribute("DueDate", LoginUserSession._defaultDate),
                        new XAttribute("Status", 0),
                        new XAttribute("FeeAmount", data.AdditionalPenality));


                    additionalPenalityContainer.Add(bodyDataXEle);

                }

            }

            return additionalPenalityContainer;
        }
        

        /// <summary>
        /// Import version of GetAuctionWiseDataXElementRowWise over the given list. RNo is the
        /// position in filterList, not in the payment grid.
        /// </summary>
        public XElement GetAuctionWiseDataXElementRowWiseForImport(List<ChitFundAgrementsHeaderData> filterList)
        {
            XElement bodyContainer = new XElement("PaymentBody");

            int rno = 0;

            foreach (ChitFundAgrementsHeaderData data in filterList)
            {
                if (rno < filterList.Count)
                {
                    rno++;
                    if (data.Pay > 0)
                    {
                        XElement bodyDataXEle = new XElement("PaymentBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rno),
                        new XAttribute("AuctionNo", data.NoofMonths),
                        new XAttribute("ChitValue", data.TotalAmount),
                        new XAttribute("Dividend", data.Dividend),
                        new XAttribute("BidPayable", data.MemberRec),
                        new XAttribute("AuctionPenality", (data.AuctionPenality)),
                        new XAttribute("IC", (data.IC)),
                        new XAttribute("BankCharges", data.BankCharges),
                        new XAttribute("TotalPenality", (data.TotalPenality)),
                        new XAttribute("NetPayable", data.NetPayable),
                        new XAttribute("PaidAmount", data.Pay),
                        new XAttribute("ActualPaidAmount", data.ActualPaidAmount));

                        bodyContainer.Add(bodyDataXEle);
                    }
                }
            }

            return bodyContainer;
        }
        /// <summary>
        /// Every payment row gets a round-off row, including Roundoff 0. The stock-movement names
        /// are reused: ReceivedQty holds the round-off, AgainstTransId the ticket and RefRowNo the
        /// auction month.
        /// </summary>
        public XElement GetRoundOffDataXElementRowWise()
        {
            XElement bodyContainer = new XElement("RoundOffBody");

            int rno = 0;

            foreach (ChitFundAgrementsHeaderData data in _paymentsDataSource)
            {
                if (rno < _paymentsDataSource.Count)
                {
                    rno++;

                        // ManufacturingDate is today, ChassisNo and EngineNo are empty, and
                        // ProductId is the header's chit for every row.
                        XElement bodyDataXEle = new XElement("RoundOffBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rno),
                        new XAttribute("ProductId", _headerData.ChitName.Id),
                        new XAttribute("ChassisNo", string.Empty),
                        new XAttribute("EngineNo", string.Empty),
                        new XAttribute("ManufacturingDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("ReceivedQty", data.Roundoff),
                        new XAttribute("IssuedQty", 0),
                        new XAttribute("AgainstTransId", _headerData.TicketNo),
                        new XAttribute("RefRowNo", data.NoofMonths));

                       bodyContainer.Add(bodyDataXEle);
                    
                }
            }

            return bodyContainer;
        }
        
        /// <summary>
        /// Import version over filterList. ProductId and AgainstTransId still come from the header,
        /// so every imported row carries the same chit and ticket.
        /// </summary>
        public XElement GetRoundOffDataXElementRowWiseForImport(List<ChitFundAgrementsHeaderData> filterList)
        {
            XElement bodyContainer = new XElement("RoundOffBody");

            int rno = 0;

            foreach (ChitFundAgrementsHeaderData data in filterList)
            {
                if (rno < filterList.Count)
                {
                    rno++;

                    XElement bodyDataXEle = new XElement("RoundOffBodyData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rno),
                    new XAttribute("ProductId", _headerData.ChitName.Id),
                    new XAttribute("ChassisNo", string.Empty),
                    new XAttribute("EngineNo", string.Empty),
                    new XAttribute("ManufacturingDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("ReceivedQty", data.Roundoff),
                    new XAttribute("IssuedQty", 0),
                    new XAttribute("AgainstTransId", _headerData.TicketNo),
                    new XAttribute("RefRowNo", data.NoofMonths));

                    bodyContainer.Add(bodyDataXEle);

                }
            }

            return bodyContainer;
        }


        /// <summary>
        /// Both the auction day and the collection day must be above 0. The Branch null check comes
        /// first so that reading Branch.BaseData below does not fail.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            // ChitName.Name is trimmed before the empty check, so a name made only of spaces
            // fails. Example: AuctionDate 0 fails even when every other field is set.
            if (_headerData.Branch != null && !string.IsNullOrEmpty(_headerData.ChitName.Name.Trim())
                && _headerData.AuctionDate > 0 && _headerData.NoofMonths > 0 && _headerData.CollectionDate > 0)
            {
                if (_headerData.Branch.BaseData.Id > 0
                    && _headerData.TotalAmount > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ExistedMember must be set with a Tag, because the saved auction writes Tag as RNo.
        /// </summary>
        public bool DoHeaderTransactionValidationForCFAC()
        {
            // Unlike DoHeaderTransactionValidation, the chit name is compared with the empty
            // string without trimming, and the chit id must also be above 0.
            if (_headerData.Branch != null && _headerData.ChitName.Name != "" && _headerData.ChitName.Id > 0 && _headerData.ExistedMember!=null)
            {
                // Both the payment account and the commission account must have ids above 0,
                // besides the branch.
                if (_headerData.Branch.BaseData.Id > 0 && _headerData.ExistedMember.Tag != null
                    && _headerData.PaymentAccount.BaseData.Id > 0 && _headerData.CommissionAccount.BaseData.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Agent commission needs a chit with an id, at least one selected member, a Payment above
        /// 0, a payment account and an agent. CommissionValue itself is not checked.
        /// </summary>
        public bool DoHeaderTransactionValidationForAgentCommission()
        {
            if (_headerData.Branch != null && _headerData.ChitName.Name != "" && _headerData.ChitName.Id > 0 && _headerData.SelectedCount>0)
            {
                if (_headerData.Branch.BaseData.Id > 0
                && _headerData.Payment > 0
                && _headerData.PaymentAccount.BaseData.Id > 0 && _headerData.AgentMember.BaseData.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A receipt needs branch, payment, commission and bank accounts, a chit with an id, a
        /// ticket number above 0 and a Payment above 0.
        /// </summary>
        public bool DoHeaderValidationForPayments()
        {
            if (_headerData.Branch != null && _headerData.PaymentAccount != null)
            {                
                if (_headerData.Branch.BaseData.Id > 0
                && _headerData.PaymentAccount.BaseData.Id > 0 && _headerData.CommissionAccount.BaseData.Id > 0
                && _headerData.BankAccount.BaseData.Id>0)
                {
                    if (_headerData.ChitName.Name != "" && _headerData.ChitName.Id>0
                    && _headerData.TicketNo > 0 && _headerData.Payment > 0)
                        return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Payment to a member requires an auction number above 0; DoHeaderValidationForPTC accepts
        /// the AuctionNo 0 case.
        /// </summary>
        public bool DoHeaderValidationForPTM()
        {
            if (_headerData.Branch != null && _headerData.PaymentAccount != null)
            {
                if (_headerData.Branch.BaseData.Id > 0
                && _headerData.PaymentAccount.BaseData.Id > 0)
                {
                    if (_headerData.ChitName.Name != "" && _headerData.ChitName.Id > 0
                && _headerData.AuctionNo > 0 && _headerData.Payment > 0)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The payment-to-member check requires AuctionNo &gt; 0. This one requires AuctionNo == 0,
        /// which is the case where HeaderFillingValuesForPTM looks the member up in the database.
        /// </summary>
        public bool DoHeaderValidationForPTC()
        {
            if (_headerData.Branch != null && _headerData.PaymentAccount != null)
            {
                if (_headerData.Branch.BaseData.Id > 0
                && _headerData.PaymentAccount.BaseData.Id > 0)
                {
                    if (_headerData.ChitName.Name != "" && _headerData.ChitName.Id > 0
                && _headerData.AuctionNo == 0 && _headerData.Payment > 0)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Elements named anything other than Header, Body or MemberInfo are ignored. MemberInfo
        /// can only attach to rows already loaded, so it must come after Body in the element order.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle,bool editMode)
        {
            // Only the body rows are cleared. Header fields not carried by the Header element keep
            // their earlier values.
            _bodyDataSource.Clear();
            foreach (XElement headerDataXEle in editedDataXEle.Elements())
            {

                if (headerDataXEle.Name.ToString() == "Header")
                {
                    // Sections are handled in document order, one filler per section name.
                    HeaderFillingValues(headerDataXEle, editMode);
                }
                else if (headerDataXEle.Name.ToString() == "Body")
                {
                    BodyFillingValues(headerDataXEle, editMode);
                }
                else if (headerDataXEle.Name.ToString() == "MemberInfo")
                {
                    MemberInfoFillingValues(headerDataXEle, editMode);
                }
                
            }
        }

        public void FillValuesOfThePaymentTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            // Payment rows are cleared first, and BodyFillingValuesForCFR clears them again when
            // the Body element is reached.
            _paymentsDataSource.Clear();

            // The three accounts come from reused common-header attributes on the root element, so
            // the element must carry AccountId, ContraAccountId and ServiceTaxAccountId or this
            // throws.
            _headerData.PaymentAccount = lh.GetPartyMstDataByGivenList(Convert.ToInt64(editedDataXEle.Attribute("AccountId").Value),AccountList);
            _headerData.CommissionAccount = lh.GetPartyMstDataByGivenList(Convert.ToInt64(editedDataXEle.Attribute("ContraAccountId").Value),AccountList);
            _headerData.BankAccount=lh.GetPartyMstDataByGivenList(Convert.ToInt64(editedDataXEle.Attribute("ServiceTaxAccountId").Value),AccountList);

            // Each child is dispatched by name; names other than Header, Body, PaidAmount and
            // RoundOff are skipped.
            foreach (XElement headerDataXEle in editedDataXEle.Elements())
            {

                if (headerDataXEle.Name.ToString() == "Header")
                {
                    HeaderFillingValuesForCFR(headerDataXEle, editMode);
                }
                else if (headerDataXEle.Name.ToString() == "Body")
                {
                    BodyFillingValuesForCFR(headerDataXEle, editMode);
                }
                else if (headerDataXEle.Name.ToString() == "PaidAmount")
                {
                    // PaidAmount and RoundOff update rows that Body has already created, matched
                    // by auction month. If either comes before Body in the element order it finds
                    // no rows and changes nothing.
                    BodyFillingValuesForPaidAmount(headerDataXEle, editMode);

                }
                else if (headerDataXEle.Name.ToString() == "RoundOff")
                {
                    BodyFillingValuesForCFRRoundOffAmount(headerDataXEle, editMode);

                }
            }
            // Total dues are the earlier installment dues plus the sum of each auction's
            // MemberRec. When there are no rows, TotalDues changes only if there are installment
            // dues, and otherwise keeps its previous value.
            if (_paymentsDataSource.Count > 0)
            {
                if (_headerData.InstallmentDues > 0)
                {
                    // Example: InstallmentDues 500 and rows with MemberRec 1,000 and 1,200 give
                    // TotalDues 2,700.
                    _headerData.TotalDues = _headerData.InstallmentDues + _paymentsDataSource.Sum(x => x.MemberRec);
                }
                else
                {
                    _headerData.TotalDues = _paymentsDataSource.Sum(x => x.MemberRec);
                }
            }
            else
            {
                if (_headerData.InstallmentDues > 0)
                {
                    _headerData.TotalDues = _headerData.InstallmentDues;
                }
            }
        }

        /// <summary>
        /// Applies saved round-off amounts to the loaded payment rows, matched on AuctionNo against
        /// each row's NoofMonths.
        /// </summary>
        void BodyFillingValuesForCFRRoundOffAmount(XElement element, bool editMode)
        {
            foreach (XElement headerDataXEle in element.Elements())
            {

                // Only the first row with the matching auction month is updated.
                List<ChitFundAgrementsHeaderData> filteredlist = _paymentsDataSource.ToList()
                              .Where
                              (x => x.NoofMonths.Equals(
                              Convert.ToInt32(headerDataXEle.Attribute("AuctionNo").Value))).ToList();

                if (filteredlist != null && filteredlist.Count > 0)
                {

                    // Roundoff is replaced, not added to, so a month listed twice keeps the later
                    // value.
                    filteredlist[0].Roundoff = Convert.ToDecimal(
                      headerDataXEle.Attribute("RoundOff").Value);
                }
            }
        }

        /// <summary>
        /// Editing keeps the saved id and dates. Otherwise the saved entry becomes a template for a
        /// new one, with _transId set to 0 and today's dates.
        /// </summary>
        void HeaderFillingValues(XElement element, bool editMode)
        {
            // Each HeaderData child overwrites the same header fields, so with several children
            // the last one wins.
            foreach (XElement headerDataXEle in element.Elements())
            {

                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                    _headerData.TerDate = Convert.ToDateTime(headerDataXEle.Attribute("TDate").Value);
                    
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                    _headerData.TerDate = DateTime.Now;
                }

                // The branch is left unchanged when the saved id is not in BranchList.
                List<PartyMstData> filteredBranchList = BranchList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value))).ToList();

                if (filteredBranchList != null && filteredBranchList.Count > 0)
                {
                    _headerData.Branch = filteredBranchList[0];
                }

                // The chit is resolved against ChitNamesNewList, so that list must already hold
                // the saved chit.
                _headerData.ChitName = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ChitNameId").Value, ChitNamesNewList);
                _headerData.NoofMonths = Convert.ToInt32(headerDataXEle.Attribute("NoofMonths").Value);
                _headerData.TotalAmount = Convert.ToDecimal(headerDataXEle.Attribute("TotalAmount").Value);
                _headerData.ProcessingFee = Convert.ToDecimal(headerDataXEle.Attribute("ProcessingFee").Value);
                _headerData.Subscription = Convert.ToDecimal(headerDataXEle.Attribute("Subscription").Value);
                _headerData.CompanyCommision = Convert.ToInt32(headerDataXEle.Attribute("CompanyCommision").Value);
                _headerData.MaxDiscount = Convert.ToInt32(headerDataXEle.Attribute("MaxDiscount").Value);
                _headerData.AuctionDate = Convert.ToInt32(headerDataXEle.Attribute("AuctionDate").Value);
                _headerData.AuctionTime = (headerDataXEle.Attribute("AuctionTime").Value);
                _headerData.CollectionDate = Convert.ToInt32(headerDataXEle.Attribute("CollectionDate").Value);
                _headerData.GroupId = Convert.ToInt32(headerDataXEle.Attribute("GroupId").Value);
                _headerData.PenalityValue = Convert.ToInt32(headerDataXEle.Attribute("Penality").Value);
                _headerData.Remarks = (headerDataXEle.Attribute("Remarks").Value);
                // CompanyAuction is optional because older saved headers may lack the attribute;
                // when it is absent the current value is kept.
                if (headerDataXEle.Attribute("CompanyAuction") != null)
                    _headerData.CompanyAuction = Convert.ToInt32(headerDataXEle.Attribute("CompanyAuction").Value);
            }
        }

        /// <summary>
        /// Reloads an auction saved by GetAuctionDataXElement. Each AuctionData row found
        /// overwrites the same header fields, so the last one wins.
        /// </summary>
        public void HeaderFillingValuesForCFAC(XElement element, bool editMode)
        {
            // The loop goes three levels below element, down to the AuctionData rows.
            List<XElement> elementsdata = element.Elements().Elements().ToList();

            foreach (XElement headerDataXEle in elementsdata.Elements())
            {

                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                    
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;                    
                }

                List<PartyMstData> filteredBranchList = BranchList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value))).ToList();

                if (filteredBranchList != null && filteredBranchList.Count > 0)
                {
                    _headerData.Branch = filteredBranchList[0];
                }

                string rno = headerDataXEle.Attribute("RNo").Value;
                // A member is matched on both the master id and the ticket number (Tag), since one
                // member can hold several tickets in a chit.
                List<CommonMstData> ExistedMemberList = chitMembersList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("MstId").Value)) && x.Tag.Equals(Convert.ToInt32(rno))).ToList();
                if (ExistedMemberList != null && ExistedMemberList.Count > 0)
                {
                    // ChitNosData is replaced only when a match is found; otherwise it keeps its
                    // earlier value.
                    _headerData.ChitNosData = ExistedMemberList[0];
                }
                // The member name is written into the existing ExistedMember object rather than a
                // new one, so its Id and Tag stay as they were.
                _headerData.ExistedMember.Name = headerDataXEle.Attribute("MemberName").Value;
                _headerData.NoofMonths = Convert.ToInt32(headerDataXEle.Attribute("ChitNo").Value);
                _headerData.ProcessingFee = Convert.ToDecimal(headerDataXEle.Attribute("ProcessingFee").Value);
                _headerData.Raised = Convert.ToDecimal(headerDataXEle.Attribute("Raised").Value);
                _headerData.MemberRec = Convert.ToDecimal(headerDataXEle.Attribute("MemberRec").Value);
                _headerData.ChitName = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ChitNameId").Value, ChitNamesNewList);
               
                _headerData.Remarks = (headerDataXEle.Attribute("Remarks").Value);
            }
        }

        /// <summary>
        /// Reloads a payment saved by GetPaymentToMembersDataXElement. The element is walked two
        /// levels down to reach the PaymentToMemberData rows.
        /// </summary>
        public void HeaderFillingValuesForPTM(XElement element, bool editMode)
        {
            List<XElement> elementsdata = element.Elements().ToList();

            foreach (XElement headerDataXEle in elementsdata.Elements())
            {

                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                    
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;                    
                }

                List<PartyMstData> filteredBranchList = BranchList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value))).ToList();

                if (filteredBranchList != null && filteredBranchList.Count > 0)
                {
                    _headerData.Branch = filteredBranchList[0];
                }

                long mid = Convert.ToInt64(headerDataXEle.Attribute("AgentId").Value);

                // With AgentId 0, the agent, commission percentage and commission value keep their
                // earlier values.
                if (mid > 0)
                {
                    _headerData.AgentMember = lh.GetPartyMstDataByGivenList(mid,AgentsList);
                    _headerData.AgentCommission = Convert.ToInt32(headerDataXEle.Attribute("Commission").Value);
                    _headerData.CommissionValue = Convert.ToDecimal(headerDataXEle.Attribute("CommValue").Value);
                }
                _headerData.ChitName = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ChitNameId").Value, ChitNamesNewList);
                _headerData.AuctionNo = Convert.ToInt32(headerDataXEle.Attribute("ChitNo").Value);
                _headerData.TotalAmount = Convert.ToDecimal(headerDataXEle.Attribute("ChitValue").Value);

                // AuctionNo 0 marks a payment that is not tied to an auction, so the member is
                // looked up in the database. Otherwise the cached master lookup is used.
                if (_headerData.AuctionNo.Equals(0))
                {
                    _headerData.ExistedMember = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("MstId").Value);
                }
                else
                {
                    _headerData.ExistedMember = lh.GetCommonMstData(headerDataXEle.Attribute("MstId").Value);
                }
                // ChitNosData is changed in place: its Name follows the member just looked up, and
                // its Id comes from the saved MemberId.
                _headerData.ChitNosData.Name = _headerData.ExistedMember.Name;
                _headerData.ChitNosData.Id = Convert.ToInt32(headerDataXEle.Attribute("MemberId").Value);
                _headerData.Raised = Convert.ToDecimal(headerDataXEle.Attribute("Raised").Value);
                _headerData.MemberPay = Convert.ToDecimal(headerDataXEle.Attribute("Payable").Value);
                _headerData.MemberRec = Convert.ToDecimal(headerDataXEle.Attribute("Receivable").Value);
                _headerData.Payment = Convert.ToDecimal(headerDataXEle.Attribute("Payment").Value);
                // PaymentAccount changes only when the saved PaymentId is found in AccountList.
                List<PartyMstData> filtered_PaymentAccountList = AccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("PaymentId").Value))).ToList();

                if (filtered_PaymentAccountList != null && filtered_PaymentAccountList.Count > 0)
                {
                    _headerData.PaymentAccount = filtered_PaymentAccountList[0];
                }


                _headerData.InstrumentDate = Convert.ToDateTime(headerDataXEle.Attribute("InstrumentDate").Value);
                _headerData.InstrumentNo = (headerDataXEle.Attribute("InstrumentNo").Value);
                _headerData.InstrumentDetails = (headerDataXEle.Attribute("InstrumentDetails").Value);
            }
        }

        /// <summary>
        /// Rebuilds one commission screen from the per-member rows that
        /// GetAgentCommissionDataXElement saved. Header fields come from the first row, and
        /// CommValue and Payment are added up across all rows to undo the even split.
        /// </summary>
        public void HeaderFillingValuesForACMP(XElement element, bool editMode)
        {
            List<PartyMstData> filteredBranchList;
            // Two levels down gives the AgentCommissionData rows, one per member the commission
            // was split over.
            List<XElement> elementList = element.Elements().Elements().ToList();
            if (elementList != null && elementList.Count > 0)
            {
                // Shared fields such as TransId, Date, branch, chit, agent and instrument are read
                // from the first row only.
                if (editMode)
                {
                    _transId = Convert.ToInt64(elementList[0].Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(elementList[0].Attribute("Date").Value);

                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                filteredBranchList = BranchList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(elementList[0].Attribute("BranchId").Value))).ToList();

                if (filteredBranchList != null && filteredBranchList.Count > 0)
                {
                    _headerData.Branch = filteredBranchList[0];
                }

                _headerData.ChitName = lh.GetCommonMstDataByGivenList(elementList[0].Attribute("ChitNameId").Value, ChitNamesNewList);
                long mid = Convert.ToInt64(elementList[0].Attribute("AgentId").Value);

                if (mid > 0)
                {
                    _headerData.AgentMember = lh.GetPartyMstDataByGivenList(mid,AgentsList);
                    _headerData.AgentCommission = Convert.ToInt32(elementList[0].Attribute("Commission").Value);
                    // Example: three rows with CommValue 300 each restore a CommissionValue of
                    // 900.
                    _headerData.CommissionValue = elementList.Sum(x => Convert.ToDecimal(x.Attribute("CommValue").Value));
                }
                _headerData.TotalAmount = Convert.ToDecimal(elementList[0].Attribute("ChitValue").Value);

                // The selection list is replaced, so members not saved with this commission drop
                // out of it.
                ComboCheckBoxAccountList = new List<ReportSelectionCommonMstData>();

                foreach (XElement data in elementList)
                {
                    ReportSelectionCommonMstData accountData = new ReportSelectionCommonMstData();

                    accountData.Id = Convert.ToInt64(data.Attribute("MstId").Value);
                    // The shown name is looked up again from MstId rather than taken from the
                    // saved MemberName.
                    accountData.Name = lh.GetCommonMstData(data.Attribute("MstId").Value).Name;
                    accountData.Tag = (data.Attribute("MemberId").Value);
                    data.Add(accountData);

                    // Every saved member is marked selected, so saving again splits across the
                    // same members.
                    accountData.Selected = true;

                    ComboCheckBoxAccountList.Add(accountData);
                }
                // Payment is summed the same way as CommValue, undoing the per-member division
                // made on save.
                _headerData.Payment = elementList.Sum(x => Convert.ToDecimal(x.Attribute("Payment").Value));

                List<PartyMstData> filtered_PaymentAccountList = AccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(elementList[0].Attribute("PaymentId").Value))).ToList();

                if (filtered_PaymentAccountList != null && filtered_PaymentAccountList.Count > 0)
                {
                    _headerData.PaymentAccount = filtered_PaymentAccountList[0];
                }

                _headerData.InstrumentDate = Convert.ToDateTime(elementList[0].Attribute("InstrumentDate").Value);
                _headerData.InstrumentNo = (elementList[0].Attribute("InstrumentNo").Value);
                _headerData.InstrumentDetails = (elementList[0].Attribute("InstrumentDetails").Value);
            }
        }

        public void HeaderFillingValuesForCFR(XElement element, bool editMode)
        {
            // Each HeaderData child overwrites the header, so the last one wins.
            foreach (XElement headerDataXEle in element.Elements())
            {

                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                    
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;                    
                }

                List<PartyMstData> filteredBranchList = BranchList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value))).ToList();

                if (filteredBranchList != null && filteredBranchList.Count > 0)
                {
                    _headerData.Branch = filteredBranchList[0];
                }
                _headerData.ChitName = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ChitNameId").Value, ChitNamesNewList);
                // CheckPenality and TicketNo are read from attributes of those names.
                _headerData.CheckPenality = Convert.ToInt32(headerDataXEle.Attribute("CheckPenality").Value);
                _headerData.TicketNo = Convert.ToInt32(headerDataXEle.Attribute("TicketNo").Value);
                // For a new entry the saved LCR is only shown. When editing it is also kept as
                // existedLcr, so the credit can be applied again against the reloaded dues.
                if (!editMode)
                {
                    _headerData.LCR = Convert.ToDecimal(headerDataXEle.Attribute("LCR").Value);
                }
                else
                {
                    _headerData.existedLcr = Convert.ToDecimal(headerDataXEle.Attribute("LCR").Value);
                    _headerData.LCR = _headerData.existedLcr;
                }
                _headerData.AuctionAmount = Convert.ToDecimal(headerDataXEle.Attribute("AuctionAmount").Value);
                _headerData.InstallmentDues = Convert.ToDecimal(headerDataXEle.Attribute("InstDues").Value);
                _headerData.Payment = Convert.ToDecimal(headerDataXEle.Attribute("Payment").Value);
                _headerData.Balance = Convert.ToDecimal(headerDataXEle.Attribute("Balance").Value);

                List<PartyMstData> filtered_PaymentAccountList = AccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("PaymentId").Value))).ToList();

                if (filtered_PaymentAccountList != null && filtered_PaymentAccountList.Count > 0)
                {
                    _headerData.PaymentAccount = filtered_PaymentAccountList[0];
                }                
                _headerData.InstrumentDate = Convert.ToDateTime(headerDataXEle.Attribute("InstrumentDate").Value);
                _headerData.InstrumentNo = (headerDataXEle.Attribute("InstrumentNo").Value);
                _headerData.InstrumentDetails = (headerDataXEle.Attribute("InstrumentDetails").Value);
                _headerData.Time = (headerDataXEle.Attribute("Time").Value);
                // The loaded Time is kept so a later save can compare it with the original.
                _headerData.existedTime = _headerData.Time;
                // RoundOffTypeId is optional. When it is absent or not found in roundoffTypeList,
                // the round-off type is left as it was.
                if (headerDataXEle.Attribute("RoundOffTypeId") != null)
                {
                    List<MstType> filteredRoundOffTypelist = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("RoundOffTypeId").Value))).ToList();
                
                    if (filteredRoundOffTypelist != null && filteredRoundOffTypelist.Count > 0)
                    {
                        _headerData.RoundoffType = filteredRoundOffTypelist[0];
                    }
                }
            }
        }

        void BodyFillingValuesForCFR(XElement element, bool editMode)
        {
            // Clearing here too means a second Body element replaces the rows of the first.
            _paymentsDataSource.Clear();
            foreach (XElement headerDataXEle in element.Elements())
            {
                // Rows are built without the view model reference, unlike those in
                // BodyFillingValuesForPayments.
                ChitFundAgrementsHeaderData payementData = new ChitFundAgrementsHeaderData();

                payementData.NoofMonths = Convert.ToInt32(headerDataXEle.Attribute("AuctionNo").Value);
                payementData.TotalAmount = Convert.ToDecimal(headerDataXEle.Attribute("ChitValue").Value);
                payementData.Dividend = Convert.ToDecimal(headerDataXEle.Attribute("Dividend").Value);
                payementData.MemberRec = Convert.ToDecimal(headerDataXEle.Attribute("BidPayable").Value);
                payementData.AuctionPenality = Convert.ToDecimal(headerDataXEle.Attribute("AuctionPenality").Value);
                payementData.IC = Convert.ToDecimal(headerDataXEle.Attribute("IC").Value);
                payementData.BankCharges = Convert.ToDecimal(headerDataXEle.Attribute("BankCharges").Value);
                payementData.TotalPenality = Convert.ToDecimal(headerDataXEle.Attribute("TotalPenality").Value);
                if (editMode)
                {
                    // Example: TotalPenality 100, BankCharges 20, IC 30 and AuctionPenality 10
                    // give 100 − (20 − 30 − 10) = 120.
                    payementData.existedTotalPenality = payementData.TotalPenality - (payementData.BankCharges - payementData.IC - payementData.AuctionPenality);
                }
                payementData.NetPayable = Convert.ToDecimal(headerDataXEle.Attribute("NetPayable").Value);
                // Every row gets the header's collDateTime as its collection date, with no month
                // offset.
                payementData.ColDate = _headerData.collDateTime;
                if (editMode)
                {
                    // On edit, Pay is restored from ActualPaidAmount, the amount entered before
                    // credit was added, so the credit can be applied again without counting it
                    // twice.
                    payementData.Pay = Convert.ToDecimal(headerDataXEle.Attribute("ActualPaidAmount").Value);
                }
                else
                {
                    payementData.Pay = Convert.ToDecimal(headerDataXEle.Attribute("PaidAmount").Value);
                }


                _paymentsDataSource.Add(payementData);
            }
        }

        /// <summary>
        /// Paid becomes the amount recorded beyond this receipt's own net payment, and Due is
        /// reduced to match. Example: PaidAmount 1,500, Pay 1,000 and Roundoff 0 give Paid 500,
        /// which lowers Due by 500. The Roundoff used is whatever the row holds at this point.
        /// </summary>
        void BodyFillingValuesForPaidAmount(XElement element, bool editMode)
        {
            foreach (XElement headerDataXEle in element.Elements())
            {

                List<ChitFundAgrementsHeaderData> filteredlist = _paymentsDataSource.ToList()
                              .Where
                              (x => x.NoofMonths.Equals(
                              Convert.ToInt32(headerDataXEle.Attribute("AuctionNo").Value))).ToList();

                if (filteredlist != null && filteredlist.Count > 0)
                {

                    filteredlist[0].Paid = (Convert.ToDecimal(
                      headerDataXEle.Attribute("PaidAmount").Value))-(filteredlist[0].Pay-filteredlist[0].Roundoff);
                    // Example: Due 2,000 with Paid 500 and Roundoff 0 leaves Due 1,500.
                    filteredlist[0].Due = filteredlist[0].Due - filteredlist[0].Paid+filteredlist[0].Roundoff;
                }
            }
        }

        /// <summary>
        /// Rebuilds member rows from saved BodyData elements, one row per element, in saved order.
        /// </summary>
        void BodyFillingValues(XElement element, bool editMode)
        {
            foreach (XElement headerDataXEle in element.Elements())
            {
                ChitFundAgrementsHeaderData bodyData = new ChitFundAgrementsHeaderData();
               
                // Members are resolved from membersList, so it must be filled before an edited
                // entry is loaded.
                bodyData.ExistedMember =lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("MstId").Value, membersList);

                // The group is found from the member's ParentId, so the member has to resolve
                // first.
                bodyData.Group =lh.GetMstTypeData(bodyData.ExistedMember.ParentId.ToString());

                // The saved RNo is kept in Count and later written as TicketNo.
                bodyData.Count = Convert.ToInt32(headerDataXEle.Attribute("RNo").Value);

                _bodyDataSource.Add(bodyData);

            }
        }
        
        /// <summary>
        /// Copies saved contact and nominee details onto body rows that BodyFillingValues has
        /// already created.
        /// </summary>
        void MemberInfoFillingValues(XElement element, bool editMode)
        {
            foreach (XElement headerDataXEle in element.Elements())
            {
                // Ids are compared as text, and only the first body row with that member id
                // receives the details.
                List<ChitFundAgrementsHeaderData> filteredBodyDataSource = _bodyDataSource.ToList().Where(x => x.ExistedMember.Id.ToString().Equals(headerDataXEle.Attribute("MstId").Value)).ToList();

                if (filteredBodyDataSource != null && filteredBodyDataSource.Count > 0)
                {
                        filteredBodyDataSource[0].SurName = (headerDataXEle.Attribute("SurName").Value);
                        filteredBodyDataSource[0].Mobile = (headerDataXEle.Attribute("MobileNo").Value);
                        filteredBodyDataSource[0].AltMobile = (headerDataXEle.Attribute("AltMobileNo").Value);
                        filteredBodyDataSource[0].Email = (headerDataXEle.Attribute("Email").Value);
                        filteredBodyDataSource[0].AltEmail = (headerDataXEle.Attribute("AltEmail").Value);
                        filteredBodyDataSource[0].Age = Convert.ToInt32(headerDataXEle.Attribute("MemAge").Value);
                        // Gender is resolved by id through the helper rather than from GenderList.
                        filteredBodyDataSource[0].Gender = lh.GetCommonMstData(Convert.ToInt64(headerDataXEle.Attribute("GenderId").Value));
                        filteredBodyDataSource[0].Nominee = headerDataXEle.Attribute("Nominee").Value;
                        filteredBodyDataSource[0].NomineeRelation = headerDataXEle.Attribute("NomineeRelation").Value;
                        filteredBodyDataSource[0].NomineeAge = Convert.ToInt32(headerDataXEle.Attribute("NomineeAge").Value);
                        filteredBodyDataSource[0].DoorNo = (headerDataXEle.Attribute("Address1").Value);
                        filteredBodyDataSource[0].Street = (headerDataXEle.Attribute("Address2").Value);
                        filteredBodyDataSource[0].District = (headerDataXEle.Attribute("Address3").Value);
                        filteredBodyDataSource[0].City = (headerDataXEle.Attribute("City").Value);
                        filteredBodyDataSource[0].PerDoorNo = (headerDataXEle.Attribute("PerAddress1").Value);
                        filteredBodyDataSource[0].PerStreet = (headerDataXEle.Attribute("PerAddress2").Value);
                        filteredBodyDataSource[0].PerDistrict = (headerDataXEle.Attribute("PerAddress3").Value);
                        filteredBodyDataSource[0].PerCity = (headerDataXEle.Attribute("PerCity").Value);
                        filteredBodyDataSource[0].NomDoorNo = (headerDataXEle.Attribute("NomAddress1").Value);
                        filteredBodyDataSource[0].NomStreet = (headerDataXEle.Attribute("NomAddress2").Value);
                        filteredBodyDataSource[0].NomDistrict = (headerDataXEle.Attribute("NomAddress3").Value);
                        filteredBodyDataSource[0].NomCity = (headerDataXEle.Attribute("NomCity").Value);
                        filteredBodyDataSource[0].NomMobileNo = headerDataXEle.Attribute("NomMobileNo").Value;

                    }
                }
        }

        /// <summary>
        /// Rebuilds the payment rows from a saved element tree. Rows are cleared first, Count and
        /// Body are handled in document order, and TotalDues is then recalculated from the rows and
        /// InstallmentDues.
        /// </summary>
        public void FillingValuesForPayments(XElement element)
        {

            _paymentsDataSource.Clear();

            // Count must come before Body in the element order. Body divides by _headerData.Count
            // and dates rows from collDateTime, which the Count element sets.
            foreach (XElement mstDataXEle in element.Elements().Elements())
            {

                if (mstDataXEle.Name.ToString() == "Count")
                {
                    TotalCountFillingValues(mstDataXEle);
                }
                else if (mstDataXEle.Name.ToString() == "Body")
                {
                    BodyFillingValuesForPayments(mstDataXEle);
                }
            }
            if (_paymentsDataSource.Count > 0)
            {
                if (_headerData.InstallmentDues > 0)
                {
                    _headerData.TotalDues = _headerData.InstallmentDues + _paymentsDataSource.Sum(x => x.MemberRec);
                }
                else
                {
                    _headerData.TotalDues = _paymentsDataSource.Sum(x => x.MemberRec);
                }
            }
            else
            {
                if (_headerData.InstallmentDues > 0)
                {
                    _headerData.TotalDues = _headerData.InstallmentDues;
                }
            }
        }
        /// <summary>
        /// Unlike FillingValuesForPayments, the list is not cleared. The Body values are written
        /// into the given row instead of into new rows.
        /// </summary>
        public void FillingValuesForPaymentsMaually(XElement element,ChitFundAgrementsHeaderData data)
        {

            foreach (XElement mstDataXEle in element.Elements().Elements())
            {

                if (mstDataXEle.Name.ToString() == "Count")
                {
                    TotalCountFillingValues(mstDataXEle);
                }
                else if (mstDataXEle.Name.ToString() == "Body")
                {
                    BodyFillingValuesForPaymentsCFMaually(mstDataXEle, data);
                }
            }
            
            if (_paymentsDataSource.Count > 0)
            {
                if (_headerData.InstallmentDues > 0)
                {
                    _headerData.TotalDues = _headerData.InstallmentDues + _paymentsDataSource.Sum(x => x.MemberRec);
                }
                else
                {
                    _headerData.TotalDues = _paymentsDataSource.Sum(x => x.MemberRec);
                }
            }
            else
            {
                if (_headerData.InstallmentDues > 0)
                {
                    _headerData.TotalDues = _headerData.InstallmentDues;
                }
            }
        }
        private void BodyFillingValuesForPaymentsCFMaually(XElement element, ChitFundAgrementsHeaderData _bodyData)
        {

            foreach (XElement headerDataXEle in element.Elements())
            {
                    // Every Body element overwrites the same row, so only the last element's
                    // values remain.
                    if (_bodyData.NoofMonths == 1)
                    {
                        _bodyData.ColDate = _headerData.collDateTime;
                    }
                    else
                    {
                        _bodyData.ColDate = _headerData.collDateTime.AddMonths(_bodyData.NoofMonths - 1);
                    }

                    _bodyData.TotalAmount = Convert.ToDecimal(headerDataXEle.Attribute("ChitValue").Value);
                    _bodyData.Raised = Convert.ToDecimal(headerDataXEle.Attribute("Raised").Value);
                    _bodyData.ProcessingFee = Convert.ToDecimal(headerDataXEle.Attribute("ProcessingFee").Value);
                    // The auction surplus after the fee is shared equally among members. Example:
                    // Raised 10,000, ProcessingFee 1,000 and Count 20 give a dividend of 450.
                    // Count 0 throws DivideByZeroException.
                    _bodyData.Dividend = (_bodyData.Raised - _bodyData.ProcessingFee) / _headerData.Count;
                    _bodyData.MemberRec = Convert.ToDecimal(headerDataXEle.Attribute("Amount").Value);
                    _bodyData.TotalPenality = Convert.ToDecimal(headerDataXEle.Attribute("TotalPenality").Value);
                    if (_bodyData.TotalPenality > 0)
                    {
                        _bodyData.existedTotalPenality = _bodyData.TotalPenality;
                    }
                    else
                        _bodyData.existedTotalPenality = 0;
                    _bodyData.Paid = Convert.ToDecimal(headerDataXEle.Attribute("PaidAmount").Value);
                    // Carried credit is attached to the first row processed and then cleared, so
                    // later rows do not receive it again.
                    if (_headerData.existedLcr > 0)
                    {
                        _bodyData.Balance = _headerData.existedLcr;
                        _headerData.existedLcr = 0;
                    }

                    // Due uses the row's NetPayable as it stands at this point, less the saved
                    // Paid amount.
                    _bodyData.Due = _bodyData.NetPayable - _bodyData.Paid;
                if (headerDataXEle.Attribute("AdditionalPenality") != null)
                    _bodyData.AdditionalPenality = Convert.ToDecimal(headerDataXEle.Attribute("AdditionalPenality").Value);
            }
        }

        /// <summary>
        /// Import version: fills the given row from Count and Body, and neither clears the payment
        /// rows nor recalculates TotalDues.
        /// </summary>
        public void FillingValuesForPaymentsImport(XElement element, ChitFundAgrementsHeaderData data)
        {

            foreach (XElement mstDataXEle in element.Elements().Elements())
            {

                if (mstDataXEle.Name.ToString() == "Count")
                {
                    TotalCountFillingValues(mstDataXEle);
                }
                else if (mstDataXEle.Name.ToString() == "Body")
                {
                    BodyFillingValuesForPaymentsImport(mstDataXEle,data);
                }
            }
           
        }
        /// <summary>
        /// Rebuilds the collection date from the saved day number and the month and year of the
        /// saved date. Example: CollectionDate 5 with Date 2020-03-18 gives "5-3-2020". Parsing
        /// follows the current culture. If parsing fails, collDateTime keeps its previous value,
        /// while Count and PenalityValue are still updated.
        /// </summary>
        private void TotalCountFillingValues(XElement element)
        {
            foreach (XElement totalCountDataXEle in element.Elements())
            {
                DateTime date = Convert.ToDateTime(totalCountDataXEle.Attribute("Date").Value);
                int i = Convert.ToInt32(totalCountDataXEle.Attribute("CollectionDate").Value);
                // The day is placed first, so a culture that expects the month first reads the
                // string differently. Example: day 31 in a 30-day month does not parse, and
                // collDateTime keeps its earlier value.
                String xmlDate = i + "-" + date.Month + "-" + date.Year;
                DateTime collDate;
                bool result = DateTime.TryParse(xmlDate, out collDate);

                // Count is the divisor of the dividend in the payment body fillers, and
                // PenalityValue is replaced from the same element.
                _headerData.Count = Convert.ToInt32(totalCountDataXEle.Attribute("MemberCount").Value);
                _headerData.PenalityValue = Convert.ToInt32(totalCountDataXEle.Attribute("Penality").Value);
                if (result)
                {
                    _headerData.collDateTime = collDate;
                }
            }
        }

        /// <summary>
        /// Penalties are counted as owed along with the installments. Example: PayAmount 3,000,
        /// Penalty 200 and AmountPaid 2,700 leave dues of 500. If AmountPaid is 3,500 instead, the
        /// result is a credit of 300 and no dues. When the two are equal, nothing is changed.
        /// </summary>
        void HeaderFillingValuesForPayments(XElement element)
        {
            decimal totalPenaltyAmt = element.Elements().Sum(x => Convert.ToDecimal(x.Attribute("Penalty").Value));
            decimal payAmount = element.Elements().Sum(x => Convert.ToDecimal(x.Attribute("PayAmount").Value)) + totalPenaltyAmt;
            decimal paidAmt = element.Elements().Sum(x => Convert.ToDecimal(x.Attribute("AmountPaid").Value));
            decimal balance = 0;

            balance = payAmount - paidAmt;
            if (paidAmt < payAmount)
            {
                _headerData.InstallmentDues = balance;
                // Dues point at the auction number of the last element.
                _headerData.AuctionNo = Convert.ToInt32(element.Elements().ElementAt(element.Elements().Count() - 1).Attribute("AuctionNo").Value);

                _headerData.LCR = 0;
            }
            else if (paidAmt > payAmount)
            {
                _headerData.LCR = balance;
                _headerData.existedLcr = _headerData.LCR;
                _headerData.InstallmentDues = 0;
                _headerData.AuctionNo = 0;
            }
        }

        /// <summary>
        /// Builds one payment row per saved Body element, each linked to this view model, and
        /// appends it to _paymentsDataSource.
        /// </summary>
        void BodyFillingValuesForPayments(XElement element)
        {
            foreach (XElement headerDataXEle in element.Elements())
            {
                // Rows are built with a reference to this view model, unlike the rows in
                // BodyFillingValuesForCFR.
                ChitFundAgrementsHeaderData bodyData = new ChitFundAgrementsHeaderData(this);
                // The header's round-off type is copied only when one is set.
                if (_headerData.RoundoffType != null)
                    bodyData.RoundoffType = _headerData.RoundoffType;
                bodyData.NoofMonths = Convert.ToInt32(headerDataXEle.Attribute("AuctionNo").Value);


                // Month N is collected N−1 months after the first collection date. Example: a
                // first collection on 5 March gives month 3 a collection date of 5 May.
                if (bodyData.NoofMonths == 1)
                {
                    bodyData.ColDate = _headerData.collDateTime;
                }
                else
                {
                    bodyData.ColDate = _headerData.collDateTime.AddMonths(bodyData.NoofMonths - 1);
                }

                bodyData.TotalAmount = Convert.ToDecimal(headerDataXEle.Attribute("ChitValue").Value);
                bodyData.Raised = Convert.ToDecimal(headerDataXEle.Attribute("Raised").Value);
                bodyData.ProcessingFee = Convert.ToDecimal(headerDataXEle.Attribute("ProcessingFee").Value);
                // Example: Raised 6,000, ProcessingFee 600 and Count 12 give a dividend of 450 per
                // member.
                bodyData.Dividend = (bodyData.Raised - bodyData.ProcessingFee) / _headerData.Count;
                bodyData.MemberRec = Convert.ToDecimal(headerDataXEle.Attribute("Amount").Value);
                bodyData.TotalPenality = Convert.ToDecimal(headerDataXEle.Attribute("TotalPenality").Value);
                // existedTotalPenality is set only for a positive TotalPenality; otherwise the row
                // keeps the value it started with.
                if (bodyData.TotalPenality > 0)
                {
                    bodyData.existedTotalPenality = bodyData.TotalPenality;
                }
                bodyData.Paid = Convert.ToDecimal(headerDataXEle.Attribute("PaidAmount").Value);
                if (_headerData.existedLcr > 0)
                {
                    bodyData.Balance = _headerData.existedLcr;
                    _headerData.existedLcr = 0;
                }

                // NetPayable is not read from the XML here, so Due relies on whatever the row
                // computes for NetPayable.
                bodyData.Due = bodyData.NetPayable - bodyData.Paid;

                _paymentsDataSource.Add(bodyData);


            }



        }

        /// <summary>
        /// Every Body element overwrites the same data row, so only the last element's values
        /// remain.
        /// </summary>
        void BodyFillingValuesForPaymentsImport(XElement element, ChitFundAgrementsHeaderData data)
        {
            foreach (XElement headerDataXEle in element.Elements())
            {
               // Every element rewrites NoofMonths and the collection date of the same row.
               data.NoofMonths = Convert.ToInt32(headerDataXEle.Attribute("AuctionNo").Value);


               if (data.NoofMonths == 1)
                {
                    data.ColDate = _headerData.collDateTime;
                }
                else
                {
                    data.ColDate = _headerData.collDateTime.AddMonths(data.NoofMonths - 1);
                }

                data.TotalAmount = Convert.ToDecimal(headerDataXEle.Attribute("ChitValue").Value);
                data.Raised = Convert.ToDecimal(headerDataXEle.Attribute("Raised").Value);
                data.ProcessingFee = Convert.ToDecimal(headerDataXEle.Attribute("ProcessingFee").Value);
                data.Dividend = (data.Raised - data.ProcessingFee) / _headerData.Count;
                data.MemberRec = Convert.ToDecimal(headerDataXEle.Attribute("Amount").Value);
                data.TotalPenality = Convert.ToDecimal(headerDataXEle.Attribute("TotalPenality").Value);
                if (data.TotalPenality > 0)
                {
                    data.existedTotalPenality = data.TotalPenality;
                }
                data.Paid = Convert.ToDecimal(headerDataXEle.Attribute("PaidAmount").Value);
                if (_headerData.existedLcr > 0)
                {
                    data.Balance = _headerData.existedLcr;
                    _headerData.existedLcr = 0;
                }

                // Due is NetPayable less Paid, as in BodyFillingValuesForPayments.
                data.Due = data.NetPayable - data.Paid;
                data.BankCharges = data.BankCharges;


            }



        }

        /// <summary>
        /// The auction time is reset to the current time in HH:mm form, not to an empty string. The
        /// chit, branch and accounts are not cleared except ChitName.
        /// </summary>
        public void ClearHeaderData()
        {
            // Dates go to now. Count, collDateTime, existedLcr, existedTime, CheckPenality,
            // RoundoffType and CompanyAuction are not touched here, so values from an earlier load
            // carry over.
            _headerData.Date = DateTime.Now;
            _headerData.TerDate = DateTime.Now;
            _headerData.ChitName = new CommonMstData();
            _headerData.Time = string.Empty;
            _headerData.NoofMonths = 0;
            _headerData.Raised = 0;
            _headerData.AlreadyPaid = 0;
            _headerData.Paid = 0;
            _headerData.Balance = 0;
            _headerData.MemberRec = 0;
            _headerData.TotalAmount = 0;
            _headerData.ProcessingFee = 0;
            _headerData.AuctionDate = 0;
            _headerData.CollectionDate = 0;
            _headerData.Remarks = string.Empty;
            _headerData.CompanyCommision = 0;
            _headerData.MaxDiscount = 0;
            _headerData.Subscription = 0;
            _headerData.AuctionTime = string.Format("{0:HH:mm}", DateTime.Now);
            _headerData.AuctionNo = 0;
            _headerData.InstallmentDues = 0;
            _headerData.LCR = 0;
            _headerData.Total = 0;
            _headerData.TotalDues = 0;
            _headerData.TotalPenality = 0;
            _headerData.IC = 0;
            _headerData.BankCharges = 0;
            _headerData.Receivable = 0;
            _headerData.TicketNo = 0;
            _headerData.Payment = 0;
            _headerData.Dividend = 0;
            _headerData.InstrumentNo = string.Empty;
            _headerData.InstrumentDetails = string.Empty;
            _headerData.InstrumentDate = DateTime.Now;
            _headerData.PenalityValue = 0;


        }



    }
}
