#!/usr/bin/env bash
# Starts the program over the stand-ins: the SQL Server stand-in on the demo database, then the
# host's part that runs the BlokadaWZ plug-in (under Xvfb where there is no display).
#   bash stubs/start.sh [user identifier]
set -u
cd "$(dirname "$0")/.."
dotnet build -v q -nologo stubs/Host/Host.csproj >/dev/null && dotnet build -v q -nologo stubs/SqlServer/SqlServer.csproj >/dev/null || exit 1
PORT=${PORT:-14330}
mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe --port "$PORT" --dane dane --login sa --haslo Demo.2026 &
SERWER=$!
trap 'kill $SERWER' EXIT
sleep 2
PROGRAM=(mono stubs/Host/bin/Debug/net48/Host.exe
  "Provider=SQLOLEDB.1;Persist Security Info=False;User ID=sa;Password=Demo.2026;Initial Catalog=Demo;Data Source=127.0.0.1,$PORT;" "${1:-Szef}")
export MONO_IOMAP=all
if [ -z "${DISPLAY:-}" ]; then xvfb-run -a "${PROGRAM[@]}"; else "${PROGRAM[@]}"; fi
