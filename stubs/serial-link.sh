#!/bin/sh
# Stand-in for a serial cable between the program and a device: a pseudo-terminal pair made by
# socat. The program's end is linked under a name Mono's SerialPort.GetPortNames() lists
# (/dev/ttyS*, ttyUSB* or ttyACM*); a device stand-in opens the other end. Mono's SerialPort.Open
# fails on a pseudo-terminal's missing modem lines, so the program must be started with the shim
# this script builds (stubs/pty-modem-lines.c) preloaded: LD_PRELOAD=/tmp/telletia-serial/pty-modem-lines.so
#
#   stubs/serial-link.sh [DEVICE [DEVICE-END]]    (default /dev/ttyUSB90 and /tmp/telletia-serial/ttyUSB90)
#   stubs/serial-link.sh --shim-only               (only builds the shim)
set -e
stubs=$(dirname "$0")
shim=/tmp/telletia-serial/pty-modem-lines.so
mkdir -p /tmp/telletia-serial
if [ ! "$shim" -nt "$stubs/pty-modem-lines.c" ]; then
    gcc -shared -fPIC -o "$shim.$$" "$stubs/pty-modem-lines.c" -ldl
    mv "$shim.$$" "$shim"
fi
[ "$1" = --shim-only ] && exit 0
device=${1:-/dev/ttyUSB90}
end=${2:-/tmp/telletia-serial/$(basename "$device")}
echo "serial link: program's end $device, device's end $end" >&2
exec socat pty,raw,echo=0,link="$device" pty,raw,echo=0,link="$end"
