#!/bin/sh
# Starts the shell stand-in (built beforehand) on a scratch copy of the sample company, so a run never
# changes the checkout. Usage: stubs/AppShell/start.sh [--first-run] [content window class]
# --first-run: the copy has no settings file yet (config/config.xml), so Setup Central starts its first run.
here=$(cd "$(dirname "$0")" && pwd)
data=$(mktemp -d)
cp -R "$here/../SampleCompany/." "$data/"
[ "$1" = "--first-run" ] && shift && rm "$data/config/config.xml"
echo "Company data folder: $data"
MONO_IOMAP=all exec mono "$here/bin/Debug/AppShell.exe" --data "$data" "$@"
