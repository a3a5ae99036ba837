#!/usr/bin/env bash
# Builds the site and the tests, starts the site on a fresh database (start.sh) and runs the
# tests under Mono; ends with the line "N passed, N failed" and fails when a test fails.
set -u
cd "$(dirname "$0")/.."
dotnet build tests/telraria.Tests.csproj -v q -nologo || exit 1
mkdir -p run
rm -f run/test.db* src/Photos/T*.jpg
DATA=run/test.db setsid bash start.sh > run/test-site.log 2>&1 &
site=$!
trap 'kill -- -$site 2>/dev/null' EXIT
for i in $(seq 1 90); do
  curl -s -o /dev/null -m 60 http://127.0.0.1:8080/Default.aspx && break
  sleep 2
done
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
mono "$runner" tests/bin/Debug/net48/telraria.Tests.dll -noshadow -xml run/test-results.xml
python3 - <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse('run/test-results.xml').getroot().find('assembly')
passed, failed = int(a.get('passed')), int(a.get('failed'))
print(f"{passed} passed, {failed} failed")
sys.exit(1 if failed or passed == 0 else 0)
PY
