#!/usr/bin/env bash
# Compila el servicio y lo arranca bajo mono-service, que aqui hace de administrador de servicios de Windows.
# Se detiene con: kill $(cat src/bin/Release/net48/ReporteadorService.lock)
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src -c Release -nologo -v q
cd src/bin/Release/net48
# WriteToFile arma la ruta del log con '\'; MONO_IOMAP=all la deja en Logs/ junto al exe.
MONO_IOMAP=all mono-service -l:"$PWD/ReporteadorService.lock" -d:"$PWD" ReporteadorService.exe
