#!/bin/sh
# Starts the shell stand-in (built beforehand) on a scratch copy of the sample company, so a run never
# changes the checkout. Usage: stubs/AppShell/start.sh [--first-run | --data <folder>] [content window class]
# --first-run: the copy has no settings file yet (config/config.xml), so Setup Central starts its first run.
# --data <folder>: opens that company data folder as it is (no copy), e.g. the one an earlier start printed.
here=$(cd "$(dirname "$0")" && pwd)
if [ "$1" = "--data" ]; then
  data=$2
  shift 2
else
  data=$(mktemp -d)
  cp -R "$here/../SampleCompany/." "$data/"
  [ "$1" = "--first-run" ] && shift && rm "$data/config/config.xml"
fi
echo "Company data folder: $data"
MONO_IOMAP=all exec mono "$here/bin/Debug/AppShell.exe" --data "$data" "$@"
