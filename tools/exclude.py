#!/usr/bin/env python3
"""Rewrites the list of left-out scripts in src/Game.csproj (<Compile Remove>, each with what it waits for).
Builds src, drops the files with errors and builds again until the build is green. Then, in a scratch copy with an
empty class for every missing name, it finds everything each left-out file misses itself, since the compiler skips
method bodies while declarations fail. usage: python3 tools/exclude.py"""
import collections, os, re, shutil, subprocess, sys, tempfile

repo = os.path.abspath(os.path.join(os.path.dirname(__file__), '..'))
BEGIN, END = '<!-- BEGIN EXCLUDED -->', '<!-- END EXCLUDED -->'
ERROR = re.compile(r'^(.*?)\((\d+),(\d+)\): error (CS\d+): (.*?) \[')
MISSING = [re.compile(r"type or namespace name '([A-Za-z_0-9]+)"), re.compile(r"The name '([A-Za-z_0-9]+)' does not exist")]


def build(proj):
    out = subprocess.run(['dotnet', 'build', proj, '-nologo', '-v', 'q', '-clp:NoSummary'], capture_output=True, text=True).stdout
    errors = collections.defaultdict(list)
    for line in out.splitlines():
        m = ERROR.match(line.strip())
        if m:
            errors[os.path.basename(m.group(1))].append(m.group(5))
    return errors


def write(proj, waits):
    head, rest = open(proj).read().split(BEGIN)
    tail = rest.split(END)[1]
    body = ''.join(f'    <!-- waits for {waits[f]} -->\n    <Compile Remove="{f}" />\n' for f in sorted(waits))
    open(proj, 'w').write(head + BEGIN + '\n' + body + '    ' + END + tail)


def names(messages):
    found = []
    for msg in messages:
        for pattern in MISSING:
            m = pattern.search(msg)
            if m and m.group(1) not in found:
                found.append(m.group(1))
    return found


proj = os.path.join(repo, 'src', 'Game.csproj')
own = {f[:-3] for f in os.listdir(os.path.join(repo, 'src')) if f.endswith('.cs')}
left = {}
write(proj, left)
while True:
    errors = build(proj)
    if not errors:
        break
    for f, messages in errors.items():
        left[f] = ', '.join(n + '.cs (left out)' if n in own else n for n in names(messages)) or messages[0][:100]
    write(proj, left)

# What each left-out file misses itself: build everything in a scratch copy, with empty classes for the missing.
scratch = tempfile.mkdtemp()
for part in ('src', 'stubs'):
    shutil.copytree(os.path.join(repo, part), os.path.join(scratch, part), ignore=shutil.ignore_patterns('bin', 'obj'))
copy = os.path.join(scratch, 'src', 'Game.csproj')
write(copy, {})
placeholders, own_missing = set(), collections.defaultdict(set)
while True:
    with open(os.path.join(scratch, 'src', 'ZzPlaceholders.cs'), 'w') as f:
        f.writelines(f'public class {n} : UnityEngine.MonoBehaviour {{ }}\n' for n in sorted(placeholders))
    new = set()
    for f, messages in build(copy).items():
        for n in names(messages):
            own_missing[f].add(n)
            new.add(n)
    if not new - placeholders:
        break
    placeholders |= new
shutil.rmtree(scratch)
for f in left:
    if own_missing.get(f):
        left[f] = ', '.join(sorted(own_missing[f]))
write(proj, left)
print(len(own) - len(left), 'scripts compile,', len(left), 'left out, waiting for', len(placeholders), 'missing names:', ' '.join(sorted(placeholders)))
