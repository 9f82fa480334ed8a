#!/usr/bin/env bash
# Builds and starts the chapter editor with the vendor stand-in server from stubs/ on
# 127.0.0.1:8642, reached through http_proxy. Any arguments are files to open.
set -e
cd "$(dirname "$0")"
dotnet build src/ChapterMaster.csproj -nologo -v q
python3 stubs/vendor_server.py 8642 &
server=$!
trap 'kill $server' EXIT
cd - > /dev/null
http_proxy=http://127.0.0.1:8642 mono "$(dirname "$0")/src/bin/Debug/net48/ChapterMaster.exe" "$@"
