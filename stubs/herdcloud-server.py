#!/usr/bin/env python3
"""Stand-in for the herd-cloud servers that 008 calls: the cloud data API of
data.herdcloud.example (/api/v2/app), the same API of the test server test.herdcloud.example
(served here under /test/api/v2/app), and the program update server (/lorbevio/v5.0/).

    herdcloud-server.py [--port N] [--version V] [--payload FILE] [--account NAME:PASSWORD ...]
                        [--store FILE]

It listens on 127.0.0.1 only (--port 0 takes a free port) and first prints its root,
http://127.0.0.1:PORT. The update check is answered with --version, the installer download with
the --payload file (404 without one). It keeps the accounts, animals and groups it is sent, in
memory and, with --store, in that JSON file. A log-in's reply is the bearer token the other calls
send. An account belongs to the server it registered on (--account ones to the production
server); on the other one its calls are refused with ErrorTestAccount or ErrorProductionAccount.
A name already registered is refused in the Result of a 200 reply (ErrorNameTaken), the only
registration reply whose body the program reads.
"""
import argparse, hashlib, json, os, secrets, threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

parser = argparse.ArgumentParser()
parser.add_argument("--port", type=int, default=8080)
parser.add_argument("--version", default="0.0")
parser.add_argument("--payload")
parser.add_argument("--account", action="append", default=[])
parser.add_argument("--store")
args = parser.parse_args()

store = {"accounts": {}, "animals": {}, "groups": {}}
if args.store and os.path.exists(args.store):
    with open(args.store) as f:
        store = json.load(f)
for account in args.account:
    name, password = account.split(":", 1)
    store["accounts"][name] = {"Name": name, "Email": "", "Secret": hashlib.sha256(password.encode()).hexdigest(),
                               "MicroSerial": "", "Test": False}
tokens = {}
lock = threading.Lock()


def save():
    if args.store:
        with open(args.store, "w") as f:
            json.dump(store, f, indent=1)


class Handler(BaseHTTPRequestHandler):
    def reply(self, code, body, content_type="application/json"):
        data = body if isinstance(body, bytes) else (body if isinstance(body, str) else json.dumps(body)).encode()
        self.send_response(code)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def api_call(self):
        """The call's name after the API root, whether it came to the test server, and the
        account of its bearer token; or an error sent."""
        path = self.path.split("?")[0]
        test = path.startswith("/test/")
        if test:
            path = path[5:]
        if not path.startswith("/api/v2/app/"):
            return self.reply(404, {"Result": "ErrorNotFound", "Message": path})
        call = path[len("/api/v2/app/"):]
        if call in ("auth", "register"):
            return call, test, None
        authorization = self.headers.get("Authorization", "")
        account = store["accounts"].get(tokens.get(authorization[len("Bearer "):])) if authorization.startswith("Bearer ") else None
        if account is None:
            return self.reply(401, {"Result": "ErrorNotLoggedIn", "Message": "Log in first"})
        if account["Test"] != test:
            result = "ErrorTestAccount" if account["Test"] else "ErrorProductionAccount"
            return self.reply(403, {"Result": result, "Message": "The account is on the other server"})
        return call, test, account

    def do_GET(self):
        path = self.path.split("?")[0]
        if path == "/lorbevio/v5.0/update.php":
            return self.reply(200, args.version, "text/plain")
        if path == "/lorbevio/v5.0/payloads/TELLETIA.Lorbevio.Setup.msi":
            if not args.payload:
                return self.reply(404, "No installer", "text/plain")
            with open(args.payload, "rb") as f:
                return self.reply(200, f.read(), "application/octet-stream")
        found = self.api_call()
        if not found:
            return
        call, test, account = found
        if call == "user":
            return self.reply(200, {"Name": account["Name"], "Email": account["Email"], "State": "Active",
                                    "MicroControls": []})
        animal = store["animals"].get(account["Name"], {}).get(call[len("animal/"):]) if call.startswith("animal/") else None
        if animal is None:
            return self.reply(404, {"Result": "ErrorNotFound", "Message": call})
        return self.reply(200, animal)

    def do_POST(self):
        found = self.api_call()
        if not found:
            return
        call, test, account = found
        body = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"null")
        with lock:
            if call == "auth":
                known = store["accounts"].get(body["Name"])
                if known is None or known["Secret"] != body["Password"]:
                    return self.reply(401, {"Result": "ErrorLogIn", "Message": "Wrong name or password"})
                token = secrets.token_hex(16)
                tokens[token] = known["Name"]
                return self.reply(200, token, "text/plain")
            if call == "register":
                if body["Name"] in store["accounts"]:
                    return self.reply(200, {"Result": "ErrorNameTaken", "Message": body["Name"]})
                store["accounts"][body["Name"]] = {"Name": body["Name"], "Email": body["Email"], "Secret": body["Secret"],
                                                   "MicroSerial": body["MicroSerial"], "Test": test}
                save()
                return self.reply(200, {"Result": "OK", "Message": "Registered"})
            parts = call.split("/")
            if parts[0] == "animal" and len(parts) == 3:
                store["animals"].setdefault(account["Name"], {})[parts[1]] = body
            elif parts[0] == "group" and len(parts) == 2:
                store["groups"].setdefault(account["Name"], {})[parts[1]] = body
            else:
                return self.reply(404, {"Result": "ErrorNotFound", "Message": call})
            save()
            return self.reply(200, {"Result": "OK", "Message": call})


server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
print("http://127.0.0.1:%d" % server.server_address[1], flush=True)
server.serve_forever()
