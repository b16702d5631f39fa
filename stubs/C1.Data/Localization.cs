// Stand-in for the runtime library's localizer (C1.Util.Localization): no translations ship, so every key is its own text.
namespace C1.Util.Localization
{
	public static class C1Localizer
	{
		public static string GetString(string text)
		{
			return text;
		}
	}
}
