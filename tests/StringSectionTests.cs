/*
 * Exercises StringSection over a four-fruit section built by TestSection: lookups by guid and by
 * resource id with their fallback texts, case-insensitive prefix ranges, and the texts, guids and
 * ids read through them. One test runs several prefix searches in sequence on a single instance.
 * Each test makes a fresh section, so state left by one search cannot reach another test.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace allalor.localization.driver.Tests
{
public class StringSectionTests
{
	/// <summary> guid, id and text order all differ, so a mixed-up list shows. <br/></summary>
	private static StringSection NewSection()
	{
		// Text order is Apple, Apricot, Banana, Cherry; guid order puts Banana first and id order
		// puts Cherry first.
		return new StringSection(TestSection.Build("Fruits",
			("c-guid", 30, "Apple"),
			("a-guid", 10, "Banana"),
			("d-guid", 5, "Cherry"),
			("b-guid", 20, "Apricot")));
	}

	[Fact]
	public void TryGetStringByGuidFindsTheTextOrHandsBackTheGuid()
	{
		StringSection section = NewSection();
		string text;
		Assert.True(section.TryGetString("b-guid", out text));
		Assert.Equal("Apricot", text);
		// A miss still fills text, with the guid it was asked for.
		Assert.False(section.TryGetString("x-guid", out text));
		Assert.Equal("x-guid", text);
	}

	[Fact]
	public void TryGetStringByResourceIdFindsTheTextOrHandsBackTheId()
	{
		StringSection section = NewSection();
		string text;
		Assert.True(section.TryGetString(10L, out text));
		Assert.Equal("Banana", text);
		// A missing id comes back as its decimal text.
		Assert.False(section.TryGetString(1234567L, out text));
		Assert.Equal("1234567", text);
	}

	[Fact]
	public void PrefixFindsEveryTextStartingWithItIgnoringCase()
	{
		StringSection section = NewSection();
		// Upper-case AP matches Apple and Apricot, which lie next to each other in text order, and
		// the section name comes back lowered.
		LocalizerIndexRange range = section.GetStringIndexRange("AP");
		Assert.True(range.IsFound);
		Assert.Equal("fruits", range.SectionName);
		Assert.Equal(new[] { "Apple", "Apricot" }, section.GetString(range).ToArray());
	}

	[Fact]
	public void GetStringGuidFindsTheGuidOfATextOrGivesEmpty()
	{
		StringSection section = NewSection();
		Assert.Equal("d-guid", section.GetStringGuid("Cherry"));
		Assert.Equal("", section.GetStringGuid("Kiwi"));
	}

	[Fact]
	public void ResourceIdsOfARangeFollowItsTexts()
	{
		StringSection section = NewSection();
		LocalizerIndexRange range = section.GetStringIndexRange("ap");
		// Ids follow text order, not id order: Apple's 30 comes before Apricot's 20, and index 1
		// counts from the start of the range.
		Assert.Equal(new List<long> { 30, 20 }, section.GetResourceIds(range));
		Assert.Equal(20, section.GetResourceId(range, 1));
	}

	[Fact]
	public void PrefixSearchReusesItsLastHit()
	{
		StringSection section = NewSection();
		// The searches below run in sequence on one instance: narrowing ap to app, repeating app,
		// repeating a miss, jumping to the unrelated b, and an empty prefix, which finds nothing.
		Assert.Equal(2, section.GetStringIndexRange("ap").Length);
		LocalizerIndexRange narrowed = section.GetStringIndexRange("app");
		Assert.Equal(new[] { "Apple" }, section.GetString(narrowed).ToArray());
		LocalizerIndexRange again = section.GetStringIndexRange("app");
		Assert.True(again.IsFound);
		Assert.Equal((narrowed.Start, narrowed.End), (again.Start, again.End));

		// appx is asked twice so a miss following a miss is checked too.
		Assert.False(section.GetStringIndexRange("appx").IsFound);
		Assert.False(section.GetStringIndexRange("appx").IsFound);
		Assert.Equal(new[] { "Banana" }, section.GetString(section.GetStringIndexRange("b")).ToArray());
		Assert.False(section.GetStringIndexRange("").IsFound);
	}

	[Fact]
	public void ResourceIdOutsideTheRangeOrOfARangeNotFoundIsZero()
	{
		StringSection section = NewSection();
		LocalizerIndexRange range = section.GetStringIndexRange("ap");
		// Indices -1 and 2 fall outside the two-entry range, and a range that found nothing gives
		// 0 and an empty id list.
		Assert.Equal(0, section.GetResourceId(range, -1));
		Assert.Equal(0, section.GetResourceId(range, 2));

		LocalizerIndexRange missing = section.GetStringIndexRange("kiwi");
		Assert.Equal(0, section.GetResourceId(missing, 0));
		Assert.Empty(section.GetResourceIds(missing));
	}
}
}
