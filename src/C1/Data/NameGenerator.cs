/*
 * Turns arbitrary text into identifier-style names and parses identifiers, bracketed names and
 * parenthesised argument lists out of expression text. MakeUniqueName first rewrites the name
 * character by character when asked, then loops: it checks the candidate against the caller's
 * names, ignoring case, and lets NameConflict subscribers veto it or rename it. When a candidate
 * is rejected, it appends a growing counter to the base name. The static helpers share the
 * letter/digit/underscore test and do not use the instance's event or the context field.
 */
namespace C1.Data
{
	internal delegate void NameConflictHandler(object sender, AttemptEventArgs e);

	internal class NameGenerator
	{
		public NameGenerator()
		{
			
		}
		private object context;

		private NameConflictHandler nameConflictHandler;

		/// <summary>
		/// Both accessors are marked Synchronized, so adding and removing handlers lock on the
		/// instance.
		/// </summary>
		internal event NameConflictHandler NameConflict
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.nameConflictHandler = (NameConflictHandler)System.Delegate.Combine(this.nameConflictHandler, value);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.nameConflictHandler = (NameConflictHandler)System.Delegate.Remove(this.nameConflictHandler, value);
			}
		}

		/// <summary>
		/// The context is stored on the instance and handed to every NameConflict raise made during
		/// this call.
		/// </summary>
		internal string MakeUniqueName(string name, bool makeValid, System.Collections.ArrayList existingNames, object context)
		{
			this.context = context;
			string baseName = null;
			int i;
			char ch;
			if (makeValid)
			{
				for (i = 0; i < name.Length; i++)
				{
					ch = name[i];
					// Because && binds tighter than ||, a first character that is a digit is
					// replaced too, so "9a b" becomes "_a_b".
					if (i == 0 && !NameGenerator.IsIdentifierStart(ch) || !NameGenerator.IsIdentifierPart(ch))
					{
						if (baseName == null)
						{
							// The copy starts only at the first invalid character, so a name that
							// is already valid keeps baseName null and is reused unchanged.
							baseName = ((i == 0) ? "" : name.Substring(0, i));
						}
						baseName += "_";
					}
					else
					{
						if (baseName != null)
						{
							baseName += ch;
						}
					}
				}
			}
			if (baseName == null)
			{
				baseName = name;
			}
			if (baseName.Length == 0)
			{
				baseName = "Unnamed";
			}
			name = baseName;
			bool conflict = true;
			int counter = 0;
			while (conflict)
			{
				conflict = false;
				bool renamed = false;
				if (existingNames != null)
				{
					foreach (string existing in existingNames)
					{
						// The match ignores case under the invariant culture, so "Orders"
						// conflicts with an existing "orders" and becomes "Orders1".
						if (string.Compare(existing, name, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
						{
							conflict = true;
						}
					}
				}
				AttemptEventArgs args;
				if (!conflict && this.nameConflictHandler != null)
				{
					// The third argument is true only on the first attempt. That is the only pass
					// in which the handler's Name is accepted.
					args = new AttemptEventArgs(name, this.context, counter == 0);
					this.nameConflictHandler(this, args);
					conflict = !args.Retry;
					if (conflict && counter == 0)
					{
						// A renamed candidate skips the counter suffix and is checked again on the
						// next pass.
						renamed = !(string.Compare(name, args.Name, true, System.Globalization.CultureInfo.InvariantCulture) == 0);
						name = args.Name;
					}
				}
				if (conflict && !renamed)
				{
					name = baseName + ((++counter).ToString(System.Globalization.CultureInfo.InvariantCulture));
				}
			}
			return name;
		}

		/// <summary>
		/// Bracketed input returns the name without its brackets and leaves pos just past the
		/// closing ']'. A backslash before ']' is dropped, so "[a\]b]" yields "a]b". Unbracketed
		/// input stops at the first non-identifier character and leaves pos on that character.
		/// </summary>
		internal static string ReadIdentifier(string text, ref int pos)
		{
			string result = "";
			int start = pos;
			bool bracketed = text[pos] == '[';
			if (bracketed)
			{
				pos++;
			}
			bool done = false;
			while (!done && pos < text.Length)
			{
				char ch = text[pos];
				bool skip = false;
				if (bracketed)
				{
					if (ch == '\\' && pos < text.Length - 1 && text[pos + 1] == ']')
					{
						skip = true;
					}
					else
					{
						if (ch == ']' && pos > start && text[pos - 1] != '\\')
						{
							done = true;
							skip = true;
						}
					}
				}
				else
				{
					if (!NameGenerator.IsIdentifierPart(ch))
					{
						break;
					}
				}
				if (!skip)
				{
					result += ch;
				}
				pos++;
			}
			return result;
		}

		/// <summary>
		/// Expects pos on an opening '('. Nested parentheses are counted, and on the matching ')'
		/// it returns the text from pos up to that ')' with pos moved onto it. For "f(a,(b))" with
		/// pos 1 this gives "(a,(b)" and pos 7. It returns "" when nothing matches.
		/// </summary>
		internal static string ReadArgumentList(string text, ref int pos)
		{
			if (text == null || text.Length == 0)
			{
				return "";
			}
				
			text.Substring(pos);
			int depth = 0;
			int i = pos + 1;
			while (i < text.Length)
			{
				if (text[i] == '(')
				{
					depth++;
				}
				else
				{
					if (text[i] == ')' && depth > 0)
					{
						depth--;
					}
					else
					{
						if (text[i] == ')' && depth == 0)
						{
							string result = text.Substring(pos, i - pos);
							pos = i;
							return result;
						}
					}
				}
				i++;
			}
			return "";
		}

		/// <summary>
		/// Returns the first non-whitespace index, or text.Length if only whitespace follows. A
		/// position outside the string is returned as is.
		/// </summary>
		internal static int SkipWhitespace(string text, int pos)
		{
			if (pos < 0 || pos >= text.Length)
			{
				return pos;
			}
			int i = pos;
			while (char.IsWhiteSpace(text, i))
			{
				if (++i >= text.Length)
				{
					return text.Length;
				}
			}
			return i;
		}

		internal static bool IsIdentifierStart(char ch)
		{
			return char.IsLetter(ch) || ch == '_';
		}

		internal static bool IsIdentifierPart(char ch)
		{
			return char.IsLetterOrDigit(ch) || ch == '_';
		}

		internal static void QuoteIfNeeded(ref string name, string openQuote, string closeQuote, bool force)
		{
			// Names already holding the open quote or a '.' are left untouched, even when force is
			// set.
			if (name.IndexOf(openQuote) != -1 || name.IndexOf('.') != -1)
			{
				return;
			}
			bool isPlain = !force;
			for (int i = 0; isPlain && i < name.Length; i++)
			{
				if (i == 0 && !NameGenerator.IsIdentifierStart(name[0]) || !NameGenerator.IsIdentifierPart(name[i]))
				{
					isPlain = false;
				}
			}
			if (!isPlain)
			{
				name = openQuote + name + closeQuote;
			}
		}

		/// <summary>
		/// An invalid character becomes '_' except at index 0, where it is dropped, so "#a b" gives
		/// "a_b". An empty result falls back to CommonConst.StrAliasPrefix.
		/// </summary>
		internal static string ToSafeIdentifier(string name)
		{
			string result = "";
			for (int i = 0; i < name.Length; i++)
			{
				bool valid = NameGenerator.IsIdentifierPart(name[i]);
				if (!valid)
				{
					if (i > 0)
					{
						result += '_';
					}
				}
				else
				{
					result += name[i];
				}
			}
			if (result.Length == 0)
			{
				result = CommonConst.StrAliasPrefix;
			}
			return result;
		}
	}
}
