#!/usr/bin/env python3
"""Stand-in for a Mk3 out-of-parlour feeder (device 0xD2) on the serial bus of
stubs/meridian_bus.py, for 002's Mk3OutOfParlourProvider.

    python3 stubs/mk3-out-of-parlour.py DEVICE-END [--state FILE]

The feeder answers the info request (0x0A: firmware version, clock, cow count), sets its clock
(0x0B), keeps the cows it is sent (0x06: group, feeds A and B, uneaten feed and feed totals in
tenths, tag, steam-up), removes them (0x1F), and sends its herd (0x02 "0000" then 0x09, each cow
with its visits and visit time, ending with cow "0000") and its attention list (0x02 "0001" then
0x0E, ending with type 0). The state file holds "version" (default 207), "clock_offset"
(seconds), "cows" (by brand, the record's fields, and "visits" and "visit_seconds", which the
feeder counts itself) and "attentions" (each with "type", "data" (a brand or a stall, interface or
feed-level number), "minutes" (past midnight of the day before), "level" and "tag").
"""
from meridian_bus import EPOCH, ack, checksum, clock, decode, digits, encode, main, nak, set_clock, timestamp, with_checksum

FIELDS = [("group", 1, "byte"), ("", 1, "byte"), ("visits", 1, "byte"), ("feed_a", 3, "number"),
          ("feed_b", 3, "number"), ("uneaten_a", 3, "number"), ("uneaten_b", 3, "number"),
          ("total_a", 4, "number"), ("total_b", 4, "number"), ("", 6, "byte"), ("tag", 16, "text"),
          ("steam_up", 3, "number"), ("steam_up_days", 1, "byte")]


class Mk3OutOfParlour:
    def __init__(self, bus):
        self.bus, self.state = bus, bus.state
        self.next = {"cows": 0, "attentions": 0}
        self.listing = "cows"

    def run(self):
        self.bus.run({0xD2: (with_checksum([0xD2, 0x09]), 0.5, 0.02)}, self.answer)

    def answer(self, packet):
        command, cows = packet[1], self.state["cows"]
        if command in (0x06, 0x0B, 0x1F) and packet[-2] != checksum(packet[:-2]):
            return nak(0xD2)
        if command == 0x0A:
            return with_checksum(b"\xd2\x0a" + digits(self.state["version"], 3)
                                 + timestamp((clock(self.state) - EPOCH).total_seconds()) + digits(len(cows), 3))
        if command == 0x0B:
            set_clock(self.state, packet)
        elif command == 0x06:
            cow = cows.setdefault(packet[2:6].decode(), {})
            cow.update({k: v for k, v in decode(FIELDS, packet[6:-2]).items() if k != "visits"})
        elif command == 0x1F:
            cows.pop(packet[2:6].decode(), None)
        elif command == 0x02:
            self.listing = "attentions" if packet[2:6] == b"0001" else "cows"
            self.next[self.listing] = 0
        elif command == 0x03:
            self.next[self.listing] = max(0, self.next[self.listing] - 1)
        elif command == 0x09:
            self.listing = "cows"
            return self.send_cow(sorted(cows))
        elif command == 0x0E:
            self.listing = "attentions"
            return self.send_attention(self.state["attentions"])
        else:
            return nak(0xD2)
        self.bus.save()
        return ack(0xD2)

    def send_cow(self, brands):
        self.next["cows"] += 1
        if self.next["cows"] > len(brands):
            return with_checksum(b"\xd2\x060000")
        brand = brands[self.next["cows"] - 1]
        cow = self.state["cows"][brand]
        return with_checksum(b"\xd2\x06" + brand.encode() + encode(FIELDS, cow) + bytes(5)
                             + timestamp(cow.get("visit_seconds", 0)))

    def send_attention(self, attentions):
        self.next["attentions"] += 1
        number = self.next["attentions"]
        a = attentions[number - 1] if number <= len(attentions) else {"type": 0}
        return with_checksum(b"\xd2\x0e" + digits(number, 3) + digits(a["type"], 3) + a.get("data", "0000").encode()
                             + digits(a.get("minutes", 0), 4) + digits(a.get("level", 0), 3)
                             + a.get("tag", "").rjust(16, "0").encode())


if __name__ == "__main__":
    main(__doc__, {"version": 207, "clock_offset": 0, "cows": {}, "attentions": []}, Mk3OutOfParlour)
