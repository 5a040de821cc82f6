/*
 * Stand-in for user32.dll (desktop Windows), for the entry points ControlsLib reaches at run time:
 * GetWindowLong and SetWindowLong (BcTransparent; defined in monowin.h) and PostMessage
 * (DataStore.WinMsgAPI off Windows CE); see monowin.h for how they work under Mono. Built as libuser32.so
 * and bound by the <dllmap> entries in ControlsLib.dll.config.
 */
#include "monowin.h"

/* Handles and messages are 32-bit values in some declarations: only the low 32 bits count. */
intptr_t PostMessage(intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
	return mono_message((intptr_t)(uint32_t)hwnd, msg, (intptr_t)(int32_t)wparam, (intptr_t)(int32_t)lparam, 1);
}
