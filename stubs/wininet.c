/* Stand-in for Windows' wininet.dll (see README.md): Program.Main asks it whether the machine is
 * online before the update check. Mono loads it as libwininet.so from beside SolsaTor.exe. It
 * always reports a connection through the LAN. */

#define INTERNET_CONNECTION_LAN 0x2

int InternetGetConnectedState(int *lpdwFlags, int dwReserved)
{
    (void)dwReserved;
    if (lpdwFlags)
        *lpdwFlags = INTERNET_CONNECTION_LAN;
    return 1;
}
