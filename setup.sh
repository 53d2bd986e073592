#!/usr/bin/env bash
# Machine setup shared by the README's commands and .ci/run (Debian, run as root): installs Mono,
# Xvfb, MariaDB (standing in for the MySQL server) and its ODBC driver, registers the driver under
# the name the program asks for, starts the server and creates the database poker with its tables,
# and poker_test for the tests.
set -euo pipefail
cd "$(dirname "$0")"

packages="mono-complete libgdiplus xvfb xauth mariadb-server unixodbc odbc-mariadb"
if ! dpkg -s $packages >/dev/null 2>&1; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $packages
fi

if ! odbcinst -q -d -n "MySQL ODBC 3.51 Driver" >/dev/null 2>&1; then
	driver=$(mktemp)
	printf '[MySQL ODBC 3.51 Driver]\nDriver=libmaodbc.so\n' > "$driver"
	odbcinst -i -d -f "$driver" >/dev/null
	rm -f "$driver"
fi

if ! mysqladmin ping >/dev/null 2>&1; then
	service mariadb start >/dev/null
fi

for database in poker poker_test; do
	mysql -u root <<SQL
CREATE DATABASE IF NOT EXISTS $database;
CREATE USER IF NOT EXISTS 'poker'@'localhost' IDENTIFIED BY 'poker';
GRANT ALL PRIVILEGES ON $database.* TO 'poker'@'localhost';
SQL
	mysql -u root "$database" < src/schema.sql
done
