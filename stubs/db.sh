#!/usr/bin/env bash
# Private PostgreSQL 15 cluster that stands in for the host's SQL Server database.
#   bash stubs/db.sh start   create the cluster if needed, start it, create and load the database if it is missing
#   bash stubs/db.sh reset   start the cluster if needed, drop, create and load the database again
#   bash stubs/db.sh stop    stop the cluster
# Load order: stubs/bridge.sql, db/schema.sql, db/procedures/*.sql, db/host.sql (if present), db/seed.sql.
# Tools users read the connection string from CUSTOMPROPS_DB; the default is the one printed here.
# CUSTOMPROPS_DBNAME names another database on the same cluster (one per developer or test run).
set -euo pipefail
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
PGBIN=/usr/lib/postgresql/15/bin
DATA="${CUSTOMPROPS_PGDATA:-/tmp/customprops-pg}"
PORT=54329
DB="${CUSTOMPROPS_DBNAME:-customprops}"
CONN="Host=127.0.0.1;Port=$PORT;Username=postgres;Database=$DB"

# PostgreSQL refuses to run as root: the server commands run as the postgres OS user.
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
psql_() { PGOPTIONS="-c client_min_messages=warning" "$PGBIN/psql" -X -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p "$PORT" -U postgres "$@"; }

cluster() {
  [ -x "$PGBIN/postgres" ] || { apt-get update -qq && apt-get install -y -qq postgresql-15 >/dev/null; }
  if [ ! -f "$DATA/PG_VERSION" ]; then
    mkdir -p "$DATA"; [ "$(id -u)" = 0 ] && chown postgres: "$DATA"
    as_pg "$PGBIN/initdb" -D "$DATA" -U postgres --auth=trust -E UTF8 --locale=C.UTF-8 >/dev/null
  fi
  if ! as_pg "$PGBIN/pg_ctl" -D "$DATA" status >/dev/null 2>&1; then
    as_pg "$PGBIN/pg_ctl" -D "$DATA" -l "$DATA/server.log" -w \
      -o "-p $PORT -c listen_addresses=127.0.0.1 -c unix_socket_directories=$DATA" start >/dev/null
  fi
}

start() { # a database that exists is left as it is; reset reloads it
  cluster
  if [ -z "$(psql_ -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname = '$DB'")" ]; then load; else echo "$CONN"; fi
}


load() {
  psql_ -d postgres -c "DROP DATABASE IF EXISTS $DB WITH (FORCE)" -c "CREATE DATABASE $DB"
  local f
  for f in "$ROOT/stubs/bridge.sql" "$ROOT/db/schema.sql" "$ROOT"/db/procedures/*.sql "$ROOT/db/host.sql" "$ROOT/db/seed.sql"; do
    [ -f "$f" ] && psql_ -d "$DB" -f "$f" >/dev/null
  done
  echo "$CONN"
}

reset() { cluster; load; }

stop() { as_pg "$PGBIN/pg_ctl" -D "$DATA" -m fast -w stop >/dev/null 2>&1 || true; }

case "${1:-}" in
  start) start ;;
  reset) reset ;;
  stop) stop ;;
  *) echo "usage: $0 start|reset|stop" >&2; exit 2 ;;
esac
