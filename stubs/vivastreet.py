# Stand-in for the vivastreet.co.uk site, on 127.0.0.1: serves the ads of vivastreet.tsv
# (id, title, name, phone) as search list pages of 5 ads and as ad pages.
# Usage: python3 stubs/vivastreet.py PORT
import os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "vivastreet.tsv"), encoding="utf-8") as f:
    ADS = [line.rstrip("\n").split("\t") for line in f if line.strip()]


class Site(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        query = parse_qs(url.query)
        if url.path == "/search":
            keyword = query.get("keyword", [""])[0].lower()
            page = int(query.get("page", ["1"])[0])
            found = [ad for ad in ADS if keyword in ad[1].lower()][(page - 1) * 5:page * 5]
            body = "".join('<a class="ad" href="/ad/%s">%s</a>\n' % (ad[0], ad[1]) for ad in found)
        else:
            ad = next((ad for ad in ADS if url.path == "/ad/" + ad[0]), None)
            if ad is None:
                return self.send_error(404)
            body = '<h1>%s</h1><span class="name">%s</span>' % (ad[1], ad[2])
            if ad[3]:
                body += '<span class="phone">%s</span>' % ad[3]
        data = ("<html><body>%s</body></html>" % body).encode("utf-8")
        self.send_response(200)
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Site).serve_forever()
