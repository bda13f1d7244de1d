"""Runs the built DataSync.exe as a user does, against stubs/ebookapi.py, and looks at what it leaves."""
import functools, json, os, shutil, socket, sqlite3, subprocess, sys, time
from pathlib import Path

import pytest

ROOT = Path(__file__).resolve().parent.parent
BUILD = ROOT / "src" / "bin" / "Release" / "net48"
FILES = ROOT / "stubs" / "data" / "files"
COMPANIES = {  # companyname: (page, table, querystr leibie or None)
    "quadator": [("tn_gudingyaoyuanjian", "xssjk_gudingyaoyuanjian", None),
                 ("tn_gudingyuankongjian", "xssjk_gudingyuankongjian", None),
                 ("tn_zhijia", "xssjk_zhijia", "支架"), ("tn_huodongjian", "xssjk_huodongjian", "活动件"),
                 ("tn_guijiaojian", "xssjk_guijiaojian", "防水栓"), ("tn_qita", "xssjk_qita", None)],
    "eldavio": [("sq_jiaosuojian", "xssjk_sq_jiaosuojian", None)],
    "telrifen": [("jd_jiaosuojian", "xssjk_jd_jiaosuojian", None)],
    "solnovio": [("fs_gudingyaoyuanjian", "xssjk_gudingyaoyuanjian", None),
                 ("fs_gudingyuankongjian", "xssjk_gudingyuankongjian", None),
                 ("fs_huodongjian", "xssjk_huodongjian", "活动件"), ("fs_guijiaojian", "xssjk_guijiaojian", "防水栓")],
}
SQ = "xssjk_sq_jiaosuojian"


@functools.cache
def columns(table):
    with sqlite3.connect(ROOT / "src" / "dataAPP" / "ebook.db") as db:
        return [r[1] for r in db.execute(f"pragma table_info({table})")]


def row(table, xinhao, leibie="其他", tupian="", gongyitu=""):
    r = {c: f"{xinhao}-{c}" for c in columns(table)}
    r.update(xinhao=xinhao, tupian=tupian, gongyitu=gongyitu)
    if "leibie" in r:
        r["leibie"] = leibie
    return r


def db_rows(app, table):
    with sqlite3.connect(app / "dataAPP" / "ebook.db") as db:
        return sorted(db.execute(f"select * from {table}"))


def insert(app, table, r):
    with sqlite3.connect(app / "dataAPP" / "ebook.db") as db:
        db.execute(f"insert into {table} values ({','.join('?' * len(r))})", list(r.values()))


def as_rows(rows):
    return sorted(tuple("" if v is None else v for v in r.values()) for r in rows)


def make_app(tmp_path):
    """A fresh copy of the build in tmp_path/app, with the shipped ebook.db and no pictures of earlier runs,
    and the stand-in's pictures in tmp_path/data/files."""
    shutil.copytree(FILES, tmp_path / "data" / "files", dirs_exist_ok=True)
    shutil.copytree(BUILD, tmp_path / "app", ignore=shutil.ignore_patterns("big", "minipic", "*.txt"))
    shutil.copy(ROOT / "src" / "dataAPP" / "ebook.db", tmp_path / "app" / "dataAPP")
    return tmp_path / "app"


def sync(tmp_path, company, pages, mode=None, serve=True):
    """Runs DataSync.exe in tmp_path/app (a copy of the build made at the first call), with the stand-in
    serving pages ({page name: rows}) and the pictures in tmp_path/data/files. Returns (app, exit code)."""
    app, data = tmp_path / "app", tmp_path / "data"
    app.exists() or make_app(tmp_path)
    for name, rows in pages.items():
        (data / f"{name}.json").write_text(json.dumps(rows))
    with socket.socket() as s:
        s.bind(("127.0.0.1", 0))
        port = s.getsockname()[1]
    mm = "" if mode is None else f'<add key="makethumbnilmode" value="{mode}" />'
    (app / "DataSync.exe.config").write_text(
        f'<?xml version="1.0" encoding="utf-8"?><configuration><appSettings><add key="companyname" value="{company}" />'
        f'<add key="servername" value="http://127.0.0.1:{port}" />{mm}</appSettings></configuration>')
    server = serve and subprocess.Popen([sys.executable, ROOT / "stubs" / "ebookapi.py", "--port", str(port),
                                         "--data", data], stderr=subprocess.DEVNULL)
    try:
        end = time.time() + 60
        while server and time.time() < end:
            with socket.socket() as c:
                if not c.connect_ex(("127.0.0.1", port)):
                    break
            time.sleep(0.1)
        proc = subprocess.Popen(["mono", "DataSync.exe"], cwd=app, env={**os.environ, "MONO_IOMAP": "all"})
        while proc.poll() is None and time.time() < end:
            time.sleep(0.5)
            subprocess.run(["xdotool", "key", "Return"])
        proc.kill()
        return app, proc.wait()
    finally:
        if server:
            server.kill()


def jpeg_size(path):
    data, i = path.read_bytes(), 2
    while data[i + 1] not in (0xC0, 0xC1, 0xC2):
        i += 2 + int.from_bytes(data[i + 2:i + 4], "big")
    return int.from_bytes(data[i + 7:i + 9], "big"), int.from_bytes(data[i + 5:i + 7], "big")


@pytest.mark.parametrize("company", COMPANIES)
def test_company_sync(tmp_path, company):
    pages, expected = {}, {}
    for page, table, leibie in COMPANIES[company]:
        rows = [row(table, page + "-1", leibie or "其他", "wide.jpg", "胶锁件/tall.jpg"), row(table, page + "-2", leibie or "其他")]
        expected[table] = as_rows(rows)
        pages[page] = rows + ([row(table, page + "-3", "别的")] if leibie else [])
    app, rc = sync(tmp_path, company, pages)
    assert rc == 0 and not (app / "update_error.txt").exists()
    for table, rows in expected.items():
        assert db_rows(app, table) == rows
    for name in ("wide.jpg", "胶锁件/tall.jpg"):
        assert (app / "big" / name).read_bytes() == (FILES / name).read_bytes()
        assert (app / "minipic" / name).exists()


def test_unknown_company_leaves_database(tmp_path):
    keep = row(SQ, "KEEP")
    insert(make_app(tmp_path), SQ, keep)
    app, rc = sync(tmp_path, "nobody", {"sq_jiaosuojian": [row(SQ, "NEW")]})
    assert rc == 255
    assert db_rows(app, SQ) == as_rows([keep])


def test_second_sync_replaces_rows_with_xinhao(tmp_path):
    empty, nulled = row(SQ, ""), row(SQ, "C")
    nulled["beizhu"] = None
    sync(tmp_path, "eldavio", {"sq_jiaosuojian": [row(SQ, "A"), empty]})
    app, rc = sync(tmp_path, "eldavio", {"sq_jiaosuojian": [nulled]})
    assert db_rows(app, SQ) == as_rows([empty, nulled])


def test_pictures_fetched_only_when_changed_and_kept_inside(tmp_path):
    pages = {"sq_jiaosuojian": [row(SQ, "A", tupian="wide.jpg"), row(SQ, "B", tupian="../evil.jpg"),
                                row(SQ, "C", tupian="missing.jpg")]}
    (tmp_path / "data" / "files" / "__").mkdir(parents=True)  # "__/evil.jpg" is sent as "../evil.jpg" is
    shutil.copy(FILES / "wide.jpg", tmp_path / "data" / "files" / "__" / "evil.jpg")
    app, _ = sync(tmp_path, "eldavio", pages)
    big, thumb = app / "big" / "wide.jpg", app / "minipic" / "wide.jpg"
    stamps = big.stat().st_mtime_ns, thumb.stat().st_mtime_ns
    sync(tmp_path, "eldavio", pages)
    assert (big.stat().st_mtime_ns, thumb.stat().st_mtime_ns) == stamps
    shutil.copy(FILES / "胶锁件" / "tall.jpg", tmp_path / "data" / "files" / "wide.jpg")
    sync(tmp_path, "eldavio", pages)
    assert big.read_bytes() == (FILES / "胶锁件" / "tall.jpg").read_bytes()
    assert jpeg_size(thumb) == (51, 154)
    assert not list(app.rglob("evil.jpg"))
    assert [r[0] for r in db_rows(app, SQ)] == ["A", "B", "C"] and not (app / "update_error.txt").exists()


@pytest.mark.parametrize("mode, wide, tall", [
    ("HW", (205, 154), (205, 154)), ("W", (205, 102), (205, 615)), ("H", (308, 154), (51, 154)),
    ("SHW", (205, 102), (51, 154)), (None, (205, 102), (51, 154)), ("Cut", (205, 154), (205, 154))])
def test_thumbnail_modes(tmp_path, mode, wide, tall):
    app, _ = sync(tmp_path, "eldavio", {"sq_jiaosuojian": [row(SQ, "A", tupian="wide.jpg", gongyitu="胶锁件/tall.jpg")]}, mode)
    assert (jpeg_size(app / "minipic" / "wide.jpg"), jpeg_size(app / "minipic" / "胶锁件" / "tall.jpg")) == (wide, tall)


def test_server_down_keeps_table(tmp_path):
    old = row(SQ, "OLD")
    insert(make_app(tmp_path), SQ, old)
    app, rc = sync(tmp_path, "eldavio", {}, serve=False)
    assert "get url error" in (app / "get_webs_error.txt").read_text()
    assert "电子样册数据更新失败" in (app / "update_error.txt").read_text(encoding="utf-8")
    assert db_rows(app, SQ) == as_rows([old])


def test_row_missing_a_field_reports_failure_and_keeps_table(tmp_path):
    old, broken = row(SQ, "OLD"), row(SQ, "B")
    insert(make_app(tmp_path), SQ, old)
    del broken["beizhu"]
    app, rc = sync(tmp_path, "eldavio", {"sq_jiaosuojian": [row(SQ, "A"), broken]})
    assert rc == 0 and "电子样册数据更新失败" in (app / "update_error.txt").read_text(encoding="utf-8")
    assert db_rows(app, SQ) == as_rows([old])
