#!/usr/bin/env bash
# Builds the demo site and serves it on http://127.0.0.1:${PORT:-8080}/Default.aspx:
# fastcgi-mono-server4 runs the site, nginx (config: nginx.conf) passes requests to it.
# Stays in the foreground; Ctrl-C stops both servers.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
port=${PORT:-8080}
site="$here/TestLorbeNo"
dotnet build "$site/TestLorbeNo.csproj" -nologo -v q
tmp=$(mktemp -d)
sed -e "s|@PORT@|$port|g" -e "s|@SITE@|$site|g" -e "s|@TMP@|$tmp|g" "$here/nginx.conf" > "$tmp/nginx.conf"
user=""
[ "$(id -u)" = 0 ] && user="user root;"
fastcgi-mono-server4 /applications=/:"$site" /socket=unix:"$tmp/fcgi.sock" &
fcgi=$!
nginx -e stderr -p "$tmp" -c "$tmp/nginx.conf" -g "$user" &
web=$!
trap 'kill $fcgi $web 2>/dev/null; wait; rm -rf "$tmp"; exit 0' INT TERM
echo "Serving http://127.0.0.1:$port/Default.aspx (Ctrl-C stops)"
wait
