#!/bin/bash
# Carga la base: crea base y usuario de la aplicación y ejecuta db/*.sql en orden (idempotente).
set -e
cd "$(dirname "$0")"
mariadb -u root <<'SQL'
CREATE DATABASE IF NOT EXISTS backendportal CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'backendportal'@'localhost' IDENTIFIED BY 'backendportal';
CREATE USER IF NOT EXISTS 'backendportal'@'127.0.0.1' IDENTIFIED BY 'backendportal';
GRANT ALL ON backendportal.* TO 'backendportal'@'localhost';
GRANT ALL ON backendportal.* TO 'backendportal'@'127.0.0.1';
SQL
for f in [0-9]*.sql; do
    mariadb -u root --default-character-set=utf8mb4 backendportal < "$f"
done
