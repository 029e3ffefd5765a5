#!/bin/sh
# Starts the host program (stubs/Host, Excel's part) on a workbook file, with the add-in loaded,
# and the local stand-in for the web services (stubs/WebServices) as its HTTP proxy.
# Usage: ./start.sh examples/places.csv
set -e
[ -n "$1" ] || { echo "usage: $0 WORKBOOK.csv" >&2; exit 2; }
WORKBOOK=$(realpath "$1")
cd "$(dirname "$0")"
dotnet build stubs/Host/Host.csproj -nologo -v q
dotnet build stubs/WebServices/WebServices.csproj -nologo -v q
PORT=${EVROVO_WEB_PORT:-8931}
mono stubs/WebServices/bin/Debug/net48/WebServices.exe "$PORT" &
WEB=$!
trap 'kill $WEB 2>/dev/null' EXIT INT TERM
export http_proxy="http://127.0.0.1:$PORT" https_proxy="http://127.0.0.1:$PORT" MONO_IOMAP=all
if [ -z "$DISPLAY" ]; then
    xvfb-run -a -s "-screen 0 1600x1000x24" mono stubs/Host/bin/Debug/net48/ExcelHost.exe "$WORKBOOK"
else
    mono stubs/Host/bin/Debug/net48/ExcelHost.exe "$WORKBOOK"
fi
