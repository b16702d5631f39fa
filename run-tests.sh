#!/usr/bin/env bash
# Installs what the project needs (Debian), builds everything, starts PostgreSQL with the tests' database
# and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
pkgs="mono-devel libmono-system-windows-forms4.0-cil libmono-system-design4.0-cil xvfb xauth postgresql odbc-postgresql unixodbc gcc make"
if ! dpkg -s $pkgs >/dev/null 2>&1; then
	apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $pkgs >/dev/null
fi
dotnet build -v q -nologo tests/C1.Data.Design.Tests.csproj
dotnet build -v q -nologo examples/DesignHost/DesignHost.csproj
dotnet build -v q -nologo stubs/SchemaDesigner/SchemaDesigner.csproj
service postgresql start >/dev/null
su postgres -c "psql -qtc \"select 1 from pg_roles where rolname='c1'\"" | grep -q 1 ||
	su postgres -c "psql -qc \"create user c1 superuser password 'c1'\""
su postgres -c "dropdb --if-exists c1test && createdb -O c1 c1test"
PGPASSWORD=c1 psql -q -h 127.0.0.1 -U c1 c1test -f tests/db.sql
mono bin/C1.Data.Designer.exe register
export MONO_IOMAP=all
timeout 1200 xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe bin/C1.Data.Design.Tests.dll -parallel none -noshadow
