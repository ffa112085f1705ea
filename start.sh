#!/usr/bin/env bash
# 构建后启动站点: nginx (127.0.0.1:8080) -> fastcgi-mono-server4 (127.0.0.1:9000).
# 无参数时一直运行; 有参数时运行该命令, 命令结束后停止站点.
set -e
cd "$(dirname "$0")"
dotnet build src/VALRELIO.Services.FileService.Web -nologo -v q
fastcgi-mono-server4 /applications=/:"$PWD/src/VALRELIO.Services.FileService.Web" /socket=tcp:127.0.0.1:9000 &
mono=$!
nginx -p "$PWD" -c nginx.conf -e stderr &
web=$!
trap 'kill $mono $web' EXIT
if [ $# = 0 ]; then wait; else "$@"; fi
