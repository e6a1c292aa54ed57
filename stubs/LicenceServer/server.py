#!/usr/bin/env python3
"""Stand-in for the vendor's licence server (its CustomerDetails.aspx page), which cannot be
reached here. src/frmLogin.cs checkRegOnline requests
<base>CustomerDetails.aspx?CName=<id>&PName=SEPA&SCom=<name> and cuts the values out of the
spans IDcompany, IDProduct, IDExp and IDPaid. This server echoes CName and PName, gives an
empty expiry, and always answers "No" for paid: a licence is never shown as paid.
Any other request gets 404.

Usage: python3 server.py [PORT]   (binds 127.0.0.1, default port 8765, logs nothing)
"""
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

PAGE = """<html><head><title>Customer Details</title></head><body><form>
<span id="IDPaid">{paid}</span>
<span id="IDExp">{exp}</span>
<span id="IDProduct">{product}</span>
<span id="IDcompany">{company}</span>
</form></body></html>
"""


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        if not url.path.lower().endswith("/customerdetails.aspx"):
            self.send_error(404)
            return
        query = parse_qs(url.query, keep_blank_values=True)

        # Only < and > are escaped, so no "</span>" can be echoed, and a name with '&' or
        # quotes comes out as it was sent.
        def arg(name):
            return query.get(name, [""])[0].replace("<", "&lt;").replace(">", "&gt;")

        # The paid and expiry spans come first, so no echoed text can be mistaken for them.
        body = PAGE.format(paid="No", exp="", product=arg("PName"), company=arg("CName"))
        data = body.encode("utf-8")
        # No Content-Length: the body ends when the connection closes. frmLogin never closes
        # its response, and Mono keeps a connection in use (two per host) until it reads EOF,
        # so with a length the third request in one process would hang until it times out.
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Connection", "close")
        self.end_headers()
        self.wfile.write(data)

    def do_other(self):
        self.send_error(404)

    do_HEAD = do_POST = do_PUT = do_DELETE = do_PATCH = do_OPTIONS = do_other

    def log_message(self, format, *args):
        pass


def main():
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()


if __name__ == "__main__":
    main()
