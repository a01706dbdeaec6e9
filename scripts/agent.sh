#!/usr/bin/env bash
# Starts the mail agent (PRILEVEX.AgentCommunication) under mono from its build folder, where it finds its App.config and the mail parser
# (PRILEVEX.AgentParser2007.dll) and keeps its store (AgentData/) and logs (Logs/); pid and output in .data/agent/.
# Settings: PRILEVEX.AgentCommunication/App.config (WCF on agentAddress/ep1, pipe pipeName, upload manager serverAddress).
# Usage: scripts/agent.sh start|stop|status
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
project="$root/PRILEVEX.AgentCommunication"; bin="$project/bin/Debug"; run="$root/.data/agent"

alive() { [ -f "$run/agent.pid" ] && kill -0 "$(cat "$run/agent.pid")" 2>/dev/null; }

start() {
  alive && { echo "agent running"; return 0; }
  mkdir -p "$run"
  [ -f "$bin/PRILEVEX.AgentParser2007.dll" ] || dotnet build "$project/PRILEVEX.AgentCommunication.csproj" -nologo -v q >/dev/null
  (cd "$bin" && exec setsid mono PRILEVEX.AgentCommunication.exe </dev/null >"$run/agent.out" 2>&1) &
  echo $! > "$run/agent.pid"
  # Ready when the WCF service answers on agentAddress.
  local address; address="$(sed -n 's/.*key="agentAddress" value="\([^"]*\)".*/\1/p' "$bin/PRILEVEX.AgentCommunication.exe.config")"
  for _ in $(seq 60); do curl -s -o /dev/null "$address/ep1" && break; alive || break; sleep 0.5; done
  alive || { tail -5 "$run/agent.out" >&2; exit 1; }
  echo "agent started: WCF $address/ep1, logs in $bin/Logs"
}

stop() {
  alive || { rm -f "$run/agent.pid"; return 0; }
  local pid; pid="$(cat "$run/agent.pid")"
  kill "$pid"
  for _ in $(seq 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
  kill -0 "$pid" 2>/dev/null && kill -9 "$pid"
  rm -f "$run/agent.pid"; echo "agent stopped"
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  status) if alive; then echo "agent running"; else echo "agent not running"; exit 3; fi ;;
  *) echo "usage: $0 start|stop|status" >&2; exit 2 ;;
esac
