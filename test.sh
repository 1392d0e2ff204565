#!/usr/bin/env bash
# Builds every project of obletec.Pdf.sln and runs all tests.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build obletec.Pdf.sln
dotnet test obletec.Pdf.sln --no-build
