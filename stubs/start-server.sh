#!/usr/bin/env bash
# Starts the stand-in for the vendor's server (stubs/VendorServer, built by `dotnet build`) on
# 127.0.0.1:54264 with the users and draw files of stubs/data (one KEY.xml per product key),
# and points the games' server host names at 127.0.0.1.
cd "$(dirname "$0")"
hosts="api.vendor.example app-server.example lottery-server.example"
grep -q "lottery-server.example" /etc/hosts || echo "127.0.0.1 $hosts" >> /etc/hosts
args="--port 54264 --users data/users.txt"
for f in data/*.xml; do args="$args --data $(basename "$f" .xml)=$f"; done
nohup mono VendorServer/bin/Debug/net48/VendorServer.exe $args > /tmp/vendor-server.log 2>&1 &
echo $! > /tmp/vendor-server.pid
for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/54264) 2>/dev/null && exit 0; sleep 0.2; done
echo "stand-in did not start, see /tmp/vendor-server.log"; exit 1
