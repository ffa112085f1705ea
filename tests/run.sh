#!/usr/bin/env bash
# 站点测试, 由 ./start.sh tests/run.sh 运行: 每个作业用 curl 调一次, 再测其规则和错误分支.
cd "$(dirname "$0")/../src/VALRELIO.Services.FileService.Web"
u=http://127.0.0.1:8080
cfg=$u/Services/FileService/serverConfig.ashx
t=T$$
pass=0
fail=0
ok() { if "${@:2}"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1"; fi; }
has() { [[ "$2" == *"$1"* ]] || { echo "  got: $2"; false; }; }
ajax() { curl -s $u/Services/FileService/FsAjax.ashx -d "$1"; }
resx() {
    printf '<root><resheader name="resmimetype"><value>text/microsoft-resx</value></resheader><resheader name="version"><value>2.0</value></resheader><resheader name="reader"><value>System.Resources.ResXResourceReader, System.Windows.Forms</value></resheader><resheader name="writer"><value>System.Resources.ResXResourceWriter, System.Windows.Forms</value></resheader><data name="Hello"><value>%s</value></data></root>' "$2" > App_GlobalResources/$1.resx
}

# 应用启动前放入 resx, 结束后连同生成的 js 一起删掉, 等站点报完文件变动再打印结果.
trap 'rm -f App_GlobalResources/Test{Lang,Lang.en,Neutral}.resx Scripts/Lang/Test{Lang,Lang.en,Neutral}.js; rmdir -p --ignore-fail-on-non-empty App_GlobalResources Scripts/Lang; sleep 1; echo "$pass passed, $fail failed"' EXIT
mkdir -p App_GlobalResources
resx TestLang 你好
resx TestLang.en Hello
resx TestNeutral 中
rm -f App_Data/FileService.log
for i in $(seq 120); do curl -sf -o /dev/null $cfg && break; sleep 1; done

# 1 应用启动
ok log [ -f App_Data/FileService.log ]
ok resx-to-js has 'var TestLang = {"Hello":"你好"};' "$(cat Scripts/Lang/TestLang.js)"

# 2-10 FsAjax.ashx
add="type=1&tableName=$t&tableKey=tmp&fileSize=10&fileDesc=d&fileName=a.txt&viewGuid=v$t&editGuid=e$t"
ok record has "{success:true,msg:'成功',fileID:1}" "$(ajax "$add&FileID=1")"
ok record-bad-id has "{success:false" "$(ajax "$add&FileID=x")"
ok move-key has "{success:true" "$(ajax "type=6&tableName=$t&tempTableKey=tmp&tableKey=k")"
ok list has "{total:1,root:[{\"FileID\":1,\"FileSize\":10,\"TableName\":\"$t\",\"TableKey\":\"k\",\"AppNamespace\":\"VALRELIO\",\"FileDesc\":\"d\",\"FileName\":\"a.txt\",\"ViewGUID\":\"v$t\",\"EditGUID\":\"e$t\",\"Active\":false}]}" "$(ajax "type=2&tableName=$t&tableKey=k")"
ok update-desc has "{success:true" "$(ajax "type=4&FileID=1&tableName=$t&tableKey=k&fileDesc=new")"
ok update-none has "{success:false" "$(ajax "type=4&FileID=2&tableName=$t&tableKey=k&fileDesc=new")"
ok active-wrong-guid has "{success:false" "$(ajax "type=7&active=true&fileID=1&editGuid=bad")"
ok active has "{success:true" "$(ajax "type=7&active=true&fileID=1&editGuid=e$t")"
ok list-after has '"FileDesc":"new","FileName":"a.txt","ViewGUID":"v'$t'","EditGUID":"e'$t'","Active":true}]}' "$(ajax "type=2&tableName=$t&tableKey=k")"
ok copy has "{success:true" "$(ajax "type=8&fileID=1&viewGuid=v$t&tableName=$t&tableKey=c&appNamespace=N")"
ok copy-unknown has "{success:false" "$(ajax "type=8&fileID=1&viewGuid=none&tableName=$t&tableKey=c")"
ok copy-list has "{total:1,root:[{\"FileID\":1,\"FileSize\":10,\"TableName\":\"$t\",\"TableKey\":\"c\",\"AppNamespace\":\"N\"" "$(ajax "type=2&tableName=$t&tableKey=c")"
ok urls has "{fileUrlList:[{\"fileID\":\"1\",\"viewGuid\":\"v$t\",\"fileUrl\":\"$u/?fileID=1&viewGuid=v$t\"}]}" "$(ajax "type=60&fileID=1|2&viewGuid=v$t|none")"
ok delete has "{success:true" "$(ajax "type=3&FileID=1&tableName=$t&tableKey=k")"
ok delete-none has "{success:false" "$(ajax "type=3&FileID=1&tableName=$t&tableKey=k")"
a=$(ajax type=5)
ok guid has "{success:true,msg:'成功',Guid:'" "$a"
ok guid-new [ "$a" != "$(ajax type=5)" ]

# 11 serverConfig.ashx
c=$(curl -s $cfg)
ok config has '({"ServerUrl":"'$u'/","ServerGuid":"3f2a9c4e-7b1d-4e8a-9c6f-0d5e2b7a1c34","AuthorizeKey":"' "$c"
ok lang-default has '"LangID":"4","KeyAlgo":"MD5"})' "$c"
ok win32Client [ -z "$(curl -s "$cfg?flag=win32Client")" ]

# 12-13 演示页面
ok demo [ "$(curl -s -o /dev/null -w '%{http_code}' $u/Demo/Demo.aspx)" = 200 ]
p=$(curl -si $u/Demo/Panel/Demo.aspx)
ok panel-cookie has "Set-Cookie: LangID=9" "$p"
ok panel-english has 'src="/Scripts/Lang/TestLang.en.js"' "$p"
ok panel-neutral has 'src="/Scripts/Lang/TestNeutral.js"' "$p"
ok lang-cookie has '"LangID":"9"' "$(curl -s -b LangID=9 $cfg)"

[ $fail = 0 ]
