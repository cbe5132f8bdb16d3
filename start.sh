#!/usr/bin/env bash
# Starts a local IRC server (Debian's InspIRCd, 127.0.0.1:6667 only) unless one is running, then
# Shion from bin/ under Mono.
set -euo pipefail
cd "$(dirname "$0")"
if ! dpkg -s inspircd mono-devel libgdiplus >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq inspircd mono-devel libgdiplus >/dev/null
fi
[ -e bin/Shion.exe ] || dotnet build Shion.sln -nologo -v q
if ! (exec 3<>/dev/tcp/127.0.0.1/6667) 2>/dev/null; then
    # InspIRCd forks by itself; as root it needs --runasroot.
    /usr/sbin/inspircd --config "$PWD/inspircd/inspircd.conf" --runasroot >/dev/null
    sleep 1
fi
cd bin
MONO_IOMAP=all exec mono Shion.exe
