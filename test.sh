#!/usr/bin/env bash
# Builds every part and runs the tests under Mono and Xvfb (see README).
set -e
cd "$(dirname "$0")"
dotnet build GalmeLioConverter.slnx
cd tests/bin/Debug/net48
MONO_IOMAP=all xvfb-run -a mono xunit.console.exe Tests.dll "$@"
