#!/bin/bash
# Instala lo que falte (paquetes Debian), arranca MariaDB, carga db/, compila y sirve la aplicación
# en http://127.0.0.1:8080 (nginx delante de fastcgi-mono-server4, MONO_IOMAP=all).
# PORT / FCGI_PORT (por omisión 8080 / 9000) permiten servir otra copia del repositorio al mismo tiempo.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
falta=""
for p in mono-complete mono-fastcgi-server4 nginx mariadb-server; do
    dpkg -s "$p" >/dev/null 2>&1 || falta="$falta $p"
done
if [ -n "$falta" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $falta >/dev/null
fi
service mariadb start >/dev/null
db/load.sh
dotnet build 005_BackendPortalWeb/BackendPortalWeb.csproj -nologo -v q -clp:ErrorsOnly
mkdir -p /var/lib/backendportal/{Repositorio/PDFs,Repositorio/Novedades,Temp/Novedades,logs,mail}

pkill -f "fastcgi-mono-server4.*tcp:127.0.0.1:$FCGI_PORT" || true
sleep 1
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$PWD/005_BackendPortalWeb/" /socket=tcp:127.0.0.1:$FCGI_PORT \
    >/var/lib/backendportal/logs/fastcgi-$PORT.log 2>&1 &
sed -e "s#WEBROOT#$PWD/005_BackendPortalWeb#" -e "s#8080#$PORT#" -e "s#9000#$FCGI_PORT#" deploy/nginx.conf \
    >/etc/nginx/sites-enabled/backendportal-$PORT
if pgrep -x nginx >/dev/null; then nginx -s reload; else nginx; fi

for i in $(seq 1 120); do
    if curl -sf -o /dev/null http://127.0.0.1:$PORT/Home/Login; then
        echo "Back office en http://127.0.0.1:$PORT/ (usuario admin, clave admin123)"
        exit 0
    fi
    sleep 2
done
echo "La aplicación no respondió; ver /var/lib/backendportal/logs/" >&2
exit 1
