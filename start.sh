#!/usr/bin/env bash
# Builds TrayScript and starts it with its stand-ins: stubs/ first on PATH (cmd.exe) and the
# update server (stubs/update-server) on 127.0.0.1:8765. Without a display it runs inside xvfb-run.
set -e
cd "$(dirname "$0")"
dotnet build TrayScript/TrayScript.csproj -nologo -v q
export PATH="$PWD/stubs:$PATH"
python3 -m http.server 8765 --bind 127.0.0.1 --directory stubs/update-server >/dev/null 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
if [ -n "${DISPLAY:-}" ]; then
  mono TrayScript/bin/Debug/net48/TrayScript.exe
else
  xvfb-run -a -s "-screen 0 1280x1024x24" mono TrayScript/bin/Debug/net48/TrayScript.exe
fi
