#!/usr/bin/env bash
# bash site.sh start: installs what is missing, sets up the database, builds and leaves the site
#   running on http://127.0.0.1:8080/ (PostgreSQL, fastcgi-mono-server4, nginx).
# bash site.sh test: the same, then runs the tests and stops what it started.
set -euo pipefail
cd "$(dirname "$0")"
missing=()
for p in mono-complete mono-fastcgi-server4 nginx postgresql; do
    dpkg -s $p >/dev/null 2>&1 || missing+=($p)
done
if ((${#missing[@]})); then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
fi
pg_started=
if ! pg_ctlcluster 15 main status >/dev/null; then
    pg_ctlcluster 15 main start
    pg_started=yes
fi
su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname = 'sellingpoint'\"" | grep -q 1 ||
    su postgres -c "psql -qc \"CREATE ROLE sellingpoint LOGIN PASSWORD 'sellingpoint'\""
if su postgres -c "createdb -O sellingpoint sellingpoint" 2>/dev/null; then
    PGPASSWORD=sellingpoint psql -h localhost -U sellingpoint -q -v ON_ERROR_STOP=1 -f src/App_Data/schema.sql sellingpoint
fi
dotnet build src/EAD_Project_Bootstrap.csproj -nologo -v q
mkdir -p run
site_nginx() { nginx -p "$PWD/" -c nginx.conf -e run/nginx.log "$@"; }
[ -f run/nginx.pid ] && site_nginx -s stop 2>/dev/null || true
pkill -f fastcgi-mono-server4 || true
nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 >run/fastcgi.log 2>&1 &
site_nginx
for i in $(seq 60); do curl -sfo /dev/null http://127.0.0.1:8080/ && break; sleep 1; done
if [ "${1:-}" = test ]; then
    stop() {
        site_nginx -s stop || true
        pkill -f fastcgi-mono-server4 || true
        [ -n "$pg_started" ] && pg_ctlcluster 15 main stop || true
    }
    trap stop EXIT
    dotnet test tests -nologo
else
    echo "Selling Point is running on http://127.0.0.1:8080/"
fi
