"""The serial bus shared by the device stand-ins stubs/micro-marque-3s.py and
stubs/mk3-out-of-parlour.py, on the device end of the link of stubs/serial-link.sh.

The device is the bus master, as the controllers are: it polls each of its channels (a channel is
a start byte: the device id, or 0x8A for the Micro Marque 3s keypad terminal) at the channel's own
pace, and the program answers a poll with one packet. The device answers that packet at once and
polls the channel again soon after; a poll the program leaves unanswered is repeated only at the
channel's pace, so that a slow answer does not meet a second poll and go out twice. A packet runs
from its start byte to the end byte 0xFF; packets with a checksum carry the 7-bit running sum of
the bytes before it, second from the end. While no program has the program end of the link open
(/dev/ and the device end's name, as serial-link.sh names them) the device stays silent, as a real
line drops what no one reads (a pseudo-terminal would keep it for the next program).

The device keeps its state (its herd, clock, settings) in memory and, with --state, in that JSON
file, read at the start and rewritten after each change.
"""
import datetime
import json
import os
import select
import sys
import termios
import time
import tty

EPOCH = datetime.datetime(2000, 1, 1)


def checksum(data):
    total = 0
    for b in data:
        total = (total + b) & 0x7F
    return total


def with_checksum(data):
    data = bytes(data)
    return data + bytes([checksum(data), 0xFF])


def ack(device):
    return with_checksum([device, 0x04])


def nak(device):
    return with_checksum([device, 0x03])


def digits(value, width):
    """A number as zero-padded ASCII digits, clamped to the width."""
    return b"%0*d" % (width, max(0, min(int(value), 10 ** width - 1)))


def timestamp(seconds):
    """Seconds as five bytes of 7 bits, least significant first."""
    seconds = int(seconds)
    return bytes((seconds >> (7 * i)) & 0x7F for i in range(5))


def clock(state):
    """The device's clock: the machine's, moved by the state's clock_offset (seconds)."""
    return datetime.datetime.now() + datetime.timedelta(seconds=state.get("clock_offset", 0))


def set_clock(state, packet):
    """Command 0x0B: day, month, year - 2000, hour, minute, second."""
    day, month, year, hour, minute, second = packet[2:8]
    sent = datetime.datetime(2000 + year, month, day, hour, minute, second)
    state["clock_offset"] = round((sent - datetime.datetime.now()).total_seconds())


def decode(fields, data):
    """Reads the fields (name, width, kind) of a record: 'byte' a raw byte, 'number' ASCII digits,
    'text' ASCII; a field named '' is skipped."""
    record, offset = {}, 0
    for name, width, kind in fields:
        raw = data[offset:offset + width]
        offset += width
        if name and raw:
            record[name] = raw[0] if kind == "byte" else int(raw) if kind == "number" else raw.decode("ascii")
    return record


def encode(fields, record):
    data = b""
    for name, width, kind in fields:
        value = record.get(name, 0 if kind != "text" else "")
        if kind == "byte":
            data += bytes([value & 0x7F] * width)
        elif kind == "number":
            data += digits(value, width)
        else:
            data += value.encode("ascii")[:width].rjust(width, b"0")
    return data


class Bus:
    def __init__(self, device_end, state_path, defaults):
        self.port = os.open(device_end, os.O_RDWR | os.O_NOCTTY)
        tty.setraw(self.port, termios.TCSANOW)
        self.program_end = os.path.join("/dev", os.path.basename(device_end))
        self.state_path = state_path
        self.state = defaults
        if state_path and os.path.exists(state_path):
            with open(state_path) as f:
                self.state.update(json.load(f))
        self.save()
        self.checked, self.open = 0.0, False

    def save(self):
        if self.state_path:
            with open(self.state_path + ".tmp", "w") as f:
                json.dump(self.state, f, indent=1)
            os.replace(self.state_path + ".tmp", self.state_path)

    def listening(self):
        """Whether a program has the program end open (looked up at most four times a second)."""
        if time.monotonic() - self.checked > 0.25:
            self.checked, self.open = time.monotonic(), False
            target = os.path.realpath(self.program_end)
            for pid in filter(str.isdigit, os.listdir("/proc")):
                try:
                    if any(os.readlink(fd.path) == target for fd in os.scandir("/proc/%s/fd" % pid)):
                        self.open = True
                        break
                except OSError:
                    pass
        return self.open

    def run(self, channels, answer, before_poll=lambda start: b""):
        """channels: by start byte, (poll packet, seconds between polls while the program is
        silent, seconds from an answer to the next poll); answer(packet) gives the reply to a
        program's packet (or None); before_poll(start) what the device sends before a poll."""
        due = dict.fromkeys(channels, 0.0)
        received = b""
        while True:
            timeout = max(0.0, min(due.values()) - time.monotonic())
            if select.select([self.port], [], [], timeout)[0]:
                received += os.read(self.port, 4096)
                while 0xFF in received:
                    first = min([i for i in (received.find(bytes([c])) for c in channels) if i >= 0] or [-1])
                    end = received.find(b"\xff", max(first, 0))
                    packet, received = received[first:end + 1], received[end + 1:]
                    reply = answer(packet) if 0 <= first < end else None
                    if reply is not None:
                        os.write(self.port, reply)
                        due[packet[0]] = time.monotonic() + channels[packet[0]][2]
                continue
            for start, (poll, period, _) in channels.items():
                if due[start] <= time.monotonic():
                    due[start] = time.monotonic() + (period if self.listening() else 0.25)
                    if self.open:
                        os.write(self.port, before_poll(start) + poll)


def main(usage, defaults, make_device):
    args = sys.argv[1:]
    state = None
    if "--state" in args:
        i = args.index("--state")
        state = args[i + 1]
        del args[i:i + 2]
    if len(args) != 1:
        sys.exit(usage)
    bus = Bus(args[0], state, defaults)
    make_device(bus).run()
