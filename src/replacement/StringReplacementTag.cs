/*
 * Replaces every occurrence of a fixed tag in a string with the replacement text given to the base
 * constructor.
 */
namespace allalor.localization.driver.replacement
{
public class StringReplacementTag : AbstractReplacementTag
{
	public StringReplacementTag(string tagToReplace, string replacement) : base(replacement) {
		TagToReplace = tagToReplace;
	}

	private string _tagToReplace;
	public string TagToReplace
	{
		get { return this._tagToReplace;  }
		private set	{ this._tagToReplace = value; }
	}

	public override string Execute(string stringToReplace)
	{
		// string.Replace throws if the tag is null or empty.
		return  stringToReplace.Replace(TagToReplace, Replacement);
	}
}
}
