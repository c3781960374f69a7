#!/usr/bin/env bash
# Builds everything and runs every test under Mono with a virtual display. The serial tests link
# /dev/ttyUSBn ports with socat (so run as root) and need the pty shim in the test process.
set -eu
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
export LD_PRELOAD="$(stubs/serial/build.sh)"
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test MonoblockX.sln "$@"
