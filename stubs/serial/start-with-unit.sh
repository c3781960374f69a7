#!/usr/bin/env bash
# Starts MonoblockX against the supply stand-in on a serial line. It builds the pty shim (ptyshim.c) if
# needed, makes a socat pair whose one end is linked as a /dev/ttyUSB port (so the program lists it) and
# whose other end the stand-in serves, then starts MonoblockX with -F <config> -p <that port>.
# Needs root (the link lives in /dev), socat, gcc and mono; builds the solution first when it is not built.
#   stubs/serial/start-with-unit.sh [more MonoblockX flags, such as -c]
#   PORT=/dev/ttyUSB1 CONFIG=config/Monoblock.shv FIRMWARE=2.1 stubs/serial/start-with-unit.sh
set -eu
root="$(cd "$(dirname "$0")/../.." && pwd)"
port="${PORT:-/dev/ttyUSB0}"
config="${CONFIG:-config/Monoblock.xml}"
far="/tmp/supply-$(basename "$port")"
out="$root/MonoblockX/bin/Debug/net48"
standin="$root/stubs/SupplyStandIn/bin/Debug/net48/SupplyStandIn.exe"

[ -f "$out/MonoblockX.exe" ] && [ -f "$standin" ] || dotnet build "$root/MonoblockX.sln"
shim="$("$root/stubs/serial/build.sh")"

socat "pty,raw,echo=0,link=$port" "pty,raw,echo=0,link=$far" &
socat_pid=$!
for _ in $(seq 50); do [ -e "$port" ] && [ -e "$far" ] && break; sleep 0.1; done
cd "$out"
mono "$standin" "$config" --serial "$far" --firmware "${FIRMWARE:-1.0}" > "$far.log" 2>&1 &
standin_pid=$!
trap 'kill $standin_pid $socat_pid 2>/dev/null || true' EXIT
echo "supply stand-in on $port (its log: $far.log)"
LD_PRELOAD="$shim" MONO_IOMAP=all mono MonoblockX.exe -F "$config" -p "$port" "$@"
