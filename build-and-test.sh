#!/bin/bash
# Builds every part (and the native stand-ins under stubs/native), then runs the xunit tests under Mono and Xvfb.
set -e -o pipefail
cd "$(dirname "$0")"
sh stubs/native/build.sh
dotnet build PR48Recorder.slnx -nologo -v q
# The runner's folder is Application.StartupPath, where the tests' projects go: each checkout runs its own copy.
mkdir -p tests/bin/runner
cp -r "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/." tests/bin/runner/
MONO_IOMAP=all xvfb-run -a -s "-screen 0 800x480x24" mono tests/bin/runner/xunit.console.exe tests/bin/Debug/Tests.dll "$@" | tee tests/bin/xunit-summary.txt
# The plain closing line: N passed, N failed.
awk '/Tests  Total:/ { gsub(",", ""); print "tests: " ($3 - $5 - $7 - $9) " passed, " ($5 + $7) " failed, " $9 " skipped" }' tests/bin/xunit-summary.txt
