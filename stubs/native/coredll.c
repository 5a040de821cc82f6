/*
 * Stand-in for coredll.dll (Windows CE), for the entry points ControlsLib and PR20Lib reach at run time:
 * SendMessage, GetWindowLong, SetWindowLong (see monowin.h), SystemParametersInfo, GlobalMemoryStatus,
 * keybd_event, RegFlushKey, CreateFileW and DeviceIoControl. Built as libcoredll.so and bound by the
 * <dllmap> entries in ControlsLib.dll.config and PR20Lib.dll.config.
 */
#include <stdio.h>
#include <string.h>
#include <fcntl.h>
#include <unistd.h>
#include <errno.h>
#include <sys/sysinfo.h>
#include "monowin.h"

/* Handles and messages are 32-bit values in some declarations: only the low 32 bits count. */
intptr_t SendMessage(intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
	return mono_message((intptr_t)(uint32_t)hwnd, msg, (intptr_t)(int32_t)wparam, (intptr_t)(int32_t)lparam, 0);
}

intptr_t GetWindowLong(intptr_t hwnd, int32_t index)
{
	return get_window_long((intptr_t)(uint32_t)hwnd, index);
}

intptr_t SetWindowLong(intptr_t hwnd, int32_t index, intptr_t value)
{
	return set_window_long((intptr_t)(uint32_t)hwnd, index, value);
}

/* SPI_GETPLATFORMTYPE (0x101) names the CE board; this is not one, and like a system without the
 * parameter the call fails and leaves the buffer as it is. */
int32_t SystemParametersInfo(uint32_t action, uint32_t param, void *pv, uint32_t winini)
{
	(void)action; (void)param; (void)pv; (void)winini;
	return 0;
}

typedef struct {
	uint32_t dwLength, dwMemoryLoad, dwTotalPhys, dwAvailPhys, dwTotalPageFile, dwAvailPageFile,
		dwTotalVirtual, dwAvailVirtual;
} MEMORYSTATUS;

/* From /proc/meminfo (MemAvailable) or sysinfo(). The fields are 32-bit: when physical memory exceeds
 * 4 GB every byte count is scaled by the same factor, so the ratios callers compute stay true. */
void GlobalMemoryStatus(MEMORYSTATUS *ms)
{
	unsigned long long total = 0, avail = 0, swap = 0, swapfree = 0, v, scale = 1;
	char name[64];
	FILE *f = fopen("/proc/meminfo", "r");
	struct sysinfo si;
	if (!ms) return;
	if (f) {
		while (fscanf(f, "%63s %llu kB\n", name, &v) == 2) {
			if (!strcmp(name, "MemTotal:")) total = v * 1024;
			else if (!strcmp(name, "MemAvailable:")) avail = v * 1024;
			else if (!strcmp(name, "SwapTotal:")) swap = v * 1024;
			else if (!strcmp(name, "SwapFree:")) swapfree = v * 1024;
		}
		fclose(f);
	}
	if (!total && sysinfo(&si) == 0) {
		total = (unsigned long long)si.totalram * si.mem_unit;
		avail = (unsigned long long)si.freeram * si.mem_unit;
		swap = (unsigned long long)si.totalswap * si.mem_unit;
		swapfree = (unsigned long long)si.freeswap * si.mem_unit;
	}
	while ((total + swap) / scale > 0xFFFFFFFFull) scale *= 2;
	ms->dwLength = sizeof(MEMORYSTATUS);
	ms->dwMemoryLoad = total ? (uint32_t)(100 - avail * 100 / total) : 0;
	ms->dwTotalPhys = (uint32_t)(total / scale);
	ms->dwAvailPhys = (uint32_t)(avail / scale);
	ms->dwTotalPageFile = (uint32_t)((total + swap) / scale);
	ms->dwAvailPageFile = (uint32_t)((avail + swapfree) / scale);
	ms->dwTotalVirtual = 0x7FFE0000u;
	ms->dwAvailVirtual = 0x7FFE0000u;
}

/* The key goes, like the keys Windows takes from its input queue, to the window that has the focus:
 * WM_KEYDOWN then WM_KEYUP are posted to the control focused in Mono's WinForms (XplatUI.GetFocus).
 * A key-down is sent as a whole keystroke because callers send the key-down only; a key-up alone is
 * then already done. */
void keybd_event(uint8_t vk, uint8_t scan, int32_t flags, int32_t extra)
{
	void *method = xplatui_method("GetFocus", 0), *exc = NULL, *res;
	mono_invoke_fn invoke = (mono_invoke_fn)dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
	mono_unbox_fn unbox = (mono_unbox_fn)dlsym(RTLD_DEFAULT, "mono_object_unbox");
	intptr_t focus;
	(void)extra;
	if ((flags & 2) || !method || !invoke || !unbox) return;
	res = invoke(method, NULL, NULL, &exc);
	focus = res && !exc ? *(intptr_t *)unbox(res) : 0;
	if (!focus) return;
	mono_message(focus, 0x0100, vk, 1 | (scan << 16), 1);
	mono_message(focus, 0x0101, vk, 1 | (scan << 16) | (3u << 30), 1);
}

/* Mono keeps its registry in files it writes itself; there is nothing to flush here. */
int32_t RegFlushKey(uint32_t hkey)
{
	(void)hkey;
	return 0;
}

/* Opens the file or device by its Linux path (backslashes become '/'); INVALID_HANDLE_VALUE (-1) when
 * there is none, as for the CE device "NDS0:". */
intptr_t CreateFileW(const uint16_t *name16, uint32_t access, uint32_t share, void *security,
	uint32_t disposition, uint32_t attributes, void *template_file)
{
	char path[4096];
	size_t o = 0;
	int flags, fd;
	(void)share; (void)security; (void)attributes; (void)template_file;
	if (!name16) return -1;
	for (; *name16 && o + 4 < sizeof(path); name16++) {
		uint32_t c = *name16 == '\\' ? '/' : *name16;
		if (c < 0x80) path[o++] = c;
		else if (c < 0x800) { path[o++] = 0xC0 | (c >> 6); path[o++] = 0x80 | (c & 0x3F); }
		else { path[o++] = 0xE0 | (c >> 12); path[o++] = 0x80 | ((c >> 6) & 0x3F); path[o++] = 0x80 | (c & 0x3F); }
	}
	path[o] = 0;
	flags = (access & 0x40000000u) ? ((access & 0x80000000u) ? O_RDWR : O_WRONLY) : O_RDONLY;
	switch (disposition) {
	case 1: flags |= O_CREAT | O_EXCL; break;	/* CREATE_NEW */
	case 2: flags |= O_CREAT | O_TRUNC; break;	/* CREATE_ALWAYS */
	case 4: flags |= O_CREAT; break;		/* OPEN_ALWAYS */
	case 5: flags |= O_TRUNC; break;		/* TRUNCATE_EXISTING */
	}
	fd = open(path, flags, 0666);
	return fd < 0 ? -1 : fd;
}

/* No Linux device takes the CE control codes (IOCTL_NDIS_REBIND_ADAPTER): the call fails. */
int32_t DeviceIoControl(intptr_t handle, uint32_t code, void *in, uint32_t in_size, void *out,
	uint32_t out_size, uint32_t *returned, void *overlapped)
{
	(void)handle; (void)code; (void)in; (void)in_size; (void)out; (void)out_size; (void)overlapped;
	if (returned) *returned = 0;
	errno = handle == -1 ? EBADF : ENOTTY;
	return 0;
}
