#!/bin/bash
# Lays out a tenant of the platform on this machine, pointing at the local PostgreSQL:
#   - the tenant's database (welbeza_<tenant>, role welbeza) made afresh from schema.sql;
#   - the install folder (WELBEZA_HOME, default /opt/welbeza/) with Binaries/ holding the
#     PostgreSQLQueryProcessor plug-in, Npgsql and XMLManager.dll;
#   - the registry value HKLM\SOFTWARE\WELBEZA "Installed Path" (Mono's registry);
#   - the tenant list Configuration/XML/Welbeza.xml and the media processors' queue and job folders
#     Configuration/XML/MediaRequestRouter.xml (from Welbeza.Services.Engines/src/MediaRequestRouter.xml);
#   - the tenant configuration {Installed Path}<tenant>/Configuration/XML/TenantConfiguration.xml,
#     its connection strings written with ALCommon.Encrypt.
# Usage: setup-tenant.sh TENANT   (run as root, PostgreSQL running; builds the plug-in first)
set -euo pipefail
TENANT="${1:?usage: setup-tenant.sh TENANT}"
HERE="$(cd "$(dirname "$0")" && pwd)"
ROOT="$(cd "$HERE/../.." && pwd)"
INSTALL="${WELBEZA_HOME:-/opt/welbeza/}"
[[ "$INSTALL" == */ ]] || INSTALL="$INSTALL/"
DB="welbeza_$(echo "$TENANT" | tr 'A-Z' 'a-z' | tr -c 'a-z0-9_\n' '_')"
DBUSER=welbeza
DBPASS=welbeza
CONN="Host=localhost;Port=5432;Database=$DB;Username=$DBUSER;Password=$DBPASS"

# 1. Database
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<SQL
DO \$\$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = '$DBUSER') THEN
    CREATE ROLE $DBUSER LOGIN PASSWORD '$DBPASS';
  END IF;
END \$\$;
DROP DATABASE IF EXISTS $DB WITH (FORCE);
CREATE DATABASE $DB OWNER $DBUSER;
SQL
PGPASSWORD=$DBPASS psql -q -v ON_ERROR_STOP=1 -h localhost -U $DBUSER -d "$DB" -f "$HERE/schema.sql"

# 2. Binaries
dotnet build -nologo -v q "$HERE/PostgreSQLQueryProcessor.csproj" >/dev/null
dotnet build -nologo -v q "$ROOT/Welbeza.DataAccessLayer/XMLManager/XMLManager.csproj" >/dev/null
mkdir -p "${INSTALL}Binaries" "${INSTALL}Configuration/XML" "${INSTALL}Temp" "${INSTALL}Configuration/XSD/Type" "${INSTALL}Configuration/XSD/System" "${INSTALL}$TENANT/Configuration/XML"
cp "$HERE"/bin/Debug/PostgreSQLQueryProcessor.dll "$HERE"/bin/Debug/Npgsql.dll "$HERE"/bin/Debug/System.*.dll "$HERE"/bin/Debug/Microsoft.*.dll \
   "$ROOT"/Welbeza.DataAccessLayer/XMLManager/bin/Debug/XMLManager.dll "${INSTALL}Binaries/"
# DataManager names the plug-in as {Installed Path}Binaries\NAME.dll; Mono takes that backslash as
# part of the file name, so the same files are also given that name in the install folder, and
# Mono looks for the plug-in's own dependencies (Npgsql, ...) beside that file: they are linked there.
for f in PostgreSQLQueryProcessor.dll XMLManager.dll; do
  cp "${INSTALL}Binaries/$f" "${INSTALL}Binaries\\$f"
done
for f in "${INSTALL}Binaries/"*.dll; do
  ln -sf "Binaries/${f##*/}" "${INSTALL}${f##*/}"
done

# 3. Registry value and encrypted connection string (through the project's own ALCommon)
COMMON="$ROOT/Welbeza.Common/bin/Debug/Welbeza.Common.dll"
[ -f "$COMMON" ] || dotnet build -nologo -v q "$ROOT/Welbeza.Common/Welbeza.Common.csproj" >/dev/null
csharp -e "Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\\WELBEZA\").SetValue(\"Installed Path\", \"$INSTALL\");" >/dev/null
ENC="$(csharp -r:"$COMMON" -e "print(Welbeza.ALCommon.Encrypt(\"$CONN\"));" | tail -1)"

# The system users the services sign in with (SystemConnect), under the login names and
# passwords their callers send; the password is kept as the sign-in checks read it (ALCommon.Encrypt).
for u in "5101 SYSTEM_USER_NAME_PLACEHOLDER SYSTEM_USER_PASSWORD_PLACEHOLDER" "5102 <system-user-name> <system-user-password>"; do
  read -r id login pwd <<<"$u"
  PGPASSWORD=$DBPASS psql -q -v ON_ERROR_STOP=1 -h localhost -U $DBUSER -d "$DB" -v id="$id" -v login="$login" \
    -v pwd="$(csharp -r:"$COMMON" -e "print(Welbeza.ALCommon.Encrypt(\"$pwd\"));" | tail -1)" <<'SQL'
INSERT INTO ALENT_USER (USERID, LOGINNAME, USERNAME, PASSWORD) VALUES (:'id', :'login', 'System user', :'pwd');
SQL
done

# The file formats the Cataloger catalogues (images) and the tenant's file watcher for the
# Cataloger, whose mount point holds the job folders (LOGINNAME/JOBNAME) when a job names none.
mkdir -p "${INSTALL}$TENANT/Cataloger"
PGPASSWORD=$DBPASS psql -q -v ON_ERROR_STOP=1 -h localhost -U $DBUSER -d "$DB" -v mount="${INSTALL}$TENANT/Cataloger" <<'SQL'
INSERT INTO ALENT_FILEFORMAT (FILEFORMATID, FILEEXTENSION, FILEFORMAT, APPLICATIONTYPE) VALUES
    (7601, 'JPG', 'JPEG', 'IMAGEPROCESSOR'), (7602, 'JPEG', 'JPEG', 'IMAGEPROCESSOR'), (7603, 'PNG', 'PNG', 'IMAGEPROCESSOR'),
    (7604, 'GIF', 'GIF', 'IMAGEPROCESSOR'), (7605, 'BMP', 'BMP', 'IMAGEPROCESSOR'), (7606, 'TIF', 'TIFF', 'IMAGEPROCESSOR');
INSERT INTO ALENT_FILEWATCHER (FILEWATCHERID, APPLICATION, MOUNTPOINT) VALUES (7611, 'CATALOGER', :'mount');
SQL

# 4. Tenant configuration
cat > "${INSTALL}$TENANT/Configuration/XML/TenantConfiguration.xml" <<XML
<CONFIGURATION>
  <DATABASE>
    <DATABASETYPE>POSTGRESQL</DATABASETYPE>
    <ASSEMBLYNAME>PostgreSQLQueryProcessor</ASSEMBLYNAME>
    <CONNECTIONSTRING>$ENC</CONNECTIONSTRING>
    <CONNECTIONSTRINGFORSP>$ENC</CONNECTIONSTRINGFORSP>
    <RETRYSLEEPDURATION>1000</RETRYSLEEPDURATION>
  </DATABASE>
  <SESSION Timeout="43200" />
  <TRACING>FALSE</TRACING>
  <FULLTEXTSEARCH><LOGICALOPERATOR>AND</LOGICALOPERATOR></FULLTEXTSEARCH>
</CONFIGURATION>
XML

# The strategic planner's solution settings: its fiscal year (the calendar year), which the planner
# and the report facade (when it schedules a report) read.
mkdir -p "${INSTALL}$TENANT/StrategicPlanner/Configuration/XML"
echo "<SolutionConfiguration><FISCALMONTH>JANUARY</FISCALMONTH><FISCALMONTHFORPREVIOUSYEAR>NO</FISCALMONTHFORPREVIOUSYEAR><FISCALYEARREQUIRED>YES</FISCALYEARREQUIRED></SolutionConfiguration>" > "${INSTALL}$TENANT/StrategicPlanner/Configuration/XML/SolutionConfiguration.xml"

# The media processors' queues and job folders, under the install folder.
sed "s|{Installed Path}|$INSTALL|g" "$ROOT/Welbeza.Services.Engines/src/MediaRequestRouter.xml" > "${INSTALL}Configuration/XML/MediaRequestRouter.xml"

# 5. Tenant list: every tenant that has a configuration in the install folder
{
  echo "<Welbeza>"
  echo "  <Settings />"
  echo "  <TenantList>"
  for c in "${INSTALL}"*/Configuration/XML/TenantConfiguration.xml; do
    t="${c#"$INSTALL"}"; t="${t%%/*}"
    echo "    <Tenant Name=\"$t\" />"
  done
  echo "  </TenantList>"
  echo "</Welbeza>"
} > "${INSTALL}Configuration/XML/Welbeza.xml"
echo "tenant $TENANT ready: ${INSTALL}$TENANT/Configuration/XML/TenantConfiguration.xml, database $DB"
