#!/bin/sh
# Starts the example host under Mono: builds it if needed, registers the schema designer program, runs it.
cd "$(dirname "$0")"
if [ ! -f bin/DesignHost.exe ]; then
	dotnet build examples/DesignHost/DesignHost.csproj || exit 1
	[ -f stubs/SchemaDesigner/SchemaDesigner.csproj ] && { dotnet build stubs/SchemaDesigner/SchemaDesigner.csproj || exit 1; }
fi
[ -f bin/C1.Data.Designer.exe ] && mono bin/C1.Data.Designer.exe register
if [ -n "$DISPLAY" ]; then
	MONO_IOMAP=all exec mono bin/DesignHost.exe
else
	MONO_IOMAP=all exec xvfb-run -a mono bin/DesignHost.exe
fi
