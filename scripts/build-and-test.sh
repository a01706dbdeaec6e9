#!/usr/bin/env bash
# Installs what a clean Debian machine lacks, builds the solution and runs every test.
set -euo pipefail
cd "$(dirname "$0")/.."

packages="mono-complete mariadb-server"
missing=""
for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi

dotnet build ManagedFileTransfer.slnx -nologo -v q
if [ -x scripts/mariadb.sh ]; then scripts/mariadb.sh start; fi

log=$(mktemp)
set +e
dotnet test tests/PRILEVEX.Tests.csproj --no-build -nologo 2>&1 | tee "$log"
status=${PIPESTATUS[0]}
set -e
# The plain closing line: "N passed, N failed".
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' "$log" | tail -1
rm -f "$log"
exit "$status"
