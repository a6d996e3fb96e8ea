#!/usr/bin/env bash
# Restores and builds the whole solution, then runs the tests under Mono with the xunit console
# runner, ending in a line 'N passed, N failed'.
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build Enterprise.sln -c Debug -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
set +e
mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -xml tests/bin/results.xml | tee tests/bin/results.txt
status=${PIPESTATUS[0]}
set -e
python3 - <<'PY'
import xml.etree.ElementTree as ET
r = ET.parse('tests/bin/results.xml').getroot()
t = sum(int(a.get('total')) for a in r.iter('assembly'))
f = sum(int(a.get('failed')) + int(a.get('errors', 0)) for a in r.iter('assembly'))
s = sum(int(a.get('skipped')) for a in r.iter('assembly'))
print(f"{t - f - s} passed, {f} failed, {s} skipped")
PY
exit $status
