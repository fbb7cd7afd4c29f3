#!/usr/bin/env bash
# L4NDash: "./run.sh start" serves the site on http://127.0.0.1:8080/, "./run.sh test" builds it and runs the tests
# against it, "./run.sh stop" stops the site. Both install from Debian what is missing (see README.md).
set -euo pipefail
cd "$(dirname "$0")"
top=$PWD
site=$top/src/L4NDash
run=${TMPDIR:-/tmp}/l4ndash

install() {
	local missing="" p
	for p in mono-complete mono-fastcgi-server4 nginx-light postgresql curl; do
		dpkg -s $p >/dev/null 2>&1 || missing="$missing $p"
	done
	if [ -n "$missing" ]; then
		apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
	fi
}

# PostgreSQL with the database of stubs/setup.sql, for the SqlClient stand-in
database() {
	local cluster
	cluster=$(pg_lsclusters -h | head -n 1 | cut -d ' ' -f 1,2)
	pg_lsclusters -h | grep -q online || pg_ctlcluster $cluster start
	su postgres -c "psql -q -v ON_ERROR_STOP=1" < stubs/setup.sql
}

build() {
	dotnet build src/L4NDash/L4NDash.csproj -nologo -v q
}

stop() {
	[ -f $run/nginx.pid ] && nginx -c $run/nginx.conf -s quit 2>/dev/null || true
	[ -f $run/fastcgi.pid ] && kill $(cat $run/fastcgi.pid) 2>/dev/null || true
	rm -f $run/nginx.pid $run/fastcgi.pid
}

# serve APPLICATIONS: fastcgi-mono-server4 with the applications ("/vpath:folder,...") behind nginx on 127.0.0.1:8080
serve() {
	stop
	mkdir -p $run
	cat > $run/nginx.conf <<CONF
pid $run/nginx.pid;
error_log $run/nginx.log;
events {}
http {
	access_log off;
	client_body_temp_path $run;
	server {
		listen 127.0.0.1:8080;
		root $site;
		location = / { return 302 /PageDashboard/Dashboard.aspx; }
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_pass 127.0.0.1:9000;
		}
	}
}
CONF
	MONO_IOMAP=all nohup fastcgi-mono-server4 --applications="$1" --socket=tcp:127.0.0.1:9000 > $run/fastcgi.log 2>&1 &
	echo $! > $run/fastcgi.pid
	nginx -c $run/nginx.conf
	for i in $(seq 120); do
		curl -sf -o /dev/null http://127.0.0.1:8080/PublicPart/License.aspx && return 0
		sleep 1
	done
	echo "The site did not start: see $run/fastcgi.log" >&2
	return 1
}

# copy NAME SED: a copy of the built site whose web.config is changed by SED
copy() {
	rm -rf $run/$1
	cp -r $site $run/$1
	sed -i "$2" $run/$1/web.config
}

case "${1:-}" in
start)
	install; database; build
	serve "/:$site"
	echo "L4NDash runs on http://127.0.0.1:8080/"
	;;
test)
	install; database; build
	# more copies for the tests: in demonstration mode, with data sources that can't be reached, with a broken <l4ndash>
	mkdir -p $run
	copy demo 's/"DemoModus" value="0"/"DemoModus" value="1"/'
	copy nodb 's/Data Source=localhost;/Data Source=localhost,1;/'
	copy badconfig 's#<summarytableperiod name="Today">#<bogus />&#'
	serve "/:$site,/demo:$run/demo,/nodb:$run/nodb,/badconfig:$run/badconfig"
	trap stop EXIT
	dotnet test tests/L4NDash.Tests.csproj -nologo
	;;
stop)
	stop
	;;
*)
	echo "usage: ./run.sh start | test | stop" >&2
	exit 2
	;;
esac
