#!/usr/bin/env bash
# Installs what a new machine lacks, starts Back end with start.sh on a fresh database (a database
# already there is kept aside and put back) and tests each job over HTTP on 127.0.0.1.
cd "$(dirname "$0")"
debs="mono-complete mono-fastcgi-server4 nginx-light sqlite3"
dpkg -s $debs > /dev/null 2>&1 || { apt-get update && apt-get install -y $debs; } > /dev/null
db=src/Mvc3/App_Data/Database1.sqlite photo='src/Mvc3/Images/*test-*' jar=$(mktemp)
[ -f $db ] && mv $db $db.keep
export PORT=${PORT:-8090} FCGI_PORT=${FCGI_PORT:-9090}
./start.sh & site=$!
trap 'kill $site; wait $site; rm -f $db $photo $jar; [ -f $db.keep ] && mv $db.keep $db' EXIT
B=http://127.0.0.1:$PORT pass=0 fail=0
for i in $(seq 120); do curl -sf $B/ > /dev/null && break; sleep 2; done

t() { local name=$1; shift; if "$@"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $name"; fi; }
has() { local s=$1; shift; for p; do [[ $s == *"$p"* ]] || return 1; done; }
get() { curl -s -b $jar -c $jar "$B$1"; }
go() { curl -s -b $jar -c $jar -o /dev/null -w '%{redirect_url}' "$B$1" "${@:2}" | sed "s|^$B||"; }
sql() { sqlite3 $db "$1"; }
user='Name=ann&Password=pw&Email=a@x&phoneNo=1&gender=f&dob=2000&education=bsc'

t "1 log-in page" has "$(get /)" 'action="/Home/validateUser"' 'name="Name"' 'name="Password"' 'href="/Home/Signup"'
t "2 sign-up page" has "$(get /Home/Signup)" 'action="/Home/signupVerification"' 'name="education"' CheckUserName
t "2 sign up, no password in the address" [ "$(go /Home/signupVerification -d "$user")" = "/Profile/Index/1?Name=ann&Email=a%40x&phoneNo=1&gender=f&dob=2000&education=bsc" ]
t "2 sign up stores the user" [ "$(sql 'select Name, Email from Users')" = "ann|a@x" ]
t "3 name check: taken" [ "$(get '/Home/CheckUserName?Name=ann')" = '{"Id":1,"Name":"ann"}' ]
t "3 name check: unknown name answers no user" [ "$(curl -s -w %{http_code} "$B/Home/CheckUserName?Name=bob")" = 200 ]
t "4 wrong password: back to log-in" [ "$(go /Home/validateUser -d 'Name=ann&Password=no')" = / ]
t "4 log in" [ "$(go /Home/validateUser -d 'Name=ann&Password=pw')" = /UserHome/Index/1 ]
go /UserHome/updateValidation/1 -d "${user/2000/1999}" > /dev/null
t "7 edit on UserHome updates the row" [ "$(sql 'select count(*), dob from Users')" = "1|1999" ]
t "5 profile after sign-up" has "$(get '/Profile/Index/1?Name=ann&Email=a%40x')" 'Email: a@x' 'name="image"' 'href="/UserHome"'
t "8 home page" has "$(get /UserHome/Index/1)" getStatuses/1 UpdateStatus/1 ViewProfile/1 Update/1 signOut AddLike addComment Getcount
go /UserHome/UpdateStatus/1 -d status=hello > /dev/null
t "9 post a status" has "$(get /UserHome/getStatuses/1)" '"Id":1,"uid":1,"text":"hello"'
t "10 no like yet" [ "$(get /UserHome/Getcount/1)" = 0 ]
go /UserHome/AddLike/1 > /dev/null
t "10 first like" [ "$(get /UserHome/Getcount/1)" = 1 ]
go /UserHome/AddLike/1 > /dev/null
t "10 next like" [ "$(get /UserHome/Getcount/1)" = 2 ]
t "10 updateLike" [ "$(get /UserHome/updateLike/1)$(get /UserHome/Getcount/1)" = 33 ]
go /UserHome/UpdatePhoto/1 -F image=@"$0;filename=test-b.png" > /dev/null
t "6 change photo on UserHome" eval '[[ $(sql "select dp from Users") = /Images/*test-b.png ]] && get $(sql "select dp from Users") | cmp -s - $0'
go /Profile/UpdatePhoto/1 -F image=@"$0;filename=test-photo.aspx" > /dev/null
t "6 a page is no photo" [ ! -e src/Mvc3/Images/test-photo.aspx ]
go /Profile/UpdatePhoto/1 -F image=@"$0;filename=test-photo.png" > /dev/null
t "6 change photo" [ "$(sql 'select dp from Users') $(get /Images/test-photo.png | cmp -s - "$0" && echo served)" = "/Images/test-photo.png served" ]
t "7 edit form" has "$(get /UserHome/Update/1)" 'action="/Profile/updateValidation/1"' 'value="a@x"' 'value="bsc"'
go /Profile/updateValidation/1 -d "${user/a@x/new@x}" > /dev/null
t "7 edit is stored" [ "$(sql 'select Email from Users')" = new@x ]
t "7 unchanged edit: back to the form" [ "$(go /Profile/updateValidation/1 -d "${user/a@x/new@x}")" = /UserHome/Update/1 ]
t "12 view a profile" has "$(get /UserHome/ViewProfile/1)" 'Name: ann' 'Email: new@x' 'src="/Images/test-photo.png"'
go /Home/signupVerification -d "${user/ann/bob}" > /dev/null
go /UserHome/UpdateStatus/2 -d status=bye > /dev/null
t "7 another user's edit form is refused" [ "$(get /UserHome/Update/1 | grep -c 'value="pw"')" = 0 ]
for a in Profile/UpdatePhoto Profile/updateValidation UserHome/updateValidation UserHome/UpdatePhoto UserHome/UpdateStatus; do
  go /$a/1 -F image=@"$0;filename=test-x.png" -F Name=eve -F status=x > /dev/null; done
t "6, 7, 9 another user's data is refused" [ "$(sql "select Name || dp || count(*) from Users join Posts on uid = 1 where Users.Id = 1")" = ann/Images/test-photo.png1 ]
t "9 a status shows only for its own user" [ "$(get /UserHome/getStatuses/2 | grep -o '"text":"[^"]*"')" = '"text":"bye"' ]
go /UserHome/addComment/1 -d myarea=nice > /dev/null
t "11 comment lands on its post" [ "$(sql "select pid, userName from Comments where commentText = 'nice'")" = "1|bob" ]
t "13 sign out" [ "$(go /UserHome/signOut) $(go /UserHome/Index)" = "/ /" ]
echo "$pass passed, $fail failed"
[ $fail = 0 ]
