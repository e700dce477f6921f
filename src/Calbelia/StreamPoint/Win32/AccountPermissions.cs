using System;
using System.Security.Principal;

namespace Calbelia.StreamPoint.Win32
{
	/// <summary>
	/// The rights of the user account the program runs under.
	/// </summary>
	public sealed class AccountPermissions
	{
		private AccountPermissions() {}

		/// <summary>The access token of the current user.</summary>
		public static IntPtr GetCurrentToken()
		{
			return WindowsIdentity.GetCurrent().Token;
		}

		/// <summary>Whether the user of the token is an administrator of this machine.</summary>
		public static bool IsAdminstrator(IntPtr token)
		{
			return new WindowsPrincipal(new WindowsIdentity(token)).IsInRole(WindowsBuiltInRole.Administrator);
		}
	}
}
