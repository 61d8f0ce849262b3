#!/bin/bash
# Builds everything (FastrakApi.slnx) and runs all tests with the xunit console runner under mono.
# Ends with "N passed, N failed"; exits non-zero on a build error or a failed test.
cd "$(dirname "$0")" || exit 1
log=$(mktemp -d)
trap 'rm -rf "$log"; [ -n "$xvfb" ] && kill $xvfb 2> /dev/null' EXIT
dotnet build FastrakApi.slnx > "$log/build" 2>&1 || { grep -E "error" "$log/build" | sort -u | head -50; echo "build failed"; exit 1; }
if [ -z "$DISPLAY" ]; then
	Xvfb :99 -screen 0 1280x1024x24 > /dev/null 2>&1 &
	xvfb=$!
	export DISPLAY=:99
	sleep 1
fi
# -noshadow: the native stand-ins and their Mono maps must stay beside the assemblies. HOME is a
# fresh folder: the program's settings and Mono's file dialog history start anew and stay out of the user's.
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
HOME="$log" mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow 2>&1 | tee "$log/test"
rc=${PIPESTATUS[0]}
summary=$(grep -o "Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*" "$log/test" | tail -1)
read -r total errors failed skipped <<< "$(echo "$summary" | tr -cs '0-9' ' ')"
[ -n "$summary" ] || { total=0; errors=1; failed=0; skipped=0; }
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$rc" = 0 ] && [ $((failed + errors)) = 0 ]
