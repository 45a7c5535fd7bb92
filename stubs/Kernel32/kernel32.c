/*
 * Stand-in for the kernel32.dll entry points the tool imports (AllocConsole, FreeConsole,
 * QueryPerformanceCounter, QueryPerformanceFrequency). Mono loads it through the dllmap in
 * BulkAdministrationManager.exe.config. The console calls have nothing to do on Linux; the
 * performance counter is the monotonic clock in nanoseconds.
 */
#include <time.h>

int AllocConsole(void) { return 1; }
int FreeConsole(void) { return 1; }

int QueryPerformanceCounter(long long *count)
{
	struct timespec ts;
	if (clock_gettime(CLOCK_MONOTONIC, &ts) != 0)
		return 0;
	*count = (long long)ts.tv_sec * 1000000000LL + ts.tv_nsec;
	return 1;
}

int QueryPerformanceFrequency(long long *frequency)
{
	*frequency = 1000000000LL;
	return 1;
}
