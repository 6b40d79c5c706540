#!/usr/bin/env bash
# Builds and starts Back end: Debian's fastcgi-mono-server4 behind nginx, both on 127.0.0.1.
# PORT (default 8080) is the site's port, FCGI_PORT (default 9000) the one between them. Ctrl-C stops both.
set -e
cd "$(dirname "$0")"
site=$PWD/src/Mvc3 run=$PWD/.run port=${PORT:-8080} fcgi=${FCGI_PORT:-9000}
out=$(dotnet build -v q -nologo src/Mvc3/Mvc3.csproj) || { echo "$out"; exit 1; }
[ -f "$site/App_Data/Database1.sqlite" ] || sqlite3 "$site/App_Data/Database1.sqlite" < "$site/App_Data/Database1.sql"
mkdir -p "$run"
cat > "$run/nginx.conf" <<CONF
daemon off; pid $run/nginx.pid;
events {}
http { access_log off; client_max_body_size 10m;
  server { listen 127.0.0.1:$port; location / { include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO "";
    fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_pass 127.0.0.1:$fcgi; } } }
CONF
trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT
trap 'exit' INT TERM
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$fcgi > "$run/fastcgi.log" 2>&1 &
nginx -c "$run/nginx.conf" -p "$run" -e "$run/error.log" &
echo "Back end: http://127.0.0.1:$port/"
wait
