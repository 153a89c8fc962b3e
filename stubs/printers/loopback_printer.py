#!/usr/bin/env python3
# Stand-in for a network printer: listens on loopback and keeps every job it receives (all the bytes of
# one connection) as a file job-N.bin in a folder. Usage: loopback_printer.py PORT FOLDER
import os
import socketserver
import sys
import threading

port, folder = int(sys.argv[1]), sys.argv[2]
os.makedirs(folder, exist_ok=True)
lock = threading.Lock()


class Job(socketserver.StreamRequestHandler):
    def handle(self):
        data = self.rfile.read()
        with lock:
            count = len([name for name in os.listdir(folder) if name.startswith("job-")])
            path = os.path.join(folder, "job-%d.bin" % (count + 1))
            with open(path + ".part", "wb") as job:
                job.write(data)
            os.rename(path + ".part", path)
        print("printed %s (%d bytes)" % (path, len(data)), flush=True)


socketserver.ThreadingTCPServer.allow_reuse_address = True
with socketserver.ThreadingTCPServer(("127.0.0.1", port), Job) as server:
    server.serve_forever()
