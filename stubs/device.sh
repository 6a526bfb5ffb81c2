#!/usr/bin/env bash
# Stand-in for the phone (a Windows Mobile device, not rebuilt here). The folder device/ at the
# root is the phone: its registry (Mono's, in files), its file system and its SMS store.
#   stubs/device.sh reset [professional]   a fresh phone with the package installed
#   stubs/device.sh run PROGRAM [ARGS...]  install the built programs and start config, mSaldo or settings
#   stubs/device.sh sms SENDER TEXT...     deliver one SMS into the inbox now
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
dev="$root/device"
hklm="$dev/registry/LocalMachine"
hkcu="$dev/.mono/registry/CurrentUser"

# klucz DIR: writes the registry key DIR with the <value> lines given on standard input.
klucz() {
    mkdir -p "$1"
    { echo "<values>"; cat; echo "</values>"; } > "$1/values.xml"
}

case "${1:-}" in
reset)
    rm -rf "$dev"
    mkdir -p "$dev/Windows" "$dev/SMS/Inbox" "$dev/SMS/Sent"
    plugins="Home;People;Messages;Mail"
    {
        echo "<value name=\"Plugins\" type=\"string\">$plugins</value>"
        if [ "${2:-}" = professional ]; then
            echo "<value name=\"DefaultXML\" type=\"string\">\\Windows\\default.xml</value>"
        fi
    } | klucz "$hklm/software/microsoft/chome"
    echo "<value name=\"Plugins\" type=\"string\">$plugins</value>" | klucz "$hklm/security/chome/defaultsettings"
    echo '<value name="DefaultLCID" type="int">1045</value>' | klucz "$hklm/nls"
    echo "<value name=\"Scheme\" type=\"string\">$dev/Windows/home.xml</value>" | klucz "$hkcu/controlpanel/home"
    cat > "$dev/Windows/home.xml" <<XML
<home><plugin clsid="{E9267CAB-02EE-4f37-8216-6BF6A8FF5A71}"><Plugins Order="$plugins"/></plugin></home>
XML
    klucz "$hkcu/software/msaldo" <<'XML'
<value name="ID" type="string"></value>
<value name="pass" type="string"></value>
<value name="tryb" type="int">1</value>
<value name="suma" type="int">1</value>
<value name="save" type="int">0</value>
<value name="ukrywajSaldo" type="int">0</value>
<value name="czas" type="int">60</value>
XML
    echo "device/ reset${2:+ ($2)}"
    ;;
run)
    prog="${2:?PROGRAM: config, mSaldo or settings}"
    shift 2
    [ -d "$dev" ] || { echo "no device/: run 'stubs/device.sh reset' first" >&2; exit 1; }
    [ -f "$root/config/bin/Debug/net48/config.exe" ] || dotnet build "$root/mSaldo.sln"
    inst="$dev/Program Files/mSaldo"
    mkdir -p "$inst"
    for d in config mSaldo settings stubs/Telefon stubs/ATPluginInstaller; do
        [ ! -d "$root/$d/bin/Debug/net48" ] || cp -r "$root/$d/bin/Debug/net48/." "$inst/"
    done
    # Mono maps backslashes only in paths that hold a '/', so a bare "Program Files\mSaldo\settings.exe"
    # is one name in the current folder: a link of that name answers for the installed file.
    ln -sfn "$inst/settings.exe" "$dev/Program Files\\mSaldo\\settings.exe"
    cd "$dev"
    # MONO_PATH: a program started by its phone path (settings starts mSaldo.exe) finds its libraries.
    MONO_IOMAP=all MONO_PATH="$inst" MONO_REGISTRY_PATH="$dev/registry" HOME="$dev" LANG=pl_PL.UTF-8 \
        LD_LIBRARY_PATH="$inst${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" mono "$inst/$prog.exe" "$@"
    ;;
sms)
    sender="${2:?SENDER}"
    shift 2
    mkdir -p "$dev/SMS/Inbox"
    printf '%s\n%s' "$sender" "$*" > "$dev/SMS/Inbox/$(date +%s%N).sms"
    ;;
*)
    sed -n '2,7p' "$0" >&2
    exit 2
    ;;
esac
