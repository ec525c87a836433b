/*
 * Stands in for wininet.dll (Windows) on Linux/Mono: InternetGetConnectedState, the one function the
 * LID57x toolbox calls. Built as libwininet.so next to the toolbox; Mono finds it under the DLL's name.
 *
 * The machine counts as connected when a network interface is up and running. The loopback interface
 * counts too, since the update server the toolbox is pointed at here runs on this machine.
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>

#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(int *lpdwFlags, int dwReserved)
{
    struct ifaddrs *pList, *pIf;
    int fConnected = 0;

    if (lpdwFlags)
        *lpdwFlags = 0;
    if (getifaddrs(&pList) != 0)
        return 0;

    for (pIf = pList; pIf != NULL; pIf = pIf->ifa_next)
        if ((pIf->ifa_flags & IFF_UP) && (pIf->ifa_flags & IFF_RUNNING))
            fConnected = 1;

    freeifaddrs(pList);

    if (fConnected && lpdwFlags)
        *lpdwFlags = INTERNET_CONNECTION_LAN;
    return fConnected;
}
