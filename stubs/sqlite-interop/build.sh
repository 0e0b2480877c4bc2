#!/usr/bin/env bash
# Builds the Linux Arm64 stand-in for System.Data.SQLite's native SQLite.Interop.dll into the folder
# given as $1: one assembler branch per entry point of entrypoints.tsv, linked with interop.c over
# Debian's libsqlite3 (packages gcc and libsqlite3-dev).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
out=$1
work=$(mktemp -d)
awk -F'\t' '!/^#/ && NF == 2 { printf ".globl %s\n.type %s, %%function\n%s: b %s\n", $1, $1, $1, $2 }' \
    "$here/entrypoints.tsv" > "$work/entrypoints.S"
gcc -shared -fPIC -O2 -o "$out/SQLite.Interop.dll" "$work/entrypoints.S" "$here/interop.c" -lsqlite3
rm -rf "$work"
