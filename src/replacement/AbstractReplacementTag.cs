/*
 * Base for tags that rewrite a string in Execute, using replacement text fixed once at
 * construction.
 */
using System;

namespace allalor.localization.driver.replacement {
	public abstract class AbstractReplacementTag {
		
		public abstract string Execute(string stringToReplace);
		
		protected AbstractReplacementTag (string replacement) {
			// Empty text throws ArgumentNullException, the same as null.
			if (string.IsNullOrEmpty(replacement)) 
				throw new ArgumentNullException("replacement");
                
			Replacement = replacement;
		}

		public string Replacement {
			get;
			private set;
		}
	}
}
