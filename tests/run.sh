#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono and Xvfb, with the Mono registry (HOME for the
# current user, MONO_REGISTRY_PATH for the machine) and the tests' files in a temporary folder.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build PDFSplit.sln
out=tests/PDFSplit.Tests/bin/Debug/net48
scratch=$(mktemp -d)
trap 'rm -rf "$scratch"' EXIT
status=0
HOME=$scratch MONO_REGISTRY_PATH=$scratch/machine TMPDIR=$scratch MONO_IOMAP=all \
  xvfb-run -a mono "$out/xunit.console.exe" "$out/PDFSplit.Tests.dll" -noshadow | tee "$scratch/log" || status=$?
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$scratch/log" |
  awk '{ print "xunit: " $1 - $2 - $3 - $4 " passed, " $2 + $3 " failed, " $4 " skipped" }'
exit $status
