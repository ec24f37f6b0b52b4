#!/usr/bin/env bash
# Starts USBDriverCheck, which runs the driver installer stand-in once.
source "$(dirname "$0")/common.sh"
cd bin/USBDriverCheck && mono USBDriverCheck.exe
