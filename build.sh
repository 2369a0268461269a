#!/bin/sh
# Builds every part and runs the tests under Mono (xvfb-run gives WinForms a display).
set -e
cd "$(dirname "$0")"
# The stand-in native library that 004 calls; its project copies it beside the assemblies that need it.
gcc -shared -fPIC -O2 -o stubs/ChemScript17/libChemScript17.so stubs/ChemScript17/ChemScript17.c
dotnet build All.slnx -c Release -nologo -v q
RUNNER=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
# The runner shadow-copies the assemblies, so Mono is told where the stand-in native library lies.
# Mono keeps HKLM under $MONO_REGISTRY_PATH and HKCU under $HOME/.mono/registry: the tests get a temporary folder for both.
TESTHOME=$(mktemp -d)
trap 'rm -rf "$TESTHOME"' EXIT
LD_LIBRARY_PATH="$PWD/tests/bin/Release/net48${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" MONO_REGISTRY_PATH="$TESTHOME" HOME="$TESTHOME" \
  xvfb-run -a mono "$RUNNER" tests/bin/Release/net48/Tests.dll "$@" </dev/null
