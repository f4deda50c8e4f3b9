#!/usr/bin/env bash
# Builds everything and runs all tests under Mono; the last line is "N passed, N failed".
set -u
cd "$(dirname "$0")"
dotnet build Solution.sln -nologo -v:q || exit 1
if [ -z "${DISPLAY:-}" ]; then
  display=99
  while [ -e /tmp/.X$display-lock ]; do display=$((display + 1)); done
  Xvfb :$display -screen 0 1024x768x24 >/dev/null 2>&1 &
  xvfb=$!
  trap 'kill $xvfb 2>/dev/null' EXIT
  export DISPLAY=:$display
  sleep 1
fi
export MONO_IOMAP=all
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
out=$(mktemp)
mono "$runner" tests/bin/Debug/Tests.dll -noshadow -parallel none 2>&1 | tee "$out"
status=${PIPESTATUS[0]}
summary=$(grep -E 'Total: [0-9]+' "$out" | tail -1)
rm -f "$out"
total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
[ -n "$summary" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$status" -eq 0 ] && [ "$((failed + errors))" -eq 0 ]
