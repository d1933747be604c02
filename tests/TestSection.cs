/*
 * Packs (guid, id, text) entries into the LocalizationSection layout: guids and texts each become
 * one byte array of AMF strings back to back, and every index list refers to an entry by byte
 * offset or id. Offsets are collected first, in entry order, so the sorting afterwards can look
 * them up by entry index.
 */
using System.Collections.Generic;
using System.Linq;
using allalor.localization.driver.messaging;
using allalor.localization.driver.utils;

namespace allalor.localization.driver.Tests
{
/// <summary> builds a LocalizationSection from (guid, resource id, text) entries, as the larger program sends it. <br/></summary>
public static class TestSection
{
	public static LocalizationSection Build(string name, params (string guid, long id, string text)[] entries)
	{
		var guids = new List<byte>();
		var strings = new List<byte>();
		var guidOffsets = new int[entries.Length];
		var textOffsets = new int[entries.Length];
		for (int i = 0; i < entries.Length; i++)
		{
			// Count before AddRange is the offset where this entry's string starts.
			guidOffsets[i] = guids.Count;
			guids.AddRange(StringConvertion.ToAmfByteArray(entries[i].guid));
			textOffsets[i] = strings.Count;
			strings.AddRange(StringConvertion.ToAmfByteArray(entries[i].text));
		}

		// Each OrderBy re-enumerates this range; comparisons are ordinal, so upper-case letters
		// sort before lower-case ones, and equal ids keep entry order.
		IEnumerable<int> all = Enumerable.Range(0, entries.Length);
		// This one order feeds both sortedByUTF and resourceIdSortedByUTF, keeping their indices
		// paired.
		List<int> byText = all.OrderBy(i => entries[i].text, System.StringComparer.Ordinal).ToList();
		return new LocalizationSection
		{
			sectionName = name,
			guids = guids.ToArray(),
			strings = strings.ToArray(),
			sortedByGuid = all.OrderBy(i => entries[i].guid, System.StringComparer.Ordinal)
				.Select(i => new List<int> { guidOffsets[i], textOffsets[i] }).ToList(),
			sortedByResourceId = all.OrderBy(i => entries[i].id)
				.Select(i => new List<long> { entries[i].id, textOffsets[i] }).ToList(),
			sortedByUTF = byText.Select(i => textOffsets[i]).ToList(),
			resourceIdSortedByUTF = byText.Select(i => entries[i].id).ToList(),
		};
	}
}
}
