#!/usr/bin/env bash
# Builds everything and runs every test (xunit console runner under Mono and Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build TALTEDEX.slnx -c Release
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
for t in tests/*/bin/Release/net48/*.Tests.dll; do
    xvfb-run -a mono "$runner" "$t" -noshadow -parallel none
done
