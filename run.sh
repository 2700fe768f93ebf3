#!/usr/bin/env bash
# MensajeAlumno's commands, from a clean checkout of a new machine:
#   bash run.sh test    installs what is missing, builds, starts the stand-ins, runs the tests, stops them
#   bash run.sh start   the same up to the stand-ins (with the demo data), then opens the example host
set -euo pipefail
cd "$(dirname "$0")"
modo=${1:-test}

faltan=""
for paquete in mono-complete xvfb xauth libgdiplus fonts-liberation python3-aiosmtpd; do
  dpkg -s "$paquete" >/dev/null 2>&1 || faltan="$faltan $paquete"
done
if [ -n "$faltan" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $faltan >/dev/null
fi
dotnet build example/Example.csproj -nologo -v q

tmp=$(mktemp -d)
pids=""
trap 'kill $pids 2>/dev/null || true' EXIT
# The SQL Server stand-in (stubs/) and the mail server, both on 127.0.0.1.
servidores() { # puerto_sql puerto_smtp datos
  /usr/bin/python3 stubs/tds_server.py --port "$1" --data "$3" --clock "$tmp/reloj" >"$tmp/tds.log" 2>&1 &
  pids="$pids $!"
  /usr/bin/python3 -m aiosmtpd -n -l "127.0.0.1:$2" -c aiosmtpd.handlers.Mailbox "$tmp/correo" >"$tmp/smtp.log" 2>&1 &
  pids="$pids $!"
  for puerto in "$1" "$2"; do
    for _ in $(seq 100); do (echo >"/dev/tcp/127.0.0.1/$puerto") 2>/dev/null && break; sleep 0.1; done
  done
}

if [ "$modo" = start ]; then
  servidores 14330 2525 stubs/demo.sql
  pantalla=""
  [ -n "${DISPLAY:-}" ] || pantalla="xvfb-run -a"
  shift
  [ $# -gt 0 ] || set -- jperez "Coordinación de la Licenciatura en Economía" ECO01 A123456 a123456@alumnos.example ana.garcia@correo.example 019 "Facultad de Economía-Universidad Autónoma"
  $pantalla mono example/bin/Debug/net48/Ejemplo.exe "$@"
  echo "The mail that was sent is in the Maildir $tmp/correo"
else
  dotnet build tests/MensajeAlumno.Tests.csproj -nologo -v q
  servidores 14331 2526 tests/datos.sql
  runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net462/xunit.console.exe"
  estado=0
  TDS_RELOJ="$tmp/reloj" CORREO_DIR="$tmp/correo" xvfb-run -a mono "$runner" tests/bin/Debug/net48/MensajeAlumno.Tests.dll -parallel none -noshadow \
    | tee "$tmp/pruebas.log" || estado=$?
  grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$tmp/pruebas.log" | tail -1 \
    | awk -F'[:,] *' '{ print ($2 - $6 - $8) " passed, " ($4 + $6) " failed, " $8 " skipped" }'
  exit "$estado"
fi
