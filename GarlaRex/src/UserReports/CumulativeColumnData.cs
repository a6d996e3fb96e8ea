/*
 * Holds the editable settings of one cumulative report column and raises PropertyChanged after
 * each property setter stores its new value, so bound views can refresh. Setters don't compare old
 * and new values, so assigning an unchanged value still raises the event. EntityId and
 * parameterArray are plain public fields whose changes notify no one.
 */
using System;
using System.ComponentModel;

namespace GarlaRex.UserReports {
public class CumulativeColumnData: INotifyPropertyChanged {
		public int EntityId = 0;
		private string columnName = String.Empty;
		private string parameter = String.Empty;
		private string formula = String.Empty;
		/// <summary>
		/// These flags are stored as ints, and any value a caller assigns is kept as given.
		/// </summary>
		private int dontCumulative = 0;
		private int dontAbsolute = 0;
		private string positivePrefix = String.Empty;
		private string negativePrefix = String.Empty;
		private string positiveSuffix = String.Empty;
		private string negativeSuffix = String.Empty;


		/// <summary>
		/// Assigning Parameter doesn't touch this array; the two are set independently.
		/// </summary>
		public string[] parameterArray;
		public string ColumnName {
			get { return columnName; }
			set {
				columnName = value;
				OnPropertyChanged("ColumnName");
			}
		}
		public string Parameter {
			get { return parameter; }
			set {
				parameter = value;
				OnPropertyChanged("Parameter");
			}
		}
		public string Formula {
			get { return formula; }
			set {
				formula = value;
				OnPropertyChanged("Formula");
			}
		}

		public int DontCumulative {
			get { return dontCumulative; }
			set {
				dontCumulative = value;
				OnPropertyChanged("DontCumulative");
			}
		}

		public int DontAbsolute {
			get { return dontAbsolute; }
			set {
				dontAbsolute = value;
				OnPropertyChanged("DontAbsolute");
			}
		}

		public string PositivePrefix {
			get { return positivePrefix; }
			set {
				positivePrefix = value;
				OnPropertyChanged("PositivePrefix");
			}
		}
		public string NegativePrefix {
			get { return negativePrefix; }
			set {
				negativePrefix = value;
				OnPropertyChanged("NegativePrefix");
			}
		}
		public string PositiveSuffix {
			get { return positiveSuffix; }
			set {
				positiveSuffix = value;
				OnPropertyChanged("PositiveSuffix");
			}
		}
		public string NegativeSuffix {
			get { return negativeSuffix; }
			set {
				negativeSuffix = value;
				OnPropertyChanged("NegativeSuffix");
			}
		}
		/// <summary>
		/// Sends the event only when a handler is subscribed and the property name is non-empty.
		/// </summary>
		private void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				if (!string.IsNullOrEmpty(propertyName)) {
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;
	}
}
