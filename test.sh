#!/usr/bin/env bash
# Builds the whole solution, then runs every test assembly under Mono with xunit's console runner.
set -u
cd "$(dirname "$0")"
dotnet build Lanralor.sln -v q -nologo || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
passed=0; failed=0
for dll in tests/*/bin/Debug/net48/*.Tests.dll; do
  out=$(MONO_IOMAP=all timeout 1800 xvfb-run -a mono "$runner" "$dll" -noshadow 2>&1); echo "$out"
  total=$(echo "$out" | sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' | tail -1)
  [ -n "$total" ] || { failed=$((failed+1)); continue; }
  set -- $total
  passed=$((passed+$1-$2-$3-$4)); failed=$((failed+$2+$3))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$passed" -gt 0 ]
