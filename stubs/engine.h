/* Stand-in for the native ISAM data engine that src/Module.cs binds to: the status codes and the
 * structures that cross the boundary, packed to the byte layouts that the C# side reads. */
#ifndef ENGINE_H
#define ENGINE_H

#include <stdint.h>

/* Status codes; tsErrorCodes in src/tsDataInterfaces.cs names the same numbers. */
#define ST_OK 0
#define ST_END_OF_FILE 1
#define ST_INVALID_KEY 2
#define ST_LOCKED 3
#define ST_FILE_NOT_FOUND 4
#define ST_NOT_OPEN 5
#define ST_OUT_OF_ORDER 6
#define ST_FAILURE (-98) /* the text is in GetLastErrorText and tsio_get_abort_code */

/* Field type codes, as Tables.FieldTypeToString names them. */
#define T_ALPHA 0
#define T_NUMERIC 1
#define T_CHECKBOX 2
#define T_DATE 3
#define T_TIME 4

#pragma pack(push, 1)
typedef struct {
    char alpha[82];
    int32_t text;
    double number;
    int16_t checkbox;
    int16_t month, day, year;
    int16_t hours, minutes, seconds, hundredths;
} x_value_def;

typedef struct {
    char name[8];
    char description[26];
    int16_t field_type;      /* 34 */
    int16_t field_len;       /* 36 */
    char pad1[42];
    int16_t alpha_sensitive; /* 80 */
    char pad2[10];
    int16_t bcd_sensitive;   /* 92 */
    int16_t pad3;
    int16_t sgned;           /* 96 */
    char pad4[12];
    int16_t date_flg_1;      /* 110 */
    char pad5[10];
    int16_t field_stored_len; /* 122 */
    char pad6[6];
} xio_fld_def;

typedef struct {
    char file_name[260];
    uint16_t write_flag;
    uint16_t lock_flag;
    int16_t trans_group;
    int16_t standard_lookup;
    int16_t file_num;
} open_def; /* tsio_open_def and xio_open_def */

typedef struct {
    char file_name[260];
    uint16_t write_flag;
    uint16_t lock_flag;
    int16_t file_num;
} xio_open_dict_def;
#pragma pack(pop)

_Static_assert(sizeof(x_value_def) == 110, "x_value_def");
_Static_assert(sizeof(xio_fld_def) == 130, "xio_fld_def");

#endif
