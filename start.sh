#!/bin/bash
# Serves the site at http://127.0.0.1:PORT/ until Ctrl-C: ./start.sh [PORT (8080)] [SITE (src)]
cd "$(dirname "$0")"
port=${1:-8080} site=$(realpath "${2:-src}") run=$(mktemp -d)
[ -f src/bin/testBooksDb.dll ] || dotnet build src || exit 1
[ -f "$site/App_Data/Books.db" ] || sqlite3 "$site/App_Data/Books.db" < "$site/App_Data/Books.sql" || exit 1
cat > "$run/nginx.conf" <<CONF
daemon off; pid $run/nginx.pid; error_log $run/error.log;
events {}
http { access_log off; client_body_temp_path $run/body; fastcgi_temp_path $run/fastcgi;
	server { listen 127.0.0.1:$port; root $site;
		location / { include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_pass 127.0.0.1:$((port + 1000)); } } }
CONF
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$((port + 1000)) & fcgi=$!
nginx -c "$run/nginx.conf" & web=$!
trap 'kill $fcgi $web 2> /dev/null' EXIT
trap exit INT TERM
echo "http://127.0.0.1:$port/"
wait
