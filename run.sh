#!/usr/bin/env bash
# 论坛（001_free）与在线人数统计（002_webonline）的构建、启动、停止与测试脚本。
#   ./run.sh build | start | stop | test
# 设置（环境变量）：PORT（nginx，默认 8080）、FCGI_PORT（默认 9000）、
#   STANDIN_PORT（SQL Server 替身，默认 14330，须与两个 web.config 的连接字符串一致）、
#   PG（替身所连 PostgreSQL 的连接串，不含数据库名）。
set -u
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN="$ROOT/.run"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
STANDIN_PORT=${STANDIN_PORT:-14330}
PG=${PG:-Host=127.0.0.1;Port=5432;Username=forum;Password=forum}
STANDIN="$ROOT/stubs/SqlServerStandIn"
mkdir -p "$RUN"

build() {
	dotnet build "$ROOT/001_free/free.csproj" -nologo -v q || return 1
	dotnet build "$ROOT/002_webonline/webonline.csproj" -nologo -v q || return 1
	dotnet build "$STANDIN/SqlServerStandIn.csproj" -c Release -nologo -v q -o "$RUN/standin" || return 1
}

# 等待某个条件成立，最多 $1 秒
wait_for() {
	local n=$1; shift
	for _ in $(seq "$n"); do "$@" >/dev/null 2>&1 && return 0; sleep 1; done
	return 1
}

start_pg() {
	local ver; ver=$(ls /etc/postgresql | sort -n | tail -1)
	pg_ctlcluster "$ver" main status >/dev/null 2>&1 || pg_ctlcluster "$ver" main start || return 1
	wait_for 30 runuser -u postgres -- psql -qtAc "select 1" || return 1
	runuser -u postgres -- psql -qtAc "select 1 from pg_roles where rolname='forum'" | grep -q 1 ||
		runuser -u postgres -- psql -qc "create role forum login superuser password 'forum'"
}

start() {
	stop >/dev/null 2>&1
	start_pg || { echo "PostgreSQL 启动失败"; return 1; }
	# SQL Server 替身：首次启动时建库并执行两个应用的 T-SQL 脚本
	(cd "$ROOT" && exec dotnet "$RUN/standin/SqlServerStandIn.dll" --port "$STANDIN_PORT" --pg "$PG" \
		--init free=001_free/db/free.sql --init webonline=002_webonline/db/webonline.sql) > "$RUN/standin.log" 2>&1 &
	echo $! > "$RUN/standin.pid"
	wait_for 60 grep -q listening "$RUN/standin.log" || { echo "SQL Server 替身启动失败："; cat "$RUN/standin.log"; return 1; }
	# 邮件接收（bbs/zhaohuimima.aspx 的 SmtpMail 发往 localhost:25）
	PYTHONUNBUFFERED=1 /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:25 > "$RUN/mail.log" 2>&1 &
	echo $! > "$RUN/mail.pid"
	# ASP.NET（Mono FastCGI）：论坛在 /，在线统计在 /online/
	(cd "$RUN" && MONO_IOMAP=all exec fastcgi-mono-server4 --applications="/:$ROOT/001_free/src/,/online:$ROOT/002_webonline/src/" \
		--socket="tcp:127.0.0.1:$FCGI_PORT") > "$RUN/fastcgi.log" 2>&1 &
	echo $! > "$RUN/fastcgi.pid"
	mkdir -p "$RUN/nginx"
	sed -e "s|@RUN@|$RUN|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGI_PORT@|$FCGI_PORT|g" "$ROOT/nginx.conf" > "$RUN/nginx/nginx.conf"
	nginx -p "$RUN/nginx" -c "$RUN/nginx/nginx.conf" || return 1
	wait_for 120 curl -sf -o /dev/null "http://127.0.0.1:$PORT/admin/denglu.aspx" || { echo "网站未能启动"; tail -20 "$RUN/fastcgi.log"; return 1; }
	echo "论坛：        http://127.0.0.1:$PORT/bbs/default.aspx"
	echo "后台管理：    http://127.0.0.1:$PORT/admin/denglu.aspx"
	echo "在线人数统计：http://127.0.0.1:$PORT/online/web_ShowOnline.aspx"
}

stop() {
	[ -f "$RUN/nginx/nginx.pid" ] && nginx -p "$RUN/nginx" -c "$RUN/nginx/nginx.conf" -s stop
	for p in fastcgi mail standin; do
		[ -f "$RUN/$p.pid" ] && kill "$(cat "$RUN/$p.pid")" 2>/dev/null
		rm -f "$RUN/$p.pid"
	done
	return 0
}

case "${1:-}" in
	build) build ;;
	start) build && start ;;
	stop) stop ;;
	test)
		build && start || { stop; exit 1; }
		MAIL_LOG="$RUN/mail.log" BASE_URL="http://127.0.0.1:$PORT" dotnet test "$ROOT/tests/SiteTests/SiteTests.csproj" -nologo | tee "$RUN/test.log"
		rc=${PIPESTATUS[0]}
		# 测试总结行：N passed, N failed
		sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' "$RUN/test.log" | tail -1
		stop
		exit $rc ;;
	*) echo "用法：$0 build|start|stop|test"; exit 2 ;;
esac
