/*
 * Shared by the coredll.dll and user32.dll stand-ins (coredll.c, user32.c): window messages and
 * window longs for the windows of Mono's WinForms.
 *
 * Under Mono a window handle (Control.Handle) belongs to Mono's own WinForms driver, not to a Windows
 * window manager. SendMessage and PostMessage therefore hand the message to that driver, through the
 * Mono runtime's embedding API (exported by the mono executable): System.Windows.Forms.XplatUI.SendMessage
 * calls the control's WndProc at once and returns its result, XplatUI.PostMessage queues the message for
 * the control's message loop. Messages Mono's controls do not handle give 0, as an unhandled message does.
 * GetWindowLong/SetWindowLong keep the values per window and index: Mono's windows have no Windows styles
 * or window procedures to change, so a value set is only read back (SetWindowLong returns the previous one,
 * 0 at first), as on Windows when the change has no effect. They are defined here, so each library that
 * includes this file exports its own GetWindowLong and SetWindowLong.
 */
#include <stdint.h>
#include <stdlib.h>
#include <dlfcn.h>

typedef void *(*mono_fn_p)(void);
typedef void *(*mono_image_loaded_fn)(const char *);
typedef void *(*mono_class_from_name_fn)(void *, const char *, const char *);
typedef void *(*mono_method_fn)(void *, const char *, int);
typedef void *(*mono_invoke_fn)(void *, void *, void **, void **);
typedef void *(*mono_unbox_fn)(void *);

/* The static method System.Windows.Forms.XplatUI.<name> with argc parameters, or NULL. */
static void *xplatui_method(const char *name, int argc)
{
	mono_image_loaded_fn image_loaded = (mono_image_loaded_fn)dlsym(RTLD_DEFAULT, "mono_image_loaded");
	mono_class_from_name_fn class_from_name = (mono_class_from_name_fn)dlsym(RTLD_DEFAULT, "mono_class_from_name");
	mono_method_fn method_from_name = (mono_method_fn)dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
	void *image, *klass;
	if (!image_loaded || !class_from_name || !method_from_name) return NULL;
	image = image_loaded("System.Windows.Forms");
	if (!image) return NULL;
	klass = class_from_name(image, "System.Windows.Forms", "XplatUI");
	return klass ? method_from_name(klass, name, argc) : NULL;
}

/* XplatUI.SendMessage (post = 0) or XplatUI.PostMessage (post = 1); returns the result (or 0). */
static intptr_t mono_message(intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam, int post)
{
	mono_invoke_fn invoke = (mono_invoke_fn)dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
	mono_unbox_fn unbox = (mono_unbox_fn)dlsym(RTLD_DEFAULT, "mono_object_unbox");
	void *method = xplatui_method(post ? "PostMessage" : "SendMessage", 4);
	int32_t m = (int32_t)msg;
	void *args[4], *exc = NULL, *res;
	if (!invoke || !unbox || !method) return 0;
	args[0] = &hwnd; args[1] = &m; args[2] = &wparam; args[3] = &lparam;
	res = invoke(method, NULL, args, &exc);
	if (exc || !res) return 0;
	return post ? *(uint8_t *)unbox(res) : *(intptr_t *)unbox(res);
}

typedef struct { intptr_t hwnd; int32_t index; intptr_t value; } WindowLong;
static WindowLong *window_longs;
static int window_long_count;

/* Handles are 32-bit values in some declarations: only the low 32 bits count. */
intptr_t GetWindowLong(intptr_t hwnd, int32_t index)
{
	int i;
	hwnd = (intptr_t)(uint32_t)hwnd;
	for (i = 0; i < window_long_count; i++)
		if (window_longs[i].hwnd == hwnd && window_longs[i].index == index) return window_longs[i].value;
	return 0;
}

intptr_t SetWindowLong(intptr_t hwnd, int32_t index, intptr_t value)
{
	int i;
	intptr_t old;
	hwnd = (intptr_t)(uint32_t)hwnd;
	for (i = 0; i < window_long_count; i++)
		if (window_longs[i].hwnd == hwnd && window_longs[i].index == index) {
			old = window_longs[i].value;
			window_longs[i].value = value;
			return old;
		}
	window_longs = realloc(window_longs, (window_long_count + 1) * sizeof(WindowLong));
	window_longs[window_long_count].hwnd = hwnd;
	window_longs[window_long_count].index = index;
	window_longs[window_long_count++].value = value;
	return 0;
}
