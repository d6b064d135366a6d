#!/usr/bin/env bash
# Builds all four parts, the stand-ins and the tests, then runs every test under Mono in a virtual X display.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build TALNOVIO.slnx -c Release
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
set +e
xvfb-run -a -s "-screen 0 1280x800x24 -noreset" mono "$runner" tests/bin/TALNOVIO.Tests.dll -noshadow -noappdomain -parallel none -xml tests/bin/results.xml
status=$?
set -e
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("tests/bin/results.xml").getroot().find("assembly")
for t in a.iter("test"):
    if t.get("result") == "Fail":
        print("failed: " + t.get("name"))
        for part in ("message", "stack-trace"):
            print("\n".join(("  " + (t.findtext("failure/" + part) or "")).splitlines()[:6]))
print("xunit: %s passed, %s failed, %s skipped" % (int(a.get("passed")), int(a.get("failed")) + int(a.get("errors", 0)), int(a.get("skipped"))))
PY
exit $status
