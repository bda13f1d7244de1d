#!/usr/bin/env python3
"""Stand-in for the Ebookapi web server (a PHP site that can't be had here), written from the calls
in src/Program.cs. It serves the table pages from DIR/<name>.json and the pictures under DIR/files.

    python3 stubs/ebookapi.py [--port 8080] [--data DIR]
"""
import argparse, hashlib, json, os, urllib.parse
from http.server import HTTPServer, BaseHTTPRequestHandler

PREFIX = "/index.php/Admin/Ebookapi/"


def find_file(files, code):
    for folder, _, names in os.walk(files):
        for name in names:
            path = os.path.join(folder, name)
            rel = os.path.relpath(path, files).replace(os.sep, "/")
            if rel.replace(".", "_").replace("/", "___") == code:
                return path


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        path = urllib.parse.urlsplit(self.path).path
        if not path.startswith(PREFIX):
            return self.send_error(404)
        parts = path[len(PREFIX):].split("/")
        if parts[0] in ("getmd5", "getfile") and len(parts) == 3 and parts[1] == "file":
            found = find_file(os.path.join(self.server.data, "files"), urllib.parse.unquote(parts[2]))
            if not found:
                return self.send_error(404)
            body = open(found, "rb").read()
            if parts[0] == "getmd5":
                body = hashlib.md5(body).hexdigest().encode()
            return self.answer(body)
        page = os.path.join(self.server.data, parts[0] + ".json")
        rest = [p for p in parts[1:] if p]
        if not parts[0] or not os.path.isfile(page) or rest and (len(rest) != 2 or rest[0] != "querystr"):
            return self.send_error(404)
        rows = json.load(open(page, encoding="utf-8"))
        if rest:
            rows = [r for r in rows if r.get("leibie") == urllib.parse.unquote(rest[1])]
        self.answer(json.dumps(rows).encode())

    def answer(self, body):
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=8080)
    parser.add_argument("--data", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "data"))
    args = parser.parse_args()
    server = HTTPServer(("127.0.0.1", args.port), Handler)
    server.data = args.data
    server.serve_forever()
