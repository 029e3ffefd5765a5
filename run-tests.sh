#!/bin/sh
# Builds the add-in, the stand-ins and the tests, then runs the tests under Mono (under Xvfb where
# it is installed, whatever DISPLAY says). Ends with a line "P passed, F failed"; exits non-zero when
# a test failed.
set -e
cd "$(dirname "$0")"
dotnet build stubs/WebServices/WebServices.csproj -nologo -v q
dotnet build tests/Tests.csproj -nologo -v q
export MONO_IOMAP=all
# the add-in keeps its licence, maps and data-table files under the application data folder
export XDG_CONFIG_HOME="$(mktemp -d)"
RUNNER="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
run() { if command -v xvfb-run >/dev/null 2>&1; then xvfb-run -a -s "-screen 0 1600x1000x24" "$@"; else "$@"; fi; }
set +e
LOG=$(mktemp)
run mono "$RUNNER" tests/bin/Debug/net48/Tests.dll -noappdomain -parallel none > "$LOG" 2>&1
status=$?
cat "$LOG"
set -e
line=$(grep -E "^=== TEST EXECUTION SUMMARY|Total: [0-9]+" "$LOG" | tail -1)
total=$(echo "$line" | sed -n 's/.*Total: \([0-9]*\).*/\1/p')
failed=$(echo "$line" | sed -n 's/.*Failed: \([0-9]*\).*/\1/p')
errors=$(echo "$line" | sed -n 's/.*Errors: \([0-9]*\).*/\1/p')
total=${total:-0}; failed=${failed:-0}; errors=${errors:-0}
echo "$((total - failed)) passed, $((failed + errors)) failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$errors" -eq 0 ] && [ "$total" -gt 0 ]
