/* Stand-in for Windows' wininet.dll, as imported by src/GetNetWorkStatus.cs (built as libwinInet.dll.so)
 * (DllImport "winInet.dll": bool InternetGetConnectedState(ref int dwFlag, int dwReserved)).
 * Connected means some network interface other than loopback is up; that is reported as a
 * LAN connection. bool is marshalled as a 4-byte int, ref int as int*. */
#include <ifaddrs.h>
#include <net/if.h>

#define INTERNET_CONNECTION_LAN 0x02

__attribute__((visibility("default")))
int InternetGetConnectedState(int *flags, int reserved) {
    (void)reserved;
    int connected = 0;
    struct ifaddrs *list;
    if (getifaddrs(&list) == 0) {
        for (struct ifaddrs *it = list; it && !connected; it = it->ifa_next)
            connected = (it->ifa_flags & IFF_UP) && !(it->ifa_flags & IFF_LOOPBACK);
        freeifaddrs(list);
    }
    if (flags) *flags = connected ? INTERNET_CONNECTION_LAN : 0;
    return connected;
}
