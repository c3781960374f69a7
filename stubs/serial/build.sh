#!/usr/bin/env bash
# Builds the pty shim beside this script with the machine's gcc, when it is missing or older than its source.
set -eu
here="$(cd "$(dirname "$0")" && pwd)"
if [ ! -f "$here/ptyshim.so" ] || [ "$here/ptyshim.c" -nt "$here/ptyshim.so" ]; then
    gcc -shared -fPIC -O2 -o "$here/ptyshim.so" "$here/ptyshim.c" -ldl
fi
echo "$here/ptyshim.so"
