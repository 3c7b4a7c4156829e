#!/bin/bash
# Builds everything (the kernel32 stand-in with gcc, then every project);
# "./build.sh test" also runs every test under Xvfb.
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -Wall -o stubs/kernel32/libkernel32.so stubs/kernel32/kernel32.c
dotnet build Gloss.slnx -nologo -v q
if [ "$1" = test ]; then
    runner="$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
    out=$(xvfb-run -a mono "$runner" tests/Gloss.Tests/bin/Debug/net48/Gloss.Tests.dll -noshadow 2>&1) && rc=0 || rc=$?
    echo "$out"
    if [[ $out =~ Total:\ ([0-9]+),\ Errors:\ ([0-9]+),\ Failed:\ ([0-9]+),\ Skipped:\ ([0-9]+) ]]; then
        echo "$((BASH_REMATCH[1] - BASH_REMATCH[2] - BASH_REMATCH[3] - BASH_REMATCH[4])) passed, $((BASH_REMATCH[2] + BASH_REMATCH[3])) failed, ${BASH_REMATCH[4]} skipped"
    fi
    exit $rc
fi
