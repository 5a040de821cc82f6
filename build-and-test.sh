#!/bin/bash
# Builds every part (and the native stand-ins under stubs/native), then runs the xunit tests under Mono and Xvfb.
set -e -o pipefail
cd "$(dirname "$0")"
sh stubs/native/build.sh
dotnet build PR48Recorder.slnx -nologo -v q
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
MONO_IOMAP=all xvfb-run -a -s "-screen 0 800x480x24" mono "$RUNNER" tests/bin/Debug/Tests.dll "$@" | tee /tmp/xunit-summary.txt
# The plain closing line: N passed, N failed.
awk '/Tests  Total:/ { gsub(",", ""); print "tests: " ($3 - $5 - $7 - $9) " passed, " ($5 + $7) " failed, " $9 " skipped" }' /tmp/xunit-summary.txt
