// Stand-in for ArabicSupport: no letter shaping; the text is reversed so a left-to-right label
// shows it right to left.
namespace ArabicSupport
{
	public static class ArabicFixer
	{
		public static string Fix(string text)
		{
			char[] chars = text.ToCharArray();
			System.Array.Reverse(chars);
			return new string(chars);
		}
	}
}
