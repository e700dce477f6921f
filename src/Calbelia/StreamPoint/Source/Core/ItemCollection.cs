/*
 * Abstract list of IItem objects that subclasses fill through m_items. It sorts them in place by
 * one or more property criteria parsed from a string such as "Title ASC;Artist DESC", and lets a
 * caller set a cancellation flag that subclass code polls through CheckCancellation, which logs
 * and throws OperationCanceledException once the flag is set.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

using _Log = Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// ItemCollection
	//--------------------------------------------------------------------------------
	public abstract class ItemCollection
	{
		// MultipleCriterionComparer
		//-------------------------------
		public class MultipleCriterionComparer : IComparer
		{
			private struct SortData
			{
				public string FieldName;
				public int Direction;

				public SortData(string fieldName, int direction)
				{
					FieldName = fieldName;
					Direction = direction;
				}
			}

			public MultipleCriterionComparer(string sortCriteria)
			{
				if (sortCriteria.Length == 0)
					m_sortData = new SortData[0];
				else
				{
					ArrayList sortData = new ArrayList();

					string[] criteria = sortCriteria.Split(SortCriterionSeparator);
					foreach (string criterion in criteria)
					{
						// Each criterion must be a word, one whitespace character, then a word; a
						// criterion that does not match yields an empty field name and, because
						// the empty direction is not "ASC", a descending sort.
						Match match = Regex.Match(criterion, "(?<FIELDNAME>\\w+)\\s(?<DIRECTION>\\w+)");
						string fieldName = match.Groups["FIELDNAME"].Value;
						string direction = match.Groups["DIRECTION"].Value;
						// Only an exact, case-sensitive "ASC" gives 1; "DESC", "asc" or anything
						// else gives -1.
						SortData sd = new SortData(fieldName.TrimStart().TrimEnd(), direction.TrimStart().TrimEnd() == AscendingSortDirection ? 1 : -1);
						sortData.Add(sd);
					}

					m_sortData = sortData.ToArray(typeof(SortData)) as SortData[];
				}
			}

			public int Compare(object x, object y)
			{
				// Objects that are not IItem become null here and fail on the first property read.
				return Compare(x as IItem, y as IItem);
			}
			public int Compare(IItem x, IItem y)
			{
				int cumulativeComparison = 0;

				// Criteria apply in order and the first non-zero result decides; with "Title
				// ASC;Artist DESC", two items with equal titles are ordered by artist descending.
				// An empty criteria list leaves every pair equal.
				foreach (SortData sortData in m_sortData)
				{
					string valueX = x[sortData.FieldName];
					string valueY = y[sortData.FieldName];
					// Ordinal-culture string comparison is used throughout, so "10" sorts before
					// "9". A null value sorts before any other value.
					cumulativeComparison = string.Compare(valueX, valueY);
					cumulativeComparison *= sortData.Direction;
					if (cumulativeComparison != 0)
						break;
				}

				return cumulativeComparison;
			}

			SortData[] m_sortData;
		}

		// Constants
		//-------------------------------
		public const char SortCriterionSeparator = ';';
		public const string AscendingSortDirection = "ASC";
		public const string DescendingSortDirection = "DESC";

		// Properties
		//-------------------------------
		public int Count
		{
			get{ return m_items.Count; }
		}

		// Methods
		//-------------------------------
		public void Sort(string sortCriteria)
		{
			// An empty string leaves the order unchanged; a null string throws
			// NullReferenceException on Length.
			if (sortCriteria.Length == 0)
				return;

			m_items.Sort(new MultipleCriterionComparer(sortCriteria));
		}
		public IItem GetItem(int index)
		{
			Assert.InRange(index, 0, Count - 1);
			return m_items[index] as IItem;
		}
		public bool CancelRequested
		{
			set{ m_cancelRequested = value; }
		}
		protected void CheckCancellation()
		{
			if (! m_cancelRequested)
				return;

			Log.Info("CheckCancellation {0}", m_cancelRequested);
			throw new OperationCanceledException();
		}

		// Enumerator
		//-------------------------------
		public IEnumerator GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		// Data members
		//-------------------------------
		protected ArrayList m_items;
		protected bool m_cancelRequested;
		[NonSerialized]
		private static _Log.Log Log = new _Log.Log();

		// Construction
		//-------------------------------
		public ItemCollection()
		{
			m_items = new ArrayList();
			m_cancelRequested = false;
		}
	}
}
