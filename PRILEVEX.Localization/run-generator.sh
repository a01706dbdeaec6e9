#!/usr/bin/env bash
# Runs the localization generator on Localization.txt beside this script. The generator reads and
# writes paths relative to its working directory (../../../../shared/..., ../../../../web ui/...),
# so it runs from .scratch/localization/a/b/c/d (ignored by git) and its output lands under
# .scratch/localization.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
root="$(dirname "$here")"
exe="$here/bin/Debug/PRILEVEX.Localization.exe"
[ -f "$exe" ] || dotnet build "$here/PRILEVEX.Localization.csproj" -v q -nologo
out="$root/.scratch/localization"
mkdir -p "$out/a/b/c/d" "$out/shared/PRILEVEX.Localization" "$out/web ui/PRILEVEX.WebUI/Localization"
cp "$here/Localization.txt" "$out/shared/PRILEVEX.Localization/Localization.txt"
(cd "$out/a/b/c/d" && mono "$exe")
echo "Generated:"
ls -1 "$out/shared/PRILEVEX.Localization/GeneratedLocalization.cs" "$out/web ui/PRILEVEX.WebUI/Localization/"Localization*.js
