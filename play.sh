#!/usr/bin/env bash
# Builds and starts the game server stand-in and the host example together; the example reads its
# commands from standard input (see README). PORT, PLAYERPREFS_FILE (the game's save) and GAMESERVER_FILE
# (the server's players, scores, purchases and messages) may be set from outside.
set -euo pipefail
cd "$(dirname "$0")"
PORT="${PORT:-8080}"
dotnet build example/Example.csproj -nologo -v q >&2
dotnet build stubs/GameServer/GameServer.csproj -nologo -v q >&2
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$PORT" "${GAMESERVER_FILE:-gameserver.json}" >&2 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
for i in $(seq 50); do (echo > "/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && break; sleep 0.1; done
GAME_SERVER="http://127.0.0.1:$PORT" PLAYERPREFS_FILE="${PLAYERPREFS_FILE:-playerprefs.json}" \
	dotnet example/bin/Debug/net10.0/Example.dll
