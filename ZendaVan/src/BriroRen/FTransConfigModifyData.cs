/*
 * Holds the editable settings of one transaction control for a layout editing UI, and reports each
 * change through INotifyPropertyChanged so that bound views refresh. Every property wraps a
 * private field: its setter stores the value, then calls OnPropertyChanged with the property's
 * name as a string literal. The setters do not compare the old and new values, so assigning the
 * same value still raises the event. OnPropertyChanged also keeps MstTypeGroup from staying null
 * while a handler is attached, by replacing a null with a new MstType. The fields start with
 * non-null defaults, so a new instance can be bound without extra setup.
 */
using System;
using System.ComponentModel;

using TalleTor.Constants;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// 트랜잭션 컨트롤을 수정하기 위한 레이아웃 UI의 데이터
    /// </summary>
    public class FTransConfigModifyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Group 명
        /// </summary>
        public string GroupNames
        {
            set
            {
                this.groupNames = value;
                // The string must match the property name exactly, because listeners compare
                // notifications by name; a misspelled name stops the view from refreshing, with no
                // error.
                OnPropertyChanged("GroupNames");
            }
            get
            {
                return this.groupNames;
            }
        }

        /// <summary>
        /// Group mst타입
        /// </summary>
        public MstType MstTypeGroup
        {
            set
            {
                // A null assigned here is not kept while a handler is attached. OnPropertyChanged
                // swaps it for a new MstType, so listeners get two MstTypeGroup notifications: the
                // first while the value is null, the second with the new object.
                this.mstTypeGroup = value;
                OnPropertyChanged("MstTypeGroup");
            }
            get
            {
                return this.mstTypeGroup;
            }
        }

        /// <summary>
        /// 단위타입 데이터
        /// </summary>
        public CommonMstData CommonMst
        {
            set
            {
                // CommonMst and GroupMst are separate references, each with its own starting
                // instance; nothing in this class copies one into the other.
                this.commonMst = value;
                OnPropertyChanged("CommonMst");
            }
            get
            {
                return this.commonMst;
            }
        }

        /// <summary>
        /// Group 단위타입 데이터
        /// </summary>
        public CommonMstData GroupMst
        {
            set
            {
                this.groupMst = value;
                OnPropertyChanged("GroupMst");
            }
            get
            {
                return this.groupMst;
            }
        }

        /// <summary>
        /// 레이블 여부
        /// </summary>
        public bool IsLable
        {
            set
            {
                this.isLable = value;
                OnPropertyChanged("IsLable");
            }
            get
            {
                return this.isLable;
            }
        }

        /// <summary>
        /// 높이
        /// </summary>
        public double Height
        {
            set
            {
                // Height and Width are not range-checked, so negative or zero values pass straight
                // through to listeners.
                this.height = value;
                OnPropertyChanged("Height");
            }
            get
            {
                return this.height;
            }
        }

        /// <summary>
        /// 폭
        /// </summary>
        public double Width
        {
            set
            {
                this.width = value;
                OnPropertyChanged("Width");
            }
            get
            {
                return this.width;
            }
        }

        /// <summary>
        /// 읽기전용
        /// </summary>
        public bool IsReadOnly
        {
            set
            {
                this.isReadOnly = value;
                OnPropertyChanged("IsReadOnly");
            }
            get
            {
                return this.isReadOnly;
            }
        }

        /// <summary>
        /// 필수 여부
        /// </summary>
        public bool IsRequired
        {
            set
            {
                this.isRequired = value;
                OnPropertyChanged("IsRequired");
            }
            get
            {
                return this.isRequired;
            }
        }

        /// <summary>
        /// 위치
        /// </summary>
        public int Position
        {
            set
            {
                this.position = value;
                OnPropertyChanged("Position");
            }
            get
            {
                return this.position;
            }
        }

        /// <summary>
        /// 숨김 여부
        /// </summary>
        public bool IsHidden
        {
            set
            {
                this.isHidden = value;
                OnPropertyChanged("IsHidden");
            }
            get
            {
                return this.isHidden;
            }
        }

        /// <summary>
        /// 캡션
        /// </summary>
        public string Caption
        {
            set
            {
                this.caption = value;
                OnPropertyChanged("Caption");
            }
            get
            {
                return this.caption;
            }
        }

        /// <summary>
        /// 폰트색상
        /// </summary>
        public string Foreground
        {
            set
            {
                this.foreground = value;
                OnPropertyChanged("Foreground");
            }
            get
            {
                return this.foreground;
            }
        }

        /// <summary>
        /// 백그라운드색상
        /// </summary>
        public string Background
        {
            set
            {
                this.background = value;
                OnPropertyChanged("Background");
            }
            get
            {
                return this.background;
            }
        }

        /// <summary>
        /// 폰트크기
        /// </summary>
        public int FontSize
        {
            set
            {
                this.fontSize = value;
                OnPropertyChanged("FontSize");
            }
            get
            {
                return this.fontSize;
            }
        }

        /// <summary>
        /// 폰트두께
        /// </summary>
        public string FontWeight
        {
            set
            {
                this.fontWeight = value;
                OnPropertyChanged("FontWeight");
            }
            get
            {
                return this.fontWeight;
            }
        }

        /// <summary>
        /// 폰트
        /// </summary>
        public string FontFamily
        {
            set
            {
                this.fontFamily = value;
                OnPropertyChanged("FontFamily");
            }
            get
            {
                return this.fontFamily;
            }
        }

        /// <summary>
        /// 언로드여부
        /// </summary>
        public bool Unload
        {
            set
            {
                this.unload = value;
                OnPropertyChanged("Unload");
            }
            get
            {
                return this.unload;
            }
        }

        /// <summary>
        /// This is null while nothing is subscribed, which OnPropertyChanged checks before raising
        /// it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscriber the method returns at once, so neither the event nor the
            // MstTypeGroup null replacement happens; a null assigned before binding stays null
            // until it is set again.
            if(PropertyChanged != null)
            {
                // An empty or null name raises nothing, and the MstTypeGroup check below is
                // skipped as well.
                if(!String.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the null replacement below, so handlers see the
                    // value just assigned, even when it is null.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if(propertyName.Equals("MstTypeGroup"))
                    {
                        if(this.MstTypeGroup == null)
                        {
                            // Going through the property setter re-enters OnPropertyChanged, which
                            // raises MstTypeGroup a second time; the new instance is not null, so
                            // the recursion ends after that one extra call.
                            this.MstTypeGroup = new MstType();
                        }
                    }
                }
            }
        }

        #region Constractor
        /// <summary>
        /// 생성자
        /// </summary>
        public FTransConfigModifyData()
        {

        }
        #endregion

        #region private fields
        private string groupNames = String.Empty;
        /// <summary>
        /// Starts as an instance rather than null, in line with the replacement that
        /// OnPropertyChanged makes.
        /// </summary>
        private MstType mstTypeGroup = new MstType();
        private CommonMstData commonMst = new CommonMstData();
        private CommonMstData groupMst = new CommonMstData();
        private bool isLable = false;
        /// <summary>
        /// Height is the only numeric field with a non-zero default (25); Width, Position and
        /// FontSize all start at 0.
        /// </summary>
        private double height = 25;
        private double width = 0;
        private bool isReadOnly = false;
        private bool isRequired = false;
        private int position = 0;
        private bool isHidden = false;
        /// <summary>
        /// String fields start as String.Empty rather than null, so bound text never begins as
        /// null, though the setters still accept null.
        /// </summary>
        private string caption = String.Empty;
        private string foreground = String.Empty;
        private string background = String.Empty;
        private int fontSize = 0;
        private string fontWeight = String.Empty;
        private string fontFamily = String.Empty;
        private bool unload = false;
        #endregion
    }
}
