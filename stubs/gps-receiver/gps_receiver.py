#!/usr/bin/env python3
"""GPS receiver stand-in (a device) for geoSync3.

Creates a pseudo terminal with socat (default link /tmp/gps0) and writes NMEA 0183 sentences
with checksums to it once a second: RMC, GGA, GSA, GSV and GST for a position moving along a
course at a speed, with a GPS constellation of 12 satellites (plus one SBAS satellite with
--dgps) whose azimuths and elevations drift slowly. Point the program's GPS settings
(GPS > 설정 > GPS 설정, 포트) at the link path, e.g. /tmp/gps0.

  python3 stubs/gps-receiver/gps_receiver.py [--port /tmp/gps0] [--lat 37.5665]
      [--lon 126.9780] [--alt 38.0] [--course 45] [--speed 1.5] [--dgps]

--course is degrees from true north, --speed m/s. Stop with Ctrl+C.
(Internally the script runs socat, which starts this script again with --emit to write the
sentences on its standard output; socat is offered again after the program closes the port.)
"""
import argparse
import math
import os
import shlex
import signal
import subprocess
import sys
import time
from datetime import datetime, timezone

R_EARTH = 6378137.0


def checksum(body):
    c = 0
    for ch in body:
        c ^= ord(ch)
    return "%02X" % c


def sentence(body):
    return "$%s*%s\r\n" % (body, checksum(body))


def nmea_angle(value, is_lat):
    hemi = ("N" if value >= 0 else "S") if is_lat else ("E" if value >= 0 else "W")
    value = abs(value)
    deg = int(value)
    minutes = (value - deg) * 60
    if is_lat:
        return "%02d%07.4f" % (deg, minutes), hemi
    return "%03d%07.4f" % (deg, minutes), hemi


def constellation(t, dgps):
    """(prn, elevation, azimuth, snr) of the satellites above the horizon at time t (s)."""
    sats = []
    for i in range(12):
        prn = [2, 5, 7, 9, 12, 13, 15, 18, 21, 24, 27, 30][i]
        az = (i * 30 + t * 0.004) % 360
        el = 10 + 75 * abs(math.sin(math.radians(i * 37 + t * 0.002)))
        snr = int(25 + el / 4)
        sats.append((prn, round(el), round(az), snr))
    if dgps:
        sats.append((50, 48, 155, 40))
    return sats


def position(args, t):
    """Position after t seconds along the course at the speed from the start position."""
    d = args.speed * t
    c = math.radians(args.course)
    lat = args.lat + math.degrees(d * math.cos(c) / R_EARTH)
    mid = math.radians((lat + args.lat) / 2)
    lon = args.lon + math.degrees(d * math.sin(c) / (R_EARTH * math.cos(mid)))
    return lat, lon


def emit(args):
    out = sys.stdout
    while True:
        now = datetime.now(timezone.utc)
        t = time.time() - args.t0
        lat, lon = position(args, t)
        hms = now.strftime("%H%M%S") + ".00"
        dmy = now.strftime("%d%m%y")
        la, ns = nmea_angle(lat, True)
        lo, ew = nmea_angle(lon, False)
        sats = constellation(t, args.dgps)
        used = [s[0] for s in sats if s[1] >= 15][:12]
        quality = 2 if args.dgps else 1
        hdop, pdop, vdop = 0.9, 1.6, 1.3
        knots = args.speed * 3600 / 1852
        lines = [
            "GPRMC,%s,A,%s,%s,%s,%s,%.2f,%.1f,%s,,,%s" % (hms, la, ns, lo, ew, knots, args.course, dmy, "D" if args.dgps else "A"),
            "GPGGA,%s,%s,%s,%s,%s,%d,%02d,%.1f,%.1f,M,26.5,M,%s,%s" % (
                hms, la, ns, lo, ew, quality, len(used), hdop, args.alt, "1.0" if args.dgps else "", "0000" if args.dgps else ""),
            "GPGSA,A,3,%s,%.1f,%.1f,%.1f" % (",".join(["%02d" % p for p in used] + [""] * (12 - len(used))), pdop, hdop, vdop),
        ]
        n = (len(sats) + 3) // 4
        for k in range(n):
            group = sats[k * 4:k * 4 + 4]
            fields = ",".join("%02d,%02d,%03d,%02d" % s for s in group)
            lines.append("GPGSV,%d,%d,%02d,%s" % (n, k + 1, len(sats), fields))
        err = 0.6 if args.dgps else 2.5
        lines.append("GPGST,%s,%.1f,%.1f,%.1f,0.0,%.1f,%.1f,%.1f" % (hms, err * 1.5, err, err, err, err, err * 1.8))
        out.write("".join(sentence(b) for b in lines))
        out.flush()
        time.sleep(1.0 - (time.time() % 1.0))


def main():
    p = argparse.ArgumentParser(description="NMEA GPS receiver stand-in on a pseudo terminal")
    p.add_argument("--port", default="/tmp/gps0", help="link path of the pseudo terminal")
    p.add_argument("--lat", type=float, default=37.5665)
    p.add_argument("--lon", type=float, default=126.9780)
    p.add_argument("--alt", type=float, default=38.0)
    p.add_argument("--course", type=float, default=45.0, help="degrees from true north")
    p.add_argument("--speed", type=float, default=1.5, help="m/s")
    p.add_argument("--dgps", action="store_true", help="differential fix with an SBAS satellite")
    p.add_argument("--emit", action="store_true", help=argparse.SUPPRESS)
    p.add_argument("--t0", type=float, default=0.0, help=argparse.SUPPRESS)
    args = p.parse_args()
    if args.emit:
        try:
            emit(args)
        except (BrokenPipeError, KeyboardInterrupt):
            pass
        return
    me = os.path.abspath(__file__)
    child = [sys.executable, me, "--emit", "--t0", repr(time.time()), "--lat", str(args.lat), "--lon", str(args.lon),
             "--alt", str(args.alt), "--course", str(args.course), "--speed", str(args.speed)] + (["--dgps"] if args.dgps else [])
    # wait-slave: the sentences start when the program opens the port; socat ends when it
    # closes the port, and the loop offers the port again (the position keeps moving on).
    cmd = ["socat", "-d", "-d", "pty,raw,echo=0,wait-slave,link=%s" % args.port,
           "SYSTEM:%s" % " ".join(shlex.quote(a) for a in child)]
    print("GPS receiver stand-in on %s (Ctrl+C stops)" % args.port, file=sys.stderr)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    proc = None
    try:
        while True:
            began = time.time()
            proc = subprocess.Popen(cmd)
            proc.wait()
            if time.time() - began < 1:
                time.sleep(1)
    except KeyboardInterrupt:
        pass
    finally:
        if proc is not None and proc.poll() is None:
            proc.terminate()
            proc.wait()


if __name__ == "__main__":
    main()
