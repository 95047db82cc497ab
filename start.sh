#!/usr/bin/env bash
# Builds, starts the server stand-ins on 127.0.0.1, then the Player, which reads its commands from
# standard input (one a line: click PATH, type PATH TEXT, gm TEXT, wait N, show, quit).
set -e
cd "$(dirname "$0")"
dotnet build Game.sln -v q --nologo
dotnet stubs/Server/bin/Debug/net10.0/ServerStub.dll &
server=$!
trap 'kill $server' EXIT
sleep 1
dotnet stubs/Player/bin/Debug/net10.0/Player.dll "$@"
