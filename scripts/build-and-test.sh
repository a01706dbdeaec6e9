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
scripts/mariadb.sh start
bash stubs/ActiveDirectory/start.sh start

log=$(mktemp)
status=0
# The directory tests run outside xunit's AppDomain: Mono's LDAP reader threads abort the runtime when a child
# AppDomain unloads under them.
dotnet test tests/PRILEVEX.Tests.csproj --no-build -nologo --filter 'FullyQualifiedName!~ActiveDirectoryTests' 2>&1 | tee -a "$log" || status=1
# Mono 6.8 can still abort natively while that client closes a connection ("Test Run Aborted"): only then the run is
# made once more, and only the second run counts.
directory_tests() {
  dotnet test tests/PRILEVEX.Tests.csproj --no-build -nologo --filter 'FullyQualifiedName~ActiveDirectoryTests' -- xUnit.AppDomain=denied 2>&1
}
directory_log=$(mktemp)
directory_tests | tee "$directory_log" || { grep -q "Test Run Aborted" "$directory_log" && directory_tests | tee "$directory_log"; } || status=1
cat "$directory_log" >> "$log"
rm -f "$directory_log"
# The plain closing line: "N passed, N failed".
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 \1/p' "$log" | awk '{p+=$1; f+=$2} END {print p " passed, " f " failed"}'
rm -f "$log"
exit "$status"
