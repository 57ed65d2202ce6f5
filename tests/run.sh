#!/usr/bin/env bash
# Builds everything, starts the stand-in and the service that the tests sign through, runs every
# test (the client's under Mono), and stops both again.
set -eu
cd "$(dirname "$0")/.."
dotnet build RemoteSignature.slnx
(cd stubs/RemoteSignatureStub && exec dotnet bin/Debug/net10.0/RemoteSignatureStub.dll) &
stub=$!
(cd 002_RemoteSignatureClientServiceMode/src && exec dotnet bin/Debug/net10.0/RemoteSignatureClientService.dll) > /dev/null &
service=$!
trap 'kill $stub $service' EXIT
for i in $(seq 60); do
  curl -s -o /dev/null http://127.0.0.1:5100/ && curl -s -o /dev/null http://127.0.0.1:5000/ && break
  sleep 1
done
dotnet test RemoteSignature.slnx --no-build
