#!/bin/sh
# Builds every part and runs the tests under Mono (xvfb-run gives WinForms a display).
set -e
cd "$(dirname "$0")"
dotnet build All.slnx -c Release -nologo -v q
RUNNER=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
# Mono keeps HKLM under $MONO_REGISTRY_PATH and HKCU under $HOME/.mono/registry: the tests get a temporary folder for both.
TESTHOME=$(mktemp -d)
trap 'rm -rf "$TESTHOME"' EXIT
MONO_REGISTRY_PATH="$TESTHOME" HOME="$TESTHOME" xvfb-run -a mono "$RUNNER" tests/bin/Release/net48/Tests.dll "$@"
