/* Stand-in for the kernel32 functions that 025 (Calbelia.Diagnostics) calls on the jobs' paths:
 * the Tool Help process and module walks (018 finds the firmware image beside the program's main
 * module, 019's -i option lists the installer processes), GetCurrentProcessId, and OpenProcess,
 * WaitForMultipleObjects and CloseHandle for a process's exit. Written for Linux from /proc; Mono
 * maps kernel32.dll here (Calbelia.StreamPoint.dll.config). The entries follow 025's declarations
 * (32-bit counts, pointer-sized addresses, strings of the default charset, which Mono passes as
 * UTF-8). The main module of a process is its program: for Mono the managed .exe it runs (the
 * first argument ending in .exe), else /proc/<pid>/exe. A failing call leaves its Windows error code where Mono reads the last
 * error. The waits see the processes opened here, not the runtime's own handles (Cancel's event). */
#include <dirent.h>
#include <errno.h>
#include <limits.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

#define ERROR_INVALID_HANDLE 6
#define ERROR_NO_MORE_FILES 18
#define ERROR_BAD_LENGTH 24
#define ERROR_INVALID_PARAMETER 87
#define TH32CS_SNAPPROCESS 2
#define TH32CS_SNAPMODULE 8
#define WAIT_TIMEOUT 0x102
#define WAIT_FAILED (-1)

typedef struct {
	int32_t dwSize, cntUsage, th32ProcessID;
	intptr_t th32DefaultHeapID;
	int32_t th32ModuleID, cntThreads, th32ParentProcessID, pcPriClassBase, dwFlags;
	char szExeFile[260];
} PROCESSENTRY32;

typedef struct {
	int32_t dwSize, th32ModuleID, th32ProcessID, GlblcntUsage, ProccntUsage;
	void *modBaseAddr;
	int32_t modBaseSize;
	void *hModule;
	char szModule[256];
	char szExePath[260];
} MODULEENTRY32;

typedef struct { int count, next; size_t size; char *items; } List;

/* A handle: a snapshot (two lists) or an opened process (pid and its start time). */
typedef struct Handle {
	struct Handle *link;
	List processes, modules;
	int pid;
	unsigned long long started;
} Handle;

static Handle *handles;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* Mono reads errno as the last error of a call declared with SetLastError. */
static int fail(int code, int result) { errno = code; return result; }

static Handle *add_handle(Handle *h)
{
	pthread_mutex_lock(&lock);
	h->link = handles;
	handles = h;
	pthread_mutex_unlock(&lock);
	return h;
}

static Handle *find_handle(void *p, int unlink)
{
	pthread_mutex_lock(&lock);
	Handle **at = &handles;
	while (*at && *at != p) at = &(*at)->link;
	Handle *h = *at;
	if (h && unlink) *at = h->link;
	pthread_mutex_unlock(&lock);
	return h;
}

static void *append(List *list, size_t size)
{
	list->size = size;
	list->items = realloc(list->items, (list->count + 1) * size);
	return memset(list->items + list->count++ * size, 0, size);
}

/* State, parent, thread count and start time from /proc/<pid>/stat; 0 when the process is gone. */
static char read_stat(int pid, int *ppid, int *threads, unsigned long long *started)
{
	char path[64], line[1024], state = 0;
	snprintf(path, sizeof path, "/proc/%d/stat", pid);
	FILE *f = fopen(path, "r");
	if (!f) return 0;
	char *end = fgets(line, sizeof line, f) ? strrchr(line, ')') : NULL;
	fclose(f);
	if (!end || sscanf(end + 1, " %c %d %*s %*s %*s %*s %*s %*s %*s %*s %*s %*s %*s %*s %*s %*s %*s %d %*s %llu",
			&state, ppid, threads, started) != 4) return 0;
	return state;
}

static void main_module(int pid, char *out, size_t n)
{
	char path[64], args[8192], full[PATH_MAX];
	snprintf(path, sizeof path, "/proc/%d/cmdline", pid);
	FILE *f = fopen(path, "r");
	size_t len = f ? fread(args, 1, sizeof args - 1, f) : 0;
	if (f) fclose(f);
	args[len] = 0;
	for (char *a = args; a < args + len; a += strlen(a) + 1) {
		size_t l = strlen(a);
		if (l > 4 && strcasecmp(a + l - 4, ".exe") == 0) {
			char real[PATH_MAX];
			if (a[0] == '/') snprintf(full, sizeof full, "%s", a);
			else snprintf(full, sizeof full, "/proc/%d/cwd/%s", pid, a);
			snprintf(out, n, "%s", realpath(full, real) ? real : a);
			return;
		}
	}
	snprintf(path, sizeof path, "/proc/%d/exe", pid);
	ssize_t r = readlink(path, out, n - 1);
	if (r > 0) { out[r] = 0; return; }
	/* Kernel threads and other users' programs: the command name. */
	snprintf(path, sizeof path, "/proc/%d/comm", pid);
	f = fopen(path, "r");
	out[0] = 0;
	if (f) { if (fgets(out, n, f)) out[strcspn(out, "\n")] = 0; fclose(f); }
}

static void snap_processes(List *list)
{
	DIR *d = opendir("/proc");
	struct dirent *e;
	char path[PATH_MAX];
	while (d && (e = readdir(d))) {
		int pid = atoi(e->d_name), ppid, threads;
		unsigned long long started;
		char state = pid > 0 ? read_stat(pid, &ppid, &threads, &started) : 0;
		if (!state || state == 'Z' || state == 'X') continue; /* gone, or exited and not yet reaped */
		PROCESSENTRY32 *pe = append(list, sizeof *pe);
		pe->th32ProcessID = pid;
		pe->th32ParentProcessID = ppid;
		pe->cntThreads = threads;
		pe->pcPriClassBase = 8;
		main_module(pid, path, sizeof path);
		snprintf(pe->szExeFile, sizeof pe->szExeFile, "%s", strrchr(path, '/') ? strrchr(path, '/') + 1 : path);
	}
	if (d) closedir(d);
}

static MODULEENTRY32 *module_of(List *list, int pid, const char *file)
{
	for (int i = 0; i < list->count; i++)
		if (!strcmp(((MODULEENTRY32 *)list->items)[i].szExePath, file)) return (MODULEENTRY32 *)list->items + i;
	MODULEENTRY32 *me = append(list, sizeof *me);
	me->th32ModuleID = me->GlblcntUsage = me->ProccntUsage = 1;
	me->th32ProcessID = pid;
	snprintf(me->szExePath, sizeof me->szExePath, "%s", file);
	snprintf(me->szModule, sizeof me->szModule, "%s", strrchr(file, '/') ? strrchr(file, '/') + 1 : file);
	return me;
}

/* The main module first, then each other file mapped into the process, at its lowest address. */
static int snap_modules(List *list, int pid)
{
	char path[PATH_MAX], line[PATH_MAX + 128];
	unsigned long long start, end;
	snprintf(path, sizeof path, "/proc/%d", pid);
	if (access(path, F_OK)) return 0;
	main_module(pid, path, sizeof path);
	module_of(list, pid, path);
	snprintf(line, sizeof line, "/proc/%d/maps", pid);
	FILE *f = fopen(line, "r");
	while (f && fgets(line, sizeof line, f)) {
		char *file = strchr(line, '/');
		if (!file || sscanf(line, "%llx-%llx", &start, &end) != 2) continue;
		file[strcspn(file, "\n")] = 0;
		MODULEENTRY32 *me = module_of(list, pid, file);
		if (!me->hModule) me->hModule = (void *)(uintptr_t)start;
		me->modBaseAddr = me->hModule;
		me->modBaseSize = (int32_t)(end - (uintptr_t)me->hModule);
	}
	if (f) fclose(f);
	return 1;
}

int GetCurrentProcessId(void) { return getpid(); }

void *CreateToolhelp32Snapshot(uint32_t flags, uint32_t pid)
{
	Handle *h = calloc(1, sizeof *h);
	if (flags & TH32CS_SNAPPROCESS) snap_processes(&h->processes);
	if ((flags & TH32CS_SNAPMODULE) && !snap_modules(&h->modules, pid ? (int)pid : getpid())) {
		free(h);
		errno = ERROR_INVALID_PARAMETER;
		return (void *)-1;
	}
	return add_handle(h);
}

static int walk(void *snapshot, int first, int processes, int32_t *entry)
{
	Handle *h = find_handle(snapshot, 0);
	if (!h) return fail(ERROR_INVALID_HANDLE, 0);
	List *list = processes ? &h->processes : &h->modules;
	if (entry[0] < (int32_t)(processes ? sizeof(PROCESSENTRY32) : sizeof(MODULEENTRY32)))
		return fail(ERROR_BAD_LENGTH, 0);
	if (first) list->next = 0;
	if (list->next >= list->count) return fail(ERROR_NO_MORE_FILES, 0);
	int32_t size = entry[0];
	memcpy(entry, list->items + list->next++ * list->size, list->size);
	entry[0] = size;
	return 1;
}

int Process32First(void *h, PROCESSENTRY32 *pe) { return walk(h, 1, 1, &pe->dwSize); }
int Process32Next(void *h, PROCESSENTRY32 *pe) { return walk(h, 0, 1, &pe->dwSize); }
int Module32First(void *h, MODULEENTRY32 *me) { return walk(h, 1, 0, &me->dwSize); }
int Module32Next(void *h, MODULEENTRY32 *me) { return walk(h, 0, 0, &me->dwSize); }

void *OpenProcess(uint32_t access, int inherit, int pid)
{
	int ppid, threads;
	unsigned long long started;
	char state = read_stat(pid, &ppid, &threads, &started);
	if (!state || state == 'Z' || state == 'X') {
		errno = ERROR_INVALID_PARAMETER;
		return NULL;
	}
	Handle *h = calloc(1, sizeof *h);
	h->pid = pid;
	h->started = started;
	return add_handle(h);
}

static int exited(Handle *h)
{
	int ppid, threads;
	unsigned long long started;
	char state = read_stat(h->pid, &ppid, &threads, &started);
	return !state || state == 'Z' || state == 'X' || started != h->started;
}

/* Returns the index of the first opened process that has exited, polling until the timeout. */
int WaitForMultipleObjects(int count, void **objects, int all, int milliseconds)
{
	struct timespec tick = { 0, 10 * 1000000 };
	for (long waited = 0;; waited += 10) {
		for (int i = 0; i < count; i++) {
			if (!objects[i]) return fail(ERROR_INVALID_HANDLE, WAIT_FAILED);
			Handle *h = find_handle(objects[i], 0);
			if (h && h->pid && exited(h)) return i;
		}
		if (milliseconds != -1 && waited >= milliseconds) return WAIT_TIMEOUT;
		nanosleep(&tick, NULL);
	}
}

int CloseHandle(void *handle)
{
	Handle *h = find_handle(handle, 1);
	if (!h) return fail(ERROR_INVALID_HANDLE, 0);
	free(h->processes.items);
	free(h->modules.items);
	free(h);
	return 1;
}
