/*
 * Stand-in for the native SQLite.Interop.dll of System.Data.SQLite 1.0.115.5 on Linux Arm64, where the
 * package ships none. It serves, over Debian's libsqlite3, the "_interop" and "interop_" functions that
 * the managed provider calls; entrypoints.tsv maps the provider's hashed entry points to these and to
 * libsqlite3, and build.sh links them. Not served: the Win32, encryption and disposable-module calls,
 * those that need SQLite's internals (table cursors, collation sequences of a context, index column
 * info) and the UTF-16 open.
 */
#include <sqlite3.h>
#include <string.h>

static int utf16_bytes(const void *p)
{
    const unsigned short *s = p;
    int n = 0;
    while (s[n]) n++;
    return n * 2;
}

#define STR_FN(name, type, call) \
    const char *name(type *h, int i, int *len) { const char *p = call(h, i); *len = p ? (int)strlen(p) : 0; return p; }
#define STR16_FN(name, type, call) \
    const void *name(type *h, int i, int *len) { const void *p = call(h, i); *len = p ? utf16_bytes(p) : 0; return p; }

STR_FN(sqlite3_bind_parameter_name_interop, sqlite3_stmt, sqlite3_bind_parameter_name)
STR_FN(sqlite3_column_name_interop, sqlite3_stmt, sqlite3_column_name)
STR_FN(sqlite3_column_decltype_interop, sqlite3_stmt, sqlite3_column_decltype)
STR_FN(sqlite3_column_database_name_interop, sqlite3_stmt, sqlite3_column_database_name)
STR_FN(sqlite3_column_table_name_interop, sqlite3_stmt, sqlite3_column_table_name)
STR_FN(sqlite3_column_origin_name_interop, sqlite3_stmt, sqlite3_column_origin_name)
STR16_FN(sqlite3_column_name16_interop, sqlite3_stmt, sqlite3_column_name16)
STR16_FN(sqlite3_column_decltype16_interop, sqlite3_stmt, sqlite3_column_decltype16)
STR16_FN(sqlite3_column_database_name16_interop, sqlite3_stmt, sqlite3_column_database_name16)
STR16_FN(sqlite3_column_table_name16_interop, sqlite3_stmt, sqlite3_column_table_name16)
STR16_FN(sqlite3_column_origin_name16_interop, sqlite3_stmt, sqlite3_column_origin_name16)

const unsigned char *sqlite3_column_text_interop(sqlite3_stmt *s, int i, int *len)
{
    const unsigned char *p = sqlite3_column_text(s, i);
    *len = sqlite3_column_bytes(s, i);
    return p;
}

const void *sqlite3_column_text16_interop(sqlite3_stmt *s, int i, int *len)
{
    const void *p = sqlite3_column_text16(s, i);
    *len = sqlite3_column_bytes16(s, i);
    return p;
}

const unsigned char *sqlite3_value_text_interop(sqlite3_value *v, int *len)
{
    const unsigned char *p = sqlite3_value_text(v);
    *len = sqlite3_value_bytes(v);
    return p;
}

const void *sqlite3_value_text16_interop(sqlite3_value *v, int *len)
{
    const void *p = sqlite3_value_text16(v);
    *len = sqlite3_value_bytes16(v);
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
int sqlite3_blob_close_interop(sqlite3_blob *b) { return sqlite3_blob_close(b); }
int sqlite3_backup_finish_interop(sqlite3_backup *b) { return sqlite3_backup_finish(b); }
int sqlite3_malloc_size_interop(void *p) { return (int)sqlite3_msize(p); }

int sqlite3_prepare_interop(sqlite3 *db, const char *sql, int n, sqlite3_stmt **stmt, const char **tail, int *remain)
{
    int rc = sqlite3_prepare_v2(db, sql, n, stmt, tail);
    *remain = *tail ? n - (int)(*tail - sql) : 0;
    return rc;
}

int sqlite3_create_function_interop(sqlite3 *db, const char *name, int nArg, int textRep, void *user,
    void (*func)(sqlite3_context *, int, sqlite3_value **), void (*step)(sqlite3_context *, int, sqlite3_value **),
    void (*final)(sqlite3_context *), int needCollSeq)
{
    return sqlite3_create_function(db, name, nArg, textRep, user, func, step, final);
}

int sqlite3_table_column_metadata_interop(sqlite3 *db, const char *dbName, const char *table, const char *column,
    const char **dataType, const char **collSeq, int *notNull, int *primaryKey, int *autoInc, int *dataTypeLen, int *collSeqLen)
{
    int rc = sqlite3_table_column_metadata(db, dbName, table, column, dataType, collSeq, notNull, primaryKey, autoInc);
    *dataTypeLen = (rc == SQLITE_OK && *dataType) ? (int)strlen(*dataType) : 0;
    *collSeqLen = (rc == SQLITE_OK && *collSeq) ? (int)strlen(*collSeq) : 0;
    return rc;
}

/* last_rows_affected(): rows changed by the last INSERT, UPDATE or DELETE; Entity Framework reads it after an insert. */
static void last_rows_affected(sqlite3_context *ctx, int argc, sqlite3_value **argv)
{
    sqlite3_result_int(ctx, sqlite3_changes(sqlite3_context_db_handle(ctx)));
}

/* charindex(needle, haystack[, start]): 1-based character position of needle in haystack from start, 0 if absent. */
static void charindex(sqlite3_context *ctx, int argc, sqlite3_value **argv)
{
    const char *needle = (const char *)sqlite3_value_text(argv[0]);
    const char *hay = (const char *)sqlite3_value_text(argv[1]);
    int start = argc == 3 ? sqlite3_value_int(argv[2]) : 1;
    size_t n;
    int pos = 1;
    if (!needle || !hay) return;
    n = strlen(needle);
    for (; ; pos++) {
        if (pos >= start && strncmp(hay, needle, n) == 0) { sqlite3_result_int(ctx, pos); return; }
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
        sqlite3_create_function(*db, "charindex", 3, SQLITE_UTF8 | SQLITE_DETERMINISTIC, 0, charindex, 0, 0);
    }
    return rc;
}

const char *interop_libversion(void) { return "1.0.115.5"; }
const char *interop_sourceid(void) { return "stubs/sqlite-interop over libsqlite3 " SQLITE_SOURCE_ID; }
const char *interop_compileoption_get(int n) { return sqlite3_compileoption_get(n); }
int interop_compileoption_used(const char *name) { return sqlite3_compileoption_used(name); }
