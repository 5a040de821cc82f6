#!/usr/bin/python3
"""A plain stand-in for the recorder's network side, not the recorder: it lets the program's
Receive, Send, New-from-device and clock sync run on this machine (127.0.0.1 only).

- FTP on port 21 (Debian's python3-pyftpdlib): any user and password; /Internal/ is FOLDER.
- The Modbus-TCP-like frames that MainForm.Import.cs and ClockForm.cs send, on --port:
  FC03 30003 (connected: register high byte 1), FC03 30013 (time zone: 16 data bytes, a
  little-endian double of UTC offset hours), FC16 30007 (file name, its bytes follow the
  header), FC16 30008 (set clock, an 8-byte OADate follows the header), FC16 30009 (done).
- A FOLDER without FileList.ini gets one: [General] Device=PR, [CustomPage] for its C<n>.dat.

    /usr/bin/python3 stubs/device/recorder.py FOLDER [--port 502] [--utc-offset HOURS] [--parent PID]
"""
import argparse
import datetime
import logging
import os
import socketserver
import struct
import sys
import tempfile
import threading
import time

from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.filesystems import AbstractedFS
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

HOST = "127.0.0.1"
OADATE_ZERO = datetime.datetime(1899, 12, 30)


class AnyUser(DummyAuthorizer):
    """Every user and password logs in, to the same root, with every permission."""

    def __init__(self, root):
        DummyAuthorizer.__init__(self)
        self.root = root

    def validate_authentication(self, username, password, handler):
        pass

    def get_home_dir(self, username):
        return self.root

    def has_perm(self, username, perm, path=None):
        return True

    def get_perms(self, username):
        return "elradfmwMT"

    def get_msg_login(self, username):
        return "Login successful."

    def get_msg_quit(self, username):
        return "Goodbye."


class DeviceFS(AbstractedFS):
    """The root holds Internal, a link to FOLDER; paths in FOLDER are the device's too."""
    folder = ""

    def validpath(self, path):
        real = self.realpath(path)
        return AbstractedFS.validpath(self, path) or real == self.folder or real.startswith(self.folder + os.sep)


class Frames(socketserver.BaseRequestHandler):
    """One connection: 12-byte headers, each answered in one send."""

    def read(self, count):
        data = b""
        while len(data) < count:
            part = self.request.recv(count - len(data))
            if not part:
                raise EOFError
            data += part
        return data

    def handle(self):
        try:
            while True:
                head = self.read(12)
                func, reg, qty = head[7], head[8] << 8 | head[9], head[10] << 8 | head[11]
                if func == 3 and reg == 30003:
                    data = b"\x01\x01" + bytes(2 * qty - 2)
                elif func == 3 and reg == 30013:
                    data = struct.pack("<d", self.server.utc_offset) + bytes(8)
                elif func == 3:
                    self.reply(head, bytes([0x83, 2]))
                    continue
                else:
                    self.wrote(reg, self.read(qty) if reg in (30007, 30008) else self.read(self.read(1)[0]))
                    self.reply(head, head[7:12])
                    continue
                self.reply(head, bytes([3, len(data)]) + data)
        except (EOFError, ConnectionError):
            pass

    def reply(self, head, pdu):
        self.request.sendall(head[0:4] + struct.pack(">H", len(pdu) + 1) + head[6:7] + pdu)

    def wrote(self, reg, payload):
        if reg == 30007:
            say("file " + payload.decode("utf-16-le"))
        elif reg == 30008:
            clock = OADATE_ZERO + datetime.timedelta(days=struct.unpack("<d", payload)[0])
            self.server.clock_offset = clock - datetime.datetime.now()
            say("clock set to " + clock.strftime("%Y-%m-%d %H:%M:%S"))
        elif reg == 30009:
            say("done")


def say(text):
    print(text, flush=True)


def write_file_list(folder):
    """FileList.ini saying what this is, when FOLDER has none."""
    path = os.path.join(folder, "FileList.ini")
    if os.path.exists(path):
        return
    lines = ["[General]", "Device=PR", "[CustomPage]"]
    lines += ["C%d=C%d" % (i, i) for i in range(8) if os.path.exists(os.path.join(folder, "C%d.dat" % i))]
    with open(path, "w", newline="\r\n") as f:
        f.write("\n".join(lines) + "\n")


def watch(pid):
    """Ends this stand-in when the process that started it is gone."""
    while True:
        time.sleep(0.5)
        try:
            os.kill(pid, 0)
        except ProcessLookupError:
            os._exit(0)


def bind(make):
    """A stand-in that a crashed run left may still hold the port for a moment."""
    for attempt in range(20):
        try:
            return make()
        except OSError:
            if attempt == 19:
                raise
            time.sleep(0.5)


def main():
    parser = argparse.ArgumentParser(description="Stand-in for the recorder's FTP and Modbus-like frames.")
    parser.add_argument("folder", help="the folder served as /Internal/")
    parser.add_argument("--port", type=int, default=502, help="the frames' TCP port (the project's m_TcpPort)")
    parser.add_argument("--utc-offset", type=float, default=None, help="the device's UTC offset in hours")
    parser.add_argument("--parent", type=int, default=0, help="end when this process ends")
    args = parser.parse_args()
    folder = os.path.realpath(args.folder)
    offset = args.utc_offset
    if offset is None:
        offset = datetime.datetime.now().astimezone().utcoffset().total_seconds() / 3600
    if args.parent:
        threading.Thread(target=watch, args=(args.parent,), daemon=True).start()
    write_file_list(folder)
    logging.basicConfig(level=logging.WARNING)

    # The FTP root: one folder for whichever stand-in holds port 21, its Internal linked to FOLDER.
    root = os.path.join(tempfile.gettempdir(), "recorder-ftp-%d" % os.getuid())
    DeviceFS.folder = folder
    handler = FTPHandler
    handler.authorizer = AnyUser(root)
    handler.abstracted_fs = DeviceFS
    ftp = bind(lambda: FTPServer((HOST, 21), handler))
    os.makedirs(root, exist_ok=True)
    if os.path.lexists(os.path.join(root, "Internal")):
        os.remove(os.path.join(root, "Internal"))
    os.symlink(folder, os.path.join(root, "Internal"))

    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer.daemon_threads = True
    frames = bind(lambda: socketserver.ThreadingTCPServer((HOST, args.port), Frames))
    frames.utc_offset = offset
    frames.clock_offset = datetime.timedelta(0)
    threading.Thread(target=frames.serve_forever, daemon=True).start()
    say("ready: ftp %s:21 /Internal/ = %s, frames on port %d, UTC offset %g h" % (HOST, folder, args.port, offset))
    try:
        ftp.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    sys.exit(main())
