#!/usr/bin/env bash
# Starts the built program under Mono, with the registry stand-in; under Xvfb when there is no display.
here="$(cd "$(dirname "$0")" && pwd)"
export MONO_REGISTRY_PATH="$here/stubs/registry"
if [ -z "${DISPLAY:-}" ]; then
  exec xvfb-run -a mono "$here/src/bin/Debug/net48/Bot.exe" "$@"
fi
exec mono "$here/src/bin/Debug/net48/Bot.exe" "$@"
