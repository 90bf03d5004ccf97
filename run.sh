#!/usr/bin/env bash
# Builds the site and the SQL Server stand-in, and serves the site at http://127.0.0.1:8080/
# through nginx and fastcgi-mono-server4.
#   ./run.sh        serves until Ctrl-C
#   ./run.sh test   starts from an empty database, runs the tests, then stops everything
set -e
cd "$(dirname "$0")"
r=$PWD/.run
mkdir -p "$r"
dotnet build src
dotnet build stubs/SqlServer -o "$r/sqlserver"
[ "$1" = test ] && rm -f "$r/PruebaTecnica.db"
trap 'kill $(jobs -p) 2>/dev/null || true' EXIT
dotnet "$r/sqlserver/SqlServer.dll" src/App_Data/Usuarios.sql "$r/PruebaTecnica.db" &
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > "$r/fastcgi.log" 2>&1 &
cat > "$r/nginx.conf" <<NGINX
daemon off;
pid $r/nginx.pid;
error_log $r/nginx.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        root $PWD/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
NGINX
nginx -c "$r/nginx.conf" &
for i in $(seq 120); do curl -sf -o /dev/null http://127.0.0.1:8080/Crear.aspx && break; sleep 1; done
echo "Serving http://127.0.0.1:8080/"
if [ "$1" = test ]; then dotnet test tests; else wait; fi
