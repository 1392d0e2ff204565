#!/usr/bin/env bash
# Builds every project of obletec.Pdf.sln and runs all tests, with the PDFreactor stand-in service started first
# (on 127.0.0.1:9423) and stopped after.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build obletec.Pdf.sln

dotnet stubs/PDFreactorServer/bin/Debug/net10.0/PDFreactorServer.dll > /tmp/pdfreactor-stand-in.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null || true' EXIT
for _ in $(seq 100); do
  (exec 3<>/dev/tcp/127.0.0.1/9423) 2>/dev/null && break
  kill -0 $server 2>/dev/null || { cat /tmp/pdfreactor-stand-in.log; exit 1; }
  sleep 0.2
done

dotnet test obletec.Pdf.sln --no-build
