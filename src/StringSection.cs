using System;
using System.Collections;
using System.Collections.Generic;
using allalor.common.log;
using allalor.common.utils;
using allalor.localization.driver.utils;
using allalor.localization.driver.messaging;
using System.Globalization;

namespace allalor.localization.driver
{
public class StringSection : System.IDisposable
{ // StringSection 
	/// <summary> exact match. <br/></summary>
	private const int SearchIdentical = 0;

	/// <summary> the string to search for looks like an extension of the old one. <br/></summary>
	private const int SearchSimilar = 1;
	
	/// <summary> unlike the other two. <br/></summary>
	private const int SearchDifferent = - 1;

	/// <summary> the current string to localize - this is what this class caches. <br/></summary>
	private string _lastSearch = "";

	/// <summary> the start index of the last search match <br/></summary>
	private int _lastSearchStart;

	/// <summary> the end index of the last search match <br/></summary>
	private int _lastSearchEnd;

	private LocalizationSection _section;
	
	#region Constructor + Deconstructor
	public StringSection(LocalizationSection section) :base()
	{

		if (section == null) throw new ArgumentNullException("section");
		this._section = section;
		// The stored section name is lowered in place, so callers that keep the section see the
		// changed name too.
		this._section.sectionName = this._section.sectionName.ToLower();
	}
	#endregion // Constructor + Deconstructor
	
	#region Properties
	public LocalizationSection SectionData {
		get {
			return this._section;
		}
	}
	#endregion // Properties
	
	#region Other methods
	public void Dispose()
	{
		this._section = null;
	}

	public override int GetHashCode()
	{
		return SectionData.GetHashCode(); 
	}
	
	/// <summary> finds out what kind of similarity the new string to search for share with the recently one! <br/></summary>
	protected int CompareWithOldSearch(string search)
	{
		int searchDifferenceMarker = SearchDifferent;
		// With no earlier search there is nothing to reuse, so the answer is always "different".
		if (this._lastSearch == "")
		{
			return searchDifferenceMarker;
		}

		int stringToSearchLength = search.Length;
		int oldSearchLength = this._lastSearch.Length;
		// Only a search at least as long as the last one can extend it; a shorter or diverging one
		// falls back to a full search.
		if (oldSearchLength <= stringToSearchLength)
		{
			string searchWithOldStringLength = search.Substring(0, oldSearchLength);
			int comparison = String.CompareOrdinal(this._lastSearch, searchWithOldStringLength);
			if (comparison == 0)
			{
				if (oldSearchLength == stringToSearchLength)
					searchDifferenceMarker = SearchIdentical;
				else
					searchDifferenceMarker = SearchSimilar;
			}
		}

		return searchDifferenceMarker;
	}

	/// <summary>
	/// Looks up a text by its guid key; sortedByGuid must be ordered ordinally by guid, each entry
	/// holding the guid offset then the text offset.
	/// </summary>
	public bool TryGetString(string stringGuid, out string result)
	{
		BinarySearchCompare compareMethod = delegate(int middle)
		{
			String middleGuid = StringConvertion.ReadUtf(_section.guids, _section.sortedByGuid[middle][0]);
			return String.CompareOrdinal(stringGuid, middleGuid);
		};
		int idx = BinarySearch(_section.sortedByGuid, compareMethod);
		if (idx != -1)
		{
			result = StringConvertion.ReadUtf(_section.strings, _section.sortedByGuid[idx][1]);
			return true;
		} 
		
		Log.Info("No resource with guid '{0}' found.", stringGuid);
		// On a miss the key itself is handed back, so callers can show something readable.
		result = stringGuid;
		return false;
	}

	public bool TryGetString(long resourceId, out string result)
	{
		BinarySearchCompare compareMethod = delegate(int middle)
		{
			long middleResourceId = _section.sortedByResourceId[middle][0];
			// The difference is a long, so large ids neither overflow nor wrap as an int
			// subtraction could.
			return resourceId - middleResourceId;
		};

		int idx = BinarySearch(_section.sortedByResourceId, compareMethod);
		if (idx != -1)
		{
			// The text offset is stored as a long next to the id and must fit an int to index the
			// byte array.
			result = StringConvertion.ReadUtf(_section.strings, Convert.ToInt32(_section.sortedByResourceId[idx][1]));
			return true;
		} 
		
		Log.Info("No resource with id '{0}' found.", resourceId);
		result = resourceId.ToString(CultureInfo.InvariantCulture);
		return false;
	}

	public LocalizerIndexRange GetStringIndexRange(string startString)
	{
		var indexRange = new LocalizerIndexRange();
		indexRange.SectionName = _section.sectionName;

		if (string.IsNullOrEmpty(startString)) return indexRange;

		// Lowering here and on each compared text makes the prefix match ignore case, under the
		// current culture.
		startString = startString.ToLower();

		List<int> sortedByUTF = _section.sortedByUTF;

		// first set basic search range
		int searchStartPosition = 0;
		int searchEnd = sortedByUTF.Count - 1;

		// depending on difference between start string to search for and recent one
		int searchDifference = CompareWithOldSearch(startString);

		// same string to search for, so use recent search results
		if (searchDifference == SearchIdentical)
		{
			indexRange.IsFound = true;
			indexRange.Start = _lastSearchStart;
			indexRange.End = _lastSearchEnd;
			return indexRange;
		}

		// if search deliver new results with old search as part of it, 
		// hold searchStartPosition as start and searchEnd as end
		if (searchDifference == SearchSimilar)
		{
			searchStartPosition = _lastSearchStart;
			searchEnd = _lastSearchEnd;
		}

		byte[] strings = _section.strings;
		BinarySearchCompare compareMethod = delegate(int middle)
		{
			string middleString = StringConvertion.ReadUtf(strings, sortedByUTF[middle]);
			// Each text is cut to the prefix length before comparing, so any text starting with
			// the prefix compares as equal; a text shorter than the prefix compares on its own
			// length.
			int matchLength = startString.Length < middleString.Length ? startString.Length : middleString.Length;
			middleString = middleString.Substring(0, matchLength);
			middleString = middleString.ToLower();
			return String.CompareOrdinal(startString, middleString);
		};

		int foundIdx = BinarySearch(sortedByUTF, compareMethod, searchStartPosition, searchEnd, true);
		if (foundIdx == -1)
		{
			// A miss leaves the cache untouched, so the next search still compares against the
			// last successful one.
			return indexRange;
		}

		indexRange.Start = foundIdx;
		// The end is found from the first match onward with findFirst false, giving the last equal
		// index; both ends are inclusive.
		indexRange.End = BinarySearch(sortedByUTF, compareMethod, foundIdx, sortedByUTF.Count - 1, false);
		indexRange.IsFound = true;

		_lastSearch = startString;
		_lastSearchStart = indexRange.Start;
		_lastSearchEnd = indexRange.End;
		
		return indexRange;
	}

	/// <summary>
	/// Returns the string for a given LocalizerIndexRange.
	/// </summary>
	/// <param name="aIndexRange">A index range.</param>
	/// <returns>The strings - they match the NameSpace query.</returns>
	public IEnumerable<string> GetString(LocalizerIndexRange aIndexRange)
	{
		if (aIndexRange.IsFound)
		{
			if (aIndexRange.IsValid(_section.sortedByUTF.Count))
			{
				// Start and End are inclusive, e.g. Start 3 and End 5 yield three texts.
				int length = aIndexRange.End - aIndexRange.Start + 1;
				byte[] data = _section.strings;
				List<int> sortedByUtf = _section.sortedByUTF;
				for (int i = 0, idx = aIndexRange.Start; i < length; i++)
				{
					yield return StringConvertion.ReadUtf(data, sortedByUtf[idx++]);
				}
			}
			else
			{
				Log.Error("Invalid indices specified (start='{0}', end='{1}').", aIndexRange.Start, aIndexRange.End);
			}
		}
	}

	/// <summary> Returns the guid to a given localized string. <br/></summary>
	public string GetStringGuid(string localizedString)
	{
		var localizationEntryGuid =  string.Empty;
		List<int> sortedByUtf = _section.sortedByUTF;
		byte[] strings = _section.strings;
		BinarySearchCompare compareMethod = delegate(int middle)
		{
			string middleString = StringConvertion.ReadUtf(strings, sortedByUtf[middle]);
			// Exact ordinal match on the whole text, unlike the lowered prefix match in
			// GetStringIndexRange.
			return String.CompareOrdinal(localizedString, middleString);
		};

		int findIdx = BinarySearch(sortedByUtf, compareMethod);

		if (findIdx != -1) {
			int matchedStringIdx = sortedByUtf[findIdx];
			// A linear scan maps the text offset back to a guid; if several guids share that
			// offset, the first one in guid order wins.
			foreach (List<int> guidComposition in _section.sortedByGuid)
			{
				if (guidComposition[1] == matchedStringIdx)
				{
					localizationEntryGuid = StringConvertion.ReadUtf(_section.guids, guidComposition[0]);
					break;
				} 
			}
		} 
		else 
		{
			Log.Info("Guid not found for localizedString '{0}'.", localizedString);
		}

		// An empty string means no match.
		return localizationEntryGuid;
	}
	/// <summary>
	/// Gets the resource id for a given index range and the string index.
	/// </summary>
	/// <param name="indexRange">The LocalizerIndexRange instance from where to get the resource id.</param>
	/// <param name="stringIndex">The string index for which to get the resource id.</param>
	/// <returns>The resource id for the given parameters (0 in case of an error).</returns>
	public long GetResourceId(LocalizerIndexRange indexRange, int stringIndex)
	{
		long resourceId = 0;
		if (!indexRange.IsValid(_section.resourceIdSortedByUTF.Count) || !indexRange.IsFound)
		{
			Log.Error("IndexRange is invalid.");
			return resourceId;
		}
		if (stringIndex < 0 || stringIndex >= indexRange.Length)
		{
			Log.Error("String index is invalid.");
			return resourceId;
		}
		// resourceIdSortedByUTF runs parallel to sortedByUTF, so an index into one range fits the
		// other.
		resourceId = _section.resourceIdSortedByUTF[stringIndex + indexRange.Start];

		return resourceId;
	}

	/// <summary>
	/// Gets the resource ids for a given index range.
	/// </summary>
	/// <param name="indexRange">The LocalizerIndexRange instance from where to get the resource ids.</param>
	/// <returns>The resource ids for the given parameter (empty list in case of an error).</returns>
	public List<long> GetResourceIds(LocalizerIndexRange indexRange)
	{
		var resourceIds = new List<long>();
		if (!indexRange.IsValid(_section.resourceIdSortedByUTF.Count) || !indexRange.IsFound)
		{
			Log.Error("IndexRange is invalid.");
			return resourceIds;
		}

		int end = indexRange.Start + indexRange.Length;
		for (int i = indexRange.Start; i < end; i++)
		{
			resourceIds.Add(_section.resourceIdSortedByUTF[i]);
		}

		return resourceIds;
	}

	/// <summary>
	/// Gets all strings of this section.
	/// </summary>
	/// <returns>The strings - sorted by UTF.</returns>
	internal List<string> GetStrings()
	{
		var strings = new List<string>();
		List<int> posInUTF = _section.sortedByUTF;
		byte[] data = _section.strings;

		for (int i = 0, size = posInUTF.Count; i < size; i++)
		{
			strings.Add(StringConvertion.ReadUtf(data, posInUTF[i]));
		}

		return strings;
	}

	/// <summary> the binary search <br/></summary>
	protected int BinarySearch(IList list, BinarySearchCompare compareMethod)
	{
		int left = 0;
		int right = list.Count - 1;

		while (left <= right)
		{
			// For list counts below half of int.MaxValue the sum cannot overflow.
			int middle = (left + right) / 2;
			long comparison = compareMethod(middle);
			if (comparison == 0)
				return middle;

			// A positive result means the key sorts after the middle entry, so the search moves
			// right.
			if (comparison > 0)
			{
				left = middle + 1;
				continue;
			}

			if (comparison < 0)
				right = middle - 1;
		}

		return - 1;
	}
	
	/// <summary> the binary search <br/></summary>
	protected int BinarySearch(IList list, BinarySearchCompare compareMethod, int start, int end, bool findFirst)
	{
		int matchIndex = - 1;

		while (start <= end)
		{
			int middle = (start + end) / 2;
			long comparison = compareMethod(middle);
			if (comparison == 0)
			{
				// A match narrows further toward the wanted edge while remembering the hit.
				if (findFirst)
					end = middle - 1;
				else
					start = middle + 1;

				// Each match moves a bound past the middle, so a repeat hit is not expected; this
				// only stops the loop as a safeguard.
				if (middle == matchIndex)
					break;

				matchIndex = middle;
				continue;
			}

			if (comparison > 0) {
				start = middle + 1;
				continue;
			}

			if (comparison < 0)
				end = middle - 1;
		}

		return matchIndex;
	}

	/// <summary>	Binary search compare. </summary>
	/// <param name="middle">	The middle index. </param>
	/// <returns>	A negative value marks the range lower, a positive one marks the upper part of the list. </returns>
	protected delegate long BinarySearchCompare(int middle);
	#endregion // Other methods
} // StringSection 
}
