#!/bin/sh
# Builds every part and runs the tests under Mono (xvfb-run gives WinForms a display).
set -e
cd "$(dirname "$0")"
dotnet build All.slnx -c Release -nologo -v q
RUNNER=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
xvfb-run -a mono "$RUNNER" tests/bin/Release/net48/Tests.dll "$@"
