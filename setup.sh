#!/usr/bin/env bash
# Installs what the build, the tests and the start need on a Debian machine (x86-64 or arm64). Safe to run twice.
set -euo pipefail
SUDO=""; [ "$(id -u)" -ne 0 ] && SUDO="sudo"
$SUDO apt-get update -qq
DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq --no-install-recommends \
  libsdl2-2.0-0 libopenal-dev xvfb xauth libgl1-mesa-dri \
  libfreeimage-dev fonts-dejavu-core ffmpeg xdotool imagemagick >/dev/null
for t in ffmpeg ffprobe; do $SUDO ln -sf "$(command -v $t)" /usr/local/bin/mgcb-$t; done
cd "$(dirname "$0")" && dotnet tool restore
