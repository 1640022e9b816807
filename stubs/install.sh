#!/bin/sh
# Stand-in for the product's installer (see README): lays what a run of the library needs.
#   stubs/install.sh <registry store folder (MONO_REGISTRY_PATH)> <products folder>
# The products folder is /<GALTENEX_PRODUCTS_NAME> (/Galtenex): the library keeps only the root of
# %ProgramFiles%. Below it: Web (install folder, with Data/LocaleIDs.txt and Localize/), RLP/Profile.
# Registry (HKLM, in the Mono store): the Web and RLP keys, and the native stand-in's WinInfo,
# PrnInfo and CutInfo. No serial key is laid: the licence stays unconfirmed.
set -e
store=$1
products=$2
data=$(cd "$(dirname "$0")/../src/Data" && pwd)
web=$products/Web
rlp=$products/RLP

mkdir -p "$web/Data" "$web/Localize" "$rlp/Profile"
cp "$data/LocaleIDs.txt" "$web/Data/"
cp "$data"/Localize/*.txt "$web/Localize/"

# key <key folder below LocalMachine> <name> <value> [<name> <value> ...]: string values
key() {
    dir=$store/LocalMachine/$1
    shift
    mkdir -p "$dir"
    {
        echo "<values>"
        while [ $# -gt 1 ]; do
            printf '<value name="%s"\ntype="string">%s</value>\n' "$1" "$2"
            shift 2
        done
        echo "</values>"
    } > "$dir/values.xml"
}

key software/galtenex/web InstallDir "$web" LocalizePath "$web/Localize" ProfileSearch "$rlp/Profile"
key software/galtenex/web/wininfo Status 1 ProNo 1 RipVer 1 Locale en FormatVer 1
key software/galtenex/rlp ProfileDir "$rlp/Profile"
key software/galtenex/rlp/prninfo ProNo 1 RipVer 1 Locale en FormatVer 2
key software/galtenex/rlp/cutinfo Cancel 0 FormatVer 2
