/*
 * Stand-in for the parts of the Windows user32 and shell32 libraries that LaUnch calls, for
 * running under Mono on X. Built as libwinapi.so beside LaUnch.exe, to which LaUnch.exe.config
 * maps user32.dll and shell32.dll in any case. Hotkeys and window activation are only accepted,
 * the foreground lock timeout is kept as a value; icons are libgdiplus bitmaps, which is what an
 * HICON is under Mono.
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include <sys/stat.h>
#include <sys/syscall.h>

typedef void *HWND;
typedef void *GpBitmap;

/* libgdiplus */
extern int GdipCreateBitmapFromFile(const uint16_t *filename, GpBitmap *bitmap);
extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, GpBitmap *bitmap);
extern int GdipDisposeImage(GpBitmap image);
#define PixelFormat32bppARGB 0x26200A

/* user32: hotkeys and the foreground window */

static HWND active_window;

int RegisterHotKey(HWND hwnd, int id, int modifiers, int vk) { return 1; }
int UnregisterHotKey(HWND hwnd, int id) { return 1; }

HWND SetForegroundWindow(HWND hwnd)
{
	HWND prev = active_window;
	active_window = hwnd;
	return prev;
}

HWND SetActiveWindow(HWND hwnd) { return SetForegroundWindow(hwnd); }
HWND GetForegroundWindow(void) { return active_window; }
HWND GetActiveWindow(void) { return active_window; }

/* The system-wide foreground lock timeout, 200000 ms until a program sets it. */
static uint32_t foreground_lock_timeout = 200000;

/* SPI_GETFOREGROUNDLOCKTIMEOUT writes the timeout where value points; SPI_SETFOREGROUNDLOCKTIMEOUT
 * takes the timeout as value itself. */
int SystemParametersInfo(uint32_t action, uint32_t param, void *value, uint32_t winini)
{
	if (action == 0x2000) {
		if (value == NULL)
			return 0;
		*(uint32_t *)value = foreground_lock_timeout;
	} else if (action == 0x2001) {
		foreground_lock_timeout = (uint32_t)(uintptr_t)value;
	}
	return 1;
}

uint32_t GetWindowThreadProcessId(HWND hwnd, uint32_t process_id) { return (uint32_t)syscall(SYS_gettid); }
int AttachThreadInput(uint32_t attach, uint32_t attach_to, int do_attach) { return 1; }

/* icons */

static int is_ico(const char *path)
{
	size_t n = strlen(path);
	struct stat st;
	return n > 4 && strcasecmp(path + n - 4, ".ico") == 0 && stat(path, &st) == 0 && S_ISREG(st.st_mode);
}

/* Reads an image file through libgdiplus, which takes the name in UTF-16. */
static GpBitmap load_image(const char *path)
{
	size_t n = strlen(path);
	uint16_t *wide = calloc(n + 1, sizeof(uint16_t));
	size_t i = 0, j = 0;
	GpBitmap bitmap = NULL;

	while (i < n) {
		unsigned char c = (unsigned char)path[i];
		uint32_t cp;
		int len = c < 0x80 ? 1 : c < 0xE0 ? 2 : c < 0xF0 ? 3 : 4;
		cp = len == 1 ? c : c & (0x3F >> (len - 1));
		for (int k = 1; k < len && i + k < n; ++k)
			cp = (cp << 6) | (path[i + k] & 0x3F);
		i += len;
		if (cp >= 0x10000) {
			cp -= 0x10000;
			wide[j++] = 0xD800 | (cp >> 10);
			wide[j++] = 0xDC00 | (cp & 0x3FF);
		} else {
			wide[j++] = cp;
		}
	}
	wide[j] = 0;
	if (GdipCreateBitmapFromFile(wide, &bitmap) != 0)
		bitmap = NULL;
	free(wide);
	return bitmap;
}

/* An .ico file holds one icon, its image; any other file holds none. */
uint32_t ExtractIconEx(const char *file, int index, void **large, void **small, uint32_t count)
{
	if (!is_ico(file))
		return 0;
	if (index == -1 && count == 0)
		return 1;
	if (index != 0 || count == 0)
		return 0;
	if (large)
		large[0] = load_image(file);
	if (small)
		small[0] = load_image(file);
	return 1;
}

int DestroyIcon(void *icon)
{
	if (icon == NULL)
		return 0;
	return GdipDisposeImage(icon) == 0;
}

/* An .ico file's own image, a blank 32x32 icon for any other file or folder. */
void *ExtractAssociatedIcon(void *instance, const char *path, int *index)
{
	struct stat st;
	GpBitmap bitmap = NULL;

	if (stat(path, &st) != 0)
		return NULL;
	if (is_ico(path))
		bitmap = load_image(path);
	if (bitmap == NULL && GdipCreateBitmapFromScan0(32, 32, 0, PixelFormat32bppARGB, NULL, &bitmap) != 0)
		bitmap = NULL;
	return bitmap;
}

/* shell32: the program that opens a file */

static int find_on_path(const char *name, char *result)
{
	const char *path = getenv("PATH");
	char buf[4096];

	while (path && *path) {
		size_t len = strcspn(path, ":");
		if (len > 0 && len + strlen(name) + 2 <= sizeof(buf)) {
			memcpy(buf, path, len);
			buf[len] = '/';
			strcpy(buf + len + 1, name);
			if (access(buf, X_OK) == 0) {
				strcpy(result, buf);
				return 1;
			}
		}
		path += len;
		if (*path == ':')
			++path;
	}
	return 0;
}

/*
 * Returns above 32 with the program in result: the file itself when it is executable, the
 * explorer for a folder, xdg-open for another file. 2 for a missing file, 31 when nothing opens it.
 */
int64_t FindExecutable(const char *file, const char *directory, char *result)
{
	char full[4096];
	struct stat st;

	if (directory && *directory && file[0] != '/')
		snprintf(full, sizeof(full), "%s/%s", directory, file);
	else
		snprintf(full, sizeof(full), "%s", file);
	result[0] = '\0';
	if (stat(full, &st) != 0)
		return 2;
	if (S_ISDIR(st.st_mode))
		return find_on_path("explorer.exe", result) ? 42 : 31;
	if (access(full, X_OK) == 0) {
		strcpy(result, full);
		return 42;
	}
	return find_on_path("xdg-open", result) ? 42 : 31;
}
