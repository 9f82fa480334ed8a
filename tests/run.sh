#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Xvfb with xunit's console runner,
# copied beside the tests so that Application.StartupPath is the tests' own folder.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build ChapterMaster.Tests.csproj -nologo -v q
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48"
cp "$runner"/* bin/Debug/net48/
cd bin/Debug/net48
# A home of the tests' own, with the Desktop folder Mono's file dialogs open at.
export HOME="$(mktemp -d)"
mkdir -p "$HOME/Desktop"
timeout 1800 xvfb-run -a mono xunit.console.exe ChapterMaster.Tests.dll -parallel none "$@"
