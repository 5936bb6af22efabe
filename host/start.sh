#!/usr/bin/env bash
# The start: builds the game and the stand-in game server, starts the server on 127.0.0.1, then plays the game
# with GAME_SERVER pointing at it. Commands are read from standard input (see README).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build -nologo -v q host/Host.csproj >&2
dotnet build -nologo -v q stubs/GameServer/GameServer.csproj >&2
export GAME_SERVER="${GAME_SERVER:-http://127.0.0.1:5080}"
export GAME_DATA_DIR="${GAME_DATA_DIR:-$PWD/userdata}"
mkdir -p "$GAME_DATA_DIR"
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --urls "$GAME_SERVER" --claims "$GAME_DATA_DIR/claims.txt" > "$GAME_DATA_DIR/server.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 100); do curl -s -o /dev/null "$GAME_SERVER/feeds/utcnow" && break; sleep 0.1; done
dotnet host/bin/Debug/net10.0/Host.dll
