#!/bin/sh
# Registers the hhc.exe stand-in where Help1Output looks for the HTML Help Workshop: the Path value of
# HKLM\Software\Microsoft\Windows\CurrentVersion\App Paths\hhw.exe in Mono's file-backed registry.
# Usage: register.sh [folder holding hhc.exe]   (default: the solution's out/ folder)
set -e
dir="${1:-$(dirname "$0")/../../out}"
mkdir -p "$dir" && dir=$(cd "$dir" && pwd)
echo 'Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\hhw.exe").SetValue("Path", "'"$dir"'");' | csharp >/dev/null
