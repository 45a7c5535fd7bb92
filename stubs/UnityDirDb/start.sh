#!/bin/bash
# UnityDirDb stand-in (replaces the product's SQL Server directory database for running the tool on Linux).
#   start.sh        start PostgreSQL 15, (re)create the database unitydirdb from schema.sql + seed.sql, build and
#                   (re)start the TDS server on 127.0.0.1:${BAM_TDS_PORT:-14330}; returns once the port answers
#   start.sh stop   stop the TDS server (PostgreSQL keeps running)
# Files go to ${BAM_RUN:-/tmp/bam}: streams/ (voice files; its path is the StreamFileLocation setting), tds.log, tds.pid.
set -euo pipefail
here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
run="${BAM_RUN:-/tmp/bam}"
port="${BAM_TDS_PORT:-14330}"
dll="$here/bin/Release/net10.0/UnityDirDbServer.dll"
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 PGPASSWORD=bam

answers() { (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; }

stop() {
  local pid
  if [ -f "$run/tds.pid" ]; then
    pid="$(cat "$run/tds.pid")"
    if grep -qs UnityDirDbServer "/proc/$pid/cmdline"; then kill "$pid"; fi
    rm -f "$run/tds.pid"
  fi
  # a server started with another BAM_RUN still holding the port: that process only
  for pid in $(ss -Hltnp "sport = :$port" 2>/dev/null | grep -o 'pid=[0-9]*' | cut -d= -f2 | sort -u); do
    if grep -qs UnityDirDbServer "/proc/$pid/cmdline"; then kill "$pid"; fi
  done
  for _ in $(seq 50); do answers || return 0; sleep 0.1; done
  echo "port $port is still taken" >&2; return 1
}

if [ "${1:-}" = stop ]; then stop; exit 0; fi
stop
mkdir -p "$run/streams"
chmod 777 "$run/streams"

# PostgreSQL refuses to run as root: pg_ctlcluster starts it as postgres, psql runs as postgres for the admin steps.
aspg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
pg_lsclusters -h 15 main | grep -q online || pg_ctlcluster 15 main start
for _ in $(seq 50); do pg_isready -q -h 127.0.0.1 && break; sleep 0.2; done
(cd / && aspg psql -q -v ON_ERROR_STOP=1 -d postgres) <<'SQL'
DROP DATABASE IF EXISTS unitydirdb WITH (FORCE);
DO $$ BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'bam') THEN CREATE ROLE bam LOGIN PASSWORD 'bam'; END IF; END $$;
CREATE DATABASE unitydirdb OWNER bam;
\c unitydirdb
CREATE EXTENSION citext;
SQL
psql -q -h 127.0.0.1 -U bam -d unitydirdb -v ON_ERROR_STOP=1 -o /dev/null -f "$here/schema.sql" -f "$here/seed.sql" \
  -c "UPDATE tbl_configuration SET value = '${run//\'/\'\'}/streams' WHERE fullname = 'System.SystemSetup.DirectoryDatabase.StreamFileLocation'"

if [ ! -f "$dll" ] || [ -n "$(find "$here" -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' \) -newer "$dll")" ]; then
  dotnet build "$here/UnityDirDbServer.csproj" -c Release -v q -nologo >&2
fi
BAM_TDS_PORT="$port" setsid nohup dotnet "$dll" >>"$run/tds.log" 2>&1 </dev/null &
echo $! >"$run/tds.pid"
for _ in $(seq 150); do
  if answers; then echo "UnityDirDb stand-in: 127.0.0.1,$port (log $run/tds.log)"; exit 0; fi
  kill -0 "$(cat "$run/tds.pid")" 2>/dev/null || break
  sleep 0.2
done
echo "the TDS server did not start; see $run/tds.log" >&2
tail -20 "$run/tds.log" >&2
exit 1
