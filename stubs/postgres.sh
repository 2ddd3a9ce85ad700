#!/bin/bash
# Stand-in for the project's SQL Server: starts this machine's PostgreSQL 15, creates role qa and
# database qa afresh, and loads the tables and stored procedures of db/ in name order.
set -euo pipefail
cd "$(dirname "$0")/.."

if [ ! -x /usr/lib/postgresql/15/bin/postgres ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start

como_postgres() { su postgres -c "$1"; }
for i in $(seq 30); do como_postgres "psql -qAtc 'SELECT 1'" >/dev/null 2>&1 && break; sleep 1; done

como_postgres "psql -v ON_ERROR_STOP=1 -q" <<'SQL'
DROP DATABASE IF EXISTS qa WITH (FORCE);
DROP ROLE IF EXISTS qa;
CREATE ROLE qa LOGIN PASSWORD 'qa';
CREATE DATABASE qa OWNER qa;
SQL

for f in db/*.sql; do
    PGPASSWORD=qa psql -h localhost -U qa -d qa -v ON_ERROR_STOP=1 -q -f "$f"
done
echo "postgres: database qa loaded from db/"
