#!/bin/bash
# Builds the program and its tests, (re)starts the database stand-in, and runs the tests under
# Mono; ends with a "N passed, N failed" line.
set -e
root="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
cd "$root"
dotnet build BulkAdministrationManager.csproj -c Release -v q -nologo
dotnet build tests/BulkAdministrationManager.Tests -c Release -v q -nologo
bash stubs/UnityDirDb/start.sh
rm -rf "${BAM_RUN:-/tmp/bam}/registry"
bash bam.sh /? > /dev/null   # prepares the registry that the tests' own process reads too
export MONO_IOMAP=all MONO_REGISTRY_PATH="${BAM_RUN:-/tmp/bam}/registry"
results="${BAM_RUN:-/tmp/bam}/test-results.xml"
packages="$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')"
set +e
cd "${BAM_RUN:-/tmp/bam}"   # the tests' own diagnostic log goes here
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
	"$root/tests/BulkAdministrationManager.Tests/bin/Release/net48/BulkAdministrationManager.Tests.dll" -parallel none -noshadow -xml "$results" "$@"
status=$?
python3 - "$results" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
print("%s passed, %s failed, %s skipped" % (a.get('passed'), int(a.get('failed')) + int(a.get('errors', 0)), a.get('skipped')))
PY
exit $status
