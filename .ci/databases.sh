#!/usr/bin/env bash
# Installs, starts (127.0.0.1 only) and seeds PostgreSQL and MariaDB for the database source tests.
# Prints the TW_PG / TW_MYSQL settings the tests read; the accounts are local test accounts.
set -eu
export DEBIAN_FRONTEND=noninteractive
apt-get install -y -qq postgresql mariadb-server >/dev/null
v=$(ls /usr/lib/postgresql | sort -n | tail -1)
pg_lsclusters -h | grep -q "^$v main" || pg_createcluster "$v" main >/dev/null
pg_ctlcluster "$v" main start -o "-c listen_addresses=127.0.0.1 -c port=5432" >/dev/null 2>&1 || true
mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
pgrep -x mariadbd >/dev/null || (mysqld_safe --bind-address=127.0.0.1 --port=3306 >/dev/null 2>&1 &)
for i in $(seq 30); do mysqladmin ping >/dev/null 2>&1 && pg_isready -q -h 127.0.0.1 && break; sleep 1; done
su postgres -c "psql -q" <<'SQL'
DROP DATABASE IF EXISTS twtest; DROP ROLE IF EXISTS tw;
CREATE ROLE tw LOGIN PASSWORD 'tw'; CREATE DATABASE twtest OWNER tw;
SQL
PGPASSWORD=tw psql -q -h 127.0.0.1 -U tw twtest <<'SQL'
CREATE TABLE customer (id integer PRIMARY KEY, name varchar(40) NOT NULL CHECK (name <> ''));
CREATE TABLE orders (id integer PRIMARY KEY, customer_id integer REFERENCES customer(id), total numeric(10,2));
CREATE INDEX ix_orders_customer ON orders(customer_id);
CREATE FUNCTION stamp() RETURNS trigger AS 'BEGIN RETURN NEW; END' LANGUAGE plpgsql;
CREATE TRIGGER orders_stamp BEFORE INSERT OR UPDATE ON orders FOR EACH ROW EXECUTE PROCEDURE stamp();
CREATE VIEW big_orders AS SELECT o.id, c.name FROM orders o JOIN customer c ON c.id = o.customer_id WHERE o.total > 100;
CREATE FUNCTION order_count(cid integer) RETURNS bigint AS 'SELECT count(*) FROM orders WHERE customer_id = cid' LANGUAGE sql;
COMMENT ON TABLE customer IS 'People who order.'; COMMENT ON COLUMN customer.name IS 'Full name.';
COMMENT ON VIEW big_orders IS 'Orders over 100.';
CREATE FUNCTION tagged(names varchar[]) RETURNS integer AS 'SELECT 1' LANGUAGE sql;
CREATE SCHEMA other; CREATE VIEW other.big_orders AS SELECT 1 AS x;
SQL
mysql <<'SQL'
DROP DATABASE IF EXISTS twtest; CREATE DATABASE twtest;
CREATE OR REPLACE USER 'tw'@'127.0.0.1' IDENTIFIED BY 'tw'; GRANT ALL ON twtest.* TO 'tw'@'127.0.0.1';
USE twtest;
CREATE TABLE customer (id int PRIMARY KEY, name varchar(40) NOT NULL COMMENT 'Full name.') COMMENT 'People who order.';
CREATE TABLE orders (id int PRIMARY KEY, customer_id int, total decimal(10,2), qty int unsigned, state enum('new','paid'),
  CONSTRAINT fk_orders_customer FOREIGN KEY (customer_id) REFERENCES customer(id)) ENGINE=InnoDB;
CREATE INDEX ix_orders_total ON orders(total);
CREATE VIEW big_orders AS SELECT o.id, c.name FROM orders o JOIN customer c ON c.id = o.customer_id WHERE o.total > 100;
CREATE PROCEDURE order_count(IN cid int) COMMENT 'Counts orders.' SELECT count(*) FROM orders WHERE customer_id = cid;
SQL
echo "export TW_PG='Host=127.0.0.1;Port=5432;Database=twtest;User=tw;Password=tw'"
echo "export TW_MYSQL='Host=127.0.0.1;Port=3306;Database=twtest;User=tw;Password=tw'"
