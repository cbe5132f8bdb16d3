#!/usr/bin/env bash
# Installs what is missing (Mono, libgdiplus, Xvfb), builds Shion.sln and runs the tests under Mono
# in Xvfb with the net48 console runner of xunit.
set -euo pipefail
cd "$(dirname "$0")"
if ! dpkg -s mono-devel libgdiplus xvfb xauth >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel libgdiplus xvfb xauth >/dev/null
fi
dotnet build Shion.sln -nologo -v q
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
set +e
MONO_IOMAP=all timeout 1200 xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/Shion.Tests.dll -noshadow 2>&1 | tee /tmp/shion-tests.log
status=${PIPESTATUS[0]}
set -e
# The summary as one plain closing line: "N passed, N failed".
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\).*/\1 \2 \3/p' /tmp/shion-tests.log |
    awk '{ print $1 - $2 - $3 " passed, " $2 + $3 " failed" }'
exit "$status"
