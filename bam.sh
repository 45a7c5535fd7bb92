#!/bin/bash
# Starts Bulk Administration Manager with Mono: with arguments the command line, without them
# the wizard (needs a display). It prepares what the tool reads from its Windows host: the
# registry (kept by Mono in files under MONO_REGISTRY_PATH) with the host's install folder, the
# stand-in of stubs/UnityHost that holds the data dictionary.
here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
run="${BAM_RUN:-/tmp/bam}"
exe="$here/bin/Release/net48/BulkAdministrationManager.exe"
[ -f "$exe" ] || dotnet build "$here/BulkAdministrationManager.csproj" -c Release -v q -nologo >&2 || exit 1
export MONO_IOMAP=all MONO_REGISTRY_PATH="$run/registry"
export PATH="$here/stubs/Desktop:$PATH"   # the notepad stand-in that the wizard's "View ... File" link starts
key="$MONO_REGISTRY_PATH/LocalMachine/software/calranex systems/calranex unity"
mkdir -p "$key"
printf '<values>\n<value name="InstalledFolderPath"\ntype="string">%s</value>\n</values>\n' "$here/stubs/UnityHost" > "$key/values.xml"
exec mono "$exe" "$@"
