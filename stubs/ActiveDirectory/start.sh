#!/usr/bin/env bash
# Stands in for Active Directory: a Samba AD domain controller (Debian's samba-ad-dc) for the realm MFT.TEST, its LDAP
# on 127.0.0.1:389 with simple binds over plain TCP, its data in .data/samba (made on the first start).
# Administrator's password is Admin123!, every other user's Passw0rd!. Usage: start.sh start|stop
set -euo pipefail
cd "$(dirname "$0")/../.."
dir=$PWD/.data/samba
running() { [ -f "$dir/samba.pid" ] && kill -0 "$(cat "$dir/samba.pid")" 2>/dev/null; }

if [ "${1:-start}" = stop ]; then
  if running; then
    pid=$(cat "$dir/samba.pid") && kill "$pid"
    while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
  fi
  exit 0
fi
running && exit 0

if ! dpkg -s samba-ad-dc samba-ad-provision >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends samba-ad-dc samba-ad-provision >/dev/null
fi

if [ ! -f "$dir/loaded" ]; then
  rm -rf "$dir" && mkdir -p "$dir"
  samba-tool domain provision --targetdir="$dir" --realm=MFT.TEST --domain=MFT --server-role=dc --dns-backend=NONE \
    --host-name=dc1 --adminpass='Admin123!' --option="interfaces=127.0.0.1" --option="bind interfaces only=yes" >"$dir/provision.log" 2>&1
  tool() { samba-tool "$@" -s "$dir/etc/smb.conf" -H "$dir/private/sam.ldb" >/dev/null; }
  # account, given name, surname
  while read -r account given sn; do
    tool user create "$account" 'Passw0rd!' --given-name="$given" --surname="$sn" --mail-address="$account@mft.test"
  done <<'EOF'
anna Anna Berg
bert Bert Cole
carl Carl Dorn
EOF
  tool user disable carl
  tool group add Staff --description="All staff"
  tool group addmembers Staff anna,bert,carl
  tool group addmembers "Domain Admins" anna
  touch "$dir/loaded"
fi

samba -s "$dir/etc/smb.conf" -D -M single -l "$dir" --option="server services=ldap" \
  --option="ldap server require strong auth=no" --option="pid directory=$dir"
for i in $(seq 60); do
  if (exec 3<>/dev/tcp/127.0.0.1/389) 2>/dev/null; then exit 0; fi
  sleep 1
done
echo "samba did not answer on 127.0.0.1:389" >&2
exit 1
