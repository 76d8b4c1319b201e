// Stand-in for the Unity engine: the UnityScript and Boo runtime helpers the converted scripts call.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		/// <summary>The leading integer of the text (sign and digits after blanks); 0 when there is none.</summary>
		public static int parseInt(string value)
		{
			if (value == null) return 0;
			var s = value.TrimStart();
			int i = 0, sign = 1;
			if (i < s.Length && (s[i] == '-' || s[i] == '+')) { if (s[i] == '-') sign = -1; i++; }
			long n = 0;
			for (; i < s.Length && s[i] >= '0' && s[i] <= '9' && n <= int.MaxValue; i++) n = n * 10 + (s[i] - '0');
			n *= sign;
			return n > int.MaxValue ? int.MaxValue : n < int.MinValue ? int.MinValue : (int)n;
		}
		public static int parseInt(float value) { return (int)value; }
		public static float parseFloat(int value) { return value; }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
	}
}
