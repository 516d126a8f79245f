#!/usr/bin/env python3
"""Stand-in for the Micro M5 parlour controller that 002's MicroM5Provider and MicroM5UDPHelper
talk to over Ethernet. It is a plain stand-in, not the controller: it keeps a herd, its settings
blocks, an event log and a list of out-of-parlour attentions in a JSON file (--store), and serves
them as the provider asks:

- discovery: a datagram holding "D" on UDP 30307 is answered with "TELLETIA-MICRO:<serial>";
- commands on TCP 12112, frames [0x01, command, UInt32 length, payload], answered with
  [0x02, command, UInt32 length, payload] (0x00 first for "no such animal"): 1 info, 2 set the
  clock, 3 event log, 0x10 animal database, 0x11 one animal, 0x13 set (or delete) an animal,
  0x18 custom attentions, 0x30-0x39 settings blocks and their Set twins, 0x3C/0x3D rotary stall
  information, 0x3E/0x3F feeder calibration, 0x42 out-of-parlour attention list;
- live messages: each line on stdin changes the herd and sends the datagram of that event to
  --udp-to on UDP 12112:
      stall STALL SIDE BRAND|tag:EID|empty   (32)    yield BRAND KG [STALL SIDE]   (33)
      oop STALL BRAND VISITS FEED-A FEED-B     (34)    sorted BRAND (35)   unlinked EID (36)
      flags BRAND FLAGS                        (37)    changed BRAND                 (38)

Usage: micro-m5.py [--bind ADDR] [--serial S] [--version 3.64] [--store FILE] [--udp-to ADDR]
It listens on --bind (default 127.0.0.1; 0.0.0.0 inside a network namespace, where discovery
broadcasts reach it) and prints one line once it is listening.
"""
import argparse
import calendar
import json
import os
import socket
import struct
import sys
import threading
import time

PORT_DISCOVERY = 30307
PORT = 12112
RECORD_CHECK = 798  # the word that closes each animal record


def u8(v): return struct.pack('<B', int(v) & 0xFF)
def u16(v): return struct.pack('<H', int(v) & 0xFFFF)
def u32(v): return struct.pack('<I', int(v) & 0xFFFFFFFF)
def u64(v): return struct.pack('<Q', int(v) & 0xFFFFFFFFFFFFFFFF)
def f32(v): return struct.pack('<f', float(v))


def brand6(brand):
    b = brand.encode('ascii')[-6:]
    return b + bytes(6 - len(b))


def compress_eid(eid):
    # 16 decimal digits, one to a nibble, the first digit highest.
    return int(eid.rjust(16, '0')[:16], 16)


def uncompress_eid(value):
    return '%016x' % value


def default_settings():
    """The settings blocks a new controller holds: an abreast parlour of eight stalls with feeding."""
    control = u16(35757) + u16(0x0101) + u8(1) + u8(1) + u8(6) + u8(0) + u16(0) + u16(0) + u16(0) + u16(0) + u16(48330)
    parlour = bytearray(152)
    struct.pack_into('<HHH4B', parlour, 0, 0x8BAD, 275, 5, 8, 0, 0, 0)
    parlour[0x18] = 1                                          # Pulse 8 count
    parlour[0x1E:0x27] = bytes([0, 7, 20] * 3)                 # post-milking checks
    struct.pack_into('<QQQ', parlour, 0x28, 2**64 - 1, 2**64 - 1, 2**64 - 1)
    parlour[0x41] = 1                                          # milk pump count
    parlour[0x42] = 2                                          # milkings per day
    struct.pack_into('<HHHQ', parlour, 0x44, 350, 180, 0, 0x103000F4)
    parlour[0x56:0x5A] = bytes([5, 2, 4, 3])                   # rotary optical offsets
    struct.pack_into('<I', parlour, 0x68, 2433)
    struct.pack_into('<IQ', parlour, 0x8A, 2433, 0x103000F4)
    struct.pack_into('<H', parlour, 0x96, 0xBCCB)
    feeding = (u16(35755) + u16(0x0102) + u16(1) + u16(0) + u8(16) + u8(100) + u16(1) + u16(500) + u16(10)
               + u16(50) + u16(0) + u16(1000) + u8(4) + u8(1) + u16(0) + u16(500) + u16(30) + u16(0)
               + u32(0) + u32(0) + u16(48330))
    sorting = u16(0xACAC) + u16(258) + u16(0) + u8(1) + u8(0) + u16(0) + u8(1) + u8(0)
    sorting += b''.join(u64(1 << (22 + i)) + u8(1 << i) + u8(0) for i in range(6))
    sorting += (u16(0) + u64(0) + u32(0) + u16(0) + bytes([0, 0, 23, 59, 0x7F, 1])) * 14
    sorting += u8(1) + u8(0) + u16(0) + u16(0xBCCB)
    oop = u16(35757) + u16(0x0102) + u16(0) + u8(4) + u8(4) + u16(30) + u8(4) + u8(20)
    oop += (u16(0) + u16(0) + bytes(4)) * 10
    oop += u8(0) + u8(0) + u64(calendar.timegm(time.localtime()) // 86400 * 86400) + u8(0) + u8(0) + u64(0)
    oop += u8(50) + u8(5) + u16(0) + u8(2) + u8(0) + u16(0) + u16(48331)
    return {'48': control.hex(), '50': bytes(parlour).hex(), '52': feeding.hex(), '54': sorting.hex(), '56': oop.hex()}


class Controller:
    def __init__(self, args):
        self.args = args
        self.lock = threading.RLock()
        self.state = {}
        if os.path.exists(args.store):
            with open(args.store) as f:
                self.state = json.load(f)
        self.state.setdefault('clock_offset', 0)
        self.state.setdefault('animals', [])
        self.state.setdefault('settings', default_settings())
        self.state.setdefault('rotary', {})
        self.state.setdefault('calibration', {})
        self.state.setdefault('log', [])
        self.state.setdefault('oop_attentions', [])
        for a in self.state['animals']:
            self.fill(a)
        self.log(1, 'Control started, %d animals' % len(self.state['animals']))

    # -- state ------------------------------------------------------------------------------
    def now(self):
        # The control counts seconds from 1970 in local time, as the provider reads them.
        return calendar.timegm(time.localtime()) + int(self.state['clock_offset'])

    def save(self):
        tmp = self.args.store + '.tmp'
        with open(tmp, 'w') as f:
            json.dump(self.state, f, indent=1)
        os.replace(tmp, self.args.store)

    def log(self, event, text):
        self.state['log'].append([self.now(), 0, event, text])
        self.save()

    def fill(self, a):
        a.setdefault('eid', '0' * 16)
        a.setdefault('uid', os.urandom(14).hex())
        for key, value in (('male', False), ('group', 1), ('flags', 0), ('feed', 0.0), ('feed_total', 0.0),
                           ('lactation', 0), ('status', 0), ('status_time', 0), ('total_yield', 0.0),
                           ('last_sorted', 0), ('oop_visit', 0)):
            a.setdefault(key, value)
        a.setdefault('oop_feeds', [[0.0, 0.0, 0.0], [0.0, 0.0, 0.0]])
        a.setdefault('milkings', [])
        a.setdefault('oop_days', [])
        a.setdefault('attentions', [])
        return a

    def find(self, brand):
        for a in self.state['animals']:
            if a['brand'] == brand:
                return a
        return None

    # -- records --------------------------------------------------------------------------------
    def record(self, a, offset):
        """An animal record of version 1.05, 854 bytes, as the database and 0x11 carry it."""
        r = brand6(a['brand']) + u32(offset) + u64(compress_eid(a['eid'])) + bytes.fromhex(a['uid'])
        r += u16(1 if a['male'] else 0) + u16(a['group']) + u64(a['flags']) + f32(a['feed']) + f32(a['feed_total'])
        milkings = a['milkings'][-21:]
        for i in range(21):
            if i < len(milkings):
                t, kg, stall, side, cond, seconds, feed = milkings[i]
                r += u64(t) + f32(kg) + u8(stall) + u8('LRC'.index(side)) + f32(cond) + u16(seconds) + f32(feed)
            else:
                r += bytes(24)
        r += f32(a['total_yield']) + u16(a['lactation']) + u16(0) + u64(a['last_sorted'])
        for daily, total, period in a['oop_feeds']:
            r += f32(daily) + f32(total) + f32(period) + u32(0)
        days = a['oop_days'][-7:]
        for i in range(7):
            if i < len(days):
                date, visits, seconds, fa, ua, fb, ub = days[i]
                r += u64(date) + u8(visits) + u8(0) + u32(seconds) + f32(fa) + f32(ua) + f32(fb) + f32(ub)
            else:
                r += bytes(30)
        r += u64(a['oop_visit']) + u16(a['status']) + u64(a['status_time']) + bytes(20) + u16(RECORD_CHECK)
        return r

    def set_animal(self, p):
        """SetAnimal: 70 bytes (60 before firmware 2.65); the overwrite byte deletes the record."""
        v101 = len(p) == 60
        brand = p[0:6].rstrip(b'\0').decode('ascii')
        old = self.find(brand)
        if p[58 if v101 else 68] == 1:
            if old is not None:
                self.state['animals'].remove(old)
                self.log(20, 'Animal %s deleted' % brand)
            return
        a = old if old is not None else self.fill({'brand': brand})
        a['eid'] = uncompress_eid(struct.unpack_from('<Q', p, 6)[0])
        a['uid'] = p[14:28].hex()
        a['male'] = p[28] == 1
        if v101:
            a['group'], = struct.unpack_from('<B', p, 30)
            a['flags'], a['feed'], a['feed_total'], fa, fb = struct.unpack_from('<Qffff', p, 32)
            a['lactation'] = p[56]
        else:
            a['status'], = struct.unpack_from('<B', p, 30)
            a['status_time'], = struct.unpack_from('<Q', p, 32)
            a['group'], = struct.unpack_from('<B', p, 40)
            a['flags'], a['feed'], a['feed_total'], fa, fb = struct.unpack_from('<Qffff', p, 42)
            a['lactation'] = p[66]
        a['oop_feeds'][0][0], a['oop_feeds'][1][0] = fa, fb
        if old is None:
            self.state['animals'].append(a)
        self.log(21, 'Animal %s %s' % (brand, 'changed' if old is not None else 'added'))

    def set_attentions(self, p):
        a = self.find(p[0:6].rstrip(b'\0').decode('ascii'))
        if a is None:
            return
        a['attentions'] = []
        for i in range(20):
            kind, flags, code, start, end, milkings = struct.unpack_from('<HQ8sQQB', p, 20 + 45 * i)
            if kind & 1:
                a['attentions'].append({'type': kind, 'code': code.rstrip(b'\0').decode('ascii'),
                                        'start': start, 'end': end, 'milkings': milkings})
        self.log(22, 'Animal %s custom attentions: %d' % (a['brand'], len(a['attentions'])))

    def oop_attention(self, at):
        if 'tag' in at:
            who = u64(compress_eid(at['tag'])) + bytes(6)
        else:
            a = self.find(at.get('brand', ''))
            who = bytes.fromhex(a['uid']) if a else bytes(14)
        return (u16(0x2FF) + u16(0x100) + u32(0) + u64(at['time']) + u16(at['type'])
                + u8(at.get('stall', 0)) + u8(at.get('board', 0)) + u16(at.get('extra', 0)) + who
                + f32(at.get('feed', 0.0)) + bytes([0x0A, 0x0D]))

    # -- commands -------------------------------------------------------------------------------
    def answer(self, command, p):
        """Returns the reply frame to a command, or None for the commands that get none."""
        ok = lambda payload=b'': bytes([0x02, command]) + u32(len(payload)) + payload
        animals = self.state['animals']
        if command == 0x01:
            version = self.args.version.split('.')
            v = (version[0] + version[1].rjust(2, '0')).encode('ascii')
            database = 16 + 858 * len(animals)
            return ok(v + v + u64(self.now()) + u16(len(animals)) + u32(database))
        if command == 0x02:
            s, mi, h, d, dow, mo, y = struct.unpack('<6BH', p)
            self.state['clock_offset'] = calendar.timegm((y, mo, d, h, mi, s, 0, 0, 0)) - calendar.timegm(time.localtime())
            self.log(2, 'Clock set')
            return None
        if command == 0x03:
            entries = b''
            for t, source, event, text in self.state['log']:
                entries += u16(0) + u16(1) + u64(t) + u16(source) + u16(event) + u16(len(text)) + text.encode('ascii') + b'\r\n'
            return ok(entries)
        if command == 0x10:
            return ok(bytes(16) + b''.join(b'\x02\xff' + u16(0x105) + self.record(a, i) for i, a in enumerate(animals)))
        if command == 0x11:
            a = self.find(p[0:6].rstrip(b'\0').decode('ascii'))
            if a is None:
                return bytes([0x00, command]) + u32(0)
            return ok(self.record(a, animals.index(a)))
        if command == 0x13:
            self.set_animal(p)
            return ok()
        if command == 0x18:
            self.set_attentions(p)
            return ok()
        if 0x30 <= command <= 0x39:
            key = str(command & 0xFE)
            if command & 1:
                self.state['settings'][key] = p.hex()
                self.log(30, 'Settings 0x%02X changed' % (command & 0xFE))
                return ok()
            return ok(bytes.fromhex(self.state['settings'][key]))
        if command == 0x3C:
            return ok(bytes.fromhex(self.state['rotary'].get(str(p[0]), (u16(p[0]) + u64(0)).hex())))
        if command == 0x3D:
            self.state['rotary'][str(struct.unpack_from('<H', p)[0])] = p.hex()
            self.save()
            return ok()
        if command == 0x3E:
            return ok(bytes.fromhex(self.state['calibration'].get('%d,%d' % (p[0], p[1]), (p[0:2] + u16(500)).hex())))
        if command == 0x3F:
            self.state['calibration']['%d,%d' % (p[0], p[1])] = p.hex()
            self.save()
            return ok()
        if command == 0x42:
            today = self.now() // 86400 * 86400
            chosen = [at for at in self.state['oop_attentions'] if p[0] == 0 or at['time'] >= today]
            return ok(u16(0x1FF) + bytes(14) + b''.join(self.oop_attention(at) for at in chosen))
        return bytes([0x00, command]) + u32(0)

    def serve(self, conn):
        with conn:
            while True:
                head = self.read(conn, 6)
                if head is None or head[0] != 0x01:
                    return
                payload = self.read(conn, struct.unpack_from('<I', head, 2)[0])
                if payload is None:
                    return
                with self.lock:
                    reply = self.answer(head[1], payload)
                if reply is not None:
                    conn.sendall(reply)

    @staticmethod
    def read(conn, count):
        data = b''
        while len(data) < count:
            try:
                chunk = conn.recv(count - len(data))
            except OSError:
                return None
            if not chunk:
                return None
            data += chunk
        return data

    # -- live messages ------------------------------------------------------------------------
    def event(self, words):
        """Changes the herd for one typed event and returns its datagram."""
        kind = words[0]
        now = self.now()
        if kind == 'stall':
            stall, side, who = int(words[1]), int(words[2]), words[3]
            if who == 'empty':
                return bytes([32, stall, side, 0]) + bytes(12)
            if who.startswith('tag:'):
                return bytes([32, stall, side, 4]) + u64(compress_eid(who[4:])) + bytes(4)
            return bytes([32, stall, side, 1]) + brand6(who) + bytes(6)
        a = self.find(words[1]) if kind not in ('unlinked',) else None
        if kind == 'yield':
            kg = float(words[2])
            stall = int(words[3]) if len(words) > 3 else 1
            side = int(words[4]) if len(words) > 4 else 0
            conductivity, seconds = 5.0, 360
            if a is not None:
                a['milkings'].append([now, kg, stall, 'LRC'[side], conductivity, seconds, 0.0])
                a['total_yield'] += kg
            return (bytes([33, 0, 0, 0, 0]) + brand6(words[1]) + bytes(8) + u64(now) + u8(stall) + u8(side) + u8(1)
                    + u8(0) + f32(kg) + f32(conductivity) + u16(seconds) + bytes(4) + f32(conductivity))
        if kind == 'oop':
            stall, visits, fa, fb = int(words[1]), int(words[3]), float(words[4]), float(words[5])
            a = self.find(words[2])
            today = now // 86400 * 86400
            if a is not None:
                a['oop_days'] = [d for d in a['oop_days'] if d[0] != today] + [[today, visits, 60 * visits, fa, 0.0, fb, 0.0]]
                a['oop_visit'] = now
            return (bytes([34, stall, 0, 1]) + brand6(words[2]) + u64(today) + u8(visits) + u8(0) + u32(60 * visits)
                    + f32(fa) + f32(0.0) + f32(fb) + f32(0.0))
        if kind == 'sorted':
            if a is not None:
                a['last_sorted'] = now
            return bytes([35, 0, 0, 0]) + brand6(words[1]) + u64(now)
        if kind == 'unlinked':
            return bytes([36, 0, 0, 0]) + u64(compress_eid(words[1])) + u64(now)
        if kind == 'flags':
            flags = int(words[2], 0)
            if a is not None:
                a['flags'] = flags
            return bytes([37, 0, 0, 0, 0]) + brand6(words[1]) + u64(flags)
        if kind == 'changed':
            return bytes([38, 0, 0, 0]) + brand6(words[1])
        raise ValueError('unknown event ' + kind)

    def read_events(self):
        sender = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
        sender.setsockopt(socket.SOL_SOCKET, socket.SO_BROADCAST, 1)
        for line in sys.stdin:
            words = line.split()
            if not words:
                continue
            try:
                with self.lock:
                    datagram = self.event(words)
                    self.log(40, ' '.join(words))
                sender.sendto(datagram, (self.args.udp_to, PORT))
            except (ValueError, IndexError) as e:
                print('micro-m5: %s' % e, file=sys.stderr, flush=True)


def main():
    parser = argparse.ArgumentParser(description='Stand-in for the Micro M5 controller.')
    parser.add_argument('--bind', default='127.0.0.1')
    parser.add_argument('--serial', default='M5-STANDIN')
    parser.add_argument('--version', default='3.64', help='the firmware version the control reports')
    parser.add_argument('--store', default='micro-m5.json', help='the JSON file of the herd, settings and logs')
    parser.add_argument('--udp-to', default='127.0.0.1', help='where the live messages go')
    args = parser.parse_args()
    controller = Controller(args)

    discovery = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    discovery.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    discovery.bind((args.bind, PORT_DISCOVERY))
    server = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind((args.bind, PORT))
    server.listen(4)

    def answer_discovery():
        while True:
            data, sender = discovery.recvfrom(64)
            if b'D' in data:
                discovery.sendto(('TELLETIA-MICRO:' + args.serial).encode('ascii'), sender)

    threading.Thread(target=answer_discovery, daemon=True).start()
    threading.Thread(target=controller.read_events, daemon=True).start()
    print('Micro M5 stand-in %s on %s, TCP %d, discovery UDP %d' % (args.serial, args.bind, PORT, PORT_DISCOVERY), flush=True)
    while True:
        conn, _ = server.accept()
        threading.Thread(target=controller.serve, args=(conn,), daemon=True).start()


if __name__ == '__main__':
    main()
