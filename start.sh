#!/usr/bin/env bash
# Starts Poker Logger: machine setup, build, then the exe under Mono, on $DISPLAY or on an Xvfb of
# its own when there is none.
set -euo pipefail
cd "$(dirname "$0")"
bash setup.sh
dotnet build src/PokerLogger.csproj -c Release -v quiet -nologo
# The code writes dates and parses numbers in the Swedish form, and uses backslash paths.
export LANG=sv_SE.UTF-8 MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then
	exec mono src/bin/Release/net48/PokerLogger.exe
else
	exec xvfb-run -a mono src/bin/Release/net48/PokerLogger.exe
fi
