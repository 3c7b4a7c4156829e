#!/bin/bash
# Starts the gloss meter stand-in on a pseudo-terminal, then the program, which finds the meter's
# port in the registry; stops the meter when the program ends. Arguments go to the meter stand-in:
# its model name and readings, for example: ./start.sh WG60 -/55.2/- -/57.0/-
cd "$(dirname "$0")"
coproc METER { exec mono stubs/GlossMeter/bin/Debug/net48/GlossMeter.exe "$@"; }
read -r port <&"${METER[0]}"
echo "meter stand-in on $port"
cd WinFrm_Gloss/bin/Debug/net48
if [ -n "$DISPLAY" ]; then mono WinFrm_Gloss.exe; else xvfb-run -a mono WinFrm_Gloss.exe; fi
exec {METER[1]}>&-
wait
