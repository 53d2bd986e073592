#!/usr/bin/env bash
# Machine setup shared by the README's commands and .ci/run (Debian, run as root): installs Mono,
# Xvfb, MariaDB (standing in for the MySQL server) and its ODBC driver, registers the driver under
# the name the program asks for, gives Liberation Sans for the forms' Windows fonts, starts the
# server and creates the database poker with its tables, and poker_test for the tests.
set -euo pipefail
cd "$(dirname "$0")"

packages="mono-complete libgdiplus xvfb xauth mariadb-server unixodbc odbc-mariadb fonts-liberation"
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

# The forms ask for "Trebuchet MS" and "Microsoft Sans Serif", which Debian lacks; the wider
# fallback font makes Mono scale the forms past the sizes the code sets in pixels.
fonts=/etc/fonts/conf.d/35-pokerlogger-fonts.conf
if [ ! -f "$fonts" ]; then
	cat > "$fonts" <<'XML'
<?xml version="1.0"?>
<!DOCTYPE fontconfig SYSTEM "fonts.dtd">
<fontconfig>
	<alias binding="same">
		<family>Trebuchet MS</family>
		<prefer><family>Liberation Sans</family></prefer>
	</alias>
	<alias binding="same">
		<family>Microsoft Sans Serif</family>
		<prefer><family>Liberation Sans</family></prefer>
	</alias>
</fontconfig>
XML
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
