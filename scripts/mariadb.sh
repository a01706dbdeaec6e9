#!/usr/bin/env bash
# Private MariaDB for the checkout: data in .data/mariadb, 127.0.0.1:${MARIADB_PORT:-3306}, root password ${MARIADB_ROOT_PASSWORD:-mft}.
# Usage: scripts/mariadb.sh start|stop|status
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
base="$root/.data"; data="$base/mariadb"; cnf="$base/my.cnf"
port="${MARIADB_PORT:-3306}"; password="${MARIADB_ROOT_PASSWORD:-mft}"

ping() { mariadb-admin --defaults-file="$cnf" -uroot --connect-timeout=2 ping >/dev/null 2>&1; }

write_cnf() {
  mkdir -p "$base"
  cat > "$cnf" <<EOF
[mysqld]
user=$(id -un)
datadir=$data
socket=$base/mariadb.sock
pid-file=$base/mariadb.pid
log-error=$base/mariadb.err
bind-address=127.0.0.1
port=$port
lower_case_table_names=1
character-set-server=utf8mb4
collation-server=utf8mb4_general_ci
[client]
socket=$base/mariadb.sock
EOF
}

start() {
  write_cnf
  if ping; then echo "MariaDB running on 127.0.0.1:$port"; return; fi
  if ! command -v mariadbd >/dev/null; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
  fi
  first=""
  if [ ! -d "$data/mysql" ]; then
    first=1
    mariadb-install-db --defaults-file="$cnf" --auth-root-authentication-method=socket \
      --auth-root-socket-user="$(id -un)" --skip-test-db >/dev/null
  fi
  setsid mariadbd --defaults-file="$cnf" </dev/null >/dev/null 2>&1 &
  for _ in $(seq 60); do ping && break; sleep 1; done
  ping || { echo "MariaDB did not start, see $base/mariadb.err" >&2; exit 1; }
  if [ -n "$first" ]; then
    mariadb --defaults-file="$cnf" -uroot -e "
      ALTER USER root@localhost IDENTIFIED VIA unix_socket OR mysql_native_password USING PASSWORD('$password');
      CREATE USER root@'127.0.0.1' IDENTIFIED BY '$password';
      GRANT ALL PRIVILEGES ON *.* TO root@'127.0.0.1' WITH GRANT OPTION;"
  fi
  echo "MariaDB running on 127.0.0.1:$port"
}

stop() {
  [ -f "$base/mariadb.pid" ] || { echo "MariaDB not running"; return; }
  pid="$(cat "$base/mariadb.pid")"
  kill "$pid" 2>/dev/null || true
  while kill -0 "$pid" 2>/dev/null; do sleep 1; done
  echo "MariaDB stopped"
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  status) [ -f "$cnf" ] && ping && echo "MariaDB running on 127.0.0.1:$port" || { echo "MariaDB not running"; exit 3; } ;;
  *) echo "usage: $0 start|stop|status" >&2; exit 2 ;;
esac
