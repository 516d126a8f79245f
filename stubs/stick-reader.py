#!/usr/bin/env python3
"""Stand-in for a handheld EID stick reader (Allflex ISO, or Datamars GES3S with --datamars) on
the serial link of stubs/serial-link.sh, for 004's stick readers.

It answers "V" with its banner and the keep-alive "p" with "p\\r\\n", and sends one tag line
"L <tag>\\r\\n" for each tag given on the command line (one a second, once it has been asked
for its banner) and for each line read from stdin.

    python3 stubs/stick-reader.py [--datamars] DEVICE-END [TAG ...]
"""
import os
import select
import sys
import termios
import time
import tty

args = sys.argv[1:]
datamars = "--datamars" in args
args = [a for a in args if a != "--datamars"]
if not args:
    sys.exit(__doc__)
banner = b"Datamars GES3S\r\n" if datamars else b"Allflex Stick Reader\r\n"
port = os.open(args[0], os.O_RDWR | os.O_NOCTTY)
tty.setraw(port, termios.TCSANOW)
pending = args[1:]
asked = False
next_tag = 0.0
inputs = [port, 0]
typed = b""

while True:
    ready, _, _ = select.select(inputs, [], [], 0.1)
    if port in ready:
        for command in os.read(port, 64):
            if command == ord("V"):
                os.write(port, banner)
                if not asked:
                    asked, next_tag = True, time.monotonic() + 1.0
            elif command == ord("p"):
                os.write(port, b"p\r\n")
    if 0 in ready:
        data = os.read(0, 256)
        if not data:
            inputs.remove(0)
        typed += data
        while b"\n" in typed:
            line, typed = typed.split(b"\n", 1)
            if line.strip():
                pending.append(line.strip().decode("ascii"))
    if asked and pending and time.monotonic() >= next_tag:
        os.write(port, b"L " + pending.pop(0).encode("ascii") + b"\r\n")
        next_tag = time.monotonic() + 1.0
