#!/bin/bash
# Stand-in for the TTR instrument on the serial line. Builds ttr_shim.so (see ttr_shim.c, to be
# loaded with LD_PRELOAD into the program) and starts socat with a pseudo terminal linked at a
# /dev/ttyUSB name, where the program lists it as a serial port.
#   ttr_device.sh 42 [LINK]   answers every byte it receives (CPU 42)
#   ttr_device.sh 22 [LINK]   stays silent (CPU 22)
# LINK defaults to /dev/ttyUSB9. The script holds the pseudo terminal open itself, so socat keeps
# running across the program's close and reopen of the port. It runs until it is killed.
set -e
cd "$(dirname "$0")"
[ ttr_shim.so -nt ttr_shim.c ] || gcc -shared -fPIC -o ttr_shim.so ttr_shim.c -ldl
strLink=${2:-/dev/ttyUSB9}
if [ "$1" = 42 ]; then strPeer='EXEC:cat'; else strPeer='SYSTEM:cat >/dev/null'; fi
socat PTY,link="$strLink",rawer "$strPeer" &
iPid=$!
trap 'kill $iPid 2>/dev/null; rm -f "$strLink"' EXIT
while [ ! -e "$strLink" ]; do sleep 0.1; done
exec 3<>"$strLink"
wait $iPid
