#!/usr/bin/env python3
"""Stand-in for the company's scan web service (vmi<version>.php), which can't be had here.

Listens on 127.0.0.1 (port 8765, or SCANSERVICE_PORT); the programs reach it through
http_proxy, so a request arrives with the full service address as its path. It answers what
WebCall sends: a form field `vmi` holding JSON with requestType getInvn, getBin, getVersion or
submitOrders, and a text/xml POST of a send file. Inventory and bin records and the version come
from scanservice_data.json beside it. Posted send files are kept in SCANSERVICE_DIR
(/tmp/scanservice by default). It checks no password. Like a web server with compression on, it
gzips a reply when the request's Accept-Encoding allows gzip.
"""
import gzip
import json
import os
import sys
import xml.etree.ElementTree as ET
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

HERE = os.path.dirname(os.path.abspath(__file__))
with open(os.path.join(HERE, "scanservice_data.json")) as f:
    DATA = json.load(f)
KEEP_DIR = os.environ.get("SCANSERVICE_DIR", "/tmp/scanservice")


def keep(name, xml_text):
    """Stores a send file and returns the count of its Order elements."""
    os.makedirs(KEEP_DIR, exist_ok=True)
    with open(os.path.join(KEEP_DIR, os.path.basename(name)), "w", encoding="utf-8") as f:
        f.write(xml_text)
    return len(ET.fromstring(xml_text.encode("utf-8")).findall("Order"))


def lookup(table, key, **extra):
    record = DATA[table].get(key.strip())
    return {"success": True, "data": dict(record, **extra)} if record else {"success": False}


def answer(request):
    kind = request.get("requestType")
    if kind == "getInvn":
        return lookup("inventory", request.get("invnNum", ""))
    if kind == "getBin":
        bin_ref = request.get("binRef", "")
        return lookup("bins", bin_ref, binRef=bin_ref.strip())
    if kind == "getVersion":
        return {"success": True, "version": DATA["version"]}
    if kind == "submitOrders":
        return {"success": True, "orders": keep(request["filename"], request["xml"])}
    return {"success": False, "error": "unknown requestType"}


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        try:
            if self.headers.get("Content-Type", "").startswith("text/xml"):
                name = datetime.now().strftime("posted-%Y%m%d-%H%M%S-%f.xml")
                reply = '<?xml version="1.0" encoding="utf-8"?><Reply><Success>true</Success><Orders>%d</Orders></Reply>' % keep(name, body)
                self.send(200, "text/xml", reply)
            else:
                request = json.loads(parse_qs(body)["vmi"][0])
                self.send(200, "application/json", json.dumps(answer(request)))
        except (KeyError, ValueError, ET.ParseError) as ex:
            self.send(400, "application/json", json.dumps({"success": False, "error": str(ex)}))

    def send(self, status, content_type, text):
        data = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        if "gzip" in self.headers.get("Accept-Encoding", ""):
            data = gzip.compress(data)
            self.send_header("Content-Encoding", "gzip")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    port = int(os.environ.get("SCANSERVICE_PORT", "8765"))
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
