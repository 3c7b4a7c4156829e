#!/bin/bash
# Sets a Debian machine up (as root): Mono, SQLite for Mono, Xvfb, gcc, and CUPS with the
# cups-pdf printer as the default printer when there is none.
set -e
apt-get update
DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete libmono-sqlite4.0-cil xvfb xauth cups printer-driver-cups-pdf gcc
running() { lpstat -r 2>/dev/null | grep -q '^scheduler is running'; }
running || cupsd
until running; do sleep 0.5; done
if ! lpstat -d 2>/dev/null | grep -q '^system default destination'; then
    lpstat -v PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
    lpadmin -d PDF
fi
