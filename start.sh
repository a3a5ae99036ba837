#!/usr/bin/env bash
# Builds the site and starts it on http://127.0.0.1:8080/Default.aspx with the SQL Server
# stand-in (port 1433, data file $DATA, made from db/ when missing). Ctrl-C stops all three.
set -e
cd "$(dirname "$0")"
DATA=${DATA:-run/KIBALIBASE.db}
mkdir -p run
dotnet build src/telraria.csproj -v q -nologo
dotnet build stubs/SqlServer -v q -nologo
trap 'kill $(jobs -p) 2>/dev/null' EXIT
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 1433 "$DATA" &
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD" -c conf/nginx.conf &
wait
