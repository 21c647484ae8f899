#!/bin/sh
# Starts geoSync3 under Mono (needs an X display). Installs the program's data (geoSync3/data, the
# device folder \Program Files\geoSync3\) under /Program Files/geoSync3 first, as the device installer did.
# MONO_IOMAP=all maps the program's "\Program Files\..." and "\My Documents\..." paths to "/...".
set -e
HERE="$(cd "$(dirname "$0")" && pwd)"
EXE="$HERE/bin/Debug/net48/geoSync3.exe"
DEST="/Program Files/geoSync3"
mkdir -p "$DEST"
cp -rn "$HERE/data/." "$DEST/"
# The sound paths are written "\Program Files\geosync3\system\..."; MONO_IOMAP does not fold letter case.
[ -e "/Program Files/geosync3" ] || ln -s geoSync3 "/Program Files/geosync3"
[ -f "$EXE" ] || dotnet build "$HERE/geoSync3.csproj"
cd "$(dirname "$EXE")"
MONO_IOMAP=all exec mono "$EXE" "$@"
