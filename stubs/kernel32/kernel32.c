/* Stand-in for the two Windows kernel32 counter calls that ZenbeFen.EMuxComm.CPerformanceTime
   makes; there is no kernel32 under Mono. A monotonic clock counted in 100 ns ticks. */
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
