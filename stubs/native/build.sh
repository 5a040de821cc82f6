#!/bin/sh
# Builds the native stand-ins (one lib<name>.so per Windows DLL, see each .c file) into stubs/native/bin/.
# The .config files beside them bind the DLL names to these libraries (Mono <dllmap>); the projects copy
# both next to their assemblies. Safe to run again; exits non-zero when a library does not build.
set -e
cd "$(dirname "$0")"
mkdir -p bin
CC="${CC:-gcc}"
CFLAGS="-shared -fPIC -O2 -Wall"
$CC $CFLAGS -o bin/libkernel32.so kernel32.c
$CC $CFLAGS -o bin/libcoredll.so coredll.c -ldl
$CC $CFLAGS -o bin/libuser32.so user32.c -ldl
$CC $CFLAGS -o bin/libNativeTool.so NativeTool.c -L/usr/lib -lgdiplus
