#!/usr/bin/env bash
# Starts MSRecover on a stand-in volume: an NTFS image that stubs/MakeVolume makes from FOLDER,
# each FILE (relative to FOLDER) marked deleted, with the licence-server stand-in running.
# usage: ./start.sh FOLDER [FILE]...
set -e
root="$(cd "$(dirname "$0")" && pwd)"
for project in stubs/MakeVolume stubs/LicenseServer src; do
    dotnet build -v q "$root/$project" > /dev/null
done
image="$(mktemp -d)/e.img"
mono "$root/stubs/MakeVolume/bin/Debug/net48/MakeVolume.exe" "$image" "$@"
mono "$root/stubs/LicenseServer/bin/Debug/net48/LicenseServer.exe" &
server=$!
trap 'kill $server' EXIT
KFS_VOLUMES="E=$image" MONO_IOMAP=all mono "$root/src/bin/Debug/net48/MSRecover.exe"
