#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono on a virtual X display.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
out=$(mktemp)
set +e
timeout 1800 xvfb-run -a -s "-ac -screen 0 1280x1024x24" mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -parallel none "$@" | tee "$out"
code=${PIPESTATUS[0]}
set -e
total=$(sed -n 's/.*Total: \([0-9]*\), Errors: [0-9]*, Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3/p' "$out" | tail -1)
read -r t f s <<< "${total:-0 1 0}"
echo "$((t - f - s)) passed, $f failed, $s skipped"
exit "$code"
