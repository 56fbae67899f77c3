#!/usr/bin/env bash
# Lays out a hot-fix install for a try of the hot-fix tools on this machine (see README):
# an install folder with the hot-fix list "SASMOM HotFixes/SASMOMHotFixesList.xml" and
# "Welbeza Updates/MigrationConfiguration.xml", and the values under HKLM\SOFTWARE\Welbeza that
# the tools read (Installed Path ending in \, as the Windows installer writes it). Mono keeps that registry in the folder named by MONO_REGISTRY_PATH (default
# /etc/mono/registry); export MONO_REGISTRY_PATH=$DIR/registry first to keep the try apart.
set -euo pipefail
DIR="${1:-/tmp/welbeza-hotfix}"
mkdir -p "$DIR/SASMOM HotFixes" "$DIR/Welbeza Updates" "$DIR/ClientTemplate"
cat > "$DIR/SASMOM HotFixes/SASMOMHotFixesList.xml" <<'XML'
<WelbezaHotFixList><WelbezaHotFixes><WelbezaHotFix Order="1" OldVersionMajorNumber="60" OldVersionMinorNumber="_R14" OldVersionUpdateNumber="1" OldVersionHotFixNumber="0" NewVersionMajorNumber="60" NewVersionMinorNumber="_R14" NewVersionUpdateNumber="1" NewVersionHotFixNumber="1" DBScriptsExecutionMode="Manual"/></WelbezaHotFixes></WelbezaHotFixList>
XML
cat > "$DIR/Welbeza Updates/MigrationConfiguration.xml" <<'XML'
<MigrationConfiguration><DeploymentDetails><WebServices>localhost</WebServices><WebServiceVirtualIP>localhost</WebServiceVirtualIP></DeploymentDetails></MigrationConfiguration>
XML
echo '<configuration><appSettings><add key="SHAREDDRIVEROOT" value=""/></appSettings></configuration>' > "$DIR/ClientTemplate/Web.Config"
: > "$DIR/ALBackupFileList_60__R14_U1_HF1.xml"
csharp -e "
var values = new System.Collections.Generic.Dictionary<string, string> {
    {\"Installed Path\", \"$DIR\\\\\"}, {\"Major Version Number\", \"60\"}, {\"Minor Version Number\", \"_R14\"},
    {\"Update Version Number\", \"1\"}, {\"HotFix Number\", \"0\"}, {\"SolutionsInstalled\", \"1\"} };
foreach (string component in \"BusinessEventsServer Installed;CatalogerInstalled;FLVGenerator MediaProcessor Installed;Illustrator MediaProcessor Installed;ImageProcessor MediaProcessor Installed;InDesign MediaProcessor Installed;MediaServer Installed;MediaStreamingInstalled;MSOfficeProcessor MediaProcessor Installed;WebServicesInstalled\".Split(';'))
    values[component] = \"0\";
foreach (var pair in values)
    Microsoft.Win32.Registry.SetValue(@\"HKEY_LOCAL_MACHINE\SOFTWARE\Welbeza\", pair.Key, pair.Value);
"
echo "Hot-fix try laid out in $DIR"
