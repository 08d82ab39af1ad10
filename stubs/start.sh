#!/usr/bin/env bash
# Starts the program over the stand-ins: the SQL Server stand-in on the demo database, then the
# host's part that runs the BlokadaWZ plug-in, or with --przyklad the library's example (under
# Xvfb where there is no display).
#   bash stubs/start.sh [user identifier]
#   bash stubs/start.sh --przyklad [E|F]   (no letter: automatic login from the saved settings)
set -u
cd "$(dirname "$0")/.."
for p in stubs/SqlServer/SqlServer.csproj stubs/Host/Host.csproj examples/Przyklad/Przyklad.csproj; do
  dotnet build -v q -nologo "$p" >/dev/null || exit 1
done
PORT=${PORT:-14330}
mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe --port "$PORT" --dane dane --login sa --haslo Demo.2026 &
SERWER=$!
trap 'kill $SERWER' EXIT
sleep 2
if [ "${1:-}" = "--przyklad" ]; then
  echo "Logowanie: serwer 127.0.0.1,$PORT, baza Demo, użytkownik sa, hasło Demo.2026"
  PROGRAM=(mono examples/Przyklad/bin/Debug/net48/Przyklad.exe "${@:2}")
else
  PROGRAM=(mono stubs/Host/bin/Debug/net48/Host.exe
    "Provider=SQLOLEDB.1;Persist Security Info=False;User ID=sa;Password=Demo.2026;Initial Catalog=Demo;Data Source=127.0.0.1,$PORT;" "${1:-Szef}")
fi
export MONO_IOMAP=all
if [ -z "${DISPLAY:-}" ]; then xvfb-run -a "${PROGRAM[@]}"; else "${PROGRAM[@]}"; fi
