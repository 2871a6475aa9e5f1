#!/bin/sh
# Starts the game server stand-in (stubs/GameServer) on 127.0.0.1, then the client (start/),
# which reads typed commands (windows, show PATH, click PATH, type PATH TEXT, wait N, quit)
# from standard input. Ports: HTTP_PORT and SOCKET_PORT (default 18080, 18081).
cd "$(dirname "$0")"
HTTP_PORT=${HTTP_PORT:-18080}
SOCKET_PORT=${SOCKET_PORT:-18081}
dotnet build start/start.csproj -nologo -v q -clp:NoSummary >/dev/null || exit 1
dotnet build stubs/GameServer/GameServer.csproj -nologo -v q -clp:NoSummary >/dev/null || exit 1
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$HTTP_PORT" "$SOCKET_PORT" </dev/null >/tmp/gameserver.$$.log 2>&1 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT INT TERM
sleep 1
dotnet start/bin/Debug/net10.0/start.dll --server "http://127.0.0.1:$HTTP_PORT/"
