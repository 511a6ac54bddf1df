using System;
using System.Runtime.InteropServices;

namespace ObveZo
{
	/// <summary>
	/// The call into the registration DLL. ObveZo_Load catches DllNotFoundException when the
	/// DLL is not in the application folder.
	/// </summary>
	public class CallRegisterDLL
	{
		[DllImport(ObveZo.REG_DLL)]
		public static extern int fnSPVReg();
	}
}
