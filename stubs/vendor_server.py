#!/usr/bin/env python3
# Stand-in for the vendor's web server (www.vendor.example), which can't be had here. The chapter
# editor reaches it unchanged through http_proxy=http://127.0.0.1:PORT. getversion.php answers the
# current version given as the second argument (1.3.0 when none is given); checkkey.php, the
# licence server, always refuses; every other page is not found.
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8642
VERSION = sys.argv[2] if len(sys.argv) > 2 else "1.3.0"


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        path = urlsplit(self.path).path
        if path.endswith("/getversion.php"):
            self.reply(200, VERSION)
        elif path.endswith("/checkkey.php"):
            self.reply(200, "INVALID")
        else:
            self.reply(404, "Not found")

    def reply(self, status, body):
        data = body.encode("ascii")
        self.send_response(status)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
