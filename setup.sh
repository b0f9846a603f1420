#!/usr/bin/env bash
# Instala y arranca lo que el servicio necesita: Mono, Firebird (base de la caja) y MariaDB (base en la nube).
# Se puede correr otra vez: no borra filas de ninguna de las dos bases.
set -euo pipefail
cd "$(dirname "$0")"

paquetes="mono-devel mono-4.0-service firebird3.0-server firebird3.0-utils mariadb-server"
faltan=$(for p in $paquetes; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$faltan" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $faltan >/dev/null
fi

escucha() { (echo > "/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
espera() { for _ in $(seq 60); do escucha "$1" && return 0; sleep 1; done; echo "nada escucha en el puerto $1" >&2; exit 1; }

# Firebird: el servicio abre la base como SYSDBA/masterkey en la ruta de Windows de su cadena de conexion.
# En Linux esa ruta no existe y el servicio toma la ruta "(x86)"; un alias la lleva al archivo real.
datos=/var/lib/firebird/3.0/data/tsv.fdb
ruta=$(grep -o 'Database=C:/Program Files (x86)/[^;]*' src/ReporteadorService.cs | head -n 1 | sed 's/^Database=//')
grep -qF "$ruta = " /etc/firebird/3.0/databases.conf || echo "$ruta = $datos" >> /etc/firebird/3.0/databases.conf
if ! escucha 3050; then
  echo "alter user SYSDBA password 'masterkey';" | isql-fb -q -user SYSDBA /var/lib/firebird/3.0/system/security3.fdb
  /usr/sbin/fbguard -daemon -forever
  espera 3050
fi
if [ ! -f "$datos" ]; then
  { echo "CREATE DATABASE 'localhost:$datos' USER 'SYSDBA' PASSWORD 'masterkey';"; cat db/tsv.sql; } | isql-fb -q -b
fi

# MariaDB en lugar del servidor MySQL de la nube, en 127.0.0.1:3306.
if ! escucha 3306; then
  mkdir -p /run/mysqld
  chown mysql:mysql /run/mysqld
  setsid mysqld_safe --bind-address=127.0.0.1 >/dev/null 2>&1 < /dev/null &
  espera 3306
fi
mysql < db/sider.sql
