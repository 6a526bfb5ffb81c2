#!/usr/bin/env bash
# The project's one test command: builds everything (the native stand-ins too) and runs the tests
# under Xvfb, with Mono's registry (HKLM and HKCU) in a temporary folder.
set -euo pipefail
cd "$(dirname "$0")/.."
export NUGET_PACKAGES="${NUGET_PACKAGES:-$HOME/.nuget/packages}" DOTNET_CLI_HOME="${DOTNET_CLI_HOME:-$HOME}"
dotnet build mSaldo.sln
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
DOTNET_CLI_UI_LANGUAGE=en TMPDIR="$tmp" HOME="$tmp" MONO_REGISTRY_PATH="$tmp/registry" MONO_IOMAP=all LANG=pl_PL.UTF-8 \
    xvfb-run -a dotnet test mSaldo.sln --no-build "$@"
