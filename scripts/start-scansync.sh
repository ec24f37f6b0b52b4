#!/usr/bin/env bash
# Starts ScanSync on the current DISPLAY, with the web service stand-in and the printer.
source "$(dirname "$0")/common.sh"
mono bin/ScanSync/ScanSync.exe
