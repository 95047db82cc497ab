#!/usr/bin/env bash
# Builds, then runs each test class in a process of its own: each class starts the program
# afresh, and the game's singletons and event hubs live as long as the process.
set -u
cd "$(dirname "$0")/.."
dotnet build Game.sln -v q --nologo || exit 1
passed=0; failed=0
for class in $(grep -ho '^public class [A-Za-z0-9_]*Tests' tests/*.cs | awk '{print $3}' | sort); do
    out=$(dotnet test tests/Game.Tests.csproj --no-build --nologo -v q --logger "console;verbosity=minimal" --filter "FullyQualifiedName~$class." 2>&1)
    # The summary, and each failed test's name, the first lines of its message and the test class line it failed at.
    echo "$out" | awk '/^(Passed|Failed)!|^  Failed /{print} /^  Stack Trace:/{m=0; s=1; next} m && n++ < 8{print} s && /^ +at [A-Za-z0-9_]*Tests\./{print; s=0} /^  Error Message:/{m=1; n=0; s=0}' | sed "s/^/$class: /"
    p=$(echo "$out" | grep -oE 'Passed: +[0-9]+' | grep -oE '[0-9]+' | tail -1); f=$(echo "$out" | grep -oE 'Failed: +[0-9]+' | grep -oE '[0-9]+' | tail -1)
    echo "$out" | grep -qE '^Passed!' || f=$(( ${f:-0} > 0 ? ${f:-0} : 1 ))
    passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0}))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
