#!/usr/bin/env bash
# Builds everything and runs every test under Mono with a virtual display.
set -eu
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
xvfb-run -a dotnet test MonoblockX.sln "$@"
