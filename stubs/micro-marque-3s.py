#!/usr/bin/env python3
"""Stand-in for a Micro Marque 3s in-parlour control (device 0xD0) and the keypad terminal (0x8A)
it drives, on the serial bus of stubs/meridian_bus.py, for 002's MicroMarque3sProvider and
MicroMarque3sSettingsDownloader.

    python3 stubs/micro-marque-3s.py DEVICE-END [--state FILE]

The control answers the info request (0x0A: firmware version, clock, the last four milking times,
cow count, animal and parlour type), sets its clock (0x0B), keeps the cows it is sent (0x06),
removes them (0x07), sets their warning flags (0x05) and sends its herd record by record (0x02
"0001" then 0x09 0x01, ending with cow "0000"). The terminal shows a 16-character display (cow
number, ration, milk yield, stall and totals windows; flag, program and side LEDs): the home screen,
program mode (entered and left with the program PIN), and each settings subroutine, entered by
number, whose value CHANGE cycles or asks to be typed; the feeder calibration walks its stalls and
sides, and the identification screens show the devices on the bus. The state file holds
"version" (default 464), "clock_offset" (seconds), "cows" (by brand, the record's fields),
"settings" (by subroutine) and "calibration" (by stall and side, e.g. "1L").
"""
import datetime
import math
from meridian_bus import EPOCH, ack, checksum, clock, decode, digits, encode, main, nak, set_clock, timestamp, with_checksum

FIELDS = [("group", 1, "byte"), ("feed", 1, "byte"), ("mastitis_days", 2, "number"), ("yield", 3, "number"),
          ("yesterday", 3, "number"), ("total_feed", 5, "number"), ("lactation_total", 6, "number"),
          ("flags", 1, "byte"), ("days_in_milk", 3, "number"), ("heat_days", 1, "byte"), ("", 1, "byte"),
          ("tag", 16, "text"), ("yield_2", 3, "number"), ("yield_3", 3, "number"), ("yield_4", 3, "number"),
          ("sort_flags", 1, "byte"), ("sort_warn", 1, "byte")]

YES = ["NO ", "YES"]
GATE = ["NON", "COW", "TAG"]
ANIMAL = ["COW", "SHE", "GOA"]
PARLOUR = ["HB ", "ABR", "ROT", "SSH"]
# Subroutine: (op code, kind, default); kinds are a list of texts that CHANGE cycles, "num" (typed
# in), "flags" (the flag LEDs), "gateflags" (flag LEDs and clear mode), "cups" and "ids".
SUBROUTINES = {
    2: (0, "num", 0), 4: ("G", YES, "NO "), 7: ("V", "num", 3), 8: ("X", "num", 11), 9: ("Y", "num", 20),
    102: ("c", YES, "NO "), 105: (">", "num", 0), 106: ("?", "num", 0), 107: ("@", "num", 0), 108: ("A", "num", 0),
    300: (0x16, YES, "NO "), 301: ("&", YES, "NO "), 302: ("C", YES, "NO "), 303: ("D", YES, "NO "),
    304: (0x19, YES, "NO "), 306: (".", "num", 2), 307: ("/", YES, "NO "), 308: ("Z", YES, "NO "),
    309: ("]", YES, "NO "), 311: ("8", YES, "YES"), 312: ("9", YES, "NO "), 314: ("<", YES, "NO "),
    315: (";", YES, "NO "), 316: ("J", YES, "NO "), 317: ("L", YES, "NO "), 318: ("K", "flags", 0),
    319: ("M", YES, "NO "), 320: (":", YES, "NO "), 322: ("N", YES, "NO "), 323: ("Q", YES, "NO "),
    324: ("R", "num", 30), 325: ("W", YES, "NO "), 327: ("d", GATE, "NON"), 329: ("`", "flags", 0),
    330: ("O", YES, "NO "), 331: ("P", YES, "NO "), 332: ("^", YES, "YES"), 333: ("a", YES, "NO "),
    334: ("b", YES, "NO "), 350: ("_", YES, "NO "), 400: ("\\", YES, "NO "), 420: ("e", YES, "NO "),
    440: ("=", YES, "NO "), 480: ("f", YES, "NO "), 700: (28, ANIMAL, "COW"), 701: ("0", PARLOUR, "HB "),
    975: ("+", YES, "YES"), 977: ("-", "num", 2), 978: (0x1A, YES, "NO "), 979: (0x11, "num", 100),
    980: (0x1C, YES, "NO "), 981: (0x1D, YES, "NO "), 982: (0x04, "num", 2), 983: (0x02, "num", 2),
    984: (0x06, YES, "NO "), 985: ("*", YES, "NO "), 986: ("\r", "num", 100), 989: ("'", YES, "NO "),
    992: (0x1E, YES, "NO "), 993: ("=", YES, "NO "), 994: ("B", YES, "NO "), 995: ("(", "flags", 0),
    996: ("T", "gateflags", 0x100), 987: (0, "cups", None),
    600: (0, "ids", ("AID ", "412")), 601: (0, "ids", ("MMIF", "205")), 604: (0, "ids", ("GATE", None)),
    605: (0, "ids", ("MMM ", "305")), 606: (0, "ids", ("RLY ", "110")), 607: (0, "ids", ("WSH ", None)),
    608: (0, "ids", ("PUL8", None)), 609: (0, "ids", ("MPUM", None)),
}
PROGRAM_PIN = 638
HOME, SUBROUTINE = (0x78, 0x00), 0x79
ON, OFF = 0x2E, 0x2D


class MicroMarque3s:
    def __init__(self, bus):
        self.bus, self.state = bus, bus.state
        self.settings = self.state["settings"]
        for number, (_, kind, default) in SUBROUTINES.items():
            if kind not in ("cups", "ids"):
                self.settings.setdefault(str(number), default)
        self.settings["2"] = self.state["version"]
        self.next_record = 0
        self.program, self.screen, self.stall, self.side, self.typing = False, None, 1, "L", False

    def run(self):
        self.bus.run({0xD0: (with_checksum([0xD0, 0x09]), 0.5, 0.02), 0x8A: (bytes([0x8A, 0x7F, 0x09]), 0.02, 0)},
                     self.answer, lambda start: self.display() if start == 0x8A and self.kind() == "ids" else b"")

    def answer(self, packet):
        if packet[0] == 0x8A:
            return self.key(packet) if packet[1] in (0x7D, 0x7F) and len(packet) >= 10 else None
        command, cows = packet[1], self.state["cows"]
        if command in (0x05, 0x06, 0x07, 0x0B) and packet[-2] != checksum(packet[:-2]):
            return nak(0xD0)
        if command == 0x0A:
            return self.info()
        if command == 0x0B:
            set_clock(self.state, packet)
        elif command == 0x06:
            cows[packet[2:6].decode()] = decode(FIELDS, packet[6:-2])
        elif command == 0x07:
            cows.pop(packet[2:6].decode(), None)
        elif command == 0x05 and packet[2:6].decode() in cows:
            cows[packet[2:6].decode()]["flags"] = packet[6]
        elif command == 0x02:
            self.next_record = int(packet[2:6]) - 1
        elif command == 0x03:
            self.next_record = max(0, self.next_record - 1)
        elif command == 0x09:
            brands = sorted(cows)
            self.next_record += 1
            if self.next_record > len(brands):
                return with_checksum(b"\xd0\x06" + b"0000")
            brand = brands[self.next_record - 1]
            cow = cows[brand]
            return with_checksum(b"\xd0\x06" + brand.encode() + encode(FIELDS, cow) + timestamp(cow.get("last_seen", 0))
                                 + bytes(cow.get("teats", [0, 0, 0, 0])))
        else:
            return nak(0xD0)
        self.bus.save()
        return ack(0xD0)

    def info(self):
        now = clock(self.state)
        last = now.replace(minute=0, second=0, microsecond=0) - datetime.timedelta(hours=1)
        milkings = [(last - datetime.timedelta(hours=12 * i) - EPOCH).total_seconds() for i in range(4)]
        return with_checksum(b"\xd0\x0a" + digits(self.state["version"], 3) + timestamp((now - EPOCH).total_seconds())
                             + b"".join(timestamp(t) for t in reversed(milkings)) + digits(len(self.state["cows"]), 3)
                             + bytes([ANIMAL.index(self.settings["700"]), PARLOUR.index(self.settings["701"])]))

    # The keypad terminal: a key packet is 0x8A, 0x7D or 0x7F, key, op codes, "0000" and, for
    # ENTER (0x0F), a five-digit number.
    def kind(self):
        return SUBROUTINES[self.screen][1] if self.screen else None

    def key(self, packet):
        key, value = packet[2], int(packet[9:14]) if packet[9:14].isdigit() else None
        kind = self.kind()
        if key == 0x0F and packet[1] == 0x7F and value == PROGRAM_PIN:
            self.program, self.screen = not self.program, None
        elif not self.program or key in (0x7F, 0x78):
            self.screen = None
        elif key == 0x0F and packet[3] == HOME[0]:
            if value in SUBROUTINES:
                self.screen, self.stall, self.side, self.typing = value, 1, "L", False
        elif key == 0x0F and self.typing and value is not None:
            self.typing = False
            if kind == "cups":
                self.state.setdefault("calibration", {})["%d%s" % (self.stall, self.side)] = value
            else:
                self.settings[str(self.screen)] = value
        elif key == 0x15 and kind in ("num", "cups"):
            self.typing = True
        elif key == 0x15 and isinstance(kind, list):
            current = self.settings[str(self.screen)]
            self.settings[str(self.screen)] = kind[(kind.index(current) + 1) % len(kind)]
        elif key == 0x15 and kind == "gateflags":
            current = self.settings[str(self.screen)]
            mode = {0: 0x100, 0x100: 0x200, 0x200: 0}[current & 0x300]
            self.settings[str(self.screen)] = current & 0x7F | mode
        elif 0x41 <= key <= 0x47 and kind in ("flags", "gateflags"):
            self.settings[str(self.screen)] ^= 1 << (key - 0x41)
        elif key in (0x11, 0x51, 0x13) and kind in ("cups", "ids"):
            self.move(key)
        self.bus.save()
        return self.display()

    def places(self):
        """The stalls (or devices) and sides that the screen steps through."""
        stalls = self.settings["982"]
        if self.screen == 606:
            return [(n, "L") for n in range(1, math.ceil(stalls / 12) + 1)]
        one_side = self.settings["701"] == "SSH" if self.screen == 987 else self.settings["312"] == "YES"
        return [(n, s) for n in range(1, stalls + 1) for s in (("L",) if one_side else ("L", "R"))]

    def move(self, key):
        places = self.places()
        count = max(n for n, _ in places)
        if key == 0x13:
            other = "R" if self.side == "L" else "L"
            self.side = other if (self.stall, other) in places else self.side
        else:
            self.stall = max(1, min(count, self.stall + (1 if key == 0x11 else -1)))
            if (self.stall, self.side) not in places:
                self.side = "L"

    def display(self):
        op1, op2 = HOME
        flags, text = 0, " TELLETIA"
        if self.screen:
            opcode, kind, default = SUBROUTINES[self.screen]
            op1, op2 = SUBROUTINE, ord(opcode) if isinstance(opcode, str) else opcode
            value = self.settings.get(str(self.screen))
            if kind == "cups":
                cup = self.state.get("calibration", {}).get("%d%s" % (self.stall, self.side), 200)
                text = "%4d%2s%3s%2d" % (cup, "", "", self.stall)
            elif kind == "ids":
                code, version = default
                number = "%2d" % self.stall if self.screen in (605, 606) else ""
                text = "%4s%2s%3s%2s%-5s" % (code, number, "YES" if version else "NO ", "", version or "")
            else:
                shown = value if isinstance(kind, list) else "%3d" % value if kind == "num" else ""
                if kind in ("flags", "gateflags"):
                    flags = value & 0x7F
                if kind == "gateflags":
                    shown = {0x100: "CDH", 0x200: "CAS"}.get(value & 0x300, "")
                text = "%4d%2s%3s" % (self.screen, "", shown)
        return bytes([0x8A, 0x7F, 0x0C, 0x05, op1, op2, 0x10]) + text.ljust(16).encode("ascii") + bytes(
            [0x12, ON if self.program else OFF, 0x19, ON if self.side == "L" else OFF, 0x1A, ON if self.side == "R" else OFF,
             0x0E, flags] + ([0x0B, 5] if self.typing else [])) + b"\xff"


if __name__ == "__main__":
    main(__doc__, {"version": 464, "clock_offset": 0, "cows": {}, "settings": {}, "calibration": {}}, MicroMarque3s)
