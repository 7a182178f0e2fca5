#!/bin/bash
# Builds ConsoleApp1, then runs it under Mono on a SQLite working.accdb in a fresh folder.
cd "$(dirname "$0")/../src" && dotnet build -c Release -v q || exit 1
exe=$PWD/bin/Release/net48/ConsoleApp1.exe passed=0 failed=0
check() { if eval "$2"; then passed=$((passed+1)); else failed=$((failed+1)); echo "FAIL: $1"; fi; }
cd "$(mktemp -d)"
sqlite3 working.accdb "CREATE TABLE COBInfo (COBId TEXT); INSERT INTO COBInfo VALUES ('cob2'), ('cob1');"
out=$(mono "$exe" </dev/null)
check "no duplicate" '[[ $out == *"No duplicate found"* && $(sqlite3 working.accdb "SELECT COBId FROM COBInfo" | tr "\n" " ") == "cob2 cob1 " ]]'
touch backup-cob1.accdb
out=$(mono "$exe" </dev/null)
guid=$(sed -n 's/.*COB ID with \(.*\) \.\.\./\1/p' <<<"$out")
check "duplicate resolved" '[[ $out == *"Duplicate found: ./backup-cob1.accdb"* && -n $guid && $(sqlite3 working.accdb "SELECT DISTINCT COBId FROM COBInfo") == "$guid" ]]'
echo "$passed passed, $failed failed"
[ $failed = 0 ]
