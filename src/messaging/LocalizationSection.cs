using System.Collections.Generic;

namespace allalor.localization.driver.messaging
{
/// <summary> one localization section as the larger program hands it in as a message. <br/></summary>
public class LocalizationSection
{
	/// <summary> the section's name; StringSection lowers it in place. <br/></summary>
	public string sectionName;

	/// <summary> the texts as AMF strings back to back, each addressed by its byte offset. <br/></summary>
	public byte[] strings;

	/// <summary> the guids as AMF strings back to back, each addressed by its byte offset. <br/></summary>
	public byte[] guids;

	/// <summary> [guid offset, text offset] per entry, in ordinal guid order. <br/></summary>
	public List<List<int>> sortedByGuid;

	/// <summary> [resource id, text offset] per entry, in resource id order. <br/></summary>
	public List<List<long>> sortedByResourceId;

	/// <summary> the text offsets in text order. <br/></summary>
	public List<int> sortedByUTF;

	/// <summary> the resource id of each sortedByUTF entry, in the same order. <br/></summary>
	public List<long> resourceIdSortedByUTF;
}
}
