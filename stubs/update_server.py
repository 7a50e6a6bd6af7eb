#!/usr/bin/env python3
"""Stand-in for the update server that ヘルプ > 最新バージョンチェック asks (Module1.fl).

A plain HTTP server on 127.0.0.1. A GET, also in proxy form with a whole address, is answered
with the file found at the address's path under the folder named on the command line, or 404.
The program reaches it as a proxy: Options > 最新バージョン > プロキシを設定する, host 127.0.0.1
and the port given here.

    python3 stubs/update_server.py FOLDER [PORT]
"""
import http.server
import os
import sys
import urllib.parse


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        path = urllib.parse.urlsplit(self.path).path
        name = os.path.normpath(os.path.join(self.server.folder, path.lstrip("/")))
        if not name.startswith(self.server.folder + os.sep) or not os.path.isfile(name):
            self.send_error(404)
            return
        with open(name, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def main():
    server = http.server.HTTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 8080), Handler)
    server.folder = os.path.abspath(sys.argv[1])
    print("serving %s on 127.0.0.1:%d" % (server.folder, server.server_address[1]), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
