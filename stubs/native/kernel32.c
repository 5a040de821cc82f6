/*
 * Stand-in for kernel32.dll (Windows): the INI-file function GetPrivateProfileString that PR48Recorder
 * calls (MainForm.cs, MainForm.Commands.cs, Win32CommonGlobal/IniFileControl.cs and 002's SetupClass.cs; the
 * WritePrivateProfileString they also declare is never called). Built as libkernel32.so and bound by the
 * <dllmap> in PR48Recorder.exe.config.
 *
 * Like kernel32, it exports the W name; Mono tries the exact name first and then adds the suffix that
 * matches the declaration's CharSet, so the CharSet.Unicode calls reach GetPrivateProfileStringW
 * (UTF-16 strings, 2-byte units). The INI file is read for real: sections and keys match without regard
 * to case, values are trimmed and lose one pair of enclosing quotes, files in UTF-16 (BOM) or UTF-8 are
 * read. Backslashes in the path become '/', and each path part is matched without regard to case when
 * the exact spelling does not exist (as MONO_IOMAP=all does for managed code).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <wchar.h>
#include <wctype.h>
#include <dirent.h>
#include <strings.h>
#include <unistd.h>

typedef struct { wchar_t **lines; int n; } IniText;

static wchar_t *from16(const uint16_t *s)
{
	size_t n = 0, i, o = 0;
	wchar_t *w;
	if (!s) return NULL;
	while (s[n]) n++;
	w = malloc((n + 1) * sizeof(wchar_t));
	for (i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		w[o++] = (wchar_t)c;
	}
	w[o] = 0;
	return w;
}

/* UTF-8 (invalid bytes taken as Latin-1) to wchar_t; len bytes. */
static wchar_t *from8(const unsigned char *s, size_t len)
{
	wchar_t *w = malloc((len + 1) * sizeof(wchar_t));
	size_t i = 0, o = 0;
	while (i < len) {
		unsigned c = s[i], k = 0, v = 0;
		if (c < 0x80) { w[o++] = c; i++; continue; }
		if ((c & 0xE0) == 0xC0) { k = 1; v = c & 0x1F; }
		else if ((c & 0xF0) == 0xE0) { k = 2; v = c & 0x0F; }
		else if ((c & 0xF8) == 0xF0) { k = 3; v = c & 0x07; }
		if (k) {
			unsigned j, ok = 1;
			for (j = 1; j <= k; j++) {
				if (i + j >= len || (s[i + j] & 0xC0) != 0x80) { ok = 0; break; }
				v = (v << 6) | (s[i + j] & 0x3F);
			}
			if (ok) { w[o++] = v; i += k + 1; continue; }
		}
		w[o++] = c; i++;
	}
	w[o] = 0;
	return w;
}

static size_t put8(const wchar_t *w, char *out)
{
	size_t o = 0;
	for (; *w; w++) {
		uint32_t c = (uint32_t)*w;
		if (c < 0x80) { if (out) out[o] = c; o++; }
		else if (c < 0x800) { if (out) { out[o] = 0xC0 | (c >> 6); out[o + 1] = 0x80 | (c & 0x3F); } o += 2; }
		else if (c < 0x10000) { if (out) { out[o] = 0xE0 | (c >> 12); out[o + 1] = 0x80 | ((c >> 6) & 0x3F); out[o + 2] = 0x80 | (c & 0x3F); } o += 3; }
		else { if (out) { out[o] = 0xF0 | (c >> 18); out[o + 1] = 0x80 | ((c >> 12) & 0x3F); out[o + 2] = 0x80 | ((c >> 6) & 0x3F); out[o + 3] = 0x80 | (c & 0x3F); } o += 4; }
	}
	return o;
}

static char *to8(const wchar_t *w)
{
	size_t n = put8(w, NULL);
	char *s = malloc(n + 1);
	put8(w, s);
	s[n] = 0;
	return s;
}

/* Windows path (backslashes, any case) to an existing Linux path where one matches. */
static char *unix_path(const wchar_t *wpath)
{
	char *p = to8(wpath), *out, *part, *save = NULL;
	size_t i;
	for (i = 0; p[i]; i++) if (p[i] == '\\') p[i] = '/';
	if (access(p, F_OK) == 0) return p;
	out = calloc(strlen(p) + 3, 1);
	strcpy(out, p[0] == '/' ? "/" : "");
	for (part = strtok_r(p, "/", &save); part; part = strtok_r(NULL, "/", &save)) {
		size_t base = strlen(out);
		DIR *d = opendir(base ? out : ".");
		struct dirent *e;
		const char *use = part;
		if (d) {
			while ((e = readdir(d)) != NULL)
				if (strcmp(e->d_name, part) == 0) { use = part; break; }
				else if (strcasecmp(e->d_name, part) == 0) use = e->d_name;
		}
		if (base && out[base - 1] != '/') strcat(out, "/");
		strcat(out, use);
		if (d) closedir(d);
	}
	free(p);
	return out;
}

static void ini_free(IniText *t)
{
	int i;
	for (i = 0; i < t->n; i++) free(t->lines[i]);
	free(t->lines);
}

static int ini_load(const char *path, IniText *t)
{
	FILE *f = fopen(path, "rb");
	unsigned char *buf;
	long len;
	wchar_t *text, *p, *nl;
	memset(t, 0, sizeof(*t));
	if (!f) return 0;
	fseek(f, 0, SEEK_END);
	len = ftell(f);
	fseek(f, 0, SEEK_SET);
	buf = malloc(len + 2);
	len = (long)fread(buf, 1, len, f);
	fclose(f);
	buf[len] = buf[len + 1] = 0;
	if (len >= 2 && buf[0] == 0xFF && buf[1] == 0xFE) {
		uint16_t *u = malloc(len + 2);
		long k;
		for (k = 0; k < (len - 2) / 2; k++) u[k] = buf[2 + 2 * k] | (buf[3 + 2 * k] << 8);
		u[k] = 0;
		text = from16(u);
		free(u);
	} else if (len >= 3 && buf[0] == 0xEF && buf[1] == 0xBB && buf[2] == 0xBF)
		text = from8(buf + 3, len - 3);
	else
		text = from8(buf, len);
	free(buf);
	for (p = text; ; p = nl + 1) {
		size_t l;
		nl = wcschr(p, L'\n');
		l = nl ? (size_t)(nl - p) : wcslen(p);
		if (!nl && l == 0) break;
		if (l && p[l - 1] == L'\r') l--;
		t->lines = realloc(t->lines, (t->n + 1) * sizeof(wchar_t *));
		t->lines[t->n] = malloc((l + 1) * sizeof(wchar_t));
		wmemcpy(t->lines[t->n], p, l);
		t->lines[t->n++][l] = 0;
		if (!nl) break;
	}
	free(text);
	return 1;
}

/* Trimmed copy of [s, s+n). */
static wchar_t *trimmed(const wchar_t *s, size_t n)
{
	wchar_t *r;
	while (n && iswspace(*s)) { s++; n--; }
	while (n && iswspace(s[n - 1])) n--;
	r = malloc((n + 1) * sizeof(wchar_t));
	wmemcpy(r, s, n);
	r[n] = 0;
	return r;
}

/* Section name when the line is "[name]", else NULL. */
static wchar_t *section_of(const wchar_t *line)
{
	const wchar_t *s = line, *e;
	while (iswspace(*s)) s++;
	if (*s != L'[') return NULL;
	e = wcschr(s, L']');
	if (!e) return NULL;
	return trimmed(s + 1, e - s - 1);
}

/* Key of a "key=value" line (NULL for blank and ';' comment lines); *val gets the value start. */
static wchar_t *key_of(const wchar_t *line, const wchar_t **val)
{
	const wchar_t *s = line, *eq = wcschr(line, L'=');
	while (iswspace(*s)) s++;
	if (!*s || *s == L';') return NULL;
	*val = eq ? eq + 1 : NULL;
	return trimmed(s, eq ? (size_t)(eq - s) : wcslen(s));
}

/* Index of the header line of section app (-1 if none); *end gets the next header or n. */
static int find_section(IniText *t, const wchar_t *app, int *end)
{
	int i, start = -1;
	for (i = 0; i < t->n; i++) {
		wchar_t *sec = section_of(t->lines[i]);
		if (sec) {
			if (start >= 0) { free(sec); break; }
			if (wcscasecmp(sec, app) == 0) start = i;
			free(sec);
		}
	}
	*end = i;
	return start;
}

static int find_key(IniText *t, int start, int end, const wchar_t *key, const wchar_t **val)
{
	int i;
	for (i = start + 1; i < end; i++) {
		wchar_t *k = key_of(t->lines[i], val);
		int hit = k && wcscasecmp(k, key) == 0;
		free(k);
		if (hit) return i;
	}
	return -1;
}

/* Copies src into ret (size units incl. the terminator) as UTF-16; returns the units written. */
static size_t put16(const wchar_t *src, uint16_t *ret, size_t size)
{
	size_t o = 0;
	for (; *src && o + 1 < size; src++) {
		uint32_t c = (uint32_t)*src;
		if (c >= 0x10000) {
			if (o + 2 >= size) break;
			ret[o++] = 0xD800 + ((c - 0x10000) >> 10);
			ret[o++] = 0xDC00 + ((c - 0x10000) & 0x3FF);
		} else ret[o++] = c;
	}
	ret[o] = 0;
	return o;
}

uint32_t GetPrivateProfileStringW(const uint16_t *app16, const uint16_t *key16, const uint16_t *def16,
	uint16_t *ret, uint32_t size, const uint16_t *file16)
{
	wchar_t *app = from16(app16), *key = from16(key16), *def = from16(def16), *file = from16(file16), *value = NULL;
	char *path;
	const wchar_t *val = NULL;
	IniText t;
	int end, start, line;
	uint32_t n;
	if (!ret || size == 0 || !file) { free(app); free(key); free(def); free(file); return 0; }
	path = unix_path(file);
	ini_load(path, &t);
	start = find_section(&t, app, &end);
	line = start < 0 ? -1 : find_key(&t, start, end, key, &val);
	if (line >= 0 && val) {
		size_t l;
		value = trimmed(val, wcslen(val));
		l = wcslen(value);
		if (l >= 2 && (value[0] == L'"' || value[0] == L'\'') && value[l - 1] == value[0]) {
			wmemmove(value, value + 1, l - 2);
			value[l - 2] = 0;
		}
	} else if (line >= 0)
		value = wcsdup(L"");
	else {
		/* The default loses its trailing blanks, as on Windows. */
		size_t l = def ? wcslen(def) : 0;
		value = malloc((l + 1) * sizeof(wchar_t));
		if (l) wmemcpy(value, def, l);
		while (l && iswspace(value[l - 1])) l--;
		value[l] = 0;
	}
	n = (uint32_t)put16(value, ret, size);
	ini_free(&t);
	free(path); free(app); free(key); free(def); free(file); free(value);
	return n;
}
