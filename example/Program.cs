/*
 * Builds one three-entry section by hand, packing guids and texts as AMF strings and recording
 * where each begins, fills the sorted index lists from those offsets, then wraps it in
 * StringSection. It prints lookups by guid, by resource id and by text prefix, misses included,
 * then applies both replacement tag kinds to one text and compares LanguageAndCulture pairs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using allalor.localization.driver;
using allalor.localization.driver.messaging;
using allalor.localization.driver.replacement;
using allalor.localization.driver.utils;

/// <summary> drives each job of the library over one small section. <br/></summary>
public static class Program
{
	public static void Main()
	{
		var entries = new[] {
			(guid: "7f3a", id: 120L, text: "Hello {name}"),
			(guid: "1c9e", id: 300L, text: "Help"),
			(guid: "a04b", id: 45L, text: "Goodbye {name}"),
		};
		var section = new LocalizationSection { sectionName = "Greetings", guids = new byte[0], strings = new byte[0] };
		var guidAt = new Dictionary<string, int>();
		var textAt = new Dictionary<string, int>();
		foreach (var entry in entries)
		{
			// The offset is read before the append, so each key maps to where its own AMF string
			// begins: 0 for 7f3a, then the length of that first AMF string for 1c9e, and so on.
			guidAt[entry.guid] = section.guids.Length;
			section.guids = section.guids.Concat(StringConvertion.ToAmfByteArray(entry.guid)).ToArray();
			// Keyed by text, so two entries with the same text would share the later offset.
			textAt[entry.text] = section.strings.Length;
			section.strings = section.strings.Concat(StringConvertion.ToAmfByteArray(entry.text)).ToArray();
		}
		// guids in ordinal order, ids in numeric order, texts in ordinal text order
		section.sortedByGuid = entries.OrderBy(e => e.guid, StringComparer.Ordinal).Select(e => new List<int> { guidAt[e.guid], textAt[e.text] }).ToList();
		// Each row pairs a resource id with a text offset; ordering by id gives 45, 120, 300.
		section.sortedByResourceId = entries.OrderBy(e => e.id).Select(e => new List<long> { e.id, textAt[e.text] }).ToList();
		var byText = entries.OrderBy(e => e.text, StringComparer.Ordinal).ToList();
		// Both text-order lists come from the one byText list, so index i in each refers to the
		// same entry: Goodbye {name}, Hello {name}, Help, with ids 45, 120, 300.
		section.sortedByUTF = byText.Select(e => textAt[e.text]).ToList();
		section.resourceIdSortedByUTF = byText.Select(e => e.id).ToList();

		var strings = new StringSection(section);
		string text;
		bool found = strings.TryGetString("1c9e", out text);
		Console.WriteLine("guid 1c9e: {0} ({1})", text, found);
		// On a miss the out text is the guid itself, as the tests show, so this prints ffff and
		// False; the id miss below likewise gives 999.
		found = strings.TryGetString("ffff", out text);
		Console.WriteLine("guid ffff: {0} ({1})", text, found);
		found = strings.TryGetString(45L, out text);
		Console.WriteLine("id 45: {0} ({1})", text, found);
		found = strings.TryGetString(999L, out text);
		Console.WriteLine("id 999: {0} ({1})", text, found);
		// Ignoring case, HE matches Hello {name} and Help (ids 120 and 300), while HELL narrows to
		// Hello {name} alone.
		foreach (string prefix in new[] { "HE", "HELL" })
		{
			LocalizerIndexRange range = strings.GetStringIndexRange(prefix);
			Console.WriteLine("prefix {0} in {1}: {2} / ids {3}", prefix, range.SectionName,
				string.Join(", ", strings.GetString(range)), string.Join(", ", strings.GetResourceIds(range)));
		}
		Console.WriteLine("guid of Help: {0}", strings.GetStringGuid("Help"));
		strings.TryGetString(120L, out text);
		// Text now holds Hello {name}; the string tag gives Hello Ann and the regex turns {name}
		// into <name>.
		Console.WriteLine("string tag: {0}", new StringReplacementTag("{name}", "Ann").Execute(text));
		Console.WriteLine("regexp tag: {0}", new RegExpReplacementTag(new Regex("\\{(\\w+)\\}"), "<$1>").Execute(text));
		var british = new LanguageAndCulture("en", new CultureInfo("en-GB"));
		Console.WriteLine("en/en-GB == en/en-GB: {0}", british == new LanguageAndCulture("en", new CultureInfo("en-GB")));
		// Same language but a different culture, so this pair compares unequal.
		Console.WriteLine("en/en-GB == en/en-US: {0}", british == new LanguageAndCulture("en", new CultureInfo("en-US")));
	}
}
