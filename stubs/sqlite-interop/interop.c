/*
 * Stand-in for the native SQLite.Interop.dll of System.Data.SQLite 1.0.115.5 on Linux Arm64, where the
 * package ships none. It serves, over Debian's libsqlite3, the "_interop" functions that the managed
 * provider calls for this program; entrypoints.tsv maps the provider's hashed entry points to these and
 * to libsqlite3, and build.sh links them.
 */
#include <sqlite3.h>
#include <string.h>

#define STR_FN(name, type, call) \
    const char *name(type *h, int i, int *len) { const char *p = call(h, i); *len = p ? (int)strlen(p) : 0; return p; }

STR_FN(sqlite3_bind_parameter_name_interop, sqlite3_stmt, sqlite3_bind_parameter_name)
STR_FN(sqlite3_column_name_interop, sqlite3_stmt, sqlite3_column_name)
STR_FN(sqlite3_column_decltype_interop, sqlite3_stmt, sqlite3_column_decltype)

const unsigned char *sqlite3_column_text_interop(sqlite3_stmt *s, int i, int *len)
{
    const unsigned char *p = sqlite3_column_text(s, i);
    *len = sqlite3_column_bytes(s, i);
    return p;
}

const char *sqlite3_errmsg_interop(sqlite3 *db, int *len)
{
    const char *p = sqlite3_errmsg(db);
    *len = p ? (int)strlen(p) : 0;
    return p;
}

int sqlite3_close_interop(sqlite3 *db) { return sqlite3_close_v2(db); }
int sqlite3_finalize_interop(sqlite3_stmt *s) { return sqlite3_finalize(s); }
int sqlite3_reset_interop(sqlite3_stmt *s) { return sqlite3_reset(s); }
int sqlite3_changes_interop(sqlite3 *db) { return sqlite3_changes(db); }

int sqlite3_prepare_interop(sqlite3 *db, const char *sql, int n, sqlite3_stmt **stmt, const char **tail, int *remain)
{
    int rc = sqlite3_prepare_v2(db, sql, n, stmt, tail);
    *remain = *tail ? n - (int)(*tail - sql) : 0;
    return rc;
}

/* last_rows_affected(): rows changed by the last INSERT, UPDATE or DELETE; Entity Framework reads it after an insert. */
static void last_rows_affected(sqlite3_context *ctx, int argc, sqlite3_value **argv)
{
    sqlite3_result_int(ctx, sqlite3_changes(sqlite3_context_db_handle(ctx)));
}

/* charindex(needle, haystack): 1-based character position of needle in haystack, 0 if absent; Contains reads it. */
static void charindex(sqlite3_context *ctx, int argc, sqlite3_value **argv)
{
    const char *needle = (const char *)sqlite3_value_text(argv[0]);
    const char *hay = (const char *)sqlite3_value_text(argv[1]);
    size_t n;
    int pos = 1;
    if (!needle || !hay) return;
    n = strlen(needle);
    for (; ; pos++) {
        if (strncmp(hay, needle, n) == 0) { sqlite3_result_int(ctx, pos); return; }
        if (!*hay) break;
        do hay++; while ((*hay & 0xC0) == 0x80);
    }
    sqlite3_result_int(ctx, 0);
}

int sqlite3_open_interop(const char *filename, const char *vfs, int flags, int extFuncs, sqlite3 **db)
{
    int rc = sqlite3_open_v2(filename, db, flags, vfs);
    if (rc != SQLITE_OK) {
        sqlite3_close(*db);
        *db = 0;
        return rc;
    }
    if (extFuncs) {
        sqlite3_create_function(*db, "last_rows_affected", 0, SQLITE_UTF8, 0, last_rows_affected, 0, 0);
        sqlite3_create_function(*db, "charindex", 2, SQLITE_UTF8 | SQLITE_DETERMINISTIC, 0, charindex, 0, 0);
    }
    return rc;
}
