# Sourced by the scripts beside it: installs what ScanSync needs on Debian 12 (as root), builds
# the solution into bin/, starts CUPS with a default cups-pdf printer and the web service
# stand-in, and stops on exit what it started.
set -eu
cd "$(dirname "${BASH_SOURCE[0]}")/.."
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 MONO_IOMAP=all
SCANSERVICE_PORT=${SCANSERVICE_PORT:-8765}
started=()
stop_started() {
    for pid in "${started[@]}"; do kill "$pid" 2>/dev/null || true; done
}
trap stop_started EXIT

install_packages() {
    local need=()
    command -v mono >/dev/null || need+=(mono-complete)
    command -v xvfb-run >/dev/null || need+=(xvfb xauth)
    command -v cupsd >/dev/null || need+=(cups)
    [ -e /usr/lib/cups/backend/cups-pdf ] || need+=(printer-driver-cups-pdf)
    if [ ${#need[@]} -gt 0 ]; then
        apt-get update -q
        DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
    fi
}

start_printer() {
    if ! lpstat -r 2>/dev/null | grep -q "is running"; then
        cupsd -f & started+=($!)
        for _ in $(seq 40); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.25; done
    fi
    lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd -E
    lpadmin -d PDF
}

start_scanservice() {
    SCANSERVICE_PORT=$SCANSERVICE_PORT python3 stubs/scanservice.py 2>>"${TMPDIR:-/tmp}/scanservice.log" & started+=($!)
    for _ in $(seq 40); do (exec 3<>"/dev/tcp/127.0.0.1/$SCANSERVICE_PORT") 2>/dev/null && break; sleep 0.25; done
}

install_packages
dotnet build ScanSync.sln -nologo -v q
start_printer
start_scanservice
# Set after the build, so that only the programs reach the stand-in through it.
export http_proxy=http://127.0.0.1:$SCANSERVICE_PORT
