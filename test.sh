#!/bin/bash
# Arranca todo (start.sh) y corre las pruebas contra la aplicación servida y la base.
set -e
cd "$(dirname "$0")"
./start.sh
dotnet test tests/BackendPortal.Tests/BackendPortal.Tests.csproj -nologo
