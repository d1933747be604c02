/*
 * Replaces every match of a regular expression in a string with the inherited replacement text,
 * and the pattern is fixed at construction.
 */
using System.Text.RegularExpressions;

namespace allalor.localization.driver.replacement {
	public class RegExpReplacementTag : AbstractReplacementTag {
		public RegExpReplacementTag (Regex tagToReplace, string replacement) : base(replacement) {
			TagToReplace = tagToReplace;
		}

		public Regex TagToReplace {
			get;
			private set;
		}
        
        public override string Execute (string stringToReplace) {
            // Regex.Replace expands substitutions such as $1 in Replacement.
            return TagToReplace.Replace(stringToReplace, Replacement);
        }
	}
}
