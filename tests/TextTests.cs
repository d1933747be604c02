/*
 * Checks the text helpers: both replacement tags act on every match, AMF strings carry a two-byte
 * big-endian length and read back from any offset, the encoder refuses text past its UTF-8 byte
 * limit, and LanguageAndCulture equality covers both parts and null.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using allalor.localization.driver.replacement;
using allalor.localization.driver.utils;
using Xunit;

namespace allalor.localization.driver.Tests
{
public class TextTests
{
	[Fact]
	public void ReplacementTagsReplaceEveryOccurrenceAndSubstituteGroups()
	{
		Assert.Equal("Hi Ann, bye Ann", new StringReplacementTag("{name}", "Ann").Execute("Hi {name}, bye {name}"));
		Assert.Equal("a [b] c [d]", new RegExpReplacementTag(new Regex("<(\\w+)>"), "[$1]").Execute("a <b> c <d>"));
	}

	[Fact]
	public void AmfStringReadsBackAtItsOffsetWithABigEndianLength()
	{
		byte[] first = StringConvertion.ToAmfByteArray("Grüße");
		// Three leading bytes put the string at offset 3, so ReadUtf must start from the given
		// offset rather than 0.
		byte[] data = new byte[first.Length + 3];
		Array.Copy(first, 0, data, 3, first.Length);
		Assert.Equal("Grüße", StringConvertion.ReadUtf(data, 3));

		byte[] long300 = StringConvertion.ToAmfByteArray(new string('x', 300));
		// 300 is 0x012C, high byte first.
		Assert.Equal(new byte[] { 0x01, 0x2C }, new[] { long300[0], long300[1] });
	}

	[Fact]
	public void AmfStringOverTheLimitOfUtf8BytesThrows()
	{
		// 32767 one-byte characters plus two length bytes give 32769; 16384 é take two UTF-8 bytes
		// each, 32768, one byte past the longest accepted, so the encoder throws.
		Assert.Equal(32769, StringConvertion.ToAmfByteArray(new string('x', 32767)).Length);
		Assert.Throws<ArgumentException>(() => StringConvertion.ToAmfByteArray(new string('é', 16384)));
	}

	[Fact]
	public void LanguageAndCulturePairsCompareByBothParts()
	{
		var english = new LanguageAndCulture("en", new CultureInfo("en-GB"));
		var same = new LanguageAndCulture("en", new CultureInfo("en-GB"));
		Assert.True(english == same);
		Assert.True(english.Equals((object)same));
		Assert.Equal(english.GetHashCode(), same.GetHashCode());
		Assert.True(english != new LanguageAndCulture("de", new CultureInfo("en-GB")));
		Assert.False(english.Equals(new LanguageAndCulture("en", new CultureInfo("en-US"))));
		// Casting null selects the LanguageAndCulture operator, so two null sides compare equal
		// while a value against null does not.
		Assert.True((LanguageAndCulture)null == null);
		Assert.False(english == null);
	}
}
}
