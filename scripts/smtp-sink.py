#!/usr/bin/env python3
"""SMTP stand-in for the notification mails: accepts every message on 127.0.0.1 and writes it, as received, to
<folder>/<time>-<n>.eml, with the envelope sender and recipients in X-Envelope-From / X-Envelope-To lines on top.
Usage: smtp-sink.py PORT FOLDER (python3's smtpd module, present up to Python 3.11)."""
import itertools, os, sys, time, warnings

warnings.simplefilter("ignore", DeprecationWarning)
import asyncore, smtpd  # noqa: E402

port, folder = int(sys.argv[1]), sys.argv[2]
os.makedirs(folder, exist_ok=True)
counter = itertools.count(1)


class Sink(smtpd.SMTPServer):
    def process_message(self, peer, mailfrom, rcpttos, data, **kwargs):
        name = os.path.join(folder, "%d-%d.eml" % (time.time() * 1000, next(counter)))
        envelope = "X-Envelope-From: %s\r\nX-Envelope-To: %s\r\n" % (mailfrom, ", ".join(rcpttos))
        with open(name + ".part", "wb") as f:
            f.write(envelope.encode() + data)
        os.rename(name + ".part", name)  # a reader never sees half a mail


Sink(("127.0.0.1", port), None, decode_data=False)
asyncore.loop()
