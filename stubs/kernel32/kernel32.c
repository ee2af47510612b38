/* Stand-in for the Windows kernel32 calls the program makes; there is no kernel32 under Mono.
   The two counter calls of ZenbeFen.EMuxComm.CPerformanceTime: a monotonic clock counted in
   100 ns ticks. GetUserGeoID of the DTM (DDFDTFrameWorkMain): the user's nation geo id, taken
   from the locale environment (LC_ALL, LC_MESSAGES, LANG): Japan (0x7A) for a ja_JP locale,
   else the United States (0xF4). */
#include <stdlib.h>
#include <string.h>
#include <time.h>

int QueryPerformanceCounter(long long *count)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    *count = (long long)now.tv_sec * 10000000LL + now.tv_nsec / 100;
    return 1;
}

int QueryPerformanceFrequency(long long *frequency)
{
    *frequency = 10000000LL;
    return 1;
}

#define GEOCLASS_NATION 16
#define GEOID_JAPAN 0x7A
#define GEOID_UNITED_STATES 0xF4
#define GEOID_NOT_AVAILABLE -1

int GetUserGeoID(int geoClass)
{
    const char *names[] = { "LC_ALL", "LC_MESSAGES", "LANG" };
    const char *locale = NULL;
    int i;
    if (geoClass != GEOCLASS_NATION)
    {
        return GEOID_NOT_AVAILABLE;
    }
    for (i = 0; i < 3 && (locale == NULL || *locale == 0); i++)
    {
        locale = getenv(names[i]);
    }
    if (locale != NULL && strncmp(locale, "ja_JP", 5) == 0)
    {
        return GEOID_JAPAN;
    }
    return GEOID_UNITED_STATES;
}
