#!/usr/bin/env bash
# Builds everything and runs every test, under Xvfb.
source "$(dirname "$0")/common.sh"
xvfb-run -a dotnet test ScanSync.sln --no-build
