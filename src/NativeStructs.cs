using System.Runtime.InteropServices;

// The engine's native structures, in the byte layout that Module's externs and copy helpers use.
// Those that no job fills stay empty.

// One field's value: alpha inline from 0, a text pointer at 82, numbers as a double at 86, a
// checkbox at 94, a date's month, day and year at 96-100, a time's parts at 102-108.
[StructLayout(LayoutKind.Explicit, Size = 110)]
public unsafe struct x_value_def {
    [FieldOffset(0)] public fixed sbyte alpha[82];
    [FieldOffset(82)] public int text;
    [FieldOffset(86)] public double number;
    [FieldOffset(94)] public short checkbox;
    [FieldOffset(96)] public short month;
    [FieldOffset(98)] public short day;
    [FieldOffset(100)] public short year;
    [FieldOffset(102)] public short hours;
    [FieldOffset(104)] public short minutes;
    [FieldOffset(106)] public short seconds;
    [FieldOffset(108)] public short hundredths;
}

// A field's definition at the offsets that Module.CopyFieldDef reads.
[StructLayout(LayoutKind.Explicit, Size = 130)]
public struct xio_fld_def {
    [FieldOffset(34)] public short field_type;
    [FieldOffset(44)] public short field_code;
    [FieldOffset(46)] public short print_flags;
    [FieldOffset(48)] public short section_num;
    [FieldOffset(80)] public short alpha_sensitive;
    [FieldOffset(92)] public short bcd_sensitive;
    [FieldOffset(96)] public short signed;
    [FieldOffset(110)] public short date_flg_1;
    [FieldOffset(122)] public short field_stored_len;
}

// What an open of a data file hands the engine; the engine returns the file number.
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public unsafe struct tsio_open_def {
    public fixed sbyte file_name[260];
    public ushort write_flag;
    public ushort lock_flag;
    public short trans_group;
    public short standard_lookup;
    public short file_num;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public unsafe struct xio_open_def {
    public fixed sbyte file_name[260];
    public ushort write_flag;
    public ushort lock_flag;
    public short trans_group;
    public short standard_lookup;
    public short file_num;
}

// What an open of a dictionary file hands the engine; the engine returns the file number.
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public unsafe struct xio_open_dict_def {
    public fixed sbyte file_name[260];
    public ushort write_flag;
    public ushort lock_flag;
    public short file_num;
}

public struct xio_file_def { }
public struct xio_rec_def { }
public struct xio_head_def { }
public struct xio_key_def { }
public struct xio_rls_secure_def { }
public struct xio_rls_auth_def { }
public struct xio_create_def { }
public struct tsio_create_def { }
public struct tsfield_def { }
public struct x_ts_nam_info { }
public struct xc_control_def { }
public struct xc_file_def { }
public struct xc_interface_def { }
public struct cntl_section_def { }
public struct cntl_alt_key_def { }
public struct tmp_cntl_custom_list_def { }
public struct MarshalString { }
