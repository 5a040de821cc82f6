/*
 * Stand-in for coredll.dll (Windows CE), for the entry points ControlsLib and PR20Lib reach at run time:
 * SendMessage, GetWindowLong and SetWindowLong (these two defined in monowin.h), SystemParametersInfo,
 * GlobalMemoryStatus, keybd_event, RegFlushKey, CreateFileW and DeviceIoControl. Built as libcoredll.so
 * and bound by the <dllmap> entries in ControlsLib.dll.config and PR20Lib.dll.config.
 */
#include <stdio.h>
#include <string.h>
#include <errno.h>
#include "monowin.h"

/* Handles and messages are 32-bit values in some declarations: only the low 32 bits count. */
intptr_t SendMessage(intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
	return mono_message((intptr_t)(uint32_t)hwnd, msg, (intptr_t)(int32_t)wparam, (intptr_t)(int32_t)lparam, 0);
}

/* SPI_GETPLATFORMTYPE (0x101) names the CE board; this is not one, and like a system without the
 * parameter the call fails and leaves the buffer as it is. */
int32_t SystemParametersInfo(uint32_t action, uint32_t param, void *pv, uint32_t winini)
{
	(void)action; (void)param; (void)pv; (void)winini;
	return 0;
}

/* The leading fields of MEMORYSTATUS; the caller (BitmapCtrl) reads dwTotalPhys and dwAvailPhys only. */
typedef struct { uint32_t dwLength, dwMemoryLoad, dwTotalPhys, dwAvailPhys; } MEMORYSTATUS;

/* MemTotal and MemAvailable from /proc/meminfo. The fields are 32-bit: when physical memory exceeds
 * 4 GB both are scaled by the same factor, so the ratio the caller computes stays true. */
void GlobalMemoryStatus(MEMORYSTATUS *ms)
{
	unsigned long long total = 0, avail = 0, v, scale = 1;
	char name[64];
	FILE *f = fopen("/proc/meminfo", "r");
	if (!ms) return;
	if (f) {
		while (fscanf(f, "%63s %llu kB\n", name, &v) == 2) {
			if (!strcmp(name, "MemTotal:")) total = v * 1024;
			else if (!strcmp(name, "MemAvailable:")) avail = v * 1024;
		}
		fclose(f);
	}
	while (total / scale > 0xFFFFFFFFull) scale *= 2;
	ms->dwTotalPhys = (uint32_t)(total / scale);
	ms->dwAvailPhys = (uint32_t)(avail / scale);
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

/* The only file opened is the CE network device "NDS0:", which Linux does not have:
 * INVALID_HANDLE_VALUE (-1). */
intptr_t CreateFileW(const uint16_t *name16, uint32_t access, uint32_t share, void *security,
	uint32_t disposition, uint32_t attributes, void *template_file)
{
	(void)name16; (void)access; (void)share; (void)security; (void)disposition; (void)attributes; (void)template_file;
	return -1;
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
