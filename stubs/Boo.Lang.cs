// Stand-in for Boo's runtime library, which no registry serves: only the member the scripts in
// src/ call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's + on a string and a number: the string joined with the number's text.
		public static string op_Addition( string lhs, int rhs )
		{
			return lhs + rhs;
		}
	}
}
