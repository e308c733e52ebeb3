#!/bin/bash
# Arranca la MariaDB local si no responde (datos en .mariadb/) y crea la base y el usuario
# de la cadena connStringMySQL del App.config dado (por omision el del servicio) con schema.sql.
set -e
cd "$(dirname "$0")"
CONF=${1:-RecepcionOC/App.config}
DIR=$PWD/.mariadb
CNF=$DIR/my.cnf
valor() { sed -n "s/.*connStringMySQL.*$1=\([^;]*\);.*/\1/p" "$CONF"; }
DB=$(valor Database); USR=$(valor "User Id"); PASS=$(valor Password)

if [ ! -d "$DIR/data" ]; then
    mkdir -p "$DIR"
    cat > "$CNF" <<CNF
[client]
socket=$DIR/mysqld.sock
[mysqld]
datadir=$DIR/data
socket=$DIR/mysqld.sock
pid-file=$DIR/mysqld.pid
log-error=$DIR/error.log
bind-address=127.0.0.1
port=3306
lower_case_table_names=1
user=$(id -un)
CNF
    mariadb-install-db --defaults-file="$CNF" > "$DIR/install.log"
fi
if ! mariadb-admin --defaults-file="$CNF" ping > /dev/null 2>&1; then
    nohup mariadbd --defaults-file="$CNF" > /dev/null 2>&1 &
    for i in $(seq 60); do
        mariadb-admin --defaults-file="$CNF" ping > /dev/null 2>&1 && break
        sleep 1
    done
fi
mariadb --defaults-file="$CNF" -uroot <<SQL
CREATE DATABASE IF NOT EXISTS $DB;
CREATE USER IF NOT EXISTS '$USR'@'localhost' IDENTIFIED BY '$PASS';
GRANT ALL ON $DB.* TO '$USR'@'localhost';
SQL
mariadb --defaults-file="$CNF" -uroot "$DB" < RecepcionOC/schema.sql
