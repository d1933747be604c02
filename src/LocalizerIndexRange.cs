namespace allalor.localization.driver
{
/// <summary> a range of texts in a section's text order, as GetStringIndexRange finds it. <br/></summary>
public class LocalizerIndexRange
{
	/// <summary> the lowered name of the section the range belongs to. <br/></summary>
	public string SectionName { get; set; }

	/// <summary> whether the search found any text. <br/></summary>
	public bool IsFound { get; set; }

	/// <summary> the first index of the range, inclusive. <br/></summary>
	public int Start { get; set; }

	/// <summary> the last index of the range, inclusive. <br/></summary>
	public int End { get; set; }

	/// <summary> the number of texts in the range. <br/></summary>
	public int Length
	{
		get { return End - Start + 1; }
	}

	/// <summary> true when the range lies within a list of count entries. <br/></summary>
	public bool IsValid(int count)
	{
		return 0 <= Start && Start <= End && End < count;
	}
}
}
