/* Stand-in for the native ISAM data engine that src/Module.cs binds to (libisamengine.so): a small
 * working engine over plain text files, with only the entry points that the library's jobs call.
 *
 * A data file's first line defines its fields as name:type separated by '|' (types 0 alpha,
 * 1 numeric, 2 checkbox, 3 date YYYY-MM-DD, 4 time HH:MM:SS.hh); each later line is one record
 * with its values in the same order. Opens of the same path share one table in memory, and nothing
 * is written back. Key k orders the records by field k. Each (file, record number) pair is a
 * cursor with a current record and a value buffer. Locks belong to the transaction group that the
 * file was opened in; a rollback undoes the deletes made since its start. */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include "engine.h"

#define MAX_FIELDS 32
#define MAX_FILES 64
#define MAX_CURSORS 16
#define MAX_HEADERS 8
#define MAX_GROUPS 32
#define MAX_AUTHS 64
#define NO_ONE (-1)

typedef struct {
    x_value_def *values;
    int deleted;
    int delete_group; /* the group whose open transaction deleted it */
    int lock_group, lock_file, lock_rec;
} row_t;

typedef struct table {
    char path[600];
    int refs;
    int nfields;
    char names[MAX_FIELDS][8];
    short types[MAX_FIELDS];
    int nrows;
    row_t *rows;
    int header_group[MAX_HEADERS], header_file[MAX_HEADERS];
    struct table *next;
} table_t;

typedef struct {
    int current; /* row index, or NO_ONE */
    x_value_def buffer[MAX_FIELDS];
} cursor_t;

typedef struct {
    int open;
    table_t *table;
    int group;
    int file_policy;
    int auth_policy[MAX_AUTHS];
    int header_read[MAX_HEADERS];
    cursor_t cursors[MAX_CURSORS];
} file_t;

typedef struct {
    int open;
    int exclusive;
    char folder[260];
} session_t;

static file_t files[MAX_FILES]; /* by file number; 0 is never used */
static struct { int used, in_transaction; } groups[MAX_GROUPS] = {{1, 0}};
static table_t *tables;
static char last_error[256];

static int fail(const char *format, ...) {
    va_list args;
    va_start(args, format);
    vsnprintf(last_error, sizeof last_error, format, args);
    va_end(args);
    return ST_FAILURE;
}

static int session_ok(void *session) {
    return session && ((session_t *) session)->open;
}

static file_t *get_file(int n) {
    return n > 0 && n < MAX_FILES && files[n].open ? &files[n] : NULL;
}

static int group_ok(int g) {
    return g >= 0 && g < MAX_GROUPS && groups[g].used;
}

/* ---- tables ---- */

static char *next_token(char **rest) {
    char *start = *rest, *bar = strchr(start, '|');
    if (bar) {
        *bar = 0;
        *rest = bar + 1;
    } else {
        *rest = NULL;
    }
    return start;
}

static void chomp(char *line) {
    size_t n = strlen(line);
    while (n && (line[n - 1] == '\n' || line[n - 1] == '\r'))
        line[--n] = 0;
}

static int parse_value(short type, const char *text, x_value_def *v) {
    char *end;
    memset(v, 0, sizeof *v);
    switch (type) {
    case T_ALPHA:
        strncpy(v->alpha, text, sizeof v->alpha - 1);
        return 1;
    case T_NUMERIC:
        v->number = strtod(text, &end);
        return *end == 0;
    case T_CHECKBOX:
        v->checkbox = strcmp(text, "1") == 0;
        return v->checkbox || !*text || strcmp(text, "0") == 0;
    case T_DATE:
        return !*text || sscanf(text, "%hd-%hd-%hd", &v->year, &v->month, &v->day) == 3;
    case T_TIME:
        return !*text || sscanf(text, "%hd:%hd:%hd.%hd", &v->hours, &v->minutes, &v->seconds, &v->hundredths) >= 3;
    }
    return 0;
}

static void free_table(table_t *t) {
    for (int i = 0; i < t->nrows; i++)
        free(t->rows[i].values);
    free(t->rows);
    free(t);
}

static int read_fields(table_t *t, char *line) {
    for (char *rest = line; rest;) {
        char *token = next_token(&rest), *colon = strchr(token, ':'), *end = NULL;
        long type = colon ? strtol(colon + 1, &end, 10) : -1;
        if (t->nfields == MAX_FIELDS || !colon || *end || end == colon + 1 || type < T_ALPHA || type > T_TIME)
            return fail("%s: field %d is not name:type with a type from 0 to 4", t->path, t->nfields);
        *colon = 0;
        strncpy(t->names[t->nfields], token, sizeof t->names[0] - 1);
        t->types[t->nfields++] = (short) type;
    }
    return ST_OK;
}

static int read_record_line(table_t *t, char *line, int number) {
    row_t *row;
    int count = 0;
    t->rows = realloc(t->rows, (t->nrows + 1) * sizeof(row_t));
    row = &t->rows[t->nrows++];
    memset(row, 0, sizeof *row);
    row->values = calloc(t->nfields, sizeof(x_value_def));
    row->delete_group = row->lock_group = NO_ONE;
    for (char *rest = line; rest; count++) {
        char *token = next_token(&rest);
        if (count < t->nfields && !parse_value(t->types[count], token, &row->values[count]))
            return fail("%s line %d: value %d does not fit its field", t->path, number, count + 1);
    }
    if (count != t->nfields)
        return fail("%s line %d has %d values for %d fields", t->path, number, count, t->nfields);
    return ST_OK;
}

static int load_table(const char *path, table_t **out) {
    table_t *t;
    FILE *in;
    char line[4096];
    int status = ST_OK, number = 1;

    for (t = tables; t; t = t->next) {
        if (strcmp(t->path, path) == 0) {
            t->refs++;
            *out = t;
            return ST_OK;
        }
    }
    if (!(in = fopen(path, "r")))
        return ST_FILE_NOT_FOUND;
    t = calloc(1, sizeof *t);
    snprintf(t->path, sizeof t->path, "%s", path);
    if (!fgets(line, sizeof line, in)) {
        status = fail("%s has no field line", path);
    } else {
        chomp(line);
        status = read_fields(t, line);
    }
    while (status == ST_OK && fgets(line, sizeof line, in)) {
        number++;
        chomp(line);
        if (*line)
            status = read_record_line(t, line, number);
    }
    fclose(in);
    if (status != ST_OK) {
        free_table(t);
        return status;
    }
    for (int h = 0; h < MAX_HEADERS; h++)
        t->header_group[h] = NO_ONE;
    t->refs = 1;
    t->next = tables;
    tables = t;
    *out = t;
    return ST_OK;
}

static void release_table(table_t *t) {
    table_t **link;
    if (--t->refs > 0)
        return;
    for (link = &tables; *link != t; link = &(*link)->next)
        ;
    *link = t->next;
    free_table(t);
}

/* ---- files ---- */

static int open_file(const char *folder, const char *name, int group, int16_t *file_num) {
    char path[600];
    int n, status;
    table_t *t;

    if (!group_ok(group))
        return ST_OUT_OF_ORDER;
    for (n = 1; n < MAX_FILES && files[n].open; n++)
        ;
    if (n == MAX_FILES)
        return fail("no free file number");
    if (folder)
        snprintf(path, sizeof path, "%s/%s", folder, name);
    else
        snprintf(path, sizeof path, "%s", name);
    if ((status = load_table(path, &t)) != ST_OK)
        return status;
    memset(&files[n], 0, sizeof files[n]);
    files[n].open = 1;
    files[n].table = t;
    files[n].group = group;
    for (int c = 0; c < MAX_CURSORS; c++)
        files[n].cursors[c].current = NO_ONE;
    *file_num = (int16_t) n;
    return ST_OK;
}

static int close_file(int n) {
    file_t *f = get_file(n);
    table_t *t;
    if (!f)
        return ST_NOT_OPEN;
    t = f->table;
    for (int i = 0; i < t->nrows; i++)
        if (t->rows[i].lock_group != NO_ONE && t->rows[i].lock_file == n)
            t->rows[i].lock_group = NO_ONE;
    for (int h = 0; h < MAX_HEADERS; h++)
        if (t->header_group[h] != NO_ONE && t->header_file[h] == n)
            t->header_group[h] = NO_ONE;
    f->open = 0;
    release_table(t);
    return ST_OK;
}

/* ---- records ---- */

enum { R_FIRST, R_LAST, R_NEXT, R_PREV, R_EQ, R_GT, R_GE, R_CURRENT };

static int compare_values(short type, const x_value_def *a, const x_value_def *b) {
    switch (type) {
    case T_ALPHA:
        return strcmp(a->alpha, b->alpha);
    case T_NUMERIC:
        return (a->number > b->number) - (a->number < b->number);
    case T_CHECKBOX:
        return a->checkbox - b->checkbox;
    case T_DATE:
        return (a->year - b->year) * 10000 + (a->month - b->month) * 100 + (a->day - b->day);
    default:
        return (a->hours - b->hours) * 1000000 + (a->minutes - b->minutes) * 10000
            + (a->seconds - b->seconds) * 100 + (a->hundredths - b->hundredths);
    }
}

static table_t *sort_table;
static int sort_key;

/* Key order: the key field's value, then the record's place in the file. */
static int compare_rows(int a, int b) {
    int c = compare_values(sort_table->types[sort_key], &sort_table->rows[a].values[sort_key],
                           &sort_table->rows[b].values[sort_key]);
    return c ? c : (a > b) - (a < b);
}

static int compare_order(const void *a, const void *b) {
    return compare_rows(*(const int *) a, *(const int *) b);
}

static int matches(table_t *t, cursor_t *c, int key, int op, int row) {
    int cmp = op == R_EQ || op == R_GT || op == R_GE
        ? compare_values(t->types[key], &t->rows[row].values[key], &c->buffer[key]) : 0;
    switch (op) {
    case R_NEXT:
        return c->current == NO_ONE || compare_rows(row, c->current) > 0;
    case R_PREV:
        return c->current == NO_ONE || compare_rows(row, c->current) < 0;
    case R_EQ:
        return cmp == 0;
    case R_GT:
        return cmp > 0;
    case R_GE:
        return cmp >= 0;
    case R_CURRENT:
        return row == c->current;
    default:
        return 1;
    }
}

static int lock_row(file_t *f, int n, int rec, row_t *r) {
    if (r->lock_group != NO_ONE && r->lock_group != f->group)
        return ST_LOCKED;
    r->lock_group = f->group;
    r->lock_file = n;
    r->lock_rec = rec;
    return ST_OK;
}

static cursor_t *get_cursor(int n, int rec) {
    file_t *f = get_file(n);
    return f && rec >= 0 && rec < MAX_CURSORS ? &f->cursors[rec] : NULL;
}

/* The cursor's current record, unless it has none or it was deleted. */
static row_t *current_row(int n, int rec) {
    cursor_t *c = get_cursor(n, rec);
    if (!c || c->current == NO_ONE || files[n].table->rows[c->current].deleted)
        return NULL;
    return &files[n].table->rows[c->current];
}

static int read_record(int n, int rec, int key, int op, int lock) {
    file_t *f = get_file(n);
    cursor_t *c = get_cursor(n, rec);
    table_t *t;
    int *order, count = 0, found = NO_ONE, status;

    if (!f)
        return ST_NOT_OPEN;
    t = f->table;
    if (!c || key < 0 || key >= t->nfields)
        return ST_INVALID_KEY;
    order = malloc((t->nrows + 1) * sizeof(int));
    for (int i = 0; i < t->nrows; i++)
        if (!t->rows[i].deleted)
            order[count++] = i;
    sort_table = t;
    sort_key = key;
    qsort(order, count, sizeof(int), compare_order);
    for (int i = 0; i < count; i++) {
        if (matches(t, c, key, op, order[i])) {
            found = order[i];
            if (op != R_LAST && op != R_PREV)
                break;
        }
    }
    free(order);
    if (found == NO_ONE)
        return op == R_EQ || op == R_CURRENT ? ST_INVALID_KEY : ST_END_OF_FILE;
    if (lock && (status = lock_row(f, n, rec, &t->rows[found])) != ST_OK)
        return status;
    c->current = found;
    memcpy(c->buffer, t->rows[found].values, t->nfields * sizeof(x_value_def));
    return ST_OK;
}

static int init_record(int n, int rec) {
    cursor_t *c = get_cursor(n, rec);
    if (!get_file(n))
        return ST_NOT_OPEN;
    if (!c)
        return ST_INVALID_KEY;
    memset(c->buffer, 0, sizeof c->buffer);
    return ST_OK;
}

static int lock_record(int n, int rec) {
    row_t *r = current_row(n, rec);
    if (!get_file(n))
        return ST_NOT_OPEN;
    return r ? lock_row(&files[n], n, rec, r) : ST_INVALID_KEY;
}

static int unlock_records(int n, int rec) {
    file_t *f = get_file(n);
    if (!f)
        return ST_NOT_OPEN;
    for (int i = 0; i < f->table->nrows; i++) {
        row_t *r = &f->table->rows[i];
        if (r->lock_group != NO_ONE && r->lock_file == n && r->lock_rec == rec)
            r->lock_group = NO_ONE;
    }
    return ST_OK;
}

static int delete_record(int n, int rec) {
    row_t *r = current_row(n, rec);
    file_t *f = get_file(n);
    if (!f)
        return ST_NOT_OPEN;
    if (!r)
        return ST_INVALID_KEY;
    if (r->lock_group != NO_ONE && r->lock_group != f->group)
        return ST_LOCKED;
    r->deleted = 1;
    r->lock_group = NO_ONE;
    if (groups[f->group].in_transaction)
        r->delete_group = f->group;
    return ST_OK;
}

static int clear_filter(int n, int rec) {
    if (!get_file(n))
        return ST_NOT_OPEN;
    return get_cursor(n, rec) ? ST_OK : ST_INVALID_KEY;
}

static int get_field(int n, int rec, int field, x_value_def *out, int16_t *type) {
    cursor_t *c = get_cursor(n, rec);
    if (!get_file(n))
        return ST_NOT_OPEN;
    if (!c || field < 0 || field >= files[n].table->nfields)
        return ST_INVALID_KEY;
    *out = c->buffer[field];
    if (type)
        *type = files[n].table->types[field];
    return ST_OK;
}

static int get_field_def(int n, int field, xio_fld_def *def) {
    file_t *f = get_file(n);
    if (!f)
        return ST_NOT_OPEN;
    if (field < 0 || field >= f->table->nfields)
        return ST_INVALID_KEY;
    memset(def, 0, sizeof *def);
    strncpy(def->name, f->table->names[field], sizeof def->name - 1);
    def->field_type = f->table->types[field];
    def->field_len = def->field_type == T_ALPHA ? sizeof((x_value_def *) 0)->alpha - 1 : sizeof(double);
    def->field_stored_len = def->field_len;
    def->sgned = def->field_type == T_NUMERIC;
    return ST_OK;
}

/* ---- headers ---- */

static int read_header(int n, int h, int lock) {
    file_t *f = get_file(n);
    table_t *t;
    if (!f)
        return ST_NOT_OPEN;
    if (h < 0 || h >= MAX_HEADERS)
        return ST_INVALID_KEY;
    t = f->table;
    if (t->header_group[h] != NO_ONE && t->header_group[h] != f->group)
        return ST_LOCKED;
    if (lock) {
        t->header_group[h] = f->group;
        t->header_file[h] = n;
    }
    f->header_read[h] = 1;
    return ST_OK;
}

static int free_header(int n, int h) {
    file_t *f = get_file(n);
    if (!f)
        return ST_NOT_OPEN;
    if (h < 0 || h >= MAX_HEADERS)
        return ST_INVALID_KEY;
    f->header_read[h] = 0;
    if (f->table->header_group[h] != NO_ONE && f->table->header_file[h] == n)
        f->table->header_group[h] = NO_ONE;
    return ST_OK;
}

/* ---- transactions ---- */

static int start_transaction(int g) {
    if (!group_ok(g) || groups[g].in_transaction)
        return ST_OUT_OF_ORDER;
    groups[g].in_transaction = 1;
    return ST_OK;
}

static int end_transaction(int g, int keep) {
    if (!group_ok(g) || !groups[g].in_transaction)
        return ST_OUT_OF_ORDER;
    for (table_t *t = tables; t; t = t->next) {
        for (int i = 0; i < t->nrows; i++) {
            if (t->rows[i].delete_group == g) {
                if (!keep)
                    t->rows[i].deleted = 0;
                t->rows[i].delete_group = NO_ONE;
            }
        }
    }
    groups[g].in_transaction = 0;
    return ST_OK;
}

/* ---- entry points ---- */

unsigned char IsNativeSuccess(int status) {
    return status == ST_OK;
}

const char *GetLastErrorText(void) {
    return last_error;
}

unsigned char tsio_get_abort_code(char *text) {
    strcpy(text, last_error);
    return last_error[0] != 0;
}

int OpenSession(void **session, const char *folder, int exclusive) {
    struct stat st;
    session_t *s;
    if (stat(folder, &st) != 0 || !S_ISDIR(st.st_mode))
        return ST_FILE_NOT_FOUND;
    s = calloc(1, sizeof *s);
    s->open = 1;
    s->exclusive = exclusive;
    snprintf(s->folder, sizeof s->folder, "%s", folder);
    *session = s;
    return ST_OK;
}

/* A closed session is kept, so that a later call with its handle gets an error status. */
int CloseSession(void *session) {
    if (!session_ok(session))
        return ST_NOT_OPEN;
    ((session_t *) session)->open = 0;
    return ST_OK;
}

#define FOLDER(session) (((session_t *) (session))->folder)

short tsio_open_file(open_def *def) {
    return (short) open_file(NULL, def->file_name, def->trans_group, &def->file_num);
}

int OpenFile(void *session, open_def *def) {
    return session_ok(session) ? open_file(FOLDER(session), def->file_name, def->trans_group, &def->file_num) : ST_NOT_OPEN;
}

short tsio_open_dictionary(xio_open_dict_def *def) {
    return (short) open_file(NULL, def->file_name, 0, &def->file_num);
}

int OpenDictionary(void *session, xio_open_dict_def *def) {
    return session_ok(session) ? open_file(FOLDER(session), def->file_name, 0, &def->file_num) : ST_NOT_OPEN;
}

short tsio_cls_file(short n) {
    return (short) close_file(n);
}

int CloseFile(void *session, short n) {
    return session_ok(session) ? close_file(n) : ST_NOT_OPEN;
}

#define READ(tsio_name, xio_name, op) \
    short tsio_name(short n, short rec, short key, short lock) { \
        return (short) read_record(n, rec, key, op, lock); \
    } \
    int xio_name(void *session, short n, short rec, short key, int lock) { \
        return session_ok(session) ? read_record(n, rec, key, op, lock) : ST_NOT_OPEN; \
    }

READ(tsio_rd_first, ReadFirst, R_FIRST)
READ(tsio_rd_last, ReadLast, R_LAST)
READ(tsio_rd_next, ReadNext, R_NEXT)
READ(tsio_rd_previous, ReadPrevious, R_PREV)
READ(tsio_rd_record, ReadRecord, R_EQ)
READ(tsio_rd_gt, ReadGreater, R_GT)
READ(tsio_rd_ge, ReadGreaterOrEqual, R_GE)
READ(tsio_rd_current, ReadCurrent, R_CURRENT)

#define CURSOR_CALL(tsio_name, xio_name, function) \
    short tsio_name(short n, short rec) { \
        return (short) function(n, rec); \
    } \
    int xio_name(void *session, short n, short rec) { \
        return session_ok(session) ? function(n, rec) : ST_NOT_OPEN; \
    }

CURSOR_CALL(tsio_init_record, InitRecord, init_record)
CURSOR_CALL(tsio_lock_record, LockRecord, lock_record)
CURSOR_CALL(tsio_del_record, DeleteRecord, delete_record)
CURSOR_CALL(tsio_clear_filter, ClearFilter, clear_filter)
CURSOR_CALL(tsio_free_header, FreeHeader, free_header)

short tsio_unlock_records(short n, short rec, int all) {
    return (short) unlock_records(n, rec);
}

int UnlockRecord(void *session, short n, short rec) {
    return session_ok(session) ? unlock_records(n, rec) : ST_NOT_OPEN;
}

short tsio_get_field(short n, short rec, short field, x_value_def *value, int16_t *type) {
    return (short) get_field(n, rec, field, value, type);
}

int GetField(void *session, short n, short rec, short field, x_value_def *value, int16_t *type) {
    return session_ok(session) ? get_field(n, rec, field, value, type) : ST_NOT_OPEN;
}

short tsio_get_fld_def(short n, short field, xio_fld_def *def, short unused) {
    return (short) get_field_def(n, field, def);
}

int GetFieldDef(void *session, short n, short field, xio_fld_def *def, int unused) {
    return session_ok(session) ? get_field_def(n, field, def) : ST_NOT_OPEN;
}

short tsio_rd_header(short n, short h, short lock) {
    return (short) read_header(n, h, lock);
}

int xio_rd_header(void *session, short n, short h, int lock) {
    return session_ok(session) ? read_header(n, h, lock) : ST_NOT_OPEN;
}

/* A header is written from the read that left it on the server, so a write needs that read. */
short tsio_wr_header(short n, short h) {
    file_t *f = get_file(n);
    if (!f)
        return ST_NOT_OPEN;
    if (h < 0 || h >= MAX_HEADERS)
        return ST_INVALID_KEY;
    return f->header_read[h] ? ST_OK : ST_OUT_OF_ORDER;
}

short CreateTransactionGroup(int unused, int16_t *number, int unused2) {
    for (int g = 1; g < MAX_GROUPS; g++) {
        if (!groups[g].used) {
            groups[g].used = 1;
            groups[g].in_transaction = 0;
            *number = (int16_t) g;
            return ST_OK;
        }
    }
    return (short) fail("no free transaction group");
}

short tsio_remove_transaction_group(short g, int unused) {
    if (g == 0 || !group_ok(g))
        return ST_OUT_OF_ORDER;
    if (groups[g].in_transaction)
        end_transaction(g, 0);
    groups[g].used = 0;
    return ST_OK;
}

unsigned char tsio_is_in_transaction(short g) {
    return group_ok(g) && groups[g].in_transaction;
}

short tsio_start_transaction(int unused, short g) {
    return (short) start_transaction(g);
}

short tsio_commit_transaction(int unused, short g) {
    return (short) end_transaction(g, 1);
}

short tsio_rollback_transaction(int unused, short g) {
    return (short) end_transaction(g, 0);
}

int StartTransaction(void *session, short g) {
    return session_ok(session) ? start_transaction(g) : ST_NOT_OPEN;
}

int CommitTransaction(void *session, short g) {
    return session_ok(session) ? end_transaction(g, 1) : ST_NOT_OPEN;
}

int RollbackTransaction(void *session, short g) {
    return session_ok(session) ? end_transaction(g, 0) : ST_NOT_OPEN;
}

/* Row-level security: the policy is kept per file and per auth number. */
int SetRecordOption(void *session, short n, short auth, int policy) {
    file_t *f = get_file(n);
    if (!session_ok(session) || !f)
        return ST_NOT_OPEN;
    if (auth < 0 || auth >= MAX_AUTHS)
        return ST_INVALID_KEY;
    f->auth_policy[auth] = policy;
    return ST_OK;
}

int SetFileOption(void *session, short n, int policy) {
    file_t *f = get_file(n);
    if (!session_ok(session) || !f)
        return ST_NOT_OPEN;
    f->file_policy = policy;
    return ST_OK;
}
