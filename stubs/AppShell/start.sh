#!/bin/sh
# Starts the shell stand-in (built beforehand) on a scratch copy of the sample company, so a run never
# changes the checkout. Usage: stubs/AppShell/start.sh [content window class]
here=$(cd "$(dirname "$0")" && pwd)
data=$(mktemp -d)
cp -R "$here/../SampleCompany/." "$data/"
echo "Company data folder: $data"
MONO_IOMAP=all exec mono "$here/bin/Debug/AppShell.exe" --data "$data" "$@"
