/* Stand-in for SPVReg.dll, the native registration DLL that ObveZo calls at start. The
   registration it stands for has no counterpart here: fnSPVReg does nothing and returns 0.
   The build puts it beside ObveZo.exe as libSPVReg.so, where Mono finds it for "SPVReg.dll". */
int fnSPVReg(void)
{
	return 0;
}
