#!/usr/bin/env bash
# Starts the UI service (PRILEVEX.UiService: the file server of the web UI's storage on :8001 and the widget-transfer cleaner) and the
# upload manager service (PRILEVEX.UploadManagerService: the file pipeline and the other workers, WCF at http://127.0.0.1:8000/MftUploadManager/ep3)
# under mono-service, with MariaDB (scripts/mariadb.sh) and the SMTP stand-in on 127.0.0.1:${SMTP_PORT:-2525} (mails in
# .data/mail/). Lock files (the service's pid) and the working directory, with the logs in Logs/, are in
# .data/services/. Each reads its exe's .config (the App.config of PRILEVEX.UiService / PRILEVEX.UploadManagerService).
# The consoles: mono PRILEVEX.FileServer.Server/bin/Debug/PRILEVEX.FileServer.Server.exe <folder/> [host]
#               mono PRILEVEX.UploadManager/bin/Debug/PRILEVEX.UploadManager.exe
# Usage: scripts/services.sh start|stop|status
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
run="$root/.data/services"; mail="$root/.data/mail"; smtp_port="${SMTP_PORT:-2525}"
declare -A exe=(
  [ui-service]="$root/PRILEVEX.UiService/bin/Debug/PRILEVEX.UiService.exe"
  [upload-manager]="$root/PRILEVEX.UploadManagerService/bin/Debug/PRILEVEX.UploadManagerService.exe")
declare -A project=(
  [ui-service]="$root/PRILEVEX.UiService/PRILEVEX.UiService.csproj"
  [upload-manager]="$root/PRILEVEX.UploadManagerService/PRILEVEX.UploadManagerService.csproj")

alive() { [ -f "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null; }

start() {
  mkdir -p "$run" "$mail"
  "$root/scripts/mariadb.sh" start
  if ! (exec 3<>"/dev/tcp/127.0.0.1/$smtp_port") 2>/dev/null; then
    setsid python3 "$root/scripts/smtp-sink.py" "$smtp_port" "$mail" </dev/null >>"$run/smtp.log" 2>&1 &
    echo $! > "$run/smtp.pid"
  fi
  local name
  for name in ui-service upload-manager; do
    alive "$run/$name.lock" && { echo "$name running"; continue; }
    rm -f "$run/$name.lock"   # left by a service that ended; mono-service won't start while it exists
    [ -f "${exe[$name]}" ] || dotnet build "${project[$name]}" -nologo -v q >/dev/null
    # mono-service's domain has the working directory as its base: once Mono's System.Web is used (HttpUtility, in the
    # mails), the settings come from <working directory>/<exe>.config.
    ln -sf "${exe[$name]}.config" "$run/"
    mono-service -l:"$run/$name.lock" -d:"$run" "${exe[$name]}"
    for _ in $(seq 20); do alive "$run/$name.lock" && break; sleep 0.5; done
    alive "$run/$name.lock" && echo "$name started (pid $(cat "$run/$name.lock"))" || { echo "$name did not start" >&2; exit 1; }
  done
  echo "The UI service opens its file server after 10 s."
}

stop_pid() {
  alive "$1" || { rm -f "$1"; return 0; }
  local pid; pid="$(cat "$1")"
  kill "$pid"
  for _ in $(seq 40); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
  kill -0 "$pid" 2>/dev/null && kill -9 "$pid"
  rm -f "$1"; echo "$2 stopped"
}

stop() {
  stop_pid "$run/upload-manager.lock" upload-manager
  stop_pid "$run/ui-service.lock" ui-service
  stop_pid "$run/smtp.pid" smtp
}

status() {
  local name s=0
  for name in ui-service upload-manager; do
    if alive "$run/$name.lock"; then echo "$name running"; else echo "$name not running"; s=3; fi
  done
  return $s
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  status) status ;;
  *) echo "usage: $0 start|stop|status" >&2; exit 2 ;;
esac
