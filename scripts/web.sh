#!/usr/bin/env bash
# Starts the web UI (PRILEVEX.WebUI) with what it needs: MariaDB (scripts/mariadb.sh), the first tenant when there is none
# (install/), the SMTP stand-in on 127.0.0.1:${SMTP_PORT:-2525} writing each mail to .data/mail/, fastcgi-mono-server4
# on PRILEVEX.WebUI and nginx on 127.0.0.1:${WEB_PORT:-8080} in front of it; pid, log and temp files in .data/web/.
# The tenant comes from the host name: http://<tenant>.localhost:8080/ (WEB_TENANT, default demo).
# Usage: scripts/web.sh start|stop|status
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
app="$root/PRILEVEX.WebUI"; run="$root/.data/web"; mail="$root/.data/mail"
port="${WEB_PORT:-8080}"; smtp_port="${SMTP_PORT:-2525}"; db_password="${MARIADB_ROOT_PASSWORD:-mft}"
tenant="${WEB_TENANT:-demo}"; admin_email="${WEB_ADMIN_EMAIL:-admin@$tenant.example.com}"; admin_password="${WEB_ADMIN_PASSWORD:-admin}"
url="http://$tenant.localhost:$port/"

alive() { [ -f "$run/$1.pid" ] && kill -0 "$(cat "$run/$1.pid")" 2>/dev/null; }

stop_one() {
  alive "$1" || { rm -f "$run/$1.pid"; return 0; }
  local pid; pid="$(cat "$run/$1.pid")"
  kill "$pid"
  for _ in $(seq 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
  kill -0 "$pid" 2>/dev/null && kill -9 "$pid"
  rm -f "$run/$1.pid"; echo "$1 stopped"
}

install_packages() {
  local missing="" p
  for p in nginx-light mono-fastcgi-server4 mono-complete python3; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
  if [ -n "$missing" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
  fi
}

# Hook: the installer (install/, PRILEVEX.DataLayer DbInstall) makes the codata database and a first tenant when none is registered.
install_tenant() {
  local count exe
  count="$(mariadb -h127.0.0.1 -P"${MARIADB_PORT:-3306}" -uroot -p"$db_password" -N -e "SELECT COUNT(*) FROM codata.mftcompany" 2>/dev/null || echo 0)"
  [ "$count" = 0 ] || return 0
  [ -f "$root/install/PRILEVEX.DbInstaller.csproj" ] || { echo "No tenant and no installer (install/)" >&2; return 0; }
  exe="$(find "$root/install/bin" -name PRILEVEX.DbInstaller.exe 2>/dev/null | head -1)"
  if [ -z "$exe" ]; then
    dotnet build "$root/install/PRILEVEX.DbInstaller.csproj" -nologo -v q >/dev/null
    exe="$(find "$root/install/bin" -name PRILEVEX.DbInstaller.exe | head -1)"
  fi
  if ! (cd "$root" && mono "$exe" password="$db_password" alias="$tenant" email="$admin_email" adminPassword="$admin_password" \
      baseUrl="$url" domain="localhost:$port" portalUser=admin portalPassword="$admin_password") >"$run/install.log" 2>&1; then
    tail -5 "$run/install.log" >&2; exit 1
  fi
  echo "Tenant $tenant installed: sign in as admin / $admin_password (also at /MftLogin)"
}

write_nginx_conf() {
  mkdir -p "$run/tmp"
  cat > "$run/nginx.conf" <<EOF
$([ "$(id -u)" = 0 ] && echo "user root;")
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 256; }
http {
  access_log $run/nginx-access.log;
  client_body_temp_path $run/tmp/body; fastcgi_temp_path $run/tmp/fastcgi; proxy_temp_path $run/tmp/proxy;
  uwsgi_temp_path $run/tmp/uwsgi; scgi_temp_path $run/tmp/scgi;
  client_max_body_size 2g;
  server {
    listen 127.0.0.1:$port;
    root $app;
    location = /updates.xml { default_type text/xml; alias $root/scripts/updates.xml; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_read_timeout 3600;
      fastcgi_pass unix:$run/fastcgi.sock;
    }
  }
}
EOF
}

start() {
  install_packages
  mkdir -p "$run" "$mail"
  [ -x "$root/scripts/mariadb.sh" ] && "$root/scripts/mariadb.sh" start
  install_tenant
  [ -f "$app/bin/PRILEVEX.WebUI.dll" ] || dotnet build "$app/PRILEVEX.WebUI.csproj" -nologo -v q >/dev/null
  if ! alive smtp; then
    setsid python3 "$root/scripts/smtp-sink.py" "$smtp_port" "$mail" </dev/null >>"$run/smtp.log" 2>&1 &
    echo $! > "$run/smtp.pid"
  fi
  if ! alive fastcgi; then
    rm -f "$run/fastcgi.sock"
    # The server runs from a copy whose config keeps the process alive when Mono's LDAP client (the AD pages and the
    # directory sign-in) throws on its own reader thread; a Web.config runtime setting does not reach the host.
    cp /usr/lib/mono/4.5/fastcgi-mono-server4.exe "$run/"
    printf '%s\n' '<configuration>' '  <dllmap dll="fpm_helper" target="libfpm_helper.so"/>' \
      '  <runtime><legacyUnhandledExceptionPolicy enabled="1"/></runtime>' '</configuration>' > "$run/fastcgi-mono-server4.exe.config"
    (cd "$run" && exec setsid mono "$run/fastcgi-mono-server4.exe" --applications=/:"$app" --socket=unix --filename="$run/fastcgi.sock" \
      --logfile="$run/fastcgi.log" --loglevels=Standard </dev/null >"$run/fastcgi.out" 2>&1) &
    echo $! > "$run/fastcgi.pid"
    for _ in $(seq 60); do [ -S "$run/fastcgi.sock" ] && break; sleep 0.5; done
  fi
  if ! alive nginx; then
    write_nginx_conf
    nginx -p "$run/" -e "$run/nginx-error.log" -c "$run/nginx.conf"
  fi
  # The first request compiles the views: wait for it once.
  curl -s -o /dev/null -m 300 "http://127.0.0.1:$port/" || true
  echo "SMTP stand-in on 127.0.0.1:$smtp_port, mails in $mail"
  echo "Web UI: $url"
}

stop() {
  stop_one nginx
  stop_one fastcgi
  rm -f "$run/fastcgi.sock"
  stop_one smtp
  [ -x "$root/scripts/mariadb.sh" ] && "$root/scripts/mariadb.sh" stop
  return 0
}

status() {
  local n s=0
  for n in nginx fastcgi smtp; do if alive $n; then echo "$n running"; else echo "$n not running"; s=3; fi; done
  [ $s = 0 ] && echo "Web UI: $url"
  return $s
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  status) status ;;
  *) echo "usage: $0 start|stop|status" >&2; exit 2 ;;
esac
