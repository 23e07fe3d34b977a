#!/bin/bash
# Builds, serves a fresh copy of the site on port 8090 and checks each job over HTTP
cd "$(dirname "$0")"
dotnet build -v q src || exit 1
site=$(mktemp -d) u=http://127.0.0.1:8090/Book
cp -r src/. "$site"; rm -f "$site/App_Data/Books.db"
./start.sh 8090 "$site" > "$site/start.log" 2>&1 & server=$!
trap 'kill $server' EXIT
for i in $(seq 60); do curl -sf $u > /dev/null && break; sleep 1; done
passed=0 failed=0
check() { if eval "$2"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi; }
# get PATH [curl args]: the page after redirects, then its URL, on one line
get() { curl -sL -w '%{url_effective}' "$u/$1" "${@:2}" | tr -d '\n'; }

check "add publisher" 'get AddPublisher | grep -q "name=\"Name\"" && get AddPublisher -d Name=Penguin | grep -q Penguin'
get AddPublisher -d Name=Faber > /dev/null
check "publisher list" 'get ViewPublishers | grep -q Faber'
check "empty publisher" 'get AddPublisher -d Name= | grep -q "name=\"Name\"" && ! get ViewPublishers | grep -q "<p></p>"'
check "add author" 'get AddAuthor -d FirstName=Ann -d LastName=Lee | grep -q "Ann Lee"'
check "author list" 'get ViewAuthors | grep -q "Ann Lee"'
check "empty author" 'get AddAuthor -d FirstName=Bob -d LastName= | grep -q "name=\"LastName\"" && ! get ViewAuthors | grep -q Bob'
check "create book" 'get Create | grep -q "Faber</option>" && get Create -d Title=Dune -d Date=1965 -d PublisherID=1 | grep -q "Dune 1965 Penguin"'
check "empty title" 'get Create -d Title= -d Date=1999 -d PublisherID=1 | grep -q "<li>.*value=\"1999\".*Create$" && ! get Index | grep -q 1999'
check "book list" 'get ../ | grep -q Dune && get | grep -q Dune'
check "details" 'get Details/1 | grep -q "Penguin" && get Details/1 | grep -q None'
check "add author to book" 'get AddAuthorBook/1 | grep -q "Ann Lee" && get AddAuthorBook/1 -d BookID=1 -d AuthorID=1 > /dev/null && get Details/1 | grep -q "Ann Lee"'
check "same author twice" 'get AddAuthorBook/1 -d BookID=1 -d AuthorID=1 | grep -q "AuthorID.*AddAuthorBook/1$"'
check "delete book with authors" 'get Delete/1 -d ConfirmButton=Delete | grep -q "Can&#39;t delete - Author Reference(s)" && get | grep -q Dune'
check "book authors" 'get ViewBookAuthors | grep -q "name=\"id\"" && get ViewBookAuthors -d id=1 | grep -q "Ann Lee"'
check "remove author from book" 'get "DeleteAuthorBook/1?author=Ann%20Lee" | grep -q "selected=\"selected\" value=\"1\">Ann Lee" && get DeleteAuthorBook/1 -d BookID=1 -d AuthorID=1 > /dev/null && get Details/1 | grep -q None'
check "remove missing link" 'get DeleteAuthorBook/1 -d BookID=1 -d AuthorID=1 | grep -q "AuthorID.*DeleteAuthorBook/1$"'
check "edit book" 'get Edit/1 | grep -q "name=\"Penguin\"" && get Edit/1 -d Title=Dune2 -d Date=1966 -d Penguin=1 > /dev/null && get Details/1 | grep -q "Dune2 1966 Faber"'
check "delete book" 'get Delete/1 | grep -q Dune2 && get Delete/1 -d ConfirmButton=Delete > /dev/null && ! get | grep -q Dune2'
echo "$passed passed, $failed failed"
[ $failed = 0 ]
