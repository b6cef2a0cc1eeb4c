#!/bin/bash
# Builds everything, then runs the xunit tests under Mono and Xvfb; ends with one line "N passed, N failed".
set -o pipefail
cd "$(dirname "$0")/.."
dotnet build CBus.slnx -c Release -v q -nologo || exit 1
runner=$(ls ${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
out=$(mktemp)
export MONO_IOMAP=all
# one collection at a time: WinForms under Mono is not safe with two UI threads at once
# into a file, not a pipe: a helper process a crashed run leaves behind cannot hold the output open
xvfb-run -a mono "$runner" tests/bin/Release/net48/Tests.dll -noappdomain -parallel none "$@" > "$out" 2>&1
rc=$?
cat "$out"
total=$(grep -aoP 'Total: \K[0-9]+' "$out" | tail -1); failed=$(grep -aoP 'Failed: \K[0-9]+' "$out" | tail -1)
errors=$(grep -aoP 'Errors: \K[0-9]+' "$out" | tail -1); skipped=$(grep -aoP 'Skipped: \K[0-9]+' "$out" | tail -1)
echo "$(( ${total:-0} - ${failed:-0} - ${skipped:-0} )) passed, $(( ${failed:-0} + ${errors:-0} )) failed"
[ "$rc" = 0 ] && [ "${total:-0}" -gt 0 ]
